/*
 * Holds a from/to date pair whose setters raise PropertyChanged so a bound view can follow edits,
 * and gives each date as a year-month-day string.
 */
using System;
using System.ComponentModel;

namespace GarlaRex.DashBoard
{
    public class DateRangeReplicationData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both dates start at construction time, time of day included; nothing checks that
        /// FromDate precedes ToDate.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;

        public DateTime ToDate {
            get { return toDate; }
            // Notifies even when the value is unchanged, and only under "ToDate", so bindings to
            // ToDateAsyyyyMMdd are not refreshed.
            set { toDate = value;
                FirePropertyChanged("ToDate");
            }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }

        public string FromDateAsyyyyMMdd
        {
            get
            {
                // Drops the time part and zero-pads month and day to two digits.
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
         public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            // Does nothing without subscribers or with an empty name.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
