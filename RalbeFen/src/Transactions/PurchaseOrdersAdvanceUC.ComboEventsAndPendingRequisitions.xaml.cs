/*
 * Handles keyboard and selection events for the combo boxes on a purchase-order-advance entry
 * control, and loads pending purchase requisitions into it. Key handlers pass each lookup to the
 * `ch` helper with a master-type group chosen from login options, usually scoped to the header's
 * branch. Selection handlers keep party, party alias and party alias code in step. While one
 * handler writes a linked field, it holds the isParty, isPartyAlias or isPartyAliasCode flag so
 * the other handler does not write back. Branch, party and date changes first discard pending data
 * already filled. The pending flow checks party and currency, shows a selection dialog, then fills
 * header, body and charges before refreshing the grid and totals.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseOrdersAdvanceUC.xaml
    /// </summary>
    public partial class PurchaseOrdersAdvanceUC : UserControl, ITransaction
    {
        #region Preview Key Down

        #region comboContraAccount_PreviewKeyDown
        /// <summary>
        /// When integrated inventory is enabled, the lookup uses the purchase-accounts group that
        /// includes inventory accounts; otherwise it uses the plain purchase-accounts group. Both
        /// match with Contains and are limited to the header's current branch.
        /// </summary>
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Contains, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Contains, _viewModel._headerData.Branch);
            }
        }
        #endregion

        /// <summary>
        /// Branch lookup matches with StartsWith and passes 0 as the last argument, where the party
        /// and account handlers pass the header's Branch.
        /// </summary>
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.BRANCH, sender as ComboBox, e, _viewModel.BranchList, MasterType.StartsWith, 0);
        }

        /// <summary>
        /// Focus and list loading run only while constructorOpen is set and no account window is
        /// open; the KeyUp hookup is outside that check, so it runs whenever the sender is a
        /// ComboBox.
        /// </summary>
        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    PurchaseVouchersBodyData bodyData = cb.DataContext as PurchaseVouchersBodyData;
                    if (bodyData != null)
                    {
                        List<CommonMstData> tmpList = new List<CommonMstData>();
                        // Only a row with no product alias yet (Id 0) gets the top 50
                        // product-alias masters from the database as candidates; a row that
                        // already has an alias passes an empty list.
                        if (bodyData.ProductAlias.Id == 0)
                        {
                            tmpList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.PRODUCTALIAS, MasterType.StartsWithOrContains);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, bodyData.ProductAlias, _viewModel.ProductAliasList, tmpList);
                    }
                }
                cb.KeyUp += comboProduct_KeyUp;
            }
        }

        /// <summary>
        /// Product alias typing and key navigation both match with StartsWithOrContains and pass 0
        /// as the last argument.
        /// </summary>
        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PRODUCTALIAS, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.StartsWithOrContains, 0);
        }

        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.PRODUCTALIAS, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.StartsWithOrContains, 0);
        }

        /// <summary>
        /// Typing in the party alias box searches PartyList, while the matching PreviewKeyDown
        /// handler uses PartyAliasList. With ShowOnlySuppliersInPurchase on, the search is limited
        /// to supplier accounts plus cash, bank and OD accounts.
        /// </summary>
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.StartsWithOrContains, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.StartsWithOrContains, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Same search as the party alias box: PartyList, with the group chosen by
        /// ShowOnlySuppliersInPurchase.
        /// </summary>
        private void comboPartyAliasCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.StartsWithOrContains, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.StartsWithOrContains, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Key navigation in the party alias box uses PartyAliasList, filtered by the same
        /// supplier-only option and the header's branch.
        /// </summary>
        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.StartsWithOrContains, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.StartsWithOrContains, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Key navigation in the alias code box uses PartyAliasCodeList, filtered the same way.
        /// </summary>
        private void comboPartyAliasCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasCodeList, MasterType.StartsWithOrContains, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasCodeList, MasterType.StartsWithOrContains, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Party, contra account and product combos all share the same key-up handling from the
        /// helper.
        /// </summary>
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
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

        #endregion

        #region Selection Changed

        /// <summary>
        /// Skipped while comboParty_SelectionChanged is writing the alias (isParty set).
        /// isPartyAlias is held during the update so the Party change this causes does not write
        /// the alias back.
        /// </summary>
        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias && !isParty)
            {
                isPartyAlias = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                isPartyAlias = false;
            }
        }

        /// <summary>
        /// Unlike the alias handler, this runs whether or not EnableMasterAlias is on; it is
        /// skipped only while the party handler is updating.
        /// </summary>
        private void comboPartyAliasCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isParty)
            {
                isPartyAliasCode = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAliasCode, _viewModel.PartyList, false);
                isPartyAliasCode = false;
            }
        }

        /// <summary>
        /// A date change discards pending rows already pulled in, the same as a branch or party
        /// change.
        /// </summary>
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }

        /// <summary>
        /// Pending data is cleared before anything else. The alias is synced only if master aliases
        /// are enabled and the change did not come from the alias box. The alias code is synced
        /// unless the change came from the alias code box.
        /// </summary>
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
            if (LoginUserOptions.EnableMasterAlias && !isPartyAlias)
            {
                isParty = true;
                _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty = false;
            }

            if (!isPartyAliasCode)
            {
                isParty = true;
                _viewModel._headerData.PartyAliasCode = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAliasCode, _viewModel._headerData.Party, _viewModel.PartyAliasCodeList, true);
                isParty = false;
            }

            // The party-wise tax class is applied only for a saved party (Id > 0); with no party,
            // TaxClass is left as it was.
            if (LoginUserOptions.EnablePartyWiseTaxClassesInPurchase)
            {
                if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
                {
                    var accountPreferencesdata = new MasterPropertiesHelper().GetMstAccountPreferencesDataByGivenId(_viewModel._headerData.Party.Id);
                    // The party's preferred tax class is used only if it has an Id > 0 and exists
                    // in TaxClassList. For example, a preferred class with Id 7 that is missing
                    // from the list falls back to TaxClassForConfiguration.
                    if (accountPreferencesdata != null && accountPreferencesdata.TaxClass != null && accountPreferencesdata.TaxClass.Id > 0)
                    {
                        var list = _viewModel.TaxClassList.Where(x => x.Id.Equals(accountPreferencesdata.TaxClass.Id)).ToList();
                        if (list != null && list.Count > 0)
                        {
                            _viewModel._headerData.TaxClass = list[0];
                        }
                        else
                        {
                            // TaxClass is set to null before the configured class is assigned, so
                            // the property passes through null even when the new value equals the
                            // old one.
                            _viewModel._headerData.TaxClass = null;
                            _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                        }
                    }
                    else
                    {
                        _viewModel._headerData.TaxClass = null;
                        _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                    }
                }
            }
        }

        /// <summary>
        /// Each branch change clears pending data. It then rebuilds the location list for the
        /// branch, or binds an empty list when no branch is set, and refreshes storage and transit
        /// bins.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            comboLocation.ItemsSource = _viewModel.LocationList;
            GetStorageBinsList();
            TransitBinsList();
            // With branch-wise financial accounts on, the party and contra account lists are
            // reloaded for the new branch and rebound. Contra accounts use the inventory group
            // when integrated inventory is on, otherwise the PCHACCOUNT master type.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase) _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Contains, _viewModel._headerData.Branch);
                else _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Contains, _viewModel._headerData.Branch);
                comboParty.ItemsSource = _viewModel.PartyList;
                if (LoginUserOptions.EnableIntegratedInventory) _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, MasterType.Contains, _viewModel._headerData.Branch);
                else _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PCHACCOUNT, MasterType.Contains, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
                // For an imported voucher (Import == 1), the helper is also given the new branch.
                if (_viewModel._headerData.Import == 1)
                {
                    #region --Import
                    ch.SetBranchWhenImporting(_viewModel._headerData.Branch);
                    #endregion
                }
            }            
        }

        /// <summary>
        /// A chosen location is copied onto every body row. Clearing it rebinds the combo by
        /// setting ItemsSource to null and back. Transit bins are refreshed in both cases.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                foreach (var item in _viewModel._bodyDataSource)
                {
                    item.Location = _viewModel._headerData.Location;
                }
            }
            else
            {
                comboLocation.ItemsSource = null;
                comboLocation.ItemsSource = _viewModel.LocationList;
            }
            TransitBinsList();
        }

        /// <summary>
        /// A chosen executive is copied onto every body row. Clearing it rebinds the grid's
        /// executive combo, not the header combo.
        /// </summary>
        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (var item in _viewModel._bodyDataSource)
                {
                    item.Executive = _viewModel._headerData.Executive;
                }
            }
            else
            {
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            }
        }

        /// <summary>
        /// The round-off account is reset first. Both branches then recompute each row's purchase
        /// account from that row's product preferences, so every row is refreshed whether or not a
        /// contra account is set. Each row needs a non-null Product here.
        /// </summary>
        private void comboContraAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.SetRoundoffAccountByLoginUserSession();
            if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
            {
                foreach (var item in _viewModel._bodyDataSource)
                {
                    var data = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(item.Product.Id);
                    item.SetPurchaseAccountWhenProductChanged(data);
                }
            }
            else
            {
                foreach (var item in _viewModel._bodyDataSource)
                {
                    var data = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(item.Product.Id);
                    item.SetPurchaseAccountWhenProductChanged(data);
                }
            }
        }        

        #endregion
        
        #region Button Click Events

        /// <summary>
        /// Loads pending purchase requisitions (PRQC) using the ADCPO menu item id.
        /// </summary>
        private void btnPendingPurchaseRequisition_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcessForPOA(PendingType.PRQC, Convert.ToInt32(MenuItemId.ADCPO));
        }

        #region Do Pendings Process For POA     

        /// <summary>
        /// Preconditions: party and currency must each have an Id &gt; 0, or a message is shown and
        /// nothing changes. Branch is read without a check, so it must already be set.
        /// </summary>
        private void DoPendingsProcessForPOA(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
            {
                if (_viewModel._headerData.Currency != null && _viewModel._headerData.Currency.Id > 0)
                {
                    PendingsHelper pendingsHelper = new PendingsHelper();
                    // Pendings are always fetched through the PRQC query, for any pendingType
                    // passed in; pendingType only names the dialog and the messages.
                    var list = pendingsHelper.GetPendingsDataCollectionForPRQC(_viewModel._headerData.Branch.Id, _viewModel._headerData.Party.Id, _viewModel._headerData.Currency.Id, menuItemId);
                    if (list.Count > 0)
                    {
                        PendingsWindow window = new PendingsWindow(list, pendingType.ToString());
                        window.cwin.ShowDialog();
                        // The dialog is modal. If no vouchers are selected, the form is left
                        // untouched.
                        if (window.SelectedVouchersList.Count > 0)
                        {
                            var inventoryPendingItem = GetInventoryPendingDataBySelectedVoucherNos(window.SelectedVouchersList, menuItemId);

                            bool result = true;

                            // With zero or one body row, no prompt is shown and result stays true.
                            // In edit mode the prompt is skipped and editMode is reset, so the
                            // next load asks again.
                            if (_viewModel._bodyDataSource.Count > 1)
                            {
                                if (!editMode)
                                {
                                    // When the prompt returns false, result becomes false and the
                                    // filled pending data of this pending type is cleared. result
                                    // is then passed to the body filler.
                                    if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                                    {
                                        result = false;
                                        ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                    }
                                }
                                else
                                {
                                    editMode = false;
                                }
                            }
                            // Fill order is header, body, then charges. Header and charges also
                            // receive how many vouchers were selected, and the body filler gets an
                            // empty Data element.
                            XElement tmp = new XElement("Data");
                            HeaderFillingProcessForPendings(inventoryPendingItem, window.SelectedVouchersList.Count);
                            BodyFillingValuesPOA(inventoryPendingItem, tmp, result, pendingType);
                            ChargesDeductionsFillingValuesPOA(inventoryPendingItem, window.SelectedVouchersList.Count);
                            
                            // Rows flagged NewProduct == 1 after filling go through
                            // GetBorderRowFocus.
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                if (item.NewProduct == 1)
                                {
                                    GetBorderRowFocus(item);
                                }
                            }
                            // The grid is rebound to the filled rows before footer totals and the
                            // charges summary are recomputed. The duplicate-product rule runs
                            // last, on the final row set.
                            dgBody.ItemsSource = _viewModel._bodyDataSource;
                            _viewModel.UpdateFooterData();
                            _viewModel.UpdateChargedDeductionsSummary();
                            _viewModel.DoNotAllowDuplicateProducts();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "There are no Pending " + pendingType + " for the Selected Branch '" + _viewModel._headerData.Branch.Name + "'");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the Transaction Currency");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the Party.");
            }
        }
        #endregion
        #endregion
    }
}
