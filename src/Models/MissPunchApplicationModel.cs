/*
 * Shapes for missed-punch applications. It covers a request with company, employee, Flag and
 * Status, stored application rows, a request to create an application, a request to update one by
 * SRNo with Flag, StatusDate and a remark, and list and insert responses. Dates are DateTime
 * except StatusDate on the create request, which is a string.
 */
using System;
using System.Collections.Generic;

namespace HRMSApp.Models
{
    /// <summary>
    /// Declares no members.
    /// </summary>
    public class MissPunchApplicationModel
    {
    }

    public class MissPunchAppliRequest
    {
        public string CompanyCode { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public string Flag { get; set; }
        public string Status { get; set; }
    }

    [Serializable]
    public class MissPunchAppliDetails
    {
        public int SNo { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public int ApproverId { get; set; }
        public string Approver { get; set; }
        public string CompanyCode { get; set; }
        public DateTime ApplicationDate { get; set; }
        public DateTime MissPunchDate { get; set; }
        /// <summary>
        /// TimeIn and TimeOut are strings, not DateTime, so clock values need parsing before
        /// comparison.
        /// </summary>
        public string TimeIn { get; set; }
        public string TimeOut { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// StatusDate is a non-nullable DateTime, so an unset value reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime StatusDate { get; set; }
        public string ApplicantRemarks { get; set; }
        public string ApproverRemarks { get; set; }
    }

    [Serializable]
    public class MissPunchApplicationRequestModel
    {
        public string CompanyCode { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public string Approver { get; set; }
        public string Status { get; set; }
        public string TimeIn { get; set; }
        public string TimeOut { get; set; }
        public DateTime ApplicationDate { get; set; }
        public DateTime MissPunchDate { get; set; }
        /// <summary>
        /// StatusDate is a string here, unlike the DateTime used in the details and update types.
        /// </summary>
        public string StatusDate { get; set; }
        public string ApplicantRemarks { get; set; }
    }

    [Serializable]
    public class MissPunchApplicationUpdateRequestModel
    {
        public string CompanyCode { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public int SRNo { get; set; }
        public string Flag { get; set; }
        public DateTime StatusDate { get; set; }
        public string StatusRemark { get; set; }
    }

    public class MissPunchAppliResponse : CommonResponse
    {
        /// <summary>
        /// The list starts empty, so a new response has zero rows rather than null.
        /// </summary>
        public MissPunchAppliResponse()
        {
            Data = new List<MissPunchAppliDetails>();
        }
        public List<MissPunchAppliDetails> Data { get; set; }
    }

    public class InsertMissPunchResponse : CommonResponse
    {
        /// <summary>
        /// The nullable int lets the response hold no value, which is distinct from zero.
        /// </summary>
        public int? Data { get; set; }
    }
}
