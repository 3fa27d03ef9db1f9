/*
 * Backs the new leave application form: it loads the employee's leave types and short-leave
 * allowance, keeps the leave-day count and the short-leave end time in step with the user's picks,
 * and sends the application. OnAppearing runs BindData once. BindData fills the half-day and time
 * pickers, then asks CustomProxy for leave data. After that, the setters of the bound properties
 * call GetLeaveTypeDetails, GetTotalLeaveDays and SetShortLeaveToHourByFromHour as values change.
 * SubmitLeaveApplication checks the remarks rule added in the constructor, the connection and the
 * day count, then posts either a day count or a from/to time pair. Several helpers catch and
 * ignore their exceptions, so a failed step leaves earlier values as they were.
 */
using Acr.UserDialogs;
using HRMSApp.Assets.Helpers;
using HRMSApp.Assets.Validations;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;
using HRMSApp.ViewModels.Popups;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace HRMSApp.ViewModels
{
    /// <summary>
    /// View model for the leave application page. Each public property raises its own change
    /// notification, and several setters also recompute dependent values.
    /// </summary>
    public class NewApplicationPageViewModel : ViewModel
    {
        #region Private Fields

        string _approverName;
        /// <summary>
        /// The application date starts as the moment the view model is built. Only its date part is
        /// sent on submit.
        /// </summary>
        DateTime _applicationDate = DateTime.Now;
        ObservableCollection<MemberLeavesDetails> _leaveTypes = new ObservableCollection<MemberLeavesDetails>();
        MemberLeavesDetails _selectedLeaveType;

        /// <summary>
        /// Holds the two start choices, "From First Half" and "From Second Half". GetTotalLeaveDays
        /// matches these exact strings.
        /// </summary>
        ObservableCollection<string> _fromLeaveType = new ObservableCollection<string>();
        string _selectedFromLeaveType;
        DateTime _fromLeaveDate = DateTime.Now;

        /// <summary>
        /// Holds the two end choices, "To Second Half" and "To First Half". These strings are also
        /// matched literally in GetTotalLeaveDays.
        /// </summary>
        ObservableCollection<string> _toLeaveType = new ObservableCollection<string>();
        string _selectedToLeaveType;
        DateTime _toLeaveDate = DateTime.Now;

        /// <summary>
        /// Number of leave days worked out from the date range and the half-day picks. It can be 0,
        /// a whole number or end in .5.
        /// </summary>
        double _leaveDays;
        ValidatableObject<string> _remarks = new ValidatableObject<string>();

        ObservableCollection<MemberLeavesDetails> _memberLeaves = new ObservableCollection<MemberLeavesDetails>();
        /// <summary>
        /// Short-leave allowance records. Only the first entry's short_leave_time is read, to size
        /// the end time.
        /// </summary>
        ObservableCollection<MemberShortLeavesDetails> _memberShortLeaves = new ObservableCollection<MemberShortLeavesDetails>();

        /// <summary>
        /// True when the selected leave type is short leave. It switches both the form layout and
        /// the shape of the submitted request.
        /// </summary>
        bool _isShortLeaveVisible;
        ObservableCollection<string> _shortLeaveFromHours = new ObservableCollection<string>();
        ObservableCollection<string> _shortLeaveFromMinutes = new ObservableCollection<string>();
        ObservableCollection<string> _shortLeaveToHours = new ObservableCollection<string>();
        string _selectedShortLeaveFromHours;
        string _selectedShortLeaveFromMinutes;
        string _selectedShortLeaveToHours;
        string _selectedShortLeaveToMinutes;

        DateTime _forDate = DateTime.Now;

        /// <summary>
        /// Starts true so the first OnAppearing loads data. BindData sets it back to true when
        /// loading fails.
        /// </summary>
        bool _isFirstTime = true;
        #endregion

        #region Services

        INavigationService _navigationService { get; }
        CustomProxy _customProxy { get; }
        #endregion

        #region Public View Properties

        public Page NewApplicationPage { get; set; }

        public string ApproverName
        {
            get { return _approverName; }
            set
            {
                _approverName = value;
                OnPropertyChanged("ApproverName");
            }
        }

        public DateTime ApplicationDate
        {
            get { return _applicationDate; }
            set
            {
                _applicationDate = value;
                OnPropertyChanged("ApplicationDate");
            }
        }

        public ObservableCollection<MemberLeavesDetails> LeaveTypes
        {
            get { return _leaveTypes; }
            set
            {
                _leaveTypes = value;
                OnPropertyChanged("LeaveTypes");
            }
        }

        public MemberLeavesDetails SelectedLeaveType
        {
            get { return _selectedLeaveType; }
            set
            {
                _selectedLeaveType = value;
                OnPropertyChanged("SelectedLeaveType");
                if (value != null)
                {
                    // Choosing a leave type decides whether the short-leave time pickers are
                    // shown.
                    GetLeaveTypeDetails(value);
                }
            }
        }

        public ObservableCollection<string> FromLeaveType
        {
            get { return _fromLeaveType; }
            set
            {
                _fromLeaveType = value;
                OnPropertyChanged("FromLeaveType");
            }
        }

        public string SelectedFromLeaveType
        {
            get { return _selectedFromLeaveType; }
            set
            {
                _selectedFromLeaveType = value;
                OnPropertyChanged("SelectedFromLeaveType");
                if (value != null)
                {
                    // A null pick is skipped, so clearing the selection leaves LeaveDays
                    // unchanged.
                    GetTotalLeaveDays();
                }
            }
        }

        public DateTime FromLeaveDate
        {
            get { return _fromLeaveDate; }
            set
            {
                _fromLeaveDate = value;
                // Setting the start date also moves the end date to the same day, so a new start
                // always gives a one-day range until the end date is changed. The ToLeaveDate
                // setter already recounts; the call below counts again with the same values.
                ToLeaveDate = value;
                OnPropertyChanged("FromLeaveDate");
                OnPropertyChanged("ToLeaveDate");
                GetTotalLeaveDays();
            }
        }

        public ObservableCollection<string> ToLeaveType
        {
            get { return _toLeaveType; }
            set
            {
                _toLeaveType = value;
                OnPropertyChanged("ToLeaveType");
            }
        }

        public string SelectedToLeaveType
        {
            get { return _selectedToLeaveType; }
            set
            {
                _selectedToLeaveType = value;
                OnPropertyChanged("SelectedToLeaveType");
                if (value != null)
                {
                    GetTotalLeaveDays();
                }
            }
        }

        public DateTime ToLeaveDate
        {
            get { return _toLeaveDate; }
            set
            {
                _toLeaveDate = value;
                OnPropertyChanged("ToLeaveDate");
                // Every end-date change recounts the days, including when the start-date setter
                // assigns it.
                GetTotalLeaveDays();
            }
        }
        public double LeaveDays
        {
            get { return _leaveDays; }
            set
            {
                _leaveDays = value;
                OnPropertyChanged("LeaveDays");
            }
        }
        public ValidatableObject<string> Remarks
        {
            get
            {
                return _remarks;
            }
            set
            {
                _remarks = value;
                OnPropertyChanged("Remarks");
            }
        }

        public ObservableCollection<MemberLeavesDetails> MemberLeaves
        {
            get
            {
                return _memberLeaves;
            }
            set
            {
                _memberLeaves = value;
                OnPropertyChanged("MemberLeaves");
            }
        }

        public ObservableCollection<MemberShortLeavesDetails> MemberShortLeaves
        {
            get
            {
                return _memberShortLeaves;
            }
            set
            {
                _memberShortLeaves = value;
                OnPropertyChanged("MemberShortLeaves");
            }
        }

        public bool IsShortLeaveVisible
        {
            get
            {
                return _isShortLeaveVisible;
            }
            set
            {
                _isShortLeaveVisible = value;
                OnPropertyChanged("IsShortLeaveVisible");
            }
        }
        public ObservableCollection<string> ShortLeaveFromHours
        {
            get { return _shortLeaveFromHours; }
            set
            {
                _shortLeaveFromHours = value;
                OnPropertyChanged("ShortLeaveFromHours");
            }
        }
        public string SelectedShortLeaveFromHours
        {
            get
            {
                return _selectedShortLeaveFromHours;
            }
            set
            {
                _selectedShortLeaveFromHours = value;
                OnPropertyChanged("SelectedShortLeaveFromHours");
                if (value != null)
                {
                    // Picking a start hour recomputes the suggested end hour and minutes from the
                    // allowance.
                    SetShortLeaveToHourByFromHour(value);
                }
            }
        }
        public ObservableCollection<string> ShortLeaveFromMinutes
        {
            get { return _shortLeaveFromMinutes; }
            set
            {
                _shortLeaveFromMinutes = value;
                OnPropertyChanged("ShortLeaveFromMinutes");
            }
        }
        public string SelectedShortLeaveFromMinutes
        {
            get
            {
                return _selectedShortLeaveFromMinutes;
            }
            set
            {
                _selectedShortLeaveFromMinutes = value;
                OnPropertyChanged("SelectedShortLeaveFromMinutes");

                // A minute change recomputes the end time using the hour already selected. If no
                // hour is selected yet, the helper's catch swallows the failure.
                SetShortLeaveToHourByFromHour(SelectedShortLeaveFromHours);
            }
        }

        public ObservableCollection<string> ShortLeaveToHours
        {
            get { return _shortLeaveToHours; }
            set
            {
                _shortLeaveToHours = value;
                OnPropertyChanged("ShortLeaveToHours");
            }
        }
        public string SelectedShortLeaveToHours
        {
            get
            {
                return _selectedShortLeaveToHours;
            }
            set
            {
                _selectedShortLeaveToHours = value;
                OnPropertyChanged("SelectedShortLeaveToHours");
            }
        }
        public string SelectedShortLeaveToMinutes
        {
            get
            {
                return _selectedShortLeaveToMinutes;
            }
            set
            {
                _selectedShortLeaveToMinutes = value;
                OnPropertyChanged("SelectedShortLeaveToMinutes");
            }
        }
        public DateTime ForDate
        {
            get { return _forDate; }
            set
            {
                _forDate = value;
                OnPropertyChanged("ForDate");
            }
        }
        public bool IsFirstTime
        {
            get { return _isFirstTime; }
            set
            {
                _isFirstTime = value;
                OnPropertyChanged("IsFirstTime");
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// The property body builds a new command on every read. The argument is ignored.
        /// </summary>
        public ICommand SubmitLeaveApplicationCommand => new RelayCommandWithArgsAsync<object>(async arg =>
        {
            await SubmitLeaveApplication();
        });

        public ICommand CancelLeaveApplicationCommand => new RelayCommandWithArgsAsync<object>(async arg =>
        {
            await Navigation.PopAsync();
        });

        #endregion
        #region Constructor
        public NewApplicationPageViewModel(INavigationService navigationService, CustomProxy customProxy,IAppUtility appUtility) : base(navigationService, customProxy, appUtility)
        {
            // Registers the remarks rule once, so Validate can report an empty remarks field.
            AddLeaveApplicationValidation();
        }
        #endregion

        #region Lifecycle

        public override void Init(object args = null)
        {
            base.Init(args);
            Title = "NEW APPLICATION";
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Loads only on the first appearance, so coming back to the page keeps what the user
            // already entered.
            if (IsFirstTime)
            {
                IsFirstTime = false;
                BindData();
            }
        }


        #endregion
        #region Public Methods

        /// <summary>
        /// Fills the short-leave pickers. Start hours run 08 to 23 and end hours run 9 to 24, both
        /// 16 entries, so the same index maps each start hour to the hour after it. Start minutes
        /// run 00 to 55 in steps of 5, 12 entries.
        /// </summary>
        public void BindShortLeaves()
        {
            try
            {
                ShortLeaveFromHours = new ObservableCollection<string>();
                for (int i = 8; i < 24; i++)
                {
                    ShortLeaveFromHours.Add(i.ToString("D2"));
                }
                // Selecting the first hour fires SetShortLeaveToHourByFromHour. At this point the
                // end-hour list and the allowance data may still be empty, so that call can end in
                // its empty catch; BindData repeats it once the data arrives.
                SelectedShortLeaveFromHours = ShortLeaveFromHours.FirstOrDefault();

                ShortLeaveFromMinutes = new ObservableCollection<string>();
                for (int i = 0; i <= 55; i = i + 5)
                {
                    ShortLeaveFromMinutes.Add(i.ToString("00"));
                }
                SelectedShortLeaveFromMinutes = ShortLeaveFromMinutes.FirstOrDefault();

                ShortLeaveToHours = new ObservableCollection<string>();
                // End hours are written without zero padding, unlike the start hours. The computed
                // end hour later replaces the index-matched value with a two-digit string.
                for (int i = 9; i < 25; i++)
                {
                    ShortLeaveToHours.Add(i.ToString());
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Order matters here. The half-day and time pickers are filled before the server call, so
        /// the computed properties have their inputs ready. The leave type is selected last, after
        /// LeaveTypes is filled.
        /// </summary>
        public async Task BindData()
        {
            try
            {
                // Uses an empty name when no approver was stored in preferences.
                ApproverName = Preferences.Get("ApproverName", string.Empty);

                FromLeaveType = new ObservableCollection<string>();
                FromLeaveType.Add("From First Half");
                FromLeaveType.Add("From Second Half");
                // Selecting the first entry triggers GetTotalLeaveDays. It returns at once,
                // because no end type is chosen yet.
                SelectedFromLeaveType = FromLeaveType.FirstOrDefault();

                ToLeaveType = new ObservableCollection<string>();
                ToLeaveType.Add("To Second Half");
                ToLeaveType.Add("To First Half");
                SelectedToLeaveType = ToLeaveType.FirstOrDefault();

                BindShortLeaves();

                #region Employee Info

                EmployeePayslipRequest employeePayrequest = new EmployeePayslipRequest()
                {
                    CompanyCode = Settings.UserDetails.CompanyCode,
                    CompanyID = Settings.UserDetails.CompanyId,
                    EmployeeID = Settings.UserDetails.EmployeeId
                };
                #endregion
                // Disposing the loading handle hides the spinner when the block ends, including
                // when an exception leaves it.
                using (UserDialogs.Instance.Loading("Loading...."))
                {
                    var memberLeavesResponse = await CustomProxy.GetMemberLeavesDetails(employeePayrequest);
                    if (memberLeavesResponse != null && memberLeavesResponse.Result)
                    {
                        // MemberLeaves keeps only active records (Status true), while LeaveTypes
                        // below lists every record returned.
                        MemberLeaves = new ObservableCollection<MemberLeavesDetails>(memberLeavesResponse.Data.Where(x => x.Status == true));
                        MemberShortLeaves = new ObservableCollection<MemberShortLeavesDetails>(memberLeavesResponse.Data1);
                        LeaveTypes = new ObservableCollection<MemberLeavesDetails>(memberLeavesResponse.Data);
                        // Recomputes the short-leave end time now that MemberShortLeaves holds the
                        // allowance. This is needed because earlier calls ran before the data
                        // existed.
                        SetShortLeaveToHourByFromHour(ShortLeaveFromHours.FirstOrDefault());
                    }
                }
                // Runs even if the request failed. In that case LeaveTypes may be empty,
                // FirstOrDefault gives null and the setter skips the visibility check.
                SelectedLeaveType = LeaveTypes.FirstOrDefault();
            }
            catch (Exception)
            {
                // The next appearance loads again.
                IsFirstTime = true;
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }

        /// <summary>
        /// Shows the short-leave pickers only when the type name equals "short leave", ignoring
        /// case. A null name throws inside the try, and the visibility stays as it was.
        /// </summary>
        public async void GetLeaveTypeDetails(MemberLeavesDetails leaveType)
        {
            try
            {
                if (leaveType.LeaveType.ToLower() == "short leave")
                {
                    IsShortLeaveVisible = true;
                }
                else
                {
                    IsShortLeaveVisible = false;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Works out the short-leave end time as the start time plus the first allowance record.
        /// Any failure, such as an empty list, an hour not in ShortLeaveFromHours or a non-numeric
        /// part, is swallowed and leaves the previous end time.
        /// </summary>
        public void SetShortLeaveToHourByFromHour(string hour)
        {
            try
            {
                var index = ShortLeaveFromHours.IndexOf(hour);
                // This first sets the end hour to the next hour in the list, for example "08" at
                // index 0 gives "9". The computed value below then replaces it.
                SelectedShortLeaveToHours = ShortLeaveToHours[index];
                TimeSpan fromTime = new TimeSpan(Convert.ToInt32(hour), Convert.ToInt32(SelectedShortLeaveFromMinutes), 0);


                // The allowance is split on its decimal point into an hours part and a minutes
                // part. A whole value such as 2 has no second part, so the minutes stay "00" and
                // an 08:00 start gives 10:00.
                var validShortLeaves = MemberShortLeaves.FirstOrDefault().short_leave_time.ToString().Split('.');
                var hours = Convert.ToInt32(hour) + Convert.ToInt32(validShortLeaves[0]);
                string minutes = "00";
                if (validShortLeaves.Length > 1)
                {
                    minutes = validShortLeaves[1];
                }
                // This adds the start hour, the allowance and the start minutes. Example: a start
                // of 09:15 with 1.5 gives 10:50, then 11:05. TimeSpan carries minutes past 59 into
                // hours. A sum of 24 hours or more wraps, because only toTime.Hours is shown.
                var toTime = new TimeSpan(hours, minutes.Length > 1 ? Convert.ToInt32(minutes) : Convert.ToInt32(minutes + "0"), 0);
                toTime = toTime.Add(new TimeSpan(0, Convert.ToInt32(SelectedShortLeaveFromMinutes), 0));
                SelectedShortLeaveToHours = toTime.Hours.ToString("D2");
                SelectedShortLeaveToMinutes = toTime.Minutes.ToString("D2");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets LeaveDays from the whole-day gap and the two half-day picks. Example: from the 10th
        /// to the 12th gives a gap of 2. First Half to Second Half gives 3, First Half to First
        /// Half gives 2.5, Second Half to Second Half gives 2.5 and Second Half to First Half gives
        /// 2.
        /// </summary>
        public void GetTotalLeaveDays()
        {
            try
            {
                // Nothing is counted until both half-day picks exist. This happens during
                // BindData, where the start type is set before the end type.
                if (string.IsNullOrEmpty(SelectedFromLeaveType) || string.IsNullOrWhiteSpace(SelectedToLeaveType) )
                {
                    return;
                }
                // This counts calendar days between the dates, with times ignored. A negative
                // count matches no branch below and counts no days.
                int numberOfDays = (ToLeaveDate.Date - FromLeaveDate.Date).Days;
                if (numberOfDays < 0)
                {
                    LeaveDays = 0;
                }
                // Start or end strings other than the listed ones match no branch and leave
                // LeaveDays unchanged.
                switch (SelectedFromLeaveType)
                {
                    case "From First Half":
                        if (SelectedToLeaveType == "To Second Half")
                        {
                            if (numberOfDays == 0)
                            {
                                LeaveDays = 1;
                            }
                            else if (numberOfDays > 0)
                            {
                                LeaveDays = numberOfDays + 1;
                            }
                        }
                        else if (SelectedToLeaveType == "To First Half")
                        {
                            if (numberOfDays == 0)
                            {
                                LeaveDays = 0.5;
                            }
                            else if (numberOfDays > 0)
                            {
                                LeaveDays = numberOfDays + 0.5;
                            }
                        }
                        break;
                    case "From Second Half":
                        if (SelectedToLeaveType == "To Second Half")
                        {
                            if (numberOfDays == 0)
                            {
                                LeaveDays = 0.5;
                            }
                            else if (numberOfDays > 0)
                            {
                                LeaveDays = numberOfDays + 0.5;
                            }
                        }
                        else if (SelectedToLeaveType == "To First Half")
                        {
                            if (numberOfDays == 0)
                            {
                                // Second half of one day to first half of the same day counts 0
                                // days, which SubmitLeaveApplication then rejects.
                                LeaveDays = 0;
                            }
                            else if (numberOfDays > 0)
                            {
                                LeaveDays = numberOfDays;
                            }
                        }
                        break;
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Checks run in order: the remarks rule, then the connection, then the day count. Each
        /// check runs only if the ones before it passed.
        /// </summary>
        public async Task SubmitLeaveApplication()
        {
            try
            {
                var isValid = this.Validate();

                if (isValid)
                    isValid = await HandleInternetConnection();

                if (isValid)
                {
                    
                    // Short leave skips the day-count check because it is measured in hours, and
                    // it is sent with Days set to 0.
                    if(!IsShortLeaveVisible && LeaveDays <= 0)
                    {
                        await Navigation.ShowPopup<AlertPopupViewModel>("Select valid date");
                        return;
                    }
                    using (UserDialogs.Instance.Loading("Loading...."))
                    {
                        // Uses approver id 0 when none was stored. It is sent as a string.
                        int approverId = Preferences.Get("ApproverID", 0);
                        LeaveApplicationRequestModel leaveApplicationRequestModel = new LeaveApplicationRequestModel()
                        {
                            CompanyCode = Settings.UserDetails.CompanyCode,
                            CompanyId = Settings.UserDetails.CompanyId,
                            EmployeeId = Settings.UserDetails.EmployeeId,
                            Approver = approverId.ToString(),
                            status = "Submitted",
                            FirstHalf = SelectedFromLeaveType,
                            SecondHalf = SelectedToLeaveType,
                            FromDate = FromLeaveDate.Date,
                            ToDate = ToLeaveDate.Date,
                            LeaveType = SelectedLeaveType.LeaveType,
                            LeaveAppDate = ApplicationDate.Date,
                            Remarks = Remarks.Value,
                            flag = ""
                        };
                        if (IsShortLeaveVisible)
                        {
                            // Times are sent as "hour:minute", for example "09:15" to "11:05". The
                            // end values come from SetShortLeaveToHourByFromHour.
                            leaveApplicationRequestModel.TimeFrom = SelectedShortLeaveFromHours + ":" + SelectedShortLeaveFromMinutes;
                            leaveApplicationRequestModel.TimeTo = SelectedShortLeaveToHours + ":" + SelectedShortLeaveToMinutes;
                            leaveApplicationRequestModel.Days = 0;
                        }
                        else
                        {
                            // Full-day and half-day requests send empty times and carry the count
                            // in Days.
                            leaveApplicationRequestModel.TimeFrom = string.Empty;
                            leaveApplicationRequestModel.TimeTo = string.Empty;
                            leaveApplicationRequestModel.Days = LeaveDays;
                        }

                        var insertLeaveResponse = await CustomProxy.InsertLeaveApplication(leaveApplicationRequestModel);

                        if (insertLeaveResponse != null && insertLeaveResponse.Result)
                        {
                            if (insertLeaveResponse.Data.HasValue)
                            {
                                // Success needs a result flag and a Data value greater than 1.
                                // Only then does the page show a toast and close. Any other value
                                // falls through to the message checks below.
                                if (insertLeaveResponse.Data.Value > 0)
                                {
                                    if (insertLeaveResponse.Data.Value != 1)
                                    {
                                        UserDialogs.Instance.Toast("Leave application successfully submitted");
                                        await Navigation.PopAsync();
                                        return;
                                    }
                                }
                            }
                        }
                        // The server's Messages text is shown before its Message text. The generic
                        // failure popup appears only when both are empty or the response is null.
                        if (insertLeaveResponse != null && !string.IsNullOrEmpty(insertLeaveResponse.Messages))
                        {
                            await Navigation.ShowPopup<AlertPopupViewModel>(insertLeaveResponse.Messages);
                            return;
                        }
                        if(insertLeaveResponse != null && !string.IsNullOrEmpty(insertLeaveResponse.Message))
                        {
                            await Navigation.ShowPopup<AlertPopupViewModel>(insertLeaveResponse.Message);
                            return;
                        }
                        await Navigation.ShowPopup<AlertPopupViewModel>("Leave application failed");
                    }
                }
            }
            catch (Exception)
            {
                // Any exception during submit, including a null SelectedLeaveType, ends with this
                // toast and keeps the page open.
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }

        #endregion

        #region Validation Methods
        /// <summary>
        /// Adds a non-empty rule to the remarks field. Because the constructor calls this, each
        /// view model has the rule once.
        /// </summary>
        internal void AddLeaveApplicationValidation()
        {
            try
            {
                _remarks.Validations.Add(new IsNotNullOrEmptyValidationRule<string> { ValidationMessage = "Please Enter Remarks" });
            }
            catch (Exception)
            {
            }
        }
        internal bool Validate()
        {
            // Remarks is currently the only validated field, so the form is valid exactly when
            // remarks are non-empty.
            bool isRemarksValid = Remarks.Validate();
            return isRemarksValid;
        }
        #endregion
    }
}
