using HRMSApp.Models;
using Xamarin.Essentials;

namespace HRMSApp.Assets.Helpers
{
    /// <summary>
    /// The signed-in session. UserDetails lives in memory only (the dashboard rebuilds it from
    /// SavedDetails); the rest is kept in Preferences, and setting null removes the key.
    /// </summary>
    public static class Settings
    {
        public static UserModel UserDetails { get; set; }

        /// <summary>
        /// The signed-in user as JSON, written at login.
        /// </summary>
        public static string SavedDetails { get => GetString(nameof(SavedDetails)); set => SetString(nameof(SavedDetails), value); }
        public static string UserName { get => GetString(nameof(UserName)); set => SetString(nameof(UserName), value); }
        public static string Password { get => GetString(nameof(Password)); set => SetString(nameof(Password), value); }
        public static string CompanyCode { get => GetString(nameof(CompanyCode)); set => SetString(nameof(CompanyCode), value); }
        public static string ServiceToken { get => GetString(nameof(ServiceToken)); set => SetString(nameof(ServiceToken), value); }

        /// <summary>
        /// The company's server, answered by the company lookup; every later call goes there.
        /// </summary>
        public static string ServiceBaseURL { get => GetString(nameof(ServiceBaseURL)); set => SetString(nameof(ServiceBaseURL), value); }
        public static bool PunchAttendaceWithLocation { get => Preferences.Get(nameof(PunchAttendaceWithLocation), false); set => Preferences.Set(nameof(PunchAttendaceWithLocation), value); }

        private static string GetString(string key)
        {
            return Preferences.Get(key, (string)null);
        }

        private static void SetString(string key, string value)
        {
            if (value == null)
                Preferences.Remove(key);
            else
                Preferences.Set(key, value);
        }
    }
}
