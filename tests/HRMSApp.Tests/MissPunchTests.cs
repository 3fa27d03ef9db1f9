/*
 * Drives the miss punch screens through the Handset by tapping, typing and picking, then checks
 * the screen text each action returns. The private helpers walk from the dashboard to the list or
 * the new form, set the in and out times, and count list rows. Each test logs in through an
 * AppSession, and Relogin switches users, so that one user can file an application and another can
 * decide it. Rows are found by their " | date | in | out" text, with dates from Day relative to
 * today, so a new row and a seeded row never share a day.
 */
using System.Linq;
using Phone;
using Xunit;
using static HRMSApp.Tests.AppSession;

namespace HRMSApp.Tests
{
    /// <summary>
    /// Miss punch applications through the phone: the received / my lists with their status
    /// filter, the detail with approve and reject, and the new application form. Seeded: 2001
    /// Approved (09:30 in), 2002 Rejected, 2003 Submitted for today-6, all Rahul's, approver Anita.
    /// </summary>
    public class MissPunchTests
    {
        /// <summary>
        /// Taps the dashboard tile and waits for the list heading. As the tests below show, the
        /// list opens on the received tab with the status picker set to Submitted.
        /// </summary>
        private static string OpenList(Handset phone)
        {
            phone.Tap(phone.Find("tap MISSED PUNCH APPLICATION"));
            return phone.WaitFor("== MISS PUNCH APPLICATION ==");
        }

        /// <summary>
        /// The New Request button is only on the MY APPLICATION tab, so the form is reached through
        /// that tab and never from the received list.
        /// </summary>
        private static string OpenNewApplication(Handset phone)
        {
            OpenList(phone);
            phone.Tap(phone.Find("tap MY APPLICATION"));
            phone.Tap(phone.Find("button New Request"));
            return phone.WaitFor("== NEW MISS PUNCH APPLICATION ==");
        }

        /// <summary>
        /// Turns on the time-in (first) or time-out (second) switch and picks the time.
        /// </summary>
        private static void SetTime(Handset phone, bool timeOut, string hour, string minute)
        {
            // Each time-in control's time-out twin sits three positions further on in the order
            // Find counts, so adding 3 to the time-in index reaches it: if the first switch is at
            // k, the time-out switch is at k + 3 and its Hour picker follows at k + 4.
            int shift = timeOut ? 3 : 0;
            phone.Toggle(phone.Find("switch") + shift);
            phone.Pick(phone.Find("picker Hour") + shift, hour);
            phone.Pick(phone.Find("picker Min") + shift, minute);
        }

        /// <summary>
        /// Each application in the list renders as a line containing "] row ", so counting those
        /// lines gives the number of rows shown, and 0 when "No Data Found" is shown.
        /// </summary>
        private static int Rows(string screen) => Lines(screen).Count(l => l.Contains("] row "));

        /// <summary>
        /// An application with only an in time is filed by one user and approved by the approver;
        /// afterwards it leaves the Submitted filter and shows under Approved with unchanged times
        /// in both users' lists.
        /// </summary>
        [Fact]
        public void FiledWithTimeInOnlyThenApprovedIsApprovedForBoth()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                // Yesterday is past, which avoids the future-date refusal, and it differs from the
                // seeded today-6 application, which avoids the duplicate-date refusal.
                var day = Day(-1);
                session.Login("rverma", "Rahul@123");
                OpenNewApplication(phone);
                phone.Date(phone.Find("date "), day);
                SetTime(phone, false, "09", "30");
                phone.Type(phone.Find("editor Remarks"), "Forgot my card");
                var screen = phone.Tap(phone.Find("button Submit"));
                Assert.Contains("-- toast: Miss Punch application successfully submitted", screen);
                Assert.Contains("== MISS PUNCH APPLICATION ==", screen);
                // An unset time shows as 00:00, so the new row reads in 09:30 and out 00:00.
                Assert.Contains(" | " + day + " | 09:30 | 00:00", screen);

