/*
 * Loads the signed-in user's company announcements each time the page appears and exposes them as
 * a bindable list, plus a flag for an empty-state notice. Init sets the page title, and
 * OnAppearing starts BindData without waiting for it. BindData builds a request from the user
 * details kept in Settings and awaits the proxy behind a loading dialog. It then either replaces
 * Items with a new collection or raises the empty notice.
 */
using Acr.UserDialogs;
using DLToolkit.Forms.Controls;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.ViewModels
{
    public class AnnouncementsPageViewModel : Base.ViewModel
    {
        private FlowObservableCollection<AnnouncementModel> _items = new FlowObservableCollection<AnnouncementModel>();
        private bool _showEmptyMessage;

        /// <summary>
        /// The setter swaps the whole collection and raises change notification, so the bound list
        /// redraws from the new instance.
        /// </summary>
        public FlowObservableCollection<AnnouncementModel> Items { get { return _items; } set { _items = value; OnPropertyChanged("Items"); } }
        public bool ShowEmptyMessage { get { return _showEmptyMessage; } set { _showEmptyMessage = value; OnPropertyChanged("ShowEmptyMessage"); } }
        public AnnouncementsPageViewModel(INavigationService navigationService,
         CustomProxy customProxy) : base(navigationService, customProxy)
        {
        }

        public override void Init(object args)
        {
            base.Init(args);
            Title = "Announcements";
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            BindData();
        }

        /// <summary>
        /// Async void, so OnAppearing does not wait for it; any exception is caught here with a
        /// toast, and the list and empty notice keep their previous state.
        /// </summary>
        private async void BindData()
        {
            try
            {
                // Disposing the dialog at the end of the block hides it whether the call returns
                // or throws.
                using (UserDialogs.Instance.Loading("Loading...."))
                {
                    // The company code, company id and employee id come from the stored user
                    // details, and Attributes is set to "Announcements".
                    var details = await CustomProxy.GetAnnouncements(new DashboardAPiRequestModel() { CompanyCode = Assets.Helpers.Settings.UserDetails.CompanyCode, CompanyID = Assets.Helpers.Settings.UserDetails.CompanyId, Attributes = "Announcements", EmployeeId = Assets.Helpers.Settings.UserDetails.EmployeeId });
                    // A null or empty reply only shows the notice: Items is not cleared, so
                    // announcements from an earlier load stay listed beneath it.
                    if (details != null && details.data != null && details.data.Any())
                    {
                        // A new collection replaces the old one rather than having items added to
                        // it, so repeated appearances never duplicate entries.
                        Items = new FlowObservableCollection<AnnouncementModel>(details.data);
                        ShowEmptyMessage = false;
                    }
                    else
                        ShowEmptyMessage = true;
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }
    }
}
