using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// One public holiday.
    /// </summary>
    public class PublicHolidaysData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string publicHolidayName = string.Empty;
        public string PublicHolidayName { get { return publicHolidayName; } set { publicHolidayName = value; FirePropertyChanged("PublicHolidayName"); } }

        private DateTime publicHolidayDate = DateTime.Now;
        public DateTime PublicHolidayDate { get { return publicHolidayDate; } set { publicHolidayDate = value; FirePropertyChanged("PublicHolidayDate"); } }

        private string publicHolidayDay = string.Empty;
        public string PublicHolidayDay { get { return publicHolidayDay; } set { publicHolidayDay = value; FirePropertyChanged("PublicHolidayDay"); } }

        private string publicHolidayDescription = string.Empty;
        public string PublicHolidayDescription { get { return publicHolidayDescription; } set { publicHolidayDescription = value; FirePropertyChanged("PublicHolidayDescription"); } }

        public string PublicHolidayDateAsString { get { return PublicHolidayDate.ToString("yyyy-MM-dd"); } }
    }
}
