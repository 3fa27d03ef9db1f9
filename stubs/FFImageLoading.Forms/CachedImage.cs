// Stand-in for the FFImageLoading.Forms package, which the registry does not serve.
// Only what DashboardPage uses: an image view that holds its source and placeholders.
// Nothing is downloaded or drawn.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    /// <summary>
    /// An image with placeholders shown while it loads and when it fails.
    /// </summary>
    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage), null);

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource ErrorPlaceholder { get; set; }

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource LoadingPlaceholder { get; set; }

        public Aspect Aspect { get; set; } = Aspect.AspectFit;
    }
}
