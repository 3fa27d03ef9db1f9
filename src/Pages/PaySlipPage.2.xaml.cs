using HRMSApp.ViewModels;
using LocalFramework.IoCRegistration;
using Xamarin.Forms;
using HRMSApp.Services.Base.ServicesClient;
using HRMSApp.Pages.Base;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Internals;
using HRMSApp.Services;
using HRMSApp.Models.Common;

namespace HRMSApp.Pages
{
    public partial class PaySlipPage : CustomPage
    {
        /// <summary>
        /// Code-behind for the payslip view; its earnings and deductions layout lives in the XAML
        /// markup.
        /// </summary>
        public PaySlipPage()
        {
            // Builds the XAML-defined controls; named elements are null until this call runs.
            InitializeComponent();
        }
    }
}
