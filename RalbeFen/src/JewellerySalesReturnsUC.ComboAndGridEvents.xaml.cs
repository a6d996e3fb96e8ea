/*
 * Drives the combo boxes, the body grid and its context menu on a jewellery sales-returns screen.
 * Each selection is written into _viewModel._headerData, and the dependent lists in _viewModel and
 * the matching combo's ItemsSource are then rebuilt. A branch change cascades: locations are
 * reloaded, GetStorageBinsList rebuilds bins from branch plus location, and with branch-wise
 * accounts enabled the party and contra-account lists reload too. Key and text-input handlers pass
 * each combo, its list and a master type to ch, picking the customer-only or wider party group by
 * LoginUserOptions.ShowOnlyCustomersInSales. Finishing a dgBody row edit recomputes footer totals,
 * and a new row is appended only when CanAddNewRow accepts every existing row; dgFooter columns
 * are moved to follow dgBody reorders.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.Constants;
using GarlaRex.Helpers;
using PrivoLia;
using System.Windows.Threading;
using PrivoLia.JewelleryModel;
using TalleTor.Helpers;
using TalleTor;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;

using TalleTor.Rules;
using RalbeFen.Helpers;
using RalbeFen;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MasterType = TalleTor.LandevelEnums.MasterType;



namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySalesReturnsUC.xaml
    /// </summary>
    public partial class JewellerySalesReturnsUC : UserControl, ITransaction
    {
        #region AllComboBoxEvents

        /// <summary>
        /// Reads the branch already bound into _headerData, not e.AddedItems. A null branch, or one
        /// with Id zero or below, gets an empty location list, so comboLocation never keeps
        /// locations from a previous branch.
        /// </summary>
        void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            // ItemsSource is reassigned because LocationList now holds a new list instance.
            // Storage bins are refreshed next, since they depend on both branch and location.
            comboLocation.ItemsSource = _viewModel.LocationList;
            GetStorageBinsList();

            // Party and contra lists are filtered by branch only under this option; otherwise they
            // keep what they held before the branch changed.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                // ShowOnlyCustomersInSales selects the CustomerAccountsWithCashBankODAccounts
                // group instead of PartiesGroupWithCashBankODAccounts. The same choice is repeated
                // in the party and party-alias key handlers below.
                if(LoginUserOptions.ShowOnlyCustomersInSales) _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.Transactional, _viewModel._headerData.Branch);
                else _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Transactional, _viewModel._headerData.Branch);
                comboParty.ItemsSource = _viewModel.PartyList;

                // Contra accounts for the header are loaded with the Sales_Account type id for the
                // same branch.
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(LandevelEnums.MstTypeId.Sales_Account, MasterType.Transactional, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }

        }

        /// <summary>
        /// Applies up to three party-driven updates, each behind its own option: discount
        /// structures, the alias combo, and the header tax class.
        /// </summary>
        void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnablePartyWiseDiscStructuresInSales)
            {
                // With no party selected, the previous DiscStructureList is kept and re-bound
                // unchanged.
                if (_viewModel._headerData.Party != null) _viewModel.DiscStructureList = lh.GetPartyWiseDiscStructures(_viewModel._headerData.Party.Id);
                comboDiscStructure.ItemsSource = _viewModel.DiscStructureList;
            }

            // Skipped while isPartyAlias is set. isParty is true only for the duration of the
            // alias assignment, giving other handlers a way to see that this handler is setting
            // the alias.
            if (LoginUserOptions.EnableMasterAlias && !isPartyAlias)
            {
                isParty = true;
                _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty = false;
            }

            if (LoginUserOptions.EnablePartyWiseTaxClassesInSales)
            {
                // A cleared party, or one with Id zero or below, leaves the current header tax
                // class as it is.
                if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
                {
                    // Looks up the party's account preferences to find a configured tax class.
                    AccountPreferencesData accountPreferencesdata = new MasterPropertiesHelper().GetMstAccountPreferencesDataByGivenId(_viewModel._headerData.Party.Id);

                    if (accountPreferencesdata != null && accountPreferencesdata.TaxClass != null && accountPreferencesdata.TaxClass.Id > 0)
                    {

                        // Matches by Id, so the header holds the instance from TaxClassList. For
                        // example, a preference with tax class Id 7 and no Id 7 in the list falls
                        // back to TaxClassForConfiguration.
                        var taxClassList = _viewModel.TaxClassList.Where(x => x.Id.Equals(accountPreferencesdata.TaxClass.Id)).ToList();
                        if (taxClassList != null && taxClassList.Count > 0)
                        {
                            _viewModel._headerData.TaxClass = taxClassList[0];
                        }
                        else
                        {

                            _viewModel._headerData.TaxClass = null;
                            _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                        }
                    }
                    else
                    {
                        // If Tax class is null Then select it as default

                        _viewModel._headerData.TaxClass = null;
                        _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                    }
                }
            }
        }
        /// <summary>
        /// Bins are loaded only when branch and location are both set with positive Ids, and only
        /// the location Id is passed to ch. Any other state gives an empty list. Called after
        /// branch and location changes so bins always match the current pair.
        /// </summary>
        void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Location != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A location change affects only bins, not the location list itself.
            GetStorageBinsList();
        }

        #endregion

        #region PreviewKeyDown Functionality

        /// <summary>
        /// Typed text in the party combo goes to ch with the same group choice as the branch
        /// handler, plus the header branch.
        /// </summary>
        void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Transactional, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Transactional, _viewModel._headerData.Branch);
            }

        }

        void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Branch lookups use MasterType.Account and carry no branch argument.
            ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Account);
        }

        void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(LandevelEnums.MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Account, 0);
        }

        void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Text input for the header contra account passes the Sales_Account type id with the
            // header branch.
            ch.comboCommonMstPreviewTextInputForAuto(LandevelEnums.MstTypeId.Sales_Account, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Transactional, _viewModel._headerData.Branch);
        }


        /// <summary>
        /// Key-down for the party combo mirrors the text-input handler, using the ForAuto variant
        /// with PartyList.
        /// </summary>
        void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Transactional, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Transactional, _viewModel._headerData.Branch);
            }
        }

        void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key-down here passes the SalesAccountsGroup group, whereas text input passes the
            // Sales_Account type id.
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Transactional, _viewModel._headerData.Branch);
        }

        void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Alias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Alias, _viewModel._headerData.Branch);
            }

        }

        /// <summary>
        /// Alias key handling works on PartyAliasList with MasterType.Alias, with the group chosen
        /// by the same option.
        /// </summary>
        void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.Alias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.Alias, _viewModel._headerData.Branch);
            }

        }

        void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Key-up on the auto-complete combos is passed to ch with no list, type or branch.
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }


        /// <summary>
        /// Delete removes a row only when the grid is in FullRow mode, which a click on the row
        /// number sets. In any other mode, Delete is handed to DataGridHelper for cell-level
        /// handling.
        /// </summary>
        void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DataGridCellInfo currentDGCell = dgBody.CurrentCell;
                    // The only remaining row can't be deleted: with Count 1 no prompt is shown, so
                    // the grid keeps at least one row.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        var currentRow = (dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData);
                        if (msh.MessageBox(LandevelEnums.MessageType.Question, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            // After removal, row headers are renumbered for the new count and
                            // footer totals are recomputed from the remaining rows.
                            _viewModel._bodyDataSource.Remove(currentRow);
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.UpdateFooterData();

                            msh.MessageBox(LandevelEnums.MessageType.Question, "Row deleted successfully.");
                        }
                    }
                    // Selection goes back to cell mode and focus returns to the grid whether or
                    // not the user confirmed.
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    var currentRow = (dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData);
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            // Every key press, Delete or not, leaves the grid in CellOrRowHeader mode, so FullRow
            // selection lasts only until the next key.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based numbers: the row at index 0 is labelled "1". This handler
            // also runs for rows that are reloaded while scrolling.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Totals are updated first so they include the finished edit. A row is appended only if
        /// CanAddNewRow passes, and focus moves to its first cell only when event args exist, so
        /// callers may pass null. Any exception is shown in a message box rather than escaping the
        /// edit.
        /// </summary>
        void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            try
            {
                _viewModel.UpdateFooterData();
                if (CanAddNewRow())
                {
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                    if (e != null) DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
                }
                // The duplicate-product check runs again after the add step; its bool result is
                // not used here.
                _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }


        /// <summary>
        /// Returns false as soon as any row has product Id 0 or a Qty of zero or below, so one
        /// incomplete row blocks a new one. An empty body also returns false, because CanAdd starts
        /// false and no row sets it.
        /// </summary>
        bool CanAddNewRow()
        {
            bool CanAdd = false;
            foreach (var item in _viewModel._bodyDataSource)
            {
                if (item.Product.Id > 0 && item.Qty > 0)
                {
                    var mstGroupSubGroupData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    // Barcode counts are checked only when RMA and a row-wise barcode option are
                    // both on and bvh accepts the product's IsSerialNoProduct flag; otherwise a
                    // row with product and Qty passes.
                    if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && _viewModel.bvh.ValidationForAllBarcodeTypes(mstGroupSubGroupData.IsSerialNoProduct))
                    {
                        // Unique serial or manual barcode rows need one RMA entry per unit, and
                        // other barcode rows need exactly one. For example, Qty 3 with two RMA
                        // entries returns false.
                        if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(mstGroupSubGroupData.IsSerialNoProduct) && item.IsUnique.Equals(1))
                        {
                            if (item.Qty == item.RMADataSource.Count) CanAdd = true;
                            else return false;
                        }
                        else
                        {
                            if (item.RMADataSource.Count == 1) CanAdd = true;
                            else return false;
                        }
                    }
                    else CanAdd = true;
                }
                else return false;
            }
            // The duplicate-product check is consulted only when every row passed, and its result
            // decides the outcome.
            if (CanAdd) CanAdd = _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
            return CanAdd;
        }

        /// <summary>
        /// Clicking the row-number cell switches dgBody to FullRow selection and selects the
        /// current item, which enables row deletion from the Delete key.
        /// </summary>
        void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData;
        }

        #endregion

        #region Saving Process

        /// <summary>
        /// Returns true when there are no printable barcodes. Otherwise it returns abh's result for
        /// adding them with the header date, branch, party, barcode policy and editMode.
        /// </summary>
        bool GetBarcodesForAccountModule()
        {
            bool returnDBOperations = true;
            if (_viewModel.PrintableBCList != null && _viewModel.PrintableBCList.Count > 0)
            {
                returnDBOperations = abh.AddingBarcodesAtSaving(_viewModel._headerData.Date, _viewModel._headerData.Branch, _viewModel._headerData.Party, _viewModel._headerData.BarcodePolicyData, _viewModel.PrintableBCList, editMode);
            }

            // barcodeInstNo takes abh's value but never goes backwards. For example, a previous 12
            // and abh reporting 10 keeps 12.
            int prvBcInstNo = barcodeInstNo;
            barcodeInstNo = abh.barcodeInstNo;
            if (barcodeInstNo < prvBcInstNo) barcodeInstNo = prvBcInstNo;
            return returnDBOperations;
        }

        #endregion

        void dpExpiryDate_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TransDefaultDatePicker).Focus();
        }
        public bool Reposting()
        {
            // Returns true only if the user answers Yes to the repost prompt.
            if (msh.MessageBox(LandevelEnums.MessageType.Question, "Do you want to Repost the Transaction", "Yes", "No")) return true;
            else return false;
        }


        #region For Moving column
        void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Records where the dragged column started, so the footer column at that position can
            // be found after the move.
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            // Only the first DisplayIndexChanged after a reorder is mirrored to the footer.
            // Resetting currentDisplayIndex to -1 makes the later events, raised for columns
            // shifted by the move, fail this test.
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            // With currentDisplayIndex back at -1, the index test alone skips further events, so
            // the flag is cleared ready for the next drag.
            if (currentDisplayIndex == -1) StopDisplayIndexChanging = false;
        }

        /// <summary>
        /// Moves the footer column from the body column's old position to its new one. For example,
        /// dragging body column 2 to position 5 moves footer column 2 to 5. dgFooter must have a
        /// column at the old index.
        /// </summary>
        void ChangingDisplayIndex(int newDisplayIndex)
        {
            DataGridColumn newDisplayColumn = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            newDisplayColumn.DisplayIndex = newDisplayIndex;
        }

        #endregion

        #region Grid Context Menu Items Events

        /// <summary>
        /// Context-menu delete follows the same confirm, remove, renumber and total steps as the
        /// Delete key. It also reruns the duplicate-product check, does not require FullRow mode,
        /// and does not refocus the grid.
        /// </summary>
        void miDelete_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo currentDGCell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                var currentRow = (dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData);
                if (msh.MessageBox(LandevelEnums.MessageType.Question, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(currentRow);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.UpdateFooterData();

                    msh.MessageBox(LandevelEnums.MessageType.Question, "Row deleted successfully.");
                    _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Inserts a blank row above the current one, copying the header contra account and
        /// executive into it. It needs at least two rows and a current item that belongs to the
        /// body list.
        /// </summary>
        void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo currentDGCell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                var currentRow = (dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData);
                if (_viewModel._bodyDataSource.Contains(currentRow) && msh.MessageBox(LandevelEnums.MessageType.Question, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    JewellerySalesInvoicesBodyData item = new JewellerySalesInvoicesBodyData(_viewModel);
                    item.ContraAccount = _viewModel._headerData.ContraAccount;
                    item.Executive = _viewModel._headerData.Executive;
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(currentRow), item);

                    // Row headers are renumbered for the new count with the same helper used after
                    // deletion.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(LandevelEnums.MessageType.Question, "Row Inserted successfully.");
                }
            }
        }

        void miEdit_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo currentDGCell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                var currentRow = (dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData);
                if (currentRow.FromAddProductsWindow == true)
                {
                }
            }
        }

        void dgComboSalesAcc_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs only while constructorOpen is true and CustomComboBox.accoountWindowOpened is
            // false. It focuses the cell combo and passes the row's current contra account, the
            // shared list and any freshly fetched list to ch.
            if (constructorOpen && !CustomComboBox.accoountWindowOpened)
            {
                ComboBox cmbMaster = sender as ComboBox;
                if (cmbMaster != null)
                {
                    cmbMaster.Focus();
                    JewellerySalesInvoicesBodyData objBodyData = cmbMaster.DataContext as JewellerySalesInvoicesBodyData;
                    if (objBodyData != null)
                    {
                        List<CommonMstData> listFromDb = new List<CommonMstData>();
                        // Only a row with no contra account (Id 0) fetches the branch's sales
                        // accounts; a row that already has one passes an empty list.
                        if (objBodyData.ContraAccount.Id == 0)
                        {
                            listFromDb = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(LandevelEnums.MstTypeId.Sales_Account, MasterType.Transactional, _viewModel._headerData.Branch);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cmbMaster, objBodyData.ContraAccount, _viewModel.ContraAccountList, listFromDb);
                    }
                }
            }
        }

        void dgComboSalesAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            // Sales-account cell combos use the Sales_Account type id with the header branch for
            // both text input and key-down.
            ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.Sales_Account, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Transactional, _viewModel._headerData.Branch);
        }

        void dgComboSalesAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(LandevelEnums.MstTypeId.Sales_Account, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Transactional, _viewModel._headerData.Branch);
        }


        void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Wholesale products use WSProductList with MasterType.Wholesale; transactional
            // products use ProductList.
            ch.ComboMastersPreviewKeyDownForAuto(LandevelEnums.MstTypeId.Product, sender as ComboBox, e, _viewModel.WSProductList, MasterType.Wholesale, 0);
        }

        void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(LandevelEnums.MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.Transactional, 0);
        }

        void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unit cell combos are set up entirely by ch from the sender.
            ch.UnitLoadingProcessForCommonMstData(sender);
        }

        /// <summary>
        /// Follows the same steps as comboProduct_Loaded, but works on ProductAlias,
        /// ProductAliasList and MasterType.Alias. The guard reads
        /// ProductComboBox.accoountWindowOpened.
        /// </summary>
        void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {

            ComboBox cmbProduct = sender as ComboBox;
            if (cmbProduct != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cmbProduct.Focus();
                    JewellerySalesInvoicesBodyData objBodyData = cmbProduct.DataContext as JewellerySalesInvoicesBodyData;
                    if (objBodyData != null)
                    {
                        List<CommonMstData> listFromDb = new List<CommonMstData>();
                        if (objBodyData.ProductAlias.Id == 0)
                        {
                            // A row with alias Id 0 gets the list lh returns for Product alias
                            // masters; otherwise an empty list is passed.
                            listFromDb = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Product, MasterType.Alias);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cmbProduct, objBodyData.ProductAlias, _viewModel.ProductAliasList, listFromDb);
                    }
                }
                cmbProduct.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }

        void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Alias text input uses the non-auto MasterComboBoxPreviewTextInputNew, while product
            // text input uses the ForAuto variant.
            ch.MasterComboBoxPreviewTextInputNew(LandevelEnums.MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.Alias, 0);
        }

        void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(LandevelEnums.MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.Alias, 0);
        }

        void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses the grid's current item, not the combo's DataContext, as the row passed to
            // ExpiryDateEnableProcess.
            JewellerySalesInvoicesBodyData currentRow = (dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData);
            ExpiryDateEnableProcess(currentRow);            
        }

        void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {

            ComboBox cmbProduct = sender as ComboBox;
            if (cmbProduct != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cmbProduct.Focus();
                    JewellerySalesInvoicesBodyData objBodyData = cmbProduct.DataContext as JewellerySalesInvoicesBodyData;
                    if (objBodyData != null)
                    {
                        List<CommonMstData> listFromDb = new List<CommonMstData>();
                        // A row without a product (Id 0) receives the list lh returns for
                        // transactional Product masters before ch fills the combo.
                        if (objBodyData.Product.Id == 0)
                        {
                            listFromDb = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Product, MasterType.Transactional);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cmbProduct, objBodyData.Product, _viewModel.ProductList, listFromDb);
                    }
                }
                cmbProduct.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }

        void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Product text input goes to the ForAuto variant with ProductList and
            // MasterType.Transactional.
            ch.MasterComboBoxPreviewTextInputNewForAuto(LandevelEnums.MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.Transactional, 0);
        }


        void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
            }
            int tabIndex = (sender as ComboBox).TabIndex;
        }

        void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }


        #endregion
    }
}
