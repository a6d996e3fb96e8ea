/*
 * Rebuilds the point-of-sale screen's row collections and some header and summary values from XML.
 * Each filling method walks the direct children of the element it is given and, apart from
 * SetCreditVoucherPendingId, keeps only children with one expected name. It copies each attribute
 * that is present onto a new row object or onto the shared _headerData and _summaryData, and
 * leaves absent ones at the target's existing value. The charges, exchange, coupon and card
 * methods clear their collection first and so replace it. BodyFillingValues may keep existing
 * rows, and BodyTaxAccountFillingValues edits rows already in _bodyDataSource, so it has an effect
 * only after the body rows are filled.
 */
#region NameSpaces

using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Windows;
using System.Xml.Linq;

#endregion
namespace PrivoLia
{
    #region AccountingPOSAdvancedViewModel

    public partial class AccountingPOSAdvancedViewModel
    {
        #region Filling&CallBack

        /// <summary>
        /// Turns each ProductsData child of productsXEle into an AccountingPOSAdvancedBodyData row,
        /// constructed with this view model, and appends the rows to _bodyDataSource in document
        /// order; children with any other name are skipped.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired ,TalleTor.LandevelEnums.PendingType pendingType)
        {
            // With clearingRequired true every existing row is dropped, so the grid holds only the
            // parsed rows; with false only the current last row is removed and the parsed rows
            // follow the remaining ones. For example, 5 existing rows and 3 ProductsData children
            // give 3 rows when clearing and 4 + 3 = 7 rows otherwise.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // RemoveAt on an empty collection throws ArgumentOutOfRangeException, so the
                // non-clearing path needs at least one row already in _bodyDataSource.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            // Only direct children are visited; ProductsData elements nested deeper are not read.
            foreach (var item in productsXEle.Elements())
            {
                // XName.ToString includes any namespace in braces, so a namespaced ProductsData
                // element would not match this plain name.
                if (item.Name.ToString() == "ProductsData")
                {
                    // Only properties whose attributes are present are assigned below, so a
                    // missing attribute leaves the value the constructor gave the row.
                    AccountingPOSAdvancedBodyData posAdvancedBodyData = new AccountingPOSAdvancedBodyData(this);
                    // RNo is set here and is replaced further down if RefRowNo is present; a child
                    // with RNo="3" and RefRowNo="7" ends up with RNo 7.
                    if(item.Attribute("RNo") != null) posAdvancedBodyData.RNo = Convert.ToInt32(item.Attribute("RNo").Value);
                    // Product and SalesAccount go through lh.GetMasterDataFromDataBaseUsingMstId,
                    // while Unit and the descriptive lists further down go through
                    // lh.GetCommonMstData; in both cases the raw attribute text is passed.
                    if (item.Attribute("ProductId") != null)
                        posAdvancedBodyData.Product =
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ProductId").Value);

                    // SalesAccount set here is overwritten later if BodyTaxAccountFillingValues
                    // runs with a matching tax element, since that method assigns one account to
                    // every row.
                    if (item.Attribute("ContraAccountId") != null)
                        posAdvancedBodyData.SalesAccount =
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ContraAccountId").Value);

                    if (item.Attribute("UnitId") != null)
                        posAdvancedBodyData.Unit = lh.GetCommonMstData(item.Attribute("UnitId").Value);

                    // The WarehouseId text is parsed as an integer and then turned into a bool for
                    // DiscApply: "0" gives false, any other integer such as "1" or "2" gives true,
                    // and text such as "true" throws FormatException.
                    if (item.Attribute("WarehouseId") != null)
                        posAdvancedBodyData.DiscApply = Convert.ToBoolean(Convert.ToInt32(item.Attribute("WarehouseId").Value));

                    // CostCentreId uses the same integer-to-bool conversion and sets
                    // IsComboSchemeApplied.
                    if (item.Attribute("CostCentreId") != null)
                        posAdvancedBodyData.IsComboSchemeApplied =
                            Convert.ToBoolean(Convert.ToInt32(item.Attribute("CostCentreId").Value));

                    // QtyInBase and PendingRaisedQty are derived only inside this block, so
                    // without a Qty attribute they keep whatever the new row starts with.
                    if (item.Attribute("Qty") != null)
                    {
                        // Convert.ToDecimal parses with the current culture, so "1,5" and "1.5"
                        // can read differently from one machine's settings to another; text that
                        // does not parse throws FormatException and this row is never added.
                        posAdvancedBodyData.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                        // The base quantity uses the row's CF as it stands at this point of the
                        // fill; with Qty 2 and CF 12 it becomes 24.
                        posAdvancedBodyData.QtyInBase = posAdvancedBodyData.Qty*posAdvancedBodyData.CF;

                        // A row whose IsSerialNoProduct equals the SERIALNO code gets its pending
                        // quantity in base units, and any other row gets it in the entered unit.
                        // In the example above a serial row gets PendingRaisedQty 24 and any other
                        // row gets 2. Equals is called with a boxed int, so the match needs
                        // IsSerialNoProduct to hold an int of the same value.
                        if (
                            posAdvancedBodyData.IsSerialNoProduct.Equals(
                                Convert.ToInt32(PrivoLia.BarcodeTypeId.SERIALNO)))
                        {
                            posAdvancedBodyData.PendingRaisedQty = posAdvancedBodyData.QtyInBase;
                        }
                        else
                        {
                            posAdvancedBodyData.PendingRaisedQty = posAdvancedBodyData.Qty;
                        }

                    }
                    if (item.Attribute("MRP") != null)
                    {
                        posAdvancedBodyData.MRP = Convert.ToDecimal(item.Attribute("MRP").Value);
                        // OriginalMRP gets a second copy of the loaded MRP, which later writes to
                        // MRP on the row do not change.
                        posAdvancedBodyData.OriginalMRP = posAdvancedBodyData.MRP;
                    }
                    if (item.Attribute("MRPAmount") != null)
                    {
                        posAdvancedBodyData.MRPAmount = Convert.ToDecimal(item.Attribute("MRPAmount").Value);
                    }
                    if (item.Attribute("Rate") != null)
                    {
                        posAdvancedBodyData.Rate = Convert.ToDecimal(item.Attribute("Rate").Value);
                    }
                    if (item.Attribute("Gross") != null)
                    {
                        posAdvancedBodyData.Gross = Convert.ToDecimal(item.Attribute("Gross").Value);
                    }
                    if (item.Attribute("DiscRate") != null)
                    {
                        posAdvancedBodyData.DiscRate = Convert.ToDecimal(item.Attribute("DiscRate").Value);
                    }
                    if (item.Attribute("SDiscRate") != null)
                    {
                        posAdvancedBodyData.SDiscRate = Convert.ToDecimal(item.Attribute("SDiscRate").Value);
                    }
                    if (item.Attribute("Disc") != null)
                    {
                        posAdvancedBodyData.Disc = Convert.ToDecimal(item.Attribute("Disc").Value);
                    }
                    if (item.Attribute("GrossMinusDisc") != null)
                    {
                        posAdvancedBodyData.GrossMinusDisc = Convert.ToDecimal(item.Attribute("GrossMinusDisc").Value);
                    }
                    if (item.Attribute("AssVal") != null)
                    {
                        posAdvancedBodyData.AssVal = Convert.ToDecimal(item.Attribute("AssVal").Value);
                    }
                    if (item.Attribute("ServiceTaxRate") != null)
                    {
                        posAdvancedBodyData.STRate = Convert.ToDecimal(item.Attribute("ServiceTaxRate").Value);
                    }
                    if (item.Attribute("CSTRate") != null)
                    {
                        posAdvancedBodyData.CSTRate = Convert.ToDecimal(item.Attribute("CSTRate").Value);
                    }

                    if (item.Attribute("VATRate") != null)
                    {
                        posAdvancedBodyData.VATRate = Convert.ToDecimal(item.Attribute("VATRate").Value);
                    }
                    if (item.Attribute("EdCessRate") != null)
                    {
                        posAdvancedBodyData.CessRate = Convert.ToDecimal(item.Attribute("EdCessRate").Value);
                    }
                    if (item.Attribute("Net") != null)
                    {
                        posAdvancedBodyData.Net = Convert.ToDecimal(item.Attribute("Net").Value);
                    }
                    if (item.Attribute("RefRowNo") != null)
                        posAdvancedBodyData.RNo = Convert.ToInt32(item.Attribute("RefRowNo").Value);

                    if (item.Attribute("LineInfo") != null)
                        posAdvancedBodyData.SKUCode = item.Attribute("LineInfo").Value;

                    if (item.Attribute("Narration2") != null)
                        posAdvancedBodyData.EANCode = item.Attribute("Narration2").Value;

                    if (item.Attribute("Narration3") != null)
                        posAdvancedBodyData.PLUCode = item.Attribute("Narration3").Value;

                    // Convert.ToDateTime also reads with the current culture, so the same text can
                    // give day-month on one setting and month-day on another.
                    if (item.Attribute("Date1") != null)
                        posAdvancedBodyData.ExpiryDate = Convert.ToDateTime(item.Attribute("Date1").Value);

                    // From here several attributes land in properties with other names:
                    // CustomsDutyRate fills SalesRate, CustomsDuty fills Disc1Percentage and
                    // AddlDutyRate fills Disc2Percentage. Renaming either side means keeping these
                    // pairs together.
                    if (item.Attribute("CustomsDutyRate") != null)
                    {
                        posAdvancedBodyData.SalesRate = Convert.ToDecimal(item.Attribute("CustomsDutyRate").Value);
                    }

                    if (item.Attribute("CustomsDuty") != null)
                    {
                        posAdvancedBodyData.Disc1Percentage = Convert.ToDecimal(item.Attribute("CustomsDuty").Value);
                    }
                    if (item.Attribute("AddlDutyRate") != null)
                    {
                        posAdvancedBodyData.Disc2Percentage = Convert.ToDecimal(item.Attribute("AddlDutyRate").Value);
                    }

                    // Convert.ToString on the attribute's text returns that same text, so these
                    // two lines behave like the plain string assignments above.
                    if (item.Attribute("Narration4") != null)
                        posAdvancedBodyData.ConsignmentNo = Convert.ToString(item.Attribute("Narration4").Value);

                    if (item.Attribute("Narration5") != null)
                        posAdvancedBodyData.PartNo2 = Convert.ToString(item.Attribute("Narration5").Value);

                    // ColorId, AreaId, SizeId, BeatId, RouteId, TypeId, SubTypeId, StyleId and
                    // VariantId all go through lh.GetCommonMstData. AreaId lands in Brand, BeatId
                    // in Category and RouteId in SubCategory.
                    if (item.Attribute("ColorId") != null)
                        posAdvancedBodyData.Color = lh.GetCommonMstData(item.Attribute("ColorId").Value);

                    if (item.Attribute("AreaId") != null)
                        posAdvancedBodyData.Brand = lh.GetCommonMstData(item.Attribute("AreaId").Value);

                    if (item.Attribute("SizeId") != null)
                        posAdvancedBodyData.Size = lh.GetCommonMstData(item.Attribute("SizeId").Value);

                    if (item.Attribute("BeatId") != null)
                        posAdvancedBodyData.Category = lh.GetCommonMstData(item.Attribute("BeatId").Value);

                    if (item.Attribute("RouteId") != null)
                        posAdvancedBodyData.SubCategory = lh.GetCommonMstData(item.Attribute("RouteId").Value);

                    if (item.Attribute("TypeId") != null)
                        posAdvancedBodyData.Type = lh.GetCommonMstData(item.Attribute("TypeId").Value);

                    if (item.Attribute("SubTypeId") != null)
                        posAdvancedBodyData.SubType = lh.GetCommonMstData(item.Attribute("SubTypeId").Value);

                    if (item.Attribute("StyleId") != null)
                        posAdvancedBodyData.Style = lh.GetCommonMstData(item.Attribute("StyleId").Value);

                    if (item.Attribute("VariantId") != null)
                        posAdvancedBodyData.Variant = lh.GetCommonMstData(item.Attribute("VariantId").Value);
                    if (item.Attribute("MarginRate") != null)
                    {
                        posAdvancedBodyData.MarginPercentage = Convert.ToDecimal(item.Attribute("MarginRate").Value);
                    }
                    // BED is read as a decimal into PRate.
                    if (item.Attribute("BED") != null)
                    {
                        posAdvancedBodyData.PRate = Convert.ToDecimal(item.Attribute("BED").Value);
                    }
                    
                    // The row is added only after every attribute has been read, so an exception
                    // in any conversion leaves the rows added before it in place and adds nothing
                    // from the failing element.
                    _bodyDataSource.Add(posAdvancedBodyData);

                }
            }
            
        }

