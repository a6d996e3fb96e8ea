using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// One row of the bill-wise party statement, and the report's party and date range (the summary
    /// row). Debit, credit and their forward (brought forward) amounts are summed by the view model,
    /// which writes the running balance as text.
    /// </summary>
    public class BillWisePartyStatementData : INotifyPropertyChanged
    {
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private CommonMstData party = new CommonMstData();
        private string date = string.Empty;
        private string voucherNo = string.Empty;
        private decimal forwardDebit = decimal.Zero;
        private decimal forwardCredit = decimal.Zero;
        private decimal forwardDebitInCC = decimal.Zero;
        private decimal forwardCreditInCC = decimal.Zero;
        private decimal debit = decimal.Zero;
        private decimal credit = decimal.Zero;
        private decimal debitInCC = decimal.Zero;
        private decimal creditInCC = decimal.Zero;
        private string balance = string.Empty;
        private string balanceInCC = string.Empty;

        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }

        public CommonMstData Party
        {
            get { return party; }
            set { party = value; FirePropertyChanged("Party"); }
        }

        public string Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }

        public decimal ForwardDebit
        {
            get { return forwardDebit; }
            set { forwardDebit = value; FirePropertyChanged("ForwardDebit"); }
        }

        public decimal ForwardCredit
        {
            get { return forwardCredit; }
            set { forwardCredit = value; FirePropertyChanged("ForwardCredit"); }
        }

        public decimal ForwardDebitInCC
        {
            get { return forwardDebitInCC; }
            set { forwardDebitInCC = value; FirePropertyChanged("ForwardDebitInCC"); }
        }

        public decimal ForwardCreditInCC
        {
            get { return forwardCreditInCC; }
            set { forwardCreditInCC = value; FirePropertyChanged("ForwardCreditInCC"); }
        }

        public decimal Debit
        {
            get { return debit; }
            set { debit = value; FirePropertyChanged("Debit"); }
        }

        public decimal Credit
        {
            get { return credit; }
            set { credit = value; FirePropertyChanged("Credit"); }
        }

        public decimal DebitInCC
        {
            get { return debitInCC; }
            set { debitInCC = value; FirePropertyChanged("DebitInCC"); }
        }

        public decimal CreditInCC
        {
            get { return creditInCC; }
            set { creditInCC = value; FirePropertyChanged("CreditInCC"); }
        }

        public string Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        public string BalanceInCC
        {
            get { return balanceInCC; }
            set { balanceInCC = value; FirePropertyChanged("BalanceInCC"); }
        }

        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }

        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
