using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// A marks grade structure master: its base data and its grade rows.
    /// </summary>
    public class LocalMarksGradeStructure : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private CommonMstData baseData = new CommonMstData();
        public CommonMstData BaseData { get { return baseData; } set { baseData = value; FirePropertyChanged("BaseData"); } }

        private ObservableCollection<GradeStructureData> gradeStructureDataSource = new ObservableCollection<GradeStructureData>();
        public ObservableCollection<GradeStructureData> GradeStructureDataSource { get { return gradeStructureDataSource; } set { gradeStructureDataSource = value; FirePropertyChanged("GradeStructureDataSource"); } }
    }
}
