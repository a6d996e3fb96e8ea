using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One section row of a class master: the section, how many students it takes and a description.
    /// </summary>
    public class ClassMasterFeeStructureData : INotifyPropertyChanged
    {
        private CommonMstData section = new CommonMstData();
        private int studentCapacity = 0;
        private string description = string.Empty;

        public CommonMstData Section
        {
            get { return section; }
            set { section = value; FirePropertyChanged("Section"); }
        }

        public int StudentCapacity
        {
            get { return studentCapacity; }
            set { studentCapacity = value; FirePropertyChanged("StudentCapacity"); }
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
