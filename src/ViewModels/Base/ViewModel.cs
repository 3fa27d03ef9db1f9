using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using Xamarin.Essentials;

namespace HRMSApp.ViewModels.Base
{
    /// <summary>
    /// Base of every view model. Navigation runs Init with the page's arguments after binding the
    /// page and before showing it; the page runs OnAppearing on every appearance.
    /// </summary>
    public abstract class ViewModel : AbstractNpcObject
    {
        private string _title;
        private string _icon;

        public INavigationService Navigation { get; }
        public CustomProxy CustomProxy { get; }
        protected IAppUtility AppUtility { get; }

        public string Title { get => _title; set { _title = value; OnPropertyChanged(nameof(Title)); } }
        public string Icon { get => _icon; set { _icon = value; OnPropertyChanged(nameof(Icon)); } }

        /// <summary>
        /// Names the side menu view model shown beside this page when it becomes the main page;
        /// null means no side menu.
        /// </summary>
        public virtual Type DrawerMenuViewModelType => null;

        protected ViewModel(INavigationService navigationService, CustomProxy customProxy = null, IAppUtility appUtility = null)
        {
            Navigation = navigationService;
            CustomProxy = customProxy;
            AppUtility = appUtility;
        }

        public virtual void Init(object args)
        {
        }

        public virtual void OnAppearing()
        {
        }

        /// <summary>
        /// True when the device reports internet access; otherwise a toast tells the user and the
        /// caller stops.
        /// </summary>
        public Task<bool> HandleInternetConnection()
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                return Task.FromResult(true);

            UserDialogs.Instance.Toast("No internet connection");
            return Task.FromResult(false);
        }

        /// <summary>
        /// Toasts the server's Messages, else its Message, else the fallback text.
        /// </summary>
        protected void ShowResponseMessage(CommonResponse response, string fallback = "Something went wrong!!!")
        {
            if (response != null && !string.IsNullOrEmpty(response.Messages))
                UserDialogs.Instance.Toast(response.Messages);
            else if (response != null && !string.IsNullOrEmpty(response.Message))
                UserDialogs.Instance.Toast(response.Message);
            else
                UserDialogs.Instance.Toast(fallback);
        }
    }
}
