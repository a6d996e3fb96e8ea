/*
 * Holds the editable header state of a sales bill and keeps dependent values in step whenever a
 * bound property is assigned. Each notifying setter stores its value and calls
 * FirePropertyChanged. That method first raises PropertyChanged and then acts according to the
 * property name: it swaps a null master reference for an empty CommonMstData, loads branch or
 * party details through MasterPropertiesHelper, re-runs SetTaxRates on the view model's line list,
 * or asks ListHelper for a new exchange rate. These follow-up steps assign further properties
 * through their own setters, so one assignment can set off a chain of nested notifications, for
 * example Party leading to Currency and then to ExchangeRate. The dependent work needs a
 * PropertyChanged subscriber and a view model from the constructor. No setter compares the new
 * value with the old one, so assigning the same value again repeats the whole chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;

namespace PrivoLia
{
    /// <summary>
    /// Header of a point-of-sale sales bill, bound to the screen through INotifyPropertyChanged.
    /// Every setter except the voucher numbering ones goes through FirePropertyChanged, which also
    /// carries the dependent logic: null master references are replaced with empty instances,
    /// branch and party details are loaded, and line tax rates and the exchange rate are refreshed.
    /// </summary>
    public class AdvancedPOSHeaderData : INotifyPropertyChanged
    {
        #region ***** Reference HelperLibs *****

        /// <summary>
        /// Used for three things: its _bodyDataSource line list, which receives tax rate refreshes
        /// and the sales account, its _headerData, through which GetPartyWiseCurrencies writes
        /// Currency, and SetRoundoffAccountByLoginUserSession, which runs on every SalesAccount
        /// change.
        /// </summary>
        AdvancedPOSViewModel _viewModel;
        /// <summary>
        /// Serves the branch and party detail lookups in the change handler. It is called with
        /// whatever Id the chosen master carries, which is 0 for the empty instance a null guard
        /// leaves behind.
        /// </summary>
        MasterPropertiesHelper _mph;
        /// <summary>
        /// Serves every exchange rate lookup in the change handler, whether triggered by Date,
        /// PriceList, Currency or ExchangeRateType. GetCurrencyProperties does not use it and
        /// builds its own helper for each call.
        /// </summary>
        ListHelper lh;

        #endregion

        #region ***** Private Propeties *****

        /// <summary>
        /// Set at construction, so the Date getter treats the bill as today's and returns the live
        /// clock until midnight passes.
        /// </summary>
        DateTime date = DateTime.Now;
        /// <summary>
        /// Master references start as empty instances so their Id can be read before anything is
        /// chosen. The change handler keeps them non-null by the same rule.
        /// </summary>
        CommonMstData branch = new CommonMstData();
        /// <summary>
        /// Branch address and contact text. These fields are overwritten by SetBranchAddressData
        /// each time Branch is assigned while a subscriber is attached. Until then they keep their
        /// empty-string defaults.
        /// </summary>
        string branchAddress1 = string.Empty, branchAddress2 = string.Empty, branchAddress3 = string.Empty;
        /// <summary>
        /// Three bank slots, each made of an account number, a bank name and branch details. The
        /// three fields of a slot are always written together from the same bank record, so all
        /// three describe the same account.
        /// </summary>
        string branchAccountNo1 = string.Empty, branchBankName1 = string.Empty, branchDetails1 = string.Empty;
        string branchAccountNo2 = string.Empty, branchBankName2 = string.Empty, branchDetails2 = string.Empty;
        string branchAccountNo3 = string.Empty, branchBankName3 = string.Empty, branchDetails3 = string.Empty;
        /// <summary>
        /// None of the branch setters in this class writes the alternate mobile, alternate email or
        /// country fields. A Branch change therefore leaves whatever was assigned to them earlier.
        /// </summary>
        string branchAltMobileNo = string.Empty, branchAltEmail = string.Empty;
        string branchCountry = string.Empty, branchCity = string.Empty, branchPIN = string.Empty, branchMobileNo = string.Empty;
        string branchOfficeNo = string.Empty, branchResidenceNo = string.Empty, branchContactPerson = string.Empty;
        string branchEmail = string.Empty;
        /// <summary>
        /// Branch registration numbers. All seven are replaced as a group from one registration
        /// record whenever Branch changes.
        /// </summary>
        string branchPAN = string.Empty, branchTIN = string.Empty, branchGST = string.Empty, branchCST = string.Empty;
        string branchLicenceNo = string.Empty, branchCENo = string.Empty, branchCEDivision = string.Empty;
        /// <summary>
        /// The handler only keeps Location non-null. No details are loaded for it, and nothing else
        /// reacts to it.
        /// </summary>
        CommonMstData location = new CommonMstData();
        /// <summary>
        /// Choosing a party drives the party name, address and registration fields below and, when
        /// party-wise currencies are enabled, the bill currency as well.
        /// </summary>
        CommonMstData party = new CommonMstData();
        /// <summary>
        /// PartyName is taken from the chosen Party itself, while the other fields on these lines
        /// come from its address record. A manual edit to any of them lasts only until Party is
        /// assigned again.
        /// </summary>
        string partyName = string.Empty, partyAddress1 = string.Empty, partyAddress2 = string.Empty, partyAddress3 = string.Empty;
        string partyCity = string.Empty, partyPIN = string.Empty, partyMobileNo = string.Empty, partyOfficeNo = string.Empty;
        string partyResidenceNo = string.Empty, partyContactPerson = string.Empty, partyEmail = string.Empty;
        /// <summary>
        /// Party registration numbers. They are written together from the party's registration
        /// record, after the address fields.
        /// </summary>
        string partyPAN = string.Empty, partyTIN = string.Empty, partyGST = string.Empty, partyCST = string.Empty;
        string partyLicenceNo = string.Empty, partyCENo = string.Empty, partyCEDivision = string.Empty;
        /// <summary>
        /// Account references for the bill. A null assigned to any of them becomes an empty
        /// instance while a subscriber is attached. Of these, only SalesAccount has further
        /// effects: it re-applies the round-off account and pushes itself onto the lines.
        /// </summary>
        CommonMstData salesAccount = new CommonMstData();
        CommonMstData vatAccount = new CommonMstData();
        CommonMstData cstAccount = new CommonMstData();
        CommonMstData roundoffAccount = new CommonMstData();
        CommonMstData cashAccount = new CommonMstData();
        CommonMstData cardAccount = new CommonMstData();
        /// <summary>
        /// A positive Id here is a condition for the line tax refresh that follows a Date or
        /// PriceList change. The TaxClass branch itself refreshes the lines without looking at the
        /// Id.
        /// </summary>
        CommonMstData taxClass = new CommonMstData();
        /// <summary>
        /// Assigning the price list re-runs the same tax rate and exchange rate refresh as a date
        /// change does.
        /// </summary>
        CommonMstData priceList = new CommonMstData();
        CommonMstData executive = new CommonMstData();
        string remarks = string.Empty;
        bool inclusive = false;
        /// <summary>
        /// Stored and notified only. Nothing in this class derives it from the voucher numbering
        /// fields below.
        /// </summary>
        string lastVno = string.Empty;
        string voucherSeriesNo = string.Empty;
        int voucherNo = 0;
        string voucherSeries = string.Empty;
        CommonMstData currency = new CommonMstData();
        CommonMstData storageBin = new CommonMstData();
        CommonMstData voucherType = new CommonMstData();
        /// <summary>
        /// The invoice and reference bill dates on this line are plain strings. RefBillDate and
        /// LRDate, by contrast, are DateTime values with formatted string views.
        /// </summary>
        string invDate = string.Empty, invRefBillDate = string.Empty, invRefBillNo = string.Empty;
        string transactedUser = string.Empty, voucherSeriesText = string.Empty;
        int manualVoucher = 0;
        /// <summary>
        /// Starts at 1, a neutral factor, until a Currency, ExchangeRateType, Date or PriceList
        /// change looks up a rate.
        /// </summary>
        decimal exchangeRate = 1;
        /// <summary>
        /// Its Id is the second argument of every exchange rate lookup. Assigning it starts a fresh
        /// lookup.
        /// </summary>
        CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Written by GetCurrencyProperties from the currency row after a Currency change with a
        /// positive Id. Otherwise they hold their last assigned text.
        /// </summary>
        string currencySymbol = string.Empty, currencyCountry = string.Empty;
        string lrNo = string.Empty;
        CommonMstData couponAccount = new CommonMstData();
        CommonMstData division = new CommonMstData();
        long editBinId = 0;
        string barcode = string.Empty;
        /// <summary>
        /// Figures for the previous bill. They are stored and notified only, and no code in this
        /// class computes or resets them.
        /// </summary>
        decimal lastBillValue = 0,lastTotalQty = 0;
        /// <summary>
        /// Values for product entry. No branch of the change handler reacts to ProductRate,
        /// ProductNet, Product, Barcode or ImagePath, so assigning them only raises the
        /// notification.
        /// </summary>
        decimal productRate = 0, productNet = 0;
        /// <summary>
        /// Unlike most master references, Product has no null guard. A null assigned to it stays
        /// null, so readers of Product.Id must check for it.
        /// </summary>
        CommonMstData product = new CommonMstData();
        string imagePath = string.Empty;
        string mrvNo = string.Empty;
        string invoiceNo = string.Empty;
        int againstInvNo = 0;
        /// <summary>
        /// Quantities with no dependent logic here. Setting Qty changes no line and checks nothing
        /// against AvailableQty.
        /// </summary>
        decimal qty = 0, availableQty = 0;
        /// <summary>
        /// Kept non-null by the handler's LoyalityAccount branch, by the same rule as the other
        /// master references.
        /// </summary>
        CommonMstData loyalityAccount = new CommonMstData();
        /// <summary>
        /// Customer contact text for the bill. It is separate from Party, and nothing here copies
        /// values between the two sets.
        /// </summary>
        string customer = string.Empty, mobileNo = string.Empty, email = string.Empty;
        /// <summary>
        /// Starts at the creation time, so DOBAsString shows the day the record was created until a
        /// birth date is assigned.
        /// </summary>
        DateTime dob = DateTime.Now;
        string cardNo = string.Empty;
        string address1 = string.Empty, address2 = string.Empty, address3 = string.Empty;
        /// <summary>
        /// Discount structure and scheme are only null-guarded by the handler. No rate or line is
        /// recalculated when they change.
        /// </summary>
        CommonMstData discStructure = new CommonMstData();
        CommonMstData scheme = new CommonMstData();
        /// <summary>
        /// Transaction ids that start at 0. They are stored and notified without any dependent
        /// logic in this class.
        /// </summary>
        long holdedAgainstTransId = 0;
        long copyVNoTransId = 0;
        string refBillNo = string.Empty;
        /// <summary>
        /// Starts at the creation time, as lrDate does. RefBillDateAsString shows that day until a
        /// reference date is assigned.
        /// </summary>
        DateTime refBillDate = DateTime.Now;
        string instNo = string.Empty, instDetails = string.Empty;
        DateTime lrDate = DateTime.Now;
        /// <summary>
        /// Free-text transport details with no dependent logic.
        /// </summary>
        string broker = string.Empty,waybill = string.Empty;
        string vehicle = string.Empty, driver = string.Empty;
        /// <summary>
        /// Agent and transporter are kept non-null by their own branches in the change handler.
        /// </summary>
        CommonMstData agent = new CommonMstData();
        CommonMstData transporter = new CommonMstData();

        #endregion
        #region ***** Public Properties *****

        /// <summary>
        /// Instrument number, stored as text and notified with no further effect.
        /// </summary>
        public string InstNo
        {
            get
            {
                return instNo;
            }
            set
            {
                instNo = value;
                FirePropertyChanged("InstNo");
            }
        }
        public string InstDetails
        {
            get
            {
                return instDetails;
            }
            set
            {
                instDetails = value;
                FirePropertyChanged("InstDetails");
            }
        }
        /// <summary>
        /// Reference bill number as text. It sits next to RefBillDate, which holds the matching
        /// DateTime.
        /// </summary>
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }
        /// <summary>
        /// The full DateTime is kept, including the time of day. Only RefBillDateAsString trims it.
        /// </summary>
        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }
        /// <summary>
        /// Keeps only the day part, as four-digit year, month and day separated by hyphens; the
        /// time of day is dropped.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// A plain id that notifies on set. Zero is the initial value.
        /// </summary>
        public long CopyVNoTransId
        {
            get
            {
                return copyVNoTransId;
            }
            set
            {
                copyVNoTransId = value;
                FirePropertyChanged("CopyVNoTransId");
            }
        }
        public long HoldedAgainstTransId
        {
            get
            {
                return holdedAgainstTransId;
            }
            set
            {
                holdedAgainstTransId = value;
                FirePropertyChanged("HoldedAgainstTransId");
            }
        }
        /// <summary>
        /// With a subscriber attached, assigning null produces two Scheme notifications, first with
        /// null and then with the empty instance. Without a subscriber the null is kept, and the
        /// getter returns null.
        /// </summary>
        public CommonMstData Scheme
        {
            get
            {
                return scheme;
            }
            set
            {
                scheme = value;
                FirePropertyChanged("Scheme");
            }
        }
        /// <summary>
        /// Follows the same null rule as Scheme. The handler does nothing else for this name.
        /// </summary>
        public CommonMstData DiscStructure
        {
            get
            {
                return discStructure;
            }
            set
            {
                discStructure = value;
                FirePropertyChanged("DiscStructure");
            }
        }
        /// <summary>
        /// The customer address lines on this and the next two properties are independent of
        /// PartyAddress1 to PartyAddress3.
        /// </summary>
        public string Address1
        {
            get
            {
                return address1;
            }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }
        public string Address2
        {
            get
            {
                return address2;
            }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }
        public string Address3
        {
            get
            {
                return address3;
            }
            set
            {
                address3 = value;
                FirePropertyChanged("Address3");
            }
        }
        /// <summary>
        /// Card number text with no dependent logic.
        /// </summary>
        public string CardNo
        {
            get
            {
                return cardNo;
            }
            set
            {
                cardNo = value;
                FirePropertyChanged("CardNo");
            }
        }
        
        public string Customer
        {
            get
            {
                return customer;
            }
            set
            {
                customer = value;
                FirePropertyChanged("Customer");
            }
        }
        public string MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }
        /// <summary>
        /// Stored exactly as given, including the time. DOBAsString drops the time.
        /// </summary>
        public DateTime DOB
        {
            get
            {
                return dob;
            }
            set
            {
                dob = value;
                FirePropertyChanged("DOB");
            }
        }
        /// <summary>
        /// Formats the stored birth date field.
        /// </summary>
        public string DOBAsString
        {
            get
            {
                return dob.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Follows the same null rule as Scheme. It is replaced by an empty instance only when a
        /// subscriber is attached.
        /// </summary>
        public CommonMstData LoyalityAccount
        {
            get
            {
                return loyalityAccount;
            }
            set
            {
                loyalityAccount = value;
                FirePropertyChanged("LoyalityAccount");
            }
        }
        /// <summary>
        /// Notified only. Nothing here limits Qty by this value.
        /// </summary>
        public decimal AvailableQty
        {
            get
            {
                return availableQty;
            }
            set
            {
                availableQty = value;
                FirePropertyChanged("AvailableQty");
            }
        }
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }
        /// <summary>
        /// An integer counterpart to the text InvoiceNo. The two are not kept in step here.
        /// </summary>
        public int AgainstInvNo
        {
            get
            {
                return againstInvNo;
            }
            set
            {
                againstInvNo = value;
                FirePropertyChanged("AgainstInvNo");
            }
        }
        public string InvoiceNo
        {
            get
            {
                return invoiceNo;
            }
            set
            {
                invoiceNo = value;
                FirePropertyChanged("InvoiceNo");
            }
        }
        public string MrVNo
        {
            get
            {
                return mrvNo;
            }
            set
            {
                mrvNo = value;
                FirePropertyChanged("MrVNo");
            }
        }
        public string ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }
        /// <summary>
        /// Has no null guard in the handler, so a null assigned here stays null.
        /// </summary>
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }
        public decimal ProductNet
        {
            get
            {
                return productNet;
            }
            set
            {
                productNet = value;
                FirePropertyChanged("ProductNet");
            }
        }
        public decimal ProductRate
        {
            get
            {
                return productRate;
            }
            set
            {
                productRate = value;
                FirePropertyChanged("ProductRate");
            }
        }
        /// <summary>
        /// Notified only. Its value comes entirely from callers.
        /// </summary>
        public decimal LastBillValue
        {
            get
            {
                return lastBillValue;
            }
            set
            {
                lastBillValue = value;
                FirePropertyChanged("LastBillValue");
            }
        }
        public decimal LastTotalQty
        {
            get
            {
                return lastTotalQty;
            }
            set
            {
                lastTotalQty = value;
                FirePropertyChanged("LastTotalQty");
            }
        }
        /// <summary>
        /// No lookup runs when the barcode is set. It is stored and notified only.
        /// </summary>
        public string Barcode
        {
            get
            {
                return barcode;
            }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }
        /// <summary>
        /// A long id that starts at 0, with no dependent logic.
        /// </summary>
        public long EditBinId
        {
            get
            {
                return editBinId;
            }
            set
            {
                editBinId = value;
                FirePropertyChanged("EditBinId");
            }
        }
        /// <summary>
        /// Follows the same null rule as the other master references. No lines are touched.
        /// </summary>
        public CommonMstData Division
        {
            get
            {
                return division;
            }
            set
            {
                division = value;
                FirePropertyChanged("Division");
            }
        }
        /// <summary>
        /// Kept non-null by the handler when a subscriber is attached.
        /// </summary>
        public CommonMstData CouponAccount
        {
            get
            {
                return couponAccount;
            }
            set
            {
                couponAccount = value;
                FirePropertyChanged("CouponAccount");
            }
        }

        public string LRNo
        {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;
                FirePropertyChanged("LRNo");
            }
        }
        /// <summary>
        /// Keeps the time of day. LRDateAsString shows the day part only.
        /// </summary>
        public DateTime LRDate
        {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value;
                FirePropertyChanged("LRDate");
            }
        }
        /// <summary>
        /// Formats the stored field directly, so the result matches what was last assigned to
        /// LRDate.
        /// </summary>
        public string LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }
        public string Broker
        {
            get
            {
                return broker;
            }
            set
            {
                broker = value;
                FirePropertyChanged("Broker");
            }
        }
        public string Waybill
        {
            get
            {
                return waybill;
            }
            set
            {
                waybill = value;
                FirePropertyChanged("Waybill");
            }
        }
        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }
        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
                FirePropertyChanged("Driver");
            }
        }
        /// <summary>
        /// Kept non-null by the handler's Agent branch.
        /// </summary>
        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }
        public CommonMstData Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
                FirePropertyChanged("Transporter");
            }
        }
        /// <summary>
        /// Normally filled by GetCurrencyProperties. A manual value is replaced on the next
        /// Currency change whose Id is positive and whose row is found.
        /// </summary>
        public string CurrencySymbol
        {
            get
            {
                return currencySymbol;
            }
            set
            {
                currencySymbol = value;
                FirePropertyChanged("CurrencySymbol");
            }
        }

        /// <summary>
        /// Written before CurrencySymbol during a currency refresh.
        /// </summary>
        public string CurrencyCountry
        {
            get
            {
                return currencyCountry;
            }
            set
            {
                currencyCountry = value;
                FirePropertyChanged("CurrencyCountry");
            }
        }
        /// <summary>
        /// Every assignment starts a new rate lookup for the current Currency and Date, even when
        /// the same instance is assigned again.
        /// </summary>
        public CommonMstData ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }
            set
            {
                exchangeRateType = value;
                FirePropertyChanged("ExchangeRateType");
            }
        }
        /// <summary>
        /// Overwritten by the lookup that follows any change to Date, PriceList, Currency or
        /// ExchangeRateType. A manually entered rate lasts only until one of those is assigned
        /// again. No handler branch reacts to ExchangeRate itself.
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }
        /// <summary>
        /// Kept non-null by its own handler branch. Assigning it has no effect on the voucher
        /// numbering fields.
        /// </summary>
        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }
        public string VoucherSeriesText
        {
            get
            {
                return voucherSeriesText;
            }
            set
            {
                voucherSeriesText = value;
                FirePropertyChanged("VoucherSeriesText");
            }
        }
        /// <summary>
        /// An integer flag stored and notified only.
        /// </summary>
        public int ManualVoucher
        {
            get
            {
                return manualVoucher;
            }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }
        /// <summary>
        /// The first of several single-name branches in the handler whose only job is the null
        /// guard.
        /// </summary>
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        public string TransactedUser
        {
            get
            {
                return transactedUser;
            }
            set
            {
                transactedUser = value;
                FirePropertyChanged("TransactedUser");
            }
        }
        /// <summary>
        /// Text reference number, kept alongside the text InvRefBillDate.
        /// </summary>
        public string InvRefBillNo
        {
            get
            {
                return invRefBillNo;
            }
            set
            {
                invRefBillNo = value;
                FirePropertyChanged("InvRefBillNo");
            }
        }
        /// <summary>
        /// Kept as text exactly as assigned; no date parsing or formatting happens here.
        /// </summary>
        public string InvRefBillDate
        {
            get
            {
                return invRefBillDate;
            }
            set
            {
                invRefBillDate = value;
                FirePropertyChanged("InvRefBillDate");
            }
        }
        /// <summary>
        /// Held as text, like InvRefBillDate, with no parsing or formatting.
        /// </summary>
        public string InvDate
        {
            get
            {
                return invDate;
            }
            set
            {
                invDate = value;
                FirePropertyChanged("InvDate");
            }
        }
        /// <summary>
        /// Not filled by the branch address setter, so it keeps its own value across branch
        /// changes.
        /// </summary>
        public string BranchCountry
        {
            get
            {
                return branchCountry;
            }
            set
            {
                branchCountry = value;
                FirePropertyChanged("BranchCountry");
            }
        }
        /// <summary>
        /// Not touched by a Branch change. It changes only when assigned directly.
        /// </summary>
        public string BranchAltMobileNo
        {
            get
            {
                return branchAltMobileNo;
            }
            set
            {
                branchAltMobileNo = value;
                FirePropertyChanged("BranchAltMobileNo");
            }
        }
        public string BranchAltEmail
        {
            get
            {
                return branchAltEmail;
            }
            set
            {
                branchAltEmail = value;
                FirePropertyChanged("BranchAltEmail");
            }
        }
        /// <summary>
        /// Taken from slot 1 of the branch bank record whenever Branch changes. A manual edit lasts
        /// until the next Branch assignment.
        /// </summary>
        public string BranchAccountNo1
        {
            get
            {
                return branchAccountNo1;
            }
            set
            {
                branchAccountNo1 = value;
                FirePropertyChanged("BranchAccountNo1");
            }
        }
        public string BranchBankName1
        {
            get
            {
                return branchBankName1;
            }
            set
            {
                branchBankName1 = value;
                FirePropertyChanged("BranchBankName1");
            }
        }
        public string BranchDetails1
        {
            get
            {
                return branchDetails1;
            }
            set
            {
                branchDetails1 = value;
                FirePropertyChanged("BranchDetails1");
            }
        }
        public string BranchAccountNo2
        {
            get
            {
                return branchAccountNo2;
            }
            set
            {
                branchAccountNo2 = value;
                FirePropertyChanged("BranchAccountNo2");
            }
        }
        public string BranchBankName2
        {
            get
            {
                return branchBankName2;
            }
            set
            {
                branchBankName2 = value;
                FirePropertyChanged("BranchBankName2");
            }
        }
        public string BranchDetails2
        {
            get
            {
                return branchDetails2;
            }
            set
            {
                branchDetails2 = value;
                FirePropertyChanged("BranchDetails2");
            }
        }
        public string BranchAccountNo3
        {
            get
            {
                return branchAccountNo3;
            }
            set
            {
                branchAccountNo3 = value;
                FirePropertyChanged("BranchAccountNo3");
            }
        }
        public string BranchBankName3
        {
            get
            {
                return branchBankName3;
            }
            set
            {
                branchBankName3 = value;
                FirePropertyChanged("BranchBankName3");
            }
        }
        public string BranchDetails3
        {
            get
            {
                return branchDetails3;
            }
            set
            {
                branchDetails3 = value;
                FirePropertyChanged("BranchDetails3");
            }
        }
        /// <summary>
        /// Kept non-null by its own handler branch and otherwise has no dependent logic.
        /// </summary>
        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }
        /// <summary>
        /// Can be assigned directly or by GetPartyWiseCurrencies after a Party change. Either way
        /// it fetches a new exchange rate and then refreshes the symbol and country.
        /// </summary>
        public CommonMstData Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                FirePropertyChanged("Currency");
            }
        }
        /// <summary>
        /// Stored and notified only.
        /// </summary>
        public string LastVNo
        {
            get
            {
                return lastVno;
            }
            set
            {
                lastVno = value;
                FirePropertyChanged("LastVNo");
            }
        }
        /// <summary>
        /// No dependent logic here. Changing it does not refresh the lines from this class.
        /// </summary>
        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }        
        /// <summary>
        /// This and the next two voucher numbering setters raise no change notification. Bound
        /// controls do not refresh when code assigns them.
        /// </summary>
        public string VoucherSeries
        {
            get
            {
                return voucherSeries;
            }
            set
            {
                voucherSeries = value;
            }
        }
        public int VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
            }
        }
        public string VoucherSeriesNo
        {
            get
            {
                return voucherSeriesNo;
            }
            set
            {
                voucherSeriesNo = value;
            }
        }
        public DateTime Date
        {
            get
            {
                // A stored date that falls on today comes back as the current clock time, so
                // repeated reads during one day differ and the exchange rate lookup gets the live
                // time. Any other day comes back as stored, including a bill opened before
                // midnight and read after it.
                if (date.Date == DateTime.Now.Date)
                {
                    return DateTime.Now;
                }
                else return date;
            }
            // The assigned value is stored with its time of day. Each assignment leads to at least
            // one exchange rate lookup, and to two when PriceList was null, because of the nested
            // PriceList notification.
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        public string DateAsString
        {
            get
            {
                // Formats the stored field, not the Date getter, so the text is the stored day
                // even when the getter substitutes the current time.
                return date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Gives the same text as DateAsString.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            // Formats the stored field, as DateAsString does.
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Day first, then month and four-digit year, hyphen separated. DateAsMMddyyyy puts the
        /// month first.
        /// </summary>
        public string DateAsddMMyyyy
        {
            // Formats the stored field, not the getter's substituted clock time.
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }
        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }
        /// <summary>
        /// One Branch assignment raises 26 further notifications as the branch fields are reloaded:
        /// 10 address, 7 registration and 9 bank. If the assigned value is null, a nested Branch
        /// notification with the empty instance repeats that work.
        /// </summary>
        public CommonMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        /// <summary>
        /// Replaced from the branch address record on each Branch change.
        /// </summary>
        public string BranchAddress1
        {
            get
            {
                return branchAddress1;
            }
            set
            {
                branchAddress1 = value;
                FirePropertyChanged("BranchAddress1");
            }
        }
        public string BranchAddress2
        {
            get
            {
                return branchAddress2;
            }
            set
            {
                branchAddress2 = value;
                FirePropertyChanged("BranchAddress2");
            }
        }
        public string BranchAddress3
        {
            get
            {
                return branchAddress3;
            }
            set
            {
                branchAddress3 = value;
                FirePropertyChanged("BranchAddress3");
            }
        }
        public string BranchCity
        {
            get
            {
                return branchCity;
            }
            set
            {
                branchCity = value;
                FirePropertyChanged("BranchCity");
            }
        }
        public string BranchMobileNo
        {
            get
            {
                return branchMobileNo;
            }
            set
            {
                branchMobileNo = value;
                FirePropertyChanged("BranchMobileNo");
            }
        }
        public string BranchPIN
        {
            get
            {
                return branchPIN;
            }
            set
            {
                branchPIN = value;
                FirePropertyChanged("BranchPIN");
            }
        }
        public string BranchOfficeNo
        {
            get
            {
                return branchOfficeNo;
            }
            set
            {
                branchOfficeNo = value;
                FirePropertyChanged("BranchOfficeNo");
            }
        }
        public string BranchResidenceNo
        {
            get
            {
                return branchResidenceNo;
            }
            set
            {
                branchResidenceNo = value;
                FirePropertyChanged("BranchResidenceNo");
            }
        }
        /// <summary>
        /// Comes from the ContactPerson of the branch address record.
        /// </summary>
        public string BranchContactPerson
        {
            get
            {
                return branchContactPerson;
            }
            set
            {
                branchContactPerson = value;
                FirePropertyChanged("BranchContactPerson");
            }
        }
        public string BranchEmail
        {
            get
            {
                return branchEmail;
            }
            set
            {
                branchEmail = value;
                FirePropertyChanged("BranchEmail");
            }
        }
        /// <summary>
        /// Replaced from the branch registration record whenever Branch changes.
        /// </summary>
        public string BranchPAN
        {
            get
            {
                return branchPAN;
            }
            set
            {
                branchPAN = value;
                FirePropertyChanged("BranchPAN");
            }
        }
        public string BranchTIN
        {
            get
            {
                return branchTIN;
            }
            set
            {
                branchTIN = value;
                FirePropertyChanged("BranchTIN");
            }
        }
        public string BranchGST
        {
            get
            {
                return branchGST;
            }
            set
            {
                branchGST = value;
                FirePropertyChanged("BranchGST");
            }
        }
        public string BranchCST
        {
            get
            {
                return branchCST;
            }
            set
            {
                branchCST = value;
                FirePropertyChanged("BranchCST");
            }
        }
        public string BranchLicenceNo
        {
            get
            {
                return branchLicenceNo;
            }
            set
            {
                branchLicenceNo = value;
                FirePropertyChanged("BranchLicenceNo");
            }
        }
        public string BranchCENo
        {
            get
            {
                return branchCENo;
            }
            set
            {
                branchCENo = value;
                FirePropertyChanged("BranchCENo");
            }
        }
        public string BranchCEDivision
        {
            get
            {
                return branchCEDivision;
            }
            set
            {
                branchCEDivision = value;
                FirePropertyChanged("BranchCEDivision");
            }
        }
        /// <summary>
        /// Kept non-null by its own handler branch. No details are loaded for it.
        /// </summary>
        public CommonMstData Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }
        /// <summary>
        /// One Party assignment raises 18 further notifications: PartyName, the 10 address fields
        /// and the 7 registration fields. When the party's preferences name a currency and the
        /// option is enabled, the Currency, ExchangeRate and currency text notifications follow.
        /// </summary>
        public CommonMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }
        /// <summary>
        /// Copied from Party.Name on each party change. Editing it here does not rename the
        /// selected Party.
        /// </summary>
        public string PartyName
        {
            get
            {
                return partyName;
            }
            set
            {
                partyName = value;
                FirePropertyChanged("PartyName");
            }
        }
        /// <summary>
        /// Replaced from the party address record on each Party change, including with empty text.
        /// </summary>
        public string PartyAddress1
        {
            get
            {
                return partyAddress1;
            }
            set
            {
                partyAddress1 = value;
                FirePropertyChanged("PartyAddress1");
            }
        }
        public string PartyAddress2
        {
            get
            {
                return partyAddress2;
            }
            set
            {
                partyAddress2 = value;
                FirePropertyChanged("PartyAddress2");
            }
        }
        public string PartyAddress3
        {
            get
            {
                return partyAddress3;
            }
            set
            {
                partyAddress3 = value;
                FirePropertyChanged("PartyAddress3");
            }
        }
        public string PartyCity
        {
            get
            {
                return partyCity;
            }
            set
            {
                partyCity = value;
                FirePropertyChanged("PartyCity");
            }
        }
        public string PartyMobileNo
        {
            get
            {
                return partyMobileNo;
            }
            set
            {
                partyMobileNo = value;
                FirePropertyChanged("PartyMobileNo");
            }
        }
        public string PartyPIN
        {
            get
            {
                return partyPIN;
            }
            set
            {
                partyPIN = value;
                FirePropertyChanged("PartyPIN");
            }
        }
        public string PartyOfficeNo
        {
            get
            {
                return partyOfficeNo;
            }
            set
            {
                partyOfficeNo = value;
                FirePropertyChanged("PartyOfficeNo");
            }
        }
        public string PartyResidenceNo
        {
            get
            {
                return partyResidenceNo;
            }
            set
            {
                partyResidenceNo = value;
                FirePropertyChanged("PartyResidenceNo");
            }
        }
        public string PartyContactPerson
        {
            get
            {
                return partyContactPerson;
            }
            set
            {
                partyContactPerson = value;
                FirePropertyChanged("PartyContactPerson");
            }
        }
        public string PartyEmail
        {
            get
            {
                return partyEmail;
            }
            set
            {
                partyEmail = value;
                FirePropertyChanged("PartyEmail");
            }
        }
        /// <summary>
        /// Replaced from the party registration record on each Party change.
        /// </summary>
        public string PartyPAN
        {
            get
            {
                return partyPAN;
            }
            set
            {
                partyPAN = value;
                FirePropertyChanged("PartyPAN");
            }
        }
        public string PartyTIN
        {
            get
            {
                return partyTIN;
            }
            set
            {
                partyTIN = value;
                FirePropertyChanged("PartyTIN");
            }
        }
        public string PartyGST
        {
            get
            {
                return partyGST;
            }
            set
            {
                partyGST = value;
                FirePropertyChanged("PartyGST");
            }
        }
        public string PartyCST
        {
            get
            {
                return partyCST;
            }
            set
            {
                partyCST = value;
                FirePropertyChanged("PartyCST");
            }
        }
        public string PartyLicenceNo
        {
            get
            {
                return partyLicenceNo;
            }
            set
            {
                partyLicenceNo = value;
                FirePropertyChanged("PartyLicenceNo");
            }
        }
        public string PartyCENo
        {
            get
            {
                return partyCENo;
            }
            set
            {
                partyCENo = value;
                FirePropertyChanged("PartyCENo");
            }
        }
        public string PartyCEDivision
        {
            get
            {
                return partyCEDivision;
            }
            set
            {
                partyCEDivision = value;
                FirePropertyChanged("PartyCEDivision");
            }
        }
        /// <summary>
        /// Assigning it re-applies the round-off account through the view model and then sets every
        /// line's SalesAccount. With three lines that means three line assignments.
        /// </summary>
        public CommonMstData SalesAccount
        {
            get
            {
                return salesAccount;
            }
            set
            {
                salesAccount = value;
                FirePropertyChanged("SalesAccount");
            }
        }
        /// <summary>
        /// Kept non-null by its own handler branch. No lines are updated, unlike SalesAccount.
        /// </summary>
        public CommonMstData VATAccount
        {
            get
            {
                return vatAccount;
            }
            set
            {
                vatAccount = value;
                FirePropertyChanged("VATAccount");
            }
        }
        /// <summary>
        /// Kept non-null by its own handler branch only.
        /// </summary>
        public CommonMstData CSTAccount
        {
            get
            {
                return cstAccount;
            }
            set
            {
                cstAccount = value;
                FirePropertyChanged("CSTAccount");
            }
        }
        /// <summary>
        /// May also be set through the view model's SetRoundoffAccountByLoginUserSession, which
        /// each SalesAccount change calls.
        /// </summary>
        public CommonMstData RoundoffAccount
        {
            get
            {
                return roundoffAccount;
            }
            set
            {
                roundoffAccount = value;
                FirePropertyChanged("RoundoffAccount");
            }
        }
        public CommonMstData CashAccount
        {
            get
            {
                return cashAccount;
            }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }
        public CommonMstData CardAccount
        {
            get
            {
                return cardAccount;
            }
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }
        /// <summary>
        /// Any assignment calls SetTaxRates on every line, whatever the new Id. A null assignment
        /// does this once for the nested empty instance and once more afterwards, so four lines get
        /// eight calls.
        /// </summary>
        public CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }
        /// <summary>
        /// A null here becomes an empty instance, and the tax and exchange rate refresh then runs
        /// for the empty price list.
        /// </summary>
        public CommonMstData PriceList
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        /// <summary>
        /// Free text with no dependent logic.
        /// </summary>
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        #endregion

        #region ***** Constructors *****

        /// <summary>
        /// Keeps the view model to reach its line list and header. Both helpers are created per
        /// record and serve the master data and exchange rate lookups.
        /// </summary>
        public AdvancedPOSHeaderData(AdvancedPOSViewModel viewModel)
        {
            // The handler reads _bodyDataSource and _headerData through this reference. A view
            // model is needed before any dependent branch runs.
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }

        #endregion
        #region ***** Event and Events Invoker Methods *****

        /// <summary>
        /// Subscribers run synchronously inside each setter. Any setter called from a subscriber
        /// re-enters FirePropertyChanged before the original assignment's dependent steps have
        /// finished.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        // Invoked whenever a property value changed
        private void FirePropertyChanged(string propertyName)
        {
            // Every dependent update below runs only when at least one handler is attached.
            // Assigning Branch, Party, Currency or Date before the record is bound therefore loads
            // no details, refreshes no rates and leaves null values in place.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no dependent branch.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Listeners hear of the change before the dependent updates below run. A
                    // handler for "Currency" or "Date" still reads the previous ExchangeRate and
                    // gets a separate "ExchangeRate" notification afterwards.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // A new bill date and a new price list both trigger the tax rate and exchange
                    // rate refresh below. A null PriceList is swapped for an empty one even when
                    // only the date changed.
                    if (propertyName == "Date" || propertyName == "PriceList")
                    {
                        // Each null guard assigns through the property setter, which re-enters
                        // this method for the same name. Subscribers see two notifications, first
                        // with null and then with the empty instance, and the branch's work runs
                        // once in the nested call and again after it returns.
                        if (this.PriceList == null)
                        {
                            this.PriceList = new CommonMstData();
                        }
                        // Rates are refreshed only when a tax class with a positive Id is chosen
                        // and the view model's line list exists. Within the list, only lines
                        // carrying a product with a positive Id are touched.
                        if (this.TaxClass != null && TaxClass.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                            // Only lines whose product has a positive Id are refreshed here. Lines
                            // without a product keep their current tax rates.
                            foreach (AdvancedPOSBodyData rec in _viewModel._bodyDataSource)
                            {
                                if (rec.Product != null && rec.Product.Id > 0)
                                {
                                    rec.SetTaxRates();
                                }
                            }
                        }
                        // Currency and ExchangeRateType are read without a null check. Their own
                        // branches replace null with an empty instance, which keeps them non-null
                        // while a handler is attached.
                        this.ExchangeRate = lh.GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                    }
                    // These single-name branches only keep the reference non-null. The nested
                    // setter call raises a second notification, this time with the empty instance.
                    if (propertyName == "Executive")
                    {
                        if (this.Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }
                    if (propertyName == "Scheme")
                    {
                        if (this.Scheme == null)
                        {
                            this.Scheme = new CommonMstData();
                        }
                    }
                    if (propertyName == "DiscStructure")
                    {
                        if (this.DiscStructure == null)
                        {
                            this.DiscStructure = new CommonMstData();
                        }
                    }
                    if (propertyName == "LoyalityAccount")
                    {
                        if (this.LoyalityAccount == null)
                        {
                            this.LoyalityAccount = new CommonMstData();
                        }
                    }
                    if (propertyName == "CouponAccount")
                    {
                        if (this.CouponAccount == null)
                        {
                            this.CouponAccount = new CommonMstData();
                        }
                    }
                    // A null TaxClass is replaced first. The nested call for the empty instance
                    // already refreshes every line, so in that case lines are refreshed twice.
                    if (propertyName == "TaxClass")
                    {
                        if (this.TaxClass == null)
                        {
                            this.TaxClass = new CommonMstData();
                        }
                        // After the guard above, TaxClass is non-null, so this condition depends
                        // only on the line list being present.
                        if (this.TaxClass != null && _viewModel._bodyDataSource != null)
                        {
                            // Select is lazy, and the ToList call is what makes SetTaxRates run on
                            // each line; without it no line would be refreshed. Unlike the Date
                            // and PriceList branch, this reaches every line, whether or not it has
                            // a product and whatever the tax class Id.
                            List<AdvancedPOSBodyData> list = _viewModel._bodyDataSource.Select(x => { x.SetTaxRates(); return x; }).ToList();
                        }
                    }
                    if (propertyName == "Branch")
                    {
                        if (this.Branch == null)
                        {
                            this.Branch = new CommonMstData();
                        }
                        // The three lookups run even for an empty branch with Id 0. The setters
                        // below read members of the results without a null check, so the helper
                        // must return an object for every Id.
                        AccountAddressData adrData = _mph.GetMstAddressDataByGivenId(this.Branch.Id);
                        AccountRegistrationInfoData regData = _mph.GetMstRegistrationInfoDataByGivenId(this.Branch.Id);
                        AccountBankInfoData bankData = _mph.GetMstBankInfoDataByGivenId(this.Branch.Id);

                        // All three lookups finish before the first field is written, so
                        // subscribers of the branch fields never see a half-loaded branch mixed
                        // with pending lookups.
                        this.SetBranchAddressData(adrData);
                        this.SetBranchRegistrationInfoData(regData);
                        this.SetBranchBankInfoData(bankData);
                    }
                    if (propertyName == "Location")
                    {
                        if (this.Location == null)
                        {
                            this.Location = new CommonMstData();
                        }
                    }
                    if (propertyName == "StorageBin")
                    {
                        if (this.StorageBin == null)
                        {
                            this.StorageBin = new CommonMstData();
                        }
                    }
                    if (propertyName == "CSTAccount")
                    {
                        if (this.CSTAccount == null)
                        {
                            this.CSTAccount = new CommonMstData();
                        }
                    }
                    // Party details follow the same pattern as Branch. All lookups finish first,
                    // and the setters run afterwards in a fixed order.
                    if (propertyName == "Party")
                    {
                        if (this.Party == null)
                        {
                            this.Party = new CommonMstData();
                        }
                        // Address goes in before registration info and currencies.
                        // GetPartyWiseCurrencies may then replace Currency, which in turn
                        // refreshes ExchangeRate and the currency symbol and country.
                        AccountPreferencesData prefData = _mph.GetMstAccountPreferencesDataByGivenId(this.Party.Id);
                        AccountAddressData adrData = _mph.GetMstAddressDataByGivenId(this.Party.Id);
                        AccountAddressData delAdrData = _mph.GetMstDeliveryAddressDataByGivenId(this.Party.Id);
                        AccountRegistrationInfoData regData = _mph.GetMstRegistrationInfoDataByGivenId(this.Party.Id);

                        this.SetPartyAddressData(adrData);
                        this.SetPartyRegistrationInfoData(regData);
                        // The preferences loaded above are passed in. The method itself checks the
                        // Party on _viewModel._headerData, not on this instance.
                        this.GetPartyWiseCurrencies(prefData);
                    }
                    if (propertyName == "SalesAccount")
                    {
                        if (this.SalesAccount == null)
                        {
                            this.SalesAccount = new CommonMstData();
                        }
                        // Runs before the lines are updated, even when the line list is null or
                        // empty.
                        _viewModel.SetRoundoffAccountByLoginUserSession();
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            // Runs only when the line list has at least one entry. ToList forces
                            // the lazy Select so that each line's SalesAccount is actually set to
                            // the header's value.
                            List<AdvancedPOSBodyData> list = _viewModel._bodyDataSource.Select(x => { x.SalesAccount = this.SalesAccount; return x; }).ToList();
                        }
                    }
                    if (propertyName == "VATAccount")
                    {
                        if (this.VATAccount == null)
                        {
                            this.VATAccount = new CommonMstData();
                        }
                    }
                    if (propertyName == "VoucherType")
                    {
                        if (this.VoucherType == null)
                        {
                            this.VoucherType = new CommonMstData();
                        }
                    }
                    if (propertyName == "RoundoffAccount")
                    {
                        if (this.RoundoffAccount == null)
                        {
                            this.RoundoffAccount = new CommonMstData();
                        }
                    }
                    if (propertyName == "CashAccount")
                    {
                        if (this.CashAccount == null)
                        {
                            this.CashAccount = new CommonMstData();
                        }
                    }
                    if (propertyName == "CardAccount")
                    {
                        if (this.CardAccount == null)
                        {
                            this.CardAccount = new CommonMstData();
                        }
                    }
                    if (propertyName == "Agent")
                    {
                        if (this.Agent == null)
                        {
                            this.Agent = new CommonMstData();
                        }
                    }
                    if (propertyName == "Transporter")
                    {
                        if (this.Transporter == null)
                        {
                            this.Transporter = new CommonMstData();
                        }
                    }
                    if (propertyName == "Division")
                    {
                        if (this.Division == null)
                        {
                            this.Division = new CommonMstData();
                        }
                    }
                    // A null type becomes an empty instance before the lookup, because the lookup
                    // reads its Id.
                    if (propertyName == "ExchangeRateType")
                    {
                        if (this.ExchangeRateType == null)
                        {
                            this.ExchangeRateType = new CommonMstData();
                        }
                        // The rate is fetched again for the current Currency and Date whenever the
                        // rate type changes. With an empty type the lookup receives Id 0.
                        this.ExchangeRate = lh.GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                    }
                    if (propertyName == "Currency")
                    {
                        // The guard must come before the lookup below, which reads Currency.Id.
                        if (this.Currency == null)
                        {
                            this.Currency = new CommonMstData();
                        }
                        // The exchange rate is looked up before symbol and country are refreshed.
                        // Handlers therefore see ExchangeRate change before CurrencyCountry and
                        // CurrencySymbol.
                        this.ExchangeRate = lh.GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                        // Runs after the new rate is stored, so a failure here does not undo the
                        // rate change.
                        this.GetCurrencyProperties();
                    }
                }
            }
        }
        // Sets Branch Address Details
        private void SetBranchAddressData(AccountAddressData addressData)
        {
            // addressData must not be null. Each field is replaced outright.
            this.BranchAddress1 = addressData.Address1;
            this.BranchAddress2 = addressData.Address2;
            this.BranchAddress3 = addressData.Address3;
            this.BranchCity = addressData.City;
            this.BranchMobileNo = addressData.MobileNo;
            this.BranchPIN = addressData.PIN;
            this.BranchOfficeNo = addressData.OfficeNo;
            this.BranchResidenceNo = addressData.ResidenceNo;
            this.BranchContactPerson = addressData.ContactPerson;
            this.BranchEmail = addressData.Email;
        }
        // Sets Branch Registration Information Data
        private void SetBranchRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            // registrationInfoData must not be null. Each assignment raises its own change
            // notification.
            this.BranchPAN = registrationInfoData.PAN;
            this.BranchTIN = registrationInfoData.TIN;
            this.BranchGST = registrationInfoData.GST;
            this.BranchCST = registrationInfoData.CST;
            this.BranchLicenceNo = registrationInfoData.LicenceNo;
            this.BranchCENo = registrationInfoData.CENo;
            this.BranchCEDivision = registrationInfoData.CEDivision;
        }
        // Sets Branch Bank Information Data 
        private void SetBranchBankInfoData(AccountBankInfoData bankInfoData)
        {
            // Slot numbers stay aligned: account, bank name and branch details 1 to 3 come from
            // the matching slots of the bank record.
            this.BranchAccountNo1 = bankInfoData.AccountNo1;
            this.BranchAccountNo2 = bankInfoData.AccountNo2;
            this.BranchAccountNo3 = bankInfoData.AccountNo3;
            this.BranchBankName1 = bankInfoData.BankName1;
            this.BranchBankName2 = bankInfoData.BankName2;
            this.BranchBankName3 = bankInfoData.BankName3;
            this.BranchDetails1 = bankInfoData.BranchDetails1;
            this.BranchDetails2 = bankInfoData.BranchDetails2;
            this.BranchDetails3 = bankInfoData.BranchDetails3;
        }
        // Sets Party Address Details
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            // The name comes from the selected Party, not the address record; the null guard in
            // the Party branch keeps Party non-null here.
            this.PartyName = this.Party.Name;
            // addressData must not be null. Each field is replaced outright, so a blank address
            // line on the new party clears the old one.
            this.PartyAddress1 = addressData.Address1;
            this.PartyAddress2 = addressData.Address2;
            this.PartyAddress3 = addressData.Address3;
            this.PartyCity = addressData.City;
            this.PartyMobileNo = addressData.MobileNo;
            this.PartyPIN = addressData.PIN;
            this.PartyOfficeNo = addressData.OfficeNo;
            this.PartyResidenceNo = addressData.ResidenceNo;
            this.PartyContactPerson = addressData.ContactPerson;
            this.PartyEmail = addressData.Email;
        }
        // Set Party Registration Information Data
        private void SetPartyRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            // registrationInfoData must not be null. The party registration fields are overwritten
            // even with empty values, so nothing from a previously selected party survives.
            this.PartyPAN = registrationInfoData.PAN;
            this.PartyTIN = registrationInfoData.TIN;
            this.PartyGST = registrationInfoData.GST;
            this.PartyCST = registrationInfoData.CST;
            this.PartyLicenceNo = registrationInfoData.LicenceNo;
            this.PartyCENo = registrationInfoData.CENo;
            this.PartyCEDivision = registrationInfoData.CEDivision;
        }
        // Gets Currency Related Properties 
        public void GetCurrencyProperties()
        {
            // Only a currency with a positive Id is looked up. Clearing the currency, or a lookup
            // that finds no row, leaves the previous symbol and country in place.
            if (this.Currency.Id > 0)
            {
                // A fresh helper is created for each call instead of reusing lh. This method can
                // also be called directly, but it needs Currency to be non-null.
                ListHelper lHelper = new ListHelper();
                DataRow dr = lHelper.GetCurrencyProperties(this.Currency.Id);
                if (dr != null)
                {
                    // Indexing a column the row lacks throws. A DBNull value becomes an empty
                    // string through ToString.
                    CurrencyCountry = dr["CurrencyCountry"].ToString();
                    // Written after CurrencyCountry, so subscribers see the country change first.
                    CurrencySymbol = dr["CurrencySymbol"].ToString();
                }
            }
        }
        // Gets Party Wise Home Currencies
        public void GetPartyWiseCurrencies(AccountPreferencesData accountPreferencesdata)
        {
            // Takes effect only when party-wise currencies are enabled for the logged-in user, a
            // party with a positive Id is selected on the view model's header, and its preferences
            // name a currency with a positive Id. In every other case Currency stays as it is.
            if (LoginUserOptions.EnablePartyWiseCurrencies == true)
            {
                // This reads the view model's header object. When that object is this record, the
                // check sees the Party that was just assigned.
                if (_viewModel._headerData.Party != null)
                {
                    // The Id check keeps the empty party left by the null guard from overriding
                    // the currency.
                    if (_viewModel._headerData.Party.Id > 0)
                    {
                        // accountPreferencesdata itself is read without a null check once the
                        // option is on and a party is set.
                        if (accountPreferencesdata.Currency != null)
                        {
                            if (accountPreferencesdata.Currency.Id > 0)
                            {
                                // Assigning Currency raises its change notification, which fetches
                                // the exchange rate and the currency symbol and country again.
                                _viewModel._headerData.Currency = accountPreferencesdata.Currency;
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
