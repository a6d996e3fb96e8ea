/*
 * Rebuilds a sales voucher's on-screen state from voucher XML supplied by the server.
 * BodyFillingValuesForBarcodeAttributes clears the body rows and rebuilds them by pairing each
 * product line with matching barcode-attribute elements, then appends a fresh row.
 * FillingValuesForServer and FillingValuesForServerForCopyVNo walk each voucher's sections in
 * document order, pass each one to its filling method, and refresh the matching summary straight
 * after. FillingPendingIdForEdit links pending references to footer fields or to body rows. All of
 * them share the view model's _bodyDataSource, _headerData and _footerData state, and several
 * branches depend on LoginUserOptions flags.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using BrivaVio;

namespace PrivoLia.TransactionsModel
{
    public partial class AccountingSalesViewModel
    {

        /// <summary>
        /// Rebuilds the body grid from two XML trees. xele holds the voucher, whose product lines
        /// sit in second-level "Products" elements. productsXEle holds the barcode-attribute rows.
        /// Each product line that has both LineInfo and ProductId becomes zero, one or several
        /// AccountingSalesBodyData rows in _bodyDataSource. After every line is processed, one more
        /// row is added through AddNewRowToTheDataGridWithHeaderMstValues.
        /// </summary>
        public void BodyFillingValuesForBarcodeAttributes(XElement productsXEle, XElement xele)
        {
            // Every exception reaches the caller unchanged. Because the rows are cleared before
            // parsing starts, a failure partway (a missing required attribute, a bad number, a
            // zero CF) leaves only the rows built before the failure, and no trailing new row is
            // added.
            try
            {
                // Clearing first stops rows from an earlier load from mixing with the rebuilt
                // ones.
                _bodyDataSource.Clear();
                // Only grandchildren of xele named "Products" are read. The expected shape is
                // root, then voucher element, then Products, then one element per product line.
                // Any other second-level element is ignored.
                foreach (XElement list in xele.Elements())
                {
                    foreach (XElement list2 in list.Elements())
                    {
                        if (list2.Name.ToString() == "Products")
                        {
                            foreach (XElement productsDataXEle in list2.Elements())
                            {
                                // Product lines without LineInfo or ProductId are skipped silently
                                // and produce no row.
                                if (productsDataXEle.Attribute("LineInfo") != null && productsDataXEle.Attribute("ProductId") != null)
                                {
                                    var isUnique = false;
                                    var MasterPropertiesHelper = new MasterPropertiesHelper();
                                    // ProductId must be numeric: Convert.ToInt64 throws
                                    // FormatException on other text, and the catch passes that on.
                                    var mstproductsdata = MasterPropertiesHelper.GetMstBaseUnitDataByGivenId(Convert.ToInt64(productsDataXEle.Attribute("ProductId").Value));
                                    // isUnique is true when bvh.ValidationForAllBarcodeTypes
                                    // accepts the product's IsSerialNoProduct flag. It decides
                                    // whether attributes are read from the matched barcode row or
                                    // from the product line itself.
                                    if (bvh.ValidationForAllBarcodeTypes(mstproductsdata.IsSerialNoProduct))
                                    {
                                        isUnique = true;
                                    }
                                    // Barcode rows are matched to this product line by LineInfo
                                    // equal to Barcode and by equal ProductId. A product with
                                    // per-barcode attributes can therefore produce several grid
                                    // rows, one for each matching barcode row; any other product
                                    // line produces one. Every element under productsXEle is
                                    // expected to carry both Barcode and ProductId attributes.
                                    List<XElement> xeles = productsXEle.Elements().Where(x =>
                                        x.Attribute("Barcode").Value.Equals(productsDataXEle.Attribute("LineInfo").Value)
                                        && x.Attribute("ProductId").Value.Equals(productsDataXEle.Attribute("ProductId").Value)).ToList();
                                    // For a line that is not unique, a match count of zero is
                                    // padded with an empty "Voucher" placeholder, and a count
                                    // above one is cut to the first match, so the loop always runs
                                    // exactly once. For a unique line nothing is padded. A unique
                                    // product with no matching barcode row therefore produces no
                                    // grid row at all. For example, three matching barcode rows
                                    // give three rows when unique and one row otherwise.
                                    if (xeles != null && xeles.Count() == 0 && !isUnique)
                                        xeles.Add(new XElement("Voucher"));
                                    else if (xeles != null && xeles.Count > 1 && !isUnique)
                                        xeles = xeles.Take(1).ToList();
                                    foreach (XElement xele1 in xeles)
                                    {
                                        // && binds tighter than ||, so for a unique line both
                                        // checks require the four attributes to be present and
                                        // equal. For a line that is not unique, !isUnique
                                        // short-circuits both checks, which lets the
                                        // attribute-less placeholder through without any of its
                                        // attributes being read.
                                        if (!isUnique || xele1.Attribute("Barcode") != null && productsDataXEle.Attribute("LineInfo") != null && xele1.Attribute("ProductId") != null && productsDataXEle.Attribute("ProductId") != null)
                                            if (!isUnique || xele1.Attribute("Barcode").Value.Equals(productsDataXEle.Attribute("LineInfo").Value)
                                        && xele1.Attribute("ProductId").Value.Equals(productsDataXEle.Attribute("ProductId").Value))
                                            {
                                                // The new row is given this view model. Every lookup
                                                // below goes through lh, using the id text taken
                                                // from the XML.
                                                var bodydata = new AccountingSalesBodyData(this);
                                                // Description and ProductGroup are copied from the
                                                // looked-up product, so the product's Group must not
                                                // be null.
                                                bodydata.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                                                bodydata.Description = bodydata.Product.Description;
                                                bodydata.ProductGroup = bodydata.Product.Group.Name;
                                                // Type, SubType, Style and Variant are optional and
                                                // keep their defaults when the attribute is absent.
                                                if (productsDataXEle.Attribute("TypeId") != null)
                                                    bodydata.Type = lh.GetCommonMstData(productsDataXEle.Attribute("TypeId").Value);
                                                if (productsDataXEle.Attribute("SubTypeId") != null)
                                                    bodydata.SubType = lh.GetCommonMstData(productsDataXEle.Attribute("SubTypeId").Value);
                                                if (productsDataXEle.Attribute("StyleId") != null)
                                                    bodydata.Style = lh.GetCommonMstData(productsDataXEle.Attribute("StyleId").Value);
                                                if (productsDataXEle.Attribute("VariantId") != null)
                                                    bodydata.Variant = lh.GetCommonMstData(productsDataXEle.Attribute("VariantId").Value);
                                                if (productsDataXEle.Attribute("MarginRate") != null)
                                                    bodydata.MarginPercentage = Convert.ToDecimal(productsDataXEle.Attribute("MarginRate").Value);
                                                if (productsDataXEle.Attribute("SDiscRate") != null)
                                                    bodydata.SaleDiscPercentage = Convert.ToDecimal(productsDataXEle.Attribute("SDiscRate").Value);
                                                // BED fills BillDisc only when this screen's
                                                // _menuItemId is Accessories. The same attribute can
                                                // be read again further down into PRate.
                                                if (productsDataXEle.Attribute("BED") != null)
                                                    if (_menuItemId == Convert.ToInt32(MenuItemId.Accessories))
                                                    {
                                                        bodydata.BillDisc = Convert.ToDecimal(productsDataXEle.Attribute("BED").Value);
                                                    }
                                                // Date1 is parsed with Convert.ToDateTime under the
                                                // current culture. ExpiryDateString then takes the
                                                // row's dd/MM/yyyy form of that date.
                                                if (productsDataXEle.Attribute("Date1") != null)
                                                {
                                                    bodydata.ExpiryDate = Convert.ToDateTime(productsDataXEle.Attribute("Date1").Value);
                                                    bodydata.ExpiryDateString = bodydata.ExpiryDateAsddMMyyyy;
                                                }

                                                // ContraAccountId is required. When the lookup
                                                // returns an account with Id 0, the row falls back
                                                // to the header's contra account as it stands when
                                                // this method runs.
                                                bodydata.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                                                if(bodydata.ContraAccount.Id==0)
                                                {
                                                    bodydata.ContraAccount = _headerData.ContraAccount;
                                                }
                                                // CF is required, and it must be set before the
                                                // PendingQty and PendingBalanceQty divisions below.
                                                bodydata.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                                                if (productsDataXEle.Attribute("PendingVNo") != null)
                                                {
                                                    bodydata.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
                                                }
                                                if (productsDataXEle.Attribute("PendingVNoDate") != null)
                                                {
                                                    bodydata.PendingDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                                                }
                                                if (productsDataXEle.Attribute("RefBillNo") != null)
                                                {
                                                    bodydata.PendingRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                                                }
                                                if (productsDataXEle.Attribute("RefBillDate") != null)
                                                {
                                                    bodydata.PendingRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                                                }
                                                if (productsDataXEle.Attribute("PendingQty") != null)
                                                {
                                                    // The stored pending quantity is divided by the
                                                    // conversion factor CF to express it in the line's
                                                    // unit. For example, a stored 24 with CF 12 gives 2.
                                                    // This relies on CF having been read on an earlier
                                                    // line. A CF of zero would throw a
                                                    // DivideByZeroException, which the outer catch
                                                    // passes on, and loading stops partway.
                                                    bodydata.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value) / bodydata.CF;
                                                }
                                                // Same conversion as PendingQty. For example, a
                                                // stored 36 with CF 12 gives 3.
                                                if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                                                {
                                                    bodydata.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value) / bodydata.CF;
                                                }
                                                // The same PendingId value is stored both as
                                                // PendingId and as AgainstRNo.
                                                if (productsDataXEle.Attribute("PendingId") != null)
                                                {
                                                    bodydata.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                                                    bodydata.AgainstRNo = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                                                }
                                                // This method never assigns PendingTypeId, so the
                                                // branch depends on the value the new row already
                                                // carries. For VAT goods received notes, PAVPQty is
                                                // the assessable value per pending unit. For
                                                // example, AssVal 500 with PendingQty 2 gives 250.
                                                // The PendingQty > 0 guard stops a division by zero
                                                // and leaves PAVPQty unset. For every other pending
                                                // type, AddlDuty is copied as is.
                                                if (bodydata.PendingTypeId.Equals(Convert.ToInt32(PendingType.VATGoodsReceivedNote)))
                                                {
                                                    if (productsDataXEle.Attribute("AssVal") != null)
                                                    {
                                                        decimal gssVal = Convert.ToDecimal(productsDataXEle.Attribute("AssVal").Value);
                                                        if (bodydata.PendingQty > 0)
                                                            bodydata.PAVPQty = gssVal / bodydata.PendingQty;
                                                    }
                                                }
                                                else
                                                {
                                                    if (productsDataXEle.Attribute("AddlDuty") != null)
                                                    {
                                                        bodydata.PAVPQty = Convert.ToDecimal(productsDataXEle.Attribute("AddlDuty").Value);
                                                    }
                                                }
                                                // RouteId fills Reason here. For lines that are not
                                                // unique, it also fills SubCategory further down.
                                                if (productsDataXEle.Attribute("RouteId") != null)
                                                {
                                                    bodydata.Reason = lh.GetCommonMstData(productsDataXEle.Attribute("RouteId").Value);
                                                }


                                                // UnitId is required.
                                                bodydata.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                                                // For unique lines, attributes come from the matched
                                                // barcode row xele1, and each one is optional. Qty
                                                // and QtyInBase both take that row's Qty with no CF
                                                // conversion, and they stay at their defaults when
                                                // it is absent. The scheme fields are set only in
                                                // this branch.
                                                if (isUnique)
                                                {
                                                    if (xele1.Attribute("ColorId") != null)
                                                        bodydata.Color = lh.GetCommonMstData(xele1.Attribute("ColorId").Value);
                                                    if (xele1.Attribute("SizeId") != null)
                                                        bodydata.Size = lh.GetCommonMstData(xele1.Attribute("SizeId").Value);
                                                    if (xele1.Attribute("BrandId") != null)
                                                        bodydata.Brand = lh.GetCommonMstData(xele1.Attribute("BrandId").Value);
                                                    if (xele1.Attribute("CategoryId") != null)
                                                        bodydata.Category = lh.GetCommonMstData(xele1.Attribute("CategoryId").Value);
                                                    if (xele1.Attribute("SubCategoryId") != null)
                                                        bodydata.SubCategory = lh.GetCommonMstData(xele1.Attribute("SubCategoryId").Value);
                                                    if (xele1.Attribute("ConsignmentNo") != null)
                                                        bodydata.ConsignmentNo = xele1.Attribute("ConsignmentNo").Value;
                                                    if (xele1.Attribute("PartNo2") != null)
                                                        bodydata.PartNo2 = xele1.Attribute("PartNo2").Value;
                                                    if (xele1.Attribute("ExchangeRate") != null)
                                                    {
                                                        bodydata.ExchangeRate = Convert.ToDecimal(xele1.Attribute("ExchangeRate").Value);
                                                    }
                                                    if (xele1.Attribute("CurrencyId") != null)
                                                    {
                                                        bodydata.CurrencyId = Convert.ToInt64(xele1.Attribute("CurrencyId").Value);
                                                    }
                                                    if (xele1.Attribute("Qty") != null)
                                                    {
                                                        bodydata.Qty = Convert.ToDecimal(xele1.Attribute("Qty").Value);
                                                        bodydata.QtyInBase = Convert.ToDecimal(xele1.Attribute("Qty").Value);
                                                    }
                                                    if (xele1.Attribute("SchemeQty") != null)
                                                        bodydata.SchemeQty = Convert.ToDecimal(xele1.Attribute("SchemeQty").Value);
                                                    if (xele1.Attribute("SchemeDiscRate") != null)
                                                        bodydata.BSchemeDiscRate = Convert.ToDecimal(xele1.Attribute("SchemeDiscRate").Value);
                                                }
                                                else
                                                {
                                                    // For lines that are not unique, attributes come
                                                    // from the product line. ColorId, SizeId and AreaId
                                                    // are required. AreaId fills Brand, BeatId fills
                                                    // Category, RouteId fills SubCategory, Narration3
                                                    // fills ConsignmentNo and Narration2 fills PartNo2.
                                                    bodydata.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                                                    bodydata.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);
                                                    bodydata.Brand = lh.GetCommonMstData(productsDataXEle.Attribute("AreaId").Value);
                                                    if (productsDataXEle.Attribute("BeatId") != null)
                                                    {
                                                        bodydata.Category = lh.GetCommonMstData(productsDataXEle.Attribute("BeatId").Value);
                                                    }
                                                    if (productsDataXEle.Attribute("RouteId") != null)
                                                    {
                                                        bodydata.SubCategory = lh.GetCommonMstData(productsDataXEle.Attribute("RouteId").Value);
                                                    }
                                                    if (productsDataXEle.Attribute("Narration3") != null)
                                                    {
                                                        bodydata.ConsignmentNo = Convert.ToString(productsDataXEle.Attribute("Narration3").Value);
                                                    }
                                                    if (productsDataXEle.Attribute("Narration2") != null)
                                                    {
                                                        bodydata.PartNo2 = Convert.ToString(productsDataXEle.Attribute("Narration2").Value);
                                                    }
                                                    if (productsDataXEle.Attribute("Qty") != null)
                                                    {
                                                        bodydata.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                                                        bodydata.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                                                    }
                                                }
                                                // The free unit and its conversion factor are
                                                // optional and stay at their defaults when absent.
                                                if (productsDataXEle.Attribute("FreeUnitId") != null)
                                                {
                                                    bodydata.FreeUnit = lh.GetCommonMstData(productsDataXEle.Attribute("FreeUnitId").Value);
                                                }
                                                if (productsDataXEle.Attribute("FreeCF") != null)
                                                {
                                                    bodydata.FreeCF = Convert.ToDecimal(productsDataXEle.Attribute("FreeCF").Value);
                                                }

                                                // MRP is required.
                                                bodydata.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                                                if (productsDataXEle.Attribute("BEDRate") != null)
                                                {
                                                    bodydata.MinRate = Convert.ToDecimal(productsDataXEle.Attribute("BEDRate").Value);
                                                }
                                                // PendingRaisedQty takes Qty after either branch has
                                                // set it. It is 0 when no Qty attribute was found.
                                                bodydata.PendingRaisedQty = bodydata.Qty;
                                                // When the header's FBRCVNo is 1 and the line's
                                                // MenuItemId passes vdh.IsValidMenu against
                                                // AccountingPurchase, the rate comes from the
                                                // barcode row's SalesRate. If that leaves Rate at 0
                                                // (no attribute, a zero value, or the placeholder
                                                // row of a line that is not unique), the row
                                                // recomputes rate, MRP and discount rate from its
                                                // unit. Otherwise the line's Rate attribute is
                                                // required.
                                                if (_headerData.FBRCVNo == 1 && productsDataXEle.Attribute("MenuItemId") != null
                                                    && vdh.IsValidMenu(Convert.ToInt32(MenuItemId.AccountingPurchase), Convert.ToInt32(productsDataXEle.Attribute("MenuItemId").Value)))
                                                {
                                                    if (xele1.Attribute("SalesRate") != null)
                                                        bodydata.Rate = Convert.ToDecimal(xele1.Attribute("SalesRate").Value);
                                                    if (bodydata.Rate == 0)
                                                        bodydata.SetRateMRPAndDiscRateByChangeOfProductOrUnit(bodydata.Unit.Id);
                                                }
                                                else
                                                    bodydata.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);

                                                // The MRP figures use the rate as it stands now. For
                                                // example, Qty 2 and MRP 150 give MRPAmount 300, and
                                                // with Rate 120, MRPMinusRate is 30. Gross is not
                                                // assigned in this method, so MRPAmountMinusGross
                                                // uses whatever Gross the row holds at this point.
                                                bodydata.MRPAmount = bodydata.Qty * bodydata.MRP;
                                                bodydata.MRPMinusRate = bodydata.MRP - bodydata.Rate;
                                                bodydata.MRPAmountMinusGross = bodydata.MRPAmount - bodydata.Gross;

                                                // DiscRate and Disc are required, while the
                                                // additional discount fields are optional.
                                                bodydata.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                                                bodydata.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                                                if (productsDataXEle.Attribute("AddlDiscRate") != null)
                                                    bodydata.AddlDiscRate = Convert.ToDecimal(productsDataXEle.Attribute("AddlDiscRate").Value);
                                                if (productsDataXEle.Attribute("AddlDisc") != null)
                                                    bodydata.AddlDisc = Convert.ToDecimal(productsDataXEle.Attribute("AddlDisc").Value);
                                                // ExecutiveId is required. LineInfo is kept on the
                                                // row so it can be matched to barcode rows again.
                                                bodydata.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                                                bodydata.LineInfo = productsDataXEle.Attribute("LineInfo").Value;


                                                if (productsDataXEle.Attribute("Narration1") != null)
                                                    bodydata.Narration1 = productsDataXEle.Attribute("Narration1").Value;

                                                // With RMA and either row-wise barcode option on,
                                                // CostCentreId fills the row's IsUnique. This is
                                                // separate from the local isUnique flag, which is
                                                // never stored on the row.
                                                if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode))
                                                {
                                                    if (productsDataXEle.Attribute("CostCentreId") != null)
                                                        bodydata.IsUnique = Convert.ToInt32(productsDataXEle.Attribute("CostCentreId").Value);
                                                }
                                                // Under RMA with transaction-level product
                                                // attributes, for a line whose MenuItemId passes the
                                                // AccountingPurchase check, the line's attributes
                                                // map as follows: FreeQty to ExchangeRate, ProjectId
                                                // to CurrencyId, BED to PRate, CustomsDutyRate to
                                                // RatioWithVAT and AddlDuty to RatioWithoutVAT.
                                                // These can overwrite ExchangeRate and CurrencyId
                                                // already set from the barcode row.
                                                if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes
                                                    && productsDataXEle.Attribute("MenuItemId") != null
                                                    && vdh.IsValidMenu(Convert.ToInt32(MenuItemId.AccountingPurchase), Convert.ToInt32(productsDataXEle.Attribute("MenuItemId").Value)))
                                                {
                                                    if (productsDataXEle.Attribute("FreeQty") != null)
                                                    {
                                                        bodydata.ExchangeRate = Convert.ToDecimal(productsDataXEle.Attribute("FreeQty").Value);
                                                    }
                                                    if (productsDataXEle.Attribute("ProjectId") != null)
                                                    {
                                                        bodydata.CurrencyId = Convert.ToInt64(productsDataXEle.Attribute("ProjectId").Value);
                                                    }
                                                    if (productsDataXEle.Attribute("BED") != null)
                                                    {
                                                        bodydata.PRate = Convert.ToDecimal(productsDataXEle.Attribute("BED").Value);
                                                    }
                                                    // SalesRate comes from the barcode row for unique
                                                    // lines and from the line's CustomsDuty otherwise.
                                                    if (isUnique)
                                                    {
                                                        if (xele1.Attribute("SalesRate") != null)
                                                        {
                                                            bodydata.SalesRate = Convert.ToDecimal(xele1.Attribute("SalesRate").Value);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (productsDataXEle.Attribute("CustomsDuty") != null)
                                                        {
                                                            bodydata.SalesRate = Convert.ToDecimal(productsDataXEle.Attribute("CustomsDuty").Value);
                                                        }
                                                    }
                                                    if (productsDataXEle.Attribute("CustomsDutyRate") != null)
                                                    {
                                                        bodydata.RatioWithVAT = Convert.ToDecimal(productsDataXEle.Attribute("CustomsDutyRate").Value);
                                                    }
                                                    if (productsDataXEle.Attribute("AddlDuty") != null)
                                                    {
                                                        bodydata.RatioWithoutVAT = Convert.ToDecimal(productsDataXEle.Attribute("AddlDuty").Value);
                                                    }
                                                }
                                                else
                                                {
                                                    // Without those options, the same attributes keep
                                                    // their plain meanings: FreeQty fills FreeQty,
                                                    // CustomsDutyRate fills MaxRate and CustomsDuty
                                                    // fills NLC.
                                                    if (productsDataXEle.Attribute("FreeQty") != null)
                                                    {
                                                        bodydata.FreeQty = Convert.ToDecimal(productsDataXEle.Attribute("FreeQty").Value);
                                                    }
                                                    if (productsDataXEle.Attribute("FreeQty") != null)
                                                    {
                                                        bodydata.FreeQty = Convert.ToDecimal(productsDataXEle.Attribute("FreeQty").Value);
                                                    }
                                                    if (productsDataXEle.Attribute("CustomsDutyRate") != null)
                                                    {
                                                        bodydata.MaxRate = Convert.ToDecimal(productsDataXEle.Attribute("CustomsDutyRate").Value);
                                                    }
                                                    if (productsDataXEle.Attribute("CustomsDuty") != null)
                                                    {
                                                        bodydata.NLC = Convert.ToDecimal(productsDataXEle.Attribute("CustomsDuty").Value);
                                                    }
                                                }
                                                // When a scheme rate applies and the quantity
                                                // reaches the scheme threshold, that rate replaces
                                                // Rate. For example, SchemeQty 10, Qty 12 and
                                                // SchemeDiscRate 90 give Rate 90. Only unique lines
                                                // can set BSchemeDiscRate. MRPMinusRate was computed
                                                // earlier from the previous rate and is not
                                                // recomputed here.
                                                if (bodydata.BSchemeDiscRate > 0 && bodydata.Qty >= bodydata.SchemeQty)
                                                {
                                                    bodydata.Rate = bodydata.BSchemeDiscRate;

                                                }

                                                // One row is added for each barcode row that passed
                                                // the checks, so unique products can add several
                                                // rows for a single product line.
                                                _bodyDataSource.Add(bodydata);
                                            }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached only when every line loaded without an exception.
                AddNewRowToTheDataGridWithHeaderMstValues();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Loads a voucher being copied. It walks each child of editedDataXEle and passes its
        /// sections, by element name, to the copy-specific fillers. requiredClear controls whether
        /// Header and Collections are loaded and is also passed into BodyFillingValues. TCS,
        /// CopyVNo, Pendings, Loyality and any other sections are ignored in this flow.
        /// </summary>
        public void FillingValuesForServerForCopyVNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement element6 in editedDataXEle.Elements())
            {
                // A fresh empty "Data" element is created for each voucher child and handed to
                // BodyFillingValues for the Products section.
                XElement data = new XElement("Data");
                foreach (XElement previousOrderXEle in element6.Elements())
                {
                    if (previousOrderXEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValuesForCopyVNo(previousOrderXEle, editMode);
                        }

                    }
                    else if (previousOrderXEle.Name.ToString() == "Collections")
                    {
                        if (requiredClear)
                        {
                            CollectionsFillingValuesForCopyVNo(previousOrderXEle, editMode);
                        }

                    }
                    else if (previousOrderXEle.Name.ToString() == "Products")
                    {
                        // When copying is limited by available stock, the Products section is
                        // skipped here entirely, and neither body rows nor the footer are
                        // refreshed by this method.
                        if (!LoginUserOptions.EnableCopyVNoBasedOnAvailableStock)
                        {
                            // PendingType.NA and false are passed, whereas the server-load path
                            // passes true.
                            BodyFillingValues(previousOrderXEle, data, requiredClear, PendingType.NA, false);
                            UpdateFooterData();
                        }

                    }
                    else if (previousOrderXEle.Name.ToString() == "ChargesDeductions")
                    {
                        // Each section's summary is refreshed immediately after its data is
                        // filled, so the totals reflect the rows just loaded.
                        ChargesDeductionsFillingValues(previousOrderXEle);
                        UpdateChargedDeductionsSummary();
                    }
                    else if (previousOrderXEle.Name.ToString() == "Summary")
                    {
                        SummaryFillingValues(previousOrderXEle);
                    }
                    else if (previousOrderXEle.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(previousOrderXEle);
                        UpdatePaymentsSummary();
                    }
                    else if (previousOrderXEle.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(previousOrderXEle);
                        UpdateBillsAdjustmentsSummary();

                    }
                    else if (previousOrderXEle.Name.ToString() == "VoucherDocuments")
                    {
                        // Existing attachments are cleared first so documents from an earlier load
                        // do not pile up with the new ones.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(previousOrderXEle);
                    }
                }
            }
        }
        /// <summary>
        /// Loads a saved voucher. Sections are handled in document order for each child of
        /// editedDataXEle. Header and Collections load only when requiredClear is set, and Pendings
        /// only in edit mode. Elements with unknown names are ignored. Since the Quotation branch
        /// of FillingPendingIdForEdit searches the body rows, it only finds rows if the Products
        /// section appears before Pendings.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement element6 in editedDataXEle.Elements())
            {

                XElement data = new XElement("Data");
                foreach (XElement previousOrderXEle in element6.Elements())
                {
                    if (previousOrderXEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(previousOrderXEle, editMode);
                        }

                    }
                    else if (previousOrderXEle.Name.ToString() == "Collections")
                    {
                        // Collections are loaded through the same filler that the copy flow uses.
                        if (requiredClear)
                        {
                            CollectionsFillingValuesForCopyVNo(previousOrderXEle, editMode);
                        }

                    }
                    else if (previousOrderXEle.Name.ToString() == "Products")
                    {
                        // With RMA and barcodes allowed in accounting sales, products load through
                        // BodyFillingValuesForSMProducts. Otherwise they load through
                        // BodyFillingValues with true. The footer is refreshed after either path.
                        if (LoginUserOptions.EnableRMA && LoginUserOptions.AllowBarcodesInAccountingSales)
                            BodyFillingValuesForSMProducts(previousOrderXEle, requiredClear);
                        else
                            BodyFillingValues(previousOrderXEle, data, requiredClear, PendingType.NA, true);
                        UpdateFooterData();
                    }
                    else if (previousOrderXEle.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(previousOrderXEle);
                        UpdateChargedDeductionsSummary();
                    }
                    else if (previousOrderXEle.Name.ToString() == "TCS")
                    {
                        // TCS, CopyVNo and Loyality sections are handled only here and not in the
                        // copy flow.
                        TCSFillingValues(previousOrderXEle);
                    }
                    else if (previousOrderXEle.Name.ToString() == "Summary")
                    {
                        SummaryFillingValues(previousOrderXEle);
                    }
                    else if (previousOrderXEle.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(previousOrderXEle);
                        UpdatePaymentsSummary();
                    }
                    else if (previousOrderXEle.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(previousOrderXEle);
                        UpdateBillsAdjustmentsSummary();
                    }
                    else if (previousOrderXEle.Name.ToString() == "VoucherDocuments")
                    {
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(previousOrderXEle);
                    }
                    else if (previousOrderXEle.Name.ToString() == "CopyVNo")
                    {
                        CopyVNoFillingValues(previousOrderXEle);
                    }
                    else if (previousOrderXEle.Name.ToString() == "Pendings")
                    {
                        // Pending links are applied only when editing an existing voucher. Outside
                        // edit mode the section is ignored.
                        if (editMode)
                        {
                            FillingPendingIdForEdit(previousOrderXEle);
                        }
                    }
                    else if (previousOrderXEle.Name.ToString() == "Loyality")
                    {
                        LoyalityPointsFilling(previousOrderXEle);
                    }
                }
            }
        }

        /// <summary>
        /// Applies each pending reference according to its PendingTypeId. Sales orders and delivery
        /// challans set FooterPendingId. Authorization sets FooterPendingIdForAuth. Quotation sets
        /// BodyPendingId on a matching body row. When several entries have footer types, each one
        /// overwrites the last, so the final entry wins. Other types are ignored. PendingTypeId and
        /// PendingId must be present and numeric on every entry.
        /// </summary>
        private void FillingPendingIdForEdit(XElement pendingsXEle)
        {
            // A null or childless section does nothing.
            if (pendingsXEle != null && pendingsXEle.HasElements)
            {
                foreach (XElement element in pendingsXEle.Elements())
                {
                    var pendingsData = element;
                    if ((Convert.ToInt32(PendingType.SalesOrders).Equals(Convert.ToInt32(pendingsData.Attribute("PendingTypeId").Value))) ||
                        (Convert.ToInt32(PendingType.DeliveryChallan).Equals(Convert.ToInt32(pendingsData.Attribute("PendingTypeId").Value))))
                    {
                        _footerData.FooterPendingId = Convert.ToInt64(pendingsData.Attribute("PendingId").Value);
                    }
                    else if (Convert.ToInt32(PendingType.Authorization).Equals(Convert.ToInt32(pendingsData.Attribute("PendingTypeId").Value)))
                    {
                        _footerData.FooterPendingIdForAuth = Convert.ToInt64(pendingsData.Attribute("PendingId").Value);
                    }
                    else if (Convert.ToInt32(PendingType.Quotation).Equals(Convert.ToInt32(pendingsData.Attribute("PendingTypeId").Value)))
                    {
                        // Only rows already in _bodyDataSource can match, and they are matched on
                        // Product.Id equal to PendingItemId and on RNo. When no row matches, the
                        // entry is dropped. When several rows match, only the first receives the
                        // pending id.
                        var _bodydatas = _bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(pendingsData.Attribute("PendingItemId").Value))
                       && x.RNo.Equals(Convert.ToInt32(pendingsData.Attribute("RNo").Value))).ToList();
                        if (_bodydatas != null && _bodydatas.Count > 0)
                        {
                            _bodydatas[0].BodyPendingId = Convert.ToInt64(pendingsData.Attribute("PendingId").Value);
                        }
                    }
                }
            }
        }
    }
}
