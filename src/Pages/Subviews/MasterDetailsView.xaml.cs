/*
 * Whenever the binding context changes, this Xamarin.Forms view reads it again as a Profile and
 * keeps it in a field.
 */
using Xamarin.Forms.Xaml;
using HRMSApp.Models;
using Xamarin.Forms;

namespace HRMSApp.Pages.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetailsView : ContentView
    {
        Profile context;
        public MasterDetailsView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            SetupView();
            base.OnBindingContextChanged();
        }

        public void SetupView()
        {
            // The as cast gives null, not an exception, when the context is missing or of another
            // type.
            context = BindingContext as Profile;
            if (context is null)
                return;
        }
    }
}
