/*
 * Gathers what a user report definition needs: where it sits (module, sub-module, menu item,
 * position), how its data is fetched (query text, or a stored procedure name with an integer
 * switch), the option and column lists, and the advanced grouping settings. Only the seven
 * properties raise PropertyChanged. The lists, grouping entries and view model are public fields,
 * so changes to them reach no binding through this class.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Collections.Generic;
using System.ComponentModel;

namespace GarlaRex.UserReports
{
    public class LandevelUserReportData : INotifyPropertyChanged
    {

        #region Constructors

        /// <summary>
        /// Creates the two column lists, the grouping value list and the formatted-report view
        /// model so callers can add to them at once. _reportOptData and reportAdvGroupKeyData stay
        /// null until a caller assigns them.
        /// </summary>
        public LandevelUserReportData()
        {
            reportOptionsList = new List<LandevelReportColumnsData>();
            reportColumnsList = new List<LandevelReportColumnsData>();
            reportAdvGroupValueList = new List<LandevelReportAdvGroupingData>();
            _formattedReportViewModel = new FormattedReportViewModel();
        }
        #endregion

        #region Fields

        /// <summary>
        /// Module, MenuItem and SubModule start as new empty objects, so reading their members
        /// right after construction does not hit null.
        /// </summary>
        MstType module = new MstType();
        CommonMstData menuItem = new CommonMstData();
        MstType subModule = new MstType();
        int position = 0;
        string query = string.Empty;
        int useSP = 0;
        string sPName = string.Empty;
        public DynamicReportDataObject _reportOptData;
        public List<LandevelReportColumnsData> reportOptionsList;
        public List<LandevelReportColumnsData> reportColumnsList;
        public LandevelReportAdvGroupingData reportAdvGroupKeyData;
        public List<LandevelReportAdvGroupingData> reportAdvGroupValueList;
        public FormattedReportViewModel _formattedReportViewModel;
        #endregion

        #region Properties

        public MstType Module
        {
            get { return module; }
            set
            {
                module = value;
                OnPropertyChanged("Module");
            }
        }
        public CommonMstData MenuItem
        {
            get { return menuItem; }
            set
            {
                menuItem = value;
                OnPropertyChanged("MenuItem");
            }
        }
        public MstType SubModule
        {
            get { return subModule; }
            set
            {
                subModule = value;
                OnPropertyChanged("SubModule");
            }
        }
        public int Position
        {
            get { return position; }
            set
            {
                position = value;
                OnPropertyChanged("Position");
            }
        }
        public string Query
        {
            get { return query; }
            set
            {
                query = value;
                OnPropertyChanged("Query");
            }
        }
        /// <summary>
        /// UseSP is an int starting at 0 and SPName is an empty string. The setters check neither
        /// value and do not keep them consistent with Query.
        /// </summary>
        public int UseSP
        {
            get { return useSP; }
            set
            {
                useSP = value;
                OnPropertyChanged("UseSP");
            }
        }
        public string SPName
        {
            get { return sPName; }
            set
            {
                sPName = value;
                OnPropertyChanged("SPName");
            }
        }
        #endregion

        #region '  PropertyChanged  '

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
