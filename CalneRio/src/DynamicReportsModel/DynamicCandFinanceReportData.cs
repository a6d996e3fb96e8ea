using System;
namespace CalneRio.DynamicReportsModel
{
    /// <summary>
    /// One report row for an agreement, carrying filter dates, agreement details, instalment lines,
    /// and paid and balance totals. Values are stored as given, and no total or balance is computed
    /// from the others.
    /// </summary>
    public class DynamicCandFinanceReportData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Class Fields
        /// <summary>
        /// Both filter dates default to the moment the row is built.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// All dates other than FromDate and ToDate are held as text in whatever format the caller
        /// supplies.
        /// </summary>
        private string date = string.Empty;
        private string voucherNo = string.Empty;
        private string branch = string.Empty;
        private string executive = string.Empty;
        private string agreementNo = string.Empty;
        private string hirerName = string.Empty;
        private string fatherName = string.Empty;
        private string firmName = string.Empty;
        private string city = string.Empty;
        private string mobile = string.Empty;
        private string financeType = string.Empty;
        private decimal amountGiven = 0;
        private decimal interestRate = 0;
        private int installments = 0;
        private decimal interest = 0;
        private string interestAccount = string.Empty;
        private string financeDate = string.Empty;
        private string finalPaymentDate = string.Empty;
        private string remarks = string.Empty;
        private string paymentAccount = string.Empty;
        private string installmentDate = string.Empty;
        private decimal installmentAmount = 0;
        private decimal amountPaid = 0;
        private string instrumentNo = string.Empty;
        private string instrumentDate = string.Empty;
        private string instrumentDetails = string.Empty;
        private string lineInfo = string.Empty;
        private int installmentNo;
        private decimal paidInterest = 0;
        private decimal interestBalance = 0;
        private decimal balanceAmount = 0;
        /// <summary>
        /// These backing fields use the spelling "Principle". PrincipalBalance is backed by
        /// balancePrinciple.
        /// </summary>
        private decimal principlePaid = 0;
        private decimal interestPaid = 0;
        private decimal balancePrinciple = 0;
        private decimal penaltiesAndCharges = 0;
        private decimal penaltiesAndChargesPaid = 0;
        private string agreementStatus = string.Empty;
        private decimal totalBalance = 0;
        private decimal totalAmount = 0;
        private string agreementVoucherNo = string.Empty;
        private decimal penaltiesAndChargesBalance = 0;
        private int agreementStatusId = 0;
        private int noofInstallmentsPaid = 0;
        #endregion

        #region Class Properties

        /// <summary>
        /// Gets or sets the No.ofInstallments Paid
        /// </summary>
        public int NoofInstallmentsPaid
        {
            // Set by the caller, not counted from the instalment lines.
            get { return noofInstallmentsPaid; }
            set
            {
                noofInstallmentsPaid = value;
                FirePropertyChanged("NoofInstallmentsPaid");
            }
        }
        /// <summary>
        /// Gets or sets the agreement status id.
        /// </summary>
        public int AgreementStatusId
        {
            // The status id and the AgreementStatus text are separate values. Setting one leaves
            // the other unchanged.
            get { return agreementStatusId; }
            set
            {
                agreementStatusId = value;
                FirePropertyChanged("AgreementStatusId");
            }
        }
        /// <summary>
        /// Gets or sets the Agreement voucher no.
        /// </summary>
        public string AgreementVoucherNo
        {
            get { return agreementVoucherNo; }
            set
            {
                agreementVoucherNo = value;
                FirePropertyChanged("AgreementVoucherNo");
            }
        }
        /// <summary>
        /// Gets or sets the total amount.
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
        /// Gets or sets the agreement status
        /// </summary>
        public string AgreementStatus
        {
            get { return agreementStatus; }
            set
            {
                agreementStatus = value;
                FirePropertyChanged("AgreementStatus");
            }
        }

