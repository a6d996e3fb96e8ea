/*
 * Holds one pending KOT row for a window: KOT number, KOT user, table as a CommonMstData object
 * plus a table name, waiter, product, quantity and amount. Each setter stores its value and raises
 * PropertyChanged with its own name. FirePropertyChanged also replaces a null TableNo with a new
 * CommonMstData, but only when a listener is attached.
 */
using TalleTor.Constants;
using System.ComponentModel;
namespace PrivoLia
{
    public class PendingKOTWindowData : INotifyPropertyChanged
    {
        private string kotNo = string.Empty;
        public string KOTUser
        {
            get
            {
                return this.kotUser;
            }
            set
            {
                this.kotUser = value;
                this.FirePropertyChanged("KOTUser");
            }
        }


        /// <summary>
        /// Starts as a fresh instance, so TableNo is non-null on a new row.
        /// </summary>
        CommonMstData tableNo = new CommonMstData();
        /// <summary>
        /// Kept apart from TableNo; no code here copies the name from the table object or keeps the
        /// two in step.
        /// </summary>
        string tableName = string.Empty;
        string waiter = string.Empty;
        decimal amount = 0;
        string product = string.Empty;
        decimal qty = 0;
        string kotUser = string.Empty;
        public string Product
        {
            get
            {
                return this.product;
            }
            set
            {
                this.product = value;
                this.FirePropertyChanged("Product");
            }
        }

        public string TableName
        {
            get
            {
                return this.tableName;
            }
            set
            {
                this.tableName = value;
                this.FirePropertyChanged("TableName");
            }
        }

        public decimal Qty
        {
            get
            {
                return this.qty;
            }
            set
            {
                this.qty = value;
                this.FirePropertyChanged("Qty");
            }
        }

        public string KOTNo
        {
            get
            {
                return this.kotNo;
            }
            set
            {
                this.kotNo = value;
                this.FirePropertyChanged("KOTNo");
            }
        }

        public CommonMstData TableNo
        {
            get
            {
                return this.tableNo;
            }
            set
            {
                this.tableNo = value;
                this.FirePropertyChanged("TableNo");
            }
        }

        public string Waiter
        {
            get
            {
                return this.waiter;
            }
            set
            {
                this.waiter = value;
                this.FirePropertyChanged("Waiter");
            }
        }

        public decimal Amount
        {
            get
            {
                return this.amount;
            }
            set
            {
                this.amount = value;
                this.FirePropertyChanged("Amount");
            }
        }




        #region Constructor
        public PendingKOTWindowData()
        {

        }
        #endregion Constructor

        #region FirePropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached and the name is non-empty, and only
        /// then runs the TableNo null check below.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Trace with a listener attached and TableNo set to null: the field becomes
                    // null, "TableNo" is raised with null visible, then the setter assigns a new
                    // CommonMstData and "TableNo" is raised again with the non-null value, after
                    // which the check fails and the chain stops. With no listener, the null is
                    // stored and stays.
                    if (propertyName == "TableNo")
                    {
                        if (TableNo == null)
                        {
                            TableNo = new CommonMstData();
                        }
                    }
                }
            }
        }
        #endregion FirePropertyChanged
    }
}
