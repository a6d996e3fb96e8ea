/*
 * Holds the header of a journal voucher for data binding: date, branch and its copied address and
 * registration details, account, voucher type, currency and exchange rate, and voucher options.
 * Each setter stores its value and calls FirePropertyChanges, which raises PropertyChanged and
 * then reacts by name. It puts empty objects in place of null references and copies a new branch's
 * details into the Branch* fields. It fetches a fresh rate through ListHelper when Currency,
 * ExchangeRateType or Date changes. When the rate changes, it re-fires "Debit" and "Credit" on
 * every body row of the owning view model and refreshes the footer. Body rows read MECC and
 * ExchangeRate from this object while recalculating.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// PropertyChanged has no default handler, so none of the reactions in FirePropertyChanges runs
    /// until something subscribes.
    /// </summary>
    public class JournalEntriesHeaderData : INotifyPropertyChanged
    {
        private DateTime asAtDate = DateTime.Now;
        private DateTime date = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        private PartyMstData branch = new PartyMstData();
        private string lastVNo = string.Empty;
        private string branchAddress1 = string.Empty;
        private string branchAddress2 = string.Empty;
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
        private PartyMstData account = new PartyMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData division = new CommonMstData();

        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private CommonMstData currency = new CommonMstData();
        private CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Starts at one so the InCC amounts equal the voucher amounts until a rate is fetched.
        /// </summary>
        private decimal exchangeRate = decimal.One;
        private int manualVoucher = 0;
        private int import = 0;
        private CommonMstData costCentre = new CommonMstData();
        private CommonMstData companyCurrency = new CommonMstData();
        private int generatePendings = 0;
        private string transactedUser = string.Empty;
        /// <summary>
        /// Diff, MECCForConfiguration, GeneratePendings, Import and ManualVoucher are only stored
        /// and announced here. No handler in this class reacts to them.
        /// </summary>
        private decimal diff = decimal.Zero;
        /// <summary>
        /// Read by each body row to choose between deriving InCC amounts from the rate (0) and
        /// taking them as entered (1).
        /// </summary>
        private int mecc = 0;
        private int meccForConfiguration = 0;
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;

        /// <summary>
        /// Supplies the server date at construction and the exchange rate lookups.
        /// </summary>
        ListHelper lh;
        private JournalEntriesViewModel _viewModel;

        /// <summary>
        /// lh must be created before Date is assigned because it supplies the date. No subscriber
        /// exists yet, so this assignment fetches no exchange rate.
        /// </summary>
        public JournalEntriesHeaderData(JournalEntriesViewModel viewModel)
        {
            lh = new ListHelper();
            _viewModel = viewModel;
            Date = lh.GetServerDate();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Reactions run only after the event has been raised, so listeners see the raw value first
        /// and then any replacement, such as a null swapped out or a zero rate turned into one.
        /// Unlike the body rows, nothing here catches exceptions; they reach the setter's caller.
        /// </summary>
        void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                        // Runs after any null replacement and reads the field, so it always copies
                        // from a non-null branch. When null was assigned, the nested call has
                        // already copied once, and this copies the same empty values again.
                        SetBranchAddressAndRegistrationInfo(branch);
                    }
                    else if (propertyName == "Account")
                    {
                        if (Account == null)
                        {
                            Account = new PartyMstData();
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
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                        // Uses the current ExchangeRateType and Date, so the rate follows
                        // whichever of the three changed last. Setting ExchangeRate then triggers
                        // the body refresh below.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "CompanyCurrency")
                    {
                        if (CompanyCurrency == null)
                        {
                            CompanyCurrency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "Date")
                    {
                        // Every change of Date fetches a rate again, even when the currency is
                        // unchanged.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // A zero rate becomes one. The nested set runs this branch and refreshes
                        // all rows, and then the outer call continues and refreshes them again.
                        if (ExchangeRate == decimal.Zero)
                        {
                            ExchangeRate = decimal.One;
                        }

                        // A negative rate is stored and announced, but the body rows and footer
                        // are not recalculated.
                        if (ExchangeRate > decimal.Zero)
                        {
                            if (_viewModel != null)
                            {
                                // Select is lazy, so ToList forces the per-row call to run. Every
                                // row gets its "Debit" pass before any row gets its "Credit" pass.
                                // Under MECC 0 a row with Debit 50 becomes DebitInCC 100 after the
                                // rate changes to 2.
                                _viewModel._bodyDataSource.Select(y =>
                                {
                                    y.FirePropertyChanges("Debit");
                                    return y;
                                }).ToList();

                                // The credit pass recomputes CreditInCC. Re-firing "Credit" on a
                                // row whose credit is positive zeroes its debit, but the debit
                                // pass cleared the credit only on rows with a positive debit, so
                                // no row loses an amount.
                                _viewModel._bodyDataSource.Select(y =>
                                {
                                    y.FirePropertyChanges("Credit");
                                    return y;
                                }).ToList();

                                // One final footer refresh after all rows; each row's handlers
                                // have also refreshed it along the way.
                                _viewModel.UpdateFooterData();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies 16 values, nine from AddressData and seven from RegistrationInfoData. Each goes
        /// through its Branch* setter and raises its own change event. If AddressData or
        /// RegistrationInfoData is null, the exception passes to whoever set Branch.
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

        public DateTime AsAtDate {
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
        /// The date texts are computed on each read, and none is announced when its date changes.
        /// AsAtDateAsString and AsAtDateAsyyyyMMdd return the same string.
        /// </summary>
        public string AsAtDateAsString {
            get
            {
                return asAtDate.ToString("yyyy-MM-dd");
            }
        }
        public string AsAtDateAsddMMyyyy {
            get
            {
                return asAtDate.ToString("dd-MM-yyyy");
            }
        }
        public string AsAtDateAsMMddyyyy {
            get
            {
                return asAtDate.ToString("MM-dd-yyyy");
            }
        }
        public string AsAtDateAsyyyyMMdd {
            get
            {
                return asAtDate.ToString("yyyy-MM-dd");
            }
        }

        public DateTime Date {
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

        public string DateAsString {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public string DateAsddMMyyyy {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }
        public string DateAsMMddyyyy {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }
        public string DateAsyyyyMMdd {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public PartyMstData Branch {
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

        public PartyMstData Account {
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
        public CommonMstData VoucherType {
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

        public CommonMstData Executive {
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

        public string RefBillNo {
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

        public DateTime RefBillDate {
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

        public string RefBillDateAsddMMyyyy
        {
            get
            {
                return refBillDate.ToString("dd-MM-yyyy");
            }
        }
        public string RefBillDateAsMMddyyyy
        {
            get
            {
                return refBillDate.ToString("MM-dd-yyyy");
            }
        }
        public string RefBillDateAsyyyyMMdd
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public string Remarks {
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
        /// Changing MECC does not recalculate existing rows. Only later amount edits or a rate
        /// change apply the new mode.
        /// </summary>
        public int MECC {
            get
            {
                return mecc;
            }
            set
            {
                mecc = value;
                FirePropertyChanges("MECC");
            }
        }

        public int MECCForConfiguration {
            get
            {
                return meccForConfiguration;
            }
            set
            {
                meccForConfiguration = value;
                FirePropertyChanges("MECCForConfiguration");
            }
        }

        public decimal Diff {
            get
            {
                return diff;
            }
            set
            {
                diff = value;
                FirePropertyChanges("Diff");
            }
        }

        public string TransactedUser {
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

        public int GeneratePendings {
            get
            {
                return generatePendings;
            }
            set
            {
                generatePendings = value;
                FirePropertyChanges("GeneratePendings");
            }
        }

        public CommonMstData Division {
            get
            {
                return division;
            }
            set
            {
                division = value;
                FirePropertyChanges("Division");
            }
        }

        public CommonMstData CompanyCurrency {
            get
            {
                return companyCurrency;
            }
            set
            {
                companyCurrency = value;
                FirePropertyChanges("CompanyCurrency");
            }
        }

        public CommonMstData CostCentre {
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

        public string LastVNo {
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
        
        public int Import {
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

        public int ManualVoucher {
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
        /// Assigning this property runs the zero-to-one rule and recalculates every body row, so a
        /// bulk load that sets it repeatedly recalculates each time.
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

        public CommonMstData Currency {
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

        public CommonMstData ExchangeRateType {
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

        public string VoucherSeries {
            get => voucherSeries;
            set { 
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }

        public int VoucherNo {
            get => voucherNo;
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        /// <summary>
        /// Plain auto-property: not announced and not derived from VoucherSeries or VoucherNo.
        /// </summary>
        public string VoucherSeriesNo { get; set; }
    }
}
