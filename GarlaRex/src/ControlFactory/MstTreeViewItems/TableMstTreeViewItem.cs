using System.ComponentModel;
using System.Windows.Media;
using PrivoLia;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Tree node for one restaurant table or table group; its id and name live in TablesMstData.BaseData.
    /// </summary>
    public class TableMstTreeViewItem : LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        public TablesMstData tablesMstData = new TablesMstData();
        public TablesMstData TablesMstData
        {
            get { return tablesMstData; }
            set
            {
                tablesMstData = value;
                FirePropertyChanged("TablesMstData");
            }
        }

        public TableMstTreeViewItem(long masterId, string masterName)
        {
            TablesMstData.BaseData.Id = masterId;
            TablesMstData.BaseData.Name = masterName;
            this.Header = masterName;
            this.Background = new SolidColorBrush(Colors.Transparent);
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
