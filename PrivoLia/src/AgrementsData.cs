/*
 * Holds one finance agreement's header fields for data binding and recalculates interest when the
 * inputs that drive it change. Every notifying setter goes through FirePropertyChanged, which
 * raises PropertyChanged and then acts on the property's name. Depending on the name, it
 * recomputes interest for each row of the view model's _bodyDataSource and for the header, sums
 * the payments into TotalAmount, copies the rate and eligible percentage to the rows, or replaces
 * a null reference with a new empty object. Most calculation inputs are read from the view model's
 * _headerData rather than from this instance's fields. That makes the view model given to the
 * constructor shared state that must be ready before any trigger property is set.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class AgrementsData : INotifyPropertyChanged
    {
        #region Custom Event

        /// <summary>
        /// Starts with an empty handler, so raising the event never needs a subscriber. Removing
        /// every outside subscriber still leaves this handler in place, so the null check in
        /// FirePropertyChanged does not stop it merely for lack of listeners.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, e) => { };

        #endregion

        #region Private Member Variables

        private DateTime date = DateTime.Now;
        private PartyMstData branch = new PartyMstData();
        private CommonMstData executive = new CommonMstData();
        private string agreementNo = string.Empty;
        private CommonMstData agent = new CommonMstData();
        private MstType type = new MstType();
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
        /// The text forms of the finance dates are stored apart from the DateTime fields below, and
        /// setting either form never updates the other.
        /// </summary>
        private string strFinanceDate = string.Empty;
        private string strFinanceDueDate = string.Empty;
        private string businessType = string.Empty;
        /// <summary>
        /// This class never derives BalanceAmount or PaidAmount; they hold whatever callers assign.
        /// </summary>
        private decimal balanceAmount = 0;
        private decimal paidAmount = 0;
        private string imagePath = string.Empty;
        private string altMobile = string.Empty;

        private decimal amountGiven = 0;
        private decimal billValue = 0;
        private decimal payment = 0;
        private decimal interestPayment = 0;
        private decimal totalAmountGiven = 0;
        private decimal totalAmount = 0;
        private decimal principalAmount = 0;
        private decimal interestRate = 0;
        private int installments = 0;
        private decimal interest = 0;
        private decimal paidInterest = 0;
        private decimal totalInterest = 0;
        private decimal totalPaidInterest = 0;
        private decimal currentRate = 0;
        private decimal eligiblePercentage = 0;
        private PartyMstData interestAccount = new PartyMstData();
        private PartyMstData financeAccount = new PartyMstData();
        /// <summary>
        /// Both dates default to the moment of construction, so until one of them is set their
        /// date-only span is 0 days and day-based interest comes out as 0.
        /// </summary>
        private DateTime financeDate = DateTime.Now;
        private DateTime financeDueDate = DateTime.Now;
        private DateTime finalPaymentDate = DateTime.Now;
        private string remarks = string.Empty;
        private string lineInfo = string.Empty;
        private string lastVNo = string.Empty;
        private decimal balanceInterest = 0;
        private int manualVoucher = 0;
        /// <summary>
        /// currentFinanceDate is free text, while currentFinanceDate1 is the DateTime that
        /// CurrentFinanceDateAsString formats; the two are independent.
        /// </summary>
        private string currentFinanceDate = string.Empty;
        private DateTime currentFinanceDate1 = DateTime.Now;
        private long againestTransId = 0;
        private string address3 = string.Empty;
        #endregion

        #region Public Members
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }

        public decimal BalanceInterest
        {
            get { return balanceInterest; }
            set
            {
                balanceInterest = value;
                FirePropertyChanged("BalanceInterest");
            }
        }

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public decimal CurrentRate
        {
            get
            {
                return currentRate;
            }
            set
            {
                currentRate = value;
                FirePropertyChanged("CurrentRate");
            }
        }

        public decimal EligiblePercentage
        {
            get
            {
                return eligiblePercentage;
            }
            set
            {
                eligiblePercentage = value;
                FirePropertyChanged("EligiblePercentage");
            }
        }

        /// <summary>
        /// The setter raises no change event, so bound controls are not refreshed when ImagePath is
        /// assigned.
        /// </summary>
        public string ImagePath
        {
            get
            {
                return imagePath;
            }
            set { imagePath = value; }
        }

        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// These formatted views have no notification of their own. Setting Date raises only
        /// "Date", so a binding to one of them does not refresh when the date changes.
        /// </summary>
        public string DateAsyyyyMMdd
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

        /// <summary>
        /// Gives the same text as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString
        {
            get { return Date.ToString("yyyy-MM-dd"); }
        }

        public string StrFinanceDate
        {
            get { return strFinanceDate; }
            set
            {
                strFinanceDate = value;
                FirePropertyChanged("StrFinanceDate");
            }
        }

        public string CurrentFinanceDate
        {
            get { return currentFinanceDate; }
            set
            {
                currentFinanceDate = value;
                FirePropertyChanged("CurrentFinanceDate");
            }
        }

        public DateTime CurrentFinanceDate1
        {
            get { return currentFinanceDate1; }
            set
            {
                currentFinanceDate1 = value;
                FirePropertyChanged("CurrentFinanceDate1");
            }
        }
        public string StrFinanceDueDate
        {
            get { return strFinanceDueDate; }
            set
            {
                strFinanceDueDate = value;
                FirePropertyChanged("StrFinanceDueDate");
            }
        }

        public PartyMstData Branch
        {
            get { return this.branch; }
            set
            {
                this.branch = value;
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
        /// Changing Type triggers interest recalculation. The branch taken is chosen by
        /// _headerData.Type, not by this instance's type.
        /// </summary>
        public MstType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
                FirePropertyChanged("Type");
            }
        }

        public string AgreementNo
        {
            get
            {
                return this.agreementNo;
            }
            set
            {
                this.agreementNo = value;
                FirePropertyChanged("AgreementNo");
            }
        }

        public long AgainestTransId
        {
            get
            {
                return this.againestTransId;
            }
            set
            {
                this.againestTransId = value;
                FirePropertyChanged("AgainestTransId");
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
                FirePropertyChanged("Agent");
            }
        }

        public CommonMstData Member
        {
            get
            {
                return member;
            }
            set
            {
                this.member = value;
                FirePropertyChanged("Member");
            }
        }

        public CommonMstData FinanceType
        {
            get
            {
                return financeType;
            }
            set
            {
                this.financeType = value;
                FirePropertyChanged("FinanceType");
            }
        }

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




        /// <summary>
        /// PrincipalAmount is not a recalculation trigger; interest is priced from AmountGiven
        /// instead.
        /// </summary>
        public decimal PrincipalAmount
        {
            get { return principalAmount; }
            set
            {
                principalAmount = value;
                FirePropertyChanged("PrincipalAmount");
            }
        }

        public decimal PaidAmount
        {
            get { return paidAmount; }
            set
            {
                paidAmount = value;
                FirePropertyChanged("PaidAmount");
            }
        }

        public decimal TotalAmount
        {
            get { return this.totalAmount; }
            set
            {
                this.totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }

        /// <summary>
        /// Setting Payment or InterestPayment recomputes TotalAmount in FirePropertyChanged.
        /// </summary>
        public decimal Payment
        {
            get { return payment; }
            set
            {
                payment = value;
                FirePropertyChanged("Payment");
            }
        }

        public decimal InterestPayment
        {
            get { return interestPayment; }
            set
            {
                interestPayment = value;
                FirePropertyChanged("InterestPayment");
            }
        }

        public decimal PaidInterest
        {
            get { return paidInterest; }
            set
            {
                paidInterest = value;
                FirePropertyChanged("PaidInterest");
            }
        }

        public decimal TotalPaidInterest
        {
            get { return totalPaidInterest; }
            set
            {
                totalPaidInterest = value;
                FirePropertyChanged("TotalPaidInterest");
            }
        }

        public string FatherName
        {
            get { return fatherName; }
            set
            {
                fatherName = value;
                FirePropertyChanged("FatherName");
            }
        }

        public string FirmName
        {
            get { return firmName; }
            set
            {
                firmName = value;
                FirePropertyChanged("FirmName");
            }
        }

        public string Address1
        {
            get { return address1; }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }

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
            get { return address3; }
            set
            {
                address3 = value;
                FirePropertyChanged("Address3");
            }
        }
        public string City
        {
            get { return city; }
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
        }

        public string PIN
        {
            get { return pin; }
            set
            {
                pin = value;
                FirePropertyChanged("PIN");
            }
        }

        public string Phone
        {
            get { return phone; }
            set
            {
                phone = value;
                FirePropertyChanged("Phone");
            }
        }

        public string BusinessType
        {
            get { return businessType; }
            set
            {
                businessType = value;
                FirePropertyChanged("BusinessType");
            }
        }

        /// <summary>
        /// AmountGiven is one of the five recalculation triggers, together with InterestRate,
        /// FinanceDate, FinanceDueDate and Type.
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

        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");

            }
        }

        public decimal TotalAmountGiven
        {
            get { return totalAmountGiven; }
            set
            {
                totalAmountGiven = value;
                FirePropertyChanged("TotalAmountGiven");
            }
        }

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
            set
            {
                totalInterest = value;
                FirePropertyChanged("TotalInterest");
            }
        }

        /// <summary>
        /// The recalculation writes this value. "Interest" is not a trigger name, so assigning it
        /// never re-enters the calculation.
        /// </summary>
        public decimal Interest
        {
            get { return interest; }
            set
            {
                interest = value;
                FirePropertyChanged("Interest");
            }
        }

        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set
            {
                balanceAmount = value;
                FirePropertyChanged("BalanceAmount");
            }
        }

        public int Installments
        {
            get { return installments; }
            set
            {
                installments = value;
                FirePropertyChanged("Installments");
            }
        }
        public string Mobile
        {
            get { return mobile; }
            set
            {
                mobile = value;
                FirePropertyChanged("Mobile");
            }
        }

        public string AltMobile
        {
            get { return altMobile; }
            set
            {
                altMobile = value;
                FirePropertyChanged("AltMobile");
            }
        }

        public PartyMstData InterestAccount
        {
            get { return interestAccount; }
            set
            {
                interestAccount = value;
                FirePropertyChanged("InterestAccount");

            }
        }

        public PartyMstData FinanceAccount
        {
            get { return financeAccount; }
            set
            {
                financeAccount = value;
                FirePropertyChanged("FinanceAccount");

            }
        }

        public DateTime FinanceDate
        {
            get { return financeDate; }
            set
            {
                financeDate = value;
                FirePropertyChanged("FinanceDate");
            }
        }

        public DateTime FinanceDueDate
        {
            get { return financeDueDate; }
            set
            {
                financeDueDate = value;
                FirePropertyChanged("FinanceDueDate");
            }
        }

        public string FinanceDateAsString
        {
            get { return FinanceDate.ToString("yyyy-MM-dd"); }
        }

        public string FinanceDueDateAsString
        {
            get { return FinanceDueDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// FinalPaymentDate plays no part in the interest calculations.
        /// </summary>
        public DateTime FinalPaymentDate
        {
            get { return finalPaymentDate; }
            set
            {
                finalPaymentDate = value;
                FirePropertyChanged("FinalPaymentDate");
            }
        }

        public string FinalPaymentDateAsString
        {
            get { return FinalPaymentDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Formats CurrentFinanceDate1, not the string CurrentFinanceDate, and uses day-first
        /// order, unlike the other AsString properties.
        /// </summary>
        public string CurrentFinanceDateAsString
        {
            get { return CurrentFinanceDate1.ToString("dd-MM-yyyy"); }
        }



        public string Remarks
        {
            get { return this.remarks; }
            set
            {
                this.remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        public string LineInfo
        {
            get { return this.lineInfo; }
            set
            {
                this.lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        private string voucherSeries = string.Empty;
        /// <summary>
        /// The voucher properties raise no change events, so views bound to them are not refreshed
        /// on assignment.
        /// </summary>
        public string VoucherSeries { get { return voucherSeries; } set { voucherSeries = value; } }
        private int voucherNo = 0;
        public int VoucherNo { get { return voucherNo; } set { voucherNo = value; } }
        private string voucherSeriesNo = string.Empty;
        public string VoucherSeriesNo { get { return voucherSeriesNo; } set { voucherSeriesNo = value; } }
        #endregion

        #region Constructor

        /// <summary>
        /// The view model is required. Every trigger property dereferences _viewModel, so with a
        /// null argument those setters throw NullReferenceException.
        /// </summary>
        public AgrementsData(GoldFinanceViewModel viewModel) { _viewModel = viewModel; }

        #endregion


        #region Private Members
        GoldFinanceViewModel _viewModel;

        /// <summary>
        /// call to notify to the Binded element that property has changed
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged == null) return;
            if (!string.IsNullOrEmpty(propertyName))
            {
                // Listeners are told first, so they see the raw assigned value, null included,
                // before any replacement or recalculation below.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                if ((propertyName == "AmountGiven") || (propertyName == "InterestRate" || propertyName.Equals("FinanceDueDate") || propertyName.Equals("FinanceDate") || propertyName.Equals("Type")))
                {
                    // Row interest is recomputed for every trigger, whatever the header's Type is.
                    CalculateIntrestRowWiseByDays();

                    // A Type Id of 1 prices the header by days and 2 prices it by months. Any
                    // other positive Id leaves the header's Interest as it was, and a null Type or
                    // an Id of 0 or less clears it.
                    if (_viewModel._headerData.Type != null && _viewModel._headerData.Type.Id > 0)
                    {
                        if (_viewModel._headerData.Type.Id == 1)
                        {
                            CalculateTheIntrestHLA();
                        }
                        else if (_viewModel._headerData.Type.Id == 2)
                        {
                            CalculateTheIntrestMonthWise();
                        }
                    }
                    else
                    {
                        // Clears this instance's Interest, whereas the calculations above write to
                        // _headerData.Interest.
                        this.Interest = 0;
                    }
                }
                else if (propertyName == "HirerName")
                {
                    // Assigning the replacement re-enters this method with a non-null value, which
                    // ends the recursion. Listeners therefore get two HirerName notifications, the
                    // first carrying null.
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
                    // Each value is pushed to every row only when it is positive, so zero or
                    // negative values leave the rows as they were. Changing either property pushes
                    // both: setting CurrentRate while EligiblePercentage is already 75 also
                    // rewrites 75 into each row.
                    if (this.CurrentRate > 0)
                    {
                        foreach (GoldFinanceAgrementsBodyData row in _viewModel._bodyDataSource)
                        {
                            row.CurrentRate = this.currentRate;
                        }
                    }
                    if (this.EligiblePercentage > 0)
                    {
                        foreach (GoldFinanceAgrementsBodyData row in _viewModel._bodyDataSource)
                        {
                            row.EligiblePercentage = this.eligiblePercentage;
                        }
                    }
                }
                else if (propertyName == "Payment" || propertyName == "InterestPayment")
                {
                    // The test reads _headerData, but the sum uses this instance's values. For
                    // example, Payment 500 and InterestPayment 120 give a TotalAmount of 620, and
                    // both at 0 give 0. "TotalAmount" is not handled here, so setting it does not
                    // loop.
                    if (_viewModel._headerData.InterestPayment > 0 || _viewModel._headerData.Payment > 0)
                    {
                        TotalAmount = Payment + InterestPayment;
                    }
                    else
                    {
                        TotalAmount = 0;
                    }
                }



            }

        }

        #endregion


        /// <summary>
        /// Treats each month as 30 days and uses the day formula, amount × rate/12 / 3000 × days,
        /// which equals amount × rate × days / 36000. For example, 10000 at 24 for 2 months gives
        /// 10000 × 2 / 3000 × 60 = 400. A non-positive amount or month count returns 0, and the
        /// rate is not checked.
        /// </summary>
        public decimal CalculateIntrestMonthWise(decimal amount, decimal interestRate, int months)
        {
            decimal calculatedIntrest = 0;

            if (amount > 0 && months > 0)
            {
                calculatedIntrest = (amount * (interestRate / 12)) / 3000 * (months * 30);
            }

            return calculatedIntrest;
        }

        /// <summary>
        /// Day-based interest, amount × rate × days / 36000, with no rounding applied. For example,
        /// 10000 at 24 for 30 days gives 10000 × 2 / 3000 × 30 ≈ 200. A non-positive amount returns
        /// 0; days is not checked here, so the callers filter out negative spans.
        /// </summary>
        public decimal CalculateIntrest(decimal amount, decimal interestRate, int days)
        {
            decimal calculatedIntrest = 0;
            if (amount > 0)
            {
                calculatedIntrest = (amount * (interestRate / 12)) / 3000 * days;
            }

            return calculatedIntrest;
        }

        /// <summary>
        /// Recomputes Interest for every row with a positive AmountGiven, using the header's rate
        /// and the header's finance-to-due day span. The same span applies to all rows. Rows with
        /// no amount, or a span below zero, keep their previous Interest.
        /// </summary>
        private void CalculateIntrestRowWiseByDays()
        {
            int days = 0;

            foreach (GoldFinanceAgrementsBodyData row in _viewModel._bodyDataSource)
            {
                if (row.AmountGiven > 0)
                {
                    // Date strips the time of day, so days matches the date-only count used in
                    // CalculateTheIntrestHLA.
                    days = (_viewModel._headerData.FinanceDueDate.Date - _viewModel._headerData.FinanceDate.Date).Days;
                    if (days >= 0)
                    {
                        row.Interest = CalculateIntrest(row.AmountGiven, _viewModel._headerData.InterestRate, days);
                    }
                }
            }

        }
        /// <summary>
        /// Counts months from this instance's dates but takes the amount and rate from _headerData,
        /// and writes the result to _headerData.Interest.
        /// </summary>
        private void CalculateTheIntrestMonthWise()
        {
            AgrementsData header = _viewModel._headerData;
            if (header.AmountGiven > 0)
            {
                int months = 0;
                // Moves both dates forward one day, counts whole calendar months, and adds one
                // when the due day-of-month is later than the start day-of-month. For example, a
                // start on day 15 and a due date on day 20 two months later shift to days 16 and
                // 21; the difference is 2 months, plus 1 for 21 > 16, giving 3. A due date on day
                // 10 instead gives 2. At a month end, the shift rolls a date into the next month
                // before counting.
                months = ((this.FinanceDueDate.AddDays(1).Year - this.FinanceDate.AddDays(1).Year) * 12) + (this.FinanceDueDate.AddDays(1).Month - this.FinanceDate.AddDays(1).Month) + ((this.FinanceDueDate.AddDays(1).Day > this.FinanceDate.AddDays(1).Day) ? 1 : 0);
                // A due date before the finance date gives a negative count and leaves the
                // header's Interest unchanged.
                if (months >= 0)
                {
                    header.Interest = CalculateIntrestMonthWise(_viewModel._headerData.AmountGiven, _viewModel._headerData.InterestRate, months);
                }

            }
        }
        /// <summary>
        /// Prices the date-only span between _headerData's finance and due dates with
        /// CalculateIntrest and writes the result to _headerData.Interest. A non-positive
        /// AmountGiven or a negative span leaves Interest unchanged.
        /// </summary>
        private void CalculateTheIntrestHLA()
        {
            AgrementsData header = _viewModel._headerData;
            if (header.AmountGiven > 0)
            {
                int days = 0;
                days = (_viewModel._headerData.FinanceDueDate.Date - _viewModel._headerData.FinanceDate.Date).Days;
                if (days >= 0)
                {
                    header.Interest = CalculateIntrest(_viewModel._headerData.AmountGiven, _viewModel._headerData.InterestRate, days);
                }

            }
        }
    }
}
