/*
 * Holds the state of a miss punch application form: a date, optional in and out times picked from
 * hour and minute lists, and required remarks. The constructor attaches the remarks rule.
 * OnAppearing fills the four picker lists and selects "00" in each. The submit command runs
 * Validate, then builds a MissPunchApplicationRequestModel from the selections and the signed-in
 * user's Settings and sends it through CustomProxy. IsTimeInEnable and IsTimeOutEnable decide both
 * which time errors Validate can show and whether the chosen times or 00:00 are sent. An insert
 * whose Data is 1 pops the page; any other outcome shows an alert popup and leaves the form open.
 */
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;
using HRMSApp.ViewModels.Base;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.Models;
using System.Linq;
using Acr.UserDialogs;
using Xamarin.Essentials;
using HRMSApp.Assets.Validations;
using HRMSApp.Assets.Helpers;

namespace HRMSApp.ViewModels
{
    /// <summary>
    /// Navigation, CustomProxy and Title are used below but not declared here, so they come from
    /// the ViewModel base, which receives the same three services from the constructor.
    /// </summary>
    public class NewMissPunchApplicationPageViewModel : ViewModel
    {
        #region Properties
        INavigationService _navigationService { get; }
        CustomProxy _customProxy { get; }

        public Page NewApplicationPage { get; set; }

        private string _approverName;
        public string ApproverName
        {
            get => _approverName;
            set
            {
                _approverName = value;
                OnPropertyChanged(nameof(ApproverName));
            }
        }

        /// <summary>
        /// Starts at the moment the view model is built; only its date part is sent, as
        /// MissPunchDate.
        /// </summary>
        private DateTime _missPunchApplicationDate = DateTime.Now;
        public DateTime MissPunchApplicationDate
        {
            get => _missPunchApplicationDate;
            set
            {
                _missPunchApplicationDate = value;
                OnPropertyChanged(nameof(MissPunchApplicationDate));
            }
        }

        /// <summary>
        /// No rules are added to TimeIn or TimeOut, and submission reads the Selected hour and
        /// minute strings instead of these values.
        /// </summary>
        private ValidatableObject<string> _timeIn = new ValidatableObject<string>();
        public ValidatableObject<string> TimeIn
        {
            get => _timeIn;
            set
            {
                _timeIn = value;
                OnPropertyChanged(nameof(TimeIn));
            }
        }

        private ValidatableObject<string> _timeOut = new ValidatableObject<string>();
        public ValidatableObject<string> TimeOut
        {
            get => _timeOut;
            set
            {
                _timeOut = value;
                OnPropertyChanged(nameof(TimeOut));
            }
        }

        /// <summary>
        /// The one object that gets a validation rule here; its Validate result alone decides
        /// whether Submit goes on to send a request.
        /// </summary>
        private ValidatableObject<string> _remarks = new ValidatableObject<string>();
        public ValidatableObject<string> Remarks
        {
            get => _remarks;
            set
            {
                _remarks = value;
                OnPropertyChanged(nameof(Remarks));
            }
        }
      
        private DateTime _toMissPunchApplicationDate = DateTime.Now;
        public DateTime ToMissPunchApplicationDate
        {
            get => _toMissPunchApplicationDate;
            set
            {
                _toMissPunchApplicationDate = value;
                OnPropertyChanged(nameof(ToMissPunchApplicationDate));
            }
        }
        
        /// <summary>
        /// Hour list for the in time, filled with "00" to "23" by BindShortLeavesTimeIn, which
        /// assigns a new collection each time rather than clearing this one.
        /// </summary>
        private ObservableCollection<string> _shortMissPunchFromHours = new ObservableCollection<string>();
        public ObservableCollection<string> ShortMissPunchFromHours
        {
            get { return _shortMissPunchFromHours; }
            set
            {
                _shortMissPunchFromHours = value;
                OnPropertyChanged(nameof(ShortMissPunchFromHours));
            }
        }
        
        /// <summary>
        /// Two-digit hour text, joined with SelectedShortMissPunchFromMinutes into "HH:mm" when
        /// IsTimeInEnable is set; null here makes Validate show the in-time error.
        /// </summary>
        private string _selectedShortMissPunchFromHours;
        public string SelectedShortMissPunchFromHours
        {
            get { return _selectedShortMissPunchFromHours; }
            set
            {
                _selectedShortMissPunchFromHours = value;
                OnPropertyChanged(nameof(SelectedShortMissPunchFromHours));
            }
        }
        
