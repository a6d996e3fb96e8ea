/*
 * Shows a student admission listing in a WPF user control and hands the shown rows to shared
 * helpers for print, export, email, pivot and chart. The constructor reads the saved report
 * configuration for the menu item into fields: grid columns, cell colours, a formula element,
 * group-by keys and values, and filter conditions. On View, the selected dates, academic years and
 * classes become an XML request for a stored-procedure call. The returned rows are filtered by the
 * conditions, grouped, run through the formula element and then bound to the grid. ClearReportData
 * swaps in a fresh view model, which resets both the options panel and the grid.
 */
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
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for StudentAdmissionReportUC.xaml
    /// </summary>
    public partial class StudentAdmissionReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed to the constructor; it supplies the id for the configuration lookup,
        /// the Tag of the report host and the menu name used in export and email.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        EduMgmtAcademicViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; it is replaced on each successful View and emptied by
        /// ClearReportData.
        /// </summary>
        List<EduMgmtAcademicReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element; null skips
        /// the formula step on View and is passed to print, export and email as it is.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values start as empty lists, so grouping on View runs only once the
        /// configuration supplies at least one value.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Starts empty, so the condition step on View is skipped unless the configuration has a
        /// Conditions element.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element from the saved configuration; it stays null when none was saved
        /// and is passed to print and advanced print.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// ApplyingConfiguration replaces this initial element with a new "Columns" element, and
        /// that element is what View passes to AssignCellStyle.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// Order matters here: the user-required columns must be loaded before
        /// ApplyingConfiguration merges them into the grid columns, and Tag is set only after
        /// colorsColumnXEle has been rebuilt.
        /// </summary>
        public StudentAdmissionReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new EduMgmtAcademicViewModel();
            classList = new List<EduMgmtAcademicReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the options panel to the summary data whose dates, academic year and class
            // GetReportValuesWhenViewClick reads.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.StudentAdmissionListingReport;
            this.dynamicReport.Tag = _fmData;
            comboClass.ItemsSource = _viewModel.ClassList;
            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            // Assigned after ApplyingConfiguration, so Tag refers to the rebuilt "Columns" element
            // and not the one created by the field initializer.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Calls neither InitializeComponent nor ApplyingConfiguration, so most fields stay null
        /// and the controls are not loaded.
        /// </summary>
        public StudentAdmissionReportUC()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Goes through each child of the saved configuration and handles it by name; children with
        /// other names are ignored. With no configuration, or an empty one, the grid gets the
        /// built-in default columns merged with the user-required ones.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xBag = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Reset on every call so colour columns from an earlier configuration do not carry
            // over.
            colorsColumnXEle = new XElement("Columns");
            if (xBag != null && xBag.HasElements)
            {
                foreach (var ele in xBag.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement stdColEle = xBag.Element("StandardColumns");
                        this.configColumnsListXEle = stdColEle;
                        if (stdColEle != null && stdColEle.HasElements)
                        {
                            // The grid columns are the configured columns merged with the
                            // user-required columns, not the built-in defaults.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColEle.Elements().ToList()));
                            foreach (var colele in stdColEle.Elements())
                            {
                                // Only columns that have a ColumnColor child are collected; View
                                // passes them to AssignCellStyle.
                                if (colele.Element("ColumnColor") != null && colele.HasElements)
                                {
                                    colorsColumnXEle.Add(colele);
                                }
                            }
                        }
                        else
                        {
                            // The first Elements() yields the StandardColumns element under the
                            // default root, and the second yields its 17 Column elements (RNo 0 to
                            // 16).
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().ToList().Elements().ToList()));
                        }

                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColXele = xBag.Element("FormulaColumn");
                        if (formulaColXele != null && formulaColXele.HasElements)
                        {
                            // Kept only when it has children, so an empty FormulaColumn element
                            // leaves FormulaEle null.
                            this.FormulaEle = formulaColXele;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var groupbyele in ele.Elements())
                        {
                            // Inside GroupByData, keys and values are read from separate children;
                            // a missing child leaves that list as it was.
                            if (groupbyele.Name.ToString().Equals("GroupByKeys"))
                            {
                                this.keysList = gbh.GetKeysList(groupbyele);
                            }
                            else if (groupbyele.Name.ToString().Equals("GroupByValues"))
                            {
                                this.valuesList = gbh.GetValuesList(groupbyele);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        this.conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().ToList().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default column set: 17 Column elements, where RNo 14 to 16 have IsHidden='1'.
        /// Where a column carries a TypeId, it is the integer value of the matching MstTypeId
        /// member. The string is parsed again on every call, so each caller gets its own tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string XmlData = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' /><Column RNo='3' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='4' Binding='AcademicYear' ColumnName='Academic Year' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AcademicYear).ToString() + "'/><Column RNo='5' Binding='AdmissionNo' ColumnName='Admission No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='6' Binding='Student' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='7' Binding='StdClass' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.StdClass).ToString() + "'/><Column RNo='8' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'  TypeId ='" + Convert.ToInt32(MstTypeId.StdClassSection).ToString() + "'/><Column RNo='9' Binding='RollNo' ColumnName='Roll No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='FeeStructure' ColumnName='Fee Structure' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.FeeStructure).ToString() + "'/><Column RNo='11' Binding='RegVNo' ColumnName='Reg VNo' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='12' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AppUser).ToString() + "'/><Column RNo='13' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='14' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='15' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='16' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherTypeForTransaction).ToString() + "'/></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(XmlData);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied before the data is fetched and rebound.
            ch.AssignCellStyle(this.dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Builds a ReportData/Options request from the selected options, fetches rows and shapes
        /// them. If either date string is empty, it only shows a warning.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement parentreportXE = new XElement("ReportData");
                // The request always carries the menu item, the logged-in user and both dates as
                // picker strings.
                XElement rptOptionsXE = new XElement("Options",
                                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.StudentAdmissionListingReport)),
                                        new XAttribute("UserId", LoginUserSession._userId),
                                        new XAttribute("FromDate", dpFromDate.SeleDateAsStr),
                                        new XAttribute("ToDate", dpToDate.SeleDateAsStr)
                    );
                // A selected academic year (Id above 0) adds one OptionsData element. With none
                // selected, every year in the list is sent; three years give three OptionsData
                // elements, and an empty list sends none.
                if (_viewModel._summaryData.StudentAcademicYear.Id > 0)
                {
                    XElement fyOptionsDataXE = new XElement("OptionsData",
                                        new XAttribute("AcademicYearId", _viewModel._summaryData.StudentAcademicYear.Id)
                                        );
                    rptOptionsXE.Add(fyOptionsDataXE);
                }
                else
                {
                    foreach (var item in _viewModel.AcademicYearList)
                    {
                        XElement fyOptionsDataXE = new XElement("OptionsData",
                                 new XAttribute("AcademicYearId", item.Id)
                                        );
                        rptOptionsXE.Add(fyOptionsDataXE);
                    }
                }
                // Classes follow the same rule. Year and class ids go into separate OptionsData
                // elements and are never combined on one element.
                if (_viewModel._summaryData.StudentClass.Id > 0)
                {
                    XElement fyOptionsDataXE = new XElement("OptionsData",
                                        new XAttribute("ClassId", _viewModel._summaryData.StudentClass.Id)
                                        );
                    rptOptionsXE.Add(fyOptionsDataXE);
                }
                else
                {
                    foreach (var item in _viewModel.ClassList)
                    {
                        XElement fyOptionsDataXE = new XElement("OptionsData",
                                 new XAttribute("ClassId", item.Id)
                                        );
                        rptOptionsXE.Add(fyOptionsDataXE);
                    }
                }
                parentreportXE.Add(rptOptionsXE);
                // The empty EduMgmtAcademicReportData tells the helper which row type to build;
                // the result is cast back to that type.
                List<EduMgmtAcademicReportData> resultList = dch.GetReportDataList(SPName.SPForStudentAdmissionListingReport.ToString(), parentreportXE, TransType.GetListWithCondition.ToString(), new EduMgmtAcademicReportData()).Cast<EduMgmtAcademicReportData>().ToList();
                // A null or empty result calls ClearReportData, which also resets the option
                // selections, not only the grid.
                if (resultList != null && resultList.Count > 0)
                {
                    // The shaping steps run in a fixed order: conditions first, then grouping on
                    // the filtered rows, then formulas on the grouped rows.
                    if (conditionsList.Count > 0)
                    {
                        resultList = gbh.GetConditionsDataList(resultList, conditionsList).Cast<EduMgmtAcademicReportData>().ToList();
                    }
                    if ((this.keysList != null) && (this.valuesList != null) && (this.valuesList.Count > 0))
                    {
                        resultList = gbh.GroupingTheGivenListByUsingKeysAndValues(resultList, keysList, valuesList, new EduMgmtAcademicReportData()).Cast<EduMgmtAcademicReportData>().ToList();
                    }
                    if (this.FormulaEle != null)
                    {
                        // ToList forces the lambda to run for each row; the list it builds is
                        // discarded, and resultList keeps the same row objects that were passed to
                        // GetFormulaXeleData.
                        resultList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, this.FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = resultList;
                    // Setting null first makes the grid drop its previous binding before the new
                    // list is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can reduce a non-empty fetch to zero rows; in that
                    // case the grid is left unbound.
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
                // The warning names whichever date is missing: both unselected, only To Date
                // missing when From Date is set, and otherwise From Date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                }
            }
        }

        #region IReport Methods

        /// <summary>
        /// Auto property that nothing in this control sets.
        /// </summary>
        public int ReportID
        { get; set; }

        /// <summary>
        /// Fixed values; they do not depend on the state of the report.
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
            // The print design runs in DisplayPrint mode with three empty data objects for this
            // menu item.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.DisplayPrint.ToString());
            pdh.PrintDesignProcess(new EduMgmtAcademicReportData(), new EduMgmtAcademicReportData(), new EduMgmtAcademicReportData(), PrintMode.DisplayPrint.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in default columns and the configured StandardColumns (null if
            // none was saved), along with the formula element and the options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId,
                                                         this,
                                                         dynamicReport,
                                                         GetColumnXElementList(),
                                                         this.FormulaEle,
                                                         this.configColumnsListXEle,
                                                         _viewModel._summaryData,
                                                         spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid's current contents, with header and summary data taken from the
            // view model.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport,
                                                                                _viewModel._summaryDataSource,
                                                                                GetColumnXElementList(),
                                                                                this.FormulaEle,
                                                                                _fmData.MenuItemName,
                                                                                _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Works like ExportReport but also takes the menu item id; the xele argument is not
            // passed on.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(
                                                    _menuItemId,
                                                    this.dynamicReport.dgReport,
                                                    _viewModel._summaryDataSource,
                                                    GetColumnXElementList(),
                                                    this.FormulaEle,
                                                    _fmData.MenuItemName,
                                                    _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // This local ch hides the ConfigurationHelper field of the same name and is a
            // different helper type.
            ConfigHelperForTrans ch = new ConfigHelperForTrans();
            ch.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            // Returns true whatever the layout helper did.
            return true;
        }

        #endregion

        public void RefreshReport() { }

        public void ClearReport()
        {
            // Both dates are set to the current date and time before the data and selections are
            // cleared.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Creates a new view model, so the option selections, combo lists and summary data all
        /// revert to what a new view model holds.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new EduMgmtAcademicViewModel();
            // Setting the DataContext to null first makes the panel rebind to the new summary data
            // object.
            this.spOptions.DataContext = null;
            this.spOptions.DataContext = _viewModel._summaryData;
            comboClass.ItemsSource = _viewModel.ClassList;
            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            // An index of -1 leaves both combos with nothing selected after their item sources
            // change.
            comboAcademicYear.SelectedIndex = -1;
            comboClass.SelectedIndex = -1;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// Only unbinds the grid; classList and the option selections are left unchanged.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot starts from the built-in default columns merged with the user-required
            // columns, not from the saved StandardColumns.
            XElement NewDefaultColumnsList = ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().ToList().Elements().ToList());
            ch.PivotProcess(_fmData, NewDefaultColumnsList, this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            XElement NewDefaultColumnsList = ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().ToList().Elements().ToList());
            // Chart uses the same merged default columns as pivot and an empty row object to give
            // the row type.
            ch.ChartProcess(_fmData, NewDefaultColumnsList, this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtAcademicReportData());
        }

        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this call passes neither the control itself nor the formula
            // element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId,
                                                         this.dynamicReport,
                                                         GetColumnXElementList(),
                                                         this.configColumnsListXEle,
                                                         _viewModel._summaryData,
                                                         spOptions);
        }
    }
}
