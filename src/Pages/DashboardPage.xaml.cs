/*
 * Code-behind for a compiled-XAML dashboard page built on CustomPage.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMSApp.Pages.Base;

namespace HRMSApp.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DashboardPage : CustomPage
	{
		public DashboardPage()
		{
			// Builds the controls declared in the XAML; they don't exist before this call.
			InitializeComponent();
		}
	}
}
