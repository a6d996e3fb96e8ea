using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// One optional holiday.
    /// </summary>
    public class OptionalHolidaysData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string optionalHolidayName = string.Empty;
        public string OptionalHolidayName { get { return optionalHolidayName; } set { optionalHolidayName = value; FirePropertyChanged("OptionalHolidayName"); } }

        private DateTime optionalHolidayDate = DateTime.Now;
        public DateTime OptionalHolidayDate { get { return optionalHolidayDate; } set { optionalHolidayDate = value; FirePropertyChanged("OptionalHolidayDate"); } }

        private string optionalHolidayDay = string.Empty;
        public string OptionalHolidayDay { get { return optionalHolidayDay; } set { optionalHolidayDay = value; FirePropertyChanged("OptionalHolidayDay"); } }

        private string optionalHolidayDescription = string.Empty;
        public string OptionalHolidayDescription { get { return optionalHolidayDescription; } set { optionalHolidayDescription = value; FirePropertyChanged("OptionalHolidayDescription"); } }

        public string OptionalHolidayDateAsString { get { return OptionalHolidayDate.ToString("yyyy-MM-dd"); } }
    }
}
