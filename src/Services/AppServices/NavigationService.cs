using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using HRMSApp.ViewModels.Base;
using Xamarin.Forms;

namespace HRMSApp.Services.AppServices
{
    /// <summary>
    /// Page navigation for the whole app, registered once. A view model HRMSApp.ViewModels[.X].NameViewModel
    /// is shown by the page HRMSApp.Pages[.X].Name. All page work runs on the UI thread.
    /// </summary>
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// The stack pages are pushed on: the side menu page's Detail when there is one, else the
        /// main page's own.
        /// </summary>
        private INavigation CurrentNavigation
        {
            get
            {
                var mainPage = Application.Current.MainPage;
                if (mainPage is FlyoutPage flyoutPage)
                    return flyoutPage.Detail.Navigation;
                return mainPage.Navigation;
            }
        }

        public Task NavigateToAsync<TViewModel>(IDictionary<string, object> args = null, bool animated = true) where TViewModel : ViewModel
        {
            return Device.InvokeOnMainThreadAsync(async () =>
            {
                var page = CreatePage(typeof(TViewModel), args);
                await CurrentNavigation.PushAsync(page, animated);
            });
        }

        public Task PopAsync(bool animated = true)
        {
            return Device.InvokeOnMainThreadAsync(() => CurrentNavigation.PopAsync(animated));
        }

        /// <summary>
        /// The new page replaces the whole main page. A view model that names a side menu gets a
        /// FlyoutPage; its own Init runs before the menu's, so the menu sees what Init restored.
        /// </summary>
        public Task SetMainViewModel<TViewModel>(IDictionary<string, object> args = null) where TViewModel : ViewModel
        {
            return Device.InvokeOnMainThreadAsync(() =>
            {
                var page = CreatePage(typeof(TViewModel), args);
                var drawerMenuViewModelType = ((ViewModel)page.BindingContext).DrawerMenuViewModelType;
                if (drawerMenuViewModelType != null)
                {
                    // The menu page is bound before it is assigned, since FlyoutPage refuses a
                    // Flyout without a Title.
                    var drawerPage = CreatePage(drawerMenuViewModelType, null);
                    Application.Current.MainPage = new FlyoutPage
                    {
                        Flyout = drawerPage,
                        Detail = new NavigationPage(page)
                    };
                }
                else
                {
                    Application.Current.MainPage = new NavigationPage(page);
                }
            });
        }

        /// <summary>
        /// Shown as a modal page over the current one; returns once it is shown.
        /// </summary>
        public Task ShowPopup<TViewModel>(string message) where TViewModel : ViewModel
        {
            return Device.InvokeOnMainThreadAsync(async () =>
            {
                var page = CreatePage(typeof(TViewModel), message);
                await Application.Current.MainPage.Navigation.PushModalAsync(page);
            });
        }

        public Task ClosePopupAsync()
        {
            return Device.InvokeOnMainThreadAsync(() => Application.Current.MainPage.Navigation.PopModalAsync());
        }

        public void CloseDrawerMenu()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (Application.Current.MainPage is FlyoutPage flyoutPage)
                    flyoutPage.IsPresented = false;
            });
        }

        /// <summary>
        /// Resolves the view model, builds its page, binds it and runs Init with the arguments as
        /// given.
        /// </summary>
        private static Page CreatePage(Type viewModelType, object args)
        {
            var viewModel = (ViewModel)App.Container.Resolve(viewModelType);
            var pageTypeName = viewModelType.FullName.Replace(".ViewModels.", ".Pages.");
            pageTypeName = pageTypeName.Substring(0, pageTypeName.Length - "ViewModel".Length);
            var pageType = viewModelType.Assembly.GetType(pageTypeName);
            var page = (Page)Activator.CreateInstance(pageType);
            page.BindingContext = viewModel;
            viewModel.Init(args);
            return page;
        }
    }
}
