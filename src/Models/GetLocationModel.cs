/*
 * Request sending an employee's coordinates as strings along with a company code, and a response
 * returning a location string.
 */
namespace HRMSApp.Models
{
    public class GetLocationRequestModel
    {
        public int EmployeeId { get; set; }
        public string CompanyCode { get; set; }
        public string latitude { get; set; }
        public string longitude { get; set; }
    }
    public class GetLocationResponseModel : CommonResponse
    {
        public string location { get; set; }
    }

}
