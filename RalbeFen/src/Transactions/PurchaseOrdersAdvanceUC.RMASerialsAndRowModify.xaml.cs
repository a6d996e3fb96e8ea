/*
 * Handles serial-number (RMA) entry and row editing for the purchase grid. It checks whether the
 * current row may take serials, runs a modal serial dialog and writes the accepted serials back to
 * the row. It also applies a modify window that either rewrites a row or splits it into a kept
 * sold part and a newly inserted row. After each modal dialog, the handlers read the current grid
 * row again, and each row's LineInfo is rebuilt as a comma-separated list of its serial numbers.
 * The payments dialog and the account and product combo hooks, which hand view model lists and the
 * header branch to ch, also live here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using PrivoLia.TransactionsModel;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using DevExpress.Xpf.Grid;
using TalleTor.Helpers;
using ValdaVio;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FenlaTra;
using TalleTor.DataModel;
using TalleTor.Rules;
using Newtonsoft.Json;
using Microsoft.Win32;

namespace RalbeFen.Transactions
{
    public partial class PurchaseOrdersAdvanceUC : UserControl, ITransaction
    {
        /// <summary>
        /// Entry point for the RMA button. It uses the product's barcode type and the row's
        /// ManualBarcode flag to decide whether serials may be entered for the current row, then
        /// either opens the dialog or shows a warning.
        /// </summary>
        public void RMAButtonClickProcess()
        {
            var z = dgBody.CurrentCell;
            var data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;

            // The barcode data is fetched only when a row with a product exists; otherwise it
            // stays null, and every later use sits behind the same row and product checks through
            // short-circuit evaluation.
            MstBaseUnitData mustDataToFetchAccId = (data != null && data.Product != null) ? new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id) : null;

            // Entry is allowed when the helper accepts the type as a serial or manual barcode
            // type, or accepts it as a batch type while the row is non-unique (IsUnique 0). In
            // both cases ManualBarcode must also be 1.
            if (data != null && data.Product != null && (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(mustDataToFetchAccId.IsSerialNoProduct) || (_viewModel.bvh.ValidationForBatchBarcodeTypes(mustDataToFetchAccId.IsSerialNoProduct) && data.IsUnique.Equals(0))) && data.ManualBarcode.Equals(1))
            {
                // The dialog opens only for a real product with at least one unit, counting free
                // quantity. For example, Qty 0 with FreeQty 1 sums to 1 and opens it, while Qty 0
                // with FreeQty 0 falls through to the checks below and, with a product chosen,
                // shows the Qty warning.
                if (data.Product.Id > 0 && ((data.Qty + data.FreeQty) >= 1))
                {
                    RMAUCLoadingProcess(data);
                }
                else if (data.Product.Id == 0 && data.Qty < 1)
                {
                    msh.MessageBox(MessageType.Warning, "Product should not be Empty and Qty should not be less than One.");
                }
                else if (data.Product.Id == 0)
                {
                    msh.MessageBox(MessageType.Warning, "Product should not be Empty.");
                }
                else if (data.Qty < 1)
                {
                    msh.MessageBox(MessageType.Warning, "Qty should not be less than One.");
                }
            }
            else
            {

                // Reached when the row is missing, has no product, or fails the type and flag test
                // above. The product-type message appears only for a chosen product whose barcode
                // type is none of these five and whose ManualBarcode is not 1; every other case,
                // including a missing row, gets the generic prompt.
                if (data != null && data.Product != null && data.Product.Id > 0 && (!mustDataToFetchAccId.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.U_SERIAL)) && !mustDataToFetchAccId.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.SerialNoWithMRP)) && !mustDataToFetchAccId.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.WithoutSerialNoAndWithoutMRP)) && !mustDataToFetchAccId.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.BatchInfo)) && !mustDataToFetchAccId.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.SerialNoWithOutMRP)) && !data.ManualBarcode.Equals(1)))
                {
                    msh.MessageBox(MessageType.Warning, "This product is not a manual barcode item.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please select manual barcode.");
                }
            }
        }
        /// <summary>
        /// Opens the serial entry dialog for one row, sized for the row's total of Qty plus
        /// FreeQty. Afterwards it copies the accepted serials into the row and rebuilds the row's
        /// LineInfo.
        /// </summary>
        public void RMAUCLoadingProcess(PurchaseVouchersBodyData data)
        {
            uc = new BarcodeGenerationUC(data.Product, data.Qty + data.FreeQty, data.RMADataSource, _viewModel._bodyDataSource, data.IsUnique, editMode);
            cwin = new CustomWindow(uc, "Ok", "Cancel", "Product RMA");
            cwin.Width = 500;
            cwin.Height = 400;

            // For rows pending from an order into the accounting purchase, the serial combo in the
            // dialog is disabled before it is shown.
            if (data.PendingTypeId == Convert.ToInt32(PendingType.NewTransactionFromOrderToPurchase_Accounting))
            {
                uc.comboSerialNo.IsEnabled = false;
            }
            // ShowDialog blocks until the dialog closes, so everything below works on the dialog's
            // final state.
            cwin.ShowDialog();

            // The row is looked up again from the grid's current cell after the modal dialog, and
            // the rest of the method works on that row instead of the parameter.
            data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;

            if (cwin.OKClicked)
            {
                // Accepted input must hold exactly one entry per unit; for example, Qty 3 plus
                // FreeQty 1 needs four entries. The row's list is then replaced by fresh copies,
                // which are also appended to the dialog's _tempDataSource, and the dialog's
                // _tempRowRMADataSource is emptied.
                if (data.Qty + data.FreeQty == uc._dataSource.Count)
                {
                    data.RMADataSource.Clear();
                    foreach (var item in uc._dataSource)
                    {
                        RMAData rMAData = new RMAData();
                        rMAData.SerialNo = item.SerialNo;
                        rMAData.VoucherNo = item.VoucherNo;
                        rMAData.Date = item.Date;
                        rMAData.Details = item.Details;
                        rMAData.AgainstTransId = item.AgainstTransId;
                        data.RMADataSource.Add(rMAData);
                        uc._tempDataSource.Add(rMAData);
                    }
                    uc._tempRowRMADataSource.Clear();
                    cwin.Close();
                }
                else
                {
                    // A non-unique row (IsUnique 0) may instead carry a single entry for any
                    // quantity, so Qty 10 with one entry is accepted the same way.
                    if (data.IsUnique.Equals(0) && uc._dataSource.Count == 1)
                    {
                        data.RMADataSource.Clear();
                        foreach (var item in uc._dataSource)
                        {
                            RMAData rMAData = new RMAData();
                            rMAData.SerialNo = item.SerialNo;
                            rMAData.VoucherNo = item.VoucherNo;
                            rMAData.Date = item.Date;
                            rMAData.Details = item.Details;
                            rMAData.AgainstTransId = item.AgainstTransId;
                            data.RMADataSource.Add(rMAData);
                            uc._tempDataSource.Add(rMAData);
                        }
                        uc._tempRowRMADataSource.Clear();
                        cwin.Close();
                    }
                    else
                    {
                        // On a count mismatch the row's list is not replaced; the entries held in
                        // the dialog's _tempRowRMADataSource are added to it and a warning is
                        // shown.
                        msh.MessageBox(MessageType.Warning, "Qty doesn't Match.");
                        foreach (var item in uc._tempRowRMADataSource)
                        {
                            data.RMADataSource.Add(item);
                        }
                    }
                }
            }
            else
            {
                // Cancel takes the same route as a mismatch: the entries in _tempRowRMADataSource
                // are added to the row's list.
                foreach (var item in uc._tempRowRMADataSource)
                {
                    data.RMADataSource.Add(item);
                }
            }
            //Line Info Generation
            if (data.RMADataSource.Count > 0)
            {
                // LineInfo is rebuilt only when the row has serials, joining them with a comma and
                // space and no trailing separator, so A, B and C give "A, B, C". An empty list
                // leaves LineInfo unchanged, whereas GetRowLineInfo clears it.
                int count = 0;
                data.LineInfo = string.Empty;
                foreach (var item in data.RMADataSource)
                {
                    count++;
                    if (count < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + item.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + item.SerialNo;
                    }
                }
            }
        }
        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            DoPaymentsProcess();
        }

        /// <summary>
        /// Opens the payments dialog at the header's exchange rate. On OK, it stores the dialog's
        /// payment list in the view model when the dialog validates it.
        /// </summary>
        private void DoPaymentsProcess()
        {
            PaymentsUC uc = new PaymentsUC(_viewModel._headerData.ExchangeRate);
            // The view model's list is handed to the dialog and bound to its grid only when it
            // already holds more than one payment; with zero or one, the dialog starts from its
            // own list.
            if (_viewModel._paymentsDataSource.Count > 1)
            {
                uc._paymentsDataSource = _viewModel._paymentsDataSource;
                uc.dgBody.ItemsSource = uc._paymentsDataSource;
            }
            uc.cwin.ShowDialog();
            // On OK the payments summary is recalculated whether or not validation passed; on
            // Cancel nothing in the view model changes.
            if (uc.cwin.OKClicked)
            {
                if (uc.Validation())
                {
                    _viewModel._paymentsDataSource = uc._paymentsDataSource;
                }
                _viewModel.UpdatePaymentsSummary();
            }
        }

        /// <summary>
        /// When the contra account combo in a grid row loads, it is focused and filled through ch.
        /// This happens only while constructorOpen is set and the shared account window flag is
        /// clear.
        /// </summary>
        private void dgComboPurchaseAcc_Loaded(object sender, RoutedEventArgs e)
        {
            if (constructorOpen && !GarlaRex.ControlFactory.CustomComboBox.accoountWindowOpened)
            {
                var cmb = sender as ComboBox;
                if (cmb != null)
                {
                    cmb.Focus();
                    var data = cmb.DataContext as PurchaseVouchersBodyData;
                    if (data != null)
                    {
                        List<PrivoLia.CommonMstData> cashBank = new List<PrivoLia.CommonMstData>();
                        // Cash and bank accounts for the header's branch are fetched only for a
                        // row with no contra account yet (Id 0); otherwise ch receives an empty
                        // list.
                        if (data.ContraAccount.Id == 0)
                        {
                            cashBank = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PartyAccounts, MasterType.Default, _viewModel._headerData.Branch);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cmb, data.ContraAccount, _viewModel.ContraAccountList, cashBank);
                    }
                }
            }
        }

        /// <summary>
        /// Typing in the contra account combo is delegated to ch, together with the party account
        /// type, the view model's contra account list and the header branch.
        /// </summary>
        private void dgComboPurchaseAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.PartyAccounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Default, _viewModel._headerData.Branch);
        }

        private void dgComboPurchaseAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.PartyAccounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Default, _viewModel._headerData.Branch);
        }
        
        /// <summary>
        /// Chooses the product lookup for the combo from the header mode: DNIP 1 takes precedence
        /// over NonInventory 1, which takes precedence over the default.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // When GetBodyProductParentIdList yields a non-empty list, each mode searches by those
            // parent ids with its Parent master type; otherwise it searches the view model's
            // ProductList with 0L.
            List<long> productList = GetBodyProductParentIdList();

            if (_viewModel._headerData.DNIP == 1)
            {
                if (productList != null && productList.Count > 0)
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, MasterType.InvoiceProductParent, productList);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.InvoiceProduct, 0L);
            }
            else if (_viewModel._headerData.NonInventory == 1)
            {
                if (productList != null && productList.Count > 0)
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, MasterType.NonInventoryProductParent, productList);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.NonInventoryProduct, 0L);
            }
            else
            {
                if (productList != null && productList.Count > 0)
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, MasterType.ProductParent, productList);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.Default, 0L);
            }
        }
        /// <summary>
        /// Opens the row modify window, but only in edit mode with RMA enabled. The row's barcode
        /// must not be editable, the row must not be pending from an order into the accounting
        /// purchase, and it must have no free quantity.
        /// </summary>
        private void misummaryModify_Click(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableRMA && editMode)
            {
                var data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                if (data != null && data.IsBarcodeEditable == false && data.PendingTypeId != Convert.ToInt32(PendingType.NewTransactionFromOrderToPurchase_Accounting) && data.FreeQty == 0)
                {
                    // ProductList is first reloaded with the top 50 products, using the invoice
                    // product type when DNIP is 1 and the default type in every other case.
                    if (_viewModel._headerData.DNIP == 1)
                        _viewModel.ProductList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.InvoiceProduct);
                    else
                        _viewModel.ProductList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Default);

                    // A new window is built on each call and kept in editModifyUC, which the OK
                    // and close handlers below read. It is shown only when it produced header data
                    // with a serial list.
                    editModifyUC = new AccountingEditBodyWindow(data);
                    if (editModifyUC._headerData != null && editModifyUC._headerData.RMADataSource != null)
                    {
                        editModifyUC.win.Width = 1300;
                        editModifyUC.win.Height = 800;

                        // OK runs btnOk_Click, while both the Close and Cancel buttons run
                        // btnClose_Click.
                        editModifyUC.win.btnOk.Click += btnOk_Click;
                        editModifyUC.win.btnClose.Click += btnClose_Click;
                        editModifyUC.win.btnCancel.Click += btnClose_Click;
                        editModifyUC.constructorOpen = false;
                        editModifyUC.win.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the current row's serial list with copies of the window's _rmaTempDataSource,
        /// including ValidAvailableQty and PreviousQty. LineInfo is not rebuilt here.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            var data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
            if (data != null)
            {
                data.RMADataSource.Clear();
                foreach (var item in editModifyUC._rmaTempDataSource)
                {
                    RMAData rMAData = new RMAData();
                    rMAData.SerialNo = item.SerialNo;
                    rMAData.ValidAvailableQty = item.ValidAvailableQty;
                    rMAData.PreviousQty = item.PreviousQty;
                    rMAData.VoucherNo = item.VoucherNo;
                    rMAData.Date = item.Date;
                    rMAData.Details = item.Details;
                    rMAData.AgainstTransId = item.AgainstTransId;
                    data.RMADataSource.Add(rMAData);
                }
            }
        }

        /// <summary>
        /// Applies the modify window to the current row once ModifyOkClickValid passes. With
        /// AddNewRowInModify 1 it splits the row into the kept sold part plus a new row; otherwise
        /// it overwrites the row in place. Either way it then closes the window and calls
        /// SetBarcodePreviousQty(false).
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
            if (data != null)
            {
                if (editModifyUC._headerData != null && editModifyUC._headerData.Product != null)
                {
                    if (ModifyOkClickValid(data))
                    {
                        // Barcode types are read for both the grid row's product and the product
                        // chosen in the window, since the window may hold a different product.
                        MstBaseUnitData mstBarCodeTypeForNewRow = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                        MstBaseUnitData mstBarCodeTypeForLayoutRow = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editModifyUC._headerData.Product.Id);

                        if (editModifyUC._headerData.AddNewRowInModify == 1)
                        {

                            // On a split the current row keeps only the sold quantity, and for
                            // unique SerialNoWithOutMRP or U_SERIAL products its unsold serials
                            // are removed. For example, with five serials of which two are Sold
                            // and CurrentRowSoldQty 2, the row keeps Qty 2 and those two serials.
                            if (editModifyUC._headerData.CurrentRowSoldQty > 0)
                            {
                                data.Qty = editModifyUC._headerData.CurrentRowSoldQty;
                                //sometimes sold qty val will change by removing from data.rmadatasource because rmadatasource will connected with qty and soldqty checker is in descending order - based on the qty count.To avoid this re-assigning the old value to current row.

                                if (((mstBarCodeTypeForNewRow.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.SerialNoWithOutMRP))) && data.IsUnique.Equals(1) ) || (mstBarCodeTypeForNewRow.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.U_SERIAL)) && data.IsUnique.Equals(1)))
                                {
                                    // The unsold entries are gathered into a separate list first,
                                    // so removal does not happen while the same collection is
                                    // being enumerated.
                                    var rmaTempDataSourceForNewRow = data.RMADataSource.Where(x => x.Status != "Sold").ToList();
                                    if (rmaTempDataSourceForNewRow != null && rmaTempDataSourceForNewRow.Count > 0)
                                    {
                                        foreach (var item in rmaTempDataSourceForNewRow)
                                        {
                                            data.RMADataSource.Remove(item);
                                        }
                                    }
                                }
                            }

                            // A new row is created only for a positive quantity in the window;
                            // with Qty 0, the split just shrinks the current row.
                            if (editModifyUC._headerData.Qty > 0)
                            {
                                PurchaseVouchersBodyData pvbData = new PurchaseVouchersBodyData(_viewModel);
                                // Writable properties are copied by name from the window's header
                                // data, except Product, ProductAlias, RMADataSource and
                                // RateConverter. Each copied name must also exist as a readable
                                // property on the header data's runtime type for GetProperty to
                                // find it.
                                var properties = pvbData.GetType().GetProperties();
                                if (properties != null)
                                {
                                    string tempLineInfo = editModifyUC._headerData.LineInfo;
                                    pvbData.Product = editModifyUC._headerData.Product;
                                    // Sorting by MetadataToken gives a fixed, declaration-based
                                    // assignment order, since the order returned by GetProperties
                                    // is not guaranteed.
                                    var listOfProperties = properties.OrderBy(x => x.MetadataToken).ToList();
                                    foreach (var item in listOfProperties)
                                    {
                                        if (item.CanWrite && item.Name.ToString() != "Product" && item.Name.ToString() != "ProductAlias" && item.Name.ToString() != "RMADataSource" && item.Name.ToString() != "RateConverter")
                                            pvbData.GetType().GetProperty(item.Name).SetValue(pvbData, editModifyUC._headerData.GetType().GetProperty(item.Name).GetValue(editModifyUC._headerData, null), null);
                                    }
                                    // LineInfo is set back to the window's value after the copy,
                                    // and GetRowLineInfo later rebuilds it from the serials.
                                    pvbData.LineInfo = tempLineInfo;
                                }
                                // For unique SerialNoWithOutMRP or U_SERIAL products, the Sold
                                // serials are removed from the window's list so the new row gets
                                // only unsold ones. In the five-serial example, the new row gets
                                // the other three.
                                if (((mstBarCodeTypeForLayoutRow.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.SerialNoWithOutMRP))) && editModifyUC._headerData.IsUnique.Equals(1) ) || (mstBarCodeTypeForLayoutRow.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.U_SERIAL)) && editModifyUC._headerData.IsUnique.Equals(1)))
                                {
                                    var rmaTempDataSourceForSoldItems = editModifyUC._headerData.RMADataSource.Where(x => x.Status == "Sold").ToList();
                                    if (rmaTempDataSourceForSoldItems != null && rmaTempDataSourceForSoldItems.Count > 0)
                                    {
                                        foreach (var item in rmaTempDataSourceForSoldItems)
                                        {
                                            editModifyUC._headerData.RMADataSource.Remove(item);
                                        }
                                    }
                                }
                                // Serials are copied into new RMAData objects so the new row does
                                // not share entries with the window.
                                foreach (var item in editModifyUC._headerData.RMADataSource)
                                {
                                    RMAData rMAData = new RMAData();
                                    rMAData.SerialNo = item.SerialNo;
                                    rMAData.ValidAvailableQty = item.ValidAvailableQty;
                                    rMAData.PreviousQty = item.PreviousQty;
                                    rMAData.VoucherNo = item.VoucherNo;
                                    rMAData.Date = item.Date;
                                    rMAData.Details = item.Details;
                                    rMAData.AgainstTransId = item.AgainstTransId;
                                    pvbData.RMADataSource.Add(rMAData);
                                }
                                GetRowLineInfo(pvbData);
                                // The split flag and sold quantity copied from the window are
                                // reset, so the new row is treated as an ordinary row.
                                pvbData.AddNewRowInModify = 0;
                                pvbData.CurrentRowSoldQty = 0;
                                // The new row is inserted just before the last row of the body
                                // list. Row headers are then refreshed and RNo is renumbered from
                                // 1.
                                _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.Count - 1, pvbData);
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                UpdateRowNos();
                            }
                            editModifyUC.win.Close();
                            SetBarcodePreviousQty(false);
                        }
                        else
                        {
                            
                                var properties = data.GetType().GetProperties();
                                if (properties != null)
                                {
                                    string tempLineInfo = editModifyUC._headerData.LineInfo;
                                    // Same property copy as the split path, but onto the existing
                                    // row; the row's serials are replaced by the window's.
                                    data.Product = editModifyUC._headerData.Product;
                                    var listOfProperties = properties.OrderBy(x => x.MetadataToken).ToList();
                                    foreach (var item in listOfProperties)
                                    {
                                        if (item.CanWrite && item.Name.ToString() != "Product" && item.Name.ToString() != "ProductAlias" && item.Name.ToString() != "RMADataSource" && item.Name.ToString() != "RateConverter")
                                            data.GetType().GetProperty(item.Name).SetValue(data, editModifyUC._headerData.GetType().GetProperty(item.Name).GetValue(editModifyUC._headerData, null), null);
                                    }
                                    data.LineInfo = tempLineInfo;
                                }
                                // Unlike the split path, Sold serials are not filtered out here,
                                // so the row receives every entry in the window's list.
                                data.RMADataSource.Clear();
                                foreach (var item in editModifyUC._headerData.RMADataSource)
                                {
                                    RMAData rMAData = new RMAData();
                                    rMAData.SerialNo = item.SerialNo;
                                    rMAData.ValidAvailableQty = item.ValidAvailableQty;
                                    rMAData.PreviousQty = item.PreviousQty;
                                    rMAData.VoucherNo = item.VoucherNo;
                                    rMAData.Date = item.Date;
                                    rMAData.Details = item.Details;
                                    rMAData.AgainstTransId = item.AgainstTransId;
                                    data.RMADataSource.Add(rMAData);
                                }
                                GetRowLineInfo(data);
                                editModifyUC.win.Close();
                                SetBarcodePreviousQty(false);                            
                            


                        }
                    }
                    else
                    {
                        // Reached when ModifyOkClickValid returns false; nothing on the row has
                        // been changed at this point.
                        msh.MessageBox(MessageType.Warning, "Qty or Total no of serial nos are not valid.Please provide correct data based on product barcode type.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please select product.");
                }
            }
        }
    
        /// <summary>
        /// Assigns RNo 1, 2, 3 and so on in the body list's order, so it needs to run after any
        /// insert into that list.
        /// </summary>
        private void UpdateRowNos()
        {
            int rNo = 0;
            foreach (var item in _viewModel._bodyDataSource)
            {
                rNo++;
                item.RNo = rNo;
            }
        }

        /// <summary>
        /// Rebuilds LineInfo from the row's serials as a comma-and-space separated list. A null row
        /// is ignored, and an empty list yields an empty string.
        /// </summary>
        private void GetRowLineInfo(PurchaseVouchersBodyData data)
        {
            if (data != null)
            {
                int count = 0;
                data.LineInfo = string.Empty;
                foreach (var item in data.RMADataSource)
                {
                    count++;
                    if (count < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + item.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + item.SerialNo;
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the window's quantity and serial list fit the barcode type of the
        /// product chosen in the window. The split and in-place branches differ in how a zero
        /// quantity and Sold serials are treated.
        /// </summary>
        private bool ModifyOkClickValid(PurchaseVouchersBodyData data)
        {
            MstBaseUnitData mstBarCodeTypeForNewRow = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
            MstBaseUnitData mstBarCodeTypeForLayoutRow = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editModifyUC._headerData.Product.Id);

            // On a split, a zero or negative window Qty is always valid, because no new row is
            // created.
            if (editModifyUC._headerData.AddNewRowInModify == 1)
            {
                if (editModifyUC._headerData.Qty > 0)
                {
                    // SerialNoWithOutMRP products pass without checking serials; every other type
                    // needs at least one serial.
                    if (mstBarCodeTypeForLayoutRow != null && mstBarCodeTypeForLayoutRow.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.SerialNoWithOutMRP)))
                    {
                        return true;
                    }
                    else
                    {
                        if (editModifyUC._headerData.RMADataSource.Count > 0)
                        {
                            // For a unique U_SERIAL product on a split, Qty must equal the number
                            // of unsold serials. For example, Qty 3 with five serials of which two
                            // are Sold passes, while Qty 4 fails.
                            if (mstBarCodeTypeForLayoutRow.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.U_SERIAL)) && editModifyUC._headerData.IsUnique.Equals(1))
                            {
                                var validRmaStatusInRmaDataSource = editModifyUC._headerData.RMADataSource.Where(x => x.Status != "Sold").ToList();
                                if (validRmaStatusInRmaDataSource != null && editModifyUC._headerData.Qty == validRmaStatusInRmaDataSource.Count())
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // For an in-place edit, a zero or negative Qty is invalid and falls through to
                // false.
                if (editModifyUC._headerData.Qty > 0)
                {
                    if (mstBarCodeTypeForLayoutRow.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.SerialNoWithOutMRP)))
                    {
                        return true;
                    }
                    else
                    {
                        if (editModifyUC._headerData.RMADataSource.Count > 0)
                        {
                            // For a unique U_SERIAL product edited in place, Qty must equal the
                            // full serial count, Sold entries included. So Qty 3 with three
                            // serials passes, and with four it fails.
                            if (mstBarCodeTypeForLayoutRow.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.U_SERIAL)) && editModifyUC._headerData.IsUnique.Equals(1))
                            {
                                if (editModifyUC._headerData.RMADataSource != null && editModifyUC._headerData.Qty == editModifyUC._headerData.RMADataSource.Count)
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            // Reached for every combination not accepted above, such as an empty serial list for a
            // type other than SerialNoWithOutMRP.
            return false;
        }
    }
}
