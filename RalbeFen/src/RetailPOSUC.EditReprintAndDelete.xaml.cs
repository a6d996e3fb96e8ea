/*
 * Adds stock lines from a search panel and runs the edit, reprint, delete, charges-and-deductions,
 * customer info and hold actions of the retail POS screen. Each action opens a modal window, then
 * checks the voucher series and number the user gave through database calls that take XML
 * requests. Edit and reprint load the stored voucher into the shared _viewModel, and all of them
 * work through that model's header, body and summary data. The fields editMode, editedVoucherNo,
 * editedVoucherSeries, _voucherSeries and voucherNo are shared with the rest of the class. A zero
 * voucher number or an empty series reopens the prompt window, so the user is asked again until
 * the input is usable or the window is closed without OK.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using TalleTor.LandevelEnums;
using System.ComponentModel;
using System.Data;
using PrivoLia.TransactionsModel;
using Constants = TalleTor.Constants;
using RetailPOSBodyData = PrivoLia.RetailPOSBodyData;
namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RetailPOSUC.xaml
    /// </summary>
    public partial class RetailPOSUC : UserControl
    {
        #region Functionalities
        //Begin: Search panel
        private void SearchPanel()
        {

            // Each row the user picks in the search panel is merged into a matching body line or
            // added as a new line. The panel then opens again, so several rounds of picking can
            // run one after another. Everything runs inside one try block, so an exception at any
            // step stops the remaining rows of that round.
            try
            {
                // The panel is built from the storage bin, price list and date in the header, so a
                // bin with Id 0 or none at all blocks the search, shows a message and moves focus
                // to the bin combo.
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    SearchPanelUC searchPanel = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);
                    ControlFactory.CustomWindow win = new ControlFactory.CustomWindow(searchPanel, "Add", "Close", "Search Panel");
                    win.Width = 1300;
                    win.Height = 520;
                    win.ShowDialog();
                    if (win.OKClicked)
                    {
                        // Only panel rows with QtyIssued above zero are used; rows left at zero
                        // are ignored, and an empty result ends the loop without opening the panel
                        // again.
                        List<AccountingPOSSearchPanelBodyData> qtyData = searchPanel._searchPanelList.Where(x => x.QtyIssued > 0).ToList();
                        if (qtyData != null && qtyData.Count > 0)
                        {
                            foreach (AccountingPOSSearchPanelBodyData data in qtyData)
                            {
                                //Begin: Validation for already pending amount Executed
                                List<RetailPOSBodyData> searchedData = new List<RetailPOSBodyData>();
                                // With the SM, garments or footwear option on, the match also
                                // needs the same MRP, purchase rate, sales rate, expiry date (date
                                // part only), margin and sale discount percent. A barcode priced
                                // differently therefore becomes its own line. Barcode and style
                                // number are compared case-insensitively through ToLower in both
                                // branches.
                                if (Constants.LoginUserOptions.EnableSM || Constants.LoginUserOptions.EnableGarments || Constants.LoginUserOptions.EnableFootwear)
                                {
                                    searchedData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) &&
                                                                  x.Barcode.ToLower().Equals(data.LineInfo.ToLower()) && x.Color.Id.Equals(data.Color.Id) && x.Size.Id.Equals(data.Size.Id) &&
                                                                  (x.MRP.Equals(data.MRP) && x.PRate.Equals(data.PRate) && x.SalesRate.Equals(data.SalesRate) && x.ExpiryDate.Date.Equals(data.ExpiryDate.Date) &&
                                                                  x.MarginPercentage.Equals(data.MarginPercentage) && x.SaleDiscPercentage.Equals(data.SaleDiscPercentage) && x.Rack.Id.Equals(data.Rack.Id) &&
                                                                  x.StyleNo.ToLower().Equals(data.StyleNo.ToLower()))).ToList();
                                }
                                else
                                {
                                    searchedData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) &&
                                                                x.Barcode.ToLower().Equals(data.LineInfo.ToLower()) && x.Color.Id.Equals(data.Color.Id) && x.Size.Id.Equals(data.Size.Id) &&
                                                                x.Rack.Id.Equals(data.Rack.Id) && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower())).ToList();
                                }

                                // When several body lines match, only the first one,
                                // searchedData[0], receives the added quantity.
                                if (searchedData != null && searchedData.Count > 0)
                                {
                                    // The line quantity plus the newly issued quantity is checked
                                    // against the panel's available quantity. For example, 3 on
                                    // the line plus 2 issued against 4 available gives 5 > 4, so
                                    // the row is refused with a message and the loop moves on to
                                    // the next picked row.
                                    if (QtyValidation(searchedData[0].Qty, data.QtyIssued, data.AvailableQty))
                                    {
                                        bool IsFreeProductsAdded = false;
                                        string bySchemeId = string.Empty;
                                        // The line changes only when
                                        // ApplySchemesAndOffersForFreeProducts returns true; on
                                        // false the row is skipped with no message here. The out
                                        // values say whether free products were added and which
                                        // scheme applied.
                                        if (ApplySchemesAndOffersForFreeProducts(searchedData[0].Product.Id, data.QtyIssued, out IsFreeProductsAdded, data.LineInfo, out bySchemeId))
                                        {
                                            //Begin: to trigger peice rate change event on the body grid
                                            searchedData[0].isSchemeApply = false;
                                            searchedData[0].Qty = searchedData[0].Qty + data.QtyIssued;//Duplicate check is there in Edit value
                                            searchedData[0].isSchemeApply = true;
                                            //End: to trigger peice rate change event on the body grid
                                            searchedData[0].Balance = searchedData[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, searchedData[0].Product);
                                            if (IsFreeProductsAdded && freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                                            {
                                                // On an existing line the gift quantity is added to
                                                // GivenFreeQty, while a new line has it assigned
                                                // outright; FillingFreeProductsDataToBody then
                                                // brings the free items into the body.
                                                searchedData[0].GivenFreeQty += freePrUC._giftData.Qty;
                                                FillingFreeProductsDataToBody();
                                            }
                                            // The scheme id goes into Narration5 only when
                                            // product-wise schemes are enabled and an id was
                                            // returned; otherwise Narration5 keeps its value.
                                            if (Constants.LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(bySchemeId)) searchedData[0].Narration5 = bySchemeId;
                                            //Apply Discount Schemes
                                            _viewModel.ApplyDiscSchemes(searchedData[0]);
                                            //Apply Combo Schemes
                                            _viewModel.ApplyComboSchemes(searchedData[0]);

                                            // Summary totals are recomputed after the discount and
                                            // combo schemes, so they include any discount those
                                            // schemes set on the line.
                                            _viewModel.UpdateSummaryData();
                                            // Both focus helpers take the line's position in the
                                            // body source; IndexOf finds the existing line here.
                                            GetBorderRowFocus(_viewModel._bodyDataSource.IndexOf(searchedData[0]));
                                            ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.IndexOf(searchedData[0]));
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Message, "Already Scanned or Qty exceeded.");
                                    }
                                }
                                else
                                {
                                    // No matching line exists, so the picked row becomes a new
                                    // body line. Its quantity is not passed through QtyValidation;
                                    // only the scheme check decides whether it is added.
                                    bool IsFreeProductsAdded = false;
                                    string bySchemeId = string.Empty;
                                    if (ApplySchemesAndOffersForFreeProducts(data.Product.Id, data.QtyIssued, out IsFreeProductsAdded, data.LineInfo, out bySchemeId))
                                    {
                                        // isSchemeApply is false while the fields are copied and
                                        // is set to true just before the line is added to the body
                                        // source.
                                        RetailPOSBodyData posBodyData = new RetailPOSBodyData(_viewModel) { isSchemeApply = false };
                                        // Product and currency are fetched again from master data
                                        // by id instead of being taken from the panel row's
                                        // objects.
                                        posBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                                        posBodyData.ConsignmentNo = data.ConsignmentNo;
                                        posBodyData.Brand = data.Brand;
                                        posBodyData.Category = data.Category;
                                        posBodyData.SubCategory = data.SubCategory;
                                        posBodyData.Type = data.Type;
                                        posBodyData.SubType = data.SubType;
                                        posBodyData.Style = data.Style;
                                        posBodyData.Variant = data.Variant;
                                        posBodyData.PartNo2 = data.PartNo2;
                                        posBodyData.ExpiryDate = data.ExpiryDate;
                                        posBodyData.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                                        posBodyData.Qty = data.QtyIssued;
                                        posBodyData.PRate = data.PRate;
                                        posBodyData.RatioWithoutVAT = data.RatioWithoutVAT;
                                        posBodyData.RatioWithVAT = data.RatioWithVAT;
                                        posBodyData.Rate = data.SalesRate;
                                        // DiscRate is set only for a positive sale discount, while
                                        // SaleDiscPercentage is always copied. Rate takes the
                                        // panel's SalesRate and the line's SalesRate takes the
                                        // panel's SRate, two different source fields.
                                        if (data.SaleDiscPercentage > 0) posBodyData.DiscRate = data.SaleDiscPercentage;
                                        posBodyData.SaleDiscPercentage = data.SaleDiscPercentage;
                                        posBodyData.MarginPercentage = data.MarginPercentage;
                                        posBodyData.SalesRate = data.SRate;
                                        posBodyData.Size = data.Size;
                                        posBodyData.Color = data.Color;
                                        posBodyData.Barcode = data.LineInfo;
                                        posBodyData.Currency = lh.GetMasterDataFromDataBaseUsingMstId(data.CurrencyId.ToString());
                                        // When the currency lookup gives Id 0, the header currency
                                        // is used instead, but only with SM enabled and negative
                                        // stock allowed; in every other case the line keeps the
                                        // currency with Id 0.
                                        if (posBodyData.Currency.Id == 0 && !Constants.LoginUserOptions.DoNotAllowNegativeStock && Constants.LoginUserOptions.EnableSM)
                                        {
                                            posBodyData.Currency = _viewModel._headerData.Currency;
                                        }
                                        posBodyData.ExchangeRate = data.ExchangeRate;
                                        posBodyData.MRP = data.MRP;
                                        posBodyData.Rack = data.Rack;
                                        posBodyData.StyleNo = data.StyleNo;
                                        posBodyData.UPLUG = data.UPLUG;
                                        // Sales account and executive fall back to the header
                                        // values only when the new line has none (Id 0).
                                        if (posBodyData.SalesAccount.Id == 0) posBodyData.SalesAccount = _viewModel._headerData.SalesAccount;
                                        if (posBodyData.Executive.Id == 0) posBodyData.Executive = _viewModel._headerData.Executive;
                                        posBodyData.Balance = posBodyData.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id,
                                        posBodyData.Product);
                                        posBodyData.isSchemeApply = true;
                                        // The line must be in the body source before the focus
                                        // calls, because IndexOf returns -1 for a line that has
                                        // not been added.
                                        _viewModel._bodyDataSource.Add(posBodyData);
                                        GetBorderRowFocus(_viewModel._bodyDataSource.IndexOf(posBodyData));
                                        ShowingFocusOnRecentlyAddedProduct(_viewModel._bodyDataSource.IndexOf(posBodyData));
                                        //Begin: Scheme free qty filling the products added in free products
                                        if (IsFreeProductsAdded && freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                                        {
                                            posBodyData.GivenFreeQty = freePrUC._giftData.Qty;
                                            // The free quantity is set on the line before
                                            // FillingFreeProductsDataToBody runs, so the body
                                            // holds both the sold line and its free items.
                                            FillingFreeProductsDataToBody();
                                        }
                                        if (Constants.LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(bySchemeId)) posBodyData.Narration5 = bySchemeId;
                                        //Apply Discount Schemes
                                        _viewModel.ApplyDiscSchemes(posBodyData);
                                        //Apply Combo Schemes
                                        _viewModel.ApplyComboSchemes(posBodyData);
                                        _viewModel.UpdateSummaryData();
                                    }
                                }
                            }
                            // The grid source is cleared and SearchPanel is called again, which
                            // opens a fresh panel for the next round. Each OK with at least one
                            // picked quantity repeats this, and a Close or an OK with nothing
                            // picked ends it.
                            searchPanel.dynamicReport.dgReport.ItemsSource = null;
                            SearchPanel();
                        }
                    }
                    // Focus returns to the barcode box whenever a bin was set, whether or not
                    // anything was added.
                    txtBarcode.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please select the Bin.");
                    comboStorageBin.Focus();
                }

            }
            catch (Exception ex)
            {
                // Errors are written to the error log only; the user sees no message.
                ch.WriteErrorLog(ex.Message);
                return;
            }
        }
        //End: Search panel
        private bool QtyValidation(decimal bodyQty, decimal issuedQty, decimal avilableQty)
        {
            // With SM enabled and negative stock allowed, any quantity passes. Otherwise the line
            // quantity plus the issued quantity may reach but not pass the available quantity: 2 +
            // 3 against 5 passes, and 2 + 4 against 5 fails.
            if (Constants.LoginUserOptions.EnableSM && !Constants.LoginUserOptions.DoNotAllowNegativeStock)
            {
                return true;
            }
            else
            {
                if (bodyQty + issuedQty <= avilableQty)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        //Begin Edit Transaction
        public void EditTransaction()
        {
            // The edit prompt collects a voucher series and number, and only an OK leads on to
            // EditMechanism.
            NewEditTransactionWindow win = new NewEditTransactionWindow(_fmData);
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked)
                EditMechanism(win.VoucherSeries, win.VoucherNo);
        }

        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            // The voucher has to pass several checks before it is loaded: a valid invoice id, a
            // cancellation check, no executed pendings, both barcode validations and the
            // one-time-password step. A failed invoice id check ends the method without a message
            // here.
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string vs = editVoucherSeries;
                int vno = editVoucherNo;
                //Check Given Id is valid against Invoice table
                if (ch.GivenIdIsValidAgainstInvoice(vs, vno, _posFMData.MenuItemId))
                {
                    //Begin: Check cancellation
                    if (ch.CheckForVoucherCancellation(vs, vno, _posFMData.MenuItemId))
                    {
                        //Begin: Check whether any pending transaction has been set off fully 
                        int result = ch.CheckPendingsExecuted(vs, vno, _posFMData.MenuItemId);
                        // A result of 0 lets the edit go on. Any other value opens the linked
                        // transaction window for the formatted voucher number with true as its
                        // flag, while the delete path passes false.
                        if (result == 0)
                        {
                            // Both checks receive "edit", which appears in their messages. Because
                            // && stops at the first false result, the exchange check and its
                            // message are skipped when the sales invoice check fails.
                            if (ValidationForAccountingSalesInvoiceEditAndDelete(vs, vno, "edit") && ValidationForAccountingPOSAndPOSExchangeEditAndDelete(vs, vno, "edit"))
                            {
                                // The voucher is loaded into the screen only after
                                // GenerateOTPForDeletionOrEditionProcess returns true; false is
                                // passed along with the header data.
                                if (ch.GenerateOTPForDeletionOrEditionProcess(vs, vno, _fmData,false,_viewModel._headerData))
                                    DoEditMechanism(vs, vno);
                            }
                        }
                        else
                        {
                            string transNo = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                            GetLinkedTransactionWindowUC win = new GetLinkedTransactionWindowUC(transNo, true, _posFMData.MenuItemId);
                        }
                    }
                    else
                    {
                        // When the cancellation check returns false, the voucher is reported as
                        // cancelled and is not loaded.
                        string transNo = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                        msh.MessageBox(MessageType.Message, "Transaction \'" + transNo + "\' is Cancelled");
                    }
                }
            }
            else
            {
                // A zero or negative number, or an empty series, opens the edit prompt again.
                EditTransaction();
            }
        }

        /// <summary>
        /// The check asks the database whether barcodes on this voucher were already sold or used.
        /// With RMA on and off, the same stored procedure is called with a different transaction
        /// type. A result of "1" blocks the action with a message, any other non-empty result
        /// allows it, and an empty result returns false with no message.
        /// </summary>
        private bool ValidationForAccountingSalesInvoiceEditAndDelete(string vs, int vn, string delOredit)
        {
            string vno = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);

            // The request is a Voucher element with a VoucherData child that carries the menu item
            // id, the POS return menu item id and the formatted voucher number.
            XElement element = new XElement(StringConstants.Voucher,
                new XElement(StringConstants.VoucherData, new XAttribute(StringConstants.MenuItemId, _posFMData.MenuItemId),
                new XAttribute("ReturnMenuItemId", Convert.ToInt32(MenuItemId.RetailPOSReturn)), new XAttribute("VoucherNo", vno)));
            string checkEditedOrDeledBarcodes = string.Empty;
            if (Constants.LoginUserOptions.EnableRMA)
            {
                checkEditedOrDeledBarcodes = dch.GetResultFromDataBase(SPName.CheckEditedOrDeletedBarcodesForRMAProcess.ToString(), element,
                    ((int)TransType.CheckEditedOrDeletedBarcodesForRMAProcess).ToString());
                if (!string.IsNullOrEmpty(checkEditedOrDeledBarcodes))
                {
                    if (checkEditedOrDeledBarcodes == "1")
                    {
                        msh.MessageBox(MessageType.Message, "You can't " + delOredit + " this transaction " + vno + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    return true;
                }
                return false;
            }
            else
            {
                checkEditedOrDeledBarcodes = dch.GetResultFromDataBase(SPName.CheckEditedOrDeletedBarcodesForRMAProcess.ToString(), element,
                    ((int)TransType.CheckEditedOrDeletedPOSBarcodesWithSalesInvoice).ToString());
                if (!string.IsNullOrEmpty(checkEditedOrDeledBarcodes))
                {
                    if (checkEditedOrDeledBarcodes == "1")
                    {
                        msh.MessageBox(MessageType.Message, "You can't " + delOredit + " this transaction " + vno + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// This check only runs with RMA enabled; otherwise it returns true. The XML here puts the
        /// attributes directly on the Voucher element with no VoucherData child. "delete" selects
        /// the accounting POS transaction type, and any other string selects the POS exchange type.
        /// A result of "1", another non-empty value or an empty value is handled the same way as in
        /// the sales invoice check.
        /// </summary>
        private bool ValidationForAccountingPOSAndPOSExchangeEditAndDelete(string vs, int vn, string delOredit)
        {
            if (Constants.LoginUserOptions.EnableRMA)
            {
                string vno = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
                XElement element = new XElement(StringConstants.Voucher, new XAttribute(StringConstants.MenuItemId, _posFMData.MenuItemId),
                    new XAttribute("VoucherNo", vno));
                string checkEditedOrDeledBarcodes = string.Empty;
                if (delOredit == "delete")
                {
                    checkEditedOrDeledBarcodes = dch.GetResultFromDataBase(SPName.CheckEditedOrDeletedBarcodesWithPOSTransactions.ToString(), element,
                        ((int)TransType.CheckEditedorDeletedBarcodesWithAccountingPOSTransactions).ToString());
                }
                else
                {
                    checkEditedOrDeledBarcodes = dch.GetResultFromDataBase(SPName.CheckEditedOrDeletedBarcodesWithPOSTransactions.ToString(), element,
                        ((int)TransType.CheckEditedOrDeletedPOSExchangeBarcodesWithPOSTransactions).ToString());
                }
                if (!string.IsNullOrEmpty(checkEditedOrDeledBarcodes))
                {
                    if (checkEditedOrDeledBarcodes == "1")
                    {
                        msh.MessageBox(MessageType.Message, "You can't " + delOredit + " this transaction " + vno + " because some of the barcodes were already exchanged in another voucher.");
                        return false;
                    }
                    return true;
                }
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// The voucher is loaded through LoadRetailPOSVoucherData with the return menu item id, the
        /// series, the number and the menu item id. The raw XML string is returned, or an empty
        /// string when an exception is caught.
        /// </summary>
        public string DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                XElement secondXelement = new XElement(StringConstants.Voucher);
                XElement vData_Edit = new XElement(StringConstants.VoucherData,
                        new XAttribute(StringConstants.POSReturnMenuItemId, Convert.ToInt32(MenuItemId.RetailPOSReturn)),
                        new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit));
                vData_Edit.Add(new XAttribute(StringConstants.MenuItemId, _posFMData.MenuItemId));
                secondXelement.Add(vData_Edit);
                string getDatafromDB = dch.GetResultFromDataBase(SPName.LoadRetailPOSVoucherData.ToString(), secondXelement, ((int)TransType.LoadRetailPOSVoucherData).ToString());
                if (!string.IsNullOrEmpty(getDatafromDB))
                {
                    // The current transaction is cleared before the loaded voucher fills the view
                    // model, so no lines from before remain mixed in.
                    _viewModel.ClearingTheTransactionValues();
                    XElement elementResult = XElement.Parse(getDatafromDB);
                    editMode = true;//Must be true
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForPOS(elementResult, editMode);
                    if (_viewModel._headerData.StorageBin != null)
                        _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                    // The combo boxes get their item sources again from the view model lists after
                    // the fill step.
                    ReassigningPartyMstDataItemSources();
                    //Begin: Scheme Process
                    if (Constants.LoginUserOptions.EnableLoyalityPoints)
                    {
                        // Loyalty point settings are loaded only when loyalty points are enabled.
                        GetCustomerLoyalityPointsDef();
                    }
                    //End: Scheme Process
                    editedVoucherNo = voucherNo_Edit;
                    // Pending details are read after the body is filled, because they are looked
                    // up by each line's PendingId.
                    SetPendingDataForEdit();
                    // The voucher number is read from the VoucherNo attribute of the result's
                    // Voucher child. The split result's first element becomes editedVoucherSeries.
                    // A missing element or attribute throws here, and the catch block reports it.
                    string vno = elementResult.Element(StringConstants.Voucher).Attribute("VoucherNo").Value.ToString();
                    _viewModel._summaryData.LastVno = vno;
                    string[] vnpd = vsd.GetVoucherSeriesAndVoucherNoBySpliting(vno);
                    editedVoucherSeries = vnpd[0];
                    // The rule against duplicate products in sales is applied again to the loaded
                    // lines.
                    _viewModel.DoNotAllowDuplicateProductsInSales();
                }
                else
                {
                    // An empty database result turns edit mode off and reopens the edit prompt.
                    msh.MessageBox(MessageType.Message, "Please enter valid Voucher No");
                    editMode = false;
                    EditTransaction();
                }

                return getDatafromDB;
            }
            catch (Exception ex)
            {
                // The exception text is shown as a critical message. editMode may already be true
                // at this point if the exception happened after it was set.
                msh.MessageBox(MessageType.Critical, ex.Message);
                return string.Empty;
            }
        }

        private void ReassigningPartyMstDataItemSources()
        {
            // The combo boxes are rebound to the view model's lists.
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboCouponAccount.ItemsSource = _viewModel.CouponsAccountList;
            comboHeaderExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboItems.ItemsSource = _viewModel.ProductList;
        }

        private void SetPendingDataForEdit()
        {
            // Only lines with a PendingId above zero are linked to pending data; the rest keep
            // their values.
            foreach (RetailPOSBodyData rData in _viewModel._bodyDataSource)
            {
                if (rData.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(rData.PendingId, rData);
                }
            }
        }

        private void SetRowPendingDataByPendingId(long pendingId, RetailPOSBodyData data)
        {
            // The request carries only the pending id of the line.
            XElement element = new XElement(StringConstants.Voucher,
                  new XElement(StringConstants.VoucherData,
                      new XAttribute(StringConstants.PendingId, pendingId)));


            string getPendingData = dch.GetResultFromDataBase(SPName.GetVoucherPendingDetailsByPendingId.ToString(), element,
                                                                                            ((int)TransType.GetVoucherPendingDetailsByPendingId).ToString());
            if (!string.IsNullOrEmpty(getPendingData))
            {
                XElement xEle = XElement.Parse(getPendingData);
                // Each returned element overwrites the line's pending fields, so when there are
                // several elements the last one decides the values.
                foreach (XElement ele in xEle.Elements())
                {
                    data.PendingTypeId = Convert.ToInt32(ele.Attribute(StringConstants.PendingTypeId).Value);
                    // The order number, order date, reference bill number and reference bill date
                    // are filled only for sales order pendings, and each one only when its
                    // attribute exists.
                    if (data.PendingTypeId.Equals(Convert.ToInt32(PendingType.SalesOrder)))
                    {
                        if (ele.Attribute(StringConstants.PendingVNo) != null)
                        {
                            data.PendingOrderVNo = ele.Attribute(StringConstants.PendingVNo).Value;
                        }
                        if (ele.Attribute(StringConstants.PendingDate) != null)
                        {
                            data.PendingOrderDate = ele.Attribute(StringConstants.PendingDate).Value;
                        }
                        if (ele.Attribute(StringConstants.RefBillNo) != null)
                        {
                            data.PendingOrderRefBillNo = ele.Attribute(StringConstants.RefBillNo).Value;
                        }
                        if (ele.Attribute(StringConstants.RefBillDate) != null)
                        {
                            data.PendingOrderRefBillDate = ele.Attribute(StringConstants.RefBillDate).Value;
                        }
                    }
                    data.PendingQty = Convert.ToDecimal(ele.Attribute(StringConstants.PendingValue).Value);
                    decimal currentPen = Convert.ToDecimal(ele.Attribute(StringConstants.PendingSetoffValue).Value);
                    // The balance is the pending quantity minus what has been set off, plus this
                    // line's own base quantity. For example, 10 pending, 6 set off and 4 on the
                    // line give 10 - 6 + 4 = 8.
                    data.PendingBalanceQty = data.PendingQty - currentPen + data.QtyInBase;
                }
            }
        }
        //End Edit Transaction

        //Begin Reprint Transaction
        public bool ReprintTransaction()
        {
            // The reprint prompt gets the menu item id, and only an OK starts ReprintMechanism.
            // The method returns true however the prompt ends.
            ReprintWindow win = new ReprintWindow(_posFMData.MenuItemId);
            win.txtVoucherSeries.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked)
                ReprintMechanism(win.VoucherSeries, win.VoucherNo);
            return true;
        }

        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            // The series and number are stored in _voucherSeries and voucherNo before loading, so
            // other parts of the class can read which voucher is being reprinted. Invalid input
            // reopens the prompt.
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string vs = reprintVoucherSeries;
                int vno = reprintVoucherNo;
                _voucherSeries = vs;
                voucherNo = vno;
                DoReprintMechanism(vs, vno);
            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// The voucher is loaded with the same stored procedure as edit, but without the return
        /// menu item id. It fills the view model in edit mode without setting the editMode field,
        /// then prints with 2 as the argument. The result of PrintMechanism is returned, and false
        /// in every other case.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                string getDatafromDB = string.Empty;
                XElement firstxelement = new XElement(StringConstants.Voucher,
                        new XElement(StringConstants.VoucherData,
                        new XAttribute(StringConstants.MenuItemId, _posFMData.MenuItemId),
                        new XAttribute("VS", voucherSeries_Reprint), new XAttribute("VN", voucherNo_Reprint)));
                getDatafromDB = dch.GetResultFromDataBase(SPName.LoadRetailPOSVoucherData.ToString(), firstxelement, ((int)TransType.LoadRetailPOSVoucherData).ToString());
                if (!string.IsNullOrEmpty(getDatafromDB))
                {
                    _viewModel.ClearingTheTransactionValues();
                    XElement elementResult = XElement.Parse(getDatafromDB);
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForPOS(elementResult, true);//We pass true for editmode
                    return PrintMechanism(2);
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please enter valid Voucher No");
                    // An empty result opens the reprint prompt again.
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Critical, ex.Message);
            }
            return false;
        }
        #endregion

        //Begin charges and deductions functionality
        private void ChargesandDeductionsProcess()
        {
            // The dialog receives the header's exchange rate, date and tax class together with
            // "2".
            ChargesDeductionsUC uc = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2");
            ControlFactory.CustomWindow win = new ControlFactory.CustomWindow(uc, "Ok", "Close", "Charges Deductions");
            win.Width = 900;
            win.Height = 400;
            // The view model's list is given to the dialog as the same object, so changes made in
            // the grid apply directly to the view model's list.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                uc._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                uc.dgBody.ItemsSource = uc._chargesDeductionDataSource;
            }
            win.ShowDialog();
            if (win.OKClicked)
            {
                // After OK the list is taken back only when Validation passes.
                // UpdateChargesDeductionsData runs after every OK, whether or not Validation
                // passed.
                if (uc.Validation())
                {
                    _viewModel._chargesDeductionDataSource = uc._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargesDeductionsData();
            }
        }
        //End charges and deductions functionality

        //Begin: POS Delete Transaction
        private void DeleteMechanism()
        {
            // The delete prompt is opened with the header date and the form data; only an OK leads
            // on to the delete step.
            NewDeleteTransactionWindow win = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            win.txtVoucherNo.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked)
                DeleteMechanism(win.VoucherSeries, win.VoucherNo);
        }

        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            // Delete runs the invoice id check, the pending check and both barcode checks with
            // "delete" before it removes anything. A zero number or an empty series opens the
            // prompt again.
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                //Check transaction validness against Invoice Table
                if (ch.GivenIdIsValidAgainstInvoice(deleteVoucherSeries, deleteVoucherNo, _posFMData.MenuItemId))
                {
                    int result = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _posFMData.MenuItemId);
                    if (result == 0)
                    {
                        if (ValidationForAccountingSalesInvoiceEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete") && ValidationForAccountingPOSAndPOSExchangeEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                        {
                            // Result 3 opens the delete prompt again. Any other result refreshes
                            // the screen through RefreshTransaction.
                            int deletionResult = ch.TransactionsDeletionProcessForAccounting(_posFMData, deleteVoucherSeries, deleteVoucherNo, SPName.DeleteParentAndAllTransactionDocuments.ToString());
                            if (deletionResult == 3) // UserVerification is Failed
                            {
                                DeleteMechanism();
                            }
                            else //OK for UserVerification
                            {
                                RefreshTransaction();
                            }
                        }
                    }
                    else
                    {
                        // When pendings were executed, the linked transaction window opens for the
                        // voucher with false as its flag.
                        string transNo = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                        GetLinkedTransactionWindowUC win = new GetLinkedTransactionWindowUC(transNo, false, _posFMData.MenuItemId);
                    }
                }
                else
                {
                    // A failed invoice id check also opens the linked transaction window, with
                    // false as its flag.
                    string transNo = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    GetLinkedTransactionWindowUC win = new GetLinkedTransactionWindowUC(transNo, false, _posFMData.MenuItemId);
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        public void RefreshTransaction()
        {
                // The refresh is handed to NewMenuCallingWhenRefreshTransaction together with the
                // form data.
                ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }
        //End: POS Delete Transaction

        #region buttons
        //Begin customer info button functionality
        private void btnCustomerInfoFunctionality()
        {
            // The customer info control receives the shared view model; focus then moves to the
            // short description or barcode box.
            RetailPOSCustomerInfoUC win = new RetailPOSCustomerInfoUC(_viewModel);
            SetFocustoShortDescOrBarcode();
        }
        //End customer info button functionality

        //Begin Hold Button Functionality
        private void btnHoldFunctionality()
        {
            // The hold series is worked out for the hold-pending menu item from the header date,
            // the series texts of branch, party, executive and voucher type, the manual voucher
            // setting and _voucherSeries. The hold dialog that follows uses the plain hold menu
            // item id.
            _viewModel._headerData.VoucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.RetailPOSHoldPending), _viewModel._headerData.Date,
                   _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText,
                   _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            HoldedTransactionsData result = HoldedVoucherProcess(Convert.ToInt32(MenuItemId.RetailPOSHold), _viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo, _viewModel);
            // After Save, the header takes the series and number returned by the dialog before
            // they are checked, so an empty series or a zero number still replaces the header
            // values.
            if (result.saveClicked)
            {
                _viewModel._headerData.VoucherSeries = result.VoucherSeries;
                _viewModel._headerData.VoucherNo = result.VoucherNo;
                if (!string.IsNullOrEmpty(result.VoucherSeries) && result.VoucherNo > 0)
                {
                    if (result.saveClicked)
                    {
                        // The save result is converted to an integer, and any value above zero
                        // counts as saved. The screen is then cleared, and the series, number,
                        // transaction id and edit mode are reset for a new sale.
                        int i = Convert.ToInt32(SaveHoldedTransaction());
                        if (i > 0)
                        {
                            ClearTransaction();//Clear the transction after successful saving
                            _viewModel._headerData.VoucherSeries = string.Empty;
                            _viewModel._headerData.VoucherNo = 0;
                            _viewModel.UpdateSummaryData();
                            _viewModel._transId = 0;
                            editMode = false;
                        }
                    }
                }
            }
        }

        private HoldedTransactionsData HoldedVoucherProcess(int menuItemId, string vs, int vno, RetailPOSViewModel viewModel)
        {
            // The hold dialog opens modally and its _data is returned; the caller reads
            // saveClicked, VoucherSeries and VoucherNo from it.
            RetailPOSHoldVouchersUC uc = new RetailPOSHoldVouchersUC("Hold Voucher", menuItemId, vs, vno, viewModel);
            uc.cwin.ShowDialog();
            return uc._data;
        }
        #endregion buttons
    }
}
