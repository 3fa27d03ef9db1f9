/*
 * Code-behind for a CustomPage subclass whose only logic is building its XAML-declared layout.
 */
using HRMSApp.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidayPage : CustomPage
    {
        public HolidayPage()
        {
            // Builds the controls declared in the paired XAML; named elements are unset before
            // this call.
            InitializeComponent();
        }
    }
}
