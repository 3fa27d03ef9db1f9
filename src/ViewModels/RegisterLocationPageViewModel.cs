/*
 * Runs the register location page: every appearance refreshes the position through the base
 * RefreshLocation, which sets Location, Address and PunchDateTime, and RegisterLocationCommand
 * sends the current Location and Address with the company and employee ids of the logged-in user
 * from Settings.UserDetails. Nothing here reads the position itself, so what is registered is the
 * reading from the last appearance or refresh.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using HRMSApp.Assets.Helpers;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;

namespace HRMSApp.ViewModels
{
    /// <summary>
    /// Registers the device position, with the address the HR server gives for it, as the area
    /// the employee may punch from.
    /// </summary>
    public class RegisterLocationPageViewModel : LocationPageViewModel
    {
        #region Properties
        /// <summary>
        /// A DateTime, since the page formats it with {0:hh:mm:ss}.
        /// </summary>
        public DateTime PunchAttendanceTime => PunchDateTime;
        #endregion

        #region Commands
        public ICommand RegisterLocationCommand => new RelayCommandWithArgsAsync<object>(async arg =>
        {
            await SubmitRegisterLocation();
        }, this);
        #endregion

        #region Constructor
        public RegisterLocationPageViewModel(INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility) : base(navigationService, customProxy, appUtility)
        {
        }
        #endregion

        #region Methods
        public override void Init(object args)
        {
            base.Init(args);
            Title = "REGISTER LOCATION";
        }

        /// <summary>
        /// Being async void, this returns to the page at the first await; RefreshLocation catches
        /// its own exceptions, so none escape here.
        /// </summary>
        public override async void OnAppearing()
        {
            base.OnAppearing();
            await RefreshLocation();
        }

        /// <summary>
        /// Sends the shown position and address. Success toasts the server's data text; failure
        /// toasts Messages, else Message.
        /// </summary>
        public async Task SubmitRegisterLocation()
        {
            // Any exception is swallowed after the using block has disposed the loading indicator,
            // so no message is shown for it.
            try
            {
                // Location is null when the last reading failed; the method stops before any
                // loading indicator is shown.
                if (Location == null)
                {
                    UserDialogs.Instance.Toast("Unable to get your location. Tap refresh and try again.");
                    return;
                }
                using (UserDialogs.Instance.Loading("Loading...."))
                {
                    // Address can be null while Location is set, when the address lookup failed,
                    // and is then sent as null.
                    var request = new RegisterLocation
                    {
                        CompanyCode = Settings.UserDetails.CompanyCode,
                        EmployeeId = Settings.UserDetails.EmployeeId,
                        CompanyId = Settings.UserDetails.CompanyId,
                        allowLatitude = Location.lat,
                        allowLongitude = Location.lng,
                        allow_location = Address
                    };
                    var response = await CustomProxy.RegisterLocation(request);
                    // A null response counts as failure and toasts the default text of
                    // ShowResponseMessage.
                    if (response != null && response.Result)
                        UserDialogs.Instance.Toast(response.data);
                    else
                        ShowResponseMessage(response);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
