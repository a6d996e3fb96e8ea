/*
 * Image cell that shows a picture bound from its data item. On click it opens the picture in an
 * ImageWindow, from which it can be printed or, for stored images, cleared.
 * LoginUserOptions.EnableBarcodeImage picks the mode. When set, the picture comes from a byte
 * array in the item's Image property; otherwise it comes from a file named by ImagePath. Both the
 * binding and the click handler consult the flag, and the handler reads the item's properties by
 * reflection, so the item must expose those names. Exceptions during a click are shown in a
 * message box.
 */
using System;
using System.Data;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using TalleTor.DataModel;
using System.Windows;
using System.Windows.Data;
using System.Reflection;
using System.Windows.Documents;
using System.IO;
using System.Drawing.Imaging;
using ValdaVio.Helper;
using TalleTor.Constants;
using GarlaRex.ControlFactory;

namespace GarlaRex.ControlFactory
{
    public class FImageControl : Image
    {
        public FImageControl()
        {
            // The two branches differ only in the bound path. In both, the value passes through
            // FImageConverter before reaching Image.Source.
            if (LoginUserOptions.EnableBarcodeImage)
            {
                this.MinWidth = 50;
                Binding myBinding = new Binding();
                myBinding.Path = new PropertyPath("Image");
                myBinding.Mode = BindingMode.TwoWay;
                myBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                FImageConverter imgConvert = new FImageConverter();
                myBinding.Converter = imgConvert;
                this.SetBinding(Image.SourceProperty, myBinding);
                this.MouseUp += ProductImage_MouseUp;
            }
            else
            {
                this.MinWidth = 50;
                Binding myBinding = new Binding();
                myBinding.Path = new PropertyPath("ImagePath");
                myBinding.Mode = BindingMode.TwoWay;
                myBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                FImageConverter imgConvert = new FImageConverter();
                myBinding.Converter = imgConvert;
                this.SetBinding(Image.SourceProperty, myBinding);
                this.MouseUp += ProductImage_MouseUp;
            }
        }

        /// <summary>
        /// Binds whatever member is named, but the click handler still looks for Image, ImagePath
        /// and ImageClear on the item.
        /// </summary>
        public FImageControl(string bindingMember)
        {
            this.MinWidth = 50;
            Binding myBinding = new Binding();
            myBinding.Path = new PropertyPath(bindingMember);
            myBinding.Mode = BindingMode.TwoWay;
            myBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            FImageConverter imgConvert = new FImageConverter();
            myBinding.Converter = imgConvert;
            this.SetBinding(Image.SourceProperty, myBinding);
            this.MouseUp += ProductImage_MouseUp;
        }

