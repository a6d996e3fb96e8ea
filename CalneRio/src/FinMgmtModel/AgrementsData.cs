/*
 * Holds one finance agreement's header and party details as a bindable model that also drives
 * interest and total calculations on the GoldFinanceViewModel it is built with. The notifying
 * setters all go through FirePropertyChanged. It raises PropertyChanged and then acts on the
 * property name: it recalculates interest, swaps a null reference for a fresh instance, pushes
 * rates down to the rows, or recomputes TotalAmount. The interest helpers read amount, rate and
 * dates mostly from the view model's _headerData and write into _headerData.Interest or into each
 * row of _bodyDataSource. That shared state must therefore exist before any triggering property is
 * set. Field initializers bypass the setters, so constructing an instance fires nothing.
 */
namespace CalneRio.FinMgmtModel
{
    using System.ComponentModel;
    using TalleTor.Constants;
    using System;

    public class AgrementsData : INotifyPropertyChanged
    {
        #region Variables
        /// <summary>
        /// Starts at the moment of construction, time of day included; DateAsyyyyMMdd,
        /// DateAsddMMyyyy, DateAsMMddyyyy and DateAsString all format this field.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Reference fields start as fresh empty instances, so bindings and the view model can read
        /// their members before anything is assigned; the Branch, Member, HirerName, Agent and
        /// FinanceAccount setters restore a fresh instance when null is assigned.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private MstType type = new MstType();
        private CommonMstData executive = new CommonMstData();
        private string agreementNo = string.Empty;
        private CommonMstData member = new CommonMstData();
        private CommonMstData financeType = new CommonMstData();
        private PartyMstData hirerName = new PartyMstData();
        private int age = 0;
        private string fatherName = string.Empty;
        private string firmName = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string pin = string.Empty;
        private string phone = string.Empty;
        private string mobile = string.Empty;
        /// <summary>
        /// Text forms of the finance and due dates, stored on their own and not kept in step with
        /// the financeDate and financeDueDate fields.
        /// </summary>
        private string strFinanceDate = string.Empty;
        private string strFinanceDueDate = string.Empty;
        private string businessType = string.Empty;
        private decimal paidAmount = 0;
        private string imagePath = string.Empty;
        private decimal amountGiven = 0;
        private decimal billValue = 0;
        private decimal payment = 0;
        private decimal interestPayment = 0;
        private decimal totalAmountGiven = 0;
        private decimal totalAmount = 0;
        private decimal principalAmount = 0;
        private decimal interestRate = 0;
        private decimal interest = 0;
        private decimal paidInterest = 0;
        private decimal totalInterest = 0;
        private decimal totalPaidInterest = 0;
        private decimal currentRate = 0;
        private decimal eligiblePercentage = 0;
        private decimal balanceAmount = 0;
        private PartyMstData interestAccount = new PartyMstData();
        private PartyMstData financeAccount = new PartyMstData();
        private decimal balanceInterest = 0;
         /// <summary>
         /// Both dates start at construction time, so a fresh instance normally yields a span of
         /// zero days and zero months until one of them is changed.
         /// </summary>
         private DateTime financeDate = DateTime.Now;
        private DateTime financeDueDate = DateTime.Now;
        private DateTime finalPaymentDate = DateTime.Now;
        private string remarks = string.Empty;
        private string lineInfo = string.Empty;
        private string lastVNo = string.Empty;
        private int manualVoucher = 0;
        /// <summary>
        /// The string and DateTime forms of the current finance date are separate fields;
        /// CurrentFinanceDateAsString formats only the DateTime one.
        /// </summary>
        private string currentFinanceDate = string.Empty;
        private DateTime currentFinanceDate1 = DateTime.Now;
        private CommonMstData agent = new CommonMstData();
        private long againestTransId = 0;
        private string altMobile = string.Empty;
        private int installments = 0;
        private string address3 = string.Empty;

        /// <summary>
        /// Set once by the constructor; the change handler reads its _headerData and
        /// _bodyDataSource and writes interest back into them.
        /// </summary>
        private GoldFinanceViewModel _viewModel;

        #endregion Variables

        #region Properties
        public int ManualVoucher
        {
            get { return this.manualVoucher; }
            set
            {
                this.manualVoucher = value;
                this.FirePropertyChanged("ManualVoucher");
            }
        }

        public decimal BalanceInterest
        {
            get { return this.balanceInterest; }
            set
            {
                this.balanceInterest = value;
                this.FirePropertyChanged("BalanceInterest");
            }
        }

