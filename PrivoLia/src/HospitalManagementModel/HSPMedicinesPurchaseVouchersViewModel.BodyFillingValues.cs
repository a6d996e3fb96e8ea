/*
 * Rebuilds the purchase-voucher grid rows from saved XML, one row for each "ProductsData" child of
 * the products element. Each row takes its values from the element's attributes, from the
 * master-data lookups on `lh` and `_mph`, from this view model's lookup lists and, where a value
 * is missing, from `_headerData`. Quantities and rates are turned into conversion values with the
 * row's CF, and amounts into currency-converted values with the header exchange rate. A separate
 * accepted/rejected element can overwrite quantities and bins for rows with matching RNo. After
 * all rows are appended, one call at the end finishes the grid using the header's master values.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using Newtonsoft.Json;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, PendingType pendingType)
        {
            // With clearingRequired false, the last existing row is removed and the others are
            // kept, so the rows read here are appended after them. The collection must then hold
            // at least one row, because `RemoveAt(-1)` throws `ArgumentOutOfRangeException`.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (var p in productsXEle.Elements())
            {
                // Children with any other name are skipped for row building, but the `PreviousQty`
                // sums further down still scan every child.
                if (p.Name.ToString() == "ProductsData")
                {
                    MedicinesPurchaseVouchersBodyData _bodyData = new MedicinesPurchaseVouchersBodyData(this);
                    _bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(p.Attribute("ProductId").Value);
                    // If the row has no group type after its Product is set, one is built from the
                    // product's ParentId and group name. It is added to ProductGroupList only when
                    // no entry has that Id, so the list never gets two groups with the same Id.
                    if (_bodyData.ProductsGroupMstType == null)
                    {
                        MstType mstTypeData = new MstType();
                        mstTypeData.Id = _bodyData.Product.ParentId;
                        mstTypeData.Name = _bodyData.Product.Group.Name;
                        var existingGroups = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        if (existingGroups != null && existingGroups.Count == 0)
                        {
                            ProductGroupList.Add(mstTypeData);
                        }
                        _bodyData.ProductsGroupMstType = mstTypeData;
                    }
                    // Both bins start from BinId. Later steps may overwrite them, and the last one
                    // to run wins: first matching accepted/rejected entries, then
                    // TransitBinId/StorageBinId, then AcceptedBinId/RejectedBinId.
                    _bodyData.TransitBin = lh.GetCommonMstData(p.Attribute("BinId").Value);
                    _bodyData.StorageBin = lh.GetCommonMstData(p.Attribute("BinId").Value);
                    _bodyData.RNo = Convert.ToInt32(p.Attribute("RNo").Value);
                    _bodyData.TransferedLocation = lh.GetCommonMstData(p.Attribute("LocationId").Value);
                    _bodyData.Location = lh.GetCommonMstData(p.Attribute("LocationId").Value);
                    // A lookup result with Id 0 is treated as "no location", and the header
                    // location is used instead.
                    if (_bodyData.Location.Id == 0)
                    {
                        _bodyData.Location = _headerData.Location;
                    }
                    var prodData = _mph.GetMstAttributesDataByGivenId(_bodyData.Product.Id);
                    _bodyData.ProCategory = prodData.Category;
                    if (p.Attribute("Narration3") != null) _bodyData.ConsignmentNo = p.Attribute("Narration3").Value;
                    if (p.Attribute("Narration2") != null) _bodyData.PartNo2 = p.Attribute("Narration2").Value;
                    // AreaId, BeatId and RouteId are resolved against the Brand, Category and
                    // SubCategory lists. RouteId is read again further down for Reason through the
                    // general lookup.
                    if (p.Attribute("AreaId") != null) _bodyData.Brand = lh.GetCommonMstDataByGivenList(p.Attribute("AreaId").Value,BrandList);
                    if (p.Attribute("BeatId") != null) _bodyData.Category = lh.GetCommonMstDataByGivenList(p.Attribute("BeatId").Value, CategoryList);
                    if (p.Attribute("RouteId") != null) _bodyData.SubCategory = lh.GetCommonMstDataByGivenList(p.Attribute("RouteId").Value, SubCategoryList);
                    if (p.Attribute("ColorId") != null) _bodyData.Color = lh.GetCommonMstDataByGivenList(p.Attribute("ColorId").Value, ColorList);
                    if (p.Attribute("SizeId") != null) _bodyData.Size = lh.GetCommonMstDataByGivenList(p.Attribute("SizeId").Value, SizeList);

                    // The contra account is loaded by id and then checked against
                    // ContraAccountList. If the result has Id 0, the header's contra account is
                    // used further down.
                    var contraAccData = lh.GetMasterDataFromDataBaseUsingMstId(p.Attribute("ContraAccountId").Value);
                    _bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccData, ContraAccountList);

                    if (LoginUserOptions.EnableRMA)
                    {
                        // MarginRate is read here only without ratio-wise calculations and with
                        // neither garments nor footwear enabled. It is read again when the header
                        // has SMarkUp set, and both reads give the same value.
                        if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && !LoginUserOptions.EnableRatioWiseCalculations)
                        {
                            if (!LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                            {
                                if (p.Attribute("MarginRate") != null) _bodyData.MarginPercentage = Convert.ToDecimal(p.Attribute("MarginRate").Value);
                            }
                        }
                        else if (LoginUserOptions.EnableTransactionLevelProductAttributes)
                        {
                            if (p.Attribute("TypeId") != null) _bodyData.Type = lh.GetCommonMstData(p.Attribute("TypeId").Value);
                        }
                        if (p.Attribute("MarginRate") != null && _headerData.SMarkUp) _bodyData.MarginPercentage = Convert.ToDecimal(p.Attribute("MarginRate").Value);
                        if (p.Attribute("SDiscRate") != null) _bodyData.SaleDiscPercentage = Convert.ToDecimal(p.Attribute("SDiscRate").Value);
                        // Under RMA, the ProfitCentreId and CostCentreId attributes must exist. A
                        // missing one makes `.Value` throw `NullReferenceException`. IsUnique is
                        // passed on to GetRMAQty for each serial row below.
                        _bodyData.ManualBarcode = Convert.ToInt32(p.Attribute("ProfitCentreId").Value);
                        _bodyData.IsUnique = Convert.ToInt32(p.Attribute("CostCentreId").Value);
                        if (p.Attribute("RackId") != null) _bodyData.Rack = lh.GetCommonMstDataByGivenList(p.Attribute("RackId").Value, RacksLIst);

                        if (p.Attribute("StyleNo") != null) _bodyData.StyleNo = p.Attribute("StyleNo").Value;
                        if (p.Attribute("UPLUG") != null) _bodyData.UPLUG = Convert.ToInt32(p.Attribute("UPLUG").Value);
                    }
                   
                    if (p.Attribute("RouteId") != null)
                    {
                        _bodyData.Reason = lh.GetCommonMstData(p.Attribute("RouteId").Value);
                    }
                    if (_bodyData.ContraAccount.Id == 0)
                    {
                        _bodyData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
                    }
                    _bodyData.Unit = lh.GetCommonMstData(p.Attribute("UnitId").Value);
                    // The row records which pending type loaded it, as the enum's integer value.
                    _bodyData.PendingTypeId = Convert.ToInt32(pendingType);
                    _bodyData.DueDate = Convert.ToDateTime(p.Attribute("DueDate").Value);

                    // Every accepted/rejected entry whose RNo equals this row's RNo overwrites the
                    // quantities and bins. When several match, the last one in document order
                    // decides. Each entry must carry a parseable RNo.
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        var xels = from x in acceptedRejectedXele.Elements()
                                   where Convert.ToInt32(x.Attribute("RNo").Value).Equals(_bodyData.RNo)
                                   select x;

                        foreach (XElement p1 in xels)
                        {
                            _bodyData.AcceptedQty = Convert.ToDecimal(p1.Attribute("AcceptedQty").Value);
                            _bodyData.RejectedQty = Convert.ToDecimal(p1.Attribute("RejectedQty").Value);
                            _bodyData.StorageBin = lh.GetCommonMstData(p1.Attribute("AcceptedBinId").Value);
                            _bodyData.TransitBin = lh.GetCommonMstData(p1.Attribute("RejectedBinId").Value);
                        }
                    }
                    #region Pending Details
                    if (p.Attribute("PendingVNo") != null)
                    {
                        _bodyData.PendingVNo = p.Attribute("PendingVNo").Value;
                    }
                    if (p.Attribute("PendingVNoDate") != null)
                    {
                        _bodyData.PendingVDate = Convert.ToDateTime(p.Attribute("PendingVNoDate").Value);
                        _bodyData.PendingDate = p.Attribute("PendingVNoDate").Value;
                    }
                    if (p.Attribute("RefBillNo") != null)
                    {
                        _bodyData.PendingRefBillNo = p.Attribute("RefBillNo").Value;
                    }
                    if (p.Attribute("RefBillDate") != null)
                    {
                        _bodyData.PendingRefBillDate = p.Attribute("RefBillDate").Value;
                    }

                    // CF is required. The pending quantities are divided by it only when CF > 0.
                    // For example, PendingBalanceQty 24 with CF 12 gives 2. With CF 0 or below,
                    // these fields keep whatever value the new row already held.
                    _bodyData.CF = Convert.ToDecimal(p.Attribute("CF").Value);
                    if (p.Attribute("PendingQty") != null)
                    {
                        if (_bodyData.CF > 0)
                        {
                            _bodyData.PendingQty = Convert.ToDecimal(p.Attribute("PendingQty").Value) / _bodyData.CF;
                        }
                    }
                    if (p.Attribute("PendingBalanceQty") != null)
                    {
                        if (_bodyData.CF > 0)
                        {
                            _bodyData.PendingBalanceQty = Convert.ToDecimal(p.Attribute("PendingBalanceQty").Value) / _bodyData.CF;
                        }
                    }
                    if (p.Attribute("PendingId") != null)
                    {
                        // The same PendingId is stored both as the pending link and as AgainstRNo.
                        _bodyData.PendingId = Convert.ToInt64(p.Attribute("PendingId").Value);
                        _bodyData.AgainstRNo = Convert.ToInt64(p.Attribute("PendingId").Value);
                    }
                    if (p.Attribute("AddlDutyRate") != null)
                    {
                        // AddlDutyRate is loaded into PAVPQty, and CustomsDuty into NLC.
                        _bodyData.PAVPQty = Convert.ToDecimal(p.Attribute("AddlDutyRate").Value);
                    }
                    if (p.Attribute("CustomsDuty") != null)
                    {
                        _bodyData.NLC = Convert.ToDecimal(p.Attribute("CustomsDuty").Value);
                    }
                    #endregion

                    // The NLC is converted with the header exchange rate. For example, NLC 10 at
                    // rate 2 gives 20.
                    _bodyData.NLCInCC = _bodyData.NLC * _headerData.ExchangeRate;

                    // A positive pending balance replaces the saved quantity, and QtyInBase is set
                    // to that figure times CF rather than read from QtyInBase.
                    if (_bodyData.PendingBalanceQty > 0)
                    {
                        _bodyData.Qty = _bodyData.PendingBalanceQty;
                        _bodyData.QtyInBase = _bodyData.PendingBalanceQty * _bodyData.CF;
                    }
                    else
                    {
                        _bodyData.Qty = Convert.ToDecimal(p.Attribute("Qty").Value);
                        _bodyData.QtyInBase = Convert.ToDecimal(p.Attribute("QtyInBase").Value);
                    }

                    // This division has no CF > 0 guard, so a CF of zero here makes the decimal
                    // division throw `DivideByZeroException`. For example, Qty 24 with CF 12 gives
                    // ConversionQty 2.
                    _bodyData.ConversionQty = _bodyData.Qty / _bodyData.CF;

                    // PendingRaisedQty takes Qty after the pending-balance replacement above, not
                    // the raw Qty attribute.
                    _bodyData.PendingRaisedQty = _bodyData.Qty;
                    if (p.Attribute("FreeUnitId") != null)
                    {
                        _bodyData.FreeUnit = lh.GetCommonMstData(p.Attribute("FreeUnitId").Value);
                    }
                    if (p.Attribute("FreeQty") != null)
                    {
                        _bodyData.FreeQty = Convert.ToDecimal(p.Attribute("FreeQty").Value);
                    }
                    // FreeCF is not assigned in this method, so the division uses whatever the row
                    // object holds at this point.
                    _bodyData.ConversionFreeQty = _bodyData.FreeQty / _bodyData.FreeCF;
                    // PreviousQty totals Qty plus FreeQty over every child with the same
                    // ProductId, ColorId and SizeId, this row included. For example, two matching
                    // rows with Qty 5 and 3, one of them with FreeQty 1, give 9. A child without a
                    // FreeQty attribute still counts in the Qty sum.
                    _bodyData.PreviousQty = (from x in productsXEle.Elements()
                                             where (x.Attribute("ProductId") != null && x.Attribute("ColorId") != null && x.Attribute("SizeId") != null && x.Attribute("Qty") != null &&
                                          x.Attribute("ProductId").Value.Equals(_bodyData.Product.Id.ToString()) &&
                                          x.Attribute("ColorId").Value.Equals(_bodyData.Color.Id.ToString()) &&
                                          x.Attribute("SizeId").Value.Equals(_bodyData.Size.Id.ToString()))
                                             select x).Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value))
                                           + (from x in productsXEle.Elements()
                                              where (x.Attribute("ProductId") != null && x.Attribute("ColorId") != null && x.Attribute("SizeId") != null && x.Attribute("FreeQty") != null &&
                                           x.Attribute("ProductId").Value.Equals(_bodyData.Product.Id.ToString()) &&
                                           x.Attribute("ColorId").Value.Equals(_bodyData.Color.Id.ToString()) &&
                                           x.Attribute("SizeId").Value.Equals(_bodyData.Size.Id.ToString()))
                                              select x).Sum(x => Convert.ToDecimal(x.Attribute("FreeQty").Value));

                    if (p.Attribute("ProjectId") != null)
                    {
                        _bodyData.IsFQ = Convert.ToInt32(p.Attribute("ProjectId").Value);
                    }
                    _bodyData.MRP = Convert.ToDecimal(p.Attribute("MRP").Value);
                    // Rates stored per unit are multiplied by CF. For example, Rate 50 with CF 12
                    // gives ConversionRate 600. ConversionPRate starts from Rate and is replaced
                    // if the first child carries PRate.
                    _bodyData.ConversionMRP = _bodyData.CF * _bodyData.MRP;
                    _bodyData.Rate = Convert.ToDecimal(p.Attribute("Rate").Value);
                    _bodyData.ConversionRate = _bodyData.CF * _bodyData.Rate;
                    _bodyData.ConversionPRate = _bodyData.CF * _bodyData.Rate;
                    // The shown rate is rounded to two places before formatting. For example,
                    // 12.346 becomes "12.35".
                    if (LoginUserOptions.ShowLastFivePurchaseRatesForProducts) _bodyData.LTIContent = Math.Round(_bodyData.Rate, 2).ToString();
                    // Only the first child element of the row is consulted for PRate, SalesRate,
                    // SchemeQty and SchemeDiscRate. Under RMA, the same children are also read as
                    // serial entries below.
                    if (p.Elements().ToList() != null && p.Elements().ToList().Count > 0 && p.Elements().ToList()[0].Attribute("PRate") != null)
                    {
                        _bodyData.PRate = Convert.ToDecimal(p.Elements().ToList()[0].Attribute("PRate").Value);
                        _bodyData.ConversionPRate = _bodyData.CF * _bodyData.PRate;
                    }
                    if (p.Elements().ToList() != null && p.Elements().ToList().Count > 0 && p.Elements().ToList()[0].Attribute("SalesRate") != null)
                    {
                        _bodyData.SalesRate = Convert.ToDecimal(p.Elements().ToList()[0].Attribute("SalesRate").Value);
                        _bodyData.ConversionSalesRate = _bodyData.CF * _bodyData.SalesRate;
                    }
                    if (p.Elements().ToList() != null && p.Elements().ToList().Count > 0 && p.Elements().ToList()[0].Attribute("SchemeQty") != null) _bodyData.SchemeQty = Convert.ToDecimal(p.Elements().ToList()[0].Attribute("SchemeQty").Value);
                    if (p.Elements().ToList() != null && p.Elements().ToList().Count > 0 && p.Elements().ToList()[0].Attribute("SchemeDiscRate") != null) _bodyData.SchemeDiscRate = Convert.ToDecimal(p.Elements().ToList()[0].Attribute("SchemeDiscRate").Value);

                    // Gross uses Qty after any pending-balance replacement. For example, Qty 2 at
                    // Rate 50 gives 100, and with exchange rate 1.5 GrossInCC is 150.
                    _bodyData.Gross = _bodyData.Qty * _bodyData.Rate;
                    _bodyData.GrossInCC = _bodyData.Gross * _headerData.ExchangeRate;
                    // DiscRate, Disc, AddlDiscRate and AddlDisc must be present. The stored
                    // discount amounts are taken as they are, not recomputed from the rates.
                    _bodyData.DiscRate = Convert.ToDecimal(p.Attribute("DiscRate").Value);
                    _bodyData.Disc = Convert.ToDecimal(p.Attribute("Disc").Value);
                    _bodyData.AddlDiscRate = Convert.ToDecimal(p.Attribute("AddlDiscRate").Value);
                    _bodyData.AddlDisc = Convert.ToDecimal(p.Attribute("AddlDisc").Value);

                    _bodyData.DiscInCC = _bodyData.Disc * _headerData.ExchangeRate;


                    _bodyData.DueDate = Convert.ToDateTime(p.Attribute("DueDate").Value);
                    if (p.Attribute("BEDRate") != null)
                    {
                        _bodyData.BEDRate = Convert.ToDecimal(p.Attribute("BEDRate").Value);
                    }
                    if (p.Attribute("ServiceTaxRate") != null)
                    {
                        _bodyData.STRate = Convert.ToDecimal(p.Attribute("ServiceTaxRate").Value);
                    }
                    if (p.Attribute("EdCessRate") != null)
                    {
                        // For CGST or SGST tax types, the EdCessRate attribute fills CessRate. For
                        // any other tax type, it fills EdCessRate.
                        if (_bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.CGST)) || _bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.SGST)))
                            _bodyData.CessRate = Convert.ToDecimal(p.Attribute("EdCessRate").Value);
                        else _bodyData.EdCessRate = Convert.ToDecimal(p.Attribute("EdCessRate").Value);
                    }
                    if (p.Attribute("SHEdCessRate") != null)
                    {
                        _bodyData.SHEdCessRate = Convert.ToDecimal(p.Attribute("SHEdCessRate").Value);
                    }
                    if (p.Attribute("VATRate") != null)
                    {
                        _bodyData.VATRate = Convert.ToDecimal(p.Attribute("VATRate").Value);
                    }
                    // VAT, and Net further down, are not assigned in this method. VATInCC and
                    // NetInCC use whatever those properties report once the rates above are set.
                    _bodyData.VATInCC = _bodyData.VAT * _headerData.ExchangeRate;
                    if (p.Attribute("CSTRate") != null)
                    {
                        _bodyData.CSTRate = Convert.ToDecimal(p.Attribute("CSTRate").Value);
                    }

                    _bodyData.NetInCC = _bodyData.Net * _headerData.ExchangeRate;
                    // An executive lookup with Id 0 falls back to the header executive, in the
                    // same way as location and contra account.
                    _bodyData.Executive = lh.GetCommonMstData(p.Attribute("ExecutiveId").Value);
                    if (_bodyData.Executive.Id == 0)
                    {
                        _bodyData.Executive = _headerData.Executive;
                    }
                    // LineInfo is required, and a missing attribute throws here.
                    _bodyData.LineInfo = p.Attribute("LineInfo").Value;

                    #region Optional Attributes
                    if (p.Attribute("Narration1") != null) _bodyData.Narration1 = p.Attribute("Narration1").Value;
                    // The bin and location attributes here overwrite the values set from BinId,
                    // LocationId and any accepted/rejected match. AcceptedBinId and RejectedBinId
                    // run last, so they take precedence.
                    if (p.Attribute("TransitBinId") != null)
                    {
                        _bodyData.TransitBin = lh.GetCommonMstData(p.Attribute("TransitBinId").Value);
                    }
                    if (p.Attribute("StorageBinId") != null)
                    {
                        _bodyData.StorageBin = lh.GetCommonMstData(p.Attribute("StorageBinId").Value);
                    }
                    if (p.Attribute("TransferedLocationId") != null)
                    {
                        _bodyData.TransferedLocation = lh.GetCommonMstData(p.Attribute("TransferedLocationId").Value);
                    }
                    if (p.Attribute("AcceptedBinId") != null)
                    {
                        _bodyData.StorageBin = lh.GetCommonMstData(p.Attribute("AcceptedBinId").Value);
                    }
                    if (p.Attribute("RejectedBinId") != null)
                    {
                        _bodyData.TransitBin = lh.GetCommonMstData(p.Attribute("RejectedBinId").Value);
                    }
                    // AcceptedQty and RejectedQty on the row itself override values copied from a
                    // matching accepted/rejected entry.
                    if (p.Attribute("AcceptedQty") != null)
                    {
                        _bodyData.AcceptedQty = Convert.ToDecimal(p.Attribute("AcceptedQty").Value);
                    }
                    if (p.Attribute("RejectedQty") != null)
                    {
                        _bodyData.RejectedQty = Convert.ToDecimal(p.Attribute("RejectedQty").Value);
                    }
                    if (p.Attribute("Date1") != null) _bodyData.ExpiryDate = Convert.ToDateTime(p.Attribute("Date1").Value);
                    if (p.Attribute("Narration4") != null) _bodyData.Narration4 = p.Attribute("Narration4").Value;
                    if (p.Attribute("Narration5") != null) _bodyData.Narration5 = p.Attribute("Narration5").Value;
                    #endregion

                    #region RMA Details
                    if (LoginUserOptions.EnableRMA)
                    {
                        // Each child element becomes one RMAData entry, and each must have a
                        // Barcode attribute. Every entry gets the same PreviousQty, computed from
                        // IsUnique, the row's Qty plus FreeQty, and the product.
                        if (p.HasElements)
                        {
                            foreach (XElement p1 in p.Elements())
                            {
                                RMAData dr = new RMAData();
                                dr.SerialNo = p1.Attribute("Barcode").Value;
                                if (p1.Attribute("VoucherNo") != null) dr.VoucherNo = p1.Attribute("VoucherNo").Value;
                                if (p1.Attribute("Date") != null) dr.Date = p1.Attribute("Date").Value;
                                if (p1.Attribute("Details") != null) dr.Details = p1.Attribute("Details").Value;
                                if (p1.Attribute("AgainstTransId") != null) dr.AgainstTransId = Convert.ToInt64(p1.Attribute("AgainstTransId").Value);
                                if (p1.Attribute("AvailableQty") != null) dr.ValidAvailableQty = Convert.ToDecimal(p1.Attribute("AvailableQty").Value);
                                dr.PreviousQty = GetRMAQty(_bodyData.IsUnique, _bodyData.Qty + _bodyData.FreeQty, _bodyData.Product);
                                _bodyData.RMADataSource.Add(dr);
                            }
                        }
                    }
                    #endregion
                    if (p.Attribute("DivisionId") != null)
                    {
                        _bodyData.NewProduct = Convert.ToInt32(p.Attribute("DivisionId").Value);
                    }
                    if (p.Attribute("AvailableQty") != null)
                    {
                        // AvailableQty is divided by CF, like the pending quantities, and only
                        // when CF > 0.
                        if (_bodyData.CF > 0) _bodyData.ValidAvailableQty = Convert.ToDecimal(p.Attribute("AvailableQty").Value) / _bodyData.CF;
                    }

                    // The row is appended only after all fields are set. An exception on any
                    // required attribute stops the load at that row, and earlier rows stay in the
                    // collection.
                    _bodyDataSource.Add(_bodyData);
                }
            }
            // This runs once, after all children have been processed.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
    }
}
