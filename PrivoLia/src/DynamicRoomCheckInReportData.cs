using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// One row of the report, filled by name from the attributes of the returned row element, and the
    /// report's date range (the options panel).
    /// </summary>
    public class DynamicRoomCheckInReportData : INotifyPropertyChanged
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

        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        // The room availability chart: a room type's rooms on a check-in or reservation date, and
        // the chart's day columns.
        public string RoomType { get; set; } = string.Empty;
        public string CheckInDate { get; set; } = string.Empty;
        public string ReservationDate { get; set; } = string.Empty;
        public int TotalRooms { get; set; }
        public int ResRooms { get; set; }
        public int CheckInRooms { get; set; }
        public string Date1 { get; set; } = string.Empty;
        public string Date2 { get; set; } = string.Empty;
        public string Date3 { get; set; } = string.Empty;
        public string Date4 { get; set; } = string.Empty;
        public string Date5 { get; set; } = string.Empty;
        public string Date6 { get; set; } = string.Empty;
        public string Date7 { get; set; } = string.Empty;
        public string Date8 { get; set; } = string.Empty;
        public string Date9 { get; set; } = string.Empty;
        public string Date10 { get; set; } = string.Empty;
        public string Date11 { get; set; } = string.Empty;
        public string Date12 { get; set; } = string.Empty;
        public string Date13 { get; set; } = string.Empty;
        public string Date14 { get; set; } = string.Empty;
        public string Date15 { get; set; } = string.Empty;
        public string Date16 { get; set; } = string.Empty;
        public string Date17 { get; set; } = string.Empty;
        public string Date18 { get; set; } = string.Empty;
        public string Date19 { get; set; } = string.Empty;
        public string Date20 { get; set; } = string.Empty;
        public string Date21 { get; set; } = string.Empty;
        public string Date22 { get; set; } = string.Empty;
        public string Date23 { get; set; } = string.Empty;
        public string Date24 { get; set; } = string.Empty;
        public string Date25 { get; set; } = string.Empty;
        public string Date26 { get; set; } = string.Empty;
        public string Date27 { get; set; } = string.Empty;
        public string Date28 { get; set; } = string.Empty;
        public string Date29 { get; set; } = string.Empty;
        public string Date30 { get; set; } = string.Empty;
        public string Date31 { get; set; } = string.Empty;
    }
}
