/*
 * Holds one row of a finance receipt entry screen and splits the amount entered for that row among
 * penalties and charges, interest and principal. Every notifying setter stores its value and calls
 * FirePropertyChanged, which informs listeners and then, for a few property names, recalculates.
 * Changing the penalties refills AmountPaid with the full outstanding amount, and changing
 * AmountPaid or the installment, principal, interest or old penalty figures reruns the split. The
 * view model passed to the constructor is shared state: its header's AP value picks between the
 * ordered split in CalculatingAmounts and the proportional split in CalculateAllocatePropanality,
 * and the split methods ask it to refresh footer totals. The paid figures a split writes are not
 * among the names that trigger recalculation, so a split never re-enters itself.
 */
using TalleTor;
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace CalneRio.FinMgmtModel
{
    public class AutoFinanceReceiptsBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model, set once in the constructor; its header data selects the split method
        /// and it receives the footer refresh after a split.
        /// </summary>
        AutoFinanceReceiptsViewModel _viewModel;
        int installmentNo;
        /// <summary>
        /// Penalties and charges carried over from earlier. A change reruns the split, and together
        /// with InstallmentAmount and PenaltiesAndCharges it forms the total due that AmountPaid is
        /// checked against.
        /// </summary>
        public decimal OldPenaltiesAndCharges { get { return oldPenaltiesAndCharges; } set { oldPenaltiesAndCharges = value; FirePropertyChanged("OldPenaltiesAndCharges"); } }
        public long AgreementTransId { get { return agreementTransId; } set { agreementTransId = value; FirePropertyChanged("AgreementTransId"); } }

        /// <summary>
        /// Plain auto-property, so unlike the other properties a change here raises no
        /// notification.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// Amount already received against this row before the current entry. It is subtracted from
        /// the total due in the overpayment check and in BalanceAmount, but changing it does not
        /// rerun the split.
        /// </summary>
        public decimal PaidAmount { get { return paidAmount; } set { paidAmount = value; FirePropertyChanged("PaidAmount"); } }
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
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
        /// The amount entered for this receipt. Its setter runs the overpayment check and then the
        /// split into PenaltiesAndChargesPaid, InterestPaid and PrincipalPaid.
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
        /// Read-only text form of InstrumentDate in year-month-day order with dashes.
        /// InstrumentDate's setter announces only "InstrumentDate", so bound views are not told
        /// when this value changes.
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
        /// What is still due after earlier and current payments; only the split methods write it,
        /// and never below zero.
        /// </summary>
        public decimal BalanceAmount { get { return balanceAmount; } set { balanceAmount = value; FirePropertyChanged("BalanceAmount"); } }
        public decimal PenaltiesAndCharges { get { return penaltiesAndCharges; } set { penaltiesAndCharges = value; FirePropertyChanged("PenaltiesAndCharges"); } }
        public decimal PenaltiesAndChargesPaid { get { return penaltiesAndChargePaid; } set { penaltiesAndChargePaid = value; FirePropertyChanged("PenaltiesAndChargesPaid"); } }
        /// <summary>
        /// Earlier payments toward principal, interest and penalties. Each split subtracts these
        /// from the amounts due so that only what remains is allocated.
        /// </summary>
        public decimal PaidPrincipal { get { return paidPrincipal; } set { paidPrincipal = value; FirePropertyChanged("PaidPrincipal"); } }
        public decimal PaidInterest { get { return paidInterest; } set { paidInterest = value; FirePropertyChanged("PaidInterest"); } }
        public decimal PaidPenaltiesAndCharges { get { return paidPenaltiesAndCharges; } set { paidPenaltiesAndCharges = value; FirePropertyChanged("PaidPenaltiesAndCharges"); } }

        /// <summary>
        /// Reference fields start as new empty objects, so bindings do not see null before a row is
        /// filled in.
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
        /// Defaults to the moment the row is constructed.
        /// </summary>
        DateTime instrumentDate = DateTime.Now;
        string instrumentDetails = string.Empty;
        PartyMstData paymentAccount = new PartyMstData();
        InstallmentsData instData = new InstallmentsData();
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
        /// Starts with an empty handler, so the null check in FirePropertyChanged passes even when
        /// nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public AutoFinanceReceiptsBodyData(AutoFinanceReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Central hook for every notifying setter. It raises PropertyChanged first and then
        /// applies the rule for that name, so listeners see the new value before any dependent
        /// recalculation writes further properties.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // A null FinanceType or PaymentAccount is replaced with a fresh empty object.
                    // The replacement goes through the setter again, so listeners get a second
                    // notification carrying the non-null value.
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
                        // Refills the payment with everything still due. With InstallmentAmount
                        // 1000, old penalties 50, new penalties 20 and PaidAmount 300 it becomes
                        // 770; this goes through the AmountPaid setter, which passes the
                        // overpayment check and reruns the split.
                        AmountPaid = (InstallmentAmount + oldPenaltiesAndCharges + penaltiesAndCharges) - paidAmount;
                    }

                    else if (propertyName == "AmountPaid")
                    {
                        // A payment above the amount still due is rejected by zeroing the field
                        // directly. The reset is then announced and the split is recalculated
                        // for 0, so the paid figures match it.
                        if (AmountPaid > (InstallmentAmount + OldPenaltiesAndCharges + PenaltiesAndCharges) - (PaidAmount))
                        {
                            amountPaid = 0;
                            PropertyChanged(this, new PropertyChangedEventArgs("AmountPaid"));
                            // An AP value of 1 picks the proportional split and 0 the ordered one;
                            // with any other value the paid figures are left as they were.
                            if (_viewModel._headerData.AP == 1)
                                CalculateAllocatePropanality();
                            else if (_viewModel._headerData.AP == 0)
                                CalculatingAmounts();
                        }
                        else
                        {
                            if (_viewModel._headerData.AP == 1)
                            {
                                CalculateAllocatePropanality();
                            }
                            else if (_viewModel._headerData.AP == 0)
                            {
                                CalculatingAmounts();
                            }
                        }
                    }
                    else if (propertyName == "InstallmentAmount" || propertyName == "PrincipalAmount" || propertyName == "InterestAmount" || propertyName == "OldPenaltiesAndCharges")
                    {
                        // Edits to the amounts due rerun whichever split the header selects, so
                        // the paid figures follow changes to the installment itself.
                        if (_viewModel._headerData.AP == 1)
                        {
                            CalculateAllocatePropanality();
                        }
                        else if (_viewModel._headerData.AP == 0)
                        {
                            CalculatingAmounts();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Ordered split: the payment covers outstanding penalties and charges first, then
        /// interest, then principal. The split runs only for a positive InstallmentAmount, but the
        /// footer refresh at the end happens in every case.
        /// </summary>
        public void CalculatingAmounts()
        {
            if (InstallmentAmount > 0)
            {
                // First case: a payment below the outstanding penalties (old plus new minus
                // already paid) goes entirely to penalties.
                if (OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges > AmountPaid)
                {
                    PenaltiesAndChargesPaid = amountPaid;
                    InterestPaid = 0;
                    PrincipalPaid = 0;
                }
                else if ((OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges) <= AmountPaid && (OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges + InterestAmount - PaidInterest) > AmountPaid)
                {
                    // Second case: penalties are cleared and the rest goes to interest. With 70 of
                    // penalties and 200 of interest outstanding, a payment of 150 gives 70 and 80,
                    // with 0 to principal. InterestPaid reads the backing field written just
                    // above, so these assignments must stay in this order.
                    PenaltiesAndChargesPaid = oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges;
                    InterestPaid = amountPaid - penaltiesAndChargePaid;
                    PrincipalPaid = 0;
                }
                else if ((OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges + InterestAmount - PaidInterest) <= AmountPaid && PrincipalAmount - PaidPrincipal + InterestAmount - PaidInterest + OldPenaltiesAndCharges + PenaltiesAndCharges - PaidPenaltiesAndCharges >= AmountPaid)
                {
                    // Third case: the payment reaches principal but not beyond everything
                    // outstanding. PrincipalPaid reads interestPaid and penaltiesAndChargePaid
                    // after they are set, so 500 paid against 70 and 200 outstanding gives 230 to
                    // principal.
                    PenaltiesAndChargesPaid = oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges;
                    InterestPaid = interestAmount - paidInterest;
                    PrincipalPaid = amountPaid - interestPaid - penaltiesAndChargePaid;
                }
                else if (AmountPaid >= InstallmentAmount + PenaltiesAndCharges + OldPenaltiesAndCharges)
                {
                    // Fourth case: a payment of at least the full installment plus all penalties
                    // clears every remaining part. If no case matches, the paid figures keep their
                    // previous values.
                    PrincipalPaid = principalAmount - paidPrincipal;
                    InterestPaid = interestAmount - paidInterest;
                    PenaltiesAndChargesPaid = oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges;
                }
                // The balance is the total due less earlier and current payments, floored at zero;
                // 1070 less 300 less 150 gives 620.
                if ((installmentAmount + penaltiesAndCharges + oldPenaltiesAndCharges) >= (paidAmount + amountPaid))
                    BalanceAmount = (installmentAmount + oldPenaltiesAndCharges + penaltiesAndCharges) - paidAmount - amountPaid;
                else
                    BalanceAmount = 0;
            }
            _viewModel.UpdateFooterDataFoFinanceReceipts();
        }

        /// <summary>
        /// Proportional split: each part of the debt receives a share of the payment in proportion
        /// to what remains of it. Nothing is written unless InstallmentAmount is positive and
        /// principal is still owed, and the footer is refreshed only when InstallmentAmount is
        /// positive.
        /// </summary>
        public void CalculateAllocatePropanality()
        {
            if (InstallmentAmount > 0)
            {
                // Same overpayment reset as in FirePropertyChanged; after the reset the split
                // below runs with a payment of 0.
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

                        // With remaining principal 800, interest 200 and penalties 0, a payment of
                        // 500 gives 400, 100 and 0. Each share comes from its own decimal
                        // division, so for ratios such as one third the three shares can differ
                        // from AmountPaid in the last decimal places.
                        decimal calPrincipal = (principalPenitly / (principalPenitly + interestPriorityVar + otherPeniltyVar)) * amountPaidVar;
                        decimal calIntrest = (interestPriorityVar / (principalPenitly + interestPriorityVar + otherPeniltyVar)) * amountPaidVar;
                        decimal calOtherPelinty = (otherPeniltyVar / (principalPenitly + interestPriorityVar + otherPeniltyVar)) * amountPaidVar;

                        PrincipalPaid = calPrincipal;
                        InterestPaid = calIntrest;
                        PenaltiesAndChargesPaid = calOtherPelinty;

                        // Same balance rule as in the ordered split: the total due less earlier
                        // and current payments, never below zero.
                        if ((installmentAmount + penaltiesAndCharges + oldPenaltiesAndCharges) >= (paidAmount + amountPaid))
                            BalanceAmount = (installmentAmount + oldPenaltiesAndCharges + penaltiesAndCharges) - paidAmount - amountPaid;
                        else
                            BalanceAmount = 0;
                    }
                }
                _viewModel.UpdateFooterDataFoFinanceReceipts();
            }
        }
    }
}
