/*
 * Bindable set of values: a date range, four int repost switches, a discount percentage, menu item
 * ids, voucher series and number text, a transaction id and a total. Setters store the value and
 * call FireProperyChanged. That method raises the event, keeps FinancialRepost and DiscountRepost
 * from both being 1, and replaces a null MenuItemData. Two read-only properties render the dates
 * as text.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.ToolsModel
{
    public class FinancialRepostingData : INotifyPropertyChanged
    {
        #region [ Variables ]
        private LandevelMenuItemData menuItemData = new LandevelMenuItemData();
        /// <summary>
        /// Both dates default to the moment the object is built, time of day included; the text
        /// forms below drop the time.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private int financialRepost = 0;
        private int discountRepost = 0;
        private decimal discPercentage = 0;
        private int select = 0;
        private int menuItemId = 0;
        private string tDate = string.Empty;
        private string vS = string.Empty;
        private string vN = string.Empty;
        private long transId = 0;
        private int baseMenuItemId = 0;
        private int transactionRepost = 0;
        private int cdLedgerRepost = 0;
        private decimal totalValue = 0;
        #endregion

        #region [ Public Properties ]
        public decimal TotalValue
        {
            get { return totalValue; }
            set { totalValue = value; FireProperyChanged("TotalValue"); }
        }
        public int CDLedgerRepost
        {
            get { return cdLedgerRepost; }
            set { cdLedgerRepost = value; FireProperyChanged("CDLedgerRepost"); }
        }
        public int TransactionRepost
        {
            get { return transactionRepost; }
            set { transactionRepost = value; FireProperyChanged("TransactionRepost"); }
        }
        public int BaseMenuItemId
        {
            get { return baseMenuItemId; }
            set { baseMenuItemId = value; FireProperyChanged("BaseMenuItemId"); }
        }
        public LandevelMenuItemData MenuItemData
        {
            get { return menuItemData; }
            set { menuItemData = value; FireProperyChanged("MenuItemData"); }
        }
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FireProperyChanged("FromDate"); }
        }
        /// <summary>
        /// Uses a custom pattern: four-digit year, then two-digit month and day joined by hyphens,
        /// so the ninth day of the third month ends in -03-09. No event names this property; it is
        /// recomputed on each read.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FireProperyChanged("ToDate"); }
        }
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }
        public int FinancialRepost
        {
            get { return financialRepost; }
            set { financialRepost = value; FireProperyChanged("FinancialRepost"); }
        }
        public int DiscountRepost
        {
            get { return discountRepost; }
            set { discountRepost = value; FireProperyChanged("DiscountRepost"); }
        }
        public decimal DiscPercentage
        {
            get { return discPercentage; }
            set { discPercentage = value; FireProperyChanged("DiscPercentage"); }
        }
        public string TDate
        {
            get { return tDate; }
            set { tDate = value; FireProperyChanged("TDate"); }
        }
        public int Select
        {
            get { return select; }
            set { select = value; FireProperyChanged("Select"); }
        }
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; FireProperyChanged("MenuItemId"); }
        }
        public string VS
        {
            get { return vS; }
            set { vS = value; FireProperyChanged("VS"); }
        }
        public string VN
        {
            get { return vN; }
            set { vN = value; FireProperyChanged("VN"); }
        }
        public Int64 TransId
        {
            get { return transId; }
            set { transId = value; FireProperyChanged("TransId"); }
        }
        #endregion

        #region [ PropertyChanged ]
        /// <summary>
        /// The empty delegate makes PropertyChanged non-null from the start, so the check in
        /// FireProperyChanged passes and the rules below run even with no outside subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Raises the event first, then applies rules for three names; any other name is only
        /// notified.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // A null MenuItemData is replaced with a new object. Setting FinancialRepost
                    // to 1 clears DiscountRepost, whose setter re-enters here, sees 0 and stops;
                    // the reverse holds too. Values other than 1, such as 2, clear nothing.
                    // Example: with DiscountRepost at 1, assigning FinancialRepost = 1 raises
                    // FinancialRepost, then DiscountRepost, and leaves 1 and 0.
                    if (propertyName.Equals("MenuItemData")) { if (MenuItemData == null) { MenuItemData = new LandevelMenuItemData(); } }                    
                    else if (propertyName.Equals("FinancialRepost")) { if(FinancialRepost.Equals(1)) DiscountRepost = 0; }
                    else if(propertyName.Equals("DiscountRepost")) { if(DiscountRepost.Equals(1)) FinancialRepost = 0; }
                }
            }
        }
        #endregion
    }
}
