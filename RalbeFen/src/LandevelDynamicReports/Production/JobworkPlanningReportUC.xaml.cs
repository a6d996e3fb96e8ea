/*
 * Builds a date-ranged jobwork planning report in a grid, with a summary panel bound to the same
 * view model. The constructor reads the saved report configuration, which supplies grid columns,
 * an optional formula element, group-by keys and values, and filter conditions. The View click
 * checks both dates, then fetches rows through a stored procedure. It fills currency amounts,
 * applies formulas, filters by the conditions and groups by the keys and values, then binds the
 * result and computes the summary. Print, export, pivot, chart, e-mail and layout saving all reuse
 * that result and the built-in column XML, so View must have run for them to have data.
 */
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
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

namespace RalbeFen.LandevelDynamicReports.Production
{
    /// <summary>
    /// Interaction logic for JobworkPlanningReportUC.xaml
    /// </summary>
    public partial class JobworkPlanningReportUC : TalleTor.Rules.IReport
    {
        #region ********* Variable(s) *********

        /// <summary>
        /// Menu item passed to the constructor; supplies the menu item id, the name used for
        /// exports and the report control's Tag.
        /// </summary>
        LandevelMenuItemData _fmData = null;
        int _menuItemId = 0;
        /// <summary>
        /// Holds the summary values bound to spOptions and the summary data source bound to the
        /// grid; ClearReportData swaps in a new instance, so both bindings are redone there.
        /// </summary>
        ProductionJobworkReportViewModel _viewModel = null;

        Dictionary<string, string> filterDict = null;

        /// <summary>
        /// Rows last bound by View; print and export treat an empty list as no data.
        /// </summary>
        List<ProductionJobworkReportData> classList = null;

        ConfigurationHelper ch = null;
        /// <summary>
        /// Stays null unless the configuration has a FormulaColumn element with children; when set,
        /// it is applied to every fetched row and passed to the summary, export, pivot and chart
        /// calls.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Grouping runs only when both lists are non-null and valuesList has at least one entry; a
        /// configuration without GroupByData leaves them empty and skips grouping.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        /// <summary>
        /// Starts empty so the condition filter in View is skipped unless the configuration
        /// supplies conditions.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// Saved StandardColumns element; remains null when the configuration has none, and is then
        /// passed as null to printing.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh = null;
        TrailVersionHelper tvh = null;
        /// <summary>
        /// Merged with the default column list each time grid columns are built, here and in the
        /// pivot and chart handlers.
        /// </summary>
        List<XElement> userRequiredColumnsList = null;

        DataConnHelper dch = null;
        MSGHelper msh = default(MSGHelper);
        #endregion

        #region ********* Constuctor(s) ********

        /// <summary>
        /// Helpers and lists are created before ApplyingConfiguration runs, because it uses ch, gbh
        /// and userRequiredColumnsList and overwrites the empty lists.
        /// </summary>
        public JobworkPlanningReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;

            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new PrivoLia.ProductionModels.ProductionJobworkReportViewModel();
            classList = new List<ProductionJobworkReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Loaded before ApplyingConfiguration, since building the grid columns merges it with
            // the configured or built-in columns.
            this.userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            this.ApplyingConfiguration();

            // Binds the options panel and grid to the empty view model so the date fields and
            // summary work before the first View.
            this.spOptions.DataContext = this._viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = this._viewModel._summaryDataSource;
            this.dynamicReport.Tag = this._fmData;
        }

        /// <summary>
        /// Calls neither InitializeComponent nor any helper setup, so every field stays null and
        /// only the other constructor prepares the control.
        /// </summary>
        public JobworkPlanningReportUC()
        {
        }

        #endregion

        #region ********* Configuration ********