        /// <summary>
        /// Gets or sets the Principle Paid.
        /// </summary>
        public decimal PrinciplePaid
        {
            get { return principlePaid; }
            set
            {
                principlePaid = value;
                FirePropertyChanged("PrinciplePaid");
            }
        }

        /// <summary>
        /// Gets or sets the InterestPaid
        /// </summary>
        public decimal InterestPaid
        {
            get { return interestPaid; }
            set
            {
                interestPaid = value;
                FirePropertyChanged("InterestPaid");
            }
        }

        /// <summary>
        /// Gets or sets the PrincipalBalance
        /// </summary>
        public decimal PrincipalBalance
        {
            // The property and its notice are both named PrincipalBalance even though the field is
            // balancePrinciple. Bindings use the property name, so renaming the property means
            // changing the notice string to match.
            get { return balancePrinciple; }
            set
            {
                balancePrinciple = value;
                FirePropertyChanged("PrincipalBalance");
            }
        }

        /// <summary>
        /// Gets or sets the Penalties and Charges.
        /// </summary>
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
        /// Gets or sets the Penalties and Charges Paid.
        /// </summary>
        public decimal PenaltiesAndChargesPaid
        {
            get { return penaltiesAndChargesPaid; }
            set
            {
                penaltiesAndChargesPaid = value;
                FirePropertyChanged("PenaltiesAndChargesPaid");
            }
        }


        /// <summary>
        /// Gets or sets the Penalties and charges Balance
        /// </summary>
        public decimal PenaltiesAndChargesBalance
        {
            // Stored as set, not derived from PenaltiesAndCharges less PenaltiesAndChargesPaid.
            get { return penaltiesAndChargesBalance; }
            set
            {
                penaltiesAndChargesBalance = value;
                FirePropertyChanged("PenaltiesAndChargesBalance");
            }
        }

        /// <summary>
        /// Gets or sets the total balance.
        /// </summary>
        public decimal TotalBalance
        {
            // Not recalculated when the principal, interest or penalty balances change. The caller
            // sets it.
            get { return totalBalance; }
            set
            {
                totalBalance = value;
                FirePropertyChanged("TotalBalance");
            }
        }


        /// <summary>
        /// Gets or sets the from date.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }

