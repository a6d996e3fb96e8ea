/*
 * Runs a branch stock receipts report in a DevExpress grid. The constructor loads the branch list
 * and the user's required columns, then reads the saved report configuration. That configuration
 * sets up the grid columns, the coloured cells, an optional formula element, group-by keys and
 * values, and row conditions. On View, a date-and-branch filter XML is sent to a stored procedure,
 * and the returned rows are filtered, grouped and given formula values before binding. Print,
 * export, email, pivot and chart hand the grid, the default column layout and the formula element
 * to ConfigurationHelper. The shared state is `_viewModel._summaryData`, which is bound to
 * `spOptions`, so replacing the view model needs a rebind.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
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
using System.Xml.Linq;
using GarlaRex;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen.FusilDynamicReports
{
    public partial class RetailBranchStockReceiptsReportUC : UserControl, IReport
    {
        #region Declared Values

        /// <summary>
        /// Menu item passed to the constructor; its MenuItemId, MenuItemName and the object itself
        /// are used for configuration lookup, printing and export.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;

        /// <summary>
        /// Holds BranchList and the `_summaryData` bound to `spOptions`; ClearReportData swaps in a
        /// new instance without reassigning BranchList from the configuration helper.
        /// </summary>
        DynamicRetailPurchaseVouchersReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; replaced by each successful View and emptied by
        /// ClearReportData.
        /// </summary>
        List<DynamicRetailPurchaseVouchersReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Set only when the configuration has a FormulaColumn element with children; while null,
        /// the formula step in GetReportValuesWhenViewClick is skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Starts empty; grouping in GetReportValuesWhenViewClick runs only when `valuesList` is
        /// non-empty, so a configuration with keys but no values leaves rows ungrouped.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Starts empty; row conditions apply only when the configuration's Conditions element
        /// fills it.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// The configured StandardColumns element, kept even when it has no children; stays null if
        /// the configuration has no such element, and is passed to the print routines.
        /// </summary>
        XElement configColumnsListXEle = null;
        /// <summary>
        /// ApplyingConfiguration replaces this with a new "Columns" element before the constructor
        /// stores it in Tag, so Tag never holds this initial instance.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// User-specific column list merged with the default columns when building pivot and chart
        /// views.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        ReportConfigGroupByHelper gbh;

        #endregion Declared Values

        #region UserControl Default Values

        /// <summary>
        /// Order matters here: InitializeComponent must create `dynamicReport` and `spOptions`, and
        /// `ch` must exist, before ApplyingConfiguration adds columns.
        /// </summary>
        public RetailBranchStockReceiptsReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();
            msh = new MSGHelper();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            tvh = new TrailVersionHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new DynamicRetailPurchaseVouchersReportViewModel();
            classList = new List<DynamicRetailPurchaseVouchersReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            // BranchList is filled here, before any View, and GetReportFilterXElement sends every
            // branch in it to the stored procedure.
            _viewModel.BranchList = ch.GetBranchesListBranchWise();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;
            // Set after ApplyingConfiguration so Tag refers to the "Columns" element that
            // collected the coloured columns.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Skips InitializeComponent and leaves every field at its declared value, so members that
        /// use `ch`, `_fmData` or the grid need the other constructor.
        /// </summary>
        public RetailBranchStockReceiptsReportUC()
        {
        }

        #endregion UserControl Default Values

        #region Apply Report Configuration

        /// <summary>
        /// Walks each child of the saved configuration and dispatches on its name. StandardColumns
        /// adds grid columns, FormulaColumn sets FormulaEle, GroupByData fills the key and value
        /// lists, and Conditions fills conditionsList. Default columns come from
        /// GetColumnXElementList in two cases: when no configuration exists, and when
        /// StandardColumns is empty. When the configuration has children but no StandardColumns,
        /// this method adds no columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configurationXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configurationXEle != null && configurationXEle.HasElements)
            {
                foreach (XElement element in configurationXEle.Elements())
                {
                    if (element.Name.ToString().Equals("StandardColumns"))
                    {
                        var standardColumnsXEle = configurationXEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXEle;
                        if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
                        {
                            // The whole configuration element is passed here, not only
                            // StandardColumns.
                            dynamicReport.AddDataGridColumns(configurationXEle);
                            foreach (XElement xele in standardColumnsXEle.Elements())
                            {
                                // Any column carrying a ColumnColor child is collected, so
                                // btnView_Click can later style those cells through
                                // AssignCellStyle.
                                if (xele.Element("ColumnColor") != null && xele.HasElements)
                                {
                                    colorsColumnXEle.Add(xele);
                                }
                            }
                        }
                        else
                        {
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    else if (element.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaColumnsXEle = configurationXEle.Element("FormulaColumn");
                        if (formulaColumnsXEle != null && formulaColumnsXEle.HasElements)
                        {
                            FormulaEle = formulaColumnsXEle;
                        }
                    }
                    else if (element.Name.ToString().Equals("GroupByData"))
                    {
                        // If GroupByKeys or GroupByValues appears more than once, the last
                        // occurrence wins because each assignment replaces the list.
                        foreach (XElement groupByele in element.Elements())
                        {
                            if (groupByele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = new ReportConfigGroupByHelper().GetKeysList(groupByele);
                            }
                            else if (groupByele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = new ReportConfigGroupByHelper().GetValuesList(groupByele);
                            }
                        }
                    }
                    else if (element.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = new ReportConfigGroupByHelper().GetConditionsDataList(element);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
        }

        #endregion Apply Report Configuration

        #region Build Columns

        /// <summary>
        /// Builds the default layout of 37 columns (RNo 0 to 36) as a
        /// ReportConfigurationData/StandardColumns tree. The string is parsed again on every call,
        /// and print, export, email, pivot, chart and save all call it. Master-linked columns carry
        /// a TypeId taken from MstTypeId as an integer; for example, Branch and the "From Branch"
        /// column (bound to ToBranch) both use MstTypeId.Branch. User, Time, HSN, CGST Rate and
        /// CGST start hidden. Total is 1 for Qty, Gross, CGST, SGST and Net. Disc has GroupSum and
        /// TotalSum set to 1 but Total set to 0.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = " " +
                         "<ReportConfigurationData> " +
                            "<StandardColumns> " +
                                "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/> " +
                                "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
                                "<Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='3' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "'/> " +
                                "<Column RNo='5' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location).ToString() + "'/> " +
                                "<Column RNo='6' Binding='ToBranch' ColumnName='From Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "'/> " +
                                "<Column RNo='7' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TaxClass).ToString() + "'/> " +
                                "<Column RNo='8' Binding='PriceList' ColumnName='PriceList' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList).ToString() + "'/> " +
                                "<Column RNo='9' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() + "'/> " +
                                "<Column RNo='10' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
                                "<Column RNo='11' Binding='BarcodeNumber' ColumnName='Barcode' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
                                "<Column RNo='12' Binding='Supplier' ColumnName='Supplier' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
                                "<Column RNo='13' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Product).ToString() + "'/> " +
                                "<Column RNo='14' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> " +
                                "<Column RNo='15' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Brand).ToString() + "'/> " +
                                "<Column RNo='16' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Category).ToString() + "'/> " +
                                "<Column RNo='17' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.SubCategory).ToString() + "'/> " +
                                "<Column RNo='18' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Types).ToString() + "'/> " +
                                "<Column RNo='19' Binding='SubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.SubType).ToString() + "'/> " +
                                "<Column RNo='20' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Style).ToString() + "'/> " +
                                "<Column RNo='21' Binding='StyleNo' ColumnName='Style No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
                                "<Column RNo='22' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Variant).ToString() + "'/> " +
                                "<Column RNo='23' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Color).ToString() + "'/> " +
                                "<Column RNo='24' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Size).ToString() + "'/> " +
                                "<Column RNo='25' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> " +
                                "<Column RNo='26' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> " +
                                "<Column RNo='27' Binding='DiscRate' ColumnName='DiscRate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
                                "<Column RNo='28' Binding='Disc' ColumnName='Disc' Caption='' DataType='Rate' Width='80' IsHidden='0' Total='0' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
                                "<Column RNo='29' Binding='STRate' ColumnName='CGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
                                "<Column RNo='30' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount' Width='80' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
                                "<Column RNo='31' Binding='VATRate' ColumnName='SGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
                                "<Column RNo='32' Binding='VAT' ColumnName='SGST' Caption='' DataType='Amount' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
                                "<Column RNo='33' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
                                "<Column RNo='34' Binding='Margin' ColumnName='Margin' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
                                "<Column RNo='35' Binding='SalesRate' ColumnName='Sales Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
                                "<Column RNo='36' Binding='SDiscRate' ColumnName='SDiscRate' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
                            "</StandardColumns> " +
                        "</ReportConfigurationData> ";
            return XElement.Parse(str);
        }
        #endregion Build Columns

        #region Button Events

        /// <summary>
        /// Cell colours are assigned to the grid before the data is loaded and bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Produces `&lt;ReportData&gt;&lt;Options FromDate ToDate MenuItemId&gt;&lt;OptionsData
        /// BranchId/&gt;…&lt;/Options&gt;&lt;/ReportData&gt;`, with one OptionsData per branch in
        /// BranchList and none when the list is null or empty. MenuItemId comes from the fixed
        /// BranchStockReceipts enum value, not from `_menuItemId`. The dates are copied as given;
        /// the caller supplies them in its yyyyMMdd form.
        /// </summary>
        public XElement GetReportFilterXElement(string fromDate, string toDate)
        {
            var vreportXele = new XElement("ReportData");

            var voptionsXele = new XElement("Options",
                                            new XAttribute("FromDate", fromDate),
                                            new XAttribute("ToDate", toDate),
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BranchStockReceipts)));


            if (_viewModel.BranchList != null && _viewModel.BranchList.Count > 0)
            {
                foreach (var element in _viewModel.BranchList)
                {
                    XElement branchesOptionsDataEle = new XElement("OptionsData", new XAttribute("BranchId", element.BaseData.Id));
                    voptionsXele.Add(branchesOptionsDataEle);
                }
            }
            vreportXele.Add(voptionsXele);
            return vreportXele;
        }

        /// <summary>
        /// If either date string is empty, nothing happens and the grid keeps its current rows.
        /// Otherwise rows are fetched, then filtered by conditions, grouped, given formula values
        /// and bound, in that order. The Cast calls require each returned item to be a
        /// DynamicRetailPurchaseVouchersReportData.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                var filterXele = GetReportFilterXElement(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                var data = dch.GetReportDataList(SPName.USPGETRETAILBRANCHSTOCKRECEIPTSREPORT.ToString(), filterXele, TransType.Report.ToString(), new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                if (data != null && data.Count > 0)
                {
                    if (conditionsList.Count > 0)
                    {
                        // Conditions run before grouping, so grouped totals cover only the rows
                        // that pass the conditions.
                        data = gbh.GetConditionsDataList(data, conditionsList).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        data = gbh.GroupingTheGivenListByUsingKeysAndValues(data, keysList, valuesList, new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lambda to run on every row; the list it returns is
                        // discarded, so only what GetFormulaXeleData does to each row object
                        // remains.
                        data.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    classList = data;
                    // Clearing ItemsSource first makes the grid drop its previous rows before the
                    // new list is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can remove every row, leaving the grid empty without
                    // resetting the date range.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // When the procedure returns no rows, the view model is replaced. The date
                    // range and summary shown in `spOptions` go back to whatever a new view model
                    // starts with.
                    ClearReportData();
                }
            }
        }

        #endregion Button Events

        #region IReport Members

        public int ReportID { get; set; }

        /// <summary>
        /// Always returns the constant 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        #region Preview

        /// <summary>
        /// Always reports success.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        #endregion Preview

        #region Print Design

        /// <summary>
        /// Three empty data instances are passed as the templates for the print designer, which
        /// works with the dynamic print mode for this menu item.
        /// </summary>
        public void PrintDesign()
        {
            var pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.DynamicPrint.ToString());
            pdh.PrintDesignProcess(new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), PrintMode.DynamicPrint.ToString());
        }

        #endregion Print Design

        #region Print
        /// <summary>
        /// Passes both the default layout and the configured StandardColumns, so printing has the
        /// full column set alongside the user's layout.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion Print

        #region Export
        /// <summary>
        /// Uses both `_summaryDataSource` and `_summaryData` of the view model together with the
        /// grid and the default columns; the menu item name is passed as the report title argument.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        #endregion Export

        #region Email

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        #endregion Email

        #region Save Report Settings

        /// <summary>
        /// Saves the grid's current layout against the default column set, then always returns true
        /// whatever the helper did.
        /// </summary>
        public bool SaveConfigSettings()
        {
            var transClass = new Helpers.ConfigHelperForTrans();
            transClass.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        #endregion Save Report Settings

        #region Refresh

        public void RefreshReport()
        {
        }

        #endregion Refresh

        #region Clear Report

        /// <summary>
        /// Sets both dates on the current summary to now, then ClearReportData replaces the view
        /// model, grid source and row list.
        /// </summary>
        public void ClearReport()
        {
            _viewModel._summaryData.FromDate = System.DateTime.Now;
            _viewModel._summaryData.ToDate = System.DateTime.Now;

            ClearReportData();
        }

        /// <summary>
        /// `spOptions` is set to null before the new summary is assigned, so its bindings re-read
        /// from the new instance. `classList` is cleared after the grid lets go of it.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new DynamicRetailPurchaseVouchersReportViewModel();
            spOptions.DataContext = null;
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// Only detaches the grid's rows; `classList` and the view model stay as they are.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion Clear Report

        #endregion IReport Members

        /// <summary>
        /// Elements().Elements() goes from ReportConfigurationData through StandardColumns to the
        /// 37 Column elements. Those are merged with the user's required columns before the pivot
        /// is built from the grid and summary.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        #region Chart

        /// <summary>
        /// Builds the same merged column list as the pivot, and also passes an empty data instance
        /// to the chart routine.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicRetailPurchaseVouchersReportData());
        }

        #endregion Chart

        /// <summary>
        /// Unlike PrintReport, this passes neither the control itself nor FormulaEle to the
        /// advanced print routine.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
