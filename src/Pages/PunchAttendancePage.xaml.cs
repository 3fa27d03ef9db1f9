/*
 * Code-behind for a CustomPage whose only work is loading its XAML layout.
 */
using HRMSApp.Assets.Controls;
using HRMSApp.Pages.Base;
using Xamarin.Forms;

namespace HRMSApp.Pages
{
    public partial class PunchAttendancePage : CustomPage
    {
        public PunchAttendancePage()
        {
            // Without this call the XAML-declared controls are never created, leaving the page
            // blank.
            InitializeComponent();
        }
    }
}
