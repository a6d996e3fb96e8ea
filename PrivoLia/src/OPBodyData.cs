/*
 * Carries an outpatient's registration number, name and mobile number as bindable properties, each
 * setter raising PropertyChanged with its own property name.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class OPBodyData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string regNo = string.Empty;
        /// <summary>
        /// Backed by the field regNo but reported under the name OPRegNo.
        /// </summary>
        public string OPRegNo { get { return regNo; } set { regNo = value; FirePropertyChanged("OPRegNo"); } }

        private string patName = string.Empty;
        public string PatientName { get { return patName; } set { patName = value; FirePropertyChanged("PatientName"); } }

        private string mobileNo = string.Empty;
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; FirePropertyChanged("MobileNo"); } }

        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so nothing is raised; an empty name is never
            // raised.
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
