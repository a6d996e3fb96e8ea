/*
 * Gathers part of the configuration helper: session logging, menu item id allocation, lookup
 * lists, a transaction configuration dialog and type-ahead handling for party-based product combo
 * boxes. The database methods share one path: they build an XElement parameter and pass it, with a
 * stored procedure name and a transaction type string, to GetResultFromDataBase. They then ignore
 * the reply, read it as a scalar, or parse it as XML whose child elements carry an MstId. The
 * logging methods read static state from LoginUserSession and do nothing when _isSession is false.
 * The combo handlers read LoginUserOptions.AdvMasterFiltering to choose between a pattern with "%"
 * on both sides and one with a trailing "%" only. Most methods wrap their work in an empty catch,
 * so a failure shows only as a missing side effect or a short list.
 */
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Xml.Linq;
using System.Xml.XPath;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        #region User Logout
        /// <summary>
        /// Asks the database whether this user is already marked online and lets the user decide
        /// whether to go on. The request carries the machine name, the first adapter's MAC address,
        /// the user id and two StatusData entries. Any exception is swallowed, so a database or
        /// message box failure leaves the login running.
        /// </summary>
        public void CheckUserLogout(int userLogId)
        {
            try
            {
                // Without an active session nothing is sent and no question is asked.
                if (LoginUserSession._isSession)
                {
                    XElement userLog = new XElement("UserLog");
                    XElement logData = new XElement("UserLogData",
                        new XAttribute("SystemName", Environment.MachineName),
                        new XAttribute("MACAddress", GetMACAddress()),
                        new XAttribute("UserId", LoginUserSession._userId));
                    userLog.Add(logData);

                    // Two consecutive status values are sent. For example, userLogId 3 produces
                    // StatusData entries of 3 and 4.
                    userLog.Add(new XElement("StatusData",
                        new XAttribute("Status", userLogId)));

                    // Only the local copy changes; the caller's value is untouched because the int
                    // is passed by value.
                    userLogId++;
                    userLog.Add(new XElement("StatusData",
                        new XAttribute("Status", userLogId)));

                    #region Checking the User Online Status
                    LandevelEnums.TransType transType = LandevelEnums.TransType.UserOnlineStatus;
                    // The reply is read as a plain string, not as XML; only the exact text "1"
                    // leads to the question below.
                    string result = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.UserLogAndStatusProc.ToString(),
                                userLog, transType.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        if (result == "1")
                        {
                            // When the question box returns false, the whole application is shut
                            // down instead of continuing with the login.
                            if (!msh.MessageBox(LandevelEnums.MessageType.Question, "Your session is active do you want to login?",
                               "Yes", "No"))
                            {
                                // Application.Current is checked because it can be null when no
                                // WPF application object exists; in that case the method simply
                                // returns.
                                if (Application.Current != null)
                                    Application.Current.Shutdown();
                                return;
                            }
                        }
                    } 
                    #endregion
                }
            }
            catch { }
        }
        #endregion

        #region Write User Log
        /// <summary>
        /// Records a status change for the logged-in user together with the current login shift id.
        /// The status is stored exactly as passed, with no increment. The reply of the procedure is
        /// discarded.
        /// </summary>
        public void WriteUserLog(int userLogId)
        {
            try
            {
                if (LoginUserSession._isSession)
                {
                    XElement userLog = new XElement("UserLog");
                    // The same machine name and MAC address as in CheckUserLogout are sent, so
                    // these rows can be matched with the online-status rows by machine.
                    XElement logData = new XElement("UserLogData",
                        new XAttribute("SystemName", Environment.MachineName),
                        new XAttribute("MACAddress", GetMACAddress()),
                        new XAttribute("UserId", LoginUserSession._userId),
                        new XAttribute("Status", userLogId),
                        new XAttribute("ShiftId", LoginUserSession._loginShiftIdGeneral));
                    userLog.Add(logData);

                    LandevelEnums.TransType transType = LandevelEnums.TransType.UserLog;
                    new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.UserLogAndStatusProc.ToString(),
                            userLog, transType.ToString());
                }
            }
            catch { }
        }

        /// <summary>
        /// Variant that identifies the user by the name typed in, not by a session user id. It uses
        /// the UserLogWithNameNPassword transaction type of the same procedure and still requires
        /// _isSession to be true.
        /// </summary>
        public void WriteUserLog(string userName)
        {
            try
            {
                if (LoginUserSession._isSession)
                {
                    XElement userLog = new XElement("UserLog");
                    XElement logData = new XElement("UserLogData",
                        new XAttribute("SystemName", Environment.MachineName),
                        new XAttribute("MACAddress", GetMACAddress()),
                        new XAttribute("UserName", userName));
                    userLog.Add(logData);

                    LandevelEnums.TransType transType = LandevelEnums.TransType.UserLogWithNameNPassword;
                    new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.UserLogAndStatusProc.ToString(),
                            userLog, transType.ToString());
                }
            }
            catch { }
        }
        #endregion

        #region Getting the MAC Address
        /// <summary>
        /// Returns the physical address of one network adapter as the text that
        /// PhysicalAddress.ToString produces, or an empty string when the system reports no
        /// adapters.
        /// </summary>
        public string GetMACAddress()
        {
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            string sMacAddress = string.Empty;
            // The test inside the loop is true on the first pass, so the loop always stops at the
            // first adapter in the order GetAllNetworkInterfaces returns. Its address is used even
            // if it is empty.
            foreach (NetworkInterface adapter in nics)
            {
                if (sMacAddress == String.Empty)// only return MAC Address from first card  
                {
                    sMacAddress = adapter.GetPhysicalAddress().ToString();
                    break;
                }
            }
            return sMacAddress;
        } 
        #endregion

        #region Interest Rate Calculation
        /// <summary>
        /// A zero or negative amount returns 0 without evaluating the formula. The rate and days
        /// are not range-checked, so negative values give negative interest.
        /// </summary>
        public decimal CalculateIntrest(decimal amount, decimal interestRate, int days)
        {
            decimal interest = 0;

            if (amount > 0)
            {
                // Worked example: amount 12000, rate 12, days 30 gives 12 / 12 = 1, then 12000 * 1
                // / 3000 = 4, then 4 * 30 = 120. The computation is in decimal, so no
                // floating-point rounding occurs.
                interest = (amount * (interestRate / 12) / 3000 * days);
            }
            return interest;
        } 
        #endregion

        #region Getting Doctors on Given Specialization
        /// <summary>
        /// Returns the master records of the doctors linked to a specialization id. An empty reply
        /// yields an empty list. A parse failure or a child element without MstId ends the loop in
        /// the catch, and the items added so far are kept.
        /// </summary>
        public List<CommonMstData> GetDoctorsListBySpecializationId(long specializationId)
        {
            List<CommonMstData> doctorsList = new List<CommonMstData>();
            try
            {
                List<XElement> xElementList = new List<XElement>();
                XElement headerXElement = new XElement("Header",
                                            new XElement("HeaderData",
                                            new XAttribute("SpecializationId", specializationId)));

                // The reply is expected to be an XML document whose direct children each carry an
                // MstId attribute.
                string result = dch.GetResultFromDataBase(SPName.GetDoctorsListByGivenSpecialization.ToString(),
                    headerXElement, TransType.GetDoctorListBySpecializationId.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement mainXElement = XElement.Parse(result);
                    xElementList = mainXElement.Elements().ToList();
                }
                // Each MstId is resolved through lh.GetCommonMstData, one lookup per element, in
                // document order.
                foreach (XElement element in xElementList)
                {
                    CommonMstData typeData = lh.GetCommonMstData(element.Attribute("MstId").Value);
                    doctorsList.Add(typeData);
                }
            }
            catch { }
            return doctorsList;
        } 
        #endregion



        #region Column Configuration For Sales Product And Pricing
        /// <summary>
        /// Opens the transaction configuration editor for the screen's menu item as a modal window,
        /// with the module, transaction and role pickers locked. If the user saved, the screen is
        /// rebuilt in the main content panel.
        /// </summary>
        public void ConfigurationInTransactionsForSalesPriceMUMD(LandevelMenuItemData fmData, UserControl uc)
        {
            TransactionConfiguration transactionConfig = new TransactionConfiguration(uc);

            // The menu item is looked up in the editor's own transaction list. When it is not
            // there, the passed menu item is used, so hData.Transaction is set on both paths.
            List<LandevelMenuItemData> transactionsList = transactionConfig.headerTransactionsList.Where(x => x.MenuItemId.Equals(fmData.MenuItemId)).ToList();
            if (transactionsList == null || transactionsList.Count == 0)
            {
                transactionsList = new List<LandevelMenuItemData>();
                transactionsList.Add(fmData);
            }
            if (transactionsList != null && transactionsList.Count > 0)
            {
                transactionConfig.hData.Transaction = transactionsList[0];
            }
            if (transactionConfig.hData.Transaction != null)
            {
                transactionConfig.hData.Module = transactionConfig.hData.Transaction.Module;
                transactionConfig.comboModule.Text = transactionConfig.hData.Module;
            }
            // The role must be resolved before the call below, which reads UserRole.Id. If
            // GetUserRoleData returns null, that call throws, because this method has no catch.
            transactionConfig.hData.UserRole = new ConfigurationHelper().GetUserRoleData(transactionConfig.headerUserslist, transactionConfig.comboUserRole);

            // Disabling the three pickers keeps the dialog on the transaction and role chosen
            // above. Clear and Save As are hidden as well.
            transactionConfig.spModule.IsEnabled = false;
            transactionConfig.spTransaction.IsEnabled = false;
            transactionConfig.spUserRole.IsEnabled = false;
            transactionConfig.btnClear.Visibility = System.Windows.Visibility.Collapsed;
            transactionConfig.btnSaveAs.Visibility = System.Windows.Visibility.Collapsed;
            transactionConfig.dgHeaderConfig.MinHeight = 150;
            transactionConfig.dgBodyConfig.MinHeight = 180;

            // Loads the header and body configuration grids for this transaction and role before
            // the window is shown.
            transactionConfig.GettingConfigurationValuesOfSelectedTransactionNew(transactionConfig.hData.Transaction.MenuItemId,
                    transactionConfig.hData.UserRole.Id);

            CustomWindow wn = new CustomWindow(transactionConfig, string.Empty, "Close", "Transaction Configuration");
            wn.Title = "Transaction Configuration";
            wn.Height = 1000;
            wn.Width = 1250;
            // ShowDialog blocks until the window closes, so saveClicked is read only after the
            // user is done.
            wn.ShowDialog();
            if (transactionConfig.saveClicked)
            {
                // refreshClicked is true only while the screen is reassigned, and it is reset
                // below whether or not a save happened.
                LoginUserSession.refreshClicked = true;
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
            LoginUserSession.refreshClicked = false;
        }

        /// <summary>
        /// Same flow as the overload above, except that the Save As button stays visible; only
        /// Clear is hidden.
        /// </summary>
        public void ConfigurationInTransactionsForSalesPriceMUMD(LandevelMenuItemData fmData, UserControl uc, int saveAs)
        {
            TransactionConfiguration transactionConfig = new TransactionConfiguration(uc);

            List<LandevelMenuItemData> transactionsList = transactionConfig.headerTransactionsList.Where(x => x.MenuItemId.Equals(fmData.MenuItemId)).ToList();
            if (transactionsList == null || transactionsList.Count == 0)
            {
                transactionsList = new List<LandevelMenuItemData>();
                transactionsList.Add(fmData);
            }
            if (transactionsList != null && transactionsList.Count > 0)
            {
                transactionConfig.hData.Transaction = transactionsList[0];
            }
            if (transactionConfig.hData.Transaction != null)
            {
                transactionConfig.hData.Module = transactionConfig.hData.Transaction.Module;
                transactionConfig.comboModule.Text = transactionConfig.hData.Module;
            }
            transactionConfig.hData.UserRole = new ConfigurationHelper().GetUserRoleData(transactionConfig.headerUserslist, transactionConfig.comboUserRole);

            transactionConfig.spModule.IsEnabled = false;
            transactionConfig.spTransaction.IsEnabled = false;
            transactionConfig.spUserRole.IsEnabled = false;
            transactionConfig.btnClear.Visibility = System.Windows.Visibility.Collapsed;
            transactionConfig.dgHeaderConfig.MinHeight = 150;
            transactionConfig.dgBodyConfig.MinHeight = 180;

            transactionConfig.GettingConfigurationValuesOfSelectedTransactionNew(transactionConfig.hData.Transaction.MenuItemId,
                    transactionConfig.hData.UserRole.Id);

            CustomWindow wn = new CustomWindow(transactionConfig, string.Empty, "Close", "Transaction Configuration");
            wn.Title = "Transaction Configuration";
            wn.Height = 1000;
            wn.Width = 1250;
            wn.ShowDialog();
            if (transactionConfig.saveClicked)
            {
                LoginUserSession.refreshClicked = true;
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
            LoginUserSession.refreshClicked = false;
        } 
        #endregion

        #region Get maximum menuItemId
        /// <summary>
        /// Returns the menu item id that the MenuItemProc identity query reports, read as an int.
        /// When the reply is empty, the passed id is raised to at least 100000. For example, 500
        /// becomes 100000 and 250000 stays 250000.
        /// </summary>
        public int GetMaxMenuItemId(int MenuItemId)
        {
            string result = string.Empty;
            // The parameter is a bare MenuItemId element with no attributes; the query needs no
            // input values.
            XElement dataParametersURL = new XElement("MenuItemId");
            result = dch.GetResultFromDataBase(LandevelEnums.SPName.MenuItemProc.ToString(),
                dataParametersURL, LandevelEnums.TransType.IdentityMenuItemid.ToString());
            // Convert.ToInt32 throws on a non-numeric reply, and this method has no catch, so the
            // exception reaches the caller.
            if (!string.IsNullOrEmpty(result))
                return MenuItemId = Convert.ToInt32(result);
            else if (MenuItemId < 100000)
                return MenuItemId = 100000;
            else
                return MenuItemId;
        }
        #endregion

        #region Checking the MenuItemId Existing For Not
        /// <summary>
        /// Probes ids upward from the one passed until the database answers "0". For example, if
        /// 100000 gets "1" and 100001 gets "0", the result is 100001. Each probe is one database
        /// call and one recursion level.
        /// </summary>
        public int CheckMenuItemIdExistOrNot(int MenuItemId)
        {
            XElement menuItemData = new XElement("MenuItemData",
                                        new XAttribute("MenuItemId", MenuItemId));
            string res = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.MenuItemProc.ToString(),
                menuItemData, LandevelEnums.TransType.CheckMenuItemIdExistOrNot.ToString());
            // An empty reply stops the search and returns the id as it stands, without confirming
            // it.
            if (!string.IsNullOrEmpty(res))
            {
                if (res == "0")
                {
                    return MenuItemId;
                }
                else
                {
                    // Any non-empty reply other than "0" moves on to the next id; the recursive
                    // result replaces the current value.
                    MenuItemId++;
                    MenuItemId = CheckMenuItemIdExistOrNot(MenuItemId);
                }
            }
            return MenuItemId;
        }
        #endregion

        #region Getting the Category Wise Sub Category List
        /// <summary>
        /// Same pattern as the doctor list: sends CategoryData with the category id to
        /// FillMasterTypesWithFiltering and resolves each returned MstId to a master record. Errors
        /// are swallowed, and the items gathered so far are returned.
        /// </summary>
        public List<CommonMstData> GetCategoryWiseSubCategoryList(long categoryId)
        {
            List<CommonMstData> headerCategoryList = new List<CommonMstData>();
            try
            {
                List<XElement> xElementList = new List<XElement>();
                XElement headerXElement = new XElement("Category",
                                            new XElement("CategoryData",
                                            new XAttribute("CategoryId", categoryId)));

                // The same procedure serves the sub-category-to-type lookup below; only the
                // transaction type string differs.
                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.FillMasterTypesWithFiltering.ToString(),
                    headerXElement, LandevelEnums.TransType.CategoryWiseSubCategory.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement mainXElement = XElement.Parse(result);
                    xElementList = mainXElement.Elements().ToList();
                }
                foreach (XElement element in xElementList)
                {
                    CommonMstData typeData = lh.GetCommonMstData(element.Attribute("MstId").Value);
                    headerCategoryList.Add(typeData);
                }
            }
            catch { }
            return headerCategoryList;
        }
        #endregion

        #region Getting the SubCategory Wise Type List
        /// <summary>
        /// Resolves the types under a sub-category through the same procedure, with the
        /// SubCategoryWiseType transaction type. An empty reply gives an empty list, and a failure
        /// keeps whatever items were already added.
        /// </summary>
        public List<CommonMstData> GetSubCategoryWiseTypeList(long subcategoryId)
        {
            List<CommonMstData> headerSubCategoryList = new List<CommonMstData>();
            try
            {
                List<XElement> xElementList = new List<XElement>();
                XElement headerXElement = new XElement("SubCategory",
                                            new XElement("SubCategoryData",
                                            new XAttribute("SubCategoryId", subcategoryId)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.FillMasterTypesWithFiltering.ToString(),
                    headerXElement, LandevelEnums.TransType.SubCategoryWiseType.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement mainXElement = XElement.Parse(result);
                    xElementList = mainXElement.Elements().ToList();
                }
                foreach (XElement element in xElementList)
                {
                    CommonMstData typeData = lh.GetCommonMstData(element.Attribute("MstId").Value);
                    headerSubCategoryList.Add(typeData);
                }
            }
            catch { }
            return headerSubCategoryList;
        }
        #endregion

        /// <summary>
        /// Passes the pending-document element to PendingsHelper with the header procedure and the
        /// product-wise sales order pending type, and returns its result as is.
        /// </summary>
        public XElement GetProductsXElementByGivenPendingsXElement(XElement sampleXElement)
        {
            return new PendingsHelper().GetProductsXElementByGivenPendingsXElement(sampleXElement, LandevelEnums.SPName.TransHeaderProc,
                LandevelEnums.TransType.GetProductWiseSOPending);
        }

        /// <summary>
        /// Type-ahead handler for a product combo limited by price list and parent ids. Each typed
        /// character rebuilds the search text from the caret position, queries matching masters,
        /// selects the first hit and sets the caret one past the typed character. The handler marks
        /// the event handled whenever it has already written the text itself.
        /// </summary>
        public void MasterComboBoxPreviewTextInputNewForProductsBasedOnParty(LandevelEnums.MstTypeId mstType,
           ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<object> objList,
           LandevelEnums.MasterType productType, long priceListId, List<long> parentIdList)
        {
            try
            {
                // Enter is left unhandled so it keeps its normal meaning.
                if (e.Text != "\r")
                {
                    bool selectWholeTextInSecondCharacter = false;
                    string text = string.Empty;
                    text += e.Text;
                    TextBox senderCBtb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    if (senderCBtb != null && !string.IsNullOrEmpty(e.Text))
                    {
                        string existText = senderCBtb.Text;
                        // For single-character input this is an empty string. The branch below is
                        // therefore taken when the box is empty, that is, for the first character
                        // typed.
                        string previousInputText = text.Remove(text.Length - 1).ToString();
                        // The caret is captured before the text is replaced; every branch places
                        // the new caret at this index plus one.
                        int selectionStartIndex = senderCBtb.SelectionStart;

                        if (previousInputText == existText)
                        {
                            // The list is refreshed only when objList is a List<CommonMstData>.
                            // Otherwise the existing ItemsSource stays, and HasItems below
                            // reflects that older list.
                            List<CommonMstData> voucherSeriesList = objList as List<CommonMstData>;
                            if (voucherSeriesList != null)
                            {
                                List<CommonMstData> mstDataListByMstId = new List<CommonMstData>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    // With advanced filtering the typed text may match anywhere.
                                    // For example, "a" becomes "%a%" instead of "a%".
                                    mstDataListByMstId = GetMstDataListByCommonMstDataFormatByParty(mstType, productType, "%" + text + "%"
                                        , priceListId, parentIdList);
                                }
                                else
                                {
                                    mstDataListByMstId = GetMstDataListByCommonMstDataFormatByParty(mstType, productType, text + "%"
                                        , priceListId, parentIdList);
                                }
                                voucherSeriesList = mstDataListByMstId;
                                // Transition products are narrowed again on the client side: only
                                // VoucherSeriesText values that start with the text, compared
                                // case-insensitively in the current culture, and at most 50 of
                                // them.
                                if (productType.Equals(LandevelEnums.MasterType.TransitionProduct))
                                    senderCB.ItemsSource = voucherSeriesList.Where(x => x.VoucherSeriesText.StartsWith(text,
                                        StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                else
                                    senderCB.ItemsSource = voucherSeriesList;
                            }
                            // With at least one match, the first item is selected. Without one,
                            // this branch leaves the box as it was and does not mark the event
                            // handled.
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    // Advanced filtering keeps what the user typed. Otherwise the
                                    // box shows the selected item's text, as the combo reports it.
                                    senderCBtb.Text = text.Trim();
                                }
                                else
                                {
                                    senderCBtb.Text = senderCB.Text.Trim();
                                }
                                senderCBtb.SelectAll();
                                // Everything after the first character is selected, so the next
                                // keystroke replaces the auto-completed part.
                                senderCBtb.Select(1, senderCBtb.Text.Length);
                                senderCBtb.SelectionStart = selectionStartIndex + 1;
                                // The text has already been written, so the default insertion is
                                // suppressed to avoid a doubled character.
                                e.Handled = true;
                                selectWholeTextInSecondCharacter = true;
                            }
                        }
                        else
                        {
                            text = string.Empty;
                            // The caret is inside the existing text, so only the part before the
                            // caret is kept as the filter.
                            if (selectionStartIndex < existText.Length)
                            {
                                // For example, "APPLE" with the caret at 2 gives filterText "AP".
                                // Typing "R" then searches with "APR".
                                string filterText = existText.Remove(selectionStartIndex);
                                List<CommonMstData> voucherSeriesList = objList as List<CommonMstData>;
                                if (voucherSeriesList != null)
                                {
                                    List<CommonMstData> mstDataListByMstId = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        mstDataListByMstId = GetMstDataListByCommonMstDataFormatByParty(mstType, productType, "%" + filterText + e.Text + "%"
                                        , priceListId, parentIdList);
                                    }
                                    else
                                    {
                                        mstDataListByMstId = GetMstDataListByCommonMstDataFormatByParty(mstType, productType, filterText + e.Text + "%"
                                        , priceListId, parentIdList);
                                    }
                                    voucherSeriesList = mstDataListByMstId;
                                    if (productType.Equals(LandevelEnums.MasterType.TransitionProduct))
                                        senderCB.ItemsSource = voucherSeriesList.Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text,
                                            StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = voucherSeriesList;
                                }
                                // With a match, the text after the new caret is selected, so the
                                // completion can be overwritten.
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        senderCBtb.Text = filterText + e.Text;
                                    }
                                    else
                                    {
                                        senderCBtb.Text = senderCB.Text.Trim();
                                    }
                                    senderCBtb.SelectAll();
                                    senderCBtb.Select(selectionStartIndex + 1, senderCBtb.Text.Length);
                                    senderCBtb.SelectionStart = selectionStartIndex + 1;
                                    e.Handled = true;
                                    // The flag is set only when the caret was at the start, so the
                                    // combined filter has length 1.
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        selectWholeTextInSecondCharacter = true;
                                    }

                                }
                                else if (selectionStartIndex + 1 == existText.Length)
                                {
                                    // No match and the caret sits just before the last character.
                                    // If the typed character equals that last character, the event
                                    // stays unhandled and the normal insertion happens. For
                                    // example, in "APPLE" with the caret at 4, typing "E" is
                                    // inserted normally.
                                    string s = existText[existText.Length - 1].ToString();
                                    if (e.Text != s)
                                    {
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            senderCBtb.Text = filterText + e.Text;
                                        }
                                        else
                                        {
                                            senderCBtb.Text = senderCB.Text.Trim();
                                        }
                                        senderCBtb.SelectionStart = selectionStartIndex + 1;
                                        e.Handled = true;
                                    }
                                }
                                else
                                {
                                    // No match and the caret is further back. s1 is the character
                                    // under the caret; for "APPLE" with the caret at 1, s is "AP"
                                    // and s1 is "P".
                                    string s = existText.Remove(selectionStartIndex + 1);
                                    string s1 = s[s.Length - 1].ToString();
                                    if (s1 != e.Text)
                                    {
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            senderCBtb.Text = filterText + e.Text;
                                        }
                                        else
                                        {
                                            senderCBtb.Text = senderCB.Text.Trim();
                                        }
                                        senderCBtb.SelectionStart = selectionStartIndex + 1;
                                        e.Handled = true;
                                    }
                                }

                            }
                            else
                            {
                                // The caret is at the end of the text, so the whole existing text
                                // plus the new character is the filter. For example, "AP" plus "P"
                                // searches with "APP".
                                List<CommonMstData> voucherSeriesList = objList as List<CommonMstData>;
                                if (voucherSeriesList != null)
                                {
                                    List<CommonMstData> mstDataListByMstId = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        mstDataListByMstId = GetMstDataListByCommonMstDataFormatByParty(mstType, productType, "%" + existText + e.Text + "%"
                                        , priceListId, parentIdList);
                                    }
                                    else
                                    {
                                        mstDataListByMstId = GetMstDataListByCommonMstDataFormatByParty(mstType, productType, existText + e.Text + "%"
                                        , priceListId, parentIdList);
                                    }
                                    voucherSeriesList = mstDataListByMstId;
                                    if (productType.Equals(LandevelEnums.MasterType.TransitionProduct))
                                        senderCB.ItemsSource = voucherSeriesList.Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text,
                                            StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = voucherSeriesList;
                                }
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        senderCBtb.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        senderCBtb.Text = senderCB.Text.Trim();
                                    }
                                    senderCBtb.SelectAll();
                                    senderCBtb.Select(selectionStartIndex + 1, senderCBtb.Text.Length);
                                    senderCBtb.SelectionStart = selectionStartIndex + 1;
                                    e.Handled = true;
                                }
                                else
                                {
                                    // Unlike the caret-inside case, a miss at the end still writes
                                    // the text and handles the event.
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        senderCBtb.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        senderCBtb.Text = senderCB.Text.Trim();
                                    }
                                    senderCBtb.SelectionStart = selectionStartIndex + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        // The drop-down is opened after every processed character, whether or not
                        // anything matched.
                        senderCB.IsDropDownOpen = true;
                        // After a first character, the selection is moved back to start at index
                        // 1, so it covers the rest of the completed text.
                        if (selectWholeTextInSecondCharacter)
                        {
                            senderCBtb.Select(1, senderCBtb.Text.Length);
                            senderCBtb.SelectionStart = 1;
                            selectWholeTextInSecondCharacter = false;
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// On Backspace, drops the selected tail or the character before the caret and refilters the product
        /// list the same way as typing does.
        /// </summary>
        public void ComboMastersPreviewKeyDownForProductsByParty(LandevelEnums.MstTypeId typeId, ComboBox senderCB, KeyEventArgs e,
        IEnumerable<object> objList, LandevelEnums.MasterType masterType, long priceListId, List<long> parentIdList)
        {
            try
            {
                // Only Backspace is handled; every other key passes through untouched.
                if (Convert.ToInt32(e.Key).Equals(2))
                {
                    TextBox senderCBtb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    string text = senderCBtb.Text;
                    int selectionStartIndex = senderCBtb.SelectionStart;

                    if (senderCBtb != null)
                    {
                        // With text selected, everything from the selection start to the end is
                        // dropped, including any unselected tail. For example, "APPLE" with "PL"
                        // selected from index 2 leaves "AP".
                        if (!string.IsNullOrEmpty(senderCBtb.SelectedText))
                        {
                            if (selectionStartIndex > 0)
                            {
                                // A selection that starts at index 0 clears the box.
                                text = text.Remove(selectionStartIndex).ToString();
                            }
                            else text = string.Empty;
                        }
                        else
                        {
                            // The character before the caret is removed; at the start of the box
                            // the text stays as it is.
                            text = selectionStartIndex > 0 ? text.Remove(selectionStartIndex - 1, 1) : text;
                        }
                        // The reduced text is searched with the same contains or prefix rule and
                        // the same 50-item client filter for transition products as in the typing
                        // handler.
                        List<CommonMstData> voucherSeriesList = objList as List<CommonMstData>;
                        if (voucherSeriesList != null)
                        {
                            List<CommonMstData> mstDataListByMstId = new List<CommonMstData>();
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                mstDataListByMstId = GetMstDataListByCommonMstDataFormatByParty(typeId, masterType, "%" + text + "%"
                                        , priceListId, parentIdList);
                            }
                            else
                            {
                                mstDataListByMstId = GetMstDataListByCommonMstDataFormatByParty(typeId, masterType, text + "%"
                                        , priceListId, parentIdList);
                            }
                            voucherSeriesList = mstDataListByMstId;
                            if (masterType.Equals(LandevelEnums.MasterType.TransitionProduct))
                                senderCB.ItemsSource = voucherSeriesList.Where(x => x.VoucherSeriesText.StartsWith(text,
                                        StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            else
                                senderCB.ItemsSource = voucherSeriesList;
                        }
                        // Unlike the typing handler, the box keeps the reduced text here, even
                        // without advanced filtering, instead of showing the selected item's text.
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            senderCBtb.Text = text;
                            senderCBtb.SelectAll();
                            senderCBtb.Select(selectionStartIndex + 1, senderCBtb.Text.Length);
                            senderCBtb.SelectionStart = selectionStartIndex + 1;
                            e.Handled = true;
                        }
                        else
                        {
                            // With no match, the text is written to the combo's Text property, not
                            // to the inner TextBox.
                            senderCB.Text = text;
                            senderCBtb.SelectionStart = selectionStartIndex + 1;
                            e.Handled = true;
                        }
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch { }
        }

        #region Validation for In Active Master
        /// <summary>
        /// Hides the menu item when the non-admin validation returns true and the current role id
        /// is anything other than 2. Otherwise the visibility is left unchanged.
        /// </summary>
        public void ValidationForInactiveMaster(CustomMenuItem menuItem)
        {
            if (UserValidationHelper.ValidationForNonAdminUser() && 
                !(LoginUserSession._userRoleId == 2))
            {
                menuItem.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        /// <summary>
        /// The voucher element of a save: the Voucher root with its VoucherData (menu item, trans
        /// id, series, number, user, status and the creation stamp) and whether the number was
        /// entered by hand. In edit mode the voucher keeps its edited number.
        /// </summary>
        public XElement GetAdvancedVoucherDataXElement(int menuItemId, string vs, int voucherNo, int editedVoucherNo, bool editMode, long transId, int manualVoucher = 0)
        {
            XElement voucherXEle = new VoucherDataHelper().GetVoucherDataXElementForLocalSystems(menuItemId, vs, transId, editMode ? editedVoucherNo : voucherNo);
            // ManualVoucher defaults to 0 when the caller does not pass it. The attribute is added
            // to the VoucherData child of the element built above.
            voucherXEle.Element("VoucherData").Add(new XAttribute("ManualVoucher", manualVoucher));
            return voucherXEle;
        }

        /// <summary>
        /// The type-ahead combo handlers without a master type, for product pickers: they filter
        /// the Auto products, as the screens that pass a type do.
        /// </summary>
        public void MasterComboBoxPreviewTextInputNewForAuto(TalleTor.LandevelEnums.MstTypeId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.TextCompositionEventArgs e, IEnumerable<object> objList)
        {
            MasterComboBoxPreviewTextInputNewForAuto(mstType, senderCB, e, objList, TalleTor.LandevelEnums.MasterType.Auto);
        }

        public void ComboMastersPreviewKeyDownForAuto(TalleTor.LandevelEnums.MstTypeId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.KeyEventArgs e, IEnumerable<object> objList)
        {
            ComboMastersPreviewKeyDownForAuto(mstType, senderCB, e, objList, TalleTor.LandevelEnums.MasterType.Auto);
        }

        /// <summary>The type-ahead and key handlers of a master combo without a master type: its masters (not its groups).</summary>
        public void MasterComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.TextCompositionEventArgs e, IEnumerable<object> objList)
        {
            MasterComboBoxPreviewTextInputNew(mstType, senderCB, e, objList, TalleTor.LandevelEnums.MasterType.Masters);
        }

        public void ComboProduct_PreviewKeyDown(TalleTor.LandevelEnums.MstTypeId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.KeyEventArgs e, IEnumerable<object> objList)
        {
            ComboProduct_PreviewKeyDown(mstType, senderCB, e, objList, TalleTor.LandevelEnums.MasterType.Masters);
        }
    }
}
