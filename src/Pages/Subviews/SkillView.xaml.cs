/*
 * Reusable Xamarin.Forms view whose content is built from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages.Subviews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SkillView : ContentView
	{
		public SkillView ()
		{
			// Creates the XAML-declared children; named elements are unset before this.
			InitializeComponent ();
		}
	}
}
