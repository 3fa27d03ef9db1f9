/*
 * Recomputes the expected payslip and attendance figures from a calendar model of the seeded data
 * and looks for them in the screen text. Holiday, Off and WorkDay give a date's place among the
 * month's working days; Status maps that place to a day code, and Days applies Status over a date
 * range. AssertPayslip prorates the earnings by paid days and derives the deductions from them,
 * while AssertCounts tallies the day codes up to today. The tests open the payslip and attendance
 * pages, use RefuseCalls to make loads fail, and switch the culture to check the date formats.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xunit;
using static HRMSApp.Tests.AppSession;

namespace HRMSApp.Tests
{
    /// <summary>
    /// Payslip, daily attendance and its calendar, as Rahul (102). Expected figures come from the
    /// server's data file (stubs/HrServer/data.json), whose dates are relative to today.
    /// </summary>
    public class PayslipAttendanceTests
    {
        /// <summary>
        /// The expected month names and amounts are built in the invariant culture, so they stay
        /// the same on any machine and after one test switches the phone to German.
        /// </summary>
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>
        /// Fixed holidays as MM-dd. Holiday formats each date the same way, so they match in every
        /// year.
        /// </summary>
        private static readonly string[] YearHolidays = { "01-01", "01-26", "05-01", "08-15", "10-02", "12-25" };
        /// <summary>
        /// Full monthly rates. AssertPayslip scales each one by paid days over calendar days.
        /// </summary>
        private static readonly (string Key, double Rate)[] Earnings =
        {
            ("Basic Salary", 35000), ("House Rent Allowance", 14000), ("Conveyance Allowance", 1600), ("Special Allowance", 9400)
        };

        /// <summary>
        /// The first day of the month that lies the given number of months back: Month(0) is this
        /// month and Month(1) is last month. AddMonths crosses year ends, so in January Month(1) is
        /// December of the year before.
        /// </summary>
        private static DateTime Month(int ago) => new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-ago);

        /// <summary>
        /// Counts whole months between d's month and today's, ignoring the day. In January, a
        /// December date gives 1 * 12 + 1 - 12 = 1.
        /// </summary>
        private static int Ago(DateTime d) => (DateTime.Today.Year - d.Year) * 12 + DateTime.Today.Month - d.Month;

        /// <summary>
        /// Besides the fixed dates, the 18th of last month is a holiday.
        /// </summary>
        private static bool Holiday(DateTime d) => YearHolidays.Contains(d.ToString("MM-dd", Inv)) || (d.Day == 18 && Ago(d) == 1);

        /// <summary>
        /// Only holidays and Sundays are off; Saturdays count as working days.
        /// </summary>
        private static bool Off(DateTime d) => Holiday(d) || d.DayOfWeek == DayOfWeek.Sunday;

        /// <summary>
        /// The day's working-day number in its month (the data file's "m-1:w6").
        /// </summary>
        private static int WorkDay(DateTime d) => Enumerable.Range(1, d.Day).Count(i => !Off(new DateTime(d.Year, d.Month, i)));

        /// <summary>
        /// Scans 31 days from the first of the month and returns the first working day whose count
        /// is n. The first match inside the month always comes before any day that spills into the
        /// next month, and First throws when no day matches.
        /// </summary>
        private static DateTime NthWorkDay(DateTime month, int n) => Enumerable.Range(0, 31).Select(i => month.AddDays(i)).First(d => !Off(d) && WorkDay(d) == n);

        /// <summary>
        /// Rahul's day status: his approved leaves, LWP and punch exceptions of the last two months,
        /// the single punch of today-6, no punch today; every other working day is a full day.
        /// </summary>
        private static string Status(DateTime d)
        {
            // Holiday is checked before Sunday, so a holiday that falls on a Sunday counts as PH,
            // not WO.
            if (Holiday(d))
                return "PH";
            if (d.DayOfWeek == DayOfWeek.Sunday)
                return "WO";
            int w = WorkDay(d);
            // Last month: its 4th working day is SL and its 6th is HD. The month before: its 3rd
            // and 11th are AB and its 6th is LWP.
            string special = Ago(d) == 1 ? (w == 4 ? "SL" : w == 6 ? "HD" : null)
                : Ago(d) == 2 ? (w == 3 || w == 11 ? "AB" : w == 6 ? "LWP" : null) : null;
            // Today and today-6 have no full day of punches, so both are AB; every other working
            // day is P.
            return special ?? (d == DateTime.Today || d == DateTime.Today.AddDays(-6) ? "AB" : "P");
        }

        /// <summary>
        /// One code per day from month to last, both included: the 1st through the 30th gives (29
        /// days) + 1 = 30 codes.
        /// </summary>
        private static string[] Days(DateTime month, DateTime last) =>
            Enumerable.Range(0, (last - month).Days + 1).Select(i => Status(month.AddDays(i))).ToArray();

        private static string Money(double v) => v.ToString("0.00", Inv);

        private static void AssertPayslip(string screen, DateTime month)
        {
            int n = DateTime.DaysInMonth(month.Year, month.Month);
            // AB and LWP each cost a full day and HD half a day. A 30-day month with 2 AB and 1 HD
            // gives 27.5 paid days, so Basic Salary is 35000 * 27.5 / 30 = 32083.33.
            double paid = n - Days(month, month.AddDays(n - 1)).Sum(s => s == "AB" || s == "LWP" ? 1 : s == "HD" ? 0.5 : 0);
            double gross = 0;
            foreach (var e in Earnings)
            {
                // Each earning is rounded before it is added, so gross is the sum of the shown
                // amounts.
                double value = Math.Round(e.Rate * paid / n, 2);
                gross += value;
                Assert.Contains(e.Key + "\n" + e.Rate.ToString(Inv) + "\n" + Money(value) + "\n", screen);
            }
            // TDS is 5% of gross, rounded; Provident Fund and Professional Tax are fixed and add
            // up to 2000.
            double tds = Math.Round(gross * 5 / 100, 2);
            Assert.Contains("Total Earnings\n" + Money(gross) + "\n", screen);
            Assert.Contains("Provident Fund\n1800.00\nProfessional Tax\n200.00\nIncome Tax (TDS)\n" + Money(tds) + "\n", screen);
            Assert.Contains("Total Deduction\n" + Money(2000 + tds) + "\nNet Pay\n" + Money(gross - 2000 - tds) + "\n", screen);
            Assert.Contains("Payment Mode :\nBank Transfer\nBank Name :\nICICI Bank\nAccount No .:\n002101567890", screen);
        }

        private static void AssertCounts(string screen, DateTime month)
        {
            var last = month.AddMonths(1).AddDays(-1);
            // For the current month the count stops at today, so future days are not tallied. SL
            // is outside the five rows checked here.
            var days = Days(month, last < DateTime.Today ? last : DateTime.Today);
            foreach (var row in new[] { ("P", "Present"), ("AB", "Absent"), ("HD", "Half Day"), ("WO", "Week Off"), ("PH", "Paid Holiday") })
                Assert.Contains(row.Item1 + "\n" + row.Item2 + "\n" + days.Count(s => s == row.Item1) + "\n", screen);
        }

        /// <summary>
        /// The page opens on last month, and the picker offers the three past months.
        /// </summary>
        [Fact]
        public void PayslipShowsTheFirstMonthThenThePickedMonthAfterShow()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("rverma", "Rahul@123");
                var screen = phone.Tap(phone.Find("tap PAYSLIP"));
                string[] names = { Month(1).ToString("MMM-yyyy", Inv), Month(2).ToString("MMM-yyyy", Inv), Month(3).ToString("MMM-yyyy", Inv) };
                Assert.Contains("== PAY SLIP ==", screen);
                Assert.Contains("picker Select Month: " + names[0] + " {" + string.Join(" | ", names) + "}", screen);
                AssertPayslip(screen, Month(1));

                // Picking alone loads nothing; Show does.
                screen = phone.Pick(phone.Find("picker Select Month"), names[1]);
                AssertPayslip(screen, Month(1));
                screen = phone.Tap(phone.Find("button Show"));
                AssertPayslip(screen, Month(2));

                // A month whose payslip fails to load shows none, not the last one's.
                RefuseCalls();
                phone.Pick(phone.Find("picker Select Month"), names[2]);
                screen = phone.Tap(phone.Find("button Show"));
                Assert.DoesNotContain("Basic Salary", screen);
                Assert.DoesNotContain("ICICI Bank", screen);
            }
        }

        /// <summary>
        /// The first load fails with a toast and leaves the picker empty; appearing again reloads
        /// it with this month and the three before it.
        /// </summary>
        [Fact]
        public void AttendanceShowsTheMonthCounts()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("rverma", "Rahul@123");
                // Months that fail to load are told, and load when the page appears again.
                var restore = RefuseCalls();
                var screen = phone.Tap(phone.Find("tap DAILY ATTENDANCE"));
                Assert.Contains("-- toast: Login expired", screen);
                Assert.Contains("picker Select Month: (none)", screen);
                restore();
                screen = session.AwayAndBack();
                var names = Enumerable.Range(0, 4).Select(i => Month(i).ToString("MMMM yyyy", Inv)).ToArray();
                Assert.Contains("== Daily Attendance ==", screen);
                Assert.Contains("picker Select Month: " + names[0] + " {" + string.Join(" | ", names) + "}", screen);
                AssertCounts(screen, Month(0));
                // This month has no SL day, so the Sick Leave row is absent; last month's SL day
                // makes it appear in the test below.
                Assert.DoesNotContain("Sick Leave", screen);
            }
        }

        [Fact]
        public void ShowThenACalendarDayTapShowsThatDaysTimes()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("rverma", "Rahul@123");
                // A phone set to German, whose dates take dots: the server's dates keep slashes.
                Device.BeginInvokeOnMainThread(() => CultureInfo.CurrentCulture = new CultureInfo("de-DE"));
                phone.Tap(phone.Find("tap DAILY ATTENDANCE"));
                phone.Pick(phone.Find("picker Select Month"), Month(1).ToString("MMMM yyyy", Inv));
                phone.Tap(phone.Find("button Show"));
                // The calendar opens for the month last shown, not one picked since.
                phone.Pick(phone.Find("picker Select Month"), Month(2).ToString("MMMM yyyy", Inv));
                var screen = phone.Tap(phone.Find("button View Detail"));
                // The 4th, 6th and 10th working days of last month, which the data file marks as
                // sick leave, half day and approved miss punch.
                DateTime sick = NthWorkDay(Month(1), 4), half = NthWorkDay(Month(1), 6), missPunch = NthWorkDay(Month(1), 10);
                int n = DateTime.DaysInMonth(Month(1).Year, Month(1).Month);
                // The calendar shows each day of last month on an indented dd-MM-yyyy line, so the
                // count equals the days in that month, not in the month picked since.
                Assert.Equal(n, screen.Split('\n').Count(l => l.StartsWith("    ") && l.Contains(Month(1).ToString("-MM-yyyy", Inv))));
                Assert.Contains("    " + sick.ToString("dd-MM-yyyy", Inv) + " Blue\n", screen);
                Assert.Contains("    " + half.ToString("dd-MM-yyyy", Inv) + " SkyBlue\n", screen);
                Assert.Contains("    " + missPunch.ToString("dd-MM-yyyy", Inv) + " Green\n", screen);
                Assert.DoesNotContain("Status :", screen);

                screen = phone.Date(phone.Find("calendar"), half.ToString("dd-MM-yyyy", Inv));
                // The half day runs from 09:40 to 13:50, which is 4 hours 10 minutes.
                Assert.Contains("Status :\nHD\nPunch In :\n09:40\nPunch Out :\n13:50\nDate :\n" + half.ToString("dd/MM/yyyy", Inv) + "\nTotal Work Hours :\n04:10\n", screen);
                // An approved miss punch's time counts beside the device punch.
                screen = phone.Date(phone.Find("calendar"), missPunch.ToString("dd-MM-yyyy", Inv));
                // An in time of 09:30 and an out time of 18:20 make 8 hours 50 minutes.
                Assert.Contains("Status :\nP\nPunch In :\n09:30\nPunch Out :\n18:20\nDate :\n" + missPunch.ToString("dd/MM/yyyy", Inv) + "\nTotal Work Hours :\n08:50\n", screen);

                // Back on the summary, the month Show loaded and its figures stay.
                screen = phone.Back();
                Assert.Contains("== Daily Attendance ==", screen);
                Assert.Contains("SL\nSick Leave\n1\n", screen);
                AssertCounts(screen, Month(1));
            }
        }
    }
}
