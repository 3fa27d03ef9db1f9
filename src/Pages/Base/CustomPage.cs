using HRMSApp.ViewModels.Base;
using Xamarin.Forms;

namespace HRMSApp.Pages.Base
{
    /// <summary>
    /// Base of every page. Each appearance runs the view model's OnAppearing, after the page's own
    /// OnAppearing override (the Appearing event follows it).
    /// </summary>
    public class CustomPage : ContentPage
    {
        public CustomPage()
        {
            Appearing += (sender, e) => (BindingContext as ViewModel)?.OnAppearing();
        }
    }
}
