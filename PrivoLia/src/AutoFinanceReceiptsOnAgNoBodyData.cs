/*
 * Holds one receipt row for an agreement and, as values are entered, splits the amount being
 * received into penalty, interest and principal parts. Setters raise PropertyChanged through
 * FirePropertyChanged, which also reacts to certain names. It replaces a null FinanceType or
 * PaymentAccount, sets AmountPaid to the full amount still due when PenaltiesAndCharges changes,
 * and reruns the split when AmountPaid or an amount it depends on changes. The view model's header
 * value APOnAgNo picks the split: 1 allocates in proportion, 0 pays penalties, then interest, then
 * principal, and any other value leaves the split untouched. The split methods call back into the
 * view model to refresh its footer, so the view model passed to the constructor must be usable
 * before those properties are set.
 */
using System.ComponentModel;
using System;

namespace PrivoLia
{
    public class AutoFinanceReceiptsOnAgNoBodyData : INotifyPropertyChanged
    {
        #region Properties, Variables and Constructors

        #region Public Properties
        private int _rNo;
        /// <summary>
        /// View model whose _headerData.APOnAgNo chooses the split method and whose
        /// UpdateFooterData is called after a split. It is set only by the constructor.
        /// </summary>
        AutoFinanceReceiptsViewModel _viewModel;
        /// <summary>
        /// Reference-typed fields start as new objects, so bindings into them have something to
        /// read from the outset.
        /// </summary>
        CommonMstData financeType = new CommonMstData();
        CommonMstData hirerName = new CommonMstData();
        string agreementNo = string.Empty;
        string installmentDate = string.Empty;
        string installmentDuedate = string.Empty;
        decimal installmentAmount = 0;
        decimal principalAmount = 0;
        /// <summary>
        /// amountPaid is the amount of the current receipt, and principalPaid, interestPaid and
        /// penaltiesAndChargePaid receive its split. Do not confuse them with paidAmount,
        /// paidPrincipal, paidInterest and paidPenaltiesAndCharges. The split formulas subtract
        /// those from the due amounts, so they act as amounts already settled.
        /// </summary>
        decimal amountPaid = 0;
        decimal principalPaid = 0;
        decimal interestAmount = 0;
        decimal interestPaid = 0;
        string instrumentNo = string.Empty;
        string lineInfo = string.Empty;
        DateTime instrumentDate = DateTime.Now;
        string instrumentDetails = string.Empty;
        PartyMstData paymentAccount = new PartyMstData();
        InstallmentsData instData = new InstallmentsData();
        int multiple = 0;
        int installmentNo = 0;
        decimal balance = 0;
        decimal paidAmount = 0;
        decimal balanceAmount = 0;
        decimal penaltiesAndCharges = 0;
        decimal penaltiesAndChargePaid = 0;
        /// <summary>
        /// Setting PaidPrincipal, PaidInterest, PaidPenaltiesAndCharges or PaidAmount does not
        /// rerun the split by itself. Their values only take effect at the next change that
        /// triggers one.
        /// </summary>
        decimal paidPrincipal = 0;
        decimal paidInterest = 0;
        decimal paidPenaltiesAndCharges = 0;
        long agreementTransId = 0;
        /// <summary>
        /// Added to InstallmentAmount and PenaltiesAndCharges to form the total due. Setting it
        /// reruns the split.
        /// </summary>
        decimal oldPenaltiesAndCharges = 0;


        public decimal OldPenaltiesAndCharges
        {
            get { return oldPenaltiesAndCharges; }
            set
            {
                oldPenaltiesAndCharges = value;
                FirePropertyChanged("OldPenaltiesAndCharges");
            }
        }


        public long AgreementTransId
        {
            get { return agreementTransId; }
            set
            {
                agreementTransId = value;
                FirePropertyChanged("AgreementTransId");
            }
        }

        #region Display Properties

