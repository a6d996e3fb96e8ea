/*
 * A WPF report control that loads a per-menu-item XML configuration, queries a stored procedure
 * for a date range and shows the resulting rows in a grid. The constructor reads the configuration
 * into fields: grid columns, colored columns, the formula element, group-by keys and values, and
 * filter conditions. A View click turns the view model's date strings into a filter element,
 * parses the XML result into row objects, then filters, optionally groups and applies formulas
 * before binding. Print, export, email, pivot, chart and layout saving hand the grid and these
 * fields to helper classes, using the built-in column list from GetColumnXElementList as the
 * default layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using GarlaRex.Helpers;
using PrivoLia;
using RalbeFen.Helpers;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPPatientRecieptsRequestCancellationsReportUC.xaml
    /// </summary>
    public partial class HSPPatientRecieptsRequestCancellationsReportUC : UserControl, TalleTor.Rules.IReport
    {
        TalleTor.Constants.LandevelMenuItemData _fmData;
        int _menuItemId;
        PrivoLia.HSPPatientReceiptsReportViewModel _viewModel;
        List<PrivoLia.HSPPatientReceiptsReportData> classList;
        GarlaRex.Helpers.ConfigurationHelper ch;
        /// <summary>
        /// Replaced with a "Columns" element in ApplyingConfiguration, so this initial
        /// "ColumnsData" element is never the one handed out.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element; null makes
        /// the View step skip formula evaluation.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by key names; grouping on View runs only when valuesList is non-empty, and
        /// keysList may stay empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row filter conditions; an empty list leaves the stored procedure rows unfiltered.
        /// </summary>
        List<PrivoLia.ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Stays null when the configuration has no StandardColumns element; it is passed as-is to
        /// the print helpers.
        /// </summary>
        XElement configColumnsListXEle = null;
        GarlaRex.Helpers.ReportConfigGroupByHelper gbh;
        List<XElement> userRequiredColumnsList;
        TalleTor.Helpers.DataConnHelper dch;
        GarlaRex.MSGHelper msh;
        /// <summary>
        /// Builds the helpers and view model, then applies the saved configuration.
        /// </summary>
        public HSPPatientRecieptsRequestCancellationsReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            dch = new TalleTor.Helpers.DataConnHelper();
            this._menuItemId = this._fmData.MenuItemId;
            this._viewModel = new PrivoLia.HSPPatientReceiptsReportViewModel();
            this.classList = new List<PrivoLia.HSPPatientReceiptsReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            keysList = new List<string>();
            valuesList = new List<string>();
            this.conditionsList = new List<PrivoLia.ReportConfigConditionsData>();
            this.ch = new GarlaRex.Helpers.ConfigurationHelper();
            this.gbh = new GarlaRex.Helpers.ReportConfigGroupByHelper();
            this.msh = new GarlaRex.MSGHelper();
            // Must be filled before ApplyingConfiguration, which merges these user-required
            // columns into every column set it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            this.ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.Tag = this._fmData;
            // Set after ApplyingConfiguration because that method swaps in a new colors element;
            // setting it earlier would expose the discarded one.
            this.Tag = this.colorsColumnXEle;
        }

        public HSPPatientRecieptsRequestCancellationsReportUC()
        {
        }

        /// <summary>
        /// Walks the top-level configuration children once and dispatches on the element name;
        /// unknown names are ignored. With no configuration, or an empty one, only the built-in
        /// columns are added and every other setting keeps its constructor default.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXEle = this.ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Reset here so colored columns from the configuration start from an empty list.
            colorsColumnXEle = new XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement xele in configXEle.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnsXEle = configXEle.Element("StandardColumns");
                        // Stored even when it has no children, so print helpers still receive the
                        // configured element.
                        configColumnsListXEle = standardColumnsXEle;
                        if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXEle.Elements().ToList()));

                            foreach (XElement columnXEle in standardColumnsXEle.Elements())
                            {
                                // Only columns carrying a ColumnColor child are collected; the
                                // same Column elements are then used by AssignCellStyle when View
                                // is clicked.
                                if (columnXEle.Element("ColumnColor") != null && columnXEle.HasElements)
                                {
                                    this.colorsColumnXEle.Add(columnXEle);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns falls back to the built-in layout;
                            // Elements().Elements() steps from the root through StandardColumns to
                            // the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnsXEle = configXEle.Element("FormulaColumn");
                        if (formulaColumnsXEle != null && formulaColumnsXEle.HasElements)
                        {
                            // An empty FormulaColumn is ignored, leaving FormulaEle null.
                            this.FormulaEle = formulaColumnsXEle;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupByXEle in xele.Elements())
                        {
                            if (groupByXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Keys and values are read from separate children of GroupByData;
                                // a later sibling of the same name overwrites the earlier result.
                                keysList = this.gbh.GetKeysList(groupByXEle);
                            }
                            else if (groupByXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByXEle);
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
                // Same fallback as the empty StandardColumns case.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses the built-in layout on every call, so each caller gets a new, independent element
        /// tree. Its structure is ReportConfigurationData, then StandardColumns, then Column
        /// elements whose attributes give the binding, caption, width, hidden flag, total settings
        /// and pivot type. Only the Amount column has its total and group-sum flags set.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columnsXEleStr = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='Name' ColumnName='Name' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='RegId' ColumnName='RegId' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='PatientAccount' ColumnName='Patient Account' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='RefBillNo' ColumnName='Ref BillNo' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='11' Binding='RefBillDate' ColumnName='Ref BillDate' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='12' Binding='Account' ColumnName='Account' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='13' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='150' IsHidden='0'   Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='14' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='15' Binding='InstrumentNo' ColumnName='Instrument No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='16' Binding='InstrumentDate' ColumnName='Instrument Date' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='17' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/></StandardColumns> </ReportConfigurationData> ";

            return XElement.Parse(columnsXEleStr);
        }

        /// <summary>
        /// Cell colors are applied to the grid before the data is loaded.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            this.ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Loads the report when both date strings are present; otherwise it only shows a prompt.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both formatted dates must be non-empty; the query never runs with a half-open range.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter is built with the Patient menu item id and the two formatted dates.
                XElement reportFilterIElement = _viewModel.GetReportFilterXElement((int)TalleTor.LandevelEnums.MenuItemId.Patient, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // The stored procedure name is the enum member's name, so renaming the enum member
                // changes the procedure that is called.
                string dataResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.usp_Get_HSPPatientRecieptsRequestCancellationsReport.ToString(), reportFilterIElement, TalleTor.LandevelEnums.TransType.HospitalReports.ToString());

                // An empty result clears the grid and resets the summary view model rather than
                // showing stale rows.
                if (!string.IsNullOrEmpty(dataResult))
                {
                    XElement dataResultIEle = XElement.Parse(dataResult);
                    // The formula element is passed in while the rows are being built, and is
                    // applied again per row below.
                    List<HSPPatientReceiptsReportData> reportDataList = _viewModel.GetReportDataList(dataResultIEle, FormulaEle);
                    if (this.conditionsList.Count > 0)
                    {
                        // Cast requires the helper to return HSPPatientReceiptsReportData
                        // instances; any other type throws InvalidCastException.
                        reportDataList = gbh.GetConditionsDataList(reportDataList, conditionsList).Cast<HSPPatientReceiptsReportData>().ToList();
                    }
                    // Grouping runs only when value columns are configured; keysList may be empty.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        dataResultIEle = gbh.GetSummaryDataList(reportDataList, keysList, valuesList);
                        List<XElement> xelist = dataResultIEle.Elements("Data").ToList();
                        // When the summary has no Data elements, the filtered ungrouped rows are
                        // kept instead of an empty list.
                        if (xelist != null && xelist.Count > 0)
                        {
                            reportDataList = new List<HSPPatientReceiptsReportData>();
                            foreach (XElement xele in xelist)
                            {
                                HSPPatientReceiptsReportData reportdata = _viewModel.GetReportData(xele);
                                reportDataList.Add(reportdata);
                            }
                        }
                    }

                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run, so GetFormulaXeleData is called
                        // once for each row; the projected list is discarded, so the result
                        // depends on the helper updating each row object.
                        reportDataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    this.classList = reportDataList;
                    // Clearing ItemsSource first makes the grid drop its previous binding before
                    // the new list is assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = this.classList;
                    // With no rows the source is cleared again, so the grid shows its empty state.
                    if (this.classList.Count == 0)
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
                // The prompt is chosen from the date pickers, although the check above used the
                // view model strings. Example: From picked and To empty gives "Please Select To
                // Date."; neither picked asks for both.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                    
                }
                else if(dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date.");
                }
                
            }
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot always uses the built-in columns merged with the user-required ones, not the
            // configured StandardColumns, and passes the current grid contents.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column source as pivot; the empty data instance tells the chart helper which
            // row type to use.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new HSPPatientReceiptsReportData());
        }

        #region IReport Members

        public int ReportID { get; set; }
        /// <summary>
        /// Fixed value 1 and ViewReport's fixed true are returned regardless of state.
        /// </summary>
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
            // Print design uses the list-report mode; the three empty data objects give the
            // designer the row type.
            GarlaRex.Helpers.NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.ListReport.ToString());
            npdh.PrintDesignProcess(new HSPPatientReceiptsReportData(), new HSPPatientReceiptsReportData(), new HSPPatientReceiptsReportData(), ValdaVio.PrintMode.ListReport.ToString());
        }
        public bool PrintReport()
        {
            // Returns whatever the print helper reports; configColumnsListXEle may be null here
            // when no StandardColumns was configured.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid together with the summary values and uses the menu item name for
            // the output.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(System.Xml.Linq.XElement xele)
        {
            // The xele argument is not passed on; the helper gets the grid, summary data and
            // built-in columns.
            return (ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, spOptions));
        }

        /// <summary>
        /// Always returns true; the layout helper receives the live grid and the built-in column
        /// list.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();
            configHelperForTrans.DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        // Not Required
        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets both pickers to the current time before clearing the data.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// A new view model resets the summary values; spOptions is rebound so its controls show
        /// the fresh summary object.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new PrivoLia.HSPPatientReceiptsReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Also empties classList, the same list that was given to the grid on the last View.
            classList.Clear();
        }

        /// <summary>
        /// For Display No Rows Text in UI
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Dropping the source lets the grid show its empty-rows state.
            this.dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion
    }
}
