using HRMSApp.Assets.Classes;
using HRMSApp.Assets.Controls;
using HRMSApp.Assets.Enums;
using HRMSApp.Models.CustomPinModel;
using HRMSApp.Models.UserModel;
using HRMSApp.Pages.Base;
using HRMSApp.Singletons;
using HRMSApp.Stores;
using HRMSApp.Stores.UpdateStores;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace HRMSApp.Pages
{
    public partial class PunchAttendancePage : CustomPage
    {
        public PunchAttendancePage()
        {
            // Builds the XAML tree; named elements such as map are null until this runs.
            InitializeComponent();
        }
    }
}
