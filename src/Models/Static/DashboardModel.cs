using HRMSApp.Models.Enums;

namespace HRMSApp.Models.Static
{
    /// <summary>
    /// One dashboard tile: caption, icon and the screen it opens.
    /// </summary>
    public class DashboardModel
    {
        public string Title { get; set; }
        public string Image { get; set; }
        public DashboardEnum DashboardNavType { get; set; }
    }
}
