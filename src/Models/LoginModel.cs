/*
 * Login credentials: company code, user name and password, all as strings.
 */
namespace HRMSApp.Models
{
    public class LoginModel
    {
        public string CompanyCode { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
