using System.ComponentModel;
using System.Windows.Media;
using PrivoLia;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Tree node for one hotel section or section group, with the service tax, the user roles and the
    /// product groups that apply to it.
    /// </summary>
    public class HotelSectionTreeViewItem : LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        private CommonMstData baseData = new CommonMstData();
        public CommonMstData BaseData
        {
            get { return baseData; }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }

        private HotelSectionServiceTaxData hotelSectionServiceTaxData = new HotelSectionServiceTaxData();
        public HotelSectionServiceTaxData HotelSectionServiceTaxData
        {
            get { return hotelSectionServiceTaxData; }
            set
            {
                hotelSectionServiceTaxData = value;
                FirePropertyChanged("HotelSectionServiceTaxData");
            }
        }

        private HotelSectionApplicableUserRole hotelSectionApplicableUserRole = new HotelSectionApplicableUserRole();
        public HotelSectionApplicableUserRole HotelSectionApplicableUserRole
        {
            get { return hotelSectionApplicableUserRole; }
            set
            {
                hotelSectionApplicableUserRole = value;
                FirePropertyChanged("HotelSectionApplicableUserRole");
            }
        }

        private HotelSectionProductGroups hotelSectionProductGroups = new HotelSectionProductGroups();
        public HotelSectionProductGroups HotelSectionProductGroups
        {
            get { return hotelSectionProductGroups; }
            set
            {
                hotelSectionProductGroups = value;
                FirePropertyChanged("HotelSectionProductGroups");
            }
        }

        public HotelSectionTreeViewItem(long masterId, string masterName)
        {
            BaseData.Id = masterId;
            BaseData.Name = masterName;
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
