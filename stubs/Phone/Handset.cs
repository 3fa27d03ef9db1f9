// The phone stand-in that hosts the app: what Android's MainActivity and renderers do for it, and
// no more. It sets up Xamarin.Forms (platform services, system resources), starts HRMSApp.App,
// shows the page on top as text, sends Appearing / Disappearing when that page changes, enables
// alerts and action sheets, and lets the user (or a test) tap, type, pick, answer, go back, open
// the side menu, move the GPS, point the camera at a picture and turn the network off and on.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Acr.UserDialogs;
using Plugin.Media;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Calendar = XamForms.Controls.Calendar;
using Switch = Xamarin.Forms.Switch;

namespace Phone
{
    /// <summary>
    /// A phone running the app. One per process at a time (Xamarin.Forms is static); Start again
    /// after Dispose restarts the app on the same data folder. Every command waits until the app
    /// has settled and returns the screen.
    /// </summary>
    public sealed class Handset : IDisposable
    {
        private static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(150);
        private static readonly TimeSpan MaxSettle = TimeSpan.FromSeconds(30);
        private static readonly object StartLock = new object();
        private static Handset _running;

        private readonly UiThread _ui = new UiThread();
        private readonly List<string> _events = new List<string>();
        private readonly List<object> _dialogs = new List<object>();
        private readonly PageWatcher _pages = new PageWatcher();
        private List<Usable> _usables = new List<Usable>();

        private Handset()
        {
        }

        /// <summary>
        /// Turns the phone on and starts the app. dataFolder keeps the app's preferences and
        /// storage between starts.
        /// </summary>
        public static Handset Start(string dataFolder)
        {
            lock (StartLock)
            {
                if (_running != null)
                    throw new InvalidOperationException("A phone is already running in this process; dispose it first.");
                _running = new Handset();
            }
            var phone = _running;
            Directory.CreateDirectory(dataFolder);
            Preferences.DataFolder = dataFolder;
            Connectivity.SetNetworkAccess(NetworkAccess.Internet);
            Geolocation.ClearPosition();
            CrossMedia.NextPhotoFile = null;
            AppActivity.ListenToHttp();
            UserDialogs.ToastShown += phone.OnToast;
            UserDialogs.LoadingShown += phone.OnLoading;
            UserDialogs.LoadingHidden += phone.OnLoadingHidden;
            MessagingCenter.Subscribe<Page, AlertArguments>(phone, Page.AlertSignalName, (page, alert) => phone.OnDialog(alert));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(phone, Page.ActionSheetSignalName, (page, sheet) => phone.OnDialog(sheet));
            phone._ui.AfterWork = phone._pages.Track;
            phone._ui.Crashed = phone.OnCrash;
            Device.PlatformServices = new PhonePlatformServices(phone._ui, phone.Show, Path.Combine(dataFolder, "store"));
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();
            try
            {
                phone._ui.Invoke(() =>
                {
                    var app = new HRMSApp.App();
                    Application.Current = app;
                    app.SendStart();
                });
            }
            catch
            {
                phone.Dispose();
                throw;
            }
            phone.Settle();
            return phone;
        }

        /// <summary>
        /// The screen once the app has settled.
        /// </summary>
        public string Screen()
        {
            Settle();
            return Render(true);
        }

        public string Tap(int n) => Act(n, "tap", (element, usable) =>
        {
            if (usable.Tap != null)
                usable.Tap();
            else if (element is Button button)
                button.SendClicked();
            else if (element is ImageButton imageButton)
                imageButton.SendClicked();
            else if (element is Switch toggle)
                toggle.IsToggled = !toggle.IsToggled;
            else
                throw new ArgumentException("Nothing happens when [" + n + "] is tapped; use type, pick, date or toggle.");
        });

        public string Type(int n, string text) => Act(n, "type", (element, usable) =>
        {
            if (element is Entry entry)
                entry.Text = text;
            else if (element is Editor editor)
                editor.Text = text;
            else
                throw new ArgumentException("[" + n + "] takes no typing.");
        });

