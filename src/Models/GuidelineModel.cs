/*
 * Guideline documents, each a subject with a file_name and company code, and a response that
 * carries them as a list.
 */
using System.Collections.Generic;

namespace HRMSApp.Models
{
    public class GuidelineModel
    {
        public int GId { get; set; }
        public string subject { get; set; }
        public string file_name { get; set; }
        public string CompanyCode { get; set; }
    }
    public class GuidelinesResponseModel : CommonResponse
    {
        public IList<GuidelineModel> data { get; set; }
        /// <summary>
        /// The list starts empty rather than null.
        /// </summary>
        public GuidelinesResponseModel()
        {
            data = new List<GuidelineModel>();
        }
    }
}
