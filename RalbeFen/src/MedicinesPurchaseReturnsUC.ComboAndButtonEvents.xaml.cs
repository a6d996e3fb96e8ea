/*
 * Handles the combo box, button and voucher-flow events of the medicines purchase returns screen,
 * reading and writing the header, body and summary data held in `_viewModel`. Typing and key
 * handlers pass to `ch`, choosing a master-type group and a master type by login options.
 * Selection handlers copy header values into every body row, reload the lists that depend on the
 * branch, and drop rows taken from pendings when branch or currency changes. Button handlers open
 * modal dialogs seeded from the view model's collections; results are copied back only on OK. The
 * `editMode` and `atEditMode` fields are shared with the view, copy and manual voucher flows.
 */
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    public partial class MedicinesPurchaseReturnsUC : UserControl, ITransaction
    {
        /// <summary>
        /// Builds a ChargesDeductionsUC (constructed with true) with an extra "Ref Bill No" text
        /// column. The column is bound two-way to RefBillNo, and
        /// UpdateSourceTrigger.PropertyChanged writes each keystroke to the row at once instead of
        /// waiting for the cell to lose focus.
        /// </summary>
        private ChargesDeductionsUC GetChargesDeductionsUC()
        {
            ChargesDeductionsUC cdUc = new ChargesDeductionsUC(true);
            DataGridTextColumn dgvTxtRefBillNo = new DataGridTextColumn() { Header = "Ref Bill No", Width = 100 };
            Binding bRefBillNo = new Binding("RefBillNo") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            dgvTxtRefBillNo.Binding = bRefBillNo;
            cdUc.dgBody.Columns.Add(dgvTxtRefBillNo);
            return cdUc;
        }

        /// <summary>
        /// Asks for a voucher in a modal dialog. On OK it loads that voucher through ViewMechanism;
        /// on cancel it resets the screen with RefreshTransaction.
        /// </summary>
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow w = new NewEditTransactionWindow(this._fmData, "View Transaction");
            // Focus is set before ShowDialog, so the voucher number box has the cursor when the
            // dialog opens.
            w.txtVoucherNo.Focus();
            w.cwin.ShowDialog();

            if (w.cwin.OKClicked)
            {
                ViewMechanism(w.VoucherSeries, w.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Does nothing unless the number is positive and the series is non-empty. A non-empty
        /// result from EditProcess leaves the loaded voucher on screen in view mode; an empty
        /// result resets the screen.
        /// </summary>
        private void ViewMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string result = EditProcess(editVoucherSeries, editVoucherNo);

                // The series display is refreshed with the last voucher number whatever
                // EditProcess returned.
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);

                if (!string.IsNullOrEmpty(result))
                {
                    // The voucher is shown read-only: `editMode` is cleared and the session flag
                    // records that View was used.
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }

        /// <summary>
        /// If an edit is in progress, its values are cleared and the last-number colouring is
        /// restored first, so the manual voucher starts from a blank screen. Always returns 1.
        /// </summary>
        private int ManualVoucherTransactionProcess()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();

            return 1;
        }


        /// <summary>
        /// Works out the voucher series for a manually numbered voucher, lets the user confirm a
        /// number, then saves or prints under that number. Every header object whose
        /// VoucherSeriesText is read (branch, party, executive, voucher type, contra account) must
        /// be non-null here.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,
                                                                                         _viewModel._headerData.Date,
                                                                                         _viewModel._headerData.Branch.VoucherSeriesText,
                                                                                         _viewModel._headerData.Party.VoucherSeriesText,
                                                                                         _viewModel._headerData.Executive.VoucherSeriesText,
                                                                                         _viewModel._headerData.VoucherType.VoucherSeriesText,
                                                                                         _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, string.Empty);
            // The dialog starts from the current header number. It reports which button was used
            // and the chosen series and number.
            ManualVoucherNoData vData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);

            // Header and fields change only when save or print was clicked; closing the dialog any
            // other way changes nothing until the resets at the end.
            if (vData.saveClicked || vData.printClicked)
            {

                _viewModel._headerData.VoucherNo = vData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = vData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = vData.VoucherSeries;

                // ManualVoucher is set to 1 only for a positive number. If both flags were set,
                // save wins over print.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (vData.saveClicked)
                    {
                        int status = SaveTransaction();
                    }
                    else if (vData.printClicked)
                    {
                        bool status = PrintTransaction();
                    }
                }
            }
            // These resets run on every path. ManualVoucher, `voucherNo` and `editMode` therefore
            // never stay set after this method, and the next normal save uses automatic numbering.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        #region Combobox Events
        /// <summary>
        /// A rate of 0 left in the box becomes 1 when focus leaves. For example, clearing the field
        /// and tabbing away gives a rate of 1. Any other value is kept.
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }

        }

        /// <summary>
        /// With integrated inventory on, the purchase-accounts-with-inventory group is used;
        /// otherwise the MedicinesPurchaseAccount type id. The header branch is passed to scope the
        /// lookup.
        /// </summary>
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.EnableIntegratedInventory)
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.EnterprisewidePartWise, _viewModel._headerData.Branch);
            else
                ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.MedicinesPurchaseAccount, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.EnterprisewidePartWise, _viewModel._headerData.Branch);
        }

        /// <summary>
        /// Branches are looked up enterprise-wide, with no branch argument, because the branch is
        /// what is being chosen.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branches, sender as ComboBox, e, _viewModel.BranchList, MasterType.Enterprisewide);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branches, sender as ComboBox, e, _viewModel.BranchList, MasterType.Enterprisewide, 0);
        }

        /// <summary>
        /// The key-down path picks its group by the same inventory option as the text input handler
        /// above.
        /// </summary>
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.EnableIntegratedInventory)
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.EnterprisewidePartWise, _viewModel._headerData.Branch);
            else
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.EnterprisewidePartWise, _viewModel._headerData.Branch);

        }

        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// The ShowOnlySuppliersInPurchase option limits choices to supplier accounts; otherwise
        /// all parties. Both groups include cash, bank and OD accounts. The alias combo uses
        /// Branchwise with the header branch.
        /// </summary>
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Branchwise, _viewModel._headerData.Branch);
            else
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Branchwise, _viewModel._headerData.Branch);
        }

        /// <summary>
        /// Filters against PartyAliasList, while the text input handler above passes PartyList.
        /// </summary>
        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.Branchwise, _viewModel._headerData.Branch);
            else
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.Branchwise, _viewModel._headerData.Branch);

        }

        /// <summary>
        /// If the braceless `if` holds (a real executive with Id &gt; 0), the executive is copied
        /// to every body row. Otherwise the `else` resets the grid's executive column source to
        /// null and then back to the list, which makes WPF rebuild its items.
        /// </summary>
        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)

                foreach (MedicinesPurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                {
                    item.Executive = _viewModel._headerData.Executive;
                }
            else
            {
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            }
        }

        /// <summary>
        /// A real location (Id &gt; 0) is copied to every body row. The storage bin list is
        /// reloaded in every case, even for a cleared location.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)

                foreach (MedicinesPurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                { item.Location = _viewModel._headerData.Location; }
            GetStorageBinsList();
        }

        /// <summary>
        /// Bins load only when the branch is non-null with Id &gt; 0 and the location Id &gt; 0;
        /// Location itself must be non-null here. Only the location id is passed. In every other
        /// case an empty list is used, so the bin combo shows nothing.
        /// </summary>
        private void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
                _viewModel.StorageBinList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._headerData.Location.Id);
            else
                _viewModel.StorageBinList = new List<CommonMstData>();

            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        /// <summary>
        /// The round-off account is reset first. Then each body row's purchase account is derived
        /// again from its product's preferences. Every row therefore needs a non-null Product.
        /// </summary>
        private void comboContraAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.SetRoundoffAccountByLoginUserSession();

            foreach (MedicinesPurchaseVouchersBodyData item in _viewModel._bodyDataSource)
            {
                ItemPreferencesData preferences = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(item.Product.Id);
                item.SetPurchaseAccountWhenProductChanged(preferences);
            }
        }

        /// <summary>
        /// Runs only when master aliases are enabled and `isParty` is false. `isPartyAlias` is true
        /// only while the party is derived from the alias; if the call throws, it stays true.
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
        /// Locations are reloaded for the chosen branch, or emptied when there is none. Storage
        /// bins are reloaded after that, because they depend on the new location list.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            else
                _viewModel.LocationList = new List<CommonMstData>();

            comboLocation.ItemsSource = _viewModel.LocationList;
            GetStorageBinsList();

            // With branch-wise financial accounts, the party and contra account lists are fetched
            // again filtered by the new branch. Both combos are rebound so they show the new
            // lists.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.EnterprisewidePartWise, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.EnterprisewidePartWise, _viewModel._headerData.Branch);
                comboParty.ItemsSource = _viewModel.PartyList;

                if (LoginUserOptions.EnableIntegratedInventory)
                    _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, MasterType.EnterprisewidePartWise, _viewModel._headerData.Branch);
                else
                    _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.MedicinesPurchaseAccount, MasterType.EnterprisewidePartWise, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }
            // Rows pulled from pendings are dropped, so entries fetched for the old branch don't
            // stay in the voucher.
            ClearingThePendingDataByChangingBranchOrParty();
        }
        /// <summary>
        /// A currency change also drops rows taken from pendings, since they were fetched for the
        /// previous currency.
        /// </summary>
        private void comboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }

        /// <summary>
        /// Keeps only rows whose PendingTypeId is 0. For example, 3 rows with two from pendings
        /// leaves 1. A collection of one row is left as it is, even if that row came from pendings.
        /// Footer totals are recomputed in every case.
        /// </summary>
        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            if (_viewModel._bodyDataSource.Count > 1)
            {
                // A new collection replaces the old one, so the grid must be rebound on the next
                // line or it would keep showing the old rows.
                _viewModel._bodyDataSource = new ObservableCollection<MedicinesPurchaseVouchersBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());
                dgBody.ItemsSource = _viewModel._bodyDataSource;
            }
            _viewModel.UpdateFooterData();
        }

        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// The party combo searches EnterprisewidePartWise with the header branch; the alias combo
        /// uses Branchwise.
        /// </summary>
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.EnterprisewidePartWise, _viewModel._headerData.Branch);
            else
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.EnterprisewidePartWise, _viewModel._headerData.Branch);
        }

        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.EnterprisewidePartWise, _viewModel._headerData.Branch);
            else
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.EnterprisewidePartWise, _viewModel._headerData.Branch);
        }

        #endregion
        #region Button Events

        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }

        /// <summary>
        /// Blank input is ignored with no message. The text is split into series and number. An
        /// empty series gives "Invalid Voucher Series".
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string[] vnData = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries_Copy = vnData[0];

                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {

                    // Text that is not numeric, an int overflow, or a split with fewer than two
                    // parts lands in the catch and shows "Invalid Voucher Number". An exception
                    // from ExpiryDateForScanning also reaches this catch and shows the same
                    // message.
                    try
                    {
                        string voucherNumber = vnData[1];
                        if (!string.IsNullOrEmpty(voucherNumber))
                        {
                            Int32 voucherNo_Copy = Convert.ToInt32(vnData[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                            ExpiryDateForScanning();
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Error, "Invalid Voucher Number.");

                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Invalid Voucher Series.");

                }
            }
        }

        /// <summary>
        /// Loads another voucher's data into this screen as a copy. The menu item is derived from
        /// the typed series, so the source can belong to a different medicines purchase voucher
        /// type.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                int _menuItemId = new VoucherHelper().GetMenuItemIdBasedOnvoucherSeriesForMedicinesPurchase(voucherSeries_Copy);

                string jsonString = ch.GetCopyVNoData(_menuItemId, voucherSeries_Copy, voucherNo_Copy);
                if (!string.IsNullOrEmpty(jsonString))
                {
                    // The text returned by GetCopyVNoData is parsed as XML; malformed text throws
                    // and is shown by the catch below.
                    XElement xEle = XElement.Parse(jsonString);

                    bool valid = true;

                    // When the body holds more than one row and no edit is open, the user is asked
                    // whether to clear. Answering No sets `valid` to false, and that flag goes to
                    // the fill call. In edit mode there is no prompt; `editMode` is cleared
                    // instead, so the copied data is treated as a new voucher.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                        {
                            if (!msh.MessageBox(MessageType.Error, "Do you want to clear the data?", "Yes", "No"))
                            {
                                valid = false;
                            }
                        }
                        else
                        {
                            editMode = false;
                        }
                    }

                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEle, valid, false);
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                // Every failure is shown as an information message with the exception text.
                msh.MessageBox(MessageType.Information, ex.Message);
            }
        }

        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }

        /// <summary>
        /// Branch, party and currency are checked in that order, and only the first missing one is
        /// reported. All three header objects must be non-null.
        /// </summary>
        private void DoBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        XElement xElement = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch,
                            _viewModel._headerData.Party, TalleTor.LandevelEnums.PendingType.AgainstBill, _viewModel._headerData.Currency, false);

                        // The amount passed is Balance + Adjusted. For example, a balance of 700
                        // with 300 already adjusted gives 1000.
                        BillsAdjustment _bills = new BillsAdjustment(xElement, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                        _bills._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
                        _bills.cwin.ShowDialog();
                        // On OK, AutoAdjust and the adjustments are copied back, and the dialog's
                        // summary is updated before this screen's summary. Cancel leaves
                        // everything unchanged.
                        if (_bills.cwin.OKClicked)
                        {
                            _viewModel._billsAdjustmentsHeaderData.AutoAdjust = _bills._viewModel._headerData.AutoAdjust;
                            _viewModel._billsAdjustmentsDataSource = _bills._viewModel._billsAdjustmentsDataSource;
                            _bills._viewModel.UpdateSummaryData();
                            _viewModel.UpdateBillsAdjustmentsSummary();
                            // In edit mode, `atEditMode` records that adjustments were changed
                            // during the edit.
                            if (editMode)
                            {
                                atEditMode = true;
                            }
                        }                     
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please Select Currency.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select Party.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Branch.");
            }

        }

        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            DoPaymentsProcess();
        }

        /// <summary>
        /// The exchange rate is passed in. Existing payments are handed over only when there is
        /// more than one row; otherwise the dialog starts with its own collection.
        /// </summary>
        private void DoPaymentsProcess()
        {
            PaymentsUC pUc = new PaymentsUC(_viewModel._headerData.ExchangeRate);
            if (_viewModel._paymentsDataSource.Count > 1)
            {
                pUc._paymentsDataSource = _viewModel._paymentsDataSource;
                pUc.dgBody.ItemsSource = pUc._paymentsDataSource;
            }

            pUc.cwin.ShowDialog();
            // On OK, the payments are copied back only if the dialog validates. The summary is
            // recomputed either way.
            if (pUc.cwin.OKClicked)
            {
                if (pUc.Validation())
                {
                    _viewModel._paymentsDataSource = pUc._paymentsDataSource;
                }
                _viewModel.UpdatePaymentsSummary();
            }
        }

        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current attachment data in and stores whatever comes back.
            _viewModel._documentAttachmentsData = new RalbeFen.Helpers.ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }

        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            // Built with the header exchange rate, date and tax class, plus "1" as given.
            ChargesDeductionsUC _CDUC = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1");
            CustomWindow _cwin = new CustomWindow(_CDUC, "Ok", "Close", "Charges Deductions");

            _cwin.Width = 900;
            _cwin.Height = 400;

            // Unlike payments, existing charges are handed over as soon as there is at least one
            // row.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                _CDUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                _CDUC.dgBody.ItemsSource = _CDUC._chargesDeductionDataSource;
            }

            _cwin.ShowDialog();
            // On OK, the charges are copied back only if valid. The summary is recomputed even
            // when validation fails.
            if (_cwin.OKClicked)
            {
                if (_CDUC.Validation())
                {
                    _viewModel._chargesDeductionDataSource = _CDUC._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }

        private void btnPendingMaterialReturns_Click(object sender, RoutedEventArgs e)
        {
            // The menu item enum is converted to its int value, as DoPendingsProcess expects.
            DoPendingsProcess(PendingType.AgainstMedicinesPurchaseReturns, System.Convert.ToInt32(MenuItemId.MedPurchaseReturn_Voucher));
        }

        /// <summary>
        /// Imports products from pending vouchers of one type into the body. The same branch, party
        /// and currency checks as bills adjustment apply. A missing currency moves focus to the
        /// party combo.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {

                        PendingsHelper psh = new PendingsHelper();

                        // Pendings are matched by party, branch, menu item, currency and the
                        // header date formatted as yyyyMMdd.
                        ObservableCollection<PendingsData> pDc = psh.GetPendingsDataCollection(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);
                        if (pDc.Count > 0)
                        {
                            RalbeFen.Transactions.PendingsWindow pWin = new RalbeFen.Transactions.PendingsWindow(pDc, pendingType.ToString());
                            pWin.cwin.ShowDialog();
                            // Closing the window with nothing selected leaves the body unchanged.
                            if (pWin.SelectedVouchersList.Count > 0)
                            {
                                // The request XML has one VoucherData child per selected voucher.
                                // For example, two selections give a PendingVouchersData element
                                // with a MenuItemId attribute and two VoucherData children.
                                XElement _PendingVouchersData = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));
                                foreach (string item in pWin.SelectedVouchersList)
                                {
                                    XElement _VoucherData = new XElement("VoucherData", new XAttribute("VoucherNo", item));
                                    _PendingVouchersData.Add(_VoucherData);
                                }

                                XElement xProducts = psh.GetProductsXElementByGivenPendingsXElement(_PendingVouchersData, SPName.AllPendingsProductsByGiveninputs, TransType.PendingVouchers);

                                XElement xElement = new XElement("Data");
                                // Products are filled in with an empty Data element, the pending
                                // flag true and the pending type. The grid is then rebound to the
                                // current collection, footer totals are updated, and duplicate
                                // products are checked last.
                                _viewModel.BodyFillingValues(xProducts, xElement, true, pendingType);
                                dgBody.ItemsSource = _viewModel._bodyDataSource;
                                _viewModel.UpdateFooterData();
                                _viewModel.DoNotAllowDuplicateProducts();
                            }
                        }
                        else
                        {
                            // The message names the pending type and the selected party.
                            msh.MessageBox(MessageType.Error, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please select the Currency.");
                        comboParty.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select the Branch.");
                comboBranch.Focus();
            }
        }



        /// <summary>
        /// The button only passes on to Searchpanel.
        /// </summary>
        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            Searchpanel();
        }




        #endregion



    }
}
