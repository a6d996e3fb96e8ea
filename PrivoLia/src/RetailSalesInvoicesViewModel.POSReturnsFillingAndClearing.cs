/*
 * Loads a saved sale into this view model's shared state so it can be handled as a POS return, and
 * also resets that state. The body method turns each ProductsData element into a line in
 * _bodyDataSource. The collection method copies account, customer and payment figures into
 * _headerData and _summaryData. The charges method rebuilds _chargesDeductionDataSource, and the
 * summary method fills discount and round-off fields. The charges method reads _headerData.Date
 * and TaxClass, and the summary method reads _summaryData.AmountReturn, so both values must
 * already be set. ClearingTheTransactionValues resets the same objects for the next transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using System.Windows.Media;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;

namespace PrivoLia
{
    public partial class RetailSalesInvoicesViewModel
    {
        /// <summary>
        /// Rebuilds the body grid from the product XML. Attributes used with Convert and no null
        /// check (ProductId, RNo, Qty, Rate, MRP, DiscRate, Disc, AddlDiscRate, AddlDisc, VATRate,
        /// CSTRate) are required, because reading .Value on a missing attribute throws. Optional
        /// attributes are checked for null first.
        /// </summary>
        private void BodyFillingValuesForPOSReturns(XElement productsXEle)
        {
            // Existing lines are dropped first, so calling this twice replaces the grid instead of
            // appending to it.
            _bodyDataSource.Clear();
            foreach (XElement rowXElement in productsXEle.Elements())
            {
                // Only children named ProductsData become lines. Other sibling elements, such as
                // charges or summary data in the same parent, are skipped here.
                if (rowXElement.Name.ToString() == "ProductsData")
                {
                    RetailSalesInvoicesBodyData retailSalesInvoicesBodyData = new RetailSalesInvoicesBodyData(this);
                    retailSalesInvoicesBodyData.Product = lh.GetProductMstItemMstDataById(rowXElement.Attribute("ProductId").Value);
                    retailSalesInvoicesBodyData.RNo = Convert.ToInt32(rowXElement.Attribute("RNo").Value);
                    if (rowXElement.Attribute("AgentId") != null)
                    {
                        int agentId = 0;
                        // A non-numeric AgentId does not throw; TryParse leaves agentId at 0, and
                        // that 0 is stored.
                        int.TryParse(rowXElement.Attribute("AgentId").Value, out agentId);
                        // The AgentId value goes into RefProductRNo, not into an agent field.
                        retailSalesInvoicesBodyData.RefProductRNo = agentId; 
                    }
                    // Description and Unit come from the product record fetched above, not from
                    // the XML row.
                    retailSalesInvoicesBodyData.Description = retailSalesInvoicesBodyData.Product.BaseData.Description;
                    retailSalesInvoicesBodyData.Unit = retailSalesInvoicesBodyData.Product.BaseUnit;
                    // An ExecutiveId of 0 or below means no executive, and the Executive property
                    // keeps its default. The same rule applies to the contra account, colour and
                    // size blocks below.
                    if (rowXElement.Attribute("ExecutiveId") != null && (Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value) > 0))
                    {
                        // Takes the first executive in ExecutiveList whose Id matches. An id
                        // missing from that list is skipped silently rather than fetched.
                        List<CommonMstData> ExecutiveDataList = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                        if (ExecutiveDataList != null && ExecutiveDataList.Count > 0)
                        {
                            retailSalesInvoicesBodyData.Executive = ExecutiveDataList[0];
                        }
                    }
                    if (rowXElement.Attribute("ContraAccountId") != null && (Convert.ToInt64(rowXElement.Attribute("ContraAccountId").Value) > 0))
                    {
                        // Here the match is on BaseData.Id because SalesAccountList holds party
                        // records, not plain master rows.
                        List<PartyMstData> SalesAccountDataList = SalesAccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ContraAccountId").Value))).ToList();
                        if (SalesAccountDataList != null && SalesAccountDataList.Count > 0)
                        {
                            retailSalesInvoicesBodyData.SalesAccount = SalesAccountDataList[0];
                        }
                    }
                    // The colour and size set from these row attributes are overwritten later if a
                    // ProductsBarcodesData child exists, because that block assigns Color and Size
                    // again.
                    if (rowXElement.Attribute("ColorId") != null && (Convert.ToInt64(rowXElement.Attribute("ColorId").Value) > 0))
                    {
                        List<CommonMstData> ColorDataList = ColorList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ColorId").Value))).ToList();
                        if (ColorDataList != null && ColorDataList.Count > 0)
                        {
                            retailSalesInvoicesBodyData.Color = ColorDataList[0];
                        }
                    }
                    if (rowXElement.Attribute("SizeId") != null && (Convert.ToInt64(rowXElement.Attribute("SizeId").Value) > 0))
                    {
                        List<CommonMstData> SizeDataList = SizeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("SizeId").Value))).ToList();
                        if (SizeDataList != null && SizeDataList.Count > 0)
                        {
                            retailSalesInvoicesBodyData.Size = SizeDataList[0];
                        }
                    }
                    // Unlike the blocks above, there is no check that ProjectId is above 0; any id
                    // that matches a SchemeTypeList entry is used.
                    if (rowXElement.Attribute("ProjectId") != null)
                    {
                        List<MstType> SchemeTypeDataList = SchemeTypeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ProjectId").Value))).ToList();
                        if (SchemeTypeDataList != null && SchemeTypeDataList.Count > 0)
                        {
                            retailSalesInvoicesBodyData.SchemeType = SchemeTypeDataList[0];
                        }
                    }
                    retailSalesInvoicesBodyData.Qty = Convert.ToDecimal(rowXElement.Attribute("Qty").Value);
                    // A loaded return starts with both the pending quantity and the return balance
                    // equal to the full original quantity.
                    retailSalesInvoicesBodyData.PendingRaisedQty = retailSalesInvoicesBodyData.Qty;
                    retailSalesInvoicesBodyData.ReturnBalance = retailSalesInvoicesBodyData.Qty;
                    if (rowXElement.Attribute("TransporterId") != null)
                    {
                        // The TransporterId attribute fills the Scheme property through a common
                        // master lookup.
                        retailSalesInvoicesBodyData.Scheme = lh.GetCommonMstData(rowXElement.Attribute("TransporterId").Value);
                    }
                    if (rowXElement.Attribute("ServiceTax") != null)
                    {
                        retailSalesInvoicesBodyData.ST = Convert.ToDecimal(rowXElement.Attribute("ServiceTax").Value);
                    }
                    // AddlDiscRate is stored as Margin and AddlDisc as PurchaseRate; this mapping
                    // must match whatever writes these attributes.
                    retailSalesInvoicesBodyData.Margin = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                    retailSalesInvoicesBodyData.PurchaseRate = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);
                    retailSalesInvoicesBodyData.Rate = Convert.ToDecimal(rowXElement.Attribute("Rate").Value);
                    retailSalesInvoicesBodyData.MRP = Convert.ToDecimal(rowXElement.Attribute("MRP").Value);
                    retailSalesInvoicesBodyData.DiscRate = Convert.ToDecimal(rowXElement.Attribute("DiscRate").Value);
                    retailSalesInvoicesBodyData.Disc = Convert.ToDecimal(rowXElement.Attribute("Disc").Value);
                    if (rowXElement.Attribute("ServiceTaxRate") != null)
                        retailSalesInvoicesBodyData.STRate = Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value);
                    retailSalesInvoicesBodyData.VATRate = Convert.ToDecimal(rowXElement.Attribute("VATRate").Value);
                    retailSalesInvoicesBodyData.CSTRate = Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value);
                    // The guard stops a division by zero. For example, AddlDuty 50 on Qty 4 gives
                    // a per-unit value of 12.5, while Qty 0 leaves the field unchanged.
                    if (retailSalesInvoicesBodyData.Qty > 0)
                    {
                        if (rowXElement.Attribute("AddlDuty") != null)
                            retailSalesInvoicesBodyData.BillDiscAfterNetPerQty = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value) / retailSalesInvoicesBodyData.Qty;
                    }

                    // Walks grandchildren, one level below the row's own children. Only
                    // ProductsBarcodesData elements are used, and if there are several, each later
                    // one overwrites the fields set by the one before.
                    foreach (XElement subRowXElement in rowXElement.Elements().Elements())
                    {
                        if (subRowXElement.Name.ToString() == "ProductsBarcodesData")
                        {
                            retailSalesInvoicesBodyData.Barcode = subRowXElement.Attribute("Barcode").Value;
                            // Runs right after Barcode is assigned, so the image is built from
                            // this element's barcode.
                            BarcodeImageFillingProcess(retailSalesInvoicesBodyData);
                            // All master attributes in this block except StyleNo and BatchId are
                            // read without a null check, so each barcode element must carry
                            // ColorId, BrandId, SizeId, CategoryId, SubCategoryId, TypeId,
                            // SubTypeId, StyleId and VariantId.
                            retailSalesInvoicesBodyData.Color = lh.GetCommonMstData(subRowXElement.Attribute("ColorId").Value);
                            retailSalesInvoicesBodyData.ProductBrand = lh.GetCommonMstData(subRowXElement.Attribute("BrandId").Value);
                            retailSalesInvoicesBodyData.Size = lh.GetCommonMstData(subRowXElement.Attribute("SizeId").Value);
                            retailSalesInvoicesBodyData.ProductCategory = lh.GetCommonMstData(subRowXElement.Attribute("CategoryId").Value);
                            retailSalesInvoicesBodyData.ProductSubCategory = lh.GetCommonMstData(subRowXElement.Attribute("SubCategoryId").Value);
                            retailSalesInvoicesBodyData.ProductType = lh.GetCommonMstData(subRowXElement.Attribute("TypeId").Value);
                            retailSalesInvoicesBodyData.ProductSubType = lh.GetCommonMstData(subRowXElement.Attribute("SubTypeId").Value);
                            retailSalesInvoicesBodyData.ProductStyle = lh.GetCommonMstData(subRowXElement.Attribute("StyleId").Value);
                            if (subRowXElement.Attribute("StyleNo") != null)
                            {
                                retailSalesInvoicesBodyData.StyleNo = subRowXElement.Attribute("StyleNo").Value;
                            }
                            if (subRowXElement.Attribute("BatchId") != null)
                            {
                                retailSalesInvoicesBodyData.BatchId = Convert.ToInt64(subRowXElement.Attribute("BatchId").Value);
                                // _againstTransId is shared class state, so after the loop it
                                // holds the BatchId of the last barcode element processed across
                                // all rows.
                                _againstTransId = Convert.ToInt64(subRowXElement.Attribute("BatchId").Value);
                            }
                            retailSalesInvoicesBodyData.ProductVariant = lh.GetCommonMstData(subRowXElement.Attribute("VariantId").Value);
                        }
                    }
                    // The line is added only after all of its fields are set.
                    _bodyDataSource.Add(retailSalesInvoicesBodyData);
                }
            }
        }

        /// <summary>
        /// Copies header and payment values from every child of headerXEle, with no filter by
        /// element name. Each child must carry RedimValue, Roundoff, AfterRoundoff, BillDiscount,
        /// BillValue, Customer, MobileNo, Email, DOB, Card, Cash and Refund. If there are several
        /// children, the last one wins.
        /// </summary>
        private void CollectionValuesFillingProcess(XElement headerXEle)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (headerDataXEle.Attribute("CashAccountId") != null)
                {
                    // Looks in the cached cash account list first. On a miss, the account is
                    // loaded through lh, appended to the list, and searched again. The list then
                    // contains it, so later loads find it on the first lookup and the dropdown can
                    // show it.
                    List<CommonMstData> CashAccountDataList = CashAccountList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("CashAccountId").Value))).ToList();
                    if (CashAccountDataList != null && CashAccountDataList.Count > 0)
                    {
                        _headerData.CashAccount = CashAccountDataList[0];
                    }
                    else
                    {
                        // The fetched party's BaseData is added only when it is not null. If
                        // nothing can be added, the second search finds nothing and CashAccount
                        // keeps its previous value.
                        CommonMstData tempMstData = lh.GetPartyMstData(headerDataXEle.Attribute("CashAccountId").Value).BaseData;
                        if (tempMstData != null)
                        {
                            CashAccountList.Add(tempMstData);
                        }
                        List<CommonMstData> cashAccountDataList = CashAccountList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("CashAccountId").Value))).ToList();
                        if (cashAccountDataList != null && cashAccountDataList.Count > 0)
                        {
                            _headerData.CashAccount = cashAccountDataList[0];
                        }
                    }
                }
                if (headerDataXEle.Attribute("CardAccountId") != null)
                {
                    // Uses the same lookup, fetch, cache and search-again pattern as the cash
                    // account, here against CardAccountList.
                    List<CommonMstData> CardAccountDataList = CardAccountList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("CardAccountId").Value))).ToList();
                    if (CardAccountDataList != null && CardAccountDataList.Count > 0)
                    {
                        _headerData.CardAccount = CardAccountDataList[0];
                    }
                    else
                    {
                        CommonMstData tempMstData = lh.GetPartyMstData(headerDataXEle.Attribute("CardAccountId").Value).BaseData;
                        if (tempMstData != null)
                        {
                            CardAccountList.Add(tempMstData);
                        }
                        List<CommonMstData> cardAccountDataList = CardAccountList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("CardAccountId").Value))).ToList();
                        if (cardAccountDataList != null && cardAccountDataList.Count > 0)
                        {
                            _headerData.CardAccount = cardAccountDataList[0];
                        }
                    }
                }
                if (headerDataXEle.Attribute("LoyalityAccId") != null)
                {
                    // Uses the same pattern again for the loyalty account, against
                    // LoyalityAccountList.
                    List<CommonMstData> LoyalityAccountDataList = LoyalityAccountList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("LoyalityAccId").Value))).ToList();
                    if (LoyalityAccountDataList != null && LoyalityAccountDataList.Count > 0)
                    {
                        _headerData.LoyalityAccount = LoyalityAccountDataList[0];
                    }
                    else
                    {
                        CommonMstData tempMstData = lh.GetPartyMstData(headerDataXEle.Attribute("LoyalityAccId").Value).BaseData;
                        if (tempMstData != null)
                        {
                            LoyalityAccountList.Add(tempMstData);
                        }
                        List<CommonMstData> loyalityAccountDataList = LoyalityAccountList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("LoyalityAccId").Value))).ToList();
                        if (loyalityAccountDataList != null && loyalityAccountDataList.Count > 0)
                        {
                            _headerData.LoyalityAccount = loyalityAccountDataList[0];
                        }
                    }
                }
                _summaryData.RedimValue = Convert.ToDecimal(headerDataXEle.Attribute("RedimValue").Value);
                // The header's AmountValue is taken from the same RedimValue attribute as the
                // summary's RedimValue.
                _headerData.AmountValue = Convert.ToDecimal(headerDataXEle.Attribute("RedimValue").Value);
                // Credit voucher and exchange amounts are optional; when absent, the summary keeps
                // whatever value it already had.
                if (headerDataXEle.Attribute("CreditVoucherAmount") != null)
                {
                    _summaryData.CreditVoucherAmount = Convert.ToDecimal(headerDataXEle.Attribute("CreditVoucherAmount").Value);
                }
                if (headerDataXEle.Attribute("ExchangeAmount") != null)
                {
                    _summaryData.ExchangeAmount = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeAmount").Value);
                }
                _summaryData.Roundoff = Convert.ToDecimal(headerDataXEle.Attribute("Roundoff").Value);
                _summaryData.AfterRoundoff = Convert.ToDecimal(headerDataXEle.Attribute("AfterRoundoff").Value);
                _summaryData.BillDiscount = Convert.ToDecimal(headerDataXEle.Attribute("BillDiscount").Value);
                _summaryData.BillValue = Convert.ToDecimal(headerDataXEle.Attribute("BillValue").Value);
                _headerData.Customer = headerDataXEle.Attribute("Customer").Value;
                _headerData.MobileNo = headerDataXEle.Attribute("MobileNo").Value;
                _headerData.Email = headerDataXEle.Attribute("Email").Value;
                // Convert.ToDateTime parses with the current culture, so the stored DOB text must
                // be in a format that culture accepts.
                _headerData.DOB = Convert.ToDateTime(headerDataXEle.Attribute("DOB").Value);
                _summaryData.Card = Convert.ToDecimal(headerDataXEle.Attribute("Card").Value);
                _summaryData.Cash = Convert.ToDecimal(headerDataXEle.Attribute("Cash").Value);
                _summaryData.Refund = Convert.ToDecimal(headerDataXEle.Attribute("Refund").Value);
                // InstrumentNo and InstrumentDetails are optional. When missing, the header keeps
                // whatever values were there before this method ran.
                if (headerDataXEle.Attribute("InstrumentNo") != null)
                {
                    _headerData.InstNo = headerDataXEle.Attribute("InstrumentNo").Value;
                }
                if (headerDataXEle.Attribute("InstrumentDetails") != null)
                {
                    _headerData.InstDetails = headerDataXEle.Attribute("InstrumentDetails").Value;
                }
            }
        }

        /// <summary>
        /// Rebuilds the charges and deductions grid from ChargesDeductionsData children, then
        /// appends one empty row. After loading, the grid holds every stored row plus a blank one
        /// at the end.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();
            foreach (XElement rowXElement in headerXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "ChargesDeductionsData")
                {
                    // The constructor arguments (header date, 1, header tax class, "2") match
                    // those used for the blank rows below and in ClearingChargesDeductionsValues.
                    // _headerData.Date and TaxClass must already be set when this runs.
                    ChargesDeductionData chargesDeductionData = new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2"); 
                    chargesDeductionData.Account = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("AccountId").Value);
                    chargesDeductionData.Charges = Convert.ToDecimal(rowXElement.Attribute("Charges").Value);
                    chargesDeductionData.Deductions = Convert.ToDecimal(rowXElement.Attribute("Deductions").Value);
                    // The executive is looked up among the logged-in session's user records, not
                    // in ExecutiveList. If there is no match, Executive keeps the constructor's
                    // default.
                    var UserMasterData = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                    if (UserMasterData != null && UserMasterData.Count > 0)
                    {
                        chargesDeductionData.Executive = UserMasterData[0];
                    }
                    chargesDeductionData.LineInfo = rowXElement.Attribute("LineInfo").Value;
                    _chargesDeductionDataSource.Add(chargesDeductionData);
                }
            }
            // This trailing blank row is added even when there are no stored rows, so the grid is
            // never left empty.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2"));
        }

        /// <summary>
        /// Fills summary totals from any SummaryData children of headerXEle. Charges, Deductions
        /// and RoundoffTypeId are required attributes; the bill discount fields and OtherCosts are
        /// optional.
        /// </summary>
        private void ChargesDeductionsCollectionFillingProcess(XElement headerXEle)
        {
            foreach (XElement rowXElement in headerXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "SummaryData")
                {
                    // Payment and Balance are read only when AmountReturn is already 1. It must be
                    // set before this call, or ReturnAmount and TotalBalance keep their old
                    // values.
                    if (_summaryData.AmountReturn == 1)
                    {
                        _summaryData.ReturnAmount = Convert.ToDecimal(rowXElement.Attribute("Payment").Value);
                        _summaryData.TotalBalance = Convert.ToDecimal(rowXElement.Attribute("Balance").Value);
                    }
                    _summaryData.Charges = Convert.ToDecimal(rowXElement.Attribute("Charges").Value);
                    _summaryData.Deductions = Convert.ToDecimal(rowXElement.Attribute("Deductions").Value);

                    if (rowXElement.Attribute("BillDiscRate") != null)
                    {
                        _summaryData.BillDiscRate = Convert.ToDecimal(rowXElement.Attribute("BillDiscRate").Value);
                    }
                    if (rowXElement.Attribute("BillDisc") != null)
                    {
                        _summaryData.BillDisc = Convert.ToDecimal(rowXElement.Attribute("BillDisc").Value);
                    }
                    // Takes the first entry in roundoffTypeList with the matching id. If none
                    // matches, RoundoffType is left unchanged.
                    List<MstType> RoundoffTypeDataList = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("RoundoffTypeId").Value))).ToList();
                    if (RoundoffTypeDataList != null && RoundoffTypeDataList.Count > 0)
                    {
                        _summaryData.RoundoffType = RoundoffTypeDataList[0];
                    }
                    if (rowXElement.Attribute("OtherCosts") != null)
                    {
                        // OtherCosts is stored in the header as MarginPercentage.
                        _headerData.MarginPercentage = Convert.ToDecimal(rowXElement.Attribute("OtherCosts").Value);
                    }
                }
            }
        }

        /// <summary>
        /// Resets article, summary, header and charges state, then the card and against-invoice
        /// flags and the body, temp and exchange collections. ClearingChargesDeductionsValues reads
        /// _headerData.Date and TaxClass. ClearingHeaderValues does not reset those two, so header
        /// clearing before charges clearing is harmless.
        /// </summary>
        public void ClearingTheTransactionValues()
        {
            ClearingArticleValues();
            ClearingSummaryValues();
            ClearingHeaderValues();
            ClearingChargesDeductionsValues();
            // These two flags are not reset inside ClearingSummaryValues, so they must be cleared
            // here.
            _summaryData.CardChecked = false;
            _summaryData.AgainstInvNo = false;
            _bodyDataSource.Clear();
            _tempDataSource.Clear();
            _exchangebodyDataSource.Clear();
        }

        /// <summary>
        /// Leaves every reference field of the article entry holding a new empty object rather than
        /// null. Numeric amounts are set to 0.
        /// </summary>
        private void ClearingArticleValues()
        {
            _articlesData.Article = null;
            _articlesData.Article = new ItemMstData();
            _articlesData.Product = new ItemMstData();
            _articlesData.Executive = null;
            _articlesData.Executive = new CommonMstData();
            _articlesData.Color = null;
            _articlesData.Color = new CommonMstData();
            _articlesData.Size = null;
            _articlesData.Size = new CommonMstData();
            _articlesData.Rate = 0;
            _articlesData.Gross = 0;
            _articlesData.DiscRate = 0;
            _articlesData.Disc = 0;
            _articlesData.VATRate = 0;
            _articlesData.VAT = 0;
            _articlesData.GMD = 0;
            _articlesData.AssVal = 0;
            _articlesData.Net = 0;
        }

        /// <summary>
        /// Sets every summary amount to 0 and the credit voucher number to an empty string.
        /// AmountReturn, RoundoffType, ReturnAmount, TotalBalance, CardChecked and AgainstInvNo are
        /// not reset here.
        /// </summary>
        private void ClearingSummaryValues()
        {
            _summaryData.Cash = 0;
            _summaryData.Card = 0;
            _summaryData.Charges = 0;
            _summaryData.Deductions = 0;
            _summaryData.CreditVoucherAmount = 0;
            _summaryData.Roundoff = 0;
            _summaryData.AfterRoundoff = 0;
            _summaryData.BillDisc = 0;
            _summaryData.BillValue = 0;
            _summaryData.Refund = 0;
            _summaryData.ExchangeAmount = 0;
            _summaryData.CreditBill = 0;
            _summaryData.CreditVoucherNo = string.Empty;
            _summaryData.BillDiscRate = 0;
            _summaryData.BillwiseSchemeApplicableValue = 0;
            _summaryData.BillDisc = 0;
            _summaryData.RedimLoyalityPoints = 0;
            _summaryData.RedimValue = 0;
            _summaryData.AvailableLoyalityPoints = 0;
            _summaryData.WholeSaleBill = 0;
            _summaryData.BillDiscAfterNet = 0;
            _summaryData.BillDiscRate = 0;
            _summaryData.FinalNet = 0;
            _summaryData.BillDiscount = 0;
        }

        /// <summary>
        /// Text fields become empty strings and dates are set to the current time, not to a minimum
        /// or null date. Date, TaxClass and the selected accounts are kept.
        /// </summary>
        private void ClearingHeaderValues()
        {
            _headerData.Customer = string.Empty;
            _headerData.MobileNo = string.Empty;
            _headerData.Code = string.Empty;
            _headerData.Description = string.Empty;
            _headerData.Address1 = string.Empty;
            _headerData.Address2 = string.Empty;
            _headerData.Email = string.Empty;
            _headerData.DOB = DateTime.Now;
            _headerData.MarriageAnniversary = DateTime.Now;
            _headerData.InstNo = string.Empty;
            _headerData.InstDetails = string.Empty;
            _headerData.RefBillNo = string.Empty;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.Remarks = string.Empty;
            _headerData.DiscPercentage = 0;
            _headerData.MarginPercentage = 0;
            _headerData.CardNo = string.Empty;
        }

        /// <summary>
        /// Leaves the grid with a single blank row built with the same arguments as in
        /// ChargesDeductionsFillingValues, so the grid has the same starting shape whether cleared
        /// or loaded.
        /// </summary>
        private void ClearingChargesDeductionsValues()
        {
            _chargesDeductionDataSource.Clear();
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2"));
        }
    }
}
