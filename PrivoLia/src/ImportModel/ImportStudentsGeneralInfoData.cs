using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ImportModel
{
    /// <summary>
    /// General information and address of one teacher being imported.
    /// </summary>
    public class ImportStudentsGeneralInfoData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string teacher = string.Empty;
        public string Teacher { get { return teacher; } set { teacher = value; FirePropertyChanged("Teacher"); } }

        private DateTime dOB = DateTime.Now;
        public DateTime DOB { get { return dOB; } set { dOB = value; FirePropertyChanged("DOB"); } }

        private DateTime dOJ = DateTime.Now;
        public DateTime DOJ { get { return dOJ; } set { dOJ = value; FirePropertyChanged("DOJ"); } }

        private int age = 0;
        public int Age { get { return age; } set { age = value; FirePropertyChanged("Age"); } }

        private CommonMstData gender = new CommonMstData();
        public CommonMstData Gender { get { return gender; } set { gender = value; FirePropertyChanged("Gender"); } }

        private string father = string.Empty;
        public string Father { get { return father; } set { father = value; FirePropertyChanged("Father"); } }

        private string guardian = string.Empty;
        public string Guardian { get { return guardian; } set { guardian = value; FirePropertyChanged("Guardian"); } }

        private string mother = string.Empty;
        public string Mother { get { return mother; } set { mother = value; FirePropertyChanged("Mother"); } }

        private string profession = string.Empty;
        public string Profession { get { return profession; } set { profession = value; FirePropertyChanged("Profession"); } }

        private string bloodGroup = string.Empty;
        public string BloodGroup { get { return bloodGroup; } set { bloodGroup = value; FirePropertyChanged("BloodGroup"); } }

        private string identityMark1 = string.Empty;
        public string IdentityMark1 { get { return identityMark1; } set { identityMark1 = value; FirePropertyChanged("IdentityMark1"); } }

        private string identityMark2 = string.Empty;
        public string IdentityMark2 { get { return identityMark2; } set { identityMark2 = value; FirePropertyChanged("IdentityMark2"); } }

        private string document1 = string.Empty;
        public string Document1 { get { return document1; } set { document1 = value; FirePropertyChanged("Document1"); } }

        private string document2 = string.Empty;
        public string Document2 { get { return document2; } set { document2 = value; FirePropertyChanged("Document2"); } }

        private decimal height = 0;
        public decimal Height { get { return height; } set { height = value; FirePropertyChanged("Height"); } }

        private decimal weight = 0;
        public decimal Weight { get { return weight; } set { weight = value; FirePropertyChanged("Weight"); } }

        private string motherTongue = string.Empty;
        public string MotherTongue { get { return motherTongue; } set { motherTongue = value; FirePropertyChanged("MotherTongue"); } }

        private int sibblings = 0;
        public int Sibblings { get { return sibblings; } set { sibblings = value; FirePropertyChanged("Sibblings"); } }

        private string nationality = string.Empty;
        public string Nationality { get { return nationality; } set { nationality = value; FirePropertyChanged("Nationality"); } }

        private CommonMstData caste = new CommonMstData();
        public CommonMstData Caste { get { return caste; } set { caste = value; FirePropertyChanged("Caste"); } }

        private string address1 = string.Empty;
        public string Address1 { get { return address1; } set { address1 = value; FirePropertyChanged("Address1"); } }

        private string address2 = string.Empty;
        public string Address2 { get { return address2; } set { address2 = value; FirePropertyChanged("Address2"); } }

        private string address3 = string.Empty;
        public string Address3 { get { return address3; } set { address3 = value; FirePropertyChanged("Address3"); } }

        private string city = string.Empty;
        public string City { get { return city; } set { city = value; FirePropertyChanged("City"); } }

        private string pIN = string.Empty;
        public string PIN { get { return pIN; } set { pIN = value; FirePropertyChanged("PIN"); } }

        private string state = string.Empty;
        public string State { get { return state; } set { state = value; FirePropertyChanged("State"); } }

        private string country = string.Empty;
        public string Country { get { return country; } set { country = value; FirePropertyChanged("Country"); } }

        private string mobileNo = string.Empty;
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; FirePropertyChanged("MobileNo"); } }

        private string email = string.Empty;
        public string Email { get { return email; } set { email = value; FirePropertyChanged("Email"); } }

        public string DOBAsString { get { return DOB.ToString("yyyy-MM-dd"); } }
        public string DOJAsString { get { return DOJ.ToString("yyyy-MM-dd"); } }
    }
}
