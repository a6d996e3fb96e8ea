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
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The gift products of a point-of-sale line's value-based scheme: barcodes of the line's
    /// product, each row no more than the stock of its barcode (beside what the bill already
    /// sells of it). The rows are a copy of the line's; the caller takes _dataSource when OK
    /// sets okClicked.
    /// </summary>
    public partial class ValueBasedSchemeProductsUC : UserControl
    {
        public CustomWindow cwin;
        public bool okClicked = false;
        public ObservableCollection<AccountingGiftProductsBodyData> _dataSource = new ObservableCollection<AccountingGiftProductsBodyData>();
        AccountingPOSViewModel _viewModel;
        AccountingPOSBodyData _bodyData;
        MSGHelper msh = new MSGHelper();

        public ValueBasedSchemeProductsUC(AccountingPOSViewModel viewModel, AccountingPOSBodyData data)
        {
            InitializeComponent();
            _viewModel = viewModel;
            _bodyData = data;
            foreach (AccountingGiftProductsBodyData prod in data.GiftDataSource.Where(x => x.ValueBased == 1))
                _dataSource.Add(new AccountingGiftProductsBodyData { Select = prod.Select, Barcode = prod.Barcode, Product = prod.Product, Unit = prod.Unit, Qty = prod.Qty, Rate = prod.Rate, ApplicableQty = prod.ApplicableQty, ValueBased = 1 });
            dgBody.ItemsSource = _dataSource;
            cwin = new CustomWindow(this, "OK", "Cancel", "Schemes", true);
            cwin.Width = 800;
            cwin.Height = 400;
            cwin.btnOk.Click += btnOk_Click;
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key != Key.Return && e.Key != Key.Tab) || string.IsNullOrEmpty(txtBarcode.Text))
                return;
            if (_dataSource.Any(x => x.Barcode.Trim().Equals(txtBarcode.Text.Trim(), StringComparison.OrdinalIgnoreCase)))
                return;
            XElement stock = GetBarcodeStock(_viewModel._headerData, txtBarcode.Text);
            if (stock != null && stock.Attribute("ProductId") != null && _bodyData.Product != null && _bodyData.Product.Id == Convert.ToInt64(stock.Attribute("ProductId").Value))
            {
                _dataSource.Add(new AccountingGiftProductsBodyData { Product = _bodyData.Product, Barcode = txtBarcode.Text, Qty = 1, Rate = 0, ValueBased = 1, ApplicableQty = stock.Attribute("Qty") != null ? Convert.ToDecimal(stock.Attribute("Qty").Value) : 0 });
                txtBarcode.Text = string.Empty;
            }
            else
                msh.MessageBox(MessageType.Message, "Please enter valid barcode of product " + _bodyData.Product.Name + ".");
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            foreach (AccountingGiftProductsBodyData gift in _dataSource)
            {
                decimal sold = _viewModel._bodyDataSource.Where(x => x.Barcode != null && x.Barcode.Trim().Equals(gift.Barcode.Trim(), StringComparison.OrdinalIgnoreCase) && x != _bodyData).Sum(x => x.Qty);
                if (sold + gift.Qty > gift.ApplicableQty)
                {
                    msh.MessageBox(MessageType.Message, "Please add valid qty of barcode products data.");
                    return;
                }
            }
            okClicked = true;
            cwin.Close();
        }

        /// <summary>
        /// The stock of a barcode in the bill's branch, location and storage bin (the product and
        /// its available Qty); null when the barcode has none.
        /// </summary>
        internal static XElement GetBarcodeStock(AccountingPOSHeaderData header, string barcode)
        {
            if (header.StorageBin == null || header.StorageBin.Id <= 0)
            {
                new MSGHelper().MessageBox(MessageType.Message, "Please Select Storage Bin in the Header.");
                return null;
            }
            XElement options = new XElement("ReportData", new XElement("Options",
                new XAttribute("LocationId", header.Location != null ? header.Location.Id : 0),
                new XAttribute("StorageBinId", header.StorageBin.Id),
                new XAttribute("BarcodeString", barcode),
                new XAttribute("BranchId", header.Branch != null ? header.Branch.Id : 0)));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.SPmGETdATAfROMbARCODE.ToString(), options, TransType.LvRunningBalanceReport.ToString());
            return string.IsNullOrEmpty(result) ? null : XElement.Parse(result).Elements().FirstOrDefault();
        }
    }
}
