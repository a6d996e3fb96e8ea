/*
 * Holds one receipt or settlement entry against a finance agreement and splits a payment across
 * penalties and charges, interest and principal. Setters store a value and, for most properties,
 * call FirePropertyChanged, which raises PropertyChanged and then does follow-up work for some
 * names: it replaces a null object property with an empty instance, copies a new SettlementAmount
 * into PaymentAmount, and allocates a new PaymentAmount into three payment parts and
 * SettlementBalance. That follow-up runs only while a handler is attached to PropertyChanged.
 * Balances must be set before the settlement or payment amount, because changing a balance
 * triggers no recalculation.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class FinanceReceiptsSettlementsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Date and InstrumentDate both start as the local time at construction.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Object-valued fields start as empty instances, not null. FirePropertyChanged puts a new
        /// empty instance back when one of these properties is later set to null, but only while a
        /// handler is attached.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private PartyMstData paymentAccount = new PartyMstData();
        private PartyMstData interestAccount = new PartyMstData();
        private CommonMstData hirerName = new CommonMstData();
        private string agreementNo = string.Empty;
        /// <summary>
        /// Both agreement dates are kept as plain strings; nothing in this class parses or formats
        /// them.
        /// </summary>
        private string financeDate = string.Empty;
        private string finalPaymentDate = string.Empty;
        /// <summary>
        /// Money fields all start at zero; no sign or range check is applied by their setters.
        /// </summary>
        private decimal amountGiven = new decimal(0);
        private decimal installmentAmount = new decimal(0);
        private decimal interestRate = new decimal(0);
        private int installments = 0;
        private decimal loanInterest = new decimal(0);
        private decimal amountPaid = new decimal(0);
        private decimal principalPaid = new decimal(0);
        private decimal interestPaid = new decimal(0);
        /// <summary>
        /// The principal, interest and penalties-and-charges balances are the inputs the
        /// PaymentAmount allocation reads. Setting any of them does not rerun that allocation.
        /// </summary>
        private decimal balanceAmount = new decimal(0);
        private decimal principalBalance = new decimal(0);
        private decimal interestBalance = new decimal(0);
        /// <summary>
        /// Setting SettlementAmount also sets PaymentAmount to the same value, which then drives
        /// the allocation.
        /// </summary>
        private decimal settlementAmount = new decimal(0);
        private decimal alreadyPaidAmount = new decimal(0);
        /// <summary>
        /// Computed as SettlementAmount minus PaymentAmount, floored at zero, every time the
        /// allocation runs.
        /// </summary>
        private decimal settlementBalance = new decimal(0);
        /// <summary>
        /// PaymentAmount is the input; the three fields after it are the split the allocation
        /// writes.
        /// </summary>
        private decimal paymentAmount = new decimal(0);
        private decimal principalPayment = new decimal(0);
        private decimal interestPayment = new decimal(0);
        private string instrumentNo = string.Empty;
        private DateTime instrumentDate = DateTime.Now;
        private string instrumentDetails = string.Empty;
        private string remarks = string.Empty;
        private string lastVNo = string.Empty;
        /// <summary>
        /// penaltiesAndChargesBalance joins the principal and interest balances in choosing the
        /// allocation branch. penaltiesAndChargesPayment is its share of the payment.
        /// </summary>
        private decimal penaltiesAndChargesBalance = new decimal(0);
        private decimal penaltiesAndChargesPaid = new decimal(0);
        private decimal penaltiesAndCharges = new decimal(0);
        private decimal penaltiesAndChargesPayment = new decimal(0);
        private long agreementTransId = 0;
        private int preClosure = 0;
        private int manualVoucher = 0;
        /// <summary>
        /// Public fields rather than properties, so replacing either object raises no change event.
        /// The read-only getters below guard both against null.
        /// </summary>
        public AutoFinanceVehicleDetailsData VehicleDetailsData = new AutoFinanceVehicleDetailsData();
        public AutoFinanceInsuranceDetailsData InsuranceDetailsData = new AutoFinanceInsuranceDetailsData();

        /// <summary>
        /// A read-only pass-through that returns an empty string when VehicleDetailsData is null.
        /// No change event is raised under this name when the vehicle details change.
        /// </summary>
        public string VehicleNo
        {
            get
            {
                if (VehicleDetailsData != null)
                {
                    return VehicleDetailsData.VehicleNo;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns a new empty CommonMstData when either the details object or its Model is null.
        /// Each read then gets a distinct instance, and changes made to it are not kept.
        /// </summary>
        public CommonMstData Model
        {
            get
            {
               if (VehicleDetailsData != null && VehicleDetailsData.Model != null)
                {
                    return VehicleDetailsData.Model;
                }
                else
                {
                    return new CommonMstData();
                }
            }
        }

        public CommonMstData Color
        {
            get
            {
                if (VehicleDetailsData != null && VehicleDetailsData.Color != null)
                {
                    return VehicleDetailsData.Color;
                }
                else
                {
                    return new CommonMstData();
                }
            }
        }


        /// <summary>
        /// Formatted as a four-digit year, two-digit month and two-digit day joined by hyphens.
        /// Returns an empty string only when VehicleDetailsData itself is null.
        /// </summary>
        public string MfgDate
        {
            get
            {
                if (VehicleDetailsData != null)
                {
                    return VehicleDetailsData.MfgDate.ToString("yyyy-MM-dd");
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string ChassisNo
        {
            get
            {
                if (VehicleDetailsData != null)
                {
                    return VehicleDetailsData.ChassisNo;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string EngNo
        {
            get
            {
                if (VehicleDetailsData != null)
                {
                    return VehicleDetailsData.EngNo;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The insurance pass-throughs fall back to an empty string, or to zero for the premium,
        /// when InsuranceDetailsData is null.
        /// </summary>
        public string InsuranceCompany
        {
            get
            {
                if (InsuranceDetailsData != null)
                {
                    return InsuranceDetailsData.InsuranceCompany;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public decimal InsurancePremium
        {
            get
            {
                if (InsuranceDetailsData != null)
                {
                    return InsuranceDetailsData.InsurancePremium;
                }
                else
                {
                    return new decimal(0);
                }
            }
        }

        /// <summary>
        /// Uses the same year-month-day pattern as MfgDate.
        /// </summary>
        public string InsuranceExpiryDate
        {
            get
            {
                if (InsuranceDetailsData != null)
                {
                    return InsuranceDetailsData.InsuranceExpiryDate.ToString("yyyy-MM-dd");
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }

        public int PreClosure
        {
            get { return preClosure; }
            set
            {
                preClosure = value;
                FirePropertyChanged("PreClosure");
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

        /// <summary>
        /// VoucherSeries, VoucherNo and VoucherSeriesNo store their values without calling
        /// FirePropertyChanged, so bound views are not told when they change.
        /// </summary>
        private string voucherSeries;
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; }
        }

        private int voucherNo;
        public int VoucherNo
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

        public decimal PenaltiesAndChargesPayment
        {
            get { return penaltiesAndChargesPayment; }
            set
            {
                penaltiesAndChargesPayment = value;
                FirePropertyChanged("PenaltiesAndChargesPayment");
            }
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
        /// Formatted from Date on each read. No PropertyChanged is raised under this name when Date
        /// changes, so bindings must refresh it some other way.
        /// </summary>
        public string DateAsString
        {
            get { return Date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Assigning null first raises Branch with the null value. If a handler is attached,
        /// FirePropertyChanged then assigns a new PartyMstData, which raises Branch a second time.
        /// With no handler attached, the null is kept.
        /// </summary>
        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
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

        public PartyMstData PaymentAccount
        {
            get { return paymentAccount; }
            set
            {
                paymentAccount = value;
                FirePropertyChanged("PaymentAccount");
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

        public string AgreementNo
        {
            get { return agreementNo; }
            set
            {
                agreementNo = value;
                FirePropertyChanged("AgreementNo");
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

        public string FinanceDate
        {
            get { return financeDate; }
            set
            {
                financeDate = value;
                FirePropertyChanged("FinanceDate");
            }
        }

        public string FinalPaymentDate
        {
            get { return finalPaymentDate; }
            set
            {
                finalPaymentDate = value;
                FirePropertyChanged("FinalPaymentDate");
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

        public decimal InterestRate
        {
            get { return interestRate; }
            set
            {
                interestRate = value;
                FirePropertyChanged("InterestRate");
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

        public decimal InstallmentAmount
        {
            get { return installmentAmount; }
            set
            {
                installmentAmount = value;
                FirePropertyChanged("InstallmentAmount");
            }
        }

        public decimal LoanInterest
        {
            get { return loanInterest; }
            set
            {
                loanInterest = value;
                FirePropertyChanged("LoanInterest");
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

        public decimal PrincipalPaid
        {
            get { return principalPaid; }
            set
            {
                principalPaid = value;
                FirePropertyChanged("PrincipalPaid");
            }
        }

        public decimal InterestPaid
        {
            get { return interestPaid; }
            set
            {
                interestPaid = value;
                FirePropertyChanged("InterestPaid");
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

        public decimal PrincipalBalance
        {
            get { return principalBalance; }
            set
            {
                principalBalance = value;
                FirePropertyChanged("PrincipalBalance");
            }
        }

        public decimal InterestBalance
        {
            get { return interestBalance; }
            set
            {
                interestBalance = value;
                FirePropertyChanged("InterestBalance");
            }
        }

        /// <summary>
        /// The "SettlementAmount" handling in FirePropertyChanged copies this value into
        /// PaymentAmount, which reruns the allocation with the payment equal to the whole
        /// settlement.
        /// </summary>
        public decimal SettlementAmount
        {
            get { return settlementAmount; }
            set
            {
                settlementAmount = value;
                FirePropertyChanged("SettlementAmount");
            }
        }

        public decimal AlreadyPaidAmount
        {
            get { return alreadyPaidAmount; }
            set
            {
                alreadyPaidAmount = value;
                FirePropertyChanged("AlreadyPaidAmount");
            }
        }

        public decimal SettlementBalance
        {
            get { return settlementBalance; }
            set
            {
                settlementBalance = value;
                FirePropertyChanged("SettlementBalance");
            }
        }

        /// <summary>
        /// Each set reruns the allocation in FirePropertyChanged while a handler is attached. Any
        /// earlier split is overwritten.
        /// </summary>
        public decimal PaymentAmount
        {
            get { return paymentAmount; }
            set
            {
                paymentAmount = value;
                FirePropertyChanged("PaymentAmount");
            }
        }

        public decimal PrincipalPayment
        {
            get { return principalPayment; }
            set
            {
                principalPayment = value;
                FirePropertyChanged("PrincipalPayment");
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

        public string InstrumentNo
        {
            get { return instrumentNo; }
            set
            {
                instrumentNo = value;
                FirePropertyChanged("InstrumentNo");
            }
        }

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
        /// Same pattern as DateAsString, read from InstrumentDate. It is likewise not announced
        /// when InstrumentDate changes.
        /// </summary>
        public string InstrumentDateAsString
        {
            get { return InstrumentDate.ToString("yyyy-MM-dd"); }
        }

        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set
            {
                instrumentDetails = value;
                FirePropertyChanged("InstrumentDetails");
            }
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

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public decimal PenaltiesAndChargesBalance
        {
            get { return penaltiesAndChargesBalance; }
            set
            {
                penaltiesAndChargesBalance = value;
                FirePropertyChanged("PenaltiesAndChargesBalance");
            }
        }

        public decimal PenaltiesAndChargesPaid
        {
            get { return penaltiesAndChargesPaid; }
            set
            {
                penaltiesAndChargesPaid = value;
                FirePropertyChanged("PenaltiesAndChargesPaid");
            }
        }

        public decimal PenaltiesAndCharges
        {
            get { return penaltiesAndCharges; }
            set
            {
                penaltiesAndCharges = value;
                FirePropertyChanged("PenaltiesAndCharges");
            }
        }

        /// <summary>
        /// The private delegate behind the public PropertyChanged event below. FirePropertyChanged
        /// checks this delegate for subscribers.
        /// </summary>
        private event PropertyChangedEventHandler propertyChanged;
        /// <summary>
        /// Raises PropertyChanged first, then does follow-up work for some names. It does nothing
        /// at all, follow-up included, when no handler is attached or the name is null or empty.
        /// Setter calls inside the switch re-enter this method, so every follow-up assignment is
        /// announced as well.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (propertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    propertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    switch (propertyName)
                    {
                        // Null replacement: the assignment below re-enters this method under the
                        // same name. The second pass finds a non-null value and stops, and the
                        // object-valued cases that follow work the same way.
                        case "Branch":
                            if (Branch == null)
                            {
                                Branch = new PartyMstData();
                            }
                            break;
                        case "InterestAccount":
                            if (InterestAccount == null)
                            {
                                InterestAccount = new PartyMstData();
                            }
                            break;
                        case "PaymentAccount":
                            if (PaymentAccount == null)
                            {
                                PaymentAccount = new PartyMstData();
                            }
                            break;
                        case "Executive":
                            if (Executive == null)
                            {
                                Executive = new CommonMstData();
                            }
                            break;
                        case "VoucherType":
                            if (VoucherType == null)
                            {
                                VoucherType = new CommonMstData();
                            }
                            break;
                        case "HirerName":
                            if (HirerName == null)
                            {
                                HirerName = new CommonMstData();
                            }
                            break;
                        // Assigning PaymentAmount re-enters this method under "PaymentAmount", so
                        // the allocation below runs as part of setting SettlementAmount.
                        case "SettlementAmount" :
                            PaymentAmount = settlementAmount;
                            break;
                        // Splits PaymentAmount into PenaltiesAndChargesPayment, InterestPayment
                        // and PrincipalPayment according to where SettlementAmount falls against
                        // the balances. It then sets SettlementBalance. With non-negative
                        // balances, the four outer ranges (below principal, below principal plus
                        // interest, below all three balances, at or above all three) do not
                        // overlap and together cover every settlement amount. Each inner chain
                        // covers every payment amount.
                        case "PaymentAmount":
                            // Here the settlement covers principal and interest but only part of
                            // penalties and charges. The penalties share is SettlementAmount minus
                            // (PrincipalBalance + InterestBalance) and is paid first, then
                            // interest, then principal. Example: principal 1000, interest 200,
                            // penalties 100 and settlement 1250 give a penalties share of 50.
                            if ((SettlementAmount >= (PrincipalBalance + InterestBalance)) && SettlementAmount < (PrincipalBalance + InterestBalance + PenaltiesAndChargesBalance))
                            {
                                if (PaymentAmount <= (SettlementAmount - (PrincipalBalance + InterestBalance)))
                                {
                                    // The payment fits inside the penalties share. With the
                                    // figures above, paying 30 puts 30 on penalties and zero on
                                    // the rest.
                                    PenaltiesAndChargesPayment = paymentAmount;
                                    InterestPayment = new decimal(0);
                                    PrincipalPayment = new decimal(0);
                                }
                                else if (PaymentAmount > (SettlementAmount - (PrincipalBalance + InterestBalance)) && paymentAmount <= (SettlementAmount - PrincipalBalance))
                                {
                                    // The payment passes the penalties share but not
                                    // SettlementAmount minus principal. Paying 150 gives 50 to
                                    // penalties and 100 to interest. InterestPayment reads the
                                    // penalties field assigned just before it, so these lines must
                                    // stay in this order.
                                    PenaltiesAndChargesPayment = settlementAmount - (principalBalance + interestBalance);
                                    InterestPayment = paymentAmount - penaltiesAndChargesPayment;
                                    PrincipalPayment = new decimal(0);
                                }
                                else if (PaymentAmount > (SettlementAmount - PrincipalBalance) && paymentAmount <= SettlementAmount)
                                {
                                    // The payment reaches principal without passing
                                    // SettlementAmount. Paying 1100 gives 50 to penalties, 200 to
                                    // interest and 850 to principal.
                                    PenaltiesAndChargesPayment = settlementAmount - (principalBalance + interestBalance);
                                    InterestPayment = interestBalance;
                                    PrincipalPayment = paymentAmount - penaltiesAndChargesPayment - interestPayment;
                                }
                                else if (paymentAmount > settlementAmount)
                                {
                                    // The payment is above SettlementAmount. The split matches the
                                    // case above, and principal takes all of the remainder with no
                                    // cap, so paying 1300 gives principal 1050.
                                    PenaltiesAndChargesPayment = settlementAmount - (principalBalance + interestBalance);
                                    InterestPayment = interestBalance;
                                    PrincipalPayment = paymentAmount - penaltiesAndChargesPayment - interestPayment;
                                }
                            }
                            else if ((SettlementAmount >= PrincipalBalance) && SettlementAmount < (PrincipalBalance + InterestBalance))
                            {
                                // Here the settlement covers principal and part of interest, and
                                // nothing goes to penalties. The interest share is
                                // SettlementAmount minus PrincipalBalance and is paid before
                                // principal. Example: principal 1000, interest 200 and settlement
                                // 1100 give an interest share of 100, so paying 60 puts 60 on
                                // interest.
                                if (PaymentAmount <= (SettlementAmount - PrincipalBalance))
                                {
                                    PenaltiesAndChargesPayment = new decimal(0);
                                    InterestPayment = paymentAmount;
                                    PrincipalPayment = new decimal(0);
                                }
                                else if (PaymentAmount > (SettlementAmount - PrincipalBalance) && paymentAmount <= SettlementAmount)
                                {
                                    // With those figures, paying 500 gives 100 to interest and 400
                                    // to principal. The branch below, for payments above
                                    // SettlementAmount, applies the same arithmetic.
                                    PenaltiesAndChargesPayment = new decimal(0);
                                    InterestPayment = settlementAmount - principalBalance;
                                    PrincipalPayment = paymentAmount - interestPayment;
                                }
                                else if (paymentAmount > settlementAmount)
                                {
                                    PenaltiesAndChargesPayment = new decimal(0);
                                    InterestPayment = settlementAmount - principalBalance;
                                    PrincipalPayment = paymentAmount - interestPayment;
                                }
                            }
                            else if (SettlementAmount < PrincipalBalance)
                            {
                                // Here the settlement is below principal, so the whole payment
                                // goes to principal and nothing to interest or penalties.
                                if (PaymentAmount <= SettlementAmount)
                                {
                                    PenaltiesAndChargesPayment = new decimal(0);
                                    InterestPayment = new decimal(0);
                                    PrincipalPayment = paymentAmount;
                                }
                                else if (paymentAmount > settlementAmount)
                                {
                                    // Above SettlementAmount, the principal share is capped at
                                    // PrincipalBalance. With principal 1000 and settlement 800,
                                    // paying 900 gives 900 and paying 1200 gives 1000.
                                    PenaltiesAndChargesPayment = new decimal(0);
                                    InterestPayment = new decimal(0);
                                    PrincipalPayment = Math.Min(paymentAmount, principalBalance);
                                }
                            }
                            else if (SettlementAmount >= (PrincipalBalance + InterestBalance + PenaltiesAndChargesBalance))
                            {
                                // Here the settlement covers every balance. Penalties and charges
                                // are paid first up to their balance, then interest, then
                                // principal, each capped at its own balance. Example: penalties
                                // 100, interest 200 and principal 1000, so paying 50 gives 50 to
                                // penalties.
                                if (PaymentAmount <= PenaltiesAndChargesBalance)
                                {
                                    PenaltiesAndChargesPayment = paymentAmount;
                                    InterestPayment = new decimal(0);
                                    PrincipalPayment = new decimal(0);
                                }
                                else if (PaymentAmount > PenaltiesAndChargesBalance && PaymentAmount <= (PenaltiesAndChargesBalance + InterestBalance))
                                {
                                    // Paying 250 gives 100 to penalties and 150 to interest.
                                    PenaltiesAndChargesPayment = penaltiesAndChargesBalance;
                                    InterestPayment = paymentAmount - penaltiesAndChargesPayment;
                                    PrincipalPayment = new decimal(0);
                                }
                                else if (PaymentAmount > (PenaltiesAndChargesBalance + InterestBalance) && PaymentAmount <= (PenaltiesAndChargesBalance + InterestBalance + PrincipalBalance))
                                {
                                    // Paying 700 gives 100 to penalties, 200 to interest and 400
                                    // to principal.
                                    PenaltiesAndChargesPayment = penaltiesAndChargesBalance;
                                    InterestPayment = interestBalance;
                                    PrincipalPayment = paymentAmount - penaltiesAndChargesPayment - interestPayment;
                                }
                                else if (paymentAmount > (PenaltiesAndChargesBalance + InterestBalance + PrincipalBalance))
                                {
                                    // Paying 1500 gives 100, 200 and 1000. The 200 beyond all
                                    // balances is assigned to none of the three parts.
                                    PenaltiesAndChargesPayment = penaltiesAndChargesBalance;
                                    InterestPayment = interestBalance;
                                    PrincipalPayment = principalBalance;
                                }
                            }
                            // SettlementBalance is what remains of SettlementAmount after this
                            // payment, floored at zero. A settlement of 1250 with a payment of
                            // 1100 leaves 150, and a payment of 1300 leaves 0.
                            if (SettlementAmount > PaymentAmount)
                            {
                                SettlementBalance = settlementAmount - paymentAmount;
                            }
                            else
                            {
                                SettlementBalance = new decimal(0);
                            }
                            break;

                    }

                }
            }
        }

		/// <summary>
		/// Explicit accessors store handlers in the private delegate. At least one handler must be
		/// attached here for FirePropertyChanged's follow-up logic to run.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged 
		{
			add { propertyChanged += value; }
			remove { propertyChanged -= value; }
		}
	}
}
