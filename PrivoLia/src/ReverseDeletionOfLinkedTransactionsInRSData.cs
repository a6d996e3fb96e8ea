/*
 * Holds one row and the date filter for a screen that lists linked transactions for a deletion
 * step: transaction id and name, voucher fields, check-out voucher number, reference bill,
 * remarks, date, bill and deletion values, and an int select flag. From and to dates also have
 * yyyy-MM-dd string forms built on each read. Each setter stores its value and raises
 * PropertyChanged with its own name, with no validation and no comparison to the old value.
 */
using System;
using System.ComponentModel;
namespace PrivoLia
{
    public class ReverseDeletionOfLinkedTransactionsInRSData : INotifyPropertyChanged
    {
        /// <summary>
        /// DeletionValue and BillValue are independent; no rule here keeps one within the other.
        /// </summary>
        public decimal DeletionValue
        {
            get
            {
                return this.deletionValue;
            }
            set
            {
                this.deletionValue = value;
                this.FirePropertyChanged("DeletionValue");
            }
        }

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

        public string RefBillNo
        {
            get
            {
                return this.refBillNo;
            }
            set
            {
                this.refBillNo = value;
                this.FirePropertyChanged("RefBillNo");
            }
        }

        public string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
                this.FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// A plain string, separate from FromDate and ToDate, and never parsed or checked here.
        /// </summary>
        public string Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                this.FirePropertyChanged("Date");
            }
        }

        public DateTime FromDate
        {
            get
            {
                return this.fromDate;
            }
            set
            {
                this.fromDate = value;
                this.FirePropertyChanged("FromDate");
            }
        }

        /// <summary>
        /// Derived from FromDate on every read, dropping the time of day. Only "FromDate" is
        /// announced when the date changes, so a binding to this string is not told to refresh.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        public DateTime ToDate
        {
            get
            {
                return this.toDate;
            }
            set
            {
                this.toDate = value;
                this.FirePropertyChanged("ToDate");
            }
        }

        /// <summary>
        /// Works like FromDateAsyyyyMMdd, for ToDate. Nothing here checks that FromDate is on or
        /// before ToDate.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        public string CheckOutVNo
        {
            get
            {
                return this.checkOutVNo;
            }
            set
            {
                this.checkOutVNo = value;
                this.FirePropertyChanged("CheckOutVNo");
            }
        }

        #region Class Properties
        /// <summary>
        /// The select flag is an int, not a bool, and any int is stored.
        /// </summary>
        public int Select
        {
            get
            {
                return this.select;
            }
            set
            {
                this.select = value;
                this.FirePropertyChanged("Select");
            }
        }


        /// <summary>
        /// A 64-bit id, so values beyond the int range fit.
        /// </summary>
        public Int64 TransId
        {
            get
            {
                return this.transId;
            }
            set
            {
                this.transId = value;
                this.FirePropertyChanged("TransId");
            }
        }

        public string TransactionName
        {
            get
            {
                return this.transactionName;
            }
            set
            {
                this.transactionName = value;
                this.FirePropertyChanged("TransactionName");
            }
        }

        /// <summary>
        /// VoucherNo is a string while VNo is an int; nothing here builds one from the other, so
        /// callers keep them consistent.
        /// </summary>
        public string VoucherNo
        {
            get
            {
                return this.voucherNo;
            }
            set
            {
                this.voucherNo = value;
                this.FirePropertyChanged("VoucherNo");
            }
        }

        public string VS
        {
            get
            {
                return this.vs;
            }
            set
            {
                this.vs = value;
                this.FirePropertyChanged("VS");
            }
        }

        public int VNo
        {
            get
            {
                return this.vno;
            }
            set
            {
                this.vno = value;
                this.FirePropertyChanged("VNo");
            }
        }
        #endregion Class Properties



        string transactionName = string.Empty;
        string voucherNo = string.Empty;
        string vs = string.Empty;
        int vno = 0;
        Int64 transId = 0;
        int select = 0;
        string checkOutVNo = string.Empty;
        /// <summary>
        /// Both dates default to the moment of construction, time included, so a new filter covers
        /// that one day until changed.
        /// </summary>
        DateTime fromDate = System.DateTime.Now;
        DateTime toDate = System.DateTime.Now;
        string date = string.Empty;
        string refBillNo = string.Empty;
        string remarks = string.Empty;
        decimal billValue = 0;
        decimal deletionValue = 0;
        #region Constructor
        public ReverseDeletionOfLinkedTransactionsInRSData()
        {

        }
        #endregion Constructor

        #region FirePropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached and the name is non-empty; otherwise
        /// the call does nothing.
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
