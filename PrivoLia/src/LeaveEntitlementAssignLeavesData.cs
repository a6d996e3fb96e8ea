/*
 * Holds one leave-type assignment row for binding: leave type, base unit, applicable period and a
 * day count. Each setter stores its value and raises PropertyChanged with the property's name. The
 * three CommonMstData fields start as new instances, so a new row never reads null unless a caller
 * assigns null.
 */
using TalleTor.Constants;
using System;

namespace PrivoLia
{
    public class LeaveEntitlementAssignLeavesData: System.ComponentModel.INotifyPropertyChanged
    {
      
        private CommonMstData leaveType = new CommonMstData();
        private CommonMstData baseUnit = new CommonMstData();
        private CommonMstData applicablePeriod = new CommonMstData();
        private int days = 0;
        public CommonMstData ApplicablePeriod
        {
            get { return applicablePeriod; }
            set { applicablePeriod = value; FirePropertyChanged("ApplicablePeriod"); }
        }
        public int Days
        {
            get { return days; }
            set { days = value; FirePropertyChanged("Days"); }
        }

        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; FirePropertyChanged("BaseUnit"); }
        }

        public CommonMstData LeaveType
        {
            get { return leaveType; }
            set { leaveType = value; FirePropertyChanged("LeaveType"); }
        }
      
        public LeaveEntitlementAssignLeavesData()
        {
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached and the name is non-empty. Every setter
        /// calls it without comparing old and new values, so assigning an equal value still
        /// notifies.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }   
}
