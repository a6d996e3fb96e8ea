/*
 * Turns a saved product list held in XML into rows of a medicine sales voucher grid, and totals
 * those rows into the footer. BodyFillingValues walks each ProductsData element and builds one
 * HSPMedicinesSalesBodyData from its attributes. It resolves ids to master records through lh and
 * through the in-memory Executive, Color and Size lists, then appends each row to _bodyDataSource
 * and finally adds one grid row from header values. UpdateSummaryData reads the same
 * _bodyDataSource and overwrites _footerData with sums per column. Filling never calls the
 * summary, so the footer shows new rows only after UpdateSummaryData runs.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesSalesViewModel
    {
        /// <summary>
        /// Rows are appended to whatever _bodyDataSource already holds; nothing is cleared first.
        /// notCopyVNo decides whether pending quantities and tax rates are taken from the XML. Some
        /// attributes are read without a null check: ProductId, ContraAccountId, RNo, Qty, Rate,
        /// Gross, DiscRate, Disc, GrossMinusDisc, LineInfo, ColorId, AreaId, SizeId, BeatId and
        /// RouteId. Each of these must be present, or reading .Value throws NullReferenceException.
        /// Convert parses numeric and date text with the current culture.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool notCopyVNo)
        {
            foreach (XElement rowXElement in productsXEle.Elements())
            {
                // Only ProductsData children become rows; elements with any other name are skipped
                // without error.
                if (rowXElement.Name.ToString() == "ProductsData")
                {
                    HSPMedicinesSalesBodyData bData = new HSPMedicinesSalesBodyData(this);
                    foreach (XElement subRowXElement in rowXElement.Elements())
                    {
                        // These barcode attributes seed the rate and currency fields, and later
                        // steps may overwrite PRate, SalesRate, RatioWithVAT, RatioWithoutVAT,
                        // CurrencyId and ExchangeRate. SRate is set only here, so it keeps the
                        // barcode SalesRate. If there are several ProductsBarcodesData children,
                        // the last one's attributes win.
                        if (subRowXElement.Name.ToString() == "ProductsBarcodesData")
                        {
                            if (subRowXElement.Attribute("PRate") != null)
                            {
                                bData.PRate = Convert.ToDecimal(subRowXElement.Attribute("PRate").Value);
                            }
                            if (subRowXElement.Attribute("SalesRate") != null)
                            {
                                bData.SalesRate = Convert.ToDecimal(subRowXElement.Attribute("SalesRate").Value);
                                bData.SRate = Convert.ToDecimal(subRowXElement.Attribute("SalesRate").Value);
                            }
                            if (subRowXElement.Attribute("RatioWithVAT") != null)
                            {
                                bData.RatioWithVAT = Convert.ToDecimal(subRowXElement.Attribute("RatioWithVAT").Value);
                            }
                            if (subRowXElement.Attribute("RatioWithoutVAT") != null)
                            {
                                bData.RatioWithoutVAT = Convert.ToDecimal(subRowXElement.Attribute("RatioWithoutVAT").Value);
                            }
                            if (subRowXElement.Attribute("CurrencyId") != null)
                            {
                                bData.CurrencyId = Convert.ToInt64(subRowXElement.Attribute("CurrencyId").Value);
                            }
                            if (subRowXElement.Attribute("ExchangeRate") != null)
                            {
                                bData.ExchangeRate = Convert.ToDecimal(subRowXElement.Attribute("ExchangeRate").Value);
                            }
                            if (subRowXElement.Attribute("SchemeQty") != null)
                            {
                                bData.SchemeQty = Convert.ToDecimal(subRowXElement.Attribute("SchemeQty").Value);
                            }
                            if (subRowXElement.Attribute("SchemeDiscRate") != null)
                            {
                                bData.BSchemeDiscRate = Convert.ToDecimal(subRowXElement.Attribute("SchemeDiscRate").Value);
                            }
                        }
                    }
                    // The product must be resolved before Description is copied from it further
                    // down.
                    bData.Product = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ProductId").Value);
                    // With RMA and attributes per transaction both enabled, a row whose MenuItemId
                    // passes the ConsignmentPurchase menu check reuses the duty attributes as rate
                    // fields. For example, BED 40 replaces a barcode PRate of 100 with 40, and
                    // CustomsDuty becomes SalesRate. A non-numeric MenuItemId makes
                    // Convert.ToInt32 throw.
                    if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes && rowXElement.Attribute("MenuItemId") != null && new VoucherDataHelper().IsValidMenu(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ConsignmentPurchase), Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value)))
                    {
                        if (rowXElement.Attribute("FreeQty") != null) { bData.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("FreeQty").Value); }
                        if (rowXElement.Attribute("ProjectId") != null) { bData.CurrencyId = Convert.ToInt64(rowXElement.Attribute("ProjectId").Value); }
                        if (rowXElement.Attribute("BED") != null) { bData.PRate = Convert.ToDecimal(rowXElement.Attribute("BED").Value); }
                        if (rowXElement.Attribute("CustomsDuty") != null) { bData.SalesRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value); }
                        if (rowXElement.Attribute("CustomsDutyRate") != null) { bData.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value); }
                        if (rowXElement.Attribute("AddlDuty") != null) { bData.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value); }
                    }
                    else if (LoginUserOptions.EnableRMA && rowXElement.Attribute("MenuItemId") != null && Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value) == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ImportVoucher))
                    {
                        // The ImportVoucher layout maps the same attributes differently from the
                        // consignment branch: CustomsDuty becomes PRate here, AddlDuty becomes
                        // SalesRate, and FreeUnitId and BEDRate fill CurrencyId and ExchangeRate.
                        if (rowXElement.Attribute("CustomsDuty") != null) { bData.PRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value); }
                        if (rowXElement.Attribute("CustomsDutyRate") != null) { bData.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value); }
                        if (rowXElement.Attribute("AddlDutyRate") != null) { bData.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDutyRate").Value); }
                        if (rowXElement.Attribute("AddlDuty") != null) { bData.SalesRate = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value); }
                        if (rowXElement.Attribute("FreeUnitId") != null) { bData.CurrencyId = Convert.ToInt64(rowXElement.Attribute("FreeUnitId").Value); }
                        if (rowXElement.Attribute("BEDRate") != null) { bData.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value); }
                    }
                    else
                    {
                        // Outside both RMA layouts the duty attributes fill MaxRate and NLC
                        // instead, and the rate fields keep their barcode values.
                        if (rowXElement.Attribute("CustomsDutyRate") != null) { bData.MaxRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value); }
                        if (rowXElement.Attribute("CustomsDuty") != null) { bData.NLC = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value); }
                    }
                    // Without UnitId the row keeps whatever Unit the body data already had.
                    if (rowXElement.Attribute("UnitId") != null) { bData.Unit = lh.GetCommonMstData(rowXElement.Attribute("UnitId").Value); }

                    // RNo has no null check, so every ProductsData element must carry it.
                    bData.RNo = Convert.ToInt32(rowXElement.Attribute("RNo").Value);
                    if (rowXElement.Attribute("AgentId") != null)
                    {
                        int agentId = 0;
                        int.TryParse(rowXElement.Attribute("AgentId").Value, out agentId);
                    }

                    bData.Description = bData.Product.Description;
                    // An ExecutiveId of zero or less, or one missing from ExecutiveList, leaves
                    // Executive unset. Otherwise the first list entry with that Id is used.
                    if (rowXElement.Attribute("ExecutiveId") != null && Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value) > 0)
                    {
                        var executiveList = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                        if (executiveList != null && executiveList.Count > 0)
                        {
                            bData.Executive = executiveList[0];
                        }
                    }

                    bData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ContraAccountId").Value);
                    // A looked-up account with Id 0 counts as no account, and the header's contra
                    // account is used, so every row ends up with some contra account.
                    if (bData.ContraAccount.Id == 0)
                    {
                        bData.ContraAccount = _headerData.ContraAccount;
                    }
                    // Color and Size are looked up here from the in-memory lists, but later steps
                    // assign both again from lh master data. Those later values are the ones the
                    // row keeps.
                    if (rowXElement.Attribute("ColorId") != null && Convert.ToInt64(rowXElement.Attribute("ColorId").Value) > 0)
                    {
                        var colorList = ColorList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ColorId").Value))).ToList();
                        if (colorList != null && colorList.Count > 0)
                        {
                            bData.Color = colorList[0];
                        }
                    }
                    if (rowXElement.Attribute("SizeId") != null && Convert.ToInt64(rowXElement.Attribute("SizeId").Value) > 0)
                    {
                        var sizeList = SizeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("SizeId").Value))).ToList();
                        if (sizeList != null && sizeList.Count > 0)
                        {
                            bData.Size = sizeList[0];
                        }
                    }

                    bData.Qty = Convert.ToDecimal(rowXElement.Attribute("Qty").Value);
                    // Converts the entered quantity to base units through the row's CF; for
                    // example, Qty 5 with CF 12 gives QtyInBase 60.
                    bData.QtyInBase = bData.Qty * bData.CF;

                    // When notCopyVNo is false, PendingRaisedQty is not touched here.
                    if (notCopyVNo)
                    {
                        // Under RMA, products that pass the barcode-type validation track pending
                        // quantity in entered units and all others in base units. For example, Qty
                        // 2 with CF 6 gives 2 on this path and 12 on the other.
                        if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(bData.IsSerialNoProduct))
                        {
                            bData.PendingRaisedQty = bData.Qty;
                        }
                        else
                        {
                            bData.PendingRaisedQty = bData.QtyInBase;
                        }
                    }
                    // Decimal division, so Qty 5 with CF 12 shows about 0.4167. A CF of zero
                    // raises DivideByZeroException.
                    bData.ConversionQty = bData.Qty / bData.CF; // * * display purpose
                    if (rowXElement.Attribute("ReturnedQty") != null) { bData.ReturnQty = Convert.ToDecimal(rowXElement.Attribute("ReturnedQty").Value); }
                    if (rowXElement.Attribute("MRP") != null) { bData.MRP = Convert.ToDecimal(rowXElement.Attribute("MRP").Value); }
                    // BEDRate always sets MinRate, even when the ImportVoucher branch above has
                    // also copied it into ExchangeRate.
                    if (rowXElement.Attribute("BEDRate") != null) { bData.MinRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value); }

                    if (rowXElement.Attribute("Date1") != null)
                    {
                        // ExpiryDate must be set first, because ExpiryDateString is built from the
                        // formatted ExpiryDateAsddMMyyyy value.
                        bData.ExpiryDate = Convert.ToDateTime(rowXElement.Attribute("Date1").Value);
                        bData.ExpiryDateString = bData.ExpiryDateAsddMMyyyy;
                    }
                    bData.Rate = Convert.ToDecimal(rowXElement.Attribute("Rate").Value);
                    bData.Gross = Convert.ToDecimal(rowXElement.Attribute("Gross").Value);
                    bData.DiscRate = Convert.ToDecimal(rowXElement.Attribute("DiscRate").Value);
                    bData.Disc = Convert.ToDecimal(rowXElement.Attribute("Disc").Value);
                    if (rowXElement.Attribute("AddlDiscRate") != null)
                        bData.AddlDiscRate = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                    if (rowXElement.Attribute("AddlDisc") != null)
                        bData.AddlDisc = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);
                    bData.GrossMinusDisc = Convert.ToDecimal(rowXElement.Attribute("GrossMinusDisc").Value);

                    // Tax rates come from the XML only when notCopyVNo is true and the value is
                    // above zero. A zero, negative or missing rate leaves the row's existing rate
                    // in place.
                    if (notCopyVNo)
                    {
                        if (rowXElement.Attribute("VATRate") != null)
                        {
                            if (Convert.ToDecimal(rowXElement.Attribute("VATRate").Value) > 0)
                            {
                                bData.VATRate = Convert.ToDecimal(rowXElement.Attribute("VATRate").Value);
                            }
                        }
                        if (rowXElement.Attribute("CSTRate") != null)
                        {
                            if (Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value) > 0)
                            {
                                bData.CSTRate = Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value);
                            }
                        }
                        if (rowXElement.Attribute("ServiceTaxRate") != null)
                        {
                            if (Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value) > 0)
                            {
                                bData.STRate = Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value);
                            }
                        }
                    }
                    if (rowXElement.Attribute("LineInfo") != null)
                    {
                        bData.LineInfo = Convert.ToString(rowXElement.Attribute("LineInfo").Value);
                    }
                    if (rowXElement.Attribute("Narration1") != null)
                    {
                        bData.Narration1 = Convert.ToString(rowXElement.Attribute("Narration1").Value);
                    }
                    // Narration3 is stored as ConsignmentNo and Narration2 as PartNo2, while
                    // Narration1, 4 and 5 keep their own names.
                    if (rowXElement.Attribute("Narration3") != null)
                    {
                        bData.ConsignmentNo = Convert.ToString(rowXElement.Attribute("Narration3").Value);
                    }
                    if (rowXElement.Attribute("Narration2") != null)
                    {
                        bData.PartNo2 = Convert.ToString(rowXElement.Attribute("Narration2").Value);
                    }
                    if (rowXElement.Attribute("Narration4") != null)
                    {
                        bData.Narration4 = rowXElement.Attribute("Narration4").Value;
                    }
                    if (rowXElement.Attribute("Narration5") != null)
                    {
                        bData.Narration5 = rowXElement.Attribute("Narration5").Value;
                    }

                    // These five master lookups have no null checks, so each id attribute is
                    // required. Because they run after the list-based lookups, the Color and Size
                    // values set here are final.
                    bData.Color = lh.GetCommonMstData(rowXElement.Attribute("ColorId").Value);
                    bData.Brand = lh.GetCommonMstData(rowXElement.Attribute("AreaId").Value);
                    bData.Size = lh.GetCommonMstData(rowXElement.Attribute("SizeId").Value);
                    bData.Category = lh.GetCommonMstData(rowXElement.Attribute("BeatId").Value);
                    bData.SubCategory = lh.GetCommonMstData(rowXElement.Attribute("RouteId").Value);
                    if (rowXElement.Attribute("TypeId") != null)
                        bData.Type = lh.GetCommonMstData(rowXElement.Attribute("TypeId").Value);
                    if (rowXElement.Attribute("SubTypeId") != null)
                        bData.SubType = lh.GetCommonMstData(rowXElement.Attribute("SubTypeId").Value);
                    if (rowXElement.Attribute("StyleId") != null)
                        bData.Style = lh.GetCommonMstData(rowXElement.Attribute("StyleId").Value);
                    if (rowXElement.Attribute("VariantId") != null)
                        bData.Variant = lh.GetCommonMstData(rowXElement.Attribute("VariantId").Value);
                    // Hold rates take the last word on PRate and SalesRate. For example, a barcode
                    // PRate of 100 becomes 12 from CustomsDuty in the ImportVoucher branch, then
                    // becomes 95 if HoldPRate is 95.
                    if (rowXElement.Attribute("HoldPRate") != null)
                        bData.PRate = Convert.ToDecimal(rowXElement.Attribute("HoldPRate").Value);
                    if (rowXElement.Attribute("HoldSRate") != null)
                        bData.SalesRate = Convert.ToDecimal(rowXElement.Attribute("HoldSRate").Value);
                    if (rowXElement.Attribute("MarginRate") != null)
                        bData.MarginPercentage = Convert.ToDecimal(rowXElement.Attribute("MarginRate").Value);
                    if (rowXElement.Attribute("SDiscRate") != null)
                        bData.SaleDiscPercentage = Convert.ToDecimal(rowXElement.Attribute("SDiscRate").Value);
                    // PendingId fills both PendingId and AgainstRNo with the same number.
                    if (rowXElement.Attribute("PendingId") != null)
                    {
                        bData.PendingId = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                        bData.AgainstRNo = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                    }
                    // The row's taxTypeId decides the target: Cess and ExciseCess rows store the
                    // value as CessRate, and every other type stores it as EdCessRate.
                    if (rowXElement.Attribute("EdCessRate") != null)
                    {
                        if (bData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.Cess)) || bData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.ExciseCess)))
                            bData.CessRate = Convert.ToDecimal(rowXElement.Attribute("EdCessRate").Value);
                        else
                            bData.EdCessRate = Convert.ToDecimal(rowXElement.Attribute("EdCessRate").Value);
                    }
                    // This assigns LineInfo again without a null check, so a row lacking LineInfo
                    // throws here even though the earlier read allowed it.
                    bData.LineInfo = rowXElement.Attribute("LineInfo").Value;
                    if (rowXElement.Attribute("RackId") != null)
                        bData.Rack = lh.GetCommonMstData(rowXElement.Attribute("RackId").Value);
                    if (rowXElement.Attribute("StyleNo") != null)
                        bData.StyleNo = rowXElement.Attribute("StyleNo").Value;
                    if (rowXElement.Attribute("UPLUG") != null)
                        bData.UPLUG = Convert.ToInt32(rowXElement.Attribute("UPLUG").Value);
                    // RMA serial rows are read only when WarehouseId is positive, RMA is enabled,
                    // the row has child elements, and FreeUnitId holds the text "1". Inside this
                    // path FreeUnitId must exist, or .Value throws.
                    if (rowXElement.Attribute("WarehouseId") != null && Convert.ToInt64(rowXElement.Attribute("WarehouseId").Value) > 0)
                        if (LoginUserOptions.EnableRMA)
                        {
                            if (rowXElement.HasElements)
                            {
                                if (rowXElement.Attribute("FreeUnitId").Value == "1")
                                {
                                    foreach (XElement rmaXEle in rowXElement.Elements())
                                    {
                                        if (rmaXEle.Name.ToString() == "RMAData")
                                        {
                                            RMAData rData = new RMAData();
                                            // Barcode is required on each RMAData element and
                                            // becomes the serial number, while the other
                                            // attributes are optional.
                                            rData.SerialNo = rmaXEle.Attribute("Barcode").Value;
                                            if (rmaXEle.Attribute("VoucherNo") != null)
                                                rData.VoucherNo = rmaXEle.Attribute("VoucherNo").Value;
                                            if (rmaXEle.Attribute("Date") != null)
                                                rData.Date = rmaXEle.Attribute("Date").Value;
                                            if (rmaXEle.Attribute("Details") != null)
                                                rData.Details = rmaXEle.Attribute("Details").Value;
                                            if (rmaXEle.Attribute("AgainstTransId") != null)
                                                rData.AgainstTransId = Convert.ToInt64(rmaXEle.Attribute("AgainstTransId").Value);
                                            bData.RMADataSource.Add(rData);
                                            MstBaseUnitData mstProdWarInfo = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bData.Product.Id);
                                        }
                                    }
                                }
                            }
                        }
                    // The row is added only after every field is set, so an exception partway
                    // through leaves that row out. Rows added before the exception remain.
                    _bodyDataSource.Add(bData);
                }
            }
            // This runs once after the loop, even when the XML held no ProductsData element.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Recomputes every footer total from scratch by summing one row field per column, so it
        /// can be called repeatedly after edits without double counting. An empty body gives zero
        /// totals, and each Sum makes its own pass over the rows.
        /// </summary>
        public void UpdateSummaryData()
        {
            // For example, two rows with Qty 2 and 3 set the footer Qty to 5, replacing any
            // earlier footer value.
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.InclGross = _bodyDataSource.Sum(x => x.InclGross);
            _footerData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
            _footerData.AddlDisc = _bodyDataSource.Sum(x => x.AddlDisc);
            // The row-level BillDisc is totalled into RowBillDiscSum, not into a footer field
            // named BillDisc.
            _footerData.RowBillDiscSum = _bodyDataSource.Sum(x => x.BillDisc);
            _footerData.TotalDisc = _bodyDataSource.Sum(x => x.TotalDisc);
            _footerData.GMDInCC = _bodyDataSource.Sum(x => x.GMDInCC);
            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _footerData.AssValInCC = _bodyDataSource.Sum(x => x.AssValInCC);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
            _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
        }
    }
}
