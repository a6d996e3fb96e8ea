/*
 * Holds the settings that describe the parts of a voucher series: an AdvanceVS mode number and a
 * default series text and number. For each of user, date, branch, party or account, executive,
 * voucher type, sales or purchase account and class, it holds an include flag, a sequence string
 * and a separator string, plus a date format. Each setter stores its value and then calls
 * FireProperyChanged, which notifies subscribers. For twenty of the string properties, it also
 * turns a null into string.Empty by assigning through the same property. That replacement happens
 * only while a handler is attached to PropertyChanged. Nothing in this class builds series text
 * from these values; it only stores and announces them.
 */
using System ;
using System.ComponentModel ;

namespace PrivoLia.SettingsModel
{
    #region AdvancedVoucherSeriesConfigurationData
    /// <summary>
    /// it holds the particulars of VoucherSeries and No.
    /// </summary>
    public class AdvancedVoucherSeriesConfigurationData : INotifyPropertyChanged
    {
       

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public AdvancedVoucherSeriesConfigurationData()
        {

        }

        #endregion

        #region Event

        /// <summary>
        /// Has no initializer, so it stays null until a handler subscribes; FireProperyChanged
        /// tests it before doing anything else.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged ;

        /// <summary>
        /// It fires Property Changed event
        /// </summary>
        /// <param name="propertyName"></param>
        private void FireProperyChanged(string propertyName)
        {
            // When nothing is subscribed the method returns here, so the null-to-empty replacement
            // below is skipped too and a null assigned to any string property is kept.
            if (PropertyChanged != null)
            {
                // Every call in this class passes a non-empty literal, so this test only matters
                // for names from some other caller.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the null check, so handlers first hear about the
                    // raw value, which may be null, and then about string.Empty if a replacement
                    // follows.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName)) ;

                    // String.Equals(string) compares ordinally and case-sensitively, so each
                    // literal must match the setter's argument exactly. The else-if chain reaches
                    // at most one branch per call.
                    if (propertyName.Equals("DefaultVoucherSeriesSequence"))
                    {
                        if (DefaultVoucherSeriesSequence == null)
                        {
                            // Assigning through the property rather than the field goes back
                            // through the setter and raises a second notification. For example,
                            // DefaultVoucherSeriesSequence = null stores null, notifies once and
                            // lands here. It then assigns string.Empty and notifies again, and the
                            // second pass finds a non-null value and stops.
                            DefaultVoucherSeriesSequence =  string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("DefaultVoucherSeriesSeparator"))
                    {
                        if (DefaultVoucherSeriesSeparator == null)
                        {
                            DefaultVoucherSeriesSeparator = string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("DefaultVoucherSeriesText"))
                    {
                        if (DefaultVoucherSeriesText == null)
                        {
                            // DefaultVoucherSeriesText has this guard, but DefaultVoucherSeriesNo
                            // has no branch in the chain, so a null assigned to the number is kept
                            // even with subscribers.
                            DefaultVoucherSeriesText = string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("UserSequence"))
                    {
                        if (UserSequence == null)
                        {
                            // The user pair is handled the same way as the default series strings;
                            // the include flag IncludeUser has no branch because a bool cannot be
                            // null.
                            UserSequence = string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("UserSeparator"))
                    {
                        if (UserSeparator == null)
                        {
                            UserSeparator = string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("DateSequence"))
                    {
                        if (DateSequence == null)
                        {
                            DateSequence = string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("DateSeparator"))
                    {
                        if (DateSeparator ==  null)
                        {
                            DateSeparator = string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("DateFormat"))
                    {
                        if (DateFormat == null)
                        {
                            // DateFormat is normalized like the sequence and separator strings; no
                            // pattern validation happens here, so any text is stored.
                            DateFormat =  string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("BranchSequence"))
                    {
                        if (BranchSequence == null)
                        {
                            // Branch sequence and separator are guarded separately, so a null in
                            // one does not affect the other.
                            BranchSequence = string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("BranchSeparator"))
                    {
                        if (BranchSeparator == null)
                        {
                            BranchSeparator = string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("PartyOrAccountSequence"))
                    {
                        if (PartyOrAccountSequence ==  null)
                        {
                            PartyOrAccountSequence =  string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("PartyOrAccountSeparator"))
                    {
                        if (PartyOrAccountSeparator == null)
                        {
                            PartyOrAccountSeparator = string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("ExecutiveSequence"))
                    {
                        if (ExecutiveSequence == null)
                        {
                            // ExecutiveSequence reads and writes the field exectiveSequence, so
                            // this assignment ends up there.
                            ExecutiveSequence =  string.Empty  ;
                        }
                    }
                    else if (propertyName.Equals("ExecutiveSeparator"))
                    {
                        if (ExecutiveSeparator == null)
                        {
                            ExecutiveSeparator =  string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("VoucherTypeSequence"))
                    {
                        if (VoucherTypeSequence == null)
                        {
                            // The voucher type pair sits in the middle of this chain even though
                            // its fields and properties come last in the class; since each name
                            // matches only its own branch, position in the chain has no effect.
                            VoucherTypeSequence = string.Empty  ;
                        }
                    }
                    else if (propertyName.Equals("VoucherTypeSeparator"))
                    {
                        if (VoucherTypeSeparator == null)
                        {
                            VoucherTypeSeparator =  string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("SalesorPurchaseAccountSequence"))
                    {
                        if (SalesorPurchaseAccountSequence == null)
                        {
                            // The names use "Salesor" in this exact casing both here and in the
                            // setters; because the comparison is case-sensitive, changing one
                            // spelling without the other would drop this guard.
                            SalesorPurchaseAccountSequence = string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("SalesorPurchaseAccountSeparator"))
                    {
                        if (SalesorPurchaseAccountSeparator == null)
                        {
                            SalesorPurchaseAccountSeparator =  string.Empty ;
                        }
                    }
                    else if (propertyName.Equals("ClassSeparator"))
                    {
                        if (ClassSeparator ==  null)
                        {
                            // The class separator is tested before the class sequence, the reverse
                            // of the other pairs; the order does not matter because each name
                            // matches only its own branch.
                            ClassSeparator = string.Empty ;
                        }
                    }
                    else if(propertyName.Equals("ClassSequence"))
                    {
                        if (ClassSequence == null)
                        {
                            // This is the last branch. The bool include flags, the int AdvanceVS
                            // and DefaultVoucherSeriesNo fall through the chain with no action
                            // after their notification.
                            ClassSequence = string.Empty ;
                        }
                    }
                }
            }
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Payment/Receipt Voucher Series. -1 : Default, 0 - No, 1 - Yes
        /// </summary>
        private int advancedVS = 0 ;

        /// <summary>
        /// Include Default Voucher Series True/False
        /// </summary>
        private bool includeDefaultVoucherSeries = false ;

        /// <summary>
        /// Sequence of default voucher series
        /// </summary>
        private string defaultVoucherSeriesSequence = string.Empty ;

        /// <summary>
        /// Separator of Default voucher series
        /// </summary>
        private string defaultVoucherSeriesSeparator = string.Empty ;

        /// <summary>
        /// Text of default voucher series
        /// </summary>
        private string defaultVoucherSeriesText = string.Empty ;

        /// <summary>
        /// No of the Default Voucher series.
        /// </summary>
        private string defaultVoucherSeriesNo = string.Empty ;

        /// <summary>
        /// Include User True/False
        /// </summary>
        private bool includeUser = false ;

        /// <summary>
        /// Sequence of User
        /// </summary>
        private string userSequence = string.Empty ;

        /// <summary>
        /// Separator of User
        /// </summary>
        private string userSeparator = string.Empty ;

        /// <summary>
        /// Include Date True/False
        /// </summary>
        private bool includeDate = false ;

        /// <summary>
        /// Sequence of Date
        /// </summary>
        private string dateSequence = string.Empty ;

        /// <summary>
        /// Separator of Date 
        /// </summary>
        private string dateSeparator = string.Empty ;

        /// <summary>
        /// Format of Date
        /// </summary>
        private string dateFormat = string.Empty ;

        
        /// <summary>
        /// Include Branch True/False
        /// </summary>
        private bool includeBranch = false ;

        /// <summary>
        /// Sequence of Branch
        /// </summary>
        private string branchSequence = string.Empty ;

        /// <summary>
        /// Separator of Branch
        /// </summary>
        private string branchSeparator = string.Empty ;

        /// <summary>
        /// Include Party or Account True/False
        /// </summary>
        private bool includePartyOrAccount = false ;

        /// <summary>
        /// Sequence of Party or Account
        /// </summary>
        private string partyOrAccountSequence = string.Empty ;

        /// <summary>
        /// Separator of Party or Account
        /// </summary>
        private string partyOrAccountSeparator = string.Empty ;

        
        /// <summary>
        /// Include Executive True/False
        /// </summary>
        private bool includeExecutive = false ;

        /// <summary>
        /// Sequence of Executive
        /// </summary>
        private string exectiveSequence = string.Empty ;

        /// <summary>
        /// Separator of Executive
        /// </summary>
        private string executiveSeparator = string.Empty ;



        /// <summary>
        /// Include Sales or Purchase Account True/False
        /// </summary>
        private bool includeSalesorPurchaseAccount = false ;

        /// <summary>
        /// Sequence of Sales or Purchase Account
        /// </summary>
        private string salesorPurchaseAccountSequence = string.Empty ;

        /// <summary>
        /// Separator of Sales or Purchase Account
        /// </summary>
        private string salesorPurchaseAccountSeparator = string.Empty ;

        /// <summary>
        /// Include Class True/False
        /// </summary>
        private bool includeClass = false ;

        /// <summary>
        /// Sequence of class
        /// </summary>
        private string classSequence = string.Empty ;

        /// <summary>
        /// Separator of Class
        /// </summary>
        private string classSeparator = string.Empty ;


        /// <summary>
        /// Include VoucherType True/False
        /// </summary>
        private bool includeVoucherType = false ;

        /// <summary>
        /// Sequence of VoucherType
        /// </summary>
        private string voucherTypeSequence = string.Empty ;

        /// <summary>
        /// Separator of VoucherType
        /// </summary>
        private string voucherTypeSeparator = string.Empty ;

        #endregion

        #region Property Signatures

        /// <summary>
        /// Payment/Receipt Voucher Series. -1 : Default, 0 - No, 1 - Yes
        /// </summary>
        public int AdvanceVS
        {
            get
            {
                return advancedVS ;
            }
            set
            {
                // Any int is stored as given; nothing checks that the value is one of the three
                // listed modes.
                advancedVS = value ;
                // The notified name is the property name "AdvanceVS", not the field name
                // advancedVS, so bindings and listeners must use the property name.
                FireProperyChanged("AdvanceVS") ;
            }
        }

        /// <summary>
        /// Include Default Voucher Series True/False
        /// </summary>
        public bool IncludeDefaultVoucherSeries
        {
            get
            {
                return includeDefaultVoucherSeries ;
            }
            set
            {
                includeDefaultVoucherSeries = value ;
                // Include flags are bools, so they never need the null guard; changing one does
                // not clear or reset its sequence or separator strings.
                FireProperyChanged("IncludeDefaultVoucherSeries") ;
            }
        }

        /// <summary>
        /// Sequence of default voucher series
        /// </summary>
        public string DefaultVoucherSeriesSequence
        {
            get
            {
                return defaultVoucherSeriesSequence ;
            }
            set
            {
                defaultVoucherSeriesSequence = value ;
                // A null here becomes string.Empty only through the "DefaultVoucherSeriesSequence"
                // branch, and only while a handler is attached.
                FireProperyChanged("DefaultVoucherSeriesSequence") ;
            }
        }

        /// <summary>
        /// Separator of Default voucher series
        /// </summary>
        public string DefaultVoucherSeriesSeparator
        {
            get
            {
                return defaultVoucherSeriesSeparator ;
            }
            set
            {
                defaultVoucherSeriesSeparator = value ;
                FireProperyChanged("DefaultVoucherSeriesSeparator") ;
            }
        }

        /// <summary>
        /// Text of default voucher series
        /// </summary>
        public string DefaultVoucherSeriesText
        {
            get
            {
                return defaultVoucherSeriesText ;
            }
            set
            {
                defaultVoucherSeriesText = value ;
                FireProperyChanged("DefaultVoucherSeriesText") ;
            }
        }

        /// <summary>
        /// No of the Default Voucher series.
        /// </summary>
        public string DefaultVoucherSeriesNo
        {
            get
            {
                return defaultVoucherSeriesNo ;
            }
            set
            {
                // This property has no null guard, so after a null assignment the getter returns
                // null.
                defaultVoucherSeriesNo = value ;
                FireProperyChanged("DefaultVoucherSeriesNo") ;
            }
        }

        /// <summary>
        /// Include User True/False
        /// </summary>
        public bool IncludeUser
        {
            get
            {
                return includeUser ;
            }
            set
            {
                includeUser = value ;
                FireProperyChanged("IncludeUser") ;
            }
        }

        /// <summary>
        /// Sequence of User
        /// </summary>
        public string UserSequence
        {
            get
            {
                return userSequence ;
            }
            set
            {
                userSequence = value ;
                // Sequence values are kept as text; nothing here parses them as numbers or checks
                // that two parts do not share the same sequence.
                FireProperyChanged("UserSequence") ;
            }
        }

        /// <summary>
        /// Separator of User
        /// </summary>
        public string UserSeparator
        {
            get
            {
                return userSeparator ;
            }
            set
            {
                userSeparator = value ;
                // Separator values are stored as given, including an empty string, which is also
                // what a null is turned into.
                FireProperyChanged("UserSeparator") ;
            }
        }

        /// <summary>
        /// Include Date True/False
        /// </summary>
        public bool IncludeDate
        {
            get
            {
                return includeDate ;
            }
            set
            {
                includeDate = value ;
                FireProperyChanged("IncludeDate") ;
            }
        }

        /// <summary>
        /// Sequence of Date
        /// </summary>
        public string DateSequence
        {
            get
            {
                return dateSequence ;
            }
            set
            {
                dateSequence = value ;
                FireProperyChanged("DateSequence") ;
            }
        }

        /// <summary>
        /// Separator of Date 
        /// </summary>
        public string DateSeparator
        {
            get
            {
                return dateSeparator ;
            }
            set
            {
                dateSeparator = value ;
                FireProperyChanged("DateSeparator") ;
            }
        }

        /// <summary>
        /// Format of Date
        /// </summary>
        public string DateFormat
        {
            get
            {
                return dateFormat ;
            }
            set
            {
                dateFormat = value ;
                // The format string is not checked against any date formatting rules here; an
                // invalid pattern is stored and announced like any other text.
                FireProperyChanged("DateFormat") ;
            }
        }


        /// <summary>
        /// Include Branch True/False
        /// </summary>
        public bool IncludeBranch
        {
            get
            {
                return includeBranch ;
            }
            set
            {
                includeBranch = value ;
                FireProperyChanged("IncludeBranch") ;
            }
        }

        /// <summary>
        /// Sequence of Branch
        /// </summary>
        public string BranchSequence
        {
            get
            {
                return branchSequence ;
            }
            set
            {
                branchSequence = value ;
                // Like the other sequence setters, this raises the notification first and only
                // then, through FireProperyChanged, may replace a null with string.Empty.
                FireProperyChanged("BranchSequence") ;
            }
        }

        /// <summary>
        /// Separator of Branch
        /// </summary>
        public string BranchSeparator
        {
            get
            {
                return branchSeparator ;
            }
            set
            {
                branchSeparator = value ;
                FireProperyChanged("BranchSeparator") ;
            }
        }

        /// <summary>
        /// Include Party or Account True/False
        /// </summary>
        public bool IncludePartyOrAccount
        {
            get
            {
                return includePartyOrAccount ;
            }
            set
            {
                includePartyOrAccount = value ;
                // Setting the party or account flag only stores the bool; the party or account
                // sequence and separator keep whatever values they had.
                FireProperyChanged("IncludePartyOrAccount") ;
            }
        }

        /// <summary>
        /// Sequence of Party or Account
        /// </summary>
        public string PartyOrAccountSequence
        {
            get
            {
                return partyOrAccountSequence ;
            }
            set
            {
                partyOrAccountSequence = value ;
                FireProperyChanged("PartyOrAccountSequence") ;
            }
        }

        /// <summary>
        /// Separator of Party or Account
        /// </summary>
        public string PartyOrAccountSeparator
        {
            get
            {
                return partyOrAccountSeparator ;
            }
            set
            {
                partyOrAccountSeparator = value ;
                FireProperyChanged("PartyOrAccountSeparator") ;
            }
        }


        /// <summary>
        /// Include Executive True/False
        /// </summary>
        public bool IncludeExecutive
        {
            get
            {
                return includeExecutive ;
            }
            set
            {
                includeExecutive = value ;
                FireProperyChanged("IncludeExecutive") ;
            }
        }

        /// <summary>
        /// Sequence of Executive
        /// </summary>
        public string ExecutiveSequence
        {
            get
            {
                return exectiveSequence  ;
            }
            set
            {
                exectiveSequence = value ;
                // The notified name "ExecutiveSequence" is the one the guard in FireProperyChanged
                // matches, even though the backing field is named exectiveSequence; the setter and
                // the guard must stay in step.
                FireProperyChanged("ExecutiveSequence") ;
            }
        }

        /// <summary>
        /// Separator of Executive
        /// </summary>
        public string ExecutiveSeparator
        {
            get
            {
                return executiveSeparator ;
            }
            set
            {
                executiveSeparator = value ;
                FireProperyChanged("ExecutiveSeparator") ;
            }
        }
        

        /// <summary>
        /// Include Sales or Purchase Account True/False
        /// </summary>
        public bool IncludeSalesorPurchaseAccount
        {
            get
            {
                return includeSalesorPurchaseAccount ;
            }
            set
            {
                includeSalesorPurchaseAccount = value ;
                FireProperyChanged("IncludeSalesorPurchaseAccount") ;
            }
        }

        /// <summary>
        /// Sequence of Sales or Purchase Account
        /// </summary>
        public string SalesorPurchaseAccountSequence
        {
            get
            {
                return salesorPurchaseAccountSequence ;
            }
            set
            {
                salesorPurchaseAccountSequence = value ;
                // The literal here must keep matching the "SalesorPurchaseAccountSequence" branch
                // exactly, or a null would no longer be turned into string.Empty.
                FireProperyChanged("SalesorPurchaseAccountSequence") ;
            }
        }

        /// <summary>
        /// Separator of Sales or Purchase Account
        /// </summary>
        public string SalesorPurchaseAccountSeparator
        {
            get
            {
                return salesorPurchaseAccountSeparator ;
            }
            set
            {
                salesorPurchaseAccountSeparator = value ;
                FireProperyChanged("SalesorPurchaseAccountSeparator") ;
            }
        }

        /// <summary>
        /// Include Class True/False
        /// </summary>
        public bool IncludeClass
        {
            get
            {
                return includeClass ;
            }
            set
            {
                includeClass = value ;
                // IncludeClass has no guard and no link to ClassSequence or ClassSeparator; each
                // of the three is set and announced on its own.
                FireProperyChanged("IncludeClass") ;
            }
        }

        /// <summary>
        /// Sequence of class
        /// </summary>
        public string ClassSequence
        {
            get
            {
                return classSequence ;
            }
            set
            {
                classSequence = value ;
                FireProperyChanged("ClassSequence") ;
            }
        }

        /// <summary>
        /// Separator of Class
        /// </summary>
        public string ClassSeparator
        {
            get
            {
                return classSeparator ;
            }
            set
            {
                classSeparator = value ;
                FireProperyChanged("ClassSeparator") ;
            }
        }


        /// <summary>
        /// Include VoucherType True/False
        /// </summary>
        public bool IncludeVoucherType
        {
            get
            {
                return includeVoucherType ;
            }
            set
            {
                includeVoucherType = value ;
                FireProperyChanged("IncludeVoucherType") ;
            }
        }

        /// <summary>
        /// Sequence of VoucherType
        /// </summary>
        public string VoucherTypeSequence
        {
            get
            {
                return voucherTypeSequence ;
            }
            set
            {
                voucherTypeSequence = value ;
                FireProperyChanged("VoucherTypeSequence") ;
            }
        }

        /// <summary>
        /// Separator of VoucherType
        /// </summary>
        public string VoucherTypeSeparator
        {
            get
            {
                return voucherTypeSeparator ;
            }
            set
            {
                voucherTypeSeparator = value ;
                // Like every setter in this class, this raises PropertyChanged even when the new
                // value equals the old one, because nothing compares them.
                FireProperyChanged("VoucherTypeSeparator") ;
            }
        }

        #endregion
    }
    #endregion
}
