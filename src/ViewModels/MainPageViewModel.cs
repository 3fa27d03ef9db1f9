/*
 * View model for the main page; it adds no members and only passes its navigation, proxy and
 * utility services to the base ViewModel.
 */
using Autofac;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;
using Xamarin.Forms;

namespace HRMSApp.ViewModels
{
    public class MainPageViewModel : ViewModel
    {
        public MainPageViewModel(INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility)
            : base(navigationService, customProxy, appUtility)
        {

        }

    }
}
