/*
 * Loads the company's guideline documents into a list and opens a tapped one by its URI. Every
 * appearance refetches the list. A null or empty result sets ShowEmptyMessage instead of clearing
 * Items.
 */
using Acr.UserDialogs;
using DLToolkit.Forms.Controls;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;
using System;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace HRMSApp.ViewModels
{
    public class GuideLinesPageViewModel : ViewModel
    {
        private FlowObservableCollection<GuidelineModel> _items = new FlowObservableCollection<GuidelineModel>();
        private bool _showEmptyMessage;

        public FlowObservableCollection<GuidelineModel> Items { get => _items; set { _items = value; OnPropertyChanged(nameof(Items)); } }
        public bool ShowEmptyMessage { get => _showEmptyMessage; set { _showEmptyMessage = value; OnPropertyChanged(nameof(ShowEmptyMessage)); } }
        /// <summary>
        /// file_name must be an absolute URI string, because new Uri rejects relative or malformed
        /// ones. The loading dialog is disposed both on the null return and on the normal path.
        /// </summary>
        public ICommand OpenFileTapCommand => new RelayCommandWithArgsAsync<GuidelineModel>(async arg =>
        {

            using (UserDialogs.Instance.Loading("Loading...."))
            {
                if (arg == null)
                    return;
                Device.OpenUri(new Uri(arg.file_name));
            }

        });

        public GuideLinesPageViewModel(INavigationService navigationService, CustomProxy customProxy) : base(navigationService, customProxy)
        {

        }
        public override void Init(object args)
        {
            base.Init(args);
            Title = "Guide Lines";
        }
        public override void OnAppearing()
        {
            base.OnAppearing();

            // There is no loaded flag here, unlike the dashboard, so every appearance calls the
            // service again.
            BindData();
        }
        async void BindData()
        {
            try
            {
                using (UserDialogs.Instance.Loading("Loading...."))
                {
                    // Attributes selects the Guidelines set. The company and employee ids come
                    // from Settings.UserDetails, which must already be set.
                    var resp = await CustomProxy.GetGuidelines(new DashboardAPiRequestModel() { CompanyCode = Assets.Helpers.Settings.UserDetails.CompanyCode, CompanyID = Assets.Helpers.Settings.UserDetails.CompanyId, Attributes = "Guidelines", EmployeeId = Assets.Helpers.Settings.UserDetails.EmployeeId });
                    // A null response, null data or an empty list all show the empty message and
                    // leave the previous Items in place.
                    if (resp != null && resp.data != null && resp.data.Any())
                    {
                        Items = new FlowObservableCollection<GuidelineModel>(resp.data);
                        ShowEmptyMessage = false;
                    }
                    else
                        ShowEmptyMessage = true;
                }

            }
            catch (Exception ex)
            {
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }
    }
}
