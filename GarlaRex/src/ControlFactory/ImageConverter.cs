/*
 * WPF binding converter that turns a string holding a URI into a BitmapImage loaded from it, in
 * both directions. Any failure yields an empty BitmapImage instead of an exception.
 */
using System;
using System.Windows.Data;

namespace GarlaRex.ControlFactory
{
    public class ImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A non-string value fails the cast, and null or malformed text fails the Uri
                // constructor; both fall to the catch.
                return new System.Windows.Media.Imaging.BitmapImage(new System.Uri((string)value));
            }
            catch
            {
                return new System.Windows.Media.Imaging.BitmapImage();
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Repeats Convert exactly, so this also returns a BitmapImage, not a string.
                return new System.Windows.Media.Imaging.BitmapImage(new System.Uri((string)value));
            }
            catch
            {
                return new System.Windows.Media.Imaging.BitmapImage();
            }
        }
    }
}
