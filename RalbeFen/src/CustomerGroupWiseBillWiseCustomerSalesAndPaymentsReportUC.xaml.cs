/*
 * Shows a bill-wise report of customer sales, payments and balances for chosen customer groups
 * over a date range, with each bill's balance placed in one of four age columns. At construction,
 * the stored report configuration sets the grid columns, colour rules, formula, conditions and
 * group-by settings. When no configuration is stored, a built-in column layout is used instead. On
 * View, the selected groups and dates are sent as an XML request to a stored procedure. The
 * returned rows then pass through the formula, the conditions, the ageing step and the group-by
 * step, in that order, before being bound to the grid. Print, export, email, pivot and chart hand
 * the grid and these same settings to shared helpers.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;

namespace RalbeFen
{
    public partial class CustomerGroupWiseBillWiseCustomerSalesAndPaymentsReportUC : UserControl, TalleTor.Rules.IReport
    {
        /// <summary>
        /// Menu item the report was opened for; its MenuItemId is the key for stored configuration,
        /// printing and saving layouts.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the option values (dates, age thresholds) bound to spOptions and the customer
        /// group list; ClearReportData replaces it with a new instance.
        /// </summary>
        CustomerGroupWiseSalesAgeingReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// The rows last bound to the grid, after formula, conditions, ageing and grouping.
        /// </summary>
        List<CustomerGroupWiseSalesAgeingReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Formula definition from the configuration; stays null unless a non-empty FormulaColumn
        /// element is stored, and the formula step is skipped while it is null.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from configuration; grouping runs only when valuesList has at
        /// least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from configuration; an empty list means rows are not filtered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Stored StandardColumns element; stays null when the configuration has none, and is
        /// passed as such to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Replaced by a new "Columns" element in ApplyingConfiguration, so the initial
        /// "ColumnsData" element is not the one used for colouring.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ReportConfigGroupByHelper gbh;
        PrivoLia.TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user chose, merged with the stored or default column list whenever grid
        /// columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Items of the customer group combo; each entry's Selected flag is read when the report is
        /// viewed.
        /// </summary>
        List<ReportSelectionCommonMstData> CustomerGroupList;
        DataConnHelper dch;
        MSGHelper msh;

        /// <summary>
        /// Builds helpers and lists, then applies the configuration. userRequiredColumnsList must
        /// be loaded before ApplyingConfiguration, because column building reads it. this.Tag is
        /// set last, so it points at the colour element that ApplyingConfiguration filled.
        /// </summary>
        public CustomerGroupWiseBillWiseCustomerSalesAndPaymentsReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();

            // defined list and helper
            _fmData = fmData;
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            tvh = new PrivoLia.TrailVersionHelper();
            _viewModel = new CustomerGroupWiseSalesAgeingReportViewModel();
            classList = new List<CustomerGroupWiseSalesAgeingReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
           

            // Applying Configuration
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Fills columns, colour rules, formula, conditions and group-by lists before any data
            // is shown.
            ApplyingConfiguration();

            // datacontext assigning
            spOptions.DataContext = _viewModel._summaryData;

            //combo assigning
            CustomerGroupList = _viewModel.GetChbxCustomerGroupList();
            // Entries are flagged through Selected from the combo; GetReportValuesWhenViewClick
            // reads those flags.
            comboCustomerGroup.ItemsSource = CustomerGroupList;

            // Events Assigning
            this.Loaded += DeliveriesReportUC_Loaded;

            //double click windowobj issue
            dynamicReport.Tag =  _fmData;

            //for Row and Cell Coloring Logic
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Changing the selection resets both date pickers to today and empties the grid, options
        /// and group list.
        /// </summary>
        void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearReport();
        }

        /// <summary>
        /// Runs no InitializeComponent and sets no fields, so helpers, lists and controls stay
        /// unset on an instance built this way.
        /// </summary>
        public CustomerGroupWiseBillWiseCustomerSalesAndPaymentsReportUC()
        {
        }

        void DeliveriesReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Moves keyboard focus into the options panel once the control is shown.
            ch.ControlFocusApplying(spOptions);
        }

        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows a 1-based row number in the header, e.g. the row at index 0 gets "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ReportDataGridTextColumnNew reportDataCell = null;
            // On Enter, when the grid has flagged the key with enterKeyChecked, the flag is
            // cleared and focus returns to the grid's report text box.
            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                {
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        reportDataCell = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Reads the stored configuration and walks its child elements by name. StandardColumns
        /// with children builds the grid columns from the stored list; StandardColumns without
        /// children falls back to the built-in layout. A configuration that has children but no
        /// StandardColumns element adds no columns here. With no configuration at all, the built-in
        /// layout is used.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement configData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts a fresh colour collection each time, so only columns with colour rules from
            // this configuration are kept.
            colorsColumnXEle = new XElement("Columns");
            if (configData != null && configData.HasElements)
            {
                foreach (XElement ele in configData.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnsData = configData.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsData;
                        if (standardColumnsData != null && standardColumnsData.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsData.Elements().ToList()));

                            foreach (XElement columnRemoveXEle in standardColumnsData.Elements())
                            {
                                // Only columns that carry a ColumnColor or RowColor child are
                                // copied into the colour set; AssignRowAndCellStyle later applies
                                // them.
                                if ((columnRemoveXEle.Element("ColumnColor") != null || columnRemoveXEle.Element("RowColor") != null) && columnRemoveXEle.HasElements)
                                {
                                    colorsColumnXEle.Add(columnRemoveXEle);
                                }
                            }
                        }
                        else
                        {
                            //adding columns
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaData = configData.Element("FormulaColumn");
                        if (formulaData != null && formulaData.HasElements)
                        {
                            FormulaEle = formulaData;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement valuesEle in ele.Elements())
                        {
                            // GroupByKeys and GroupByValues are read separately; if only one is
                            // present, the other list keeps its previous contents.
                            if (valuesEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(valuesEle);
                            }
                            else if (valuesEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(valuesEle);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {

                        conditionsList = gbh.GetConditionsDataList(ele);

                    }
                }
            }
            else
            {
                //adding columns
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Colour styles are applied to the grid before the data is loaded and bound.
        /// </summary>
        void btnView_Click(object sender, RoutedEventArgs e)
        {
            // applying Row Color And Cell Color
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Checks the dates and the group selection, builds the request XML, loads rows, and runs
        /// them through formula, conditions, ageing and grouping in that order. Missing dates only
        /// raise a warning; with no group selected, the options are also reset.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDate.ToString()) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                List<ReportSelectionCommonMstData> selectedBranchesList = CustomerGroupList.Where(x => x.Selected == true).ToList();
                // A non-empty selection also guarantees CustomerGroupList has an entry at index 0
                // for the check below.
                if (selectedBranchesList != null && selectedBranchesList.Count > 0)
                {
                    XElement reportDataXEle = new XElement("ReportData");
                    // FromDate, ToDate (as yyyyMMdd) and the user id go on Options; one Data child
                    // per customer group is added below.
                    XElement reportOptionsXEle = new XElement("Options", new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd), new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd), new XAttribute("UserId", LoginUserSession._userId));
                    reportDataXEle.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.CustomerGroupWiseSalesAndSettlementsCompactReport))));
                    reportDataXEle.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.CustomerGroupWiseBillWiseCustomerSalesAndPaymentsReport))));

                    // When the first entry is selected, every entry with a positive Id is sent,
                    // whatever its own flag. For example, entries with Ids 0, 5 and 7 and the
                    // first selected give Data elements for 5 and 7 only.
                    if (CustomerGroupList[0].Selected)
                    {
                        foreach (var branch in CustomerGroupList)
                        {
                            if (branch.Id > 0)
                            {
                                XElement reportOptionsDataXEle = new XElement("Data", new XAttribute("CustomerGroupId", branch.Id));
                                reportOptionsXEle.Add(reportOptionsDataXEle);
                            }
                        }
                    }
                    else
                    {
                        foreach (var branch in selectedBranchesList)
                        {
                            XElement reportOptionsDataXEle = new XElement("Data", new XAttribute("CustomerGroupId", branch.Id));
                            reportOptionsXEle.Add(reportOptionsDataXEle);
                        }
                    }
                    reportDataXEle.Add(reportOptionsXEle);
                    // The helper returns a List<object> of CustomerGroupWiseSalesAgeingReportData,
                    // which is cast back to the typed list.
                    var results = ((List<object>)dch.GetReportDataList(SPName.GetRptCustomerGroupWiseSalesAgeingReport.ToString(), reportDataXEle, TransType.TrialBalance.ToString(), new CustomerGroupWiseSalesAgeingReportData())).Cast<CustomerGroupWiseSalesAgeingReportData>().ToList();
                    if (results != null && results.Count > 0)
                    {
                        // applying formula
                        if (FormulaEle != null)
                        {
                            // ToList forces the deferred Select to run, so the formula is applied
                            // to every row in place; without it the lambda would never execute.
                            results.Select(x =>
                            {
                                ch.GetFormulaXeleData(x, FormulaEle);
                                return x;
                            }).ToList();
                        }

                        // applying conditions
                        if (conditionsList.Count > 0)
                        {
                            // Replaces results with the rows that pass the configured conditions.
                            results = ((List<object>)gbh.GetConditionsDataList(results, conditionsList)).Cast<CustomerGroupWiseSalesAgeingReportData>().ToList();
                        }

                        // Ages are taken per bill before grouping, so the group rows sum the
                        // buckets of their bills.
                        GetFinalList(results);

                        // applying Group by logic based on given keys, values and conditions 
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            // Grouping builds new summary rows from the aged bills, so it must
                            // follow GetFinalList.
                            results = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(results, keysList, valuesList, new CustomerGroupWiseSalesAgeingReportData())).Cast<CustomerGroupWiseSalesAgeingReportData>().ToList();
                        }

                        //filling filterlist to class list and report datagrid
                        classList = results;
                        // Setting ItemsSource to null first makes the grid rebind even when the
                        // same list object is assigned.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;

                        // Conditions or grouping can leave no rows; the grid is then emptied, but
                        // the options stay as they are.
                        if (classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                    {
                        // No rows from the procedure resets the whole view model, including dates
                        // and group selections.
                        ClearReportData();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select Customer Group.");
                    ClearReportData();
                }
            }
            else
            {
                // Picks the warning from the date pickers: both empty, only To Date missing when
                // From Date is set, otherwise From Date missing.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                else if (dpFromDate.SelectedDate.HasValue)
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                else
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
            }
        }
        /// <summary>
        /// Runs after the formula and condition steps and before group-by, so buckets are worked
        /// out per bill and grouping sums them.
        /// The return value of GetAgingBalanceValue is not used here.
        /// </summary>
        public void GetFinalList(List<CustomerGroupWiseSalesAgeingReportData> filterList)
        {
            foreach (CustomerGroupWiseSalesAgeingReportData classlist in filterList)
            {
                // Each row is changed in place, so the list needs no reassignment after this call.
                GetAgingBalanceValue(classlist);
            }

        }

        /// <summary>
        /// Puts the bill's Balance into the first age bucket whose threshold is positive and
        /// greater than the bill's age in days, counted from the bill date to ToDate. With
        /// HAge1=30, HAge2=60, HAge3=90, a 45-day-old bill goes to Age2, and a 100-day-old bill to
        /// Age4. Thresholds are checked in order 1 to 3, and a threshold of 0 skips its bucket. The
        /// other age fields are left untouched. A null row returns 0.
        /// </summary>
        private decimal GetAgingBalanceValue(CustomerGroupWiseSalesAgeingReportData data)
        {
            if (data != null)
            {

                if (_viewModel._summaryData.HAge1 > 0)
                {
                    DateTime billdate = Convert.ToDateTime(data.Date);
                    // Bills dated after ToDate give a negative count, so they land in the first
                    // bucket with a positive threshold.
                    int billNoOfDays = (_viewModel._summaryData.ToDate.Date - billdate).Days;

                    if (billNoOfDays < _viewModel._summaryData.HAge1)
                    {
                        data.Age1 = data.Balance;
                        return data.Age1;
                    }


                }


                if (_viewModel._summaryData.HAge2 > 0)
                {
                    DateTime billdate = Convert.ToDateTime(data.Date);
                    int billNoOfDays = (_viewModel._summaryData.ToDate.Date - billdate).Days;

                    if (billNoOfDays < _viewModel._summaryData.HAge2)
                    {
                        data.Age2 = data.Balance;
                        return data.Age2;


                    }


                }



                if (_viewModel._summaryData.HAge3 > 0)
                {
                    DateTime billdate = Convert.ToDateTime(data.Date);
                    int billNoOfDays = (_viewModel._summaryData.ToDate.Date - billdate).Days;

                    if (billNoOfDays < _viewModel._summaryData.HAge3)
                    {
                        data.Age3 = data.Balance;
                        return data.Age3;


                    }

                }
                // No threshold matched or all are zero: the balance counts as the oldest bucket.
                data.Age4 = data.Balance;
                return data.Age4;

            }
            return 0;
        }



        /// <summary>
        /// Built-in column layout used when no stored columns exist, and passed to the print,
        /// export, pivot and chart helpers. Amount columns are totalled and summed per group;
        /// Customer GST and Time start hidden. The first three columns carry the customer type id.
        /// A new tree is parsed on each call, so callers can change it without affecting one
        /// another.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xml = @"<ReportConfigurationData>
                    <StandardColumns>
                        <Column RNo=""0"" Binding=""Party"" ColumnName=""Customer"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(MstTypeId.Customer).ToString() + @"""/>
                        <Column RNo=""1"" Binding=""GroupName"" ColumnName=""Group"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""  TypeId =""" + Convert.ToInt32(MstTypeId.Customer).ToString() + @"""/>
                        <Column RNo=""2"" Binding=""ParentGroup"" ColumnName=""Parent Group"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(MstTypeId.Customer).ToString() + @"""/> 
                        <Column RNo=""3"" Binding=""PartyGST"" ColumnName=""Customer GST"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />                    
                        <Column RNo=""4"" Binding=""VoucherNo"" ColumnName=""VoucherNo"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/> 
                        <Column RNo=""5"" Binding=""Time"" ColumnName=""Time"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/>
                        <Column RNo=""6"" Binding=""Date"" ColumnName=""Date"" Caption="""" DataType=""Date"" Width=""100"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""0""/>  
                        <Column RNo=""7"" Binding=""RefBillNo"" ColumnName=""RefBillNo"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/>
                        <Column RNo=""8"" Binding=""BillValue"" ColumnName=""Bill Value"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2"" />
                       <Column RNo=""9"" Binding=""Payment"" ColumnName=""Payment"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2"" />
                       <Column RNo=""10"" Binding=""Balance"" ColumnName=""Balance"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2"" />
                       <Column RNo=""11"" Binding=""Age1"" ColumnName=""Age1"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2"" />
                       <Column RNo=""12"" Binding=""Age2"" ColumnName=""Age2"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2"" />
                       <Column RNo=""13"" Binding=""Age3"" ColumnName=""Age3"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2"" />
                       <Column RNo=""14"" Binding=""Age4"" ColumnName=""Age4"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2"" />
                    </StandardColumns>
                </ReportConfigurationData> ";
            return XElement.Parse(xml);

        }

        /// <summary>
        /// Fixed answers required by the IReport contract.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }
        public int ReportID { get; set; }
        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            NewPrintDesignHelper pih = new NewPrintDesignHelper(_menuItemId, PrintMode.ListingReport.ToString());
            // Design mode receives three empty row instances as samples of the data shape.
            pih.PrintDesignProcess(new CustomerGroupWiseSalesAgeingReportData(), new CustomerGroupWiseSalesAgeingReportData(), new CustomerGroupWiseSalesAgeingReportData(), PrintMode.ListingReport.ToString());
        }
        public bool PrintReport()
        {

            // Prints with the built-in layout, the stored columns (which may be null), the formula
            // and the current option values shown in spOptions.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }


        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Export uses the view model's summary data source together with the summary values
            // for the header and summary section.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {

            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout under this menu item, with the built-in layout as
            // the reference; the return value is always true.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }
        /// <summary>
        /// Resets both date pickers to today, then clears data and options.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Creates a new view model, so spOptions must be rebound to its summary data, or the
        /// bindings would keep editing the discarded one. The combo source is set to null before
        /// being reassigned so the new group list, with no selections, is shown.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new CustomerGroupWiseSalesAgeingReportViewModel();
            CustomerGroupList = _viewModel.GetChbxCustomerGroupList(); comboCustomerGroup.Text = string.Empty;
            comboCustomerGroup.ItemsSource = null;
            comboCustomerGroup.ItemsSource = CustomerGroupList;
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is detached above before this list, which may be its last items source, is
            // emptied.
            classList.Clear();

        }
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;

        }
        void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both receive the user's columns merged with the built-in layout, the
            // current grid, the option values and the formula.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new CustomerGroupWiseSalesAgeingReportData());

        }

    }
}
