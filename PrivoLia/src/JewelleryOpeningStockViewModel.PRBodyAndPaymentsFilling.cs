/*
 * Loads a saved voucher's XML back into this view model's collections. BodyFillingValuesForPR
 * turns each ProductsData element into a body row, looking up master records through lh and
 * falling back to header values when a lookup returns Id 0. Separate fillers rebuild the payments,
 * charges/deductions and bills-adjustment collections from their own elements.
 * FillingPendingIdForEdit then matches pending entries to the loaded body rows by product and RNo,
 * so the body must be filled first. GetAutoBillSAdjustmentDataSource spreads a bill value over the
 * bills-adjustment rows in order, and two helpers build a stock ledger element and work out the
 * per-serial barcode quantity.
 */
#region Using
using PrivoLia;
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using RalbeFen;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
#endregion

namespace PrivoLia
{
    public partial class JewelleryOpeningStockViewModel
    {
        #region Data Operations
        /// <summary>
        /// Rebuilds the body grid from the ProductsData children of productsXEle. When
        /// clearingRequired is true every existing row is dropped. Otherwise the existing rows are
        /// kept and only the last one is removed, so the loaded rows land before whatever the
        /// closing AddNewRowToTheDataGridWithHeaderMstValues call appends. acceptedRejectedXele is
        /// optional and may be null. pendingType is stamped on every row instead of being read from
        /// the XML.
        /// </summary>
        public void BodyFillingValuesForPR(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, LandevelEnums.PendingType pendingType)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // The grid must hold at least one row on this path, because RemoveAt(-1) on an
                // empty collection throws ArgumentOutOfRangeException.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // Only children named ProductsData become rows; children with any other name are
            // skipped, and the rows keep the order of the XML.
            foreach (XElement dataXEle in productsXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "ProductsData")
                {
                    JewelleryOpeningStockBodyData jsData = new JewelleryOpeningStockBodyData(this);
                    // Attributes read with .Value and no null check are required:
                    // XElement.Attribute returns null when an attribute is absent, so ProductId,
                    // BinId, RNo, ContraAccountId, UnitId, DueDate, CF, Qty, MRP, MRPAmount, Rate,
                    // Gross, GrossMinusDisc, ExecutiveId and LineInfo must all be present or a
                    // NullReferenceException is thrown.
                    jsData.Product = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                    jsData.StorageBin = lh.GetCommonMstData(dataXEle.Attribute("BinId").Value);
                    jsData.RNo = Convert.ToInt32(dataXEle.Attribute("RNo").Value);
                    // The row's location falls back to the header location whenever the row's
                    // Location has Id 0.
                    if (jsData.Location.Id == 0)
                    {
                        jsData.Location = _headerData.Location;
                    }
                    ItemAttributesData attrData = _mph.GetMstAttributesDataByGivenId(jsData.Product.Id);
                    // The optional attributes below fill row properties whose names differ from
                    // the stored attribute names (AreaId fills Brand, BeatId fills Category,
                    // RouteId fills SubCategory, and so on). Each lookup resolves the id against
                    // its own list rather than the database.
                    if (dataXEle.Attribute("Narration3") != null) jsData.ConsignmentNo = dataXEle.Attribute("Narration3").Value;
                    if (dataXEle.Attribute("Narration2") != null) jsData.PartNo2 = dataXEle.Attribute("Narration2").Value;
                    if (dataXEle.Attribute("AreaId") != null) jsData.Brand = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("AreaId").Value, BrandList);
                    if (dataXEle.Attribute("BeatId") != null) jsData.Category = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("BeatId").Value, CategoryList);
                    if (dataXEle.Attribute("RouteId") != null) jsData.SubCategory = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("RouteId").Value, SubCategoryList);
                    if (dataXEle.Attribute("ColorId") != null) jsData.Color = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ColorId").Value, ColorList);
                    if (dataXEle.Attribute("SizeId") != null) jsData.Size = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("SizeId").Value, SizeList);
                    // The contra account is first loaded by id, then checked against
                    // ContraAccountList. If that check yields Id 0, the header's contra account is
                    // used instead.
                    CommonMstData ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value);
                    jsData.ContraAccount = lh.ValidateWithGivenIdAndList(ContraAccount, ContraAccountList);
                    // When RMA is enabled, ProfitCentreId and CostCentreId become required and
                    // carry ManualBarcode and IsUnique. IsUnique is later passed to GetRMAQty for
                    // every serial of the row.
                    if (LoginUserOptions.EnableRMA)
                    {
                        jsData.ManualBarcode = Convert.ToInt32(dataXEle.Attribute("ProfitCentreId").Value);
                        jsData.IsUnique = Convert.ToInt32(dataXEle.Attribute("CostCentreId").Value);
                    }
                    if (jsData.ContraAccount.Id == 0)
                    {
                        jsData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(this._headerData.ContraAccount.Id.ToString());
                    }
                    jsData.Unit = lh.GetCommonMstData(dataXEle.Attribute("UnitId").Value);
                    jsData.PendingTypeId = Convert.ToInt32(pendingType);
                    jsData.DueDate = Convert.ToDateTime(dataXEle.Attribute("DueDate").Value);
                    // Accepted/rejected entries are matched to this row by RNo. If several entries
                    // share the RNo, each one overwrites the previous values, so the last matching
                    // entry wins. The bins set here replace the BinId bin from above but can still
                    // be overridden by the row's own bin attributes further down.
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        List<XElement> li = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(jsData.RNo)).ToList();
                        foreach (XElement item in li)
                        {
                            jsData.AcceptedQty = Convert.ToDecimal(item.Attribute("AcceptedQty").Value);
                            jsData.RejectedQty = Convert.ToDecimal(item.Attribute("RejectedQty").Value);
                            jsData.StorageBin = lh.GetCommonMstData(item.Attribute("AcceptedBinId").Value);
                            jsData.TransitBin = lh.GetCommonMstData(item.Attribute("RejectedBinId").Value);
                        }
                    }
                    if (dataXEle.Attribute("PendingVNo") != null)
                    {
                        jsData.PendingVNo = dataXEle.Attribute("PendingVNo").Value;
                    }
                    if (dataXEle.Attribute("PendingVNoDate") != null)
                    {
                        jsData.PendingVDate = Convert.ToDateTime(dataXEle.Attribute("PendingVNoDate").Value);
                        // PendingVDateAsddMMyyyy is formatted with the current culture's short
                        // date pattern, while PendingDate keeps the attribute text exactly as
                        // stored.
                        jsData.PendingVDateAsddMMyyyy = jsData.PendingVDate.ToShortDateString();
                        jsData.PendingDate = dataXEle.Attribute("PendingVNoDate").Value;
                    }
                    if (dataXEle.Attribute("RefBillNo") != null)
                    {
                        jsData.PendingRefBillNo = dataXEle.Attribute("RefBillNo").Value;
                    }
                    if (dataXEle.Attribute("RefBillDate") != null)
                    {
                        jsData.PendingRefBillDate = dataXEle.Attribute("RefBillDate").Value;
                    }
                    // CF is the divisor for the pending quantities below. For example, a stored
                    // PendingQty of 24 with a CF of 12 gives a row PendingQty of 2.
                    jsData.CF = Convert.ToDecimal(dataXEle.Attribute("CF").Value);
                    if (dataXEle.Attribute("PendingQty") != null)
                    {
                        jsData.PendingQty = Convert.ToDecimal(dataXEle.Attribute("PendingQty").Value) / jsData.CF;
                    }
                    if (dataXEle.Attribute("PendingBalanceQty") != null)
                    {
                        jsData.PendingBalanceQty = Convert.ToDecimal(dataXEle.Attribute("PendingBalanceQty").Value) / jsData.CF;
                    }
                    if (dataXEle.Attribute("PendingId") != null)
                    {
                        // The same pending id is written to both PendingId and AgainstRNo.
                        jsData.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                        jsData.AgainstRNo = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                    jsData.Qty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                    jsData.RawWeight = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                    jsData.GrossWeight = Convert.ToDecimal(dataXEle.Attribute("MRPAmount").Value);
                    if (dataXEle.Attribute("BEDRate") != null)
                    {
                        jsData.MakingCharges = Convert.ToDecimal(dataXEle.Attribute("BEDRate").Value);
                    }
                    if (dataXEle.Attribute("CustomsDutyRate") != null)
                    {
                        jsData.GrossPlusWstWeight = Convert.ToDecimal(dataXEle.Attribute("CustomsDutyRate").Value);
                    }
                    if (dataXEle.Attribute("AddlDutyRate") != null)
                    {
                        jsData.GivenPercentage = Convert.ToDecimal(dataXEle.Attribute("AddlDutyRate").Value);
                    }
                    if (dataXEle.Attribute("SDiscRate") != null)
                    {
                        jsData.ActualWeight = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                    }
                    if (dataXEle.Attribute("CustomsDuty") != null)
                    {
                        jsData.TotalWeight = Convert.ToDecimal(dataXEle.Attribute("CustomsDuty").Value);
                    }
                    jsData.Gold = Convert.ToDecimal(dataXEle.Attribute("Rate").Value);
                    jsData.GoldAmount = Convert.ToDecimal(dataXEle.Attribute("Gross").Value);
                    if (dataXEle.Attribute("AddlDiscRate") != null)
                        jsData.WastagePercentage = Convert.ToDecimal(dataXEle.Attribute("AddlDiscRate").Value);
                    if (dataXEle.Attribute("AddlDisc") != null)
                        jsData.WastageGrams = Convert.ToDecimal(dataXEle.Attribute("AddlDisc").Value);
                    jsData.WastageAmount = Convert.ToDecimal(dataXEle.Attribute("GrossMinusDisc").Value);
                    if (dataXEle.Attribute("MarginRate") != null)
                        jsData.AmountPlusWastageAmount = Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value);
                    if (dataXEle.Attribute("FreeQty") != null)
                        jsData.StoneCarat = Convert.ToDecimal(dataXEle.Attribute("FreeQty").Value);
                    if (dataXEle.Attribute("FreeCF") != null)
                        jsData.StoneCF = Convert.ToDecimal(dataXEle.Attribute("FreeCF").Value);
                    if (dataXEle.Attribute("SHEdCessRate") != null)
                        jsData.StonesCharges = Convert.ToDecimal(dataXEle.Attribute("SHEdCessRate").Value);
                    if (dataXEle.Attribute("SHEdCess") != null)
                        jsData.AssVal = Convert.ToDecimal(dataXEle.Attribute("AssVal").Value);
                    if (dataXEle.Attribute("ServiceTaxRate") != null)
                    {
                        jsData.STRate = Convert.ToDecimal(dataXEle.Attribute("ServiceTaxRate").Value);
                    }
                    if (dataXEle.Attribute("VATRate") != null)
                    {
                        jsData.VATRate = Convert.ToDecimal(dataXEle.Attribute("VATRate").Value);
                    }
                    // VATInCC is the row's VAT at this point multiplied by the header exchange
                    // rate; for example, a VAT of 18 at an exchange rate of 2 gives 36. NetInCC
                    // below is computed the same way, but after CSTRate has been set.
                    jsData.VATInCC = jsData.VAT * _headerData.ExchangeRate;
                    if (dataXEle.Attribute("CSTRate") != null)
                    {
                        jsData.CSTRate = Convert.ToDecimal(dataXEle.Attribute("CSTRate").Value);
                    }
                    jsData.NetInCC = jsData.Net * _headerData.ExchangeRate;
                    // Like Location and ContraAccount above, the executive falls back to the
                    // header's executive when the lookup returns Id 0.
                    jsData.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    if (jsData.Executive.Id == 0)
                    {
                        jsData.Executive = this._headerData.Executive;
                    }
                    // LineInfo is taken from the XML here, but in row-wise barcode mode it is
                    // rebuilt further down from the serial numbers.
                    jsData.LineInfo = dataXEle.Attribute("LineInfo").Value;
                    if (dataXEle.Attribute("Narration1") != null)
                        jsData.Narration1 = dataXEle.Attribute("Narration1").Value;
                    // For each bin, the last source present wins. StorageBin goes BinId, then the
                    // accepted/rejected entry, then StorageBinId, then AcceptedBinId. TransitBin
                    // goes from the accepted/rejected entry to TransitBinId, then RejectedBinId.
                    // AcceptedQty and RejectedQty on the row likewise override those taken from
                    // acceptedRejectedXele.
                    if (dataXEle.Attribute("TransitBinId") != null)
                    {
                        jsData.TransitBin = lh.GetCommonMstData(dataXEle.Attribute("TransitBinId").Value);
                    }
                    if (dataXEle.Attribute("StorageBinId") != null)
                    {
                        jsData.StorageBin = lh.GetCommonMstData(dataXEle.Attribute("StorageBinId").Value);
                    }
                    if (dataXEle.Attribute("AcceptedBinId") != null)
                    {
                        jsData.StorageBin = lh.GetCommonMstData(dataXEle.Attribute("AcceptedBinId").Value);
                    }
                    if (dataXEle.Attribute("RejectedBinId") != null)
                    {
                        jsData.TransitBin = lh.GetCommonMstData(dataXEle.Attribute("RejectedBinId").Value);
                    }
                    if (dataXEle.Attribute("AcceptedQty") != null)
                    {
                        jsData.AcceptedQty = Convert.ToDecimal(dataXEle.Attribute("AcceptedQty").Value);
                    }
                    if (dataXEle.Attribute("RejectedQty") != null)
                    {
                        jsData.RejectedQty = Convert.ToDecimal(dataXEle.Attribute("RejectedQty").Value);
                    }
                    if (dataXEle.Attribute("Narration4") != null) jsData.Narration4 = dataXEle.Attribute("Narration4").Value;
                    if (dataXEle.Attribute("Narration5") != null) jsData.Narration5 = dataXEle.Attribute("Narration5").Value;
                    // With RMA on, each RMAData child adds one serial row, and its rate, currency
                    // and expiry attributes are copied onto the body row, so the last child that
                    // carries them wins. Each StoneData child adds one stone row, with all six of
                    // its attributes required.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (dataXEle.HasElements)
                        {
                            foreach (XElement childrenXEle in dataXEle.Elements())
                            {
                                if (childrenXEle.Name.ToString() == "RMAData")
                                {
                                    RMAData rmaData = new RMAData();
                                    rmaData.SerialNo = childrenXEle.Attribute("Barcode").Value;
                                    if (childrenXEle.Attribute("VoucherNo") != null) rmaData.VoucherNo = childrenXEle.Attribute("VoucherNo").Value;
                                    if (childrenXEle.Attribute("Date") != null) rmaData.Date = childrenXEle.Attribute("Date").Value;
                                    if (childrenXEle.Attribute("Details") != null) rmaData.Details = childrenXEle.Attribute("Details").Value;
                                    if (childrenXEle.Attribute("AgainstTransId") != null) rmaData.AgainstTransId = Convert.ToInt64(childrenXEle.Attribute("AgainstTransId").Value);
                                    if (childrenXEle.Attribute("AvailableQty") != null) rmaData.ValidAvailableQty = Convert.ToDecimal(childrenXEle.Attribute("AvailableQty").Value);
                                    // PreviousQty depends only on the row, not on the serial, so
                                    // every serial of the row gets the same value.
                                    rmaData.PreviousQty = GetRMAQty(jsData.IsUnique, jsData.Qty, jsData.Product);
                                    jsData.RMADataSource.Add(rmaData);
                                    if (childrenXEle.Attribute("PRate") != null) jsData.PRate = Convert.ToDecimal(childrenXEle.Attribute("PRate").Value);
                                    if (childrenXEle.Attribute("RatioWithVAT") != null) jsData.RatioWithVAT = Convert.ToDecimal(childrenXEle.Attribute("RatioWithVAT").Value);
                                    if (childrenXEle.Attribute("RatioWithoutVAT") != null) jsData.RatioWithoutVAT = Convert.ToDecimal(childrenXEle.Attribute("RatioWithoutVAT").Value);
                                    if (childrenXEle.Attribute("SalesRate") != null) jsData.SalesRate = Convert.ToDecimal(childrenXEle.Attribute("SalesRate").Value);
                                    if (childrenXEle.Attribute("ExpiryDate") != null) jsData.ExpiryDate = Convert.ToDateTime(childrenXEle.Attribute("ExpiryDate").Value);
                                    if (childrenXEle.Attribute("CurrencyId") != null) jsData.CurrencyId = Convert.ToInt64(childrenXEle.Attribute("CurrencyId").Value);
                                    if (childrenXEle.Attribute("ExchangeRate") != null) jsData.ExchangeRate = Convert.ToDecimal(childrenXEle.Attribute("ExchangeRate").Value);
                                    if (dataXEle.Attribute("RackId") != null) jsData.Rack = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("RackId").Value, RacksLIst);
                                }
                                else if (childrenXEle.Name.ToString() == "StoneData")
                                {
                                    StoneDeatilsData stoneData = new StoneDeatilsData();
                                    stoneData.Stone = lh.GetMasterDataFromDataBaseUsingMstId(childrenXEle.Attribute("Item").Value);
                                    stoneData.StoneCarat = Convert.ToDecimal(childrenXEle.Attribute("NetWeight").Value);
                                    stoneData.StoneCF = Convert.ToDecimal(childrenXEle.Attribute("CurrentRate").Value);
                                    stoneData.StoneWeight = Convert.ToDecimal(childrenXEle.Attribute("Weight").Value);
                                    stoneData.StoneCharge = Convert.ToDecimal(childrenXEle.Attribute("EligibleAmount").Value);
                                    stoneData.TotalValue = Convert.ToDecimal(childrenXEle.Attribute("AmountGiven").Value);
                                    jsData.StonesDataSource.Add(stoneData);
                                }
                            }
                        }
                        // Once any stone has been loaded, a blank stone row is appended after the
                        // loaded ones.
                        if (jsData.StonesDataSource != null && jsData.StonesDataSource.Count > 0)
                        {
                            jsData.StonesDataSource.Add(new StoneDeatilsData());
                        }
                        if (dataXEle.Attribute("RackId") != null) jsData.Rack = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("RackId").Value, RacksLIst);
                        // When serials exist, the row's available quantity is their sum; for
                        // example, two serials holding 1 and 3 give 4. Otherwise the row-level
                        // AvailableQty divided by CF is used, as in the non-RMA branch.
                        if (jsData.RMADataSource != null && jsData.RMADataSource.Count > 0)
                        {
                            jsData.ValidAvailableQty = jsData.RMADataSource.Sum(x => x.ValidAvailableQty);
                        }
                        else
                        {
                            if (dataXEle.Attribute("AvailableQty") != null)
                            {
                                // The CF > 0 guard leaves ValidAvailableQty untouched for a zero
                                // or negative CF. For example, 24 with a CF of 12 gives 2.
                                if (jsData.CF > 0) jsData.ValidAvailableQty = Convert.ToDecimal(dataXEle.Attribute("AvailableQty").Value) / jsData.CF;
                            }
                        }
                    }
                    else
                    {
                        if (dataXEle.Attribute("AvailableQty") != null)
                        {
                            if (jsData.CF > 0) jsData.ValidAvailableQty = Convert.ToDecimal(dataXEle.Attribute("AvailableQty").Value) / jsData.CF;
                        }
                    }
                    // In row-wise barcode mode the serial list built above is discarded and
                    // rebuilt from every child element, whatever its name, so each child must
                    // carry a Barcode attribute. Each serial's available quantity is then taken
                    // from GetBarcodeAvlQty rather than from the XML.
                    if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode))
                    {
                        if (dataXEle.Attribute("CostCentreId") != null) jsData.IsUnique = Convert.ToInt32(dataXEle.Attribute("CostCentreId").Value);
                        if (dataXEle.HasElements)
                        {
                            jsData.RMADataSource.Clear();
                            foreach (XElement childrenXEle in dataXEle.Elements())
                            {
                                RMAData rmaData = new RMAData();
                                rmaData.SerialNo = childrenXEle.Attribute("Barcode").Value;
                                rmaData.ValidAvailableQty = GetBarcodeAvlQty(jsData, rmaData.SerialNo);
                                rmaData.PreviousQty = GetRMAQty(jsData.IsUnique, jsData.Qty, jsData.Product);
                                jsData.RMADataSource.Add(rmaData);
                            }
                            // This joins the serials with ", " and no trailing separator; for
                            // example, serials A, B and C give "A, B, C".
                            int index = 0;
                            jsData.LineInfo = string.Empty;
                            foreach (RMAData item in jsData.RMADataSource)
                            {
                                index++;
                                if (index < jsData.RMADataSource.Count)
                                {
                                    jsData.LineInfo += item.SerialNo + ", ";
                                }
                                else
                                {
                                    jsData.LineInfo += item.SerialNo;
                                }
                            }
                        }
                    }
                    // The return balance is the stock found for the header's branch, location and
                    // storage bin plus this row's own quantity. For example, a balance of 10 with
                    // a Qty of 3 gives 13.
                    jsData.ReturnBalance = jsData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, jsData.Product) + jsData.Qty;
                    _bodyDataSource.Add(jsData);
                }
            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Rebuilds the payments grid: it clears the grid, adds one row per AccountsData child and
        /// ends with a blank row. Every attribute read here is required. Each row takes the header
        /// exchange rate when it is constructed, so the header must be loaded before this runs.
        /// </summary>
        private void PaymentsDataFillingProcess(XElement headerXEle)
        {
            _paymentsDataSource.Clear();
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "AccountsData")
                {
                    PaymentsData data = new PaymentsData(_headerData.ExchangeRate);
                    data.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value);
                    data.Amount = Convert.ToDecimal(dataXEle.Attribute("Amount").Value);
                    data.InstrumentType = dataXEle.Attribute("InstrumentType").Value;
                    data.InstrumentNo = dataXEle.Attribute("InstrumentNo").Value;
                    data.InstrumentDate = Convert.ToDateTime(dataXEle.Attribute("InstrumentDate").Value);
                    data.InstrumentDetails = dataXEle.Attribute("InstrumentDetails").Value;
                    data.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    data.LineInfo = dataXEle.Attribute("LineInfo").Value;
                    _paymentsDataSource.Add(data);
                }
            }
            _paymentsDataSource.Add(new PaymentsData(_headerData.ExchangeRate));
        }
        /// <summary>
        /// Unlike the payments and charges fillers, this one neither clears
        /// _billsAdjustmentsDataSource nor appends a blank row, so each call adds its rows after
        /// whatever the collection already holds. Only children named BillsAdjusmentData are read,
        /// with RefBillDate and RefBillNo optional.
        /// </summary>
        private void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            foreach (XElement dataXEle in billsAdjustmentsXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "BillsAdjusmentData")
                {
                    BillsAdjustmentsData data = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    data.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    data.Date = dataXEle.Attribute("Date").Value;
                    data.VoucherNo = dataXEle.Attribute("VoucherNo").Value;
                    data.AgainstTransId = Convert.ToInt64(dataXEle.Attribute("AgainstTransId").Value);
                    if (dataXEle.Attribute("RefBillDate") != null) data.RefBillDate = dataXEle.Attribute("RefBillDate").Value;
                    if (dataXEle.Attribute("RefBillNo") != null) data.RefBillNo = dataXEle.Attribute("RefBillNo").Value;
                    data.PendingRaised = Convert.ToDecimal(dataXEle.Attribute("PendingRaised").Value);
                    data.Balance = Convert.ToDecimal(dataXEle.Attribute("Balance").Value);
                    data.Adjustments = Convert.ToDecimal(dataXEle.Attribute("AmountAdjust").Value);
                    _billsAdjustmentsDataSource.Add(data);
                }
            }
        }
        /// <summary>
        /// Rebuilds the charges/deductions grid and ends it with a blank row. Each row is
        /// constructed from the header date, exchange rate and tax class, so the header must
        /// already be loaded.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "ChargesDeductionsData")
                {
                    ChargesDeductionData data = new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "1");
                    data.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    if (dataXele.Attribute("SHEdCess") != null) data.Percentage = Convert.ToDecimal(dataXele.Attribute("SHEdCess").Value);
                    data.Charges = Convert.ToDecimal(dataXele.Attribute("Charges").Value);
                    data.Deductions = Convert.ToDecimal(dataXele.Attribute("Deductions").Value);
                    if (dataXele.Attribute("VATRate") != null) data.VATRate = Convert.ToDecimal(dataXele.Attribute("VATRate").Value);
                    if (dataXele.Attribute("CSTRate") != null) data.CSTRate = Convert.ToDecimal(dataXele.Attribute("CSTRate").Value);
                    if (dataXele.Attribute("EdCessRate") != null) data.CessRate = Convert.ToDecimal(dataXele.Attribute("EdCessRate").Value);
                    // ExecutiveId is required and is parsed again for each list entry. If no
                    // executive in ExecutiveList has that id, the row keeps whatever Executive its
                    // constructor gave it.
                    List<CommonMstData> executiveList = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();
                    if (executiveList != null && executiveList.Count > 0)
                    {
                        data.Executive = executiveList[0];
                    }
                    data.LineInfo = dataXele.Attribute("LineInfo").Value;
                    _chargesDeductionDataSource.Add(data);
                }
            }
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "1"));
        }
        /// <summary>
        /// Links pending ids to what was loaded, so it must run after the body rows exist. An entry
        /// whose PendingItemId and RNo match a body row sets that row's BodyPendingId, and only the
        /// first match is used. Otherwise the entry's PendingTypeId decides the target:
        /// CustomerOrder and SupplierOrder both set FooterPendingId, OrderDelivery sets
        /// FooterPendingIdForAuth, and any other type is ignored. A null or empty pendingsXEle does
        /// nothing.
        /// </summary>
        private void FillingPendingIdForEdit(XElement pendingsXEle)
        {
            if (pendingsXEle != null && pendingsXEle.HasElements)
            {
                foreach (XElement dataXEle in pendingsXEle.Elements())
                {
                    List<JewelleryOpeningStockBodyData> stlist = _bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(dataXEle.Attribute("PendingItemId").Value)) && x.RNo.Equals(Convert.ToInt32(dataXEle.Attribute("RNo").Value))).ToList();
                    if (stlist != null && stlist.Count > 0)
                    {
                        stlist[0].BodyPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                    else
                    {
                        if (Convert.ToInt32(LandevelEnums.PendingType.CustomerOrder).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value))) _footerData.FooterPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                        else if (Convert.ToInt32(LandevelEnums.PendingType.SupplierOrder).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value))) _footerData.FooterPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                        else if (Convert.ToInt32(LandevelEnums.PendingType.OrderDelivery).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value)))
                        {
                            _footerData.FooterPendingIdForAuth = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Spreads billValue greedily over the rows in collection order. Each row takes the smaller
        /// of its Balance and the remainder, and once the remainder reaches zero the remaining rows
        /// get 0. For example, 150 against balances of 100, 80 and 50 gives adjustments of 100, 50
        /// and 0.
        /// </summary>
        public void GetAutoBillSAdjustmentDataSource(decimal billValue)
        {
            foreach (BillsAdjustmentsData item in _billsAdjustmentsDataSource)
            {
                if (billValue > 0)
                {
                    decimal bal = item.Balance;
                    if (billValue > bal)
                    {
                        billValue = billValue - bal;
                        item.Adjustments = bal;
                    }
                    else
                    {
                        // When billValue equals the balance, the row takes the whole balance and
                        // the remainder drops to zero. When it is smaller, the row takes only what
                        // is left.
                        if (billValue == bal)
                        {
                            item.Adjustments = bal;
                        }
                        else
                        {
                            item.Adjustments = billValue;
                        }
                        billValue = billValue - item.Adjustments;
                    }
                }
                else
                {
                    item.Adjustments = 0;
                }
            }
        }
        #endregion

        /// <summary>
        /// One stock ledger row, as in the opening stock voucher: only inventory products get one
        /// (a non-inventory product gives an empty NonInventoryData element), and the batch is the
        /// header's cost centre.
        /// </summary>
        public XElement GetStockLedgerDataXelement(int menuItemId, long transId, int rno, string dateAsString, long branchId, long locationId,
                long productId, decimal inputQty, decimal inputValue, decimal outputQty, decimal outputValue, long sizeId, long colorId, long bindId, long batchId, string serialNo, int TabId)
        {
            if (new ListHelper().CheckProductIsInventoryOrNonInventory(productId) == 0)
            {
                // XAttribute formats decimal values with XmlConvert, so quantities and values are
                // written in invariant form (12.5 stays "12.5") whatever the UI culture.
                return new XElement("StockLedgerData",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", transId),
                    new XAttribute("RNo", rno),
                    new XAttribute("Date", dateAsString),
                    new XAttribute("BranchId", branchId),
                    new XAttribute("LocationId", locationId),
                    new XAttribute("ProductId", productId),
                    new XAttribute("InputQty", inputQty),
                    new XAttribute("InputValue", inputValue),
                    new XAttribute("OutputQty", outputQty),
                    new XAttribute("OutputValue", outputValue),
                    new XAttribute("SizeId", sizeId),
                    new XAttribute("ColorId", colorId),
                    new XAttribute("BinId", bindId),
                    new XAttribute("BatchId", this._headerData.CostCentre.Id),
                    new XAttribute("SerialNo", serialNo),
                    new XAttribute("TabId", TabId));
            }
            return new XElement("NonInventoryData");
        }

        /// <summary>
        /// Barcode quantity per serial, as in the other vouchers: a unique product counts one unit
        /// per serial unless its barcode type is a batch type; other products take the row quantity.
        /// </summary>
        public decimal GetRMAQty(int isUnique, decimal qty, CommonMstData product)
        {
            // Only an IsUnique of exactly 1 takes the per-serial path. For example, with qty 5 a
            // unique non-batch product returns 1, a unique batch-type product returns 5, and an
            // IsUnique of 0 returns 5.
            if (isUnique.Equals(1))
            {
                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                if (bvh.ValidationForBatchBarcodeTypes(mstBaseUnitData.IsSerialNoProduct)) return qty;
                else return decimal.One;
            }
            return qty;
        }
    }
}
