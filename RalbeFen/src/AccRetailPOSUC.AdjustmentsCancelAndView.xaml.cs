/*
 * Implements the voucher-level actions of the accounting retail point-of-sale screen: deleting,
 * cancelling, viewing and manual-numbering vouchers, bulk-adding products from a search panel,
 * bill adjustments, copying earlier vouchers, and choosing pendings. Most actions follow the same
 * pattern: open a modal CustomWindow-based dialog, act only when its OKClicked is set, then write
 * results into the shared _viewModel (header, body grid source, summary) and recalculate totals.
 * Delete and cancel run a fixed chain of server checks before touching data. A result code of 3
 * from the delete or cancel step sends control back to the parameterless prompt overload. The
 * screen-wide flags editMode and atEditMode change how the adjustment and pending dialogs are
 * opened.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccRetailPOSUC.xaml
    /// </summary>
    public partial class AccRetailPOSUC
    {
        /// <summary>
        /// Deletes one voucher after a chain of gates, each of which must pass in order: the series
        /// and number must be present, the voucher must be valid against its invoice, no pending
        /// may have been executed on it, and both sales-invoice and POS edit/delete validations
        /// must accept a "delete". If the id is invalid or pendings exist, a linked-transaction
        /// window is built for the formatted voucher number instead of deleting.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            // A zero number or empty series skips every check and falls back to the parameterless
            // DeleteMechanism overload.
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (ch.GivenIdIsValidAgainstInvoice(deleteVoucherSeries, deleteVoucherNo, Convert.ToInt32(MenuItemId.AccountingPointOfSales)))
                {
                    // Any non-zero count means later transactions already consumed this voucher,
                    // so deleting is refused.
                    int pendingCheck = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, Convert.ToInt32(MenuItemId.AccountingPointOfSales));
                    if (pendingCheck == 0)
                    {
                        if (ValidationForAccountingSalesInvoiceEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete") && ValidationForAccountingPOSAndPOSExchangeEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                        {
                            // The deletion call needs the menu item record for Accounting Point of
                            // Sales from the session list. If that record is absent, nothing is
                            // deleted and no message is shown.
                            var querAccuntingPointOfSales = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.AccountingPointOfSales))).ToList();
                            if (querAccuntingPointOfSales != null && querAccuntingPointOfSales.Count>0)
                            {
                                // Result code 3 sends control back to the parameterless overload.
                                // Any other code reloads the screen through RefreshTransaction.
                                int returnResult = ch.TransactionsDeletionProcessForAccounting(querAccuntingPointOfSales[0], deleteVoucherSeries, deleteVoucherNo, SPName.spINSERTUPDATEDELETE_AccountingPayrollExpense.ToString());
                                if (returnResult == 3)
                                {
                                    DeleteMechanism();
                                }
                                else
                                {
                                    RefreshTransaction();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Builds the voucher number with its series characters so the
                        // linked-transaction window can show the transactions that block deletion.
                        string voucherNoWithChacter = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                        GetLinkedTransactionWindowUC getLinkedTransactionUC = new GetLinkedTransactionWindowUC(voucherNoWithChacter, false, Convert.ToInt32(MenuItemId.AccountingPointOfSales));
                    }
                }
                else
                {
                    string voucherNoWithChacter = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    GetLinkedTransactionWindowUC getLinkedTransactionUC = new GetLinkedTransactionWindowUC(voucherNoWithChacter, false, Convert.ToInt32(MenuItemId.AccountingPointOfSales));
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        /// <summary>
        /// Opens the product search panel for the current bin, price list and date, and merges
        /// every row with a positive issued quantity into the body grid. A row that matches an
        /// existing line adds to that line. Any other row creates a new line. Afterwards the method
        /// calls itself, so the panel reopens after each successful Add. It stops only when the
        /// user closes the panel, or adds rows that all have zero issued quantity. Errors are
        /// written to the log rather than shown.
        /// </summary>
        private void SearchPanel()
        {
            try
            {
                // Stock balances and search results depend on the bin, so without a bin the panel
                // is not opened at all.
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {

                    SearchPanelUC searchPanel = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);
                    CustomWindow cSearchPanel = new CustomWindow(searchPanel, "Add", "Close", "Search Panel");
                    cSearchPanel.Width = 1300;
                    cSearchPanel.Height = 520;
                    cSearchPanel.ShowDialog();

                    if (cSearchPanel.OKClicked)
                    {
                        var lstSearchPanelBody = searchPanel._searchPanelList.Where(x => x.QtyIssued > 0).ToList();

                        if (lstSearchPanelBody != null && lstSearchPanelBody.Count > 0)
                        {
                            foreach (var data in lstSearchPanelBody)
                            {
                                  // Expired stock is rejected per row. Other rows in the same
                                  // selection still go through.
                                  if (_viewModel.DoNotAllowExpiryStockForSearchPanel(data.Product.Id, data.ExpiryDate))
                                {
                                    var q = new List<AccountingPOSBodyDataNew>();
                                    

                                    // With these retail options on, an existing line is reused
                                    // only if every pricing attribute also matches: MRP, purchase
                                    // and sales rate, expiry day, margin and discount. Otherwise a
                                    // differently priced batch becomes its own line. Without these
                                    // options, product, barcode, colour, size, rack and style
                                    // number are enough.
                                    if(LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                                    {
                                        q = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)
                                        && x.Barcode.ToLower().Equals(data.LineInfo.ToLower())
                                        && x.Color.Id.Equals(data.Color.Id)
                                        && x.Size.Id.Equals(data.Size.Id)
                                        && data.MRP.Equals(x.MRP)
                                        && data.PRate.Equals(x.PRate)
                                        && data.SalesRate.Equals(x.SalesRate)
                                        && data.ExpiryDate.Date.Equals(x.ExpiryDate.Date)
                                        && x.MarginPercentage.Equals(data.MarginPercentage)
                                        && x.SaleDiscPercentage.Equals(data.SaleDiscPercentage)
                                        && x.Rack.Id.Equals(data.Rack.Id)
                                        && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower())
                                        ).ToList();
                                    }
                                    else
                                    {
                                        q = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)
                                        && x.Barcode.ToLower().Equals(data.LineInfo.ToLower())
                                        && x.Color.Id.Equals(data.Color.Id)
                                        && x.Size.Id.Equals(data.Size.Id)
                                        && x.Rack.Id.Equals(data.Rack.Id)
                                        && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower())
                                        ).ToList();
                                    }
                                    

                                    if (q != null && q.Count > 0)
                                    {
                                        // The check is made against the combined quantity. For
                                        // example, an existing line of 2 plus 3 issued, against 4
                                        // available, gives 5 > 4, so the row is refused with the
                                        // "Already Scanned" message.
                                        if (QtyValidation(q[0].Qty, data.QtyIssued, data.AvailableQty))
                                        {                                            
                                            bool freeProduct = false;
                                            string schemesStatusProductWise = string.Empty;
                                            // Schemes can veto the addition. When the call returns
                                            // false, the row is silently skipped and the existing
                                            // line keeps its quantity.
                                            if (ApplySchemesAndOffersForFreeProducts(q[0].Product.Id, data.QtyIssued, out freeProduct, data.LineInfo, out schemesStatusProductWise))
                                            {
                                                q[0].Qty += data.QtyIssued;
                                                // The bulk scheme discount applies only once the
                                                // merged quantity reaches the scheme quantity. For
                                                // example, 2 existing plus 3 issued with SchemeQty 5
                                                // and rate 10 gives Qty 5, so Disc becomes 10. With
                                                // SchemeQty 6, Disc is left unchanged.
                                                if (data.BSchemeDiscRate > 0 && q[0].Qty >= data.SchemeQty)
                                                    q[0].Disc = data.BSchemeDiscRate;
                                                q[0].SchemeQty = data.SchemeQty;
                                                q[0].BSchemeDiscRate = data.BSchemeDiscRate;
                                                // Balance is recomputed after the quantity change,
                                                // using the header's branch, location and bin.
                                                q[0].Balance = q[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, q[0].Product);

                                                // A free product is credited only when the scheme
                                                // reported one and the free-product control actually
                                                // holds gift rows. FillingFreeProductsDataToBody
                                                // then copies those gifts into the body.
                                                if (freeProduct && freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                                                {
                                                    q[0].GivenFreeQty += freePrUC._giftData.Qty;
                                                    FillingFreeProductsDataToBody();
                                                }

                                                if (LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(schemesStatusProductWise))
                                                    q[0].Narration5 = schemesStatusProductWise;

                                                // Discount schemes run before combo schemes, and
                                                // both run before the summary totals are
                                                // recalculated, so the totals include their effects.
                                                ApplyDiscSchemes(q[0]);

                                                //Combo Scheme Process
                                                ApplyComboSchemes(q[0]);

                                                _viewModel.UpdateSummaryData();
                                                _viewModel._headerData.ProductRate = q[0].Rate;
                                                _viewModel._headerData.ProductNet = q[0].Net;
                                                _viewModel._headerData.Product = q[0].Product;

                                                // Moves grid focus to the merged line so the user
                                                // sees which row changed.
                                                GetBorderRowFocus(_viewModel._bodyDataSource.IndexOf(q[0]));
                                                ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.IndexOf(q[0]));
                                            }
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Information, "Already Scanned or Qty exceeded.");
                                        }
                                    }
                                    else
                                    {
                                        bool freeProduct = false;
                                        string schemesStatusProductWise = string.Empty;
                                        if (ApplySchemesAndOffersForFreeProducts(data.Product.Id, data.QtyIssued, out freeProduct, data.LineInfo, out schemesStatusProductWise))
                                        {
                                            // No matching line exists, so a new body line is built
                                            // from the search row. Product and currency are
                                            // reloaded from master data by id rather than taken
                                            // from the row.
                                            AccountingPOSBodyDataNew bodyData = new AccountingPOSBodyDataNew(_viewModel);
                                            bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                                            bodyData.ConsignmentNo = data.ConsignmentNo;
                                            bodyData.Brand = data.Brand;
                                            bodyData.Category = data.Category;
                                            bodyData.SubCategory = data.SubCategory;
                                            bodyData.Type = data.Type;
                                            bodyData.SubType = data.SubType;
                                            bodyData.Style = data.Style;
                                            bodyData.Variant = data.Variant;
                                            bodyData.PartNo2 = data.PartNo2;
                                            bodyData.ExpiryDate = data.ExpiryDate;
                                            bodyData.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                                            bodyData.Qty = data.QtyIssued;
                                            bodyData.PRate = data.PRate;
                                            bodyData.RatioWithoutVAT = data.RatioWithoutVAT;
                                            bodyData.RatioWithVAT = data.RatioWithVAT;

                                            decimal mrp = 0;
                                            // The MRP is used as the selling rate only when FMIR
                                            // equals 1 and the row's MRP is positive. Otherwise
                                            // Rate falls back to the row's SalesRate. RFM records
                                            // that the MRP mode was active.
                                            if (_viewModel._summaryData.FMIR == 1)
                                            {
                                                mrp = data.MRP;
                                                bodyData.RFM = 1;
                                            }
                                            if (mrp > 0)
                                                bodyData.Rate = mrp;
                                            else
                                                bodyData.Rate = data.SalesRate;

                                            bodyData.DiscRate = data.SaleDiscPercentage;
                                            // Same threshold as for merged lines, but here only
                                            // the issued quantity is compared with the scheme
                                            // quantity.
                                            if (data.BSchemeDiscRate > 0 && bodyData.Qty >= data.SchemeQty)
                                                bodyData.Disc = data.BSchemeDiscRate;
                                            bodyData.SchemeQty = data.SchemeQty;
                                            bodyData.BSchemeDiscRate = data.BSchemeDiscRate;
                                            bodyData.SaleDiscPercentage = data.SaleDiscPercentage;
                                            bodyData.MarginPercentage = data.MarginPercentage;
                                            bodyData.SalesRate = data.SRate;
                                            bodyData.Size = data.Size;
                                            bodyData.Color = data.Color;
                                            bodyData.Barcode = data.LineInfo;
                                            bodyData.Currency = lh.GetMasterDataFromDataBaseUsingMstId(data.CurrencyId.ToString());
                                            // A currency id of 0 from master data is replaced by
                                            // the header currency only when the SM option is on
                                            // and negative stock is allowed.
                                            if (bodyData.Currency.Id == 0 && !LoginUserOptions.DoNotAllowNegativeStock && LoginUserOptions.EnableSM)
                                            {
                                                bodyData.Currency = _viewModel._headerData.Currency;
                                            }
                                            bodyData.ExchangeRate = data.ExchangeRate;
                                            bodyData.MRP = data.MRP;
                                            bodyData.Rack = data.Rack;
                                            bodyData.StyleNo = data.StyleNo;
                                            bodyData.UPLUG = data.UPLUG;

                                            // Lines without their own sales account or executive
                                            // inherit the header's values.
                                            if (bodyData.SalesAccount.Id == 0)
                                                bodyData.SalesAccount = _viewModel._headerData.SalesAccount;
                                            if (bodyData.Executive.Id == 0)
                                                bodyData.Executive = _viewModel._headerData.Executive;
                                            //Balance Calculation
                                            bodyData.Balance = bodyData.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bodyData.Product);
                                            // The line is added to the grid source before free
                                            // products and schemes are applied, because those
                                            // steps work on lines already in the body.
                                            _viewModel._bodyDataSource.Add(bodyData);
                                            GetBorderRowFocus(_viewModel._bodyDataSource.IndexOf(bodyData));
                                            ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.IndexOf(bodyData));

                                            if (freeProduct && freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                                            {
                                                bodyData.GivenFreeQty = freePrUC._giftData.Qty;
                                                FillingFreeProductsDataToBody();
                                            }

                                            if (LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(schemesStatusProductWise))
                                                bodyData.Narration5 = schemesStatusProductWise;

                                            ApplyDiscSchemes(bodyData);

                                            //Combo Scheme Process
                                            ApplyComboSchemes(bodyData);

                                            _viewModel.UpdateSummaryData();
                                            _viewModel._headerData.ProductRate = bodyData.Rate;
                                            _viewModel._headerData.ProductNet = bodyData.Net;
                                            _viewModel._headerData.Product = bodyData.Product;
                                        }
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Information, "Expired products should not be allowed.");
                                }
                            }

                            // Clears the panel's report grid and merges duplicate product lines
                            // before the panel reopens recursively.
                            searchPanel.dynamicReport.dgReport.ItemsSource = null;
                            _viewModel.DoNotAllowDuplicateProductsInSales();
                            SearchPanel();
                        }
                    }
                    // Returns focus to the barcode box once the panel is finally closed without
                    // further additions.
                    txtBarcode.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the Bin.");
                    comboStorageBin.Focus();
                }
            }
            catch (Exception ex)
            {
                ch.WriteErrorLog(ex.Message);
            }
        }

        /// <summary>
        /// Decides whether an issued quantity may be added to a line. When the SM option is on and
        /// negative stock is allowed, any quantity passes. Otherwise the existing body quantity
        /// plus the issued quantity must not exceed the available quantity. Equality passes, so 2 +
        /// 2 against 4 is accepted.
        /// </summary>
        private bool QtyValidation(decimal bodyQty, decimal issuedQty, decimal avilableQty)
        {
            if (LoginUserOptions.EnableSM && !LoginUserOptions.DoNotAllowNegativeStock)
            {
                return true;
            }
            else
            {
                if ((bodyQty + issuedQty) <= avilableQty)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        #region Common Functionalities        

        /// <summary>
        /// Resets the screen by asking the shared helper to recall the menu with this screen's menu
        /// data.
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        //We Can Use For Both New and Edit
        private void DoBillsAdjustmentProcess()
        {
            // The Branch, Party and Currency checks run in that order, and only the first missing
            // one is reported. The adjustment dialog needs all three to list the party's pending
            // customer invoices.
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        XElement xele = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.CustomerInvoicePending, _viewModel._headerData.Currency, false);
                        // The amount offered for adjustment is the balance total plus what is
                        // already adjusted. For example, a balance of 700 with 300 adjusted offers
                        // 1000. The current adjustment rows and both edit flags are passed so an
                        // edit can rework earlier allocations.
                        BillsAdjustment balAdj = new BillsAdjustment(xele, _viewModel._summaryData.BalanceTotal + _viewModel._summaryData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, Convert.ToInt32(MenuItemId.AccountingPointOfSales));
                        // The AutoAdjust setting is copied into the dialog before showing it and
                        // copied back on OK, so the choice survives between openings.
                        balAdj._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
                        balAdj.cwin.ShowDialog();
                        if (balAdj.cwin.OKClicked)
                        {
                            _viewModel._billsAdjustmentsHeaderData.AutoAdjust = balAdj._viewModel._headerData.AutoAdjust;
                            // On OK the screen adopts the dialog's adjustment list and refreshes
                            // its adjustment summary. Cancelling leaves the previous list in
                            // place.
                            _viewModel._billsAdjustmentsDataSource = balAdj._viewModel._billsAdjustmentsDataSource;
                            balAdj._viewModel.UpdateSummaryData();
                            _viewModel.UpdateBillsAdjustmentsSummary();
                            if (editMode)
                            {
                                // After one confirmed adjustment during an edit, atEditMode stays
                                // true, so later openings are told the adjustments were already
                                // reworked in this edit.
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

        //We Can Use For Both New and Edit
        private void DoSalesOrderBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        // Builds the same adjustment inputs as DoBillsAdjustmentProcess but shows
                        // no dialog. It takes the adjustment list straight from the freshly built
                        // BillsAdjustment. If Branch, Party or Currency is missing, nothing
                        // happens and no message is shown.
                        XElement xele = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.CustomerInvoicePending, _viewModel._headerData.Currency, false);
                        BillsAdjustment balAdj = new BillsAdjustment(xele, _viewModel._summaryData.BalanceTotal + _viewModel._summaryData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, Convert.ToInt32(MenuItemId.AccountingPointOfSales));
                        _viewModel._billsAdjustmentsDataSource = balAdj._viewModel._billsAdjustmentsDataSource;                        
                    }
                }
            }
        }

        //When Copy VNo is enabled
        private void MultipleCopyVoucherNoProcess()
        {
            // The copy dialog starts with the vouchers already chosen, so reopening it lets the
            // user edit the earlier selection.
            MultipleCopyVouchersWindowUC copyVoucher = new MultipleCopyVouchersWindowUC(Convert.ToInt32(MenuItemId.AccountingPointOfSales), editMode, _viewModel._copyVNoDataSource);
            copyVoucher.txtCopyVoucher.Focus();
            copyVoucher._cwin.ShowDialog();
            if (copyVoucher._cwin.OKClicked)
            {
                // Only a confirmed, non-empty selection replaces the stored list and triggers a
                // reload. An empty confirmation keeps the previous selection.
                if (copyVoucher._bodyDataSource != null && copyVoucher._bodyDataSource.Count > 0)
                {
                    _viewModel._copyVNoDataSource = copyVoucher._bodyDataSource;
                    GetMultipleCopyVNoDataByTransId();
                }
            }
        }

        private void GetMultipleCopyVNoDataByTransId()
        {
            try
            {
                // Packs the chosen transaction ids for the stored procedure. For example, ids 10
                // and 12 produce a Voucher element with two VoucherData children carrying TransId
                // 10 and 12.
                XElement xele = new XElement("Voucher");               

                foreach (var x in _viewModel._copyVNoDataSource)
                {
                    XElement voucherSelection = new XElement("VoucherData", new XAttribute("TransId", x.TransId));
                    xele.Add(voucherSelection);
                }

                // An empty result means none of the ids resolved to a voucher, which is reported
                // as an invalid voucher number.
                string result = dch.GetResultFromDataBase(SPName.spGET_MultipleVoucherNo.ToString(), xele, TransType.AccountingPOSFromCopyVNo.ToString());

                if (!String.IsNullOrEmpty(result))
                {
                    XElement xl = XElement.Parse(result);
                    _viewModel.FillingForMultipleCopyVNo(xl);

                    // The barcode-attribute pass runs after the basic fill, because it works on
                    // the values just loaded into the view model.
                    if (LoginUserOptions.EnableCopyVNoBasedOnAvailableStock)
                    {
                        DoCopyVNoFillMechanismForBarcodeAttributes(xl);
                    }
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

        //coppy vno based on available stock
        private void DoCopyVNoFillMechanismForBarcodeAttributes(XElement xele)
        {
            try
            {
                // Attributes are fetched by the header's CopyVNoTransId. The parsed attributes and
                // the voucher XML passed in are then handed to the view model together. Empty
                // attribute data leaves the transaction as already filled.
                string barcodeAttrsData = ch.GetCopyVNoDataForBarcodeAttributes(_viewModel._headerData.CopyVNoTransId);
                if (!string.IsNullOrEmpty(barcodeAttrsData))
                {
                    XElement barcodeAttrsXele = XElement.Parse(barcodeAttrsData);
                    _viewModel.FillValuesOfTheTransactionForTheCopyVNoOfBarcodeAttributes(barcodeAttrsXele, xele);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion

        #region Accounting Retail POS- COMMON FUNCTIONALITIES

        /// <summary>
        /// Opens the More window and wires its Cancel, View and Manual Voucher buttons to this
        /// screen. The window is kept in moreCwin so each handler can close it before running its
        /// action. The handlers are attached to the newly created moreWin on every call.
        /// </summary>
        private void btnMoreClickProcess()
        {
            AccRetailPOSMoreWindow moreWin = new AccRetailPOSMoreWindow(_fmData, _viewModel, moreConigXELe);
            moreCwin  = new CustomWindow( moreWin, "", "Close", "More");
            moreCwin.Width = 420;
            // The window height grows with the number of visible columns: up to 4 gives 250, 5–8
            // gives 400, 9–11 gives 450, and 12 or more gives 540.
            if (!(moreWin.visibleColumnCount > 4))
                moreCwin.Height = 250;
            else if (moreWin.visibleColumnCount > 4 && !(moreWin.visibleColumnCount > 8))
                moreCwin.Height = 400;
            else if (moreWin.visibleColumnCount > 8 && !(moreWin.visibleColumnCount > 11))
                moreCwin.Height = 450;
            else if (moreWin.visibleColumnCount > 11)
                moreCwin.Height = 540;

            moreWin.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            moreWin.btnView.Click += new RoutedEventHandler(btnView_Click);
            moreWin.btnManualVoucher.Click += new RoutedEventHandler(btnManualVoucher_Click);

            moreCwin.ShowDialog();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            CloseMoreCustomWindow();
            CancelMechanism();
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            CloseMoreCustomWindow();
            TransactionView();
        }

        private void btnManualVoucher_Click(object sender, RoutedEventArgs e)
        {
            CloseMoreCustomWindow();
            TransactionManualVoucher();
        }

        private void CloseMoreCustomWindow()
        {
            // moreCwin stays null until the More window has been opened once, so closing is
            // skipped before then.
            if (moreCwin != null)
                moreCwin.Close();
        }

        private void CancelMechanism()
        {
            // Takes the first Accounting Point of Sales menu record from the session. The indexer
            // throws if the session holds none.
            var query = LoginUserSession._LandevelMenuItemDataList.Where(fm => fm.MenuItemId.Equals(Convert.ToInt32(MenuItemId.AccountingPointOfSales)));
            LandevelMenuItemData fmData = query.ToList()[0];
            NewEditTransactionWindow cancelTrans = new NewEditTransactionWindow(_fmData, "Cancel Transaction");                      
            cancelTrans.txtVoucherNo.Focus();
            cancelTrans.cwin.ShowDialog();
            // Cancellation runs only after the dialog is confirmed. The checks then run in order:
            // not already cancelled, valid against invoice, no executed pendings, and both
            // edit/delete validations.
            if (cancelTrans.cwin.OKClicked)
            {
                if (cancelTrans.VoucherNo > 0 && !string.IsNullOrEmpty(cancelTrans.VoucherSeries))
                {
                    if (ch.CheckForVoucherCancellation(cancelTrans.VoucherSeries, cancelTrans.VoucherNo, fmData.MenuItemId))
                    {
                        if (ch.GivenIdIsValidAgainstInvoice(cancelTrans.VoucherSeries, cancelTrans.VoucherNo, fmData.MenuItemId))
                        {
                            int pendingCheck = ch.CheckPendingsExecuted(cancelTrans.VoucherSeries, cancelTrans.VoucherNo, fmData.MenuItemId);
                            if (pendingCheck == 0)
                            {
                                if (ValidationForAccountingSalesInvoiceEditAndDelete(cancelTrans.VoucherSeries, cancelTrans.VoucherNo, "delete") && ValidationForAccountingPOSAndPOSExchangeEditAndDelete(cancelTrans.VoucherSeries, cancelTrans.VoucherNo, "delete"))
                                {
                                    CancelMechanism(fmData, cancelTrans.VoucherSeries, cancelTrans.VoucherNo);
                                }
                            }
                            else
                            {
                                string voucherNoWithChacter = vsd.GetVoucherSeriesNoWithCharacter(cancelTrans.VoucherSeries, cancelTrans.VoucherNo);
                                GetLinkedTransactionWindowUC getLinkedTransactionUC = new GetLinkedTransactionWindowUC(voucherNoWithChacter, false, fmData.MenuItemId);
                            }
                        }
                        else
                        {
                            string voucherNoWithChacter = vsd.GetVoucherSeriesNoWithCharacter(cancelTrans.VoucherSeries, cancelTrans.VoucherNo);
                            GetLinkedTransactionWindowUC getLinkedTransactionUC = new GetLinkedTransactionWindowUC(voucherNoWithChacter, false, fmData.MenuItemId);
                        }
                    }
                    else
                    {
                        string voucherNoWithChacter = vsd.GetVoucherSeriesNoWithCharacter(cancelTrans.VoucherSeries, cancelTrans.VoucherNo);
                        msh.MessageBox(MessageType.Information, "Transaction '" + voucherNoWithChacter + "' Already Cancelled");
                    }
                }
                else
                {
                    // Confirming with a missing series or a zero number reopens this prompt, so
                    // the user is asked again until valid input is given or the dialog is
                    // dismissed.
                    CancelMechanism();
                }
            }
        }

        /// <summary>
        /// Performs the cancellation itself. Code 3 reopens the cancel prompt. Code 1 builds the
        /// cancelled-voucher XML and records it, which also updates the voucher status. Any other
        /// code ends without further action.
        /// </summary>
        private void CancelMechanism(LandevelMenuItemData fmData, string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                int returnResult = ch.TransactionsCancellationProcess(fmData, cancelVoucherSeries, cancelVoucherNo, SPName.spINSERTUPDATEDELETE_AccountingPayrollExpense.ToString());
                if (returnResult == 3)
                {
                    CancelMechanism();
                }
                else if (returnResult == 1)
                {
                    XElement cancelXele = ch.GetCancelledXelementForUpdate(fmData, cancelVoucherSeries, cancelVoucherNo);
                    // A null cancel XML skips the insertion step, leaving only the cancellation
                    // made by the first call.
                    if (cancelXele != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cancelXele, SPName.spINSERTUPDATEDELETE_CancelVoucherData.ToString(), TransType.AccountingPOSCancelVoucher.ToString(), fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }

        private void TransactionView()
        {
            // Dismissing the view dialog resets the screen through RefreshTransaction. Confirming
            // loads the chosen voucher.
            NewEditTransactionWindow viewTrans = new NewEditTransactionWindow(_fmData,"View Transaction");
            viewTrans.txtVoucherNo.Focus();
            viewTrans.cwin.ShowDialog();
            if (viewTrans.cwin.OKClicked)
            {
                ViewMechanism(viewTrans.VoucherSeries, viewTrans.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Loads a voucher through the edit loader and turns the screen into a view. On success
        /// editMode is cleared and the Tender, Save and Print panels are hidden, so the loaded
        /// voucher cannot be saved or reprinted from here. On failure the screen is refreshed. A
        /// zero number or empty series does nothing.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string result = DoEditMechanism(viewVoucherSeries, viewVoucherNo);
                // Updates the voucher-series display for the last voucher number right after
                // loading, whether or not the load succeeded.
                vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 2);
                if (!String.IsNullOrEmpty(result))
                {
                    editMode = false;                    
                    spTender.Visibility = System.Windows.Visibility.Collapsed;
                    spSave.Visibility = System.Windows.Visibility.Collapsed;
                    spPrint.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }

        /// <summary>
        /// Leaves any edit in progress by clearing the transaction and recolouring the last voucher
        /// number, then runs the manual-voucher flow. It always returns 1.
        /// </summary>
        private int TransactionManualVoucher()
        {
            if (editMode)
            {
                _viewModel.ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();
            return 1;
        }

        private void ManuVoucherProcess()
        {
            var query = LoginUserSession._LandevelMenuItemDataList.Where(fm => fm.MenuItemId.Equals(Convert.ToInt32(MenuItemId.AccountingPointOfSales)));
            // Like CancelMechanism, this indexes the first Accounting Point of Sales menu record
            // and throws if the session holds none.
            LandevelMenuItemData fmData = query.ToList()[0];

            //Giving The VoucherSeries
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, 0,string.Empty);
                        
            //For Manual Voucher
            ManualVoucherNoData mvNo = ch.ManualVoucherProcess(fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            // The manual number and series are applied only when the dialog ended with Save or
            // Print. Save takes priority over Print.
            if (mvNo.saveClicked || mvNo.printClicked)
            {
                _viewModel._headerData.VoucherNo = mvNo.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = mvNo.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mvNo.VoucherSeries;
                // ManualVoucher is 1 only while Save or PrintTransaction runs. It is reset below
                // whatever the outcome, along with voucherNo and editMode, so the next normal
                // voucher is numbered automatically.
                if (voucherNo > 0)
                {                    
                    _viewModel._headerData.ManualVoucher = 1;
                    if (mvNo.saveClicked)
                    {
                        Save();
                    }
                    else if (mvNo.printClicked)
                    {
                        var k=PrintTransaction();
                    }
                }
            }
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        private void btnCustomerInfoFunctionality()
        {
            // Creating the customer-info control with the shared view model is the whole action.
            // Focus then returns to the short-description or barcode entry.
            SMPOSCustomerInfoUC sMPOSCustomerInfoUC = new SMPOSCustomerInfoUC(_viewModel);
            SetFocustoShortDescOrBarcode();
        }       

        #endregion

        #region Payment Adjustment Process
        private void PendingsProcess(int pendingType)
        {
            // Opens the pending window for the given pending type, passing both edit flags.
            AccRetailPOSPendingWindow pendingWin = new AccRetailPOSPendingWindow(_viewModel,pendingType, editMode, atEditMode);
            pendingWin.cwin.ShowDialog();
            // Cancelling the pending window restores the party saved in PartyForConfiguration,
            // undoing any party change made inside the window.
            if (!pendingWin.cwin.OKClicked)
                _viewModel._headerData.Party = _viewModel._headerData.PartyForConfiguration;

            // The grid is rebound and totals recalculated in every case, because the pending
            // window works on the shared view model and may have changed the body.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel.UpdateSummaryData();            
        }
        #endregion
    }
}
