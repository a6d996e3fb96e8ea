using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One fee row of a fee collection: the student, the component, the amounts and how it is paid.
    /// </summary>
    public class UkraineFeeCollectionBodyData : INotifyPropertyChanged
    {
        private decimal _amount = decimal.Zero;
        private decimal _alreadyRecAmount = decimal.Zero;
        private decimal _feeAmountInRs = decimal.Zero;
        private PartyMstData _account = new PartyMstData();
        private string _paymentMode = string.Empty;
        private PartyMstData _paymentAccount = new PartyMstData();
        private CommonMstData _student = new CommonMstData();
        private CommonMstData _academicYear = new CommonMstData();
        private CommonMstData _feeComponent = new CommonMstData();
        private decimal _feeAmount = decimal.Zero;
        private string _instrumentType = string.Empty;
        private string _instrumentNo = string.Empty;
        private DateTime _instrumentDate = DateTime.Now;
        private string _instrumentDetails = string.Empty;
        private string _lineInfo = string.Empty;
        private string _currency = string.Empty;
        private decimal _exchangeRate = decimal.Zero;
        private string _enquiryNo = string.Empty;
        private decimal _balance = decimal.Zero;

        public decimal Amount { get { return _amount; } set { _amount = value; FirePropertyChanged("Amount"); } }
        public decimal AlreadyRecAmount { get { return _alreadyRecAmount; } set { _alreadyRecAmount = value; FirePropertyChanged("AlreadyRecAmount"); } }
        public decimal FeeAmountInRs { get { return _feeAmountInRs; } set { _feeAmountInRs = value; FirePropertyChanged("FeeAmountInRs"); } }
        public PartyMstData Account { get { return _account; } set { _account = value; FirePropertyChanged("Account"); } }
        public string PaymentMode { get { return _paymentMode; } set { _paymentMode = value; FirePropertyChanged("PaymentMode"); } }
        public PartyMstData PaymentAccount { get { return _paymentAccount; } set { _paymentAccount = value; FirePropertyChanged("PaymentAccount"); } }
        public CommonMstData Student { get { return _student; } set { _student = value; FirePropertyChanged("Student"); } }
        public CommonMstData AcademicYear { get { return _academicYear; } set { _academicYear = value; FirePropertyChanged("AcademicYear"); } }
        public CommonMstData FeeComponent { get { return _feeComponent; } set { _feeComponent = value; FirePropertyChanged("FeeComponent"); } }
        public decimal FeeAmount { get { return _feeAmount; } set { _feeAmount = value; FirePropertyChanged("FeeAmount"); } }
        public string InstrumentType { get { return _instrumentType; } set { _instrumentType = value; FirePropertyChanged("InstrumentType"); } }
        public string InstrumentNo { get { return _instrumentNo; } set { _instrumentNo = value; FirePropertyChanged("InstrumentNo"); } }
        public DateTime InstrumentDate { get { return _instrumentDate; } set { _instrumentDate = value; FirePropertyChanged("InstrumentDate"); } }
        public string InstrumentDetails { get { return _instrumentDetails; } set { _instrumentDetails = value; FirePropertyChanged("InstrumentDetails"); } }
        public string LineInfo { get { return _lineInfo; } set { _lineInfo = value; FirePropertyChanged("LineInfo"); } }
        public string Currency { get { return _currency; } set { _currency = value; FirePropertyChanged("Currency"); } }
        public decimal ExchangeRate { get { return _exchangeRate; } set { _exchangeRate = value; FirePropertyChanged("ExchangeRate"); } }
        public string EnquiryNo { get { return _enquiryNo; } set { _enquiryNo = value; FirePropertyChanged("EnquiryNo"); } }
        public decimal Balance { get { return _balance; } set { _balance = value; FirePropertyChanged("Balance"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
