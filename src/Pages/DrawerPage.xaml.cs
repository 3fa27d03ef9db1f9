using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMSApp.Pages.Base;

namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DrawerPage : CustomPage
    {
        public DrawerPage()
        {
            // Builds the side menu; each row's tap runs the item's own Grid_ItemTapCommand with
            // the item as parameter.
            InitializeComponent();
        }
    }
}
