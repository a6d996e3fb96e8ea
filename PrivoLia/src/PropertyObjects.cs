/*
 * Several classes here hold finance screen data and implement INotifyPropertyChanged so that bound
 * views see edits, and in most of them a setter stores the value and raises a notice named after
 * the property. The receipt line type also reacts to its own notices. After telling listeners, it
 * re-derives how the entered payment splits into penalties, interest and principal, and what
 * balance remains. It then asks its view model to refresh the footer. The view model's header AP
 * value picks the split on each edit: 1 gives the proportional split and 0 gives the
 * penalties-first split. The report type raises notices only for its date range.
 */
using System;
using System.ComponentModel;
namespace PrivoLia
{
    public class PreClosureData : System.ComponentModel.INotifyPropertyChanged
    {
        //Pre Closure Payment Section

        private DateTime closureDate = DateTime.Now;
        private decimal chargeRate = 0;
        /// <summary>
        /// The PartyMstData fields start as empty instances rather than null, so code that reads
        /// their members finds an object before anything is assigned.
        /// </summary>
        private PartyMstData chargesAccount = new PartyMstData();
        /// <summary>
        /// Closure charges, late charges, penalties and the total due are stored as they are set;
        /// nothing in this class derives them from the rates or from LateDays.
        /// </summary>
        private decimal closureCharges = 0;
        private int lateDays = 0;
        private decimal lateChargesRate = 0;
        private decimal lateCharges = 0;
        private decimal penalties = 0;
        private decimal totalAmountDue = 0;
        private PartyMstData paymentMethod=new PartyMstData();
        private PartyMstData paymentAccount = new PartyMstData();
        private decimal amountPaid = 0;
        private string instrumentNo = string.Empty;
        private DateTime instrumentDate = System.DateTime.Now;
        private string instrumentDetails = string.Empty;

        public DateTime ClosureDate
        {
            get { return closureDate; }
            set { closureDate = value; FirePropertyChanged("ClosureDate"); }
        }

        /// <summary>
        /// Formatted from ClosureDate on each read; setting ClosureDate raises a notice only under
        /// the name ClosureDate, never under this one.
        /// </summary>
        public string ClosureDateAsyyyyMMdd
        {
            get { return ClosureDate.ToString("yyyy-MM-dd"); }
        }
        
        public decimal ChargeRate
        {
            get { return chargeRate; }
            set { chargeRate = value; FirePropertyChanged("ChargeRate"); }
        }

        public PartyMstData ChargesAccount
        {
            get { return chargesAccount; }
            set { chargesAccount = value; FirePropertyChanged("ChargesAccount"); }
        }

        public decimal ClosureCharges
        {
            get { return closureCharges; }
            set { closureCharges = value; FirePropertyChanged("ClosureCharges"); }
        }

        public int LateDays
        {
            get { return lateDays; }
            set { lateDays = value; FirePropertyChanged("LateDays"); }
        }

        public decimal LateChargesRate
        {
            get { return lateChargesRate; }
            set { lateChargesRate = value; FirePropertyChanged("LateChargesRate"); }
        }

        public decimal LateCharges
        {
            get { return lateCharges; }
            set { lateCharges = value; FirePropertyChanged("LateCharges"); }
        }

        public decimal Penalties
        {
            get { return penalties; }
            set { penalties = value; FirePropertyChanged("Penalties"); }
        }

        public decimal TotalAmountDue
        {
            get { return totalAmountDue; }
            set { totalAmountDue = value; FirePropertyChanged("TotalAmountDue"); }
        }

        public PartyMstData PaymentMethod
        {
            get { return paymentMethod; }
            set { paymentMethod = value; FirePropertyChanged("PaymentMethod"); }
        }

        public PartyMstData PaymentAccount
        {
            get { return paymentAccount; }
            set { paymentAccount = value; FirePropertyChanged("PaymentAccount"); }
        }

        public decimal AmountPaid
        {
            get { return amountPaid; }
            set { amountPaid = value; FirePropertyChanged("AmountPaid"); }
        }

        public string InstrumentNo
        {
            get { return instrumentNo; }
            set { instrumentNo = value; FirePropertyChanged("InstrumentNo"); }
        }

        public DateTime InstrumentDate
        {
            get { return instrumentDate; }
            set { instrumentDate = value; FirePropertyChanged("InstrumentDate"); }
        }

