/*
 * Bundles three master objects, BaseData, GroupData and CouponAccount, into one bindable object;
 * each setter stores the value and raises PropertyChanged under the property's name. Both
 * constructors create BaseData, and field initializers create GroupData and CouponAccount, so all
 * three start non-null. If one of the three is set to null, FirePropertyChanged puts a fresh empty
 * object in its place, but only while at least one handler is subscribed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace PrivoLia
{
    public class CouponsMstData : INotifyPropertyChanged
    {
        #region --CouponsMstData--

        public CommonMstData BaseData { get { return baseData; } set { baseData = value; FirePropertyChanged("BaseData"); } }
        public MstType GroupData { get { return groupData; } set { groupData = value; FirePropertyChanged("GroupData"); } }
        public CommonMstData CouponAccount { get { return couponAccount; } set { couponAccount = value; FirePropertyChanged("CouponAccount"); } }
        #endregion

        #region Declarations
        CommonMstData baseData;
        MstType groupData = new MstType();
        CommonMstData couponAccount = new CommonMstData();
        #pragma warning disable 0067
        PropertyChangedEventHandler propertyChangedHandler;
        #pragma warning restore 0067

        #endregion

        #region --Public Events--
        public CouponsMstData()
        {
            baseData = new CommonMstData();
        }
        /// <summary>
        /// Passes id and name straight to the CommonMstData constructor. GroupData and
        /// CouponAccount still get their default empty objects from the field initializers.
        /// </summary>
        public CouponsMstData(long id, string name)
        {
            baseData = new CommonMstData(id, name);
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler OldEvent;
                PropertyChangedEventHandler WhatWeWant = value;
                PropertyChangedEventHandler ReturnedValue;

                // Retries until CompareExchange confirms that no other thread replaced the field
                // since it was read. This way a concurrent add or remove is not overwritten.
                do
                {
                    OldEvent = propertyChangedHandler;
                    PropertyChangedEventHandler NewEvent =
                        (PropertyChangedEventHandler)Delegate.Combine(OldEvent, WhatWeWant);
                    ReturnedValue = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(
                        ref propertyChangedHandler, NewEvent, OldEvent);
                }
                while (ReturnedValue != OldEvent);
            }
            remove
            {
                PropertyChangedEventHandler OldEvent;
                PropertyChangedEventHandler WhatWeWant = value;
                PropertyChangedEventHandler ReturnedValue;

                do
                {
                    OldEvent = propertyChangedHandler;
                    PropertyChangedEventHandler NewEvent =
                        (PropertyChangedEventHandler)Delegate.Remove(OldEvent, WhatWeWant);
                    ReturnedValue = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(
                        ref propertyChangedHandler, NewEvent, OldEvent);
                }
                while (ReturnedValue != OldEvent);
            }
        }

        void FirePropertyChanged(string propertyName)
        {
            if (propertyChangedHandler != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {

                    propertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));

                    // Runs after subscribers have been told about the null value. Assigning
                    // through the property raises the same name a second time; that call finds a
                    // non-null value and stops, so a subscriber sees two notifications for one
                    // null assignment. With no subscribers the outer check skips this step and the
                    // null stays.
                    if (propertyName == "BaseData")
                    {
                        if (BaseData == null)
                        {
                            BaseData = new CommonMstData();
                        }
                    }
                    else if (propertyName == "GroupData")
                    {
                        if (GroupData == null)
                        {
                            GroupData = new MstType();
                        }
                    }
                    else if (propertyName == "CouponAccount")
                    {
                        if (CouponAccount == null)
                        {
                            CouponAccount = new CommonMstData();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
