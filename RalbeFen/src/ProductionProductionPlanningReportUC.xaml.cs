/*
 * Runs a production planning report inside a WPF user control. It builds its grid columns from
 * saved configuration or from a built-in column set, loads rows for a chosen date range through a
 * stored procedure call, then applies currency, formula, condition and grouping steps before
 * binding the rows to the grid. The constructor must run ApplyingConfiguration before any View
 * click, because that call fills the formula, condition and grouping fields that the load uses.
 * classList holds the last loaded rows and decides whether print, export and email go ahead.
 * Print, export, email, pivot, chart and layout saving hand the grid, summary data and column XML
 * to the configuration and print helpers.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.Constants;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia.Constants;
using TalleTor;
using TalleTor.FusilEnums;
using RalbeFen.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class ProductionProductionPlanningReportUC : UserControl, IReport
    {
        public int ReportID { get; set; }
        TalleTor.Constants.LandevelMenuItemData _fmData;
        int _menuItemId;
        ProductionProductionReportViewModel _viewModel;
        Dictionary<String, String> filterDict;
        /// <summary>
        /// Rows from the last successful View click. Print, export and email act only when it is
        /// non-empty, and ClearReportData empties it.
        /// </summary>
        List<ProductionProductionReportData> classList;
        GarlaRex.Helpers.ConfigurationHelper ch;
        /// <summary>
        /// FormulaColumn element from saved configuration, set only when it has children. When
        /// non-null, every loaded row is run through it, and export, email, pivot and chart receive
        /// it.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from the GroupByData section. Grouping runs only when
        /// valuesList is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the Conditions section. Loaded rows are filtered only when this
        /// holds at least one entry.
        /// </summary>
        List<PrivoLia.ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element from saved configuration. It stays null when the configuration
        /// has no such section, and print and advanced print combine it with the built-in column
        /// list.
        /// </summary>
        XElement configColumnsListXEle = null;
        GarlaRex.Helpers.ReportConfigGroupByHelper gbh;

        TrailVersionHelper tvh;
        /// <summary>
        /// Column choices for the current menu item. They are merged with either the saved or the
        /// built-in column definitions wherever grid columns are produced.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// Order matters here: helpers and lists are created first, then user columns are read,
        /// then configuration adds columns and sets the formula, conditions and grouping fields,
        /// and only then is the grid bound.
        /// </summary>
        public ProductionProductionPlanningReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new ProductionProductionReportViewModel();
            classList = new List<ProductionProductionReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            gbh = new GarlaRex.Helpers.ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Must come before ApplyingConfiguration, which passes this list into every column
            // merge.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The options panel binds to the summary data, whose from/to date strings are what the
            // View click checks before loading.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.ProductPlanning;
            // The grid starts on the view model's summary source; a View click later replaces it
            // with the loaded rows.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            Loaded += ProductionProductionPlanningReportUC_Loaded;
            dynamicReport.Tag = _fmData;
        }

        /// <summary>
        /// Calls neither InitializeComponent nor any field setup, so every helper and list stays
        /// null; only the constructor taking menu data prepares the control for use.
        /// </summary>
        public ProductionProductionPlanningReportUC()
        {
        }

        private void ProductionProductionPlanningReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Shows a one-based row number in each row header, so the row at index 0 displays "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {

            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reads the saved configuration and dispatches each child element by its name. With no
        /// configuration, or an empty one, the else branch falls back to the built-in column list.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (xele != null && xele.HasElements)
            {
                foreach (XElement item in xele.Elements())
                {

                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement mainStandardColumns = xele.Element("StandardColumns");
                        configColumnsListXEle = mainStandardColumns;
                        if (mainStandardColumns != null && mainStandardColumns.HasElements)
                        {
                            // Merges the user's required columns with the saved Column elements
                            // and adds the result to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, mainStandardColumns.Elements().ToList()));
                        }
                        else
                        {
                            // The saved StandardColumns section is empty, so the built-in columns
                            // are used instead. The first Elements() call reaches StandardColumns
                            // under the ReportConfigurationData root, and the second reaches its
                            // Column entries.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }

                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColumnEle = xele.Element("FormulaColumn");
                        if (FormulaColumnEle != null && FormulaColumnEle.HasElements)
                        {
                            FormulaEle = FormulaColumnEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read. If either appears
                        // twice, the later one replaces the earlier list.
                        foreach (var gitem in item.Elements())
                        {
                            if (gitem.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gitem);
                            }
                            else if (gitem.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gitem);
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

        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer in preview mode for this menu item, passing three empty
        /// report-data instances to the design process.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper printDesignHelperObj = new NewPrintDesignHelper(_menuItemId, PrintMode.PrintPreview.ToString());
            printDesignHelperObj.PrintDesignProcess(new ProductionProductionReportData(), new ProductionProductionReportData(), new ProductionProductionReportData(), PrintMode.PrintPreview.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }

        /// <summary>
        /// Prints only when rows are loaded, using the visible columns worked out from the saved
        /// StandardColumns and the built-in list. With no rows it shows an error and returns false.
        /// </summary>
        private bool PrintMechanism()
        {
            bool result = false;

            NewPrintHelper printReportHelperObj = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                List<ReportColumnsData> columnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                result = printReportHelperObj.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, columnsList, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Body.");
            }
            return result;
        }

        /// <summary>
        /// Returns whatever the export helper gives back for the current grid and summary. With no
        /// rows loaded it shows an error and returns an empty string.
        /// </summary>
        public string ExportReport()
        {
            if (classList != null && classList.Count > 0)
            {
                return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Error, "No Data Found to Export.");
                return String.Empty;
            }
        }


        /// <summary>
        /// Exports the grid and sends it by email through the helper when rows are loaded. With no
        /// rows it returns true without sending anything or showing a message.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            if (classList != null && classList.Count > 0)
            {

                return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }
            return true;
        }

        /// <summary>
        /// Saves the grid's current layout against the built-in column definitions. It always
        /// returns true.
        /// </summary>
        public bool SaveConfigSettings()
        {

            ConfigHelperForTrans chht = new ConfigHelperForTrans();
            chht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Loads report rows for the date range in the summary data, then applies the steps in a
        /// fixed order: currency, formulas, conditions, grouping. Conditions run before grouping,
        /// so grouping only sees rows that passed the filter.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML carries the report's menu id and both dates in yyyyMMdd form. It
                // is passed to the stored procedure call together with the transaction type.
                XElement xele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.ProductPlanning), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                List<ProductionProductionReportData> productionProductionReportDataList = dch.GetReportDataList(SPName.GetProductionReportData.ToString(), xele, TransType.ProductPlanning.ToString(), new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();
                if (productionProductionReportDataList != null && productionProductionReportDataList.Count > 0)
                {
                    if (TalleTor.Constants.LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // ToList forces the lazy Select to run so each row is updated, and the
                        // returned list is discarded. For example, Gross 100 with ExchangeRate 3
                        // gives GrossInCC 300.
                        productionProductionReportDataList.Select(x =>
                        {
                            x.GrossInCC = x.Gross * x.ExchangeRate;
                            return x;
                        }).ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // Computes formula values on each row in place, with the same
                        // discarded-ToList pattern as above.
                        productionProductionReportDataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        productionProductionReportDataList = gbh.GetConditionsDataList(productionProductionReportDataList, conditionsList).Cast<ProductionProductionReportData>().ToList();
                    }

                    // Grouping needs non-null key and value lists and at least one value. An empty
                    // key list with values present still reaches the grouping helper.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        productionProductionReportDataList = gbh.GroupingTheGivenListByUsingKeysAndValues(productionProductionReportDataList, keysList, valuesList, new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();
                    }
                    // The final list becomes classList, which is what print, export and email
                    // later check. The old binding is cleared before the grid is pointed at the
                    // new rows.
                    classList = productionProductionReportDataList;
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Filtering or grouping can leave no rows, so a single blank row is shown
                    // instead of an empty grid.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }

                }
                else
                {
                    // The data source returned no rows, so the view model, grid and classList are
                    // reset.
                    ClearReportData();
                }
            }
            else
            {
                // Picks the message from the date pickers themselves. For example, a From date set
                // with no To date gives "Please Select To Date.", and neither date set asks for
                // both.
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

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Sets both pickers to the current date and time, then drops loaded data and summary
        /// values.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// A fresh view model replaces the summary data, so the options panel is rebound to it. The
        /// grid returns to the new summary source, and classList is emptied so print, export and
        /// email stop.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ProductionProductionReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            classList.Clear();
        }

        /// <summary>
        /// Builds the built-in column definitions as XML, parsing a new tree on every call so
        /// callers never share elements. TypeId attributes take the integer values of MstTypeId
        /// members. Columns with IsHidden='1' start hidden, and only the Qty column has Total='1'.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            String xeleColumnList = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3' TypeId ='" + Convert.ToInt32(MstTypeId.Branches) + "' /><Column RNo='3' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Currency) + "' /><Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateType) + "' /><Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='120' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='7' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Locations) + "' /><Column RNo='8' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Storages) + "' /><Column RNo='9' Binding='Plant' ColumnName='Plant' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Locations) + "' /><Column RNo='10' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList) + "' /><Column RNo='11' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + "' /><Column RNo='12' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Employees) + "' /><Column RNo='13' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='14' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='15' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='16' Binding='Product' ColumnName='Finished Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='17' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='18' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Units) + "' /><Column RNo='19' Binding='Qty' ColumnName='Finished Product Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3' /><Column RNo='20' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(xeleColumnList);

        }

        /// <summary>
        /// Binds the grid to a one-item list holding an empty row; classList is left as it is.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            List<ProductionProductionReportData> plist = new List<ProductionProductionReportData>();
            plist.Add(new ProductionProductionReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = plist;
        }

        /// <summary>
        /// Opens the pivot view from the merged column list, the grid, the summary data, the
        /// built-in column XML and the formula element.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Opens the chart view with the same inputs as the pivot, plus an empty report-data
        /// instance.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionProductionReportData());
        }

        /// <summary>
        /// Advanced print gets both the built-in column XML and the saved StandardColumns element,
        /// which may be null.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
