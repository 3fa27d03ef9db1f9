/*
 * Code-behind for a Xamarin.Forms view that only builds its XAML-declared layout.
 */
using Xamarin.Forms;

namespace HRMSApp.Pages.Subviews
{
    public partial class AchievementsView : ContentView
    {
        public AchievementsView()
        {
            InitializeComponent();
        }
    }
}