        public string Pick(int n, string item) => Act(n, "pick", (element, usable) =>
        {
            if (!(element is Picker picker))
                throw new ArgumentException("[" + n + "] is not a picker.");
            var items = picker.Items.ToList();
            int index = items.FindIndex(i => string.Equals(i, item, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                index = items.FindIndex(i => i != null && i.IndexOf(item, StringComparison.OrdinalIgnoreCase) >= 0);
            if (index < 0)
                throw new ArgumentException("Picker [" + n + "] has no item \"" + item + "\".");
            picker.SelectedIndex = index;
        });

        /// <summary>
        /// Sets a date picker, or taps a day on a calendar; date is dd-MM-yyyy.
        /// </summary>
        public string Date(int n, string ddMMyyyy) => Act(n, "date", (element, usable) =>
        {
            if (!DateTime.TryParseExact(ddMMyyyy, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                throw new ArgumentException("\"" + ddMMyyyy + "\" is not a dd-MM-yyyy date.");
            if (element is DatePicker datePicker)
                datePicker.Date = date;
            else if (element is Calendar calendar)
                calendar.TapDate(date);
            else
                throw new ArgumentException("[" + n + "] is not a date picker or calendar.");
        });

        public string Toggle(int n) => Act(n, "toggle", (element, usable) =>
        {
            if (!(element is Switch toggle))
                throw new ArgumentException("[" + n + "] is not a switch.");
            toggle.IsToggled = !toggle.IsToggled;
        });

        /// <summary>
        /// Presses a button of the alert or action sheet shown (the first one, when several wait).
        /// </summary>
        public string Answer(string text) => Do(() =>
        {
            var dialog = FirstDialog() ?? throw new ArgumentException("No alert or action sheet is shown.");
            if (dialog is AlertArguments alert)
            {
                if (Same(text, alert.Accept))
                    alert.SetResult(true);
                else if (Same(text, alert.Cancel))
                    alert.SetResult(false);
                else
                    throw new ArgumentException("The alert has no button \"" + text + "\".");
            }
            else
            {
                var sheet = (ActionSheetArguments)dialog;
                var choice = (sheet.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { sheet.Cancel, sheet.Destruction }).FirstOrDefault(b => Same(text, b))
                    ?? throw new ArgumentException("The action sheet has no button \"" + text + "\".");
                sheet.SetResult(choice);
            }
            lock (_dialogs)
                _dialogs.Remove(dialog);
        });

        /// <summary>
        /// The phone's back button: closes an alert, then the side menu, then a modal page, then
        /// pops the navigation stack.
        /// </summary>
        public string Back() => Do(() =>
        {
            var app = Application.Current;
            var modals = app?.MainPage?.Navigation.ModalStack;
            if (FirstDialog() is object dialog)
            {
                (dialog as AlertArguments)?.SetResult(false);
                (dialog as ActionSheetArguments)?.SetResult((dialog as ActionSheetArguments).Cancel);
                lock (_dialogs)
                    _dialogs.Remove(dialog);
            }
            else if ((modals == null || modals.Count == 0) && app?.MainPage is FlyoutPage flyout && flyout.IsPresented)
            {
                flyout.IsPresented = false;
            }
            else if (modals != null && modals.Count > 0)
            {
                if (!modals[modals.Count - 1].SendBackButtonPressed())
                    _ = app.MainPage.Navigation.PopModalAsync();
            }
            else if (app?.MainPage == null || !app.MainPage.SendBackButtonPressed())
            {
                Show("back: nothing to go back to");
            }
        });

        /// <summary>
        /// Opens the side menu; the screen then shows it.
        /// </summary>
        public string Menu() => Do(() =>
        {
            if (!(Application.Current?.MainPage is FlyoutPage flyout))
                throw new ArgumentException("This screen has no side menu.");
            flyout.IsPresented = true;
        });

        public string Gps(double lat, double lon) => Do(() => Geolocation.SetPosition(lat, lon));

        /// <summary>
        /// Points the camera at a picture file: the next photo the app takes is that file.
        /// </summary>
        public string Photo(string file) => Do(() =>
        {
            if (!File.Exists(file))
                throw new ArgumentException("No picture file " + file + ".");
            CrossMedia.NextPhotoFile = Path.GetFullPath(file);
        });

        public string Offline() => Do(() => Connectivity.SetNetworkAccess(NetworkAccess.None));

        public string Online() => Do(() => Connectivity.SetNetworkAccess(NetworkAccess.Internet));

        /// <summary>
        /// The number of the first usable element whose line contains text.
        /// </summary>
        public int Find(string text)
        {
            var screen = Render(false);
            int index = _usables.FindIndex(u => u.Line.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            if (index < 0)
                throw new InvalidOperationException("Nothing usable shows \"" + text + "\" on the screen:\n" + screen);
            return index + 1;
        }

        /// <summary>
        /// The screen once it contains text.
        /// </summary>
        public string WaitFor(string text, int timeoutMs = 15000)
        {
            var clock = Stopwatch.StartNew();
            while (true)
            {
                var screen = Render(false);
                if (screen.Contains(text))
                    return Render(true);
                if (clock.ElapsedMilliseconds > timeoutMs)
                    throw new TimeoutException("\"" + text + "\" did not show within " + timeoutMs + " ms:\n" + screen);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Runs one command line (the commands Program reads from stdin).
        /// </summary>
        public string Run(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string rest = line.Trim().Length > parts[0].Length ? line.Trim().Substring(parts[0].Length).Trim() : "";
            int N() => int.Parse(parts[1], CultureInfo.InvariantCulture);
            string Arg() => parts.Length > 2 ? parts[2] : throw new ArgumentException(parts[0] + " needs a number and a value.");
            switch (parts[0].ToLowerInvariant())
            {
                case "tap": return Tap(N());
                case "type": return Type(N(), parts.Length > 2 ? parts[2] : "");
                case "pick": return Pick(N(), Arg());
                case "date": return Date(N(), Arg());
                case "toggle": return Toggle(N());
                case "answer": return Answer(rest);
                case "back": return Back();
                case "menu": return Menu();
                case "gps": return Gps(double.Parse(parts[1], CultureInfo.InvariantCulture), double.Parse(Arg(), CultureInfo.InvariantCulture));
                case "photo": return Photo(rest);
                case "offline": return Offline();
                case "online": return Online();
                case "screen": return Screen();
                default: throw new ArgumentException("Commands: tap N, type N TEXT, pick N ITEM, date N dd-MM-yyyy, toggle N, answer TEXT, back, menu, gps LAT LON, photo FILE, offline, online, screen, quit.");
            }
        }

        /// <summary>
        /// Closes the app (Disappearing, Sleep) and turns the phone off.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Settle();
                _ui.Invoke(() =>
                {
                    _pages.HideAll();
                    Application.Current?.SendSleep();
                    Application.ClearCurrent();
                });
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("phone: closing the app failed: " + e);
            }
            UserDialogs.ToastShown -= OnToast;
            UserDialogs.LoadingShown -= OnLoading;
            UserDialogs.LoadingHidden -= OnLoadingHidden;
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            _ui.Dispose();
            lock (StartLock)
                _running = null;
        }

        /// <summary>
        /// Runs a command on the UI thread for the element numbered n on the last screen shown.
        /// </summary>
        private string Act(int n, string command, Action<Element, Usable> action)
        {
            return Do(() =>
            {
                if (n < 1 || n > _usables.Count)
                    throw new ArgumentException("There is no [" + n + "] to " + command + ".");
                if (!((VisualElement)_usables[n - 1].Element).IsEnabled)
                    throw new ArgumentException("[" + n + "] is disabled.");
                action(_usables[n - 1].Element, _usables[n - 1]);
            });
        }

        /// <summary>
        /// Runs a command on the UI thread, waits until the app settles and returns the screen.
        /// A wrong command throws with the screen; what the app throws shows on the screen.
        /// </summary>
        private string Do(Action command)
        {
            try
            {
                _ui.Invoke(() =>
                {
                    try
                    {
                        command();
                    }
                    catch (ArgumentException)
                    {
                        throw;
                    }
                    catch (Exception e)
                    {
                        OnCrash(e);
                    }
                });
            }
            catch (ArgumentException e)
            {
                throw new InvalidOperationException(e.Message + "\n" + Render(false), e);
            }
            Settle();
            return Render(true);
        }

        /// <summary>
        /// Waits until nothing is queued or running on the UI thread, no loading indicator is
        /// open (unless an alert waits for the user), no HTTP request is in flight, and that has
        /// lasted the quiet period; gives up after MaxSettle.
        /// </summary>
        private void Settle()
        {
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed < MaxSettle)
            {
                bool waitingForUser = FirstDialog() != null;
                if (_ui.IsIdle && AppActivity.HttpInFlight == 0 && (waitingForUser || UserDialogs.OpenLoadingCount == 0) && AppActivity.SinceLast >= Quiet)
                    return;
                Thread.Sleep(10);
            }
        }

        private string Render(bool drain)
        {
            return _ui.Invoke(() =>
            {
                var reader = new ScreenReader();
                var top = PageWatcher.TopPage();
                var text = new StringBuilder("== " + top?.Title + " ==\n");
                if (top != null)
                    reader.Read(top);
                _usables = reader.Usables;
                foreach (var line in reader.Lines)
                    text.Append(line).Append('\n');
                lock (_dialogs)
                {
                    foreach (var dialog in _dialogs)
                    {
                        if (dialog is AlertArguments alert)
                            text.Append("-- alert: " + alert.Title + ": " + alert.Message + " [" + alert.Accept + "]" + (alert.Cancel != null ? " [" + alert.Cancel + "]" : "") + "\n");
                        else if (dialog is ActionSheetArguments sheet)
                            text.Append("-- choose: " + sheet.Title + string.Concat((sheet.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(b => b != null).Select(b => " [" + b + "]")) + "\n");
                    }
                }
                lock (_events)
                {
                    foreach (var e in _events)
                        text.Append("-- " + e + "\n");
                    if (drain)
                        _events.Clear();
                }
                return text.ToString();
            });
        }

        private static bool Same(string a, string b) => b != null && string.Equals(a.Trim(), b, StringComparison.OrdinalIgnoreCase);

        private void Show(string line)
        {
            lock (_events)
                _events.Add(line);
            AppActivity.Touch();
        }

        private object FirstDialog()
        {
            lock (_dialogs)
                return _dialogs.FirstOrDefault();
        }

        private void OnDialog(object dialog)
        {
            lock (_dialogs)
                _dialogs.Add(dialog);
            AppActivity.Touch();
        }

        private void OnToast(string text) => Show("toast: " + text);

        private void OnLoading(string title) => Show("loading: " + title);

        private void OnLoadingHidden(string title) => AppActivity.Touch();

        private void OnCrash(Exception e)
        {
            Console.Error.WriteLine("phone: the app threw: " + e);
            Show("app error: " + e.GetType().Name + ": " + e.Message);
        }
    }
}
