/*
 * Estimates the raw materials needed to finish pending production and shows them in a configurable
 * DevExpress grid. On construction the control loads the user's branches and applies a stored
 * layout covering columns, colour rules, formulas, group-by and conditions, or falls back to the
 * built-in column list when no layout is stored. On View it fetches pending product rows for the
 * chosen dates and asks the database for each product's raw-material breakdown. It then expands
 * every pending row into a header row, one row per raw material and a blank separator row. Finally
 * it formats, filters, groups and applies formulas before binding the rows to the grid; print,
 * export, email, pivot and chart delegate to the shared helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TalleTor.Constants;
using TalleTor.Helpers;
using ZendaVan;
using PrivoLia;
using GarlaRex;
using ValdaVio;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System.Xml.Linq;
using FensaLia;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using GarlaRex.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ProductionRawMaterialEstimationReportUC.xaml
    /// </summary>
    public partial class ProductionRawMaterialEstimationReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed by the host; supplies the menu item id used for configuration lookup,
        /// printing, export and layout saving.
        /// </summary>
        LandevelMenuItemData _fmData = null;
        int _menuItemId = 0;
        DynamicPendingsReportViewModel _viewModel;
        /// <summary>
        /// Working list built by GetReportDataForRawMaterial and then post-processed on View; after
        /// View, classList refers to this same list.
        /// </summary>
        List<DynamicPendingsReportData> finalList = null;
        List<DynamicPendingsReportData> classList = null;
        ConfigurationHelper ch = null;
        DataConnHelper dch = null;
        /// <summary>
        /// Stays null unless the stored configuration has a non-empty FormulaColumn element; the
        /// View, print and export paths pass it along or skip formulas when it is null.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Group-by keys and values read from GroupByData; grouping runs only when valuesList is
        /// non-empty.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// StandardColumns element from the stored configuration, or null when none was loaded;
        /// handed to the print fallback.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh = null;
        TrailVersionHelper tvh = null;
        MSGHelper msh;
        List<XElement> userRequiredColumnsList = null;
        /// <summary>
        /// Replaced by a fresh "Columns" element inside ApplyingConfiguration, so this initial
        /// "ColumnsData" element is not the one that ends up in Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        public ProductionRawMaterialEstimationReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new DynamicPendingsReportViewModel();
            finalList = new List<DynamicPendingsReportData>();
            classList = new List<DynamicPendingsReportData>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            // Must be loaded before ApplyingConfiguration, which merges these user-required
            // columns into whichever column list it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            // Runs after the branch combo is filled and before Tag is set, so Tag receives the
            // colour-rule element built here.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.ProductionRawMaterialEstimationReport;
            dynamicReport.Tag = _fmData;
            this.Loaded += ProductionRawMaterialEstimationReportUC_Loaded;
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Any change of branch selection discards the shown results, so the user must press View
        /// again; the grid is unbound and its total summary recomputed.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<DynamicPendingsReportData>();
            if (classList.Count == 0)
            {
                classList.Add(new DynamicPendingsReportData());
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.UpdateTotalSummary();
            }
        }

        private void ProductionRawMaterialEstimationReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Parameterless constructor sets nothing up: InitializeComponent is not called and every
        /// field keeps its initializer, so only colorsColumnXEle is non-null.
        /// </summary>
        public ProductionRawMaterialEstimationReportUC()
        {

        }

        /// <summary>
        /// Dispatches on the name of each child of the stored configuration; when no configuration
        /// or an empty one comes back, the grid gets the default columns from
        /// GetColumnXElementList.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement resultForConfigReportData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Rebuilt on each call so colour rules from an earlier configuration do not carry
            // over.
            colorsColumnXEle = new XElement("Columns");
            if (resultForConfigReportData != null && resultForConfigReportData.HasElements)
            {


                foreach (var item in resultForConfigReportData.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement tmpCnfigColumnsListXEle = resultForConfigReportData.Element("StandardColumns");
                        configColumnsListXEle = tmpCnfigColumnsListXEle;
                        if (tmpCnfigColumnsListXEle != null && tmpCnfigColumnsListXEle.HasElements)
                        {

                            // The stored column list is merged with the user-required columns
                            // before the grid columns are created.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, tmpCnfigColumnsListXEle.Elements().ToList()));

                            foreach (var ite in tmpCnfigColumnsListXEle.Elements())
                            {
                                // Only columns that carry a ColumnColor or RowColor child are
                                // collected; btnView_Click passes this set to
                                // AssignRowAndCellStyle.
                                if ((ite.Element("ColumnColor") != null || ite.Element("RowColor") != null) && ite.HasElements)
                                {
                                    colorsColumnXEle.Add(ite);
                                }
                            }
                        }
                        else
                        {
                            // First Elements() yields StandardColumns and the second yields its
                            // Column elements, which gives the same shape as the stored list.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement tmpFormulaEle = resultForConfigReportData.Element("FormulaColumn");
                        if (tmpFormulaEle != null && tmpFormulaEle.HasElements)
                        {
                            FormulaEle = tmpFormulaEle;
                        }

                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var node in item.Elements())
                        {
                            if (node.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys node would overwrite an earlier one; each of
                                // these lists holds only the last match.
                                keysList = gbh.GetKeysList(node);
                            }
                            else if (node.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(node);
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

        /// <summary>
        /// Row and cell styles are attached before the data is fetched, so the colour rules apply
        /// when the new rows are bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {

            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Only branches ticked in the check-box combo count; View needs at least one of them,
            // plus both dates as yyyyMMdd strings.
            List<ReportSelectionCommonMstData> branchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) && branchList != null && branchList.Count > 0)
            {
                XElement InputPendingsReportXEle = _viewModel.GetProductionRawMaterialEstReportXElement(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, 
                    Convert.ToInt32(PendingType.ProductionRawMaterialEstimationReport));
                List<DynamicPendingsReportData> filterList = new List<DynamicPendingsReportData>();
                // Pending rows come from the inventory stored procedure and are cast back from the
                // generic result list.
                filterList = dch.GetReportDataList(SPName.FUSILSP_INVENTORY.ToString(), InputPendingsReportXEle, TransType.FUSILSP_INVENTORY_REPORT_DATA.ToString(), new DynamicPendingsReportData()).Cast<DynamicPendingsReportData>().ToList();
                if (filterList != null && filterList.Count > 0)
                {
                    GetReportDataForRawMaterial(filterList);
                    // If the raw-material lookup returned nothing usable, finalList is left empty,
                    // so the plain pending rows are shown instead.
                    if (finalList.Count == 0)
                        finalList.AddRange(filterList);
                    // Select with side effects is forced by ToList; only non-zero values get a
                    // three-decimal string, so RawQty 2.5 becomes "2.500" while a zero keeps its
                    // default string.
                    finalList.Select(x => { if (x.CF != 0) x.CFAsStr = x.CF.ToString("0.000"); if (x.RaisedQty != 0) x.RaisedQtyAsStr = x.RaisedQty.ToString("0.000"); if (x.PendingQty != 0) x.PendingQtyAsStr = x.PendingQty.ToString("0.000"); if (x.RawCF != 0) x.RawCFAsStr = x.RawCF.ToString("0.000"); if (x.RawQty != 0) x.RawQtyAsStr = x.RawQty.ToString("0.000"); if (x.Qty != 0) x.QtyAsStr = x.Qty.ToString("0.000"); return x; }).ToList();

                    if (conditionsList.Count > 0)
                    {
                        // Conditions run before grouping, so grouping only sees rows that passed
                        // them.
                        finalList = gbh.GetConditionsDataList(finalList, conditionsList).Cast<DynamicPendingsReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        finalList = gbh.GroupingTheGivenListByUsingKeysAndValues(finalList, keysList, valuesList, new DynamicPendingsReportData()).Cast<DynamicPendingsReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // Formula columns are evaluated per row after grouping, so they apply to
                        // the grouped rows.
                        finalList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    classList = finalList;
                    // Setting ItemsSource to null first forces the grid to rebind even when the
                    // same list instance is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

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
                // The warning is chosen from the date pickers, not the summary strings; when both
                // pickers have dates, the missing input is taken to be the branch selection.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.WARNING, "Please Select From Date and To Date.");
                }
                else if (!dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.WARNING, "Please Select To Date.");
                }
                else if (!dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.WARNING, "Please Select From Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.WARNING, "Please Select Branch.");
                }
            }

        }

        /// <summary>
        /// Builds one request of distinct product ids, for example rows with ProductId 5, 5 and 7
        /// give two ProductData nodes. It then walks every pending row, duplicates included,
        /// producing a header row, the matching raw-material rows and an empty separator row.
        /// </summary>
        private void GetReportDataForRawMaterial(List<DynamicPendingsReportData> filterList)
        {
            // Cleared first so results of an earlier View do not accumulate; it stays empty when
            // the database returns no output or no elements.
            finalList.Clear();
            List<long> ProductIdList = filterList.Select(x => x.ProductId).Distinct().ToList();
            if (ProductIdList != null && ProductIdList.Count > 0)
            {
                XElement productListXEle = new XElement("Data");
                foreach (var productId in ProductIdList)
                {
                    productListXEle.Add(new XElement("ProductData", new XAttribute("ProductId", productId)));
                }
                string resultOutput = dch.GetResultFromDataBase(SPName.FUSILSP_INVENTORY.ToString(), productListXEle, TransType.FUSILSP_PRODUCT_RAW_MATERIAL_ESTIMATION.ToString());
                if (!string.IsNullOrEmpty(resultOutput))
                {
                    XElement resultXEle = XElement.Parse(resultOutput);
                    if (resultXEle != null && resultXEle.HasElements)
                    {
                        foreach (var ite in filterList)
                        {
                            var itemToCopy = ite;
                            // The header row copies Product, Unit, CF, RaisedQty and PendingQty;
                            // ProductId is not copied, so later steps cannot see it on these rows.
                            DynamicPendingsReportData tmpData = new DynamicPendingsReportData();
                            tmpData.Product = itemToCopy.Product;
                            tmpData.Unit = itemToCopy.Unit;
                            tmpData.CF = itemToCopy.CF;
                            tmpData.RaisedQty = itemToCopy.RaisedQty;
                            tmpData.PendingQty = itemToCopy.PendingQty;
                            finalList.Add(tmpData);
                            // Raw rows are matched by their ProductId attribute; every returned
                            // ProductData node needs a numeric ProductId, or Convert.ToInt64
                            // throws.
                            List<XElement> rawList = resultXEle.Elements("ProductData").Where(x => Convert.ToInt64(x.Attribute("ProductId").Value).Equals(ite.ProductId)).ToList();
                            if (rawList != null && rawList.Count > 0)
                            {
                                foreach (XElement xle in rawList)
                                {
                                    // Raw rows fill only the raw fields, so in the grid they
                                    // appear under their product's header row with the product
                                    // columns empty.
                                    DynamicPendingsReportData tmpDataForRaw = new DynamicPendingsReportData();
                                    if (xle.Attribute("RawProduct") != null)
                                        tmpDataForRaw.RawProduct = xle.Attribute("RawProduct").Value;
                                    if (xle.Attribute("Unit") != null)
                                        tmpDataForRaw.RawUnit = xle.Attribute("Unit").Value;
                                    if (xle.Attribute("CF") != null)
                                        tmpDataForRaw.RawCF = Convert.ToDecimal(xle.Attribute("CF").Value);
                                    if (xle.Attribute("BaseQty") != null)
                                        tmpDataForRaw.RawQty = Convert.ToDecimal(xle.Attribute("BaseQty").Value);
                                    // Estimated quantity is pending quantity times base quantity
                                    // per unit, for example PendingQty 10 with BaseQty 0.25 gives
                                    // Qty 2.5; without a BaseQty attribute it stays 0.
                                    tmpDataForRaw.Qty = tmpData.PendingQty * tmpDataForRaw.RawQty;
                                    finalList.Add(tmpDataForRaw);
                                }
                            }
                            // Empty separator row between product blocks; it also goes through the
                            // later formatting, conditions and grouping.
                            finalList.Add(new DynamicPendingsReportData());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Default layout of 14 columns, RNo 0 to 13. The numeric Qty-type columns are hidden and
        /// carry totals and group sums, while their AsStr twins hold the formatted text. The two
        /// unit columns carry the Unit master type id, and the XML is parsed fresh on every call.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string resultString = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='1' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" +
Convert.ToInt32(MstTypeId.Unit).ToString() + @"'/><Column RNo='2' Binding='CFAsStr' ColumnName='CF' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='RaisedQty' ColumnName='R Qty' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='4' Binding='RaisedQtyAsStr' ColumnName='Raised Qty' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' /><Column RNo='5' Binding='PendingQty' ColumnName='P Qty' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='6' Binding='PendingQtyAsStr' ColumnName='Pending Qty' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' /><Column RNo='7' Binding='RawProduct' ColumnName='Raw Material' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='8' Binding='RawUnit' ColumnName='Raw Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" +
Convert.ToInt32(MstTypeId.Unit).ToString() + @"'/><Column RNo='9' Binding='RawCFAsStr' ColumnName='Raw CF' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='10' Binding='RawQty' ColumnName='B Qty' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='11' Binding='RawQtyAsStr' ColumnName='Base Qty' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' /><Column RNo='12' Binding='Qty' ColumnName='E Qty' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='13' Binding='QtyAsStr' ColumnName='Estimated Qty' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(resultString);
        }

        #region IReport interface methods

        public int ReportID { get; set; }
        public int ReportOptions() { return 1; }
        public bool ViewReport() { return true; }

        /// <summary>
        /// Opens the print designer in F3 mode with three new, empty data objects.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(this._menuItemId, PrintMode.F3.ToString());
            pdh.PrintDesignProcess(new DynamicPendingsReportData(), new DynamicPendingsReportData(), new DynamicPendingsReportData(), PrintMode.F3.ToString());



        }
        /// <summary>
        /// Tries the DevExpress print first and falls back to the configuration helper's print path
        /// only when that returns false.
        /// </summary>
        public bool PrintReport()
        {
            NewPrintHelper ph = new NewPrintHelper(_menuItemId);
            if (!ph.DevexpressPrint(this.dynamicReport, this))
            {
                return ch.PrintMechanismForDevExpressReports(this._menuItemId, this, this.dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);

            }
            else
                return true;
        }
        public bool AdvPrintReport()
        {
            NewPrintHelper ph = new NewPrintHelper(_menuItemId);
            return ph.AdvancedDevexpressPrint(this.dynamicReport, this);
        }
        /// <summary>
        /// Collects the grid rows filtered for printing and prints them with the visible columns;
        /// warns when no rows are selected.
        /// </summary>
        private bool PrintMechanism()
        {
            bool result = false;
            NewPrintHelper printDesignHelper = new NewPrintHelper(this._menuItemId);
            List<object> list = new List<object>();
            list = ch.FilteredListForPrinting(this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            if (list != null && list.Count > 0)
            {
                List<PrivoLia.ReportColumnsData> _visibleSelectedColumnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                result = printDesignHelper.PrintProcessForReports(_viewModel._summaryData, (IEnumerable<object>)list, _viewModel._summaryData, true, _visibleSelectedColumnsList, spOptions);
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.WARNING, "Please Select Body.");
            }
            return result;
        }
        public string ExportReport()
        {
            // Exports with header and summary values, using the default column list, the formulas
            // and the menu item name as the title.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Saves the grid's current layout against the default column list and always reports
        /// success.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets both date pickers to the current date and time, then clears results and branch
        /// choices.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// A new view model resets summary data and branch selections; spOptions and the combo are
        /// rebound to it so the UI drops the old values.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new DynamicPendingsReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            comboBranch.Text = string.Empty;
            dynamicReport.dgReport.ItemsSource = null;
            // After a View, classList and finalList are the same list, so this empties both.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        /// <summary>
        /// Pivot and chart build on the default column list merged with the user-required columns,
        /// not on the stored configuration's columns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicPendingsReportData());
        }
    }
}
