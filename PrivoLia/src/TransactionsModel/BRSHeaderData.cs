/*
 * Holds the header values of a BRS entry: dates, branch and bank account parties, executive,
 * currency and exchange rate, voucher numbering and remarks. Every settable property except
 * VoucherSeriesNo raises PropertyChanged on assignment. FirePropertyChanged then replaces a null
 * Branch, BankAccount, Executive, Currency or ExchangeRateType with a new empty instance, but only
 * while a handler is attached. The read-only AsString properties give the matching dates as
 * yyyy-MM-dd text.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    public class BRSHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// All four dates default to the moment the object is constructed.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private DateTime asAtDate = DateTime.Now;
        private PartyMstData branch = new PartyMstData();
        private PartyMstData bankAccount = new PartyMstData();
        private CommonMstData executive = new CommonMstData();
        private string remarks = string.Empty;
        /// <summary>
        /// Starts at 1, while the other integer fields start at 0.
        /// </summary>
        private int isChecked = 1;
        private string lastVNo = string.Empty;
        private int manualVoucher = 0;
        private int voucherNo = 0;
        private string transactedUser = string.Empty;
        private string voucherSeriesNo = string.Empty;
        private int multiBr = 0;
        private CommonMstData currency = new CommonMstData();
        private CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Defaults to 1 rather than 0.
        /// </summary>
        private decimal exchangeRate = 1;
        private string voucherSeries = string.Empty;

        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanged("Currency"); }
        }
        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; FirePropertyChanged("ExchangeRateType"); }
        }
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }
        public int MultiBr
        {
            get { return multiBr; }
            set { multiBr = value; FirePropertyChanged("MultiBr"); }
        }
        public string TransactedUser
        {
            get { return transactedUser; }
            set { transactedUser = value; FirePropertyChanged("TransactedUser"); }
        }
        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; FirePropertyChanged("VoucherSeries"); }
        }
        /// <summary>
        /// Auto-property: it keeps its own storage and raises no PropertyChanged when set.
        /// </summary>
        public string VoucherSeriesNo { get; set; }
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set { manualVoucher = value; FirePropertyChanged("ManualVoucher"); }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo"); }
        }
        public int IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; FirePropertyChanged("IsChecked"); }
        }
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }
        public string DateAsString
        {
            // Computed from date on every read as four-digit year, two-digit month and two-digit
            // day, separated by hyphens. Setting Date raises only "Date", so listeners bound to
            // this text get no notification of their own.
            get { return date.ToString("yyyy-MM-dd"); }
        }
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }
        public string FromDateAsString
        {
            get { return fromDate.ToString("yyyy-MM-dd"); }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }
        public string ToDateAsString
        {
            get { return toDate.ToString("yyyy-MM-dd"); }
        }
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            set { asAtDate = value; FirePropertyChanged("AsAtDate"); }
        }
        public string AsAtDateAsString
        {
            get { return asAtDate.ToString("yyyy-MM-dd"); }
        }
        public PartyMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }
        public PartyMstData BankAccount
        {
            get { return bankAccount; }
            set { bankAccount = value; FirePropertyChanged("BankAccount"); }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }
        public BRSHeaderData() { }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event, then swaps a null value for a fresh object on the five reference
        /// properties. That assignment re-enters this method once, and the second pass stops
        /// because the value is no longer null. Listeners therefore see the same property name
        /// twice, first with null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // Without a subscriber, a null assigned to Branch or the other reference properties
            // stays null.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "BankAccount")
                    {
                        if (BankAccount == null)
                        {
                            BankAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        // Same null replacement as Currency above, producing a second
                        // ExchangeRateType notification.
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
