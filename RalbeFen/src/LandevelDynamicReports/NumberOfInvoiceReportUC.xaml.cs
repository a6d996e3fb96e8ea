/*
 * A WPF report control that lists invoice counts by date and branch over a chosen date range. The
 * constructor loads the user's column choices and branch list, then reads the saved configuration.
 * That configuration supplies grid columns, colour rules, formula columns, group-by settings and
 * filter conditions. Clicking View builds an options XML, fetches rows through a stored procedure,
 * then applies conditions, grouping and formulas in that order before binding the grid. Printing,
 * exporting, email, pivot and chart all delegate to ConfigurationHelper, passing the built-in
 * default column XML alongside the configured elements.
 */
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class NumberOfInvoiceReportUC : UserControl, IReport
    {
        #region Declaration

        /// <summary>
        /// Menu item passed to the constructor; it supplies the menu item id and name and is handed
        /// to the configuration, print and layout helpers.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Starts as an empty "ColumnsData" element, but ApplyingConfiguration replaces it with a
        /// "Columns" element holding only configured columns that carry ColumnColor or RowColor;
        /// the View click styles the grid from it.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        NumberofInvoicesReportViewModel _viewModel;

        Dictionary<string, string> filterDict;
        /// <summary>
        /// The rows currently bound to the grid; ClearReportData empties it in place.
        /// </summary>
        List<NumberofInvoiceReportData> classList;

        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element, and null
        /// skips the formula step on View.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values read from GroupByData; grouping runs only when valuesList is
        /// non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the Conditions element; an empty list means rows are not
        /// filtered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;

        /// <summary>
        /// The configured StandardColumns element, or null when the configuration has none;
        /// printing receives it as is.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;

        TrailVersionHelper tvh;
        DataConnHelper dch;

        MSGHelper msh;

        /// <summary>
        /// Loaded before ApplyingConfiguration, which merges these columns with the configured or
        /// default ones.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        ListHelper lh;

        #endregion

        #region Constructors

        public NumberOfInvoiceReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = _fmData.MenuItemId;

            this._viewModel = new NumberofInvoicesReportViewModel();

            this.filterDict = new Dictionary<string, string>();
            this.classList = new List<NumberofInvoiceReportData>();

            this.ch = new ConfigurationHelper();

            this.keysList = new List<string>();
            this.valuesList = new List<string>();

            this.conditionsList = new List<ReportConfigConditionsData>();

            this.gbh = new ReportConfigGroupByHelper();

            this.tvh = new TrailVersionHelper();
            this.dch = new DataConnHelper();
            this.msh = new MSGHelper();

            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            this._viewModel.BranchList = this.ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            // The combo list is derived from BranchList; the View handler treats its first entry
            // as a request for every branch.
            this._viewModel.ComboCheckBoxBranchList = this._viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = this._viewModel.ComboCheckBoxBranchList;

            // Runs after the branch list and user columns are ready, so the grid columns and
            // grouping settings exist before the first View click.
            ApplyingConfiguration();

            // The options panel binds to the summary data, which is where the View handler reads
            // the yyyyMMdd date strings.
            spOptions.DataContext = this._viewModel._summaryData;

            Loaded += NumberOfInvoiceReportUC_Loaded;
            dynamicReport.Tag = _fmData;

            // Assigned after ApplyingConfiguration, so Tag holds the rebuilt colour element and
            // not the initial empty one.
            Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Neither calls InitializeComponent nor creates any helper, so every field keeps its
        /// default value.
        /// </summary>
        public NumberOfInvoiceReportUC() { }

        #endregion

        #region Events

        void NumberOfInvoiceReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            this.ch.ControlFocusApplying(spOptions);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the stored configuration and handles each top-level child by name. Grid columns
        /// come from a StandardColumns child; if the whole configuration is null or has no
        /// children, they come from GetColumnXElementList instead.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement cElement = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (cElement != null && cElement.HasElements)
            {
                foreach (XElement ele in cElement.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement stdXEle = cElement.Element("StandardColumns");
                        this.configColumnsListXEle = stdXEle;

                        if (stdXEle != null && stdXEle.HasElements)
                        {
                            // Columns are built from the user's required columns merged with the
                            // configured column elements.
                            this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, stdXEle.Elements().ToList()));

                            foreach (XElement xele in stdXEle.Elements())
                            {
                                // A column is kept for styling only if it has a ColumnColor or
                                // RowColor child.
                                if ((xele.Element("ColumnColor") != null || xele.Element("RowColor") != null) && xele.HasElements)
                                {
                                    colorsColumnXEle.Add(xele);
                                }
                            }
                        }
                        else
                        {
                            // Elements().Elements() steps from the root through StandardColumns to
                            // its Column elements, which gives the three default columns.
                            this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXEle = cElement.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            this.FormulaEle = formulaXEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; other names are
                        // ignored.
                        foreach (XElement xEle in ele.Elements())
                        {
                            if (xEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                this.keysList = this.gbh.GetKeysList(xEle);
                            }
                            else if (xEle.Name.ToString().Equals("GroupByValues"))
                            {
                                this.valuesList = this.gbh.GetValuesList(xEle);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        this.conditionsList = this.gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a fresh default column definition on each call: Date, Branch (tagged with the
        /// branch TypeId) and NoOfInvoices, where only NoOfInvoices has GroupSum and TotalSum set
        /// to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string stdColumnListXmlString = " <ReportConfigurationData>" +
                                            " <StandardColumns>" +
                                            "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' " +
                                            " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                            "<Column RNo='1' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'" +
                                            " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" 
                                            + Convert.ToInt32(LandevelEnums.MstTypeId.Branch) + "'/>" +
                                            "<Column RNo='2' Binding='NoOfInvoices' ColumnName='No of Invoices' Caption='' DataType='Long' Width='150' IsHidden='0'" +
                                            " Total='0' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='0' />" +
                                            "</StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(stdColumnListXmlString);
        }
        #endregion

        #region IReport Members

        public int ReportID { get; set; }

        /// <summary>
        /// Always returns the constant 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer for this menu item, passing three new empty
        /// NumberofInvoiceReportData instances.
        /// </summary>
        public void PrintDesign()
        {
            var v = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.PrintDesigner.ToString());
            v.PrintDesignProcess(new NumberofInvoiceReportData(), new NumberofInvoiceReportData(), new NumberofInvoiceReportData(), ValdaVio.PrintMode.PrintDesigner.ToString());
        }

        public bool PrintReport()
        {
            // The helper receives both the default columns and the configured StandardColumns,
            // which may be null, together with the formula element and summary data.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle,
                                                         configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }

        public bool AdvPrintReport()
        {
            return this.ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport, this.GetColumnXElementList(), this.configColumnsListXEle, this._viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Returns the helper's string result; the export includes header and summary values taken
        /// from the view model.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, this._viewModel._summaryDataSource,
                                                            this.GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName,
                                                            this._viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The helper builds the exported file from the grid and summary data and sends it.
            return this.ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport,
                this._viewModel._summaryDataSource, this.GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName,
                this._viewModel._summaryData, this.spOptions);
        }

        /// <summary>
        /// Always returns true, whatever the layout helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new RalbeFen.Helpers.ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, this.GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Sets both pickers to now, then ClearReportData replaces the view model and branch
        /// selection.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        #endregion

        #region Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles are assigned before the data is loaded, so newly bound rows pick
            // up the colour rules.
            this.ch.AssignRowAndCellStyle(this.dynamicReport, this.dynamicReport.dgReport, this.colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Example: with branches 3 and 5 ticked and the first entry unticked, this sends
        /// ReportData/Options with FromDate and ToDate, two OptionsData menu ids, and BranchesData
        /// elements with BranchId 3 and BranchId 5.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both yyyyMMdd strings must be non-empty; otherwise a message names the missing date
            // and nothing is fetched.
            if (!string.IsNullOrEmpty(this._viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(this._viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                List<ReportSelectionCommonMstData> comboCheckBoxSelectedBranchList = this._viewModel.ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList<ReportSelectionCommonMstData>();
                // With no branch ticked, the report is cleared and no message is shown.
                if (comboCheckBoxSelectedBranchList != null && comboCheckBoxSelectedBranchList.Count > 0)
                {
                    XElement optionsXele = new XElement("ReportData");
                    XElement xele = new XElement("Options", new XAttribute("FromDate", this._viewModel._summaryData.FromDateAsyyyyMMdd),
                                                          new XAttribute("ToDate", this._viewModel._summaryData.ToDateAsyyyyMMdd));
                    xele.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.NumberofInvoicesReport))));
                    xele.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.NoofInvoicesReport))));

                    // When the first entry is ticked, every branch in BranchList is sent,
                    // whichever other entries are ticked.
                    if (this._viewModel.ComboCheckBoxBranchList[0].Selected)
                    {
                        foreach (CommonMstData code in this._viewModel.BranchList)
                        {
                            XElement xEle = new XElement("BranchesData", new XAttribute("BranchId", code.Id));
                            xele.Add(xEle);
                        }
                    }
                    else
                    {
                        foreach (CommonMstData code in comboCheckBoxSelectedBranchList)
                        {
                            XElement xEle = new XElement("BranchesData", new XAttribute("BranchId", code.Id));
                            xele.Add(xEle);
                        }
                    }
                    optionsXele.Add(xele);

                    // The stored procedure returns untyped objects, and each one is cast to the
                    // row type.
                    List<NumberofInvoiceReportData> classDataList = this.dch.GetReportDataList(LandevelEnums.SPName.PrcGetNumberofInvoicesReport.ToString(), optionsXele,
                                                                    LandevelEnums.TransType.NoofInvoices.ToString(),
                                                                    new NumberofInvoiceReportData() as object).Cast<NumberofInvoiceReportData>().ToList();

                    if (classDataList != null && classDataList.Count > 0)
                    {
                        // Conditions filter the rows first, so grouping and formulas work only on
                        // the rows that remain.
                        if (this.conditionsList.Count > 0)
                        {
                            classDataList = this.gbh.GetConditionsDataList(classDataList, this.conditionsList).Cast<NumberofInvoiceReportData>().ToList();
                        }

                        // Grouping needs a non-null keysList and a non-empty valuesList; an empty
                        // keysList still lets grouping run.
                        if (this.keysList != null && this.valuesList != null && this.valuesList.Count > 0)
                        {
                            classDataList = this.gbh.GroupingTheGivenListByUsingKeysAndValues(classDataList, this.keysList, this.valuesList, new NumberofInvoiceReportData() as object).Cast<NumberofInvoiceReportData>().ToList();
                        }

                        if (this.FormulaEle != null)
                        {
                            // Select is lazy, so ToList is what runs GetFormulaXeleData on each
                            // row; the list it returns is discarded.
                            classDataList.Select(x => { ch.GetFormulaXeleData(x, this.FormulaEle); return x; }).ToList();
                        }

                        this.classList = classDataList;

                        // Clearing ItemsSource before assigning the new list makes the grid
                        // rebind.
                        this.dynamicReport.dgReport.ItemsSource = null;
                        this.dynamicReport.dgReport.ItemsSource = this.classList;

                        // Filtering or grouping can leave no rows, and in that case the grid is
                        // left unbound.
                        if (this.classList.Count == 0)
                        {
                            this.dynamicReport.dgReport.ItemsSource = null;
                        }
                    }
                    else
                    {
                        // When the procedure returns no rows, the whole report is reset, including
                        // the dates and branch selection.
                        ClearReportData();
                    }
                }
                else
                {
                    ClearReportData();                    
                }
            }
            else
            {
                // These messages check the date pickers, while the guard above checks the summary
                // strings.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// A new view model resets the dates and summary values, and rebinding the panel makes the
        /// controls show those new values.
        /// </summary>
        private void ClearReportData()
        {
            this._viewModel = new NumberofInvoicesReportViewModel();
            this.spOptions.DataContext = this._viewModel._summaryData;

            // The branch list is reloaded so the combo box shows every branch unticked, and its
            // text is cleared.
            this._viewModel.BranchList = this.ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            this._viewModel.ComboCheckBoxBranchList = this._viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = this._viewModel.ComboCheckBoxBranchList;
            comboBranch.Text = string.Empty;
            dynamicReport.dgReport.ItemsSource = null;
            // The list instance is emptied in place, so a grid still bound to it would also show
            // nothing.
            this.classList.Clear();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot receives the user columns merged with the default columns, not the
            // configured ones, along with the grid and formula element.
            this.ch.PivotProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList,
                this.GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport,
                this._viewModel._summaryData, this.GetColumnXElementList(), this.FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same inputs as the pivot, plus an empty row instance for the chart helper.
            this.ch.ChartProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList,
                this.GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport,
                this._viewModel._summaryData, this.GetColumnXElementList(), this.FormulaEle, new NumberofInvoiceReportData());
        }

        #endregion
    }
}
