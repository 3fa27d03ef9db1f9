using Xamarin.Forms;

namespace HRMSApp.Pages.Subviews
{
    public partial class FamilyMembersView : ContentView
    {
        public FamilyMembersView()
        {
            // No BindingContext is set here; DisplayList binds against the inherited one.
            InitializeComponent();
        }
    }
}
