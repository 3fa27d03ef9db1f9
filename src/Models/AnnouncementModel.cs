/*
 * Announcement records, each with a date, subject and description, and a response type that
 * carries them as a list.
 */
using System;
using System.Collections.Generic;

namespace HRMSApp.Models
{
    public class AnnouncementModel
    {
        public int annId { get; set; }
        public DateTime annDate { get; set; }
        public string description { get; set; }
        public string subject { get; set; }
    }
    public class AnnouncementResponseModel : CommonResponse
    {
        public IList<AnnouncementModel> data { get; set; }
        /// <summary>
        /// A new response starts with an empty list rather than null.
        /// </summary>
        public AnnouncementResponseModel()
        {
            data = new List<AnnouncementModel>();
        }
    }
}
