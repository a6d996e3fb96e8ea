using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// One day of the weekly holidays (Enable 1 marks it a holiday).
    /// </summary>
    public class WeeklyHolidaysBodyData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private DateTime date = DateTime.Now;
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }

        private string day = string.Empty;
        public string Day { get { return day; } set { day = value; FirePropertyChanged("Day"); } }

        private int enable = 0;
        public int Enable { get { return enable; } set { enable = value; FirePropertyChanged("Enable"); } }

        private string description = string.Empty;
        public string Description { get { return description; } set { description = value; FirePropertyChanged("Description"); } }
    }
}
