/*
 * Request and response shapes for leave. It covers leave types, per-type balances with a separate
 * short-leave list, application rows, a request for listing by company, employee, SrNo, Flag and
 * Status, and a request carrying a new application. Listing responses seed their lists empty in
 * the constructor, and InsertLeaveResponse returns a nullable int.
 */
using System;
using System.Collections.Generic;

namespace HRMSApp.Models
{
    /// <summary>
    /// Declares no members.
    /// </summary>
    public class LeaveApplicationModel
    {
    }

    public class LeaveTypeModel
    {
        public string leavetype { get; set; }
        public string leave_type_discription { get; set; }
    }

    public class LeaveTypeResponse : CommonResponse
    {
        /// <summary>
        /// Data is assigned here even though its property is declared below; member order does not
        /// matter, and a new response starts with an empty list.
        /// </summary>
        public LeaveTypeResponse()
        {
            Data = new List<LeaveTypeModel>();
        }
        public List<LeaveTypeModel> Data { get; set; }
    }

    public class MemberLeavesDetails
    {
        public string LeaveType { get; set; }
        /// <summary>
        /// Balance columns are doubles, so fractional amounts such as 0.5 can be held.
        /// </summary>
        public double CurrentBalance { get; set; }
        public double AllreadyApplied { get; set; }
        public double AvailableBalance { get; set; }
        public double ApplyingFor { get; set; }
        public double ClosingBalance { get; set; }
        public string CompanyCode { get; set; }
        public Boolean Status { get; set; }
    }

    public class MemberShortLeavesDetails
    {
        /// <summary>
        /// short_leave_time is a double and lives in its own list, Data1, apart from the per-type
        /// balances.
        /// </summary>
        public double short_leave_time { get; set; }
    }
    public class MemberLeavesResponse : CommonResponse
    {
        /// <summary>
        /// Both lists start empty, so a response without short-leave rows still exposes an empty
        /// Data1 rather than null.
        /// </summary>
        public MemberLeavesResponse()
        {
            Data = new List<MemberLeavesDetails>();
            Data1 = new List<MemberShortLeavesDetails>();
        }
        public List<MemberLeavesDetails> Data { get; set; }
        public List<MemberShortLeavesDetails> Data1 { get; set; }

    }

    public class LeaveAppliRequest
    {
        public string CompanyCode { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public int SrNo { get; set; }
        public string Flag { get; set; }
        public string Status { get; set; }
    }

    /// <summary>
    /// [Serializable] marks the type for runtime serializers that require the attribute.
    /// </summary>
    [Serializable]
    public class LeaveAppliDetails
    {
        public int SNo { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public string CompanyCode { get; set; }
        public string Emp_Code { get; set; }
        public int MonthId { get; set; }
        public string EmployeeName { get; set; }
        public string Approver { get; set; }
        public string LeaveType { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime LeaveAppDate { get; set; }
        public string FirstHalf { get; set; }
        public DateTime ToDate { get; set; }
        public string SecondHalf { get; set; }
        /// <summary>
        /// TimeFrom and TimeTo are strings here, while LeaveApplicationRequestModel types them as
        /// object, so moving values between the two needs a conversion.
        /// </summary>
        public String TimeFrom { get; set; }
        public String TimeTo { get; set; }
        public double Days { get; set; }
        public string Remarks { get; set; }
        public string Status { get; set; }
        public string ApproverStatus { get; set; }
        public int shortleaveallowed { get; set; }
        public object Errormessage { get; set; }
        public int LeaveAppCount { get; set; }
        public int AppId { get; set; }
        public double leavebalance { get; set; }
        public string flag { get; set; }
    }
    [Serializable]
    public class LeaveApplicationRequestModel
    {
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public string CompanyCode { get; set; }
        public string Emp_Code { get; set; }
        public string EmployeeName { get; set; }
        public string Approver { get; set; }
        public string LeaveType { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime LeaveAppDate { get; set; }
        public string FirstHalf { get; set; }
        public DateTime ToDate { get; set; }
        public string SecondHalf { get; set; }
        /// <summary>
        /// Typed object, these accept a string, a TimeSpan or null alike, and nothing here checks
        /// which.
        /// </summary>
        public Object TimeFrom { get; set; }
        public Object TimeTo { get; set; }
        public double Days { get; set; }
        public string Remarks { get; set; }
        public string status { get; set; }
        public string ApproverStatus { get; set; }
        public object Errormessage { get; set; }
        public double leavebalance { get; set; }
        public string flag { get; set; }
    }

    public class LeaveAppliResponse : CommonResponse
    {
        public LeaveAppliResponse()
        {
            Data = new List<LeaveAppliDetails>();
        }
        public List<LeaveAppliDetails> Data { get; set; }
    }

    public class InsertLeaveResponse : CommonResponse
    {
        /// <summary>
        /// Data is a nullable int, so a response can carry no value at all, which is distinct from
        /// zero.
        /// </summary>
        public int? Data { get; set; }
    }
}
