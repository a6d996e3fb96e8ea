/*
 * Models a finance settlement receipt for one agreement: header details, the agreement's figures
 * and balances, and the payment being recorded against it. The main behaviour lives in
 * FirePropertyChanged. Assigning SettlementAmount copies it into PaymentAmount, and each
 * PaymentAmount change splits the payment into penalties-and-charges, interest and principal parts
 * and recomputes SettlementBalance. The split reads PrincipalBalance, InterestBalance and
 * PenaltiesAndChargesBalance, so those must be set first; changing a balance afterwards does not
 * redo the split. Vehicle and insurance details are exposed through read-only properties over two
 * public objects.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace CalneRio.FinMgmtModel
{
    public class FinanceReceiptsSettlementsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Date and InstrumentDate both start at the moment the object is created.
        /// </summary>
        private DateTime date = DateTime.Now;
        private PartyMstData branch = new PartyMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private PartyMstData paymentAccount = new PartyMstData();
        private PartyMstData interestAccount = new PartyMstData();
        private CommonMstData hirerName = new CommonMstData();
        private string agreementNo = string.Empty;
        private string financeDate = string.Empty;
        private string finalPaymentDate = string.Empty;
        private decimal amountGiven = default(decimal);
        private decimal installmentAmount = default(decimal);
        private decimal interestRate = default(decimal);
        private int installments = 0;
        private decimal loanInterest = default(decimal);
        private decimal amountPaid = default(decimal);
        private decimal principalPaid = default(decimal);
        private decimal interestPaid = default(decimal);
        private decimal balanceAmount = default(decimal);
        private decimal principalBalance = default(decimal);
        private decimal interestBalance = default(decimal);
        private decimal settlementAmount = default(decimal);
        private decimal alreadyPaidAmount = default(decimal);
        private decimal settlementBalance = default(decimal);
        private decimal paymentAmount = default(decimal);
        private decimal principalPayment = default(decimal);
        private decimal interestPayment = default(decimal);
        private string instrumentNo = string.Empty;
        private DateTime instrumentDate = DateTime.Now;
        private string instrumentDetails = string.Empty;
        private string remarks = string.Empty;
        private string lastVNo = string.Empty;
        /// <summary>
        /// PenaltiesAndChargesPaid and PenaltiesAndCharges are only stored. The split reads
        /// PenaltiesAndChargesBalance and writes PenaltiesAndChargesPayment.
        /// </summary>
        private decimal penaltiesAndChargesBalance = default(decimal);
        private decimal penaltiesAndChargesPaid = default(decimal);
        private decimal penaltiesAndCharges = default(decimal);
        private decimal penaltiesAndChargesPayment = default(decimal);
        private long agreementTransId = 0;
        private int preClosure = 0;
        private int manualVoucher = 0;

        /// <summary>
        /// Public fields with no change notification, so replacing either object does not tell
        /// listeners that the vehicle and insurance properties below have changed. Those properties
        /// fall back to empty values when a field is null.
        /// </summary>
        public AutoFinanceVehicleDetailsData VehicleDetailsData = new AutoFinanceVehicleDetailsData();
        public AutoFinanceInsuranceDetailsData InsuranceDetailsData = new AutoFinanceInsuranceDetailsData();
        public string VehicleNo
        {
            // Returns an empty string when the vehicle details are missing. When details exist,
            // their VehicleNo is passed through unchanged.
            get { if (VehicleDetailsData != null) { return VehicleDetailsData.VehicleNo; } else { return string.Empty; } }
        }
        public CommonMstData Model
        {
            // When no model is available, a new empty instance is created on every read, so
            // changes made to the returned object are not kept.
            get { if (VehicleDetailsData != null && VehicleDetailsData.Model != null) { return VehicleDetailsData.Model; } else { return new CommonMstData(); } }
        }
        public CommonMstData Color
        {
            // Same fallback as Model, applied to the colour.
            get { if (VehicleDetailsData != null && VehicleDetailsData.Color != null) { return VehicleDetailsData.Color; } else { return new CommonMstData(); } }
        }
        public string MfgDate
        {
            // Formatted as a four-digit year, month and day joined by hyphens. An empty string is
            // returned only when the vehicle details object is null.
            get { if (VehicleDetailsData != null) { return VehicleDetailsData.MfgDate.ToString("yyyy-MM-dd"); } else { return string.Empty; } }
        }
        public string ChassisNo
        {
            get { if (VehicleDetailsData != null) { return VehicleDetailsData.ChassisNo; } else { return string.Empty; } }
        }
        public string EngNo
        {
            get { if (VehicleDetailsData != null) { return VehicleDetailsData.EngNo; } else { return string.Empty; } }
        }
        public string InsuranceCompany
        {
            get { if (InsuranceDetailsData != null) { return InsuranceDetailsData.InsuranceCompany; } else { return string.Empty; } }
        }
        public decimal InsurancePremium
        {
            // Returns zero instead of failing when the insurance details are missing.
            get { if (InsuranceDetailsData != null) { return InsuranceDetailsData.InsurancePremium; } else { return decimal.Zero; } }
        }
        public string InsuranceExpiryDate
        {
            // Same year-month-day format as MfgDate, with an empty string when no insurance
            // details exist.
            get { if (InsuranceDetailsData != null) { return InsuranceDetailsData.InsuranceExpiryDate.ToString("yyyy-MM-dd"); } else { return string.Empty; } }
        }
        public int ManualVoucher
        {
            get { return manualVoucher; } set { manualVoucher = value; FirePropertyChanged("ManualVoucher"); }
        }
        public int PreClosure
        {
            get { return preClosure; } set { preClosure = value; FirePropertyChanged("PreClosure"); }
        }
        public long AgreementTransId
        {
            get { return agreementTransId; } set { agreementTransId = value; FirePropertyChanged("AgreementTransId"); }
        }
        /// <summary>
        /// Plain auto-properties that raise no PropertyChanged.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        /// <summary>
        /// Normally written by the PaymentAmount split. Setting it directly changes neither the
        /// other two parts nor PaymentAmount.
        /// </summary>
        public decimal PenaltiesAndChargesPayment
        {
            get { return penaltiesAndChargesPayment; }
            set { penaltiesAndChargesPayment = value; FirePropertyChanged("PenaltiesAndChargesPayment"); }
        }
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }
        /// <summary>
        /// Recomputed from Date on each read and never announced separately.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return Date.ToString("yyyy-MM-dd");
            }
        }
        public PartyMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }
        public PartyMstData PaymentAccount
        {
            get { return paymentAccount; }
            set { paymentAccount = value; FirePropertyChanged("PaymentAccount"); }
        }
        public PartyMstData InterestAccount
        {
            get { return interestAccount; }
            set { interestAccount = value; FirePropertyChanged("InterestAccount"); }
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
        public string FinanceDate
        {
            get { return financeDate; }
            set { financeDate = value; FirePropertyChanged("FinanceDate"); }
        }
        public string FinalPaymentDate
        {
            get { return finalPaymentDate; }
            set { finalPaymentDate = value; FirePropertyChanged("FinalPaymentDate"); }
        }
        public decimal AmountGiven
        {
            get { return amountGiven; }
            set { amountGiven = value; FirePropertyChanged("AmountGiven"); }
        }
        public decimal InterestRate
        {
            get { return interestRate; }
            set { interestRate = value; FirePropertyChanged("InterestRate"); }
        }
        public int Installments
        {
            get { return installments; }
            set { installments = value; FirePropertyChanged("Installments"); }
        }
        public decimal InstallmentAmount
        {
            get { return installmentAmount; }
            set { installmentAmount = value; FirePropertyChanged("InstallmentAmount"); }
        }
        public decimal LoanInterest
        {
            get { return loanInterest; }
            set { loanInterest = value; FirePropertyChanged("LoanInterest"); }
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
        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set { balanceAmount = value; FirePropertyChanged("BalanceAmount"); }
        }
        public decimal PrincipalBalance
        {
            get { return principalBalance; }
            set { principalBalance = value; FirePropertyChanged("PrincipalBalance"); }
        }
        public decimal InterestBalance
        {
            get { return interestBalance; }
            set { interestBalance = value; FirePropertyChanged("InterestBalance"); }
        }
        /// <summary>
        /// Setting this also overwrites PaymentAmount with the same value, discarding any payment
        /// entered earlier.
        /// </summary>
        public decimal SettlementAmount
        {
            get { return settlementAmount; }
            set { settlementAmount = value; FirePropertyChanged("SettlementAmount"); }
        }
        public decimal AlreadyPaidAmount
        {
            get { return alreadyPaidAmount; }
            set { alreadyPaidAmount = value; FirePropertyChanged("AlreadyPaidAmount"); }
        }
        public decimal SettlementBalance
        {
            get { return settlementBalance; }
            set { settlementBalance = value; FirePropertyChanged("SettlementBalance"); }
        }
        /// <summary>
        /// Setting this reruns the split, overwriting any principal, interest or charges payment
        /// entered by hand.
        /// </summary>
        public decimal PaymentAmount
        {
            get { return paymentAmount; }
            set { paymentAmount = value; FirePropertyChanged("PaymentAmount"); }
        }
        public decimal PrincipalPayment
        {
            get { return principalPayment; }
            set { principalPayment = value; FirePropertyChanged("PrincipalPayment"); }
        }
        public decimal InterestPayment
        {
            get { return interestPayment; }
            set { interestPayment = value; FirePropertyChanged("InterestPayment"); }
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
        public string InstrumentDateAsString
        {
            get { return InstrumentDate.ToString("yyyy-MM-dd"); }
        }
        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set { instrumentDetails = value; FirePropertyChanged("InstrumentDetails"); }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo"); }
        }
        public decimal PenaltiesAndChargesBalance
        {
            get { return penaltiesAndChargesBalance; }
            set { penaltiesAndChargesBalance = value; FirePropertyChanged("PenaltiesAndChargesBalance"); }
        }
        public decimal PenaltiesAndChargesPaid
        {
            get { return penaltiesAndChargesPaid; }
            set { penaltiesAndChargesPaid = value; FirePropertyChanged("PenaltiesAndChargesPaid"); }
        }
        public decimal PenaltiesAndCharges
        {
            get { return penaltiesAndCharges; }
            set { penaltiesAndCharges = value; FirePropertyChanged("PenaltiesAndCharges"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event first, then applies the follow-up rules. Those rules assign through
        /// property setters and so re-enter this method. Nothing here runs without a handler
        /// attached: with no listener, nulls stay in place and no split is calculated.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        // Each null assignment in the cases below is replaced by an empty
                        // instance. Listeners get one notification for the null and a second for
                        // the replacement.
                        case "Branch":
                            {
                                if (Branch == null)
                                {
                                    Branch = new PartyMstData();
                                }
                                break;
                            }
                        case "InterestAccount":
                            {
                                if (InterestAccount == null)
                                {
                                    InterestAccount = new PartyMstData();
                                }
                                break;
                            }
                        case "PaymentAccount":
                            {
                                if (PaymentAccount == null)
                                {
                                    PaymentAccount = new PartyMstData();
                                }
                                break;
                            }
                        case "Executive":
                            {
                                if (Executive == null)
                                {
                                    Executive = new CommonMstData();
                                }
                                break;
                            }
                        // VoucherType and HirerName get the same null replacement as the accounts.
                        case "VoucherType":
                            {
                                if (VoucherType == null)
                                {
                                    VoucherType = new CommonMstData();
                                }
                                break;
                            }
                        case "HirerName":
                            {
                                if (HirerName == null)
                                {
                                    HirerName = new CommonMstData();
                                }
                                break;
                            }
                        case "SettlementAmount":
                            {
                                // Defaults the payment to the whole settlement. The assignment
                                // re-enters this method under PaymentAmount, so the split runs at
                                // once and SettlementBalance ends at zero.
                                PaymentAmount = settlementAmount;
                                break;
                            }
                        case "PaymentAmount":
                            {
                                // Bands are tested in order and the first match wins. This band
                                // applies when the settlement covers principal and interest in
                                // full plus part of the penalties and charges; that part is the
                                // settlement minus the two balances. The payment fills charges up
                                // to that part, then interest, then principal. With principal
                                // 10,000, interest 2,000, charges balance 1,000 and a settlement
                                // of 12,500, the charges part is 500.
                                if (SettlementAmount >= PrincipalBalance + InterestBalance && SettlementAmount < PrincipalBalance + InterestBalance + PenaltiesAndChargesBalance)
                                {
                                    if (PaymentAmount <= SettlementAmount - (PrincipalBalance + InterestBalance))
                                    {
                                        // With the band's example figures, a payment of 300 fits
                                        // inside the 500 charges part, so all of it goes to
                                        // charges.
                                        PenaltiesAndChargesPayment = paymentAmount;
                                        InterestPayment = decimal.Zero;
                                        PrincipalPayment = decimal.Zero;
                                    }
                                    else if (PaymentAmount > SettlementAmount - (PrincipalBalance + InterestBalance) && paymentAmount <= SettlementAmount - (PrincipalBalance))
                                    {
                                        // A payment of 1,500 fills the 500 charges part and puts
                                        // the remaining 1,000 on interest.
                                        PenaltiesAndChargesPayment = settlementAmount - (principalBalance + interestBalance);
                                        InterestPayment = paymentAmount - penaltiesAndChargesPayment;
                                        PrincipalPayment = decimal.Zero;
                                    }
                                    else if (PaymentAmount > SettlementAmount - (PrincipalBalance) && paymentAmount <= SettlementAmount)
                                    {
                                        // A payment of 5,000 gives 500 to charges and the full
                                        // 2,000 to interest, leaving 2,500 for principal. Reading
                                        // the fields right after each setter works because every
                                        // setter stores its value before notifying.
                                        PenaltiesAndChargesPayment = settlementAmount - (principalBalance + interestBalance);
                                        InterestPayment = interestBalance;
                                        PrincipalPayment = paymentAmount - penaltiesAndChargesPayment - interestPayment;
                                    }
                                    else if (paymentAmount > settlementAmount)
                                    {
                                        // Above the settlement the rule does not change. A payment
                                        // of 13,000 gives 500 to charges and 2,000 to interest,
                                        // and the remaining 10,500 all goes to principal.
                                        PenaltiesAndChargesPayment = settlementAmount - (principalBalance + interestBalance);
                                        InterestPayment = interestBalance;
                                        PrincipalPayment = paymentAmount - penaltiesAndChargesPayment - interestPayment;
                                    }
                                }
                                else if (SettlementAmount >= PrincipalBalance && SettlementAmount < PrincipalBalance + InterestBalance)
                                {
                                    // This band applies when the settlement covers the principal
                                    // and only part of the interest, namely the settlement minus
                                    // PrincipalBalance, with nothing for charges. Interest is
                                    // filled up to that part and principal takes the rest. With
                                    // principal 10,000, interest 2,000 and a settlement of 11,200,
                                    // the interest part is 1,200.
                                    if (PaymentAmount <= SettlementAmount - PrincipalBalance)
                                    {
                                        // With those figures, a payment of 800 goes entirely to
                                        // interest.
                                        PenaltiesAndChargesPayment = decimal.Zero;
                                        InterestPayment = paymentAmount;
                                        PrincipalPayment = decimal.Zero;
                                    }
                                    else if (PaymentAmount > SettlementAmount - PrincipalBalance && paymentAmount <= SettlementAmount)
                                    {
                                        // A payment of 5,000 gives 1,200 to interest and 3,800 to
                                        // principal.
                                        PenaltiesAndChargesPayment = decimal.Zero;
                                        InterestPayment = settlementAmount - principalBalance;
                                        PrincipalPayment = paymentAmount - interestPayment;
                                    }
                                    else if (paymentAmount > settlementAmount)
                                    {
                                        // Above the settlement the same split applies, and all of
                                        // the excess goes to principal.
                                        PenaltiesAndChargesPayment = decimal.Zero;
                                        InterestPayment = settlementAmount - principalBalance;
                                        PrincipalPayment = paymentAmount - interestPayment;
                                    }
                                }
                                else if (SettlementAmount < PrincipalBalance)
                                {
                                    // This band applies when the settlement is below the principal
                                    // balance. Interest and charges take nothing, and the payment
                                    // counts only as principal. With principal 10,000 and a
                                    // settlement of 8,000, a payment of 6,000 is 6,000 of
                                    // principal.
                                    if (PaymentAmount <= SettlementAmount)
                                    {
                                        PenaltiesAndChargesPayment = decimal.Zero;
                                        InterestPayment = decimal.Zero;
                                        PrincipalPayment = paymentAmount;
                                    }
                                    else if (paymentAmount > settlementAmount)
                                    {
                                        // With principal 10,000 and a settlement of 8,000, a
                                        // payment of 9,000 stays at 9,000, while a payment of
                                        // 12,000 is held to 10,000 and the extra 2,000 goes to no
                                        // part.
                                        PenaltiesAndChargesPayment = decimal.Zero;
                                        InterestPayment = decimal.Zero;
                                        // Over the settlement amount, principal takes the payment,
                                        // up to the full PrincipalBalance.
                                        PrincipalPayment = Math.Min(paymentAmount, principalBalance);
                                    }
                                }
                                else if (SettlementAmount >= PrincipalBalance + InterestBalance + PenaltiesAndChargesBalance)
                                {
                                    // The settlement covers all three balances together. Each
                                    // part is filled in turn up to its own balance. For example,
                                    // with penalties 500, interest 2,000, principal 10,000 and a
                                    // payment of 3,000, the parts are 500, 2,000 and 500.
                                    if (PaymentAmount <= PenaltiesAndChargesBalance)
                                    {
                                        PenaltiesAndChargesPayment = paymentAmount;
                                        InterestPayment = decimal.Zero;
                                        PrincipalPayment = decimal.Zero;
                                    }
                                    else if (PaymentAmount > PenaltiesAndChargesBalance && PaymentAmount <= PenaltiesAndChargesBalance + InterestBalance)
                                    {
                                        // With the balances from the example above, a payment of
                                        // 1,500 pays 500 to charges and 1,000 to interest.
                                        PenaltiesAndChargesPayment = penaltiesAndChargesBalance;
                                        InterestPayment = paymentAmount - penaltiesAndChargesPayment;
                                        PrincipalPayment = decimal.Zero;
                                    }
                                    else if (PaymentAmount > PenaltiesAndChargesBalance + InterestBalance && PaymentAmount <= PenaltiesAndChargesBalance + InterestBalance + PrincipalBalance)
                                    {
                                        PenaltiesAndChargesPayment = penaltiesAndChargesBalance;
                                        InterestPayment = interestBalance;
                                        PrincipalPayment = paymentAmount - penaltiesAndChargesPayment - interestPayment;
                                    }
                                    else if (paymentAmount > PenaltiesAndChargesBalance + InterestBalance + PrincipalBalance)
                                    {
                                        // Anything above the three balances goes to no part. A
                                        // payment of 15,000 against balances of 500, 2,000 and
                                        // 10,000 gives exactly those three amounts and leaves
                                        // 2,500 outside the split.
                                        PenaltiesAndChargesPayment = penaltiesAndChargesBalance;
                                        InterestPayment = interestBalance;
                                        PrincipalPayment = principalBalance;
                                    }
                                }
                                // Computed after the split, whichever band applied. A settlement
                                // of 12,500 with a payment of 5,000 leaves 7,500, while an
                                // overpayment leaves zero rather than a negative balance.
                                if (SettlementAmount > PaymentAmount)
                                {
                                    SettlementBalance = settlementAmount - paymentAmount;
                                }
                                else
                                {
                                    SettlementBalance = decimal.Zero;
                                }
                                break;
                            }
                    }
                }
            }
        }
    }
}
