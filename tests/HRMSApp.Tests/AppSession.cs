using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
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
            EnterLogin(userName, password);
            return Phone.WaitFor("== DASHBOARD");
        }

        public string EnterLogin(string userName, string password)
        {
            Phone.Type(Phone.Find("entry Client ID"), Company);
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

        public void Dispose()
        {
            Phone.Dispose();
            _server.Dispose();
            try { Directory.Delete(_dataFolder, true); } catch (IOException) { }
        }
    }
}
