/*
 * Describes a permitted location for an employee: identifiers plus the allowed latitude, longitude
 * and location label.
 */
namespace HRMSApp.Models
{
   public class RegisterLocation
    {
        public string CompanyCode { get; set; }

        public int EmployeeId { get; set; }

        public int CompanyId { get; set; }

        public double allowLatitude { get; set; }

        public double allowLongitude { get; set; }

        public string allow_location { get; set; }
    }
}
