using System;
using System.IO;
using System.Windows.Media.Imaging;
using IxneTor;

namespace ValdaVio.Helper
{
    /// <summary>
    /// Loads a stored picture (logo, signature, product image) into a printable image. A relative
    /// path is taken from the application folder; a missing file leaves the image empty.
    /// </summary>
    public class ImagePrintablePanelHelper
    {
        public void ImageGettingProcess(string imagePath, PrintableImage image)
        {
            if (string.IsNullOrWhiteSpace(imagePath) || image == null)
                return;
            string path = Path.IsPathRooted(imagePath) ? imagePath : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, imagePath);
            if (!File.Exists(path))
                return;
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = new Uri(path, UriKind.Absolute);
            // OnLoad reads the file at EndInit, so it is not kept locked while the page prints.
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.EndInit();
            image.Source = bitmap;
        }
    }
}
