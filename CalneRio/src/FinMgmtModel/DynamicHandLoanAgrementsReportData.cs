/*
 * Carries the fields of one hand-loan agreement report record or filter: the date range, agreement
 * and menu identifiers, the hirer as a CommonMstData object, member contact details, and amount,
 * interest and payment figures. Only some setters announce changes; address, contact and several
 * amount fields change silently. Every announcing setter calls the private FireProperyChanged
 * helper. When a listener is attached, that helper also refills HirerName with a new CommonMstData
 * if it was set to null.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace CalneRio.FinMgmtModel
{
    public class DynamicHandLoanAgrementsReportData:INotifyPropertyChanged
    {
        #region Members and Properties
        /// <summary>
        /// Both ends of the range start at construction time and are not checked against each
        /// other.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        public System.DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }

        /// <summary>
        /// Recomputed from FromDate on each read as a hyphen-joined, zero-padded year, month and
        /// day. It is not announced when FromDate changes.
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
                FireProperyChanged("ToDate");
            }
        }

        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        private string date = string.Empty;
        public string Date { get { return date; } set { date = value; } }

        private string voucherNo = string.Empty;
        public string VoucherNo { get { return voucherNo; } set { voucherNo = value; } }


        private string branch = string.Empty;
        public string Branch { get { return branch; } set { branch = value; } }

        private string agreementNo = string.Empty;
        public string AgreementNo { get { return agreementNo; } set { agreementNo = value; FireProperyChanged("AgreementNo"); } }

        /// <summary>
        /// An int identifier that notifies. It starts at zero, and nothing here rejects zero or
        /// negative values.
        /// </summary>
        private int menuItemId = 0;
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; FireProperyChanged("MenuItemId"); }
        }
                
        /// <summary>
        /// Starts with a fresh CommonMstData, so a new instance returns an object rather than null.
        /// An assigned null is replaced only when a listener is attached.
        /// </summary>
        private CommonMstData hirerName = new CommonMstData();
        public CommonMstData HirerName { get { return hirerName; } set { hirerName = value; FireProperyChanged("HirerName"); } }

        private string member = string.Empty;
        public string Member { get { return member; } set { member = value; FireProperyChanged("Member"); } }

        private decimal age = default(decimal);
        public decimal Age { get { return age; } set { age = value; } }

        private string father = string.Empty;
        public string Father { get { return father; } set { father = value; } }

        private string firmName = string.Empty;
        public string FirmName { get { return firmName; } set { firmName = value; } }

        private string address1 = string.Empty;
        public string Address1 { get { return address1; } set { address1 = value; } }

        private string address2 = string.Empty;
        public string Address2 { get { return address2; } set { address2 = value; } }

        private string city = string.Empty;
        public string City { get { return city; } set { city = value; } }

        private string pin = string.Empty;
        public string Pin { get { return pin; } set { pin = value; } }

        private string mobile = string.Empty;
        public string Mobile { get { return mobile; } set { mobile = value; } }

        private string altMobile = string.Empty;
        public string AltMobile { get { return altMobile; } set { altMobile = value; } }

        private decimal totalAmount = default(decimal);
        public decimal TotalAmount {
            get { return totalAmount; } 
            set { 
                totalAmount = value;
                FireProperyChanged("TotalAmount");
            } }

        /// <summary>
        /// AmountGiven, InterestRate, InterestPayment and PaidInterest do not notify, while
        /// TotalAmount, Interest, Payment and PaidAmount do. No value is derived from another.
        /// </summary>
        private decimal amountGiven = default(decimal);
        public decimal AmountGiven { get { return amountGiven; } set { 
            amountGiven = value;
        } }

        private decimal interestRate = default(decimal);
        public decimal InterestRate { get { return interestRate; } set { interestRate = value; } }

        private string financeAccount = string.Empty;
        public string FinanceAccount { get { return financeAccount; } set { financeAccount = value; } }

        private string financeDate = string.Empty;
        public string FinanceDate { get { return financeDate; } set { financeDate = value; } }

        private string financeDueDate = string.Empty;
        public string FinanceDueDate { get { return financeDueDate; } set { financeDueDate = value; } }

        private string executive = string.Empty;
        public string Executive { get { return executive; } set { executive = value; } }

        private string remarks = string.Empty;
        public string Remarks { get { return remarks; } set { remarks = value; } }

        private decimal interest = default(decimal);
        public decimal Interest { get { return interest; } set { interest = value; FireProperyChanged("Interest"); } }

        private decimal payment = default(decimal);
        public decimal Payment { get { return payment; } set { payment = value; FireProperyChanged("Payment"); } }

        private decimal paidAmount = default(decimal);
        public decimal PaidAmount { get { return paidAmount; } set { paidAmount = value; FireProperyChanged("PaidAmount"); } }

        private string type = string.Empty;
        public string Type { get { return type; } set { type = value; } }

        private decimal interestPayment = default(decimal);
        public decimal InterestPayment { get { return interestPayment; } set { interestPayment = value; } }

        private decimal paidInterest = default(decimal);
        public decimal PaidInterest { get { return paidInterest; } set { paidInterest = value; } }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// With no listener attached the method returns at once, so setting HirerName to null
        /// leaves it null. With a listener, it first raises the event for the given name. Then, for
        /// HirerName only, it replaces a null value by assigning a new CommonMstData through the
        /// setter.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
                // Trace: assigning HirerName = null raises "HirerName" while the property is still
                // null. This check then assigns a new object, which re-enters the method and
                // raises "HirerName" a second time. On that pass HirerName is not null, so the
                // recursion stops after one extra call. Listeners therefore see two events and
                // must tolerate reading null during the first.
                if (propertyName == "HirerName")
                {
                    if (HirerName == null)
                    {
                        HirerName = new CommonMstData();
                    }
                }
            }
        }
    }
}
