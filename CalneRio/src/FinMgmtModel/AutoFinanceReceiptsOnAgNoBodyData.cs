/*
 * Holds one row of a receipt entry keyed by agreement number and divides the entered payment among
 * penalties and charges, interest and principal. Each notifying setter stores its value and passes
 * through FirePropertyChanged, which notifies listeners and then reacts to certain names. A change
 * to PenaltiesAndCharges refills AmountPaid with the whole amount still due. Changes to
 * AmountPaid, the installment, principal, interest or old penalties rerun the split chosen by the
 * header's APOnAgNo value: CalculatingAmounts fills the parts in order, and
 * CalculateAllocatePropanality shares the payment in proportion. The split methods ask the view
 * model given at construction to refresh its footer totals.
 */
using TalleTor;
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace CalneRio.FinMgmtModel
{
    public class AutoFinanceReceiptsOnAgNoBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// View model supplied by the constructor; its header data chooses the split, and its
        /// UpdateFooterData is called after a split.
        /// </summary>
        AutoFinanceReceiptsViewModel _viewModel;
        int installmentNo;
        public decimal OldPenaltiesAndCharges { get { return oldPenaltiesAndCharges; } set { oldPenaltiesAndCharges = value; FirePropertyChanged("OldPenaltiesAndCharges"); } }
        public long AgreementTransId { get { return agreementTransId; } set { agreementTransId = value; FirePropertyChanged("AgreementTransId"); } }

        /// <summary>
        /// Auto-property without a notification, so bound views are not told when it changes.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// Amount received before this entry; it reduces the total due in the overpayment check and
        /// the balance, and setting it alone triggers no recalculation.
        /// </summary>
        public decimal PaidAmount { get { return paidAmount; } set { paidAmount = value; FirePropertyChanged("PaidAmount"); } }
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        /// <summary>
        /// Stored and announced, but FirePropertyChanged has no rule for it, so it does not affect
        /// the split.
        /// </summary>
        public int Multiple { get { return multiple; } set { multiple = value; FirePropertyChanged("Multiple"); } }
        public CommonMstData FinanceType { get { return financeType; } set { financeType = value; FirePropertyChanged("FinanceType"); } }
        public string AgreementNo { get { return agreementNo; } set { agreementNo = value; FirePropertyChanged("AgreementNo"); } }
        public CommonMstData HirerName { get { return hirerName; } set { hirerName = value; FirePropertyChanged("HirerName"); } }
        public int InstallmentNo
        {
            get { return installmentNo; }
            set { installmentNo = value; FirePropertyChanged("InstallmentNo"); }
        }
        public string InstallmentDate { get { return installmentDate; } set { installmentDate = value; FirePropertyChanged("InstallmentDate"); } }
        public decimal InstallmentAmount { get { return installmentAmount; } set { installmentAmount = value; FirePropertyChanged("InstallmentAmount"); } }
        public decimal PrincipalAmount { get { return principalAmount; } set { principalAmount = value; FirePropertyChanged("PrincipalAmount"); } }

        public PartyMstData PaymentAccount { get { return paymentAccount; } set { paymentAccount = value; FirePropertyChanged("PaymentAccount"); } }
        /// <summary>
        /// Payment entered for this receipt; setting it runs the overpayment check and then divides
        /// it into PenaltiesAndChargesPaid, InterestPaid and PrincipalPaid.
        /// </summary>
        public decimal AmountPaid { get { return amountPaid; } set { amountPaid = value; FirePropertyChanged("AmountPaid"); } }
        public decimal PrincipalPaid { get { return principalPaid; } set { principalPaid = value; FirePropertyChanged("PrincipalPaid"); } }
        public decimal InterestPaid { get { return interestPaid; } set { interestPaid = value; FirePropertyChanged("InterestPaid"); } }
        public decimal InterestAmount { get { return interestAmount; } set { interestAmount = value; FirePropertyChanged("InterestAmount"); } }
        public string InstrumentNo { get { return instrumentNo; } set { instrumentNo = value; FirePropertyChanged("InstrumentNo"); } }
        public string LineInfo { get { return lineInfo; } set { lineInfo = value; FirePropertyChanged("LineInfo"); } }
        public DateTime InstrumentDate
        {
            get { return instrumentDate; }
            set { instrumentDate = value; FirePropertyChanged("InstrumentDate"); }
        }

        /// <summary>
        /// Text form of InstrumentDate as year-month-day separated by dashes. Setting
        /// InstrumentDate announces only that name, so bound views are not notified of a change
        /// here.
        /// </summary>
        public string InstrumentDateAsyyyyMMdd
        {
            get
            {
                return instrumentDate.ToString("yyyy-MM-dd");
            }
        }
        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set { instrumentDetails = value; FirePropertyChanged("InstrumentDetails"); }
        }
        public InstallmentsData InstData { get { return instData; } set { instData = value; FirePropertyChanged("InstData"); } }
        /// <summary>
        /// Remaining amount due, written only by the split methods and floored at zero.
        /// </summary>
        public decimal BalanceAmount { get { return balanceAmount; } set { balanceAmount = value; FirePropertyChanged("BalanceAmount"); } }
        public decimal PenaltiesAndCharges { get { return penaltiesAndCharges; } set { penaltiesAndCharges = value; FirePropertyChanged("PenaltiesAndCharges"); } }
        public decimal PenaltiesAndChargesPaid { get { return penaltiesAndChargePaid; } set { penaltiesAndChargePaid = value; FirePropertyChanged("PenaltiesAndChargesPaid"); } }
        /// <summary>
        /// Totals already paid toward principal, interest and penalties; both splits allocate only
        /// the part of each amount left after these.
        /// </summary>
        public decimal PaidPrincipal { get { return paidPrincipal; } set { paidPrincipal = value; FirePropertyChanged("PaidPrincipal"); } }
        public decimal PaidInterest { get { return paidInterest; } set { paidInterest = value; FirePropertyChanged("PaidInterest"); } }
        public decimal PaidPenaltiesAndCharges { get { return paidPenaltiesAndCharges; } set { paidPenaltiesAndCharges = value; FirePropertyChanged("PaidPenaltiesAndCharges"); } }

        /// <summary>
        /// Object fields start as empty instances, so bound views do not meet null on a new row.
        /// </summary>
        CommonMstData financeType = new CommonMstData();
        CommonMstData hirerName = new CommonMstData();
        string agreementNo = string.Empty;
        string installmentDate = string.Empty;
        string installmentDuedate = string.Empty;
        decimal installmentAmount = 0;
        decimal principalAmount = 0;
        decimal amountPaid = 0;
        decimal principalPaid = 0;
        decimal interestAmount = 0;
        decimal interestPaid = 0;
        string instrumentNo = string.Empty;
        string lineInfo = string.Empty;
        /// <summary>
        /// Defaults to the time this row was created.
        /// </summary>
        DateTime instrumentDate = DateTime.Now;
        string instrumentDetails = string.Empty;
        PartyMstData paymentAccount = new PartyMstData();
        InstallmentsData instData = new InstallmentsData();
        int multiple = 0;
        decimal balance = 0;
        decimal paidAmount = 0;
        decimal balanceAmount = 0;
        decimal penaltiesAndCharges = 0;
        decimal penaltiesAndChargePaid = 0;
        decimal paidPrincipal = 0;
        decimal paidInterest = 0;
        decimal paidPenaltiesAndCharges = 0;
        long agreementTransId = 0;
        decimal oldPenaltiesAndCharges = 0;

        /// <summary>
        /// Initialised with an empty handler, so the null check in FirePropertyChanged passes with
        /// no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public AutoFinanceReceiptsOnAgNoBodyData(AutoFinanceReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Every notifying setter ends here. Listeners hear about the change before any rule below
        /// writes dependent properties, and the split outputs are not among the handled names, so
        /// the recalculation cannot loop.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // A null FinanceType or PaymentAccount is swapped for a new empty object; that
                    // assignment passes through the setter once more, producing a second
                    // notification with the non-null value.
                    if (propertyName == "FinanceType")
                    {
                        if (FinanceType == null)
                        {
                            FinanceType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PaymentAccount")
                    {
                        if (PaymentAccount == null)
                        {
                            PaymentAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "PenaltiesAndCharges")
                    {
                        // Sets the payment to everything outstanding: installment 1000, old
                        // penalties 50, new penalties 20 and 300 already received give 770. The
                        // assignment goes through the AmountPaid setter and so reruns the split.
                        AmountPaid = (installmentAmount + oldPenaltiesAndCharges + penaltiesAndCharges) - paidAmount;
                    }
                    else if (propertyName == "AmountPaid")
                    {
                        // An overpayment is rejected by zeroing the field directly. The reset is
                        // announced and the split then runs again with 0.
                        if (AmountPaid > (InstallmentAmount + OldPenaltiesAndCharges + PenaltiesAndCharges) - (PaidAmount))
                        {
                            amountPaid = 0;
                            PropertyChanged(this, new PropertyChangedEventArgs("AmountPaid"));
                        }
                        {
                            // The split runs whether or not the payment was just reset: APOnAgNo 1
                            // selects the proportional split, 0 the ordered one, and any other
                            // value recalculates nothing.
                            if (_viewModel._headerData.APOnAgNo == 1)
                            {
                                CalculateAllocatePropanality();
                            }
                            else if (_viewModel._headerData.APOnAgNo == 0)
                            {
                                CalculatingAmounts();
                            }
                        }
                    }
                    else if (propertyName == "InstallmentAmount" || propertyName == "PrincipalAmount" || propertyName == "InterestAmount" || propertyName == "OldPenaltiesAndCharges")
                    {
                        // Changes to any amount due rerun the split the header selects, keeping
                        // the paid parts in line with the installment.
                        if (_viewModel._headerData.APOnAgNo == 1)
                        {
                            CalculateAllocatePropanality();
                        }
                        else if (_viewModel._headerData.APOnAgNo == 0)
                        {
                            CalculatingAmounts();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Ordered split, active only for a positive InstallmentAmount: outstanding penalties are
        /// covered first, then interest, then principal. The footer refresh at the end runs even
        /// when the installment is zero.
        /// </summary>
        public void CalculatingAmounts()
        {
            if (InstallmentAmount > 0)
            {
                // A payment smaller than the outstanding penalties and charges goes entirely to
                // them, with nothing to interest or principal.
                if (OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges > AmountPaid)
                {
                    PenaltiesAndChargesPaid = amountPaid;
                    InterestPaid = 0;
                    PrincipalPaid = 0;
                }
                else if ((OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges) <= AmountPaid && (OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges + InterestAmount - PaidInterest) > AmountPaid)
                {
                    // Penalties are cleared and the remainder goes to interest: 70 of penalties
                    // and 200 of interest outstanding with 150 paid gives 70 and 80. InterestPaid
                    // uses the backing field set on the previous line, so this order matters.
                    PenaltiesAndChargesPaid = oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges;
                    InterestPaid = amountPaid - penaltiesAndChargePaid;
                    PrincipalPaid = 0;
                }
                else if ((OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges + InterestAmount - PaidInterest) <= AmountPaid && PrincipalAmount - PaidPrincipal + InterestAmount - PaidInterest + OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges >= AmountPaid)
                {
                    // The payment reaches principal: penalties and interest are cleared, and
                    // principal receives what remains, read from fields just set above; 500 paid
                    // against 70 and 200 outstanding leaves 230 for principal.
                    PenaltiesAndChargesPaid = oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges;
                    InterestPaid = interestAmount - paidInterest;
                    PrincipalPaid = amountPaid - interestPaid - penaltiesAndChargePaid;
                }
                else if (AmountPaid > InstallmentAmount + PenaltiesAndCharges + OldPenaltiesAndCharges)
                {
                    PrincipalPaid = principalAmount - paidPrincipal;
                    InterestPaid = interestAmount - paidInterest;
                    PenaltiesAndChargesPaid = oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges;
                }
                // Balance equals the total due less earlier and current payments, floored at zero:
                // 1070 less 300 less 150 leaves 620.
                if ((installmentAmount + penaltiesAndCharges + oldPenaltiesAndCharges) >= (paidAmount + amountPaid))
                    BalanceAmount = (installmentAmount + oldPenaltiesAndCharges + penaltiesAndCharges) - paidAmount - amountPaid;
                else
                    BalanceAmount = 0;
            }
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Proportional split: the payment is divided among principal, interest and penalties in
        /// proportion to what remains of each. It writes nothing unless InstallmentAmount is
        /// positive and principal is still owed, and only refreshes the footer for a positive
        /// InstallmentAmount.
        /// </summary>
        public void CalculateAllocatePropanality()
        {
            if (InstallmentAmount > 0)
            {
                // Rejects an overpayment by zeroing the backing field and announcing it; the split
                // below then runs with 0.
                if (AmountPaid > (InstallmentAmount + OldPenaltiesAndCharges + PenaltiesAndCharges) - PaidAmount)
                {
                    amountPaid = 0;
                    PropertyChanged(this, new PropertyChangedEventArgs("AmountPaid"));
                }
                {
                    if ((principalAmount - paidPrincipal) > 0)
                    {
                        decimal amountPaidVar = 0;
                        decimal interestPriorityVar = 0;
                        decimal principalPenitly = 0;
                        decimal otherPeniltyVar = 0;
                        amountPaidVar = AmountPaid;
                        principalPenitly = principalAmount - paidPrincipal;
                        interestPriorityVar = interestAmount - paidInterest;
                        otherPeniltyVar = oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges;

                        // Remaining principal 800, interest 200 and penalties 0 with 500 paid
                        // yield 400, 100 and 0. Each share is a separate decimal division, so with
                        // ratios such as one third their sum can miss AmountPaid in the final
                        // decimal places.
                        decimal calPrincipal = (principalPenitly / (principalPenitly + interestPriorityVar + otherPeniltyVar)) * amountPaidVar;
                        decimal calIntrest = (interestPriorityVar / (principalPenitly + interestPriorityVar + otherPeniltyVar)) * amountPaidVar;
                        decimal calOtherPelinty = (otherPeniltyVar / (principalPenitly + interestPriorityVar + otherPeniltyVar)) * amountPaidVar;

                        PrincipalPaid = calPrincipal;
                        InterestPaid = calIntrest;
                        PenaltiesAndChargesPaid = calOtherPelinty;

                        // Balance follows the same floored rule as the ordered split.
                        if ((installmentAmount + penaltiesAndCharges + oldPenaltiesAndCharges) >= (paidAmount + amountPaid))
                            BalanceAmount = (installmentAmount + oldPenaltiesAndCharges + penaltiesAndCharges) - paidAmount - amountPaid;
                        else
                            BalanceAmount = 0;
                    }
                }
                _viewModel.UpdateFooterData();
            }
        }
    }
}
