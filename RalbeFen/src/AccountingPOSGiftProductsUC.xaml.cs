using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.LandevelEnums;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// The free products of a point-of-sale line's quantity-based scheme: barcodes scanned here
    /// are given free (rate 0), each no more than its stock. The rows are a copy of the line's
    /// gift rows; the caller takes _giftDataSource when OK sets validClick.
    /// </summary>
    public partial class AccountingPOSGiftProductsUC : UserControl
    {
        public CustomWindow cwin;
        public bool validClick = false;
        public ObservableCollection<AccountingGiftProductsBodyData> _giftDataSource = new ObservableCollection<AccountingGiftProductsBodyData>();
        AccountingPOSViewModel _viewModel;
        MSGHelper msh = new MSGHelper();

        public AccountingPOSGiftProductsUC(AccountingPOSViewModel viewModel, AccountingPOSBodyData data, ObservableCollection<AccountingGiftProductsBodyData> giftDataSource)
        {
            InitializeComponent();
            _viewModel = viewModel;
            foreach (AccountingGiftProductsBodyData prod in giftDataSource.Where(x => x.QtyBased == 1))
                _giftDataSource.Add(new AccountingGiftProductsBodyData { Select = prod.Select, Barcode = prod.Barcode, Product = prod.Product, Unit = prod.Unit, Qty = prod.Qty, Rate = prod.Rate, ApplicableQty = prod.ApplicableQty, QtyBased = 1 });
            dgBody.ItemsSource = _giftDataSource;
            cwin = new CustomWindow(this, "OK", "Cancel", "Gift Products", true);
            cwin.Width = 800;
            cwin.Height = 400;
            cwin.btnOk.Click += btnOk_Click;
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key != Key.Return && e.Key != Key.Tab) || string.IsNullOrEmpty(txtBarcode.Text))
                return;
            if (_giftDataSource.Any(x => x.Barcode.Trim().Equals(txtBarcode.Text.Trim(), StringComparison.OrdinalIgnoreCase)))
                return;
            XElement stock = ValueBasedSchemeProductsUC.GetBarcodeStock(_viewModel._headerData, txtBarcode.Text);
            if (stock != null && stock.Attribute("ProductId") != null)
            {
                _giftDataSource.Add(new AccountingGiftProductsBodyData { Product = new ListHelper().GetMasterDataFromDataBaseUsingMstId(stock.Attribute("ProductId").Value), Barcode = txtBarcode.Text, Qty = 1, Rate = 0, QtyBased = 1, ApplicableQty = stock.Attribute("Qty") != null ? Convert.ToDecimal(stock.Attribute("Qty").Value) : 0 });
                txtBarcode.Text = string.Empty;
            }
            else
                msh.MessageBox(MessageType.Message, "Barcode does not exist.");
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_giftDataSource.Any(x => x.Qty > x.ApplicableQty))
            {
                msh.MessageBox(MessageType.Message, "Please add valid qty of barcode products data.");
                return;
            }
            validClick = true;
            cwin.Close();
        }
    }
}
