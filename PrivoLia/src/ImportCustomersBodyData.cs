using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One customer row read for import.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class ImportCustomersBodyData : INotifyPropertyChanged
    {
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private CommonMstData agent = new CommonMstData();
        private string altEmail = string.Empty;
        private string altMobileNo = string.Empty;
        private decimal billDiscRate = decimal.Zero;
        private string cEDivision = string.Empty;
        private string cENo = string.Empty;
        private string cST = string.Empty;
        private DateTime child1DOB = DateTime.Now;
        private string child1DOBAsyyyyMMdd = string.Empty;
        private DateTime child2DOB = DateTime.Now;
        private string child2DOBAsyyyyMMdd = string.Empty;
        private string city = string.Empty;
        private string code = string.Empty;
        private CommonMstData color = new CommonMstData();
        private string contactPerson = string.Empty;
        private string country = string.Empty;
        private decimal creditLimit = decimal.Zero;
        private CommonMstData currency = new CommonMstData();
        private DateTime dOB = DateTime.Now;
        private string dOBAsyyyyMMdd = string.Empty;
        private string description = string.Empty;
        private CommonMstData discStructure = new CommonMstData();
        private int dueDays = 0;
        private string email = string.Empty;
        private string errorLabel = string.Empty;
        private CommonMstData executive = new CommonMstData();
        private string gST = string.Empty;
        private MstType group = new MstType();
        private int groupId = 0;
        private int inactive = 0;
        private int leadDays = 0;
        private string licenceNo = string.Empty;
        private string loginName = string.Empty;
        private string loginPassword = string.Empty;
        private string maritalStatus = string.Empty;
        private DateTime marriageAnniversary = DateTime.Now;
        private string marriageAnniversaryAsyyyyMMdd = string.Empty;
        private string mobileNo = string.Empty;
        private CommonMstData model = new CommonMstData();
        private long mstId = 0;
        private string name = string.Empty;
        private string officeNo = string.Empty;
        private string pAN = string.Empty;
        private string pIN = string.Empty;
        private long parentId = 0;
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData referedBy = new CommonMstData();
        private string residenceNo = string.Empty;
        private int roleId = 0;
        private string secAddress1 = string.Empty;
        private string secAddress2 = string.Empty;
        private string secAddress3 = string.Empty;
        private string secAltEmail = string.Empty;
        private string secAltMobileNo = string.Empty;
        private string secCity = string.Empty;
        private string secContactPerson = string.Empty;
        private string secCountry = string.Empty;
        private string secEmail = string.Empty;
        private string secMobileNo = string.Empty;
        private string secOfficeNo = string.Empty;
        private string secPIN = string.Empty;
        private string secResidenceNo = string.Empty;
        private string secState = string.Empty;
        private string state = string.Empty;
        private string tIN = string.Empty;
        private string toolTip = string.Empty;
        private CommonMstData transporter = new CommonMstData();
        private int typeId = 0;
        private CommonMstData vehicleType = new CommonMstData();
        private string voucherSeriesText = string.Empty;
        private string wifeOrHusband = string.Empty;
        private DateTime wifeOrHusbandDOB = DateTime.Now;
        private string wifeOrHusbandDOBAsyyyyMMdd = string.Empty;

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

        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; FirePropertyChanged("Agent"); }
        }

        public string AltEmail
        {
            get { return altEmail; }
            set { altEmail = value; FirePropertyChanged("AltEmail"); }
        }

        public string AltMobileNo
        {
            get { return altMobileNo; }
            set { altMobileNo = value; FirePropertyChanged("AltMobileNo"); }
        }

        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set { billDiscRate = value; FirePropertyChanged("BillDiscRate"); }
        }

        public string CEDivision
        {
            get { return cEDivision; }
            set { cEDivision = value; FirePropertyChanged("CEDivision"); }
        }

        public string CENo
        {
            get { return cENo; }
            set { cENo = value; FirePropertyChanged("CENo"); }
        }

        public string CST
        {
            get { return cST; }
            set { cST = value; FirePropertyChanged("CST"); }
        }

        public DateTime Child1DOB
        {
            get { return child1DOB; }
            set { child1DOB = value; FirePropertyChanged("Child1DOB"); }
        }

        public string Child1DOBAsyyyyMMdd
        {
            get { return child1DOBAsyyyyMMdd; }
            set { child1DOBAsyyyyMMdd = value; FirePropertyChanged("Child1DOBAsyyyyMMdd"); }
        }

        public DateTime Child2DOB
        {
            get { return child2DOB; }
            set { child2DOB = value; FirePropertyChanged("Child2DOB"); }
        }

        public string Child2DOBAsyyyyMMdd
        {
            get { return child2DOBAsyyyyMMdd; }
            set { child2DOBAsyyyyMMdd = value; FirePropertyChanged("Child2DOBAsyyyyMMdd"); }
        }

        public string City
        {
            get { return city; }
            set { city = value; FirePropertyChanged("City"); }
        }

        public string Code
        {
            get { return code; }
            set { code = value; FirePropertyChanged("Code"); }
        }

        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
        }

        public string ContactPerson
        {
            get { return contactPerson; }
            set { contactPerson = value; FirePropertyChanged("ContactPerson"); }
        }

        public string Country
        {
            get { return country; }
            set { country = value; FirePropertyChanged("Country"); }
        }

        public decimal CreditLimit
        {
            get { return creditLimit; }
            set { creditLimit = value; FirePropertyChanged("CreditLimit"); }
        }

        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanged("Currency"); }
        }

        public DateTime DOB
        {
            get { return dOB; }
            set { dOB = value; FirePropertyChanged("DOB"); }
        }

        public string DOBAsyyyyMMdd
        {
            get { return dOBAsyyyyMMdd; }
            set { dOBAsyyyyMMdd = value; FirePropertyChanged("DOBAsyyyyMMdd"); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }

        public CommonMstData DiscStructure
        {
            get { return discStructure; }
            set { discStructure = value; FirePropertyChanged("DiscStructure"); }
        }

        public int DueDays
        {
            get { return dueDays; }
            set { dueDays = value; FirePropertyChanged("DueDays"); }
        }

        public string Email
        {
            get { return email; }
            set { email = value; FirePropertyChanged("Email"); }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        public string GST
        {
            get { return gST; }
            set { gST = value; FirePropertyChanged("GST"); }
        }

        public MstType Group
        {
            get { return group; }
            set { group = value; FirePropertyChanged("Group"); }
        }

        public int GroupId
        {
            get { return groupId; }
            set { groupId = value; FirePropertyChanged("GroupId"); }
        }

        public int Inactive
        {
            get { return inactive; }
            set { inactive = value; FirePropertyChanged("Inactive"); }
        }

        public int LeadDays
        {
            get { return leadDays; }
            set { leadDays = value; FirePropertyChanged("LeadDays"); }
        }

        public string LicenceNo
        {
            get { return licenceNo; }
            set { licenceNo = value; FirePropertyChanged("LicenceNo"); }
        }

        public string LoginName
        {
            get { return loginName; }
            set { loginName = value; FirePropertyChanged("LoginName"); }
        }

        public string LoginPassword
        {
            get { return loginPassword; }
            set { loginPassword = value; FirePropertyChanged("LoginPassword"); }
        }

        public string MaritalStatus
        {
            get { return maritalStatus; }
            set { maritalStatus = value; FirePropertyChanged("MaritalStatus"); }
        }

        public DateTime MarriageAnniversary
        {
            get { return marriageAnniversary; }
            set { marriageAnniversary = value; FirePropertyChanged("MarriageAnniversary"); }
        }

        public string MarriageAnniversaryAsyyyyMMdd
        {
            get { return marriageAnniversaryAsyyyyMMdd; }
            set { marriageAnniversaryAsyyyyMMdd = value; FirePropertyChanged("MarriageAnniversaryAsyyyyMMdd"); }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FirePropertyChanged("MobileNo"); }
        }

        public CommonMstData Model
        {
            get { return model; }
            set { model = value; FirePropertyChanged("Model"); }
        }

        public long MstId
        {
            get { return mstId; }
            set { mstId = value; FirePropertyChanged("MstId"); }
        }

        public string Name
        {
            get { return name; }
            set { name = value; FirePropertyChanged("Name"); }
        }

        public string OfficeNo
        {
            get { return officeNo; }
            set { officeNo = value; FirePropertyChanged("OfficeNo"); }
        }

        public string PAN
        {
            get { return pAN; }
            set { pAN = value; FirePropertyChanged("PAN"); }
        }

        public string PIN
        {
            get { return pIN; }
            set { pIN = value; FirePropertyChanged("PIN"); }
        }

        public long ParentId
        {
            get { return parentId; }
            set { parentId = value; FirePropertyChanged("ParentId"); }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanged("PriceList"); }
        }

        public CommonMstData ReferedBy
        {
            get { return referedBy; }
            set { referedBy = value; FirePropertyChanged("ReferedBy"); }
        }

        public string ResidenceNo
        {
            get { return residenceNo; }
            set { residenceNo = value; FirePropertyChanged("ResidenceNo"); }
        }

        public int RoleId
        {
            get { return roleId; }
            set { roleId = value; FirePropertyChanged("RoleId"); }
        }

        public string SecAddress1
        {
            get { return secAddress1; }
            set { secAddress1 = value; FirePropertyChanged("SecAddress1"); }
        }

        public string SecAddress2
        {
            get { return secAddress2; }
            set { secAddress2 = value; FirePropertyChanged("SecAddress2"); }
        }

        public string SecAddress3
        {
            get { return secAddress3; }
            set { secAddress3 = value; FirePropertyChanged("SecAddress3"); }
        }

        public string SecAltEmail
        {
            get { return secAltEmail; }
            set { secAltEmail = value; FirePropertyChanged("SecAltEmail"); }
        }

        public string SecAltMobileNo
        {
            get { return secAltMobileNo; }
            set { secAltMobileNo = value; FirePropertyChanged("SecAltMobileNo"); }
        }

        public string SecCity
        {
            get { return secCity; }
            set { secCity = value; FirePropertyChanged("SecCity"); }
        }

        public string SecContactPerson
        {
            get { return secContactPerson; }
            set { secContactPerson = value; FirePropertyChanged("SecContactPerson"); }
        }

        public string SecCountry
        {
            get { return secCountry; }
            set { secCountry = value; FirePropertyChanged("SecCountry"); }
        }

        public string SecEmail
        {
            get { return secEmail; }
            set { secEmail = value; FirePropertyChanged("SecEmail"); }
        }

        public string SecMobileNo
        {
            get { return secMobileNo; }
            set { secMobileNo = value; FirePropertyChanged("SecMobileNo"); }
        }

        public string SecOfficeNo
        {
            get { return secOfficeNo; }
            set { secOfficeNo = value; FirePropertyChanged("SecOfficeNo"); }
        }

        public string SecPIN
        {
            get { return secPIN; }
            set { secPIN = value; FirePropertyChanged("SecPIN"); }
        }

        public string SecResidenceNo
        {
            get { return secResidenceNo; }
            set { secResidenceNo = value; FirePropertyChanged("SecResidenceNo"); }
        }

        public string SecState
        {
            get { return secState; }
            set { secState = value; FirePropertyChanged("SecState"); }
        }

        public string State
        {
            get { return state; }
            set { state = value; FirePropertyChanged("State"); }
        }

        public string TIN
        {
            get { return tIN; }
            set { tIN = value; FirePropertyChanged("TIN"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }

        public CommonMstData Transporter
        {
            get { return transporter; }
            set { transporter = value; FirePropertyChanged("Transporter"); }
        }

        public int TypeId
        {
            get { return typeId; }
            set { typeId = value; FirePropertyChanged("TypeId"); }
        }

        public CommonMstData VehicleType
        {
            get { return vehicleType; }
            set { vehicleType = value; FirePropertyChanged("VehicleType"); }
        }

        public string VoucherSeriesText
        {
            get { return voucherSeriesText; }
            set { voucherSeriesText = value; FirePropertyChanged("VoucherSeriesText"); }
        }

        public string WifeOrHusband
        {
            get { return wifeOrHusband; }
            set { wifeOrHusband = value; FirePropertyChanged("WifeOrHusband"); }
        }

        public DateTime WifeOrHusbandDOB
        {
            get { return wifeOrHusbandDOB; }
            set { wifeOrHusbandDOB = value; FirePropertyChanged("WifeOrHusbandDOB"); }
        }

        public string WifeOrHusbandDOBAsyyyyMMdd
        {
            get { return wifeOrHusbandDOBAsyyyyMMdd; }
            set { wifeOrHusbandDOBAsyyyyMMdd = value; FirePropertyChanged("WifeOrHusbandDOBAsyyyyMMdd"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
