/*
 * Read-only footer grid for reports. It loads its row header and grid styles from the resource
 * library's custom style dictionary and paints rows with a vertical blue gradient. It shows only
 * row headers, takes no focus, has no tab stops and does not allow sorting, adding rows or
 * resizing rows. The font family, weight and size come from the logged-in user's settings in
 * LoginUserSession.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Effects;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    public class ReportFooterDataGrid : DataGrid
    {
        /// <summary>
        /// Held as a field so the dictionary is kept for the life of the grid.
        /// </summary>
        ResourceDictionary MyStyle;
        LinearGradientBrush myVerticalGradient;

        public ReportFooterDataGrid()
        {
            MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            this.RowHeaderStyle = (Style)MyStyle["DynamicFooterRowHeaderStyle"];
            this.Style = (Style)MyStyle["CustomDynamicFooterDataGridStyle"];
            BorderThickness = new Thickness(1, 0, 1, 0);


            // The gradient runs from the vertical middle (AliceBlue) up to the top edge (SkyBlue);
            // below the middle the start color is held, so the lower half is plain AliceBlue.
            myVerticalGradient = new LinearGradientBrush();
            BorderBrush = new SolidColorBrush(Colors.SteelBlue);
            myVerticalGradient.StartPoint = new Point(0, 0.5);
            myVerticalGradient.EndPoint = new Point(0, 0);
            myVerticalGradient.GradientStops.Add(new GradientStop((Colors.AliceBlue), 0.0));
            myVerticalGradient.GradientStops.Add(new GradientStop((Colors.SkyBlue), 1.0));
            RowBackground = myVerticalGradient;

            SnapsToDevicePixels = true;
            AutoGenerateColumns = false;
            CanUserAddRows = false;
            CanUserSortColumns = false;
            Focusable = false;
            CanUserResizeRows = false;
            IsReadOnly = true;
            HeadersVisibility = DataGridHeadersVisibility.Row;
            HorizontalAlignment = HorizontalAlignment.Left;
            Margin = new Thickness(0);
            SelectionUnit = DataGridSelectionUnit.Cell;
            FontSize = 13;
            // 45 matches the width of ReportDataGridRowHeaderLabel.
            RowHeaderWidth = 45;
            RowHeight = 25;
            
            this.Background = new SolidColorBrush(Colors.AliceBlue);
            // With tab navigation set to None, Tab moves past the grid without entering its cells.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.None);            
            Padding = new Thickness(0, 0, 0, 0);

            string fontType = LoginUserSession._appFontType;
            string fontStyle = LoginUserSession._appFontStyle;
            int fontSize = LoginUserSession._appFontSize;

            if (!string.IsNullOrEmpty(fontType)) 
            { 
                // An empty or missing font name keeps the font from the style.
                FontFamily = new FontFamily(fontType); 
            }

            // Only "Bold", "UltraBold" and "Regular" are recognized; any other value, including
            // null, gives Normal.
            if (fontStyle == "Bold") 
            { 
                FontWeight = FontWeights.Bold; 
            }
            else if (fontStyle == "UltraBold") 
            { 
                FontWeight = FontWeights.UltraBold; 
            }
            else if (fontStyle == "Regular") 
            { 
                FontWeight = FontWeights.Regular; 
            }
            else
            {
                FontWeight = FontWeights.Normal;
            }

            // The session size always replaces the 13 set above: a positive size is used as it is,
            // and zero or a negative size gives 12.
            if (fontSize > 0) 
            { 
                FontSize = fontSize; 
            }
            else
            {
                FontSize = 12;
            }
        }
    }
}
