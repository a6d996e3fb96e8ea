/*
 * A tree view item that holds a CommonMstData record built from a master id and name, shows the
 * name as its header on a transparent background, and raises PropertyChanged when BaseData is
 * replaced.
 */
using System.ComponentModel;
using System.Windows.Media;
using TalleTor.Constants;

namespace GarlaRex.Rules
{
    public class FMstTreeViewItem : GarlaRex.ControlFactory.LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        private CommonMstData baseData;
        public CommonMstData BaseData
        {
            get { return baseData; }
            set
            {
                baseData = value;
                // Only replacing the whole object notifies listeners; changes made inside the held
                // CommonMstData raise nothing here.
                FirePropertyChanged("BaseData");
            }
        }

        public FMstTreeViewItem(long masterId, string masterName)
        {
            // Sets the field directly, so construction raises no PropertyChanged.
            baseData = new CommonMstData(masterId, masterName);
            this.Header = masterName;
            this.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty property name is silently dropped instead of being raised.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        
        #endregion
    }
}
