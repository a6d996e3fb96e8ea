/*
 * Provides a WPF report screen for school material issues. It builds grid columns from a stored
 * configuration, or from a built-in default layout when that configuration is empty. On View it
 * loads rows for the chosen date range through a stored procedure. It then applies configured
 * conditions, group-by keys and values, and formula columns, in that order, before binding the
 * rows to the grid. The constructor must read the configuration before the colour columns are
 * stored in Tag. Printing, export, email, pivot and chart calls all receive the built-in default
 * column layout alongside the current grid and summary data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PrivoLia;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using TalleTor.FusilEnums;
using System.Xml.Linq;
using RalbeFen.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using GarlaRex.Helpers;
using DevExpress.Xpf.Grid;
using GarlaRex;
using ValdaVio;
using System.Windows.Media;
using System.Windows.Data;
using Newtonsoft.Json;
using System.Net.Http;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;


namespace RalbeFen.FusilDynamicReports
{
    /// <summary>
    /// Interaction logic for SchoolMaterialIssueReportUC.xaml
    /// </summary>
    public partial class SchoolMaterialIssueReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed to the constructor. It supplies the menu item id, the name used when
        /// exporting and emailing, and the object stored in dynamicReport.Tag.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the summary data bound to spOptions. ClearReportData swaps in a new instance, so
        /// spOptions.DataContext has to be reassigned every time this field changes.
        /// </summary>
        EduMgmtAcademicViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently shown in the grid. A successful View replaces it and ClearReportData
        /// empties it.
        /// </summary>
        List<EduMgmtAcademicReportData> classList;
        ConfigurationHelper ch;

        /// <summary>
        /// Set only when the configuration has a FormulaColumn element with children. While it
        /// stays null, loaded rows skip the formula step.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Filled from GroupByKeys. Grouping on load runs only when valuesList is non-empty,
        /// whatever this list holds.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Read from the Conditions element. While it is empty, filtering on load is skipped.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element of the stored configuration, kept even when it has no children.
        /// It stays null when the configuration lacks that element and is passed on as is to both
        /// print methods.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Fetched once in the constructor and merged into every column set the screen builds,
        /// whether configured or default.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;

        /// <summary>
        /// The ColumnsData instance created here is replaced by ApplyingConfiguration before the
        /// constructor copies the field into Tag. As a result, Tag always holds the Columns element
        /// filled with coloured columns.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Every list and helper must exist before ApplyingConfiguration runs, because it reads
        /// userRequiredColumnsList and overwrites keysList, valuesList and conditionsList.
        /// </summary>
        public SchoolMaterialIssueReportUC(FusilMenuItemData fmData)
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
            // Must be loaded before ApplyingConfiguration, which merges it into the grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            
            ApplyingConfiguration();
            
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.SchoolMaterialIssueReport;
            dynamicReport.Tag = _fmData;
            // Assigned last so that Tag refers to the colorsColumnXEle instance that
            // ApplyingConfiguration created and filled.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Does not call InitializeComponent or create any helper. Every field except
        /// colorsColumnXEle stays unassigned on this path.
        /// </summary>
        public SchoolMaterialIssueReportUC()
        {
        }

        /// <summary>
        /// The header shows a 1-based row number: the row at index 0 gets "1", the row at index 4
        /// gets "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Walks the top-level configuration elements and matches each by exact name. Unrecognised
        /// names are ignored. Grid columns are added only when a StandardColumns element exists or
        /// the configuration is null or empty. A configuration holding, for example, only
        /// Conditions adds no columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement item in configXEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Looks the element up by name instead of using item. If several
                        // StandardColumns elements exist, each pass works on the first one.
                        XElement standardColumnsXEle = configXEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXEle;
                        if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
                        {
                            // The user's chosen columns are merged with the configured ones before
                            // the grid gets them.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXEle.Elements().ToList()));

                            foreach (XElement columnXEle in standardColumnsXEle.Elements())
                            {
                                // Only columns with a ColumnColor child are collected. Adding an
                                // element that already has a parent stores a copy in LINQ to XML,
                                // so the configuration tree is left unchanged.
                                if (columnXEle.Element("ColumnColor") != null && columnXEle.HasElements)
                                {
                                    colorsColumnXEle.Add(columnXEle);
                                }
                            }
                        }
                        else
                        {
                            // StandardColumns is present but empty, so the default layout is used.
                            // Elements().Elements() steps from ReportConfigurationData through
                            // StandardColumns down to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXNode = configXEle.Element("FormulaColumn");
                        if (formulaXNode != null && formulaXNode.HasElements)
                        {
                            FormulaEle = formulaXNode;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // If GroupByKeys or GroupByValues appears more than once, the last
                        // occurrence wins because each one overwrites the list.
                        foreach (XElement gbInnerXEle in item.Elements())
                        {
                            if (gbInnerXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbInnerXEle);
                            }
                            else if (gbInnerXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbInnerXEle);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // A later Conditions element replaces the list read from an earlier one.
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
        /// Parses a fresh tree on every call, so edits callers make to one result never reach
        /// another. TypeId attributes take the integer value of MstTypeId members. Columns from Tax
        /// Class onward start hidden. Totals and group sums are switched on only for Qty, Gross,
        /// Disc, VAT, Net and Qty In Base.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columnXElement = "<ReportConfigurationData>"
                                        + " <StandardColumns>"
                                        + " <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />"
                                        + "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                        + "<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' />"
                                        + "<Column RNo='3' Binding='AcademicYear' ColumnName='Academic Year' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AcademicYear) + "'/>"
                                        + "<Column RNo='4' Binding='Student' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                        + "<Column RNo='5' Binding='AdmissionNo' ColumnName='Admission No' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                        + "<Column RNo='5' Binding='StdClass' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StandardClasses) + "'/>"
                                        + "<Column RNo='7' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.StudentSection) + "'/>"
                                        + "<Column RNo='8' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                        + "<Column RNo='7' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive) + "'/>"
                                        + "<Column RNo='10' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                        + "<Column RNo='11' Binding='Product' ColumnName='Product' Caption='' DataType='Text'  Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/>"
                                        + "<Column RNo='12' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />"
                                        + "<Column RNo='13' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3' />"
                                        + "<Column RNo='14' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />"
                                        + "<Column RNo='15' Binding='DiscRate' ColumnName='Disc Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                        + "<Column RNo='16' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />"
                                        + "<Column RNo='17' Binding='VATRate' ColumnName='VAT Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                        + "<Column RNo='18' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />"
                                        + "<Column RNo='19' Binding='Net' ColumnName='Net' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />"
                                        + "<Column RNo='20' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                        + "<Column RNo='21' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TaxClass) + "'/>"
                                        + "<Column RNo='22' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList) + "'/>"
                                        + "<Column RNo='23' Binding='Color' ColumnName='Color' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductColor) + "'/>"
                                        + "<Column RNo='24' Binding='Size' ColumnName='Size' Caption='' DataType='Text'  Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductSize) + "'/>"
                                        + "<Column RNo='25' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text'  Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Unit) + "'/>"
                                        + "<Column RNo='26' Binding='CF' ColumnName='CF' Caption='' DataType='Qty'  Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                        + "<Column RNo='27' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />"
                                        + "<Column RNo='28' Binding='MRP' ColumnName='MRP' Caption='' DataType='Rate'  Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                        + "<Column RNo='29' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                        + "<Column RNo='30' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                        + "<Column RNo='31' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + "'/>"
                                        + "</StandardColumns>"
                                        + "</ReportConfigurationData>";
            // XElement.Parse throws XmlException if the concatenated markup is not well formed.
            return XElement.Parse(columnXElement);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are assigned before rows are loaded, so the coloured columns are styled
            // when the new rows bind.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Requires both summary date strings. The error message, however, is picked from the
            // date pickers: if the strings are empty while both pickers hold dates, the last test
            // matches and "Please Select To Date." is shown.
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter element is built from the report's menu item id and the pickers' date
                // strings.
                XElement reportFilterXEle = _viewModel.GetReportFilterXElement((int)MenuItemId.SchoolMaterialIssueReport, dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr);
                // Cast throws InvalidCastException if the procedure helper returns an object of
                // another type.
                List<EduMgmtAcademicReportData> eduMgmtAcademicReportData = dch.GetReportDataList(SPName.USP_GetEducationReportsData.ToString(), reportFilterXEle, TransType.EducationManagement.ToString(), new EduMgmtAcademicReportData()).Cast<EduMgmtAcademicReportData>().ToList();
                if (eduMgmtAcademicReportData != null && eduMgmtAcademicReportData.Count > 0)
                {
                    // Filtering runs first, so grouping and formulas only see rows that passed the
                    // conditions.
                    if (conditionsList.Count > 0)
                    {
                        eduMgmtAcademicReportData = gbh.GetConditionsDataList(eduMgmtAcademicReportData, conditionsList).Cast<EduMgmtAcademicReportData>().ToList();
                    }
                    // keysList may be empty. The check only requires a non-empty valuesList.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        eduMgmtAcademicReportData = gbh.GroupingTheGivenListByUsingKeysAndValues(eduMgmtAcademicReportData, keysList, valuesList, new EduMgmtAcademicReportData()).Cast<EduMgmtAcademicReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the Select to run, so each row is updated in place. The
                        // list it produces is discarded.
                        eduMgmtAcademicReportData.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    // The filtering and grouping calls above each produce a new list through
                    // ToList, so classList never refers to the list held before this View.
                    classList = eduMgmtAcademicReportData;
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Reached when conditions or grouping leave no rows even though the procedure
                    // returned some.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // The procedure returned nothing, so the summary, the grid and classList are
                    // all reset.
                    ClearReportData();
                }

            }
            else if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
            {
                msh.MessageBox(MessageType.ERROR, "Please Select From Date and To Date.");
            }
            else if (dpFromDate.SelectedDate.HasValue)
            {
                msh.MessageBox(MessageType.ERROR, "Please Select To Date.");
            }
            else
            {
                msh.MessageBox(MessageType.ERROR, "Please Select From Date.");
            }
        }

        public int ReportID { get; set; }

        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int ReportOptions()
        {
            Int32 intRetVal = 1;
            return (intRetVal);
        }

        /// <summary>
        /// Returns true without loading or binding anything.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The three empty instances are passed as the data for the print design.
            NewPrintDesignHelper printHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.PrintDesign.ToString());
            printHelper.PrintDesignProcess(new EduMgmtAcademicReportData(), new EduMgmtAcademicReportData(), new EduMgmtAcademicReportData(), PrintMode.PrintDesign.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the default layout and configColumnsListXEle, which is null when the
            // configuration had no StandardColumns element.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports from _summaryDataSource together with the summary data and the options
            // panel.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public Boolean EmailReport(XElement xele)
        {
            // The XElement argument is not passed on. The email call uses the same inputs as
            // export, plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chForTran = new ConfigHelperForTrans();
            // Returns true whatever this call does.
            chForTran.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the grid is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // The new view model discards the old summary, so spOptions is rebound to show the new
            // instance's values.
            _viewModel = new EduMgmtAcademicViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            // The grid is unbound before classList is emptied, so it never displays the list while
            // it is being cleared.
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid. classList keeps referring to the empty list.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Columns are rebuilt from the user's choices plus the default layout, not from the
            // configured StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same column set as the pivot path, with an empty row instance as the last
            // argument.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtAcademicReportData());
        }

        public Boolean AdvPrintReport()
        {
            // Receives the default layout and the configured columns, but not FormulaEle.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
