/*
 * Loads the company holiday list for the signed-in employee each time the page appears and exposes
 * it as a bindable flow collection. OnAppearing calls BindData, which builds a request from the
 * stored user details, awaits the proxy, numbers the returned entries and swaps in a new Items
 * collection. ShowEmptyMessage turns true when the response is null or holds no entries. In that
 * case Items keeps whatever it held before.
 */
using Acr.UserDialogs;
using DLToolkit.Forms.Controls;
using HRMSApp.Assets.Helpers;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using Xamarin.Forms;

namespace HRMSApp.ViewModels
{
    public class HolidayPageViewModel : ViewModel
    {
        /// <summary>
        /// Starts as an empty collection rather than null, so the view has something to bind to
        /// before the first load completes.
        /// </summary>
        private FlowObservableCollection<HolidayModel> _items = new FlowObservableCollection<HolidayModel>();
        public FlowObservableCollection<HolidayModel> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }
        private bool _showEmptyMessage;
        public bool ShowEmptyMessage
        {
            get
            {
                return _showEmptyMessage;
            }
            set
            {
                _showEmptyMessage = value;
                OnPropertyChanged(nameof(ShowEmptyMessage));
            }
        }

        public HolidayPageViewModel(INavigationService navigationService, CustomProxy customProxy)
            : base(navigationService, customProxy)
        {
        }

        public override void Init(object args)
        {
            base.Init(args);
            // Sets the page title.
            Title = "Holiday";
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so returning to the page fetches the holidays again.
            BindData();
        }

        /// <summary>
        /// Async void so it can be started from OnAppearing without awaiting; any exception is
        /// caught with a toast, leaving the previous list and notice unchanged.
        /// </summary>
        async void BindData()
        {
            try
            {
                using (UserDialogs.Instance.Loading("Loading....", null, null, true))
                {
                    var request = new DashboardAPiRequestModel
                    {
                        CompanyCode = Assets.Helpers.Settings.UserDetails.CompanyCode,
                        CompanyID = Assets.Helpers.Settings.UserDetails.CompanyId,
                        Attributes = "Holidays",
                        EmployeeId = Assets.Helpers.Settings.UserDetails.EmployeeId
                    };

                    var response = await CustomProxy.GetHolidays(request);
                    
                    // A null response, a null data list and an empty data list all take the else
                    // branch and show the empty notice.
                    if (response != null && response.data != null && response.data.Any())
                    {
                        // Select is lazy, so the numbering runs while the new collection
                        // enumerates it. Items is assigned once, raising a single property change.
                        Items = new FlowObservableCollection<HolidayModel>(response.data.Select((x, index) =>
                        {
                            // Sets a 1-based position on each returned model; for example, three
                            // holidays get index 1, 2 and 3.
                            x.index = index + 1;
                            return x;
                        }));

                        ShowEmptyMessage = false;
                    }
                    else
                    {
                        ShowEmptyMessage = true;
                    }
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }
    }
}