        public string LastVNo
        {
            get { return this.lastVNo; }
            set
            {
                this.lastVNo = value;
                this.FirePropertyChanged("LastVNo");
            }
        }
        /// <summary>
        /// Besides notifying, a positive value is copied to every body row by the change handler,
        /// together with a positive EligiblePercentage.
        /// </summary>
        public decimal CurrentRate
        {
            get { return currentRate; }
            set
            {
                currentRate = value;
                FirePropertyChanged("CurrentRate");
            }
        }

        public decimal EligiblePercentage
        {
            get { return eligiblePercentage; }
            set
            {
                eligiblePercentage = value;
                FirePropertyChanged("EligiblePercentage");
            }
        }

        /// <summary>
        /// Unlike the other stored properties, this setter raises no PropertyChanged, so bound
        /// views are not told when the path changes.
        /// </summary>
        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; }
        }
        
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// The date strings use fixed custom patterns and no format provider, so the current
        /// culture's calendar applies; DateAsString yields the same text as this one.
        /// </summary>
        public string DateAsyyyyMMdd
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

        public string DateAsString
        {
            get { return Date.ToString("yyyy-MM-dd"); }
        }

        public string StrFinanceDate
        {
            get { return this.strFinanceDate; }
            set
            {
                this.strFinanceDate = value;
                this.FirePropertyChanged("StrFinanceDate");
            }
        }
        
        public string CurrentFinanceDate
        {
            get { return this.currentFinanceDate; }
            set
            {
                this.currentFinanceDate = value;
                this.FirePropertyChanged("CurrentFinanceDate");
            }
        }

        public DateTime CurrentFinanceDate1
        {
            get { return this.currentFinanceDate1; }
            set
            {
                this.currentFinanceDate1 = value;
                this.FirePropertyChanged("CurrentFinanceDate1");
            }
        }

        public string StrFinanceDueDate
        {
            get { return this.strFinanceDueDate; }
            set
            {
                this.strFinanceDueDate = value;
                this.FirePropertyChanged("StrFinanceDueDate");
            }
        }

        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        /// <summary>
        /// Setting Type triggers the interest recalculation, but the header branch chosen depends
        /// on the view model header's Type, not on this instance's value.
        /// </summary>
        public MstType Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }

        public string AgreementNo
        {
            get { return agreementNo; }
            set { agreementNo = value; 
            FirePropertyChanged("AgreementNo"); 
            }
        }
        public long AgainestTransId
        {
            get { return againestTransId; }
            set
            {
                againestTransId = value;
                FirePropertyChanged("AgainestTransId");
            }
        }
        

        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; FirePropertyChanged("Agent"); }
        }

        public CommonMstData Member
        {
            get { return member; }
            set
            {
                member = value;
                FirePropertyChanged("Member");
            }
        }

        /// <summary>
        /// FinanceType
        /// </summary>
        public CommonMstData FinanceType
        {
            get { return financeType; }
            set
            {
                financeType = value;
                FirePropertyChanged("FinanceType");
            }
        }

        /// <summary>
        /// Hirer General Options
        /// </summary>
        public PartyMstData HirerName
        {
            get { return hirerName; }
            set
            {
                hirerName = value;
                FirePropertyChanged("HirerName");
            }
        }

        public int Age
        {
            get { return age; }
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }
        }

        public decimal PrincipalAmount
        {
            get { return this.principalAmount; }
            set { this.principalAmount = value; this.FirePropertyChanged("PrincipalAmount"); }
        }

        public decimal PaidAmount
        {
            get { return this.paidAmount; }
            set { this.paidAmount = value; this.FirePropertyChanged("PaidAmount"); }
        }

        /// <summary>
        /// Recomputed by the change handler whenever Payment or InterestPayment is set, so a value
        /// assigned here directly is overwritten on the next payment change.
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }

        /// <summary>
        /// Payment and InterestPayment feed TotalAmount through the change handler.
        /// </summary>
        public decimal Payment
        {
            get { return this.payment; }
            set { this.payment = value; this.FirePropertyChanged("Payment"); }
        }

        public decimal InterestPayment
        {
            get { return this.interestPayment; }
            set { this.interestPayment = value; this.FirePropertyChanged("InterestPayment"); }
        }

        public decimal PaidInterest
        {
            get { return this.paidInterest; }
            set { this.paidInterest = value; this.FirePropertyChanged("PaidInterest"); }
        }

        public decimal TotalPaidInterest
        {
            get { return totalPaidInterest; }
            set { totalPaidInterest = value; FirePropertyChanged("TotalPaidInterest"); }
        }
         /// <summary>
        ///Father Name
        /// </summary>
        public string FatherName
        {
            get { return fatherName; }
            set
            {
                fatherName = value;
                FirePropertyChanged("FatherName");
            }
        }
        /// <summary>
        ///Firm Name
        /// </summary>
        public string FirmName
        {
            get { return firmName; }
            set
            {
                firmName = value;
                FirePropertyChanged("FirmName");
            }
        }
        /// <summary>
        /// Address1
        /// </summary>
        public string Address1
        {
            get { return address1; }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }
        /// <summary>
        /// Address2
        /// </summary>
        public string Address2
        {
            get { return address2; }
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
                return this.address3;
            }

            set
            {
                this.address3 = value;
                this.FirePropertyChanged("Address3");
            }
        }

        /// <summary>
        /// City
        /// </summary>
        public string City
        {
            get { return this.city; }
            set
            {
                this.city = value;
                this.FirePropertyChanged("City");
            }
        }
        /// <summary>
        /// PIN
        /// </summary>
        public string PIN
        {
            get { return this.pin; }
            set
            {
                this.pin = value;
                this.FirePropertyChanged("PIN");
            }
        }
        /// <summary>
        /// Phone
        /// </summary>
        public string Phone
        {
            get { return this.phone; }
            set
            {
                this.phone = value;
                this.FirePropertyChanged("Phone");
            }
        }

        /// <summary>
        /// BusinessType
        /// </summary>
        public string BusinessType
        {
            get { return this.businessType; }
            set
            {
                this.businessType = value;
                this.FirePropertyChanged("BusinessType");
            }
        }
        /// <summary>
        /// Setting AmountGiven, InterestRate, FinanceDate, FinanceDueDate or Type recalculates
        /// interest for every body row and for the header, even when the new value equals the old
        /// one.
        /// </summary>
        public decimal AmountGiven
        {
            get { return amountGiven; }
            set
            {
                amountGiven = value;
                FirePropertyChanged("AmountGiven");
            }
        }
        /// <summary>
        /// Bill Value
        /// </summary>
        public decimal BillValue
        {
            get { return this.billValue; }
            set { this.billValue = value; this.FirePropertyChanged("BillValue"); }
        }

        /// <summary>
        /// Total Amount Given
        /// </summary>
        public decimal TotalAmountGiven
        {
            get { return this.totalAmountGiven; }
            set { this.totalAmountGiven = value; this.FirePropertyChanged("TotalAmountGiven"); }
        }

        /// <summary>
        /// Interest Rate
        /// </summary>
        public decimal InterestRate
        {
            get { return interestRate; }
            set
            {
                interestRate = value;
                FirePropertyChanged("InterestRate");
            }
        }

        public decimal TotalInterest
        {
            get { return totalInterest; }
            set { totalInterest = value; FirePropertyChanged("TotalInterest"); }
        }

        /// <summary>
        /// Written by the change handler as 0 when the header has no Type or a Type Id of zero or
        /// less; the day and month calculations write the header's Interest instead.
        /// </summary>
        public decimal Interest
        {
            get { return this.interest; }
            set { this.interest = value; this.FirePropertyChanged("Interest"); }
        }

        public decimal BalanceAmount
        {
            get { return this.balanceAmount; }
            set { this.balanceAmount = value; this.FirePropertyChanged("BalanceAmount"); }
        }

        /// <summary>
        /// Installments
        /// </summary>
        public int Installments
        {
            get { return this.installments; }
            set
            {
                this.installments = value;
                this.FirePropertyChanged("Installments");
            }
        }

        /// <summary>
        /// Mobile Number
        /// </summary>
        public string Mobile
        {
            get { return this.mobile; }
            set
            {
                this.mobile = value;
                this.FirePropertyChanged("Mobile");
            }
        }
        public string AltMobile
        {
            get { return this.altMobile; }
            set
            {
                this.altMobile = value;
                this.FirePropertyChanged("AltMobile");
            }
        }
        public PartyMstData InterestAccount
        {
            get { return interestAccount; }
            set { interestAccount = value; FirePropertyChanged("InterestAccount"); }
        }
        
        public PartyMstData FinanceAccount
        {
            get { return financeAccount; }
            set { financeAccount = value; FirePropertyChanged("FinanceAccount"); }
        }
        public DateTime FinanceDate
        {
            get { return financeDate; }
            set { financeDate = value; FirePropertyChanged("FinanceDate"); }
        }
        public DateTime FinanceDueDate
        {
            get { return financeDueDate; }
            set { financeDueDate = value; FirePropertyChanged("FinanceDueDate"); }
        }
        public string FinanceDateAsString
        {
            get { return FinanceDate.ToString("yyyy-MM-dd"); }
        }
        public string FinanceDueDateAsString
        {
            get { return FinanceDueDate.ToString("yyyy-MM-dd"); }
        }
        public DateTime FinalPaymentDate
        {
            get { return finalPaymentDate; }
            set { finalPaymentDate = value; FirePropertyChanged("FinalPaymentDate"); }
        }
        public string FinalPaymentDateAsString
        {
            get { return FinalPaymentDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Formats as dd-MM-yyyy, unlike the yyyy-MM-dd used by the other finance date strings, and
        /// reads CurrentFinanceDate1 rather than the CurrentFinanceDate text.
        /// </summary>
        public string CurrentFinanceDateAsString
        {
            get { return this.CurrentFinanceDate1.ToString("dd-MM-yyyy"); }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        /// <summary>
        /// Plain auto-properties: assigning them raises no PropertyChanged and runs none of the
        /// handler's side effects.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }

        #endregion Properties

        #region Constructor/Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AgrementsData"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public AgrementsData(GoldFinanceViewModel viewModel)
        {
            // Only stores the reference; the view model is first dereferenced when a triggering
            // property is set, so a null view model surfaces then as a NullReferenceException.
            this._viewModel = viewModel;
        }

        #endregion Constructor/Destructors

        #region Property change

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (i, x) => { };

        /// <summary>
        /// Fires the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void FirePropertyChanged(string propertyName)
        {
            // The event starts with a no-op handler that cannot be unsubscribed, so this check
            // passes with or without listeners and the side effects below run either way.
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the side effects, so a handler sees the new
                    // value but not yet the recalculated interest, rows or totals that follow.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "AmountGiven" || propertyName == "InterestRate" 
                        || propertyName.Equals("FinanceDueDate") || propertyName.Equals("FinanceDate")
                        || propertyName.Equals("Type"))
                    {
                        // Row interest is refreshed on every trigger regardless of the header
                        // Type; only the header figure below depends on it.
                        this.CalculateIntrestRowWiseByDays();
                        // Id 1 computes header interest by days and Id 2 by whole months, while
                        // any other positive Id leaves header interest untouched; a missing Type
                        // or an Id of zero or less zeroes this instance's Interest instead.
                        if (this._viewModel._headerData.Type != null && this._viewModel._headerData.Type.Id > 0)
                        {
                            if (this._viewModel._headerData.Type.Id == 1)
                            {
                                this.CalculateTheIntrestHLA();
                            }
                            else if (this._viewModel._headerData.Type.Id == 2)
                            {
                                this.CalculateTheIntrestMonthWise();
                            }
                        }
                        else
                        {
                            Interest = 0;
                        }
                    }
                    else if (propertyName == "HirerName")
                    {
                        // Assigning null is undone here. The fresh instance goes back through the
                        // setter, so listeners get a second HirerName notification, and the
                        // recursion stops because the value is now non-null. Agent, Branch, Member
                        // and FinanceAccount below follow the same pattern.
                        if (this.HirerName == null)
                        {
                            this.HirerName = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (this.Agent == null)
                        {
                            this.Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (this.Branch == null)
                        {
                            this.Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Member")
                    {
                        if (this.Member == null)
                        {
                            this.Member = new CommonMstData();
                        }
                    }
                    else if (propertyName == "FinanceAccount")
                    {
                        if (this.FinanceAccount == null)
                        {
                            this.FinanceAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "CurrentRate" || propertyName == "EligiblePercentage")
                    {
                        // A change to either property pushes both values to every body row, but
                        // only values above zero. A zero or negative rate or percentage leaves the
                        // rows as they were, so with CurrentRate 5000 and EligiblePercentage 0
                        // only the rows' CurrentRate changes.
                        if (CurrentRate > 0)
                        {
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                item.CurrentRate = currentRate;
                            }
                        }
                        if (EligiblePercentage > 0)
                        {
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                item.EligiblePercentage = eligiblePercentage;
                            }
                        }
                    }
                    else if (propertyName == "Payment" || propertyName == "InterestPayment")
                    {
                        // The test reads the header's Payment and InterestPayment while the sum
                        // uses this instance's fields. With either header value positive, a
                        // payment of 500 and an interest payment of 120 give a TotalAmount of 620;
                        // otherwise TotalAmount resets to 0.
                        if (_viewModel._headerData.InterestPayment > 0 || _viewModel._headerData.Payment > 0)
                        {
                            TotalAmount = payment + interestPayment;
                        }
                        else
                        {
                            TotalAmount = 0;
                        }
                    }
                }
            }
        }

        #endregion Property change

        #region Methods

        /// <summary>
        /// Converts months to days at 30 per month and then applies the same formula as
        /// CalculateIntrest, returning 0 unless both amount and months are positive. Example:
        /// amount 12000, rate 12 and 3 months give 90 days and 12000 × 1 / 3000 × 90 = 360.
        /// </summary>
        public decimal CalculateIntrestMonthWise(decimal amount, decimal interestRate, int months)
        {
            decimal interest = 0;
            if (amount > 0 && months > 0)
            {
                interest = (amount * (interestRate / 12) / 3000 * (months * 30));
            }

            return interest;
        }

        /// <summary>
        /// The expression equals amount × interestRate × days / 36000. It returns 0 when amount is
        /// zero or negative, while days and rate are passed through unchecked, so callers skip
        /// negative spans themselves. Example: amount 12000, rate 12 and 30 days give 12000 × 1 /
        /// 3000 × 30 = 120.
        /// </summary>
        public decimal CalculateIntrest(decimal amount, decimal interestRate, int days)
        {
            decimal interest = 0;
            if (amount > 0)
            {
                interest = (amount * (interestRate / 12) / 3000 * days);
            }

            return interest;
        }

        /// <summary>
        /// Recomputes each body row's Interest from that row's AmountGiven, the header's
        /// InterestRate and the header's date span. Rows with AmountGiven of zero or less keep
        /// their previous Interest.
        /// </summary>
        private void CalculateIntrestRowWiseByDays()
        {
            foreach (var item in _viewModel._bodyDataSource)
            {
                if (item.AmountGiven > 0)
                {
                    // Date strips the time of day, so noOfDays matches the date-only count used in
                    // CalculateTheIntrestHLA.
                    int noOfDays = (_viewModel._headerData.FinanceDueDate.Date - _viewModel._headerData.FinanceDate.Date).Days;
                    // A due date before the finance date skips the row instead of storing negative
                    // interest; equal dates give 0.
                    if (noOfDays < 0)
                    {
                        continue;
                    }
                    item.Interest = this.CalculateIntrest(item.AmountGiven, _viewModel._headerData.InterestRate, noOfDays);
                }
            }
        }

        /// <summary>
        /// Header interest for Type Id 2. It counts months between this instance's FinanceDate and
        /// FinanceDueDate, takes amount and rate from the header, and stores the result in the
        /// header's Interest; an AmountGiven of zero or less leaves it unchanged.
        /// </summary>
        private void CalculateTheIntrestMonthWise()
        {
            var headerData = _viewModel._headerData;
            if (headerData.AmountGiven > 0)
            {
                // X Year + Y Months + Z Days
                int diffOfMonths = (this.FinanceDueDate.AddDays(1).Year - this.FinanceDate.AddDays(1).Year) * 12 +
                    (this.FinanceDueDate.AddDays(1).Month - this.FinanceDate.AddDays(1).Month) +
                    ((this.FinanceDueDate.AddDays(1).Day > this.FinanceDate.AddDays(1).Day) ? 1 : 0);
                // Both dates are moved a day forward before comparing, and leftover days round up
                // to a full month. Example: 15 Jan to 20 Mar gives 2 + 1 = 3 months and 15 Jan to
                // 10 Mar gives 2, while 28 Feb to 31 Mar in a non-leap year becomes 1 Mar to 1
                // Apr, which is 1 month. A negative count leaves header interest unchanged; zero
                // months stores 0.
                if (diffOfMonths < 0)
                {
                    return;
                }
                headerData.Interest = this.CalculateIntrestMonthWise(_viewModel._headerData.AmountGiven, _viewModel._headerData.InterestRate, diffOfMonths);
            }
        }

        /// <summary>
        /// Header interest for Type Id 1: the whole calendar days between the header's FinanceDate
        /// and FinanceDueDate are fed to CalculateIntrest with the header's amount and rate.
        /// </summary>
        private void CalculateTheIntrestHLA()
        {
            var headerData = _viewModel._headerData;
            if (headerData.AmountGiven > 0)
            {
                int noOfDays = (_viewModel._headerData.FinanceDueDate.Date - _viewModel._headerData.FinanceDate.Date).Days;
                // A due date before the finance date leaves the header's Interest as it was; an
                // AmountGiven of zero or less also skips the update.
                if (noOfDays < 0)
                {
                    return;
                }
                headerData.Interest = this.CalculateIntrest(_viewModel._headerData.AmountGiven, _viewModel._headerData.InterestRate, noOfDays);
            }
        }

        #endregion Methods
    }
}
