/*
 * Holds the editable state of one daily-repayment loan agreement for data binding: party and
 * master references, contact details, amounts, dates and voucher numbering. Most setters store the
 * value and then call FirePropertyChanged. That method notifies subscribers and, only while
 * someone is subscribed, runs follow-up logic: a null HirerName or Branch is swapped for an empty
 * object, and a new Installments count recomputes FinalPaymentDate from the finance date field.
 * The AsString getters format the stored dates on each read and raise no notification of their
 * own. No setter validates input or keeps the amount fields consistent with each other.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace CalneRio.FinMgmtModel
{
    /// <summary>
    /// Bindable agreement for a daily-repayment loan. Account and master references start as empty
    /// objects and dates start at construction time, so an unsaved instance binds without null
    /// checks. VoucherSeries, VoucherSeriesNo and BaseData-style references not set here are the
    /// exceptions.
    /// </summary>
    public class DailyFinanceAgrementData:INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Every DateTime field defaults to DateTime.Now at construction, time of day included. The
        /// AsString properties drop the time part.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Each reference field gets its own new object per instance, so editing the default
        /// Branch, Agent or other reference of one agreement leaves every other instance's default
        /// untouched.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData executive = new CommonMstData();
        private string agreementNo = string.Empty;
        private CommonMstData agent = new CommonMstData();
        private PartyMstData interestAccount = new PartyMstData();
        private PartyMstData paymentAccount = new PartyMstData();
        /// <summary>
        /// Read only by Installmentdate and InstallmentDateAsyyyyMMdd. Setting Installments does
        /// not touch it, and nothing ties it to financeDate or finalPaymentDate.
        /// </summary>
        private DateTime installmentdate = DateTime.Now;
        private CommonMstData member = new CommonMstData();
        private CommonMstData financeType = new CommonMstData();
        private CommonMstData hirerName = new CommonMstData();
        /// <summary>
        /// The Age setter accepts any int, negatives included.
        /// </summary>
        private int age = 0;
        private string fatherName = string.Empty;
        private string firmName = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        /// <summary>
        /// Postal code, phone and mobile numbers are kept as text with no format or length check,
        /// so any string, including null, is stored as given.
        /// </summary>
        private string pin = string.Empty;
        private string phone = string.Empty;
        private string mobile = string.Empty;
        /// <summary>
        /// StrFinanceDate, StrFinanceDueDate and CurrentFinanceDate are plain strings stored as
        /// given. They are not derived from FinanceDate or FinanceDueDate, and nothing keeps them
        /// in step with those dates.
        /// </summary>
        private string strFinanceDate = string.Empty;
        private string strFinanceDueDate = string.Empty;
        
        private string businessType = string.Empty;
        /// <summary>
        /// The amount fields start at zero and each is stored on its own. For example, changing
        /// PaidAmount does not lower BalanceAmount, and nothing here adds Interest into
        /// TotalInterest.
        /// </summary>
        private decimal balanceAmount = 0;
        private decimal paidAmount = 0;
        /// <summary>
        /// ImagePath's setter raises no notification, so a bound view does not refresh when it
        /// changes.
        /// </summary>
        private string imagePath = string.Empty;
        private string altMobile = string.Empty;
        private decimal amountGiven = 0;
       
        private decimal billValue = 0;
        private decimal payment = 0;
        private decimal totalAmountGiven = 0;
        private decimal totalAmount = 0;
        /// <summary>
        /// Like ImagePath, PrincipalAmount's setter stores the value without notifying, so views
        /// bound to it show a change only when they re-read it.
        /// </summary>
        private decimal principalAmount = 0;
        /// <summary>
        /// The rate is stored as entered, and nothing in this class reads it. Whether it is a
        /// percentage or a fraction is left to callers.
        /// </summary>
        private decimal interestRate = 0;
        /// <summary>
        /// This is the only numeric field whose change drives a computation: through
        /// FirePropertyChanged it sets finalPaymentDate.
        /// </summary>
        private int installments = 0;
        private decimal interest = 0;
        private decimal paidInterest = 0;
        private decimal totalInterest = 0;
        private decimal totalPaidInterest = 0;
        private PartyMstData financeAccount = new PartyMstData();
        /// <summary>
        /// FirePropertyChanged reads this field directly when Installments changes, so its value at
        /// that moment fixes the final payment date.
        /// </summary>
        private DateTime financeDate = DateTime.Now;
        /// <summary>
        /// Independent of finalPaymentDate: the Installments logic neither reads nor writes the due
        /// date.
        /// </summary>
        private DateTime financeDueDate = DateTime.Now;
        /// <summary>
        /// Setting Installments recalculates this value (see FirePropertyChanged). A direct
        /// assignment holds only until the next Installments change.
        /// </summary>
        private DateTime finalPaymentDate = DateTime.Now;
        private string remarks = string.Empty;
        private string lineInfo = string.Empty;
        private string lastVNo = string.Empty;
        private string currentFinanceDate = string.Empty;
        private long againestTransId = 0;
        #endregion

        #region Properties

        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public string ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;
            }
        }
        /// <summary>
        /// Separate from FinanceDate. Changing Date affects neither FinanceDate nor
        /// FinalPaymentDate.
        /// </summary>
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
        /// Computed on every read. Setting Date notifies only "Date", so a view bound to
        /// DateAsString refreshes only if it re-reads for its own reasons. The same holds for every
        /// AsString property here.
        /// </summary>
        public string DateAsString
        {
            get
            {
                // The fixed yyyy-MM-dd layout is zero-padded, so these strings sort in date order.
                // The hyphens are literals and don't change with culture.
                return Date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Formats the field rather than the property, with the same result: a date on the 5th of
        /// March gives a string ending in -03-05. The custom format follows the current culture's
        /// calendar, so the year digits can differ under a culture whose default calendar is not
        /// Gregorian.
        /// </summary>
        public string InstallmentDateAsyyyyMMdd
        {
            get
            {
                return installmentdate.ToString("yyyy-MM-dd");
            }
        }
        public string StrFinanceDate
        {
            get
            {
                return strFinanceDate;
            }
            set
            {
                strFinanceDate = value;
                FirePropertyChanged("StrFinanceDate");
            }
        }
        public string CurrentFinanceDate
        {
            get
            {
                return currentFinanceDate;
            }
            set
            {
                currentFinanceDate = value;
                FirePropertyChanged("CurrentFinanceDate");
            }
        }
        public string StrFinanceDueDate
        {
            get
            {
                return strFinanceDueDate;
            }
            set
            {
                strFinanceDueDate = value;
                FirePropertyChanged("StrFinanceDueDate");
            }
        }
        /// <summary>
        /// Unlike Branch, this setter has no null replacement. Assigning null to PaymentAccount,
        /// InterestAccount or FinanceAccount leaves it null for later readers to handle.
        /// </summary>
        public PartyMstData PaymentAccount
        {
            get
            {
                return paymentAccount;
            }
            set
            {
                paymentAccount = value;
                FirePropertyChanged("PaymentAccount");
            }
        }
        /// <summary>
        /// This name differs from "Installments" only in its ending, and FirePropertyChanged
        /// compares names exactly, so setting Installmentdate never recomputes FinalPaymentDate.
        /// </summary>
        public DateTime Installmentdate
        {
            get
            {
                return installmentdate;
            }
            set
            {
                installmentdate = value;
                FirePropertyChanged("Installmentdate");
            }
        }
        /// <summary>
        /// Assigning null here gives an empty PartyMstData on the next read only while a
        /// PropertyChanged handler is attached.
        /// </summary>
        public PartyMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        /// <summary>
        /// Executive, Agent, Member and FinanceType keep a null assignment as null. Among the
        /// CommonMstData references, only HirerName is replaced.
        /// </summary>
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        /// <summary>
        /// AgreementNo is stored as given. Nothing here checks that it is non-empty or unique.
        /// </summary>
        public string AgreementNo
        {
            get
            {
                return agreementNo;
            }
            set
            {
                agreementNo = value;
                FirePropertyChanged("AgreementNo");
            }
        }
        public long AgainestTransId
        {
            get
            {
                return againestTransId;
            }
            set
            {
                againestTransId = value;
                FirePropertyChanged("AgainestTransId");
            }
        }
        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }

        public CommonMstData Member
        {
            get
            {
                return member;
            }
            set
            {
                member = value;
                FirePropertyChanged("Member");
            }
        }
        public CommonMstData FinanceType
        {
            get
            {
                return financeType;
            }
            set
            {
                financeType = value;
                FirePropertyChanged("FinanceType");
            }
        }
        public CommonMstData HirerName
        {
            get
            {
                return hirerName;
            }
            set
            {
                hirerName = value;
                FirePropertyChanged("HirerName");
            }
        }
        /// <summary>
        /// No range check: a negative or implausibly large age is stored and notified like any
        /// other value.
        /// </summary>
        public int Age
        {
            get
            {
                return age;
            }
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }
        }
        public decimal PrincipalAmount
        {
            get
            {
                return principalAmount;
            }
            set
            {
                principalAmount = value;
            }
        }

        /// <summary>
        /// PaidAmount and the other notifying amounts raise their event even when the new value
        /// equals the old one, since no setter compares values first.
        /// </summary>
        public decimal PaidAmount
        {
            get
            {
                return paidAmount;
            }
            set
            {
                paidAmount = value;
                FirePropertyChanged("PaidAmount");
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
        public decimal Payment
        {
            get
            {
                return payment;
            }
            set
            {
                payment = value;
                FirePropertyChanged("Payment");
            }
        }
        public decimal PaidInterest
        {
            get
            {
                return paidInterest;
            }
            set
            {
                paidInterest = value;
                FirePropertyChanged("PaidInterest");
            }
        }
        public decimal TotalPaidInterest
        {
            get
            {
                return totalPaidInterest;
            }
            set
            {
                totalPaidInterest = value;
                FirePropertyChanged("TotalPaidInterest");
            }
        }
        
        public string FatherName
        {
            get
            {
                return fatherName;
            }
            set
            {
                fatherName = value;
                FirePropertyChanged("FatherName");
            }
        }
        public string FirmName
        {
            get
            {
                return firmName;
            }
            set
            {
                firmName = value;
                FirePropertyChanged("FirmName");
            }
        }
        public string Address1
        {
            get
            {
                return address1;
            }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }
        public string Address2
        {
            get
            {
                return address2;
            }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }
        /// <summary>
        /// Declared among the properties rather than in the Fields region, but it starts empty like
        /// address1 and address2.
        /// </summary>
        private string address3 = string.Empty;
        public string Address3
        {
            get
            {
                return address3;
            }
            set
            {
                address3 = value;
                FirePropertyChanged("Address3");
            }
        }
        public string City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
        }
        public string PIN
        {
            get
            {
                return pin;
            }
            set
            {
                pin = value;
                FirePropertyChanged("PIN");
            }
        }
        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                phone = value;
                FirePropertyChanged("Phone");
            }
        }

        public string BusinessType
        {
            get
            {
                return businessType;
            }
            set
            {
                businessType = value;
                FirePropertyChanged("BusinessType");
            }
        }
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
        
        public decimal BillValue
        {
            get
            {
                return billValue;
            }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }
        /// <summary>
        /// Stored separately from AmountGiven. Nothing here sums individual AmountGiven values into
        /// this total.
        /// </summary>
        public decimal TotalAmountGiven
        {
            get
            {
                return totalAmountGiven;
            }
            set
            {
                totalAmountGiven = value;
                FirePropertyChanged("TotalAmountGiven");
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
        public decimal TotalInterest
        {
            get
            {
                return totalInterest;
            }
            set
            {
                totalInterest = value;
                FirePropertyChanged("TotalInterest");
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
        /// The setter has no equality check, so reassigning the same count still recomputes
        /// FinalPaymentDate. That recomputation overwrites any FinalPaymentDate set directly since
        /// the last change.
        /// </summary>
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
        public string Mobile
        {
            get
            {
                return mobile;
            }
            set
            {
                mobile = value;
                FirePropertyChanged("Mobile");
            }
        }
        public string AltMobile
        {
            get
            {
                return altMobile;
            }
            set
            {
                altMobile = value;
                FirePropertyChanged("AltMobile");
            }
        }

        public PartyMstData InterestAccount
        {
            get
            {
                return interestAccount;
            }
            set
            {
                interestAccount = value;
                FirePropertyChanged("InterestAccount");
            }
        }

        /// <summary>
        /// FinanceAccount's null handling matches PaymentAccount: nothing replaces a null.
        /// </summary>
        public PartyMstData FinanceAccount
        {
            get
            {
                return financeAccount;
            }
            set
            {
                financeAccount = value;
                FirePropertyChanged("FinanceAccount");
            }
        }
        /// <summary>
        /// FinanceDate keeps its time of day, and the final payment date copies that time too
        /// because AddMonths preserves it.
        /// </summary>
        public DateTime FinanceDate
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
        public DateTime FinanceDueDate
        {
            get
            {
                return financeDueDate;
            }
            set
            {
                financeDueDate = value;
                FirePropertyChanged("FinanceDueDate");
            }
        }
        /// <summary>
        /// Drops the time of day, so two finance dates on the same day give identical strings even
        /// if their times differ.
        /// </summary>
        public string FinanceDateAsString
        {
            get
            {
                return FinanceDate.ToString("yyyy-MM-dd");
            }
        }
        public string FinanceDueDateAsString
        {
            get
            {
                return FinanceDueDate.ToString("yyyy-MM-dd");
            }
        }

        public DateTime FinalPaymentDate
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
        /// <summary>
        /// Shows whatever FinalPaymentDate holds now, whether it was last recomputed from
        /// Installments or assigned directly.
        /// </summary>
        public string FinalPaymentDateAsString
        {
            get
            {
                return FinalPaymentDate.ToString("yyyy-MM-dd");
            }
        }
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// LineInfo and Remarks are free text, stored as given.
        /// </summary>
        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        /// <summary>
        /// These are auto-properties with no change notification. VoucherSeries and VoucherSeriesNo
        /// start null and VoucherNo starts at 0.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        #endregion

        #region DefaultPropertyChangedOperation
        /// <summary>
        /// Handlers run synchronously inside each setter, before the follow-up logic. A handler
        /// reacting to "Installments" that reads FinalPaymentDate still sees the old value. The new
        /// one arrives with the following "FinalPaymentDate" notification.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event is raised first, then side effects run for three names. All of this happens
        /// only when the name is non-empty and at least one handler is attached. Without a
        /// subscriber, a null HirerName or Branch stays null and FinalPaymentDate is not
        /// recalculated.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // Because subscribers are checked first, a record with no handlers skips every side
            // effect below, so its state depends on whether it is bound.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The field is already stored when handlers run. If a handler throws, the
                    // exception leaves through the setter, and the null replacement or date
                    // recomputation below does not happen.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Handlers first see the null value. The replacement then sets HirerName
                    // again, which fires a second notification with a non-null value, and the
                    // recursion stops there.
                    if (propertyName == "HirerName")
                    {
                        // Reads through the property getter, which returns the field just
                        // assigned.
                        if(HirerName==null)
                        {
                            // Goes through the setter so subscribers are told of the replacement.
                            // Assigning the field directly would leave bound views showing null.
                            HirerName = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        // Branch follows the same pattern: a null assignment becomes an empty
                        // PartyMstData after a second notification.
                        if(Branch==null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Installments")
                    {
                        // The first installment falls in the finance date's month, so the last one
                        // is installments - 1 months later. For example, 10 installments from the
                        // 15th of a month gives the 15th nine months on, and 1 installment gives
                        // the finance date itself. Zero or negative counts also give the finance
                        // date.
                        if (Installments > 0)
                        {
                           // This reads financeDate as it is at this moment. Setting FinanceDate
                           // afterwards does not move FinalPaymentDate, so set FinanceDate before
                           // Installments. AddMonths clamps to month end, so stepping from the
                           // 31st into a 30-day month lands on the 30th. It throws
                           // ArgumentOutOfRangeException for more than 120000 months or for a
                           // result past the DateTime range. The FinalPaymentDate notification
                           // comes back through this method but matches no branch.
                           FinalPaymentDate = financeDate.AddMonths(installments - 1);
                        }
                        else
                        {
                            // The time of day of financeDate is copied too, so FinalPaymentDate
                            // equals FinanceDate exactly.
                            FinalPaymentDate = financeDate;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
