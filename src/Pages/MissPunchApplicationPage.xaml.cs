using DLToolkit.Forms.Controls;
using HRMSApp.Models;
using HRMSApp.Pages.Base;
using HRMSApp.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MissPunchApplicationPage : CustomPage
    {
        public MissPunchApplicationPage()
        {
            InitializeComponent();

            // The tap handlers below cast BindingContext back to MissPunchApplicationPageViewModel
            // on every tap, so the context must stay that type or the cast throws.

            AppliReceivedListView.FlowItemTappedCommand = new Command(async (item) =>
            {
                ViewModels.MissPunchApplicationPageViewModel viewModel = (ViewModels.MissPunchApplicationPageViewModel)this.BindingContext;

                // A tapped item that is not a MissPunchAppliDetails becomes null here and is
                // still passed to ViewApplicationCommand.
                var app = item as MissPunchAppliDetails;
                viewModel.ViewApplicationCommand.Execute(app);
            });

            // Both lists share the same handling, so each request reaches the view model the same
            // way.
            MyAppliListView.FlowItemTappedCommand = new Command(async (item) =>
            {
                ViewModels.MissPunchApplicationPageViewModel viewModel = (ViewModels.MissPunchApplicationPageViewModel)this.BindingContext;

                var app = item as MissPunchAppliDetails;
                viewModel.ViewApplicationCommand.Execute(app);
            });
        }
    }
}
