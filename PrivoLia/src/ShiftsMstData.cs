/*
 * Holds one shift record for binding: group and base entries, start, end and grace times kept as
 * strings, a duration, an int for special holiday pay, comments and a nested
 * ShiftsAttendanceInfoMstData. Setters store the value and notify through FirePropertyChanged,
 * which also replaces a null BaseData or GroupData with a new empty instance when a handler is
 * attached.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using TalleTor.Constants;

namespace PrivoLia
{
    public class ShiftsMstData : INotifyPropertyChanged
    {
        private MstType groupData = new MstType();
        public MstType GroupData
        {
            get { return groupData; }
            set { groupData = value; FirePropertyChanged("GroupData"); }
        }

        private CommonMstData baseData;
        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        /// <summary>
        /// Times are stored as raw strings and never parsed here, so consistency between FromTime,
        /// ToTime and ShiftDuration is not enforced.
        /// </summary>
        private string fromTime = string.Empty;
        public string FromTime
        {
            get { return fromTime; }
            set { fromTime = value; FirePropertyChanged("FromTime"); }
        }

        private string toTime = string.Empty;
        public string ToTime
        {
            get { return toTime; }
            set { toTime = value; FirePropertyChanged("ToTime"); }
        }

        private string graceInTime = string.Empty;
        public string GraceInTime
        {
            get { return graceInTime; }
            set { graceInTime = value; FirePropertyChanged("GraceInTime"); }
        }
        
        private string graceOutTime = string.Empty;
        public string GraceOutTime
        {
            get { return graceOutTime; }
            set { graceOutTime = value; FirePropertyChanged("GraceOutTime"); }
        }

        private decimal shiftDuration = 0m;
        public decimal ShiftDuration
        {
            get { return shiftDuration; }
            set { shiftDuration = value; FirePropertyChanged("ShiftDuration"); }
        }

        /// <summary>
        /// Kept as an int rather than a bool; any integer is accepted.
        /// </summary>
        private int anySpecialPayOnHolidays = 0;
        public int AnySpecialPayOnHolidays
        {
            get { return anySpecialPayOnHolidays; }
            set { anySpecialPayOnHolidays = value; FirePropertyChanged("AnySpecialPayOnHolidays"); }
        }

        private string comments = string.Empty;
        public string Comments
        {
            get { return comments; }
            set { comments = value; FirePropertyChanged("Comments"); }
        }

        /// <summary>
        /// Edits to fields inside the nested object raise PropertyChanged on that object only; this
        /// class notifies ShiftsInfoData only when the whole object is replaced, and a null
        /// replacement is kept.
        /// </summary>
        private ShiftsAttendanceInfoMstData shiftsInfoData = new ShiftsAttendanceInfoMstData();
        public ShiftsAttendanceInfoMstData ShiftsInfoData
        {
            get { return shiftsInfoData; }
            set { shiftsInfoData = value; FirePropertyChanged("ShiftsInfoData"); }
        }

        public ShiftsMstData()
        {
            baseData = new CommonMstData();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if ((propertyName != null) && (propertyName.Length != 0))
                {
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
                    // Assigning a new instance re-enters the setter and raises a second
                    // notification, which stops because the value is then non-null; handlers of
                    // the first notification see null.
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
