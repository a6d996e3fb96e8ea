/*
 * Holds an item id and seven classification objects, Brand through Variant, as a bindable object
 * whose setters each raise PropertyChanged with the property's name. The constructor fills all
 * seven with empty CommonMstData objects. FirePropertyChanged swaps any of them that is set to
 * null for a new empty object, so readers can normally count on non-null values. Because the
 * handler field starts with an empty delegate, that swap runs whether or not anyone has
 * subscribed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace PrivoLia
{
    public class ItemAttributesData : INotifyPropertyChanged
    {
        #region --ItemAttributesData--

        public Int64 MstId { get { return mstId; } set { mstId = value; FirePropertyChanged("MstId"); } }
        
        public CommonMstData Brand { get { return brand; } set { brand = value; FirePropertyChanged("Brand"); } }
        
        public CommonMstData Category { get { return category; } set { category = value; FirePropertyChanged("Category"); } }
        public CommonMstData SubCategory { get { return subCategory; } set { subCategory = value; FirePropertyChanged("SubCategory"); } }
        public CommonMstData Type { get { return type; } set { type = value; FirePropertyChanged("Type"); } }
        public CommonMstData SubType { get { return subType; } set { subType = value; FirePropertyChanged("SubType"); } }
        public CommonMstData Style { get { return style; } set { style = value; FirePropertyChanged("Style"); } }
        public CommonMstData Variant { get { return variant; } set { variant = value; FirePropertyChanged("Variant"); } }
        #endregion

        #region Declarations

        Int64 mstId;
        CommonMstData brand;
        CommonMstData category;
        CommonMstData subCategory;
        CommonMstData type;
        CommonMstData subType;
        CommonMstData style;
        CommonMstData variant;

#pragma warning disable 0067

        /// <summary>
        /// Delegate.Combine keeps this empty delegate as the first entry. Delegate.Remove only
        /// drops delegates that subscribers passed in, so this entry stays, and the null check in
        /// FirePropertyChanged passes even with no subscribers.
        /// </summary>
        PropertyChangedEventHandler propertyChangedHandler = delegate(object c, PropertyChangedEventArgs g) { };

#pragma warning restore 0067

        #endregion

        #region --Public Events--
        /// <summary>
        /// The field initializers leave these seven objects null, so this constructor is what makes
        /// them non-null for a new instance.
        /// </summary>
        public ItemAttributesData()
        {
            brand = new CommonMstData();
            category = new CommonMstData();
            subCategory = new CommonMstData();
            type = new CommonMstData();
            subType = new CommonMstData();
            style = new CommonMstData();
            variant = new CommonMstData();
        }

        void FirePropertyChanged(string propertyName)
        {
            if (propertyChangedHandler != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {

                    propertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
                    // Trace for Category = null: the setter stores null and raises Category while
                    // the null is still in place. This branch then assigns a new CommonMstData
                    // through the setter, which raises Category again, finds it non-null and
                    // stops. Subscribers therefore see two notifications, the second with the
                    // fresh object. Names not listed, such as MstId, fall through with no further
                    // action.
                    if (propertyName == "Brand")
                    {
                        if (Brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Category")
                    {
                        if (Category == null)
                        {
                            Category = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubCategory")
                    {
                        if (SubCategory == null)
                        {
                            SubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Type")
                    {
                        if (Type == null)
                        {
                            Type = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubType")
                    {
                        if (SubType == null)
                        {
                            SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Style")
                    {
                        if (Style == null)
                        {
                            Style = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Variant")
                    {
                        if (Variant == null)
                        {
                            Variant = new CommonMstData();
                        }
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler OldEvent;
                PropertyChangedEventHandler WhatWeWant = value;
                PropertyChangedEventHandler ReturnedValue;

                // This is a compare-and-swap loop. It combines with a snapshot of the field and
                // stores the result only if the field still holds that snapshot; otherwise it
                // reads the field again and retries, so concurrent subscriptions are not lost.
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

                // Uses the same retry pattern for removal. Removing a handler that was never added
                // stores the unchanged list.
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
        #endregion
    }
}
