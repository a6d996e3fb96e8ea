/*
 * Holds a product value, a date range, user and timestamp strings and three decimal amounts as
 * values a UI can bind to. Every setter stores its value and then calls FirePropertyChanged with
 * its own property name, so PropertyChanged fires on each assignment, even one that repeats the
 * current value. The two AsyyyyMMdd properties are read-only views, recomputed from FromDate and
 * ToDate on each read. There is no constructor or validation, so an instance starts from the field
 * initializers and keeps whatever callers assign.
 */
using System;
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Has no constructor, so a new instance starts from the field initializers at the bottom: both
    /// dates at the moment of construction, strings empty, amounts zero and Product set to a new
    /// CommonMstData().
    /// </summary>
    public class ProductsMasterHistoryData : INotifyPropertyChanged
    {
        #region Public Properties
        /// <summary>
        /// Product starts as a new CommonMstData() rather than unset. ProductId is kept in its own
        /// field and is not derived from Product, so the two can disagree unless callers set both.
        /// </summary>
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }
        /// <summary>
        /// FromDate and ToDate are stored independently, and neither setter checks that FromDate is
        /// on or before ToDate, so an inverted range is kept exactly as given.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
                FirePropertyChanged("UserName");
            }
        }
        public string UserId
        {
            get
            {
                return userId;
            }
            set
            {
                userId = value;
                FirePropertyChanged("UserId");
            }
        }
        /// <summary>
        /// Date and Time are plain strings with no parsing or format check, unlike the DateTime
        /// range above. Assigning null stores null and replaces the empty-string default.
        /// </summary>
        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        public string Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
                FirePropertyChanged("Time");
            }
        }
        /// <summary>
        /// MRP, SalesRate and PRate are independent decimals: none is computed from another, and no
        /// setter rejects zero or negative amounts.
        /// </summary>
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
        public decimal SalesRate
        {
            get
            {
                return salesRate;
            }
            set
            {
                salesRate = value;
                FirePropertyChanged("SalesRate");
            }
        }
        public decimal PRate
        {
            get
            {
                return pRate;
            }
            set
            {
                pRate = value;
                FirePropertyChanged("PRate");
            }
        }
        public string ProductId
        {
            get
            {
                return productId;
            }
            set
            {
                productId = value;
                FirePropertyChanged("ProductId");
            }
        }

        /// <summary>
        /// Rebuilt from FromDate on every read, so it always matches the current value. It raises
        /// no event of its own, because a change to FromDate is announced only under the name
        /// FromDate. MM and dd are zero-padded, so month 3 becomes 03, and the hyphens are literal.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }
        #endregion Public Properties
        #region INotifyPropertyChanged Members Region

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached, and drops a null or empty name instead of
        /// sending it. WPF bindings read an empty name as "all properties changed", so that
        /// broadcast never starts here. Handlers run synchronously on the setter's thread before
        /// the setter returns.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged Members Region

        #region Private and Protected Members
        /// <summary>
        /// Each DateTime.Now reads the local clock separately at construction, time of day
        /// included, so the two defaults can differ by a few ticks and neither is at midnight.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private CommonMstData product = new CommonMstData();
        private string userName = string.Empty;
        private string userId = string.Empty;
        private string date = string.Empty;
        private string time = string.Empty;
        private decimal mrp = 0;
        private decimal salesRate = 0;
        private decimal pRate = 0;
        private string productId = string.Empty;

        #endregion Private Protected Members
    }
}
