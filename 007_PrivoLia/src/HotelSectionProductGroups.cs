using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// A product group that a hotel section serves.
    /// </summary>
    public class HotelSectionProductGroups : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private CommonMstData productGroups = new CommonMstData();
        public CommonMstData ProductGroups { get { return productGroups; } set { productGroups = value; FirePropertyChanged("ProductGroups"); } }

        private ObservableCollection<HotelSectionProductGroups> productGroupsDataSource = new ObservableCollection<HotelSectionProductGroups>();
        public ObservableCollection<HotelSectionProductGroups> ProductGroupsDataSource { get { return productGroupsDataSource; } set { productGroupsDataSource = value; FirePropertyChanged("ProductGroupsDataSource"); } }
    }
}
