/*
 * An Image that shows a picture whose path comes from its data item and offers to print that
 * picture when clicked. Each constructor binds Source two-way to a property of the DataContext,
 * ImagePath by default or the given name, through StringToImageConverter. On mouse up the same
 * property is read by reflection. If it names an existing file, an ImageWindow previews it, and
 * after Ok and a confirmed print dialog the picture is printed as a one-page fixed document. Any
 * exception during this is shown in a message box.
 */
using GarlaRex.ControlFactory;
using ValdaVio.Helper;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace CyviRex.OtherUC
{
    public class ProductImage : Image
    {
        /// <summary>
        /// Name of the bound property. The click handler matches it against the data item's
        /// property names, so only a plain property name rather than a dotted path lets a click
        /// find a file.
        /// </summary>
        private string path = string.Empty;

        public ProductImage()
        {
            this.MinWidth = 50;
            path = "ImagePath";
            Binding binding = new Binding();
            binding.Path = new System.Windows.PropertyPath(path);
            binding.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            StringToImageConverter converter = new StringToImageConverter();
            binding.Converter = converter;
            this.SetBinding(Image.SourceProperty, binding);
            this.MouseUp += new MouseButtonEventHandler(ProductImage_MouseUp);
        }

        public ProductImage(String bindingMember)
        {
            this.MinWidth = 50;
            path = bindingMember;
            Binding binding = new Binding();
            binding.Path = new System.Windows.PropertyPath(bindingMember);
            binding.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            StringToImageConverter converter = new StringToImageConverter();
            binding.Converter = converter;
            this.SetBinding(Image.SourceProperty, binding);
            this.MouseUp += new MouseButtonEventHandler(ProductImage_MouseUp);
        }

        private void ProductImage_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                object dataSource = this.DataContext;
                string imagePath = string.Empty;
                PropertyInfo[] properties = dataSource.GetType().GetProperties();
                foreach (PropertyInfo prop in properties)
                {
                    if (!string.IsNullOrEmpty(path) && prop.Name == path)
                    {
                        imagePath = prop.GetValue(dataSource, null).ToString();
                        break;
                    }
                }
                // An empty value or a path that does not exist on disk ends the click with nothing
                // shown.
                if (!string.IsNullOrEmpty(imagePath) && File.Exists(imagePath))
                { 
                    ImageWindow image = new ImageWindow(imagePath);
                    image.cwin.ShowDialog();
                    // Cancelling either the preview or the print dialog ends without printing.
                    if (image.cwin.OKClicked)
                    {
                        PrintDialog pd = new PrintDialog();
                        bool? isPrinted = pd.ShowDialog();
                        if (isPrinted == true)
                        {
                            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
                            FixedDocument document = new FixedDocument();
                            PageContent pageContent = new PageContent();
                            PrintableCanvas canvas = new PrintableCanvas();
                            FixedPage fixedPage = new FixedPage();
                            BitmapImage bmp = new BitmapImage(new Uri(imagePath));
                            img.Source = bmp;
                            canvas.Children.Add(img);
                            fixedPage.Children.Add(canvas);
                            pageContent.Child = fixedPage;
                            document.Pages.Add(pageContent);
                            pd.PrintDocument(document.DocumentPaginator, "Testing");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A null DataContext or a null property value throws inside the try block and is
                // reported here instead of escaping the mouse event.
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
    }
}
