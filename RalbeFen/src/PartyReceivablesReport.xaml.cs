/*
 * Builds a party receivables listing report as a WPF user control. The menu-item constructor loads
 * the saved configuration, which sets up the grid columns, colour columns, the formula element,
 * the grouping keys and values, and the conditions. The View button then fetches room-charge rows
 * as at the chosen date through a stored procedure. It filters those rows by the conditions,
 * groups them, applies the formula and binds the result to the grid. Print, export, e-mail, pivot,
 * chart and layout saving are passed to the configuration helper along with the built-in default
 * column list and the loaded configuration elements.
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for PartyReceivablesReport.xaml
    /// </summary>
    public partial class PartyReceivablesReport : UserControl, IReport
    {
        /// <summary>
        /// Copied from the menu item data in the constructor and passed as the menu item id to
        /// printing, advanced printing and e-mail.
        /// </summary>
        private int _menuItemId = 0;
        NewDynamicRoomserviceViewModel _viewModel;
        /// <summary>
        /// This initial element is replaced in ApplyingConfiguration by an empty "Columns" element,
        /// which collects only the configured columns that have a ColumnColor child.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        LandevelMenuItemData _fmData = null;
        ConfigurationHelper ch = null;

        Dictionary<string, string> filterDict = null;
        /// <summary>
        /// Holds the rows currently bound to the grid after conditions, grouping and formula have
        /// been applied.
        /// </summary>
        List<NewDynamicRoomServiceData> classList = null;

        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element; formula
        /// processing on View is skipped while it is null.
        /// </summary>
        XElement FormulaXEle = null;

        // Config

        XElement configColumnsListXEle = null;
        /// <summary>
        /// Read once in the constructor and merged with either the configured or the default
        /// columns wherever grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList = null;

        // Grouping keys and value list
        List<string> keysList = null;
        /// <summary>
        /// Grouping runs on View only when this list is non-null and has at least one entry.
        /// </summary>
        List<string> valuesList = null;

        // Conditions

        List<ReportConfigConditionsData> conditionsList = null;

        /// <summary>
        /// Parses the grouping and condition configuration, and later applies both to the fetched
        /// rows.
        /// </summary>
        ReportConfigGroupByHelper gbh = null;
        DataConnHelper dch = null;
        MSGHelper msh = default(MSGHelper);
        /// <summary>
        /// The parameterless constructor skips InitializeComponent and all helper setup, so only
        /// the menu-item constructor prepares the control for use.
        /// </summary>
        public PartyReceivablesReport()
        {
        }
        public PartyReceivablesReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new NewDynamicRoomserviceViewModel();
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            filterDict = new Dictionary<string, string>();
            classList = new List<NewDynamicRoomServiceData>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            // Config
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // The options panel binds to the view model's summary data, whose as-at date string
            // gates the View query.
            spOptions.DataContext = _viewModel._summaryData;
            ApplyingConfiguration();
            // Set after ApplyingConfiguration because that method replaces colorsColumnXEle with a
            // new element; an earlier assignment would point Tag at the discarded one.
            this.Tag = colorsColumnXEle;                //Config call to get colors or other formulae in trans
        }
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1" and the tenth shows "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void ApplyingConfiguration()
        {
            // The returned configuration is searched for four children: StandardColumns,
            // FormulaColumn, GroupByData and Conditions; any other child is ignored.
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (xele != null && xele.HasElements)
            {
                foreach (XElement ele in xele.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standard_ele = xele.Element("StandardColumns");
                        configColumnsListXEle = standard_ele;

                        if (standard_ele != null && standard_ele.HasElements)
                        {
                            // Grid columns come from the configured standard columns merged with
                            // the user-required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standard_ele.Elements().ToList()));
                            foreach (XElement clrele in standard_ele.Elements())
                            {
                                // Only columns that carry a ColumnColor child are kept for cell
                                // styling on View.
                                if (clrele.Element("ColumnColor") != null && clrele.HasElements)
                                {
                                    colorsColumnXEle.Add(clrele);
                                }

                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in default columns. Elements().Elements() goes from the root
                            // through StandardColumns down to its Column entries.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formula_ele = xele.Element("FormulaColumn");

                        if (formula_ele != null && formula_ele.HasElements)
                        {
                            FormulaXEle = formula_ele;
                        }
                    }
                    if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupB_ele in ele.Elements())
                        {
                            if (groupB_ele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // The keys and values lists are replaced only when their matching
                                // child is present; otherwise the empty lists from the constructor
                                // remain.
                                keysList = gbh.GetKeysList(groupB_ele);
                            }
                            else if (groupB_ele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupB_ele);
                            }
                        }
                    }

                    if (ele.Name.ToString().Equals("Conditions"))
                    {
                        // The conditions list filters the fetched rows on View before any grouping
                        // is done.
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }

            }
            else
            {
                // With no configuration, or an empty one, the built-in default columns are used.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        public XElement GetColumnXElementList()
        {
            // Three default columns: Party bound to Company, Description bound to Remarks, and an
            // Amount-type Balance column with its total, group-sum and total-sum flags set to 1.
            string str = @" <ReportConfigurationData> <StandardColumns> <Column RNo='1' Binding='Company' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />  <Column RNo='2' Binding='Remarks' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />  <Column RNo='3' Binding='Balance' ColumnName='Balance' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3' /> </StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(str);
        }


        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are reapplied on every View, using the colour columns gathered from the
            // configuration.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);                     //This method is to use colors in trans
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // The query runs only when the summary data holds an as-at date in yyyyMMdd form.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.AsAtDateAsyyyyMMdd))
            {
                // The stored procedure's parameters are sent as one XML element holding the
                // check-out and receipts menu item ids and the as-at date.
                XElement qxele = new XElement("Room", new XElement("RoomData", new XAttribute("CheckOutMenuItemId", Convert.ToInt32(MenuItemId.FO_CheckOutRoomServices)), new XAttribute("ReceiptsMenuItemId", Convert.ToInt32(MenuItemId.FO_ReceiptsRoomServices)), new XAttribute("AsAtDate", _viewModel._summaryData.AsAtDateAsyyyyMMdd)));
                List<NewDynamicRoomServiceData> formatedList = dch.GetReportDataList(SPName.usp_Fo_GetRoomChargesForReports.ToString(), qxele, TransType.PartyReceivable.ToString(), new NewDynamicRoomServiceData()).Cast<NewDynamicRoomServiceData>().ToList();
                if (formatedList != null && formatedList.Count > 0)
                {
                    // Conditions
                    if (conditionsList.Count > 0)
                        formatedList = gbh.GetConditionsDataList(formatedList, conditionsList).Cast<NewDynamicRoomServiceData>().ToList();

                    // Grouping
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                        formatedList = gbh.GroupingTheGivenListByUsingKeysAndValues(formatedList, keysList, valuesList, new NewDynamicRoomServiceData()).Cast<NewDynamicRoomServiceData>().ToList();

                    // Formula
                    if (FormulaXEle != null)
                    {
                        // Each row is changed in place by the formula helper and the same object
                        // is returned, so the list keeps its rows and their order.
                        formatedList = formatedList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, this.FormulaXEle);
                            return x;
                        }).ToList();
                    }

                    classList = formatedList;
                    // Clearing ItemsSource first makes the grid rebind even when the new list
                    // replaces an earlier one.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The fetched list was non-empty, but conditions or grouping can leave zero
                    // rows, in which case the grid is emptied.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty or null result clears the grid and the held rows.
                    ClearReportData();
                }
                 
            }
            else
            {
                // The prompt appears only when the date picker has no selected date.
                if (dpAsAtDate.SelectedDate == null)
                {
                        msh.MessageBox(MessageType.Message, "Please Select As At Date.");
                }
            }

        }

        private void ClearReportData()
        {
            // Rebinds the options panel to the same summary data before the grid and the row list
            // are emptied.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        public int ReportID { get; set; }
        /// <summary>
        /// Always returns 1, and ViewReport always returns true.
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
            // _menuItemId is set from _fmData.MenuItemId in the constructor, so print design,
            // print and e-mail use this report's menu item id.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.ListingReport.ToString());
            pdh.PrintDesignProcess(new NewDynamicRoomServiceData(), new NewDynamicRoomServiceData(), new NewDynamicRoomServiceData(), PrintMode.ListingReport.ToString());
        }

        public bool PrintReport()
        {
            // Configured standard columns are passed separately from the built-in defaults; that
            // value is null when the configuration had no StandardColumns element.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaXEle, configColumnsListXEle, _viewModel._summaryData, spOptions);

        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaXEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaXEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }
        /// <summary>
        /// Saves the grid layout against the built-in default columns and always returns true.
        /// </summary>
        public bool SaveConfigSettings()
        {
            RalbeFen.Helpers.ConfigHelperForTrans chft = new RalbeFen.Helpers.ConfigHelperForTrans();
            chft.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// Has no body, so a refresh does nothing; a new View is needed to reload.
        /// </summary>
        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Resets the as-at date to today before clearing, so the next View queries current
            // balances.
            this.dpAsAtDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid's items source; classList keeps its rows.
            dynamicReport.dgReport.ItemsSource = null;
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the user-required columns merged with the built-in defaults, not with the
            // configured standard columns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaXEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaXEle, new NewDynamicRoomServiceData());
        }

        public bool AdvPrintReport()
        {
            // Advanced printing receives the configured standard columns but no formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
