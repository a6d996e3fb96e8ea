/*
 * Holds one leave-entitlement row for binding: leave type and base unit, decimal day amounts, a
 * months string, an integer yearly value, and error label and tooltip text. Each setter stores its
 * value and raises PropertyChanged with the property's name. LeaveType has one extra rule in the
 * notifier: if it is set to null while a handler is attached, it is replaced with an empty
 * CommonMstData.
 */
using System;
using TalleTor.Constants;

namespace PrivoLia
{
    public class LeaveEntitlementMstData : System.ComponentModel.INotifyPropertyChanged
    {
        private CommonMstData leaveType = new CommonMstData();
        private CommonMstData baseUnit = new CommonMstData();

        private decimal days = 0;
        private string months=string.Empty;
        private decimal leaveDays=0;
        /// <summary>
        /// Stored as an int that starts at 0; nothing here limits it to 0 or 1.
        /// </summary>
        private int isYearly=0;
        private decimal equalDays=0;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value;FirePropertyChanged("ToolTip"); }
        }
        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value;FirePropertyChanged("ErrorLabel"); }
        }
        public decimal EqualDays
        {
            get { return equalDays; }
            set { equalDays = value;FirePropertyChanged("EqualDays"); }
        }
        public int IsYearly
        {
            get { return isYearly; }
            set { isYearly = value;FirePropertyChanged("IsYearly"); }
        }
        public string Months
        {
            get { return months; }
            set { months = value;FirePropertyChanged("Months"); }
        }  
        public decimal LeaveDays
        {
            get { return leaveDays; }
            set { leaveDays = value;FirePropertyChanged("LeaveDays"); }
        }
        public decimal Days
        {
            get { return days; }
            set { days = value;FirePropertyChanged("Days"); }
        }

        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value;FirePropertyChanged("BaseUnit"); }
        }

        public CommonMstData LeaveType
        {
            get { return leaveType; }
            set { leaveType = value; FirePropertyChanged("LeaveType"); }
        }
       
      
        public LeaveEntitlementMstData()
        {
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // This runs after handlers have already seen the null. Assigning LeaveType
                    // again re-enters the setter and this method, which sends a second LeaveType
                    // notification with the new instance and then stops because the value is no
                    // longer null. With no handler attached, the outer check skips this and the
                    // null stays.
                    if (propertyName.Equals("LeaveType")) {
                        if (LeaveType == null) LeaveType = new CommonMstData();
                    }
                }
            }
        }
    }   
}
