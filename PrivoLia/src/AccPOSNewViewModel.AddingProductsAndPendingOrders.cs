/*
 * Loads a pending sales order from the database as XML, adds a scanned or picked article to the
 * POS body grid, and sets pending-order bill adjustments from the body rows' net amounts.
 * GetPendingOrdersList wraps the voucher number in a Voucher/VoucherData element, calls a stored
 * procedure and parses the reply. AddingProductsToBody either merges the article into a matching
 * row or appends a new row. It reads _headerData and _summaryData, writes _bodyDataSource and
 * _articlesData, and reports the touched row through its ref parameters.
 * DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess matches each adjustment to body rows by
 * voucher number and then refreshes the adjustment summary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Windows;

// Local Namespace
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    public partial class AccPOSNewViewModel
    {
        /// <summary>
        /// Only the SalesOrder pending type queries the database. Any other type returns null, and
        /// so does an empty or null procedure result.
        /// </summary>
        public XElement GetPendingOrdersList(string voucherNo, TalleTor.LandevelEnums.PendingType pendingType)
        {
            XElement pendingOrderList = null;
            if (pendingType.Equals(TalleTor.LandevelEnums.PendingType.SalesOrder))
            {
                XElement xVouchersInformation = new XElement("Voucher");
                // Alongside the voucher number, the request carries the integer value of the
                // Invoice_V menu item.
                XElement xVoucherData = new XElement("VoucherData",
                    new XAttribute("VoucherNo", voucherNo),
                    new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Invoice_V)));
                xVouchersInformation.Add(xVoucherData);
                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.mFu_GetSalesOrderForConversion.ToString(), xVouchersInformation, TalleTor.LandevelEnums.TransType.Query.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    // Parse throws if the reply is not well-formed XML, and nothing here catches
                    // it.
                    pendingOrderList = XElement.Parse(result);
                }
                else
                {
                    pendingOrderList = null;
                }
            }
            return pendingOrderList;
        }
        /// <summary>
        /// Returns true only when a new row is appended. It returns false when an existing row is
        /// merged, or when the product's Id is not positive. When a row is touched, lastQty
        /// receives that row's resulting quantity and indexOfRow its position in _bodyDataSource.
        /// On the last false path both are left unchanged.
        /// </summary>
        public Boolean AddingProductsToBody(AccPOSNewArticlesData data, bool fromAdd, ref decimal lastQty, ref int indexOfRow)
        {
                AccPOSNewBodyData accPOSNewBodyData = new AccPOSNewBodyData(this);
                accPOSNewBodyData.Product = data.Product;
                // Product.Code is read before the null test below, so a null Product throws here
                // instead of returning false.
                accPOSNewBodyData.ProductCode = data.Product.Code;                
                accPOSNewBodyData.Barcode = data.Barcode;
                if (data.Product != null && data.Product.Id > 0)
                {                    
                    List<AccPOSNewBodyData> displayingEditExistingDatas = new List<AccPOSNewBodyData>();
                    // A row matches only when product, unit, colour, size and rate are equal and
                    // the barcode is equal ignoring case. For example, an existing row with
                    // barcode "AB1" at rate 10 merges a scan of "ab1" at rate 10, while a rate of
                    // 12 adds a new row.
                    displayingEditExistingDatas = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.Unit.Id.Equals(data.Unit.Id) && x.Barcode.ToLower().Equals(data.Barcode.ToLower()) && x.Color.Id.Equals(data.Color.Id) && x.Size.Id.Equals(data.Size.Id) && x.Rate.Equals(data.Rate)).ToList();
                    MstBaseUnitData chkBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(data.Product.Id);
                    // Merging needs a match and the DoNotAppendQtyWhileScanning option turned off.
                    // With the option on, identical articles get separate rows. Only the first
                    // match is updated.
                    if (displayingEditExistingDatas != null && displayingEditExistingDatas.Count > 0 && !LoginUserOptions.DoNotAppendQtyWhileScanning)
                    {
                        // Row Qty 2 plus scanned Qty 1 gives 3. The flat Disc amount accumulates
                        // only when the row has no discount rate.
                        displayingEditExistingDatas[0].Qty = displayingEditExistingDatas[0].Qty + data.Qty;
                        if (displayingEditExistingDatas[0].DiscRate.Equals(decimal.Zero))
                            displayingEditExistingDatas[0].Disc = displayingEditExistingDatas[0].Disc + data.Disc;
                        if (displayingEditExistingDatas[0].Rate.Equals(decimal.Zero))
                            displayingEditExistingDatas[0].Rate = data.Rate;
                        // Stock is re-read for the header's branch, location and bin. When that
                        // bin is the bin being edited, the row's PendingRaisedQty is added back:
                        // stock 5 with PendingRaisedQty 2 shows 7.
                        displayingEditExistingDatas[0].Balance = displayingEditExistingDatas[0].GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id,_headerData.StorageBin.Id,displayingEditExistingDatas[0].Product);
                        if (_headerData.StorageBin.Id.Equals(_headerData.EditBinId))
                            displayingEditExistingDatas[0].Balance = displayingEditExistingDatas[0].Balance + displayingEditExistingDatas[0].PendingRaisedQty;
                        // The article entry data gets the same balance as the row.
                        _articlesData.Balance = displayingEditExistingDatas[0].Balance;
                        lastQty = displayingEditExistingDatas[0].Qty; 
                        indexOfRow = _bodyDataSource.IndexOf(displayingEditExistingDatas[0]);
                        return false;
                    }
                    else
                    {
                        accPOSNewBodyData.Currency = lh.GetMasterDataFromDataBaseUsingMstId(data.CurrencyId.ToString());
                        accPOSNewBodyData.ExchangeRate = data.ExchangeRate;
                        accPOSNewBodyData.CF = data.CF; 
                        accPOSNewBodyData.Qty = data.Qty;
                        accPOSNewBodyData.Unit = data.Unit;
                        accPOSNewBodyData.Description = data.Description;

                        SetProductGroup(accPOSNewBodyData, data.Product); 

                        accPOSNewBodyData.Executive = data.Executive;
                        accPOSNewBodyData.Color = data.Color;
                        accPOSNewBodyData.Size = data.Size;
                        accPOSNewBodyData.Rate = data.Rate;
                        accPOSNewBodyData.MRP = data.MRP;
                        accPOSNewBodyData.MinRate = data.MinRate;
                        accPOSNewBodyData.MaxRate = data.MaxRate;
                        accPOSNewBodyData.NLC = data.NLC;
                        accPOSNewBodyData.IncRate = data.IncRate;
                        // A complimentary bill forces a 100 percent discount rate. It is written
                        // into data itself, so the caller's article object changes too.
                        if (_summaryData.IsComplementary == 1)
                        {
                            data.DiscRate = 100;
                        }
                        accPOSNewBodyData.DiscRate = data.DiscRate;
                        accPOSNewBodyData.Disc = data.Disc;
                        accPOSNewBodyData.VATRate = data.VATRate;
                        accPOSNewBodyData.CSTRate = data.CSTRate;
                        // A row without an executive (Id 0) takes the header's executive.
                        if (accPOSNewBodyData.Executive.Id == 0) accPOSNewBodyData.Executive = _headerData.Executive;
                        accPOSNewBodyData.Balance = accPOSNewBodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, accPOSNewBodyData.Product);
                        _articlesData.Balance = accPOSNewBodyData.Balance;
                        lastQty = accPOSNewBodyData.Qty;
                        _bodyDataSource.Add(accPOSNewBodyData);
                        // The index is read after Add, so it is the new row's position.
                        indexOfRow = _bodyDataSource.IndexOf(accPOSNewBodyData);
                        return true;
                    }
                }
                return false;
        }

        /// <summary>
        /// Runs only when both adjustment rows and body rows exist. Adjustments whose voucher has
        /// no matching body rows keep their current value.
        /// </summary>
        public void DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess()
        {
            if (_billsAdjustmentsDataSource.Count > 0 && _bodyDataSource.Count > 0)
            {
                foreach (BillsAdjustmentsData data in _billsAdjustmentsDataSource)
                {
                    List<AccPOSNewBodyData> pendingVoucherWiseList = _bodyDataSource.Where(x => x.PendingOrderVNo.Equals(data.VoucherNo)).ToList();
                    if (pendingVoucherWiseList != null && pendingVoucherWiseList.Count > 0)
                    {
                        // The Net values of all body rows drawn from this pending voucher are
                        // summed.
                        decimal pendingNetSum = pendingVoucherWiseList.Sum(x => x.Net);

                        decimal total;
                        total = new decimal();

                        total = pendingNetSum;

                        // Adjustments becomes the smaller of that sum and the voucher's Balance,
                        // or 0 when the sum is not positive. For example, a sum of 150 against a
                        // balance of 100 gives 100, while a sum of 80 gives 80.
                        if (total > 0)
                        {
                            decimal balance = data.Balance;
                            if (total > balance)
                            {
                                total = total - balance;
                                data.Adjustments = balance;
                            }
                            else if (total == balance)
                            {
                                data.Adjustments = balance;
                            }
                            else
                            {
                                data.Adjustments = total;
                            }
                            total = total - data.Adjustments;
                        }
                        else
                        {
                            data.Adjustments = 0;
                        }
                    }
                }
                // The summary is refreshed once after the loop, even if no adjustment changed.
                UpdateBillsAdjustmentsSummary();
            }
        }
    }
}
