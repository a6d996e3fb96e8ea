/*
 * Holds the editable state of one auto finance agreement for a data-bound screen: parties and
 * accounts, hirer contact details, loan amounts, interest, installment counts, dates and voucher
 * numbering. Most setters store the value and call FirePropertyChanged, which first raises
 * PropertyChanged and then applies a follow-up rule chosen by the property name. Those rules put a
 * new empty object back when HirerName, Branch, Executive, CashAccount, HirerAccount or
 * PaymentAccount is set to null, and an empty string when AgreementNo is. They also recompute
 * Interest and HirerReceivable when InterestRate or AmountGiven changes, and copy the finance date
 * into the final payment date when Installments becomes zero. When built with a receipts view
 * model, setting AP or APOnAgNo reruns a calculation on every line of one of that view model's
 * line collections, and each follow-up goes through a public setter, so it raises its own
 * notification after the one that triggered it.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace PrivoLia.FinMgmtModel
{
    /// <summary>
    /// Every string field except the voucher ones starts empty and every party or master reference
    /// starts as a new object, so bindings and the formatted-date getters have something to read
    /// before any agreement is loaded.
    /// </summary>
    public class AutoFinanceAgrementData : INotifyPropertyChanged
    {
        /// <summary>
        /// Captured when the instance is built; DateAsyyyyMMdd, DateAsddMMyyyy, DateAsMMddyyyy and
        /// DateAsString all format this field, so they show the construction day until Date is
        /// assigned.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Starts as an object rather than null, and the Branch rule in FirePropertyChanged
        /// replaces a later null with a new empty one, so Branch holds an object once its setter
        /// returns.
        /// </summary>
        private PartyMstData branch = new PartyMstData();

        /// <summary>
        /// Setting this raises a notification and then, when a view model was supplied, reruns the
        /// calculation on the lines for the agreement number; its field aPOnAgNo is declared
        /// further down, which C# allows.
        /// </summary>
        public int APOnAgNo
        {
            get { return aPOnAgNo; }
            set
            {
                aPOnAgNo = value;
                FirePropertyChanged("APOnAgNo");
            }
        }

        /// <summary>
        /// Like branch, this and the other CommonMstData and PartyMstData fields start as new
        /// objects, but only Executive, HirerName, Branch, CashAccount, HirerAccount and
        /// PaymentAccount have a null rule; Agent, Member, FinanceType, InterestAccount and
        /// FinanceAccount keep a null if one is assigned.
        /// </summary>
        private CommonMstData executive = new CommonMstData();
        private string agreementNo = string.Empty;
        private CommonMstData agent = new CommonMstData();
        private PartyMstData interestAccount = new PartyMstData();
        private PartyMstData hirerAccount = new PartyMstData();
        private PartyMstData cashAccount = new PartyMstData();
        private PartyMstData paymentAccount = new PartyMstData();
        private DateTime installmentdate = DateTime.Now;
        private CommonMstData member = new CommonMstData();
        private CommonMstData financeType = new CommonMstData();
        private CommonMstData hirerName = new CommonMstData();
        private int age = 0;
        private string fatherName = string.Empty;
        private string firmName = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private string city = string.Empty;
        private string pin = string.Empty;
        private string phone = string.Empty;
        private string mobile = string.Empty;
        private string strFinanceDate = string.Empty;
        private string strFinanceDueDate = string.Empty;
        private string businessType = string.Empty;
        private decimal balanceAmount = 0.0M;
        private decimal paidAmount = 0.0M;
        private string imagePath = string.Empty;
        private string altMobile = string.Empty;
        private decimal amountGiven = 0.0M;
        private decimal billValue = 0.0M;
        private decimal payment = 0.0M;
        private decimal totalAmountGiven = 0.0M;
        private decimal totalAmount = 0.0M;
        private decimal principalAmount = 0.0M;
        private decimal interestRate = 0.0M;
        private Int32 installments = 0;
        /// <summary>
        /// The InterestRate and AmountGiven rules recompute this only when it is already above
        /// zero, so from this starting 0 neither rule can fill it in; a positive value has to
        /// arrive through a direct Interest assignment first.
        /// </summary>
        private decimal interest = 0.0M;
        private decimal paidInterest = 0.0M;
        private decimal totalInterest = 0.0M;
        private decimal totalPaidInterest = 0.0M;
        /// <summary>
        /// Written by the InterestRate and AmountGiven rules as AmountGiven minus Interest, as
        /// AmountGiven, or as 0, depending on the case; a direct assignment through its setter
        /// applies no rule.
        /// </summary>
        private decimal hirerReceivable = 0.0M;
        private decimal extraAmount = 0.0M;
        private decimal penality = 0.0M;

        /// <summary>
        /// These two totals are only stored and announced; nothing in this class derives them from
        /// the installments or from PaidAmount.
        /// </summary>
        private decimal totalInstallmentAmountPaid = 0.0M;
        private decimal amountPaid = 0.0M;

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }
        /// <summary>
        /// These three pending counts are only stored and announced here; nothing in this class
        /// computes them from the dates or installments.
        /// </summary>
        private Int32 getCurrentDatePendingInstallments = 0;
        private Int32 getAsAtDatePendingInstallments = 0;
        private Int32 getAllPendingInstallments = 0;
        private int aP = 0;
        private string lastVNo = string.Empty;

        public int Multiple
        {
            get { return multiple; }
            set
            {
                multiple = value;
                FirePropertyChanged("Multiple");
            }
        }
        private Int32 multiple = 0;

        private PartyMstData financeAccount = new PartyMstData();
        /// <summary>
        /// Copied into FinalPaymentDate by the Installments rule when the count is set to 0.
        /// </summary>
        private DateTime financeDate = DateTime.Now;
        private DateTime financeDueDate = DateTime.Now;
        /// <summary>
        /// Starts as the construction time; apart from its own setter, only the Installments rule
        /// changes it.
        /// </summary>
        private DateTime finalPaymentDate = DateTime.Now;
        private string remarks = string.Empty;
        private string lineInfo = string.Empty;
        private int manualVoucher = 0;
        private int aPOnAgNo = 0;


        #region Derived Properties
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        /// <summary>
        /// The setter does not compare with the old value, so assigning the same value again still
        /// raises the notification and reruns every body-line calculation.
        /// </summary>
        public int AP
        {
            get { return aP; }
            set
            {
                aP = value;
                FirePropertyChanged("AP");
            }
        }

        public decimal AmountPaid
        {
            get { return amountPaid; }
            set
            {
                amountPaid = value;
                FirePropertyChanged("AmountPaid");
            }
        }

        public decimal TotalInstallmentAmountPaid
        {
            get { return totalInstallmentAmountPaid; }
            set
            {
                totalInstallmentAmountPaid = value;
                FirePropertyChanged("TotalInstallmentAmountPaid");
            }
        }

        public Int32 GetCurrentDatePendingInstallments
        {
            get { return getCurrentDatePendingInstallments; }
            set
            {
                getCurrentDatePendingInstallments = value;
                FirePropertyChanged("GetCurrentDatePendingInstallments");
            }
        }

        public Int32 GetAsAtDatePendingInstallments
        {
            get { return getAsAtDatePendingInstallments; }
            set
            {
                getAsAtDatePendingInstallments = value;
                FirePropertyChanged("GetAsAtDatePendingInstallments");
            }
        }

        public Int32 GetAllPendingInstallments
        {
            get { return getAllPendingInstallments; }
            set
            {
                getAllPendingInstallments = value;
                FirePropertyChanged("GetAllPendingInstallments");
            }
        }

        public decimal Penality
        {
            get { return penality; }
            set
            {
                penality = value;
                FirePropertyChanged("Penality");
            }
        }

        /// <summary>
        /// Formats the date field and gives the same text as DateAsString. No formatted getter
        /// raises its own notification, and the Date setter announces only "Date", so a view bound
        /// to these strings is not told when the date changes.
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

        public decimal ExtraAmount
        {
            get { return extraAmount; }
            set
            {
                extraAmount = value;
                FirePropertyChanged("ExtraAmount");
            }
        }

        public decimal HirerReceivable
        {
            get { return hirerReceivable; }
            set
            {
                hirerReceivable = value;
                FirePropertyChanged("HirerReceivable");
            }
        }

        public PartyMstData CashAccount
        {
            get { return cashAccount; }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        /// <summary>
        /// Unlike most setters here, this one raises no PropertyChanged, so a bound control keeps
        /// showing the old path until it reads the property again.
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
        /// Goes through the Date property, producing the same yyyy-MM-dd text as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString
        {
            get { return Date.ToString("yyyy-MM-dd"); }
        }

        public string InstallmentDateAsyyyyMMdd
        {
            get { return installmentdate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Kept separately from the DateTime FinanceDate and never synchronised with it;
        /// FinanceDateAsString formats the DateTime, not this string.
        /// </summary>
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

        public string StrFinanceDueDate
        {
            get { return strFinanceDueDate; }
            set
            {
                strFinanceDueDate = value;
                FirePropertyChanged("StrFinanceDueDate");
            }
        }

        public PartyMstData PaymentAccount
        {
            get { return paymentAccount; }
            set
            {
                paymentAccount = value;
                FirePropertyChanged("PaymentAccount");
            }
        }

        public PartyMstData HirerAccount
        {
            get { return hirerAccount; }
            set
            {
                hirerAccount = value;
                FirePropertyChanged("HirerAccount");
            }
        }

        public DateTime Installmentdate
        {
            get { return installmentdate; }
            set
            {
                installmentdate = value;
                FirePropertyChanged("Installmentdate");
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
        /// A null is turned into an empty string by the rule in FirePropertyChanged, which raises a
        /// second AgreementNo notification; an empty value raises just one.
        /// </summary>
        public string AgreementNo
        {
            get { return agreementNo; }
            set
            {
                agreementNo = value;
                FirePropertyChanged("AgreementNo");
            }
        }

        private string currentFinanceDate = string.Empty;
        private Int64 againestTransId = 0;

        public Int64 AgainestTransId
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
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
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

        public CommonMstData FinanceType
        {
            get { return financeType; }
            set
            {
                financeType = value;
                FirePropertyChanged("FinanceType");
            }
        }

        public CommonMstData HirerName
        {
            get { return hirerName; }
            set
            {
                hirerName = value;
                FirePropertyChanged("HirerName");
            }
        }

        public Int32 Age
        {
            get { return age; }
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }
        }

        /// <summary>
        /// Raises no notification, and no rule reads this value, so changing it leaves Interest and
        /// HirerReceivable as they are.
        /// </summary>
        public decimal PrincipalAmount
        {
            get { return principalAmount; }
            set
            {
                principalAmount = value;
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
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }

        public decimal Payment
        {
            get { return payment; }
            set
            {
                payment = value;
                FirePropertyChanged("Payment");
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

        /// <summary>
        /// Treated as a percentage: both rules compute Interest as rate times AmountGiven divided
        /// by 100.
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
            set
            {
                totalInterest = value;
                FirePropertyChanged("TotalInterest");
            }
        }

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

        /// <summary>
        /// Setting this to 0 also sets FinalPaymentDate to the finance date; any other count leaves
        /// FinalPaymentDate alone.
        /// </summary>
        public Int32 Installments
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

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        /// <summary>
        /// The three voucher properties below store values without raising notifications, and
        /// voucherSeries and voucherSeriesNo have no initializer, so they start null, unlike the
        /// other strings in this class.
        /// </summary>
        private string voucherSeries;

        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; }
        }
        private Int32 voucherNo;

        public Int32 VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        private string voucherSeriesNo;

        public string VoucherSeriesNo
        {
            get { return voucherSeriesNo; }
            set { voucherSeriesNo = value; }
        }
        #endregion


        /// <summary>
        /// Set only by the second constructor and not reassigned in this class; the AP and APOnAgNo
        /// branches check it for null before each use.
        /// </summary>
        AutoFinanceReceiptsViewModel _viewModel;
        /// <summary>
        /// Leaves _viewModel null, so setting AP or APOnAgNo on an instance built this way
        /// refreshes no lines.
        /// </summary>
        public AutoFinanceAgrementData() { }

        /// <summary>
        /// Use this constructor when AP or APOnAgNo should refresh lines, because those rules reach
        /// into the view model's line collections.
        /// </summary>
        public AutoFinanceAgrementData(AutoFinanceReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        #region INotifyProperty Members
        /// <summary>
        /// The empty delegate gives the event a handler from the start, so Invoke works before any
        /// view subscribes; since nothing in this class assigns null to it, the null check in
        /// FirePropertyChanged passes for every instance.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Handlers see the new value first, then the rule for that name changes any follow-up
        /// values, each announced in turn. The branches are chained with else-if, so one rule at
        /// most runs per call. Follow-ups call setters that come back into this method; for the
        /// null rules the nested call finds an object, and Interest, HirerReceivable and
        /// FinalPaymentDate have no branch, so those chains stop after one extra notification.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name is ignored entirely: no notification is raised and no rule
                // runs.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
                    // Example: assigning null raises HirerName while handlers can still read null,
                    // then this branch assigns a new CommonMstData, which raises HirerName a
                    // second time; that nested call finds an object and does nothing more.
                    if (propertyName == "HirerName")
                    {
                        if (HirerName == null)
                        {
                            HirerName = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Installments")
                    {
                        // The financeDate field is read, so a later FinanceDate change is not
                        // copied over unless Installments is set to 0 again; for example, a
                        // finance dated on some day with zero installments gets that same day as
                        // its final payment date.
                        if (Installments == 0)
                        {
                            FinalPaymentDate = financeDate;
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                        {
                            CashAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "HirerAccount")
                    {
                        if (HirerAccount == null)
                        {
                            HirerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "PaymentAccount")
                    {
                        if (PaymentAccount == null)
                        {
                            PaymentAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "AgreementNo")
                    {
                        // Only null is replaced; an empty or blank agreement number is kept as
                        // assigned.
                        if (AgreementNo == null)
                        {
                            AgreementNo = string.Empty;
                        }
                    }
                    else if (propertyName == "InterestRate")
                    {

                        // Both operands must be positive. If Interest is still 0, changing the
                        // rate does not compute interest here. Order matters: Interest is
                        // recalculated first, and HirerReceivable is then taken from the new
                        // value. Setting Interest raises only a notification and does not
                        // re-enter this branch.
                        if (Interest > 0 && AmountGiven > 0)
                        {
                            // Worked example: with AmountGiven 5000, a rate of 3 and an existing
                            // Interest above 0, Interest becomes 3 × 5000 / 100 = 150 and
                            // HirerReceivable becomes 4850.
                            Interest = interestRate * amountGiven / 100;
                            HirerReceivable = amountGiven - interest;
                        }
                        else if (InterestRate == 0)
                        {
                            // Reached only when Interest or AmountGiven is 0 or below; Interest
                            // keeps its old value. For example, AmountGiven 5000 with Interest 0
                            // and a rate of 0 gives HirerReceivable 5000. A rate of 0 set while
                            // both are positive takes the first branch instead, setting Interest
                            // to 0 and HirerReceivable to AmountGiven, and after that a new
                            // nonzero rate finds Interest at 0 and changes nothing.
                            HirerReceivable = AmountGiven;
                        }
                    }
                    else if (propertyName == "APOnAgNo" && _viewModel != null)
                    {
                        // A value of 1 selects the allocate-penalty calculation for each receipt
                        // line, and any other value selects the plain amount calculation. This
                        // reads _viewModel, so it runs only with the constructor that takes one.
                        if (APOnAgNo == 1)
                        {
                            // The null and Count checks skip the work when the view model has no
                            // lines for the agreement number.
                            if (_viewModel._financeReceiptsOnAgNoBodyDataSource != null && _viewModel._financeReceiptsOnAgNoBodyDataSource.Count > 0)
                            {
                                // Select is lazy, so ToList is what makes the lambda run on every
                                // line; the returned list is discarded and only the per-line call
                                // to CalculateAllocatePropanality matters.
                                _viewModel._financeReceiptsOnAgNoBodyDataSource
                                    .Select(x => { x.CalculateAllocatePropanality(); return x; }).ToList();
                            }
                        }
                        else
                        {
                            if (_viewModel._financeReceiptsOnAgNoBodyDataSource != null && _viewModel._financeReceiptsOnAgNoBodyDataSource.Count > 0)
                            {
                                // Same forcing pattern as above, calling CalculatingAmounts on
                                // each line instead; this path is taken for 0 as well as any other
                                // value that is not 1.
                                _viewModel._financeReceiptsOnAgNoBodyDataSource
                                 .Select(x => { x.CalculatingAmounts(); return x; }).ToList();
                            }
                        }
                    }
                    else if (propertyName == "AP" && _viewModel != null)
                    {
                        // Same switch as APOnAgNo, but it acts on the main body lines instead of
                        // the lines for the agreement number. It also runs only with a _viewModel.
                        if (AP == 1)
                        {
                            // The null and Count checks skip the work when the view model has no
                            // body lines.
                            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                            {
                                // As with the agreement-number lines, ToList forces the lazy
                                // Select to visit every body line, and its result is thrown away.
                                _viewModel._bodyDataSource
                                    .Select(x => { x.CalculateAllocatePropanality(); return x; }).ToList();
                            }
                        }
                        else
                        {
                            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                            {
                                // Same forcing pattern, running CalculatingAmounts on each body
                                // line.
                                _viewModel._bodyDataSource
                                 .Select(x => { x.CalculatingAmounts(); return x; }).ToList();
                            }
                        }
                    }
                    else if (propertyName == "AmountGiven")
                    {
                        // Same order as the InterestRate branch: Interest is recalculated from the
                        // new amount, and HirerReceivable then uses it. For example, with a new
                        // amount of 12000 at 2%, Interest becomes 240 and then HirerReceivable
                        // becomes 11760.
                        if (Interest > 0 && AmountGiven > 0)
                        {
                            // If InterestRate is 0 at this point, Interest becomes 0 and
                            // HirerReceivable the full amount; for example, 12000 gives Interest 0
                            // and HirerReceivable 12000.
                            Interest = interestRate * amountGiven / 100;
                            HirerReceivable = amountGiven - interest;
                        }
                        else
                        {
                            // Taken when Interest is 0 or below or the new AmountGiven is 0 or
                            // below, and both results are cleared. So with Interest still 0,
                            // setting AmountGiven to 12000 leaves HirerReceivable at 0, unlike the
                            // zero-rate case of the InterestRate branch, which sets it to
                            // AmountGiven.
                            Interest = 0;
                            HirerReceivable = 0;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
