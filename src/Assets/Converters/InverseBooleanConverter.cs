/*
 * Convert and ConvertBack do the same negation, so a two-way binding round-trips.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMSApp.Assets.Converters
{
    /// <summary>
    /// Turns true into false and back. Usable in XAML as {converters:InverseBooleanConverter}.
    /// </summary>
    public class InverseBooleanConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or a non-bool value counts as false, so it converts to true.
            return !(value is bool flag && flag);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool flag && flag);
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning itself lets the markup-extension form be used directly, without a resource
            // entry.
            return this;
        }
    }
}
