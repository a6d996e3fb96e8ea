using System.ComponentModel;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// One header or body field of a popup button's window, as the popup button designer edits it
    /// and stores it in the design JSON (IsReadOnly and IsRequired as 0 or 1).
    /// </summary>
    public class LandevelButtonPopupData : INotifyPropertyChanged
    {
        private string columnName;
        private string caption;
        private string dataType;
        private int position;
        private int height = 25;
        private int width = 100;
        private int isReadOnly;
        private int isRequired;
        private MstType mstTypeGroup;
        private string tabName;

        public string ColumnName { get { return columnName; } set { columnName = value; FirePropertyChanged("ColumnName"); } }
        public string Caption { get { return caption; } set { caption = value; FirePropertyChanged("Caption"); } }
        public string DataType { get { return dataType; } set { dataType = value; FirePropertyChanged("DataType"); } }
        public int Position { get { return position; } set { position = value; FirePropertyChanged("Position"); } }
        public int Height { get { return height; } set { height = value; FirePropertyChanged("Height"); } }
        public int Width { get { return width; } set { width = value; FirePropertyChanged("Width"); } }
        public int IsReadOnly { get { return isReadOnly; } set { isReadOnly = value; FirePropertyChanged("IsReadOnly"); } }
        public int IsRequired { get { return isRequired; } set { isRequired = value; FirePropertyChanged("IsRequired"); } }
        public MstType MstTypeGroup { get { return mstTypeGroup; } set { mstTypeGroup = value; FirePropertyChanged("MstTypeGroup"); } }
        public string TabName { get { return tabName; } set { tabName = value; FirePropertyChanged("TabName"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
