/*
 * Login start page. It gets a LoginPageViewModel from the Autofac container and binds it. Then,
 * without holding up construction, it asks the view model to choose the start page while a loading
 * dialog is shown.
 */
using HRMSApp.ViewModels;
using System;
using Xamarin.Forms;
using System.ComponentModel;
using Autofac;
using System.Threading.Tasks;
using Acr.UserDialogs;

namespace HRMSApp
{
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
            var _viewModel = App.Container.Resolve<LoginPageViewModel>();
            this.BindingContext = _viewModel;
            // The task is not awaited, so the constructor returns before SetStartPage finishes.
            // The using block disposes the dialog handle, which hides the dialog once the call
            // completes or throws.
            Task.Run(async () =>
            {
                if (_viewModel != null)
                {
                    using (UserDialogs.Instance.Loading("Loading...."))
                    {
                        await _viewModel.SetStartPage();
                    }
                }
            });

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

    }
}
