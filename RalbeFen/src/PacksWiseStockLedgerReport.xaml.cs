/*
 * A WPF report control that shows a packs-wise stock ledger for one product over a date range and
 * a set of branches. On construction it reads the saved report configuration to build grid
 * columns, formula, grouping and condition settings, and falls back to the built-in column list
 * from GetColumnXElementList when no configuration is found. The View button checks the dates,
 * branches and product, builds an XML filter, fetches rows through a stored procedure, then
 * filters, groups, applies formulas and computes running balances before binding them to the grid.
 * The print, export, email, pivot and chart actions all hand the same grid, column list, formula
 * element and summary data to ConfigurationHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents.Serialization;
using System.Windows.Markup;
using RalbeFen.Helpers;
using PrivoLia;
using TalleTor.Rules;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System.Data;
using System.Xml.Linq;
using System.Collections;
using ValdaVio;
using GarlaRex.Helpers;
using GarlaRex;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class PacksWiseStockLedgerReport : UserControl, IReport
    {
        //Placed these declarations forcefully. in fact it should be declared in root controller.
        #region Declartions

        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// View model that owns the product and branch lists and the summary options bound to
        /// spOptions; ClearReportData replaces it with a new instance, so code must always read it
        /// through this field rather than keep a reference.
        /// </summary>
        ProductionFENTAZAPacksWiseStockLedgerViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Set from the last grid row's display text after a view, and reset to zero when the
        /// product changes.
        /// </summary>
        decimal balance = 0;
        /// <summary>
        /// Name of the grid column whose last-row text is read into balance; the read is skipped
        /// while it is empty.
        /// </summary>
        string column = string.Empty;
        /// <summary>
        /// Rows currently bound to the grid after conditions, grouping, formulas and balance
        /// updates have been applied.
        /// </summary>
        List<ProductionFENTAZAPacksWiseStockLedgerReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// FormulaColumn element from the saved configuration; stays null when the configuration
        /// has none or it has no children, and then the formula step in btnViewClick is skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the GroupByData configuration; grouping runs only when
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row filter conditions from the Conditions configuration; an empty list means no
        /// filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element from the saved configuration, kept for printing; remains null
        /// when no configuration exists.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the current user may see for this menu item, merged with the default columns
        /// every time columns are added to the grid or passed to pivot and chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;

        #endregion

        #region Constructors

        /// <summary>
        /// Helpers and userRequiredColumnsList are created before ApplyingConfiguration runs,
        /// because that method uses ch, gbh and userRequiredColumnsList to build the grid columns.
        /// </summary>
        public PacksWiseStockLedgerReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            _viewModel = new ProductionFENTAZAPacksWiseStockLedgerViewModel();
            classList = new List<ProductionFENTAZAPacksWiseStockLedgerReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            //Applying Column Configuration
            ApplyingConfiguration();

            //Databinding the options
            spOptions.DataContext = _viewModel._summaryData;

            //To bind the entire Product list into the grid
            comboProduct.ItemsSource = _viewModel.ProductsListOnlyInventory;
            // The branch list is loaded first and the checkbox list is then derived from it;
            // comboBranch binds to the derived list, whose ticked items btnViewClick reads.
            this._viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            this._viewModel.ComboCheckBoxBranchList = this._viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            this.Loaded += new RoutedEventHandler(PacksWiseStockLedgerReport_Loaded);
            comboProduct.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(comboProduct_SelectionChanged);
            // The menu item data is stored on the report control's Tag for use by the shared
            // report control.
            dynamicReport.Tag = _fmData;
        }

        #endregion

        #region Events

        /// <summary>
        /// Changing the product clears the grid, the rows, the summary totals and the balance, so
        /// figures from the previous product are not shown beside the new selection.
        /// </summary>
        void comboProduct_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<ProductionFENTAZAPacksWiseStockLedgerReportData>();
            // Passing an empty list with the current formula element resets the summary values
            // shown in spOptions.
            _viewModel.UpdateSummaryData(classList, FormulaEle);
            balance = 0;
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        void PacksWiseStockLedgerReport_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        #region IReport Members

        /// <summary>
        /// Parameterless constructor that skips InitializeComponent and all field setup, so none of
        /// the helpers or lists are created through this path.
        /// </summary>
        public PacksWiseStockLedgerReport()
        {

        }

        /// <summary>
        /// Walks each child of the saved configuration and keeps the parts it recognises; grid
        /// columns are added only when a StandardColumns child is present, or when the
        /// configuration is null or has no children.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var configDataList = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configDataList != null && configDataList.HasElements)
            {
                foreach (var item in configDataList.Elements())
                {
                    // An empty StandardColumns element still adds columns, using the built-in list
                    // from GetColumnXElementList instead.
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        var columnsList = configDataList.Element("StandardColumns");
                        configColumnsListXEle = columnsList;
                        if (columnsList != null && columnsList.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsList.Elements().ToList()));
                        }
                        else
                        {
                            // GetColumnXElementList returns the ReportConfigurationData root, so
                            // Elements().Elements() steps through StandardColumns down to the
                            // individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var eles = configDataList.Element("FormulaColumn");
                        if (eles != null && eles.HasElements)
                        {
                            FormulaEle = eles;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values are read independently, so a configuration with values
                        // but no keys leaves keysList as the empty list set in the constructor.
                        foreach (var ele in item.Elements())
                        {
                            if (ele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(ele);
                            }
                            else if (ele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(ele);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        public int ReportID { get; set; }

        /// <summary>
        /// Specifies the Report type(0-statistical reports,1-fromtodategrid reports,2-others)
        /// </summary>
        /// <returns></returns>
        public int ReportOptions()
        {
            // Returns 1, which places this report among the from-date to-date grid reports
            // described above.
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Print design is opened with three empty row objects, so the designer gets the row
            // shape without any report data.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.OnlyXtraReport.ToString());
            pdh.PrintDesignProcess(new ProductionFENTAZAPacksWiseStockLedgerReportData(), new ProductionFENTAZAPacksWiseStockLedgerReportData(), new ProductionFENTAZAPacksWiseStockLedgerReportData(), PrintMode.OnlyXtraReport.ToString());
        }

        public bool PrintReport()
        {
           // Printing uses the built-in column list, the saved StandardColumns element and the
           // current summary options together with the grid.
           return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export and email both pass the grid, summary data source, built-in columns and
            // formula element, with the menu item name as the report title.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Used to send this report as mail.
        /// </summary>
        /// <returns></returns>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);    
        }

        public bool SaveConfigSettings()
        {
            var configHelperForTrans = new ConfigHelperForTrans();
            // Saves the current grid layout as this user's report configuration; the method
            // reports success without checking the helper's outcome.
            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets both date pickers to the current date and time, then clears the data and branch
        /// selection.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Creates a fresh view model and rebinds spOptions to it, clears the product selection and
        /// grid, and reloads the branch list so every branch tick is cleared.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ProductionFENTAZAPacksWiseStockLedgerViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            comboProduct.SelectedValue = new PartyMstData();
            dynamicReport.dgReport.ItemsSource = null;
            comboBranch.Text = string.Empty;
            comboBranch.ItemsSource = null;
            this._viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            this._viewModel.ComboCheckBoxBranchList = this._viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            // classList is emptied in place rather than replaced.
            classList.Clear();
        }

        /// <summary>
        /// Only unbinds the grid's rows; totals and stored data are left as they are.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;

        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);            
        }

        #endregion
        #endregion

        #region Utilities

        /// <summary>
        /// Builds the default column definitions from a string and parses it on each call, so every
        /// caller gets a new element tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // The 26 columns, RNo 0 to 25, carry display and summary flags; the quantity and value
            // columns have Total set to 1, and Balance NOP is totalled but not summed per group.
            // TypeId values are filled in from the MstTypeId enum as integers when the string is
            // built.
            string colXElementLis = @"<ReportConfigurationData> <StandardColumns><Column RNo=""0"" Binding=""Date"" ColumnName=""Date"" Caption="""" DataType=""Date"" Width=""100"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""0"" />
<Column RNo=""1"" Binding=""VS"" ColumnName=""VS"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""2"" Binding=""VN"" ColumnName=""VN"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""3"" Binding=""VoucherNo"" ColumnName=""Voucher No"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""4"" Binding=""Time"" ColumnName=""Time"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/>
<Column RNo=""5"" Binding=""VoucherType"" ColumnName=""Voucher Type"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(MstTypeId.VoucherType).ToString() + @""" />
<Column RNo=""6"" Binding=""RefBillNo"" ColumnName=""Ref Bill No"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""7"" Binding=""Branch"" ColumnName=""Branch"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""0"" TypeId =""" + Convert.ToInt32(MstTypeId.Branches).ToString() + @""" />
<Column RNo=""8"" Binding=""Location"" ColumnName=""Location"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""9"" Binding=""StorageBin"" ColumnName=""Storage Bin"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + @"""/>
<Column RNo=""10"" Binding=""Party"" ColumnName=""Party"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""1"" />
<Column RNo=""11"" Binding=""ProductGroup"" ColumnName=""Product Group"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""12"" Binding=""ProductCode"" ColumnName=""Code"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""13"" Binding=""ProductDescription"" ColumnName=""Description"" Caption="""" DataType=""Text"" Width=""120"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""14"" Binding=""BaseUnit"" ColumnName=""Base Unit"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""15"" Binding=""Brand"" ColumnName=""Brand"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""16"" Binding=""Category"" ColumnName=""Category"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""17"" Binding=""SubCategory"" ColumnName=""SubCategory"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""18"" Binding=""Color"" ColumnName=""Color"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""19"" Binding=""SizeSet"" ColumnName=""Size Set"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""20"" Binding=""Pattern"" ColumnName=""Pattern"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""21"" Binding=""ReceivedNoofPacks"" ColumnName=""Received NOP"" Caption="""" DataType=""Qty"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""3"" />
<Column RNo=""22"" Binding=""ReceivedValue"" ColumnName=""Received Value"" Caption="""" DataType=""Amount"" Width=""120"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2"" />
<Column RNo=""23"" Binding=""IssuedNoofPacks"" ColumnName=""Issued NOP"" Caption="""" DataType=""Qty"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""3"" />
<Column RNo=""24"" Binding=""IssuedValue"" ColumnName=""Issued Value"" Caption="""" DataType=""Amount"" Width=""120"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""  />
<Column RNo=""25"" Binding=""BalanceNoofPacks"" ColumnName=""Balance NOP"" Caption="""" DataType=""Qty"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""9"" />
</StandardColumns></ReportConfigurationData> ";
            // Parse would throw if the string stopped being well-formed XML, for example after an
            // unbalanced quote in an edited attribute.
            return XElement.Parse(colXElementLis);
        }
        #endregion

        #region For Pivot and Chart

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both receive the user-filtered column list together with the full
            // built-in list, the grid and the formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionFENTAZAPacksWiseStockLedgerReportData());
        }

        #endregion

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            btnViewClick();
        }

        /// <summary>
        /// Checks run in order: both dates, then a branch list with at least one ticked entry, then
        /// a product with a positive Id; the first one that fails shows its own error message and
        /// nothing is fetched.
        /// </summary>
        private void btnViewClick()
        {
            if(!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
             if (_viewModel.ComboCheckBoxBranchList != null)
            {
                // Collects ticked branches; with none ticked the Please Select Branch message is
                // shown.
                var resultList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList();
                if (resultList != null && resultList.Count > 0)
                {
                    // A product with Id 0 or below is treated as not selected.
                    if (_viewModel._summaryData.Product != null && _viewModel._summaryData.Product.Id > 0)
                    {
            // Filter Xml to generate the report data
                        XElement reportDataRequestParam = _viewModel.GetReportFilterXElement(_viewModel._summaryData.Product.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                        // When the first checkbox entry is ticked, every branch in BranchList is
                        // added to the filter instead of only the ticked ones; for example, with
                        // three branches loaded and the first entry ticked, three OptionsData
                        // elements are added whatever else is ticked.
                        if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                        {
                            foreach (var item in _viewModel.BranchList)
                            {
                                reportDataRequestParam.Add(new XElement("OptionsData", new XAttribute("BranchId", item.Id)));
                            }
                        }
                        else
                        {
                            foreach (var item in resultList)
                            {
                                reportDataRequestParam.Add(new XElement("OptionsData", new XAttribute("BranchId", item.Id)));
                            }
                        }
                        // Six MenuItemData elements name the stock menu items whose transactions
                        // the stored procedure is asked to cover.
                        reportDataRequestParam.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.CompLocStock))));
                        reportDataRequestParam.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BranchStock))));
                        reportDataRequestParam.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.LocationStock))));
                        reportDataRequestParam.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SupplierStock))));
                        reportDataRequestParam.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JobContractorStock))));
                        reportDataRequestParam.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.CustomerStock))));


                        string acsDescStr = string.Empty;

                        // The stored procedure returns generic objects that are cast to the report
                        // row type; a row of any other type would make the cast throw.
                        var dataObjList = (dch.GetReportDataList(SPName.ProdFENTAZAPacksWiseStockLedgerReport.ToString(), reportDataRequestParam, TransType.FENTAZAPacksWiseStockLedgerReport.ToString(), new ProductionFENTAZAPacksWiseStockLedgerReportData())).Cast<ProductionFENTAZAPacksWiseStockLedgerReportData>().ToList();
                        // Column wise condition and group by functionality.
                        // Row is grouped in while grouping process...
                        if (dataObjList != null && dataObjList.Count > 0)
                        {
                            //if Condition Exists, executes property datas to fill..
                            if (conditionsList.Count > 0)
                            {
                                // The order matters: conditions filter the raw rows first,
                                // grouping then merges what is left, and formulas run on the
                                // grouped rows.
                                dataObjList = gbh.GetConditionsDataList(dataObjList, conditionsList).Cast<ProductionFENTAZAPacksWiseStockLedgerReportData>().ToList();
                            }

                            //If groupby elements exists, gets data into grouped format...
                            if (keysList != null && valuesList != null && valuesList.Count > 0)
                            {
                                dataObjList = gbh.GroupingTheGivenListByUsingKeysAndValues(dataObjList, keysList, valuesList, new ProductionFENTAZAPacksWiseStockLedgerReportData()).Cast<ProductionFENTAZAPacksWiseStockLedgerReportData>().ToList();
                            }
                            //Condition exccutes, if FormulaXele Exists...
                            if (FormulaEle != null)
                            {
                                // GetFormulaXeleData is applied to each row object in place;
                                // ToList forces the lazy Select to run so the formulas are
                                // actually applied to the rows in dataObjList.
                                var formulaExecutedAfterGrouping = dataObjList.Select(x =>
                                        {
                                            ch.GetFormulaXeleData(x, FormulaEle);
                                            return x;
                                        }).ToList();
                            }
                            classList = dataObjList;
                            // UpdateBalances runs last so the running balance follows the final
                            // row order after filtering and grouping; its result replaces
                            // classList.
                            classList = _viewModel.UpdateBalances(dataObjList);
                            // Setting ItemsSource to null first makes the grid rebind even when
                            // the same list instance is assigned again.
                            dynamicReport.dgReport.ItemsSource = null;
                            dynamicReport.dgReport.ItemsSource = classList;

                            int count = classList.Count;
                            if (column != null && !string.IsNullOrEmpty(column) && count > 0)
                            {
                                // Reads the last row's displayed text in that column;
                                // Convert.ToDecimal throws if the text is not numeric.
                                balance = Convert.ToDecimal(dynamicReport.dgReport.GetCellDisplayTextByListIndex(count - 1, column));
                            }

                            dynamicReport.dgReport.UpdateTotalSummary();

                            // Conditions or grouping can leave no rows, and then the grid is
                            // unbound.
                            if (classList.Count == 0)
                            {
                                ClearandAddNewRowForReportDataGrid();
                            }
                        }
                        else
                        {
                            // No rows from the stored procedure clears everything, including the
                            // product and branch selections, not just the grid.
                            ClearReportData();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please Select Product.");
                    }                    
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select Branch.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Branch.");
            }
            }
            else
            {
                // Reached when either date string is empty; the pickers decide which message is
                // shown, and when From Date is set the To Date message is chosen.
                if(dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if(dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }

        #region Searchable ComboBox

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The uncategorised product type is passed as the exclusion list, so typed searches in
            // the product box use the inventory product list with that type left out.
            List<int> selIfExcludeIdList = new List<int>() { Convert.ToInt32(MstTypeId.UncategorisedProduct) };
            ch.comboCommonMstPreviewTextInput(selIfExcludeIdList, sender as ComboBox, e, (IEnumerable<object>)_viewModel.ProductsListOnlyInventory, MasterType.Product);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<int> selIfExcludeIdList = new List<int>() { Convert.ToInt32(MstTypeId.UncategorisedProduct) };
            // Key handling uses the same exclusion list and product list as text input, so typing
            // and arrow keys work over the same set of products.
            ch.ComboMastersPreviewKeyDown(selIfExcludeIdList, sender as ComboBox, e, (IEnumerable<object>)_viewModel.ProductsListOnlyInventory, MasterType.Product, 0);
        }

        #endregion
    }
}
