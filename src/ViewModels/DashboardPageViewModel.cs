/*
 * Drives the dashboard's tile grid and profile header. Init can restore Settings.UserDetails from
 * the saved JSON. OnAppearing builds the tiles once per successful load, and BindData then starts
 * BindProfileData, which fills ProfileDetail, Designation and Division from the profile call.
 * Every optional tile flag is read from Settings.UserDetails, so it must be set before the page
 * first appears. A tapped tile's DashboardModel passes through DashboardItemTapCommand to
 * DashboardItemTap, which picks the page to open from DashboardNavType.
 */
using HRMSApp.Assets.Helpers;
using HRMSApp.Models;
using HRMSApp.Models.Enums;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;
using System;
using System.Collections.Generic;
using DLToolkit.Forms.Controls;
using Newtonsoft.Json;
using Xamarin.Forms;
using System.Windows.Input;
using Xamarin.Essentials;
using Acr.UserDialogs;
using Plugin.Media;
using Plugin.Media.Abstractions;
using HRMSApp.Models.Static;

namespace HRMSApp.ViewModels
{
    public class DashboardPageViewModel : ViewModel
    {
        private Profile _profileDetail;
        /// <summary>
        /// Set before BindData runs and cleared only by BindData's catch, so it stops later
        /// appearances from rebuilding the tiles.
        /// </summary>
        private bool _isLoaded;

        private string _designation;
        private string _division;
        private bool _isPhotoPunch;

        public FlowObservableCollection<DashboardModel> DashboardItems { get => _dashboardItems; set { _dashboardItems = value; OnPropertyChanged(nameof(DashboardItems)); } }
        public Profile ProfileDetail { get => _profileDetail; set { _profileDetail = value; OnPropertyChanged(nameof(ProfileDetail)); } }
        public bool IsLoaded { get => _isLoaded; set { _isLoaded = value; OnPropertyChanged(nameof(IsLoaded)); } }
        public string Designation { get => _designation; set { _designation = value; OnPropertyChanged(nameof(Designation)); } }
        public string Division { get => _division; set { _division = value; OnPropertyChanged(nameof(Division)); } }
        public bool IsPhotoPunch { get => _isPhotoPunch; set { _isPhotoPunch = value; OnPropertyChanged(nameof(IsPhotoPunch)); } }

        /// <summary>
        /// The getter makes a new command on each read. A null tile is ignored, and
        /// DashboardItemTap is async void, so it is started without awaiting and its errors stay in
        /// its own catch.
        /// </summary>
        public ICommand DashboardItemTapCommand => new RelayCommandWithArgsAsync<DashboardModel>(async arg =>
        {
            if (arg == null)
                return;

            DashboardItemTap(arg);
        });

        /// <summary>
        /// Starts empty so the grid has a list to bind to before BindData replaces it.
        /// </summary>
        private FlowObservableCollection<DashboardModel> _dashboardItems = new FlowObservableCollection<DashboardModel>();

