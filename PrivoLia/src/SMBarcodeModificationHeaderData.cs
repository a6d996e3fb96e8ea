/*
 * Holds the header fields of a barcode-modification voucher as a bindable object, so a UI or other
 * listener can follow each change through PropertyChanged. Each setter stores its value and then
 * calls FirePropertyChanges, which raises the event and then applies fallback and dependency rules
 * chosen by the property name. Those rules may assign properties again through their setters, so
 * one assignment can lead to several nested notifications. Branch, Location and StorageBin form a
 * chain in which a child with a positive Id is cleared while its parent's Id is zero. Dates are
 * exposed both as DateTime values and as fixed-pattern strings.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Bindable header of a barcode-modification voucher. Every master-data property is kept
    /// non-null: if null is assigned to one, FirePropertyChanges replaces it with a new empty
    /// instance, so callers can read members such as Id without null checks.
    /// </summary>
    public class SMBarcodeModificationHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// The dates default to the local time when the object is built, including the time of day.
        /// The string forms below drop the time.
        /// </summary>
        DateTime date = DateTime.Now;
        DateTime dueDate = DateTime.Now;
        /// <summary>
        /// These starting instances must be non-null from construction on, because the Location and
        /// StorageBin rules read Branch.Id and Location.Id directly, even before any setter has
        /// run.
        /// </summary>
        CommonMstData branch = new CommonMstData();
        CommonMstData location = new CommonMstData();
        CommonMstData storageBin = new CommonMstData();
        CommonMstData party = new CommonMstData();
        /// <summary>
        /// refBillDate calls DateTime.Now separately from date, so the two can differ by a few
        /// ticks right after construction; code should not expect them to be equal.
        /// </summary>
        DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// Text fields start empty rather than null, but that holds only until a caller assigns
        /// null.
        /// </summary>
        private string refBillNo = string.Empty;
        private string lastVNo = string.Empty;
        private string serialNo = string.Empty;
        BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();
        CommonMstData contraAccount = new CommonMstData();
        CommonMstData currency = new CommonMstData();
        string transactedUser = string.Empty;
        CommonMstData vatAccount = new CommonMstData();
        CommonMstData roundoffAccount = new CommonMstData();
        CommonMstData priceList = new CommonMstData();
        CommonMstData agent = new CommonMstData();
        CommonMstData transporter = new CommonMstData();
        CommonMstData voucherType = new CommonMstData();
        CommonMstData executive = new CommonMstData();
        CommonMstData cstAccount = new CommonMstData();
        CommonMstData taxClass = new CommonMstData();
        bool inclusive = false;
        string remarks = string.Empty;


        /// <summary>
        /// Like every CommonMstData property here, the setter has no equality check, so assigning
        /// the same instance again still raises PropertyChanged; a null is swapped for a new empty
        /// instance afterwards by FirePropertyChanges.
        /// </summary>
        public CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;
                // This literal must match the one tested in FirePropertyChanges; if the two ever
                // differ, listeners receive this name and the null fallback for TaxClass never
                // runs.
                FirePropertyChanges("TaxClass");
            }
        }

        public CommonMstData CSTAccount
        {
            get
            {
                return cstAccount;
            }
            set
            {
                cstAccount = value;
                FirePropertyChanges("CSTAccount");
            }
        }

        /// <summary>
        /// Unlike the master-data properties, the string properties get no null fallback, so a null
        /// assigned here stays null.
        /// </summary>
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        /// <summary>
        /// A bool has no null state, so no rule in FirePropertyChanges handles Inclusive; every
        /// assignment, even of the current value, raises exactly one notification.
        /// </summary>
        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                FirePropertyChanges("Inclusive");
            }
        }

        public CommonMstData VATAccount
        {
            get
            {
                return vatAccount;
            }
            set
            {
                vatAccount = value;
                FirePropertyChanges("VATAccount");
            }
        }

        public CommonMstData RoundoffAccount
        {
            get
            {
                return roundoffAccount;
            }
            set
            {
                roundoffAccount = value;
                FirePropertyChanges("RoundoffAccount");
            }
        }

        public CommonMstData PriceList
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
                FirePropertyChanges("PriceList");
            }
        }
        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }
        public CommonMstData Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }
        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        public string TransactedUser
        {
            get
            {
                return transactedUser;
            }
            set
            {
                transactedUser = value;
                FirePropertyChanges("TransactedUser");
            }
        }

        public CommonMstData Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }

        public CommonMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }

        /// <summary>
        /// Setting Date raises only "Date"; the string forms below are computed on each read and
        /// are never named in a notification, so a listener bound to them learns of a change only
        /// through "Date".
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }
        /// <summary>
        /// Gives the same text as DateAsyyyyMMdd. The hyphen in the format is literal, so the
        /// output does not depend on the culture's date separator.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        public string DateAsyyyyMMdd {
            get {
                return date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// For day 5 of month 3, dd-MM-yyyy gives "05-03-" followed by the year, while MM-dd-yyyy
        /// gives "03-05-" followed by the year; both pad day and month to two digits, and the
        /// digits come from the current culture's calendar.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }
        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }
        /// <summary>
        /// For the Location rule to see a new branch, assign Branch before Location; in the reverse
        /// order, a location with a positive Id is cleared while Branch.Id is still zero.
        /// </summary>
        public CommonMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        public CommonMstData Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                FirePropertyChanges("Location");
            }
        }
        /// <summary>
        /// Assign StorageBin after Location for the same reason: the bin is judged against whatever
        /// Location holds at the moment of assignment.
        /// </summary>
        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }
        /// <summary>
        /// Party has only the null fallback and no link to Branch or Location.
        /// </summary>
        public CommonMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }
        /// <summary>
        /// No check relates RefBillDate to Date, so either may be the earlier one.
        /// </summary>
        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }
        /// <summary>
        /// Gives the same text as RefBillDateAsyyyyMMdd, with a literal hyphen that does not follow
        /// the culture's date separator.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }
        public string RefBillDateAsddMMyyyy
        {
            get
            {
                return refBillDate.ToString("dd-MM-yyyy");

            }
        }
        public string RefBillDateAsMMddyyyy
        {
            get
            {
                return refBillDate.ToString("MM-dd-yyyy");

            }
        }
        public string RefBillDateAsyyyyMMdd {
            get {
                return refBillDate.ToString("yyyy-MM-dd");

            }
        }
        /// <summary>
        /// LastVNo and SerialNo are plain strings set freely; nothing in this class generates,
        /// checks or links them.
        /// </summary>
        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }
        public string SerialNo
        {
            get
            {
                return serialNo;
            }
            set
            {
                serialNo = value;
                FirePropertyChanges("SerialNo");
            }
        }
        /// <summary>
        /// This is the one master-data property of a type other than CommonMstData, and its
        /// fallback builds a new BarcodePolicyMstData instead.
        /// </summary>
        public BarcodePolicyMstData BarcodePolicyData
        {
            get
            {
                return barcodePolicyData;
            }
            set
            {
                barcodePolicyData = value;
                FirePropertyChanges("BarcodePolicyData");
            }
        }

        /// <summary>
        /// Starting with an empty delegate means this field is never null. The fallback rules in
        /// FirePropertyChanges therefore run even when no listener is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// The body is empty: every default comes from the field initializers, which run first and
        /// write the fields directly, so a new instance raises no notifications.
        /// </summary>
        public SMBarcodeModificationHeaderData()
        {
            
        }
        /// <summary>
        /// PropertyChanged is raised before the fallback rules are applied. Listeners see the
        /// assigned value first, even if it is null. Each replacement goes back through the setter
        /// and raises a second notification for the same property.
        /// </summary>
        private void FirePropertyChanges(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Each rule below is a separate if on the exact name rather than an else
                    // chain, so only the block matching propertyName acts. Reads go through the
                    // getters, so they see any value that a nested call has just stored.
                    if (propertyName == "Branch")
                    {
                        // Branch must stay non-null because the Location rule reads Branch.Id.
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                    }

                    if (propertyName == "Location")
                    {
                        // The null fallback comes first so that the next check, and the StorageBin
                        // rule, can read Location.Id.
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }

                        // A location with an Id is only kept while a branch with a nonzero Id is
                        // set. Setting Location to null re-enters this method, which then puts in
                        // a new instance. The recursion ends once the value passes both checks.
                        // This rule runs only when Location is assigned, so changing Branch later
                        // leaves Location as it is.
                        if (Branch.Id == 0)
                        {
                            // With Branch.Id 0, assigning a Location whose Id is 7 raises
                            // "Location" with that value. The rule then sets Location to null,
                            // which raises "Location" with null, and the fallback raises it once
                            // more with the empty instance. With Branch.Id 3, or any nonzero Id
                            // such as -1, the location with Id 7 is kept. A location with a
                            // negative Id is always kept, because only Ids above zero are dropped.
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }

                    }

                    if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                        // This is the same dependency one level down: a bin with an Id is dropped
                        // unless Location has a nonzero Id. It relies on Location never being
                        // null.
                        if (Location.Id == 0)
                        {
                            // With Location.Id 0, a bin with Id 4 is replaced through the same
                            // null-then-fallback path; with Location.Id 2 it stays. A bin with a
                            // negative Id is kept either way.
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }
                    }

                    // Party and each block after it carry only the null fallback. When the
                    // fallback applies, it raises a second notification for the same name.
                    if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                    }

                    if (propertyName == "BarcodePolicyData")
                    {
                        if (BarcodePolicyData == null)
                        {
                            BarcodePolicyData = new BarcodePolicyMstData();
                        }
                    }

                    if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }
                    }

                    if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }

                    if (propertyName == "VATAccount")
                    {
                        if (VATAccount == null)
                        {
                            VATAccount = new CommonMstData();
                        }
                    }

                    if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new CommonMstData();
                        }
                    }

                    if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }
                    if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }

                    if (propertyName == "CSTAccount")
                    {
                        if (CSTAccount == null)
                        {
                            CSTAccount = new CommonMstData();
                        }
                    }

                    if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                    }

                }
            }
        }
    }
}
