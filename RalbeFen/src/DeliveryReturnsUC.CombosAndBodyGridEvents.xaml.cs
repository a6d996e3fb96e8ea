/*
 * Event handlers for a delivery-returns screen that keep the header combo boxes, the body grid and
 * the footer totals in step as the user edits. Changing the branch, party or date first strips
 * pending-linked rows from the body and refreshes the footer; a branch change then reloads the
 * location, storage-bin and, optionally, party and contra-account lists. Typing and key handlers
 * on each combo pass the matching master group and current branch to the helper `ch`, so that
 * lookups stay limited to the right accounts. Grid handlers decide when a blank row is appended,
 * confirm deletes and inserts, number the row headers and move footer columns to match body
 * columns. The party and party-alias combos fill each other through the `isParty`/`isPartyAlias`
 * flags.
 */
namespace RalbeFen
{
    #region References
    using DevExpress.Xpf.Grid;
    using PrivoLia;
    using PrivoLia.TransactionsModel;
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using TalleTor.Constants;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
	#endregion
	/// <summary>
	/// Interaction logic for DeliveryReturnsUC.xaml
	/// </summary>
	public partial class DeliveryReturnsUC : UserControl, TalleTor.Rules.ITransaction
    {
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The clearing runs before any list is reloaded, so rows brought in from pending
            // documents of the old branch are gone before the new branch's masters appear.
            ClearingThePendingDataByChangingBranchOrParty();

            // A null branch or an Id of 0 or below counts as no branch and gives an empty location
            // list rather than a lookup.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id); //changing the contents of "comboLocation"
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            // The list object is replaced rather than changed in place, so the combo must be given
            // the new reference here or it keeps showing the old locations.
            comboLocation.ItemsSource = _viewModel.LocationList;
            // Storage bins rely on the branch and location now in the header, so they are rebuilt
            // after the location list.
            GetStorageBinsList();

