/*
 * Shows an item-wise profitability summary for one branch and a date range in a WPF user control
 * that acts as an IReport for its host. The constructor loads the branch and product lists into
 * the option combos. It then reads the saved XML configuration, which sets the grid columns,
 * colour columns, group-by keys and values, filter conditions and a formula column. On View,
 * btnViewClick checks the dates, branch and products, then fetches rows from
 * sp_ItemwiseProfitability and computes average-cost profit and balance for each row. It then
 * filters, groups and applies the formula, in that order, before binding the rows to the grid.
 * _viewModel._summaryData is bound to the options panel and read by nearly every method, while
 * print, export, email, pivot and chart all hand off to ConfigurationHelper together with the
 * default layout from GetColumnXElementList.
 */
using CommonLib;

using DevExpress.Xpf.Grid;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;

using RalbeFen.Helpers;

using Newtonsoft.Json.Linq;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ItemWiseProfitibilitySummaryReportUC.xaml
    /// </summary>
    public partial class ItemWiseProfitibilitySummaryReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this report was opened from; it is passed to the configuration, print and
        /// pivot helpers, and its MenuItemId is cached in _menuItemId.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;

        /// <summary>
        /// Holds the branch and product lists and _summaryData, which is the DataContext of
        /// spOptions; ClearReportData replaces this whole object, so code must read it through the
        /// field and not keep an old reference.
        /// </summary>
        private ItemWiseProfitabilityViewModel _viewModel;

        /// <summary>
        /// Collects StandardColumns entries that carry a ColumnColor or RowColor child;
        /// ApplyingConfiguration resets it to an empty "Columns" element, and btnView_Click passes
        /// it to AssignRowAndCellStyle before each run.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        /// <summary>
        /// Rows currently bound to the report grid; btnViewClick replaces it with the processed
        /// list and ClearReportData empties it.
        /// </summary>
        private List<DynamicItemWiseProfitabilityReportData> classList;

        private ConfigurationHelper ch;

        /// <summary>
        /// FormulaColumn element from the saved configuration; it stays null when none is
        /// configured, which makes btnViewClick skip the formula pass.
        /// </summary>
        private XElement FormulaEle = null;
        /// <summary>
        /// Group-by keys and values come from the GroupByData configuration; grouping runs only
        /// when valuesList has at least one entry.
        /// </summary>
        private List<string> groupbyList;
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Saved StandardColumns element, kept for the print helpers; it is null when the
        /// configuration has no StandardColumns.
        /// </summary>
        private XElement configColumnsListXEle = null;

        private List<XElement> userRequiredColumnsList;

        /// <summary>
        /// Filter conditions from the Conditions configuration; it starts empty, so btnViewClick
        /// filters only when a configuration supplies some.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList = null;

        private ReportConfigGroupByHelper gbh;

        private TrailVersionHelper tvh;
        private DataConnHelper dch;

        private MSGHelper msh;

        /// <summary>
        /// Product choices shown in the check-box combo, with an "All" entry (Id 0) first;
        /// comboParty_MouseMove reassigns this field to the combo's current ItemsSource.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxProductsList;

        /// <summary>
        /// Snapshot of the checked products, taken by btnViewClick and read by
        /// GetResultsFromDataBase to build the ProductData request.
        /// </summary>
        private List<ReportSelectionCommonMstData> selProductsList;

        /// <summary>
        /// Stock-valuation flag read from company info; 0 selects the plain ledger transaction
        /// types, any other value selects the stock-valuation ones. It is reset to 0 on every View.
        /// </summary>
        private int stkValuation = 0;

        /// <summary>
        /// Order matters here: _viewModel must exist before spOptions is bound, ProductList must be
        /// loaded before GetComboCheckBoxProductsList reads it, and userRequiredColumnsList must be
        /// fetched before ApplyingConfiguration builds the columns from it.
        /// </summary>
        public ItemWiseProfitibilitySummaryReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new ItemWiseProfitabilityViewModel();
            classList = new List<DynamicItemWiseProfitabilityReportData>();
            groupbyList = new List<string>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            spOptions.DataContext = _viewModel._summaryData;
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ProductList =new ListHelper().GetTop50MastersFromDataBase(MstTypeId.Products,MasterType.Products);
            comboBranch.ItemsSource = _viewModel.BranchList;
            ComboCheckBoxProductsList = GetComboCheckBoxProductsList();
            comboProduct.ItemsSource = ComboCheckBoxProductsList;
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            this.ApplyingConfiguration();
            this.Loaded += ItemWiseProfitibilitySummaryReportUC_Loaded;
        }

        /// <summary>
        /// Leaves every field unset and does not call InitializeComponent, so none of the report
        /// methods can run on an instance built this way.
        /// </summary>
        public ItemWiseProfitibilitySummaryReportUC() { }

        void ItemWiseProfitibilitySummaryReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus setup is deferred to Loaded so that the controls in spOptions exist in the
            // visual tree when it runs.
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Builds the combo items from _viewModel.ProductList, with an "All" entry of Id 0 in
        /// front. GetResultsFromDataBase and comboParty_MouseMove both treat that Id or name as
        /// "every product". For products X and Y the result is [All, X, Y].
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxProductsList()
        {
            List<ReportSelectionCommonMstData> reportSelectionCommonMstDataList = new List<ReportSelectionCommonMstData>();
            reportSelectionCommonMstDataList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData commonMstData in _viewModel.ProductList)
            {
                ReportSelectionCommonMstData selectionCommonMstData = new ReportSelectionCommonMstData(commonMstData.Id, commonMstData.Name);
                reportSelectionCommonMstDataList.Add(selectionCommonMstData);
            }
            return reportSelectionCommonMstDataList;
        }

        /// <summary>
        /// Walks the top-level children of the saved configuration and handles StandardColumns,
        /// FormulaColumn, GroupByData and Conditions by name, ignoring other elements. Columns are
        /// added from the default layout only when the configuration is null or empty, or when
        /// StandardColumns exists but has no children.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configurationData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configurationData != null &&
                configurationData.HasElements)
            {
                foreach (XElement xele in configurationData.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Each branch adds the user's required columns to the chosen layout
                        // through GetUserRequiredColumnsWithDefaultColumns before building the
                        // grid.
                        var configColumnsXEle = configurationData.Element("StandardColumns");
                        configColumnsListXEle = configColumnsXEle;
                        if (configColumnsXEle != null && configColumnsXEle.HasElements)
                        {
                            // Adding Columns Dynamically Here From ConfiguratioDataList
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsXEle.Elements().ToList()));

                            foreach (XElement XColmn in configColumnsXEle.Elements())
                            {
                                // A column is kept for styling only if it has a ColumnColor or
                                // RowColor child; these are the entries btnView_Click later turns
                                // into row and cell styles.
                                if ((XColmn.Element("ColumnColor") != null || XColmn.Element("RowColor") != null)
                                    && XColmn.HasElements)
                                {
                                    colorsColumnXEle.Add(XColmn);
                                }
                            }
                        }
                        else
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        var FormulaXele = configurationData.Element("FormulaColumn");
                        if (FormulaXele != null && FormulaXele.HasElements)
                        {
                            FormulaEle = FormulaXele;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are handled separately, so a configuration
                        // with keys but no values leaves valuesList empty and grouping is skipped.
                        foreach (XElement ele in xele.Elements())
                        {
                            if (ele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = this.gbh.GetKeysList(ele);
                            }
                            else if (ele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = this.gbh.GetValuesList(ele);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        this.conditionsList = this.gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Returns the built-in layout as ReportConfigurationData &gt; StandardColumns &gt; Column,
        /// with 11 columns numbered RNo 0 to 10. Callers use .Elements().Elements() to reach the
        /// Column elements. Each Binding value must match a property name on
        /// DynamicItemWiseProfitabilityReportData, including ProfitabilityTotalValue, BalanceQty
        /// and BalanceValue, which ProfitCalculations fills in.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columnwise = "<ReportConfigurationData> " +
                      "<StandardColumns>" +
                                     "<Column RNo='0' Binding='BProduct' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Products).ToString() + "' />" +
                                     "<Column RNo='1' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                     "<Column RNo='2' Binding='OpeningQty' ColumnName='Opening Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' />" +
                                     "<Column RNo='3' Binding='OpeningValue' ColumnName='Opening Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                     "<Column RNo='4' Binding='PurchaseQty' ColumnName='Purchase Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' />" +
                                     "<Column RNo='5' Binding='PurchaseValue' ColumnName='Purchase Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                     "<Column RNo='6' Binding='SalesQty' ColumnName='Sales Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' />" +
                                     "<Column RNo='7' Binding='SalesValue' ColumnName='Sales Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                     "<Column RNo='8' Binding='ProfitabilityTotalValue' ColumnName='Profit Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                     "<Column RNo='9' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='9' />" +
                                     "<Column RNo='10' Binding='BalanceValue' ColumnName='Balance Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                          " </StandardColumns>" +
                      "</ReportConfigurationData>  ";

            return XElement.Parse(columnwise);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {

            // Styles are applied before the data is fetched, so the colour rules from
            // ApplyingConfiguration are already in place when the new rows are bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            this.btnViewClick();
        }

        /// <summary>
        /// Validates the options, then runs the data pipeline in a fixed order: fetch, profit
        /// calculation, condition filter, grouping, formula. The order means conditions and groups
        /// can use the computed profit and balance fields, and formulas run on the grouped rows.
        /// </summary>
        private void btnViewClick()
        {
            stkValuation = 0;
            if (!string.IsNullOrEmpty(this._viewModel._summaryData.FromDateAsyyyyMMdd) &&
                !string.IsNullOrEmpty(this._viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Only checked items count; if "All" is among them, GetResultsFromDataBase ignores
                // any other checked product.
                this.selProductsList = ComboCheckBoxProductsList.Where(x => x.Selected).ToList();
                if (this._viewModel._summaryData.Branch != null && this._viewModel._summaryData.Branch.Id > 0 && this.selProductsList != null && this.selProductsList.Count > 0)
                {
                    var dataListss = GetResultsFromDataBase();
                    if (dataListss != null && dataListss.Count() > 0)
                    {
                         // ToList forces the lazy Select to run, and the lambda changes each row
                         // in place; without it, ProfitCalculations would never execute. The
                         // resulting list itself is discarded.
                         dataListss.Select(x =>
                              {
                                  this.ProfitCalculations(x);                                 
                                  return x;
                              }).ToList();

                        if (this.conditionsList.Count > 0)
                        {
                            // The helpers return the base type, so the rows are cast back to the
                            // report row type so that later steps and the grid get the same list
                            // type.
                            dataListss = this.gbh.GetConditionsDataList(dataListss, this.conditionsList).Cast<DynamicItemWiseProfitabilityReportData>().ToList();
                        }

                        if (this.keysList != null && this.valuesList != null && this.valuesList.Count() > 0)
                        {
                            dataListss = this.gbh.GroupingTheGivenListByUsingKeysAndValues(dataListss, this.keysList, this.valuesList, new DynamicItemWiseProfitabilityReportData()).Cast<DynamicItemWiseProfitabilityReportData>().ToList();
                        }
                        if (this.FormulaEle != null)
                        {
                             dataListss.Select(x =>
                              {
                                  ch.GetFormulaXeleData(x, this.FormulaEle);
                                  return x;
                              }).ToList();
                            
                        }
                        this.classList = dataListss;
                        // Clearing ItemsSource first makes the grid drop the previous rows before
                        // the new list is bound.
                        this.dynamicReport.dgReport.ItemsSource = null;
                       
                        this.dynamicReport.dgReport.ItemsSource = this.classList;
                        // Filtering can remove every row even though the database returned some;
                        // in that case the grid is left with no source.
                        if (this.classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                    {
                        this.ClearReportData();
                    }
                }
                else if (selProductsList.Count == 0)
                {
                    msh.MessageBox(MessageType.Critical, "Please Select Product.");
                }
                else
                {
                    msh.MessageBox(MessageType.Critical, "Please Select Branch.");
                }
            }
            else
            {
                // Reached when either date string is empty. The picker state decides the message:
                // if only the From date is set, the To date is asked for, and the other way round.
                if (!this.dpFromDate.SelectedDate.HasValue && !this.dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Critical, "Please Select From Date and To Date.");
                }
                else if (this.dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Critical, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Critical, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Builds the request XML and calls sp_ItemwiseProfitability with one of four transaction
        /// types, chosen by two flags. With "All" checked, no ProductData is sent and the type is
        /// ProductLedger, or ProductLedgerStkValuation when stkValuation is non-zero. Otherwise one
        /// ProductData element goes in for each checked product, and the type is ProductWiseLedger
        /// or ProductwiseStkValue.
        /// </summary>
        private List<DynamicItemWiseProfitabilityReportData> GetResultsFromDataBase()
        {
            List<DynamicItemWiseProfitabilityReportData> listData = new List<DynamicItemWiseProfitabilityReportData>();
            var companyInfoDataXele = GetCompanyInfoDataXEle();
            
            // Takes StkValuation from the first child of the company info that has the attribute;
            // if none has it, stkValuation keeps the 0 set by btnViewClick.
            foreach (XElement xelenf in companyInfoDataXele.Elements())
            {
                if (xelenf.Attribute("StkValuation") != null)
                {
                    this.stkValuation = Convert.ToInt32((xelenf.Attribute("StkValuation").Value));
                    break;
                }
            }
            // Request shape: ReportData > Options(FromDate, ToDate) and BranchData(BranchId), plus
            // ProductData(ProductId) elements when specific products are chosen. Dates are passed
            // in the yyyyMMdd string form from the summary data.
            XElement Xele = new XElement("ReportData",
                                       new XElement("Options", new XAttribute("FromDate",
                                            this._viewModel._summaryData.FromDateAsyyyyMMdd),
                                            new XAttribute("ToDate", this._viewModel._summaryData.ToDateAsyyyyMMdd)));

            Xele.Add(new XElement("BranchData",
                                 new XAttribute("BranchId", this._viewModel._summaryData.Branch.Id)));

            if (selProductsList.Where(x => x.Id.Equals(0)).ToList().Count > 0)
            {
               if(stkValuation==0) listData = this.dch.GetReportDataList(SPName.sp_ItemwiseProfitability.ToString(), Xele, TransType.ProductLedger.ToString(), new DynamicItemWiseProfitabilityReportData()).Cast<DynamicItemWiseProfitabilityReportData>().ToList();
               else listData = this.dch.GetReportDataList(SPName.sp_ItemwiseProfitability.ToString(), Xele, TransType.ProductLedgerStkValuation.ToString(), new DynamicItemWiseProfitabilityReportData()).Cast<DynamicItemWiseProfitabilityReportData>().ToList();
            }
            else
            {
                foreach (var item in selProductsList)
                {
                    Xele.Add(new XElement("ProductData",
                                                   new XAttribute("ProductId", item.Id)));
                }
                if (stkValuation == 0) listData = this.dch.GetReportDataList(SPName.sp_ItemwiseProfitability.ToString(), Xele, TransType.ProductWiseLedger.ToString(), new DynamicItemWiseProfitabilityReportData()).Cast<DynamicItemWiseProfitabilityReportData>().ToList();
                else listData = this.dch.GetReportDataList(SPName.sp_ItemwiseProfitability.ToString(), Xele, TransType.ProductwiseStkValue.ToString(), new DynamicItemWiseProfitabilityReportData()).Cast<DynamicItemWiseProfitabilityReportData>().ToList();
            }
            return listData;
        }

        /// <summary>
        /// Asks sp_CompanyInfo for company settings. An empty result gives back the empty
        /// CompanyInfo element, so the caller's loop finds no children and the default valuation is
        /// used.
        /// </summary>
        private XElement GetCompanyInfoDataXEle()
        {
            XElement infoXele = new XElement("CompanyInfo");
            string result = this.dch.GetResultFromDataBase(SPName.sp_CompanyInfo.ToString(), infoXele, TransType.POS.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                return XElement.Parse(result);
            }
            else
                return infoXele;
        }

        /// <summary>
        /// Uses weighted average cost over opening stock plus purchases. For example, opening 10
        /// units worth 100 and purchases of 20 worth 260 give a unit cost of 360 / 30 = 12. Selling
        /// 15 units for 240 then gives a profit of 240 - 15 × 12 = 60, a balance quantity of 15 and
        /// a balance value of 180. If neither opening nor purchase quantity is positive, the cost
        /// stays 0, so profit equals the sales value and the balance value is 0.
        /// </summary>
        private void ProfitCalculations(DynamicItemWiseProfitabilityReportData data)
        {
            
            decimal perUnitCost = 0;
            if (data.OpeningQty > 0 || data.PurchaseQty > 0)
                perUnitCost = (data.OpeningValue + data.PurchaseValue) / (data.OpeningQty + data.PurchaseQty);
            data.ProfitabilityTotalValue = data.SalesValue - (data.SalesQty * perUnitCost);
            
            data.BalanceQty = data.OpeningQty + data.PurchaseQty - data.SalesQty;
            data.BalanceValue = data.BalanceQty * perUnitCost;
        }

        /// <summary>
        /// Saves the current grid layout against the default column list. It returns true whatever
        /// the helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public int ReportOptions()
        {
            return 1;
        }

        public int ReportID
        {
            get;
            set;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The design process gets fresh, empty row objects, which it uses as type templates
            // for the listing layout rather than as data.
            NewPrintDesignHelper lbh = new NewPrintDesignHelper(this._menuItemId, PrintMode.ListingReport.ToString());
            lbh.PrintDesignProcess(new DynamicItemWiseProfitabilityReportData(), new DynamicItemWiseProfitabilityReportData(), new DynamicItemWiseProfitabilityReportData(), PrintMode.ListingReport.ToString());
        }

        public bool PrintReport()
        {
            // Printing gets both the default layout and the saved configColumnsListXEle, along
            // with the formula and the current options, so headers and summaries match what is on
            // screen.
            return ch.PrintMechanismForDevExpressReports(this._menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }

        public void RefreshReport()
        {

        }


        /// <summary>
        /// Exports the grid's current rows, with a header built from the summary data and options
        /// panel and titled with the menu item name.
        /// </summary>
        public string ExportReport()
        {
            return this.ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return this.ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        public void ClearReport()
        {
            ClearReportData();
        }

        /// <summary>
        /// Resets the report to its initial state. It builds a new view model and rebinds spOptions
        /// to it, reloads the product and branch lists from the database, rebuilds the "All"-first
        /// product items and empties the grid and classList. Any product checks made earlier are
        /// lost, because the combo gets new item objects.
        /// </summary>
        private void ClearReportData()
        {
            this._viewModel = new ItemWiseProfitabilityViewModel();
            spOptions.DataContext = this._viewModel._summaryData;
            // The combo's ItemsSource is set to null before the new lists are assigned, so the
            // combo picks up the replaced collections.
            comboProduct.SelectedValue = new PartyMstData();
            this.dynamicReport.dgReport.ItemsSource = null;
            comboProduct.Text = string.Empty;
            comboProduct.ItemsSource = null;
            _viewModel.ProductList = new ListHelper().GetTop50MastersFromDataBase(MstTypeId.Products, MasterType.Products);
            ComboCheckBoxProductsList=GetComboCheckBoxProductsList();
            comboProduct.ItemsSource = ComboCheckBoxProductsList;
            comboBranch.Text = string.Empty;
            comboBranch.ItemsSource = null;
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            comboBranch.ItemsSource = _viewModel.BranchList;
            classList.Clear();
        }
         /// <summary>
         /// Used when filtering leaves no rows; it only detaches the grid source and adds no row.
         /// </summary>
         private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both get the default layout merged with the user's required columns,
            // not the saved StandardColumns configuration.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicItemWiseProfitabilityReportData());
        }

        /// <summary>
        /// Refreshes the selected-products label whenever the mouse moves over the product combo,
        /// reading the checks straight from the combo's items. When "All" is checked the label
        /// shows "All". Otherwise each name is put in front of the earlier ones, so checking A, B
        /// and C in list order shows "C,B,A". With nothing checked, or a sender of another type,
        /// the label is cleared.
        /// </summary>
        private void comboParty_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                
                var customComboBox = sender as CustomComboWithCheckBox;
                if (customComboBox != null)
                {
                    // Reassigns the shared field to the combo's live list, so btnViewClick later
                    // reads the same item objects whose Selected flags the user changed.
                    ComboCheckBoxProductsList = customComboBox.ItemsSource as List<ReportSelectionCommonMstData>;
                    if (ComboCheckBoxProductsList != null && ComboCheckBoxProductsList.Count() > 0)
                    {

                        var data = ComboCheckBoxProductsList.Where(x => x.Selected.Equals(true)).Select(y =>  y.Name).ToList();

                        if (data != null && data.Count() > 0)
                        {
                            this._viewModel._summaryData.Product.Name = string.Empty;
                            if (data.Contains("All"))
                            {
                                this._viewModel._summaryData.Product.Name = "All";
                            }
                            else
                            {
                                foreach (var item in data)
                                {
                                    if (!string.IsNullOrEmpty(this._viewModel._summaryData.Product.Name))
                                        this._viewModel._summaryData.Product.Name = item + "," + this._viewModel._summaryData.Product.Name;
                                    else
                                        this._viewModel._summaryData.Product.Name = item;
                                }
                            }
                            lblProdutName.Text = this._viewModel._summaryData.Product.Name;
                        }
                        else
                        {
                            this._viewModel._summaryData.Product.Name = string.Empty;
                            lblProdutName.Text = this._viewModel._summaryData.Product.Name;
                        }
                    }
                    else
                    {
                        this._viewModel._summaryData.Product.Name = string.Empty;
                        lblProdutName.Text = this._viewModel._summaryData.Product.Name;
                    }
                }
                else
                {
                    this._viewModel._summaryData.Product.Name = string.Empty;
                    lblProdutName.Text = this._viewModel._summaryData.Product.Name;
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user as an error message instead of being allowed
                // to propagate from the mouse handler.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

       
    }
}
