/*
 * Fetches the company's birthday list each time the page appears, sorts it by how many days
 * remain, and binds it to a list with an empty-state flag. Init sets the title, and OnAppearing
 * starts BindData without awaiting it. BindData reads company and employee identity from Settings,
 * awaits the proxy behind a loading dialog, and then either replaces BirthdayItems or shows the
 * notice.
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
    public class BirthdayPageViewModel : Base.ViewModel
    {
        private FlowObservableCollection<BirthdayModel> _birthdayItems = new FlowObservableCollection<BirthdayModel>();
        private bool _showEmptyMessage;

        /// <summary>
        /// Setting this replaces the collection instance and raises change notification, so the
        /// view rebinds to the new list.
        /// </summary>
        public FlowObservableCollection<BirthdayModel> BirthdayItems { get { return _birthdayItems; } set { _birthdayItems = value; OnPropertyChanged("BirthdayItems"); } }
        public bool ShowEmptyMessage { get { return _showEmptyMessage; } set { _showEmptyMessage = value; OnPropertyChanged("ShowEmptyMessage"); } }
        public BirthdayPageViewModel(INavigationService navigationService,
         CustomProxy customProxy) : base(navigationService, customProxy)
        {
        }

        public override void Init(object args)
        {
            base.Init(args);
            Title = "Birthday";
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            BindData();
        }

        /// <summary>
        /// Async void that catches its exceptions with a toast: a failed call leaves the previous
        /// list and notice unchanged.
        /// </summary>
        private async void BindData()
        {
            try
            {
                // The loading dialog is disposed when the block exits, on success or on an
                // exception.
                using (UserDialogs.Instance.Loading("Loading...."))
                {
                    // The request carries Attributes "Birthday" alongside the stored company and
                    // employee identity.
                    var details = await CustomProxy.GetBirthdays(new DashboardAPiRequestModel() { CompanyCode = Assets.Helpers.Settings.UserDetails.CompanyCode, CompanyID = Assets.Helpers.Settings.UserDetails.CompanyId, Attributes = "Birthday", EmployeeId = Assets.Helpers.Settings.UserDetails.EmployeeId });
                    // When there are no results, only the notice is set, and any previously loaded
                    // birthdays remain in BirthdayItems.
                    if (details != null && details.data != null && details.data.Any())
                    {
                        // Items are sorted ascending by DaysToGo, so values 5, 0 and 12 are listed
                        // as 0, 5 and 12. OrderBy is stable, so ties keep the server's order.
                        BirthdayItems = new FlowObservableCollection<BirthdayModel>(details.data.OrderBy(x => x.DaysToGo));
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
