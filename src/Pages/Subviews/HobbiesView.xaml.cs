/*
 * Backs a XAML content view whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HobbiesView : ContentView
    {
        public HobbiesView()
        {
            // Builds the view's child elements from that compiled markup.
            InitializeComponent();
        }
    }
}
