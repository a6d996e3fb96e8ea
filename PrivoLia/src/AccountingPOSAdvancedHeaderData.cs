/*
 * Holds the header of a point-of-sale sales voucher as bindable properties and keeps dependent
 * data in line as those properties change. Most setters store their value and call
 * FirePropertyChanged. That method raises PropertyChanged and then, by property name, may replace
 * a null master reference with an empty one, recompute the exchange rate, or reload branch or
 * party details through MasterPropertiesHelper. It can also push tax rates, discount rates,
 * available quantities and the sales account into the rows of the owning view model's
 * _bodyDataSource. Those reactions assign further properties, so one assignment can cascade into
 * several nested notifications.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.ComponentModel;

namespace PrivoLia
{
    #region AccountingPOSAdvancedHeaderData

    /// <summary>
    /// Exposes each voucher header field for data binding. The constructor ties an instance to its
    /// owning view model. Notifying setters funnel into one name-based handler, so header fields
    /// and body rows are updated right after each assignment rather than by an explicit refresh
    /// call.
    /// </summary>
    public class AccountingPOSAdvancedHeaderData : INotifyPropertyChanged
    {

        #region Member Variables

        /// <summary>
        /// Owning view model, set once in the constructor. The change handler reads and rewrites
        /// its _bodyDataSource rows and its discMember text. It also calls
        /// SetPartyWisePriceListsBasedDiscRate and SetRoundoffAccountByLoginUserSession on it, so
        /// every reaction that touches the body dereferences this reference.
        /// </summary>
        private AccountingPOSAdvancedViewModel _viewModel;

        /// <summary>
        /// Master-data helper used by the Branch and Party reactions. It loads address, delivery
        /// address, registration, bank and preference records keyed by the selected account's Id.
        /// </summary>
        private PrivoLia.MasterPropertiesHelper _mph;

        /// <summary>
        /// Shared list helper for exchange rate lookups, used whenever Date, PriceList, Currency or
        /// ExchangeRateType changes; GetCurrencyProperties builds its own local instance instead of
        /// using this one.
        /// </summary>
        private TalleTor.Helpers.ListHelper lh;

        /// <summary>
        /// Backing value of Date, defaulting to the moment of construction. The Date getter can
        /// return the current time in place of it, but DateAsString and the other formatted date
        /// properties read this field directly.
        /// </summary>
        private DateTime date = DateTime.Now;

        /// <summary>
        /// Selected branch. The balance refresh is called with this field's Id and location's Id,
        /// so it must be non-null whenever the Branch, Location or StorageBin reaction runs;
        /// assigning null to Branch gets replaced by an empty instance.
        /// </summary>
        private PrivoLia.CommonMstData branch = new PrivoLia.CommonMstData();

        /// <summary>
        /// Branch address lines, filled by SetBranchAddressData from the lookup made in the Branch
        /// reaction; they reflect the branch selected by the most recent Branch assignment.
        /// </summary>
        private string branchAddress1 = string.Empty;
        private string branchAddress2 = string.Empty;
        private string branchAddress3 = string.Empty;

        /// <summary>
        /// First of three bank slots for the branch; each slot's account number, bank name and
        /// branch details are taken together from one bank info record in SetBranchBankInfoData.
        /// </summary>
        private string branchAccountNo1 = string.Empty;
        private string branchBankName1 = string.Empty;
        private string branchDetails1 = string.Empty;

        private string branchAccountNo2 = string.Empty;
        private string branchBankName2 = string.Empty;
        private string branchDetails2 = string.Empty;

        private string branchAccountNo3 = string.Empty;
        private string branchBankName3 = string.Empty;
        private string branchDetails3 = string.Empty;

        /// <summary>
        /// Alternate branch contact details, copied by SetBranchAddressData along with the main
        /// ones.
        /// </summary>
        private string branchAltMobileNo = string.Empty;
        private string branchAltEmail = string.Empty;

        /// <summary>
        /// Branch country from the address record.
        /// </summary>
        private string branchCountry = string.Empty;

        /// <summary>
        /// City through e-mail come from the branch address record, while PAN through CE division
        /// come from SetBranchRegistrationInfoData.
        /// </summary>
        private string branchCity = string.Empty;
        private string branchPIN = string.Empty;
        private string branchMobileNo = string.Empty;
        private string branchOfficeNo = string.Empty;
        private string branchResidenceNo = string.Empty;
        private string branchContactPerson = string.Empty;
        private string branchEmail = string.Empty;
        private string branchPAN = string.Empty;
        private string branchTIN = string.Empty;
        private string branchGST = string.Empty;
        private string branchCST = string.Empty;
        private string branchLicenceNo = string.Empty;
        private string branchCENo = string.Empty;
        private string branchCEDivision = string.Empty;

        /// <summary>
        /// Selected location. Its Id and the branch Id must both be positive before available
        /// quantities in the body are recalculated.
        /// </summary>
        private PrivoLia.CommonMstData location = new PrivoLia.CommonMstData();

        /// <summary>
        /// Selected party account. Assigning it loads preferences, address and registration data
        /// keyed by its Id and copies its Name, Code and Description into the party text fields.
        /// </summary>
        private PrivoLia.CommonMstData party = new PrivoLia.CommonMstData();

        /// <summary>
        /// Party display fields written by SetPartyAddressData and SetPartyRegistrationInfoData.
        /// Their names have no reaction in the handler, so changing one only raises its own
        /// notification.
        /// </summary>
        private string partyName = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyAddress3 = string.Empty;
        private string partyCity = string.Empty;
        private string partyPIN = string.Empty;
        private string partyMobileNo = string.Empty;
        private string partyOfficeNo = string.Empty;
        private string partyResidenceNo = string.Empty;
        private string partyContactPerson = string.Empty;
        private string partyEmail = string.Empty;
        private string partyPAN = string.Empty;
        private string partyTIN = string.Empty;
        private string partyGST = string.Empty;
        private string partyCST = string.Empty;
        private string partyLicenceNo = string.Empty;
        private string partyCENo = string.Empty;
        private string partyCEDivision = string.Empty;

        /// <summary>
        /// Posting accounts for the voucher. A SalesAccount change is copied to every body row and
        /// first asks the view model to refresh the roundoff account; VAT and CST changes only
        /// guard against null.
        /// </summary>
        private PrivoLia.CommonMstData salesAccount = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData vatAccount = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData cstAccount = new PrivoLia.CommonMstData();

        /// <summary>
        /// Roundoff account; its reaction only replaces a null value with an empty instance.
        /// </summary>
        private PrivoLia.CommonMstData roundoffAccount = new PrivoLia.CommonMstData();

        /// <summary>
        /// Cash and card accounts; their reactions only keep them non-null.
        /// </summary>
        private PrivoLia.CommonMstData cashAccount = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData cardAccount = new PrivoLia.CommonMstData();

        /// <summary>
        /// Tax class and price list. A TaxClass change recomputes tax rates on all body rows, and a
        /// PriceList change runs the same path as a Date change, including the exchange rate and
        /// discount refresh.
        /// </summary>
        private PrivoLia.CommonMstData taxClass = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData priceList = new PrivoLia.CommonMstData();

        /// <summary>
        /// Sales executive, kept non-null by its reaction.
        /// </summary>
        private PrivoLia.CommonMstData executive = new PrivoLia.CommonMstData();

        private string remarks = string.Empty;

        /// <summary>
        /// Inclusive flag; it is stored and notified, and nothing in this class reads it.
        /// </summary>
        private bool inclusive = false;

        /// <summary>
        /// Last voucher number, kept as text and notified as LastVNo.
        /// </summary>
        private string lastVno = string.Empty;

        /// <summary>
        /// Voucher numbering values. VoucherSeriesNo, VoucherNo and VoucherSeries set them without
        /// raising PropertyChanged, so bound views do not refresh when they change.
        /// </summary>
        private string voucherSeriesNo = string.Empty;

        private int voucherNo = 0;
        private string voucherSeries = string.Empty;

        /// <summary>
        /// Selected currency. Changing it recomputes ExchangeRate and reloads CurrencySymbol and
        /// CurrencyCountry.
        /// </summary>
        private PrivoLia.CommonMstData currency = new PrivoLia.CommonMstData();

        /// <summary>
        /// Storage bin whose Id is passed to the product balance lookup and compared with EditBinId
        /// to decide whether pending raised quantities are added back.
        /// </summary>
        private PrivoLia.CommonMstData storageBin = new PrivoLia.CommonMstData();

        /// <summary>
        /// Voucher type, kept non-null by its reaction.
        /// </summary>
        private PrivoLia.CommonMstData voucherType = new PrivoLia.CommonMstData();

        /// <summary>
        /// Invoice and reference bill dates are held as strings, unlike Date and LRDate, so no
        /// formatting or parsing happens for them here.
        /// </summary>
        private string invDate = string.Empty;

        private string invRefBillDate = string.Empty;

        private string invRefBillNo = string.Empty;

        /// <summary>
        /// Name recorded as the transacting user, stored and notified only.
        /// </summary>
        private string transactedUser = string.Empty;

        private string voucherSeriesText = string.Empty;

        /// <summary>
        /// Manual voucher value held as an int and notified on change.
        /// </summary>
        private int manualVoucher = 0;

        /// <summary>
        /// Conversion rate for the voucher currency, starting at 1. It is replaced by
        /// ListHelper.GetExchangeRate whenever Date, PriceList, Currency or ExchangeRateType is
        /// assigned.
        /// </summary>
        private decimal exchangeRate = 1;
        private PrivoLia.CommonMstData exchangeRateType = new PrivoLia.CommonMstData();

        /// <summary>
        /// Filled by GetCurrencyProperties from the currency lookup row. They are left unchanged
        /// when the currency Id is not positive or no row comes back.
        /// </summary>
        private string currencySymbol = string.Empty;
        private string currencyCountry = string.Empty;

        private string lrNo = string.Empty;

        /// <summary>
        /// Coupon account, kept non-null by its reaction.
        /// </summary>
        private PrivoLia.CommonMstData couponAccount = new PrivoLia.CommonMstData();

        /// <summary>
        /// Division, kept non-null by its reaction.
        /// </summary>
        private PrivoLia.CommonMstData division = new PrivoLia.CommonMstData();

        /// <summary>
        /// Bin Id with special handling in the balance refresh: when StorageBin.Id equals it, each
        /// row's PendingRaisedQty is added onto the looked-up balance.
        /// </summary>
        private long editBinId = 0;

        /// <summary>
        /// Barcode text for the header entry, stored and notified only.
        /// </summary>
        private string barcode = string.Empty;

        /// <summary>
        /// Figures of the previous bill, each stored and notified without further reaction.
        /// </summary>
        private decimal lastBillValue = 0.00M;
        private decimal lastTotalQty = 0.00M;
        private decimal lastBillRefund = 0.00M;

        /// <summary>
        /// Product currently being entered in the header, with its rate and net amount. A
        /// ProductRate change stops early in the handler and only raises its notification.
        /// </summary>
        private decimal productRate = 0.00M;
        private decimal productNet = 0.00M;
        private PrivoLia.CommonMstData product = new PrivoLia.CommonMstData();

        private string imagePath = String.Empty;

        private string mrvNo = string.Empty;

        private string invoiceNo = string.Empty;

        /// <summary>
        /// Referenced invoice number held as an int, unlike the text InvoiceNo.
        /// </summary>
        private int againstInvNo = 0;

        /// <summary>
        /// Entry quantity and available stock for the header product; neither is recomputed by the
        /// balance refresh, which writes body rows only.
        /// </summary>
        private decimal qty = 0.00M;
        private decimal availableQty = 0.00M;

        /// <summary>
        /// Loyalty account, kept non-null by its reaction.
        /// </summary>
        private PrivoLia.CommonMstData loyalityAccount = new PrivoLia.CommonMstData();

        /// <summary>
        /// Customer details typed at the counter; each is a plain notified value with no reaction.
        /// </summary>
        private string customer = string.Empty;

        private string mobileNo = string.Empty;

        private string email = string.Empty;

        /// <summary>
        /// Customer date of birth, defaulting to the construction time; DOBAsString formats this
        /// field.
        /// </summary>
        private DateTime dob = DateTime.Now;

        private string cardNo = string.Empty;

        private string address1 = string.Empty;

        private string address2 = string.Empty;

        private string address3 = string.Empty;

        /// <summary>
        /// Transaction Id that a held bill is linked to, stored and notified.
        /// </summary>
        private long holdedAgainstTransId = 0;

        /// <summary>
        /// Current and original rate for the header line, each notified on change.
        /// </summary>
        private decimal rate = 0.00M;
        private decimal originalRate = 0.00M;

        /// <summary>
        /// Hold state as an int. OnHold notifies, while HoldVoucherNo and HoldVoucherSeries set
        /// their fields silently.
        /// </summary>
        private int onHold = 0;

        private int holdVoucherNo = 0;

        private string holdVoucherSeries = string.Empty;

        /// <summary>
        /// Card payment flag as an int, with a separate configuration copy; neither setter raises
        /// PropertyChanged.
        /// </summary>
        private int byCard = 0;
        private int byCardForConfiguration = 0;

        /// <summary>
        /// Credit bill flag and its configuration copy, stored as ints and also set without
        /// notification.
        /// </summary>
        private int isCreditBill = 0;
        private int isCreditBillForConfiguration = 0;

        /// <summary>
        /// Customer name, code and description, each a notified string with no reaction.
        /// </summary>
        private string customerName = string.Empty;

        private string customerCode = string.Empty;

        private string customerDescription = string.Empty;

        /// <summary>
        /// Customer price list. When party-wise price-list discounts are on, a positive PriceList
        /// set with body rows present is also assigned here.
        /// </summary>
        private PrivoLia.CommonMstData customerPriceList = new PrivoLia.CommonMstData();

        private PrivoLia.CommonMstData customerTransporter = new PrivoLia.CommonMstData();

        /// <summary>
        /// Configuration copies of price list and party, kept non-null by their reactions.
        /// </summary>
        private PrivoLia.CommonMstData priceListForConfiguration = new PrivoLia.CommonMstData();

        private PrivoLia.CommonMstData partyForConfiguration = new PrivoLia.CommonMstData();

        /// <summary>
        /// Copied from Party.Code and Party.Description in the Party reaction.
        /// </summary>
        private string partyCode = string.Empty;

        private string partyDescription = string.Empty;

        /// <summary>
        /// Transporter taken from the party's preference record in the Party reaction; no reaction
        /// guards it against null.
        /// </summary>
        private PrivoLia.CommonMstData partyTransporter = new PrivoLia.CommonMstData();

        /// <summary>
        /// Barcode text for splitting, stored and notified only.
        /// </summary>
        private string splitableBarcode = String.Empty;

        /// <summary>
        /// Invoice and reference bill numbers as text.
        /// </summary>
        private string invNo = string.Empty;

        private string refBillNo = string.Empty;

        /// <summary>
        /// Transport document date; LRDateAsString formats this field.
        /// </summary>
        private DateTime lrDate = DateTime.Now;

        /// <summary>
        /// Transport details, each a plain notified string.
        /// </summary>
        private string broker = string.Empty;

        private string waybill = string.Empty;

        private string vehicle = string.Empty;

        private string driver = string.Empty;

        /// <summary>
        /// Agent and transporter masters, each kept non-null by its reaction.
        /// </summary>
        private PrivoLia.CommonMstData agent = new PrivoLia.CommonMstData();

        private PrivoLia.CommonMstData transporter = new PrivoLia.CommonMstData();

        /// <summary>
        /// Short description master, kept non-null by its reaction.
        /// </summary>
        private PrivoLia.CommonMstData shortDesc = new PrivoLia.CommonMstData();

        /// <summary>
        /// Branch state from the address record, written by SetBranchAddressData.
        /// </summary>
        private string branchState = string.Empty;

        /// <summary>
        /// Copied from Branch.Code, Branch.Description and Branch.VoucherSeriesText at the end of
        /// the Branch reaction.
        /// </summary>
        private string branchCode = string.Empty;
        private string branchDescription = string.Empty;

        private string branchVST = string.Empty;

        #endregion

        /// <summary>
        /// Starts with a no-op handler, so the null test in FirePropertyChanged passes even before
        /// any view subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        #region Constructor

        /// <summary>
        /// Binds the header to its view model and creates its own master and list helpers. No
        /// setter runs here, so the field defaults stand without any reaction until the first
        /// property assignment.
        /// </summary>
        public AccountingPOSAdvancedHeaderData(AccountingPOSAdvancedViewModel viewModel)
        {
            _viewModel = viewModel;
            // Must exist before any Branch or Party assignment, since those reactions call it
            // immediately.
            _mph = new PrivoLia.MasterPropertiesHelper();
            lh = new TalleTor.Helpers.ListHelper();
        }

        #endregion

        #region FirePropertyChanged
        /// <summary>
        /// Central change hook for all notifying setters. It raises PropertyChanged first, then
        /// matches the name against a fixed chain. Date and PriceList share one path, and the other
        /// names mostly replace a null master with an empty CommonMstData and may update related
        /// fields or body rows. Because those updates go through setters, the method re-enters
        /// itself. For example, assigning null to Branch fires Branch, which assigns a new
        /// instance, runs the full Branch reaction for it, then resumes the outer call, which runs
        /// that reaction again.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name skips both the event and every reaction.
                if (!string.IsNullOrEmpty(propertyName))
                {

                    // Subscribers hear of the change before any dependent update. A handler
                    // reading this object sees the new value but not yet the recalculated fields
                    // such as ExchangeRate or row tax rates.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Date and PriceList both refresh tax rates, the exchange rate and, when that
                    // option is on, party-wise discount rates.
                    if (propertyName == "Date" || propertyName == "PriceList")
                    {

                        // Replacing a null price list re-enters this method for PriceList, so the
                        // whole path runs once nested and then again here; later steps can then
                        // read PriceList.Id without a null check.
                        if (PriceList == null)
                        {
                            PriceList = new PrivoLia.CommonMstData();
                        }

                        // Tax rates refresh here only when a tax class with a positive Id is
                        // selected, and only on rows whose Product is set with a positive Id; the
                        // TaxClass reaction further down refreshes every row without that filter.
                        if (TaxClass != null)
                        {
                            if (TaxClass.Id > 0)
                            {
                                // A null body list skips row updates; the exchange rate step still
                                // runs.
                                if(_viewModel._bodyDataSource != null)
                                {
                                    foreach (AccountingPOSAdvancedBodyData item in _viewModel._bodyDataSource)
                                    {
                                        if(item.Product != null)
                                        {
                                            if(item.Product.Id > 0)
                                            {
                                                item.SetTaxRates();
                                            }
                                        }
                                    }
                                }

                            }
                        }

                        // Looked up with the Date getter, which yields the current moment when the
                        // stored date is today. It needs Currency and ExchangeRateType to be
                        // non-null, which their own reactions maintain. The assignment raises
                        // ExchangeRate, whose branch takes no further action, so there is no loop.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);

                        // Party-wise discount refresh needs this login option, a non-null body
                        // with at least one row and a non-null PriceList; otherwise row discounts
                        // are left as they are.
                        if (TalleTor.Constants.LoginUserOptions.PartyWisePriceListBasedDiscRate)
                        {                            
                            if (_viewModel._bodyDataSource != null)
                            {
                                if(PriceList != null)
                                {
                                    if (_viewModel._bodyDataSource.Count > 0)
                                    {
                                        // A positive price list becomes the customer price list
                                        // and drives the discount choice; a zero or negative Id
                                        // sets DiscRate to 0 on every row.
                                        if (PriceList.Id > 0)
                                        {
                                            // This assignment notifies CustomerPriceList, whose
                                            // reaction only guards against null, before the view
                                            // model recomputes discounts.
                                            CustomerPriceList = PriceList;

                                            // After this call, discMember names the row column
                                            // that supplies the discount. DiscRate copies
                                            // SDiscRate, and Disc1Percentage and Disc2Percentage
                                            // copy those percentages. An empty value sets 0, and
                                            // any other text leaves DiscRate unchanged.
                                            _viewModel.SetPartyWisePriceListsBasedDiscRate();

                                            if(!string.IsNullOrEmpty(_viewModel.discMember))
                                            {
                                                if (_viewModel.discMember.Equals("DiscRate"))
                                                {
                                                    // Select followed by ToList is used only for its
                                                    // side effect. LINQ is deferred, so without ToList
                                                    // the lambda that assigns DiscRate would never run;
                                                    // the returned list is discarded.
                                                    _viewModel._bodyDataSource.Select(x => { x.DiscRate = x.SDiscRate; return x; }).ToList();
                                                }
                                                else if (_viewModel.discMember.Equals("Disc1Percentage"))
                                                {
                                                    _viewModel._bodyDataSource.Select(x => { x.DiscRate = x.Disc1Percentage; return x; }).ToList();
                                                }
                                                else if (_viewModel.discMember.Equals("Disc2Percentage"))
                                                {
                                                    _viewModel._bodyDataSource.Select(x => { x.DiscRate = x.Disc2Percentage; return x; }).ToList();
                                                }
                                            }
                                            else
                                            {
                                                // No discount column named, so every row's DiscRate
                                                // becomes 0.
                                                _viewModel._bodyDataSource.Select(x => { x.DiscRate = 0; return x; }).ToList();
                                            }

                                            // Clearing discMember means the next refresh depends
                                            // only on what the view model sets during its next
                                            // call.
                                            _viewModel.discMember = string.Empty;
                                            
                                        }
                                        else
                                        {
                                            // Example: with three body rows and PriceList.Id of 0,
                                            // all three rows end with DiscRate 0 whatever they
                                            // held before.
                                            _viewModel._bodyDataSource.Select(x => { x.DiscRate = 0; return x; }).ToList();
                                        }
                                    }                                    
                                }                                
                            }
                        }

                    }
                    else
                    {
                        // The remaining names are tested one by one. A null Executive,
                        // LoyalityAccount, CouponAccount or ShortDesc is replaced with an empty
                        // instance, which notifies again under the same name and then finds the
                        // value non-null.
                        if (propertyName == "Executive")
                        {
                            if (Executive == null)
                            {
                                Executive = new PrivoLia.CommonMstData();
                            }
                        }
                        else
                        {

                            if (propertyName == "LoyalityAccount")
                            {
                                if (LoyalityAccount == null)
                                {
                                    LoyalityAccount = new PrivoLia.CommonMstData();
                                }
                            }
                            else
                            {
                                // ProductRate, DiscStructure and Remarks are excluded from the
                                // rest of the chain, so they only raise PropertyChanged.
                                if (propertyName != "ProductRate")
                                {
                                    if (propertyName == "CouponAccount")
                                    {
                                        if (CouponAccount == null)
                                        {
                                            CouponAccount = new PrivoLia.CommonMstData();
                                        }
                                    }
                                    else
                                    {
                                        if (propertyName == "ShortDesc")
                                        {
                                            if (ShortDesc == null)
                                            {
                                                ShortDesc = new PrivoLia.CommonMstData();
                                            }
                                        }
                                        else
                                        {

                                            if (propertyName != "DiscStructure")
                                            {
                                                // TaxClass change: after ensuring a non-null class,
                                                // every body row recomputes its tax rates, including
                                                // rows without a product, unlike the Date path.
                                                if (propertyName == "TaxClass")
                                                {

                                                    if (TaxClass == null)
                                                    {
                                                        TaxClass = new PrivoLia.CommonMstData();
                                                    }

                                                    if (TaxClass != null)
                                                    {
                                                        if(_viewModel._bodyDataSource != null)
                                                        {
                                                            // ToList forces SetTaxRates to run on each row; the
                                                            // lambda returns the row unchanged and the list is
                                                            // thrown away.
                                                            _viewModel._bodyDataSource.Select(x => { x.SetTaxRates(); return x; }).ToList();
                                                        }

                                                    }
                                                }
                                                else if (propertyName == "Branch")
                                                {

                                                    // Branch change: recompute row balances, then load
                                                    // address, registration and bank records for the new
                                                    // branch Id and copy them into the branch fields.
                                                    if (Branch == null)
                                                    {
                                                        Branch = new PrivoLia.CommonMstData();
                                                    }

                                                    if (Branch != null)
                                                    {
                                                        // Passes the backing fields, which already hold the
                                                        // new branch; balances are recomputed only when both
                                                        // branch and location Ids are positive.
                                                        SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                                                    }

                                                    // All three lookups finish before any branch field
                                                    // is written, so the fields are changed together
                                                    // once the data is in hand.
                                                    PrivoLia.AccountAddressData data = _mph.GetMstAddressDataByGivenId(Branch.Id);

                                                    PrivoLia.AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);

                                                    PrivoLia.AccountBankInfoData bankInfoData = _mph.GetMstBankInfoDataByGivenId(Branch.Id);

                                                    // Each setter inside these helpers raises its own
                                                    // notification, and none of those names has a
                                                    // reaction. Registration, bank and address data are
                                                    // applied in that order.
                                                    this.SetBranchRegistrationInfoData(registrationInfoData);

                                                    this.SetBranchBankInfoData(bankInfoData);

                                                    this.SetBranchAddressData(data);

                                                    // Code, description and voucher series text come
                                                    // from the Branch object itself rather than from the
                                                    // lookups.
                                                    this.BranchCode = Branch.Code;
                                                    this.BranchDescription = Branch.Description;

                                                    this.BranchVST = Branch.VoucherSeriesText;

                                                }
                                                else if (propertyName == "Location")
                                                {

                                                    // Location change: after ensuring a non-null
                                                    // location, available quantities are recomputed with
                                                    // the current branch and location Ids.
                                                    if (Location == null)
                                                    {
                                                        Location = new PrivoLia.CommonMstData();
                                                    }

                                                    if (Location != null)
                                                    {
                                                        SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                                                    }

                                                }
                                                else if (propertyName == "StorageBin")
                                                {

                                                    // StorageBin change also recomputes balances, since
                                                    // the bin Id and the EditBinId match feed the
                                                    // lookup.
                                                    if (StorageBin == null)
                                                    {
                                                        StorageBin = new PrivoLia.CommonMstData();
                                                    }

                                                    SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);

                                                }
                                                else if (propertyName == "CSTAccount")
                                                {

                                                    // CSTAccount, VATAccount, VoucherType,
                                                    // RoundoffAccount, CashAccount, CardAccount, Agent
                                                    // and Transporter reactions only swap null for an
                                                    // empty instance.
                                                    if (CSTAccount == null)
                                                    {
                                                        CSTAccount = new PrivoLia.CommonMstData();

                                                    }

                                                }
                                                else if (propertyName == "Party")
                                                {

                                                    // Party change: ensure a non-null party, load its
                                                    // records by Party.Id, fill the party fields, apply
                                                    // a preferred currency, copy code, description and
                                                    // transporter, and refresh discounts.
                                                    if (Party == null)
                                                    {
                                                        Party = new PrivoLia.CommonMstData();
                                                    }

                                                    // Preferences load first because both the currency
                                                    // step and PartyTransporter read from them.
                                                    PrivoLia.AccountPreferencesData partyPreferencesData = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);

                                                    if(TalleTor.Constants.LoginUserOptions.EnablePartyWiseDiscStructuresInSales)
                                                    {
                                                    }

                                                    PrivoLia.AccountAddressData data = _mph.GetMstAddressDataByGivenId(Party.Id);

                                                    PrivoLia.AccountAddressData deliveryData = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);

                                                    PrivoLia.AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);

                                                    // Address first, then registration;
                                                    // SetPartyAddressData also takes PartyName from
                                                    // Party.Name.
                                                    this.SetPartyAddressData(data);
                                                    this.SetPartyRegistrationInfoData(registrationInfoData);

                                                    // May assign Currency through the view model's
                                                    // header, which re-enters this method and recomputes
                                                    // ExchangeRate and the currency symbol and country.
                                                    GetPartyWiseCurrencies(partyPreferencesData);

                                                    // Taken straight from the Party object, so they
                                                    // follow it even when the lookups return empty
                                                    // records.
                                                    this.PartyCode = Party.Code;
                                                    this.PartyDescription = Party.Description;

                                                    this.PartyTransporter = partyPreferencesData.Transporter;

                                                    if (TalleTor.Constants.LoginUserOptions.EnablePartyWiseBillDiscounts)
                                                    {
                                                    }

                                                    // Same discount selection as on the Date and
                                                    // PriceList path, but it neither checks PriceList
                                                    // nor copies it to CustomerPriceList; it only needs
                                                    // a non-empty body.
                                                    if (TalleTor.Constants.LoginUserOptions.PartyWisePriceListBasedDiscRate)
                                                    {
                                                        if (_viewModel._bodyDataSource != null)
                                                        {
                                                            if (_viewModel._bodyDataSource.Count > 0)
                                                            {
                                                                _viewModel.SetPartyWisePriceListsBasedDiscRate();

                                                                if (!string.IsNullOrEmpty(_viewModel.discMember))
                                                                {
                                                                    if (_viewModel.discMember.Equals("DiscRate"))
                                                                    {
                                                                        _viewModel._bodyDataSource.Select(x => { x.DiscRate = x.SDiscRate; return x; }).ToList();
                                                                    }
                                                                    else if (_viewModel.discMember.Equals("Disc1Percentage"))
                                                                    {
                                                                        _viewModel._bodyDataSource.Select(x => { x.DiscRate = x.Disc1Percentage; return x; }).ToList();
                                                                    }
                                                                    else if (_viewModel.discMember.Equals("Disc2Percentage"))
                                                                    {
                                                                        _viewModel._bodyDataSource.Select(x => { x.DiscRate = x.Disc2Percentage; return x; }).ToList();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    _viewModel._bodyDataSource.Select(x => { x.DiscRate = 0; return x; }).ToList();
                                                                }

                                                                // Reset so a later refresh starts without a leftover
                                                                // column name.
                                                                _viewModel.discMember = string.Empty;
                                                            }
                                                        }
                                                    }

                                                }
                                                else if (propertyName == "SalesAccount")
                                                {
                                                    // SalesAccount change: ensure a non-null account,
                                                    // let the view model refresh the roundoff account,
                                                    // then set every body row's SalesAccount to the
                                                    // header's.
                                                    if (SalesAccount == null)
                                                    {
                                                        SalesAccount = new PrivoLia.CommonMstData();
                                                    }
                                                    // Runs before rows are updated and whether or not
                                                    // the body has rows.
                                                    _viewModel.SetRoundoffAccountByLoginUserSession();

                                                    if (_viewModel._bodyDataSource != null)
                                                    {
                                                        if (_viewModel._bodyDataSource.Count > 0)
                                                        {
                                                            // Every row gets the same header value, overwriting
                                                            // any row-level account.
                                                            _viewModel._bodyDataSource.Select(x => { x.SalesAccount = SalesAccount; return x; }).ToList();
                                                        }
                                                    }
                                                }
                                                else if (propertyName == "VATAccount")
                                                {

                                                    if (VATAccount == null)
                                                    {
                                                        VATAccount = new PrivoLia.CommonMstData();
                                                    }

                                                }
                                                else if (propertyName == "VoucherType")
                                                {

                                                    if (VoucherType == null)
                                                    {
                                                        VoucherType = new PrivoLia.CommonMstData();
                                                    }

                                                }
                                                else if (propertyName == "RoundoffAccount")
                                                {

                                                    if (RoundoffAccount == null)
                                                    {
                                                        RoundoffAccount = new PrivoLia.CommonMstData();
                                                    }


                                                }
                                                else if (propertyName == "CashAccount")
                                                {

                                                    if (CashAccount == null)
                                                    {
                                                        CashAccount = new PrivoLia.CommonMstData();
                                                    }

                                                }
                                                else if (propertyName == "CardAccount")
                                                {

                                                    if (CardAccount == null)
                                                    {
                                                        CardAccount = new PrivoLia.CommonMstData();
                                                    }

                                                }
                                                else if (propertyName == "Agent")
                                                {

                                                    if (Agent == null)
                                                    {
                                                        Agent = new PrivoLia.CommonMstData();
                                                    }

                                                }
                                                else if (propertyName == "Transporter")
                                                {

                                                    if (Transporter == null)
                                                    {
                                                        Transporter = new PrivoLia.CommonMstData();
                                                    }

                                                }
                                                else
                                                {

                                                    // Remarks gets no action beyond the event; the names
                                                    // below are handled in the final group.
                                                    if (propertyName != "Remarks")
                                                    {
                                                        if (propertyName == "Division")
                                                        {
                                                            if (Division == null)
                                                            {
                                                                Division = new PrivoLia.CommonMstData();
                                                            }

                                                        }
                                                        else if (propertyName == "ExchangeRateType")
                                                        {
                                                            // ExchangeRateType change: ensure a non-null type,
                                                            // then recompute ExchangeRate for the current
                                                            // currency and date.
                                                            if (ExchangeRateType == null)
                                                            {
                                                                ExchangeRateType = new PrivoLia.CommonMstData();
                                                            }

                                                            ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);

                                                        }
                                                        else if (propertyName == "Currency")
                                                        {

                                                            // Currency change: ensure a non-null currency,
                                                            // recompute ExchangeRate, then reload the symbol and
                                                            // country. The rate is fetched first, so it is
                                                            // current before GetCurrencyProperties fires its own
                                                            // notifications.
                                                            if (Currency == null)
                                                            {
                                                                Currency = new PrivoLia.CommonMstData();
                                                            }

                                                            ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);

                                                            this.GetCurrencyProperties();

                                                        }
                                                        else if (propertyName == "ExchangeRate")
                                                        {
                                                            if (ExchangeRate > 0)
                                                            {
                                                            }
                                                        }
                                                        else if (propertyName == "CustomerPriceList")
                                                        {

                                                            // Also reached when the PriceList path copies
                                                            // PriceList here; only null is replaced, and no rows
                                                            // are touched.
                                                            if (CustomerPriceList == null)
                                                            {
                                                                CustomerPriceList = new PrivoLia.CommonMstData();
                                                            }

                                                        }
                                                        else if (propertyName == "CustomerTransporter")
                                                        {

                                                            // CustomerTransporter, PriceListForConfiguration and
                                                            // PartyForConfiguration reactions only keep their
                                                            // values non-null.
                                                            if (CustomerTransporter == null)
                                                            {
                                                                CustomerTransporter = new PrivoLia.CommonMstData();
                                                            }


                                                        }
                                                        else if (propertyName == "PriceListForConfiguration")
                                                        {

                                                            if (PriceListForConfiguration == null)
                                                            {
                                                                PriceListForConfiguration = new PrivoLia.CommonMstData();
                                                            }

                                                        }
                                                        else if (propertyName == "PartyForConfiguration")
                                                        {

                                                            if (PartyForConfiguration == null)
                                                            {
                                                                PartyForConfiguration = new PrivoLia.CommonMstData();
                                                            }

                                                        }
                                                    }

                                                }


                                            }

                                        }

                                    }

                                }

                            }

                        }

                    }

                }

            }

        }
        #endregion

        #region SetBodyProductBalanceByChangeOfBranchOrLocation
        /// <summary>
        /// Recomputes AvailableQty on each body row whose product Id is above zero. It uses the
        /// row's barcode balance lookup for the given branch, location and current storage bin.
        /// Nothing happens when the body is null or either Id is zero or negative. Example: a row
        /// with balance 10 and PendingRaisedQty 2 gets 12 when StorageBin.Id equals EditBinId, and
        /// 10 otherwise.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                if (branchId > 0 && locationId > 0)
                {
                    // Matching the edit bin adds the row's pending raised quantity back onto the
                    // looked-up balance.
                    if (this.StorageBin.Id == EditBinId)//for edit bins
                    {
                        // ToList forces the deferred Select, so each row's AvailableQty is
                        // actually written.
                        _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x => { x.AvailableQty = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, this.StorageBin.Id, x.Product) + x.PendingRaisedQty; return x; }).ToList();

                    }
                    else
                    {
                        // Same lookup without the pending quantity for any other bin.
                        _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x => { x.AvailableQty = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, this.StorageBin.Id, x.Product); return x; }).ToList();
                    }

                }

            }

        }
        #endregion

        #region SetBranchRegistrationInfoData

        /// <summary>
        /// Sets the branch registration info data.
        /// </summary>
        /// <param name="registrationInfoData">The registration information data.</param>
        private void SetBranchRegistrationInfoData(PrivoLia.AccountRegistrationInfoData registrationInfoData)
        {
            // Copies each registration field through its property setter, so bound views refresh;
            // the record must be non-null, since every field is read from it.
            this.BranchPAN = registrationInfoData.PAN;
            this.BranchTIN = registrationInfoData.TIN;
            this.BranchGST = registrationInfoData.GST;
            this.BranchCST = registrationInfoData.CST;
            this.BranchLicenceNo = registrationInfoData.LicenceNo;
            this.BranchCENo = registrationInfoData.CENo;
            this.BranchCEDivision = registrationInfoData.CEDivision;
        }

        #endregion

        #region SetBranchBankInfoData

        /// <summary>
        /// Sets the branch bank information data.
        /// </summary>
        /// <param name="bankInfoData">The bank information data.</param>
        private void SetBranchBankInfoData(PrivoLia.AccountBankInfoData bankInfoData)
        {
            // The three bank slots are copied by position, so slot 1 of the record always lands in
            // slot 1 of the branch.
            this.BranchAccountNo1 = bankInfoData.AccountNo1;
            this.BranchAccountNo2 = bankInfoData.AccountNo2;
            this.BranchAccountNo3 = bankInfoData.AccountNo3;

            this.BranchBankName1 = bankInfoData.BankName1;
            this.BranchBankName2 = bankInfoData.BankName2;
            this.BranchBankName3 = bankInfoData.BankName3;

            // Branch details for each slot come from the record's matching BranchDetails entry.
            this.BranchDetails1 = bankInfoData.BranchDetails1;
            this.BranchDetails2 = bankInfoData.BranchDetails2;
            this.BranchDetails3 = bankInfoData.BranchDetails3;
        }

        #endregion

        #region SetBranchAddressData

        /// <summary>
        /// Sets the branch address data.
        /// </summary>
        /// <param name="addressData">The address data.</param>
        private void SetBranchAddressData(PrivoLia.AccountAddressData addressData)
        {

            // Fourteen address and contact fields are copied through their setters, each raising
            // its own notification; the record must be non-null.
            this.BranchAddress1 = addressData.Address1;
            this.BranchAddress2 = addressData.Address2;
            this.BranchAddress3 = addressData.Address3;
            this.BranchCity = addressData.City;
            this.BranchState = addressData.State;
            this.BranchCountry = addressData.Country;
            this.BranchMobileNo = addressData.MobileNo;
            this.BranchAltMobileNo = addressData.AltMobileNo;
            this.BranchPIN = addressData.PIN;
            this.BranchOfficeNo = addressData.OfficeNo;
            this.BranchResidenceNo = addressData.ResidenceNo;
            this.BranchContactPerson = addressData.ContactPerson;
            this.BranchEmail = addressData.Email;
            this.BranchAltEmail = addressData.AltEmail;



        }

        #endregion

        #region SetPartyAddressData

        /// <summary>
        /// Sets the party address data.
        /// </summary>
        /// <param name="addressData">The address data.</param>
        private void SetPartyAddressData(PrivoLia.AccountAddressData addressData)
        {
            // Name comes from the Party object and the rest from the address record; state,
            // country and alternate contact fields are not copied for the party.
            this.PartyName = Party.Name;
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

        #endregion

        #region SetPartyRegistrationInfoData

        /// <summary>
        /// Sets the party registration information.
        /// </summary>
        /// <param name="registrationInfoData">The registration information data.</param>
        private void SetPartyRegistrationInfoData(PrivoLia.AccountRegistrationInfoData registrationInfoData)
        {
            // Seven registration fields, in the same set as the branch version, written to the
            // party fields instead.
            this.PartyPAN = registrationInfoData.PAN;
            this.PartyTIN = registrationInfoData.TIN;
            this.PartyGST = registrationInfoData.GST;
            this.PartyCST = registrationInfoData.CST;
            this.PartyLicenceNo = registrationInfoData.LicenceNo;
            this.PartyCENo = registrationInfoData.CENo;
            this.PartyCEDivision = registrationInfoData.CEDivision;
        }

        #endregion

        #region GetCurrencyProperties
        /// <summary>
        /// Loads the symbol and country for the selected currency from a DataRow. It requires
        /// Currency to be non-null. When its Id is not positive or no row is returned, the existing
        /// values stay.
        /// </summary>
        public void GetCurrencyProperties()
        {
            if (Currency.Id > 0)
            {
 
                // A local ListHelper shadows the lh field for this call.
                TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();
                DataRow row = lh.GetCurrencyProperties(Currency.Id);
                if (row != null)
                {
                    // Column values go through ToString, so a database null becomes an empty
                    // string.
                    CurrencyCountry = row["CurrencyCountry"].ToString();
                    CurrencySymbol = row["CurrencySymbol"].ToString();
                }
            }
        }
        #endregion

        #region GetPartyWiseCurrencies
        /// <summary>
        /// Applies the party's preferred currency when party-wise currencies are enabled. Both the
        /// party and the preferred currency need a positive Id; otherwise the current currency
        /// stays. The preferences argument must be non-null when the option is on.
        /// </summary>
        public void GetPartyWiseCurrencies(PrivoLia.AccountPreferencesData accountPreferencesdata)
        {
            if (TalleTor.Constants.LoginUserOptions.EnablePartyWiseCurrencies)
            {
                if (_viewModel._headerData.Party != null)
                {
                    if (_viewModel._headerData.Party.Id > 0)
                    {

                        if (accountPreferencesdata.Currency != null)
                        {
                            if (accountPreferencesdata.Currency.Id > 0)
                            {
                                // Assigned through the view model's header object, so that
                                // object's Currency reaction recomputes its exchange rate and
                                // currency details.
                                _viewModel._headerData.Currency = accountPreferencesdata.Currency;
                            }

                        }

                    }
                }
            }
        }
        #endregion

        #region Properties

        #region Inv No

        /// <summary>
        /// Gets or sets the inv no.
        /// </summary>
        public string InvNo
        {
            get
            {
                return invNo;

            }
            set
            {
                invNo = value;

                // Notifies under InvNo; no reaction is attached to that name.
                FirePropertyChanged("InvNo");

            }

        }

        #endregion

        #region SplitableBarcode

        /// <summary>
        /// Gets or sets the splitable barcode.
        /// </summary>
        /// <value>
        /// The splitable barcode.
        /// </value>
        public string SplitableBarcode
        {
            get
            {
                return splitableBarcode;
            }
            set
            {
                splitableBarcode = value;
                // Only the event is raised; splitting logic, if any, lives with the listeners.
                FirePropertyChanged("SplitableBarcode");
            }
        }
        #endregion

        #region Party Code

        /// <summary>
        /// Gets or sets the Code.
        /// </summary>
        public string PartyCode
        {
            get
            {
                return partyCode;
            }
            set
            {

                partyCode = value;

                FirePropertyChanged("PartyCode");

            }

        }

        #endregion

        #region PartyDescription

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string PartyDescription
        {
            get
            {
                return partyDescription;
            }
            // Set by the Party reaction and notified; no reaction of its own.
            set { partyDescription = value; FirePropertyChanged("PartyDescription"); }
        }

        #endregion

        #region PartyTransporter

        /// <summary>
        /// Gets or sets the party transporter.
        /// </summary>
        /// <value>
        /// The party transporter.
        /// </value>
        public PrivoLia.CommonMstData PartyTransporter
        {
            get
            {
                return partyTransporter;
            }
            set
            {
                // Assigned from preferences in the Party reaction; with no reaction for this name,
                // a null assigned here is kept as null.
                partyTransporter = value;
                FirePropertyChanged("PartyTransporter");
            }
        }

        #endregion

        #region Customer

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string CustomerName
        {
            get
            {
                return customerName;
            }
            set
            {

                customerName = value;

                // Stored and notified only; it does not change Party or CustomerCode.
                FirePropertyChanged("CustomerName");

            }

        }

        #endregion

        #region Customer Code

        /// <summary>
        /// Gets or sets the customer code.
        /// </summary>
        public string CustomerCode
        {
            get
            {
                return customerCode;
            }
            set
            {

                customerCode = value;

                FirePropertyChanged("CustomerCode");

            }
        }

        #endregion

        #region CustomerDescription

        /// <summary>
        /// Gets or sets the customer description.
        /// </summary>
        /// <value>
        /// The customer description.
        /// </value>
        public string CustomerDescription
        {
            get
            {
                return customerDescription;
            }
            set
            {

                customerDescription = value;

                FirePropertyChanged("CustomerDescription");

            }
        }
        #endregion


        #region CustomerPriceList

        /// <summary>
        /// Gets or sets the customer price list.
        /// </summary>
        public PrivoLia.CommonMstData CustomerPriceList
        {
            get
            {
                return customerPriceList;
            }
            set
            {

                // When the PriceList path assigns PriceList here, both properties hold the same
                // value; the resulting notification only replaces null.
                customerPriceList = value;

                FirePropertyChanged("CustomerPriceList");

            }

        }

        #endregion

        #region CustomerTransporter

        /// <summary>
        /// Gets or sets the customer transporter.
        /// </summary>
        /// <value>
        /// The customer transporter.
        /// </value>
        public PrivoLia.CommonMstData CustomerTransporter
        {
            get
            {
                return customerTransporter;
            }
            set
            {
                customerTransporter = value;
                // A null here is swapped for an empty instance by its reaction.
                FirePropertyChanged("CustomerTransporter");
            }
        }
        #endregion

        #region Price List for Configuration

        /// <summary>
        /// Gets or sets the price list for configuration.
        /// </summary>
        public PrivoLia.CommonMstData PriceListForConfiguration
        {
            get
            {
                return priceListForConfiguration;
            }
            set
            {

                priceListForConfiguration = value;

                // A null here is swapped for an empty instance by its reaction.
                FirePropertyChanged("PriceListForConfiguration");

            }

        }


        /// <summary>
        /// Gets or sets the party for configuration.
        /// </summary>
        public PrivoLia.CommonMstData PartyForConfiguration
        {
            get
            {
                return partyForConfiguration;
            }
            set
            {

                partyForConfiguration = value;
                // A null here is swapped for an empty instance by its reaction.
                FirePropertyChanged("PartyForConfiguration");

            }

        }

        #endregion

        #region Is Credit Bill

        /// <summary>
        /// Gets or sets the is credit bill.
        /// </summary>
        /// <value>
        /// The is credit bill.
        /// </value>
        public int IsCreditBill
        {
            get 
            { 
                return isCreditBill; 
            
            }
            set 
            { 
                // Unlike most setters, no PropertyChanged is raised, so a bound view does not
                // refresh when this changes.
                isCreditBill = value;  
              

            }

        }
        #endregion

        #region Is Credit Bill For Configuration

        /// <summary>
        /// Gets or sets the is credit bill for configuration.
        /// </summary>
        /// <value>
        /// The is credit bill for configuration.
        /// </value>
        public int IsCreditBillForConfiguration
        {
            get
            {
                return isCreditBillForConfiguration;

            }
            set
            {
                // Also silent; readers must fetch the value themselves.
                isCreditBillForConfiguration = value;


            }
        }
        #endregion

        #region By Card

        /// <summary>
        /// Gets or sets by card.
        /// </summary>
        /// <value>
        /// The by card.
        /// </value>
        public int ByCard
        {
            get
            {
                return byCard;
            }
            set
            {
                // Silent setter, like the credit bill flags.
                byCard = value;
            }
        }

       
        #endregion

        #region By Card For Configuration

        /// <summary>
        /// Gets or sets the by card for configuration.
        /// </summary>
        /// <value>
        /// The by card for configuration.
        /// </value>
        public int ByCardForConfiguration
        {
            get
            {
                return byCardForConfiguration;
            }
            set
            {
                // Silent setter; changes reach bindings only when they re-read it.
                byCardForConfiguration = value;
            }
        }
        #endregion
        
        #region HoldVoucherSeries

        /// <summary>
        /// Gets or sets the hold voucher series.
        /// </summary>
        /// <value>
        /// The hold voucher series.
        /// </value>
        public string HoldVoucherSeries
        {
            get
            {
                return holdVoucherSeries;
            }
            set
            {
                // Silent setter, unlike OnHold.
                holdVoucherSeries = value;
            }
        }

        #endregion

        #region HoldVoucherNo

        /// <summary>
        /// Gets or sets the hold voucher no.
        /// </summary>
        /// <value>
        /// The hold voucher no.
        /// </value>
        public int HoldVoucherNo
        {
            get
            {
                return holdVoucherNo;
            }
            set
            {
                // Silent setter, unlike OnHold.
                holdVoucherNo = value;
            }
        }

        #endregion

        #region On Hold

        /// <summary>
        /// Gets or sets on hold.
        /// </summary>
        /// <value>
        /// On hold.
        /// </value>
        public int OnHold
        {
            get
            {
                return onHold;
            }
            set
            {
                onHold = value;

                // Notified, while the other hold fields are not.
                FirePropertyChanged("OnHold");
            }
        }
        #endregion

        #region HoldedAgainstTransId

        /// <summary>
        /// Gets or sets the holded against trans id.
        /// </summary>
        public long HoldedAgainstTransId
        {
            get
            {
                return holdedAgainstTransId;
            }
            set
            {
                holdedAgainstTransId = value;

                // Notified under its own name, which has no reaction.
                FirePropertyChanged("HoldedAgainstTransId");
            }
        }
        #endregion

        #region Address1

        /// <summary>
        /// Gets or sets the address1.
        /// </summary>
        /// <value>
        /// The address1.
        /// </value>
        public string Address1
        {

            get
            {
                return address1;

            }
            set
            {
                address1 = value;

                // Customer address lines are independent of PartyAddress fields and are not filled
                // by any reaction here.
                FirePropertyChanged("Address1");

            }

        }

        #endregion

        #region Address2

        /// <summary>
        /// Gets or sets the address2.
        /// </summary>
        /// <value>
        /// The address2.
        /// </value>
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

        #endregion

        #region Address3

        /// <summary>
        /// Gets or sets the address3.
        /// </summary>
        /// <value>
        /// The address3.
        /// </value>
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

        #endregion

        #region Card No

        /// <summary>
        /// Gets or sets the card no.
        /// </summary>
        /// <value>
        /// The card no.
        /// </value>
        public string CardNo
        {

            get
            {
                return cardNo;

            }
            set
            {
                cardNo = value;

                // Stored and notified only; the ByCard flag is not changed by it.
                FirePropertyChanged("CardNo");

            }

        }

        #endregion

        #region Customer

        /// <summary>
        /// Gets or sets the customer.
        /// </summary>
        /// <value>
        /// The customer.
        /// </value>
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

        #endregion

        #region MobileNo

        /// <summary>
        /// Gets or sets the mobile no.
        /// </summary>
        /// <value>
        /// The mobile no.
        /// </value>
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

        #endregion

        #region Email

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>
        /// The email.
        /// </value>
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

        #endregion

        #region Dob

        /// <summary>
        /// Gets or sets the dob.
        /// </summary>
        /// <value>
        /// The dob.
        /// </value>
        public DateTime DOB   
        {

            get
            {
                return dob;

            }
            set
            {
                dob = value;

                // Notifies DOB only; DOBAsString is not notified, so a binding to it shows the new
                // value only when re-read.
                FirePropertyChanged("DOB");

            }

        }

        #endregion

        #region DOBAsString

        /// <summary>
        /// Gets the dob as string.
        /// </summary>
        /// <value>
        /// The dob as string.
        /// </value>
        public string DOBAsString
        {
            get
            {
                // Formats the dob field with a four-digit year first, then two-digit month and
                // day, separated by dashes.
                return dob.ToString("yyyy-MM-dd");
            }
        }

        #endregion

        #region Loyality Account

        /// <summary>
        /// Gets or sets the loyality account.
        /// </summary>
        /// <value>
        /// The loyality account.
        /// </value>
        public PrivoLia.CommonMstData LoyalityAccount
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

        #endregion

        #region AvailableQty

        /// <summary>
        /// Gets or sets the available qty.
        /// </summary>
        /// <value>
        /// The available qty.
        /// </value>
        public decimal AvailableQty
        {
            get
            {
                return availableQty;

            }
            set
            {
                availableQty = value;
                // Header-level value; the balance refresh writes AvailableQty on body rows, not
                // this one.
                FirePropertyChanged("AvailableQty");

            }
        }

        #endregion

        #region Qty

        /// <summary>
        /// Gets or sets the qty.
        /// </summary>
        /// <value>
        /// The qty.
        /// </value>
        public decimal Qty
        {
            get
            {
                return qty;

            }
            set
            {
                qty = value;
                // Stored and notified only; it does not change row quantities.
                FirePropertyChanged("Qty");

            }
        }

        #endregion

        #region Rate

        /// <summary>
        /// Gets or sets the rate.
        /// </summary>
        /// <value>
        /// The rate.
        /// </value>
        public decimal Rate
        {
            get
            {
                return rate;

            }
            set
            {
                rate = value;
                // Stored and notified only; OriginalRate is not changed with it.
                FirePropertyChanged("Rate");

            }
        }

        #endregion

        #region Original Rate

        /// <summary>
        /// Gets or sets the original rate.
        /// </summary>
        /// <value>
        /// The original rate.
        /// </value>
        public decimal OriginalRate
        {
            get
            {
                return originalRate;

            }
            set
            {
                originalRate = value;
                FirePropertyChanged("OriginalRate");

            }
        }

        #endregion

        #region AgainstInvNo

        /// <summary>
        /// Gets or sets the against inv no.
        /// </summary>
        /// <value>
        /// The against inv no.
        /// </value>
        public int AgainstInvNo
        {
            get
            {
                return againstInvNo;

            }
            set
            {
                againstInvNo = value;

                // Notified under its own name, which has no reaction.
                FirePropertyChanged("AgainstInvNo");

            }

        }

        #endregion

        #region Invoice No

        /// <summary>
        /// Gets or sets the invoice no.
        /// </summary>
        /// <value>
        /// The invoice no.
        /// </value>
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

        #endregion

        #region MRV No

        /// <summary>
        /// Gets or sets the MRV no.
        /// </summary>
        /// <value>
        /// The MRV no.
        /// </value>
        public string MrVNo
        {

            get
            {
                return mrvNo;

            }
            set
            {
                mrvNo = value;

                // Notified as MrVNo, matching the property name.
                FirePropertyChanged("MrVNo");

            }

        }

        #endregion

        #region Image Path

        /// <summary>
        /// Gets or sets the image path.
        /// </summary>
        /// <value>
        /// The image path.
        /// </value>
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
        #endregion

        #region Product

        /// <summary>
        /// Gets or sets the product.
        /// </summary>
        public PrivoLia.CommonMstData Product
        {
            get
            {
                return product;
            }
            // Product notifies without any reaction; the header rate and net are set separately.
            set { product = value; FirePropertyChanged("Product"); }
        }

        #endregion

        #region Product Net

        /// <summary>
        /// Gets or sets the product net.
        /// </summary>
        public decimal ProductNet
        {
            get
            {
                return productNet;
            }
            set { productNet = value; FirePropertyChanged("ProductNet"); }
        }

        #endregion

        #region Product Rate

        /// <summary>
        /// Gets or sets the product rate.
        /// </summary>
        public decimal ProductRate
        {
            get
            {
                return productRate;
            }
            // Reaches the handler, where ProductRate is excluded from every reaction.
            set { productRate = value; FirePropertyChanged("ProductRate"); }
        }

        #endregion

        #region Last Bill Value

        /// <summary>
        /// Gets or sets the last bill value.
        /// </summary>
        /// <value>
        /// The last bill value.
        /// </value>
        public decimal LastBillValue
        {
            get
            {
                return lastBillValue;

            }
            set
            {
                lastBillValue = value;

                // Stored and notified only.
                FirePropertyChanged("LastBillValue");

            }

        }

        #endregion

        #region Last Total Qty

        /// <summary>
        /// Gets or sets the last total qty.
        /// </summary>
        /// <value>
        /// The last total qty.
        /// </value>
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

        #endregion

        #region Last Bill Refund

        /// <summary>
        /// Gets or sets the last bill refund.
        /// </summary>
        /// <value>
        /// The last bill refund.
        /// </value>
        public decimal LastBillRefund
        {
            get
            {
                return lastBillRefund;

            }
            set
            {
                lastBillRefund = value;

                FirePropertyChanged("LastBillRefund");

            }

        }

        #endregion

        #region Barcode

        /// <summary>
        /// Gets or sets the barcode.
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
        #endregion

        #region Edit BinId

        /// <summary>
        /// Gets or sets the edit bin id.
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

                // Notified, but no reaction runs; balances are recomputed only on Branch, Location
                // or StorageBin changes, so setting this alone leaves row quantities as they were.
                FirePropertyChanged("EditBinId");

            }
        }

        #endregion

        #region Division

        /// <summary>
        /// Gets or sets the division.
        /// </summary>
        /// <value>
        /// The division.
        /// </value>
        public PrivoLia.CommonMstData Division
        {
            get
            {
                return division;
            }
            // A null here is swapped for an empty instance by its reaction.
            set { division = value; FirePropertyChanged("Division"); }
        }

        #endregion

        #region Coupon Account

        /// <summary>
        /// Gets or sets the coupon account.
        /// </summary>
        /// <value>
        /// The coupon account.
        /// </value>
        public PrivoLia.CommonMstData CouponAccount
        {
            get
            {
                return couponAccount;
            }
            set
            {

                couponAccount = value;

                // A null here is swapped for an empty instance by its reaction.
                FirePropertyChanged("CouponAccount");
            }

        }

        #endregion

        #region LR No

        /// <summary>
        /// Gets or sets the lr no.
        /// </summary>
        /// <value>
        /// The lr no.
        /// </value>
        public string LRNo
        {

            get
            {
                return lrNo;

            }
            set
            {
                lrNo = value;

                FirePropertyChanged("LrNo");

            }

        }

        #endregion

        #region LR Date

        /// <summary>
        /// Gets or sets the lr date.
        /// </summary>
        /// <value>
        /// The lr date.
        /// </value>
        public DateTime LRDate
        {

            get
            {
                return lrDate;

            }
            set
            {
                lrDate = value;

                FirePropertyChanged("LrDate");

            }

        }

        #endregion

        #region LR DateAsString

        /// <summary>
        /// Gets the lr date as string.
        /// </summary>
        /// <value>
        /// The lr date as string.
        /// </value>
        public string LRDateAsString
        {
            get
            {
                // Formats the lrDate field year first, with two-digit month and day separated by
                // dashes.
                return lrDate.ToString("yyyy-MM-dd");
            }
        }

        #endregion

        #region Broker

        /// <summary>
        /// Gets or sets the broker.
        /// </summary>
        /// <value>
        /// The broker.
        /// </value>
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

        #endregion

        #region Waybill

        /// <summary>
        /// Gets or sets the waybill.
        /// </summary>
        /// <value>
        /// The waybill.
        /// </value>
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

        #endregion

        #region Vehicle

        /// <summary>
        /// Gets or sets the vehicle.
        /// </summary>
        /// <value>
        /// The vehicle.
        /// </value>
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

        #endregion

        #region Driver

        /// <summary>
        /// Gets or sets the driver.
        /// </summary>
        /// <value>
        /// The driver.
        /// </value>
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

        #endregion

        #region Agent

        /// <summary>
        /// Gets or sets the agent.
        /// </summary>
        public PrivoLia.CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {

                agent = value;

                // A null here is swapped for an empty instance by its reaction.
                FirePropertyChanged("Agent");

            }

        }

        #endregion

        #region Transporter

        /// <summary>
        /// Gets or sets the transporter.
        /// </summary>
        public PrivoLia.CommonMstData Transporter
        {
            get
            {
                return transporter;
            }
            set
            {

                transporter = value;

                // A null here is swapped for an empty instance by its reaction.
                FirePropertyChanged("Transporter");

            }

        }

        #endregion

        #region CurrencySymbol

        /// <summary>
        /// Gets or sets the currency symbol.
        /// </summary>
        /// <value>
        /// The currency symbol.
        /// </value>
        public string CurrencySymbol
        {

            get
            {
                return currencySymbol;

            }

            set
            {
                currencySymbol = value;

                // Written by GetCurrencyProperties; notification only.
                FirePropertyChanged("CurrencySymbol");


            }

        }

        #endregion

        #region CurrencyCountry

        /// <summary>
        /// Gets or sets the currency country.
        /// </summary>
        /// <value>
        /// The currency country.
        /// </value>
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

        #endregion

        #region Exchange Rate Type

        /// <summary>
        /// Gets or sets the type of the exchange rate.
        /// </summary>
        public PrivoLia.CommonMstData ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }
            set
            {
                exchangeRateType = value;

                // Triggers a fresh exchange rate lookup for the current currency and date.
                FirePropertyChanged("ExchangeRateType");

            }

        }

        #endregion

        #region Exchange Rate

        /// <summary>
        /// Gets or sets the exchange rate.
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

                // Reached by the lookups in the Date, PriceList, Currency and ExchangeRateType
                // reactions; its own branch does nothing further, so there is no loop.
                FirePropertyChanged("ExchangeRate");


            }

        }

        #endregion

        #region Voucher Type

        /// <summary>
        /// Gets or sets the type of the voucher.
        /// </summary>
        public PrivoLia.CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
                // A null here is swapped for an empty instance by its reaction.
                FirePropertyChanged("VoucherType");
            }
        }

        #endregion

        #region Voucher Series Text

        /// <summary>
        /// Gets or sets the voucher series text.
        /// </summary>
        /// <value>
        /// The voucher series text.
        /// </value>
        public string VoucherSeriesText
        {

            get
            {
                return voucherSeriesText;

            }

            set
            {
                voucherSeriesText = value;

                // Independent of BranchVST, which the Branch reaction fills from the branch
                // record.
                FirePropertyChanged("VoucherSeriesText");


            }

        }

        #endregion

        #region Manual Voucher No

        /// <summary>
        /// Gets or sets the manual voucher no.
        /// </summary>
        /// <value>
        /// The manual voucher no.
        /// </value>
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

        #endregion

        #region Executive

        /// <summary>
        /// Gets or sets the executive.
        /// </summary>
        public PrivoLia.CommonMstData Executive
        {
            get
            {
                return executive;
            }
            // A null here is swapped for an empty instance by its reaction.
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        #endregion

        #region Transacted User

        /// <summary>
        /// Gets or sets the transacted user.
        /// </summary>
        /// <value>
        /// The transacted user.
        /// </value>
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

        #endregion

        #region Inv Ref Bill No

        /// <summary>
        /// Gets or sets the inv ref bill no.
        /// </summary>
        /// <value>
        /// The inv ref bill no.
        /// </value>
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

        #endregion

        #region Inv Ref Bill Date

        /// <summary>
        /// Gets or sets the inv ref bill date.
        /// </summary>
        /// <value>
        /// The inv ref bill date.
        /// </value>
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

        #endregion

        #region Inv Date

        /// <summary>
        /// Gets or sets the inv date.
        /// </summary>
        /// <value>
        /// The inv date.
        /// </value>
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

        #endregion

        #region BranchCountry

        /// <summary>
        /// Gets or sets the branch country.
        /// </summary>
        /// <value>
        /// The branch country.
        /// </value>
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

        #endregion

        #region BranchAltMobileNo

        /// <summary>
        /// Gets or sets the branch alt mobile no.
        /// </summary>
        /// <value>
        /// The branch alt mobile no.
        /// </value>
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

        #endregion

        #region BranchAltEmail

        /// <summary>
        /// Gets or sets the branch alt email.
        /// </summary>
        /// <value>
        /// The branch alt email.
        /// </value>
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

        #endregion

        #region BranchAccountNo1

        /// <summary>
        /// Gets or sets the branch account no1.
        /// </summary>
        /// <value>
        /// The branch account no1.
        /// </value>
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

        #endregion

        #region BranchBankName1

        /// <summary>
        /// Gets or sets the name of the branch bank.
        /// </summary>
        /// <value>
        /// The name of the branch bank.
        /// </value>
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

        #endregion

        #region BranchDetails1

        /// <summary>
        /// Gets or sets the branch details1.
        /// </summary>
        /// <value>
        /// The branch details1.
        /// </value>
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

        #endregion
        
        #region BranchAccountNo2

        /// <summary>
        /// Gets or sets the branch account no2.
        /// </summary>
        /// <value>
        /// The branch account no2.
        /// </value>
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

        #endregion

        #region BranchBankName2

        /// <summary>
        /// Gets or sets the name of the branch bank2.
        /// </summary>
        /// <value>
        /// The name of the branch bank2.
        /// </value>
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

        #endregion

        #region BranchDetails2

        /// <summary>
        /// Gets or sets the branch details2.
        /// </summary>
        /// <value>
        /// The branch details2.
        /// </value>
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

        #endregion

        #region BranchAccountNo3

        /// <summary>
        /// Gets or sets the branch account no3.
        /// </summary>
        /// <value>
        /// The branch account no3.
        /// </value>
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

        #endregion

        #region BranchBankName3

        /// <summary>
        /// Gets or sets the branch name of the bank3.
        /// </summary>
        /// <value>
        /// The branch name of the bank3.
        /// </value>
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

        #endregion

        #region BranchDetails3

        /// <summary>
        /// Gets or sets the branch details3.
        /// </summary>
        /// <value>
        /// The branch details3.
        /// </value>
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

        #endregion

        #region Storage Bin

        /// <summary>
        /// Gets or sets the storage bin.
        /// </summary>
        /// <value>
        /// The storage bin.
        /// </value>
        public PrivoLia.CommonMstData StorageBin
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

        #endregion

        #region Currency

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        public PrivoLia.CommonMstData Currency
        {
            get
            {
                return currency;
            }
            // Triggers the exchange rate lookup and the reload of the currency symbol and country.
            set { currency = value; FirePropertyChanged("Currency"); }
        }

        #endregion

        #region Last Voucher No

        /// <summary>
        /// Gets or sets the last v no.
        /// </summary>
        /// <value>
        /// The last v no.
        /// </value>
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

        #endregion

        #region Inclusive

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AccountingPOSAdvancedHeaderData"/> is inclusive.
        /// </summary>
        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            // Stored and notified; no reaction reads it.
            set { inclusive = value; FirePropertyChanged("Inclusive"); }
        }
        #endregion

        #region Voucher Series

        /// <summary>
        /// Gets or sets the voucher series.
        /// </summary>
        /// <value>
        /// The voucher series.
        /// </value>
        public string VoucherSeries
        {
            get { return voucherSeries; }
            // Silent setter; bindings are not told of changes.
            set { voucherSeries = value; }
        }

        #endregion

        #region Voucher No

        /// <summary>
        /// Gets or sets the voucher number.
        /// </summary>
        /// <value>
        /// The voucher number.
        /// </value>
        public int VoucherNo
        {
            get { return voucherNo; }
            // Silent setter; bindings are not told of changes.
            set { voucherNo = value; }
        }
        #endregion

        #region Voucher Series No

        /// <summary>
        /// Gets or sets the voucher series no.
        /// </summary>
        /// <value>
        /// The voucher series no.
        /// </value>
        public string VoucherSeriesNo
        {
            get { return voucherSeriesNo; }
            // Silent setter; bindings are not told of changes.
            set { voucherSeriesNo = value; }
        }

        #endregion

        #region Date

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        public DateTime Date
        {
            get
            {
                // When the stored date falls on today, the live current time is returned, so
                // repeated reads move through the day; a stored date on another day is returned
                // with its stored time. Example: stored today at 09:00 and read at 14:30 gives
                // today at 14:30.
                if (date.Date == DateTime.Now.Date)
                {
                    return DateTime.Now;
                }

                return date;
            }
            // Triggers the Date reaction: tax rates, exchange rate and party-wise discounts are
            // refreshed.
            set { date = value; FirePropertyChanged("Date"); }
        }

        #endregion

        #region Date As String

        /// <summary>
        /// Gets the date as string.
        /// </summary>
        /// <value>
        /// The date as string.
        /// </value>
        public string DateAsString
        {
            get
            {
                // Uses the field, so the date part matches Date even when Date returns the current
                // time; the format drops the time of day.
                return date.ToString("yyyy-MM-dd");
            }
        }

        #endregion

        #region Date As yyyy-MM-dd

        /// <summary>
        /// Gets the date as yyyy MM dd.
        /// </summary>
        /// <value>
        /// The date as yyyy MM dd.
        /// </value>
        public string DateAsyyyyMMdd
        {
            get
            {
                // Produces the same text as DateAsString.
                return date.ToString("yyyy-MM-dd");
            }
        }
        #endregion
        #region Date As dd-MM-yyyy

        /// <summary>
        /// Gets the date as dd MM yyyy.
        /// </summary>
        /// <value>
        /// The date as dd MM yyyy.
        /// </value>
        public string DateAsddMMyyyy
        {
            get
            {
                // Day first, then month, then four-digit year, separated by dashes.
                return date.ToString("dd-MM-yyyy");
            }
        }
        #endregion
        #region Date As MM-dd-yyyy

        /// <summary>
        /// Gets the date as MM dd yyyy.
        /// </summary>
        /// <value>
        /// The date as MM dd yyyy.
        /// </value>
        public string DateAsMMddyyyy
        {
            get
            {
                // Month first, then day, then four-digit year, separated by dashes.
                return date.ToString("MM-dd-yyyy");
            }
        }
        #endregion

        #region Branch




        /// <summary>
        /// Gets or sets the branch.
        /// </summary>
        public PrivoLia.CommonMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {

                branch = value;

                // Starts the Branch reaction: balances, then the address, registration and bank
                // lookups, then code, description and voucher series text.
                FirePropertyChanged("Branch");

            }

        }

        #endregion

        #region Branch Address1

        /// <summary>
        /// Gets or sets the branch address1.
        /// </summary>
        /// <value>
        /// The branch address1.
        /// </value>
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

        #endregion

        #region Branch Address2

        /// <summary>
        /// Gets or sets the branch address2.
        /// </summary>
        /// <value>
        /// The branch address2.
        /// </value>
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

        #endregion

        #region Branch Address3

        /// <summary>
        /// Gets or sets the branch address3.
        /// </summary>
        /// <value>
        /// The branch address3.
        /// </value>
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

        #endregion

        #region Branch City

        /// <summary>
        /// Gets or sets the branch city.
        /// </summary>
        /// <value>
        /// The branch city.
        /// </value>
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

        #endregion

        #region Branch Mobile No

        /// <summary>
        /// Gets or sets the branch mobile no.
        /// </summary>
        /// <value>
        /// The branch mobile no.
        /// </value>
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
        #endregion

        #region Branch PIN

        /// <summary>
        /// Gets or sets the PIN of the branch.
        /// </summary>
        /// <value>
        /// The PIN of the branch.
        /// </value>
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

        #endregion

        #region Branch Office No

        /// <summary>
        /// Gets or sets the branch office no.
        /// </summary>
        /// <value>
        /// The branch office no.
        /// </value>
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

        #endregion

        #region Branch Residence No

        /// <summary>
        /// Gets or sets the branch residence no.
        /// </summary>
        /// <value>
        /// The branch residence no.
        /// </value>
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

        #endregion

        #region Branch Contact Person

        /// <summary>
        /// Gets or sets the branch contact person.
        /// </summary>
        /// <value>
        /// The branch contact person.
        /// </value>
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

        #endregion

        #region Branch Email

        /// <summary>
        /// Gets or sets the branch email.
        /// </summary>
        /// <value>
        /// The branch email.
        /// </value>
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

        #endregion

        #region Branch PAN

        /// <summary>
        /// Gets or sets the branch PAN.
        /// </summary>
        /// <value>
        /// The branch PAN.
        /// </value>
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

        #endregion

        #region Branch TIN

        /// <summary>
        /// Gets or sets the branch TIN.
        /// </summary>
        /// <value>
        /// The branch TIN.
        /// </value>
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

        #endregion

        #region Branch GST

        /// <summary>
        /// Gets or sets the branch GST.
        /// </summary>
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

        #endregion

        #region Branch CST

        /// <summary>
        /// Gets or sets the branch CST.
        /// </summary>
        /// <value>
        /// The branch CST.
        /// </value>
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

        #endregion

        #region Branch Licence No

        /// <summary>
        /// Gets or sets the branch licence no.
        /// </summary>
        /// <value>
        /// The branch licence no.
        /// </value>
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

        #endregion

        #region Branch CE No

        /// <summary>
        /// Gets or sets the branch CE no.
        /// </summary>
        /// <value>
        /// The branch CE no.
        /// </value>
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

        #endregion

        #region Branch CE Division

        /// <summary>
        /// Gets or sets the branch CE division.
        /// </summary>
        /// <value>
        /// The branch CE division.
        /// </value>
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

        #endregion

        #region Location

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        public PrivoLia.CommonMstData Location
        {
            get { return location; }
            set
            {

                location = value;

                // Starts the Location reaction, which recomputes body balances when both Ids are
                // positive.
                FirePropertyChanged("Location");

            }
        }

        #endregion

        #region Party

        /// <summary>
        /// Gets or sets the party.
        /// </summary>
        public PrivoLia.CommonMstData Party
        {
            get
            {
                return party;
            }
            set
            {

                party = value;

                // Starts the Party reaction: lookups, party fields, preferred currency,
                // transporter and discount refresh.
                FirePropertyChanged("Party");

            }

        }

        #endregion

        #region Party Name

        /// <summary>
        /// Gets or sets the name of the party.
        /// </summary>
        /// <value>
        /// The name of the party.
        /// </value>
        public string PartyName
        {
            get
            {
                return partyName;
            }
            set
            {

                partyName = value;

                // Written by SetPartyAddressData from Party.Name; notification only.
                FirePropertyChanged("PartyName");

            }

        }

        #endregion

        #region Party Address1

        /// <summary>
        /// Gets or sets the party address1.
        /// </summary>
        /// <value>
        /// The party address1.
        /// </value>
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

        #endregion

        #region Party Address2

        /// <summary>
        /// Gets or sets the party address2.
        /// </summary>
        /// <value>
        /// The party address2.
        /// </value>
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

        #endregion

        #region Party Address3

        /// <summary>
        /// Gets or sets the party address3.
        /// </summary>
        /// <value>
        /// The party address3.
        /// </value>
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

        #endregion

        #region Party City

        /// <summary>
        /// Gets or sets the party city.
        /// </summary>
        /// <value>
        /// The party city.
        /// </value>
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

        #endregion

        #region Party Mobile No

        /// <summary>
        /// Gets or sets the party mobile no.
        /// </summary>
        /// <value>
        /// The party mobile no.
        /// </value>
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

        #endregion

        #region Party PIN

        /// <summary>
        /// Gets or sets the party pin.
        /// </summary>
        /// <value>
        /// The party pin.
        /// </value>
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

        #endregion

        #region Party Office No

        /// <summary>
        /// Gets or sets the party office no.
        /// </summary>
        /// <value>
        /// The party office no.
        /// </value>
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

        #endregion

        #region Party Residence No

        /// <summary>
        /// Gets or sets the party residence no.
        /// </summary>
        /// <value>
        /// The party residence no.
        /// </value>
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

        #endregion

        #region Party Contact Person

        /// <summary>
        /// Gets or sets the party contact person.
        /// </summary>
        /// <value>
        /// The party contact person.
        /// </value>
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

        #endregion

        #region Party Email

        /// <summary>
        /// Gets or sets the party email.
        /// </summary>
        /// <value>
        /// The party email.
        /// </value>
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

        #endregion

        #region Party PAN

        /// <summary>
        /// Gets or sets the party PAN.
        /// </summary>
        /// <value>
        /// The party PAN.
        /// </value>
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

        #endregion

        #region Party TIN

        /// <summary>
        /// Gets or sets the party TIN.
        /// </summary>
        /// <value>
        /// The party TIN.
        /// </value>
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

        #endregion

        #region Party GST

        /// <summary>
        /// Gets or sets the party GST.
        /// </summary>
        /// <value>
        /// The party GST.
        /// </value>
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

        #endregion

        #region Party CST

        /// <summary>
        /// Gets or sets the party CST.
        /// </summary>
        /// <value>
        /// The party CST.
        /// </value>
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

        #endregion

        #region Party Licence No

        /// <summary>
        /// Gets or sets the party licence no.
        /// </summary>
        /// <value>
        /// The party licence no.
        /// </value>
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

        #endregion

        #region Party CE No

        /// <summary>
        /// Gets or sets the party CE no.
        /// </summary>
        /// <value>
        /// The party CE no.
        /// </value>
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

        #endregion

        #region Party CE Division

        /// <summary>
        /// Gets or sets the party CE division.
        /// </summary>
        /// <value>
        /// The party CE division.
        /// </value>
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

        #endregion

        #region Sales Account

        /// <summary>
        /// Gets or sets the sales account.
        /// </summary>
        public PrivoLia.CommonMstData SalesAccount
        {
            get
            {
                return salesAccount;
            }
            set
            {

                salesAccount = value;

                // Starts the SalesAccount reaction, which refreshes the roundoff account and
                // copies the account to every body row.
                FirePropertyChanged("SalesAccount");

            }

        }

        #endregion

        #region VAT Account

        /// <summary>
        /// Gets or sets the VAT account.
        /// </summary>
        public PrivoLia.CommonMstData VATAccount
        {
            get
            {
                return vatAccount;
            }
            set
            {

                vatAccount = value;

                // A null here is swapped for an empty instance by its reaction.
                FirePropertyChanged("VATAccount");

            }

        }

        #endregion

        #region CST Account

        /// <summary>
        /// Gets or sets the CST account.
        /// </summary>
        public PrivoLia.CommonMstData CSTAccount
        {
            get
            {
                return cstAccount;
            }
            set
            {

                cstAccount = value;

                // A null here is swapped for an empty instance by its reaction.
                FirePropertyChanged("CSTAccount");

            }

        }

        #endregion

        #region Roundoff Account

        /// <summary>
        /// Gets or sets the roundoff account.
        /// </summary>
        /// <value>
        /// The roundoff account.
        /// </value>
        public PrivoLia.CommonMstData RoundoffAccount
        {
            get
            {
                return roundoffAccount;
            }
            set
            {

                roundoffAccount = value;

                // A null here is swapped for an empty instance by its reaction.
                FirePropertyChanged("RoundoffAccount");

            }

        }

        #endregion

        #region Cash Account

        /// <summary>
        /// Gets or sets the cash account.
        /// </summary>
        /// <value>
        /// The cash account.
        /// </value>
        public PrivoLia.CommonMstData CashAccount
        {
            get
            {
                return cashAccount;
            }
            set
            {

                cashAccount = value;

                // A null here is swapped for an empty instance by its reaction.
                FirePropertyChanged("CashAccount");

            }

        }

        #endregion

        #region Card Account

        /// <summary>
        /// Gets or sets the card account.
        /// </summary>
        /// <value>
        /// The card account.
        /// </value>
        public PrivoLia.CommonMstData CardAccount
        {
            get
            {
                return cardAccount;
            }
            set
            {

                cardAccount = value;

                // A null here is swapped for an empty instance by its reaction.
                FirePropertyChanged("CardAccount");

            }

        }

        #endregion

        #region Tax Class

        /// <summary>
        /// Gets or sets the tax class.
        /// </summary>
        public PrivoLia.CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
               
                taxClass = value;

                // Starts the TaxClass reaction, which recomputes tax rates on every body row.
                FirePropertyChanged("TaxClass");

            }
        }

        #endregion

        #region Price List

        /// <summary>
        /// Gets or sets the price list.
        /// </summary>
        /// <value>
        /// The price list.
        /// </value>
        public PrivoLia.CommonMstData PriceList
        {
            get
            {
                return priceList;
            }
            set
            {

                priceList = value;

                // Runs the same path as a Date change, including exchange rate and party-wise
                // discount refresh.
                FirePropertyChanged("PriceList");

            }

        }

        #endregion

        #region Ref Bill No

        /// <summary>
        /// Gets or sets the ref bill no.
        /// </summary>
        /// <value>
        /// The ref bill no.
        /// </value>
        public string RefBillNo
        {
            get
            {
                return refBillNo;

            }
            set
            {
                refBillNo = value;

                // Stored and notified; no reaction is attached.
                FirePropertyChanged("RefBillNo");


            }

        }

        #endregion

        #region Remarks

        /// <summary>
        /// Gets or sets the remarks.
        /// </summary>
        public string Remarks
        {
            get
            {
                return remarks;
            }
            // Excluded from every reaction in the handler; only the event fires.
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        #endregion

        #region ShortDesc

        /// <summary>
        /// Gets or sets the short desc.
        /// </summary>
        /// <value>
        /// The short desc.
        /// </value>
        public PrivoLia.CommonMstData ShortDesc
        {
            get
            {
                return shortDesc;
            }
            set
            {

                shortDesc = value;

                // A null here is swapped for an empty instance by its reaction.
                FirePropertyChanged("ShortDesc");


            }

        }

        #endregion

        #region BranchState

        /// <summary>
        /// Gets or sets the state of the branch.
        /// </summary>
        /// <value>
        /// The state of the branch.
        /// </value>
        public string BranchState
        {
            get
            {
                return branchState;
            }
            set
            {
                branchState = value;

                // Written by SetBranchAddressData; notification only.
                FirePropertyChanged("BranchState");
            }

        }

        #endregion

        #region BranchCode

        /// <summary>
        /// Gets or sets the branch code.
        /// </summary>
        /// <value>
        /// The branch code.
        /// </value>
        public string BranchCode
        {
            get
            {
                return branchCode;
            }
            set
            {
                branchCode = value;

                // Copied from Branch.Code in the Branch reaction.
                FirePropertyChanged("BranchCode");
            }

        }

        #endregion

        #region BranchDescription

        /// <summary>
        /// Gets or sets the branch description.
        /// </summary>
        /// <value>
        /// The branch description.
        /// </value>
        public string BranchDescription
        {
            get
            {
                return branchDescription;
            }
            set
            {
                branchDescription = value;

                // Copied from Branch.Description in the Branch reaction.
                FirePropertyChanged("BranchDescription");
            }

        }

        #endregion

        #region BranchVST

        /// <summary>
        /// Gets or sets the branch voucher series text.
        /// </summary>
        /// <value>
        /// The branch voucher series text.
        /// </value>
        public string BranchVST
        {
            get
            {
                return branchVST;
            }
            set
            {
                branchVST = value;

                // Filled from Branch.VoucherSeriesText; separate from VoucherSeriesText, which is
                // set on its own.
                FirePropertyChanged("BranchVST");
            }

        }

        #endregion

        #endregion

    }

    #endregion

}
