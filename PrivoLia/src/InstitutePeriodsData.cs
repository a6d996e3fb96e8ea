using System.Windows;
using System.ComponentModel;
using BrivaVio;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// One daily period: a name, start and end times held as text, a sequence and a break marker.
    /// </summary>
    public class InstitutePeriodsData : INotifyPropertyChanged
    {
        string periodName = string.Empty;
        /// <summary>
        /// This property gets or sets the value for PeriodName. 
        /// </summary> 
        public string PeriodName
        {
            get { return periodName; }
            set { periodName = value; FirePropertyChanged("PeriodName"); }
        }

        /// <summary>
        /// A string argument ignores the HH:mm specifier, so this is just the text "00:00". Later
        /// values are stored as given, without parsing or checking that FromTime comes before
        /// ToTime.
        /// </summary>
        string fromTime = string.Format("{0:HH:mm}","00:00");
        /// <summary>
        /// This property gets or sets the value for FromTime. 
        /// </summary> 
        public string FromTime
        {
            get { return fromTime; }
            set { fromTime = value; FirePropertyChanged("FromTime"); }
        }

        string toTime = string.Format("{0:HH:mm}", "00:00");
        /// <summary>
        /// This property gets or sets the value for ToTime. 
        /// </summary> 
        public string ToTime
        {
            get { return toTime; }
            set { toTime = value; FirePropertyChanged("ToTime"); }
        }


        /// <summary>
        /// Starts at 0, so new periods share the same sequence until one is assigned.
        /// </summary>
        int sequence = 0;
        /// <summary>
        /// This property gets or sets the value for Sequence. 
        /// </summary> 
        public int Sequence
        {
            get { return sequence; }
            set { sequence = value; FirePropertyChanged("Sequence"); }
        }

        /// <summary>
        /// Held as an int and starts at 0; any integer is accepted.
        /// </summary>
        int isBreakPeriod = 0;
        /// <summary>
        /// This property gets or sets the value for IsBreakPeriod. 
        /// </summary> 
        public int IsBreakPeriod
        {
            get { return isBreakPeriod; }
            set { isBreakPeriod = value; FirePropertyChanged("IsBreakPeriod"); }
        }
        /// <summary>
        /// This is an event definition for property changed event
        /// </summary> 
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This function fires on property changes.
        /// </summary>
        /// <param name="propertyName">Name of property that has been changed</param>
        private void FirePropertyChanged(string propertyName)
        {
            // Only raises the change, because this record has no lookup values to replace when
            // null.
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
