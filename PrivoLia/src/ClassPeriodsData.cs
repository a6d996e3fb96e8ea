/*
 * Holds one class period's text fields and an integer attendance value as a bindable object. Every
 * property setter stores the value and then raises PropertyChanged with its own name, even when
 * the new value equals the old one.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PrivoLia
{
    public class ClassPeriodsData : INotifyPropertyChanged
    {
        /// <summary>
        /// String fields start as empty strings, so a fresh instance never returns null until a
        /// caller assigns one.
        /// </summary>
        private string period = string.Empty;
        public string Period
        {
            get { return period; }
            set
            {
                period = value;
                FirePropertyChanged("Period");
            }
        }

        private string endTime = string.Empty;
        public string EndTime
        {
            get { return endTime; }
            set
            {
                endTime = value;
                FirePropertyChanged("EndTime");
            }
        }

        private string startTime = string.Empty;
        public string StartTime
        {
            get { return startTime; }
            set
            {
                startTime = value;
                FirePropertyChanged("StartTime");
            }
        }

        private string duration = string.Empty;
        public string Duration
        {
            get { return duration; }
            set
            {
                duration = value;
                FirePropertyChanged("Duration");
            }
        }

        /// <summary>
        /// This is an int rather than a bool, and the class puts no range on it, so any value is
        /// stored and notified.
        /// </summary>
        private int requiresAttendance = 0;
        public int RequiresAttendance
        {
            get { return requiresAttendance; }
            set
            {
                requiresAttendance = value;
                FirePropertyChanged("RequiresAttendance");
            }
        }

        private string narration = string.Empty;
        public string Narration
        {
            get { return narration; }
            set
            {
                narration = value;
                FirePropertyChanged("Narration");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when at least one handler is attached and the name is non-empty.
        /// With no subscribers, a set just stores the value.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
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
