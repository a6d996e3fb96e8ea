/*
 * Holds the inputs and one result row of a dead and loss stock report: a date range, two day
 * counts, a menu item id, and the voucher, product, quantity and value fields of a row, plus five
 * formula strings. Each property is a plain field wrapper with no validation or computation, so
 * every value, including each stock value, must be set by the caller. Two read-only properties
 * format the range dates as text, and a private helper raises PropertyChanged for a named
 * property.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class DeadAndLossStockReportData : INotifyPropertyChanged
    {
        #region============================Report Method Parameters====================
        /// <summary>
        /// FromDate and ToDate both default to the moment the object is built, so an unset range
        /// starts and ends on the same day.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; }
        }

        private DateTime toDate = DateTime.Now;
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; }
        }

        /// <summary>
        /// Both day counts and MenuItemId start at zero, and nothing here checks for negative or
        /// zero values.
        /// </summary>
        private int deadStockDays = 0;
        public int DeadStockDays
        {
            get { return deadStockDays; }
            set { deadStockDays = value; }
        }

        private int lossStockDays = 0;
        public int LossStockDays
        {
            get { return lossStockDays; }
            set { lossStockDays = value; }
        }

        private int menuItemId = 0;
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; }
        }

        private string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        /// <summary>
        /// Date and Time are free text with no link to FromDate or ToDate, and nothing parses or
        /// checks them.
        /// </summary>
        private string date = string.Empty;
        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        private string userName = string.Empty;
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        private string time = string.Empty;
        public string Time
        {
            get { return time; }
            set { time = value; }
        }

        private string supplier = string.Empty;
        public string Supplier
        {
            get { return supplier; }
            set { supplier = value; }
        }

        private string product = string.Empty;
        public string Product
        {
            get { return product; }
            set { product = value; }
        }

        private string barcode = string.Empty;
        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; }
        }

        /// <summary>
        /// Qty, Rate and the stock amounts below are independent decimals starting at zero, so
        /// DeadStockValue or LossStockValue are never derived from Qty times Rate here.
        /// </summary>
        private decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; }
        }

        private decimal rate = 0;
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        private decimal deadStock = 0;
        public decimal DeadStock
        {
            get { return deadStock; }
            set { deadStock = value; }
        }

        private decimal deadStockValue = 0;
        public decimal DeadStockValue
        {
            get { return deadStockValue; }
            set { deadStockValue = value; }
        }

        private decimal lossStock = 0;
        public decimal LossStock
        {
            get { return lossStock; }
            set { lossStock = value; }
        }

        private decimal lossStockValue = 0;
        public decimal LossStockValue
        {
            get { return lossStockValue; }
            set { lossStockValue = value; }
        }

        private decimal lossSales = 0;
        public decimal LossSales
        {
            get { return lossSales; }
            set { lossSales = value; }
        }

        /// <summary>
        /// The five formula strings start empty and are stored exactly as given, with no
        /// evaluation.
        /// </summary>
        private string formula1 = string.Empty;
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; }
        }

        private string formula2 = string.Empty;
        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; }
        }

        private string formula3 = string.Empty;
        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; }
        }

        private string formula4 = string.Empty;
        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value; }
        }

        private string formula5 = string.Empty;
        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value; }
        }
        #endregion=============================End Report Method Parameters==============

        #region===============CURD methods Required Data=========================

        /// <summary>
        /// The setter is declared before the getter, which has no effect on behaviour.
        /// </summary>
        private string partyGST = string.Empty;
        public string PartyGST
        {
            set { partyGST = value; }
            get { return partyGST; }
        }

        private string productHSN = string.Empty;
        public string ProductHSN
        {
            set { productHSN = value; }
            get { return productHSN; }
        }

        /// <summary>
        /// Drops the time of day and zero-pads month and day, so month 3 becomes "03"; both range
        /// endpoints use the same pattern.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }

        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }
        #endregion=============End CURD Data Region=======================
        #region========================Triggering Method =======================
        /// <summary>
        /// The event stays null until a handler subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void FireProperyChanged(string propertyName)
        {
            // Skips raising when no handler is attached, which would otherwise throw on invoking a
            // null delegate.
            if (PropertyChanged != null)
            {
                // An empty or null name is ignored, so this helper never sends the empty-name
                // signal that tells listeners every property changed.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
