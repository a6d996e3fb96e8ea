/*
 * Holds one daily finance agreement for data binding: the branch, executive, agent, member, hirer
 * and account references, the hirer's contact details, the amounts and interest figures, and
 * several dates. Most setters store the value and then call FirePropertyChanged, which raises
 * PropertyChanged and then applies fix-ups. After HirerName or Branch is set to null, it puts a
 * fresh empty object back. After Installments changes, it recomputes FinalPaymentDate from
 * FinanceDate. The fix-ups run only while at least one handler is attached. The yyyy-MM-dd string
 * properties are read-only views of the DateTime values.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.FinMgmtModel
{
    public class DailyFinanceAgrementData : INotifyPropertyChanged
    {

        #region INofify
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged and then runs the fix-ups for a few property names, so
        /// subscribers are told about the new value before any correction is applied. A null or
        /// empty name raises nothing and triggers no fix-up.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // The fix-ups sit inside this check. With no subscriber attached, a null HirerName or
            // Branch stays null and FinalPaymentDate is not recomputed when Installments changes.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {

                    // For a null HirerName or Branch, handlers first see the null value here, then
                    // get a second notification when the replacement below goes back through the
                    // setter.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "HirerName")
                    {
                        // Assigning through the property re-enters its setter and fires
                        // "HirerName" again. On that pass the value is no longer null, so the
                        // recursion stops after one level.
                        if (this.HirerName == null)
                            this.HirerName = new CommonMstData();
                    }
                    else if (propertyName == "Branch")
                    {
                        // Same one-level re-entry as HirerName: the assignment goes through the
                        // Branch setter, which notifies again with a non-null value.
                        if (Branch == null)
                            Branch = new PartyMstData();
                    }
                    else if (propertyName == "Installments")
                    {
                        // The first installment counts as falling on the finance date, so the last
                        // one is installments-1 months later. For example, a finance date of 15
                        // Jan with 3 installments gives AddMonths(2), which is 15 Mar. AddMonths
                        // clamps to month end, so 31 Jan with 2 installments gives 28 or 29 Feb.
                        // Zero or negative counts use the finance date itself. Setting
                        // FinalPaymentDate raises its own notification.
                        if(installments>0)
                            FinalPaymentDate = financeDate.AddMonths(installments-1);
                        else
                            FinalPaymentDate = financeDate;
                    }


                }
            }
        }
        #endregion
        
        #region Private Variables
        /// <summary>
        /// The DateTime defaults carry the time of day at which the object was built, not midnight.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Reference fields start as empty objects, so bindings to nested members find a value on a
        /// new instance. The setters still accept null, and only HirerName and Branch are restored
        /// afterwards.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData executive = new CommonMstData();
        private string agreementNo = string.Empty;
        private CommonMstData agent = new CommonMstData();
        private PartyMstData interestAccount = new PartyMstData();
        private PartyMstData paymentAccount = new PartyMstData();
        private DateTime installmentdate = DateTime.Now;
        private CommonMstData member = new CommonMstData();
        private CommonMstData financeType = new CommonMstData();
        private CommonMstData hirerName = new CommonMstData();
        private int age = 0;
        private string fatherName = string.Empty;
        private string firmName = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string pin = string.Empty;
        private string phone = string.Empty;
        private string mobile = string.Empty;
        /// <summary>
        /// The string date fields are independent of financeDate and financeDueDate, and nothing
        /// here keeps them in step.
        /// </summary>
        private string strFinanceDate = string.Empty;
        private string strFinanceDueDate = string.Empty;
        private string businessType = string.Empty;
        private decimal balanceAmount = new decimal(0);
        private decimal paidAmount = new decimal(0);
        private string imagePath = string.Empty;
        private string altMobile = string.Empty;
        private decimal amountGiven = new decimal(0);
        private decimal billValue = new decimal(0);
        private decimal payment = new decimal(0);
        private decimal totalAmountGiven = new decimal(0);
        private decimal totalAmount = new decimal(0);
        private decimal principalAmount = new decimal(0);
        private decimal interestRate = new decimal(0);
        private int installments = 0;
        private decimal interest = new decimal(0);
        private decimal paidInterest = new decimal(0);
        private decimal totalInterest = new decimal(0);
        private decimal totalPaidInterest = new decimal(0);
        private PartyMstData financeAccount = new PartyMstData();
        /// <summary>
        /// FinalPaymentDate is computed from this field, so its value when Installments is set
        /// decides the result.
        /// </summary>
        private DateTime financeDate = DateTime.Now;
        private DateTime financeDueDate = DateTime.Now;
        private DateTime finalPaymentDate = DateTime.Now;
        private string remarks = string.Empty;
        private string lineInfo = string.Empty;
        private string lastVNo = string.Empty;
        private string currentFinanceDate = string.Empty;
        private long againestTransId = 0;
        private string address3 = string.Empty;

        #endregion

        #region public properties

        /// <summary>
        /// Stores the value and raises a "LastVNo" notification; nothing else depends on it here.
        /// </summary>
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo"); }
        }

        /// <summary>
        /// gets or sets the image path
        /// </summary>
        public string ImagePath
        {
            get { return imagePath; }
            // No notification is raised, so a bound view does not refresh when this is set from
            // code.
            set { imagePath = value; }
        }

        /// <summary>
        /// gets or sets the date
        /// </summary>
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
        /// This property is computed and raises no notification of its own. A view bound to it does
        /// not update when Date changes unless it is rebound.
        /// </summary>
        public string DateAsString
        {
            get { return Date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Reads the installmentdate field directly, in the same yyyy-MM-dd form as the other date
        /// strings.
        /// </summary>
        public string InstallmentDateAsyyyyMMdd
        {
            get { return installmentdate.ToString("yyyy-MM-dd"); }
        }
        public string StrFinanceDate
        {
            get { return strFinanceDate; }
            set { strFinanceDate = value; FirePropertyChanged("StrFinanceDate"); }
        }
        public string CurrentFinanceDate
        {
            get { return currentFinanceDate; }
            set { currentFinanceDate = value; FirePropertyChanged("CurrentFinanceDate"); }
        }
        public string StrFinanceDueDate
        {
            get { return strFinanceDueDate; }
            set { strFinanceDueDate = value; FirePropertyChanged("StrFinanceDueDate"); }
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

        /// <summary>
        /// Independent of FinanceDate: the FinalPaymentDate calculation does not use this value.
        /// </summary>
        public DateTime Installmentdate
        {
            get { return installmentdate; }
            set
            {
                installmentdate = value;
                FirePropertyChanged("Installmentdate");
            }
        }

        /// <summary>
        /// gets or sets the branch
        /// </summary>
        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                // Setting null here is undone by FirePropertyChanged, but only when a handler is
                // attached.
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        /// <summary>
        /// gets or sets the executive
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
        /// gets or sets the agreement number
        /// </summary>
        public string AgreementNo
        {
            get { return agreementNo; }
            set
            {
                // Any string is accepted, including null or a duplicate number; no check is made
                // here.
                agreementNo = value;
                FirePropertyChanged("AgreementNo");
            }
        }

        public long AgainestTransId
        {
            get { return againestTransId; }
            set
            {
                againestTransId = value;
                FirePropertyChanged("AgainestTransId");
            }
        }
        /// <summary>
        /// gets or sets the agent
        /// </summary>
        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }

        /// <summary>
        /// gets or sets the member
        /// </summary>
        public CommonMstData Member
        {
            get { return member; }
            set
            {
                member = value;
                FirePropertyChanged("Member");
            }
        }
        /// <summary>
        /// Gets or sets the finance type
        /// </summary>
        public CommonMstData FinanceType
        {
            get { return financeType; }
            set
            {
                financeType = value;
                FirePropertyChanged("FinanceType");
            }
        }
        /// <summary>
        /// gets or set for hirer name
        /// </summary>
        public CommonMstData HirerName
        {
            get { return hirerName; }
            set
            {
                // A null value is replaced with an empty CommonMstData once the notification runs
                // with a subscriber present.
                hirerName = value;
                FirePropertyChanged("HirerName");
            }
        }
        public int Age
        {
            get { return age; }
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }
        }
        /// <summary>
        /// gets or sets the principal amount
        /// </summary>
        public decimal PrincipalAmount
        {
            get { return principalAmount; }
            set
            {
                // The principal amount raises no notification, unlike the other amounts, so bound
                // views are not told of changes.
                principalAmount = value;
            }
        }
        /// <summary>
        /// gets or sets the paid amount
        /// </summary>
        public decimal PaidAmount
        {
            get { return paidAmount; }
            set { paidAmount = value; FirePropertyChanged("PaidAmount"); }
        }

        /// <summary>
        /// TotalAmount and the other totals are plain stored values. None of them is computed from
        /// PrincipalAmount, InterestRate or the paid amounts in this class.
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; FirePropertyChanged("TotalAmount"); }
        }

        public decimal Payment
        {
            get { return payment; }
            set { payment = value; FirePropertyChanged("Payment"); }
        }
        /// <summary>
        /// gets or sets the paid interest amount
        /// </summary>
        public decimal PaidInterest
        {
            get { return paidInterest; }
            set { paidInterest = value; FirePropertyChanged("PaidInterest"); }
        }

        public decimal TotalPaidInterest
        {
            get { return totalPaidInterest; }
            set { totalPaidInterest = value; FirePropertyChanged("TotalPaidInterest"); }
        }
        /// <summary>
        /// gets or sets the father name
        /// </summary>
        public string FatherName
        {
            get { return fatherName; }
            set
            {
                fatherName = value;
                FirePropertyChanged("FatherName");
            }
        }

        public string FirmName
        {
            get { return firmName; }
            set { firmName = value; FirePropertyChanged("FirmName"); }
        }

        /// <summary>
        /// Gets and sets the first address
        /// </summary>
        public string Address1
        {
            get { return address1; }
            set { address1 = value; FirePropertyChanged("Address1"); }
        }

        /// <summary>
        /// Gets and sets the second address
        /// </summary>
        public string Address2
        {
            get { return address2; }
            set { address2 = value; FirePropertyChanged("Address2"); }
        }

        public string Address3
        {
            get { return address3; }
            set { address3 = value; FirePropertyChanged("Address3"); }
        }

        public string City
        {
            get { return city; }
            set { city = value; FirePropertyChanged("City"); }
        }
        public string PIN
        {
            get { return pin; }
            set { pin = value; FirePropertyChanged("PIN"); }
        }

        public string Phone
        {
            get { return phone; }
            set { phone = value; FirePropertyChanged("Phone"); }
        }
        public string BusinessType
        {
            get { return businessType; }
            set { businessType = value; FirePropertyChanged("BusinessType"); }
        }
        public decimal AmountGiven
        {
            get { return amountGiven; }
            set { amountGiven = value; FirePropertyChanged("AmountGiven"); }
        }

        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FirePropertyChanged("BillValue"); }
        }

        public decimal TotalAmountGiven
        {
            get { return totalAmountGiven; }
            set { totalAmountGiven = value; FirePropertyChanged("TotalAmountGiven"); }
        }

        /// <summary>
        /// The rate is stored as given. Interest and TotalInterest are not derived from it here.
        /// </summary>
        public decimal InterestRate
        {
            get { return interestRate; }
            set { interestRate = value; FirePropertyChanged("InterestRate"); }
        }

        public decimal TotalInterest
        {
            get { return totalInterest; }
            set { totalInterest = value; FirePropertyChanged("TotalInterest"); }
        }

        public decimal Interest
        {
            get { return interest; }
            set { interest = value; FirePropertyChanged("Interest"); }
        }
        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set { balanceAmount = value; FirePropertyChanged("BalanceAmount"); }
        }
        /// <summary>
        /// Setting Installments, even to the same value, recomputes FinalPaymentDate through
        /// FirePropertyChanged when a handler is attached.
        /// </summary>
        public int Installments
        {
            get { return installments; }
            // The field is assigned before the notification, so the fix-up reads the new count.
            set { installments = value; FirePropertyChanged("Installments"); }
        }
        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; FirePropertyChanged("Mobile"); }
        }
        public string AltMobile
        {
            get { return altMobile; }
            set { altMobile = value; FirePropertyChanged("AltMobile"); }
        }
        public PartyMstData InterestAccount
        {
            get { return interestAccount; }
            set { interestAccount = value; FirePropertyChanged("InterestAccount"); }
        }

        public PartyMstData FinanceAccount
        {
            get { return financeAccount; }
            set { financeAccount = value; FirePropertyChanged("FinanceAccount"); }
        }

        /// <summary>
        /// gets or sets the finance date
        /// </summary>
        public DateTime FinanceDate
        {
            get { return financeDate; }
            // Changing FinanceDate does not recompute FinalPaymentDate. Set Installments after
            // FinanceDate to get a matching final date.
            set { financeDate = value; FirePropertyChanged("FinanceDate"); }
        }
        /// <summary>
        /// gets or sets the finance due date
        /// </summary>
        public DateTime FinanceDueDate
        {
            get { return financeDueDate; }
            set { financeDueDate = value; FirePropertyChanged("FinanceDueDate"); }
        }
        /// <summary>
        /// A read-only view of FinanceDate with no notification of its own, like the other AsString
        /// properties.
        /// </summary>
        public string FinanceDateAsString
        {
            get { return FinanceDate.ToString("yyyy-MM-dd"); }
        }
        public string FinanceDueDateAsString
        {
            get { return FinanceDueDate.ToString("yyyy-MM-dd"); }
        }

        public DateTime FinalPaymentDate
        {
            get { return finalPaymentDate; }
            // Can be set directly, but the next Installments change (with a subscriber attached)
            // overwrites it with the computed date.
            set { finalPaymentDate = value; FirePropertyChanged("FinalPaymentDate"); }
        }
        public string FinalPaymentDateAsString
        {
            // Formats whatever FinalPaymentDate currently holds, whether computed or set directly.
            get { return FinalPaymentDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// gets or sets the remarks
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            // Like the other string properties, null is accepted and stored as is, replacing the
            // empty-string default.
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        /// <summary>
        /// The voucher auto-properties raise no notifications. The string ones start as null rather
        /// than empty, unlike the backed string fields above, and VoucherNo starts at zero.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        
        #endregion

    }
}
