/*
 * Holds the state of one leave-entitlement screen for binding: base data, group data and payroll
 * year, plus two observable collections, one of entitlement rows and one of assign-leave rows.
 * Setters raise PropertyChanged by name, and the notifier swaps a null BaseData or GroupData for
 * an empty instance when a handler is attached. Replacing a whole collection raises a property
 * notification. Adding or removing items is reported only through the collection's own
 * CollectionChanged event.
 */
using System;
using System.Collections.ObjectModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public class LocalLeaveEntitlementMstData : System.ComponentModel.INotifyPropertyChanged
    {
        private CommonMstData baseData;
      

        /// <summary>
        /// Unlike BaseData and GroupData, a null assigned here is kept as null.
        /// </summary>
        public ObservableCollection<LeaveEntitlementMstData> LeaveEntitlementDataSource
        {
            get { return leaveEntitlementDataSource; }
            set { leaveEntitlementDataSource = value;FirePropertyChanged("LeaveEntitlementDataSource"); }
        }
        public ObservableCollection<LeaveEntitlementAssignLeavesData> LeaveEntitlementAssignLeavesDataSource
        {
            get { return leaveEntitlementAssignLeavesDataSource; }
            set { leaveEntitlementAssignLeavesDataSource = value; FirePropertyChanged("LeaveEntitlementAssignLeavesDataSource"); }
        }
      
        private MstType groupData = new MstType();
        private CommonMstData payRollYear = new CommonMstData();
        /// <summary>
        /// These backing fields are public and start as empty collections. Assigning a field
        /// directly replaces the collection without raising PropertyChanged, so code bound to the
        /// property keeps the old instance.
        /// </summary>
        public ObservableCollection<LeaveEntitlementMstData> leaveEntitlementDataSource = new ObservableCollection<LeaveEntitlementMstData>();
        public ObservableCollection<LeaveEntitlementAssignLeavesData> leaveEntitlementAssignLeavesDataSource = new ObservableCollection<LeaveEntitlementAssignLeavesData>();

        public CommonMstData PayRollYear
        {
            get { return payRollYear; }
            set { payRollYear = value; FirePropertyChanged("PayRollYear"); }
        }
        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }
        public MstType GroupData
        {
            get { return groupData; }
            set { groupData = value; FirePropertyChanged("GroupData"); }
        }
        public LocalLeaveEntitlementMstData()
        {
            baseData = new CommonMstData();
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // Assigning through the property sends a second notification with the empty
                    // instance, after handlers have already seen the null.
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
                }
            }
        }

    }
}
