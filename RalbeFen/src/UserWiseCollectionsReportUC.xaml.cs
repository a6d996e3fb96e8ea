/*
 * Builds a user-wise collections report inside a WPF user control and hands printing, export,
 * email, pivot and chart work to ConfigurationHelper. The constructor loads the user and
 * cash-account pick lists. It then applies the stored report configuration (columns, colour
 * columns, formula, grouping, conditions), or a built-in default column layout when none is
 * stored. On View, the inputs are checked and an XML parameter block is built. A stored procedure
 * is chosen from the time-system login option, and the XML it returns is parsed into row objects.
 * Those rows are filtered by the conditions, grouped, given formula values and bound to the grid.
 * Headers of up to five bank-account columns are renamed from the first returned row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using TalleTor.LandevelEnums;
using GarlaRex;
using GarlaRex.ControlFactory;
using DevExpress.Xpf.Grid;
using GarlaRex.Helpers;
using ValdaVio;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class UserWiseCollectionsReportUC : UserControl, IReport
    {
        /// <summary>
        /// Holds the configured columns that carry a ColumnColor child. ApplyingConfiguration
        /// replaces this initial element with a new "Columns" element. The constructor then stores
        /// that result in Tag, and btnView_Click passes it to AssignCellStyle.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        #region Constants
        /// <summary>
        /// Supplies the menu item id and name used for configuration lookup, printing, export and
        /// email.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;

        /// <summary>
        /// Owns _summaryData, which spOptions is bound to and from which the dates and the user are
        /// read. It also owns the user list and the FromTime, ToTime and ExtraDays values used for
        /// time-system queries. ClearReportData swaps in a fresh instance and rebinds spOptions.
        /// </summary>
        DynamicRestaurantReportViewModel _viewModel;

        Dictionary<String, String> filterDict;
        /// <summary>
        /// Rows currently bound to the report grid; reassigned on each successful View.
        /// </summary>
        List<DynamicRestaurantReportData> classList;
        /// <summary>
        /// Index 0 is always the "All" entry with Id 0, followed by the cash accounts. Entries'
        /// Selected flags decide which account ids are sent to the database.
        /// </summary>
        List<ReportSelectionCommonMstData> ComboCheckBoxAccountList;
        /// <summary>
        /// Snapshot of the checked accounts, taken on each View click before the parameter XML is
        /// built.
        /// </summary>
        List<ReportSelectionCommonMstData> selAccountList;

        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// Set only when the configuration holds a non-empty FormulaColumn; while null, the formula
        /// step is skipped.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values come from configuration. Grouping runs only when the values
        /// list is non-empty.
        /// </summary>
        List<String> keysList;
        List<String> valuesList;
        /// <summary>
        /// Row conditions from configuration; empty by default, which skips the filtering step.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configured StandardColumns element. It stays null when no configuration is stored
        /// and is passed on to the print routines.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;

        MSGHelper msh;
        /// <summary>
        /// User-chosen columns that are merged with whichever column definitions are applied to the
        /// grid.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        #endregion

        #region Constructor
        /// <summary>
        /// Prepares the control for one menu item. The helpers and userRequiredColumnsList must
        /// exist before ApplyingConfiguration runs, because that method uses both to build the grid
        /// columns.
        /// </summary>
        public UserWiseCollectionsReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new DynamicRestaurantReportViewModel();
            classList = new List<DynamicRestaurantReportData>();
            spOptions.DataContext = _viewModel._summaryData;

            filterDict = new Dictionary<String, String>();
            keysList = new List<string>();
            valuesList = new List<string>();

            conditionsList = new List<ReportConfigConditionsData>();

            _viewModel.UserList = _viewModel.GetUserList();
            comboUser.ItemsSource = _viewModel.UserList;

            ComboCheckBoxAccountList = GetComboCheckBoxAccountList();
            comboAccount.ItemsSource = ComboCheckBoxAccountList;

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            // Must be loaded before ApplyingConfiguration, which merges it into the grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;

            // Assigned after ApplyingConfiguration so that Tag receives the rebuilt colour-column
            // element rather than the initial placeholder.
            this.Tag = colorsColumnXEle;

            _viewModel.GetGeneralSettingsHotelDayEndData();
        }
        #endregion


        #region ComboCheckBox vale get

        /// <summary>
        /// This method gives the getComboCheckBoxAccountList
        /// </summary>
        /// <returns></returns>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxAccountList()
        {
            // The "All" entry is added first with Id 0. GetXElementForUserWiseKOTBills relies on
            // it sitting at index 0 and on real accounts having Id > 0.
            List<ReportSelectionCommonMstData> result = new List<ReportSelectionCommonMstData>();
            result.Add(new ReportSelectionCommonMstData(0, "All"));
            // Account masters of the general account type, taken from the cash accounts group.
            List<CommonMstData> accountList = new TalleTor.Helpers.ListHelper().GetTop50MastersFromDataBase(new MstTypeGroup().CashAccountsGroup, MasterType.GeneralAccountMaster);
            foreach (CommonMstData dat in accountList)
            {
                // TypeId and GroupId are carried over so each selection entry keeps the master's
                // classification.
                result.Add(new ReportSelectionCommonMstData(dat.Id, dat.Name) { TypeId = dat.TypeId, GroupId = dat.GroupId });
            }
            return result;
        }

        #endregion


        /// <summary>
        /// Does not call InitializeComponent and leaves every field unset; only the constructor
        /// taking menu data prepares the control for use.
        /// </summary>
        public UserWiseCollectionsReportUC()
        {

        }

        /// <summary>
        /// Shows a 1-based row number in the row header, e.g. row index 0 displays "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reads the stored configuration for this menu item and dispatches on each child's name.
        /// Column definitions, colour columns, formula, group-by lists and conditions are each
        /// handled separately. With no configuration or an empty one, the built-in default layout
        /// is used, configColumnsListXEle stays null and no colour columns are collected.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement ConfigEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (ConfigEle != null && ConfigEle.HasElements)
                {
                    foreach (XElement clmEle in ConfigEle.Elements())
                    {
                        if (clmEle.Name.ToString().Equals("StandardColumns"))
                        {
                            // Looks up the first StandardColumns child by name instead of using
                            // clmEle; both refer to the same element when only one exists.
                            XElement columnsXEle = ConfigEle.Element("StandardColumns");
                            configColumnsListXEle = columnsXEle;
                            if (columnsXEle != null) if (columnsXEle.HasElements)
                                {
                                    // Configured columns are merged with the user-required columns
                                    // before being added to the grid.
                                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsXEle.Elements().ToList()));
                                    foreach (XElement xele in columnsXEle.Elements())
                                    {

                                        // Only columns with a ColumnColor child are copied into
                                        // the colour element later used for cell styling.
                                        if (xele.Element("ColumnColor") != null)
                                        {
                                            if (xele.HasElements)
                                                colorsColumnXEle.Add(xele);
                                        }
                                    }
                                }
                                else
                                {
                                    // An empty StandardColumns element falls back to the default
                                    // layout. The two Elements() calls step from the
                                    // ReportConfigurationData root through StandardColumns down to
                                    // the individual Column elements.
                                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                                }
                        }
                        else if (clmEle.Name.ToString().Equals("FormulaColumn"))
                        {
                            XElement formulaXEle = ConfigEle.Element("FormulaColumn");
                            // An empty FormulaColumn is ignored, so FormulaEle keeps its previous
                            // value.
                            if (formulaXEle != null) if (formulaXEle.HasElements)
                                {
                                    FormulaEle = formulaXEle;
                                }
                        }
                        else if (clmEle.Name.ToString().Equals("GroupByData"))//GroupByKeys, GroupByValues
                        {
                            foreach (XElement xEle in clmEle.Elements())
                            {
                                if (xEle.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = gbh.GetKeysList(xEle);
                                }
                                else if (xEle.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = gbh.GetValuesList(xEle);
                                }
                            }
                        }
                        else if (clmEle.Name.ToString().Equals("Conditions"))
                        {
                            // Replaces the default empty conditions list with the configured
                            // conditions.
                            conditionsList = gbh.GetConditionsDataList(clmEle);
                        }
                    }
                }
                else
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
        }

        #region Columns
        /// <summary>
        /// Parses a fixed default layout on each call, so every caller gets its own element tree.
        /// The layout binds Date, BillAmount, Cash, BankAccount1 to BankAccount5, CreditAmount
        /// (hidden), Receipts and Payments. The bank-account captions are placeholders that
        /// AssignNamesToBankAccounts overwrites with real account names.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string clmns = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' /><Column RNo='1' Binding='BillAmount' ColumnName='Bill Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='2' Binding='Cash' ColumnName='Cash' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='BankAccount1' ColumnName='BankAccount1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='BankAccount2' ColumnName='BankAccount2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='5' Binding='BankAccount3' ColumnName='BankAccount3' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='6' Binding='BankAccount4' ColumnName='BankAccount4' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='7' Binding='BankAccount5' ColumnName='BankAccount5' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='CreditAmount' ColumnName='Credit Amount' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='9' Binding='Receipts' ColumnName='Receipts' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='10' Binding='Payments' ColumnName='Payments' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(clmns);
        }
        #endregion


        #region View Settings
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied to the grid before the data is loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Validates the inputs in order: both dates, then at least one checked account, then a
        /// user with Id &gt; 0. Only then does it query and bind data. The first failed check shows
        /// a warning and stops. An empty database result or an empty parsed list resets the whole
        /// form.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Dates are checked through the summary data's yyyyMMdd strings, while the messages
            // below are chosen from the date pickers' SelectedDate values.
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                string SpNameTime = String.Empty;
                selAccountList = ComboCheckBoxAccountList.Where(x => x.Selected == true).ToList();
                if (selAccountList != null && selAccountList.Count > 0)
                {
                    if (_viewModel._summaryData.User.Id > 0)
                    {
                        // The picker date strings and both procedure names are passed in. The out
                        // parameter returns the procedure that matches the time-system option.
                        XElement parEle = GetXElementForUserWiseKOTBillsWithTime(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr, _viewModel._summaryData.User.Id, SPName.USP_Rpt_UserWiseCollectionsReport.ToString(), SPName.USP_Rpt_GeneralSettingsBasedUserWiseCollectionsReport.ToString(), out SpNameTime);
                        // The result is an XML string of rows; an empty string leads to
                        // ClearReportData.
                        string result = dch.GetResultFromDataBase(SpNameTime, parEle, TransType.Select.ToString());
                        if (!String.IsNullOrEmpty(result))
                        {
                            List<DynamicRestaurantReportData> datList = FillingDataToBody(result);
                            if (datList != null)
                                if (datList.Count > 0)
                                {
                                    // Order matters here: conditions filter the raw rows first,
                                    // grouping then works on the filtered rows, and formulas are
                                    // applied last to the grouped rows.
                                    if (conditionsList.Count > 0)
                                    {
                                        //FormatWiseConditionsDone
                                        datList = gbh.GetConditionsDataList(datList, conditionsList).Cast<DynamicRestaurantReportData>().ToList();
                                    }
                                    //GroupingDataProcessStartStart
                                    if (keysList != null
                                        && valuesList != null)
                                        if (valuesList.Count > 0)
                                        {
                                            // The empty DynamicRestaurantReportData instance is
                                            // passed as the row type the grouping helper works
                                            // with.
                                            datList = gbh.GroupingTheGivenListByUsingKeysAndValues(datList, keysList, valuesList, new DynamicRestaurantReportData()).Cast<DynamicRestaurantReportData>().ToList();
                                        }

                                    if (FormulaEle != null)
                                        datList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();

                                    classList = datList;
                                    dynamicReport.dgReport.ItemsSource = null;
                                    dynamicReport.dgReport.ItemsSource = classList;

                                    // Reachable when conditions or grouping remove every row. It
                                    // only unbinds the grid and keeps the chosen dates, user and
                                    // accounts, unlike ClearReportData.
                                    if (classList.Count == 0)
                                    {
                                        ClearandAddNewRowForReportDataGrid();
                                    }

                                }
                                else
                                {
                                    // A result with no rows resets the view model, the user and
                                    // account pick lists, and the grid.
                                    ClearReportData();
                                }
                            else
                            {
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
                        msh.MessageBox(MessageType.Warning, "Please Select User");
                    }

                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select Account");
                }
            }
            else if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
            {
                msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
            }
            else if (dpFromDate.SelectedDate != null)
            {
                msh.MessageBox(MessageType.Warning, "Please Select To Date.");
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please Select From Date.");
            }
        }

        #region Data
        /// <summary>
        /// This Method reads the collection rows from the result XML
        /// </summary>  
        /// <param name="result">result is parameter value</param>
        /// <returns>This medthod gives the list of report rows</returns>
        private List<DynamicRestaurantReportData> FillingDataToBody(string result)
        {
            // Each child of the result root becomes one row, and any missing attribute leaves that
            // field at its default. Convert.ToDecimal throws on a value that is not numeric.
            List<DynamicRestaurantReportData> resultData = new List<DynamicRestaurantReportData>();
            XElement dataXEle = XElement.Parse(result);
            if (dataXEle != null) if (dataXEle.HasElements)
                {
                    // 1-based row counter, used so that only the first row's Names element renames
                    // the bank-account headers. Every row is therefore read against the first
                    // row's account order.
                    int i = 0;
                    foreach (XElement xele in dataXEle.Elements())
                    {
                        i++;
                        DynamicRestaurantReportData data = new DynamicRestaurantReportData();

                        #region Reading Data From XElement
                        if (xele.Attribute("Date") != null) data.Date = xele.Attribute("Date").Value;
                        if (xele.Attribute("BillAmount") != null) data.BillAmount = Convert.ToDecimal(xele.Attribute("BillAmount").Value);
                        if (xele.Attribute("Cash") != null) data.Cash = Convert.ToDecimal(xele.Attribute("Cash").Value);
                        if (xele.Attribute("CreditAmount") != null) data.CreditAmount = Convert.ToDecimal(xele.Attribute("CreditAmount").Value);
                        if (xele.Attribute("Receipts") != null) data.Receipts = Convert.ToDecimal(xele.Attribute("Receipts").Value);
                        if (xele.Attribute("Payments") != null) data.Payments = Convert.ToDecimal(xele.Attribute("Payments").Value);

                        if (xele != null) if (xele.HasElements)
                            {
                                foreach (XElement innerEle in xele.Elements())
                                {
                                    if (i == 1)
                                    {
                                        if (innerEle.Name.ToString().Equals("Names"))
                                        {
                                            AssignNamesToBankAccounts(innerEle);
                                        }
                                    }
                                    // Every row's Accounts element fills that row's BankAccount1
                                    // to BankAccount5 values.
                                    if (innerEle.Name.ToString().Equals("Accounts"))
                                    {
                                        FillingBankAccountsData(innerEle, data);
                                    }
                                }
                            }
                        #endregion

                        resultData.Add(data);
                    }
                }
            return resultData;

        }

        /// <summary>
        /// This Method is used to Assign the values
        /// </summary>
        /// <param name="dataXEle">dataXEle is parameter value</param>
        /// <param name="data">data is parameter value</param>
        private void FillingBankAccountsData(XElement dataXEle, DynamicRestaurantReportData data)
        {
            int accclmsCount = 0;
            foreach (XElement xele in dataXEle.Elements())
            {
                #region Reading Attributes
                if (xele.Attribute("Card") != null)
                {
                    accclmsCount++;
                    if (accclmsCount <= 5)
                    {
                        switch (accclmsCount)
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


                #endregion
            }
        }

        /// <summary>
        /// This Method is used to Assign the Names
        /// </summary>
        /// <param name="dataXEle">dataXEle is parameter value</param>
        private void AssignNamesToBankAccounts(XElement dataXEle)
        {
            int accclmsCount = 0;
            foreach (XElement xele in dataXEle.Elements())
            {
                #region Reading Attributes
                if (xele.Attribute("BankAccountName") != null)
                {
                    if (accclmsCount <= 5)
                    {
                        accclmsCount++;
                        // Columns are matched by FieldName and only the first match is renamed. A
                        // column missing from the grid leaves that name unused.
                        List<GridColumn> clmList = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("BankAccount" + accclmsCount.ToString())).ToList();
                        if (clmList != null)
                            if (clmList.Count > 0)
                            {
                                clmList[0].Header = xele.Attribute("BankAccountName").Value;
                            }
                    }
                    else
                    {
                        break;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// This method gives the xelement data for main sp
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public XElement GetXElementForUserWiseKOTBills(string fromDate, string toDate, long UserId)
        {

            XElement dat = new XElement("ReportData",
                                            new XElement("Options",
                                                        new XAttribute("KOTBillCollMenu", Convert.ToInt32(MenuItemId.KOTBillsCollection)),
                                                        new XAttribute("TakeAwayMenu", Convert.ToInt32(MenuItemId.TakeAwayManagement)),
                                                        new XAttribute("HomeDeliveryMenu", Convert.ToInt32(MenuItemId.HomeDelivery)),
                                                        new XAttribute("FromDate", fromDate),
                                                        new XAttribute("ToDate", toDate),
                                                        new XAttribute("UserId", UserId)
                                                    )
                                      );

            // When "All" is checked, every real account in the list (Id > 0) is sent, whatever its
            // own check state. Otherwise only the checked entries are sent. selAccountList is
            // filled only by GetReportValuesWhenViewClick, so this branch depends on that having
            // run first.
            if (ComboCheckBoxAccountList[0].Selected)
            {
                foreach (ReportSelectionCommonMstData aData in ComboCheckBoxAccountList)
                {
                    if (aData.Id > 0)
                    {
                        XElement xele = new XElement("OptionsData", new XAttribute("AccountId", aData.Id));
                        dat.Add(xele);
                    }

                }
            }
            else
            {
                foreach (ReportSelectionCommonMstData aData in selAccountList)
                {
                    XElement xele = new XElement("OptionsData", new XAttribute("AccountId", aData.Id));
                    dat.Add(xele);
                }
            }

            return dat;
        }

        /// <summary>
        /// This method gives the xelement for main sp based on the time system option
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="UserId"></param>
        /// <param name="spName"></param>
        /// <param name="spNameForTimeSystem"></param>
        /// <param name="spnames"></param>
        /// <returns></returns>
        public XElement GetXElementForUserWiseKOTBillsWithTime(string fromDate, string toDate, long UserId, string spName, string spNameForTimeSystem, out string spnames)
        {
            XElement dat = null;
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                //for avoiding depending on HM DayEnd date from settings
                DateTime dt = Convert.ToDateTime(toDate).AddDays(_viewModel.ExtraDays);
                string newToDate = dt.ToString("yyyy-MM-dd");

                dat = GetXElementForUserWiseKOTBills((fromDate) + " " + _viewModel.FromTime, (newToDate) + " " + _viewModel.ToTime, UserId);
                spnames = spNameForTimeSystem;
            }
            else
            {
                // Without the time system, the plain dates go to the standard procedure.
                dat = GetXElementForUserWiseKOTBills((fromDate), (toDate), UserId);
                spnames = spName;
            }
            return dat;
        }


        #endregion
        #endregion

        #region IReport
        public int ReportID { get; set; }

        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design with empty row objects as data templates for the print layout.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Normal.ToString());
            npdh.PrintDesignProcess(new DynamicRestaurantReportData(), new DynamicRestaurantReportData(), new DynamicRestaurantReportData(), PrintMode.Normal.ToString());
        }

        public bool PrintReport()
        {
            // Passes the default columns along with the configured columns, which are null when no
            // configuration is stored.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout against the default column set; returns true in
            // every case.
            ConfigHelperForTrans cfht = new ConfigHelperForTrans();
            cfht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport() { }
        #endregion

        /// <summary>
        /// Resets both pickers to the current date, then clears everything else.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// This method clears the report data
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new DynamicRestaurantReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            _viewModel.UserList = _viewModel.GetUserList();
            comboUser.ItemsSource = _viewModel.UserList;
            comboUser.Text = String.Empty;

            ComboCheckBoxAccountList = GetComboCheckBoxAccountList();
            comboAccount.ItemsSource = ComboCheckBoxAccountList;
            comboAccount.Text = String.Empty;

            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// This method clears the report data
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// Pivot is given the default layout merged with the user-required columns, not the
        /// configured column set.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData,
                ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData,
                GetColumnXElementList(),
                FormulaEle
                );
        }

        /// <summary>
        /// Chart uses the same merged default columns and passes an empty row object as the data
        /// template.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData,
                GetColumnXElementList(), FormulaEle, new DynamicRestaurantReportData());
        }

        /// <summary>
        /// Advanced print receives the default columns and the configured columns, which may be
        /// null.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
