/*
 * Describes the signed-in user carried in LoginResponse: employee and company identifiers and
 * codes, loosely typed fields, and boolean flags for features such as leave approval, punching
 * with location or photo, and location registration.
 */
using System;

namespace HRMSApp.Models
{
    public class UserModel
    {
        public int EmployeeId { get; set; }

        public string EmployeeCode { get; set; }

        public int CompanyId { get; set; }

        public string CompanyCode { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// This and the other object-typed fields have no fixed type, so callers must check or
        /// convert whatever value was assigned.
        /// </summary>
        public object Password { get; set; }

        public object DeviceId { get; set; }

        public object UserRole { get; set; }

        public string MonthId { get; set; }

        public object Attributes { get; set; }

        public object DOB { get; set; }

        public int SrNo { get; set; }

        public object Flag { get; set; }

        public object Status { get; set; }

        public object FromDate { get; set; }

        public object ToDate { get; set; }

        public object Action { get; set; }

        public bool leave_approver { get; set; }

        public bool punchAtten_withloc { get; set; }

        public bool punchWithPhoto { get; set; }

        public bool punchAttendance { get; set; }

        public bool LeaveModule { get; set; }

        public bool reg_location { get; set; }

        public int AppId { get; set; }

        public bool misspunch_module { get; set; }
    }


}
