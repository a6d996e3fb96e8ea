/*
 * Reloads a saved voucher, held as XML, into this view model so it can be shown or edited again.
 * Two dispatchers walk the grandchildren of the voucher document and pass each named section
 * (Header, Products, ProductBarcodes, Collection and so on) to its own filler. They recalculate
 * summaries straight after the product, barcode and exchange sections; the POS dispatcher also
 * handles bills adjustment, copy number, gift voucher barcode and credit voucher sections. A
 * separate method rebuilds the product grid by pairing saved product lines with barcode entries,
 * and small helpers fill the credit voucher list, the bills adjustment list and the footer pending
 * id. All of them write into shared fields such as _bodyDataSource, _summaryData,
 * _creditVoucherDataSource and _billsAdjustmentsDataSource, in the order the sections appear in
 * the XML.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace PrivoLia
{
    public partial class AccountingPOSViewModelNew
    {
        /// <summary>
        /// Rebuilds the body grid from a saved voucher. Each saved product line under "Products" is
        /// paired with entries in productsXEle whose Barcode equals the line's LineInfo and whose
        /// ProductId matches. Any exception ends the fill, empties the grid and is passed on to the
        /// caller.
        /// </summary>
        public void BodyFillingValuesForBarcodeAttributes(XElement productsXEle, XElement xele)
        {
            try
            {
                // Clearing first means the grid ends up holding only lines from this voucher, so
                // calling the method twice does not duplicate rows.
                _bodyDataSource.Clear();
                // Sections are looked for two levels below the root; grandchildren with any name
                // other than "Products" are passed over.
                foreach (XElement xele1 in (IEnumerable<XElement>)xele.Elements())
                {
                    foreach (XElement xele2 in (IEnumerable<XElement>)xele1.Elements())
                    {
                        if (xele2.Name.ToString() == "Products")
                        {
                            foreach (XElement productBarCodeXElem in xele2.Elements())
                            {
                                // A saved line missing LineInfo or ProductId is skipped entirely,
                                // since both values are needed for the barcode match below.
                                if (productBarCodeXElem.Attribute((XName)"LineInfo") != null && productBarCodeXElem.Attribute((XName)"ProductId") != null)
                                {
                                    bool isBarcodedProduct = false;
                                    // The base-unit record's IsSerialNoProduct value, checked
                                    // through bvh.ValidationForAllBarcodeTypes, decides whether
                                    // this product counts as barcoded. That flag later picks
                                    // whether quantity, sales rate and the descriptive masters
                                    // come from the matched barcode entry or from the saved line
                                    // itself.
                                    MstBaseUnitData bu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Convert.ToInt64(productBarCodeXElem.Attribute((XName)"ProductId").Value));
                                    if (bvh.ValidationForAllBarcodeTypes(bu.IsSerialNoProduct))
                                    {
                                        isBarcodedProduct = true;
                                    }
                                    // Matching is an exact string comparison on both Barcode
                                    // against LineInfo and ProductId against ProductId. Every
                                    // entry in productsXEle is read without a null check, so one
                                    // lacking Barcode or ProductId throws, and the catch below
                                    // then empties the grid.
                                    var filterProdBarCodes = productsXEle.Elements().Where(x => x.Attribute("Barcode").Value.Equals(productBarCodeXElem.Attribute("LineInfo").Value) && x.Attribute("ProductId").Value.Equals(productBarCodeXElem.Attribute("ProductId").Value)).ToList();

                                    // For a non-barcoded product the match list is reduced to
                                    // exactly one element. With no match, an empty placeholder
                                    // "Voucher" element is added so the loop still runs once; with
                                    // several matches, only the first is kept. A barcoded product
                                    // keeps every match: three matching barcode entries give three
                                    // grid rows, and zero matches give none.
                                    if (filterProdBarCodes != null && filterProdBarCodes.Count() == 0 && !isBarcodedProduct)
                                                filterProdBarCodes.Add(new XElement("Voucher"));
                                    else if (filterProdBarCodes != null && filterProdBarCodes.Count > 1 && !isBarcodedProduct)
                                                filterProdBarCodes = filterProdBarCodes.Take(1).ToList();

                                    // One grid row is built for each element left in the list.
                                    foreach (XElement eleProducts in filterProdBarCodes)
                                    {
                                        // For non-barcoded products both checks are bypassed,
                                        // which lets the attribute-less placeholder through. For
                                        // barcoded products, presence and equality of the key
                                        // attributes are confirmed again before the entry's values
                                        // are used.
                                        if (!isBarcodedProduct || (eleProducts.Attribute("Barcode") != null && productBarCodeXElem.Attribute("LineInfo") != null && eleProducts.Attribute("ProductId") != null && productBarCodeXElem.Attribute("ProductId") != null))
                                        {
                                            if (!isBarcodedProduct || (eleProducts.Attribute("Barcode").Value.Equals(productBarCodeXElem.Attribute("LineInfo").Value) && eleProducts.Attribute("ProductId").Value.Equals(productBarCodeXElem.Attribute("ProductId").Value)))
                                            {
                                                // The row is constructed with a reference to this
                                                // view model.
                                                var ab = new AccountingPOSBodyDataNew(this);
                                                // The product master is loaded by the saved
                                                // ProductId. Its Description is copied to the row
                                                // further down.
                                                ab.Product = lh.GetMasterDataFromDataBaseUsingMstId(productBarCodeXElem.Attribute((XName)"ProductId").Value);
                                                // Three mutually exclusive branches decide how
                                                // rate-related attributes are read. RMA inward
                                                // applies when RMA and transaction-level product
                                                // attributes are enabled and the saved MenuItemId is
                                                // valid for the RMA inward menu; RMA outward needs
                                                // an exact MenuItemId match; every other line takes
                                                // the last branch. The same attribute feeds
                                                // different properties per branch: CustomsDuty
                                                // becomes SalesRate for a non-barcoded inward line,
                                                // PRate for outward and NLC otherwise.
                                                if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes && productBarCodeXElem.Attribute((XName)"MenuItemId") != null && new VoucherDataHelper().IsValidMenu(Convert.ToInt32(MenuItemId.RMAInward), Convert.ToInt32(productBarCodeXElem.Attribute((XName)"MenuItemId").Value)))
                                                {
                                                    if (productBarCodeXElem.Attribute((XName)"FreeQty") != null)
                                                        ab.ExchangeRate = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"FreeQty").Value);
                                                    if (productBarCodeXElem.Attribute((XName)"ProjectId") != null)
                                                        ab.Currency.Id = Convert.ToInt64(productBarCodeXElem.Attribute((XName)"ProjectId").Value);
                                                    if (productBarCodeXElem.Attribute((XName)"BED") != null)
                                                        ab.PRate = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"BED").Value);
                                                    // BED is copied into BillDisc only when the base
                                                    // menu is the RMA inward POS menu and the summary's
                                                    // ApplyTotalBillDisc is non-zero.
                                                    if (productBarCodeXElem.Attribute((XName)"BED") != null && _baseMenuItemId == Convert.ToInt32(MenuItemId.RMAInwardPOS))
                                                    {
                                                        if (_summaryData.ApplyTotalBillDisc != 0)
                                                            ab.BillDisc = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"BED").Value);
                                                    }
                                                    // A barcoded inward line takes SalesRate from the
                                                    // matched barcode entry; a non-barcoded one takes it
                                                    // from CustomsDuty on the saved line. If the chosen
                                                    // attribute is absent, SalesRate keeps its prior
                                                    // value.
                                                    if (isBarcodedProduct)
                                                    {
                                                        if (eleProducts.Attribute((XName)"SalesRate") != null)
                                                        {
                                                            ab.SalesRate = Convert.ToDecimal(eleProducts.Attribute((XName)"SalesRate").Value);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (productBarCodeXElem.Attribute((XName)"CustomsDuty") != null)
                                                        {
                                                            ab.SalesRate = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"CustomsDuty").Value);
                                                        }
                                                    }
                                                    if (productBarCodeXElem.Attribute((XName)"CustomsDutyRate") != null)
                                                        ab.RatioWithVAT = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"CustomsDutyRate").Value);
                                                    if (productBarCodeXElem.Attribute((XName)"AddlDuty") != null)
                                                        ab.RatioWithoutVAT = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"AddlDuty").Value);
                                                }
                                                else if (LoginUserOptions.EnableRMA && productBarCodeXElem.Attribute((XName)"MenuItemId") != null && Convert.ToInt32(productBarCodeXElem.Attribute((XName)"MenuItemId").Value) == Convert.ToInt32(MenuItemId.RMAOutward))
                                                {
                                                    if (productBarCodeXElem.Attribute((XName)"CustomsDuty") != null)
                                                        ab.PRate = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"CustomsDuty").Value);
                                                    if (productBarCodeXElem.Attribute((XName)"CustomsDutyRate") != null)
                                                        ab.RatioWithVAT = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"CustomsDutyRate").Value);
                                                    if (productBarCodeXElem.Attribute((XName)"AddlDutyRate") != null)
                                                        ab.RatioWithoutVAT = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"AddlDutyRate").Value);
                                                    // Mirrors the inward rule, except that a
                                                    // non-barcoded outward line takes SalesRate from
                                                    // AddlDuty.
                                                    if (isBarcodedProduct)
                                                    {
                                                        if (eleProducts.Attribute((XName)"SalesRate") != null)
                                                        {
                                                            ab.SalesRate = Convert.ToDecimal(eleProducts.Attribute((XName)"SalesRate").Value);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (productBarCodeXElem.Attribute((XName)"AddlDuty") != null)
                                                        {
                                                            ab.SalesRate = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"AddlDuty").Value);
                                                        }
                                                    }
                                                    if (productBarCodeXElem.Attribute((XName)"FreeUnitId") != null)
                                                        ab.Currency = lh.GetCommonMstData(productBarCodeXElem.Attribute((XName)"FreeUnitId").Value);
                                                    // For outward lines BEDRate also sets ExchangeRate.
                                                    // BEDRate is read again below into MinRate for every
                                                    // line that carries it.
                                                    if (productBarCodeXElem.Attribute((XName)"BEDRate") != null)
                                                        ab.ExchangeRate = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"BEDRate").Value);
                                                }
                                                else
                                                {
                                                    // On ordinary lines, ProjectId selects the first
                                                    // matching entry in SchemeTypeList. An id with no
                                                    // match leaves SchemeType as the row created it.
                                                    if (productBarCodeXElem.Attribute((XName)"ProjectId") != null)
                                                    {
                                                        List<MstType> modelListWhereFound = SchemeTypeList.Where(x => x.Id.Equals(Convert.ToInt64(productBarCodeXElem.Attribute((XName)"ProjectId").Value))).ToList();
                                                        if (modelListWhereFound != null && modelListWhereFound.Count > 0)
                                                        {
                                                            ab.SchemeType = modelListWhereFound[0];
                                                        }
                                                    }
                                                    if (productBarCodeXElem.Attribute((XName)"CustomsDutyRate") != null)
                                                        ab.MaxRate = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"CustomsDutyRate").Value);
                                                    if (productBarCodeXElem.Attribute((XName)"CustomsDuty") != null)
                                                        ab.NLC = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"CustomsDuty").Value);
                                                }


                                                // From here on the steps apply to every branch.
                                                if (productBarCodeXElem.Attribute((XName)"UnitId") != null)
                                                    ab.Unit = lh.GetCommonMstData(productBarCodeXElem.Attribute((XName)"UnitId").Value);
                                                // TransId, VoucherNo and RNo are read without null
                                                // checks. Every saved line must carry them, and
                                                // Convert throws on a value that is not a number.
                                                ab.TransId = Convert.ToInt64(productBarCodeXElem.Attribute((XName)"TransId").Value);
                                                ab.VoucherNo = productBarCodeXElem.Attribute((XName)"VoucherNo").Value;
                                                ab.RNo = Convert.ToInt32(productBarCodeXElem.Attribute((XName)"RNo").Value);
                                                if (productBarCodeXElem.Attribute((XName)"AgentId") != null)
                                                {
                                                    int tempId = 0;
                                                    // AgentId is parsed with TryParse, so a non-numeric
                                                    // value gives RefProductRNo = 0 instead of throwing,
                                                    // unlike the other numeric attributes.
                                                    int.TryParse(productBarCodeXElem.Attribute((XName)"AgentId").Value, out tempId);
                                                    ab.RefProductRNo = tempId;
                                                }
                                                ab.Description = ab.Product.Description;
                                                // The Executive is looked up only for a positive id.
                                                // An id of 0, or one absent from ExecutiveList,
                                                // leaves Executive unset.
                                                if (productBarCodeXElem.Attribute((XName)"ExecutiveId") != null && Convert.ToInt64(productBarCodeXElem.Attribute((XName)"ExecutiveId").Value) > 0)
                                                {
                                                    List<CommonMstData> modelListWhereFound = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(productBarCodeXElem.Attribute((XName)"ExecutiveId").Value))).ToList();
                                                    if (modelListWhereFound != null && modelListWhereFound.Count > 0)
                                                    {
                                                        ab.Executive = modelListWhereFound[0];
                                                    }
                                                }
                                                // ContraAccountId has no null check and is required
                                                // on every saved line. Its master record becomes the
                                                // row's SalesAccount.
                                                ab.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(productBarCodeXElem.Attribute((XName)"ContraAccountId").Value);

                                                // Color and Size are taken from the preloaded lists
                                                // only for positive ids. Both may be replaced below:
                                                // a barcoded row takes them from the barcode entry
                                                // when present, and a non-barcoded row always
                                                // re-reads them through lh.GetCommonMstData.
                                                if (productBarCodeXElem.Attribute((XName)"ColorId") != null && Convert.ToInt64(productBarCodeXElem.Attribute((XName)"ColorId").Value) > 0)
                                                {
                                                    List<CommonMstData> modelListWhereFound = ColorList.Where(x => x.Id.Equals(Convert.ToInt64(productBarCodeXElem.Attribute((XName)"ColorId").Value))).ToList();
                                                    if (modelListWhereFound != null && modelListWhereFound.Count > 0)
                                                    {
                                                        ab.Color = modelListWhereFound[0];
                                                    }
                                                }
                                                if (productBarCodeXElem.Attribute((XName)"SizeId") != null && Convert.ToInt64(productBarCodeXElem.Attribute((XName)"SizeId").Value) > 0)
                                                {
                                                    List<CommonMstData> modelListWhereFound = SizeList.Where(x => x.Id.Equals(Convert.ToInt64(productBarCodeXElem.Attribute((XName)"SizeId").Value))).ToList();
                                                    if (modelListWhereFound != null && modelListWhereFound.Count > 0)
                                                    {
                                                        ab.Size = modelListWhereFound[0];
                                                    }
                                                }
                                                // QtyInBase is Qty times the row's CF at this point,
                                                // after Product and Unit were assigned above. For
                                                // example, Qty 2 with CF 12 gives QtyInBase 24. If
                                                // the chosen Qty attribute is absent, neither value
                                                // is touched.
                                                if (isBarcodedProduct)
                                                {
                                                    if (eleProducts.Attribute((XName)"Qty") != null)
                                                    {
                                                        ab.Qty = Convert.ToDecimal(eleProducts.Attribute((XName)"Qty").Value);
                                                        ab.QtyInBase = ab.Qty * ab.CF;
                                                    }
                                                }
                                                else
                                                {
                                                    if (productBarCodeXElem.Attribute((XName)"Qty") != null)
                                                    {
                                                        ab.Qty = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"Qty").Value);
                                                        ab.QtyInBase = ab.Qty * ab.CF;
                                                    }
                                                }
                                                // ReturnedQty is optional. It does not change the
                                                // ReturnBalance set below.
                                                if (productBarCodeXElem.Attribute((XName)"ReturnedQty") != null)
                                                {
                                                    ab.ReturnQty = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"ReturnedQty").Value);
                                                }
                                               
                                                // TransporterId is resolved to a master record and
                                                // stored as the row's Scheme.
                                                if (productBarCodeXElem.Attribute((XName)"TransporterId") != null)
                                                {
                                                    ab.Scheme = lh.GetCommonMstData(productBarCodeXElem.Attribute((XName)"TransporterId").Value);
                                                }
                                                if (productBarCodeXElem.Attribute((XName)"MRP") != null)
                                                {
                                                    ab.MRP = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"MRP").Value);
                                                }
                                                if (productBarCodeXElem.Attribute((XName)"BEDRate") != null)
                                                {
                                                    ab.MinRate = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"BEDRate").Value);
                                                }
                                                // The expiry date is parsed with Convert.ToDateTime.
                                                // The row's dd-MM-yyyy form is then copied into
                                                // ExpiryDateString so both stay in step.
                                                if (productBarCodeXElem.Attribute((XName)"Date1") != null)
                                                {
                                                    ab.ExpiryDate = Convert.ToDateTime(productBarCodeXElem.Attribute((XName)"Date1").Value);
                                                    ab.ExpiryDateString = ab.ExpiryDateAsddMMyyyy;
                                                }
                                                // ReturnBalance starts equal to the Qty just read.
                                                ab.ReturnBalance = ab.Qty;
                                                // AddlDiscRate and AddlDisc are read here without
                                                // null checks, so a line lacking either ends the
                                                // fill at this point. The guarded reads further down
                                                // copy the same values into AddlDiscRate and
                                                // AddlDisc.
                                                ab.Margin = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"AddlDiscRate").Value);
                                                ab.PurchaseRate = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"AddlDisc").Value);
                                                // When FBRCVNo is 1 and the line's menu is valid for
                                                // RMA inward, Rate takes the SalesRate worked out
                                                // above. If that is 0, the row derives rate, MRP and
                                                // discount rate from its product and unit. In every
                                                // other case, Rate comes from the saved Rate
                                                // attribute, which must then be present.
                                                if (_summaryData.FBRCVNo == 1 && productBarCodeXElem.Attribute((XName)"MenuItemId") != null && new VoucherDataHelper().IsValidMenu(Convert.ToInt32(MenuItemId.RMAInward), Convert.ToInt32(productBarCodeXElem.Attribute((XName)"MenuItemId").Value)))
                                                {
                                                    ab.Rate = ab.SalesRate;
                                                    if (ab.Rate == 0)
                                                        ab.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                                }
                                                else
                                                    ab.Rate = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"Rate").Value);
                                                // DiscRate and Disc are required on every saved
                                                // line.
                                                ab.DiscRate = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"DiscRate").Value);
                                                ab.Disc = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"Disc").Value);
                                                if (productBarCodeXElem.Attribute((XName)"AddlDiscRate") != null)
                                                    ab.AddlDiscRate = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"AddlDiscRate").Value);
                                                if (productBarCodeXElem.Attribute((XName)"AddlDisc") != null)
                                                    ab.AddlDisc = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"AddlDisc").Value);
                                                // LineInfo is always present here because of the
                                                // filter at the top of the loop, so this assignment
                                                // always runs.
                                                if (productBarCodeXElem.Attribute((XName)"LineInfo") != null)
                                                {
                                                    ab.LineInfo = Convert.ToString(productBarCodeXElem.Attribute((XName)"LineInfo").Value);
                                                }
                                                if (productBarCodeXElem.Attribute((XName)"Narration1") != null)
                                                {
                                                    ab.Narration1 = Convert.ToString(productBarCodeXElem.Attribute((XName)"Narration1").Value);
                                                }
                                                // Barcoded rows take their descriptive masters,
                                                // ConsignmentNo, PartNo2 and any ExchangeRate or
                                                // CurrencyId from the matched barcode entry. These
                                                // override values set earlier in the RMA branches.
                                                if (isBarcodedProduct)
                                                {
                                                    if (eleProducts.Attribute((XName)"ColorId") != null)
                                                        ab.Color = lh.GetCommonMstData(eleProducts.Attribute((XName)"ColorId").Value);
                                                    if (eleProducts.Attribute((XName)"SizeId") != null)
                                                        ab.Size = lh.GetCommonMstData(eleProducts.Attribute((XName)"SizeId").Value);
                                                    if (eleProducts.Attribute((XName)"BrandId") != null)
                                                        ab.Brand = lh.GetCommonMstData(eleProducts.Attribute((XName)"BrandId").Value);
                                                    if (eleProducts.Attribute((XName)"CategoryId") != null)
                                                        ab.Category = lh.GetCommonMstData(eleProducts.Attribute((XName)"CategoryId").Value);
                                                    if (eleProducts.Attribute((XName)"SubCategoryId") != null)
                                                        ab.SubCategory = lh.GetCommonMstData(eleProducts.Attribute((XName)"SubCategoryId").Value);
                                                    if (eleProducts.Attribute((XName)"ConsignmentNo") != null)
                                                        ab.ConsignmentNo = eleProducts.Attribute((XName)"ConsignmentNo").Value;
                                                    if (eleProducts.Attribute((XName)"PartNo2") != null)
                                                        ab.PartNo2 = eleProducts.Attribute((XName)"PartNo2").Value;
                                                    if (eleProducts.Attribute((XName)"ExchangeRate") != null)
                                                    {
                                                        ab.ExchangeRate = Convert.ToDecimal(eleProducts.Attribute((XName)"ExchangeRate").Value);
                                                    }
                                                    if (eleProducts.Attribute((XName)"CurrencyId") != null)
                                                    {
                                                        ab.Currency = lh.GetCommonMstData(eleProducts.Attribute((XName)"CurrencyId").Value);
                                                    }
                                                }
                                                else
                                                {
                                                    // Non-barcoded rows read these values from the saved
                                                    // line instead: Narration3 becomes ConsignmentNo,
                                                    // Narration2 PartNo2, AreaId Brand, BeatId Category
                                                    // and RouteId SubCategory. The ColorId, AreaId,
                                                    // SizeId, BeatId and RouteId reads have no null
                                                    // checks.
                                                    if (productBarCodeXElem.Attribute((XName)"Narration3") != null)
                                                    {
                                                        ab.ConsignmentNo = Convert.ToString(productBarCodeXElem.Attribute((XName)"Narration3").Value);
                                                    }
                                                    if (productBarCodeXElem.Attribute((XName)"Narration2") != null)
                                                    {
                                                        ab.PartNo2 = Convert.ToString(productBarCodeXElem.Attribute((XName)"Narration2").Value);
                                                    }
                                                    ab.Color = lh.GetCommonMstData(productBarCodeXElem.Attribute((XName)"ColorId").Value);
                                                    ab.Brand = lh.GetCommonMstData(productBarCodeXElem.Attribute((XName)"AreaId").Value);
                                                    ab.Size = lh.GetCommonMstData(productBarCodeXElem.Attribute((XName)"SizeId").Value);
                                                    ab.Category = lh.GetCommonMstData(productBarCodeXElem.Attribute((XName)"BeatId").Value);
                                                    ab.SubCategory = lh.GetCommonMstData(productBarCodeXElem.Attribute((XName)"RouteId").Value);
                                                }
                                                // Type, SubType, Style, Variant and the percentage
                                                // fields are read from the saved line whatever the
                                                // barcode flag.
                                                if (productBarCodeXElem.Attribute((XName)"TypeId") != null)
                                                    ab.Type = lh.GetCommonMstData(productBarCodeXElem.Attribute((XName)"TypeId").Value);
                                                if (productBarCodeXElem.Attribute((XName)"SubTypeId") != null)
                                                    ab.SubType = lh.GetCommonMstData(productBarCodeXElem.Attribute((XName)"SubTypeId").Value);
                                                if (productBarCodeXElem.Attribute((XName)"StyleId") != null)
                                                    ab.Style = lh.GetCommonMstData(productBarCodeXElem.Attribute((XName)"StyleId").Value);
                                                if (productBarCodeXElem.Attribute((XName)"VariantId") != null)
                                                    ab.Variant = lh.GetCommonMstData(productBarCodeXElem.Attribute((XName)"VariantId").Value);
                                                if (productBarCodeXElem.Attribute((XName)"MarginRate") != null)
                                                    ab.MarginPercentage = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"MarginRate").Value);
                                                if (productBarCodeXElem.Attribute((XName)"SDiscRate") != null)
                                                    ab.SaleDiscPercentage = Convert.ToDecimal(productBarCodeXElem.Attribute((XName)"SDiscRate").Value);
                                                if (productBarCodeXElem.Attribute((XName)"StyleNo") != null)
                                                {
                                                    ab.StyleNo = productBarCodeXElem.Attribute((XName)"StyleNo").Value;
                                                }
                                                if (productBarCodeXElem.Attribute((XName)"PendingId") != null)
                                                {
                                                    // The same PendingId value feeds both PendingId and
                                                    // AgainstRNo.
                                                    ab.PendingId = Convert.ToInt64(productBarCodeXElem.Attribute((XName)"PendingId").Value);
                                                    ab.AgainstRNo = Convert.ToInt64(productBarCodeXElem.Attribute((XName)"PendingId").Value);
                                                }
                                                
                                                // Barcode is set from the saved LineInfo. For
                                                // barcoded rows this equals the matched entry's
                                                // Barcode because of the equality checks above.
                                                ab.Barcode = productBarCodeXElem.Attribute((XName)"LineInfo").Value;
                                                // The row enters the grid only once every field has
                                                // been set. A failure part-way through a row never
                                                // adds it.
                                                _bodyDataSource.Add(ab);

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
                _bodyDataSource.Clear();
                // A bare throw rethrows the original exception with its stack trace kept.
                throw;
            }
        }

        /// <summary>
        /// Dispatches each section of an edited voucher to its filler by exact element name, in
        /// document order; unknown names are ignored. editMode goes to the header and product
        /// fillers and decides whether the Pendings section is applied. UpdateSummaryData runs
        /// right after each Products or ProductBarcodes section, and UpdateExchangeSummaryData
        /// after Exchange.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            // As in the body filler, sections are found two levels below the root element.
            foreach (XElement xele in editedDataXEle.Elements())
            {
                foreach (XElement xele1 in xele.Elements())
                {
                    if (xele1.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(xele1, editMode);
                    }
                    else if (xele1.Name.ToString() == "Products")
                    {
                        BodyFillingValues(xele1, editMode);
                        UpdateSummaryData();
                    }
                    else if (xele1.Name.ToString() == "ProductBarcodes")
                    {
                        ProductBarcodesFillingValues(xele1);
                        UpdateSummaryData();
                    }
                    else if (xele1.Name.ToString() == "Collection")
                    {
                        CollectionValuesFillingProcess(xele1);
                    }
                    else if (xele1.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(xele1);
                    }
                    else if (xele1.Name.ToString() == "Summary")
                    {
                        ChargesDeductionsCollectionFillingProcess(xele1);
                    }
                    else if (xele1.Name.ToString() == "PendingSetoff")
                    {
                        SetCreditVoucherPendingId(xele1);
                    }
                    else if (xele1.Name.ToString() == "Exchange")
                    {
                        ExchangeProductsDataFilling(xele1);
                        UpdateExchangeSummaryData();
                    }
                    else if (xele1.Name.ToString() == "Loyality")
                    {
                        LoyalityPointsFilling(xele1);
                    }
                    else if (xele1.Name.ToString() == "Coupons")
                    {
                        CouponsDataSourceFilling(xele1);
                    }
                    else if (xele1.Name.ToString() == "Pendings")
                    {
                        // When editMode is false the Pendings section is skipped and
                        // FooterPendingId keeps its current value.
                        if (editMode)
                        {
                            FillingPendingIdForEdit(xele1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans every pending entry and stores the PendingId of each sales-invoice or
        /// purchase-invoice entry in FooterPendingId. When several match, the last one wins; when
        /// none match, or the element is null or empty, the field is left unchanged.
        /// </summary>
        private void FillingPendingIdForEdit(XElement pendingsXEle)
        {
            if (pendingsXEle != null && pendingsXEle.HasElements)
            {
                foreach (XElement xele in pendingsXEle.Elements())
                {
                    // PendingTypeId is required on every child and is compared as an integer
                    // against the two PendingType values.
                    if (Convert.ToInt32(PendingType.SalesInvoice).Equals(Convert.ToInt32(xele.Attribute((XName)"PendingTypeId").Value)) || Convert.ToInt32(PendingType.PurchaseInvoice).Equals(Convert.ToInt32(xele.Attribute((XName)"PendingTypeId").Value)))
                    {
                        _summaryData.FooterPendingId = Convert.ToInt64(xele.Attribute((XName)"PendingId").Value);
                    }
                }
            }
        }

        /// <summary>
        /// POS counterpart of the edited-voucher dispatcher, with the same handling for the shared
        /// sections. Collection and PendingSetoff go to their ForPOS fillers, and a Pendings
        /// section is ignored. BillsAdjusment, CopyVNo, GiftVoucherBarcodes and CreditVoucher
        /// sections are handled too, each matched by exact element name.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForPOS(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement xele in editedDataXEle.Elements())
            {
                foreach (XElement xele1 in xele.Elements())
                {
                    if (xele1.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(xele1, editMode);
                    }
                    else if (xele1.Name.ToString() == "Products")
                    {
                        BodyFillingValues(xele1, editMode);
                        UpdateSummaryData();
                    }
                    else if (xele1.Name.ToString() == "ProductBarcodes")
                    {
                        ProductBarcodesFillingValues(xele1);
                        UpdateSummaryData();
                    }
                    else if (xele1.Name.ToString() == "Collection")
                    {
                        CollectionValuesFillingProcessForPOS(xele1);
                    }
                    else if (xele1.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(xele1);
                    }
                    else if (xele1.Name.ToString() == "Summary")
                    {
                        ChargesDeductionsCollectionFillingProcess(xele1);
                    }
                    else if (xele1.Name.ToString() == "PendingSetoff")
                    {
                        SetCreditVoucherPendingIdForPOS(xele1);
                    }
                    else if (xele1.Name.ToString() == "Exchange")
                    {
                        ExchangeProductsDataFilling(xele1);
                        UpdateExchangeSummaryData();
                    }
                    else if (xele1.Name.ToString() == "Loyality")
                    {
                        LoyalityPointsFilling(xele1);
                    }
                    else if (xele1.Name.ToString() == "Coupons")
                    {
                        CouponsDataSourceFilling(xele1);
                    }
                    else if (xele1.Name.ToString() == "BillsAdjusment")
                    {
                        // The bills adjustment list is rebuilt first, and its summary is refreshed
                        // from the new list straight after.
                        BillsAdjustmentFillingValues(xele1);
                        UpdateBillsAdjustmentsSummary();
                    }
                    else if (xele1.Name.ToString() == "CopyVNo")
                    {
                        CopyVNoFillingValues(xele1);
                    }
                    else if (xele1.Name.ToString() == "GiftVoucherBarcodes")
                    {
                        GiftVoucherBarcodesFillingValues(xele1);
                    }
                    else if (xele1.Name.ToString() == "CreditVoucher")
                    {
                        // Credit voucher rows are appended to _creditVoucherDataSource; that list
                        // is not cleared here.
                        CreditVoucherDataFillingValues(xele1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds one credit voucher row per child element and, alongside, a comma-separated list
        /// of voucher numbers in CreditVoucherNo. For example, three children A, B and C give
        /// "A,B,C", with no trailing comma.
        /// </summary>
        private void CreditVoucherDataFillingValues(XElement dataXEle)
        {
            // i counts the children handled so far, starting from 1 after the first increment, so
            // the last child can be told apart.
            int i = 0;
            // CreditVoucherNo is reset so the joined list holds only this section's numbers. The
            // row list itself is not reset, so repeated calls append more rows.
            _summaryData.CreditVoucherNo = string.Empty;
            foreach (XElement xele in dataXEle.Elements())
            {
                i++;
                AccountingCreditVoucherData data = new AccountingCreditVoucherData();
                if (xele.Attribute((XName)"CreditVoucher") != null)
                    data.CreditVoucher = xele.Attribute((XName)"CreditVoucher").Value;
                if (xele.Attribute((XName)"PendingId") != null)
                    data.PendingId = Convert.ToInt64(xele.Attribute((XName)"PendingId").Value);
                // PendingSetoffValue sets both the amount and the pending balance, so each balance
                // starts equal to its amount.
                if (xele.Attribute((XName)"PendingSetoffValue") != null)
                    data.CreditVoucherAmount = Convert.ToDecimal(xele.Attribute((XName)"PendingSetoffValue").Value);
                if (xele.Attribute((XName)"PendingSetoffValue") != null)
                    data.PendingBalance = Convert.ToDecimal((xele.Attribute((XName)"PendingSetoffValue").Value));
                // The child count is taken again on every pass. Only when i reaches it, at the
                // last child, is the comma left off.
                if (i < dataXEle.Elements().Count())
                    _summaryData.CreditVoucherNo = _summaryData.CreditVoucherNo + data.CreditVoucher + ","; 
                else
                    _summaryData.CreditVoucherNo = _summaryData.CreditVoucherNo + data.CreditVoucher;
                _creditVoucherDataSource.Add(data);
            }
        }

        /// <summary>
        /// Replaces the bills adjustment list with one row per BillsAdjusmentData child; children
        /// with other names are ignored.
        /// </summary>
        private void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            _billsAdjustmentsDataSource.Clear();
            foreach (XElement xele in billsAdjustmentsXEle.Elements())
            {
                if (xele.Name.ToString() == "BillsAdjusmentData")
                {
                    // Each row is given its own new BillsAdjustmentsViewModel.
                    BillsAdjustmentsData data = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    // PendingId, Date, VoucherNo, AgainstTransId, PendingRaised, Balance and
                    // AmountAdjust are required and throw if missing. RefBillDate and RefBillNo
                    // are optional, and both dates are kept as the raw strings.
                    data.PendingId = Convert.ToInt64(xele.Attribute((XName)"PendingId").Value);
                    data.Date = xele.Attribute((XName)"Date").Value;
                    data.VoucherNo = xele.Attribute((XName)"VoucherNo").Value;
                    data.AgainstTransId = Convert.ToInt64(xele.Attribute((XName)"AgainstTransId").Value);
                    if (xele.Attribute((XName)"RefBillDate") != null)
                        data.RefBillDate = xele.Attribute((XName)"RefBillDate").Value;
                    if (xele.Attribute((XName)"RefBillNo") != null)
                        data.RefBillNo = xele.Attribute((XName)"RefBillNo").Value;
                    data.PendingRaised = Convert.ToDecimal(xele.Attribute((XName)"PendingRaised").Value);
                    data.Balance = Convert.ToDecimal(xele.Attribute((XName)"Balance").Value);
                    // The saved AmountAdjust value becomes the row's Adjustments.
                    data.Adjustments = Convert.ToDecimal(xele.Attribute((XName)"AmountAdjust").Value);
                    _billsAdjustmentsDataSource.Add(data);
                }
            }
        }
    }
}
