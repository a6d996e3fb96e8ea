/*
 * Holds one row of a report listing ad hoc earnings and deductions, along with the date range and
 * the labels the report is run for, and exposes each as a bindable property. Most setters store
 * the value and then call FireProperyChanged with a property name, which raises PropertyChanged
 * for any subscriber. UserName, Time and Employee only store the value. FromDate and ToDate also
 * feed two read-only properties that turn them into text. No member needs another to be set first.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using TalleTor;
using TalleTor.Constants;

namespace PrivoLia
{
    public class AdhocEarAndDedListingReportData : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Both dates start as the clock reading taken when the object is built, time of day
        /// included, and keep it until a caller sets them.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        string date = string.Empty;
        string voucherNo = string.Empty;
        string vS = string.Empty;
        string vN = string.Empty;
        string branch = string.Empty;
        string payLocation = string.Empty;
        string month = string.Empty;
        string remarks = string.Empty;
        string employee = string.Empty;
        string payComponent = string.Empty;
        /// <summary>
        /// Both amounts start at zero, and the setters store any value, including negatives.
        /// </summary>
        decimal earnings = default(decimal);
        decimal deductions = default(decimal);
        string time = string.Empty;
        string userName = string.Empty;

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        
        public string Time
        {
            get { return time; }
            set { time = value; }
        }
        /// <summary>
        /// Earnings and Deductions are independent here, so setting one leaves the other as it was,
        /// unlike the editable AdhocEarDedBodyData rows.
        /// </summary>
        public decimal Earnings
        {
            get { return earnings; }
            set 
            { 
                earnings = value;
                FireProperyChanged("Earnings");
            }
        }
        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FireProperyChanged("Deductions");
            }
        }

        public string PayComponent
        {
            get { return payComponent; }
            set
            {
                payComponent = value;
                FireProperyChanged("PayComponent");
            }
        }


        public string Employee
        {
            get { return employee; }
            set
            {
                employee = value;
            }
        }
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FireProperyChanged("Remarks");
            }
        }
        public string Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FireProperyChanged("Branch");
            }
        }
        public string PayLocation
        {
            get { return payLocation; }
            set
            {
                payLocation = value;
                FireProperyChanged("PayLocation");
            }
        }
        public string Month
        {
            get { return month; }
            set
            {
                month = value;
                FireProperyChanged("Month");
            }
        }
        public string VS
        {
            get { return vS; }
            set
            {
                vS = value;
                FireProperyChanged("VS");
            }
        }
        public string VN
        {
            get { return vN; }
            set
            {
                vN = value;
                FireProperyChanged("VN");
            }
        }
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FireProperyChanged("Date");
            }
        }
        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FireProperyChanged("VoucherSeriesNo");
            }
        }
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }
        /// <summary>
        /// The custom pattern pads month and day to two digits, so month 3 and day 5 come out as
        /// "-03-05", and the text sorts in date order. The value is rebuilt on each read and raises
        /// no change event of its own, so a listener only sees a new FromDate here when it reads
        /// this property again.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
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
        #endregion

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no listener is subscribed, because PropertyChanged has no default
        /// handler and is null until one is added. It also skips null or empty names, so every
        /// raised event carries a property name.
        /// </summary>
        void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}
