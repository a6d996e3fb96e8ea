/*
 * Holds the header of a point-of-sale voucher for a bound view: date, branch, party, accounts,
 * currency, logistics and numbering. It keeps the view model's line rows and charge/deduction rows
 * in step with that header. Master-data properties replace a null value with an empty
 * CommonMstData, so readers can use Id without null checks. Most setters raise PropertyChanged
 * through FirePropertyChanged, and those passing true also run OnPropertyChanged. That method
 * pushes the new value into _viewModel's _bodyDataSource and _chargesDeductionDataSource and
 * rebuilds totals. Some cascades set further properties; for example, changing Date reloads
 * ExchangeRate, which starts its own cascade.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace PrivoLia
{
    public class AccPOSNewHeaderData : INotifyPropertyChanged
    {
        #region Variables
        /// <summary>
        /// View model whose row collections and summary methods the cascades in OnPropertyChanged
        /// read and update; it is supplied by the constructor and never replaced.
        /// </summary>
        private AccPOSNewViewModel _viewModel;
        /// <summary>
        /// Helper used for exchange-rate lookups in OnPropertyChanged; GetCurrencyProperties makes
        /// its own local instance instead of using this one.
        /// </summary>
        private ListHelper lh;
        /// <summary>
        /// Loads the party's preferences, address and registration info when Party changes.
        /// </summary>
        private MasterPropertiesHelper _mph;

        /// <summary>
        /// Master-data fields start as empty CommonMstData objects so Id reads work before anything
        /// is assigned; the date fields start at the moment the object is created.
        /// </summary>
        private DateTime date = DateTime.Now; private CommonMstData branch = new CommonMstData(); private CommonMstData location = new CommonMstData();
        private CommonMstData party = new CommonMstData(); private string partyName = string.Empty; private string partyEmail = string.Empty; private string partyGST = string.Empty;
        private CommonMstData salesAccount = new CommonMstData(); private CommonMstData cashAccount = new CommonMstData(); private CommonMstData cardAccount = new CommonMstData();
        private CommonMstData taxClass = new CommonMstData(); private CommonMstData priceList = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        /// <summary>
        /// Customer, mobile and email are overwritten from the party's address data whenever Party
        /// changes.
        /// </summary>
        private string customer = string.Empty; private string mobileNo = string.Empty; private string email = string.Empty; private DateTime dob = DateTime.Now; private string copyVNo = string.Empty; private string remarks = string.Empty;
        private string refBillNo = string.Empty; private DateTime refBillDate = DateTime.Now;
        private string code = string.Empty; private string description = string.Empty; private string address1 = string.Empty; private string address2 = string.Empty;
        private string lastVno = string.Empty; private string voucherSeriesNo = string.Empty; private int voucherNo = 0; private string voucherSeries = string.Empty;
        private CommonMstData currency = new CommonMstData(); private decimal discPercentage = 0; private CommonMstData storageBin = new CommonMstData();
        private string address3 = string.Empty; private string mrVNo = string.Empty; private string transactedUser = string.Empty; private string voucherSeriesText = string.Empty; private int manualVoucher = 0;
        /// <summary>
        /// Starts at 1 rather than 0; the ExchangeRate cascade only pushes rates above zero into
        /// the rows.
        /// </summary>
        private decimal exchangeRate = 1; private CommonMstData exchangeRateType = new CommonMstData();
        private string currencySymbol = string.Empty; private string currencyCountry = string.Empty;
        private string lrNo = string.Empty; private CommonMstData division = new CommonMstData();
        /// <summary>
        /// editBinId is compared with StorageBin.Id to decide whether pending raised quantities
        /// count toward line balances.
        /// </summary>
        private long editBinId = 0; private long copyVNoTransId = 0;
        private long holdedAgainstTransId = 0;
        private CommonMstData exSalesAccount = new CommonMstData(); private string duplicateCopy = string.Empty; private decimal discAmount = 0;
        private DateTime dueDate = DateTime.Now;
        private CommonMstData partyForConfiguration = new CommonMstData(); private string customerForConfiguration = string.Empty;
        private CommonMstData roundoffAccount = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private string userName = string.Empty;

        #region Logistics
        private CommonMstData transporter = new CommonMstData();
        private DateTime lrDate = DateTime.Now;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        #endregion
        private CommonMstData agent = new CommonMstData();
        #endregion

        #region Properties
        #region Normal properties

        public string UserName { get { return userName; } set { userName = value; } }

        /// <summary>
        /// Like the other master-data setters, stores an empty CommonMstData for null and raises
        /// PropertyChanged without the OnPropertyChanged cascade.
        /// </summary>
        public CommonMstData VoucherType { get { return voucherType; } set { voucherType = value != null ? value : new CommonMstData(); FirePropertyChanged("VoucherType", false); } }

        /// <summary>
        /// Null becomes an empty CommonMstData; this setter raises no change notification at all.
        /// </summary>
        public CommonMstData RoundoffAccount
        {
            get { return roundoffAccount; }
            set { roundoffAccount = value != null ? value : new CommonMstData(); }
        }

        public string CustomerForConfiguration { get { return customerForConfiguration; } set { customerForConfiguration = value; } }

        public CommonMstData PartyForConfiguration
        {
            get { return partyForConfiguration; }
            set { partyForConfiguration = value != null ? value : new CommonMstData(); }
        }

        public DateTime DueDate { get { return dueDate; } set { dueDate = value; } }

        /// <summary>
        /// Formats the stored due date as four-digit year, two-digit month and two-digit day joined
        /// by hyphens; the next two properties only reorder the same parts.
        /// </summary>
        public string DueDateAsyyyyMMdd { get { return dueDate.ToString("yyyy-MM-dd"); } }

        public string DueDateAsddMMyyyy { get { return dueDate.ToString("dd-MM-yyyy"); } }

        public string DueDateAsMMddyyyy { get { return dueDate.ToString("MM-dd-yyyy"); } }

        /// <summary>
        /// Raises PropertyChanged only; a discount change starts no cascade from this class.
        /// </summary>
        public decimal DiscAmount { get { return discAmount; } set { discAmount = value; FirePropertyChanged("DiscAmount", false); } }
        public string DuplicateCopy
        {
            get { return duplicateCopy; }
            set { duplicateCopy = value; }
        }
        public long HoldedAgainstTransId { get { return holdedAgainstTransId; } set { holdedAgainstTransId = value; } }
        public long CopyVNoTransId
        {
            get { return copyVNoTransId; }
            set { copyVNoTransId = value; }
        }
        /// <summary>
        /// When this id equals StorageBin.Id, SetBodyProductBalanceByChangeOfBranchOrLocation adds
        /// each line's PendingRaisedQty back to its balance.
        /// </summary>
        public long EditBinId
        {
            get { return editBinId; }
            set { editBinId = value; }
        }

        public CommonMstData Division
        {
            get { return division; }
            set
            {
                division = value != null ? value : new CommonMstData();
                FirePropertyChanged("Division", false);
            }
        }
        public string LRNo { get { return lrNo; } set { lrNo = value; FirePropertyChanged("LRNo", false); } }
        public DateTime LRDate
        {
            get { return lrDate; }
            set { lrDate = value; FirePropertyChanged("LRDate", false); }
        }
        public string LRDateAsString { get { return lrDate.ToString("yyyy-MM-dd"); } }

        public string Broker { get { return broker; } set { broker = value; } }
        public string Waybill { get { return waybill; } set { waybill = value; } }
        public string Vehicle { get { return vehicle; } set { vehicle = value; } }
        public string Driver { get { return driver; } set { driver = value; } }


        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value != null ? value : new CommonMstData(); FirePropertyChanged("Agent", false); }
        }
        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value != null ? value : new CommonMstData();
                FirePropertyChanged("Transporter", false);
            }
        }

        public string CurrencySymbol { get { return currencySymbol; } set { currencySymbol = value; } }
        public string CurrencyCountry { get { return currencyCountry; } set { currencyCountry = value; } }

        /// <summary>
        /// Passes true, so a new rate type makes OnPropertyChanged look up the rate for the current
        /// Currency, rate type and Date.
        /// </summary>
        public CommonMstData ExchangeRateType { get { return exchangeRateType; } set { exchangeRateType = value != null ? value : new CommonMstData(); FirePropertyChanged("ExchangeRateType", true); } }
        /// <summary>
        /// Passes true: a positive value is pushed to every line and charge/deduction row, then
        /// totals are rebuilt. When set from the Date, Currency or ExchangeRateType cascades, this
        /// cascade runs nested inside theirs.
        /// </summary>
        public decimal ExchangeRate { get { return exchangeRate; } set { exchangeRate = value;FirePropertyChanged("ExchangeRate",true); } }
        public string VoucherSeriesText { get { return voucherSeriesText; } set { voucherSeriesText = value; } }
        public int ManualVoucher { get { return manualVoucher; } set { manualVoucher = value; } }
        public CommonMstData Executive { get { return executive; } set { executive = value != null ? value : new CommonMstData();FirePropertyChanged("Executive",false); } }
        public string TransactedUser { get { return transactedUser; } set { transactedUser = value; } }
        public string MrVNo { get { return mrVNo; } set { mrVNo = value; } }
        public string Address3 { get { return address3; } set { address3 = value; FirePropertyChanged("Address3", false); } }
        /// <summary>
        /// Passes true; the cascade recomputes line balances for the current Branch and Location
        /// with the new bin.
        /// </summary>
        public CommonMstData StorageBin { get {return storageBin;} set { storageBin = value != null ? value : new CommonMstData();FirePropertyChanged("StorageBin",true); } }
        public decimal DiscPercentage
        {
            get { return discPercentage; }
            set
            {
                discPercentage = value;
                FirePropertyChanged("DiscPercentage", false);
            }
        }
        /// <summary>
        /// Passes true; the cascade reloads the exchange rate and then the currency's country and
        /// symbol.
        /// </summary>
        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value != null ? value : new CommonMstData();
                FirePropertyChanged("Currency", true);
            }
        }

        public string LastVNo
        {
            get { return lastVno; }
            set { lastVno = value; }
        }
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; }
        }
        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        public string VoucherSeriesNo
        {
            get { return voucherSeriesNo; }
            set { voucherSeriesNo = value; }
        }

        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        public string Address1
        {
            get { return address1; }
            set { address1 = value;FirePropertyChanged("Address1",false); }
        }
        public string Address2
        {
            get { return address2; }
            set { address2 = value; FirePropertyChanged("Address2",false); }
        }

        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; FirePropertyChanged("RefBillNo",false); } }

        /// <summary>
        /// Returns the current time instead of the stored value whenever the stored date falls on
        /// today, so the time part moves between reads; the string formats below use the stored
        /// field unchanged.
        /// </summary>
        public DateTime RefBillDate { get { if (refBillDate.Date == DateTime.Now.Date) { return DateTime.Now; } else return refBillDate; } set { refBillDate = value; FirePropertyChanged("RefBillDate", false); } }

        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public string RefBillDateAsyyyyMMdd { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public string RefBillDateAsddMMyyyy { get { return refBillDate.ToString("dd-MM-yyyy"); } }
        public string RefBillDateAsMMddyyyy { get { return refBillDate.ToString("MM-dd-yyyy"); } }

        /// <summary>
        /// Same today rule as RefBillDate: a voucher dated today reads as the current moment. The
        /// setter passes true, so a new date reprices lines, redates charge rows and reloads the
        /// exchange rate.
        /// </summary>
        public DateTime Date { get { if (date.Date == DateTime.Now.Date) { return DateTime.Now; } else return date; } set { date = value; FirePropertyChanged("Date", true); } }

        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
        public string DateAsMMddyyyy { get { return date.ToString("MM-dd-yyyy"); } }

        /// <summary>
        /// Passes true, but OnPropertyChanged has an empty branch for Branch, so only
        /// PropertyChanged listeners react.
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value != null ? value : new CommonMstData();
                FirePropertyChanged("Branch", true);
            }
        }
        /// <summary>
        /// Passes false, so a new location alone does not recompute line balances; only a
        /// StorageBin change does.
        /// </summary>
        public CommonMstData Location
        {
            get { return location; }
            set { location = value != null ? value : new CommonMstData(); FirePropertyChanged("Location", false); }
        }
        /// <summary>
        /// Passes true; the cascade sets DueDate and copies the party's contact, address and GST
        /// details into this header.
        /// </summary>
        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value != null ? value : new CommonMstData();
                FirePropertyChanged("Party", true);
            }
        }

        /// <summary>
        /// Filled from Party.Name by SetPartyAddressData, together with Customer.
        /// </summary>
        public string PartyName
        {
            get { return partyName; }
            set { partyName = value; }
        }
        public string PartyEmail
        {
            get { return partyEmail; }
            set { partyEmail = value; }
        }
        public string PartyGST
        {
            get { return partyGST; }
            set { partyGST = value; }
        }

        public CommonMstData SalesAccount
        {
            get { return salesAccount; }
            set { salesAccount = value != null ? value : new CommonMstData(); FirePropertyChanged("SalesAccount", false); }
        }
        public CommonMstData CashAccount
        {
            get { return cashAccount; }
            set { cashAccount = value != null ? value : new CommonMstData(); FirePropertyChanged("CashAccount", false); }
        }
        public CommonMstData CardAccount
        {
            get { return cardAccount; }
            set { cardAccount = value != null ? value : new CommonMstData(); FirePropertyChanged("CardAccount", false); }
        }
        /// <summary>
        /// Passes true; the cascade recalculates tax on each line and assigns this class to each
        /// charge/deduction row.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value != null ? value : new CommonMstData();
                FirePropertyChanged("TaxClass", true);
            }
        }
        /// <summary>
        /// Passes true; because the setter never stores null, the cascade reprices lines whenever a
        /// body collection exists, even for an empty price list with Id 0.
        /// </summary>
        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value != null ? value : new CommonMstData();
                FirePropertyChanged("PriceList", true);
            }
        }

        public string Customer
        {
            get { return customer; }
            set { customer = value; }
        }

        /// <summary>
        /// MobileNo and Email raise PropertyChanged but no cascade; SetPartyAddressData overwrites
        /// both when Party changes.
        /// </summary>
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; FirePropertyChanged("MobileNo",false); } }
        public string Email { get { return email; } set { email = value; FirePropertyChanged("Email",false); } }
        public DateTime DOB { get { return dob; } set { dob = value; } }

        public string DOBAsString { get { return dob.ToString("yyyy-MM-dd"); } }

        public string CopyVNo { get { return copyVNo; } set { copyVNo = value;FirePropertyChanged("CopyVNo",false); } }

        public string Remarks { get { return remarks; } set { remarks = value;FirePropertyChanged("Remarks",false); } }
        public CommonMstData ExSalesAccount
        {
            get { return exSalesAccount; }
            set { exSalesAccount = value != null ? value : new CommonMstData(); FirePropertyChanged("ExSalesAccount", false); }
        }
        #endregion
        #endregion

        #region Contructor

        /// <summary>
        /// The view model must have its collections in place before any cascading property is set,
        /// because OnPropertyChanged dereferences it.
        /// </summary>
        public AccPOSNewHeaderData(AccPOSNewViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            _mph = new MasterPropertiesHelper();
        }
        #endregion
        #region Methods

        /// <summary>
        /// Fills CurrencyCountry and CurrencySymbol from the currency's data row. Does nothing for
        /// an Id of 0 or below, and keeps the previous values when no row comes back.
        /// </summary>
        public void GetCurrencyProperties()
        {
            if (Currency.Id > 0)
            {
                // Local helper that shadows the field of the same name.
                ListHelper lh = new ListHelper();
                DataRow r = lh.GetCurrencyProperties(Currency.Id);
                if (r != null)
                {
                    CurrencyCountry = r["CurrencyCountry"].ToString();
                    CurrencySymbol = r["CurrencySymbol"].ToString();
                }
            }
        }

        #endregion
        #region Event

        /// <summary>
        /// The empty delegate makes the event non-null from the start, so the null check in
        /// FirePropertyChanged passes even when no view has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion

        /// <summary>
        /// Raises PropertyChanged first, so bound views see the new value before any cascade runs;
        /// isProp then decides whether OnPropertyChanged updates dependent rows. An empty or null
        /// name raises nothing.
        /// </summary>
        private void FirePropertyChanged(string propertyName, bool isProp)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
                    if (isProp) OnPropertyChanged(propertyName);
                }
            }
        }

        /// <summary>
        /// Dispatches on the property name to the side effects of a header change. Each query ends
        /// in ToList because its select calls change rows and LINQ is deferred. Without forcing
        /// evaluation, no row would change; the resulting lists themselves are discarded.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (propertyName == "Date")
            {
                // Lines are repriced for the new date only when a real price list is chosen,
                // meaning its Id is above 0.
                if (PriceList != null && PriceList.Id > 0)
                {
                    var t = (from x in _viewModel._bodyDataSource
                             select x
                             into y
                             select SetRateMRPAndDiscRateByChangeOfDate(y)).ToList();
                }
                if (_viewModel._chargesDeductionDataSource != null)
                {
                    var t = (from x in _viewModel._chargesDeductionDataSource
                             select x
                             into y
                             select SetDate(y)).ToList();
                }
                // Totals are rebuilt before the exchange rate is reloaded; setting ExchangeRate
                // then rebuilds them again if the new rate is positive.
                _viewModel.UpdateSummaryData();
                ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
            }

            else if (propertyName == "PriceList")
            {
                if (PriceList != null && _viewModel._bodyDataSource != null)
                {
                    var temp = (from x in _viewModel._bodyDataSource
                                select x
                                into y
                                select SetRateMRPAndDiscRateByChangeOfProductOrUnit(y)).ToList();
                }
                _viewModel.UpdateSummaryData();
            }
            else if (propertyName == "TaxClass")
            {
                if (TaxClass != null && _viewModel._bodyDataSource != null)
                {
                    var temp = (from x in _viewModel._bodyDataSource
                                select x
                                into y
                                select SetTaxRates(y)).ToList();
                }
                if (_viewModel._chargesDeductionDataSource != null)
                {
                    var temp = (from x in _viewModel._chargesDeductionDataSource
                                select x
                                into y
                                select SetTaxClass(y)).ToList();
                }
                _viewModel.UpdateSummaryData();
            }
            else if (propertyName == "Branch")
            {
            }
            else if (propertyName == "StorageBin")
            {
                // Passes the current Branch and Location ids; both must be above zero for any
                // balance to change.
                SetBodyProductBalanceByChangeOfBranchOrLocation(Branch.Id, Location.Id);
            }
            else if (propertyName == "Party")
            {
                // The due date counts from the stored date field rather than the Date property.
                // With DueDays of 30, DueDate lands 30 days after the voucher date; zero or
                // negative days make it the voucher date itself.
                AccountPreferencesData pref = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);
                if (pref.DueDays > 0)
                {
                    DueDate = date.AddDays(pref.DueDays);
                }
                else
                {
                    DueDate = date;
                }
                // Address data is applied before registration info; each copy raises
                // PropertyChanged for the fields whose setters notify.
                AccountAddressData add = _mph.GetMstAddressDataByGivenId(Party.Id);
                AccountRegistrationInfoData info = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);
                SetPartyAddressData(add);
                SetPartyRegistrationInfoData(info);
            }
            else if (propertyName == "ExchangeRateType")
            {
                ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
            }
            else if (propertyName == "Currency")
            {
                // The rate is looked up before GetCurrencyProperties, so ExchangeRate listeners
                // see the new rate while symbol and country may still belong to the previous
                // currency.
                ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                GetCurrencyProperties();
            }
            else if (propertyName == "ExchangeRate")
            {
                // A rate of zero or below leaves every row on its previous rate and skips both
                // summary refreshes.
                if (ExchangeRate > 0)
                {
                    var temp = (from x in _viewModel._bodyDataSource
                                select x
                                into y
                                select SetExchangeRate(y)).ToList();
                    var temp1 = (from x in _viewModel._chargesDeductionDataSource
                                 select x
                                 into y
                                 select SetCDExchangeRate(y)).ToList();
                    // Rows with positive charges or deductions re-raise their own change event, so
                    // their dependants recalculate under the new rate; rows at zero are skipped.
                    var temp2 = (from x in _viewModel._chargesDeductionDataSource
                                 where (x.Charges > 0)
                                 select x
                                 into y
                                 select SetFirePropertyChangedCharges(y)).ToList();
                    var temp3 = (from x in _viewModel._chargesDeductionDataSource
                                 where (x.Deductions > 0)
                                 select x
                                 into y
                                 select SetFirePropertyChangedDeductions(y)).ToList();
                    // Summary totals are rebuilt before the charges/deductions data.
                    _viewModel.UpdateSummaryData();
                    _viewModel.UpdateChargesDeductionsData();
                }
            }
        }

        /// <summary>
        /// Recomputes stock balance for each line whose product Id is above zero. When the selected
        /// bin is the one being edited (EditBinId), each line's PendingRaisedQty is included.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                if (branchId>0 && locationId>0)
                {
                    if(StorageBin != null && StorageBin.Id==EditBinId)
                    {
                        var temp2 = (from x in _viewModel._bodyDataSource
                                     where (x.Product.Id > 0)
                                     select x
                                         into y
                                     select SetBalanceByBranchAndLocation(y, branchId, locationId, StorageBin.Id, true)).ToList();
                    }
                    else
                    {
                        var temp2 = (from x in _viewModel._bodyDataSource
                                     where (x.Product.Id > 0)
                                     select x
                                         into y
                                     select SetBalanceByBranchAndLocation(y, branchId, locationId, StorageBin.Id, false)).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Sets Balance from the line's own lookup. With includePendingRaisedQty, a lookup of 8 and
        /// a pending quantity of 2 give a balance of 10; without it the balance is 8.
        /// </summary>
        private AccPOSNewBodyData SetBalanceByBranchAndLocation(AccPOSNewBodyData data, long branchId, long locationId, long binId, bool includePendingRaisedQty)
        {
            if (includePendingRaisedQty)
            {
                data.Balance = data.GetBalanceByBranchAndLocation(branchId, locationId, binId, data.Product)+data.PendingRaisedQty;
            }
            else
            {
                data.Balance = data.GetBalanceByBranchAndLocation(branchId, locationId, binId, data.Product);
            }
            return data;
        }

        /// <summary>
        /// Copies Date, which for a voucher dated today is the current moment rather than the
        /// stored value.
        /// </summary>
        private ChargesDeductionData SetDate(ChargesDeductionData data)
        {
            data.Date = Date;
            return data;
        }

        private AccPOSNewBodyData SetRateMRPAndDiscRateByChangeOfDate(AccPOSNewBodyData data)
        {
            data.SetRateMRPAndDiscRateByChangeOfDate();
            return data;
        }

        private AccPOSNewBodyData SetRateMRPAndDiscRateByChangeOfProductOrUnit(AccPOSNewBodyData data)
        {
            data.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
            return data;
        }
        /// <summary>
        /// Tax rates are set first, then SetInclFields runs on the updated row.
        /// </summary>
        private AccPOSNewBodyData SetTaxRates(AccPOSNewBodyData data)
        {
            data.SetTaxRates();
            data.SetInclFields();
            return data;
        }
        private ChargesDeductionData SetTaxClass(ChargesDeductionData data)
        {
            data.TaxClass = TaxClass;
            return data;
        }
        /// <summary>
        /// Gives each charge/deduction row the header's rate; SetExchangeRate does the same for
        /// lines through SetInCCFields.
        /// </summary>
        private ChargesDeductionData SetCDExchangeRate(ChargesDeductionData data)
        {
            data.ExchangeRate = ExchangeRate;
            return data;
        }
        private ChargesDeductionData SetFirePropertyChangedCharges(ChargesDeductionData data)
        {
            data.FirePropertyChanged("Charges");
            return data;
        }

        private ChargesDeductionData SetFirePropertyChangedDeductions(ChargesDeductionData data)
        {
            data.FirePropertyChanged("Deductions");
            return data;
        }
        private AccPOSNewBodyData SetExchangeRate(AccPOSNewBodyData data)
        {
            data.SetInCCFields(ExchangeRate);
            return data;
        }

        /// <summary>
        /// Copies party identity and contact details into the header. Customer and PartyName both
        /// take Party.Name, and PartyEmail repeats the address email. Code and Description read the
        /// party field, which holds the same object Party returns.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            Customer = Party.Name;
            MobileNo = addressData.MobileNo;
            Email = addressData.Email;
            Code = party.Code;
            Description = party.Description;
            Address1 = addressData.Address1;
            Address2 = addressData.Address2;
            Address3 = addressData.Address3;
            PartyName = Party.Name;
            PartyEmail = addressData.Email;
        }
        /// <summary>
        /// Only GST is taken from the registration info.
        /// </summary>
        private void SetPartyRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            PartyGST = registrationInfoData.GST;
        }
    }
}
