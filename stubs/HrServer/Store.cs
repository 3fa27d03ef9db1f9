// Stand-in for the company's HR server, which can't be had here: the in-memory state one server
// instance answers from, loaded from data.json beside the assembly, and the rules that compute
// attendance, leave balances and payslips from it.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace HrServer
{
    /// <summary>
    /// Everything one server instance knows. Dates in data.json may be written relative to the day
    /// the server starts (see Dates.Resolve), so the data stays current whatever day it runs.
    /// </summary>
    public sealed class Store
    {
        public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public Data D = new Data();
        public string BaseUrl = "";
        public Dictionary<string, (byte[] Bytes, string Type)> Uploads = new Dictionary<string, (byte[], string)>();
        public int NextLeave, NextMiss, NextPunch, NextUpload = 1;
        public string FilesDir = "";

        /// <summary>
        /// Today by the clock, the day punches and uploads are stamped with (the data file's relative
        /// dates stay resolved against the day the server started).
        /// </summary>
        public DateTime Today => DateTime.Today;

        /// <summary>
        /// Reads data.json from folder, resolves its relative dates against today (the day the
        /// server starts), generates the punches its patterns describe and turns approved miss
        /// punches into punches.
        /// </summary>
        public static Store Load(string folder, string baseUrl, DateTime today)
        {
            today = today.Date;
            var s = new Store { BaseUrl = baseUrl, FilesDir = Path.Combine(folder, "files") };
            var text = File.ReadAllText(Path.Combine(folder, "data.json"));
            // First pass: companies and holidays, which the working-day form "m-1:w3" needs.
            var first = JsonSerializer.Deserialize<Data>(text, DataOptions(t => Dates.Resolve(t, today, null)))!;
            SetDaysOff(first);
            Func<DateTime, bool> off = d => first.Companies.Count > 0 && first.Companies[0].IsOff(d);
            Func<string, DateTime> resolve = t => Dates.Resolve(t, today, off);
            s.D = JsonSerializer.Deserialize<Data>(text, DataOptions(resolve))!;
            SetDaysOff(s.D);
            foreach (var a in s.D.LeaveAllocations.Where(a => a.Year == 0))
                a.Year = today.Year;
            foreach (var a in s.D.LeaveApplications.Where(a => a.Status != "Submitted"))
                a.ApproverStatus ??= a.Status;
            foreach (var m in s.D.MissPunchApplications.Where(m => m.Status != "Submitted"))
                m.ApproverStatus ??= m.Status;
            s.NextPunch = s.D.Punches.Select(p => p.Id).DefaultIfEmpty(0).Max() + 1;
            foreach (var p in s.D.PunchPatterns)
                s.Generate(p, resolve);
            foreach (var m in s.D.MissPunchApplications.Where(m => m.Status == "Approved"))
                s.AddMissPunchTimes(m);
            s.NextLeave = Math.Max(1000, s.D.LeaveApplications.Select(a => a.SNo).DefaultIfEmpty(0).Max()) + 1;
            s.NextMiss = Math.Max(2000, s.D.MissPunchApplications.Select(a => a.SNo).DefaultIfEmpty(0).Max()) + 1;
            return s;
        }

        static JsonSerializerOptions DataOptions(Func<string, DateTime> resolve)
        {
            var o = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip };
            o.Converters.Add(new DateConverter(resolve));
            return o;
        }

        static void SetDaysOff(Data data)
        {
            foreach (var c in data.Companies)
            {
                c.Off = c.WeeklyOff.Select(w => Enum.Parse<DayOfWeek>(w, true)).ToHashSet();
                c.HolidayDates = data.Holidays.Where(h => h.CompanyId == c.CompanyId).Select(h => h.Date.Date).ToHashSet();
            }
        }

        /// <summary>
        /// Device punches for every working day of the pattern's range: In and Out shifted by a few
        /// minutes that depend on the day, or the day's own list of times when the pattern has one
        /// (an empty list = absent). Days off, approved leave and days before joining get none.
        /// </summary>
        void Generate(PunchPattern p, Func<string, DateTime> resolve)
        {
            var e = Emp(p.EmployeeId);
            if (e == null)
                return;
            var c = CompanyOf(e);
            var special = new Dictionary<DateTime, List<string>>();
            foreach (var kv in p.Days)
                special[resolve(kv.Key).Date] = kv.Value;
            for (var d = p.From.Date; d <= p.To.Date; d = d.AddDays(1))
            {
                List<string>? times;
                if (!special.TryGetValue(d, out times))
                {
                    if (c.IsOff(d) || (e.DOJ.HasValue && d < e.DOJ.Value.Date) || LeaveOn(e, d) != null)
                        continue;
                    times = new List<string>
                    {
                        (TimeSpan.Parse(p.In, Inv) + TimeSpan.FromMinutes(d.Day * 7 % 20)).ToString(@"hh\:mm"),
                        (TimeSpan.Parse(p.Out, Inv) + TimeSpan.FromMinutes(d.Day * 11 % 25)).ToString(@"hh\:mm")
                    };
                }
                foreach (var t in times)
                    D.Punches.Add(new Punch { Id = NextPunch++, EmployeeId = e.EmployeeId, Time = d + TimeSpan.Parse(t, Inv), Latitude = p.Latitude, Longitude = p.Longitude, Location = p.Location });
            }
        }

        /// <summary>
        /// An approved miss punch counts as punches at its given times on its date.
        /// </summary>
        public void AddMissPunchTimes(MissPunch m)
        {
            foreach (var t in new[] { m.TimeIn, m.TimeOut }.Where(t => t != "00:00"))
                D.Punches.Add(new Punch { Id = NextPunch++, EmployeeId = m.EmployeeId, Time = m.MissPunchDate.Date + TimeSpan.Parse(t, Inv), Location = "Miss punch" });
        }

        /// <summary>
        /// The employee's login token: computed again on every check, so it survives restarts.
        /// </summary>
        public string Token(Employee e)
        {
            using var h = new HMACSHA256(Encoding.UTF8.GetBytes(D.Secret));
            return Convert.ToBase64String(h.ComputeHash(Encoding.UTF8.GetBytes(CompanyOf(e).CompanyCode + "|" + e.EmployeeId)));
        }

        public Company? Company(string? code)
        {
            return D.Companies.FirstOrDefault(c => string.Equals(c.CompanyCode, code?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public Company CompanyOf(Employee e)
        {
            return D.Companies.First(c => c.CompanyId == e.CompanyId);
        }

        public Employee? Emp(int id)
        {
            return D.Employees.FirstOrDefault(e => e.EmployeeId == id);
        }

        /// <summary>
        /// The employee id of the company with that code, or null.
        /// </summary>
        public Employee? Emp(string? code, int id)
        {
            var c = Company(code);
            return c == null ? null : D.Employees.FirstOrDefault(e => e.CompanyId == c.CompanyId && e.EmployeeId == id);
        }

        public static string Text(Employee? e, string key)
        {
            return e?.Profile[key]?.GetValue<string>() ?? "";
        }

        public string Url(string? name)
        {
            return string.IsNullOrEmpty(name) || name.StartsWith("http") ? name ?? "" : BaseUrl + "files/" + name;
        }

        public LeaveType? Type(int companyId, string? name)
        {
            return D.LeaveTypes.FirstOrDefault(t => t.CompanyId == companyId && string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public static bool IsShort(string? type)
        {
            return string.Equals(type, "Short Leave", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// "Sick Leave" -> "SL", "Leave Without Pay" -> "LWP": the capital letters of the name.
        /// </summary>
        public static string Code(string name)
        {
            return new string(name.Where(char.IsUpper).ToArray());
        }

        /// <summary>
        /// Short-leave allowance, stored as hours.minutes (2 = 2 h, 1.5 = 1 h 50 min).
        /// </summary>
        public static TimeSpan Allowance(Company c)
        {
            var parts = c.ShortLeaveAllowance.ToString(Inv).Split('.');
            var minutes = parts.Length > 1 ? int.Parse(parts[1].Length == 1 ? parts[1] + "0" : parts[1].Substring(0, 2), Inv) : 0;
            return new TimeSpan(int.Parse(parts[0], Inv), minutes, 0);
        }

        /// <summary>
        /// Days a leave spans, from its dates and halves.
        /// </summary>
        public static double LeaveDays(DateTime from, DateTime to, string? firstHalf, string? secondHalf)
        {
            var n = (to.Date - from.Date).Days;
            var startsSecond = firstHalf == "From Second Half";
            var endsFirst = secondHalf == "To First Half";
            if (n == 0)
                return startsSecond && endsFirst ? 0 : startsSecond || endsFirst ? 0.5 : 1;
            return n + 1 - (startsSecond ? 0.5 : 0) - (endsFirst ? 0.5 : 0);
        }

        /// <summary>
        /// The approved, non-short leave of the employee covering the date, or null.
        /// </summary>
        public LeaveApp? LeaveOn(Employee e, DateTime d)
        {
            return D.LeaveApplications.FirstOrDefault(a => a.EmployeeId == e.EmployeeId && a.Status == "Approved" && !IsShort(a.LeaveType) && a.FromDate.Date <= d && d <= a.ToDate.Date);
        }

        /// <summary>
        /// One calendar day of an employee.
        /// </summary>
        public DayInfo Day(Company c, Employee e, DateTime d)
        {
            var ps = D.Punches.Where(p => p.EmployeeId == e.EmployeeId && p.Time.Date == d).OrderBy(p => p.Time).ToList();
            var worked = ps.Count > 1 ? ps[^1].Time - ps[0].Time : TimeSpan.Zero;
            var info = new DayInfo
            {
                Date = d,
                In = ps.Count > 0 ? ps[0].Time.ToString("HH:mm", Inv) : "",
                Out = ps.Count > 1 ? ps[^1].Time.ToString("HH:mm", Inv) : "",
                Worked = worked,
                Late = ps.Count > 0 && ps[0].Time.TimeOfDay > TimeSpan.Parse(c.ShiftStart, Inv)
            };
            var leave = LeaveOn(e, d);
            if (c.HolidayDates.Contains(d))
                info.Status = "PH";
            else if (c.Off.Contains(d.DayOfWeek))
                info.Status = "WO";
            else if (leave != null)
            {
                var half = (d == leave.FromDate.Date && leave.FirstHalf == "From Second Half") || (d == leave.ToDate.Date && leave.SecondHalf == "To First Half");
                info.Status = half ? "HD" : Code(leave.LeaveType);
                info.LeaveType = leave.LeaveType;
                info.LeaveDays = half ? 0.5 : 1;
            }
            else if (ps.Count > 0)
                info.Status = worked.TotalHours >= c.FullDayHours ? "P" : worked.TotalHours >= c.HalfDayHours ? "HD" : "AB";
            else
                info.Status = "AB";
            return info;
        }

        /// <summary>
        /// Days from from to the earlier of to and today, from the joining date on.
        /// </summary>
        public List<DayInfo> Days(Company c, Employee e, DateTime from, DateTime to)
        {
            var list = new List<DayInfo>();
            if (e.DOJ.HasValue && from < e.DOJ.Value.Date)
                from = e.DOJ.Value.Date;
            for (var d = from.Date; d <= to.Date && d <= Today; d = d.AddDays(1))
                list.Add(Day(c, e, d));
            return list;
        }

        /// <summary>
        /// Balance rows for the employee's allocations of the current year.
        /// </summary>
        public List<Balance> Balances(Employee e)
        {
            var c = CompanyOf(e);
            var list = new List<Balance>();
            foreach (var a in D.LeaveAllocations.Where(a => a.EmployeeId == e.EmployeeId && a.Year == Today.Year))
            {
                var apps = D.LeaveApplications.Where(x => x.EmployeeId == e.EmployeeId && string.Equals(x.LeaveType, a.LeaveType, StringComparison.OrdinalIgnoreCase) && x.FromDate.Year == Today.Year).ToList();
                Func<LeaveApp, double> size = x => IsShort(a.LeaveType) ? 1 : x.Days;
                var b = new Balance
                {
                    LeaveType = a.LeaveType,
                    CurrentBalance = a.Days - apps.Where(x => x.Status == "Approved").Sum(size),
                    AllreadyApplied = apps.Where(x => x.Status == "Submitted").Sum(size),
                    CompanyCode = c.CompanyCode,
                    Status = Type(c.CompanyId, a.LeaveType)?.Active ?? false
                };
                b.AvailableBalance = b.CurrentBalance - b.AllreadyApplied;
                b.ClosingBalance = b.AvailableBalance;
                list.Add(b);
            }
            return list;
        }

        /// <summary>
        /// The payslip of a processed month, or null when there is none.
        /// </summary>
        public object? Payslip(Employee e, PayrollMonth m)
        {
            var c = CompanyOf(e);
            var start = m.Month.Date.AddDays(1 - m.Month.Day);
            var days = DateTime.DaysInMonth(start.Year, start.Month);
            var end = start.AddDays(days - 1);
            if (!m.Processed || (e.DOJ.HasValue && e.DOJ.Value.Date > end) || (e.DOL.HasValue && e.DOL.Value.Date < start))
                return null;
            double unpaid = 0;
            for (var d = start; d <= end; d = d.AddDays(1))
            {
                if ((e.DOJ.HasValue && d < e.DOJ.Value.Date) || (e.DOL.HasValue && d > e.DOL.Value.Date))
                {
                    unpaid++;
                    continue;
                }
                var s = Day(c, e, d).Status;
                unpaid += s == "AB" || s == "LWP" ? 1 : s == "HD" ? 0.5 : 0;
            }
            var paid = days - unpaid;
            var lines = D.SalaryLines.Where(l => l.EmployeeId == e.EmployeeId).ToList();
            var earnings = lines.Where(l => l.Kind == "Earning").Select(l => new { l.Code, l.Key, Value = Math.Round(l.Amount * paid / days, 2), Rate = l.Amount }).ToList();
            var gross = earnings.Sum(x => x.Value);
            var deductions = lines.Where(l => l.Kind == "Deduction").Select(l => new { l.Code, l.Key, Value = Math.Round(l.Percent.HasValue ? gross * l.Percent.Value / 100 : l.Amount, 2), Rate = l.Percent ?? l.Amount }).ToList();
            var total = deductions.Sum(x => x.Value);
            return new
            {
                employee = new[]
                {
                    new
                    {
                        employeeid = e.EmployeeId.ToString(Inv),
                        id = m.Id.ToString(Inv),
                        bankname = Text(e, "BankName"),
                        grosssalary = Money(gross),
                        totaldeduction = Money(total),
                        netpay = Money(gross - total),
                        paymentmode = Text(e, "PaymentMode"),
                        bankacno = Text(e, "AccountNo")
                    }
                },
                earnings = earnings.Select(x => new { code = x.Code, key = x.Key, value = Money(x.Value), leave = (object?)null, rate = x.Rate }),
                deductions = deductions.Select(x => new { code = x.Code, key = x.Key, value = Money(x.Value), leave = (object?)null, rate = x.Rate })
            };
        }

        static string Money(double v)
        {
            return v.ToString("0.00", Inv);
        }

        /// <summary>
        /// Great-circle distance in metres.
        /// </summary>
        public static double Metres(double lat1, double lon1, double lat2, double lon2)
        {
            double r(double x) => x * Math.PI / 180;
            var a = Math.Pow(Math.Sin(r(lat2 - lat1) / 2), 2) + Math.Cos(r(lat1)) * Math.Cos(r(lat2)) * Math.Pow(Math.Sin(r(lon2 - lon1) / 2), 2);
            return 6371000 * 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }
    }

    /// <summary>
    /// Date forms the data file and the app use.
    /// </summary>
    public static class Dates
    {
        static readonly Regex Offset = new Regex(@"(Z|[+-]\d{2}:?\d{2})$");

        /// <summary>
        /// "yyyy-MM-ddTHH:mm:ss" with no offset, as the app reads DateTime fields.
        /// </summary>
        public static string Iso(DateTime d)
        {
            return d.ToString("yyyy-MM-ddTHH:mm:ss", Store.Inv);
        }

        /// <summary>
        /// The date and time as written, any offset or Z dropped (never converted to another zone).
        /// </summary>
        public static DateTime? Parse(string? s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return null;
            s = Offset.Replace(s.Trim(), "");
            if (DateTime.TryParse(s, Store.Inv, DateTimeStyles.None, out var d))
                return d;
            if (DateTime.TryParseExact(s, "dd/MM/yyyy", Store.Inv, DateTimeStyles.None, out d))
                return d;
            return null;
        }

        /// <summary>
        /// Resolves a data-file date. Besides an absolute "yyyy-MM-dd[THH:mm:ss]" it takes forms
        /// relative to today: "d-3" (days), "m-1:15" (day 15 of last month, clamped to its length),
        /// "m-1:w3" (third working day of last month: not a weekly off or holiday), "y+0:08-15"
        /// (a day of this year); "1992|d+5" puts the result in year 1992 (29 Feb becomes 28 Feb);
        /// a trailing " HH:mm" adds a time of day.
        /// </summary>
        public static DateTime Resolve(string s, DateTime today, Func<DateTime, bool>? off)
        {
            s = s.Trim();
            var time = TimeSpan.Zero;
            var space = s.IndexOf(' ');
            if (space > 0)
            {
                time = TimeSpan.Parse(s.Substring(space + 1), Store.Inv);
                s = s.Substring(0, space);
            }
            int? year = null;
            var bar = s.IndexOf('|');
            if (bar > 0)
            {
                year = int.Parse(s.Substring(0, bar), Store.Inv);
                s = s.Substring(bar + 1);
            }
            DateTime d;
            if (s[0] == 'd')
                d = today.AddDays(Number(s.Substring(1)));
            else if (s[0] == 'm')
            {
                var parts = s.Substring(1).Split(':');
                var first = new DateTime(today.Year, today.Month, 1).AddMonths(Number(parts[0]));
                var length = DateTime.DaysInMonth(first.Year, first.Month);
                if (parts[1].StartsWith("w"))
                {
                    var days = Enumerable.Range(0, length).Select(i => first.AddDays(i)).Where(x => off == null || !off(x)).ToList();
                    d = days[Math.Min(int.Parse(parts[1].Substring(1), Store.Inv), days.Count) - 1];
                }
                else
                    d = first.AddDays(Math.Min(int.Parse(parts[1], Store.Inv), length) - 1);
            }
            else if (s[0] == 'y')
            {
                var parts = s.Substring(1).Split(':');
                d = DateTime.ParseExact((today.Year + Number(parts[0])).ToString(Store.Inv) + "-" + parts[1], "yyyy-MM-dd", Store.Inv);
            }
            else
                d = Parse(s) ?? throw new FormatException("Bad date in data file: " + s);
            if (year.HasValue)
                d = new DateTime(year.Value, d.Month, Math.Min(d.Day, DateTime.DaysInMonth(year.Value, d.Month)));
            return d.Date == d ? d + time : d;
        }

        static int Number(string s)
        {
            return s.Length == 0 ? 0 : int.Parse(s, Store.Inv);
        }
    }

    /// <summary>
    /// Reads DateTime values through a parse function (offsets dropped, or the data file's relative
    /// forms) and writes them as "yyyy-MM-ddTHH:mm:ss".
    /// </summary>
    public sealed class DateConverter : JsonConverter<DateTime>
    {
        readonly Func<string, DateTime> _parse;

        public DateConverter(Func<string, DateTime> parse)
        {
            _parse = parse;
        }

        public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            return _parse(reader.GetString() ?? "");
        }

        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(Dates.Iso(value));
        }
    }

    public sealed class DayInfo
    {
        public DateTime Date;
        public string Status = "";
        public string In = "", Out = "";
        public TimeSpan Worked;
        public bool Late;
        public string? LeaveType;
        public double LeaveDays;
    }

    public sealed class Balance
    {
        public string LeaveType { get; set; } = "";
        public double CurrentBalance { get; set; }
        public double AllreadyApplied { get; set; }
        public double AvailableBalance { get; set; }
        public double ApplyingFor { get; set; }
        public double ClosingBalance { get; set; }
        public string CompanyCode { get; set; } = "";
        public bool Status { get; set; }
    }

    /// <summary>
    /// The shape of data.json.
    /// </summary>
    public sealed class Data
    {
        public string Secret = "";
        public List<Company> Companies = new();
        public List<Employee> Employees = new();
        public List<LeaveType> LeaveTypes = new();
        public List<Allocation> LeaveAllocations = new();
        public List<LeaveApp> LeaveApplications = new();
        public List<MissPunch> MissPunchApplications = new();
        public List<PunchPattern> PunchPatterns = new();
        public List<Punch> Punches = new();
        public List<Place> Areas = new();
        public List<Place> Places = new();
        public List<Holiday> Holidays = new();
        public List<Post> Announcements = new();
        public List<Post> News = new();
        public List<FileItem> Newsletters = new();
        public List<FileItem> Guidelines = new();
        public List<PayrollMonth> PayrollMonths = new();
        public List<SalaryLine> SalaryLines = new();
    }

    public sealed class Company
    {
        public int CompanyId;
        public string CompanyCode = "", Name = "", ShiftStart = "09:30";
        public List<string> WeeklyOff = new();
        public double FullDayHours = 8, HalfDayHours = 4, AreaRadius = 200, ShortLeaveAllowance = 2;
        [JsonIgnore] public HashSet<DayOfWeek> Off = new();
        [JsonIgnore] public HashSet<DateTime> HolidayDates = new();

        /// <summary>
        /// A weekly off or a holiday.
        /// </summary>
        public bool IsOff(DateTime d)
        {
            return Off.Contains(d.DayOfWeek) || HolidayDates.Contains(d.Date);
        }
    }

    /// <summary>
    /// An employee: login, rights and approver, and the profile exactly as GetMyProfile shows it
    /// (Photo and document FilePath hold file names under files/).
    /// </summary>
    public sealed class Employee
    {
        public int EmployeeId, CompanyId, ApproverId;
        public string UserName = "", Password = "";
        public DateTime DOB;
        public DateTime? DOJ, DOL;
        public bool punchAttendance, punchWithPhoto, punchAtten_withloc, LeaveModule, misspunch_module, reg_location;
        public JsonObject Profile = new();
    }

    public sealed class LeaveType
    {
        public int CompanyId;
        public string Name = "", Description = "";
        public bool Active = true;
    }

    public sealed class Allocation
    {
        public int EmployeeId, Year;
        public string LeaveType = "";
        public double Days;
    }

    public sealed class LeaveApp
    {
        public int SNo, CompanyId, EmployeeId, ApproverId;
        public string LeaveType = "", FirstHalf = "From First Half", SecondHalf = "To Second Half", TimeFrom = "", TimeTo = "", Remarks = "", Status = "Submitted";
        public DateTime LeaveAppDate, FromDate, ToDate;
        public double Days;
        public DateTime? StatusDate;
        public string? StatusRemark, ApproverStatus;
    }

    public sealed class MissPunch
    {
        public int SNo, CompanyId, EmployeeId, ApproverId;
        public DateTime ApplicationDate, MissPunchDate;
        public string TimeIn = "00:00", TimeOut = "00:00", ApplicantRemarks = "", Status = "Submitted";
        public DateTime? StatusDate;
        public string? ApproverRemarks, ApproverStatus;
    }

    public sealed class Punch
    {
        public int Id, EmployeeId;
        public DateTime Time;
        public double Latitude, Longitude;
        public string Location = "";
        public string? Photo;
    }

    /// <summary>
    /// Punches to generate: In and Out on every working day From..To; Days maps a date (any
    /// data-file form) to that day's own punch times, an empty list for an absent day.
    /// </summary>
    public sealed class PunchPattern
    {
        public int EmployeeId;
        public DateTime From, To;
        public string In = "09:30", Out = "18:00", Location = "";
        public double Latitude, Longitude;
        public Dictionary<string, List<string>> Days = new();
    }

    /// <summary>
    /// A named place, or (with EmployeeId) an employee's registered area.
    /// </summary>
    public sealed class Place
    {
        public int CompanyId, EmployeeId;
        public string Name = "";
        public double Latitude, Longitude, Radius;
    }

    public sealed class Holiday
    {
        public int HId, CompanyId;
        public DateTime Date;
        public string Desc = "";
    }

    /// <summary>
    /// An announcement or a news item.
    /// </summary>
    public sealed class Post
    {
        public int Id, CompanyId;
        public DateTime Date;
        public string Title = "", Text = "", Status = "";
    }

    /// <summary>
    /// A newsletter or a guideline: a subject and a file under files/.
    /// </summary>
    public sealed class FileItem
    {
        public int GId, CompanyId;
        public string Subject = "", File = "";
    }

    public sealed class PayrollMonth
    {
        public int CompanyId;
        public DateTime Month;
        public bool Processed;
        public int Id => Month.Year * 100 + Month.Month;
    }

    /// <summary>
    /// An earning (monthly Amount) or a deduction (fixed Amount, or Percent of gross).
    /// </summary>
    public sealed class SalaryLine
    {
        public int EmployeeId;
        public string Kind = "Earning", Code = "", Key = "";
        public double Amount;
        public double? Percent;
    }
}
