/*
 * Holds the header of a jewellery opening-stock voucher for data binding and keeps dependent
 * values, and the rows owned by the view model, in step with it. Each notifying setter stores its
 * value and passes the property name to FirePropertyChanges. That method raises PropertyChanged
 * first, then runs a side effect chosen by name: replacing a null with an empty object, loading
 * branch address and registration data, fetching the party balance, recomputing the exchange rate,
 * or pushing balance, tax and gold-amount recalculation into the view model's body and charge
 * rows. Handlers assign other properties, so one change can cascade, for example Currency to
 * ExchangeRate to body rows and footer.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TalleTor.DataModel;

namespace PrivoLia
{
    /// <summary>
    /// INotifyPropertyChanged is implemented by hand, and no setter compares the old and new
    /// values. Assigning the same object again still raises the event and reruns its side effects,
    /// such as re-querying branch address data.
    /// </summary>
    public class JewelleryOpeningStockHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. FirePropertyChanges reads and updates its _bodyDataSource,
        /// _chargesDeductionDataSource, footer and charges summary through this reference, so it
        /// must be set before any property with such a handler changes.
        /// </summary>
        private JewelleryOpeningStockViewModel _viewModel;
        /// <summary>
        /// Master-data lookups used for the branch's address, registration and bank records and for
        /// the selected party's account balance.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// Supplies the server date at construction, and the exchange rate whenever Currency,
        /// ExchangeRateType or Date changes.
        /// </summary>
        private ListHelper lh;

        #region Fields

        /// <summary>
        /// All three dates start at the local clock time. The constructor then overwrites date with
        /// the server date, while asAtDate and refBillDate keep the local value.
        /// </summary>
        private DateTime asAtDate = DateTime.Now, date = DateTime.Now, refBillDate = DateTime.Now;

        private CommonMstData branch = new CommonMstData();
        private CommonMstData account = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();

        private string branchAddress1 = string.Empty,branchAddress2 = string.Empty,branchCity = string.Empty;
        private string branchPIN = string.Empty, branchMobileNo= string.Empty,branchOfficeNo= string.Empty,branchResidenceNo= string.Empty,
            branchContactPerson= string.Empty,branchEmail= string.Empty,branchPAN= string.Empty,branchTIN= string.Empty;
        private string branchGST = string.Empty, branchCST = string.Empty, branchLicenceNo = string.Empty, branchCENo = string.Empty, branchCEDivision = string.Empty;

        private CommonMstData location=new CommonMstData(), priceList = new CommonMstData(), voucherType = new CommonMstData(),
            executive = new CommonMstData();

        private string refBillNo = string.Empty, remarks = string.Empty, broker= string.Empty, waybill= string.Empty, 
            vehicle= string.Empty, driver= string.Empty;

        private CommonMstData currency = new CommonMstData(), exchangeRateType = new CommonMstData(), storageBin = new CommonMstData();

        /// <summary>
        /// Starts at 1 and keeps that value until a change to Currency, ExchangeRateType or Date
        /// asks the list helper for a rate. The constructor sets none of these through their
        /// properties.
        /// </summary>
        private decimal exchangeRate = decimal.One;
        private int manualVoucher = 0;
        private string lastVNo = string.Empty;
        private BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();

        private CommonMstData costCentre = new CommonMstData();

        private CommonMstData product= new CommonMstData();

        private string serialNo= string.Empty, transactedUser= string.Empty;

        #region Party

        private CommonMstData party=new CommonMstData();
        private CommonMstData taxClass = new CommonMstData();
        private int nonInventoryForConfiguration = 0, nonInventory = 0;
        private CommonMstData taxClassForConfiguration = new CommonMstData();
        private decimal partyBalance = 0, validPendingSetoffValue = 0, partyCreditLimit = 0;
        private DateTime dueDate = DateTime.Now;
        private bool inclusive = false;
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;

        private CommonMstData roundoffAccount = new CommonMstData();

        private int import = 0;
        private string invNo = string.Empty;
        private bool negativeStock = false;
        private bool againstInvNo = false;

        #endregion
        private string mrVNo = string.Empty;

        private CommonMstData acceptedBin = new CommonMstData();
        private CommonMstData rejectedBin = new CommonMstData();

        /// <summary>
        /// Unlike the neighbouring account fields, this one has no initializer, so VATAccount
        /// returns null until something assigns it. FirePropertyChanges has no branch that replaces
        /// a null here.
        /// </summary>
        private CommonMstData vatAccount;

        private CommonMstData stAccount = new CommonMstData();
        private CommonMstData cstAccount = new CommonMstData();
        private long editBinId = 0;

        private string voucherSeries = string.Empty;
        private int voucherNo = 0;
        #endregion
        /// <summary>
        /// Every notifying property below has the same shape: store the field, then hand the
        /// property name to FirePropertyChanges, which raises the event and applies any handler for
        /// that name.
        /// </summary>
        public CommonMstData STAccount
        {
            get
            {
                return stAccount;
            }
            set
            {
                stAccount = value;
                FirePropertyChanges("STAccount");
            }
        }
        public CommonMstData VATAccount
        {
            get
            {
                return vatAccount;
            }
            set
            {
                vatAccount = value;
                FirePropertyChanges("VATAccount");
            }
        }
        public CommonMstData CSTAccount
        {
            get
            {
                return cstAccount;
            }
            set
            {
                cstAccount = value;
                FirePropertyChanges("CSTAccount");
            }
        }
        public CommonMstData RejectedBin
        {
            get
            {
                return rejectedBin;
            }
            set
            {
                rejectedBin = value;
                FirePropertyChanges("RejectedBin");
            }
        }
        public CommonMstData AcceptedBin
        {
            get
            {
                return acceptedBin;
            }
            set
            {
                acceptedBin = value;
                FirePropertyChanges("AcceptedBin");
            }
        }
        public string MrVNo
        {
            get
            {
                return mrVNo;
            }
            set
            {
                mrVNo = value;
                FirePropertyChanges("MrVNo");
            }
        }
        public bool AgainstInvNo
        {
            get
            {
                return againstInvNo;
            }
            set
            {
                againstInvNo = value;
                FirePropertyChanges("AgainstInvNo");
            }
        }
        public bool NegativeStock
        {
            get
            {
                return negativeStock;
            }
            set
            {
                negativeStock = value;
                FirePropertyChanges("NegativeStock");
            }
        }
        public string InvNo
        {
            get
            {
                return invNo;
            }
            set
            {
                invNo = value;
                FirePropertyChanges("InvNo");
            }
        }
        public int Import
        {
            get
            {
                return import;
            }
            set
            {
                import = value;
                FirePropertyChanges("Import");
            }
        }
        public CommonMstData RoundoffAccount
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
        public string LRNo
        {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;
                FirePropertyChanges("LRNo");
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
                FirePropertyChanges("LRDate");
            }
        }
        /// <summary>
        /// Formats the LR date as a four-digit year, month and day joined by hyphens. LRDate's
        /// setter announces only "LRDate", so a binding to this getter is not told when the value
        /// changes.
        /// </summary>
        public string LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }
        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                FirePropertyChanges("Inclusive");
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
                agent = value;
                FirePropertyChanges("Agent");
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
                FirePropertyChanges("Transporter");
            }
        }
        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
                FirePropertyChanges("DueDate");
            }
        }
        /// <summary>
        /// Same year-month-day text as LRDateAsString, derived from dueDate, and likewise never
        /// announced under its own name.
        /// </summary>
        public string DueDateAsString
        {
            get
            {
                return dueDate.ToString("yyyy-MM-dd");
            }
        }

        public decimal PartyCreditLimit
        {
            get
            {
                return partyCreditLimit;
            }
            set
            {
                partyCreditLimit = value;
                FirePropertyChanges("PartyCreditLimit");
            }
        }
        public decimal ValidPendingSetoffValue
        {
            get
            {
                return validPendingSetoffValue;
            }
            set
            {
                validPendingSetoffValue = value;
                FirePropertyChanges("ValidPendingSetoffValue");
            }
        }
        /// <summary>
        /// Filled by the Party handler from the account balance of the selected party when its Id
        /// is above zero. Choosing a party with Id 0 leaves the previous balance in place.
        /// </summary>
        public decimal PartyBalance
        {
            get
            {
                return partyBalance;
            }
            set
            {
                partyBalance = value;
                FirePropertyChanges("PartyBalance");
            }
        }
        /// <summary>
        /// Has no handler in FirePropertyChanges, so, unlike TaxClass, changing it does not touch
        /// body or charge rows.
        /// </summary>
        public CommonMstData TaxClassForConfiguration
        {
            get
            {
                return taxClassForConfiguration;
            }
            set
            {
                taxClassForConfiguration = value;
                FirePropertyChanges("TaxClassForConfiguration");
            }
        }
        public int NonInventoryForConfiguration
        {
            get
            {
                return nonInventoryForConfiguration;
            }
            set
            {
                nonInventoryForConfiguration = value;
                FirePropertyChanges("NonInventoryForConfiguration");
            }
        }
        public int NonInventory
        {
            get
            {
                return nonInventory;
            }
            set
            {
                nonInventory = value;
                FirePropertyChanges("NonInventory");
            }
        }
        public CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;
                FirePropertyChanges("TaxClass");
            }
        }

        public CommonMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanges("Party");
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
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }
        public string SerialNo
        {
            get
            {
                return serialNo;
            }
            set
            {
                serialNo = value;
                FirePropertyChanges("SerialNo");
            }
        }
        public CommonMstData CostCentre
        {
            get
            {
                return costCentre;
            }
            set
            {
                costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }
        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }
        public int ManualVoucher
        {
            get
            {
                return manualVoucher;
            }
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }
        /// <summary>
        /// Used as the third filter when body balances are recalculated. The StorageBin handler
        /// clears it when no location is chosen.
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
                FirePropertyChanges("StorageBin");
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
                FirePropertyChanges("EditBinId");
            }
        }
        /// <summary>
        /// Setting a value above zero makes the handler re-announce GoldAmount on stocked body rows
        /// and refresh the footer. Zero or a negative rate is stored but triggers no recalculation.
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
                FirePropertyChanges("ExchangeRate");
            }
        }
        public CommonMstData Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }
        public CommonMstData ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }
            set
            {
                exchangeRateType = value;
                FirePropertyChanges("ExchangeRateType");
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
                FirePropertyChanges("Broker");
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
                FirePropertyChanges("Waybill");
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
                FirePropertyChanges("Vehicle");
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
                FirePropertyChanges("Driver");
            }
        }
        public string VoucherSeries
        {
            get
            {
                return voucherSeries;
            }
            set
            {
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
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
                FirePropertyChanges("VoucherNo");
            }
        }
        /// <summary>
        /// Plain auto-property: unlike the other settable properties here, it raises no
        /// PropertyChanged and runs no handler.
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// Has no handler; only the AsAtDateAsString text derives from it, and that text is never
        /// announced.
        /// </summary>
        public DateTime AsAtDate
        {
            get
            {
                return asAtDate;
            }
            set
            {
                asAtDate = value;
                FirePropertyChanges("AsAtDate");
            }
        }

        /// <summary>
        /// A change here runs the price-list step and also recomputes ExchangeRate for the new
        /// date. The constructor bypasses both by writing the field directly.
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
        /// Year-month-day text of the voucher date. It is computed on every read and is not
        /// announced when Date changes.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// The same date with the day first and the year last, still hyphen-separated.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }

        /// <summary>
        /// Assigning a branch reloads the Branch* address and registration properties and refreshes
        /// body balances. Assigning null is turned into an empty CommonMstData.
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
                FirePropertyChanges("Branch");
            }
        }

        public CommonMstData Account
        {
            get
            {
                return account;
            }
            set
            {
                account = value;
                FirePropertyChanges("Account");
            }
        }
        public CommonMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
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
                FirePropertyChanges("BranchAddress1");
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
                FirePropertyChanges("BranchAddress2");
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
                FirePropertyChanges("BranchCity");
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
                FirePropertyChanges("BranchMobileNo");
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
                FirePropertyChanges("BranchPIN");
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
                FirePropertyChanges("BranchOfficeNo");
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
                FirePropertyChanges("BranchResidenceNo");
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
                FirePropertyChanges("BranchContactPerson");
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
                FirePropertyChanges("BranchEmail");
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
                FirePropertyChanges("BranchPAN");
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
                FirePropertyChanges("BranchTIN");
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
                FirePropertyChanges("BranchGST");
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
                FirePropertyChanges("BranchCST");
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
                FirePropertyChanges("BranchLicenceNo");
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
                FirePropertyChanges("BranchCENo");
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
                FirePropertyChanges("BranchCEDivision");
            }
        }
        /// <summary>
        /// A location is kept only while a branch is chosen. With Branch.Id 0, the handler discards
        /// any location whose Id is above zero.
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
                FirePropertyChanges("Location");
            }
        }
        public CommonMstData PriceList
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
                FirePropertyChanges("PriceList");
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
                voucherType = value;
                FirePropertyChanges("VoucherType");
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
                executive = value;
                FirePropertyChanges("Executive");
            }
        }
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }
        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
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
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }
        public string AsAtDateAsString
        {
            get
            {
                return asAtDate.ToString("yyyy-MM-dd");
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
                FirePropertyChanges("Remarks");
            }
        }
        /// <summary>
        /// Null assignments are replaced with a new BarcodePolicyMstData, so readers can use the
        /// property without a null check.
        /// </summary>
        public BarcodePolicyMstData BarcodePolicyData
        {
            get
            {
                return barcodePolicyData;
            }
            set
            {
                barcodePolicyData = value;
                FirePropertyChanges("BarcodePolicyData");
            }
        }

        /// <summary>
        /// Initialised with an empty delegate, so raising it works even when no view has
        /// subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Field initializers have already created the default objects before this body runs. The
        /// body assigns fresh instances to branch, location, party and contraAccount through the
        /// fields, so none of their handlers run and no address or balance lookup happens at
        /// construction.
        /// </summary>
        public JewelleryOpeningStockHeaderData(JewelleryOpeningStockViewModel viewModel)
        {
            this._viewModel = viewModel;
            lh = new ListHelper();
            branch = new CommonMstData();
            location = new CommonMstData();
            party = new CommonMstData();
            contraAccount = new CommonMstData();
            _mph = new MasterPropertiesHelper();
            // Writing the field rather than Date skips the Date handler, so neither the price-list
            // step nor the exchange-rate lookup runs, and ExchangeRate stays 1 after construction.
            DateTime svrDate = lh.GetServerDate();
            date = svrDate;
        }


        /// <summary>
        /// Central dispatcher used by every notifying setter. It raises PropertyChanged before
        /// applying side effects, so a listener reacting to "Branch" still sees the old branch
        /// address values. When a handler replaces a null by assigning the property again, that
        /// assignment re-enters this method with the same name and runs the whole branch; the outer
        /// call then continues, so that branch's work is done twice.
        /// </summary>
        void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no handler.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        // The replacement assignment re-enters this method for "Branch", so the
                        // refresh and lookups below run once inside that nested call and again
                        // when this call resumes.
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }

                        if (Branch != null)
                        {
                            // Refresh Qty- Available Stock box in Body by Branch and Location and Additional Filters
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }

                        // The three lookups run for whatever Id the branch has, including the Id
                        // of an empty replacement object.
                        AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);
                        AccountBankInfoData bankInfoData = _mph.GetMstBankInfoDataByGivenId(Branch.Id);

                        // Each of these setters raises its own notification, so one branch change
                        // announces nine address properties and seven registration properties.
                        SetBranchAddressData(addressData);
                        SetBranchRegistrationInfoData(registrationInfoData);

                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }

                        // A location is valid only under a chosen branch. With Branch.Id 0 and
                        // Location.Id 4, Location is set to null; that re-enters this method and
                        // becomes a fresh object. The balance refresh below then does nothing
                        // because the branch Id is 0.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }

                        if (Location != null)
                        {
                            // Refresh Qty- Available Stock box in Body by Branch and Location and Additional Filters
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);

                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                        AccountPreferencesData accountPreferencesData = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);

                        if (Party != null)
                        {
                            // The balance is fetched only for a real party. A party with Id 0
                            // leaves PartyBalance at its previous value instead of zeroing it.
                            if (Party.Id > 0)
                            {
                                PartyBalance = _mph.GetAccountBalanceData(Party.Id);
                            }
                        }
                    }
                    else if (propertyName == "Account")
                    {
                        // Account, both bins, contra account, voucher type, executive, cost centre
                        // and product get only the null-to-empty replacement, so readers can use
                        // .Id on them without a null check.
                        if (Account == null)
                        {
                            Account = new CommonMstData();
                        }
                    }
                    else if (propertyName == "AcceptedBin")
                    {
                        if (AcceptedBin == null)
                        {
                            AcceptedBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RejectedBin")
                    {
                        if (RejectedBin == null)
                        {
                            RejectedBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }

                        // Currency and rate type together pick the rate for the voucher date.
                        // Assigning the result triggers the ExchangeRate handler, which
                        // recalculates body gold amounts when the rate is above zero.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id,ExchangeRateType.Id,this.Date);
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }

                        // Same lookup as in the Currency branch, so the rate follows whichever of
                        // the pair changed last.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id,ExchangeRateType.Id,this.Date);
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }

                        // A bin needs a location. With Location.Id 0 and StorageBin.Id above zero,
                        // the bin is cleared; that re-enters this method, which replaces it with
                        // an empty object and refreshes balances there as well.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }

                        // Refresh Qty- Available Stock box in Body by Branch and Location and Additional Filters
                        SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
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
                    else if ((propertyName == "Date") ||
                        (propertyName == "PriceList"))
                    {
                        // Both a date change and a price-list change reach this branch. A null
                        // price list is replaced first, so the body step always has an object to
                        // work with.
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }

                        if (PriceList != null)
                        {
                            SetBodyValuesByChangeOfPriceList();
                        }

                        // The exchange rate depends on the date, so only a Date change refetches
                        // it here; a PriceList change does not.
                        if (propertyName == "Date")
                        {
                            ExchangeRate = lh.GetExchangeRate(Currency.Id,ExchangeRateType.Id,this.Date);
                        }
                    }
                    else if (propertyName == "BarcodePolicyData")
                    {
                        if (BarcodePolicyData == null)
                        {
                            BarcodePolicyData = new BarcodePolicyMstData();
                        }

                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // A rate of zero or below skips recalculation, so a lookup returning 0
                        // leaves body amounts and footer as they were.
                        if (ExchangeRate > 0)
                        {
                            // Select with ToList is used only to run the lambda on each matching
                            // row; without ToList the deferred query would never execute. Rows
                            // need a product Id and Qty both above zero, so a row with Qty 0 is
                            // not told to refresh GoldAmount.
                            _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Qty > 0).Select(y =>
                            {
                                y.FirePropertyChanged("GoldAmount");
                                return y;
                            }).ToList();

                            // The footer update follows all row notifications, one call per rate
                            // change rather than one per row.
                            _viewModel.UpdateFooterData();
                        }

                    }
                    else if(propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }

                        if (TaxClass != null)
                        {
                            if(_viewModel._bodyDataSource != null)
                            {
                                // Every body row, whatever its product, gets its tax rates set and
                                // then its inclusive fields, in that order for each row. ToList
                                // again forces the deferred lambda to run.
                                _viewModel._bodyDataSource.Select(x =>
                                {
                                    x.SetTaxRates();
                                    x.SetInclFields();
                                    return x;
                                }).ToList();

                            }
                        }

                        // Each charge or deduction row is assigned the header's current TaxClass,
                        // then the charges summary is recomputed once for all of them.
                        if (_viewModel._chargesDeductionDataSource != null)
                        {
                            _viewModel._chargesDeductionDataSource.Select(x =>
                            {
                                x.TaxClass = TaxClass;
                                return x;
                            }).ToList();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                }
            }
        }

        // Refresh Qty- Available Stock box in Body by Branch and Location and Additional Filters
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            // Balances are refreshed only when the view model has body rows and both ids are above
            // zero. For example, branch 3 with location 0 changes nothing, and rows keep their
            // previous Balance.
            if (_viewModel._bodyDataSource != null)
            {
                if (branchId > 0 && locationId > 0)
                {
                    _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                    {
                        // Each row whose product Id is above zero asks for its own balance, using
                        // the two ids plus StorageBin.Id read at call time rather than passed in.
                        x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                        return x;
                    }).ToList();

                }
            }

        }

        private void SetBodyValuesByChangeOfPriceList()
        {
            if (_viewModel._bodyDataSource != null)
            {
                foreach (JewelleryOpeningStockBodyData bodyItem in _viewModel._bodyDataSource)
                {
                    if (bodyItem.Product.Id > 0)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Copies the address fields one by one through the notifying setters. addressData must not
        /// be null, since every line dereferences it.
        /// </summary>
        private void SetBranchAddressData(AccountAddressData addressData)
        {
            BranchAddress1 = addressData.Address1;
            BranchAddress2 = addressData.Address2;
            BranchCity = addressData.City;
            BranchMobileNo = addressData.MobileNo;
            BranchPIN = addressData.PIN;
            BranchOfficeNo = addressData.OfficeNo;
            BranchResidenceNo = addressData.ResidenceNo;
            BranchContactPerson = addressData.ContactPerson;
            BranchEmail = addressData.Email;
        }

        /// <summary>
        /// Same one-by-one copy for the registration fields; registrationInfoData must be non-null
        /// for the same reason.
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
    }
}
