using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// One doctor row of an operation booking, with two lines of notes, or one specialization row
    /// of a doctor master.
    /// </summary>
    public class DoctorsSpecializationMstData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private int rNo = 0;
        public int RNo { get { return rNo; } set { rNo = value; FirePropertyChanged("RNo"); } }

        private CommonMstData doctor = new CommonMstData();
        public CommonMstData Doctor { get { return doctor; } set { doctor = value; FirePropertyChanged("Doctor"); } }

        private string narration = string.Empty;
        public string Narration { get { return narration; } set { narration = value; FirePropertyChanged("Narration"); } }

        private string narration1 = string.Empty;
        public string Narration1 { get { return narration1; } set { narration1 = value; FirePropertyChanged("Narration1"); } }

        private CommonMstData specialization = new CommonMstData();
        public CommonMstData Specialization { get { return specialization; } set { specialization = value; FirePropertyChanged("Specialization"); } }

        private string remarks = string.Empty;
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }
    }
}
