/*
 * Drives a leave-application screen with two tabs: applications received for approval and the
 * employee's own applications, each filtered by a status chosen from a fixed list. Changing
 * SelectedLeaveStatus reloads whichever tab IsMyAppliView marks as active. Both loaders call the
 * same proxy method and differ in the Flag they send ("List" or "MyApplicationList") and in the
 * list they fill. Each loader replaces its list, or sets it to null when nothing comes back, and
 * then recomputes that tab's empty-message flag. The toggle command keeps IsAppliReceivedView and
 * IsMyAppliView opposite, and commands open the detail and new-application pages or cancel an own
 * application and reload that list.
 */
using Acr.UserDialogs;
using DLToolkit.Forms.Controls;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace HRMSApp.ViewModels
{
    public class LeaveApplicationPageViewModel : ViewModel
    {
        INavigationService _navigationService { get; }
        CustomProxy _customProxy { get; }

        /// <summary>
        /// True at start, so the first load goes to the received-for-approval list until the toggle
        /// switches tabs.
        /// </summary>
        private bool _isAppliReceivedView = true;

        public Page LeaveApplicationPage { get; set; }

        private bool _showEmptyAppliReceivedMessage;
        public bool ShowEmptyAppliReceivedMessage
        {
            get
            {
                return _showEmptyAppliReceivedMessage;
            }
            set
            {
                _showEmptyAppliReceivedMessage = value;
                OnPropertyChanged(nameof(ShowEmptyAppliReceivedMessage));
            }
        }

        private bool _showEmptyMyAppliMessage;
        public bool ShowEmptyMyAppliMessage
        {
            get
            {
                return _showEmptyMyAppliMessage;
            }
            set
            {
                _showEmptyMyAppliMessage = value;
                OnPropertyChanged(nameof(ShowEmptyMyAppliMessage));
            }
        }

        public bool IsAppliReceivedView
        {
            get
            {
                return _isAppliReceivedView;
            }
            set
            {
                _isAppliReceivedView = value;
                OnPropertyChanged(nameof(IsAppliReceivedView));
            }
        }

        private bool _isMyAppliView;
        public bool IsMyAppliView
        {
            get
            {
                return _isMyAppliView;
            }
            set
            {
                _isMyAppliView = value;
                OnPropertyChanged(nameof(IsMyAppliView));
            }
        }

        /// <summary>
        /// Bound visibility for the cancel action on own applications. It is true only while the
        /// selected status is "Submitted".
        /// </summary>
        private bool _showMyApplicationCancelBtn;
        public bool ShowMyApplicationCancelBtn
        {
            get
            {
                return _showMyApplicationCancelBtn;
            }
            set
            {
                _showMyApplicationCancelBtn = value;
                OnPropertyChanged(nameof(ShowMyApplicationCancelBtn));
            }
        }

        private ObservableCollection<string> _leaveStatus = new ObservableCollection<string>();
        public ObservableCollection<string> LeaveStatus
        {
            get
            {
                return _leaveStatus;
            }
            set
            {
                _leaveStatus = value;
                OnPropertyChanged(nameof(LeaveStatus));
            }
        }

        string _selectedLeaveStatus;
        public string SelectedLeaveStatus
        {
            get
            {
                return _selectedLeaveStatus;
            }
            // The setter starts a load before raising its change. The load methods are async and
            // not awaited here, so the setter returns while the request is still running, and
            // their exceptions are caught inside them.
            set
            {
                _selectedLeaveStatus = value;
                // Uses IsMyAppliView rather than IsAppliReceivedView to choose the tab, so the
                // result depends on which flag was set last.
                if (IsMyAppliView)
                    BindLeaveDetails();
                else
                BindLeaveDetailsForApprove();

                OnPropertyChanged(nameof(SelectedLeaveStatus));
            }
        }

        private ObservableCollection<LeaveAppliDetails> _appliReceivedList = new ObservableCollection<LeaveAppliDetails>();
        public ObservableCollection<LeaveAppliDetails> AppliReceivedList
        {
            get
            {
                return _appliReceivedList;
            }
            set
            {
                _appliReceivedList = value;
                OnPropertyChanged(nameof(AppliReceivedList));
            }
        }

        private ObservableCollection<LeaveAppliDetails> _myAppliList = new ObservableCollection<LeaveAppliDetails>();
        public ObservableCollection<LeaveAppliDetails> MyAppliList
        {
            get
            {
                return _myAppliList;
            }
            set
            {
                _myAppliList = value;
                OnPropertyChanged(nameof(MyAppliList));
            }
        }

        /// <summary>
        /// Lets BindData build the status list only once per view-model instance, so returning to
        /// the page keeps the status the user chose.
        /// </summary>
        bool _isFirstTime = true;

        public ICommand NewLeaveApplicationCommand
        {
            get
            {
                // A new command instance is created on each get, and its string argument is
                // ignored.
                return new RelayCommandWithArgsAsync<string>(async (arg) =>
                {
                    await Navigation.NavigateToAsync<NewApplicationPageViewModel>();
                });
            }
        }
        public ICommand ToggleLeaveAppliView
        {
            get
            {
                return new RelayCommandWithArgsAsync<object>(async (arg) =>
                {
                    // Only the exact string "AppliReceived" selects the received tab; any other
                    // argument, including null or a non-string, selects the own-applications tab.
                    string type = arg as string;
                    // Resetting the status fires the setter, which loads the tab that is still
                    // active before the flags below change. Tapping the tab that is already active
                    // does only this reset and reload.
                    SelectedLeaveStatus = LeaveStatus.FirstOrDefault();
                    if (type == "AppliReceived")
                    {
                        if (IsAppliReceivedView == false)
                        {
                            IsAppliReceivedView = true;
                            IsMyAppliView = false;
                            BindLeaveDetailsForApprove();
                            ShowAppliReceivedMsg();
                        }
                    }
                    else
                    {
                        if (IsMyAppliView == false)
                        {
                            IsAppliReceivedView = false;
                            IsMyAppliView = true;
                            BindLeaveDetails();
                            ShowMyAppliMsg();
                        }
                    }
                });
            }
        }

        public ICommand ViewApplicationCommand
        {
            get
            {
                return new RelayCommandWithArgsAsync<LeaveAppliDetails>(async (arg) =>
                {
                    if (arg == null)
                        return;
                    IDictionary<string, object> data = new Dictionary<string, object>();
                    data.Add("data", arg);
                    // The accept/reject flag is added only for received applications in the
                    // "Submitted" status. For example, the received tab with "Approved" selected
                    // passes only the "data" entry.
                    if (IsAppliReceivedView && SelectedLeaveStatus == "Submitted")
                    {
                        data.Add("ViewAcceptRejectButton", true);
                    }

                    await Navigation.NavigateToAsync<LeaveApplicationDetailPageViewModel>(data);
                });

            }
        }

        public ICommand CancelApplicationCommand
        {
            get
            {
                return new RelayCommandWithArgsAsync<LeaveAppliDetails>(async (arg) =>
                {
                    if (arg == null)
                        return;
                    // Nothing is sent unless the user answers "Yes".
                    bool result = await Application.Current.MainPage.DisplayAlert("Confirmation!", "Are you sure to delete this leave application?", "Yes", "No");
                    if (result)
                    {
                        using (UserDialogs.Instance.Loading("Loading....", null, null, true))
                        {
                            // The cancellation request uses the entry's SNo and today's date in
                            // yyyy-MM-dd form. The returned response is not used below.
                            var response = await CustomProxy.AcceptRejectLeaveApplication(new AcceptRejectLeaveRequestModel
                            {
                                CompanyCode = Assets.Helpers.Settings.UserDetails.CompanyCode,
                                EmployeeId = Assets.Helpers.Settings.UserDetails.EmployeeId,
                                CompanyId = Assets.Helpers.Settings.UserDetails.CompanyId,
                                Flag = "2",
                                SrNo = arg.SNo,
                                StatusRemark = string.Empty,
                                StatusDate = DateTime.Now.ToString("yyyy-MM-dd")
                            });
                            // Not awaited, so ShowMyAppliMsg on the next line sees the list as it
                            // was before the reload. BindLeaveDetails recomputes the flag itself
                            // when its request finishes.
                            BindLeaveDetails();
                            ShowMyAppliMsg();
                        }
                    }
                });

            }
        }

        public LeaveApplicationPageViewModel(INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility)
            : base(navigationService, customProxy, appUtility)
        {
        }

        /// <summary>
        /// Only sets the title; the data loads in OnAppearing.
        /// </summary>
        public override async void Init(object args)
        {
            base.Init(args);
            Title = "LEAVE APPLICATION";
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so the active tab is fetched again after coming back from
            // the detail or new-application pages.
            BindData();
        }

        public void BindData()
        {
            try
            {
                if (_isFirstTime)
                {
                    // On the first run, setting SelectedLeaveStatus below already starts a load
                    // through its setter, so the branch after this block issues a second request
                    // for the same tab.
                    LeaveStatus = new ObservableCollection<string>();
                    LeaveStatus.Add("Submitted");
                    LeaveStatus.Add("Approved");
                    LeaveStatus.Add("Rejected");
                    LeaveStatus.Add("Cancelled");
                    // Selects "Submitted", the first of the four fixed statuses.
                    SelectedLeaveStatus = LeaveStatus.FirstOrDefault();
                    _isFirstTime = false;
                }
                // The loads are not awaited, so the catch below sees only synchronous errors. The
                // loaders handle their own failures with a toast.
                if (IsMyAppliView)
                    BindLeaveDetails();
                else
                    BindLeaveDetailsForApprove();
                // Always updates the received-tab message, even when the own-applications tab is
                // active. It reflects the list as it is before the load above finishes.
                ShowAppliReceivedMsg();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns early when no status is selected, so no request is made before the status list
        /// is built. It sets the cancel-button flag before the request, so the flag changes even if
        /// the call later fails.
        /// </summary>
        public async System.Threading.Tasks.Task BindLeaveDetails()
        {
            try
            {
                if (SelectedLeaveStatus == null)
                    return;
                LeaveAppliRequest leaveRequest = new LeaveAppliRequest();
                leaveRequest.CompanyCode = Assets.Helpers.Settings.UserDetails.CompanyCode;
                leaveRequest.EmployeeId = Assets.Helpers.Settings.UserDetails.EmployeeId;
                leaveRequest.CompanyId = Assets.Helpers.Settings.UserDetails.CompanyId;
                leaveRequest.Flag = "MyApplicationList";
                leaveRequest.Status = SelectedLeaveStatus;

                if (SelectedLeaveStatus == "Submitted")
                {
                    ShowMyApplicationCancelBtn = true;
                }
                else
                {
                    ShowMyApplicationCancelBtn = false;
                }
                using (UserDialogs.Instance.Loading("Loading....", null, null, true))
                {

                    LeaveAppliResponse result = await CustomProxy.GetLeaveApplicationForApprove(leaveRequest);
                    // An unsuccessful result, missing data and an empty list are all treated alike
                    // and clear the list.
                    if (result != null && result.Result && result.Data != null && result.Data.Count > 0)
                    {
                        MyAppliList = new ObservableCollection<LeaveAppliDetails>(result.Data);
                    }
                    else
                    {
                        // Clears the list with null rather than an empty collection.
                        // ShowMyAppliMsg treats null and empty the same way.
                        MyAppliList = null;
                    }
                }
                ShowMyAppliMsg();
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }

        /// <summary>
        /// Mirrors BindLeaveDetails for the received tab, sending Flag "List" and filling
        /// AppliReceivedList. It does not touch the cancel-button flag.
        /// </summary>
        public async System.Threading.Tasks.Task BindLeaveDetailsForApprove()
        {
            try
            {
                if (SelectedLeaveStatus == null)
                    return;
                LeaveAppliRequest leaveRequest = new LeaveAppliRequest();
                leaveRequest.CompanyCode = Assets.Helpers.Settings.UserDetails.CompanyCode;
                leaveRequest.EmployeeId = Assets.Helpers.Settings.UserDetails.EmployeeId;
                leaveRequest.CompanyId = Assets.Helpers.Settings.UserDetails.CompanyId;
                leaveRequest.Flag = "List";
                leaveRequest.Status = SelectedLeaveStatus;
                using (UserDialogs.Instance.Loading("Loading....", null, null, true))
                {
                    LeaveAppliResponse result = await CustomProxy.GetLeaveApplicationForApprove(leaveRequest);
                    if (result != null && result.Result && result.Data != null && result.Data.Count > 0)
                    {
                        AppliReceivedList = new ObservableCollection<LeaveAppliDetails>(result.Data);
                    }
                    else
                    {
                        AppliReceivedList = null;
                    }
                }
                ShowAppliReceivedMsg();
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }

        public void ShowAppliReceivedMsg()
        {

            // Shows the empty notice when the list is null or empty and hides it otherwise. This
            // runs both directly from the commands and at the end of each received-tab load.
            if (AppliReceivedList != null && AppliReceivedList.Count > 0)
            {
                ShowEmptyAppliReceivedMessage = false;
                return;
            }
            ShowEmptyAppliReceivedMessage = true;
        }

        public void ShowMyAppliMsg()
        {
            // Same rule as ShowAppliReceivedMsg, applied to the own-applications list and its
            // notice.
            if (MyAppliList != null && MyAppliList.Count > 0)
            {
                ShowEmptyMyAppliMessage = false;
                return;
            }
            ShowEmptyMyAppliMessage = true;
        }
    }
}
