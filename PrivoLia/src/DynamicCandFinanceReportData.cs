/*
 * Holds one row of a finance report as a plain bindable object: loan agreement details, instalment
 * and payment figures, running balances, and a FromDate–ToDate range. Callers fill it through
 * property setters, and all numbers are stored as given: none of the totals or balances is worked
 * out from the others. Only FromDateAsyyyyMMdd and ToDateAsyyyyMMdd are derived, and they are
 * rebuilt from the dates on each read. About half the setters pass the property name to
 * FirePropertyChanged, which raises PropertyChanged for listeners such as a bound view. The rest
 * only store the value and raise nothing.
 */
using System;
using System.Web;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// There is no validation anywhere in this class, so negative amounts, null strings and
    /// out-of-range numbers are all kept exactly as assigned.
    /// </summary>
    public class DynamicCandFinanceReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both range ends start as the clock time when the object is built, time of day included,
        /// so a new instance covers a range that is empty or only milliseconds long until a caller
        /// sets FromDate and ToDate.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;

        /// <summary>
        /// Text fields start empty rather than null, so reading one before it is set gives "". A
        /// setter can still store null because no setter checks its value.
        /// </summary>
        private String date = String.Empty;
        private String voucherNo = String.Empty;
        private String branch = String.Empty;
        private String executive = String.Empty;
        private String agreementNo = String.Empty;
        private String hirerName = String.Empty;
        private String fatherName = String.Empty;
        private String firmName = String.Empty;
        private String city = String.Empty;
        private String mobile = String.Empty;
        private String financeType = String.Empty;
        /// <summary>
        /// Money values are decimal and counts are int, and all start at zero.
        /// </summary>
        private decimal amountGiven = 0;
        private decimal interestRate = 0;
        private int installments = 0;
        private decimal interest = 0; 
        private String interestAccount = String.Empty;
        private String financeDate = String.Empty; 
        private String finalPaymentDate = String.Empty;
        private String remarks = String.Empty;
        private String paymentAccount = String.Empty;
        private int installmentNo = 0;
        private String installmentDate = String.Empty;
        private decimal installmentAmount = 0;
        private decimal amountPaid = 0;
        private String instrumentNo = String.Empty; 
        private String instrumentDate = String.Empty; 
        private String instrumentDetails = String.Empty;
        private String lineInfo = String.Empty;
        private decimal paidInterest = 0;
        private decimal interestBalance = 0;
        private decimal balanceAmount = 0;
        /// <summary>
        /// principlePaid and interestPaid back PrinciplePaid and InterestPaid. They are separate
        /// from paidInterest further up, which backs PaidInterest, so setting one of InterestPaid
        /// and PaidInterest leaves the other unchanged.
        /// </summary>
        private decimal principlePaid = 0;
        private decimal interestPaid = 0;
        /// <summary>
        /// balancePrinciple is exposed as PrincipalBalance, and the event uses that property name
        /// rather than the field name.
        /// </summary>
        private decimal balancePrinciple = 0;
        private decimal penaltiesAndCharges = 0;
        private decimal penaltiesAndChargesPaid = 0;
        private decimal penaltiesAndChargesBalance = 0;
        private string agreementStatus = string.Empty;
        /// <summary>
        /// totalBalance and totalAmount are stored values; nothing here adds up the principal,
        /// interest and penalty balances into them.
        /// </summary>
        private decimal totalBalance=0;
        private decimal totalAmount=0;
        private String agreementVoucherNo=String.Empty;
        private int agreementStatusId = 0;
        private int noofInstallmentsPaid = 0;
                      
            /// <summary>
            /// Every notifying setter raises the event even when the new value equals the old one,
            /// because none of them compares before assigning.
            /// </summary>
            public int NoofInstallmentsPaid
            {
                get
                {
                    return noofInstallmentsPaid;
                }
                set
                {
                    noofInstallmentsPaid = value;
                    FirePropertyChanged("NoofInstallmentsPaid");

                }
            }

            public int AgreementStatusId
            {
                get
                {
                    return agreementStatusId;
                }
                set
                {
                    agreementStatusId = value;
                    FirePropertyChanged("AgreementStatusId");

                }
            }

             public String AgreementVoucherNo
            {
                get
                {
                    return agreementVoucherNo;
                }
                set
                {
                    agreementVoucherNo = value;
                    FirePropertyChanged("AgreementVoucherNo");

                }
            }

           public decimal TotalAmount
            {
                get
                {
                    return totalAmount;
                }
                set
                {
                    totalAmount = value;
                    FirePropertyChanged("TotalAmount");

                }
            } 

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

           public decimal PrinciplePaid
            {
                get
                {
                    return principlePaid;
                }
                set
                {
                    principlePaid = value;
                    FirePropertyChanged("PrinciplePaid");
                }
            }

            public decimal InterestPaid
            {
                get
                {
                    return interestPaid;
                }
                set
                {
                    interestPaid = value;
                    FirePropertyChanged("InterestPaid");
                }
            }

            /// <summary>
            /// The name passed to FirePropertyChanged must match the public property name for a
            /// binding to refresh. Here that is "PrincipalBalance", not the backing field's name.
            /// </summary>
            public decimal PrincipalBalance
            {
                get
                {
                    return balancePrinciple;
                }
                set
                {
                    balancePrinciple = value;
                    FirePropertyChanged("PrincipalBalance");
                }
            }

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
                    return penaltiesAndChargesPaid;
                }
                set
                {
                    penaltiesAndChargesPaid = value;
                    FirePropertyChanged("PenaltiesAndChargesPaid");
                }
            }

            public decimal PenaltiesAndChargesBalance
            {
                get
                {
                    return penaltiesAndChargesBalance;
                }
                set
                {
                    penaltiesAndChargesBalance = value;
                    FirePropertyChanged("PenaltiesAndChargesBalance");
                }
            }

            public decimal TotalBalance
            {
                get
                {
                    return totalBalance;
                }
                set
                {
                    totalBalance = value;
                    FirePropertyChanged("TotalBalance");
                }
            }

            /// <summary>
            /// Setting FromDate raises "FromDate" only, so code that listens for changes to
            /// FromDateAsyyyyMMdd is not told when the date moves.
            /// </summary>
            public DateTime FromDate
            {
                get
                {
                    return fromDate;
                }
                set
                {
                    fromDate = value;
                    FirePropertyChanged("FromDate");
                }
            }

            /// <summary>
            /// Built again on each read from FromDate. The time of day is dropped, and month and
            /// day are padded to two digits. For example, the ninth day of the third month comes
            /// out as yyyy-03-09, with the hyphens written as they appear in the format.
            /// </summary>
            public String FromDateAsyyyyMMdd
            {
                get
                {
                    return FromDate.ToString("yyyy-MM-dd");
                }
            }

            public DateTime ToDate
            {
                get
                {
                    return toDate;
                }
                set
                {
                    toDate = value;
                    FirePropertyChanged("ToDate");
                }
            }

            /// <summary>
            /// Works the same way as FromDateAsyyyyMMdd, but reads ToDate. Because it has no
            /// setter, the only way to change it is to assign ToDate.
            /// </summary>
            public String ToDateAsyyyyMMdd
            {
                get
                {
                    return ToDate.ToString("yyyy-MM-dd");
                }
            }

            /// <summary>
            /// This setter and the other text setters from here down raise no event. The exceptions
            /// are AgreementStatus and AgreementVoucherNo, which do notify. A bound view showing
            /// Date will not update after a change made in code unless it rebinds.
            /// </summary>
            public String Date
            {
                get
                {
                    return date;
                }
                set
                {
                    date = value;
                }
            }

            public String VoucherNo
            {
                get
                {
                    return voucherNo;
                }
                set
                {
                    voucherNo = value;
                }
            }

            public String Branch
            {
                get
                {
                    return branch;
                }
                set
                {
                    branch = value;
                }
            }

            public String Executive
            {
                get
                {
                    return executive;
                }
                set
                {
                    executive = value;
                }
            }

            public String AgreementNo
            {
                get
                {
                    return agreementNo;
                }
                set
                {
                    agreementNo = value;
                }
            }

            /// <summary>
            /// InterestBalance notifies, unlike the text properties around it, which matches the
            /// other decimal balance properties.
            /// </summary>
            public decimal InterestBalance
            {
                get
                {
                    return interestBalance;
                }
                set
                {
                    interestBalance = value;
                    FirePropertyChanged("InterestBalance");
                }
            }

            public String HirerName
            {
                get
                {
                    return hirerName;
                }
                set
                {
                    hirerName = value;
                }
            }

            public String FatherName
            {
                get
                {
                    return fatherName;
                }
                set
                {
                    fatherName = value;
                }
            }

            public String FirmName
            {
                get
                {
                    return firmName;
                }
                set
                {
                    firmName = value;
                }
            }

            public String City
            {
                get
                {
                    return city;
                }
                set
                {
                    city = value;
                }
            }

            /// <summary>
            /// PaidInterest is the one decimal property whose setter does not call
            /// FirePropertyChanged. A change to it reaches listeners only if they re-read it.
            /// </summary>
            public decimal PaidInterest
            {
                get
                {
                    return paidInterest;
                }
                set
                {
                    paidInterest = value;
                }
            }

            public String Mobile
            {
                get
                {
                    return mobile;
                }
                set
                {
                    mobile = value;
                }
            }

            public String FinanceType
            {
                get
                {
                    return financeType;
                }
                set
                {
                    financeType = value;
                }
            }

            /// <summary>
            /// BalanceAmount is stored on its own. Assigning it does not change TotalBalance or
            /// PrincipalBalance, and assigning those does not change it.
            /// </summary>
            public decimal BalanceAmount
            {
                get
                {
                    return balanceAmount;
                }
                set
                {
                    balanceAmount = value;
                    FirePropertyChanged("BalanceAmount");
                }
            }

            /// <summary>
            /// AmountGiven, InterestRate, Installments and Interest are independent stored values.
            /// Setting the rate or the instalment count does not recalculate Interest or
            /// InstallmentAmount.
            /// </summary>
            public decimal AmountGiven
            {
                get
                {
                    return amountGiven;
                }
                set
                {
                    amountGiven = value;
                    FirePropertyChanged("AmountGiven");
                }
            }

            public decimal InterestRate
            {
                get
                {
                    return interestRate;
                }
                set
                {
                    interestRate = value;
                    FirePropertyChanged("InterestRate");
                }
            }

            public int Installments
            {
                get
                {
                    return installments;
                }
                set
                {
                    installments = value;
                    FirePropertyChanged("Installments");
                }
            }

            public decimal Interest
            {
                get
                {
                    return interest;
                }
                set
                {
                    interest = value;
                    FirePropertyChanged("Interest");
                }
            }

            public String InterestAccount
            {
                get
                {
                    return interestAccount;
                }
                set
                {
                    interestAccount = value;
                }
            }

            public String FinanceDate
            {
                get
                {
                    return financeDate;
                }
                set
                {
                    financeDate = value;
                }
            }

            public String FinalPaymentDate
            {
                get
                {
                    return finalPaymentDate;
                }
                set
                {
                    finalPaymentDate = value;
                }
            }

            public String Remarks
            {
                get
                {
                    return remarks;
                }
                set
                {
                    remarks = value;
                }
            }

            public String PaymentAccount
            {
                get
                {
                    return paymentAccount;
                }
                set
                {
                    paymentAccount = value;
                }
            }

            /// <summary>
            /// InstallmentNo raises no event, while the other int properties (Installments,
            /// NoofInstallmentsPaid, AgreementStatusId) do.
            /// </summary>
            public int InstallmentNo
            {
                get
                {
                    return installmentNo;
                }
                set
                {
                    installmentNo = value;
                }
            }

            public String InstallmentDate
            {
                get
                {
                    return installmentDate;
                }
                set
                {
                    installmentDate = value;
                }
            }

            /// <summary>
            /// InstallmentAmount and AmountPaid both notify. Their difference is not stored
            /// anywhere here; BalanceAmount keeps whatever the caller assigns.
            /// </summary>
            public decimal InstallmentAmount
            {
                get
                {
                    return installmentAmount;
                }
                set
                {
                    installmentAmount = value;
                    FirePropertyChanged("InstallmentAmount");
                }
            }

            public decimal AmountPaid
            {
                get
                {
                    return amountPaid;
                }
                set
                {
                    amountPaid = value;
                    FirePropertyChanged("AmountPaid");
                }
            }

            public String InstrumentNo
            {
                get
                {
                    return instrumentNo;
                }
                set
                {
                    instrumentNo = value;
                }
            }

            public String InstrumentDate
            {
                get
                {
                    return instrumentDate;
                }
                set
                {
                    instrumentDate = value;
                }
            }

            public String InstrumentDetails
            {
                get
                {
                    return instrumentDetails;
                }
                set
                {
                    instrumentDetails = value;
                }
            }

            public String LineInfo
            {
                get
                {
                    return lineInfo;
                }
                set
                {
                    lineInfo = value;
                }
            }

        #region PropertyChanged

            /// <summary>
            /// The constructor has an empty body, so the object starts with the field initial
            /// values: today's clock time for both dates, empty strings and zeros.
            /// </summary>
            public DynamicCandFinanceReportData()
            {
               
            }

            /// <summary>
            /// Stays null until a handler subscribes. FirePropertyChanged checks this before
            /// raising the event.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// All notifying setters go through this one helper. It raises the event with this
            /// object as sender and the given name.
            /// </summary>
            private void FirePropertyChanged(String propertyName)
            {
                // Without subscribers the event is null. Skipping the call here means a setter
                // works normally on an object that nothing is bound to.
                if (this.PropertyChanged != null)
                {
                    // Null or empty names are dropped, so this helper cannot send the empty-name
                    // event that tells listeners every property changed.
                    if (!String.IsNullOrEmpty(propertyName))
                    {
                        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

        #endregion
    }
}
