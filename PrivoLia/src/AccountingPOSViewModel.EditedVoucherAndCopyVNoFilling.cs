/*
 * Rebuilds the view model's state from a saved voucher held as XML, for editing, for POS editing
 * or for copying into a new voucher. Each entry point walks the voucher two levels deep and hands
 * every section to a filling method chosen by the section's element name, recomputing totals right
 * after any section that changes product or exchange lines. Sections are handled in document
 * order, and all the filling methods write to the same shared state, such as _bodyDataSource and
 * _summaryData. A barcode-aware body filler builds grid lines by pairing voucher rows with
 * per-barcode rows. The same attribute names feed different line fields depending on the menu the
 * row came from. A small helper takes the footer pending id from the "Pendings" section during
 * edits.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        #region Processes of Body
        /// <summary>
        /// Rebuilds the product grid from a saved voucher, one grid line per matching barcode row
        /// when the product needs barcode validation. xele holds the voucher rows and productsXEle
        /// holds the per-barcode rows. The grid is cleared first. Any exception empties the grid
        /// again and is rethrown by the catch below, so a bad attribute reaches the caller instead
        /// of silently truncating the grid.
        /// </summary>
        public void BodyFillingValuesForBarcodeAttributes(XElement productsXEle, XElement xele)
        {

            // A single try covers the whole nested walk, so an error on any row, even late in the
            // voucher, lands in the one catch below.
            try
            {
                // The grid is replaced, not appended to, so calling the method twice with the same
                // XML gives the same lines rather than duplicates.
                _bodyDataSource.Clear();
                // Voucher rows are the children of any grandchild named "Products". Grandchildren
                // with other names are ignored here because other fillers handle those sections.
                foreach (var xEle in xele.Elements())
                {
                    foreach (var xEle1 in xEle.Elements())
                    {
                        if (xEle1.Name.ToString() == "Products")
                        {
                            foreach (var rowXElement in xEle1.Elements())
                            {


                                // Rows lacking LineInfo or ProductId are skipped without a grid
                                // line, which also keeps the row-side .Value calls in the barcode
                                // match below from throwing.
                                if (rowXElement.Attribute("LineInfo") != null && rowXElement.Attribute("ProductId") != null)
                                {
                                    bool validateBarcodes = false;
                                    // The product record is fetched only to read its serial-number
                                    // flag. A ProductId that is not numeric, or a product that
                                    // cannot be found, raises an error that ends the fill.
                                    MstBaseUnitData product1 = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Convert.ToInt64(rowXElement.Attribute("ProductId").Value));
                                    // When the shared validator says this kind of product needs
                                    // barcode validation, each matching barcode row becomes its
                                    // own grid line. Otherwise the voucher row alone drives one
                                    // line.
                                    if (bvh.ValidationForAllBarcodeTypes(product1.IsSerialNoProduct)) validateBarcodes = true;
                                    // Matches barcode rows whose Barcode equals this row's
                                    // LineInfo and whose ProductId is the same. Every barcode row
                                    // must carry both attributes, or .Value throws here and the
                                    // exception ends the whole fill.
                                    List<XElement> bodyXElements = productsXEle.Elements().Where(x => x.Attribute("Barcode").Value.Equals(rowXElement.Attribute("LineInfo").Value) && x.Attribute("ProductId").Value.Equals(rowXElement.Attribute("ProductId").Value)).ToList();
                                    // Without validation, exactly one pass is forced. If no
                                    // barcode row matched, an empty placeholder element stands in
                                    // so the loop still runs once and every value comes from the
                                    // voucher row. If several matched, only the first is kept.
                                    // Example: 3 matches give 1 line without validation and 3
                                    // lines with it. 0 matches give 1 line without validation and
                                    // none with it.
                                    if (bodyXElements != null && bodyXElements.Count() == 0 && !validateBarcodes) bodyXElements.Add(new XElement("Voucher"));
                                    else if (bodyXElements != null && bodyXElements.Count > 1 && !validateBarcodes) bodyXElements = bodyXElements.Take(1).ToList();
                                    // Each element here yields one grid line, subject to the two
                                    // checks below.
                                    foreach (var xEle2 in bodyXElements)
                                    {
                                        // Without validation the placeholder has no attributes, so
                                        // it must pass untested. With validation, every attribute
                                        // read on the next line has to exist first.
                                        if (!validateBarcodes || (xEle2.Attribute("Barcode") != null && rowXElement.Attribute("LineInfo") != null && xEle2.Attribute("ProductId") != null && rowXElement.Attribute("ProductId") != null))
                                        {
                                            // The pairing on Barcode/LineInfo and ProductId is
                                            // tested again per element before a line is built.
                                            if (!validateBarcodes || (xEle2.Attribute("Barcode").Value.Equals(rowXElement.Attribute("LineInfo").Value) && xEle2.Attribute("ProductId").Value.Equals(rowXElement.Attribute("ProductId").Value)))
                                            {
                                                // Each line is built against this view model, so its
                                                // own property setters can work with the view
                                                // model's state while the fields below are filled.
                                                AccountingPOSBodyData bodyData = new AccountingPOSBodyData(this);
                                                #region Common Filling For Body

                                                // The product is resolved from its master id given
                                                // as text. The later Description copy reads from
                                                // this object, so it must resolve to a record.
                                                bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ProductId").Value);
                                                // Three branches map the same attribute names to
                                                // different line fields, depending on the row's
                                                // source menu. For example, CustomsDuty becomes
                                                // SalesRate here for sales-return rows, PRate for
                                                // credit-voucher rows and NLC for all other rows.
                                                if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes && rowXElement.Attribute("MenuItemId") != null && new VoucherDataHelper().IsValidMenu(Convert.ToInt32(MenuItemId.AccountingSalesReturn), Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value)))
                                                {
                                                    #region Transaction Level Product Attributes RMA Return from Non Fg Customer.
                                                    // In sales-return rows FreeQty carries the exchange
                                                    // rate.
                                                    if (rowXElement.Attribute("FreeQty") != null) bodyData.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("FreeQty").Value);
                                                    // Only the Id of the Currency object the line
                                                    // already holds is overwritten. The credit-voucher
                                                    // branch instead assigns a whole record looked up
                                                    // from the master data.
                                                    if (rowXElement.Attribute("ProjectId") != null) bodyData.Currency.Id = Convert.ToInt64(rowXElement.Attribute("ProjectId").Value);
                                                    if (rowXElement.Attribute("BED") != null) bodyData.PRate = Convert.ToDecimal(rowXElement.Attribute("BED").Value);
                                                    // BED is copied to BillDisc only when the base menu
                                                    // is POS and the summary has a non-zero total bill
                                                    // discount. Otherwise BED sets PRate alone.
                                                    if (rowXElement.Attribute("BED") != null && _baseMenuItemId == Convert.ToInt32(MenuItemId.AccountingPOS))
                                                    {
                                                        if (_summaryData.ApplyTotalBillDisc != 0) bodyData.BillDisc = Convert.ToDecimal(rowXElement.Attribute("BED").Value);
                                                    }
                                                    // The sales rate comes from the matched barcode row
                                                    // when validating, because each barcode can carry
                                                    // its own price. Otherwise it comes from the voucher
                                                    // row's CustomsDuty.
                                                    if (validateBarcodes)
                                                    {
                                                        if (xEle2.Attribute("SalesRate") != null) bodyData.SalesRate = Convert.ToDecimal(xEle2.Attribute("SalesRate").Value);
                                                    }
                                                    else
                                                    {
                                                        if (rowXElement.Attribute("CustomsDuty") != null) bodyData.SalesRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                                                    }

                                                    // CustomsDutyRate and AddlDuty hold the with-VAT and
                                                    // without-VAT ratios for sales-return rows.
                                                    if (rowXElement.Attribute("CustomsDutyRate") != null) bodyData.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                                                    if (rowXElement.Attribute("AddlDuty") != null) bodyData.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                                                    #endregion
                                                }
                                                else if (LoginUserOptions.EnableRMA && rowXElement.Attribute("MenuItemId") != null && Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.AccountingCreditVoucher))
                                                {
                                                    #region Transaction Level Product Attributes RMA Credit Voucher from Customer.
                                                    // In credit-voucher rows the purchase rate and
                                                    // ratios are read from different attributes than in
                                                    // the sales-return branch: AddlDutyRate here,
                                                    // AddlDuty there.
                                                    if (rowXElement.Attribute("CustomsDuty") != null) bodyData.PRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                                                    if (rowXElement.Attribute("CustomsDutyRate") != null) bodyData.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                                                    if (rowXElement.Attribute("AddlDutyRate") != null) bodyData.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDutyRate").Value);
                                                    if (validateBarcodes)
                                                    {
                                                        if (xEle2.Attribute("SalesRate") != null) bodyData.SalesRate = Convert.ToDecimal(xEle2.Attribute("SalesRate").Value);
                                                    }
                                                    else
                                                    {
                                                        // Without validation the credit-voucher sales rate
                                                        // comes from AddlDuty, the attribute that held the
                                                        // without-VAT ratio in the sales-return branch.
                                                        if (rowXElement.Attribute("AddlDuty") != null) bodyData.SalesRate = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                                                    }
                                                    // Currency is looked up as a full master record from
                                                    // FreeUnitId, and BEDRate gives the exchange rate.
                                                    if (rowXElement.Attribute("FreeUnitId") != null) bodyData.Currency = lh.GetCommonMstData(rowXElement.Attribute("FreeUnitId").Value);
                                                    if (rowXElement.Attribute("BEDRate") != null) bodyData.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);

                                                    #endregion
                                                }
                                                else
                                                {
                                                    // For ordinary rows ProjectId selects a scheme type
                                                    // from SchemeTypeList. If no id matches, SchemeType
                                                    // is left as the line's default.
                                                    if (rowXElement.Attribute("ProjectId") != null)
                                                    {
                                                        List<MstType> selectedSchemeType = SchemeTypeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ProjectId").Value))).ToList();
                                                        if (selectedSchemeType != null && selectedSchemeType.Count > 0) bodyData.SchemeType = selectedSchemeType[0];

                                                    }

                                                    // For ordinary rows the customs attributes carry the
                                                    // maximum rate and the net landed cost.
                                                    if (rowXElement.Attribute("CustomsDutyRate") != null) bodyData.MaxRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                                                    if (rowXElement.Attribute("CustomsDuty") != null) bodyData.NLC = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);

                                                }
                                                // The unit is set before the quantity is read, so
                                                // the conversion factor used for QtyInBase below is
                                                // read after the unit is in place.
                                                if (rowXElement.Attribute("UnitId") != null) bodyData.Unit = lh.GetCommonMstData(rowXElement.Attribute("UnitId").Value);
                                                // TransId, VoucherNo and RNo are mandatory. A
                                                // missing one throws, and the exception drops this
                                                // and all later lines.
                                                bodyData.TransId = Convert.ToInt64(rowXElement.Attribute("TransId").Value);
                                                bodyData.VoucherNo = rowXElement.Attribute("VoucherNo").Value;
                                                bodyData.RNo = Convert.ToInt32(rowXElement.Attribute("RNo").Value);
                                                if (rowXElement.Attribute("AgentId") != null)
                                                {
                                                    int AgentId = 0;
                                                    // TryParse turns a non-numeric AgentId into 0
                                                    // instead of throwing, unlike the Convert calls
                                                    // around it.
                                                    Int32.TryParse(rowXElement.Attribute("AgentId").Value, out AgentId);
                                                    bodyData.RefProductRNo = AgentId;
                                                }
                                                // The description always comes from the product
                                                // record, not from the voucher row.
                                                bodyData.Description = bodyData.Product.Description;
                                                // An ExecutiveId of 0 or less means no executive. An
                                                // id missing from ExecutiveList leaves Executive
                                                // unset rather than failing.
                                                if (rowXElement.Attribute("ExecutiveId") != null && Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value) > 0)
                                                {
                                                    List<CommonMstData> selectedColor = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                                                    if (selectedColor != null && selectedColor.Count > 0) bodyData.Executive = selectedColor[0];
                                                }

                                                // ContraAccountId is read with no presence check, so
                                                // a row missing it throws and ends the fill.
                                                bodyData.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ContraAccountId").Value);
                                                // Color and Size picked from the lists here can be
                                                // replaced further down: always in the non-validated
                                                // path, and in the validated path when the barcode
                                                // row carries its own ColorId or SizeId.
                                                if (rowXElement.Attribute("ColorId") != null && Convert.ToInt64(rowXElement.Attribute("ColorId").Value) > 0)
                                                {
                                                    List<CommonMstData> selectedColor = ColorList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ColorId").Value))).ToList();
                                                    if (selectedColor != null && selectedColor.Count > 0) bodyData.Color = selectedColor[0];
                                                }
                                                if (rowXElement.Attribute("SizeId") != null && Convert.ToInt64(rowXElement.Attribute("SizeId").Value) > 0)
                                                {
                                                    List<CommonMstData> selectedSize = SizeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("SizeId").Value))).ToList();
                                                    if (selectedSize != null && selectedSize.Count > 0) bodyData.Size = selectedSize[0];
                                                }

                                                // QtyInBase is the quantity times the line's
                                                // conversion factor. Example: Qty 2 with CF 12 gives
                                                // 24. With validation, the quantity is the barcode
                                                // row's own quantity.
                                                if (validateBarcodes)
                                                {
                                                    if (xEle2.Attribute("Qty") != null)
                                                    {
                                                        bodyData.Qty = Convert.ToDecimal(xEle2.Attribute("Qty").Value);
                                                        bodyData.QtyInBase = bodyData.Qty * bodyData.CF;
                                                    }

                                                }
                                                else
                                                {
                                                    if (rowXElement.Attribute("Qty") != null)
                                                    {
                                                        bodyData.Qty = Convert.ToDecimal(rowXElement.Attribute("Qty").Value);
                                                        bodyData.QtyInBase = bodyData.Qty * bodyData.CF;
                                                    }
                                                }

                                                // ReturnedQty, when present, records the quantity
                                                // already returned against this line.
                                                if (rowXElement.Attribute("ReturnedQty") != null) bodyData.ReturnQty = Convert.ToDecimal(rowXElement.Attribute("ReturnedQty").Value);
                                                if (rowXElement.Attribute("TransporterId") != null) bodyData.Scheme = lh.GetCommonMstData(rowXElement.Attribute("TransporterId").Value);
                                                if (rowXElement.Attribute("MRP") != null) bodyData.MRP = Convert.ToDecimal(rowXElement.Attribute("MRP").Value);
                                                // BEDRate sets MinRate in every branch. In the
                                                // credit-voucher branch it has already set
                                                // ExchangeRate as well.
                                                if (rowXElement.Attribute("BEDRate") != null) bodyData.MinRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                                                if (rowXElement.Attribute("Date1") != null)
                                                {
                                                    // Convert.ToDateTime parses with the current
                                                    // culture. The display string is then taken from the
                                                    // line's dd/MM/yyyy form of the date.
                                                    bodyData.ExpiryDate = Convert.ToDateTime(rowXElement.Attribute("Date1").Value);
                                                    bodyData.ExpiryDateString = bodyData.ExpiryDateAsddMMyyyy;
                                                }
                                                // The return balance starts at the full quantity, so
                                                // it must be set after Qty has been filled.
                                                bodyData.ReturnBalance = bodyData.Qty;
                                                // Margin and PurchaseRate are read from AddlDiscRate
                                                // and AddlDisc without presence checks, so rows
                                                // lacking either attribute throw at this point.
                                                bodyData.Margin = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                                                bodyData.PurchaseRate = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);

                                                // For sales-return rows when FBRCVNo is 1, the rate
                                                // reuses the SalesRate set in the branches above. A
                                                // zero rate is recomputed from the product and unit.
                                                // In every other case the Rate attribute is
                                                // mandatory.
                                                if (_summaryData.FBRCVNo == 1 && rowXElement.Attribute("MenuItemId") != null && new VoucherDataHelper().IsValidMenu(Convert.ToInt32(MenuItemId.AccountingSalesReturn), Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value)))
                                                {
                                                    bodyData.Rate = bodyData.SalesRate;
                                                    if (bodyData.Rate == 0) bodyData.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                                }
                                                else bodyData.Rate = Convert.ToDecimal(rowXElement.Attribute("Rate").Value);
                                                // DiscRate and Disc are mandatory, and a row without
                                                // them throws.
                                                bodyData.DiscRate = Convert.ToDecimal(rowXElement.Attribute("DiscRate").Value);
                                                bodyData.Disc = Convert.ToDecimal(rowXElement.Attribute("Disc").Value);
                                                if (rowXElement.Attribute("AddlDiscRate") != null) bodyData.AddlDiscRate = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                                                if (rowXElement.Attribute("AddlDisc") != null) bodyData.AddlDisc = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);
                                                if (rowXElement.Attribute("LineInfo") != null)
                                                {
                                                    bodyData.LineInfo = Convert.ToString(rowXElement.Attribute("LineInfo").Value);
                                                }
                                                if (rowXElement.Attribute("Narration1") != null)
                                                {
                                                    bodyData.Narration1 = Convert.ToString(rowXElement.Attribute("Narration1").Value);
                                                }
                                                // With validation, the attributes come from the
                                                // barcode row and each one is optional. Without
                                                // validation, they come from the voucher row under
                                                // other names: AreaId for brand, BeatId for category
                                                // and RouteId for subcategory.
                                                if (validateBarcodes)
                                                {
                                                    if (xEle2.Attribute("ColorId") != null) bodyData.Color = lh.GetCommonMstData(xEle2.Attribute("ColorId").Value);
                                                    if (xEle2.Attribute("SizeId") != null) bodyData.Size = lh.GetCommonMstData(xEle2.Attribute("SizeId").Value);
                                                    if (xEle2.Attribute("BrandId") != null) bodyData.Brand = lh.GetCommonMstData(xEle2.Attribute("BrandId").Value);
                                                    if (xEle2.Attribute("CategoryId") != null) bodyData.Category = lh.GetCommonMstData(xEle2.Attribute("CategoryId").Value);
                                                    if (xEle2.Attribute("SubCategoryId") != null) bodyData.SubCategory = lh.GetCommonMstData(xEle2.Attribute("SubCategoryId").Value);
                                                    if (xEle2.Attribute("ConsignmentNo") != null) bodyData.ConsignmentNo = xEle2.Attribute("ConsignmentNo").Value;
                                                    if (xEle2.Attribute("PartNo2") != null) bodyData.PartNo2 = xEle2.Attribute("PartNo2").Value;
                                                    if (xEle2.Attribute("ExchangeRate") != null)
                                                    {
                                                        bodyData.ExchangeRate = Convert.ToDecimal(xEle2.Attribute("ExchangeRate").Value);
                                                    }
                                                    if (xEle2.Attribute("CurrencyId") != null)
                                                    {
                                                        bodyData.Currency = lh.GetCommonMstData(xEle2.Attribute("CurrencyId").Value);
                                                    }
                                                    // SchemeQty and SchemeDiscRate are read only in this
                                                    // path. They feed the quantity-scheme rate applied
                                                    // just before the line is added.
                                                    if (xEle2.Attribute("SchemeQty") != null) bodyData.SchemeQty = Convert.ToDecimal(xEle2.Attribute("SchemeQty").Value);
                                                    if (xEle2.Attribute("SchemeDiscRate") != null) bodyData.BSchemeDiscRate = Convert.ToDecimal(xEle2.Attribute("SchemeDiscRate").Value);
                                                }
                                                else
                                                {
                                                    if (rowXElement.Attribute("Narration3") != null)
                                                    {
                                                        // Narration3 and Narration2 carry ConsignmentNo and
                                                        // PartNo2 when the line comes from the voucher row
                                                        // alone.
                                                        bodyData.ConsignmentNo = Convert.ToString(rowXElement.Attribute("Narration3").Value);
                                                    }
                                                    if (rowXElement.Attribute("Narration2") != null)
                                                    {
                                                        bodyData.PartNo2 = Convert.ToString(rowXElement.Attribute("Narration2").Value);
                                                    }
                                                    // These five lookups have no presence checks, so in
                                                    // the non-validated path a row missing ColorId,
                                                    // AreaId, SizeId, BeatId or RouteId throws.
                                                    bodyData.Color = lh.GetCommonMstData(rowXElement.Attribute("ColorId").Value);
                                                    bodyData.Brand = lh.GetCommonMstData(rowXElement.Attribute("AreaId").Value);
                                                    bodyData.Size = lh.GetCommonMstData(rowXElement.Attribute("SizeId").Value);
                                                    bodyData.Category = lh.GetCommonMstData(rowXElement.Attribute("BeatId").Value);
                                                    bodyData.SubCategory = lh.GetCommonMstData(rowXElement.Attribute("RouteId").Value);
                                                }

                                                // Type, SubType, Style and Variant are optional and
                                                // are set the same way in both paths.
                                                if (rowXElement.Attribute("TypeId") != null) bodyData.Type = lh.GetCommonMstData(rowXElement.Attribute("TypeId").Value);

                                                if (rowXElement.Attribute("SubTypeId") != null) bodyData.SubType = lh.GetCommonMstData(rowXElement.Attribute("SubTypeId").Value);

                                                if (rowXElement.Attribute("StyleId") != null) bodyData.Style = lh.GetCommonMstData(rowXElement.Attribute("StyleId").Value);

                                                if (rowXElement.Attribute("VariantId") != null) bodyData.Variant = lh.GetCommonMstData(rowXElement.Attribute("VariantId").Value);
                                                //General
                                                if (rowXElement.Attribute("MarginRate") != null) bodyData.MarginPercentage = Convert.ToDecimal(rowXElement.Attribute("MarginRate").Value);
                                                // The margin and sale discount percentages are read
                                                // only when present and apply in every branch.
                                                if (rowXElement.Attribute("SDiscRate") != null) bodyData.SaleDiscPercentage = Convert.ToDecimal(rowXElement.Attribute("SDiscRate").Value);

                                                if (rowXElement.Attribute("StyleNo") != null)
                                                {
                                                    bodyData.StyleNo = rowXElement.Attribute("StyleNo").Value;
                                                }
                                                if (rowXElement.Attribute("PendingId") != null)
                                                {
                                                    // One PendingId value feeds both PendingId and
                                                    // AgainstRNo.
                                                    bodyData.PendingId = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                                                    bodyData.AgainstRNo = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                                                }

                                                // The barcode is the row's LineInfo, the same value
                                                // used to match barcode rows above.
                                                bodyData.Barcode = rowXElement.Attribute("LineInfo").Value;
                                                // The scheme rate replaces Rate once the quantity
                                                // reaches the scheme quantity. Example: scheme
                                                // quantity 3 and scheme rate 90 give Rate 90 for Qty
                                                // 5, while Qty 2 keeps the voucher rate.
                                                if (bodyData.BSchemeDiscRate > 0 && bodyData.Qty >= bodyData.SchemeQty) bodyData.Rate = bodyData.BSchemeDiscRate;
                                                // The line is added only after every field is set. A
                                                // failure partway through this line therefore never
                                                // leaves a half-built line, because the catch clears
                                                // the grid anyway.
                                                _bodyDataSource.Add(bodyData);
                                                #endregion
                                            }
                                        }
                                    }
                                }

                            }


                        }
                    }
                }
            }
            catch
            {
                // The grid is cleared before rethrowing, so lines added before the failure do not
                // stay behind. The bare throw keeps the original stack trace.
                _bodyDataSource.Clear();
                throw;
            }
        }
        #endregion
        #region CopyVNo Processes
        /// <summary>
        /// Fills a new voucher from an existing one. Unlike the edit fillers, it reads
        /// "Collections" in the plural and has no UPI, Pendings or redeem sections. Products are
        /// skipped entirely when copying is based on available stock.
        /// </summary>
        public void FillValuesOfTheTransactionForCopyVNo(XElement editedDataXEle, bool editMode)
        {
            // Sections are grandchildren of the given element, and each one is handled when it is
            // reached in document order.
            foreach (var parentXEle in editedDataXEle.Elements())
            {
                foreach (var childXEle in parentXEle.Elements())
                {
                    // Names are compared as full XName strings, so an element carrying a namespace
                    // would not match any branch and would be ignored.
                    if (childXEle.Name.ToString() == "Header")
                    {

                        HeaderFillingValues(childXEle, editMode);

                    }
                    else if (childXEle.Name.ToString() == "Products")
                    {
                        // With stock-based copying on, the Products section is ignored here, so
                        // neither the grid nor its summary is filled from it.
                        if (!LoginUserOptions.EnableCopyVNoBasedOnAvailableStock)
                        {
                            BodyFillingValues(childXEle, editMode);
                            // Totals are recomputed right after the grid is filled. If both
                            // Products and ProductBarcodes are present, the summary is recomputed
                            // after each of them.
                            UpdateSummaryData();
                        }

                    }
                    else if (childXEle.Name.ToString() == "ProductBarcodes")
                    {
                        ProductBarcodesFillingValues(childXEle);
                        UpdateSummaryData();
                    }
                    else if (childXEle.Name.ToString() == "Collections")
                    {
                        CollectionValuesFillingProcessForCustomerDetails(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "Summary")
                    {
                        // The "Summary" section is passed to the charges and deductions collection
                        // filler, not to a summary filler.
                        ChargesDeductionsCollectionFillingProcess(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "PendingSetoff")
                    {
                        SetCreditVoucherPendingId(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "Exchange")
                    {
                        // Exchange lines carry their own totals, which are recomputed as soon as
                        // they are filled.
                        ExchangeProductsDataFilling(childXEle);
                        UpdateExchangeSummaryData();
                    }
                    else if (childXEle.Name.ToString() == "Loyality")
                    {
                        LoyalityPointsFilling(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "Coupons")
                    {
                        CouponsDataSourceFilling(childXEle);
                    }

                    
                }
            }
        }

        #endregion

        /// <summary>
        /// Refills the voucher for the non-POS edited-voucher flow. Products are always filled, and
        /// payment is read from "Collection" and "UPI". Loyalty points, redeem points and redeem
        /// values, both voucher-level and invoice-level, each have their own section name.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (var parentXEle in editedDataXEle.Elements())
            {
                foreach (var childXEle in parentXEle.Elements())
                {
                    if (childXEle.Name.ToString() == "Header")
                    {

                        HeaderFillingValues(childXEle, editMode);

                    }
                    else if (childXEle.Name.ToString() == "Products")
                    {
                        // Here the Products section is always passed to the plain body filler,
                        // with no stock or barcode option deciding the path.
                        BodyFillingValues(childXEle, editMode);
                        UpdateSummaryData();

                    }
                    else if (childXEle.Name.ToString() == "ProductBarcodes")
                    {
                        ProductBarcodesFillingValues(childXEle);
                        UpdateSummaryData();
                    }
                    else if (childXEle.Name.ToString() == "Collection")
                    {
                        // This flow uses the general collection filler, where the copy flow uses
                        // the customer-details variant.
                        CollectionValuesFillingProcess(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "UPI")
                    {
                        UPIValuesFillingProcessForPOS(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "Summary")
                    {
                        ChargesDeductionsCollectionFillingProcess(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "PendingSetoff")
                    {
                        SetCreditVoucherPendingId(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "Exchange")
                    {
                        ExchangeProductsDataFilling(childXEle);
                        UpdateExchangeSummaryData();
                    }
                    else if (childXEle.Name.ToString() == "Loyality")
                    {
                        LoyalityPointsFilling(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "Coupons")
                    {
                        CouponsDataSourceFilling(childXEle);
                    }
                   
                    else if (childXEle.Name.ToString() == "Pendings")
                    {
                        // Pending ids are taken only in edit mode. A non-edit call skips the
                        // "Pendings" section even when it is present.
                        if (editMode)
                        {
                            FillingPendingIdForEdit(childXEle);
                        }
                    }
                    else if (childXEle.Name.ToString() == "LoyalityPoints")
                    {
                        // LoyalityPoints, LoyalityRedeemPoints, LoyalityRedeemValue,
                        // InvRedeemValue and InvRedeemPoints are separate sections, each with its
                        // own filler.
                        LoyalitypointsfillingforAgInv(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "LoyalityRedeemPoints")
                    {
                        LoyalityRedeemPointsFilling(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "LoyalityRedeemValue")
                    {
                        LoyalityRedeemValueFilling(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "InvRedeemValue")
                    {
                        InvLoyalityRedeemValueFilling(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "InvRedeemPoints")
                    {
                        InvLoyalityRedeemPointsFilling(childXEle);
                    }
                }
            }
        }

        #region POS Voucher Filling

        /// <summary>
        /// Refills a POS voucher. Compared with the plain edit flow, it can route Products to a
        /// barcode-aware filler and uses POS variants for collection and pending setoff. It also
        /// restores bills adjustment, copy-number, gift voucher barcode and credit voucher
        /// sections.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForPOS(XElement editedDataXEle, bool editMode)
        {

            foreach (var parentXEle in editedDataXEle.Elements())
            {
                foreach (var childXEle in parentXEle.Elements())
                {
                    if (childXEle.Name.ToString() == "Header")
                    {

                        HeaderFillingValues(childXEle, editMode);

                    }
                    else if (childXEle.Name.ToString() == "Products")
                    {
                        // The user option chooses between the barcode-aware POS filler and the
                        // plain body filler. Either way, the totals are recomputed right after.
                        if (LoginUserOptions.AllowBarcodesInAccountingSales) BodyFillingValuesForSMBarcodesInPOS(childXEle, editMode); else BodyFillingValues(childXEle, editMode);
                        UpdateSummaryData();

                    }
                    else if (childXEle.Name.ToString() == "ProductBarcodes")
                    {
                        ProductBarcodesFillingValues(childXEle);
                        UpdateSummaryData();
                    }
                    else if (childXEle.Name.ToString() == "Collection")
                    {
                        // POS payments are read with the POS-specific collection filler, and UPI
                        // with the POS UPI filler.
                        CollectionValuesFillingProcessForPOS(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "UPI")
                    {
                        UPIValuesFillingProcessForPOS(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "Summary")
                    {
                        ChargesDeductionsCollectionFillingProcess(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "PendingSetoff")
                    {
                        // Pending setoff uses the POS variant here, unlike the other two flows.
                        SetCreditVoucherPendingIdForPOS(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "Exchange")
                    {
                        ExchangeProductsDataFilling(childXEle);
                        UpdateExchangeSummaryData();
                    }
                    else if (childXEle.Name.ToString() == "Loyality")
                    {
                        LoyalityPointsFilling(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "Coupons")
                    {
                        CouponsDataSourceFilling(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "BillsAdjusment")
                    {
                        // The adjustment summary is recomputed right after the adjusted bills are
                        // filled. The element name is matched exactly as spelled.
                        BillsAdjustmentFillingValues(childXEle);
                        UpdateBillsAdjustmentsSummary();
                    }
                    else if (childXEle.Name.ToString() == "CopyVNo")
                    {
                        // The copy-number section of a saved POS voucher is restored through its
                        // own filler.
                        CopyVNoFillingValues(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "GiftVoucherBarcodes")
                    {
                        GiftVoucherBarcodesFillingValues(childXEle);
                    }
                    
                    else if (childXEle.Name.ToString() == "CreditVoucher")
                    {
                        // Credit voucher data, when present, is filled after the sections before
                        // it in document order.
                        CreditVoucherDataFillingValues(childXEle);
                    }
                    else if (childXEle.Name.ToString() == "Pendings")
                    {
                        // As in the plain edit flow, pending ids are read only when editing.
                        if (editMode)
                        {
                            FillingPendingIdForEdit(childXEle);
                        }
                    }

                }
            }
        }

        #endregion

        #region Pending Id Setting for Edit
        /// <summary>
        /// Sets the footer pending id from the pendings whose type is Facilities or Account. A null
        /// or empty section does nothing. With several matches the last one wins. Example: Account
        /// with id 10 followed by Facilities with id 20 leaves 20. Every pending must carry a
        /// numeric PendingTypeId, and a matching one must also carry a numeric PendingId, or the
        /// conversion throws.
        /// </summary>
        private void FillingPendingIdForEdit(XElement pendingsXEle)
        {
            if (pendingsXEle != null && pendingsXEle.HasElements)
            {
                foreach (var pendingXEle in pendingsXEle.Elements())
                {
                    // The type id is compared as an integer against the two enum values. Pendings
                    // of any other type are passed over and leave the footer id unchanged.
                    if (Convert.ToInt32((int)PendingType.Facilities).Equals(Convert.ToInt32(pendingXEle.Attribute("PendingTypeId").Value)) || Convert.ToInt32((int)PendingType.Account).Equals(Convert.ToInt32(pendingXEle.Attribute("PendingTypeId").Value)))
                    {
                        _summaryData.FooterPendingId = Convert.ToInt64(pendingXEle.Attribute("PendingId").Value);
                    }
                }
            }
        }
        #endregion
    }
}
