/*
 * Holds a report being generated: its menu item, position, sub-module name, query text and two
 * lists of NewReportGenerationColumnsData for options and columns. Setters notify through
 * FirePropertyChanged. The lists are public fields created in the constructor, so adding or
 * removing entries raises no event from this class.
 */
using System.Collections.Generic;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.DataModel;

namespace GarlaRex.UserReports
{
    public class NewReportGenerationData : INotifyPropertyChanged
    {
        #region Constructors
        public NewReportGenerationData()
        {
            reportOptionsList = new List<NewReportGenerationColumnsData>();
            reportColumnsList = new List<NewReportGenerationColumnsData>();
        }
        #endregion
        #region Public Delegates and Events
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies only when there is a subscriber and the name is non-empty. No property in this
        /// class gets a null replacement.
        /// </summary>
        private void FirePropertyChanged(string PropertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(PropertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                }
            }
        }
        #endregion
        #region Fields
        /// <summary>
        /// Here the sub-module is a plain string and the menu item an MstType, unlike
        /// LandevelUserReportData. menuItem starts as an empty object rather than null.
        /// </summary>
        MstType menuItem = new MstType();
        int position = 0;
        string subModule = string.Empty;
        string query = string.Empty;
        public List<NewReportGenerationColumnsData> reportOptionsList;
        public List<NewReportGenerationColumnsData> reportColumnsList;
        #endregion
        #region Properties
        public MstType MenuItem
        {
            get { return menuItem; }
            set
            {
                menuItem = value;
                FirePropertyChanged("MenuItem");
            }
        }
        public int Position
        {
            get { return position; }
            set
            {
                position = value;
                FirePropertyChanged("Position");
            }
        }
        public string SubModule
        {
            get { return subModule; }
            set
            {
                subModule = value;
                FirePropertyChanged("SubModule");
            }
        }
        public string Query
        {
            get { return query; }
            set
            {
                query = value;
                FirePropertyChanged("Query");
            }
        }
        #endregion

    }
}