        /// <summary>
        /// Minute list "00" to "55" in steps of five, twelve entries, so a time such as 07:33
        /// cannot be picked.
        /// </summary>
        private ObservableCollection<string> _shortMissPunchFromMinutes = new ObservableCollection<string>();
        public ObservableCollection<string> ShortMissPunchFromMinutes
        {
            get { return _shortMissPunchFromMinutes; }
            set
            {
                _shortMissPunchFromMinutes = value;
                OnPropertyChanged(nameof(ShortMissPunchFromMinutes));
            }
        }
        
        private string _selectedShortMissPunchFromMinutes;
        public string SelectedShortMissPunchFromMinutes
        {
            get { return _selectedShortMissPunchFromMinutes; }
            set
            {
                _selectedShortMissPunchFromMinutes = value;
                OnPropertyChanged(nameof(SelectedShortMissPunchFromMinutes));
            }
        }
        
        /// <summary>
        /// The To lists and selections mirror the From ones for the out time;
        /// BindShortLeavesTimeOut fills them and Submit reads them into TimeOut.
        /// </summary>
        private ObservableCollection<string> _shortMissPunchToHours = new ObservableCollection<string>();
        public ObservableCollection<string> ShortMissPunchToHours
        {
            get { return _shortMissPunchToHours; }
            set
            {
                _shortMissPunchToHours = value;
                OnPropertyChanged(nameof(ShortMissPunchToHours));
            }
        }
        
        private string _selectedShortMissPunchToHours;
        public string SelectedShortMissPunchToHours
        {
            get { return _selectedShortMissPunchToHours; }
            set
            {
                _selectedShortMissPunchToHours = value;
                OnPropertyChanged(nameof(SelectedShortMissPunchToHours));
            }
        }
        
        private ObservableCollection<string> _shortMissPunchToMinutes = new ObservableCollection<string>();
        public ObservableCollection<string> ShortMissPunchToMinutes
        {
            get { return _shortMissPunchToMinutes; }
            set
            {
                _shortMissPunchToMinutes = value;
                OnPropertyChanged(nameof(ShortMissPunchToMinutes));
            }
        }
        
        private string _selectedShortMissPunchToMinutes;
        public string SelectedShortMissPunchToMinutes
        {
            get { return _selectedShortMissPunchToMinutes; }
            set
            {
                _selectedShortMissPunchToMinutes = value;
                OnPropertyChanged(nameof(SelectedShortMissPunchToMinutes));
            }
        }

        private DateTime _forDate = DateTime.Now;
        public DateTime ForDate
        {
            get => _forDate;
            set
            {
                _forDate = value;
                OnPropertyChanged(nameof(ForDate));
            }
        }
        
        private bool _isFirstTime = true;
        public bool IsFirstTime
        {
            get => _isFirstTime;
            set
            {
                _isFirstTime = value;
                OnPropertyChanged(nameof(IsFirstTime));
            }
        }
        
        /// <summary>
        /// Starts false, so unless the view sets it the request carries TimeIn "00:00" and the
        /// in-time error stays hidden.
        /// </summary>
        private bool _isTimeInEnable;
        public bool IsTimeInEnable
        {
            get => _isTimeInEnable;
            set
            {
                _isTimeInEnable = value;
                OnPropertyChanged(nameof(IsTimeInEnable));
            }
        }
        
        private bool _isTimeOutEnable;
        public bool IsTimeOutEnable
        {
            get => _isTimeOutEnable;
            set
            {
                _isTimeOutEnable = value;
                OnPropertyChanged(nameof(IsTimeOutEnable));
            }
        }

        /// <summary>
        /// Set together with GeneralTimeInErrMsg by Validate; the pair only drives what the view
        /// shows and does not change Validate's return value.
        /// </summary>
        private bool _generalTimeInErrMsgIsVisible;
        public bool GeneralTimeInErrMsgIsVisible
        {
            get => _generalTimeInErrMsgIsVisible;
            set
            {
                _generalTimeInErrMsgIsVisible = value;
                OnPropertyChanged(nameof(GeneralTimeInErrMsgIsVisible));
            }
        }

        private string _generalTimeInErrMsg;
        public string GeneralTimeInErrMsg
        {
            get => _generalTimeInErrMsg;
            set
            {
                _generalTimeInErrMsg = value;
                OnPropertyChanged(nameof(GeneralTimeInErrMsg));
            }
        }

        private bool _generalTimeOutErrMsgIsVisible;
        public bool GeneralTimeOutErrMsgIsVisible
        {
            get => _generalTimeOutErrMsgIsVisible;
            set
            {
                _generalTimeOutErrMsgIsVisible = value;
                OnPropertyChanged(nameof(GeneralTimeOutErrMsgIsVisible));
            }
        }

