/*
 * Loads a saved point-of-sale transaction from XML into the view model's shared state, wipes that
 * state between transactions, and builds XML for ledger posting and for looking up an exchanged
 * product's barcode. Each fill method walks the child elements of the element it is given and
 * writes attribute values into _headerData, _summaryData, _bodyDataSource or
 * _chargesDeductionDataSource. The clearing methods reset those same fields and collections. Both
 * the charges fill and the charges clear leave the grid with one blank row at the end.
 * GetLedgerDataXElementRowWise reads whatever body rows and summary amounts are present when it is
 * called, whether they came from these fill methods or from user entry.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows;
using TalleTor.DataModel;
using TalleTor.Constants;
using PrivoLia.TransactionsModel;
using System.ComponentModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    public partial class AccountingPOSViewModelNew
    {
        #region VariablesDeclarations

        #region BoundProperties







        #endregion //BoundProperties


        #region Derived Properties and LocalVariables

        /// <summary>
        /// Turns the id strings read from XML attributes into master data objects, either through a
        /// database lookup or by matching against a supplied list.
        /// </summary>
        ListHelper lh = new ListHelper();
        /// <summary>
        /// Public and shared, so code outside this part of the class can use it; here only
        /// SetRateAndMRPByChangeOfProductOrUnit calls it.
        /// </summary>
        public BarcodesValidationHelper bvh = new BarcodesValidationHelper();
        #endregion //Derived Properties and LocalVariables




        #endregion //Variable Declerations

        #region CollectionFillingProcess

     
        /// <summary>
        /// Every child element overwrites the same header and summary fields, so when there are
        /// several children the last one wins. Attributes read without a null check must be
        /// present; a missing one makes Attribute return null and .Value throws
        /// NullReferenceException. A non-numeric amount makes Convert.ToDecimal throw
        /// FormatException. In both cases, fields already assigned keep their new values.
        /// </summary>
        void CollectionValuesFillingProcessForPOS(XElement headerXEle)
        {
            // The XML is expected to have one row element under the header element. Zero children
            // leave all header and summary values unchanged.
            foreach (XElement rowXElement in headerXEle.Elements())
            {
                // The cash and card ids are first resolved from the database and then passed,
                // together with the matching selectable list, to ValidateWithGivenIdAndList.
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("CashAccountId").Value), CashAccountList);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("CardAccountId").Value), CardAccountList);
                // The loyalty account is taken straight from the database lookup and does not go
                // through a list step like the cash and card accounts.
                _headerData.LoyalityAccount = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("LoyalityAccId").Value);

                _summaryData.RedimValue = Convert.ToDecimal(rowXElement.Attribute("RedimValue").Value);

                // Optional attributes that are absent leave the existing value in place. A caller
                // that needs them at zero must run ClearingTheTransactionValues first.
                if (rowXElement.Attribute("CreditVoucherAmount") != null)
                {
                    _summaryData.CreditVoucherAmount = Convert.ToDecimal(rowXElement.Attribute("CreditVoucherAmount").Value);
                }
                if (rowXElement.Attribute("ExchangeAmount") != null)
                {
                    _summaryData.ExchangeAmount = Convert.ToDecimal(rowXElement.Attribute("ExchangeAmount").Value);
                }
                _summaryData.Roundoff = Convert.ToDecimal(rowXElement.Attribute("Roundoff").Value);
                _summaryData.AfterRoundoff = Convert.ToDecimal(rowXElement.Attribute("AfterRoundoff").Value);
                _summaryData.BillValue = Convert.ToDecimal(rowXElement.Attribute("BillValue").Value);

                _headerData.Customer = rowXElement.Attribute("Customer").Value;
                _headerData.MobileNo = rowXElement.Attribute("MobileNo").Value;
                _headerData.Email = rowXElement.Attribute("Email").Value;
                // Convert.ToDateTime(string) parses with the current culture, so the stored date
                // text must match the machine's date format.
                _headerData.DOB = Convert.ToDateTime(rowXElement.Attribute("DOB").Value);
                if (rowXElement.Attribute("InstrumentNo") != null)
                {
                    _headerData.InstNo = rowXElement.Attribute("InstrumentNo").Value;
                }
                if (rowXElement.Attribute("InstrumentDetails") != null)
                {
                    _headerData.InstDetails = rowXElement.Attribute("InstrumentDetails").Value;
                }

                // The coupon account is resolved only against CouponsAccountList, with no database
                // lookup by master id.
                if (rowXElement.Attribute("CouponAccId") != null)
                {
                    _headerData.CouponAccount = lh.GetCommonMstDataByGivenList(rowXElement.Attribute("CouponAccId").Value, CouponsAccountList);
                }
                if (rowXElement.Attribute("CouponsAmount") != null)
                {
                    _summaryData.CouponsAmount = Convert.ToDecimal(rowXElement.Attribute("CouponsAmount").Value);
                }
                // Card, Cash and Refund are required attributes, read after the optional coupon
                // fields. A missing one throws only after everything above it has been assigned.
                _summaryData.Card = Convert.ToDecimal(rowXElement.Attribute("Card").Value);
                _summaryData.Cash = Convert.ToDecimal(rowXElement.Attribute("Cash").Value);
                _summaryData.Refund = Convert.ToDecimal(rowXElement.Attribute("Refund").Value);
            }
        }

        /// <summary>
        /// Lighter fill that touches only the customer name and mobile number. Each is assigned
        /// only when its attribute exists, so a missing attribute never throws here and all other
        /// header fields stay as they were.
        /// </summary>
        void CollectionValuesFillingProcessForCustomerDetails(XElement headerXEle)
        {
            foreach (XElement rowXElement in headerXEle.Elements())
            {
                if (rowXElement.Attribute("Customer") != null)
                    _headerData.Customer = rowXElement.Attribute("Customer").Value;
                if (rowXElement.Attribute("MobileNo") != null)
                    _headerData.MobileNo = rowXElement.Attribute("MobileNo").Value;
            }
        }

        /// <summary>
        /// Rebuilds the charges and deductions grid from scratch. Children with any other element
        /// name are skipped. Example: two ChargesDeductionsData children produce three rows, the
        /// two loaded rows followed by one blank row.
        /// </summary>
        void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();
            foreach (XElement rowXElement in headerXEle.Elements())
            {
                // The element name must match exactly, since ToString of an XName with no
                // namespace is just its local name.
                if (rowXElement.Name.ToString() == "ChargesDeductionsData")
                {
                    // The constructor arguments are the same ones ClearingChargesDeductionsValues
                    // uses, so loaded rows and blank rows start from identical settings.
                    ChargesDeductionData chargesDeductionData = new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2");
                    chargesDeductionData.Account = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("AccountId").Value);
                    chargesDeductionData.Charges = Convert.ToDecimal(rowXElement.Attribute("Charges").Value);
                    chargesDeductionData.Deductions = Convert.ToDecimal(rowXElement.Attribute("Deductions").Value);
                    // ExecutiveId is parsed with Convert.ToInt64 inside the predicate, so a
                    // non-numeric value throws FormatException as soon as the list is checked.
                    // When no login master entry has that id, Executive keeps its constructor
                    // default.
                    List<CommonMstData> executives = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                    if (executives != null && executives.Count > 0)
                    {
                        chargesDeductionData.Executive = executives[0];
                    }
                    chargesDeductionData.LineInfo = rowXElement.Attribute("LineInfo").Value;
                    _chargesDeductionDataSource.Add(chargesDeductionData);
                }
            }
            // The blank row is appended after the loop, so it is always last, even when the XML
            // has no matching rows.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2"));
        }

        /// <summary>
        /// Reads summary-level charge and discount totals from the child named SummaryData.
        /// Charges, Deductions and RoundoffTypeId are required attributes, and the others are
        /// optional.
        /// </summary>
        void ChargesDeductionsCollectionFillingProcess(XElement headerXEle)
        {
            foreach (XElement rowXElement in headerXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "SummaryData")
                {
                    _summaryData.Charges = Convert.ToDecimal(rowXElement.Attribute("Charges").Value);
                    _summaryData.Deductions = Convert.ToDecimal(rowXElement.Attribute("Deductions").Value);
                    if (rowXElement.Attribute("BillDiscRate") != null)
                    {
                        _summaryData.BillDiscRate = Convert.ToDecimal(rowXElement.Attribute("BillDiscRate").Value);
                    }

                    // RoundoffTypeId is matched against roundoffTypeList and the first match is
                    // used. An id with no match leaves the current RoundoffType unchanged rather
                    // than clearing it.
                    List<MstType> roundofftype = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("RoundoffTypeId").Value))).ToList();
                    if (roundofftype != null && roundofftype.Count > 0)
                    {
                        _summaryData.RoundoffType = roundofftype[0];
                    }
                    // The OtherCosts attribute feeds TotalBillDisc. The property name does not
                    // mirror the attribute name.
                    if (rowXElement.Attribute("OtherCosts") != null)
                    {
                        _summaryData.TotalBillDisc = Convert.ToDecimal(rowXElement.Attribute("OtherCosts").Value);

                    }
                    if (rowXElement.Attribute("Adjusted") != null)
                    {
                        _summaryData.Adjusted = Convert.ToDecimal(rowXElement.Attribute("Adjusted").Value);

                    }



                }
            }
        }

        /// <summary>
        /// Rebuilds the product grid from every ProductsData child. Apart from CF, each attribute
        /// is optional and is applied only when present, so absent values keep the row's
        /// constructor defaults. Several attribute names map to differently named properties, for
        /// example AreaId to Brand, BeatId to Category, RouteId to SubCategory, TransporterId to
        /// Scheme and ServiceTax to AddlComm.
        /// </summary>
        void BodyFillingValuesForSMBarcodesInPOS(XElement productsXEle, bool notCopyVNo)
        {
            // Cleared before loading, so calling this twice does not duplicate rows.
            _bodyDataSource.Clear();

            foreach (XElement rowXElement in productsXEle.Elements())
            {

                if (rowXElement.Name.ToString() == "ProductsData")
                {
                    // Each row is built with a reference to this view model.
                    AccountingPOSBodyDataNew bodyData = new AccountingPOSBodyDataNew(this);

                    #region Masters
                    // Product and sales account ids are resolved from the database by master id.
                    // All the other master attributes below go through GetCommonMstData.
                    if (rowXElement.Attribute("ProductId") != null)
                        bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ProductId").Value);
                    if (rowXElement.Attribute("ContraAccountId") != null)
                        bodyData.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ContraAccountId").Value);
                    if (rowXElement.Attribute("ColorId") != null)
                        bodyData.Color = lh.GetCommonMstData(rowXElement.Attribute("ColorId").Value);
                    if (rowXElement.Attribute("SizeId") != null)
                        bodyData.Size = lh.GetCommonMstData(rowXElement.Attribute("SizeId").Value);
                    // The AreaId attribute is loaded into Brand.
                    if (rowXElement.Attribute("AreaId") != null)
                        bodyData.Brand = lh.GetCommonMstData(rowXElement.Attribute("AreaId").Value);
                    if (rowXElement.Attribute("UnitId") != null)
                        bodyData.Unit = lh.GetCommonMstData(rowXElement.Attribute("UnitId").Value);
                    if (rowXElement.Attribute("BeatId") != null)
                        bodyData.Category = lh.GetCommonMstData(rowXElement.Attribute("BeatId").Value);
                    if (rowXElement.Attribute("RouteId") != null)
                        bodyData.SubCategory = lh.GetCommonMstData(rowXElement.Attribute("RouteId").Value);
                    if (rowXElement.Attribute("TypeId") != null)
                        bodyData.Type = lh.GetCommonMstData(rowXElement.Attribute("TypeId").Value);
                    if (rowXElement.Attribute("SubTypeId") != null)
                        bodyData.SubType = lh.GetCommonMstData(rowXElement.Attribute("SubTypeId").Value);
                    if (rowXElement.Attribute("StyleId") != null)
                        bodyData.Style = lh.GetCommonMstData(rowXElement.Attribute("StyleId").Value);
                    if (rowXElement.Attribute("VariantId") != null)
                        bodyData.Variant = lh.GetCommonMstData(rowXElement.Attribute("VariantId").Value);
                    #endregion //Masters

                    #region Rates, NetRate, Nets,Taxes
                    // CF is the only unconditional attribute in the row. If it is missing, the
                    // throw stops the loop, but rows already added to _bodyDataSource stay there,
                    // because each row is added only at the end of its iteration.
                    bodyData.CF = Convert.ToDecimal(rowXElement.Attribute("CF").Value);
                    if (rowXElement.Attribute("Qty") != null)
                        bodyData.Qty = Convert.ToDecimal(rowXElement.Attribute("Qty").Value);

                    if (rowXElement.Attribute("Rate") != null)
                        bodyData.Rate = Convert.ToDecimal(rowXElement.Attribute("Rate").Value);
                    if (rowXElement.Attribute("MRP") != null)
                        bodyData.MRP = Convert.ToDecimal(rowXElement.Attribute("MRP").Value);
                    if (rowXElement.Attribute("MRPAmount") != null)
                        bodyData.MRPAmount = Convert.ToDecimal(rowXElement.Attribute("MRPAmount").Value);

                    if (rowXElement.Attribute("Date1") != null)
                    {
                        // ExpiryDateString is filled from ExpiryDateAsddMMyyyy only after
                        // ExpiryDate has been assigned on the same line.
                        bodyData.ExpiryDate = Convert.ToDateTime(rowXElement.Attribute("Date1").Value); bodyData.ExpiryDateString = bodyData.ExpiryDateAsddMMyyyy;
                    }
                    // CustomsDutyRate and CustomsDuty are loaded into SalesRate and NLC, and
                    // AddlDutyRate and AddlDuty further down go to AddlCommissionRate and
                    // BillDiscAfterNet.
                    if (rowXElement.Attribute("CustomsDutyRate") != null)
                        bodyData.SalesRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                    if (rowXElement.Attribute("CustomsDuty") != null)
                        bodyData.NLC = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                    if (rowXElement.Attribute("DiscRate") != null)
                        bodyData.DiscRate = Convert.ToDecimal(rowXElement.Attribute("DiscRate").Value);
                    if (rowXElement.Attribute("Disc") != null)
                        bodyData.Disc = Convert.ToDecimal(rowXElement.Attribute("Disc").Value);
                    if (rowXElement.Attribute("SDiscRate") != null)
                        bodyData.SaleDiscPercentage = Convert.ToDecimal(rowXElement.Attribute("SDiscRate").Value);
                    if (rowXElement.Attribute("VATRate") != null)
                        bodyData.VATRate = Convert.ToDecimal(rowXElement.Attribute("VATRate").Value);
                    if (rowXElement.Attribute("CSTRate") != null)
                        bodyData.CSTRate = Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value);
                    if (rowXElement.Attribute("AddlDutyRate") != null)
                        bodyData.AddlCommissionRate = Convert.ToDecimal(rowXElement.Attribute("AddlDutyRate").Value);
                    // AddlDuty is loaded into BillDiscAfterNet.
                    if (rowXElement.Attribute("AddlDuty") != null)
                        bodyData.BillDiscAfterNet = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                    // Margin
                    if (rowXElement.Attribute("MarginRate") != null)
                        bodyData.MarginPercentage = Convert.ToDecimal(rowXElement.Attribute("MarginRate").Value);


                    #endregion//Rates, NetRate, Nets,Taxes

                    if (rowXElement.Attribute("AddlDiscRate") != null)
                        bodyData.AddlDiscRate = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                    if (rowXElement.Attribute("AddlDisc") != null)
                        bodyData.AddlDisc = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);
                    if (rowXElement.Attribute("ExecutiveId") != null)
                        bodyData.Executive = lh.GetCommonMstData(rowXElement.Attribute("ExecutiveId").Value);
                    if (rowXElement.Attribute("TransporterId") != null)
                        bodyData.Scheme = lh.GetCommonMstData(rowXElement.Attribute("TransporterId").Value);
                    // The same LineInfo string is copied into SKUCode and Barcode, so all three
                    // hold one value after loading.
                    if (rowXElement.Attribute("LineInfo") != null)
                    {
                        bodyData.LineInfo = rowXElement.Attribute("LineInfo").Value;
                        bodyData.SKUCode = bodyData.LineInfo;
                        bodyData.Barcode = bodyData.LineInfo;
                    }
                    if (rowXElement.Attribute("Narration1") != null)
                        bodyData.Narration1 = rowXElement.Attribute("Narration1").Value;
                    if (rowXElement.Attribute("Narration3") != null)
                        bodyData.PLUCode = rowXElement.Attribute("Narration3").Value;

                    if (rowXElement.Attribute("Narration2") != null)
                        bodyData.EANCode = Convert.ToString(rowXElement.Attribute("Narration2").Value);
                    if (rowXElement.Attribute("Narration4") != null)
                        bodyData.Narration4 = rowXElement.Attribute("Narration4").Value;
                    if (rowXElement.Attribute("Narration5") != null)
                        bodyData.Narration5 = rowXElement.Attribute("Narration5").Value;

                    if (rowXElement.Attribute("ServiceTax") != null)
                        bodyData.AddlComm = Convert.ToDecimal(rowXElement.Attribute("ServiceTax").Value);

                    // Only fully populated rows are added; a row whose parsing throws is never
                    // added.
                    _bodyDataSource.Add(bodyData);
                }
            }
        }

        #endregion //CollectionFillingProcess

        #region CollectionClearingProcess

        /// <summary>
        /// Resets the transaction state in a fixed order: summary amounts, header fields, charges
        /// grid, the card flag, and then every child collection. ClearingChargesDeductionsValues
        /// reads _headerData.Date and TaxClass, and ClearingHeaderValues does not reset either, so
        /// the new blank charges row keeps the current date and tax class.
        /// </summary>
        public void ClearingTheTransactionValues()
        {
            ClearingSummaryValues();
            ClearingHeaderValues();
            ClearingChargesDeductionsValues();
            // CardChecked is reset here and not in ClearingSummaryValues, so calling
            // ClearingSummaryValues on its own leaves it unchanged.
            _summaryData.CardChecked = false;
            _bodyDataSource.Clear(); 
            _exchangebodyDataSource.Clear();
            _couponsDataSource.Clear();
            _billsAdjustmentsDataSource.Clear();
            _creditVoucherDataSource.Clear();
            _copyVNoDataSource.Clear();
            _giftVouchersDataSource.Clear();

        }
        /// <summary>
        /// Zeroes the payment, adjustment, loyalty, discount and net amounts and empties
        /// CreditVoucherNo. RoundoffType, FPH and IsRefund are not touched here.
        /// </summary>
        void ClearingSummaryValues()
        {
            _summaryData.Card = 0;
            _summaryData.Charges = 0;
            _summaryData.Deductions = 0;
            _summaryData.CreditVoucherAmount = 0;
            _summaryData.Roundoff = 0;
            _summaryData.AfterRoundoff = 0;
            _summaryData.BillValue = 0;
            _summaryData.Refund = 0;
            _summaryData.ExchangeAmount = 0;
            _summaryData.CreditBill = 0;
            _summaryData.CreditVoucherNo = string.Empty;
            _summaryData.Cash = 0;
            _summaryData.Adjusted = 0;
            _summaryData.RedimLoyalityPoints = 0;
            _summaryData.AvailableLoyalityPoints = 0;
            _summaryData.RedimValue = 0;
            _summaryData.CouponsAmount = 0;
            _summaryData.GiftVoucherAmount = 0;
            _summaryData.ApplyTotalBillDisc = 0;
            _summaryData.TotalBillDisc = 0;
            _summaryData.BillDiscAfterNet = 0;
            _summaryData.BillDiscAfterNetInCC = 0;
            _summaryData.BillDiscRate = 0;
            _summaryData.BillDisc = 0;
            _summaryData.FinalNet = 0;
            _summaryData.FinalNetInCC = 0;
            _summaryData.FMIR = 0;
        }

        /// <summary>
        /// Strings become empty, dates become the current time and Product becomes a new empty
        /// CommonMstData. At the end, several fields are restored to their configured defaults
        /// instead of being left empty.
        /// </summary>
        void ClearingHeaderValues()
        {
            _headerData.CardNo = String.Empty;
            // Customer is emptied here but overwritten at the end of this method with
            // CustomerForConfiguration, so the value that remains is the configured one.
            _headerData.Customer = String.Empty;
            _headerData.MobileNo = String.Empty;
            _headerData.Code = String.Empty;
            _headerData.Description = String.Empty;
            _headerData.Address1 = String.Empty;
            _headerData.Address2 = String.Empty;
            _headerData.Address3 = String.Empty;
            _headerData.Email = String.Empty;
            // Date fields are reset to DateTime.Now rather than a minimum date, so a cleared form
            // shows today's date.
            _headerData.DOB = DateTime.Now;
            _headerData.InstNo = String.Empty;
            _headerData.InstDetails = String.Empty;
            _headerData.RefBillNo = String.Empty;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.Remarks = String.Empty;
            _headerData.DiscPercentage = 0;
            _headerData.InvNo = String.Empty;
            _headerData.InvDate = string.Empty;
            _headerData.InvRefBillDate = string.Empty;
            _headerData.InvRefBillNo = "";
            _headerData.LRNo = string.Empty;
            _headerData.LRDate = DateTime.Now;
            _headerData.Waybill = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Product = new CommonMstData();
            _headerData.ProductRate = 0;
            _headerData.ProductNet = 0;
            _headerData.PSUser = string.Empty;
            _headerData.DiscAmount = 0;
            // Also resets the bill-adjustments header, which is not part of _headerData.
            _billsAdjustmentsHeaderData.AutoAdjust = 0;
            // These four assignments restore configured defaults for FPH, refund mode, party and
            // customer. They run last so that they override the blanks written above.
            _summaryData.FPH = _summaryData.FPHForConfiguration;
            _summaryData.IsRefund = _summaryData.IsRefunfdForConfiguration;
            _headerData.Party = _headerData.PartyForConfiguration;
            _headerData.Customer = _headerData.CustomerForConfiguration;
        }
        /// <summary>
        /// Leaves the grid with exactly one blank row, built with the same arguments as the
        /// trailing row added by ChargesDeductionsFillingValues.
        /// </summary>
        void ClearingChargesDeductionsValues()
        {

            _chargesDeductionDataSource.Clear();
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2"));
        }
        #endregion //CollectionClearingProcess

        #region GetLedgerRowData
        /// <summary>
        /// Builds a Ledger element of posting rows. When BaseMenuItemId is 0, the debit layout is
        /// forced. When BaseMenuItemId is above 0, rows are built only if isFinancialPosting is
        /// above 0. Any other case returns an empty Ledger element. If debit is above 0 it wins
        /// over credit, and if both are 0 or below no rows are added. Each body row posts AssVal to
        /// the sales account, plus one tax row when VAT or CST is non-zero. Summary rows for cash,
        /// card, refund and roundoff follow.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise(LandevelMenuItemData fmData, int isFinancialPosting, int debit, int credit)
        {
            XElement ledgersData = new XElement("Ledger");

            int sNo = 0;
            // Example: BaseMenuItemId 5 with isFinancialPosting 0 skips everything, and a negative
            // BaseMenuItemId also fails both tests.
            if ((fmData.BaseMenuItemId > 0 && isFinancialPosting > 0) || fmData.BaseMenuItemId == 0)
            {
                // A base menu id of 0 ignores the caller's debit and credit flags and always posts
                // in the debit layout.
                if (fmData.BaseMenuItemId == 0)
                    debit = 1;               
                foreach (AccountingPOSBodyDataNew bodyData in _bodyDataSource)
                {
                    if (sNo < _bodyDataSource.Count)
                    {
                        // The serial number is 1-based per body row. After the loop it equals the
                        // row count, so every summary row below reuses the last row's number.
                        // Example: three body rows give 1, 2 and 3, and the cash, card, refund and
                        // roundoff rows all carry 3. With an empty body they carry 0.
                        sNo++;

                        if (debit > 0)
                        {
                            VoucherDataHelper ledgerHelper = new VoucherDataHelper();
                            ledgerHelper.AddLedgerDataXElement(ledgersData, _menuItemId, _transId, sNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.SalesAccount.Id,
                                                            bodyData.AssVal, 0, string.Empty, 0, 0, 0);
                        }
                        else if (credit > 0)
                        {
                            VoucherDataHelper ledgerHelper = new VoucherDataHelper();
                            ledgerHelper.AddLedgerDataXElement(ledgersData, _menuItemId, _transId, sNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.SalesAccount.Id,
                                                            0, bodyData.AssVal, string.Empty, 0, 0, 0);
                        }
                        // VAT takes precedence. Example: with VAT 18 and CST 5, only one row of 18
                        // is posted to the VAT account and the CST amount is not posted.
                        if (bodyData.VAT != 0 || bodyData.CST != 0)
                        {
                            decimal taxVal = 0; long accId = 0;
                            if (bodyData.VAT != 0) { accId = _headerData.VATAccount.Id; taxVal = bodyData.VAT; }
                            else { accId = _headerData.CSTAccount.Id; taxVal = bodyData.CST; }

                            if (debit > 0)
                            {
                                VoucherDataHelper ledgerHelper = new VoucherDataHelper();
                                ledgerHelper.AddLedgerDataXElement(ledgersData, _menuItemId, _transId, sNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, accId,
                                                                taxVal, 0, string.Empty, 0, 0, 0);
                            }
                            else if (credit > 0)
                            {
                                VoucherDataHelper ledgerHelper = new VoucherDataHelper();
                                ledgerHelper.AddLedgerDataXElement(ledgersData, _menuItemId, _transId, sNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, accId,
                                                                0, taxVal, string.Empty, 0, 0, 0);
                            }
                        }
                    }
                }
                // Cash and card amounts go in the opposite amount slot from sales in each layout.
                // In the debit layout, sales AssVal is the first amount argument and cash is the
                // second. The credit layout swaps them.
                if (_summaryData.Cash > 0)
                {
                    if (debit > 0)
                    {
                        VoucherDataHelper ledgerHelper = new VoucherDataHelper();
                        ledgerHelper.AddLedgerDataXElement(ledgersData, _menuItemId, _transId, sNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id,
                                                        0, _summaryData.Cash, string.Empty, 0, 0, 0);
                    }
                    else if (credit > 0)
                    {
                        VoucherDataHelper ledgerHelper = new VoucherDataHelper();
                        ledgerHelper.AddLedgerDataXElement(ledgersData, _menuItemId, _transId, sNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id,
                                                        _summaryData.Cash, 0, string.Empty, 0, 0, 0);
                    }
                }
                if (_summaryData.Card > 0)
                {
                    if (debit > 0)
                    {
                        VoucherDataHelper ledgerHelper = new VoucherDataHelper();
                        ledgerHelper.AddLedgerDataXElement(ledgersData, _menuItemId, _transId, sNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CardAccount.Id,
                                                        0, _summaryData.Card, string.Empty, 0, 0, 0);
                    }
                    else if (credit > 0)
                    {
                        VoucherDataHelper ledgerHelper = new VoucherDataHelper();
                        ledgerHelper.AddLedgerDataXElement(ledgersData, _menuItemId, _transId, sNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CardAccount.Id,
                                                        _summaryData.Card, 0, string.Empty, 0, 0, 0);
                    }
                }
                // Refund sits in the same slot as the sales amount in each layout, which is the
                // reverse of cash and card, even though it posts to the cash account.
                if (_summaryData.Refund > 0)
                {
                    if (debit > 0)
                    {
                        VoucherDataHelper ledgerHelper = new VoucherDataHelper();
                        ledgerHelper.AddLedgerDataXElement(ledgersData, _menuItemId, _transId, sNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id,
                                                        _summaryData.Refund, 0, string.Empty, 0, 0, 0);
                    }
                    else if (credit > 0)
                    {
                        VoucherDataHelper ledgerHelper = new VoucherDataHelper();
                        ledgerHelper.AddLedgerDataXElement(ledgersData, _menuItemId, _transId, sNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id,
                                                        0, _summaryData.Refund, string.Empty, 0, 0, 0);
                    }
                }
                // The sign of Roundoff picks the slot. Example: -0.40 gives credVal 0.40, so the
                // debit layout passes (0, 0.40) and the credit layout passes (0.40, 0). A value of
                // 0.30 gives (0.30, 0) in the debit layout. Zero roundoff posts nothing.
                if (_summaryData.Roundoff != 0)
                {
                    decimal credVal = 0, deVal = 0;
                    if (_summaryData.Roundoff < 0)
                    {
                        credVal = Math.Abs(_summaryData.Roundoff);
                    }
                    else
                    {
                        deVal = _summaryData.Roundoff;
                    }
                    if (debit > 0)
                    {
                        VoucherDataHelper ledgerHelper = new VoucherDataHelper();
                        ledgerHelper.AddLedgerDataXElement(ledgersData, _menuItemId, _transId, sNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.RoundoffAccount.Id,
                                                        deVal, credVal, string.Empty, 0, 0, 0);
                    }
                    else if (credit > 0)
                    {
                        VoucherDataHelper ledgerHelper = new VoucherDataHelper();
                        ledgerHelper.AddLedgerDataXElement(ledgersData, _menuItemId, _transId, sNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.RoundoffAccount.Id,
                                                        credVal, deVal, string.Empty, 0, 0, 0);
                    }
                }
            }
            // Returns an empty Ledger element when the gating condition fails, never null.
            return ledgersData;
        }


        /// <summary>
        /// Builds one ProductsBarcodeData element for an exchanged item. Product and master ids
        /// come from the item, while branch, location and storage bin come from the current header.
        /// AddlCommissionRate is fixed at 0 and PartNo2 is always empty. The XAttribute constructor
        /// throws ArgumentNullException for a null value, so Barcode and StyleNo must not be null.
        /// </summary>
        public XElement GetUniqueProductBarcodeXElementForExchange(RetailExchangeData data)
        {
            XElement productsBarcodeData = new XElement("ProductsBarcodeData",
                                        new XAttribute("Barcode", data.Barcode),
                                        new XAttribute("ProductId", data.Product.BaseData.Id),
                                        new XAttribute("ColorId", data.Color.Id),
                                        new XAttribute("SizeId", data.Size.Id),
                                        new XAttribute("BrandId", data.Brand.Id),
                                        new XAttribute("CategoryId", data.Category.Id),
                                        new XAttribute("SubCategoryId", data.SubCategory.Id),
                                        new XAttribute("TypeId", data.Type.Id),
                                        new XAttribute("SubTypeId", data.SubType.Id),
                                        new XAttribute("StyleId", data.Style.Id),
                                        new XAttribute("VariantId", data.Variant.Id),
                                        new XAttribute("Qty", data.Qty),
                                        new XAttribute("Rate", data.Rate),
                                        new XAttribute("StyleNo", data.StyleNo),
                                        new XAttribute("DiscRate", data.DiscRate),
                                        new XAttribute("AddlCommissionRate", 0m),
                                        new XAttribute("PartNo2", String.Empty),
                                        new XAttribute("BranchId", _headerData.Branch.Id),
                                        new XAttribute("LocationId", _headerData.Location.Id),
                                        new XAttribute("BinId", _headerData.StorageBin.Id));

            return productsBarcodeData;
        }
        
        #endregion //GetLedgerRowData

        /// <summary>
        /// Returns a flag and assigns no rate or MRP itself. When barcode-wise rates are on, the
        /// product's base unit data is loaded, and its serial-number flag is passed to the barcode
        /// validator.
        /// </summary>
        public  bool SetRateAndMRPByChangeOfProductOrUnit(Int64 productId)
        {
            // Any setting other than true skips the database lookup and returns true.
            if (LoginUserOptions.EnableBarcodeWiseRates != true)
            { return true; }
            MasterPropertiesHelper mpHelper = new MasterPropertiesHelper();
            MstBaseUnitData data= mpHelper.GetMstBaseUnitDataByGivenId(productId);
            // The result is the inverse of the validator: a true validation result returns false,
            // and a false one returns true.
            if (bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
            { return false; }
            return true;
        }
    }

}
