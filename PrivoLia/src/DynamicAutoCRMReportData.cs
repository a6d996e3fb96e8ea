using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the auto CRM reports, and the report's date range and age buckets (the summary
    /// row); the view model fills the other properties from the attributes of the same name.
    /// </summary>
    public class DynamicAutoCRMReportData : INotifyPropertyChanged
    {
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private int headerAge1 = 0;
        private int headerAge2 = 0;
        private int headerAge3 = 0;

        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }

        public int HeaderAge1
        {
            get { return headerAge1; }
            set { headerAge1 = value; FirePropertyChanged("HeaderAge1"); }
        }

        public int HeaderAge2
        {
            get { return headerAge2; }
            set { headerAge2 = value; FirePropertyChanged("HeaderAge2"); }
        }

        public int HeaderAge3
        {
            get { return headerAge3; }
            set { headerAge3 = value; FirePropertyChanged("HeaderAge3"); }
        }

        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }

        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
