// Stand-in for the company's HR server, which can't be had here: serves every endpoint the app
// calls on 127.0.0.1, answering from the in-memory state of Store.
using System.Net;
using System.Runtime.InteropServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.StaticFiles;

namespace HrServer
{
    public static class Program
    {
        /// <summary>
        /// `dotnet run --project stubs/HrServer -- PORT` (default 5080); runs until Ctrl+C or SIGTERM.
        /// </summary>
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            var stop = new TaskCompletionSource();
            using var server = Server.Start(port);
            using var sigint = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stop.TrySetResult(); });
            using var sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.TrySetResult(); });
            Console.WriteLine("HR server stand-in listening on http://127.0.0.1:" + port + "/");
            stop.Task.Wait();
        }
    }

    /// <summary>
    /// Starts server instances. Each has its own state, loaded afresh from data.json, so several
    /// may run side by side in one process on different ports.
    /// </summary>
    public static class Server
    {
        static readonly JsonSerializerOptions Json = MakeJson();

        static JsonSerializerOptions MakeJson()
        {
            var o = new JsonSerializerOptions { PropertyNamingPolicy = null, PropertyNameCaseInsensitive = true, NumberHandling = JsonNumberHandling.AllowReadingFromString, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            o.Converters.Add(new DateConverter(t => Dates.Parse(t) ?? throw new JsonException("Bad date " + t)));
            return o;
        }

        /// <summary>
        /// Starts an instance on http://127.0.0.1:port/ and returns once it listens; Dispose stops it.
        /// </summary>
        public static IDisposable Start(int port)
        {
            var folder = Path.GetDirectoryName(typeof(Server).Assembly.Location);
            if (string.IsNullOrEmpty(folder))
                folder = AppContext.BaseDirectory;
            var store = Store.Load(folder, "http://127.0.0.1:" + port + "/", DateTime.Today);
            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = folder, ApplicationName = "HrServer" });
            builder.Logging.ClearProviders();
            builder.Services.AddSingleton<IHostLifetime, NoLifetime>();
            builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port));
            var app = builder.Build();
            Map(app, store);
            app.StartAsync().GetAwaiter().GetResult();
            return new Running(app);
        }

        sealed class Running : IDisposable
        {
            readonly WebApplication _app;

            public Running(WebApplication app)
            {
                _app = app;
            }

            public void Dispose()
            {
                _app.StopAsync().GetAwaiter().GetResult();
                _app.DisposeAsync().AsTask().GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// Leaves Ctrl+C and shutdown to whoever started the instance.
        /// </summary>
        sealed class NoLifetime : IHostLifetime
        {
            public Task WaitForStartAsync(CancellationToken cancellationToken) => Task.CompletedTask;
            public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
        }

        /// <summary>
        /// Every answer: Result, Message and Messages, then the endpoint's own members.
        /// </summary>
        sealed class Res : Dictionary<string, object?>
        {
            public Res(bool result, string? message = null, string? messages = null)
            {
                this["Result"] = result;
                this["Message"] = message;
                this["Messages"] = messages;
            }
        }

        sealed record LoginReq(string? CompanyCode, string? UserName, string? Password);
        sealed record ForgotReq(string? CompanyCode, string? UserName, DateTime? DOB);
        sealed record EmpReq(string? CompanyCode, int CompanyID, int MonthID, int EmployeeID);
        sealed record DashReq(string? CompanyCode, int CompanyID, string? Attributes, int EmployeeId);
        sealed record AttReq(string? CompanyCode, int CompanyID, string? Action, int EmployeeId, int MonthID, string? FromDate, string? ToDate);
        sealed record ListReq(string? CompanyCode, int CompanyId, int EmployeeId, string? Flag, string? Status);
        sealed record LeaveReq(int CompanyId, int EmployeeId, string? CompanyCode, string? Approver, string? LeaveType, DateTime FromDate, DateTime LeaveAppDate, string? FirstHalf, DateTime ToDate, string? SecondHalf, string? TimeFrom, string? TimeTo, double Days, string? Remarks);
        sealed record StatusReq(string? CompanyCode, int EmployeeId, int CompanyId, string? Flag, int SrNo, string? StatusRemark, string? StatusDate);
        sealed record MissReq(string? CompanyCode, int CompanyId, int EmployeeId, string? Approver, string? TimeIn, string? TimeOut, DateTime ApplicationDate, DateTime MissPunchDate, string? ApplicantRemarks);
        sealed record PunchReq(string? CompanyCode, int EmployeeId, int CompanyId, double latitude, double longitude, int device_id, string? location, string? Photo);
        sealed record AreaReq(string? CompanyCode, int EmployeeId, int CompanyId, double allowLatitude, double allowLongitude, string? allow_location);
        sealed record LocReq(int EmployeeId, string? CompanyCode, string? latitude, string? longitude);

        /// <summary>
        /// A POST endpoint: checks a Bearer token when one is sent, reads the JSON body, runs the
        /// handler under the store's lock and always answers HTTP 200.
        /// </summary>
        static void Post<T>(WebApplication app, Store s, string path, Func<T, Res> handler)
        {
            app.MapPost(path, async (HttpContext ctx) =>
            {
                Res answer;
                if (!TokenOk(ctx, s))
                    answer = new Res(false, "Login expired");
                else
                {
                    try
                    {
                        var request = await JsonSerializer.DeserializeAsync<T>(ctx.Request.Body, Json) ?? throw new JsonException("Empty body");
                        lock (s)
                            answer = handler(request);
                    }
                    catch (JsonException e)
                    {
                        answer = new Res(false, "Invalid request: " + e.Message);
                    }
                    catch (Exception e)
                    {
                        answer = new Res(false, "Server error: " + e.Message);
                    }
                }
                await ctx.Response.WriteAsJsonAsync<object>(answer, Json);
            });
        }

        static bool TokenOk(HttpContext ctx, Store s)
        {
            var header = ctx.Request.Headers.Authorization.ToString();
            if (!header.StartsWith("Bearer", StringComparison.OrdinalIgnoreCase))
                return true;
            var token = header.Substring(6).Trim();
            return token.Length == 0 || s.D.Employees.Any(e => s.Token(e) == token);
        }

        static string Name(Employee? e) => Store.Text(e, "Name");

        static void Map(WebApplication app, Store s)
        {
            var inv = Store.Inv;

            Post<LoginReq>(app, s, "api/Company/GetServerUrl", r =>
            {
                var ok = s.Company(r.CompanyCode) != null;
                return new Res(ok, ok ? null : "Invalid Client ID") { ["Access_Token"] = null, ["Token_type"] = null, ["Data"] = ok ? new[] { new { url = s.BaseUrl } } : Array.Empty<object>() };
            });

            Post<LoginReq>(app, s, "api/Account/Login", r =>
            {
                var c = s.Company(r.CompanyCode);
                var e = c == null ? null : s.D.Employees.FirstOrDefault(x => x.CompanyId == c.CompanyId && string.Equals(x.UserName, r.UserName?.Trim(), StringComparison.OrdinalIgnoreCase));
                if (c == null || e == null || e.Password != r.Password)
                    return new Res(false, "Invalid User ID or Password") { ["Access_Token"] = null, ["Token_type"] = null, ["Data"] = null };
                return new Res(true, "Login successful")
                {
                    ["Access_Token"] = s.Token(e),
                    ["Token_type"] = "bearer",
                    ["Data"] = new
                    {
                        e.EmployeeId,
                        EmployeeCode = Store.Text(e, "EmpCode"),
                        e.CompanyId,
                        c.CompanyCode,
                        e.UserName,
                        Password = (object?)null,
                        DeviceId = (object?)null,
                        UserRole = (object?)null,
                        MonthId = (string?)null,
                        Attributes = (object?)null,
                        DOB = e.DOB.ToString("dd/MM/yyyy", inv),
                        SrNo = 0,
                        Flag = (object?)null,
                        Status = (object?)null,
                        FromDate = (object?)null,
                        ToDate = (object?)null,
                        Action = (object?)null,
                        leave_approver = s.D.Employees.Any(x => x.ApproverId == e.EmployeeId),
                        e.punchAtten_withloc,
                        e.punchWithPhoto,
                        e.punchAttendance,
                        e.LeaveModule,
                        e.reg_location,
                        AppId = 0,
                        e.misspunch_module
                    }
                };
            });

            Post<ForgotReq>(app, s, "api/Account/ForgotPassword", r =>
            {
                var c = s.Company(r.CompanyCode);
                var e = c == null ? null : s.D.Employees.FirstOrDefault(x => x.CompanyId == c.CompanyId && string.Equals(x.UserName, r.UserName?.Trim(), StringComparison.OrdinalIgnoreCase));
                if (e == null || r.DOB?.Date != e.DOB.Date)
                    return new Res(false, "Details do not match our records") { ["Data"] = null };
                var mail = e.Profile["PersonalDetail"]?["EmailOfficial"]?.GetValue<string>() ?? "";
                var at = mail.IndexOf('@');
                var text = "Password sent to " + (at > 0 ? mail.Substring(0, 1) + "***" + mail.Substring(at) : mail);
                return new Res(true, text) { ["Data"] = text };
            });

            Post<EmpReq>(app, s, "api/Employee/GetMyProfile", r =>
            {
                var e = s.Emp(r.CompanyCode, r.EmployeeID);
                if (e == null)
                    return new Res(false, "Employee not found") { ["Data"] = null };
                var p = e.Profile.DeepClone().AsObject();
                var approver = s.Emp(e.ApproverId);
                p["EmpId"] = e.EmployeeId;
                p["CompanyCode"] = s.CompanyOf(e).CompanyCode;
                p["DOB"] = Dates.Iso(e.DOB);
                p["DOJ"] = e.DOJ.HasValue ? Dates.Iso(e.DOJ.Value) : null;
                p["DOL"] = e.DOL.HasValue ? Dates.Iso(e.DOL.Value) : null;
                p["Photo"] = s.Url(p["Photo"]?.GetValue<string>());
                p["Approver"] = Name(approver);
                p["Approver_id"] = approver?.EmployeeId ?? 0;
                foreach (var key in new[] { "PersonalDetail", "Passport" })
                    p[key] ??= new JsonObject();
                foreach (var key in new[] { "Qualifications", "FamilyMembers", "WokingCompanies", "Documents", "Skills", "Hobbies", "Achievements", "MedicalPolicies" })
                    p[key] ??= new JsonArray();
                foreach (var doc in p["Documents"]!.AsArray())
                    doc!["FilePath"] = s.Url(doc["FilePath"]?.GetValue<string>());
                return new Res(true) { ["Data"] = p };
            });

            Post<DashReq>(app, s, "api/Dashboard/GetAttributes", r =>
            {
                var c = s.Company(r.CompanyCode);
                if (c == null)
                    return new Res(false, "Invalid Client ID") { ["data"] = Array.Empty<object>() };
                var id = c.CompanyId;
                switch (r.Attributes)
                {
                    case "Birthday":
                        var list = new List<object>();
                        foreach (var e in s.D.Employees.Where(x => x.CompanyId == id && (!x.DOL.HasValue || x.DOL.Value.Date >= s.Today)).OrderBy(x => x.EmployeeId))
                        {
                            var next = Birthday(e.DOB, s.Today.Year);
                            if (next < s.Today)
                                next = Birthday(e.DOB, s.Today.Year + 1);
                            var days = (next - s.Today).Days;
                            if (days <= 30)
                                list.Add(new { e.EmployeeId, BirthDate = e.DOB.ToString("dd/MM/yyyy", inv), c.CompanyCode, Name = Name(e), DaysToGo = days });
                        }
                        return new Res(true) { ["data"] = list };
                    case "Holidays":
                        return new Res(true) { ["data"] = s.D.Holidays.Where(h => h.CompanyId == id && h.Date.Year == s.Today.Year).OrderBy(h => h.Date).Select((h, i) => new { index = i + 1, h.HId, HDate = Dates.Iso(h.Date), HolidayDesc = h.Desc, c.CompanyCode, employee_fid = (string?)null }) };
                    case "Announcements":
                        return new Res(true) { ["data"] = s.D.Announcements.Where(a => a.CompanyId == id).OrderByDescending(a => a.Date).Select(a => new { annId = a.Id, annDate = Dates.Iso(a.Date), description = a.Text, subject = a.Title }) };
                    case "News":
                        return new Res(true) { ["data"] = s.D.News.Where(a => a.CompanyId == id).OrderByDescending(a => a.Date).Select(a => new { nId = a.Id, date = Dates.Iso(a.Date), news = a.Text, status = a.Status, title = a.Title }) };
                    case "Newsletters":
                    case "Guidelines":
                        var items = r.Attributes == "Newsletters" ? s.D.Newsletters : s.D.Guidelines;
                        return new Res(true) { ["data"] = items.Where(g => g.CompanyId == id).Select(g => new { g.GId, subject = g.Subject, file_name = s.Url(g.File), c.CompanyCode }) };
                    default:
                        return new Res(false, "Unknown attribute " + r.Attributes) { ["data"] = Array.Empty<object>() };
                }
            });

            Post<DashReq>(app, s, "api/Attendance/GetTopMonths", r =>
            {
                var c = s.Company(r.CompanyCode);
                if (c == null)
                    return new Res(false, "Invalid Client ID") { ["data"] = Array.Empty<object>() };
                var e = s.Emp(r.CompanyCode, r.EmployeeId);
                var joined = e?.DOJ.HasValue == true ? e.DOJ.Value.Year * 100 + e.DOJ.Value.Month : 0;
                var now = s.Today.Year * 100 + s.Today.Month;
                var months = s.D.PayrollMonths.Where(m => m.CompanyId == c.CompanyId && m.Id <= now && m.Id >= joined).OrderByDescending(m => m.Id).Take(6).Select(m =>
                {
                    var n = DateTime.DaysInMonth(m.Month.Year, m.Month.Month);
                    return new
                    {
                        m.Id,
                        start_date = new DateTime(m.Month.Year, m.Month.Month, 1).ToString("dd/MM/yyyy", inv),
                        end_date = new DateTime(m.Month.Year, m.Month.Month, n).ToString("dd/MM/yyyy", inv),
                        month = m.Month.Month,
                        month_desc = m.Month.ToString("MMMM yyyy", inv),
                        tot_days = n.ToString(inv),
                        c.CompanyCode
                    };
                }).ToList();
                return new Res(months.Count > 0, months.Count > 0 ? null : "No months found") { ["data"] = months };
            });

            Post<AttReq>(app, s, "api/Attendance/GetEmployeeDailyAttendance", r =>
            {
                var e = s.Emp(r.CompanyCode, r.EmployeeId);
                if (e == null)
                    return new Res(false, "Employee not found") { ["data"] = null };
                var c = s.CompanyOf(e);
                if (!DateTime.TryParseExact(r.FromDate, "dd/MM/yyyy", inv, System.Globalization.DateTimeStyles.None, out var from)
                    || !DateTime.TryParseExact(r.ToDate, "dd/MM/yyyy", inv, System.Globalization.DateTimeStyles.None, out var to))
                    return new Res(false, "Invalid dates") { ["data"] = null };
                var days = s.Days(c, e, from, to);
                return new Res(true)
                {
                    ["data"] = new
                    {
                        c.CompanyCode,
                        CompanyID = c.CompanyId,
                        e.EmployeeId,
                        Present = (double)days.Count(d => d.Status == "P"),
                        Absent = (double)days.Count(d => d.Status == "AB"),
                        HalfDay = (double)days.Count(d => d.Status == "HD"),
                        WeekOff = (double)days.Count(d => d.Status == "WO"),
                        PaidHolidays = (double)days.Count(d => d.Status == "PH"),
                        OtherLeave = days.Where(d => d.LeaveType != null).GroupBy(d => d.LeaveType!).Select(g => new { leave_type = g.Key, leave_availed = g.Sum(d => d.LeaveDays).ToString(inv) }),
                        WorkingStatusList = days.Select(d => new
                        {
                            Log_In = d.In,
                            Log_Out = d.Out,
                            workingStatus = d.Status,
                            NoOfLateCome = d.Late ? "1" : "0",
                            Date = d.Date.ToString("dd/MM/yyyy", inv),
                            TotalworkHour = ((int)d.Worked.TotalHours).ToString("00", inv) + ":" + d.Worked.Minutes.ToString("00", inv)
                        })
                    }
                };
            });

            Post<EmpReq>(app, s, "api/Payslip/GetMonthList", r =>
            {
                var c = s.Company(r.CompanyCode);
                if (c == null)
                    return new Res(false, "Invalid Client ID") { ["Data"] = Array.Empty<object>() };
                return new Res(true)
                {
                    ["Data"] = s.D.PayrollMonths.Where(m => m.CompanyId == c.CompanyId && m.Processed).OrderByDescending(m => m.Id).Select(m => new
                    {
                        m.Id,
                        Name = m.Month.ToString("MMM-yyyy", inv),
                        start_date = new DateTime(m.Month.Year, m.Month.Month, 1).ToString("dd/MM/yyyy", inv),
                        end_date = new DateTime(m.Month.Year, m.Month.Month, DateTime.DaysInMonth(m.Month.Year, m.Month.Month)).ToString("dd/MM/yyyy", inv)
                    })
                };
            });

            Post<EmpReq>(app, s, "api/Payslip/GetEmployeePayslip", r =>
            {
                var e = s.Emp(r.CompanyCode, r.EmployeeID);
                var m = e == null ? null : s.D.PayrollMonths.FirstOrDefault(x => x.CompanyId == e.CompanyId && x.Id == r.MonthID);
                var slip = e == null || m == null ? null : s.Payslip(e, m);
                return slip == null ? new Res(false, "Payslip not available") { ["Data"] = null } : new Res(true) { ["Data"] = slip };
            });

            Post<EmpReq>(app, s, "api/Leave/GetMemberLeavesDetails", r =>
            {
                var e = s.Emp(r.CompanyCode, r.EmployeeID);
                if (e == null)
                    return new Res(false, "Employee not found") { ["Data"] = Array.Empty<object>(), ["Data1"] = Array.Empty<object>() };
                return new Res(true) { ["Data"] = s.Balances(e), ["Data1"] = new[] { new { short_leave_time = s.CompanyOf(e).ShortLeaveAllowance } } };
            });

            Post<EmpReq>(app, s, "api/Leave/GetLeaveType", r =>
            {
                var c = s.Company(r.CompanyCode);
                if (c == null)
                    return new Res(false, "Invalid Client ID") { ["Data"] = Array.Empty<object>() };
                return new Res(true) { ["Data"] = s.D.LeaveTypes.Where(t => t.CompanyId == c.CompanyId && t.Active).Select(t => new { leavetype = t.Name, leave_type_discription = t.Description }) };
            });

            Post<ListReq>(app, s, "api/Leave/GetLeaveApplications", r =>
            {
                var c = s.Company(r.CompanyCode);
                if (c == null || (r.Flag != "List" && r.Flag != "MyApplicationList"))
                    return new Res(false, c == null ? "Invalid Client ID" : "Unknown flag " + r.Flag) { ["Data"] = Array.Empty<object>() };
                var rows = s.D.LeaveApplications
                    .Where(a => a.CompanyId == c.CompanyId && (r.Flag == "List" ? a.ApproverId : a.EmployeeId) == r.EmployeeId && string.Equals(a.Status, r.Status, StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(a => a.LeaveAppDate).ThenByDescending(a => a.SNo).Select(a => LeaveRow(s, a)).ToList();
                return new Res(true, rows.Count > 0 ? null : "No Data Found") { ["Data"] = rows };
            });

            Post<LeaveReq>(app, s, "api/Leave/InsertLeaveApplication", r =>
            {
                var e = s.Emp(r.CompanyCode, r.EmployeeId);
                var reason = e == null ? "Employee not found" : CheckLeave(s, e, r);
                if (reason != null)
                    return new Res(false, null, reason) { ["Data"] = 0 };
                var isShort = Store.IsShort(r.LeaveType);
                var type = s.Type(e!.CompanyId, r.LeaveType)!;
                var app = new LeaveApp
                {
                    SNo = s.NextLeave++,
                    CompanyId = e.CompanyId,
                    EmployeeId = e.EmployeeId,
                    ApproverId = e.ApproverId,
                    LeaveType = type.Name,
                    LeaveAppDate = r.LeaveAppDate,
                    FromDate = r.FromDate.Date,
                    ToDate = isShort ? r.FromDate.Date : r.ToDate.Date,
                    FirstHalf = r.FirstHalf ?? "From First Half",
                    SecondHalf = r.SecondHalf ?? "To Second Half",
                    TimeFrom = isShort ? r.TimeFrom ?? "" : "",
                    TimeTo = isShort ? r.TimeTo ?? "" : "",
                    Days = isShort ? 0 : Store.LeaveDays(r.FromDate, r.ToDate, r.FirstHalf, r.SecondHalf),
                    Remarks = r.Remarks!.Trim()
                };
                s.D.LeaveApplications.Add(app);
                return new Res(true, "Leave application submitted") { ["Data"] = app.SNo };
            });

            Post<StatusReq>(app, s, "api/Leave/AcceptRejectLeaveApplication", r =>
            {
                var c = s.Company(r.CompanyCode);
                var a = s.D.LeaveApplications.FirstOrDefault(x => x.SNo == r.SrNo && x.CompanyId == c?.CompanyId);
                if (a == null)
                    return new Res(false, "Application not found");
                var error = Transition(a.Status, a.ApproverId, a.EmployeeId, r.EmployeeId, r.Flag, out var next);
                if (error != null)
                    return new Res(false, error);
                a.Status = next;
                a.ApproverStatus = next;
                a.StatusDate = Dates.Parse(r.StatusDate) ?? DateTime.Now;
                a.StatusRemark = r.StatusRemark;
                return new Res(true, "Leave application " + next.ToLowerInvariant()) { ["Data"] = LeaveRow(s, a) };
            });

            Post<StatusReq>(app, s, "api/Leave/DeleteLeaveApplication", r =>
            {
                var c = s.Company(r.CompanyCode);
                var a = s.D.LeaveApplications.FirstOrDefault(x => x.SNo == r.SrNo && x.CompanyId == c?.CompanyId);
                if (a == null || a.Status != "Submitted")
                    return new Res(false, a == null ? "Application not found" : "Application is already " + a.Status) { ["data"] = 0 };
                s.D.LeaveApplications.Remove(a);
                return new Res(true, "Leave application deleted") { ["data"] = 1 };
            });

            Post<ListReq>(app, s, "api/MissPunch/GetMissPunchApplications", r =>
            {
                var c = s.Company(r.CompanyCode);
                if (c == null || (r.Flag != "Received" && r.Flag != "MyApplication"))
                    return new Res(false, c == null ? "Invalid Client ID" : "Unknown flag " + r.Flag) { ["Data"] = Array.Empty<object>() };
                var rows = s.D.MissPunchApplications
                    .Where(m => m.CompanyId == c.CompanyId && (r.Flag == "Received" ? m.ApproverId : m.EmployeeId) == r.EmployeeId && string.Equals(m.Status, r.Status, StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(m => m.ApplicationDate).ThenByDescending(m => m.SNo).Select(m => MissRow(s, m)).ToList();
                return new Res(true, rows.Count > 0 ? null : "No Data Found") { ["Data"] = rows };
            });

            Post<MissReq>(app, s, "api/MissPunch/InsertMissPunchApplication", r =>
            {
                var e = s.Emp(r.CompanyCode, r.EmployeeId);
                var reason = e == null ? "Employee not found" : CheckMissPunch(s, e, r);
                if (reason != null)
                    return new Res(false, null, reason) { ["Data"] = 0 };
                s.D.MissPunchApplications.Add(new MissPunch
                {
                    SNo = s.NextMiss++,
                    CompanyId = e!.CompanyId,
                    EmployeeId = e.EmployeeId,
                    ApproverId = e.ApproverId,
                    ApplicationDate = r.ApplicationDate,
                    MissPunchDate = r.MissPunchDate.Date,
                    TimeIn = r.TimeIn!,
                    TimeOut = r.TimeOut!,
                    ApplicantRemarks = r.ApplicantRemarks!.Trim()
                });
                return new Res(true, "Miss punch application submitted") { ["Data"] = 1 };
            });

            Post<StatusReq>(app, s, "api/MissPunch/UpdateMissPunchApplication", r =>
            {
                var c = s.Company(r.CompanyCode);
                var m = s.D.MissPunchApplications.FirstOrDefault(x => x.SNo == r.SrNo && x.CompanyId == c?.CompanyId);
                if (m == null)
                    return new Res(false, "Application not found") { ["Data"] = Array.Empty<object>() };
                var error = Transition(m.Status, m.ApproverId, m.EmployeeId, r.EmployeeId, r.Flag, out var next);
                if (error != null)
                    return new Res(false, error) { ["Data"] = Array.Empty<object>() };
                m.Status = next;
                m.ApproverStatus = next;
                m.StatusDate = Dates.Parse(r.StatusDate) ?? DateTime.Now;
                m.ApproverRemarks = r.StatusRemark;
                if (next == "Approved")
                    s.AddMissPunchTimes(m);
                return new Res(true, "Miss punch application " + next.ToLowerInvariant()) { ["Data"] = new[] { MissRow(s, m) } };
            });

            Post<PunchReq>(app, s, "api/Attendance/PunchAttendance", r =>
            {
                var e = s.Emp(r.CompanyCode, r.EmployeeId);
                if (e == null)
                    return new Res(false, "Employee not found") { ["Data"] = null };
                if (r.Photo == null ? !e.punchAttendance : !e.punchWithPhoto)
                    return new Res(false, r.Photo == null ? "You are not allowed to punch attendance" : "You are not allowed to punch with photo") { ["Data"] = null };
                var c = s.CompanyOf(e);
                var area = s.D.Areas.FirstOrDefault(a => a.EmployeeId == e.EmployeeId);
                var now = DateTime.Now;
                now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
                var distance = area == null ? 0 : Math.Round(Store.Metres(r.latitude, r.longitude, area.Latitude, area.Longitude));
                string? refusal = null;
                if (e.punchAtten_withloc && area == null)
                    refusal = "Location not registered";
                else if (e.punchAtten_withloc && distance > area!.Radius)
                    refusal = "You are " + distance.ToString(inv) + " m from your registered location";
                var punch = new Punch { EmployeeId = e.EmployeeId, Time = now, Latitude = r.latitude, Longitude = r.longitude, Location = r.location ?? "", Photo = r.Photo };
                if (refusal == null)
                {
                    punch.Id = s.NextPunch++;
                    s.D.Punches.Add(punch);
                }
                var data = new
                {
                    e.EmployeeId,
                    AppId = 0,
                    CompanyId = c.CompanyId.ToString(inv),
                    c.CompanyCode,
                    Date = now.ToString("dd/MM/yyyy", inv),
                    Time = now.ToString("HH:mm:ss", inv),
                    r.Photo,
                    latitude = r.latitude.ToString(inv),
                    longitude = r.longitude.ToString(inv),
                    r.location,
                    flag = refusal == null ? 1 : 0,
                    e.ApproverId,
                    SrNO = punch.Id,
                    geo_fance = e.punchAtten_withloc && area != null,
                    origin_latitude = area?.Latitude.ToString(inv),
                    origin_longitude = area?.Longitude.ToString(inv),
                    distance_limit = area?.Radius.ToString(inv),
                    loc_distance = distance,
                    allow_location = area?.Name,
                    Errormessage = refusal,
                    allowLatitude = area?.Latitude ?? 0,
                    allowLongitude = area?.Longitude ?? 0,
                    shortleaveallowed = 0,
                    StatusDate = (object?)null,
                    StatusRemark = (object?)null,
                    device_id = r.device_id.ToString(inv)
                };
                return refusal == null ? new Res(true, "Attendance punched at " + now.ToString("HH:mm", inv)) { ["Data"] = data } : new Res(false, refusal, refusal) { ["Data"] = data };
            });

            app.MapPost("api/Attendance/UploadPhoto/{code}/{companyId}/{employeeId}", async (HttpContext ctx, string code, string companyId, string employeeId) =>
            {
                Res answer;
                IFormFile? file = null;
                try
                {
                    if (ctx.Request.HasFormContentType)
                        file = (await ctx.Request.ReadFormAsync()).Files.FirstOrDefault();
                }
                catch (Exception)
                {
                }
                var bytes = Array.Empty<byte>();
                if (file != null)
                {
                    using var ms = new MemoryStream();
                    await file.CopyToAsync(ms);
                    bytes = ms.ToArray();
                }
                lock (s)
                {
                    var e = int.TryParse(employeeId, out var id) ? s.Emp(code, id) : null;
                    if (!TokenOk(ctx, s))
                        answer = new Res(false, "Login expired");
                    else if (e == null || companyId != e.CompanyId.ToString(inv))
                        answer = new Res(false, "Employee not found") { ["Data"] = null };
                    else if (!e.punchWithPhoto)
                        answer = new Res(false, "You are not allowed to punch with photo") { ["Data"] = null };
                    else if (bytes.Length == 0)
                        answer = new Res(false, "No photo received") { ["Data"] = null };
                    else
                    {
                        var now = DateTime.Now;
                        var ext = Path.GetExtension(file!.FileName);
                        var name = "punch-" + e.EmployeeId + "-" + s.NextUpload++ + (string.IsNullOrEmpty(ext) ? ".jpg" : ext.ToLowerInvariant());
                        s.Uploads[name] = (bytes, ContentType(name));
                        answer = new Res(true, "Photo uploaded")
                        {
                            ["Data"] = new
                            {
                                e.EmployeeId,
                                AppId = 0,
                                CompanyId = e.CompanyId.ToString(inv),
                                CompanyCode = s.CompanyOf(e).CompanyCode,
                                Date = now.ToString("dd/MM/yyyy", inv),
                                Time = now.ToString("HH:mm:ss", inv),
                                Photo = s.Url(name),
                                flag = 1,
                                e.ApproverId,
                                SrNO = 0,
                                geo_fance = false,
                                shortleaveallowed = 0
                            }
                        };
                    }
                }
                await ctx.Response.WriteAsJsonAsync<object>(answer, Json);
            });

            Post<EmpReq>(app, s, "api/Attendance/GetPunchDetails", r =>
            {
                var e = s.Emp(r.CompanyCode, r.EmployeeID);
                if (e == null)
                    return new Res(false, "Employee not found") { ["Data"] = Array.Empty<object>() };
                return new Res(true) { ["Data"] = s.D.Punches.Where(p => p.EmployeeId == e.EmployeeId).OrderByDescending(p => p.Time).Take(5).Select(p => new { employee_fid = p.EmployeeId, punch_time = p.Time.ToString("dd/MM/yyyy HH:mm:ss", inv) }) };
            });

            Post<AreaReq>(app, s, "api/Attendance/RegisterArea", r =>
            {
                var e = s.Emp(r.CompanyCode, r.EmployeeId);
                if (e == null)
                    return new Res(false, "Employee not found") { ["data"] = null };
                if (!e.reg_location)
                    return new Res(false, "You are not allowed to register a location") { ["data"] = null };
                if (r.allowLatitude == 0 && r.allowLongitude == 0)
                    return new Res(false, "Location not available") { ["data"] = null };
                s.D.Areas.RemoveAll(a => a.EmployeeId == e.EmployeeId);
                s.D.Areas.Add(new Place { CompanyId = e.CompanyId, EmployeeId = e.EmployeeId, Name = r.allow_location ?? "", Latitude = r.allowLatitude, Longitude = r.allowLongitude, Radius = s.CompanyOf(e).AreaRadius });
                return new Res(true, "Location registered") { ["data"] = "Location registered" };
            });

            Post<LocReq>(app, s, "api/Attendance/GetEmployeeLocation", r =>
            {
                var c = s.Company(r.CompanyCode);
                if (c == null)
                    return new Res(false, "Invalid Client ID") { ["location"] = null };
                if (!double.TryParse(r.latitude?.Replace(',', '.'), System.Globalization.NumberStyles.Float, inv, out var lat)
                    || !double.TryParse(r.longitude?.Replace(',', '.'), System.Globalization.NumberStyles.Float, inv, out var lon))
                    return new Res(false, "Invalid coordinates") { ["location"] = null };
                var place = s.D.Areas.Where(a => a.CompanyId == c.CompanyId).Concat(s.D.Places.Where(p => p.CompanyId == c.CompanyId))
                    .Select(p => (p, d: Store.Metres(lat, lon, p.Latitude, p.Longitude))).Where(x => x.d <= x.p.Radius).OrderBy(x => x.d).Select(x => x.p).FirstOrDefault();
                return new Res(true) { ["location"] = place?.Name ?? lat.ToString("F6", inv) + ", " + lon.ToString("F6", inv) };
            });

            app.MapGet("files/{name}", (string name) =>
            {
                lock (s)
                {
                    if (s.Uploads.TryGetValue(name, out var upload))
                        return Results.Bytes(upload.Bytes, upload.Type);
                }
                var path = Path.Combine(s.FilesDir, name);
                if (Path.GetFileName(name) != name || !File.Exists(path))
                    return Results.NotFound();
                return Results.File(path, ContentType(name));
            });
        }

        static string ContentType(string name)
        {
            return new FileExtensionContentTypeProvider().TryGetContentType(name, out var type) ? type : "application/octet-stream";
        }

        static DateTime Birthday(DateTime dob, int year)
        {
            return new DateTime(year, dob.Month, Math.Min(dob.Day, DateTime.DaysInMonth(year, dob.Month)));
        }

        /// <summary>
        /// The application status table; returns the refusal, or null with the new state.
        /// </summary>
        static string? Transition(string status, int approverId, int applicantId, int caller, string? flag, out string next)
        {
            next = status;
            if (status != "Submitted")
                return "Application is already " + status;
            if (flag == "1" || flag == "0")
            {
                if (caller != approverId)
                    return "Not allowed";
                next = flag == "1" ? "Approved" : "Rejected";
                return null;
            }
            if (flag == "2")
            {
                if (caller != applicantId)
                    return "Not allowed";
                next = "Cancelled";
                return null;
            }
            return "Not allowed";
        }

        /// <summary>
        /// Leave validation; returns the refusal or null.
        /// </summary>
        static string? CheckLeave(Store s, Employee e, LeaveReq r)
        {
            var c = s.CompanyOf(e);
            if (string.IsNullOrWhiteSpace(r.Remarks))
                return "Please enter remarks";
            var type = s.Type(c.CompanyId, r.LeaveType);
            var balance = s.Balances(e).FirstOrDefault(b => string.Equals(b.LeaveType, r.LeaveType, StringComparison.OrdinalIgnoreCase));
            if (type == null || balance == null)
                return "Leave type " + r.LeaveType + " is not allocated to you";
            if (!type.Active)
                return "Leave type " + type.Name + " is not active";
            if (e.ApproverId == 0 || s.Emp(e.ApproverId) == null)
                return "No approver is assigned to you";
            var mine = s.D.LeaveApplications.Where(a => a.EmployeeId == e.EmployeeId && (a.Status == "Submitted" || a.Status == "Approved")).ToList();
            if (Store.IsShort(type.Name))
            {
                if (!TimeSpan.TryParseExact(r.TimeFrom, @"hh\:mm", Store.Inv, out var start) || !TimeSpan.TryParseExact(r.TimeTo, @"hh\:mm", Store.Inv, out var end))
                    return "Please enter the short leave time";
                var length = end - start;
                if (length < TimeSpan.Zero)
                    length += TimeSpan.FromDays(1);
                if (length > Store.Allowance(c))
                    return "Short leave may not exceed " + Store.Allowance(c).ToString(@"h\:mm", Store.Inv) + " hours";
                if (balance.AvailableBalance < 1)
                    return "No short leave left this year";
                if (mine.Any(a => Store.IsShort(a.LeaveType) && a.FromDate.Date == r.FromDate.Date))
                    return "Short leave already applied for this day";
                return null;
            }
            if (r.ToDate.Date < r.FromDate.Date)
                return "To date must not be before from date";
            var days = Store.LeaveDays(r.FromDate, r.ToDate, r.FirstHalf, r.SecondHalf);
            if (days <= 0)
                return "Please select valid halves";
            if (Store.Code(type.Name) != "LWP" && days > balance.AvailableBalance)
                return "Insufficient " + type.Name + " balance: " + balance.AvailableBalance.ToString(Store.Inv) + " available, " + days.ToString(Store.Inv) + " applied";
            if (mine.Any(a => !Store.IsShort(a.LeaveType) && a.FromDate.Date <= r.ToDate.Date && r.FromDate.Date <= a.ToDate.Date))
                return "Leave already applied for these dates";
            return null;
        }

        /// <summary>
        /// Miss-punch validation; returns the refusal or null.
        /// </summary>
        static string? CheckMissPunch(Store s, Employee e, MissReq r)
        {
            if (string.IsNullOrWhiteSpace(r.ApplicantRemarks))
                return "Please enter remarks";
            if (e.ApproverId == 0 || s.Emp(e.ApproverId) == null)
                return "No approver is assigned to you";
            if (r.MissPunchDate.Date > s.Today)
                return "Miss punch date cannot be in the future";
            if (e.DOJ.HasValue && r.MissPunchDate.Date < e.DOJ.Value.Date)
                return "Miss punch date is before your joining date";
            if (!TimeSpan.TryParseExact(r.TimeIn, @"hh\:mm", Store.Inv, out var timeIn) || !TimeSpan.TryParseExact(r.TimeOut, @"hh\:mm", Store.Inv, out var timeOut))
                return "Please enter valid times";
            if (timeIn == TimeSpan.Zero && timeOut == TimeSpan.Zero)
                return "Please enter the in time or the out time";
            if (timeIn != TimeSpan.Zero && timeOut != TimeSpan.Zero && timeOut <= timeIn)
                return "Out time must be after in time";
            if (s.D.MissPunchApplications.Any(m => m.EmployeeId == e.EmployeeId && m.MissPunchDate.Date == r.MissPunchDate.Date && (m.Status == "Submitted" || m.Status == "Approved")))
                return "Miss punch already applied for this date";
            return null;
        }

        static object LeaveRow(Store s, LeaveApp a)
        {
            var e = s.Emp(a.EmployeeId);
            var c = s.D.Companies.First(x => x.CompanyId == a.CompanyId);
            return new
            {
                a.SNo,
                a.CompanyId,
                a.EmployeeId,
                c.CompanyCode,
                Emp_Code = Store.Text(e, "EmpCode"),
                MonthId = a.FromDate.Year * 100 + a.FromDate.Month,
                EmployeeName = Name(e),
                Approver = Name(s.Emp(a.ApproverId)),
                a.LeaveType,
                FromDate = Dates.Iso(a.FromDate),
                LeaveAppDate = Dates.Iso(a.LeaveAppDate),
                a.FirstHalf,
                ToDate = Dates.Iso(a.ToDate),
                a.SecondHalf,
                a.TimeFrom,
                a.TimeTo,
                a.Days,
                a.Remarks,
                a.Status,
                a.ApproverStatus,
                shortleaveallowed = (int)Math.Floor(c.ShortLeaveAllowance),
                Errormessage = (object?)null,
                LeaveAppCount = s.D.LeaveApplications.Count(x => x.EmployeeId == a.EmployeeId && x.LeaveType == a.LeaveType && x.FromDate.Year == a.FromDate.Year),
                AppId = 0,
                leavebalance = e == null ? 0 : s.Balances(e).FirstOrDefault(b => b.LeaveType == a.LeaveType)?.AvailableBalance ?? 0,
                flag = ""
            };
        }

        static object MissRow(Store s, MissPunch m)
        {
            return new
            {
                m.SNo,
                m.CompanyId,
                m.EmployeeId,
                m.ApproverId,
                Approver = Name(s.Emp(m.ApproverId)),
                s.D.Companies.First(x => x.CompanyId == m.CompanyId).CompanyCode,
                ApplicationDate = Dates.Iso(m.ApplicationDate),
                MissPunchDate = Dates.Iso(m.MissPunchDate),
                m.TimeIn,
                m.TimeOut,
                m.Status,
                StatusDate = Dates.Iso(m.StatusDate ?? DateTime.MinValue),
                m.ApplicantRemarks,
                m.ApproverRemarks
            };
        }
    }
}
