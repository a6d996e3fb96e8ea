/*
 * Builds a report of one user's collections over a date range, with one amount column for each of
 * up to five bank accounts. The constructor loads the user and cash-account choices and sets up
 * grid columns from the saved layout, or from a built-in default layout. It also reads any filter
 * conditions, grouping keys and values, and formula settings. On View, the selected dates, user
 * and accounts become an XML request sent to one of two stored procedures. The XML reply is parsed
 * into rows, then filtered, grouped and run through the formulas before it is bound to the grid.
 * The print, export, email, pivot and chart members pass the grid and layout to the shared
 * configuration helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Xml.Linq;
using TalleTor.Rules;
using PrivoLia;
using TalleTor.DataModel;
using GarlaRex;
using GarlaRex.Helpers;
using DevExpress.Xpf.Grid;
using RalbeFen.Helpers;
using ValdaVio;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for UserWiseCollectionsDetailedReportUC.xaml
    /// </summary>
    public partial class UserWiseCollectionsDetailedReportUC : UserControl, IReport
    {
        #region Private Declarations

        /// <summary>
        /// Menu entry that opened this report; supplies the menu id, the menu name and the key used
        /// to load the saved configuration.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the date range, the selected user and the time-system values. ClearReportData
        /// replaces it, so spOptions is rebound each time it changes.
        /// </summary>
        DynamicRestaurantReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; replaced on every successful View and emptied by
        /// ClearReportData.
        /// </summary>
        List<DynamicRestaurantReportData> classList;
        /// <summary>
        /// Account choices bound to the checkbox combo. Index 0 is always the "All" entry added by
        /// GetComboCheckBoxAccountList, and the request builder relies on that position.
        /// </summary>
        List<ReportSelectionCommonMstData> ComboCheckBoxAccountList;
        /// <summary>
        /// Checked accounts, captured on each View before the request XML is built from them.
        /// </summary>
        List<ReportSelectionCommonMstData> selAccountList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// FormulaColumn element from the saved configuration, or null when none is saved; when
        /// set, its formulas are applied to every row after grouping.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys and values from the GroupByData configuration. Grouping runs only when
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the saved configuration, applied to the parsed rows before
        /// grouping.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element, kept for printing; stays null when the configuration has
        /// no such element.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        MSGHelper msh;
        /// <summary>
        /// Columns the current user must see. They are merged with the configured or default
        /// columns every time columns are built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;

        #endregion Private Declarations

        /// <summary>
        /// Configured columns that carry a ColumnColor child. They are used to style grid cells on
        /// View, and the constructor exposes them through Tag.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public UserWiseCollectionsDetailedReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            // The menu item must be assigned before anything below, because both the configuration
            // lookup and the required-column lookup take it.
            _fmData = fmData;

            _menuItemId = _fmData.MenuItemId;

            dch = new DataConnHelper();

            _viewModel = new DynamicRestaurantReportViewModel();
            classList = new List<DynamicRestaurantReportData>();
            // Binds the date and user options panel to the view model's summary data, so picker
            // and combo selections are written into _summaryData.
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            _viewModel.UserList = _viewModel.GetUserList();
            comboUser.ItemsSource = _viewModel.UserList;

            // The account list is loaded before the configuration is applied; it is independent of
            // the column layout.
            ComboCheckBoxAccountList = GetComboCheckBoxAccountList();
            comboAccount.ItemsSource = ComboCheckBoxAccountList;

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            // Must run before ApplyingConfiguration, which merges this list into every column set
            // it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Adds the grid columns and fills colorsColumnXEle, FormulaEle, keysList, valuesList
            // and conditionsList. These must exist before View is clicked.
            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;
            // Set after ApplyingConfiguration because that method swaps colorsColumnXEle for a new
            // element; setting Tag earlier would expose the discarded empty one.
            Tag = colorsColumnXEle;

            _viewModel.GetGeneralSettingsHotelDayEndData();
        }

        /// <summary>
        /// Builds the account choices: an "All" entry with Id 0 comes first, then one entry per
        /// cash-account master the list helper returns, copying each master's type and group ids.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxAccountList()
        {
            List<ReportSelectionCommonMstData> accList = new List<ReportSelectionCommonMstData>();
            accList.Add(new ReportSelectionCommonMstData(0, "All"));
            List<CommonMstData> cmList = new ListHelper().GetTop50MastersFromDataBase(new MstTypeGroup().CashAccountsGroup, MasterType.ACCOUNTS);
            foreach (CommonMstData item in cmList)
            {
                ReportSelectionCommonMstData rsmData = new ReportSelectionCommonMstData(item.Id, item.Name);
                rsmData.TypeId = item.TypeId;
                rsmData.GroupId = item.GroupId;
                accList.Add(rsmData);
            }
            return accList;
        }

        #endregion

        #region Timing in Load Method

        /// <summary>
        /// Leaves every field unset and skips InitializeComponent, so the members that use the
        /// helpers, the view model or the grid depend on the other constructor.
        /// </summary>
        public UserWiseCollectionsDetailedReportUC()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers rows from 1 in the row header; the row at index 0 shows "1", the next "2".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion

        #region Applying Configuration

        /// <summary>
        /// Applying Configuration
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Reads the saved layout for this menu item. A null or childless result falls through
            // to the built-in default columns in the final else branch.
            XElement configDataXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configDataXEle != null && configDataXEle.HasElements)
            {
                foreach (XElement xele in configDataXEle.Elements())
                {
                    // Each top-level configuration child is handled by its element name; children
                    // with any other name are ignored.
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement columnListXele = configDataXEle.Element("StandardColumns");
                        configColumnsListXEle = columnListXele;
                        if (columnListXele != null && columnListXele.HasElements)
                        {
                            // Adds the saved columns merged with the user's required columns. The
                            // loop below then collects every column that has a ColumnColor child
                            // for cell styling.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnListXele.Elements().ToList()));
                                foreach (XElement item in columnListXele.Elements())
                                {
                                    if (item.Element("ColumnColor") != null && item.HasElements)           // Advanced Printing Coding  
                                    {
                                        colorsColumnXEle.Add(item); 
                                    }
                                }
                        }
                        else
                        {
                            // A StandardColumns element with no Column children falls back to the
                            // default layout, just as a missing configuration does.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXEle = configDataXEle.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            FormulaEle = formulaXEle;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read separately. If only one is
                        // present, the other list keeps its earlier value.
                        foreach (XElement gele in xele.Elements())
                        {
                            if (gele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gele);
                            }
                            else if (gele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gele);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses the built-in default layout on every call. Elements().Elements() on the result
        /// yields its twelve Column elements, where Credit Amount is hidden and the amount columns
        /// carry total and group-sum flags.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string DynamicRestaurantReportColumnXele = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' /><Column RNo='1' Binding='TransactionName' ColumnName='Transaction Name' Caption='' DataType='Text' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='2' Binding='BillAmount' ColumnName='Bill Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='3' Binding='Cash' ColumnName='Cash' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='BankAccount1' ColumnName='BankAccount1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='5' Binding='BankAccount2' ColumnName='BankAccount2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='6' Binding='BankAccount3' ColumnName='BankAccount3' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='7' Binding='BankAccount4' ColumnName='BankAccount4' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='BankAccount5' ColumnName='BankAccount5' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='9' Binding='CreditAmount' ColumnName='Credit Amount' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='10' Binding='Receipts' ColumnName='Receipts' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='11' Binding='Payments' ColumnName='Payments' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(DynamicRestaurantReportColumnXele);
        }

        #endregion

        #region View Click

        /// <summary>
        /// View Click
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied to the grid before new rows are loaded, using the colour
            // columns collected during configuration.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Checks, in order, the date range, at least one checked account and a chosen user, and
        /// shows a message for the first one missing. It then builds the request, chooses the
        /// stored procedure, parses the reply and post-processes the rows.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Validation uses the formatted date strings on the summary data, not the pickers, so
            // a picker value that has not reached the view model counts as missing.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                string spNames = string.Empty;
                // Captured here because the request builder reads selAccountList when "All" is not
                // checked, so this line must run before the request XML is built.
                selAccountList = ComboCheckBoxAccountList.Where(x => x.Selected).ToList();
                if (selAccountList != null && selAccountList.Count > 0)
                {
                    // A user Id of 0 or less means no user was chosen.
                    if (_viewModel._summaryData.User.Id > 0)
                    {
                        XElement bodyDataXEle = GetXElementForUserWiseKOTBillsWithTime(
                           dpFromDate.SeleDateAsStr,
                           dpToDate.SeleDateAsStr,
                            _viewModel._summaryData.User.Id,
                            SPName.DynamicRestaurantReport.ToString(),
                            SPName.DynamicRestaurantReportForTimeSystem.ToString(),
                            out spNames
                            );

                        // spNames comes out of the request builder and holds either the
                        // time-system or the plain procedure name, depending on the login option.
                        string result = dch.GetResultFromDataBase(spNames, bodyDataXEle, TransType.DynamicReport.ToString());

                        if (!string.IsNullOrEmpty(result))
                        {
                            List<DynamicRestaurantReportData> list = FillingDataToBody(result);
                            if (list != null && list.Count > 0)
                            {
                                // Filtering by the saved conditions happens before grouping, so
                                // grouped totals include only the rows that passed the conditions.
                                if (conditionsList.Count > 0)
                                {
                                    list = gbh.GetConditionsDataList(list, conditionsList).Cast<DynamicRestaurantReportData>().ToList();
                                }

                                if (keysList != null && valuesList != null && valuesList.Count > 0)
                                {
                                    // The helper returns a new list that is cast back to report
                                    // rows; a blank DynamicRestaurantReportData is passed as the
                                    // template for the grouped rows.
                                    list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new DynamicRestaurantReportData()).Cast<DynamicRestaurantReportData>().ToList();
                                }

                                if (FormulaEle != null)
                                {
                                    // Select is used only for its side effect: each row is changed
                                    // in place by the formula helper, and ToList forces the lambda
                                    // to run. The returned list is discarded.
                                    list.Select(x =>
                                    {
                                        ch.GetFormulaXeleData(x, FormulaEle);
                                        return x;
                                    }).ToList();
                                }

                                classList = list;
                                // The grid's source is cleared before the new list is bound, so
                                // the old rows are dropped.
                                dynamicReport.dgReport.ItemsSource = null;
                                dynamicReport.dgReport.ItemsSource = classList;

                                // Conditions or grouping can leave no rows even when the reply had
                                // rows; in that case the grid is left empty.
                                if (classList.Count == 0)
                                {
                                    ClearandAddNewRowForReportDataGrid();
                                }
                            }
                            else
                            {
                                // An empty reply or no parsed rows resets the whole view,
                                // including the user and account selections, through
                                // ClearReportData.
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
                        msh.MessageBox(MessageType.Information, "Please Select User");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Account");
                }
            }
            else
            {
                // Shows a message naming the missing picker: both, only To Date when From Date is
                // set, or otherwise only From Date.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Turns the XML reply into rows, one per child element of the root. Missing attributes
        /// keep their default values, and present amount attributes are parsed with
        /// Convert.ToDecimal, which throws on non-numeric text.
        /// </summary>
        private List<DynamicRestaurantReportData> FillingDataToBody(string result)
        {
            List<DynamicRestaurantReportData> classList = new List<DynamicRestaurantReportData>();
            XElement mainEle = XElement.Parse(result);
            if (mainEle != null && mainEle.HasElements)
            {
                int tcount = 0;
                foreach (XElement xele in mainEle.Elements())
                {
                    tcount++;
                    DynamicRestaurantReportData data = new DynamicRestaurantReportData();
                    if (xele.Attribute("Date") != null) data.Date = xele.Attribute("Date").Value;
                    if (xele.Attribute("TransactionName") != null) data.TransactionName = xele.Attribute("TransactionName").Value;
                    if (xele.Attribute("BillAmount") != null) data.BillAmount = Convert.ToDecimal(xele.Attribute("BillAmount").Value);
                    if (xele.Attribute("Cash") != null) data.Cash = Convert.ToDecimal(xele.Attribute("Cash").Value);
                    if (xele.Attribute("CreditAmount") != null) data.CreditAmount = Convert.ToDecimal(xele.Attribute("CreditAmount").Value);
                    if (xele.Attribute("Receipts") != null) data.Receipts = Convert.ToDecimal(xele.Attribute("Receipts").Value);
                    if (xele.Attribute("Payments") != null) data.Payments = Convert.ToDecimal(xele.Attribute("Payments").Value);

                    if (xele != null && xele.HasElements)
                    {
                        foreach (XElement dataXEle in xele.Elements())
                        {
                            // Only the first row's Names element renames the bank-account column
                            // headers; Names elements in later rows are ignored.
                            if (tcount == 1)
                            {
                                if (dataXEle.Name.ToString().Equals("Names"))
                                {
                                    AssignNamesToBankAccounts(dataXEle);
                                }
                            }
                            // Each row's Accounts element holds that row's per-bank amounts, which
                            // are copied into BankAccount1 through BankAccount5.
                            if (dataXEle.Name.ToString().Equals("Accounts"))
                            {
                                FillingBankAccountsData(dataXEle, data);
                            }
                        }
                    }
                    classList.Add(data);
                }
            }
            return classList;
        }

        /// <summary>
        /// Copies Card values in document order into the five bank-account fields, counting only
        /// children that have a Card attribute. For example, children with Card values 10 and 20
        /// set BankAccount1 = 10 and BankAccount2 = 20 and leave the other three untouched. Once a
        /// sixth Card child is reached, the loop stops.
        /// </summary>
        private void FillingBankAccountsData(XElement dataXEle, DynamicRestaurantReportData data)
        {
            int x = 0;
            foreach (XElement xele in dataXEle.Elements())
            {
                if (xele.Attribute("Card") != null)
                {
                    x++;
                    if (x <= 5)
                    {
                        switch (x)
                        {
                            case 1:
                                data.BankAccount1 = Convert.ToDecimal(xele.Attribute("Card").Value);
                                break;

                            case 2:
                                data.BankAccount2 = Convert.ToDecimal(xele.Attribute("Card").Value);
                                break;

                            case 3:
                                data.BankAccount3 = Convert.ToDecimal(xele.Attribute("Card").Value);
                                break;

                            case 4:
                                data.BankAccount4 = Convert.ToDecimal(xele.Attribute("Card").Value);
                                break;

                            case 5:
                                data.BankAccount5 = Convert.ToDecimal(xele.Attribute("Card").Value);
                                break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sets grid headers from BankAccountName attributes in order: the first named child
        /// renames the BankAccount1 column, the second renames BankAccount2, and so on. A counter
        /// with no matching grid column changes nothing.
        /// </summary>
        private void AssignNamesToBankAccounts(XElement dataXEle)
        {
            int x = 0;
            foreach (XElement xele in dataXEle.Elements())
            {
                if (xele.Attribute("BankAccountName") != null)
                {
                    if (x <= 5)
                    {
                        x++;
                        // Columns are matched by FieldName, so this works only when the
                        // bank-account columns are bound to BankAccount1 through BankAccount5, as
                        // they are in the default layout.
                        List<GridColumn> columnList = dynamicReport.dgReport.Columns.Where(y => y.FieldName.Equals("BankAccount" + x.ToString())).ToList();
                        if (columnList != null && columnList.Count > 0)
                        {
                            columnList[0].Header = xele.Attribute("BankAccountName").Value;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        #endregion

        #region XElement For KOT Bills

        /// <summary>
        /// Builds the request: an Options element with three menu-item ids, the date range and the
        /// user id, followed by one OptionsData element per account to include.
        /// </summary>
        public XElement GetXElementForUserWiseKOTBills(string fromDate, string toDate, long UserId)
        {
            XElement bodyDataXEle = new XElement("ReportData",
                                                new XElement("Options",
                                                new XAttribute("KOTBillCollMenu", Convert.ToInt32(MenuItemId.USER_WISE_KOT_BILL_COLLECTIONS_REPORT)),
                                                new XAttribute("TakeAwayMenu", Convert.ToInt32(MenuItemId.USER_WISE_COLLECTIONS_INCLUDING_TAKEAWAY_DETAILED_REPORT)),
                                                new XAttribute("HomeDeliveryMenu", Convert.ToInt32(MenuItemId.USER_WISE_COLLECTIONS_HOMEDELIVERY_DETAILED_REPORT)),
                                                new XAttribute("FromDate", fromDate),
                                                new XAttribute("ToDate", toDate),
                                                new XAttribute("UserId", UserId)
                                                ));

            // When the "All" entry at index 0 is checked, every loaded account with an Id above 0
            // is sent, whether or not it is checked. Otherwise only the accounts captured in
            // selAccountList are sent.
            if (ComboCheckBoxAccountList[0].Selected)
            {
                foreach (ReportSelectionCommonMstData item in ComboCheckBoxAccountList)
                {
                    if (item.Id > 0)
                    {
                        XElement OptionsDataXEle = new XElement("OptionsData",
                                                               new XAttribute("AccountId", item.Id)
                                                               );
                        bodyDataXEle.Add(OptionsDataXEle);
                    }
                }
            }
            else
            {
                foreach (ReportSelectionCommonMstData item in selAccountList)
                {
                    XElement OptionsDataXEle = new XElement("OptionsData",
                                                           new XAttribute("AccountId", item.Id)
                                                           );
                    bodyDataXEle.Add(OptionsDataXEle);
                }
            }
            return bodyDataXEle;
        }

        /// <summary>
        /// Get XElement ForUserWiseKOTBills
        /// </summary>
        public XElement GetXElementForUserWiseKOTBillsWithTime(string fromDate, string toDate, long UserId, string spName, string spNameForTimeSystem, out string spnames)
        {
            XElement bodyDataXEle = null;
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                // If ExtraDays is 1, the chosen to date becomes the next day in yyyy-MM-dd form,
                // followed by a space and ToTime; the from date gets FromTime appended the same
                // way.
                DateTime dt = Convert.ToDateTime(toDate).AddDays(_viewModel.ExtraDays);
                string toDateStr = dt.ToString("yyyy-MM-dd");
                bodyDataXEle = GetXElementForUserWiseKOTBills(fromDate + " " + _viewModel.FromTime, toDateStr + " " + _viewModel.ToTime, UserId);
                spnames = spNameForTimeSystem;
            }
            else
            {
                bodyDataXEle = GetXElementForUserWiseKOTBills(fromDate, toDate, UserId);
                spnames = spName;
            }
            return bodyDataXEle;
        }

        #endregion

        #region Report Interfacing Methods

        public int ReportID
        {
            get;
            set;
        }

        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the thermal print designer for this menu item, using three blank report-data
        /// objects as sample data.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Thermal.ToString());
            pdh.PrintDesignProcess(new DynamicRestaurantReportData(), new DynamicRestaurantReportData(), new DynamicRestaurantReportData(), PrintMode.Thermal.ToString());
        }

        public bool PrintReport()
        {
            // Printing uses both the default layout and the saved StandardColumns, which is null
            // when no layout was saved, along with the formula element and the summary panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export and email pass the same grid, default layout, formula element and summary
            // data, so what they produce follows the current grid contents.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(
    dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(
                 _menuItemId,
                 dynamicReport.dgReport,
                 _viewModel._summaryDataSource,
                 GetColumnXElementList(),
                   FormulaEle,
                   _fmData.MenuItemName,
                   _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout for this menu through the transaction configuration
            // helper and always reports success.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers are reset to today before the data is cleared; ClearReportData itself
            // does not touch the pickers.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Starts a fresh view model and rebinds the options panel to it, then reloads the user and
        /// account lists, blanks both combos and empties the grid. Any earlier selections are lost.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new DynamicRestaurantReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            _viewModel.UserList = _viewModel.GetUserList();
            comboUser.ItemsSource = _viewModel.UserList;
            comboUser.Text = string.Empty;

            ComboCheckBoxAccountList = GetComboCheckBoxAccountList();
            comboAccount.ItemsSource = ComboCheckBoxAccountList;
            comboAccount.Text = string.Empty;

            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart build their column set from the default layout merged with the
            // required columns, not from the saved configured columns.
            ch.PivotProcess(_fmData,
            ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
            dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicRestaurantReportData());
        }

        // Advanced Printing
        public bool AdvPrintReport()
        {
            // Advanced printing passes the saved StandardColumns, whose entries with ColumnColor
            // also fed the cell colouring.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        #endregion
    }
}
