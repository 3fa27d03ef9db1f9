using System.Collections.Generic;
using HRMSApp.Models;
using Xamarin.Forms;

namespace HRMSApp.Assets.Controls
{
    /// <summary>
    /// The map on the punch and register-location pages. It holds the position and pins it is
    /// given; no map is drawn.
    /// </summary>
    public class CustomMap : View
    {
        public static readonly BindableProperty LocationProperty =
            BindableProperty.Create(nameof(Location), typeof(Location), typeof(CustomMap));

        public static readonly BindableProperty CustomPinsProperty =
            BindableProperty.Create(nameof(CustomPins), typeof(List<Location>), typeof(CustomMap));

        public Location Location
        {
            get => (Location)GetValue(LocationProperty);
            set => SetValue(LocationProperty, value);
        }

        public List<Location> CustomPins
        {
            get => (List<Location>)GetValue(CustomPinsProperty);
            set => SetValue(CustomPinsProperty, value);
        }

        public bool IsShowingUser { get; set; }
        public bool MyLocationEnabled { get; set; }
    }
}
