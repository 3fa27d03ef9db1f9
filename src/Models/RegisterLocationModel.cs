/*
 * Location registration payload with identifiers, current coordinates, a device id and location
 * text; it matches PunchAttendance minus the Photo field.
 */
namespace HRMSApp.Models
{
   public class RegisterLocationModel
    {
        public string CompanyCode { get; set; }

        public int EmployeeId { get; set; }

        public int CompanyId { get; set; }

        public double latitude { get; set; }

        public double longitude { get; set; }

        public int device_id { get; set; }

        public string location { get; set; }
    }
}
