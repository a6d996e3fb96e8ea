/*
 * Holds one bindable sync record: a task id and name, an RNo value, a table name and a row count.
 * Each setter stores its value and then raises PropertyChanged under that property's name, even
 * when the value is the same as before. The string fields start as empty strings and the ints as
 * 0, so a new instance returns no nulls until a caller assigns one.
 */
using System.ComponentModel;

namespace FenlaTra.DataModel
{
    public class DynamicSyncData : INotifyPropertyChanged
    {
        public int TaskId
        {
            get
            { return taskId; }
            set
            {
                taskId = value; FirePropertyChanged("TaskId");
            }
        }
        public string TaskName
        {
            get
            { return taskName; }
            set
            {
                taskName = value; FirePropertyChanged("TaskName");
            }
        }
        public int RNo
        {
            get
            { return rno; }
            set
            {
                rno = value; FirePropertyChanged("RNo");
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
        public int NoOfRows
        {
            get
            { return noOfRows; }
            set
            {
                noOfRows = value; FirePropertyChanged("NoOfRows");
            }
        }

        #region Constructors
        private int taskId = 0;
        private string taskName = string.Empty;
        private int rno = 0;
        private string tableName = string.Empty;
        private int noOfRows = 0;
        public DynamicSyncData()
        {
        }
        #endregion

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is attached and the name is not empty; every setter
        /// passes a fixed literal name, so each assignment notifies all subscribers.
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
