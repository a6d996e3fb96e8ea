/*
 * Describes one pending item in a selectable list: a voucher or bill reference with customer,
 * product, quantity and amount details, identified by PendingType, PendingId and TransId. Select,
 * Sequence, VoucherNo, Date, the customer and bill fields, Name, ContactNo and the amount, loan,
 * tenure and stone figures raise PropertyChanged through FirePropertyChanged on every set.
 * PendingType, PendingId, Product, ProductName, Qty, PendingBalanceQty, MenuItemId, TransId and
 * PatienId only store their values. Every field starts at false, zero, empty text or a new
 * CommonMstData.
 */
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    public class PendingsData: INotifyPropertyChanged
    {
        /// <summary>
        /// Starts false; notifies on every set, including a set to the current value, so bound
        /// views see each toggle.
        /// </summary>
        bool select = false;
        public bool Select
        {
            get { return select; }
            set { select = value;
            FirePropertyChanged("Select");
            }
        }

        int sequence = 0;
        public int Sequence
        {
            get { return sequence; }
            set { sequence = value;
            FirePropertyChanged("Sequence"); 
            }
        }

        string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value;
            FirePropertyChanged("VoucherNo");
            }
        }

        /// <summary>
        /// Kept as text rather than a DateTime, so it holds whatever format the caller supplies and
        /// no date checks happen here; RefBillDate below works the same way.
        /// </summary>
        string date=string.Empty;
        public string Date
        {
            get { return date; }
            set { date = value;
            FirePropertyChanged("Date");
            }
        }

        string customer = string.Empty;
        public string Customer
        {
            get { return customer; }
            set { customer = value;
            FirePropertyChanged("Customer");
            }
        }

        string customerGroup = string.Empty;
        public string CustomerGroup
        {
            get { return customerGroup; }
            set { customerGroup = value;
            FirePropertyChanged("CustomerGroup");
            }
        }

        /// <summary>
        /// PendingType and PendingId default to zero and do not notify, so changing them after a
        /// view has read them goes unreported.
        /// </summary>
        int pendingType = 0;
        public int PendingType
        {
            get { return pendingType; }
            set { pendingType = value; }
        }

        long pendingId = 0;
        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; }
        }

        string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value;
            FirePropertyChanged("RefBillNo");
            }
        }

        string refBillDate = string.Empty;
        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value;
            FirePropertyChanged("RefBillDate");
            }
        }

        /// <summary>
        /// Non-null from construction. ProductName is a separate string and is never filled in from
        /// Product here.
        /// </summary>
        CommonMstData product = new CommonMstData();
        public CommonMstData Product
        {
            get { return product; }
            set { product = value; }
        }

        string productName = string.Empty;
        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }

        decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; }
        }

        /// <summary>
        /// Stored apart from Qty; nothing here subtracts from Qty or checks that the balance stays
        /// within it.
        /// </summary>
        decimal pendingBalanceQty = 0;
        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set { pendingBalanceQty = value; }
        }

        /// <summary>
        /// MenuItemId defaults to zero and, like the quantities above, stores without notifying.
        /// </summary>
        int menuItemId = 0;
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; }
        }

        string name = string.Empty;
        public string Name
        {
            get { return name; }
            set { name = value;
            FirePropertyChanged("Name");
            }
        }

        string contactNo = string.Empty;
        public string ContactNo
        {
            get { return contactNo; }
            set { contactNo = value;
            FirePropertyChanged("ContactNo");
            }
        }

        /// <summary>
        /// Amount, LoanAmount, Tenure, StoneWeight and StoneCharge are independent notifying
        /// decimals; none is computed from another.
        /// </summary>
        decimal amount = 0;
        public decimal Amount
        {
            get { return amount; }
            set { amount = value;
            FirePropertyChanged("Amount");
            }
        }

        decimal loanAmount = 0;
        public decimal LoanAmount
        {
            get { return loanAmount; }
            set { loanAmount = value;
            FirePropertyChanged("LoanAmount");
            }
        }

        decimal tenure = 0;
        public decimal Tenure
        {
            get { return tenure; }
            set { tenure = value;
            FirePropertyChanged("Tenure");
            }
        }

        decimal stoneWeight = 0;
        public decimal StoneWeight
        {
            get { return stoneWeight; }
            set { stoneWeight = value;
            FirePropertyChanged("StoneWeight");
            }
        }

        decimal stoneCharge = 0;
        public decimal StoneCharge
        {
            get { return stoneCharge; }
            set { stoneCharge = value;
            FirePropertyChanged("StoneCharge");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nothing is raised when no handler is attached or when the name is null or empty. The
        /// callers pass literal names that must match the property names exactly.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) 
            {
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        #endregion

        /// <summary>The pending voucher's transaction, which the DMS pendings are selected by.</summary>
        public long TransId { get; set; }

        /// <summary>The patient of a pending medicine request.</summary>
        public string PatienId { get; set; }
    }
}
