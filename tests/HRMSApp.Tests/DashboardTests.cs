/*
 * Drives the logged-in app through its dashboard tiles, its side menu and the list and document
 * screens they open. Each test works on a fresh AppSession, so server data and saved preferences
 * start clean. Screens come back from the Handset as text: titles as "== X ==", tappable lines as
 * "[n] tap label", list rows starting with "- " and opened files as "-- opened: url". The private
 * helpers read those lines. Item and Tiles parse the bracketed index and the label, and Open goes
 * back to the dashboard before using the menu, so every item opens from the same place.
 */
using System;
using System.Linq;
using Xunit;
using static HRMSApp.Tests.AppSession;

namespace HRMSApp.Tests
{
    /// <summary>
    /// The dashboard tiles, the side menu and the information screens they open: my profile,
    /// birthdays, holidays, announcements, news, guidelines and newsletters.
    /// </summary>
    public class DashboardTests
    {
        /// <summary>
        /// Tile labels in the order the dashboard lists them for a user with every right,
        /// index-matched with TileScreens.
        /// </summary>
        private static readonly string[] AllTiles = { "MY PROFILE", "HOLIDAY's", "PAYSLIP", "PUNCH ATTENDANCE", "PHOTO ATTENDANCE", "LEAVE APPLICATION", "MISSED PUNCH APPLICATION", "DAILY ATTENDANCE", "REGISTER LOCATION" };
        /// <summary>
        /// The title each tile's screen shows, at the same index as its tile. "HOLIDAY's" opens
        /// "Holiday" and "PAYSLIP" opens "PAY SLIP", so the two arrays differ.
        /// </summary>
        private static readonly string[] TileScreens = { "MY PROFILE", "Holiday", "PAY SLIP", "PUNCH ATTENDANCE", "PHOTO ATTENDANCE", "LEAVE APPLICATION", "MISS PUNCH APPLICATION", "Daily Attendance", "REGISTER LOCATION" };

        [Fact]
        public void TilesFollowTheUsersRightsAndOpenTheirScreens()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                var screen = session.Login("rverma", "Rahul@123");
                // Assert.Equal on arrays compares element by element, so the tiles must also come
                // in this order.
                Assert.Equal(AllTiles, Tiles(screen));
                for (int i = 0; i < AllTiles.Length; i++)
                {
                    // Tap returns the screen after the tap. Going back after each one means every
                    // tile is tapped from the dashboard.
                    Assert.Contains("== " + TileScreens[i] + " ==", phone.Tap(phone.Find("tap " + AllTiles[i])));
                    Assert.Contains("== DASHBOARD ==", phone.Back());
                }