        public DashboardPageViewModel(INavigationService navigationService, CustomProxy customProxy) : base(navigationService, customProxy)
        {

        }
        /// <summary>
        /// args is read as a string-keyed dictionary, and null args skip the restore. With the
        /// HandlebgLogin key present, the saved JSON is rebuilt into a UserModel and stored as
        /// Settings.UserDetails. Without the key, the current value is kept.
        /// </summary>
        public override async void Init(object args)
        {
            base.Init(args);
            Title = "DASHBOARD";
            var values = (IDictionary<string, object>)args;
            if (values != null)
            {
                if (values.ContainsKey("HandlebgLogin"))
                {
                    // A null SavedDetails leaves Settings.UserDetails as it was.
                    if (Settings.SavedDetails != null)
                    {
                        var resultModel = JsonConvert.DeserializeObject<UserModel>(Settings.SavedDetails);
                        Settings.UserDetails = resultModel;
                    }
                }
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // Together with the flag set on the next line, this guard makes the tile build run
            // once, and a second appearance returns here.
            if (IsLoaded)
                return;

            // Set before BindData rather than after, so it is already true while the build runs.
            // BindData clears it again if the build throws.
            IsLoaded = true;
            BindData();
        }

        /// <summary>
        /// The fixed tiles always appear; the others depend on a flag each. Add order is display
        /// order. If Settings.UserDetails is null, the exception is caught, the profile load never
        /// runs and the next appearance tries again.
        /// </summary>
        public async void BindData()
        {
            try
            {

                // A new collection replaces any earlier one, so a retry after a failed build does
                // not append duplicate tiles.
                DashboardItems = new FlowObservableCollection<DashboardModel>();
                DashboardItems.Add(new DashboardModel { Title = "MY PROFILE", Image = "users", DashboardNavType = DashboardEnum.MY_PROFILE });
                DashboardItems.Add(new DashboardModel { Title = "HOLIDAY's", Image = "holiday", DashboardNavType = DashboardEnum.HOLIDAY });
                DashboardItems.Add(new DashboardModel { Title = "PAYSLIP", Image = "payslip", DashboardNavType = DashboardEnum.PAYSLIP });
                // Example: with punchAttendance true, punchWithPhoto false, LeaveModule true,
                // misspunch_module false and reg_location true, the grid shows MY PROFILE,
                // HOLIDAY's, PAYSLIP, PUNCH ATTENDANCE, LEAVE APPLICATION, DAILY ATTENDANCE,
                // REGISTER LOCATION.
                if (Settings.UserDetails.punchAttendance)
                {
                    DashboardItems.Add(new DashboardModel { Title = "PUNCH ATTENDANCE", Image = "fingerprint", DashboardNavType = DashboardEnum.PUNCH_ATTENDANCE });
                }
                if (Settings.UserDetails.punchWithPhoto)
                {
                    // Shares the fingerprint image with the punch attendance tile. The two tiles
                    // differ only by DashboardNavType, which DashboardItemTap switches on.
                    DashboardItems.Add(new DashboardModel { Title = "PHOTO ATTENDANCE", Image = "fingerprint", DashboardNavType = DashboardEnum.PHOTO_ATTENDANCE });
                }
                if (Settings.UserDetails.LeaveModule)
                {
                    DashboardItems.Add(new DashboardModel { Title = "LEAVE APPLICATION", Image = "ViewRequest", DashboardNavType = DashboardEnum.LEAVE_APPLICATION });
                }
                if (Settings.UserDetails.misspunch_module)
                {
                    DashboardItems.Add(new DashboardModel { Title = "MISSED PUNCH APPLICATION", Image = "misspunch_calendar", DashboardNavType = DashboardEnum.MISSPUNCH_APPLICATION });
                }
                DashboardItems.Add(new DashboardModel { Title = "DAILY ATTENDANCE", Image = "calendar", DashboardNavType = DashboardEnum.DAILY_ATTENDANCE });
                if (Settings.UserDetails.reg_location)
                {
                    DashboardItems.Add(new DashboardModel { Title = "REGISTER LOCATION", Image = "flags", DashboardNavType = DashboardEnum.REGISTER_LOCATION });
                }

                // Not awaited. BindProfileData is async void with its own catch, so a failed
                // profile call shows its toast but does not clear IsLoaded, and the profile is not
                // fetched again on later appearances.
                BindProfileData();
            }
            catch (Exception ex)
            {
                // The next appearance builds the tiles again.
                IsLoaded = false;
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }
        /// <summary>
        /// Builds the request from the company and employee ids in Settings.UserDetails and shows a
        /// loading dialog for the whole call. Only a response with Result true and non-null Data
        /// updates the header. A null response or Result false changes nothing and shows no
        /// message.
        /// </summary>
        public async void BindProfileData()
        {
            try
            {
                var req = new EmployeePayslipRequest();
                req.CompanyCode = Settings.UserDetails.CompanyCode;
                req.CompanyID = Settings.UserDetails.CompanyId;
                req.EmployeeID = Settings.UserDetails.EmployeeId;
                using (UserDialogs.Instance.Loading("Loading...."))
                {
                    var profileResponse = await CustomProxy.GetMyProfile(req);
                    if (profileResponse != null && profileResponse.Result)
                    {
                        if (profileResponse.Data != null)
                        {
                            ProfileDetail = profileResponse.Data;
                            Designation = ProfileDetail.Designation;
                            Division = ProfileDetail.Division;
                            // Approver id and name are written to Preferences under ApproverID and
                            // ApproverName, overwriting any earlier values.
                            Preferences.Set("ApproverID", ProfileDetail.Approver_id);
                            Preferences.Set("ApproverName", ProfileDetail.Approver);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }

        }

        /// <summary>
        /// Maps DashboardNavType to a target page, and a type with no branch does nothing. Any
        /// exception during navigation is caught and dropped, so the user sees no message.
        /// </summary>
        public async void DashboardItemTap(DashboardModel model)
        {

            try
            {
                if (model == null) return;
                if (model.DashboardNavType == DashboardEnum.PUNCH_ATTENDANCE)
                {
                    await Navigation.NavigateToAsync<PunchAttendancePageViewModel>();
                }
                else if (model.DashboardNavType == DashboardEnum.PHOTO_ATTENDANCE)
                {
                    // Photo attendance reuses the punch attendance page and differs only by
                    // passing IsPhotoPunch = true in the args dictionary.
                    var dictionary = new Dictionary<string, object>();
                    dictionary.Add("IsPhotoPunch", true);
                    await Navigation.NavigateToAsync<PunchAttendancePageViewModel>(dictionary);
                }
                else if (model.DashboardNavType == DashboardEnum.PAYSLIP)
                {
                    await Navigation.NavigateToAsync<PaySlipPageViewModel>();
                }
                else if (model.DashboardNavType == DashboardEnum.HOLIDAY)
                {
                    await Navigation.NavigateToAsync<HolidayPageViewModel>();
                }
                else if (model.DashboardNavType == DashboardEnum.MY_PROFILE)
                {
                    await Navigation.NavigateToAsync<MyProfilePageViewModel>();
                }
                else if (model.DashboardNavType == DashboardEnum.DAILY_ATTENDANCE)
                {
                    await Navigation.NavigateToAsync<DailyAttendencePageViewModel>();
                }
                else if(model.DashboardNavType == DashboardEnum.LEAVE_APPLICATION)
                {
                    await Navigation.NavigateToAsync<LeaveApplicationPageViewModel>();
                }
                else if(model.DashboardNavType == DashboardEnum.REGISTER_LOCATION)
                {
                    await Navigation.NavigateToAsync<RegisterLocationPageViewModel>();
                }
                else if(model.DashboardNavType == DashboardEnum.MISSPUNCH_APPLICATION)
                {
                    await Navigation.NavigateToAsync<MissPunchApplicationPageViewModel>();
                }

            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Names DrawerPageViewModel as the drawer view model for this page.
        /// </summary>
        public override Type DrawerMenuViewModelType => typeof(DrawerPageViewModel);
    }
}
