namespace RalbeFen
{
    using System.Windows.Controls;
    using PrivoLia;
    using TalleTor.LandevelEnums;
    using ListHelper = TalleTor.Helpers.ListHelper;

    /// <summary>
    /// The retail sales invoice's negative barcodes window: a barcode that has no stock is taken
    /// with its product, attributes and quantity, which the caller adds as a bill line when the
    /// window closes with Add (its OK).
    /// </summary>
    public partial class RetailNegativeBarcodesUC : UserControl
    {
        public AccountingGiftProductsBodyData _headerdata = new AccountingGiftProductsBodyData();
        ListHelper lh = new ListHelper();

        public RetailNegativeBarcodesUC()
        {
            InitializeComponent();
            comboProduct.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Product);
            comboBrand.ItemsSource = lh.GetCommonMstDataList(MstTypeId.ProductBrand);
            comboCategory.ItemsSource = lh.GetCommonMstDataList(MstTypeId.ProductCategory);
            comboSubCategory.ItemsSource = lh.GetCommonMstDataList(MstTypeId.ProductSubCategory);
            comboType.ItemsSource = lh.GetCommonMstDataList(MstTypeId.ProductType);
            comboSubType.ItemsSource = lh.GetCommonMstDataList(MstTypeId.ProductSubType);
            comboStyle.ItemsSource = lh.GetCommonMstDataList(MstTypeId.ProductStyle);
            comboVariant.ItemsSource = lh.GetCommonMstDataList(MstTypeId.ProductVariant);
            comboColor.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Color);
            comboSize.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Size);
            txtQty.Text = "1";
            LostFocus += (s, e) => ReadHeaderData();
        }

        /// <summary>The window's entries, as the caller reads them from _headerdata.</summary>
        private void ReadHeaderData()
        {
            _headerdata.Product = comboProduct.SelectedItem as CommonMstData ?? new CommonMstData();
            _headerdata.Brand = comboBrand.SelectedItem as CommonMstData ?? new CommonMstData();
            _headerdata.Category = comboCategory.SelectedItem as CommonMstData ?? new CommonMstData();
            _headerdata.SubCategory = comboSubCategory.SelectedItem as CommonMstData ?? new CommonMstData();
            _headerdata.Type = comboType.SelectedItem as CommonMstData ?? new CommonMstData();
            _headerdata.SubType = comboSubType.SelectedItem as CommonMstData ?? new CommonMstData();
            _headerdata.Style = comboStyle.SelectedItem as CommonMstData ?? new CommonMstData();
            _headerdata.Variant = comboVariant.SelectedItem as CommonMstData ?? new CommonMstData();
            _headerdata.Color = comboColor.SelectedItem as CommonMstData ?? new CommonMstData();
            _headerdata.Size = comboSize.SelectedItem as CommonMstData ?? new CommonMstData();
            _headerdata.StyleNo = txtStyleNo.Text;
            _headerdata.Barcode = txtBarcode.Text;
            decimal qty;
            _headerdata.Qty = decimal.TryParse(txtQty.Text, out qty) ? qty : 0m;
        }
    }
}
