/*
 * Shows a date-ranged report of pending jobwork orders in a DevExpress grid inside a dynamic
 * report control. The constructor reads the stored layout once, through ApplyingConfiguration,
 * into the formula, grouping and condition fields, and later View clicks reuse those fields. A
 * View click builds a date filter, fetches rows from a stored procedure, runs formulas, then
 * conditions, then grouping, and keeps the result in classList before binding it to the grid.
 * Print, export, email, pivot, chart and settings calls hand the grid, the view model's summary
 * data and the built-in column XML to helper classes. classList is the shared record of what is
 * shown: print and export check it, and clearing empties it.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

#endregion USING DIRECTIVES

namespace RalbeFen.FusilDynamicReports.Production
{
    public partial class CloseJobworkOrderReportUC : UserControl, IReport
    {

        #region GLOBAL INITIALIZATIONS
        /// <summary>
        /// Menu item data passed in by the caller; it supplies the menu id, the item name used in
        /// exports, and the key for loading stored configuration.
        /// </summary>
        private FusilMenuItemData _fmData;
        private int _menuItemId;
        ProductionJobworkReportViewModel _viewModel;

        Dictionary<string, string> filterDict;

        /// <summary>
        /// Rows from the last successful View, after formulas, conditions and grouping. Print and
        /// export treat an empty list as having no data.
        /// </summary>
        List<ProductionJobworkReportData> classList;

        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the stored configuration has a non-empty FormulaColumn element; when
        /// null, View skips the formula step.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the stored configuration. Grouping runs only when
        /// valuesList has at least one entry, so the empty lists created in the constructor turn
        /// grouping off.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the stored configuration; an empty list skips the condition step
        /// in View.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;

        /// <summary>
        /// The stored StandardColumns element, or null when the configuration has none. Print and
        /// advanced print pass it together with the built-in columns.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;

        TrailVersionHelper tvh;

        /// <summary>
        /// Columns the user must always see, loaded in the constructor before ApplyingConfiguration
        /// needs them.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;

        #endregion GLOBAL INITIALIZATIONS

        #region CONSTRUCTOR
        /// <summary>
        /// The helpers and userRequiredColumnsList are created before ApplyingConfiguration because
        /// it uses ch, gbh and that list while adding grid columns.
        /// </summary>
        public CloseJobworkOrderReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();

            this._fmData = fmData;

            dch = new DataConnHelper();
            _menuItemId = this._fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new ProductionJobworkReportViewModel();
            classList = new List<ProductionJobworkReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            msh = new MSGHelper();

            ApplyingConfiguration();
            

            // The options panel is bound to the same summary object that the View step reads its
            // date strings from. The grid starts on the view model's empty summary source.
            spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.TransactionId = MenuItemId.STOCK_IN_AND_OUT_REGISTER;
            this.dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.Tag = this._fmData;
        }

        /// <summary>
        /// Creates the control without calling InitializeComponent or creating any helper, so every
        /// field stays null.
        /// </summary>
        public CloseJobworkOrderReportUC() { }

        #endregion CONSTRUCTOR

        #region APPLYING CONFIGURATION

        /// <summary>
        /// Reads the stored report configuration and applies each known child element. Grid columns
        /// are added only when a StandardColumns element is present, or when the configuration is
        /// null or has no children. Unknown element names are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement InvReportLoadFromDB = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // A missing or empty configuration falls back to the built-in column list merged with
            // the user's required columns.
            if (InvReportLoadFromDB != null && InvReportLoadFromDB.HasElements)
            {
                foreach (XElement xele in InvReportLoadFromDB.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first child with this name, so the stored element is
                        // read by name rather than through the loop variable.
                        XElement ColumnListXEle = InvReportLoadFromDB.Element("StandardColumns");
                        this.configColumnsListXEle = ColumnListXEle;
                        // An empty StandardColumns element also falls back to the defaults. In the
                        // else branch the first Elements call gives the StandardColumns node and
                        // the second gives its Column nodes.
                        if (ColumnListXEle != null && ColumnListXEle.HasElements)
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, ColumnListXEle.Elements().ToList()));
                        else
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaXele = InvReportLoadFromDB.Element("FormulaColumn");
                        if (FormulaXele != null && FormulaXele.HasElements)
                        {
                            FormulaEle = FormulaXele;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Each list is replaced only when its own child element exists. A
                        // GroupByData with keys but no values leaves valuesList empty, and
                        // grouping then stays off.
                        foreach (XElement groupXele in xele.Elements())
                        {
                            if (groupXele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupXele);
                            }
                            else if (groupXele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupXele);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #endregion APPLYING CONFIGURATION

        #region VIEW BUTTON CLICK

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Runs the report only when both date strings on the summary data are filled; otherwise it
        /// shows a message naming the missing date.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter takes a fixed menu item id and the two dates as yyyyMMdd strings.
                XElement filter = _viewModel.GetReportFilterXElement((int)MenuItemId.DEFAULT_WEIGHTMENTS_MENU_ITEM_ID, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string param = string.Empty;
                // The empty ProductionJobworkReportData instance tells the helper which row type
                // to build; the result is cast back to that type.
                List<ProductionJobworkReportData> list = dch.GetReportDataList(SPName.prtranshrd_pendingjobwork.ToString(), filter, TransType.JOBPLAIN.ToString(), new ProductionJobworkReportData()).Cast<ProductionJobworkReportData>().ToList();
                if (list != null && list.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // Select is lazy, so ToList is what actually runs GetFormulaXeleData on
                        // each row. The rows are updated in place and the new list is discarded.
                        list.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // Conditions run after formulas, so they can test formula results; the
                        // filtered list replaces the fetched one.
                        list = gbh.GetConditionsDataList(list, this.conditionsList).Cast<ProductionJobworkReportData>().ToList();
                    }
                    //Grouping The Data What we have taken from db
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new ProductionJobworkReportData()).Cast<ProductionJobworkReportData>().ToList();

                    // classList now holds the final rows that print and export will use.
                    classList = list;

                    // The old source is detached before the new list is assigned, so the grid
                    // binds to classList afresh.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = classList;

                    // Conditions or grouping can remove every fetched row. In that case the grid
                    // shows one blank row while classList stays empty.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // A null or empty result from the database resets the view model and empties
                    // the grid and classList.
                    ClearReportData();
                }
            }
            else
            {
                if (this.dpFromDate.SelectedDate == null && this.dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (this.dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }
        #endregion VIEW BUTTON CLICK

        #region REPORT IMPLEMENTATION

        public int ReportID { get; set; }

        public int ReportOptions()
        { return 1; }

        public bool ViewReport()
        { return true; }

        /// <summary>
        /// Opens print design mode with three empty data objects, so layouts are designed against
        /// the row type rather than real data.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.FromDesign.ToString());
            npdh.PrintDesignProcess(new ProductionJobworkReportData(), new ProductionJobworkReportData(), new ProductionJobworkReportData(), PrintMode.FromDesign.ToString());

        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }

        /// <summary>
        /// Returns false and shows a message when no View has produced rows. Otherwise it prints
        /// the summary data and classList using the currently visible columns.
        /// </summary>
        private bool PrintMechanism()
        {
            bool flag = false;
            NewPrintHelper nph = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                // Visible columns are worked out from the stored column element together with the
                // built-in default list.
                List<ReportColumnsData> visibleColumnsList = ch.GetVisibleColumnsListAndFormXElement(this.configColumnsListXEle, GetColumnXElementList());
                flag = nph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, visibleColumnsList, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Body.");
            }
            return flag;
        }

        /// <summary>
        /// Returns an empty string when there are no rows, otherwise whatever the export helper
        /// returns. The export reads from the grid and summary source rather than from classList.
        /// </summary>
        public string ExportReport()
        {
            if (classList != null && classList.Count > 0)
            {
                return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Error, "No Data Found to Export.");
                return string.Empty;
            }

        }

        /// <summary>
        /// Passes the grid, summary source and built-in columns to the email helper and returns its
        /// result, without checking classList first.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, this.GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Saves the grid's current layout against this menu item and always returns true.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets both date pickers to today before clearing the data, so the next View covers a
        /// single day.
        /// </summary>
        public void ClearReport()
        {
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        /// <summary>
        /// A new view model resets the summary values. spOptions must be rebound because its
        /// DataContext still points at the old summary object, and the grid is moved to the new
        /// summary source.
        /// </summary>
        private void ClearReportData()
        {
            this._viewModel = new ProductionJobworkReportViewModel();
            spOptions.DataContext = this._viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            this.dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            // Clearing classList makes print and export report that there is no data.
            classList.Clear();
        }

        /// <summary>
        /// Builds the built-in column layout from a string and parses it on every call. Nineteen
        /// columns (RNo 0 to 18) are defined; seven start hidden (RNo 3, 4, 5, 7, 8, 9 and 10),
        /// leaving twelve visible. TypeId attributes carry the integer values of MstTypeId entries.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            var str = "<ReportConfigurationData> "
                    + " <StandardColumns>"
                    + "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>"
                    + "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                    + "<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BRANCH).ToString() + "' />"
                    + "<Column RNo='3' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TRANSACTION_CURRENCY).ToString() + "' />"
                    + "<Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TRANSACTION_EXHANGE_RATE_TYPE).ToString() + "' />"
                    + "<Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='120' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                    + "<Column RNo='6' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                    + "<Column RNo='7' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VOUCHER_TYPE).ToString() + "' />"
                    + "<Column RNo='8' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.EXECUTIVE).ToString() + "' />"
                    + "<Column RNo='9' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                    + "<Column RNo='10' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                    + "<Column RNo='11' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                    + "<Column RNo='12' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                    + "<Column RNo='13' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                    + "<Column RNo='14' Binding='Grade' ColumnName='Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                    + "<Column RNo='15' Binding='AgainestVoucherNo' ColumnName='P V No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                    + "<Column RNo='16' Binding='AgainestVoucherDate' ColumnName='P V Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                    + "<Column RNo='17' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PRODUCT_UNIT).ToString() + "' />"
                    + "<Column RNo='18' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
            + "</StandardColumns></ReportConfigurationData>  "; return XElement.Parse(str);
        }

        /// <summary>
        /// The one-row list is local, so classList is left unchanged and print and export still see
        /// no data.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            List<ProductionJobworkReportData> list = new List<ProductionJobworkReportData>();
            list.Add(new ProductionJobworkReportData());

            this.dynamicReport.dgReport.ItemsSource = null;
            this.dynamicReport.dgReport.ItemsSource = list;
        }

        #endregion

        #region PIVOT AND CHART PROCESS CLICK EVENTS

        /// <summary>
        /// Pivot and chart merge the user's required columns with the built-in defaults, not with
        /// the stored StandardColumns, and pass the formula element along.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The chart helper receives a ProductionInventoryReportData instance as its row
            // template.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionInventoryReportData());
        }


        /// <summary>
        /// Advanced print receives both the built-in column list and the stored column element, and
        /// returns the helper's result.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }


        #endregion
    }
}
