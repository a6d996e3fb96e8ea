/*
 * Stores deleted vouchers in an XML log, runs delete and voucher-status lookups against the
 * database, opens the transaction-configuration dialog and checks that required header and grid
 * values are filled. Each database helper builds a small XElement request and passes it, with a
 * procedure name and a TransType string, to dch.GetResultFromDataBase. The returned string is then
 * read as an integer flag, parsed as XML, or passed back as it is. Only some helpers wrap their
 * work in an empty catch and return a default on failure; the others let parse and conversion
 * exceptions reach the caller. The validation methods return false at the first failing value, so
 * each call reports one problem at most.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.DataModel;
using DevExpress.Xpf.Grid;
using System.Windows.Media;
using GarlaRex.ControlFactory;
using DevExpress.Xpf.Printing;
using VoucherSeriesNoDisplayHelper = GarlaRex.VoucherSeriesNoDisplayHelper;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        #region "Deletion of existing Transactions "
        /// <summary>
        /// Savind deleted data into a XML file
        /// </summary>
        public void DeletionDataSavingIntoAFileProcess(String editResult)
        {
            // The empty catch means a parse failure or a failed save is ignored, and the caller
            // gets no sign that the log was not written.
            try
            {
                // A null or empty result writes nothing and leaves the log file as it was.
                if (!String.IsNullOrEmpty(editResult))
                {
                    // editResult must be well-formed XML with a single root; otherwise Parse
                    // throws and the catch skips the write.
                    XElement selectedVoucherXElement = XElement.Parse(editResult);
                    // Loading the existing log root lets the new voucher be appended beside
                    // earlier entries rather than replacing them.
                    XElement deletedXelement = tvh.GetXElementDataByGivenTableNameInBaseDirectory("TransactionsDeletionLog.xml");
                    if (deletedXelement != null)
                    {
                        // The parsed voucher becomes a child of the existing root, so each
                        // deletion adds one more child.
                        deletedXelement.Add(selectedVoucherXElement);
                        // The whole document is written back under the same file name, so the file
                        // grows with every logged deletion.
                        deletedXelement.Save(tvh.GetBaseDirectoryPathWithFileName("TransactionsDeletionLog.xml"));
                    }
                    else
                    {
                        // A null result from the load starts a new log whose root is
                        // TransactionsDeletion, holding this first voucher.
                        XElement xfmData = new XElement("TransactionsDeletion");
                        xfmData.Add(selectedVoucherXElement);
                        xfmData.Save(tvh.GetBaseDirectoryPathWithFileName("TransactionsDeletionLog.xml"));
                    }
                }
            }
            catch { }

        }
        /// <summary>
        /// for_stockbarcodesupdate stored procedure no need to do transaction, so below code for getting deleted data into XELement.
        /// </summary>
        /// <param name="_fmData"></param>
        /// <param name="vs"></param>
        /// <param name="vno"></param>
        /// <param name="spName"></param>
        /// <returns></returns>
        public XElement GetDeletedXelementForUpdateBarcodesData(FusilMenuItemData _fmData, String vs, int vno, string spName)
        {
            // Stays null when the lookup throws or returns an empty string, so callers must check
            // for null before using the result.
            XElement selectedVoucherXElement = null;
            try
            {
                // The request identifies one voucher by menu item, voucher series and voucher
                // number.
                XElement selectedVoucherXElementForCheck = new XElement("Voucher",
                                    new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                        new XAttribute("VS", vs),
                                        new XAttribute("VN", vno)));
                // The procedure name comes from the caller, but the transaction type is fixed to
                // SelectMstIdForEdit.
                string editResult = dch.GetResultFromDataBase(spName, selectedVoucherXElementForCheck, TransType.SelectMstIdForEdit.ToString());
                if (!String.IsNullOrEmpty(editResult))
                {
                    // Only a non-empty result is parsed; a malformed string throws and the catch
                    // leaves the result null.
                    selectedVoucherXElement = XElement.Parse(editResult);
                }
            }
            catch { }
            return selectedVoucherXElement;
        }

        /// <summary>
        /// Deletes the given transaction through the given procedure
        /// </summary>
        /// <returns></returns>
        public int TransactionsDeletionProcess(int menuItemId, string transId, string spName)
        {
            // 0 means the delete was not confirmed; 1 means the database returned nothing and the
            // local log call completed.
            int editExecutonResult = 0;
            try
            {
                // The request carries the menu item and the transaction id as attributes of a
                // single DeleteData element.
                XElement transactionsDeletionData = new XElement("Delete",
                                                new XElement("DeleteData",
                                                    new XAttribute("MenuItemId", menuItemId),
                                                    new XAttribute("TransId", transId)));
                string deleteResult = dch.GetResultFromDataBase(spName,
                                                               transactionsDeletionData, TransType.DeleteTransactions.ToString());
                // Success is signalled by an empty result. Any non-empty string, such as an error
                // text, leaves the return value at 0 and writes no log. For example, "" leads to
                // the log call and a return of 1, while "failed" returns 0.
                if (String.IsNullOrEmpty(deleteResult))
                {
                    // The flag is set only after this call returns, so an exception thrown here is
                    // caught and the method returns 0 even though the database call has already
                    // run.
                    DeletedVoucherDataSaveIntoAFile(menuItemId, transId);
                    editExecutonResult = 1;
                }
            }
            catch { }
            return editExecutonResult;

        }
        #endregion

        /// <summary>
        /// Builds a TransactionConfiguration over uc and preselects the first transaction whose
        /// MenuItemId matches fmData. It locks the module, transaction and role selectors, loads
        /// that transaction's settings for the current role, and shows them in a modal window. If
        /// the user saved, the screen for the menu item is rebuilt.
        /// </summary>
        public void ConfigurationInTransactions(FusilMenuItemData fmData, System.Windows.Controls.UserControl uc)
        {
            GarlaRex.ControlFactory.TransactionConfiguration tc = new GarlaRex.ControlFactory.TransactionConfiguration(uc);
            // Several transactions may share the menu item; only the first in
            // headerTransactionsList order is used.
            var transactionValues = tc.headerTransactionsList.Where(x => x.MenuItemId == fmData.MenuItemId).ToList();
            // When no transaction matches the menu item, Transaction stays unset and the
            // dialog is not opened.
            if (transactionValues != null)
            {
                if (transactionValues.Count > 0)
                {
                    tc.hData.Transaction = transactionValues[0];
                }
            }
            if (tc.hData.Transaction != null)
            {
                // The module is copied from the chosen transaction and shown in the combo, so the
                // locked selector displays the right value.
                tc.hData.Module = tc.hData.Transaction.Module;
                tc.comboModule.Text = tc.hData.Module;
            }
            // UserRole.Id is read when the settings are loaded, so this call must yield a non-null
            // role whenever a transaction was found.
            tc.hData.UserRole = new GarlaRex.Helpers.ConfigurationHelper().GetUserRoleData(tc.headerUserslist, tc.comboUserRole);
            // Disabling the three selectors keeps the dialog tied to the preselected module,
            // transaction and role.
            tc.spModule.IsEnabled = false;
            tc.spTransaction.IsEnabled = false;
            tc.spUserRole.IsEnabled = false;
            tc.btnClear.Visibility = System.Windows.Visibility.Collapsed;
            // Save As is hidden in this overload; the overload that takes saveAs leaves its
            // visibility unchanged.
            tc.btnSaveAs.Visibility = System.Windows.Visibility.Collapsed;
            tc.dgHeaderConfig.MinHeight = 150;
            tc.dgBodyConfig.MinHeight = 180;
            // This return comes after the controls have been set up, so no window opens and
            // refreshClicked is left as it was.
            if (tc.hData.Transaction == null)
            {
                return;
            }
            // The header and body settings are loaded before the window is built, so the grids are
            // filled when the dialog first appears.
            tc.GettingConfigurationValuesOfSelectedTransactionNew(tc.hData.Transaction.MenuItemId, tc.hData.UserRole.Id);
            GarlaRex.ControlFactory.CustomWindow cw = new GarlaRex.ControlFactory.CustomWindow(tc, String.Empty, "Close", "Transaction Configuration");
            cw.Title = "Transaction Configuration";
            cw.Height = 1000;
            cw.Width = 1250;
            // ShowDialog blocks until the window closes, so saveClicked is read only after the
            // user has finished editing.
            cw.ShowDialog();
            if (tc.saveClicked)
            {
                // refreshClicked is true only while AssignScreenToContentPanel rebuilds the
                // screen, and it is reset right afterwards whether or not the user saved.
                LoginUserSession.refreshClicked = true;
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
            LoginUserSession.refreshClicked = false;
        }

        /// <summary>
        /// Follows the same steps as the two-argument overload, except that btnSaveAs keeps its
        /// current visibility.
        /// </summary>
        public void ConfigurationInTransactions(FusilMenuItemData fmData, System.Windows.Controls.UserControl uc, int saveAs)
        {
            GarlaRex.ControlFactory.TransactionConfiguration tc = new GarlaRex.ControlFactory.TransactionConfiguration(uc);
            var transactionValues = tc.headerTransactionsList.Where(x => x.MenuItemId == fmData.MenuItemId).ToList();
            if (transactionValues != null)
            {
                if (transactionValues.Count > 0)
                {
                    tc.hData.Transaction = transactionValues[0];
                }
            }
            if (tc.hData.Transaction != null)
            {
                tc.hData.Module = tc.hData.Transaction.Module;
                tc.comboModule.Text = tc.hData.Module;
            }
            tc.hData.UserRole = new GarlaRex.Helpers.ConfigurationHelper().GetUserRoleData(tc.headerUserslist, tc.comboUserRole);
            tc.spModule.IsEnabled = false;
            tc.spTransaction.IsEnabled = false;
            tc.spUserRole.IsEnabled = false;
            tc.btnClear.Visibility = System.Windows.Visibility.Collapsed;
            tc.dgHeaderConfig.MinHeight = 150;
            tc.dgBodyConfig.MinHeight = 180;
            if (tc.hData.Transaction == null)
            {
                return;
            }
            // Runs only when a transaction was matched, for the same reason as in the other
            // overload.
            tc.GettingConfigurationValuesOfSelectedTransactionNew(tc.hData.Transaction.MenuItemId, tc.hData.UserRole.Id);
            GarlaRex.ControlFactory.CustomWindow cw = new GarlaRex.ControlFactory.CustomWindow(tc, String.Empty, "Close", "Transaction Configuration");
            cw.Title = "Transaction Configuration";
            cw.Height = 1000;
            cw.Width = 1250;
            cw.ShowDialog();
            if (tc.saveClicked)
            {
                LoginUserSession.refreshClicked = true;
                // The screen is rebuilt for fmData's menu item, which is the same item used to
                // pick the transaction.
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
            LoginUserSession.refreshClicked = false;
        }

        /// <summary>
        /// Walks the visible StackPanels of the header. A panel is checked when its first child is
        /// a CustomLabel whose IsConfigurable is false. The first input that fails is tinted
        /// LightYellow and false is returned, so only one control is highlighted per call.
        /// </summary>
        public bool DoUserRequiredHeaderValidation(System.Windows.Controls.WrapPanel wpHeader)
        {
            foreach (var item in wpHeader.Children)
            {
                if (item is System.Windows.Controls.StackPanel)
                {
                    System.Windows.Controls.StackPanel sp = item as System.Windows.Controls.StackPanel;
                    // Hidden panels are never checked, even when their label marks them as
                    // required.
                    if (sp.Visibility == System.Windows.Visibility.Visible)
                    {
                        // The break at the end of this loop means only the first child is taken as
                        // the label. A panel whose first child is not a CustomLabel is skipped
                        // entirely.
                        foreach (var label in sp.Children)
                        {
                            if (label is CustomLabel)
                            {
                                if (!(label as CustomLabel).IsConfigurable)
                                {
                                    // All children are scanned again, including the label itself,
                                    // which matches none of the control types below.
                                    foreach (var control in sp.Children)
                                    {
                                        if (control is DecimalTextBox)
                                        {
                                            // Empty text passes; only text that parses to zero
                                            // fails. For example, "" passes, "0.00" fails, and
                                            // "abc" passes because TryParse returns false.
                                            if (!string.IsNullOrEmpty((control as DecimalTextBox).Text))
                                            {
                                                decimal resultDecimal = 0;
                                                if (Decimal.TryParse((control as DecimalTextBox).Text, out resultDecimal))
                                                {
                                                    if (resultDecimal == 0)
                                                    {
                                                        (control as DecimalTextBox).Background = System.Windows.Media.Brushes.LightYellow;
                                                        return false;
                                                    }
                                                }
                                            }
                                        }
                                        else if (control is CustomTextBox)
                                        {
                                            // Text is trimmed first, so a value of only spaces
                                            // counts as empty. Text must not be null here.
                                            if (string.IsNullOrEmpty((control as CustomTextBox).Text.Trim()))
                                            {
                                                (control as CustomTextBox).Background = System.Windows.Media.Brushes.LightYellow;
                                                return false;
                                            }
                                        }
                                        else if (control is CustomComboBox)
                                        {
                                            // A SelectedIndex of -1 means nothing is selected,
                                            // which fails a required combo.
                                            if ((control as CustomComboBox).SelectedIndex == -1)
                                            {
                                                (control as CustomComboBox).Background = System.Windows.Media.Brushes.LightYellow;
                                                return false;
                                            }
                                        }
                                        else if (control is CustomPartyComboBox)
                                        {
                                            // Party combos use the same rule: no selection fails.
                                            if ((control as CustomPartyComboBox).SelectedIndex == -1)
                                            {
                                                (control as CustomPartyComboBox).Background = System.Windows.Media.Brushes.LightYellow;
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }
            // Reached only when no checked control failed, including when the panel holds no
            // panels at all.
            return true;
        }

        /// <summary>
        /// Checks every row of bodyDataSource, including the last, unlike
        /// DoUserRequiredBodyValidation. For each public property whose name is a key in
        /// columnNameAndType, a Decimal property fails when it is zero and any other property fails
        /// when its value string is null or empty. False is returned at the first failing row and
        /// column.
        /// </summary>
        public bool DoUserRequiredBodyValidationForReadOnlyBody(EntryDataGrid dgBody, IEnumerable<object> bodyDataSource, int bodyDataSourceCount, Dictionary<string, string> columnNameAndType)
        {
            foreach (var row in bodyDataSource)
            {
                if (columnNameAndType.Count > 0)
                {
                    // The properties are read for each row, so rows of different types are each
                    // checked against their own properties.
                    System.Reflection.PropertyInfo[] propertyinfo = row.GetType().GetProperties();
                    foreach (System.Reflection.PropertyInfo info in propertyinfo)
                    {
                        // Columns are matched by exact, case-sensitive property name against the
                        // dictionary keys; the dictionary values are not read.
                        var result = columnNameAndType.Where(x => x.Key.Equals(info.Name.ToString())).ToList();
                        if (result != null)
                        {
                            if (result.Count > 0)
                            {
                                var imagePropertyType = info.PropertyType.Name.ToString();
                                // The check compares the type name, so only plain decimal
                                // properties take the numeric branch. A decimal? property has the
                                // type name "Nullable`1" and is checked as a string instead.
                                if (imagePropertyType.Equals("Decimal"))
                                {
                                    var value = GetPropertyValue(row, result[0].Key);
                                    // GetPropertyValue returns a string. Convert.ToDecimal turns a
                                    // null string into 0, so a null value fails like "0.00". Text
                                    // that is not a number throws FormatException, which is not
                                    // caught here.
                                    if (Convert.ToDecimal(value) == 0)
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    string resultStr = GetPropertyValue(row, result[0].Key);
                                    // Null or empty fails; a value of only whitespace passes.
                                    if (string.IsNullOrEmpty(resultStr))
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the same column rules as the read-only variant but skips the final row. A row is
        /// checked only while its 1-based position is below bodyDataSourceCount. With 5 rows and a
        /// count of 5, rows 1 to 4 are checked. A count of 0 or 1 checks no rows and returns true.
        /// </summary>
        public bool DoUserRequiredBodyValidation(EntryDataGrid dgBody, IEnumerable<object> bodyDataSource, int bodyDataSourceCount, Dictionary<string, string> columnNameAndType)
        {
            int count = 0;
            foreach (var row in bodyDataSource)
            {
                count++;
                // The count is incremented before the comparison, so the row at position
                // bodyDataSourceCount and any rows after it are skipped.
                if (count < bodyDataSourceCount)
                {
                    if (columnNameAndType.Count > 0)
                    {
                        System.Reflection.PropertyInfo[] propertyinfo = row.GetType().GetProperties();
                        foreach (System.Reflection.PropertyInfo info in propertyinfo)
                        {
                            var result = columnNameAndType.Where(x => x.Key.Equals(info.Name.ToString())).ToList();
                            if (result != null)
                            {
                                if (result.Count > 0)
                                {
                                    var imagePropertyType = info.PropertyType.Name.ToString();
                                    if (imagePropertyType.Equals("Decimal"))
                                    {
                                        var value = GetPropertyValue(row, result[0].Key);
                                        if (Convert.ToDecimal(value) == 0)
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        string resultStr = GetPropertyValue(row, result[0].Key);
                                        if (string.IsNullOrEmpty(resultStr))
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Like DoUserRequiredBodyValidation, it skips rows from position bodyDataSourceCount
        /// onward. It also exempts any row whose IsFQ property parses to the integer 1; all other
        /// rows must pass the same zero and empty checks.
        /// </summary>
        public bool DoUserRequiredBodyValidationForFreeQtyUsingTransactions(EntryDataGrid dgBody, IEnumerable<object> bodyDataSource, int bodyDataSourceCount, Dictionary<string, string> columnNameAndType)
        {
            int count = 0;
            foreach (var row in bodyDataSource)
            {
                count++;
                if (count < bodyDataSourceCount)
                {
                    if (columnNameAndType.Count > 0)
                    {
                        bool isFq = false;
                        // GetProperty returns null when the row type has no IsFQ property, and
                        // such rows are checked normally.
                        System.Reflection.PropertyInfo isFqPropertyInfo = row.GetType().GetProperty("IsFQ");
                        if (isFqPropertyInfo != null)
                        {
                            int resIsFq = 0;
                            // The value is converted with ToString, so a null IsFQ throws here.
                            // Values 1 and "1" exempt the row, while "true" fails TryParse and the
                            // row is still checked.
                            if (Int32.TryParse(isFqPropertyInfo.GetValue(row, null).ToString(), out resIsFq))
                            {
                                if (resIsFq == 1)
                                {
                                    isFq = true;
                                }
                            }
                        }
                        // Rows that are not exempt run the same name-matched column checks as the
                        // other body validations.
                        if (isFq == false)
                        {
                            System.Reflection.PropertyInfo[] propertyinfo = row.GetType().GetProperties();
                            foreach (System.Reflection.PropertyInfo info in propertyinfo)
                            {
                                var result = columnNameAndType.Where(x => x.Key.Equals(info.Name.ToString())).ToList();
                                if (result != null)
                                {
                                    if (result.Count > 0)
                                    {
                                        var imagePropertyType = info.PropertyType.Name.ToString();
                                        if (imagePropertyType.Equals("Decimal"))
                                        {
                                            var value = GetPropertyValue(row, result[0].Key);
                                            if (Convert.ToDecimal(value) == 0)
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            string resultStr = GetPropertyValue(row, result[0].Key);
                                            if (string.IsNullOrEmpty(resultStr))
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Sends the currency, the rate type and the date formatted as yyyy-MM-dd, with no time
        /// part. An empty result returns 1. Each returned child element supplies an ExchangeRate,
        /// and the last one wins. The method returns 0 when the root has no children or when any
        /// step throws.
        /// </summary>
        public decimal GetExchangeRate(long currencyId, long exchangeRateTypeId, DateTime date)
        {
            decimal exchangeRate = 0;
            try
            {
                XElement currenyExchangeRateData = new XElement("CompanyInfo",
                                                    new XAttribute("CurrencyId", currencyId),
                                                    new XAttribute("ExchangeRateTypeId", exchangeRateTypeId), new XAttribute("Date", date.ToString("yyyy-MM-dd"))
                                                    );
                string companyCurrIdResult = dch.GetResultFromDataBase(SPName.GetExchangeRate.ToString(), currenyExchangeRateData, TransType.GetCurrencyExchangeRate.ToString());
                if (!String.IsNullOrEmpty(companyCurrIdResult))
                {
                    XElement companyXelement = XElement.Parse(companyCurrIdResult);
                    // With several child elements the rate is overwritten each time, so only the
                    // last row's value is returned.
                    foreach (var item in companyXelement.Elements())
                    {
                        // A missing ExchangeRate attribute throws NullReferenceException, which
                        // the catch turns into a return value of 0 (or the rate from an earlier
                        // row).
                        exchangeRate = Convert.ToDecimal(item.Attribute("ExchangeRate").Value);
                    }
                }
                else
                {
                    // An empty result defaults the rate to 1, while an exception still leaves 0.
                    exchangeRate = 1;
                }
            }
            catch { }
            return exchangeRate;
        }

        /// <summary>
        /// Asks the database for the company currency id and passes the CompanyCurrencyId of the
        /// last child element to lh.GetCommonMstData. An empty result or any exception returns a
        /// new, empty CommonMstData rather than null.
        /// </summary>
        public CommonMstData GetCompanyCurrency()
        {
            CommonMstData commonMstData = new CommonMstData();
            try
            {
                XElement companyXml = new XElement("CompanyInfo");
                string companyCurrIdResult = dch.GetResultFromDataBase(SPName.GetCurrIdForTransactions.ToString(), companyXml, TransType.GetCurrencyIdForTransactions.ToString());
                if (!String.IsNullOrEmpty(companyCurrIdResult))
                {
                    XElement companyXelement = XElement.Parse(companyCurrIdResult);
                    foreach (var item in companyXelement.Elements())
                    {
                        commonMstData = lh.GetCommonMstData(item.Attribute("CompanyCurrencyId").Value);
                    }
                }
            }
            catch { }
            return commonMstData;
        }


        /// <summary>
        /// Works like GetCompanyCurrency, but uses the company-info check and also returns
        /// AccountingYearFromDate through date. Currency and date are assigned in turn, so if the
        /// date conversion throws, the currency is kept and date stays DateTime.Now or the previous
        /// row's value.
        /// </summary>
        public CommonMstData GetCompanyCurrencyForOpeningStock(out DateTime date)
        {
            // An out parameter must be assigned on every path, so it starts as the current time
            // and keeps that value when nothing is returned.
            date = DateTime.Now;
            CommonMstData commonMstData = new CommonMstData();
            try
            {
                XElement companyXml = new XElement("CompanyInfo");
                string companyCurrIdResult = dch.GetResultFromDataBase(SPName.CheckCompanyInfoExist.ToString(), companyXml, TransType.CheckCompanyInfoExists.ToString());
                if (!String.IsNullOrEmpty(companyCurrIdResult))
                {
                    XElement companyXelement = XElement.Parse(companyCurrIdResult);
                    foreach (var item in companyXelement.Elements())
                    {
                        commonMstData = lh.GetCommonMstData(item.Attribute("CompanyCurrencyId").Value);
                        date = Convert.ToDateTime(item.Attribute("AccountingYearFromDate").Value);
                    }
                }
            }
            catch { }
            return commonMstData;
        }

        /// <summary>
        /// Has no try block, so a malformed result makes Parse throw to the caller. An empty or
        /// null result returns null; otherwise the parsed root is returned.
        /// </summary>
        public XElement GetCompanyInfo()
        {
            XElement companyXml = new XElement("CompanyInfo");
            string companyCurrIdResult = dch.GetResultFromDataBase(SPName.CheckCompanyInfoExist.ToString(), companyXml, TransType.CheckCompanyInfoExists.ToString());
            if (!String.IsNullOrEmpty(companyCurrIdResult))
            {
                XElement optionsList = XElement.Parse(companyCurrIdResult);
                if (optionsList != null)
                    return optionsList;
            }
            else
                return null;
            return null;
        }

        /// <summary>
        /// Builds one PartyDiscountsData for each child element of the result. An empty result
        /// returns an empty list, never null. A missing attribute or a bad value throws, and
        /// because there is no catch, the exception reaches the caller.
        /// </summary>
        public List<PartyDiscountsData> GetPartyWiseDiscounts()
        {
            List<PartyDiscountsData> partyDiscountsList = new List<PartyDiscountsData>();
            XElement partyDiscountsXml = new XElement("PartyBillDiscounts");
            string partyDiscountsResult = dch.GetResultFromDataBase(SPName.PartyBillDiscounts.ToString(), partyDiscountsXml, TransType.GetPartyWiseDiscounts.ToString());
            if (!String.IsNullOrEmpty(partyDiscountsResult))
            {
                XElement partyDiscountsXelement = XElement.Parse(partyDiscountsResult);
                foreach (var item in partyDiscountsXelement.Elements())
                {
                    PartyDiscountsData partyDiscount = new PartyDiscountsData();
                    partyDiscount.MstId = Convert.ToInt64(item.Attribute("MstId").Value);
                    // Convert.ToDateTime uses the current culture, so the returned date text must
                    // match it.
                    partyDiscount.EffectiveFrom = Convert.ToDateTime(item.Attribute("EffectiveFrom").Value);
                    partyDiscount.BillDiscRate = Convert.ToDecimal(item.Attribute("BillDiscRate").Value);
                    partyDiscountsList.Add(partyDiscount);
                }
            }
            return partyDiscountsList;
        }

        /// <summary>
        /// Both outputs start at 0. Unlike the other readers, RNo and BarcodeRNo are read from the
        /// root element itself, not from its children. A missing or non-numeric attribute leaves
        /// that value at 0. For example, a root with RNo="12" and no BarcodeRNo returns 12, with
        /// barcodeRNo set to 0.
        /// </summary>
        public int GetMaxRNoandBarcodeRNo(String vs, int vn, int _menuItemId, out int barcodeRNo)
        {
            int maxRNo = 0;
            barcodeRNo = 0;
            XElement optionXml = new XElement("Voucher",
                                    new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("VS", vs),
                                        new XAttribute("VN", vn)));
            string gotCompanyInfo = dch.GetResultFromDataBase(SPName.SelectMstIdForEdit.ToString(), optionXml, TransType.GetMaxRNoAndBarcodeRNo.ToString());
            if (!String.IsNullOrEmpty(gotCompanyInfo))
            {
                XElement optionsList = XElement.Parse(gotCompanyInfo);
                if (optionsList != null)
                {
                    if (optionsList.Attribute("RNo") != null)
                        Int32.TryParse(optionsList.Attribute("RNo").Value, out maxRNo);
                    if (optionsList.Attribute("BarcodeRNo") != null)
                        Int32.TryParse(optionsList.Attribute("BarcodeRNo").Value, out barcodeRNo);
                }
            }
            return maxRNo;
        }

        /// <summary>
        /// The raw result is converted directly. Convert.ToInt32 maps a null string to 0 and throws
        /// on text that is not a number. CheckPendingsExecutedProcess treats any non-zero value as
        /// executed.
        /// </summary>
        public int CheckPendingsExecuted(String vs, int vn, int _menuItemId)
        {
            int executed = 0;
            XElement optionXml = new XElement("Voucher",
                                    new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("VS", vs),
                                        new XAttribute("VN", vn)));
            string gotCompanyInfo = dch.GetResultFromDataBase(SPName.WoPcsSets.ToString(), optionXml, TransType.IsLinkedCheckForAdjustmentAmt.ToString());
            executed = Convert.ToInt32(gotCompanyInfo);
            return executed;
        }

        /// <summary>
        /// Appends one AccountsData element per account after the Data element; an empty
        /// accountsList sends none. The result text is returned as it is, with null turned into
        /// String.Empty.
        /// </summary>
        public string CheckTransactionExistsOrNot(int _menuItemId, string date, long branchId, List<long> accountsList)
        {
            XElement validationXml = new XElement("ValidationData",
                                    new XElement("Data",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("Date", date),
                                        new XAttribute("BranchId", branchId)));
            foreach (long accountId in accountsList)
            {
                validationXml.Add(new XElement("AccountsData",
                               new XAttribute("AccountId", accountId)));
            }
            string validationResult = dch.GetResultFromDataBase(SPName.TransactionValidations.ToString(), validationXml, TransType.CheckTransactionExistsOrNot.ToString());
            if (!String.IsNullOrEmpty(validationResult))
                return validationResult;
            else
                return String.Empty;
        }

        /// <summary>
        /// The number returned by the database is passed through; a null result becomes 0 and text
        /// that is not a number throws.
        /// </summary>
        public int CheckAdditionalDiscsAssigned(String vs, int vn, int _menuItemId)
        {
            int executed = 0;
            XElement optionXml = new XElement("Voucher",
                                    new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("VS", vs),
                                        new XAttribute("VN", vn)));
            string gotCompanyInfo = dch.GetResultFromDataBase(SPName.AddDisc_ExpenseWithDebitAccounts.ToString(), optionXml, TransType.CheckAdditionalDiscAssign.ToString());
            executed = Convert.ToInt32(gotCompanyInfo);
            return executed;
        }


        /// <summary>
        /// VoucherData carries the voucher and the set-off menu item. Two PendingData elements
        /// follow: the first holds _menuItemId itself and the second holds _pendingMenuItemId. The
        /// result is converted to int with the same null and format rules as CheckPendingsExecuted.
        /// </summary>
        public int CheckPendingsExecutedForProductionFromProductTable(String vs, int vn, int _menuItemId, int _pendingMenuItemId, int _setOffMenuItemId)
        {
            int executed = 0;
            XElement optionXml = new XElement("Voucher",
                                    new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("SetOffMenuItemId", _setOffMenuItemId),
                                        new XAttribute("VS", vs),
                                        new XAttribute("VN", vn)));
            optionXml.Add(new XElement("PendingData",
                           new XAttribute("PendingMenuItemId", _menuItemId)));
            optionXml.Add(new XElement("PendingData",
                           new XAttribute("PendingMenuItemId", _pendingMenuItemId)));

            string gotCompanyInfo = dch.GetResultFromDataBase(SPName.BankPayment.ToString(), optionXml, TransType.AvgRateCalculation.ToString());
            executed = Convert.ToInt32(gotCompanyInfo);
            return executed;
        }


        /// <summary>
        /// The request holds only the voucher series and number, with no MenuItemId. The result is
        /// converted as in the other integer checks.
        /// </summary>
        public int CheckVSAndVNExistedOrNot(String vs, int vn)
        {
            int existedOREx = 0;

            XElement optionXml = new XElement("Voucher",
                                    new XElement("VoucherData",
                                        new XAttribute("VS", vs),
                                        new XAttribute("VN", vn)));
            string gotCompanyInfo = dch.GetResultFromDataBase(SPName.InsertPCsSets.ToString(), optionXml, TransType.VsAndVnExistedOrNot.ToString());
            existedOREx = Convert.ToInt32(gotCompanyInfo);

            return existedOREx;
        }

        /// <summary>
        /// Delegates the check to CheckPendingsExecuted and returns its value unchanged.
        /// </summary>
        public int CheckPendingsExecutedProcess(String vs, int vn, int _menuItemId)
        {
            int executed = 0;
            executed = CheckPendingsExecuted(vs, vn, _menuItemId);
            if (executed != 0)
            {

                // Builds the display transaction number from the series and number, and only when
                // the check is non-zero.
                string transNo = vsdh.GetVoucherSeriesNoWithCharacter(vs, vn);
                GetLinkedTransactionWindowUC linkedTran = new GetLinkedTransactionWindowUC(transNo, false, _menuItemId);
            }
            return executed;
        }

        /// <summary>
        /// Any non-empty result counts as executed, whatever its content. For example, "0" returns
        /// 1, while null or "" returns 0.
        /// </summary>
        public int CheckPendingsExecutedForLoadSheet(String vs, int vn, int _menuItemId)
        {
            int executed = 0;
            XElement optionXml = new XElement("Voucher",
                                    new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("VS", vs),
                                        new XAttribute("VN", vn)));
            string linkeResult = dch.GetResultFromDataBase(SPName.BankPayment.ToString(), optionXml, TransType.GetLinkedIdForQuotation.ToString());
            if (!String.IsNullOrEmpty(linkeResult))
            {
                executed = 1;
            }
            else
            {
                executed = 0;
            }
            return executed;
        }

        /// <summary>
        /// Only a result of exactly 1 builds the message and the GetLinkedTransactionWindowUC;
        /// other non-zero values are returned without them. For example, 2 is returned as it is.
        /// </summary>
        public int CheckPendingsExecutedForCheques(String vs, int vn, int _menuItemId)
        {
            int executed = CheckingPendingsExecutedWithLinkedtransIdTable(vs, vn, _menuItemId);
            if (executed == 1)
            {
                string transNo = vsdh.GetVoucherSeriesNoWithCharacter(vs, vn);
                // The message embeds the display number and a line break, so it spans two lines.
                string message = "Transaction '" + transNo + "' can not be edited \n because of Cheques Status Updated.";
                GetLinkedTransactionWindowUC linkedTran = new GetLinkedTransactionWindowUC(transNo, false, message);
            }
            return executed;
        }

        /// <summary>
        /// An empty result gives 0, and non-empty text is converted to an int. Text that is not a
        /// number throws, because this method has no catch.
        /// </summary>
        public int CheckingPendingsExecutedWithLinkedtransIdTable(String vs, int vn, int _menuItemId)
        {
            int executed = 0;
            XElement optionXml = new XElement("Voucher",
                                    new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("VS", vs),
                                        new XAttribute("VN", vn)));
            string linkedIdResult = dch.GetResultFromDataBase(SPName.BankPayment.ToString(), optionXml, TransType.GetLinkedId.ToString());
            if (!String.IsNullOrEmpty(linkedIdResult))
            {
                executed = Convert.ToInt32(linkedIdResult);
            }
            return executed;
        }

    }
}
