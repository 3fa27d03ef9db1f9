/*
 * Shows a monthly attendance summary for the signed-in employee. On the first appearance, BindData
 * fetches the available months, selects the first one, and calls BindLeaveDetails.
 * BindLeaveDetails records the requested month in BindedMonth, fetches that month's attendance
 * into AttendenceDetails, and has BindDetails flatten it into rows of code, description and count.
 * PopulateDetailsCommand repeats the fetch for whatever SelectedMonth holds. ShowCommand opens the
 * calendar page with the last fetched details and the month they belong to.
 */
using Acr.UserDialogs;
using HRMSApp.Assets.Helpers;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.ViewModels
{
    public class DailyAttendencePageViewModel : Base.ViewModel
    {
        private ObservableCollection<MonthsModel> _months = new ObservableCollection<MonthsModel>();
        private MonthsModel _selectedMonth;
        private AttendenceModel _attendenceDetails;
        private ObservableCollection<LeaveDisplayModel> _details = new ObservableCollection<LeaveDisplayModel>();
        private MonthsModel _bindedMonth;
        /// <summary>
        /// Set to true again by each failed month load, so only a successful load stops later
        /// appearances from fetching again.
        /// </summary>
        bool _isFirstTime = true;

        public ObservableCollection<MonthsModel> Months { get { return _months; } set { _months = value; OnPropertyChanged("Months"); } }
        public MonthsModel SelectedMonth { get { return _selectedMonth; } set { _selectedMonth = value; OnPropertyChanged("SelectedMonth"); } }
        public AttendenceModel AttendenceDetails { get { return _attendenceDetails; } set { _attendenceDetails = value; OnPropertyChanged("AttendenceDetails"); } }
        public ObservableCollection<LeaveDisplayModel> Details { get { return _details; } set { _details = value; OnPropertyChanged("Details"); } }

        /// <summary>
        /// This is the month of the latest attendance request, not the current picker value. It can
        /// differ from SelectedMonth until PopulateDetailsCommand runs again.
        /// </summary>
        public MonthsModel BindedMonth { get { return _bindedMonth; } set { _bindedMonth = value; OnPropertyChanged("BindedMonth"); } }
        /// <summary>
        /// Each read of the property builds a new command object around the same action.
        /// </summary>
        public ICommand PopulateDetailsCommand
        {
            get
            {
                return new Base.RelayCommandWithArgsAsync<object>(async (arg) =>
                {
                    // BindLeaveDetails is async void, so this command finishes before the fetch
                    // does.
                    BindLeaveDetails();
                    return;
                });
            }
        }

        public ICommand ShowCommand
        {
            get
            {
                return new Base.RelayCommandWithArgsAsync<object>(async (arg) =>
                {
                    // No month has been requested yet (the months failed to load): nothing to show.
                    if (BindedMonth == null)
                        return;
                    IDictionary<string, object> param = new Dictionary<string, object>();
                    param.Add("Details", AttendenceDetails);
                    // A fresh MonthsModel is passed, with BindedMonth's Id copied into its month
                    // field together with its start and end dates.
                    param.Add("SelectedMonth", new MonthsModel() { month = BindedMonth.Id, start_date = BindedMonth.start_date, end_date = BindedMonth.end_date });
                    await Navigation.NavigateToAsync<CalenderPageViewModel>(param, true);

                    return;
                });
            }
        }
        public DailyAttendencePageViewModel(INavigationService navigationService,
         CustomProxy customProxy) : base(navigationService, customProxy)
        {
        }

        public override void Init(object args)
        {
            base.Init(args);
            Title = "Daily Attendance";
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // The flag is cleared only after BindData starts; since BindData is async void, the
            // flag is already false before its call finishes, and a failed load sets it again.
            if (_isFirstTime)
            {
                BindData();
                _isFirstTime = false;
            }
        }

        public async void BindData()
        {
            try
            {
                using (UserDialogs.Instance.Loading("Loading...."))
                {
                    var response = await CustomProxy.GetTopMonths(new DashboardAPiRequestModel() { CompanyCode = Assets.Helpers.Settings.UserDetails.CompanyCode, EmployeeId = Assets.Helpers.Settings.UserDetails.EmployeeId, CompanyID = Assets.Helpers.Settings.UserDetails.CompanyId });
                    // A null reply, a null list or an empty list all take the else branch.
                    if (response != null && response.data != null && response.data.Count > 0)
                    {
                        Months = new ObservableCollection<MonthsModel>(response.data);
                    }
                    else
                    {
                        // Without months there is nothing to show: the user is told, and the next
                        // appearance asks again.
                        _isFirstTime = true;
                        ShowResponseMessage(response);
                        return;
                    }
                    // The first month in the server's order becomes the selection, and its
                    // attendance is fetched immediately.
                    SelectedMonth = Months.FirstOrDefault();
                    BindLeaveDetails();
                }
            }
            catch (Exception)
            {
                _isFirstTime = true;
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }


        public async void BindLeaveDetails()
        {
            try
            {
                using (UserDialogs.Instance.Loading("Loading...."))
                {
                    // This is recorded before the request, so BindedMonth changes even if the
                    // request then fails.
                    BindedMonth = SelectedMonth;
                    // SelectedMonth must be set. If it is null, reading its Id throws, and the
                    // catch below turns that into a toast.
                    var response = await CustomProxy.GetEmployeeDailyAttendance(new AttendenceRequestModel()
                    {
                        CompanyCode = Assets.Helpers.Settings.UserDetails.CompanyCode,
                        EmployeeId = Assets.Helpers.Settings.UserDetails.EmployeeId,
                        CompanyID = Assets.Helpers.Settings.UserDetails.CompanyId,
                        MonthID = SelectedMonth.Id,
                        FromDate = SelectedMonth.start_date,
                        ToDate = SelectedMonth.end_date,
                        Action="Leave"
                    });

                    // If no data comes back, AttendenceDetails and Details keep their previous
                    // month's values.
                    if (response != null && response.data != null)
                    {
                        AttendenceDetails = response.data;

                        BindDetails();
                    }
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }

        /// <summary>
        /// Builds seven fixed rows and then one row per extra leave type. Days Paid and Late Mark
        /// are always "0" here, whatever the response holds.
        /// </summary>
        void BindDetails()
        {

            if (AttendenceDetails != null)
            {
                var data = new ObservableCollection<LeaveDisplayModel>();
                data.Add(new LeaveDisplayModel()
                {
                    code = "",
                    des = "Days Paid",
                    count = "0"
                });
                data.Add(new LeaveDisplayModel()
                {
                    code = "P",
                    des = "Present",
                    count = AttendenceDetails.Present.ToString()
                });
                data.Add(new LeaveDisplayModel()
                {
                    code = "AB",
                    des = "Absent",
                    count = AttendenceDetails.Absent.ToString()
                });
                data.Add(new LeaveDisplayModel()
                {
                    code = "HD",
                    des = "Half Day",
                    count = AttendenceDetails.HalfDay.ToString()
                });
                data.Add(new LeaveDisplayModel()
                {
                    code = "WO",
                    des = "Week Off",
                    count = AttendenceDetails.WeekOff.ToString()
                });
                data.Add(new LeaveDisplayModel()
                {
                    code = "LT",
                    des = "Late Mark",
                    count = "0"
                });
                data.Add(new LeaveDisplayModel()
                {
                    code = "PH",
                    des = "Paid Holiday",
                    count = AttendenceDetails.PaidHolidays.ToString()
                });
                if (AttendenceDetails.OtherLeave != null && AttendenceDetails.OtherLeave.Count > 0)
                {
                    // Entries whose leave_type equals "leavetype", ignoring case, are skipped.
                    foreach (var item in AttendenceDetails.OtherLeave.Where(x => x.leave_type.ToLower() != "leavetype"))
                    {
                        // The code is made from the capital letters of the leave type, so "Sick
                        // Leave" gives "SL". A name with no capitals gives an empty code. The
                        // count string is passed through unchanged.
                        data.Add(new LeaveDisplayModel()
                        {
                            code = String.Concat(item.leave_type.Where(c => char.IsUpper(c))),
                            des = item.leave_type,
                            count = item.leave_availed
                        });
                    }
                }

                // Assigning a whole new collection raises one property change instead of one per
                // added row.
                Details = new ObservableCollection<LeaveDisplayModel>(data);
            }
        }
    }
}
