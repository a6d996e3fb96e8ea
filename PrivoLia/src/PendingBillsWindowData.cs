/*
 * Holds one row for a pending bills list: bill number, table number, waiter and bill value. Each
 * setter stores its value and raises PropertyChanged with its own name, without comparing to the
 * old value.
 */
using System.ComponentModel;
namespace PrivoLia
{
    public class PendingBillsWindowData : INotifyPropertyChanged
    {
        string billNo = string.Empty;
        public string BillNo
        {
            get
            {
                return this.billNo;
            }
            set
            {
                this.billNo = value;
                this.FirePropertyChanged("BillNo");
            }
        }

        string tableNo = string.Empty;
        public string TableNo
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

        string waiter = string.Empty;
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

        /// <summary>
        /// Starts at zero, and any decimal, including a negative one, is stored as given.
        /// </summary>
        decimal billValue = 0;
        public decimal BillValue
        {
            get
            {
                return this.billValue;
            }
            set
            {
                this.billValue = value;
                this.FirePropertyChanged("BillValue");
            }
        }


        #region Constructor
        public PendingBillsWindowData()
        {

        }
        #endregion Constructor

        #region FirePropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached and the name is non-empty.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion FirePropertyChanged
    }
}