                session.Relogin("asharma", "Anita@123");
                screen = OpenList(phone);
                Assert.Contains("picker Status: Submitted", screen);
                phone.Tap(phone.Find(" | " + day + " | 09:30"));
                screen = phone.WaitFor("== MISS PUNCH APPLICATION DETAIL ==");
                Assert.Contains("editor Remarks: Forgot my card (disabled)", screen);
                // The detail page shows the hour, the colon and the minute on separate lines.
                Assert.Contains("09\n:\n30\n", screen);
                phone.Type(phone.Find("editor Approver Remarks"), "Seen at the gate");
                screen = phone.Tap(phone.Find("button Approve"));
                Assert.Contains("-- toast: Miss Punch application accepted", screen);
                // After approval the app returns to the list, which is still filtered to
                // Submitted, so the decided row is gone from it.
                Assert.DoesNotContain(" | " + day + " | ", phone.WaitFor("== MISS PUNCH APPLICATION =="));
                screen = phone.Pick(phone.Find("picker Status"), "Approved");
                Assert.Contains(" | " + day + " | 09:30 | 00:00", screen);

                session.Relogin("rverma", "Rahul@123");
                OpenList(phone);
                phone.Tap(phone.Find("tap MY APPLICATION"));
                // The applicant's tab also opens on Submitted, so Approved has to be picked before
                // the row shows.
                screen = phone.Pick(phone.Find("picker Status"), "Approved");
                Assert.Contains(" | " + day + " | 09:30 | 00:00", screen);
            }
        }

        /// <summary>
        /// The seeded Submitted application, which has only an out time of 18:30, is rejected with
        /// remarks.
        /// </summary>
        [Fact]
        public void RejectedWithRemarksMovesToRejected()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                var seeded = " | " + Day(-6) + " | 00:00 | 18:30";
                session.Login("asharma", "Anita@123");
                OpenList(phone);
                phone.Tap(phone.Find(seeded));
                phone.Type(phone.Find("editor Approver Remarks"), "Out punch is on record");
                var screen = phone.Tap(phone.Find("button Reject"));
                Assert.Contains("-- toast: Miss Punch application rejected", screen);
                // That application was the approver's only Submitted one, so the Submitted list is
                // now empty.
                Assert.Contains("No Data Found", phone.WaitFor("== MISS PUNCH APPLICATION =="));
                screen = phone.Pick(phone.Find("picker Status"), "Rejected");
                Assert.Contains(seeded, screen);
                // The Rejected list holds two rows: the application rejected here and the one that
                // was seeded as Rejected.
                Assert.Equal(2, Rows(screen));
            }
        }

        [Fact]
        public void ApprovingWithEmptyRemarksIsRefused()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                var seeded = " | " + Day(-6) + " | 00:00 | 18:30";
                session.Login("asharma", "Anita@123");
                OpenList(phone);
                phone.Tap(phone.Find(seeded));
                // The Approver Remarks check runs before any request is sent: the detail page
                // stays open and no toast appears.
                var screen = phone.Tap(phone.Find("button Approve"));
                Assert.Contains("== MISS PUNCH APPLICATION DETAIL ==", screen);
                Assert.Contains("Please Enter Approver Remarks", screen);
                Assert.DoesNotContain("-- toast:", screen);
                phone.Back();
                // After going back, the row still shows under Submitted, so the refused approval
                // changed nothing.
                Assert.Contains(seeded, phone.WaitFor("picker Status: Submitted"));
            }
        }

        [Fact]
        public void EmptyRemarksOnNewApplicationSendsNothing()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("rverma", "Rahul@123");
                OpenNewApplication(phone);
                phone.Date(phone.Find("date "), Day(-1));
                SetTime(phone, false, "09", "30");
                // Submitting with a date and a time but no remarks is stopped on the form.
                var screen = phone.Tap(phone.Find("button Submit"));
                Assert.Contains("== NEW MISS PUNCH APPLICATION ==", screen);
                Assert.Contains("Please Enter Remarks", screen);
                screen = phone.Tap(phone.Find("button Cancel"));
                Assert.Contains("== MISS PUNCH APPLICATION ==", screen);
                // Only the seeded today-6 application is listed, so the stopped submit stored
                // nothing.
                Assert.Equal(1, Rows(screen));

                // The applicant's own Submitted application opens without the approver's part.
                phone.Tap(phone.Find(" | " + Day(-6) + " | "));
                screen = phone.WaitFor("== MISS PUNCH APPLICATION DETAIL ==");
                Assert.Contains("editor Remarks: Forgot to punch out", screen);
                Assert.DoesNotContain("Approver Remarks", screen);
                Assert.DoesNotContain("button Approve", screen);
            }
        }

        [Fact]
        public void ServerRefusalsShowInThePopupAndNothingIsStored()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("rverma", "Rahul@123");
                OpenNewApplication(phone);
                phone.Type(phone.Find("editor Remarks"), "Forgot");

                // Each case sets the date and turns on only the switches it needs, expects the
                // server's message in an alert, and closes the alert with OK. Toggle flips a
                // switch, so the switches it turned on are turned off again; otherwise the next
                // case's SetTime would turn them off.
                void Refused(string day, string inHour, string outHour, string message)
                {
                    phone.Date(phone.Find("date "), day);
                    if (inHour != null)
                        SetTime(phone, false, inHour, "00");
                    if (outHour != null)
                        SetTime(phone, true, outHour, "00");
                    var alert = phone.Tap(phone.Find("button Submit"));
                    Assert.Contains("== ALERT ==", alert);
                    Assert.Contains(message, alert);
                    var form = phone.Tap(phone.Find("button OK"));
                    Assert.Contains("== NEW MISS PUNCH APPLICATION ==", form);
                    // Turn the switches back off for the next case.
                    if (inHour != null)
                        phone.Toggle(phone.Find("switch"));
                    if (outHour != null)
                        phone.Toggle(phone.Find("switch") + 3);
                }

                // In turn: a future date, a date that already has the seeded application, a date
                // with neither time set, and an out time earlier than the in time.
                Refused(Day(1), "09", null, "Miss punch date cannot be in the future");
                Refused(Day(-6), "09", null, "Miss punch already applied for this date");
                Refused(Day(-1), null, null, "Please enter the in time or the out time");
                Refused(Day(-1), "18", "09", "Out time must be after in time");

                var screen = phone.Tap(phone.Find("button Cancel"));
                // One row after Cancel: none of the four refused submits was stored.
                Assert.Equal(1, Rows(screen));
            }
        }

        /// <summary>
        /// As the approver: the received tab has no New Request button, and each status filter
        /// shows its seeded row.
        /// </summary>
        [Fact]
        public void TabsAndStatusFilterChooseTheList()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("asharma", "Anita@123");
                var screen = OpenList(phone);
                Assert.DoesNotContain("button New Request", screen);
                Assert.Contains(" | " + Day(-6) + " | 00:00 | 18:30", screen);
                Assert.Equal(1, Rows(screen));

                screen = phone.Pick(phone.Find("picker Status"), "Approved");
                // The seeded Approved application, which has an in time of 09:30 and no out time.
                Assert.Contains("09:30 | 00:00", screen);
                Assert.Equal(1, Rows(screen));
                // The view icon opens a decided application without the approver's part.
                phone.Tap(phone.Find("imagebutton ViewRequest"));
                screen = phone.WaitFor("== MISS PUNCH APPLICATION DETAIL ==");
                Assert.Contains("went straight to the client meeting", screen);
                Assert.DoesNotContain("button Approve", screen);
                screen = phone.Back();
                Assert.Contains("picker Status: Approved", screen);

                screen = phone.Pick(phone.Find("picker Status"), "Rejected");
                // The seeded Rejected application, which has only an out time of 20:00.
                Assert.Contains("00:00 | 20:00", screen);

                // My applications: the status goes back to Submitted; Anita has filed none.
                screen = phone.Tap(phone.Find("tap MY APPLICATION"));
                Assert.Contains("button New Request", screen);
                Assert.Contains("picker Status: Submitted", screen);
                Assert.Contains("No Data Found", screen);
                Assert.Equal(0, Rows(screen));
            }
        }
    }
}
