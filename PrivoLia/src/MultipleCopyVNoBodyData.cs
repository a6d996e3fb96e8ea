/*
 * Holds a voucher date, a copy-voucher string and a transaction id as a bindable object. Each
 * setter stores its value first and then raises PropertyChanged with the property's name, and two
 * read-only properties format the date as text.
 */
using System;
using System.Drawing.Imaging;

namespace PrivoLia
{
    public class MultipleCopyVNoBodyData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to the local time at construction, not DateTime.MinValue.
        /// </summary>
        private DateTime voucherDate = DateTime.Now;
        private string copyVoucher = string.Empty;
        private long transId = 0;

        public DateTime VoucherDate { get { return voucherDate; } set { voucherDate = value; FirePropertyChanged("VoucherDate"); } }
        /// <summary>
        /// No change event is raised under this name; only VoucherDate is announced when the date
        /// is set.
        /// </summary>
        public string VoucherDateAsString { get { return voucherDate.ToString("yyyy-MM-dd"); } }
        public string VoucherDateAsddMMyyyy { get { return voucherDate.ToString("dd-MM-yyyy"); } }
        public string CopyVoucher { get { return copyVoucher; } set { copyVoucher = value; FirePropertyChanged("CopyVoucher"); } }
        public long TransId { get { return transId; } set { transId = value; FirePropertyChanged("TransId"); } }

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            // With no handler attached, nothing is raised; a null or empty name is also dropped.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}
