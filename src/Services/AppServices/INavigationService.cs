using System.Collections.Generic;
using System.Threading.Tasks;
using HRMSApp.ViewModels.Base;

namespace HRMSApp.Services.AppServices
{
    /// <summary>
    /// Moves between pages by view model type. NavigateToAsync, SetMainViewModel and ShowPopup find
    /// the page named after the view model, bind it and run Init before the page is shown.
    /// </summary>
    public interface INavigationService
    {
        Task NavigateToAsync<TViewModel>(IDictionary<string, object> args = null, bool animated = true) where TViewModel : ViewModel;
        Task PopAsync(bool animated = true);
        Task SetMainViewModel<TViewModel>(IDictionary<string, object> args = null) where TViewModel : ViewModel;
        Task ShowPopup<TViewModel>(string message) where TViewModel : ViewModel;
        Task ClosePopupAsync();
        void CloseDrawerMenu();
    }
}
