/*
 * Hosts a CST report: a date-range filter panel, a dynamic data grid, and the IReport actions
 * (print, export, email, pivot, chart, save layout). The main constructor loads the saved
 * configuration once. That configuration decides which columns the grid shows, which rows get
 * colours, and which conditions, grouping keys/values and formula are applied later. Clicking View
 * asks the database for XML for the chosen dates and turns it into VATReportData rows. It then
 * filters, groups and applies the formula in that order, and binds the result. The print, export
 * and config actions pass the built-in default column list together with the saved configuration
 * to ConfigurationHelper methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;

namespace RalbeFen
{
    public partial class CSTReportUC : UserControl, IReport
    {
        #region Members

        /// <summary>
        /// Menu item this report was opened from; it is the key used to fetch and save its
        /// configuration.
        /// </summary>
        private FusilMenuItemData _fmData;
        private int _menuItemId;
        private VATReportViewModel _viewModel;
        /// <summary>
        /// Search text per TextBox name, stored in lower case; an entry is removed when its box is
        /// emptied.
        /// </summary>
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; replaced on each successful View and emptied by
        /// ClearReport.
        /// </summary>
        private List<VATReportData> classList;
        private XElement configColumnsListXEle;
        /// <summary>
        /// Holds the helper that does most of the work: it reads the configuration, styles and
        /// prints the grid, pivots and exports.
        /// </summary>
        private ConfigurationHelper ch;
        private MSGHelper msh;
        private List<TextBox> textBoxesList;
        /// <summary>
        /// Display index a column had when the user started dragging it, or -1 once that drag's
        /// change has been handled.
        /// </summary>
        private int currentDisplayIndex;
        private TrailVersionHelper tvh;
        private DataConnHelper dch;
        /// <summary>
        /// Saved FormulaColumn element, or null when the configuration has none; View only runs the
        /// formula step when it is set.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Grouping keys and values from GroupByData; grouping runs only when valuesList is
        /// non-empty.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        private ReportConfigGroupByHelper gbh;
        private List<XElement> userRequiredColumnsList;
        private bool StopDisplayIndexChanging = false;
        /// <summary>
        /// Replaced by a new "Columns" element in ApplyingConfiguration, so the constructor's Tag
        /// gets the rebuilt one.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");

        #endregion

        /// <summary>
        /// Configuration must be read after the helpers are built and before Loaded fires, because
        /// ApplyingConfiguration creates the grid columns.
        /// </summary>
        public CSTReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            gbh = new ReportConfigGroupByHelper();
            _viewModel = new VATReportViewModel();
            filterDict = new Dictionary<string, string>();
            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            msh = default(MSGHelper);
            dch = new DataConnHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            textBoxesList = new List<TextBox>();
            // Fetched before ApplyingConfiguration, because every column set it builds is merged
            // with this list.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            spOptions.DataContext = _viewModel._data;
            ApplyingConfiguration();
            this.Loaded += CSTReportUC_Loaded;
            // Exposes the colour-carrying columns gathered during configuration, so other code can
            // reach them through Tag.
            this.Tag = colorsColumnXEle;
        }

        private void CSTReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded rather than in the constructor, so the options panel's controls exist
            // when focus is set.
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Builds only the XAML; every helper, list and the configuration stay unset.
        /// </summary>
        public CSTReportUC(bool forConfiguration)
        {
            InitializeComponent();
        }

        public CSTReportUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Apply the saved report configuration
        /// </summary>
        private void ApplyingConfiguration()
        {
            // If no configuration is saved, or it has no child elements, the else branch shows the
            // built-in default columns.
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement element in configXEle.Elements())
                {
                    // Each recognised child sets its own part of the state; unrecognised element
                    // names are skipped.
                    if (element.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumns = configXEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumns;
                        if (standardColumns != null && standardColumns.HasElements)
                        {
                            // Saved column definitions are merged with the user-required ones
                            // before the grid columns are created.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumns.Elements().ToList()));
                            foreach (XElement column in standardColumns.Elements())
                            {
                                // Only columns with a ColumnColor or RowColor child are kept;
                                // btnView_Click later passes these to AssignRowAndCellStyle.
                                if ((column.Element("ColumnColor") != null || column.Element("RowColor") != null) && column.HasElements)
                                {
                                    colorsColumnXEle.Add(column);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no columns falls back to the
                            // defaults. The two Elements() calls step from the root, through
                            // StandardColumns, down to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (element.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumn = configXEle.Element("FormulaColumn");
                        if (formulaColumn != null && formulaColumn.HasElements)
                        {
                            FormulaEle = formulaColumn;
                        }
                    }
                    else if (element.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupByElement in element.Elements())
                        {
                            if (groupByElement.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Later GroupByKeys or GroupByValues elements replace earlier ones
                                // instead of adding to them.
                                keysList = gbh.GetKeysList(groupByElement);
                            }
                            else if (groupByElement.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByElement);
                            }
                        }
                    }
                    else if (element.Name.ToString().Equals("Conditions"))
                    {
                        // Saved conditions replace the empty list set in the constructor; View
                        // filters rows only when this list is non-empty.
                        conditionsList = gbh.GetConditionsDataList(element);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        private void headerReport_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void headerReport_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            // Reordering records the dragged column's old index. The first change event after it
            // is handled, then currentDisplayIndex becomes -1, so change events for the columns
            // the grid shifts are skipped. The field starts at 0, so a change before any reorder
            // passes this check too.
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            // This runs in the same call that set the flag, so StopDisplayIndexChanging ends up
            // false again and only currentDisplayIndex blocks the next events.
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }

        private void ChangingDisplayIndex(int newDisplayIndex)
        {
        }

        private void headerReport_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers count from 1: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void btnGrid_Click(object sender, RoutedEventArgs e)
        {
        }

        private void svFooterDataGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
        }

        private void dgReport_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
        }

        /// <summary>
        /// Load the report for the selected dates
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are applied before loading, so rows bound below pick up the column and row
            // colours.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            // The query runs only when both pickers give a date string; otherwise one of three
            // messages names the missing date.
            if (!string.IsNullOrEmpty(dpFromDate.SeleDateAsStr) && !string.IsNullOrEmpty(dpToDate.SeleDateAsStr))
            {
                XElement filterXEle = _viewModel.GetReportFilterXElementForAllMenuItemIds(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr);
                string result = string.Empty;
                // With ShowExempted nonzero no query runs, result stays empty, and the report is
                // cleared.
                if (_viewModel._data.ShowExempted == 0)
                    result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.CSTReport.ToString(), filterXEle, TalleTor.LandevelEnums.TransType.CSTReport.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement resultXEle = XElement.Parse(result);
                    List<VATReportData> reportList = _viewModel.GetCSTReportDataList(resultXEle);
                    // Steps run in a fixed order: filter by conditions, then group the filtered
                    // rows, then compute formulas on the grouped rows.
                    if (conditionsList.Count > 0)
                    {
                        // The helper hands back a general object list; each item is cast back to
                        // VATReportData.
                        reportList = ((List<object>)gbh.GetConditionsDataList(reportList, conditionsList)).Cast<VATReportData>().ToList();
                    }
                    // An empty keysList still lets grouping run; only a null or empty valuesList
                    // skips it.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        reportList = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(reportList, keysList, valuesList, new VATReportData())).Cast<VATReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // The projection returns each row unchanged. ToList forces the lambda to
                        // run for every row, so the formula is written into the rows themselves
                        // and the new list is discarded.
                        reportList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = reportList;
                    // Setting the source to null first makes the grid drop its old rows before the
                    // new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                }
                else
                {
                    ClearReport();
                }
            }
            else
            {
                // Example: From is set but To is empty, so the second branch asks for the To date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date.");
                }
            }
        }

        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the search. On any key the box is also remembered in textBoxesList, added
            // only once.
            if (e.Key == Key.Return)
            {
                DoSearch(sender as TextBox);
            }
            TextBox textBox = sender as TextBox;
            if (!textBoxesList.Contains(textBox))
            {
                textBoxesList.Add(textBox);
            }
        }

        private void DoSearch(TextBox textBox)
        {
            string name = textBox.Name;
            // Lower-casing the stored text makes later matching case-insensitive.
            string text = textBox.Text.ToLower();
            if (!string.IsNullOrEmpty(text))
            {
                if (filterDict.ContainsKey(name))
                {
                    filterDict[name] = text;
                }
                else
                {
                    filterDict.Add(name, text);
                }
            }
            else
            {
                // Removing a name that has no entry does nothing, so clearing a box that was never
                // searched is harmless.
                filterDict.Remove(name);
            }
            if (_viewModel != null)
            {
                // Rebinds the grid to the full current rows and recomputes the summary totals from
                // them.
                dynamicReport.dgReport.ItemsSource = classList;
                _viewModel.SummaryData(classList);
            }
        }

        #region IReport

        public int ReportID { get; set; }

        public string ReportName { get; set; }

        /// <summary>
        /// Always returns 1; this report offers a single options mode.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Report.ToString());
            // Blank VATReportData instances give the print designer the row type's fields to lay
            // out.
            printDesignHelper.PrintDesignProcess(new VATReportData(), new VATReportData(), new VATReportData(), PrintMode.Report.ToString());
        }

        public bool PrintReport()
        {
            // Passes the default column list along with the saved column and formula settings, so
            // printing reflects the user's layout.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summartDataSource, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summartDataSource, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summartDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._data, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summartDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._data, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout against this menu item; the method always reports
            // success.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets the report to its starting state. The grid and summary are emptied, both dates
        /// become today, and ShowExempted returns to 0 so the next View runs the query.
        /// </summary>
        public void ClearReport()
        {
            dynamicReport.dgReport.ItemsSource = null;
            _viewModel._vatReportDataSource = new List<VATReportData>();
            classList = new List<VATReportData>();
            _viewModel.SummaryData(classList);
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            _viewModel._data.ShowExempted = 0;
        }

        #endregion

        private void txtVatRate_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Gives the pivot tool the same merged column set the grid uses when no configuration
            // is saved.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._data, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same as pivot, plus a blank VATReportData so the chart knows the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._data, GetColumnXElementList(), FormulaEle, new VATReportData());
        }

        /// <summary>
        /// Default columns of the report
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Eleven columns, RNo 0 to 10. The CST Rate column is the only one without totals.
            // Every "In CC" amount column starts hidden (IsHidden='1').
            string columnsXml = "<ReportConfigurationData> <StandardColumns> <Column RNo='0' Binding='CSTRate' ColumnName='CST Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='1' Binding='AssValPurchase' ColumnName='Ass Val Purchase' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='2' Binding='AssValPurchaseInCC' ColumnName='Ass Val Purchase In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='CSTPaid' ColumnName='CST Paid' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='CSTPaidInCC' ColumnName='CST Paid In CC' Caption='' DataType='Amount'  Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='AssValSales' ColumnName='Ass Val Sales' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'  /><Column RNo='6' Binding='AssValSalesInCC' ColumnName='Ass Val Sales In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='7' Binding='CSTCollected' ColumnName='CST Collected' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='CSTCollectedInCC' ColumnName='CST Collected In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='CSTPayble' ColumnName='CST Payable' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='CSTPaybleInCC' ColumnName='CST Payable In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>";
            // A new tree is parsed on each call, so callers can change the returned element
            // without affecting one another.
            return XElement.Parse(columnsXml);
        }
    }
}
