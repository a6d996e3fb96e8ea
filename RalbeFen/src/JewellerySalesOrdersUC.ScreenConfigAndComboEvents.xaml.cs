/*
 * Configures the sales-order screen from stored XML settings, handles input for its header and
 * grid combo boxes, runs the grid's row commands, implements the ITransaction toolbar calls and
 * assembles the XML that is saved. Screen configuration reads the settings for the current menu
 * item and user role through ch and applies them to the header, summary, voucher display and body
 * grid. The combo handlers pass the view model's master lists, and usually the header's branch or
 * party, to shared ch helpers. Row commands change _viewModel._bodyDataSource and then renumber
 * the grid's row headers. GetXElementForSave collects separate XML sections from the view model
 * under one "Trans" root.
 */
using PrivoLia;
using PrivoLia.JewelleryModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySalesOrdersUC.xaml
    /// </summary>
    public partial class JewellerySalesOrdersUC : UserControl, ITransaction
    {
        /// <summary>
        /// Identifier and name members required by ITransaction.
        /// </summary>
        public int TransID { get; set; }
        public string TransName { get; set; }

        #region ScreenConfiguration
        /// <summary>
        /// Reads the configuration XML for the current menu item and the logged-in user's role,
        /// sets the SMS and email flags from its attributes, and applies its Header and Body
        /// elements to the screen's panels and grids.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement xresult = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);

            if (xresult != null)
            {
                // Each flag is stored as integer text, so "1" becomes 1 and then true, and "0"
                // becomes false. A non-numeric value makes Convert.ToInt32 throw a
                // FormatException. When an attribute is absent, the flag keeps the value it
                // already had.
                if (xresult.Attribute("SendSMS") != null)
                {
                    sendSMS = Convert.ToBoolean(Convert.ToInt32(xresult.Attribute("SendSMS").Value));
                }
                if (xresult.Attribute("SendEmail") != null)
                {
                    sendEmail = Convert.ToBoolean(Convert.ToInt32(xresult.Attribute("SendEmail").Value));
                }
            }

            // Without configuration XML, or with XML that has no child elements, the else branch
            // still sets up the header, summary and body, using an empty list and a null body
            // element.
            if (xresult != null && xresult.HasElements)
            {
                foreach (XElement xelem in xresult.Elements())
                {
                    if (xelem.Name.ToString() == "Header")
                    {
                        // One child list from the Header element drives the header panel, the
                        // summary panel and the voucher display. It is applied to both _headerData
                        // and _footerData, so header and summary fields share one set of settings.
                        List<XElement> xList = xelem.Elements().ToList();

                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xList, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xList, _viewModel._footerData, wpSummary);
                        ch.GetTopFieldsConfiguraion(xList, wpVoucherDisplay);

                        // Counts the header fields that the configuration left visible. The
                        // foreach casts every child of wpHeader to StackPanel, so a child of any
                        // other type throws InvalidCastException.
                        int visibleColumnCount = 0;
                        foreach (StackPanel spt in wpHeader.Children)
                        {
                            if (spt.Visibility == Visibility.Visible) { visibleColumnCount++; }
                        }
                    }
                    else if (xelem.Name.ToString() == "Body")
                    {
                        // userRequiredBodyDict is passed by ref so the helper can fill or replace
                        // the dictionary from the Body element's settings.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, xelem, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                // Applies the defaults used when there is no configuration. The body call receives
                // a null element in place of a Body node.
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._footerData, wpSummary);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
        }

        /// <summary>
        /// Maps the number of visible header fields to a MaxHeight for wpHeader in bands of four.
        /// For example, 30 fields fall in the 29 to 32 band and give 290, 40 gives 360, and 12 or
        /// fewer give 120. A count of 41 or more matches no band and leaves MaxHeight unchanged.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            // The bands are tested from the highest down. Each match returns at once, so only one
            // height is ever assigned.
            if (visibleColumnCount > 36 && visibleColumnCount < 41)
            {
                wpHeader.MaxHeight = 360; return;
            }
            if (visibleColumnCount > 32 && visibleColumnCount < 37)
            {
                wpHeader.MaxHeight = 330; return;
            }
            if (visibleColumnCount > 28 && visibleColumnCount < 33)
            {
                wpHeader.MaxHeight = 290; return;
            }
            if (visibleColumnCount > 24 && visibleColumnCount < 29)
            {
                wpHeader.MaxHeight = 260; return;
            }
            if (visibleColumnCount > 20 && visibleColumnCount < 25)
            {
                wpHeader.MaxHeight = 220; return;
            }
            if (visibleColumnCount > 16 && visibleColumnCount < 21)
            {
                wpHeader.MaxHeight = 190; return;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 17)
            {
                wpHeader.MaxHeight = 150; return;
            }
            if (visibleColumnCount < 13)
            {
                wpHeader.MaxHeight = 120; return;
            }
        }

        #endregion

        #region Header
        /// <summary>
        /// Branch lookup uses the plain common-master helpers with ReservedMstIds.None, so no
        /// branch or party is passed to them.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.MstBranch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.MstBranch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch, (long)TalleTor.Constants.ReservedMstIds.None);
        }
        /// <summary>
        /// The contra account combo searches sales accounts as the user types. Its key handling
        /// uses the sales accounts group. Both calls pass the header's branch.
        /// </summary>
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.MstSalesAccount, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.MstAccount, _viewModel._headerData.Branch);
        }
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.MstAccount, _viewModel._headerData.Branch);
        }
        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        /// <summary>
        /// LoginUserOptions.ShowOnlyCustomersInSales chooses between the customer accounts group
        /// and the wider parties group. Both groups include cash, bank and OD accounts, and the
        /// header branch goes with either one.
        /// </summary>
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.MstPartyAlias, _viewModel._headerData.Branch);
            else
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.MstPartyAlias, _viewModel._headerData.Branch);
        }
        /// <summary>
        /// Key handling for the alias combo uses the same group choice as its text input but passes
        /// PartyAliasList.
        /// </summary>
        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.MstPartyAlias, _viewModel._headerData.Branch);
            else
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.MstPartyAlias, _viewModel._headerData.Branch);
        }
        /// <summary>
        /// The party combo makes the same customer-only or all-parties choice but uses the
        /// auto-search helpers with MasterType.MstAccount.
        /// </summary>
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.MstAccount, _viewModel._headerData.Branch);
            else
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.MstAccount, _viewModel._headerData.Branch);
        }
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.MstAccount, _viewModel._headerData.Branch);
            else
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.MstAccount, _viewModel._headerData.Branch);
        }
        /// <summary>
        /// Key-up handling for auto-search combos is shared, so it needs no group, list or branch.
        /// </summary>
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion

        #region Grid
        /// <summary>
        /// Deletes the grid row that holds the current cell after the user confirms. With one row
        /// or fewer nothing is removed, so the grid never loses its last row.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource.Count > 1)
            {
                JewellerySalesInvoicesBodyData currentRow = (dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData);

                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No") == true)
                {
                    _viewModel._bodyDataSource.Remove(currentRow);

                    // After removal, row headers are renumbered for the new count, footer totals
                    // are recalculated, and the duplicate-product rule is checked again on the
                    // remaining rows.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.UpdateFooterData();
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                    _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
                }
            }
            // Resets the selection unit whether or not a row was deleted.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        /// <summary>
        /// Inserts a new row above the current one after confirmation. It requires more than one
        /// row and a current row that is in the source.
        /// </summary>
        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource.Count > 1)
            {
                JewellerySalesInvoicesBodyData currentRow = (dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData);

                if (_viewModel._bodyDataSource.Contains(currentRow) && msh.MessageBox(MessageType.Information, "Are you sure, Want To Insert the Row?", "Yes", "No") == true)
                {
                    // The new row takes the header's contra account and executive, so it starts
                    // with the same defaults as the header.
                    JewellerySalesInvoicesBodyData newRow = new JewellerySalesInvoicesBodyData(_viewModel);
                    newRow.ContraAccount = _viewModel._headerData.ContraAccount;
                    newRow.Executive = _viewModel._headerData.Executive;
                    // Insert at the current row's index pushes that row down. A current row at
                    // index 2 moves to index 3, and the new row takes index 2.
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(currentRow), newRow);

                    // Renumbers row headers for the larger count. Footer totals are not
                    // recalculated here.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(MessageType.Information, "Row Inserted successfully.");
                }
            }
        }
        private void miDeleteInValidRows_Click(object sender, RoutedEventArgs e)
        {
            DeleteRatesInvalidRows();
        }
        /// <summary>
        /// Removes every row whose Qty is zero or negative after confirmation, then appends one new
        /// empty row. For example, rows with quantities 2, 0, -1 and 0 leave the row with 2 plus
        /// one new empty row.
        /// </summary>
        private void DeleteRatesInvalidRows()
        {
            // The grid switches to full-row selection while rows are removed and is set back to
            // cell-or-row-header at the end.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel._bodyDataSource.Count > 0)
            {
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Invalid Rows?", "Yes", "No") == true)
                {
                    // The matching rows are copied with ToList before removal. Removing items
                    // while enumerating the live Where query would change the collection under its
                    // enumerator and throw.
                    List<JewellerySalesInvoicesBodyData> removedProducts = _viewModel._bodyDataSource.Where(x => x.Qty <= 0).ToList();
                    if (removedProducts.Count > 0)
                    {
                        foreach (JewellerySalesInvoicesBodyData item in removedProducts)
                        {
                            _viewModel._bodyDataSource.Remove(item);
                        }

                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);

                        // The empty row is added only when something was removed, so a grid with
                        // no invalid rows gains no extra row.
                        _viewModel._bodyDataSource.Add(new JewellerySalesInvoicesBodyData(_viewModel));
                        msh.MessageBox(MessageType.Information, "Invalid rows deleted successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "There is no Invalid Rows.");
                    }
                }
            }

            // Runs on every path, including a declined prompt, so the grid is never left in
            // full-row mode and gets keyboard focus back.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgBody.Focus();
        }
        #endregion

        #region Body
        #region Unit
        #endregion

        #region ProductAlias
        /// <summary>
        /// Fills the product alias combo when it loads. This only happens while constructorOpen is
        /// true and ProductComboBox reports no account window open.
        /// </summary>
        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (constructorOpen && ProductComboBox.accoountWindowOpened == false)
                {
                    cb.Focus();
                    // The row is read as SalesInvoicesBodyData. If the DataContext is not of that
                    // type, the combo gets focus but its list is not loaded.
                    SalesInvoicesBodyData row = cb.DataContext as SalesInvoicesBodyData;
                    if (row != null)
                    {
                        List<PrivoLia.CommonMstData> topList = new List<PrivoLia.CommonMstData>();
                        // Only a row with no alias chosen (Id 0) gets the top 50 product alias
                        // masters. Otherwise topList stays empty and the helper works from the
                        // row's current alias.
                        if (row.ProductAlias.Id == 0)
                        {
                            topList = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.MstAllTypesProducts, TalleTor.LandevelEnums.MasterType.MstProductAlias);
                        }

                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, row.ProductAlias, _viewModel.ProductAliasList, topList);
                    }
                }
            }
        }
        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text and key handling search all product types with ReservedMstIds.None, so
            // the alias lookup does not depend on branch or party.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.MstAllTypesProducts, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.MstProductAlias, (long)TalleTor.Constants.ReservedMstIds.None);
        }
        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.MstAllTypesProducts, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.MstProductAlias, (long)TalleTor.Constants.ReservedMstIds.None);
        }
        #endregion

        #region Product
        /// <summary>
        /// Fills the product combo when it loads, under the same constructorOpen and account-window
        /// checks as the alias combo.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (constructorOpen && ProductComboBox.accoountWindowOpened == false)
                {
                    cb.Focus();
                    JewellerySalesInvoicesBodyData row = cb.DataContext as JewellerySalesInvoicesBodyData;
                    if (row != null)
                    {
                        List<PrivoLia.CommonMstData> topList = new List<PrivoLia.CommonMstData>();
                        // With party-wise products off, only an empty row (Id 0) gets the top 50
                        // products. With it on, the top list is always loaded for the header
                        // party, even when the row already has a product.
                        if (row.Product.Id == 0 && LoginUserOptions.EnablePartyWiseProducts == false)
                        {
                            topList = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.MstAllTypesProducts, TalleTor.LandevelEnums.MasterType.MstProduct);
                        }
                        else if (LoginUserOptions.EnablePartyWiseProducts == true)
                        {
                            topList = lh.GetTop50MastersFromDataBaseBasedOnParty(TalleTor.LandevelEnums.MstTypeId.MstAllTypesProducts, TalleTor.LandevelEnums.MasterType.LedgerAllComboData, _viewModel._headerData.Party);
                        }

                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, row.Product, _viewModel.ProductList, topList);
                    }
                }
            }
        }
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // With party-wise products on, the search uses LedgerAllComboData and the header
            // party's Id. With it off, it uses all products and ReservedMstIds.None.
            if (LoginUserOptions.EnablePartyWiseProducts)
                ch.MasterComboBoxPreviewTextInputNewForAuto(TalleTor.LandevelEnums.MstTypeId.MstAllTypesProducts, sender as ComboBox, e, _viewModel.ProductList, MasterType.LedgerAllComboData, _viewModel._headerData.Party.Id);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(TalleTor.LandevelEnums.MstTypeId.MstAllTypesProducts, sender as ComboBox, e, _viewModel.ProductList, MasterType.MstProduct, (long)TalleTor.Constants.ReservedMstIds.None);
        }
        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
            }

            long index = (sender as ComboBox).TabIndex;
        }
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling follows the same party-wise switch as text input, so typing and key
            // navigation search the same set.
            if (LoginUserOptions.EnablePartyWiseProducts)
                ch.ComboMastersPreviewKeyDownForAuto(TalleTor.LandevelEnums.MstTypeId.MstAllTypesProducts, sender as ComboBox, e, _viewModel.ProductList, MasterType.LedgerAllComboData, _viewModel._headerData.Party.Id);
            else
                ch.ComboMastersPreviewKeyDownForAuto(TalleTor.LandevelEnums.MstTypeId.MstAllTypesProducts, sender as ComboBox, e, _viewModel.ProductList, MasterType.MstProduct, (long)TalleTor.Constants.ReservedMstIds.None);
        }
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion
        #region SalesAccount
        /// <summary>
        /// Fills a grid row's sales account combo when it loads. Unlike the product combos, it
        /// checks the CustomComboBox account-window flag, and it checks that before casting the
        /// sender.
        /// </summary>
        private void dgComboSalesAcc_Loaded(object sender, RoutedEventArgs e)
        {
            if (constructorOpen && CustomComboBox.accoountWindowOpened == false)
            {
                ComboBox cb = sender as ComboBox;
                if (cb != null)
                {
                    cb.Focus();
                    SalesInvoicesBodyData row = cb.DataContext as SalesInvoicesBodyData;
                    if (row != null)
                    {
                        List<PrivoLia.CommonMstData> topList = new List<PrivoLia.CommonMstData>();
                        // Only a row with no contra account (Id 0) fetches sales accounts for the
                        // header branch as its starting list.
                        if (row.ContraAccount.Id == 0)
                        {
                            topList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(TalleTor.LandevelEnums.MstTypeId.MstSalesAccount, TalleTor.LandevelEnums.MasterType.MstAccount, _viewModel._headerData.Branch);
                        }

                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, row.ContraAccount, _viewModel.ContraAccountList, topList);
                    }
                }
            }
        }
        #endregion
        #region Loyalty Account
        /// <summary>
        /// Loyalty account lookups search the whole accounts group within the header branch.
        /// </summary>
        private void comboLoyalityAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, _viewModel.LoyalityAccountList, MasterType.MstAccount, _viewModel._headerData.Branch);
        }
        private void comboLoyalityAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, _viewModel.LoyalityAccountList, MasterType.MstAccount, _viewModel._headerData.Branch);
        }
        private void comboLoyalityAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion

        #region Old Gold Account
        /// <summary>
        /// Old gold account lookups are limited to the cash, bank and OD accounts group within the
        /// header branch.
        /// </summary>
        private void comboOldGoldAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox, e, _viewModel.OldGoldAccountList, MasterType.MstAccount, _viewModel._headerData.Branch);
        }
        private void comboOldGoldAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox, e, _viewModel.OldGoldAccountList, MasterType.MstAccount, _viewModel._headerData.Branch);
        }
        private void comboOldGoldAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion
        #endregion

        #region ToolBarButtons

        #region File

        /// <summary>
        /// ITransaction toolbar members pass straight through to the process methods of this
        /// partial class and return their results unchanged.
        /// </summary>
        public int SaveTransaction()
        {
            return SaveTransactionProcess();
        }

        public void EditTransaction()
        {
            EditTransactionProcess();
        }
        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }
        public bool PrintTransaction()
        {
            return PrintTransactionProcess();
        }
        public bool ReprintTransaction()
        {
            return ReprintTransactionProcess();
        }
        public bool ConfigureTransaction()
        {
            return ConfigureTransactionProcess();
        }
        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
        }
        /// <summary>
        /// Refresh and Clear both reopen the menu through ch with the current form data and differ
        /// only in which helper they call.
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }
        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }
        /// <summary>
        /// Cancel and Delete run their mechanisms and return 1, which does not depend on what the
        /// mechanism did.
        /// </summary>
        public int CancelTransaction()
        {
            CancelMechanism();
            return 1;
        }
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }
        public int ImportTransaction()
        {
            return 1;
        }
        public int GenerateStatementOfTransaction()
        {
            // The statement is requested for MenuItemId.SalesInvoice together with this screen's
            // form data.
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.SalesInvoice, _fmData);
            return 1;
        }
        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        #endregion

        #region Tools
        public int ManualVoucherTransaction()
        {
            return ManualVoucherTransactionProcess();
        }

        #endregion

        #region Common
        /// <summary>
        /// Returns the current system date and time as the transaction date and passes back the
        /// form's lock days through the out parameter.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return DateTime.Now;
        }
        #endregion

        #endregion

        #region Save Process
        /// <summary>
        /// Builds the save payload. It stamps the user, works out the voucher series, saves each
        /// row's document attachments and collects each view-model section into one "Trans"
        /// element.
        /// </summary>
        public XElement GetXElementForSave()
        {
            XElement returnResult = new XElement("Trans");
            #region Primary Data
            // Only a new transaction records the logged-in user, so an edit keeps the user who
            // first saved it.
            if (!editMode) _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // The voucher series is worked out again from the date, the voucher-series texts of
            // branch, party, executive, voucher type and contra account, and the manual voucher.
            // The current series goes in and the result replaces it.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                                 _viewModel._headerData.Branch.VoucherSeriesText,
                                 _viewModel._headerData.Party.VoucherSeriesText,
                                 _viewModel._headerData.Executive.VoucherSeriesText,
                                 _viewModel._headerData.VoucherType.VoucherSeriesText,
                                 _viewModel._headerData.ContraAccount.VoucherSeriesText,
                                 "",
                                 _viewModel._headerData.ManualVoucher,
                                 _voucherSeries);
            // The common voucher section is always built but is only added to the payload for a
            // new transaction.
            XElement _xmlCommon = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            #endregion

            XElement _xmlHeaderData = _viewModel.GetHeaderDataXElement();
            XElement _xmlPendingData = _viewModel.GetPendingDataXElementForJewellerySalesOrders();
            XElement _xmlProductsData = _viewModel.GetProductsDataXElementRowWise();
            XElement _xmlPaymentModeData = _viewModel.GetPaymentsDataXElement();
            XElement _xmlSummaryData = _viewModel.GetSummaryDataXElement();
            XElement _xmlCollectionData = _viewModel.GetCollectionDataXElement();
            XElement _xmlLedgerDataRowWise = _viewModel.GetLedgerDataXElementRowWiseForSOPayments();
            XElement _xmlStoneDetailsData = _viewModel.GetStoneDetailsBodyDataXElement();
            XElement _xmlOldGoldData = _viewModel.GetOldGoldDataXElement();
            XElement _oldGoldStoneDetailsData = _viewModel.GetoldGoldStoneDataXElemet();
            XElement _xmlDocumentationAttachment = _viewModel.GetDocumentAttachmentsDataXElementRowWise();
            // Document attachments are saved for every row except the last. With three rows, rows
            // 0 and 1 are saved and row 2 is skipped.
            for (int i = 0; i < _viewModel._bodyDataSource.Count(); i++)
            {
                JewellerySalesInvoicesBodyData item = _viewModel._bodyDataSource[i] as JewellerySalesInvoicesBodyData;
                if (i < _viewModel._bodyDataSource.Count() - 1)
                {
                    if (item.DocumentAttachmentsData != null)
                        new ConfigHelperForTrans().DocumentAttachmentDataSaving(item.DocumentAttachmentsData);
                }
            }
            // In edit mode the common voucher section is left out. Every other section is added in
            // the same order in both branches, with attachments placed after payment modes and
            // before the summary.
            if (editMode)
            {
                returnResult.Add(_xmlHeaderData, _xmlPendingData, _xmlProductsData, _xmlPaymentModeData, _xmlDocumentationAttachment, _xmlSummaryData,
             _xmlCollectionData, _xmlLedgerDataRowWise, _xmlStoneDetailsData, _xmlOldGoldData, _oldGoldStoneDetailsData);
            }
            else
            {
                returnResult.Add(_xmlCommon, _xmlHeaderData, _xmlPendingData, _xmlProductsData, _xmlPaymentModeData, _xmlDocumentationAttachment, _xmlSummaryData,
             _xmlCollectionData, _xmlLedgerDataRowWise, _xmlStoneDetailsData, _xmlOldGoldData, _oldGoldStoneDetailsData);
            }
            return returnResult;
        }
        #endregion
    }
}
