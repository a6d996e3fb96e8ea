/*
 * Holds one pay period row of a payroll year: periodicity and pay period records, a from date, a
 * to date and a comment. Setting any of them raises PropertyChanged.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class PayRollYearMstBodyData : INotifyPropertyChanged
    {
        private CommonMstData periodicity = new CommonMstData();
        private CommonMstData payPeriod = new CommonMstData();
        /// <summary>
        /// Both dates default to the moment the object is created, including the time of day,
        /// rather than to a blank value.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string comments = string.Empty;

        public string Comments { get { return comments; } set { comments = value; FirePropertyChanged("Comments"); } }
        public DateTime ToDate { get { return toDate; }set { toDate = value; FirePropertyChanged("ToDate"); } }
        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FirePropertyChanged("FromDate"); } }
        /// <summary>
        /// These strings are built on each read as a four-digit year, month and day joined by
        /// hyphens, with the time dropped. Setting FromDate or ToDate raises no notice for them, so
        /// bound views see the new text only when they read it again.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return fromDate.ToString("yyyy-MM-dd");} }
        public string ToDateAsyyyyMMdd { get { return toDate.ToString("yyyy-MM-dd"); } }
        public CommonMstData Periodicity { get { return periodicity; } set { periodicity = value; FirePropertyChanged("Periodicity"); } }
        public CommonMstData PayPeriod { get { return payPeriod; } set { payPeriod = value; FirePropertyChanged("PayPeriod"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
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
