using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMSApp.Controls;

namespace HRMSApp.Pages
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaySlipPage 
    {
        /// <summary>
        /// Row layout, bindings (key, rate, value) and divider styles come from PaySlipPage.xaml;
        /// the BindingContext supplies them.
        /// </summary>
        public PaySlipPage()
        {
            // Must run first: it builds the XAML-declared grid before anything touches the page's
            // content.
            InitializeComponent();
        }
    }
}
