/*
 * Password recovery request keyed by company code, user name and date of birth, and a response
 * whose Data is a single string.
 */
using System;

namespace HRMSApp.Models
{
    public class ForgotPasswordRequest
    {
        public string CompanyCode { get; set; }
        public string UserName { get; set; }
        public DateTime DOB { get; set; }
    }
    public class ForgotPasswordResponse : CommonResponse
    {
        public string Data { get; set; }
    }
}