        private string _generalTimeOutErrMsg;
        public string GeneralTimeOutErrMsg
        {
            get => _generalTimeOutErrMsg;
            set
            {
                _generalTimeOutErrMsg = value;
                OnPropertyChanged(nameof(GeneralTimeOutErrMsg));
            }
        }
        #endregion
        #region Commands
        /// <summary>
        /// Being expression-bodied, the property builds a new command on every read; the command
        /// argument is ignored.
        /// </summary>
        public ICommand SubmitMissPunchApplicationCommand => new RelayCommandWithArgsAsync<object>(async arg =>
        {
            await SubmitMissPunchApplication();
        }, this);
        
        /// <summary>
        /// Pops the page without sending a request.
        /// </summary>
        public ICommand CancelMissPunchApplicationCommand => new RelayCommandWithArgsAsync<object>(async arg =>
        {
            await Navigation.PopAsync();
           
        }, this);

        #endregion
        #region Constructor
        /// <summary>
        /// The remarks rule is attached here, so it is in place before the first Validate call.
        /// </summary>
        public NewMissPunchApplicationPageViewModel(
            INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility) : base(navigationService, customProxy, appUtility)
        {
            AddMissPunchApplicationValidation();
        }
        #endregion
        #region Methods
        public override void Init(object args)
        {
            base.Init(args);
            Title = "NEW MISS PUNCH APPLICATION";
        }

        /// <summary>
        /// Rebuilds all four pickers each time the page appears, which resets every time selection
        /// to "00".
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();
            BindShortLeavesTimeIn();
            BindShortLeavesTimeOut();
        }        

