using HRMSApp.ViewModels;
using Xamarin.Forms;
using HRMSApp.Pages.Base;
using Xamarin.Forms.Internals;
using HRMSApp.Services;

namespace HRMSApp.Pages
{
    public partial class PaySlipPage : CustomPage
    {
    }
}
