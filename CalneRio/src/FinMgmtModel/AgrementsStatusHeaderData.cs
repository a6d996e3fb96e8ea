/*
 * Holds the header of a finance agreement's status record (parties, agreement number, dates,
 * amounts, instalment counts and voucher fields) as properties a data-bound screen can watch.
 * Almost every property setter stores its value in a backing field and then calls
 * FirePropertyChanged with the property's name. When there are listeners, that method also
 * replaces a null HirerName, Branch, Executive or AgreementNo with an empty value. Nothing here
 * derives one value from another, so callers must keep related amounts and the paired string and
 * DateTime dates consistent themselves.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace CalneRio.FinMgmtModel
{
    public class AgrementsStatusHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as the moment of construction, time of day included; DateAsString later drops the
        /// time part.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Reference fields start as fresh empty instances, so a binding such as Branch.SomeField
        /// has an object to read before real data is loaded.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private PartyMstData hirerName = new PartyMstData();
        private string agreementNo = string.Empty;
        private string remarks = string.Empty;
        private string financeDate = string.Empty;
        private string finalPaymentDate = string.Empty;
        /// <summary>
        /// Amounts start at zero. LoanAmount, AmountPaid and BalanceAmount are not calculated from
        /// each other anywhere in this class.
        /// </summary>
        private decimal amountGiven = default(decimal);
        private decimal interestRate = default(decimal);
        private Int32 installments = default(Int32);
        private decimal loanAmount = default(decimal);
        private decimal interest = default(decimal);
        private decimal emi = default(decimal);
        private decimal amountPaid = default(decimal);
        private decimal balanceAmount = default(decimal);
        private CommonMstData executive = new CommonMstData();
        private decimal penaltiesOrCharges = default(decimal);
        /// <summary>
        /// This is a public field, not a property, so replacing the instance raises no
        /// PropertyChanged and bound views are not told about it.
        /// </summary>
        public AutoFinanceInsuranceDetailsData InsuranceDetailsData = new AutoFinanceInsuranceDetailsData();
        private Int32 noOfEmiPaid = default(Int32);
        private MstType agreementStatus = new MstType();
        private string lastVNo = string.Empty;
        private Int32 manualVoucher = default(Int32);
        private decimal totalAmount = default(decimal);
        private Int64 agreementTransId = default(Int64);
        /// <summary>
        /// These DateTime values sit beside the string FinanceDate and FinalPaymentDate properties,
        /// and setting one of a pair never updates the other.
        /// </summary>
        private DateTime financeDates = DateTime.Now;
        private DateTime finalPaymentDates = DateTime.Now;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when there are no subscribers or the name is null or empty. In that case
        /// the null replacement below is skipped too, and a property set to null stays null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty((propertyName)))
                {
                    // Listeners are notified first, so they see the null value before it is
                    // replaced.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // The names are compared as plain strings, so a property renamed in its setter
                    // without changing this text loses its null replacement.
                    if (propertyName == "HirerName")
                    {
                        if (HirerName == null)
                        {
                            // Assigning through the property re-enters this method with the same
                            // name. For example, HirerName = null raises one event with null, then
                            // sets new PartyMstData(), which raises a second event. The recursion
                            // ends because the value is no longer null.
                            HirerName = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "AgreementNo")
                    {
                        if (AgreementNo == null)
                        {
                            // Same two-event sequence as above, but the empty value is
                            // string.Empty.
                            AgreementNo = string.Empty;
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                }
            }
        }
        public Int64 AgreementTransId
        {
            get { return agreementTransId; }
            set
            {
                // Setters make no equality check, so assigning the current value still raises
                // PropertyChanged. That holds for every notifying property in this class.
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

        public Int32 ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }

        /// <summary>
        /// These three are auto-properties: setting them raises no notification. VoucherSeries and
        /// VoucherSeriesNo also start as null, unlike the string fields above, which start empty.
        /// </summary>
        public string VoucherSeries { get; set; }
        public Int32 VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        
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
            get { return agreementStatus; }
            set
            {
                agreementStatus = value;
                FirePropertyChanged("AgreementStatus");
            }
        }
        public Int32 NoOfEmiPaid
        {
            get { return noOfEmiPaid; }
            set
            {
                noOfEmiPaid = value;
                FirePropertyChanged("NoOfEmiPaid");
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
        /// Read-only and computed from Date in the yyyy-MM-dd pattern with the time removed.
        /// Changing Date raises only "Date", so a binding on DateAsString is not refreshed by that
        /// event.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return Date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// A null assigned here is swapped for an empty PartyMstData only when a listener is
        /// attached (see FirePropertyChanged).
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
        /// <summary>
        /// A null assigned here becomes string.Empty only when a listener is attached. Remarks,
        /// FinanceDate and the other string setters have no such replacement.
        /// </summary>
        public string AgreementNo
        {
            get { return agreementNo; }
            set
            {
                agreementNo = value;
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
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        public DateTime FinanceDates 
        {
            get { return financeDates; }
            set
            {
                financeDates = value;
                FirePropertyChanged("FinanceDates");
            }
        }

        public DateTime FinalPaymentDates
        {
            get { return finalPaymentDates; }
            set
            {
                finalPaymentDates = value;
                FirePropertyChanged("FinalPaymentDates");
            }
        }

        /// <summary>
        /// Kept as text independently of FinanceDates. No parsing or formatting links the two.
        /// </summary>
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

        /// <summary>
        /// Any Int32 is stored unchecked; zero or negative counts are not rejected here.
        /// </summary>
        public Int32 Installments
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
        /// <summary>
        /// Stored as given. Nothing here computes it from LoanAmount, Interest or Installments.
        /// </summary>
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
        /// <summary>
        /// Not recalculated when AmountPaid or PenaltiesOrCharges change; the caller must set it.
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
        /// A null assigned here is swapped for an empty CommonMstData only when a listener is
        /// attached.
        /// </summary>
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
        /// Stored independently and does not add to TotalAmount or BalanceAmount.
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
    }
}
