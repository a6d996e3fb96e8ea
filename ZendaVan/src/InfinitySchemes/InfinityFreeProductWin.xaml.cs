using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZendaVan.InfinitySchemes
{
    /// <summary>
    /// The free product window of a normal quantity scheme: the scanned product's free product is
    /// picked from the scheme products and taken with Add (or OK). A barcode-wise free product
    /// (data) is not picked here.
    /// </summary>
    public partial class InfinityFreeProductWin : UserControl
    {
        public CustomWindow win;
        public bool _isAddClick = false;
        public InfinitySchemesData _productData = new InfinitySchemesData(null);
        public InfinitySchemesData data = null;
        private List<CommonMstData> freeProductList = new List<CommonMstData>();
        private ConfigurationHelper ch = new ConfigurationHelper();

        public InfinityFreeProductWin()
        {
            InitializeComponent();
            DataContext = _productData;
            win = new CustomWindow(this, "OK", "Cancel", "Free Product");
            comboFreeProduct.Focus();
        }

        private void comboFreeProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, freeProductList, MasterType.Product);
        }

        private void comboFreeProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, freeProductList, MasterType.Product);
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            _isAddClick = true;
            win.Close();
        }
    }
}
