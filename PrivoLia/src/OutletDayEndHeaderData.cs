/*
 * Holds the header fields of a document whose body rows live in the owning view model, and reacts
 * to some of those fields by updating the rows, totals and exchange rate. Each setter stores its
 * value and calls FirePropertyChanged. That method raises PropertyChanged and then runs follow-up
 * work chosen by property name. Date and PriceList reprice and retax the rows. TaxClass retaxes
 * them. Branch and Party load detail records through the master helper and copy them into text
 * properties. SalesAccount is copied into every row. Currency and ExchangeRateType refetch the
 * rate, and IsCBAF set to 1 recomputes row balances. Reference properties assigned null are
 * replaced with an empty CommonMstData, so later code can read their Id.
 */
using System;
using System.Windows;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Bindable header model. It needs the owning view model from construction on, because
    /// FirePropertyChanged reads that model's _bodyDataSource and calls its UpdateSummaryData for
    /// several property names.
    /// </summary>
    public class OutletDayEndHeaderData : INotifyPropertyChanged
    {
        #region Member Variables
        /// <summary>
        /// Initialised to the local clock, but the constructor immediately overwrites it with the
        /// server date. Callers read it through Date, which returns the current time instead when
        /// the stored day is today.
        /// </summary>
        DateTime date = DateTime.Now;
        /// <summary>
        /// Every CommonMstData field starts as a fresh empty instance rather than null. This lets
        /// the follow-up code read Branch.Id, Currency.Id or ExchangeRateType.Id before the user
        /// has chosen anything.
        /// </summary>
        CommonMstData branch = new CommonMstData();
        /// <summary>
        /// The branch address, contact, bank and registration strings start empty. They are
        /// rewritten together by the SetBranch helpers each time Branch is assigned.
        /// </summary>
        string branchAddress1 = string.Empty;
        string branchAddress2 = string.Empty;
        string branchAddress3 = string.Empty;
        string branchAccountNo1 = string.Empty;
        string branchBankName1 = string.Empty;
        string branchDetails1 = string.Empty;
        string branchAccountNo2 = string.Empty;
        string branchBankName2 = string.Empty;
        string branchDetails2 = string.Empty;
        string branchAccountNo3 = string.Empty;
        string branchBankName3 = string.Empty;
        string branchDetails3 = string.Empty;
        string branchAltMobileNo = string.Empty;
        string branchAltEmail = string.Empty;
        string branchCountry = string.Empty;
        string branchCity = string.Empty;
        string branchState = string.Empty;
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
        /// <summary>
        /// Location, like StorageBin, CashAccount, CardAccount and Executive, only gets the
        /// null-to-empty replacement in FirePropertyChanged, with no further follow-up.
        /// </summary>
        CommonMstData location = new CommonMstData();
        CommonMstData party = new CommonMstData();
        /// <summary>
        /// The party detail strings start empty and are rewritten by SetPartyAddressData and
        /// SetPartyRegistrationInfoData each time Party is assigned.
        /// </summary>
        string partyName = string.Empty;
        string partyAddress1 = string.Empty;
        string partyAddress2 = string.Empty;
        string partyAddress3 = string.Empty;
        string partyCity = string.Empty;
        string partyPIN = string.Empty;
        string partyMobileNo = string.Empty;
        string partyOfficeNo = string.Empty;
        string partyResidenceNo = string.Empty;
        string partyContactPerson = string.Empty;
        string partyEmail = string.Empty;
        string partyPAN = string.Empty;
        string partyTIN = string.Empty;
        string partyGST = string.Empty;
        string partyCST = string.Empty;
        string partyLicenceNo = string.Empty;
        string partyCENo = string.Empty;
        string partyCEDivision = string.Empty;
        /// <summary>
        /// Assigning SalesAccount pushes the header's SalesAccount onto every body row. The cash
        /// and card accounts below have no such propagation.
        /// </summary>
        CommonMstData salesAccount = new CommonMstData();
        CommonMstData cashAccount = new CommonMstData();
        CommonMstData cardAccount = new CommonMstData();
        /// <summary>
        /// Assigning TaxClass makes every row reapply its tax rates. Assigning PriceList reprices
        /// the rows exactly as a Date change does.
        /// </summary>
        CommonMstData taxClass = new CommonMstData();
        CommonMstData priceList = new CommonMstData();
        string remarks = string.Empty;
        string refBillNo = string.Empty;
        DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// The voucher series, number and series-number fields use setters that store the value
        /// without raising PropertyChanged.
        /// </summary>
        string voucherSeriesNo = string.Empty;
        int voucherNo = 0;
        string voucherSeries = string.Empty;
        string lastVno = string.Empty;
        CommonMstData currency = new CommonMstData();
        CommonMstData storageBin = new CommonMstData();
        string transactedUser = string.Empty;
        string voucherSeriesText = string.Empty;
        int manualVoucher = 0;
        /// <summary>
        /// Starts at 1 so amounts pass through unchanged until GetExchangeRate supplies a rate for
        /// the chosen currency, rate type and date.
        /// </summary>
        decimal exchangeRate = 1;
        CommonMstData exchangeRateType = new CommonMstData();
        string lrNo = string.Empty;
       long editBinId = 0;
        /// <summary>
        /// Customer, MobileNo, Email, Code, Description and Address1 to Address3 form a second copy
        /// of the party's details. SetPartyAddressData writes them alongside the Party fields.
        /// </summary>
        string customer = string.Empty;
        string mobileNo = string.Empty;

        string email = string.Empty;
        string code = string.Empty;
        string description = string.Empty;
        string address1 = string.Empty;
        string address2 = string.Empty;
        string address3 = string.Empty;
        bool cardChecked = false;
        CommonMstData executive = new CommonMstData();
        /// <summary>
        /// Acts as a flag. Only assigning the value 1 triggers the balance recomputation in
        /// FirePropertyChanged; assigning 0 or any other value changes nothing in the rows.
        /// </summary>
        int isCBAF = 0;
        #endregion

        #region Transport


        /// <summary>
        /// Initialised to the local clock. Unlike date, the constructor does not replace it with
        /// the server date.
        /// </summary>
        DateTime lrDate = DateTime.Now;

        string broker = string.Empty;
        string waybill = string.Empty;
        string vehicle = string.Empty;
        string driver = string.Empty;
        CommonMstData agent = new CommonMstData();
        CommonMstData transporter = new CommonMstData();
        #endregion

        #region Constructor

        /// <summary>
        /// Helper used once for the server date at construction, and again for every exchange-rate
        /// lookup made by FirePropertyChanged.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Helper that loads address, delivery address, registration, bank and preference records
        /// for a given master Id. It is used when Branch or Party is assigned.
        /// </summary>
        MasterPropertiesHelper _mph;
        /// <summary>
        /// Owning view model. FirePropertyChanged walks its _bodyDataSource rows and calls its
        /// UpdateSummaryData, and GetPartyWiseCurrencies reads and writes the party and currency
        /// through its _headerData.
        /// </summary>
        public OutletDayEndViewModel _viewModel;


        /// <summary>
        /// The view model must be stored before any property setter runs, since every follow-up
        /// branch that touches rows dereferences _viewModel.
        /// </summary>
        public OutletDayEndHeaderData(OutletDayEndViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            _mph = new MasterPropertiesHelper();
            // The server date is written to the field rather than through the Date property. This
            // skips FirePropertyChanged, so no repricing, summary update or exchange-rate lookup
            // runs while the object is still being built.
            DateTime serverdate = lh.GetServerDate();
            date = serverdate;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Flag property. Its follow-up in FirePropertyChanged recomputes BalanceQty on every row,
        /// but only when the new value is exactly 1.
        /// </summary>
        public int IsCBAF
        {
            get
            {
                return isCBAF;
            }
            set
            {
                isCBAF = value;
                FirePropertyChanged("IsCBAF");
            }
        }

        /// <summary>
        /// Assigning null here is turned into an empty CommonMstData by FirePropertyChanged; no
        /// other follow-up is tied to this name.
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

        /// <summary>
        /// Plain bindable flag with no follow-up logic in FirePropertyChanged.
        /// </summary>
        public bool CardChecked
        {
            get
            {
                return cardChecked;
            }
            set
            {
                cardChecked = value;
                FirePropertyChanged("CardChecked");
            }
        }

        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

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
        /// Written from Party.Name by SetPartyAddressData whenever Party changes, so a manual edit
        /// lasts only until the next party selection.
        /// </summary>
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

        #region LrInfo 

        /// <summary>
        /// Transport details. The LR date also backs the text form in LRDateAsString.
        /// </summary>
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

        /// <summary>
        /// Formats the stored lrDate field as a four-digit year, two-digit month and two-digit day
        /// joined by hyphens. Because the hyphens are literal in the pattern, the output is the
        /// same in every culture.
        /// </summary>
        public string LRDateAsString
        {
            get { return lrDate.ToString("yyyy-MM-dd"); }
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
        /// Agent and Transporter have no null guard or other follow-up in FirePropertyChanged, so
        /// assigning null leaves them null.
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
        #endregion

        /// <summary>
        /// Assigning this or Currency makes FirePropertyChanged fetch a fresh ExchangeRate for the
        /// current currency, rate type and Date.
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
        /// Usually written by the lookups in FirePropertyChanged. Its own name has no follow-up
        /// branch there, so assigning it only raises the event and cannot start a loop.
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
        /// Plain bindable integer with no follow-up logic.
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
        /// All Branch text properties from here on are overwritten together by the SetBranch
        /// helpers whenever Branch is assigned, so edits made by hand last only until the next
        /// branch selection.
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
        /// Assigning null is turned into an empty CommonMstData by FirePropertyChanged; nothing
        /// else depends on this name.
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
        /// Assigning this refetches ExchangeRate. GetPartyWiseCurrencies may also assign it when a
        /// party with a preferred currency is chosen.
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
        /// Plain bindable text with no follow-up logic.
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
        /// This setter, like those of VoucherNo and VoucherSeriesNo, stores the value without
        /// raising PropertyChanged.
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

        /// <summary>
        /// Plain bindable text with no follow-up logic.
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
        /// Reading applies the same today rule as Date: a stored value on today's date comes back
        /// as the current moment.
        /// </summary>
        public DateTime RefBillDate
        {
            get
            {
                // The comparison uses only the calendar day. A value stored earlier today at any
                // hour reads back with the present time of day. A value on any other day is
                // returned exactly as stored.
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
                FirePropertyChanged("RefBillDate");
            }
        }

        /// <summary>
        /// The string forms read the field, not the getter, so they never see the current-time
        /// substitution. This property and RefBillDateAsyyyyMMdd produce identical text.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public string RefBillDateAsyyyyMMdd
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Day first, then month, then four-digit year, each separated by a hyphen.
        /// </summary>
        public string RefBillDateAsddMMyyyy
        {
            get { return refBillDate.ToString("dd-MM-yyyy"); }
        }
        /// <summary>
        /// Month first, then day, then four-digit year, each separated by a hyphen.
        /// </summary>
        public string RefBillDateAsMMddyyyy
        {
            get { return refBillDate.ToString("MM-dd-yyyy"); }
        }

        /// <summary>
        /// This getter's result is what FirePropertyChanged passes to GetExchangeRate. On the
        /// current day the lookup therefore receives the present moment, not the stored time.
        /// </summary>
        public DateTime Date
        {
            get
            {
                // Only the day part is compared. Today yields DateTime.Now; any other day yields
                // the stored value including its time.
                if (date.Date == DateTime.Now.Date)
                {
                    return DateTime.Now;
                }
                else
                    return date;
            }
            // Assigning a date reprices and retaxes every row, refreshes the summary and refetches
            // the exchange rate, in that order, through FirePropertyChanged.
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }


        /// <summary>
        /// Reads the field directly, so the text reflects the stored value and is not affected by
        /// the current-time substitution in the getter.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Day, month, four-digit year, separated by hyphens; built from the stored field.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }
        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }

        /// <summary>
        /// Assigning a branch, including null, loads that branch's address, registration and bank
        /// records and copies them into the Branch text properties.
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

        public string BranchState
        {
            get
            {
                return branchState;
            }

            set
            {
                branchState = value;
                FirePropertyChanged("BranchState");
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
        /// Only the null-to-empty replacement follows an assignment here.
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
        /// Assigning a party loads its preferences, address and registration records. The details
        /// are copied into both the Party fields and the generic customer fields, and the party's
        /// preferred currency may be applied.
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
        /// Assigning an account also writes it into every existing body row; rows added later are
        /// not touched by this setter.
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
        /// Only the null-to-empty replacement follows an assignment here.
        /// </summary>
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
        /// Assigning a tax class makes FirePropertyChanged call SetTaxRates on the rows; null
        /// becomes an empty instance first.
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
        /// Assigning a price list runs the same repricing, retaxing, summary and exchange-rate
        /// sequence as a Date change.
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

        #region Event
        /// <summary>
        /// Event For ProPertyChanged Notification
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Method To Fire PropertyChanged Events
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
        {
            // The event is raised first, then the name-specific follow-up runs. Names without a
            // branch below only notify.
            if (PropertyChanged != null)
            {
                // A null or empty name neither raises the event nor triggers any follow-up.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Date" || propertyName == "PriceList")
                    {
                        // The assignment goes through the property setter, so it re-enters this
                        // method with the name PriceList. The nested call runs this whole block
                        // for the new empty list, and then the outer call carries on.
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }

                        // Each row recomputes its rate, MRP and discount rate against the current
                        // header, which includes the new Date or PriceList.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (OutletDayEndBodyData objBody in _viewModel._bodyDataSource)
                            {
                                objBody.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            }
                        }
                        // Tax rates are reapplied only when a tax class with a positive Id is
                        // chosen, and only on rows whose product has a positive Id.
                        if (TaxClass != null && TaxClass.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                            foreach (OutletDayEndBodyData objBody in _viewModel._bodyDataSource)
                            {
                                if (objBody.Product != null && objBody.Product.Id > 0)
                                {
                                    objBody.SetTaxRates();
                                }
                            }
                        }

                        // Runs after the per-row updates so the totals are built from the freshly
                        // computed rates and taxes.
                        _viewModel.UpdateSummaryData();
                        // Reads Currency.Id and ExchangeRateType.Id, which stay non-null because
                        // of the empty-instance replacements elsewhere in this method.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);

                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            // As with the other null guards, this assignment re-enters the method
                            // with the name TaxClass, so the row updates run for the empty
                            // instance before the outer call continues.
                            TaxClass = new CommonMstData();
                        }

                        // First pass: only rows with a product whose Id is positive get their tax
                        // rates reset.
                        if (_viewModel._bodyDataSource != null)
                        {
                            foreach (OutletDayEndBodyData objBody in _viewModel._bodyDataSource)
                            {
                                if (objBody.Product != null && objBody.Product.Id > 0)
                                {
                                    objBody.SetTaxRates();
                                }
                            }
                        }

                        if (TaxClass != null && _viewModel._bodyDataSource != null)
                        {
                            // Select is lazy, and ToList forces it to run. After this, SetTaxRates
                            // has been called on every row, including rows with no product. Rows
                            // with a product end up going through it twice.
                            _viewModel._bodyDataSource.Select(x => { x.SetTaxRates(); return x; }).ToList();
                        }

                    }
                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            // Replacing null re-enters this method, so the branch lookups below
                            // run for the empty instance inside the nested call, then again in the
                            // outer call.
                            Branch = new CommonMstData();
                        }
                        // The address, registration and bank records are all keyed by the same
                        // Branch.Id and are loaded before any field is written.
                        PrivoLia.AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        PrivoLia.AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);
                        PrivoLia.AccountBankInfoData bankInfoData = _mph.GetMstBankInfoDataByGivenId(Branch.Id);
                        // Each helper writes through the property setters, so every copied field
                        // raises its own PropertyChanged. None of those names has follow-up logic,
                        // so the copying cannot cascade.
                        SetBranchAddressData(addressData);
                        SetBranchRegistrationInfoData(registrationInfoData);
                        SetBranchBankInfoData(bankInfoData);

                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            // Replacing null re-enters this method, so the party lookups and
                            // copying run for the empty instance before the outer call continues.
                            Party = new CommonMstData();
                        }
                        // All party records are loaded by Party.Id before any field is copied.
                        PrivoLia.AccountPreferencesData accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);
                        PrivoLia.AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Party.Id);
                        PrivoLia.AccountAddressData DeliveryAddressData = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);
                        PrivoLia.AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);
                        // Address fields are copied first, then registration data. Currency
                        // preferences come last; if they assign Currency, the Currency branch then
                        // refetches ExchangeRate.
                        SetPartyAddressData(addressData);
                        SetPartyRegistrationInfoData(registrationInfoData);
                        GetPartyWiseCurrencies(accountPreferencesdata);
                    }
                    else if (propertyName == "SalesAccount")
                    {
                        if (SalesAccount == null)
                        {
                            SalesAccount = new CommonMstData();
                        }
                        // Requires at least one row. Every row's SalesAccount is assigned the
                        // header's SalesAccount, and ToList forces the lazy Select to execute.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            _viewModel._bodyDataSource.Select(x => { x.SalesAccount = SalesAccount; return x; }).ToList();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                        {
                            CashAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CardAccount")
                    {
                        if (CardAccount == null)
                        {
                            CardAccount = new CommonMstData();

                        }
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            // The replacement re-enters this method with the same name, so the
                            // lookup below may run once for the nested call and once for the outer
                            // call.
                            ExchangeRateType = new CommonMstData();

                        }
                        // Uses the current Currency, the new rate type and the Date getter, so on
                        // the current day the lookup receives the present moment.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                        // The same lookup as for a rate-type change, now with the new currency's
                        // Id.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();

                        }
                    }
                    else if (propertyName == "IsCBAF")
                    {
                        // Only the value 1 triggers the recomputation. Switching back to 0 leaves
                        // the balances as they were.
                        if (IsCBAF == 1)
                        {
                            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                            {
                                foreach (var item in _viewModel._bodyDataSource)
                                {
                                    // The balance is the opening stock plus stock in, minus stock
                                    // out, wastage and internal consumption. For example, opening
                                    // 10, in 5, out 3, wastage 1 and internal 2 gives 10 + 5 - (3
                                    // + 1 + 2) = 9.
                                    item.BalanceQty = item.OpeningBalance + item.StockIn - (item.StockOut + item.WastageQty + item.InternalConsumption);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the generic customer fields and the Party fields from one address record. The
        /// name, code and description come from the Party object itself; all contact data comes
        /// from the address record.
        /// </summary>
        private void SetPartyAddressData(PrivoLia.AccountAddressData addressData)
        {
            // Customer and PartyName both take Party.Name, so the two copies of the name stay
            // equal after every party change.
            Customer = Party.Name;
            MobileNo = addressData.MobileNo;
            Email = addressData.Email;
            Code = party.Code;
            Description = party.Description;
            Address1 = addressData.Address1;
            Address2 = addressData.Address2;
            Address3 = addressData.Address3;

            // The Party fields repeat the address and contact values written above into the
            // generic fields, plus the city, PIN, office, residence and contact-person values.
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
        /// Copies the seven registration identifiers of the selected party into the matching Party
        /// properties, each raising its own notification.
        /// </summary>
        private void SetPartyRegistrationInfoData(PrivoLia.AccountRegistrationInfoData registrationInfoData)
        {
            PartyPAN = registrationInfoData.PAN;
            PartyTIN = registrationInfoData.TIN;
            PartyGST = registrationInfoData.GST;
            PartyCST = registrationInfoData.CST;
            PartyLicenceNo = registrationInfoData.LicenceNo;
            PartyCENo = registrationInfoData.CENo;
            PartyCEDivision = registrationInfoData.CEDivision;
        }

        /// <summary>
        /// Same field mapping as the party version, but targets the Branch properties; it is called
        /// whenever Branch is assigned.
        /// </summary>
        private void SetBranchRegistrationInfoData(PrivoLia.AccountRegistrationInfoData registrationInfoData)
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
        /// Copies up to three bank accounts by slot. The account number, bank name and branch
        /// details for slot 1, 2 or 3 always come from the same numbered fields, so the three
        /// values of a slot stay together.
        /// </summary>
        private void SetBranchBankInfoData(PrivoLia.AccountBankInfoData bankInfoData)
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
        /// Copies the full branch address and contact record, including the alternate mobile number
        /// and email that the party version does not carry.
        /// </summary>
        private void SetBranchAddressData(PrivoLia.AccountAddressData addressData)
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
        /// Sets the party's preferred currency when party-wise currencies are enabled
        /// </summary>
        /// <param name="accountPreferencesdata"></param>
        public void GetPartyWiseCurrencies(PrivoLia.AccountPreferencesData accountPreferencesdata)
        {
            // Every condition must hold for anything to happen. The login option must be on, the
            // view model's header must have a party with a positive Id, and the preferences must
            // carry a currency with a positive Id. Otherwise Currency is left unchanged.
            if (LoginUserOptions.EnablePartyWiseCurrencies == true)
            {
                if (_viewModel._headerData.Party != null)
                {
                    if (_viewModel._headerData.Party.Id > 0)
                    {
                        if (accountPreferencesdata.Currency != null)
                        {
                            if (accountPreferencesdata.Currency.Id > 0)
                            {
                                // Assigning through the property runs the Currency follow-up,
                                // which refetches ExchangeRate for the party's currency.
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
