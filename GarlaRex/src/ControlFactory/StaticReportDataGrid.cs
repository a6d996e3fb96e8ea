/*
 * Creates a read-only report grid that uses shared header and grid styles, fixed background colors
 * and the font settings of the logged-in session. Columns are not generated from the data, and
 * rows cannot be added or resized.
 */
using TalleTor.Constants;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class StaticReportDataGrid : DataGrid
    {
        /// <summary>
        /// Identifies the menu transaction this grid serves; it starts as None and is left for the
        /// creator to set.
        /// </summary>
        public TalleTor.LandevelEnums.MenuItemId TransactionId = TalleTor.LandevelEnums.MenuItemId.None;
        ResourceDictionary MyStyle = new ResourceDictionary();
        public StaticReportDataGrid()
        {
            // Loading Source must come before the three style lookups that follow.
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            this.ColumnHeaderStyle = (Style)MyStyle["ReportDataGridColumnHeaderStyle"];
            this.RowHeaderStyle = (Style)MyStyle["DataGridRowHeaderStyle"];
            this.Style = (Style)MyStyle["ReportDataGridStyle"];
            this.SnapsToDevicePixels = true;

            // No columns are generated from the bound data, so whoever creates the grid must add
            // every column.
            this.AutoGenerateColumns = false;

            this.CanUserAddRows = false;
            this.CanUserResizeRows = false;
            this.HorizontalAlignment = HorizontalAlignment.Left;

            this.Background = new SolidColorBrush(Colors.Azure);
            this.AlternatingRowBackground = new SolidColorBrush(Colors.AliceBlue);
            this.Focusable = true;
            this.Focus();
            this.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.CellOrRowHeader;
            this.RowHeaderWidth = 45;
            this.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            this.IsReadOnly = true;
            this.Padding = new Thickness(0, 0, 0, 0);
            // Session font family, style name and size; an empty or null family keeps the
            // inherited font.
            string fnt = LoginUserSession._appFontType;
            string fnt2 = LoginUserSession._appFontStyle;
            int fnt3 = LoginUserSession._appFontSize;

            if (!string.IsNullOrEmpty(fnt))
                this.FontFamily = new System.Windows.Media.FontFamily(fnt);
            // Only the exact strings Bold, UltraBold and Regular map to weights; any other value,
            // including null, gives Normal.
            if (fnt2 == "Bold")
                this.FontWeight = FontWeights.Bold;
            else if (fnt2 == "UltraBold")
                this.FontWeight = FontWeights.UltraBold;
            else if (fnt2 == "Regular")
                this.FontWeight = FontWeights.Regular;
            else
                this.FontWeight = FontWeights.Normal;
            // A size of 0 means no setting and falls back to 12; any other value, for example 16,
            // is used as it is.
            if (fnt3 != 0)
            {
                this.FontSize = fnt3;
            }
            else
            {
                this.FontSize = 12;
            }


        }
    }
}
