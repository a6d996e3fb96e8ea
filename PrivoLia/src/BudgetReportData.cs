using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the expenditure report, filled by attribute name from the columns the report
    /// returns; the summary row holds the period.
    /// </summary>
    public class BudgetReportData : INotifyPropertyChanged
    {
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string stringAmountPaid = string.Empty;
        private decimal amountPaid;

        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FirePropertyChanged("FromDate"); } }
        public DateTime ToDate { get { return toDate; } set { toDate = value; FirePropertyChanged("ToDate"); } }
        public string FromDateAsyyyyMMdd { get { return fromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return toDate.ToString("yyyy-MM-dd"); } }
        public string StringAmountPaid { get { return stringAmountPaid; } set { stringAmountPaid = value; FirePropertyChanged("StringAmountPaid"); } }
        public decimal AmountPaid { get { return amountPaid; } set { amountPaid = value; FirePropertyChanged("AmountPaid"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
