/*
 * Sets up the app at start: the constructor builds the Autofac container and publishes it through
 * the static Container, fills the application Resources with colours, font sizes and styles, then
 * sets the first page. The order matters. Container must be set before any page is made through
 * NavigationService.CreatePage, which resolves view models from App.Container. The resources are
 * in place before the first page is built, so its resource lookups can find them.
 */
using Autofac;
using HRMSApp.Services.AppServices;
using HRMSApp.Services.Data;
using HRMSApp.ViewModels;
using HRMSApp.ViewModels.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace HRMSApp
{
    /// <summary>
    /// The application: builds the container, adds the shared styles and shows the splash page,
    /// which picks the login page or the dashboard.
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// Static so NavigationService can reach it without a reference to the App; it is replaced
        /// each time an App is constructed.
        /// </summary>
        public static IContainer Container { get; private set; }

        public App()
        {
            Container = BuildContainer();
            AddResources();
            MainPage = new MainPage();
        }

        /// <summary>
        /// Navigation is one shared instance; every view model is new on each resolve.
        /// </summary>
        private static IContainer BuildContainer()
        {
            var builder = new ContainerBuilder();
            // Types registered without a lifetime, like CustomProxy and AppUtility here, get a new
            // instance on every resolve, which is Autofac's default.
            builder.RegisterType<CustomProxy>();
            // SingleInstance gives every view model the same NavigationService; it holds no state
            // of its own and reads Application.Current.MainPage on each call.
            builder.RegisterType<NavigationService>().As<INavigationService>().SingleInstance();
            builder.RegisterType<AppUtility>().As<IAppUtility>();

            // Each view model is registered as its own type because CreatePage resolves by the
            // view model type; a type missing here fails to resolve when it is navigated to.
            builder.RegisterType<MainPageViewModel>();
            builder.RegisterType<LoginPageViewModel>();
            builder.RegisterType<ForgotPasswordPageViewModel>();
            builder.RegisterType<DashboardPageViewModel>();
            builder.RegisterType<DrawerPageViewModel>();
            builder.RegisterType<MyProfilePageViewModel>();
            builder.RegisterType<BirthdayPageViewModel>();
            builder.RegisterType<HolidayPageViewModel>();
            builder.RegisterType<AnnouncementsPageViewModel>();
            builder.RegisterType<NewsPageViewModel>();
            builder.RegisterType<GuideLinesPageViewModel>();
            builder.RegisterType<NewsLetterPageViewModel>();
            builder.RegisterType<PaySlipPageViewModel>();
            builder.RegisterType<DailyAttendencePageViewModel>();
            builder.RegisterType<CalenderPageViewModel>();
            builder.RegisterType<LeaveApplicationPageViewModel>();
            builder.RegisterType<LeaveApplicationDetailPageViewModel>();
            builder.RegisterType<NewApplicationPageViewModel>();
            builder.RegisterType<MissPunchApplicationPageViewModel>();
            builder.RegisterType<MissPunchApplicationDetailPageViewModel>();
            builder.RegisterType<NewMissPunchApplicationPageViewModel>();
            builder.RegisterType<PunchAttendancePageViewModel>();
            builder.RegisterType<RegisterLocationPageViewModel>();
            builder.RegisterType<AlertPopupViewModel>();
            return builder.Build();
        }

        /// <summary>
        /// The styles and colours the pages name as resources. The two profile tab styles must
        /// exist: the tab model reads them directly.
        /// </summary>
        private void AddResources()
        {
            // The shared blue is used by BlueColor, TabBlueColor, the selected profile tab and
            // both button styles, so changing it here recolours all of them.
            var blue = Color.FromHex("#1565C0");
            var darkBlue = Color.FromHex("#0D3C78");
            Resources["BlueColor"] = blue;
            Resources["TabBlueColor"] = blue;
            Resources["White"] = Color.White;
            Resources["Gray"] = Color.Gray;
            Resources["LightSilver"] = Color.FromHex("#EEEEEE");
            Resources["PaySlipBackgroundColor"] = Color.White;
            // The d suffix stores these as double, the type of a font size; an int resource would
            // not fit a double property.
            Resources["FontSize11"] = 11d;
            Resources["FontSize12"] = 12d;
            Resources["FontSize14"] = 14d;
            Resources["FontSize16"] = 16d;
            Resources["FontSize20"] = 20d;

            // Each key gets its own Style from LabelStyle, even where the look repeats.
            // BlackLabel, PunchAttaLabel and both PaySlipAmount styles are all black and plain, so
            // one can be changed without touching the others.
            Resources["BlackLabel"] = LabelStyle(Color.Black, FontAttributes.None);
            Resources["BlackBoldLabel"] = LabelStyle(Color.Black, FontAttributes.Bold);
            Resources["WhiteLabel"] = LabelStyle(Color.White, FontAttributes.None);
            Resources["WhiteBoldLabel"] = LabelStyle(Color.White, FontAttributes.Bold);
            Resources["SilverLabel"] = LabelStyle(Color.Silver, FontAttributes.None);
            Resources["DarkBlueBoldLabel"] = LabelStyle(darkBlue, FontAttributes.Bold);
            Resources["LeaveDarkBlueLabel"] = LabelStyle(darkBlue, FontAttributes.None);
            // Semi-bold keys use Bold, since FontAttributes offers only None, Bold and Italic.
            Resources["LoginSemiBoldLabel"] = LabelStyle(Color.Black, FontAttributes.Bold);
            Resources["ProfileDescLabel"] = LabelStyle(Color.Gray, FontAttributes.None);
            Resources["PunchAttaLabel"] = LabelStyle(Color.Black, FontAttributes.None);
            Resources["ValidationErrorLabelStyle"] = LabelStyle(Color.Red, FontAttributes.None);
            Resources["ProfileUnSelectedTabLabel"] = LabelStyle(Color.Gray, FontAttributes.None);
            Resources["ProfileSelectedTabLabel"] = LabelStyle(blue, FontAttributes.Bold);
            Resources["PaySlipAmountLabel"] = LabelStyle(Color.Black, FontAttributes.None);
            Resources["PaySlipAmountCenterLabel"] = LabelStyle(Color.Black, FontAttributes.None);
            Resources["PaySlipSemiBoldLabel"] = LabelStyle(Color.Black, FontAttributes.Bold);
            Resources["PaySlipSemiBoldHeaderLabel"] = LabelStyle(Color.Black, FontAttributes.Bold);

            Resources["PaySlipBorder"] = new Style(typeof(BoxView))
            {
                Setters = { new Setter { Property = BoxView.ColorProperty, Value = Color.Gray } }
            };
            Resources["BlueButton"] = new Style(typeof(Button))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = blue },
                    new Setter { Property = Button.TextColorProperty, Value = Color.White }
                }
            };
            // This is the outlined button: only border and text colour are set, so the background
            // stays the platform default.
            Resources["BlueBorderButton"] = new Style(typeof(Button))
            {
                Setters =
                {
                    new Setter { Property = Button.BorderColorProperty, Value = blue },
                    new Setter { Property = Button.TextColorProperty, Value = blue }
                }
            };
        }

        /// <summary>
        /// Builds an explicit Label style with just text colour and font attributes; size is left
        /// to the label itself or to the FontSize resources.
        /// </summary>
        private static Style LabelStyle(Color textColor, FontAttributes fontAttributes)
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = textColor },
                    new Setter { Property = Label.FontAttributesProperty, Value = fontAttributes }
                }
            };
        }
    }
}
