/*
 * Holds the settings for one report column or field. These include its names, caption, data and
 * column type, size, visibility, and flags for group and grand-total aggregates. Most properties
 * only store their value; DefaultDate, CommonMstList, CommonMst, Keys and Values also raise
 * PropertyChanged. After raising the event, FirePropertyChanges enforces two rules: Keys and
 * Values cannot both stay true, and a null CommonMst or CommonMstList is replaced with a new empty
 * instance. Both rules run only while a PropertyChanged handler is attached, so an object with no
 * subscribers keeps whatever values it is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;

namespace PrivoLia
{
    public class DevExpReportConfigurationData : INotifyPropertyChanged
    {
        private int configTypeId = 0;
        /// <summary>
        /// Defaults to -1, unlike the other integer settings, which start at 0.
        /// </summary>
        private int rNoPosition = -1;
        private string columnName = string.Empty;
        private string hcolumnName = string.Empty;
        private string columnType = string.Empty;
        private string caption = string.Empty;
        private string defaultValue = string.Empty;
        private int typeId = 0;
        private bool isReadOnly = false;
        private bool isRequired = false;
        private bool isHidden = false;
        private int designWidth = 0;
        private double width = 0;
        private bool groupSum = false;
        private bool groupCount = false;
        private bool groupAverage = false;
        private bool groupMax = false;
        private bool groupMin = false;
        private bool totalSum = false;
        private bool totalCount = false;
        private bool totalAverage = false;
        private bool totalMax = false;
        private bool totalMin = false;
        private bool isGroupBy = false;
        private bool isNumericCol = false;
        private string bindingMember = string.Empty;
        private bool keys = false;
        private bool values = false;
        private string dataType = string.Empty;
        private bool total = false;
        /// <summary>
        /// Public field rather than a property: replacing or changing this list raises no
        /// PropertyChanged. Each instance starts with its own empty list.
        /// </summary>
        public List<XElement> ColorXElementList = new List<XElement>();
        private int height = 0;
        private int designHeight = 0;
        private bool isLable = false;
        /// <summary>
        /// Created per instance so CommonMst is non-null on a fresh object; FirePropertyChanges
        /// keeps it non-null afterwards only while a handler is attached.
        /// </summary>
        private CommonMstData commonMst = new CommonMstData();
        private int pivotType = 0;
        private List<CommonMstData> commonMstList = new List<CommonMstData>();
        /// <summary>
        /// Captured when the object is constructed, so instances made at different times start with
        /// different default dates.
        /// </summary>
        private DateTime defaultDate = DateTime.Now;

        public DateTime DefaultDate
        {
            get { return defaultDate; }
            set { defaultDate = value; FirePropertyChanges("DefaultDate"); }
        }
        public List<CommonMstData> CommonMstList
        {
            get { return commonMstList; }
            set { commonMstList = value; FirePropertyChanges("CommonMstList"); }
        }
        public CommonMstData CommonMst
        {
            get { return commonMst; }
            // Assigning null raises CommonMst with a null value first. If a handler is attached,
            // FirePropertyChanges then assigns a new CommonMstData, which raises a second
            // CommonMst notification.
            set { commonMst = value; FirePropertyChanges("CommonMst"); }
        }
        /// <summary>
        /// This property and the plain ones that follow store the value without raising
        /// PropertyChanged, so listeners are not told when code changes them.
        /// </summary>
        public bool IsLable
        {
            get { return isLable; }
            set { isLable = value; }
        }
        public int Height
        {
            get { return height; }
            set { height = value; }
        }
        public int DesignHeight
        {
            get { return designHeight; }
            set { designHeight = value; }
        }
        public int PivotType
        {
            get { return pivotType; }
            set { pivotType = value; }
        }
        public bool Total
        {
            get { return total; }
            set { total = value; }
        }
        public bool IsNumericCol
        {
            get { return isNumericCol; }
            set { isNumericCol = value; }
        }
        public int ConfigTypeId
        {
            get { return configTypeId; }
            set { configTypeId = value; }
        }
        public int RNoPosition
        {
            get { return rNoPosition; }
            set { rNoPosition = value; }
        }
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }
        public string HColumnName
        {
            get { return hcolumnName; }
            set { hcolumnName = value; }
        }
        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
        public string ColumnType
        {
            get { return columnType; }
            set { columnType = value; }
        }
        public int TypeId
        {
            get { return typeId; }
            set { typeId = value; }
        }
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }
        public int DesignWidth
        {
            get { return designWidth; }
            set { designWidth = value; }
        }
        public double Width
        {
            get { return width; }
            set { width = value; }
        }
        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }
        public bool IsRequired
        {
            get { return isRequired; }
            set { isRequired = value; }
        }
        public bool IsHidden
        {
            get { return isHidden; }
            set { isHidden = value; }
        }
        public bool GroupSum
        {
            get { return groupSum; }
            set { groupSum = value; }
        }
        public bool GroupCount
        {
            get { return groupCount; }
            set { groupCount = value; }
        }
        public bool GroupAverage
        {
            get { return groupAverage; }
            set { groupAverage = value; }
        }
        public bool GroupMax
        {
            get { return groupMax; }
            set { groupMax = value; }
        }
        public bool GroupMin
        {
            get { return groupMin; }
            set { groupMin = value; }
        }
        public bool TotalSum
        {
            get { return totalSum; }
            set { totalSum = value; }
        }
        public bool TotalCount
        {
            get { return totalCount; }
            set { totalCount = value; }
        }
        public bool TotalAverage
        {
            get { return totalAverage; }
            set { totalAverage = value; }
        }
        public bool TotalMax
        {
            get { return totalMax; }
            set { totalMax = value; }
        }
        public bool TotalMin
        {
            get { return totalMin; }
            set { totalMin = value; }
        }
        public bool IsGroupBy
        {
            get { return isGroupBy; }
            set { isGroupBy = value; }
        }
        public string BindingMember
        {
            get { return bindingMember; }
            set { bindingMember = value; }
        }
        public bool Keys
        {
            get { return keys; }
            // The event fires on every assignment, even when the value is unchanged. For example,
            // with a handler attached, Values=true then Keys=true raises Keys, then clears Values,
            // which raises Values. It ends with Keys true, Values false and two events.
            set { keys = value; FirePropertyChanges("Keys"); }
        }
        public bool Values
        {
            get { return values; }
            // Mirror of Keys: turning Values on clears Keys, but only if a PropertyChanged handler
            // exists.
            set { values = value; FirePropertyChanges("Values"); }
        }
        public DevExpReportConfigurationData() { }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event first, then applies the follow-up rule for that property name. A nested
        /// setter call re-enters this method once more. It stops there because the second pass
        /// finds the rule already met: the cleared flag is false, or the replaced object is
        /// non-null.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // Nothing below happens without a subscriber, including the Keys/Values exclusion and
            // the null replacement.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Keys"))
                    {
                        // Reads the field, so only assigning true clears the other flag; setting
                        // Keys to false leaves Values unchanged.
                        if (keys == true)
                        {
                            if (Values)
                            {
                                Values = false;
                            }
                        }
                    }
                    else if (propertyName.Equals("Values"))
                    {
                        if (values == true)
                        {
                            if (Keys)
                            {
                                Keys = false;
                            }
                        }
                    }
                    else if (propertyName.Equals("CommonMst"))
                    {
                        if (CommonMst == null)
                        {
                            // Reassigning through the property raises a second CommonMst event;
                            // the re-entered call finds a non-null value and stops.
                            CommonMst = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("CommonMstList"))
                    {
                        if (CommonMstList == null)
                        {
                            CommonMstList = new List<CommonMstData>();
                        }
                    }
                }
            }
        }
    }
}
