/*
 * Holds one row for an image-based kitchen display: a product with its image path, a KOT number
 * with its ordered, KOT, pending and cancelled quantities, and the table, transaction, split and
 * pending identifiers the row belongs to. Every property is backed by a private field. Each setter
 * stores the value as given and then passes the property's own name to FirePropertyChanged. No
 * setter validates, rounds or derives another property, so values are exactly what callers assign,
 * starting from zero or an empty string.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class ImageWiseKitchenDisplayData : INotifyPropertyChanged
    {
        #region Declarations
        /// <summary>
        /// String fields start as string.Empty rather than null, so a row that is read before it is
        /// filled gives empty text instead of null.
        /// </summary>
        private string productName = string.Empty;
        private long productId = 0;
        private string imagePath = string.Empty;
        /// <summary>
        /// Quantities are decimal, so fractional amounts such as 0.5 are kept exactly, without
        /// binary floating-point rounding.
        /// </summary>
        private decimal qty = 0;
        private string kotNo = string.Empty;
        private decimal kotQty = 0;
        private decimal pendingQty = 0;
        private decimal cancelQty = 0;
        private long tableId = 0;
        private string tableName = string.Empty;
        private long transId = 0;
        private int rNo = 0;
        private long splitId = 0;
        private long pendingId = 0;
        #endregion

        #region Properties
        public long SplitId
        {
            get { return splitId; }
            set
            {
                splitId = value;
                FirePropertyChanged("SplitId");
            }
        }

        public long ProductId
        {
            get { return productId; }
            set
            {
                productId = value;
                FirePropertyChanged("ProductId");
            }
        }

        public long TableId
        {
            get { return tableId; }
            set
            {
                tableId = value;
                FirePropertyChanged("TableId");
            }
        }

        public long TransId
        {
            get { return transId; }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }

        public string TableName
        {
            get { return tableName; }
            set
            {
                tableName = value;
                FirePropertyChanged("TableName");
            }
        }

        public int RNo
        {
            get { return rNo; }
            set
            {
                rNo = value;
                FirePropertyChanged("RNo");
            }
        }

        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }

        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        public string KOTNo
        {
            get { return kotNo; }
            set
            {
                kotNo = value;
                FirePropertyChanged("KOTNo");
            }
        }

        public decimal KOTQty
        {
            get { return kotQty; }
            set
            {
                kotQty = value;
                FirePropertyChanged("KOTQty");
            }
        }

        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }

        public decimal CancelQty
        {
            get { return cancelQty; }
            set
            {
                cancelQty = value;
                FirePropertyChanged("CancelQty");
            }
        }

        public string ProductName
        {
            get { return productName; }
            set
            {
                productName = value;
                FirePropertyChanged("ProductName");
            }
        }

        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }
        #endregion

        #region INotifyChange
        /// <summary>
        /// The empty anonymous delegate means the event is not null from construction onward.
        /// Outside code can only add or remove its own handlers, so the null check in
        /// FirePropertyChanged does not depend on anyone having subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// This is public, so code outside the class can call it with any name. The strings the
        /// setters pass match the property names exactly, including the capitalised KOTNo, KOTQty
        /// and RNo.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                }
            }
        }
        #endregion
    }
}
