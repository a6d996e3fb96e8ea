using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One fee structure row of a class master.
    /// </summary>
    public class FeeStructureData : INotifyPropertyChanged
    {
        private CommonMstData feeStructure = new CommonMstData();
        private string description = string.Empty;

        public CommonMstData FeeStructure
        {
            get { return feeStructure; }
            set { feeStructure = value; FirePropertyChanged("FeeStructure"); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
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
