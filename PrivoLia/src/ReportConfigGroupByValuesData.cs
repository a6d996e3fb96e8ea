/*
 * Binding data for one report grouping column: its name, its binding member and two integer
 * settings, Key and Values, that exclude each other. Their setters call FirePropertyChanges, which
 * raises PropertyChanged and then resets the other setting to 0 when the one just set is positive.
 * Setting a value to 0 or below leaves the other untouched.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ReportConfigGroupByValuesData : INotifyPropertyChanged
    {
        #region Custom Event

        /// <summary>
        /// The event is null until subscribed. With no listener, FirePropertyChanges returns before
        /// the Key/Values exclusion, so both settings can stay positive.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private Member Variables

        private string columnName = string.Empty;
        private string bindingMember = string.Empty;
        private int key = 0;
        private int values = 0;
        #endregion

        #region Public Members

        public string ColumnName
        {
            get { return columnName; }
            set
            {
                columnName = value;
                FirePropertyChanges("ColumnName");
            }
        }

        public string BindingMember
        {
            get { return bindingMember; }
            set
            {
                bindingMember = value;
                FirePropertyChanges("BindingMember");
            }
        }

        public int Key
        {
            get { return key; }
            set
            {
                key = value;
                FirePropertyChanges("Key");
            }
        }

        public int Values
        {
            get { return values; }
            set
            {
                values = value;
                FirePropertyChanges("Values");
            }
        }

        /// <summary>
        /// A public field, so changing it raises no notification.
        /// </summary>
        public bool isNumericColumn = false;
        #endregion

        #region Constructor

        public ReportConfigGroupByValuesData() { }

        #endregion  

        #region Private Members

        /// <summary>
        /// call to notify to the Binded element that property has changed
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged == null) return;
            if (!string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                // For example, Key set to 3 while Values is 5 makes Values 0. That assignment's
                // own notification finds values not positive and stops, so Key stays 3.
                if (propertyName.Equals("Key"))
                {
                    if (key > 0)
                    {
                        if (Values > 0)
                        {
                            Values = 0;
                        }
                    }
                }
                else if (propertyName.Equals("Values"))
                {
                    if (values > 0)
                    {
                        if (Key > 0)
                        {
                            Key = 0;
                        }
                    }
                }
            }

        }

        #endregion
    }
}
