using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// One row of the investigations report, filled by name from the attributes of the returned row
    /// element, and the report's date range (the options panel).
    /// </summary>
    public class HSPInvestigationsReportData : INotifyPropertyChanged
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
    }
}
