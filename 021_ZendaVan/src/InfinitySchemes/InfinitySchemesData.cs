using GarlaRex;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZendaVan.InfinitySchemes
{
    /// <summary>
    /// One scheme row (or the scheme header) of the schemes screen, made by its view model: the
    /// product, the scheme property type and the products of the row's product check-box list.
    /// </summary>
    public class InfinitySchemesData : INotifyPropertyChanged
    {
        private InfinitySchemesViewModel _viewModel;
        private CommonMstData product;
        private MstType schemePropertyType;
        private List<CommonMstData> comboCheckBoxProductList = new List<CommonMstData>();

        public InfinitySchemesData(InfinitySchemesViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public CommonMstData Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }
        public MstType SchemePropertyType { get { return schemePropertyType; } set { schemePropertyType = value; FirePropertyChanged("SchemePropertyType"); } }
        public List<CommonMstData> ComboCheckBoxProductList { get { return comboCheckBoxProductList; } set { comboCheckBoxProductList = value; FirePropertyChanged("ComboCheckBoxProductList"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
