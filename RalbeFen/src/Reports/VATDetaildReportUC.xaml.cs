/*
 * Runs a WPF user control that lists detailed VAT rows for a date range and an optional VAT rate.
 * The constructor reads the stored report configuration to build the grid columns, falling back to
 * a built-in column layout. It also collects group-by keys and values, conditions, a formula
 * element and colour settings, and fills the VAT-rate combo from the tax list. On View, the filter
 * XML goes to the database. Each returned row then gets its InCC fields set to amount times
 * exchange rate. Conditions, grouping and formulas follow in that order before the list is bound
 * and the VAT difference is summed. Print, export, email, pivot and chart calls pass the grid,
 * summary data and column layout to ConfigurationHelper.
 */
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Reports
{
    /// <summary>
    /// Interaction logic for VATDetaildReportUC.xaml
    /// </summary>
    public partial class VATDetaildReportUC : UserControl, IReport
    {
        FusilMenuItemData _fmData;
        int _menuItemId;
        VATReportViewModel _viewModel;
        /// <summary>
        /// Maps a column's DesignName to the lower-cased text typed into its filter box. The empty
        /// string is the key when no column was found for the search box.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid after conditions, grouping and formulas have run.
        /// DoSearch and the filter-clear handler rebind this same list.
        /// </summary>
        List<VATReportData> classList;
        ConfigurationHelper ch;
        MSGHelper msh;
        XElement FormulaEle;
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Holds the StandardColumns section of the stored configuration. It stays null when that
        /// section is absent and is passed to the print routines alongside the built-in layout.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Replaced in ApplyingConfiguration by a "Columns" element that gathers every configured
        /// column carrying ColumnColor or RowColor settings. That element is exposed through Tag
        /// and used for row and cell styling on View.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        List<string> vatRatesList;
        DataConnHelper dch;

        /// <summary>
        /// Setup order matters here. The helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration builds the columns, and Tag is assigned last so it receives the
        /// colour element that ApplyingConfiguration creates rather than the field's initial one.
        /// </summary>
        public VATDetaildReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new VATReportViewModel();
            classList = new List<VATReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            msh = new MSGHelper();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._data;

            this.Loaded += new RoutedEventHandler(VATDetaildReportUC_Loaded);
            this.dynamicReport.Tag = _fmData;

            #region VAT Rate
            // Filled once at construction, so tax rates added later appear only after the control
            // is recreated.
            vatRatesList = GetVATRatesList();
            comboVATRate.ItemsSource = vatRatesList;
            #endregion

            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Asks the database for the tax list and returns each VATRate attribute formatted with two
        /// decimals, so "5" becomes "5.00". Elements without attributes or without VATRate are
        /// skipped, and an empty result gives an empty list. A rate that is not numeric makes
        /// Convert.ToDecimal throw.
        /// </summary>
        private List<string> GetVATRatesList()
        {
            List<string> vatRatesList = new List<string>();

            XElement xele = new XElement("Data");
            string strResult = dch.GetResultFromDataBase(SPName.FGetAllTaxList.ToString(), xele, TransType.FGetAllTaxList.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xEleResult = XElement.Parse(strResult);
                foreach (XElement xeleForRates in xEleResult.Elements())
                {
                    if (xeleForRates.HasAttributes)
                    {
                        if (xeleForRates.Attribute("VATRate") != null)
                            vatRatesList.Add(Convert.ToDecimal(xeleForRates.Attribute("VATRate").Value).ToString("0.00"));
                    }
                }
            }

            return vatRatesList;
        }

        void VATDetaildReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets ConfigurationHelper set focus among the option controls once the visual tree
            // exists.
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Creates an instance without calling InitializeComponent or creating any helper. Only the
        /// constructor taking FusilMenuItemData sets up the control.
        /// </summary>
        public VATDetaildReportUC()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled "1" and the tenth row "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Handles Enter from the grid's filter text box. The column is read from the shared
        /// ReportTextBox's Tag, and the search runs only when DynamicReportDataGrid.enterKeyChecked
        /// has been set. The flag is reset afterwards so the same key press is not handled twice,
        /// and focus returns to the filter box.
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
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DoSearch(col);
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Walks the top-level sections of the stored configuration. StandardColumns adds the
        /// configured columns, merged with the user-required ones, and picks out the coloured
        /// columns. FormulaColumn keeps the formula element only if it has children. GroupByData
        /// fills keysList and valuesList. Conditions fills conditionsList.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configurationXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");

            if (configurationXele != null && configurationXele.HasElements)
            {
                foreach (XElement configMasterXele in configurationXele.Elements())
                {
                    if (configMasterXele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement configColumnsXele = configurationXele.Element("StandardColumns");
                        this.configColumnsListXEle = configColumnsXele;
                        if (configColumnsXele != null && configColumnsXele.HasElements)
                        {
                            // Columns are added from the configured layout merged with the user's
                            // required columns. If StandardColumns is empty, the built-in layout
                            // from GetColumnXElementList is used instead.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsXele.Elements().ToList()));

                            foreach (XElement xele in configColumnsXele.Elements())
                            {
                                if ((xele.Element("ColumnColor") != null || xele.Element("RowColor") != null) && xele.HasElements)
                                {
                                    // The source element already has a parent, so LINQ to XML adds
                                    // a copy and the stored configuration is left unchanged.
                                    colorsColumnXEle.Add(xele);
                                }
                            }
                        }
                        else
                        {
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (configMasterXele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnXele = configurationXele.Element("FormulaColumn");
                        if (formulaColumnXele != null && formulaColumnXele.HasElements)
                        {
                            FormulaEle = formulaColumnXele;
                        }
                    }
                    else if (configMasterXele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement xeleRes in configMasterXele.Elements())
                        {
                            if (xeleRes.Name.ToString().Equals("GroupByKeys"))
                            {
                                this.keysList = gbh.GetKeysList(xeleRes);
                            }
                            else if (xeleRes.Name.ToString().Equals("GroupByValues"))
                            {
                                this.valuesList = gbh.GetValuesList(xeleRes);
                            }
                        }
                    }
                    else if (configMasterXele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(configMasterXele);
                    }
                }
            }
            else
            {
                // When there is no configuration or it has no sections, the grid is built from the
                // built-in column layout merged with the user's required columns.
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Styling is applied before the data is fetched so new rows pick up the colour rules. The
        /// difference is total VAT collected minus total VAT paid over the bound rows: collected
        /// 150.00 and paid 100.00 give 50.00.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, this.dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
            _viewModel._data.VATDifference = _viewModel._vatReportDataSource.Sum(x => x.VATCollected) - _viewModel._vatReportDataSource.Sum(x => x.VATPaid);
        }

        /// <summary>
        /// Builds the shared report filter for the selected dates and adds a VATRate attribute,
        /// holding the combo's chosen rate, to each child element named Options.
        /// </summary>
        public XElement GetReportFilterXElement()
        {
            XElement xEleForallMenuItemIds = this._viewModel.GetReportFilterXElementForAllMenuItemIds(_viewModel._data.FromDateAsyyyyMMdd, _viewModel._data.ToDateAsyyyyMMdd);
            foreach (XElement xele in xEleForallMenuItemIds.Elements())
            {
                if (xele.Name.ToString().Equals("Options"))
                {
                    xele.Add(new XAttribute("VATRate", _viewModel._data.VatRateForDetaildVATReport));
                }
            }
            return xEleForallMenuItemIds;
        }

        /// <summary>
        /// Runs only when both formatted dates are present; otherwise the matching message is
        /// shown. Rows are fetched with the FDetailVATReport transaction type using the tax-list
        /// procedure name. An empty or null result clears the whole report instead of binding.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(this._viewModel._data.FromDateAsyyyyMMdd) && 
                !string.IsNullOrEmpty(this._viewModel._data.ToDateAsyyyyMMdd))
            {
                XElement reportFilterXele = GetReportFilterXElement();
                List<VATReportData> tempClassList = dch.GetReportDataList(SPName.FGetAllTaxList.ToString(), reportFilterXele, TransType.FDetailVATReport.ToString(), new VATReportData()).Cast<VATReportData>().ToList();

                if (tempClassList != null && tempClassList.Count > 0)
                {
                    // Runs for its side effect on each row object. For example, AssValPurchase
                    // 1000 with ExchangeRate 3.5 sets AssValPurchaseInCC to 3500. This happens
                    // before conditions and grouping, so those steps receive rows whose InCC
                    // fields are already filled.
                    var increaseStocksExchange = tempClassList.Select(
                        x =>
                        {
                            x.AssValPurchaseInCC = x.AssValPurchase * x.ExchangeRate;
                            x.VATPaidInCC = x.VATPaid * x.ExchangeRate;
                            x.AssValSalesInCC = x.AssValSales * x.ExchangeRate;
                            x.VATCollectedInCC = x.VATCollected * x.ExchangeRate;
                            return x;
                        }).ToList();

                    if (conditionsList.Count > 0)
                    {
                        // Conditions run before grouping, so only the rows that pass them are
                        // grouped.
                        tempClassList = gbh.GetConditionsDataList(tempClassList.Cast<object>(), conditionsList).Cast<VATReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping needs at least one value name. If valuesList is empty, the rows
                        // pass through ungrouped even when keys exist.
                        tempClassList = gbh.GroupingTheGivenListByUsingKeysAndValues(tempClassList.Cast<object>(), keysList, valuesList, new VATReportData()).Cast<VATReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // Runs ch.GetFormulaXeleData on each row object in place, so the formula
                        // results end up on the same rows that are bound below.
                        List<VATReportData> increaseStocksFormula = tempClassList.Select(
                        x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = tempClassList;
                    _viewModel._vatReportDataSource = classList;
                    // Setting ItemsSource to null first makes the grid rebind even when the new
                    // list is the same object.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = classList;
                    // A non-empty fetch can still end with zero rows after conditions or grouping,
                    // and in that case the grid is left unbound.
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
                // Picks the message from the date pickers themselves. If neither has a value, both
                // dates are asked for. If only From is set, To is asked for. Any other case asks
                // for From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Builds the fallback column layout from a fixed XML string, parsed anew on each call so
        /// callers never share one tree. Hidden columns have IsHidden='1'. Only the amount columns
        /// have Total, GroupSum and TotalSum set to 1. Branch and BranchZone embed their MstTypeId
        /// values as integers. Callers use .Elements().Elements() to reach the Column elements
        /// under StandardColumns.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string reportName = " <ReportConfigurationData> " +
                        "<StandardColumns>" +
                        "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                        "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' />" +
                        "<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone) + "' />" +
                        "<Column RNo='8' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        "<Column RNo='9' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        "<Column RNo='10' Binding='VATRate' ColumnName='VAT Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />" +
                        "<Column RNo='11' Binding='AssValPurchase' ColumnName='Ass Value Purchase' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'  />" +
                        "<Column RNo='12' Binding='AssValPurchaseInCC' ColumnName='Ass Value Purchase In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                        "<Column RNo='13' Binding='VATPaid' ColumnName='VAT Paid' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                        "<Column RNo='14' Binding='VATPaidInCC' ColumnName='VAT Paid In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                        "<Column RNo='15' Binding='AssValSales' ColumnName='Ass Value Sales' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                        "<Column RNo='16' Binding='AssValSalesInCC' ColumnName='Ass Value Sales In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                        "<Column RNo='17' Binding='VATCollected' ColumnName='VAT Collected' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                        "<Column RNo='18' Binding='VATCollectedInCC' ColumnName='VAT Collected In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                        "</StandardColumns> " +
                        "</ReportConfigurationData> ";

            return XElement.Parse(reportName);
        }

        /// <summary>
        /// Records the current filter text for the column in filterDict: empty text removes that
        /// column's entry, anything else adds or replaces it. It then rebinds classList and
        /// recomputes the summary using the built-in column layout and the formula element. An
        /// empty classList leaves the grid unbound.
        /// </summary>
        private void DoSearch(ReportDataGridTextColumnNew col)
        {
            string cd = string.Empty;
            if (col != null)
            {
                cd = col.DesignName;
            }

            // Lower-cased here so the stored filter text is in one consistent case.
            string sd = DynamicReportDataGrid.textBoxtest.ToLower();

            if (!string.IsNullOrEmpty(sd))
            {
                if (filterDict.ContainsKey(cd))
                {
                    filterDict[cd] = sd;
                }
                else
                {
                    filterDict.Add(cd, sd);
                }
            }
            else
            {
                filterDict.Remove(cd);
            }

            if (_viewModel != null)
            {
                this.dynamicReport.dgReport.ItemsSource = classList;
                _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
                if (classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();
                }
            }
        }

        /// <summary>
        /// Clears every filter text box and starts a new empty filter dictionary. The summary is
        /// rebuilt from classList if it has rows; otherwise the whole report is cleared.
        /// </summary>
        private void btnFilterClear_Click(object sender, RoutedEventArgs e)
        {
            DynamicReportDataGrid.FilterTextBoxClear();
            filterDict = new Dictionary<string, string>();
            if (classList.Count > 0)
            {
                this.dynamicReport.dgReport.ItemsSource = classList;
                _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
            }
            else
            {
                ClearReportData();
            }
        }

        public int ReportID { get; set; }

        /// <summary>
        /// Always returns 1, and ViewReport always returns true. These are the report options and
        /// view availability this control reports through IReport.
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
        /// Opens the print designer in Print mode, passing three new empty VATReportData instances
        /// as the data objects.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            pdh.PrintDesignProcess(new VATReportData(), new VATReportData(), new VATReportData(), PrintMode.Print.ToString());
        }

        public bool PrintReport()
        {
            // The built-in layout, the formula element, the configured columns and the current
            // summary data source all go to the shared print routine. The result is whatever that
            // routine returns.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, this._viewModel._summartDataSource, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, this._viewModel._summartDataSource, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid together with its header, the summary values and the option panel,
            // using the menu item's name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, _viewModel._summartDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._data, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele argument is not passed on. Email uses the same grid, summary and layout
            // inputs as the export.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, _viewModel._summartDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._data, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperT = new ConfigHelperForTrans();
            // Saves the grid's current layout under this menu item, using the built-in layout as
            // the reference column set. It returns true without checking the helper's outcome.
            configHelperT.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both date pickers are reset to today before the data is cleared.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Replaces the view model and rebinds the option panel's DataContext so bound controls
        /// show the fresh data object. The grid is unbound and classList is emptied in place.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new VATReportViewModel();
            spOptions.DataContext = _viewModel._data;
            _viewModel._data.VATDifference = 0;
            this.dynamicReport.dgReport.ItemsSource = null;
            this.classList.Clear();
        }

        /// <summary>
        /// Only unbinds the grid, leaving classList and the summary untouched.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot and chart views are built from the built-in column layout merged with the
            // user's required columns, not from the configured StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                this.dynamicReport.dgReport, _viewModel._data, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Passes a new empty VATReportData as the row type along with the current grid, the
            // view model data, the built-in layout and the formula element.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                this.dynamicReport.dgReport, _viewModel._data, GetColumnXElementList(), FormulaEle, new VATReportData());
        }
    }
}