        /// <summary>
        /// Like ClosureDateAsyyyyMMdd, this is formatted on each read, and no notice is raised
        /// under this name when InstrumentDate changes.
        /// </summary>
        public string InstrumentDateAsyyyyMMdd
            {
                get { return InstrumentDate.ToString("yyyy-MM-dd"); }
            }

        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set { instrumentDetails = value; FirePropertyChanged("InstrumentDetails"); }
        }

        /// <summary>
        /// The event stays null until someone subscribes, which is why FirePropertyChanged checks
        /// it before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skips raising when nobody is subscribed and when the name is null or empty; otherwise it
        /// passes the name through unchanged.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }

    public class FinanceTypeViewModel
    {

    }

    public class AutoFinanceReceiptsBodyData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The recompute paths read this view model's header AP value and call its footer refresh,
        /// so it must be non-null before any amount property is set.
        /// </summary>
        AutoFinanceReceiptsViewModel _viewModel;

        private CommonMstData financeType = new CommonMstData();
        private CommonMstData hirerName = new CommonMstData();
        private string agreementNo = string.Empty;
        private int installmentNo = 0;
        private string installmentDate = string.Empty;
        private string installmentDuedate = string.Empty;
        private decimal installmentAmount = 0;
        private decimal principalAmount = 0;
        private decimal amountPaid = 0;
        private decimal principalPaid = 0;
        private decimal interestAmount = 0;
        private decimal interestPaid = 0;
        private string instrumentNo = string.Empty;
        private string lineInfo = string.Empty;
        private DateTime instrumentDate = System.DateTime.Now;
        private string instrumentDetails = string.Empty;
        private PartyMstData paymentAccount = new PartyMstData();
        private InstallmentsData instData = new InstallmentsData();
        private decimal balance = 0;
        /// <summary>
        /// Subtracted from the installment plus both penalty amounts to get what is still owed on
        /// the line, e.g. 1000 + 50 + 20 − 300 = 770; unlike AmountPaid, changing it starts no
        /// recompute.
        /// </summary>
        private decimal paidAmount = 0;
        private decimal balanceAmount = 0;
        private decimal penaltiesAndCharges = 0;
        private decimal penaltiesAndChargePaid = 0;
        private decimal paidPrincipal = 0;
        private decimal paidInterest = 0;
        /// <summary>
        /// PaidPrincipal, PaidInterest and PaidPenaltiesAndCharges are subtracted from their totals
        /// to give the remainders that both splits work on; changing them starts no recompute.
        /// </summary>
        private decimal paidPenaltiesAndCharges = 0;
        private long agreementTransId = 0;
        /// <summary>
        /// Counted together with PenaltiesAndCharges in every outstanding penalty figure, and
        /// changing it redoes the split.
        /// </summary>
        private decimal oldPenaltiesAndCharges = 0;

