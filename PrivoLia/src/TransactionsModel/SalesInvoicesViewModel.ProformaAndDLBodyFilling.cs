/*
 * Rebuilds the sales invoice's body grid from an XML products element. Each ProductsData child
 * becomes a SalesInvoicesBodyData row: ids are resolved to master records through lh, pending
 * quantities are scaled by the conversion factor, and pending-document references are copied
 * across. Both methods first clear the shared _bodyDataSource or drop its last row, then append
 * the loaded rows, then call AddNewRowToTheDataGridWithHeaderMstValues once. The proforma variant
 * also applies RMA and product-attribute overrides, takes accepted and rejected quantities matched
 * by row position, and filters rows against validBarcodesList. The DL variant puts the quantity
 * into AcceptedQty and collects RMA serial records. _headerData (branch, location, storage bin,
 * contra account) must be populated before either is called.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace PrivoLia.TransactionsModel
{
    #region Sales Invoices View Model
    /// <summary>
    /// Sales Invoices View Model
    /// </summary>
    public partial class SalesInvoicesViewModel
    {
        #region Body Filling read XELement Methods for other Entry Types
        /// <summary>
        /// Body Filling
        /// </summary>
        public void BodyFillingValuesForProformaSales(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, LandevelEnums.PendingType pendingType)
        {


            // ClearingRequired true empties the body. False removes only the last row, so the
            // source must then hold at least one row, because RemoveAt(Count - 1) on an empty
            // collection throws ArgumentOutOfRangeException.
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // i counts every child element of productsXEle, starting at 1, including children that
            // are not ProductsData. It is the row number later matched against RNo in
            // acceptedRejectedXele.
            int i = 0;
            foreach (XElement element in productsXEle.Elements())
            {
                i = i + 1;
                // Only ProductsData children become rows; any other child is skipped but still
                // advances i.
                if (element.Name.ToString() == "ProductsData")
                {
                    var sibdv = new SalesInvoicesBodyData(this);
                    // LineInfo is required: if the attribute is missing, .Value throws
                    // NullReferenceException. It is also the key compared against
                    // validBarcodesList before the row is added.
                    sibdv.LineInfo = element.Attribute("LineInfo").Value;

                    if (element.Attribute("Narration1") != null) sibdv.Narration1 = element.Attribute("Narration1").Value;
                    if (element.Attribute("Narration4") != null) sibdv.Narration4 = element.Attribute("Narration4").Value;
                    if (element.Attribute("Narration5") != null) sibdv.Narration5 = element.Attribute("Narration5").Value;



                    // With RMA enabled, each child element of the product line can carry attribute
                    // overrides, applied in document order, so a later child replaces an earlier
                    // child's value for the same field. Color, Size and Brand are assigned again
                    // further down in every case, and Category, SubCategory, ConsignmentNo and
                    // PartNo2 are assigned again when their attributes are present, so those later
                    // assignments win.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (element.HasElements)
                        {
                            foreach (XElement rmaElement in element.Elements())
                            {

                                if (rmaElement.Attribute("ColorId") != null) sibdv.Color = lh.GetCommonMstData(rmaElement.Attribute("ColorId").Value);
                                if (rmaElement.Attribute("SizeId") != null) sibdv.Size = lh.GetCommonMstData(rmaElement.Attribute("SizeId").Value);
                                if (rmaElement.Attribute("BrandId") != null) sibdv.Brand = lh.GetCommonMstData(rmaElement.Attribute("BrandId").Value);
                                if (rmaElement.Attribute("CategoryId") != null) sibdv.Category = lh.GetCommonMstData(rmaElement.Attribute("CategoryId").Value);
                                if (rmaElement.Attribute("SubCategoryId") != null) sibdv.SubCategory = lh.GetCommonMstData(rmaElement.Attribute("SubCategoryId").Value);
                                if (rmaElement.Attribute("ConsignmentNo") != null) sibdv.ConsignmentNo = rmaElement.Attribute("ConsignmentNo").Value;
                                if (rmaElement.Attribute("PartNo2") != null) sibdv.PartNo2 = rmaElement.Attribute("PartNo2").Value;
                                // Convert.ToDecimal parses with the current culture; text that is
                                // not a number in that culture throws FormatException. The same
                                // holds for every numeric attribute read in this method.
                                if (rmaElement.Attribute("PRate") != null)
                                {
                                    sibdv.PRate = Convert.ToDecimal(rmaElement.Attribute("PRate").Value);
                                }
                                // One SalesRate attribute fills both SalesRate and SRate, so the
                                // two start out equal.
                                if (rmaElement.Attribute("SalesRate") != null)
                                {
                                    sibdv.SalesRate = Convert.ToDecimal(rmaElement.Attribute("SalesRate").Value);
                                    sibdv.SRate = Convert.ToDecimal(rmaElement.Attribute("SalesRate").Value);
                                }
                                if (rmaElement.Attribute("RatioWithVAT") != null)
                                {
                                    sibdv.RatioWithVAT = Convert.ToDecimal(rmaElement.Attribute("RatioWithVAT").Value);
                                }
                                if (rmaElement.Attribute("RatioWithoutVAT") != null)
                                {
                                    sibdv.RatioWithoutVAT = Convert.ToDecimal(rmaElement.Attribute("RatioWithoutVAT").Value);
                                }
                                if (rmaElement.Attribute("CurrencyId") != null)
                                {
                                    sibdv.CurrencyId = Convert.ToInt64(rmaElement.Attribute("CurrencyId").Value);
                                }
                                if (rmaElement.Attribute("ExchangeRate") != null)
                                {
                                    sibdv.ExchangeRate = Convert.ToDecimal(rmaElement.Attribute("ExchangeRate").Value);
                                }
                                if (rmaElement.Attribute("MarginRate") != null)
                                {
                                    sibdv.MarginPercentage = Convert.ToDecimal(rmaElement.Attribute("MarginRate").Value);
                                }
                                if (rmaElement.Attribute("SDiscRate") != null)
                                {
                                    sibdv.SaleDiscPercentage = Convert.ToDecimal(rmaElement.Attribute("SDiscRate").Value);
                                }
                            }
                        }
                    }

                    // This block runs only when both RMA and transaction-level product attributes
                    // are enabled, and it reads from the product line itself rather than from its
                    // children.
                    if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes)
                    {


                        if (element.Attribute("FreeQty") != null)
                        {
                            sibdv.ExchangeRate = Convert.ToDecimal(element.Attribute("FreeQty").Value);
                        }


                        if (element.Attribute("ProjectId") != null)
                        {
                            sibdv.CurrencyId = Convert.ToInt64(element.Attribute("ProjectId").Value);
                        }


                        if (element.Attribute("BED") != null)
                        {
                            sibdv.PRate = Convert.ToDecimal(element.Attribute("BED").Value);
                        }


                        if (element.Attribute("CustomsDuty") != null)
                        {
                            sibdv.SalesRate = Convert.ToDecimal(element.Attribute("CustomsDuty").Value);
                        }


                        if (element.Attribute("CustomsDutyRate") != null)
                        {
                            sibdv.RatioWithVAT = Convert.ToDecimal(element.Attribute("CustomsDutyRate").Value);
                        }


                        if (element.Attribute("AddlDuty") != null)
                        {
                            sibdv.RatioWithoutVAT = Convert.ToDecimal(element.Attribute("AddlDuty").Value);
                        }

                        // Type, SubType, Style and Variant are optional; each present id is
                        // resolved through GetCommonMstData.
                        if (element.Attribute("TypeId") != null) sibdv.Type = lh.GetCommonMstData(element.Attribute("TypeId").Value);
                        if (element.Attribute("SubTypeId") != null) sibdv.SubType = lh.GetCommonMstData(element.Attribute("SubTypeId").Value);
                        if (element.Attribute("StyleId") != null) sibdv.Style = lh.GetCommonMstData(element.Attribute("StyleId").Value);
                        if (element.Attribute("VariantId") != null) sibdv.Variant = lh.GetCommonMstData(element.Attribute("VariantId").Value);
                    }

                    // ProductId is required. The product master record supplies Description and
                    // the group name, and together with the header's branch, location and storage
                    // bin it determines the stock Balance shown on the row.
                    sibdv.Product = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ProductId").Value);
                    sibdv.Description = sibdv.Product.Description;
                    sibdv.ProductGroup = sibdv.Product.Group.Name;
                    sibdv.Balance = sibdv.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, sibdv.Product);

                    // ColorId, SizeId and AreaId are required and overwrite any RMA values set
                    // above; AreaId fills Brand.
                    sibdv.Color = lh.GetCommonMstData(element.Attribute("ColorId").Value);
                    sibdv.Size = lh.GetCommonMstData(element.Attribute("SizeId").Value);
                    sibdv.Brand = lh.GetCommonMstData(element.Attribute("AreaId").Value);
                    // BeatId fills Category when present. RouteId fills SubCategory and, further
                    // down, Reason as well.
                    if (element.Attribute("BeatId") != null)
                    {

                        sibdv.Category = lh.GetCommonMstData(element.Attribute("BeatId").Value);
                    }
                    if (element.Attribute("RouteId") != null)
                    {

                        sibdv.SubCategory = lh.GetCommonMstData(element.Attribute("RouteId").Value);
                    }


                    // Narration3 and Narration2 fill ConsignmentNo and PartNo2, replacing RMA
                    // values when present.
                    if (element.Attribute("Narration3") != null)
                    {
                        sibdv.ConsignmentNo = Convert.ToString(element.Attribute("Narration3").Value);
                    }
                    if (element.Attribute("Narration2") != null)
                    {
                        sibdv.PartNo2 = Convert.ToString(element.Attribute("Narration2").Value);
                    }
                    // Date1 is parsed with Convert.ToDateTime under the current culture.
                    // ExpiryDateString is assigned only after ExpiryDate, so it is taken from the
                    // new date.
                    if (element.Attribute("Date1") != null)
                    {
                        sibdv.ExpiryDate = Convert.ToDateTime(element.Attribute("Date1").Value);
                        sibdv.ExpiryDateString = sibdv.ExpiryDateAsddMMyyyy;
                    }

                    // The contra account from the XML is checked against ContraAccountList. When
                    // ValidateWithGivenIdAndList returns a record with Id 0, the row falls back to
                    // the header's contra account.
                    var contraAccountChecking = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ContraAccountId").Value);
                    sibdv.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccountChecking, ContraAccountList);
                    if (sibdv.ContraAccount.Id == 0)
                    {
                        sibdv.ContraAccount = _headerData.ContraAccount;
                    }
                    // PendingTypeId stores the enum's integer value.
                    sibdv.PendingTypeId = Convert.ToInt32(pendingType);
                    // CF is required and is the divisor for both pending quantities below. A CF of
                    // 0 makes those divisions throw DivideByZeroException whenever PendingQty or
                    // PendingBalanceQty is present.
                    sibdv.CF = Convert.ToDecimal(element.Attribute("CF").Value);
                    if (element.Attribute("PendingVNo") != null)
                    {
                        sibdv.PendingVNo = element.Attribute("PendingVNo").Value;
                    }
                    if (element.Attribute("PendingVNoDate") != null)
                    {
                        sibdv.PendingDate = element.Attribute("PendingVNoDate").Value;
                    }
                    if (element.Attribute("RefBillNo") != null)
                    {
                        sibdv.PendingRefBillNo = element.Attribute("RefBillNo").Value;
                    }
                    if (element.Attribute("RefBillDate") != null)
                    {
                        sibdv.PendingRefBillDate = element.Attribute("RefBillDate").Value;
                    }
                    // Pending quantities arrive in base units and are divided by CF to give
                    // transaction units. For example, PendingQty 24 with CF 12 becomes 2.
                    if (element.Attribute("PendingQty") != null)
                    {
                        sibdv.PendingQty = Convert.ToDecimal(element.Attribute("PendingQty").Value) / sibdv.CF;
                    }
                    if (element.Attribute("PendingBalanceQty") != null)
                    {
                        sibdv.PendingBalanceQty = Convert.ToDecimal(element.Attribute("PendingBalanceQty").Value) / sibdv.CF;
                    }
                    // The same PendingId value is stored both as PendingId and as AgainstRNo.
                    if (element.Attribute("PendingId") != null)
                    {
                        sibdv.PendingId = Convert.ToInt64(element.Attribute("PendingId").Value);
                        sibdv.AgainstRNo = Convert.ToInt64(element.Attribute("PendingId").Value);
                    }
                    if (element.Attribute("RouteId") != null)
                    {
                        sibdv.Reason = lh.GetCommonMstData(element.Attribute("RouteId").Value);
                    }
                    sibdv.Unit = lh.GetCommonMstData(element.Attribute("UnitId").Value);
                    // Any positive pending balance becomes Qty, and the balance times CF becomes
                    // QtyInBase; otherwise the quantities come from the XML. For example, a
                    // balance of 24 with CF 12 gives Qty 2 and QtyInBase 24.
                    if (sibdv.PendingBalanceQty > 0)
                    {
                        sibdv.Qty = sibdv.PendingBalanceQty;
                        sibdv.QtyInBase = sibdv.PendingBalanceQty * sibdv.CF;
                    }
                    else
                    {
                        // Qty and QtyInBase are read only on this branch, so they are required
                        // only when there is no positive pending balance.
                        sibdv.Qty = Convert.ToDecimal(element.Attribute("Qty").Value);
                        sibdv.QtyInBase = Convert.ToDecimal(element.Attribute("QtyInBase").Value);
                    }

                    // Accepted and rejected quantities come from the child of acceptedRejectedXele
                    // whose RNo equals i. For example, the third child of productsXEle pairs with
                    // RNo 3. RNo must parse as an integer on every child, and if several children
                    // share that RNo, the last one's values remain. Without a match, the fields
                    // keep their defaults.
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        List<XElement> list1 = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(i)).ToList<XElement>();

                        foreach (var element1 in list1)
                        {
                            sibdv.AcceptedQty = Convert.ToDecimal(element1.Attribute("AcceptedQty").Value);
                            sibdv.RejectedQty = Convert.ToDecimal(element1.Attribute("RejectedQty").Value);
                        }
                    }
                    if (element.Attribute("FreeUnitId") != null)
                    {
                        sibdv.FreeUnit = lh.GetCommonMstData(element.Attribute("FreeUnitId").Value);
                    }
                    // PendingRaisedQty records the quantity chosen above, whether it came from the
                    // pending balance or from the XML Qty.
                    sibdv.PendingRaisedQty = sibdv.Qty;
                    // MRP and Rate are required. For example, Qty 2 and MRP 50 give MRPAmount 100,
                    // and with Rate 45 MRPMinusRate is 5.
                    sibdv.MRP = Convert.ToDecimal(element.Attribute("MRP").Value);
                    sibdv.Rate = Convert.ToDecimal(element.Attribute("Rate").Value);
                    sibdv.MRPAmount = sibdv.Qty * sibdv.MRP;
                    sibdv.MRPMinusRate = sibdv.MRP - sibdv.Rate;
                    sibdv.MRPAmountMinusGross = sibdv.MRPAmount - sibdv.Gross;

                    // DiscRate, Disc, GrossMinusDisc and AssVal are required and are taken as
                    // stored rather than recomputed here.
                    sibdv.DiscRate = Convert.ToDecimal(element.Attribute("DiscRate").Value);
                    sibdv.Disc = Convert.ToDecimal(element.Attribute("Disc").Value);

                    sibdv.GrossMinusDisc = Convert.ToDecimal(element.Attribute("GrossMinusDisc").Value);
                    sibdv.AssVal = Convert.ToDecimal(element.Attribute("AssVal").Value);

                    // Service tax, SH education cess, VAT and CST rates are optional; when absent,
                    // the row's own values are left unchanged.
                    if (element.Attribute("ServiceTaxRate") != null)
                    {
                        sibdv.STRate = Convert.ToDecimal(element.Attribute("ServiceTaxRate").Value);
                    }

                    // The same EdCessRate attribute fills CessRate when the row's tax type is GST
                    // or GSTIN, and EdCessRate for any other tax type.
                    if (element.Attribute("EdCessRate") != null)
                    {
                        if (sibdv.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.GST)) || sibdv.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.GSTIN)))
                            sibdv.CessRate = Convert.ToDecimal(element.Attribute("EdCessRate").Value);
                        else
                            sibdv.EdCessRate = Convert.ToDecimal(element.Attribute("EdCessRate").Value);
                    }
                    if (element.Attribute("SHEdCessRate") != null)
                    {
                        sibdv.SHEdCessRate = Convert.ToDecimal(element.Attribute("SHEdCessRate").Value);
                    }
                    if (element.Attribute("VATRate") != null)
                    {
                        sibdv.VATRate = Convert.ToDecimal(element.Attribute("VATRate").Value);
                    }
                    if (element.Attribute("CSTRate") != null)
                    {
                        sibdv.CSTRate = Convert.ToDecimal(element.Attribute("CSTRate").Value);
                    }
                    // Rack, StyleNo and UPLUG are optional, and UPLUG must parse as Int32.
                    // ExecutiveId on the next line is required.
                    if (element.Attribute("RackId") != null) sibdv.Rack = lh.GetCommonMstData(element.Attribute("RackId").Value);
                    if (element.Attribute("StyleNo") != null) sibdv.StyleNo = element.Attribute("StyleNo").Value;
                    if (element.Attribute("UPLUG") != null) sibdv.UPLUG = Convert.ToInt32(element.Attribute("UPLUG").Value);
                    sibdv.Executive = lh.GetCommonMstData(element.Attribute("ExecutiveId").Value);

                    // When validBarcodesList has entries, a row is kept only if its LineInfo
                    // equals one of them. When the list is null or empty, every row is kept, and a
                    // filtered-out row is simply dropped.
                    if (validBarcodesList != null && validBarcodesList.Count > 0)
                    {
                        var validBarcodes = validBarcodesList.Where(x => x.Equals(sibdv.LineInfo)).ToList();
                        if (validBarcodes != null && validBarcodes.Count > 0)
                        {
                            _bodyDataSource.Add(sibdv);
                        }
                    }
                    else
                        _bodyDataSource.Add(sibdv);
                }
            }
            // Called once after the loop, even when no row was loaded.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// for Sales Invoices (VAT) Data Links
        /// </summary>
        /// <param name="productsXEle"></param>
        public void BodyFillingValuesForDL(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, LandevelEnums.PendingType pendingType)
        {
            // Same clearing rule as the proforma method: false removes only the last row and needs
            // a non-empty source.
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            int i = 0;
            // Every ProductsData child becomes a row. Unlike the proforma method, no
            // attribute-override block runs first and no barcode filtering is applied.
            foreach (XElement element in productsXEle.Elements())
            {
                i = i + 1;
                if (element.Name.ToString() == "ProductsData")
                {
                    var sibdv = new SalesInvoicesBodyData(this);
                    // ProductId, ColorId, SizeId, ContraAccountId and UnitId are required here,
                    // and ColorId and SizeId are not overridden afterwards.
                    sibdv.Product = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ProductId").Value);
                    sibdv.Description = sibdv.Product.Description;
                    sibdv.ProductGroup = sibdv.Product.Group.Name;
                    sibdv.Balance = sibdv.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, sibdv.Product);
                    sibdv.Color = lh.GetCommonMstData(element.Attribute("ColorId").Value);
                    sibdv.Size = lh.GetCommonMstData(element.Attribute("SizeId").Value);
                    // The contra account is validated against ContraAccountList, and a result with
                    // Id 0 falls back to the header's contra account.
                    var contraAccountChecking = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ContraAccountId").Value);
                    sibdv.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccountChecking, ContraAccountList);
                    if (sibdv.ContraAccount.Id == 0)
                    {
                        sibdv.ContraAccount = _headerData.ContraAccount;
                    }
                    sibdv.PendingTypeId = Convert.ToInt32(pendingType);
                    if (_headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
                    {
                        sibdv.Balance = sibdv.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, sibdv.Product);
                    }
                    // CF is required and divides both pending quantities, so a CF of 0 throws
                    // DivideByZeroException when either of them is present.
                    sibdv.CF = Convert.ToDecimal(element.Attribute("CF").Value);
                    if (element.Attribute("PendingVNo") != null)
                    {
                        sibdv.PendingVNo = element.Attribute("PendingVNo").Value;
                    }
                    if (element.Attribute("PendingVNoDate") != null)
                    {
                        sibdv.PendingDate = element.Attribute("PendingVNoDate").Value;
                    }
                    if (element.Attribute("RefBillNo") != null)
                    {
                        sibdv.PendingRefBillNo = element.Attribute("RefBillNo").Value;
                    }
                    if (element.Attribute("RefBillDate") != null)
                    {
                        sibdv.PendingRefBillDate = element.Attribute("RefBillDate").Value;
                    }
                    if (element.Attribute("PendingQty") != null)
                    {
                        sibdv.PendingQty = Convert.ToDecimal(element.Attribute("PendingQty").Value) / sibdv.CF;
                    }
                    // For example, a PendingBalanceQty attribute of 36 with CF 12 gives 3.
                    if (element.Attribute("PendingBalanceQty") != null)
                    {
                        sibdv.PendingBalanceQty = Convert.ToDecimal(element.Attribute("PendingBalanceQty").Value) / sibdv.CF;
                    }
                    // PendingId is copied to both PendingId and AgainstRNo, and RouteId fills only
                    // Reason in this method.
                    if (element.Attribute("PendingId") != null)
                    {
                        sibdv.PendingId = Convert.ToInt64(element.Attribute("PendingId").Value);
                        sibdv.AgainstRNo = Convert.ToInt64(element.Attribute("PendingId").Value);
                    }
                    if (element.Attribute("RouteId") != null)
                    {
                        sibdv.Reason = lh.GetCommonMstData(element.Attribute("RouteId").Value);
                    }
                    sibdv.Unit = lh.GetCommonMstData(element.Attribute("UnitId").Value);
                    // The loaded quantity goes into AcceptedQty rather than Qty. A positive
                    // pending balance, already divided by CF, wins; otherwise the XML Qty
                    // attribute is read and must be present. For example, a balance of 36 with CF
                    // 12 gives AcceptedQty 3.
                    if (sibdv.PendingBalanceQty > 0)
                    {
                        sibdv.AcceptedQty = sibdv.PendingBalanceQty;
                    }
                    else
                    {
                        sibdv.AcceptedQty = Convert.ToDecimal(element.Attribute("Qty").Value);
                    }

                    // MRP, Rate, DiscRate and Disc are required here as well.
                    sibdv.MRP = Convert.ToDecimal(element.Attribute("MRP").Value);
                    sibdv.Rate = Convert.ToDecimal(element.Attribute("Rate").Value);
                    sibdv.MRPAmount = sibdv.Qty * sibdv.MRP;
                    sibdv.MRPMinusRate = sibdv.MRP - sibdv.Rate;
                    sibdv.MRPAmountMinusGross = sibdv.MRPAmount - sibdv.Gross;
                    sibdv.DiscRate = Convert.ToDecimal(element.Attribute("DiscRate").Value);
                    sibdv.Disc = Convert.ToDecimal(element.Attribute("Disc").Value);

                    // The additional discount rate and amount are optional and stay at their
                    // defaults when absent.
                    if (element.Attribute("AddlDiscRate") != null) sibdv.AddlDiscRate = Convert.ToDecimal(element.Attribute("AddlDiscRate").Value);
                    if (element.Attribute("AddlDisc") != null) sibdv.AddlDisc = Convert.ToDecimal(element.Attribute("AddlDisc").Value);

                    // GrossMinusDisc and AssVal are required and are taken as stored.
                    sibdv.GrossMinusDisc = Convert.ToDecimal(element.Attribute("GrossMinusDisc").Value);
                    sibdv.AssVal = Convert.ToDecimal(element.Attribute("AssVal").Value);

                    if (element.Attribute("ServiceTaxRate") != null)
                    {
                        sibdv.STRate = Convert.ToDecimal(element.Attribute("ServiceTaxRate").Value);
                    }


                    // In this method EdCessRate always fills EdCessRate, whatever the row's tax
                    // type.
                    if (element.Attribute("EdCessRate") != null)
                    {
                        sibdv.EdCessRate = Convert.ToDecimal(element.Attribute("EdCessRate").Value);
                    }

                    if (element.Attribute("SHEdCessRate") != null)
                    {
                        sibdv.SHEdCessRate = Convert.ToDecimal(element.Attribute("SHEdCessRate").Value);
                    }
                    if (element.Attribute("VATRate") != null)
                    {
                        sibdv.VATRate = Convert.ToDecimal(element.Attribute("VATRate").Value);
                    }
                    if (element.Attribute("CSTRate") != null)
                    {
                        sibdv.CSTRate = Convert.ToDecimal(element.Attribute("CSTRate").Value);
                    }

                    sibdv.Executive = lh.GetCommonMstData(element.Attribute("ExecutiveId").Value);
                    // LineInfo is required. It is read after the master lookups, so a missing
                    // LineInfo fails only after those lookups have run.
                    sibdv.LineInfo = element.Attribute("LineInfo").Value;

                    // With RMA enabled, each child element of the product line becomes one RMAData
                    // record in the row's RMADataSource, in document order. An absent attribute
                    // leaves that field at its default, and AgainstTransId must parse as Int64.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (element.HasElements)
                        {
                            foreach (XElement rmaElement in element.Elements())
                            {
                                RMAData rmaData = new RMAData();
                                if (rmaElement.Attribute("SerialNo") != null)
                                {
                                    rmaData.SerialNo = rmaElement.Attribute("SerialNo").Value;
                                }
                                if (rmaElement.Attribute("VoucherNo") != null)
                                {
                                    rmaData.VoucherNo = rmaElement.Attribute("VoucherNo").Value;
                                }
                                if (rmaElement.Attribute("Date") != null)
                                {
                                    rmaData.Date = rmaElement.Attribute("Date").Value;
                                }
                                if (rmaElement.Attribute("Details") != null)
                                {
                                    rmaData.Details = rmaElement.Attribute("Details").Value;
                                }
                                if (rmaElement.Attribute("AgainstTransId") != null)
                                {
                                    rmaData.AgainstTransId = Convert.ToInt64(rmaElement.Attribute("AgainstTransId").Value);
                                }
                                sibdv.RMADataSource.Add(rmaData);
                            }
                        }
                    }
                    // Every loaded row is appended; this method has no barcode filter.
                    _bodyDataSource.Add(sibdv);
                }
            }
            // As in the proforma method, this is called once after the loop, even when no row was
            // loaded.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        #endregion
    }
    #endregion

}
