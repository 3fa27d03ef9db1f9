/*
 * Models for months, monthly attendance summaries and leave deletion. TopMonthsResponseModel
 * returns month rows. AttendenceRequestModel names company, employee, Action, month and a date
 * range. AttendenceModel holds day counts, per-type leave and a per-day status list.
 * DeleteLeaveInputModel sends SrNo with company identifiers, and its response returns an int.
 */
using System;
using System.Collections.Generic;

namespace HRMSApp.Models
{
    public class MonthsModel
    {
        public int Id { get; set; }
        /// <summary>
        /// start_date, end_date and tot_days are strings, so date or day arithmetic needs parsing
        /// first.
        /// </summary>
        public string start_date { get; set; }
        public string end_date { get; set; }
        public int month { get; set; }
        public string month_desc { get; set; }
        public string tot_days { get; set; }
        public string CompanyCode { get; set; }
    }
    public class TopMonthsResponseModel : CommonResponse
    {
        /// <summary>
        /// Unlike the other list responses, data has no constructor default and stays null until
        /// assigned.
        /// </summary>
        public IList<MonthsModel> data { get; set; }
    }

    public class AttendenceRequestModel
    {
        
        public string CompanyCode { get; set; }
        public int CompanyID { get; set; }
        public string Action { get; set; }
        public int EmployeeId { get; set; }
        public int MonthID { get; set; }
        /// <summary>
        /// FromDate and ToDate are strings, unlike the DateTime fields in the leave and miss-punch
        /// models.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
    }
    public class AttendenceRespnseModel:CommonResponse
    {
        public AttendenceModel data { get; set; }
    }
    public class AttendenceModel
    {
        public string CompanyCode { get; set; }
        public int CompanyID { get; set; }
        public int EmployeeId { get; set; }
        /// <summary>
        /// Day counts are doubles, so fractional amounts such as 0.5 fit.
        /// </summary>
        public double Present { get; set; }
        public double Absent { get; set; }
        public double HalfDay { get; set; }
        public double WeekOff { get; set; }
        public double PaidHolidays { get; set; }
        /// <summary>
        /// Neither list has a default, so either may be null.
        /// </summary>
        public IList<OtherLeveModel> OtherLeave { get; set; }
        public IList<WorkingStatusModel> WorkingStatusList { get; set; }
    }
    public class OtherLeveModel
    {
        public string leave_type { get; set; }
        public string leave_availed { get; set; }
    }
    public class WorkingStatusModel
    {
        /// <summary>
        /// Every per-day value, including times, lateness count and total hours, is a string.
        /// </summary>
        public string Log_In { get; set; }
        public string Log_Out { get; set; }
        public string workingStatus { get; set; }
        public string NoOfLateCome { get; set; }
        public string Date { get; set; }
        public string TotalworkHour { get; set; }
    }
    public class LeaveDisplayModel
    {
        public string code { get; set; }
        public string des { get; set; }
        public string count { get; set; }
    }
    public class DeleteLeaveInputModel
    {
        public int SrNo { get; set; }
        public int CompanyId { get; set; }
        public string CompanyCode { get; set; }
    }

    public class DeleteLeaveReseponseModel : CommonResponse
    {
        /// <summary>
        /// data is a plain int, so it reads zero when unset.
        /// </summary>
        public int data { get; set; }
    }
}
