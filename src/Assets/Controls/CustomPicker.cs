using Xamarin.Forms;

namespace HRMSApp.Assets.Controls
{
    /// <summary>
    /// Picker with a drop-down icon; Image names the icon.
    /// </summary>
    public class CustomPicker : Picker
    {
        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create(nameof(Image), typeof(string), typeof(CustomPicker), string.Empty);

        public string Image
        {
            get => (string)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }
    }
}
