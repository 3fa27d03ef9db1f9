/*
 * Xamarin.Forms view with no code logic; its layout is declared in XAML.
 */
using Xamarin.Forms;

namespace HRMSApp.Pages.Subviews.MyProfile
{
    public partial class UserQualificationView : ContentView
    {
        public UserQualificationView()
        {
            // Builds the child elements declared in the XAML.
            InitializeComponent();
        }
    }
}
