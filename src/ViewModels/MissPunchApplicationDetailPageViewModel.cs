/*
 * Shows one miss punch application handed over by the list page and lets an approver accept,
 * reject or cancel it with remarks. Init takes the record and the optional accept/reject button
 * flag from the navigation dictionary. OnAppearing then calls BindData, which turns the record's
 * colon-separated times into hour and minute selections plus AM/PM labels. The update command
 * sends the chosen flag with the approver remarks, which must pass the rule the constructor
 * registers, and pops the page on success. BindData reads MissPunchAppliDetails, so Init must
 * supply it before the page appears.
 */
using Acr.UserDialogs;
using HRMSApp.Assets.Helpers;
using HRMSApp.Assets.Validations;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace HRMSApp.ViewModels
{
    public class MissPunchApplicationDetailPageViewModel : ViewModel
    {
        private INavigationService _navigationService => DependencyService.Get<INavigationService>();
        private CustomProxy _customProxy => DependencyService.Get<CustomProxy>();

        private ValidatableObject<string> _remarks = new ValidatableObject<string>();
        /// <summary>
        /// Holds the approver's text that is sent as StatusRemark. The constructor adds its only
        /// rule, and Validate checks this field alone, so Remarks, which BindData fills from the
        /// applicant's remarks, is never validated.
        /// </summary>
        private ValidatableObject<string> _approverRemarks = new ValidatableObject<string>();
        private DateTime _toMissPunchApplicationDate = DateTime.Now;
        private ObservableCollection<string> _shortMissPunchFromHours = new ObservableCollection<string>();
        private ObservableCollection<string> _shortMissPunchFromMinutes = new ObservableCollection<string>();
        private ObservableCollection<string> _shortMissPunchToHours = new ObservableCollection<string>();
        private ObservableCollection<string> _shortMissPunchToMinutes = new ObservableCollection<string>();
        public Page NewApplicationPage { get; set; }

        /// <summary>
        /// The record being displayed. Init sets it from the "data" entry, and both BindData and
        /// UpdateMissPunchApplication read it; its SNo becomes the request's SRNo.
        /// </summary>
        private MissPunchAppliDetails _missPunchAppliDetails;
        public MissPunchAppliDetails MissPunchAppliDetails
        {
            get
            {
                return _missPunchAppliDetails;
            }
            set
            {
                _missPunchAppliDetails = value;
                OnPropertyChanged(nameof(MissPunchAppliDetails));
            }
        }

        /// <summary>
        /// Display text of the application date, formatted day/month/year by BindData.
        /// </summary>
        private string _missPunchApplicationDate;
        public string MissPunchApplicationDate
        {
            get
            {
                return _missPunchApplicationDate;
            }
            set
            {
                _missPunchApplicationDate = value;
                OnPropertyChanged(nameof(MissPunchApplicationDate));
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
                OnPropertyChanged(nameof(Remarks));
            }
        }

        public ValidatableObject<string> ApproverRemarks
        {
            get
            {
                return _approverRemarks;
            }
            set
            {
                _approverRemarks = value;
                OnPropertyChanged(nameof(ApproverRemarks));
            }
        }

        public DateTime ToMissPunchApplicationDate
        {
            get
            {
                return _toMissPunchApplicationDate;
            }
            set
            {
                _toMissPunchApplicationDate = value;
                OnPropertyChanged(nameof(ToMissPunchApplicationDate));
            }
        }

        public ObservableCollection<string> ShortMissPunchFromHours
        {
            get
            {
                return _shortMissPunchFromHours;
            }
            set
            {
                _shortMissPunchFromHours = value;
                OnPropertyChanged(nameof(ShortMissPunchFromHours));
            }
        }

        /// <summary>
        /// Hour part of the record's TimeIn, which BindData takes as the text before the first
        /// colon. It stays text and is not converted to a number, so a leading zero such as "09" is
        /// kept.
        /// </summary>
        private string _selectedShortMissPunchFromHours;
        public string SelectedShortMissPunchFromHours
        {
            get
            {
                return _selectedShortMissPunchFromHours;
            }
            set
            {
                _selectedShortMissPunchFromHours = value;
                OnPropertyChanged(nameof(SelectedShortMissPunchFromHours));
            }
        }

        public ObservableCollection<string> ShortMissPunchFromMinutes
        {
            get
            {
                return _shortMissPunchFromMinutes;
            }
            set
            {
                _shortMissPunchFromMinutes = value;
                OnPropertyChanged(nameof(ShortMissPunchFromMinutes));
            }
        }

        private string _selectedShortMissPunchFromMinutes;
        public string SelectedShortMissPunchFromMinutes
        {
            get
            {
                return _selectedShortMissPunchFromMinutes;
            }
            set
            {
                _selectedShortMissPunchFromMinutes = value;
                OnPropertyChanged(nameof(SelectedShortMissPunchFromMinutes));
            }
        }

        public ObservableCollection<string> ShortMissPunchToHours
        {
            get
            {
                return _shortMissPunchToHours;
            }
            set
            {
                _shortMissPunchToHours = value;
                OnPropertyChanged(nameof(ShortMissPunchToHours));
            }
        }

        private string _selectedShortMissPunchToHours;
        public string SelectedShortMissPunchToHours
        {
            get
            {
                return _selectedShortMissPunchToHours;
            }
            set
            {
                _selectedShortMissPunchToHours = value;
                OnPropertyChanged(nameof(SelectedShortMissPunchToHours));
            }
        }

        public ObservableCollection<string> ShortMissPunchToMinutes
        {
            get
            {
                return _shortMissPunchToMinutes;
            }
            set
            {
                _shortMissPunchToMinutes = value;
                OnPropertyChanged(nameof(ShortMissPunchToMinutes));
            }
        }

        private string _selectedShortMissPunchToMinutes;
        public string SelectedShortMissPunchToMinutes
        {
            get
            {
                return _selectedShortMissPunchToMinutes;
            }
            set
            {
                _selectedShortMissPunchToMinutes = value;
                OnPropertyChanged(nameof(SelectedShortMissPunchToMinutes));
            }
        }

        /// <summary>
        /// AM or PM designator for TimeIn, as the "tt" format produces it under the current
        /// culture.
        /// </summary>
        private string _missPunchTimeIn;
        public string MissPunchTimeIn
        {
            get
            {
                return _missPunchTimeIn;
            }
            set
            {
                _missPunchTimeIn = value;
                OnPropertyChanged(nameof(MissPunchTimeIn));
            }
        }

        private string _missPunchTimeOut;
        public string MissPunchTimeOut
        {
            get
            {
                return _missPunchTimeOut;
            }
            set
            {
                _missPunchTimeOut = value;
                OnPropertyChanged(nameof(MissPunchTimeOut));
            }
        }

        /// <summary>
        /// Set from the "ViewAcceptRejectButton" navigation entry; it stays false when the list
        /// page does not pass that key.
        /// </summary>
        private bool _viewAcceptRejectButton;
        public bool ViewAcceptRejectButton
        {
            get
            {
                return _viewAcceptRejectButton;
            }
            set
            {
                _viewAcceptRejectButton = value;
                OnPropertyChanged(nameof(ViewAcceptRejectButton));
            }
        }

        /// <summary>
        /// The lambda calls the async void update without awaiting it, so the command's task
        /// finishes as soon as the update starts. Errors are handled inside
        /// UpdateMissPunchApplication itself.
        /// </summary>
        public ICommand MissPunchApplicationCommand
        {
            get
            {
                return new RelayCommandWithArgsAsync<string>(async (arg) => UpdateMissPunchApplication(arg), this);
            }
        }

        public ICommand ApprveMissPunchApplicationCommand
        {
            get
            {
                return new RelayCommandWithArgsAsync<object>(async (arg) =>
                {
                }, this);
            }
        }

        public ICommand SubmitMissPunchApplicationCommand
        {
            get
            {
                return new RelayCommandWithArgsAsync<object>(async (arg) =>
                {
                }, this);
            }
        }

        /// <summary>
        /// Leaves the page without sending anything to the server.
        /// </summary>
        public ICommand CancelMissPunchApplicationCommand
        {
            get
            {
                return new RelayCommandWithArgsAsync<object>(async (arg) =>
                {
                    await Navigation.PopAsync(true);
                }, this);
            }
        }

        /// <summary>
        /// The approver remarks rule is registered once here, and Validate depends on it.
        /// </summary>
        public MissPunchApplicationDetailPageViewModel(INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility)
             : base(navigationService, customProxy, appUtility)
        {
            AddMissPunchApplicationValidation();
        }

        public override void Init(object args)
        {
            base.Init(args);
            Title = "MISS PUNCH APPLICATION DETAIL";
            // The cast accepts null but throws if args is any other type. The list page passes a
            // dictionary with the tapped record under "data".
            IDictionary<string, object> data = (IDictionary<string, object>)args;
            // When the dictionary is non-empty, the "data" key must exist, because the indexer
            // throws on a missing key. "ViewAcceptRejectButton" is optional and is checked with
            // ContainsKey.
            if (data != null && data.Count > 0 && data["data"] != null)
            {
                MissPunchAppliDetails = (MissPunchAppliDetails)data["data"];
            }
            if (data != null && data.Count > 0 && data.ContainsKey("ViewAcceptRejectButton"))
            {
                ViewAcceptRejectButton = (bool)data["ViewAcceptRejectButton"];
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Rebinds each time the page appears, so any changed selections are reset from
            // MissPunchAppliDetails.
            BindData();
        }

        public void BindData()
        {
            try
            {
                // Disposing the dialog at the end of the using block hides the loading indicator.
                using (UserDialogs.Instance.Loading("Loading....", null))
                {
                    MissPunchApplicationDate = MissPunchAppliDetails.ApplicationDate.ToString("dd/MM/yyyy");

                    // Times are expected as colon-separated text, so "09:45" gives hour "09" and
                    // minute "45". If there is no colon, the [1] index throws and the catch below
                    // shows the error toast.
                    string[] timeIn = MissPunchAppliDetails.TimeIn.Split(':');
                    string[] timeOut = MissPunchAppliDetails.TimeOut.Split(':');

                    SelectedShortMissPunchFromHours = timeIn[0];
                    SelectedShortMissPunchFromMinutes = timeIn[1];

                    SelectedShortMissPunchToHours = timeOut[0];
                    SelectedShortMissPunchToMinutes = timeOut[1];

                    // Adding the parsed time to today is only a way to get the designator. For
                    // example, "14:30" becomes 2:30 PM today, so MissPunchTimeIn is "PM", while
                    // "09:45" gives "AM".
                    TimeSpan timeInSpan = TimeSpan.Parse(MissPunchAppliDetails.TimeIn);
                    DateTime dateTimeIn = DateTime.Today.Add(timeInSpan);
                    MissPunchTimeIn = dateTimeIn.ToString("tt");

                    TimeSpan timeOutSpan = TimeSpan.Parse(MissPunchAppliDetails.TimeOut);
                    DateTime dateTimeOut = DateTime.Today.Add(timeOutSpan);
                    MissPunchTimeOut = dateTimeOut.ToString("tt");

                    Remarks.Value = MissPunchAppliDetails.ApplicantRemarks;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a null record or a malformed time, stops binding partway,
                // and properties assigned before the failure keep their new values.
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }

        /// <summary>
        /// Update miss punch application
        /// 0=Rejected,1=Accepted,2=Cancel
        /// </summary>
        public async void UpdateMissPunchApplication(string flag)
        {
            try
            {
                // Validation runs for every flag, so even a cancel ("2") is refused while the
                // approver remarks are empty.
                if (Validate())
                {
                    using (UserDialogs.Instance.Loading("Loading....", null))
                    {
                        // Company and employee fields come from Settings.UserDetails, not from the
                        // record; only SRNo ties the request to this application.
                        MissPunchApplicationUpdateRequestModel requestModel = new MissPunchApplicationUpdateRequestModel();
                        requestModel.CompanyCode = Settings.UserDetails.CompanyCode;
                        requestModel.EmployeeId = Settings.UserDetails.EmployeeId;
                        requestModel.CompanyId = Settings.UserDetails.CompanyId;
                        requestModel.Flag = flag;
                        requestModel.SRNo = MissPunchAppliDetails.SNo;
                        requestModel.StatusRemark = ApproverRemarks.Value;
                        // StatusDate is the device's local time at the moment the request is
                        // built.
                        requestModel.StatusDate = DateTime.Now;

                        MissPunchAppliResponse response = await CustomProxy.UpdateMissPunchApplication(requestModel);

                        // A successful result with a flag other than "0", "1" or "2" shows no
                        // toast but still pops the page. A null or failed response keeps the page
                        // open and shows the error toast.
                        if (response != null && response.Result && flag != null)
                        {
                            if (flag == "1")
                            {
                                UserDialogs.Instance.Toast("Miss Punch application accepted");
                            }
                            else if (flag == "0")
                            {
                                UserDialogs.Instance.Toast("Miss Punch application rejected");
                            }

                            else if (flag == "2")
                            {
                                UserDialogs.Instance.Toast("Miss Punch application Cancel");
                            }

                            await Navigation.PopAsync(true);
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Something went wrong!!!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }

        internal void AddMissPunchApplicationValidation()
        {
            try
            {
                _approverRemarks.Validations.Add(new IsNotNullOrEmptyValidationRule<string>
                {
                    ValidationMessage = $"Please Enter Approver Remarks"
                });
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Checks only ApproverRemarks; UpdateMissPunchApplication sends nothing when this returns
        /// false.
        /// </summary>
        internal bool Validate()
        {
            return ApproverRemarks.Validate();
        }
    }
}
