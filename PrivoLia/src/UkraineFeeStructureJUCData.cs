using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The joining year, university and course of a fee structure.
    /// </summary>
    public class UkraineFeeStructureJUCData : INotifyPropertyChanged
    {
        private CommonMstData _joiningYear = new CommonMstData();
        private CommonMstData _university = new CommonMstData();
        private CommonMstData _course = new CommonMstData();

        public CommonMstData JoiningYear { get { return _joiningYear; } set { _joiningYear = value; FirePropertyChanged("JoiningYear"); } }
        public CommonMstData University { get { return _university; } set { _university = value; FirePropertyChanged("University"); } }
        public CommonMstData Course { get { return _course; } set { _course = value; FirePropertyChanged("Course"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
