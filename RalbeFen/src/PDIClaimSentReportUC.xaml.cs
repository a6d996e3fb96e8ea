/*
 * Shows a configurable, filterable grid of PDI claim report rows and carries out the report host's
 * IReport actions: print, print design, export, email, save layout and clear. The constructor
 * reads the saved configuration to build the grid's columns, falling back to a built-in
 * seven-column list, and binds the grid and footer to the view model's summary source. Pressing
 * Enter in a column filter box records that text per column in filterDict, and GetFilterList
 * narrows the view model's report rows by each stored filter in turn. The result becomes
 * classList, which print, export and email read, so they act on whatever the last search, filter
 * clear or report clear left there.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using BrivaVio;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class PDIClaimSentReportUC : UserControl, IReport
    {
        #region Variables
        /// <summary>
        /// Menu item data from the constructor; it supplies the menu item id, the configuration
        /// lookup, the report name for export and the grid's Tag.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;
        DynamicAutoShowRoomPDIReportViewModel _viewModel = null;
        /// <summary>
        /// Active filters keyed by grid column name (for example "dgBranch"), each holding the
        /// lower-cased search text for that column.
        /// </summary>
        Dictionary<string, string> filterDict = null;
        /// <summary>
        /// Rows currently shown in the grid; printing, export and email use this list, not the view
        /// model's full source.
        /// </summary>
        List<DynamicAutoShowRoomPDIReportData> classList = null;

        ConfigurationHelper ch = null;
        MSGHelper msh;
        XElement FormulaEle = null;
        List<string> keysList = null;
        List<string> valuesList = null;
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// The StandardColumns element from the saved configuration; it stays null when the
        /// configuration has no such element, and printing passes it on to pick the visible
        /// columns.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh = null;
        /// <summary>
        /// Columns the user must always see; they are merged with the configured or default columns
        /// when the grid is built.
        /// </summary>
        List<XElement> userRequiredColumnsList = null;
        #endregion

        #region ConstructorMethods

        /// <summary>
        /// Order matters here: the helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration builds the columns, and the columns exist before the grid is
        /// bound.
        /// </summary>
        public PDIClaimSentReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();

            // ViewModel Initializing
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new DynamicAutoShowRoomPDIReportViewModel();
            classList = new List<DynamicAutoShowRoomPDIReportData>();
            spOptions.DataContext = _viewModel._summaryData;

            //Filter Initializing
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            msh = new MSGHelper();
            conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Adds the grid columns and loads the formula, group-by and condition settings from
            // the stored configuration.
            ApplyingConfiguration();
            // DataBinding & Event Binding
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.PDIClaimSent;
            // The grid and footer both start on the summary source; filtering later rebinds only
            // the grid to classList.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.dgReport.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgReport_LoadingRow);
            // Enter in a filter box is handled on key up so that DoSearch runs once per key
            // release.
            this.dynamicReport.dgReport.PreviewKeyUp += new KeyEventHandler(dgReport_PreviewKeyUp);

            //To Print Design & Print in Layout Switching
            this.dynamicReport.Tag = _fmData;
        }

        /// <summary>
        /// Creates the control without loading its XAML or any helpers; only the constructor that
        /// takes menu item data prepares the grid and state.
        /// </summary>
        public PDIClaimSentReportUC()
        { 
        
        }
        #endregion

        #region AddingSrNoFor_dgReport
        /// <summary>
        /// Numbers rows from 1 in the row header; GetIndex is zero-based, so the first row shows
        /// "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region KeyPreViewToSearchText
        void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // The static flag is set elsewhere when Enter is pressed in a filter box; it is
                // cleared here so one search runs per press.
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DoSearch();
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }
        #endregion

        #region Filter for Complete Report
        /// <summary>
        /// Updates filterDict from the filter box that was last edited, then rebuilds classList
        /// from all stored filters, so filters on different columns combine.
        /// </summary>
        private void DoSearch()
        {
            string FilterTextBlockName = DynamicReportDataGrid.textBoxName;
            // Lower-casing keeps the stored text in one case; for example "Pune" is stored as
            // "pune".
            string FilterTextBoxValue = DynamicReportDataGrid.textBoxtest.ToLower();
            if (!String.IsNullOrEmpty(FilterTextBoxValue))
            {
                if (filterDict.ContainsKey(FilterTextBlockName))
                {
                    filterDict[FilterTextBlockName] = FilterTextBoxValue;
                }
                else
                {
                    filterDict.Add(FilterTextBlockName, FilterTextBoxValue);
                }
            }
            else
            {
                // An empty filter box removes that column's filter; Remove does nothing if no
                // filter was stored.
                filterDict.Remove(FilterTextBlockName);
            }
            if (_viewModel != null)
            {
                classList = GetFilterList();
                dynamicReport.dgReport.ItemsSource = classList;
                // The row count is updated before the placeholder row is added below, so an empty
                // result shows a count of 0.
                ch.TotalRowCountUpdation(dynamicReport,classList.Count);
                if (classList.Count == 0)
                {
                    // With no matches, one blank row is shown so the grid still displays its
                    // columns; classList then has one item, so print and export proceed with that
                    // blank row.
                    classList.Add(new DynamicAutoShowRoomPDIReportData());
                    // Setting ItemsSource to null first makes the grid drop its binding and reload
                    // from the same list object.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                }
            }
        }
        #endregion

        #region Configuration Logic


        /// <summary>
        /// Builds the grid columns and loads report settings from the saved configuration. Columns
        /// are added only in the StandardColumns branch, or in the fallback when the configuration
        /// is null or empty.
        /// </summary>
        private void ApplyingConfiguration()
        {

            // Returns null or an element with no children when nothing is saved for this menu
            // item, which sends control to the default-column branch.
            XElement configureData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (configureData != null && configureData.HasElements == true)
            {

                foreach (XElement columnData in configureData.Elements())
                {
                    if (columnData.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement stanColumnXEle1 = configureData.Element("StandardColumns");
                        // Stored even when it has no children, so printing can tell a saved column
                        // list from none.
                        configColumnsListXEle = stanColumnXEle1; 
                        if (stanColumnXEle1 != null && stanColumnXEle1.HasElements)
                        {
                            // Uses the saved Column elements directly as children of
                            // StandardColumns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stanColumnXEle1.Elements().ToList<XElement>()));
                        }
                        else
                        {
                            // GetColumnXElementList returns the ReportConfigurationData root, so
                            // two Elements() steps reach its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()));
                        }
                    }
                    else if (columnData.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement frmlClmXele = configureData.Element("FormulaColumn");
                        if (frmlClmXele != null && frmlClmXele.HasElements)
                        {
                            FormulaEle = frmlClmXele;
                        }
                    }
                    else if (columnData.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByData holds GroupByKeys and GroupByValues children; any other
                        // child name is ignored.
                        foreach (XElement columnData1 in columnData.Elements())
                        {
                            if (columnData1.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(columnData1);
                            }
                            else if (columnData1.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(columnData1);
                            }
                        }
                    }
                    else if (columnData.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(columnData);
                    }
                }
            }
            else
            {
                // No saved configuration: the default columns, merged with the user-required ones,
                // define the grid.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()));
            }
        }

        /// <summary>
        /// Builds the default column layout. Each Binding matches a data property, and the grid
        /// column name is "dg" plus that Binding, which is what GetFilterList switches on.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // TypeId attributes hold the integer value of MstTypeId members, for the master-data
            // column types only.
            string xml = " <ReportConfigurationData> " +
               "<StandardColumns>" +
               "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' />" +
               "<Column RNo='1' Binding='Branch' ColumnName='Branch' Caption='' DataType='PartyMstData' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.DealerBranches) + "' />" +
               "<Column RNo='2' Binding='Executive' ColumnName='Executive' Caption='' DataType='CommonMstData' Width='150' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.Executives) + "'/>" +
               "<Column RNo='3' Binding='Party' ColumnName='Party' Caption='' DataType='PartyMstData' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Accounts) + "' />" +
                "<Column RNo='4' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='CommonMstData' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.TaxClass) + "'/>" +
                "<Column RNo='5' Binding='PriceList' ColumnName='Price List ' Caption='' DataType='CommonMstData' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList) + "' />" +
                 "<Column RNo='6' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
               "</StandardColumns> " +
               " </ReportConfigurationData> ";

            return XElement.Parse(xml);
        }
        #endregion

        #region SearchandGetFilteredDataSource
        /// <summary>
        /// Applies each stored filter to the result of the previous one, so all filters must match.
        /// With no filters it returns the view model's own report list object, not a copy.
        /// </summary>
        private List<DynamicAutoShowRoomPDIReportData> GetFilterList()
        {
            List<DynamicAutoShowRoomPDIReportData> filterList = _viewModel._reportDataSource;
            ReportFilterHelper rFH = new ReportFilterHelper();
            string ColumnName = string.Empty;
            if (filterDict.Keys.Count > 0)
            {
                foreach (var key in filterDict.Keys)
                {
                    string fClmName = key.ToString();
                    switch (fClmName)
                    {
                        case "dgDate":
                            // FindName locates the grid column by its name; its ButtonContent is
                            // passed to the helper with the column name.
                            ColumnName = (dynamicReport.dgReport.FindName(fClmName) as ReportDataGridTextColumnNew).ButtonContent;
                            // Remove(0, 2) strips the "dg" prefix to get the property name, for
                            // example "dgDate" gives "Date". Date is the only column using the
                            // date filter; the others use the string filter.
                            filterList = rFH.GetDateFilterList(ColumnName, filterList, fClmName.Remove(0, 2), filterDict[fClmName]).Cast<DynamicAutoShowRoomPDIReportData>().ToList();
                            break;
                        case "dgBranch":
                            ColumnName = (dynamicReport.dgReport.FindName(fClmName) as ReportDataGridTextColumnNew).ButtonContent;
                            filterList = rFH.GetStringFilterList(ColumnName, filterList, fClmName.Remove(0, 2), filterDict[fClmName]).Cast<DynamicAutoShowRoomPDIReportData>().ToList();
                            break;
                        case "dgExecutive":
                            ColumnName = (dynamicReport.dgReport.FindName(fClmName) as ReportDataGridTextColumnNew).ButtonContent;
                            filterList = rFH.GetStringFilterList(ColumnName, filterList, fClmName.Remove(0, 2), filterDict[fClmName]).Cast<DynamicAutoShowRoomPDIReportData>().ToList();
                            break;
                        case "dgParty":
                            ColumnName = (dynamicReport.dgReport.FindName(fClmName) as ReportDataGridTextColumnNew).ButtonContent;
                            filterList = rFH.GetStringFilterList(ColumnName, filterList, fClmName.Remove(0, 2), filterDict[fClmName]).Cast<DynamicAutoShowRoomPDIReportData>().ToList();
                            break;
                        case "dgTaxClass":
                            ColumnName = (dynamicReport.dgReport.FindName(fClmName) as ReportDataGridTextColumnNew).ButtonContent;
                            filterList = rFH.GetStringFilterList(ColumnName, filterList, fClmName.Remove(0, 2), filterDict[fClmName]).Cast<DynamicAutoShowRoomPDIReportData>().ToList();
                            break;
                        case "dgPriceList":
                            ColumnName = (dynamicReport.dgReport.FindName(fClmName) as ReportDataGridTextColumnNew).ButtonContent;
                            filterList = rFH.GetStringFilterList(ColumnName, filterList, fClmName.Remove(0, 2), filterDict[fClmName]).Cast<DynamicAutoShowRoomPDIReportData>().ToList();
                            break;
                        case "dgRemarks":
                            ColumnName = (dynamicReport.dgReport.FindName(fClmName) as ReportDataGridTextColumnNew).ButtonContent;
                            filterList = rFH.GetStringFilterList(ColumnName, filterList, fClmName.Remove(0, 2), filterDict[fClmName]).Cast<DynamicAutoShowRoomPDIReportData>().ToList();
                            break;
                    }
                }
            }
            // Filter keys that match no case are skipped, leaving the list unchanged.
            return filterList;
        }
        #endregion

        #region IReport Members

        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// Tells the host which report actions this report offers, as an integer.
        /// </summary>
        public int ReportOptions()
        {
            return (int)ReportOptionMode.ClearAndViewReport;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Opens print design in predefined mode for this menu item; the three empty data
            // objects are passed to PrintDesignProcess as its three data arguments.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.PreDefined.ToString());
            pdh.PrintDesignProcess(new DynamicAutoShowRoomPDIReportData() ,new DynamicAutoShowRoomPDIReportData(), new DynamicAutoShowRoomPDIReportData(), PrintMode.PreDefined.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }
        #region Normal Report print
        /// <summary>
        /// Prints classList with the summary data as header and footer values, using the visible
        /// columns worked out from the saved column list and the default list.
        /// </summary>
        private bool PrintMechanism()
        {
            bool status = false;
            // Printing PrintMech
            NewPrintHelper pch = new NewPrintHelper(_menuItemId);
            
            if (classList != null && classList.Count > 0)
            {

                // Works from both the saved StandardColumns element, which may be null, and the
                // default column list.
                List<ReportColumnsData> rcdList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                status = pch.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, rcdList);

            }
            else
            {
                msh.MessageBox(MessageType.Warn, "Please Select Body.");
            }

            return status;
        }
        #endregion

        #region Export
        public string ExportReport()
        {

            if (classList != null && classList.Count > 0)
            {
                // Returns the helper's result built from the grid, classList, the summary rows and
                // the options panel; an empty string means nothing was exported.
                return ch.ExportReportWithHeaderandSummaryForListingReport(dynamicReport.dgReport, classList, _viewModel._summaryDataSource, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

            }
            else
            {
                msh.MessageBox(MessageType.Warn, "No Data Found to Export.");

                return string.Empty;
            }
        }
        #endregion

        #region Email
        /// <summary>
        /// Sends an exported file of the current rows by email, returning the helper's result.
        /// </summary>
        public bool EmailReport(XElement xele)
        {

            if (classList != null && classList.Count > 0)
            {
                return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReports(_menuItemId,dynamicReport.dgReport, classList, _viewModel._summaryDataSource, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

            }
            // With no rows, no email is sent and true is returned without a message.
            return true;
        }
        #endregion
        //Save Config Logic
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans Cth1 = new ConfigHelperForTrans();
            // Saves the grid's current layout for this menu item, with the default columns as
            // reference.
            Cth1.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            
            

            // Returns true whatever the save helper did.
            return true;
        }

        public void RefreshReport()
        {
        }

        #region Clear
        /// <summary>
        /// Resets both date pickers to the current date and time, then empties the grid.
        /// </summary>
        public void ClearReport()
        {

            #region FilterUpdation
                dpFromDate.SelectedDate = DateTime.Now;
                dpToDate.SelectedDate = DateTime.Now;
            #endregion
            ClearReportData();

        }

        private void ClearReportData()
        {
            // A new view model gives empty summary and report sources; the options panel, grid and
            // footer are rebound to it.
            _viewModel = new DynamicAutoShowRoomPDIReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;          
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
            // classList is cleared and the count set to 0, so print, export and email then treat
            // the report as empty.
            classList.Clear();
            ch.TotalRowCountUpdation(dynamicReport, classList.Count);

        }
        #endregion

        #region Filter UI Events
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            
        }
        /// <summary>
        /// Clears every filter box and every stored filter, then shows all rows from the current
        /// view model.
        /// </summary>
        private void btnFilterClear_Click(object sender, RoutedEventArgs e)
        {
            DynamicReportDataGrid.FilterTextBoxClear();
            filterDict = new Dictionary<string, string>();
            // With filterDict empty, GetFilterList returns the view model's full report list.
            classList = GetFilterList();
            if (classList.Count > 0)
            {
                dynamicReport.dgReport.ItemsSource = classList;
                dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
                ch.TotalRowCountUpdation(dynamicReport, classList.Count);
            }
            else
            {
                // No report rows at all, so the grid is reset to the empty state.
                ClearReportData();
            }
        }

        #endregion
        #region Functions
        /// <summary>
        /// Shows the classList count in the total rows label directly, without the configuration
        /// helper.
        /// </summary>
        private void TotalRowCountUpdation()
        {
            dynamicReport.lblTotalRowsCount.Content = classList.Count;
        }
        #endregion
        #endregion

        #region IReport Members


        /// <summary>
        /// Returns true without printing anything.
        /// </summary>
        public bool AdvPrintReport()
        {
            return true;
        }

        #endregion
    }
}
