/*
 * Holds the settings for one configurable column: caption, widths, position, default value, flags,
 * selected master records and lists, and references to a WPF DataGridColumn and TabItem. Five
 * reference-typed properties (Master, UserRole, CommonMst, CommonMstList, Module) raise
 * PropertyChanged through one private helper. When a handler is attached, that helper swaps a null
 * assigned to any of them for a fresh empty value. The remaining properties are plain storage with
 * no notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

namespace PrivoLia.ToolsModel
{
    /// <summary>
    /// Only the five properties whose setters call FirePropertyChanges notify listeners; the others
    /// can change without any bound view refreshing until it reads them again.
    /// </summary>
    public class MasterConfigurationData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts non-null so bindings and callers can read Master before anything is assigned.
        /// </summary>
        private FusilMenuItemData master = new FusilMenuItemData();
        public FusilMenuItemData Master
        {
            get { return master; }
            // Assigning null raises "Master" with a null value. FirePropertyChanges then sets a
            // new FusilMenuItemData through this same setter, which raises "Master" a second time.
            // Listeners therefore see two notifications for one null assignment.
            set { master = value; FirePropertyChanges("Master"); }
        }
        private CommonMstData userRole=new CommonMstData();
        public CommonMstData UserRole
        {
            get { return userRole; }
            set { userRole = value; FirePropertyChanges("UserRole"); }
        }
        /// <summary>
        /// From here down to IsReadOnly, setters only store the value and raise nothing, and null
        /// is stored as given.
        /// </summary>
        private string columnName = string.Empty;
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }
        private string parentName = string.Empty;
        public string ParentName
        {
            get { return parentName; }
            set { parentName = value; }
        }
        private string tabName = string.Empty;
        public string TabName
        {
            get { return tabName; }
            set { tabName = value; }
        }
        

        private string columnType = string.Empty;
        public string ColumnType
        {
            get { return columnType; }
            set { columnType = value; }
        }

        private int typeId = 0;
        public int TypeId
        {
            get { return typeId; }
            set { typeId = value; }
        }

        private int width = 0;
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        private int designWidth = 0;
        public int DesignWidth
        {
            get { return designWidth; }
            set { designWidth = value; }
        }

        private int rNoPosition = 0;
        public int RNoPosition
        {
            get { return rNoPosition; }
            set { rNoPosition = value; }
        }

        private string caption = string.Empty;
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        private string defaultValue = string.Empty;
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        private bool isHidden = false;
        public bool IsHidden
        {
            get { return isHidden; }
            set { isHidden = value; }
        }

        private bool isRequired = false;
        public bool IsRequired
        {
            get { return isRequired; }
            set { isRequired = value; }
        }

        private int configTypeId = 0;
        public int ConfigTypeId
        {
            get { return configTypeId; }
            set { configTypeId = value; }
        }

        private CommonMstData commonMst = new CommonMstData();
        public CommonMstData CommonMst
        {
            get { return commonMst; }
            set { commonMst = value; FirePropertyChanges("CommonMst"); }
        }

        /// <summary>
        /// Only replacing the whole list raises an event; adding to or removing from the existing
        /// List&lt;T&gt; gives no change notification.
        /// </summary>
        private List<CommonMstData> commonMstList = new List<CommonMstData>();
        public List<CommonMstData> CommonMstList
        {
            get { return commonMstList; }
            set { commonMstList = value; FirePropertyChanges("CommonMstList"); }
        }

        private string module = string.Empty;
        public string Module
        {
            get { return module; }
            set { module = value; FirePropertyChanges("Module"); }
        }
        /// <summary>
        /// Plain flag like the ones above it; set without notification.
        /// </summary>
        private bool isReadOnly = false;
        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }
        #region "Extra"

        /// <summary>
        /// Unlike the other reference fields, Dgcol and TbItem have no initializer and stay null
        /// until a caller assigns them.
        /// </summary>
        private DataGridColumn dgcol;
        public DataGridColumn Dgcol
        {
            get { return dgcol; }
            set { dgcol = value; }
        }

        private TabItem tbItem;
        public TabItem TbItem
        {
            get { return tbItem; }
            set { tbItem = value; }
        }

        #endregion

        #region "PropertyChange"
        /// <summary>
        /// Raises PropertyChanged for the given name, then, for the five known names, replaces a
        /// null current value with an empty default by calling the matching setter.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // With no subscriber this returns at once, so the null replacement below is skipped
            // and a null assignment stays null.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event fires before the fallback, so handlers can observe the transient
                    // null value.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Master")
                    {
                        if (this.Master == null)
                        {
                            // Re-enters this method through the setter; the nested call finds a
                            // non-null value, so the recursion stops after one level.
                            this.Master = new FusilMenuItemData();
                        }
                    }
                    else if (propertyName == "UserRole")
                    {
                        if (this.UserRole == null)
                        {
                            this.UserRole = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Module")
                    {
                        // Module falls back to string.Empty rather than a new object, since it is
                        // a string.
                        if (this.Module == null)
                        {
                            this.Module = string.Empty;
                        }
                    }
                    else if (propertyName.Equals("CommonMst"))
                    {
                        if (this.CommonMst == null)
                        {
                            this.CommonMst = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("CommonMstList"))
                    {
                        if (this.CommonMstList == null)
                        {
                            this.CommonMstList = new List<CommonMstData>();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Raised only from FirePropertyChanges.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
