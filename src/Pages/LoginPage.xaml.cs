/*
 * Code-behind for a login page built on CustomPage whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMSApp.Pages.Base;

namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : CustomPage
    {
        public LoginPage()
        {
            // Builds the XAML-declared controls, so named elements are unset until this call.
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
