/*
 * Looks up the products linked to a typed barcode and lets the user reassign a row to another
 * product. A Get click sends the barcode to a database function and fills the grid from the child
 * elements of the XML reply. The context-menu action opens an edit dialog that shares the view
 * model. When that dialog is confirmed, the chosen barcode and product are written back through
 * the same function under a different transaction type. The header and the edit dialog both read
 * and write _viewModel._modifyBarcodeData, so edits there are what the update sends.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor;
using RalbeFen.Tools;
using GarlaRex;
using GarlaRex.ControlFactory;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ModifyProductofBarcodeUC.xaml
    /// </summary>
    public partial class ModifyProductofBarcodeUC : UserControl
    {
        BarcodeModificationViewModel _viewModel;
        DataConnHelper dch;
        ListHelper lh;
        MSGHelper msh;
        public EventHandler<DataGridRowEventArgs> BarcodeModificationViewModeldata { get; set; }
        public ModifyProductofBarcodeUC(FusilMenuItemData fmData)
        {
            InitializeComponent();

            // The header binds to the view model's shared edit object, the same instance the edit
            // dialog receives later.
            _viewModel = new BarcodeModificationViewModel();
            wpBarcodeHeader.DataContext = _viewModel._modifyBarcodeData;
            dch = new DataConnHelper();
            lh = new ListHelper();
            msh = new MSGHelper();

        }

        private void Product_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            GetDataWhenGetClick();
        }

        private void GetDataWhenGetClick()
        {
            if (!string.IsNullOrEmpty(txtBarcode.Text))
            {
                // The grid is rebound to the view model's collection and emptied before the query,
                // so a failed lookup leaves the grid blank.
                dgBody.ItemsSource = _viewModel._modifyBarcodeDataSorce;
                _viewModel._modifyBarcodeDataSorce.Clear();
                XElement billElements = GetReportFilterXElement(txtBarcode.Text);
                string result = dch.GetResultFromDataBase(SPName.fn_ItemMasters_ModifyProductForBarcode.ToString(), billElements, TransType.WhenGetClicked.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement mainElement = XElement.Parse(result);
                    // Each child element of the reply becomes one grid row. A missing Barcode or
                    // ProductId attribute leaves that property at its default.
                    foreach (XElement element in mainElement.Elements())
                    {
                        BarcodeModificationWindowData _data = new BarcodeModificationWindowData();
                        if (element.Attribute("Barcode") != null)
                            _data.Barcode = element.Attribute("Barcode").Value;
                        if (element.Attribute("ProductId") != null)
                            _data.Product = lh.GetItemMstData(Convert.ToInt64(element.Attribute("ProductId").Value));
                        _viewModel._modifyBarcodeDataSorce.Add(_data);
                    }
                }
                else
                {
                    // An empty reply is treated as either an unknown barcode or one already sold.
                    msh.MessageBox(MessageType.Warning, "Barcode Invalid or Sold.");
                    txtBarcode.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please enter barcode.");
                txtBarcode.Focus();
            }
        }
        public XElement GetReportFilterXElement(string barcode)
        {

            // Produces <Barcode><BarcodeData Barcode="..."/></Barcode>, the request shape the Get
            // lookup sends.
            XElement rptFilterTopT = new XElement("Barcode");
            XElement elmItems = new XElement("BarcodeData", new XAttribute("Barcode", barcode));
           
            rptFilterTopT.Add(elmItems);
            return rptFilterTopT;
        }
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            txtBarcode.Clear();
            _viewModel._modifyBarcodeDataSorce.Clear();
        }
        private void miModifyAttributes_Click(object sender, RoutedEventArgs e)
        {
            miModifyAttributesProcess();
        }

        private void miModifyAttributesProcess()
        {
            // Takes the row under the current cell. If no row is current, _data is null and
            // nothing is opened.
            BarcodeModificationWindowData _data = dgBody.CurrentCell.Item as BarcodeModificationWindowData;
            if (_data == null)
                return;
            // The dialog receives the shared view model as well as the row, and its edits are read
            // back from _viewModel._modifyBarcodeData below.
            ModifyProductofBarcodeWindowUC _windowdetails = new ModifyProductofBarcodeWindowUC(_viewModel, _data);
            CustomWindow _editwindow = new CustomWindow(_windowdetails, "Modify", "Cancel", "Product Modification Window");
            _editwindow.Width = 800;
            _editwindow.Height = 400;
            _editwindow.ShowDialog();
            if (_editwindow.OKClicked)
            {
                // The row takes the dialog's barcode and brand before the product check, so it
                // keeps them even when the check fails.
                _data.Barcode = _viewModel._modifyBarcodeData.Barcode;
                _data.Brand = _viewModel._modifyBarcodeData.Brand;
                // A product counts as selected only when its Id is positive. The update request
                // has the same shape as the lookup, with a ProductId attribute added.
                if (_data.Brand.Id > 0)
                {
                    XElement billElements = new XElement("Barcode", new XElement("BarcodeData", 
                        new XAttribute("Barcode", _viewModel._modifyBarcodeData.Barcode),
                        new XAttribute("ProductId", _viewModel._modifyBarcodeData.Brand.Id)));
                    string result = dch.GetResultFromDataBase(SPName.fn_ItemMasters_ModifyProductForBarcode.ToString(), 
                        billElements, TransType.AfterUpdateClick.ToString());
                    // For this transaction type, an empty reply means success. A non-empty reply
                    // leaves the grid as it is and shows no message.
                    if (string.IsNullOrEmpty(result))
                    {
                        msh.MessageBox(MessageType.Warning, "Product Modified Successfully.");
                        _viewModel._modifyBarcodeDataSorce.Clear();
                        txtBarcode.Clear();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select the Product.");
                    // Reopens the dialog by calling this method again, so each rejected confirm
                    // nests one more call until the user picks a product or cancels.
                    miModifyAttributesProcess();
                }
            }
        }
    }
}
