/*
 * Shows a configurable report in a WPF data grid: column, formula, grouping and condition settings
 * are read once when the control is built, and each View click fetches rows through a stored
 * procedure and binds them to the grid. The constructor loads the user-required columns before
 * ApplyingConfiguration, because every column set added to the grid is merged with them. Fetched
 * rows go through a fixed pipeline: view-model field setup and type-name mapping, condition
 * filtering, optional grouping, a second condition pass, then formula columns. The settings fields
 * are shared with the print, export, email, chart and pivot members, which also re-parse the
 * built-in column list on each call. When the procedure returns no rows, the view model is
 * replaced and the grid is cleared.
 */
using PrivoLia;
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
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for WarrantyClaimsReportUC.xaml
    /// </summary>
    public partial class WarrantyClaimsReportUC : UserControl, IReport
    {
        #region Configurations Details

        /// <summary>
        /// Menu item this report was opened for; it is passed to the configuration, print-design
        /// and chart helpers and is set as the inner report control's Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        /// <summary>
        /// Copied from the menu item in the constructor and used as the report's id for printing,
        /// emailing and print design.
        /// </summary>
        private Int32 _menuItemId;
        /// <summary>
        /// Holds the configured columns that carry a ColumnColor child; ApplyingConfiguration
        /// replaces this initial element before the constructor stores it in Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");        
        /// <summary>
        /// Owns the summary data bound to the options panel; ClearReportData swaps in a new
        /// instance, so spOptions must be rebound whenever this changes.
        /// </summary>
        private DynamicAutoReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently shown in the grid; each View click replaces it with the processed list.
        /// </summary>
        List<DynamicAutoReportData> classList;
        ConfigurationHelper ch;
        AutoServiceHelper ah;
        /// <summary>
        /// Saved StandardColumns element, or null when the configuration has none; PrintReport and
        /// AdvPrintReport pass it along.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Saved FormulaColumn element; stays null unless that element has at least one child, and
        /// formula columns are skipped while it is null.
        /// </summary>
        XElement FormulaXEle;
        /// <summary>
        /// Grouping keys and values from GroupByData; grouping runs only when the values list holds
        /// at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Row conditions from the Conditions element; an empty list skips both condition passes.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Columns the user must see, merged with whichever column set is added to the grid or
        /// passed to the chart and pivot helpers.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        #endregion
        /// <summary>
        /// Creates the helpers and lists before ApplyingConfiguration runs, since that method reads
        /// userRequiredColumnsList and fills the grouping and condition fields.
        /// </summary>
        public WarrantyClaimsReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;
            dch = new DataConnHelper();
            this._viewModel = new DynamicAutoReportViewModel();
            classList = new List<DynamicAutoReportData>();
            filterDict = new Dictionary<String, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            ch = new ConfigurationHelper();
            ah = new AutoServiceHelper();
            gbh = new ReportConfigGroupByHelper();
            conditionsList = new List<ReportConfigConditionsData>();
            // Binds the options panel to the initial view model's summary data; ClearReportData
            // repeats this after replacing the view model.
            spOptions.DataContext = this._viewModel._summaryData;
            // Loaded here because ApplyingConfiguration merges this list into every column set it
            // adds.
            userRequiredColumnsList = this.ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration, so Tag refers to the Columns element that method
            // built, not the initial ColumnsData element.
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Leaves every field unset and does not call InitializeComponent, so no member here that
        /// touches a field or named control can be used on an instance built this way.
        /// </summary>
        public WarrantyClaimsReportUC()
        {
        }
        /// <summary>
        /// Numbers grid rows from one for display.
        /// </summary>
        private void dgReport_LoadingRow(System.Object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1" and the tenth shows "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reads the saved report configuration and applies each known section: StandardColumns
        /// sets the grid columns and collects colored columns, FormulaColumn sets FormulaXEle,
        /// GroupByData fills the key and value lists, and Conditions fills conditionsList.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);


            // Replaced on every call, so colored columns from an earlier configuration are not
            // kept.
            colorsColumnXEle = new XElement("Columns");

            // With no configuration, or one that has no child elements, the built-in column list
            // is used instead.
            if (xele != null && xele.HasElements)
            {
                foreach (XElement ele in xele.Elements())
                {
                    // Children are matched by exact, case-sensitive name; children with any other
                    // name are ignored, and a configuration with children but no StandardColumns
                    // element adds no grid columns here.
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement gridColumnsXEle = xele.Element("StandardColumns");
                        this.configColumnsListXEle = gridColumnsXEle;
                        if (gridColumnsXEle != null && gridColumnsXEle.HasElements)
                        {
                            // The saved columns, merged with the user-required columns, become the
                            // grid's columns.
                            this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, gridColumnsXEle.Elements().ToList()));

                            foreach (XElement ele2 in gridColumnsXEle.Elements())
                            {
                                // Only columns that have a ColumnColor child are collected for
                                // cell styling when View is clicked.
                                if (ele2.Element("ColumnColor") != null && ele2.HasElements)
                                {
                                    this.colorsColumnXEle.Add(ele2);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no columns falls back to the built-in
                            // list; Elements().Elements() steps from the root through
                            // StandardColumns to each Column.
                            this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnList = xele.Element("FormulaColumn");
                        if (formulaColumnList != null && formulaColumnList.HasElements)
                        {
                            this.FormulaXEle = formulaColumnList;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // Either GroupByKeys or GroupByValues may be absent, in which case that
                        // list keeps its earlier value.
                        foreach (XElement xele2 in ele.Elements())
                        {
                            if (xele2.Name.ToString().Equals("GroupByKeys"))
                            {
                                this.keysList = this.gbh.GetKeysList(xele2);
                            }
                            else if (xele2.Name.ToString().Equals("GroupByValues"))
                            {
                                this.valuesList = this.gbh.GetValuesList(xele2);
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
                // Same fallback as an empty StandardColumns element: built-in columns merged with
                // the user-required columns.
                this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the built-in column definitions as a fresh element tree on each call, so a caller
        /// that edits the result does not affect other callers.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Branch, Executive, Tax Class and Price List columns get a TypeId attribute taken
            // from the MstTypeId enum's integer value; columns with IsHidden='1' start hidden, and
            // the Total, GroupSum and TotalSum flags mark the numeric columns that are summed.
            string xmlstring = " <ReportConfigurationData>  " +
                                                   " <StandardColumns>  <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'  />  " +
                                                   " <Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
                                                   "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
                                                   " <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  " +
                                                   " <Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + (((Int32)MstTypeId.Branch)).ToString() + "' />  " +
                                                   " <Column RNo='5' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  " +
                                                   " <Column RNo='6' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (((Int32)MstTypeId.Executive)).ToString() + "'/>  " +
                                                   " <Column RNo='7' Binding='ContraAccount' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  " +
                                                   " <Column RNo='8' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + (((Int32)MstTypeId.TaxClass)).ToString() + "'/>  " +
                                                   " <Column RNo='9' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + (((Int32)MstTypeId.PriceList)).ToString() + "'/>  " +
                                                   " <Column RNo='10' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
                                                   " <Column RNo='11' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
                                                   " <Column RNo='12' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  " +
                                                   " <Column RNo='13' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'  />  " +
                                                   "<Column RNo='14' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> " +
                                                   " <Column RNo='15' Binding='JobcardNo' ColumnName='Jobcard No' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'  />  " +
                                                   " <Column RNo='16' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'  />  " +
                                                   " <Column RNo='17' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  " +
                                                   " <Column RNo='18' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  " +
                                                   " <Column RNo='18' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  " +
                                                   " <Column RNo='20' Binding='DiscRate' ColumnName='Disc Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  " +
                                                   " <Column RNo='21' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  " +
                                                   " <Column RNo='22' Binding='VatRate' ColumnName='GST Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  " +
                                                   " <Column RNo='23' Binding='Vat' ColumnName='GST' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  " +
                                                   " <Column RNo='24' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  " +
                                                   " <Column RNo='25' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  " +
                                                   "<Column RNo='26' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                                   " </StandardColumns>  </ReportConfigurationData> ";
            // Returns the ReportConfigurationData root, not StandardColumns, which is why callers
            // step down two levels to reach the Column elements.
            return XElement.Parse(xmlstring);
        }

        /// <summary>
        /// Applies column color styles to the grid before loading, so the styles from
        /// colorsColumnXEle are in place when rows are bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(this.dynamicReport.dgReport, this.colorsColumnXEle);

            GetReportValuesWhenViewClick();
            
        }

        /// <summary>
        /// Fetches the rows for the selected date range, runs them through the processing pipeline
        /// and binds the result to the grid.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            // The options carry both menu item ids, the login user id and the from and to dates
            // taken from the summary data's yyyyMMdd properties.
            XElement xele = new XElement("ReportData",
                                         new XElement("Options",
                                                      new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ServiceFullReport)),
                                                      new XAttribute("JIMenuItemId", Convert.ToInt32(MenuItemId.JobCard)),
                                                      new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                                                      new XAttribute("UserId", LoginUserSession._userId),
                                                      new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd)));

            // The procedure is called in report-view mode with an empty DynamicAutoReportData as
            // the row type, and each result is cast back to that type.
            List<DynamicAutoReportData> dataList = (from data in dch.GetReportDataList(SPName.SP918_ReportsAuto_Proc.ToString(), xele, TransType.ReportView.ToString(), new DynamicAutoReportData()).Cast<DynamicAutoReportData>()
                                                    select data).ToList();

            // An empty result clears the whole report, view model included; rows that exist but
            // are all filtered out later only clear the grid.
            if (dataList != null && dataList.Count > 0)
            {
                // The Select runs for its side effects on each row; ToList forces it to run, since
                // a LINQ Select does nothing until enumerated, and the list it builds is
                // discarded.
                if (dataList != null)
                {
                    (from x in dataList
                     select x).Select(x =>
                                           {
                                               _viewModel.SetInclFields(x);
                                                // Turns stored codes into display names, for example
                                                // IssueType "1" becomes "Warranty" and ServiceType
                                                // "3" becomes "Accidental".
                                                x.IssueType = GetIssueTypeName(x.IssueType);

                                                x.ServiceType = GetServiceTypeName(x.ServiceType);

                                               return x;
                                           }).ToList();
                }


                #region --Condition On Data

                // Conditions filter the raw rows first, so grouping only sees rows that pass them.
                if (conditionsList.Count > 0)
                {
                    dataList = (from data in this.gbh.GetConditionsDataList(dataList, conditionsList).Cast<DynamicAutoReportData>()
                                select data).ToList();
                }

                #endregion
                #region --- Grouping Data
                // Grouping needs a non-null key list and at least one value; with no values
                // configured the rows stay ungrouped.
                if (this.keysList != null && this.valuesList != null && this.valuesList.Count > 0)
                {
                    dataList = (from data in this.gbh.GroupingTheGivenListByUsingKeysAndValues(dataList, this.keysList, this.valuesList, new DynamicAutoReportData()).Cast<DynamicAutoReportData>()
                                select data).ToList();
                }

                #endregion

                #region--Condition On Data after grouping

                // The same conditions are applied again to the grouped rows, so a condition can
                // also act on grouped totals.
                if (conditionsList.Count > 0)
                {
                    dataList = (from data in new ReportConfigGroupByHelper().GetConditionsDataList(dataList, conditionsList).Cast<DynamicAutoReportData>()
                                select data).ToList();

                }

                #endregion
                #region--Formula Column

                // Formula columns are computed last, on the final filtered and grouped rows; as
                // above, ToList forces each row to be visited.
                if (this.FormulaXEle != null)
                {
                    (from x in dataList
                     select x).Select(x =>
                                       {
                                           this.ch.GetFormulaXeleData(x, this.FormulaXEle);

                                           return x;
                                       }).ToList();
                }

                #endregion

                this.classList = dataList;

                // Clears the old binding before the new list is attached.
                this.dynamicReport.dgReport.ItemsSource = null;
                this.dynamicReport.dgReport.ItemsSource = classList;

                #region--Adding New Row For No Search Data Found

                // Rows were fetched but the conditions removed every one, so the grid is left with
                // no source.
                if (this.classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();

                }

                #endregion

            }
            else
            {
                // Nothing was fetched: the view model and summary data are reset along with the
                // grid.
                ClearReportData();
            }
        }

        /// <summary>
        /// Maps a service type code to its display name; null, empty, "0" and any code other than
        /// "1", "2" or "3" give an empty string.
        /// </summary>
        private string GetServiceTypeName(string serviceType)
        {
            string name = string.Empty;

            if (!string.IsNullOrEmpty(serviceType))
            {
                // For example "2" becomes "Paid" and "7" stays as the initial empty string.
                if (serviceType == "1") name = "Free";
                else if (serviceType == "2") name = "Paid";
                else if (serviceType == "3") name = "Accidental";
                else if (serviceType == "0") name = "";
            }

            return name;
        }

        /// <summary>
        /// Maps an issue type code to its display name; "1" gives "Warranty", "2" gives "Paid", and
        /// every other value, null and empty included, gives an empty string.
        /// </summary>
        private string GetIssueTypeName(string issueType)
        {
            string name = string.Empty;

            if (!string.IsNullOrEmpty(issueType))
            {
                if (issueType == "1") name = "Warranty";
                else if (issueType == "2") name = "Paid";
                else name = "";
            }

            return name;
        }


        /// <summary>
        /// Resets both date pickers to the current date and time, then clears the data and view
        /// model.
        /// </summary>
        public void ClearReport()
        {
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        private void ClearReportData()
        {
            // Uses a fresh view model, so summary data from the last load is dropped, and rebinds
            // the panel to its summary data.
            this._viewModel = new DynamicAutoReportViewModel();
            spOptions.DataContext = this._viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            // classList was the grid's source, so the source is detached before the list is
            // emptied.
            this.classList.Clear();
        }

        public int ReportID { get; set; }

        /// <summary>
        /// Returns a fixed value of 1 for the report-options query.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always reports success without doing any work.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design for this menu item, using empty DynamicAutoReportData instances in
        /// place of the three data arguments.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper _ph = new NewPrintDesignHelper(this._menuItemId);
            _ph.PrintDesignProcess(new DynamicAutoReportData(), new DynamicAutoReportData(), new DynamicAutoReportData(), PrintMode.Design.ToString());
        }

        /// <summary>
        /// Prints using the built-in columns, the formula and saved column elements, the summary
        /// data and the options panel; FormulaXEle and configColumnsListXEle may be null when not
        /// configured.
        /// </summary>
        public bool PrintReport()
        {
            return this.ch.PrintMechanismForDevExpressReports(this._menuItemId, this, this.dynamicReport, this.GetColumnXElementList(),
                                                                                                           this.FormulaXEle, this.configColumnsListXEle, //--Optional
                                                                                                           this._viewModel._summaryData, //--Optional
                                                                                                            this.spOptions); //--Optional
        }

        /// <summary>
        /// Exports the grid with its header and summary; the column list passed is the built-in
        /// one, not the saved configuration, and FormulaXEle may be null.
        /// </summary>
        public string ExportReport()
        {
            return this.ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport,
                                                                                                        this._viewModel._summaryDataSource,
                                                                                                        this.GetColumnXElementList(), //--Optional
                                                                                                        this.FormulaXEle, //--Optional
                                                                                                        this._fmData.MenuItemName, //Optional
                                                                                                       this._viewModel._summaryData, //--Optional
                                                                                                       this.spOptions); //--Optional
        }

        /// <summary>
        /// Exports the grid the same way as ExportReport and passes the file to the helper's email
        /// routine, returning that helper's result.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return this.ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, //--Compulsory
                                                                                                             this._viewModel._summaryDataSource, //--Compulsory
                                                                                                             this.GetColumnXElementList(), //--Optional
                                                                                                             this.FormulaXEle,  //--Optional
                                                                                                             this._fmData.MenuItemName,  //--Optional
                                                                                                             this._viewModel._summaryData, //--Optional
                                                                                                             this.spOptions);                   //--optional
        }

        /// <summary>
        /// Saves the grid's current layout as this report's configuration against the built-in
        /// column list, then always returns true.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans _ch = new ConfigHelperForTrans();
            _ch.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// Only detaches the grid's source; no placeholder row is added.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Starts the chart helper with the built-in columns merged with the user-required columns,
        /// the grid, the summary data and the formula element.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, this.GetColumnXElementList(), this.FormulaXEle, new DynamicAutoReportData());
        }

        /// <summary>
        /// Starts the pivot helper with the same merged built-in columns; each column's PivotType
        /// attribute travels with the column definitions it receives.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaXEle);
        }

        /// <summary>
        /// Advanced print with the same built-in and saved column elements as PrintReport, but
        /// without the formula element.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(),
                                                                                       configColumnsListXEle, //--Optional
                                                                                       this._viewModel._summaryData, //--Optional
                                                                                        this.spOptions); //--Optional
        }


    }
}
