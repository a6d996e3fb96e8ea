/*
 * Loads a teacher listing into a DevExpress grid and serves the print, export, email, SMS and
 * configuration actions for that report. The constructor reads the saved report configuration,
 * which fills the grid columns, the colour column list, the formula element, the group-by keys and
 * values, and the filter conditions. On View, rows are fetched through the data helper, filtered
 * by those conditions, grouped, then passed through the formula step, and finally bound to the
 * grid. The print, export and email members hand the grid, the summary data, the formula element
 * and a default column list to configuration helpers. Clearing swaps in a fresh view model and
 * empties the grid.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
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
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for AllTeachersReportUC.xaml
    /// </summary>
    public partial class AllTeachersReportUC : UserControl, IReportWithSMS
    {
        /// <summary>
        /// Menu item this report was opened from; its id and name are passed on to the print, email
        /// and SMS helpers.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        EduMgmtAcademicViewModel _viewModel;
        /// <summary>
        /// Created in the constructor; nothing else in this code reads or writes it.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// The rows currently bound to the grid; bulk email reads it, and clearing empties it.
        /// </summary>
        List<EduMgmtAcademicReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Formula definition from the saved configuration; it stays null unless a non-empty
        /// FormulaColumn entry exists, and while null the formula step on View is skipped.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// This initial ColumnsData element is replaced by a new Columns element when the
        /// configuration is applied. It ends up holding only the configured columns that carry a
        /// ColumnColor child.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Group-by keys from the configuration; grouping on View runs only when this and the
        /// values list are set and the values list is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions applied to fetched rows before grouping; empty means every fetched row
        /// is kept.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The StandardColumns element of the saved configuration, or null if none was found; print
        /// and advanced print receive it.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Columns the user is required to see. They are merged into every column set the grid is
        /// given.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;

        /// <summary>
        /// Initializes a new instance of the <see cref="AllTeachersReportUC"/> class.
        /// </summary>
        public AllTeachersReportUC(LandevelMenuItemData fmData)
        {
            // The XAML must be initialised first, because the following steps touch dynamicReport
            // and spOptions.
            this.InitializeComponent();
            this._fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            this._viewModel = new EduMgmtAcademicViewModel();
            this.classList = new List<EduMgmtAcademicReportData>();
            filterDict = new Dictionary<string, string>();
            ch = new ConfigurationHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // This has to be loaded before ApplyingConfiguration, which merges these columns into
            // the grid's column set.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Runs before the Tag assignment below, so Tag receives the Columns element this call
            // fills, not the initial ColumnsData one.
            ApplyingConfiguration();
            // The options panel binds to the summary data of the current view model;
            // ClearReportData rebinds it whenever the view model is replaced.
            spOptions.DataContext = this._viewModel._summaryData;
            this.dynamicReport.dgReport.TransactionId = MenuItemId.TCAllTeachersReport;
            this.dynamicReport.Tag = this._fmData;
            // Column cell templates can only be swapped once the grid has built its columns, so
            // that work waits for the grid's Loaded event.
            this.dynamicReport.dgReport.Loaded += dgReport_Loaded;
            this.Tag = this.colorsColumnXEle;
        }

        /// <summary>
        /// Gives the SMS column the sms template from this control's resources. Every column is
        /// cast to DevExpGridTextColumn, and the match on the field name is exact and
        /// case-sensitive.
        /// </summary>
        private void dgReport_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
            {
                if (col.FieldName.Equals("SMS"))
                {
                    col.CellTemplate = (DataTemplate)this.Resources["sms"];
                }
            }
        }

        /// <summary>
        /// Sets up none of the helpers, lists or configuration; the report members depend on the
        /// constructor that takes menu item data.
        /// </summary>
        public AllTeachersReportUC()
        {
        }

        /// <summary>
        /// Numbers row headers from one: the row at index 0 gets the header "1", the row at index 4
        /// gets "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #region Configuration Process

        /// <summary>
        /// Reads the saved configuration for this menu item and sorts its child entries by name
        /// into columns, colours, formula, group-by and conditions. Child names it does not
        /// recognise are ignored. If the configuration is null or has no children, the default
        /// column list is used.
        /// </summary>
        private void ApplyingConfiguration()
        {
            #region Local Variable Declaration
            XElement xmlConfigSettingXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Colour columns are collected into this fresh element; btnView_Click later hands it
            // to the cell-style helper.
            colorsColumnXEle = new XElement("Columns");
            #endregion


            #region MyRegion

            if (xmlConfigSettingXele != null && xmlConfigSettingXele.HasElements)
            {
                foreach (XElement xmlConfi in xmlConfigSettingXele.Elements())
                {

                    #region Checking columns key
                    // Grid columns are added in this branch only when the configuration has a
                    // StandardColumns entry. A configuration made only of other keys leaves the
                    // grid with no added columns.
                    if (xmlConfi.Name.ToString().Equals("StandardColumns"))
                    {
                        // The entry is looked up by name on the parent, so the first
                        // StandardColumns child is the one used, even if several exist.
                        XElement stdColumnXEle = xmlConfigSettingXele.Element("StandardColumns");
                        configColumnsListXEle = stdColumnXEle;
                        if (stdColumnXEle != null && stdColumnXEle.HasElements)
                        {

                            // The configured Column elements, merged with the user-required
                            // columns, define the grid columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, (stdColumnXEle.Elements().ToList())));
                            foreach (XElement item in stdColumnXEle.Elements())
                            {
                                // Only columns with a ColumnColor child are kept for cell styling.
                                // Columns without colours still appear in the grid.
                                if (item.Element("ColumnColor") != null && item.HasElements)
                                {
                                    this.colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns entry falls back to the built-in defaults.
                            // The first Elements() step goes from the root to StandardColumns, and
                            // the second from there to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, (GetColumnXElementList().Elements().Elements().ToList())));
                        }
                    }
                    #endregion

                    //for formula column name
                    #region Checking Formula Column key
                    else if (xmlConfi.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColXEle = xmlConfigSettingXele.Element("FormulaColumn");
                        if (formulaColXEle != null && formulaColXEle.HasElements)
                        {
                            // An empty FormulaColumn entry leaves FormulaEle unchanged.
                            FormulaEle = formulaColXEle;
                        }
                    }
                    #endregion

                    //groupby
                    #region Checking GroupBy key
                    else if (xmlConfi.Name.ToString().Equals("GroupByData"))
                    {
                        // Only the GroupByKeys and GroupByValues children matter here; a missing
                        // one leaves the list from the constructor in place.
                        foreach (XElement grpby in xmlConfi.Elements())
                        {
                            if (grpby.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(grpby);
                            }
                            else if (grpby.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(grpby);
                            }
                        }
                    }
                    #endregion


                    #region Checking Condition Key
                    else if (xmlConfi.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xmlConfi);
                    }
                    #endregion
                }
            }
            else
            {
                // With no saved configuration, the built-in column list plus the user-required
                // columns define the grid.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, (GetColumnXElementList().Elements().Elements().ToList())));
            }
            #endregion
        }

        /// <summary>
        /// Returns the built-in column definitions as a new tree parsed on every call, so changes a
        /// caller makes do not carry over to the next caller. Caste and Account No carry a TypeId
        /// taken from MstTypeId as an integer. Height and Weight are Amount columns with totals and
        /// group sums switched on. The SMS column is hidden and 80 wide, and it is the column whose
        /// cell template dgReport_Loaded replaces.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            #region return list
            String xml = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Teacher' ColumnName='Teacher' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='1' Binding='GroupName' ColumnName='Group Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='3' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='5' Binding='DOB' ColumnName='DOB' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='6' Binding='Age' ColumnName='Age' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='7' Binding='Gender' ColumnName='Gender' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='8' Binding='Father' ColumnName='Father' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='9' Binding='Guardian' ColumnName='Guardian' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='Mother' ColumnName='Mother' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='Profession' ColumnName='Father Profession' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='12' Binding='BloodGroup' ColumnName='Blood Group' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='13' Binding='IdentityMark1' ColumnName='Identity Mark1' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='14' Binding='IdentityMark2' ColumnName='IdentityMark2' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='15' Binding='Document1' ColumnName='Document1' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='16' Binding='Document2' ColumnName='Document2' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='17' Binding='Height' ColumnName='Height' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='18' Binding='Weight' ColumnName='Weight' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='MotherTongue' ColumnName='Mother Tongue' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='20' Binding='Sibblings' ColumnName='Sibblings' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='21' Binding='Nationality' ColumnName='Nationality' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='22' Binding='Caste' ColumnName='Caste' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Caste) + "'/><Column RNo='23' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='24' Binding='Address2' ColumnName='Address2' Caption='' DataType='Txt' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='25' Binding='City' ColumnName='City' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='26' Binding='State' ColumnName='State' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='27' Binding='PIN' ColumnName='PIN' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='28' Binding='MobileNo' ColumnName='MobileNo' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='29' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='30' Binding='DOJ' ColumnName='DOJ' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='31' Binding='BankName' ColumnName='Bank Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='32' Binding='AccountNo' ColumnName='Account No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BankName) + "' /><Column RNo='33' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='34' Binding='IFSCode' ColumnName='IFSCode' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='35' Binding='SMS' ColumnName='SMS' Caption='' DataType='Text' Width='80' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            // The root is ReportConfigurationData, so callers step through StandardColumns to
            // reach the Column elements.
            return XElement.Parse(xml);

            #endregion
        }

        #endregion Configuration Process

        #region View, Print, Export and Email Processes

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are assigned from the colour columns before the new rows are bound.
            ch.AssignCellStyle(this.dynamicReport.dgReport, this.colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Fetches report rows and prepares them in a fixed order: condition filtering, then
        /// grouping, then formula values, then binding. Grouping therefore sees only rows that
        /// passed the conditions, and formulas are computed on the grouped rows. An empty fetch
        /// resets the whole report through ClearReportData.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            ///Local Variable Declaration
            XElement _xele = new XElement("ReportData");

            ///List declaration and assigning the data based on sp,ViewType and filter conditions.
            var _resultList = (from item in (List<object>)this.dch.GetReportDataList(SPName.SPEMSearchReport.ToString(), _xele, TransType.View.ToString(), new EduMgmtAcademicReportData())
                               select item).Cast<EduMgmtAcademicReportData>().ToList();

            ///Checking LIst for null or count
            if (_resultList != null && _resultList.Count > 0)
            {
                #region Condition List
                // Filtering can leave no rows, and the check after binding handles that case.
                if (conditionsList.Count > 0)//checked if the condition list has item s then filtering items based on list of conditions
                {
                    _resultList = (from item in (List<object>)this.gbh.GetConditionsDataList(_resultList, conditionsList)
                                   select item).Cast<EduMgmtAcademicReportData>().ToList();
                }
                #endregion

                #region Grouping
                // A non-empty values list is what triggers grouping, and a new
                // EduMgmtAcademicReportData is passed as the row shape for the grouped output.
                if (keysList != null && valuesList != null && valuesList.Count > 0)//grouping based on keys and values 
                {
                    _resultList = (from item in (List<object>)this.gbh.GroupingTheGivenListByUsingKeysAndValues(_resultList, keysList, valuesList, new EduMgmtAcademicReportData())
                                   select item).Cast<EduMgmtAcademicReportData>().ToList();
                }
                #endregion

                #region Formula
                // Each row is updated in place by the formula helper. The projection wraps that
                // call in a delegate that is invoked at once, and ToList forces every row to be
                // visited; the list it builds is thrown away.
                if (FormulaEle != null)
                {
                    (from item in _resultList
                     select new Func<EduMgmtAcademicReportData>(() =>
                     {

                         ch.GetFormulaXeleData(item, FormulaEle);
                         return item;
                     })()).ToList();
                }
                #endregion

                #region Showing Data
                classList = _resultList;
                // The grid is set to null before the new list is assigned, so it rebinds even when
                // the new source is the same list object.
                this.dynamicReport.dgReport.ItemsSource = null;
                this.dynamicReport.dgReport.ItemsSource = classList;
                // Reached when conditions or grouping removed every fetched row; the grid is then
                // left with no source.
                if (classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();
                }
                #endregion
            }
            else
            {
                ClearReportData();
            }
        }

        #endregion View, Print, Export and Email Processes

        #region IReport Members


        /// <summary>
        /// Gets or sets the report ID.
        /// </summary>
        /// <value>
        /// The report ID.
        /// </value>
        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// Reports the options.
        /// </summary>
        /// <returns></returns>
        public int ReportOptions()
        {
            // Always returns 1.
            return 1;
        }

        /// <summary>
        /// Views the report.
        /// </summary>
        /// <returns></returns>
        public bool ViewReport()
        {
            // Always returns true; no report work happens here.
            return true;
        }

        /// <summary>
        /// Prints the design.
        /// </summary>
        public void PrintDesign()
        {
            // The print-design helper is built with the Export print mode for this menu item.
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Export.ToString());
            // Three new, empty data objects are passed as the design's data, together with the
            // Export mode.
            npdh.PrintDesignProcess(new EduMgmtAcademicReportData(), new EduMgmtAcademicReportData(), new EduMgmtAcademicReportData(), PrintMode.Export.ToString());
        }

        /// <summary>
        /// Prints the report.
        /// </summary>
        /// <returns></returns>
        public bool PrintReport()
        {
            // Passes the built-in columns and the configured StandardColumns element together; the
            // configured one is null if no configuration was found.
            return ch.PrintMechanismForDevExpressReports(_menuItemId,this,this.dynamicReport,GetColumnXElementList(),FormulaEle,configColumnsListXEle,this._viewModel._summaryData,this.spOptions);

        }

        /// <summary>
        /// Exports the report.
        /// </summary>
        /// <returns></returns>
        public string ExportReport()
        {
            // The current grid and the summary values are exported under the menu item's name,
            // with the built-in column list and any formula element.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        /// <summary>
        /// Emails the report.
        /// </summary>
        /// <param name="xele">The xele.</param>
        /// <returns></returns>
        public bool EmailReport(XElement xele)
        {
            // Email uses the same inputs as export, plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        /// <summary>
        /// Saves the configuration settings.
        /// </summary>
        /// <returns></returns>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // The grid's current layout is saved for this menu item, with the built-in columns as
            // reference. The method returns true whatever the save does.
            cht.DynamicConfigurationInReportsLayOut(this._fmData, this, dynamicReport.dgReport, this.GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// Refreshes the report.
        /// </summary>
        public void RefreshReport()
        {

        }

        /// <summary>
        /// Clears the report.
        /// </summary>
        public void ClearReport()
        {
            // Clearing goes through the same reset that an empty View result triggers.
            ClearReportData();
        }

        /// <summary>
        /// Clears the report data.
        /// </summary>
        private void ClearReportData()
        {
            // A new view model gives a fresh summary. The options panel's DataContext is set to
            // null first so that the bindings pick up the new summary object.
            _viewModel = new EduMgmtAcademicViewModel();
            spOptions.DataContext = null;
            spOptions.DataContext = this._viewModel._summaryData;
            // The grid is detached before the list is cleared, so it does not keep showing the
            // list being emptied.
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// Clears the andadd new row for report data grid.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid's data source; no new row is added.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        #region IReportWithSMS Members

        /// <summary>
        /// SMSs the report.
        /// </summary>
        public void SMSReport()
        {
            // The SMS is built from the grid, the summary, the built-in column list and the
            // formula element.
            ch.SendSMSForReports(_fmData, dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        #endregion

        /// <summary>
        /// Handles the Click event of the Button control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Handles the button in an SMS cell. The row is found from the button that raised the
            // event, and only that row gets an SMS.
            if (sender != null)
            {
                Button btn = (Button)sender;
                if (btn != null)
                {
                    // The row is cast to EduMgmtAcademicReportData, so it must be a row of this
                    // report.
                    EduMgmtAcademicReportData _row = (EduMgmtAcademicReportData)EditGridCellDataHelper.GetButtonRowData(btn);
                    if (_row != null)
                    {
                        new SMSHelper().SMSProcess(this._fmData, _row, this._viewModel._summaryData);
                        // The success message is shown once SMSProcess returns without throwing.
                        msh.MessageBox(MessageType.Information, "SMS Sent Successfully.");
                    }
                }
            }
        }

        public bool AdvPrintReport()
        {
            // Advanced print takes the grid container and both column sources, without the formula
            // element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, this.dynamicReport, GetColumnXElementList(), configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }

        public void BulkEmailReport()
        {
            BulkEmailHelper beh = new BulkEmailHelper();
            // Bulk email gets the bound rows in classList as well as the grid. After a View that
            // found no rows, or after a clear, classList is empty.
            beh.SendBulkEmailsForReports(_menuItemId, dynamicReport.dgReport, this._viewModel._summaryDataSource, classList, GetColumnXElementList(), FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }
    }
}
