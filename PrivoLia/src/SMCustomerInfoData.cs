using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The customer details and loyalty points entered at the point of sale.
    /// </summary>
    public class SMCustomerInfoData : INotifyPropertyChanged
    {
        private CommonMstData _party = new CommonMstData();
        private string _customer = string.Empty;
        private string _mobileNo = string.Empty;
        private string _email = string.Empty;
        private string _cardNo = string.Empty;
        private string _address1 = string.Empty;
        private string _address2 = string.Empty;
        private string _address3 = string.Empty;
        private DateTime _dOB = DateTime.Now;
        private string _refBillNo = string.Empty;
        private string _remarks = string.Empty;
        private decimal _loyalityPoints = decimal.Zero;
        private decimal _availableLoyalityPoints = decimal.Zero;
        private decimal _minimumPoints = decimal.Zero;
        private decimal _maxRedimPoints = decimal.Zero;
        private decimal _redimLoyalityPoints = decimal.Zero;
        private decimal _redimValue = decimal.Zero;
        private decimal _eachPointValue = decimal.Zero;

        public CommonMstData Party { get { return _party; } set { _party = value; FirePropertyChanged("Party"); } }
        public string Customer { get { return _customer; } set { _customer = value; FirePropertyChanged("Customer"); } }
        public string MobileNo { get { return _mobileNo; } set { _mobileNo = value; FirePropertyChanged("MobileNo"); } }
        public string Email { get { return _email; } set { _email = value; FirePropertyChanged("Email"); } }
        public string CardNo { get { return _cardNo; } set { _cardNo = value; FirePropertyChanged("CardNo"); } }
        public string Address1 { get { return _address1; } set { _address1 = value; FirePropertyChanged("Address1"); } }
        public string Address2 { get { return _address2; } set { _address2 = value; FirePropertyChanged("Address2"); } }
        public string Address3 { get { return _address3; } set { _address3 = value; FirePropertyChanged("Address3"); } }
        public DateTime DOB { get { return _dOB; } set { _dOB = value; FirePropertyChanged("DOB"); } }
        public string RefBillNo { get { return _refBillNo; } set { _refBillNo = value; FirePropertyChanged("RefBillNo"); } }
        public string Remarks { get { return _remarks; } set { _remarks = value; FirePropertyChanged("Remarks"); } }
        public decimal LoyalityPoints { get { return _loyalityPoints; } set { _loyalityPoints = value; FirePropertyChanged("LoyalityPoints"); } }
        public decimal AvailableLoyalityPoints { get { return _availableLoyalityPoints; } set { _availableLoyalityPoints = value; FirePropertyChanged("AvailableLoyalityPoints"); } }
        public decimal MinimumPoints { get { return _minimumPoints; } set { _minimumPoints = value; FirePropertyChanged("MinimumPoints"); } }
        public decimal MaxRedimPoints { get { return _maxRedimPoints; } set { _maxRedimPoints = value; FirePropertyChanged("MaxRedimPoints"); } }
        public decimal RedimLoyalityPoints { get { return _redimLoyalityPoints; } set { _redimLoyalityPoints = value; FirePropertyChanged("RedimLoyalityPoints"); } }
        public decimal RedimValue { get { return _redimValue; } set { _redimValue = value; FirePropertyChanged("RedimValue"); } }
        public decimal EachPointValue { get { return _eachPointValue; } set { _eachPointValue = value; FirePropertyChanged("EachPointValue"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private DateTime _refBillDate = DateTime.Now;
        public DateTime RefBillDate { get { return _refBillDate; } set { _refBillDate = value; FirePropertyChanged("RefBillDate"); } }
    }
}
