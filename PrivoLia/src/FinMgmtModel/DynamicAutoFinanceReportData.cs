/*
 * Holds the values of one auto finance record: agreement, hirer, vehicle, guarantors, fees,
 * payments, balances and the date range a report is filtered by. Each public property is a plain
 * get/set pair over a private field, and nothing is calculated or checked, so any totals or
 * balances must be worked out and assigned by the caller. Many setters call FirePropertyChanged so
 * that bound views can refresh, but plain text properties such as names, addresses and account
 * names do not. The only derived values are read-only getters that format the three DateTime
 * fields as text.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.FinMgmtModel
{
	/// <summary>
	/// A single instance is shared by whatever binds to it; every write goes straight to the field,
	/// with no locking and no comparison against the old value.
	/// </summary>
	public class DynamicAutoFinanceReportData : INotifyPropertyChanged
    {

		/// <summary>
		/// Raised only through FirePropertyChanged, so only properties whose setters call it notify
		/// listeners. Setting a value equal to the current one still raises the event.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Used by the notifying setters, each of which passes its own property name as a string
		/// literal. Renaming a property means changing that literal as well, or listeners will hear
		/// a name that no longer matches.
		/// </summary>
		private void FirePropertyChanged(string propertyName)
		{
			// With no subscribers the delegate is null, and invoking it would throw a
			// NullReferenceException.
			if (PropertyChanged != null)
			{
				// A null or empty name is dropped rather than raised. Callers therefore cannot use
				// this method to send the empty name that binding engines read as "all properties
				// changed".
				if (!String.IsNullOrEmpty(propertyName))
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}
		#region Auto Finance
        /// <summary>
        /// Date-like values kept as strings are stored exactly as assigned and are never parsed.
        /// Their format is whatever the caller supplies, and the empty string means "not set".
        /// </summary>
        private string insuranceExpDate = string.Empty;
        private string mfgDate = string.Empty;
        /// <summary>
        /// The three DateTime fields default to DateTime.Now, read when the instance is
        /// constructed. Each new object therefore starts with its own creation moment, time of day
        /// included, until a caller assigns a value.
        /// </summary>
        private DateTime asAtDate = DateTime.Now;
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string date = string.Empty;
        private string voucherNo = string.Empty;
        private string branch = string.Empty;
        private string executive = string.Empty;
        private string agreementNo = string.Empty;
        private string hirerName = string.Empty;
        private string fatherName = string.Empty;
        private string firmName = string.Empty;
        private string remarks = string.Empty;
        /// <summary>
        /// Amount and rate fields start at zero. Because nothing here rejects negative values or
        /// assumes a currency, a zero reads the same whether it was never set or set to zero.
        /// </summary>
        private decimal amountGiven = 0;
        private decimal interestRate = 0;
        /// <summary>
        /// Whole-number count of installments. It is not kept in step with the text field
        /// noOfInstallments; the two are set separately.
        /// </summary>
        private int installments = 0;
        private decimal interest = 0;
        private string interestAccount = string.Empty;
        private string financeDate = string.Empty;
        private string finalPaymentDate = string.Empty;
        private decimal installmentAmount = 0;
        private string lineInfo = string.Empty;
        private string financeType = string.Empty;
        private string installmentNo = string.Empty;
        private string installmentDate = string.Empty;
        private decimal amountPaid = 0;
        private string paymentAccount = string.Empty;
        private string instrumentNo = string.Empty;
        private string instrumentDate = string.Empty;
        private string instrumentDetails = string.Empty;
        private string penaltyAccount = string.Empty;
        private string penaltyChargeType = string.Empty;
        private decimal penaltyAmount = 0;
        private decimal principalAmount = 0;
        private decimal interestAmount = 0;
        private string guarantor1Name = string.Empty;
        private string guarantor1Address1 = string.Empty;
        private string guarantor1Address2 = string.Empty;
        private string guarantor1Address3 = string.Empty;
        private string guarantor1Occupation = string.Empty;
        private string guarantor1City = string.Empty;
        private string guarantor1Pin = string.Empty;
        private string guarantor1Phone = string.Empty;
        private string guarantor1Mobile = string.Empty;
        private string hypothecatedCompany = string.Empty;
        private string guarantor2Name = string.Empty;
        private string guarantor2Address1 = string.Empty;
        private string guarantor2Address2 = string.Empty;
        private string guarantor2Address3 = string.Empty;
        private string guarantor2Occupation = string.Empty;
        private string guarantor2City = string.Empty;
        private string guarantor2Pin = string.Empty;
        private string guarantor2Phone = string.Empty;
        private string guarantor2Mobile = string.Empty;
        private string agreementStatus = string.Empty;
        private string voucherType = string.Empty;
        private decimal principlePaid = 0;
        private decimal interestPaid = 0;
        private decimal balanceAmount = 0;
        private decimal totalAmount = 0;
        private decimal penaltiesAndChargesPaid = 0;
        private decimal principalBalance = 0;
        private decimal interestBalance = 0;
        private decimal penaltiesAndChargesBalance = 0;
        private decimal settlementAmount = 0;
        private decimal settlementBalance = 0;
        private decimal totalAmountPaid = 0;
        private decimal principalPayment = 0;
        private decimal interestPayment = 0;
        private decimal penaltiesAndChargesPayment = 0;
        private decimal paymentAmount = 0;
        private decimal penaltiesAndCharges = 0;
        /// <summary>
        /// Text version of the installment count. No conversion links it to the int field
        /// installments.
        /// </summary>
        private string noOfInstallments = string.Empty;
        private string vehicleNo = string.Empty;
        private string chassisNo = string.Empty;
        private string engNo = string.Empty;
        private string model = string.Empty;
        private string color = string.Empty;
        private string insuranceCompany = string.Empty;
        private decimal insurancePremium = 0;
        private decimal agreementFee = 0;
        private decimal hypothecationFee = 0;
        private decimal transferFee = 0;
        private decimal bankFee = 0;
        private decimal staffFee = 0;
        private decimal insuranceFee = 0;
        private decimal inspectionFee = 0;
        private decimal hPCharges = 0;
        private decimal tOCharges = 0;
        private decimal otherCharges = 0;
        private string agreementDetails = string.Empty;
        private string agreementVoucherNo = string.Empty;
        /// <summary>
        /// Numeric status stored alongside the text agreementStatus. Setting one leaves the other
        /// unchanged, so callers must assign both if they must agree.
        /// </summary>
        private int agreementStatusId = 0;
        #endregion

        /// <summary>
        /// Notifies on every set, so a view that switches on the numeric status updates
        /// immediately.
        /// </summary>
        public int AgreementStatusId
        {
            get { return agreementStatusId; }
            set { agreementStatusId = value; FirePropertyChanged("AgreementStatusId"); }
        }        
        
        /// <summary>
        /// This and the vehicle and agreement detail text properties that follow do not raise
        /// PropertyChanged. A view bound to them shows the value only when it first reads it or
        /// when it refreshes for some other reason.
        /// </summary>
        public string AgreementVoucherNo
        {
            get { return agreementVoucherNo; }
            set { agreementVoucherNo = value; }
        }
        public string VehicleNo
        {
            get { return vehicleNo; }
            set { vehicleNo = value; }
        }      
        public string AgreementDetails
        {
            get { return agreementDetails; }
            set { agreementDetails = value; }
        }
        /// <summary>
        /// The fee and charge properties from here to StaffFee each notify on set. None of them is
        /// summed into TotalAmount or any other field in this class.
        /// </summary>
        public decimal OtherCharges
        {
            get { return otherCharges; }
            set { otherCharges = value; FirePropertyChanged("OtherCharges"); }
        }
        public decimal TOCharges
        {
            get { return tOCharges; }
            set { tOCharges = value; FirePropertyChanged("TOCharges"); }
        }
        public decimal HPCharges
        {
            get { return hPCharges; }
            set { hPCharges = value; FirePropertyChanged("HPCharges"); }
        }
        public decimal InspectionFee
        {
            get { return inspectionFee; }
            set { inspectionFee = value; FirePropertyChanged("InspectionFee"); }
        }
        public decimal InsuranceFee
        {
            get { return insuranceFee; }
            set { insuranceFee = value; FirePropertyChanged("InsuranceFee"); }
        }     
        public decimal AgreementFee
        {
            get { return agreementFee; }
            set { agreementFee = value; FirePropertyChanged("AgreementFee"); }
        }
        public decimal HypothecationFee
        {
            get { return hypothecationFee; }
            set { hypothecationFee = value; FirePropertyChanged("HypothecationFee"); }
        }
        public decimal TransferFee
        {
            get { return transferFee; }
            set { transferFee = value; FirePropertyChanged("TransferFee"); }
        }
        public decimal BankFee
        {
            get { return bankFee; }
            set { bankFee = value; FirePropertyChanged("BankFee"); }
        }
        public decimal StaffFee
        {
            get { return staffFee; }
            set { staffFee = value; FirePropertyChanged("StaffFee"); }
        }
        /// <summary>
        /// Vehicle identification text, stored without validation or notification.
        /// </summary>
        public string ChassisNo
        {
            get { return chassisNo; }
            set { chassisNo = value; }
        }
        public string EngNo
        {
            get { return engNo; }
            set { engNo = value; }
        }
        public string Model
        {
            get { return model; }
            set { model = value; }
        }
        public string Color
        {
            get { return color; }
            set { color = value; }
        }
        public string InsuranceCompany
        {
            get { return insuranceCompany; }
            set { insuranceCompany = value; }
        }
        /// <summary>
        /// The insurance premium notifies even though the insurance company name above it does not.
        /// </summary>
        public decimal InsurancePremium
        {
            get { return insurancePremium; }
            set { insurancePremium = value; FirePropertyChanged("InsurancePremium"); }
        }
        /// <summary>
        /// Stored as text, yet notifies, unlike most other text properties. A view editing the
        /// insurance expiry or manufacture date therefore refreshes as the value changes.
        /// </summary>
        public string InsuranceExpDate
        {
            get { return insuranceExpDate; }
            set { insuranceExpDate = value; FirePropertyChanged("InsuranceExpDate"); }
        }
        public string MfgDate
        {
            get { return mfgDate; }
            set { mfgDate = value; FirePropertyChanged("MfgDate"); }
        }
        /// <summary>
        /// Assigned by the caller as a single figure. It is not recalculated from PrinciplePaid,
        /// InterestPaid and PenaltiesAndChargesPaid.
        /// </summary>
        public decimal TotalAmountPaid
        {
            get { return totalAmountPaid; }
            set { totalAmountPaid = value; FirePropertyChanged("TotalAmountPaid"); }
        }
        /// <summary>
        /// Plain text with no notification; see the int Installments for the numeric count.
        /// </summary>
        public string NoOfInstallments
        {
            get { return noOfInstallments; }
            set { noOfInstallments = value; }
        }
        /// <summary>
        /// Total penalties and charges, assigned directly; it is not derived from PenaltyAmount or
        /// the individual fee properties.
        /// </summary>
        public decimal PenaltiesAndCharges
        {
            get { return penaltiesAndCharges; }
            set { penaltiesAndCharges = value; FirePropertyChanged("PenaltiesAndCharges"); }
        }
        /// <summary>
        /// Unlike the surrounding amount properties, this setter raises no PropertyChanged. A bound
        /// total shows a new value only after something else makes the view read it again.
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; }
        }
        public decimal PaymentAmount
        {
            get { return paymentAmount; }
            set { paymentAmount = value; FirePropertyChanged("PaymentAmount"); }
        }

        /// <summary>
        /// Text status with notification. AgreementStatusId is separate and is not updated from
        /// this value.
        /// </summary>
        public string AgreementStatus
        {
            get
            {
                return agreementStatus;
            }
            set
            {
                agreementStatus = value;
                FirePropertyChanged("AgreementStatus"); 
            }
        }
        /// <summary>
        /// The paid, balance and settlement amounts below are independent stored figures. For
        /// example, setting PrincipalBalance to 500 leaves SettlementBalance and BalanceAmount as
        /// they were, so any relation between them is up to the caller.
        /// </summary>
        public decimal PenaltiesAndChargesPaid
        {
            get { return penaltiesAndChargesPaid; }
            set { penaltiesAndChargesPaid = value; FirePropertyChanged("PenaltiesAndChargesPaid"); }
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
        public decimal PenaltiesAndChargesBalance
        {
            get { return penaltiesAndChargesBalance; }
            set { penaltiesAndChargesBalance = value; FirePropertyChanged("PenaltiesAndChargesBalance"); }
        }
        /// <summary>
        /// The settlement amount and balance notify on set but have no fixed relation to the
        /// balance properties.
        /// </summary>
        public decimal SettlementAmount
        {
            get { return settlementAmount; }
            set { settlementAmount = value; FirePropertyChanged("SettlementAmount"); }
        }
        public decimal SettlementBalance
        {
            get { return settlementBalance; }
            set { settlementBalance = value; FirePropertyChanged("SettlementBalance"); }
        }

        /// <summary>
        /// The payment split into principal, interest and penalties is stored as given.
        /// PaymentAmount is not checked to equal their sum.
        /// </summary>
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
        public decimal PenaltiesAndChargesPayment
        {
            get { return penaltiesAndChargesPayment; }
            set { penaltiesAndChargesPayment = value; FirePropertyChanged("PenaltiesAndChargesPayment"); }
        }
        /// <summary>
        /// Overall balance, assigned directly and not computed from the three component balances
        /// above.
        /// </summary>
        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set { balanceAmount = value; FirePropertyChanged("BalanceAmount"); }
        }
        /// <summary>
        /// Interest already paid. It is separate from InterestPayment, the interest part of one
        /// payment, and from InterestBalance.
        /// </summary>
        public decimal InterestPaid
        {
            get { return interestPaid; }
            set { interestPaid = value; FirePropertyChanged("InterestPaid"); }
        }
        /// <summary>
        /// Named PrinciplePaid with that spelling. It is a separate field from PrincipalPayment and
        /// PrincipalAmount, so code reading one does not see values written to the others.
        /// </summary>
        public decimal PrinciplePaid
        {
            get { return principlePaid; }
            set { principlePaid = value; FirePropertyChanged("PrinciplePaid"); }
        }
        /// <summary>
        /// Voucher type as text. Nothing here restricts which values it may hold.
        /// </summary>
        public string VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; }
        }
        public string Guarantor2Name
        {
            get { return guarantor2Name; }
            set { guarantor2Name = value; }
        }
        public string Guarantor2Address1
        {
            get { return guarantor2Address1; }
            set { guarantor2Address1 = value; }
        }
        public string Guarantor2Address2
        {
            get { return guarantor2Address2; }
            set { guarantor2Address2 = value; }
        }
        public string Guarantor2Address3
        {
            get { return guarantor2Address3; }
            set { guarantor2Address3 = value; }
        }
        public string Guarantor2Occupation
        {
            get { return guarantor2Occupation; }
            set { guarantor2Occupation = value; }
        }
        public string Guarantor2City
        {
            get { return guarantor2City; }
            set { guarantor2City = value; }
        }
        public string Guarantor2Pin
        {
            get { return guarantor2Pin; }
            set { guarantor2Pin = value; }
        }
        public string Guarantor2Phone
        {
            get { return guarantor2Phone; }
            set { guarantor2Phone = value; }
        }
        public string Guarantor2Mobile
        {
            get { return guarantor2Mobile; }
            set { guarantor2Mobile = value; }
        }
       
        /// <summary>
        /// Same layout as the second guarantor. The two blocks are not linked, so copying one
        /// guarantor to the other means assigning each field.
        /// </summary>
        public string Guarantor1Name
        {
            get { return guarantor1Name; }
            set { guarantor1Name = value; }
        }
        public string Guarantor1Address1
        {
            get { return guarantor1Address1; }
            set { guarantor1Address1 = value; }
        }
        public string Guarantor1Address2
        {
            get { return guarantor1Address2; }
            set { guarantor1Address2 = value; }
        }
        public string Guarantor1Address3
        {
            get { return guarantor1Address3; }
            set { guarantor1Address3 = value; }
        }
        public string Guarantor1Occupation
        {
            get { return guarantor1Occupation; }
            set { guarantor1Occupation = value; }
        }
        public string Guarantor1City
        {
            get { return guarantor1City; }
            set { guarantor1City = value; }
        }
        public string Guarantor1Pin
        {
            get { return guarantor1Pin; }
            set { guarantor1Pin = value; }
        }
        public string Guarantor1Phone
        {
            get { return guarantor1Phone; }
            set { guarantor1Phone = value; }
        }
        public string Guarantor1Mobile
        {
            get { return guarantor1Mobile; }
            set { guarantor1Mobile = value; }
        }

        /// <summary>
        /// Name of the company the vehicle is hypothecated with, as free text.
        /// </summary>
        public string HypothecatedCompany
        {
            get { return hypothecatedCompany; }
            set { hypothecatedCompany = value; }
        }
        /// <summary>
        /// Finance date kept as unparsed text, unlike FromDate, ToDate and AsAtDate, which are
        /// DateTime values.
        /// </summary>
        public string FinanceDate
        {
            get { return financeDate; }
            set { financeDate = value; }
        }
        /// <summary>
        /// Start of the report date range. Nothing ensures it is on or before ToDate.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }
        /// <summary>
        /// Computed again on every read from FromDate; there is no backing field. Changing FromDate
        /// raises only "FromDate", so a listener bound to this text must refresh on that
        /// notification.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                // Gives a four-digit year, two-digit month and two-digit day joined by literal
                // hyphens, with the time of day dropped. The current culture's calendar is still
                // used, so under a culture whose default calendar is not Gregorian the year and
                // month can differ.
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// End of the report range. It defaults to the creation moment, so it includes a time of
        /// day; a caller that compares full DateTime values may leave out later entries on that
        /// same day.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }
        /// <summary>
        /// Same formatting and refresh behaviour as FromDateAsyyyyMMdd, based on ToDate.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Single cut-off date for point-in-time reports, separate from the FromDate to ToDate
        /// range.
        /// </summary>
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            set { asAtDate = value; FirePropertyChanged("AsAtDate"); }
        }
        /// <summary>
        /// Same formatting and refresh behaviour as FromDateAsyyyyMMdd, based on AsAtDate.
        /// </summary>
        public string AsAtDateAsyyyyMMdd
        {
            get
            {
                return AsAtDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Penalty amount notifies, while the matching PenaltyChargeType and PenaltyAccount text
        /// properties do not.
        /// </summary>
        public decimal PenaltyAmount
        {
            get { return penaltyAmount; }
            set { penaltyAmount = value; FirePropertyChanged("PenaltyAmount"); }
        }
        public string PenaltyChargeType
        {
            get { return penaltyChargeType; }
            set { penaltyChargeType = value; }
        }
        public string PenaltyAccount
        {
            get { return penaltyAccount; }
            set { penaltyAccount = value; }
        }
        /// <summary>
        /// The instrument number, date and details are free text and are not parsed; the date in
        /// particular is a string.
        /// </summary>
        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set { instrumentDetails = value; }
        }
        public string InstrumentDate
        {
            get { return instrumentDate; }
            set { instrumentDate = value; }
        }
        public string InstrumentNo
        {
            get { return instrumentNo; }
            set { instrumentNo = value; }
        }
        public string PaymentAccount
        {
            get { return paymentAccount; }
            set { paymentAccount = value; }
        }
        /// <summary>
        /// Amount paid against an installment. It is not checked against InstallmentAmount.
        /// </summary>
        public decimal AmountPaid
        {
            get { return amountPaid; }
            set { amountPaid = value; FirePropertyChanged("AmountPaid"); }
        }
        public string InstallmentDate
        {
            get { return installmentDate; }
            set { installmentDate = value; }
        }
        /// <summary>
        /// Text installment number that notifies on set, so a view showing the selected installment
        /// refreshes.
        /// </summary>
        public string InstallmentNo
        {
            get { return installmentNo; }
            set { installmentNo = value; FirePropertyChanged("InstallmentNo"); }
        }
        public string FinanceType
        {
            get { return financeType; }
            set { financeType = value; }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }
        /// <summary>
        /// Installment amount as assigned. Nothing here derives it from AmountGiven, InterestRate
        /// or Installments.
        /// </summary>
        public decimal InstallmentAmount
        {
            get { return installmentAmount; }
            set { installmentAmount = value; FirePropertyChanged("InstallmentAmount"); }
        }
        public string FinalPaymentDate
        {
            get { return finalPaymentDate; }
            set { finalPaymentDate = value; }
        }
        /// <summary>
        /// Principal lent. Like the other financing terms, it is stored without range checks, so
        /// zero or a negative value is accepted.
        /// </summary>
        public decimal AmountGiven
        {
            get { return amountGiven; }
            set { amountGiven = value; FirePropertyChanged("AmountGiven"); }
        }
        /// <summary>
        /// Rate stored as the caller supplies it. This class applies no scale and no calculation to
        /// it.
        /// </summary>
        public decimal InterestRate
        {
            get { return interestRate; }
            set { interestRate = value; FirePropertyChanged("InterestRate"); }
        }
        /// <summary>
        /// Installment count, defaulting to zero. Nothing in this class divides by it; any code
        /// that does must handle the zero default.
        /// </summary>
        public int Installments
        {
            get { return installments; }
            set { installments = value; FirePropertyChanged("Installments"); }
        }
        /// <summary>
        /// Interest figure for the agreement, stored alongside InterestAmount and InterestPayment
        /// with no link between them.
        /// </summary>
        public decimal Interest
        {
            get { return interest; }
            set { interest = value; FirePropertyChanged("Interest"); }
        }
        /// <summary>
        /// Interest account name as text, with no notification.
        /// </summary>
        public string InterestAccount
        {
            get { return interestAccount; }
            set { interestAccount = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public string HirerName
        {
            get { return hirerName; }
            set { hirerName = value; }
        }
        public string FatherName
        {
            get { return fatherName; }
            set { fatherName = value; }
        }
        public string FirmName
        {
            get { return firmName; }
            set { firmName = value; }
        }
        /// <summary>
        /// Generic date text, separate from both the string dates and the DateTime range fields.
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        /// <summary>
        /// Voucher number text. AgreementVoucherNo is a separate field and is not filled from this
        /// one.
        /// </summary>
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
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        /// <summary>
        /// Agreement number text. This class does not use it as a key or check it for uniqueness.
        /// </summary>
        public string AgreementNo
        {
            get { return agreementNo; }
            set { agreementNo = value; }
        }

        /// <summary>
        /// Principal portion of an amount. It is separate from PrincipalPayment and PrinciplePaid
        /// and notifies on set.
        /// </summary>
        public decimal PrincipalAmount
        {
            get { return principalAmount; }
            set { principalAmount = value; FirePropertyChanged("PrincipalAmount"); }
        }
        /// <summary>
        /// Interest portion, paired with PrincipalAmount. Their sum is not stored or checked
        /// against any total here.
        /// </summary>
        public decimal InterestAmount
        {
            get { return interestAmount; }
            set { interestAmount = value; FirePropertyChanged("InterestAmount"); }
        }
	}
}
