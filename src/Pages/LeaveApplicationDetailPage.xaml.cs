using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    [XamlFilePath("Pages/LeaveApplicationDetailPage.xaml")]
    public partial class LeaveApplicationDetailPage : HRMSApp.Pages.Base.CustomPage
    {
        public LeaveApplicationDetailPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
