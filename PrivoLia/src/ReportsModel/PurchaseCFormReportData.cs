/*
 * Holds one row of a purchase report together with the from/to date range that bounds it, as a
 * plain object a view can bind to. Every property keeps its value in a private backing field whose
 * initializer sets the default: an empty string for text, zero for amounts and the current clock
 * time for the two dates. Setters that call FireProperyChanged notify listeners on each
 * assignment, even when the new value equals the old one. Setters that skip it give no notice, so
 * a bound view shows their new value only when it reads the property again. Nothing here parses,
 * validates or links one field to another; callers fill the values in whatever order they like.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    public class PurchaseCFormReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Set from DateTime.Now when the object is built, so the default range start carries the
        /// current time of day rather than midnight.
        /// </summary>
        private DateTime fromDate = DateTime.Now; 
        public DateTime FromDate
        {
            get { return fromDate; }
            // Only the name "FromDate" is raised here; the formatted FromDateAsyyyyMMdd below gets
            // no notice of its own, so a view bound to that string does not refresh when this
            // value changes.
            set { fromDate = value; FireProperyChanged("FromDate"); }
        }
        /// <summary>
        /// Derived on each read from FromDate with the custom pattern year-month-day, zero-padded
        /// and joined by hyphens, which drops the time part; a day of 5 in month 3 renders its
        /// month and day as "03-05".
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// Same default as fromDate, so a new object starts with a range whose ends both fall on
        /// the moment of construction.
        /// </summary>
        private DateTime toDate = DateTime.Now; 
        public DateTime ToDate
        {
            get { return toDate; }
            // As with FromDate, only "ToDate" is raised, never "ToDateAsyyyyMMdd".
            set { toDate = value; FireProperyChanged("ToDate"); }
        }
        /// <summary>
        /// Formatted the same way as FromDateAsyyyyMMdd: the time of day is dropped and only the
        /// date part of ToDate remains.
        /// </summary>
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// Kept as text, not as a DateTime, so no format is checked or applied; whatever string the
        /// caller assigns is what the report shows.
        /// </summary>
        private string date = String.Empty; 
        public string Date
        {
            get { return date; }
            // Sets the field without any change notice, unlike FromDate and ToDate.
            set { date = value; }
        }

        private string voucherNo = String.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        private string branch = String.Empty;
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }

        private string party = String.Empty;
        public string Party
        {
            get { return party; }
            // Raises a notice, while the neighbouring VoucherNo, Branch and RefBillNo setters do
            // not; a view bound to those will not refresh on assignment.
            set { party = value; FireProperyChanged("Party"); }
        }

        private string refBillNo = String.Empty ;
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; }
        }

        private string refBillDate = String.Empty; 
        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; }
        }

        private string lrNo = String.Empty;
        public string LRNo
        {
            get { return lrNo; }
            set { lrNo = value; FireProperyChanged("LRNo"); }
        }

        private string lrDate = String.Empty;
        public string LRDate
        {
            get { return lrDate; }
            set { lrDate = value; FireProperyChanged("LRDate"); }
        }

        private string broker = String.Empty;
        public string Broker
        {
            get { return broker; }
            set { broker = value; }
        }

        private string waybill = String.Empty;
        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; }
        }

        private string driver = String.Empty;
        public string Driver
        {
            get { return driver; }
            set { driver = value; }
        }

        private string remarks = String.Empty;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        private string againestVoucherNo = String.Empty;
        public string AgainestVoucherNo
        {
            get { return againestVoucherNo; }
            // The notice string repeats the property name exactly as spelled, so renaming the
            // property means changing this literal too, or listeners will watch a name that no
            // longer exists.
            set { againestVoucherNo = value; FireProperyChanged("AgainestVoucherNo"); }
        }

        private string againestVoucherDate = String.Empty;
        public string AgainestVoucherDate
        {
            get { return againestVoucherDate; }
            set { againestVoucherDate = value; FireProperyChanged("AgainestVoucherDate"); }
        }

        private string division = String.Empty;
        public string Division
        {
            get { return division; }
            set { division = value; FireProperyChanged("Division"); }
        }

        private string tin = String.Empty;
        public string Tin
        {
            get { return tin; }
            set { tin = value; FireProperyChanged("Tin"); }
        }

        private string productGroup = String.Empty;
        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FireProperyChanged("ProductGroup"); }
        }

        private string unit = String.Empty;
        public string Unit
        {
            get { return unit; }
            set { unit = value; FireProperyChanged("Unit"); }
        }

        /// <summary>
        /// Numeric fields start at zero, so a row whose amounts are never assigned reports zero
        /// instead of an empty value.
        /// </summary>
        private decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FireProperyChanged("Qty"); }
        }

        private decimal billValue = 0;
        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FireProperyChanged("BillValue"); }
        }

        private decimal assVal = 0;
        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FireProperyChanged("AssVal"); }
        }

        /// <summary>
        /// Stored as given; it is not computed from BillValue or AssVal, so any sum must be worked
        /// out by the caller.
        /// </summary>
        private decimal totTaxes = 0;
        public decimal TotTaxes
        {
            get { return totTaxes; }
            set { totTaxes = value; FireProperyChanged("TotTaxes"); }
        }
        /// <summary>
        /// Auto-property with no backing field and no notice; it defaults to zero until assigned.
        /// </summary>
        public int RNo { get; set; }

        private string vehicle = String.Empty;
        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; }
        }

        private string formula1 = String.Empty;
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; FireProperyChanged("Formula1"); }
        }

        private string formula2 = String.Empty;
        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; FireProperyChanged("Formula2"); }
        }

        private string formula3 = String.Empty;
        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; FireProperyChanged("Formula3"); }
        }

        private string info1 = String.Empty;
        public string Info1
        {
            get { return info1; }
            set { info1 = value; FireProperyChanged("Info1"); }
        }

        private string info2 = String.Empty;
        public string Info2
        {
            get { return info2; }
            set { info2 = value; FireProperyChanged("Info2"); }
        }

        private string info3 = String.Empty;
        public string Info3
        {
            get { return info3; }
            set { info3 = value; FireProperyChanged("Info3"); }
        }

        private string info4 = String.Empty;
        public string Info4
        {
            get { return info4; }
            set { info4 = value; FireProperyChanged("Info4"); }
        }

        /// <summary>
        /// Each of these setters raises its own property name, so listeners can follow them one by
        /// one.
        /// </summary>
        private string pBroker = String.Empty;
        public string PBroker
        {
            get { return pBroker; }
            set { pBroker = value; FireProperyChanged("PBroker"); }
        }

        private string pWaybill = String.Empty;
        public string PWaybill
        {
            get { return pWaybill; }
            set { pWaybill = value; FireProperyChanged("PWaybill"); }
        }

        private string pVehicle = String.Empty;
        public string PVehicle
        {
            get { return pVehicle; }
            set { pVehicle = value; FireProperyChanged("PVehicle"); }
        }

        private string pDriver = String.Empty;
        public string PDriver
        {
            get { return pDriver; }
            set { pDriver = value; FireProperyChanged("PDriver"); }
        }

        private string pRemarks = String.Empty;
        public string PRemarks
        {
            get { return pRemarks; }
            set { pRemarks = value; FireProperyChanged("PRemarks"); }
        }

        private string pTransporter = String.Empty;
        public string PTransporter
        {
            get { return pTransporter; }
            set { pTransporter = value; FireProperyChanged("PTransporter"); }
        }

        private string pRefBillNo = String.Empty;
        public string PRefBillNo
        {
            get { return pRefBillNo; }
            set { pRefBillNo = value; FireProperyChanged("PRefBillNo"); }
        }

        private string pRefBillDate = String.Empty;
        public string PRefBillDate
        {
            get { return pRefBillDate; }
            set { pRefBillDate = value; FireProperyChanged("PRefBillDate"); }
        }

        private string pLRNo = String.Empty;
        public string PLRNo
        {
            get { return pLRNo; }
            set { pLRNo = value; FireProperyChanged("PLRNo"); }
        }

        private string pLRDate = String.Empty;
        public string PLRDate
        {
            get { return pLRDate; }
            set { pLRDate = value; FireProperyChanged("PLRDate"); }
        }

        private string mobileNo = String.Empty;
        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FireProperyChanged("MobileNo"); }
        }

        private string email = String.Empty;
        public string Email
        {
            get { return email; }
            set { email = value; FireProperyChanged("Email"); }
        }

        private string address1 = String.Empty;
        public string Address1
        {
            get { return address1; }
            set { address1 = value; FireProperyChanged("Address1"); }
        }

        private string address2 = String.Empty;
        public string Address2
        {
            get { return address2; }
            set { address2 = value; FireProperyChanged("Address2"); }
        }

        private string gst = String.Empty;
        public string GST
        {
            get { return gst; }
            set { gst = value; FireProperyChanged("GST"); }
        }

        /// <summary>
        /// Kept as free text like Date; no clock value is taken or formatted here.
        /// </summary>
        private string time = String.Empty;
        public string Time
        {
            get { return time; }
            set { time = value; }
        }


        /// <summary>
        /// Assignment gives no notice, as with BranchZone below.
        /// </summary>
        private string userName = String.Empty;
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        private string branchZone = String.Empty;
        public string BranchZone
        {
            get { return branchZone; }
            set { branchZone = value; }
        }

        /// <summary>
        /// Does no work itself; every default comes from the field initializers, which run before
        /// this body.
        /// </summary>
        public PurchaseCFormReportData()
        {

        }

        /// <summary>
        /// Remains null until a listener subscribes; FireProperyChanged checks for that before
        /// raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The single path through which setters notify. It does nothing when there are no
        /// listeners, and it ignores a null or empty name, so this class can never send the
        /// empty-name notice that tells bound views every property has changed.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The sender is this object and the name is the literal the setter passed in,
                    // which must match the public property name for binding to pick up the change.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
