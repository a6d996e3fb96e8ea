using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The student's address on the application form.
    /// </summary>
    public class UkraineStudentAddressData : INotifyPropertyChanged
    {
        private string doorNo = string.Empty;
        private string street = string.Empty;
        private string city = string.Empty;
        private string zipCode = string.Empty;
        private string state = string.Empty;
        private CommonMstData country = new CommonMstData();
        private string mobile = string.Empty;
        private string telephone = string.Empty;
        private string email = string.Empty;

        public string DoorNo
        {
            get { return doorNo; }
            set { doorNo = value; FirePropertyChanged("DoorNo"); }
        }

        public string Street
        {
            get { return street; }
            set { street = value; FirePropertyChanged("Street"); }
        }

        public string City
        {
            get { return city; }
            set { city = value; FirePropertyChanged("City"); }
        }

        public string ZipCode
        {
            get { return zipCode; }
            set { zipCode = value; FirePropertyChanged("ZipCode"); }
        }

        public string State
        {
            get { return state; }
            set { state = value; FirePropertyChanged("State"); }
        }

        public CommonMstData Country
        {
            get { return country; }
            set { country = value; FirePropertyChanged("Country"); }
        }

        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; FirePropertyChanged("Mobile"); }
        }

        public string Telephone
        {
            get { return telephone; }
            set { telephone = value; FirePropertyChanged("Telephone"); }
        }

        public string Email
        {
            get { return email; }
            set { email = value; FirePropertyChanged("Email"); }
        }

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
