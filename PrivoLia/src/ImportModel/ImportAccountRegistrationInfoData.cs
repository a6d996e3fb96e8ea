using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ImportModel
{
    /// <summary>
    /// Registration numbers of one account being imported (Account is the account's name).
    /// </summary>
    public class ImportAccountRegistrationInfoData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string account = string.Empty;
        public string Account { get { return account; } set { account = value; FirePropertyChanged("Account"); } }

        private string cEDivision = string.Empty;
        public string CEDivision { get { return cEDivision; } set { cEDivision = value; FirePropertyChanged("CEDivision"); } }

        private string cENo = string.Empty;
        public string CENo { get { return cENo; } set { cENo = value; FirePropertyChanged("CENo"); } }

        private string cST = string.Empty;
        public string CST { get { return cST; } set { cST = value; FirePropertyChanged("CST"); } }

        private string gST = string.Empty;
        public string GST { get { return gST; } set { gST = value; FirePropertyChanged("GST"); } }

        private string licenceNo = string.Empty;
        public string LicenceNo { get { return licenceNo; } set { licenceNo = value; FirePropertyChanged("LicenceNo"); } }

        private string pAN = string.Empty;
        public string PAN { get { return pAN; } set { pAN = value; FirePropertyChanged("PAN"); } }

        private string tIN = string.Empty;
        public string TIN { get { return tIN; } set { tIN = value; FirePropertyChanged("TIN"); } }
    }
}
