/*
 * Holds a date range, a company name, a physical path and six integer DonotCarryforward flags as a
 * bindable object. Each setter stores its value and raises PropertyChanged through the private
 * FirePropertyChanged. Setting DonotCarryforwardMasters also rewrites the other five flags to
 * match it. This happens only while a handler is attached, because FirePropertyChanged returns
 * early when PropertyChanged is null.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class CreateCompanyTemplateData: INotifyPropertyChanged
    {
        /// <summary>
        /// Both dates default to the clock time at which the instance is created.
        /// </summary>
        private DateTime fromDate=DateTime.Now;
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }
        /// <summary>
        /// Reads through the FromDate property and formats it as four-digit year, month and day
        /// joined by hyphens; no change event is raised for this text, so listeners must re-read it
        /// when FromDate changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }
        private DateTime toDate=DateTime.Now;
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }
        private string companyName=string.Empty;
        public string CompanyName
        {
            get { return companyName; }
            set
            {
                companyName = value;
                FirePropertyChanged("CompanyName");
            }
        }
        private string physicalPath=string.Empty;
        public string PhysicalPath
        {
            get { return physicalPath; }
            set
            {
                physicalPath = value;
                FirePropertyChanged("PhysicalPath");
            }
        }
        /// <summary>
        /// The six DonotCarryforward flags are plain ints; the code only tests for 1, and only
        /// DonotCarryforwardMasters drives the others.
        /// </summary>
        private int donotCarryforwardTransactionConfigurations=0;
        public int DonotCarryforwardTransactionConfigurations
        {
            get { return donotCarryforwardTransactionConfigurations; }
            set
            {
                donotCarryforwardTransactionConfigurations = value;
                FirePropertyChanged("DonotCarryforwardTransactionConfigurations");
            }
        }
        private int donotCarryforwardReportConfigurations=0;
        public int DonotCarryforwardReportConfigurations
        {
            get { return donotCarryforwardReportConfigurations; }
            set
            {
                donotCarryforwardReportConfigurations = value;
                FirePropertyChanged("DonotCarryforwardReportConfigurations");
            }
        }
        private int donotCarryforwardVoucherSeriesConfigurations=0;
        public int DonotCarryforwardVoucherSeriesConfigurations
        {
            get { return donotCarryforwardVoucherSeriesConfigurations; }
            set
            {
                donotCarryforwardVoucherSeriesConfigurations = value;
                FirePropertyChanged("DonotCarryforwardVoucherSeriesConfigurations");
            }
        }
        private int donotCarryforwardPrintDesigns=0;
        public int DonotCarryforwardPrintDesigns
        {
            get { return donotCarryforwardPrintDesigns; }
            set
            {
                donotCarryforwardPrintDesigns = value;
                FirePropertyChanged("DonotCarryforwardPrintDesigns");
            }
        }

        private int donotCarryforwardMasters = 0;
        public int DonotCarryforwardMasters
        {
            get { return donotCarryforwardMasters; }
            set
            {
                donotCarryforwardMasters = value;
                FirePropertyChanged("DonotCarryforwardMasters");
            }
        }

        private int donotCarryforwardTransactions = 0;
        public int DonotCarryforwardTransactions
        {
            get { return donotCarryforwardTransactions; }
            set
            {
                donotCarryforwardTransactions = value;
                FirePropertyChanged("DonotCarryforwardTransactions");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private, so only the setters raise notifications; it does nothing when no handler is
        /// attached or the name is null or empty.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The Masters notification is raised first, then the cascade runs; each of the
                    // five assignments below goes through its setter and raises its own event, so
                    // listeners see six notifications in all.
                    if (propertyName.Equals("DonotCarryforwardMasters"))
                    {
                        // Only exactly 1 sets the dependent flags; any other value, including 2 or
                        // -1, clears them all to 0. Setting Masters again, even to the same value,
                        // overwrites any dependent flag changed on its own since the last cascade.
                        if (DonotCarryforwardMasters.Equals(1))
                        {
                            DonotCarryforwardTransactions = 1;
                            DonotCarryforwardTransactionConfigurations = 1;
                            DonotCarryforwardReportConfigurations = 1;
                            DonotCarryforwardPrintDesigns = 1;
                            DonotCarryforwardVoucherSeriesConfigurations = 1;
                        }
                        else
                        {
                            DonotCarryforwardTransactions = 0;
                            DonotCarryforwardTransactionConfigurations = 0;
                            DonotCarryforwardReportConfigurations = 0;
                            DonotCarryforwardPrintDesigns = 0;
                            DonotCarryforwardVoucherSeriesConfigurations = 0;
                        }
                    }
                }
            }
        }
    }
}
