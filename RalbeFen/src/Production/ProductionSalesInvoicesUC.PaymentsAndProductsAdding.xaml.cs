/*
 * Loads the sales invoice body grid from pending-voucher XML or from a product picker, and runs
 * the modal dialogs for charges and deductions, payments, bills adjustment and voucher deletion.
 * Every path works on the view model's body list, which keeps one blank entry row at its end.
 * Before appending, the fill paths either clear the list or drop that trailing row, and afterwards
 * they add a fresh blank row and recompute the footer. When XML is loaded, the header contra
 * account, price list and tax class are first reset to empty masters, so the first product row
 * that carries each id sets it. Each dialog handler copies the current view model data into the
 * dialog, shows it, and on OK takes back the result and refreshes the matching summary.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace RalbeFen.Production
{
    /// <summary>
    /// Interaction logic for ProductionSalesInvoicesUC.xaml
    /// </summary>
    public partial class ProductionSalesInvoicesUC : UserControl, ITransaction
    {
        /// <summary>
        /// Builds a new collection holding only rows whose PendingTypeId differs from the given id,
        /// and swaps it in as a new instance instead of removing rows in place. For example, rows
        /// typed 1, 2, 1 filtered with 1 leave only the type-2 row. Code still holding the old
        /// instance keeps seeing the old rows.
        /// </summary>
        void ClearTheFilledPendingData(int pendingTypeId)
        {
            _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<ProductionSalesBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(pendingTypeId) == false).ToList());
        }
        /// <summary>
        /// Fills the body from a parent element whose ProductsData children each describe one
        /// pending line. An empty SelectedVouchersList means every child is taken. Otherwise only
        /// children whose PendingId string matches an entry are taken.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool ClearingRequired, PendingType pendingType, List<string> SelectedVouchersList)
        {
            // Clearing drops every row. Otherwise earlier rows are kept and only the trailing
            // blank entry row is removed, so the new rows land after them. On an empty list,
            // RemoveAt(-1) throws ArgumentOutOfRangeException.
            if (ClearingRequired)
            {
                _viewModel._bodyDataSource.Clear();
            }
            else
            {
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            }
            // Header masters start empty here because the per-row overload fills each of them only
            // while its Id is 0. The first product element carrying a header id therefore decides
            // the header value.
            _viewModel._headerData.ContraAccount = new CommonMstData();
            _viewModel._headerData.PriceList = new CommonMstData();
            _viewModel._headerData.TaxClass = new CommonMstData();
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                // Child elements with any other name are skipped.
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    if (SelectedVouchersList.Count > 0)
                    {
                        // The filter compares attribute strings exactly. A ProductsData element
                        // with no PendingId attribute throws NullReferenceException here whenever
                        // the list is non-empty.
                        if (SelectedVouchersList.Where(x => x.Equals(productsDataXEle.Attribute("PendingId").Value)).Count() > 0)
                        {
                            BodyFillingValues(productsDataXEle, pendingType);
                        }
                    }
                    else
                        BodyFillingValues(productsDataXEle, pendingType);
                }
            }
            // Restores the blank entry row at the end, which the insert handler and the next fill
            // both rely on.
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
            // Resets the rows just filled from pendings to FromPendings 0 and Qty 0. The ToList
            // call is only there to force the lazy Select to run.
            _viewModel._bodyDataSource.Where(x => x.FromPendings == 1).Select(x => { x.FromPendings = 0; x.Qty = 0M; return x; }).ToList();
            // Footer totals are recomputed only after all rows and the blank row are in place.
            _viewModel.UpdateFooterData();
        }
        /// <summary>
        /// Turns one ProductsData element into a body row marked FromPendings 1, appends it and
        /// rebinds the grid. ProductId, MRP, Rate, DiscRate, Disc, GrossMinusDisc, AssVal,
        /// ExecutiveId and LineInfo are read without null checks, so a missing one throws
        /// NullReferenceException. Every other attribute is optional and keeps the row's default
        /// value when absent. Numbers are parsed with Convert, which uses the current culture and
        /// throws FormatException on text that is not numeric.
        /// </summary>
        public void BodyFillingValues(XElement productsDataXEle, PendingType pendingType)
        {
            ProductionSalesBodyData pbd = new ProductionSalesBodyData(_viewModel);
            pbd.FromPendings = 1;
            pbd.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
            // Registers the product's group in ProductGroupList when no entry has that id, so the
            // group column can show a matching item. For example, ParentId 12 is added once, and a
            // second product of group 12 finds it and adds nothing. The row always gets its own
            // new MstType instance.
            if (pbd.ProductGroup != null)
            {
                MstType mst = new MstType();
                mst.Id = pbd.Product.ParentId;
                mst.Name = pbd.Product.Group.Name;
                List<MstType> modelNoList = new List<MstType>();
                modelNoList = _viewModel.ProductGroupList.Where(x => x.Id.Equals(mst.Id)).ToList();
                if (modelNoList != null && modelNoList.Count == 0)
                {
                    _viewModel.ProductGroupList.Add(mst);
                }
                pbd.ProductsGroupMstType = mst;
            }
            if (productsDataXEle.Attribute("SizeId") != null)
                pbd.Grade = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);
            if (productsDataXEle.Attribute("AreaId") != null)
            {
                if (_viewModel.OrderTypeList != null)
                {
                    // Non-numeric AreaId text throws FormatException. An id of 0 or below, or one
                    // missing from OrderTypeList, leaves OrderType unchanged.
                    var orderTypeId = Convert.ToInt64(productsDataXEle.Attribute("AreaId").Value);
                    if (orderTypeId > 0)
                    {
                        var orderTypes = _viewModel.OrderTypeList.Where(x => x.Id.Equals(orderTypeId)).ToList();
                        if (orderTypes != null && orderTypes.Count > 0)
                        {
                            pbd.OrderType = orderTypes[0];
                        }
                    }
                }
            }
            if (productsDataXEle.Attribute("ColorId") != null)
                pbd.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
            if (productsDataXEle.Attribute("SizeId") != null)
                pbd.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);
            // Header values are filled only while still empty, which depends on the reset done by
            // the list overload. Called on its own, this method keeps any header values already
            // set.
            if (_viewModel._headerData.ContraAccount.Id == 0)
            {
                if (productsDataXEle.Attribute("HeaderContraAccountId") != null)
                    _viewModel._headerData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("HeaderContraAccountId").Value);
            }
            if (_viewModel._headerData.TaxClass.Id == 0)
            {
                if (productsDataXEle.Attribute("TaxClassId") != null)
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(productsDataXEle.Attribute("TaxClassId").Value);
            }
            if (_viewModel._headerData.PriceList.Id == 0)
            {
                if (productsDataXEle.Attribute("PriceListId") != null)
                    _viewModel._headerData.PriceList = lh.GetCommonMstData(productsDataXEle.Attribute("PriceListId").Value);
            }
            if (productsDataXEle.Attribute("ContraAccountId") != null)
                pbd.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
            // Reads ContraAccount.Id directly, so ContraAccount must be non-null at this point. A
            // row with no account of its own, or with account id 0, falls back to the header
            // contra account.
            if (pbd.ContraAccount.Id == 0)
            {
                pbd.ContraAccount = _viewModel._headerData.ContraAccount;
            }
            // Stores the enum's integer value. ClearTheFilledPendingData later filters rows by
            // this value.
            pbd.PendingTypeId = Convert.ToInt32(pendingType);
            if (productsDataXEle.Attribute("PendingVNo") != null)
            {
                pbd.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
            }
            if (productsDataXEle.Attribute("PendingVNoDate") != null)
            {
                pbd.PendingDate = productsDataXEle.Attribute("PendingVNoDate").Value;
            }
            if (productsDataXEle.Attribute("RefBillNo") != null)
            {
                pbd.PendingRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
            }
            if (productsDataXEle.Attribute("RefBillDate") != null)
            {
                pbd.PendingRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
            }
            if (productsDataXEle.Attribute("PendingQty") != null)
            {
                pbd.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value);
            }
            if (productsDataXEle.Attribute("PendingBalanceQty") != null)
            {
                pbd.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value);
            }
            if (productsDataXEle.Attribute("PendingId") != null)
            {
                pbd.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
            }
            if (productsDataXEle.Attribute("UnitId") != null)
                pbd.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
            if (productsDataXEle.Attribute("CF") != null)
                pbd.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
            // A positive balance quantity wins over the element's own QtyInBase. For example,
            // PendingQty 10 with PendingBalanceQty 4 gives QtyInBase 4, while a balance of 0 falls
            // back to the QtyInBase attribute if present.
            if (pbd.PendingBalanceQty > 0)
            {
                pbd.QtyInBase = pbd.PendingBalanceQty;
            }
            else
            {
                if (productsDataXEle.Attribute("QtyInBase") != null)
                    pbd.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
            }
            pbd.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
            pbd.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
            pbd.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
            pbd.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
            if (productsDataXEle.Attribute("RNo") != null)
                pbd.RNo = Convert.ToInt32(productsDataXEle.Attribute("RNo").Value);
            if (productsDataXEle.Attribute("AddlDiscRate") != null)
                pbd.AddlDiscRate = Convert.ToDecimal(productsDataXEle.Attribute("AddlDiscRate").Value);
            if (productsDataXEle.Attribute("AddlDisc") != null)
                pbd.AddlDisc = Convert.ToDecimal(productsDataXEle.Attribute("AddlDisc").Value);
            pbd.GrossMinusDisc = Convert.ToDecimal(productsDataXEle.Attribute("GrossMinusDisc").Value);
            pbd.AssVal = Convert.ToDecimal(productsDataXEle.Attribute("AssVal").Value);
            // The ServiceTaxRate and ServiceTax attributes are stored in EDMRate and EDM.
            if (productsDataXEle.Attribute("ServiceTaxRate") != null)
            {
                pbd.EDMRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
            }
            if (productsDataXEle.Attribute("ServiceTax") != null)
            {
                pbd.EDM = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTax").Value);
            }
            if (productsDataXEle.Attribute("CustomsDutyRate") != null)
                pbd.CustomsDutyRate = Convert.ToDecimal(productsDataXEle.Attribute("CustomsDutyRate").Value);
            if (productsDataXEle.Attribute("BEDRate") != null)
                pbd.BEDRate = Convert.ToDecimal(productsDataXEle.Attribute("BEDRate").Value);
            if (productsDataXEle.Attribute("EdCessRate") != null)
                pbd.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
            if (productsDataXEle.Attribute("SHEdCessRate") != null)
                pbd.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value);
            if (productsDataXEle.Attribute("AddlDutyRate") != null)
                pbd.AddlDutyRate = Convert.ToDecimal(productsDataXEle.Attribute("AddlDutyRate").Value);
            if (productsDataXEle.Attribute("VATRate") != null)
                pbd.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
            if (productsDataXEle.Attribute("CSTRate") != null)
                pbd.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value);
            if (productsDataXEle.Attribute("CustomsDuty") != null)
                pbd.CustomsDuty = Convert.ToDecimal(productsDataXEle.Attribute("CustomsDuty").Value);
            if (productsDataXEle.Attribute("BED") != null)
                pbd.BED = Convert.ToDecimal(productsDataXEle.Attribute("BED").Value);
            if (productsDataXEle.Attribute("EdCess") != null)
                pbd.EdCess = Convert.ToDecimal(productsDataXEle.Attribute("EdCess").Value);
            if (productsDataXEle.Attribute("SHEdCess") != null)
                pbd.SHEdCess = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCess").Value);
            if (productsDataXEle.Attribute("AddlDuty") != null)
                pbd.AddlDuty = Convert.ToDecimal(productsDataXEle.Attribute("AddlDuty").Value);
            pbd.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
            pbd.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
            // ItemsSource is reassigned after every row, so the grid always points at whatever
            // collection instance _bodyDataSource currently holds.
            _viewModel._bodyDataSource.Add(pbd);
            dgBody.ItemsSource = _viewModel._bodyDataSource;
        }
        /// <summary>
        /// Opens the charges and deductions editor with the header exchange rate, date and tax
        /// class. Existing rows are handed to it only when there are any.
        /// </summary>
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC obj = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2");
            CustomWindow cwin = new CustomWindow(obj, "Ok", "Close", "Charges Deductions");
            cwin.Width = 900;
            cwin.Height = 400;
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                obj._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                obj.dgBody.ItemsSource = obj._chargesDeductionDataSource;
            }
            cwin.ShowDialog();
            // On OK, the dialog's rows are taken over only if they pass Validation. The summary is
            // recomputed in either case.
            if (cwin.OKClicked)
            {
                if (obj.Validation())
                {
                    _viewModel._chargesDeductionDataSource = obj._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }
        /// <summary>
        /// Always returns 1, whatever the delete dialog loop ends with.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }
        /// <summary>
        /// Asks for the voucher series and number to delete. Cancel ends the loop, and OK passes
        /// the choice to the checking overload.
        /// </summary>
        void DeleteMechanism()
        {
            NewDeleteTransactionWindow newWin = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            newWin.txtVoucherNo.Focus();
            newWin.cwin.ShowDialog();
            if (newWin.cwin.OKClicked)
            {
                DeleteMechanism(newWin.VoucherSeries, newWin.VoucherNo);
            }
        }
        /// <summary>
        /// Checks the voucher before deleting it. A blank series or a number of 0 or below reopens
        /// the picker. The voucher must also pass GivenIdIsValidAgainstInvoice and have no executed
        /// pendings.
        /// </summary>
        void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (ch.GivenIdIsValidAgainstInvoice(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId))
                {
                    int isExecuted = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                    if (isExecuted == 0)
                    {
                        List<string> permittedVoucherNos = new List<string>();
                        int baseTransactionMenuItemId = 0;
                        // Picks the base menu id for the deletion. The effective id is
                        // BaseMenuItemId when positive, else MenuItemId. If that id equals
                        // ProductionInvoice, the form's own MenuItemId is used, otherwise
                        // ProductionInvoice. For example, BaseMenuItemId 0 with MenuItemId equal
                        // to ProductionInvoice gives MenuItemId.
                        if (_fmData.BaseMenuItemId > 0)
                        {
                            if (_fmData.BaseMenuItemId == Convert.ToInt32(MenuItemId.ProductionInvoice))
                                baseTransactionMenuItemId = _fmData.MenuItemId;
                            else
                                baseTransactionMenuItemId = Convert.ToInt32(MenuItemId.ProductionInvoice);
                        }
                        else
                        {
                            if (_fmData.MenuItemId == Convert.ToInt32(MenuItemId.ProductionInvoice))
                                baseTransactionMenuItemId = _fmData.MenuItemId;
                            else
                                baseTransactionMenuItemId = Convert.ToInt32(MenuItemId.ProductionInvoice);
                        }
                        // permittedVoucherNos is passed as an empty list.
                        int returnValue = ch.TransactionsDeletionProcessForProductionSalesinvoicesAndCaptiveInvoices(_fmData, baseTransactionMenuItemId, deleteVoucherSeries, deleteVoucherNo,
                            SPName.GetProductionSalesVoucherData.ToString(), permittedVoucherNos, (long)MenuItemId.ProductionInvoice);
                        // A result of 3 reopens the voucher picker. Any other result refreshes the
                        // screen.
                        if (returnValue == 3)
                        {
                            DeleteMechanism();
                        }
                        else
                        {
                            RefreshTransaction();
                        }
                    }
                    else
                    {
                        // With pendings already executed, the voucher is left alone and the body
                        // is cleared after the message.
                        msh.MessageBox(MessageType.Information, "Transaction '" + (deleteVoucherSeries + " " + deleteVoucherNo.ToString()) + "' can not be edited \n because of pendings executed.");
                        _viewModel.ClearBody();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Transaction '" + (deleteVoucherSeries + " " + deleteVoucherNo.ToString()) + "' can not be edited \n because of pendings executed.");
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            DoPaymentsProcess();
        }
        /// <summary>
        /// Same pattern as the charges dialog. Existing payments are preloaded only when present,
        /// the dialog's list is adopted only if it validates, and the summary is refreshed on every
        /// OK.
        /// </summary>
        void DoPaymentsProcess()
        {
            PaymentsUC obj = new PaymentsUC(_viewModel._headerData.ExchangeRate);
            if (_viewModel._paymentsDataSource.Count > 0)
            {
                obj._paymentsDataSource = _viewModel._paymentsDataSource;
                obj.dgBody.ItemsSource = obj._paymentsDataSource;
            }
            obj.cwin.ShowDialog();
            if (obj.cwin.OKClicked)
            {
                if (obj.Validation())
                {
                    _viewModel._paymentsDataSource = obj._paymentsDataSource;
                }
                _viewModel.UpdatePaymentsSummary();
            }
        }

        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }
        /// <summary>
        /// Needs Branch, Party and Currency ids above 0, checked in that order, and only the first
        /// missing one is reported. The dialog receives the footer Balance plus Adjusted as its
        /// amount, for example 700 plus 300 gives 1000.
        /// </summary>
        void DoBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        XElement inputXML = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch,
                            _viewModel._headerData.Party, PendingType.BillsAdjustment, _viewModel._headerData.Currency, false);
                        BillsAdjustment obj = new BillsAdjustment(inputXML, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted,
                            editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                        // AutoAdjust is copied into the dialog before showing it and copied back
                        // on OK, so the choice persists across openings.
                        obj._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
                        obj.cwin.ShowDialog();
                        if (obj.cwin.OKClicked)
                        {
                            _viewModel._billsAdjustmentsHeaderData.AutoAdjust = obj._viewModel._headerData.AutoAdjust;
                            _viewModel._billsAdjustmentsDataSource = obj._viewModel._billsAdjustmentsDataSource;
                            obj._viewModel.UpdateSummaryData();
                            _viewModel.UpdateBillsAdjustmentsSummary();
                            // Once an adjustment is accepted in edit mode, atEditMode stays true
                            // and is passed to later openings of this dialog.
                            if (editMode)
                            {
                                atEditMode = true;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please Select Currency.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Party.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Branch.");
            }
        }

        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            // Inserting needs more than the blank entry row. The new row goes before the current
            // cell's row, and nothing is inserted when that row is not in the list.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                var row = dgBody.CurrentCell.Item as ProductionSalesBodyData;
                if (_viewModel._bodyDataSource.Contains(row) && msh.MessageBox(MessageType.Information, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    // The inserted row starts with the header contra account and executive, like a
                    // fresh entry row.
                    ProductionSalesBodyData insertRow = new ProductionSalesBodyData(_viewModel);
                    insertRow.ContraAccount = _viewModel._headerData.ContraAccount;
                    insertRow.Executive = _viewModel._headerData.Executive;
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(row), insertRow);
                    // Row header numbers are recomputed from the new count after the insert.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(MessageType.Information, "Row Inserted successfully.");
                }
            }
        }

        /// <summary>
        /// Populates a product combo when it loads, but only while constructorOpen is true and the
        /// static accoountWindowOpened flag is false.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbProductName = sender as ComboBox;
            if (cbProductName != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cbProductName.Focus();
                    ProductionSalesBodyData rowdata = cbProductName.DataContext as ProductionSalesBodyData;
                    if (rowdata != null)
                    {
                        List<CommonMstData> masters = new List<CommonMstData>();
                        // With a group chosen, the top 50 products of that group are loaded.
                        // Without a group, the top 50 of all products are loaded only when the row
                        // has no product yet. Otherwise the list passed on stays empty.
                        if (rowdata.ProductsGroupMstType.Id > 0)
                        {
                            masters = lh.GetTop50MastersFromDataBaseBasedOnParentId(MstTypeId.Product, MasterType.ProductsGroup, rowdata.ProductsGroupMstType.Id.ToString());
                        }
                        else
                        {
                            if (rowdata.Product.Id == 0)
                                masters = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Master);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cbProductName, rowdata.Product, _viewModel.ProductList, masters);
                    }
                }
            }
        }
        /// <summary>
        /// Typed text searches the group-based product list when the row has a group, else the full
        /// product list. DataContext must be a ProductionSalesBodyData, since rowdata is used
        /// without a null check.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cbcomboProduct = sender as ComboBox;
            if (cbcomboProduct != null)
            {
                ProductionSalesBodyData rowdata = cbcomboProduct.DataContext as ProductionSalesBodyData;
                if (rowdata.ProductsGroupMstType.Id > 0)
                {
                    ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Product, sender as ComboBox, e, _viewModel.GroupBasedProductList, MasterType.ProductsGroup, rowdata.ProductsGroupMstType.Id);
                }
                else
                {
                    ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.Master);
                }
            }
        }
        private void comboProduct_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            int tabIndex = (sender as ComboBox).TabIndex;
        }


        /// <summary>
        /// Treats the combo's TypeId as a menu item id and opens that screen in the main window's
        /// content panel. indexing with [0] throws ArgumentOutOfRangeException when the session
        /// list has no such item. The combo type id is kept in a static field.
        /// </summary>
        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                LandevelMenuItemData landevelMenuItemData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                MainWindowPanelHelper mpHelper = new MainWindowPanelHelper();
                MainWindowPanel temp = mpHelper.GetMainWindow();
                if (temp != null)
                {
                    mpHelper.AssignScreenToContentPanel(temp, landevelMenuItemData.MenuItemId);

                    // The minimize container is disabled while the opened screen is shown.
                    temp.MinimizeContainer.IsEnabled = false;
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A carriage return, as sent by Enter, is not passed to the search.
            if (e.Text != "\r")
            {
                // The ShowOnlyCustomersInSales option narrows the party search to customer
                // accounts. Both groups include cash, bank and OD accounts, filtered by the header
                // branch.
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                {
                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Master, _viewModel._headerData.Branch);
                }
                else
                {
                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Master, _viewModel._headerData.Branch);
                }
            }
        }
        private void btnRMA_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as Button).Focus();
        }
        /// <summary>
        /// Always returns 1 after starting the statement screen.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.ProductionInvoiceStatement, _fmData);
            return 1;
        }

        private void btnGetProduct_Click(object sender, RoutedEventArgs e)
        {
            GetProductsButtonClickProcess();
        }
        /// <summary>
        /// Opens the product picker in a 500 by 500 window, and only OK adds the picked products to
        /// the body.
        /// </summary>
        void GetProductsButtonClickProcess()
        {
            GetProductsDataUC obj = new GetProductsDataUC();
            CustomWindow cwin = new CustomWindow(obj, "Ok", "Cancel", "Products");
            cwin.Height = 500;
            cwin.Width = 500;
            cwin.ShowDialog();
            if (cwin.OKClicked)
            {
                AddProductsDataToBody(obj._dataSource);
            }
        }
        /// <summary>
        /// With more rows than the blank entry row, the user chooses: Yes clears everything, while
        /// No keeps the rows and only drops the trailing blank row before appending. With one row
        /// or none, the list is cleared without asking.
        /// </summary>
        void AddProductsDataToBody(List<GetProductsData> productsDataSource)
        {
            if (_viewModel._bodyDataSource.Count > 1)
            {
                if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
                    ProductsDataAddToBody(productsDataSource);
                }
                else
                {
                    _viewModel._bodyDataSource.Clear();
                    ProductsDataAddToBody(productsDataSource);
                }
            }
            else
            {
                _viewModel._bodyDataSource.Clear();
                ProductsDataAddToBody(productsDataSource);
            }
            _viewModel.UpdateFooterData();
        }
        /// <summary>
        /// Skips products whose Qty is 0 or less, then appends a blank entry row. For example,
        /// quantities 3, 0 and 2 give two rows plus the blank row.
        /// </summary>
        void ProductsDataAddToBody(List<GetProductsData> productsDataSource)
        {
            foreach (GetProductsData data in productsDataSource)
            {
                if (data.Qty > 0)
                {
                    ProductionSalesBodyData pbd = new ProductionSalesBodyData(_viewModel);
                    pbd.Product = data.Product;
                    pbd.Qty = data.Qty;
                    _viewModel._bodyDataSource.Add(pbd);
                }
            }
            _viewModel._bodyDataSource.Add(new ProductionSalesBodyData(_viewModel));
        }
    }
}
