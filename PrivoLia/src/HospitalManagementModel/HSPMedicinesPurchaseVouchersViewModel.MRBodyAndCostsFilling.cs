/*
 * Rebuilds a purchase voucher's in-memory state from XML: product body rows, their margin details,
 * charges and deductions, other, allocated and import costs, footer summary values and payments.
 * Each filler walks the direct children of the element it is given, keeps only children with one
 * specific name, turns id attributes into master-data objects through lh, and writes the results
 * into the view model's collections or footer. _headerData is shared by all of them: it supplies
 * the date, exchange rate and tax class, and the fallback values for ids that resolve to 0, so it
 * must be filled before any of these run. Body rows must exist before margin details are applied.
 * Filling allocated costs first changes which ratios the margin step sets.
 */
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        /// <summary>
        /// Builds one body row for each ProductsData child of productsXEle and appends it to
        /// _bodyDataSource, then calls AddNewRowToTheDataGridWithHeaderMstValues once. Every row
        /// gets pendingType stored as its int value. Numbers and dates are parsed with Convert, so
        /// they follow the current culture.
        /// </summary>
        public void BodyFillingValuesForMR(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, TalleTor.LandevelEnums.PendingType pendingType)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // With clearingRequired false, only the last existing row is dropped and the new
                // rows are appended after the rest. The list must then hold at least one row,
                // because Count - 1 on an empty list is -1.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            // Required attributes on each ProductsData element are ProductId, BinId, RNo,
            // LocationId, ContraAccountId, UnitId, DueDate, CF, MRP, Rate, DiscRate, Disc,
            // ExecutiveId and LineInfo. Qty is also required when PendingBalanceQty is absent or
            // not positive. A missing required attribute makes .Value throw
            // NullReferenceException.
            foreach (XElement dataXele in productsXEle.Elements())
            {
                if (dataXele.Name.ToString() == "ProductsData")
                {
                    MedicinesPurchaseVouchersBodyData bodyData = new MedicinesPurchaseVouchersBodyData(this);
                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("ProductId").Value);
                    // Both bins start from BinId and are overridden later, with the last
                    // assignment winning. The order is: the matching acceptedRejectedXele entry,
                    // then TransitBinId and StorageBinId, then RejectedBinId and AcceptedBinId on
                    // the row itself.
                    bodyData.TransitBin = lh.GetCommonMstData(dataXele.Attribute("BinId").Value);
                    bodyData.StorageBin = lh.GetCommonMstData(dataXele.Attribute("BinId").Value);

                    bodyData.RNo = Convert.ToInt32(dataXele.Attribute("RNo").Value);
                    // TransferedLocation keeps LocationId unless a TransferedLocationId attribute
                    // replaces it near the end. Location falls back to the header's location when
                    // the lookup yields Id 0.
                    bodyData.TransferedLocation = lh.GetCommonMstData(dataXele.Attribute("LocationId").Value);
                    bodyData.Location = lh.GetCommonMstData(dataXele.Attribute("LocationId").Value);

                    if (bodyData.Location.Id == 0)
                    {
                        bodyData.Location = _headerData.Location;
                    }

                    // Attribute data is looked up by the resolved product's Id, so ProductId must
                    // resolve to a product object before this point.
                    PrivoLia.ItemAttributesData mstAttributeData = _mph.GetMstAttributesDataByGivenId(bodyData.Product.Id);
                    bodyData.ProCategory = mstAttributeData.Category;

                    if (dataXele.Attribute("Narration3") != null) bodyData.ConsignmentNo = dataXele.Attribute("Narration3").Value;
                    if (dataXele.Attribute("Narration2") != null) bodyData.PartNo2 = dataXele.Attribute("Narration2").Value;
                    if (dataXele.Attribute("AreaId") != null) bodyData.Brand = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AreaId").Value);
                    if (dataXele.Attribute("BeatId") != null) bodyData.Category = lh.GetCommonMstData(dataXele.Attribute("BeatId").Value);
                    // RouteId is read twice. It fills SubCategory here and Reason a few lines
                    // below, so both always come from the same id.
                    if (dataXele.Attribute("RouteId") != null) bodyData.SubCategory = lh.GetCommonMstData(dataXele.Attribute("RouteId").Value);
                    if (dataXele.Attribute("ColorId") != null) bodyData.Color = lh.GetCommonMstData(dataXele.Attribute("ColorId").Value);
                    if (dataXele.Attribute("SizeId") != null) bodyData.Size = lh.GetCommonMstData(dataXele.Attribute("SizeId").Value);

                    CommonMstData contraAcc = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("ContraAccountId").Value);
                    // The looked-up contra account is checked against ContraAccountList. If the
                    // result has Id 0, the header's contra account is fetched again by its id and
                    // used instead.
                    bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAcc, ContraAccountList);

                    if (dataXele.Attribute("RouteId") != null)
                    {
                        bodyData.Reason = lh.GetCommonMstData(dataXele.Attribute("RouteId").Value);
                    }

                    if (bodyData.ContraAccount.Id == 0)
                    {
                        bodyData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
                    }

                    bodyData.Unit = lh.GetCommonMstData(dataXele.Attribute("UnitId").Value);

                    bodyData.PendingTypeId = Convert.ToInt32(pendingType);
                    bodyData.DueDate = Convert.ToDateTime(dataXele.Attribute("DueDate").Value);

                    if(acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        // Entries are matched by RNo. Every child of acceptedRejectedXele must
                        // carry RNo, or the parse throws. If several entries share the row's RNo,
                        // each is applied in turn, so the last one wins.
                        List<XElement> temp = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(bodyData.RNo)).ToList();
                        foreach(XElement x in temp)
                        {
                            bodyData.AcceptedQty = Convert.ToDecimal(x.Attribute("AcceptedQty").Value);
                            bodyData.RejectedQty = Convert.ToDecimal(x.Attribute("RejectedQty").Value);
                            bodyData.StorageBin = lh.GetCommonMstData(x.Attribute("AcceptedBinId").Value);
                            bodyData.TransitBin = lh.GetCommonMstData(x.Attribute("RejectedBinId").Value);

                        }
                    }

                    // Balance is computed from the header's branch, location and bin, not the
                    // row's own bins. When both StorageBin and AcceptedBin are set on the header,
                    // the AcceptedBin result below replaces this one.
                    if (_headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
                    {
                        bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);
                    }

                    if (_headerData.AcceptedBin != null && _headerData.AcceptedBin.Id > 0)
                    {
                        bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.AcceptedBin.Id, bodyData.Product);
                    }

                    if (dataXele.Attribute("PendingVNo") != null)
                    {
                        bodyData.PendingVNo = dataXele.Attribute("PendingVNo").Value;
                    }

                    if (dataXele.Attribute("PendingVNoDate") != null)
                    {
                        bodyData.PendingVDate = Convert.ToDateTime(dataXele.Attribute("PendingVNoDate").Value);
                        bodyData.PendingDate = dataXele.Attribute("PendingVNoDate").Value;
                    }

                    if (dataXele.Attribute("RefBillNo") != null)
                    {
                        bodyData.PendingRefBillNo = dataXele.Attribute("RefBillNo").Value;
                    }

                    if (dataXele.Attribute("RefBillDate") != null)
                    {
                        bodyData.PendingRefBillDate = dataXele.Attribute("RefBillDate").Value;
                    }
                    // CF must be read before the pending quantities below, because both are
                    // divided by it. For example, PendingQty 24 with CF 12 gives 2. A CF of 0
                    // throws DivideByZeroException when either pending attribute is present.
                    bodyData.CF = Convert.ToDecimal(dataXele.Attribute("CF").Value);
                    if (dataXele.Attribute("PendingQty") != null)
                    {
                        bodyData.PendingQty = Convert.ToDecimal(dataXele.Attribute("PendingQty").Value) / bodyData.CF;
                    }

                    if (dataXele.Attribute("PendingBalanceQty") != null)
                    {
                        bodyData.PendingBalanceQty = Convert.ToDecimal(dataXele.Attribute("PendingBalanceQty").Value) / bodyData.CF;
                    }

                    if (dataXele.Attribute("PendingId") != null)
                    {
                        bodyData.PendingId = Convert.ToInt64(dataXele.Attribute("PendingId").Value);
                    }

                    // This assignment replaces any AcceptedQty taken from acceptedRejectedXele
                    // above. A positive PendingBalanceQty wins: for example, 36 with CF 12 gives
                    // 3. Otherwise the raw Qty attribute is used, and it is not divided by CF. A
                    // row-level AcceptedQty attribute further down still overrides both.
                    if (bodyData.PendingBalanceQty > 0)
                    {
                        bodyData.AcceptedQty = bodyData.PendingBalanceQty;
                    }
                    else
                    {
                        bodyData.AcceptedQty = Convert.ToDecimal(dataXele.Attribute("Qty").Value);
                    }

                    bodyData.MRP = Convert.ToDecimal(dataXele.Attribute("MRP").Value);
                    bodyData.Rate = Convert.ToDecimal(dataXele.Attribute("Rate").Value);
                    // Gross uses the row's Qty property as it stands at this point, times Rate.
                    // The CC values scale by the header ExchangeRate: for example, Gross 100 at
                    // rate 3.5 gives GrossInCC 350.
                    bodyData.Gross = bodyData.Qty * bodyData.Rate;
                    bodyData.GrossInCC = bodyData.Gross * _headerData.ExchangeRate;
                    bodyData.DiscRate = Convert.ToDecimal(dataXele.Attribute("DiscRate").Value);
                    bodyData.Disc = Convert.ToDecimal(dataXele.Attribute("Disc").Value);
                    bodyData.DiscInCC = bodyData.Disc * _headerData.ExchangeRate;
                    bodyData.DueDate = Convert.ToDateTime(dataXele.Attribute("DueDate").Value);

                    if (dataXele.Attribute("ServiceTaxRate") != null)
                    {
                        bodyData.STRate = Convert.ToDecimal(dataXele.Attribute("ServiceTaxRate").Value);
                    }

                    if (dataXele.Attribute("EdCessRate") != null)
                    {
                        bodyData.EdCessRate = Convert.ToDecimal(dataXele.Attribute("EdCessRate").Value);
                    }

                    if (dataXele.Attribute("SHEdCessRate") != null)
                    {
                        bodyData.SHEdCessRate = Convert.ToDecimal(dataXele.Attribute("SHEdCessRate").Value);
                    }

                    if (dataXele.Attribute("VATRate") != null)
                    {
                        bodyData.VATRate = Convert.ToDecimal(dataXele.Attribute("VATRate").Value);
                    }

                    // VAT and Net are read from the row after the rates above are assigned. Their
                    // CC figures are those values times the header ExchangeRate.
                    bodyData.VATInCC = bodyData.VAT * _headerData.ExchangeRate;

                    if (dataXele.Attribute("CSTRate") != null)
                    {
                        bodyData.CSTRate = Convert.ToDecimal(dataXele.Attribute("CSTRate").Value);
                    }
                    bodyData.NetInCC = bodyData.Net * _headerData.ExchangeRate;
                    bodyData.Executive = lh.GetCommonMstData(dataXele.Attribute("ExecutiveId").Value);
                    // An ExecutiveId that resolves to Id 0 falls back to the header's executive.
                    if (bodyData.Executive.Id == 0)
                    {
                        bodyData.Executive = _headerData.Executive;
                    }
                    bodyData.LineInfo = dataXele.Attribute("LineInfo").Value;
                    if (dataXele.Attribute("TransitBinId") != null)
                    {
                        bodyData.TransitBin = lh.GetCommonMstData(dataXele.Attribute("TransitBinId").Value);
                    }

                    if (dataXele.Attribute("StorageBinId") != null)
                    {
                        bodyData.StorageBin = lh.GetCommonMstData(dataXele.Attribute("StorageBinId").Value);
                    }

                    if (dataXele.Attribute("TransferedLocationId") != null)
                    {
                        bodyData.TransferedLocation = lh.GetCommonMstData(dataXele.Attribute("TransferedLocationId").Value);
                    }

                    // These run after TransitBinId and StorageBinId, so a row that has both kinds
                    // of attribute ends with the accepted and rejected bins.
                    if (dataXele.Attribute("AcceptedBinId") != null)
                    {
                        bodyData.StorageBin = lh.GetCommonMstData(dataXele.Attribute("AcceptedBinId").Value);
                    }

                    if (dataXele.Attribute("RejectedBinId") != null)
                    {
                        bodyData.TransitBin = lh.GetCommonMstData(dataXele.Attribute("RejectedBinId").Value);
                    }

                    // Row-level AcceptedQty and RejectedQty are applied last and override every
                    // earlier quantity choice.
                    if (dataXele.Attribute("AcceptedQty") != null)
                    {
                        bodyData.AcceptedQty = Convert.ToDecimal(dataXele.Attribute("AcceptedQty").Value);
                    }
                    if (dataXele.Attribute("RejectedQty") != null)
                    {
                        bodyData.RejectedQty = Convert.ToDecimal(dataXele.Attribute("RejectedQty").Value);
                    }

                    if (LoginUserOptions.EnableRMA)
                    {
                        // With RMA enabled, every child element of the row is read as an RMA entry
                        // whatever its name. SerialNo is required on each one, and the other
                        // attributes are optional.
                        if (dataXele.HasElements)
                        {
                            foreach (XElement rmaXEle in dataXele.Elements())
                            {
                                PrivoLia.TransactionsModel.RMAData rmaData = new PrivoLia.TransactionsModel.RMAData();
                                rmaData.SerialNo = rmaXEle.Attribute("SerialNo").Value;
                                if (rmaXEle.Attribute("VoucherNo") != null) rmaData.VoucherNo = rmaXEle.Attribute("VoucherNo").Value;
                                if (rmaXEle.Attribute("Date") != null) rmaData.Date = rmaXEle.Attribute("Date").Value;
                                if (rmaXEle.Attribute("Details") != null) rmaData.Details = rmaXEle.Attribute("Details").Value;
                                if (rmaXEle.Attribute("AgainstTransId") != null) rmaData.AgainstTransId = Convert.ToInt64(rmaXEle.Attribute("AgainstTransId").Value);
                                bodyData.RMADataSource.Add(rmaData);
                            }
                        }
                    }

                    _bodyDataSource.Add(bodyData);
                }
            }

            // Runs once after all rows are appended, including when no ProductsData element was
            // found.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Applies ProductMarginDetailsData children to body rows with the same RNo. Rows must
        /// already be filled, because with an empty _bodyDataSource nothing is done.
        /// </summary>
        void BodyFillingMarginDetailsValues(XElement productsXEle)
        {
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductMarginDetailsData")
                {
                    if (_bodyDataSource.Count > 0)
                    {
                        // The element's RNo is parsed again for each row compared. Only the first
                        // matching row is updated, and elements with no matching row are skipped.
                        List<MedicinesPurchaseVouchersBodyData> temp = _bodyDataSource.Where(x => x.RNo.Equals(Convert.ToInt32(productsDataXEle.Attribute("RNo").Value))).ToList();
                        if (temp.Count > 0)
                        {
                            if (productsDataXEle.Attribute("Rate") != null) temp[0].PRate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                            if (productsDataXEle.Attribute("Add") != null)
                            {
                                temp[0].RatioWithVAT = Convert.ToDecimal(productsDataXEle.Attribute("Add").Value);
                                // The Edit ratios are copied only while the allocated-costs list
                                // is empty. AllocatedCostsFillingValues always leaves at least its
                                // trailing entry, so if it runs before this method, the Edit
                                // ratios are not set here.
                                if (_allocatedCostsDataSource.Count().Equals(0)) temp[0].EditRatioWithVAT = Convert.ToDecimal(productsDataXEle.Attribute("Add").Value);
                            }
                            if (productsDataXEle.Attribute("Less") != null)
                            {
                                temp[0].RatioWithoutVAT = Convert.ToDecimal(productsDataXEle.Attribute("Less").Value);
                                if (_allocatedCostsDataSource.Count().Equals(0)) temp[0].EditRatioWithoutVAT = Convert.ToDecimal(productsDataXEle.Attribute("Less").Value);
                            }
                            if (productsDataXEle.Attribute("Margin") != null) temp[0].ProfitPerc = Convert.ToDecimal(productsDataXEle.Attribute("Margin").Value);
                            if (productsDataXEle.Attribute("SalesRate") != null) temp[0].SalesRate = Convert.ToDecimal(productsDataXEle.Attribute("SalesRate").Value);
                            if (LoginUserOptions.EnableTransactionLevelProductAttributes)
                            {
                                // MarginAmt is stored as SalesRateInCC only when transaction-level
                                // product attributes are enabled. Otherwise the attribute is
                                // ignored.
                                if (productsDataXEle.Attribute("MarginAmt") != null)
                                {
                                    temp[0].SalesRateInCC = Convert.ToDecimal(productsDataXEle.Attribute("MarginAmt").Value);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces _chargesDeductionDataSource with one entry per ChargesDeductionsData child,
        /// plus a trailing entry built from header values. AccountId, Charges, Deductions and
        /// LineInfo are required.
        /// </summary>
        void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "ChargesDeductionsData")
                {
                    // Each entry is constructed from the header's Date, ExchangeRate and TaxClass,
                    // so the header must be filled before this runs.
                    PrivoLia.TransactionsModel.ChargesDeductionData chargesDeductionData = new PrivoLia.TransactionsModel.ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "1");
                    chargesDeductionData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    // The SHEdCess attribute feeds Percentage, while EdCessRate feeds CessRate
                    // below.
                    if (dataXele.Attribute("SHEdCess") != null) chargesDeductionData.Percentage = Convert.ToDecimal(dataXele.Attribute("SHEdCess").Value);
                    chargesDeductionData.Charges = Convert.ToDecimal(dataXele.Attribute("Charges").Value);
                    chargesDeductionData.Deductions = Convert.ToDecimal(dataXele.Attribute("Deductions").Value);
                    if (dataXele.Attribute("VATRate") != null) chargesDeductionData.VATRate = Convert.ToDecimal(dataXele.Attribute("VATRate").Value);
                    if (dataXele.Attribute("CSTRate") != null) chargesDeductionData.CSTRate = Convert.ToDecimal(dataXele.Attribute("CSTRate").Value);
                    if (dataXele.Attribute("EdCessRate") != null) chargesDeductionData.CessRate = Convert.ToDecimal(dataXele.Attribute("EdCessRate").Value);

                    // ExecutiveId is parsed inside the lambda, so it is evaluated only when
                    // ExecutiveList has items. With no match, Executive keeps whatever the
                    // constructor set.
                    List<CommonMstData> temp = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();
                    if (temp != null && temp.Count > 0)
                    {
                        chargesDeductionData.Executive = temp[0];
                    }
                    chargesDeductionData.LineInfo = dataXele.Attribute("LineInfo").Value;
                    _chargesDeductionDataSource.Add(chargesDeductionData);
                }
            }
            // The list always ends with this extra entry, whether or not the XML held any charges.
            _chargesDeductionDataSource.Add(new PrivoLia.TransactionsModel.ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "1"));
        }

        /// <summary>
        /// Replaces _otherCostsDataSource with one entry per OtherCostsData child, where AccountId,
        /// Amount and LineInfo are required. The executive is matched against ExecutiveList in the
        /// same way as for charges, and a default entry is appended at the end.
        /// </summary>
        void OtherCostsFillingValues(XElement headerXEle)
        {
            _otherCostsDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "OtherCostsData")
                {
                    PrivoLia.TransactionsModel.OtherCostsData otherData = new PrivoLia.TransactionsModel.OtherCostsData();
                    otherData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    otherData.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);

                    List<CommonMstData> temp = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();
                    if (temp != null && temp.Count > 0)
                    {
                        otherData.Executive = temp[0];
                    }
                    otherData.LineInfo = dataXele.Attribute("LineInfo").Value;
                    _otherCostsDataSource.Add(otherData);
                }
            }
            _otherCostsDataSource.Add(new PrivoLia.TransactionsModel.OtherCostsData());
        }

        /// <summary>
        /// Replaces _allocatedCostsDataSource with one entry per AllocatedCostsData child and
        /// always appends a default entry, so the list is never empty afterwards.
        /// </summary>
        void AllocatedCostsFillingValues(XElement headerXEle)
        {
            _allocatedCostsDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "AllocatedCostsData")
                {
                    AllocatedCostData allocatedData = new AllocatedCostData();
                    allocatedData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    allocatedData.ExchangeRate = _headerData.ExchangeRate;
                    allocatedData.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);
                    // AmountInCC is Amount times the header ExchangeRate: for example, 200 at 1.5
                    // gives 300.
                    allocatedData.AmountInCC = allocatedData.Amount * _headerData.ExchangeRate;
                    // UpdateAllocatedCostsSummaryData picks rows whose IsVAT or IsBasis equals 1,
                    // so any other value leaves a row out of the ratio calculation.
                    allocatedData.IsVAT = Convert.ToInt32(dataXele.Attribute("IsVAT").Value);
                    allocatedData.IsBasis = Convert.ToInt32(dataXele.Attribute("IsBasis").Value);
                    _allocatedCostsDataSource.Add(allocatedData);
                }
            }
            // This trailing entry is also included in the sums that
            // UpdateAllocatedCostsSummaryData computes.
            _allocatedCostsDataSource.Add(new AllocatedCostData());
        }

        /// <summary>
        /// Replaces _importCostsDataSource with one entry per ImportCostsData child, taking the
        /// date and tax class from the header, and appends a default entry at the end.
        /// </summary>
        void ImportCostsFillingValues(XElement headerXEle)
        {
            _importCostsDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "ImportCostsData")
                {
                    ImportCostData importData = new ImportCostData();
                    importData.Date = _headerData.Date;
                    importData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    importData.TaxClass = _headerData.TaxClass;
                    // ContraAccount is resolved from the ExecutiveId attribute through the
                    // master-data lookup.
                    importData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("ExecutiveId").Value);
                    importData.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);
                    importData.AmountInCC = importData.Amount * _headerData.ExchangeRate;
                    if (dataXele.Attribute("VATRate") != null) importData.VATRate = Convert.ToDecimal(dataXele.Attribute("VATRate").Value);
                    if (dataXele.Attribute("CSTRate") != null) importData.CSTRate = Convert.ToDecimal(dataXele.Attribute("CSTRate").Value);
                    if (dataXele.Attribute("EdCessRate") != null) importData.CessRate = Convert.ToDecimal(dataXele.Attribute("EdCessRate").Value);
                    _importCostsDataSource.Add(importData);
                }
            }
            _importCostsDataSource.Add(new ImportCostData());
        }

        /// <summary>
        /// Amount sums Amount and AmountInCC sums AmountInCC. Ratios use only the first VAT-flagged
        /// and first basis-flagged rows. Example: total 300, basis 200, VAT 60 gives 1.5 with VAT
        /// and 1.2 without. A basis row with AmountInCC 0 throws DivideByZeroException. Without
        /// both kinds of row, both ratios are 0.
        /// </summary>
        public void UpdateAllocatedCostsSummaryData()
        {
            _allocatedCostsSummaryData.Amount = _allocatedCostsDataSource.Sum(x => x.Amount);
            _allocatedCostsSummaryData.AmountInCC = _allocatedCostsDataSource.Sum(x => x.AmountInCC);
            List<AllocatedCostData> temp1 = _allocatedCostsDataSource.Where(x => x.IsVAT.Equals(1)).ToList();
            List<AllocatedCostData> temp2 = _allocatedCostsDataSource.Where(x => x.IsBasis.Equals(1)).ToList();

            if (temp1 != null && temp1.Count > 0 && temp2 != null && temp2.Count > 0)
            {
                _allocatedCostsSummaryData.RatioWithVAT = _allocatedCostsSummaryData.AmountInCC / temp2[0].AmountInCC;
                _allocatedCostsSummaryData.RatioWithoutVAT = (_allocatedCostsSummaryData.AmountInCC - temp1[0].AmountInCC) / temp2[0].AmountInCC;
            }
            else
            {
                _allocatedCostsSummaryData.RatioWithVAT = 0;
                _allocatedCostsSummaryData.RatioWithoutVAT = 0;
            }
        }

        /// <summary>
        /// Copies SummaryData attributes into _footerData. Nothing is cleared, so optional
        /// attributes that are absent keep their earlier footer values. If several SummaryData
        /// elements exist, the later ones overwrite the earlier ones.
        /// </summary>
        private void SummaryFillingProcess(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    _footerData.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    _footerData.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);
                    // RoundoffTypeId is parsed only while roundoffTypeList has items. With no
                    // match, RoundoffType is left unchanged.
                    List<MstType> temp = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();
                    if (temp != null && temp.Count > 0)
                    {
                        _footerData.RoundoffType = temp[0];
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
        /// Replaces _paymentsDataSource with one entry per AccountsData child and a trailing entry
        /// built with the header ExchangeRate. ContraAccountId, Amount, the four Instrument
        /// attributes, ExecutiveId and LineInfo are all required.
        /// </summary>
        void PaymentsDataFillingProcess(XElement headerXEle)
        {
            _paymentsDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "AccountsData")
                {
                    PrivoLia.TransactionsModel.PaymentsData pData = new PrivoLia.TransactionsModel.PaymentsData(_headerData.ExchangeRate);
                    pData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("ContraAccountId").Value);
                    pData.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);
                    pData.InstrumentType = dataXele.Attribute("InstrumentType").Value;
                    pData.InstrumentNo = dataXele.Attribute("InstrumentNo").Value;
                    pData.InstrumentDate = Convert.ToDateTime(dataXele.Attribute("InstrumentDate").Value);
                    pData.InstrumentDetails = dataXele.Attribute("InstrumentDetails").Value;
                    // Unlike charges and other costs, the executive here comes from a lookup by id
                    // rather than a match in ExecutiveList.
                    pData.Executive = lh.GetCommonMstData(dataXele.Attribute("ExecutiveId").Value);
                    pData.LineInfo = dataXele.Attribute("LineInfo").Value;
                    _paymentsDataSource.Add(pData);
                }
            }
            _paymentsDataSource.Add(new PrivoLia.TransactionsModel.PaymentsData(_headerData.ExchangeRate));
        }
    }
}
