/*
 * Holds a penalty or charge entry against an agreement as a bindable model with no calculations:
 * amounts, rate, installments and EMI are stored exactly as given. Its change handler raises
 * PropertyChanged and then swaps a null Branch, Executive, VoucherType or HirerName for a fresh
 * instance, and a null AgreementNo for an empty string. The event starts with no handlers, so
 * these replacements happen only once something has subscribed; before that, assigned nulls stay
 * null. Unlike the agreement model, the finance and final payment dates here are plain strings.
 */
namespace CalneRio.FinMgmtModel
{
    using System.ComponentModel;
    using TalleTor.Constants;
    using System;

    public class AgrementsPenaltiesChargesData : INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// Starts at the moment of construction; DateAsString formats it as yyyy-MM-dd using the
        /// current culture's calendar.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Fresh instances so a new entry exposes no null references to bindings; the change
        /// handler restores this after a null assignment only while a listener is attached.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData hirerName = new CommonMstData();
        private string agreementNo = string.Empty;
        private string remarks = string.Empty;
        /// <summary>
        /// Kept as text, with no parsing or validation in this class.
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
        private CommonMstData voucherType = new CommonMstData();
        private decimal penaltiesOrCharges = 0;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Auto-properties: no change notification and no null handling.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
       public string VoucherSeriesNo { get; set; }

        public DateTime Date
        {
            get { return this.date; }
            set { this.date = value; this.FirePropertyChanged("Date"); }
        }

        public string DateAsString
        {
            get { return this.Date.ToString("yyyy-MM-dd"); }
        }

        public PartyMstData Branch
        {
            get { return this.branch; }
            set { this.branch = value; this.FirePropertyChanged("Branch"); }
        }
        
        public string AgreementNo
        {
            get { return this.agreementNo; }
            set { this.agreementNo = value; this.FirePropertyChanged("AgreementNo"); }
        }

        /// <summary>
        /// Hirer General Options
        /// </summary>
        public CommonMstData HirerName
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
            set { this.remarks = value; this.FirePropertyChanged("Remarks"); }
        }

        public string FinanceDate
        {
            get { return this.financeDate; }
            set { this.financeDate = value; this.FirePropertyChanged("FinanceDate"); }
        }

        public string FinalPaymentDate
        {
            get { return this.finalPaymentDate; }
            set { this.finalPaymentDate = value; this.FirePropertyChanged("FinalPaymentDate"); }
        }

        public decimal AmountGiven
        {
            get { return this.amountGiven; }
            set { this.amountGiven = value; this.FirePropertyChanged("AmountGiven"); }
        }

        public decimal InterestRate
        {
            get { return this.interestRate; }
            set { this.interestRate = value; this.FirePropertyChanged("InterestRate"); }
        }

        public int Installments
        {
            get { return this.installments; }
            set { this.installments = value; this.FirePropertyChanged("Installments"); }
        }

        public decimal LoanAmount
        {
            get { return this.loanAmount; }
            set { this.loanAmount = value; this.FirePropertyChanged("LoanAmount"); }
        }

        public decimal Interest
        {
            get { return this.interest; }
            set { this.interest = value; this.FirePropertyChanged("Interest"); }
        }

        public decimal EMI
        {
            get { return this.emi; }
            set { this.emi = value; this.FirePropertyChanged("EMI"); }
        }

        public decimal AmountPaid
        {
            get { return this.amountPaid; }
            set { this.amountPaid = value; this.FirePropertyChanged("AmountPaid"); }
        }

        public decimal BalanceAmount
        {
            get { return this.balanceAmount; }
            set { this.balanceAmount = value; this.FirePropertyChanged("BalanceAmount"); }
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

        public CommonMstData VoucherType
        {
            get { return this.voucherType; }
            set { this.voucherType = value; this.FirePropertyChanged("VoucherType"); }
        }

        /// <summary>
        /// Stored as given; nothing in this class adds it into BalanceAmount or any other figure.
        /// </summary>
        public decimal PenaltiesOrCharges
        {
            get { return this.penaltiesOrCharges; }
            set { this.penaltiesOrCharges = value; this.FirePropertyChanged("PenaltiesOrCharges"); }
        }

        #endregion Properties

        #region Constructor/Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AgrementsPenaltiesChargesData"/> class.
        /// </summary>
        public AgrementsPenaltiesChargesData()
        {
            
        }

        #endregion Constructor/Destructors

        #region Property change

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void FirePropertyChanged(string propertyName)
        {
            // PropertyChanged has no default handler here, so with no subscribers the method
            // returns before any null replacement.
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified first, so they can briefly see a null value before it
                    // is replaced below.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Branch")
                    {
                        if (this.Branch == null)
                        {
                            // Reassigning through the setter fires a second Branch notification,
                            // which ends the recursion because the value is no longer null; the
                            // Executive, VoucherType and HirerName branches work the same way.
                            this.Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (this.Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (this.VoucherType == null)
                        {
                            this.VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HirerName")
                    {
                        if (this.HirerName == null)
                        {
                            this.HirerName = new CommonMstData();
                        }
                    }
                    else if (propertyName == "AgreementNo")
                    {
                        // AgreementNo is the only string normalized; a null Remarks, FinanceDate
                        // or FinalPaymentDate stays null.
                        if (this.AgreementNo == null)
                        {
                            this.AgreementNo = string.Empty;
                        }
                    }
                }
            }
        }

        #endregion Property change
    }
}
