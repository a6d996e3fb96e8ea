/*
 * Turns saved purchase lines held as XML back into grid rows. Each "ProductsData" child of the
 * products element becomes one ProductionFENTAZAPurchaseBodyData, filled from master data looked
 * up through lh and _mph, with quantities, rates, discounts, tax rates, bins and optional RMA
 * serial rows, and then added to _bodyDataSource. BodyFillingValues and BodyFillingValuesForMR
 * share the same flow: clear the collection or drop its last row, add the rebuilt rows, then call
 * AddNewRowToTheDataGridWithHeaderMstValues. The MR variant puts the quantity into AcceptedQty and
 * reads a stock balance for the header bin. BodyFillingMarginDetailsValues sets rates and margin
 * on rows that are already loaded, matched by RNo, so it only has an effect after one of the fill
 * methods has run.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ProductionFENTAZAPurchaseViewModel
    {
        /// <summary>
        /// Rebuilds the body rows from productsXEle. acceptedRejectedXele may be null or empty and
        /// then adds nothing. pendingType is stored on every rebuilt row as its integer value.
        /// Missing required attributes (ProductId, BinId, RNo, LocationId, ContraAccountId, UnitId,
        /// DueDate, CF, MRP, Rate, DiscRate, Disc, AddlDiscRate, AddlDisc, ExecutiveId, LineInfo)
        /// make the .Value access throw a NullReferenceException.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, PendingType pendingType)
        {
            // With clearingRequired false, the existing rows stay and only the last one is
            // removed, so the new rows go before the row that
            // AddNewRowToTheDataGridWithHeaderMstValues appends at the end. If the collection is
            // empty, RemoveAt(-1) throws ArgumentOutOfRangeException.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            // Only direct children are visited. Elements with any other name, such as margin
            // detail elements, are skipped here. Name.ToString() includes any XML namespace, so a
            // namespaced "ProductsData" element would not match.
            foreach (var productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    ProductionFENTAZAPurchaseBodyData bodyData = new ProductionFENTAZAPurchaseBodyData(this);

                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                    // BinId seeds both bins. They can be replaced later, in this order: by a
                    // matching accepted/rejected element, then by TransitBinId/StorageBinId, then
                    // by RejectedBinId/AcceptedBinId on the line. The last value present wins.
                    bodyData.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("BinId").Value);
                    bodyData.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("BinId").Value);
                    bodyData.RNo = Convert.ToInt32(productsDataXEle.Attribute("RNo").Value);
                    bodyData.Location = lh.GetCommonMstData(productsDataXEle.Attribute("LocationId").Value);
                    // TransferedLocation starts from the same LocationId and is only replaced by a
                    // TransferedLocationId attribute further down. The header fallback below
                    // applies to Location alone.
                    bodyData.TransferedLocation = lh.GetCommonMstData(productsDataXEle.Attribute("LocationId").Value);
                    // An Id of 0 counts as no location, so the header's location is used for the
                    // row.
                    if (bodyData.Location.Id == 0)
                    {
                        bodyData.Location = _headerData.Location;
                    }
                    // The attribute record is looked up by the resolved product's Id, so this
                    // relies on Product having been set on the line above.
                    ItemAttributesData ItemAttributesData = _mph.GetMstAttributesDataByGivenId(bodyData.Product.Id);
                    bodyData.ProCategory = ItemAttributesData.Category;
                    if (productsDataXEle.Attribute("Narration3") != null)
                        bodyData.ConsignmentNo = productsDataXEle.Attribute("Narration3").Value;
                    if (productsDataXEle.Attribute("Narration2") != null)
                        bodyData.PartNo2 = productsDataXEle.Attribute("Narration2").Value;

                    // These optional attributes fill Brand and Size through
                    // GetMasterDataFromDataBaseUsingMstId, while Category, SizeSet and Color go
                    // through GetCommonMstData. RouteId feeds both SizeSet here and Reason further
                    // down.
                    if (productsDataXEle.Attribute("AreaId") != null)
                        bodyData.Brand = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("AreaId").Value);
                    if (productsDataXEle.Attribute("BeatId") != null)
                        bodyData.Category = lh.GetCommonMstData(productsDataXEle.Attribute("BeatId").Value);
                    if (productsDataXEle.Attribute("RouteId") != null)
                        bodyData.SizeSet = lh.GetCommonMstData(productsDataXEle.Attribute("RouteId").Value);
                    if (productsDataXEle.Attribute("ColorId") != null)
                        bodyData.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                    if (productsDataXEle.Attribute("SizeId") != null)
                        bodyData.Size = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("SizeId").Value);

                    // The contra account is first resolved by Id and then checked against
                    // ContraAccountList. If the result has Id 0, the header's contra account is
                    // fetched again by its Id, a few lines below.
                    CommonMstData TempContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                    bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(TempContraAccount, ContraAccountList);

                    // With RMA enabled, ProfitCentreId and CostCentreId become required integers
                    // for ManualBarcode and IsUnique. A missing attribute throws, and a
                    // non-numeric one throws FormatException.
                    if (LoginUserOptions.EnableRMA)
                    {
                        bodyData.ManualBarcode = Convert.ToInt32(productsDataXEle.Attribute("ProfitCentreId").Value);
                        bodyData.IsUnique = Convert.ToInt32(productsDataXEle.Attribute("CostCentreId").Value);
                    }
                    if (productsDataXEle.Attribute("RouteId") != null)
                    {
                        bodyData.Reason = lh.GetCommonMstData(productsDataXEle.Attribute("RouteId").Value);
                    }
                    if (bodyData.ContraAccount.Id == 0)
                    {
                        bodyData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
                    }
                    bodyData.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                    bodyData.PendingTypeId = Convert.ToInt32(pendingType);
                    // Convert.ToDateTime parses with the current culture. The same value is
                    // assigned again after the discount fields.
                    bodyData.DueDate = Convert.ToDateTime(productsDataXEle.Attribute("DueDate").Value);
                    // Accepted and rejected rows are matched to this line by RNo. If several
                    // elements match, the last one's quantities and bins remain. Line-level
                    // AcceptedQty, RejectedQty, AcceptedBinId and RejectedBinId attributes further
                    // down overwrite these values.
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        // Every child's RNo is parsed for every product line, so a child of
                        // acceptedRejectedXele without RNo throws even when it belongs to another
                        // line.
                        var matchedRows = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(bodyData.RNo)).ToList();

                        foreach (var ele in matchedRows)
                        {
                            bodyData.AcceptedQty = Convert.ToDecimal(ele.Attribute("AcceptedQty").Value);
                            bodyData.RejectedQty = Convert.ToDecimal(ele.Attribute("RejectedQty").Value);
                            bodyData.StorageBin = lh.GetCommonMstData(ele.Attribute("AcceptedBinId").Value);
                            bodyData.TransitBin = lh.GetCommonMstData(ele.Attribute("RejectedBinId").Value);
                        }
                    }
                    if (productsDataXEle.Attribute("PendingVNo") != null)
                    {
                        bodyData.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
                    }
                    if (productsDataXEle.Attribute("PendingVNoDate") != null)
                    {
                        // The date is kept twice: parsed into PendingVDate and as the raw
                        // attribute text in PendingDate.
                        bodyData.PendingVDate = Convert.ToDateTime(productsDataXEle.Attribute("PendingVNoDate").Value);
                        bodyData.PendingDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                    }
                    if (productsDataXEle.Attribute("RefBillNo") != null)
                    {
                        bodyData.PendingRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                    }
                    if (productsDataXEle.Attribute("RefBillDate") != null)
                    {
                        bodyData.PendingRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                    }
                    // CF is required and is used as the divisor for the pending quantities.
                    // Example: PendingQty 24 with CF 12 gives 2. A CF of 0 throws
                    // DivideByZeroException when either pending attribute is present.
                    bodyData.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                    if (productsDataXEle.Attribute("PendingQty") != null)
                    {
                        bodyData.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value) / bodyData.CF;
                    }
                    if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                    {
                        bodyData.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value) / bodyData.CF;
                    }
                    // The same pending Id fills both PendingId and AgainstRNo, parsed as a 64-bit
                    // integer.
                    if (productsDataXEle.Attribute("PendingId") != null)
                    {
                        bodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                        bodyData.AgainstRNo = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                    }
                    // A positive pending balance replaces the stored quantities: Qty takes the
                    // balance and QtyInBase the balance times CF. Example: PendingBalanceQty 60
                    // with CF 6 gives Qty 10 and QtyInBase 60. With a balance of 0 or less, or no
                    // balance attribute, Qty and QtyInBase come from the stored line.
                    if (bodyData.PendingBalanceQty > decimal.Zero)
                    {
                        bodyData.Qty = bodyData.PendingBalanceQty;
                        bodyData.QtyInBase = bodyData.PendingBalanceQty * bodyData.CF;
                    }
                    else
                    {
                        bodyData.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                        bodyData.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                    }

                    // The free-goods unit, CF and quantity are optional and are copied as stored.
                    // They play no part in Gross.
                    if (productsDataXEle.Attribute("FreeUnitId") != null)
                    {
                        bodyData.FreeUnit = lh.GetCommonMstData(productsDataXEle.Attribute("FreeUnitId").Value);
                    }
                    if (productsDataXEle.Attribute("FreeCF") != null)
                    {
                        bodyData.FreeCF = Convert.ToDecimal(productsDataXEle.Attribute("FreeCF").Value);
                    }
                    if (productsDataXEle.Attribute("FreeQty") != null)
                    {
                        bodyData.FreeQty = Convert.ToDecimal(productsDataXEle.Attribute("FreeQty").Value);
                    }
                    bodyData.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                    bodyData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                    // Gross is recomputed from the Qty chosen above rather than read from the XML.
                    // Example: Qty 10 and Rate 5.5 give Gross 55. With ExchangeRate 2, GrossInCC
                    // is 110.
                    bodyData.Gross = bodyData.Qty * bodyData.Rate;
                    bodyData.GrossInCC = bodyData.Gross * _headerData.ExchangeRate;
                    // The discount amounts are taken as stored, not recomputed from the rates.
                    // Only Disc is converted with the header exchange rate; AddlDisc is not.
                    bodyData.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                    bodyData.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                    bodyData.AddlDiscRate = Convert.ToDecimal(productsDataXEle.Attribute("AddlDiscRate").Value);
                    bodyData.AddlDisc = Convert.ToDecimal(productsDataXEle.Attribute("AddlDisc").Value);
                    bodyData.DiscInCC = bodyData.Disc * _headerData.ExchangeRate;
                    bodyData.DueDate = Convert.ToDateTime(productsDataXEle.Attribute("DueDate").Value);
                    // Only tax rates are read from the XML. The VAT and Net amounts converted
                    // below are whatever the row holds at that point, because this method assigns
                    // neither of them directly.
                    if (productsDataXEle.Attribute("BEDRate") != null)
                    {
                        bodyData.BEDRate = Convert.ToDecimal(productsDataXEle.Attribute("BEDRate").Value);
                    }
                    if (productsDataXEle.Attribute("BED") != null)
                    {
                    }
                    if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                    {
                        bodyData.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
                    }
                    if (productsDataXEle.Attribute("EdCessRate") != null)
                    {
                        bodyData.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                    }
                    if (productsDataXEle.Attribute("SHEdCessRate") != null)
                    {
                        bodyData.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value);
                    }
                    if (productsDataXEle.Attribute("VATRate") != null)
                    {
                        bodyData.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                    }
                    bodyData.VATInCC = bodyData.VAT * _headerData.ExchangeRate;
                    if (productsDataXEle.Attribute("CSTRate") != null)
                    {
                        bodyData.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value);
                    }
                    bodyData.NetInCC = bodyData.Net * _headerData.ExchangeRate;
                    // ExecutiveId is required. An executive with Id 0 is replaced by the header's
                    // executive, in the same way as location and contra account.
                    bodyData.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                    if (bodyData.Executive.Id == 0)
                    {
                        bodyData.Executive = _headerData.Executive;
                    }
                    bodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                    if (productsDataXEle.Attribute("Narration1") != null)
                        bodyData.Narration1 = productsDataXEle.Attribute("Narration1").Value;
                    // These later bin and location attributes take precedence over the BinId and
                    // LocationId seeds and over the accepted/rejected element values.
                    // AcceptedBinId and RejectedBinId are checked last, so they win over
                    // StorageBinId and TransitBinId.
                    if (productsDataXEle.Attribute("TransitBinId") != null)
                    {
                        bodyData.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("TransitBinId").Value);
                    }
                    if (productsDataXEle.Attribute("StorageBinId") != null)
                    {
                        bodyData.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("StorageBinId").Value);
                    }
                    if (productsDataXEle.Attribute("TransferedLocationId") != null)
                    {
                        bodyData.TransferedLocation = lh.GetCommonMstData(productsDataXEle.Attribute("TransferedLocationId").Value);
                    }
                    if (productsDataXEle.Attribute("AcceptedBinId") != null)
                    {
                        bodyData.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("AcceptedBinId").Value);
                    }
                    if (productsDataXEle.Attribute("RejectedBinId") != null)
                    {
                        bodyData.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("RejectedBinId").Value);
                    }
                    // Quantities on the line itself replace any taken from acceptedRejectedXele.
                    if (productsDataXEle.Attribute("AcceptedQty") != null)
                    {
                        bodyData.AcceptedQty = Convert.ToDecimal(productsDataXEle.Attribute("AcceptedQty").Value);
                    }
                    if (productsDataXEle.Attribute("RejectedQty") != null)
                    {
                        bodyData.RejectedQty = Convert.ToDecimal(productsDataXEle.Attribute("RejectedQty").Value);
                    }
                    // With RMA enabled, every child element of the product line is read as one
                    // serial record, whatever its name. Each one must carry a Barcode attribute.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (productsDataXEle.HasElements)
                        {
                            foreach (var ele in productsDataXEle.Elements())
                            {
                                RMAData rmaData = new RMAData();
                                rmaData.SerialNo = ele.Attribute("Barcode").Value;
                                if (ele.Attribute("VoucherNo") != null) rmaData.VoucherNo = ele.Attribute("VoucherNo").Value;
                                if (ele.Attribute("Date") != null) rmaData.Date = ele.Attribute("Date").Value;
                                if (ele.Attribute("Details") != null) rmaData.Details = ele.Attribute("Details").Value;
                                if (ele.Attribute("AgainstTransId") != null) rmaData.AgainstTransId = Convert.ToInt64(ele.Attribute("AgainstTransId").Value);
                                bodyData.RMADataSource.Add(rmaData);
                                // These rate attributes are set on the row, not on the serial
                                // record. When several children carry them, the last child's value
                                // remains.
                                if (ele.Attribute("PRate") != null)
                                {
                                    bodyData.PRate = Convert.ToDecimal(ele.Attribute("PRate").Value);
                                }
                                if (ele.Attribute("SalesRate") != null)
                                {
                                    bodyData.SalesRate = Convert.ToDecimal(ele.Attribute("SalesRate").Value);
                                }
                                if (ele.Attribute("RatioWithVAT") != null)
                                {
                                    bodyData.RatioWithVAT = Convert.ToDecimal(ele.Attribute("RatioWithVAT").Value);
                                }
                                if (ele.Attribute("RatioWithoutVAT") != null)
                                {
                                    bodyData.RatioWithoutVAT = Convert.ToDecimal(ele.Attribute("RatioWithoutVAT").Value);
                                }
                            }
                        }
                    }
                    // The row is added only after all its fields are set, so rows appear in the
                    // same order as the XML elements.
                    _bodyDataSource.Add(bodyData);
                }
            }

            // Runs once after the loop, also when no ProductsData element was found.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// The same rebuild as BodyFillingValues for the MR flow, with these differences: ColorId
        /// and SizeId are required, and Size is resolved with GetCommonMstData. Stock balance is
        /// read for the header bins. The quantity goes to AcceptedQty instead of Qty and QtyInBase.
        /// PendingId is not copied to AgainstRNo. RMA children must carry SerialNo instead of
        /// Barcode. Narration, free-goods, additional discount and BED fields are not read.
        /// </summary>
        public void BodyFillingValuesForMR(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, PendingType pendingType)
        {
            // As in BodyFillingValues, a false flag removes the last row and throws on an empty
            // collection.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (var productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    ProductionFENTAZAPurchaseBodyData bodyData = new ProductionFENTAZAPurchaseBodyData(this);

                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                    bodyData.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("BinId").Value);
                    bodyData.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("BinId").Value);
                    bodyData.RNo = Convert.ToInt32(productsDataXEle.Attribute("RNo").Value);
                    bodyData.Location = lh.GetCommonMstData(productsDataXEle.Attribute("LocationId").Value);
                    bodyData.TransferedLocation = lh.GetCommonMstData(productsDataXEle.Attribute("LocationId").Value);
                    if (bodyData.Location.Id == 0)
                    {
                        bodyData.Location = _headerData.Location;
                    }
                    ItemAttributesData ItemAttributesData = _mph.GetMstAttributesDataByGivenId(bodyData.Product.Id);
                    bodyData.ProCategory = ItemAttributesData.Category;

                    // Unlike the other variant, ColorId and SizeId are read without a null check,
                    // so a line without them throws.
                    bodyData.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                    bodyData.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);
                    CommonMstData TempContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                    bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(TempContraAccount, ContraAccountList);

                    if (productsDataXEle.Attribute("RouteId") != null)
                    {
                        bodyData.Reason = lh.GetCommonMstData(productsDataXEle.Attribute("RouteId").Value);
                    }
                    if (bodyData.ContraAccount.Id == 0)
                    {
                        bodyData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
                    }
                    bodyData.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                    bodyData.PendingTypeId = Convert.ToInt32(pendingType);
                    bodyData.DueDate = Convert.ToDateTime(productsDataXEle.Attribute("DueDate").Value);
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        var matchedRows = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(bodyData.RNo)).ToList();

                        foreach (var ele in matchedRows)
                        {
                            bodyData.AcceptedQty = Convert.ToDecimal(ele.Attribute("AcceptedQty").Value);
                            bodyData.RejectedQty = Convert.ToDecimal(ele.Attribute("RejectedQty").Value);
                            bodyData.StorageBin = lh.GetCommonMstData(ele.Attribute("AcceptedBinId").Value);
                            bodyData.TransitBin = lh.GetCommonMstData(ele.Attribute("RejectedBinId").Value);
                        }
                    }
                    // The balance is read for the header's storage bin first. If the header also
                    // has an accepted bin with a positive Id, that bin's balance replaces it. Both
                    // calls need the header's Branch and Location to be set.
                    if (_headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
                    {
                        bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);
                    }
                    if (_headerData.AcceptedBin != null && _headerData.AcceptedBin.Id > 0)
                    {
                        bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.AcceptedBin.Id, bodyData.Product);
                    }
                    if (productsDataXEle.Attribute("PendingVNo") != null)
                    {
                        bodyData.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
                    }
                    if (productsDataXEle.Attribute("PendingVNoDate") != null)
                    {
                        bodyData.PendingVDate = Convert.ToDateTime(productsDataXEle.Attribute("PendingVNoDate").Value);
                        bodyData.PendingDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                    }

                    if (productsDataXEle.Attribute("RefBillNo") != null)
                    {
                        bodyData.PendingRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                    }
                    if (productsDataXEle.Attribute("RefBillDate") != null)
                    {
                        bodyData.PendingRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                    }
                    // CF divides the pending quantities as in BodyFillingValues, so a CF of 0
                    // throws DivideByZeroException when either pending attribute is present.
                    bodyData.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                    if (productsDataXEle.Attribute("PendingQty") != null)
                    {
                        bodyData.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value) / bodyData.CF;
                    }
                    if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                    {
                        bodyData.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value) / bodyData.CF;
                    }
                    if (productsDataXEle.Attribute("PendingId") != null)
                    {
                        bodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                    }
                    // A positive pending balance, already divided by CF, becomes AcceptedQty;
                    // otherwise AcceptedQty comes from the stored Qty. Example: PendingBalanceQty
                    // 60 with CF 6 gives AcceptedQty 10. This replaces any AcceptedQty taken from
                    // acceptedRejectedXele above; only a line-level AcceptedQty attribute further
                    // down overrides it again.
                    if (bodyData.PendingBalanceQty > decimal.Zero)
                    {
                        bodyData.AcceptedQty = bodyData.PendingBalanceQty;
                    }
                    else
                    {
                        bodyData.AcceptedQty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                    }
                    bodyData.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                    bodyData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                    bodyData.Gross = bodyData.Qty * bodyData.Rate;
                    bodyData.GrossInCC = bodyData.Gross * _headerData.ExchangeRate;
                    // The discount amount is taken as stored and converted with the header
                    // exchange rate. No additional discount is read in this variant.
                    bodyData.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                    bodyData.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                    bodyData.DiscInCC = bodyData.Disc * _headerData.ExchangeRate;
                    bodyData.DueDate = Convert.ToDateTime(productsDataXEle.Attribute("DueDate").Value);
                    if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                    {
                        bodyData.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
                    }
                    if (productsDataXEle.Attribute("EdCessRate") != null)
                    {
                        bodyData.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                    }
                    if (productsDataXEle.Attribute("SHEdCessRate") != null)
                    {
                        bodyData.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value);
                    }
                    if (productsDataXEle.Attribute("VATRate") != null)
                    {
                        bodyData.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                    }
                    bodyData.VATInCC = bodyData.VAT * _headerData.ExchangeRate;
                    if (productsDataXEle.Attribute("CSTRate") != null)
                    {
                        bodyData.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value);
                    }
                    bodyData.NetInCC = bodyData.Net * _headerData.ExchangeRate;
                    // ExecutiveId is required, and an executive with Id 0 falls back to the
                    // header's executive.
                    bodyData.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                    if (bodyData.Executive.Id == 0)
                    {
                        bodyData.Executive = _headerData.Executive;
                    }
                    bodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                    // The same precedence as in BodyFillingValues: these attributes override the
                    // BinId seeds and the accepted/rejected element values, and
                    // AcceptedBinId/RejectedBinId are applied last.
                    if (productsDataXEle.Attribute("TransitBinId") != null)
                    {
                        bodyData.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("TransitBinId").Value);
                    }
                    if (productsDataXEle.Attribute("StorageBinId") != null)
                    {
                        bodyData.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("StorageBinId").Value);
                    }
                    if (productsDataXEle.Attribute("TransferedLocationId") != null)
                    {
                        bodyData.TransferedLocation = lh.GetCommonMstData(productsDataXEle.Attribute("TransferedLocationId").Value);
                    }
                    if (productsDataXEle.Attribute("AcceptedBinId") != null)
                    {
                        bodyData.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("AcceptedBinId").Value);
                    }
                    if (productsDataXEle.Attribute("RejectedBinId") != null)
                    {
                        bodyData.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("RejectedBinId").Value);
                    }
                    if (productsDataXEle.Attribute("AcceptedQty") != null)
                    {
                        bodyData.AcceptedQty = Convert.ToDecimal(productsDataXEle.Attribute("AcceptedQty").Value);
                    }
                    if (productsDataXEle.Attribute("RejectedQty") != null)
                    {
                        bodyData.RejectedQty = Convert.ToDecimal(productsDataXEle.Attribute("RejectedQty").Value);
                    }
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (productsDataXEle.HasElements)
                        {
                            // Each child element becomes one RMA serial record and must have a
                            // SerialNo attribute. No rates are copied from the children in this
                            // variant.
                            foreach (var ele in productsDataXEle.Elements())
                            {
                                RMAData rmaData = new RMAData();
                                rmaData.SerialNo = ele.Attribute("SerialNo").Value;
                                if (ele.Attribute("VoucherNo") != null) rmaData.VoucherNo = ele.Attribute("VoucherNo").Value;
                                if (ele.Attribute("Date") != null) rmaData.Date = ele.Attribute("Date").Value;
                                if (ele.Attribute("Details") != null) rmaData.Details = ele.Attribute("Details").Value;
                                if (ele.Attribute("AgainstTransId") != null) rmaData.AgainstTransId = Convert.ToInt64(ele.Attribute("AgainstTransId").Value);
                                bodyData.RMADataSource.Add(rmaData);
                            }
                        }
                    }
                    _bodyDataSource.Add(bodyData);
                }
            }

            // Appends the trailing row once after all lines are added, as BodyFillingValues does.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Sets PRate, ProfitPerc and SalesRate on rows that are already loaded, using
        /// "ProductMarginDetailsData" children matched by RNo. Each value is optional and only set
        /// when its attribute is present. Elements whose RNo matches no row are ignored, and
        /// nothing happens while _bodyDataSource is empty.
        /// </summary>
        private void BodyFillingMarginDetailsValues(XElement productsXEle)
        {
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductMarginDetailsData")
                {
                    if (_bodyDataSource.Count > 0)
                    {
                        // Each matching element needs an RNo attribute. It is parsed again for
                        // every row compared. When several rows share the RNo, only the first one
                        // in collection order is updated.
                        var TempLedgers = _bodyDataSource.Where(x => x.RNo.Equals(Convert.ToInt32(productsDataXEle.Attribute("RNo").Value))).ToList();
                        if (TempLedgers.Count > 0)
                        {
                            if (productsDataXEle.Attribute("Rate") != null)
                                TempLedgers[0].PRate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                            if (productsDataXEle.Attribute("Margin") != null)
                                TempLedgers[0].ProfitPerc = Convert.ToDecimal(productsDataXEle.Attribute("Margin").Value);
                            if (productsDataXEle.Attribute("SalesRate") != null)
                                TempLedgers[0].SalesRate = Convert.ToDecimal(productsDataXEle.Attribute("SalesRate").Value);
                        }
                    }
                }
            }
        }
    }
}
