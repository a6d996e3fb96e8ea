/*
 * Carries the fields of one auto-finance report record or filter: the date range, agreement, hirer
 * and guarantor details, vehicle and insurance data, fees, and payment and balance amounts. It
 * implements INotifyPropertyChanged, but only some setters raise PropertyChanged: almost all of
 * the DateTime, decimal and int properties, plus a few strings. The rest, such as names, addresses
 * and text dates, change silently. Every announcing setter goes through the single private
 * FirePropertyChanged helper. No property validates, clamps or derives another stored value, so
 * callers must keep related figures such as payments and balances consistent themselves.
 */
using System;
using System.ComponentModel;

namespace CalneRio.FinMgmtModel
{
    public class DynamicAutoFinanceReportData : INotifyPropertyChanged
    {
        #region Members and Properties
        /// <summary>
        /// Kept as text rather than DateTime, so no parsing or format check happens here. Whatever
        /// string the caller supplies, including null, is stored and announced as it is.
        /// </summary>
        private string insuranceExpDate = string.Empty;
        public string InsuranceExpDate { get { return insuranceExpDate; } set { insuranceExpDate = value; FirePropertyChanged("InsuranceExpDate"); } }

        private string mfgDate = string.Empty;
        public string MfgDate { get { return mfgDate; } set { mfgDate = value; FirePropertyChanged("MfgDate"); } }

        /// <summary>
        /// Initialised from the local clock when the instance is constructed, so a new instance
        /// starts with the current date and time of day, not midnight. Only the text form below
        /// drops the time part.
        /// </summary>
        private DateTime asAtDate = DateTime.Now;
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            set
            {
                asAtDate = value;
                FirePropertyChanged("AsAtDate");
            }
        }

