/*
 * Serves as a bindable row for a list of held vouchers. Each property setter stores its value and
 * raises PropertyChanged with its own name, so a bound view refreshes just that column. The two
 * public bool fields, saveClicked and okClicked, are plain fields and raise no notification when
 * set.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class HoldedTransactionsData : INotifyPropertyChanged
    {
        public int UnHold
        {
            get { return unHold; }
            set  { unHold = value; FirePropertyChanges("UnHold"); }
        }

        public int Hold
        {
            get { return hold; }
            set { hold = value; FirePropertyChanges("Hold"); }
        }

        public int Select
        {
            get { return select; }
            set { select = value; FirePropertyChanges("Select"); }
        }

        public string Voucher
        {
            get { return voucher; }
            set { voucher = value; FirePropertyChanges("Voucher"); }
        }

        public string VoucherDate
        {
            set { voucherDate = value; FirePropertyChanges("VoucherDate"); }
            get { return voucherDate; }            
        }

        public string VoucherSeries
        {
            get {return voucherSeries;}
        set { voucherSeries = value; FirePropertyChanges("VoucherSeries"); }
        }

        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanges("VoucherNo"); }            
        }
        string voucherSeries = string.Empty;
        int voucherNo = 0;
        public bool saveClicked = false;
        string voucher = string.Empty;
        int select = 0;
        /// <summary>
        /// Hold starts at 1 while Select and UnHold start at 0, so a new row is marked as held
        /// until a caller changes these values.
        /// </summary>
        int hold = 1;
        int unHold = 0;
        public bool okClicked = false;
        string voucherDate = string.Empty;

        public HoldedTransactionsData()
        {
        }

        /// <summary>
        /// The event is raised only when at least one handler is attached and the name is
        /// non-empty. With no handler, the setters still store their values but notify nothing.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
