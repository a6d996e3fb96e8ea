/*
 * Handles the header area of a purchase-returns entry screen: branch, location, party, alias,
 * executive, contra-account and currency combos, plus the buttons that open the manual-voucher,
 * copy, bills-adjustment, payments, charges, attachments and pending-returns dialogs. Header
 * choices flow down into the body rows held in the view model and into the lists that feed
 * dependent combos. Branch, location and storage bins form a cascade: a branch change reloads
 * locations and bins, and a location change reloads bins. Changing branch or currency drops body
 * rows that were pulled in from pending vouchers, because those rows were fetched for the earlier
 * header values. Each dialog reads the current view-model collections and, when confirmed, writes
 * its result back and asks the view model to refresh the matching summary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PrivoLia.Helpers;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using PrivoLia;
using System.Xml.Linq;
using System.Data.SqlClient;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using VoucherDataHelper = TalleTor.Helpers.VoucherDataHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Transactions
{
    public partial class PurchaseReturnsUC : UserControl, ITransaction, ITransEInv
    {
        #region ChangedPart

        #region Methods

        /// <summary>
        /// Resolves the voucher series from the menu item, date and the series text of branch,
        /// party, executive, voucher type and contra account. It then lets the user enter a voucher
        /// number by hand and either saves or prints with that number. The header is left in manual
        /// mode only for the duration of that save or print.
        /// </summary>
        private void ManuVoucherProcess()
        {
            // The series found here is only a proposal: the manual dialog below receives it and
            // may return a different one, which replaces it.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,
                                                                          _viewModel._headerData.Date,
                                                                          _viewModel._headerData.Branch.VoucherSeriesText,
                                                                          _viewModel._headerData.Party.VoucherSeriesText,
                                                                          _viewModel._headerData.Executive.VoucherSeriesText,
                                                                          _viewModel._headerData.VoucherType.VoucherSeriesText,
                                                                          _viewModel._headerData.ContraAccount.VoucherSeriesText,
                                                                          string.Empty, 0, string.Empty);
            // The returned data tells which button closed the dialog; if neither save nor print
            // was clicked, nothing in the header changes before the reset at the end.
            ManualVoucherNoData manualVoucherNo = ch.ManualVoucherProcess(_fmData, _voucherSeries,
                                                                          _viewModel._headerData.VoucherNo);
            if (manualVoucherNo.saveClicked || manualVoucherNo.printClicked)
            {
                // The number and series are copied into both the header and the form fields, so
                // the save or print path sees the same values through either route.
                _viewModel._headerData.VoucherNo = manualVoucherNo.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = manualVoucherNo.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manualVoucherNo.VoucherSeries;

                // A zero or negative number from the dialog is not used, so no save or print
                // happens, although the number and series have already been written to the header.
                if (voucherNo > 0)
                {
                    // ManualVoucher is 1 only while the save or print below runs; the lines after
                    // the block always set it back to 0.
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manualVoucherNo.saveClicked)
                    {
                        int OutPutVno = SaveTransaction();
                    }
                    else if (manualVoucherNo.printClicked)
                    {
                        bool Print = PrintTransaction();
                    }
                }
            }
            // The reset runs on every path, including cancel, so after this method the form is
            // always out of manual and edit mode with voucherNo cleared to 0.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        #endregion

        #region Events

        /// <summary>
        /// An exchange rate left at 0 when the box loses focus becomes 1. For example, clearing the
        /// field and tabbing away stores 1, so a zero rate is never left in the header.
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        /// <summary>
        /// Searches contra-account (purchase account) masters as the user types in the
        /// contra-account combo.
        /// </summary>
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A carriage return is the text WPF sends for Enter, so Enter is not handled here as
            // search text.
            if (e.Text != "\r")
            {
                if (sender is ComboBox)
                {
                    // With integrated inventory enabled, the searchable group also includes
                    // inventory accounts; otherwise only the plain purchase-accounts group is
                    // used.
                    if (LoginUserOptions.EnableIntegratedInventory)
                    {
                        // A non-null Tag marks a combo that searches configured groups: it passes
                        // BothGroupsAndMasters plus the group list built from the combo. Without a
                        // Tag, only masters are searched, filtered by the header branch.
                        if ((sender as ComboBox).Tag != null)
                        {
                            ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, MasterType.BothGroupsAndMasters, tch.PrepareConfiguredGroupList(sender as ComboBox));
                        }
                        else
                        {
                            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup,
                                                                         sender as ComboBox, e, _viewModel.PartyList, MasterType.Master,
                                                                         _viewModel._headerData.Branch);
                        }
                    }
                    else
                    {
                        if ((sender as ComboBox).Tag != null)
                        {
                            ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, MasterType.BothGroupsAndMasters, tch.PrepareConfiguredGroupList(sender as ComboBox));
                        }
                        else
                        {
                            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PurchaseAccountsGroup,
                                                                    sender as ComboBox, e, _viewModel.PartyList, MasterType.Master,
                                                                    _viewModel._headerData.Branch);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Branch search uses the branch display type and the view model's branch list, with no
        /// branch filter since the branch itself is being chosen.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.BranchDisplay, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.BranchDisplay, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch, 0);
        }

        /// <summary>
        /// Keyboard navigation for the contra-account combo. It mirrors the text-input handler's
        /// choice between inventory and plain purchase groups and between the Tag-configured and
        /// branch-filtered paths, and it uses ContraAccountList as the source list.
        /// </summary>
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)  
        {
            if (sender is ComboBox)
                {
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    if ((sender as ComboBox).Tag != null)
                        ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, MasterType.BothGroupsAndMasters, tch.PrepareConfiguredGroupList(sender as ComboBox));
                    else
                        ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup,
                                                                sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Master,
                                                                _viewModel._headerData.Branch);
                }
                else
                {
                    if ((sender as ComboBox).Tag != null)
                        ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, MasterType.BothGroupsAndMasters, tch.PrepareConfiguredGroupList(sender as ComboBox));
                    else
                        ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup,
                                                                sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Master,
                                                                _viewModel._headerData.Branch);
                }
            }
        }
        /// <summary>
        /// Key-up is passed straight to the shared auto-complete helper for this combo.
        /// </summary>
        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        /// <summary>
        /// The alias combo searches either suppliers only or all parties, in both cases together
        /// with cash, bank and OD accounts, depending on the ShowOnlySuppliersInPurchase login
        /// option.
        /// </summary>
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Key-down for the alias combo uses the same supplier-or-parties choice as text input, but
        /// navigates PartyAliasList rather than PartyList.
        /// </summary>
        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// A valid executive (non-null with Id above 0) is copied onto every body row, overwriting
        /// any executive set per row.
        /// </summary>
        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (PurchaseVouchersBodyData bodyItem in _viewModel._bodyDataSource)
                {
                    bodyItem.Executive = _viewModel._headerData.Executive;
                }
            }
            else
            {
                // When the header executive is cleared, the grid's executive column combo is
                // rebound. Setting ItemsSource to null first makes the control drop the old
                // binding before the same list is assigned again.
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            }
        }

        /// <summary>
        /// A valid location is copied onto every body row. The storage-bin list is reloaded in all
        /// cases, so clearing the location also empties the bin combo.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                foreach (PurchaseVouchersBodyData bodyItem in _viewModel._bodyDataSource)
                {
                    bodyItem.Location = _viewModel._headerData.Location;
                }
            }
            GetStorageBinsList();
        }

        /// <summary>
        /// Loads storage bins for the header location, or an empty list when branch or location has
        /// an Id of 0. Both Branch and Location must be non-null here, because their Id is read
        /// before any check.
        /// </summary>
        private void GetStorageBinsList()
        {
            if ((_viewModel._headerData.Branch.Id > 0) && (_viewModel._headerData.Location.Id > 0))
            {
                // Only the location Id is passed. The branch is part of the check above but not of
                // the lookup.
                _viewModel.StorageBinList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }

            // The combo is bound to the freshly created list, because the view-model property is
            // replaced rather than filled in place.
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }
        /// <summary>
        /// Re-applies the round-off account from the login session, then recalculates each body
        /// row's purchase account from its product's preferences. Either branch of the check does
        /// this for every row, so a changed or cleared contra account is reflected in all rows.
        /// </summary>
        private void comboContraAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.SetRoundoffAccountByLoginUserSession();
            if (_viewModel._headerData.ContraAccount!=null && _viewModel._headerData.ContraAccount.Id > 0)
            {
                foreach (PurchaseVouchersBodyData bodyItem in _viewModel._bodyDataSource)
                {
                    // One preferences lookup is made per body row, so a voucher with 20 rows makes
                    // 20 lookups. Every row's Product must be non-null.
                    ItemPreferencesData productItem = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(bodyItem.Product.Id);
                    bodyItem.SetPurchaseAccountWhenProductChanged(productItem);
                }
            }
            else
            {
                foreach (PurchaseVouchersBodyData bodyItem in _viewModel._bodyDataSource)
                {
                    ItemPreferencesData productItem = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(bodyItem.Product.Id);
                    bodyItem.SetPurchaseAccountWhenProductChanged(productItem);
                }
            }
        }

        /// <summary>
        /// When master aliases are enabled, picking an alias selects the matching party in the
        /// party combo. The step is skipped while isParty is set.
        /// </summary>
        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias && !isParty)
            {
                // isPartyAlias is true only while the party is being set from the alias, so code
                // that reads the flag during this call sees that the change came from the alias
                // combo.
                isPartyAlias = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                isPartyAlias = false;
            }
        }

        /// <summary>
        /// A branch change rebuilds everything that depends on the branch: locations, storage bins,
        /// and, when accounts are kept per branch, the party and contra-account lists. Finally it
        /// drops pending-based body rows.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                // A cleared or zero-Id branch gives an empty location list rather than keeping
                // locations from the previous branch.
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }

            comboLocation.ItemsSource = _viewModel.LocationList;
            // Bins are reloaded after the location list is replaced, using whatever location the
            // header still holds at this point.
            GetStorageBinsList();
            // Party and contra-account lists are filtered by branch only when
            // EnableBranchWiseFinancialAccounts is on. Otherwise the lists loaded earlier stay
            // bound.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Master, _viewModel._headerData.Branch);
                }
                else
                {
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Master, _viewModel._headerData.Branch);
                }
                comboParty.ItemsSource = _viewModel.PartyList;

                // With integrated inventory, contra accounts come from the purchase-plus-inventory
                // group; without it, only from the Purchase master type.
                if (LoginUserOptions.EnableIntegratedInventory)
                    _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, MasterType.Master, _viewModel._headerData.Branch);
                else
                    _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.Purchase, MasterType.Master, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }
            // Pending rows were fetched for a given branch, party and currency (see
            // DoPendingsProcess), so they are removed once the branch changes.
            ClearingThePendingDataByChangingBranchOrParty();
        }

        /// <summary>
        /// The currency Id is part of the pendings query, so a currency change also drops rows that
        /// came from pending vouchers.
        /// </summary>
        private void comboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }

        /// <summary>
        /// Keeps only body rows whose PendingTypeId is 0, meaning rows not filled from a pending
        /// voucher. For example, 5 rows of which 3 came from pending returns leave 2 rows.
        /// </summary>
        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            // With one row or none, the collection is left as it is; the footer is still
            // recalculated.
            if(_viewModel._bodyDataSource.Count>1)
            {
                // A new collection replaces the old one instead of items being removed in place,
                // so the grid must be pointed at the new instance on the next line or it would
                // keep showing the old rows.
                _viewModel._bodyDataSource=new ObservableCollection<PurchaseVouchersBodyData>((_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0))).ToList());
                dgBody.ItemsSource = _viewModel._bodyDataSource;
            }

            // Footer totals are recalculated after the rows change.
            _viewModel.UpdateFooterData();
        }

        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Keyboard navigation for the party combo. It chooses suppliers only or all parties (with
        /// cash, bank and OD accounts) from the login option, and the Tag-configured path or the
        /// branch-filtered path from whether the combo has a Tag.
        /// </summary>
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sender is ComboBox)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    if ((sender as ComboBox).Tag != null)
                    {
                        ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, (sender as ComboBox), e, MasterType.BothGroupsAndMasters, tch.PrepareConfiguredGroupList(sender as ComboBox));
                    }
                    else
                    {
                        ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Master, _viewModel._headerData.Branch);
                    }
                }
                else
                {
                    if ((sender as ComboBox).Tag != null)
                    {
                        ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, (sender as ComboBox), e, MasterType.BothGroupsAndMasters, tch.PrepareConfiguredGroupList(sender as ComboBox));
                    }
                    else
                    {
                        ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Master, _viewModel._headerData.Branch);
                    }
                }
            }
        }

        /// <summary>
        /// Party search while typing, with the same option and Tag choices as the key-down handler.
        /// Enter ("\r") is skipped so it is not treated as a search character.
        /// </summary>
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text != "\r")
            {
                if (sender is ComboBox)
                {
                    if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    {
                        if ((sender as ComboBox).Tag != null)
                        {
                            ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, MasterType.BothGroupsAndMasters, tch.PrepareConfiguredGroupList(sender as ComboBox));
                        }
                        else
                        {
                            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts,
                                                                    sender as ComboBox, e, _viewModel.PartyList, MasterType.Master,
                                                                    _viewModel._headerData.Branch);
                        }
                    }
                    else
                    {
                        if ((sender as ComboBox).Tag != null)
                        {
                            ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, MasterType.BothGroupsAndMasters, tch.PrepareConfiguredGroupList(sender as ComboBox));
                        }
                        else
                        {
                            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts,
                                                                   sender as ComboBox, e, _viewModel.PartyList, MasterType.Master,
                                                                   _viewModel._headerData.Branch);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the body of an existing voucher, identified by the series-and-number text in the
        /// copy box, into this form.
        /// </summary>
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }

        /// <summary>
        /// Splits the copy text into series and number and validates both before filling.
        /// Whitespace-only input is ignored without a message.
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                // Element 0 is taken as the series and element 1 as the number. Reading element 1
                // sits inside the try, so a result with only one element ends up at the "Invalid
                // Voucher Number." warning.
                string[] vSeriesAndvno = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());

                string voucherSeries_Copy = vSeriesAndvno[0];
                // An empty series gives the series warning without the number being looked at.
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    int voucherNo_Copy;
                    try
                    {
                        string vNo_Copy = vSeriesAndvno[1];
                        if (!string.IsNullOrEmpty(vNo_Copy))
                        {
                            // Convert.ToInt32 throws on non-numeric text or on values outside the
                            // Int32 range, and the catch turns both into the number warning.
                            voucherNo_Copy = Convert.ToInt32(vSeriesAndvno[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                            // Expiry-date handling runs only after a copy has been attempted, that
                            // is, only when both series and number passed the checks.
                            ExpiryDateForScanning();
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Warning, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Invalid Voucher Series.");
                }
            }
        }

        /// <summary>
        /// Finds the menu item that owns the series, fetches that voucher as XML, and loads it into
        /// the view model. It asks before replacing rows already entered, unless the form is in
        /// edit mode.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                int menuItemId_Copy = new VoucherHelper().GetMenuItemIdBasedOnvoucherSeriesForPurchase(voucherSeries_Copy);
                string voucherData = ch.GetCopyVNoData(menuItemId_Copy, voucherSeries_Copy, voucherNo_Copy);
                // An empty result means no voucher was found for that series and number, and the
                // user gets a warning.
                if (!string.IsNullOrEmpty(voucherData))
                {
                    // XElement.Parse throws on malformed XML, and the catch below shows that
                    // error's message.
                    XElement xElement = XElement.Parse(voucherData);
                    // Clearing is the default. The user is asked only when the body has more than
                    // one row and the form is not in edit mode.
                    bool clearData = true;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                        {
                            if (!msh.MessageBox(MessageType.Warning, "Do you want to clear the data?", "Yes", "No"))
                            {
                                clearData = false;
                            }
                        }
                        else
                        {
                            // In edit mode no question is asked, existing data is cleared, and the
                            // form leaves edit mode, so the copied voucher is treated as a new
                            // entry.
                            editMode = false;
                        }
                    }
                    // The parsed voucher is loaded with the clearData choice; the last argument is
                    // passed as false.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xElement, clearData, false);
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }

        /// <summary>
        /// Opens the bills-adjustment dialog for the selected branch, party and currency and keeps
        /// its result if the user confirms. The checks run in that order, and the first missing
        /// value stops with its own warning.
        /// </summary>
        private void DoBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        // The request XML carries branch, party, currency and the AgainstBills
                        // pending type, and is used to look up bills available for adjustment.
                        XElement reqD = new PrivoLia.Helpers.VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch,
                                                            _viewModel._headerData.Party,
                                                            PendingType.AgainstBills,
                                                            _viewModel._headerData.Currency, false);
                        // The amount offered for adjustment is Balance plus what is already
                        // Adjusted. For example, Balance 700 and Adjusted 300 give 1000, so
                        // earlier adjustments can be redone up to the full amount. The current
                        // adjustment rows are passed in so the dialog opens with them.
                        BillsAdjustment billsAdjustment = new BillsAdjustment(reqD, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted,
                                                                    editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                        // The auto-adjust choice goes into the dialog before it opens and is read
                        // back only on OK, so cancelling leaves it unchanged.
                        billsAdjustment._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
                        billsAdjustment.cwin.ShowDialog();

                        if (billsAdjustment.cwin.OKClicked)
                        {
                            _viewModel._billsAdjustmentsHeaderData.AutoAdjust = billsAdjustment._viewModel._headerData.AutoAdjust;
                            // On OK, the dialog's adjustment collection replaces this form's
                            // collection, and both summaries are recomputed.
                            _viewModel._billsAdjustmentsDataSource = billsAdjustment._viewModel._billsAdjustmentsDataSource;
                            billsAdjustment._viewModel.UpdateSummaryData();
                            _viewModel.UpdateBillsAdjustmentsSummary();
                            // atEditMode is set only when the form is in edit mode, marking that
                            // adjustments were changed during this edit.
                            if (editMode)
                            {
                                atEditMode = true;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Please Select Currency.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select Party.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please Select Branch.");
            }
        }


        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            DoPaymentsProcess();
        }


        /// <summary>
        /// Opens the payments dialog with the header exchange rate. Confirmed payments are taken
        /// back only if they pass the dialog's validation.
        /// </summary>
        private void DoPaymentsProcess()
        {
            PaymentsUC paymentsUC = new PaymentsUC(_viewModel._headerData.ExchangeRate);
            // Existing payments are handed over only when there is more than one row; otherwise
            // the dialog starts with its own empty collection.
            if (_viewModel._paymentsDataSource.Count > 1)
            {
                paymentsUC._paymentsDataSource = _viewModel._paymentsDataSource;
                paymentsUC.dgBody.ItemsSource = paymentsUC._paymentsDataSource;
            }

            paymentsUC.cwin.ShowDialog();

            if (paymentsUC.cwin.OKClicked)
            {
                // If validation fails, the earlier payments are kept, but the summary below is
                // still recalculated because OK was clicked.
                if (paymentsUC.Validation())
                {
                    _viewModel._paymentsDataSource = paymentsUC._paymentsDataSource;
                }

                _viewModel.UpdatePaymentsSummary();
            }
        }

        /// <summary>
        /// Passes the current attachments to the attachment helper and stores what it returns, so
        /// the helper's result replaces the previous data.
        /// </summary>
        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }

        /// <summary>
        /// Opens charges and deductions in a 900 by 400 window, using the header exchange rate,
        /// date and tax class.
        /// </summary>
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC chargesDeductionsUC = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1");
            CustomWindow customWindow = new CustomWindow(chargesDeductionsUC, "Ok", "Close", "Charges Deductions");
            customWindow.Width = 900;
            customWindow.Height = 400;
            // Unlike payments, existing charges are handed over whenever there is at least one
            // row.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                chargesDeductionsUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                chargesDeductionsUC.dgBody.ItemsSource = chargesDeductionsUC._chargesDeductionDataSource;
            }
            customWindow.ShowDialog();

            if (customWindow.OKClicked)
            {
                // Charges are replaced only after the dialog validates. The summary is refreshed
                // on OK either way.
                if (chargesDeductionsUC.Validation())
                {
                    _viewModel._chargesDeductionDataSource = chargesDeductionsUC._chargesDeductionDataSource;
                }

                _viewModel.UpdateChargedDeductionsSummary();
            }
        }

        /// <summary>
        /// Loads pending material returns, using the purchase material returns menu item as the
        /// source of pending vouchers.
        /// </summary>
        private void btnPendingMaterialReturns_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType.PendingMaterialReturns, Convert.ToInt32(MenuItemId.PurchaseMaterialReturns));
        }

        /// <summary>
        /// Shows the pending vouchers for the selected party, branch and currency up to the header
        /// date, and fills the body from the vouchers the user picks. Branch, party and currency
        /// are checked in that order.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        PendingsHelper pendingsHelper = new PendingsHelper();
                        // The query uses party, branch, menu item, currency and the header date as
                        // yyyyMMdd. This is why changing branch or currency clears rows that came
                        // from pendings.
                        ObservableCollection<PendingsData> pendingDataCollection = pendingsHelper.GetPendingsDataCollection(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId,
                                                                                     _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);
                        if (pendingDataCollection.Count > 0)
                        {
                            PendingsWindow pendingsWindow = new PendingsWindow(pendingDataCollection, pendingType.ToString());
                            pendingsWindow.cwin.ShowDialog();
                            // If the window closes with nothing selected, the method ends without
                            // changing the body.
                            if (pendingsWindow.SelectedVouchersList.Count > 0)
                            {
                                // Builds a request such as a PendingVouchersData element with a
                                // MenuItemId attribute, holding one VoucherData element with a
                                // VoucherNo attribute per selected voucher.
                                XElement selectedVouchersIdXElement = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));
                                foreach (string vouchers in pendingsWindow.SelectedVouchersList)
                                {
                                    XElement vouchersIdXElement = new XElement("VoucherData", new XAttribute("VoucherNo", vouchers));
                                    selectedVouchersIdXElement.Add(vouchersIdXElement);
                                }
                                //Fill Data               
                                XElement pendings = pendingsHelper.GetProductsXElementByGivenPendingsXElement(selectedVouchersIdXElement, SPName.SpGetBillWisePendingsData,TransType.PendingMaterialReturns);
                                // An empty Data element is passed as the advance-adjustment input,
                                // so no advance adjustments are applied in this fill.
                                XElement advAdjustXEle = new XElement("Data");
                                // Rows are added with the pending type, which gives them a
                                // non-zero PendingTypeId that
                                // ClearingThePendingDataByChangingBranchOrParty later uses to find
                                // them.
                                _viewModel.BodyFillingValues(pendings, advAdjustXEle, true, pendingType);
                                // The grid is rebound because the fill may replace the collection
                                // instance, then totals are updated before duplicate products are
                                // checked.
                                dgBody.ItemsSource = _viewModel._bodyDataSource;
                                _viewModel.UpdateFooterData();
                                _viewModel.DoNotAllowDuplicateProducts();
                                
                            }
                        }
                        else
                        {
                            // The message includes the enum name of the pending type and the party
                            // name.
                            msh.MessageBox(MessageType.Warning, "There are no Pending " + pendingType + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Please select the Currency.");
                        // A missing currency also moves focus to the party combo.
                        comboParty.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// Opens the search panel.
        /// </summary>
        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            Searchpanel();
        }

        #endregion
        #endregion
    }
}
