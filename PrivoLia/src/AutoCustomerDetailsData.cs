/*
 * Stores one service job card and its customer as a bindable record. Each property setter stores
 * its value and calls FirePropertyChanged, which raises PropertyChanged under the property's
 * literal name. For Branch, Location, Model and Customer it also replaces a null value by calling
 * that property's own setter, which re-enters FirePropertyChanged once. No setter compares the new
 * value with the old, so assigning an unchanged value still notifies. The empty constructor leaves
 * every starting value to the field initialisers.
 */
using TalleTor;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Bindable record of a vehicle service job card and its customer. Reference-type members start
    /// as new instances, so bindings on their sub-properties have an object to read before anything
    /// is loaded.
    /// </summary>
    public class AutoCustomerDetailsData: INotifyPropertyChanged
    {
        /// <summary>
        /// String fields start as string.Empty, so a binding reads empty text until a value is
        /// loaded. No setter checks its input, though, so null can still be stored later.
        /// </summary>
        private string jobcardNo = string.Empty;

        private string vehicleNo = string.Empty;

        /// <summary>
        /// Replaced with an empty instance if later set to null, but only while a handler is
        /// attached (see FirePropertyChanged).
        /// </summary>
        private PrivoLia.PartyMstData customer =
            new PrivoLia.PartyMstData();

        /// <summary>
        /// MobileNo and PhoneNo are separate fields with no shared format or validation, and
        /// nothing copies either into Customer.
        /// </summary>
        private string mobileNo = string.Empty;

        /// <summary>
        /// Dates and times in this record are plain strings. No format is enforced here.
        /// </summary>
        private string deliveryDate = string.Empty;

        /// <summary>
        /// Kilometre readings are decimals. Nothing here keeps them non-negative or ties CurrentKms
        /// to NextServiceKms.
        /// </summary>
        private decimal currentKms = 0;

        private string serviceType = string.Empty;

        private decimal nextServiceKms = 0;

        private string nextServiceDate = string.Empty;

        private string serviceExecutive = string.Empty;

        private string date = string.Empty;

        private string voucherNo = string.Empty;

        private string deliveryTime = string.Empty;

        private string couponNo = string.Empty;

        private string phoneNo = string.Empty;

        private string email = string.Empty;

        private string engNo = string.Empty;

        private string chassisNo = string.Empty;

        private string address1 = string.Empty;

        private string address2 = string.Empty;

        private PrivoLia.CommonMstData model = new PrivoLia.CommonMstData();

        /// <summary>
        /// BillValue is stored exactly as assigned, with no rounding and no sign check, and nothing
        /// here derives it from other fields.
        /// </summary>
        private decimal billValue = 0;

        /// <summary>
        /// Branch is a PartyMstData, while Location, Model, Executive and VoucherType are
        /// CommonMstData. Each null replacement in FirePropertyChanged must build the matching
        /// type.
        /// </summary>
        private PrivoLia.PartyMstData branch =
            new PrivoLia.PartyMstData();

        private PrivoLia.CommonMstData location = new PrivoLia.CommonMstData();

        /// <summary>
        /// Executive and VoucherType are not in the null-replacement list, so assigning null leaves
        /// them null.
        /// </summary>
        private PrivoLia.CommonMstData executive = new PrivoLia.CommonMstData();

        private PrivoLia.CommonMstData voucherType = 
            new PrivoLia.CommonMstData();

        private string remarks = string.Empty;

        /// <summary>
        /// Nothing runs here, so a new instance already holds empty strings, zero decimals and
        /// fresh empty objects from the initialisers.
        /// </summary>
        public AutoCustomerDetailsData()
        { }

        /// <summary>
        /// Trace with a handler attached: setting Branch to null stores null and notifies "Branch".
        /// FirePropertyChanged then finds null and assigns a new PartyMstData through this setter,
        /// which notifies "Branch" again. On that second pass the value is non-null, so it stops.
        /// </summary>
        public PrivoLia.PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public PrivoLia.CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }

        /// <summary>
        /// Each decimal setter notifies even when the value is unchanged. Setting BillValue to 0 on
        /// a fresh record still raises "BillValue".
        /// </summary>
        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }

        public PrivoLia.CommonMstData Model
        {
            get { return model; }
            set
            {
                model = value;
                FirePropertyChanged("Model");
            }
        }

        public string PhoneNo
        {
            get { return phoneNo; }
            set
            {
                phoneNo = value;
                FirePropertyChanged("PhoneNo");
            }
        }

        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }

        public string EngNo
        {
            get { return engNo; }
            set
            {
                engNo = value;
                FirePropertyChanged("EngNo");
            }
        }

        public string ChassisNo
        {
            get { return chassisNo; }
            set
            {
                chassisNo = value;
                FirePropertyChanged("ChassisNo");
            }
        }

        public string Address1
        {
            get { return address1; }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }

        public string Address2
        {
            get { return address2; }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }

        public string JobcardNo
        {
            get { return jobcardNo; }
            set
            {
                jobcardNo = value;
                FirePropertyChanged("JobcardNo");
            }
        }

        public string VehicleNo
        {
            get { return vehicleNo; }
            set
            {
                vehicleNo = value;
                FirePropertyChanged("VehicleNo");
            }
        }

        /// <summary>
        /// Customer follows the same null-replacement path as Branch. A listener that reacts to the
        /// first notification still reads null at that moment.
        /// </summary>
        public PrivoLia.PartyMstData Customer
        {
            get { return customer; }
            set
            {
                customer = value;
                FirePropertyChanged("Customer");
            }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        public decimal CurrentKms
        {
            get { return currentKms; }
            set
            {
                currentKms=value;
                FirePropertyChanged("CurrentKms");
            }
        }

        public decimal NextServiceKms
        {
            get { return nextServiceKms; }
            set
            {
                nextServiceKms = value;
                FirePropertyChanged("NextServiceKms");
            }
        }

        public string NextServiceDate
        {
            get { return nextServiceDate; }
            set
            {
                nextServiceDate = value;
                FirePropertyChanged("NextServiceDate");
            }
        }

        public string ServiceExecutive
        {
            get { return serviceExecutive; }
            set
            {
                serviceExecutive = value;
                FirePropertyChanged("ServiceExecutive");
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

        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }

        public string ServiceType
        {
            get { return serviceType; }
            set
            {
                serviceType = value;
                FirePropertyChanged("ServiceType");
            }
        }

        /// <summary>
        /// Executive and VoucherType have no null replacement. After Executive is set to null, a
        /// binding on one of its sub-properties has no object to read until a non-null value is
        /// assigned.
        /// </summary>
        public PrivoLia.CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        public PrivoLia.CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }

        public string CouponNo
        {
            get { return couponNo; }
            set
            {
                couponNo= value;
                FirePropertyChanged("CouponNo");
            }
        }

        public string DeliveryTime
        {
            get { return deliveryTime; }
            set
            {
                deliveryTime = value;
                FirePropertyChanged("DeliveryTime");
            }
        }

        public string DeliveryDate
        {
            get { return deliveryDate; }
            set
            {
                deliveryDate = value;
                FirePropertyChanged("DeliveryDate");
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// A handler attached later gets no notification for values already set. Any null assigned
        /// to Branch, Location, Model or Customer before that stays null until reassigned.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged, then swaps a null Branch, Location, Model or Customer for an
        /// empty instance. The swap runs only when a handler is attached, so with no subscriber a
        /// null assignment stays null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // This check comes first, so with no subscriber the method returns before any
            // replacement runs.
            if (null != PropertyChanged)
            {
                // An empty or null name raises nothing. Every caller in this class passes a
                // literal property name.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The notification carrying null goes out before the replacement. A listener
                    // therefore sees two notifications: one for null, then one for the new
                    // instance. The second value is non-null, so the chain stops there.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // String.Equals here is ordinal and case-sensitive, so the literals must match
                    // the setter calls exactly. The else-if chain means at most one replacement
                    // runs per call.
                    if(propertyName.Equals("Branch"))
                    {
                        if(null==Branch)
                            Branch = new PrivoLia.PartyMstData();
                    }
                    else if(propertyName.Equals("Location"))
                    {
                        // Location's replacement is a CommonMstData, so it re-enters this method
                        // under "Location" and then stops because the value is no longer null.
                        if(null==Location)
                            Location = new PrivoLia.CommonMstData();
                    }
                    else if(propertyName.Equals("Model"))
                    {
                        // Model is handled the same way as Location. Nothing here links a model to
                        // the vehicle or chassis number.
                        if(null==Model)
                            Model = new PrivoLia.CommonMstData();
                    }
                    else if(propertyName.Equals("Customer"))
                    {
                        // Customer gets a new PartyMstData, so fields read from the old customer,
                        // such as contact details, are not carried over.
                        if(null==Customer)
                           Customer = new PrivoLia.PartyMstData(); 
                    }
                }
            }
        }
    }
}
