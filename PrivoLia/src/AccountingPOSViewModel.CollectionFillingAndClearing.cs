/*
 * Loads a POS transaction's saved values from XML into the view model's shared header, summary,
 * charges/deductions and body state, and resets that same state for a new transaction. Each
 * filling method walks the child elements of the XElement it is given and writes attribute values
 * onto _headerData, _summaryData, _chargesDeductionDataSource or _bodyDataSource. A later child
 * therefore overwrites what an earlier child set, and a missing optional attribute leaves the
 * existing value in place. ClearingTheTransactionValues chains the article, summary, header and
 * charges/deductions resets, empties the row collections and restores configured defaults.
 * GetInventoryOutputProductQtyDictionary reads the body rows back as per-product quantity
 * movements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// Copies the account, amount and customer attributes of every child element onto
        /// _headerData and _summaryData. Nothing is cleared first, so a value with no attribute
        /// keeps whatever it held before the call. If there are several children, the last one's
        /// values win.
        /// </summary>
        void CollectionValuesFillingProcess(XElement headerXEle)
        {
            // Inside this loop, any attribute read without a null check must be present: calling
            // .Value on a missing attribute throws NullReferenceException. Text that
            // Convert.ToDecimal or Convert.ToDateTime cannot parse throws FormatException.
            foreach (var rowXElement in headerXEle.Elements())
            {
                // Each account ID string goes to lh.GetMasterDataFromDataBaseUsingMstId, and that
                // result is passed to lh.ValidateWithGivenIdAndList together with the list for
                // that account kind. The cash ID uses CashAccountList, the card ID uses
                // CardAccountList, and so on.
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("CashAccountId").Value), CashAccountList);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("CardAccountId").Value), CardAccountList);
                // UPIAccountId is optional here; when it is absent, _headerData.UPIAccount keeps
                // its current value instead of being reset.
                if (rowXElement.Attribute("UPIAccountId")!=null)
                    _headerData.UPIAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("UPIAccountId").Value), UPIAccountList);
                _headerData.LoyalityAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("LoyalityAccId").Value), LoyalityAccountList);
                // CreditVoucherAmount and ExchangeAmount are optional, so older or partial rows
                // without them leave the previous summary amounts unchanged.
                if (rowXElement.Attribute("CreditVoucherAmount") != null)
                {
                    _summaryData.CreditVoucherAmount = Convert.ToDecimal(rowXElement.Attribute("CreditVoucherAmount").Value);
                }
                if (rowXElement.Attribute("ExchangeAmount") != null) { _summaryData.ExchangeAmount = Convert.ToDecimal(rowXElement.Attribute("ExchangeAmount").Value); }
               

                // Roundoff, AfterRoundoff and BillValue are required decimals; a row missing any
                // of them throws before the customer fields below are read.
                _summaryData.Roundoff = Convert.ToDecimal(rowXElement.Attribute("Roundoff").Value);
                _summaryData.AfterRoundoff = Convert.ToDecimal(rowXElement.Attribute("AfterRoundoff").Value);
                _summaryData.BillValue = Convert.ToDecimal(rowXElement.Attribute("BillValue").Value);

                // Customer, MobileNo and Email are copied as raw strings. An empty attribute gives
                // an empty string, not null.
                _headerData.Customer = rowXElement.Attribute("Customer").Value;
                _headerData.MobileNo = rowXElement.Attribute("MobileNo").Value;
                _headerData.Email = rowXElement.Attribute("Email").Value;
                // DOB is required and goes through Convert.ToDateTime, which parses using the
                // current culture's date format.
                _headerData.DOB = Convert.ToDateTime(rowXElement.Attribute("DOB").Value);
                _summaryData.Card = Convert.ToDecimal(rowXElement.Attribute("Card").Value);
                _summaryData.Cash = Convert.ToDecimal(rowXElement.Attribute("Cash").Value);
                _summaryData.Refund= Convert.ToDecimal(rowXElement.Attribute("Refund").Value);
                if (rowXElement.Attribute("InstrumentNo") != null) { _headerData.InstNo = rowXElement.Attribute("InstrumentNo").Value; }
                if (rowXElement.Attribute("InstrumentDetails") != null) { _headerData.InstDetails = rowXElement.Attribute("InstrumentDetails").Value; }
                // The coupon account is resolved with lh.GetCommonMstDataByGivenList against
                // CouponsAccountList rather than the two-step lookup used for the other accounts.
                if (rowXElement.Attribute("CouponAccId") != null) { _headerData.CouponAccount = lh.GetCommonMstDataByGivenList(rowXElement.Attribute("CouponAccId").Value,CouponsAccountList); }
                if (rowXElement.Attribute("CouponsAmount") != null)
                {
                    _summaryData.CouponsAmount = Convert.ToDecimal(rowXElement.Attribute("CouponsAmount").Value);
                }
                

            }
        }

        /// <summary>
        /// Same mapping as CollectionValuesFillingProcess, but it also requires a RedimValue
        /// attribute and assigns Card, Cash and Refund last, after the coupon fields. A row without
        /// RedimValue throws here, while the non-POS variant accepts it.
        /// </summary>
        public void CollectionValuesFillingProcessForPOS(XElement headerXEle)
        {
            foreach (var rowXElement in headerXEle.Elements())
            {
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("CashAccountId").Value), CashAccountList);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("CardAccountId").Value), CardAccountList);
                if (rowXElement.Attribute("UPIAccountId") != null)
                    _headerData.UPIAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("UPIAccountId").Value), UPIAccountList);
                _headerData.LoyalityAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("LoyalityAccId").Value), LoyalityAccountList);

                // RedimValue is read without a null check, so every child element passed to this
                // method must carry it.
                _summaryData.RedimValue = Convert.ToDecimal(rowXElement.Attribute("RedimValue").Value);
                if (rowXElement.Attribute("CreditVoucherAmount") != null)
                {
                    _summaryData.CreditVoucherAmount = Convert.ToDecimal(rowXElement.Attribute("CreditVoucherAmount").Value);
                }
              
                if (rowXElement.Attribute("ExchangeAmount") != null) { _summaryData.ExchangeAmount = Convert.ToDecimal(rowXElement.Attribute("ExchangeAmount").Value); }

                _summaryData.Roundoff = Convert.ToDecimal(rowXElement.Attribute("Roundoff").Value);
                _summaryData.AfterRoundoff = Convert.ToDecimal(rowXElement.Attribute("AfterRoundoff").Value);
                _summaryData.BillValue = Convert.ToDecimal(rowXElement.Attribute("BillValue").Value);

                _headerData.Customer = rowXElement.Attribute("Customer").Value;
                _headerData.MobileNo = rowXElement.Attribute("MobileNo").Value;
                _headerData.Email = rowXElement.Attribute("Email").Value;
                _headerData.DOB = Convert.ToDateTime(rowXElement.Attribute("DOB").Value);
                if (rowXElement.Attribute("InstrumentNo") != null) { _headerData.InstNo = rowXElement.Attribute("InstrumentNo").Value; }
                if (rowXElement.Attribute("InstrumentDetails") != null) { _headerData.InstDetails = rowXElement.Attribute("InstrumentDetails").Value; }
                if (rowXElement.Attribute("CouponAccId") != null) { _headerData.CouponAccount = lh.GetCommonMstDataByGivenList(rowXElement.Attribute("CouponAccId").Value, CouponsAccountList); }
                if (rowXElement.Attribute("CouponsAmount") != null)
                {
                    _summaryData.CouponsAmount = Convert.ToDecimal(rowXElement.Attribute("CouponsAmount").Value);
                }
                // Card, Cash and Refund are required here as well. A missing one throws after the
                // earlier fields of the same row have already been written.
                _summaryData.Card = Convert.ToDecimal(rowXElement.Attribute("Card").Value);
                _summaryData.Cash = Convert.ToDecimal(rowXElement.Attribute("Cash").Value);
                _summaryData.Refund = Convert.ToDecimal(rowXElement.Attribute("Refund").Value);

            }
        }

        /// <summary>
        /// Loads only the UPI account, the UPI amount and the UPI-selected flag. Every attribute is
        /// optional, so this can be called after one of the collection-filling methods without
        /// disturbing the other fields.
        /// </summary>
        public void UPIValuesFillingProcessForPOS(XElement headerXEle)
        {
            foreach (var rowXElement in headerXEle.Elements())
            {
                if (rowXElement.Attribute("UPIAccountId") != null)
                    _headerData.UPIAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("UPIAccountId").Value), UPIAccountList);
                if (rowXElement.Attribute("UPI") != null)
                    _summaryData.UPI = Convert.ToDecimal(rowXElement.Attribute("UPI").Value);
                // ByUPI is parsed as an integer and then turned into a bool, so "0" gives false
                // and any other integer, for example "1", gives true. Text such as "true" makes
                // Convert.ToInt64 throw FormatException.
                if (rowXElement.Attribute("ByUPI") != null)
                    _summaryData.UPIChecked = Convert.ToBoolean(Convert.ToInt64(rowXElement.Attribute("ByUPI").Value));
            }
        }

        /// <summary>
        /// Refreshes only the customer name and mobile number, each only when its attribute exists.
        /// Every other header field is left as it is.
        /// </summary>
        void CollectionValuesFillingProcessForCustomerDetails(XElement headerXEle)
        {
            foreach (var rowXElement in headerXEle.Elements())
            {
                if (rowXElement.Attribute("Customer") != null) _headerData.Customer = rowXElement.Attribute("Customer").Value;
                if (rowXElement.Attribute("MobileNo") != null) _headerData.MobileNo = rowXElement.Attribute("MobileNo").Value;
            }
        }

        /// <summary>
        /// Rebuilds _chargesDeductionDataSource from the ChargesDeductionsData children; child
        /// elements with any other name are skipped.
        /// </summary>
        void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            // The list is emptied first, so the result holds only the rows in this XML plus the
            // trailing row added after the loop.
            _chargesDeductionDataSource.Clear();
            foreach (var rowXElement in headerXEle.Elements())
            {
                // Name.ToString() gives the plain local name only for elements without a
                // namespace; a namespaced element would produce "{namespace}name" and not match.
                if (rowXElement.Name.ToString() == "ChargesDeductionsData")
                {
                    // Each row is constructed with the header's Date and TaxClass, decimal.One and
                    // "2", the same arguments used for the trailing row and by
                    // ClearingChargesDeductionsValues.
                    ChargesDeductionData chargesDeductionData = new ChargesDeductionData(_headerData.Date, decimal.One, _headerData.TaxClass, "2");
                    chargesDeductionData.Account = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("AccountId").Value);
                    chargesDeductionData.Charges = Convert.ToDecimal(rowXElement.Attribute("Charges").Value);
                    chargesDeductionData.Deductions = Convert.ToDecimal(rowXElement.Attribute("Deductions").Value);
                    // The executive is found by matching ExecutiveId against the Id of each entry
                    // in LoginUserSession._LoginMstDataList. The attribute is parsed inside the
                    // lambda, so it is parsed once per list entry. If the list is empty, a missing
                    // ExecutiveId is never read.
                    List<CommonMstData> commonMstTempList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                    // Only the first match is used. With no match, Executive keeps whatever the
                    // constructor gave it.
                    if (commonMstTempList != null && commonMstTempList.Count > 0)
                    {
                        chargesDeductionData.Executive = commonMstTempList[0];
                    }
                    chargesDeductionData.LineInfo = rowXElement.Attribute("LineInfo").Value;
                    _chargesDeductionDataSource.Add(chargesDeductionData);
                }
            }
            // One extra row built only from constructor arguments is appended after the loaded
            // rows. This leaves the list in the same shape that ClearingChargesDeductionsValues
            // produces, with that row at the end.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, decimal.One, _headerData.TaxClass,"2"));
        }

        /// <summary>
        /// Reads bill-level charges, deductions, bill discount rate, round-off type, other costs
        /// and adjusted amount from the SummaryData children into _summaryData. Nothing is cleared
        /// first.
        /// </summary>
        public void ChargesDeductionsCollectionFillingProcess(XElement headerXEle)
        {
            foreach (var rowXElement in headerXEle.Elements())
            {
                // Charges and Deductions are required in a SummaryData element; BillDiscRate,
                // OtherCosts and Adjusted are optional.
                if (rowXElement.Name.ToString() == "SummaryData")
                {
                    _summaryData.Charges = Convert.ToDecimal(rowXElement.Attribute("Charges").Value);
                    _summaryData.Deductions = Convert.ToDecimal(rowXElement.Attribute("Deductions").Value);

                    if (rowXElement.Attribute("BillDiscRate") != null) { _summaryData.BillDiscRate = Convert.ToDecimal(rowXElement.Attribute("BillDiscRate").Value); }
                    // RoundoffTypeId is matched against roundoffTypeList by Id, and only the first
                    // match is used. If nothing matches, _summaryData.RoundoffType is left
                    // unchanged. If roundoffTypeList is empty, the attribute is never parsed.
                    List<MstType> mstTempList = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("RoundoffTypeId").Value))).ToList();
                    if (mstTempList != null && mstTempList.Count > 0)
                    {
                        _summaryData.RoundoffType = mstTempList[0];
                    }
                    // The OtherCosts attribute is stored in TotalBillDisc.
                    if (rowXElement.Attribute("OtherCosts") != null) { _summaryData.TotalBillDisc = Convert.ToDecimal(rowXElement.Attribute("OtherCosts").Value); }
                    if (rowXElement.Attribute("Adjusted") != null) { _summaryData.Adjusted = Convert.ToDecimal(rowXElement.Attribute("Adjusted").Value); }
                }
            }
        }

        /// <summary>
        /// Replaces _bodyDataSource with one AccountingPOSBodyData per ProductsData child. Other
        /// child elements are ignored, and the notCopyVNo argument is not read here.
        /// </summary>
        public void BodyFillingValuesForSMBarcodesInPOS(XElement productsXEle, bool notCopyVNo)
        {
            // Clearing first means an XML with no ProductsData children leaves the body empty.
            _bodyDataSource.Clear();

            foreach (var rowXElement in productsXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "ProductsData")
                {
                    // Each row gets a reference to this view model. isSchemeApply is set to false
                    // before any other property and again just before the row is added, so every
                    // row enters the list with it false whatever the setters in between do.
                    AccountingPOSBodyData _accountingPOSBodyData = new AccountingPOSBodyData(this);
                    _accountingPOSBodyData.isSchemeApply = false;
                    if (rowXElement.Attribute("ProductId") != null) _accountingPOSBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ProductId").Value);
                    if (rowXElement.Attribute("ContraAccountId") != null) _accountingPOSBodyData.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ContraAccountId").Value);
                    if (rowXElement.Attribute("ColorId") != null) _accountingPOSBodyData.Color = lh.GetCommonMstData(rowXElement.Attribute("ColorId").Value);
                    if (rowXElement.Attribute("SizeId") != null) _accountingPOSBodyData.Size = lh.GetCommonMstData(rowXElement.Attribute("SizeId").Value);
                    // Several attributes land in differently named properties: AreaId to Brand,
                    // BeatId to Category, RouteId to SubCategory, and further down CustomsDutyRate
                    // to SalesRate, CustomsDuty to NLC, AddlDutyRate to AddlCommissionRate,
                    // AddlDuty to BillDiscAfterNet, TransporterId to Scheme and ServiceTax to
                    // AddlComm.
                    if (rowXElement.Attribute("AreaId") != null) _accountingPOSBodyData.Brand = lh.GetCommonMstData(rowXElement.Attribute("AreaId").Value);
                    if (rowXElement.Attribute("UnitId") != null) _accountingPOSBodyData.Unit = lh.GetCommonMstData(rowXElement.Attribute("UnitId").Value);
                    if (rowXElement.Attribute("BeatId") != null) _accountingPOSBodyData.Category = lh.GetCommonMstData(rowXElement.Attribute("BeatId").Value);
                    if (rowXElement.Attribute("RouteId") != null) _accountingPOSBodyData.SubCategory = lh.GetCommonMstData(rowXElement.Attribute("RouteId").Value);
                    if (rowXElement.Attribute("TypeId") != null) _accountingPOSBodyData.Type = lh.GetCommonMstData(rowXElement.Attribute("TypeId").Value);
                    if (rowXElement.Attribute("SubTypeId") != null) _accountingPOSBodyData.SubType = lh.GetCommonMstData(rowXElement.Attribute("SubTypeId").Value);
                    if (rowXElement.Attribute("StyleId") != null) _accountingPOSBodyData.Style = lh.GetCommonMstData(rowXElement.Attribute("StyleId").Value);
                    if (rowXElement.Attribute("VariantId") != null) _accountingPOSBodyData.Variant = lh.GetCommonMstData(rowXElement.Attribute("VariantId").Value);

                    // CF is the only attribute in a product row read without a null check; a
                    // ProductsData element without it throws.
                    _accountingPOSBodyData.CF = Convert.ToDecimal(rowXElement.Attribute("CF").Value);

                    if (rowXElement.Attribute("Qty") != null) _accountingPOSBodyData.Qty = Convert.ToDecimal(rowXElement.Attribute("Qty").Value);

                    if (rowXElement.Attribute("Rate") != null) _accountingPOSBodyData.Rate = Convert.ToDecimal(rowXElement.Attribute("Rate").Value);
                    if (rowXElement.Attribute("MRP") != null) _accountingPOSBodyData.MRP = Convert.ToDecimal(rowXElement.Attribute("MRP").Value);
                    if (rowXElement.Attribute("MRPAmount") != null) _accountingPOSBodyData.MRPAmount = Convert.ToDecimal(rowXElement.Attribute("MRPAmount").Value);
                    // Date1 fills ExpiryDate, and ExpiryDateString is copied from
                    // ExpiryDateAsddMMyyyy in the same block. A row without Date1 therefore gets
                    // neither value from this method.
                    if (rowXElement.Attribute("Date1") != null)
                    {
                        _accountingPOSBodyData.ExpiryDate = Convert.ToDateTime(rowXElement.Attribute("Date1").Value);
                        _accountingPOSBodyData.ExpiryDateString = _accountingPOSBodyData.ExpiryDateAsddMMyyyy;
                    }
                    if (rowXElement.Attribute("CustomsDutyRate") != null) _accountingPOSBodyData.SalesRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                    if (rowXElement.Attribute("CustomsDuty") != null) _accountingPOSBodyData.NLC = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                    if (rowXElement.Attribute("DiscRate") != null) _accountingPOSBodyData.DiscRate = Convert.ToDecimal(rowXElement.Attribute("DiscRate").Value);
                    if (rowXElement.Attribute("Disc") != null) _accountingPOSBodyData.Disc = Convert.ToDecimal(rowXElement.Attribute("Disc").Value);
                    if (rowXElement.Attribute("SDiscRate") != null) _accountingPOSBodyData.SaleDiscPercentage = Convert.ToDecimal(rowXElement.Attribute("SDiscRate").Value);
                    if (rowXElement.Attribute("VATRate") != null) _accountingPOSBodyData.VATRate = Convert.ToDecimal(rowXElement.Attribute("VATRate").Value);
                    if (rowXElement.Attribute("CSTRate") != null) _accountingPOSBodyData.CSTRate = Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value);
                    if (rowXElement.Attribute("AddlDutyRate") != null) _accountingPOSBodyData.AddlCommissionRate = Convert.ToDecimal(rowXElement.Attribute("AddlDutyRate").Value);
                    if (rowXElement.Attribute("AddlDuty") != null) _accountingPOSBodyData.BillDiscAfterNet = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                    if (rowXElement.Attribute("MarginRate") != null) _accountingPOSBodyData.MarginPercentage = Convert.ToDecimal(rowXElement.Attribute("MarginRate").Value);
                    if (rowXElement.Attribute("AddlDiscRate") != null) _accountingPOSBodyData.AddlDiscRate = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                    if (rowXElement.Attribute("AddlDisc") != null) _accountingPOSBodyData.AddlDisc = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);
                    if (rowXElement.Attribute("ExecutiveId") != null) _accountingPOSBodyData.Executive = lh.GetCommonMstData(rowXElement.Attribute("ExecutiveId").Value);
                    if (rowXElement.Attribute("TransporterId") != null) _accountingPOSBodyData.Scheme = lh.GetCommonMstData(rowXElement.Attribute("TransporterId").Value);
                    // LineInfo is copied into SKUCode and Barcode as well, so all three hold the
                    // same string for rows loaded here.
                    if (rowXElement.Attribute("LineInfo") != null) { _accountingPOSBodyData.LineInfo = rowXElement.Attribute("LineInfo").Value;
                        _accountingPOSBodyData.SKUCode = _accountingPOSBodyData.LineInfo;
                        _accountingPOSBodyData.Barcode = _accountingPOSBodyData.LineInfo;
                    }
                    if (rowXElement.Attribute("Narration1") != null) { _accountingPOSBodyData.Narration1 = rowXElement.Attribute("Narration1").Value; }                    
                    if (rowXElement.Attribute("Narration3") != null) { _accountingPOSBodyData.PLUCode = rowXElement.Attribute("Narration3").Value; }
                   // Narration2 becomes EANCode and Narration3 becomes PLUCode; Narration1,
                   // Narration4 and Narration5 keep their own names.
                   if (rowXElement.Attribute("Narration2") != null) { _accountingPOSBodyData.EANCode = Convert.ToString(rowXElement.Attribute("Narration2").Value); }                                        
                    if (rowXElement.Attribute("Narration4") != null) { _accountingPOSBodyData.Narration4 = rowXElement.Attribute("Narration4").Value; }
                    if (rowXElement.Attribute("Narration5") != null) { _accountingPOSBodyData.Narration5 = rowXElement.Attribute("Narration5").Value; }
                    if (rowXElement.Attribute("ServiceTax") != null) { _accountingPOSBodyData.AddlComm = Convert.ToDecimal(rowXElement.Attribute("ServiceTax").Value); }
                    _accountingPOSBodyData.isSchemeApply = false;
                    _bodyDataSource.Add(_accountingPOSBodyData);
                }
            }
        }

        /// <summary>
        /// Resets the whole transaction: article entry, summary, header, charges/deductions, the
        /// card and UPI flags, and every row collection.
        /// </summary>
        public void ClearingTheTransactionValues()
        {
            // ClearingHeaderValues reads _articlesData.AgainstInvNo, which ClearingArticleValues
            // does not reset, so the header reset sees the flag as it was before clearing.
            ClearingArticleValues();
            ClearingSummaryValues();
            ClearingHeaderValues();

            _articlesData.Text = String.Empty;
            // The rebuilt trailing row takes _headerData.Date and TaxClass. ClearingHeaderValues
            // does not reset either of them, so the row carries the current date and tax class.
            ClearingChargesDeductionsValues();
            

            // CardChecked and UPIChecked are reset here rather than in ClearingSummaryValues, so
            // calling that method alone leaves both flags as they were.
            _summaryData.CardChecked = false;
            _summaryData.UPIChecked = false;

            // Every row collection is emptied, including exchange, coupon, adjustment,
            // credit-voucher, copy-number, gift-voucher and delivery rows. Only the
            // charges/deductions list keeps its single trailing row.
            _bodyDataSource.Clear();
            _exchangebodyDataSource.Clear();
            _couponsDataSource.Clear();
            _billsAdjustmentsDataSource.Clear();
            _creditVoucherDataSource.Clear();
            _copyVNoDataSource.Clear();
            _giftVouchersDataSource.Clear();
            _multipleDeliveriesDataSource.Clear();
        }
        /// <summary>
        /// Resets the article entry fields. The reference fields end as new, empty, non-null
        /// CommonMstData objects, and the numeric fields end at zero.
        /// </summary>
        void ClearingArticleValues()
        {
            // Each reference is first set to null and then to a new CommonMstData, so the final
            // value never shares an object with the previous article.
            _articlesData.Product = null;
            _articlesData.Product = new CommonMstData();
            _articlesData.Executive = null;
            _articlesData.Executive = new CommonMstData();
            _articlesData.Color = null;
            _articlesData.Color = new CommonMstData();
            _articlesData.Size = null;
            _articlesData.Size = new CommonMstData();
            _articlesData.Rate = decimal.Zero;
            _articlesData.Gross = decimal.Zero;
            _articlesData.DiscRate = decimal.Zero;
            _articlesData.Disc = decimal.Zero;
            _articlesData.VATRate = decimal.Zero;
            _articlesData.VAT = decimal.Zero;
            _articlesData.GMD = decimal.Zero;
            _articlesData.AssVal = decimal.Zero;
            _articlesData.Net = decimal.Zero;
            // LastProduct and LastQty are reset as well, so nothing from the previous article
            // survives into the next transaction.
            _articlesData.LastProduct = string.Empty;
            _articlesData.LastQty = decimal.Zero;
        }

        /// <summary>
        /// Zeroes every payment, charge, round-off, loyalty, voucher, discount and net amount in
        /// _summaryData. RoundoffType and the configuration-driven flags are not touched here; FPH,
        /// IsRefund and FillBalance are restored in ClearingHeaderValues.
        /// </summary>
        void ClearingSummaryValues()
        {
            _summaryData.Card = decimal.Zero;
            _summaryData.UPI = decimal.Zero;
            _summaryData.Charges = decimal.Zero;
            _summaryData.Deductions = decimal.Zero;
            _summaryData.CreditVoucherAmount = decimal.Zero;
            _summaryData.Roundoff = decimal.Zero;
            _summaryData.AfterRoundoff = decimal.Zero;
            _summaryData.BillValue = decimal.Zero;
            _summaryData.Refund = decimal.Zero;
            _summaryData.ExchangeAmount = decimal.Zero;
            // CreditBill, ApplyTotalBillDisc and FMIR are assigned the integer 0 rather than
            // decimal.Zero.
            _summaryData.CreditBill = 0;
            _summaryData.CreditVoucherNo = string.Empty;
            _summaryData.Cash = decimal.Zero;
            _summaryData.Adjusted = decimal.Zero;               
            _summaryData.RedimLoyalityPoints = decimal.Zero;
            _summaryData.AvailableLoyalityPoints = decimal.Zero;
           _summaryData.RedimValue = decimal.Zero;
            _summaryData.CouponsAmount = decimal.Zero;
            _summaryData.GiftVoucherAmount = decimal.Zero;
            _summaryData.ApplyTotalBillDisc = 0;
            _summaryData.TotalBillDisc = decimal.Zero;
            _summaryData.BillDiscAfterNet = decimal.Zero;
            _summaryData.BillDiscAfterNetInCC = decimal.Zero;
            _summaryData.BillDiscRate = decimal.Zero;
            _summaryData.BillDisc = decimal.Zero;
            _summaryData.FinalNet = decimal.Zero;
            _summaryData.FinalNetInCC = decimal.Zero;
           _summaryData.FMIR = 0;
            _summaryData.CVAcualAmount = decimal.Zero;
            _summaryData.CVAvlBalance = decimal.Zero;
            _summaryData.CVTotalRemBalance = decimal.Zero;
        }

        /// <summary>
        /// Clears the customer, reference, invoice and transport fields, then puts back the
        /// configured defaults for party, customer, executive, card account and UPI account.
        /// CashAccount and LoyalityAccount are left unchanged.
        /// </summary>
        void ClearingHeaderValues()
        {
            _headerData.CardNo = string.Empty;
            _headerData.Customer = string.Empty;
            _headerData.MobileNo = string.Empty;
            _headerData.Code = string.Empty;
            _headerData.Description = string.Empty;
            _headerData.Address1 = string.Empty;
            _headerData.Address2 = string.Empty;
            _headerData.Address3 = string.Empty;
            _headerData.Email = string.Empty;
            // DOB, RefBillDate and LRDate are reset to the current time rather than to a fixed
            // empty date.
            _headerData.DOB =DateTime.Now;
            _headerData.InstNo = string.Empty;
            _headerData.InstDetails = string.Empty;
            _headerData.RefBillNo = string.Empty;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.Remarks = string.Empty;
            _headerData.DiscPercentage = decimal.Zero;
            _headerData.InvNo = string.Empty;
            _headerData.InvDate = string.Empty;
            _headerData.InvRefBillDate = string.Empty;
            _headerData.InvRefBillNo = string.Empty;
            _headerData.LRNo = string.Empty;
            _headerData.LRDate = DateTime.Now;
            _headerData.Waybill = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Broker = string.Empty;
            // Party is nulled only when the article entry is marked AgainstInvNo. Otherwise it
            // keeps its previous value unless a configured party with a positive Id replaces it
            // below.
            if (_articlesData.AgainstInvNo)
                _headerData.Party = null;
            _headerData.PSUser = string.Empty;
            _headerData.DiscAmount = decimal.Zero;
            _billsAdjustmentsHeaderData.AutoAdjust = 0;
            // FPH, IsRefund and FillBalance return to their configured values rather than to zero.
            _summaryData.FPH = _summaryData.FPHForConfiguration;
            _summaryData.IsRefund = _summaryData.IsRefunfdForConfiguration;
            // A configured party counts only when it is non-null and its Id is greater than 0;
            // otherwise Party is left as the AgainstInvNo step left it.
            if (_headerData.PartyForConfiguration != null && _headerData.PartyForConfiguration.Id > 0)
                _headerData.Party = _headerData.PartyForConfiguration;
            _summaryData.FillBalance = _summaryData.FillBalanceForConfiguration;
            // Customer was set to an empty string above and is overwritten here, so its final
            // value is CustomerForConfiguration.
            _headerData.Customer = _headerData.CustomerForConfiguration;

            // Executive, CardAccount and UPIAccount are always nulled first. Each is restored only
            // when its configured value is non-null with an Id greater than 0. For example, a
            // configured card account with Id 0 leaves CardAccount null.
            _headerData.Executive = null;
            _headerData.CardAccount = null;
            _headerData.UPIAccount = null;

            if (_headerData.ExecutiveForConfiguration != null && _headerData.ExecutiveForConfiguration.Id > 0)
                _headerData.Executive = _headerData.ExecutiveForConfiguration;

            if(_headerData.CardACForConfiguration!=null && _headerData.CardACForConfiguration.Id>0)
                _headerData.CardAccount = _headerData.CardACForConfiguration;

            if (_headerData.UPIACForConfiguration != null && _headerData.UPIACForConfiguration.Id > 0)
                _headerData.UPIAccount = _headerData.UPIACForConfiguration;

            // The invoice code, number, terminal, fiscal code, date/time and original-invoice
            // fields are cleared only when _summaryData.IsZRA.Equals(1); otherwise they are kept.
            if (_summaryData.IsZRA.Equals(1))
            {
                _headerData.InvoiceCode = string.Empty;
                _headerData.InvoiceNumber = string.Empty;
                _headerData.TerminalId = string.Empty; 
                _headerData.InvoiceFiscalCode = string.Empty;
                _headerData.InvoiceDate_Time = string.Empty;
                _headerData.InvoiceDate = string.Empty;
                _headerData.InvoiceTime = string.Empty;
                _headerData.OriginalInvCode = string.Empty;
                _headerData.OriginalInvNo = string.Empty;
                _headerData.InvoiceSaleType = string.Empty;
            }
        }

        /// <summary>
        /// Leaves _chargesDeductionDataSource holding exactly one row, built from the current
        /// header Date and TaxClass with decimal.One and "2". ChargesDeductionsFillingValues ends
        /// with the same kind of row.
        /// </summary>
        void ClearingChargesDeductionsValues()
        {
            _chargesDeductionDataSource.Clear();
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, decimal.One, _headerData.TaxClass,"2"));
        }

        /// <summary>
        /// Totals the body quantities per product Id as negative numbers. For example, rows for
        /// product 5 with Qty 2 and 3 and a row for product 7 with Qty 1 give {5: -5, 7: -1}. An
        /// empty body gives an empty dictionary.
        /// </summary>
        public Dictionary<long, decimal> GetInventoryOutputProductQtyDictionary()
        {
            Dictionary<long, decimal> outputInvProdQtyDict = new Dictionary<long, decimal>();
            foreach (AccountingPOSBodyData bodyData in _bodyDataSource)
            {
                // Rows with no product, a product Id of 0 or less, or a zero quantity are skipped.
                // A negative Qty is kept and becomes a positive movement after negation.
                if (bodyData.Product != null && bodyData.Product.Id > 0 && bodyData.Qty != decimal.Zero)
                {
                    // The first row for a product adds its negated quantity; each later row for
                    // the same product subtracts its quantity from the stored total.
                    if (!outputInvProdQtyDict.Keys.Contains(bodyData.Product.Id))
                    {
                        outputInvProdQtyDict.Add(bodyData.Product.Id, -bodyData.Qty);

                    }
                    else
                    {
                        // Because rows are summed, a product entered as +2 and then -2 stays in
                        // the dictionary with a value of 0 instead of being removed.
                        outputInvProdQtyDict[bodyData.Product.Id] = outputInvProdQtyDict[bodyData.Product.Id] - bodyData.Qty;
                    }
                }
            }
            // A new dictionary is built on every call, so callers may change it without affecting
            // _bodyDataSource.
            return outputInvProdQtyDict;
        }
    }
}
