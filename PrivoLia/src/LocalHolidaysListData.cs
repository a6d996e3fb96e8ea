using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// A holidays list master of an academic year: the weekly holidays, and the public, optional
    /// and bulk (date range) holidays.
    /// </summary>
    public class LocalHolidaysListData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private CommonMstData baseData = new CommonMstData();
        public CommonMstData BaseData { get { return baseData; } set { baseData = value; FirePropertyChanged("BaseData"); } }

        private CommonMstData acadYear = new CommonMstData();
        public CommonMstData AcadYear { get { return acadYear; } set { acadYear = value; FirePropertyChanged("AcadYear"); } }

        private WeeklyHolidaysHeaderData weeklyHolidaysHeaderData = new WeeklyHolidaysHeaderData();
        public WeeklyHolidaysHeaderData WeeklyHolidaysHeaderData { get { return weeklyHolidaysHeaderData; } set { weeklyHolidaysHeaderData = value; FirePropertyChanged("WeeklyHolidaysHeaderData"); } }

        private ObservableCollection<WeeklyHolidaysBodyData> weeklyHolidaysBodyDataSource = new ObservableCollection<WeeklyHolidaysBodyData>();
        public ObservableCollection<WeeklyHolidaysBodyData> WeeklyHolidaysBodyDataSource { get { return weeklyHolidaysBodyDataSource; } set { weeklyHolidaysBodyDataSource = value; FirePropertyChanged("WeeklyHolidaysBodyDataSource"); } }

        private ObservableCollection<PublicHolidaysData> publicHolidaysBodyDataSource = new ObservableCollection<PublicHolidaysData>();
        public ObservableCollection<PublicHolidaysData> PublicHolidaysBodyDataSource { get { return publicHolidaysBodyDataSource; } set { publicHolidaysBodyDataSource = value; FirePropertyChanged("PublicHolidaysBodyDataSource"); } }

        private ObservableCollection<OptionalHolidaysData> optionalHolidaysBodyDataSource = new ObservableCollection<OptionalHolidaysData>();
        public ObservableCollection<OptionalHolidaysData> OptionalHolidaysBodyDataSource { get { return optionalHolidaysBodyDataSource; } set { optionalHolidaysBodyDataSource = value; FirePropertyChanged("OptionalHolidaysBodyDataSource"); } }

        private ObservableCollection<BulkHolidaysData> bulkHolidaysDataSource = new ObservableCollection<BulkHolidaysData>();
        public ObservableCollection<BulkHolidaysData> BulkHolidaysDataSource { get { return bulkHolidaysDataSource; } set { bulkHolidaysDataSource = value; FirePropertyChanged("BulkHolidaysDataSource"); } }
    }
}
