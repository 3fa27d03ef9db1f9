/*
 * Reusable Xamarin.Forms view whose content comes entirely from its XAML markup.
 */
using Xamarin.Forms;

namespace HRMSApp.Pages.Subviews
{
    public partial class WorkingCompaniesView : ContentView
    {
        public WorkingCompaniesView()
        {
            // Builds the child elements declared in the XAML.
            InitializeComponent();
        }
    }
}
