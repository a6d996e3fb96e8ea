/*
 * Holds the settings for auto-incrementing chassis numbers: a series string, a starting number, an
 * increment rate, a count and an integer named ChassisNoAutoIncrmentation. Each setter stores the
 * value and raises INotifyPropertyChanged so bound views refresh. No code here generates chassis
 * numbers from these values.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class AutoIncrementChassisData : INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to empty rather than null, so a binding shows a blank series before anything is
        /// entered.
        /// </summary>
        private string chassisSeries = string.Empty;
        private int startingNo = 0;
        private int incrementRate = 0;
        private int noOfChassis = 0;
        private int chassisNoAutoIncrmentation = 0;

        public AutoIncrementChassisData()
        {

        }

        #region "Properties for Auto Increment Chassis Details"

        public int ChassisNoAutoIncrmentation
        {
            get
            {
                return chassisNoAutoIncrmentation;
            }
            set
            {
                chassisNoAutoIncrmentation = value;
                // The notification is raised on every assignment, even when the new value equals
                // the old one.
                FirePropertyChanged("ChassisNoAutoIncrmentation");
            }
        }

        public int NoOfChassis
        {
            get
            {
                return noOfChassis;
            }
            set
            {
                noOfChassis = value;
                FirePropertyChanged("NoOfChassis");
            }
        }

        public string ChassisSeries
        {
            get
            {
                return chassisSeries;
            }
            set
            {
                chassisSeries = value;
                FirePropertyChanged("ChassisSeries");
            }
        }

        public int IncrementRate
        {
            get
            {
                return incrementRate;
            }
            set
            {
                incrementRate = value;
                FirePropertyChanged("IncrementRate");
            }
        }

        public int StartingNo
        {
            get
            {
                return startingNo;
            }
            set
            {
                startingNo = value;
                FirePropertyChanged("StartingNo");
            }
        }

        #endregion

        #region "Property Changed Event"

        /// <summary>
        /// Stays null until a listener subscribes, which is why FirePropertyChanged checks it
        /// first.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber nothing is raised, and the setters only store the value.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}
