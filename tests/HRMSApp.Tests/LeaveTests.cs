/*
 * Walks leave applications through the phone from start to finish. An applicant fills in the new
 * application form, an approver accepts or rejects what arrives, and both check the result under
 * the status filters of their lists. Relogin switches users on the same phone within one session,
 * so the other user checks a change against the same server data. Dates are built from today: Day
 * gives the dd-MM-yyyy form that pickers and list rows use, and Shown gives the dd/MM/yyyy form of
 * the detail screen. FailedAcceptStaysOnTheDetail also posts to the server directly, outside the
 * app.
 */
using System;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Phone;
using Xunit;
using static HRMSApp.Tests.AppSession;

namespace HRMSApp.Tests
{
    /// <summary>
    /// Leave applications through the phone: Rahul (rverma) applies, Anita (asharma) approves;
    /// seeded 1006 is Rahul's Privilege Leave applied yesterday for today+10..+11, Submitted.
    /// </summary>
    public class LeaveTests
    {
        /// <summary>
        /// Formats a date as the detail screens show it, dd/MM/yyyy. Day gives the dd-MM-yyyy form
        /// of pickers and list rows, so today+4 differs only in the separator between the two.
        /// </summary>
        private static string Shown(int offset) => DateTime.Today.AddDays(offset).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

        /// <summary>
        /// Logs in, taps the leave tile and returns the leave screen. For the approver, this first
        /// list holds the applications received.
        /// </summary>
        private static string OpenLeaves(AppSession session, string user, string password)
        {
            session.Login(user, password);
            return session.Phone.Tap(session.Phone.Find("LEAVE APPLICATION"));
        }

        /// <summary>
        /// Switches to the user's own tab and filters it by status. The returned screen is the
        /// filtered list.
        /// </summary>
        private static string MyApplications(Handset phone, string status)
        {
            phone.Tap(phone.Find("MY APPLICATION"));
            return phone.Pick(phone.Find("picker Status"), status);
        }

        /// <summary>
        /// Rahul's new application form, from his own list.
        /// </summary>
        private static string NewApplication(AppSession session)
        {
            OpenLeaves(session, "rverma", "Rahul@123");
            MyApplications(session.Phone, "Submitted");
            return session.Phone.Tap(session.Phone.Find("button New Application"));
        }

        [Fact]
        public void AppliedHalfDaysAreAcceptedAndApprovedForBoth()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                var screen = NewApplication(session);
                // In the balance box, Sick Leave has its own label line with the value under it.
                // Casual Leave appears only in a line ending in "}", so After finds no label line
                // for it.
                Assert.Contains("Available Balance", screen);
                Assert.NotNull(After(screen, "Sick Leave"));
                Assert.Contains("Casual Leave}", screen);
                Assert.Null(After(screen, "Casual Leave"));

                // The first date control is the From date. The To date sits right after the
                // "picker From:" control, hence Find plus one.
                phone.Date(phone.Find("date "), Day(4));
                phone.Date(phone.Find("picker From:") + 1, Day(5));
                phone.Pick(phone.Find("picker To:"), "To First Half");
                phone.Type(phone.Find("editor Remarks"), "Fever");
                screen = phone.Tap(phone.Find("button Submit"));
                Assert.Contains("-- toast: Leave application successfully submitted", screen);
                // Rows read "- applied date | type | days". Applied today, from the first half of
                // +4 to the first half of +5, gives 1.5.
                Assert.Contains("- " + Day(0) + " | Sick Leave | 1.5", MyApplications(phone, "Submitted"));

                session.Relogin("asharma", "Anita@123");
                phone.Tap(phone.Find("LEAVE APPLICATION"));
                // The approver opens the row from the received list by its ViewRequest line.
                screen = phone.Tap(phone.Find("ViewRequest @ " + Day(0) + " | Sick Leave | 1.5"));
                Assert.Equal("Rahul Verma", After(screen, "Employee Name"));
                Assert.Equal(Shown(4), After(screen, "From"));
                // The half chosen for each date is the line under that date.
                Assert.Equal("From First Half", After(screen, Shown(4)));
                Assert.Equal("To First Half", After(screen, Shown(5)));
                Assert.Equal("Fever", After(screen, "Remarks"));
                screen = phone.Tap(phone.Find("button Accept"));
                Assert.Contains("-- toast: Leave application accepted", screen);
                // Accepting drops the row from the pending list. It shows again under the Approved
                // filter, where its detail has no Accept button.
                Assert.DoesNotContain("| Sick Leave | 1.5", screen);
                screen = phone.Pick(phone.Find("picker Status"), "Approved");
                Assert.Contains("- " + Day(0) + " | Sick Leave | 1.5", screen);
                screen = phone.Tap(phone.Find("ViewRequest @ " + Day(0) + " | Sick Leave | 1.5"));
                Assert.DoesNotContain("button Accept", screen);

