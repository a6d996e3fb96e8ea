using System.ComponentModel;
using PrivoLia;

namespace RalbeFen
{
    /// <summary>
    /// One row of the job card invoice settings: a service executive combo of the screen and the
    /// category whose executives it lists.
    /// </summary>
    public class JobcardInvoicesSettingsData : INotifyPropertyChanged
    {
        private CommonMstData category = new CommonMstData();
        private string serviceExecutiveComboCaption = string.Empty;
        private string serviceExecutiveComboName = string.Empty;

        public CommonMstData Category
        {
            get { return category; }
            set { category = value; FirePropertyChanged("Category"); }
        }

        public string ServiceExecutiveComboCaption
        {
            get { return serviceExecutiveComboCaption; }
            set { serviceExecutiveComboCaption = value; FirePropertyChanged("ServiceExecutiveComboCaption"); }
        }

        public string ServiceExecutiveComboName
        {
            get { return serviceExecutiveComboName; }
            set { serviceExecutiveComboName = value; FirePropertyChanged("ServiceExecutiveComboName"); }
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
