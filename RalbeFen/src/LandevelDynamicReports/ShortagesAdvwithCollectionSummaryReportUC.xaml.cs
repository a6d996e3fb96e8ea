/*
 * Builds a date-range sales and collection summary report as a WPF user control behind the IReport
 * interface. The constructor loads the user's required columns and then reads the saved report
 * configuration, which supplies grid columns, colour columns, a formula element, group-by keys and
 * values, and filter conditions. When no usable configuration exists, it falls back to a built-in
 * XML column list. On View, it sends an XML filter of user, dates, menu items and branches to a
 * stored procedure. It then filters, groups and applies formulas to the rows, in that order, and
 * binds them to the grid. Printing, export, e-mail, pivot, chart and layout saving are handed to
 * helper classes, along with the built-in column XML and whatever configuration was loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Rules;
using RalbeFen.Helpers;
using PrivoLia.RetailModel;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class ShortagesAdvwithCollectionSummaryReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item data passed to the constructor; it supplies the menu item id and name, keys
        /// the configuration lookup, and is stored in the grid's Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        private int reportId;
        /// <summary>
        /// Holds BranchList and the summary data bound to spOptions; ClearReportData replaces it
        /// with a new instance and rebinds spOptions.
        /// </summary>
        private FentazaSalesCollectionReportViewModel _viewModel;

        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently shown, after conditions, grouping and formulas have been applied;
        /// PrintMechanism prints from it and ClearReportData empties it.
        /// </summary>
        private List<FentazaSalesCollectionReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the configuration has a FormulaColumn element with children;
        /// btnView_Click skips the formula pass while it is null.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the configuration; grouping in btnView_Click runs only
        /// when valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the configuration; an empty list skips the condition step in
        /// btnView_Click.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;

        /// <summary>
        /// ApplyingConfiguration replaces this initial value with a fresh "Columns" element before
        /// the constructor stores it in Tag, so Tag and btnView_Click both see the replacement.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Null unless the configuration contains a StandardColumns element; when set, it is passed
        /// to printing and advanced printing as the configured column list.
        /// </summary>
        private XElement configColumnsListXEle;

        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        private MSGHelper msh;
        /// <summary>
        /// Columns the user must always see; ApplyingConfiguration merges them with either the
        /// configured or the built-in columns.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;

        /// <summary>
        /// Order matters here: helpers and lists are created first, then the user's required
        /// columns are loaded, and only then is the configuration applied, because that step reads
        /// userRequiredColumnsList and calls ch and gbh.
        /// </summary>
        public ShortagesAdvwithCollectionSummaryReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            // The report id is fixed to the FENTAZA002 menu item whatever the menu item passed in,
            // while _menuItemId comes from fmData and is what printing and e-mail use.
            reportId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.FENTAZA002);
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new FentazaSalesCollectionReportViewModel();
            classList = new List<FentazaSalesCollectionReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            // Loaded before ApplyingConfiguration, which merges these columns into every column
            // set it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the summary panel to the current view model's summary data; it has to be bound
            // again whenever _viewModel is replaced.
            spOptions.DataContext = _viewModel._summaryData;

            Loaded += AccountingCollectionSummaryReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Exposes the colour-column element through the control's Tag for code outside this
            // class.
            Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Once the control is in the visual tree, focus handling is applied to the options panel.
        /// </summary>
        private void AccountingCollectionSummaryReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Skips InitializeComponent and leaves the helpers, lists and view model unset, so the
        /// report members rely on the other constructor having run.
        /// </summary>
        public ShortagesAdvwithCollectionSummaryReportUC()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1" and the row at index 4 shows
            // "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// On Return, if the grid has flagged the Enter key, the flag is cleared and focus goes
        /// back to the grid's report text box.
        /// </summary>
        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ReportDataGridTextColumnNew col = null;
            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                {
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        col = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }

                // The flag is reset before focusing, so a later Return refocuses the box only
                // after the grid sets the flag again.
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }

        #region Configuration
        /// <summary>
        /// Walks the top-level children of the saved configuration; each recognised element name
        /// fills one part of the report state, and unrecognised names are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (xEle != null && xEle.HasElements)
            {
                foreach (XElement xe in xEle.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        // configColumnsListXEle is set even when the element is empty; only the
                        // column choice below depends on it having children.
                        XElement ele = xEle.Element("StandardColumns");
                        configColumnsListXEle = ele;
                        if (ele != null && ele.HasElements)
                        {
                            // Adds the configured columns merged with the user's required columns,
                            // then copies every column that has a ColumnColor or RowColor child
                            // into colorsColumnXEle.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, ele.Elements().ToList()));
                            foreach (XElement xe1 in ele.Elements())
                            {
                                if ((xe1.Element("ColumnColor") != null || (xe1.Element("RowColor") != null)) && xe1.HasElements)
                                {
                                    colorsColumnXEle.Add(xe1);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in list;
                            // Elements().Elements() steps from the root through StandardColumns to
                            // the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXele = xEle.Element("FormulaColumn");
                        if (formulaXele != null && formulaXele.HasElements)
                        {
                            FormulaEle = formulaXele;
                        }
                    }
                    else if (xe.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; when either is
                        // absent, the list keeps its earlier value.
                        foreach (XElement xeEle in xe.Elements())
                        {
                            if (xeEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xeEle);
                            }
                            else if (xeEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xeEle);
                            }
                        }
                    }
                    else if (xe.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xe);
                    }
                }
            }
            else
            {
                // With no configuration or an empty one, the grid gets the built-in columns merged
                // with the user's required columns, and no formula, grouping or conditions apply.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        #endregion

        #region Get XElements For Data
        /// <summary>
        /// Produces a ReportData element with one Options element carrying user, role, return menu
        /// item and the two date strings, two MenuData elements, and one BranchData element per
        /// branch in _viewModel.BranchList. With an empty branch list, no BranchData elements
        /// appear, and BranchList must be filled before this is called.
        /// </summary>
        public XElement GetReportFilterXElement(string fromDate, string toDate)
        {
            XElement xele = new XElement("ReportData",
                new XElement("Options",
                                new XAttribute("UserId", LoginUserSession._userId),
                                new XAttribute("UserRoleId", LoginUserSession._userRoleId),
                                new XAttribute("ReturnMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.FENTAZA008_DYNAMIC)),
                                new XAttribute("FromDate", fromDate),
                                new XAttribute("ToDate", toDate))
                            );

            xele.Add(new XElement("MenuData", (new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.MWS042)))));
            xele.Add(new XElement("MenuData", (new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.FENTAZA002)))));
            foreach (PartyMstData pmd in _viewModel.BranchList)
            {
                XElement xele1 = new XElement("BranchData", new XAttribute("BranchId", pmd.BaseData.Id));
                xele.Add(xele1);
            }

            return xele;
        }
        #endregion

        #region View Process
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles from the colour columns are applied before the date check, so
            // they are assigned even when the view stops with a warning.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            if (((DatePicker)dpFromDate).SelectedDate.HasValue && ((DatePicker)dpToDate).SelectedDate.HasValue)
            {
                // The branch list is reloaded on each view, so it reflects the branches available
                // at that moment.
                _viewModel.BranchList = new ConfigurationHelper().GetBranchesListBranchWise();
                XElement xele = GetReportFilterXElement(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr);
                // Both dates go to the procedure as the pickers' string forms, and the untyped
                // result is cast back to the report's row type.
                classList = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.FENTAZA002.ToString(), xele, LandevelEnums.TransType.FENTAZA002.ToString(), new FentazaSalesCollectionReportData()).Cast<FentazaSalesCollectionReportData>().ToList();
                // A null or empty result resets the view model, summary panel and grid through
                // ClearReportData instead of binding an empty list.
                if (classList != null && classList.Count > 0)
                {
                    if (conditionsList.Count > 0)
                    {
                        // Conditions run before grouping, so grouped totals are built only from
                        // rows that passed the conditions.
                        classList = gbh.GetConditionsDataList(classList, conditionsList).Cast<FentazaSalesCollectionReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        classList = gbh.GroupingTheGivenListByUsingKeysAndValues(classList,
                            keysList,
                            valuesList,
                            new FentazaSalesCollectionReportData()).Cast<FentazaSalesCollectionReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // GetFormulaXeleData is called on each row and the same row object is
                        // returned, so the list keeps its rows and count.
                        classList = classList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    // The grid's source is set to null before the new list is bound, so the
                    // previous result is dropped first.
                    dynamicReport.dgReport.ItemsSource = null;

                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions can filter out every fetched row; in that case the grid is left
                    // with no source.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    ClearReportData();
                }
            }
            else
            {
                // Picks the warning from which date is missing: both missing asks for both, a From
                // Date alone asks for the To Date, otherwise it asks for the From Date.
                if (!((DatePicker)dpFromDate).SelectedDate.HasValue && !((DatePicker)dpToDate).SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (((DatePicker)dpFromDate).SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date.");
                }
            }
        }
        #endregion


        #region Standard Report Column XML
        /// <summary>
        /// Parses the fixed default layout of 25 columns, RNo 0 to 24, under
        /// ReportConfigurationData and StandardColumns. Each call builds a new tree, so callers
        /// never share one instance.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xmlString = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='3' Binding='SGross' ColumnName='S Gross' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='SRGross' ColumnName='S R Gross' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='NetGross' ColumnName='Net Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='6' Binding='SDisc' ColumnName='S Disc' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='SRDisc' ColumnName='S R Disc' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='NetDisc' ColumnName='Net Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='SNet' ColumnName='S Net' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='SRNet' ColumnName='S R Net' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='11' Binding='TotalNet' ColumnName='Total Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='12' Binding='Roundoff' ColumnName='Roundoff' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='13' Binding='SValue' ColumnName='S Value' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='14' Binding='SRValue' ColumnName='S R Value' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='15' Binding='NetSaleValue' ColumnName='Net Sale Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='16' Binding='SCash' ColumnName='SCash' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='17' Binding='SRCash' ColumnName='S R Cash' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='18' Binding='NetCash' ColumnName='Net Cash' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='19' Binding='SCard' ColumnName='S Card' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='20' Binding='SRCard' ColumnName='S R Card' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='21' Binding='NetCard' ColumnName='Net Card' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='22' Binding='Refund' ColumnName='Refund' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='23' Binding='CreditVoucher' ColumnName='CreditVoucher' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='24' Binding='Exchange' ColumnName='Exchange' Caption='' DataType='Amount' Width='200' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(xmlString);
        }
        #endregion

        #region IReport Members

        /// <summary>
        /// Auto-property that nothing in this class sets; it is separate from the reportId field
        /// set in the constructor.
        /// </summary>
        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// Always returns 1, whatever the state of the report.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer for this menu item in Print mode, passing three new, empty row
        /// objects as sample data.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Print.ToString());
            pdh.PrintDesignProcess(new FentazaSalesCollectionReportData(), new FentazaSalesCollectionReportData(), new FentazaSalesCollectionReportData(), ValdaVio.PrintMode.Print.ToString());
        }

        public bool PrintReport()
        {
            // configColumnsListXEle is null when the configuration had no StandardColumns element;
            // the built-in column list is passed alongside it.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }


        /// <summary>
        /// Prints the current rows with the visible columns worked out from the configured and
        /// built-in column lists, and passes the summary data for both the header and summary
        /// arguments. With no rows, it shows a warning and returns false.
        /// </summary>
        private bool PrintMechanism()
        {
            bool result = false;
            NewPrintHelper ph = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                List<ReportColumnsData> ReportColumns = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                result = ph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, ReportColumns, spOptions);
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select Body.");
            }
            return result;
        }

        public string ExportReport()
        {
            // Exports the grid as displayed, together with the summary data source, the built-in
            // columns, the formula element and the menu item name as the title.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Sends the exported grid by e-mail, using the same arguments as ExportReport plus the
            // menu item id; the helper's result is returned as is.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId,
                                                                                  dynamicReport.dgReport,
                                                                                  _viewModel._summaryDataSource,
                                                                                  GetColumnXElementList(),
                                                                                  FormulaEle,
                                                                                  _fmData.MenuItemName,
                                                                                  _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout as this menu item's configuration, with the built-in
            // columns as the reference list, and reports success as long as no exception is
            // thrown.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Sets both pickers to the current date and time, then clears the data, view model and
        /// grid.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        private void ClearReportData()
        {
            // The new view model has none of the previous summary values, so spOptions is rebound
            // to its summary data on the next line.
            _viewModel = new FentazaSalesCollectionReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Clears the list instance in place; classList must not be null here, which holds
            // after the constructor and after any view.
            classList.Clear();
        }

        private void TotalRowCountUpdation()
        {
        }

        /// <summary>
        /// Only unbinds the grid; classList and the summary data are left as they were.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        #region Pivot
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot works from the built-in columns merged with the user's required columns, not
            // from the configured column list, together with the rows currently bound to the grid.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        #endregion

        #region Chart
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Charting takes the same column set and grid as the pivot, plus an empty row object
            // that tells the helper the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new FentazaSalesCollectionReportData());
        }
        #endregion
    }
}
