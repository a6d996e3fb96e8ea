/*
 * Provides an Image that binds its source two-way, through FImageConverter, to a property of its
 * data context, and opens a viewer when clicked. The global EnableBarcodeImage option picks the
 * mode: when on, the control works from a byte array in Image and an ImageClear flag; when off,
 * from a file path in ImagePath. The click handler reads those properties by reflection and shows
 * ImageWindow. From there it either prints the picture as a one-page fixed document or, in byte
 * mode, clears the stored image.
 */
using System;
using GarlaRex.ControlFactory;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.IO;
using System.Reflection;
using ValdaVio.Helper;
using System.Drawing.Imaging;

namespace CyviRex.OtherUC
{
    public class FImageControl : Image
    {
        public FImageControl()
        {
            // The option is read once here, so it fixes which property this instance binds to; the
            // click handler reads it again on each click.
            if (TalleTor.Constants.LoginUserOptions.EnableBarcodeImage)
            {
                MinWidth = 50;
                System.Windows.Data.Binding b = new System.Windows.Data.Binding();
                b.Path = new PropertyPath("Image");
                b.Mode = System.Windows.Data.BindingMode.TwoWay;
                b.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
                FImageConverter converter = new FImageConverter();
                b.Converter = converter;
                SetBinding(Image.SourceProperty, b);
                MouseUp += new MouseButtonEventHandler(ProductImage_MouseUp);
            }
            else
            {
                MinWidth = 50;
                System.Windows.Data.Binding b = new System.Windows.Data.Binding();
                b.Path = new PropertyPath("ImagePath");
                b.Mode = System.Windows.Data.BindingMode.TwoWay;
                b.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
                FImageConverter converter = new FImageConverter();
                b.Converter = converter;
                SetBinding(Image.SourceProperty, b);
                MouseUp += new MouseButtonEventHandler(ProductImage_MouseUp);
            }
        }

        /// <summary>
        /// Binds to the named property instead of choosing by the option, but the click handler
        /// still looks for ImagePath or Image.
        /// </summary>
        public FImageControl(string bindingMember)
        {
            MinWidth = 50;
            System.Windows.Data.Binding b = new System.Windows.Data.Binding();
            b.Path = new PropertyPath(bindingMember);
            b.Mode = System.Windows.Data.BindingMode.TwoWay;
            b.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            FImageConverter converter = new FImageConverter();
            b.Converter = converter;
            SetBinding(Image.SourceProperty, b);
            MouseUp += new MouseButtonEventHandler(ProductImage_MouseUp);
        }

        void ProductImage_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                object obj = DataContext;
                string path = string.Empty;
                byte[] image = null;
                int imageClear = 0;
                // Type
                PropertyInfo[] pi = obj.GetType().GetProperties();
                // Scans the data context's public properties by name; a null data context throws
                // here and ends in the message box below.
                foreach (PropertyInfo i in pi)
                {
                    // In path mode the loop stops at ImagePath, and a null ImagePath makes
                    // ToString throw, which is caught below. In byte mode the loop keeps going so
                    // it collects both Image and ImageClear.
                    if (!TalleTor.Constants.LoginUserOptions.EnableBarcodeImage && i.Name == "ImagePath")
                    {
                        path = i.GetValue(obj, null).ToString();
                        break;
                    }
                    else if (TalleTor.Constants.LoginUserOptions.EnableBarcodeImage && i.Name == "Image")
                    {
                        image = (byte[])(i.GetValue(obj, null));
                    }
                    else if (TalleTor.Constants.LoginUserOptions.EnableBarcodeImage && i.Name == "ImageClear")
                    {
                        // Convert.ToInt32 turns a null value into 0, so a null flag means the
                        // image cannot be cleared.
                        imageClear = Convert.ToInt32((i.GetValue(obj, null)));                        
                    }
                }

                // File.Exists keeps the viewer from opening on a path that does not point to a
                // file.
                if (!TalleTor.Constants.LoginUserOptions.EnableBarcodeImage && !string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    ImageWindow iw = new ImageWindow(path);
                    iw.cwin.ShowDialog();
                    if (iw.cwin.OKClicked)
                    {
                        //Printing
                        PrintDialog p = new PrintDialog();
                        var result = p.ShowDialog();
                        // ShowDialog returns a nullable bool, and only true, the user's
                        // confirmation, goes on to print.
                        if (result.Value)
                        {
                            //Preparing Element
                            System.Windows.Controls.Image printImg = new System.Windows.Controls.Image();
                            FixedDocument doc = new FixedDocument();
                            PageContent page = new PageContent();
                            // The image sits in a canvas on a single fixed page, so the document
                            // has exactly one page.
                            PrintableCanvas can = new PrintableCanvas();
                            FixedPage fixedpage = new FixedPage();
                            BitmapImage bmi = new BitmapImage(new Uri(path));
                            printImg.Source = bmi;
                            can.Children.Add(printImg);
                            fixedpage.Children.Add(can);
                            page.Child = fixedpage;
                            doc.Pages.Add(page);
                            p.PrintDocument(doc.DocumentPaginator, "Testing");
                        }
                    }
                }
                else if (TalleTor.Constants.LoginUserOptions.EnableBarcodeImage && image != null)
                {
                    ImageWindow iw = new ImageWindow(image, imageClear);
                    iw.cwin.ShowDialog();
                    if (iw.cwin.OKClicked)
                    {
                        //Printing
                        PrintDialog p = new PrintDialog();
                        var result = p.ShowDialog();
                        if (result.Value)
                        {
                            //Preparing Element
                            System.Windows.Controls.Image printImg = new System.Windows.Controls.Image();
                            FixedDocument doc = new FixedDocument();
                            PageContent page = new PageContent();
                            PrintableCanvas can = new PrintableCanvas();
                            FixedPage fixedpage = new FixedPage();
                            // The stored bytes are decoded with System.Drawing, then saved as BMP
                            // into a fresh stream that the BitmapImage reads between BeginInit and
                            // EndInit. ms1 is rewound to position 0 so decoding starts at the
                            // first byte.
                            MemoryStream ms1 = new MemoryStream();
                            ms1.Write(image, 0, image.Length);
                            ms1.Position = 0;
                            System.Drawing.Image img = System.Drawing.Image.FromStream(ms1);
                            BitmapImage bmi = new BitmapImage();
                            bmi.BeginInit();
                            MemoryStream ms = new MemoryStream();
                            img.Save(ms, ImageFormat.Bmp);
                            ms.Seek(0, SeekOrigin.Begin);
                            bmi.StreamSource = ms;
                            bmi.EndInit();
                            printImg.Source = bmi;
                            can.Children.Add(printImg);
                            fixedpage.Children.Add(can);
                            page.Child = fixedpage;
                            doc.Pages.Add(page);
                            p.PrintDocument(doc.DocumentPaginator, "Testing");
                        }
                    }
                    else if (iw.cwin.ClearClicked && imageClear == 1)
                    {
                        foreach (PropertyInfo i in pi)
                        {
                            if (TalleTor.Constants.LoginUserOptions.EnableBarcodeImage && i.Name == "Image")
                            {
                                // Sets the data object's Image property to null directly; only the
                                // first property named Image is touched.
                                i.SetValue(obj, null, null);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in reading, viewing or printing is reported in a message box instead
                // of escaping the mouse handler.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
