/*
 * Loads the newsletter list for the signed-in user each time the page appears and opens a tapped
 * newsletter's file link. BindData sends the company and employee ids with the attribute
 * "Newsletters" through CustomProxy.GetNewsletters, then either replaces Items with the returned
 * entries or turns on ShowEmptyMessage. The tap command receives one NewsLetterModel and passes
 * its file_name to the device as a URI.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using HRMSApp.ViewModels.Base;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.Models;
using System.Linq;
using Acr.UserDialogs;
using Xamarin.Essentials;
using DLToolkit.Forms.Controls;
using HRMSApp.Assets.Helpers;

namespace HRMSApp.ViewModels
{
    public class NewsLetterPageViewModel : ViewModel
    {
        #region Properties
        /// <summary>
        /// BindData assigns a new collection rather than adding to this one, so a binding to the
        /// old instance sees no change without the property notification.
        /// </summary>
        FlowObservableCollection<NewsLetterModel> _items = new FlowObservableCollection<NewsLetterModel>();
        public FlowObservableCollection<NewsLetterModel> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                OnPropertyChanged("Items");
            }
        }

        private bool _showEmptyMessage;
        public bool ShowEmptyMessage
        {
            get => _showEmptyMessage;
            set
            {
                _showEmptyMessage = value;
                OnPropertyChanged(nameof(ShowEmptyMessage));
            }
        }

        #endregion
        #region Commands
        /// <summary>
        /// new Uri throws UriFormatException when file_name is not an absolute URI, and nothing in
        /// this command catches it.
        /// </summary>
        public ICommand OpenFileTapCommand => new RelayCommandWithArgsAsync<NewsLetterModel>(async (arg) =>
        {
            using (var progressDialog = UserDialogs.Instance.Loading("Loading...."))
            {
                // A null item returns before anything is opened; the using block still disposes
                // the loader.
                if (arg == null) return;
                Device.OpenUri(new Uri(arg.file_name));
            }
        }, this);
        #endregion
        #region Constructor
        public NewsLetterPageViewModel(INavigationService navigationService, CustomProxy customProxy) : base(navigationService, customProxy)
        {
        }

        #endregion
        #region Methods
        public override void Init(object args)
        {
            base.Init(args);
            Title = "News Letter";
        }
        public override void OnAppearing()
        {
            base.OnAppearing();
            // BindData is async void, so OnAppearing returns before the list arrives, and the
            // fetch repeats on every appearance.
            BindData();
        }

        private async void BindData()
        {
            try
            {
                #region Technique No 5 Async Await Dialog Progress(Using)
                using (var progressDialog = UserDialogs.Instance.Loading("Loading...."))
                {
                    DashboardAPiRequestModel apiRequest = new DashboardAPiRequestModel
                    {
                        CompanyCode = Settings.UserDetails.CompanyCode,
                        CompanyID = Settings.UserDetails.CompanyId,
                        Attributes = "Newsletters",
                        EmployeeId = Settings.UserDetails.EmployeeId
                    };

                    var response = await CustomProxy.GetNewsletters(apiRequest);
                    // A null response, null data and an empty list all take the empty branch.
                    if (response != null && response.data != null && response.data.Any())
                    {
                        Items = new FlowObservableCollection<NewsLetterModel>(response.data);
                        ShowEmptyMessage = false;
                    }
                    else
                    {
                        // Items is not cleared here, so entries from an earlier load stay in the
                        // collection while the empty message is shown.
                        ShowEmptyMessage = true;
                    }
                } 
                #endregion
            }
            catch (Exception)
            {
                // Covers failures in the request and in building the collection; ShowEmptyMessage
                // keeps whatever value it had before.
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }
        #endregion
    }
}
