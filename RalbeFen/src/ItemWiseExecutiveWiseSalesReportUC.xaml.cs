/*
 * Builds an item-wise, executive-wise sales report as a WPF user control that the host's report
 * framework drives through IReport. The constructor reads the menu item's stored configuration XML
 * and gets from it the grid columns, the colored columns, the grouping keys and values, the row
 * conditions and the formula columns; when no column layout is stored it uses the built-in one.
 * Clicking View sends the view model's filter XML to a stored procedure. It then converts
 * currency, applies conditions, groups and evaluates formulas, in that order, before binding the
 * rows to the grid. Pivot, chart, print, export, email and layout saving pass the grid, the
 * summary data and the column XML on to ConfigurationHelper and related helpers.
 */
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Newtonsoft.Json;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;
using static TalleTor.Constants.LoginUserOptions;

namespace RalbeFen
{
    public partial class ItemWiseExecutiveWiseSalesReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item the report was opened from; its MenuItemId and MenuItemName key the
        /// configuration, print design and export title.
        /// </summary>
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Holds the date and executive filters and the summary data; ClearReportData replaces it,
        /// so spOptions must be rebound whenever it is swapped.
        /// </summary>
        ItemWiseExecutiveWiseSalesReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; reassigned on each View and emptied by
        /// ClearReportData.
        /// </summary>
        List<ItemWiseExecutiveWiseSalesReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// Stays null unless the configuration holds a non-empty FormulaColumn element; a null
        /// value makes View skip formula evaluation.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping runs only when valuesList is non-empty, so keys alone have no effect.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// An empty list makes View skip condition filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Stored StandardColumns element, kept even when it is empty; null when the configuration
        /// has none, and passed as such to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        MSGHelper msh;
        int _menuItemId = 0;
        /// <summary>
        /// The initial "ColumnsData" element is replaced by a new "Columns" element in
        /// ApplyingConfiguration, before the constructor copies it into Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Columns the user chose for this menu item; merged with the standard or default column
        /// list every time columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        public ItemWiseExecutiveWiseSalesReportUC(LandevelMenuItemData fmData)
        {
            // Loads the XAML first, so comboExecutive, spOptions and dynamicReport exist before
            // the lines below use them.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new ItemWiseExecutiveWiseSalesReportViewModel();
            classList = new List<ItemWiseExecutiveWiseSalesReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Must be filled before ApplyingConfiguration, which merges it into every column list
            // it builds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Runs after ch and gbh are created because both are used while the configuration is
            // parsed.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += ItemWiseExecutiveWiseSalesReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration so Tag refers to the rebuilt "Columns" element of
            // colored columns, not the initial one.
            Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Sets nothing up: the XAML is not loaded and every field stays null, so the report
        /// methods depend on the LandevelMenuItemData constructor.
        /// </summary>
        public ItemWiseExecutiveWiseSalesReportUC()
        {
        }

        private void ItemWiseExecutiveWiseSalesReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Called on Loaded rather than in the constructor, because focus can only be applied
            // once the controls are in the visual tree.
            ch.ControlFocusApplying(spOptions);
        }

        #region Methods

