namespace HRMSApp.Models
{
    /// <summary>
    /// Decision on a leave application: Flag "1" accepts, "0" rejects and "2" cancels the
    /// application numbered SrNo.
    /// </summary>
    public class AcceptRejectLeaveRequestModel
    {
        public string CompanyCode { get; set; }
        public int EmployeeId { get; set; }
        public int CompanyId { get; set; }
        public string Flag { get; set; }
        public int SrNo { get; set; }
        public string StatusRemark { get; set; }
        public string StatusDate { get; set; }
    }
}
