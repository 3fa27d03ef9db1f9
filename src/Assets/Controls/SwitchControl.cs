/*
 * Keeps IsActive and IsToggled equal in both directions. Setting IsActive sets IsToggled through
 * the property-changed callback, and a toggle writes back to IsActive. IsActive binds TwoWay by
 * default, so a bound view model value follows taps.
 */
using Xamarin.Forms;

namespace HRMSApp.Assets.Controls
{
    /// <summary>
    /// The two-image check box as a Switch: IsActive follows IsToggled both ways. The two image
    /// names are kept, not drawn.
    /// </summary>
    public class SwitchControl : Switch
    {
        public static readonly BindableProperty DisableImageProperty =
            BindableProperty.Create(nameof(DisableImage), typeof(string), typeof(SwitchControl));

        public static readonly BindableProperty EnableImageProperty =
            BindableProperty.Create(nameof(EnableImage), typeof(string), typeof(SwitchControl));

        public static readonly BindableProperty IsActiveProperty =
            BindableProperty.Create(nameof(IsActive), typeof(bool), typeof(SwitchControl), false, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((SwitchControl)bindable).IsToggled = (bool)newValue);

        public SwitchControl()
        {
            // The loop ends here: writing the value IsActive already holds raises no property
            // change, so the callback does not run again.
            Toggled += (sender, e) => IsActive = e.Value;
        }

        public string DisableImage
        {
            get => (string)GetValue(DisableImageProperty);
            set => SetValue(DisableImageProperty, value);
        }

        public string EnableImage
        {
            get => (string)GetValue(EnableImageProperty);
            set => SetValue(EnableImageProperty, value);
        }

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }
    }
}
