/*
 * Holds the header values of a transaction form: voucher numbering, party and branch references,
 * transport and reference-bill fields, a from/to date range and the form date. Each assignment
 * raises PropertyChanged. Field initializers set the dates from the local clock, and the
 * constructor then overwrites Date with the value from ListHelper.GetServerDate. Every setter goes
 * through FirePropertyChanges, which also puts a new CommonMstData in place of a null Branch or
 * Party, but only while a handler is attached. The AsString and Asyyyy-MM-dd properties return
 * dates as hyphenated year-month-day text without the time.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    public class PurchaseCFormIssuesHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Stored as an int and accepted unchecked; nothing here ties it to VoucherNo or
        /// VoucherSeries.
        /// </summary>
        private int manualVoucher = 0;

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }

        /// <summary>
        /// Numeric here, while the body class stores its voucher number as text; this code does not
        /// link the two.
        /// </summary>
        private int voucherNo = 0;

        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        private string voucherSeriesNo = string.Empty;

        public string VoucherSeriesNo
        {
            get { return voucherSeriesNo; }
            set
            {
                voucherSeriesNo = value;
                FirePropertyChanges("VoucherSeriesNo");
            }
        }

        private string voucherSeries = string.Empty;

        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }

        private string remarks = string.Empty;

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        private string broker = string.Empty;

        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }

        private string waybill = string.Empty;

        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }

        private string vehicle = string.Empty;

        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        private string lrNo = string.Empty;

        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanges("LRNo");
            }
        }

        /// <summary>
        /// Defaults to DateTime.Now, the local machine clock, unlike Date, which the constructor
        /// sets from the server.
        /// </summary>
        private DateTime lrDate = DateTime.Now;

        public DateTime LRDate
        {
            get { return lrDate; }
            set
            {
                lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }

        public string LRDateAsString
        {
            get { return lrDate.ToString("yyyy-MM-dd"); }
        }

        private string refBillNo = string.Empty;

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        private DateTime refBillDate = DateTime.Now;

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }

        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        private DateTime toDate = DateTime.Now;

        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanges("ToDate");
            }
        }

        /// <summary>
        /// Reads through the ToDate property, which returns the same field, and keeps only the date
        /// part. Nothing checks that FromDate is not after ToDate.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }

        private DateTime fromDate = DateTime.Now;

        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanges("FromDate");
            }
        }

        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Starts non-null so callers and bindings can read its members immediately.
        /// </summary>
        private CommonMstData party = new CommonMstData();

        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }

        private DateTime date = DateTime.Now;

        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }

        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        private CommonMstData branch = new CommonMstData();

        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        private string lastVNo = string.Empty;

        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        /// <summary>
        /// Field initializers run before this body. Date therefore ends with the server date, while
        /// LRDate, RefBillDate, FromDate and ToDate keep the local clock time. GetServerDate is
        /// called on every construction, and any exception it throws leaves the constructor.
        /// </summary>
        public PurchaseCFormIssuesHeaderData()
        {
            ListHelper hlpr = new ListHelper();
            DateTime today = hlpr.GetServerDate();
            // Writes the field directly; no handler can be attached yet, so no notification would
            // be raised anyway.
            this.date = today;
        }

        /// <summary>
        /// Left null until a handler subscribes, so FirePropertyChanges does nothing before then.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The null replacement sits inside the subscriber check, so with no handlers a
                    // Branch or Party set to null stays null. With handlers, the first event
                    // reports null, and the replacement re-enters through the setter and raises a
                    // second event.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                            Branch = new CommonMstData();
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                            Party = new CommonMstData();
                    }
                }
            }
        }
    }
}
