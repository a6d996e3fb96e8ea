/*
 * Builds a read-only text column whose header and width come from the column description. Its cell
 * style is looked up in a resource dictionary, and the displayed value gets a right-aligned,
 * shaded TextBlock style.
 */
#region

using TalleTor.DataModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

#endregion

namespace GarlaRex.ControlFactory
{
    public class FDataGridFooterColumn : DataGridTextColumn
    {
        private LinearGradientBrush myBrush = new LinearGradientBrush();

        private ResourceDictionary MyStyle = new ResourceDictionary(); 

        public FDataGridFooterColumn(TransColumnPropertiesData columnData)
        {
            // An empty Caption falls back to the column name, and a width of zero or less keeps
            // the default.
            Header = columnData.Caption == string.Empty ? columnData.ColumnName : columnData.Caption;
            if (columnData.Width > 0) Width = columnData.Width;
            // Setting Source loads the dictionary from the referenced assembly at once, so
            // construction throws if that resource cannot be found; a missing
            // "DataGridCellReadOnlyStyle" key yields null and leaves the cell unstyled.
            MyStyle.Source = new System.Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/DataGridCellStyle.xaml", System.UriKind.RelativeOrAbsolute);
            CellStyle = (Style)MyStyle["DataGridCellReadOnlyStyle"];

            myBrush.StartPoint = new Point(0, 0);
            myBrush.EndPoint = new Point(0, 1);
            myBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 1));
            myBrush.GradientStops.Add(new GradientStop(Colors.AliceBlue, 0.5));
            myBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 0));

            IsReadOnly = true;
            var textAlign = new Setter();
            textAlign.Property = TextBlock.TextAlignmentProperty;
            textAlign.Value = TextAlignment.Right;
            var thisPadding = new Setter();
            thisPadding.Property = TextBlock.PaddingProperty;
            thisPadding.Value = new Thickness(0, 2, 2, 1);
            var background = new Setter();
            background.Property = TextBlock.BackgroundProperty;
            background.Value = myBrush;

            var foreground = new Setter();
            foreground.Property = TextBlock.ForegroundProperty;
            foreground.Value = Brushes.Black;

            ElementStyle = new Style(typeof (TextBlock));
            // Uses the same gradient, padding and colours as GetReadOnlyStyleForTextBlock in the
            // combo column, so footer cells match read-only combo cells.
            var style = new Style(typeof (TextBlock));
            style.Setters.Add(textAlign);
            style.Setters.Add(background);
            style.Setters.Add(thisPadding);
            style.Setters.Add(foreground);
            ElementStyle = style;
        }
    }
}
