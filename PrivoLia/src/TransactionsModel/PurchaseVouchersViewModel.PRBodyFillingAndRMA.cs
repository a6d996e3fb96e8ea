/*
 * Turns each ProductsData element of an XML product list into a PurchaseVouchersBodyData row and
 * appends it to _bodyDataSource, then adds a fresh trailing row. Ids are resolved into master
 * records through lh, _mph and the view model's lookup lists. Many fields are assigned more than
 * once, and the last attribute present wins. With LoginUserOptions.EnableRMA, child elements of a
 * product become RMAData barcode entries; with the row-wise barcode options they are rebuilt using
 * per-barcode stock that GetBarcodeAvlQty reads from the database. _headerData must already be
 * filled, because its location, contra account, executive, exchange rate, branch and storage bin
 * supply defaults and conversions.
 */
#region using...
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
#endregion using...
namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        #region BodyFillingValuesForPR
        /// <summary>
        /// Attributes read through .Value without a null check are required on every ProductsData
        /// element. These are ProductId, BinId, RNo, LocationId, ContraAccountId, UnitId, DueDate,
        /// CF, Qty, QtyInBase, MRP, Rate, DiscRate, Disc, AddlDiscRate, AddlDisc, ExecutiveId and
        /// LineInfo, and a missing one throws NullReferenceException. acceptedRejectedXele may be
        /// null or empty, and pendingType is stored on every row as its integer value.
        /// </summary>
        public void BodyFillingValuesForPR(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, PendingType pendingType)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Requires a non-empty list; on an empty one RemoveAt throws
                // ArgumentOutOfRangeException.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // Only elements named ProductsData produce rows; other children of productsXEle are
            // skipped.
            foreach (XElement item in productsXEle.Elements())
            {
                if (item.Name.ToString() == "ProductsData")
                {
                    PurchaseVouchersBodyData data = new PurchaseVouchersBodyData(this);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ProductId").Value);
                    // TransitBin and StorageBin both start from BinId and can be overwritten later
                    // in a fixed order. First come the matching accepted/rejected entry, then
                    // TransitBinId/StorageBinId, and finally AcceptedBinId/RejectedBinId on the
                    // item.
                    data.TransitBin = lh.GetCommonMstData(item.Attribute("BinId").Value);
                    data.StorageBin = lh.GetCommonMstData(item.Attribute("BinId").Value);
                    data.RNo = Convert.ToInt32(item.Attribute("RNo").Value);
                    data.TransferedLocation = lh.GetCommonMstData(item.Attribute("LocationId").Value);
                    data.Location = lh.GetCommonMstData(item.Attribute("LocationId").Value);
                    // A lookup that comes back with Id 0 falls back to the header's location.
                    if (data.Location.Id == 0)
                    {
                        data.Location = _headerData.Location;
                    }
                    // The product category comes from the attribute record of the product resolved
                    // above, so ProductId must resolve before this call.
                    ItemAttributesData attributes = _mph.GetMstAttributesDataByGivenId(data.Product.Id);
                    data.ProCategory = attributes.Category;
                    if (item.Attribute("Narration3") != null)
                        data.ConsignmentNo = item.Attribute("Narration3").Value;
                    if (item.Attribute("Narration2") != null)
                        data.PartNo2 = item.Attribute("Narration2").Value;
                    // AreaId, BeatId and RouteId fill Brand, Category and SubCategory by matching
                    // against their lists. RouteId is read again below to fill Reason through a
                    // plain lookup.
                    if (item.Attribute("AreaId") != null)
                        data.Brand = lh.GetCommonMstDataByGivenList(item.Attribute("AreaId").Value, BrandList);
                    if (item.Attribute("BeatId") != null)
                        data.Category = lh.GetCommonMstDataByGivenList(item.Attribute("BeatId").Value, CategoryList);
                    if (item.Attribute("RouteId") != null)
                        data.SubCategory = lh.GetCommonMstDataByGivenList(item.Attribute("RouteId").Value, SubCategoryList);
                    if (item.Attribute("ColorId") != null)
                        data.Color = lh.GetCommonMstDataByGivenList(item.Attribute("ColorId").Value, ColorList);
                    if (item.Attribute("SizeId") != null)
                        data.Size = lh.GetCommonMstDataByGivenList(item.Attribute("SizeId").Value, SizeList);
                    CommonMstData cmd = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ContraAccountId").Value);
                    data.ContraAccount = lh.ValidateWithGivenIdAndList(cmd, ContraAccountList);

                    if (LoginUserOptions.EnableRMA)
                    {

                        // With RMA on, ProfitCentreId and CostCentreId are required and are stored
                        // as integers in ManualBarcode and IsUnique. IsUnique is later passed to
                        // GetRMAQty.
                        data.ManualBarcode = Convert.ToInt32(item.Attribute("ProfitCentreId").Value);
                        data.IsUnique = Convert.ToInt32(item.Attribute("CostCentreId").Value);

                    }
                    if (item.Attribute("RouteId") != null)
                    {
                        data.Reason = lh.GetCommonMstData(item.Attribute("RouteId").Value);
                    }
                    if (data.ContraAccount.Id == 0)
                    {
                        data.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
                    }
                    data.Unit = lh.GetCommonMstData(item.Attribute("UnitId").Value);
                    data.PendingTypeId = Convert.ToInt32(pendingType);
                    data.DueDate = Convert.ToDateTime(item.Attribute("DueDate").Value);
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        // Entries are matched on RNo. If several match, each overwrites the
                        // previous, so the last one's quantities and bins stay.
                        List<XElement> _valuesList = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(data.RNo)).ToList();
                        foreach (XElement val in _valuesList)
                        {
                            data.AcceptedQty = Convert.ToDecimal(val.Attribute("AcceptedQty").Value);
                            data.RejectedQty = Convert.ToDecimal(val.Attribute("RejectedQty").Value);
                            data.StorageBin = lh.GetCommonMstData(val.Attribute("AcceptedBinId").Value);
                            data.TransitBin = lh.GetCommonMstData(val.Attribute("RejectedBinId").Value);
                        }
                    }
                    if (item.Attribute("PendingVNo") != null)
                    {
                        data.PendingVNo = item.Attribute("PendingVNo").Value;
                    }
                    if (item.Attribute("PendingVNoDate") != null)
                    {
                        data.PendingVDate = Convert.ToDateTime(item.Attribute("PendingVNoDate").Value);
                        data.PendingVDateAsddMMyyyy = data.PendingVDate.ToShortDateString();
                        data.PendingDate = item.Attribute("PendingVNoDate").Value;
                    }
                    if (item.Attribute("RefBillNo") != null)
                    {
                        data.PendingRefBillNo = item.Attribute("RefBillNo").Value;
                    }
                    if (item.Attribute("RefBillDate") != null)
                    {
                        data.PendingRefBillDate = item.Attribute("RefBillDate").Value;
                    }
                    // CF must be read before the pending quantities, because they are divided by
                    // it. For example, PendingQty 24 with CF 12 gives 2. A CF of 0 makes this
                    // decimal division throw DivideByZeroException.
                    data.CF = Convert.ToDecimal(item.Attribute("CF").Value);
                    if (item.Attribute("PendingQty") != null)
                    {
                        data.PendingQty = Convert.ToDecimal(item.Attribute("PendingQty").Value) / data.CF;
                    }
                    if (item.Attribute("PendingBalanceQty") != null)
                    {
                        data.PendingBalanceQty = Convert.ToDecimal(item.Attribute("PendingBalanceQty").Value) / data.CF;
                    }
                    if (item.Attribute("PendingId") != null)
                    {
                        data.PendingId = Convert.ToInt64(item.Attribute("PendingId").Value);
                        // PendingId is copied into both PendingId and AgainstRNo.
                        data.AgainstRNo = Convert.ToInt64(item.Attribute("PendingId").Value);
                    }
                    // For PO pending rows, PAVPQty is the assessable value per pending unit. For
                    // example, AssVal 500 with a converted PendingQty of 2 gives 250; it is
                    // skipped when PendingQty is not positive. Other pending types take
                    // AddlDutyRate as is.
                    if (data.PendingTypeId.Equals(Convert.ToInt32(PendingType.POPending)))
                    {
                        if (item.Attribute("AssVal") != null)
                        {
                            Decimal assVal = Convert.ToDecimal(item.Attribute("AssVal").Value);
                            if (data.PendingQty > 0)
                                data.PAVPQty = assVal / data.PendingQty;
                        }
                    }
                    else
                    {
                        if (item.Attribute("AddlDutyRate") != null)
                        {
                            data.PAVPQty = Convert.ToDecimal(item.Attribute("AddlDutyRate").Value);
                        }
                    }
                    data.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                    data.QtyInBase = Convert.ToDecimal(item.Attribute("QtyInBase").Value); ;
                    // PendingRaisedQty starts equal to the quantity read from the XML.
                    data.PendingRaisedQty = data.Qty;
                    if (item.Attribute("FreeUnitId") != null)
                    {
                        data.FreeUnit = lh.GetCommonMstData(item.Attribute("FreeUnitId").Value);
                    }
                    if (item.Attribute("FreeCF") != null)
                    {
                        data.FreeCF = Convert.ToDecimal(item.Attribute("FreeCF").Value);
                    }
                    if (item.Attribute("FreeQty") != null)
                    {
                        data.FreeQty = Convert.ToDecimal(item.Attribute("FreeQty").Value);
                    }
                    // FreeQty is included only if the attribute was present, otherwise it keeps
                    // the row's current value. For example, Qty 10 with FreeQty 2 gives
                    // PreviousQty 12.
                    data.PreviousQty = data.Qty + data.FreeQty;
                    data.MRP = Convert.ToDecimal(item.Attribute("MRP").Value);
                    data.Rate = Convert.ToDecimal(item.Attribute("Rate").Value);
                    // Gross is recomputed rather than read. For example, Qty 10 at Rate 5 gives
                    // 50, and with a header ExchangeRate of 2, GrossInCC is 100.
                    data.Gross = data.Qty * data.Rate;
                    data.GrossInCC = data.Gross * this._headerData.ExchangeRate;
                    data.DiscRate = Convert.ToDecimal(item.Attribute("DiscRate").Value);
                    data.Disc = Convert.ToDecimal(item.Attribute("Disc").Value);
                    data.AddlDiscRate = Convert.ToDecimal(item.Attribute("AddlDiscRate").Value);
                    data.AddlDisc = Convert.ToDecimal(item.Attribute("AddlDisc").Value);
                    data.DiscInCC = data.Disc * this._headerData.ExchangeRate;
                    if (item.Attribute("SDiscRate") != null)
                    {
                        data.SaleDiscPercentage = Convert.ToDecimal(item.Attribute("SDiscRate").Value);
                    }
                    data.DueDate = Convert.ToDateTime(item.Attribute("DueDate").Value);
                    if (item.Attribute("BEDRate") != null)
                    {
                        data.BEDRate = Convert.ToDecimal(item.Attribute("BEDRate").Value);
                    }
                    if (item.Attribute("ServiceTaxRate") != null)
                    {
                        data.STRate = Convert.ToDecimal(item.Attribute("ServiceTaxRate").Value);
                    }
                    if (item.Attribute("EdCessRate") != null)
                    {
                        // The same EdCessRate attribute goes to CessRate when the row's taxTypeId
                        // is TaxOnNVAT or TaxOnVAT, and to EdCessRate for any other tax type.
                        if (data.taxTypeId.Equals(Convert.ToInt32(TaxType.TaxOnNVAT)) || data.taxTypeId.Equals(Convert.ToInt32(TaxType.TaxOnVAT)))
                            data.CessRate = Convert.ToDecimal(item.Attribute("EdCessRate").Value);
                        else
                            data.EdCessRate = Convert.ToDecimal(item.Attribute("EdCessRate").Value);
                    }
                    if (item.Attribute("SHEdCessRate") != null)
                    {
                        data.SHEdCessRate = Convert.ToDecimal(item.Attribute("SHEdCessRate").Value);
                    }
                    if (item.Attribute("VATRate") != null)
                    {
                        data.VATRate = Convert.ToDecimal(item.Attribute("VATRate").Value);
                    }
                    // VAT is not assigned in this method, so this conversion uses whatever VAT
                    // value the row holds at this point. NetInCC below works the same way with
                    // Net.
                    data.VATInCC = data.VAT * this._headerData.ExchangeRate;
                    if (item.Attribute("CSTRate") != null)
                    {
                        data.CSTRate = Convert.ToDecimal(item.Attribute("CSTRate").Value);
                    }
                    data.NetInCC = data.Net * this._headerData.ExchangeRate;
                    data.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);
                    // As with location, an executive lookup returning Id 0 falls back to the
                    // header's executive.
                    if (data.Executive.Id == 0)
                    {
                        data.Executive = this._headerData.Executive;
                    }
                    // LineInfo is replaced by the joined barcode list when the row-wise barcode
                    // block below runs.
                    data.LineInfo = item.Attribute("LineInfo").Value;
                    if (item.Attribute("Narration1") != null)
                        data.Narration1 = item.Attribute("Narration1").Value;
                    if (item.Attribute("TransitBinId") != null)
                    {
                        data.TransitBin = lh.GetCommonMstData(item.Attribute("TransitBinId").Value);
                    }
                    if (item.Attribute("StorageBinId") != null)
                    {
                        data.StorageBin = lh.GetCommonMstData(item.Attribute("StorageBinId").Value);
                    }
                    if (item.Attribute("TransferedLocationId") != null)
                    {
                        data.TransferedLocation = lh.GetCommonMstData(item.Attribute("TransferedLocationId").Value);
                    }
                    // These item-level bins and quantities are applied after the accepted/rejected
                    // entries, so when both are present the item's own attributes win.
                    if (item.Attribute("AcceptedBinId") != null)
                    {
                        data.StorageBin = lh.GetCommonMstData(item.Attribute("AcceptedBinId").Value);
                    }
                    if (item.Attribute("RejectedBinId") != null)
                    {
                        data.TransitBin = lh.GetCommonMstData(item.Attribute("RejectedBinId").Value);
                    }
                    if (item.Attribute("AcceptedQty") != null)
                    {
                        data.AcceptedQty = Convert.ToDecimal(item.Attribute("AcceptedQty").Value);
                    }
                    if (item.Attribute("RejectedQty") != null)
                    {
                        data.RejectedQty = Convert.ToDecimal(item.Attribute("RejectedQty").Value);
                    }
                    if (item.Attribute("Narration4") != null)
                        data.Narration4 = item.Attribute("Narration4").Value;
                    if (item.Attribute("Narration5") != null)
                        data.Narration5 = item.Attribute("Narration5").Value;

                    #region RMA

                    // First RMA pass: each child element of the product becomes an RMAData entry,
                    // and Barcode is required on each child. PRate, rates, expiry, currency and
                    // exchange rate are copied onto the row itself, so the last child that carries
                    // one of them decides its value.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (item.HasElements)
                        {
                            foreach (XElement noc in item.Elements())
                            {
                                RMAData rmaData = new RMAData();
                                rmaData.SerialNo = noc.Attribute("Barcode").Value;
                                if (noc.Attribute("VoucherNo") != null)
                                    rmaData.VoucherNo = noc.Attribute("VoucherNo").Value;
                                if (noc.Attribute("Date") != null)
                                    rmaData.Date = noc.Attribute("Date").Value;
                                if (noc.Attribute("Details") != null)
                                    rmaData.Details = noc.Attribute("Details").Value;
                                if (noc.Attribute("AgainstTransId") != null)
                                    rmaData.AgainstTransId = Convert.ToInt64(noc.Attribute("AgainstTransId").Value);
                                if (noc.Attribute("AvailableQty") != null)
                                    rmaData.ValidAvailableQty = Convert.ToDecimal(noc.Attribute("AvailableQty").Value);


                                // GetRMAQty gets the same IsUnique, Qty and Product for every
                                // child, so each entry of a row receives the same PreviousQty.
                                rmaData.PreviousQty = GetRMAQty(data.IsUnique, data.Qty, data.Product);

                                data.RMADataSource.Add(rmaData);
                                if (noc.Attribute("PRate") != null)
                                    data.PRate = Convert.ToDecimal(noc.Attribute("PRate").Value);
                                if (noc.Attribute("RatioWithVAT") != null)
                                    data.RatioWithVAT = Convert.ToDecimal(noc.Attribute("RatioWithVAT").Value);
                                if (noc.Attribute("RatioWithoutVAT") != null)
                                    data.RatioWithoutVAT = Convert.ToDecimal(noc.Attribute("RatioWithoutVAT").Value);
                                if (noc.Attribute("SalesRate") != null)
                                    data.SalesRate = Convert.ToDecimal(noc.Attribute("SalesRate").Value);
                                if (noc.Attribute("ExpiryDate") != null)
                                    data.ExpiryDate = Convert.ToDateTime(noc.Attribute("ExpiryDate").Value);
                                if (noc.Attribute("CurrencyId") != null)
                                    data.CurrencyId = Convert.ToInt64(noc.Attribute("CurrencyId").Value);
                                if (noc.Attribute("ExchangeRate") != null)
                                    data.ExchangeRate = Convert.ToDecimal(noc.Attribute("ExchangeRate").Value);

                                if (item.Attribute("RackId") != null)
                                    data.Rack = lh.GetCommonMstDataByGivenList(item.Attribute("RackId").Value, RacksLIst);
                                if (item.Attribute("StyleNo") != null)
                                    data.StyleNo = item.Attribute("StyleNo").Value;
                            }
                        }
                        // assign from body
                        if (item.Attribute("RackId") != null)
                            data.Rack = lh.GetCommonMstDataByGivenList(item.Attribute("RackId").Value, RacksLIst);
                        if (item.Attribute("StyleNo") != null)
                            data.StyleNo = item.Attribute("StyleNo").Value;
                        if (item.Attribute("UPLUG") != null)
                            data.UPLUG = Convert.ToInt32(item.Attribute("UPLUG").Value);

                        // With barcode entries, the row's available quantity is the sum of the
                        // entries' values. For example, three entries of 1 give 3. Without entries
                        // it falls back to AvailableQty divided by CF, so 36 with CF 12 gives 3;
                        // when CF is not positive it is left unchanged.
                        if (data.RMADataSource != null && data.RMADataSource.Count > 0)
                        {
                            data.ValidAvailableQty = data.RMADataSource.Sum(x => x.ValidAvailableQty);
                        }
                        else
                        {
                            if (item.Attribute("AvailableQty") != null)
                            {
                                if (data.CF > 0)
                                    data.ValidAvailableQty = Convert.ToDecimal(item.Attribute("AvailableQty").Value) / data.CF;
                            }
                        }
                    }
                    else
                    {
                        // Without RMA, availability is AvailableQty converted by CF, using the
                        // same rule and the same CF guard as above.
                        if (item.Attribute("AvailableQty") != null)
                        {
                            if (data.CF > 0)
                                data.ValidAvailableQty = Convert.ToDecimal(item.Attribute("AvailableQty").Value) / data.CF;
                        }
                    }
                    #endregion RMA

                    #region RMA
                    // Second RMA pass, only for row-wise barcode options. It re-reads CostCentreId
                    // when present and replaces the entries from the first pass with new ones.
                    // Each new entry's available quantity is fetched from the database per barcode
                    // instead of read from the XML.
                    if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode))
                    {
                        if (item.Attribute("CostCentreId") != null)
                            data.IsUnique = Convert.ToInt32(item.Attribute("CostCentreId").Value);
                        if (item.HasElements)
                        {
                            // Clearing first keeps the first pass's entries from being duplicated
                            // when the list is rebuilt from the same child elements.
                            data.RMADataSource.Clear();
                            foreach (XElement noc in item.Elements())
                            {
                                RMAData rmaData = new RMAData();
                                rmaData.SerialNo = noc.Attribute("Barcode").Value;
                                rmaData.ValidAvailableQty = GetBarcodeAvlQty(data, rmaData.SerialNo);

                                rmaData.PreviousQty = GetRMAQty(data.IsUnique, data.Qty, data.Product);
                                data.RMADataSource.Add(rmaData);
                            }
                            // The barcodes are joined in list order with ", " between them and no
                            // trailing separator. For example, entries A1, A2 and A3 give "A1, A2,
                            // A3", and a single entry gives just its barcode.
                            int i = 0;
                            data.LineInfo = string.Empty;
                            foreach (RMAData rmaitem in data.RMADataSource)
                            {
                                i++;
                                if (i < data.RMADataSource.Count)
                                {
                                    data.LineInfo = data.LineInfo + rmaitem.SerialNo + ", ";
                                }
                                else
                                {
                                    data.LineInfo = data.LineInfo + rmaitem.SerialNo;
                                }
                            }
                        }
                    }
                    #endregion RMA
                    // The return balance is the product's stock for the header's branch, location
                    // and storage bin plus this row's Qty. For example, a stock of 8 and Qty 2
                    // give 10. The header's location and bin are used here, not the row's own.
                    data.ReturnBalance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product) + data.Qty;
                    _bodyDataSource.Add(data);
                }
            }
            // Runs once after all product rows are added, so the grid always ends with the row
            // this call adds, including when no ProductsData element was found.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Asks the database, through the UspGetProductBalance procedure under the StockReports
        /// transaction type, for the balance of one barcode. The query is keyed by the header's
        /// storage bin and the row's product, so both must be set before the call. An empty result
        /// or text that decimal.TryParse rejects under the current culture yields 0. Otherwise the
        /// parsed value is returned.
        /// </summary>
        private decimal GetBarcodeAvlQty(PurchaseVouchersBodyData data, string barcodeStr)
        {
            decimal _value=new decimal();
            XElement xEle = new XElement("BarcodeData", new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("ProductId", data.Product.Id), new XAttribute("Barcode", barcodeStr));

            string result = new DataConnHelper().GetResultFromDataBase(SPName.UspGetProductBalance.ToString(), xEle, TransType.StockReports.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                if (decimal.TryParse(result, out _value))
                {
                    return _value;
                }
                return 0;
            }
            return _value;
        }
        #endregion BodyFillingValuesForPR
    }
}
