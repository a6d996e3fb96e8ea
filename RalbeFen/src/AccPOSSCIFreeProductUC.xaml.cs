using System;
using System.Collections.Generic;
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
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// The free products of the schemes and incentives the bill qualifies for after lastProduct
    /// was added: one row for each product under the rules' FreeProduct elements, with its free
    /// quantity. A scanned barcode of such a product ticks its row (quantity 1, up to the free
    /// quantity); the caller adds the ticked rows as free lines when OK sets validClick.
    /// </summary>
    public partial class AccPOSSCIFreeProductUC : UserControl
    {
        public CustomWindow cwin;
        public bool validClick = false;
        public ObservableCollection<AccountingGiftProductsBodyData> _giftDataSource = new ObservableCollection<AccountingGiftProductsBodyData>();
        AccountingPOSViewModel _viewModel;
        ListHelper lh = new ListHelper();
        MSGHelper msh = new MSGHelper();

        public AccPOSSCIFreeProductUC(AccountingPOSViewModel viewModel, List<XElement> qualifiedRules, CommonMstData lastProduct)
        {
            InitializeComponent();
            _viewModel = viewModel;
            foreach (XElement free in qualifiedRules.SelectMany(x => x.Elements("FreeProduct")).Elements().Where(x => x.Attribute("ProductId") != null))
            {
                AccountingGiftProductsBodyData row = new AccountingGiftProductsBodyData();
                row.Product = lh.GetMasterDataFromDataBaseUsingMstId(free.Attribute("ProductId").Value);
                row.Unit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(row.Product.Id).BaseUnit;
                row.Color = new CommonMstData();
                row.Size = new CommonMstData();
                row.Barcode = string.Empty;
                XAttribute freeQty = free.Attribute("FreeQty") ?? free.Attribute("Qty");
                row.FreeQty = freeQty != null ? Convert.ToDecimal(freeQty.Value) : 1;
                row.EligFreeQty = row.FreeQty;
                _giftDataSource.Add(row);
            }
            dgBody.ItemsSource = _giftDataSource;
            cwin = new CustomWindow(this, "OK", "Cancel", "Free Products", true);
            cwin.Width = 700;
            cwin.Height = 400;
            cwin.btnOk.Click += btnOk_Click;
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key != Key.Return && e.Key != Key.Tab) || string.IsNullOrEmpty(txtBarcode.Text))
                return;
            XElement stock = ValueBasedSchemeProductsUC.GetBarcodeStock(_viewModel._headerData, txtBarcode.Text);
            AccountingGiftProductsBodyData row = stock == null || stock.Attribute("ProductId") == null ? null
                : _giftDataSource.FirstOrDefault(x => x.Select != 1 && x.Product.Id == Convert.ToInt64(stock.Attribute("ProductId").Value));
            if (row != null)
            {
                row.Barcode = txtBarcode.Text;
                row.Qty = 1;
                row.Rate = 0;
                row.Select = 1;
                txtBarcode.Text = string.Empty;
            }
            else
                msh.MessageBox(MessageType.Message, "The barcode is not of a free product of the scheme.");
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_giftDataSource.Any(x => x.Select == 1 && x.Qty > x.FreeQty))
            {
                msh.MessageBox(MessageType.Message, "Qty should not exceed the free qty.");
                return;
            }
            validClick = true;
            cwin.Close();
        }
    }
}
