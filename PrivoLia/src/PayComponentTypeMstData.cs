/*
 * Holds one pay component type record as bindable state: each property setter stores the value and
 * then calls FirePropertyChanged, which raises PropertyChanged for listeners such as data
 * bindings. Shared master fields live in a CommonMstData held by BaseData, while GroupData and
 * RoundOffType hold MstType values. For BaseData, GroupData, ComponentType, RoundOffType and
 * Monetary, FirePropertyChanged also swaps a just-assigned null for a fresh default, so readers of
 * those properties see a non-null value after a change whenever a handler is attached.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public class PayComponentTypeMstData : INotifyPropertyChanged
    {
        /// <summary>
        /// Created in the constructor rather than at its declaration; like the initialized fields
        /// below, it starts non-null, so code reading a new instance needs no null check on it.
        /// </summary>
        private CommonMstData baseData;
        private MstType groupData = new MstType();
        private string componentType = String.Empty;
        /// <summary>
        /// The flag-like properties are ints, not bools; their setters accept any int and
        /// FirePropertyChanged applies no defaulting to them.
        /// </summary>
        private int isTimeDependant = 0;
        private MstType roundOffType = new MstType();
        private string monetary = String.Empty;
        /// <summary>
        /// Description and Comments start empty but, unlike ComponentType and Monetary,
        /// FirePropertyChanged never resets them, so assigning null to either leaves null in place.
        /// </summary>
        private string description = String.Empty;
        private int isTDSApplicable = 0;
        private int isExemptionFromIncome = 0;
        private int isDeductionFromIncome = 0;
        private string comments = String.Empty;

        public PayComponentTypeMstData()
        {
            this.baseData = new CommonMstData();
        }

        public MstType RoundOffType
        {
            get { return this.roundOffType; }
            set
            {
                this.roundOffType = value;
                FirePropertyChanged("RoundOffType");
            }
        }
        public int IsTimeDependant
        {
            get { return this.isTimeDependant; }
            set
            {
                this.isTimeDependant = value;
                FirePropertyChanged("IsTimeDependant");
            }
        }
        public int IsTDSApplicable
        {
            get { return this.isTDSApplicable; }
            set
            {
                this.isTDSApplicable = value;
                FirePropertyChanged("IsTDSApplicable");
            }
        }
        public int IsExemptionFromIncome
        {
            get { return this.isExemptionFromIncome; }
            set
            {
                this.isExemptionFromIncome = value;
                FirePropertyChanged("IsExemptionFromIncome");
            }
        }
        public int IsDeductionFromIncome
        {
            get { return this.isDeductionFromIncome; }
            set
            {
                this.isDeductionFromIncome = value;
                FirePropertyChanged("IsDeductionFromIncome");
            }
        }

        public String ComponentType
        {
            get { return this.componentType; }
            set
            {
                this.componentType = value;
                FirePropertyChanged("ComponentType");
            }
        }
        public String Description
        {
            get { return this.description; }
            set
            {
                this.description = value;
                FirePropertyChanged("Description");
            }
        }
        public String Monetary
        {
            get { return this.monetary; }
            set
            {
                this.monetary = value;
                FirePropertyChanged("Monetary");
            }
        }
        public String Comments
        {
            get { return this.comments; }
            set
            {
                this.comments = value;
                FirePropertyChanged("Comments");
            }
        }

        public CommonMstData BaseData
        {
            get { return this.baseData; }
            set
            {
                this.baseData = value;
                FirePropertyChanged("BaseData");
            }
        }

        public MstType GroupData
        {
            get { return this.groupData; }
            set
            {
                this.groupData = value;
                FirePropertyChanged("GroupData");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for propertyName, then repairs a null in the named property.
        /// Everything sits inside the subscriber check, so with no handler attached the event is
        /// skipped and a null assignment stays null.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Handlers see the raw value first. Setting BaseData to null notifies while
                    // BaseData is still null, then the replacement below goes through the setter
                    // and notifies a second time with the new instance. The recursion stops after
                    // one round because the replaced value is non-null.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "BaseData")
                    {
                        if (BaseData == null)
                        {
                            BaseData = new CommonMstData();
                        }
                    }
                    if (propertyName == "GroupData")
                    {
                        if (GroupData == null)
                        {
                            GroupData = new MstType();
                        }
                    }
                    // Strings are reset to String.Empty and object properties to a new default
                    // instance; each reset uses the public setter, so it counts as a second change
                    // notification.
                    if (propertyName == "ComponentType")
                    {
                        if (ComponentType == null)
                        {
                            ComponentType = String.Empty;
                        }
                    }
                    if (propertyName == "RoundOffType")
                    {
                        if (RoundOffType == null)
                        {
                            RoundOffType = new MstType();
                        }
                    }
                    if (propertyName == "Monetary")
                    {
                        if (Monetary == null)
                        {
                            Monetary = String.Empty;
                        }
                    }
                }
            }
        }

        #endregion

    }
}
