/*
 * Holds one leave-type record for binding: base data, group data, a base unit, a paid-or-unpaid
 * string, and integer encashable and carry-forward values. Each setter stores its value and raises
 * PropertyChanged by name. The notifier then replaces a null BaseData or GroupData with a new
 * empty instance, but only while a handler is attached. BaseUnit gets no such replacement.
 */
using System;
using TalleTor.Constants;

namespace PrivoLia
{
    public class LeaveTypesMstData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Created in the constructor rather than at declaration, so a new object always starts
        /// with a non-null BaseData.
        /// </summary>
        private CommonMstData baseData;
        private MstType groupData = new MstType();
        private string paidOrUnPaid=string.Empty;
        private CommonMstData baseUnit = new CommonMstData();

        private int encashable=0;
        private int carryForward=0;
        public LeaveTypesMstData()
        {
            baseData = new CommonMstData();
        }
        public string PaidOrUnPaid
        {
            get { return paidOrUnPaid; }
            set { paidOrUnPaid = value; FirePropertyChanged("PaidOrUnPaid"); }
        }
        public int Encashable
        {
            get { return encashable; }
            set { encashable = value;FirePropertyChanged("Encashable"); }
        }
        public int CarryForward
        {
            get { return carryForward; }
            set { carryForward = value; FirePropertyChanged("CarryForward"); }
        }
        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; FirePropertyChanged("BaseUnit"); }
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
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // The replacement assigns through the property, so handlers receive two
                    // notifications: first the null, then the new instance. On the second pass the
                    // value is no longer null, so the method ends.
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
