/*
 * Wraps an employee's master record as bindable state: a base CommonMstData, a MstType group, and
 * personal-info and permanent-address objects, each exposed through a property whose setter raises
 * PropertyChanged. FirePropertyChanged also replaces a null BaseData or GroupData with a new empty
 * instance. It does so only after listeners have already been notified, and only while at least
 * one listener is attached.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System.ComponentModel;

namespace PrivoLia
{
    public class EmployeeMasterData : INotifyPropertyChanged
    {
        #region Private Member variables for the public properties

        private MstType groupData = new MstType();
        private CommonMstData baseData;
        /// <summary>
        /// These two are public fields as well as backing stores, so assigning a field directly
        /// skips the change notification the matching property raises.
        /// </summary>
        public EmployeePersonalInfoData empPersonalInfoData = new EmployeePersonalInfoData();
        public EmployeePermanentAddressData empPermanentAddressData = new EmployeePermanentAddressData();

        #endregion Private Member variables for the public properties

        #region Public Property Definition

        public EmployeePersonalInfoData EmpPersonalInfoData
        {
            get { return empPersonalInfoData; }
            set { empPersonalInfoData = value;
                FirePropertyChanged("EmpPersonalInfoData"); }
        }


        public EmployeePermanentAddressData EmpPermanentAddressData
        {
            get { return empPermanentAddressData; }
            set { empPermanentAddressData = value;
                FirePropertyChanged("EmpPermanentAddressData"); }
        }

        public CommonMstData BaseData
        {
            get { return baseData; }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }

        public MstType GroupData
        {
            get
            {
                return groupData;
            }
            set
            {
                groupData = value;
                FirePropertyChanged("GroupData");
            }
        }
        #endregion Public Property Definition

        #region ctor

        public EmployeeMasterData()
        {
            // Created here rather than at the declaration; either way BaseData is non-null on a
            // new instance.
            baseData = new CommonMstData();
        }
        #endregion ctor

        #region PropertyChange

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // set the default value for null objects...
                    if (propertyName == "BaseData")
                    {
                        // Assigning null with no subscriber leaves it null. With a subscriber,
                        // listeners first see the null, then the setter call below raises a second
                        // BaseData notification for the new instance. The recursion stops there
                        // because the value is no longer null.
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

        #endregion
    }
}
