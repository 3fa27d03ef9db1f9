// Stand-in for the device parts of Xamarin.Essentials (Geolocation, Connectivity): the registry's
// package has no implementation for this machine. The phone stand-in is the device: it sets the
// position (SetPosition, ClearPosition) and whether the network is on (SetNetworkAccess).
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// A position on the earth.
    /// </summary>
    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    /// <summary>
    /// The device's position; null until the device has one.
    /// </summary>
    public static class Geolocation
    {
        private static Location _position;

        /// <summary>
        /// The host sets where the device is.
        /// </summary>
        public static void SetPosition(double latitude, double longitude)
        {
            Volatile.Write(ref _position, new Location(latitude, longitude));
        }

        /// <summary>
        /// The host forgets the position, as a device without a fix.
        /// </summary>
        public static void ClearPosition()
        {
            Volatile.Write(ref _position, null);
        }

        public static Task<Location> GetLocationAsync() => Task.FromResult(Volatile.Read(ref _position));
    }

    public enum NetworkAccess
    {
        None,
        Internet
    }

    /// <summary>
    /// Whether the device can reach the internet; on until the host turns it off.
    /// </summary>
    public static class Connectivity
    {
        private static volatile NetworkAccess _networkAccess = NetworkAccess.Internet;

        public static NetworkAccess NetworkAccess => _networkAccess;

        /// <summary>
        /// The host turns the network on or off.
        /// </summary>
        public static void SetNetworkAccess(NetworkAccess access)
        {
            _networkAccess = access;
        }
    }
}
