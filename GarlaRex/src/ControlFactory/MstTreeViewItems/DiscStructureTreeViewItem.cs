using System.Collections.ObjectModel;
using System.ComponentModel;
using PrivoLia.MastersModel;

namespace GarlaRex.ControlFactory.MstTreeViewItems
{
    /// <summary>
    /// Tree node for one discount structure: its header and its discount and combo rows.
    /// </summary>
    public class DiscStructureTreeViewItem : LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        private DiscStructureMstHeaderData discStructureMstHeaderData = new DiscStructureMstHeaderData();
        public DiscStructureMstHeaderData DiscStructureMstHeaderData
        {
            get { return discStructureMstHeaderData; }
            set
            {
                discStructureMstHeaderData = value;
                FirePropertyChanged("DiscStructureMstHeaderData");
            }
        }

        private ObservableCollection<DiscStructureMstBodyData> discStructureMstBodyDataSource = new ObservableCollection<DiscStructureMstBodyData>();
        public ObservableCollection<DiscStructureMstBodyData> DiscStructureMstBodyDataSource
        {
            get { return discStructureMstBodyDataSource; }
            set
            {
                discStructureMstBodyDataSource = value;
                FirePropertyChanged("DiscStructureMstBodyDataSource");
            }
        }

        private ObservableCollection<ComboMstBodyData> comboMstBodyDataSource = new ObservableCollection<ComboMstBodyData>();
        public ObservableCollection<ComboMstBodyData> ComboMstBodyDataSource
        {
            get { return comboMstBodyDataSource; }
            set
            {
                comboMstBodyDataSource = value;
                FirePropertyChanged("ComboMstBodyDataSource");
            }
        }

        public DiscStructureTreeViewItem()
        {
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
