/*
 * XAML-compiled page deriving from CustomPage whose only behaviour is loading its markup-defined
 * layout.
 */
using HRMSApp.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordPage : CustomPage
    {
        public ForgotPasswordPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
