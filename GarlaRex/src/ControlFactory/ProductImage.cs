/*
 * An image control that shows a picture whose file path comes from a property of its data context.
 * On mouse-up it offers the picture in a preview window and then prints it. The binding and the
 * click handler use the same property name, held in path: "ImagePath" by default, or the name
 * passed to the second constructor. Any exception during lookup, preview or printing is caught,
 * and its message is shown in a message box.
 */
using TalleTor.Helpers;
using ValdaVio.Helper;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace GarlaRex.ControlFactory
{
    public class ProductImage : Image
    {
        string path = string.Empty;
        public ProductImage()
        {
            this.MinWidth = 50;
            path = "ImagePath";

            // The bound value reaches Image.Source through StringToImageConverter. The binding is
            // two-way and updates on every property change.
            System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
            binding.Path = new System.Windows.PropertyPath(path);
            binding.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            StringToImageConverter converter = new StringToImageConverter();
            binding.Converter = converter;
            this.SetBinding(Image.SourceProperty, binding);

            this.MouseUp += new MouseButtonEventHandler(ProductImage_MouseUp);
        }
        public ProductImage(string bindingMember)
        {
            this.MinWidth = 50;
            path = bindingMember;

            System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
            binding.Path = new System.Windows.PropertyPath(bindingMember);
            binding.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            StringToImageConverter converter = new StringToImageConverter();
            binding.Converter = converter;
            this.SetBinding(Image.SourceProperty, binding);

            this.MouseUp += new MouseButtonEventHandler(ProductImage_MouseUp);
        }

        void ProductImage_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var items = this.DataContext;
                string strImagePath = string.Empty;
                // Reflection reads the property named by path from the data context. A null
                // context or a null property value throws, and the catch below reports it.
                PropertyInfo[] props = items.GetType().GetProperties();

                foreach (PropertyInfo prop in props)
                {
                    if (!string.IsNullOrEmpty(path) && prop.Name == path)
                    {
                        strImagePath = prop.GetValue(items, null).ToString();
                        break;
                    }
                }

                // Nothing happens when the path is empty or no file exists at it.
                if (!string.IsNullOrEmpty(strImagePath) && System.IO.File.Exists(strImagePath))
                {
                    ImageWindow imgWindow = new ImageWindow(strImagePath);
                    imgWindow.cwin.ShowDialog();

                    // Printing is offered only after the preview closes with OK and the print
                    // dialog is confirmed.
                    if (imgWindow.cwin.OKClicked)
                    {
                        System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();
                        bool? showDialog = printDialog.ShowDialog();
                        if (showDialog == true)
                        {
                            // The image is placed on a canvas in a one-page FixedDocument, whose
                            // paginator is handed to the print dialog with "Testing" as the job
                            // description.
                            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
                            FixedDocument document = new FixedDocument();
                            PageContent pageContent = new PageContent();
                            PrintableCanvas printableCanvas = new PrintableCanvas();
                            FixedPage fixedPage = new FixedPage();
                            BitmapImage bmpImage = new BitmapImage(new Uri(strImagePath));
                            img.Source = bmpImage;
                            printableCanvas.Children.Add(img);
                            fixedPage.Children.Add(printableCanvas);
                            pageContent.Child = fixedPage;
                            document.Pages.Add(pageContent);

                            printDialog.PrintDocument(document.DocumentPaginator, "Testing");
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }            
        }        
    }
}
