/*
 * Holds one row of the number-of-invoices report: a branch name and date label as text, the
 * invoice count, and the FromDate–ToDate range the rows belong to. The setters only store their
 * values and raise no change events. The yyyy-MM-dd properties format the range dates on each
 * read.
 */
using System;
using System.Windows;
using System.Xml.Serialization;

using Microsoft.Win32;
using TalleTor.Constants;

namespace PrivoLia.ReportsModel
{
    public class NumberofInvoiceReportData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Both range ends default to the moment of construction, so an untouched instance covers a
        /// range that starts and ends at the same instant.
        /// </summary>
        private DateTime fromDate = System.DateTime.Now;
        public DateTime FromDate
        {
            get { return this.fromDate; }
            set
            {
                this.fromDate = value;
            }
        }

        private DateTime toDate = System.DateTime.Now;
        public DateTime ToDate
        {
            get { return this.toDate; }
            set
            {
                this.toDate = value;
            }
        }
        /// <summary>
        /// Date and Branch are plain strings here, unlike the DateTime and CommonMstData forms in
        /// the day-end report row, and they default to empty rather than null.
        /// </summary>
        string date = string.Empty;

        public string Date
        {
          
            get
            {
               
                return date;
            }
            set
            {
                date = value;
             
            }
        }
        string branch = string.Empty;

        public string Branch
        {
            get
            {

                return branch;
            }
            set
            {
                branch = value;
            }
        
        }
        /// <summary>
        /// Stored as a count set by the caller; nothing here checks it against the date range.
        /// </summary>
        private long noOfInvoices = 0;

        public long NoOfInvoices
        {
            get { return noOfInvoices; }
            set { noOfInvoices = value; }
        }
        public NumberofInvoiceReportData()
        { }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Sends the event only when a handler is attached and the name is non-empty, so a null or
        /// empty name is ignored rather than treated as a change to all properties.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }

        }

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
    }
}
