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

        private MstType productGroups = new MstType();
        public MstType ProductGroups { get { return productGroups; } set { productGroups = value; FirePropertyChanged("ProductGroups"); } }

        private ObservableCollection<HotelSectionProductGroups> productGroupsDataSource = new ObservableCollection<HotelSectionProductGroups>();
        public ObservableCollection<HotelSectionProductGroups> ProductGroupsDataSource { get { return productGroupsDataSource; } set { productGroupsDataSource = value; FirePropertyChanged("ProductGroupsDataSource"); } }

        private string errorLabel = string.Empty;
        public string ErrorLabel { get { return errorLabel; } set { errorLabel = value; FirePropertyChanged("ErrorLabel"); } }

        private string toolTip = string.Empty;
        public string ToolTip { get { return toolTip; } set { toolTip = value; FirePropertyChanged("ToolTip"); } }
    }
}
