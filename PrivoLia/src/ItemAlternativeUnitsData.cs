/*
 * Describes one alternative unit as a bindable object: the unit object, its conversion factor, a
 * barcode and two integer ids. Every setter stores the value and then raises PropertyChanged under
 * the property's name through FirePropertyChanged. Subscribers are kept in propertyChangedHandler,
 * which the event's add and remove accessors update without locks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using BrivaVio;

namespace PrivoLia
{
    public class ItemAlternativeUnitsData : INotifyPropertyChanged
    {
        #region --ItemAlternativeUnitsData--
        public String ErrorLabel { get { return errorLabel; } set { errorLabel = value; FirePropertyChanged("ErrorLabel"); } }

        string errorLabel = String.Empty;
        public String ToolTip { get { return toolTip; } set { toolTip = value; FirePropertyChanged("ToolTip"); } }

        string toolTip = String.Empty;
        public Int32 TransId { get { return transId; } set { transId = value; FirePropertyChanged("TransId"); } }
        public Int32 MstId { get { return mstId; } set { mstId = value; FirePropertyChanged("MstId"); } }
        public CommonMstData AlternativeUnit { get { return alternativeUnit; } set { alternativeUnit = value; FirePropertyChanged("AlternativeUnit"); } }
        public decimal ConversionFactor { get { return conversionFactor; } set { conversionFactor = value; FirePropertyChanged("ConversionFactor"); } }

        decimal conversionFactor = 0;
        public string Barcode { get { return barcode; } set { barcode = value; FirePropertyChanged("Barcode"); } }
        #endregion

        #region Declarations
        /// <summary>
        /// Starts as an empty CommonMstData rather than null. The parameterless constructor sets
        /// nothing, so it relies on this initializer.
        /// </summary>
        CommonMstData alternativeUnit = new CommonMstData();

        int transId;
        int mstId;
        string barcode = string.Empty;

        #pragma warning disable 0067
        PropertyChangedEventHandler propertyChangedHandler;
        #pragma warning restore 0067

        #endregion

        #region --Public Events--
        public ItemAlternativeUnitsData()
        {
        }
        /// <summary>
        /// Skips everything when no handler is subscribed or the name is null or empty. After
        /// notifying, it replaces a null AlternativeUnit with an empty CommonMstData. That
        /// assignment raises AlternativeUnit again, which finds the new object and stops, so
        /// subscribers see two events. Without subscribers, a null AlternativeUnit is left as set.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (propertyChangedHandler != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {

                    propertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "AlternativeUnit")
                    {
                        if (AlternativeUnit == null)
                        {
                            AlternativeUnit = new CommonMstData();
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

                // Retries until CompareExchange confirms that the field still held the snapshot
                // the combined list was built from. This keeps a concurrent add or remove from
                // being overwritten.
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

                // Delegate.Remove drops the last matching occurrence of the handler. Removing a
                // handler that was never added leaves the list unchanged.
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
