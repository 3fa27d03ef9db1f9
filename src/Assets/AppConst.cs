/*
 * Collects the server paths the proxy calls. The paths are relative with no leading slash, and
 * ProxyBase.Resolve joins them to a base by standard Uri resolution. A base ending in a folder and
 * a slash keeps that folder: ".../hr/" plus "api/Account/Login" gives ".../hr/api/Account/Login".
 * Without the final slash the last segment is replaced: ".../hr" gives ".../api/Account/Login".
 */
using System;

namespace HRMSApp.Assets
{
    /// <summary>
    /// Server paths, relative to Settings.ServiceBaseURL (the company lookup itself is relative to
    /// CompanyLookupBaseUrl).
    /// </summary>
    public static class AppConst
    {
        /// <summary>
        /// Where the company lookup goes: the environment variable HRMS_SERVER when set, read on
        /// every lookup.
        /// </summary>
        public static string CompanyLookupBaseUrl
        {
            get
            {
                var url = Environment.GetEnvironmentVariable("HRMS_SERVER");
                // An empty value counts as unset. The value is used as given, so it needs its
                // trailing slash for the relative path to land under it.
                return string.IsNullOrEmpty(url) ? "http://127.0.0.1:5080/" : url;
            }
        }

        /// <summary>
        /// ProxyBase.Resolve compares the url to this exact string and sends it to
        /// CompanyLookupBaseUrl, even after ServiceBaseURL is saved.
        /// </summary>
        public const string GetCompanyUrl = "api/Company/GetServerUrl";
        /// <summary>
        /// This and the later paths go to Settings.ServiceBaseURL once it is set; before that they
        /// fall back to the lookup base too.
        /// </summary>
        public const string EmployeeLoginUrl = "api/Account/Login";
        public const string GetForgotPasswordUrl = "api/Account/ForgotPassword";
        public const string GetMyProfileUrl = "api/Employee/GetMyProfile";
        public const string GetDashbordAttriApiUrl = "api/Dashboard/GetAttributes";
        public const string GetTopMonthsApiUrl = "api/Attendance/GetTopMonths";
        public const string GetEmployeeDailyAttendanceApiUrl = "api/Attendance/GetEmployeeDailyAttendance";
        public const string GetMonthListUrl = "api/Payslip/GetMonthList";
        public const string GetEmployeePayslipUrl = "api/Payslip/GetEmployeePayslip";
        public const string GetMemberLeavesDetailsUrl = "api/Leave/GetMemberLeavesDetails";
        public const string GetLeaveTypeUrl = "api/Leave/GetLeaveType";
        public const string GetLeaveApplicationForApproveUrl = "api/Leave/GetLeaveApplications";
        public const string InsertLeaveApplicationUrl = "api/Leave/InsertLeaveApplication";
        public const string AcceptRejectLeaveApplicationApiUrl = "api/Leave/AcceptRejectLeaveApplication";
        public const string DeleteLeaveApplicationApiUrl = "api/Leave/DeleteLeaveApplication";
        public const string GetMissPunchApplicationForApproveUrl = "api/MissPunch/GetMissPunchApplications";
        public const string InsertMissPunchApplicationUrl = "api/MissPunch/InsertMissPunchApplication";
        public const string UpdateMissPunchApplicationUrl = "api/MissPunch/UpdateMissPunchApplication";
        public const string PunchAttendanceUrl = "api/Attendance/PunchAttendance";

        /// <summary>
        /// {0} CompanyCode, {1} CompanyId, {2} EmployeeId.
        /// </summary>
        public const string UploadPhotoAttendanceUrl = "api/Attendance/UploadPhoto/{0}/{1}/{2}";
        public const string GetPunchDetailsUrl = "api/Attendance/GetPunchDetails";
        public const string RegisterAreaApiUrl = "api/Attendance/RegisterArea";
        public const string GetEmployeeLocationUrl = "api/Attendance/GetEmployeeLocation";

        /// <summary>
        /// Key for the public geocoding service; none is configured.
        /// </summary>
        public const string GooglePlacesKey = "";
    }
}
