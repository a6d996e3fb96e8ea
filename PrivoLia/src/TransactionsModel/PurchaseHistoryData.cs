/*
 * Holds one purchase history row as a bindable record: dates, voucher, branch, location, party,
 * product and MRP as text, with rate, quantity and gross as decimals. Every setter stores the
 * value and then raises PropertyChanged with that property's name, so bound views refresh. This
 * happens on each assignment, even when the new value equals the old one.
 */
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    public class PurchaseHistoryData : INotifyPropertyChanged
    {
        /// <summary>
        /// String fields start empty rather than null, so bindings show blank text before any
        /// assignment.
        /// </summary>
        private string date = string.Empty;
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }

        private string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        private string branch = string.Empty;
        public string Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        private string location = string.Empty;
        public string Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanges("Location");
            }
        }

        private string party = string.Empty;
        public string Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }

        private string product = string.Empty;
        public string Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }

        /// <summary>
        /// MRP is kept as text, while the amounts below are decimals.
        /// </summary>
        private string mrp = string.Empty;
        public string MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanges("MRP");
            }
        }

        private decimal rate = 0.0M;
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanges("Rate");
            }
        }

        private decimal qty = 0.0M;
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        /// <summary>
        /// Gross is stored as assigned; nothing here derives it from Rate and Qty, so any link
        /// between them is the caller's to keep.
        /// </summary>
        private decimal gross = 0.0M;
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }

        /// <summary>
        /// All fields keep their initial defaults until properties are set, for example through an
        /// object initializer.
        /// </summary>
        public PurchaseHistoryData()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is subscribed and a name is given; each name must
        /// match its property exactly for bindings to react.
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
    }
}