                session.Relogin("rverma", "Rahul@123");
                phone.Tap(phone.Find("LEAVE APPLICATION"));
                // The applicant sees the same row under Approved.
                Assert.Contains("- " + Day(0) + " | Sick Leave | 1.5", MyApplications(phone, "Approved"));
            }
        }

        [Fact]
        public void ApproverRejectsAReceivedApplication()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                OpenLeaves(session, "asharma", "Anita@123");
                // Seeded 1006 was applied yesterday and counts two days.
                phone.Tap(phone.Find("ViewRequest @ " + Day(-1) + " | Privilege Leave | 2"));
                var screen = phone.Tap(phone.Find("button Reject"));
                Assert.Contains("-- toast: Leave application rejected", screen);
                Assert.DoesNotContain("| Privilege Leave | 2", screen);
                Assert.Contains("- " + Day(-1) + " | Privilege Leave | 2", phone.Pick(phone.Find("picker Status"), "Rejected"));

                session.Relogin("rverma", "Rahul@123");
                phone.Tap(phone.Find("LEAVE APPLICATION"));
                Assert.Contains("- " + Day(-1) + " | Privilege Leave | 2", MyApplications(phone, "Rejected"));
            }
        }

        [Fact]
        public void ApplicantCancelsASubmittedApplicationAfterYes()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                OpenLeaves(session, "rverma", "Rahul@123");
                var row = "- " + Day(-1) + " | Privilege Leave | 2";
                MyApplications(phone, "Submitted");
                var screen = phone.Tap(phone.Find("CancelRequest @ " + Day(-1)));
                // Cancelling asks first. Answering No closes the alert and leaves the row listed.
                Assert.Contains("-- alert: Confirmation!: Are you sure to delete this leave application? [Yes] [No]", screen);
                Assert.Contains(row, phone.Answer("No"));
                // Approved rows offer no cancel, and the applicant's own detail offers no Accept.
                Assert.DoesNotContain("CancelRequest", phone.Pick(phone.Find("picker Status"), "Approved"));
                phone.Pick(phone.Find("picker Status"), "Submitted");
                Assert.DoesNotContain("button Accept", phone.Tap(phone.Find("ViewRequest @ " + Day(-1))));
                phone.Back();

                phone.Tap(phone.Find("CancelRequest @ " + Day(-1)));
                // Answering Yes moves the row from Submitted to Cancelled.
                screen = phone.Answer("Yes");
                Assert.DoesNotContain(row, screen);
                Assert.Contains(row, phone.Pick(phone.Find("picker Status"), "Cancelled"));
            }
        }

        [Fact]
        public void ShortLeaveSendsItsTimes()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                NewApplication(session);
                // Short Leave removes the half-day pickers and asks for a start hour and minute
                // instead.
                var screen = phone.Pick(phone.Find("picker Leave Type"), "Short Leave");
                Assert.DoesNotContain("picker From:", screen);
                phone.Date(phone.Find("date "), Day(4));
                phone.Pick(phone.Find("picker Hour"), "14");
                screen = phone.Pick(phone.Find("picker Min"), "35");
                // Time To is two hours after the start: hour 14 gives 16, and the minute 35
                // carries over, so the detail reads 14:35 to 16:35.
                Assert.Equal("16", After(screen, "Time To"));
                phone.Type(phone.Find("editor Remarks"), "Bank work");
                Assert.Contains("-- toast: Leave application successfully submitted", phone.Tap(phone.Find("button Submit")));

                // A short leave counts 0 days in its row.
                screen = phone.Tap(phone.Find("ViewRequest @ " + Day(0) + " | Short Leave | 0"));
                Assert.Equal(Shown(4), After(screen, "Leave Date"));
                Assert.Equal("14:35", After(screen, "Time From"));
                Assert.Equal("16:35", After(screen, "Time To"));
                Assert.DoesNotContain("From First Half", screen);
            }
        }

        [Fact]
        public void EmptyRemarksZeroDaysAndRefusalsSendNothing()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                NewApplication(session);
                phone.Date(phone.Find("date "), Day(4));
                // Without remarks, Submit stops with a message and the form stays open.
                var screen = phone.Tap(phone.Find("button Submit"));
                Assert.Contains("Please Enter Remarks", screen);
                Assert.Contains("== NEW APPLICATION ==", screen);

                phone.Type(phone.Find("editor Remarks"), "Half day");
                phone.Pick(phone.Find("picker From:"), "From Second Half");
                screen = phone.Pick(phone.Find("picker To:"), "To First Half");
                // Same day from the second half to the first half gives a count of 0. Submit
                // refuses this with an alert, and its OK returns to the form.
                Assert.Equal("0", After(screen, "Days"));
                screen = phone.Tap(phone.Find("button Submit"));
                Assert.Contains("== ALERT ==", screen);
                Assert.Contains("Select valid date", screen);
                Assert.Contains("== NEW APPLICATION ==", phone.Tap(phone.Find("button OK")));

                // Dates overlapping seeded 1006: the server's refusal is shown in the popup.
                phone.Date(phone.Find("date "), Day(10));
                // Today+10, first half, falls inside 1006's today+10..+11.
                phone.Pick(phone.Find("picker From:"), "From First Half");
                screen = phone.Tap(phone.Find("button Submit"));
                Assert.Contains("Leave already applied for these dates", screen);
                Assert.Contains("== NEW APPLICATION ==", phone.Tap(phone.Find("button OK")));

                // Cancel leaves the form for the leave screen, with nothing applied today.
                screen = phone.Tap(phone.Find("button Cancel"));
                Assert.Contains("== LEAVE APPLICATION ==", screen);
                Assert.DoesNotContain("- " + Day(0), screen);
            }
        }

        [Fact]
        public void HalfDayRulesCountTheDays()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                NewApplication(session);
                phone.Date(phone.Find("date "), Day(4));
                // Each case holds the days between the From and To dates, the two halves and the
                // expected Days. For 2 apart, +4..+6 is three full days. Starting at a second half
                // or ending at a first half each takes 0.5 off, so both together give 2.
                var cases = new[]
                {
                    (0, "From First Half", "To Second Half", "1"), (0, "From First Half", "To First Half", "0.5"),
                    (0, "From Second Half", "To Second Half", "0.5"), (2, "From First Half", "To Second Half", "3"),
                    (2, "From First Half", "To First Half", "2.5"), (2, "From Second Half", "To Second Half", "2.5"),
                    (2, "From Second Half", "To First Half", "2")
                };
                foreach (var (apart, from, to, days) in cases)
                {
                    // The To date is set first in each case, then the halves, so the Days line
                    // read after picking the To half reflects all three.
                    phone.Date(phone.Find("picker From:") + 1, Day(4 + apart));
                    phone.Pick(phone.Find("picker From:"), from);
                    var screen = phone.Pick(phone.Find("picker To:"), to);
                    // Assert.True carries a message, so a failing case reports its spacing, its
                    // halves and the Days shown.
                    Assert.True(days == After(screen, "Days"), apart + " days apart, " + from + " " + to + ": " + After(screen, "Days"));
                }
            }
        }

        [Fact]
        public async Task FailedAcceptStaysOnTheDetail()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                OpenLeaves(session, "asharma", "Anita@123");
                phone.Tap(phone.Find("ViewRequest @ " + Day(-1) + " | Privilege Leave | 2"));

                // Rahul cancels it meanwhile, from another phone.
                var body = "{\"CompanyCode\":\"ACME\",\"EmployeeId\":102,\"Flag\":\"2\",\"SrNo\":1006}";
                using (var http = new HttpClient())
                {
                    // HRMS_SERVER, set by AppSession, ends in a slash, so the path is appended
                    // directly.
                    var answer = await http.PostAsync(Environment.GetEnvironmentVariable("HRMS_SERVER") + "api/Leave/AcceptRejectLeaveApplication", new StringContent(body, Encoding.UTF8, "application/json"));
                    // The server must accept this change first, or the later failure would prove
                    // nothing.
                    Assert.Contains("\"Result\":true", await answer.Content.ReadAsStringAsync());
                }

                var screen = phone.Tap(phone.Find("button Accept"));
                // The app's accept now fails: a toast says so, and the detail stays open instead
                // of returning to the list.
                Assert.Contains("-- toast: Something went wrong!!!", screen);
                Assert.Contains("== LEAVE APPLICATION DETAIL ==", screen);
            }
        }
    }
}
