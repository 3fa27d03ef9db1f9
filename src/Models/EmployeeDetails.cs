/*
 * Attendance punch data for one employee: date and time as strings, photo, coordinates, approver
 * and serial number, status fields and device id. Two response types with the same shape each
 * carry one of these records as Data.
 */
namespace HRMSApp.Models
{
    public class EmployeeDetails
    {
        public int EmployeeId { get; set; }
        public int AppId { get; set; }
        public string CompanyId { get; set; }
        public string CompanyCode { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string Photo { get; set; }
        public string latitude { get; set; }
        public string longitude { get; set; }
        public string location { get; set; }
        public int flag { get; set; }
        public int ApproverId { get; set; }
        public int SrNO { get; set; }
        public bool geo_fance { get; set; }
        /// <summary>
        /// The origin coordinates and distance_limit are strings, as are latitude and longitude, so
        /// any numeric comparison needs parsing first.
        /// </summary>
        public string origin_latitude { get; set; }
        public string origin_longitude { get; set; }
        public string distance_limit { get; set; }
        /// <summary>
        /// Fields typed object accept any assigned value, whether number, text or null, and need a
        /// cast or conversion before use.
        /// </summary>
        public object loc_distance { get; set; }
        public object allow_location { get; set; }
        public object Errormessage { get; set; }
        public object allowLatitude { get; set; }
        public object allowLongitude { get; set; }
        /// <summary>
        /// shortleaveallowed is a plain int, so it reads zero when unset.
        /// </summary>
        public int shortleaveallowed { get; set; }
        public object StatusDate { get; set; }
        public object StatusRemark { get; set; }
        public string device_id { get; set; }
    }
    /// <summary>
    /// PunchAttendanceResponse and PhotoPunchAttendanceResponse have identical members.
    /// </summary>
    public class PunchAttendanceResponse : CommonResponse
    {
        public EmployeeDetails Data { get; set; }
    }
    public class PhotoPunchAttendanceResponse : CommonResponse
    {
        public EmployeeDetails Data { get; set; }
    }
}
