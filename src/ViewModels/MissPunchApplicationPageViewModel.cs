/*
 * Lists miss punch applications in two views, those received for approval and the user's own, each
 * filtered by a status chosen from a fixed list. BindData builds the status list once and loads
 * the list for the current view. Changing SelectedMissPunchStatus or toggling the view reloads
 * through BindMissPunchDetails or BindReceivedMissPunchDetails, which query CustomProxy with a
 * "MyApplication" or "Received" flag and the selected status. After each load, the matching
 * empty-message flag is recomputed, with a null list counting as empty. Tapping an item opens the
 * detail page with the record and, for received Submitted items, the accept/reject flag.
 */
using Acr.UserDialogs;
using HRMSApp.Assets.Helpers;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace HRMSApp.ViewModels
{
    public class MissPunchApplicationPageViewModel : ViewModel
    {
        private INavigationService _navigationService => DependencyService.Get<INavigationService>();
        private CustomProxy _customProxy => DependencyService.Get<CustomProxy>();

        public Page NewApplicationPage { get; set; }

        /// <summary>
        /// The two view flags start in the received view, and ToggleMissPunchAppliView is the only
        /// code that changes them, always to opposite values.
        /// </summary>
        private bool _isAppliReceivedView = true;
        private bool _showEmptyAppliReceivedMessage = false;
        private bool _showEmptyMyAppliMessage = false;
        private bool _isMyAppliView = false;
        /// <summary>
        /// True only while the user's own list is filtered to "Submitted"; BindMissPunchDetails
        /// sets it before sending its request.
        /// </summary>
        private bool _showMyApplicationCancelBtn = false;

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

        private ObservableCollection<string> _missPunchStatus = new ObservableCollection<string>();
        public ObservableCollection<string> MissPunchStatus
        {
            get
            {
                return _missPunchStatus;
            }
            set
            {
                _missPunchStatus = value;
                OnPropertyChanged(nameof(MissPunchStatus));
            }
        }
        private string _selectedMissPunchStatus;
        public string SelectedMissPunchStatus
        {
            get
            {
                return _selectedMissPunchStatus;
            }
            set
            {
                _selectedMissPunchStatus = value;
                // Every assignment, even of the same value, starts a reload for the current view.
                // The returned task is not awaited, so the setter returns before the list arrives,
                // and the load shows its own error toast.
                if (IsMyAppliView)
                {
                    BindMissPunchDetails();
                }
                else
                {
                    BindReceivedMissPunchDetails();
                }
                OnPropertyChanged(nameof(SelectedMissPunchStatus));
            }
        }

        /// <summary>
        /// Each load replaces this collection instead of clearing it, and sets it to null when the
        /// response is failed or empty, so bindings receive a new object every time.
        /// </summary>
        private ObservableCollection<MissPunchAppliDetails> _appliReceivedList = new ObservableCollection<MissPunchAppliDetails>();
        public ObservableCollection<MissPunchAppliDetails> AppliReceivedList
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

        private ObservableCollection<MissPunchAppliDetails> _myAppliList = new ObservableCollection<MissPunchAppliDetails>();
        public ObservableCollection<MissPunchAppliDetails> MyAppliList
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

        public ICommand NewMissPunchApplicationCommand
        {
            get
            {
                return new RelayCommandWithArgsAsync<string>(async (arg) =>
                {
                    // Opens the new application form; the command argument is ignored.
                    await Navigation.NavigateToAsync<NewMissPunchApplicationPageViewModel>(null, true);
                }, this);
            }
        }

        public ICommand ToggleMissPunchAppliView
        {
            get
            {
                return new RelayCommandWithArgsAsync<object>(async (arg) =>
                {
                    string data = arg as string;
                    // The status resets to the first entry while the old view flags are still set,
                    // so the setter reloads the list of the view being left, and the branch below
                    // then loads the newly chosen view. Any argument other than "AppliReceived",
                    // including null, selects the user's own view.
                    SelectedMissPunchStatus = MissPunchStatus.FirstOrDefault();
                    if (data == "AppliReceived")
                    {
                        // Tapping the view already shown does nothing beyond the status reset
                        // above.
                        if (!IsAppliReceivedView)
                        {
                            IsAppliReceivedView = true;
                            IsMyAppliView = false;
                            BindReceivedMissPunchDetails();
                            ShowAppliReceivedMsg();
                        }
                    }
                    else
                    {
                        if (!IsMyAppliView)
                        {
                            IsAppliReceivedView = false;
                            IsMyAppliView = true;
                            BindMissPunchDetails();
                            // This runs before the unawaited load finishes, so it reflects the
                            // previous list; BindMissPunchDetails recomputes the flag after its
                            // response arrives.
                            ShowMyAppliMsg();
                        }
                    }
                }, this);
            }
        }

        public ICommand ViewApplicationCommand
        {
            get
            {
                return new RelayCommandWithArgsAsync<object>(async (arg) =>
                {
                    // A null argument opens nothing.
                    if (arg == null)
                    {
                        return;
                    }
                    IDictionary<string,object> param = new Dictionary<string, object>();
                    param.Add("data", arg);
                    // Accept and reject are offered only for received applications still in
                    // "Submitted". The detail page keeps the buttons hidden when this key is
                    // absent.
                    if (IsAppliReceivedView && SelectedMissPunchStatus== "Submitted")
                    {
                        param.Add("ViewAcceptRejectButton", true);
                    }
                    await Navigation.NavigateToAsync<MissPunchApplicationDetailPageViewModel>(param, true);
                }, this);
            }
        }

        public MissPunchApplicationPageViewModel(INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility)
             : base(navigationService, customProxy, appUtility)
        {
        }

        public override void Init(object args)
        {
            base.Init(args);
            Title = "MISS PUNCH APPLICATION";
            // Init and OnAppearing both call BindData; _isFirstTime keeps the status list and the
            // selection from being rebuilt on later calls.
            BindData();
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            BindData();
        }

        /// <summary>
        /// Guards the one-time status setup, so the user's chosen status is kept on later BindData
        /// calls.
        /// </summary>
        bool _isFirstTime = true;
        public void BindData()
        {
            try
            {
                if (_isFirstTime)
                {
                    MissPunchStatus = new ObservableCollection<string>();
                    // These strings are sent as the request status, and "Submitted" is also
                    // compared in BindMissPunchDetails and ViewApplicationCommand, so renaming an
                    // entry means changing those comparisons too.
                    MissPunchStatus.Add("Submitted");
                    MissPunchStatus.Add("Approved");
                    MissPunchStatus.Add("Rejected");
                    MissPunchStatus.Add("Cancelled");

                    // This assignment already starts a load through the setter, before the
                    // view-based load below.
                    SelectedMissPunchStatus = MissPunchStatus.FirstOrDefault();
                    _isFirstTime = false;
                }
                if (IsMyAppliView)
                {
                    BindMissPunchDetails();
                }
                else
                {
                    BindReceivedMissPunchDetails();
                }
                // Checks the received list even when the user's own view is shown, and before the
                // unawaited load completes. Both load methods recompute their own flags after
                // their responses arrive.
                ShowAppliReceivedMsg();
            }
            catch (Exception ex)
            {
            }
        }

        public async Task BindMissPunchDetails()
        {
            try
            {
                // No request is made until BindData has chosen a status.
                if (SelectedMissPunchStatus == null)
                {
                    return;
                }
                MissPunchAppliRequest request = new MissPunchAppliRequest();
                request.CompanyCode = Settings.UserDetails.CompanyCode;
                request.EmployeeId = Settings.UserDetails.EmployeeId;
                request.CompanyId = Settings.UserDetails.CompanyId;
                // This flag asks for the user's own applications, while
                // BindReceivedMissPunchDetails sends "Received" for the approver's list.
                request.Flag = "MyApplication";
                request.Status = SelectedMissPunchStatus;
                if (SelectedMissPunchStatus == "Submitted")
                {
                    ShowMyApplicationCancelBtn = true;
                }
                else
                {
                    ShowMyApplicationCancelBtn = false;
                }
                using (UserDialogs.Instance.Loading("Loading....", null))
                {
                    MissPunchAppliResponse response = await CustomProxy.GetMissPunchApplication(request);
                    // For example, a successful response with zero items sets MyAppliList to null,
                    // and ShowMyAppliMsg then shows the empty message.
                    if (response != null && response.Result && response.Data != null && response.Data.Count > 0)
                    {
                        MyAppliList = new ObservableCollection<MissPunchAppliDetails>(response.Data);
                    }
                    else
                    {
                        MyAppliList = null;
                    }
                }
                ShowMyAppliMsg();
            }
            catch (Exception ex)
            {
                // An error thrown by the request leaves the previous list and empty-message flag
                // as they were.
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }

        public async Task BindReceivedMissPunchDetails()
        {
            try
            {
                if (SelectedMissPunchStatus == null)
                {
                    return;
                }
                MissPunchAppliRequest request = new MissPunchAppliRequest();
                request.CompanyCode = Settings.UserDetails.CompanyCode;
                request.EmployeeId = Settings.UserDetails.EmployeeId;
                request.CompanyId = Settings.UserDetails.CompanyId;
                // Same query as BindMissPunchDetails except for this flag and the cancel-button
                // handling, which applies only to the user's own view.
                request.Flag = "Received";
                request.Status = SelectedMissPunchStatus;

                using (UserDialogs.Instance.Loading("Loading....", null))
                {
                    MissPunchAppliResponse response = await CustomProxy.GetMissPunchApplication(request);
                    if (response != null && response.Result && response.Data != null && response.Data.Count > 0)
                    {
                        AppliReceivedList = new ObservableCollection<MissPunchAppliDetails>(response.Data);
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
            // A null list and an empty list both show the message.
            if (AppliReceivedList != null && AppliReceivedList.Count > 0)
            {
                ShowEmptyAppliReceivedMessage = false;
            }
            else
            {
                ShowEmptyAppliReceivedMessage = true;
            }
        }

        public void ShowMyAppliMsg()
        {
            if (MyAppliList != null && MyAppliList.Count > 0)
            {
                ShowEmptyMyAppliMessage = false;
            }
            else
            {
                ShowEmptyMyAppliMessage = true;
            }
        }
    }
}
