/*
 * Describes one grouping column of an advanced report grouping: a column name, two integer
 * settings and a total caption, with each change reported through INotifyPropertyChanged.
 * LandevelUserReportData keeps instances of this type both as a single key entry and as a list of
 * value entries.
 */
using System.ComponentModel;

namespace GarlaRex.UserReports
{
    public class LandevelReportAdvGroupingData : INotifyPropertyChanged
    {
        #region Constructors

        public LandevelReportAdvGroupingData()
        { }
        #endregion
        #region Fields
        string columnName = string.Empty;
        /// <summary>
        /// Both integer settings start at 0, and the setters accept any int without a range check.
        /// </summary>
        int isOption = 0;
        int totalSum = 0;
        string totalCaption = string.Empty;
        #endregion

        #region Properties

        public string ColumnName
        {
            get { return columnName; }
            set
            {
                columnName = value;
                OnPropertyChanged("ColumnName");
            }
        }

        public int IsOption
        {
            get { return isOption; }
            set
            {
                isOption = value;
                OnPropertyChanged("IsOption");
            }
        }

        public int TotalSum
        {
            get { return totalSum; }
            set
            {
                totalSum = value;
                OnPropertyChanged("TotalSum");
            }
        }

        public string TotalCaption
        {
            get { return totalCaption; }
            set
            {
                totalCaption = value;
                OnPropertyChanged("TotalCaption");
            }
        }

        #endregion

        #region '  PropertyChanged  '

        /// <summary>
        /// Skips the event when nothing is subscribed or the name is empty. The name passed must
        /// match a property name for bindings to refresh that property.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

    }
}
