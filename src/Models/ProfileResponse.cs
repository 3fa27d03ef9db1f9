/*
 * Wraps a single Profile payload in the common response fields.
 */
namespace HRMSApp.Models
{
    public class ProfileResponse : CommonResponse
    {
        public Profile Data { get; set; }
    }
}
