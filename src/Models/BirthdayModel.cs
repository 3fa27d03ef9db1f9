/*
 * Birthday entries per employee, with the birth date kept as a string and a DaysToGo count, and a
 * response that carries them as a list.
 */
using System.Collections.Generic;

namespace HRMSApp.Models
{
    public class BirthdayModel
    {
        public int EmployeeId { get; set; }
        public string BirthDate { get; set; }
        public string CompanyCode { get; set; }
        public string Name { get; set; }
        public int DaysToGo { get; set; }
    }
    public class BirthdayResponseModel : CommonResponse
    {
        public IList<BirthdayModel> data { get; set; }
        /// <summary>
        /// A new response starts with an empty list rather than null.
        /// </summary>
        public BirthdayResponseModel()
        {
            data = new List<BirthdayModel>();
        }
    }
}