        /// <summary>
        /// Each known child of the saved configuration sets one part of the report. Grid columns
        /// are added only when a StandardColumns child exists, or when the whole configuration is
        /// null or empty.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement fillConfigEle = ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);
            if (fillConfigEle != null && fillConfigEle.HasElements)
            {
                foreach (var item in fillConfigEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so duplicates of that
                        // element name all resolve to the first one.
                        XElement stcols = fillConfigEle.Element("StandardColumns");
                        this.configColumnsListXEle = stcols;

                        if (stcols != null && stcols.HasElements)
                        {
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, stcols.Elements().ToList()));
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in columns;
                            // the two Elements calls step from the root to StandardColumns to its
                            // Column elements.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaCols = fillConfigEle.Element("FormulaColumn");

                        if (formulaCols != null && formulaCols.HasElements)
                        {
                            this.FormulaEle = formulaCols;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values are read independently; a missing GroupByKeys or
                        // GroupByValues child leaves that list as it was.
                        foreach (var gbItem in item.Elements())
                        {
                            if (gbItem.Name.ToString().Equals("GroupByKeys"))
                            {
                                this.keysList = this.gbh.GetKeysList(gbItem);
                            }

                            if (gbItem.Name.ToString().Equals("GroupByValues"))
                            {
                                this.valuesList = this.gbh.GetValuesList(gbItem);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        this.conditionsList = this.gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                // With no saved configuration, the grid gets the built-in columns merged with the
                // user's required columns, and no formula, grouping or conditions apply.
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #endregion

        #region ********* Event(s) ********

        private void btnView_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }



        #endregion

        #region ********* Function(s) ********

        /// <summary>
        /// Runs the full fetch-and-shape pipeline only when both date strings are present;
        /// otherwise it reports which date is missing and leaves the grid untouched.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter element carries the report's menu item id and the two dates in
                // yyyyMMdd form.
                XElement repFilterXele = this._viewModel.GetReportFilterXElement(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.JobworkPlanningReport), this._viewModel._summaryData.FromDateAsyyyyMMdd, this._viewModel._summaryData.ToDateAsyyyyMMdd);
                // The stored procedure name and transaction type are passed as enum names; each
                // returned row is cast to ProductionJobworkReportData, so a row of another type
                // would throw here.
                List<ProductionJobworkReportData> finalList = (from xx in dch.GetReportDataList(TalleTor.LandevelEnums.SPName.T_PRO_RPT_JOBWORKPLANNING.ToString(), repFilterXele, TalleTor.LandevelEnums.TransType.Jobwork.ToString(), new ProductionJobworkReportData()).Cast<ProductionJobworkReportData>()
                                                          select xx).ToList();

                // A null or empty result resets the view model and grid through ClearReportData
                // instead of binding an empty list.
                if (finalList != null && finalList.Count > 0)
                {
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // ToList forces the lambda to run, and rows are changed in place; for
                        // example Gross 100 with ExchangeRate 2.5 gives GrossInCC 250.
                        finalList.Select(q =>
                        {
                            q.GrossInCC = q.Gross * q.ExchangeRate;
                            return q;
                        }).ToList();
                    }

                    if (this.FormulaEle != null)
                    {
                        // Formula values are written into each row in place before the conditions
                        // run, so conditions can test formula results.
                        finalList.Select(q =>
                        {
                            ch.GetFormulaXeleData(q, this.FormulaEle);
                            return q;
                        }).ToList();
                    }

                    if (this.conditionsList.Count > 0)
                    {
                        // Conditions can remove rows, and can leave the list empty.
                        finalList = (from xx in gbh.GetConditionsDataList(finalList, this.conditionsList).Cast<ProductionJobworkReportData>()
                                     select xx).ToList();
                    }

                    if (this.keysList != null && this.valuesList != null && this.valuesList.Count > 0)
                    {
                        // Grouping replaces the rows with new ProductionJobworkReportData rows
                        // built from the key and value lists.
                        finalList = (from xx in this.gbh.GroupingTheGivenListByUsingKeysAndValues(finalList, this.keysList, this.valuesList, new ProductionJobworkReportData()).Cast<ProductionJobworkReportData>()
                                     select xx
                              ).ToList();
                    }

                    classList = finalList;
                    // Clearing ItemsSource first makes the grid drop its old rows before the new
                    // list is bound.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = this.classList;

                    // The summary is computed from the final rows, the built-in columns and the
                    // formula element.
                    _viewModel.SummaryData(this.classList, GetColumnXElementList(), this.FormulaEle);
                    // When conditions removed every row, the grid shows one blank row; classList
                    // stays empty, so print and export still report no data.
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
                // The outcome depends on the date strings, but the message depends on the pickers:
                // with neither picker set both dates are asked for, with only From set To Date is
                // asked for, and otherwise From Date is asked for.
                if (!dpFromDate.SelectedDate.HasValue && !this.dpToDate.SelectedDate.HasValue)
                {
                    this.msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue == true)
                {
                    this.msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    this.msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }

            }
        }

        #endregion

        #region ********** Interfacce Function(s) ********

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Empty ProductionJobworkReportData instances give the print designer the row type, so no
        /// fetched data is needed to edit the layout.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(this._menuItemId, PrintMode.EditPrint.ToString());
            pdh.PrintDesignProcess(new ProductionJobworkReportData(), new ProductionJobworkReportData(), new ProductionJobworkReportData(), PrintMode.EditPrint.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }

