/*
 * A WPF report control that lists the stored price history of one product over a date range. The
 * constructor reads the saved report configuration once, and builds the grid columns, colour
 * rules, grouping keys and values, filter conditions and formula columns from it. When View is
 * clicked, product records are read from an XML file and kept if they match the chosen product and
 * dates. The saved conditions, grouping and formulas are then applied in that order, and the
 * result is bound to the grid and summarised. The IReport members hand the same grid, column list,
 * formula element and summary data to shared helpers for printing, export, e-mail, pivot and
 * chart.
 */
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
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
    /// Interaction logic for ProductsMasterHistoryReportUC.xaml
    /// </summary>
    public partial class ProductsMasterHistoryReportUC : UserControl, TalleTor.Rules.IReport
    {
        #region Variables..
        /// <summary>
        /// Menu item data from the caller; it supplies the menu item id, the report name and the
        /// key used to load the saved configuration.
        /// </summary>
        private TalleTor.Constants.LandevelMenuItemData _fmData;
        private int _menuItemId;
        private ProductsMasterHistoryViewModel _viewModel;

        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows now shown in the grid. View replaces the list, and a product change or ClearReport
        /// empties it.
        /// </summary>
        private List<ProductsMasterHistoryData> classList;
        GarlaRex.Helpers.ConfigurationHelper ch;

        public int ReportID { get; set; }

        #region DevExpress Configuration Variables ..

        /// <summary>
        /// Stays null until the configuration holds a FormulaColumn element with children; after
        /// that every View runs the formulas on each row.
        /// </summary>
        System.Xml.Linq.XElement FormulaEle;

        // Group By Variables ..
        private List<string> keysList;
        /// <summary>
        /// Grouping only runs when this list has at least one entry, even if keysList is empty.
        /// </summary>
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;

        // Applying Config Variables
        private System.Xml.Linq.XElement configColumnsListXEle;

        // Report Config GroupBy Helper..
        ReportConfigGroupByHelper gbh;

        // Applying Config Colors 
        System.Xml.Linq.XElement colorsColumnXEle = new System.Xml.Linq.XElement("ColumnsData");
        #endregion
        PrivoLia.TrailVersionHelper tvh;

        /// <summary>
        /// Loaded in the constructor before ApplyingConfiguration, because every column build
        /// merges these user-required columns with the standard ones.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        TalleTor.Helpers.DataConnHelper dch;

        GarlaRex.MSGHelper msh;

        #endregion
        #region ProductsMasterHistoryReportUC
        public ProductsMasterHistoryReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new TalleTor.Helpers.DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new ProductsMasterHistoryViewModel();
            classList = new List<ProductsMasterHistoryData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(GarlaRex.MSGHelper);
            // Must stay before ApplyingConfiguration, which reads this list when it adds the grid
            // columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // ViewClick reads the product and both dates from this summary object, so the options
            // panel must be bound to the current view model's instance.
            spOptions.DataContext = _viewModel._summaryData;

            comboProduct.ItemsSource = _viewModel.ProductsListOnlyInventory;
            comboProduct.SelectionChanged += comboProduct_SelectionChanged;

            this.Loaded += ProductsMasterHistoryReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // The colour element stored here is the one ApplyingConfiguration just rebuilt, not
            // the field's initial value.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Changing product drops the previous product's rows and recomputes the grid totals, so
        /// stale figures are not left on screen.
        /// </summary>
        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<ProductsMasterHistoryData>();
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// This constructor does not call InitializeComponent or create the helpers and lists, so
        /// the members that use them depend on the other constructor.
        /// </summary>
        public ProductsMasterHistoryReportUC()
        {
        }

        #endregion

        private void ProductsMasterHistoryReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(this.spOptions);
        }

        public System.Xml.Linq.XElement GetColumnXElementList()
        {
            // Built-in column set with seven Column elements. Only MRP, PRate and SalesRate have
            // Total, GroupSum and TotalSum set to 1, and Date is the only one with PivotType 0
            // instead of 2.
            string columnXml = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='1' Binding='ProductId' ColumnName='ProductId' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='2' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='3' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='MRP' ColumnName='MRP' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='5' Binding='PRate' ColumnName='PRate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='6' Binding='SalesRate' ColumnName='Sales Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(columnXml);
        }

        private void ApplyingConfiguration()
        {
            // Each top-level child of the saved configuration is handled by its name; names it
            // does not recognise are ignored.
            System.Xml.Linq.XElement xeleResult = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (xeleResult != null && xeleResult.HasElements)
            {
                foreach (var element in xeleResult.Elements())
                {
                    if (element.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standColsEle = xeleResult.Element("StandardColumns");
                        configColumnsListXEle = standColsEle;
                        if (standColsEle != null && standColsEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standColsEle.Elements().ToList()));
                            foreach (var item in standColsEle.Elements())
                            {
                                // Only standard columns that carry a ColumnColor or RowColor child
                                // are kept; btnView_Click passes them to the row and cell styling.
                                if ((item.Element("ColumnColor") != null || item.Element("RowColor") != null) && item.HasElements)
                                    colorsColumnXEle.Add(item);
                            }
                        }
                        else
                        {
                            // The configured StandardColumns element is empty, so the built-in
                            // list is used. Elements().Elements() steps from the root through
                            // StandardColumns to its seven Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements()).ToList()));
                        }
                    }
                    else if (element.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement xExp = xeleResult.Element("FormulaColumn");
                        if (xExp != null && xExp.HasElements)
                        {
                            FormulaEle = xExp;
                        }
                    }
                    else if (element.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var groupByKeysOrValues in element.Elements())
                        {
                            if (groupByKeysOrValues.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByKeysOrValues);
                            }
                            else if (groupByKeysOrValues.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByKeysOrValues);
                            }
                        }
                    }
                    else if (element.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(element);
                    }
                }
            }
            else
            {
                // No saved configuration, so the grid gets the built-in columns merged with the
                // user-required ones, and grouping, conditions and formulas stay empty.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements()).ToList()));
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are applied before the data is loaded, so the colour rules are in place when
            // ViewClick binds the rows.
            ch.AssignRowAndCellStyle(this.dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            ViewClick();
        }

        public List<ProductsMasterHistoryData> GetProductsHistoryDataList()
        {
            List<ProductsMasterHistoryData> csList = new List<ProductsMasterHistoryData>();
            // Reads every product record from a relative path and filters them here in memory.
            XElement xeleList = new TrailVersionHelper().GetXElementDataByGivenTableNameInBaseDirectory("Products\\ProductsData.xml");

            // Builds the filter element from the chosen product id and the two dates in yyyyMMdd
            // form, then reads it back through its FromDate, ToDate and ProductId attributes.
            XElement dateWiseReportCriteria = _viewModel.GetReportFilterXElement(_viewModel._summaryData.Product.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

            if (xeleList != null && dateWiseReportCriteria != null)
            {
                foreach (var item in xeleList.Elements())
                {
                    // Dates are parsed with Convert.ToDateTime, which uses the current culture.
                    DateTime selectedFromDateAsDate = Convert.ToDateTime(dateWiseReportCriteria.Attribute("FromDate").Value);
                    DateTime selectedToDateAsDate = Convert.ToDateTime(dateWiseReportCriteria.Attribute("ToDate").Value);
                    DateTime userCreatedDate = Convert.ToDateTime(item.Attribute("CreatedDate").Value);
                    // Product ids are compared as exact strings. The date range includes both
                    // ends, so a record whose CreatedDate equals the To date is kept.
                    if (dateWiseReportCriteria.Attribute("ProductId").Value == item.Attribute("ProductId").Value && selectedFromDateAsDate <= userCreatedDate && selectedToDateAsDate >= userCreatedDate)
                    {
                        ProductsMasterHistoryData pmh = new ProductsMasterHistoryData();
                        // Each attribute is optional, and a missing one leaves that property at
                        // its default. The three rates are parsed with Convert.ToDecimal, which
                        // also uses the current culture.
                        if (item.Attribute("UserName") != null) pmh.UserName = item.Attribute("UserName").Value;
                        if (item.Attribute("ProductId") != null) pmh.ProductId = item.Attribute("ProductId").Value;
                        if (item.Attribute("CreatedDate") != null) pmh.Date = item.Attribute("CreatedDate").Value;
                        if (item.Attribute("CreatedTime") != null) pmh.Time = item.Attribute("CreatedTime").Value;
                        if (item.Attribute("MRP") != null) pmh.MRP = Convert.ToDecimal(item.Attribute("MRP").Value);
                        if (item.Attribute("SalesRate") != null) pmh.SalesRate = Convert.ToDecimal(item.Attribute("SalesRate").Value);
                        if (item.Attribute("PRate") != null) pmh.PRate = Convert.ToDecimal(item.Attribute("PRate").Value);

                        csList.Add(pmh);
                    }
                }
            }
            return csList;
        }

        private void ViewClick()
        {
            // Both date strings must be non-empty before any data is read; otherwise the date
            // pickers decide which message to show.
            if (!(string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd)) && !(string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd)))
            {
                // A product counts as chosen only when it is non-null and its Id is above zero.
                if (_viewModel._summaryData.Product != null && _viewModel._summaryData.Product.Id > 0)
                {
                    List<ProductsMasterHistoryData> historyList = GetProductsHistoryDataList();
                    // Saved conditions filter the rows first, so grouping and formulas only see
                    // the rows that pass them.
                    if (conditionsList.Count > 0)
                    {
                        historyList = (gbh.GetConditionsDataList(historyList, conditionsList)).Cast<ProductsMasterHistoryData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                        historyList = (gbh.GroupingTheGivenListByUsingKeysAndValues(historyList, keysList, valuesList, new ProductsMasterHistoryData()).Cast<ProductsMasterHistoryData>()).ToList();

                    if (FormulaEle != null)
                    {
                        // The lambda changes each row in place and returns it unchanged; ToList is
                        // what forces it to run, because Select alone is deferred.
                        historyList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = historyList;
                    // The previous source is cleared before the new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // The summary is built from the built-in column list, not from the configured
                    // columns.
                    _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);

                    // An empty result leaves the grid with no items source rather than an empty
                    // list.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }

                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select Product.");
                    return;
                }
            }
            else
            {
                // Neither picker has a date, or only one does; the branches below name whichever
                // date is missing.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                    return;
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select To Date.");
                    return;
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date.");
                    return;
                }

            }

        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #region Party Mst Combo

        /// <summary>
        /// Passes the ProductMaster and Auto master type ids, with the inventory product list, to
        /// the shared combo helper that handles typed text.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            List<int> newPlusAuto = new List<int>();
            newPlusAuto.Add(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProductMaster));
            newPlusAuto.Add(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Auto));
            ch.PartyComboBoxPreviewTextInputNewForAuto(newPlusAuto, sender as ComboBox, e, (IEnumerable<object>)_viewModel.ProductsListOnlyInventory, TalleTor.LandevelEnums.MasterType.Product);
        }

        /// <summary>
        /// Uses the same two master type ids as the text-input handler, and passes 0 as the last
        /// argument.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            List<int> newPlusAuto = new List<int>();
            newPlusAuto.Add(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProductMaster));
            newPlusAuto.Add(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Auto));
            ch.ComboMastersPreviewKeyDownForAuto(newPlusAuto, sender as ComboBox, e, (IEnumerable<object>)_viewModel.ProductsListOnlyInventory, TalleTor.LandevelEnums.MasterType.Product, 0);
        }

        private void comboProduct_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        #endregion
        #region IReport

        /// <summary>
        /// Returns the constant 1 for every instance of this report.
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
            // Opens the print designer in A4 mode for this menu item, passing three blank data
            // objects.
            GarlaRex.Helpers.NewPrintDesignHelper npd = new GarlaRex.Helpers.NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.A4Print.ToString());
            npd.PrintDesignProcess(new ProductsMasterHistoryData(), new ProductsMasterHistoryData(), new ProductsMasterHistoryData(), ValdaVio.PrintMode.A4Print.ToString());

        }

        public bool PrintReport()
        {
            // Printing uses the built-in column list together with the configured StandardColumns
            // element, which may be null.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export and e-mail both pass the view model's summary data source with the built-in
            // columns and the formula element.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(System.Xml.Linq.XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            var chForTrans = new RalbeFen.Helpers.ConfigHelperForTrans();
            // Saves the grid's current layout against this menu item, using the built-in column
            // list.
            chForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model resets the product and dates, and the options panel is rebound to
            // its summary object.
            _viewModel = new ProductsMasterHistoryViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            comboProduct.SelectedValue = new PartyMstData();
            dynamicReport.dgReport.ItemsSource = null;
            // Empties the list in place, after the grid has already been detached from it.
            classList.Clear();
        }

        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both work from the built-in columns merged with the user-required
            // ones, and read the rows already in the grid.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements()).ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements()).ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductsMasterHistoryData());
        }
    }
}
