using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// Header of an investigation registration: the patient, the delivery of the results and the
    /// collection.
    /// </summary>
    public class IRHeaderData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private DateTime date = DateTime.Now;
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }

        private CommonMstData branch = new CommonMstData();
        public CommonMstData Branch { get { return branch; } set { branch = value; FirePropertyChanged("Branch"); } }

        private string remarks = string.Empty;
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }

        private string registrationNo = string.Empty;
        public string RegistrationNo { get { return registrationNo; } set { registrationNo = value; FirePropertyChanged("RegistrationNo"); } }

        private CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList { get { return priceList; } set { priceList = value; FirePropertyChanged("PriceList"); } }

        private string patientName = string.Empty;
        public string PatientName { get { return patientName; } set { patientName = value; FirePropertyChanged("PatientName"); } }

        private string mobileNo = string.Empty;
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; FirePropertyChanged("MobileNo"); } }

        private CommonMstData gender = new CommonMstData();
        public CommonMstData Gender { get { return gender; } set { gender = value; FirePropertyChanged("Gender"); } }

        private int age = 0;
        public int Age { get { return age; } set { age = value; FirePropertyChanged("Age"); } }

        private string address1 = string.Empty;
        public string Address1 { get { return address1; } set { address1 = value; FirePropertyChanged("Address1"); } }

        private string address2 = string.Empty;
        public string Address2 { get { return address2; } set { address2 = value; FirePropertyChanged("Address2"); } }

        private CommonMstData referedBy = new CommonMstData();
        public CommonMstData ReferedBy { get { return referedBy; } set { referedBy = value; FirePropertyChanged("ReferedBy"); } }

        private DateTime deliveryDate = DateTime.Now;
        public DateTime DeliveryDate { get { return deliveryDate; } set { deliveryDate = value; FirePropertyChanged("DeliveryDate"); } }

        private string deliveryTime = string.Empty;
        public string DeliveryTime { get { return deliveryTime; } set { deliveryTime = value; FirePropertyChanged("DeliveryTime"); } }

        private CommonMstData technician = new CommonMstData();
        public CommonMstData Technician { get { return technician; } set { technician = value; FirePropertyChanged("Technician"); } }

        private decimal total = 0;
        public decimal Total { get { return total; } set { total = value; FirePropertyChanged("Total"); } }

        private decimal cash = 0;
        public decimal Cash { get { return cash; } set { cash = value; FirePropertyChanged("Cash"); } }

        private decimal card = 0;
        public decimal Card { get { return card; } set { card = value; FirePropertyChanged("Card"); } }

        private decimal balance = 0;
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }

        public string DateAsyyyyMMdd { get { return Date.ToString("yyyy-MM-dd"); } }
        public string DeliveryDateAsString { get { return DeliveryDate.ToString("yyyy-MM-dd"); } }
    }
}
