using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using HRMSApp.Assets.Helpers;
using HRMSApp.Assets.Validations;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;
using Newtonsoft.Json;

namespace HRMSApp.ViewModels
{
    /// <summary>
    /// Login view model. It also picks the start page: MainPage calls SetStartPage once, with no
    /// Init or OnAppearing before it.
    /// </summary>
    public class LoginPageViewModel : ViewModel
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

        private ValidatableObject<string> _password = new ValidatableObject<string>();
        public ValidatableObject<string> Password
        {
            get => _password;
            set
            {
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }
        #endregion

        #region Commands
        public ICommand LoginCommand => new RelayCommandWithArgsAsync<object>(async arg =>
        {
            await Login();
        }, this);

        public ICommand ForgotPasswordCommand => new RelayCommandWithArgsAsync<object>(async arg =>
        {
            await Navigation.NavigateToAsync<ForgotPasswordPageViewModel>();
        }, this);
        #endregion

        #region Constructor
        /// <summary>
        /// The rules are added here, once per instance.
        /// </summary>
        public LoginPageViewModel(INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility) : base(navigationService, customProxy, appUtility)
        {
            AddValidations();
        }
        #endregion

        #region Methods
        public override void Init(object args)
        {
            base.Init(args);
            Title = "LOGIN";
        }

        /// <summary>
        /// A saved login needs the saved user, the token and the base URL. Logout clears the last
        /// two but not SavedDetails, so SavedDetails alone proves nothing. With a saved login the
        /// dashboard opens with "HandlebgLogin", which rebuilds the user from SavedDetails;
        /// otherwise the login page opens.
        /// </summary>
        public async Task SetStartPage()
        {
            if (!string.IsNullOrEmpty(Settings.SavedDetails) && !string.IsNullOrEmpty(Settings.ServiceToken) && !string.IsNullOrEmpty(Settings.ServiceBaseURL))
            {
                await Navigation.SetMainViewModel<DashboardPageViewModel>(new Dictionary<string, object> { { "HandlebgLogin", true } });
            }
            else
            {
                await Navigation.SetMainViewModel<LoginPageViewModel>();
            }
        }

        /// <summary>
        /// First asks the company lookup for the company's server, which becomes the base URL of
        /// every later call, then logs in there. Only a successful login stores the token, the
        /// user and the credentials and opens the dashboard.
        /// </summary>
        public async Task Login()
        {
            try
            {
                if (!Validate())
                    return;

                using (UserDialogs.Instance.Loading("Loading...."))
                {
                    var loginModel = new LoginModel
                    {
                        CompanyCode = ClientId.Value,
                        UserName = UserId.Value,
                        Password = Password.Value
                    };

                    var serverResponse = await CustomProxy.GetServerURL(loginModel);
                    if (serverResponse == null || !serverResponse.Result || serverResponse.Data == null || serverResponse.Data.Count == 0)
                    {
                        ShowResponseMessage(serverResponse);
                        return;
                    }
                    Settings.ServiceBaseURL = serverResponse.Data[0].url;

                    var loginResponse = await CustomProxy.EmployeeLogin(loginModel);
                    if (loginResponse == null || !loginResponse.Result || loginResponse.Data == null)
                    {
                        ShowResponseMessage(loginResponse);
                        return;
                    }
                    Settings.ServiceToken = loginResponse.Access_Token;
                    Settings.UserDetails = loginResponse.Data;
                    Settings.SavedDetails = JsonConvert.SerializeObject(loginResponse.Data);
                    Settings.UserName = UserId.Value;
                    Settings.Password = Password.Value;
                    Settings.CompanyCode = ClientId.Value;
                    Settings.PunchAttendaceWithLocation = loginResponse.Data.punchAtten_withloc;
                }
                await Navigation.SetMainViewModel<DashboardPageViewModel>();
            }
            catch (Exception)
            {
            }
        }

        internal void AddValidations()
        {
            _clientId.Validations.Add(new IsNotNullOrEmptyValidationRule<string> { ValidationMessage = "Please Enter Client ID" });
            _userId.Validations.Add(new IsNotNullOrEmptyValidationRule<string> { ValidationMessage = "Please Enter User ID" });
            _password.Validations.Add(new IsNotNullOrEmptyValidationRule<string> { ValidationMessage = "Please Enter Password" });
        }

        /// <summary>
        /// All three fields are checked, so every empty field shows its message at once.
        /// </summary>
        internal bool Validate()
        {
            bool isClientIdValid = ClientId.Validate();
            bool isUserIdValid = UserId.Validate();
            bool isPasswordValid = Password.Validate();
            return isClientIdValid && isUserIdValid && isPasswordValid;
        }
        #endregion
    }
}
