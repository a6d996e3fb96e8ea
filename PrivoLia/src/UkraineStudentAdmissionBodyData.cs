using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One fee component line of an admission: the fee in its currency and in rupees, the amount
    /// paid and how, and what is still to be received; the summary row holds the column totals.
    /// </summary>
    public class UkraineStudentAdmissionBodyData : INotifyPropertyChanged
    {
        private CommonMstData academicYear = new CommonMstData();
        private CommonMstData feeComponent = new CommonMstData();
        private string currency = string.Empty;
        private decimal exchangeRate = decimal.Zero;
        private decimal feeAmt = decimal.Zero;
        private decimal feeAmtInRs = decimal.Zero;
        private decimal amt = decimal.Zero;
        private decimal receivedAmount = decimal.Zero;
        private decimal balance = decimal.Zero;
        private PartyMstData account = new PartyMstData();
        private string paymentDate = string.Empty;
        private string paymentMode = string.Empty;
        private PartyMstData paymentAccount = new PartyMstData();
        private string instrumentType = string.Empty;
        private string instrumentNo = string.Empty;
        private DateTime instrumentDate = DateTime.Now;
        private string instrumentDetails = string.Empty;
        private string lineInfo = string.Empty;

        public CommonMstData AcademicYear
        {
            get { return academicYear; }
            set { academicYear = value; FirePropertyChanged("AcademicYear"); }
        }

        public CommonMstData FeeComponent
        {
            get { return feeComponent; }
            set { feeComponent = value; FirePropertyChanged("FeeComponent"); }
        }

        public string Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanged("Currency"); }
        }

        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }

        public decimal FeeAmt
        {
            get { return feeAmt; }
            set { feeAmt = value; FirePropertyChanged("FeeAmt"); }
        }

        public decimal FeeAmtInRs
        {
            get { return feeAmtInRs; }
            set { feeAmtInRs = value; FirePropertyChanged("FeeAmtInRs"); }
        }

        public decimal Amt
        {
            get { return amt; }
            set { amt = value; FirePropertyChanged("Amt"); }
        }

        public decimal ReceivedAmount
        {
            get { return receivedAmount; }
            set { receivedAmount = value; FirePropertyChanged("ReceivedAmount"); }
        }

        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        public PartyMstData Account
        {
            get { return account; }
            set { account = value; FirePropertyChanged("Account"); }
        }

        public string PaymentDate
        {
            get { return paymentDate; }
            set { paymentDate = value; FirePropertyChanged("PaymentDate"); }
        }

        public string PaymentMode
        {
            get { return paymentMode; }
            set { paymentMode = value; FirePropertyChanged("PaymentMode"); }
        }

        public PartyMstData PaymentAccount
        {
            get { return paymentAccount; }
            set { paymentAccount = value; FirePropertyChanged("PaymentAccount"); }
        }

        public string InstrumentType
        {
            get { return instrumentType; }
            set { instrumentType = value; FirePropertyChanged("InstrumentType"); }
        }

        public string InstrumentNo
        {
            get { return instrumentNo; }
            set { instrumentNo = value; FirePropertyChanged("InstrumentNo"); }
        }

        public DateTime InstrumentDate
        {
            get { return instrumentDate; }
            set { instrumentDate = value; FirePropertyChanged("InstrumentDate"); }
        }

        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set { instrumentDetails = value; FirePropertyChanged("InstrumentDetails"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public string InstrumentDateAsString { get { return InstrumentDate.ToString("yyyy-MM-dd"); } }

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
