/*
 * Builds and shows a take-away sales summary report in a grid for a chosen date range. At
 * construction it reads the stored report configuration XML, which sets the grid columns, color
 * columns, a formula element, group-by keys and values, and row conditions; when there is no
 * configuration it uses the built-in column XML instead. Clicking View fetches rows from the
 * database, fills in total discount, then filters, groups and applies formulas before binding the
 * result. The IReport members pass the grid, the column XML, the formula element and the summary
 * data to helper classes for printing, export, email, pivot and chart. The settings read at
 * construction and the rows in classList are the state these steps share.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using PrivoLia;
using TalleTor.Rules;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;

using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using System.Data.SqlClient;
using ValdaVio;
using ValdaVio.Helper;
using System.Xml.XPath;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using FenlaTra;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for TakeAwaySummaryReportUC.xaml
    /// </summary>
    public partial class TakeAwaySummaryReportUC:UserControl,IReport
    {
        /// <summary>
        /// Menu item this report was opened from; it supplies the menu item id and name and is
        /// passed to the configuration helpers.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the summary and filter data that the options panel binds to, and turns database
        /// XML into report rows; ClearReportData replaces it with a new instance.
        /// </summary>
        DynamicRestaurantReportViewModel _viewModel;
        /// <summary>
        /// Not read or written anywhere in this class after the constructor creates it.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows last bound to the grid; PrintMechanism uses its count to decide whether there is
        /// anything to print.
        /// </summary>
        List<DynamicRestaurantReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// FormulaEle stays null unless the configuration has a non-empty FormulaColumn element,
        /// and every formula step checks for that null; colorsColumnXEle collects the configured
        /// columns that carry a ColumnColor child.
        /// </summary>
        XElement FormulaEle, colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Group-by key and value names from the configuration; grouping runs only when valuesList
        /// has at least one entry.
        /// </summary>
        List<string> keysList,valuesList;
        /// <summary>
        /// Row filters from the Conditions configuration element; an empty list means no filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configured StandardColumns element, or null when the configuration has none; print
        /// uses it next to the built-in column XML.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Columns the user has chosen, loaded before ApplyingConfiguration because every
        /// column-building call there merges them with the standard columns.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// The order of steps matters: the helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration runs, because it uses them to add grid columns and fill the
        /// group-by and condition lists.
        /// </summary>
        public TakeAwaySummaryReportUC(LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            _fmData = fmData;
            _menuItemId = this._fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new DynamicRestaurantReportViewModel();
            classList = new List<DynamicRestaurantReportData>();
            this.spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            this.ApplyingConfiguration();
            this.spOptions.DataContext = _viewModel._summaryData;
            // Runs after ApplyingConfiguration, which replaces colorsColumnXEle with a new Columns
            // element, so Tag gets the color columns that configuration found and not the empty
            // element from the field initializer.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Creates the control without loading its XAML or setting any field, so members that use
        /// the grid, helpers or view model need the other constructor.
        /// </summary>
        public TakeAwaySummaryReportUC()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show a 1-based position, so the row at index 0 is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void ApplyingConfiguration()
        {
            //GetConfigurationValues
            XElement configData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts a fresh color-column container each time configuration is applied, so color
            // columns found in the StandardColumns loop below are added to an empty element.
            colorsColumnXEle = new XElement("Columns");
            if (configData != null && configData.HasElements)
            {
                // Walks each top-level configuration child once and acts on four names:
                // StandardColumns, FormulaColumn, GroupByData and Conditions; other names are
                // skipped.
                foreach (XElement item in configData.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnsEle = configData.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsEle;

                        // When the configured StandardColumns has children, those columns plus the
                        // user's chosen columns form the grid; otherwise the branch at the else
                        // uses the built-in column list.
                        if (standardColumnsEle != null && standardColumnsEle.HasElements)
                        {
                            //AddingColumns
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsEle.Elements().ToList()));

                            foreach (XElement ele in standardColumnsEle.Elements())
                            {
                                // Only column elements that have a ColumnColor child are kept for
                                // cell styling, and btnView_Click later passes them to
                                // AssignCellStyle.
                                if (ele.Element("ColumnColor") != null && ele.HasElements)
                                {
                                    colorsColumnXEle.Add(ele);
                                }
                            }
                        }
                        else
                        {
                            // Elements().Elements() goes from the ReportConfigurationData root
                            // through StandardColumns to its Column elements, so the built-in list
                            // yields one element per column.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaXEle = configData.Element("FormulaColumn");
                        // An empty FormulaColumn element leaves FormulaEle null, so the formula
                        // step in GetReportValuesWhenViewClick is skipped.
                        if (FormulaXEle != null && FormulaXEle.HasElements)
                        {
                            FormulaEle = FormulaXEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read independently; if only one is
                        // present, the other list keeps the empty list the constructor created.
                        foreach (XElement groupElementsData in item.Elements())
                        {
                            if (groupElementsData.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupElementsData);
                            }
                            else if (groupElementsData.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupElementsData);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                // With no configuration at all, the grid still gets the built-in columns merged
                // with the user's chosen columns, and no formula, grouping or conditions are set.
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default column definitions as XML and parses them again on each call, so
        /// every caller gets its own tree. Bindings name the row properties, IsHidden='1' starts a
        /// column hidden, the Total, GroupSum and TotalSum flags mark the amount columns to sum,
        /// and TypeId carries the numeric value of a MstTypeId member for lookup columns such as
        /// Branch, Captain, Waiter, Party and Sales A/C.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string strXele = " <ReportConfigurationData> <StandardColumns>" +
            "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />" +
            "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='3' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" +
            Convert.ToInt32(MstTypeId.Cost_Center).ToString() + "'/>" +
            "<Column RNo='5' Binding='Captain' ColumnName='Captain' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +
            Convert.ToInt32(MstTypeId.Captain).ToString() + "'/>" +
            "<Column RNo='6' Binding='Waiter' ColumnName='Waiter' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +
            Convert.ToInt32(MstTypeId.Waiter).ToString() + "'/>" +
            "<Column RNo='7' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='8' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='9' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' " +
            "TypeId ='" + Convert.ToInt32(MstTypeId.Customer).ToString() + "' />" +
            "<Column RNo='10' Binding='SalesAccount' ColumnName='Sales A/C' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' " +
            "TypeId ='" + Convert.ToInt32(MstTypeId.Account).ToString() + "' />" +
            "<Column RNo='11' Binding='VATAccount' ColumnName='VAT A/C' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  />" +
            "<Column RNo='12' Binding='STAccount' ColumnName='ST Account' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='13' Binding='SHEdCessAccount' ColumnName='SH Ed Cess A/C' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='14' Binding='EdCessAccount' ColumnName='Ed Cess A/C' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='15' Binding='RoundoffAccount' ColumnName='Roundoff A/C' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='16' Binding='CashAccount' ColumnName='Cash A/C' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='17' Binding='CardAccount' ColumnName='Card A/C' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='18' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='20' Binding='NLCAmount' ColumnName='NLC Amount' Caption='' DataType='Amount' Width='100' IsHidden='1' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
            "<Column RNo='21' Binding='DiscAmt' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='22' Binding='AddlDisc' ColumnName='Addl Disc' Caption='' DataType='Amount' Width='150' IsHidden='1' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='23' Binding='TotalDisc' ColumnName='Total Disc' Caption='' DataType='Amount' Width='150' IsHidden='1' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='24' Binding='GrossMDisc' ColumnName='Gross-Disc' Caption='' DataType='Amount' Width='130' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='25' Binding='VATAmt' ColumnName='VAT' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='26' Binding='STAmount' ColumnName='ST Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='27' Binding='EdCess' ColumnName='Ed Cess' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='28' Binding='SHEdCess' ColumnName='SH Ed Cess' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='29' Binding='NetAmount' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
            "<Column RNo='30' Binding='ServiceCharges' ColumnName='Service Charges' Caption='' DataType='Amount' Width='130' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='31' Binding='RoundoffAmt' ColumnName='Round off Amt' Caption='' DataType='Amount' Width='130' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='32' Binding='BillValue' ColumnName='Bill Value' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
            "<Column RNo='33' Binding='Cash' ColumnName='Cash' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='34' Binding='Card' ColumnName='Card' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='35' Binding='Refund' ColumnName='Refund' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +




            "<Column RNo='36' Binding='CreditBillAmount' ColumnName='CreditBill Amount' Caption='' DataType='Amount' Width='150' IsHidden='1' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
            "<Column RNo='37' Binding='NetCash' ColumnName='Net Cash' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
            "Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

            "<Column RNo='38' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0'  " +
            "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

            
            "</StandardColumns> </ReportConfigurationData> ";

            // The string is one well-formed document whose root is ReportConfigurationData and
            // whose single child is StandardColumns, matching the shape that the
            // Elements().Elements() calls in this class expect.
            return XElement.Parse(strXele);
        }




        //Methods
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colors are applied to the grid before the data is fetched, using the color
            // columns collected during configuration.
            ch.AssignCellStyle(this.dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        private void GetReportValuesWhenViewClick()
        {
            // Both dates must be present as yyyyMMdd strings in the summary data before the
            // database is queried; otherwise a warning names the missing date.
            if (!string.IsNullOrEmpty(this._viewModel._summaryData.FromDateAsyyyyMMdd) &&
                !string.IsNullOrEmpty(this._viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                string callFrom = string.Empty;
                // The view model builds the filter XML from the report's menu item id, the two
                // picked dates and the two procedure names, and returns the name to call through
                // callFrom; that name is passed on to GetResultFromDataBase.
                XElement xele = _viewModel.GetReportFilterXElementWithTime(Convert.ToInt32(MenuItemId.Take_Away_Summary_Report), dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr, SPName.USP_Transaction_Summary_Restaurant.ToString(),
                    SPName.USP_GetCaptStr.ToString(), out callFrom);

                string strOut = dch.GetResultFromDataBase(callFrom, xele, TransType.Frm_Take_Away_Reports.ToString());
                // An empty or null database result clears the report, so a previous result is not
                // left on screen.
                if (!string.IsNullOrEmpty(strOut))
                {
                    XElement xeleRoot = XElement.Parse(strOut);                    
                    List<DynamicRestaurantReportData> drList = _viewModel.GetReportDataList(xeleRoot, FormulaEle);
                    if (drList != null && drList.Count > 0)
                    {
                        //To set values in Total Discount Column
                        drList.Select(x => x.TotalDisc = x.DiscAmt + x.AddlDisc).ToList();
                        //Conditions
                        if (conditionsList.Count > 0)
                        {
                            // Conditions filter the detail rows before grouping, so grouped totals
                            // include only rows that pass the conditions.
                            drList = gbh.GetConditionsDataList(drList, conditionsList).Cast<DynamicRestaurantReportData>().ToList();
                        }
                        
                        //Group By,Sum By
                        if (keysList != null && valuesList != null)
                        {
                            // Grouping needs at least one value column; keysList may be empty. The
                            // helper returns XML whose Data elements become the new rows,
                            // replacing the detail rows.
                            if (valuesList.Count > 0)
                            {
                                xeleRoot = gbh.GetSummaryDataList(drList, keysList, valuesList);
                                List<XElement> summaryXelelist = xeleRoot.Elements("Data").ToList();
                                // If the grouped XML has no Data elements, drList stays the
                                // filtered detail list rather than becoming empty.
                                if (summaryXelelist != null && summaryXelelist.Count > 0)
                                {
                                    drList = new List<DynamicRestaurantReportData>();
                                    foreach (XElement summaryXele in summaryXelelist)
                                    {
                                        DynamicRestaurantReportData newRepData = _viewModel.GetReportData(summaryXele);
                                        drList.Add(newRepData);
                                    }
                                }
                            }
                        }
                        //Formulas
                        if (FormulaEle != null)
                        {
                            // Runs after grouping, so formula columns are worked out on the
                            // grouped rows when grouping ran; ToList again forces the lazy Select
                            // to visit every row.
                            drList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                        }
                        // Stored so print can check whether any rows exist; this is the list that
                        // is bound to the grid.
                        classList = drList;
                        //To Remove ItemsSource from Grid
                        this.dynamicReport.dgReport.ItemsSource = null;
                        //To Bind ItemsSource with Grid
                        this.dynamicReport.dgReport.ItemsSource = classList;
                        // Conditions can filter out every row, leaving an empty list; in that case
                        // the grid source is cleared.
                        if (classList.Count == 0)
                        {
                            this.ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                    {
                        // No rows parsed from the database result also resets the view model and
                        // clears the grid.
                        this.ClearReportData();
                    }
                }
                else
                {
                    //To Clear Report Data
                    this.ClearReportData();
                }
            }
            else
            {
                // Reached when a date string is missing; if From Date has a value, To Date is
                // reported as the missing one.
                if (!this.dpFromDate.SelectedDate.HasValue && !this.dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (this.dpFromDate.SelectedDate.HasValue == true)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                }
            }
        }
        #region IReport

        public int ReportID { get; set; }

        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }


        /// <summary>
        /// Opens the print designer for this menu item in report print mode, passing three new,
        /// empty report rows.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper npd = new NewPrintDesignHelper(_menuItemId, PrintMode.ReportPrint.ToString());

            npd.PrintDesignProcess(new DynamicRestaurantReportData(), new DynamicRestaurantReportData(), new DynamicRestaurantReportData(), PrintMode.ReportPrint.ToString());

        }

        /// <summary>
        /// Returns false when there are no rows to print; otherwise returns the helper's print
        /// result.
        /// </summary>
        public bool PrintReport()
        {
            return PrintMechanism();
        }
        private bool PrintMechanism()
        {
            bool flag = false;
            NewPrintHelper ph = new NewPrintHelper(_menuItemId);
            // Printing needs at least one bound row; otherwise the user is warned and false is
            // returned.
            if (classList != null && classList.Count > 0)
            {
                List<ReportColumnsData> vibleColumnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());

                // The helper gets both the configured columns and the built-in columns, the
                // formula element, the summary data and the options panel, which covers both
                // configured and unconfigured reports.
                flag = ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please Select Body.");
            }
            return flag;
        }
        public string ExportReport()
        {
            // Exports the grid as shown, with the summary data and options panel for the header
            // and summary, the built-in columns and formula element, and the menu item name; the
            // helper's string result is returned as is.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, this.spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Sends the exported report by email through the helper, using the same inputs as
            // ExportReport plus the menu item id; the helper's result is returned.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, this.dynamicReport.dgReport, _viewModel._summaryDataSource , GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, this.spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current column layout against this menu item, using the built-in
            // column XML; the method then returns true whatever the helper did.
            new Helpers.ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
            
        }

        public void ClearReport()
        {
            // Both date pickers are reset to the current date and time before the rows and summary
            // data are cleared.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            this.ClearReportData();
        }
        private void ClearReportData()
        {
            // A new view model gives fresh summary data; the options panel is pointed at it so the
            // panel shows the new object's values.
            this._viewModel = new DynamicRestaurantReportViewModel();
            this.spOptions.DataContext = this._viewModel._summaryData;
            //To Remove ItemsSource from Grid
            this.dynamicReport.dgReport.ItemsSource = null;
            // The grid source is already null, so clearing the list only empties the stored rows
            // that print checks.
            classList.Clear();
        }
        /// <summary>
        /// Only unbinds the grid; classList keeps its reference to the empty list that was just
        /// bound.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Opens the pivot view with the built-in columns merged with the user's chosen
            // columns, the current grid, the summary data and the formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                this.dynamicReport.dgReport,_viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Opens the chart view with the same column set as the pivot, plus an empty report row
            // passed as the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicRestaurantReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print passes both the built-in and configured column XML along with the
            // summary data and options panel, and returns the helper's result.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, this.dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, this.spOptions);
        }
    }
}
