using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// A run of holidays from one date to another.
    /// </summary>
    public class BulkHolidaysData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private DateTime fromDate = DateTime.Now;
        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FirePropertyChanged("FromDate"); } }

        private DateTime toDate = DateTime.Now;
        public DateTime ToDate { get { return toDate; } set { toDate = value; FirePropertyChanged("ToDate"); } }

        private string description = string.Empty;
        public string Description { get { return description; } set { description = value; FirePropertyChanged("Description"); } }

        public string FromDateAsString { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsString { get { return ToDate.ToString("yyyy-MM-dd"); } }
    }
}
