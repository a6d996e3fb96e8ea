/*
 * Holds one pay component master record as a bindable object for data binding. Every property
 * setter stores its value in a backing field and then calls FirePropertyChanged with the
 * property's name. When a listener is attached, FirePropertyChanged raises PropertyChanged and,
 * for eight reference-typed properties, swaps an assigned null for a fresh empty instance. The
 * fresh instance is assigned through the setter, so listeners get a second notification carrying
 * the non-null value. Backing fields start with empty strings, zeros, false or new instances, so a
 * new record has no null members.
 */
using TalleTor.Constants;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PrivoLia
{
    public class PayComponentsMstData : INotifyPropertyChanged
    {
        #region Create Property
        /// <summary>
        /// No initializer here; the constructor assigns a new CommonMstData before any property can
        /// be read.
        /// </summary>
        CommonMstData baseData;
        #endregion

        #region FireProperty
        /// <summary>
        /// Assigning null here with a PropertyChanged listener attached ends with a new empty
        /// MstType, through the null check in FirePropertyChanged.
        /// </summary>
        public MstType Components
        {
            get { return components; }
            set
            {
                components = value;
                FirePropertyChanged("Components");
            }
        }

        public bool ESIPay
        {
            get { return eSIPay; }
            set
            {
                eSIPay = value;
                FirePropertyChanged("ESIPay");
            }
        }

        public bool PFPay
        {
            get { return pFPay; }
            set
            {
                pFPay = value;
                FirePropertyChanged("PFPay");
            }
        }

        public bool BasicPay
        {
            get { return basicPay; }
            set
            {
                basicPay = value;
                FirePropertyChanged("BasicPay");
            }
        }

        public string DerivedFormula
        {
            get { return derivedFormula; }
            set
            {
                derivedFormula = value;
                FirePropertyChanged("DerivedFormula");
            }
        }

        public int EmployeeWiseLedger
        {
            get { return employeeWiseLedger; }
            set
            {
                employeeWiseLedger = value;
                FirePropertyChanged("EmployeeWiseLedger");
            }
        }

        public string OtherInfo
        {
            get { return otherInfo; }
            set
            {
                otherInfo = value;
                FirePropertyChanged("OtherInfo");
            }
        }

        /// <summary>
        /// DebitAccount and CreditAccount both get null replaced with a new PartyMstData when a
        /// listener is attached; without one, null is kept.
        /// </summary>
        public PartyMstData DebitAccount
        {
            get { return debitAccount; }
            set
            {
                debitAccount = value;
                FirePropertyChanged("DebitAccount");
            }
        }

        public PartyMstData CreditAccount
        {
            get { return creditAccount; }
            set
            {
                creditAccount = value;
                FirePropertyChanged("CreditAccount");
            }
        }

        public string Sequence
        {
            get { return sequence; }
            set
            {
                sequence = value;
                FirePropertyChanged("Sequence");
            }
        }

        /// <summary>
        /// AttendanceType is not among the names FirePropertyChanged checks, so a null assigned
        /// here stays null.
        /// </summary>
        public CommonMstData AttendanceType
        {
            get { return attendanceType; }
            set
            {
                attendanceType = value;
                FirePropertyChanged("AttendanceType");
            }
        }

        public string FinalExpression
        {
            get { return finalExpression; }
            set
            {

                finalExpression = value;
                FirePropertyChanged("FinalExpression");
            }
        }

        /// <summary>
        /// SlabsDataSource is not among the names FirePropertyChanged checks, so it can be set to
        /// null.
        /// </summary>
        public ObservableCollection<PayComponentsSlabsData> SlabsDataSource
        {
            get { return slabsDataSource; }
            set
            {
                slabsDataSource = value;
                FirePropertyChanged("SlabsDataSource");
            }
        }

        /// <summary>
        /// An int with default 0, not a bool; the setter stores any value unchanged.
        /// </summary>
        public int IsAttendanceDependent
        {
            get { return isAttendanceDependent; }
            set
            {

                isAttendanceDependent = value;
                FirePropertyChanged("IsAttendanceDependent");
            }
        }

        public string BaseFormula
        {
            get { return baseFormula; }
            set
            {
                baseFormula = value;
                FirePropertyChanged("BaseFormula");
            }
        }

        public MstType Basis
        {
            get { return basis; }
            set
            {
                basis = value;
                FirePropertyChanged("Basis");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        public CommonMstData PayComponentType
        {
            get { return payComponentType; }
            set
            {
                payComponentType = value;
                FirePropertyChanged("PayComponentType");
            }
        }

        /// <summary>
        /// The same null check applies to BaseData; the field starts non-null from the constructor.
        /// </summary>
        public CommonMstData BaseData
        {
            get { return baseData; }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }

        public MstType GroupData
        {
            get { return groupData; }
            set
            {
                groupData = value;
                FirePropertyChanged("GroupData");
            }
        }

        public MstType BasisType
        {
            get { return basisType; }
            set
            {
                basisType = value;
                FirePropertyChanged("BasisType");
            }
        }
        #endregion

        #region Create Local Variable
        /// <summary>
        /// Initializers give each reference-typed property a non-null starting value, so bindings
        /// that read nested members of a new record find objects rather than null.
        /// </summary>
        MstType groupData = new MstType();
        MstType basis = new MstType();
        int isAttendanceDependent = 0;
        string baseFormula = String.Empty;
        CommonMstData payComponentType = new CommonMstData();
        string description = String.Empty;
        string finalExpression = String.Empty;
        string sequence = String.Empty;
        CommonMstData attendanceType = new CommonMstData();
        PartyMstData creditAccount = new PartyMstData();
        PartyMstData debitAccount = new PartyMstData();
        int employeeWiseLedger = 0;
        string otherInfo = String.Empty;
        string derivedFormula = String.Empty;
        MstType basisType = new MstType();
        bool basicPay = false;
        bool pFPay = false;
        bool eSIPay = false;
        MstType components = new MstType();
        #endregion

        #region Create Instance
        /// <summary>
        /// Create Instance of Pay Components Master
        /// </summary>
        /// 
        public PayComponentsMstData()
        {
            // Initializes baseData directly rather than through BaseData, so creating the object
            // raises no PropertyChanged.
            baseData = new CommonMstData();
        }
        /// <summary>
        /// A public field beside its SlabsDataSource property; assigning the field directly
        /// bypasses the setter and raises no PropertyChanged.
        /// </summary>
        public ObservableCollection<PayComponentsSlabsData> slabsDataSource = new ObservableCollection<PayComponentsSlabsData>();
        #endregion

        #region Property Changed Event
        /// <summary>
        /// Notify Changes
        /// </summary>
        /// 
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name, then restores an empty default for selected
        /// reference properties left null. Nothing happens when no handler is attached or the name
        /// is null or empty, so both the event and the null replacement depend on a subscriber.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            //Raise the PropertyChanged event if appropriate.
            if (PropertyChanged != null)
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The event fires before the null check, so listeners first see the property
                    // in its null state.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Only one branch matches per call because each compares the same name; string
                    // properties and the int and bool properties fall through without action.
                    if (propertyName == "BaseData")
                    {
                        // Worked case: setting BaseData to null raises "BaseData" with null, this
                        // check assigns a new CommonMstData through the setter, which re-enters
                        // this method and raises "BaseData" again. The value is now non-null, so
                        // the recursion stops after one extra call.
                        if (BaseData == null)
                            BaseData = new CommonMstData();
                    }
                    else if (propertyName == "GroupData")
                    {
                        if (GroupData == null)
                            GroupData = new MstType();
                    }
                    else if (propertyName == "PayComponentType")
                    {
                        if (PayComponentType == null)
                            PayComponentType = new CommonMstData();
                    }
                    else if (propertyName == "DebitAccount")
                    {
                        if (DebitAccount == null)
                            DebitAccount = new PartyMstData();
                    }
                    else if (propertyName == "CreditAccount")
                    {
                        if (CreditAccount == null)
                            CreditAccount = new PartyMstData();
                    }
                    else if (propertyName == "Basis")
                    {
                        if (Basis == null)
                            Basis = new MstType();
                    }
                    else if (propertyName == "BasisType")
                    {
                        if (BasisType == null)
                            BasisType = new MstType();

                    }
                    else if (propertyName == "Components")
                    {
                        // Components is the last name checked; other property names fall through
                        // and end the call after the event has been raised.
                        if (Components == null)
                            Components = new MstType();
                    }


                }
        }
        #endregion
    }
}
