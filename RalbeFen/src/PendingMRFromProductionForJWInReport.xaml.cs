/*
 * Shows a WPF report of pending production jobwork items: rows are loaded through a data helper
 * and shown in a dynamic grid. The constructor reads the menu item's stored configuration to pick
 * grid columns, formula columns, filter conditions and group-by keys and values. When no
 * configuration exists, it falls back to a built-in 26-column layout. Pressing View checks that
 * both dates are set and fetches rows for the range. It then applies currency conversion,
 * formulas, conditions and grouping, in that order, before binding the result. Print, export,
 * email, pivot and chart hand the grid, summary data and column layouts to the shared
 * configuration helper.
 */
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.ControlFactory;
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
using System.Xml.Linq;

namespace RalbeFen
{
    public partial class PendingMRFromProductionForJWInReport : IReport
    {
        #region Private Variables

        /// <summary>
        /// Menu data passed to the constructor; its MenuItemId and MenuItemName feed the
        /// configuration, print and export calls.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData;
        int _menuItemId;
        ProductionJobworkInReportViewModel _viewModel;

        Dictionary<string, string> filterDict;

        List<ProductionJobworkInReportData> classList;

        GarlaRex.Helpers.ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// Stays null unless the stored configuration has a FormulaColumn element with children,
        /// and formulas run only when it is set.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values come from the GroupByData configuration; grouping runs only
        /// when valuesList is non-null and has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;

        /// <summary>
        /// Filter rules from the Conditions configuration; an empty list skips the conditions step
        /// on View.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Holds the stored StandardColumns element, even if it has no children; it stays null when
        /// the configuration has no such element.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;

        MSGHelper msh;

        /// <summary>
        /// Columns the user chose to keep, merged with each default or stored column list before
        /// the grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        #endregion
        public PendingMRFromProductionForJWInReport(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = _fmData.MenuItemId;

            tvh = new TrailVersionHelper();
            _viewModel = new ProductionJobworkInReportViewModel();
            classList = new List<ProductionJobworkInReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Must be loaded before ApplyingConfiguration, which passes this list into every
            // column merge.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The options panel binds to the view model's summary data, so the date strings
            // checked on View come from this binding.
            spOptions.DataContext = _viewModel._summaryData;

            // Sets the grid's transaction id to the PendingMRFromProductionJWIn menu constant,
            // while the data filter on View uses ProductionJobworkIn.
            dynamicReport.dgReport.TransactionId = MenuItemId.PendingMRFromProductionJWIn;

            this.dynamicReport.Tag = _fmData;
        }

        /// <summary>
        /// Builds no controls and sets no fields; only the fmData constructor prepares the report
        /// for use.
        /// </summary>
        public PendingMRFromProductionForJWInReport()
        {
        }

        private void dgReport_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // Gives each row a 1-based number in its header, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Walks the top-level children of the stored configuration and routes each one by element
        /// name to the matching column, formula, group-by or condition state.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xEle = ch.GetConfigurationData(_fmData, (int)this._fmData.MenuItemId);
            // A missing or childless configuration goes to the else branch, which builds the grid
            // from the built-in layout.
            if (xEle != null && xEle.HasElements)
            {
                foreach (XElement xele in xEle.Elements())
                {

                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement xEleInner = xEle.Element("StandardColumns");
                        this.configColumnsListXEle = xEleInner;
                        if (xEleInner != null && xEleInner.HasElements)
                        {
                            // Stored columns with children are merged with the user's required
                            // columns and added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, xEleInner.Elements().ToList<XElement>()));
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in layout;
                            // Elements().Elements() steps from the root through StandardColumns to
                            // its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement xEleInner = xEle.Element("FormulaColumn");
                        if (xEleInner != null && xEleInner.HasElements)
                        {
                            this.FormulaEle = xEleInner;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other child
                        // name is ignored.
                        foreach (XElement xeleInnet in xele.Elements())
                        {
                            if (xeleInnet.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xeleInnet);
                            }
                            else if (xeleInnet.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xeleInnet);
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
                dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()));
            }
        }