                // After logout the next user gets tiles and menu items by their own rights.
                screen = session.Relogin("pnair", "Priya@123");
                // This user lacks the application and punch rights: only four tiles remain, in the
                // same relative order as for the first user.
                Assert.Equal(new[] { "MY PROFILE", "HOLIDAY's", "PAYSLIP", "DAILY ATTENDANCE" }, Tiles(screen));
                screen = phone.Menu();
                Assert.DoesNotContain("LEAVE APPLICATION", screen);
                Assert.DoesNotContain("MISSED PUNCH", screen);
                Assert.Contains("tap DAILY ATTENDANCE", screen);
            }
        }

        [Fact]
        public void EachMenuItemReachesItsScreen()
        {
            // Pairs of a menu label and the title its screen shows. Labels are kept exactly as the
            // menu spells them, because Item matches the end of the menu line.
            var items = new[]
            {
                ("MY PROFILE", "MY PROFILE"), ("BIRTHDAY", "Birthday"), ("HOLIDAY", "Holiday"), ("GUIDELINES", "Guide Lines"),
                ("ANNOUNCEMENT", "Announcements"), ("NEWS", "News"), ("NEWSLETTER", "News Letter"), ("PAYSLIP", "PAY SLIP"),
                ("LEAVE APPLICATION", "LEAVE APPLICATION"), ("MISSED PUNCH APLLICATION", "MISS PUNCH APPLICATION"), ("DAILY ATTENDANCE", "Daily Attendance")
            };
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("rverma", "Rahul@123");
                foreach (var (item, title) in items)
                {
                    var menu = phone.Menu();
                    Assert.Contains("tap " + item, menu);
                    // Item is used instead of a text search so that "NEWS" takes the line ending
                    // in "tap NEWS" and not the NEWSLETTER line.
                    Assert.Contains("== " + title + " ==", phone.Tap(Item(menu, item)));
                    Assert.Contains("== DASHBOARD ==", phone.Back());
                }
            }
        }

        [Fact]
        public void MyProfileTabsSwitchTheSectionAndADocumentOpensItsFile()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("rverma", "Rahul@123");
                // A refused profile is told, and the page loads when it appears again.
                var restore = RefuseCalls();
                // RefuseCalls has set the saved token to one the server turns down, so loading the
                // profile ends in the expired-login toast.
                Assert.Contains("-- toast: Login expired", phone.Tap(phone.Find("tap MY PROFILE")));
                restore();
                // With the token back, the profile loads again when it reappears after
                // AwayAndBack. Department and Designation come from the server's data.
                var screen = session.AwayAndBack();
                Assert.Equal("Information Technology", After(screen, "Department"));
                Assert.Equal("Senior Software Engineer", After(screen, "Designation"));

                screen = phone.Tap(phone.Find("tap PERSONAL DETAILS"));
                Assert.Equal("Flat 12, Gokul Dham, Marol Maroshi Road, Mumbai 400059", After(screen, "Present Address"));
                // The personal section replaces the first one, so the Emp-code field is no longer
                // listed.
                Assert.DoesNotContain("Emp-code", screen);

                phone.Tap(phone.Find("tap DOCUMENT ATTACHMENT"));
                screen = phone.Tap(phone.Find("tap Degree Certificate"));
                // \d+ matches any port, since the server runs on a free port chosen at run time.
                Assert.Matches(@"-- opened: http://127\.0\.0\.1:\d+/files/rverma-degree-certificate\.pdf", screen);
            }
        }

        [Fact]
        public void ListsShowTheDataFilesItems()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("rverma", "Rahul@123");

                // The server lists birthdays by employee; the app puts the nearest first.
                var screen = Open(phone, "BIRTHDAY");
                // Compares the positions of the two rows on the screen. The screen text is passed
                // as the failure message.
                Assert.True(screen.IndexOf("- Karan Mehta |") < screen.IndexOf("- Priya Nair |"), screen);
                Assert.Contains("- Priya Nair |", screen);

                int year = DateTime.Today.Year;
                screen = Open(phone, "HOLIDAY");
                // Holidays are dated in the current year and shown as dd-MM-yyyy, with their list
                // number first.
                Assert.Contains("- 1 | 01-01-" + year + " | New Year's Day", screen);
                Assert.Contains("| 25-12-" + year + " | Christmas", screen);

                screen = Open(phone, "ANNOUNCEMENT");
                // The server dates the announcement yesterday and the news item two days back.
                // These lists show dates as dd/MM/yyyy, unlike the holidays.
                Assert.Contains("- Quarterly town hall | " + DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy") + " | All employees", screen);

                screen = Open(phone, "NEWS");
                Assert.Contains("- Acme wins export award | " + DateTime.Today.AddDays(-2).ToString("dd/MM/yyyy") + " | Acme Industries", screen);
            }
        }

        [Fact]
        public void GuidelinesAndNewslettersOpenTheTappedFile()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("pnair", "Priya@123");

                var screen = Open(phone, "GUIDELINES");
                Assert.Contains("tap 1 | Leave policy", screen);
                // Rows are found by their title text, and tapping one opens that file's URL on the
                // test server.
                screen = phone.Tap(phone.Find("Code of conduct"));
                Assert.Matches(@"-- opened: http://127\.0\.0\.1:\d+/files/code-of-conduct\.pdf", screen);

                screen = Open(phone, "NEWSLETTER");
                Assert.Contains("tap 1 | Acme Times: Autumn edition", screen);
                screen = phone.Tap(phone.Find("Winter edition"));
                Assert.Matches(@"-- opened: http://127\.0\.0\.1:\d+/files/acme-times-winter\.pdf", screen);
            }
        }

        [Fact]
        public void ListsShowNoDataFoundWhenTheServerAnswersNothing()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("rverma", "Rahul@123");
                // A token the server no longer accepts: every list call is refused without data.
                RefuseCalls();
                foreach (var item in new[] { "BIRTHDAY", "HOLIDAY", "GUIDELINES", "ANNOUNCEMENT", "NEWS", "NEWSLETTER" })
                {
                    var screen = Open(phone, item);
                    Assert.Contains("No Data Found", screen);
                    // List rows start with "- " and tappable rows with "tap 1 |", so neither may
                    // appear beside the message.
                    Assert.DoesNotContain("\n- ", screen);
                    Assert.DoesNotContain("tap 1 |", screen);
                }
            }
        }

        [Fact]
        public void TheDashboardKeepsTheApproverForNewApplications()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("rverma", "Rahul@123");
                // The approver shown on a new form comes from the dashboard loaded at login.
                Assert.Equal("Anita Sharma", After(NewLeaveApplication(phone), "Approver"));

                // Anita has no approver: her dashboard replaces the one kept for Rahul.
                session.Relogin("asharma", "Anita@123");
                Assert.DoesNotContain("Anita Sharma", NewLeaveApplication(phone));
            }
        }

        /// <summary>
        /// Goes from the dashboard to the leave tile, then its MY APPLICATION tab, then the New
        /// Application button. WaitFor holds until the form's title shows.
        /// </summary>
        private static string NewLeaveApplication(Phone.Handset phone)
        {
            phone.Tap(phone.Find("tap LEAVE APPLICATION"));
            phone.Tap(phone.Find("tap MY APPLICATION"));
            phone.Tap(phone.Find("button New Application"));
            return phone.WaitFor("== NEW APPLICATION ==");
        }

        /// <summary>
        /// Opens a side-menu item and returns its screen, going back to the dashboard first so
        /// that the pages do not pile up.
        /// </summary>
        private static string Open(Phone.Handset phone, string item)
        {
            // One Back is enough, because every screen this class opens from the menu sits one
            // page above the dashboard.
            if (!phone.Screen().Contains("== DASHBOARD =="))
                phone.Back();
            return phone.Tap(Item(phone.Menu(), item));
        }

        /// <summary>
        /// Reads the index of the menu line ending in "] tap " + item, which is the form
        /// Handset.Tap takes. For "[12] tap NEWS", ']' is at position 3, so Substring(1, 2) gives
        /// "12". First throws if no line matches.
        /// </summary>
        private static int Item(string menu, string item)
        {
            var line = Lines(menu).First(l => l.EndsWith("] tap " + item));
            return int.Parse(line.Substring(1, line.IndexOf(']') - 1));
        }

        /// <summary>
        /// Collects the labels of all "[n] tap label" lines, taking the text after "] tap " (6
        /// characters). On the dashboard screen these are the tiles, in screen order.
        /// </summary>
        private static string[] Tiles(string screen)
        {
            return Lines(screen).Where(l => l.StartsWith("[") && l.Contains("] tap ")).Select(l => l.Substring(l.IndexOf("] tap ") + 6)).ToArray();
        }
    }
}