        /// <summary>
        /// Returns whatever PrintProcessForReports returns, and false when there are no rows to
        /// print.
        /// </summary>
        private bool PrintMechanism()
        {
            bool IsPreview = false;
            NewPrintHelper ph = new NewPrintHelper(this._menuItemId);
            if (this.classList != null && this.classList.Count > 0)
            {
                // Combines the saved StandardColumns, which may be null, with the built-in columns
                // to decide which columns print.
                List<ReportColumnsData> columnsData = ch.GetVisibleColumnsListAndFormXElement(this.configColumnsListXEle, GetColumnXElementList());
                // The summary data is passed twice, alongside the rows and the options panel.
                IsPreview = ph.PrintProcessForReports(this._viewModel._summaryData, this.classList, this._viewModel._summaryData, true, columnsData, this.spOptions);
            }
            else
            {
                this.msh.MessageBox(MessageType.Information, "Please Select Body.");
            }
            return IsPreview;
        }

        /// <summary>
        /// Returns the exported file path, or an empty string when there are no rows; the export
        /// reads the grid and summary source rather than classList.
        /// </summary>
        public string ExportReport()
        {
            string xlsExportpath = string.Empty;
            if (this.classList != null && this.classList.Count > 0)
            {
                xlsExportpath = ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, _viewModel._summaryData, this.spOptions);
            }
            else
            {
                this.msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }

            return xlsExportpath;
        }

        public bool EmailReport(XElement xele)
        {
            // Exports the grid with header and summary values and e-mails it, returning the
            // helper's result; unlike export it does not check classList first.
            bool IsSent = ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);

            return IsSent;
        }

        public bool SaveConfigSettings()
        {
            // Saves the current grid layout against the built-in columns; the method returns true
            // once this call returns.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Both pickers are reset to today before the data is cleared, so the next View uses a
        /// one-day range unless the user changes it.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// A fresh view model replaces the old one, so the options panel and grid are rebound to
        /// it, and classList is emptied so print and export find no data.
        /// </summary>
        private void ClearReportData()
        {
            this._viewModel = new PrivoLia.ProductionModels.ProductionJobworkReportViewModel();
            this.spOptions.DataContext = this._viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            this.dynamicReport.dgReport.ItemsSource = this._viewModel._summaryDataSource;

            classList.Clear();
        }

        /// <summary>
        /// Parses a new element on every call, so callers can change the result without affecting
        /// each other. It holds eighteen columns, RNo 0 to 17; TypeId values come from enum
        /// members, and only Qty has its total and group-sum flags set.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string XmlInput = "<ReportConfigurationData> "
                  + "<StandardColumns>"
                  + "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>"
                 + "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                 + "<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch).ToString() + "' />"
                 + "<Column RNo='3' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Currency).ToString() + "' />"
                 + "<Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExchangeRateType).ToString() + "' />"
                 + "<Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='120' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                 + "<Column RNo='6' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                 + "<Column RNo='7' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PriceList).ToString() + "' />"
                 + "<Column RNo='8' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.VoucherType).ToString() + "' />"
                 + "<Column RNo='9' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Employee).ToString() + "' />"
                 + "<Column RNo='10' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                 + "<Column RNo='11' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                 + "<Column RNo='12' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                 + "<Column RNo='13' Binding='Product' ColumnName='Finished Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                 + "<Column RNo='14' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                 + "<Column RNo='15' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Unit).ToString() + "'/>"
                 + "<Column RNo='16' Binding='Qty' ColumnName='Finished Product Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>"
                 + "<Column RNo='17' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                  + "</StandardColumns>"
               + "</ReportConfigurationData>  ";

            return XElement.Parse(XmlInput);
        }

        /// <summary>
        /// Binds a single blank row instead of an empty list; classList is not changed.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            List<ProductionJobworkReportData> newList = new List<ProductionJobworkReportData>();
            newList.Add(new ProductionJobworkReportData());

            this.dynamicReport.dgReport.ItemsSource = null;
            this.dynamicReport.dgReport.ItemsSource = newList;
        }

        private void btnPivot_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The pivot gets the merged column list plus the built-in columns, current grid,
            // summary data and formula element.
            this.ch.PivotProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), this.FormulaEle);
        }

        /// <summary>
        /// Same inputs as the pivot, plus a row instance.
        /// </summary>
        private void btnChart_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The chart is passed a ProductionJobworkReportData instance as its row type.
            this.ch.ChartProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), this.FormulaEle, new ProductionJobworkReportData());
        }

        /// <summary>
        /// Hands the whole report control, both column sources and the summary to the helper; it
        /// does not check classList before printing.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport, GetColumnXElementList(), this.configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }
        #endregion
    }
}
