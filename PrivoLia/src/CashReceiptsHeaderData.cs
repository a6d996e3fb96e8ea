/*
 * Holds the header of a cash receipt voucher for a data-bound screen. It covers the chosen branch,
 * party account, currency, tax and transport details, plus flattened copies of the branch's and
 * the party's address and registration fields. Every notifying setter goes through
 * FirePropertyChanges, which raises PropertyChanged and then, for some properties, runs a
 * follow-up: it may replace a null with an empty object, copy address fields, reload the customer
 * group, look up an exchange rate, or ask the owning view model to refresh its body rows and
 * footer. These follow-ups run only while PropertyChanged has a subscriber. One assignment can
 * therefore set others in turn; for example, a Date or Currency change reaches ExchangeRate, which
 * then refreshes row amounts and the footer.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Each instance is tied to one CashReceiptsViewModel. Its change follow-ups read and update
    /// that view model's body rows, footer and customer group list, so the view model should have
    /// these ready before bound properties of the header are set.
    /// </summary>
    public class CashReceiptsHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Helper that supplies the server date, exchange rates and customer group lookups. It is
        /// created once in the constructor and used by the follow-ups in FirePropertyChanges and
        /// SetCustomerGroupofSelectedBranch.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Owning view model, used for _bodyDataSource, CustomerGroupList and UpdateFooterData. It
        /// is dereferenced directly in those follow-ups, so it must be non-null by the time Branch,
        /// Inclusive, TaxClass or ExchangeRate changes while a listener is attached.
        /// </summary>
        CashReceiptsViewModel _viewModel;

        /// <summary>
        /// Raised by FirePropertyChanges. While no handler is attached, setters still store their
        /// values but every side effect is skipped, including the replacement of null with an empty
        /// object.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// While bound, assigning null here is turned into an empty PartyMstData, so readers of the
        /// property get a non-null account with default data.
        /// </summary>
        public PartyMstData RoundoffAccount
        {
            get
            {
                return roundoffAccount;
            }
            set
            {
                roundoffAccount = value;
                FirePropertyChanges("RoundoffAccount");
            }
        }
        /// <summary>
        /// Agent and Transporter follow the same rule: while bound, a null assignment is replaced
        /// by an empty CommonMstData.
        /// </summary>
        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }
        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }
        /// <summary>
        /// Unlike Date, a change here raises only its own notification and triggers no exchange
        /// rate lookup.
        /// </summary>
        public DateTime LRDate
        {
            get { return lrDate; }
            set
            {
                lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }
        /// <summary>
        /// The "-" in these patterns is a literal character, so the separator does not vary by
        /// culture. This form orders year, month, day, and LRDateAsddMMyyyy reverses that to day,
        /// month, year.
        /// </summary>
        public string LRDateAsString
        {
            get
            {
                return this.lrDate.ToString("yyyy-MM-dd");
            }
        }
        public string LRDateAsddMMyyyy
        {
            get
            {
                return this.lrDate.ToString("dd-MM-yyyy");
            }
        }
        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanges("LRNo");
            }
        }
        public bool RLP
        {
            get { return rlp; }
            set
            {
                rlp = value;
                FirePropertyChanges("RLP");
            }
        }
        /// <summary>
        /// Normally filled by SetCustomerGroupofSelectedBranch whenever Branch changes. While
        /// bound, a null assignment becomes an empty MstType.
        /// </summary>
        public MstType CustomerGroup
        {
            get
            {
                return customerGroup;
            }
            set
            {
                customerGroup = value;
                FirePropertyChanges("CustomerGroup");
            }
        }
        /// <summary>
        /// Fallback group id that SetCustomerGroupofSelectedBranch uses when the helper finds no
        /// group for the branch. Changing it does not reload the group by itself, so it has to be
        /// set before Branch for the fallback to take effect.
        /// </summary>
        public long ConfigCustGroupId
        {
            get
            {
                return configCustGroupId;
            }
            set
            {
                configCustGroupId = value;
                FirePropertyChanges("ConfigCustGroupId");
            }
        }
        public bool IsMultiBranchPendingsConfig
        {
            get
            {
                return isMultiBranchPendingsConfig;
            }
            set
            {
                isMultiBranchPendingsConfig = value;
                FirePropertyChanges("IsMultiBranchPendingsConfig");
            }
        }
        public bool IsMultiBranchPendings
        {
            get
            {
                return isMultiBranchPendings;
            }
            set
            {
                isMultiBranchPendings = value;
                FirePropertyChanges("IsMultiBranchPendings");
            }
        }
        public decimal ClosingAmount
        {
            get
            {
                return closingAmount;
            }
            set
            {
                closingAmount = value;
                FirePropertyChanges("ClosingAmount");
            }
        }
        public decimal ClosingAmountInCC
        {
            get
            {
                return closingAmountInCC;
            }
            set
            {
                closingAmountInCC = value;
                FirePropertyChanges("ClosingAmountInCC");
            }
        }
        public PartyMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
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
                FirePropertyChanges("TransactedUser");
            }
        }
        public int ShowOnlyExpancessAccount
        {
            get { return showOnlyExpancessAccount; }
            set
            {
                showOnlyExpancessAccount = value;
                FirePropertyChanges("ShowOnlyExpancessAccount");
            }
        }
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }
        /// <summary>
        /// Like ShowOnlyExpancessAccount and ManualVoucher, this is an int flag whose setter only
        /// stores the value and notifies; nothing in this class reads it.
        /// </summary>
        public int Import
        {
            get { return import; }
            set
            {
                import = value;
                FirePropertyChanges("Import");
            }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }
        /// <summary>
        /// While bound, a null assignment becomes an empty PartyMstData, the same as for
        /// ContraAccount and RoundoffAccount.
        /// </summary>
        public PartyMstData PDCAccount
        {
            get { return pdcAccount; }
            set
            {
                pdcAccount = value;
                FirePropertyChanges("PDCAccount");
            }
        }
        public CommonMstData Division
        {
            get { return division; }
            set
            {
                division = value;
                FirePropertyChanges("Division");
            }
        }
        /// <summary>
        /// Toggling it makes FirePropertyChanges recompute tax rates on each body row whose contra
        /// account has a positive id.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }

            set
            {
                inclusive = value;
                FirePropertyChanges("Inclusive");
            }
        }
        /// <summary>
        /// In FirePropertyChanges, zero is replaced by 1, and a positive value refreshes each row's
        /// Amount notification and then the footer. A negative value is stored and notified, but it
        /// causes no refresh.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }
        /// <summary>
        /// Changing the currency, like changing Date or ExchangeRateType, fetches a new rate for
        /// the current currency id, rate type id and date, and assigns it to ExchangeRate. That
        /// assignment in turn refreshes the rows and the footer.
        /// </summary>
        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }
        /// <summary>
        /// While bound, a null is first replaced by an empty CommonMstData; then each body row with
        /// a contra account whose id is positive recomputes its tax rates.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
                FirePropertyChanges("TaxClass");
            }
        }
        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set
            {
                exchangeRateType = value;
                FirePropertyChanges("ExchangeRateType");
            }
        }
        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }
        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }

        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }

        public bool ReverseCharges
        {
            get { return reverseCharges; }
            set
            {
                reverseCharges = value;
                FirePropertyChanges("ReverseCharges");
            }
        }

        /// <summary>
        /// These three auto-properties raise no PropertyChanged, so bound controls are not told
        /// when they change later.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo
        {
            get; set;
        }
        /// <summary>
        /// Starts at the server date set in the constructor. Each later change while bound fetches
        /// a new exchange rate and assigns it through ExchangeRate.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }
        /// <summary>
        /// DateAsString and DateAsyyyyMMdd produce the same text. DateAsddMMyyyy puts the day first
        /// and DateAsMMddyyyy puts the month first, all with literal hyphens.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }
        public string DateAsddMMyyyy
        {
            get
            {
                return this.date.ToString("dd-MM-yyyy");
            }
        }
        public string DateAsMMddyyyy
        {
            get
            {
                return this.date.ToString("MM-dd-yyyy");
            }
        }
        public string DateAsyyyyMMdd
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// While bound, assigning a branch loads its customer group and copies its address and
        /// registration fields into the Branch* properties. A null is first replaced with an empty
        /// PartyMstData.
        /// </summary>
        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }
        /// <summary>
        /// The Branch* strings are copies filled by SetBranchAddressAndRegistrationInfo. Editing
        /// one does not write back to the Branch object, and the next Branch assignment overwrites
        /// all of them.
        /// </summary>
        public string BranchAddress1
        {
            get { return branchAddress1; }
            set
            {
                branchAddress1 = value;
                FirePropertyChanges("BranchAddress1");
            }
        }
        public string BranchAddress2
        {
            get { return branchAddress2; }
            set
            {
                branchAddress2 = value;
                FirePropertyChanges("BranchAddress2");
            }
        }
        public string BranchCity
        {
            get { return branchCity; }
            set
            {
                branchCity = value;
                FirePropertyChanges("BranchCity");
            }
        }
        public string BranchMobileNo
        {
            get { return branchMobileNo; }
            set
            {
                branchMobileNo = value;
                FirePropertyChanges("BranchMobileNo");
            }
        }
        public string BranchPIN
        {
            get { return branchPIN; }
            set
            {
                branchPIN = value;
                FirePropertyChanges("BranchPIN");
            }
        }
        public string BranchOfficeNo
        {
            get { return branchOfficeNo; }
            set
            {
                branchOfficeNo = value;
                FirePropertyChanges("BranchOfficeNo");
            }
        }
        public string BranchResidenceNo
        {
            get { return branchResidenceNo; }
            set
            {
                branchResidenceNo = value;
                FirePropertyChanges("BranchResidenceNo");
            }
        }
        public string BranchContactPerson
        {
            get { return branchContactPerson; }
            set
            {
                branchContactPerson = value;
                FirePropertyChanges("BranchContactPerson");
            }
        }
        public string BranchEmail
        {
            get { return branchEmail; }
            set
            {
                branchEmail = value;
                FirePropertyChanges("BranchEmail");
            }
        }
        public string BranchPAN
        {
            get { return branchPAN; }
            set
            {
                branchPAN = value;
                FirePropertyChanges("BranchPAN");
            }
        }
        public string BranchTIN
        {
            get { return branchTIN; }
            set
            {
                branchTIN = value;
                FirePropertyChanges("BranchTIN");
            }
        }
        public string BranchGST
        {
            get { return branchGST; }
            set
            {
                branchGST = value;
                FirePropertyChanges("BranchGST");
            }
        }
        public string BranchCST
        {
            get { return branchCST; }
            set
            {
                branchCST = value;
                FirePropertyChanges("BranchCST");
            }
        }
        public string BranchLicenceNo
        {
            get { return branchLicenceNo; }
            set
            {
                branchLicenceNo = value;
                FirePropertyChanges("BranchLicenceNo");
            }
        }
        public string BranchCENo
        {
            get { return branchCENo; }
            set
            {
                branchCENo = value;
                FirePropertyChanges("BranchCENo");
            }
        }
        public string BranchCEDivision
        {
            get { return branchCEDivision; }
            set
            {
                branchCEDivision = value;
                FirePropertyChanges("BranchCEDivision");
            }
        }
        /// <summary>
        /// While bound, assigning an account copies its name, both addresses and its registration
        /// data into the Account* properties. If party-wise currencies are enabled, it may also
        /// switch Currency, which in turn fetches a new exchange rate.
        /// </summary>
        public PartyMstData Account
        {
            get { return account; }
            set
            {
                account = value;
                FirePropertyChanges("Account");
            }
        }
        /// <summary>
        /// The Account* strings are copies filled by SetPartyAddressAndRegistrationInfo. The
        /// AccountSec* ones come from the party's delivery address, and all are overwritten on each
        /// Account assignment.
        /// </summary>
        public string AccountName
        {
            get { return accountName; }
            set
            {
                accountName = value;
                FirePropertyChanges("AccountName");
            }
        }
        public string AccountAddress1
        {
            get { return accountAddress1; }
            set
            {
                accountAddress1 = value;
                FirePropertyChanges("AccountAddress1");
            }
        }
        public string AccountAddress2
        {
            get { return accountAddress2; }
            set
            {
                accountAddress2 = value;
                FirePropertyChanges("AccountAddress2");
            }
        }
        public string AccountAddress3
        {
            get { return accountAddress3; }
            set
            {
                accountAddress3 = value;
                FirePropertyChanges("AccountAddress3");
            }
        }
        public string AccountCity
        {
            get { return accountCity; }
            set
            {
                accountCity = value;
                FirePropertyChanges("AccountCity");
            }
        }
        public string AccountState
        {
            get { return accountState; }
            set
            {
                accountState = value;
                FirePropertyChanges("AccountState");
            }
        }
        public string AccountCountry
        {
            get { return accountCountry; }
            set
            {
                accountCountry = value;
                FirePropertyChanges("AccountCountry");
            }
        }
        public string AccountMobileNo
        {
            get { return accountMobileNo; }
            set
            {
                accountMobileNo = value;
                FirePropertyChanges("AccountMobileNo");
            }
        }
        public string AccountAltMobileNo
        {
            get { return accountAltMobileNo; }
            set
            {
                accountAltMobileNo = value;
                FirePropertyChanges("AccountAltMobileNo");
            }
        }
        public string AccountPIN
        {
            get { return accountPIN; }
            set
            {
                accountPIN = value;
                FirePropertyChanges("AccountPIN");
            }
        }
        public string AccountOfficeNo
        {
            get { return accountOfficeNo; }
            set
            {
                accountOfficeNo = value;
                FirePropertyChanges("AccountOfficeNo");
            }
        }
        public string AccountResidenceNo
        {
            get { return accountResidenceNo; }
            set
            {
                accountResidenceNo = value;
                FirePropertyChanges("AccountResidenceNo");
            }
        }
        public string AccountContactPerson
        {
            get { return accountContactPerson; }
            set
            {
                accountContactPerson = value;
                FirePropertyChanges("AccountContactPerson");
            }
        }
        public string AccountEmail
        {
            get { return accountEmail; }
            set
            {
                accountEmail = value;
                FirePropertyChanges("AccountEmail");
            }
        }
        public string AccountAltEmail
        {
            get { return accountAltEmail; }
            set
            {
                accountAltEmail = value;
                FirePropertyChanges("AccountAltEmail");
            }
        }
        public string AccountSecAddress1
        {
            get { return accountSecAddress1; }
            set
            {
                accountSecAddress1 = value;
                FirePropertyChanges("AccountSecAddress1");
            }
        }
        public string AccountSecAddress2
        {
            get { return accountSecAddress2; }
            set
            {
                accountSecAddress2 = value;
                FirePropertyChanges("AccountSecAddress2");
            }
        }
        public string AccountSecAddress3
        {
            get { return accountSecAddress3; }
            set
            {
                accountSecAddress3 = value;
                FirePropertyChanges("AccountSecAddress3");
            }
        }
        public string AccountSecCity
        {
            get { return accountSecCity; }
            set
            {
                accountSecCity = value;
                FirePropertyChanges("AccountSecCity");
            }
        }
        public string AccountSecState
        {
            get { return accountSecState; }
            set
            {
                accountSecState = value;
                FirePropertyChanges("AccountSecState");
            }
        }
        public string AccountSecCountry
        {
            get { return accountSecCountry; }
            set
            {
                accountSecCountry = value;
                FirePropertyChanges("AccountSecCountry");
            }
        }
        public string AccountSecMobileNo
        {
            get { return accountSecMobileNo; }
            set
            {
                accountSecMobileNo = value;
                FirePropertyChanges("AccountSecMobileNo");
            }
        }
        public string AccountSecAltMobileNo
        {
            get { return accountSecAltMobileNo; }
            set
            {
                accountSecAltMobileNo = value;
                FirePropertyChanges("AccountSecAltMobileNo");
            }
        }
        public string AccountSecPIN
        {
            get { return accountSecPIN; }
            set
            {
                accountSecPIN = value;
                FirePropertyChanges("AccountSecPIN");
            }
        }
        public string AccountSecOfficeNo
        {
            get { return accountSecOfficeNo; }
            set
            {
                accountSecOfficeNo = value;
                FirePropertyChanges("AccountSecOfficeNo");
            }
        }
        public string AccountSecResidenceNo
        {
            get { return accountSecResidenceNo; }
            set
            {
                accountSecResidenceNo = value;
                FirePropertyChanges("AccountSecResidenceNo");
            }
        }
        public string AccountSecContactPerson
        {
            get { return accountSecContactPerson; }
            set
            {
                accountSecContactPerson = value;
                FirePropertyChanges("AccountSecContactPerson");
            }
        }
        public string AccountSecEmail
        {
            get { return accountSecEmail; }
            set
            {
                accountSecEmail = value;
                FirePropertyChanges("AccountSecEmail");
            }
        }
        public string AccountSecAltEmail
        {
            get { return accountSecAltEmail; }
            set
            {
                accountSecAltEmail = value;
                FirePropertyChanges("AccountSecAltEmail");
            }
        }
        public string AccountPAN
        {
            get { return accountPAN; }
            set
            {
                accountPAN = value;
                FirePropertyChanges("AccountPAN");
            }
        }
        public string AccountTIN
        {
            get { return accountTIN; }
            set
            {
                accountTIN = value;
                FirePropertyChanges("AccountTIN");
            }
        }
        public string AccountGST
        {
            get { return accountGST; }
            set
            {
                accountGST = value;
                FirePropertyChanges("AccountGST");
            }
        }
        public string AccountCST
        {
            get { return accountCST; }
            set
            {
                accountCST = value;
                FirePropertyChanges("AccountCST");
            }
        }
        public string AccountLicenceNo
        {
            get { return accountLicenceNo; }
            set
            {
                accountLicenceNo = value;
                FirePropertyChanges("AccountLicenceNo");
            }
        }
        public string AccountCENo
        {
            get { return accountCENo; }
            set
            {
                accountCENo = value;
                FirePropertyChanges("AccountCENo");
            }
        }
        public string AccountCEDivision
        {
            get { return accountCEDivision; }
            set
            {
                accountCEDivision = value;
                FirePropertyChanges("AccountCEDivision");
            }
        }
        /// <summary>
        /// VoucherType, Executive and CostCentre only get the null-to-empty replacement while
        /// bound; they trigger no other follow-up.
        /// </summary>
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set
            {
                costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }
        /// <summary>
        /// A change raises only its own notification. The derived strings below use the same four
        /// patterns as the Date strings, so RefBillDateAsString and RefBillDateAsyyyyMMdd match
        /// each other.
        /// </summary>
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }
        public string RefBillDateAsString
        {
            get
            {
                return this.refBillDate.ToString("yyyy-MM-dd");
            }
        }
        public string RefBillDateAsddMMyyyy
        {
            get
            {
                return this.refBillDate.ToString("dd-MM-yyyy");
            }
        }
        public string RefBillDateAsMMddyyyy
        {
            get
            {
                return this.refBillDate.ToString("MM-dd-yyyy");
            }
        }
        public string RefBillDateAsyyyyMMdd
        {
            get
            {
                return this.refBillDate.ToString("yyyy-MM-dd");
            }
        }
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this local-clock value is
        /// replaced by the server date right away. refBillDate and lrDate keep the local time.
        /// </summary>
        DateTime date = DateTime.Now;
        DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// Reference-typed fields start as empty objects, so their getters return non-null values
        /// before anything is assigned, even with no listener attached.
        /// </summary>
        PartyMstData branch = new PartyMstData();
        string branchAddress1 = string.Empty;
        string branchAddress2 = string.Empty;
        string branchCity = string.Empty;
        string branchPIN = string.Empty;
        string branchMobileNo = string.Empty;
        string branchOfficeNo = string.Empty;
        string branchResidenceNo = string.Empty;
        string branchContactPerson = string.Empty;
        string branchEmail = string.Empty;
        string branchPAN = string.Empty;
        string branchTIN = string.Empty;
        string branchGST = string.Empty;
        string branchCST = string.Empty;
        string branchLicenceNo = string.Empty;
        string branchCENo = string.Empty;
        string branchCEDivision = string.Empty;
        PartyMstData account = new PartyMstData();
        string accountName = string.Empty;
        string accountAddress1 = string.Empty;
        string accountAddress2 = string.Empty;
        string accountAddress3 = string.Empty;
        string accountCity = string.Empty;
        string accountState = string.Empty;
        string accountCountry = string.Empty;
        string accountPIN = string.Empty;
        string accountMobileNo = string.Empty;
        string accountAltMobileNo = string.Empty;
        string accountOfficeNo = string.Empty;
        string accountResidenceNo = string.Empty;
        string accountContactPerson = string.Empty;
        string accountEmail = string.Empty;
        string accountAltEmail = string.Empty;
        string accountSecAddress1 = string.Empty;
        string accountSecAddress2 = string.Empty;
        string accountSecAddress3 = string.Empty;
        string accountSecCity = string.Empty;
        string accountSecState = string.Empty;
        string accountSecCountry = string.Empty;
        string accountSecPIN = string.Empty;
        string accountSecMobileNo = string.Empty;
        string accountSecAltMobileNo = string.Empty;
        string accountSecOfficeNo = string.Empty;
        string accountSecResidenceNo = string.Empty;
        string accountSecContactPerson = string.Empty;
        string accountSecEmail = string.Empty;
        string accountSecAltEmail = string.Empty;
        string accountPAN = string.Empty;
        string accountTIN = string.Empty;
        string accountGST = string.Empty;
        string accountCST = string.Empty;
        string accountLicenceNo = string.Empty;
        string accountCENo = string.Empty;
        string accountCEDivision = string.Empty;
        CommonMstData voucherType = new CommonMstData();
        CommonMstData executive = new CommonMstData();
        CommonMstData division = new CommonMstData();
        CommonMstData agent = new CommonMstData();
        CommonMstData transporter = new CommonMstData();
        decimal closingAmount = 0;
        decimal closingAmountInCC = 0;
        string refBillNo = string.Empty;
        string remarks = string.Empty;
        string broker = string.Empty;
        string waybill = string.Empty;
        string vehicle = string.Empty;
        string driver = string.Empty;
        CommonMstData currency = new CommonMstData();
        CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Starts at 1, the same value FirePropertyChanges substitutes for zero. It keeps this
        /// value until Date, Currency or ExchangeRateType is assigned while bound.
        /// </summary>
        decimal exchangeRate = decimal.One;
        CommonMstData taxClass = new CommonMstData();
        bool inclusive = false;
        PartyMstData pdcAccount = new PartyMstData();
        int showOnlyExpancessAccount = 0;
        string transactedUser = string.Empty;
        PartyMstData contraAccount = new PartyMstData();
        bool isMultiBranchPendings = false;
        bool isMultiBranchPendingsConfig = false;
        MstType customerGroup = new MstType();
        bool rlp = false;
        string lrNo = string.Empty;
        DateTime lrDate = DateTime.Now;
        bool reverseCharges = false;
        PartyMstData roundoffAccount = new PartyMstData();
        long configCustGroupId = 0;
        int manualVoucher = 0;
        int import = 0;
        string lastVNo = string.Empty;
        CommonMstData costCentre = new CommonMstData();
        /// <summary>
        /// Writes the date field directly instead of using the Date setter. So no notification is
        /// raised and no exchange rate is looked up during construction, and any subscriber
        /// attached later sees only the changes made after it attaches.
        /// </summary>
        public CashReceiptsHeaderData(CashReceiptsViewModel viewModel)
        {
            lh = new ListHelper();
            this._viewModel = viewModel;
            // This local variable shadows the field, which is why the next line uses this.date to
            // store the value.
            var date = lh.GetServerDate();
            this.date = date;
        }

        /// <summary>
        /// Notifies the view first, then picks a follow-up by exact property name. Follow-ups that
        /// assign another property call back into this method, so the calls nest. For example,
        /// setting Currency assigns ExchangeRate, and that inner call refreshes the rows and the
        /// footer before the Currency call returns. The strings compared here must match those
        /// passed by the setters, or the follow-up is silently skipped.
        /// </summary>
        void FirePropertyChanges(string propertyName)
        {
            // With no subscriber attached, the whole method does nothing, so the null replacements
            // and other side effects below run only while bound.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // When Branch is set to null, the assignment below re-enters this method with
                    // an empty branch and runs the group and address steps. The outer call then
                    // runs the same steps again on that same empty branch.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                        // Branch is non-null at this point, because a null value was replaced just
                        // above.
                        if (Branch != null)
                        {
                            SetCustomerGroupofSelectedBranch();
                        }
                        // Passes the field, which now holds the same object as the property. It
                        // requires the branch's AddressData and RegistrationInfoData to be
                        // non-null, since the copy method dereferences them.
                        SetBranchAddressAndRegistrationInfo(this.branch);
                    }
                    else if (propertyName == "Account")
                    {
                        // As with Branch, a null account is replaced here. The nested call copies
                        // the empty account's fields, and then the outer call copies them again.
                        if (Account == null)
                        {
                            Account = new PartyMstData();
                        }
                        // Address copy runs before the currency step. If the currency step
                        // switches Currency, the exchange rate lookup uses the Date already set on
                        // this header.
                        SetPartyAddressAndRegistrationInfo(this.account);
                        GetAccountWiseCurrencies();
                    }
                    else if (propertyName == "PDCAccount")
                    {
                        // Assigning inside this branch re-enters the method and raises a second
                        // notification for the same name. The inner call finds a non-null value
                        // and stops.
                        if (PDCAccount == null)
                        {
                            PDCAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Date")
                    {
                        // Reads Currency.Id and ExchangeRateType.Id without a null check. Both
                        // start non-null, and their own branches below replace a null while bound.
                        // The result passes through the ExchangeRate setter, so a zero from the
                        // lookup ends up as 1.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                        // Same lookup as for Date, but it runs after the null replacement, so a
                        // cleared currency is looked up by the empty object's id.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // A null or empty row list skips the loop. Rows whose contra account is
                        // null or has a non-positive id keep their current tax rates.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                if(item.ContraAccount != null && item.ContraAccount.BaseData.Id > 0)
                                {
                                    item.SetTaxRates();
                                }
                            }
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }

                        // TaxClass is non-null here after the replacement above. Unlike the
                        // Inclusive branch, only a null list is checked, and an empty list simply
                        // makes the loop do nothing.
                        if (TaxClass != null)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                foreach (var x in _viewModel._bodyDataSource)
                                {
                                    if(x.ContraAccount != null && x.ContraAccount.BaseData.Id > 0)
                                    {
                                        x.SetTaxRates();
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // Example: a lookup returns 0. The value 0 is stored and notified, and
                        // this line assigns 1. The nested call sees 1, refreshes the rows and the
                        // footer, and returns. The outer call then also sees 1 and refreshes them
                        // a second time.
                        if (ExchangeRate == 0)
                        {
                            ExchangeRate = decimal.One;
                        }
                        if (ExchangeRate > 0)
                        {
                            // Select is lazy, so ToList is what forces it to run; each row then
                            // raises an Amount change and the resulting list is discarded. This
                            // line needs _bodyDataSource to be non-null.
                            _viewModel._bodyDataSource.Select(y => { y.FirePropertyChanges("Amount"); return y; }).ToList();
                            // The footer is updated only after every row has been notified.
                            _viewModel.UpdateFooterData();
                        }
                    }
                    else if (propertyName == "CustomerGroup")
                    {
                        if (CustomerGroup == null)
                        {
                            CustomerGroup = new MstType();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Public, and also called from the Account follow-up. It acts only when the party-wise
        /// currency option is on, the account has a positive id, and the account has a preferred
        /// currency with a positive id. In every other case Currency is left as it was, not reset.
        /// Assigning Currency while bound triggers a new exchange rate lookup. Account.BaseData and
        /// Account.PreferencesData are dereferenced, so they must be non-null.
        /// </summary>
        public void GetAccountWiseCurrencies()
        {
            if (LoginUserOptions.EnablePartyWiseCurrencies)
            {
                if (Account != null)
                {
                    if (Account.BaseData.Id > 0)
                    {
                        if (Account.PreferencesData.Currency != null)
                        {
                            if (Account.PreferencesData.Currency.Id > 0)
                            {
                                Currency = Account.PreferencesData.Currency;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the customer group for the current branch. It first tries the group the helper
        /// reports for the branch id; if that is not positive, it tries ConfigCustGroupId;
        /// otherwise it resets to an empty group. Example: branch id 7, helper returns 0,
        /// ConfigCustGroupId is 3, so group 3 is looked up in the view model's list and, if found
        /// with a positive id, validated and assigned. Branch and Branch.BaseData must be non-null.
        /// </summary>
        public void SetCustomerGroupofSelectedBranch()
        {
            if (Branch.BaseData.Id > 0)
            {
                // Asks the helper for the group id linked to this branch id. A value of 0 or less
                // sends control to the configured fallback below.
                long partyGrpId = lh.GetCustomerGroupIdAccordingtoBranchId(Branch.BaseData.Id);
                if (partyGrpId > 0)
                {
                    // Looks the id up in the view model's CustomerGroupList, so that list must
                    // already be loaded. If no positive-id group comes back, CustomerGroup keeps
                    // its previous value.
                    MstType customerGroup = lh.GetMstTypeDataByGivenList(partyGrpId, _viewModel.CustomerGroupList);

                    if (customerGroup != null && customerGroup.Id > 0)
                    {
                        // The assigned value is whatever ValidateWithGivenIdAndList returns for
                        // the found group and the list.
                        this.CustomerGroup = lh.ValidateWithGivenIdAndList(customerGroup, _viewModel.CustomerGroupList);
                    }
                }
                else
                {
                    if (ConfigCustGroupId > 0)
                    {
                        MstType customerGroup = lh.GetMstTypeDataByGivenList(ConfigCustGroupId, _viewModel.CustomerGroupList);

                        if (customerGroup != null && customerGroup.Id > 0)
                        {
                            this.CustomerGroup = lh.ValidateWithGivenIdAndList(customerGroup, _viewModel.CustomerGroupList);
                        }
                    }
                    else
                    {
                        // Assigning null first raises a notification that, while bound, re-enters
                        // and replaces it with an empty MstType. The next line then assigns
                        // another empty MstType, so listeners see three CustomerGroup
                        // notifications.
                        this.CustomerGroup = null;
                        this.CustomerGroup = new MstType();
                    }
                }
            }
            else
            {
                // Reached when the branch id is not positive, including the empty branch that
                // replaces a null; the group is reset the same way as above.
                this.CustomerGroup = null;
                this.CustomerGroup = new MstType();
            }
        }

        /// <summary>
        /// Copies nine address fields from AddressData and seven registration fields from
        /// RegistrationInfoData. Each assignment raises its own notification. There are no
        /// Address3, State or Country counterparts for the branch, so those are not copied.
        /// </summary>
        void SetBranchAddressAndRegistrationInfo(PartyMstData branchMst)
        {
            this.BranchAddress1 = branchMst.AddressData.Address1;
            this.BranchAddress2 = branchMst.AddressData.Address2;
            this.BranchCity = branchMst.AddressData.City;
            this.BranchMobileNo = branchMst.AddressData.MobileNo;
            this.BranchPIN = branchMst.AddressData.PIN;
            this.BranchOfficeNo = branchMst.AddressData.OfficeNo;
            this.BranchResidenceNo = branchMst.AddressData.ResidenceNo;
            this.BranchContactPerson = branchMst.AddressData.ContactPerson;
            this.BranchEmail = branchMst.AddressData.Email;

            this.BranchPAN = branchMst.RegistrationInfoData.PAN;
            this.BranchTIN = branchMst.RegistrationInfoData.TIN;
            this.BranchGST = branchMst.RegistrationInfoData.GST;
            this.BranchCST = branchMst.RegistrationInfoData.CST;
            this.BranchLicenceNo = branchMst.RegistrationInfoData.LicenceNo;
            this.BranchCENo = branchMst.RegistrationInfoData.CENo;
            this.BranchCEDivision = branchMst.RegistrationInfoData.CEDivision;
        }

        /// <summary>
        /// Copies the party name, 14 fields from AddressData, the same 14 fields from
        /// DeliveryAddressData into the AccountSec* properties, and seven registration fields. Each
        /// assignment notifies separately. BaseData, AddressData, DeliveryAddressData and
        /// RegistrationInfoData must all be non-null.
        /// </summary>
        void SetPartyAddressAndRegistrationInfo(PartyMstData partyMst)
        {
            this.AccountName = partyMst.BaseData.Name;

            this.AccountAddress1 = partyMst.AddressData.Address1;
            this.AccountAddress2 = partyMst.AddressData.Address2;
            this.AccountAddress3 = partyMst.AddressData.Address3;
            this.AccountCity = partyMst.AddressData.City;
            this.AccountState = partyMst.AddressData.State;
            this.AccountCountry = partyMst.AddressData.Country;
            this.AccountMobileNo = partyMst.AddressData.MobileNo;
            this.AccountAltMobileNo = partyMst.AddressData.AltMobileNo;
            this.AccountPIN = partyMst.AddressData.PIN;
            this.AccountOfficeNo = partyMst.AddressData.OfficeNo;
            this.AccountResidenceNo = partyMst.AddressData.ResidenceNo;
            this.AccountContactPerson = partyMst.AddressData.ContactPerson;
            this.AccountEmail = partyMst.AddressData.Email;
            this.AccountAltEmail = partyMst.AddressData.AltEmail;

            // The AccountSec* properties always take their values from the party's delivery
            // address, never from AddressData.
            this.AccountSecAddress1 = partyMst.DeliveryAddressData.Address1;
            this.AccountSecAddress2 = partyMst.DeliveryAddressData.Address2;
            this.AccountSecAddress3 = partyMst.DeliveryAddressData.Address3;
            this.AccountSecCity = partyMst.DeliveryAddressData.City;
            this.AccountSecState = partyMst.DeliveryAddressData.State;
            this.AccountSecCountry = partyMst.DeliveryAddressData.Country;
            this.AccountSecMobileNo = partyMst.DeliveryAddressData.MobileNo;
            this.AccountSecAltMobileNo = partyMst.DeliveryAddressData.AltMobileNo;
            this.AccountSecPIN = partyMst.DeliveryAddressData.PIN;
            this.AccountSecOfficeNo = partyMst.DeliveryAddressData.OfficeNo;
            this.AccountSecResidenceNo = partyMst.DeliveryAddressData.ResidenceNo;
            this.AccountSecContactPerson = partyMst.DeliveryAddressData.ContactPerson;
            this.AccountSecEmail = partyMst.DeliveryAddressData.Email;
            this.AccountSecAltEmail = partyMst.DeliveryAddressData.AltEmail;

            // These seven registration fields mirror the ones copied for the branch in
            // SetBranchAddressAndRegistrationInfo.
            this.AccountPAN = partyMst.RegistrationInfoData.PAN;
            this.AccountTIN = partyMst.RegistrationInfoData.TIN;
            this.AccountGST = partyMst.RegistrationInfoData.GST;
            this.AccountCST = partyMst.RegistrationInfoData.CST;
            this.AccountLicenceNo = partyMst.RegistrationInfoData.LicenceNo;
            this.AccountCENo = partyMst.RegistrationInfoData.CENo;
            this.AccountCEDivision = partyMst.RegistrationInfoData.CEDivision;
        }


    }
}
