/*
 * Holds the form state used to define a user report. UserReportDetailsData collects where a report
 * goes (module, sub-module, menu item, position), how its data is read (query, or stored procedure
 * name with an integer switch), tree-view settings, and integer switches to reuse an existing
 * report or transaction id. EditUserReportData and CopyUserReportData each wrap a single MstType
 * selection. Every setter raises PropertyChanged. For Module, SubModule, ReportModule,
 * ReportSubModule, Report, UserReport and CopyReport, a null assignment is turned into a new empty
 * object right after handlers see the null.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.DataModel;

namespace GarlaRex.UserReports
{
    public class UserReportDetailsData : INotifyPropertyChanged
    {

        #region Constructors

        public UserReportDetailsData()
        { }
        #endregion

        #region Fields

        /// <summary>
        /// Module, MenuItem and SubModule start as new empty objects. MenuItem has no null
        /// replacement in OnPropertyChanged, so assigning it null leaves it null.
        /// </summary>
        MstType module = new MstType();
        CommonMstData menuItem = new CommonMstData();
        MstType subModule = new MstType();
        int position = 0;
        /// <summary>
        /// ExistingReportMenuItemId starts at 0 and ExistingTransactionId at the string "0", so
        /// both read as zero before any assignment even though one is an int and the other is text.
        /// </summary>
        int existingReportMenuItemId = 0;
        string sPName = string.Empty;
        int useSP = 0;
        string query = string.Empty;
        string existingTransactionId = "0";
        /// <summary>
        /// RequiredTreeView is an int starting at 0, and TreeKeyName and TreeParentName start
        /// empty. Both names are stored as given, with no check that they are set when
        /// RequiredTreeView is non-zero.
        /// </summary>
        int requiredTreeView = 0;
        string treeKeyName = string.Empty;
        string treeParentName = string.Empty;
        /// <summary>
        /// ReportData is a public field with its own LandevelMenuItemData instance, separate from
        /// the report field behind Report. Assigning one does not change the other, and ReportData
        /// raises no notification.
        /// </summary>
        public LandevelMenuItemData ReportData = new LandevelMenuItemData();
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
        public int ExistingReportMenuItemId
        {
            get { return existingReportMenuItemId; }
            set
            {
                existingReportMenuItemId = value;
                OnPropertyChanged("ExistingReportMenuItemId");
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
        public int UseSP
        {
            get { return useSP; }
            set
            {
                useSP = value;
                OnPropertyChanged("UseSP");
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
        public string ExistingTransactionId
        {
            get { return existingTransactionId; }
            set
            {
                existingTransactionId = value;
                OnPropertyChanged("ExistingTransactionId");
            }
        }
        public int RequiredTreeView
        {
            get { return requiredTreeView; }
            set
            {
                requiredTreeView = value;
                OnPropertyChanged("RequiredTreeView");
            }
        }
        public string TreeKeyName
        {
            get { return treeKeyName; }
            set
            {
                treeKeyName = value;
                OnPropertyChanged("TreeKeyName");
            }
        }
        public string TreeParentName
        {
            get { return treeParentName; }
            set
            {
                treeParentName = value;
                OnPropertyChanged("TreeParentName");
            }
        }
        #endregion

        #region '  PropertyChanged  '
        /// <summary>
        /// Starting with an empty delegate means the event is never null. The null check in
        /// OnPropertyChanged therefore always passes, and null replacement runs even when no view
        /// is bound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Raises the event first, then repairs null values for Module, SubModule, ReportModule,
        /// ReportSubModule and Report. For example, setting Module = null stores null and raises
        /// Module with null. It then sets Module to a new MstType, which re-enters this method,
        /// raises Module again with the new object, and stops because the value is no longer null.
        /// MenuItem and the other properties fall through every branch.
        /// </summary>
        private void OnPropertyChanged(string PropertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(PropertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));

                    // Names are matched by exact, case-sensitive comparison, so each must equal
                    // the text its setter passes.
                    if (PropertyName.Equals("Module"))
                    {
                        if (Module == null) Module = new MstType();
                    }
                    else if (PropertyName.Equals("SubModule"))
                    {
                        if (SubModule == null) SubModule = new MstType();
                    }
                    else if (PropertyName.Equals("ReportModule"))
                    {
                        if (ReportModule == null)
                        {
                            ReportModule = new MstType();
                        }
                    }
                    else if (PropertyName.Equals("ReportSubModule"))
                    {
                        if (ReportSubModule == null)
                        {
                            ReportSubModule = new MstType();
                        }
                    }
                    else if (PropertyName.Equals("Report"))
                    {
                        if (Report == null)
                        {
                            Report = new LandevelMenuItemData();
                        }
                    }
                }
            }
        }

        #endregion

        #region Variables
        /// <summary>
        /// report, reportModule and reportSubModule start as new objects, so their properties read
        /// non-null until a caller assigns something else.
        /// </summary>
        LandevelMenuItemData report = new LandevelMenuItemData();
        MstType reportModule = new MstType();
        MstType reportSubModule = new MstType();
        /// <summary>
        /// UseExistingReport and UseExistingTransactionId are ints starting at 0. Their setters
        /// accept any value and do not change Report or ExistingTransactionId.
        /// </summary>
        int useExistingReport = 0;
        int useExistingTransactionId = 0;
        /// <summary>
        /// TextReport and Reports are plain strings starting empty, and null is stored as given
        /// with no replacement.
        /// </summary>
        string textReport = string.Empty;
        string reports = string.Empty;
        #endregion

        #region Properties

        /// <summary>
        /// Assigning null is replaced by an empty LandevelMenuItemData right after handlers are
        /// told of the null.
        /// </summary>
        public LandevelMenuItemData Report
        {
            get { return report; }
            set
            {
                report = value;
                OnPropertyChanged("Report");
            }
        }

        public MstType ReportModule
        {
            get { return reportModule; }
            set
            {
                reportModule = value;
                OnPropertyChanged("ReportModule");
            }
        }

        public MstType ReportSubModule
        {
            get { return reportSubModule; }
            set
            {
                reportSubModule = value;
                OnPropertyChanged("ReportSubModule");
            }
        }

        public int UseExistingReport
        {
            get { return useExistingReport; }
            set
            {
                useExistingReport = value;
                OnPropertyChanged("UseExistingReport");
            }
        }

        public int UseExistingTransactionId
        {
            get { return useExistingTransactionId; }
            set
            {
                useExistingTransactionId = value;
                OnPropertyChanged("UseExistingTransactionId");
            }
        }

        public string TextReport
        {
            get { return textReport; }
            set
            {
                textReport = value;
                OnPropertyChanged("TextReport");
            }
        }
        public string Reports
        {
            get { return reports; }
            set
            {
                reports = value;
                OnPropertyChanged("Reports");
            }
        }
        #endregion
    }

    /// <summary>
    /// Has no explicit constructor, and userReport starts as a new MstType. PropertyChanged starts
    /// null here, so the null replacement runs only while a handler is attached.
    /// </summary>
    public class EditUserReportData : INotifyPropertyChanged
    {
        #region Properties

        MstType userReport = new MstType();
        public MstType UserReport
        {
            get { return userReport; }
            set
            {
                userReport = value;
                OnPropertyChanged("UserReport");
            }
        }
        #endregion

        #region '  PropertyChanged  '
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string PropertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(PropertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                    // Assigning null raises UserReport twice: once with null, and once, through
                    // the nested setter call, with the new empty MstType.
                    if (PropertyName.Equals("UserReport"))
                    {
                        if (UserReport == null)
                        {
                            UserReport = new MstType();
                        }
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Follows the same pattern as EditUserReportData for a single CopyReport value. Its event also
    /// starts null, so the null replacement needs a subscriber.
    /// </summary>
    public class CopyUserReportData : INotifyPropertyChanged
    {

        #region Constructors

        public CopyUserReportData()
        { }

        #endregion
        #region Properties

        MstType copyReport = new MstType();
        public MstType CopyReport
        {
            get { return copyReport; }
            set
            {
                copyReport = value;
                OnPropertyChanged("CopyReport");
            }
        }
        #endregion

        #region '  PropertyChanged  '
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string PropertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(PropertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                    // The nested CopyReport assignment re-enters this method with a non-null
                    // value, so the recursion ends after one extra notification.
                    if (PropertyName.Equals("CopyReport"))
                    {
                        if (CopyReport == null)
                        {
                            CopyReport = new MstType();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
