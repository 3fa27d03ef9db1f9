using System;
using Acr.UserDialogs;
using HRMSApp.Core.Common;
using HRMSApp.Core.Services.Interface;
using HRMSApp.Pages.Base;
using HRMSApp.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MissPunchApplicationDetailPage : CustomPage
    {
        #region Constructors

        public MissPunchApplicationDetailPage()
        {
            InitializeComponent();

            HeaderTitle = AppResources.Leaves_Title;
        }
        #endregion
        #region Functions 

        public async void OnApproveButtonClicked(object sender, EventArgs args)
        {
            if (await ConfirmApproveRequest_YesNo())
            {
                (sender as Button).IsEnabled = false;

                // The button is disabled before this check, so it must be re-enabled on the early
                // return or it stays greyed out.
                if (!CheckInternetConnection())
                {
                    (sender as Button).IsEnabled = true;
                    return;
                }

                try
                {
                    UserDialogs.Instance.ShowLoading(AppResources.General_Wait_Msg);

                    string remarks = (string)RemarksField.Value;
                    // Approval sends status "A" with whatever remarks were entered, possibly none;
                    // rejection sends "R" and requires remarks.
                    await _leaveService.ApproveRejectMissPunch(new Core.Models.MissPunchModel()
                    {
                        ApprovalStatus = "A",
                        Remarks = remarks,
                        MissPunchId = MissPunchId
                    });

                    UserDialogs.Instance.HideLoading();

                    await ShowMessage(AppResources.LeaveApproved_Msg);

                    OnBackButtonPressed();

                    // The tag-stripping regex removes anything in angle brackets from the message
                    // name before sending, so subscribers must listen on the stripped form of
                    // RefreshApprovedPage.
                    MessagingCenter.Send(System.Text.RegularExpressions.Regex.Replace(LeaveMessengerCenter.RefreshApprovedPage, "<[^>]+>", string.Empty), string.Empty);
                }
                catch (Exception ex)
                {
                    UserDialogs.Instance.HideLoading();
                    await ProcessException(ex, AppResources.General_Fail_Msg);
                }
                finally
                {
                    // HideLoading may run twice on success or failure; the finally block
                    // guarantees the spinner is dismissed on every path.
                    UserDialogs.Instance.HideLoading();
                    (sender as Button).IsEnabled = true;
                }
            }
        }

        public async void OnRejectButtonClicked(object sender, EventArgs args)
        {
            if (await ConfirmReject_YesNo())
            {
                // A null Value does not compare equal to String.Empty here, so only an exact empty
                // string triggers the prompt; whitespace-only remarks also pass.
                if (String.Compare(RemarksField.Value as string, String.Empty) == 0)
                {
                    await MessageBoxShow(AppResources.LeaveApprovedRejected_Reason_Empty_Msg);
                    return;
                }

                // Unlike approval, the button has not been disabled yet, so returning here leaves
                // it enabled.
                if (!CheckInternetConnection())
                    return;

                try
                {
                    (sender as Button).IsEnabled = false;

                    UserDialogs.Instance.ShowLoading(AppResources.General_Wait_Msg);

                    string remarks = (string)RemarksField.Value;

                    await _leaveService.ApproveRejectMissPunch(new Core.Models.MissPunchModel()
                    {
                        ApprovalStatus = "R",
                        Remarks = remarks,
                        MissPunchId = MissPunchId
                    });

                    UserDialogs.Instance.HideLoading();

                    await ShowMessage(AppResources.LeaveRejected_Msg);

                    OnBackButtonPressed();

                    // Rejection refreshes the pending list rather than the approved one, using the
                    // same tag-stripped message name.
                    MessagingCenter.Send(System.Text.RegularExpressions.Regex.Replace(LeaveMessengerCenter.RefreshPendingPage, "<[^>]+>", string.Empty), string.Empty);
                }
                catch (Exception ex)
                {
                    UserDialogs.Instance.HideLoading();
                    await ProcessException(ex, AppResources.General_Fail_Msg);
                }
                finally
                {
                    (sender as Button).IsEnabled = true;
                }
            }
        }
        #endregion
        
    }
}