        /// <summary>
        /// Replaces _chargesDeductionDataSource with one SMChargesAndDeductionsData per
        /// ChargesDeductionsData child. Each row is built from the header's Date and TaxClass and
        /// the fixed arguments 1 and "1", so _headerData must already hold those values before this
        /// runs.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement chargesXEle)
        {
            _chargesDeductionDataSource.Clear();
            foreach (var item in chargesXEle.Elements())
            {
                if (item.Name.ToString() == "ChargesDeductionsData")
                {
                    SMChargesAndDeductionsData chargesData = new SMChargesAndDeductionsData(_headerData.Date,
                        1, _headerData.TaxClass, "1");

                    if (item.Attribute("AccountId") != null)
                    {
                        chargesData.Account =
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("AccountId").Value);
                    }
                    if (item.Attribute("Charges") != null)
                    {
                        chargesData.Charges = Convert.ToDecimal(item.Attribute("Charges").Value);
                    }
                    if (item.Attribute("Deductions") != null)
                    {
                        chargesData.Deductions = Convert.ToDecimal(item.Attribute("Deductions").Value);
                    }
                    if (item.Attribute("ServiceTaxRate") != null)
                    {
                        chargesData.STRate = Convert.ToDecimal(item.Attribute("ServiceTaxRate").Value);
                    }
                    if (item.Attribute("ServiceTax") != null)
                    {
                        chargesData.ST = Convert.ToDecimal(item.Attribute("ServiceTax").Value);
                    }
                    if (item.Attribute("VATRate") != null)
                    {
                        chargesData.VATRate = Convert.ToDecimal(item.Attribute("VATRate").Value);
                    }
                    if (item.Attribute("VAT") != null)
                    {
                        chargesData.VAT = Convert.ToDecimal(item.Attribute("VAT").Value);
                    }
                    if (item.Attribute("CSTRate") != null)
                    {
                        chargesData.CSTRate = Convert.ToDecimal(item.Attribute("CSTRate").Value);
                    }
                    if (item.Attribute("CST") != null)
                    {
                        chargesData.CST = Convert.ToDecimal(item.Attribute("CST").Value);
                    }
                    if (item.Attribute("EdCessRate") != null)
                    {
                        chargesData.CessRate = Convert.ToDecimal(item.Attribute("EdCessRate").Value);
                    }
                    if (item.Attribute("EdCess") != null)
                    {
                        chargesData.Cess = Convert.ToDecimal(item.Attribute("EdCess").Value);
                    }
                    // TotalCharges is copied as given; this method does not compute it from
                    // Charges, Deductions or the tax amounts.
                    if (item.Attribute("TotalCharges") != null)
                    {
                        chargesData.TotalCharges = Convert.ToDecimal(item.Attribute("TotalCharges").Value);
                    }
                    // ExecutiveId goes through lh.GetCommonMstData, unlike AccountId above, which
                    // goes through lh.GetMasterDataFromDataBaseUsingMstId.
                    if (item.Attribute("ExecutiveId") != null)
                    {
                        chargesData.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);
                    }
                    if (item.Attribute("LineInfo") != null)
                    {
                        chargesData.LineInfo = item.Attribute("LineInfo").Value;
                    }

                    _chargesDeductionDataSource.Add(chargesData);
                }
            }
            // One more row, built the same way but given no attributes, is appended on every call.
            // The collection therefore holds the parsed rows plus one, and input with no matching
            // children leaves exactly one row.
            _chargesDeductionDataSource.Add(new SMChargesAndDeductionsData(_headerData.Date,
                        1, _headerData.TaxClass, "1"));
        }

        /// <summary>
        /// Unlike the other filling methods, this reads every child whatever its name, and each
        /// child overwrites _summaryData.PendingId, so the last child decides. Children carrying
        /// "11" and then "42" leave 42, and an element with no children leaves PendingId unchanged.
        /// </summary>
        private void SetCreditVoucherPendingId(XElement XEle)
        {
            foreach (var item in XEle.Elements())
           {
               // Attribute returns null when PendingId is absent, so reading Value then throws
               // NullReferenceException; non-numeric text makes Convert.ToInt64 throw
               // FormatException.
               _summaryData.PendingId = Convert.ToInt64(item.Attribute("PendingId").Value);
           }
        }
        /// <summary>
        /// Replaces _exchangebodyDataSource with one SMPOSExchangeData per ExchangeProductsData
        /// child, in document order; these rows are kept apart from the sales rows in
        /// _bodyDataSource.
        /// </summary>
        private void ExchangeBodyFillingValues(XElement exchangeXEle)
        {
            _exchangebodyDataSource.Clear();
            foreach (var item in exchangeXEle.Elements())
            {
                if (item.Name.ToString() == "ExchangeProductsData")
                {
                    SMPOSExchangeData posExchangeBodyData = new SMPOSExchangeData();
                    // BillDate is kept as text with no date parsing, unlike ExpiryDate further
                    // down.
                    if (item.Attribute("BillDate") != null)
                        posExchangeBodyData.BillDate = item.Attribute("BillDate").Value;

                    // ExchangeVoucherNo fills the text VoucherNo, while the attribute named
                    // VoucherNo is read as the numeric TransId below.
                    if (item.Attribute("ExchangeVoucherNo") != null)
                        posExchangeBodyData.VoucherNo = item.Attribute("ExchangeVoucherNo").Value;

                    if (item.Attribute("VoucherNo") != null)
                    {
                        long temp = 0;
                        // TryParse does not throw. "1057" sets TransId 1057 and IsBillWise true,
                        // and "0" sets TransId 0 but leaves IsBillWise as the new row has it. Text
                        // such as "B-12", or a number beyond the long range, leaves both
                        // untouched.
                        if (
                            Int64.TryParse(item.Attribute("VoucherNo").Value, out temp))
                        {
                            posExchangeBodyData.TransId = temp;
                            if (posExchangeBodyData.TransId > 0) posExchangeBodyData.IsBillWise = true;
                        }
                    }
                    if (item.Attribute("RNo") != null)
                        posExchangeBodyData.RNo = Convert.ToInt32(item.Attribute("RNo").Value);

                    if (item.Attribute("ProductId") != null)
                    {
                        posExchangeBodyData.Product=
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ProductId").Value);
                    }
                    // Unit and the classification fields further down go through
                    // lh.GetMasterDataFromDataBaseUsingMstId here, not lh.GetCommonMstData as in
                    // BodyFillingValues, so the two row types are filled through different calls.
                    if (item.Attribute("UnitId") != null)
                    {
                        posExchangeBodyData.Unit=
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("UnitId").Value);
                    }
                    if (item.Attribute("IssuedQty") != null)
                        posExchangeBodyData.IssuedQty = Convert.ToDecimal(item.Attribute("IssuedQty").Value);

                    if (item.Attribute("ReturnedQty") != null)
                        posExchangeBodyData.ReturnedQty =
                            Convert.ToDecimal(item.Attribute("ReturnedQty").Value);
                    if (item.Attribute("Qty") != null)
                    {
                        posExchangeBodyData.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                    }
                    if (item.Attribute("Rate") != null)
                    {
                        posExchangeBodyData.Rate = Convert.ToDecimal(item.Attribute("Rate").Value);
                    }
                    if (item.Attribute("Gross") != null)
                    {
                        posExchangeBodyData.Gross = Convert.ToDecimal(item.Attribute("Gross").Value);
                    }
                    if (item.Attribute("DiscRate") != null)
                    {
                        posExchangeBodyData.DiscRate = Convert.ToDecimal(item.Attribute("DiscRate").Value);
                    }
                    if (item.Attribute("Disc") != null)
                    {
                        posExchangeBodyData.Disc = Convert.ToDecimal(item.Attribute("Disc").Value);
                    }
                    if (item.Attribute("GrossMinusDisc") != null)
                    {
                        posExchangeBodyData.GrossMinusDisc = Convert.ToDecimal(item.Attribute("GrossMinusDisc").Value);
                    }
                    if (item.Attribute("AssVal") != null)
                    {
                        posExchangeBodyData.AssVal = Convert.ToDecimal(item.Attribute("AssVal").Value);
                    }
                    if (item.Attribute("MRP") != null)
                    {
                        posExchangeBodyData.MRP = Convert.ToDecimal(item.Attribute("MRP").Value);
                    }
                    if (item.Attribute("VATRate") != null)
                    {
                        posExchangeBodyData.VATRate = Convert.ToDecimal(item.Attribute("VATRate").Value);
                    }
                    if (item.Attribute("VAT") != null)
                    {
                        posExchangeBodyData.VAT = Convert.ToDecimal(item.Attribute("VAT").Value);
                    }
                    if (item.Attribute("ServiceTaxRate") != null)
                    {
                        posExchangeBodyData.STRate = Convert.ToDecimal(item.Attribute("ServiceTaxRate").Value);
                    }
                    if (item.Attribute("ServiceTax") != null)
                    {
                        posExchangeBodyData.ST = Convert.ToDecimal(item.Attribute("ServiceTax").Value);
                    }
                    if (item.Attribute("CSTRate") != null)
                    {
                        posExchangeBodyData.CSTRate = Convert.ToDecimal(item.Attribute("CSTRate").Value);
                    }
                    if (item.Attribute("CST") != null)
                    {
                        posExchangeBodyData.CST = Convert.ToDecimal(item.Attribute("CST").Value);
                    }
                    if (item.Attribute("CessRate") != null)
                    {
                        posExchangeBodyData.CessRate = Convert.ToDecimal(item.Attribute("CessRate").Value);
                    }
                    if (item.Attribute("Cess") != null)
                    {
                        posExchangeBodyData.Cess = Convert.ToDecimal(item.Attribute("Cess").Value);
                    }
                    if (item.Attribute("Net") != null)
                    {
                        posExchangeBodyData.Net = Convert.ToDecimal(item.Attribute("Net").Value);
                    }
                    if (item.Attribute("LineInfo") != null)
                    {
                        // LineInfo fills PLUCode and the Barcode attribute fills ENCode; the row's
                        // Barcode property is set separately from the product just below.
                        posExchangeBodyData.PLUCode = item.Attribute("LineInfo").Value;
                    }
                    if (item.Attribute("Barcode") != null)
                    {
                        posExchangeBodyData.ENCode = item.Attribute("Barcode").Value;
                    }
                    // Barcode is copied from the product's Code only when Product.Id is above
                    // zero; otherwise Barcode keeps the value the row started with.
                    if (posExchangeBodyData.Product.Id > 0)
                    {
                        posExchangeBodyData.Barcode = posExchangeBodyData.Product.Code;
                    }
                    if (item.Attribute("ColorId") != null)
                        posExchangeBodyData.Color = lh.GetCommonMstData(item.Attribute("ColorId").Value);

                    if (item.Attribute("SizeId") != null)
                        posExchangeBodyData.Size = lh.GetCommonMstData(item.Attribute("SizeId").Value);

                    // PRate and SalesRate are read under their own attribute names here, whereas
                    // sales rows take PRate from BED.
                    if (item.Attribute("PRate") != null)
                        posExchangeBodyData.PRate = Convert.ToDecimal(item.Attribute("PRate").Value);

                    if (item.Attribute("SalesRate") != null)
                        posExchangeBodyData.SRate = Convert.ToDecimal(item.Attribute("SalesRate").Value);

                    if (item.Attribute("ExpiryDate") != null)
                        posExchangeBodyData.ExpiryDate = Convert.ToDateTime(item.Attribute("ExpiryDate").Value);

                    if (item.Attribute("BrandId") != null)
                        posExchangeBodyData.Brand =
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BrandId").Value);

                    if (item.Attribute("CategoryId") != null)
                        posExchangeBodyData.Category =
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CategoryId").Value);

                    if (item.Attribute("SubCategoryId") != null)
                        posExchangeBodyData.SubCategory =
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("SubCategoryId").Value);

                    if (item.Attribute("TypeId") != null)
                        posExchangeBodyData.Type =
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("TypeId").Value);

                    if (item.Attribute("SubTypeId") != null)
                        posExchangeBodyData.SubType =
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("SubTypeId").Value);

                    if (item.Attribute("StyleId") != null)
                        posExchangeBodyData.Style =
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("StyleId").Value);

                    if (item.Attribute("VariantId") != null)
                        posExchangeBodyData.Variant =
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("VariantId").Value);
                    if (item.Attribute("MarginRate") != null)
                    {
                        posExchangeBodyData.MarginPercentage = Convert.ToDecimal(item.Attribute("MarginRate").Value);
                    }
                    if (item.Attribute("ConsignmentNo") != null)
                    {
                        posExchangeBodyData.ConsignmentNo = item.Attribute("ConsignmentNo").Value;
                    }
                    // RatioWithVAT fills Disc1Percentage and RatioWithoutVAT fills
                    // Disc2Percentage.
                    if (item.Attribute("RatioWithVAT") != null)
                    {
                        posExchangeBodyData.Disc1Percentage = Convert.ToDecimal(item.Attribute("RatioWithVAT").Value);
                    }
                    if (item.Attribute("RatioWithoutVAT") != null)
                    {
                        posExchangeBodyData.Disc2Percentage = Convert.ToDecimal(item.Attribute("RatioWithoutVAT").Value);
                    }

                    _exchangebodyDataSource.Add(posExchangeBodyData);

                }
            }
        }
        /// <summary>
        /// Replaces _couponsDataSource with one SMCouponWindowData per CouponsData child. Total is
        /// copied as given and is not recomputed from Qty and Denomination here, so a child with
        /// Qty 3, Denomination 100 and Total 250 keeps 250.
        /// </summary>
        private void CouponFillingValues(XElement couponXEle)
        {
            _couponsDataSource.Clear();
            foreach (var item in couponXEle.Elements())
            {
                if (item.Name.ToString() == "CouponsData")
                {
                    SMCouponWindowData couponWindowData = new SMCouponWindowData();
                    if (item.Attribute("CouponId") != null)
                    {
                        couponWindowData.Coupons =
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CouponId").Value);
                    }
                    if (item.Attribute("Qty") != null)
                    {
                        couponWindowData.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                    }
                    if (item.Attribute("Denomination") != null)
                    {
                        couponWindowData.Denomination = Convert.ToDecimal(item.Attribute("Denomination").Value);
                    }
                    if (item.Attribute("Total") != null)
                    {
                        couponWindowData.Total = Convert.ToDecimal(item.Attribute("Total").Value);
                    }
                    if (item.Attribute("Narration") != null)
                    {
                        couponWindowData.Narration = item.Attribute("Narration").Value;
                    }
                    _couponsDataSource.Add(couponWindowData);
                }
            }
        }

        /// <summary>
        /// Replaces _cardsDataSource with one SMCardWindowData per PaymentCardData child. CardNo
        /// comes from AgreementNo, ApprovalNo from Father and Amount from TotalAmount; the two
        /// numbers stay as text, so leading zeros are kept.
        /// </summary>
        private void PaymentCardFillingValues(XElement cardXEle)
        {
            _cardsDataSource.Clear();
            foreach (var item in cardXEle.Elements())
            {
                if (item.Name.ToString() == "PaymentCardData")
                {
                    SMCardWindowData cardWindowData = new SMCardWindowData();
                    if (item.Attribute("AgreementNo") != null)
                    {
                        cardWindowData.CardNo =item.Attribute("AgreementNo").Value;
                    }
                    if (item.Attribute("Father") != null)
                    {
                        cardWindowData.ApprovalNo = item.Attribute("Father").Value;
                    }
                    if (item.Attribute("TotalAmount") != null)
                    {
                        cardWindowData.Amount = Convert.ToDecimal(item.Attribute("TotalAmount").Value);
                    }
                    _cardsDataSource.Add(cardWindowData);
                }
            }
        }
        /// <summary>
        /// Works on rows already in _bodyDataSource, so it must run after BodyFillingValues to have
        /// any effect; with no body rows it changes nothing and clears nothing.
        /// </summary>
        private void BodyTaxAccountFillingValues(XElement taxXEle)
        {
            foreach (var item in taxXEle.Elements())
            {
                if (item.Name.ToString() == "BodyTaxAccountsData")
                {
                    // Every row gets the same account. When an element has both attributes,
                    // CSTAccountId is applied second and wins. When there are several
                    // BodyTaxAccountsData elements, the last one with either attribute decides.
                    // The lookup runs again for each row.
                    foreach (AccountingPOSAdvancedBodyData accountRowBodyData in _bodyDataSource)
                    {
                        if (item.Attribute("VATAccountId") != null)
                        {
                            accountRowBodyData.SalesAccount =
                                lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("VATAccountId").Value);
                        }
                        if (item.Attribute("CSTAccountId") != null)
                        {
                            accountRowBodyData.SalesAccount =
                                lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CSTAccountId").Value);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies the customer and card number from LoyalityPointsData children into _headerData
        /// and leaves _summaryData alone; with several matching children, each present attribute
        /// overwrites the one before, so the last wins.
        /// </summary>
        public void LoyalityPointsFillingValues(XElement headerXEle)
        {
            foreach (var item in headerXEle.Elements())
            {
                
                if (item.Name.ToString() == "LoyalityPointsData")
                {
                    if (item.Attribute("CustomerId") != null)
                    {
                        // The record returned by lh.GetMasterDataFromDataBaseUsingMstId is passed
                        // with PartyList to lh.ValidateWithGivenIdAndList, and that call's result
                        // becomes the header's Party.
                        CommonMstData temp =
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CustomerId").Value);

                        _headerData.Party = lh.ValidateWithGivenIdAndList(temp, PartyList);
                    }
                    if (item.Attribute("CardNo") != null)
                    {
                        _headerData.CardNo = item.Attribute("CardNo").Value;
                    }
                }
            }
        }
        /// <summary>
        /// Makes the same header updates as LoyalityPointsFillingValues, but from
        /// LoyalityRedemptionPointsData children, and also stores the available and redeemed points
        /// in _summaryData.
        /// </summary>
        public void RedemptionLoyalityFillingValues(XElement headerXEle)
        {
            foreach (var item in headerXEle.Elements())
            {
                if (item.Name.ToString() == "LoyalityRedemptionPointsData")
                {
                    if (item.Attribute("CustomerId") != null)
                    {
                        CommonMstData temp =
                            lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CustomerId").Value);

                        _headerData.Party = lh.ValidateWithGivenIdAndList(temp, PartyList);
                    }
                    if (item.Attribute("CardNo") != null)
                    {
                        _headerData.CardNo = item.Attribute("CardNo").Value;
                    }
                    if (item.Attribute("Points") != null)
                    {
                        // Points and RedimPoints are stored separately, exactly as read, and no
                        // balance is derived here: Points 500 and RedimPoints 200 leave 500 and
                        // 200, not 300.
                        _summaryData.AvailableLoyalityPoints = Convert.ToDecimal(item.Attribute("Points").Value);
                    }
                    if (item.Attribute("RedimPoints") != null)
                    {
                        _summaryData.RedimLoyalityPoints = Convert.ToDecimal(item.Attribute("RedimPoints").Value);
                    }
                }
            }
        }
        #endregion Filling&CallBack
    }

    #endregion AccountingPOSAdvancedViewModel
}
