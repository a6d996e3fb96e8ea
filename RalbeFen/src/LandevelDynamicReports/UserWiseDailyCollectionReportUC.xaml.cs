/*
 * A WPF control that lists each user's daily collection totals between two chosen dates. The
 * constructor reads the saved report configuration to set the grid columns, a formula element,
 * group-by keys and values, and filter conditions; when nothing is saved it uses the built-in
 * column XML instead. On View, a filter element is sent to a stored procedure. The returned rows
 * are filtered by the conditions, grouped, and run through the formula, then bound to the grid.
 * The IReport members hand printing, export, email, layout saving, pivot and chart work to helper
 * classes. Each of these receives the same summary object, which the options panel is bound to and
 * which supplies the dates.
 */
using PrivoLia.ReportsModel;
using CalneRio;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for UserWiseDailyCollectionReportUC.xaml
    /// </summary>
    public partial class UserWiseDailyCollectionReportUC : UserControl, IReport
    {
        #region DataMembers
        /// <summary>
        /// Menu item passed to every configuration helper call; it is also stored as the report
        /// control's Tag.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData;
        int _menuItemId;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ReportConfigGroupByHelper gbh;
        MSGHelper msh;
        /// <summary>
        /// Bound as the options panel's DataContext, so its yyyyMMdd date strings feed the query
        /// filter. It is also passed to print, export, email, pivot and chart as the header and
        /// summary data.
        /// </summary>
        TokenListingReportData _summaryData;
        /// <summary>
        /// One-element list wrapping _summaryData, for the export and email helpers.
        /// </summary>
        List<TokenListingReportData> _summaryDataSource;
        /// <summary>
        /// Rows currently bound to the grid; ClearReportData empties it.
        /// </summary>
        List<TokenListingReportData> classList;
        /// <summary>
        /// The saved StandardColumns element. It stays null when there is no saved configuration or
        /// no StandardColumns element, and is passed to print and advanced print.
        /// </summary>
        XElement configColumnsListXEle;

        /// <summary>
        /// The group-by and condition lists start empty, so View skips grouping and filtering
        /// unless ApplyingConfiguration fills them.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Stays null unless the saved configuration has a FormulaColumn element with children;
        /// View, print, export, pivot and chart all read it.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Fetched once here; every column set built later merges it with either the saved or the
        /// built-in columns.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor with LandevelMenuItemData
        /// </summary>
        /// <param name="fmData"></param>
        public UserWiseDailyCollectionReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            _summaryData = new TokenListingReportData();
            _summaryDataSource = new List<TokenListingReportData> { _summaryData };
            classList = new List<TokenListingReportData>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            // Must run before ApplyingConfiguration, which merges this list into the grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Set after ApplyingConfiguration; the same object is reassigned in ClearReportData.
            spOptions.DataContext = _summaryData;
            this.Loaded += new RoutedEventHandler(UserWiseDailyCollectionReportUC_Loaded);
            dynamicReport.Tag = _fmData;
        }

        /// <summary>
        /// Sets no fields and does not call InitializeComponent.
        /// </summary>
        public UserWiseDailyCollectionReportUC()
        {
        }
        #endregion
        #region Focus To Control
        private void UserWiseDailyCollectionReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Applied on Loaded so the options panel's controls exist when focus is set.
            ch.ControlFocusApplying(spOptions);
        }

        #endregion Focus To Control

        #region Configuration
        /// <summary>
        /// To Get And Appling The Configuration
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement RCD = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (RCD != null && RCD.HasElements)
            {
                foreach (XElement rEle in RCD.Elements())
                {
                    // Each child is matched by exact element name; names that match nothing are
                    // ignored.
                    if (rEle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement stdCols = RCD.Element("StandardColumns");
                        configColumnsListXEle = stdCols;
                        if (stdCols != null && stdCols.HasElements)
                        {
                            // Saved columns with children are merged with the user's required
                            // columns to build the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdCols.Elements().ToList()));
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in columns,
                            // but configColumnsListXEle still holds the empty element rather than
                            // null.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (rEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement fCols = RCD.Element("FormulaColumn");
                        if (fCols != null && fCols.HasElements)
                        {
                            FormulaEle = fCols;
                        }
                    }
                    else if (rEle.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement gbEle in rEle.Elements())
                        {
                            if (gbEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // An empty keysList is allowed; View only requires a non-empty
                                // valuesList before grouping.
                                keysList = gbh.GetKeysList(gbEle);
                            }
                            else if (gbEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbEle);
                            }
                        }
                    }
                    else if (rEle.Name.ToString().Equals("Conditions"))
                    {
                        // Conditions are applied to the rows before grouping in View.
                        conditionsList = gbh.GetConditionsDataList(rEle);
                    }
                }
            }
            else
            {
                // Without a saved configuration only the built-in columns are added; grouping,
                // conditions and formula stay unset.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// To Get XElement List
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {
            // Built-in layout of four columns: Date, a hidden Month, User Name and Amount. Only
            // Amount has Total, GroupSum and TotalSum set to 1. Calling Elements().Elements() on
            // the result steps from the root to StandardColumns and then to these four Column
            // elements.
            string xmlstr = "<ReportConfigurationData> " +
                              "<StandardColumns> " +
                                "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                "<Column RNo='2' Binding='CheckOutUserName' ColumnName='User Name' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='3' Binding='TotalAmount' ColumnName='Amount' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                            "</StandardColumns> " +
                        "</ReportConfigurationData>";
            // Parsed on every call, so each caller gets its own new tree.
            return XElement.Parse(xmlstr);
        }
        #endregion


        #region Button Click Events
        /// <summary>
        /// To Btn ViewClickEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClickForDevExpress();
        }
        public XElement GetReportFilterXElement()
        {
            // MenuItemId comes from the DailyCollectionUserWise enum value, not from _menuItemId.
            // The dates are the summary object's yyyyMMdd strings, and the current login user id
            // is added.
            XElement Xele = new XElement("ReportData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DailyCollectionUserWise)),
                                            new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                                            new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                                            new XAttribute("UserId", LoginUserSession._userId)
                                            );
            return Xele;
        }
        /// <summary>
        /// To Get ReportValues When Click On View Button For Dev Express
        /// </summary>
        private void GetReportValuesWhenViewClickForDevExpress()
        {
            // Both date strings must be non-empty before the query runs; otherwise a message is
            // chosen from the pickers below.
            if (!String.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                // Cleared first, so an empty result never leaves earlier rows on screen.
                dynamicReport.dgReport.ItemsSource = null;
                var Xele = GetReportFilterXElement();
                var tempData = dch.GetReportDataList(SPName.Select_Transaction_WTR_Detail.ToString(), Xele, TransType.ReportFilterData.ToString(), new TokenListingReportData())
                                .Cast<TokenListingReportData>().ToList();

                if (tempData != null && tempData.Count > 0)
                {
                    // Filtering by conditions happens before grouping, so groups only contain rows
                    // that passed.
                    if (conditionsList.Count > 0)
                    {
                        tempData = gbh.GetConditionsDataList(tempData, conditionsList).Cast<TokenListingReportData>().ToList();
                    }

                    // Grouping needs at least one value column; keysList may be empty.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        tempData = gbh.GroupingTheGivenListByUsingKeysAndValues(tempData, keysList, valuesList, new TokenListingReportData()).Cast<TokenListingReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // The projected list is thrown away. ToList only forces the lambda to run
                        // once per row, so whatever GetFormulaXeleData does to each row object is
                        // what remains.
                        tempData.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    // Rows reach the grid after filtering, grouping and the formula step, in that
                    // order.
                    classList = tempData;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Filtering or grouping can reduce a non-empty query result to zero rows; the
                    // grid is then unbound.
                    if (classList.Count == 0)
                    {
                        dynamicReport.dgReport.ItemsSource = null;
                    }
                }
                else
                {
                    // No rows came back from the query, so the grid and classList are cleared.
                    ClearReportData();
                }
            }
            else
            {
                // The message depends on the pickers, not the strings. Neither picker set asks for
                // both dates, only From set asks for To Date, and anything else asks for From
                // Date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }


        #endregion Button Click Events

        #region IReport members
        /// <summary>
        /// To Get Report Id
        /// </summary>
        public int ReportID { get; set; }

        /// <summary>
        /// Get ReportOptions
        /// </summary>
        /// <returns>Return The Report Options</returns>
        public int ReportOptions()
        {
            // Always returns 1.
            return 1;
        }

        /// <summary>
        /// To View Report
        /// </summary>
        /// <returns></returns>
        public bool ViewReport()
        {
            // Always returns true; the query runs from the View button, not here.
            return true;
        }

        /// <summary>
        /// To Print
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper ph = new NewPrintDesignHelper(_menuItemId, PrintMode.ListingPrint.ToString());
            // The print designer is opened with three new empty TokenListingReportData objects as
            // sample data.
            ph.PrintDesignProcess(new TokenListingReportData(), new TokenListingReportData(), new TokenListingReportData(), PrintMode.ListingPrint.ToString());
        }

        /// <summary>
        /// Print
        /// </summary>
        /// <returns>True when Printed Successfully else False</returns>
        public bool PrintReport()
        {
            // Both the built-in column XML and the saved StandardColumns element (which may be
            // null) are passed, along with the formula and the options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _summaryData, spOptions);
        }

        /// <summary>
        /// To Export
        /// </summary>
        /// <returns>Exported File Path</returns>
        public string ExportReport()
        {
            // Exports the grid with _summaryDataSource as the summary rows; the file path comes
            // back from the helper.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }
        /// <summary>
        /// Email Report
        /// </summary>
        /// <returns></returns>
        public bool EmailReport(XElement xele)
        {
            // Builds the exported file the same way as ExportReport and hands it to the email
            // helper.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _summaryDataSource, GetColumnXElementList()
                , FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        /// <summary>
        /// Save Configration Settings
        /// </summary>
        /// <returns>True When Sucessfully Saved Else False</returns>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // The layout is saved against the built-in column XML; the method returns true
            // whatever the helper does.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }
        /// <summary>
        /// Clear Report
        /// </summary>
        public void ClearReport()
        {
            // Both pickers reset to the current date and time before the grid data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Clear Report Data
        /// </summary>
        private void ClearReportData()
        {
            spOptions.DataContext = _summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // classList is the list last bound to the grid, so it is cleared only after
            // ItemsSource is set to null.
            classList.Clear();
        }
        /// <summary>
        /// for AdvPrint Report
        /// </summary>
        /// <returns></returns>
        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this does not pass FormulaEle or the control itself.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _summaryData, spOptions);
        }
        #endregion end of IReport Members

        #region Pivot and Chart Functionalities
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot always uses built-in columns merged with user-required columns, even when
            // a saved StandardColumns exists.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same column set as the pivot, plus an empty TokenListingReportData as the
            // row template.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle, new TokenListingReportData());
        }
        #endregion Pivot and Chart Functionalities
    }
}
