using System;
using Phone;
using Xunit;

namespace HRMSApp.Tests
{
    /// <summary>
    /// Start, log in, forgot password and log out, through the phone stand-in.
    /// A "-- loading:" line marks a server call: the app shows the indicator around every request.
    /// </summary>
    public class LoginTests
    {
        [Fact]
        public void LoginOpensTheDashboard()
        {
            using (var session = new AppSession())
            {
                var screen = session.Login("rverma", "Rahul@123");
                Assert.Contains("Rahul Verma", screen);
                Assert.Contains("tap MY PROFILE", screen);
                Assert.Contains("tap REGISTER LOCATION", screen);
            }
        }

        /// <summary>
        /// Each failing step shows its own message: the company lookup, the login itself, and a
        /// server that does not answer at all. The page stays and no session is saved, so a
        /// restart shows the login page again.
        /// </summary>
        [Theory]
        [InlineData("ACME", "Rahul@123x", false, "Invalid User ID or Password")]
        [InlineData("NOPE", "Rahul@123", false, "Invalid Client ID")]
        [InlineData("ACME", "Rahul@123", true, "Something went wrong!!!")]
        public void FailedLoginShowsTheMessageAndStays(string clientId, string password, bool serverDown, string message)
        {
            using (var session = new AppSession())
            {
                var server = Environment.GetEnvironmentVariable("HRMS_SERVER");
                if (serverDown)
                    Environment.SetEnvironmentVariable("HRMS_SERVER", "http://127.0.0.1:" + AppSession.FreePort() + "/");
                var screen = session.EnterLogin(clientId, "rverma", password);
                Environment.SetEnvironmentVariable("HRMS_SERVER", server);
                Assert.Contains("-- toast: " + message, screen);
                Assert.Contains("== LOGIN", screen);
                Assert.Contains("entry User ID: rverma", screen);

                session.Restart();
                Assert.Contains("== LOGIN", session.Phone.WaitFor("Forgot password?"));
            }
        }

        /// <summary>
        /// All three fields are checked at once; an empty one shows its message and nothing is
        /// sent. A later check clears the messages of fields filled since.
        /// </summary>
        [Fact]
        public void EmptyFieldsShowTheirMessagesAndSendNothing()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                var screen = phone.Tap(phone.Find("button Login"));
                Assert.Contains("Please Enter Client ID", screen);
                Assert.Contains("Please Enter User ID", screen);
                Assert.Contains("Please Enter Password", screen);
                Assert.DoesNotContain("-- loading:", screen);

                screen = session.EnterLogin("ACME", "rverma", "");
                Assert.DoesNotContain("Please Enter Client ID", screen);
                Assert.DoesNotContain("Please Enter User ID", screen);
                Assert.Contains("Please Enter Password", screen);
                Assert.DoesNotContain("-- loading:", screen);
                Assert.DoesNotContain("-- toast:", screen);
                Assert.Contains("== LOGIN", screen);
            }
        }

        [Fact]
        public void ForgotPasswordShowsTheServersAnswer()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                phone.Tap(phone.Find("Forgot password?"));
                var screen = SendForgot(phone, "ACME", "rverma", "17-05-1990");
                Assert.Contains("-- toast: Password sent to r***@acme.com", screen);
                Assert.Contains("== FORGOT PASSWORD", screen);
            }
        }

        /// <summary>
        /// Empty fields stop the request, a wrong date of birth gets the server's refusal, and the
        /// back arrow returns to the login page.
        /// </summary>
        [Fact]
        public void ForgotPasswordChecksItsFieldsAndGoesBack()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                var screen = phone.Tap(phone.Find("Forgot password?"));
                screen = phone.Tap(phone.Find("button Submit"));
                Assert.Contains("Please Enter Company ID", screen);
                Assert.Contains("Please Enter User ID", screen);
                Assert.DoesNotContain("-- loading:", screen);

                screen = SendForgot(phone, "ACME", "rverma", "18-05-1990");
                Assert.Contains("-- toast: Details do not match our records", screen);
                Assert.DoesNotContain("Please Enter", screen);

                screen = phone.Tap(phone.Find("tap backarrow"));
                Assert.Contains("== LOGIN", screen);
                Assert.Contains("Forgot password?", screen);
            }
        }

        /// <summary>
        /// Logout forgets the session: a restart shows the login page, and another user can log in
        /// and gets their own dashboard.
        /// </summary>
        [Fact]
        public void LogoutShowsTheLoginPageAndForgetsTheSession()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("rverma", "Rahul@123");
                phone.Menu();
                var screen = phone.Tap(phone.Find("tap LOGOUT"));
                Assert.Contains("== LOGIN", screen);
                Assert.Contains("entry Client ID: \n", screen.Replace("\r", ""));

                session.Restart();
                screen = session.Phone.WaitFor("Forgot password?");
                Assert.Contains("== LOGIN", screen);

                screen = session.Login("pnair", "Priya@123");
                Assert.Contains("Priya Nair", screen);
            }
        }

        /// <summary>
        /// A saved session opens the dashboard without the login page: the user comes back from
        /// the saved details (menu by rights) and the saved token and server answer the profile.
        /// </summary>
        [Fact]
        public void RestartWithASavedSessionOpensTheDashboard()
        {
            using (var session = new AppSession())
            {
                session.Login("rverma", "Rahul@123");
                session.Restart();
                var screen = session.Phone.WaitFor("Rahul Verma");
                Assert.Contains("== DASHBOARD", screen);
                Assert.Contains("tap PUNCH ATTENDANCE", screen);
                Assert.Contains("tap MISSED PUNCH APLLICATION", session.Phone.Menu());
            }
        }

        private static string SendForgot(Handset phone, string clientId, string user, string dateOfBirth)
        {
            phone.Type(phone.Find("entry Company ID"), clientId);
            phone.Type(phone.Find("entry User ID"), user);
            phone.Date(phone.Find("date "), dateOfBirth);
            return phone.Tap(phone.Find("button Submit"));
        }
    }
}
