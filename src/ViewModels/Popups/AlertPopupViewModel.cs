/*
 * View model for a popup that shows one message under the fixed title ALERT and closes through the
 * navigation service.
 */
using System.Windows.Input;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels.Base;

namespace HRMSApp.ViewModels.Popups
{
    /// <summary>
    /// Alert popup view model. It is created only through ShowPopup, whose message string arrives
    /// as the Init argument; OK closes the popup.
    /// </summary>
    public class AlertPopupViewModel : ViewModel
    {
        #region Properties
        private string _message;
        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                OnPropertyChanged(nameof(Message));
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// A new command is built on each read; ClosePopupAsync is awaited inside it, so a failure
        /// there is caught by the command.
        /// </summary>
        public ICommand CloseCommand => new RelayCommandWithArgsAsync<object>(async arg =>
        {
            await Navigation.ClosePopupAsync();
        }, this);
        #endregion

        #region Constructor
        public AlertPopupViewModel(INavigationService navigationService, CustomProxy customProxy, IAppUtility appUtility) : base(navigationService, customProxy, appUtility)
        {
        }
        #endregion

        #region Methods
        public override void Init(object args)
        {
            base.Init(args);
            Title = "ALERT";
            // The as cast gives null for any argument that is not a string, including a missing
            // one, so Message is then null and no exception is raised.
            Message = args as string;
        }
        #endregion
    }
}
