/*
 * Shows a fee report as a configurable data grid and hands printing, export, email, SMS, pivot and
 * chart work to ConfigurationHelper and related helpers. The constructor loads the user's required
 * columns, applies the saved menu-item configuration (columns, colour columns, formula, group-by
 * keys and values, conditions), and then binds the filter combos to a fresh view model. On View,
 * the selected academic year, classes, sections and fee components become an XML options element.
 * That element is sent to the report stored procedure. The returned rows get a computed balance,
 * are filtered by the configured conditions and grouped, and are then bound to the grid. The grid
 * columns, the colour element and the filter lists are shared state, so ApplyingConfiguration must
 * run before the first View.
 */
#region Usings...

using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

#endregion Usings...

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for SuccessorsReportUC.xaml
    /// </summary>
    public partial class SuccessorsReportUC : UserControl, IReportWithSMS
    {
        /// <summary>
        /// Menu item descriptor passed to the constructor; it is used for configuration lookups,
        /// the report Tag and the export and email titles.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData;
        int _menuItemId;
        EduMgmtFeeManagementViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows last bound to the grid. It is reused by BulkEmailReport and emptied by
        /// ClearReportData.
        /// </summary>
        List<EduMgmtFeeManagementReportData> classList;
        /// <summary>
        /// Snapshots of the checked combo entries, taken on each View click.
        /// </summary>
        List<ReportSelectionCommonMstData> selClassesList;
        List<ReportSelectionCommonMstData> selSectionsList;
        List<ReportSelectionCommonMstData> selFeeComponentsList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// Formula column configuration; it stays null unless the saved configuration has a
        /// non-empty FormulaColumn element.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from configuration; grouping runs only when the values
        /// list is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from configuration, applied to fetched rows before grouping.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configured StandardColumns element, or null when the configuration has none; it is
        /// passed to the print paths.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// This initial element is replaced by ApplyingConfiguration with a "Columns" element
        /// before the constructor stores it in Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Columns the user must always see; they are merged with the default or configured columns
        /// whenever columns are built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;

        public SuccessorsReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            // InitializeComponent must run first, because the named controls (dynamicReport,
            // combos, spOptions) are used below.
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            dch = new DataConnHelper();
            _viewModel = new EduMgmtFeeManagementViewModel();
            classList = new List<EduMgmtFeeManagementReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();

            // Loaded before ApplyingConfiguration, which merges this list into every column set it
            // adds to the grid.
            this.userRequiredColumnsList = ch.GetUserRequiredColumnsList(this._fmData);
            ApplyingConfiguration();

            // The options panel binds to the summary data, whose StudentAcademicYear.Id later
            // decides which academic years are sent.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;

            // Each combo gets its own checkbox list from the view model; the first entry of each
            // list is treated as "all" when View builds the options.
            _viewModel.ComboCheckBoxClassesList = _viewModel.GetComboCheckBoxClassesList();
            comboClass.ItemsSource = _viewModel.ComboCheckBoxClassesList;

            _viewModel.ComboCheckBoxSectionsList = _viewModel.GetComboCheckBoxSectionsList();
            comboSection.ItemsSource = _viewModel.ComboCheckBoxSectionsList;

            _viewModel.ComboCheckBoxFeeComList = _viewModel.GetComboCheckBoxFeeComList();
            comboFeeComponent.ItemsSource = _viewModel.ComboCheckBoxFeeComList;

            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;

            this.dynamicReport.dgReport.Height = 480;

            // Exposes the colour column element through Tag; it runs after ApplyingConfiguration
            // so Tag holds the element built from configuration.
            this.Tag = this.colorsColumnXEle;

        }

        /// <summary>
        /// Does not call InitializeComponent or create any helper, so every field except
        /// colorsColumnXEle keeps its default value.
        /// </summary>
        public SuccessorsReportUC()
        {
        }

        /// <summary>
        /// Numbers rows from 1 in the row header; the row at index 0 shows "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex( ) + 1).ToString();
        }

        /// <summary>
        /// Reads the saved configuration for this menu item. It adds grid columns, collects colour
        /// columns, and fills the formula, group-by and condition fields used later by View and the
        /// export paths. When the configuration is null or empty, the built-in layout from
        /// GetColumnXElementList is used instead.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            this.colorsColumnXEle = new XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement xEle in configXEle.Elements())
                {
                    if (xEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child; the columns found there
                        // also become configColumnsListXEle for printing.
                        XElement columnsListXEle = configXEle.Element("StandardColumns");
                        configColumnsListXEle = columnsListXEle;
                        if (columnsListXEle != null && columnsListXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, columnsListXEle.Elements().ToList()));

                            // Only columns that carry a ColumnColor child go into the colour
                            // element that AssignCellStyle uses on View.
                            foreach (var item in columnsListXEle.Elements())
                            {
                                if (item.Element("ColumnColor") != null && item.HasElements)
                                {
                                    this.colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no columns falls back to the built-in
                            // layout. Elements().Elements() steps from the root through
                            // StandardColumns to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (xEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXEleList = configXEle.Element("FormulaColumn");
                        if (formulaXEleList != null && formulaXEleList.HasElements)
                        {
                            FormulaEle = formulaXEleList;
                        }
                    }
                    else if (xEle.Name.ToString().Equals("GroupByData"))
                    {
                        // A GroupByData element can hold both keys and values; each is parsed
                        // separately by the group-by helper.
                        foreach (XElement innerXEle in xEle.Elements())
                        {
                            if (innerXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(innerXEle);
                            }
                            else if (innerXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(innerXEle);
                            }
                        }
                    }
                    else if (xEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xEle);
                    }
                }
            }
            else
            {
                // No saved configuration: the built-in column layout is used, merged with the
                // user's required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default column layout as XML, rooted at ReportConfigurationData with one
        /// StandardColumns child holding 15 Column elements (RNo 0 to 14). Print, export, pivot,
        /// chart, SMS and save use this layout whether or not a saved configuration exists.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // TypeId attributes are filled from MstTypeId enum members converted to int. The four
            // amount columns set Total, GroupSum and TotalSum to 1, while the text and date
            // columns set them to 0.
            string reportConfigurationData = " <ReportConfigurationData> <StandardColumns>" +
                                        "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />" +
                                        "<Column RNo='1' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId =" + "'" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchMstTypeId).ToString() + "'" + " />" +
                                        "<Column RNo='2' Binding='AcademicYear' ColumnName='Academic Year' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId =" + "'" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.AcademicYear).ToString() + "'" + "/>" +
                                        "<Column RNo='3' Binding='AdmissionNo' ColumnName='Admission No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                        "<Column RNo='4' Binding='Student' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />" +
                                        "<Column RNo='5' Binding='Father' ColumnName='Father Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                        "<Column RNo='6' Binding='StdClass' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId =" + "'" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ClassesTypeId).ToString() + "'" + "/>" +
                                        "<Column RNo='7' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId =" + "'" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Sections).ToString() + "'" + "/>" +
                                        "<Column RNo='8' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                        "<Column RNo='9' Binding='FeeComponent' ColumnName='Fee Component' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId =" + "'" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.FeeComponent).ToString() + "'" + "/>" +
                                        "<Column RNo='10' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                        "<Column RNo='11' Binding='FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                        "<Column RNo='12' Binding='LateFeeAmount' ColumnName='Late Fee Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                        " <Column RNo='13' Binding='ReceivedAmount' ColumnName='Received Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                        "<Column RNo='14' Binding='Balance' ColumnName='Balance Due' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                        "</StandardColumns> </ReportConfigurationData> ";

            return XElement.Parse(reportConfigurationData);
        }

        /// <summary>
        /// Cell styles are applied from the colour element before the rows are fetched and bound.
        /// </summary>
        void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, this.colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Builds the request as ReportData/Options, with AsatDate and UserId attributes. One
        /// OptionsData child is added per academic year, class, section and fee component id, each
        /// holding a single attribute. The request is run, and the resulting rows are computed,
        /// filtered, grouped and bound.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            XElement reportDataXEle = new XElement("ReportData");
            XElement optionsDataXEle = new XElement("Options", new XAttribute("AsatDate", dpAsatDate.SeleDateAsStr), new XAttribute("UserId", LoginUserSession._userId));

            selClassesList = _viewModel.ComboCheckBoxClassesList.Where(x => x.Selected).ToList();
            selSectionsList = _viewModel.ComboCheckBoxSectionsList.Where(x => x.Selected).ToList();
            selFeeComponentsList = _viewModel.ComboCheckBoxFeeComList.Where(x => x.Selected).ToList();

            List<EduMgmtFeeManagementReportData> data;

            // An Id above zero means one year is chosen and only that year is sent; otherwise
            // every year in AcademicYearList is added as its own OptionsData.
            if (_viewModel._summaryData.StudentAcademicYear.Id > 0)
            {
                XElement academicYearIdXEle = new XElement("OptionsData", new XAttribute("AcademicYearId", _viewModel._summaryData.StudentAcademicYear.Id));
                optionsDataXEle.Add(academicYearIdXEle);

            }
            else
            {
                foreach (CommonMstData academicyear in _viewModel.AcademicYearList)
                {
                    XElement academicYearIdXEle = new XElement("OptionsData", new XAttribute("AcademicYearId", academicyear.Id));
                    optionsDataXEle.Add(academicYearIdXEle);
                }
            }

            // Class ids go out in one of three cases. Nothing checked sends every class in
            // ClassList. A checked first entry also sends every class, even if others are checked.
            // Otherwise only the checked entries are sent. For example, with entries 2 and 5
            // checked and entry 0 unchecked, only those two ids are sent.
            if (this.selClassesList != null && this.selClassesList.Count > 0)
            {
                if (this._viewModel.ComboCheckBoxClassesList[0].Selected)
                {
                    foreach (var item in this._viewModel.ClassList)
                    {
                        XElement classIdXEle = new XElement("OptionsData", new XAttribute("ClassId", item.Id));
                        optionsDataXEle.Add(classIdXEle);
                    }
                }
                else
                {

                    foreach (ReportSelectionCommonMstData selClasses in selClassesList)
                    {
                        XElement classIdXEle = new XElement("OptionsData", new XAttribute("ClassId", selClasses.Id));
                        optionsDataXEle.Add(classIdXEle);
                    }
                }
            }
            else
            {
                foreach (var item in this._viewModel.ClassList)
                {
                    XElement classIdXEle = new XElement("OptionsData", new XAttribute("ClassId", item.Id));
                    optionsDataXEle.Add(classIdXEle);
                }
            }

            // Sections follow the same three cases as classes: none checked or first entry checked
            // sends all of SectionList, otherwise only the checked ones.
            if (this.selSectionsList != null && this.selSectionsList.Count > 0)
            {
                if (this._viewModel.ComboCheckBoxSectionsList[0].Selected)
                {
                    foreach (var item in this._viewModel.SectionList)
                    {
                        XElement sectionIdXEle = new XElement("OptionsData", new XAttribute("SectionId", item.Id));
                        optionsDataXEle.Add(sectionIdXEle);
                    }
                }
                else
                {

                    foreach (ReportSelectionCommonMstData selSectionsMst in selSectionsList)
                    {
                        XElement sectionIdXEle = new XElement("OptionsData", new XAttribute("SectionId", selSectionsMst.Id));
                        optionsDataXEle.Add(sectionIdXEle);
                    }
                }
            }
            else
            {
                foreach (var item in this._viewModel.SectionList)
                {
                    XElement sectionIdXEle = new XElement("OptionsData", new XAttribute("SectionId", item.Id));
                    optionsDataXEle.Add(sectionIdXEle);
                }
            }

            // Fee components follow the same rule, drawing on FeeComList when all are to be sent.
            if (this.selFeeComponentsList != null && this.selFeeComponentsList.Count > 0)
            {
                if (this._viewModel.ComboCheckBoxFeeComList[0].Selected)
                {
                    foreach (var item in this._viewModel.FeeComList)
                    {
                        XElement feeComponentIdXEle = new XElement("OptionsData", new XAttribute("FeeComponentId", item.Id));
                        optionsDataXEle.Add(feeComponentIdXEle);
                    }
                }
                else
                {

                    foreach (ReportSelectionCommonMstData selFeeCommsList in selFeeComponentsList)
                    {
                        XElement feeComponentIdXEle = new XElement("OptionsData", new XAttribute("FeeComponentId", selFeeCommsList.Id));
                        optionsDataXEle.Add(feeComponentIdXEle);
                    }
                }
            }
            else
            {
                foreach (var item in this._viewModel.FeeComList)
                {
                    XElement feeComponentIdXEle = new XElement("OptionsData", new XAttribute("FeeComponentId", item.Id));
                    optionsDataXEle.Add(feeComponentIdXEle);
                }
            }

            reportDataXEle.Add(optionsDataXEle);

            // Calls the shared report procedure with the SuccessorsReport transaction type. The
            // empty EduMgmtFeeManagementReportData tells the helper what row type to build, and
            // the results are cast back to that type.
            data = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.GetReportData.ToString(), reportDataXEle, TalleTor.LandevelEnums.TransType.SuccessorsReport.ToString(), new EduMgmtFeeManagementReportData()).Cast<EduMgmtFeeManagementReportData>().ToList();

            if (data != null && data.Count > 0)
            {

                // ToList forces the lazy Select to run, so the balance is written onto every row
                // in place. For example, FeeAmount 1000 plus LateFeeAmount 50, minus
                // ReceivedAmount 700 plus Disc 100, gives a Balance of 250.
                data.Select(x =>
                {
                    x.Balance = (x.FeeAmount + x.LateFeeAmount) - (x.ReceivedAmount + x.Disc);
                    return x;
                }).ToList();


                #region Remove and Update the given List Based on Conditions and Group By...

                // Conditions run before grouping, so grouped totals only cover the rows that pass
                // them.
                if (conditionsList.Count > 0)
                {
                    data = gbh.GetConditionsDataList(data, conditionsList).Cast<EduMgmtFeeManagementReportData>().ToList();
                }

                if (keysList != null && valuesList != null && valuesList.Count > 0)
                {
                    data = gbh.GroupingTheGivenListByUsingKeysAndValues(data, keysList, valuesList, new EduMgmtFeeManagementReportData()).Cast<EduMgmtFeeManagementReportData>().ToList();
                }

                #endregion Remove and Update the given List Based on Conditions and Group By...

                classList = data;
                // Setting ItemsSource to null first makes the grid rebind even when it already
                // held a list.
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = classList;

                // Conditions can remove every fetched row. In that case only the grid is emptied,
                // and the user's filter choices are kept.
                if (classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();
                }
            }
            else
            {

                // When the procedure returns nothing, ClearReportData resets the view model and
                // every filter, not just the grid.
                ClearReportData();
            }
        }

        #region IReportWithSMS Members

        public int ReportID { get; set; }

        /// <summary>
        /// Returns the Design member of PrintMode as an int.
        /// </summary>
        public int ReportOptions()
        {
            return (int)PrintMode.Design;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// The three empty data instances give the print designer the row type to lay out.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Design.ToString());
            npdh.PrintDesignProcess(new EduMgmtFeeManagementReportData(), new EduMgmtFeeManagementReportData(), new EduMgmtFeeManagementReportData(), PrintMode.Design.ToString());
        }

        public bool PrintReport()
        {
            // Printing uses the default layout from GetColumnXElementList together with the
            // configured columns, the formula element, the summary data and the options panel.
            return this.ch.PrintMechanismForDevExpressReports(this._menuItemId, this, this.dynamicReport, GetColumnXElementList(), this.FormulaEle, this.configColumnsListXEle, this._viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the current grid rows with the options panel and summary data as header
            // values.
            return this.ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// The xele argument is not passed on; the helper receives the same grid, layout, formula
        /// and summary data that export uses.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return this.ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout for this menu item against the default column list,
            // and reports success unconditionally.
            new RalbeFen.Helpers.ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets the as-at date to now before clearing, so the next View uses today unless the
        /// user picks another date.
        /// </summary>
        public void ClearReport()
        {
            this.dpAsatDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Replaces the view model, so every filter selection and the summary data start over. The
        /// options panel's DataContext is set to null and then reassigned so its bindings pick up
        /// the new summary object. The combos get fresh checkbox lists, and their text is cleared.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new EduMgmtFeeManagementViewModel();

            this.spOptions.DataContext = null;
            this.spOptions.DataContext = this._viewModel._summaryData;

            this.comboAcademicYear.ItemsSource = this._viewModel.AcademicYearList;
            this.comboAcademicYear.SelectedIndex = -1;

            this._viewModel.ComboCheckBoxClassesList = this._viewModel.GetComboCheckBoxClassesList();
            this._viewModel.ComboCheckBoxSectionsList = this._viewModel.GetComboCheckBoxSectionsList();
            this._viewModel.ComboCheckBoxFeeComList = this._viewModel.GetComboCheckBoxFeeComList();

            this.comboClass.ItemsSource = this._viewModel.ComboCheckBoxClassesList;
            this.comboClass.Text = string.Empty;
            this.comboSection.ItemsSource = this._viewModel.ComboCheckBoxSectionsList;
            this.comboSection.Text = string.Empty;
            this.comboFeeComponent.ItemsSource = this._viewModel.ComboCheckBoxFeeComList;
            this.comboFeeComponent.Text = string.Empty;
            // The grid is unbound before classList is cleared, so the grid is no longer showing
            // the list while it is emptied.
            this.dynamicReport.dgReport.ItemsSource = null;

            classList.Clear();
        }

        void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot builds its columns from the default layout merged with the user's required
            // columns, not from the saved configuration.
            ch.PivotProcess(this._fmData, ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), this.FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same merged default columns as pivot, plus an empty row instance for
            // the data type.
            ch.ChartProcess(this._fmData, ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), this.FormulaEle, new EduMgmtFeeManagementReportData());
        }

        public void SMSReport()
        {
            // SMS sending works from the rows currently shown in the grid.
            ch.SendSMSForReports(this._fmData, this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), this.FormulaEle);
        }

        public bool AdvPrintReport()
        {
            // Advanced print passes both the default layout and the configured columns, but not
            // the formula element.
            return this.ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport, GetColumnXElementList(), this.configColumnsListXEle, this._viewModel._summaryData, spOptions);
        }

        public void BulkEmailReport()
        {
            // classList passes the rows from the last View, which are empty after a clear.
            new BulkEmailHelper().SendBulkEmailsForReports( this._menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource,this.classList, GetColumnXElementList( ), this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, spOptions );
        }

        #endregion IReportWithSMS Members
    }
}
