using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Image source of FImageControl: the picture held as bytes (barcode images, "Image"), or the
    /// picture file named by a path ("ImagePath") as StringToImageConverter shows it.
    /// </summary>
    public class FImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            byte[] buffer = value as byte[];
            if (buffer == null)
                return new StringToImageConverter().Convert(value, targetType, parameter, culture);
            if (buffer.Length == 0)
                return null;
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = new MemoryStream(buffer);
            image.EndInit();
            return image;
        }

        /// <summary>
        /// The picture is only shown, never edited, so nothing goes back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
