using DLToolkit.Forms.Controls;
using HRMSApp.Ioc;
using HRMSApp.Models;
using HRMSApp.Pages.Base;
using HRMSApp.Pages.Cells;
using HRMSApp.Services;
using HRMSApp.Services.Interfaces;
using HRMSApp.Utility;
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

            // The tap handlers below cast BindingContext back to MissPunchApplicationPageModel on
            // every tap, so the context must stay that type or the cast throws.
            BindingContext = App.Locator.MissPunchApplicationPageModel;

            AppliReceivedListView.FlowItemTappedCommand = new Command(async (item) =>
            {
                MissPunchApplicationPageModel viewModel = (MissPunchApplicationPageModel)this.BindingContext;

                // A tapped item that is not a MissPunchApplicationModel becomes null here and is
                // still passed to ItemTapped.
                var app = item as MissPunchApplicationModel;
                viewModel.ItemTapped(app);
            });

            // Both lists share the same handling, so each request reaches the view model the same
            // way.
            MyAppliListView.FlowItemTappedCommand = new Command(async (item) =>
            {
                MissPunchApplicationPageModel viewModel = (MissPunchApplicationPageModel)this.BindingContext;

                var app = item as MissPunchApplicationModel;
                viewModel.ItemTapped(app);
            });
        }
    }
}