        /// <summary>
        /// A row cannot be built without its view model, because the amount notices below
        /// dereference it.
        /// </summary>
        public AutoFinanceReceiptsBodyData(AutoFinanceReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        public decimal OldPenaltiesAndCharges
        {
            get { return oldPenaltiesAndCharges; }
            set { oldPenaltiesAndCharges = value; FirePropertyChanged("OldPenaltiesAndCharges"); }
        }

        public Int64 AgreementTransId
        {
            get { return agreementTransId; }
            set { agreementTransId = value; FirePropertyChanged("AgreementTransId"); }
        }

        /// <summary>
        /// RNo's setter raises no notice, unlike most properties in this class.
        /// </summary>
        int rNo;
        public int RNo { get => rNo; set => rNo = value; }

        public decimal PaidAmount
        {
            get { return paidAmount; }
            set { paidAmount = value; FirePropertyChanged("PaidAmount"); }
        }

        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        public CommonMstData FinanceType
        {
            get { return financeType; }
            set { financeType = value; FirePropertyChanged("FinanceType"); }
        }

        public string AgreementNo
        {
            get { return agreementNo; }
            set { agreementNo = value; FirePropertyChanged("AgreementNo"); }
        }

        public CommonMstData HirerName
        {
            get { return hirerName; }
            set { hirerName = value; FirePropertyChanged("HirerName"); }
        }

        public int InstallmentNo
        {
            get { return installmentNo; }
            set { installmentNo = value; FirePropertyChanged("InstallmentNo"); }
        }

        public string InstallmentDate
        {
            get { return installmentDate; }
            set { installmentDate = value; FirePropertyChanged("InstallmentDate"); }
        }

        public decimal InstallmentAmount
        {
            get { return installmentAmount; }
            set { installmentAmount = value; FirePropertyChanged("InstallmentAmount"); }
        }

        public decimal PrincipalAmount
        {
            get { return principalAmount; }
            set { principalAmount = value; FirePropertyChanged("PrincipalAmount"); }
        }

        public PartyMstData PaymentAccount
        {
            get { return paymentAccount; }
            set { paymentAccount = value; FirePropertyChanged("PaymentAccount"); }
        }

        public decimal AmountPaid
        {
            get { return amountPaid; }
            set { amountPaid = value; FirePropertyChanged("AmountPaid"); }
        }

        public decimal PrincipalPaid
        {
            get { return principalPaid; }
            set { principalPaid = value; FirePropertyChanged("PrincipalPaid"); }
        }

        public decimal InterestPaid
        {
            get { return interestPaid; }
            set { interestPaid = value; FirePropertyChanged("InterestPaid"); }
        }

        public decimal InterestAmount
        {
            get { return interestAmount; }
            set { interestAmount = value; FirePropertyChanged("InterestAmount"); }
        }

        public string InstrumentNo
        {
            get { return instrumentNo; }
            set { instrumentNo = value; FirePropertyChanged("InstrumentNo"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public DateTime InstrumentDate
        {
            get { return instrumentDate; }
            set { instrumentDate = value; FirePropertyChanged("InstrumentDate"); }
        }

        /// <summary>
        /// Reads the field directly, and as with the other formatted dates no notice is raised
        /// under this name.
        /// </summary>
        public string InstrumentDateAsyyyyMMdd
        {
            get { return instrumentDate.ToString("yyyy-MM-dd"); }
        }

        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set { instrumentDetails = value; FirePropertyChanged("InstrumentDetails"); }
        }

        public InstallmentsData InstData
        {
            get { return instData; }
            set { instData = value; FirePropertyChanged("InstData"); }
        }
        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set { balanceAmount = value; FirePropertyChanged("BalanceAmount"); }
        }

        public decimal PenaltiesAndCharges
        {
            get { return penaltiesAndCharges; }
            set { penaltiesAndCharges = value; FirePropertyChanged("PenaltiesAndCharges"); }
        }

        public decimal PenaltiesAndChargesPaid
        {
            get { return penaltiesAndChargePaid; }
            set { penaltiesAndChargePaid = value; FirePropertyChanged("PenaltiesAndChargesPaid"); }
        }
        public decimal PaidPrincipal
        {
            get { return paidPrincipal; }
            set { paidPrincipal = value; FirePropertyChanged("PaidPrincipal"); }
        }
        public decimal PaidInterest
        {
            get { return paidInterest; }
            set { paidInterest = value; FirePropertyChanged("PaidInterest"); }
        }
        public decimal PaidPenaltiesAndCharges
        {
            get { return paidPenaltiesAndCharges; }
            set { paidPenaltiesAndCharges = value; FirePropertyChanged("PaidPenaltiesAndCharges"); }
        }

        /// <summary>
        /// Starting the event with an empty handler keeps it non-null, and the direct
        /// PropertyChanged calls further down depend on that.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Listeners are told first and the row reacts afterwards. Each reaction sets other
        /// properties, which come back through this method, so every branch has to settle without
        /// calling itself again.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "FinanceType")
                    {
                        // A null FinanceType is replaced with an empty one; that assignment passes
                        // through here once more and stops there because the value is no longer
                        // null.
                        if (this.FinanceType == null) { this.FinanceType = new CommonMstData(); }
                    }
                    else if (propertyName == "PaymentAccount")
                    {
                        // Same guard for PaymentAccount: a null value is swapped for an empty
                        // PartyMstData, and the second pass through here ends the cycle.
                        if (PaymentAccount == null) { PaymentAccount = new PartyMstData(); }
                    }
                    else if (propertyName == "PenaltiesAndCharges")
                    {
                        // A new penalty amount resets the entry to the full outstanding sum, e.g.
                        // 1000 + 50 + 20 − 300 = 770. That assignment arrives as an AmountPaid
                        // notice, which redoes the split, so this branch needs no calculation call
                        // of its own.
                        AmountPaid = InstallmentAmount + oldPenaltiesAndCharges + penaltiesAndCharges - paidAmount;
                    }
                    else if (propertyName == "AmountPaid")
                    {
                        // An entry above the outstanding total is dropped by writing the field
                        // directly. The change is then announced and the split is recomputed
                        // for 0, so bound fields and the footer match the object.
                        if (AmountPaid > (InstallmentAmount + OldPenaltiesAndCharges + PenaltiesAndCharges - PaidAmount))
                        {
                            amountPaid = 0;
                            PropertyChanged(this, new PropertyChangedEventArgs("AmountPaid"));
                            // AP 1 runs the proportional split and AP 0 runs the penalties-first
                            // split; any other value leaves the paid fields and the balance as
                            // they were.
                            if (_viewModel._headerData.AP == 1)
                                CalculateAllocatePropanality();
                            else if (_viewModel._headerData.AP == 0)
                                CalculatingAmounts();
                        }
                        else
                        {
                            // Within the outstanding total, the same AP choice runs on the entered
                            // amount as it stands.
                            if (_viewModel._headerData.AP == 1)
                            {
                                CalculateAllocatePropanality();
                            }
                            else
                            {
                                if (_viewModel._headerData.AP == 0)
                                {
                                    CalculatingAmounts();
                                }
                            }
                        }
                    }
                    else if (propertyName == "InstallmentAmount" || propertyName == "PrincipalAmount" || propertyName == "InterestAmount" || propertyName == "OldPenaltiesAndCharges")
                    {
                        // Changes to the amounts being paid off redo the split for the current
                        // entry. Lowering InstallmentAmount or OldPenaltiesAndCharges below the
                        // entry lets the proportional split drop the entry to 0, while the
                        // penalties-first split runs on it unchanged.
                        if (_viewModel._headerData.AP == 1)
                        {
                            CalculateAllocatePropanality();
                        }
                        else
                        {
                            if (_viewModel._headerData.AP == 0)
                            {
                                CalculatingAmounts();
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Splits AmountPaid in priority order, first penalties, then interest, then principal,
        /// over what remains of each after earlier payments. When InstallmentAmount is 0 or less,
        /// both the split and the balance are skipped.
        /// </summary>
        public void CalculatingAmounts()
        {
            if (InstallmentAmount > 0)
            {
                // When the entry is smaller than the penalty remainder, all of it goes to
                // penalties, e.g. a remainder of 50 and an entry of 30 give 30, 0 and 0.
                if (OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges > AmountPaid)
                {
                    PenaltiesAndChargesPaid = amountPaid;
                    InterestPaid = 0;
                    PrincipalPaid = 0;
                }
                else if ((OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges) <= (AmountPaid) && ((OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges) + (InterestAmount - PaidInterest)) > AmountPaid)
                {
                    // Penalties are cleared and the rest goes to interest; interestPaid is
                    // computed from the penaltiesAndChargePaid field set just above it, e.g.
                    // penalties 50, interest 100 and an entry of 120 give 50 and 70.
                    PenaltiesAndChargesPaid = oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges;
                    InterestPaid = amountPaid - penaltiesAndChargePaid;
                    PrincipalPaid = 0;
                }
                else if ((OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges + InterestAmount - PaidInterest) <= AmountPaid && ((PrincipalAmount) - (PaidPrincipal) + InterestAmount - PaidInterest + OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges) >= AmountPaid)
                {
                    // Penalties and interest are cleared and the rest goes to principal, e.g. 50
                    // and 100 with a principal remainder of 400 and an entry of 300 give 50, 100
                    // and 150; the last line reads the two fields set just before it, so their
                    // order matters.
                    PenaltiesAndChargesPaid = oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges;
                    InterestPaid = interestAmount - paidInterest;
                    PrincipalPaid = amountPaid - interestPaid - penaltiesAndChargePaid;
                }
                else if (AmountPaid >= InstallmentAmount + PenaltiesAndCharges + OldPenaltiesAndCharges)
                {
                    PrincipalPaid = PrincipalAmount - PaidPrincipal;
                    InterestPaid = InterestAmount - paidInterest;
                    PenaltiesAndChargesPaid = OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges;
                }
                // The balance is what is still owed after earlier payments and this entry, floored
                // at zero, e.g. 1000 + 20 + 50 − 300 − 300 = 470.
                if (installmentAmount + penaltiesAndCharges + oldPenaltiesAndCharges >= paidAmount + amountPaid)
                    BalanceAmount = installmentAmount + oldPenaltiesAndCharges + penaltiesAndCharges - paidAmount - amountPaid;
                else
                    BalanceAmount = 0;
            }

            // The footer refresh sits outside the InstallmentAmount check, so it runs after every
            // call, even when the split was skipped.
            _viewModel.UpdateFooterDataFoFinanceReceipts();
        }

        /// <summary>
        /// Splits AmountPaid across the principal, interest and penalty remainders in proportion to
        /// their sizes. Unlike CalculatingAmounts, it refreshes the footer only when
        /// InstallmentAmount is above zero.
        /// </summary>
        public void CalculateAllocatePropanality()
        {
            if (InstallmentAmount > 0)
            {
                // The cap is repeated here because this method is also reached from the
                // amount-field notices, where the total can drop below the entry. The field is
                // written and the event raised directly so that the AmountPaid branch does not run
                // again.
                if (AmountPaid > (InstallmentAmount + OldPenaltiesAndCharges + PenaltiesAndCharges - PaidAmount))
                {
                    amountPaid = 0;
                    PropertyChanged(this, new PropertyChangedEventArgs("AmountPaid"));
                }
                {
                    // With no principal left, nothing is reallocated and the balance is not
                    // updated. A positive principal remainder also keeps the divisor below from
                    // being zero, as long as the other two remainders are not negative.
                    if (principalAmount - paidPrincipal > 0)
                    {
                        decimal enteredamount = AmountPaid;
                        decimal principalamount = principalAmount - paidPrincipal;
                        decimal interestamount = interestAmount - paidInterest;
                        decimal penaltiesamount = oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges;

                        // Each share is its remainder divided by the sum of the remainders, times
                        // the entry, with no rounding. For example, principal 400, interest 100,
                        // penalties 50 and an entry of 110 give 80, 20 and 10.
                        decimal principalallocatedamount = (principalamount / (principalamount + interestamount + penaltiesamount)) * enteredamount;
                        decimal interestallocatedamount = (interestamount / (principalamount + interestamount + penaltiesamount)) * enteredamount;
                        decimal penaltiesallocatedamount = (penaltiesamount / (principalamount + interestamount + penaltiesamount)) * enteredamount;

                        PrincipalPaid = principalallocatedamount;
                        InterestPaid = interestallocatedamount;
                        PenaltiesAndChargesPaid = penaltiesallocatedamount;
                        // The balance uses the same formula as in CalculatingAmounts and is
                        // floored at zero.
                        if (installmentAmount + penaltiesAndCharges + oldPenaltiesAndCharges >= paidAmount + amountPaid)
                            BalanceAmount = installmentAmount + oldPenaltiesAndCharges + penaltiesAndCharges - paidAmount - amountPaid;
                        else
                            BalanceAmount = 0;
                    }
                }
                // The footer refresh sits inside the InstallmentAmount check, so a row with no
                // installment amount leaves the footer unchanged here.
                _viewModel.UpdateFooterDataFoFinanceReceipts();
            }
        }



    }

    /// <summary>
    /// Holds insurance details; each setter raises a notice under its own property name.
    /// </summary>
    public class AutoFinanceInsuranceDetailsData : System.ComponentModel.INotifyPropertyChanged
    {
        private string insuranceCompany = string.Empty;
        private decimal insurancePremium = 0;
        private DateTime insuranceExpiryDate = System.DateTime.Now;

        public string InsuranceCompany
        {
            get { return insuranceCompany; }
            set { insuranceCompany = value; FirePropertyChanged("InsuranceCompany"); }
        }

        public decimal InsurancePremium
        {
            get { return insurancePremium; }
            set { insurancePremium = value; FirePropertyChanged("InsurancePremium"); }
        }

        public DateTime InsuranceExpiryDate
        {
            get { return insuranceExpiryDate; }
            set { insuranceExpiryDate = value; FirePropertyChanged("InsuranceExpiryDate"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// One row of an agreement schedule; every setter except RNo raises a notice under its property
    /// name.
    /// </summary>
    public class AutoFinanceAgreementBodyData : System.ComponentModel.INotifyPropertyChanged
    {

        private int installmentNo = 0;
        /// <summary>
        /// The installment date is held as text, so this class does no date parsing or formatting
        /// for it.
        /// </summary>
        private string date = string.Empty;
        private decimal principalAmount = 0;
        private decimal interestAmount = 0;
        private decimal installmentAmount = 0;
        private string lineInfo = string.Empty;
        private string lastVNo = string.Empty;

        int rNo;
        public int RNo { get => rNo; set => rNo = value; }

        public string Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set {
                lastVNo = value; FirePropertyChanged("LastVNo"); }
        }

        public int InstallmentNo
        {
            get { return installmentNo; }
            set { installmentNo = value; FirePropertyChanged("InstallmentNo"); }
        }

        public decimal PrincipalAmount
        {
            get { return principalAmount; }
            set { principalAmount = value; FirePropertyChanged("PrincipalAmount"); }
        }

        public decimal InterestAmount
        {
            get { return interestAmount; }
            set { interestAmount = value; FirePropertyChanged("InterestAmount"); }
        }

        public decimal InstallmentAmount
        {
            get { return installmentAmount; }
            set { installmentAmount = value; FirePropertyChanged("InstallmentAmount"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    /// <summary>
    /// Holds report filters and report rows. Only FromDate and ToDate raise notices; every other
    /// setter just stores its value and tells no listener.
    /// </summary>
    public class DynamicGoldFinanceReportData : System.ComponentModel.INotifyPropertyChanged
    {
        private DateTime fromDate = System.DateTime.Now;
        private DateTime toDate = System.DateTime.Now;
        private string date = string.Empty;
        private string voucherNo = string.Empty;
        private string branch = string.Empty;
        private string agreementNo = string.Empty;
        private string member = string.Empty;
        private decimal age = 0;
        private string father = string.Empty;
        private string firmName = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string pin = string.Empty;
        private string mobile = string.Empty;
        private string altMobile = string.Empty;
        private decimal totalAmount=0;
        private string executive = string.Empty;
        private string remarks = string.Empty;
        private string item = string.Empty;
        private decimal interestRate = 0;
        private string financeAccount = string.Empty;
        private decimal weight = 0;
        private decimal netWeight = 0;
        private decimal currentRate = 0;
        private decimal eligiblePersentage = 0;
        private decimal eligibleAmount = 0;
        private string financeDate = string.Empty;
        private string financeDueDate = string.Empty;
        private decimal amountGiven = 0;
        private decimal interest = 0;

        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FireProperyChanged("FromDate"); }
        }

        /// <summary>
        /// The range bounds are formatted as yyyy-MM-dd on each read, and no notice is raised under
        /// these names.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FireProperyChanged("ToDate"); }
        }

        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }

        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }

        public string AgreementNo
        {
            get { return agreementNo; }
            set { agreementNo = value; }
        }

        public string Member
        {
            get { return member; }
            set { member = value; }
        }

        public string Address2
        {
            get { return address2; }
            set { address2 = value; }
        }

        public string Father
        {
            get { return father; }
            set { father = value; }
        }

        public string FirmName
        {
            get { return firmName; }
            set { firmName = value; }
        }

        public string Address1
        {
            get { return address1; }
            set { address1 = value; }
        }

        public string City
        {
            get { return city; }
            set { city = value; }
        }

        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        public string FinanceDate
        {
            get { return financeDate; }
            set { financeDate = value; }
        }


        public string FinanceDueDate
        {
            get { return financeDueDate; }
            set { financeDueDate = value; }
        }

        public decimal Age
        {
            get { return age; }
            set { age = value; }
        }

        public string Pin
        {
            get { return pin; }
            set { pin = value; }
        }

        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; }
        }

        public string AltMobile
        {
            get { return altMobile; }
            set { altMobile = value; }
        }

        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; }
        }

        public decimal InterestRate
        {
            get { return interestRate; }
            set { interestRate = value; }
        }

        public string FinanceAccount
        {
            get { return financeAccount; }
            set { financeAccount = value; }
        }

        public decimal Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public decimal NetWeight
        {
            get { return netWeight; }
            set { netWeight = value; }
        }

        public decimal CurrentRate
        {
            get { return currentRate; }
            set { currentRate = value; }
        }

        public decimal EligiblePersentage
        {
            get { return eligiblePersentage; }
            set { eligiblePersentage = value; }
        }

        public decimal EligibleAmount
        {
            get { return eligibleAmount; }
            set { eligibleAmount = value; }
        }

        public decimal AmountGiven
        {
            get { return amountGiven; }
            set { amountGiven = value; }
        }

        public decimal Interest
      {
          get { return interest; }
          set { interest = value; }
      }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises a notice only when someone is subscribed and the name is non-empty; only the
        /// FromDate and ToDate setters call it.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
