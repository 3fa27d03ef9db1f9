/*
 * Newsletter entries, each a subject with a file_name and company code, and a response that holds
 * them as a list.
 */
using System.Collections.Generic;

namespace HRMSApp.Models
{
    public class NewsLetterModel
    {
        public int GId { get; set; }
        public string subject { get; set; }
        public string file_name { get; set; }
        public string CompanyCode { get; set; }
    }
    public class NewsLetterResponseModel : CommonResponse
    {
        public IList<NewsLetterModel> data { get; set; }
        /// <summary>
        /// Data starts empty rather than null.
        /// </summary>
        public NewsLetterResponseModel()
        {
            data = new List<NewsLetterModel>();
        }
    }
}
