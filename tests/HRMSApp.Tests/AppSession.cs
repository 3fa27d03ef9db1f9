using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Phone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HRMSApp.Tests
{
    /// <summary>
    /// One test's world: a fresh HR server stand-in on a free local port, and the app started on
    /// the phone stand-in with an empty data folder. The app finds the server through HRMS_SERVER.
    /// </summary>
    public sealed class AppSession : IDisposable
    {
        public const string Company = "ACME";

        private readonly IDisposable _server;
        private readonly string _dataFolder;

        public Handset Phone { get; private set; }

        public AppSession()
        {
            // The server resolves its dates when it starts and the tests expect DateTime.Today, so
            // a test does not start in the last minute of a day.
            var left = DateTime.Today.AddDays(1) - DateTime.Now;
            if (left < TimeSpan.FromMinutes(1))
                Thread.Sleep(left + TimeSpan.FromSeconds(1));
            int port = FreePort();
            _server = HrServer.Server.Start(port);
            Environment.SetEnvironmentVariable("HRMS_SERVER", "http://127.0.0.1:" + port + "/");
            _dataFolder = Path.Combine(Path.GetTempPath(), "hrms-phone-" + Guid.NewGuid().ToString("N"));
            Phone = Handset.Start(_dataFolder);
            Phone.WaitFor("Forgot password?");
        }

        /// <summary>
        /// Logs in through the login page and waits for the dashboard.
        /// </summary>
        public string Login(string userName, string password)
        {
            EnterLogin(Company, userName, password);
            return Phone.WaitFor("== DASHBOARD");
        }

        public string EnterLogin(string clientId, string userName, string password)
        {
            Phone.Type(Phone.Find("entry Client ID"), clientId);
            Phone.Type(Phone.Find("entry User ID"), userName);
            Phone.Type(Phone.Find("entry Password"), password);
            return Phone.Tap(Phone.Find("button Login"));
        }

        /// <summary>
        /// Closes the app and starts it again on the same phone, with its saved preferences.
        /// </summary>
        public string Restart()
        {
            Phone.Dispose();
            Phone = Handset.Start(_dataFolder);
            return Phone.Screen();
        }

        /// <summary>
        /// Logs out through the side menu and logs in as another user.
        /// </summary>
        public string Relogin(string userName, string password)
        {
            Phone.Menu();
            Phone.Tap(Phone.Find("tap LOGOUT"));
            Phone.WaitFor("Forgot password?");
            return Login(userName, password);
        }

        /// <summary>
        /// Opens the holidays from the side menu and goes back: the screen shown before appears
        /// again.
        /// </summary>
        public string AwayAndBack()
        {
            Phone.Menu();
            Phone.Tap(Phone.Find("tap HOLIDAY"));
            return Phone.Back();
        }

        /// <summary>
        /// Makes the server refuse the app's calls (as after a server fault) until the returned
        /// action puts the saved token back.
        /// </summary>
        public static Action RefuseCalls()
        {
            var token = HRMSApp.Assets.Helpers.Settings.ServiceToken;
            HRMSApp.Assets.Helpers.Settings.ServiceToken = "expired";
            return () => HRMSApp.Assets.Helpers.Settings.ServiceToken = token;
        }

        /// <summary>
        /// A local port that nothing listens on now.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Today plus offset days, as the phone's date pickers take it and the lists show it.
        /// </summary>
        public static string Day(int offset) => DateTime.Today.AddDays(offset).ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);

        public static string[] Lines(string screen) => screen.Replace("\r", "").Split('\n');

        /// <summary>
        /// The line after the last line equal to label: a label's value on the screen, or null.
        /// </summary>
        public static string After(string screen, string label)
        {
            var lines = Lines(screen);
            int i = Array.LastIndexOf(lines, label);
            return i >= 0 && i + 1 < lines.Length ? lines[i + 1] : null;
        }

        public void Dispose()
        {
            Phone.Dispose();
            _server.Dispose();
            try { Directory.Delete(_dataFolder, true); } catch (IOException) { }
        }
    }
}
