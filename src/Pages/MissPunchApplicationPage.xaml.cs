using DLToolkit.Forms.Controls;
using HRMSApp.Helper;
using HRMSApp.MasterDetails;
using HRMSApp.Model.Common;
using HRMSApp.Model.Common.Leave;
using HRMSApp.Model.Common.MissPunch;
using HRMSApp.Pages.Base;
using HRMSApp.Services.Common;
using HRMSApp.Services.Leave;
using HRMSApp.Services.MissPunch;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamForms.Controls;

namespace HRMSApp.Pages
{
    public partial class MissPunchApplicationPage : CustomPage
    {
        public MissPunchApplicationPage()
        {
            // Builds the controls declared in this page's XAML; named elements stay null until
            // this runs.
            InitializeComponent();
        }
    }
}
