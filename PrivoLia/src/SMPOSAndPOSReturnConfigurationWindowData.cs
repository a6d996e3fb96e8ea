/*
 * Holds the selections and switches of a point-of-sale and point-of-sale return configuration
 * screen as bindable state: 25 CommonMstData master-data references, five int flags, three strings
 * and one decimal exchange rate. Every setter stores its value and then calls FirePropertyChanged.
 * That method raises PropertyChanged and then repairs the state. Any CommonMstData property set to
 * null is given a new instance through its own setter. ToLocation and ToStorageBin are cleared
 * when their parent selection has Id 0. None of this repair runs unless at least one handler is
 * attached to PropertyChanged.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// No setter compares the old and new value, so assigning the value a property already holds
    /// still raises PropertyChanged. A binding that writes back on every notification therefore
    /// triggers another event each time.
    /// </summary>
    public class SMPOSAndPOSReturnConfigurationWindowData: INotifyPropertyChanged
    {
        /// <summary>
        /// Each master-data field starts as its own new CommonMstData rather than null. Reads such
        /// as ToBranch.Id and ToLocation.Id in FirePropertyChanged therefore have an object to read
        /// even before anything has been assigned.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private CommonMstData location = new CommonMstData();
        private CommonMstData party = new CommonMstData();
        private CommonMstData salesAccount = new CommonMstData();
        private CommonMstData vatAccount = new CommonMstData();
        private CommonMstData cstAccount = new CommonMstData();
        private CommonMstData roundoffAccount = new CommonMstData();
        private CommonMstData cashAccount = new CommonMstData();
        private CommonMstData cardAccount = new CommonMstData();
        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData currency = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData transitBin = new CommonMstData();
        private CommonMstData toBranch = new CommonMstData();
        private CommonMstData toLocation = new CommonMstData();
        private CommonMstData toStorageBin = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData exchangeRateType = new CommonMstData();
        private CommonMstData couponAccount = new CommonMstData();
        private CommonMstData division = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData loyalityAccount = new CommonMstData();

        /// <summary>
        /// These int flags all start at 0. Their setters do no range checking, so any int value is
        /// stored and announced unchanged.
        /// </summary>
        private int inclusive = 0;
        private int cardChecked = 0;
        private int creditBill = 0;
        private int sendSMS = 0;
        private int sendEmail = 0;
        /// <summary>
        /// The strings start empty, not null. FirePropertyChanged has no branch for Module,
        /// Transaction or UserRole, so a null assigned to them stays null.
        /// </summary>
        private string module = string.Empty;
        private string transaction = string.Empty;
        private string userRole = string.Empty;
        /// <summary>
        /// Starts at 0 and accepts any decimal, including zero or negative values, without
        /// validation.
        /// </summary>
        private decimal exchangeRate = 0;
        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                exchangeRate = value;
                // ExchangeRate matches none of the names FirePropertyChanged checks, so this call
                // only raises the event and changes nothing else.
                FirePropertyChanged("ExchangeRate");
            }
        }

        /// <summary>
        /// As with every CommonMstData property here, assigning null triggers a replacement with a
        /// new instance inside FirePropertyChanged. This happens only while PropertyChanged has a
        /// subscriber; before any binding is attached, the null is kept.
        /// </summary>
        public CommonMstData LoyalityAccount
        {
            get
            {
                return loyalityAccount;
            }
            set
            {
                loyalityAccount = value;
                FirePropertyChanged("LoyalityAccount");
            }
        }

        public CommonMstData Division
        {
            get
            {
                return division;
            }
            set
            {
                division = value;
                FirePropertyChanged("Division");
            }
        }

        public CommonMstData CouponAccount
        {
            get
            {
                return couponAccount;
            }
            set
            {
                couponAccount = value;
                FirePropertyChanged("CouponAccount");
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
                FirePropertyChanged("Agent");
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
                FirePropertyChanged("Transporter");
            }
        }

        public CommonMstData ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }
            set
            {
                exchangeRateType = value;
                FirePropertyChanged("ExchangeRateType");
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
                FirePropertyChanged("VoucherType");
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
                FirePropertyChanged("Executive");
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
                FirePropertyChanged("Currency");
            }
        }

        public CommonMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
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
                FirePropertyChanged("Location");
            }
        }

        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }

        public CommonMstData TransitBin
        {
            get
            {
                return transitBin;
            }
            set
            {
                transitBin = value;
                FirePropertyChanged("TransitBin");
            }
        }

        /// <summary>
        /// Changing ToBranch does not re-check ToLocation or ToStorageBin. The clearing rule runs
        /// only when those properties are themselves assigned, so ToBranch has to be set before
        /// ToLocation for the rule to see the new branch.
        /// </summary>
        public CommonMstData ToBranch
        {
            get
            {
                return toBranch;
            }
            set
            {
                toBranch = value;
                FirePropertyChanged("ToBranch");
            }
        }

        /// <summary>
        /// Setting this runs a check against ToBranch.Id in FirePropertyChanged. The order of
        /// assignment matters: ToBranch first, then ToLocation, then ToStorageBin.
        /// </summary>
        public CommonMstData ToLocation
        {
            get
            {
                return toLocation;
            }
            set
            {
                toLocation = value;
                FirePropertyChanged("ToLocation");
            }
        }

        /// <summary>
        /// The dependency mirrors ToLocation one level down: this value is tested against
        /// ToLocation.Id, so ToLocation must already hold its final value when this is assigned.
        /// </summary>
        public CommonMstData ToStorageBin
        {
            get
            {
                return toStorageBin;
            }
            set
            {
                toStorageBin = value;
                FirePropertyChanged("ToStorageBin");
            }
        }

        public CommonMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }

        public CommonMstData SalesAccount
        {
            get
            {
                return salesAccount;
            }
            set
            {
                salesAccount = value;
                FirePropertyChanged("SalesAccount");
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
                FirePropertyChanged("VATAccount");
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
                FirePropertyChanged("CSTAccount");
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
                FirePropertyChanged("RoundoffAccount");
            }
        }

        public CommonMstData CashAccount
        {
            get
            {
                return cashAccount;
            }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        public CommonMstData CardAccount
        {
            get
            {
                return cardAccount;
            }
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }

        public CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;
                FirePropertyChanged("TaxClass");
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
                FirePropertyChanged("PriceList");
            }
        }

        /// <summary>
        /// Like the other int flags, this is announced under its own name but gets no extra
        /// handling in FirePropertyChanged.
        /// </summary>
        public int Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }

        public int CardChecked
        {
            get
            {
                return cardChecked;
            }
            set
            {
                cardChecked = value;
                FirePropertyChanged("CardChecked");
            }
        }

        public int CreditBill
        {
            get
            {
                return creditBill;
            }
            set
            {
                creditBill = value;
                FirePropertyChanged("CreditBill");
            }
        }

        public int SendSMS
        {
            get
            {
                return sendSMS;
            }
            set
            {
                sendSMS = value;
                FirePropertyChanged("SendSMS");
            }
        }

        public int SendEmail
        {
            get
            {
                return sendEmail;
            }
            set
            {
                sendEmail = value;
                FirePropertyChanged("SendEmail");
            }
        }

        public string Module
        {
            get
            {
                return module;
            }
            set
            {
                module = value;
                FirePropertyChanged("Module");
            }
        }

        public string Transaction
        {
            get
            {
                return transaction;
            }
            set
            {
                transaction = value;
                FirePropertyChanged("Transaction");
            }
        }

        public string UserRole
        {
            get
            {
                return userRole;
            }
            set
            {
                userRole = value;
                FirePropertyChanged("UserRole");
            }
        }

        /// <summary>
        /// Handlers receive the property name on each change. Some assignments produce more than
        /// one event for the same name, because the repair logic assigns the property again.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Central change handler used by every setter. It raises PropertyChanged for the given
        /// name, then looks the name up in an if/else chain of exact string comparisons. It applies
        /// that property's repair, which may assign the property again and so re-enter this method
        /// recursively.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber, everything below is skipped, including the null replacement and
            // the ToLocation/ToStorageBin clearing. State set before binding is not repaired.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing; every setter here passes a fixed non-empty
                // literal.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the repair, so handlers first see the value
                    // exactly as assigned, null included. For example, Party = null first
                    // announces "Party" while Party is null. The branch then assigns a new
                    // instance, which re-enters this method and announces "Party" a second time.
                    // The recursion stops because the value is no longer null.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Names with no matching branch, such as ExchangeRate, the int flags and the
                    // strings, fall through the whole chain after their event has been raised.
                    if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            // The replacement goes through the property rather than the field,
                            // which is what produces the second notification for the same name.
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }
                    else if (propertyName == "LoyalityAccount")
                    {
                        if (LoyalityAccount == null)
                        {
                            LoyalityAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CouponAccount")
                    {
                        if (CouponAccount == null)
                        {
                            CouponAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TransitBin")
                    {
                        if (TransitBin == null)
                        {
                            TransitBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToBranch")
                    {
                        if (ToBranch == null)
                        {
                            ToBranch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToLocation")
                    {
                        if (ToLocation == null)
                        {
                            ToLocation = new CommonMstData();
                        }
                        // This reads ToBranch.Id, so it relies on ToBranch being non-null. The
                        // ToBranch branch keeps that true while a subscriber is attached. Example:
                        // ToBranch.Id is 0 and ToLocation is set to an entry with Id 7. The first
                        // event carries Id 7. ToLocation is then set to null, which announces
                        // null, and the nested call swaps in a new CommonMstData, which is
                        // announced as well.
                        if (ToBranch.Id == 0)
                        {
                            if (ToLocation.Id > 0)
                            {
                                // Assigning null, not the field directly, routes through the
                                // setter so the null branch above supplies the fresh instance. A
                                // location picked without a destination branch is therefore
                                // discarded rather than kept.
                                ToLocation = null;
                            }
                        }
                        if (ToLocation != null)
                        {
                        }
                    }
                    else if (propertyName == "ToStorageBin")
                    {
                        if (ToStorageBin == null)
                        {
                            ToStorageBin = new CommonMstData();
                        }
                        // Same rule as for ToLocation, one level down: a storage bin with a
                        // positive Id is dropped when ToLocation.Id is 0. It is checked only when
                        // ToStorageBin itself is assigned.
                        if (ToLocation.Id == 0)
                        {
                            if (ToStorageBin.Id > 0)
                            {
                                // Re-enters this method with null, so the ToStorageBin null branch
                                // replaces it with a new CommonMstData and announces the change
                                // again.
                                ToStorageBin = null;
                            }
                        }
                        if (ToStorageBin != null)
                        {
                        }
                    }
                    else if (propertyName == "CSTAccount")
                    {
                        if (CSTAccount == null)
                        {
                            CSTAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SalesAccount")
                    {
                        if (SalesAccount == null)
                        {
                            SalesAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VATAccount")
                    {
                        if (VATAccount == null)
                        {
                            VATAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                        {
                            CashAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CardAccount")
                    {
                        if (CardAccount == null)
                        {
                            CardAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        // Currency is the last name in the chain. Setting it to null yields two
                        // notifications, the first carrying null and the second the new instance.
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                }
            }
        }

    }
}
