/*
 * Extends the WPF DataGrid for master-entry screens: a body grid that styles itself from a shared
 * resource dictionary and the login session's font settings, numbers its rows in editable row
 * headers and keeps cells in edit mode, plus two footer grids that each expose a one-row data
 * source. The body grid's UpdateSummaryData reads the body rows and column definitions from a
 * MstBFD and writes column totals into that object's footer row. The footer's single row object is
 * created once in the constructor and stays the same instance, so writes to it show up in the
 * footer data source.
 */
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace GarlaRex.FIMasters
{
    /// <summary>
    /// Body grid whose rows are FMstDynamicData items; deleted rows can be tracked in
    /// deletedRowsList, and _bodyDict starts with an integer "RNo" entry.
    /// </summary>
    public class FMstEntryDataGrid : DataGrid
    {
        public DataTable dt;
        private ResourceDictionary MyStyle;
        public System.Collections.ObjectModel.ObservableCollection<FMstDynamicData> _bodyDataSource;
        public Dictionary<string, FMstValuesData> _bodyDict;
        public CustomContextMenu bodyContextMenu;
        public List<FMstDynamicData> deletedRowsList;

        public FMstEntryDataGrid()
        {
            dt = new DataTable();
            DataGridDefaultValues();

            _bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<FMstDynamicData>();

            _bodyDict = new Dictionary<string, FMstValuesData>();
            // Seeds the row-number key with 0 as an "Int", so every body dictionary starts with
            // "RNo" before any column keys are added.
            if (!_bodyDict.ContainsKey("RNo")) _bodyDict.Add("RNo", new FMstValuesData() { TValue = 0, DataType = "Int" });

            var rowHeaderTemplate = new FrameworkElementFactory(typeof(ReportDataGridRowHeaderLabel));

            var myBindingExpression = new System.Windows.Data.Binding("Header");
            // FindAncestor with level 1 binds each header label to the Header of its nearest
            // DataGridRow, the text that TransEntryDataGrid_LoadingRow writes.
            myBindingExpression.RelativeSource = new System.Windows.Data.RelativeSource(System.Windows.Data.RelativeSourceMode.FindAncestor, typeof(DataGridRow), 1);

            bodyContextMenu = new CustomContextMenu();
            // Every row header label gets this one bodyContextMenu instance, so the menu is shared
            // by all rows, not created per row.
            rowHeaderTemplate.SetValue(ContextMenuProperty, bodyContextMenu);
            rowHeaderTemplate.SetValue(TextBlock.TextProperty, myBindingExpression);

            RowHeaderTemplate = new DataTemplate(typeof(System.Windows.Controls.Primitives.DataGridRowHeader));
            RowHeaderTemplate.VisualTree = rowHeaderTemplate;

            LoadingRow += TransEntryDataGrid_LoadingRow;

            deletedRowsList = new List<FMstDynamicData>();
        }

        /// <summary>
        /// Must run before any rows exist, because it sets the styles, layout flags and font that
        /// the generated rows use, and it hooks the focus and selection handlers.
        /// </summary>
        private void DataGridDefaultValues()
        {
            MyStyle = new System.Windows.ResourceDictionary();
            // The styles are loaded from another assembly through a pack URI, and the three keys
            // read below must be defined in that CustomStyle.xaml.
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);

            ColumnHeaderStyle = (Style)MyStyle["DataGridColumnHeaderStyle"];
            RowHeaderStyle = (Style)MyStyle["DataGridRowHeaderStyle"];
            Style = (Style)MyStyle["DataGridStyle1"];

            SnapsToDevicePixels = true;
            AutoGenerateColumns = false;
            CanUserAddRows = false;
            CanUserSortColumns = false;
            CanUserResizeRows = false;
            CanUserResizeColumns = false;
            CanUserDeleteRows = false;
            Background = new System.Windows.Media.SolidColorBrush(Colors.Azure);
            Focusable = true;
            Focus();
            SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            RowHeaderWidth = 45;
            RowHeight = 25;
            Padding = new Thickness(0.0, 0.0, 0.0, 0.0);

            string appFontType = TalleTor.Constants.LoginUserSession._appFontType;
            string appFontStyle = TalleTor.Constants.LoginUserSession._appFontStyle;
            int appFontSize = TalleTor.Constants.LoginUserSession._appFontSize;
            if (!string.IsNullOrEmpty(appFontType)) FontFamily = new System.Windows.Media.FontFamily(appFontType);
            // Any font style other than "Bold", "UltraBold" or "Regular", including an empty one,
            // falls back to Normal weight.
            if (appFontStyle == "Bold") FontWeight = FontWeights.Bold;
            else if (appFontStyle == "UltraBold") FontWeight = FontWeights.UltraBold;
            else if (appFontStyle == "Regular") FontWeight = FontWeights.Regular;
            else FontWeight = FontWeights.Normal;
            // Only sizes 13 and 14 are applied as given; any other session value, for example 16
            // or 0, gives a font size of 12.
            if (appFontSize == 13) FontSize = appFontSize;
            else if (appFontSize == 14) FontSize = appFontSize;
            else FontSize = 12;

            SelectedCellsChanged += TransEntryDataGrid_SelectedCellsChanged;
            GotKeyboardFocus += TransEntryDataGrid_GotKeyboardFocus;
        }

        private void TransEntryDataGrid_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            var textBox = ControlFactory.GetVisualObjects.GetChildOfType<System.Windows.Controls.TextBox>(e.EditingElement);
            if (textBox != null)
            {
                System.Windows.Input.Keyboard.Focus(textBox);
            }
        }

        /// <summary>
        /// Focus, selection changes and row loading all call BeginEdit, so the current cell opens
        /// for editing without an extra key press.
        /// </summary>
        private void TransEntryDataGrid_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            BeginEdit();
        }

        private void TransEntryDataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            BeginEdit();
        }

        private void TransEntryDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            BeginEdit();
            // GetIndex is zero-based, so the first row is labelled "1"; because the label is set
            // on every load, recycled rows show their current position.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Totals only columns typed Decimal, Amount, Rate or Qty, and only those whose name is
        /// already a key in the footer row. The sum runs over bfd.dgBody, not over this instance.
        /// For example, Amount values 10 and 15 give 25, which is written only if the footer does
        /// not already hold 25.
        /// </summary>
        public void UpdateSummaryData(MstBFD bfd)
        {
            var footerColumns = bfd.bodyColsList.Where(x => x.DataType.Equals("Decimal")
                                                            || x.DataType.Equals("Amount")
                                                            || x.DataType.Equals("Rate")
                                                            || x.DataType.Equals("Qty")).ToList();
            if (footerColumns != null && footerColumns.Count() > 0)
            {
                for (int i = 0; i < footerColumns.Count(); i++)
                {
                    if (bfd.dgFooter._footerData._MyDict.ContainsKey(footerColumns[i].ColumnName))
                    {
                        var sum = bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalTValue(footerColumns[i].ColumnName));
                        if (bfd.dgFooter._footerData.GetDecimalTValue(footerColumns[i].ColumnName) != sum)
                            bfd.dgFooter._footerData.AssignKeyValue(footerColumns[i].ColumnName, sum);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Footer whose source is an ObservableCollection holding exactly one MstDynamicData, built
    /// over a private object-valued dictionary.
    /// </summary>
    public class MstEntryFooterDataGrid : ControlFactory.EntryFooterDataGrid
    {
        public System.Collections.ObjectModel.ObservableCollection<MstDynamicData> _footerDataSource;
        public MstDynamicData _footerData;
        private Dictionary<string, object> _footerDict;

        public MstEntryFooterDataGrid()
        {
            _footerDataSource = new System.Collections.ObjectModel.ObservableCollection<MstDynamicData>();
            _footerDict = new Dictionary<string, object>();
            _footerData = new MstDynamicData(_footerDict);
            _footerDataSource.Add(_footerData);
        }
    }

    /// <summary>
    /// Footer like the one above, but its source is a fixed one-element array holding
    /// FMstDynamicData over FMstValuesData entries.
    /// </summary>
    public class FMstEntryFooterDataGrid : ControlFactory.EntryFooterDataGrid
    {
        public FMstDynamicData[] _footerDataSource;
        public FMstDynamicData _footerData;
        private Dictionary<string, FMstValuesData> _footerDict;

        public FMstEntryFooterDataGrid()
        {
            _footerDataSource = new FMstDynamicData[1];
            _footerDict = new Dictionary<string, FMstValuesData>();
            _footerData = new FMstDynamicData(_footerDict);
            // Slot 0 holds the same object as _footerData, so values assigned through _footerData,
            // as UpdateSummaryData does, appear in the data source.
            _footerDataSource[0] = _footerData;
        }
    }

}
