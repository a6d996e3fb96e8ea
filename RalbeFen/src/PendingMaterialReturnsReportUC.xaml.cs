/*
 * A WPF user control that lists pending material returns for a chosen date range and answers the
 * IReport actions: view, print, advanced print, export, email, saving the layout, pivot and chart.
 * At construction it reads the menu item's stored configuration and keeps what it finds in fields:
 * grid columns, colour rules, a formula element, group-by keys and values, and row conditions.
 * When no stored columns exist, it falls back to the built-in column definition from
 * GetColumnXElementList. Clicking View sends the dates to the data-connection helper, then filters
 * the rows by the conditions, groups them, applies formulas and binds the result to the grid.
 * Print, export, email, pivot and chart hand the grid, the summary data and the column definitions
 * to the configuration helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;
using PendingType = PrivoLia.PendingType;

namespace RalbeFen
{
    public partial class PendingMaterialReturnsReportUC : UserControl, IReport
    {
        #region Variables Declaration

        /// <summary>
        /// Menu item this report was opened from; it supplies the menu id, the menu name used when
        /// exporting and emailing, and the key for loading the stored configuration.
        /// </summary>
        private FusilMenuItemData _fmData;
        /// <summary>
        /// Copy of the menu item id, passed to the print, advanced print, print design and email
        /// helpers.
        /// </summary>
        private int _menuItemId;
        private PurchaseListingReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; it is replaced on each successful View and emptied by
        /// ClearReportData.
        /// </summary>
        private List<PurchaseListingReportData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Formula definition from the stored configuration; it stays null unless a FormulaColumn
        /// element with children was found, and each consumer checks for or passes that null.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the stored configuration; grouping on View runs only when
        /// the values list is non-empty.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Row filters from the stored configuration; on View they are applied to the raw rows
        /// before any grouping.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Stored StandardColumns element; it stays null when the configuration has none, and is
        /// passed as is to print and advanced print.
        /// </summary>
        private XElement configColumnsListXEle;
        /// <summary>
        /// Collects the columns that carry a ColumnColor or RowColor child; ApplyingConfiguration
        /// replaces this initial element with a new one named Columns.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        private MSGHelper msh;
        /// <summary>
        /// Columns the user must always see for this menu item, merged into every column list that
        /// is sent to the grid, pivot or chart.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;

        #endregion

        #region Constructor

        /// <summary>
        /// The menu item must not be null, because its MenuItemId is read at once.
        /// </summary>
        public PendingMaterialReturnsReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;

            _menuItemId = _fmData.MenuItemId;

            tvh = new TrailVersionHelper();

            
            dch = new DataConnHelper();

            _viewModel = new PurchaseListingReportViewModel();
            classList = new List<PurchaseListingReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            // Must be filled before ApplyingConfiguration, which merges this list into the columns
            // it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            //Default Column selection Applying Here
            ApplyingConfiguration();

            //Setting dateTodate and Reports options in DataContext for updating values
            spOptions.DataContext = _viewModel._summaryData;

            // Identifies this grid to the dynamic report control by the pending material returns
            // menu id.
            dynamicReport.dgReport.TransactionId = MenuItemId.PendingMaterialReturnsReport;

            // Focus setup is deferred to the Loaded event so it runs after the controls are
            // placed.
            Loaded += PendingMaterialReturnsReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration, so Tag holds the replaced Columns element with
            // the colour rules and not the initial empty one.
            Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Lets the configuration helper set keyboard focus inside the options panel.
        /// </summary>
        private void PendingMaterialReturnsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Builds no UI and creates none of the helpers or lists; the members that use them need
        /// the constructor that takes the menu item.
        /// </summary>
        public PendingMaterialReturnsReportUC()
        {
        }

        #endregion

        #region Default Configuration Applying and viewing

        /// <summary>
        /// Apply the Default COnfuguration For View Screen
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Returns the saved layout for this menu item; the result is null or has no children
            // when nothing is stored, and the built-in columns are then used.
            var defaultConfig = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Starts a fresh colour-rule container each time the configuration is applied.
            colorsColumnXEle = new XElement("Columns");

            // Example: a stored configuration with only Conditions and GroupByData adds no grid
            // columns here, because columns are added only from a StandardColumns element or from
            // the fallback when the whole configuration is empty.
            if (defaultConfig != null && defaultConfig.HasElements)
            {
                foreach (var item in defaultConfig.Elements())
                {
                    // Each recognised child name is handled on its own branch; children with other
                    // names are ignored.
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Standard Columns
                        var standardColEle = defaultConfig.Element("StandardColumns");

                        // Kept for printing even when the element has no children.
                        configColumnsListXEle = standardColEle;

                        if (standardColEle != null && standardColEle.HasElements)
                        {
                            // Builds the grid from the stored columns together with the
                            // user-required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColEle.Elements().ToList()));

                            // Only columns that carry a ColumnColor or RowColor child go into the
                            // colour container that btnView_Click later applies as row and cell
                            // styles.
                            foreach (var colorsColumns in standardColEle.Elements())
                            {
                                // The HasElements test adds nothing once either child exists; the
                                // colour-child check is what selects the column.
                                if ((colorsColumns.Element("ColumnColor") != null || colorsColumns.Element("RowColor") != null)
                                    && colorsColumns.HasElements)
                                {
                                    colorsColumnXEle.Add(colorsColumns);
                                }
                            }
                        }
                        else
                        {
                            // The double Elements call walks root to StandardColumns to its Column
                            // children, so the built-in 27 columns reach the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList()
                                                                                                                                      .Elements()
                                                                                                                                      .ToList()
                                                                                                                                      .Elements()
                                                                                                                                      .ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        // Formula Columns
                        var formulaEle = defaultConfig.Element("FormulaColumn");

                        // An empty FormulaColumn element leaves FormulaEle null, so no formulas
                        // run on View.
                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            FormulaEle = formulaEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values are read from separate child elements; if either child
                        // is missing, that list keeps its empty default.
                        foreach (var gb in item.Elements())
                        {
                            if (gb.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gb);
                            }
                            else if (gb.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gb);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty default list, so conditions apply on every later
                        // View.
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                // Same built-in column fallback as above, used when nothing at all is stored for
                // this menu item.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList()
                                                                                                                          .Elements()
                                                                                                                          .ToList()
                                                                                                                          .Elements()
                                                                                                                          .ToList()));
            }
        }

        #endregion

        #region  View Click Change Event

        /// <summary>
        /// Process OnClick Button ie. View Click Event
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are assigned before the data is fetched, so the new rows render with the
            // configured row and cell colours.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);

            // Runs the date check, fetch, filter, group, formula and bind sequence.
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Fetch The Report Data When View Button Click
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // The check reads the formatted date strings on the view model's summary data, which
            // the options panel is bound to, while the filter below reads the date pickers
            // directly.
            if ((!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd)))
            {
                // The pending type value tells the shared filter builder that this is the material
                // returns listing.
                XElement filterParameter = _viewModel.GetPendingReportFilterXElement(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr,
                                    Convert.ToInt32(PendingType.PendingMaterialReturns));

                //Get the Report Data From Database
                List<PurchaseListingReportData> getReportDataList = dch.GetReportDataList(SPName.RptGetConsolidatedPendingMaterialReturnListings.ToString(),
                                                         filterParameter,
                                                         TransType.NULL.ToString(),
                                                         new PurchaseListingReportData())
                                                        .Cast<PurchaseListingReportData>()
                                                        .ToList();

                // A null or empty result clears the grid and resets the view model through
                // ClearReportData, instead of keeping the previous rows.
                if ((getReportDataList != null) && getReportDataList.Count > 0)
                {
                    #region Conditions Applying
                    //Check for conditions

                    if (conditionsList.Count > 0)
                    {
                        // Filtering happens on individual records, so a condition is tested before
                        // grouping merges rows together.
                        getReportDataList = gbh.GetConditionsDataList(getReportDataList, conditionsList)
                            .Cast<PurchaseListingReportData>()
                            .ToList();
                    }

                    #endregion

                    #region Grouping Applying

                    // Example: with keys empty and one value column, grouping still runs; with no
                    // values, the rows stay ungrouped.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // The empty data instance tells the helper which row type to create for
                        // the grouped rows.
                        getReportDataList = gbh.GroupingTheGivenListByUsingKeysAndValues(getReportDataList, keysList, valuesList, new PurchaseListingReportData())
                            .Cast<PurchaseListingReportData>()
                            .ToList();
                    }

                    #endregion

                    #region Applying Formula If Needed
                    // Formulas run after grouping, so computed columns use the grouped totals and
                    // not the raw lines.
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run, so the helper updates each row
                        // object in place; the list it returns is not kept.
                        getReportDataList.Select(x =>
                                                    {
                                                        ch.GetFormulaXeleData(x, FormulaEle);
                                                        return x;
                                                    }).ToList();
                    }

                    #endregion

                    // Stored so that ClearReportData can empty the same list later.
                    classList = getReportDataList;

                    // Clearing ItemsSource first makes the grid drop its previous binding before
                    // the new list is set.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;


                    // Conditions can filter every row out, so the list can be empty here even
                    // though the fetch returned rows.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    //No data will be populated in DataGrid
                    ClearReportData();
                }
            }
            else
            {
                // Example: no From date picked but a To date set gives the Please Select From Date
                // message; only a From date set gives the To date message.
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
        #endregion

        #region Needed Column For This Report

        /// <summary>
        /// Parses a new tree on every call, holding 27 Column elements, RNo 0 to 26, under
        /// StandardColumns. Only RaisedQty and PendingQty are set to total and to sum per group and
        /// overall.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // TypeId attributes are filled in at runtime from the MstTypeId enum values, so they
            // follow that enum rather than fixed numbers.
            string abc = "<ReportConfigurationData> " +
                         "<StandardColumns>" +
                         "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                         "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                         "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                         "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                         "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                         "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                         "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "'/>" +
                         "<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone) + "'/>" +
                         "<Column RNo='8' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location) + "'/>" +
                         "<Column RNo='9' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Customer) + "'/>" +
                         "<Column RNo='10' Binding='PartyGST' ColumnName='GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                         "<Column RNo='11' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Sales) + "'/>" +
                         "<Column RNo='12' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Costcentre) + "' />" +
                         "<Column RNo='13' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                         "<Column RNo='14' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.ProductWiseUnit) + "'/>" +
                         "<Column RNo='15' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                         "<Column RNo='16' Binding='RaisedQty' ColumnName='Raised Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                         "<Column RNo='17' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                         "<Column RNo='18' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                         "<Column RNo='19' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  " +

                                "<Column RNo='20' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='21' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList) + "'/>" +
                                "<Column RNo='22' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + "'/>" +
                                "<Column RNo='23' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='24' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='25' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Unit) + "'/>" +
                                "<Column RNo='26' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         "</StandardColumns>" +
                         "</ReportConfigurationData>  ";

            // Throws if the markup above is not well-formed XML, so any edit to the string must
            // keep every tag closed.
            return XElement.Parse(abc);
        }

        #endregion

        #region ReportsOptions

        /// <summary>
        /// Nothing in this control reads or sets this property.
        /// </summary>
        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// ReportOptions ie. (View = 0 or Print = 1 or Both = 2 )
        /// </summary>
        /// <returns></returns>
        public int ReportOptions()
        {
            // Declares the Print option rather than View or Both.
            return Convert.ToInt32(ReportOption.Print);
        }

        /// <summary>
        /// Process of View Report.
        /// </summary>
        /// <returns></returns>
        public bool ViewReport()
        {
            // If True Then OnClick The View Event will get Excuted
            return true;
        }

        /// <summary>
        /// Process of Design the Report
        /// </summary>
        public void PrintDesign()
        {
            // The same listing-report mode string is used to create the helper and to run the
            // design process.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.ListingReport.ToString());

            pdh.PrintDesignProcess(
                                    new PurchaseListingReportData(),//DataContext
                                    new PurchaseListingReportData(),//Data Table
                                    new PurchaseListingReportData(),//Data Table Summary Fields
                                    PrintMode.ListingReport.ToString()
                                  );
        }

        /// <summary>
        /// Process of Print Report
        /// </summary>
        /// <returns></returns>
        public bool PrintReport()
        {
            // Passes both the built-in columns and the stored ones; the stored element may be null
            // when nothing was saved.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle,
                configColumnsListXEle, _viewModel._summaryData, spOptions);

        }

        /// <summary>
        /// Process of Advanced Print Report
        /// </summary>
        /// <returns></returns>
        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this call passes no formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Process of Export Report
        /// </summary>
        /// <returns></returns>
        public string ExportReport()
        {
            // Returns the helper's string result unchanged; the menu name is passed along with the
            // grid, summary and column data.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }


        /// <summary>
        /// Process of Email Report
        /// </summary>
        /// <returns></returns>
        public bool EmailReport(XElement xele)
        {
            // Sends the same inputs as ExportReport, plus the menu id, to the email helper and
            // returns its result.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        ///  Save the Configuration
        /// </summary>
        /// <returns></returns>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();

            // Saves the grid's current layout against the built-in column list, and the method
            // reports success whatever the helper does.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }

        /// <summary>
        /// Refresh the page
        /// </summary>
        public void RefreshReport()
        {

        }

        /// <summary>
        /// Clear the page
        /// </summary>
        public void ClearReport()
        {
            // Both pickers get the current date and time, not a cleared value.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        /// <summary>
        /// Report Clear
        /// </summary>
        private void ClearReportData()
        {
            // A new view model gives fresh summary data; the options panel is bound to it again on
            // the next line so its inputs follow the new object.
            _viewModel = new PurchaseListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            // Unbinds the grid before the list is emptied, so the grid no longer shows those rows.
            dynamicReport.dgReport.ItemsSource = null;

            // Empties the list that was last bound, so no earlier rows remain in it.
            classList.Clear();
        }
        /// <summary>
        /// Used when filtering leaves no rows; it only unbinds the grid and keeps classList and the
        /// view model as they are.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        #region Pivot and Chart Process

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot is built from the built-in columns merged with the user-required ones, not
            // from the stored StandardColumns, and reads rows from the grid.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().ToList().Elements().ToList()),
                                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column source as the pivot; the empty data instance gives the chart helper the
            // row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().ToList().Elements().ToList()),
                                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new PurchaseListingReportData());

        }
        #endregion
    }
}
