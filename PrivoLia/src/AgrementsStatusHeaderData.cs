/*
 * Holds an agreement status header for data binding: amounts, EMI, paid and balance figures,
 * dates, voucher numbering, and the hirer, branch and executive references. Notifying setters pass
 * through FirePropertyChanged, which raises PropertyChanged. It then swaps a null HirerName,
 * Branch or Executive for a new empty object and a null AgreementNo for an empty string. No figure
 * is derived here; totals, EMI and balances hold whatever callers assign.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class AgrementsStatusHeaderData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Custom Event

        /// <summary>
        /// The event has no initial handler, so it is null until something subscribes. Until then
        /// FirePropertyChanged returns at once, and the null replacements it performs do not
        /// happen.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private Member Variables

        private DateTime date = DateTime.Now;
        private PartyMstData branch = new PartyMstData();
        private PartyMstData hirerName = new PartyMstData();
        private string agreementNo = string.Empty;
        private string remarks = string.Empty;
        /// <summary>
        /// financeDate and finalPaymentDate are text kept apart from the DateTime fields
        /// financeDates and finalPaymentDates. Setting one form never updates the other.
        /// </summary>
        private string financeDate = string.Empty;
        private string finalPaymentDate = string.Empty;

        private decimal amountGiven = 0;
        private decimal interestRate = 0;
        private int installments = 0;
        private decimal loanAmount = 0;
        private decimal interest = 0;
        private decimal emi = 0;
        private decimal amountPaid = 0;
        private decimal balanceAmount = 0;
        private CommonMstData executive = new CommonMstData();
        private decimal penaltiesOrCharges = 0;

        private string voucherSeries = string.Empty;
        /// <summary>
        /// The voucher properties raise no change events, so bound views are not refreshed when
        /// they are assigned.
        /// </summary>
        public string VoucherSeries { get { return voucherSeries; } set { voucherSeries = value; } }
        private int voucherNo = 0;
        public int VoucherNo { get { return voucherNo; } set { voucherNo = value; } }
        private string voucherSeriesNo = string.Empty;
        public string VoucherSeriesNo { get { return voucherSeriesNo; } set { voucherSeriesNo = value; } }


        /// <summary>
        /// A public field rather than a property, created fresh for each header. Replacing it, even
        /// with null, raises no notification and triggers no null replacement.
        /// </summary>
        public AutoFinanceInsuranceDetailsData InsuranceDetailsData = new AutoFinanceInsuranceDetailsData();

        private int noOfEmiPaid = 0;

        private MstType agreementStatus = new MstType();
        private string lastVNo = string.Empty;
        private int manualVoucher = 0;
        private decimal totalAmount = 0;
        private long agreementTransId = 0;
        private DateTime financeDates = DateTime.Now;
        private DateTime finalPaymentDates = DateTime.Now;
        #endregion

        #region Public Members

        public long AgreementTransId
        {
            get { return agreementTransId; }
            set
            {
                agreementTransId = value;
                FirePropertyChanged("AgreementTransId");
            }
        }


        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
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

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public MstType AgreementStatus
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

        public int NoOfEmiPaid
        {
            get
            {
                return noOfEmiPaid;
            }
            set
            {
                noOfEmiPaid = value;
                FirePropertyChanged("NoOfEmiPaid");
            }
        }

        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Bindings to this text are not refreshed when Date changes, because only "Date" is
        /// raised.
        /// </summary>
        public string DateAsString
        {
            get { return Date.ToString("yyyy-MM-dd"); }
        }

        public PartyMstData Branch
        {
            get { return this.branch; }
            set
            {
                this.branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public string AgreementNo
        {
            get { return this.agreementNo; }
            set
            {
                this.agreementNo = value;
                FirePropertyChanged("AgreementNo");
            }
        }

        public PartyMstData HirerName
        {
            get { return hirerName; }
            set
            {
                hirerName = value;
                FirePropertyChanged("HirerName");

            }
        }

        public string Remarks
        {
            get { return this.remarks; }
            set
            {
                this.remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// The DateTime counterparts of the text FinanceDate and FinalPaymentDate properties below.
        /// </summary>
        public DateTime FinanceDates
        {
            get { return this.financeDates; }
            set
            {
                this.financeDates = value;
                FirePropertyChanged("FinanceDates");
            }
        }
        public DateTime FinalPaymentDates
        {
            get { return this.finalPaymentDates; }
            set
            {
                this.finalPaymentDates = value;
                FirePropertyChanged("FinalPaymentDates");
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


        public decimal LoanAmount
        {
            get { return loanAmount; }
            set
            {
                loanAmount = value;
                FirePropertyChanged("LoanAmount");
            }
        }

        public decimal Interest
        {
            get { return interest; }
            set
            {
                interest = value;
                FirePropertyChanged("Interest");
            }
        }

        public decimal EMI
        {
            get { return emi; }
            set
            {
                emi = value;
                FirePropertyChanged("EMI");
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

        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set
            {
                balanceAmount = value;
                FirePropertyChanged("BalanceAmount");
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

        /// <summary>
        /// Only stored; no balance or total here takes penalties into account.
        /// </summary>
        public decimal PenaltiesOrCharges
        {
            get { return penaltiesOrCharges; }
            set
            {
                penaltiesOrCharges = value;
                FirePropertyChanged("PenaltiesOrCharges");
            }
        }
        #endregion

        #region Constructor

        public AgrementsStatusHeaderData() { }

        #endregion


        #region Private Members

        /// <summary>
        /// call to notify to the Binded element that property has changed
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers nothing below runs, including the null substitutions. A
            // HirerName set to null therefore stays null until a listener is attached and the
            // property is set again.
            if (PropertyChanged == null) return;
            if (!string.IsNullOrEmpty(propertyName))
            {
                // Listeners are notified before any substitution, so they briefly see the null
                // value.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                // Each replacement re-enters through the setter with a non-null value, which ends
                // the recursion and sends listeners a second notification for the same name.
                if (propertyName == "HirerName")
                {
                    if (this.HirerName == null)
                    {
                        this.HirerName = new PartyMstData();
                    }
                }
                else if (propertyName == "Branch")
                {
                    if (this.Branch == null)
                    {
                        this.Branch = new PartyMstData();
                    }
                }
                else if (propertyName == "AgreementNo")
                {
                    // A null AgreementNo becomes string.Empty, so readers that get past this point
                    // see text rather than null.
                    if (this.AgreementNo == null)
                    {
                        this.AgreementNo = string.Empty;
                    }
                }
                else if (propertyName == "Executive")
                {
                    if (this.Executive == null)
                    {
                        this.Executive = new CommonMstData();
                    }
                }

            }

        }

        #endregion
    }

}
