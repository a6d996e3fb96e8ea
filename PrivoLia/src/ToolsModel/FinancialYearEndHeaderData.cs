/*
 * Holds the header of the financial-year-end screen: the as-at date, a Date, branch details,
 * contra account, remarks and currency settings. Setters raise PropertyChanged, and then
 * FirePropertyChanges runs chained rules. AsAtDate moves Date to the following day. A change of
 * Date, Currency or ExchangeRateType reloads ExchangeRate through ListHelper.GetExchangeRate. A
 * new ExchangeRate makes every body row of the view model recompute its converted amount, and then
 * the footer is refreshed. PropertyChanged has no default handler here, so none of these chains
 * run until a subscriber is attached.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.ToolsModel
{
    public class FinancialYearEndHeaderData : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Field initializers set AsAtDate to now and Date to one day later without raising
        /// notifications. The initial ExchangeRate of one is therefore never looked up.
        /// </summary>
        private DateTime asAtDate = DateTime.Now;
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            set { asAtDate = value; FirePropertyChanges("AsAtDate"); }
        }
        /// <summary>
        /// AsAtDateAsString and AsAtDateAsyyyyMMdd use the same year-month-day pattern and return
        /// identical text. Only AsAtDate itself is announced on change, not these formatted views.
        /// </summary>
        public string AsAtDateAsString
        {
            get { return asAtDate.ToString("yyyy-MM-dd"); }
        }

        public string AsAtDateAsddMMyyyy
        {
            get { return asAtDate.ToString("dd-MM-yyyy"); }
        }
        public string AsAtDateAsMMddyyyy
        {
            get { return asAtDate.ToString("MM-dd-yyyy"); }
        }
        public string AsAtDateAsyyyyMMdd
        {
            get { return asAtDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Plain auto-properties with no notification; nothing in this class keeps the three
        /// voucher values consistent with one another.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// Starts one day after the initial AsAtDate, matching the offset the AsAtDate rule applies
        /// later.
        /// </summary>
        private DateTime date = DateTime.Now.AddDays(1);
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanges("Date"); }
        }

        /// <summary>
        /// DateAsString and DateAsyyyyMMdd produce the same year-month-day text. Like the AsAtDate
        /// views, they are not announced when Date changes.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }

        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }

        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        #region Branch
        private CommonMstData branch = new CommonMstData();
        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanges("Branch"); }
        }

        private string branchAddress1 = string.Empty;
        public string BranchAddress1
        {
            get { return branchAddress1; }
            set { branchAddress1 = value; FirePropertyChanges("BranchAddress1"); }
        }

        private string branchAddress2 = string.Empty;
        public string BranchAddress2
        {
            get { return branchAddress2; }
            set { branchAddress2 = value; FirePropertyChanges("BranchAddress2"); }
        }

        private string branchCity = string.Empty;
        public string BranchCity
        {
            get { return branchCity; }
            set { branchCity = value; FirePropertyChanges("BranchCity"); }
        }

        private string branchPIN = string.Empty;
        public string BranchPIN
        {
            get { return branchPIN; }
            set { branchPIN = value; FirePropertyChanges("BranchPIN"); }
        }

        private string branchMobileNo = string.Empty;
        public string BranchMobileNo
        {
            get { return branchMobileNo; }
            set { branchMobileNo = value; FirePropertyChanges("BranchMobileNo"); }
        }

        private string branchOfficeNo = string.Empty;
        public string BranchOfficeNo
        {
            get { return branchOfficeNo; }
            set { branchOfficeNo = value; FirePropertyChanges("BranchOfficeNo"); }
        }

        private string branchResidenceNo = string.Empty;
        public string BranchResidenceNo
        {
            get { return branchResidenceNo; }
            set { branchResidenceNo = value; FirePropertyChanges("BranchResidenceNo"); }
        }

        private string branchContactPerson = string.Empty;
        public string BranchContactPerson
        {
            get { return branchContactPerson; }
            set { branchContactPerson = value; FirePropertyChanges("BranchContactPerson"); }
        }

        private string branchEmail = string.Empty;
        public string BranchEmail
        {
            get { return branchEmail; }
            set { branchEmail = value; FirePropertyChanges("BranchEmail"); }
        }

        private string branchPAN = string.Empty;
        public string BranchPAN
        {
            get { return branchPAN; }
            set { branchPAN = value; FirePropertyChanges("BranchPAN"); }
        }

        private string branchTIN = string.Empty;
        public string BranchTIN
        {
            get { return branchTIN; }
            set { branchTIN = value; FirePropertyChanges("BranchTIN"); }
        }

        private string branchGST = string.Empty;
        public string BranchGST
        {
            get { return branchGST; }
            set { branchGST = value; FirePropertyChanges("BranchGST"); }
        }

        private string branchCST = string.Empty;
        public string BranchCST
        {
            get { return branchCST; }
            set { branchCST = value; FirePropertyChanges("BranchCST"); }
        }

        private string branchLicenceNo = string.Empty;
        public string BranchLicenceNo
        {
            get { return branchLicenceNo; }
            set { branchLicenceNo = value; FirePropertyChanges("BranchLicenceNo"); }
        }

        private string branchCENo = string.Empty;
        public string BranchCENo
        {
            get { return branchCENo; }
            set { branchCENo = value; FirePropertyChanges("BranchCENo"); }
        }

        private string branchCEDivision = string.Empty;
        public string BranchCEDivision
        {
            get { return branchCEDivision; }
            set { branchCEDivision = value; FirePropertyChanges("BranchCEDivision"); }
        }
        #endregion Branch

        private CommonMstData contraAccount = new CommonMstData();
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanges("ContraAccount"); }
        }

        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanges("Remarks"); }
        }

        /// <summary>
        /// Created in the constructor, so it is available to any setter called after construction.
        /// Every exchange-rate lookup goes through it.
        /// </summary>
        ListHelper lh;
        #region Currency
        private CommonMstData currency = new CommonMstData();
        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanges("Currency"); }
        }

        private CommonMstData exchangeRateType = new CommonMstData();
        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; FirePropertyChanges("ExchangeRateType"); }
        }

        /// <summary>
        /// Starts at one, and the ExchangeRate rule turns an assigned zero back into one. A lookup
        /// that returns zero therefore leaves amounts converted one-to-one.
        /// </summary>
        private decimal exchangeRate = decimal.One;
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanges("ExchangeRate"); }
        }

        private int showOnlyExpancessAccount = 0;
        public int ShowOnlyExpancessAccount
        {
            get { return showOnlyExpancessAccount; }
            set { showOnlyExpancessAccount = value; FirePropertyChanges("ShowOnlyExpancessAccount"); }
        }
        #endregion Currency

        private int manualVoucher = 0;
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set { manualVoucher = value; FirePropertyChanges("ManualVoucher"); }
        }

        private string lastVNo = string.Empty;
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanges("LastVNo"); }
        }
        #endregion Properties


        FinancialYearEndViewModel _viewModel;
        /// <summary>
        /// No default handler. While nothing subscribes, FirePropertyChanges returns at once, so
        /// setting AsAtDate does not move Date, and no rate lookup or row recalculation happens.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Constructor
        /// <summary>
        /// The ListHelper must exist before any setter triggers a rate lookup. The view model is
        /// needed by the ExchangeRate rule to reach the body rows and the footer.
        /// </summary>
        public FinancialYearEndHeaderData(FinancialYearEndViewModel viewModel)
        {
            lh = new ListHelper();
            this._viewModel = viewModel;
        }
        #endregion Constructor

        #region General
        /// <summary>
        /// Raises the event first and then runs the rule for the changed name. Several rules assign
        /// other properties, so a single assignment can pass through this method several times.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "AsAtDate")
                    {
                        // Example trace: setting AsAtDate re-enters here for Date. That looks up
                        // the rate for the day after AsAtDate, which re-enters for ExchangeRate
                        // and recomputes every row and the footer.
                        Date = asAtDate.AddDays(1);


                    }
                    else if (propertyName == "Branch")
                    {
                        // Assigning a new object re-enters for Branch with a non-null value. That
                        // nested call and then this outer call each invoke
                        // SetBranchAddressAndRegistrationInfo.
                        if (this.Branch == null)
                        {
                            this.Branch = new CommonMstData();
                        }

                        SetBranchAddressAndRegistrationInfo(branch);
                    }

                    else if (propertyName == "ContraAccount")
                    {
                        if (this.ContraAccount == null)
                        {
                            this.ContraAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Date")
                    {
                        // Uses the current Currency and ExchangeRateType ids together with the new
                        // Date. Each of the three assignments triggers its own lookup, so only the
                        // lookup after the last assignment reflects all of them.
                        ExchangeRate = lh.GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                    }
                    else if (propertyName == "Currency")
                    {
                        if (this.Currency == null)
                        {
                            // When null is replaced, the nested Currency notification performs the
                            // lookup first. This outer call then repeats it with the same inputs.
                            this.Currency = new CommonMstData();
                        }

                        ExchangeRate = lh.GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (this.ExchangeRateType == null)
                        {
                            this.ExchangeRateType = new CommonMstData();
                        }

                        ExchangeRate = lh.GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // A zero rate is replaced by one. The nested ExchangeRate notification
                        // then refreshes the rows and footer, and this outer call, now seeing one,
                        // does it a second time.
                        if (this.ExchangeRate == decimal.Zero)
                        {
                            this.ExchangeRate = decimal.One;
                        }

                        // A negative rate skips the refresh, so rows keep the AmountInCC values
                        // computed from the previous rate.
                        if (this.ExchangeRate > decimal.Zero)
                        {
                            // Select is lazy, so ToList is what forces the lambda to run on every
                            // row. Each row's Amount rule multiplies its Amount by this
                            // ExchangeRate; for example, rate 2 and an Amount of 40 give
                            // AmountInCC 80.
                            _viewModel._bodyDataSource.Select(y =>
                            {
                                y.FirePropertyChanges("Amount");

                                return y;
                            }).ToList();

                            // Called only after all rows have been recalculated with the new rate.
                            _viewModel.UpdateFooterData();

                        }


                    }
                }
            }
        }

        private void SetBranchAddressAndRegistrationInfo(CommonMstData branchMst)
        {
        }
        #endregion General
    }
}
