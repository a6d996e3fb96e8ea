/*
 * Holds one pay location record as bindable state, combining shared master fields in BaseData with
 * a group MstType, a location type, a business type, a branch as PartyMstData and a holiday list.
 * Each setter stores the value and calls FirePropertyChanged, which raises PropertyChanged and
 * then, for each of these six object properties, replaces a newly assigned null with a fresh
 * default instance. Because all fields begin non-null, callers can read nested members directly on
 * a new instance.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public class PayLocationsMstData : INotifyPropertyChanged
    {
        /// <summary>
        /// Set in the constructor while the other object fields are initialized at their
        /// declarations; either way each record gets its own new instances.
        /// </summary>
        private CommonMstData baseData;

        private MstType groupData = new MstType();
        private CommonMstData payLocationType = new CommonMstData();
        private CommonMstData bussinessType = new CommonMstData();
        private PartyMstData branch = new PartyMstData();
        private CommonMstData holidaysList = new CommonMstData();

        public PayLocationsMstData()
        {
            this.baseData = new CommonMstData();
        }

        public CommonMstData HolidaysList
        {
            get { return this.holidaysList; }
            set
            {
                this.holidaysList = value;
                FirePropertyChanged("HolidaysList");
            }
        }

        public PartyMstData Branch
        {
            get { return this.branch; }
            set
            {
                this.branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public CommonMstData BussinessType
        {
            get { return this.bussinessType; }
            set
            {
                this.bussinessType = value;
                FirePropertyChanged("BussinessType");
            }
        }

        public CommonMstData PayLocationType
        {
            get { return this.payLocationType; }
            set
            {
                this.payLocationType = value;
                FirePropertyChanged("PayLocationType");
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
        /// Notifies listeners of propertyName, then checks whether that property is now null and,
        /// if so, assigns a default through its setter. That second assignment raises
        /// PropertyChanged again for the same name, so handlers see two notifications when null is
        /// set: first with null, then with the new instance. With no handler attached the method
        /// does nothing and nulls are kept.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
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
                    if (propertyName == "PayLocationType")
                    {
                        if (PayLocationType == null)
                        {
                            PayLocationType = new CommonMstData();
                        }
                    }
                    if (propertyName == "BussinessType")
                    {
                        if (BussinessType == null)
                        {
                            BussinessType = new CommonMstData();
                        }
                    }
                    // Branch is the only property defaulted to PartyMstData rather than
                    // CommonMstData or MstType, matching its field type.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    if (propertyName == "HolidaysList")
                    {
                        if (HolidaysList == null)
                        {
                            HolidaysList = new CommonMstData();
                        }
                    }
                }
            }
        }

        #endregion

    }
}
