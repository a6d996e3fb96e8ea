using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using DevExpress.Xpf.Core;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Tree node for one master record. Its id and name live in BaseData, and bound views are told
    /// when BaseData is replaced.
    /// </summary>
    public class CommonMstTreeViewItem : LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        private PrivoLia.CommonMstData baseData;
        public PrivoLia.CommonMstData BaseData
        {
            get { return baseData; }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }

        public CommonMstTreeViewItem(long masterId, string masterName)
        {
            baseData = new PrivoLia.CommonMstData(masterId, masterName);
            // Header is copied from masterName only here, so replacing BaseData later does not
            // change the label.
            this.Header = masterName;
            this.Background = new SolidColorBrush(Colors.Transparent);
        }

        #region Events

        // The PropertyChanged event that will be raised whenever we set the value of a property
        public event PropertyChangedEventHandler PropertyChanged;

        // Function that raised the PropertyChanged event passing itself as the source 
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name is never raised.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Raise the PropertyChanged event, passing the name of the property whose value has changed.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
