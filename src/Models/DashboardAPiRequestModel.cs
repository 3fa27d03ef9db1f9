/*
 * Request fields naming a company and an employee, plus an Attributes string, for a dashboard
 * call.
 */
namespace HRMSApp.Models
{
    public class DashboardAPiRequestModel
    {
        public string CompanyCode { get; set; }
        public int CompanyID { get; set; }
        public string Attributes { get; set; }
        public int EmployeeId { get; set; }
    }
}
