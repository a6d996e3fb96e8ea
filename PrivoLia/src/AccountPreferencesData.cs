/*
 * Holds one account's default settings as bindable properties that share a single private helper.
 * Each setter stores its value and then calls FirePropertyChanged. That helper raises
 * PropertyChanged and, for every reference property except BranchId, puts a fresh empty instance
 * in place of a null. A null assignment therefore yields two notifications, the first carrying
 * null and the second the new instance. The constructor and field initialisers set every reference
 * before any setter runs, so a new object never exposes a null reference apart from what BranchId
 * is later given.
 */
using System;
using System.ComponentModel;
namespace PrivoLia
{
    /// <summary>
    /// Bindable default settings for one account: due and lead days, credit limit, discounts, and
    /// references to the price list, agent, currency, tax class and similar records.
    /// </summary>
    public class AccountPreferencesData : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays 0 on a new record until assigned. The setter accepts any long without checks.
        /// </summary>
        private long mstId;
        private int dueDays;
        /// <summary>
        /// These thirteen CommonMstData fields are filled by the constructor. After construction,
        /// any assignment through their properties, including null, leaves them non-null.
        /// </summary>
        private CommonMstData referedBy;
        private CommonMstData discStructure;
        private CommonMstData priceList;
        private CommonMstData agent;
        private CommonMstData transporter;
        private CommonMstData executive;
        /// <summary>
        /// The explicit 0 equals the decimal default. CreditLimit has no range check, so negative
        /// values are stored unchanged.
        /// </summary>
        private decimal creditLimit = 0;
        private CommonMstData costCentre;
        private CommonMstData currency;
        private CommonMstData salesAccount;
        private CommonMstData purchaseAccount;
        private CommonMstData taxClass;
        private CommonMstData split;
        private CommonMstData party;
        /// <summary>
        /// CustomerGroup is the only reference of type MstType, and the only one set at its field
        /// rather than in the constructor.
        /// </summary>
        private MstType customerGroup = new MstType();
        private int leadDays;
        /// <summary>
        /// Starts empty rather than null. BranchId has no branch in the drill-down, so assigning
        /// null leaves it null.
        /// </summary>
        private string branchId = string.Empty;
        private decimal billDiscRate = 0;
        private decimal inventoryDisc = 0;
        private decimal noninventoryDisc = 0;
        #region Contructor
        /// <summary>
        /// Every CommonMstData reference starts non-null so bindings to their members work on a
        /// fresh record.
        /// </summary>
        public AccountPreferencesData()
        {
            // These lines write the fields directly rather than going through the properties, so
            // no PropertyChanged is raised while the object is being built. Their order does not
            // matter.
            this.referedBy = new CommonMstData();
            this.priceList = new CommonMstData();
            this.agent = new CommonMstData();
            this.transporter = new CommonMstData();
            this.executive = new CommonMstData();
            this.discStructure = new CommonMstData();
            this.currency = new CommonMstData();
            this.taxClass = new CommonMstData();
            this.costCentre = new CommonMstData();
            this.salesAccount = new CommonMstData();
            this.purchaseAccount = new CommonMstData();
            this.split = new CommonMstData();
            this.party = new CommonMstData();
        }
        #endregion