        /// <summary>
        /// Each top-level child of the configuration is matched by name. StandardColumns supplies
        /// grid columns and colored columns, FormulaColumn sets FormulaEle, GroupByData fills
        /// keysList and valuesList, and Conditions fills conditionsList. Children with other names
        /// are ignored.
        /// </summary>
        private void ApplyingConfiguration() // to get all columns format and various keys and values for groupby and formula actions from Configuration DB STRING.
        {
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Replaced before parsing so that only colored columns from this configuration are
            // collected.
            colorsColumnXEle = new XElement("Columns");
            if (configEle != null && configEle.HasElements)
            {
                // getting various keys and values for groupby and formula actions from Configuration DB STRING.

                foreach (XElement xChild in configEle.Elements()) // to get all columns format from Configuration DB STRING.
                {
                    if (xChild.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnsEle = configEle.Element("StandardColumns"); // Standard Columns as per Configuration DB STRING.
                        configColumnsListXEle = standardColumnsEle;
                        if (standardColumnsEle != null && standardColumnsEle.HasElements)
                        {
                            // Grid columns come from the stored standard columns, merged with the
                            // user-required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsEle.Elements().ToList()));

                            foreach (XElement ele in standardColumnsEle.Elements())
                            {
                                // Only a column with a ColumnColor or RowColor child goes into
                                // colorsColumnXEle, which btnView_Click later uses for row and
                                // cell styles.
                                if ((ele.Element("ColumnColor") != null || ele.Element("RowColor") != null) && ele.HasElements)
                                {
                                    colorsColumnXEle.Add(ele);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element without children falls back to the
                            // built-in layout instead of leaving the grid without columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xChild.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnsEle = configEle.Element("FormulaColumn"); // Forumula Columns as per Configuration DB STRING.
                        if (formulaColumnsEle != null && formulaColumnsEle.HasElements)
                        {
                            FormulaEle = formulaColumnsEle;
                        }
                    }
                    else if (xChild.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement child in xChild.Elements())
                        {
                            if (child.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Each GroupByKeys or GroupByValues child overwrites the earlier
                                // list, so a repeated element leaves only the last one in effect.
                                keysList = gbh.GetKeysList(child);
                            }
                            if (child.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(child);
                            }
                        }
                    }
                    else if (xChild.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xChild);
                    }
                }
                // Covers a configuration that has elements but no StandardColumns; the loop above
                // added no columns in that case.
                if (configEle.Element("StandardColumns") == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                // No configuration, or an empty one, uses the built-in layout; FormulaEle stays
                // null and the group and condition lists stay empty.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a fresh tree on every call, so each caller gets its own copy. The root is
        /// ReportConfigurationData wrapping StandardColumns, which is why callers use
        /// .Elements().Elements() to reach the 24 Column elements, RNo 0 to 23. TypeId values are
        /// taken from MstTypeId enum members rather than written as literals.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string strXml = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + ((int)MstTypeId.Branch).ToString() + @"' /><Column RNo='1' Binding='BranchZone' ColumnName='BranchZone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + ((int)MstTypeId.BranchZone).ToString() + @"' /><Column RNo='2' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/><Column RNo='3' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='ProductBrand' ColumnName='Product Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + ((int)MstTypeId.ProductBrand).ToString() + @"' /><Column RNo='6' Binding='ProductCategory' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + ((int)MstTypeId.ProductCategory).ToString() + @"' /><Column RNo='7' Binding='ProductType' ColumnName='Product Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + ((int)MstTypeId.ProductType).ToString() + @"' /><Column RNo='8' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='9' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='MRPAmt' ColumnName='MRP Amt' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='11' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='12' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='13' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='14' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='15' Binding='DiscInCC' ColumnName='Disc In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='16' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='17' Binding='VATInCC' ColumnName='VAT In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='18' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='STInCC' ColumnName='CGST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='20' Binding='CST' ColumnName='IGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='21' Binding='CSTInCC' ColumnName='IGST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='22' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='23' Binding='NetInCC' ColumnName='Net In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(strXml);
        }

        private void btnView_Click(object sender, RoutedEventArgs e) // to viewing the actual data in reportdatagrid.
        {
            // Row and cell styles are applied from the colored columns before the data is fetched
            // and bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // The date strings come from the view model. If either one is empty, nothing is
            // fetched and a message names the missing date instead.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement sXml = _viewModel.GetReportFilterXElementForSalesExecutive();

                // The result is cast element by element to the report row type; the empty instance
                // passed in tells the helper which type to build.
                List<ItemWiseExecutiveWiseSalesReportData> ReportList = (dch.GetReportDataList(SPName.FGetItemWiseExecutiveWiseSales.ToString(), sXml, TransType.SlsSalesReport.ToString(), new ItemWiseExecutiveWiseSalesReportData())).Cast<ItemWiseExecutiveWiseSalesReportData>().ToList();

                if (ReportList != null && ReportList.Count > 0)
                {
                    if (RequiredCurrencyCalculations)
                    {
                        // Select is used only for its side effect, and ToList forces it to run
                        // over every row, changing each row in place. For example, Gross 100 with
                        // ExchangeRate 0.5 gives GrossInCC 50. RequiredCurrencyCalculations comes
                        // from the statically imported LoginUserOptions.
                        ReportList.Select(x => { x.GrossInCC = x.Gross * x.ExchangeRate; x.VATInCC = x.VAT * x.ExchangeRate; x.DiscInCC = x.Disc * x.ExchangeRate; x.NetInCC = x.Net * x.ExchangeRate; return x; }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // Conditions run before grouping, so rows they remove are not counted in
                        // any group.
                        ReportList = (gbh.GetConditionsDataList(ReportList, conditionsList)).Cast<ItemWiseExecutiveWiseSalesReportData>().ToList(); // to get the filtering conditions.
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping runs after currency conversion, so the rows it receives already
                        // carry the converted values; the empty instance gives the type for the
                        // grouped rows.
                        ReportList = (gbh.GroupingTheGivenListByUsingKeysAndValues(ReportList, keysList, valuesList, new ItemWiseExecutiveWiseSalesReportData())).Cast<ItemWiseExecutiveWiseSalesReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // Formulas run last and are evaluated on the grouped rows, with each row
                        // changed in place as in the currency step.
                        ReportList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    classList = ReportList;
                    // Setting ItemsSource to null first makes the grid rebind even when the same
                    // list object is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The fetch returned rows, but conditions or grouping can still leave none;
                    // the grid is then cleared.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // When the procedure returns no rows, the view model and summary are reset as
                    // well as the grid.
                    ClearReportData();
                }
            }
            else
            {
                // The message is chosen from the date pickers: if neither has a value, both dates
                // are asked for; if the from-date has a value, the to-date is the one asked for;
                // otherwise the from-date is.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.LargeMessage, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.LargeMessage, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.LargeMessage, "Please Select From Date.");
                }
            }
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot always uses the built-in layout merged with the user columns, not the stored
            // StandardColumns, together with the rows now in the grid.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Charting gets the same built-in column list as pivot, plus an empty row object
            // passed to ChartProcess.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesPartyWiseReportsData());
        }

        #endregion

        #region IReport Interface Functions

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Marks the report as a generic type to the host framework.
            return (int)ReportType.Generic;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The same print mode string goes to both the constructor and PrintDesignProcess.
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Print.ToString());
            // Empty row instances are passed as the design data.
            printDesignHelper.PrintDesignProcess(new ItemWiseExecutiveWiseSalesReportData(), new ItemWiseExecutiveWiseSalesReportData(), new ItemWiseExecutiveWiseSalesReportData(), ValdaVio.PrintMode.Print.ToString());
        }

        public bool PrintReport()
        {
            // configColumnsListXEle is null when the configuration had no StandardColumns, and
            // spOptions is passed along with the summary data.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // The export title comes from the menu item name, and the header and summary come from
            // the view model's summary data and spOptions.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData,spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The file is built the same way as ExportReport and is addressed by menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Saves the current grid layout against the built-in columns and always reports
            // success.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both dates are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = System.DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model drops the previous filters and summary, so spOptions is rebound to
            // the new summary data on the next line.
            _viewModel = new ItemWiseExecutiveWiseSalesReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The list is cleared in place after the grid is detached from it.
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only the grid binding is removed here; classList still holds the empty result that
            // View assigned.
            dynamicReport.dgReport.ItemsSource = null;// to clear all rows software or data grid while changing the data. 
        }

        #endregion

    }
}
