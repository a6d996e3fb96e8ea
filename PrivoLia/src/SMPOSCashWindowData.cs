using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The amounts of the point of sale's cash window, taken from the bill's summary.
    /// </summary>
    public class SMPOSCashWindowData : INotifyPropertyChanged
    {
        private decimal _cash = decimal.Zero;
        private decimal _card = decimal.Zero;
        private decimal _balanceBillVaue = decimal.Zero;
        private decimal _billValue = decimal.Zero;
        private decimal _balance = decimal.Zero;
        private decimal _intermediateBalance = decimal.Zero;
        private string _customer = string.Empty;
        private string _mobileNo = string.Empty;
        private bool _cardChecked = false;
        private decimal _adjusted = decimal.Zero;
        private decimal _couponsAmount = decimal.Zero;
        private decimal _creditVoucherAmount = decimal.Zero;
        private decimal _exchangeAmount = decimal.Zero;
        private decimal _giftVoucherAmount = decimal.Zero;
        private decimal _redimValue = decimal.Zero;
        private int _isRefund = 0;
        private int _creditBill = 0;

        public decimal Cash { get { return _cash; } set { _cash = value; FirePropertyChanged("Cash"); } }
        public decimal Card { get { return _card; } set { _card = value; FirePropertyChanged("Card"); } }
        public decimal BalanceBillVaue { get { return _balanceBillVaue; } set { _balanceBillVaue = value; FirePropertyChanged("BalanceBillVaue"); } }
        public decimal BillValue { get { return _billValue; } set { _billValue = value; FirePropertyChanged("BillValue"); } }
        public decimal Balance { get { return _balance; } set { _balance = value; FirePropertyChanged("Balance"); } }
        public decimal IntermediateBalance { get { return _intermediateBalance; } set { _intermediateBalance = value; FirePropertyChanged("IntermediateBalance"); } }
        public string Customer { get { return _customer; } set { _customer = value; FirePropertyChanged("Customer"); } }
        public string MobileNo { get { return _mobileNo; } set { _mobileNo = value; FirePropertyChanged("MobileNo"); } }
        public bool CardChecked { get { return _cardChecked; } set { _cardChecked = value; FirePropertyChanged("CardChecked"); } }
        public decimal Adjusted { get { return _adjusted; } set { _adjusted = value; FirePropertyChanged("Adjusted"); } }
        public decimal CouponsAmount { get { return _couponsAmount; } set { _couponsAmount = value; FirePropertyChanged("CouponsAmount"); } }
        public decimal CreditVoucherAmount { get { return _creditVoucherAmount; } set { _creditVoucherAmount = value; FirePropertyChanged("CreditVoucherAmount"); } }
        public decimal ExchangeAmount { get { return _exchangeAmount; } set { _exchangeAmount = value; FirePropertyChanged("ExchangeAmount"); } }
        public decimal GiftVoucherAmount { get { return _giftVoucherAmount; } set { _giftVoucherAmount = value; FirePropertyChanged("GiftVoucherAmount"); } }
        public decimal RedimValue { get { return _redimValue; } set { _redimValue = value; FirePropertyChanged("RedimValue"); } }
        public int IsRefund { get { return _isRefund; } set { _isRefund = value; FirePropertyChanged("IsRefund"); } }
        public int CreditBill { get { return _creditBill; } set { _creditBill = value; FirePropertyChanged("CreditBill"); } }

        /// <summary>
        /// The change to give back, as the bill's summary works it out: when the other tenders
        /// (exchange, credit voucher, redemption, coupons, adjusted, gift voucher) leave something
        /// due, what cash and card pay beyond it; when they already exceed the bill, all the cash.
        /// </summary>
        public decimal Refund
        {
            get
            {
                decimal due = BillValue - ExchangeAmount - CreditVoucherAmount - RedimValue - CouponsAmount - Adjusted - GiftVoucherAmount;
                if (due < 0)
                    return Cash;
                return Math.Max(0, Cash + Card - due);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
