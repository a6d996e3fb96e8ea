/*
 * Loads a saved or copied pharmacy sales voucher from XML into the view model's collections.
 * BodyFillingValues turns each ProductsData element into an HSPMedicinesSalesBodyData row. Master
 * IDs are resolved through lh, pending quantities are adjusted by the conversion factor, and
 * accepted and rejected quantities are merged by row number. RMA barcodes and an optional barcode
 * filter are applied before each row is added. CollectionsFillingValuesForCopyVNo fills the header
 * and footer totals, and ChargesDeductionsFillingValues rebuilds the charges grid. Both grids end
 * with a fresh row appended after loading.
 */
namespace PrivoLia.HospitalManagementModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;

    public partial class HSPMedicinesSalesViewModel
    {
        /// <summary>
        /// Builds grid rows from productsXEle. When ClearingRequired is false, the new rows are
        /// appended to the existing ones. acceptedRejectedXele may be null. notCopyVNo decides
        /// whether stored tax rates and bill discount are copied or the sales rate is looked up
        /// again.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, PendingType pendingType, bool notCopyVNo)
        {
            // With clearing, every existing row is dropped. Otherwise only the last row is
            // removed, and a new last row is added at the end by
            // AddNewRowToTheDataGridWithHeaderMstValues.
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Indexes Count - 1, so the source must hold at least one row when
                // ClearingRequired is false.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // RNo counts every child element, not only ProductsData ones. RNo1 is therefore the
            // 1-based position among all children, and it is the value matched against the RNo
            // attribute of the accepted and rejected records.
            int RNo = 0;
            foreach (XElement element in productsXEle.Elements())
            {
                int j;
                int RNo1 = ++RNo;
                if (element.Name.ToString() == "ProductsData")
                {
                    var bodyData = new HSPMedicinesSalesBodyData(this);
                    // Under RMA, only the first child element is read because of the break.
                    // Several of the values set here are replaced further down when the row
                    // element has its own attribute. Color, Size and Brand are always replaced.
                    // Category, SubCategory, Rack, StyleNo, ConsignmentNo and PartNo2 are replaced
                    // when the matching attribute exists.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (element.HasElements)
                        {
                            foreach (var item in element.Elements())
                            {
                                if (item.Attribute("ColorId") != null)
                                    bodyData.Color = lh.GetCommonMstData(item.Attribute("ColorId").Value);
                                if (item.Attribute("SizeId") != null)
                                    bodyData.Size = lh.GetCommonMstData(item.Attribute("SizeId").Value);
                                if (item.Attribute("BrandId") != null)
                                    bodyData.Brand = lh.GetCommonMstData(item.Attribute("BrandId").Value);
                                if (item.Attribute("CategoryId") != null)
                                    bodyData.Category = lh.GetCommonMstData(item.Attribute("CategoryId").Value);
                                if (item.Attribute("SubCategoryId") != null)
                                    bodyData.SubCategory = lh.GetCommonMstData(item.Attribute("SubCategoryId").Value);
                                if (item.Attribute("ConsignmentNo") != null)
                                    bodyData.ConsignmentNo = item.Attribute("ConsignmentNo").Value;
                                if (item.Attribute("PartNo2") != null)
                                    bodyData.PartNo2 = item.Attribute("PartNo2").Value;
                                if (item.Attribute("PRate") != null)
                                {
                                    bodyData.PRate = Convert.ToDecimal(item.Attribute("PRate").Value);
                                }
                                if (item.Attribute("SalesRate") != null)
                                {
                                    bodyData.SalesRate = Convert.ToDecimal(item.Attribute("SalesRate").Value);
                                }
                                if (item.Attribute("RatioWithVAT") != null)
                                {
                                    bodyData.RatioWithVAT = Convert.ToDecimal(item.Attribute("RatioWithVAT").Value);
                                }
                                if (item.Attribute("RatioWithoutVAT") != null)
                                {
                                    bodyData.RatioWithoutVAT = Convert.ToDecimal(item.Attribute("RatioWithoutVAT").Value);
                                }
                                if (item.Attribute("CurrencyId") != null)
                                {
                                    bodyData.CurrencyId = Convert.ToInt64(item.Attribute("CurrencyId").Value);
                                }
                                if (item.Attribute("ExchangeRate") != null)
                                {
                                    bodyData.ExchangeRate = Convert.ToDecimal(item.Attribute("ExchangeRate").Value);
                                }
                                if (item.Attribute("RackId") != null)
                                    bodyData.Rack = lh.GetCommonMstData(item.Attribute("RackId").Value);
                                if (item.Attribute("StyleNo") != null)
                                    bodyData.StyleNo = item.Attribute("StyleNo").Value;
                                if (item.Attribute("UPLUG") != null)
                                    bodyData.UPLUG = Convert.ToInt32(item.Attribute("UPLUG").Value);
                                break;
                            }
                        }
                    }

                    if (element.Attribute("ProjectId") != null)
                    {
                        int projectId = 0;
                        // If the value does not parse, TryParse leaves projectId at 0, so IsFQ
                        // becomes 0 instead of failing.
                        int.TryParse(element.Attribute("ProjectId").Value, out projectId);
                        bodyData.IsFQ = projectId;
                    }

                    // ProductId, ColorId, SizeId and AreaId are read without null checks, so every
                    // ProductsData element must carry them. Brand is taken from AreaId.
                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ProductId").Value);
                    bodyData.Description = bodyData.Product.Description;
                    bodyData.ProductGroup = bodyData.Product.Group.Name;
                    bodyData.Color = lh.GetCommonMstData(element.Attribute("ColorId").Value);
                    bodyData.Size = lh.GetCommonMstData(element.Attribute("SizeId").Value);
                    bodyData.Brand = lh.GetCommonMstData(element.Attribute("AreaId").Value);
                    if (element.Attribute("BeatId") != null)
                    {
                        bodyData.Category = lh.GetCommonMstData(element.Attribute("BeatId").Value);
                    }
                    if (element.Attribute("RouteId") != null)
                    {
                        bodyData.SubCategory = lh.GetCommonMstData(element.Attribute("RouteId").Value);
                    }
                    if (element.Attribute("TypeId") != null)
                        bodyData.Type = lh.GetCommonMstData(element.Attribute("TypeId").Value);
                    if (element.Attribute("SubTypeId") != null)
                        bodyData.SubType = lh.GetCommonMstData(element.Attribute("SubTypeId").Value);
                    if (element.Attribute("StyleId") != null)
                        bodyData.Style = lh.GetCommonMstData(element.Attribute("StyleId").Value);
                    if (element.Attribute("VariantId") != null)
                        bodyData.Variant = lh.GetCommonMstData(element.Attribute("VariantId").Value);
                    if (element.Attribute("RackId") != null)
                        bodyData.Rack = lh.GetCommonMstData(element.Attribute("RackId").Value);
                    if (element.Attribute("StyleNo") != null)
                        bodyData.StyleNo = element.Attribute("StyleNo").Value;

                    if (element.Attribute("MarginRate") != null)
                        bodyData.MarginPercentage = Convert.ToDecimal(element.Attribute("MarginRate").Value);
                    if (element.Attribute("SDiscRate") != null)
                        bodyData.SaleDiscPercentage = Convert.ToDecimal(element.Attribute("SDiscRate").Value);

                    // The bill discount is copied only for the POS pharmacy sales menu and only
                    // when notCopyVNo is true.
                    if ((element.Attribute("BED") != null && _baseMenuItemId == Convert.ToInt64(MenuItemId.POSPharmacySales)) && notCopyVNo)
                    {
                        bodyData.BillDisc = Convert.ToDecimal(element.Attribute("BED").Value);
                    }
                    if (element.Attribute("Narration3") != null)
                    {
                        bodyData.ConsignmentNo = Convert.ToString(element.Attribute("Narration3").Value);
                    }
                    if (element.Attribute("Narration2") != null)
                    {
                        bodyData.PartNo2 = Convert.ToString(element.Attribute("Narration2").Value);
                    }
                    if (element.Attribute("Narration5") != null)
                    {
                        bodyData.Narration5 = element.Attribute("Narration5").Value;
                    }
                    if (element.Attribute("Date1") != null)
                    {
                        // Convert.ToDateTime parses with the current culture. ExpiryDateString is
                        // then taken from the row's formatted property, so both stay in step.
                        bodyData.ExpiryDate = Convert.ToDateTime(element.Attribute("Date1").Value);
                        bodyData.ExpiryDateString = bodyData.ExpiryDateAsddMMyyyy;
                    }

                    // A contra account with Id 0 means none was stored on the line. The header's
                    // contra account is used instead.
                    bodyData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ContraAccountId").Value);
                    if (bodyData.ContraAccount.Id == 0)
                    {
                        bodyData.ContraAccount = _headerData.ContraAccount;
                    }

                    bodyData.PendingTypeId = Convert.ToInt32(pendingType);
                    // CF must be non-zero, because the pending quantities, ConversionQty and
                    // FreeCF steps below divide or scale by it. Decimal division by zero throws.
                    bodyData.CF = Convert.ToDecimal(element.Attribute("CF").Value);

                    if (element.Attribute("PendingVNo") != null)
                    {
                        bodyData.PendingVNo = element.Attribute("PendingVNo").Value;
                    }
                    if (element.Attribute("PendingVNoDate") != null)
                    {
                        bodyData.PendingDate = element.Attribute("PendingVNoDate").Value;
                    }

                    if (element.Attribute("RefBillNo") != null)
                    {
                        bodyData.PendingRefBillNo = element.Attribute("RefBillNo").Value;
                    }
                    if (element.Attribute("RefBillDate") != null)
                    {
                        bodyData.PendingRefBillDate = element.Attribute("RefBillDate").Value;
                    }
                    if (element.Attribute("PendingQty") != null)
                    {
                        // Pending quantities are stored in base units and converted to the row's
                        // unit. For example, PendingQty 24 with CF 12 gives 2.
                        bodyData.PendingQty = Convert.ToDecimal(element.Attribute("PendingQty").Value) / bodyData.CF;
                    }
                    if (element.Attribute("PendingBalanceQty") != null)
                    {
                        bodyData.PendingBalanceQty = Convert.ToDecimal(element.Attribute("PendingBalanceQty").Value) / bodyData.CF;
                    }

                    if (element.Attribute("PendingId") != null)
                    {
                        bodyData.PendingId = Convert.ToInt64(element.Attribute("PendingId").Value);
                        bodyData.AgainstRNo = Convert.ToInt64(element.Attribute("PendingId").Value);

                    }

                    // For Drawings, the per-quantity value is AssVal divided by PendingQty. For
                    // example, AssVal 300 over PendingQty 2 gives 150. The division is skipped
                    // when PendingQty is not positive, leaving PAVPQty untouched. Other pending
                    // types take AddlDuty directly.
                    j = bodyData.PendingTypeId;
                    if (j.Equals(Convert.ToInt32(PendingType.Drawings)))
                    {
                        if (element.Attribute("AssVal") != null)
                        {
                            decimal btcs = Convert.ToDecimal(element.Attribute("AssVal").Value);
                            if (bodyData.PendingQty > 0)
                                bodyData.PAVPQty = btcs / bodyData.PendingQty;
                        }
                    }
                    else
                    {
                        if (element.Attribute("AddlDuty") != null)
                        {
                            bodyData.PAVPQty = Convert.ToDecimal(element.Attribute("AddlDuty").Value);
                        }
                    }

                    // RouteId feeds both SubCategory and Reason.
                    if (element.Attribute("RouteId") != null)
                    {
                        bodyData.Reason = lh.GetCommonMstData(element.Attribute("RouteId").Value);
                    }
                    bodyData.Unit = lh.GetCommonMstData(element.Attribute("UnitId").Value);
                    // A positive outstanding balance replaces the saved quantity, so only what is
                    // still pending is loaded; Qty takes the balance, QtyInBase the balance times CF.
                    if (bodyData.PendingBalanceQty > 0)
                    {
                        bodyData.Qty = bodyData.PendingBalanceQty;
                        bodyData.QtyInBase = bodyData.PendingBalanceQty * bodyData.CF;
                    }
                    else
                    {
                        // Without a positive balance, the stored Qty and QtyInBase are used as
                        // saved. Both attributes are then required.
                        bodyData.Qty = Convert.ToDecimal(element.Attribute("Qty").Value);
                        bodyData.QtyInBase = Convert.ToDecimal(element.Attribute("QtyInBase").Value);
                    }

                    // Converts quantity by CF. For example, Qty 24 with CF 12 gives ConversionQty
                    // 2.
                    bodyData.ConversionQty = bodyData.Qty / bodyData.CF;

                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        // Every record's RNo must be present and numeric. If several records share
                        // the row number, the last one's quantities remain.
                        List<XElement> records = (from xe in acceptedRejectedXele.Elements() where Convert.ToInt32(xe.Attribute("RNo").Value).Equals(RNo1) select xe).ToList();
                        foreach (var rec in records)
                        {
                            bodyData.AcceptedQty = Convert.ToDecimal(rec.Attribute("AcceptedQty").Value);
                            bodyData.RejectedQty = Convert.ToDecimal(rec.Attribute("RejectedQty").Value);
                        }
                    }
                    if (element.Attribute("FreeUnitId") != null)
                    {
                        bodyData.FreeUnit = lh.GetCommonMstData(element.Attribute("FreeUnitId").Value);
                    }
                    if (element.Attribute("FreeCF") != null)
                    {
                        bodyData.FreeCF = Convert.ToDecimal(element.Attribute("FreeCF").Value);
                    }
                    if (element.Attribute("FreeQty") != null)
                    {
                        bodyData.FreeQty = Convert.ToDecimal(element.Attribute("FreeQty").Value);
                    }
                    // When FreeCF or FreeQty is absent, the product uses whatever value the row
                    // already held. For example, FreeCF 10 and FreeQty 3 give 30.
                    bodyData.ConversionFreeQty = bodyData.FreeCF * bodyData.FreeQty;
                    bodyData.MRP = Convert.ToDecimal(element.Attribute("MRP").Value);
                    if (element.Attribute("BEDRate") != null)
                    {
                        bodyData.MinRate = Convert.ToDecimal(element.Attribute("BEDRate").Value);
                    }


                    // PendingRaisedQty follows Qty after any balance substitution above, not the
                    // raw Qty attribute.
                    bodyData.PendingRaisedQty = bodyData.Qty;

                    // When copying a voucher whose header FBRCVNo is 1 and whose source menu is
                    // valid against pharmacy purchase return, the sales rate is fetched again by
                    // barcode details. This branch reads BED and LineInfo without null checks.
                    // Color, Size and Rack must already be resolved objects.
                    if (!notCopyVNo && _headerData.FBRCVNo == 1 && element.Attribute("MenuItemId") != null &&
                        vdh.IsValidMenu(Convert.ToInt32(MenuItemId.PharmacyPurchaseReturn), Convert.ToInt32(element.Attribute("MenuItemId").Value)))
                    {
                        bodyData.SalesRate = new MasterPropertiesHelper().GetLatestBarcodeSalesRateForCopyVNo(bodyData.Product.Id, _headerData.StorageBin.Id, element.Attribute("LineInfo").Value, Convert.ToDecimal(element.Attribute("BED").Value), bodyData.MRP, bodyData.ExpiryDateString, bodyData.MarginPercentage, bodyData.SaleDiscPercentage, bodyData.Color.Id, bodyData.Size.Id, bodyData.Rack.Id, bodyData.StyleNo, bodyData.UPLUG);
                        bodyData.Rate = bodyData.SalesRate;
                        // A lookup result of 0 falls back to the row's own rate, MRP and
                        // discount-rate setup.
                        if (bodyData.Rate == 0)
                            bodyData.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else
                        bodyData.Rate = Convert.ToDecimal(element.Attribute("Rate").Value);

                    // Rate is scaled up by CF. For example, Rate 5 with CF 12 gives ConversionRate
                    // 60.
                    bodyData.ConversionRate = bodyData.CF * bodyData.Rate;

                    //Added for displaying of Last Five Sales Rates Party wise for Products
                    if (LoginUserOptions.ShowLastFiveSalesRatesPartyWiseForProducts)
                        bodyData.LTIContent = Math.Round(bodyData.Rate, 2).ToString();

                    // MRPAmount uses Qty after any pending-balance substitution. For example, Qty
                    // 2 and MRP 50 give 100.
                    bodyData.MRPAmount = bodyData.Qty * bodyData.MRP;
                    bodyData.MRPMinusRate = bodyData.MRP - bodyData.Rate;

                    // Uses the Gross value the row holds at this point. DiscRate and Disc are
                    // assigned only afterwards.
                    bodyData.MRPAmountMinusGross = bodyData.MRPAmount - bodyData.Gross;
                    bodyData.DiscRate = Convert.ToDecimal(element.Attribute("DiscRate").Value);
                    bodyData.Disc = Convert.ToDecimal(element.Attribute("Disc").Value);

                    if (element.Attribute("AddlDiscRate") != null)
                        bodyData.AddlDiscRate = Convert.ToDecimal(element.Attribute("AddlDiscRate").Value);
                    if (element.Attribute("AddlDisc") != null)
                        bodyData.AddlDisc = Convert.ToDecimal(element.Attribute("AddlDisc").Value);

                    // GrossMinusDisc and AssVal are taken as stored, not recomputed from the
                    // fields above.
                    bodyData.GrossMinusDisc = Convert.ToDecimal(element.Attribute("GrossMinusDisc").Value);
                    bodyData.AssVal = Convert.ToDecimal(element.Attribute("AssVal").Value);

                    // Tax rates are copied only when notCopyVNo is true. In copy mode, STRate,
                    // cess, WHTRate, VATRate and CSTRate keep whatever the row already holds.
                    if (notCopyVNo)
                    {
                        if (element.Attribute("ServiceTaxRate") != null)
                        {
                            bodyData.STRate = Convert.ToDecimal(element.Attribute("ServiceTaxRate").Value);
                        }
                        if (element.Attribute("EdCessRate") != null)
                        {
                            // The stored EdCessRate goes to CessRate for TDS and NonTDS tax types,
                            // and to EdCessRate for any other type.
                            if (bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.TDS)) || bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.NonTDS)))
                                bodyData.CessRate = Convert.ToDecimal(element.Attribute("EdCessRate").Value);
                            else
                                bodyData.EdCessRate = Convert.ToDecimal(element.Attribute("EdCessRate").Value);
                        }
                        if (element.Attribute("SHEdCessRate") != null)
                        {
                            // WHTRate is loaded from the SHEdCessRate attribute.
                            bodyData.WHTRate = Convert.ToDecimal(element.Attribute("SHEdCessRate").Value);
                        }
                        if (element.Attribute("VATRate") != null)
                        {
                            bodyData.VATRate = Convert.ToDecimal(element.Attribute("VATRate").Value);
                        }
                        if (element.Attribute("CSTRate") != null)
                        {
                            bodyData.CSTRate = Convert.ToDecimal(element.Attribute("CSTRate").Value);
                        }
                    }

                    // ExecutiveId is required on every row.
                    bodyData.Executive = lh.GetCommonMstData(element.Attribute("ExecutiveId").Value);
                    if (element.Attribute("LineInfo") != null)
                    {
                        bodyData.LineInfo = element.Attribute("LineInfo").Value;
                    }
                    if (element.Attribute("Narration1") != null)
                        bodyData.Narration1 = element.Attribute("Narration1").Value;
                    if (element.Attribute("Narration4") != null)
                    {
                        bodyData.Narration4 = element.Attribute("Narration4").Value;
                    }

                    //Added for RMA
                    if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode))
                    {
                        // Under RMA with row-wise barcodes, CostCentreId carries the IsUnique
                        // flag. That flag is passed to GetRMAQty below.
                        if (element.Attribute("CostCentreId") != null)
                            bodyData.IsUnique = Convert.ToInt32(element.Attribute("CostCentreId").Value);

                        if (element.HasElements)
                        {
                            // The row's barcode list is rebuilt from all child elements here,
                            // unlike the first-child-only read above. Each child must have a
                            // Barcode attribute.
                            bodyData.RMADataSource.Clear();
                            foreach (var item in element.Elements())
                            {
                                RMAData rmaItem = new RMAData();
                                rmaItem.SerialNo = item.Attribute("Barcode").Value;

                                rmaItem.ValidAvailableQty = GetBarcodeAvlQty(bodyData, rmaItem.SerialNo);

                                // The arguments do not depend on the barcode, so every item of a
                                // row receives the same PreviousQty.
                                rmaItem.PreviousQty = GetRMAQty(bodyData.IsUnique, bodyData.Qty, bodyData.Product);

                                bodyData.RMADataSource.Add(rmaItem);
                            }

                            // Rebuilds LineInfo as the serial numbers joined with a comma and
                            // space, with no separator after the last one. For example, barcodes
                            // A, B and C become "A, B, C". This replaces any stored LineInfo.
                            int countt = 0;
                            bodyData.LineInfo = string.Empty;
                            foreach (var item in bodyData.RMADataSource)
                            {
                                countt++;
                                if (countt < bodyData.RMADataSource.Count)
                                {
                                    bodyData.LineInfo = bodyData.LineInfo + item.SerialNo + ", ";
                                }
                                else
                                {
                                    bodyData.LineInfo = bodyData.LineInfo + item.SerialNo;
                                }
                            }
                        }
                    }
                    if (element.Attribute("CustomsDutyRate") != null)
                    {
                        // CustomsDutyRate is loaded into MaxRate, and CustomsDuty into NLC.
                        bodyData.MaxRate = Convert.ToDecimal(element.Attribute("CustomsDutyRate").Value);
                    }
                    if (element.Attribute("CustomsDuty") != null)
                    {
                        bodyData.NLC = Convert.ToDecimal(element.Attribute("CustomsDuty").Value);
                    }
                    // When validBarcodesList has entries, a row is kept only if its LineInfo
                    // exactly equals one of them. Rows with several joined serials therefore match
                    // only a single identical entry. An empty or null list keeps every row.
                    if (validBarcodesList != null && validBarcodesList.Count > 0)
                    {
                        List<string> xx = validBarcodesList.Where(x => x.Equals(bodyData.LineInfo)).ToList();
                        if (xx != null && xx.Count > 0)
                        {
                            _bodyDataSource.Add(bodyData);
                        }
                    }
                    else
                    {
                        _bodyDataSource.Add(bodyData);
                    }
                }
            }
            // Runs once after all product elements, so the grid always ends with one new row,
            // including when no element was added.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Fills header and footer from headerXEle. Each child overwrites the same fields, so with
        /// several children the last one wins.
        /// </summary>
        public void CollectionsFillingValuesForCopyVNo(XElement headerXEle, bool editMode)
        {
            foreach (var item in headerXEle.Elements())
            {
                // In edit mode, the stored TransId is kept so saving updates the same transaction.
                // Otherwise TransId is reset to 0 and the date set to now, so the copy is saved as
                // a new voucher dated today.
                if (editMode)
                {
                    _transId = Convert.ToInt64(item.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // The stored cash and card accounts are passed through ValidateWithGivenIdAndList
                // against CashAccountList and CardAccountList.
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CashAccountId").Value), CashAccountList);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CardAccountId").Value), CardAccountList);
                _footerData.BillValue = Convert.ToDecimal(item.Attribute("BillValue").Value);
                _footerData.Card = Convert.ToDecimal(item.Attribute("Card").Value);
                _footerData.Cash = Convert.ToDecimal(item.Attribute("Cash").Value);
                // TotalAmount is read from RedimValue. BillValue, Card, Cash, Roundoff, Customer,
                // MobileNo, Email and Refund are all required.
                _footerData.TotalAmount = Convert.ToDecimal(item.Attribute("RedimValue").Value);
                _footerData.Roundoff = Convert.ToDecimal(item.Attribute("Roundoff").Value);
                _headerData.Customer = item.Attribute("Customer").Value;
                _headerData.MobileNo = item.Attribute("MobileNo").Value;
                _headerData.Email = item.Attribute("Email").Value;
                _footerData.Refund = Convert.ToDecimal(item.Attribute("Refund").Value);
                if (item.Attribute("CouponsAmount") != null)
                {
                    // CouponsAmount is optional. When it is absent, Balance keeps its previous
                    // value.
                    _footerData.Balance = Convert.ToDecimal(item.Attribute("CouponsAmount").Value);
                }
            }
        }

        /// <summary>
        /// Rebuilds the charges and deductions grid from headerXEle. Only ChargesDeductionsData
        /// children become entries, and other element names are skipped.
        /// </summary>
        public void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();

            foreach (var item in headerXEle.Elements())
            {
                if (item.Name.ToString() == "ChargesDeductionsData")
                {
                    // Each entry is created with the header's date, exchange rate and tax class,
                    // so the header must be filled first.
                    ChargesDeductionData chargesDeds = new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "2");
                    chargesDeds.Account = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("AccountId").Value);
                    // Percentage comes from the optional SHEdCess attribute, and CessRate from
                    // EdCessRate. AccountId, Charges, Deductions, their InCC amounts, ExecutiveId
                    // and LineInfo are required.
                    if (item.Attribute("SHEdCess") != null) chargesDeds.Percentage = Convert.ToDecimal(item.Attribute("SHEdCess").Value);
                    chargesDeds.Charges = Convert.ToDecimal(item.Attribute("Charges").Value);
                    chargesDeds.Deductions = Convert.ToDecimal(item.Attribute("Deductions").Value);
                    chargesDeds.ChargesInCC = Convert.ToDecimal(item.Attribute("ChargesInCC").Value);
                    chargesDeds.DeductionsInCC = Convert.ToDecimal(item.Attribute("DeductionsInCC").Value);
                    if (item.Attribute("VATRate") != null) chargesDeds.VATRate = Convert.ToDecimal(item.Attribute("VATRate").Value);
                    if (item.Attribute("CSTRate") != null) chargesDeds.CSTRate = Convert.ToDecimal(item.Attribute("CSTRate").Value);
                    if (item.Attribute("EdCessRate") != null) chargesDeds.CessRate = Convert.ToDecimal(item.Attribute("EdCessRate").Value);
                    chargesDeds.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);
                    chargesDeds.LineInfo = item.Attribute("LineInfo").Value;
                    _chargesDeductionDataSource.Add(chargesDeds);
                }
            }
            // A blank entry built from the same header values is appended after the loop. It is
            // added even when no ChargesDeductionsData element exists.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "2"));
        }
    }
}
