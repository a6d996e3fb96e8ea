/*
 * Rebuilds the voucher's body grid from XML product rows. BodyFillingValuesForPR either clears the
 * grid or drops its last row. It then turns each "ProductsData" element into a
 * MedicinesPurchaseVouchersBodyData row: ids are resolved through lh and the view model's lists,
 * quantities and rates are copied, and pending and available quantities are divided by the
 * conversion factor CF. With EnableRMA on, a row's child elements become RMAData entries; with
 * row-wise barcodes also on, those entries are rebuilt using GetBarcodeAvlQty and GetRMAQty. Rows
 * are appended to _bodyDataSource in XML order, and AddNewRowToTheDataGridWithHeaderMstValues runs
 * once after the loop.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        // Body
        public void BodyFillingValuesForPR(XElement productsXEle,XElement acceptedRejectedXele, bool clearingRequired, LandevelEnums.PendingType pendingType)
        {
            // Clearing Body
            if (clearingRequired)
            {
                // Rows from any earlier fill are discarded, so the grid ends up holding only the
                // rows read here plus the row added at the end.
                _bodyDataSource.Clear();
            }
            // Removing Last Row
            else
            {
                // The grid must hold at least one row here, because RemoveAt(-1) on an empty list
                // throws ArgumentOutOfRangeException. Earlier rows are kept and the new rows are
                // appended after them.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // Other child element names are skipped, and an input with no "ProductsData" children
            // still reaches the final AddNewRowToTheDataGridWithHeaderMstValues call.
            foreach (var item in productsXEle.Elements())
            {
                if (item.Name.ToString() == "ProductsData")
                {
                    MedicinesPurchaseVouchersBodyData vm = new MedicinesPurchaseVouchersBodyData(this);
                    // ProductId, BinId, RNo and LocationId are required: a missing attribute makes
                    // .Value throw. Product.Id is used later for the attribute lookup, the RMA
                    // quantity and the stock balance.
                    vm.Product = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ProductId").Value);
                    // Both bins start from BinId. Later steps may replace them in this order, with
                    // the last one present winning: the matched accepted/rejected element, then
                    // TransitBinId/StorageBinId, then AcceptedBinId/RejectedBinId.
                    vm.TransitBin = lh.GetCommonMstData(item.Attribute("BinId").Value);
                    vm.StorageBin = lh.GetCommonMstData(item.Attribute("BinId").Value);
                    vm.RNo = Convert.ToInt32(item.Attribute("RNo").Value);
                    vm.TransferedLocation = lh.GetCommonMstData(item.Attribute("LocationId").Value);
                    vm.Location = lh.GetCommonMstData(item.Attribute("LocationId").Value);
                    // A lookup that returns Id 0 falls back to the header's location. Only
                    // Location gets this fallback; TransferedLocation keeps the looked-up value.
                    if (vm.Location.Id == 0)
                    {
                        vm.Location = _headerData.Location;
                    }
                    ItemAttributesData additionalData = _mph.GetMstAttributesDataByGivenId(vm.Product.Id);
                    vm.ProCategory = additionalData.Category;

                    // Optional attributes are copied only when present; an absent one leaves the
                    // property at whatever the new row starts with.
                    if (item.Attribute("Narration3") != null)
                        vm.ConsignmentNo = item.Attribute("Narration3").Value;
                    if (item.Attribute("Narration2") != null)
                        vm.PartNo2 = item.Attribute("Narration2").Value;
                    if (item.Attribute("AreaId") != null)
                        vm.Brand = lh.GetCommonMstDataByGivenList(item.Attribute("AreaId").Value, BrandList);
                    if (item.Attribute("BeatId") != null)
                        vm.Category = lh.GetCommonMstDataByGivenList(item.Attribute("BeatId").Value, CategoryList);
                    // RouteId feeds two properties: SubCategory, matched against SubCategoryList,
                    // and Reason, looked up directly further down.
                    if (item.Attribute("RouteId") != null)
                        vm.SubCategory = lh.GetCommonMstDataByGivenList(item.Attribute("RouteId").Value, SubCategoryList);
                    if (item.Attribute("ColorId") != null)
                        vm.Color = lh.GetCommonMstDataByGivenList(item.Attribute("ColorId").Value, ColorList);
                    if (item.Attribute("SizeId") != null)
                        vm.Size = lh.GetCommonMstDataByGivenList(item.Attribute("SizeId").Value, SizeList);
                    // For Contra Account - Checking with Contra Account List
                    CommonMstData tempContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ContraAccountId").Value);
                    // The contra account read from the database is checked against
                    // ContraAccountList. When the result has Id 0, the header's contra account is
                    // loaded instead.
                    vm.ContraAccount = lh.ValidateWithGivenIdAndList(tempContraAccount, ContraAccountList);
                    if (LoginUserOptions.EnableRMA)
                    {
                        // With RMA on, ProfitCentreId and CostCentreId must be present. IsUnique
                        // feeds GetRMAQty, where only the value 1 counts as unique.
                        vm.ManualBarcode = Convert.ToInt32(item.Attribute("ProfitCentreId").Value);
                        vm.IsUnique = Convert.ToInt32(item.Attribute("CostCentreId").Value);
                    }
                    if (item.Attribute("RouteId") != null)
                    {
                        vm.Reason = lh.GetCommonMstData(item.Attribute("RouteId").Value);
                    }
                    if (vm.ContraAccount.Id == 0)
                    {
                        vm.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
                    }
                    vm.Unit = lh.GetCommonMstData(item.Attribute("UnitId").Value);
                    // The pending type is stored as an int so that it can be compared with the
                    // PurchaseIndent value further down.
                    vm.PendingTypeId = Convert.ToInt32(pendingType);
                    vm.DueDate = Convert.ToDateTime(item.Attribute("DueDate").Value);
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        // Accepted/rejected elements are matched to this row by RNo. If several
                        // match, each one overwrites the previous, so the last match wins. The
                        // row's own AcceptedQty, RejectedQty and bin attributes, read later,
                        // overwrite these values again.
                        List<XElement> xele = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(vm.RNo)).ToList();
                        foreach (var i in xele)
                        {
                            vm.AcceptedQty = Convert.ToDecimal(i.Attribute("AcceptedQty").Value);
                            vm.RejectedQty = Convert.ToDecimal(i.Attribute("RejectedQty").Value);
                            vm.StorageBin = lh.GetCommonMstData(i.Attribute("AcceptedBinId").Value);
                            vm.TransitBin = lh.GetCommonMstData(i.Attribute("RejectedBinId").Value);
                        }
                    }
                    if (item.Attribute("PendingVNo") != null)
                    {
                        vm.PendingVNo = item.Attribute("PendingVNo").Value;
                    }
                    if (item.Attribute("PendingVNoDate") != null)
                    {
                        vm.PendingVDate = Convert.ToDateTime(item.Attribute("PendingVNoDate").Value);
                        vm.PendingVDateAsddMMyyyy = vm.PendingVDate.ToShortDateString();
                        vm.PendingDate = item.Attribute("PendingVNoDate").Value;
                    }
                    if (item.Attribute("RefBillNo") != null)
                    {
                        vm.PendingRefBillNo = item.Attribute("RefBillNo").Value;
                    }
                    if (item.Attribute("RefBillDate") != null)
                    {
                        vm.PendingRefBillDate = item.Attribute("RefBillDate").Value;
                    }
                    // CF is required and must be nonzero, because the divisions below have no
                    // guard and decimal division by zero throws DivideByZeroException. For
                    // example, PendingQty 24 with CF 12 stores 2.
                    vm.CF = Convert.ToDecimal(item.Attribute("CF").Value);
                    if (item.Attribute("PendingQty") != null)
                    {
                        vm.PendingQty = Convert.ToDecimal(item.Attribute("PendingQty").Value) / vm.CF;
                    }
                    if (item.Attribute("PendingBalanceQty") != null)
                    {
                        vm.PendingBalanceQty = Convert.ToDecimal(item.Attribute("PendingBalanceQty").Value) / vm.CF;
                    }
                    if (item.Attribute("PendingId") != null)
                    {
                        vm.PendingId = Convert.ToInt64(item.Attribute("PendingId").Value);
                        vm.AgainstRNo = Convert.ToInt64(item.Attribute("PendingId").Value);
                    }
                    // For a purchase indent, PAVPQty is the assessable value per pending unit:
                    // AssVal 500 over PendingQty 4 gives 125. When PendingQty is not positive,
                    // PAVPQty is left unset. Other pending types take AddlDutyRate as it stands.
                    if (vm.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.PurchaseIndent)))
                    {
                        if (item.Attribute("AssVal") != null)
                        {
                            decimal pendingValue = Convert.ToDecimal(item.Attribute("AssVal").Value);
                            if (vm.PendingQty > 0) vm.PAVPQty = pendingValue / vm.PendingQty;
                        }
                    }
                    else
                    {
                        if (item.Attribute("AddlDutyRate") != null)
                        {
                            vm.PAVPQty = Convert.ToDecimal(item.Attribute("AddlDutyRate").Value);
                        }
                    }

                    // Qty, QtyInBase, MRP, Rate, DiscRate, Disc, AddlDiscRate and AddlDisc are all
                    // required. ConversionQty is Qty in CF units: Qty 10 with CF 5 gives 2.
                    vm.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                    vm.QtyInBase = Convert.ToDecimal(item.Attribute("QtyInBase").Value);
                    vm.ConversionQty = vm.Qty / vm.CF;
                    vm.PendingRaisedQty = vm.Qty;
                    if (item.Attribute("FreeUnitId") != null)
                    {
                        vm.FreeUnit = lh.GetCommonMstData(item.Attribute("FreeUnitId").Value);
                    }
                    if (item.Attribute("FreeCF") != null)
                    {
                        vm.FreeCF = Convert.ToDecimal(item.Attribute("FreeCF").Value);
                    }
                    if (item.Attribute("FreeQty") != null)
                    {
                        vm.FreeQty = Convert.ToDecimal(item.Attribute("FreeQty").Value);
                    }
                    // FreeQty keeps its starting value when absent, so PreviousQty is then just
                    // Qty.
                    vm.PreviousQty = vm.Qty + vm.FreeQty;
                    vm.MRP = Convert.ToDecimal(item.Attribute("MRP").Value);
                    vm.Rate = Convert.ToDecimal(item.Attribute("Rate").Value);
                    vm.ConversionRate = vm.Rate / vm.CF;
                    // Gross is Qty times Rate: 10 at 3.5 gives 35, and an ExchangeRate of 2 makes
                    // GrossInCC 70. Only Disc gets a converted copy; AddlDisc does not.
                    vm.Gross = vm.Qty * vm.Rate;
                    vm.GrossInCC = vm.Gross * _headerData.ExchangeRate;
                    vm.DiscRate = Convert.ToDecimal(item.Attribute("DiscRate").Value);
                    vm.Disc = Convert.ToDecimal(item.Attribute("Disc").Value);
                    vm.AddlDiscRate = Convert.ToDecimal(item.Attribute("AddlDiscRate").Value);
                    vm.AddlDisc = Convert.ToDecimal(item.Attribute("AddlDisc").Value);
                    vm.DiscInCC = vm.Disc * _headerData.ExchangeRate;
                    if (item.Attribute("SDiscRate") != null)
                    {
                        vm.SaleDiscPercentage = Convert.ToDecimal(item.Attribute("SDiscRate").Value);
                    }
                    // DueDate is read a second time from the same attribute, giving the same value
                    // as before.
                    vm.DueDate = Convert.ToDateTime(item.Attribute("DueDate").Value);
                    if (item.Attribute("BEDRate") != null)
                    {
                        vm.BEDRate = Convert.ToDecimal(item.Attribute("BEDRate").Value);
                    }
                    if (item.Attribute("ServiceTaxRate") != null)
                    {
                        vm.STRate = Convert.ToDecimal(item.Attribute("ServiceTaxRate").Value);
                    }
                    if (item.Attribute("EdCessRate") != null)
                    {
                        // The cess rate goes to CessRate for IGST export and import tax types and
                        // to EdCessRate otherwise. taxTypeId is read as the row holds it at this
                        // point, because this method never assigns it.
                        if (vm.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.IGSTExport)) || vm.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.IGSTImport)))
                            vm.CessRate = Convert.ToDecimal(item.Attribute("EdCessRate").Value);
                        else
                            vm.EdCessRate = Convert.ToDecimal(item.Attribute("EdCessRate").Value);
                    }
                    if (item.Attribute("SHEdCessRate") != null)
                    {
                        vm.SHEdCessRate = Convert.ToDecimal(item.Attribute("SHEdCessRate").Value);
                    }
                    if (item.Attribute("VATRate") != null)
                    {
                        vm.VATRate = Convert.ToDecimal(item.Attribute("VATRate").Value);
                    }
                    // VATInCC and NetInCC use VAT and Net as the row holds them after the rates
                    // above are set; this method assigns neither value directly.
                    vm.VATInCC = vm.VAT * _headerData.ExchangeRate;
                    if (item.Attribute("CSTRate") != null)
                    {
                        vm.CSTRate = Convert.ToDecimal(item.Attribute("CSTRate").Value);
                    }
                    vm.NetInCC = vm.Net * _headerData.ExchangeRate;
                    // ExecutiveId and LineInfo are required, and an executive lookup with Id 0
                    // falls back to the header's executive.
                    vm.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);
                    if (vm.Executive.Id == 0)
                    {
                        vm.Executive = _headerData.Executive;
                    }
                    vm.LineInfo = item.Attribute("LineInfo").Value;

                    if (item.Attribute("Narration1") != null)
                        vm.Narration1 = item.Attribute("Narration1").Value;
                    // These bin and location attributes override the BinId and LocationId values
                    // set earlier; the accepted/rejected bins come last and so take precedence.
                    if (item.Attribute("TransitBinId") != null)
                    {
                        vm.TransitBin = lh.GetCommonMstData(item.Attribute("TransitBinId").Value);
                    }
                    if (item.Attribute("StorageBinId") != null)
                    {
                        vm.StorageBin = lh.GetCommonMstData(item.Attribute("StorageBinId").Value);
                    }
                    if (item.Attribute("TransferedLocationId") != null)
                    {
                        vm.TransferedLocation = lh.GetCommonMstData(item.Attribute("TransferedLocationId").Value);
                    }
                    if (item.Attribute("AcceptedBinId") != null)
                    {
                        vm.StorageBin = lh.GetCommonMstData(item.Attribute("AcceptedBinId").Value);
                    }
                    if (item.Attribute("RejectedBinId") != null)
                    {
                        vm.TransitBin = lh.GetCommonMstData(item.Attribute("RejectedBinId").Value);
                    }
                    if (item.Attribute("AcceptedQty") != null)
                    {
                        vm.AcceptedQty = Convert.ToDecimal(item.Attribute("AcceptedQty").Value);
                    }
                    if (item.Attribute("RejectedQty") != null)
                    {
                        vm.RejectedQty = Convert.ToDecimal(item.Attribute("RejectedQty").Value);
                    }
                    if (item.Attribute("Narration4") != null)
                        vm.Narration4 = item.Attribute("Narration4").Value;
                    if (item.Attribute("Narration5") != null)
                        vm.Narration5 = item.Attribute("Narration5").Value;
                    // XML Holding For RMA   
                    if (LoginUserOptions.EnableRMA)
                    {
                        // Each child element becomes one RMAData entry. Per-row fields such as
                        // PRate, SalesRate and ExpiryDate are overwritten by every child that
                        // carries them, so the last child's values remain. RackId and StyleNo come
                        // from the row itself, so setting them inside the loop gives the same
                        // result as setting them after it.
                        if (item.HasElements)
                        {
                            foreach (var i in item.Elements())
                            {
                                RMAData RMAData = new RMAData();
                                // Barcode is required on every child element. PreviousQty is 1 per
                                // serial for a unique product whose barcode type is not a batch
                                // type, and the row Qty otherwise.
                                RMAData.SerialNo = i.Attribute("Barcode").Value;
                                if (i.Attribute("VoucherNo") != null)
                                    RMAData.VoucherNo = i.Attribute("VoucherNo").Value;
                                if (i.Attribute("Date") != null)
                                    RMAData.Date = i.Attribute("Date").Value;
                                if (i.Attribute("Details") != null)
                                    RMAData.Details = i.Attribute("Details").Value;
                                if (i.Attribute("AgainstTransId") != null)
                                    RMAData.AgainstTransId = Convert.ToInt64(i.Attribute("AgainstTransId").Value);
                                if (i.Attribute("AvailableQty") != null)
                                    RMAData.ValidAvailableQty = Convert.ToDecimal(i.Attribute("AvailableQty").Value);
                                RMAData.PreviousQty = GetRMAQty(vm.IsUnique, vm.Qty, vm.Product);
                                vm.RMADataSource.Add(RMAData);

                                if (i.Attribute("PRate") != null)
                                {
                                    vm.PRate = Convert.ToDecimal(i.Attribute("PRate").Value);
                                    vm.ConversionPRate = vm.PRate / vm.CF;
                                }
                                if (i.Attribute("RatioWithVAT") != null)
                                    vm.RatioWithVAT = Convert.ToDecimal(i.Attribute("RatioWithVAT").Value);
                                if (i.Attribute("RatioWithoutVAT") != null)
                                    vm.RatioWithoutVAT = Convert.ToDecimal(i.Attribute("RatioWithoutVAT").Value);
                                if (i.Attribute("SalesRate") != null)
                                {
                                    vm.SalesRate = Convert.ToDecimal(i.Attribute("SalesRate").Value);
                                    vm.ConversionSalesRate = vm.SalesRate / vm.CF;
                                }
                                if (i.Attribute("ExpiryDate") != null)
                                    vm.ExpiryDate = Convert.ToDateTime(i.Attribute("ExpiryDate").Value);
                                if (i.Attribute("CurrencyId") != null)
                                    vm.CurrencyId = Convert.ToInt64(i.Attribute("CurrencyId").Value);
                                if (i.Attribute("ExchangeRate") != null)
                                    vm.ExchangeRate = Convert.ToDecimal(i.Attribute("ExchangeRate").Value);
                                if (item.Attribute("RackId") != null)
                                    vm.Rack = lh.GetCommonMstDataByGivenList(item.Attribute("RackId").Value, RacksLIst);
                                if (item.Attribute("StyleNo") != null)
                                    vm.StyleNo = item.Attribute("StyleNo").Value;
                            }
                        }
                        if (item.Attribute("RackId") != null)
                            vm.Rack = lh.GetCommonMstDataByGivenList(item.Attribute("RackId").Value, RacksLIst);
                        if (item.Attribute("StyleNo") != null)
                            vm.StyleNo = item.Attribute("StyleNo").Value;

                        if (item.Attribute("UPLUG") != null)
                            vm.UPLUG = Convert.ToInt32(item.Attribute("UPLUG").Value);

                        // With children present, ValidAvailableQty is the plain sum of their
                        // AvailableQty values, not divided by CF: 2, 1 and 1 give 4. Without
                        // children, the row's AvailableQty is divided by CF, so 20 with CF 10
                        // gives 2, and a CF of 0 or less leaves it unset.
                        if (vm.RMADataSource != null && vm.RMADataSource.Count > 0)
                        {
                            vm.ValidAvailableQty = vm.RMADataSource.Sum(x => x.ValidAvailableQty);
                        }
                        else
                        {
                            if (item.Attribute("AvailableQty") != null)
                            {
                                if (vm.CF > 0) vm.ValidAvailableQty = Convert.ToDecimal(item.Attribute("AvailableQty").Value) / vm.CF;
                            }
                        }
                    }
                    else
                    {
                        // Without RMA, only the row's AvailableQty is used, scaled by CF in the
                        // same way.
                        if (item.Attribute("AvailableQty") != null)
                        {
                            if (vm.CF > 0) vm.ValidAvailableQty = Convert.ToDecimal(item.Attribute("AvailableQty").Value) / vm.CF;
                        }
                    }

                    // XML Holding For Barcode   
                    if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode))
                    {
                        if (item.Attribute("CostCentreId") != null)
                            vm.IsUnique = Convert.ToInt32(item.Attribute("CostCentreId").Value);
                        // The children are read a second time. The clear drops the RMAData entries
                        // built above, including their VoucherNo, Date, Details and
                        // AgainstTransId, and each barcode's available quantity is then fetched
                        // from the database instead of taken from the XML.
                        if (item.HasElements)
                        {
                            vm.RMADataSource.Clear();
                            foreach (var i in item.Elements())
                            {
                                RMAData barCodeData = new RMAData();
                                barCodeData.SerialNo = i.Attribute("Barcode").Value;
                                barCodeData.ValidAvailableQty = GetBarcodeAvlQty(vm, barCodeData.SerialNo);
                                barCodeData.PreviousQty = GetRMAQty(vm.IsUnique, vm.Qty, vm.Product);
                                vm.RMADataSource.Add(barCodeData);
                            }
                            // LineInfo is replaced by the serials joined with ", ". count tracks
                            // the position so that the last serial gets no separator: A1, A2 and
                            // A3 give "A1, A2, A3".
                            int count = 0;
                            vm.LineInfo = string.Empty;
                            foreach (var i in vm.RMADataSource)
                            {
                                count = count + 1;
                                if (count < vm.RMADataSource.Count)
                                {
                                    vm.LineInfo += i.SerialNo + ", ";
                                }
                                else
                                {
                                    vm.LineInfo += i.SerialNo;
                                }
                            }
                        }
                    }
                    // ReturnBalance is the product's barcode stock balance for the header's
                    // branch, location and storage bin, plus this row's Qty: a balance of 8 and
                    // Qty 2 give 10. The header location is used here, not the row's own Location.
                    vm.ReturnBalance = vm.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                        vm.Product) + vm.Qty;
                    _bodyDataSource.Add(vm);
                }
            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Sends the header storage bin, the product id and the barcode as a BarcodeData element to
        /// the stored procedure and reads back a string. The method returns the parsed decimal, or
        /// 0 when the result is empty or cannot be parsed.
        /// </summary>
        private decimal GetBarcodeAvlQty(MedicinesPurchaseVouchersBodyData data, string barcodeStr)
        {
            decimal availableQty = 0;
            XElement xEle = new XElement("BarcodeData",
                                new XAttribute("BinId", _headerData.StorageBin.Id),
                                new XAttribute("ProductId", data.Product.Id),
                                new XAttribute("Barcode", barcodeStr));

            string tran = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.HSP_Adj_BarcodeDataGetAvailableQtyByProductBarcodeBinId.ToString(), xEle, LandevelEnums.TransType.BarcodeDataGet.ToString());
            if (string.IsNullOrEmpty(tran) == false)
            {
                if (decimal.TryParse(tran, out availableQty))
                {
                    return availableQty;
                }
                else return 0;
            }
            else
                return availableQty;
        }

        /// <summary>
        /// Barcode quantity per serial, as in the other vouchers: a unique product counts one unit
        /// per serial unless its barcode type is a batch type; other products take the row quantity.
        /// </summary>
        public decimal GetRMAQty(int isUnique, decimal qty, CommonMstData product)
        {
            // Any isUnique value other than 1 skips the product lookup and returns qty unchanged.
            if (isUnique.Equals(1))
            {
                MstBaseUnitData productDt = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                // The product's IsSerialNoProduct value decides the outcome: with Qty 5, a batch
                // barcode type yields 5 per serial and any other type yields 1.
                if (bvh.ValidationForBatchBarcodeTypes(productDt.IsSerialNoProduct))
                    return qty;
                else
                    return 1;
            }
            return qty;
        }
    }
}
