/*
 * Holds one row of a day-end closing report as plain mutable values for display or binding. Each
 * property reads and writes its own field. Only IsUserWise, FromDate, ToDate and IsBold also raise
 * PropertyChanged through FireProperyChanged, so listeners learn of changes to those four alone.
 * The date strings are computed on each read, while AmountAsString is stored apart from Amount and
 * is never updated by it.
 */
using System.ComponentModel;
using System;
using System.ComponentModel.Design;
using BrivaVio;

namespace PrivoLia
{
    public class DayEndClosingReportData : INotifyPropertyChanged 
    {
        string particulars = string.Empty;
        string detail = string.Empty;
        /// <summary>
        /// Both dates start as the moment the object is built, so a range that is never set spans a
        /// single instant.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        decimal amount = 0;
        /// <summary>
        /// Kept separately from amount: setting Amount to 12.5 leaves this text empty until a
        /// caller sets it as well.
        /// </summary>
        string amountAsString = string.Empty;
        int coupon = 0;
        bool isBold = false;
        int card = 0;
        int isUserWise = 0;
        long userId = 0;
        int isRefund = 0;
        public int IsRefund { get { return isRefund; } set { isRefund = value; } }
        public long UserId { get { return userId; } set { userId = value; } }
        public int IsUserWise { get { return isUserWise; } set { isUserWise = value; FireProperyChanged("IsUserWise"); } }
        public string Particulars { get { return particulars; } set { particulars = value; } }
        public string Detail { get { return detail; } set { detail = value; } }
        public decimal Amount { get { return amount; } set { amount = value; } }
        public string AmountAsString
        {
            get
            {
                return amountAsString;
            }
            set
            {
                amountAsString = value;
            }
        }
        /// <summary>
        /// Formatted from the field on each get, so it follows FromDate, but no change event is
        /// raised under this name.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return fromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return toDate.ToString("yyyy-MM-dd"); } }
        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FireProperyChanged("FromDate"); } }
        public DateTime ToDate { get { return toDate; } set { toDate = value; FireProperyChanged("ToDate"); }}
        public int Coupon { get { return coupon; } set { coupon = value; } }
        public int Card { get { return card; } set { card = value; } }
        public bool IsBold { get { return isBold; } set { isBold = value; FireProperyChanged("IsBold"); } }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Returns without doing anything when no handler is attached or the name is null or empty;
        /// otherwise it passes this object as the sender.
        /// </summary>
        void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (string.IsNullOrEmpty(propertyName))
                    return;
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
