/*
 * Code-behind for a Xamarin.Forms view whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicalPoliciesView : ContentView
    {
        public MedicalPoliciesView()
        {
            // Builds the child elements declared in the XAML.
            InitializeComponent();
        }
    }
}
