/*
 * Holds an academic year and one integer per weekday as a bindable object, and raises
 * PropertyChanged from every setter so bound views refresh. Each setter stores the value before it
 * notifies, so handlers read the new value. Setting AcademicYear to null is undone after
 * notification: the helper first raises the event while the value is still null, then assigns a
 * fresh CommonMstData, which raises a second event. That replacement happens only when at least
 * one handler is subscribed.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Holidays Header Data that binds to the Holidays Header and Holidays Header Form Data
    /// </summary>
    public class WeeklyHolidaysHeaderData : INotifyPropertyChanged
    {   
        #region Properties

        /// <summary>
        /// Starts as a new CommonMstData rather than null, so bindings that read its members have
        /// an object from construction on.
        /// </summary>
        PrivoLia.CommonMstData academicYear=new PrivoLia.CommonMstData();
        /// <summary>
        /// Academic Year
        /// </summary>
        public PrivoLia.CommonMstData AcademicYear
        {
            get
            {
                return academicYear;
            }
            set
            {
                academicYear = value;
                // Notifies after the assignment; if the value was null, the helper then swaps in
                // an empty object.
                FirePropertyChanged("AcademicYear");


            }
        }

        /// <summary>
        /// Weekday fields default to 0, and no setter limits the range of values they accept.
        /// </summary>
        int sunday=0;
        /// <summary>
        /// Sunday
        /// </summary>
        public int Sunday
        {
            get
            {
                return sunday;
            }
            set
            {
                sunday = value;
                // Property names are passed as literal strings, so renaming a property without
                // changing its string stops notifications for it.
                FirePropertyChanged("Sunday");
            }
        }

        int monday=0;
        /// <summary>
        /// Monday
        /// </summary>
        public int Monday
        {
            get
            {
                return monday;
            }
            set
            {
                monday = value;
                FirePropertyChanged("Monday");
            }
        }

        int tuesday=0;
        /// <summary>
        /// Tuesday
        /// </summary>
        public int Tuesday
        {
            get
            {
                return tuesday;
            }
            set
            {
                tuesday = value;
                FirePropertyChanged("Tuesday");
            }
        }
        int wednesday = 0;
        /// <summary>
        /// Wednesday
        /// </summary>
        public int Wednesday
        {
            get
            {
                return wednesday;
            }
            set
            {
                wednesday = value;
                FirePropertyChanged("Wednesday");
            }
        }

        int thursday=0;
        /// <summary>
        /// Thursday
        /// </summary>
        public int Thursday
        {
            get
            {
                return thursday;
            }
            set
            {
                thursday = value;
                FirePropertyChanged("Thursday");
            }
        }

        int friday = 0;
        /// <summary>
        /// Friday
        /// </summary>
        public int Friday
        {
            get
            {
                return friday;
            }
            set
            {
                friday = value;
                FirePropertyChanged("Friday");
            }
        }

        int saturday=0;
        /// <summary>
        /// Saturday
        /// </summary>
        public int Saturday
        {
            get
            {
                return saturday;
            }
            set
            {
                saturday = value;
                FirePropertyChanged("Saturday");
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public WeeklyHolidaysHeaderData()
        {
            
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// To raise the event for any property changed and to replace a null data object of CommonMst Type with an empty one
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached or when the name is null or empty.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Raised before the null check, so AcademicYear handlers can see a null value
                    // once before it is replaced.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "AcademicYear")
                    {
                        if (AcademicYear == null)
                        {
                            // Assigning through the property setter re-enters this method with
                            // "AcademicYear". The new object is not null, so the recursion stops
                            // after one step. Example: AcademicYear = null produces two
                            // PropertyChanged events, the first with null and the second with an
                            // empty CommonMstData.
                            AcademicYear = new PrivoLia.CommonMstData();
                        }
                    }

                }
            }
        }
        #endregion
        #region Methods


        #endregion
    }
}
