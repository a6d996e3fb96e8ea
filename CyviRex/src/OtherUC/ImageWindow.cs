/*
 * Builds the image viewer used by FImageControl: each constructor turns a file path or a byte
 * array into a BitmapImage, places it in a grid and wraps that in a 500 by 450 CustomWindow
 * exposed as cwin, which callers show and query.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using GarlaRex.ControlFactory;
using System.IO;
using System.Drawing.Imaging;

namespace CyviRex.OtherUC
{
    public class ImageWindow : Window
    {
        /// <summary>
        /// The dialog that actually displays the picture; the ImageWindow itself only builds it.
        /// </summary>
        public CustomWindow cwin;
        public ImageWindow(string imagePath)
        {
            Image img = new Image();
            BitmapImage bmi = new BitmapImage(new Uri(imagePath));
            img.Source = bmi;
            Grid gn = new Grid();
            gn.Children.Add(img);
            cwin = new CustomWindow(gn, "Print","Ok","Image Window");
            cwin.Height = 450d;
            cwin.Width = 500d;
        }

        /// <summary>
        /// Bytes are decoded with System.Drawing and re-encoded as BMP for WPF. The second button
        /// reads Clear only when the barcode option is on and imageClear is 1, and Ok otherwise.
        /// </summary>
        public ImageWindow(byte[] image, int imageClear)
        {
            Image img = new Image();
            MemoryStream ms1 = new MemoryStream();
            ms1.Write(image, 0, image.Length);
            ms1.Position = 0;
            System.Drawing.Image img1 = System.Drawing.Image.FromStream(ms1);
            BitmapImage bmi = new BitmapImage();
            bmi.BeginInit();
            MemoryStream ms = new MemoryStream();
            img1.Save(ms, ImageFormat.Bmp);
            ms.Seek(0, SeekOrigin.Begin);
            bmi.StreamSource = ms;
            bmi.EndInit();
            img.Source = bmi;
            string okORClear = string.Empty;
            okORClear = "Ok";
            if (TalleTor.Constants.LoginUserOptions.EnableBarcodeImage && imageClear == 1)
                okORClear = "Clear";
            Grid gn = new Grid();
            gn.Children.Add(img);
            cwin = new CustomWindow(gn, "Print",okORClear , "Image Window");
            cwin.Height = 450d;
            cwin.Width = 500d;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
