/*
 * Shows one leave application received through navigation arguments and lets the user accept or
 * reject it. Init stores the "data" entry in LeaveAppliDetails and reads an optional
 * "ViewAcceptRejectButton" flag. The command hands its string argument to AcceptRejectApplication.
 * That method builds a request from the saved user settings and the loaded application, sends it
 * through CustomProxy, shows a toast and leaves the page on success. Init must set
 * LeaveAppliDetails before the command runs, because the request reads its SNo and Remarks.
 */
using Acr.UserDialogs;
using Autofac;
using HRMSApp.Assets.Helpers;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace HRMSApp.ViewModels
{
    public class LeaveApplicationDetailPageViewModel : ViewModel
    {
        private LeaveAppliDetails _leaveAppliDetails;
        /// <summary>
        /// Set only from the navigation arguments, so it stays false when that key is absent.
        /// </summary>
        private bool _viewAcceptRejectButton;

        public LeaveAppliDetails LeaveAppliDetails
        {
            get
            {
                return _leaveAppliDetails;
            }
            set
            {
                _leaveAppliDetails = value;
                OnPropertyChanged("LeaveAppliDetails");
            }
        }

        public bool ViewAcceptRejectButton
        {
            get
            {
                return _viewAcceptRejectButton;
            }
            set
            {
                _viewAcceptRejectButton = value;
                OnPropertyChanged("ViewAcceptRejectButton");
            }
        }

        /// <summary>
        /// The command argument is the flag string sent to the server; "1" and "0" select the
        /// accepted or rejected toast.
        /// </summary>
        public ICommand ViewApplicationCommand => new RelayCommandWithArgsAsync<string>(
        async (arg) =>
        {
            AcceptRejectApplication(arg);
        }, this);

        public LeaveApplicationDetailPageViewModel(INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility)
              : base(navigationService, customProxy, appUtility)
        {

        }

        public async override void Init(object args)
        {
            base.Init(args);
            Title = "LEAVE APPLICATION DETAIL";
            // Assumes args is a string-to-object dictionary; when args is null, both blocks below
            // are skipped.
            var values = (IDictionary<string, object>)args;
            if (values != null && values.Count > 0 && values["data"] != null)
            {
                LeaveAppliDetails = (LeaveAppliDetails)values["data"];
            }


            if (values != null && values.Count > 0 && values.ContainsKey("ViewAcceptRejectButton"))
            {
                ViewAcceptRejectButton = (bool)values["ViewAcceptRejectButton"];
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
        }

        public async void AcceptRejectApplication(string flag)
        {
            try
            {
                // The loading dialog closes when the using block ends, even when an exception
                // leaves it early.
                using (UserDialogs.Instance.Loading("Loading...."))
                {
                    var model = new AcceptRejectLeaveRequestModel()
                    {
                        CompanyCode = Settings.UserDetails.CompanyCode,
                        EmployeeId = Settings.UserDetails.EmployeeId,
                        CompanyId = Settings.UserDetails.CompanyId,
                        Flag = flag,
                        SrNo = LeaveAppliDetails.SNo,
                        StatusRemark = LeaveAppliDetails.Remarks,
                        StatusDate = DateTime.Now.ToString("yyyy-MM-dd")
                    };

                    var result = await CustomProxy.AcceptRejectLeaveApplication(model);
                    // A null response and a false Result both go to the failure toast.
                    if (result != null && result.Result == true)
                    {
                        // Any flag other than "1" or "0" still pops the page after success, but
                        // shows no toast.
                        if (flag == "1")
                            UserDialogs.Instance.Toast("Leave application accepted");
                        else if (flag == "0")
                            UserDialogs.Instance.Toast("Leave application rejected");
                        

                        await Navigation.PopAsync();
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Something went wrong!!!");
                    }
                }
            }
            catch (Exception ex)
            {

                // Exceptions from the request or from navigation end in the same generic toast as
                // a failed result.
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }
    }
}
