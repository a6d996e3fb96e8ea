/*
 * Holds the header of a KOT as a bindable object: the date, table, section, branch, location,
 * waiter, captain, price list, tax settings, a set of account fields, voucher numbering and
 * remarks. Every master field starts as an empty PartyMstData or CommonMstData, some at
 * declaration and the rest in the constructor, so bindings can read their members without a null
 * check. Setters raise PropertyChanged, and FirePropertyChanged then replaces a master field just
 * set to null with a fresh empty instance. Date is also exposed as three fixed-format strings.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class KotHeaderDataForView : INotifyPropertyChanged
    {
        private KOTViewModel _viewModel;

        #region Public Properties
        /// <summary>
        /// Defaults to the moment of construction, including the time of day, which the formatted
        /// date properties drop.
        /// </summary>
        private DateTime date = DateTime.Now;
        private string remarks = string.Empty;
        private string lastVNo = string.Empty;
        /// <summary>
        /// The account, party and tax-class fields get empty instances here; branch through
        /// priceList below are declared bare and filled by the constructor, so both groups start
        /// non-null.
        /// </summary>
        private PartyMstData vatAccount = new PartyMstData();
        private PartyMstData roundoffAccount = new PartyMstData();
        private PartyMstData cashAccount = new PartyMstData();
        private PartyMstData cardAccount = new PartyMstData();
        private PartyMstData party = new PartyMstData();
        private PartyMstData salesAccount = new PartyMstData();
        private PartyMstData stAccount = new PartyMstData();
        private PartyMstData shedCessAccount = new PartyMstData();
        private PartyMstData edCessAccount = new PartyMstData();
        private CommonMstData taxClass = new CommonMstData();
        private bool itemWiseST = false;
        private PartyMstData branch;
        private PartyMstData section;
        private PartyMstData tableNo;
        private CommonMstData location;
        private CommonMstData waiter;
        private CommonMstData captain;
        private CommonMstData taxType;
        private CommonMstData priceList;
        private CommonMstData storageBin = new CommonMstData();
        private decimal cardChecked = 0;
        private int noOfPersons = 0;

        public int NoOfPersons
        {
            get { return noOfPersons; }
            set
            {
                noOfPersons = value;
                FirePropertyChanged("NoOfPersons");
            }
        }
        public Decimal CardChecked
        {
            get { return cardChecked; }
            set
            {
                cardChecked = value;
                FirePropertyChanged("CardChecked");
            }
        }
        /// <summary>
        /// Set at declaration rather than in the constructor, but repaired like the
        /// constructor-filled fields when assigned null.
        /// </summary>
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }
        public PartyMstData EdCessAccount
        {
            get { return edCessAccount; }
            set
            {
                edCessAccount = value;
                FirePropertyChanged("EdCessAccount");
            }
        }

        public PartyMstData SHEdCessAccount
        {
            get { return shedCessAccount; }
            set
            {
                shedCessAccount = value;
                FirePropertyChanged("SHEdCessAccount");
            }
        }

        public PartyMstData STAccount
        {
            get { return stAccount; }
            set
            {
                stAccount = value;
                FirePropertyChanged("STAccount");
            }
        }

        /// <summary>
        /// Has no branch in FirePropertyChanged, being a value type that cannot be null.
        /// </summary>
        public bool ItemWiseST
        {
            get { return itemWiseST; }
            set
            {
                itemWiseST = value;
                FirePropertyChanged("ItemWiseST");
            }
        }

        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }

        public PartyMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }

        public PartyMstData SalesAccount
        {
            get { return salesAccount; }
            set
            {
                salesAccount = value;
                FirePropertyChanged("SalesAccount");
            }
        }

        public PartyMstData CashAccount
        {
            get { return cashAccount; }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        public PartyMstData CardAccount
        {
            get { return cardAccount; }
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }

        public PartyMstData RoundoffAccount
        {
            get { return roundoffAccount; }
            set
            {
                roundoffAccount = value;
                FirePropertyChanged("RoundoffAccount");
            }
        }

        public PartyMstData VATAccount
        {
            get { return vatAccount; }
            set
            {
                vatAccount = value;
                FirePropertyChanged("VATAccount");
            }
        }

        /// <summary>
        /// The three voucher properties are plain auto-properties: setting them raises no
        /// notification, so a bound view is not told of new values.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Formatted from the backing field on each read; since a date change raises only "Date",
        /// bindings to these strings are not notified by it.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Day, then month, then four-digit year, zero-padded; the hyphen is a literal in a custom
        /// pattern, so the output does not take the current culture's date separator.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }

        /// <summary>
        /// Month first, the same fields as DateAsddMMyyyy in a different order.
        /// </summary>
        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }

        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public PartyMstData Section
        {
            get {
                return section; }
            set
            {
                section = value;
                FirePropertyChanged("Section");
            }
        }

        /// <summary>
        /// Typed as PartyMstData, like Branch and Section, while Location, Waiter, Captain, TaxType
        /// and PriceList use CommonMstData; FirePropertyChanged creates the matching type when
        /// repairing a null.
        /// </summary>
        public PartyMstData TableNo
        {
            get {
                return tableNo;
            }
            set
            {
                tableNo = value;
                FirePropertyChanged("TableNo");
            }
        }

        public CommonMstData Location
        {
            get {
                return location;
            }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }

        public CommonMstData Waiter
        {
            get {
                return waiter;
            }
            set
            {
                waiter = value;
                FirePropertyChanged("Waiter");
            }
        }

        public CommonMstData Captain
        {
            get {
                return captain;
            }
            set
            {
                captain = value;
                FirePropertyChanged("Captain");
            }
        }

        public CommonMstData TaxType
        {
            get
            {
                return taxType;
            }
            set
            {
                taxType = value;
                FirePropertyChanged("TaxType");
            }
        }

        public CommonMstData PriceList
        {
            get {
                return priceList;
            }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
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


        #endregion

        #region CTor
        /// <summary>
        /// Assigns the backing fields directly, so no notification is raised during construction
        /// and the null repairs are not involved.
        /// </summary>
        public KotHeaderDataForView(KOTViewModel viewModel)
        {
            _viewModel = viewModel;
            branch = new PartyMstData();
            section = new PartyMstData();
            tableNo = new PartyMstData();
            location = new CommonMstData();
            waiter = new CommonMstData();
            captain = new CommonMstData();
            taxType = new CommonMstData();
            priceList = new CommonMstData();
        }

        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Has no initial handler, so until a view subscribes FirePropertyChanged returns at once
        /// and a null assigned to a master property stays null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners hear of the change first, even a change to null; the replacement
                    // below then sets the property again, and a second notification for the same
                    // name carries the empty instance.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                  
                    // Each branch matches one property name and repairs only that property, so
                    // setting Waiter to null leaves other fields alone and ends with Waiter
                    // holding a new empty CommonMstData. Re-entry stops because the second call
                    // finds the field non-null.
                    if (propertyName == "Section")
                    {
                        if (Section == null)
                            Section = new PartyMstData();
                    }
                    else if (propertyName == "TableNo")
                    {
                        if (TableNo == null)
                            TableNo = new PartyMstData();
                    }
                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                            Branch = new PartyMstData();
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                            Location = new CommonMstData();
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                            StorageBin = new CommonMstData();
                    }
                    else if (propertyName == "Waiter")
                    {
                        if (Waiter == null)
                            Waiter = new CommonMstData();
                    }
                    else if (propertyName == "Captain")
                    {
                        if (Captain == null)
                            Captain = new CommonMstData();
                    }
                    else if (propertyName == "TaxType")
                    {
                        if (TaxType == null)
                            TaxType = new CommonMstData();
                    }
                    else if (propertyName == "PriceList" || propertyName == "Date")
                    {
                        // Date shares this branch, so a Date change also replaces a null PriceList
                        // with an empty one, which covers a null left by an assignment made before
                        // any subscriber existed.
                        if (PriceList == null)
                            PriceList = new CommonMstData();
                    }

                    else if (propertyName == "VATAccount")
                    {
                        // The account properties below follow the same pattern with PartyMstData,
                        // and TaxClass with CommonMstData.
                        if (VATAccount == null)
                            VATAccount = new PartyMstData();
                    }

                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                            RoundoffAccount = new PartyMstData();
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                            CashAccount = new PartyMstData();
                    }

                    else if (propertyName == "CardAccount")
                    {
                        if (CardAccount == null)
                            CardAccount = new PartyMstData();
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                            Party = new PartyMstData();
                    }
                    else if (propertyName == "SalesAccount")
                    {
                        if (SalesAccount == null)
                            SalesAccount = new PartyMstData();
                    }
                    else if (propertyName == "STAccount")
                    {
                        if (STAccount == null)
                            STAccount = new PartyMstData();
                    }
                    else if (propertyName == "SHEdCessAccount")
                    {
                        if (SHEdCessAccount == null)
                            SHEdCessAccount = new PartyMstData();
                    }
                    else if (propertyName == "EdCessAccount")
                    {
                        if (EdCessAccount == null)
                            EdCessAccount = new PartyMstData();
                    }
                    else if (propertyName == "TaxClass")
                    {
                        // Remarks, LastVNo, NoOfPersons, CardChecked and ItemWiseST have no
                        // branch, so a null Remarks or LastVNo stays null.
                        if (TaxClass == null)
                            TaxClass = new CommonMstData();
                    }

                }
            }
        }
        #endregion
    }
}
