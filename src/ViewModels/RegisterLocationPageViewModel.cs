using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using HRMSApp.Assets.Helpers;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;
using Xamarin.Essentials;
using Location = HRMSApp.Models.Location;

namespace HRMSApp.ViewModels
{
    /// <summary>
    /// Registers the device position, with the address the HR server gives for it, as the area
    /// the employee may punch from.
    /// </summary>
    public class RegisterLocationPageViewModel : ViewModel
    {
        #region Properties
        /// <summary>
        /// The last position read from the device, or null when none was available.
        /// </summary>
        private Location _location;
        public Location Location
        {
            get => _location;
            set
            {
                _location = value;
                OnPropertyChanged(nameof(Location));
                OnPropertyChanged(nameof(CustomPinsList));
            }
        }

        /// <summary>
        /// The map's one pin, at Location.
        /// </summary>
        public List<Location> CustomPinsList => Location == null ? new List<Location>() : new List<Location> { Location };

        private string _address;
        public string Address
        {
            get => _address;
            set
            {
                _address = value;
                OnPropertyChanged(nameof(Address));
            }
        }

        private DateTime _punchDateTime = DateTime.Now;
        public DateTime PunchDateTime
        {
            get => _punchDateTime;
            set
            {
                _punchDateTime = value;
                OnPropertyChanged(nameof(PunchDateTime));
                OnPropertyChanged(nameof(PunchAttendanceTime));
            }
        }

        /// <summary>
        /// A DateTime, since the page formats it with {0:hh:mm:ss}.
        /// </summary>
        public DateTime PunchAttendanceTime => PunchDateTime;
        #endregion

        #region Commands
        public ICommand RefreshLocationCommand => new RelayCommandWithArgsAsync<object>(async arg =>
        {
            await RefreshLocation();
        }, this);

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

        public override async void OnAppearing()
        {
            base.OnAppearing();
            await RefreshLocation();
        }

        /// <summary>
        /// Reads the device position, shows it as the only pin and asks the HR server for the
        /// address at that point. Without a position the location and pin are cleared.
        /// </summary>
        public async Task RefreshLocation()
        {
            try
            {
                using (UserDialogs.Instance.Loading("Loading...."))
                {
                    var position = await Geolocation.GetLocationAsync();
                    PunchDateTime = DateTime.Now;
                    if (position == null)
                    {
                        Location = null;
                        return;
                    }
                    Location = new Location { lat = position.Latitude, lng = position.Longitude };

                    // Invariant strings, so the decimal separator is a dot on every device.
                    var response = await CustomProxy.GetAddressesByLatLongCustomAPI(new GetLocationRequestModel
                    {
                        EmployeeId = Settings.UserDetails.EmployeeId,
                        CompanyCode = Settings.UserDetails.CompanyCode,
                        latitude = position.Latitude.ToString(CultureInfo.InvariantCulture),
                        longitude = position.Longitude.ToString(CultureInfo.InvariantCulture)
                    });
                    Address = response != null && response.Result ? response.location : null;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends the shown position and address. Success toasts the server's data text; failure
        /// toasts Messages, else Message.
        /// </summary>
        public async Task SubmitRegisterLocation()
        {
            try
            {
                if (Location == null)
                {
                    UserDialogs.Instance.Toast("Unable to get your location. Tap refresh and try again.");
                    return;
                }
                using (UserDialogs.Instance.Loading("Loading...."))
                {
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
