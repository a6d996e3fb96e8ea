using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using DevExpress.Xpf.Core;

namespace GarlaRex.ControlFactory
{
    public class LandevelMastersTreeViewItem: LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as a default record so the constructor can fill in Id and Name without replacing
        /// it.
        /// </summary>
        private PrivoLia.CommonMstData baseData = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData BaseData
        {
            get { return baseData; }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }

        private int childCount = 0;
        public int ChildCount
        {
            get { return childCount; }
            set
            {
                // Notifies on every set, even when the count is unchanged.
                childCount = value;
                FirePropertyChanged("ChildCount");
            }
        }

        /// <summary>
        /// Leaves Header unset and BaseData at its default values.
        /// </summary>
        public LandevelMastersTreeViewItem()
        { }

        public LandevelMastersTreeViewItem(long masterId, string masterName)
        {
            // Writes into the existing BaseData, so no BaseData change is raised during
            // construction.
            BaseData.Id = masterId;
            BaseData.Name = masterName;
            this.Header = masterName;
            this.Background = new SolidColorBrush(Colors.Transparent);
        }

        #region Events

        // Function that raised the PropertyChanged event passing itself as the source 
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Null or empty names are dropped rather than raised.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Raise the PropertyChanged event, passing the name of the property whose value has changed.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        // The PropertyChanged event that will be raised whenever we set the value of a property
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
