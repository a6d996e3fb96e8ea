/*
 * Holds one row, or the filter values, of a shift listing report: a user and shift, a from/to date
 * range, a single bill's date, number and amount, and the shift's opening, cash and card sales,
 * returns and balance totals. Each property reads and writes its backing field directly, with no
 * validation, rounding or derived calculation, so every total is whatever the caller assigns. The
 * class implements INotifyPropertyChanged through a PropertyChanged event and a private helper
 * that raises it for a given property name.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ShiftsListingReportData : INotifyPropertyChanged
    {
        #region Private Variable...
        private int menuItemId = 0;
        private string user = string.Empty;
        private string shift = string.Empty;
        /// <summary>
        /// Both range bounds and BillDate default to DateTime.Now at construction, in local time
        /// and including the time of day, so a new instance spans a zero-length range until the
        /// caller sets them.
        /// </summary>
        private DateTime fromDate=DateTime.Now;
        private DateTime toDate=DateTime.Now;
        private DateTime billDate = DateTime.Now;
        private string billNo = string.Empty;
        /// <summary>
        /// new decimal() is 0m, so every amount starts at zero; an amount that was never set cannot
        /// be told apart from a real zero.
        /// </summary>
        private decimal billAmount = new decimal();
        private decimal openingBal = new decimal();
        private decimal cashSale = new decimal();
        private decimal cardSale = new decimal();
        private decimal salePlusOpening = new decimal();
        private decimal totalSaleReturns = new decimal();
        private decimal totalSales = new decimal();
        private decimal totalBalance = new decimal();
        private decimal returnCash = new decimal();
        private decimal returnCard = new decimal();
        private decimal userClosingBal = new decimal();
        #endregion

        #region Public Property...
        /// <summary>
        /// MenuItemId defaults to 0, and no range is checked when it is set.
        /// </summary>
        public int MenuItemId
        {
            get 
            {
                return this.menuItemId;
            }
            set 
            {
                this.menuItemId = value;
            }
        }
        public string User
        {
            get 
            {
                return this.user; 
            }
            set 
            {
                this.user = value; 
            }
        }
        public string Shift
        {
            get 
            {
                return this.shift;
            }
            set 
            {
                this.shift = value; 
            }
        }
        public DateTime FromDate 
        {
            get 
            {
                return this.fromDate;
            }
            set 
            {
                this.fromDate = value; 
            }
        }
        public DateTime ToDate 
        {
            get 
            {
                return this.toDate; 
            }
            set 
            {
                this.toDate = value; 
            }
        }
        public DateTime BillDate 
        {
            get 
            {
                return this.billDate; 
            }
            set 
            {
                this.billDate = value;
            }
        }
        public string BillNo
        {
            get 
            {
                return this.billNo;
            }
            set 
            {
                this.billNo = value; 
            }
        }
        public decimal BillAmount
        {
            get 
            {
                return this.billAmount;
            }
            set 
            {
                this.billAmount = value;
            }
        }
        public decimal OpeningBal
        {
            get 
            {
                return this.openingBal;
            }
            set 
            {
                this.openingBal = value; 
            }
        }
        public decimal CashSale
        {
            get 
            {
                return this.cashSale; 
            }
            set 
            {
                this.cashSale = value; 
            }
        }
        public decimal CardSale
        {
            get 
            {
                return this.cardSale;
            }
            set 
            {
                this.cardSale = value; 
            }
        }
        /// <summary>
        /// SalePlusOpening is not recomputed here from OpeningBal or the sale fields; it holds only
        /// what the caller last wrote.
        /// </summary>
        public decimal SalePlusOpening
        {
            get 
            {
                return this.salePlusOpening;
            }
            set 
            {
                this.salePlusOpening = value; 
            }
        }
        public decimal TotalSales
        {
            get 
            {
                return this.totalSales; 
            }
            set 
            {
                this.totalSales = value; 
            }
        }
        public decimal TotalSaleReturns
        {
            get 
            {
                return this.totalSaleReturns;
            }
            set 
            {
                this.totalSaleReturns = value; 
            }
        }
        /// <summary>
        /// TotalBalance is likewise independent of TotalSales and TotalSaleReturns, so updating
        /// those leaves this value unchanged.
        /// </summary>
        public decimal TotalBalance
        {
            get 
            {
                return this.totalBalance; 
            }
            set 
            {
                this.totalBalance = value; 
            }
        }
        /// <summary>
        /// ReturnCash and ReturnCard are stored apart from TotalSaleReturns, and nothing keeps
        /// their sum equal to it.
        /// </summary>
        public decimal ReturnCash
        {
            get 
            {
                return this.returnCash;
            }
            set 
            { 
                this.returnCash = value; 
            }
        }
        public decimal ReturnCard
        {
            get 
            { 
                return this.returnCard; 
            }
            set 
            {
                this.returnCard = value; 
            }
        }
        public decimal UserClosingBal
        {
            get 
            {
                return this.userClosingBal;
            }
            set 
            { 
                this.userClosingBal = value; 
            }
        }
        #endregion

        #region INotifyPropertyChanged Members..
        /// <summary>
        /// PropertyChanged stays null until a listener subscribes, and the helper below checks for
        /// that before raising it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method called for fires property changed event.
        /// </summary>
        /// <param name="propertyName"></param>
        void FireProperyChanged(string propertyName)
        {
            // Raising is skipped when nobody is subscribed or when the name is null or empty, so a
            // call with an empty name does nothing.
            if (this.PropertyChanged != null)
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The event carries this instance as the sender along with the given name, so
                    // listeners that match on names see a change only if the string equals the
                    // property name exactly.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
        }
        #endregion
    }
}
