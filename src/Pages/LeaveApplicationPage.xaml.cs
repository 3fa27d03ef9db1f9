using HRMSApp.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    public partial class LeaveApplicationPage : CustomPage
    {
    }
}
