/*
 * Lists punch records, each pairing an employee id with its punch time as a string.
 */
using System.Collections.Generic;

namespace HRMSApp.Models
{
    public class PunchDetails
    {
        public int employee_fid { get; set; }

        public string punch_time { get; set; }

    }

    public class PunchDetailsResponse : CommonResponse
    {
        /// <summary>
        /// Data starts as an empty list rather than null, so a new response can be iterated at once
        /// unless a caller later assigns null.
        /// </summary>
        public PunchDetailsResponse()
        {
            Data = new List<PunchDetails>();
        }
        public List<PunchDetails> Data { get; set; }
    }
}
