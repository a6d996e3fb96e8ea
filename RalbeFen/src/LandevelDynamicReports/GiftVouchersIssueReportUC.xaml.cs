/*
 * Builds and runs a gift voucher issue listing report inside a DevExpress-based grid control. The
 * constructor reads the saved report configuration into fields: visible columns, colour rules, a
 * formula element, group-by keys and values, and row conditions. If no column layout is saved, it
 * uses a built-in 28-column layout instead. The View button fetches rows for the selected date
 * range through a stored procedure. It then filters them by the conditions, groups them, applies
 * the formula and binds the result to the grid. The IReport members and the pivot/chart buttons
 * pass that same layout, formula and summary data to ConfigurationHelper, so ApplyingConfiguration
 * must run first, as the constructor ensures.
 */
using DevExpress.Xpf.Grid;

using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using System.Data;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for GiftVouchersIssueReportUC.xaml
    /// </summary>
    public partial class GiftVouchersIssueReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu entry this report was opened from; it supplies the menu item id and name used for
        /// configuration lookup, export titles and printing.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId = 0;
        /// <summary>
        /// Holds the date range and summary values bound to spOptions; ClearReportData replaces it
        /// with a fresh instance.
        /// </summary>
        DynamicFinanceReportViewModel _viewModel;

        Dictionary<string, string> filterDict;

        /// <summary>
        /// Rows currently shown in the grid, replaced on each successful View and emptied by
        /// ClearReportData.
        /// </summary>
        List<DynamicFinanceReportData> classList = new List<DynamicFinanceReportData>();

        ConfigurationHelper ch;

        /// <summary>
        /// Formula configuration applied to every fetched row; stays null when the saved
        /// configuration has no non-empty FormulaColumn element.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values from the GroupByData configuration; grouping runs only when
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Collects configured columns that carry ColumnColor or RowColor; ApplyingConfiguration
        /// replaces this initial instance with a new "Columns" element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Row conditions from the Conditions configuration element; starts empty, so no filtering
        /// is done unless configuration supplies some.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, passed to the print helpers; stays null when no
        /// StandardColumns element is configured.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;

        /// <summary>
        /// Columns the user chose to show, merged with the default or configured column list
        /// whenever grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        DataConnHelper dch;

        MSGHelper msh;

        /// <summary>
        /// userRequiredColumnsList must be loaded before ApplyingConfiguration, because every
        /// column-building branch there merges it with the layout.
        /// </summary>
        public GiftVouchersIssueReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;

            tvh = new TrailVersionHelper();

            dch = new DataConnHelper();

            _menuItemId = _fmData.MenuItemId;
            _viewModel = new DynamicFinanceReportViewModel();
            classList = new List<DynamicFinanceReportData>();
            this.spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();
            Loaded += GiftVouchersIssueReportUC_Loaded;

            this.spOptions.DataContext = _viewModel._summaryData;

            // The grid is tagged with the VoucherAnalysis menu id, which is also the id used to
            // build the report filter in GetReportValuesWhenViewClick.
            this.dynamicReport.dgReport.TransactionId = MenuItemId.VoucherAnalysis;
            this.dynamicReport.Tag = _fmData;

            // Assigned after ApplyingConfiguration, so Tag holds the colour element built there
            // rather than the field's initial "ColumnsData" element.
            this.Tag = colorsColumnXEle;
        }

        void GiftVouchersIssueReportUC_Loaded(object sender, RoutedEventArgs e)
        {

        }

        void PartyPaymentsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Does not call InitializeComponent or load configuration, so every field except the
        /// initialised lists stays at its default.
        /// </summary>
        public GiftVouchersIssueReportUC()
        { }

        /// <summary>
        /// Gives each row a 1-based number header, so the row at index 0 shows "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Dispatches on the name of each child of the saved configuration and ignores unknown
        /// names. Grid columns come from StandardColumns when it has children, otherwise from the
        /// built-in layout. If configuration exists but contains no StandardColumns element, no
        /// columns are added here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            colorsColumnXEle = new XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (var item in configXEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so if the name is
                        // repeated, each repetition reprocesses that first element.
                        var stdColXEle = configXEle.Element("StandardColumns");
                        this.configColumnsListXEle = stdColXEle;

                        if (stdColXEle != null && stdColXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColXEle.Elements().ToList()));

                            foreach (var colorEle in stdColXEle.Elements())
                            {
                                // A column joins the colour list only if it has a ColumnColor or
                                // RowColor child element.
                                if ((colorEle.Element("ColumnColor") != null || colorEle.Element("RowColor") != null) && colorEle.HasElements)
                                {
                                    colorsColumnXEle.Add(colorEle);
                                }
                            }

                        }
                        else
                        {
                            // Root, then StandardColumns, then Column: the double Elements()
                            // reaches the 28 Column elements of the built-in layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaXele = configXEle.Element("FormulaColumn");
                        if (formulaXele != null && formulaXele.HasElements)
                        {
                            this.FormulaEle = formulaXele;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; if either appears
                        // more than once, the last one overwrites the list.
                        foreach (var subitem in item.Elements())
                        {
                            if (subitem.Name.ToString().Equals("GroupByKeys"))
                            {
                                this.keysList = gbh.GetKeysList(subitem);
                            }
                            else if (subitem.Name.ToString().Equals("GroupByValues"))
                            {
                                this.valuesList = gbh.GetValuesList(subitem);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        this.conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses the built-in layout on every call, so each caller gets its own tree. Columns have
        /// RNo 0 through 27. The first six are 100 wide and the rest 150. The TypeId attributes on
        /// Branch, Agent, Transporter, VoucherType, Executive and CostCentre take the integer
        /// values of the matching MstTypeId members at call time.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xeleString = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + "'/><Column RNo='7' Binding='IncomeAccount' ColumnName='Income Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/><Column RNo='8' Binding='GiftVoucher' ColumnName='Gift Voucher' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='9' Binding='GiftVoucherNo' ColumnName='Gift Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='Validity' ColumnName='Validity' Caption='' DataType='Int' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='VoucherValue' ColumnName='Value' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='12' Binding='ExpiryDate' ColumnName='Expiry Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='13' Binding='Qty' ColumnName='Qty' Caption='' DataType='Amount' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='14' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Agent) + "'/><Column RNo='15' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Transporter) + "'/><Column RNo='16' Binding='VoucherType' ColumnName='VoucherType' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.VoucherType) + "'/><Column RNo='17' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Executive) + "'/><Column RNo='18' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CostCentre) + "' /><Column RNo='19' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='20' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='21' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='22' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='23' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='24' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='25' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='26' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='27' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/></StandardColumns> </ReportConfigurationData> ";

            return XElement.Parse(xeleString);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell colour styles are attached to the grid before any data is bound.
            ch.AssignRowAndCellStyle(this.dynamicReport, this.dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Runs only when both date strings in the summary data are filled. It fetches rows, then
        /// applies conditions, then grouping, then the formula, in that order, so grouping sees
        /// only rows that passed the conditions.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) &&
                !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                var filterXEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.VoucherAnalysis), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // A local list that shadows the field; it reaches the field and the grid only
                // after all processing.
                var classList = dch.GetReportDataList(SPName.GetReportDataListForFinanceReportsForDevexpress.ToString(),
                    filterXEle, TransType.GiftVoucherIssue.ToString(), new DynamicFinanceReportData()).Cast<DynamicFinanceReportData>().ToList();

                if (classList != null && classList.Count > 0)
                {
                    // Replaces the list with only the rows that meet the configured conditions.
                    if (conditionsList.Count > 0)
                    {
                        classList = gbh.GetConditionsDataList(classList, conditionsList).Cast<DynamicFinanceReportData>().ToList();
                    }

                    // keysList may be empty; grouping is triggered by having at least one value
                    // column.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        classList = gbh.GroupingTheGivenListByUsingKeysAndValues(classList, keysList, valuesList, new DynamicFinanceReportData()).Cast<DynamicFinanceReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select so the formula is evaluated on every row;
                        // the returned list is discarded and the rows are changed in place.
                        classList.Select(x => { ch.GetFormulaXeleData(x, this.FormulaEle); return x; }).ToList();
                    }

                    this.classList = classList;
                    // Clearing the source first makes the grid drop its previous rows before it
                    // binds the new list.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = this.classList;

                    // Conditions or grouping can reduce the fetched rows to none, in which case
                    // the grid is left without a source.
                    if (this.classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows from the stored procedure resets the summary data and empties the
                    // grid.
                    ClearReportData();
                }
            }
            else
            {
                // These messages test the date pickers, while the gate above tests the view
                // model's date strings. For example, only the From picker being set gives "Please
                // Select To Date."
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
            }
        }

        #region IReport Members

        public int ReportID { get; set; }

        /// <summary>
        /// Always reports option value 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always returns true; viewing is driven by btnView_Click instead.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Opens the print designer in design-edit mode for this menu item, using empty report
            // rows as sample data.
            var _printHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.DesignEdit.ToString());

            _printHelper.PrintDesignProcess(new DynamicFinanceReportData(), new DynamicFinanceReportData(), new DynamicFinanceReportData(), PrintMode.DesignEdit.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in layout and the saved StandardColumns element; the saved one
            // may be null.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid together with the summary data source and the spOptions header,
            // titled with the menu item name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Exports in the same way as ExportReport and sends the file by email.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, this.spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();

            // Saves the grid's current layout as this report's configuration; the method returns
            // true whatever the helper does.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets both date pickers to the current date and time, then empties the grid and
        /// summary.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        #endregion

        private void ClearReportData()
        {
            // A new view model gives spOptions a fresh summary object, so previously shown totals
            // disappear.
            _viewModel = new DynamicFinanceReportViewModel();

            spOptions.DataContext = _viewModel._summaryData;

            this.dynamicReport.dgReport.ItemsSource = null;

            // Empties the field list that was last bound; the grid source is already null, so the
            // grid is not affected.
            this.classList.Clear();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the built-in layout merged with the user's columns, not the saved
            // StandardColumns element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Element("StandardColumns").Elements().ToList()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same merged column list as the pivot, with an empty row object passed
            // to the helper.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Element("StandardColumns").Elements().ToList()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicFinanceReportData());
        }

        /// <summary>
        /// Leaves the grid with no source instead of adding a row.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }
    }
}
