/*
 * Shows production jobwork rows for a chosen from and to date in a DevExpress grid hosted by
 * dynamicReport, and serves the IReport actions of view, print, export, email, pivot and chart.
 * The constructor loads the user's required columns and the stored configuration, which fix the
 * grid columns and fill the formula, condition and group-by state that the View click later
 * applies to fetched rows. The shaped rows are kept in classList, and print and export prompt
 * instead of acting until a View has filled it. GetColumnXElementList supplies the built-in column
 * layout, used whenever the configuration has no columns and passed to print, export, pivot and
 * chart.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for GoodsReturnedAgainestDeliveryReportUC.xaml
    /// </summary>
    public partial class GoodsReturnedAgainestDeliveryReportUC : UserControl, IReport
    {
        # region global variables
        /// <summary>
        /// Menu item this report was opened for; it supplies MenuItemId, MenuItemName and the grid
        /// Tag, and is passed to the configuration helpers.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData;
        int _menuItemId;
        public int ReportID { get; set; }

        ProductionJobworkReportViewModel _viewModel;

        Dictionary<string, string> filterDict;

        /// <summary>
        /// Rows shown after the last successful View, after currency, formula, condition and
        /// grouping steps; print and export read this list.
        /// </summary>
        List<ProductionJobworkReportData> classList;


        ConfigurationHelper ch;
        DataConnHelper dch;

        /// <summary>
        /// Stays null unless the configuration holds a non-empty FormulaColumn element; View,
        /// export, email, pivot and chart all receive it.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values come from the GroupByData element; grouping runs only when
        /// valuesList is non-empty, even if keysList is empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;

        /// <summary>
        /// Filled from the Conditions element; an empty list skips condition filtering on View.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The stored StandardColumns element, left null when the configuration has none; print and
        /// advanced print pass it with the built-in layout.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;

        GarlaRex.MSGHelper msh;

        /// <summary>
        /// The user's chosen columns, merged with stored or built-in columns each time grid columns
        /// are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        #endregion

        #region constructor
        public GoodsReturnedAgainestDeliveryReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();

            //Initialising  Values To Global Variables
            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;

            tvh = new TrailVersionHelper();
            _viewModel = new ProductionJobworkReportViewModel();
            classList = new List<ProductionJobworkReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new GarlaRex.MSGHelper();

            // Must be loaded before ApplyingConfiguration, because every branch there that adds
            // grid columns merges with this list.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(this._fmData);

            //getting configuration details and setting that is to applicable columns and options.
            ApplyingConfiguration();

            // Binds the options panel to the summary data whose FromDateAsyyyyMMdd and
            // ToDateAsyyyyMMdd the View click checks.
            spOptions.DataContext = this._viewModel._summaryData;

            dynamicReport.dgReport.TransactionId = (MenuItemId)2083;
            // The grid starts on the empty summary source until View replaces it with fetched
            // rows.
            dynamicReport.dgReport.ItemsSource = this._viewModel._summaryDataSource;
            dynamicReport.Tag = this._fmData;
        }

        public GoodsReturnedAgainestDeliveryReportUC()
        {
        }

        #endregion

        #region Applying Configuration
        /// <summary>
        /// Reads the stored configuration once and sets grid columns plus FormulaEle, keysList,
        /// valuesList and conditionsList from its child elements; with no configuration or an empty
        /// one, only the built-in columns are added.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (configEle != null && configEle.HasElements)
            {
                foreach (XElement element in configEle.Elements())
                {
                    if (element.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so with one such child
                        // this is the element being looped over.
                        XElement standardColumnsEle = configEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsEle;

                        if (standardColumnsEle != null && standardColumnsEle.HasElements)
                        {
                            // Stored columns exist, so they are merged with the user's required
                            // columns to build the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsEle.Elements().ToList()));
                        }
                        else
                        {
                            // StandardColumns is present but empty; Elements().Elements() steps
                            // from the built-in root through StandardColumns to its Column
                            // elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (element.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnEle = configEle.Element("FormulaColumn");

                        if (formulaColumnEle != null && formulaColumnEle.HasElements)
                        {
                            FormulaEle = formulaColumnEle;
                        }
                    }
                    else if (element.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupByEle in element.Elements())
                        {
                            if (groupByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys element would replace an earlier one, since
                                // each match overwrites the list.
                                keysList = gbh.GetKeysList(groupByEle);
                            }
                            else if (groupByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByEle);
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
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        #endregion

        #region button click events ui and loaded event methods

        #region button click events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }
        #endregion

        #region Get Report Values When View Click
        /// <summary>
        /// Runs only when both dates are set; it fetches rows, fills derived values, filters,
        /// groups and rebinds the grid, or resets everything when nothing comes back.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            //Validation For From date and To Date To Select None At The Same Time
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                //Adding MenuItemId,From Date, To Date to XElement
                XElement xele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.VoucherReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                string filterString = string.Empty;

                // The filter XML carries the menu item id and both dates in yyyyMMdd form, and the
                // stored procedure result is cast back to the report row type.
                List<ProductionJobworkReportData> newlist = dch.GetReportDataList(SPName.uspFa_ProductionJobworkReportsReportGet.ToString(), xele, TransType.ProductionJobworkReports.ToString(),
                     new ProductionJobworkReportData()).Cast<ProductionJobworkReportData>().ToList();

                if (newlist != null && newlist.Count > 0)
                {
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // ToList forces the Select to run, so the lambda's change to each row
                        // happens; without it nothing would be evaluated.
                        newlist.Select(x =>
                        {
                            // For example, Gross 200 with ExchangeRate 1.5 gives GrossInCC 300.
                            x.GrossInCC = x.Gross * x.ExchangeRate;
                            return x;
                        }).ToList();
                    }

                    //Getting Derived Columns From Formula Column
                    if (FormulaEle != null)
                    {
                        newlist.Select(x =>
                        {
                            // Each row is handed to the helper with the formula element to fill
                            // derived columns in place.
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // Conditions and grouping come after the per-row fills, so they see rows
                        // with GrossInCC and formula values already set.
                        newlist = gbh.GetConditionsDataList(newlist, conditionsList).Cast<ProductionJobworkReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping replaces the row list with the rows the helper builds from the
                        // keys and values.
                        newlist = gbh.GroupingTheGivenListByUsingKeysAndValues(newlist, keysList, valuesList, new ProductionJobworkReportData()).Cast<ProductionJobworkReportData>().ToList();
                    }

                    classList = newlist;
                    // Setting ItemsSource to null first makes the grid rebind even when the same
                    // list instance is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;


                    // When conditions or grouping leave no rows, the grid shows one blank row
                    // instead of an empty list.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows came back, so the view model, grid source and classList are reset.
                    ClearReportData();
                }
            }
            else
            {
                // For example, with only the from date picked the prompt asks for the To Date, and
                // with only the to date picked it asks for the From Date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Prompt, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Prompt, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Prompt, "Please Select From Date.");
                }
            }

        }

        #endregion

        #endregion

        #region IReport Members

        //IReport member for report options
        public int ReportOptions()
        {
            //0 for Only print,
            //1 for Both tabil and Print
            return 1;
        }

        //IReport member for View button click 
        public bool ViewReport()
        {
            return true;
        }

        //IReport for Print Design
        public void PrintDesign()
        {
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.PrintPreview.ToString());
            // Blank row objects are passed for each data argument, so the print design opens
            // without real report values.
            npdh.PrintDesignProcess(new ProductionJobworkReportData(), new ProductionJobworkReportData(), new ProductionJobworkReportData(), PrintMode.PrintPreview.ToString());
        }

        //IReport member for Print button click
        public bool PrintReport()
        {
            bool result = PrintMechanism();

            return result;
        }

        //IReport member for Print Event
        private bool PrintMechanism()
        {
            bool isSuccess = false;

            NewPrintHelper nph = new NewPrintHelper(_menuItemId);

            // Printing needs rows from a prior View; otherwise the user is prompted and false is
            // returned.
            if (classList != null && classList.Count > 0)
            {
                // Builds the printable column list from the stored StandardColumns element
                // together with the built-in column XML.
                List<ReportColumnsData> configColumnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());

                isSuccess = nph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, configColumnsList, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Prompt, "Please Select Body.");
            }

            return isSuccess;
        }


        //IReport member for Export button click
        public string ExportReport()
        {
            // Export also depends on classList; with no rows it prompts and returns an empty
            // string.
            if (classList != null && classList.Count > 0)
            {
                return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Prompt, "No Data Found to Export.");

                return string.Empty;
            }
        }

        public bool EmailReport(XElement xele)
        {
            // Email goes straight to the helper without checking classList, using the same grid,
            // summary data and columns as export.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }


        public bool SaveConfigSettings()
        {
            // This local ch is a ConfigHelperForTrans and hides the ConfigurationHelper field
            // inside this method.
            ConfigHelperForTrans ch = new ConfigHelperForTrans();

            // Saves the current grid layout against the menu item, with the built-in columns as
            // reference.
            ch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }

        //IReport members for Refresh Method
        public void RefreshReport()
        {

        }

        //IReport member for Clear Method
        public void ClearReport()
        {
            //Restoring To Initial Values
            dpFromDate.SelectedDate = DateTime.Now;
            // Both dates go back to today before the data reset, so the next View has a full date
            // range.
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();

        }

        #endregion

        #region Clear Report Data and other Methods

        /// <summary>
        /// Replaces the view model with a new one, which is why the options panel and grid must be
        /// rebound to its new objects afterwards.
        /// </summary>
        private void ClearReportData()
        {
            //Restoring To Initial Values
            _viewModel = new ProductionJobworkReportViewModel();

            // Without this rebinding the panel would still point at the old summary data.
            spOptions.DataContext = this._viewModel._summaryData;

            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;

            // Emptying classList makes print and export prompt until the next View.
            classList.Clear();
        }

        /// <summary>
        /// Builds a fresh XML tree on every call, holding 23 Column elements numbered RNo 0 to 22;
        /// Qty is the only column with totals and group sums set, and several columns such as
        /// Currency, Exchange Rate and Executive start hidden.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // TypeId attributes come from MstTypeId enum values converted to integers, attached to
            // the columns that carry one such as Branch, Currency, Location, both storage bins,
            // Voucher Type, Executive and Unit.
            string reportColumnData = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchName).ToString() + "' /><Column RNo='3' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TransCurrency).ToString() + "' /><Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateType).ToString() + "' /><Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='120' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='6' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.LocationName).ToString() + "' /><Column RNo='7' Binding='StorageBin' ColumnName='From Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "'/><Column RNo='8' Binding='ToStorageBin' ColumnName='To Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "'/><Column RNo='9' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='10' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType).ToString() + "' /><Column RNo='11' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() + "' /><Column RNo='12' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='13' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='14' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='15' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='16' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='17' Binding='Grade' ColumnName='Grade' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='18' Binding='AgainestVoucherNo' ColumnName='P V No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='19' Binding='AgainestVoucherDate' ColumnName='P V Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='20' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Unit).ToString() + "' /><Column RNo='21' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='22' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/></StandardColumns></ReportConfigurationData>  ";

            return XElement.Parse(reportColumnData);
        }

        /// <summary>
        /// Gives the grid a list with one empty row rather than no rows, used when filtering leaves
        /// nothing to show.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            List<ProductionJobworkReportData> newlist = new List<ProductionJobworkReportData>();

            newlist.Add(new ProductionJobworkReportData());

            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = newlist;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the user's required columns merged with the built-in ones, not the stored
            // StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart builds its column list the same way as pivot and passes the current grid and
            // summary data.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionInventoryReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print takes both the built-in column XML and the stored StandardColumns
            // element, which may be null.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
