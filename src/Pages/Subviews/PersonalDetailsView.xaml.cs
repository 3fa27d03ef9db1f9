/*
 * Xamarin.Forms view that re-reads its binding context as a Profile each time the context changes,
 * keeping null when it is another type.
 */
using Xamarin.Forms;
using HRMSApp.Models;
using HRMSApp.ViewModels;
using FFImageLoading.Forms;

namespace HRMSApp.Pages.Subviews
{
	public partial class PersonalDetailsView : ContentView
	{
        Profile context;
        public PersonalDetailsView ()
		{
			InitializeComponent ();
		}
        protected override void OnBindingContextChanged()
        {
            SetupView();
            base.OnBindingContextChanged();
        }
        public void SetupView()
        {
            // A context that is not a Profile yields null here, replacing any Profile stored
            // before.
            context = BindingContext as Profile;
            if (context == null)
                return;
        }
    }
}
