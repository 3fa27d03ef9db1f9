using System.Collections.Generic;

namespace HRMSApp.Models
{
    /// <summary>
    /// Encoded polyline string; it must be decoded into points before drawing.
    /// </summary>
    public class OverviewPolyline
    {
        public string points { get; set; }
    }

    public class Route
    {
        public string copyrights { get; set; }
        public OverviewPolyline overview_polyline { get; set; }
        public string summary { get; set; }
        public List<object> warnings { get; set; }
        public List<object> waypoint_order { get; set; }
    }

    /// <summary>
    /// Directions reply; routes may be empty when status is not OK.
    /// </summary>
    public class CoordinatesModel
    {
        public List<Route> routes { get; set; }
        public string status { get; set; }
    }
}
