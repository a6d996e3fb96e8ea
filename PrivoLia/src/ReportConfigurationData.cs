/*
 * Describes one column of a report layout: its name, caption, data and column types, default
 * value, widths, position and flags such as read-only, required, hidden, group-by, numeric and
 * total. Only Keys and Values raise PropertyChanged; every other property stores its value without
 * notifying. FirePropertyChanges keeps Keys and Values from both being true: turning one on clears
 * the other through its setter, which raises its own notification.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ReportConfigurationData : INotifyPropertyChanged
    {
        private int configTypeId = 0;
        /// <summary>
        /// Starts at -1, while the other integer fields start at zero.
        /// </summary>
        private int rNoPosition = -1;
        private string columnName = string.Empty;
        private string columnType = string.Empty;
        private string caption = string.Empty;
        private string defaultValue = string.Empty;
        private bool isReadOnly = false;
        private bool isRequired = false;
        private bool isHidden = false;
        private bool isGroupBy = false;
        private bool isNumericCol = false;
        private string bindingMember = string.Empty;
        private bool keys = false;
        private bool values = false;
        /// <summary>
        /// typeId, designWidth and width have no initializer, so they default to zero.
        /// </summary>
        private int typeId;
        private string dataType = string.Empty;
        private bool total = false;
        private int designWidth;
        private int width;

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
        public int Width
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
        /// <summary>
        /// The setter stores the field before notifying, so FirePropertyChanges reads the new value
        /// when it checks the pair.
        /// </summary>
        public bool Keys
        {
            get { return keys; }
            set
            {
                keys = value;
                FirePropertyChanges("Keys");
            }
        }
        public bool Values
        {
            get { return values; }
            set
            {
                values = value;
                FirePropertyChanges("Values");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        private void FirePropertyChanges(string propertyName)
        {
            // The Keys/Values exclusion sits after this check, so with no listener attached both
            // can be left true at once.
            if (PropertyChanged == null)
                return;

            if (!String.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                // Example: with Values true, setting Keys to true raises "Keys", finds Values true
                // and sets it false; that setter raises "Values", and because values is now false
                // the second branch does nothing, ending the chain after two events.
                if (propertyName.Equals("Keys"))
                {
                    // Setting Keys to false leaves Values untouched; only a true value clears its
                    // partner.
                    if (keys)
                    {
                        if (Values)
                        {
                            Values = false;
                        }
                    }
                }
                else if (propertyName.Equals("Values"))
                {
                    // Mirror of the Keys case: turning Values on clears Keys through its setter.
                    if (values)
                    {
                        if (Keys)
                        {
                            Keys = false;
                        }
                    }
                }
            }
        }

    }
}
