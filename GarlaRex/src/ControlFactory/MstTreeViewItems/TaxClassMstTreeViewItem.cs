using System.ComponentModel;
using System.Windows.Media;
using PrivoLia;

namespace GarlaRex.ControlFactory.MstTreeViewItems
{
    /// <summary>
    /// Tree node for one tax class or tax class group; its id and name live in TaxClassMstData.BaseData.
    /// </summary>
    public class TaxClassMstTreeViewItem : LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        private TaxClassMstData taxClassMstData = new TaxClassMstData();
        public TaxClassMstData TaxClassMstData
        {
            get { return taxClassMstData; }
            set
            {
                taxClassMstData = value;
                FirePropertyChanged("TaxClassMstData");
            }
        }

        public TaxClassMstTreeViewItem(long masterId, string masterName)
        {
            TaxClassMstData.BaseData.Id = masterId;
            TaxClassMstData.BaseData.Name = masterName;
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
