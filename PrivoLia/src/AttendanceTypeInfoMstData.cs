/*
 * Holds the descriptive settings of an attendance type, namely three integer markers for default,
 * overtime and holiday attendance plus free-text comments. It raises PropertyChanged whenever one
 * of them is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using TalleTor;

namespace PrivoLia
{
    public class AttendanceTypeInfoMstData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Global Variables
        /// <summary>
        /// The markers start at 0 and their setters store any int as given, so nothing here limits
        /// them to 0 and 1 or stops more than one from being set.
        /// </summary>
        int isDefaultAttendance = 0;
        int isOverTimeAttendance = 0;
        int isHolidayAttendance = 0;
        string comments = string.Empty;
        #endregion

        public AttendanceTypeInfoMstData()
        {
        }

        #region Public Properties ( public ClassName PropertyName { get; set; } )

        public int IsOverTimeAttendance
        {
            get { return isOverTimeAttendance; }
            set
            {
                isOverTimeAttendance = value;
                FirePropertyChanged("IsOverTimeAttendance");
            }
        }

        public int IsHolidayAttendance
        {
            get { return isHolidayAttendance; }
            set
            {
                isHolidayAttendance = value;
                FirePropertyChanged("IsHolidayAttendance");
            }
        }

        public string Comments
        {
            get { return comments; }
            set
            {
                comments = value;
                FirePropertyChanged("Comments");
            }
        }

        public int IsDefaultAttendance
        {
            get { return isDefaultAttendance; }
            set
            {
                isDefaultAttendance = value;
                FirePropertyChanged("IsDefaultAttendance");
            }
        }

        #endregion

        /// <summary>
        /// No default handler is attached, so the event stays null until a listener subscribes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises nothing when no listener is subscribed or the name is null or empty. With a
        /// listener present, each set notifies even when the value did not change.
        /// </summary>
        void FirePropertyChanged(string propertyName)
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