        private void btnView_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Both date strings on the summary data must be non-null and non-empty before any data
            // is fetched.
            if (this._viewModel._summaryData.FromDateAsyyyyMMdd != null && this._viewModel._summaryData.FromDateAsyyyyMMdd != string.Empty
                    && this._viewModel._summaryData.ToDateAsyyyyMMdd != null && this._viewModel._summaryData.ToDateAsyyyyMMdd != string.Empty)
            {
                // The filter takes the date strings from the two pickers, the Pending type, and
                // the ProductionJobworkIn menu id as a long.
                var ReportFilterXElement = _viewModel.GetPendingReportFilterXElement(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr, Convert.ToInt32(PendingType.Pending), (long)Convert.ToInt32(MenuItemId.ProductionJobworkIn));

                string tableName = string.Empty;

                // The helper's result is cast to List<object>, and each element is then cast to
                // the row type; a different runtime type would throw InvalidCastException here.
                List<ProductionJobworkInReportData> list = ((List<object>)this.dch.GetReportDataList(SPName.REPORT_PRODUCTIONSUB.ToString(), ReportFilterXElement, TransType.FilterData.ToString(), new ProductionJobworkInReportData())).Cast<ProductionJobworkInReportData>().ToList<ProductionJobworkInReportData>(); ;

                // A null or empty result clears the whole report, including the summary data,
                // instead of just emptying the grid.
                if (list != null && list.Count > 0)
                {
                    // Computes the company-currency gross per row; for example, Gross 500 at
                    // ExchangeRate 2 gives GrossInCC 1000.
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // Select is lazy, so ToList forces the lambda to run; each row object is
                        // changed in place and the new list is discarded.
                        list.Select(x =>
                        {
                            x.GrossInCC = x.Gross * x.ExchangeRate;
                            return x;
                        }).ToList();
                    }

                    //Formula Calculations Part
                    if (FormulaEle != null)
                    {
                        // Formula values are written onto each row in place, before conditions and
                        // grouping, so those later steps see the computed fields.
                        list.Select(x =>
                           {
                               // Formula Calculation Part
                               ch.GetFormulaXeleData(x, FormulaEle);
                               return x;
                           }).ToList();
                    }

                    //Conditions Part
                    if (conditionsList.Count > 0)
                    {
                        // Conditions may remove rows, so the list can become empty here even
                        // though the fetch returned data.
                        list = this.gbh.GetConditionsDataList(list, conditionsList).Cast<ProductionJobworkInReportData>().ToList<ProductionJobworkInReportData>();
                    }

                    //Group By Part
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping builds a new list from the keys and values; the empty row
                        // instance is passed along with them to the helper.
                        list = this.gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new ProductionJobworkInReportData()).Cast<ProductionJobworkInReportData>().ToList<ProductionJobworkInReportData>();
                    }

                    classList = list;

                    // Resetting ItemsSource to null first makes the grid drop its old rows before
                    // the new list is bound.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = classList;

                    // This covers the case where conditions or grouping left no rows; the summary
                    // data is kept in this path.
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
                // These checks read the pickers directly. For example, with only From picked, the
                // user is asked for the To date.
                if (!this.dpFromDate.SelectedDate.HasValue && !this.dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (this.dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Replaces the view model rather than clearing it, so the options panel must be rebound to
        /// the new summary data. The row list is cleared in place.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ProductionJobworkInReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// Parses a fresh copy of the built-in layout on each call. It has 26 columns, RNo 0 to 25.
        /// Raised Qty, Pending Qty, Gross and Gross In CC carry totals and group sums. TypeId
        /// attributes are filled from MstTypeId enum integer values.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string rColStr = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' /><Column RNo='3' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Currency).ToString() + "' /><Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateType).ToString() + "' /><Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='120' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='6' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location).ToString() + "' /><Column RNo='7' Binding='StorageBin' ColumnName='From Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "'/><Column RNo='8' Binding='ToStorageBin' ColumnName='To Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "'/><Column RNo='9' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='10' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType).ToString() + "' /><Column RNo='11' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() + "' /><Column RNo='12' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='13' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='14' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='15' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='16' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'  /><Column RNo='17' Binding='AgainestVoucherNo' ColumnName='P V No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='18' Binding='AgainestVoucherDate' ColumnName='P V Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='19' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Unit).ToString() + "' /><Column RNo='20' Binding='RaisedQty' ColumnName='Raised Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='21' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='22' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='23' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='24' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='25' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /></StandardColumns></ReportConfigurationData>  ";

            return XElement.Parse(rColStr);
        }
        #region IReport Members

        public int ReportID { get; set; }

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
            // Opens the inline print designer for this menu item, passing empty
            // ProductionJobworkReportData instances to the helper.
            NewPrintDesignHelper PPRH = new NewPrintDesignHelper(this._menuItemId, PrintMode.Inline.ToString());
            PPRH.PrintDesignProcess(new ProductionJobworkReportData(), new ProductionJobworkReportData(), new ProductionJobworkReportData(), PrintMode.Inline.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in layout and the stored StandardColumns element, which is
            // null when the configuration has none, along with the formula element and summary
            // data.
            return ch.PrintMechanismForDevExpressReports(this._menuItemId, this, this.dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }

        public string ExportReport()
        {
            // Export uses the built-in layout and formula element, not the stored column element,
            // plus the menu name and both summary sources.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele argument is not passed on; the helper gets the same grid, layouts and
            // summary data as export, plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cfht = new ConfigHelperForTrans();
            // Saves the grid's current layout against the menu data, using the built-in layout as
            // the column reference; the method returns true whatever the helper does.
            cfht.DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are reset to today before the data is cleared.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid's source; classList keeps the empty list from the last View.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Pivot always uses the built-in layout merged with the user's required columns, not
            // the stored StandardColumns configuration.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()), this.dynamicReport.dgReport, _viewModel._summaryData, this.GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Chart uses the same merged built-in columns as pivot and adds an empty
            // ProductionJobworkReportData instance for the helper.
            ch.ChartProcess(_fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList<XElement>()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionJobworkReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print passes the stored StandardColumns element alongside the built-in
            // layout, like PrintReport, but does not pass the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport, GetColumnXElementList(), configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }
        #endregion
    }
}
