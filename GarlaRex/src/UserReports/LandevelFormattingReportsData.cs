/*
 * Holds one formatting entry for a user report as seven string values, each starting empty, and
 * reports every change to bound listeners through INotifyPropertyChanged. Each setter stores the
 * new value and then calls OnPropertyChanged with the property's own name, so a binding that
 * rereads the property gets the updated value.
 */
using System.ComponentModel;

namespace GarlaRex.UserReports
{
    public class LandevelFormattingReportsData : INotifyPropertyChanged
    {
        #region Constructors

        public LandevelFormattingReportsData()
        {

        }

        #endregion

        #region Fields
        /// <summary>
        /// All backing fields start as string.Empty rather than null, so a new instance can be read
        /// or bound without null checks until a caller assigns null.
        /// </summary>
        string filePath = string.Empty;
        string sheetName = string.Empty;
        string address = string.Empty;
        string caption = string.Empty;
        string query = string.Empty;
        string columnName = string.Empty;
        string dataType = string.Empty;
        #endregion

        #region Properties

        /// <summary>
        /// Setters do not compare against the old value, so assigning the same path again still
        /// raises PropertyChanged. A null value is stored as given and replaces the empty default.
        /// </summary>
        public string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                OnPropertyChanged("FilePath");
            }
        }

        public string SheetName
        {
            get { return sheetName; }
            set
            {
                sheetName = value;
                OnPropertyChanged("SheetName");
            }
        }

        public string Address
        {
            get { return address; }
            set
            {
                address = value;
                OnPropertyChanged("Address");
            }
        }

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                OnPropertyChanged("Caption");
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

        public string ColumnName
        {
            get { return columnName; }
            set
            {
                columnName = value;
                OnPropertyChanged("ColumnName");
            }
        }

        public string DataType
        {
            get { return dataType; }
            set
            {
                dataType = value;
                OnPropertyChanged("DataType");
            }
        }

        #endregion

        #region '  PropertyChanged  '

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached and the name is
        /// non-empty. With no subscribers the value is still stored but nothing else happens.
        /// </summary>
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
