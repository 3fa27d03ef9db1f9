using HRMSApp.Model;
using HRMSApp.Pages.Base;
using HRMSApp.Repository;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    public partial class LeaveApplicationPage : CustomPage
    {
        public LeaveApplicationPage()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
