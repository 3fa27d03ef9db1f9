/*
 * Holiday entries with a date, description, company code and an index field, and a response that
 * wraps them in a list.
 */
using System;
using System.Collections.Generic;

namespace HRMSApp.Models
{
    public class HolidayModel
    {
        public int index { get; set; }
        public int HId { get; set; }
        public DateTime HDate { get; set; }
        public string HolidayDesc { get; set; }
        public string CompanyCode { get; set; }
        public string employee_fid { get; set; }
    }
    public class HolidayResponseModel : CommonResponse
    {
        public IList<HolidayModel> data { get; set; }
        /// <summary>
        /// A new response holds zero holidays rather than a null list.
        /// </summary>
        public HolidayResponseModel()
        {
            data = new List<HolidayModel>();
        }
    }
}
