/*
 * Fetches news items for the signed-in user each time the page appears and exposes them as Items
 * with an empty-state flag. BindData sends the company and employee ids with the attribute "News"
 * through CustomProxy.GetNews, then either swaps in a new collection or shows the empty message;
 * an exception shows a toast instead.
 */
using System;
using Xamarin.Forms;
using HRMSApp.ViewModels.Base;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.Models;
using System.Linq;
using Acr.UserDialogs;
using Xamarin.Essentials;
using DLToolkit.Forms.Controls;
using HRMSApp.Assets.Helpers;

namespace HRMSApp.ViewModels
{
    public class NewsPageViewModel : ViewModel
    {
        #region Properties
        FlowObservableCollection<NewsModel> _items = new FlowObservableCollection<NewsModel>();
        public FlowObservableCollection<NewsModel> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                OnPropertyChanged("Items");
            }
        }

        private bool _showEmptyMessage;
        public bool ShowEmptyMessage
        {
            get => _showEmptyMessage;
            set
            {
                _showEmptyMessage = value;
                OnPropertyChanged(nameof(ShowEmptyMessage));
            }
        }
        #endregion
        #region Constructor
        public NewsPageViewModel(INavigationService navigationService, CustomProxy customProxy) : base(navigationService, customProxy)
        {
        }

        #endregion
        #region Methods
        public override void Init(object args)
        {
            base.Init(args);
            Title = "News";
        }
        public override void OnAppearing()
        {
            base.OnAppearing();
            // Not awaited, since BindData is async void; the page is shown before the news arrives
            // and reloads whenever it reappears.
            BindData();
        }

        private async void BindData()
        {
            try
            {
                #region Technique No 5 Async Await Dialog Progress(Using)
                using (var progressDialog = UserDialogs.Instance.Loading("Loading...."))
                {
                    DashboardAPiRequestModel apiRequest = new DashboardAPiRequestModel
                    {
                        CompanyCode = Settings.UserDetails.CompanyCode,
                        CompanyID = Settings.UserDetails.CompanyId,
                        Attributes = "News",
                        EmployeeId = Settings.UserDetails.EmployeeId
                    };

                    var response = await CustomProxy.GetNews(apiRequest);
                    // A single Any() check covers the empty case after the null checks, so an
                    // empty data list counts as no news.
                    if (response != null && response.data != null && response.data.Any())
                    {
                        Items = new FlowObservableCollection<NewsModel>(response.data);
                        ShowEmptyMessage = false;
                    }
                    else
                    {
                        // Items keeps any earlier entries, so the view needs this flag to decide
                        // what to show.
                        ShowEmptyMessage = true;
                    }
                } 
                #endregion
            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast("Something went wrong!!!");
            }
        }
        #endregion
    }
}
