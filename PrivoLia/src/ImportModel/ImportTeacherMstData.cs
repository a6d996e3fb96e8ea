using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ImportModel
{
    /// <summary>
    /// One teacher master row being imported (Teacher is the name).
    /// </summary>
    public class ImportTeacherMstData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private long mstId = 0;
        public long MstId { get { return mstId; } set { mstId = value; FirePropertyChanged("MstId"); } }

        private string teacher = string.Empty;
        public string Teacher { get { return teacher; } set { teacher = value; FirePropertyChanged("Teacher"); } }

        private CommonMstData group = new CommonMstData();
        public CommonMstData Group { get { return group; } set { group = value; FirePropertyChanged("Group"); } }

        private string code = string.Empty;
        public string Code { get { return code; } set { code = value; FirePropertyChanged("Code"); } }

        private string description = string.Empty;
        public string Description { get { return description; } set { description = value; FirePropertyChanged("Description"); } }
    }
}
