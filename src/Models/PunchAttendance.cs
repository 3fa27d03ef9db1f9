/*
 * Carries one attendance punch: employee and company identifiers, coordinates as doubles, a
 * numeric device id, location text and the photo held as a string.
 */
using Xamarin.Forms;

namespace HRMSApp.Models
{
    public class PunchAttendance
    {
        public string CompanyCode { get; set; }

        public int EmployeeId { get; set; }

        public int CompanyId { get; set; }

        public double latitude { get; set; }

        public double longitude { get; set; }

        public int device_id { get; set; }

        public string location { get; set; }

        public string Photo { get; set; }
    }
}
