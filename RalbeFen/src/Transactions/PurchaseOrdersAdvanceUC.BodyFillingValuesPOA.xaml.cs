/*
 * Turns pending purchase-order XML into grid rows for this control's view model.
 * BodyFillingValuesPOA builds one body line per "ProductsData" element: it resolves master data
 * through lh, falls back to header values where an id resolves to 0, applies the login options,
 * and appends each line to _bodyDataSource. It ends with one blank row.
 * ChargesDeductionsFillingValuesPOA rebuilds _chargesDeductionDataSource from the last nested
 * charges block in the same way. Both methods share _viewModel and its _headerData, so the
 * header's location, contra account, executive, date, exchange rate and tax class must be set
 * before either is called.
 */
using PrivoLia.TransactionsModel;
using GarlaRex;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using TalleTor.Constants;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseOrdersAdvanceUC.xaml
    /// </summary>
    public partial class PurchaseOrdersAdvanceUC : UserControl, ITransaction
    {
        /// <summary>
        /// Rebuilds grid rows from pending product XML. Only "ProductsData" children become rows,
        /// and one blank header-defaulted row is added after the last child element. Missing attributes
        /// are read with .Value directly, so "ProductId", "BinId", "RNo", "LocationId",
        /// "ContraAccountId", "UnitId", "DueDate", "CF", "MRP", "Rate", "DiscRate", "Disc",
        /// "AddlDiscRate", "AddlDisc", "ExecutiveId" and "LineInfo" must be present or the call
        /// throws.
        /// </summary>
        public void BodyFillingValuesPOA(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, PendingType pendingType)
        {
            // When clearing is required, both the body and the charges/deductions lists are
            // emptied. A call that does not clear appends to the existing body rows.
            if (clearingRequired)
            {
                _viewModel._bodyDataSource.Clear();
                _viewModel._chargesDeductionDataSource.Clear();
            }
            else
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            // The blank-row call follows the loop, so a list gains one blank row at the end.
            foreach (var dataXele in productsXEle.Elements())
            {
                // Siblings with any other element name are skipped here. They are still counted by
                // the PreviousQty sums further down.
                if (dataXele.Name.ToString() == "ProductsData")
                {
                    PurchaseVouchersBodyData data = new PurchaseVouchersBodyData(_viewModel);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("ProductId").Value);

                    // The group is built from the product's ParentId and group name. It is added
                    // to ProductGroupList only when no entry with that Id exists, so repeated
                    // products add no duplicate groups. The null check on _groupList never fails,
                    // because ToList never returns null.
                    if (data.ProductsGroupMstType == null)
                    {
                        MstType _mstType = new MstType();
                        _mstType.Id = data.Product.ParentId;
                        _mstType.Name = data.Product.Group.Name;
                        List<MstType> _groupList = new List<MstType>();
                        _groupList = _viewModel.ProductGroupList.Where(x => x.Id.Equals(_mstType.Id)).ToList();
                        if (_groupList != null && _groupList.Count == 0)
                        {
                            _viewModel.ProductGroupList.Add(_mstType);
                        }
                        data.ProductsGroupMstType = _mstType;
                    }

                    // Both bins start from BinId. Later steps overwrite them in order, and the
                    // last one present wins: the matching accepted/rejected element, then
                    // TransitBinId/StorageBinId, then AcceptedBinId/RejectedBinId. For example,
                    // BinId 5, a matching element with AcceptedBinId 7, and an attribute
                    // StorageBinId 9 end with StorageBin 9.
                    data.TransitBin = lh.GetCommonMstData(dataXele.Attribute("BinId").Value);
                    data.StorageBin = lh.GetCommonMstData(dataXele.Attribute("BinId").Value);
                    data.RNo = Convert.ToInt32(dataXele.Attribute("RNo").Value);
                    data.TransferedLocation = lh.GetCommonMstData(dataXele.Attribute("LocationId").Value);
                    data.Location = lh.GetCommonMstData(dataXele.Attribute("LocationId").Value);

                    if (dataXele.Attribute("DivisionId") != null)
                    {
                        data.NewProduct = Convert.ToInt32(dataXele.Attribute("DivisionId").Value);
                    }

                    // A location that resolves to Id 0 falls back to the header's location.
                    if (data.Location.Id == 0)
                    {
                        data.Location = _viewModel._headerData.Location;
                    }

                    var ProductAttributes = new MasterPropertiesHelper().GetMstAttributesDataByGivenId(data.Product.Id);
                    data.ProCategory = ProductAttributes.Category;
                    if (dataXele.Attribute("Narration3") != null)
                        data.ConsignmentNo = dataXele.Attribute("Narration3").Value;
                    if (dataXele.Attribute("Narration2") != null)
                        data.PartNo2 = dataXele.Attribute("Narration2").Value;

                    // These attributes resolve only against the view model's preloaded lists, not
                    // the database. Note that RouteId feeds SubCategory here and also Reason
                    // further down.
                    if (dataXele.Attribute("AreaId") != null)
                        data.Brand = lh.GetCommonMstDataByGivenList(dataXele.Attribute("AreaId").Value, _viewModel.BrandList);
                    if (dataXele.Attribute("BeatId") != null)
                        data.Category = lh.GetCommonMstDataByGivenList(dataXele.Attribute("BeatId").Value, _viewModel.CategoryList);
                    if (dataXele.Attribute("RouteId") != null)
                        data.SubCategory = lh.GetCommonMstDataByGivenList(dataXele.Attribute("RouteId").Value, _viewModel.SubCategoryList);
                    if (dataXele.Attribute("ColorId") != null)
                        data.Color = lh.GetCommonMstDataByGivenList(dataXele.Attribute("ColorId").Value, _viewModel.ColorList);
                    if (dataXele.Attribute("SizeId") != null)
                        data.Size = lh.GetCommonMstDataByGivenList(dataXele.Attribute("SizeId").Value, _viewModel.SizeList);

                    // The contra account is loaded from the database and then checked against
                    // ContraAccountList. An Id of 0 after this step triggers the header fallback
                    // further down.
                    CommonMstData commonmstData = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("ContraAccountId").Value);
                    data.ContraAccount = lh.ValidateWithGivenIdAndList(commonmstData, _viewModel.ContraAccountList);

                    // Every line is added to the grid after the EnableRMA blocks, whether or not
                    // the option is on.
                    if (LoginUserOptions.EnableRMA)
                    {
                        // With RMA on, MarginRate is read here only when margin-per-sales-rate is
                        // on, ratio-wise calculation is off, and neither garments nor footwear is
                        // enabled.
                        if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && LoginUserOptions.EnableRatioWiseCalculations == false)
                        {
                            if (LoginUserOptions.EnableGarments == false && LoginUserOptions.EnableFootwear == false)
                            {
                                if (dataXele.Attribute("MarginRate") != null)
                                    data.MarginPercentage = Convert.ToDecimal(dataXele.Attribute("MarginRate").Value);
                            }
                        }

                        if (dataXele.Attribute("TypeId") != null)
                            data.Type = lh.GetCommonMstData(dataXele.Attribute("TypeId").Value);
                        if (dataXele.Attribute("SubTypeId") != null)
                            data.SubType = lh.GetCommonMstData(dataXele.Attribute("SubTypeId").Value);
                        if (dataXele.Attribute("StyleId") != null)
                            data.Style = lh.GetCommonMstData(dataXele.Attribute("StyleId").Value);
                        if (dataXele.Attribute("VariantId") != null)
                            data.Variant = lh.GetCommonMstData(dataXele.Attribute("VariantId").Value);
                        // Garments or footwear read the margin here, as the saved-voucher load does.
                        if (dataXele.Attribute("MarginRate") != null && (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear))
                            data.MarginPercentage = Convert.ToDecimal(dataXele.Attribute("MarginRate").Value);
                        // When SDiscRate is absent and transaction-level attributes are on, TypeId
                        // is read again. It assigns the same value already set above.
                        if (dataXele.Attribute("SDiscRate") != null)
                            data.SaleDiscPercentage = Convert.ToDecimal(dataXele.Attribute("SDiscRate").Value);
                        else if(LoginUserOptions.EnableTransactionLevelProductAttributes)
                        {
                            if (dataXele.Attribute("TypeId") != null)
                                data.Type = lh.GetCommonMstData(dataXele.Attribute("TypeId").Value);
                        }
                        // ProfitCentreId is read without a presence check. Every line must carry
                        // it whenever EnableRMA is on, or Value throws.
                        data.ManualBarcode = Convert.ToInt32(dataXele.Attribute("ProfitCentreId").Value);
                        if (dataXele.Attribute("RackId") != null)
                            data.Rack = lh.GetCommonMstDataByGivenList(dataXele.Attribute("RackId").Value, _viewModel.RacksLIst);
                        if (dataXele.Attribute("StyleNo") != null)
                            data.StyleNo = dataXele.Attribute("StyleNo").Value;
                        if (dataXele.Attribute("UPLUG") != null)
                            data.UPLUG = Convert.ToInt32(dataXele.Attribute("UPLUG").Value);
                    }

                    // RouteId is resolved through the general lookup into Reason, whatever the RMA
                    // setting.
                    if (dataXele.Attribute("RouteId") != null)
                    {
                        data.Reason = lh.GetCommonMstData(dataXele.Attribute("RouteId").Value);
                    }

                    // A contra account still at Id 0 is reloaded from the database using the
                    // header's contra account id.
                    if (data.ContraAccount.Id == 0)
                    {
                        data.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                    }

                    data.Unit = lh.GetCommonMstData(dataXele.Attribute("UnitId").Value);
                    // The pending type is stored as its integer value, so the POCounter test below
                    // compares integers.
                    data.PendingTypeId = Convert.ToInt32(pendingType);

                    data.DueDate = Convert.ToDateTime(dataXele.Attribute("DueDate").Value);

                    // Matching is by RNo, so RNo must already be set. Each element of the
                    // accepted/rejected block needs RNo, AcceptedQty, RejectedQty, AcceptedBinId
                    // and RejectedBinId. If several elements match, the last one's values remain.
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        var dataList = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(data.RNo)).ToList();
                        foreach (var r in dataList)
                        {
                            data.AcceptedQty = Convert.ToDecimal(r.Attribute("AcceptedQty").Value);
                            data.RejectedQty = Convert.ToDecimal(r.Attribute("RejectedQty").Value);
                            data.StorageBin = lh.GetCommonMstData(r.Attribute("AcceptedBinId").Value);
                            data.TransitBin = lh.GetCommonMstData(r.Attribute("RejectedBinId").Value);
                        }
                    }

                    if (dataXele.Attribute("PendingVNo") != null)
                    {
                        data.PendingVNo = dataXele.Attribute("PendingVNo").Value;
                    }

                    if (dataXele.Attribute("PendingVNoDate") != null)
                    {
                        // The same attribute is kept twice, parsed as a date in PendingVDate and
                        // as the raw string in PendingDate.
                        data.PendingVDate = Convert.ToDateTime(dataXele.Attribute("PendingVNoDate").Value);
                        data.PendingDate = dataXele.Attribute("PendingVNoDate").Value;
                    }

                    if (dataXele.Attribute("RefBillNo") != null)
                    {
                        data.PendingRefBillNo = dataXele.Attribute("RefBillNo").Value;
                    }

                    if (dataXele.Attribute("RefBillDate") != null)
                    {
                        data.PendingRefBillDate = dataXele.Attribute("RefBillDate").Value;
                    }

                    // CF must be read before the pending quantities, because they are divided by
                    // it. For example, PendingQty 24 with CF 12 gives 2. A CF of 0 makes the
                    // decimal division throw when either attribute is present.
                    data.CF = Convert.ToDecimal(dataXele.Attribute("CF").Value);

                    if (dataXele.Attribute("PendingQty") != null)
                    {
                        data.PendingQty = Convert.ToDecimal(dataXele.Attribute("PendingQty").Value) / data.CF;
                    }

                    if (dataXele.Attribute("PendingBalanceQty") != null)
                    {
                        data.PendingBalanceQty = Convert.ToDecimal(dataXele.Attribute("PendingBalanceQty").Value) / data.CF;
                    }

                    if (dataXele.Attribute("PendingId") != null)
                    {
                        // The pending id fills both PendingId and AgainstRNo.
                        data.PendingId = Convert.ToInt64(dataXele.Attribute("PendingId").Value);
                        data.AgainstRNo = Convert.ToInt64(dataXele.Attribute("PendingId").Value);
                    }

                    // For POCounter, PAVPQty is the assessable value per pending unit; AssVal 500
                    // over PendingQty 2 gives 250. The PendingQty > 0 guard avoids division by
                    // zero. Other pending types take AddlDutyRate as is, and that attribute is
                    // also copied to EditRatioWithoutVAT further down.
                    if (data.PendingTypeId.Equals(Convert.ToInt32(PendingType.POCounter)))
                    {
                        if (dataXele.Attribute("AssVal") != null)
                        {
                            var AssVal = Convert.ToDecimal(dataXele.Attribute("AssVal").Value);
                            if (data.PendingQty > 0)
                                data.PAVPQty = AssVal / data.PendingQty;
                        }
                    }
                    else
                    {
                        if (dataXele.Attribute("AddlDutyRate") != null)
                        {
                            data.PAVPQty = Convert.ToDecimal(dataXele.Attribute("AddlDutyRate").Value);
                        }
                    }

                    // A positive pending balance takes precedence over the stored Qty/QtyInBase.
                    // The balance fills Qty, and the balance times CF fills QtyInBase.
                    if (data.PendingBalanceQty > 0)
                    {
                        // Example: a balance of 3 with CF 12 gives Qty 3 and QtyInBase 36.
                        data.Qty = data.PendingBalanceQty;
                        data.QtyInBase = data.PendingBalanceQty * data.CF;
                    }
                    else
                    {
                        // Qty and QtyInBase are required only on this path, that is, when there is
                        // no positive pending balance.
                        data.Qty = Convert.ToDecimal(dataXele.Attribute("Qty").Value);
                        data.QtyInBase = Convert.ToDecimal(dataXele.Attribute("QtyInBase").Value);
                    }

                    // PendingRaisedQty keeps the quantity as loaded, whichever branch chose it.
                    data.PendingRaisedQty = data.Qty;

                    if (dataXele.Attribute("FreeUnitId") != null)
                    {
                        data.FreeUnit = lh.GetCommonMstData(dataXele.Attribute("FreeUnitId").Value);
                    }
                    if (dataXele.Attribute("FreeCF") != null)
                    {
                        data.FreeCF = Convert.ToDecimal(dataXele.Attribute("FreeCF").Value);
                    }
                    if (dataXele.Attribute("FreeQty") != null)
                    {
                        data.FreeQty = Convert.ToDecimal(dataXele.Attribute("FreeQty").Value);
                    }
                    // PreviousQty sums Qty plus FreeQty over every child element of productsXEle,
                    // whatever its name and including this line itself. It counts only elements
                    // carrying ProductId, ColorId, SizeId and the summed attribute, and matches
                    // them on this line's product, color and size ids. For example, two matching
                    // elements with Qty 5 and 3 and FreeQty 1 give 9.
                    data.PreviousQty = productsXEle.Elements().Where(x => (x.Attribute("ProductId") != null && x.Attribute("ColorId") != null && x.Attribute("SizeId") != null && x.Attribute("Qty") != null &&
                        x.Attribute("ProductId").Value.Equals(data.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(data.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(data.Size.Id.ToString()))).Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value)) +
                                            productsXEle.Elements().Where(x => (
                                            x.Attribute("ProductId") != null && x.Attribute("ColorId") != null && x.Attribute("SizeId") != null && x.Attribute("FreeQty") != null &&
                                            x.Attribute("ProductId").Value.Equals(data.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(data.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(data.Size.Id.ToString()))).Sum(x => Convert.ToDecimal(x.Attribute("FreeQty").Value));
                    #region FQData

                    if (dataXele.Attribute("ProjectId") != null)
                    {
                        data.IsFQ = Convert.ToInt32(dataXele.Attribute("ProjectId").Value);
                    }

                    #endregion

                    data.MRP = Convert.ToDecimal(dataXele.Attribute("MRP").Value);
                    data.Rate = Convert.ToDecimal(dataXele.Attribute("Rate").Value);

                    // The rate is shown rounded to two places as text; 12.346 gives "12.35".
                    if (LoginUserOptions.ShowLastFivePurchaseRatesForProducts)
                        data.LTIContent = Math.Round(data.Rate, 2).ToString();

                    // PRate comes only from the first child element of the line, and only when
                    // that element has a PRate attribute.
                    if (dataXele.Elements().ToList() != null && dataXele.Elements().ToList().Count > 0 && dataXele.Elements().ToList()[0].Attribute("PRate") != null)
                        data.PRate = Convert.ToDecimal(dataXele.Elements().ToList()[0].Attribute("PRate").Value);

                    // Gross is read at this point, before the discount and tax fields below are
                    // assigned, and is converted using the header's exchange rate.
                    data.GrossInCC = data.Gross * _viewModel._headerData.ExchangeRate;

                    data.DiscRate = Convert.ToDecimal(dataXele.Attribute("DiscRate").Value);
                    data.Disc = Convert.ToDecimal(dataXele.Attribute("Disc").Value);
                    data.AddlDiscRate = Convert.ToDecimal(dataXele.Attribute("AddlDiscRate").Value);
                    data.AddlDisc = Convert.ToDecimal(dataXele.Attribute("AddlDisc").Value);
                    data.DiscInCC = data.Disc * _viewModel._headerData.ExchangeRate;

                    data.DueDate = Convert.ToDateTime(dataXele.Attribute("DueDate").Value);

                    if (dataXele.Attribute("BEDRate") != null)
                    {
                        data.BEDRate = Convert.ToDecimal(dataXele.Attribute("BEDRate").Value);
                    }

                    // EdCessRate is routed by the line's taxTypeId. It goes to CessRate for BCess
                    // or VCess and to EdCessRate otherwise.
                    if (dataXele.Attribute("EdCessRate") != null)
                    {
                        if (data.taxTypeId.Equals(Convert.ToInt32(TaxType.BCess)) || data.taxTypeId.Equals(Convert.ToInt32(TaxType.VCess)))
                            data.CessRate = Convert.ToDecimal(dataXele.Attribute("EdCessRate").Value);
                        else
                            data.EdCessRate = Convert.ToDecimal(dataXele.Attribute("EdCessRate").Value);
                    }

                    if (dataXele.Attribute("SHEdCessRate") != null)
                    {
                        data.SHEdCessRate = Convert.ToDecimal(dataXele.Attribute("SHEdCessRate").Value);
                    }

                    if (dataXele.Attribute("VATRate") != null)
                    {
                        data.VATRate = Convert.ToDecimal(dataXele.Attribute("VATRate").Value);
                    }

                    // VATInCC and NetInCC take VAT and Net as they stand at this step and convert
                    // them at the header's exchange rate.
                    data.VATInCC = data.VAT * _viewModel._headerData.ExchangeRate;

                    if (dataXele.Attribute("CSTRate") != null)
                    {
                        data.CSTRate = Convert.ToDecimal(dataXele.Attribute("CSTRate").Value);
                    }

                    data.NetInCC = data.Net * _viewModel._headerData.ExchangeRate;

                    // An executive resolving to Id 0 falls back to the header's executive.
                    data.Executive = lh.GetCommonMstData(dataXele.Attribute("ExecutiveId").Value);
                    if (data.Executive.Id == 0)
                    {
                        data.Executive = _viewModel._headerData.Executive;
                    }

                    // LineInfo is copied as is. With RMA on it becomes the serial number of an RMA
                    // entry below.
                    data.LineInfo = dataXele.Attribute("LineInfo").Value;

                    if (dataXele.Attribute("Narration1") != null)
                        data.Narration1 = dataXele.Attribute("Narration1").Value;

                    // These explicit bin and location attributes override the values set from
                    // BinId, LocationId and the accepted/rejected block.
                    if (dataXele.Attribute("TransitBinId") != null)
                    {
                        data.TransitBin = lh.GetCommonMstData(dataXele.Attribute("TransitBinId").Value);
                    }

                    if (dataXele.Attribute("StorageBinId") != null)
                    {
                        data.StorageBin = lh.GetCommonMstData(dataXele.Attribute("StorageBinId").Value);
                    }

                    if (dataXele.Attribute("TransferedLocationId") != null)
                    {
                        data.TransferedLocation = lh.GetCommonMstData(dataXele.Attribute("TransferedLocationId").Value);
                    }

                    if (dataXele.Attribute("AcceptedBinId") != null)
                    {
                        data.StorageBin = lh.GetCommonMstData(dataXele.Attribute("AcceptedBinId").Value);
                    }

                    if (dataXele.Attribute("RejectedBinId") != null)
                    {
                        data.TransitBin = lh.GetCommonMstData(dataXele.Attribute("RejectedBinId").Value);
                    }

                    // Quantities on the line itself override those taken from a matching
                    // accepted/rejected element.
                    if (dataXele.Attribute("AcceptedQty") != null)
                    {
                        data.AcceptedQty = Convert.ToDecimal(dataXele.Attribute("AcceptedQty").Value);
                    }

                    if (dataXele.Attribute("RejectedQty") != null)
                    {
                        data.RejectedQty = Convert.ToDecimal(dataXele.Attribute("RejectedQty").Value);
                    }

                    if (dataXele.Attribute("Date1") != null)
                        data.ExpiryDate = Convert.ToDateTime(dataXele.Attribute("Date1").Value);

                    if (dataXele.Attribute("Narration4") != null)
                        data.Narration4 = dataXele.Attribute("Narration4").Value;

                    if (dataXele.Attribute("Narration5") != null)
                        data.Narration5 = dataXele.Attribute("Narration5").Value;

                    // AddlDuty fills SalesRate, and CustomsDutyRate fills EditRatioWithVAT.
                    if (dataXele.Attribute("AddlDuty") != null)
                    {
                        data.SalesRate = Convert.ToDecimal(dataXele.Attribute("AddlDuty").Value);
                    }
                    if (dataXele.Attribute("CustomsDutyRate") != null)
                    {
                        data.EditRatioWithVAT = Convert.ToDecimal(dataXele.Attribute("CustomsDutyRate").Value);
                    }

                    if (dataXele.Attribute("AddlDutyRate") != null)
                    {
                        data.EditRatioWithoutVAT = Convert.ToDecimal(dataXele.Attribute("AddlDutyRate").Value);
                    }

                    // With RMA on, a product whose base-unit data passes the barcode validation
                    // for serial numbers gets one RMA entry holding LineInfo, as long as LineInfo
                    // is not empty.
                    if (LoginUserOptions.EnableRMA)
                    {
                        MstBaseUnitData msCST = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                        if (_viewModel.bvh.ValidationForAllBarcodeTypes(msCST.IsSerialNoProduct))
                        {
                            if (!string.IsNullOrEmpty(data.LineInfo))
                            {
                                RMAData rmaData = new RMAData();
                                rmaData.SerialNo = data.LineInfo;
                                data.RMADataSource.Add(rmaData);
                            }
                        }

                        if (dataXele.Attribute("AvailableQty") != null)
                        {
                            // Available quantity is converted to line units by dividing by CF, but
                            // only when CF is positive. Otherwise ValidAvailableQty is left
                            // unchanged.
                            if (data.CF > 0)
                                data.ValidAvailableQty = Convert.ToDecimal(dataXele.Attribute("AvailableQty").Value) / data.CF;
                        }
                    }

                    _viewModel._bodyDataSource.Add(data);
                }
            }
            // The blank row is added even when no "ProductsData" element was found. This keeps a
            // trailing row for the next non-clearing call to remove.
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Rebuilds charges and deductions from the grandchildren of dataXElement. Each row needs
        /// AccountId, Charges, Deductions, ExecutiveId and LineInfo attributes, or Value throws.
        /// </summary>
        private void ChargesDeductionsFillingValuesPOA(XElement dataXElement, int selectedPendingListsCount)
        {
            // The list is cleared first. When no grandchildren exist it stays empty, with no blank
            // row added.
            _viewModel._chargesDeductionDataSource.Clear();

            var aEles = dataXElement.Elements().Elements().ToList();
            if (aEles != null && aEles.Count > 0)
            {
                // Only the last grandchild is used. With three grandchildren, k is 2 and only the
                // third one's children become rows.
                int k = aEles.Count - 1;
                // Wrapping the element in a new "Charges" element lets the loop reach its children
                // through Elements().Elements(). Because that element already has a parent, LINQ
                // to XML adds a copy of it.
                XElement tEles = new XElement("Charges", aEles[k]);

                foreach (var dataXele in tEles.Elements().Elements())
                {
                    if (dataXele.Name.ToString() == "ChargesDeductionsData")
                    {
                        // Each row is created with the header's date, exchange rate and tax class.
                        ChargesDeductionData ChrgsDeductionData = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1");
                        ChrgsDeductionData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                        // The SHEdCess attribute supplies the row's percentage.
                        if (dataXele.Attribute("SHEdCess") != null)
                            ChrgsDeductionData.Percentage = Convert.ToDecimal(dataXele.Attribute("SHEdCess").Value);
                        ChrgsDeductionData.Charges = Convert.ToDecimal(dataXele.Attribute("Charges").Value);
                        ChrgsDeductionData.Deductions = Convert.ToDecimal(dataXele.Attribute("Deductions").Value);
                        if (dataXele.Attribute("VATRate") != null)
                            ChrgsDeductionData.VATRate = Convert.ToDecimal(dataXele.Attribute("VATRate").Value);
                        if (dataXele.Attribute("CSTRate") != null)
                            ChrgsDeductionData.CSTRate = Convert.ToDecimal(dataXele.Attribute("CSTRate").Value);
                        if (dataXele.Attribute("EdCessRate") != null)
                            ChrgsDeductionData.CessRate = Convert.ToDecimal(dataXele.Attribute("EdCessRate").Value);

                        // The executive is matched by id against ExecutiveList. With no match, the
                        // row keeps whatever executive its constructor gives it.
                        var execData = _viewModel.ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();
                        if (execData != null && execData.Count > 0)
                        {
                            ChrgsDeductionData.Executive = execData[0];
                        }
                        ChrgsDeductionData.LineInfo = dataXele.Attribute("LineInfo").Value;
                        _viewModel._chargesDeductionDataSource.Add(ChrgsDeductionData);
                    }
                }

                // A blank row built from the header values is appended after the parsed rows.
                _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1"));
            }
        }
    }
}
