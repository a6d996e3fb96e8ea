using System.ComponentModel;
using TalleTor.DataModel;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// The header of the column master screen: a user column (a tool of type Columns), its data
    /// and column type, the master type or function that fills it, and the table it goes to
    /// (a new one, or an existing one when ExistingTable is 1; none when NonPostingColumn is 1).
    /// </summary>
    public class ColumnMstData : INotifyPropertyChanged
    {
        private long columnId;
        public long ColumnId { get { return columnId; } set { columnId = value; OnPropertyChanged("ColumnId"); } }

        private string columnName = string.Empty;
        public string ColumnName { get { return columnName; } set { columnName = value; OnPropertyChanged("ColumnName"); } }

        private string caption = string.Empty;
        public string Caption { get { return caption; } set { caption = value; OnPropertyChanged("Caption"); } }

        private string dataType = string.Empty;
        public string DataType { get { return dataType; } set { dataType = value; OnPropertyChanged("DataType"); } }

        private string columnType = string.Empty;
        public string ColumnType { get { return columnType; } set { columnType = value; OnPropertyChanged("ColumnType"); } }

        private MstType mstType = new MstType();
        public MstType MstType { get { return mstType; } set { mstType = value; OnPropertyChanged("MstType"); } }

        private FunctionData function = new FunctionData();
        public FunctionData Function { get { return function; } set { function = value; OnPropertyChanged("Function"); } }

        private string formula = string.Empty;
        public string Formula { get { return formula; } set { formula = value; OnPropertyChanged("Formula"); } }

        private string eventType;
        public string EventType { get { return eventType; } set { eventType = value; OnPropertyChanged("EventType"); } }

        private int existingTable;
        public int ExistingTable { get { return existingTable; } set { existingTable = value; OnPropertyChanged("ExistingTable"); } }

        private string tables;
        public string Tables { get { return tables; } set { tables = value; OnPropertyChanged("Tables"); } }

        private string tableName = string.Empty;
        public string TableName { get { return tableName; } set { tableName = value; OnPropertyChanged("TableName"); } }

        private int nonPostingColumn;
        public int NonPostingColumn { get { return nonPostingColumn; } set { nonPostingColumn = value; OnPropertyChanged("NonPostingColumn"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
