/*
 * Holds one row of editable transaction values: two dates with their numbers, a transporter
 * reference, free-text fields, amounts and an id. Each change is reported through
 * INotifyPropertyChanged so bound views can refresh. Every setter stores the new value first and
 * then calls the shared FirePropertyChanges with its property name. That method raises the event
 * and, for the transporter only, puts a new CommonMstData in place of null. The two AsString
 * properties return the dates as text and raise no notifications of their own.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    public class PurchaseCFormIssuesBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for VoucherNo, declared apart from its property further down. It is text
        /// here, while the header class keeps its voucher number as an int.
        /// </summary>
        private string voucherNo = string.Empty;

        /// <summary>
        /// Starts from the shared LoginUserSession._defaultDate rather than the current time, so a
        /// new row carries that value until PLRDate is set.
        /// </summary>
        private DateTime _PLRDate = LoginUserSession._defaultDate;

        public DateTime PLRDate
        {
            get { return _PLRDate; }
            // Setters do no equality check or validation. Assigning the same value again still
            // raises PropertyChanged, and string setters accept null as given.
            set
            {
                _PLRDate = value;
                FirePropertyChanges("PLRDate");
            }
        }

        public string PLRDateAsString
        {
            // The custom pattern yyyy-MM-dd gives a four-digit year, two-digit month and two-digit
            // day joined by hyphens, and drops the time part. No notification is raised under this
            // name when PLRDate changes.
            get { return _PLRDate.ToString("yyyy-MM-dd"); }
        }

        private string _PLRNo = string.Empty;

        public string PLRNo
        {
            get { return _PLRNo; }
            set
            {
                _PLRNo = value;
                FirePropertyChanges("PLRNo");
            }
        }

        private DateTime _PRefBillDate = LoginUserSession._defaultDate;

        public DateTime PRefBillDate
        {
            get { return _PRefBillDate; }
            set
            {
                _PRefBillDate = value;
                FirePropertyChanges("PRefBillDate");
            }
        }

        private string _PRefBillNo = string.Empty;

        public string PRefBillNo
        {
            get { return _PRefBillNo; }
            set
            {
                _PRefBillNo = value;
                FirePropertyChanges("PRefBillNo");
            }
        }

        public string PRefBillDateAsString
        {
            get { return _PRefBillDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Starts as an empty CommonMstData so callers can read its members without a null check;
        /// FirePropertyChanges keeps it non-null after assignments.
        /// </summary>
        private CommonMstData pTransporter = new CommonMstData();

        public CommonMstData PTransporter
        {
            get { return pTransporter; }
            // Assigning null raises PropertyChanged for PTransporter twice. The first notification
            // carries null; the second follows after FirePropertyChanges puts a new CommonMstData
            // in its place through this same setter.
            set
            {
                pTransporter = value;
                FirePropertyChanges("PTransporter");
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

        private string driver = string.Empty;

        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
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

        private string info4 = string.Empty;

        public string Info4
        {
            get { return info4; }
            set
            {
                info4 = value;
                FirePropertyChanges("Info4");
            }
        }

        private string info3 = string.Empty;

        public string Info3
        {
            get { return info3; }
            set
            {
                info3 = value;
                FirePropertyChanges("Info3");
            }
        }

        private string info2 = string.Empty;

        public string Info2
        {
            get { return info2; }
            set
            {
                info2 = value;
                FirePropertyChanges("Info2");
            }
        }

        private string info1 = string.Empty;

        public string Info1
        {
            get { return info1; }
            set
            {
                info1 = value;
                FirePropertyChanges("Info1");
            }
        }

        /// <summary>
        /// Amounts are decimal, so assigned values stay exact in base 10. No relation between
        /// PendingValue, BillValue, AssValue or TotTaxes is enforced here; each is set on its own.
        /// </summary>
        private decimal pendingValue = 0;

        public decimal PendingValue
        {
            get { return pendingValue; }
            set
            {
                pendingValue = value;
                FirePropertyChanges("PendingValue");
            }
        }

        private long pendingId = 0;

        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanges("PendingId");
            }
        }

        private string lineInfo = string.Empty;

        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanges("LineInfo");
            }
        }

        private int select = 0;

        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanges("Select");
            }
        }

        private decimal billValue = 0;

        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanges("BillValue");
            }
        }

        private decimal assValue = 0;

        public decimal AssValue
        {
            get { return assValue; }
            set
            {
                assValue = value;
                FirePropertyChanges("AssValue");
            }
        }

        private decimal totTaxes = 0;

        public decimal TotTaxes
        {
            get { return totTaxes; }
            set
            {
                totTaxes = value;
                FirePropertyChanges("TotTaxes");
            }
        }

        private string productGroup = string.Empty;

        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
                FirePropertyChanges("ProductGroup");
            }
        }

        private string division = string.Empty;

        public string Division
        {
            get { return division; }
            set
            {
                division = value;
                FirePropertyChanges("Division");
            }
        }

        private string tin = string.Empty;

        public string Tin
        {
            get { return tin; }
            set
            {
                tin = value;
                FirePropertyChanges("Tin");
            }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        /// <summary>
        /// Date is plain text in this class, unlike the DateTime fields above, so its value is
        /// neither parsed nor formatted.
        /// </summary>
        private string date = string.Empty;

        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// Starting with an empty delegate keeps the event non-null while only += and -= are used.
        /// As a result, the null check below always passes and the PTransporter replacement runs
        /// even with no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // This runs after the event is raised, so handlers of the first notification
                    // see a null PTransporter. The replacement goes through the setter, which
                    // re-enters this method once, finds a non-null value and stops.
                    if (propertyName.Equals("PTransporter"))
                    {
                        if (PTransporter == null)
                        {
                            PTransporter = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
