/*
 * Holds an appointment date string and a count, and raises PropertyChanged after each setter
 * stores its value so bound views refresh.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace PrivoLia
{
    public class AppointmentsBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts empty rather than null, so a binding reads an empty string before any date is
        /// set.
        /// </summary>
        private string appdate = string.Empty;
        private int totalapps;

        public string AppointmentDate
        {
            get { return appdate; }
            set
            {
                appdate = value;
                FirePropertyChanged("AppointmentDate");
            }
        }
        public int AppCount
        {
            get { return totalapps; }
            set
            {
                // Notification fires even when the new count equals the old one.
                totalapps = value;
                FirePropertyChanged("AppCount");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            // Nothing is raised without subscribers or for an empty name.
            if (PropertyChanged != null)
            {
                if (String.IsNullOrEmpty(propertyName)) return;
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