        /// <summary>
        /// Unlike the other properties, RNo raises no change notification, so a bound view is not
        /// told of later assignments.
        /// </summary>
        public int RNo
        {
            get => _rNo;
            set => _rNo = value;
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
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        public int Multiple { get { return multiple; } set { multiple = value; FirePropertyChanged("Multiple"); } }
        public CommonMstData FinanceType
        {
            get { return financeType; }
            set
            {
                financeType = value;
                FirePropertyChanged("FinanceType");
            }
        }
        public string AgreementNo { get { return agreementNo; } set { agreementNo = value; FirePropertyChanged("AgreementNo"); } }
        public CommonMstData HirerName
        {
            get { return hirerName; }
            set
            {
                hirerName = value;
                FirePropertyChanged("HirerName");
            }
        }
        public int InstallmentNo { get { return installmentNo; } set { installmentNo = value; FirePropertyChanged("InstallmentNo"); } }
        public string InstallmentDate { get { return installmentDate; } set { installmentDate = value; FirePropertyChanged("InstallmentDate"); } }
        public decimal InstallmentAmount { get { return installmentAmount; } set { installmentAmount = value; FirePropertyChanged("InstallmentAmount"); } }
        public decimal PrincipalAmount { get { return principalAmount; } set { principalAmount = value; FirePropertyChanged("PrincipalAmount"); } }
        public PartyMstData PaymentAccount
        {
            get { return paymentAccount; }
            set
            {
                paymentAccount = value;
                FirePropertyChanged("PaymentAccount");
            }
        }
        public decimal AmountPaid { get { return amountPaid; } set { amountPaid = value; FirePropertyChanged("AmountPaid"); } }
        public decimal PrincipalPaid { get { return principalPaid; } set { principalPaid = value; FirePropertyChanged("PrincipalPaid"); } }
        public decimal InterestPaid { get { return interestPaid; } set { interestPaid = value; FirePropertyChanged("InterestPaid"); } }
        public decimal InterestAmount { get { return interestAmount; } set { interestAmount = value; FirePropertyChanged("InterestAmount"); } }
        public string InstrumentNo { get { return instrumentNo; } set { instrumentNo = value; FirePropertyChanged("InstrumentNo"); } }
        public string LineInfo { get { return lineInfo; } set { lineInfo = value; FirePropertyChanged("LineInfo"); } }

        public DateTime InstrumentDate
        {
            get { return instrumentDate; }
            set
            {
                instrumentDate = value;
                FirePropertyChanged("InstrumentDate");
            }
        }
        /// <summary>
        /// Built from instrumentDate on every read and raises no notification of its own, so a view
        /// bound only to this text is not told when InstrumentDate changes.
        /// </summary>
        public string InstrumentDateAsyyyyMMdd
        {
            get
            {
                return instrumentDate.ToString("yyyy-MM-dd");
            }
        }

        public string InstrumentDetails { get { return instrumentDetails; } set { instrumentDetails = value; FirePropertyChanged("InstrumentDetails"); } }
        public InstallmentsData InstData { get { return instData; } set { instData = value; FirePropertyChanged("InstData"); } }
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
        /// Setting this overwrites AmountPaid with the whole amount still due. For example,
        /// installment 1000, old penalties 50, penalties 20 and paid 300 give 770, and that
        /// assignment in turn reruns the split.
        /// </summary>
        public decimal PenaltiesAndCharges
        {
            get
            {
                return penaltiesAndCharges;
            }
            set
            {
                penaltiesAndCharges = value;
                FirePropertyChanged("PenaltiesAndCharges");
            }
        }
        public decimal PenaltiesAndChargesPaid
        {
            get
            {
                return penaltiesAndChargePaid;
            }
            set
            {
                penaltiesAndChargePaid = value;
                FirePropertyChanged("PenaltiesAndChargesPaid");
            }
        }
        public decimal PaidPrincipal
        {
            get { return paidPrincipal; }
            set
            {
                paidPrincipal = value;
                FirePropertyChanged("PaidPrincipal");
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
        public decimal PaidPenaltiesAndCharges
        {
            get { return paidPenaltiesAndCharges; }
            set
            {
                paidPenaltiesAndCharges = value;
                FirePropertyChanged("PaidPenaltiesAndCharges");
            }
        }
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// The view model is stored without a check. Setting AmountPaid or any of the due amounts
        /// later dereferences it and its _headerData.
        /// </summary>
        public AutoFinanceReceiptsOnAgNoBodyData(AutoFinanceReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        #endregion

        #endregion

        #region Public Events

        /// <summary>
        /// Starts with an empty handler, so the null check in FirePropertyChanged always passes.
        /// The reactions below run even when nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion

        #region Property Notifying Methods
        /// <summary>
        /// Announces the change first and then reacts by name. A reaction that assigns another
        /// property re-enters this method for that name.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Assigning a new object through the setter raises FinanceType a second time.
                    // The recursion stops because the value is then non-null.
                    if (propertyName == "FinanceType")
                    {
                        if (this.FinanceType == null)
                            this.FinanceType = new CommonMstData();
                    }
                    else if (propertyName == "PaymentAccount")
                    {
                        if (PaymentAccount == null)
                            PaymentAccount = new PartyMstData();
                    }
                    else if (propertyName == "PenaltiesAndCharges")
                    {
                        // The amount due is computed from the fields. Assigning it through the
                        // AmountPaid setter sends control into the AmountPaid branch, which checks
                        // the limit and runs the split.
                        AmountPaid = installmentAmount + oldPenaltiesAndCharges + penaltiesAndCharges - paidAmount;

                    }
                    else if (propertyName == "AmountPaid")
                    {
                        // An amount above what is due is reset to 0 through the field. The reset
                        // is announced and the split then runs again with 0.
                        if (AmountPaid > (InstallmentAmount + OldPenaltiesAndCharges + PenaltiesAndCharges - PaidAmount))
                        {
                            amountPaid = 0;
                            // The event is raised directly rather than through
                            // FirePropertyChanged, so the view sees the reset without this branch
                            // being re-entered.
                            PropertyChanged(this, new PropertyChangedEventArgs("AmountPaid"));
                        }
                        {
                            // This block runs whether or not the reset above happened; the braces
                            // only group it. A header value other than 0 or 1 runs neither split.
                            if (_viewModel._headerData.APOnAgNo == 1)
                            {
                                CalculateAllocatePropanality();

                            }
                            else
                            {
                                if (_viewModel._headerData.APOnAgNo == 0)
                                {
                                    CalculatingAmounts();

                                }
                            }
                        }
                    }
                    else if (propertyName == "InstallmentAmount"
                                                   || propertyName == "PrincipalAmount"
                                                   || propertyName == "InterestAmount"
                                                   || propertyName == "OldPenaltiesAndCharges"
                                                   )
                    {
                        // A change to any part of the amount due re-splits the current AmountPaid
                        // using the same header choice as the AmountPaid branch.
                        if (_viewModel._headerData.APOnAgNo == 1)
                        {
                            CalculateAllocatePropanality();

                        }
                        else
                        {
                            if (_viewModel._headerData.APOnAgNo == 0)
                            {
                                CalculatingAmounts();

                            }
                        }
                    }



                }

            }
        }

        /// <summary>
        /// Fills penalties first, then interest, then principal. With penalties left 50, interest
        /// left 100, principal left 850 and AmountPaid 400, the third case gives penalties 50,
        /// interest 100 and principal 250. If InstallmentAmount is 0 or less, the split and balance
        /// are skipped, but the footer is still refreshed.
        /// </summary>
        public void CalculatingAmounts()
        {
            if (InstallmentAmount > 0)
            {
                if ((oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges) > AmountPaid)
                {
                    // The amount does not cover outstanding penalties, so all of it goes to
                    // penalties.
                    PenaltiesAndChargesPaid = amountPaid;
                    InterestPaid = 0;
                    PrincipalPaid = 0;
                }
                else if (((oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges) <= AmountPaid) && ((oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges + interestAmount - paidInterest) > AmountPaid))
                {
                    PenaltiesAndChargesPaid = oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges;
                    // Reads penaltiesAndChargePaid, which the line above has just set, so these
                    // two assignments must stay in this order.
                    InterestPaid = amountPaid - penaltiesAndChargePaid;
                    PrincipalPaid = 0;
                }
                else if (((oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges + interestAmount - paidInterest) <= AmountPaid) && ((principalAmount - paidPrincipal + interestAmount - paidInterest + oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges) >= AmountPaid))
                {
                    PenaltiesAndChargesPaid = oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges;
                    InterestPaid = interestAmount - paidInterest;
                    // The principal is the remainder after the interest and penalty parts set on
                    // the two lines above, so this assignment must come after them.
                    PrincipalPaid = amountPaid - interestPaid - penaltiesAndChargePaid;
                }
                else if (AmountPaid > (InstallmentAmount + penaltiesAndCharges + oldPenaltiesAndCharges))
                {
                    // The amount exceeds the full installment plus penalties, so each part is paid
                    // in full.
                    PrincipalPaid = principalAmount - paidPrincipal;
                    InterestPaid = interestAmount - paidInterest;
                    PenaltiesAndChargesPaid = oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges;
                }
                // The balance is the amount due less earlier payments and this receipt, floored at
                // 0. For example, installment 1000, penalties 50, paid 300 and AmountPaid 400 give
                // a balance of 350.
                if ((installmentAmount + penaltiesAndCharges + oldPenaltiesAndCharges) >= paidAmount + amountPaid)
                    BalanceAmount = installmentAmount + oldPenaltiesAndCharges + penaltiesAndCharges - paidAmount - amountPaid;
                else
                    BalanceAmount = 0;
            }

            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Splits AmountPaid across principal, interest and penalties in proportion to what is left
        /// of each. With 800, 150 and 50 left and AmountPaid 400, the parts are 320, 60 and 20. The
        /// method does nothing when InstallmentAmount is 0 or less, and the footer is refreshed
        /// only inside that check.
        /// </summary>
        public void CalculateAllocatePropanality()
        {
            if (InstallmentAmount > 0)
            {
                // Repeats the limit check because this method can also be called directly. When it
                // is reached from the AmountPaid branch, the reset has already happened.
                if (AmountPaid > (InstallmentAmount + OldPenaltiesAndCharges + PenaltiesAndCharges - PaidAmount))
                {
                    amountPaid = 0;
                    PropertyChanged(this, new PropertyChangedEventArgs("AmountPaid"));
                }
                {

                    // When no principal is left, the parts and the balance keep their previous
                    // values.
                    if ((principalAmount - paidPrincipal) > 0)
                    {
                        decimal Amounts = AmountPaid;
                        decimal PrincApprx = principalAmount - paidPrincipal;
                        decimal IntApprx = interestAmount - paidInterest;
                        decimal PaenltiApprx = (oldPenaltiesAndCharges + penaltiesAndCharges - paidPenaltiesAndCharges);

                        // All three parts share the denominator of principal, interest and
                        // penalties still owed, so a positive total is needed for the division to
                        // succeed.
                        decimal PrincAount = (PrincApprx / (PrincApprx + IntApprx + PaenltiApprx)) * Amounts;
                        decimal IntAmount = (IntApprx / (PrincApprx + IntApprx + PaenltiApprx)) * Amounts;
                        decimal PaenltiAmount = (PaenltiApprx / (PrincApprx + IntApprx + PaenltiApprx)) * Amounts;
                        PrincipalPaid = PrincAount;
                        InterestPaid = IntAmount;
                        PenaltiesAndChargesPaid = PaenltiAmount;


                        // Same balance rule as in CalculatingAmounts: the amount due less earlier
                        // payments and this receipt, floored at 0.
                        if ((installmentAmount + penaltiesAndCharges + oldPenaltiesAndCharges) >= paidAmount + amountPaid)
                            BalanceAmount = installmentAmount + oldPenaltiesAndCharges + penaltiesAndCharges - paidAmount - amountPaid;
                        else
                            BalanceAmount = 0;
                    }
                }
                _viewModel.UpdateFooterData();
            }
        }

        #endregion
    }
}
