/*
 * Holds the editable header of a service estimate as fields behind properties, for a bound form to
 * read and write. Every notifying setter stores the value without checks and without comparing it
 * with the old one, then calls FirePropertyChanged with its own property name. That call reaches
 * PropertyChanged only when a handler is attached, and assigning the same value again still raises
 * it. The two date-text properties have no setter and are computed from the date field on each
 * read, while the three voucher properties keep plain auto-property state. Apart from the date
 * text, nothing here relates one field to another, so any consistency between them is left to
 * callers.
 */
namespace PrivoLia.AutoModel {
    using TalleTor.Constants;
    using System;
    using System.ComponentModel;
    
    /// <summary>
    /// Header of an estimate: date, voucher, customer and vehicle details. Each notifying setter
    /// stores the value as given, null included. The object-valued fields start as fresh instances
    /// so bindings have something to read before a selection is made.
    /// </summary>
    public class AutoServiceEstimationData : System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Defaults to the local time at construction. Any saved date has to be assigned over it.
        /// </summary>
        private System.DateTime date = System.DateTime.Now;
        
        /// <summary>
        /// String fields start as string.Empty, so a binding reads empty text rather than null
        /// until a value arrives; nothing restores the empty text if null is assigned later.
        /// </summary>
        private string deliveryTime = string.Empty;
        
        private string deliveryDate = string.Empty;
        
        private string engNo = string.Empty;
        
        private string chassisNo = string.Empty;
        
        private string couponNo = string.Empty;
        
        private string mileage = string.Empty;
        
        private string customer = string.Empty;
        
        private string mobileNo = string.Empty;
        
        private string phoneNo = string.Empty;
        
        private string address = string.Empty;
        
        private string email = string.Empty;
        
        private string remarks = string.Empty;
        
        private string vehicle = string.Empty;
        
        private string lastVno = string.Empty;
        
        private bool inclusive = false;
        
        /// <summary>
        /// Zero, the same as 0m; decimal keeps fractional kilometres that NextServiceKms cannot
        /// hold.
        /// </summary>
        private decimal currentKms = default(decimal);
        
        private int nextServiceKms = 0;
        
        /// <summary>
        /// Master-data selections start as new, empty instances. Replacing one through its setter
        /// swaps the reference and raises a change, while changing members of the held instance
        /// raises nothing from this class.
        /// </summary>
        private PrivoLia.CommonMstData executive = new PrivoLia.CommonMstData();
        
        private PrivoLia.CommonMstData voucherType = new PrivoLia.CommonMstData();
        
        private PrivoLia.CommonMstData priceList = new PrivoLia.CommonMstData();
        
        private CommonMstData taxClass = new CommonMstData();
        
