/*
 * Shows one image, read from a URI path or from raw bytes, in a single-cell Grid. The Grid is not
 * set as this window's content; it is handed to a CustomWindow sized 450 by 500 and exposed
 * through the public cwin field. The byte-array path can swap the button caption to "Clear" based
 * on a login option.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    public class ImageWindow : Window
    {
        public CustomWindow cwin = null;
        public ImageWindow(string imagePath)
        {
            var imgPreview = new Image();
            // The path must form a valid absolute Uri, or the Uri constructor throws before any
            // window is built.
            var image = new BitmapImage(new Uri(imagePath));
            imgPreview.Source = image;
            var grid = new Grid();
            grid.Children.Add(imgPreview);
            cwin = new CustomWindow(grid, "Print", "Ok", "Image Window");
            cwin.Height = 450;
            cwin.Width = 500;
        }
        public ImageWindow(byte[] image,int imageClear)
        {
            var imgPreview = new Image();
            var img = new MemoryStream();
            var imarr = image;
            img.Write(imarr, 0, imarr.Length);
            img.Position = 0;
            // The bytes are decoded with System.Drawing and saved again as BMP, so WPF only ever
            // reads a BMP stream.
            var imageconvert = System.Drawing.Image.FromStream(img);

            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            var memoryStream = new MemoryStream();
            imageconvert.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Bmp);
            memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
            // This stream is not disposed here, because with the default cache option the
            // BitmapImage may still read from it after EndInit.
            bitmapImage.StreamSource = memoryStream;
            bitmapImage.EndInit();
            imgPreview.Source = bitmapImage;
            string okTitle = string.Empty;
            okTitle = "Ok";
            // "Clear" appears only when the login option is on and imageClear is exactly 1;
            // otherwise the caption stays "Ok".
            if (LoginUserOptions.EnableBarcodeImage && imageClear == 1)
                okTitle = "Clear";
            var grid = new Grid();
            grid.Children.Add(imgPreview);
            cwin = new CustomWindow(grid, "Print", okTitle, "Image Window");
            cwin.Height = 450;
            cwin.Width = 500;

        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.Close();    
        }
    }
}
