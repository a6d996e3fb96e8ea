/*
 * Drives the header, pending-voucher, copy-fill, row-edit and save actions of a retail purchase
 * voucher screen, all working on the shared `_viewModel` header, body and footer data. The header
 * combo handlers pass each key or text event to `ch`, choosing the account group from login
 * options. `DoPendingsProcess` checks branch, party and currency, lets the user pick pending
 * vouchers, wraps their numbers in XML, loads their products into `_viewModel._bodyDataSource`,
 * and then locks product fields on those rows. The `editMode`, `ordersDataFilled`,
 * `materialReceiptsDataFilled` and `isBarcodeGenerate` flags carry state between these handlers.
 * Saving runs `btnSave_Click` → `TransSaveProcess` → `SaveMechanism` or `TransUpdateProcess`, then
 * barcode printing when flagged, then `RefreshTransaction`.
 */
using PrivoLia;
using PrivoLia.Constants;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    public partial class RetailPurchaseVouchersUC : UserControl
    {
        #region Common

        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            // The dialog gets the header's exchange rate, date and tax class plus the footer
            // quantity, so charges can be computed against the current voucher totals.
            ChargesDeductionsUC c = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1", 
                _viewModel._footerData.Qty, 0);
            CustomWindow cwin = new CustomWindow(c, "Ok", "Close", "Charges Deductions");
            cwin.Width = 900; cwin.Height = 400;
            // Any charges already entered are handed back to the dialog so it opens with them.
            // ItemsSource is cleared before it is reassigned so the grid rebinds even when the
            // collection reference is unchanged.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                c._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                c.dgBody.ItemsSource = null;
                c.dgBody.ItemsSource = c._chargesDeductionDataSource;
            }
            cwin.ShowDialog();
            // The charge list is replaced only when `Validation` passes, but the summary is
            // recalculated on any OK click, so an invalid edit leaves the earlier list in place
            // with a fresh summary.
            if (cwin.OKClicked)
            {
                if (c.Validation())
                {
                    _viewModel._chargesDeductionDataSource = c._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }

        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            // The flag is only true for the length of this save call, so `TransSaveProcess` prints
            // barcodes for this save and not for a plain Save click.
            isBarcodeGenerate = true;
            btnSave_Click(sender, e);
            isBarcodeGenerate = false;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            RefreshTransaction();
        }

        private void RefreshTransaction()
        {
            // The Refresh button and each successful save both route through this call, with
            // `_fmData` as its only input.
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        private void btnIMC_Click(object sender, RoutedEventArgs e)
        {

        }

        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key is passed on, so Enter moves focus through `wpHeader` toward
            // `dgBody` while other keys keep their usual behaviour.
            if (e.Key == Key.Return)
            {
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branches, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branches, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }
        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // When `ShowOnlySuppliersInPurchase` is set, the party search is limited to supplier
            // accounts plus cash, bank and OD accounts. Otherwise it covers the wider parties
            // group, always filtered by the header branch.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Party, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Party, _viewModel._headerData.Branch);
            }
        }
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A carriage return is not passed on as typed text. The PreviewKeyDown handler below
            // receives every key and handles Enter.
            if (e.Text != "\r")
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
                }
            }
        }
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }
        }
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
            // Pending orders use the Lanvivex PO pending type and its menu item id. That id is
            // also written into the XML sent to load the products.
            DoPendingsProcess(PendingType.POPendingProcRptLanvivex, Convert.ToInt32(MenuItemId.Orders_LanvivexMarket_10000003));
        }
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            // The branch, party and currency checks are nested, so the first missing one is
            // reported and the rest are not checked. An Id of 0 or less counts as not selected.
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        PendingsHelper pendingHelper = new PendingsHelper();
                        // Pendings are filtered by party, branch, menu item, currency and the
                        // header date in yyyyMMdd form, so changing any of these changes the
                        // vouchers offered.
                        var filterData = pendingHelper.GetPendingsDataCollection(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id,
                            menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);
                        if (filterData.Count > 0)
                        {
                            PendingsWindow pwin = new PendingsWindow(filterData, pendingType.ToString());
                            pwin.cwin.ShowDialog();
                            if (pwin.SelectedVouchersList.Count > 0)
                            {
                                // With two vouchers picked, this builds a PendingVouchersData
                                // element with the MenuItemId attribute and two VoucherData
                                // children, each holding one VoucherNo attribute.
                                XElement VouchersXE = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));
                                foreach (string s in pwin.SelectedVouchersList)
                                {
                                    XElement voucherXE = new XElement("VoucherData", new XAttribute("VoucherNo", s));
                                    VouchersXE.Add(voucherXE);
                                }
                                XElement xe = pendingHelper.GetProductsXElementByGivenPendingsXElement(VouchersXE, SPName.SProc_LoadPendings_MR_Lanvivex, TransType.MaterialReceipt);
                                bool newMenuItemClicked = true;
                                // The prompt is considered only when the body holds more than one
                                // row. In edit mode there is no prompt and `editMode` is cleared
                                // instead, so the next save in `TransSaveProcess` goes through
                                // `SaveMechanism` rather than the update path.
                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    if (!editMode)
                                    {
                                        // PO pendings ask about clearing only after
                                        // `materialReceiptsDataFilled` was set, and OF pendings
                                        // only after `ordersDataFilled`. Each of these flags is
                                        // set after filling the other pending type below.
                                        if ((pendingType == PendingType.POPendingProcRptLanvivex && materialReceiptsDataFilled) ||
                                            (pendingType == PendingType.OFPendingProcRptLanvivex && ordersDataFilled))
                                        {
                                            // When the prompt call returns false, rows of this
                                            // pending type are dropped first and
                                            // `newMenuItemClicked` goes in as false. Otherwise it
                                            // stays true.
                                            if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                                            {
                                                newMenuItemClicked = false;
                                                ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        editMode = false;
                                    }
                                }
                                XElement footerdata = new XElement("Data");
                                // `BodyFillingValuesForRPV` merges the loaded products into the
                                // body. The grid is then rebound because
                                // `ClearTheFilledPendingData` may have replaced the collection
                                // object.
                                _viewModel.BodyFillingValuesForRPV(xe, footerdata, newMenuItemClicked, pendingType);
                                dgBody.ItemsSource = _viewModel._bodyDataSource;
                                _viewModel.UpdateFooterData();
                                // Only PO pendings lock the branch, party and product cells. An OF
                                // fill only sets its flag.
                                if (pendingType == PendingType.POPendingProcRptLanvivex)
                                {
                                    ordersDataFilled = true;
                                    DisableProductQtyBinAndPartyFields();
                                }
                                else if(pendingType == PendingType.OFPendingProcRptLanvivex)
                                {
                                    materialReceiptsDataFilled = true;
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please select the Currency.");
                        comboParty.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the Branch.");
                comboBranch.Focus();
            }
        }
        /// <summary>
        /// Disables branch and party. For every row filled from a PO or OF pending, it disables the
        /// Product cell, and for OF rows also the received-quantity cell and the location and bin
        /// combos. The loop stops before the last row, so the final row of the body is never
        /// locked.
        /// </summary>
        private void DisableProductQtyBinAndPartyFields()
        {
            comboBranch.IsEnabled = false;
            comboParty.IsEnabled = false;
            int rowCount = 0;
            foreach (var row in _viewModel._bodyDataSource)
            {
                if (rowCount < _viewModel._bodyDataSource.Count() - 1)
                {
                    // The body can hold rows from both pending types after earlier fills, so both
                    // are checked even though only the PO path calls this method.
                    if (row.PendingTypeId == Convert.ToInt32((int)PendingType.OFPendingProcRptLanvivex) ||
                        row.PendingTypeId == Convert.ToInt32((int)PendingType.POPendingProcRptLanvivex))
                    {
                        if (row.PendingTypeId == Convert.ToInt32((int)PendingType.OFPendingProcRptLanvivex))
                        {
                            comboLocation.IsEnabled = false;
                            comboStorageBin.IsEnabled = false;
                        }
                        DataGridRow dgr = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowCount);
                        // A row that has no container yet (for example, one scrolled out of view)
                        // gets a null container. The layout pass plus ScrollIntoView create it,
                        // and the lookup is then retried once.
                        if (dgr == null)
                        {
                            dgBody.UpdateLayout();
                            dgBody.ScrollIntoView(dgBody.Items[rowCount]);
                            dgr = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowCount);
                        }
                        if (dgr != null)
                        {
                            DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(dgr);
                            if (presenter == null)
                            {
                                // If the cells presenter is not yet in the row's visual tree,
                                // scrolling to the first column of that row is tried before
                                // looking again. When it is still missing, the row is left
                                // unlocked.
                                dgBody.ScrollIntoView(rowCount, dgBody.Columns[0]);
                                presenter = GetVisualChild<DataGridCellsPresenter>(dgr);
                            }
                            if (presenter != null)
                            {
                                if (presenter.Items != null)
                                {
                                    // IndexOf returns -1 for a column not in the grid. The `i >=
                                    // 0` check below skips it instead of asking for a container at
                                    // -1.
                                    List<int> indexes = new List<int> { dgBody.Columns.IndexOf(dgtcProduct) };
                                    if (row.PendingTypeId == Convert.ToInt32((int)PendingType.OFPendingProcRptLanvivex))
                                    {
                                        indexes.Add(dgBody.Columns.IndexOf(dgtcRecdQty));
                                    }
                                    foreach (int i in indexes)
                                    {
                                        if (i >= 0)
                                        {
                                            DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(i);
                                            if (cell != null)
                                            {
                                                cell.IsEnabled = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                rowCount++;
            }
        }
        /// <summary>
        /// Searches depth-first through `VisualTreeHelper` children in order and returns the first
        /// descendant of type T, or null when none exists. The parent itself is never tested, and
        /// each child's subtree is searched in full before the next sibling.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }
        private void ClearTheFilledPendingData(int pendingTypeId)
        {
            // Keeps only rows whose `PendingTypeId` differs from the given enum value, placing
            // them in a new ObservableCollection. The grid keeps the old collection until
            // ItemsSource is reassigned, which `DoPendingsProcess` does right after.
            _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<PurchaseVouchersBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // With integrated inventory enabled, purchase accounts plus the inventory group are
            // offered. Otherwise the text handler uses the Purchases type id while the key handler
            // below uses the purchase accounts group.
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.Purchases, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
            }
        }
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
            }
        }
        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }
        private void ValidCopyVNo()
        {
            // Blank or whitespace-only input is ignored with no message.
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                // The split result is read as series at index 0 and number at index 1. For
                // example, a result of ["AB","12"] calls `DoCopyVNoFillMechanism("AB", 12)`.
                string[] separationArray = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries_Copy = separationArray[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    // A missing second element, non-numeric text such as "12x", or a number too
                    // large for an int throws here and is reported as an invalid voucher number.
                    try
                    {
                        string voucherNo_Copy = separationArray[1];
                        if (!string.IsNullOrEmpty(voucherNo_Copy))
                        {
                            int VNo = Convert.ToInt32(separationArray[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, VNo);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                        }

                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Invalid Voucher Series.");
                }
            }
        }
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                // An empty result means no voucher matched. A non-empty result must be valid XML,
                // and any parse or fill exception is shown with its message instead of
                // propagating.
                string qry = ch.GetCopyVNoDataByVSVN(voucherSeries_Copy, voucherNo_Copy);
                if (!string.IsNullOrEmpty(qry))
                {
                    XElement xeTr = XElement.Parse(qry);
                    bool freshProductsWillAdd = true;
                    // This uses the same clear-or-keep rule as the pendings flow. The prompt
                    // appears only for more than one body row outside edit mode, and in edit mode
                    // `editMode` is cleared so the copied data is saved as a new voucher.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                        {
                            if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                            {
                                freshProductsWillAdd = false;
                            }
                        }
                        else
                        {
                            editMode = false;
                        }
                    }
                    // `freshProductsWillAdd` is false only when the prompt returned false. The
                    // third argument is fixed at false for copy-fill.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xeTr, freshProductsWillAdd, false);
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            ModifySelectedDataGridProducts();
        }
        /// <summary>
        /// Edits a copy of the selected row, so Cancel leaves the grid row untouched. Values are
        /// written back only on Save and only when the sales-rate check passes. In every case, the
        /// selection unit is restored afterwards.
        /// </summary>
        private void ModifySelectedDataGridProducts()
        {
            if (dgBody.SelectedItem != null)
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    var data = dgBody.SelectedItem as PurchaseVouchersBodyData;
                    if (data != null)
                    {
                        // Only input fields are copied. Computed amounts such as AssVal, ST and
                        // VAT are not, and `SetTaxRates` derives the tax setup of the copy before
                        // the dialog opens.
                        PurchaseVouchersBodyData srd = new PurchaseVouchersBodyData(_viewModel);
                        srd.Product = data.Product;
                        srd.Code = data.Code;
                        srd.PartNo2 = data.PartNo2;
                        srd.LineInfo = data.LineInfo;
                        srd.ExpiryDate = data.ExpiryDate;
                        srd.Qty = data.Qty;
                        srd.FreeQty = data.FreeQty;
                        srd.Rate = data.Rate;
                        srd.MRP = data.MRP;
                        srd.SalesRate = data.SalesRate;
                        srd.SaleDiscPercentage = data.SaleDiscPercentage;
                        srd.STRate = data.STRate;
                        srd.VATRate = data.VATRate;
                        srd.CSTRate = data.CSTRate;
                        srd.CessRate = data.CessRate;
                        srd.Remarks = data.Remarks;
                        srd.Net = data.Net;
                        srd.SetTaxRates();
                        AccountingRowModifyUC mod = new AccountingRowModifyUC(srd, _viewModel);
                        CustomWindow cwin = new CustomWindow(mod, "Save", "Cancel", "Modify Window");
                        cwin.Width = 780; cwin.Height = 350;
                        cwin.ShowDialog();
                        if (cwin.OKClicked)
                        {
                            // A failed check reopens this dialog from inside the validator and
                            // returns false, so this call writes nothing and the reopened dialog
                            // starts again from the unchanged row.
                            if (ValidateSaleRateWithMRPForModify(mod._barcodePrpertiesData.SalesRate, mod._barcodePrpertiesData.MRP))
                            {
                                FillingValuesToBodyWhenModified(mod, data);
                            }
                        }
                    }
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        /// <summary>
        /// The check applies only when `ValidateSaleRateWithMRP` is on and MRP is above zero. For
        /// example, with MRP 100, a sales rate of 100 passes, while 101 shows the message, reopens
        /// the modify dialog and returns false.
        /// </summary>
        bool ValidateSaleRateWithMRPForModify(decimal SalesPrice, decimal Mrp)
        {
            if (LoginUserOptions.ValidateSaleRateWithMRP)
            {
                if (Mrp > 0)
                {
                    if (SalesPrice <= Mrp)
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Salesprice should be less then MRP.");
                        ModifySelectedDataGridProducts();
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the dialog's values, including the computed AssVal, ST, VAT, CST and Cess
        /// amounts, back onto the original row object. Product and Code are not written back, so
        /// the row keeps its product. Footer totals are then recomputed and the grid is rebound to
        /// show the changes.
        /// </summary>
        private void FillingValuesToBodyWhenModified(AccountingRowModifyUC modify, PurchaseVouchersBodyData data)
        {
            data.PartNo2 = modify._barcodePrpertiesData.PartNo2;
            data.LineInfo = modify._barcodePrpertiesData.LineInfo;
            data.ExpiryDate = modify._barcodePrpertiesData.ExpiryDate;
            data.Qty = modify._barcodePrpertiesData.Qty;
            data.FreeQty = modify._barcodePrpertiesData.FreeQty;
            data.Rate = modify._barcodePrpertiesData.Rate;
            data.MRP = modify._barcodePrpertiesData.MRP;
            data.AssVal = modify._barcodePrpertiesData.AssVal;
            data.SalesRate = modify._barcodePrpertiesData.SalesRate;
            data.SaleDiscPercentage = modify._barcodePrpertiesData.SaleDiscPercentage;
            data.STRate = modify._barcodePrpertiesData.STRate;
            data.ST = modify._barcodePrpertiesData.ST;
            data.VATRate = modify._barcodePrpertiesData.VATRate;
            data.VAT = modify._barcodePrpertiesData.VAT;
            data.CSTRate = modify._barcodePrpertiesData.CSTRate;
            data.CST = modify._barcodePrpertiesData.CST;
            data.CessRate = modify._barcodePrpertiesData.CessRate;
            data.Cess = modify._barcodePrpertiesData.Cess;
            data.Remarks = modify._barcodePrpertiesData.Remarks;
            data.Net = modify._barcodePrpertiesData.Net;
            _viewModel.UpdateFooterData();
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                // The row is taken from the current cell, not from SelectedItem as in modify, and
                // the removal happens only after the user confirms.
                var rowToDelete = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(rowToDelete);
                    // Row headers are renumbered from the new count so the numbering stays
                    // continuous after the removal.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.UpdateFooterData();
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void miCalculator_Click(object sender, RoutedEventArgs e)
        {
            var data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
            // The calculator gets the current row and the header's Inclusive setting. Only Rate is
            // copied back, and only when OK was clicked and a body row was current.
            CalculatorUC calculator = new CalculatorUC(data, _viewModel._headerData.Inclusive);
            if (calculator.win.OKClicked && data != null)
            {
                data.Rate = calculator._calculatordata.Rate;
            }
        }
        #endregion Common
        #region
        private void dgComboPurchaseAcc_Loaded(object sender, RoutedEventArgs e)
        {
            // The combo is set up only while `constructorOpen` is true and no account window is
            // open. Loaded events at other times leave the combo as it is.
            if (constructorOpen)
            {
                if (!CustomComboBox.accoountWindowOpened)
                {
                    var cb = sender as ComboBox;
                    if (cb != null)
                    {
                        cb.Focus();
                        var dg = cb.DataContext as PurchaseVouchersBodyData;
                        if (dg != null)
                        {
                            List<CommonMstData> list = new List<CommonMstData>();
                            // A row with no contra account (Id 0) gets the branch's purchase
                            // account list. A row that already has one passes an empty list,
                            // leaving the lookup to work from `dg.ContraAccount` and
                            // `ContraAccountList`.
                            if (dg.ContraAccount.Id == 0)
                            {
                                list = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.Purchases, MasterType.Account, _viewModel._headerData.Branch);
                            }
                            ch.GetMastersListInMasterLoadedEventForAllTypes(cb, dg.ContraAccount, _viewModel.ContraAccountList, list);
                        }
                    }
                }
            }
        }
        private void dgComboPurchaseAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Purchases, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
        }
        private void dgComboPurchaseAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.Purchases, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
        }
        #endregion dg ComboBoxEvents

        #region Header and Footer Events
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            // Re-enables the cost, MRP, sale price and expiry panels for a new entry.
            spBasicCost.IsEnabled = true;
            spMRP.IsEnabled = true;
            spSalePrice.IsEnabled = true;
            spExpiryDate.IsEnabled = true;
        }
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // The screen is refreshed only when saving or updating succeeded. On the update path,
            // `TransUpdateProcess` also refreshes before this call does.
            if (TransSaveProcess())
                RefreshTransaction();
        }

        private bool TransSaveProcess()
        {
            // The pending id is read for the header branch before either path runs, so both save
            // and update see the branch current at save time.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool result = false;
            if (!editMode)
                result = SaveMechanism();
            else
                result = TransUpdateProcess(false);
            if (result)
            {
                // Barcodes are generated only after a successful save and only while
                // `btnBarcode_Click` holds the flag, using the header and body as they stand after
                // saving.
                if (isBarcodeGenerate)
                {
                    new PrintHelper().BarcodeFileGenerationAndPrintProcessForRMAReports(_viewModel._headerData, _viewModel._bodyDataSource);
                }
            }
            return result;
        }

        private bool TransUpdateProcess(bool printMode)
        {
            // This path always passes `printMode` as false. On success, the last voucher number is
            // recoloured before the refresh.
            bool result = UpdateMechanism(printMode);
            if (result)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return result;
        }
        #endregion
    }
}
