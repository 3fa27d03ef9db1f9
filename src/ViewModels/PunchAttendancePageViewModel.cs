using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using HRMSApp.Assets.Helpers;
using HRMSApp.Models;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace HRMSApp.ViewModels
{
    /// <summary>
    /// Punch page view model, shared by punch attendance and photo attendance. Photo mode is set
    /// only by IsPhotoPunch = true in the Init arguments; it takes a photo and uploads it before
    /// the punch is sent.
    /// </summary>
    public class PunchAttendancePageViewModel : LocationPageViewModel
    {
        #region Properties
        private bool _isPhotoPunch;

        /// <summary>
        /// Already formatted text, since the page binds it without a StringFormat.
        /// </summary>
        public string PunchAttendanceTime => PunchDateTime.ToString("HH:mm:ss");

        private List<PunchDetails> _lastPunches = new List<PunchDetails>();
        public List<PunchDetails> LastPunches
        {
            get => _lastPunches;
            set
            {
                _lastPunches = value;
                OnPropertyChanged(nameof(LastPunches));
            }
        }
        #endregion

        #region Commands
        public ICommand PunchAttendanceCommand => new RelayCommandWithArgsAsync<object>(async arg =>
        {
            await SubmitPunchAttendance();
        }, this);
        #endregion

        #region Constructor
        public PunchAttendancePageViewModel(INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility) : base(navigationService, customProxy, appUtility)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Args may be null (punch attendance) or a dictionary holding IsPhotoPunch = true (photo
        /// attendance). Any other value of the key counts as a plain punch.
        /// </summary>
        public override void Init(object args)
        {
            base.Init(args);
            var values = args as IDictionary<string, object>;
            _isPhotoPunch = values != null && values.ContainsKey("IsPhotoPunch") && values["IsPhotoPunch"] is bool isPhoto && isPhoto;
            Title = _isPhotoPunch ? "PHOTO ATTENDANCE" : "PUNCH ATTENDANCE";
        }

        /// <summary>
        /// The position and the last punches are read again on every appearance.
        /// </summary>
        public override async void OnAppearing()
        {
            base.OnAppearing();
            await RefreshLocation();
            await BindLastPunches();
        }

        /// <summary>
        /// The server answers the last five punches, newest first. A failed call keeps the list
        /// already shown.
        /// </summary>
        public async Task BindLastPunches()
        {
            try
            {
                var request = new EmployeePayslipRequest
                {
                    CompanyCode = Settings.UserDetails.CompanyCode,
                    CompanyID = Settings.UserDetails.CompanyId,
                    EmployeeID = Settings.UserDetails.EmployeeId
                };
                var response = await CustomProxy.GetPunchDetails(request);
                if (response != null && response.Result && response.Data != null)
                {
                    LastPunches = response.Data;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Without a position nothing is sent. In photo mode the photo is taken and uploaded
        /// first; a cancelled photo or a failed upload stops here, and the punch then carries the
        /// uploaded photo's URL.
        /// </summary>
        public async Task SubmitPunchAttendance()
        {
            try
            {
                if (Location == null)
                {
                    UserDialogs.Instance.Toast("Unable to get your location. Tap refresh and try again.");
                    return;
                }

                MediaFile file = null;
                if (_isPhotoPunch)
                {
                    await CrossMedia.Current.Initialize();
                    if (!CrossMedia.Current.IsCameraAvailable)
                    {
                        UserDialogs.Instance.Toast("Camera is not available");
                        return;
                    }
                    // The camera is shown outside the loading dialog. Null means the user
                    // cancelled.
                    file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions());
                    if (file == null)
                        return;
                }

                using (UserDialogs.Instance.Loading("Loading...."))
                {
                    string photo = null;
                    if (file != null)
                    {
                        PhotoPunchAttendanceResponse uploadResponse;
                        using (var stream = file.GetStream())
                        {
                            uploadResponse = await CustomProxy.UploadUserImage(Settings.UserDetails.EmployeeId, stream, file.Path, Path.GetFileName(file.Path), Settings.UserDetails.CompanyCode, Settings.UserDetails.CompanyId.ToString());
                        }
                        if (uploadResponse == null || !uploadResponse.Result || uploadResponse.Data == null)
                        {
                            ShowResponseMessage(uploadResponse);
                            return;
                        }
                        photo = uploadResponse.Data.Photo;
                    }

                    var punchRequest = new PunchAttendance
                    {
                        CompanyCode = Settings.UserDetails.CompanyCode,
                        EmployeeId = Settings.UserDetails.EmployeeId,
                        CompanyId = Settings.UserDetails.CompanyId,
                        latitude = Location.lat,
                        longitude = Location.lng,
                        device_id = 0,
                        location = Address,
                        Photo = photo
                    };
                    var response = await CustomProxy.PunchAttendance(punchRequest);
                    if (response != null && response.Result)
                    {
                        UserDialogs.Instance.Toast(response.Message);
                        await BindLastPunches();
                    }
                    else
                    {
                        ShowResponseMessage(response);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
