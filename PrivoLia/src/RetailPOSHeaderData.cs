/*
 * Holds the header of a retail point-of-sale voucher and keeps the voucher's body lines in step
 * when certain header values change. Each setter stores its value and calls FirePropertyChanged,
 * which raises PropertyChanged for bindings and, when its flag is true, also runs
 * OnPropertyChanged. OnPropertyChanged dispatches on the property name to reprice lines, reapply
 * taxes, refresh stock balances, look up an exchange rate, or load branch and party details
 * through MasterPropertiesHelper. The body lines and the summary refresh are reached through the
 * view model given to the constructor. One header edit can cascade: changing Date, Currency or
 * ExchangeRateType assigns ExchangeRate, whose own handler walks the body lines again.
 */
using System;
using System.ComponentModel;
using System.Linq;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// Bindable header model for one point-of-sale voucher. It depends on the view model it is
    /// built with: the Date, PriceList, TaxClass, SalesAccount, Branch, StorageBin and ExchangeRate
    /// handlers read that view model's _bodyDataSource, and several of them call its
    /// UpdateSummaryData.
    /// </summary>
    public class RetailPOSHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at construction time; the Date getter swaps in the current clock time whenever
        /// this value falls on today, so a voucher opened earlier in the day reports the live time.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Every CommonMstData field starts as a fresh instance, and most of their setters replace
        /// null with a fresh instance. Handlers can therefore read .Id from Branch, Location,
        /// Currency, ExchangeRateType, StorageBin and similar properties without a null check.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        /// <summary>
        /// Branch contact, bank and registration strings are filled from master data by the Branch
        /// handler. They start empty so bindings and reports see empty text rather than null before
        /// a branch is chosen.
        /// </summary>
        private String branchAddress1 = string.Empty;
        private String branchAddress2 = string.Empty;
        private String branchAddress3 = string.Empty;
        private String branchAccountNo1 = string.Empty;
        private String branchBankName1 = string.Empty;
        private String branchDetails1 = string.Empty;
        private String branchAccountNo2 = string.Empty;
        private String branchBankName2 = string.Empty;
        private String branchDetails2 = string.Empty;
        private String branchAccountNo3 = string.Empty;
        private String branchBankName3 = string.Empty;
        private String branchDetails3 = string.Empty;
        private String branchAltMobileNo = string.Empty;
        private String branchAltEmail = string.Empty;
        private String branchCountry = string.Empty;
        private String branchCity = string.Empty;
        private String branchState = string.Empty;
        private String branchPIN = string.Empty;
        private String branchMobileNo = string.Empty;
        private String branchOfficeNo = string.Empty;
        private String branchResidenceNo = string.Empty;
        private String branchContactPerson = string.Empty;
        private String branchEmail = string.Empty;
        private String branchPAN = string.Empty;
        private String branchTIN = string.Empty;
        private String branchGST = string.Empty;
        private String branchCST = string.Empty;
        private String branchLicenceNo = string.Empty;
        private String branchCENo = string.Empty;
        private String branchCEDivision = string.Empty;
        private CommonMstData location = new CommonMstData();
        private CommonMstData party = new CommonMstData();
        /// <summary>
        /// Party strings mirror the selected party's address and registration records and are
        /// filled by SetPartyAddressData and SetPartyRegistrationInfoData.
        /// </summary>
        private String partyName = string.Empty;
        private String partyAddress1 = string.Empty;
        private String partyAddress2 = string.Empty;
        private String partyAddress3 = string.Empty;
        private String partyCity = string.Empty;
        private String partyPIN = string.Empty;
        private String partyMobileNo = string.Empty;
        private String partyOfficeNo = string.Empty;
        private String partyResidenceNo = string.Empty;
        private String partyContactPerson = string.Empty;
        private String partyEmail = string.Empty;
        private String partyPAN = string.Empty;
        private String partyTIN = string.Empty;
        private String partyGST = string.Empty;
        private String partyCST = string.Empty;
        private String partyLicenceNo = string.Empty;
        private String partyCENo = string.Empty;
        private String partyCEDivision = string.Empty;
        private CommonMstData salesAccount = new CommonMstData();
        private CommonMstData roundoffAccount = new CommonMstData();
        private CommonMstData cashAccount = new CommonMstData();
        private CommonMstData cardAccount = new CommonMstData();
        private CommonMstData loyalityAccount = new CommonMstData();
        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData scanningExecutive = new CommonMstData();
        private String customer = string.Empty;
        private String mobileNo = string.Empty;
        private String email = string.Empty;
        /// <summary>
        /// Defaults to the moment of construction; unlike Date, the DOB getter returns this value
        /// as stored.
        /// </summary>
        private DateTime dob = DateTime.Now;
        private String remarks = string.Empty;
        private String refBillNo = string.Empty;
        private String code = string.Empty;
        private String description = string.Empty;
        private String address1 = string.Empty;
        private String address2 = string.Empty;
        /// <summary>
        /// Plain flag with no notification; nothing in this class reads it.
        /// </summary>
        private bool inclusive = false;
        private String cardNo = string.Empty;
        private String voucherSeriesNo = string.Empty;
        private Int32 voucherNo = 0;
        private String voucherSeries = string.Empty;
        private CommonMstData currency = new CommonMstData();
        private Decimal discPercentage = Decimal.Zero;
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private String address3 = string.Empty;
        private String voucherSeriesText = string.Empty;
        private Int32 manualVoucher = 0;
        /// <summary>
        /// Starts at one, so line conversion is neutral until a lookup replaces it. Non-positive
        /// rates are stored, but the ExchangeRate handler ignores them.
        /// </summary>
        private Decimal exchangeRate = Decimal.One;
        private CommonMstData exchangeRateType = new CommonMstData();
        private CommonMstData couponAccount = new CommonMstData();
        private CommonMstData division = new CommonMstData();
        /// <summary>
        /// Compared with StorageBin.Id when balances are refreshed; on a match, each line's
        /// PendingRaisedQty is added back to its balance.
        /// </summary>
        private long editBinId = 0;
        private long holdedAgainstTransId = 0;
        private CommonMstData exSalesAccount = new CommonMstData();
        private Decimal discAmount = Decimal.Zero;
        private CommonMstData partyForConfiguration = new CommonMstData();
        private String customerForConfiguration = string.Empty;
        private String mulCopyVNo = string.Empty;
        private String mulDeliveries = string.Empty;
        private long copyVNoTransId = 0;
        private DateTime refBillDate = DateTime.Now;
        private String lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;
        private String product = string.Empty;
        private Decimal productRate = Decimal.Zero;
        private String imagePath = string.Empty;
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData items = new CommonMstData();
        private String barcode = string.Empty;

        /// <summary>
        /// Owner of the body lines (_bodyDataSource) and of the summary recalculation that several
        /// handlers trigger.
        /// </summary>
        private RetailPOSViewModel _viewModel;
        /// <summary>
        /// Used only for exchange-rate lookups keyed by currency, rate type and date.
        /// </summary>
        private ListHelper lh;
        /// <summary>
        /// Supplies address, delivery address, registration and bank records by master Id for the
        /// Branch and Party handlers.
        /// </summary>
        private MasterPropertiesHelper _mph;


        public String ImagePath
        {
            get
            {
                return imagePath;
            }
            // Notifies bindings only; the false flag means no dependent recalculation runs.
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath", false);
            }
        }

        public Decimal ProductRate
        {
            get
            {
                return productRate;
            }
            set
            {
                productRate = value;
                FirePropertyChanged("ProductRate", false);
            }
        }

        public String Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanged("Product", false);
            }
        }

        /// <summary>
        /// Setter raises no notification, so a bound control will not refresh from this property
        /// when it is assigned in code.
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
            }
        }

        /// <summary>
        /// Formats the stored field with a custom pattern: four-digit year, then two-digit month
        /// and day, joined by hyphens.
        /// </summary>
        public String LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }

        public String LRNo
        {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;
            }
        }

        /// <summary>
        /// Same same-day rule as Date. For example, a value stored at 09:00 today and read at 15:30
        /// returns today at 15:30; a value on any other day is returned unchanged.
        /// </summary>
        public DateTime RefBillDate
        {
            get
            {
                if (refBillDate.Date == DateTime.Now.Date)
                {
                    return DateTime.Now;
                }
                else
                    return refBillDate;
            }
            set
            {
                refBillDate = value;
            }
        }

        /// <summary>
        /// Reads the raw field, so the same-day substitution in the getter above does not affect
        /// any of these formatted strings. This one and RefBillDateAsyyyyMMdd produce identical
        /// text.
        /// </summary>
        public String RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public String RefBillDateAsyyyyMMdd
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public String RefBillDateAsddMMyyyy
        {
            get
            {
                return refBillDate.ToString("dd-MM-yyyy");
            }
        }

        /// <summary>
        /// Month first, then day and year, hyphen-separated; differs from RefBillDateAsddMMyyyy
        /// only in field order.
        /// </summary>
        public String RefBillDateAsMMddyyyy
        {
            get
            {
                return refBillDate.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// The empty delegate means the event is never null, so raising it needs no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Plain transaction id with no notification or side effect in this class.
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
            }
        }

        public String MulDeliveries
        {
            get
            {
                return mulDeliveries;
            }
            set
            {
                mulDeliveries = value;
                FirePropertyChanged("MulDeliveries", false);
            }
        }

        public String MulCopyVNo
        {
            get
            {
                return mulCopyVNo;
            }
            set
            {
                mulCopyVNo = value;
                FirePropertyChanged("MulCopyVNo", false);
            }
        }

        /// <summary>
        /// Stored without notification; its partner PartyForConfiguration also has a silent setter.
        /// </summary>
        public String CustomerForConfiguration
        {
            get
            {
                return customerForConfiguration;
            }
            set
            {
                customerForConfiguration = value;
            }
        }

        public CommonMstData PartyForConfiguration
        {
            get
            {
                return partyForConfiguration;
            }
            // Null is replaced by an empty instance, but no PropertyChanged is raised, unlike most
            // other master-data setters.
            set
            {
                partyForConfiguration = value != null ? value : new CommonMstData();
            }
        }

        public Decimal DiscAmount
        {
            get
            {
                return discAmount;
            }
            // Stored silently; no line or summary recalculation follows a change here.
            set
            {
                discAmount = value;
            }
        }

        public CommonMstData ExSalesAccount
        {
            get
            {
                return exSalesAccount;
            }
            // Bindings are notified, but no cascade runs; sales-account tax recalculation is tied
            // to SalesAccount, not this property.
            set
            {
                exSalesAccount = value != null ? value : new CommonMstData();
                FirePropertyChanged("ExSalesAccount", false);
            }
        }

        public long HoldedAgainstTransId
        {
            get
            {
                return holdedAgainstTransId;
            }
            // These two ids carry state between operations and raise nothing when set. EditBinId
            // matters for balance refresh.
            set
            {
                holdedAgainstTransId = value;
            }
        }

        public long EditBinId
        {
            get
            {
                return editBinId;
            }
            set
            {
                editBinId = value;
            }
        }

        public CommonMstData Division
        {
            get
            {
                return division;
            }
            set
            {
                division = value != null ? value : new CommonMstData();
                FirePropertyChanged("Division", false);
            }
        }

        public CommonMstData CouponAccount
        {
            get
            {
                return couponAccount;
            }
            set
            {
                couponAccount = value != null ? value : new CommonMstData();
                FirePropertyChanged("CouponAccount", false);
            }
        }

        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value != null ? value : new CommonMstData();
                FirePropertyChanged("Agent", false);
            }
        }

        public CommonMstData ScanningExecutive
        {
            get
            {
                return scanningExecutive;
            }
            // The only master-data setter that accepts null as-is. Because the flag is true,
            // OnPropertyChanged then swaps null for an empty instance. That re-enters this setter
            // with a non-null value, so the recursion stops after one extra round.
            set
            {
                scanningExecutive = value;
                FirePropertyChanged("ScanningExecutive", true);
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
                transporter = value != null ? value : new CommonMstData();
                FirePropertyChanged("Transporter", false);
            }
        }

        public CommonMstData ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }
            // Cascades: the handler looks up a fresh ExchangeRate for the current Currency, this
            // type and Date. That assignment then triggers the ExchangeRate handler.
            set
            {
                exchangeRateType = value != null ? value : new CommonMstData();
                FirePropertyChanged("ExchangeRateType", true);
            }
        }

        public Decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            // Cascades into the body lines: when the new rate is above zero, every line is
            // rescaled with it and the summary is recomputed. A zero or negative rate is stored
            // but changes nothing else.
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate", true);
            }
        }

        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value != null ? value : new CommonMstData();
                FirePropertyChanged("VoucherType", false);
            }
        }

        public String VoucherSeriesText
        {
            get
            {
                return voucherSeriesText;
            }
            // Voucher numbering fields raise no notification; code that sets them must refresh any
            // bound display itself.
            set
            {
                voucherSeriesText = value;
            }
        }

        public Int32 ManualVoucher
        {
            get
            {
                return manualVoucher;
            }
            set
            {
                manualVoucher = value;
            }
        }

        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value != null ? value : new CommonMstData();
                FirePropertyChanged("Executive", false);
            }
        }

        public String Address3
        {
            get
            {
                return address3;
            }
            // Address1 to Address3 notify bindings; SetPartyAddressData overwrites all three
            // whenever Party changes.
            set
            {
                address3 = value;
                FirePropertyChanged("Address3", false);
            }
        }

        public String BranchCountry
        {
            get
            {
                return branchCountry;
            }
            // Branch detail setters are silent. SetBranchAddressData, SetBranchBankInfoData and
            // SetBranchRegistrationInfoData fill them without raising PropertyChanged.
            set
            {
                branchCountry = value;
            }
        }

        public String BranchAltMobileNo
        {
            get
            {
                return branchAltMobileNo;
            }
            set
            {
                branchAltMobileNo = value;
            }
        }

        public String BranchAltEmail
        {
            get
            {
                return branchAltEmail;
            }
            set
            {
                branchAltEmail = value;
            }
        }

        /// <summary>
        /// Three parallel bank slots, numbered 1 to 3, each with an account number, bank name and
        /// branch details, copied slot for slot from the branch's bank record.
        /// </summary>
        public String BranchAccountNo1
        {
            get
            {
                return branchAccountNo1;
            }
            set
            {
                branchAccountNo1 = value;
            }
        }

        public String BranchBankName1
        {
            get
            {
                return branchBankName1;
            }
            set
            {
                branchBankName1 = value;
            }
        }

        public String BranchDetails1
        {
            get
            {
                return branchDetails1;
            }
            set
            {
                branchDetails1 = value;
            }
        }

        public String BranchAccountNo2
        {
            get
            {
                return branchAccountNo2;
            }
            set
            {
                branchAccountNo2 = value;
            }
        }

        public String BranchBankName2
        {
            get
            {
                return branchBankName2;
            }
            set
            {
                branchBankName2 = value;
            }
        }

        public String BranchDetails2
        {
            get
            {
                return branchDetails2;
            }
            set
            {
                branchDetails2 = value;
            }
        }

        public String BranchAccountNo3
        {
            get
            {
                return branchAccountNo3;
            }
            set
            {
                branchAccountNo3 = value;
            }
        }

        public String BranchBankName3
        {
            get
            {
                return branchBankName3;
            }
            set
            {
                branchBankName3 = value;
            }
        }

        public String BranchDetails3
        {
            get
            {
                return branchDetails3;
            }
            set
            {
                branchDetails3 = value;
            }
        }

        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            // Cascades into a stock balance refresh for every line with a product, using the
            // current branch and location.
            set
            {
                storageBin = value != null ? value : new CommonMstData();
                FirePropertyChanged("StorageBin", true);
            }
        }

        public Decimal DiscPercentage
        {
            get
            {
                return discPercentage;
            }
            // Stored silently; unlike ExchangeRate or PriceList, changing it does not touch the
            // body lines.
            set
            {
                discPercentage = value;
            }
        }

        public CommonMstData Currency
        {
            get
            {
                return currency;
            }
            // Cascades to an exchange-rate lookup using this currency, ExchangeRateType and Date.
            set
            {
                currency = value != null ? value : new CommonMstData();
                FirePropertyChanged("Currency", true);
            }
        }

        public String CardNo
        {
            get
            {
                return cardNo;
            }
            set
            {
                cardNo = value;
                FirePropertyChanged("CardNo", false);
            }
        }

        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            // Stored without notification and not read anywhere in this class.
            set
            {
                inclusive = value;
            }
        }

        public String VoucherSeries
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

        public Int32 VoucherNo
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

        public String VoucherSeriesNo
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

        public String Code
        {
            get
            {
                return code;
            }
            // Filled from Party.Code and Party.Description when Party changes; both setters are
            // silent.
            set
            {
                code = value;
            }
        }

        public String Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public String Address1
        {
            get
            {
                return address1;
            }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1", false);
            }
        }

        public String Address2
        {
            get
            {
                return address2;
            }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2", false);
            }
        }

        /// <summary>
        /// Notifies bindings only; RefBillDate itself has a silent setter.
        /// </summary>
        public String RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo", false);
            }
        }

        /// <summary>
        /// When the stored date is today, the getter returns the current clock time rather than the
        /// stored time. Handlers that read Date, such as the exchange-rate lookup, therefore pass a
        /// live timestamp for same-day vouchers.
        /// </summary>
        public DateTime Date
        {
            get
            {
                if (date.Date == DateTime.Now.Date)
                {
                    return DateTime.Now;
                }
                else
                    return date;
            }
            // Cascades: lines may be repriced, the summary is recomputed, and ExchangeRate is
            // looked up again for the new date.
            set
            {
                date = value;
                FirePropertyChanged("Date", true);
            }
        }

        /// <summary>
        /// These formatted variants read the raw field, not the getter, so they never reflect the
        /// same-day clock substitution. DateAsString and DateAsyyyyMMdd produce identical text.
        /// </summary>
        public String DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public String DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public String DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }

        public String DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }

        public CommonMstData Branch
        {
            get
            {
                return branch;
            }
            // Cascades: the handler loads the branch's address, registration and bank records by
            // Branch.Id and copies them into the Branch* fields. It also refreshes line balances
            // for the new branch.
            set
            {
                branch = value != null ? value : new CommonMstData();
                FirePropertyChanged("Branch", true);
            }
        }

        public String BranchAddress1
        {
            get
            {
                return branchAddress1;
            }
            set
            {
                branchAddress1 = value;
            }
        }

        public String BranchAddress2
        {
            get
            {
                return branchAddress2;
            }
            set
            {
                branchAddress2 = value;
            }
        }

        public String BranchAddress3
        {
            get
            {
                return branchAddress3;
            }
            set
            {
                branchAddress3 = value;
            }
        }

        public String BranchCity
        {
            get
            {
                return branchCity;
            }
            set
            {
                branchCity = value;
            }
        }

        public String BranchState
        {
            get
            {
                return branchState;
            }
            set
            {
                branchState = value;
            }
        }

        public String BranchMobileNo
        {
            get
            {
                return branchMobileNo;
            }
            set
            {
                branchMobileNo = value;
            }
        }

        public String BranchPIN
        {
            get
            {
                return branchPIN;
            }
            set
            {
                branchPIN = value;
            }
        }

        public String BranchOfficeNo
        {
            get
            {
                return branchOfficeNo;
            }
            set
            {
                branchOfficeNo = value;
            }
        }

        public String BranchResidenceNo
        {
            get
            {
                return branchResidenceNo;
            }
            set
            {
                branchResidenceNo = value;
            }
        }

        public String BranchContactPerson
        {
            get
            {
                return branchContactPerson;
            }
            set
            {
                branchContactPerson = value;
            }
        }

        public String BranchEmail
        {
            get
            {
                return branchEmail;
            }
            set
            {
                branchEmail = value;
            }
        }

        public String BranchPAN
        {
            get
            {
                return branchPAN;
            }
            set
            {
                branchPAN = value;
            }
        }

        public String BranchTIN
        {
            get
            {
                return branchTIN;
            }
            set
            {
                branchTIN = value;
            }
        }

        public String BranchGST
        {
            get
            {
                return branchGST;
            }
            set
            {
                branchGST = value;
            }
        }

        public String BranchCST
        {
            get
            {
                return branchCST;
            }
            set
            {
                branchCST = value;
            }
        }

        public String BranchLicenceNo
        {
            get
            {
                return branchLicenceNo;
            }
            set
            {
                branchLicenceNo = value;
            }
        }

        public String BranchCENo
        {
            get
            {
                return branchCENo;
            }
            set
            {
                branchCENo = value;
            }
        }

        public String BranchCEDivision
        {
            get
            {
                return branchCEDivision;
            }
            set
            {
                branchCEDivision = value;
            }
        }

        public CommonMstData Location
        {
            get
            {
                return location;
            }
            // Passes true, but OnPropertyChanged has no case for Location, so setting it alone
            // only raises PropertyChanged. Its Id is still read whenever Branch or StorageBin
            // changes.
            set
            {
                location = value != null ? value : new CommonMstData();
                FirePropertyChanged("Location", true);
            }
        }

        public CommonMstData Party
        {
            get
            {
                return party;
            }
            // Cascades: the handler loads the party's address and registration records by
            // Party.Id. It overwrites the customer-facing MobileNo, Email, Code, Description and
            // address fields along with the Party* copies.
            set
            {
                party = value != null ? value : new CommonMstData();
                FirePropertyChanged("Party", true);
            }
        }

        /// <summary>
        /// Party detail setters are silent; only the customer-facing fields filled alongside them
        /// notify bindings.
        /// </summary>
        public String PartyName
        {
            get
            {
                return partyName;
            }
            set
            {
                partyName = value;
            }
        }

        public String PartyAddress1
        {
            get
            {
                return partyAddress1;
            }
            set
            {
                partyAddress1 = value;
            }
        }

        public String PartyAddress2
        {
            get
            {
                return partyAddress2;
            }
            set
            {
                partyAddress2 = value;
            }
        }

        public String PartyAddress3
        {
            get
            {
                return partyAddress3;
            }
            set
            {
                partyAddress3 = value;
            }
        }

        public String PartyCity
        {
            get
            {
                return partyCity;
            }
            set
            {
                partyCity = value;
            }
        }

        public String PartyMobileNo
        {
            get
            {
                return partyMobileNo;
            }
            set
            {
                partyMobileNo = value;
            }
        }

        public String PartyPIN
        {
            get
            {
                return partyPIN;
            }
            set
            {
                partyPIN = value;
            }
        }

        public String PartyOfficeNo
        {
            get
            {
                return partyOfficeNo;
            }
            set
            {
                partyOfficeNo = value;
            }
        }

        public String PartyResidenceNo
        {
            get
            {
                return partyResidenceNo;
            }
            set
            {
                partyResidenceNo = value;
            }
        }

        public String PartyContactPerson
        {
            get
            {
                return partyContactPerson;
            }
            set
            {
                partyContactPerson = value;
            }
        }

        public String PartyEmail
        {
            get
            {
                return partyEmail;
            }
            set
            {
                partyEmail = value;
            }
        }

        public String PartyPAN
        {
            get
            {
                return partyPAN;
            }
            set
            {
                partyPAN = value;
            }
        }

        public String PartyTIN
        {
            get
            {
                return partyTIN;
            }
            set
            {
                partyTIN = value;
            }
        }

        public String PartyGST
        {
            get
            {
                return partyGST;
            }
            set
            {
                partyGST = value;
            }
        }

        public String PartyCST
        {
            get
            {
                return partyCST;
            }
            set
            {
                partyCST = value;
            }
        }

        public String PartyLicenceNo
        {
            get
            {
                return partyLicenceNo;
            }
            set
            {
                partyLicenceNo = value;
            }
        }

        public String PartyCENo
        {
            get
            {
                return partyCENo;
            }
            set
            {
                partyCENo = value;
            }
        }

        public String PartyCEDivision
        {
            get
            {
                return partyCEDivision;
            }
            set
            {
                partyCEDivision = value;
            }
        }

        public CommonMstData SalesAccount
        {
            get
            {
                return salesAccount;
            }
            // Cascades into the same per-line tax pass as TaxClass: tax rates, then inclusive
            // fields, for every line. No summary update follows.
            set
            {
                salesAccount = value != null ? value : new CommonMstData();
                FirePropertyChanged("SalesAccount", true);
            }
        }

        public CommonMstData LoyalityAccount
        {
            get
            {
                return loyalityAccount;
            }
            // Notifies bindings only; no dependent recalculation.
            set
            {
                loyalityAccount = value != null ? value : new CommonMstData();
                FirePropertyChanged("LoyalityAccount", false);
            }
        }

        public CommonMstData RoundoffAccount
        {
            get
            {
                return roundoffAccount;
            }
            // Null becomes an empty instance, but nothing is notified, so bindings on this
            // property do not refresh when it is set in code.
            set
            {
                roundoffAccount = value != null ? value : new CommonMstData();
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
                cashAccount = value != null ? value : new CommonMstData();
                FirePropertyChanged("CashAccount", false);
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
                cardAccount = value != null ? value : new CommonMstData();
                FirePropertyChanged("CardAccount", false);
            }
        }

        public CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }
            // Cascades into a per-line tax pass. Also gates line repricing when Date changes,
            // together with PriceList.
            set
            {
                taxClass = value != null ? value : new CommonMstData();
                FirePropertyChanged("TaxClass", true);
            }
        }

        public CommonMstData PriceList
        {
            get
            {
                return priceList;
            }
            // Cascades: every line is repriced as if its product or unit changed, then the summary
            // is recomputed.
            set
            {
                priceList = value != null ? value : new CommonMstData();
                FirePropertyChanged("PriceList", true);
            }
        }

        public String Customer
        {
            get
            {
                return customer;
            }
            // Customer, MobileNo and Email notify bindings. MobileNo and Email are overwritten
            // from the party address whenever Party changes.
            set
            {
                customer = value;
                FirePropertyChanged("Customer", false);
            }
        }

        public String MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo", false);
            }
        }

        public String Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
                FirePropertyChanged("Email", false);
            }
        }

        public DateTime DOB
        {
            get
            {
                return dob;
            }
            // Stored silently, with no same-day substitution; DOBAsString formats the stored
            // value.
            set
            {
                dob = value;
            }
        }

        public String DOBAsString
        {
            get
            {
                return dob.ToString("yyyy-MM-dd");
            }
        }

        public String Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks", false);
            }
        }

        public CommonMstData Items
        {
            get
            {
                return items;
            }
            // Null is replaced by an empty instance before bindings are notified; no line
            // recalculation follows.
            set
            {
                items = value != null ? value : new CommonMstData();
                FirePropertyChanged("Items", false);
            }
        }

        public String Barcode
        {
            get
            {
                return barcode;
            }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode", false);
            }
        }

        /// <summary>
        /// The view model must expose _bodyDataSource and UpdateSummaryData before any cascading
        /// property is set. The helpers are created here, so every lookup in the handlers has a
        /// target.
        /// </summary>
        public RetailPOSHeaderData(RetailPOSViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Empty names are ignored. The event is raised before the dependent handler runs, so
        /// subscribers see the new value while line recalculations are still pending. A false flag
        /// limits the change to a notification.
        /// </summary>
        private void FirePropertyChanged(String propertyName, bool isProperty)
        {
            if (!String.IsNullOrEmpty(propertyName) && PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                if (isProperty)
                    this.OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Central cascade, chosen by exact property name. Each pass over the body lines uses
        /// Select(...).ToList() only to force the lazy projection to run its side effects; without
        /// ToList the lambda would never execute.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (propertyName == "Date")
            {
                // Lines are repriced for the new date only when a price list or tax class with Id
                // above zero is chosen. The summary update and exchange-rate lookup below run
                // either way.
                if ((PriceList != null && PriceList.Id > 0) || (TaxClass != null && TaxClass.Id > 0))
                {
                    _viewModel._bodyDataSource.Select(x =>
                    {
                        x.SetRateMRPAndDiscRateByChangeOfDate();
                        return x;
                    }).ToList();
                }
                _viewModel.UpdateSummaryData();
                // Assigning through the property, not the field, makes the ExchangeRate handler
                // rescale lines and recompute the summary a second time when the rate is positive.
                ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
            }

            else if (propertyName == "PriceList")
            {
                // Rates, MRP and discount rates are recomputed per line through the
                // product-or-unit route, not the date route used above.
                if (PriceList != null && _viewModel._bodyDataSource != null)
                {
                    _viewModel._bodyDataSource.Select(x =>
                    {
                        x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        return x;
                    }).ToList();
                }
                _viewModel.UpdateSummaryData();
            }

            else if (propertyName == "TaxClass")
            {
                // Each line gets its tax rates set and then its inclusive fields; no summary
                // update follows in this case.
                if (TaxClass != null && _viewModel._bodyDataSource != null)
                {
                    _viewModel._bodyDataSource.Select(x =>
                    {
                        x.SetTaxRates();
                        x.SetInclFields();
                        return x;
                    }).ToList();
                }
            }
            else if (propertyName == "SalesAccount")
            {
                // Uses the same per-line tax pass as the TaxClass case, guarded by TaxClass rather
                // than SalesAccount.
                if (TaxClass != null && _viewModel._bodyDataSource != null)
                {
                    _viewModel._bodyDataSource.Select(x =>
                    {
                        x.SetTaxRates();
                        x.SetInclFields();
                        return x;
                    }).ToList();
                }
            }
            else if (propertyName == "Branch")
            {
                // All three records are fetched by Branch.Id before anything is copied; each is
                // then copied field by field into the Branch* properties.
                AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                
                AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);
                
                AccountBankInfoData bankInfoData = _mph.GetMstBankInfoDataByGivenId(Branch.Id);

                SetBranchAddressData(addressData);
                
                // Balances are refreshed after the address copy and before the registration and
                // bank copies, using the branch and location fields directly.
                SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                
                SetBranchRegistrationInfoData(registrationInfoData);
                
                SetBranchBankInfoData(bankInfoData);
            }
            else if (propertyName == "StorageBin")
            {
                // The bin is read inside the refresh method; branch and location are passed from
                // their fields.
                SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
            }
            else if (propertyName == "Party")
            {
                // The delivery address is fetched here but not passed on; only the main address
                // and registration record are copied.
                AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Party.Id);
                
                AccountAddressData shippingAddressData = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);
                
                AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);

                SetPartyAddressData(addressData);

                SetPartyRegistrationInfoData(registrationInfoData);
            }
            else if (propertyName == "ExchangeRateType")
            {
                ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
            }
            else if (propertyName == "Currency")
            {
                ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
            }
            else if (propertyName == "ExchangeRate")
            {
                // A rate of zero or less leaves the lines and the summary untouched.
                if (ExchangeRate > 0)
                {
                    _viewModel._bodyDataSource.Select(x =>
                    {
                        x.SetInCCFields(ExchangeRate);
                        return x;
                    }).ToList();

                    _viewModel.UpdateSummaryData();
                }
            }
            else if (propertyName == "ScanningExecutive")
            {
                // Replacing null re-enters the ScanningExecutive setter with an empty instance,
                // which fires this case once more with a non-null value and stops.
                if (ScanningExecutive == null)
                {
                    ScanningExecutive = new CommonMstData();
                }
            }
        }

        /// <summary>
        /// Recomputes each product line's stock balance for the given branch, location and current
        /// storage bin. It does nothing when there is no body, when either id is zero or negative,
        /// or for lines whose Product.Id is not above zero.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                if (branchId > 0 && locationId > 0)
                {
                    // With EnableRMA set, balances come from the barcode-based lookup; otherwise
                    // the plain branch-and-location lookup is used. Both take the same branch,
                    // location, bin and product.
                    if (LoginUserOptions.EnableRMA)
                    {
                        // When the bin being edited is the current bin, the line's own pending
                        // raised quantity is added back. For example, a lookup of 10 with
                        // PendingRaisedQty 3 gives a Balance of 13; on any other bin it stays 10.
                        if (StorageBin.Id == EditBinId)
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                            {
                                x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product) + x.PendingRaisedQty;
                                return x;
                            }).ToList();
                        else
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                            {
                                x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                                return x;
                            }).ToList();
                    }
                    else
                    {
                        // Same bin rule as the RMA branch above, applied to the non-barcode
                        // balance lookup.
                        if (StorageBin != null && StorageBin.Id == EditBinId)
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                            {
                                x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product) + x.PendingRaisedQty;
                                return x;
                            }).ToList();
                        else
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                            {
                                x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                                return x;
                            }).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the registration record one-to-one into the branch fields; none of these setters
        /// raise PropertyChanged.
        /// </summary>
        private void SetBranchRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            BranchPAN = registrationInfoData.PAN;
            BranchTIN = registrationInfoData.TIN;
            BranchGST = registrationInfoData.GST;
            BranchCST = registrationInfoData.CST;
            BranchLicenceNo = registrationInfoData.LicenceNo;
            BranchCENo = registrationInfoData.CENo;
            BranchCEDivision = registrationInfoData.CEDivision;
        }

        /// <summary>
        /// Copies the three bank slots in parallel. The record's BranchDetails1 to BranchDetails3
        /// map to this class's BranchDetails1 to BranchDetails3.
        /// </summary>
        private void SetBranchBankInfoData(AccountBankInfoData bankInfoData)
        {
            BranchAccountNo1 = bankInfoData.AccountNo1;
            BranchAccountNo2 = bankInfoData.AccountNo2;
            BranchAccountNo3 = bankInfoData.AccountNo3;
            BranchBankName1 = bankInfoData.BankName1;
            BranchBankName2 = bankInfoData.BankName2;
            BranchBankName3 = bankInfoData.BankName3;
            BranchDetails1 = bankInfoData.BranchDetails1;
            BranchDetails2 = bankInfoData.BranchDetails2;
            BranchDetails3 = bankInfoData.BranchDetails3;
        }

        /// <summary>
        /// Copies every address and contact field of the branch record, including the alternate
        /// mobile and email, without notifying bindings.
        /// </summary>
        private void SetBranchAddressData(AccountAddressData addressData)
        {
            BranchAddress1 = addressData.Address1;
            BranchAddress2 = addressData.Address2;
            BranchAddress3 = addressData.Address3;
            BranchCity = addressData.City;
            BranchState = addressData.State;
            BranchCountry = addressData.Country;
            BranchMobileNo = addressData.MobileNo;
            BranchAltMobileNo = addressData.AltMobileNo;
            BranchPIN = addressData.PIN;
            BranchOfficeNo = addressData.OfficeNo;
            BranchResidenceNo = addressData.ResidenceNo;
            BranchContactPerson = addressData.ContactPerson;
            BranchEmail = addressData.Email;
            BranchAltEmail = addressData.AltEmail;
        }                          

        /// <summary>
        /// Fills two sets of fields from the same record. The notifying customer-facing fields
        /// (MobileNo, Email, Address1 to Address3) overwrite anything typed there. Code,
        /// Description and PartyName come from the Party object itself rather than the address
        /// record.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            MobileNo = addressData.MobileNo;
            Email = addressData.Email;
            Code = Party.Code;
            Description = Party.Description;
            Address1 = addressData.Address1;
            Address2 = addressData.Address2;
            Address3 = addressData.Address3;

            // The silent Party* copies carry city, PIN, phone numbers and contact person, which
            // the customer-facing set above does not hold.
            PartyName = Party.Name;          
            PartyAddress1 = addressData.Address1;
            PartyAddress2 = addressData.Address2;
            PartyAddress3 = addressData.Address3;
            PartyCity = addressData.City;
            PartyMobileNo = addressData.MobileNo;
            PartyPIN = addressData.PIN;
            PartyOfficeNo = addressData.OfficeNo;
            PartyResidenceNo = addressData.ResidenceNo;
            PartyContactPerson = addressData.ContactPerson;
            PartyEmail = addressData.Email;
        }

        /// <summary>
        /// Copies the party's registration record one-to-one into the Party* fields; none of these
        /// raise PropertyChanged.
        /// </summary>
        private void SetPartyRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            PartyPAN = registrationInfoData.PAN;
            PartyTIN = registrationInfoData.TIN;
            PartyGST = registrationInfoData.GST;
            PartyCST = registrationInfoData.CST;
            PartyLicenceNo = registrationInfoData.LicenceNo;
            PartyCENo = registrationInfoData.CENo;
            PartyCEDivision = registrationInfoData.CEDivision;
        }
    }
}