        private void ProductImage_MouseUp(object sender, MouseButtonEventArgs e)
        {   
            try
            {
                object currentData = this.DataContext;

                string filePath = string.Empty;
                byte[] barcodeBuffer = null;
                int clearClicked = 0;

                // Reflection keeps the handler independent of the item's type: properties are
                // matched by name alone.
                PropertyInfo[] piArr = currentData.GetType().GetProperties();
                foreach (PropertyInfo pi in piArr)
                {
                    if(!LoginUserOptions.EnableBarcodeImage)
                    {
                        if (pi.Name == "ImagePath")
                        {
                            // In file mode the loop stops at ImagePath. A null ImagePath value
                            // raises an exception here, which ends in the catch's message box.
                            filePath = pi.GetValue(currentData,null).ToString();
                            break;
                        }
                    }
                    else
                    {
                        if (pi.Name == "Image")
                        {
                            // In barcode mode the loop visits every property, picking up both
                            // Image and ImageClear. ImageClear is converted to int, and only the
                            // value 1 later permits clearing.
                            barcodeBuffer = (byte[])pi.GetValue(currentData,null);
                        }
                        else if (pi.Name == "ImageClear")
                        {
                            clearClicked =Convert.ToInt32(pi.GetValue(currentData,null));
                        }
                    }
                    
                }

                if (!LoginUserOptions.EnableBarcodeImage)
                {
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        // Nothing happens for an empty path or a file that does not exist.
                        if (File.Exists(filePath))
                        {
                            ImageWindow iw = new ImageWindow(filePath);
                            iw.cwin.ShowDialog();
                            if (iw.cwin.OKClicked)
                            {
                                System.Windows.Controls.PrintDialog pdialog = new System.Windows.Controls.PrintDialog();
                                // Printing goes ahead only when both the ImageWindow and the print
                                // dialog are confirmed.
                                bool printed = pdialog.ShowDialog().Value;
                                if (printed)
                                {

                                    Image myImage = new Image();
                                    FixedDocument myFixedDocument = new FixedDocument();
                                    PageContent myPageContent = new PageContent();
                                    // The image sits in a PrintableCanvas on a single FixedPage,
                                    // forming a one-page FixedDocument whose paginator is sent to
                                    // the printer.
                                    PrintableCanvas fixedPage2 = new PrintableCanvas();
                                    FixedPage page = new FixedPage();
                                    BitmapImage localImage = new BitmapImage(new Uri(filePath));

                                    myImage.Source = localImage;
                                    fixedPage2.Children.Add(myImage);
                                    page.Children.Add(fixedPage2);
                                    myPageContent.Child = page;
                                    myFixedDocument.Pages.Add(myPageContent);
                                    pdialog.PrintDocument(myFixedDocument.DocumentPaginator, "Testing");
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (barcodeBuffer != null)
                    {
                        ImageWindow iw = new ImageWindow(barcodeBuffer,clearClicked);
                        iw.cwin.ShowDialog();
                        if (iw.cwin.OKClicked)
                        {
                            System.Windows.Controls.PrintDialog pdialog = new System.Windows.Controls.PrintDialog();
                            bool printed = pdialog.ShowDialog().Value;
                            if (printed)
                            {

                                Image myImage = new Image();
                                FixedDocument myFixedDocument = new FixedDocument();
                                PageContent myPageContent = new PageContent();
                                PrintableCanvas fixedPage2 = new PrintableCanvas();
                                FixedPage page = new FixedPage();

                                // The bytes are decoded with System.Drawing and re-encoded as BMP
                                // into a second stream, then loaded into a BitmapImage. Any format
                                // System.Drawing can read therefore prints through the same WPF
                                // path.
                                MemoryStream mem = new MemoryStream();
                                mem.Write(barcodeBuffer, 0, barcodeBuffer.Length);
                                mem.Position = 0;
                                System.Drawing.Image imageRepresentation = System.Drawing.Image.FromStream(mem);
                                BitmapImage bmpImgInMemoryStreamCached = new BitmapImage();
                                bmpImgInMemoryStreamCached.BeginInit();
                                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                                imageRepresentation.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                                // Save leaves the stream positioned at its end, so it is rewound
                                // before the BitmapImage reads it.
                                ms.Seek(0, System.IO.SeekOrigin.Begin);
                                bmpImgInMemoryStreamCached.StreamSource = ms;
                                bmpImgInMemoryStreamCached.EndInit();

                                myImage.Source = bmpImgInMemoryStreamCached;
                                fixedPage2.Children.Add(myImage);
                                page.Children.Add(fixedPage2);
                                myPageContent.Child = page;
                                myFixedDocument.Pages.Add(myPageContent);
                                pdialog.PrintDocument(myFixedDocument.DocumentPaginator, "Testing");
                            }
                        }
                        else if (iw.cwin.ClearClicked)
                        {
                            // Clearing needs both the window's Clear button and an ImageClear
                            // value of 1. The item's Image property is then set to null through
                            // reflection.
                            if (clearClicked == 1)
                            {
                                foreach (PropertyInfo pi in piArr)
                                {
                                    if (LoginUserOptions.EnableBarcodeImage && pi.Name == "Image")
                                    {
                                        pi.SetValue(currentData, null, null);
                                        break;
                                    }
                                } 
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from reflection, decoding or printing ends here as a plain message
                // box.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
