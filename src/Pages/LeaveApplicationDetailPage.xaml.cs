using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    [XamlFilePath("Pages/LeaveApplicationDetailPage.xaml")]
    public partial class LeaveApplicationDetailPage : HRMSApp.Pages.Base.CustomPage
    {
    }
}
