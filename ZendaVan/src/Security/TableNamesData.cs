using System.ComponentModel;
namespace ZendaVan.Security
{
    /// <summary>
    /// Summary description for TableNamesData.
    /// </summary>
    public class TableNamesData : INotifyPropertyChanged
    {
        public string TableName
        {
            get
            {
                return tableName;
            }
            set
            {
                tableName = value;
                // Raised on every assignment, even when the value is unchanged, so bound lists
                // refresh each time.
                FirePropertyChanges("TableName");
            }
        }
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
                FirePropertyChanges("Status");
            }
        }

        /// <summary>
        /// Both fields start empty rather than null, so a new item shows blank cells.
        /// </summary>
        private string tableName = "";
        private string status = "";

        /// <summary>
        ///	Indicates that the property has been changed and that the application should look for any new property values.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Null or empty names are dropped; the setters only pass fixed names.
                if (!(string.IsNullOrEmpty(propertyName)))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
