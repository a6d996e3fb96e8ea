/*
 * Pairs a column name with an integer total and notifies bindings whenever either one is assigned.
 * These are its only two properties.
 */
using System.ComponentModel;

namespace GarlaRex.UserReports
{
    public class LandevelReportAdvGroupingValueData : INotifyPropertyChanged
    {
        #region Constructors

        public LandevelReportAdvGroupingValueData()
        { }

        #endregion

        #region Fields

        int totalSum = 0;
        string columnName = string.Empty;
        #endregion

        #region Properties
        public int TotalSum
        {
            get { return totalSum; }
            set
            {
                totalSum = value;
                OnPropertyChanged("TotalSum");
            }
        }
        public string ColumnName
        {
            get { return columnName; }
            set
            {
                columnName = value;
                OnPropertyChanged("ColumnName");
            }
        }
        #endregion

        #region '  PropertyChanged  '

        /// <summary>
        /// Each setter calls this after storing its value, so handlers that read the property see
        /// the new value. With no handler attached, or with an empty name, nothing is raised.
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
