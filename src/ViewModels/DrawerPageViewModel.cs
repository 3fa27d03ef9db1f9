/*
 * Builds the side drawer's menu list and handles taps on its entries. Init fills Drawerdatalist
 * with fixed entries plus ones gated on Settings.UserDetails flags, and each entry carries
 * ListItemTapCommand. A tap closes the drawer, then either navigates to the matching page or logs
 * out. Logging out clears the stored session settings and makes the login page the main view
 * model.
 */
using System;
using HRMSApp.Services.AppServices;
using HRMSApp.ViewModels.Base;
using DLToolkit.Forms.Controls;
using HRMSApp.Models.Static;
using System.Windows.Input;
using HRMSApp.Models.Enums;
using HRMSApp.Assets.Helpers;
using System.Security.Principal;
using Xamarin.Forms;

namespace HRMSApp.ViewModels
{
    public class DrawerPageViewModel : ViewModel
    {
        private FlowObservableCollection<DrawerPageItem> _drawerdatalist;
        public FlowObservableCollection<DrawerPageItem> Drawerdatalist { get => _drawerdatalist; set { _drawerdatalist = value; OnPropertyChanged(nameof(Drawerdatalist)); } }
        /// <summary>
        /// Each read of this getter makes a new command, so every drawer item holds its own
        /// instance, but all of them run this same lambda. A null item is ignored.
        /// </summary>
        public ICommand ListItemTapCommand => new RelayCommandWithArgsAsync<DrawerPageItem>(async arg =>
        {
            if (arg == null)
                return;

            // Runs before any branch, so the drawer is closed even for logout and for a type with
            // no branch.
            Navigation.CloseDrawerMenu();   //To close the drawer
            if (arg.NavigationType == SideNavigationEnums.LOGOUT)
            {
                // Logout is synchronous, so unlike the page branches there is nothing to await.
                Logout();
            }
            else if (arg.NavigationType == SideNavigationEnums.MY_PROFILE)
            {
                await Navigation.NavigateToAsync<MyProfilePageViewModel>();
            }
            else if (arg.NavigationType == SideNavigationEnums.BIRTHDAY)
            {
                await Navigation.NavigateToAsync<BirthdayPageViewModel>();
            }
            else if (arg.NavigationType == SideNavigationEnums.HOLIDAY)
            {
                await Navigation.NavigateToAsync<HolidayPageViewModel>();
            }
            else if (arg.NavigationType == SideNavigationEnums.GUIDELINES)
            {
                await Navigation.NavigateToAsync<GuideLinesPageViewModel>();
            }
            else if (arg.NavigationType == SideNavigationEnums.ANNOUNCEMENT)
            {
                await Navigation.NavigateToAsync<AnnouncementsPageViewModel>();
            }
            else if (arg.NavigationType == SideNavigationEnums.NEWS)
            {
                await Navigation.NavigateToAsync<NewsPageViewModel>();
            }
            else if (arg.NavigationType == SideNavigationEnums.NEWSLETTER)
            {
                await Navigation.NavigateToAsync<NewsLetterPageViewModel>();
            }
            else if (arg.NavigationType == SideNavigationEnums.PAYSLIP)
            {
                await Navigation.NavigateToAsync<PaySlipPageViewModel>();
            }
            else if (arg.NavigationType == SideNavigationEnums.DAILY_ATTENDANCE)
            {
                await Navigation.NavigateToAsync<DailyAttendencePageViewModel>();
            }
            else if (arg.NavigationType == SideNavigationEnums.LEAVE_APPLICATION)
            {
                await Navigation.NavigateToAsync<LeaveApplicationPageViewModel>();
            }
            else if (arg.NavigationType == SideNavigationEnums.MISS_PUNCH_APPLICATION)
            {
                await Navigation.NavigateToAsync<MissPunchApplicationPageViewModel>();
            }

        });
        /// <summary>
        /// Takes no CustomProxy, unlike the page view models in this folder. Title and Icon are
        /// both set to menu.
        /// </summary>
        public DrawerPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            Title = "menu";
            Icon = "menu";
        }
        public override void Init(object args)
        {
            base.Init(args);
            // The list is built once, in Init, and not on each appearance. Settings.UserDetails
            // must be non-null by then, because bindData reads its flags with no null check or
            // catch.
            bindData();
        }
        public override void OnAppearing()
        {
            base.OnAppearing();
        }
        /// <summary>
        /// Add order is display order: eight fixed entries, then LEAVE APPLICATION and MISSED PUNCH
        /// APLLICATION when LeaveModule and misspunch_module are set, then DAILY ATTENDANCE and
        /// LOGOUT last. With both flags false the list has ten entries, and with both true it has
        /// twelve.
        /// </summary>
        private void bindData()
        {
            // Entries go into a local list first, so the bound property is set only once, at the
            // end.
            FlowObservableCollection<DrawerPageItem> items = new FlowObservableCollection<DrawerPageItem>();
            items.Add(new DrawerPageItem() { drawerpage_gridlabel = "MY PROFILE", drawerpage_gridimage = "menu_profile", NavigationType = SideNavigationEnums.MY_PROFILE, Grid_ItemTapCommand = ListItemTapCommand });
            items.Add(new DrawerPageItem() { drawerpage_gridlabel = "BIRTHDAY", drawerpage_gridimage = "menu_birthday", NavigationType = SideNavigationEnums.BIRTHDAY, Grid_ItemTapCommand = ListItemTapCommand });
            items.Add(new DrawerPageItem() { drawerpage_gridlabel = "HOLIDAY", drawerpage_gridimage = "menu_holiday", NavigationType = SideNavigationEnums.HOLIDAY, Grid_ItemTapCommand = ListItemTapCommand });
            items.Add(new DrawerPageItem() { drawerpage_gridlabel = "GUIDELINES", drawerpage_gridimage = "menu_guidelines", NavigationType = SideNavigationEnums.GUIDELINES, Grid_ItemTapCommand = ListItemTapCommand });
            items.Add(new DrawerPageItem() { drawerpage_gridlabel = "ANNOUNCEMENT", drawerpage_gridimage = "menu_announcement", NavigationType = SideNavigationEnums.ANNOUNCEMENT, Grid_ItemTapCommand = ListItemTapCommand });
            items.Add(new DrawerPageItem() { drawerpage_gridlabel = "NEWS", drawerpage_gridimage = "menu_news", NavigationType = SideNavigationEnums.NEWS, Grid_ItemTapCommand = ListItemTapCommand });
            items.Add(new DrawerPageItem() { drawerpage_gridlabel = "NEWSLETTER", drawerpage_gridimage = "menu_newsletter", NavigationType = SideNavigationEnums.NEWSLETTER, Grid_ItemTapCommand = ListItemTapCommand });
            items.Add(new DrawerPageItem() { drawerpage_gridlabel = "PAYSLIP", drawerpage_gridimage = "menu_payslip", NavigationType = SideNavigationEnums.PAYSLIP, Grid_ItemTapCommand = ListItemTapCommand });
            // Unlike the dashboard, the drawer has no punch, photo punch or register location
            // entries, so those flags are not read here.
            if(Settings.UserDetails.LeaveModule)
            {
                items.Add(new DrawerPageItem() { drawerpage_gridlabel = "LEAVE APPLICATION", drawerpage_gridimage = "menu_leave_application", NavigationType = SideNavigationEnums.LEAVE_APPLICATION, Grid_ItemTapCommand = ListItemTapCommand });
            }
            if(Settings.UserDetails.misspunch_module)
            {
                items.Add(new DrawerPageItem() { drawerpage_gridlabel = "MISSED PUNCH APLLICATION", drawerpage_gridimage = "misspunch_whitecalendar", NavigationType = SideNavigationEnums.MISS_PUNCH_APPLICATION, Grid_ItemTapCommand = ListItemTapCommand });
            }
            items.Add(new DrawerPageItem() { drawerpage_gridlabel = "DAILY ATTENDANCE", drawerpage_gridimage = "menu_attendance", NavigationType = SideNavigationEnums.DAILY_ATTENDANCE, Grid_ItemTapCommand = ListItemTapCommand }); 
            items.Add(new DrawerPageItem() { drawerpage_gridlabel = "LOGOUT", drawerpage_gridimage = "menu_logout", NavigationType = SideNavigationEnums.LOGOUT, Grid_ItemTapCommand = ListItemTapCommand });
            // Assigning a new collection built from the local list raises one property change for
            // the whole menu.
            Drawerdatalist = new FlowObservableCollection<DrawerPageItem>(items);
        }

        /// <summary>
        /// Resets the stored login, company code, user details, service token, base URL and
        /// location-punch flag.
        /// </summary>
        internal void ClearUserData()
        {
            Settings.UserName = string.Empty;
            Settings.Password = string.Empty;
            Settings.CompanyCode = string.Empty;
            Settings.UserDetails = null;
            Settings.PunchAttendaceWithLocation = false;
            Settings.ServiceToken = null;
            Settings.ServiceBaseURL = null;
        }
        /// <summary>
        /// Clears the settings before setting LoginPageViewModel as the main view model, so the
        /// login page is created after the stored values are emptied.
        /// </summary>
        public void Logout()
        {
            ClearUserData();
            Navigation.SetMainViewModel<LoginPageViewModel>();
        }
    }
}
