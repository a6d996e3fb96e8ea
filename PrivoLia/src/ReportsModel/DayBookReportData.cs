namespace PrivoLia.ReportsModel
{
    using TalleTor.Constants;
    using System;
    using System.ComponentModel;

    /// <summary>
    /// One row of the day book reports (day book, day-wise day book, day-wise bank book), filled
    /// by attribute name from the columns the report returns; the summary row holds the filter.
    /// </summary>
    public class DayBookReportData : INotifyPropertyChanged
    {
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private CommonMstData hAccount;
        private string date = string.Empty;
        private string voucherNo = string.Empty;
        private decimal debit, credit, debitInCC, creditInCC, exchangeRate;
        private string balance = string.Empty;
        private string balanceInCC = string.Empty;
        private bool isBold;
        private int isGroup, isAccount;
        private CommonMstData hGroup;
        private bool isAccoountBold;

        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FirePropertyChanged("FromDate"); } }
        public DateTime ToDate { get { return toDate; } set { toDate = value; FirePropertyChanged("ToDate"); } }
        public string FromDateAsyyyyMMdd { get { return fromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return toDate.ToString("yyyy-MM-dd"); } }
        public CommonMstData HAccount { get { return hAccount; } set { hAccount = value; FirePropertyChanged("HAccount"); } }
        public string Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        public string VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public decimal Debit { get { return debit; } set { debit = value; FirePropertyChanged("Debit"); } }
        public decimal Credit { get { return credit; } set { credit = value; FirePropertyChanged("Credit"); } }
        public decimal DebitInCC { get { return debitInCC; } set { debitInCC = value; FirePropertyChanged("DebitInCC"); } }
        public decimal CreditInCC { get { return creditInCC; } set { creditInCC = value; FirePropertyChanged("CreditInCC"); } }
        public decimal ExchangeRate { get { return exchangeRate; } set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); } }
        public string Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        public string BalanceInCC { get { return balanceInCC; } set { balanceInCC = value; FirePropertyChanged("BalanceInCC"); } }
        public bool IsBold { get { return isBold; } set { isBold = value; FirePropertyChanged("IsBold"); } }
        // The ledger with all accounts: the filter's group or accounts choice and group, and an
        // account's heading row.
        public int IsGroup { get { return isGroup; } set { isGroup = value; FirePropertyChanged("IsGroup"); } }
        public int IsAccount { get { return isAccount; } set { isAccount = value; FirePropertyChanged("IsAccount"); } }
        public CommonMstData HGroup { get { return hGroup; } set { hGroup = value; FirePropertyChanged("HGroup"); } }
        public bool IsAccoountBold { get { return isAccoountBold; } set { isAccoountBold = value; FirePropertyChanged("IsAccoountBold"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