        /// <summary>
        /// Gets the FromDateAsyyyyMMdd
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                // Date-only text with a four-digit year and a two-digit month and day, dash
                // separated. The time of day is dropped, and the current culture's calendar is
                // used. Changing FromDate raises only FromDate's notice, not this one.
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Gets or sets the to date.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }

        /// <summary>
        /// Gets the ToDateAsyyyyMMdd
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                // Same format as FromDateAsyyyyMMdd. Only ToDate's notice is raised when the date
                // changes.
                return ToDate.ToString("yyyy-MM-dd");
            }
        }


        /// <summary>
        /// Gets or sets the date
        /// </summary>
        public string Date
        {
            get { return date; }
            // This and the other properties with one-line setters raise no change notice. A bound
            // screen shows the value present when it bound and does not pick up later changes
            // unless it is rebound.
            set { date = value;}
        }

        /// <summary>
        /// Gets or sets the voucher no
        /// </summary>
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value;}
        }

        /// <summary>
        /// Gets or sets the branch
        /// </summary>
        public string Branch
        {
            get { return branch; }
            set { branch = value;}
        }

        /// <summary>
        /// Gets or sets the executive
        /// </summary>
        public string Executive
        {
            get { return executive; }
            set { executive = value;}
        }


        /// <summary>
        /// Gets or sets the agreement no
        /// </summary>
        public string AgreementNo
        {
            get { return agreementNo; }
            set { agreementNo = value;}
        }

        /// <summary>
        /// Gets or sets the InterestBalance.
        /// </summary>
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
        /// Gets or sets the hirer name
        /// </summary>
        public string HirerName
        {
            get { return hirerName; }
            set { hirerName = value;}
        }

        /// <summary>
        /// Gets or sets the father name
        /// </summary>
        public string FatherName
        {
            get { return fatherName; }
            set { fatherName = value;}
        }

        /// <summary>
        /// Gets or sets the firm name
        /// </summary>
        public string FirmName
        {
            get { return firmName; }
            set { firmName = value;}
        }

        /// <summary>
        /// Gets or sets the city
        /// </summary>
        public string City
        {
            get { return city; }
            set { city = value;}
        }

        /// <summary>
        /// Gets or sets the PaidInterest
        /// </summary>
        public decimal PaidInterest
        {
            // PaidInterest is a separate value from InterestPaid, and setting one leaves the other
            // unchanged. Unlike InterestPaid, it raises no change notice.
            get { return paidInterest; }
            set { paidInterest = value;}
        }

        /// <summary>
        /// Gets or sets the mobile
        /// </summary>
        public string Mobile
        {
            get { return mobile; }
            set { mobile = value;}
        }

        /// <summary>
        /// Gets or sets the finance type
        /// </summary>
        public string FinanceType
        {
            get { return financeType; }
            set { financeType = value;}
        }

        /// <summary>
        /// Gets or sets the BalanceAmount.
        /// </summary>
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
        /// Gets or sets the amount given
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
        /// Gets or sets the interest rate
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

        /// <summary>
        /// Gets or sets the installments
        /// </summary>
        public int Installments
        {
            get { return installments; }
            set
            {
                installments = value;
                FirePropertyChanged("Installments");
            }
        }

        /// <summary>
        /// Gets or sets the interest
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

        /// <summary>
        /// Gets or sets the interest account
        /// </summary>
        public string InterestAccount
        {
            get { return interestAccount; }
            set { interestAccount = value;}
        }

        /// <summary>
        /// Gets or sets the finance date
        /// </summary>
        public string FinanceDate
        {
            get { return financeDate; }
            set { financeDate = value;}
        }

        /// <summary>
        /// Gets or sets the final payment date
        /// </summary>
        public string FinalPaymentDate
        {
            get { return finalPaymentDate; }
            set { finalPaymentDate = value;}
        }

        /// <summary>
        /// Gets or sets the remarks
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value;}
        }

        /// <summary>
        /// Gets or sets the payment account
        /// </summary>
        public string PaymentAccount
        {
            get { return paymentAccount; }
            set { paymentAccount = value;}
        }

        /// <summary>
        /// Gets or sets the installment no
        /// </summary>
        public int InstallmentNo
        {
            get { return installmentNo; }
            // InstallmentNo raises no change notice, unlike InstallmentAmount and AmountPaid on
            // the same row.
            set { installmentNo = value;}
        }

        /// <summary>
        /// Gets or sets the installment date
        /// </summary>
        public string InstallmentDate
        {
            get { return installmentDate; }
            set { installmentDate = value;}
        }

        /// <summary>
        /// Gets or sets the installment amount
        /// </summary>
        public decimal InstallmentAmount
        {
            get { return installmentAmount; }
            set
            {
                installmentAmount = value;
                FirePropertyChanged("InstallmentAmount");
            }
        }

        /// <summary>
        /// Gets or sets the amount paid
        /// </summary>
        public decimal AmountPaid
        {
            get { return amountPaid; }
            set
            {
                amountPaid = value;
                FirePropertyChanged("AmountPaid");
            }
        }

        /// <summary>
        /// Gets or sets the instrument no
        /// </summary>
        public string InstrumentNo
        {
            get { return instrumentNo; }
            set { instrumentNo = value;}
        }

        /// <summary>
        /// Gets or sets the instrument date.
        /// </summary>
        public string InstrumentDate
        {
            get { return instrumentDate; }
            set { instrumentDate = value;}
        }

        /// <summary>
        /// Gets or sets the instrument details.
        /// </summary>
        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set { instrumentDetails = value;}
        }

        /// <summary>
        /// Gets or sets the line info.
        /// </summary>
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value;}
        }

        #endregion

        #region PropertyChanged implementation

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a listener is attached and the name is non-empty.
        /// Properties whose setters never call this never notify.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}
