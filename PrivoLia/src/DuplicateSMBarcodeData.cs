/*
 * Holds one selectable row of barcode details (product, quantity, rates, MRP, expiry and codes)
 * for binding to a view. Most setters store the value and then call FirePropertyChanged with the
 * property's own name, so PropertyChanged listeners learn of each change. Product and Barcode are
 * plain stored values and raise nothing. The expiry date is kept once and exposed through several
 * read-only text formats.
 */
using System;

namespace PrivoLia
{
    public class DuplicateSMBarcodeData : System.ComponentModel.INotifyPropertyChanged
    {
        private bool select = false;
        private PrivoLia.ItemMstData product = new PrivoLia.ItemMstData();
        string barcode = string.Empty;
        decimal qty = new decimal();
        decimal salesRate = new decimal();
        decimal salesDiscount = new decimal();
        /// <summary>
        /// Starts from the session's default date rather than DateTime's zero value, so the
        /// formatted expiry getters return that date's text until ExpiryDate is set.
        /// </summary>
        DateTime expiryDate = TalleTor.Constants.LoginUserSession._defaultDate;
        decimal mrp = new decimal();
        /// <summary>
        /// Stored independently of expiryDate: setting ExpiryDate leaves this text unchanged, and
        /// setting this text leaves the date unchanged.
        /// </summary>
        string expiryDateString = string.Empty;
        string enCode = string.Empty;
        string pluCode = string.Empty;
        decimal availQty = new decimal();
        public String PLUCode
        {
            get
            {
                return pluCode;
            }
            set
            {
                pluCode = value;
                FirePropertyChanged("PLUCode");
            }
        }
        public decimal AvailQty
        {
            get
            {
                return availQty;
            }
            set
            {
                availQty = value;
                FirePropertyChanged("AvailQty");
            }
        }
        public String ENCode
        {
            get
            {
                return enCode;
            }
            set
            {
                enCode = value;
                FirePropertyChanged("ENCode");
            }
        }
        public String ExpiryDateString
        {
            get
            {
                return expiryDateString;
            }
            set
            {
                expiryDateString = value;
                FirePropertyChanged("ExpiryDateString");
            }
        }
        public decimal MRP
        {
            get
            {
                return mrp;
            }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }
        public DateTime ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                expiryDate = value;
                // Only the "ExpiryDate" name is raised, so listeners are not told that the
                // formatted getters below now return different text.
                FirePropertyChanged("ExpiryDate");
            }
        }
        /// <summary>
        /// Gives the same year-month-day text as ExpiryDateAsyyyyMMdd, while the next two put day
        /// first and month first, each joined with literal hyphens.
        /// </summary>
        public String ExpiryDateAsString
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }
        public String ExpiryDateAsddMMyyyy
        {
            get { return expiryDate.ToString("dd-MM-yyyy"); }
        }
        public String ExpiryDateAsMMddyyyy
        {
            get { return expiryDate.ToString("MM-dd-yyyy"); }
        }
        public String ExpiryDateAsyyyyMMdd
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }
        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; FirePropertyChanged("SalesRate"); }
        }
        public decimal SalesDiscount
        {
            get { return salesDiscount; }
            set { salesDiscount = value; FirePropertyChanged("SalesDiscount"); }
        }
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }
        public bool Select
        {
            get { return select; }
            set { select = value; FirePropertyChanged("Select"); }
        }
        /// <summary>
        /// Setting Product or Barcode raises no notification, so bound views only see new values
        /// when they read the row again.
        /// </summary>
        public PrivoLia.ItemMstData Product
        {
            get { return product; }
            set { product = value; }
        }
        public String Barcode
        {
            get { return barcode; }
            set { barcode = value; }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name only when a handler is attached and the name
        /// is non-empty; a null or empty name is dropped rather than passed on as an all-properties
        /// change.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                if (!string.IsNullOrEmpty(propertyName))
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

}
