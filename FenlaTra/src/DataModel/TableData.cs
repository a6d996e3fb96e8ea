/*
 * Holds one bindable table-column description: the table's id and name plus one column's id, name
 * and data type. TableId is a long while ColumnId is an int. Each setter stores the value and then
 * raises PropertyChanged with the property name, changed or not. The strings start as empty
 * strings and the numbers as 0.
 */
using System.ComponentModel;

namespace FenlaTra.DataModel
{
    public class TableData : INotifyPropertyChanged
    {
        public long TableId
        {
            get
            { return tableId; }
            set
            {
                tableId = value; FirePropertyChanged("TableId");
            }
        }
        public string TableName
        {
            get
            { return tableName; }
            set
            {
                tableName = value; FirePropertyChanged("TableName");
            }
        }
        public int ColumnId
        {
            get
            { return columnId; }
            set
            {
                columnId = value; FirePropertyChanged("ColumnId");
            }
        }
        public string ColumnName
        {
            get
            { return columnName; }
            set
            {
                columnName = value; FirePropertyChanged("ColumnName");
            }
        }
        public string DataType
        {
            get
            { return dataType; }
            set
            {
                dataType = value; FirePropertyChanged("DataType");
            }
        }

        #region Constructors
        private long tableId = 0;
        private string tableName = string.Empty;
        private int columnId = 0;
        private string columnName = string.Empty;
        private string dataType = string.Empty;
        public TableData()
        {
        }
        #endregion

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Notifies only when someone has subscribed and the name is non-empty; all callers pass a
        /// literal property name, so every set reaches the listeners.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
