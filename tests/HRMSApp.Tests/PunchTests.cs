/*
 * Takes punch, photo and register-location actions through the phone, comparing the "Last 5
 * Punches" rows from before and after each action. RequestLog listens to every HttpClient request
 * started in the process and keeps its path and JSON text body, so the tests can read what the app
 * sent. That log is one static queue: the constructor clears it before each test, and tests clear
 * it again just before a step whose requests must stand alone. Gps sets the phone's position, and
 * Photo gives the camera a picture file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;
using static HRMSApp.Tests.AppSession;

namespace HRMSApp.Tests
{
    /// <summary>
    /// Punch attendance, photo attendance and register location, through the phone and the HR
    /// server stand-in. The requests the app sends are recorded to check what reached the server.
    /// </summary>
    public class PunchTests
    {
        /// <summary>
        /// The office position. In PunchOutsideTheRegisteredAreaShowsTheRefusal a punch 0.01 degree
        /// of latitude north (about 1.1 km) is refused, and one 0.001 degree north (about 110 m) is
        /// accepted.
        /// </summary>
        private const double OfficeLat = 19.1136, OfficeLon = 72.8697;

        public PunchTests()
        {
            // xUnit builds a new instance for each test, so this empties the shared static log
            // before every test.
            Requests.Clear();
        }

        [Fact]
        public void PunchAtAPositionAppearsFirstInTheLastFive()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("asharma", "Anita@123");
                phone.Gps(19.2, 72.95);
                var before = LastPunches(phone.Tap(phone.Find("tap PUNCH ATTENDANCE")));
                Assert.Contains("== PUNCH ATTENDANCE", phone.Screen());
                Assert.Contains(DateTime.Today.ToString("dd-MMM-yyyy"), phone.Screen());

                var screen = phone.Tap(phone.Find("button Punch Attendance"));

                // Toast returns the time text after the prefix. The new first row must start with
                // today's date followed by that same time.
                var time = Toast(screen, "Attendance punched at ");
                var after = LastPunches(screen);
                Assert.StartsWith(DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " " + time, after[0]);
                // The earlier rows move down by one, and the oldest one drops off.
                Assert.Equal(before.Take(4), after.Skip(1));
                // Single needs exactly one punch request in the log, which the constructor's Clear
                // makes possible.
                var punch = JsonDocument.Parse(Requests.Single(r => r.Path.EndsWith("/PunchAttendance")).Body).RootElement;
                Assert.Equal(19.2, punch.GetProperty("latitude").GetDouble());
                // With no registered area nearby, the location is the coordinates with six
                // decimals, and no photo is sent.
                Assert.Equal("19.200000, 72.950000", punch.GetProperty("location").GetString());
                Assert.Equal(JsonValueKind.Null, punch.GetProperty("Photo").ValueKind);
            }
        }

        [Fact]
        public async Task PhotoPunchUploadsThePictureAndIsRecorded()
        {
            // A unique temp file name keeps test runs apart. The bytes are later compared one for
            // one with what the server returns.
            var picture = Path.Combine(Path.GetTempPath(), "hrms-punch-" + Guid.NewGuid().ToString("N") + ".png");
            var bytes = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 1, 2, 3, 4, 5 };
            File.WriteAllBytes(picture, bytes);
            try
            {
                using (var session = new AppSession())
                {
                    var phone = session.Phone;
                    session.Login("asharma", "Anita@123");
                    phone.Gps(OfficeLat, OfficeLon);
                    var before = LastPunches(phone.Tap(phone.Find("tap PHOTO ATTENDANCE")));
                    Assert.Contains("== PHOTO ATTENDANCE", phone.Screen());

                    // No picture given to the camera: the photo is cancelled and nothing is sent.
                    Requests.Clear();
                    var screen = phone.Tap(phone.Find("button Punch Attendance"));
                    Assert.DoesNotContain(Requests, r => r.Path.Contains("/Attendance/"));
                    Assert.Equal(before, LastPunches(screen));

                    phone.Photo(picture);
                    screen = phone.Tap(phone.Find("button Punch Attendance"));

                    Toast(screen, "Attendance punched at ");
                    Assert.StartsWith(DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), LastPunches(screen)[0]);
                    Assert.Contains(Requests, r => r.Path.EndsWith("/UploadPhoto/ACME/1/101"));
                    var punch = JsonDocument.Parse(Requests.Single(r => r.Path.EndsWith("/PunchAttendance")).Body).RootElement;
                    Assert.Equal("Acme Head Office", punch.GetProperty("location").GetString());
                    using (var http = new HttpClient())
                    {
                        // The punch's Photo value is a URL; downloading from it must give back
                        // exactly the bytes written to the file.
                        Assert.Equal(bytes, await http.GetByteArrayAsync(punch.GetProperty("Photo").GetString()));
                    }
                }
            }
            finally
            {
                // The temp file is deleted even when an assert fails.
                File.Delete(picture);
            }
        }

        [Fact]
        public void RegisterLocationStoresTheAreaAndTheLookupNamesIt()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("rverma", "Rahul@123");
                phone.Gps(19.2, 72.95);
                var screen = phone.Tap(phone.Find("tap REGISTER LOCATION"));
                Assert.Contains("== REGISTER LOCATION", screen);
                Assert.Contains("19.200000, 72.950000", screen);

                screen = phone.Tap(phone.Find("button Register Location"));
                Assert.Contains("-- toast: Location registered", screen);

                // 50 m away the address is the registered area's name, and he may punch there.
                phone.Back();
                // 0.0004 degree of latitude is about 44 m. There the address shows the registered
                // area's name, which is the coordinate text taken when it was registered.
                phone.Gps(19.2004, 72.95);
                screen = phone.Tap(phone.Find("tap PUNCH ATTENDANCE"));
                Assert.Contains("\n19.200000, 72.950000\n", screen);
                Toast(phone.Tap(phone.Find("button Punch Attendance")), "Attendance punched at ");
            }
        }

        [Fact]
        public void PunchOutsideTheRegisteredAreaShowsTheRefusal()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("rverma", "Rahul@123");
                phone.Gps(OfficeLat + 0.01, OfficeLon);
                var before = LastPunches(phone.Tap(phone.Find("tap PUNCH ATTENDANCE")));

                // The refusal toast starts with "You are " and adds no row.
                var screen = phone.Tap(phone.Find("button Punch Attendance"));
                Assert.Contains("-- toast: You are ", screen);
                Assert.Equal(before, LastPunches(screen));

                // Back inside the area after a refresh, the punch is taken.
                phone.Gps(OfficeLat + 0.001, OfficeLon);
                // After moving back inside the area, the reload shows the office's name in place
                // of the coordinates.
                Assert.Contains("Acme Head Office", phone.Tap(phone.Find("tap reload")));
                screen = phone.Tap(phone.Find("button Punch Attendance"));
                Toast(screen, "Attendance punched at ");
                Assert.Equal(before.Take(4), LastPunches(screen).Skip(1));
            }
        }

        [Fact]
        public void WithNoPositionNothingIsSent()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login("asharma", "Anita@123");
                // No Gps call is made, so the phone has no position.
                foreach (var tile in new[] { "PUNCH ATTENDANCE", "REGISTER LOCATION" })
                {
                    phone.Tap(phone.Find("tap " + tile));
                    // Cleared after the page has opened, so only the button's requests would
                    // count.
                    Requests.Clear();
                    var screen = phone.Tap(phone.Find("button " + (tile == "REGISTER LOCATION" ? "Register Location" : "Punch Attendance")));
                    Assert.Contains("-- toast: Unable to get your location", screen);
                    Assert.Empty(Requests);
                    phone.Back();
                }
            }
        }

        /// <summary>
        /// The rows under "Last 5 Punches:", newest first.
        /// </summary>
        private static List<string> LastPunches(string screen)
        {
            // Skips to the heading and takes the lines under it until a blank line or a marker
            // line that starts with "--".
            return Lines(screen).SkipWhile(l => l != "Last 5 Punches:").Skip(1).TakeWhile(l => l.Length > 0 && !l.StartsWith("--")).ToList();
        }

        /// <summary>
        /// The rest of the toast line that starts with prefix; fails when there is none.
        /// </summary>
        private static string Toast(string screen, string prefix)
        {
            var line = Lines(screen).FirstOrDefault(l => l.StartsWith("-- toast: " + prefix));
            Assert.True(line != null, "No toast " + prefix + " in:\n" + screen);
            // Only the text after the prefix is returned.
            return line.Substring(("-- toast: " + prefix).Length);
        }

        private static readonly RequestLog Requests = new RequestLog();

        /// <summary>
        /// Every HTTP request the app starts: its path, and its body when that is JSON text.
        /// </summary>
        private sealed class RequestLog : ConcurrentQueue<(string Path, string Body)>, IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public RequestLog()
            {
                // AllListeners reports listeners that already exist and any created later, so this
                // catches the HttpClient listener whenever it appears.
                DiagnosticListener.AllListeners.Subscribe(this);
            }

            public void OnNext(DiagnosticListener listener)
            {
                // Only the listener that HttpClient's handler publishes is followed; others are
                // ignored.
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this);
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                // Only request-start events are kept; response and exception events are skipped.
                if (e.Key != "System.Net.Http.HttpRequestOut.Start")
                    return;
                // The event payload is an anonymous type, so its Request property is read through
                // reflection.
                var request = (HttpRequestMessage)e.Value.GetType().GetProperty("Request").GetValue(e.Value);
                // Only StringContent bodies are read as text; other content, or none, is logged
                // with a null body.
                var body = request.Content is StringContent ? request.Content.ReadAsStringAsync().Result : null;
                // AbsolutePath leaves out the host and the query, so tests match on the path
                // alone.
                Enqueue((request.RequestUri.AbsolutePath, body));
            }

            public void OnCompleted() { }

            public void OnError(Exception error) { }
        }
    }
}
