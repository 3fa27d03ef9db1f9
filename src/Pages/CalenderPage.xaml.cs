/*
 * Each time the page appears, copies the view model's date into the start date of the cle control.
 */
using HRMSApp.Models;
using HRMSApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalenderPage
    {
        public CalenderPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Requires BindingContext to be a CalenderPageViewModel before the page appears, or
            // the cast throws.
            cle.StartDate = ((CalenderPageViewModel)BindingContext).Date;
        }
    }
}
