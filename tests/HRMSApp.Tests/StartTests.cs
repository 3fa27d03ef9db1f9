/*
 * Checks that the first screen of a new app session shows the login heading, three entry fields,
 * the login button and the forgot-password link.
 */
using Xunit;

namespace HRMSApp.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheLoginPage()
        {
            // The using block disposes the session even when an assertion fails.
            using (var session = new AppSession())
            {
                var screen = session.Phone.Screen();
                Assert.Contains("== LOGIN", screen);
                Assert.Contains("entry Client ID", screen);
                Assert.Contains("entry User ID", screen);
                Assert.Contains("entry Password", screen);
                Assert.Contains("button Login", screen);
                Assert.Contains("Forgot password?", screen);
            }
        }
    }
}
