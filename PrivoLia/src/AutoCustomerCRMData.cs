using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One customer relationship voucher of the auto module (customer information, feedback,
    /// follow-up or lost-customer tracking): the customer and vehicle, insurance and purchase dates,
    /// the voucher's branch, references and remarks. Unset dates hold the session's default date.
    /// </summary>
    public class AutoCustomerCRMData : INotifyPropertyChanged
    {
        private DateTime date = DateTime.Now;
        private PartyMstData branch = new PartyMstData();
        private CommonMstData location = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData reason = new CommonMstData();
        private CommonMstData currency = new CommonMstData();
        private CommonMstData customer = new CommonMstData();
        private string refBillNo = string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private string feedBack = string.Empty;
        private string remarks = string.Empty;
        private string qCRemarks = string.Empty;
        private string name = string.Empty;
        private string customerName = string.Empty;
        private string address = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private string mobileNo = string.Empty;
        private string phoneNo = string.Empty;
        private string email = string.Empty;
        private string makeOfTheCar = string.Empty;
        private int yearOfManufacture = 0;
        private DateTime dateOfPurchase = LoginUserSession._defaultDate;
        private string vehicleNo = string.Empty;
        private string insuranceCompanyName = string.Empty;
        private DateTime insurancePolicyDate = LoginUserSession._defaultDate;
        private DateTime insuranceExpiryDate = LoginUserSession._defaultDate;
        private string jobcardNo = string.Empty;
        private ItemMstData vehicle = new ItemMstData();
        private CommonMstData model = new CommonMstData();
        private CommonMstData vehicleModel = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private CommonMstData enquiryLevel = new CommonMstData();
        private string engNo = string.Empty;
        private string chassisNo = string.Empty;
        private DateTime nextFollowupDate = DateTime.Now;

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public PartyMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        public CommonMstData Location
        {
            get { return location; }
            set { location = value; FirePropertyChanged("Location"); }
        }

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        public CommonMstData Reason
        {
            get { return reason; }
            set { reason = value; FirePropertyChanged("Reason"); }
        }

        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanged("Currency"); }
        }

        public CommonMstData Customer
        {
            get { return customer; }
            set { customer = value; FirePropertyChanged("Customer"); }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }

        public string FeedBack
        {
            get { return feedBack; }
            set { feedBack = value; FirePropertyChanged("FeedBack"); }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        public string QCRemarks
        {
            get { return qCRemarks; }
            set { qCRemarks = value; FirePropertyChanged("QCRemarks"); }
        }

        public string Name
        {
            get { return name; }
            set { name = value; FirePropertyChanged("Name"); }
        }

        public string CustomerName
        {
            get { return customerName; }
            set { customerName = value; FirePropertyChanged("CustomerName"); }
        }

        public string Address
        {
            get { return address; }
            set { address = value; FirePropertyChanged("Address"); }
        }

        public string Address1
        {
            get { return address1; }
            set { address1 = value; FirePropertyChanged("Address1"); }
        }

        public string Address2
        {
            get { return address2; }
            set { address2 = value; FirePropertyChanged("Address2"); }
        }

        public string Address3
        {
            get { return address3; }
            set { address3 = value; FirePropertyChanged("Address3"); }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FirePropertyChanged("MobileNo"); }
        }

        public string PhoneNo
        {
            get { return phoneNo; }
            set { phoneNo = value; FirePropertyChanged("PhoneNo"); }
        }

        public string Email
        {
            get { return email; }
            set { email = value; FirePropertyChanged("Email"); }
        }

        public string MakeOfTheCar
        {
            get { return makeOfTheCar; }
            set { makeOfTheCar = value; FirePropertyChanged("MakeOfTheCar"); }
        }

        public int YearOfManufacture
        {
            get { return yearOfManufacture; }
            set { yearOfManufacture = value; FirePropertyChanged("YearOfManufacture"); }
        }

        public DateTime DateOfPurchase
        {
            get { return dateOfPurchase; }
            set { dateOfPurchase = value; FirePropertyChanged("DateOfPurchase"); }
        }

        public string VehicleNo
        {
            get { return vehicleNo; }
            set { vehicleNo = value; FirePropertyChanged("VehicleNo"); }
        }

        public string InsuranceCompanyName
        {
            get { return insuranceCompanyName; }
            set { insuranceCompanyName = value; FirePropertyChanged("InsuranceCompanyName"); }
        }

        public DateTime InsurancePolicyDate
        {
            get { return insurancePolicyDate; }
            set { insurancePolicyDate = value; FirePropertyChanged("InsurancePolicyDate"); }
        }

        public DateTime InsuranceExpiryDate
        {
            get { return insuranceExpiryDate; }
            set { insuranceExpiryDate = value; FirePropertyChanged("InsuranceExpiryDate"); }
        }

        public string JobcardNo
        {
            get { return jobcardNo; }
            set { jobcardNo = value; FirePropertyChanged("JobcardNo"); }
        }

        public ItemMstData Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanged("Vehicle"); }
        }

        public CommonMstData Model
        {
            get { return model; }
            set { model = value; FirePropertyChanged("Model"); }
        }

        public CommonMstData VehicleModel
        {
            get { return vehicleModel; }
            set { vehicleModel = value; FirePropertyChanged("VehicleModel"); }
        }

        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
        }

        public CommonMstData EnquiryLevel
        {
            get { return enquiryLevel; }
            set { enquiryLevel = value; FirePropertyChanged("EnquiryLevel"); }
        }

        public string EngNo
        {
            get { return engNo; }
            set { engNo = value; FirePropertyChanged("EngNo"); }
        }

        public string ChassisNo
        {
            get { return chassisNo; }
            set { chassisNo = value; FirePropertyChanged("ChassisNo"); }
        }

        public DateTime NextFollowupDate
        {
            get { return nextFollowupDate; }
            set { nextFollowupDate = value; FirePropertyChanged("NextFollowupDate"); }
        }

        public string DateAsyyyyMMdd { get { return Date.ToString("yyyy-MM-dd"); } }

        public string RefBillDateAsString { get { return RefBillDate.ToString("yyyy-MM-dd"); } }

        public string DateOfPurchaseAsyyyyMMdd { get { return DateOfPurchase.ToString("yyyy-MM-dd"); } }

        public string InsurancePolicyDateAsyyyyMMdd { get { return InsurancePolicyDate.ToString("yyyy-MM-dd"); } }

        public string InsuranceExpiryDateAsyyyyMMdd { get { return InsuranceExpiryDate.ToString("yyyy-MM-dd"); } }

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
