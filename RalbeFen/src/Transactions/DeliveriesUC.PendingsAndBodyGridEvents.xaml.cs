/*
 * Handles the delivery screen's UI events that sit outside the core form: combo lookups while
 * typing, copying a stored voucher into the form, pulling pending orders into the body grid,
 * remarks editing, spreading the header discount rate, and body grid row, column and key handling.
 * All handlers share the view model's header data and its body collection. Pending and copied data
 * pass through the view model's fill methods. After that the grid is re-bound, footer totals are
 * recomputed and the duplicate-product check runs. Ending a row edit recomputes the footer and
 * adds a blank row only once every existing row is complete.
 */
namespace RalbeFen.Transactions
{
    using DevExpress.Xpf.Core;
    using PrivoLia;
    using PrivoLia.TransactionsModel;
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Linq;
    using TalleTor.Rules;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;
    public partial class DeliveriesUC : UserControl, ITransaction, ITransEInv
    {
        #region Combo events

        /// <summary>
        /// Rebuilds both bin lists for the newly selected location id. Rejected bins come from the
        /// damaged-only lookup and storage bins from the lookup that excludes damaged bins.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.RejectedBinList = ch.GetOnlyDamagedBins(_viewModel._headerData.Location.Id);
            _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);

            // The combos are pointed at the freshly assigned list objects explicitly, so their
            // items follow the new location.
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboRejectedBin.ItemsSource = _viewModel.RejectedBinList;
        }
        /// <summary>
        /// Pending lookups filter by the header currency id, so pending data gathered under the old
        /// currency is cleared.
        /// </summary>
        private void comboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }
        /// <summary>
        /// The header date is also a filter of the pending lookup (DateAsyyyyMMdd), so a date
        /// change clears pending data in the same way.
        /// </summary>
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }
        #endregion Combo events

        #region Controls format for email and advanced search

        /// <summary>
        /// Copies an alias choice into the header party, but only when master aliases are enabled
        /// and the change isn't driven from the party side (isParty). isPartyAlias is raised for
        /// the duration of the update so party-side handlers can see the change came from the alias
        /// combo.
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
        #endregion Controls format for email and advanced search

        #region Combo Preview events

        /// <summary>
        /// Typed text on the branch combo goes to the shared master lookup over the view model's
        /// branch list.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.MstBranches, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branches);
        }
        /// <summary>
        /// Key navigation on the branch combo uses the same branch list, with 0 as the last
        /// argument.
        /// </summary>
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.MstBranches, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branches, 0);
        }
        /// <summary>
        /// A combo with a Tag searches a group list that PrepareConfiguredGroupList builds from
        /// that combo. An untagged combo searches the view model's contra account list, scoped to
        /// the header branch.
        /// </summary>
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (cb.Tag != null)
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstGroupAccounting, sender as ComboBox, e, MasterType.List, tch.PrepareConfiguredGroupList(cb));
                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.MstGroupAccounting, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Masters, _viewModel._headerData.Branch);
                }
            }
        }
        /// <summary>
        /// A typed Return character is ignored, so Enter doesn't start a lookup.
        /// ShowOnlyCustomersInSales picks the account group: CustomerAccountsWithCashBankODAccounts
        /// when set, otherwise PartiesGroupWithCashBankODAccounts. The Tag check then picks between
        /// a configured group list and the view model's party list, as in the contra handler.
        /// </summary>
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text != "\r")
            {
                ComboBox cb = sender as ComboBox;
                if (cb != null)
                {
                    if (LoginUserOptions.ShowOnlyCustomersInSales)
                    {
                        if (cb.Tag != null)
                        {
                            ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, MasterType.List, tch.PrepareConfiguredGroupList(cb));
                        }
                        else
                        {
                            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Masters, _viewModel._headerData.Branch);
                        }
                    }
                    else
                    {
                        if (cb.Tag != null)
                        {
                            ch.MasterComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, MasterType.List, tch.PrepareConfiguredGroupList(cb));
                        }
                        else
                        {
                            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Masters, _viewModel._headerData.Branch);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Uses the non-auto lookup in PartyAlias mode over the party list. The group choice
        /// follows the same ShowOnlyCustomersInSales switch as the party combo.
        /// </summary>
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
        }
        /// <summary>
        /// Key release on the contra combo is passed to the auto-complete key-up helper.
        /// </summary>
        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        /// <summary>
        /// Applies the same two-level choice as the party text handler (customer-only switch, then
        /// Tag) to key navigation. Keeping the two handlers in step keeps typing and arrow keys
        /// searching the same accounts.
        /// </summary>
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                {
                    if (cb.Tag != null)
                    {
                        ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, cb, e, MasterType.List, tch.PrepareConfiguredGroupList(cb));
                    }
                    else
                    {
                        ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Masters, _viewModel._headerData.Branch);
                    }
                }
                else
                {
                    if (cb.Tag != null)
                    {
                        ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, cb, e, MasterType.List, tch.PrepareConfiguredGroupList(cb));
                    }
                    else
                    {
                        ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Masters, _viewModel._headerData.Branch);
                    }
                }
            }
        }
        /// <summary>
        /// Key navigation for the contra account searches SalesAccountsGroup. Tagged combos use
        /// their configured group list, and untagged ones use the contra account list scoped to the
        /// header branch.
        /// </summary>
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {

                if (cb.Tag != null)
                {
                    ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, cb, e, MasterType.List, tch.PrepareConfiguredGroupList(cb));
                }
                else
                {
                    ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Masters, _viewModel._headerData.Branch);
                }
            }
        }
        /// <summary>
        /// Alias key navigation searches the alias list in PartyAlias mode, with the group picked
        /// by ShowOnlyCustomersInSales.
        /// </summary>
        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.PartyAlias, _viewModel._headerData.Branch);
            }
        }
        /// <summary>
        /// Key release on the party combo uses the same auto-complete key-up helper as the contra
        /// combo.
        /// </summary>
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion Combo Preview events

        #region Copy VNo
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }
        /// <summary>
        /// Splits the trimmed text into a series part and a number part, and does nothing when the
        /// box is blank. An empty series gives a warning. For the number, a part of "12" converts
        /// to 12 and fills the form. A part of "12a" makes Convert.ToInt32 throw, and the catch
        /// reports it as an invalid number. A split with no second part throws inside the same try
        /// and gets the same warning.
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string[] VSAndVNo = vsd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries_Copy = VSAndVNo[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string voucherNo = VSAndVNo[1];
                        if (!string.IsNullOrEmpty(voucherNo))
                        {
                            int voucherNo_Copy = Convert.ToInt32(VSAndVNo[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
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
        /// Looks up the stored voucher as XML text, and an empty result means nothing was found.
        /// When the body holds more than one row in a new voucher, the user is asked before the
        /// data is cleared, and "No" passes bIsValid = false into the fill. In edit mode there is
        /// no prompt, and editMode is switched off, so the form then behaves as a new voucher.
        /// Parse and fill exceptions are shown as error messages.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string copyData = ch.GetCopyVNoDataByVSVN(voucherSeries_Copy, voucherNo_Copy);
                if (!string.IsNullOrEmpty(copyData))
                {
                    XElement xData = XElement.Parse(copyData);
                    bool bIsValid = true;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                        {
                            if (!msh.MessageBox(MessageType.Warning, "Do you want to clear the data?", "Yes", "No"))
                            {
                                bIsValid = false;
                            }
                        }
                        else
                        {
                            editMode = false;
                        }
                    }
                    // IsCopyVNoFilling is true only while the fill runs, so view-model logic can
                    // tell a copy fill apart from other fills.
                    _viewModel.IsCopyVNoFilling = true;
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xData, bIsValid, false);
                    _viewModel.IsCopyVNoFilling = false;
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please enter valid Voucher No.");
                }
            }
            catch (Exception Ex)
            {
                msh.MessageBox(MessageType.Error, Ex.Message);
            }
        }
        #endregion Copy VNo

        #region Pending

        /// <summary>
        /// The orders button pulls Order pendings, using the Orders menu item id as the lookup key.
        /// </summary>
        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType.Order, Convert.ToInt32(MenuItemId.Orders));
        }
        /// <summary>
        /// Branch, party and currency ids must all be above zero, checked in that order; the first
        /// one missing gives a warning and moves focus. The matching pendings appear in a dialog.
        /// Vouchers the user picks there are turned into XML, then expanded into product rows and
        /// filled into the header and body. Finally the grid, footer and duplicate check are
        /// refreshed.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        PendingsHelper ph = new PendingsHelper();
                        // Pendings are filtered by party, branch, menu item, currency and the
                        // header date in yyyyMMdd form.
                        ObservableCollection<PendingsData> pd = ph.GetPendingsDataForDeliveries(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);
                        if (pd.Count > 0)
                        {
                            PendingsWindow pw = new PendingsWindow(pendingType.ToString(), pd);
                            // ShowDialog blocks until the window closes, so SelectedVouchersList
                            // is read only after the user is done. An empty selection leaves the
                            // form untouched.
                            pw.cwin.ShowDialog();
                            if (pw.SelectedVouchersList.Count > 0)
                            {
                                // Builds the request for the product lookup. For example, picking
                                // vouchers "X1" and "X2" gives a PendingVouchersData element
                                // carrying the menu item id, with two VoucherData children whose
                                // VoucherNo attributes are "X1" and "X2".
                                XElement xFinal = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));
                                foreach (string vNo in pw.SelectedVouchersList)
                                {
                                    XElement xChild = new XElement("VoucherData", new XAttribute("VoucherNo", vNo));
                                    xFinal.Add(xChild);
                                }
                                XElement xPendingVouchersData = ph.GetProductsXElementByGivenPendingsXElement(xFinal, SPName.Proc_GetPOPendingsForPuchRet, TransType.PurchaseReturn);
                                bool bIsValid = true;
                                // The prompt appears only in a new voucher, with more than one
                                // body row, for Order pendings, before ordersDataFilled is set.
                                // After the first successful order fill, later pulls add rows
                                // without asking. Answering "No" removes the rows of this pending
                                // type and passes bIsValid = false to the body fill.
                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    if (!editMode)
                                    {
                                        if (pendingType == PendingType.Order && !ordersDataFilled)
                                        {
                                            if (!msh.MessageBox(MessageType.Warning, "Do you want to clear the data?", "Yes", "No"))
                                            {
                                                bIsValid = false;
                                                // This replaces _bodyDataSource with a new
                                                // collection, which is why the grid is re-bound
                                                // further down.
                                                ClearTheFilledPendingData((int)pendingType);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        editMode = false;
                                    }
                                }
                                XElement alldata = new XElement("Data");
                                // Header fields are filled from the pending data only when FPH is
                                // 1. The count of selected vouchers is passed along with the data.
                                if (_viewModel._headerData.FPH == 1)
                                {
                                    _viewModel.HeaderFillingProcessForPendings(xPendingVouchersData, pw.SelectedVouchersList.Count);
                                }

                                // alldata starts as an empty Data element and is handed to the
                                // body fill together with the pending type.
                                _viewModel.BodyFillingValuesForDL(xPendingVouchersData, alldata, bIsValid, pendingType);
                                // Re-binding is needed because the body collection may have been
                                // replaced, and a grid still bound to the old collection would not
                                // show the new rows.
                                dgBody.ItemsSource = _viewModel._bodyDataSource;
                                _viewModel.UpdateFooterData();
                                // The return value of the duplicate check is not used here; it is
                                // called for its effect on the body.
                                _viewModel.DoNotAllowDuplicateProductsInSales();

                                if (pendingType == PendingType.Order)
                                {
                                    ordersDataFilled = true;
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Please select the Currency.");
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
        /// When the session approval value is 1 or 2, copies the pending voucher number and date of
        /// the first body row into the header. A null or empty body leaves the header unchanged,
        /// and only row 0 is read.
        /// </summary>
        private void SetPendingHeaderFieldsData()
        {
            if (LoginUserSession._approval == 1 || LoginUserSession._approval == 2)
            {
                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    _viewModel._headerData.PendingVNo = _viewModel._bodyDataSource[0].PendingVNo;
                    _viewModel._headerData.PendingDate = _viewModel._bodyDataSource[0].PendingDate;
                }
            }
        }
        /// <summary>
        /// Keeps every row whose PendingTypeId differs from the given id, in its original order,
        /// and drops the rest. Rows of other pending types and rows entered by hand survive.
        /// </summary>
        private void ClearTheFilledPendingData(int pendingTypeId)
        {
            _viewModel._bodyDataSource = new ObservableCollection<SalesInvoicesBodyData>(_viewModel._bodyDataSource
                .Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }
        #endregion Pending

        #region Note pad

        private void remarksNotePad_Click(object sender, RoutedEventArgs e)
        {
            NotePadCallingForRemarks();
        }
        /// <summary>
        /// A null Remarks value opens no dialog at all, while an empty string still opens it.
        /// OKClicked is read straight after the helper is built. Only a true value replaces the
        /// remarks with Narration1, so cancelling keeps the old text.
        /// </summary>
        private void NotePadCallingForRemarks()
        {
            try
            {
                if (_viewModel._headerData.Remarks != null)
                {
                    NarrationShortCutKeyForBodyUC ns = new NarrationShortCutKeyForBodyUC(_viewModel._headerData.Remarks, "Remarks");
                    if (ns.win.OKClicked)
                    {
                        _viewModel._headerData.Remarks = ns._narrationData.Narration1;
                    }
                }
            }
            catch (Exception Ex)
            {
                msh.MessageBox(MessageType.Error, Ex.Message);
            }
        }
        #endregion Note pad

        #region LostFocusEvents

        /// <summary>
        /// A zero exchange rate is turned into 1 when the box loses focus, so the rate never stays
        /// at zero. Negative values are left as typed.
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        #endregion LostFocusEvents

        #region Discount Rate
        private void btnDiscRateFill_Click(object sender, RoutedEventArgs e)
        {
            DiscRateFilling();
        }
        /// <summary>
        /// Pressing Enter in the discount box applies the rate just as the fill button does.
        /// </summary>
        private void txtDiscRate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                DiscRateFilling();
            }
        }
        /// <summary>
        /// Select is used for its side effect, and ToList forces it to run. Without ToList the
        /// deferred query would never execute and no row would change. Only rows with a product id
        /// above zero are touched, so a blank row keeps its rate. For example, a header rate of 5
        /// sets DiscRate to 5 on every product row.
        /// </summary>
        private void DiscRateFilling()
        {
            if (IsValidDiscRate())
            {
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x =>
                {
                    x.DiscRate = _viewModel._headerData.DiscRate;
                    return x;
                }).ToList();
            }
        }
        #endregion Discount Rate

        #region Discount Rate Validation

        /// <summary>
        /// A zero rate returns false, so the row rates stay as they are. Admin users are checked by
        /// PercentageHelper, and other users are capped by the session's maximum discount rate. For
        /// example, with a cap of 10, a rate of 10 passes, while 12 resets the header rate to 0 and
        /// returns false. A failed check gives no message here.
        /// </summary>
        private bool IsValidDiscRate()
        {
            if (_viewModel._headerData.DiscRate != 0)
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    if (PercentageHelper.DiscPercValidation(_viewModel._headerData.DiscRate))
                    {
                        return true;
                    }
                    else
                    {
                        _viewModel._headerData.DiscRate = 0;
                    }
                }
                else
                {
                    if (_viewModel._headerData.DiscRate <= LoginUserSession._userMaxDiscRate)
                    {
                        return true;
                    }
                    else
                    {
                        _viewModel._headerData.DiscRate = 0;
                    }
                }
            }
            return false;
        }
        #endregion Discount Rate Validation

        #region dgBody

        /// <summary>
        /// Records the column's display index before the drag, so the footer column at that index
        /// can be moved to match.
        /// </summary>
        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        /// <summary>
        /// Moves the matching footer column whenever a body column is dragged, keeping the two
        /// grids aligned. Only one event is acted on per reorder: currentDisplayIndex is reset to
        /// -1, which ignores the further events raised for shifted columns until ColumnReordering
        /// sets it again. The flag is cleared again in the same call once the index is -1.
        /// </summary>
        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }
        /// <summary>
        /// The footer must have a column at the saved index, because ColumnFromDisplayIndex throws
        /// for an index outside its column range.
        /// </summary>
        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            DataGridColumn col = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            col.DisplayIndex = newDisplayIndex;
        }

        /// <summary>
        /// Delete works only in full-row mode, which is entered by clicking the row number. There
        /// it asks before removing the current row. It acts only when more than one row exists, so
        /// the last row can never be deleted. In cell mode, Delete goes to the grid helper's key
        /// handling instead. Every key press ends with the grid back in cell-or-row-header
        /// selection.
        /// </summary>
        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            #region Delete Key
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    var cell = dgBody.CurrentCell;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        SalesInvoicesBodyData currentCell = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
                        if (msh.MessageBox(MessageType.Warning, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(currentCell);
                            // Row headers are set from the row index when rows load, so the
                            // remaining rows must be renumbered after a removal.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(MessageType.Warning, "Row deleted successfully.");
                        }
                    }
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    SalesInvoicesBodyData cb = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            #endregion
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Row headers are 1-based: the row at index 0 shows "1".
        /// </summary>
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// The footer is recomputed before the new-row check. A new row is added only when
        /// CanAddNewRow passes, and e may be null, in which case only the focus move is skipped.
        /// The duplicate-product check runs at the end either way.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            _viewModel.UpdateFooterData();
            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
            _viewModel.DoNotAllowDuplicateProductsInSales();
        }

        /// <summary>
        /// Every body row must have a product and a quantity above zero, so any blank or incomplete
        /// row (including the current empty one) blocks a new row. An empty body also returns
        /// false, because isValid is never set. When RMA and row barcodes are enabled, serial or
        /// manual unique products need one RMA entry per unit: Qty 3 with FreeQty 1 needs 4
        /// entries. Other barcode types need exactly one entry. The duplicate check must also pass.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool isValid = false;
            foreach (SalesInvoicesBodyData bodyData in _viewModel._bodyDataSource)
            {
                if (bodyData.Product.Id > 0 && bodyData.Qty > 0)
                {
                    // The base unit is looked up once per product row on every call, to learn
                    // whether the product is serial-numbered.
                    MstBaseUnitData mstbaseunit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyData.Product.Id);
                    if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode))
                    {
                        if (_viewModel.bvh.ValidationForAllBarcodeTypes(mstbaseunit.IsSerialNoProduct))
                        {
                            if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(mstbaseunit.IsSerialNoProduct) && bodyData.IsUnique.Equals(1))
                            {
                                if ((bodyData.Qty + bodyData.FreeQty) == bodyData.RMADataSource.Count)
                                {
                                    isValid = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                if (bodyData.RMADataSource.Count == 1)
                                {
                                    isValid = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            isValid = true;
                        }
                    }
                    else
                    {
                        isValid = true;
                    }
                }
                else
                    return false;
            }
            if (isValid)
                isValid = _viewModel.DoNotAllowDuplicateProductsInSales();
            return isValid;
        }
        /// <summary>
        /// Clicking the row number switches the grid to full-row selection and selects the current
        /// item, which turns on the Delete path.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {

            }
            var itemno = (sender as ComboBox).TabIndex;
        }

        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {

        }
        /// <summary>
        /// When the body yields parent ids, the product search is limited to those ids. A null or
        /// empty list falls back to the full product list.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<long> ids = GetBodyProductParentIdList();
            if (ids != null && ids.Count > 0)
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.MstProduct, sender as ComboBox, e, MasterType.List, ids);
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.Masters, 0);
        }

        /// <summary>
        /// Uses the same parent-id restriction as the key handler, so typed and navigated searches
        /// cover the same products.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<long> ids = GetBodyProductParentIdList();
            if (ids != null && ids.Count > 0)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstProduct, sender as ComboBox, e, MasterType.List, ids);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.Masters, 0);
        }

        /// <summary>
        /// Initial lists are loaded only while constructorOpen is set and no account window has
        /// been opened. A row without a product gets either the products under the body's parent
        /// ids, fetched with the "%" pattern, or the top 50 products. A row that already has a
        /// product passes an empty list to the helper. The KeyUp handler is attached whenever a
        /// ComboBox is the sender.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            List<long> list = GetBodyProductParentIdList();
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    SalesInvoicesBodyData x = cb.DataContext as SalesInvoicesBodyData;
                    if (x != null)
                    {
                        List<CommonMstData> cmdList = new List<CommonMstData>();
                        if (x.Product.Id == 0)
                        {
                            if (list != null && list.Count > 0)
                            {
                                List<int> gididList = new List<int>();
                                gididList.Add((int)MstTypeId.MstProduct);
                                cmdList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(gididList, MasterType.List, "%", list);
                            }
                            else
                                cmdList = lh.GetTop50MastersFromDataBase(MstTypeId.MstProduct, MasterType.Masters);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, x.Product, _viewModel.ProductList, cmdList);
                    }
                }
                cb.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }
        #endregion dgBody
    }
}
