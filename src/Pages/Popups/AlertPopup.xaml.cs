using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMSApp.Pages.Base;

namespace HRMSApp.Pages.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPopup : CustomPage
    {
        public AlertPopup()
        {
            // Shown modally by ShowPopup; the OK button's CloseCommand closes it.
            InitializeComponent();
        }
    }
}