            // Reseting the following master combos to of the newly selected bracnhdata- Begin
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                 // With customer-only sales on, the party list is limited to the customer group
                 // plus cash, bank and OD accounts; otherwise the wider parties group is used. The
                 // same choice appears in the party typing and key handlers, so they search the
                 // same group this list was built from.
                 if (LoginUserOptions.ShowOnlyCustomersInSales) _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
                 else _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
                comboParty.ItemsSource = _viewModel.PartyList;
                // Contra accounts are reloaded for the same branch from the sales-return accounts
                // group, which matches the group used by the contra typing and key handlers.
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.SalesReturnAccountsGroup, MasterType.Account, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }
            // Reseting the following master combos to of the newly selected bracnhdata- End
        }

        private void GetStorageBinsList()
        {
            // A bin lookup needs a valid branch and a location Id above 0; the lookup itself is
            // keyed only on the location Id.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A party change clears pending rows the same way a branch change does, so pending
            // lines never stay attached to a different party.
            ClearingThePendingDataByChangingBranchOrParty();

            // `isPartyAlias` is true only while the alias handler is writing the party. Checking
            // it here stops that write from turning around and setting the alias again, which
            // would loop between the two combos.
            if (LoginUserOptions.EnableMasterAlias && isPartyAlias == false)
            {
                isParty = true;
                // The helper picks the alias that matches the chosen party in `comboPartyAlias`;
                // `isParty` is held true around the call so that the alias combo's own
                // SelectionChanged does nothing.
                _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty = false;
            }
        }

        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            // Filtering runs only when there is more than one row, so a grid with a single row
            // keeps it even if that row is pending-linked. Example: three rows with PendingTypeId
            // 0, 5 and 0 leave two rows, both with 0.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                // A new ObservableCollection is built, not filtered in place, so the grid's
                // ItemsSource has to be assigned again on the next line.
                _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<SalesInvoicesBodyData>((_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList()));
                dgBody.ItemsSource = _viewModel._bodyDataSource;
            }
            // Footer totals are recomputed even when no rows were removed.
            _viewModel.UpdateFooterData();
        }

        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Mirror of the party handler: `isParty` blocks this handler while the party side is
            // setting the alias, and `isPartyAlias` does the same in the other direction.
            if (LoginUserOptions.EnableMasterAlias && isParty == false)
            {
                isPartyAlias = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                isPartyAlias = false;
            }
        }

        /// <summary>
        /// A date change also discards pending-linked rows, as a branch or party change does.
        /// </summary>
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }

        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // A zero rate is turned into 1 when the box loses focus, so a cleared field acts as
            // "no conversion" and not as a multiplier of zero. Other values, negatives included,
            // are left as typed.
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The master group passed here must match the one used to build `PartyList` in the
            // branch handler, or typed searches would look outside the list shown.
            if(LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox,
               e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox,
               e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }               
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Branch lookups are not filtered by branch, so this uses the non-"ForAuto" helper
            // with no branch argument.
            ch.comboCommonMstPreviewTextInput(MstTypeId.BranchMaster, sender as ComboBox,
                e, _viewModel.BranchList, MasterType.Branch);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed search for contra accounts is limited to the sales-return accounts group
            // inside the current header branch.
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.SalesReturnAccountsGroup, sender as ComboBox,
               e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Same customer-only or all-parties choice as the typing handler, applied to
            // navigation keys in the party combo.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e,
            _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e,
            _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }                
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // This key-down search uses SalesReturnAccountsGroup, like the other contra account
            // lookups.
            ch.comboCommonMstPreviewKeyDownForAuto(new List<int> { Convert.ToInt32(MstTypeId.SalesReturnAccountsGroup) }, sender as ComboBox, e,
            _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Product key handling passes 0 in the branch slot, so product lookups are not tied to
            // the header branch.
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.IgnoreOrParkingItem, sender as ComboBox, e,
            _viewModel.ProductList, MasterType.Account, 0);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.BranchMaster, sender as ComboBox, e,
            _viewModel.BranchList, MasterType.Branch, 0);
        }

        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb != null)
            {
                // Loading is skipped while the master window is open (`accoountWindowOpened`) or
                // when `constructorOpen` is not true, so opening that window does not steal focus
                // or reload lists.
                if (constructorOpen == true && ProductComboBox.accoountWindowOpened == false)
                {
                    cmb.Focus();
                    SalesInvoicesBodyData rwData = cmb.DataContext as SalesInvoicesBodyData;
                    if (rwData != null)
                    {
                        List<CommonMstData> ls = new List<CommonMstData>();
                        // A row with no alias yet (Id 0) is given the top 50 masters as a starting
                        // list; a row that already has an alias passes an empty list, and the
                        // helper works from the current alias and `ProductAliasList`.
                        if (rwData.ProductAlias.Id == 0)
                        {
                            ls = lh.GetTop50MastersFromDataBase(MstTypeId.IgnoreOrParkingItem,
                                MasterType.ProductAlias);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cmb,
                            rwData.ProductAlias, _viewModel.ProductAliasList, ls);
                    }
                }
                // The KeyUp handler is attached every time the combo loads, including when the
                // first check fails.
                cmb.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }

        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.IgnoreOrParkingItem, sender as ComboBox,
                e, _viewModel.ProductAliasList, MasterType.ProductAlias, 0);
        }

        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.IgnoreOrParkingItem, sender as ComboBox, e,
            _viewModel.ProductAliasList, MasterType.ProductAlias, 0);
        }

        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox,
                e, _viewModel.PartyList, MasterType.ProductAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox,
               e, _viewModel.PartyList, MasterType.ProductAlias, _viewModel._headerData.Branch);
            }                
        }

        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                // Both branches pass `PartyAliasList` and the header branch; only the master group
                // differs, following the customer-only setting.
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e,
               _viewModel.PartyAliasList, MasterType.ProductAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e,
               _viewModel.PartyAliasList, MasterType.ProductAlias, _viewModel._headerData.Branch);
            }                
        }

        //Setting the focus to the current typed combobox - Begin
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Each key-up handler hands the combo to the same helper, which keeps focus on the
            // combo just typed into.
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        //Setting the focus to the current typed combobox - End

        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Records where the dragged column started; -1 means no reorder is waiting to be
            // copied to the footer.
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            // Only the first DisplayIndexChanged after a reorder acts, since `currentDisplayIndex`
            // is then set back to -1 and later events for shifted columns fail this test. Example:
            // a column dragged from 2 to 5 moves the footer column at 2 to 5.
            if (StopDisplayIndexChanging == false && currentDisplayIndex > -1)
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            // `currentDisplayIndex` is -1 right after the branch above, so
            // `StopDisplayIndexChanging` is cleared again in the same call and the next reorder
            // can go through.
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }

        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            // The footer column is found by the body column's old display index, so the two grids
            // need matching column orders before the drag for the right footer column to move.
            DataGridColumn column = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            column.DisplayIndex = newDisplayIndex;
        }

        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb != null)
            {
                // Same guard as the alias combo: no focus or list loading while `constructorOpen`
                // is not true or the master window is open.
                if (constructorOpen == true && ProductComboBox.accoountWindowOpened == false)
                {
                    cmb.Focus();
                    SalesInvoicesBodyData rwData = cmb.DataContext as SalesInvoicesBodyData;
                    if (rwData != null)
                    {
                        List<CommonMstData> ls = new List<CommonMstData>();
                        // A row with no product yet gets the top 50 product masters as a starting
                        // list; an existing product is handled by the helper against
                        // `ProductList`.
                        if (rwData.Product.Id == 0)
                        {
                            ls = lh.GetTop50MastersFromDataBase(MstTypeId.IgnoreOrParkingItem,
                                MasterType.Account);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cmb,
                            rwData.Product, ProductList, ls);
                    }
                }
                // As with the alias combo, the KeyUp handler is attached each time this combo
                // loads.
                cmb.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Product typing uses the same item group and a branch of 0, as the product key-down
            // handler does.
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.IgnoreOrParkingItem, sender as ComboBox,
                e, ProductList, MasterType.Account, 0);
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            int indx = (sender as ComboBox).TabIndex;

        }

        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {

        }

        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                // Precondition: a menu item whose MenuItemId equals the combo's TypeId must exist,
                // because `[0]` on an empty list throws. A TypeId of 0 or below skips the whole
                // method.
                LandevelMenuItemData mItem = LoginUserSession._LandevelMenuItemDataList.
                    Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                MainWindowPanelHelper mwh = new MainWindowPanelHelper();
                MainWindowPanel MW = mwh.GetMainWindow();
                if (MW != null)
                {
                    // The master screen opens in the main content panel and minimizing is turned
                    // off while it is open. The combo's type id is saved in a static field on
                    // `ProductComboBox` so it can be read after the screen closes.
                    mwh.AssignScreenToContentPanel(MW, mItem.MenuItemId);
                    MW.MinimizeContainer.IsEnabled = false;
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }

        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                // FullRow mode is set by a left click on a row-number label, so Delete removes a
                // row only after that click; in cell mode Delete goes to the grid helper.
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    var currentCell = dgBody.CurrentCell;
                    // At least one row always stays: with a single row, Delete only puts the grid
                    // back into cell mode.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        SalesInvoicesBodyData currentRow = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
                        if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?",
                            "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(currentRow);
                            // Row headers show position + 1 and are set only when rows load, so
                            // after a removal they are renumbered up to the new count.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(MessageType.Confirmation, "Row deleted successfully.");
                        }
                    }
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    SalesInvoicesBodyData currentRow = dgBody.CurrentCell.Item as SalesInvoicesBodyData;                    
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            // Every key, not only Delete, puts the grid back into cell selection, so the FullRow
            // state from a header click lasts for one key press.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
               
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // Totals are refreshed before the add-row check, so the footer includes the row just
            // edited.
            _viewModel.UpdateFooterData();
            // A blank row is added only when every existing row is complete; otherwise the user
            // stays on the unfinished line.
            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                // `e` can be null when this is called without a grid event, and then no focus is
                // moved.
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
            // The duplicate-product check runs again after any new row is added.
            _viewModel.DoNotAllowDuplicateProductsInSales();
        }

        private bool CanAddNewRow()
        {
            // Any row with no product (Id below 1) or a zero quantity blocks a new row. Example:
            // rows (product 7, qty 2) and (product 0, qty 0) return false. An empty body skips the
            // loop and goes straight to the duplicate check.
            foreach (var item in _viewModel._bodyDataSource)
            {
                if (item.Product.Id < 1 || item.Qty == 0)
                {
                    return false;
                }
            }
            // When all rows are complete, the result of the duplicate-product check decides.
            return _viewModel.DoNotAllowDuplicateProductsInSales();
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking a row-number label switches the grid to FullRow and selects the current
            // row, which prepares it for Delete or the context-menu actions.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgBody.CurrentCell;
            // Same one-row minimum as the Delete key. Unlike that path, a confirmed delete here
            // also runs the duplicate-product check.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                SalesInvoicesBodyData currentRow = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
                if (msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?",
                    "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(currentRow);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.UpdateFooterData();
                    msh.MessageBox(MessageType.Confirmation, "Row deleted successfully.");
                    _viewModel.DoNotAllowDuplicateProductsInSales();
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                SalesInvoicesBodyData currentRow = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
                // The current row must still be in the collection and the user must confirm;
                // `IndexOf` then places the new row directly above it.
                if (_viewModel._bodyDataSource.Contains(currentRow) && msh.MessageBox(MessageType.Confirmation, "Are you sure, Want To Insert the Row?",
                   "Yes", "No"))
                {
                    SalesInvoicesBodyData insertBodyRowData = new SalesInvoicesBodyData(_viewModel);
                    // The inserted row takes its contra account and executive from the header,
                    // matching the defaults of rows added at the end.
                    insertBodyRowData.ContraAccount = _viewModel._headerData.ContraAccount;
                    insertBodyRowData.Executive = _viewModel._headerData.Executive;
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(currentRow), insertBodyRowData);

                    // The helper named for deletion is reused to renumber headers after the
                    // insert.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(MessageType.Confirmation, "Row Inserted successfully.");
                }
            }
        }

        private void dgComboSalesAcc_Loaded(object sender, RoutedEventArgs e)
        {
            // This guard reads `CustomComboBox.accoountWindowOpened`, while the product combos
            // read the `ProductComboBox` field.
            if (constructorOpen == true && CustomComboBox.accoountWindowOpened == false)
            {
                ComboBox cmb = sender as ComboBox;
                if (cmb != null)
                {
                    cmb.Focus();
                    SalesInvoicesBodyData rwData = cmb.DataContext as SalesInvoicesBodyData;
                    if (rwData != null)
                    {
                        List<CommonMstData> ls = new List<CommonMstData>();
                        // A row with no contra account gets the branch-filtered sales-return
                        // accounts as a starting list; otherwise an empty list is passed with the
                        // existing account.
                        if (rwData.ContraAccount.Id == 0)
                        {
                            ls = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.SalesReturnAccountsGroup,
                                MasterType.Account, _viewModel._headerData.Branch);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cmb,
                            rwData.ContraAccount, _viewModel.ContraAccountList, ls);
                    }
                }
            }
        }

        private void dgComboSalesAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // In-grid contra combos use the same sales-return group and header branch as the
            // header contra combo.
            ch.comboCommonMstPreviewTextInput(MstTypeId.SalesReturnAccountsGroup, sender as ComboBox,
                e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
        }

        private void dgComboSalesAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.SalesReturnAccountsGroup, sender as ComboBox, e,
            _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
        }

        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ch.UnitLoadingProcessForCommonMstData(sender);
        }

        private void DataGridRNo_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // With RMA on, the context menu hides its "Insert" item, so rows can't be inserted
            // when that option is on. The match is on the exact header text.
            if (LoginUserOptions.EnableRMA)
            {
                ReportDataGridRowHeaderLabel rowHeaderLbl = sender as ReportDataGridRowHeaderLabel;
                if (rowHeaderLbl != null)
                {
                    List<MenuItem> submenuList = new List<MenuItem>();
                    var cm = rowHeaderLbl.ContextMenu;
                    if (cm != null && cm.HasItems)
                    {
                        // Each context-menu item is cast to MenuItem, so the menu is expected to
                        // hold only MenuItem entries.
                        submenuList = cm.Items.Cast<MenuItem>().ToList();
                        if (submenuList != null && submenuList.Count > 0)
                        {
                            foreach (var item in submenuList)
                            {
                                if (item.Header.ToString() == "Insert")
                                {
                                    item.Visibility = Visibility.Collapsed;
                                }
                            }
                        }

                    }
                }
            }
        }

        private void txtSerialNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                long tempPendingId = 0;
                // The first row's PendingId marks whether the body was filled from a pending
                // document; an empty grid leaves 0.
                if (_viewModel._bodyDataSource.Count > 0)
                    tempPendingId = _viewModel._bodyDataSource[0].PendingId;

                // A pending-based body with RMA on takes the pending barcode route; every other
                // case, including an empty grid, uses the plain barcode process.
                if (tempPendingId > 0 && LoginUserOptions.EnableRMA)
                    BarcodeAddingProcessForPendings();
                else
                    BarcodeAddingProcess();
            }
        }
    }
}
