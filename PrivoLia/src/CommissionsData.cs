/*
 * Holds one commission rate and the date it takes effect, as a bindable object that raises
 * PropertyChanged when ErrorLabel, ToolTip, EffectiveFrom or Rate is assigned. Each setter stores
 * the value first and then calls FirePropertyChanged, so handlers already read the new value.
 * EffectiveFrom can also be read as text in three day, month and year orders, through read-only
 * properties computed from the same field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace PrivoLia
{
    public class CommissionsData : INotifyPropertyChanged
    {
        #region --CommissionsData--
        public String ErrorLabel { get { return errorLabel; } set { errorLabel = value; FirePropertyChanged("ErrorLabel"); } }

        string errorLabel = String.Empty;
        public String ToolTip { get { return toolTip; } set { toolTip = value; FirePropertyChanged("ToolTip"); } }

        string toolTip = String.Empty;
        public DateTime EffectiveFrom { get { return effectiveFrom; } set { effectiveFrom = value; FirePropertyChanged("EffectiveFrom"); } }

        /// <summary>
        /// Starts at the local date and time when the instance is created. The time of day is kept,
        /// but none of the text forms below shows it.
        /// </summary>
        DateTime effectiveFrom = DateTime.Now;

        /// <summary>
        /// These three strings are recomputed from effectiveFrom on every read, and no call raises
        /// a notification under their names, so a binding gets new text only when it reads them
        /// again. The hyphens are literal: for the fifth day of the third month, this form gives
        /// the year, then 03, then 05.
        /// </summary>
        public String DateAsyyyyMMdd
        {
            get { return effectiveFrom.ToString("yyyy-MM-dd"); }
        }

        public String DateAsddMMyyyy
        {
            get { return effectiveFrom.ToString("dd-MM-yyyy"); }
        }

        public String DateAsMMddyyyy
        {
            get { return effectiveFrom.ToString("MM-dd-yyyy"); }
        }
        public decimal Rate { get { return rate; } set { rate = value; FirePropertyChanged("Rate"); } }

        decimal rate = 0;
        #endregion
        
        #region Declarations
        #pragma warning disable 0067
        PropertyChangedEventHandler propertyChangedHandler;
        #pragma warning restore 0067

        #endregion

        #region --Public Events--

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler OldEvent;
                PropertyChangedEventHandler WhatWeWant = value;
                PropertyChangedEventHandler ReturnedValue;

                // This is a compare-and-swap loop. It builds the combined list from a snapshot of
                // the field and stores it only if the field still holds that snapshot. If another
                // thread changed the field in between, CompareExchange returns that other value
                // and the loop retries with a fresh snapshot.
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

        /// <summary>
        /// Does nothing when nobody has subscribed or the name is null or empty. Otherwise it calls
        /// every subscribed handler synchronously on the calling thread.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (propertyChangedHandler != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {

                    propertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));

                }
            }
        }
        #endregion
    }
}
