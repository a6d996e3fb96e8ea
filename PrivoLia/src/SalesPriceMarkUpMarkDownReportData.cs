/*
 * Holds one line of a sales-price mark-up and mark-down report, together with the filter and
 * heading values around it: a date range, a menu item id, voucher parts, user, date and time text,
 * and five formula strings. Most members are plain fields behind get/set pairs and raise no change
 * notification. Only FromDate and ToDate go through FireProperyChanged. The two yyyy-MM-dd getters
 * read the date range through those properties.
 */
namespace PrivoLia
{
    using System;
    using System.ComponentModel;

    public class SalesPriceMarkUpMarkDownReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Product, price list, unit, effective-from, date and time are stored as display text
        /// rather than as references or DateTime values. Every string starts empty rather than
        /// null.
        /// </summary>
        private string effectiveFrom = string.Empty;
        private string product = string.Empty;
        private string priceList = string.Empty;
        private string unit = string.Empty;
        private decimal minRate = 0;
        private decimal maxRate = 0;
        private decimal rate = 0;
        private decimal discRate = 0;
        private decimal newMinRate = 0;
        private decimal newMaxRate = 0;
        private decimal newSRate = 0;
        private decimal newSDiscRate = 0;
        private decimal markUp = 0;
        private decimal markDown = 0;
        private int menuItemId = 0;
        /// <summary>
        /// Both ends default to DateTime.Now, read separately at creation. Until they are set, the
        /// two yyyy-MM-dd getters normally return the same day.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string vS = string.Empty;
        private string vN = string.Empty;
        private string voucherNo = string.Empty;
        private string userName = string.Empty;
        private string date = string.Empty;
        private string time = string.Empty;
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;

        public string Time
        {
            get { return time; }
            set { time = value; }
        }
        

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        

        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        

        public string VN
        {
            get { return vN; }
            set { vN = value; }
        }
        

        public string VS
        {
            get { return vS; }
            set { vS = value; }
        }
        

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        

        /// <summary>
        /// Formats through the FromDate property on each read, and the hyphens are literal. No
        /// notification is raised under this name, only "FromDate" when the date changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// One of only two setters in this class that notify. Binding targets of the other members
        /// are not told of later changes.
        /// </summary>
        public DateTime ToDate
        {
            get{ return toDate; }
            set{
                this.toDate = value;
                this.FireProperyChanged("ToDate");
            }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                this.fromDate = value;
                this.FireProperyChanged("FromDate");
            }
        }

        /// <summary>
        /// An auto-property with no backing field and no notification, like the plain members
        /// below.
        /// </summary>
        public int RNo { get; set; }

        public string EffectiveFrom
        {
            get { return effectiveFrom; }
            set { effectiveFrom = value; }
        }

        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value;}
        }

        public string Product
        {
            get { return product; }
            set { product = value; }
        }

        public string PriceList
        {
            get { return priceList; }
            set { priceList = value; }
        }

        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /// <summary>
        /// The rate, new-rate, mark-up and mark-down amounts below are plain stores with no
        /// validation or rounding, and they start at zero.
        /// </summary>
        public decimal MinRate
        {
            get { return minRate; }
            set { minRate = value; }
        }

        public decimal MaxRate
        {
            get { return maxRate; }
            set { maxRate = value; }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; }
        }

        public decimal NewMinRate
        {
            get { return newMinRate; }
            set { newMinRate = value; }
        }

        public decimal NewMaxRate
        {
            get { return newMaxRate; }
            set { newMaxRate = value; }
        }


        public decimal NewSRate
        {
            get { return newSRate; }
            set { newSRate = value; }
        }

        public decimal NewSDiscRate
        {
            get { return newSDiscRate; }
            set { newSDiscRate = value; }
        }

        public decimal MarkUp
        {
            get { return markUp; }
            set { markUp = value; }
        }

        public decimal MarkDown
        {
            get { return markDown; }
            set { markDown = value; }
        }

        

        /// <summary>
        /// Five free-form text slots, all starting empty; nothing in this class reads or fills
        /// them.
        /// </summary>
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; }
        }

        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; }
        }

        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; }
        }

        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value; }
        }

        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value; }
        }

        /// <summary>
        /// Empty, because every default comes from the field initialisers, which run before this
        /// body.
        /// </summary>
        public SalesPriceMarkUpMarkDownReportData()
        { }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty. Only
        /// the FromDate and ToDate setters call it.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