        /// <summary>
        /// Branch uses PartyMstData, not the CommonMstData type shared by executive, voucherType,
        /// priceList and taxClass.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        
        #region Properties
        /// <summary>
        /// The time of day is kept here, although both text forms drop it, so two values on the
        /// same day give equal texts.
        /// </summary>
        public System.DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                // Only "Date" is raised. DateAsyyyyMMdd and DateAsString are not announced, so
                // bindings to them keep their old text after a date change until refreshed some
                // other way.
                FirePropertyChanged("Date");
            }
        }
        #endregion

        /// <summary>
        /// Plain auto-properties: setting them raises no change notification. VoucherSeriesNo is
        /// not derived from the other two.
        /// </summary>
        public string VoucherSeries { get; set; }
        /// <summary>
        /// VoucherNo starts at 0, and VoucherSeries and VoucherSeriesNo start null, unlike the
        /// backed string fields that start empty.
        /// </summary>
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set;}
        
        #region Properties
        /// <summary>
        /// Raises "Inclusive" on each set; no code in this class reads the flag.
        /// </summary>
        public bool Inclusive
        {
            get
            {
                return this.inclusive;
            }
            set
            {
                this.inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gives the same text as DateAsString. The parts follow the current culture's calendar.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                // The hyphens are literal in this custom format and do not follow the culture's
                // date separator; the time of day is dropped.
                return date.ToString("yyyy-MM-dd");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Kilometres as a decimal, while NextServiceKms holds a whole number.
        /// </summary>
        public decimal CurrentKms
        {
            get
            {
                return this.currentKms;
            }
            set
            {
                // Any decimal is stored, negatives included; nothing here compares it with
                // NextServiceKms.
                this.currentKms = value;
                FirePropertyChanged("CurrentKms");
            }
        }
        #endregion

        #region Properties
        public int NextServiceKms
        {
            get
            {
                return this.nextServiceKms;
            }
            set
            {
                // Whole kilometres only; a decimal figure has to be converted by the caller before
                // it can be assigned.
                this.nextServiceKms = value;
                FirePropertyChanged("NextServiceKms");
            }
        }
        #endregion

        #region Properties
        public string MobileNo
        {
            get
            {
                return this.mobileNo;
            }
            set
            {
                // Kept as text, so leading zeros and a plus sign survive; no format or length is
                // checked.
                this.mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        #endregion

        #region Properties
        public string DateAsString
        {
            get
            {
                // Computed on each read from the date field, so a read after any change to Date
                // returns the new text even though this name is never announced.
                return date.ToString("yyyy-MM-dd");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The announced name is "LastVNo" with a capital N, matching this property rather than the
        /// field's spelling, so a binding path must use that form.
        /// </summary>
        public string LastVNo
        {
            get
            {
                return this.lastVno;
            }
            set
            {
                this.lastVno = value;
                FirePropertyChanged("LastVNo");
            }
        }
        #endregion

        #region Properties
        public string PhoneNo
        {
            get
            {
                return this.phoneNo;
            }
            set
            {
                // A separate number from MobileNo; neither is filled from the other here.
                this.phoneNo = value;
                FirePropertyChanged("PhoneNo");
            }
        }
        #endregion

        #region Properties
        public string Address
        {
            get
            {
                return this.address;
            }
            set
            {
                // Stored as one string, line breaks included; no parts are split out here.
                this.address = value;
                FirePropertyChanged("Address");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Assigning null stores null and announces it, replacing the fresh default, so readers of
        /// Branch, TaxClass, VoucherType, Executive or PriceList must allow for null after such a
        /// set.
        /// </summary>
        public PrivoLia.PartyMstData Branch
        {
            get
            {
                return this.branch;
            }
            set
            {
                this.branch = value;
                FirePropertyChanged("Branch");
            }
        }
        #endregion

        #region Properties
        public CommonMstData TaxClass
        {
            get
            {
                return this.taxClass;
            }
            set
            {
                this.taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Unrelated to VoucherSeries and VoucherNo in this class; choosing a type does not change
        /// them.
        /// </summary>
        public PrivoLia.CommonMstData VoucherType
        {
            get
            {
                return this.voucherType;
            }
            set
            {
                this.voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }
        #endregion

        #region Properties
        public PrivoLia.CommonMstData Executive
        {
            get
            {
                return this.executive;
            }
            set
            {
                this.executive = value;
                FirePropertyChanged("Executive");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Selecting a price list only stores the reference; no price is recomputed in this class.
        /// </summary>
        public PrivoLia.CommonMstData PriceList
        {
            get
            {
                return this.priceList;
            }
            set
            {
                this.priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        #endregion

        #region Properties
        public string Vehicle
        {
            get
            {
                return this.vehicle;
            }
            set
            {
                // Free text, separate from EngNo and ChassisNo; nothing links them here.
                this.vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }
        #endregion

        #region Properties
        public string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
                FirePropertyChanged("Remarks");
            }
        }
        #endregion

        #region Properties
        public string EngNo
        {
            get
            {
                return this.engNo;
            }
            set
            {
                this.engNo = value;
                FirePropertyChanged("EngNo");
            }
        }
        #endregion

        #region Properties
        public string ChassisNo
        {
            get
            {
                return this.chassisNo;
            }
            set
            {
                this.chassisNo = value;
                FirePropertyChanged("ChassisNo");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Free text. It is not parsed or compared with CurrentKms here.
        /// </summary>
        public string Mileage
        {
            get
            {
                return this.mileage;
            }
            set
            {
                this.mileage = value;
                FirePropertyChanged("Mileage");
            }
        }
        #endregion

        #region Properties
        public string Email
        {
            get
            {
                return this.email;
            }
            set
            {
                this.email = value;
                // Stored as typed; the address format is not checked.
                FirePropertyChanged("Email");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Delivery date and time are kept as free text and are not parsed or validated here.
        /// </summary>
        public string DeliveryDate
        {
            get
            {
                return this.deliveryDate;
            }
            set
            {
                this.deliveryDate = value;
                FirePropertyChanged("DeliveryDate");
            }
        }
        #endregion

        #region Properties
        public string DeliveryTime
        {
            get
            {
                return this.deliveryTime;
            }
            set
            {
                // Independent of Date: the delivery text is not built from or checked against the
                // estimate date.
                this.deliveryTime = value;
                FirePropertyChanged("DeliveryTime");
            }
        }
        #endregion

        #region Properties
        public string Customer
        {
            get
            {
                return this.customer;
            }
            set
            {
                // Name text only; MobileNo, PhoneNo, Address and Email are not filled from it
                // here.
                this.customer = value;
                FirePropertyChanged("Customer");
            }
        }
        #endregion

        #region Properties
        public string CouponNo
        {
            get
            {
                return this.couponNo;
            }
            set
            {
                // Free text; no lookup or uniqueness check is made.
                this.couponNo = value;
                FirePropertyChanged("CouponNo");
            }
        }
        #endregion

        /// <summary>
        /// Handlers get this object as sender and the property name in the event args, and they run
        /// inside the setter before it returns.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so other code can raise a change for any name. It does nothing when there is no
        /// handler or when the name is null or empty.
        /// </summary>
        public void FirePropertyChanged(string PropertyName)
        {
            // With no handler attached, a setter only stores its value, so values set before any
            // subscription are never announced.
            if(this.PropertyChanged != null)
            {
                if(!String.IsNullOrEmpty(PropertyName))
                {
                    // A new args object is made for each raise, and handlers run one after another
                    // on the calling thread.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                }
            }
        }
    }
}
