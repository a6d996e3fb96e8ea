/*
 * Describes an attendance type for a master screen: its shared base fields in CommonMstData, a
 * base unit, a group as MstType, a pay rate and the extra AttendanceTypeInfoMstData settings. Each
 * setter stores the value and calls FirePropertyChanged. That method notifies listeners and, for
 * BaseData, GroupData and BaseUnit, replaces a null with a new empty object.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using TalleTor;
using TalleTor.Constants;

namespace PrivoLia
{
    public class AttendanceTypesMstData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Global Varialbles
        /// <summary>
        /// Every reference member starts with its own new object, so a fresh instance has no null
        /// members for bindings to read through.
        /// </summary>
        CommonMstData baseUnit = new CommonMstData();
        decimal payrate = default(decimal);
        AttendanceTypeInfoMstData attendanceInfoData = new AttendanceTypeInfoMstData();
        CommonMstData baseData;
        MstType groupData = new MstType();
        #endregion

        public AttendanceTypesMstData()
        {
            baseData = new CommonMstData();
        }


        /// <summary>
        /// This property has no null replacement, so a null assigned here stays null.
        /// </summary>
        public AttendanceTypeInfoMstData AttendanceInfoData
        {
            get { return attendanceInfoData; }
            set
            {
                attendanceInfoData = value;
                FirePropertyChanged("AttendanceInfoData");
            }
        }

        public decimal PayRate
        {
            get { return payrate; }
            set 
            {
                payrate = value;
                FirePropertyChanged("PayRate");
            }
        }

        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set { 
                baseUnit = value;
                FirePropertyChanged("BaseUnit");
            }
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
            get { return groupData; }
            set
            {
                groupData = value;
                FirePropertyChanged("GroupData");
            }
        }


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    // The null replacement sits inside the subscriber check, so it happens only
                    // while a listener is attached, and with none a null assignment stays. When it
                    // does happen, the setter re-enters this method, the nested pass finds a
                    // non-null value and stops, and listeners receive two notifications.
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
                    else if (propertyName == "BaseUnit")
                    {
                        if (BaseUnit == null)
                        {
                            BaseUnit = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
