/*
 * Builds a DevExpress report grid in code and fills it with columns and summaries taken from
 * report column definitions. The constructor creates the grid and its table view, adds a leading
 * row-number column and hooks the grouping events. Callers then add columns through
 * AddReportDesignWithConfiguration or AddDataGridColumns, or build single band columns and sum
 * items with GetDataGridBandColumn and GetDataGridBandSummaryColumn, and supply rows through
 * SetItemssouceToBody. Row numbers come from the visible row index when the grid is ungrouped, and
 * from a dictionary filled as groups are expanded when it is grouped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.Helpers;
using GarlaRex.UserReports;
using TalleTor.Constants;
using TalleTor.DataModel;
using DevExpress.Xpf.Core;
using System.Linq;
using TalleTor.LandevelEnums;
using System.Windows.Data;
using TalleTor.Helpers;
using TalleTor.Rules;
using DevExpress.Utils;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Printing;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// A UserControl whose content is a Grid holding one DevExpGridControl; column layout depends
    /// on the order of calls made after construction, because columns appear in the order they are
    /// added.
    /// </summary>
    public class DevExpReportGridControl : UserControl
    {
        private readonly ConfigurationHelper ch;
        private readonly ListHelper lh;
        public DevExpGridControl dgReport;
        public DevExpTableView tableView1;
        
        public Grid mainGrid;

        /// <summary>
        /// Row numbers for grouped display, keyed by row handle; each value is the zero-based
        /// position of that row inside its group, written when the group is expanded and read back
        /// by dgReport_CustomUnboundColumnData.
        /// </summary>
        Dictionary<int, int> values = new Dictionary<int, int>();

        public DevExpReportGridControl()
        {
            // Must run first: it creates dgReport, which addrowcolumn and the event hookups below
            // dereference.
            MainGridProcess();
            lh = new ListHelper();
            ch = new ConfigurationHelper();            
            addrowcolumn();
            // The row-number column is added before any report column, so it stays the leftmost
            // column.
            dgReport.EndGrouping += new RoutedEventHandler(dgReport_EndGrouping);
            dgReport.GroupRowExpanded += new RowEventHandler(dgReport_GroupRowExpanded);
        }

        void dgReport_EndGrouping(object sender, RoutedEventArgs e)
        {
            // Every grouping change collapses all groups, so the per-group row numbers in values
            // are filled as the user opens each group.
            dgReport.CollapseAllGroups();
        }

        void dgReport_GroupRowExpanded(object sender, RowEventArgs e)
        {
            // Only group rows have children; the handler does nothing for a data row.
            if (dgReport.IsGroupRowHandle(e.RowHandle))
            {
                // Numbers children by their position within this group, e.g. a group with three
                // children stores 0, 1 and 2, which display as 1, 2 and 3.
                for (int i = 0; i < dgReport.GetChildRowCount(e.RowHandle); i++)
                {
                    int childRow = dgReport.GetChildRowHandle(e.RowHandle, i);
                    // Writing to the unbound RNo column lands in the IsSetData branch of
                    // dgReport_CustomUnboundColumnData, which records the number in values under
                    // the child's row handle.
                    dgReport.SetCellValue(childRow, "RNo", i);
                }
            }
        }

        /// <summary>
        /// Setting both limits to the same value pins the grid to that height, overriding the fixed
        /// 500 set in MainGridProcess as far as the limits allow.
        /// </summary>
        public void SetMaxHeightOfGrid(double height)
        {
            dgReport.MaxHeight = height;
            dgReport.MinHeight = height;
        }
        public void SetItemssouceToBody(List<DynamicReportDataObject> bodySource)
        {
            // Clearing first makes the grid rebind even when the same list instance is passed
            // again.
            dgReport.ItemsSource = null;
            dgReport.ItemsSource = bodySource;
        }
        /// <summary>
        /// Creates the grid, its table view and the hosting Grid, then makes that Grid the
        /// control's content.
        /// </summary>
        void MainGridProcess()
        {
            mainGrid = new Grid();
            dgReport = new DevExpGridControl();
            dgReport.Name = "dgReport";
            // No columns are generated from the data; only the columns added by addrowcolumn and
            // the column-building methods appear.
            dgReport.AutoGenerateColumns = AutoGenerateColumnsMode.None;
            dgReport.EnableSmartColumnsGeneration = true;
            dgReport.HorizontalAlignment = HorizontalAlignment.Left;
            dgReport.VerticalAlignment = VerticalAlignment.Top;
            dgReport.Height = 500;
            // A 10 top margin paired with a -10 bottom margin shifts the grid down without
            // changing the space it takes overall.
            dgReport.Margin = new Thickness(0, 10, 0, -10);
            dgReport.SelectionMode = MultiSelectMode.Cell;
            tableView1 = new DevExpTableView();
            tableView1.Name = "tableView1";
            tableView1.AllowPerPixelScrolling = true;
            // The total summary row must be shown for the items that AddDataGridColumns adds to
            // TotalSummary to be visible.
            tableView1.ShowTotalSummary = true;
            tableView1.AllowChangeColumnParent = true;
            tableView1.ShowGroupedColumns = true;
            // Group summaries are drawn under their own columns, matching the ShowInColumn set on
            // each summary item.
            tableView1.GroupSummaryDisplayMode = GroupSummaryDisplayMode.AlignByColumns;
            tableView1.ShowAutoFilterRow = true;

            dgReport.View = tableView1;
            mainGrid.Children.Add(dgReport);
            this.Content = mainGrid;
        }
        /// <summary>
        /// Adds the read-only row-number column RNo; it has no backing property, so every value it
        /// shows is supplied by dgReport_CustomUnboundColumnData.
        /// </summary>
        public void addrowcolumn()
        {
            DevExpGridTextColumn gridColumn = new DevExpGridTextColumn();
            // Marks the column as unbound, which is what makes the grid ask the
            // CustomUnboundColumnData handler for its values.
            gridColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
            gridColumn.Visible = true;
            gridColumn.Width = 50;
            gridColumn.FieldName = "RNo";
            gridColumn.ReadOnly = true;
            TextEditSettings textEditSettings = new TextEditSettings();
            textEditSettings.TextWrapping = TextWrapping.Wrap;
            gridColumn.EditSettings = textEditSettings;
            dgReport.Columns.Add(gridColumn);
            // The handler serves both reads and writes of RNo, so the row numbering only works
            // while this subscription is in place.
            dgReport.CustomUnboundColumnData += new GridColumnDataEventHandler(dgReport_CustomUnboundColumnData);
        }
        /// <summary>
        /// Supplies and stores row numbers for RNo; other unbound columns pass through both
        /// branches untouched.
        /// </summary>
        void dgReport_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                if (e.Column.FieldName == "RNo")
                {
                    // Grouped and ungrouped numbering differ: grouped rows restart at 1 in each
                    // group, ungrouped rows count down the whole visible list.
                    if (dgReport.IsGrouped)
                    {
                        int count;
                        // A row in a group that has not been expanded has no entry, so TryGetValue
                        // leaves count at 0 and the row shows 1.
                        values.TryGetValue(dgReport.GetRowHandleByListIndex(e.ListSourceRowIndex), out count);
                        e.Value = count + 1;
                    }
                    else
                    {
                        // Visible indexes start at 0, so the first visible row shows 1; numbers
                        // follow the current sort and filter, not the source list order.
                        e.Value = dgReport.GetRowVisibleIndexByHandle(dgReport.GetRowHandleByListIndex(e.ListSourceRowIndex)) + 1;
                    }
                }
            }
            if (e.IsSetData)
            {
                if (e.Column.FieldName == "RNo")
                {
                    // Removing first lets the Add below overwrite an earlier number for the same
                    // handle; Remove on a missing key does nothing, while Add alone would throw on
                    // a duplicate key.
                    values.Remove(dgReport.GetRowHandleByListIndex(e.ListSourceRowIndex));
                    values.Add(dgReport.GetRowHandleByListIndex(e.ListSourceRowIndex), Convert.ToInt32(e.Value));
                }
            }
        }
        /// <summary>
        /// Loads the saved configuration for the menu item and builds columns from it, falling back
        /// to the system-defined columns when it holds no column list; the loaded configuration is
        /// returned to the caller.
        /// </summary>
        public ReportFeaturesData AddReportDesignWithConfiguration(LandevelMenuItemData fmData,
                                               LandevelReportColumnsData[] systemDefinedColumns, IReportBtnClick ireportbtnClick)
        {
            // Sorting by Position only affects the fallback columns; a configured column list is
            // used in the order it comes.
            systemDefinedColumns = systemDefinedColumns.OrderBy(x => x.Position).ToArray();
            ReportFeaturesData ReportFeaturesData;
            LandevelUserReportsHelper fcu = new LandevelUserReportsHelper();
            ReportFeaturesData = fcu.GetConfigurationData(fmData);
            // A non-null configured list wins even if it is empty, in which case no report columns
            // are added.
            if (ReportFeaturesData.configColumnsList != null)
            {
                AddDataGridColumns(ReportFeaturesData.configColumnsList, ireportbtnClick);
            }
            else
            {
                AddDataGridColumns(systemDefinedColumns, ireportbtnClick);
            }
            return ReportFeaturesData;
        }

        /// <summary>
        /// Builds a column whose cells show a button from the DevExpBtnInBody template and adds it
        /// to the grid; the click handler is handed to the column for the template to use.
        /// </summary>
        private void ButtonDesignProcess(LandevelReportColumnsData data, IReportBtnClick ireportbtnClick)
        {
            DevExpGridTextColumn gridColumn = new DevExpGridTextColumn();
            // The header falls back to the column name when no caption is given; the field name is
            // the column name either way.
            if (!string.IsNullOrEmpty(data.Caption))
            {
                gridColumn.Header = data.Caption;
                gridColumn.FieldName = data.ColumnName;
            }
            else
            {
                gridColumn.FieldName = data.ColumnName;
                gridColumn.Header = data.ColumnName;
            }
            gridColumn._ireportbtnClick = ireportbtnClick;
            gridColumn.Width = data.Width;
            // Unlike ordinary columns, the binding path here is the full column name, with no
            // splitting on dots.
            string addColumnName = data.ColumnName;
            Binding bnding = new Binding(addColumnName);
            bnding.Mode = BindingMode.TwoWay;
            bnding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            gridColumn.Binding = bnding;
            ResourceDictionary resourceDictionary = new ResourceDictionary();
            // The template dictionary is loaded from the GarlaRex assembly for each button column
            // built.
            resourceDictionary.Source = new Uri("pack://application:,,,/GarlaRex;component/Resources/FIAdvGridTemplates.xaml", UriKind.RelativeOrAbsolute);
            gridColumn.CellTemplate = (DataTemplate)resourceDictionary["DevExpBtnInBody"];
            // The filter popup lists values as a plain list, and with
            // ShowAllTableValuesInCheckedFilterPopup off it offers values from the rows left by
            // the current filters rather than from the whole table.
            gridColumn.FilterPopupMode = FilterPopupMode.List;
            gridColumn.ShowAllTableValuesInCheckedFilterPopup = DefaultBoolean.False;
            dgReport.Columns.Add(gridColumn);
        }

        /// <summary>
        /// Adding DataGrid Columns with Properties
        /// </summary>
        /// <param name="columnsList"></param>
        /// <param name="ireportbtnClick"></param>
        public void AddDataGridColumns(LandevelReportColumnsData[] columnsList, IReportBtnClick ireportbtnClick)
        {
            // An exception stops the loop quietly: columns added before it stay in the grid and
            // nothing reaches the caller.
            try
            {
                for (int i = 0; i < columnsList.Count(); i++)
                {
                    LandevelReportColumnsData data = columnsList[i];

                    // A definition with IsHidden equal to 1 produces no column and no summaries;
                    // any other value is shown.
                    if (data.IsHidden != 1)
                    {
                        // Button-typed definitions go to ButtonDesignProcess and skip all edit
                        // settings, colour styles and summaries below.
                        if (data.DataType.Equals("Button"))
                        {
                            ButtonDesignProcess(data, ireportbtnClick);
                        }
                        else
                        {
                            DevExpGridTextColumn gridColumn;
                            string opFieldName = string.Empty;
                            if (!string.IsNullOrEmpty(opFieldName) && opFieldName == "Edit")
                            {
                                gridColumn = new DevExpGridTextColumn(false);
                            }
                            else { gridColumn = new DevExpGridTextColumn(); }

                            gridColumn.Width = data.Width;
                            // The header falls back to the column name when the caption is empty;
                            // FieldName always keeps the full column name.
                            if (!string.IsNullOrEmpty(data.Caption))
                            {
                                gridColumn.Header = data.Caption;
                                gridColumn.FieldName = data.ColumnName;
                                
                            }
                            else
                            {
                                gridColumn.FieldName = data.ColumnName;
                                gridColumn.Header = data.ColumnName;
                            }
                            gridColumn.DataType = data.DataType;
                            string addColumnName1 = data.ColumnName;
                            // For a dotted name with more than two parts the binding uses the
                            // third part, e.g. "A.B.C" binds to "C" and "A.B.C.D" also to "C",
                            // while "A.B" keeps "A.B" as its path.
                            string[] sp = addColumnName1.Split('.');
                            if (sp != null && sp.Count() > 2) addColumnName1 = sp[2];
                            Binding bnding = new Binding(addColumnName1);
                            bnding.Mode = BindingMode.TwoWay;
                            bnding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                            gridColumn.Binding = bnding;

                            // View Color Set in Report
                            if (data.colorsColumnXEle != null && data.colorsColumnXEle.Count() > 0)
                            {
                                if (gridColumn != null)
                                {
                                    // Columns with colour definitions get a cell style, loaded
                                    // from another assembly's resource dictionary, that colours
                                    // cells through a converter.
                                    ResourceDictionary resourceDictionary = new ResourceDictionary();
                                    resourceDictionary.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
                                    gridColumn.CellStyle = (System.Windows.Style)resourceDictionary["DevExpressDataGridCellStyleUsingColorConverter"];
                                }
                            }

                            // The DataType string picks the display: Amount, Rate and Quantity get
                            // their own display text converter and right alignment, Date is
                            // right-aligned without a converter, and anything else only wraps
                            // text.
                            if (gridColumn.DataType == LandevelDataTypes.Amount.ToString())
                            {
                                TextEditSettings textEditSettings = new TextEditSettings();
                                textEditSettings.DisplayTextConverter = new ReportAmountConverter();
                                textEditSettings.TextWrapping = TextWrapping.Wrap;
                                gridColumn.EditSettings = textEditSettings;
                                gridColumn.EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                            }
                            else if (gridColumn.DataType == LandevelDataTypes.Rate.ToString())
                            {
                                TextEditSettings textEditSettings = new TextEditSettings();
                                textEditSettings.DisplayTextConverter = new ReportRateConverter();
                                textEditSettings.TextWrapping = TextWrapping.Wrap;
                                gridColumn.EditSettings = textEditSettings;
                                gridColumn.EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                            }
                            else if (gridColumn.DataType == LandevelDataTypes.Quantity.ToString())
                            {
                                TextEditSettings textEditSettings = new TextEditSettings();
                                textEditSettings.DisplayTextConverter = new ReportQtyConverter();
                                textEditSettings.TextWrapping = TextWrapping.Wrap;
                                gridColumn.EditSettings = textEditSettings;
                                gridColumn.EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                            }
                            else if (gridColumn.DataType == LandevelDataTypes.Date.ToString())
                            {
                                // Dates have no display converter, so they show as the grid
                                // formats the bound value.
                                TextEditSettings textEditSettings = new TextEditSettings();
                                textEditSettings.TextWrapping = TextWrapping.Wrap;
                                gridColumn.EditSettings = textEditSettings;
                                gridColumn.EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                            }
                            else
                            {
                                // Every column gets text wrapping, whatever its type.
                                TextEditSettings textEditSettings = new TextEditSettings();
                                textEditSettings.TextWrapping = TextWrapping.Wrap;
                                gridColumn.EditSettings = textEditSettings;
                            }

                            // Each flag equal to exactly 1 adds one summary item; several flags on
                            // one column add several items that all show under that column.
                            if (data.GroupSum == 1)
                            {
                                DevExpGridSummaryItem dgSI = new DevExpGridSummaryItem();
                                dgSI.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                                // Summaries use the binding path, not the column FieldName, so for
                                // a dotted name the summary targets the third segment while the
                                // column keeps the full name; it is shown under that column.
                                dgSI.FieldName = addColumnName1;
                                dgSI.ShowInColumn = gridColumn.FieldName;
                                // Format "N" plus the session's decimal places, e.g. 2 amount
                                // places gives "N2" and shows 1234.5 as 1,234.50; columns of any
                                // other type keep the default format.
                                if (gridColumn.DataType == LandevelDataTypes.Amount.ToString()) { dgSI.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces; } else if (gridColumn.DataType == LandevelDataTypes.Quantity.ToString()) { dgSI.DisplayFormat = "N" + LoginUserSession._qtyDecimalPlaces; }
                                dgReport.GroupSummary.Add(dgSI);
                            }

                            // Counts carry no display format, so they show as plain integers for
                            // every data type.
                            if (data.GroupCount == 1)
                            {
                                DevExpGridSummaryItem dgSI = new DevExpGridSummaryItem();
                                dgSI.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                dgSI.FieldName = addColumnName1;
                                dgSI.ShowInColumn = gridColumn.FieldName;
                                dgReport.GroupSummary.Add(dgSI);
                            }

                            // Average, maximum and minimum are formatted only for Amount columns;
                            // a Quantity column shows them in the default format.
                            if (data.GroupAverage == 1)
                            {
                                DevExpGridSummaryItem dgSI = new DevExpGridSummaryItem();
                                dgSI.SummaryType = DevExpress.Data.SummaryItemType.Average;
                                dgSI.FieldName = addColumnName1;
                                dgSI.ShowInColumn = gridColumn.FieldName;
                                if (gridColumn.DataType == LandevelDataTypes.Amount.ToString()) { dgSI.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces; }
                                dgReport.GroupSummary.Add(dgSI);
                            }

                            if (data.GroupMax == 1)
                            {
                                DevExpGridSummaryItem dgSI = new DevExpGridSummaryItem();
                                dgSI.SummaryType = DevExpress.Data.SummaryItemType.Max;
                                dgSI.FieldName = addColumnName1;
                                dgSI.ShowInColumn = gridColumn.FieldName;
                                if (gridColumn.DataType == LandevelDataTypes.Amount.ToString()) { dgSI.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces; }
                                dgReport.GroupSummary.Add(dgSI);
                            }

                            if (data.GroupMin == 1)
                            {
                                DevExpGridSummaryItem dgSI = new DevExpGridSummaryItem();
                                dgSI.SummaryType = DevExpress.Data.SummaryItemType.Min;
                                dgSI.FieldName = addColumnName1;
                                dgSI.ShowInColumn = gridColumn.FieldName;
                                if (gridColumn.DataType == LandevelDataTypes.Amount.ToString()) { dgSI.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces; }
                                dgReport.GroupSummary.Add(dgSI);
                            }

                            // Total summaries go to TotalSummary and show in the footer row that
                            // MainGridProcess turns on with ShowTotalSummary.
                            if (data.TotalSum == 1)
                            {
                                DevExpGridSummaryItem dgSI = new DevExpGridSummaryItem();
                                dgSI.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                                dgSI.FieldName = addColumnName1;
                                dgSI.ShowInColumn = gridColumn.FieldName;
                                // Total sums are formatted like group sums: Amount and Quantity
                                // use their session decimal places.
                                if (gridColumn.DataType == LandevelDataTypes.Amount.ToString()) { dgSI.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces; } else if (gridColumn.DataType == LandevelDataTypes.Quantity.ToString()) { dgSI.DisplayFormat = "N" + LoginUserSession._qtyDecimalPlaces; }
                                dgReport.TotalSummary.Add(dgSI);
                            }

                            // Total count, like group count, carries no display format.
                            if (data.TotalCount == 1)
                            {
                                DevExpGridSummaryItem dgSI = new DevExpGridSummaryItem();
                                dgSI.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                dgSI.FieldName = addColumnName1;
                                dgSI.ShowInColumn = gridColumn.FieldName;
                                dgReport.TotalSummary.Add(dgSI);
                            }

                            if (data.TotalAverage == 1)
                            {
                                DevExpGridSummaryItem dgSI = new DevExpGridSummaryItem();
                                dgSI.SummaryType = DevExpress.Data.SummaryItemType.Average;
                                dgSI.FieldName = addColumnName1;
                                dgSI.ShowInColumn = gridColumn.FieldName;
                                if (gridColumn.DataType == LandevelDataTypes.Amount.ToString()) { dgSI.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces; }
                                dgReport.TotalSummary.Add(dgSI);
                            }

                            if (data.TotalMax == 1)
                            {
                                DevExpGridSummaryItem dgSI = new DevExpGridSummaryItem();
                                dgSI.SummaryType = DevExpress.Data.SummaryItemType.Max;
                                dgSI.FieldName = addColumnName1;
                                dgSI.ShowInColumn = gridColumn.FieldName;
                                if (gridColumn.DataType == LandevelDataTypes.Amount.ToString()) { dgSI.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces; }
                                dgReport.TotalSummary.Add(dgSI);
                            }

                            if (data.TotalMin == 1)
                            {
                                DevExpGridSummaryItem dgSI = new DevExpGridSummaryItem();
                                dgSI.SummaryType = DevExpress.Data.SummaryItemType.Min;
                                dgSI.FieldName = addColumnName1;
                                dgSI.ShowInColumn = gridColumn.FieldName;
                                if (gridColumn.DataType == LandevelDataTypes.Amount.ToString()) { dgSI.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces; }
                                dgReport.TotalSummary.Add(dgSI);
                            }
                            // Same filter popup behaviour as button columns: a plain list offering
                            // values from the rows left by the current filters.
                            gridColumn.FilterPopupMode = FilterPopupMode.List;
                            gridColumn.ShowAllTableValuesInCheckedFilterPopup = DefaultBoolean.False;
                            // Column order in the grid follows the order of columnsList, after the
                            // RNo column.
                            dgReport.Columns.Add(gridColumn);
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Builds one column from a definition with a caller-given header and field name, but does
        /// not add it to the grid and adds no summaries; the caller places it, for example into a
        /// band.
        /// </summary>
        public DevExpGridTextColumn GetDataGridBandColumn(LandevelReportColumnsData column, string gridHeader, string gridFieldName)
        {
            DevExpGridTextColumn gridColumn = null;
            try
            {
                LandevelReportColumnsData data = column;

                // Returns null for a hidden definition, so callers must check before using the
                // result.
                if (data.IsHidden != 1)
                {
                    string opFieldName = string.Empty;
                    if (!string.IsNullOrEmpty(opFieldName) && opFieldName == "Edit")
                    {
                        gridColumn = new DevExpGridTextColumn(false);
                    }
                    else { gridColumn = new DevExpGridTextColumn(); }

                    gridColumn.Width = data.Width;
                    // Header and field name come from the parameters, not from the definition's
                    // Caption and ColumnName.
                    gridColumn.FieldName = gridFieldName;
                    gridColumn.Header = gridHeader;
                    gridColumn.DataType = data.DataType;
                    string addColumnName1 = gridFieldName;
                    string[] sp = addColumnName1.Split('.');
                    // The same dotted-name rule as AddDataGridColumns applies to the binding path,
                    // e.g. "A.B.C" binds to "C".
                    if (sp != null && sp.Count() > 2) addColumnName1 = sp[2];
                    Binding bnding = new Binding(addColumnName1);
                    bnding.Mode = BindingMode.TwoWay;
                    bnding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    gridColumn.Binding = bnding;

                    // View Color Set in Report
                    if (data.colorsColumnXEle != null && data.colorsColumnXEle.Count() > 0)
                    {
                        if (gridColumn != null)
                        {
                            ResourceDictionary resourceDictionary = new ResourceDictionary();
                            resourceDictionary.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
                            gridColumn.CellStyle = (System.Windows.Style)resourceDictionary["DevExpressDataGridCellStyleUsingColorConverter"];
                        }
                    }

                    // Type-specific converters and right alignment follow the same rules as in
                    // AddDataGridColumns.
                    if (gridColumn.DataType == LandevelDataTypes.Amount.ToString())
                    {
                        TextEditSettings textEditSettings = new TextEditSettings();
                        textEditSettings.DisplayTextConverter = new ReportAmountConverter();
                        textEditSettings.TextWrapping = TextWrapping.Wrap;
                        gridColumn.EditSettings = textEditSettings;
                        gridColumn.EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                    }
                    else if (gridColumn.DataType == LandevelDataTypes.Rate.ToString())
                    {
                        TextEditSettings textEditSettings = new TextEditSettings();
                        textEditSettings.DisplayTextConverter = new ReportRateConverter();
                        textEditSettings.TextWrapping = TextWrapping.Wrap;
                        gridColumn.EditSettings = textEditSettings;
                        gridColumn.EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                    }
                    else if (gridColumn.DataType == LandevelDataTypes.Quantity.ToString())
                    {
                        TextEditSettings textEditSettings = new TextEditSettings();
                        textEditSettings.DisplayTextConverter = new ReportQtyConverter();
                        textEditSettings.TextWrapping = TextWrapping.Wrap;
                        gridColumn.EditSettings = textEditSettings;
                        gridColumn.EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                    }
                    else if (gridColumn.DataType == LandevelDataTypes.Date.ToString())
                    {
                        TextEditSettings textEditSettings = new TextEditSettings();
                        textEditSettings.TextWrapping = TextWrapping.Wrap;
                        gridColumn.EditSettings = textEditSettings;
                        gridColumn.EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                    }
                    else
                    {
                        TextEditSettings textEditSettings = new TextEditSettings();
                        textEditSettings.TextWrapping = TextWrapping.Wrap;
                        gridColumn.EditSettings = textEditSettings;
                    }

                    // On an exception the catch returns whatever gridColumn held at that point,
                    // which may be null or a partly set-up column.
                    gridColumn.FilterPopupMode = FilterPopupMode.List;
                    gridColumn.ShowAllTableValuesInCheckedFilterPopup = DefaultBoolean.False;
                }

            }
            catch { }
            return gridColumn;
        }

        /// <summary>
        /// Creates a Sum item for one field without adding it to any summary collection; the caller
        /// adds it where it belongs.
        /// </summary>
        public DevExpGridSummaryItem GetDataGridBandSummaryColumn(string gridFieldName, DevExpGridTextColumn gridColumn)
        {
            DevExpGridSummaryItem dgSI = new DevExpGridSummaryItem();
            dgSI.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            dgSI.FieldName = gridFieldName;
            // Both the summed field and the display column use gridFieldName as given, with no
            // dotted-name splitting, unlike the summaries built in AddDataGridColumns.
            dgSI.ShowInColumn = gridFieldName;
            // The format comes from the passed column's DataType: Amount and Quantity get "N" plus
            // their session decimal places, every other type keeps the default.
            if (gridColumn.DataType == LandevelDataTypes.Amount.ToString()) { dgSI.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces; } else if (gridColumn.DataType == LandevelDataTypes.Quantity.ToString()) { dgSI.DisplayFormat = "N" + LoginUserSession._qtyDecimalPlaces; }
            return dgSI;
        }
    }
}
