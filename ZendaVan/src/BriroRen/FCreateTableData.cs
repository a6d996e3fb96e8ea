/*
 * Holds a table name, a column name and a data type as bindable strings, and each setter raises
 * PropertyChanged with its own property name. The shared helper also turns a null DataType back
 * into an empty string, but only while at least one handler is attached.
 */
using System;
using System.ComponentModel;

namespace ZendaVan.BriroRen
{
    public class FCreateTableData:INotifyPropertyChanged
    {
        public string TableColumnName 
        {
            get 
            {
                return tableColumnName;
            }
            set 
            {
                tableColumnName = value;
                OnPropertyChanged("TableColumnName");
            }
        }

        public string TableName
        {
            get
            {
                return tableName;
            }
            set
            {
                tableName = value;
                OnPropertyChanged("TableName");
            }
        }

        public string DataType 
        {
            get 
            {
                return dataType;
            }
            set 
            {
                dataType = value;
                OnPropertyChanged("DataType");
            }
        }

        #region Event Handling
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event is raised before DataType is checked, so a listener first sees null; the
        /// reassignment to String.Empty then re-enters this method and fires a second "DataType"
        /// event, which stops because the value is no longer null.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("DataType"))
                    {
                        if (DataType == null)
                        {
                            DataType = String.Empty;
                        }
                    }
                }
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// All three start as String.Empty; a null assigned to TableName or TableColumnName is kept
        /// as null.
        /// </summary>
        private string tableColumnName = String.Empty;
        private string tableName = String.Empty;
        private string dataType = String.Empty;
        #endregion
    }
}
