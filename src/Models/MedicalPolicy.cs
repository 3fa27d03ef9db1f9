/*
 * Holds one medical insurance policy's details. Every field is a string, including premium, sum
 * assured and both dates, so any arithmetic or date comparison needs parsing first.
 */
namespace HRMSApp.Models
{
    public class MedicalPolicy
    {
        public string PolicyNo { get; set; }
        public string policy_plan { get; set; }
        public string InsuranceCompName { get; set; }
        public string CardNo { get; set; }
        public string PremiumAmt { get; set; }
        public string SumAssured { get; set; }
        public string PolicyIssueDate { get; set; }
        public string PolicyExpiryDate { get; set; }
        public string RemarkPolicy { get; set; }
    }
    
}
