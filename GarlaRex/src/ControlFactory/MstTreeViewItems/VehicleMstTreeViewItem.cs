using System.ComponentModel;
using System.Windows.Media;
using PrivoLia;

namespace GarlaRex.ControlFactory.MstTreeViewItems
{
    /// <summary>
    /// Tree node of the vehicle and the vehicle model masters. The id and name go into both records, so
    /// either screen finds them in the one it reads.
    /// </summary>
    public class VehicleMstTreeViewItem : LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        public VehicleMstData vehicleMstData = new VehicleMstData();
        public VehicleMstData VehicleMstData
        {
            get { return vehicleMstData; }
            set
            {
                vehicleMstData = value;
                FirePropertyChanged("VehicleMstData");
            }
        }

        public VehicleModelMstData vehicleModelMstData = new VehicleModelMstData();
        public VehicleModelMstData VehicleModelMstData
        {
            get { return vehicleModelMstData; }
            set
            {
                vehicleModelMstData = value;
                FirePropertyChanged("VehicleModelMstData");
            }
        }

        private int childCount = 0;
        public int ChildCount
        {
            get { return childCount; }
            set
            {
                childCount = value;
                FirePropertyChanged("ChildCount");
            }
        }

        public VehicleMstTreeViewItem(long masterId, string masterName)
        {
            VehicleMstData.BaseData.Id = masterId;
            VehicleMstData.BaseData.Name = masterName;
            VehicleModelMstData.BaseData.Id = masterId;
            VehicleModelMstData.BaseData.Name = masterName;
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
