using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A subcategory master and the category it belongs to.
    /// </summary>
    public class LocalSubCategoriesMstData : INotifyPropertyChanged
    {
        private CommonMstData _baseData = new CommonMstData();
        private PartyMstData _categoryData = new PartyMstData();

        public CommonMstData BaseData { get { return _baseData; } set { _baseData = value; FirePropertyChanged("BaseData"); } }
        public PartyMstData CategoryData { get { return _categoryData; } set { _categoryData = value; FirePropertyChanged("CategoryData"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
