/*
 * Turns a stored voucher's product XML into AccountingSalesBodyData rows on the _bodyDataSource
 * grid collection. The short overload passes PendingType.NA and marks the load as not a copy. The
 * full overload first either clears the grid or drops its last row. It then builds one row per
 * ProductsData child from its attributes, any RMAData and PackageUnitData children, and
 * accepted/rejected entries matched by position. Lookups go through lh and vdh, and _headerData
 * supplies fallbacks and copy flags. Attributes are applied in a fixed order, so a later
 * assignment overwrites an earlier one for the same property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using System.Collections.Concurrent;
namespace PrivoLia.TransactionsModel
{
    public partial class AccountingSalesViewModel 
    {

        /// <summary>
        /// Rebuilds the grid rows from a stored voucher's product XML. Each "ProductsData" child
        /// becomes one row; other children are skipped. A fresh empty row is always appended at the
        /// end. Missing required attributes (ProductId, ColorId, SizeId, AreaId, ContraAccountId,
        /// CF, UnitId, Qty, QtyInBase, MRP, Rate, DiscRate, Disc, GrossMinusDisc, AssVal,
        /// ExecutiveId) throw, so the stored XML must always carry them.
        /// </summary>
        /// <summary>The rows of a saved voucher (not a pending nor a copied voucher).</summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired)
        {
            // Passing true for notCopyVNo keeps the stored Rate and the tax-rate attributes
            // instead of taking the copy-voucher path.
            BodyFillingValues(productsXEle, acceptedRejectedXele, ClearingRequired, PendingType.NA, true);
        }

        /// <summary>
        /// pendingType is stamped on every row built here. With notCopyVNo false, the copy path
        /// applies: BED is not loaded as BillDisc, tax rates are not read, and the rate may be
        /// looked up afresh.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, PendingType pendingType, bool notCopyVNo)
        {
            
            if (ClearingRequired == true)
            {
                _bodyDataSource.Clear();
            }
            else//for Branchwise Invoices Enquiry, If the grid is not cleared and only 'tempview' row is added, so before this new row,last 'tempview' row is removed.
            {
                // The grid must hold at least one row on this path, because its last row is
                // removed unconditionally.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // RNoValue counts every child element, not only ProductsData ones, and it is the key
            // used to match accepted/rejected entries. For children ProductsData, Other,
            // ProductsData, the second product row gets RNoValue 3.
            int RNoValue = 0;
            foreach (XElement xele in productsXEle.Elements())
            {
                RNoValue++;
                if (xele.Name.ToString() == "ProductsData")
                {
                    AccountingSalesBodyData accountingSalesBodyData = new AccountingSalesBodyData(this);
                    // Only the first RMAData child is read, because of the break below. Color,
                    // Size and Brand set here are always overwritten further down. Category,
                    // SubCategory, Rack, StyleNo, ConsignmentNo and PartNo2 are overwritten when
                    // the matching top-level attribute exists.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (xele.HasElements)
                        {
                            foreach (XElement rEle in xele.Elements())
                            {
                                if (rEle.Name.ToString().Equals("RMAData"))
                                {
                                    if (rEle.Attribute("ColorId") != null) accountingSalesBodyData.Color = lh.GetCommonMstData(rEle.Attribute("ColorId").Value); ;
                                    if (rEle.Attribute("SizeId") != null) accountingSalesBodyData.Size = lh.GetCommonMstData(rEle.Attribute("SizeId").Value);
                                    if (rEle.Attribute("BrandId") != null) accountingSalesBodyData.Brand = lh.GetCommonMstData(rEle.Attribute("BrandId").Value);
                                    if (rEle.Attribute("CategoryId") != null) accountingSalesBodyData.Category = lh.GetCommonMstData(rEle.Attribute("CategoryId").Value);
                                    if (rEle.Attribute("SubCategoryId") != null) accountingSalesBodyData.SubCategory = lh.GetCommonMstData(rEle.Attribute("SubCategoryId").Value);
                                    if (rEle.Attribute("ConsignmentNo") != null) accountingSalesBodyData.ConsignmentNo = rEle.Attribute("ConsignmentNo").Value;
                                    if (rEle.Attribute("PartNo2") != null) accountingSalesBodyData.PartNo2 = rEle.Attribute("PartNo2").Value;
                                    if (rEle.Attribute("PRate") != null) //For RowWiseSingleBarcode
                                    {
                                        accountingSalesBodyData.PRate = Convert.ToDecimal(rEle.Attribute("PRate").Value);
                                    }
                                    if (rEle.Attribute("SalesRate") != null) //For RowWiseSingleBarcode
                                    {
                                        accountingSalesBodyData.SalesRate = Convert.ToDecimal(rEle.Attribute("SalesRate").Value);
                                    }
                                    if (rEle.Attribute("RatioWithVAT") != null) //For RowWiseSingleBarcode
                                    {
                                        accountingSalesBodyData.RatioWithVAT = Convert.ToDecimal(rEle.Attribute("RatioWithVAT").Value);
                                    }
                                    if (rEle.Attribute("RatioWithoutVAT") != null) //For RowWiseSingleBarcode
                                    {
                                        accountingSalesBodyData.RatioWithoutVAT = Convert.ToDecimal(rEle.Attribute("RatioWithoutVAT").Value);
                                    }
                                    if (rEle.Attribute("CurrencyId") != null) //For RowWiseSingleBarcode
                                    {
                                        accountingSalesBodyData.CurrencyId = Convert.ToInt64(rEle.Attribute("CurrencyId").Value);
                                    }
                                    if (rEle.Attribute("ExchangeRate") != null) //For RowWiseSingleBarcode
                                    {
                                        accountingSalesBodyData.ExchangeRate = Convert.ToDecimal(rEle.Attribute("ExchangeRate").Value);
                                    }
                                    if (rEle.Attribute("RackId") != null) accountingSalesBodyData.Rack = lh.GetCommonMstData(rEle.Attribute("RackId").Value);
                                    if (rEle.Attribute("StyleNo") != null) accountingSalesBodyData.StyleNo = rEle.Attribute("StyleNo").Value;
                                    if (rEle.Attribute("UPLUG") != null) accountingSalesBodyData.UPLUG = Convert.ToInt32(rEle.Attribute("UPLUG").Value);
                                    break;
                                }
                            }
                        }
                    }
                    // TryParse leaves isFQ at 0 when ProjectId is not a whole number, so a
                    // malformed value yields IsFQ 0 instead of an exception.
                    if (xele.Attribute("ProjectId") != null)
                    {
                        Int32 isFQ = 0;
                        Int32.TryParse(xele.Attribute("ProjectId").Value, out isFQ);
                        accountingSalesBodyData.IsFQ = isFQ;
                    }
                    // ProductId is required, and Description and ProductGroup are copied from the
                    // looked-up product master rather than from the XML.
                    accountingSalesBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("RNo") != null) accountingSalesBodyData.RNo = Convert.ToInt32(xele.Attribute("RNo").Value);
                    accountingSalesBodyData.Description = accountingSalesBodyData.Product.Description;
                    accountingSalesBodyData.ProductGroup = accountingSalesBodyData.Product.Group.Name;
                    // These three unconditional reads overwrite any Color, Size or Brand taken
                    // from RMAData above. Brand is filled from the AreaId attribute.
                    accountingSalesBodyData.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                    accountingSalesBodyData.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                    accountingSalesBodyData.Brand = lh.GetCommonMstData(xele.Attribute("AreaId").Value);
                    if (xele.Attribute("BeatId") != null)
                    {
                        accountingSalesBodyData.Category = lh.GetCommonMstData(xele.Attribute("BeatId").Value);
                    }
                    if (xele.Attribute("RouteId") != null)
                    {
                        // RouteId feeds SubCategory here and Reason further down, so both
                        // properties come from the same id.
                        accountingSalesBodyData.SubCategory = lh.GetCommonMstData(xele.Attribute("RouteId").Value);
                    }
                    if (xele.Attribute("TypeId") != null) accountingSalesBodyData.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                    if (xele.Attribute("SubTypeId") != null) accountingSalesBodyData.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                    if (xele.Attribute("StyleId") != null) accountingSalesBodyData.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                    if (xele.Attribute("VariantId") != null) accountingSalesBodyData.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                    if (xele.Attribute("RackId") != null) accountingSalesBodyData.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                    if (xele.Attribute("StyleNo") != null) accountingSalesBodyData.StyleNo = xele.Attribute("StyleNo").Value;
                    // MarginPercentage and SaleDiscPercentage set here are later passed to the
                    // copy-voucher sales-rate lookup.
                    if (xele.Attribute("MarginRate") != null) accountingSalesBodyData.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                    if (xele.Attribute("SDiscRate") != null) accountingSalesBodyData.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                    //For Branch Credit Sales
                    if (xele.Attribute("BED") != null && _baseMenuItemId == Convert.ToInt64(MenuItemId.BranchCreditSale) && notCopyVNo)
                    {
                        accountingSalesBodyData.BillDisc = Convert.ToDecimal(xele.Attribute("BED").Value);
                    }
                    if (xele.Attribute("Narration3") != null)
                    {
                        accountingSalesBodyData.ConsignmentNo = Convert.ToString(xele.Attribute("Narration3").Value);
                    }
                    if (xele.Attribute("Narration2") != null)
                    {
                        accountingSalesBodyData.PartNo2 = Convert.ToString(xele.Attribute("Narration2").Value);
                    }
                    if (xele.Attribute("Narration5") != null)
                    {
                        accountingSalesBodyData.Narration5 = xele.Attribute("Narration5").Value;
                    }
                    if (xele.Attribute("Date1") != null)
                    {
                        // ExpiryDateString is refreshed right after ExpiryDate so the copy-voucher
                        // rate lookup further down receives the formatted date.
                        accountingSalesBodyData.ExpiryDate = Convert.ToDateTime(xele.Attribute("Date1").Value);
                        accountingSalesBodyData.ExpiryDateString = accountingSalesBodyData.ExpiryDateAsddMMyyyy;
                    }
                    accountingSalesBodyData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ContraAccountId").Value);
                    // When several PackageUnitData children exist, the last one's FeeComponentId
                    // and FeeAmount win. PkgCF set here later drives ConversionQty.
                    if (xele.HasElements)
                    {
                        foreach (XElement cEle in xele.Elements())
                        {
                            if (cEle.Name.ToString().Equals("PackageUnitData"))
                            {
                                if (cEle.Attribute("FeeComponentId") != null) accountingSalesBodyData.PkgUnit = lh.GetMasterDataFromDataBaseUsingMstId(cEle.Attribute("FeeComponentId").Value);
                                if (cEle.Attribute("FeeAmount") != null) accountingSalesBodyData.PkgCF = Convert.ToDecimal(cEle.Attribute("FeeAmount").Value);
                            }
                        }
                    }
                    // A contra-account id of 0 from the lookup means the row has none of its own,
                    // so the header's contra account is used.
                    if (accountingSalesBodyData.ContraAccount.Id == 0)//If contra account is not available in description table, then consider header contra account
                    {
                        accountingSalesBodyData.ContraAccount = _headerData.ContraAccount;
                    }
                    accountingSalesBodyData.PendingTypeId=Convert.ToInt32(pendingType);
                    // CF must be read before the pending quantities, because they are stored in
                    // base units and are divided by it. A CF of 0 makes those decimal divisions
                    // throw DivideByZeroException.
                    accountingSalesBodyData.CF = Convert.ToDecimal(xele.Attribute("CF").Value);
                    if (xele.Attribute("PendingVNo") != null)
                    {
                        accountingSalesBodyData.PendingVNo = xele.Attribute("PendingVNo").Value;
                    }
                    if (xele.Attribute("PendingVNoDate") != null)
                    {
                        accountingSalesBodyData.PendingDate = xele.Attribute("PendingVNoDate").Value;
                    }
                    if (xele.Attribute("RefBillNo") != null)
                    {
                        accountingSalesBodyData.PendingRefBillNo = xele.Attribute("RefBillNo").Value;
                    }
                    if (xele.Attribute("RefBillDate") != null)
                    {
                        accountingSalesBodyData.PendingRefBillDate = xele.Attribute("RefBillDate").Value;
                    }
                    if (xele.Attribute("PendingQty") != null)
                    {
                        // Example: PendingQty 24 in base units with CF 12 gives 2 in the row's
                        // unit.
                        accountingSalesBodyData.PendingQty = Convert.ToDecimal(xele.Attribute("PendingQty").Value) / accountingSalesBodyData.CF;//Bcz PendingQty is in InBase Qty
                    }
                    if (xele.Attribute("PendingBalanceQty") != null)
                    {
                        accountingSalesBodyData.PendingBalanceQty = Convert.ToDecimal(xele.Attribute("PendingBalanceQty").Value) / accountingSalesBodyData.CF;//Bcz PendingQty is in InBase Qty
                    }
                    if (xele.Attribute("PendingId") != null)
                    {
                        accountingSalesBodyData.PendingId = Convert.ToInt64(xele.Attribute("PendingId").Value);
                        // AgainstRNo carries the same PendingId value, so code that reads either
                        // property sees the pending link.
                        accountingSalesBodyData.AgainstRNo = Convert.ToInt64(xele.Attribute("PendingId").Value);//Same bcz AgainstRNo is used for PendingId purpose
                    }
                    // For receipt pending vouchers, PAVPQty is AssVal spread over the pending
                    // quantity. Example: AssVal 500 and PendingQty 2 give 250. It stays unset when
                    // PendingQty is not above 0. Other pending types take PAVPQty straight from
                    // AddlDuty.
                    if (accountingSalesBodyData.PendingTypeId.Equals(Convert.ToInt32(PendingType.Receipt)))
                    {
                        if (xele.Attribute("AssVal") != null)
                        {
                            decimal prate = Convert.ToDecimal(xele.Attribute("AssVal").Value);
                            if(accountingSalesBodyData.PendingQty>0)
                            accountingSalesBodyData.PAVPQty=prate/accountingSalesBodyData.PendingQty;
                        }
                    }
                    else
                    {
                        if (xele.Attribute("AddlDuty") != null)
                        {
                            accountingSalesBodyData.PAVPQty = Convert.ToDecimal(xele.Attribute("AddlDuty").Value);
                        }
                    }
                    if (xele.Attribute("RouteId") != null)
                    {
                        accountingSalesBodyData.Reason = lh.GetCommonMstData(xele.Attribute("RouteId").Value);
                    }
                    accountingSalesBodyData.Unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    // An outstanding balance takes precedence over the stored quantity. Qty is set
                    // to the balance, and QtyInBase to the balance times CF.
                    if (accountingSalesBodyData.PendingBalanceQty > 0)//If it is Balance, then consider PendingBalanceQty
                    {
                        accountingSalesBodyData.Qty  = accountingSalesBodyData.PendingBalanceQty;
                        accountingSalesBodyData.QtyInBase  = accountingSalesBodyData.PendingBalanceQty * accountingSalesBodyData.CF;
                    }
                    else
                    {
                        accountingSalesBodyData.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                        accountingSalesBodyData.QtyInBase = Convert.ToDecimal(xele.Attribute("QtyInBase").Value);
                    }

                    // The guard skips division when no package factor was loaded. Example: Qty 24
                    // with PkgCF 6 gives ConversionQty 4.
                    if(accountingSalesBodyData.PkgCF > 0)
                    accountingSalesBodyData.ConversionQty = accountingSalesBodyData.Qty / accountingSalesBodyData.PkgCF;

                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {

                        // Every element in acceptedRejectedXele must carry an RNo attribute, or
                        // the filter throws. When several entries match this position, the last
                        // one's quantities remain.
                        List<XElement> acceptedQtyRejectedQtyXeleList = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(RNoValue)).ToList();
                        foreach (XElement crEle in acceptedQtyRejectedQtyXeleList)
                        {
                            accountingSalesBodyData.AcceptedQty = Convert.ToDecimal(crEle.Attribute("AcceptedQty").Value);
                            accountingSalesBodyData.RejectedQty = Convert.ToDecimal(crEle.Attribute("RejectedQty").Value);
                        }
                    }
                    if (xele.Attribute("FreeUnitId") != null)
                    {
                        accountingSalesBodyData.FreeUnit = lh.GetCommonMstData(xele.Attribute("FreeUnitId").Value);
                    }
                    if (xele.Attribute("FreeCF") != null)
                    {
                        accountingSalesBodyData.FreeCF = Convert.ToDecimal(xele.Attribute("FreeCF").Value);
                    }
                    accountingSalesBodyData.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                    if (xele.Attribute("BEDRate") != null) //For RowWiseSingleBarcode
                    {
                        accountingSalesBodyData.MinRate = Convert.ToDecimal(xele.Attribute("BEDRate").Value);
                    }
                    // PendingRaisedQty takes Qty after the balance substitution above, so for a
                    // pending balance it equals the balance, not the stored quantity.
                    accountingSalesBodyData.PendingRaisedQty = accountingSalesBodyData.Qty;//If it is balance, then this pendingraised qty is used for StockOut. So added pendingqty.

                    // Taken only when copying a voucher whose header has FBRCVNo 1 and whose
                    // source line came from opening stock. The rate is re-fetched from the latest
                    // barcode sales rate using LineInfo, BED and the row's values filled above.
                    // Both the LineInfo and BED attributes are required on this path.
                    if (!notCopyVNo && _headerData.FBRCVNo==1 && xele.Attribute("MenuItemId") != null && vdh.IsValidMenu(Convert.ToInt32(MenuItemId.AccountingOpeningStock), Convert.ToInt32(xele.Attribute("MenuItemId").Value)))
                    {
                        accountingSalesBodyData.SalesRate = new MasterPropertiesHelper().GetLatestBarcodeSalesRateForCopyVNo(accountingSalesBodyData.Product.Id, _headerData.StorageBin.Id,
                            xele.Attribute("LineInfo").Value, Convert.ToDecimal(xele.Attribute("BED").Value), accountingSalesBodyData.MRP, accountingSalesBodyData.ExpiryDateString, accountingSalesBodyData.MarginPercentage,
                            accountingSalesBodyData.SaleDiscPercentage, accountingSalesBodyData.Color.Id, accountingSalesBodyData.Size.Id, accountingSalesBodyData.Rack.Id,
                            accountingSalesBodyData.StyleNo, accountingSalesBodyData.UPLUG);
                        accountingSalesBodyData.Rate = accountingSalesBodyData.SalesRate;
                        // A looked-up rate of 0 falls back to the row's own rate, MRP and discount
                        // derivation for the current unit.
                        if (accountingSalesBodyData.Rate == 0)
                            accountingSalesBodyData.SetRateMRPAndDiscRateByChangeOfProductOrUnit(accountingSalesBodyData.Unit.Id);
                    }
                    else
                    accountingSalesBodyData.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);

                    if(LoginUserOptions.ShowLastFiveSalesRatesPartyWiseForProducts)
                    accountingSalesBodyData.LTIContent = Math.Round(accountingSalesBodyData.Rate, 2).ToString();//Financial Rounding

                    // Example: Qty 2, MRP 100 and Rate 80 give MRPAmount 200 and MRPMinusRate 20.
                    // Gross is read as the row holds it now, after Qty and Rate have been
                    // assigned.
                    accountingSalesBodyData.MRPAmount = accountingSalesBodyData.Qty * accountingSalesBodyData.MRP;
                    accountingSalesBodyData.MRPMinusRate = accountingSalesBodyData.MRP - accountingSalesBodyData.Rate;
                    accountingSalesBodyData.MRPAmountMinusGross = accountingSalesBodyData.MRPAmount - accountingSalesBodyData.Gross;

                    // DiscRate, Disc, GrossMinusDisc and AssVal are required and are taken as
                    // stored, not recomputed from Rate and Qty.
                    accountingSalesBodyData.DiscRate = Convert.ToDecimal(xele.Attribute("DiscRate").Value);
                    accountingSalesBodyData.Disc = Convert.ToDecimal(xele.Attribute("Disc").Value);
                    if (xele.Attribute("AddlDiscRate") != null) accountingSalesBodyData.AddlDiscRate = Convert.ToDecimal(xele.Attribute("AddlDiscRate").Value);
                    if (xele.Attribute("AddlDisc") != null) accountingSalesBodyData.AddlDisc = Convert.ToDecimal(xele.Attribute("AddlDisc").Value);

                    accountingSalesBodyData.GrossMinusDisc = Convert.ToDecimal(xele.Attribute("GrossMinusDisc").Value);
                    accountingSalesBodyData.AssVal = Convert.ToDecimal(xele.Attribute("AssVal").Value);
                    // Tax rates are restored only for non-copied vouchers. A copied row keeps
                    // whatever rates it held when these attributes are skipped.
                    if (notCopyVNo)//For Discount Allowed and Charged
                    {
                        if (xele.Attribute("ServiceTaxRate") != null)
                        {
                            accountingSalesBodyData.STRate = Convert.ToDecimal(xele.Attribute("ServiceTaxRate").Value);
                        }
                        if (xele.Attribute("EdCessRate") != null)
                        {
                            // EdCessRate is routed by the row's taxTypeId. Regular and
                            // including-tax rows store it as CessRate, and any other tax type as
                            // EdCessRate.
                            if (accountingSalesBodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.RegularTax)) || accountingSalesBodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.IncludingTax)))
                                accountingSalesBodyData.CessRate = Convert.ToDecimal(xele.Attribute("EdCessRate").Value);
                            else
                                accountingSalesBodyData.EdCessRate = Convert.ToDecimal(xele.Attribute("EdCessRate").Value);
                        }
                        if (xele.Attribute("SHEdCessRate") != null)
                        {
                            // The SHEdCessRate attribute is loaded into WHTRate.
                            accountingSalesBodyData.WHTRate = Convert.ToDecimal(xele.Attribute("SHEdCessRate").Value);
                        }
                        if (xele.Attribute("VATRate") != null)
                        {
                            accountingSalesBodyData.VATRate = Convert.ToDecimal(xele.Attribute("VATRate").Value);
                        }
                        if (xele.Attribute("CSTRate") != null)
                        {
                            accountingSalesBodyData.CSTRate = Convert.ToDecimal(xele.Attribute("CSTRate").Value);
                        }
                    }
                    // ExecutiveId is required on every product line.
                    accountingSalesBodyData.Executive = lh.GetCommonMstData(xele.Attribute("ExecutiveId").Value);

                    if (xele.Attribute("LineInfo") != null)//For Auto Narration
                    {
                        accountingSalesBodyData.LineInfo = xele.Attribute("LineInfo").Value;
                    }
                    if (xele.Attribute("Narration1") != null) accountingSalesBodyData.Narration1 = xele.Attribute("Narration1").Value; //For Auto Narration
                    if (xele.Attribute("Narration4") != null) //For Vehicle Supplied
                    {
                        accountingSalesBodyData.Narration4 = xele.Attribute("Narration4").Value;                        
                    }

                    #region For Multiple Barcodes
                    // With barcode tracking on, CostCentreId supplies IsUnique, and the RMAData
                    // children rebuild RMADataSource from scratch. Each RMAData must carry a
                    // Barcode attribute.
                    if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes||LoginUserOptions.EnableRowWiseSingleBarcode))
                    {
                        if (xele.Attribute("CostCentreId") != null) accountingSalesBodyData.IsUnique = Convert.ToInt32(xele.Attribute("CostCentreId").Value);
                        if (xele.HasElements)
                        {
                            accountingSalesBodyData.RMADataSource.Clear();
                            foreach (XElement rEle in xele.Elements("RMAData"))
                            {
                                RMAData addProduct = new RMAData();
                                addProduct.SerialNo = rEle.Attribute("Barcode").Value;
                                addProduct.ValidAvailableQty =GetBarcodeAvlQty(accountingSalesBodyData, addProduct.SerialNo);
                                // PreviousQty depends only on IsUnique, Qty and Product, so every
                                // barcode of one row gets the same value.
                                addProduct.PreviousQty = GetRMAQty(accountingSalesBodyData.IsUnique, accountingSalesBodyData.Qty, accountingSalesBodyData.Product);
                                accountingSalesBodyData.RMADataSource.Add(addProduct);
                            }
                            int i2=0;
                            // LineInfo read from the attribute above is replaced by the serials
                            // joined with ", ". Example: A, B, C give "A, B, C". A line whose only
                            // children are PackageUnitData ends with an empty LineInfo.
                            accountingSalesBodyData.LineInfo = string.Empty;
                            foreach (RMAData item in accountingSalesBodyData.RMADataSource)
                            {
                                i2++;
                                if ( i2 < accountingSalesBodyData.RMADataSource.Count)
                                {
                                    accountingSalesBodyData.LineInfo = accountingSalesBodyData.LineInfo + item.SerialNo + ", ";
                                }
                                else
                                {
                                    accountingSalesBodyData.LineInfo = accountingSalesBodyData.LineInfo + item.SerialNo;
                                }
                            }
                        }
                    }
                    #endregion For Multiple Barcodes
                    // Opening-stock source lines reuse the generic columns for barcode values:
                    // FreeQty goes to ExchangeRate, ProjectId to CurrencyId, BED to PRate,
                    // CustomsDutyRate to RatioWithVAT and AddlDuty to RatioWithoutVAT. These
                    // overwrite values taken from RMAData.
                    if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes)
                    {
                        if (xele.Attribute("MenuItemId") != null && vdh.IsValidMenu(Convert.ToInt32(MenuItemId.AccountingOpeningStock), Convert.ToInt32(xele.Attribute("MenuItemId").Value)))
                        {
                            if (xele.Attribute("FreeQty") != null) accountingSalesBodyData.ExchangeRate = Convert.ToDecimal(xele.Attribute("FreeQty").Value);
                            if (xele.Attribute("ProjectId") != null) accountingSalesBodyData.CurrencyId = Convert.ToInt64(xele.Attribute("ProjectId").Value);
                            if (xele.Attribute("BED") != null) accountingSalesBodyData.PRate = Convert.ToDecimal(xele.Attribute("BED").Value);
                            // CustomsDuty replaces SalesRate only when the header's FBRCVNo is 0
                            // or no rate is set yet, so a rate fetched by the copy lookup above is
                            // kept.
                            if (xele.Attribute("CustomsDuty") != null && (_headerData.FBRCVNo== 0 || accountingSalesBodyData.SalesRate==0)) accountingSalesBodyData.SalesRate = Convert.ToDecimal(xele.Attribute("CustomsDuty").Value);
                            if (xele.Attribute("CustomsDutyRate") != null) accountingSalesBodyData.RatioWithVAT = Convert.ToDecimal(xele.Attribute("CustomsDutyRate").Value);
                            if (xele.Attribute("AddlDuty") != null) accountingSalesBodyData.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("AddlDuty").Value);

                        }
                        else
                        {
                            // Non-opening-stock lines keep the plain meaning of these attributes:
                            // FreeQty, MaxRate from CustomsDutyRate, and NLC from CustomsDuty.
                            if (xele.Attribute("FreeQty") != null) accountingSalesBodyData.FreeQty = Convert.ToDecimal(xele.Attribute("FreeQty").Value);

                            if (xele.Attribute("FreeQty") != null)
                                accountingSalesBodyData.FreeQty = Convert.ToDecimal(xele.Attribute("FreeQty").Value);
                            if (xele.Attribute("CustomsDutyRate") != null)//For Donation Details
                            {
                                accountingSalesBodyData.MaxRate = Convert.ToDecimal(xele.Attribute("CustomsDutyRate").Value);
                            }
                            if (xele.Attribute("CustomsDuty") != null)//For Donation Details
                            {
                                accountingSalesBodyData.NLC = Convert.ToDecimal(xele.Attribute("CustomsDuty").Value);
                            }
                        }
                    }
                    else
                    {
                        // Same mapping as the non-opening-stock branch above, used when RMA or
                        // transaction-level attributes are off.
                        if (xele.Attribute("FreeQty") != null) accountingSalesBodyData.FreeQty = Convert.ToDecimal(xele.Attribute("FreeQty").Value);

                        if (xele.Attribute("FreeQty") != null)
                            accountingSalesBodyData.FreeQty = Convert.ToDecimal(xele.Attribute("FreeQty").Value);
                        if (xele.Attribute("CustomsDutyRate") != null)//For Donation Details
                        {
                            accountingSalesBodyData.MaxRate = Convert.ToDecimal(xele.Attribute("CustomsDutyRate").Value);
                        }
                        if (xele.Attribute("CustomsDuty") != null)//For Donation Details
                        {
                            accountingSalesBodyData.NLC = Convert.ToDecimal(xele.Attribute("CustomsDuty").Value);
                        }

                    }
                    // With a non-empty validBarcodesList, a row is kept only if its final LineInfo
                    // equals one entry exactly. A skipped row still advanced RNoValue, so later
                    // rows keep their positional match.
                    if (validBarcodesList != null && validBarcodesList.Count > 0)
                    {
                        List<string> lst = validBarcodesList.Where(x => x.Equals(accountingSalesBodyData.LineInfo)).ToList();
                        if (lst != null && lst.Count > 0)
                        {
                            _bodyDataSource.Add(accountingSalesBodyData);
                        }
                    }
                    else
                    {
                        _bodyDataSource.Add(accountingSalesBodyData);
                    }
                }
            }
            // This runs even when no product row was added. The row it appends is the last row
            // that the non-clearing branch at the top removes on a later call.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
    }
}
