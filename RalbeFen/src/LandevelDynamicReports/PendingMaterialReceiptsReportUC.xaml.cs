/*
 * Runs a report of pending material receipts inside a WPF user control. The constructor reads the
 * saved configuration for the menu item once. From it the control builds the grid columns and the
 * colour rules, and it stores the formula, grouping and condition settings; when nothing is saved
 * it falls back to the built-in layout from GetColumnXElementList. A View click checks both dates
 * and fetches rows through DataConnHelper. It then applies the conditions, the grouping and the
 * formulas, in that order, and binds the result to the grid. The pivot, chart, print, export,
 * email and layout-save actions hand these stored settings to helper classes, together with the
 * built-in layout.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using PrintMode = ValdaVio.PrintMode;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class PendingMaterialReceiptsReportUC : UserControl,IReport
    {
        /// <summary>
        /// Menu item this report was opened for; it is used as the key for configuration lookup and
        /// is also set as the Tag of dynamicReport.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;

        /// <summary>
        /// Collects the configured columns that carry a ColumnColor or RowColor element.
        /// ApplyingConfiguration replaces this initial element with a new "Columns" element before
        /// anything reads it.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        /// <summary>
        /// Holds the summary data bound to spOptions, which includes the date strings.
        /// ClearReportData replaces this instance, so any binding to the old summary object has to
        /// be redone there.
        /// </summary>
        PurchaseListingReportViewModel _viewModel;

        Dictionary<string, string> filterDict;

        List<PurchaseListingReportData> classList;

        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the saved configuration has a FormulaColumn element with children;
        /// formulas are applied and passed on only when it is set.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// GroupByKeys from the saved configuration; starts empty and is replaced only if that
        /// element exists.
        /// </summary>
        List<string> keysList;
        /// <summary>
        /// GroupByValues from the saved configuration; grouping runs only when this list is
        /// non-empty, whatever keysList holds.
        /// </summary>
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the saved configuration; they are applied to fetched rows only
        /// when the list has at least one entry.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, which is null when the configuration has none; it is
        /// passed to the print methods.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;

        TrailVersionHelper tvh;

        MSGHelper msh;

        /// <summary>
        /// Columns the user must always see; they are merged into every column list built by
        /// GetUserRequiredColumnsWithDefaultColumns.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        DataConnHelper dch;

        public PendingMaterialReceiptsReportUC(LandevelMenuItemData fmData)
        {
            // InitializeComponent must run first, because the steps below touch spOptions and
            // dynamicReport.
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;

            this.tvh = new TrailVersionHelper();
            this.dch = new DataConnHelper();

            this._viewModel = new PurchaseListingReportViewModel();
            this.classList = new List<PurchaseListingReportData>();
            this.filterDict = new Dictionary<string, string>();

            this.keysList = new List<string>();
            this.valuesList = new List<string>();
            this.conditionsList = new List<ReportConfigConditionsData>();
            this.ch = new ConfigurationHelper();
            this.msh = new MSGHelper();
            this.gbh = new ReportConfigGroupByHelper();
            // Loaded before ApplyingConfiguration, which merges this list into the grid columns it
            // adds.
            this.userRequiredColumnsList = this.ch.GetUserRequiredColumnsList(this._fmData);
            // Must run before the Tag assignment below, because it replaces colorsColumnXEle and
            // the Tag has to point at the filled element.
            this.ApplyingConfiguration();
            this.spOptions.DataContext = this._viewModel._summaryData;
            this.dynamicReport.dgReport.TransactionId = MenuItemId.PendingMaterialReceipts;
            // Focus handling is deferred to Loaded because the visual tree of the controls is not
            // ready during construction.
            this.Loaded += PendingMaterialReceiptsReportUC_Loaded;
            this.dynamicReport.Tag = this._fmData;
            this.Tag = this.colorsColumnXEle;
        }

        void PendingMaterialReceiptsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            this.ch.ControlFocusApplying(this.spOptions);
        }
        /// <summary>
        /// Creates no controls, helpers or view model; only the constructor that takes menu data
        /// sets up a working report.
        /// </summary>
        public PendingMaterialReceiptsReportUC()
        {
        }

        private void ApplyingConfiguration()
        {
            // Walks the top-level children of the saved configuration and dispatches each one by
            // name; names it does not recognise are skipped.
            XElement userConfigXE = this.ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);

            this.colorsColumnXEle = new XElement("Columns");

            // With no saved configuration, or with a configuration that has no children, the else
            // branch adds the built-in default columns.
            if (userConfigXE != null && userConfigXE.HasElements)
            {
                foreach (XElement xe in userConfigXE.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        // This looks up the first StandardColumns child by name rather than using
                        // xe. If the configuration has children but none of them is named
                        // StandardColumns, no grid columns are added at all.
                        XElement stdColsXEle = userConfigXE.Element("StandardColumns");
                        this.configColumnsListXEle = stdColsXEle;
                        if (stdColsXEle != null && stdColsXEle.HasElements)
                        {
                            // The saved columns plus the required user columns become the grid
                            // columns; the built-in layout is not used in this case.
                            this.dynamicReport.AddDataGridColumns
                                (this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, stdColsXEle.Elements().ToList()));

                            foreach (var xele in stdColsXEle.Elements())
                            {
                                // A column goes into colorsColumnXEle only if it has a colour
                                // child. Adding an element that already has a parent makes LINQ to
                                // XML attach a copy, so the saved configuration tree is left
                                // unchanged.
                                if ((xele.Element("ColumnColor") != null || xele.Element("RowColor") != null) && xele.HasElements)
                                {
                                    this.colorsColumnXEle.Add(xele);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in layout;
                            // Elements().Elements() goes from the root through StandardColumns to
                            // its Column elements.
                            this.dynamicReport.AddDataGridColumns
                                (this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formXeleColl = userConfigXE.Element("FormulaColumn");
                        if (formXeleColl != null && formXeleColl.HasElements)
                        {
                            // An empty FormulaColumn element leaves FormulaEle null, so formulas
                            // are skipped later.
                            this.FormulaEle = formXeleColl;
                        }
                    }
                    else if (xe.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groXE in xe.Elements())
                        {
                            if (groXE.Name.ToString().Equals("GroupByKeys"))
                            {
                                this.keysList = this.gbh.GetKeysList(groXE);
                            }
                            else if (groXE.Name.ToString().Equals("GroupByValues"))
                            {
                                this.valuesList = this.gbh.GetValuesList(groXE);
                            }
                        }
                    }
                    else if (xe.Name.ToString().Equals("Conditions"))
                    {
                        this.conditionsList = this.gbh.GetConditionsDataList(xe);
                    }
                }
            }
            else
            {
                this.dynamicReport.AddDataGridColumns
                    (this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles are assigned from the colour columns before the data is loaded,
            // so the new rows are drawn with them.
            this.ch.AssignRowAndCellStyle(this.dynamicReport, this.dynamicReport.dgReport, this.colorsColumnXEle);

            this.GetReportValuesWhenViewClick();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot always uses the built-in column layout merged with the required columns, not
            // the saved StandardColumns.
            this.ch.PivotProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, this._viewModel._summaryData, this.GetColumnXElementList(), this.FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The empty PurchaseListingReportData instance tells the chart helper which row type
            // to work with.
            this.ch.ChartProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, this._viewModel._summaryData, this.GetColumnXElementList(), this.FormulaEle, new PurchaseListingReportData());
        }

        /// <summary>
        /// Fetches the rows and transforms them in this order: saved conditions, then grouping,
        /// then per-row formulas.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // The date check reads the view model's yyyyMMdd strings, while the filter below reads
            // the date pickers, so both must be set through the bindings.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
            // PendingType.PurchaseOrderPending is passed to the filter builder as its integer
            // value.
            XElement fullPendingXEle = this._viewModel.GetPendingReportFilterXElement(this.dpFromDate.SeleDateAsStr, this.dpToDate.SeleDateAsStr, Convert.ToInt32(PendingType.PurchaseOrderPending));
                // The data helper returns untyped objects; the cast turns them back into
                // PurchaseListingReportData rows.
                List<PurchaseListingReportData> orderList = (this.dch.GetReportDataList(SPName.GetPendingMaterialReceipts.ToString(), fullPendingXEle,
                    TransType.PendingMaterialReceipts.ToString(), new PurchaseListingReportData()) as List<Object>).Cast<PurchaseListingReportData>().ToList();
                if (orderList != null && orderList.Count>0)
                {
                    if (this.conditionsList.Count > 0)
                    {
                        orderList = (this.gbh.GetConditionsDataList(orderList, this.conditionsList) as List<Object>).Cast<PurchaseListingReportData>().ToList();
                    }

                    // Grouping is gated only on valuesList having items; keysList only has to be
                    // non-null.
                    if (this.keysList != null && this.valuesList != null && this.valuesList.Count > 0)
                    {
                        orderList = (this.gbh.GroupingTheGivenListByUsingKeysAndValues(orderList, this.keysList, this.valuesList,
             new PurchaseListingReportData()) as List<Object>).Cast<PurchaseListingReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // The lambda changes each row in place through GetFormulaXeleData. The
                        // ToList call is what forces the lazy Select to run, and the projected
                        // list is thrown away.
                        orderList.Select(x =>
                        {
                            this.ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    this.classList = orderList;

                    // Setting ItemsSource to null first makes the grid drop its old rows before
                    // the new list is bound.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = this.classList;
                    // Conditions or grouping can reduce a non-empty fetch to zero rows; in that
                    // case the grid is cleared.
                    if (this.classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
            }
            else
            {
              // A fetch that returns no rows resets the view model and the grid, just as
              // ClearReport does.
              this.ClearReportData();
            }
            }
            else
            {
                // The messages come from the picker state. With no From date the From message is
                // shown, even when the To date is missing as well, unless both are missing.
                if (!this.dpFromDate.SelectedDate.HasValue && !this.dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (this.dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid's data; no row is added here.
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        public XElement GetColumnXElementList()
        {
            // Builds the default layout of 27 Column elements, RNo 0 to 26, under StandardColumns.
            // Each TypeId is the integer value of the MstTypeId member named next to it. Only
            // RaisedQty and PendingQty have Total, GroupSum and TotalSum set to 1.
            string xmlStr = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "'/><Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Zone) + "'/><Column RNo='8' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location) + "'/><Column RNo='9' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Customer) + "'/><Column RNo='10' Binding='PartyGST' ColumnName='GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='11' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Owner) + "'/><Column RNo='12' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.CostCenter) + "' /><Column RNo='13' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Product) + "'/><Column RNo='15' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='16' Binding='RaisedQty' ColumnName='Raised Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='17' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='18' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='20' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='21' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Pricelist) + "'/><Column RNo='22' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + "'/><Column RNo='23' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='24' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='25' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Unit) + "'/><Column RNo='26' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ";
            // Each call parses the string again, so every caller gets its own separate tree that
            // it can change freely.
            return XElement.Parse(xmlStr);
        }

        #region IReport
        public int ReportID
        { get; set; }

        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int ReportOptions()
        {
            int optionsValue = 1;

            return optionsValue;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper newPrintDesignHelper = new NewPrintDesignHelper(this._menuItemId, PrintMode.ListingReport.ToString());
            // Three empty PurchaseListingReportData instances are passed to the print design
            // process.
            newPrintDesignHelper.PrintDesignProcess(new PurchaseListingReportData(), new PurchaseListingReportData(), new PurchaseListingReportData(), PrintMode.ListingReport.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in layout and the saved StandardColumns element, which is null
            // when none was saved, along with the formula element and the options panel.
            return this.ch.PrintMechanismForDevExpressReports(this._menuItemId, this, this.dynamicReport,
                this.GetColumnXElementList(), this.FormulaEle, this.configColumnsListXEle,
                this._viewModel._summaryData, this.spOptions);
        }

        public bool AdvPrintReport()
        {
            return this.ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport,
                this.GetColumnXElementList(), this.configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }

        public string ExportReport()
        {
            // Exports from the grid as it is currently shown, with the header and summary taken
            // from the view model; the result is whatever string the helper returns.
            return this.ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource,
                 this.GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele argument is not forwarded; the email is built from the same inputs as the
            // export.
            return this.ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress
                (this._menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource,
                this.GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();

            // Saves the grid's current layout against the menu item, using the built-in layout as
            // its reference.
            configHelperForTrans.DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, this.GetColumnXElementList());

            // Returns true whatever the save produced.
            return true;
        }
        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Resets both pickers to the current date before the data is cleared.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            this.ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model discards the old summary values, so spOptions is rebound to the new
            // summary object on the next line.
            this._viewModel = new PurchaseListingReportViewModel();
            this.spOptions.DataContext = this._viewModel._summaryData;
            // The grid is detached before classList is cleared, because classList can be the same
            // list the grid was bound to.
            this.dynamicReport.dgReport.ItemsSource = null;
            this.classList.Clear();
        }
        #endregion
    }
}
