/*
 * A report screen that lists material receipts recorded against production orders for a chosen
 * date range. The constructor loads saved configuration, which supplies columns, a formula
 * element, group-by keys and values, and filter conditions; if none is stored, it uses the
 * built-in column XML from GetColumnXElementList. Clicking View fetches rows from a stored
 * procedure, adds currency and formula values, filters and groups the rows, then binds them to the
 * grid and the summary panel. The IReport members for print, export, email, pivot and chart all
 * read the same shared state: _viewModel, classList, FormulaEle and configColumnsListXEle. That
 * state is replaced on each View and reset by ClearReport.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.FusilDynamicReports.Production
{
    public partial class ProductionMaterialReceiptsAgainstOrderReportUC : UserControl, IReport
    {
        #region Global_Variables
        /// <summary>
        /// Menu item passed to the constructor; its id, name and configuration drive every helper
        /// call below.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the date range and summary values bound to spOptions; ClearReportData replaces it
        /// with a new instance rather than emptying it.
        /// </summary>
        ProductionProductionReportViewModel _viewModel = null;
        Dictionary<string, string> filterDict = null;
        /// <summary>
        /// Rows last bound to the grid by View; printing refuses to run while this list is empty.
        /// </summary>
        List<ProductionProductionReportData> classList = null;
        ConfigurationHelper ch = null;
        DataConnHelper dch = null;
        /// <summary>
        /// Formula definition from the configuration, set only when a FormulaColumn element with
        /// children exists, otherwise left null so formulas are skipped.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Group-by keys read from configuration; grouping runs only when this is not null and
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        /// <summary>
        /// Filter conditions from configuration; an empty list means the rows are shown unfiltered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// StandardColumns element from the saved configuration, kept for printing; it stays null
        /// when no configuration was found.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh = null;
        TrailVersionHelper tvh = null;
        MSGHelper msh;

        /// <summary>
        /// Columns the current user must see; these are merged with the configured or default
        /// columns wherever a column list is built.
        /// </summary>
        List<XElement> userRequiredColumnsList = null;
        #endregion
        public ProductionMaterialReceiptsAgainstOrderReportUC(FusilMenuItemData fmData)
        {
            // The generated controls (spOptions, dynamicReport, date pickers) must exist before
            // any of the assignments below touch them.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new ProductionProductionReportViewModel();
            classList = new List<ProductionProductionReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Loaded before ApplyingConfiguration because every column list built there is merged
            // with these user-required columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The options panel binds to the view model's summary object, so date selections and
            // totals flow through _viewModel._summaryData.
            this.spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.ProductionMaterialReceiptsAgainstOrderReport;
            // Before View is pressed the grid shows the view model's summary data source rather
            // than classList.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            this.Loaded += new RoutedEventHandler(ProductionMaterialIndentAgainestProductionOrderReportUC_Loaded);
            // Storing the menu item data in Tag makes it available to code that only holds a
            // reference to the dynamicReport control.
            dynamicReport.Tag = _fmData;
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row's header reads "1", the second "2", and so
            // on.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void ProductionMaterialIndentAgainestProductionOrderReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public ProductionMaterialReceiptsAgainstOrderReportUC() { }

        #region Getting and Applying_Configuration
        private void ApplyingConfiguration()
        {
            // The saved configuration is a root element whose children are handled by name:
            // StandardColumns, FormulaColumn, GroupByData and Conditions. Any other child is
            // ignored.
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // A missing or childless configuration falls through to the built-in columns. A
            // configuration that has children but no StandardColumns element adds no grid columns
            // in this method.
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement child in configXEle.Elements())
                {
                    if (child.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement configColumnsListXEle = configXEle.Element("StandardColumns");
                        // Copied to the field so PrintMechanism and AdvPrintReport can later tell
                        // which columns the user configured.
                        this.configColumnsListXEle = configColumnsListXEle;
                        if (configColumnsListXEle != null && configColumnsListXEle.HasElements)
                        {
                            // Configured columns are merged with the user-required columns before
                            // the grid columns are created.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsListXEle.Elements().ToList()));
                        }
                        else
                        {
                            // StandardColumns exists but is empty, so the built-in list is used:
                            // the first Elements() yields StandardColumns and the second yields
                            // its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (child.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaEle = configXEle.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            FormulaEle = formulaEle;
                        }
                    }
                    else if (child.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByData may carry both keys and values; each one replaces the empty
                        // list created in the constructor.
                        foreach (XElement child1 in child.Elements())
                        {
                            if (child1.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(child1);
                            }
                            else if (child1.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(child1);
                            }
                        }
                    }
                    else if (child.Name.ToString().Equals("Conditions"))
                    {
                        // The helper parses the Conditions element into condition objects that are
                        // applied to the rows after each fetch.
                        conditionsList = gbh.GetConditionsDataList(child);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        #endregion

        #region Button_Events
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }
        #endregion

        #region Getting_ReportData For View Button

        #region Getting the data based on filters
        /// <summary>
        /// Getting Report Data For View Click Event, by using that filters.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both dates must already be formatted as yyyyMMdd strings on the summary object;
            // otherwise the else branch explains which date is missing.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML combines this report's menu item id with the two formatted dates,
                // and the stored procedure receives it unchanged.
                XElement filterXElement = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.ProductionMaterialReceiptsAgainstOrderReport),
                                            _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                string validationMessage = string.Empty;
                // The stored procedure name, the transaction type and an empty prototype row are
                // passed to the data helper, and the untyped result is cast back to report rows.
                List<ProductionProductionReportData> resultList = dch.GetReportDataList(SPName.usp_Get_ProductionRegisterReport.ToString(), filterXElement, TransType.TrnProductionReceivedAgainstJobReceipt.ToString(), new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();
                if (resultList != null && resultList.Count > 0)
                {
                    // Select is lazy, so the trailing ToList is what actually runs the lambda on
                    // every row. For example, Gross 250 with ExchangeRate 3.5 gives GrossInCC 875.
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        resultList.Select(x => { x.GrossInCC = x.Gross * x.ExchangeRate; return x; }).ToList();
                    }
                    // Formula values are written into each row before conditions and grouping run,
                    // so those later steps see the computed values on the same objects.
                    if (FormulaEle != null) { resultList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList(); }
                    // Filtering can remove every row, which is why the count is checked again
                    // after binding.
                    if (conditionsList.Count > 0)
                    {
                        resultList = gbh.GetConditionsDataList(resultList, conditionsList).Cast<ProductionProductionReportData>().ToList();
                    }
                    if ((keysList != null) && (valuesList != null && valuesList.Count > 0))
                    {
                        // Grouping collapses rows that share the key columns and aggregates the
                        // value columns, so the grid shows grouped rows instead of the raw fetch.
                        resultList = gbh.GroupingTheGivenListByUsingKeysAndValues(resultList, keysList, valuesList, new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();
                    }

                    _viewModel._reportDataSource = resultList;
                    classList = resultList;
                    // Setting ItemsSource to null first makes the grid drop its previous binding
                    // before the new list is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Summary totals are calculated from the built-in column definitions, not from
                    // the saved StandardColumns.
                    _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
                    if (classList.Count == 0)
                    {
                        // Conditions or grouping left no rows, so a single blank row is shown
                        // instead of an empty grid.
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // The procedure returned nothing, so the whole view model is reset rather than
                    // only the grid.
                    ClearReportData();
                }
            }
            else
            {
                // The message depends on which picker is empty. Both empty asks for both dates; if
                // only From is set, it asks for To; otherwise it asks for From.
                if ((dpFromDate.SelectedDate == null) && (dpToDate.SelectedDate == null))
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }
        #endregion
        #endregion

        #region IReport_Implementation

        public int ReportID { get; set; }

        /// <summary>
        /// Specifies the reports options that are applicable to this report class
        /// </summary>
        /// <returns></returns>
        public int ReportOptions()
        {
            // A fixed value reported to the host for this report; nothing in this class changes
            // it.
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// PrintDesign
        /// </summary>
        public void PrintDesign()
        {
            // The print designer is opened in form-printing mode for this menu item. The three
            // blank rows give it the report row type to lay out against.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.FormPrinting.ToString());
            pdh.PrintDesignProcess(new ProductionProductionReportData(), new ProductionProductionReportData(), new ProductionProductionReportData(), PrintMode.FormPrinting.ToString());
        }

        /// <summary>
        /// PrintReport
        /// </summary>
        /// <returns></returns>
        public bool PrintReport()
        {
            return PrintMechanism();
        }

        /// <summary>
        /// Returns false without printing when View has not produced rows, after showing an error;
        /// otherwise it returns the helper's result.
        /// </summary>
        private bool PrintMechanism()
        {
            bool flag = false;
            NewPrintHelper printHelper = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                // The visible columns are taken from the saved StandardColumns when present, with
                // the built-in list also supplied to the helper.
                var visColsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                // The summary object is passed as both the header and the footer source, and the
                // options panel is passed so its values can be printed with the rows.
                flag = printHelper.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, visColsList, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Body.");
            }
            return flag;
        }

        /// <summary>
        /// ExportReport
        /// </summary>
        /// <returns></returns>
        public string ExportReport()
        {
            // Exports the grid as currently bound, together with the built-in column list, the
            // formula element, the summary values and the options panel, and returns the helper's
            // string result.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// EmailReport
        /// </summary>
        /// <param name="xele"></param>
        /// <returns></returns>
        public bool EmailReport(XElement xele)
        {
            // Same inputs as ExportReport, but the helper sends the exported file by email; the
            // xele argument is not used here.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// SaveConfigSettings
        /// </summary>
        /// <returns></returns>
        public bool SaveConfigSettings()
        {
            // Saves the grid's current column layout against this menu item, using the built-in
            // columns as reference; the method then returns true regardless.
            new RalbeFen.Helpers.ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// ClearReport
        /// </summary>
        public void ClearReport()
        {
            // Both pickers are reset to today before the data is cleared, so the next View uses a
            // one-day range unless the user changes it.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A fresh view model resets the summary values, so spOptions must be re-pointed at its
            // new summary object, or it would keep showing the old totals.
            _viewModel = new ProductionProductionReportViewModel();
            this.spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            // Emptying classList makes PrintMechanism refuse to print until View is run again.
            classList.Clear();
        }
        #endregion

        /// <summary>
        /// Getting The Columns Configuration which is Related For this Report.
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {
            // The default definition has 37 columns, RNo 0 to 36, and the Branch, Currency,
            // Location, StorageBin, Unit, VoucherType, ExchangeRateType, TransCurrency and
            // Executive columns get their TypeId from the MstTypeId enum at run time. Total='1'
            // and PivotType='3' are set together on the six quantity and amount columns. Binding
            // and ColumnName differ for several columns, such as Binding Gross with ColumnName
            // Amount and Binding Color with ColumnName Machine.
            string xmlStr = @"<ReportConfigurationData>
  <StandardColumns>
    <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>
    <Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>
    <Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' />" +
                    "<Column RNo='3' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TransCurrency).ToString() + "' />" +
                    "<Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateType).ToString() + "' />" +
                    "<Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='120' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='6' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location).ToString() + "' />" +
                    "<Column RNo='7' Binding='StorageBin' ColumnName='From Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "'/>" +
                    "<Column RNo='8' Binding='ToStorageBin' ColumnName='To Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "'/>" +
                    "<Column RNo='9' Binding='ScrapBin' ColumnName='Scrap Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "'/>" +
                    "<Column RNo='10' Binding='Plant' ColumnName='Plant' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location).ToString() + "' />" +
                    "<Column RNo='11' Binding='WarehouseId' ColumnName='Elec Units' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='12' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType).ToString() + "' />" +
                    "<Column RNo='13' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() + "' />" +
                    "<Column RNo='14' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='15' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='16' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='17' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='18' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />" +
                    "<Column RNo='19' Binding='Grade' ColumnName='Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='20' Binding='ScrapProduct' ColumnName='Scrap Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='21' Binding='AgainestVoucherNo' ColumnName='P V No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='22' Binding='AgainestVoucherDate' ColumnName='P V Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='23' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Unit).ToString() + "' />" +
                    "<Column RNo='24' Binding='Weight' ColumnName='Weight' Caption='' DataType='Decimal' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='25' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3'/>" +
                    "<Column RNo='26' Binding='DamagedQty' ColumnName='Damaged Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3'/>" +
                    "<Column RNo='27' Binding='ScrapQty' ColumnName='Scrap Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3'/>" +
                    "<Column RNo='28' Binding='Color' ColumnName='Machine' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='29' Binding='CustomsDuty' ColumnName='Cons Elec Units' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3'/>" +
                    "<Column RNo='30' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='31' Binding='Gross' ColumnName='Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3'/>" +
                    "<Column RNo='32' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3'/>" +
                    "<Column RNo='33' Binding='AddCost' ColumnName='AddCost' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='34' Binding='TotalCost' ColumnName='TotalCost' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='35' Binding='CostPerUnit' ColumnName='CostPerUnit' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "<Column RNo='36' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                    "</StandardColumns></ReportConfigurationData> ";
            // Each call parses a new element tree, so callers can add or change elements without
            // affecting later calls.
            return XElement.Parse(xmlStr);
        }

        #region Clearing_ReportDataGrid_and_AddingNewRow

        #region ClearAndAddNewRow
        /// <summary>
        /// ClearAndAddNewRow After Data Not Available.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            // A single empty row keeps the grid's columns and layout visible when no data matched.
            List<ProductionProductionReportData> resultList = new List<ProductionProductionReportData> { new ProductionProductionReportData() };
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = resultList;
        }
        #endregion 

        #endregion

        #region Pivot
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the built-in columns merged with the user-required columns, not the saved
            // StandardColumns, along with the grid's current contents and the summary values.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        #endregion

        #region Chart
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart takes the same inputs as Pivot, plus an empty row object that tells the helper
            // which row type to chart.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionProductionReportData());
        }
        #endregion

        public bool AdvPrintReport()
        {
            // Advanced printing receives both the built-in columns and the saved StandardColumns,
            // which may be null, along with the whole dynamicReport control.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
