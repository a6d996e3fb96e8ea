/*
 * Runs an item-wise profitability report for one branch and one product over a date range, shown
 * in a DevExpress grid inside a user control. The constructor loads saved layout configuration
 * (columns, colour columns, formula columns, group-by keys and values, conditions) and falls back
 * to a built-in column list when none is saved. The View button validates the filters, fetches XML
 * rows from a stored procedure, applies the configured conditions and grouping, and binds the
 * resulting records to the grid. After binding or filtering, GetFilterList copies the chosen
 * summary columns' values from the last visible record into a dictionary. The grid's
 * custom-summary handler shows those values, rounded, as totals. Print, export, email, pivot and
 * chart actions pass the grid, the summary panel and the column configuration on to
 * ConfigurationHelper.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using CommonLib;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using RalbeFen.Helpers;
using ValdaVio;
using DevExpress.Xpf.Grid;
using DevExpress.Data;
using BrivaVio;
using System.Xml.Linq;
using TalleTor.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Description : This will be useful to view the Retail Item Wise Profitability Detailed Report.
    /// </summary>
    public partial class ItemWiseProfitabilityDetailedDevExReportUC : UserControl, IReport
    {
        #region Variables and Properties
        /// <summary>
        /// Menu item this report was opened from; its id and name are passed to the configuration,
        /// print, export and email helpers.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the filter selections and summary-panel values. ClearReportData replaces it with a
        /// new instance, so code must read it through this field rather than keep its own
        /// reference.
        /// </summary>
        ItemWiseProfitabilityViewModel _viewModel;
        /// <summary>
        /// Created in the constructor; this class never reads or writes it after that.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Records currently bound to the grid. GetReportValuesWhenViewClick replaces this list,
        /// and ClearReportData empties it.
        /// </summary>
        List<DynamicItemWiseProfitabilityReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// The StandardColumns element from the saved configuration, or null when none was saved.
        /// The print helpers receive it next to the built-in defaults.
        /// </summary>
        XElement configColumnsListXEle = null;
        /// <summary>
        /// FormulaColumn element from the saved configuration. It is kept only when it has
        /// children, and it is passed to the print, export, pivot and chart helpers.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Set to a placeholder element here. ApplyingConfiguration replaces it with a "Columns"
        /// element that holds every configured column that has a ColumnColor child.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        #region "Загальнi параметри"

        /// <summary>
        /// Group-by keys and values read from the GroupByData configuration. Grouping is applied
        /// only when valuesList is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row conditions from the Conditions configuration. Filtering is applied only when the
        /// list has at least one entry.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        /// <summary>
        /// Columns the user chose in the saved layout. Pivot and chart merge them with the default
        /// column list.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Names of the summary fields returned by UpdatingSummaryFields. GetFilterList treats each
        /// name as a decimal property of DynamicItemWiseProfitabilityReportData.
        /// </summary>
        List<string> columnList;
        MSGHelper msh;
        /// <summary>
        /// Maps a summary field name to the value that dgReport_CustomSummary shows as that
        /// column's total. GetFilterList clears and rebuilds it.
        /// </summary>
        Dictionary<string, decimal> dicList;

        #endregion

        #endregion

        #region Defalut Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="fmData"></param>
        public ItemWiseProfitabilityDetailedDevExReportUC(LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            this._fmData = fmData;
            this.dch = new DataConnHelper();
            this._menuItemId = this._fmData.MenuItemId;
            this.tvh = new TrailVersionHelper();
            this.msh = new MSGHelper();
            this._viewModel = new ItemWiseProfitabilityViewModel();
            this.classList = new List<DynamicItemWiseProfitabilityReportData>();
            this.filterDict = new Dictionary<string, string>();
            this.ch = new ConfigurationHelper();
            this.gbh = new ReportConfigGroupByHelper();
            // The summary panel binds to the same summary object that later supplies the branch,
            // product and date filters to the query.
            this.spOptions.DataContext = this._viewModel._summaryData;
            this._viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            this._viewModel.ProductList = new ListHelper().GetTop50MastersFromDataBase(MstTypeId.Products, MasterType.Retail);
            this.comboBranch.ItemsSource = this._viewModel.BranchList;
            this.comboProduct.ItemsSource = this._viewModel.ProductList;
            this.keysList = new List<string>();
            this.valuesList = new List<string>();
            this.dicList = new Dictionary<string, decimal>();
            this.conditionsList = new List<ReportConfigConditionsData>();
            // Read before ApplyingConfiguration runs. Pivot and chart use it later.
            this.userRequiredColumnsList = ch.GetUserRequiredColumnsList(this._fmData);
            // Must run before Tag is assigned below, because it replaces colorsColumnXEle. Tag
            // therefore ends up holding the "Columns" element of colour columns, not the
            // placeholder created with the field.
            this.ApplyingConfiguration();
            // Reads the configuration a second time, independently of ApplyingConfiguration. This
            // copy only decides which column definitions UpdatingSummaryFields works from.
            XElement menuItemConfigDataXele = ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);
            this.Tag = colorsColumnXEle;
            if (menuItemConfigDataXele != null && menuItemConfigDataXele.HasElements)
            {
                this.columnList = this.ch.UpdatingSummaryFields(menuItemConfigDataXele, this.dynamicReport.dgReport);
            }
            else
            {
                // With no saved configuration, summary fields come from the built-in defaults, in
                // which six columns have Total, GroupSum and TotalSum set to 1.
                this.columnList = this.ch.UpdatingSummaryFields(GetColumnXElementList(), this.dynamicReport.dgReport);
            }
            // Subscribed last, so the grid's custom summaries are taken from dicList only after
            // columns and summary fields exist.
            this.dynamicReport.dgReport.CustomSummary += new CustomSummaryEventHandler(dgReport_CustomSummary);
        }

        /// <summary>
        /// Handles the grid's custom-summary event by looking up the summary item's field name in
        /// dicList. On a match, that stored value, rounded to two decimals, becomes the total. For
        /// example, a stored SalesValue of 1200.456 is shown as 1200.46. A field with no entry
        /// keeps whatever total the grid supplies.
        /// </summary>
        void dgReport_CustomSummary(object sender, CustomSummaryEventArgs e)
        {
            GridSummaryItem gsa = e.Item as GridSummaryItem;
            // Summary items that are not GridSummaryItem are left unchanged.
            if (gsa != null)
            {
                if (this.dicList != null)
                {
                    foreach (var s in this.dicList)
                    {
                        if (gsa.FieldName.Equals(s.Key))
                        {
                            e.TotalValue = Math.Round(s.Value, 2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a grid filter change. It recomputes dicList for the rows that are now visible,
        /// then asks the grid to recalculate its totals, which raises CustomSummary.
        /// </summary>
        private void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            this.GetFilterList(this.dynamicReport.dgReport, this.classList, this.columnList);
            this.dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Collects the grid's visible data rows in display order and skips group header rows. It
        /// then stores, for each summary field in updatingColumnList, that field's value taken from
        /// the last collected row. When no data rows are visible, dicList stays empty.
        /// </summary>
        public void GetFilterList(DevExpGridControl dgReport, List<DynamicItemWiseProfitabilityReportData> list, List<string> updatingColumnList)
        {
            // The list built here replaces the argument, so the caller's list is not filled.
            list = new List<DynamicItemWiseProfitabilityReportData>();
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                // Visible indexes are turned into row handles so that group rows can be told apart
                // from data rows.
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as DynamicItemWiseProfitabilityReportData);
                // Recomputes the summary panel from the rows collected so far. It is called once
                // per visible row, so the final call sees every collected row.
                this._viewModel.SummaryData(list);
            }
            // Cleared before refilling, so fields that no longer apply do not keep old totals.
            this.dicList.Clear();
            foreach (string item in updatingColumnList)
            {
                if (list.Count > 0)
                {
                    // Uses the last visible data row. The stored value is that single record's
                    // property value, not a sum over the rows.
                    var dtClasses = list[list.Count - 1];
                    PropertyInfo[] properties = dtClasses.GetType().GetProperties();
                    foreach (var pro in properties)
                    {
                        if (pro.Name.ToString() == item)
                        {
                            // The cast requires the property to be a decimal. A property of
                            // another type, or a null value, throws here.
                            decimal Val = (decimal)pro.GetValue(dtClasses, null);
                            // If updatingColumnList repeats a name, the first value found is kept.
                            if (!this.dicList.ContainsKey(item))
                                this.dicList.Add(item, Val);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Other Constructor
        /// </summary>
        public ItemWiseProfitabilityDetailedDevExReportUC() { }
        #endregion
        #region functions
        #region Other Functions
        /// <summary>
        /// Reads the saved configuration for this menu item and walks its top-level elements.
        /// StandardColumns defines the grid columns and the colour columns. FormulaColumn is kept
        /// for the helpers. GroupByData fills keysList and valuesList. Conditions fills
        /// conditionsList. Child elements with any other name are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement menuItemConfigDataXele = ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);
            // Replaces the constructor's placeholder, so each run starts with an empty set of
            // colour columns.
            colorsColumnXEle = new XElement("Columns");
            if (menuItemConfigDataXele != null && menuItemConfigDataXele.HasElements)
            {
                foreach (XElement xele in menuItemConfigDataXele.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement columnsXEle = menuItemConfigDataXele.Element("StandardColumns");
                        this.configColumnsListXEle = columnsXEle;
                        if (columnsXEle != null && columnsXEle.HasElements)
                        {
                            // Passes the whole configuration element, not only StandardColumns, to
                            // the column builder.
                            this.dynamicReport.AddDataGridColumns(menuItemConfigDataXele);
                            foreach (XElement ele in columnsXEle.Elements())
                            {
                                // Only columns that carry a ColumnColor child are collected. This
                                // collection is later handed to AssignCellStyle when View is
                                // clicked.
                                if (ele.Element("ColumnColor") != null && ele.HasElements)
                                {
                                    this.colorsColumnXEle.Add(ele);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in column
                            // list.
                            this.dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumns = menuItemConfigDataXele.Element("FormulaColumn");
                        if (formulaColumns != null && formulaColumns.HasElements)
                        {
                            this.FormulaEle = formulaColumns;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement item in xele.Elements())
                        {
                            if (item.Name.ToString().Equals("GroupByKeys"))
                            {
                                // If GroupByData has no GroupByKeys child, keysList keeps the
                                // empty list created in the constructor.
                                this.keysList = gbh.GetKeysList(item);
                            }
                            else if (item.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item);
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
                this.dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
            // Filtering is set up from the built-in column list even when a saved configuration
            // exists.
            this.gbh.FilterationProcess(this.dynamicReport, GetColumnXElementList());
        }

        /// <summary>
        /// Builds the default column definitions as XML and parses them into a new XElement on
        /// every call, so callers can change the result without affecting other callers. The list
        /// has 29 columns, RNo 0 to 28. UserName, Time and ProductHSN are marked hidden. The
        /// Product, Brand and Category columns carry a TypeId taken from the MstTypeId enum.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = " <ReportConfigurationData>" +
                       " <StandardColumns>" +
                       " <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                       " <Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                       " <Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                       " <Column RNo='3' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                       " <Column RNo='4' Binding='Account' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                       " <Column RNo='5' Binding='BProduct' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Products).ToString() + "'/>" +
                       " <Column RNo='6' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                       " <Column RNo='7' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Brand).ToString() + "'/>" +
                       " <Column RNo='8' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Category).ToString() + "'/>" +
                       " <Column RNo='9' Binding='StyleNo' ColumnName='StyleNo' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                       " <Column RNo='10' Binding='OpeningQty' ColumnName='Opening Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
                       " <Column RNo='11' Binding='OpeningUnitCost' ColumnName='Opening Unit Cost' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                       " <Column RNo='12' Binding='OpeningValue' ColumnName='Opening Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
                       " <Column RNo='13' Binding='PurchaseQty' ColumnName='Purchase Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
                       " <Column RNo='14' Binding='PurchaseUnitCost' ColumnName='Purchase Unit Cost' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                       " <Column RNo='15' Binding='PurchaseValue' ColumnName='Purchase Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
                       " <Column RNo='16' Binding='CumulativeCostQ' ColumnName='Cumulative Cost Q' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='9' IsFiltered='0'/>" +
                       " <Column RNo='17' Binding='CumulativeCostP' ColumnName='Cumulative Cost P' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='9' IsFiltered='0'/>" +
                       " <Column RNo='18' Binding='CumulativeCostC' ColumnName='Cumulative Cost C' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='9' IsFiltered='0'/>" +
                       " <Column RNo='19' Binding='SalesQty' ColumnName='Sales Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
                       " <Column RNo='20' Binding='SalesRate' ColumnName='Sales Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                       " <Column RNo='21' Binding='SalesValue' ColumnName='Sales Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
                       " <Column RNo='22' Binding='CostOfGoodsSoldUnitCost' ColumnName='Cost Of Goods Sold Unit Cost' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                       " <Column RNo='23' Binding='CostOfGoodsSoldValue' ColumnName='Cost Of Goods Sold Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                       " <Column RNo='24' Binding='ProfitabilityUnitCost' ColumnName='Profitability Unit Cost' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                       " <Column RNo='25' Binding='ProfitabilityTotalValue' ColumnName='Profitability Total Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                       " <Column RNo='26' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='9' IsFiltered='0'/>" +
                       " <Column RNo='27' Binding='BalanceUnitCost' ColumnName='Balance Unit Cost' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                       " <Column RNo='28' Binding='BalanceValue' ColumnName='Balance Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='9' IsFiltered='0'/>" +
                       " </StandardColumns>" +
                       " </ReportConfigurationData>" + " ";
            return XElement.Parse(str);
        }

        #endregion

        #region Toolbar Functions
        /// <summary>
        /// View runs in this order: apply cell colours, load data, rebuild dicList from the visible
        /// rows, then refresh the totals. Totals must follow loading so that they read the newly
        /// bound rows.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            this.ch.AssignCellStyle(this.dynamicReport.dgReport, this.colorsColumnXEle);
            GetReportValuesWhenViewClick();
            this.GetFilterList(this.dynamicReport.dgReport, this.classList, this.columnList);
            this.dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Runs the report only when both date strings are non-empty and the branch and product
        /// both have an Id greater than 0. Otherwise it shows a message for the first missing
        /// input. An empty response from the database clears the report.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            //Validations
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) &&
                !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) &&
                _viewModel._summaryData.Branch != null && _viewModel._summaryData.Branch.Id > 0 &&
                _viewModel._summaryData.Product != null && _viewModel._summaryData.Product.Id > 0)
            {
                // The product id, branch id and both yyyyMMdd dates are passed to the view model,
                // which builds the filter element for the stored procedure.
                XElement reportDataFilterXele = _viewModel.GetReportFilterXElement(_viewModel._summaryData.Product.Id, _viewModel._summaryData.Branch.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string responseStr = this.dch.GetResultFromDataBase(SPName.zen_SP_RetailItemWiseProfitabilityDetailedReports.ToString(), reportDataFilterXele, TransType.RetailItemWiseProfitabilityDetailedReportWithOpeningBalance.ToString());
                if (!string.IsNullOrEmpty(responseStr))
                {
                    XElement reportViewDataXEle = XElement.Parse(responseStr);
                    // Stores the raw result in the shared login session, where code outside this
                    // class can read it.
                    LoginUserSession.reportXElement = reportViewDataXEle;
                    List<DynamicItemWiseProfitabilityReportData> list = _viewModel.GetReportDataList(reportViewDataXEle);

                    if (this.conditionsList.Count > 0)
                    {
                        // The helper's result is cast to List<object> and then to report records.
                        // Any other return type throws here.
                        list = ((List<object>)this.gbh.GetConditionsDataList(list, conditionsList)).Cast<DynamicItemWiseProfitabilityReportData>().ToList();
                    }
                    if (this.keysList != null && this.valuesList != null && this.valuesList.Count > 0)
                    {
                        // With group-by values configured, the rows are replaced by the helper's
                        // summary XML. Each "Data" element then becomes one record.
                        reportViewDataXEle = this.gbh.GetSummaryDataList(list, keysList, valuesList);
                        List<XElement> resultXElements = reportViewDataXEle.Elements("Data").ToList();
                        // If grouping returns no Data elements, the ungrouped and
                        // condition-filtered list is kept.
                        if (resultXElements != null && resultXElements.Count > 0)
                        {
                            list = new List<DynamicItemWiseProfitabilityReportData>();
                            foreach (XElement resultXElement in resultXElements)
                            {
                                // The list being built is passed to the view model together with
                                // the element being converted.
                                DynamicItemWiseProfitabilityReportData dta = _viewModel.GetReportData(resultXElement, list);
                                list.Add(dta);
                            }
                        }

                    }

                    classList = list;
                    ////For Summary Panel
                    _viewModel.SummaryData(classList);
                    // Clearing ItemsSource before assigning it makes the grid rebind even when the
                    // same list instance is assigned again.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = this.classList;
                    if (this.classList.Count == 0)
                    {
                        // When the query returns no rows, one default record is appended to the
                        // bound list.
                        this.classList.Add(new DynamicItemWiseProfitabilityReportData());
                    }
                }
                else
                {
                    this.ClearReportData();
                }
            }
            else
            {
                // These messages check the date pickers' SelectedDate, while the validation above
                // checks the summary's date strings. Both-dates-missing is checked before each
                // single date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    this.msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (!dpFromDate.SelectedDate.HasValue)
                {
                    this.msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
                else if (!dpToDate.SelectedDate.HasValue)
                {
                    this.msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else if (this._viewModel._summaryData.Branch == null || this._viewModel._summaryData.Branch.Id == 0)
                {
                    this.msh.MessageBox(MessageType.Information, "Please Select Branch.");
                }
                else if (this._viewModel._summaryData.Product == null || this._viewModel._summaryData.Product.Id == 0)
                {
                    this.msh.MessageBox(MessageType.Information, "Please Select Product.");
                }
            }
        }

        #endregion

        #region IReport Implementation
        /// <summary>
        /// Required by IReport; this class never assigns it.
        /// </summary>
        public int ReportID
        {
            get;
            set;
        }
        /// <summary>
        /// This will return the Report Options that have been Availability in this report.
        /// </summary>
        /// <returns></returns>
        public int ReportOptions()
        {
            //View
            return (int)ReportOption.View;
        }

        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            // Opens the print designer in print mode. Three blank records are passed in for the
            // helper to work from.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            pdh.PrintDesignProcess(new DynamicItemWiseProfitabilityReportData(), new DynamicItemWiseProfitabilityReportData(), new DynamicItemWiseProfitabilityReportData(), PrintMode.Print.ToString());
        }

        #region Print, Export, Email
        public bool PrintReport()
        {
            // The built-in columns and the saved StandardColumns are both passed in, together with
            // FormulaEle and the summary panel, so the helper has the defaults and the user
            // layout.
            return ch.PrintMechanismForDevExpressReports(this._menuItemId, this, this.dynamicReport, this.GetColumnXElementList(), this.FormulaEle, this.configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport, this.GetColumnXElementList(), this.configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }
        public string ExportReport()
        {
            // Export and email both pass the view model's _summaryDataSource along with the grid.
            // If ClearReportData has just run, that is the new model's source.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource, this.GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, this.GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        #endregion

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Saves the current grid layout against the menu item. This method returns true no
            // matter what the helper does.
            cht.DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, this.GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
        }

        /// <summary>
        /// This Method will Clear The Report.
        /// </summary>
        public void ClearReport()
        {
            // DateTime.Now includes the current time of day, not only the date.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            this.ClearReportData();
        }

        /// <summary>
        /// Replaces the view model instead of resetting its fields. The panel's DataContext is set
        /// to null and then to the new summary so the bindings follow the new object. The branch
        /// and product lists are reloaded because the new model starts without them.
        /// </summary>
        private void ClearReportData()
        {
            this._viewModel = new ItemWiseProfitabilityViewModel();
            this.spOptions.DataContext = null;
            this.spOptions.DataContext = this._viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            this._viewModel.BranchList = this.ch.GetUserWiseBranchesListInCommonMstDataFormat();
            this._viewModel.ProductList = new ListHelper().GetTop50MastersFromDataBase(MstTypeId.Products, MasterType.Retail);
            this.comboBranch.ItemsSource = this._viewModel.BranchList;
            this.comboProduct.ItemsSource = this._viewModel.ProductList;
            // Cleared in place. The grid's ItemsSource was already set to null above, so the grid
            // no longer shows this list.
            this.classList.Clear();
        }
        #endregion

        #endregion
        #region Events
        #region Branch
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing in the branch box is handled by the shared helper, which is given the branch
            // list and the Common_Master type.
            this.ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, this._viewModel.BranchList, MasterType.Common_Master);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling for the branch box uses the same branch list and master type as text
            // input.
            this.ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, this._viewModel.BranchList, MasterType.Common_Master);
        }
        #endregion
        #region Product
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Product boxes use the Retail master type and the product list loaded from the
            // database.
            this.ch.ComboMastersPreviewKeyDown(MstTypeId.Products, sender as ComboBox, e, this._viewModel.ProductList, MasterType.Retail);
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            this.ch.comboCommonMstPreviewTextInput(MstTypeId.Products, sender as ComboBox, e, this._viewModel.ProductList, MasterType.Retail);
        }
        #endregion
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Elements().Elements() reaches the Column elements under StandardColumns, and these
            // are merged with the user's required columns. The built-in list is parsed twice in
            // this call.
            this.ch.PivotProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, this.GetColumnXElementList(), this.FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same inputs as pivot, plus one blank record passed to the chart helper.
            this.ch.ChartProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, this.GetColumnXElementList(), this.FormulaEle, new DynamicItemWiseProfitabilityReportData());
        }
        #endregion
    }
}
