/*
 * Rebuilds a purchase voucher's grids and footer from XML. It covers product lines, margin
 * details, charges and deductions, other, allocated and import costs, TCS, summary and payments.
 * Each filler walks the children of the element it is given, acts only on one element name and
 * skips the rest. Most grid fillers clear their collection first and end by appending one blank
 * row, so the list holds at least one row afterwards. Master records are resolved through lh, and
 * _headerData supplies fallbacks and the exchange rate. BodyFillingMarginDetailsValues matches
 * rows by RNo, so it needs the product lines to exist first.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        /// <summary>
        /// Turns each ProductsData child into a PurchaseVouchersBodyData row, appends it to
        /// _bodyDataSource, then calls AddNewRowToTheDataGridWithHeaderMstValues. Several
        /// attributes are read with .Value and no null check (ProductId, BinId, RNo, LocationId,
        /// ContraAccountId, UnitId, DueDate, CF, MRP, Rate, DiscRate, Disc, ExecutiveId, LineInfo).
        /// If one is missing, a NullReferenceException stops the fill partway and keeps the rows
        /// added so far. Many properties are assigned more than once, and the last assignment in
        /// this order wins.
        /// </summary>
        public void BodyFillingValuesForMR(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, TalleTor.LandevelEnums.PendingType pendingType)
        {
            // With clearingRequired false the existing rows stay and only the last one is removed,
            // so the new lines follow the old ones. The collection must then hold at least one
            // row, or RemoveAt(-1) throws ArgumentOutOfRangeException.
            if (clearingRequired) { _bodyDataSource.Clear(); } else { _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1); }

            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                // Only ProductsData elements become rows; any other child name is skipped here.
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    PurchaseVouchersBodyData _bodyData = new PurchaseVouchersBodyData(this);
                    _bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                    // BinId seeds both bins. The matched accepted/rejected element can replace
                    // them, then the TransitBinId and StorageBinId attributes, then AcceptedBinId
                    // and RejectedBinId, in that order.
                    _bodyData.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("BinId").Value);
                    _bodyData.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("BinId").Value);
                    // RNo is the key that links this row to the accepted/rejected elements and to
                    // the margin details.
                    _bodyData.RNo = Convert.ToInt32(productsDataXEle.Attribute("RNo").Value);
                    _bodyData.TransferedLocation = lh.GetCommonMstData(productsDataXEle.Attribute("LocationId").Value);
                    _bodyData.Location = lh.GetCommonMstData(productsDataXEle.Attribute("LocationId").Value);
                    // A resolved location with Id 0 falls back to the header location.
                    if (_bodyData.Location.Id == 0)
                        _bodyData.Location = _headerData.Location;

                    // The product's Id is the key for its attribute record, so Product must be set
                    // before this call.
                    ItemAttributesData _iad = _mph.GetMstAttributesDataByGivenId(_bodyData.Product.Id);
                    _bodyData.ProCategory = _iad.Category;

                    if (productsDataXEle.Attribute("Narration3") != null) _bodyData.ConsignmentNo = productsDataXEle.Attribute("Narration3").Value;

                    if (productsDataXEle.Attribute("Narration2") != null) _bodyData.PartNo2 = productsDataXEle.Attribute("Narration2").Value;

                    // These classification attributes are optional, and when one is absent the
                    // property keeps the new row's value. Brand goes through the master-data
                    // lookup, while the others use GetCommonMstData.
                    if (productsDataXEle.Attribute("AreaId") != null) _bodyData.Brand = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("AreaId").Value);
                    if (productsDataXEle.Attribute("BeatId") != null) _bodyData.Category = lh.GetCommonMstData(productsDataXEle.Attribute("BeatId").Value);
                    if (productsDataXEle.Attribute("RouteId") != null) _bodyData.SubCategory = lh.GetCommonMstData(productsDataXEle.Attribute("RouteId").Value);
                    if (productsDataXEle.Attribute("ColorId") != null) _bodyData.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                    if (productsDataXEle.Attribute("SizeId") != null) _bodyData.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);

                    CommonMstData _commonMstData = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                    // The looked-up account is checked through ValidateWithGivenIdAndList against
                    // ContraAccountList; a result with Id 0 falls back to the header contra
                    // account below.
                    _bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(_commonMstData, ContraAccountList);
                    if (productsDataXEle.Attribute("RouteId") != null)
                    {
                        // Reason takes the same RouteId value that set SubCategory above.
                        _bodyData.Reason = lh.GetCommonMstData(productsDataXEle.Attribute("RouteId").Value);
                    }

                    if (_bodyData.ContraAccount.Id == 0)
                        _bodyData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());

                    _bodyData.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                    // The caller's PendingType enum is stored as its integer value.
                    _bodyData.PendingTypeId = Convert.ToInt32(pendingType);
                    _bodyData.DueDate = Convert.ToDateTime(productsDataXEle.Attribute("DueDate").Value);

                    // Accepted/rejected elements are matched to this line by RNo, so every element
                    // there must carry RNo. When several match, the last one's values remain. The
                    // AcceptedQty taken here is replaced below by the pending balance or Qty, and
                    // only an AcceptedQty attribute on the product line overrides that.
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        List<XElement> _acceptedRejectedxEle = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(_bodyData.RNo)).ToList();
                        foreach (XElement dataEle in _acceptedRejectedxEle)
                        {
                            _bodyData.AcceptedQty = Convert.ToDecimal(dataEle.Attribute("AcceptedQty").Value);
                            _bodyData.RejectedQty = Convert.ToDecimal(dataEle.Attribute("RejectedQty").Value);
                            _bodyData.StorageBin = lh.GetCommonMstData(dataEle.Attribute("AcceptedBinId").Value);
                            _bodyData.TransitBin = lh.GetCommonMstData(dataEle.Attribute("RejectedBinId").Value);
                        }
                    }

                    // Balance is taken for the header branch and location in the header storage
                    // bin, then recomputed for the accepted bin when one is set. So the accepted
                    // bin wins when both have a positive Id. _headerData.Branch and Location must
                    // be non-null at this point.
                    if (_headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
                    {
                        _bodyData.Balance = _bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, _bodyData.Product);
                    }

                    if (_headerData.AcceptedBin != null && _headerData.AcceptedBin.Id > 0)
                    {
                        _bodyData.Balance = _bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.AcceptedBin.Id, _bodyData.Product);
                    }

                    if (productsDataXEle.Attribute("PendingVNo") != null)
                    {
                        _bodyData.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
                    }

                    if (productsDataXEle.Attribute("PendingVNoDate") != null)
                    {
                        _bodyData.PendingVDate = Convert.ToDateTime(productsDataXEle.Attribute("PendingVNoDate").Value);
                        _bodyData.PendingDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                    }

                    if (productsDataXEle.Attribute("RefBillNo") != null)
                    {
                        _bodyData.PendingRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                    }

                    if (productsDataXEle.Attribute("RefBillDate") != null)
                    {
                        _bodyData.PendingRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                    }

                    // CF converts the stored pending quantities: a PendingQty of 24 with CF 12
                    // gives 2. CF is read unconditionally, and a CF of 0 makes either division
                    // throw DivideByZeroException when the pending attributes are present.
                    _bodyData.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);

                    if (productsDataXEle.Attribute("PendingQty") != null)
                    {
                        _bodyData.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value) / _bodyData.CF;
                    }

                    if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                    {
                        _bodyData.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value) / _bodyData.CF;
                    }

                    if (productsDataXEle.Attribute("PendingId") != null)
                    {
                        _bodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                    }

                    // A positive pending balance fills AcceptedQty; otherwise the Qty attribute
                    // does. For example, PendingBalanceQty 36 with CF 12 gives AcceptedQty 3. Qty
                    // is required only in the else branch.
                    if (_bodyData.PendingBalanceQty > 0)
                    {
                        _bodyData.AcceptedQty = _bodyData.PendingBalanceQty;
                    }
                    else
                    {
                        _bodyData.AcceptedQty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                    }

                    _bodyData.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                    _bodyData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                    // Gross uses the row's Qty as it stands here. The InCC values convert to
                    // company currency by the header exchange rate, so Gross 500 at rate 2 gives
                    // GrossInCC 1000.
                    _bodyData.Gross = _bodyData.Qty * _bodyData.Rate;
                    _bodyData.GrossInCC = _bodyData.Gross * _headerData.ExchangeRate;
                    _bodyData.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                    _bodyData.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                    _bodyData.DiscInCC = _bodyData.Disc * _headerData.ExchangeRate;
                    _bodyData.DueDate = Convert.ToDateTime(productsDataXEle.Attribute("DueDate").Value);

                    // The tax rates are optional, and an absent one leaves the row's own value.
                    if (productsDataXEle.Attribute("ServiceTaxRate") != null) { _bodyData.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value); }
                    if (productsDataXEle.Attribute("EdCessRate") != null) { _bodyData.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value); }
                    if (productsDataXEle.Attribute("SHEdCessRate") != null) { _bodyData.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value); }
                    if (productsDataXEle.Attribute("VATRate") != null) { _bodyData.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value); }

                    // VATInCC and NetInCC read VAT and Net as the row reports them once the rates
                    // above have been set.
                    _bodyData.VATInCC = _bodyData.VAT * _headerData.ExchangeRate;

                    if (productsDataXEle.Attribute("CSTRate") != null) { _bodyData.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value); }

                    _bodyData.NetInCC = _bodyData.Net * _headerData.ExchangeRate;
                    _bodyData.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);

                    // An executive with Id 0 falls back to the header executive.
                    if (_bodyData.Executive.Id == 0)
                        _bodyData.Executive = _headerData.Executive;

                    _bodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;

                    // These optional attributes come last, so they override the bins, transferred
                    // location and quantities set earlier. AcceptedBinId and RejectedBinId follow
                    // StorageBinId and TransitBinId and win over them.
                    if (productsDataXEle.Attribute("TransitBinId") != null) { _bodyData.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("TransitBinId").Value); }
                    if (productsDataXEle.Attribute("StorageBinId") != null) { _bodyData.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("StorageBinId").Value); }
                    if (productsDataXEle.Attribute("TransferedLocationId") != null) { _bodyData.TransferedLocation = lh.GetCommonMstData(productsDataXEle.Attribute("TransferedLocationId").Value); }

                    if (productsDataXEle.Attribute("AcceptedBinId") != null) { _bodyData.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("AcceptedBinId").Value); }
                    if (productsDataXEle.Attribute("RejectedBinId") != null) { _bodyData.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("RejectedBinId").Value); }
                    if (productsDataXEle.Attribute("AcceptedQty") != null) { _bodyData.AcceptedQty = Convert.ToDecimal(productsDataXEle.Attribute("AcceptedQty").Value); }
                    if (productsDataXEle.Attribute("RejectedQty") != null) { _bodyData.RejectedQty = Convert.ToDecimal(productsDataXEle.Attribute("RejectedQty").Value); }

                    // With RMA enabled, every child element of the product line becomes an RMAData
                    // entry. SerialNo is required on each one; the other fields are optional.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (productsDataXEle.HasElements)
                        {
                            foreach (XElement rmaDataXEle in productsDataXEle.Elements())
                            {
                                RMAData _rmaData = new RMAData();
                                _rmaData.SerialNo = rmaDataXEle.Attribute("SerialNo").Value;
                                if (rmaDataXEle.Attribute("VoucherNo") != null) _rmaData.VoucherNo = rmaDataXEle.Attribute("VoucherNo").Value;
                                if (rmaDataXEle.Attribute("Date") != null) _rmaData.Date = rmaDataXEle.Attribute("Date").Value;
                                if (rmaDataXEle.Attribute("Details") != null) _rmaData.Details = rmaDataXEle.Attribute("Details").Value;
                                if (rmaDataXEle.Attribute("AgainstTransId") != null) _rmaData.AgainstTransId = Convert.ToInt64(rmaDataXEle.Attribute("AgainstTransId").Value);

                                _bodyData.RMADataSource.Add(_rmaData);
                            }
                        }
                    }
                    _bodyDataSource.Add(_bodyData);
                }
            }

            // Called once after the loop, even when no ProductsData element was found.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Copies margin and pricing details onto the body row whose RNo matches each
        /// ProductMarginDetailsData element, so _bodyDataSource must already be filled. Elements
        /// without a matching row are skipped. When several rows share an RNo, only the first is
        /// updated. Every such element must carry RNo.
        /// </summary>
        private void BodyFillingMarginDetailsValues(XElement productsXEle)
        {
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductMarginDetailsData")
                {
                    if (_bodyDataSource.Count > 0)
                    {
                        List<PurchaseVouchersBodyData> _bodyData = _bodyDataSource.Where(x => x.RNo.Equals(Convert.ToInt32(productsDataXEle.Attribute("RNo").Value))).ToList();
                        if (_bodyData.Count > 0)
                        {
                            if (productsDataXEle.Attribute("Rate") != null) _bodyData[0].PRate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                            if (productsDataXEle.Attribute("Add") != null)
                            {
                                _bodyData[0].RatioWithVAT = Convert.ToDecimal(productsDataXEle.Attribute("Add").Value);
                                // The Edit ratios are seeded only while _allocatedCostsDataSource
                                // is empty. AllocatedCostsFillingValues always leaves at least its
                                // blank row, so calling this method after it leaves
                                // EditRatioWithVAT and EditRatioWithoutVAT untouched.
                                if(_allocatedCostsDataSource.Count() == 0) _bodyData[0].EditRatioWithVAT = Convert.ToDecimal(productsDataXEle.Attribute("Add").Value);
                            }
                            if (productsDataXEle.Attribute("Less") != null)
                            {
                                _bodyData[0].RatioWithoutVAT = Convert.ToDecimal(productsDataXEle.Attribute("Less").Value);
                                if (_allocatedCostsDataSource.Count() == 0) _bodyData[0].EditRatioWithoutVAT = Convert.ToDecimal(productsDataXEle.Attribute("Less").Value);
                            }
                            if (productsDataXEle.Attribute("Margin") != null) _bodyData[0].ProfitPerc = Convert.ToDecimal(productsDataXEle.Attribute("Margin").Value);
                            if (productsDataXEle.Attribute("SalesRate") != null) _bodyData[0].SalesRate = Convert.ToDecimal(productsDataXEle.Attribute("SalesRate").Value);
                            // MarginAmt goes into SalesRateInCC only when transaction-level
                            // product attributes are enabled.
                            if (LoginUserOptions.EnableTransactionLevelProductAttributes)
                            {
                                if (productsDataXEle.Attribute("MarginAmt") != null)
                                { _bodyData[0].SalesRateInCC = Convert.ToDecimal(productsDataXEle.Attribute("MarginAmt").Value); }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds charges and deductions from ChargesDeductionsData elements, each built with the
        /// header date, exchange rate and tax class. AccountId, Charges, Deductions, ExecutiveId
        /// and LineInfo are required; the rate attributes are optional.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "ChargesDeductionsData")
                {
                    ChargesDeductionData _cData = new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "1");
                    _cData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    // Percentage is read from the SHEdCess attribute.
                    if (dataXele.Attribute("SHEdCess") != null) _cData.Percentage = Convert.ToDecimal(dataXele.Attribute("SHEdCess").Value);
                    _cData.Charges = Convert.ToDecimal(dataXele.Attribute("Charges").Value);
                    _cData.Deductions = Convert.ToDecimal(dataXele.Attribute("Deductions").Value);
                    if (dataXele.Attribute("VATRate") != null) _cData.VATRate = Convert.ToDecimal(dataXele.Attribute("VATRate").Value);
                    if (dataXele.Attribute("CSTRate") != null) _cData.CSTRate = Convert.ToDecimal(dataXele.Attribute("CSTRate").Value);
                    if (dataXele.Attribute("EdCessRate") != null) _cData.CessRate = Convert.ToDecimal(dataXele.Attribute("EdCessRate").Value);
                    // The executive is matched against ExecutiveList by Id. With no match the row
                    // keeps its default Executive, and with duplicates the first one is used.
                    List<CommonMstData> cmData = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();
                    if (cmData != null && cmData.Count > 0)
                    {
                        _cData.Executive = cmData[0];
                    }
                    _cData.LineInfo = dataXele.Attribute("LineInfo").Value;

                    _chargesDeductionDataSource.Add(_cData);
                }
            }
            // A blank row built from the same header values is appended even when no element
            // matched.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "1"));
        }

        /// <summary>
        /// Rebuilds other costs from OtherCostsData elements; AccountId, Amount, ExecutiveId and
        /// LineInfo are required.
        /// </summary>
        private void OtherCostsFillingValues(XElement headerXEle)
        {
            _otherCostsDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "OtherCostsData")
                {
                    OtherCostsData _ocData = new OtherCostsData();
                    _ocData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);                    
                    _ocData.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);

                    // This uses the same ExecutiveList lookup as the charges: without a match,
                    // Executive is left as constructed.
                    List<CommonMstData> cmData = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();
                    if (cmData != null && cmData.Count > 0)
                    {
                        _ocData.Executive = cmData[0];
                    }
                    _ocData.LineInfo = dataXele.Attribute("LineInfo").Value;
                    
                    _otherCostsDataSource.Add(_ocData);
                }
            }
            // The trailing blank row is appended whether or not any element matched.
            _otherCostsDataSource.Add(new OtherCostsData());
        }

        /// <summary>
        /// Rebuilds allocated costs. Each row stores the header exchange rate and its amount
        /// converted by it, so Amount 50 at rate 1.5 gives AmountInCC 75. IsVAT and IsBasis are
        /// integer flags that UpdateAllocatedCostsSummaryData tests for the value 1.
        /// </summary>
        private void AllocatedCostsFillingValues(XElement headerXEle)
        {
            _allocatedCostsDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "AllocatedCostsData")
                {
                    AllocatedCostData _acData = new AllocatedCostData();
                    _acData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    _acData.ExchangeRate = _headerData.ExchangeRate;
                    _acData.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);
                    _acData.AmountInCC = _acData.Amount * _headerData.ExchangeRate;
                    _acData.IsVAT = Convert.ToInt32(dataXele.Attribute("IsVAT").Value);
                    _acData.IsBasis = Convert.ToInt32(dataXele.Attribute("IsBasis").Value);

                    _allocatedCostsDataSource.Add(_acData);
                }
            }
            // This blank row keeps the list non-empty, which decides the Edit ratio check in
            // BodyFillingMarginDetailsValues.
            _allocatedCostsDataSource.Add(new AllocatedCostData());
        }

        /// <summary>
        /// Rebuilds import costs using the header date and tax class. ContraAccount is looked up
        /// from the ExecutiveId attribute, and AccountId, ExecutiveId and Amount are required.
        /// </summary>
        private void ImportCostsFillingValues(XElement headerXEle)
        {
            _importCostsDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "ImportCostsData")
                {
                    ImportCostData _icData = new ImportCostData();
                    _icData.Date = _headerData.Date;
                    _icData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    _icData.TaxClass = _headerData.TaxClass;
                    _icData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("ExecutiveId").Value);
                    _icData.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);
                    _icData.AmountInCC = _icData.Amount * _headerData.ExchangeRate;
                    if (dataXele.Attribute("VATRate") != null) _icData.VATRate = Convert.ToDecimal(dataXele.Attribute("VATRate").Value);
                    if (dataXele.Attribute("CSTRate") != null) _icData.CSTRate = Convert.ToDecimal(dataXele.Attribute("CSTRate").Value);
                    if (dataXele.Attribute("EdCessRate") != null) _icData.CessRate = Convert.ToDecimal(dataXele.Attribute("EdCessRate").Value);

                    _importCostsDataSource.Add(_icData);
                }
            }
            _importCostsDataSource.Add(new ImportCostData());
        }

        /// <summary>
        /// Totals every allocated cost row, including the blank one, and derives the two ratios
        /// from the first IsVAT row and the first IsBasis row. For example, basis 100, VAT 20 and
        /// another 30 in company currency give AmountInCC 150. RatioWithVAT is then 150/100 = 1.5,
        /// and RatioWithoutVAT is (150 - 20)/100 = 1.3.
        /// </summary>
        public void UpdateAllocatedCostsSummaryData()
        {
            // Amount is summed from Amount and AmountInCC from AmountInCC.
            _allocatedCostsSummaryData.Amount = _allocatedCostsDataSource.Sum(x => x.Amount);
            _allocatedCostsSummaryData.AmountInCC = _allocatedCostsDataSource.Sum(x => x.AmountInCC);
            List<AllocatedCostData> _vat = _allocatedCostsDataSource.Where(x => x.IsVAT.Equals(1)).ToList();
            List<AllocatedCostData> _basis = _allocatedCostsDataSource.Where(x => x.IsBasis.Equals(1)).ToList();
            if (_vat != null && _vat.Count > 0 && _basis != null && _basis.Count > 0)
            {
                // The basis row must have a nonzero AmountInCC; a zero raises
                // DivideByZeroException.
                _allocatedCostsSummaryData.RatioWithVAT = _allocatedCostsSummaryData.AmountInCC / _basis[0].AmountInCC;
                _allocatedCostsSummaryData.RatioWithoutVAT = (_allocatedCostsSummaryData.AmountInCC - _vat[0].AmountInCC) / _basis[0].AmountInCC;
            }
            else
            {
                _allocatedCostsSummaryData.RatioWithVAT = decimal.Zero;
                _allocatedCostsSummaryData.RatioWithoutVAT = decimal.Zero;
            }
        }
        
        /// <summary>
        /// Sets the footer TCS amount from TCSData elements without resetting it first. When
        /// several elements carry InstallmentAmount the last one wins; with none, the previous
        /// amount stays.
        /// </summary>
        public void TCSFillingValues(XElement headerXEle)
        {
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "TCSData")
                {
                    if (dataXele.Attribute("InstallmentAmount") != null) _footerData.TCSAmount = Convert.ToDecimal(dataXele.Attribute("InstallmentAmount").Value);
                }
            }
        }

        /// <summary>
        /// Loads footer totals from SummaryData elements; Charges, Deductions and RoundoffTypeId
        /// are required. Each optional attribute overwrites its footer field only when present, so
        /// absent ones keep earlier values. Several SummaryData elements are applied in order, and
        /// the last one wins.
        /// </summary>
        private void SummaryFillingProcess(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    _footerData.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    _footerData.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);

                    // The roundoff type is matched by Id in roundoffTypeList; without a match the
                    // footer keeps its current type.
                    List<MstType> rfrTypeCList = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();
                    if (rfrTypeCList != null && rfrTypeCList.Count > 0)
                    {
                        _footerData.RoundoffType = rfrTypeCList[0];
                    }

                    if (dataXEle.Attribute("BillDiscRate") != null)
                    {
                        _footerData.BillDiscRate = Convert.ToDecimal(dataXEle.Attribute("BillDiscRate").Value);
                    }

                    if (dataXEle.Attribute("BillDisc") != null)
                    {
                        _footerData.BillDisc = Convert.ToDecimal(dataXEle.Attribute("BillDisc").Value);
                    }

                    if (dataXEle.Attribute("Adjusted") != null)
                    {
                        _footerData.Adjusted = Convert.ToDecimal(dataXEle.Attribute("Adjusted").Value);
                    }

                    if (dataXEle.Attribute("TDS") != null)
                    {
                        _footerData.TDSAmounttoDeduct = Convert.ToDecimal(dataXEle.Attribute("TDS").Value);
                    }

                    if (dataXEle.Attribute("Roundoff") != null)
                    {
                        _footerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);
                    }

                    if (dataXEle.Attribute("Balance") != null)
                    {
                        _footerData.Balance = Convert.ToDecimal(dataXEle.Attribute("Balance").Value);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds payments from AccountsData elements, and every attribute read here is required.
        /// InstrumentDate is parsed by Convert.ToDateTime using the current culture. Each row, the
        /// trailing blank one included, is built with the header exchange rate.
        /// </summary>
        private void PaymentsDataFillingProcess(XElement headerXEle)
        {
            _paymentsDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "AccountsData")
                {
                    PaymentsData _pData = new PaymentsData(_headerData.ExchangeRate);
                    _pData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("ContraAccountId").Value);
                    _pData.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);
                    _pData.InstrumentType = dataXele.Attribute("InstrumentType").Value;
                    _pData.InstrumentNo = dataXele.Attribute("InstrumentNo").Value;
                    _pData.InstrumentDate = Convert.ToDateTime(dataXele.Attribute("InstrumentDate").Value);
                    _pData.InstrumentDetails = dataXele.Attribute("InstrumentDetails").Value;
                    _pData.Executive = lh.GetCommonMstData(dataXele.Attribute("ExecutiveId").Value);
                    _pData.LineInfo = dataXele.Attribute("LineInfo").Value;

                    _paymentsDataSource.Add(_pData);
                }
            }
            _paymentsDataSource.Add(new PaymentsData(_headerData.ExchangeRate));
        }
    }
}
