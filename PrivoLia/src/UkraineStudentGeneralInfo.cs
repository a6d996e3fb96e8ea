using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A student's general details.
    /// </summary>
    public class UkraineStudentGeneralInfo : INotifyPropertyChanged
    {
        private DateTime _dOB = DateTime.Now;
        private CommonMstData _gender = new CommonMstData();
        private string _placeofBirth = string.Empty;
        private string _nationality = string.Empty;
        private string _nameoftheParent = string.Empty;
        private string _occupation = string.Empty;
        private string _doorNo = string.Empty;
        private string _street = string.Empty;
        private string _city = string.Empty;
        private CommonMstData _country = new CommonMstData();
        private string _state = string.Empty;
        private string _zipCode = string.Empty;
        private string _telephone = string.Empty;
        private string _email = string.Empty;
        private string _mobile = string.Empty;

        public DateTime DOB { get { return _dOB; } set { _dOB = value; FirePropertyChanged("DOB"); } }
        public CommonMstData Gender { get { return _gender; } set { _gender = value; FirePropertyChanged("Gender"); } }
        public string PlaceofBirth { get { return _placeofBirth; } set { _placeofBirth = value; FirePropertyChanged("PlaceofBirth"); } }
        public string Nationality { get { return _nationality; } set { _nationality = value; FirePropertyChanged("Nationality"); } }
        public string NameoftheParent { get { return _nameoftheParent; } set { _nameoftheParent = value; FirePropertyChanged("NameoftheParent"); } }
        public string Occupation { get { return _occupation; } set { _occupation = value; FirePropertyChanged("Occupation"); } }
        public string DoorNo { get { return _doorNo; } set { _doorNo = value; FirePropertyChanged("DoorNo"); } }
        public string Street { get { return _street; } set { _street = value; FirePropertyChanged("Street"); } }
        public string City { get { return _city; } set { _city = value; FirePropertyChanged("City"); } }
        public CommonMstData Country { get { return _country; } set { _country = value; FirePropertyChanged("Country"); } }
        public string State { get { return _state; } set { _state = value; FirePropertyChanged("State"); } }
        public string ZipCode { get { return _zipCode; } set { _zipCode = value; FirePropertyChanged("ZipCode"); } }
        public string Telephone { get { return _telephone; } set { _telephone = value; FirePropertyChanged("Telephone"); } }
        public string Email { get { return _email; } set { _email = value; FirePropertyChanged("Email"); } }
        public string Mobile { get { return _mobile; } set { _mobile = value; FirePropertyChanged("Mobile"); } }
        public string DOBAsString { get { return DOB.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
