using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// The institute profile master: base data, the institute's details and its periods.
    /// </summary>
    public class LocalInstituteProfileData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private CommonMstData baseData = new CommonMstData();
        public CommonMstData BaseData { get { return baseData; } set { baseData = value; FirePropertyChanged("BaseData"); } }

        private InstituteInfoData instituteInfo = new InstituteInfoData();
        public InstituteInfoData InstituteInfo { get { return instituteInfo; } set { instituteInfo = value; FirePropertyChanged("InstituteInfo"); } }

        private ObservableCollection<InstitutePeriodsData> institutePeriodsDataSource = new ObservableCollection<InstitutePeriodsData>();
        public ObservableCollection<InstitutePeriodsData> InstitutePeriodsDataSource { get { return institutePeriodsDataSource; } set { institutePeriodsDataSource = value; FirePropertyChanged("InstitutePeriodsDataSource"); } }
    }
}
