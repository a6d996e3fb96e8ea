/*
 * Builds a report screen that loads shortage and collection rows for a chosen date range and shows
 * them in a configurable grid. The constructor reads the saved layout once to set up grid columns,
 * colour rules, a formula element, group-by keys and values, and filter conditions, keeping them
 * in fields. The View button then runs a stored procedure with an XML filter and passes the rows
 * through conditions, grouping and formulas in that order before binding them. The IReport members
 * for print, export, email, pivot and chart reuse the grid together with the saved or built-in
 * column layout.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.RetailModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using System.Data;
using System.Data.SqlClient;
using FenlaTra.Helpers;
using System.Security.Cryptography.X509Certificates;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    ///     Interaction logic for ShortagesAdvwithCollectionReportUC.xaml
    /// </summary>
    public partial class ShortagesAdvwithCollectionReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed in by the caller; later used for the configuration lookup, print,
        /// export and email, and stored on the report control's Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        private int reportId;
        private FentazaSalesCollectionReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        private List<FentazaSalesCollectionReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Set only when the saved configuration has a FormulaColumn element with children; while
        /// it stays null, formulas are skipped in btnView_Click and null is passed to the print and
        /// export helpers.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by key and value names from the configuration; grouping runs only when the values
        /// list is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element, or null if the configuration has none; print uses it
        /// beside the built-in column list.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Loaded before ApplyingConfiguration runs, because every column set added to the grid is
        /// merged with this list.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        MSGHelper msh;


        public ShortagesAdvwithCollectionReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;


            reportId = Convert.ToInt32(LandevelEnums.MenuItemId.FentazaSalesCollectionReport);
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
            // This must stay above ApplyingConfiguration; otherwise the column merge there would
            // get a null list.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Runs after the helpers and lists above exist, since it fills keysList, valuesList,
            // conditionsList and FormulaEle.
            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;
            Loaded += SalesReturnsReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration so the Tag holds the filled "Columns" element rather
            // than the empty one from the field initializer.
            Tag = colorsColumnXEle;
        }

        private void SalesReturnsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Runs neither InitializeComponent nor any field setup, so the helpers and lists stay null
        /// in an instance built this way.
        /// </summary>
        public ShortagesAdvwithCollectionReportUC()
        {
        }

        #region Events
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets header "1" and the tenth gets "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ReportDataGridTextColumnNew rgtcn = null;
            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null && DynamicReportDataGrid.ReportTextBox.Tag != null)
                    rgtcn = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                // The grid raises the enterKeyChecked flag; resetting it first means one Return
                // press moves focus back to the shared text box only once.
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }

        #endregion

        /// <summary>
        /// Replaced inside ApplyingConfiguration by a "Columns" element holding only the columns
        /// that define a column or row colour.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        private void ApplyingConfiguration()
        {
            // Each child of the returned element is matched by name below; children with any other
            // name are ignored.
            var elements = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            colorsColumnXEle = new XElement("Columns");
            if (elements != null && elements.HasElements)
            {
                foreach (var ele in elements.Elements())
                {
                    //Standard Columns------------
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Reads the first StandardColumns child of the root rather than the loop
                        // variable, so a duplicate StandardColumns element gets the same columns
                        // again.
                        var stdColumnsEle = elements.Element("StandardColumns");
                        configColumnsListXEle = stdColumnsEle;
                        if (stdColumnsEle != null && stdColumnsEle.HasElements)
                        {
                            // Columns from the saved layout, merged with the user's required
                            // columns, become the grid columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColumnsEle.Elements().ToList()));
                            foreach (var item in stdColumnsEle.Elements())
                            {
                                // A column goes into the colour set only when it has a ColumnColor
                                // or RowColor child. Because the item already has a parent,
                                // XContainer.Add stores a copy of it.
                                if ((item.Element("ColumnColor") != null || item.Element("RowColor") != null) && item.HasElements)
                                {
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in layout.
                            // Elements().Elements() goes from the root to StandardColumns to its
                            // 15 Column elements, RNo 0 to 14.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaEle = elements.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            FormulaEle = formulaEle;
                        }
                    }
                    if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var item in ele.Elements())
                        {
                            if (item.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys or GroupByValues element replaces the list
                                // from an earlier one rather than adding to it.
                                keysList = gbh.GetKeysList(item);
                            }
                            else if (item.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item);
                            }
                        }
                    }

                    if (ele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                // With no saved configuration, or one without children, the grid gets the built-in
                // 15 columns merged with the user's required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the stored-procedure filter: a ReportData root with one Options element (user,
        /// role, menu item and both dates), two MenuData elements and one BranchData per branch.
        /// With branches 3 and 7 it ends with BranchData BranchId="3" and BranchData BranchId="7".
        /// _viewModel.BranchList must already be set.
        /// </summary>
        public XElement GetReportFilterXElement(string fromDate,string toDate)
        {
            XElement rootDataXele = new XElement("ReportData");

            XElement optionsXEle = new XElement("Options",
                new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId),
                new XAttribute("UserRoleId", TalleTor.Constants.LoginUserSession._userRoleId),
                new XAttribute("ReturnMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ShortagesAdvancedwithCollectionReport)),
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate));

            rootDataXele.Add(optionsXEle);

            XElement itemGroup3DataXele = new XElement("MenuData",
                new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ItemGroup2)));
            XElement packWiseItemStockReportDataXele = new XElement("MenuData",
                new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.FentazaSalesCollectionReport)));
            rootDataXele.Add(itemGroup3DataXele);
            rootDataXele.Add(packWiseItemStockReportDataXele);
            foreach (var item in _viewModel.BranchList)
            {
                XElement branchDataXele = new XElement("BranchData",
                new XAttribute("BranchId", item.BaseData.Id));
                rootDataXele.Add(branchDataXele);
            }
            return rootDataXele;
        }

        /// <summary>
        /// Styles are applied from colorsColumnXEle before the date check, so they are applied even
        /// when the click only shows a warning.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);

            if (dpFromDate.SelectedDate != null && dpToDate.SelectedDate != null)
            {
                // The branch list is fetched again on every click, before GetReportFilterXElement
                // reads it.
                _viewModel.BranchList = new GarlaRex.Helpers.ConfigurationHelper().GetBranchesListBranchWise();
                    XElement xEle = GetReportFilterXElement(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr);

                    // Enum.GetName turns both enum values into their member names, and those
                    // strings name the procedure and transaction type. Each result row is cast to
                    // FentazaSalesCollectionReportData.
                    var reportDataList = dch.GetReportDataList(Enum.GetName(typeof(LandevelEnums.SPName), LandevelEnums.SPName.RptFentazaSalesCollectionReport), xEle, Enum.GetName(typeof(LandevelEnums.TransType), LandevelEnums.TransType.RptFentazaSalesCollectionReport), new FentazaSalesCollectionReportData()).Cast<FentazaSalesCollectionReportData>().ToList();

                    if (reportDataList != null && reportDataList.Count > 0)
                    {

                        // The order is conditions, then grouping, then formulas, so formulas see
                        // grouped rows and grouping sees only rows that passed the conditions.
                        if (conditionsList.Count > 0)
                        {
                            reportDataList = gbh.GetConditionsDataList(reportDataList, conditionsList).Cast<FentazaSalesCollectionReportData>().ToList();
                        }
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            reportDataList = gbh.GroupingTheGivenListByUsingKeysAndValues(reportDataList, keysList, valuesList, new FentazaSalesCollectionReportData()).Cast<FentazaSalesCollectionReportData>().ToList();
                        }
                        if (FormulaEle != null)
                        {
                            reportDataList = reportDataList.Select(x =>
                            {
                                // GetFormulaXeleData is called on each row and the same object is
                                // returned, so the list keeps the same row instances.
                                ch.GetFormulaXeleData(x, FormulaEle);
                                return x;
                            }).ToList();
                        }
                        classList = reportDataList;
                        // Setting ItemsSource to null first makes the grid rebind even when
                        // classList is the same list instance as before.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;
                    // The list can be empty here only when the conditions or grouping removed
                    // every row returned by the procedure.
                    if (classList.Count == 0)
                            ClearandAddNewRowForReportDataGrid();
                    }
                    else
                    {
                        // No rows from the procedure resets the view model and summary binding as
                        // well as the grid.
                        ClearReportData();
                    }
            }
            else
            {
                // If both dates are missing, one message names both. If only From Date is set, To
                // Date is requested. Otherwise From Date is requested.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                else if (dpFromDate.SelectedDate != null)
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                else
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
            }
        }

        #region IReport Members

        /// <summary>
        /// Parses a new element on each call, so callers can change the result without affecting
        /// one another. Amount columns 8 to 14 have Total, GroupSum and TotalSum set to 1. Month,
        /// VS, VN, User Name, Time and Roundoff start hidden.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            /*
             * Column RNo  - column Order
             * Column IsHidden (1-Hide, 0-Show)
             * Column Total (1-Need to Show Total, 0-Nothing to Show)
             * Column GroupSum (1-Need to Show GroupSum, 0-Nothing to Show) 
             * Column GroupCount (1-Need to Show GroupCount, 0-Nothing to Show)
             */
            string data = " <ReportConfigurationData> " +
                          "<StandardColumns>" +
                          "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                          "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                        "<Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        "<Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        "<Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        "<Column RNo='5' Binding='UserName' ColumnName='User Name' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        "<Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        "<Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Party).ToString() + "' />" +
                        "<Column RNo='8' Binding='Roundoff' ColumnName='Roundoff' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                        "<Column RNo='9' Binding='BillValue' ColumnName='Bill Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                        "<Column RNo='10' Binding='Cash' ColumnName='Cash' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                        "<Column RNo='11' Binding='Card' ColumnName='Card' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                        "<Column RNo='12' Binding='Refund' ColumnName='Refund' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                        "<Column RNo='13' Binding='CreditVoucher' ColumnName='CreditVoucher' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                        "<Column RNo='14' Binding='Exchange' ColumnName='Exchange' Caption='' DataType='Amount' Width='200' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                          "</StandardColumns> " +
                          "</ReportConfigurationData> ";

            return XElement.Parse(data);
        }

        #endregion

        public int ReportID { get; set; }

        /// <summary>
        /// Returns the fixed value 1 for every call.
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
            var dynamicPrintDesign = new NewPrintDesignHelper(_menuItemId, PrintMode.Adv.ToString());

            // Passes three new, empty data objects to the print designer.
            dynamicPrintDesign.PrintDesignProcess(new FentazaSalesCollectionReportData(), new FentazaSalesCollectionReportData(), new FentazaSalesCollectionReportData(), PrintMode.Adv.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in column list and the saved StandardColumns element, together
            // with the summary data and the options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, (object)_viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, (object)_viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Prints only when classList holds rows; otherwise it shows a warning and returns false.
        /// </summary>
        private bool PrintMechanism()
        {
            bool status = false;
            var print = new NewPrintHelper(_menuItemId);

            #region Report Print
            if (classList != null && classList.Count > 0)
            {
                // Visible columns come from the saved StandardColumns element and the built-in
                // list.
                var reportColumnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                status = print.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, reportColumnsList, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please Select Body.");
            }
            #endregion
            return status;
        }

        public string ExportReport()
        {
            // Export reads from the grid as it is now bound, so its output follows the last View
            // click or clear.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, (object)_viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            // The xele argument is not used; the call passes the same grid, summary and column
            // arguments as ExportReport.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, (object)_viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Returns true whatever the configuration call does.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both dates become today, including the time of day from DateTime.Now, before the
            // data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model resets the summary values, and spOptions is bound again so the
            // options panel shows them.
            _viewModel = new FentazaSalesCollectionReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // After a View click, classList is the same list the grid was bound to, so it is
            // cleared only after ItemsSource is set to null.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList and the summary data stay as they were.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot gets the built-in columns merged with the user's required columns, plus the
            // current grid, summary data and formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart gets the same column arguments as pivot, plus a new empty data object.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new FentazaSalesCollectionReportData());
        }
    }
}
