/*
 * Holds the attendance settings of a shift in three parallel groups: regular, overtime (OT) and
 * holiday. Each group has a sequence string, a CommonMstData type, a maximum and a pay value; the
 * regular group also carries Days. Every setter stores the value and raises PropertyChanged
 * through FirePropertyChanged, with no validation and no null replacement.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using TalleTor.Constants;

namespace PrivoLia
{
    public class ShiftsAttendanceInfoMstData : INotifyPropertyChanged
    {
        /// <summary>
        /// Strings start empty and type objects start as new instances, but a setter accepts null
        /// and keeps it, unlike the guarded properties of ShiftsMstData.
        /// </summary>
        private string attendanceSequence = string.Empty;
        public string AttendanceSequence
        {
            get { return attendanceSequence; }
            set { attendanceSequence = value; FirePropertyChanged("AttendanceSequence"); }
        }

        private CommonMstData attendanceType = new CommonMstData();
        public CommonMstData AttendanceType
        {
            get { return attendanceType; }
            set { attendanceType = value; FirePropertyChanged("AttendanceType"); }
        }

        /// <summary>
        /// The regular group names its limit MaxDuration while the OT and holiday groups use
        /// OTMaxHrs and HolidayMaxHrs; all are plain decimals that start at zero with no range
        /// check.
        /// </summary>
        private decimal maxDuration = 0m;
        public decimal MaxDuration
        {
            get { return maxDuration; }
            set { maxDuration = value; FirePropertyChanged("MaxDuration"); }
        }


        /// <summary>
        /// Days is the only int in the class and belongs only to the regular group; it starts at
        /// zero and accepts negatives.
        /// </summary>
        private int days = 0;
        public int Days
        {
            get { return days; }
            set { days = value; FirePropertyChanged("Days"); }
        }

        private decimal payRate = 0m;
        public decimal PayRate
        {
            get { return payRate; }
            set { payRate = value; FirePropertyChanged("PayRate"); }
        }

        private string otAttendanceSequence = string.Empty;
        public string OTAttendanceSequence
        {
            get { return otAttendanceSequence; }
            set { otAttendanceSequence = value; FirePropertyChanged("OTAttendanceSequence"); }
        }

        private CommonMstData otAttendanceType = new CommonMstData();
        public CommonMstData OTAttendanceType
        {
            get { return otAttendanceType; }
            set { otAttendanceType = value; FirePropertyChanged("OTAttendanceType"); }
        }

        private decimal otMaxHrs = 0m;
        public decimal OTMaxHrs
        {
            get { return otMaxHrs; }
            set { otMaxHrs = value; FirePropertyChanged("OTMaxHrs"); }
        }

        /// <summary>
        /// OTPayDefinition and HolidayPayDefinition, like PayRate, are stored exactly as given; no
        /// value in the class is derived from another.
        /// </summary>
        private decimal otPayDefinition = 0m;
        public decimal OTPayDefinition
        {
            get { return otPayDefinition; }
            set { otPayDefinition = value; FirePropertyChanged("OTPayDefinition"); }
        }

        private string holidayAttendanceSequence = string.Empty;
        public string HolidayAttendanceSequence
        {
            get { return holidayAttendanceSequence; }
            set { holidayAttendanceSequence = value; FirePropertyChanged("HolidayAttendanceSequence"); }
        }

        private CommonMstData holidayAttendanceType = new CommonMstData();
        public CommonMstData HolidayAttendanceType
        {
            get { return holidayAttendanceType; }
            set { holidayAttendanceType = value; FirePropertyChanged("HolidayAttendanceType"); }
        }

        private decimal holidayMaxHrs = 0m;
        public decimal HolidayMaxHrs
        {
            get { return holidayMaxHrs; }
            set { holidayMaxHrs = value; FirePropertyChanged("HolidayMaxHrs"); }
        }

        private decimal holidayPayDefinition = 0m;
        public decimal HolidayPayDefinition
        {
            get { return holidayPayDefinition; }
            set { holidayPayDefinition = value; FirePropertyChanged("HolidayPayDefinition"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached and the name is non-empty; the names
        /// passed in match the property names exactly, which bindings rely on.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if ((propertyName != null) && (propertyName.Length != 0))
                {
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));                    
                }
            }
        }
    }
}
