/*
 * Same shape as PunchDetails: an employee id with a punch time string, wrapped in a response whose
 * list starts empty.
 */
using System.Collections.Generic;

namespace HRMSApp.Models
{
    public class RegisterDetails
    {
        public int employee_fid { get; set; }

        public string punch_time { get; set; }

    }

    public class RegisterDetailsResponse : CommonResponse
    {
        /// <summary>
        /// Data begins as an empty list rather than null, so a freshly built response can be
        /// iterated without a null check.
        /// </summary>
        public RegisterDetailsResponse()
        {
            Data = new List<RegisterDetails>();
        }
        public List<RegisterDetails> Data { get; set; }
    }
}
