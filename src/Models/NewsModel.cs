/*
 * News items with a date, title, text and status, and a response that carries them as a list.
 */
using System;
using System.Collections.Generic;

namespace HRMSApp.Models
{
    public class NewsModel
    {
        public int nId { get; set; }
        public DateTime date { get; set; }
        public string news { get; set; }
        public string status { get; set; }
        public string title { get; set; }
    }
    public class NewsResponseModel : CommonResponse
    {
        public IList<NewsModel> data { get; set; }
        /// <summary>
        /// A new response starts with an empty list, not null.
        /// </summary>
        public NewsResponseModel()
        {
            data = new List<NewsModel>();
        }
    }
}
