using System.ComponentModel;
using System.Windows.Media;
using PrivoLia;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Tree node for one designation or branch zone; its id and name live in DesignationsMstBranchZonesData.BaseData.
    /// </summary>
    public class DesignationsMstTreeViewItem : LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        public DesignationsMstBranchZonesData designationsMstBranchZonesData = new DesignationsMstBranchZonesData();
        public DesignationsMstBranchZonesData DesignationsMstBranchZonesData
        {
            get { return designationsMstBranchZonesData; }
            set
            {
                designationsMstBranchZonesData = value;
                FirePropertyChanged("DesignationsMstBranchZonesData");
            }
        }

        public DesignationsMstTreeViewItem(long masterId, string masterName)
        {
            DesignationsMstBranchZonesData.BaseData.Id = masterId;
            DesignationsMstBranchZonesData.BaseData.Name = masterName;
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
