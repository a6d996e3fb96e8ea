/*
 * Holds the fields of one held physical stock entry transaction as properties that notify
 * listeners. Each setter stores its value and then calls FirePropertyChanges with the property's
 * own name, which raises PropertyChanged. Hold starts at 1, and UnHold and Select start at 0. The
 * saveClicked and okClicked flags are plain public fields, so writing them raises no notification.
 */
using System.ComponentModel;

namespace PrivoLia.ToolsModel
{
    public class PhysicalStockEntryHoldedTransactionData : INotifyPropertyChanged
    {
        private string voucherSeries= string.Empty;
        private int voucherNo = 0;
        /// <summary>
        /// A public field, not a property, so listeners are not told when it changes.
        /// </summary>
        public bool saveClicked=false;
        private string voucher=string.Empty;
        private int select=0;
        /// <summary>
        /// The int flags hold, unHold and select are independent. Setting one does not update the
        /// others, so the caller must keep them consistent.
        /// </summary>
        private int hold=1;
        private int unHold=0;
        private string auditName = string.Empty;
        private string productGroup=string.Empty;
        private string product=string.Empty;
        private string brand=string.Empty;
        private string category=string.Empty;

        /// <summary>
        /// Like saveClicked, this is a bare field that raises no PropertyChanged.
        /// </summary>
        public bool okClicked=false;
        /// <summary>
        /// The date is kept as text and never parsed here, so any string is accepted.
        /// </summary>
        private string voucherDate=string.Empty;

        public string Category
        {
            get { return category; }
            set { category = value; FirePropertyChanges("Category"); }
        }

        public string Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanges("Brand"); }
        }

        public string Product
        {
            get { return product; }
            set { product = value; FirePropertyChanges("Product"); }
        }

        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanges("ProductGroup"); }
        }

        public string AuditName
        {
            get { return auditName; }
            set { auditName = value; FirePropertyChanges("AuditName"); }
        }

        public int UnHold
        {
            get { return unHold; }
            set { unHold = value; FirePropertyChanges("UnHold"); }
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
            get { return voucherDate; }
            set { voucherDate = value; FirePropertyChanges("VoucherDate"); }
        }

        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; FirePropertyChanges("VoucherSeries"); }
        }

        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanges("VoucherNo"); }
        }

        /// <summary>
        /// Raises PropertyChanged synchronously with this object as sender. It does nothing when no
        /// handler is attached or the name is null or empty. Setters call it even when the new
        /// value equals the old one, so setting Brand to "X" twice raises two events.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // Without this check, raising with no subscribers would throw NullReferenceException.
            if(this.PropertyChanged!=null)
            {
                if(string.IsNullOrEmpty(propertyName)==false)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
