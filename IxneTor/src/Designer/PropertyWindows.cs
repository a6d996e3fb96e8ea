using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ValdaVio.Helper;

namespace IxneTor
{
    /// <summary>
    /// Edits a copy of the page size, margins and border lines; the designer takes _data only when
    /// OK was clicked.
    /// </summary>
    public class PagePropertiesWindow : UserControl
    {
        public PrintingCustomWindow cwin;
        public PagePropertiesData _data;

        public PagePropertiesWindow(PagePropertiesData data)
        {
            _data = new PagePropertiesData();
            if (data != null)
            {
                _data.Height = data.Height; _data.Width = data.Width;
                _data.Left = data.Left; _data.Top = data.Top; _data.Right = data.Right; _data.Bottom = data.Bottom;
                _data.BLLeft = data.BLLeft; _data.BLTop = data.BLTop; _data.BLRight = data.BLRight; _data.BLBottom = data.BLBottom;
            }
            this.Content = PropertyRows.Build(_data, "Height", "Width", "Left", "Top", "Right", "Bottom", "BLLeft", "BLTop", "BLRight", "BLBottom");
            cwin = new PrintingCustomWindow(this, "Ok", "Cancel", "Page Properties");
        }
    }

    /// <summary>
    /// Edits the place and size of an image on the design; data is filled by the designer from
    /// the image's panel and read back when OK was clicked.
    /// </summary>
    public class ImagePropertiesWindow : UserControl
    {
        public PrintingCustomWindow cwin;
        public MyControlProperties data;

        public ImagePropertiesWindow(PrintableImage image)
        {
            data = new MyControlProperties();
            if (image != null)
            {
                data.Width = image.MyProperties.Width;
                data.Height = image.MyProperties.Height;
            }
            this.Content = PropertyRows.Build(data, "Left", "Top", "Width", "Height");
            cwin = new PrintingCustomWindow(this, "Ok", "Cancel", "Image Properties");
        }
    }

    /// <summary>
    /// One caption and one two-way bound text box for each named property of source.
    /// </summary>
    internal static class PropertyRows
    {
        public static Panel Build(object source, params string[] properties)
        {
            Grid grid = new Grid { Margin = new Thickness(5) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
            for (int i = 0; i < properties.Length; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                TextBlock caption = new TextBlock { Text = properties[i], Margin = new Thickness(2), VerticalAlignment = VerticalAlignment.Center };
                TextBox box = new TextBox { Margin = new Thickness(2) };
                box.SetBinding(TextBox.TextProperty, new Binding(properties[i]) { Source = source, Mode = BindingMode.TwoWay });
                Grid.SetRow(caption, i);
                Grid.SetRow(box, i);
                Grid.SetColumn(box, 1);
                grid.Children.Add(caption);
                grid.Children.Add(box);
            }
            return grid;
        }
    }

    /// <summary>
    /// A page item label (page number, print date or time) on the design; the XML writer records
    /// its MyProperties.
    /// </summary>
    public class PageItems : DraggableLabel
    {
        public MyControlProperties MyProperties = new MyControlProperties();
    }
}
