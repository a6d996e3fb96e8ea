/*
 * Shows a production report for a chosen date range in a configurable grid, and handles the host's
 * report commands: print, export, email, pivot and chart. The constructor reads the saved
 * configuration once. From it, it picks the grid columns, formula columns, group-by keys and
 * values, and filter conditions, and keeps them in fields. Pressing View fetches rows for the
 * selected dates and applies formulas, conditions and grouping in that order. It then binds the
 * result and rebuilds the summary. Printing uses the last list bound into classList, while export,
 * email, pivot and chart work from the grid and the view model's summary data.
 */
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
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
using System.Xml.Linq;
namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ProductionCloseProductionOrderReportUC.xaml
    /// </summary>
    public partial class ProductionCloseProductionOrderReportUC : UserControl, IReport
    {

        /// <summary>
        /// Menu item data passed in by the host; its id and name are handed to the configuration,
        /// printing and export helpers.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        ProductionProductionReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows from the last View that returned data, after filtering and grouping; PrintMechanism
        /// reads this list and ClearReportData empties it.
        /// </summary>
        private List<ProductionProductionReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Formula configuration, set only when the saved FormulaColumn element has children; while
        /// it is null, View skips formula evaluation and the helpers receive null.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys from configuration; grouping during View runs only when the values list
        /// also has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from configuration; an empty list means View applies no filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element, or null when the configuration has none; printing passes
        /// it along with the default layout.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user chose, merged with either the saved or the default layout wherever grid
        /// columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;



        public ProductionCloseProductionOrderReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();

            _menuItemId = _fmData.MenuItemId;

            tvh = new TrailVersionHelper();
            _viewModel = new ProductionProductionReportViewModel();

            classList = new List<ProductionProductionReportData>();

            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            // This must be loaded before ApplyingConfiguration runs, because every column-building
            // branch there merges this list into the layout.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Adds the grid columns and fills the formula, group-by and condition fields before
            // the grid is bound below.
            ApplyingConfiguration();


            // Use of viewmodel object for databiding
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.ProductionCloseProductionOrder;
            // The grid starts bound to the view model's summary data source until View replaces it
            // with classList.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            this.Loaded += ProductionMaterialIndentAgainestProductionOrderReportUC_Loaded;
            dynamicReport.Tag = _fmData;
        }




        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the row at index 0 gets the header "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

       

        private void ProductionMaterialIndentAgainestProductionOrderReportUC_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Runs no initialization, not even InitializeComponent, so every field stays null; members
        /// that use the helpers or the view model need the other constructor.
        /// </summary>
        public ProductionCloseProductionOrderReportUC()
        {
        }

        // Apply the form level configration data
        private void ApplyingConfiguration()
        {
            // The configuration root may be null or have no children; both cases fall to the
            // default column layout in the outer else.
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement xele in configXEle.Elements())
                {
                    // Child elements are matched by exact name; children with other names are
                    // ignored.
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        if (configXEle.Element("StandardColumns") != null)
                        {
                            configColumnsListXEle = configXEle.Element("StandardColumns");
                            if(configColumnsListXEle != null)
                            {
                                // An empty StandardColumns element counts as no layout, so the
                                // default columns are used, although configColumnsListXEle still
                                // holds the empty element.
                                if (configColumnsListXEle.HasElements)
                                {
                                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsListXEle.Elements().ToList()));
                                }
                                else
                                {
                                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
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
                        if (configXEle.Element("FormulaColumn") != null)
                        {
                            XElement tempFormulaEle = configXEle.Element("FormulaColumn");
                            // A FormulaColumn element with no children leaves FormulaEle null, so
                            // no formulas are applied on View.
                            if (tempFormulaEle.HasElements)
                            {
                                FormulaEle = tempFormulaEle;
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; each one
                        // overwrites the list created in the constructor, so if a name repeats,
                        // the later element wins.
                        foreach (XElement xElement in xele.Elements())
                        {
                            if (xElement.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xElement);
                            }
                            else if (xElement.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xElement);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
                // Reached when the configuration has children but no StandardColumns element;
                // without this step no columns would be added to the grid.
                if (configColumnsListXEle == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }


        /**************************************** Start: Button Events *************************************************/

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // The click only starts the fetch; all date checks happen in
            // GetReportValuesWhenViewClick.
            GetReportValuesWhenViewClick();
        }

        #region Methods

        private void GetReportValuesWhenViewClick()
        {
            // Both view-model date strings must be non-empty before any data is fetched; otherwise
            // the date pickers decide which message appears.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML is built from this report's menu id and the two date strings.
                XElement xEleConfigData = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.ProductionCloseProductionOrder), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // The blank ProductionProductionReportData gives the helper the row type to
                // produce; Cast throws InvalidCastException if any returned item is of another
                // type.
                List<ProductionProductionReportData> tempClassList = dch.GetReportDataList(SPName.GetReportData.ToString(), xEleConfigData, TransType.TransList.ToString(), new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();


                // A null or empty result resets the view model and the grid through
                // ClearReportData.
                if (tempClassList != null && tempClassList.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // ToList forces the projection to run, so GetFormulaXeleData is called on
                        // every row now, before conditions and grouping read the rows.
                        List<ProductionProductionReportData> tempbomclasslist = tempClassList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // The conditions can remove every row; an empty result is handled after
                        // binding.
                        tempClassList = gbh.GetConditionsDataList(tempClassList, conditionsList).Cast<ProductionProductionReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping needs a non-null key list and at least one value; for example,
                        // with one key and an empty values list, rows pass through ungrouped.
                        tempClassList = gbh.GroupingTheGivenListByUsingKeysAndValues(tempClassList, keysList, valuesList, new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();
                    }

                    classList = tempClassList;

                    // Setting null first makes the grid rebind even when the new list is the same
                    // instance as before.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Summary values are recomputed from the final list, using the default column
                    // layout and the formula configuration.
                    _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);

                    // When filtering or grouping leaves no rows, a single blank row replaces the
                    // empty list in the grid; classList stays empty, so printing still refuses.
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
                // Example: a From date with no To date gives "Please Select To Date.", and a To
                // date alone gives the From date message.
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

        #region Implementating the IReport Methods

        public int ReportID { get; set; }

        //------Start IReport implementation -------------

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
            // Blank data objects fill all three data arguments, and the design runs in Standard
            // print mode for this menu item.
            NewPrintDesignHelper newPrintDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Standard.ToString());

            newPrintDesignHelper.PrintDesignProcess(new ProductionProductionReportData(), new ProductionProductionReportData(), new ProductionProductionReportData(), PrintMode.Standard.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }



        private bool PrintMechanism()
        {
            bool returnvalue = false;
            NewPrintHelper newPrintHelper = new NewPrintHelper(_menuItemId);
            // Printing needs rows from an earlier View; with none, it shows a message and returns
            // false.
            if (classList != null && classList.Count > 0)
            {
                // Visible columns come from the saved layout, which is null when none was
                // configured, together with the default layout.
                List<ReportColumnsData> rcdTestList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());

                returnvalue = newPrintHelper.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, rcdTestList, spOptions);
            }
            else
            {

                msh.MessageBox(MessageType.Information, "Please Select Body.");
            }
            return returnvalue;
        }        

        public string ExportReport()
        {
            // Export works from the grid, the view model's summary data source and the default
            // layout, not from classList.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Takes the same inputs as ExportReport, plus the menu id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();
            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            // Returns true in every case.
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A fresh view model discards the old summary values; spOptions and the grid must be
            // rebound because they still point at the previous instance.
            _viewModel = new ProductionProductionReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            // Clears the list in place, so any other reference to the same list instance is
            // emptied too.
            classList.Clear();
        }

        //------End IReport implementation -------------

        public XElement GetColumnXElementList()
        {
            // Default layout with 19 Column elements, RNo 0 to 18, of which seven (Currency,
            // ExchangeRateType, ExchangeRate, VoucherType, Executive, RefBillNo, RefBillDate)
            // start hidden; TypeId attributes are MstTypeId values written as integers. Callers
            // walk root, then StandardColumns, then Column, which is why they call Elements()
            // twice.
            string returnString = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' /><Column RNo='3' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Currency).ToString() + "' /><Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateType).ToString() + "' /><Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='120' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='6' Binding='Plant' ColumnName='Plant' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Plant).ToString() + "' /><Column RNo='7' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType).ToString() + "' /><Column RNo='8' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() + "' /><Column RNo='9' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='10' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='11' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='12' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='13' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='14' Binding='Grade' ColumnName='Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='15' Binding='AgainestVoucherNo' ColumnName='P V No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='16' Binding='AgainestVoucherDate' ColumnName='P V Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='17' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Units).ToString() + "' /><Column RNo='18' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/></StandardColumns></ReportConfigurationData>  ";
            // Parsed anew on each call, so every caller gets its own tree and changes to one copy
            // do not reach another.
            return XElement.Parse(returnString);
        }


        // to Add New Row in Details Grid

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Binds a list holding one blank record, so the grid shows a single empty row instead
            // of none.
            List<ProductionProductionReportData> newTabbedFilterList = new List<ProductionProductionReportData>();
            newTabbedFilterList.Add(new ProductionProductionReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = newTabbedFilterList;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart build their column list from the default layout merged with the
            // user's columns, not from the saved StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionProductionReportData());
        }

        public bool AdvPrintReport()
        {
            // Unlike pivot and chart, advanced print also receives the saved layout, which may be
            // null.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }

}
