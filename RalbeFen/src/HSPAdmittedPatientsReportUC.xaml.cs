/*
 * A WPF user control that loads a saved column layout, queries the database for admitted patients
 * in a date range, and shows the rows in a DevExpress grid. The constructor reads the user's
 * required columns and then the saved configuration, which adds grid columns and fills the colour,
 * formula, group-by and condition settings. The View button uses these settings to filter,
 * optionally summarise, apply formulas to and bind the rows returned by the stored procedure.
 * Printing, export, email, pivot and chart calls hand the grid, the summary data and the built-in
 * column XML to ConfigurationHelper.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml;
using System.Xml.Linq;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using PrintEnums = ValdaVio;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPAdmittedPatientsReportUC.xaml
    /// </summary>
    public partial class HSPAdmittedPatientsReportUC : UserControl, IReport
    {
        /// <summary>
        /// Columns that carry a ColumnColor child, used to style grid cells on View;
        /// ApplyingConfiguration replaces this element with a fresh "Columns" element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        FusilMenuItemData _fmData;

        /// <summary>
        /// Copied from the menu data so print, email and design calls can use the id directly.
        /// </summary>
        int _menuItemId;
        HSPInPatientsReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid; View replaces it and ClearReportData empties it.
        /// </summary>
        List<HSPInPatientsReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn, and a null value
        /// skips the formula step on View.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values from the configuration; the View summary step runs only when
        /// the values list is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Starts empty, so View filters rows only when the configuration supplies Conditions.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, or null when none was saved; it is passed to both
        /// print paths.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;

        /// <summary>
        /// Loaded before ApplyingConfiguration, which merges these columns into every column set it
        /// adds to the grid.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        DataConnHelper dch;
        MSGHelper msh;

        /// <summary>
        /// Helpers and userRequiredColumnsList are created before ApplyingConfiguration because
        /// that method uses ch, gbh and the user column list.
        /// </summary>
        public HSPAdmittedPatientsReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();

            _menuItemId = _fmData.MenuItemId;

            _viewModel = new HSPInPatientsReportViewModel();
            classList = new List<HSPInPatientsReportData>();
            spOptions.DataContext = _viewModel._summaryData;

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();

            msh = new MSGHelper();


            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;
            // The inner report control gets the menu data through its Tag.
            dynamicReport.Tag = _fmData;

            // Set after ApplyingConfiguration, so Tag refers to the rebuilt colour element, not
            // the initial "ColumnsData" one.
            Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Leaves every field at its default and does not call InitializeComponent.
        /// </summary>
        public HSPAdmittedPatientsReportUC()
        {
        }

        /// <summary>
        /// Walks the top-level children of the saved configuration and handles StandardColumns,
        /// FormulaColumn, GroupByData and Conditions; any other element name is ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement Columns = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Recreated on every call so colour columns from an earlier call are not kept.
            colorsColumnXEle = new XElement("Columns");

            if (Columns != null && Columns.HasElements)
            {
                foreach (XElement ele in Columns.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnsXElement = Columns.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXElement;

                        if (standardColumnsXElement != null && standardColumnsXElement.HasElements)
                        {
                            // The grid gets the saved columns combined with the user's required
                            // columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXElement.Elements().ToList()));

                            foreach (XElement stanEle in standardColumnsXElement.Elements())
                            {
                                // Only columns with a ColumnColor child are collected for cell
                                // styling.
                                if (stanEle.Element("ColumnColor") != null && stanEle.HasElements)
                                {
                                    colorsColumnXEle.Add(stanEle);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in columns;
                            // Elements().Elements() steps from the root through StandardColumns to
                            // each Column.
                            List<XElement> standCols = GetColumnXElementList().Elements().Elements().ToList();

                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standCols));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColumnXElement = Columns.Element("FormulaColumn");

                        if (FormulaColumnXElement != null && FormulaColumnXElement.HasElements)
                        {
                            FormulaEle = FormulaColumnXElement;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupByEle in ele.Elements())
                        {
                            if (groupByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // If several GroupByKeys elements appear, the last one wins; the
                                // same holds for GroupByValues.
                                keysList = gbh.GetKeysList(groupByEle);
                            }
                            else if (groupByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByEle);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                // With no configuration at all, the built-in columns are used together with the
                // user's required columns.
                List<XElement> standCols = GetColumnXElementList().Elements().Elements().ToList();

                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standCols));
            }
        }

        /// <summary>
        /// Returns the built-in layout as a ReportConfigurationData root holding nine Column
        /// elements numbered 0 to 8. The six text columns are 100 wide with no totals and PivotType
        /// 2. BillValue, Paid Amount and Balance are Amount columns 150 wide with Total, GroupSum
        /// and TotalSum set to 1 and PivotType 3. The string is parsed on each call, so every
        /// caller gets its own new tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xmlStr = " <ReportConfigurationData>" +
                            " <StandardColumns>" +

                            "<Column RNo='0' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='1' Binding='Name' ColumnName='Name' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='2' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='3' Binding='RegId' ColumnName='RegId' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='4' Binding='Room' ColumnName='Room' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='5' Binding='RoomType' ColumnName='RoomType' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='6' Binding='BillValue' ColumnName='BillValue' Caption='' DataType='Amount' Width='150' IsHidden='0'  " +
                            " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +

                            "<Column RNo='7' Binding='PaidAmount' ColumnName='Paid Amount' Caption='' DataType='Amount' Width='150' IsHidden='0'  " +
                            " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +

                            "<Column RNo='8' Binding='Balance' ColumnName='Balance' Caption='' DataType='Amount' Width='150' IsHidden='0'  " +
                            " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +


                            "</StandardColumns>" +
                            "</ReportConfigurationData> ";

            return XElement.Parse(xmlStr);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied before the data is loaded and bound.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Both date strings must be present; otherwise one of the warnings below is shown and
            // nothing is queried.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML combines three menu item ids with the from and to dates.
                XElement DataXML = _viewModel.GetReportFilterXElementforAdmittedPatientsReport(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.AdmissionRegister), Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Room__Bed), Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.OutPatient), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.HMInPatientsReport.ToString(), DataXML, TalleTor.LandevelEnums.TransType.Report.ToString());
                // An empty database result clears the grid and resets the summary view model.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement DataList = XElement.Parse(result);

                    // Builds typed rows from the result, with the formula element passed in.
                    List<HSPInPatientsReportData> alist = _viewModel.GetReportDataList(DataList, FormulaEle);

                    if (conditionsList.Count > 0)
                    {
                        // The filter returns a general list, so the result is cast back to the row
                        // type.
                        alist = gbh.GetConditionsDataList(alist, conditionsList).Cast<HSPInPatientsReportData>().ToList();
                    }

                    // Replaces the rows with one row per Data element of the group summary; if the
                    // summary has no Data elements, the filtered rows are kept.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        DataList = gbh.GetSummaryDataList(alist, keysList, valuesList);

                        List<XElement> xml = DataList.Elements("Data").ToList();
                        if (xml != null && xml.Count > 0)
                        {
                            alist = new List<HSPInPatientsReportData>();
                            foreach (XElement ele in xml)
                            {
                                HSPInPatientsReportData data = _viewModel.GetReportData(ele);
                                alist.Add(data);
                            }
                        }
                    }

                    if (FormulaEle != null)
                    {
                        // Select followed by ToList only runs GetFormulaXeleData on each row; the
                        // projected list is discarded, so the step matters only through what that
                        // call changes on each row.
                        alist.Select(x =>
                        {
                            ch.GetFormulaXeleData((object)x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = alist;

                    // Setting the source to null first makes the grid rebind even when the same
                    // list instance is assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    if (classList.Count == 0) { ClearandAddNewRowForReportDataGrid(); }
                }
                else
                {
                    ClearReportData();
                }
            }
            else
            {
                // Example: with only the from date picked, the second branch asks for the To date;
                // with neither picked, both dates are requested; any other case asks for the From
                // date.
                if (!this.dpFromDate.SelectedDate.HasValue && !this.dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (this.dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select From Date.");
                }
            }
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the built-in columns merged with the user's required columns, not the
            // saved StandardColumns.
            ch.PivotProcess(_fmData,
                ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport,
                _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column inputs as pivot, plus an empty row object passed to the chart helper.
            ch.ChartProcess(_fmData,
                ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport,
                _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new HSPInPatientsReportData());
        }

        public int ReportID { get; set; }

        /// <summary>
        /// Always reports option 1.
        /// </summary>
        public int ReportOptions()
        {
            int op = 1;

            return op;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Opens print design in Process mode for this menu item, passing three empty row
            // objects.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintEnums.PrintMode.Process.ToString());

            pdh.PrintDesignProcess(new HSPInPatientsReportData(),
                new HSPInPatientsReportData(), new HSPInPatientsReportData(), PrintEnums.PrintMode.Process.ToString());
        }

        public bool PrintReport()
        {
            // Passes the built-in columns and the saved configuration columns, which may be null,
            // along with the options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport,
               GetColumnXElementList(), FormulaEle, configColumnsListXEle,
               _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport,
               GetColumnXElementList(), configColumnsListXEle,
               _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export uses the summary data source as well as the summary data, with the menu item
            // name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(
                dynamicReport.dgReport,
                _viewModel._summaryDataSource,
                GetColumnXElementList(),
                FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// The xele argument is not used; the export-and-send helper gets the same inputs as
        /// ExportReport plus the menu item id.
        /// </summary>
        public bool EmailReport(System.Xml.Linq.XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport,
               _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the current grid layout against the built-in columns; the method returns true
            // whatever the helper does.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData,
                        this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // DateTime.Now includes the current time of day in both pickers.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model resets the summary values, so the options panel is rebound to it.
            _viewModel = new HSPInPatientsReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;

            // The grid source is set to null first, so clearing the list does not act on a list
            // the grid is still showing.
            classList.Clear();
        }

        /// <summary>
        /// Only unbinds the grid; it adds no row despite its name.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
    }
}
