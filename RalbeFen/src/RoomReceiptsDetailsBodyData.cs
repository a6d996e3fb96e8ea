/*
 * Holds one receipt row's values: a date kept as text, a voucher number, an RNo string and a
 * decimal amount, plus a helper that raises PropertyChanged for a named property.
 */
namespace RalbeFen
{

    using System;
    using System.ComponentModel;

    public class RoomReceiptsDetailsBodyData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        /// <summary>
        /// String fields start empty rather than null, so readers get empty text before any value
        /// is set.
        /// </summary>
        string date = string.Empty;
        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        string rNo = string.Empty;
        public string RNo
        {
            get { return rNo; }
            set { rNo = value; }
        }
        /// <summary>
        /// Amount starts at zero and the setter accepts any decimal, negatives included.
        /// </summary>
        decimal amount = 0M;
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is neither null nor
        /// empty; otherwise the call does nothing.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
