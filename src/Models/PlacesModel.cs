/*
 * Nested shapes for a place lookup reply. PlacesModel holds a plus code, a list of results and a
 * status string. Each result has address components, a formatted address, geometry with a lat/lng
 * location, a place id and type tags. PlacesBarAddressModel holds a single result, and
 * UserLocationModel is a plain latitude/longitude pair.
 */
using System.Collections.Generic;

namespace HRMSApp.Models
{
    public class PlacesModel
    {
        public PlusCode plus_code { get; set; }
        public List<PlacesResult> results { get; set; }
        public string status { get; set; }
    }
    public class PlusCode
    {
        public string compound_code { get; set; }
        public string global_code { get; set; }
    }
    public class PlacesResult
    {
        public List<AddressComponent> address_components { get; set; }
        public string formatted_address { get; set; }
        public Geometry geometry { get; set; }
        public string place_id { get; set; }
        public PlusCode plus_code { get; set; }
        /// <summary>
        /// types is a list, so one result can carry several string tags.
        /// </summary>
        public List<string> types { get; set; }
    }
    public class AddressComponent
    {
        public string long_name { get; set; }
        public string short_name { get; set; }
        public List<string> types { get; set; }
    }
    public class Location
    {
        /// <summary>
        /// lat and lng are doubles, unlike the string coordinates in the attendance models.
        /// </summary>
        public double lat { get; set; }
        public double lng { get; set; }
    }
    public class Geometry
    {
        public Location location { get; set; }
        public string location_type { get; set; }
    }
    public class UserLocationModel
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
    public class PlacesBarAddressModel
    {
        /// <summary>
        /// Holds one result rather than the list that PlacesModel carries.
        /// </summary>
        public PlacesResult result { get; set; }
        public string status { get; set; }
    }
}