        /// <summary>
        /// Computed from AsAtDate on every read, giving a four-digit year and a zero-padded
        /// two-digit month and day joined by hyphens. The AsAtDate setter announces only
        /// "AsAtDate", so a listener bound to this name is not told when the date changes and must
        /// re-read it itself.
        /// </summary>
        public string AsAtDateAsyyyyMMdd
        {
            get
            {
                return AsAtDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Starts at construction time like AsAtDate. Each field reads the clock separately in
        /// declaration order, so fresh values can differ by a few ticks. Nothing here keeps
        /// FromDate at or before ToDate.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        public System.DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }

        /// <summary>
        /// Same derivation as AsAtDateAsyyyyMMdd, applied to FromDate. It is likewise not announced
        /// when FromDate changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        private DateTime toDate = DateTime.Now;
        public System.DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }

        /// <summary>
        /// Same derivation applied to ToDate, again with no notification of its own.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        
        /// <summary>
        /// Plain text with no notification, so listeners must re-read it to see a new value. Its
        /// format is whatever the caller stores.
        /// </summary>
        private string date = string.Empty;
        public string Date { get { return date; } set { date = value; } }

        private string voucherNo = string.Empty;
        public string VoucherNo { get { return voucherNo; } set { voucherNo = value; } }


        private string branch = string.Empty;
        public string Branch { get { return branch; } set { branch = value; } }

        private string agreementNo = string.Empty;
        public string AgreementNo { get { return agreementNo; } set { agreementNo = value; } }

        /// <summary>
        /// Decimal amounts start at zero. Each announcing setter raises the event on every
        /// assignment, even when the new value equals the old one, because nothing compares the
        /// values before FirePropertyChanged is called.
        /// </summary>
        private decimal principalAmount = default(decimal);
        public decimal PrincipalAmount
        {
            get { return principalAmount; }
            set
            {
                principalAmount = value;
                FirePropertyChanged("PrincipalAmount");
            }
        }

        private decimal interestAmount = default(decimal);
        public decimal InterestAmount
        {
            get { return interestAmount; }
            set
            {
                interestAmount = value;
                FirePropertyChanged("InterestAmount");
            }
        }

        private string hirerName = string.Empty;
        public string HirerName { get { return hirerName; } set { hirerName = value; } }

        private string fatherName = string.Empty;
        public string FatherName { get { return fatherName; } set { fatherName = value; } }

        private string firmName = string.Empty;
        public string FirmName { get { return firmName; } set { firmName = value; } }

        /// <summary>
        /// The first guarantor's fields match the second guarantor's block below, field for field.
        /// None of them notify, and they are independent, so clearing a guarantor means resetting
        /// each field separately.
        /// </summary>
        private string guarantor1Name = string.Empty;
        public string Guarantor1Name { get { return guarantor1Name; } set { guarantor1Name = value; } }
        
        private string guarantor1Address1 = string.Empty;
        public string Guarantor1Address1 { get { return guarantor1Address1; } set { guarantor1Address1 = value; } }

        private string guarantor1Address2 = string.Empty;
        public string Guarantor1Address2 { get { return guarantor1Address2; } set { guarantor1Address2 = value; } }

        private string guarantor1Address3 = string.Empty;
        public string Guarantor1Address3 { get { return guarantor1Address3; } set { guarantor1Address3 = value; } }

        private string guarantor1Occupation = string.Empty;
        public string Guarantor1Occupation { get { return guarantor1Occupation; } set { guarantor1Occupation = value; } }

        private string guarantor1City = string.Empty;
        public string Guarantor1City { get { return guarantor1City; } set { guarantor1City = value; } }

        /// <summary>
        /// Held as a string, so leading zeros survive. No length or digit check is made.
        /// </summary>
        private string guarantor1Pin = string.Empty;
        public string Guarantor1Pin { get { return guarantor1Pin; } set { guarantor1Pin = value; } }

        private string guarantor1Phone = string.Empty;
        public string Guarantor1Phone { get { return guarantor1Phone; } set { guarantor1Phone = value; } }

        private string guarantor1Mobile = string.Empty;
        public string Guarantor1Mobile { get { return guarantor1Mobile; } set { guarantor1Mobile = value; } }

        private string hypothecatedCompany = string.Empty;
        public string HypothecatedCompany { get { return hypothecatedCompany; } set { hypothecatedCompany = value; } }

        private string guarantor2Name = string.Empty;
        public string Guarantor2Name { get { return guarantor2Name; } set { guarantor2Name = value; } }

        private string guarantor2Address1 = string.Empty;
        public string Guarantor2Address1 { get { return guarantor2Address1; } set { guarantor2Address1 = value; } }

        private string guarantor2Address2 = string.Empty;
        public string Guarantor2Address2 { get { return guarantor2Address2; } set { guarantor2Address2 = value; } }

        private string guarantor2Address3 = string.Empty;
        public string Guarantor2Address3 { get { return guarantor2Address3; } set { guarantor2Address3 = value; } }

        private string guarantor2Occupation = string.Empty;
        public string Guarantor2Occupation { get { return guarantor2Occupation; } set { guarantor2Occupation = value; } }

        private string guarantor2City = string.Empty;
        public string Guarantor2City { get { return guarantor2City; } set { guarantor2City = value; } }

        private string guarantor2Pin = string.Empty;
        public string Guarantor2Pin { get { return guarantor2Pin; } set { guarantor2Pin = value; } }

        private string guarantor2Phone = string.Empty;
        public string Guarantor2Phone { get { return guarantor2Phone; } set { guarantor2Phone = value; } }

        private string guarantor2Mobile = string.Empty;
        public string Guarantor2Mobile { get { return guarantor2Mobile; } set { guarantor2Mobile = value; } }

        private string executive = string.Empty;
        public string Executive { get { return executive; } set { executive = value; } }

        private string remarks = string.Empty;
        public string Remarks { get { return remarks; } set { remarks = value; } }

        private decimal amountGiven = default(decimal);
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
        /// InterestRate and Interest are separate stored values. Setting the rate does not
        /// recompute Interest or InstallmentAmount; the caller must set those itself.
        /// </summary>
        private decimal interestRate = default(decimal);
        public decimal InterestRate { get { return interestRate; } 
            set{
                interestRate = value;
                FirePropertyChanged("InterestRate");
            } 
        }

        /// <summary>
        /// The installment count as an int, distinct from the text NoOfInstallments further down.
        /// The two are not kept in step, and zero or negative values are accepted.
        /// </summary>
        private int installments = 0;
        public int Installments { get { return installments; } 
            set {
                installments = value;
                FirePropertyChanged("Installments");
            }
        }

        private decimal interest = default(decimal);
        public decimal Interest
        {
            get { return interest; }
            set
            {
                interest = value;
                FirePropertyChanged("Interest");
            }
        }

        private string interestAccount = string.Empty;
        public string InterestAccount { get { return interestAccount; } set { interestAccount = value; } }

        /// <summary>
        /// FinanceDate and FinalPaymentDate are unannounced text. Nothing checks that either one
        /// parses as a date or that the final payment date falls after the finance date.
        /// </summary>
        private string financeDate = string.Empty;
        public string FinanceDate { get { return financeDate; } set { financeDate = value; } }

        private string finalPaymentDate = string.Empty;
        public string FinalPaymentDate { get { return finalPaymentDate; } set { finalPaymentDate = value; } }

        private decimal installmentAmount = default(decimal);
        public decimal InstallmentAmount { get { return installmentAmount; } 
            set {
                installmentAmount = value;
                FirePropertyChanged("InstallmentAmount");
            }
        }

        private string lineInfo = string.Empty;
        public string LineInfo { get { return lineInfo; } set { lineInfo = value; } }

        private string financeType = string.Empty;
        public string FinanceType { get { return financeType; } set { financeType = value; } }

        /// <summary>
        /// Held as text and announced, unlike InstallmentDate below. A listener is therefore told
        /// when the number changes but not when the matching date changes.
        /// </summary>
        private string installmentNo = string.Empty;
        public string InstallmentNo
        {
            get { return installmentNo; }
            set
            {
                installmentNo = value;
                FirePropertyChanged("InstallmentNo");
            }
        }

        private string installmentDate = string.Empty;
        public string InstallmentDate { get { return installmentDate; } set { installmentDate = value; } }

        /// <summary>
        /// A single stored payment figure. TotalAmountPaid further down is stored separately and is
        /// not accumulated from this value.
        /// </summary>
        private decimal amountPaid = default(decimal);
        public decimal AmountPaid
        {
            get { return amountPaid; }
            set
            {
                amountPaid = value;
                FirePropertyChanged("AmountPaid");
            }
        }

        private string paymentAccount = string.Empty;
        public string PaymentAccount { get { return paymentAccount; } set { paymentAccount = value; } }

        private string instrumentNo = string.Empty;
        public string InstrumentNo { get { return instrumentNo; } set { instrumentNo = value; } }

        private string instrumentDate = string.Empty;
        public string InstrumentDate { get { return instrumentDate; } set { instrumentDate = value; } }

        private string instrumentDetails = string.Empty;
        public string InstrumentDetails { get { return instrumentDetails; } set { instrumentDetails = value; } }

        private string penaltyAccount = string.Empty;
        public string PenaltyAccount { get { return penaltyAccount; } set { penaltyAccount = value; } }

        private string penaltyChargeType = string.Empty;
        public string PenaltyChargeType { get { return penaltyChargeType; } set { penaltyChargeType = value; } }

        private decimal penaltyAmount = default(decimal);
        public decimal PenaltyAmount
        {
            get { return penaltyAmount; }
            set
            {
                penaltyAmount = value;
                FirePropertyChanged("PenaltyAmount");
            }
        }


        /// <summary>
        /// The vehicle and insurance identifiers are plain text with no notification. In this block
        /// only InsurancePremium is announced.
        /// </summary>
        private string vehicleNo = string.Empty;
        public string VehicleNo { get { return vehicleNo; } set { vehicleNo = value; } }

        private string chassisNo = string.Empty;
        public string ChassisNo { get { return chassisNo; } set { chassisNo = value; } }

        private string engNo = string.Empty;
        public string EngNo { get { return engNo; } set { engNo = value; } }

        private string model = string.Empty;
        public string Model { get { return model; } set { model = value; } }

        private string color = string.Empty;
        public string Color { get { return color; } set { color = value; } }

        private string insuranceCompany = string.Empty;
        public string InsuranceCompany { get { return insuranceCompany; } set { insuranceCompany = value; } }

        private decimal insurancePremium = default(decimal);
        public decimal InsurancePremium
        {
            get { return insurancePremium; }
            set
            {
                insurancePremium = value;
                FirePropertyChanged("InsurancePremium");
            }
        }


        /// <summary>
        /// The fee and charge amounts from here through OtherCharges each notify on their own. No
        /// property in this class sums them, so a caller showing a total must recompute it after
        /// each change.
        /// </summary>
        private decimal agreementFee = default(decimal);
        public decimal AgreementFee
        {
            get { return agreementFee; }
            set
            {
                agreementFee = value;
                FirePropertyChanged("AgreementFee");
            }
        }

        private decimal hypothecationFee = default(decimal);
        public decimal HypothecationFee
        {
            get { return hypothecationFee; }
            set
            {
                hypothecationFee = value;
                FirePropertyChanged("HypothecationFee");
            }
        }

        private decimal transferFee = default(decimal);
        public decimal TransferFee
        {
            get { return transferFee; }
            set
            {
                transferFee = value;
                FirePropertyChanged("TransferFee");
            }
        }

        private decimal bankFee = default(decimal);
        public decimal BankFee
        {
            get { return bankFee; }
            set
            {
                bankFee = value;
                FirePropertyChanged("BankFee");
            }
        }

        private decimal staffFee = default(decimal);
        public decimal StaffFee
        {
            get { return staffFee; }
            set
            {
                staffFee = value;
                FirePropertyChanged("StaffFee");
            }
        }

        private decimal insuranceFee = default(decimal);
        public decimal InsuranceFee
        {
            get { return insuranceFee; }
            set
            {
                insuranceFee = value;
                FirePropertyChanged("InsuranceFee");
            }
        }

        private decimal inspectionFee = default(decimal);
        public decimal InspectionFee
        {
            get { return inspectionFee; }
            set
            {
                inspectionFee = value;
                FirePropertyChanged("InspectionFee");
            }
        }

        private decimal hPCharges = default(decimal);
        public decimal HPCharges
        {
            get { return hPCharges; }
            set
            {
                hPCharges = value;
                FirePropertyChanged("HPCharges");
            }
        }

        private decimal tOCharges = default(decimal);
        public decimal TOCharges
        {
            get { return tOCharges; }
            set
            {
                tOCharges = value;
                FirePropertyChanged("TOCharges");
            }
        }

        private decimal otherCharges = default(decimal);
        public decimal OtherCharges
        {
            get { return otherCharges; }
            set
            {
                otherCharges = value;
                FirePropertyChanged("OtherCharges");
            }
        }

        private string agreementDetails = string.Empty;
        public string AgreementDetails { get { return agreementDetails; } set { agreementDetails = value; } }
                
        /// <summary>
        /// A text count, separate from the int Installments. Either one can be set without changing
        /// the other.
        /// </summary>
        private string noOfInstallments = string.Empty;
        public string NoOfInstallments { get { return noOfInstallments; } set { noOfInstallments = value; } }

        private decimal interestPaid = default(decimal);
        public decimal InterestPaid
        {
            get { return interestPaid; }
            set
            {
                interestPaid = value;
                FirePropertyChanged("InterestPaid");
            }
        }

        private decimal penaltiesAndChargesPaid = default(decimal);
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
        /// Balances are stored, not derived. Setting PrincipalPayment or InterestPaid leaves
        /// PrincipalBalance and InterestBalance unchanged, so the caller must keep the paid,
        /// payment and balance figures in step.
        /// </summary>
        private decimal principalBalance = default(decimal);
        public decimal PrincipalBalance
        {
            get { return principalBalance; }
            set
            {
                principalBalance = value;
                FirePropertyChanged("PrincipalBalance");
            }
        }

        private decimal interestBalance = default(decimal);
        public decimal InterestBalance
        {
            get { return interestBalance; }
            set
            {
                interestBalance = value;
                FirePropertyChanged("InterestBalance");
            }
        }

        private decimal penaltiesAndChargesBalance = default(decimal);
        public decimal PenaltiesAndChargesBalance
        {
            get { return penaltiesAndChargesBalance; }
            set
            {
                penaltiesAndChargesBalance = value;
                FirePropertyChanged("PenaltiesAndChargesBalance");
            }
        }

        /// <summary>
        /// SettlementAmount and SettlementBalance are independent stored values, and no relation
        /// between them is enforced.
        /// </summary>
        private decimal settlementAmount = default(decimal);
        public decimal SettlementAmount
        {
            get { return settlementAmount; }
            set
            {
                settlementAmount = value;
                FirePropertyChanged("SettlementAmount");
            }
        }
        
        private decimal settlementBalance = default(decimal);
        public decimal SettlementBalance
        {
            get { return settlementBalance; }
            set
            {
                settlementBalance = value;
                FirePropertyChanged("SettlementBalance");
            }
        }

        private decimal totalAmountPaid = default(decimal);
        public decimal TotalAmountPaid
        {
            get { return totalAmountPaid; }
            set
            {
                totalAmountPaid = value;
                FirePropertyChanged("TotalAmountPaid");
            }
        }

        private decimal principalPayment = default(decimal);
        public decimal PrincipalPayment
        {
            get { return principalPayment; }
            set
            {
                principalPayment = value;
                FirePropertyChanged("PrincipalPayment");
            }
        }

        private decimal interestPayment = default(decimal);
        public decimal InterestPayment
        {
            get { return interestPayment; }
            set
            {
                interestPayment = value;
                FirePropertyChanged("InterestPayment");
            }
        }

        private decimal penaltiesAndChargesPayment = default(decimal);
        public decimal PenaltiesAndChargesPayment
        {
            get { return penaltiesAndChargesPayment; }
            set
            {
                penaltiesAndChargesPayment = value;
                FirePropertyChanged("PenaltiesAndChargesPayment");
            }
        }

        /// <summary>
        /// PaymentAmount and PenaltiesAndCharges use the compact one-line form but still notify,
        /// unlike the equally compact string properties around them.
        /// </summary>
        private decimal paymentAmount = default(decimal);
        public decimal PaymentAmount { get { return paymentAmount; } set { paymentAmount = value; FirePropertyChanged("PaymentAmount"); } }

        private decimal penaltiesAndCharges = default(decimal);
        public decimal PenaltiesAndCharges { get { return penaltiesAndCharges; } set { penaltiesAndCharges = value; FirePropertyChanged("PenaltiesAndCharges"); } }
                        
        private decimal balanceAmount = default(decimal);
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
        /// Unlike the other decimal amounts here, TotalAmount raises no notification, so a view
        /// listening for it is not updated when it is set.
        /// </summary>
        private decimal totalAmount = default(decimal);
        public decimal TotalAmount {
            get { return totalAmount; } 
            set {
                totalAmount = value; 
            } }
        
        /// <summary>
        /// AgreementStatus and AgreementStatusId below both notify but are not linked. Changing one
        /// neither updates nor checks the other.
        /// </summary>
        private string agreementStatus = string.Empty;
        public string AgreementStatus {
            get { return agreementStatus; }
            set {
                agreementStatus = value;
                FirePropertyChanged("AgreementStatus");
            }
        }

        private string voucherType = string.Empty;        
        public string VoucherType { get { return voucherType; } set { voucherType = value; } }

        /// <summary>
        /// PrinciplePaid is a separate member from PrincipalPayment and PrincipalBalance. Each is
        /// stored and announced under its own exact name, so binding paths must match the spelling
        /// used here.
        /// </summary>
        private decimal principlePaid = default(decimal);
        public decimal PrinciplePaid
        {
            get { return principlePaid; }
            set
            {
                principlePaid = value;
                FirePropertyChanged("PrinciplePaid");
            }
        }

        private string agreementVoucherNo = string.Empty;
        public string AgreementVoucherNo { get { return agreementVoucherNo; } set { agreementVoucherNo = value; } }

        private int agreementStatusId = 0;
        public int AgreementStatusId
        {
            get { return agreementStatusId; }
            set
            {
                agreementStatusId = value;
                FirePropertyChanged("AgreementStatusId");
            }
        }
        #endregion

        /// <summary>
        /// Null until a listener subscribes. Every announcing setter raises it through
        /// FirePropertyChanged, synchronously on the thread that ran the setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached or the name is null or empty. Otherwise it
        /// invokes every subscribed handler with this instance as sender. The names are string
        /// literals, so renaming a property without updating its literal leaves listeners receiving
        /// the old name.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
