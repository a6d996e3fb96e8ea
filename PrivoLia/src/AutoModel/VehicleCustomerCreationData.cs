using System;
using System.ComponentModel;

namespace PrivoLia.AutoModel
{
    /// <summary>
    /// What the customer and vehicle creation screen collects in one go: the customer (master record,
    /// GST, address and contacts), the vehicle and its insurance and nominee.
    /// </summary>
    public class VehicleCustomerCreationData : INotifyPropertyChanged
    {
        private CommonMstData baseData = new CommonMstData();
        private CommonMstData customerBaseData = new CommonMstData();
        private string gST = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string mobileNo = string.Empty;
        private string phoneNo = string.Empty;
        private string email = string.Empty;
        private CommonMstData vehicleType = new CommonMstData();
        private CommonMstData manufacturer = new CommonMstData();
        private CommonMstData model = new CommonMstData();
        private CommonMstData customer = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private string engNo = string.Empty;
        private string chassisNo = string.Empty;
        private string subName = string.Empty;
        private string yearOfManufacture = string.Empty;
        private string locationOfRTA = string.Empty;
        private string vehicleKey = string.Empty;
        private string hypothecation = string.Empty;
        private string cubicCapacity = string.Empty;
        private string fuelUsed = string.Empty;
        private DateTime dateOfRegistration = DateTime.Now;
        private int avgConsumptionPerDay = 0;
        private string insuranceType = string.Empty;
        private string insuranceCompany = string.Empty;
        private string insurancePolicyNo = string.Empty;
        private decimal insurancePremium = decimal.Zero;
        private decimal insuranceValue = decimal.Zero;
        private DateTime insuranceDueDate = DateTime.Now;
        private string insuranceInfo1 = string.Empty;
        private string insuranceInfo2 = string.Empty;
        private string nomineeName = string.Empty;
        private string nomineeRelation = string.Empty;
        private int nomineeAge = 0;

        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        public CommonMstData CustomerBaseData
        {
            get { return customerBaseData; }
            set { customerBaseData = value; FirePropertyChanged("CustomerBaseData"); }
        }

        public string GST
        {
            get { return gST; }
            set { gST = value; FirePropertyChanged("GST"); }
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

        public string City
        {
            get { return city; }
            set { city = value; FirePropertyChanged("City"); }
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

        public CommonMstData VehicleType
        {
            get { return vehicleType; }
            set { vehicleType = value; FirePropertyChanged("VehicleType"); }
        }

        public CommonMstData Manufacturer
        {
            get { return manufacturer; }
            set { manufacturer = value; FirePropertyChanged("Manufacturer"); }
        }

        public CommonMstData Model
        {
            get { return model; }
            set { model = value; FirePropertyChanged("Model"); }
        }

        public CommonMstData Customer
        {
            get { return customer; }
            set { customer = value; FirePropertyChanged("Customer"); }
        }

        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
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

        public string SubName
        {
            get { return subName; }
            set { subName = value; FirePropertyChanged("SubName"); }
        }

        public string YearOfManufacture
        {
            get { return yearOfManufacture; }
            set { yearOfManufacture = value; FirePropertyChanged("YearOfManufacture"); }
        }

        public string LocationOfRTA
        {
            get { return locationOfRTA; }
            set { locationOfRTA = value; FirePropertyChanged("LocationOfRTA"); }
        }

        public string VehicleKey
        {
            get { return vehicleKey; }
            set { vehicleKey = value; FirePropertyChanged("VehicleKey"); }
        }

        public string Hypothecation
        {
            get { return hypothecation; }
            set { hypothecation = value; FirePropertyChanged("Hypothecation"); }
        }

        public string CubicCapacity
        {
            get { return cubicCapacity; }
            set { cubicCapacity = value; FirePropertyChanged("CubicCapacity"); }
        }

        public string FuelUsed
        {
            get { return fuelUsed; }
            set { fuelUsed = value; FirePropertyChanged("FuelUsed"); }
        }

        public DateTime DateOfRegistration
        {
            get { return dateOfRegistration; }
            set { dateOfRegistration = value; FirePropertyChanged("DateOfRegistration"); }
        }

        public int AvgConsumptionPerDay
        {
            get { return avgConsumptionPerDay; }
            set { avgConsumptionPerDay = value; FirePropertyChanged("AvgConsumptionPerDay"); }
        }

        public string InsuranceType
        {
            get { return insuranceType; }
            set { insuranceType = value; FirePropertyChanged("InsuranceType"); }
        }

        public string InsuranceCompany
        {
            get { return insuranceCompany; }
            set { insuranceCompany = value; FirePropertyChanged("InsuranceCompany"); }
        }

        public string InsurancePolicyNo
        {
            get { return insurancePolicyNo; }
            set { insurancePolicyNo = value; FirePropertyChanged("InsurancePolicyNo"); }
        }

        public decimal InsurancePremium
        {
            get { return insurancePremium; }
            set { insurancePremium = value; FirePropertyChanged("InsurancePremium"); }
        }

        public decimal InsuranceValue
        {
            get { return insuranceValue; }
            set { insuranceValue = value; FirePropertyChanged("InsuranceValue"); }
        }

        public DateTime InsuranceDueDate
        {
            get { return insuranceDueDate; }
            set { insuranceDueDate = value; FirePropertyChanged("InsuranceDueDate"); }
        }

        public string InsuranceInfo1
        {
            get { return insuranceInfo1; }
            set { insuranceInfo1 = value; FirePropertyChanged("InsuranceInfo1"); }
        }

        public string InsuranceInfo2
        {
            get { return insuranceInfo2; }
            set { insuranceInfo2 = value; FirePropertyChanged("InsuranceInfo2"); }
        }

        public string NomineeName
        {
            get { return nomineeName; }
            set { nomineeName = value; FirePropertyChanged("NomineeName"); }
        }

        public string NomineeRelation
        {
            get { return nomineeRelation; }
            set { nomineeRelation = value; FirePropertyChanged("NomineeRelation"); }
        }

        public int NomineeAge
        {
            get { return nomineeAge; }
            set { nomineeAge = value; FirePropertyChanged("NomineeAge"); }
        }

        public string DateOfRegistrationAsyyyyMMdd { get { return DateOfRegistration.ToString("yyyy-MM-dd"); } }

        public string InsuranceDueDateAsyyyyMMdd { get { return InsuranceDueDate.ToString("yyyy-MM-dd"); } }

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
