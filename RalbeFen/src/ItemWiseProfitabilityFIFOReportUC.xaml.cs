/*
 * Builds a stock ledger report for one product at one branch over a date range, with running cost,
 * balance and profit figures, and shows it in a DevExpress grid. The constructor loads the branch
 * and product lists and reads the saved report configuration. That configuration sets the grid
 * columns and the optional condition, group-by and formula settings held in fields. On View, the
 * filter goes to a stored procedure, and CalculationForItemWiseProfit walks the returned rows in
 * order to fill running totals; the rows are then filtered, grouped and passed through formulas,
 * in that order, before binding. Print, export and email calls hand the grid, the built-in column
 * layout and the saved configuration to ConfigurationHelper.
 */
using CommonLib;
using DevExpress.Xpf.Grid;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ItemWiseProfitabilityFIFOReportUC.xaml
    /// </summary>
    public partial class ItemWiseProfitabilityFIFOReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item id copied from the menu data in the constructor and passed to the print, print
        /// design and email helpers.
        /// </summary>
        int _menuItemId;

        public int ReportID { get; set; }
        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int ReportOptions()
        {
            int retValue = new Int32();
            retValue = 1; return retValue;
        }

        LandevelMenuItemData _fmData;

        /// <summary>
        /// Holds the configuration's StandardColumns element. It stays null when the saved
        /// configuration has none and is passed as it stands to the print methods.
        /// </summary>
        XElement configColumnsListXEle = null;
        /// <summary>
        /// Replaced by an empty Columns element on each ApplyingConfiguration run, then filled with
        /// each standard column that has a ColumnColor child.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        ItemWiseProfitabilityViewModel _viewModel;

        /// <summary>
        /// Rows currently bound to the grid. After a successful view it is the same list as
        /// finalList, and clearing the report replaces it with an empty list.
        /// </summary>
        List<DynamicItemWiseProfitabilityReportData> classList;

        ConfigurationHelper ch;
        /// <summary>
        /// Set only when the configuration has a non-empty FormulaColumn element; while it is null
        /// the formula step of the view is skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from GroupByData. Grouping runs only when the values list
        /// is non-empty, so without values the rows stay ungrouped.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Row conditions from the Conditions element; an empty list skips the filtering step.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        ReportConfigGroupByHelper gbh;

        DataConnHelper dch;
        MSGHelper msh;

        /// <summary>
        /// Working list shared by CalculationForItemWiseProfit and the view. Each calculated row
        /// reads the last row already added here, so the list must be emptied before a new
        /// calculation.
        /// </summary>
        List<DynamicItemWiseProfitabilityReportData> finalList = new List<DynamicItemWiseProfitabilityReportData>();

        /// <summary>
        /// Helpers and the keys, values and conditions lists are created before
        /// ApplyingConfiguration, because it reads ch, gbh and userRequiredColumnsList and may
        /// overwrite those lists. Only the top 50 products are loaded up front, and the product
        /// combo's key handlers receive that list.
        /// </summary>
        public ItemWiseProfitabilityFIFOReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;

            dch = new DataConnHelper();

            _menuItemId = _fmData.MenuItemId;
            _viewModel = new ItemWiseProfitabilityViewModel();
            classList = new List<DynamicItemWiseProfitabilityReportData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            // The options panel binds to the summary data object, so the chosen dates, branch and
            // product land in _summaryData, which the view reads.
            spOptions.DataContext = _viewModel._summaryData;
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ProductList = new ListHelper().GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Product, LandevelEnums.MasterType.N);

            comboBranch.ItemsSource = _viewModel.BranchList;
            comboProduct.ItemsSource = _viewModel.ProductList;

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();

            this.Loaded += ItemWiseProfitabilityFIFOReportUC_Loaded;
        }

        private void ItemWiseProfitabilityFIFOReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once the control has loaded and applies the helper's focus handling to the
            // options panel.
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Reads the saved configuration for this menu item and walks its child elements by name.
        /// StandardColumns sets the grid columns, merged with the user-required ones;
        /// FormulaColumn, GroupByData and Conditions fill the matching fields. With no
        /// configuration, or one without children, the built-in default columns are used. If
        /// children exist but none is named StandardColumns, no columns are added here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Reset before the loop so a rerun starts from an empty colour list.
            colorsColumnXEle = new XElement("Columns");

            if (xele != null && xele.HasElements)
            {
                foreach (XElement subEle in xele.Elements())
                {
                    if (subEle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement cols = xele.Element("StandardColumns");
                        configColumnsListXEle = cols;

                        if (cols != null && cols.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, cols.Elements().ToList()));

                            foreach (XElement sbEle in cols.Elements())
                            {
                                // Only columns with a ColumnColor child are collected for
                                // colouring.
                                if (sbEle.Element("ColumnColor") != null && sbEle.HasElements)
                                {
                                    colorsColumnXEle.Add(sbEle);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the default layout.
                            // The two Elements calls step from the root through StandardColumns to
                            // its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (subEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaCols = xele.Element("FormulaColumn");

                        if (formulaCols != null && formulaCols.HasElements)
                        {
                            FormulaEle = formulaCols;//Formula Configuration
                        }
                    }
                    else if (subEle.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values are read separately, so a GroupByData element holding
                        // only one of them leaves the other list as it was.
                        foreach (XElement subXEle in subEle.Elements())
                        {
                            if (subXEle.Name.ToString().Equals("GroupByKeys"))// Keys Data
                            {
                                keysList = gbh.GetKeysList(subXEle);
                            }

                            else if (subXEle.Name.ToString().Equals("GroupByValues"))//Values Data
                            {
                                valuesList = gbh.GetValuesList(subXEle);
                            }
                        }
                    }
                    else if (subEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(subEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #region Buttons Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Runs the report only when both date strings are set and a branch and a product with
        /// positive ids are chosen. Otherwise it warns about the first missing choice, checking
        /// dates first, then branch, then product.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) &&
                !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) &&
                _viewModel._summaryData.Branch != null &&
                _viewModel._summaryData.Branch.Id > 0 &&
                _viewModel._summaryData.Product != null &&
                _viewModel._summaryData.Product.Id > 0
                )
            {
                XElement ReportFilterXE = _viewModel.GetReportFilterXElement(_viewModel._summaryData.Product.Id,
                  _viewModel._summaryData.Branch.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // Rows come from the stock-ledger stored procedure, called with the FIFO valuation
                // transaction type. An empty row object is passed alongside, and the result is
                // cast back to the report row type.
                List<DynamicItemWiseProfitabilityReportData> reportList = dch.GetReportDataList(LandevelEnums.SPName.Spk_GetStockLedger.ToString(),
                    ReportFilterXE, LandevelEnums.TransType.FIFOValuationReport.ToString(), new DynamicItemWiseProfitabilityReportData()).Cast<DynamicItemWiseProfitabilityReportData>().ToList();

                if (reportList != null && reportList.Count > 0)
                {
                    // Cleared first because CalculationForItemWiseProfit chains each row to the
                    // last row in finalList; rows left from a previous view would carry their
                    // balances into the new run.
                    finalList.Clear();
                    CalculationForItemWiseProfit(reportList);

                    // Conditions and grouping run after the running totals, so balances and costs
                    // are computed over every returned row, not only the rows left after
                    // filtering.
                    if (conditionsList.Count > 0)
                    {
                        finalList = gbh.GetConditionsDataList(finalList, conditionsList).Cast<DynamicItemWiseProfitabilityReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        finalList = gbh.GroupingTheGivenListByUsingKeysAndValues(finalList, keysList, valuesList, new DynamicItemWiseProfitabilityReportData()).Cast<DynamicItemWiseProfitabilityReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run, so GetFormulaXeleData is called on
                        // each row. The new list is discarded, and finalList keeps the same row
                        // objects.
                        finalList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    _viewModel._reportDataSource = finalList;
                    classList = finalList;
                    // Setting ItemsSource to null first makes the grid rebind even when classList
                    // is the same list instance as before.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    if (classList.Count == 0)
                    {
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;
                    }
                }
                else
                {
                    // A null or empty result clears the grid and the summary and resets both dates
                    // to today.
                    ClearReport();
                }
            }
            else
            {
                // These messages test the date pickers, while the check above tests the summary's
                // formatted date strings; if no branch here matches, nothing is shown.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate == null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date.");
                }
                else if (dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select To Date.");
                }
                else if (_viewModel._summaryData.Branch == null || _viewModel._summaryData.Branch.Id == 0)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select Branch.");
                }
                else if (_viewModel._summaryData.Product == null || _viewModel._summaryData.Product.Id == 0)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select Product.");
                }
            }
        }

        /// <summary>
        /// Fills the running cost, balance, cost of goods sold and profit fields of each row in
        /// list order and appends the row to finalList. Unit cost is cumulative value divided by
        /// cumulative quantity, and each balance builds on the previous row's balance. Example: a
        /// first row with opening 10 qty worth 100 and sales of 4 at rate 15, value 60, gives unit
        /// cost 10, balance 6 worth 60, cost of goods sold 40 and profit 20. A next row buying 10
        /// for 120 gives cumulative 20 qty and 220 value, unit cost 11, and balance 16 worth 176.
        /// </summary>
        private void CalculationForItemWiseProfit(List<DynamicItemWiseProfitabilityReportData> list)
        {
            foreach (DynamicItemWiseProfitabilityReportData data in list)
            {
                // Later rows add only their purchase to the previous cumulative totals; their
                // opening quantity enters the balance but not the cost average.
                if (finalList.Count > 0)
                {
                    int temp = finalList.Count;

                    DynamicItemWiseProfitabilityReportData d1 = finalList[temp - 1];

                    data.CumulativeCostQ = data.PurchaseQty + d1.CumulativeCostQ;
                    data.CumulativeCostP = data.PurchaseValue + d1.CumulativeCostP;

                    // When cumulative quantity is zero or negative, the division is skipped and
                    // CumulativeCostC keeps the value the row already had, which then flows into
                    // the balance and cost of goods sold unit cost.
                    if (data.CumulativeCostQ > 0)
                    {
                        data.CumulativeCostC = data.CumulativeCostP / data.CumulativeCostQ;
                    }

                    data.BalanceQty = (d1.BalanceQty + data.OpeningQty + data.PurchaseQty) - (data.SalesQty);
                    data.BalanceUnitCost = data.CumulativeCostC;
                    data.BalanceValue = data.BalanceUnitCost * data.BalanceQty;
                }
                else
                {
                    // The first row seeds the cumulative totals with both its opening and its
                    // purchase figures.
                    data.CumulativeCostQ = data.PurchaseQty + data.OpeningQty;
                    data.CumulativeCostP = data.PurchaseValue + data.OpeningValue;

                    if (data.CumulativeCostQ > 0)
                    {
                        data.CumulativeCostC = data.CumulativeCostP / data.CumulativeCostQ;
                    }

                    data.BalanceQty = data.OpeningQty + data.PurchaseQty - data.SalesQty;
                    data.BalanceUnitCost = data.CumulativeCostC;
                    data.BalanceValue = data.BalanceUnitCost * data.BalanceQty;
                }

                // Cost of goods sold and profit are set only on rows with sales; other rows keep
                // whatever values they arrived with.
                if (data.SalesQty > 0)
                {
                    data.CostOfGoodsSoldUnitCost = data.CumulativeCostC;
                    data.CostOfGoodsSoldValue = data.CostOfGoodsSoldUnitCost * data.SalesQty;

                    data.ProfitabilityUnitCost = data.SalesRate - data.CostOfGoodsSoldUnitCost;
                    data.ProfitabilityTotalValue = data.SalesValue - data.CostOfGoodsSoldValue;

                }
                finalList.Add(data);
            }
        }

        #endregion

        #region Classes And Methods

        /// <summary>
        /// Default layout of 21 columns, used when no saved configuration supplies StandardColumns
        /// and passed to the save, print, export and email calls. The Party and Product columns
        /// carry TypeId attributes taken from the enum values at run time, and the HSN column is
        /// hidden by default.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columnsXEleString = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='Account' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Party) + @"' /><Column RNo='3' Binding='BProduct' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Product) + @"' /><Column RNo='4' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='OpeningQty' ColumnName='Opening Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' /><Column RNo='6' Binding='OpeningUnitCost' ColumnName='Opening Unit Cost' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' /><Column RNo='7' Binding='OpeningValue' ColumnName='Opening Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='PurchaseQty' ColumnName='Purchase Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' /><Column RNo='9' Binding='PurchaseUnitCost' ColumnName='Purchase Unit Cost' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' /><Column RNo='10' Binding='PurchaseValue' ColumnName='Purchase Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='11' Binding='SalesQty' ColumnName='Sales Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' /><Column RNo='12' Binding='SalesRate' ColumnName='Sales Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' /><Column RNo='13' Binding='SalesValue' ColumnName='Sales Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='CostOfGoodsSoldUnitCost' ColumnName='Cost Of Goods Sold Unit Cost' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' /><Column RNo='15' Binding='CostOfGoodsSoldValue' ColumnName='Cost Of Goods Sold Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='ProfitabilityUnitCost' ColumnName='Profitability Unit Cost' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' /><Column RNo='17' Binding='ProfitabilityTotalValue' ColumnName='Profitability Total Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='18' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='9' /><Column RNo='19' Binding='BalanceUnitCost' ColumnName='Balance UnitCost' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' /><Column RNo='20' Binding='BalanceValue' ColumnName='Balance Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> </StandardColumns></ReportConfigurationData>  ";

            return XElement.Parse(columnsXEleString);
        }

        public bool SaveConfigSettings()
        {
            // Hands this control, the grid and the default layout to the configuration helper; the
            // method then always returns true.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Print.ToString());
            // Print design passes a new empty row object of the report type for each of the three
            // data arguments.
            npdh.PrintDesignProcess(new DynamicItemWiseProfitabilityReportData(), new DynamicItemWiseProfitabilityReportData(), new DynamicItemWiseProfitabilityReportData(), ValdaVio.PrintMode.Print.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the default layout and the saved StandardColumns element, which may be
            // null.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Export and email take the summary data source and the grid, not the row list.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }


        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Clears the grid, lists and summary, then sets both date pickers to the current date
            // and time.
            ClearingReportValues();
            ClearDate();
        }

        /// <summary>
        /// Recomputes the summary from an empty list and leaves _summaryDataSource holding only the
        /// current summary object.
        /// </summary>
        void ClearingReportValues()
        {
            dynamicReport.dgReport.ItemsSource = null;
            _viewModel._reportDataSource = new List<DynamicItemWiseProfitabilityReportData>();
            classList = new List<DynamicItemWiseProfitabilityReportData>();
            _viewModel.SummaryData(classList);
            _viewModel._summaryDataSource.Clear();
            _viewModel._summaryDataSource.Add(_viewModel._summaryData);
        }

        void ClearDate()
        {
            dpFromDate.SelectedDate = DateTime.Now; dpToDate.SelectedDate = DateTime.Now;
        }

        #endregion

        /// <summary>
        /// Product combos use the Auto helper variants with the preloaded top-50 product list;
        /// branch combos use the common master handlers with the user's branch list.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBoxPreviewTextInputNewForAuto(LandevelEnums.MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, LandevelEnums.MasterType.N);
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, LandevelEnums.MasterType.B);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(LandevelEnums.MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, LandevelEnums.MasterType.B, 0);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(LandevelEnums.MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, LandevelEnums.MasterType.N, 0);
        }

        /// <summary>
        /// Only the product combo has a key-up handler, which passes the combo and key event to the
        /// Auto helper.
        /// </summary>
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

    }
}
