/*
 * Holds one bindable row with a voucher series, an int voucher number, voucher text, a date kept
 * as text, a Select flag and a Hold flag. Each property setter raises PropertyChanged through
 * FirePropertyChanges, which does nothing when no handler is attached. The public saveClicked and
 * okClicked fields raise no event.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class SMHoldedTransactionsData:INotifyPropertyChanged
    {
        private string voucherSeries = string.Empty;
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }
        private int voucherNo = 0;
        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }
        private string voucher = string.Empty;
        public string Voucher
        {
            get { return voucher; }
            set
            {
                voucher = value;
                FirePropertyChanges("Voucher");
            }
        }
        private int select = 0;
        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanges("Select");
            }
        }
        /// <summary>
        /// Hold starts at 1 while Select starts at 0, so a new row has Hold set and Select cleared.
        /// </summary>
        private int hold =1;
        public int Hold
        {
            get { return hold; }
            set
            {
                hold=value;
                FirePropertyChanges("Hold");
            }
        }
        private string voucherDate = string.Empty;
        public string VoucherDate
        {
            get { return voucherDate; }
            set
            {
                voucherDate = value;
                FirePropertyChanges("VoucherDate");
            }
        }

        /// <summary>
        /// Plain fields that callers read and write directly; changing them notifies no listener.
        /// </summary>
        public bool saveClicked = false;
        public bool okClicked = false;


        public SMHoldedTransactionsData()
        { }

        /// <summary>
        /// Skips the event when the name is null or empty and runs no follow-up logic after raising
        /// it.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (null != PropertyChanged)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
