/*
 * Xamarin.Forms page that only loads its layout from build-time compiled XAML.
 */
using HRMSApp.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnnouncementsPage : CustomPage
    {
        public AnnouncementsPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
