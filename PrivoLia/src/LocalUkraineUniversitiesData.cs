using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    /// <summary>
    /// A university master with its country and courses.
    /// </summary>
    public class LocalUkraineUniversitiesData : INotifyPropertyChanged
    {
        private ObservableCollection<UkraineUniversitiesMasterCoursesData> _coursesDataSource = new ObservableCollection<UkraineUniversitiesMasterCoursesData>();
        private CommonMstData _baseData = new CommonMstData();
        private UkraineUniversitiesMasterCountriesData _countriesData = new UkraineUniversitiesMasterCountriesData();

        public ObservableCollection<UkraineUniversitiesMasterCoursesData> CoursesDataSource { get { return _coursesDataSource; } set { _coursesDataSource = value; FirePropertyChanged("CoursesDataSource"); } }
        public CommonMstData BaseData { get { return _baseData; } set { _baseData = value; FirePropertyChanged("BaseData"); } }
        public UkraineUniversitiesMasterCountriesData CountriesData { get { return _countriesData; } set { _countriesData = value; FirePropertyChanged("CountriesData"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
