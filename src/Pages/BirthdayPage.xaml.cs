/*
 * Code-behind for a XAML page that is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BirthdayPage : Base.CustomPage
	{
		public BirthdayPage ()
		{
			// Builds the controls declared in this page's XAML.
			InitializeComponent ();
		}
	}
}