        /// <summary>
        /// Every assignment raises PropertyChanged, even when the new value equals the old one,
        /// because nothing compares them. All the setters below follow the same pattern.
        /// </summary>
        public CommonMstData Split
        {
            get { return split; }
            set
            {
                split = value;
                FirePropertyChanged("Split");
            }
        }

        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }

        /// <summary>
        /// A null value is stored and reported as is. Unlike the reference properties, it is never
        /// replaced.
        /// </summary>
        public string BranchId
        {
            get { return branchId; }
            set
            {
                branchId = value;
                FirePropertyChanged("BranchId");
            }
        }

        /// <summary>
        /// Assigning null ends with a new MstType in place, through the CustomerGroup branch of
        /// FirePropertyChanged.
        /// </summary>
        public MstType CustomerGroup
        {
            get { return customerGroup; }
            set
            {
                customerGroup = value;
                FirePropertyChanged("CustomerGroup");
            }
        }

        public CommonMstData SalesAccount
        {
            get { return salesAccount; }
            set
            {
                salesAccount = value;
                FirePropertyChanged("SalesAccount");
            }
        }

        public CommonMstData PurchaseAccount
        {
            get { return purchaseAccount; }
            set
            {
                purchaseAccount = value;
                FirePropertyChanged("PurchaseAccount");
            }
        }

        public long MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }
        /// <summary>
        /// No range check is made here. Zero and negative day counts are accepted and stored
        /// unchanged.
        /// </summary>
        public int DueDays
        {
            get { return dueDays; }
            set
            {
                dueDays = value;
                FirePropertyChanged("DueDays");
            }
        }

        /// <summary>
        /// No range check is made here either. Any int value is stored unchanged.
        /// </summary>
        public int LeadDays
        {
            get { return leadDays; }
            set
            {
                leadDays = value;
                FirePropertyChanged("LeadDays");
            }
        }

        public decimal CreditLimit
        {
            get { return creditLimit; }
            set
            {
                creditLimit = value;
                FirePropertyChanged("CreditLimit");
            }
        }
        public CommonMstData ReferedBy
        {
            get { return referedBy; }
            set
            {
                referedBy = value;
                // The string passed must match the property name exactly. Both binding listeners
                // and the drill-down compare against it, so a mismatch would stop notifications
                // reaching bound controls and skip the null replacement.
                FirePropertyChanged("ReferedBy");

            }
        }

        public CommonMstData DiscStructure
        {
            get { return discStructure; }
            set
            {
                discStructure = value;
                FirePropertyChanged("DiscStructure");
            }
        }

        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                FirePropertyChanged("Currency");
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

        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }

        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanged("Transporter");
            }
        }

        /// <summary>
        /// The expanded getter behaves exactly like the one-line getters. It simply returns the
        /// field.
        /// </summary>
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set
            {
                costCentre = value;
                FirePropertyChanged("CostCentre");
            }
        }
        /// <summary>
        /// The three discount values start at 0 and have no range check here, so any decimal,
        /// including a negative one, is accepted.
        /// </summary>
        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set
            {
                billDiscRate = value;
                FirePropertyChanged("BillDiscRate");
            }
        }
        /// <summary>
        /// Starts at 0, like BillDiscRate, and accepts any decimal without a range check.
        /// </summary>
        public decimal InventoryDisc
        {
            get { return inventoryDisc; }
            set
            {
                inventoryDisc = value;
                FirePropertyChanged("InventoryDisc");
            }
        }
        public decimal NonInventoryDisc
        {
            get { return noninventoryDisc; }
            set
            {
                noninventoryDisc = value;
                FirePropertyChanged("NonInventoryDisc");
            }
        }
        #region Event Handlers
        /// <summary>
        /// Raised once for each setter call with the property's name. A null assignment to a
        /// reference property raises it twice in a row under the same name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event, then replaces a null reference property with an empty instance of its
        /// type. The replacement assignment fires the event again.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // A null or empty name skips both the event and the drill-down. Every call inside this
            // class passes a literal non-empty name.
            if (!String.IsNullOrEmpty(propertyName))
            {
                // The event goes out before the null check, so listeners may briefly see null.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                #region DrillDown
                // The null replacement runs whether or not a handler is attached. Adding a new
                // reference property needs a branch here to get the same behaviour.
                if (propertyName == "PriceList")
                {
                    // Example: setting PriceList to null stores null, raises "PriceList", and then
                    // reaches this check. The nested assignment stores a new instance and raises
                    // "PriceList" again. On that second pass the check finds a non-null value, so
                    // the recursion stops after one extra level.
                    if (PriceList == null)
                    {
                        PriceList = new CommonMstData();
                    }
                }
                else if (propertyName == "Party")
                {
                    if (Party == null)
                    {
                        // This reads the property that was just set, so a listener that assigned
                        // its own non-null value during the first notification prevents the
                        // replacement here.
                        Party = new CommonMstData();
                    }
                }
                else if (propertyName == "Agent")
                {
                    if (Agent == null)
                    {
                        Agent = new CommonMstData();
                    }
                }
                else if (propertyName == "CustomerGroup")
                {
                    if (CustomerGroup == null)
                    {
                        // CustomerGroup is the only branch that builds an MstType. Every other
                        // branch builds a CommonMstData.
                        CustomerGroup = new MstType();
                    }
                }
                else if (propertyName == "Transporter")
                {
                    if (Transporter == null)
                    {
                        Transporter = new CommonMstData();
                    }
                }
                else if (propertyName == "Executive")
                {
                    if (Executive == null)
                    {
                        Executive = new CommonMstData();
                    }
                }
                else if (propertyName == "ReferedBy")
                {
                    if (ReferedBy == null)
                    {
                        ReferedBy = new CommonMstData();
                    }
                }
                else if (propertyName == "SalesAccount")
                {
                    if (SalesAccount == null)
                    {
                        // This follows the same replace-on-null step as PriceList. The nested
                        // setter call re-enters FirePropertyChanged with "SalesAccount" once.
                        SalesAccount = new CommonMstData();
                    }
                }
                else if (propertyName == "PurchaseAccount")
                {
                    if (PurchaseAccount == null)
                    {
                        PurchaseAccount = new CommonMstData();
                    }
                }
                else if (propertyName == "DiscStructure")
                {
                    if (DiscStructure == null)
                    {
                        DiscStructure = new CommonMstData();
                    }
                }
                else if (propertyName == "Currency")
                {
                    if (Currency == null)
                    {
                        // This follows the same replace-on-null step. A listener on Currency sees
                        // null first and the empty instance second.
                        Currency = new CommonMstData();
                    }
                }
                else if (propertyName == "TaxClass")
                {
                    if (TaxClass == null)
                    {
                        TaxClass = new CommonMstData();
                    }
                }
                else if (propertyName == "CostCentre")
                {
                    if (CostCentre == null)
                    {
                        CostCentre = new CommonMstData();
                    }
                }
                else if (propertyName == "Split")
                {
                    if (Split == null)
                    {
                        // The else-if chain compares names with ordinary string equality, so at
                        // most one branch runs per call. Names such as "DueDays" or "BranchId"
                        // fall through all of them with no effect.
                        Split = new CommonMstData();
                    }
                }
                #endregion
            }
        }

        #endregion
    }
}
