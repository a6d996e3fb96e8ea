/*
 * Holds one row of a barcode-wise stock movement report, exposed as bindable properties. Its
 * fields are descriptive strings (location, product, category, barcode, account, batch, HSN,
 * manufacture and expiry dates), a from/to date pair, and decimal quantity and value columns.
 * Every settable property stores its value and then raises PropertyChanged with its own name
 * through FirePropertyChanged, so a bound view refreshes after each assignment. No property
 * computes closing stock or net from the others; callers must set each figure directly.
 */
namespace PrivoLia.ReportsModel
{
    using System;
    using System.ComponentModel;

    public class BarcodeWiseStockMovement : INotifyPropertyChanged
    {
        string location = string.Empty;
        string product = string.Empty;
        string productCategory = string.Empty;
        string barcode = string.Empty;
        string account = string.Empty;
        /// <summary>
        /// Both dates start as the moment of construction, time of day included, so a fresh
        /// instance has a range running from today to today.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;

        /// <summary>
        /// These values are kept as plain strings rather than DateTime or a number, so no format is
        /// enforced, and each starts empty.
        /// </summary>
        string mfdDate = string.Empty;
        string hSN = string.Empty;
        string expiryDate = string.Empty;
        string batchNo = string.Empty;

        /// <summary>
        /// Every quantity starts at zero. No setter checks the sign or consistency of these values,
        /// so closing stock is not forced to equal opening plus inward movements minus outward
        /// ones.
        /// </summary>
        decimal openingQty = decimal.Zero;
        decimal purchasesQty = decimal.Zero;
        decimal transferInQty = decimal.Zero;
        decimal salesReturnQty = decimal.Zero;
        decimal salesQty = decimal.Zero;
        decimal transferOutQty = decimal.Zero;
        decimal purchaseReturnQty = decimal.Zero;
        decimal closingStockQty = decimal.Zero;
        decimal net = decimal.Zero;
        decimal purchaseValue = decimal.Zero;

        /// <summary>
        /// Each setter raises the notification on every assignment, even when the value is
        /// unchanged. The string passed must match the property name exactly, or bindings will not
        /// update; renaming a property means editing its literal too.
        /// </summary>
        public decimal PurchaseValue
        {
            get { return purchaseValue; }
            set
            {
                purchaseValue = value;
                FirePropertyChanged("PurchaseValue");
            }
        }
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }
        public decimal ClosingStockQty
        {
            get { return closingStockQty; }
            set
            {
                closingStockQty = value;
                FirePropertyChanged("ClosingStockQty");
            }
        }
        public decimal PurchaseReturnQty
        {
            get { return purchaseReturnQty; }
            set
            {
                purchaseReturnQty = value;
                FirePropertyChanged("PurchaseReturnQty");
            }
        }
        public decimal TransferOutQty
        {
            get { return transferOutQty; }
            set
            {
                transferOutQty = value;
                FirePropertyChanged("TransferOutQty");
            }
        }
        public decimal SalesQty
        {
            get { return salesQty; }
            set
            {
                salesQty = value;
                FirePropertyChanged("SalesQty");
            }
        }
        public decimal SalesReturnQty
        {
            get { return salesReturnQty; }
            set
            {
                salesReturnQty = value;
                FirePropertyChanged("SalesReturnQty");
            }
        }
        public decimal TransferInQty
        {
            get { return transferInQty; }
            set
            {
                transferInQty = value;
                FirePropertyChanged("TransferInQty");
            }
        }
        public decimal PurchasesQty
        {
            get { return purchasesQty; }
            set
            {
                purchasesQty = value;
                FirePropertyChanged("PurchasesQty");
            }
        }
        public decimal OpeningQty
        {
            get { return openingQty; }
            set
            {
                openingQty = value;
                FirePropertyChanged("OpeningQty");
            }
        }
        public string BatchNo
        {
            get { return batchNo; }
            set
            {
                batchNo = value;
                FirePropertyChanged("BatchNo");
            }
        }
        public string ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }
        public string HSN
        {
            get { return hSN; }
            set
            {
                hSN = value;
                FirePropertyChanged("HSN");
            }
        }
        public string MfdDate
        {
            get { return mfdDate; }
            set
            {
                mfdDate = value;
                FirePropertyChanged("MfdDate");
            }
        }

        /// <summary>
        /// This value is recomputed from FromDate on every read and drops the time of day, so any
        /// moment within one day gives the same string. Setting FromDate raises a notification only
        /// for "FromDate", not for this property, so a binding to this string will not refresh by
        /// itself.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }

        }

        /// <summary>
        /// Like the from-date string, this is derived on every read and gets no change notification
        /// of its own when ToDate is set.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }

        }
        /// <summary>
        /// Nothing here checks that ToDate is on or after FromDate; any order is accepted.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }
        public string Account
        {
            get { return account; }
            set
            {
                account = value;
                FirePropertyChanged("Account");
            }
        }

        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }
        public string ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
                FirePropertyChanged("ProductCategory");
            }
        }
        public string Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }
        public string Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }
        /// <summary>
        /// This event is raised by FirePropertyChanged; it stays null until a handler subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        
        /// <summary>
        /// Raises the event only when at least one handler is attached and the name is non-empty. A
        /// null or empty name is skipped instead of being sent as an "all properties changed"
        /// signal. The sender passed to handlers is always this instance.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) if (!string.IsNullOrEmpty(propertyName)) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
