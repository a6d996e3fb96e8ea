/*
 * Adds lines to a delivery-return grid from a scanned barcode or a chosen product, and fills or
 * clears quantities against pending balances. When the first grid row carries a PendingId and RMA
 * is enabled, a scan is matched against rows already loaded and only raises their Qty within
 * PendingBalanceQty. Otherwise a barcode not yet in the grid is looked up through a stored
 * procedure, and the user picks a result in BarcodeWindowUC when there are several. The pick then
 * goes to FillingValuesOfTheSelectedBarcode, which either increments a matching row or writes into
 * the grid's last row. All paths share _viewModel._bodyDataSource, _viewModel._headerData and the
 * txtSerialNo box, and most finish by returning focus to txtSerialNo or comboBranch.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using FenlaTra;
using ZendaVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DeliveryReturnsUC.xaml
    /// </summary>
    public partial class DeliveryReturnsUC : UserControl, ITransaction
    {
        /// <summary>
        /// Handles a scan when the grid was loaded from a pending document. Rows are found by
        /// comparing their LineInfo, ignoring case, with the text in txtSerialNo. Quantities only
        /// ever rise by one per call, and never past a row's PendingBalanceQty. Any exception
        /// thrown inside is caught and ignored, so no error reaches the caller.
        /// </summary>
        private void BarcodeAddingProcessForPendings()
        {
            try
            {
                // Either scanned text or a header product is enough, but a branch and a storage
                // bin with positive ids are both required. With an empty box and a product set,
                // only rows whose LineInfo is empty can match at the next step.
                if ((!string.IsNullOrEmpty(txtSerialNo.Text) || _viewModel._headerData.Product.Id > 0) && _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    // Case-insensitive match of the scanned text against LineInfo, which
                    // FillingValuesOfTheSelectedBarcode sets to the barcode when it fills a row.
                    List<SalesInvoicesBodyData> bd = (from x in _viewModel._bodyDataSource where x.LineInfo.ToLower().Equals(txtSerialNo.Text.ToLower()) select x).ToList();

                    // With no matching row the scan is rejected with the "invalid or already
                    // returned" message in the final else branch.
                    if (bd != null && bd.Count > 0)
                    {
                        // The stored procedure gets the barcode, the AgainstTransId of the first
                        // matching row, the bin, and the integer values of the POSInvoice and
                        // POSReturn menu items.
                        XElement xmlBarcodeInput = new XElement("ReportData", new XElement("Options",
                                                new XAttribute("BarcodeString", txtSerialNo.Text),
                                                new XAttribute("AgainestTransId", bd[0].AgainstTransId),
                                                new XAttribute("BinId", _viewModel._headerData.StorageBin.Id),
                                                new XAttribute("POSMenuItemId", Convert.ToInt32(MenuItemId.POSInvoice)),
                                                new XAttribute("POSReturnMenuItemId", Convert.ToInt32(MenuItemId.POSReturn))
                                                ));
                        // A null or empty string means the procedure returned nothing, which sends
                        // control to the fallback below that checks the header product instead.
                        string data = dch.GetResultFromDataBase(SPName.USP_GET_DELIVER_RETURN_BARCODE_BALANCE.ToString(), xmlBarcodeInput, TransType.SelectSI_All.ToString());

                        if (!string.IsNullOrEmpty(data))
                        {
                            XElement xElement = XElement.Parse(data);
                            // The parsed result is wrapped in a BarcodeWindowUC, whose
                            // _bodyDataSource holds the candidate rows.
                            BarcodeWindowUC window = new BarcodeWindowUC(xElement, _fmData.MenuItemId);

                            // Several candidates open the dialog so the user can pick one. Exactly
                            // one candidate is applied without a dialog. Zero candidates change
                            // nothing, but the box is still cleared below.
                            if (window._bodyDataSource != null && window._bodyDataSource.Count > 1)
                            {
                                window._cwin.ShowDialog();

                                if (window._cwin.OKClicked)
                                {
                                    // Rows whose Select equals 1 are the picked ones. Only the
                                    // first of them is applied.
                                    List<AccountingExchangeData> accountingExchangeData = (from x in window._bodyDataSource where x.Select.Equals(1) select x).ToList();

                                    if (accountingExchangeData != null && accountingExchangeData.Count > 0)
                                    {
                                        UpdateQtyForScanedItems(accountingExchangeData[0]);
                                    }
                                }
                            }
                            else
                            {
                                if (window._bodyDataSource != null && window._bodyDataSource.Count == 1)
                                {
                                    UpdateQtyForScanedItems(window._bodyDataSource[0]);
                                }
                            }

                            // Runs whether or not a row was updated, so the next scan starts with
                            // an empty, focused box.
                            txtSerialNo.Text = string.Empty;
                            txtSerialNo.Focus();
                            txtSerialNo.SelectAll();
                        }
                        else
                        {
                            // The fallback only proceeds when a header product is set. Otherwise
                            // the scan is reported as invalid.
                            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
                            {
                                // Requires that at least one matching row carries the header
                                // product. The increment below then works on the first matching
                                // row.
                                if (bd.Where(x => x.Product.Id.Equals(_viewModel._headerData.Product.Id)).Count() > 0)
                                {
                                    // Raises Qty by one only while the result stays within
                                    // PendingBalanceQty. For example, with a balance of 3, a Qty
                                    // of 2 becomes 3, and a Qty of 3 shows the "All Barcode(s) are
                                    // scanned" message.
                                    if (bd[0].PendingBalanceQty >= (bd[0].Qty + decimal.One))
                                        bd[0].Qty = bd[0].Qty + (decimal.One);
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "All Barcode(s) are scanned.");

                                        // The same focus rule recurs after every message: the
                                        // serial box when a branch is chosen, otherwise the branch
                                        // combo so the user picks one first.
                                        if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                                            txtSerialNo.Focus();
                                        else
                                            comboBranch.Focus();
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Information, "Barcode invalid or already returned or exchanged.");

                                    if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                                        txtSerialNo.Focus();
                                    else
                                        comboBranch.Focus();
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Barcode invalid or already returned or exchanged.");

                                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                                    txtSerialNo.Focus();
                                else
                                    comboBranch.Focus();
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Barcode invalid or already returned or exchanged.");

                        if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                            txtSerialNo.Focus();
                        else
                            comboBranch.Focus();
                    }
                }
                else
                {
                    // An empty box or a product id of 0 gives the "RMA data" message. Otherwise
                    // the guard failed on the branch or the bin, and the storage-bin message is
                    // shown.
                    if (string.IsNullOrEmpty(txtSerialNo.Text) || _viewModel._headerData.Product.Id == 0)
                    {
                        msh.MessageBox(MessageType.Information, "RMA data Required.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "StorageBin && Barcode is Required.");
                    }

                    if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                        txtSerialNo.Focus();
                    else
                        comboBranch.Focus();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Finds the grid row matching a candidate from the balance query and adds one to its Qty
        /// within PendingBalanceQty. If no row matches, nothing happens and no message is shown.
        /// </summary>
        private void UpdateQtyForScanedItems(AccountingExchangeData data)
        {
            // The base-unit data supplies IsSerialNoProduct, which decides below whether the
            // strict or the loose match is used.
            MasterPropertiesHelper mph = new MasterPropertiesHelper();

            MstBaseUnitData bData = mph.GetMstBaseUnitDataByGivenId(data.Product.Id);

            List<SalesInvoicesBodyData> list = new List<SalesInvoicesBodyData>();

            // The strict match is used when any of the SM, garments or footwear options is on and
            // the barcode-type validation accepts the product's serial setting.
            if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) &&
                _viewModel.bvh.ValidationForAllBarcodeTypes(bData.IsSerialNoProduct))
            {
                // The strict match also compares MRP, purchase and sales rates, the expiry date's
                // date part, margin and discount. AgainstTransId must equal the candidate's
                // TransId, so the same barcode from a different source transaction is not merged.
                list = (from x in _viewModel._bodyDataSource
                        where x.Product.Id.Equals(data.Product.Id) &&
                        x.Unit.Id.Equals(data.Unit.Id) &&
                         x.LineInfo.ToLower().Equals(data.Barcode.ToLower()) &&
                        x.MRP.Equals(data.MRP) &&
                        x.PRate.Equals(data.PRate) &&
                        x.SalesRate.Equals(data.SRate) &&
                        x.ExpiryDate.Date.Equals(data.ExpiryDate.Date) &&
                        x.MarginPercentage.Equals(data.MarginPercentage) &&
                        x.SaleDiscPercentage.Equals(data.SaleDiscPercentage) &&
                        x.Color.Id.Equals(data.Color.Id) &&
                        x.Size.Id.Equals(data.Size.Id) &&
                        x.AgainstTransId.Equals(data.TransId) &&
                        (x.Rack.Id.Equals(data.Rack.Id) && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower()) && x.UPLUG.Equals(data.UPLUG))
                        select x).ToList();
            }
            else
            {
                // The loose match keeps the identity fields (product, unit, barcode, color, size,
                // source transaction, rack, style and UPLUG) and drops the price and expiry
                // comparisons.
                list = (from x in _viewModel._bodyDataSource
                        where x.Product.Id.Equals(data.Product.Id) &&
                        x.Unit.Id.Equals(data.Unit.Id) &&
                         x.LineInfo.ToLower().Equals(data.Barcode.ToLower()) &&
                        x.Color.Id.Equals(data.Color.Id) &&
                        x.Size.Id.Equals(data.Size.Id) &&
                        x.AgainstTransId.Equals(data.TransId) &&
                        (x.Rack.Id.Equals(data.Rack.Id) && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower()) && x.UPLUG.Equals(data.UPLUG))
                        select x).ToList();
            }

            // Only the first matching row is updated, even when several match.
            if (list != null && list.Count > 0)
            {
                // Same ceiling as the pending fallback: a balance of 5 with a Qty of 4 becomes 5,
                // and the next scan shows the "All Barcode(s) are scanned" message.
                if (list[0].PendingBalanceQty >= (list[0].Qty + decimal.One))
                    list[0].Qty = list[0].Qty + (decimal.One);
                else
                {
                    msh.MessageBox(MessageType.Information, "All Barcode(s) are scanned.");

                    // Same focus rule as elsewhere: the serial box when a branch is set, otherwise
                    // the branch combo.
                    if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                        txtSerialNo.Focus();
                    else
                        comboBranch.Focus();
                }
            }
        }

        /// <summary>
        /// Non-pending scan path. It requires scanned text, a branch and a storage bin. A barcode
        /// already on any row is refused, and otherwise the delivery-note details are fetched and
        /// handed to FillingValuesOfTheSelectedBarcode.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            if (!string.IsNullOrEmpty(txtSerialNo.Text) && (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0) &&
                (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0))
            {
                // This compares the row's Barcode field, unlike the pending path, which compares
                // LineInfo.
                List<SalesInvoicesBodyData> bd = (from x in _viewModel._bodyDataSource where x.Barcode.ToLower().Equals(txtSerialNo.Text.ToLower()) select x).ToList();

                // Only a barcode absent from every row is looked up, so a second scan of the same
                // code gives "Barcode already scanned".
                if (bd == null || bd.Count == 0)
                {
                    // Same payload as the pending path, except that no against-transaction id is
                    // sent.
                    XElement xmlBarcodeInput = new XElement("ReportData", new XElement("Options",
                                            new XAttribute("BarcodeString", txtSerialNo.Text),
                                            new XAttribute("BinId", _viewModel._headerData.StorageBin.Id),
                                            new XAttribute("POSMenuItemId", Convert.ToInt32(MenuItemId.POSInvoice)),
                                            new XAttribute("POSReturnMenuItemId", Convert.ToInt32(MenuItemId.POSReturn))
                                            ));
                    // A null or empty result leads to the "invalid or already returned" message at
                    // the inner else.
                    string data = dch.GetResultFromDataBase(SPName.USP_GET_SALES_DELIVERY_NOTE_BARCODE_DETAILS.ToString(), xmlBarcodeInput, TransType.StockDeliveryNote.ToString());
                    if (!string.IsNullOrEmpty(data))
                    {
                        XElement xElement = XElement.Parse(data);
                        BarcodeWindowUC window = new BarcodeWindowUC(xElement, _fmData.MenuItemId);
                        // More than one candidate opens the picker dialog, and exactly one is used
                        // directly. With zero candidates nothing is added, but the box is cleared.
                        if (window._bodyDataSource != null && window._bodyDataSource.Count > 1)
                        {
                            window._cwin.ShowDialog();
                            if (window._cwin.OKClicked)
                            {
                                List<AccountingExchangeData> accountingExchangeData = (from x in window._bodyDataSource where x.Select.Equals(1) select x).ToList();
                                if (accountingExchangeData != null && accountingExchangeData.Count > 0)
                                {
                                    // With more than one row, the grid already holds an item
                                    // besides the last row that FillingValuesOfTheSelectedBarcode
                                    // writes into. The new candidate must then come from the
                                    // transaction recorded in MrVNo.
                                    if (_viewModel._bodyDataSource.Count > 1)
                                    {
                                        // An empty MrVNo or "0" also fails here. For example, with
                                        // MrVNo "1052", a candidate with TransId 1052 is filled,
                                        // while 1060 shows the "same voucher" message.
                                        if (!string.IsNullOrEmpty(_viewModel._headerData.MrVNo) && _viewModel._headerData.MrVNo != "0" &&
                                            _viewModel._headerData.MrVNo == accountingExchangeData[0].TransId.ToString())
                                        {
                                            // Only the first ticked candidate is filled.
                                            FillingValuesOfTheSelectedBarcode(accountingExchangeData[0]);
                                        }
                                        else
                                        {
                                            // Candidates from another transaction are rejected, so
                                            // one return only holds barcodes of a single voucher.
                                            msh.MessageBox(MessageType.Information, "Barcodes of same voucher can be returned at a time.");

                                            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                                                txtSerialNo.Focus();
                                            else
                                                comboBranch.Focus();
                                        }
                                    }
                                    else
                                        FillingValuesOfTheSelectedBarcode(accountingExchangeData[0]);
                                }
                            }
                        }
                        else
                        {
                            // A single result skips the dialog but goes through the same voucher
                            // check.
                            if (window._bodyDataSource != null && window._bodyDataSource.Count == 1)
                            {
                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    // Same test as for a picked candidate: MrVNo must be set, must
                                    // not be "0", and must equal the candidate's TransId.
                                    if (!string.IsNullOrEmpty(_viewModel._headerData.MrVNo) && _viewModel._headerData.MrVNo != "0" &&
                                        _viewModel._headerData.MrVNo == window._bodyDataSource[0].TransId.ToString())
                                    {
                                        FillingValuesOfTheSelectedBarcode(window._bodyDataSource[0]);
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "Barcodes of same voucher can be returned at a time.");

                                        if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                                            txtSerialNo.Focus();
                                        else
                                            comboBranch.Focus();
                                    }
                                }
                                else
                                    FillingValuesOfTheSelectedBarcode(window._bodyDataSource[0]);
                            }
                        }

                        // Cleared and refocused after any lookup that returned data, whether or
                        // not a row was added.
                        txtSerialNo.Text = string.Empty;
                        txtSerialNo.Focus();
                        txtSerialNo.SelectAll();
                    }
                    else
                    {
                        // The procedure returned nothing for this barcode.
                        msh.MessageBox(MessageType.Information, "Barcode invalid or already returned or exchanged.");
                        if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                            txtSerialNo.Focus();
                        else
                            comboBranch.Focus();
                    }
                }
                else
                {
                    // The barcode is already on a row.
                    msh.MessageBox(MessageType.Information, "Barcode already scanned.");
                    if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                        txtSerialNo.Focus();
                    else
                        comboBranch.Focus();
                }
            }
            else
            {
                // Reached when the box is empty or the branch or bin is missing.
                msh.MessageBox(MessageType.Information, "StorageBin && Barcode is Required.");
                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                    txtSerialNo.Focus();
                else
                    comboBranch.Focus();
            }
        }

        /// <summary>
        /// Applies a chosen candidate to the grid. If a row already matches it, that row's Qty goes
        /// up by one, subject to a ceiling. Otherwise the candidate's values are written into the
        /// grid's last row, MrVNo is recorded, and the footer, duplicate handling and row adding on
        /// the view model run in that order. Nothing happens when the product lookup gives an id of
        /// 0.
        /// </summary>
        private void FillingValuesOfTheSelectedBarcode(AccountingExchangeData accountingExchangeData)
        {
            // The product is reloaded from master data by id. The guard below needs a positive id.
            CommonMstData product = lh.GetMasterDataFromDataBaseUsingMstId(accountingExchangeData.Product.Id.ToString());

            CommonMstData unit = accountingExchangeData.Unit;

            // eqty is the candidate's quantity and serves as the ceiling for non-serial products.
            decimal eqty = accountingExchangeData.Qty;

            // Assumes the grid holds at least one row. The last row is the one written to when no
            // existing row matches.
            SalesInvoicesBodyData newItem = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];			
			
            #region
            if (newItem != null)
            {
                if (product.Id > 0)
                {
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();

                    MstBaseUnitData bData = mph.GetMstBaseUnitDataByGivenId(product.Id);

                    // A unit id of 0 falls back to the product's base unit, both for matching and
                    // for the filled row.
                    if (unit.Id == 0)
                        unit = bData.BaseUnit;

                    List<SalesInvoicesBodyData> list = new List<SalesInvoicesBodyData>();

                    // Strict matching here depends on the SM option alone, unlike
                    // UpdateQtyForScanedItems, which also considers garments and footwear. The
                    // expiry date is compared in full rather than by date part.
                    if (LoginUserOptions.EnableSM && _viewModel.bvh.ValidationForAllBarcodeTypes(bData.IsSerialNoProduct))
                    {
                        list = (from x in _viewModel._bodyDataSource
                                where x.Product.Id.Equals(product.Id) &&
                                x.Unit.Id.Equals(unit.Id) &&
                                x.LineInfo.ToLower().Equals(accountingExchangeData.Barcode.ToLower()) &&
                                x.MRP.Equals(accountingExchangeData.MRP) &&
                                x.PRate.Equals(accountingExchangeData.PRate) &&
                                x.SalesRate.Equals(accountingExchangeData.SRate) &&
                                x.ExpiryDate.Equals(accountingExchangeData.ExpiryDate) &&
                                (x.Rack.Id.Equals(accountingExchangeData.Rack.Id) && x.StyleNo.ToLower().Equals(accountingExchangeData.StyleNo.ToLower()) && x.UPLUG.Equals(accountingExchangeData.UPLUG))
                                select x).ToList();
                    }
                    else
                    {
                        list = (from x in _viewModel._bodyDataSource
                                where x.Product.Id.Equals(product.Id) &&
                                x.Unit.Id.Equals(unit.Id) &&
                                x.LineInfo.ToLower().Equals(accountingExchangeData.Barcode.ToLower()) &&
                                (x.Rack.Id.Equals(accountingExchangeData.Rack.Id) && x.StyleNo.ToLower().Equals(accountingExchangeData.StyleNo.ToLower()) && x.UPLUG.Equals(accountingExchangeData.UPLUG))
                                select x).ToList();
                    }

                    if (list != null && list.Count > 0)
                    {
                        // In edit mode the ceiling grows by the row's PendingRaisedQty. For
                        // example, an eqty of 2 plus 1 raised gives 3.
                        if (editMode) eqty += list[0].PendingRaisedQty;
                        // Only non-serial products are capped. With Qty 2 and ceiling 2 the
                        // message is shown, while a serial-number product always gets its
                        // increment.
                        if (!bData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNo)) && list[0].Qty >= eqty)
                        {
                            msh.MessageBox(MessageType.Information, "Already scanned or Qty exceeded.");
                        }
                        else
                        {
                            list[0].Qty = list[0].Qty + decimal.One;
                            // AcceptedQty rises with Qty only under the POSInvoice menu item.
                            if (_viewModel._menuItemId.Equals(Convert.ToInt32(MenuItemId.POSInvoice)))
                                list[0].AcceptedQty = list[0].AcceptedQty + decimal.One;

                            // When the current bin equals EditBinId, the row's PendingRaisedQty is
                            // added to the looked-up balance. For any other bin the plain lookup
                            // is used.
                            if(_viewModel._headerData.StorageBin.Id == _viewModel._headerData.EditBinId)
                                list[0].Balance = list[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, list[0].Product) + list[0].PendingRaisedQty;
                            else
                                list[0].Balance = list[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, list[0].Product);
                            
                            // Clearing the header SerialNo empties the pending scan value after a
                            // successful increment.
                            _viewModel._headerData.SerialNo = string.Empty;
                        }
                    }
                    else
                    {
                        // Recording the candidate's TransId here is what the voucher check in
                        // BarcodeAddingProcess compares later scans against.
                        _viewModel._headerData.MrVNo = accountingExchangeData.TransId.ToString();

                        #region
                        // The following assignments copy the candidate onto the row, including
                        // currency, tax, price and classification fields.
                        newItem.CurrencyId = accountingExchangeData.CurrencyId;
                        newItem.ExchangeRate = accountingExchangeData.ExchangeRate;

                        newItem.Product = product;
                        newItem.Description = newItem.Product.Description;
                        // Executive, color and size are fetched again by id through ListHelper
                        // rather than taken from the candidate.
                        newItem.Executive = new ListHelper().GetCommonMstData(accountingExchangeData.Executive.Id);
                        newItem.Color = new ListHelper().GetCommonMstData(accountingExchangeData.Color.Id);
                        newItem.Size = new ListHelper().GetCommonMstData(accountingExchangeData.Size.Id);
                        newItem.InvQty = accountingExchangeData.IssuedQty;
                        newItem.ReturnQty = accountingExchangeData.ReturnedQty;
                        // The open quantity is what was issued minus what was already returned,
                        // floored at zero. For example, 5 issued and 2 returned gives 3, and 2 and
                        // 2 gives 0.
                        if (newItem.InvQty > newItem.ReturnQty)
                            newItem.Qty = newItem.InvQty - newItem.ReturnQty;
                        else
                            newItem.Qty=0;
                        newItem.CF = accountingExchangeData.CF;
                        newItem.AgainstRNo = accountingExchangeData.RNo;
                        newItem.Rate = accountingExchangeData.Rate;
                        newItem.MRP = accountingExchangeData.MRP;
                        newItem.Gross = accountingExchangeData.Gross;
                        newItem.DiscRate = accountingExchangeData.DiscRate;
                        newItem.Disc = accountingExchangeData.Disc;
                        newItem.AssVal = accountingExchangeData.AssVal;
                        newItem.VATRate = accountingExchangeData.VATRate;
                        newItem.VAT = accountingExchangeData.VAT;
                        newItem.CSTRate = accountingExchangeData.CSTRate;
                        newItem.CST = accountingExchangeData.CST;
                        newItem.Net = accountingExchangeData.Net;
                        newItem.Barcode = accountingExchangeData.Barcode;
                        newItem.Brand = accountingExchangeData.Brand;
                        newItem.Category = accountingExchangeData.Category;
                        newItem.SubCategory = accountingExchangeData.SubCategory;
                        newItem.Type = accountingExchangeData.Type;
                        newItem.SubType = accountingExchangeData.SubType;
                        newItem.Style = accountingExchangeData.Style;
                        newItem.Variant = accountingExchangeData.Variant;
                        // LineInfo holds the barcode as well, because the pending path and the row
                        // matching compare LineInfo rather than Barcode.
                        newItem.LineInfo = accountingExchangeData.Barcode;
                        newItem.PartNo2 = accountingExchangeData.PartNo2;
                        newItem.ConsignmentNo = accountingExchangeData.ConsignmentNo;
                        newItem.PRate = accountingExchangeData.PRate;
                        newItem.RatioWithVAT = accountingExchangeData.RatioWithVAT;
                        newItem.RatioWithoutVAT = accountingExchangeData.RatioWithoutVAT;
                        newItem.MarginPercentage = accountingExchangeData.MarginPercentage;
                        newItem.SalesRate = accountingExchangeData.SRate;
                        newItem.SaleDiscPercentage = accountingExchangeData.SaleDiscPercentage;
                        newItem.ExpiryDate = accountingExchangeData.ExpiryDate;
                        newItem.ExpiryDateString = accountingExchangeData.ExpiryDateAsddMMyyyy;
                        newItem.Rack = accountingExchangeData.Rack;
                        newItem.StyleNo = accountingExchangeData.StyleNo;
                        newItem.UPLUG = accountingExchangeData.UPLUG;
                        // The return balance is computed for the current storage bin and the newly
                        // set product.
                        newItem.ReturnBalance = newItem.GetBarcodeProductReturnBalanceByBranchAndLocationForDeliveryReturns(_viewModel._headerData.StorageBin.Id, newItem.Product);
                        #endregion 
                        // Footer totals are recalculated after the row is filled, before duplicate
                        // handling and before a new row is added. The next fill writes into
                        // whichever row is last at that time.
                        _viewModel.UpdateFooterData();
                        _viewModel.DoNotAllowDuplicateProductsInSales();

                        _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();

                        // Clears the header serial value once the row is filled.
                        _viewModel._headerData.SerialNo = string.Empty;
                    }
                }
            }
            #endregion 
        }

        /// <summary>
        /// Enter in the product combo takes the pending scan path when the first row has a
        /// PendingId and RMA is enabled, and otherwise adds the header product. An empty grid
        /// counts as not pending.
        /// </summary>
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                long pendId = 0;

                if (_viewModel._bodyDataSource.Count > 0)
                    pendId = _viewModel._bodyDataSource[0].PendingId;

                if (pendId > 0 && LoginUserOptions.EnableRMA)
                    BarcodeAddingProcessForPendings();
                else
                    ProductAddedToBodyByEnteringProduct();
            }
        }

        /// <summary>
        /// Adds the header product through the view model, then runs duplicate handling and moves
        /// focus to the serial box. Without a product it prompts for one and keeps focus on the
        /// product combo.
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                _viewModel.AddProductDatatoDataGrid();

                _viewModel.DoNotAllowDuplicateProductsInSales();
                txtSerialNo.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }

        /// <summary>
        /// Typed characters go to the shared combo helper with the WSProduct list, for
        /// auto-complete against product masters.
        /// </summary>
        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.WSProduct, (sender as ComboBox), e, _viewModel.WSProductList, (TalleTor.LandevelEnums.MasterType)MasterType.Product, 0);
        }

        /// <summary>
        /// Key navigation in the product combo uses the same helper and list as text input.
        /// </summary>
        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.WSProduct, (sender as ComboBox), e, _viewModel.WSProductList, (TalleTor.LandevelEnums.MasterType)MasterType.Product, 0);
        }

        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto((sender as ComboBox), e);
        }

        /// <summary>
        /// The Add button follows the same choice of path as scanning.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
        }

        /// <summary>
        /// The serial number takes precedence over the product, and the pending path replaces both
        /// when the first row has a PendingId and RMA is on. The choice reads _headerData.SerialNo,
        /// while the barcode methods it calls read txtSerialNo.Text.
        /// </summary>
        private void SetSerialNoDataorProductDatatoDataGridByClickingAddButton()
        {
            long pendId = 0;

            if (_viewModel._bodyDataSource.Count > 0)
                pendId = _viewModel._bodyDataSource[0].PendingId;

            if (!string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
            {
                if (pendId > 0 && LoginUserOptions.EnableRMA)
                    BarcodeAddingProcessForPendings();
                else
                    BarcodeAddingProcess();
            }
            else if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                if (pendId > 0 && LoginUserOptions.EnableRMA)
                    BarcodeAddingProcessForPendings();
                else
                    ProductAddedToBodyByEnteringProduct();
            }
            else
            {
                // With neither a serial nor a product set, the message asks for the branch first
                // when none is chosen, and otherwise for the serial number.
                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                {
                    if (string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                    {
                        msh.MessageBox(MessageType.Information, "Please enter SerialNo.");
                        txtSerialNo.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter Branch.");
                    comboBranch.Focus();
                }
            }
        }

        /// <summary>
        /// When FillBalance is 1, each row with a positive pending balance gets its Qty set to that
        /// balance, for example 4 pending gives Qty 4. Rows with no balance keep their Qty.
        /// </summary>
        private void chbxFillBalance_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.FillBalance == 1)
            {
                foreach (SalesInvoicesBodyData sibD in _viewModel._bodyDataSource)
                {
                    if (sibD.PendingBalanceQty > decimal.Zero)
                    {
                        sibD.Qty = sibD.PendingBalanceQty;
                    }
                }
            }
        }

        /// <summary>
        /// When FillBalance is 0, Qty is reset to zero only on rows with a positive pending
        /// balance, the same rows the checked handler fills.
        /// </summary>
        private void chbxFillBalance_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.FillBalance == 0)
            {
                foreach (SalesInvoicesBodyData sibD in _viewModel._bodyDataSource)
                {
                    if (sibD.PendingBalanceQty > decimal.Zero)
                    {
                        sibD.Qty = decimal.Zero;
                    }
                }
            }
        }
    }
}
