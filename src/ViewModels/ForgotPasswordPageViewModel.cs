/*
 * Collects a company code, user name and date of birth, checks that the first two are not empty
 * and sends them to the HR server's forgot password call. The rules are attached to the two
 * ValidatableObject fields in the constructor, so Validate can report their messages. Init, run by
 * navigation before the page shows, sets the title; SendCommand runs SendForgotPassword and
 * BackToLoginCommand pops the page back to login.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using HRMSApp.Assets.Validations;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;

namespace HRMSApp.ViewModels
{
    /// <summary>
    /// Forgot password view model. The server matches the user by company, user name and date of
    /// birth; its answer is shown as a toast and the page stays open.
    /// </summary>
    public class ForgotPasswordPageViewModel : ViewModel
    {
        #region Properties
        private ValidatableObject<string> _clientId = new ValidatableObject<string>();
        public ValidatableObject<string> ClientId
        {
            get => _clientId;
            set
            {
                _clientId = value;
                OnPropertyChanged(nameof(ClientId));
            }
        }

        private ValidatableObject<string> _userId = new ValidatableObject<string>();
        public ValidatableObject<string> UserId
        {
            get => _userId;
            set
            {
                _userId = value;
                OnPropertyChanged(nameof(UserId));
            }
        }

        /// <summary>
        /// Starts at today's date and has no rule, so an untouched picker sends today.
        /// </summary>
        private DateTime _dateOfBirth = DateTime.Today;
        public DateTime DateOfBirth
        {
            get => _dateOfBirth;
            set
            {
                _dateOfBirth = value;
                OnPropertyChanged(nameof(DateOfBirth));
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Each read builds a new command; exceptions from the handler are swallowed by the command
        /// as well as by the method.
        /// </summary>
        public ICommand SendCommand => new RelayCommandWithArgsAsync<object>(async arg =>
        {
            await SendForgotPassword();
        }, this);

        public ICommand BackToLoginCommand => new RelayCommandWithArgsAsync<object>(async arg =>
        {
            await Navigation.PopAsync();
        }, this);
        #endregion

        #region Constructor
        public ForgotPasswordPageViewModel(INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility) : base(navigationService, customProxy, appUtility)
        {
            _clientId.Validations.Add(new IsNotNullOrEmptyValidationRule<string> { ValidationMessage = "Please Enter Company ID" });
            _userId.Validations.Add(new IsNotNullOrEmptyValidationRule<string> { ValidationMessage = "Please Enter User ID" });
        }
        #endregion

        #region Methods
        public override void Init(object args)
        {
            base.Init(args);
            Title = "FORGOT PASSWORD";
        }

        /// <summary>
        /// Sent before login, so without a token. Messages is shown first, then Message, then
        /// Data, then a generic failure text.
        /// </summary>
        public async Task SendForgotPassword()
        {
            try
            {
                // Both fields are validated before the check, so with both empty each shows its
                // message at once, and nothing is sent or shown as loading.
                bool isClientIdValid = ClientId.Validate();
                bool isUserIdValid = UserId.Validate();
                if (!isClientIdValid || !isUserIdValid)
                    return;

                using (UserDialogs.Instance.Loading("Loading...."))
                {
                    // DOB goes as the date part only, with the time of day set to midnight.
                    var response = await CustomProxy.ForgotPassword(new ForgotPasswordRequest
                    {
                        CompanyCode = ClientId.Value,
                        UserName = UserId.Value,
                        DOB = DateOfBirth.Date
                    });
                    // The fallback only counts when Messages and Message are both empty: with
                    // those empty and Data "x" the toast is "x", while a null response gives a
                    // null Data here and toasts the generic text.
                    ShowResponseMessage(response, string.IsNullOrEmpty(response?.Data) ? "Something went wrong!!!" : response.Data);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
