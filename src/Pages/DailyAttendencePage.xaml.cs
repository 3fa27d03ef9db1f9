/*
 * Code-behind for a Xamarin.Forms page derived from CustomPage, whose layout comes from XAML
 * compiled at build time.
 */
using HRMSApp.ViewModels;
using HRMSApp.Pages.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyAttendencePage : CustomPage
    {
        public DailyAttendencePage()
        {
            // Builds the controls declared in XAML; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
