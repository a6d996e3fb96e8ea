/*
 * Holds plain data rows that raise INotifyPropertyChanged so WPF bindings refresh: size-set
 * entries, product alternative units, pay modes with accounts, guarantor details and a finance
 * receipt summary. Each class keeps its values in private fields and routes every property setter
 * through its own private FirePropertyChanged, which raises PropertyChanged only when a handler is
 * attached. In three classes that helper then swaps a null CommonMstData property for a new empty
 * instance, so bound code can read members of it without null checks. That swap runs only while a
 * handler is subscribed; with no listener, a null assignment is kept as it is.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Windows;

namespace PrivoLia
{
    /// <summary>
    /// This is the SizeSetMstData class. 
    /// This class represents the MST data Sizes
    /// </summary>
    public class SizeSetMstData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both strings start empty rather than null, so a bound label or tooltip shows nothing
        /// until a view model writes an error into them.
        /// </summary>
        string errorLabel = string.Empty;
        string toolTip = string.Empty;
        /// <summary>
        /// mstId and sequence default to 0 until a caller assigns them; nothing here checks their
        /// range.
        /// </summary>
        long mstId;
        int sequence = 0;
        /// <summary>
        /// sizeSet is created here and sizes in the constructor, so a new instance exposes a
        /// non-null object through both SizeSet and Sizes before any setter runs.
        /// </summary>
        CommonMstData sizeSet = new CommonMstData();
        CommonMstData sizes;

        /// <summary>
        /// Instantiate SizeSet . Sizes
        /// </summary>
        public SizeSetMstData()
        {
            // Assigns the field directly rather than the Sizes property, so no PropertyChanged is
            // raised and ErrorLabel is left untouched during construction.
            sizes = new CommonMstData();
        }

        /// <summary>
        /// To hold the SizeSet Mst details
        /// </summary>
        public CommonMstData SizeSet
        {
            get
            {
                return sizeSet;
            }
            set
            {
                // The value is stored and the notification raised on every assignment, even when
                // the new value equals the old one, because no comparison is made first.
                sizeSet = value;
                FirePropertyChanged("SizeSet");
            }
        }

        /// <summary>
        /// To hold the SizeSet error label when error occurs in view model
        /// </summary>
        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        /// <summary>
        /// Will contain the error description for the particular tooltip
        /// </summary>
        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        /// <summary>
        /// To store the MstId of the Size
        /// </summary>
        public long MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        /// <summary>
        /// To hold the Sizes Mst details
        /// </summary>
        public CommonMstData Sizes
        {
            get
            {
                return sizes;
            }
            set
            {
                // Assigning Sizes has a side effect inside FirePropertyChanged: with a subscriber,
                // a non-null value clears ErrorLabel and a null value is replaced by a new empty
                // CommonMstData.
                sizes = value;
                FirePropertyChanged("Sizes");
            }
        }

        /// <summary>
        /// To hold the sequence of the size
        /// </summary>
        public int Sequence
        {
            get
            {
                return sequence;
            }
            set
            {
                sequence = value;
                FirePropertyChanged("Sequence");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Shared by every setter in this class; the property name passed in must match the
        /// property's real name exactly, or a binding listening for that name will not refresh.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // Without any subscriber this returns at once, so neither the notification nor the
            // null replacement below happens.
            if (PropertyChanged != null)
            {
                if(!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the null check below, so a listener first sees
                    // the value exactly as assigned, which may be null, and then gets a second
                    // notification carrying the replacement.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    switch (propertyName)
                    {
                        // Trace for Sizes = null with a subscriber: "Sizes" fires with null, the
                        // setter is called again with a new CommonMstData, "Sizes" fires a second
                        // time, that nested call finds a non-null value and sets ErrorLabel to "",
                        // which raises "ErrorLabel". The recursion stops there because the second
                        // value is never null.
                        case "Sizes":
                            if (Sizes == null)
                            {
                                Sizes = new CommonMstData();
                            }
                            else
                            {
                                 // Any non-null Sizes assignment made while a handler is attached
                                 // wipes the current error text, so an error should be set after
                                 // the size is chosen, not before.
                                 ErrorLabel = "";
                            }
                            break;
                        case "SizeSet":                            
                            // Unlike the Sizes case, a non-null SizeSet leaves ErrorLabel as it
                            // is; only null is handled, by replacing it with a new empty object
                            // through the setter, which raises "SizeSet" a second time.
                            if (SizeSet == null)
                            {
                                SizeSet = new CommonMstData();
                            }
                            break;
                    }
                }
            }
        }

    }

    /// <summary>
    /// This is the ProductAlternativeUnitsData class. 
    /// This class represents the share alternative measurment units which saved against each product
    /// </summary>
    public class ProductAlternativeUnitsData : INotifyPropertyChanged
    {
        /// <summary>
        /// TransId is an int here, while PayModesData below keeps its TransId as a long.
        /// </summary>
        int transId;
        long mstId;
        string errorLabel = string.Empty;
        string toolTip = string.Empty;
        /// <summary>
        /// conversionFactor starts at 0; no setter here checks that it is positive or non-zero, so
        /// any division by it has to be guarded by the caller.
        /// </summary>
        decimal conversionFactor = 0;
        /// <summary>
        /// alternativeUnit starts non-null, but alternativeUnitList is left null until a caller
        /// assigns a list.
        /// </summary>
        CommonMstData alternativeUnit = new CommonMstData();
        List<CommonMstData> alternativeUnitList;
        string barcode = string.Empty;


        /// <summary>
        /// To hold the ProductAlternativeUnitsData error label when error occurs in view model
        /// </summary>
        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        /// <summary>
        /// Will contain the error description for the particular tooltip
        /// </summary>
        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        /// <summary>
        /// Go Trans Id
        /// </summary>
        public int TransId
        {
            get
            {
                return transId;
            }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }

        /// <summary>
        /// MstId
        /// </summary>
        public long MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }
        /// <summary>
        /// To hold the Alternative Units Mst details
        /// </summary>
        public CommonMstData AlternativeUnit
        {
            get
            {
                return alternativeUnit;
            }
            set
            {
                alternativeUnit = value;
                FirePropertyChanged("AlternativeUnit");
            }
        }

        /// <summary>
        /// Alternative measurement unit conversion factor
        /// </summary>
        public decimal ConversionFactor
        {
            get
            {
                return conversionFactor;
            }
            set
            {
                conversionFactor = value;
                FirePropertyChanged("ConversionFactor");
            }
        }

        /// <summary>
        /// To hold the product barcode
        /// </summary>
        public string Barcode
        {
            get
            {
                return barcode;
            }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }

        /// <summary>
        /// To hold list of alternative units
        /// </summary>
        public List<CommonMstData> AlternativeUnitList
        {
            get
            {
                return alternativeUnitList;
            }
            set
            {
                // No notification is raised here, so a binding to AlternativeUnitList only sees a
                // new list when it reads the property again for another reason.
                alternativeUnitList = value;
            }
        }

        /// <summary>
        /// PropertyChangedEvent
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// To fire the Property changed event
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber a null AlternativeUnit stays null, because the replacement below
            // is skipped.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    switch (propertyName)
                    {
                        // Only AlternativeUnit is replaced when null; Barcode, ErrorLabel and
                        // ToolTip keep a null if one is assigned to them.
                        case "AlternativeUnit":
                            if (AlternativeUnit == null)
                            {
                                // Goes through the setter, so "AlternativeUnit" is raised a second
                                // time, now carrying the empty object; the nested call sees a
                                // non-null value and stops.
                                AlternativeUnit = new CommonMstData();
                            }
                            break;                        
                    }
                }
            }
        }
    }

    /// <summary>
    /// This is the PaymodesData class. 
    /// This class represents the PayModes and their accounts
    /// </summary>
    public class PayModesData : INotifyPropertyChanged
    {
        long transId;
        long mstId;
        string errorLabel = string.Empty;
        string toolTip = string.Empty;
        /// <summary>
        /// Both references start non-null, and the helper below keeps them non-null while a handler
        /// is attached.
        /// </summary>
        CommonMstData payMode = new CommonMstData();
        CommonMstData account = new CommonMstData();

        /// <summary>
        /// To hold the PayModesData error label when error occurs in view model
        /// </summary>
        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        /// <summary>
        /// Will contain the error description for the particular tooltip
        /// </summary>
        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        /// <summary>
        /// Go Trans Id
        /// </summary>
        public long TransId
        {
            get
            {
                return transId;
            }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }

        /// <summary>
        /// MstId
        /// </summary>
        public long MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }
        /// <summary>
        /// To hold the PayMode Mst details
        /// </summary>
        public CommonMstData PayMode
        {
            get
            {
                return payMode;
            }
            set
            {
                payMode = value;
                FirePropertyChanged("PayMode");
            }
        }

        /// <summary>
        /// To hold the Account Mst details
        /// </summary>
        public CommonMstData Account
        {
            get
            {
                return account;
            }
            set
            {
                account = value;
                FirePropertyChanged("Account");
            }
        }

        /// <summary>
        /// PropertyChangedEvent
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// To fire the Property changed event
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
        {
            // The same guard as in the other classes: with no listener nothing is raised and a
            // null PayMode or Account is kept.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    switch (propertyName)
                    {
                        // With a subscriber, PayMode = null raises "PayMode" twice, first with
                        // null and then with the new empty object set through the setter.
                        case "PayMode":
                            if (PayMode == null)
                            {
                                PayMode = new CommonMstData();
                            }
                            break;
                        // Account is handled the same way as PayMode; a non-null value of either
                        // passes through without changing ErrorLabel.
                        case "Account":
                            if (Account == null)
                            {
                                Account = new CommonMstData();
                            }
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// This is the GuarantorData  class. 
    /// This class represents the Guarantor Info
    /// </summary>
    public class GuarantorData : INotifyPropertyChanged
    {
        /// <summary>
        /// Every guarantor field starts as an empty string, so bound text boxes show blank rather
        /// than null for a new instance.
        /// </summary>
        string guarantorName = string.Empty;
        string guarantorAddress1 = string.Empty;
        string guarantorAddress2 = string.Empty;
        string guarantorAddress3 = string.Empty;
        /// <summary>
        /// This field backs GuarantorOccupation; its lower-case "o" does not match the property
        /// name, so a search for a matching field name will not find it.
        /// </summary>
        string guarantoroccupation = string.Empty;
        string guarantorCity = string.Empty;
        string guarantorPin = string.Empty;
        string guarantorPhone = string.Empty;
        string guarantorMobile = string.Empty;

        public string GuarantorAddress3
        {
            get
            {
                return guarantorAddress3;
            }
            set
            {
                // Each guarantor setter stores the value and notifies with no checks, so null or
                // empty values are kept as given.
                guarantorAddress3 = value;
                FirePropertyChanged("GuarantorAddress3");
            }
        }
        public string GuarantorOccupation
        {
            get
            {
                return guarantoroccupation;
            }
            set
            {
                guarantoroccupation = value;
                FirePropertyChanged("GuarantorOccupation");
            }
        }


        public string GuarantorName
        {
            get
            {
                return guarantorName;
            }
            set
            {
                guarantorName = value;
                FirePropertyChanged("GuarantorName");
            }
        }

        public string GuarantorAddress1
        {
            get
            {
                return guarantorAddress1;
            }
            set
            {
                guarantorAddress1 = value;
                FirePropertyChanged("GuarantorAddress1");
            }
        }

        public string GuarantorAddress2
        {
            get
            {
                return guarantorAddress2;
            }
            set
            {
                guarantorAddress2 = value;
                FirePropertyChanged("GuarantorAddress2");
            }
        }

        public string GuarantorCity
        {
            get
            {
                return guarantorCity;
            }
            set
            {
                guarantorCity = value;
                FirePropertyChanged("GuarantorCity");
            }
        }

        public string GuarantorPin
        {
            get
            {
                return guarantorPin;
            }
            set
            {
                guarantorPin = value;
                FirePropertyChanged("GuarantorPin");
            }
        }
        public string GuarantorPhone
        {
            get
            {
                return guarantorPhone;
            }
            set
            {
                guarantorPhone = value;
                FirePropertyChanged("GuarantorPhone");
            }
        }
        public string GuarantorMobile
        {
            get
            {
                return guarantorMobile;
            }
            set
            {
                guarantorMobile = value;
                FirePropertyChanged("GuarantorMobile");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only raises the event; unlike the classes above, nothing here replaces null values,
        /// because every property is a string.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

    }
    /// <summary>
    /// Holds the figures of a finance receipt summary as independent decimal properties; none of
    /// the setters calculates or changes any other amount.
    /// </summary>
    public class FinanceReceiptsSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Every amount starts at 0 until a caller assigns it.
        /// </summary>
        decimal installmentAmount = 0;
        decimal principalAmount = 0;
        decimal interestAmount = 0;
        decimal oldPenaltiesAndCharges = 0;
        decimal paidAmount = 0;
        decimal paidPrincipal = 0;
        decimal paidInterest = 0;
        decimal paidPenaltiesAndCharges = 0;
        decimal penaltiesAndCharges = 0;
        decimal amountPaid = 0;
        decimal principalPaid = 0;
        decimal interestPaid = 0;
        /// <summary>
        /// This field backs PenaltiesAndChargesPaid; the field name lacks the "s" in "Charges", so
        /// it is easy to confuse with paidPenaltiesAndCharges, which backs PaidPenaltiesAndCharges.
        /// </summary>
        decimal penaltiesAndChargePaid = 0;
        decimal balanceAmount = 0;
        /// <summary>
        /// Set once by the constructor; none of the properties shown here read it.
        /// </summary>
        AutoFinanceReceiptsViewModel _viewModel;

        /// <summary>
        /// No parameterless constructor is declared, so every instance has to be created with an
        /// AutoFinanceReceiptsViewModel; a null argument is accepted and stored without a check.
        /// </summary>
        public FinanceReceiptsSummaryData(AutoFinanceReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal BalanceAmount
        {
            get
            {
                return balanceAmount;
            }
            set
            {
                // Stored exactly as given; BalanceAmount is not worked out from the other amounts
                // here, so whoever sets the paid figures must also set the balance.
                balanceAmount = value;
                FirePropertyChanged("BalanceAmount");
            }
        }
        public decimal PenaltiesAndCharges
        {
            get
            {
                return penaltiesAndCharges;
            }
            set
            {
                penaltiesAndCharges = value;
                FirePropertyChanged("PenaltiesAndCharges");
            }
        }
        public decimal PenaltiesAndChargesPaid
        {
            get
            {
                return penaltiesAndChargePaid;
            }
            set
            {
                penaltiesAndChargePaid = value;
                FirePropertyChanged("PenaltiesAndChargesPaid");
            }
        }
        public decimal PaidPrincipal
        {
            get
            {
                return paidPrincipal;
            }
            set
            {
                paidPrincipal = value;
                FirePropertyChanged("PaidPrincipal");
            }
        }
        public decimal PaidInterest
        {
            get
            {
                return paidInterest;
            }
            set
            {
                paidInterest = value;
                FirePropertyChanged("PaidInterest");
            }
        }
        public decimal PaidPenaltiesAndCharges
        {
            get
            {
                return paidPenaltiesAndCharges;
            }
            set
            {
                paidPenaltiesAndCharges = value;
                FirePropertyChanged("PaidPenaltiesAndCharges");
            }
        }
        public decimal InterestAmount
        {
            get
            {
                return interestAmount;
            }
            set
            {
                interestAmount = value;
                FirePropertyChanged("InterestAmount");
            }
        }
        public decimal OldPenaltiesAndCharges
        {
            get
            {
                return oldPenaltiesAndCharges;
            }
            set
            {
                oldPenaltiesAndCharges = value;
                FirePropertyChanged("OldPenaltiesAndCharges");
            }
        }
        public decimal PaidAmount
        {
            get
            {
                return paidAmount;
            }
            set
            {
                paidAmount = value;
                FirePropertyChanged("PaidAmount");
            }
        }
        public decimal InstallmentAmount
        {
            get
            {
                return installmentAmount;
            }
            set
            {
                installmentAmount = value;
                FirePropertyChanged("InstallmentAmount");
            }
        }
        public decimal PrincipalAmount
        {
            get
            {
                return principalAmount;
            }
            set
            {
                principalAmount = value;
                FirePropertyChanged("PrincipalAmount");
            }
        }
        public decimal AmountPaid
        {
            get
            {
                return amountPaid;
            }
            set
            {
                amountPaid = value;
                FirePropertyChanged("AmountPaid");
            }
        }
        public decimal PrincipalPaid
        {
            get
            {
                return principalPaid;
            }
            set
            {
                principalPaid = value;
                FirePropertyChanged("PrincipalPaid");
            }
        }
        public decimal InterestPaid
        {
            get
            {
                return interestPaid;
            }
            set
            {
                interestPaid = value;
                FirePropertyChanged("InterestPaid");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the name passed in when a handler is attached; the literal
        /// names in the setters must stay in step with the property names if properties are
        /// renamed.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

    }
}
