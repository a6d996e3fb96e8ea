/*
 * Holds one row of monthly incentive report data: period, designation, task, employee, score and
 * incentive amount, plus voucher and user text, with change notification through
 * INotifyPropertyChanged. Most setters store the value and then raise PropertyChanged with their
 * own name, while RowNo and TransId only store. Detail rows go in DetailsList, which this class
 * creates empty and neither fills nor reads, and TotalScore and Incentive are assigned values
 * rather than sums over those details.
 */
using PrivoLia.PMSModel;
using TalleTor;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Windows.Controls;


namespace PrivoLia
{
    public class DynamicMonthlyIncentivesReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both range bounds default to the local clock time at construction, time of day included.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string  date = string.Empty;
        private string voucherNo = string.Empty;

        private string vs = string.Empty;
        private string vn = string.Empty;
        private string userName = string.Empty;
        private string time = string.Empty;

        /// <summary>
        /// Month and Year are text, so nothing checks them against the date range or against valid
        /// calendar values.
        /// </summary>
        private string month = string.Empty;
        private string year = string.Empty;
        private string designation = string.Empty;

        private string task = string.Empty;
        private string employee = string.Empty;
        /// <summary>
        /// Score and incentive start at zero and accept any decimal.
        /// </summary>
        private decimal totalscore = 0;
        private decimal incentive = 0;
        /// <summary>
        /// A public field, not a property, created empty once per instance. Replacing the field
        /// raises no PropertyChanged, while adding to or removing from the collection raises its
        /// own CollectionChanged.
        /// </summary>
        public ObservableCollection<MonthlyIncentivesDetailsData> DetailsList = new ObservableCollection<MonthlyIncentivesDetailsData>();

        /// <summary>
        /// Details is a separate string and is not built from DetailsList.
        /// </summary>
        private string details = string.Empty;
        private int menuItemId = 0;
        /// <summary>
        /// Row number and transaction id default to zero and carry no change notification.
        /// </summary>
        private int rowNo = 0;
        private long transid = 0;


        public string Details
        {
            get
            {
                return details;
            }
            set
            {
                details = value;
                FirePropertyChanged("Details");
            }
        }
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
                FirePropertyChanged("MenuItemId");
            }
        }
        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }
        
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }       
        public string VS
        {
            get { return vs; }
            set
            {
                vs = value;
                FirePropertyChanged("VS");
            }
        }        
        public string VN
        {
            get { return vn; }
            set
            {
                vn = value;
                FirePropertyChanged("VN");
            }
        }         
        public string Time
        {
            get { return time; }
            set
            {
                time = value;
                FirePropertyChanged("Time");
            }
        }
        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                FirePropertyChanged("UserName");
            }
        }
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }
        /// <summary>
        /// Derived on every read as four-digit year, two-digit month and two-digit day joined by
        /// hyphens, with no event of its own when FromDate changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }

        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }


        public string Month
        {
            get { return month; }
            set
            {
                month = value;
                FirePropertyChanged("Month");
            }
        }
        public string Year
        {
            get { return year; }
            set
            {
                year = value;
                FirePropertyChanged("Year");
            }
        }
        public string Designation
        {
            get { return designation; }
            set
            {
                designation = value;
                FirePropertyChanged("Designation");
            }
        }
        public string Task
        {
            get { return task; }
            set
            {
                task = value;
                FirePropertyChanged("Task");
            }
        }
        public string Employee
        {
            get { return employee; }
            set
            {
                employee = value;
                FirePropertyChanged("Employee");
            }
        }
        /// <summary>
        /// TotalScore and Incentive are stored as given; neither is computed from the other.
        /// </summary>
        public decimal TotalScore
        {
            get { return totalscore; }
            set
            {
                totalscore = value;
                FirePropertyChanged("TotalScore");
            }
        }
        public decimal Incentive
        {
            get { return incentive; }
            set
            {
                incentive = value;
                FirePropertyChanged("Incentive");
            }

        }
        /// <summary>
        /// RowNo only assigns, so a bound view is not told when it changes.
        /// </summary>
        public int RowNo { 
            get
            {
                return rowNo;
            }
            set
            {
                rowNo = value;
            }
        }
        public long TransId
        {
            get
            {
                return transid;
            }
            set
            {
                transid = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;      

        /// <summary>
        /// Raises PropertyChanged synchronously with this object as sender when listeners exist and
        /// the name is non-empty; a handler exception surfaces from the setter after the field has
        /// changed.
        /// </summary>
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
