/*
 * Adds a single string payload, named data in lower case, to the common response fields.
 */
namespace HRMSApp.Models
{
    public class RegisterLocationResponseModel : CommonResponse
    {
        public string data { get; set; }
    }
}
