using System.ComponentModel;
using System.Windows.Media;
using PrivoLia;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Tree node for one account or account group; its id and name live in PartyMstData.BaseData.
    /// </summary>
    public class AccountMstTreeViewItem : LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        public PartyMstData partyMstData = new PartyMstData();
        public PartyMstData PartyMstData
        {
            get { return partyMstData; }
            set
            {
                partyMstData = value;
                FirePropertyChanged("PartyMstData");
            }
        }

        private int treeId;
        public int TreeId
        {
            get { return treeId; }
            set
            {
                treeId = value;
                FirePropertyChanged("TreeId");
            }
        }

        private int treeTypeId;
        public int TreeTypeId
        {
            get { return treeTypeId; }
            set
            {
                treeTypeId = value;
                FirePropertyChanged("TreeTypeId");
            }
        }

        private int treeParentTypeId;
        public int TreeParentTypeId
        {
            get { return treeParentTypeId; }
            set
            {
                treeParentTypeId = value;
                FirePropertyChanged("TreeParentTypeId");
            }
        }

        public AccountMstTreeViewItem(long masterId, string masterName)
        {
            PartyMstData.BaseData.Id = masterId;
            PartyMstData.BaseData.Name = masterName;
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
