using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A product type master and the subcategory it belongs to.
    /// </summary>
    public class LocalTypeMstData : INotifyPropertyChanged
    {
        private CommonMstData _baseData = new CommonMstData();
        private PartyMstData _subCategoryData = new PartyMstData();

        public CommonMstData BaseData { get { return _baseData; } set { _baseData = value; FirePropertyChanged("BaseData"); } }
        public PartyMstData SubCategoryData { get { return _subCategoryData; } set { _subCategoryData = value; FirePropertyChanged("SubCategoryData"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
