using System.ComponentModel;
using System.Windows.Media;
using PrivoLia;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Tree node for one branch or branch group; its id and name live in PartyMstData.BaseData.
    /// </summary>
    public class BranchesMstTreeViewItem : LandevelMstTreeViewItem, INotifyPropertyChanged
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

        public BranchesMstTreeViewItem(long masterId, string masterName)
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