        /// <summary>
        /// Builds the request from the user details and the approver id stored in preferences, then
        /// sends it. A toast and a pop happen only when Data is exactly 1. Every other outcome
        /// shows a popup that prefers Messages over Message. An exception shows a toast.
        /// </summary>
        public async Task SubmitMissPunchApplication()
        {
            try
            {
                #region Technique No 1 Validation
                // When Validate returns false, nothing is sent and the only feedback is the field
                // error messages.
                if (Validate())
                {
                    using (var userDialogLoader = UserDialogs.Instance.Loading("Loading...."))
                    {
                        // A missing key yields 0, which is sent as the approver string "0".
                        int storedApproverId = Preferences.Get("ApproverID", default(int));

                        var insertRequestModel = new MissPunchApplicationRequestModel();
                        insertRequestModel.CompanyCode = Settings.UserDetails.CompanyCode;
                        insertRequestModel.CompanyId = Settings.UserDetails.CompanyId;
                        insertRequestModel.EmployeeId = Settings.UserDetails.EmployeeId;
                        // ApplicationDate keeps the current time of day, while MissPunchDate below
                        // is cut to midnight by .Date.
                        insertRequestModel.ApplicationDate = DateTime.Now;
                        insertRequestModel.Approver = storedApproverId.ToString();
                        insertRequestModel.Status = "Submitted";

                        insertRequestModel.MissPunchDate = MissPunchApplicationDate.Date;
                        if (IsTimeInEnable)
                        {
                            // Example: hours "07" and minutes "35" give "07:35"; a null part would
                            // give "07:" because concatenation treats null as empty.
                            insertRequestModel.TimeIn = SelectedShortMissPunchFromHours + ":" + SelectedShortMissPunchFromMinutes;
                        }
                        else
                        {
                            // Sent when the in time is not enabled; it is the same text a chosen
                            // 00:00 produces, so the request cannot tell the two apart.
                            insertRequestModel.TimeIn = "00:00";
                        }
                        if (IsTimeOutEnable)
                        {
                            insertRequestModel.TimeOut = SelectedShortMissPunchToHours + ":" + SelectedShortMissPunchToMinutes;
                        }
                        else
                        {
                            insertRequestModel.TimeOut = "00:00";
                        }
                        insertRequestModel.ApplicantRemarks = Remarks.Value;

                        // If this call throws, the using block disposes the loader and the catch
                        // below shows the toast.
                        var response = await CustomProxy.InsertMissPunchApplication(insertRequestModel);
                        // Example: Result true with Data 2 passes the first two checks but not the
                        // equality, so it falls through to the popup branch.
                        if (response != null && response.Result == true)
                        {
                            if (response.Data.HasValue)
                            {
                                if (response.Data.Value > 0)
                                {
                                    if (response.Data.Value == 1)
                                    {
                                        UserDialogs.Instance.Toast("Miss Punch application successfully submitted");
                                        // The return skips the popup branch; leaving the using
                                        // block still disposes the loader.
                                        await Navigation.PopAsync();
                                        return;
                                    }
                                }
                            }
                        }

                        // With a null response, or both message fields empty, the fixed failure
                        // text is shown instead.
                        if (response != null && !string.IsNullOrEmpty(response.Messages))
                        {
                            await Navigation.ShowPopup<ViewModels.Popups.AlertPopupViewModel>(response.Messages);
                        }
                        else if (response != null && !string.IsNullOrEmpty(response.Message))
                        {
                            await Navigation.ShowPopup<ViewModels.Popups.AlertPopupViewModel>(response.Message);
                        }
                        else
                        {
                            // The popups are awaited inside the using block, so the loader is
                            // disposed only after ShowPopup's task completes.
                            await Navigation.ShowPopup<ViewModels.Popups.AlertPopupViewModel>("Miss Punch application failed");
                        }
                    }
                }
                #endregion
            }
            catch (Exception)
            {
                // By the time this runs the using block has disposed any loader, and the form
                // keeps the values the user entered.
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }

        /// <summary>
        /// If anything throws, the empty catch leaves a partly filled list and the earlier
        /// selection with no message to the user.
        /// </summary>
        public void BindShortLeavesTimeIn()
        {
            try
            {
                ShortMissPunchFromHours = new ObservableCollection<string>();
                for (int h = 0; h < 24; h++)
                {
                    // D2 pads to two digits, so 7 becomes "07", matching the HH:mm text built on
                    // submit.
                    ShortMissPunchFromHours.Add(h.ToString("D2"));
                }
                // FirstOrDefault picks "00"; it could be null only if the list were empty.
                SelectedShortMissPunchFromHours = ShortMissPunchFromHours.FirstOrDefault();

                ShortMissPunchFromMinutes = new ObservableCollection<string>();
                // m takes 0, 5, 10 and so on up to 55, giving twelve values.
                for (int m = 0; m <= 55; m += 5)
                {
                    ShortMissPunchFromMinutes.Add(m.ToString("D2"));
                }
                SelectedShortMissPunchFromMinutes = ShortMissPunchFromMinutes.FirstOrDefault();
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Built exactly like BindShortLeavesTimeIn; if one range changes, the other must change
        /// with it or the in and out pickers will offer different values.
        /// </summary>
        public void BindShortLeavesTimeOut()
        {
            try
            {
                ShortMissPunchToHours = new ObservableCollection<string>();
                for (int h = 0; h < 24; h++)
                {
                    ShortMissPunchToHours.Add(h.ToString("D2"));
                }
                SelectedShortMissPunchToHours = ShortMissPunchToHours.FirstOrDefault();

                ShortMissPunchToMinutes = new ObservableCollection<string>();
                for (int m = 0; m <= 55; m += 5)
                {
                    ShortMissPunchToMinutes.Add(m.ToString("D2"));
                }
                SelectedShortMissPunchToMinutes = ShortMissPunchToMinutes.FirstOrDefault();
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// The rule goes on the object held by _remarks, so assigning a new ValidatableObject to
        /// Remarks would leave it without the rule.
        /// </summary>
        internal void AddMissPunchApplicationValidation()
        {
            try
            {
                _remarks.Validations.Add(new IsNotNullOrEmptyValidationRule<string>() { ValidationMessage = "Please Enter Remarks" });
            }
            catch (System.Exception)
            {
            }
        }
        
        /// <summary>
        /// Both time checks run before the remarks check, so a single call refreshes all three
        /// messages.
        /// </summary>
        internal bool Validate()
        {
            if (IsTimeInEnable == true)
            {
                // Since the pickers start on "00", these nulls occur only if OnAppearing has not
                // run yet or the view clears a selection.
                if (SelectedShortMissPunchFromHours == null || SelectedShortMissPunchFromMinutes == null)
                {
                    GeneralTimeInErrMsg = "select in time";
                    GeneralTimeInErrMsgIsVisible = true;
                }
                else
                {
                    GeneralTimeInErrMsg = "";
                    GeneralTimeInErrMsgIsVisible = false;
                }
            }
            else
            {
                // Clearing the message when the time is disabled hides any message left over from
                // an earlier call made while it was enabled.
                GeneralTimeInErrMsg = "";
                GeneralTimeInErrMsgIsVisible = false;
            }

            if (IsTimeOutEnable == true)
            {
                if (SelectedShortMissPunchToHours == null || SelectedShortMissPunchToMinutes == null)
                {
                    GeneralTimeOutErrMsg = "select out time";
                    GeneralTimeOutErrMsgIsVisible = true;
                }
                else
                {
                    GeneralTimeOutErrMsg = "";
                    GeneralTimeOutErrMsgIsVisible = false;
                }
            }
            else
            {
                GeneralTimeOutErrMsg = "";
                GeneralTimeOutErrMsgIsVisible = false;
            }

            // The result comes from Remarks alone; a visible time error does not by itself stop
            // submission.
            return Remarks.Validate();
        }
        #endregion
    }
}
