/*
 * Holds the header values of a penalties or charges entry against an agreement as bindable
 * properties: the voucher, the date, branch and hirer, the loan figures, the executive and the
 * charge amount. Each full setter stores the value and then calls FirePropertyChanged, which
 * raises PropertyChanged. For Branch, Executive, VoucherType and HirerName it also replaces a null
 * with a new empty master object, and for AgreementNo it replaces null with an empty string. That
 * replacement goes back through the setter, so a null assignment produces two notifications. The
 * replacement happens only while a handler is subscribed; with no listener, a null stays null.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class AgrementsPenaltiesChargesData : INotifyPropertyChanged
    {
        /// <summary>
        /// Date starts as the local time at which the object is created, so a new entry is dated
        /// now until a caller sets it.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Reference fields start as new empty objects, so bindings to their members find an object
        /// before anything is loaded.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData hirerName = new CommonMstData();
        private string agreementNo = string.Empty;
        private string remarks = string.Empty;
        private string financeDate = string.Empty;
        private string finalPaymentDate= string.Empty;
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
       

        /// <summary>
        /// VoucherSeries, VoucherNo and VoucherSeriesNo are auto-properties; they raise no
        /// PropertyChanged, and nothing here keeps VoucherSeriesNo in step with the other two.
        /// </summary>
        public string VoucherSeries
        {
            get;
            set;
        }

        public int VoucherNo
        {
            get;
            set;
        }
        public string VoucherSeriesNo
        {
            get;
            set;
        }
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        /// <summary>
        /// Formats Date as a four-digit year, two-digit month and two-digit day joined by hyphens.
        /// It has no notification of its own, so a view bound only to this property does not
        /// refresh when Date changes.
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
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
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

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// FinanceDate and FinalPaymentDate are plain text, unlike the DateTime Date, and are
        /// stored without parsing.
        /// </summary>
        public string FinanceDate
        {
            get
            {
                return financeDate;
            }
            set
            {
                financeDate = value;
                FirePropertyChanged("FinanceDate");
            }
        }

        public string FinalPaymentDate
        {
            get
            {
                return finalPaymentDate;
            }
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

        /// <summary>
        /// None of the amount setters recomputes another amount; for example, BalanceAmount is not
        /// derived here from LoanAmount, Interest and AmountPaid, so the caller sets each figure.
        /// </summary>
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

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }
        
        /// <summary>
        /// PenaltiesOrCharges is stored as given; a zero or negative value is not rejected here.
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
        
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private, so only this class's setters can trigger the null replacement below.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event for the value just assigned, which may be null, goes out first.
                    // The fallback then assigns through the setter, which re-enters this method
                    // and raises a second event for the same name. The recursion stops because the
                    // new value is not null.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    
                    // Only these five names get a fallback; Remarks, FinanceDate and the other
                    // strings can still hold null.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData ();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HirerName")
                    {
                        if (HirerName == null)
                        {
                            HirerName = new CommonMstData();
                        }
                    }
                    else if (propertyName == "AgreementNo")
                    {
                        if (AgreementNo == null)
                        {
                            AgreementNo = string.Empty;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
