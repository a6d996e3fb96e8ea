/*
 * Shows an id and name, kept in a CommonMstData object, as a tree view item whose header is the
 * name on a transparent background. It raises PropertyChanged when that object is replaced.
 */
using TalleTor.Constants;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class BaseMstTreeViewItem : LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        private CommonMstData baseData;
        public CommonMstData BaseData
        {
            get
            {
                return baseData;
            }
            set
            {
                baseData = value;
                // Only replacing the whole object notifies; setting Id or Name on the current
                // object raises nothing from this class.
                FirePropertyChanged("BaseData");
            }
        }
        public BaseMstTreeViewItem(long masterId, string masterName)
        {
            baseData = new CommonMstData(masterId, masterName);
            BaseData.Id = masterId;
            BaseData.Name = masterName;
            // The header keeps this constructor name even if BaseData is replaced later.
            this.Header = masterName;
            this.Background = new SolidColorBrush(Colors.Transparent);
        }

        private void FirePropertyChanged(string propertyName)
        {
            // Nothing is raised without subscribers or for a null or empty name.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
