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
using Xamarin.Essentials;
using Location = HRMSApp.Models.Location;

namespace HRMSApp.ViewModels.Base
{
    /// <summary>
    /// Base of the two pages that show the device position on a map with the address the HR
    /// server gives for it: punch attendance and register location. Each page shows
    /// PunchAttendanceTime, the moment of the reading, in its own form.
    /// </summary>
    public abstract class LocationPageViewModel : ViewModel
    {
        #region Properties
        /// <summary>
        /// The last position read from the device, or null when none was available. Nothing is
        /// sent without it.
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
                OnPropertyChanged("PunchAttendanceTime");
            }
        }
        #endregion

        #region Commands
        public ICommand RefreshLocationCommand => new RelayCommandWithArgsAsync<object>(async arg =>
        {
            await RefreshLocation();
        }, this);
        #endregion

        #region Constructor
        protected LocationPageViewModel(INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility) : base(navigationService, customProxy, appUtility)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the device position, shows it as the only pin and asks the HR server for the
        /// address at that point (none when the lookup fails). The date and time shown are the
        /// moment of the reading. Without a position the location and pin are cleared and the
        /// address is left as it was.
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

                    // The coordinates go as invariant strings, so the decimal separator is always
                    // a dot whatever the device culture.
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
        #endregion
    }
}
