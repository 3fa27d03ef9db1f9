/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QualificationView : ContentView
    {
        public QualificationView()
        {
            // Builds the XAML-declared controls, so they must not be used before this call.
            InitializeComponent();
        }
    }
}
