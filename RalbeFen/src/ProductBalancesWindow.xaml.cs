/*
 * Shows a grid of balance rows for one product, size, colour and branch, with a one-row footer
 * holding the totals of Qty and AllocatedQty, and lets the user split each row's allocated
 * quantity across barcodes. The constructor either copies rows supplied by the caller or, when
 * there are none, loads them from a stored procedure that takes an XML request and returns XML
 * rows. The same footer object is the single footer row, and its totals are recomputed from the
 * body list. A row's barcode button opens a barcode dialog, and that dialog's Ok handler checks
 * the entered quantities before writing them back to the row.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class ProductBalancesWindow : UserControl
    {
        #region CLASS VARIABLES

        /// <summary>
        /// The four filter ids are sent as attributes of the database request and are only used
        /// when the caller supplies no rows.
        /// </summary>
        private long _productId = 0;
        private long _sizeId = 0;
        private long _colorId = 0;
        private long _branchId = 0;
        /// <summary>
        /// This one instance is the only item in _footerDataSource, so setting its properties is
        /// how the footer grid's totals change.
        /// </summary>
        public ProductionFENTAZAProductsBalancesData _footerData;
        /// <summary>
        /// Holds this window's own row objects, bound to dgBody; supplied rows are copied into it,
        /// not added by reference.
        /// </summary>
        public List<ProductionFENTAZAProductsBalancesData> _bodyDataSource;
        private List<ProductionFENTAZAProductsBalancesData> _footerDataSource;
        public CustomWindow win;

        private ProductionFENTAZAProductsBalancesData _headerData;
        private ListHelper lh = new ListHelper();
        private MSGHelper msh = new MSGHelper();
        /// <summary>
        /// Set together with barcodeRowData when a barcode dialog opens, so the Ok handler knows
        /// both the dialog and the row it belongs to.
        /// </summary>
        private ProductionFENTAZABarcodesWindowUC barcodeUC;
        private ProductionFENTAZAProductsBalancesData barcodeRowData;

        #endregion

        #region CLASS CONSTRUCTORS

        public ProductBalancesWindow(long productId, long sizeId, long colorId, long branchId, List<ProductionFENTAZAProductsBalancesData> bodyDataSource)
        {
            InitializeComponent();
            this._productId = productId;
            this._sizeId = sizeId;
            this._colorId = colorId;
            this._branchId = branchId;
            _footerData = new ProductionFENTAZAProductsBalancesData();
            _headerData = new ProductionFENTAZAProductsBalancesData();

            // Must exist before AssignBodyDataSource runs, because both of its branches append
            // rows to this list.
            _bodyDataSource = new List<ProductionFENTAZAProductsBalancesData>();
            _footerDataSource = new List<ProductionFENTAZAProductsBalancesData>();
            _footerDataSource.Add(_footerData);

            AssignBodyDataSource(bodyDataSource);

            // The grids are bound after the lists are filled; a plain List raises no change
            // events, so the grid picks up rows added before this line.
            dgBody.ItemsSource = _bodyDataSource;
            dgFooter.ItemsSource = _footerDataSource;
            // Subscribed in code so every body row gets a numbered header.
            dgBody.LoadingRow += dgBody_LoadingRow;

            win = new CustomWindow(this, "Ok", "Close", "Size Wise Allocation Qty", true);
            win.Height = 500;
            win.Width = 1300;
        }

        #endregion

        #region HELPER METHODS

        /// <summary>
        /// Builds new row and barcode objects from each supplied row, so clearing or adding to
        /// barcode lists here leaves the caller's lists untouched. A null or empty list falls
        /// through to the database load instead.
        /// </summary>
        private void AssignBodyDataSource(List<ProductionFENTAZAProductsBalancesData> bodyDataSource)
        {
            if (bodyDataSource != null && bodyDataSource.Count > 0)
            {
                foreach (var item in bodyDataSource)
                {
                    ProductionFENTAZAProductsBalancesData _data = new ProductionFENTAZAProductsBalancesData();
                    _data.AllocatedQty = item.AllocatedQty;
                    _data.Balance = item.Balance;
                    _data.Barcode = item.Barcode;
                    _data.Branch = item.Branch;
                    _data.Color = item.Color;
                    _data.Location = item.Location;
                    _data.PlanningPendingId = item.PlanningPendingId;
                    _data.PlanningVNo = item.PlanningVNo;
                    _data.Product = item.Product;
                    _data.Qty = item.Qty;
                    _data.RawMaterial = item.RawMaterial;
                    _data.SalesOrderTransId = item.SalesOrderTransId;
                    _data.Size = item.Size;
                    _data.SOVNo = item.SOVNo;
                    _data.StorageBin = item.StorageBin;
                    _data.Unit = item.Unit;
                    // The new row's BarcodesDataList is added to without being created here, so
                    // the row type must start with an initialised list.
                    foreach (var itemBarcode in item.BarcodesDataList)
                    {
                        ProductionFENTAZABarcodesData _barcodedata = new ProductionFENTAZABarcodesData();
                        _barcodedata.BalanceQty = itemBarcode.BalanceQty;
                        _barcodedata.Barcode = itemBarcode.Barcode;
                        _barcodedata.Qty = itemBarcode.Qty;
                        _barcodedata.TotalQty = itemBarcode.TotalQty;
                        _data.BarcodesDataList.Add(_barcodedata);
                    }
                    _bodyDataSource.Add(_data);
                }
                // Totals come from the copied rows: rows with AllocatedQty 3 and 5 and Qty 10 and
                // 6 give a footer of 8 allocated and 16 total.
                _footerData.AllocatedQty = _bodyDataSource.Sum(x => x.AllocatedQty);
                _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            }
            else
                GetProductsBalances();
        }

        /// <summary>
        /// Function to get Products Balances from DataBase
        /// </summary>
        private void GetProductsBalances()
        {
            //XML IN START
            XElement xe = new XElement("ProductsData",
                         new XAttribute("BarcodeTypeId", Convert.ToInt32((int)BarcodeTypeId.FW)),
                         new XAttribute("ProductId", _productId),
                         new XAttribute("BranchId", _branchId),
                         new XAttribute("SizeId", _sizeId),
                         new XAttribute("ColorId", _colorId)
                         );

            //XML Binding
            string xmlResult = new DataConnHelper().GetResultFromDataBase(SPName.st_GetProductBalances.ToString(),
                                                                                      xe, TransType.Select.ToString());

            // An empty response adds no rows and leaves the footer as it was.
            if (!string.IsNullOrEmpty(xmlResult))
            {
                // The response root holds one child per balance row, and each of those may hold
                // barcode children.
                XElement xeDetails = XElement.Parse(xmlResult);
                if (xeDetails.HasElements)
                {
                    foreach (XElement xe0 in xeDetails.Elements())
                    {
                        ProductionFENTAZAProductsBalancesData _data = new ProductionFENTAZAProductsBalancesData();
                        // Each id attribute is turned into a master-data value through ListHelper,
                        // one lookup per attribute per row; absent attributes leave the property
                        // at its default.
                        if (xe0.Attribute("BranchId") != null)
                            _data.Branch = lh.GetMasterDataFromDataBaseUsingMstId(xe0.Attribute("BranchId").Value);
                        if (xe0.Attribute("LocationId") != null)
                            _data.Location = lh.GetMasterDataFromDataBaseUsingMstId(xe0.Attribute("LocationId").Value);
                        if (xe0.Attribute("BinId") != null)
                            _data.StorageBin = lh.GetMasterDataFromDataBaseUsingMstId(xe0.Attribute("BinId").Value);
                        if (xe0.Attribute("ProductId") != null)
                            _data.Product = lh.GetMasterDataFromDataBaseUsingMstId(xe0.Attribute("ProductId").Value);
                        // Convert.ToDecimal parses with the current culture.
                        if (xe0.Attribute("Qty") != null)
                            _data.Qty = Convert.ToDecimal(xe0.Attribute("Qty").Value);
                        if (xe0.Attribute("Color") != null)
                            _data.Color = lh.GetMasterDataFromDataBaseUsingMstId(xe0.Attribute("Color").Value);
                        if (xe0.Attribute("Size") != null)
                            _data.Size = lh.GetMasterDataFromDataBaseUsingMstId(xe0.Attribute("Size").Value);
                        if (xe0.Attribute("PlanningVNo") != null)
                            _data.PlanningVNo = xe0.Attribute("PlanningVNo").Value;
                        if (xe0.Attribute("SOVNo") != null)
                            _data.SOVNo = xe0.Attribute("SOVNo").Value;
                        if (xe0.Attribute("PlanningPendingId") != null)
                            _data.PlanningPendingId = Convert.ToInt64(xe0.Attribute("PlanningPendingId").Value);
                        if (xe0.Attribute("SalesOrderTransId") != null)
                            _data.SalesOrderTransId = Convert.ToInt64(xe0.Attribute("SalesOrderTransId").Value);


                        // Only children carrying a Barcode attribute become barcode entries, with
                        // the child's Qty taken as the balance quantity; other children are
                        // skipped.
                        foreach (XElement xe1 in xe0.Elements())
                        {
                            if (xe1.Attribute("Barcode") != null)
                            {
                                ProductionFENTAZABarcodesData _barcodeData = new ProductionFENTAZABarcodesData();
                                _barcodeData.Barcode = xe1.Attribute("Barcode").Value;
                                _barcodeData.BalanceQty = Convert.ToDecimal(xe1.Attribute("Qty").Value);
                                _data.BarcodesDataList.Add(_barcodeData);
                            }

                        }
                        // Joins the barcodes into one display string: a single barcode A gives
                        // "A", and A, B, C give "A,B,C" with no trailing comma. A row with no
                        // barcodes keeps Barcode unset.
                        foreach (var item in _data.BarcodesDataList)
                        {
                            if (_data.BarcodesDataList != null && _data.BarcodesDataList.Count == 1)
                            {
                                _data.Barcode = item.Barcode;
                            }
                            else
                            {
                                if (item == _data.BarcodesDataList[_data.BarcodesDataList.Count - 1])
                                    _data.Barcode = _data.Barcode + item.Barcode;
                                else
                                    _data.Barcode = _data.Barcode + item.Barcode + ",";
                            }
                        }
                        _bodyDataSource.Add(_data);
                    }
                    // Only Qty is totalled here, since allocated quantities are not read from the
                    // response.
                    if (_bodyDataSource != null && _bodyDataSource.Count > 0)
                    {
                        _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
                    }
                }
            }
        }

        #endregion

        #region EVENTS

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Fires for any row's allocated-quantity box and re-sums every row's AllocatedQty
        /// property, not the text of the box that changed.
        /// </summary>
        private void txtAllocatedQty_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                this._footerData.AllocatedQty = _bodyDataSource.Sum(x => x.AllocatedQty);
            }
        }

        private void txtAllocatedQty_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting the whole value on focus lets typing replace it instead of appending to
            // it.
            TextBox txtAllocatedQty = sender as TextBox;

            if (txtAllocatedQty != null)
            {
                txtAllocatedQty.SelectAll();
            }
        }

        /// <summary>
        /// Each box takes focus as it loads, which also triggers the select-all above.
        /// </summary>
        private void txtAllocatedQty_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).Focus();
        }

        /// <summary>
        /// The button's DataContext is its row. The dialog opens only when that row has an
        /// AllocatedQty above zero, and it receives the row's barcode list and Qty.
        /// </summary>
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                var context = (sender as Button).DataContext;

                if (context is ProductionFENTAZAProductsBalancesData)
                {
                    ProductionFENTAZAProductsBalancesData data = (context as ProductionFENTAZAProductsBalancesData);
                    if (data.AllocatedQty > 0)
                    {
                        barcodeUC = new ProductionFENTAZABarcodesWindowUC(data.BarcodesDataList, data.Qty) { };
                        barcodeRowData = data;
                        // A new dialog is created on every click, so this handler is attached once
                        // to each dialog's Ok button; ShowDialog then blocks until the dialog
                        // closes.
                        barcodeUC.win.btnOk.Click += btnOk_Click;
                        barcodeUC.win.ShowDialog();
                    }
                }
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The row is the one whose button opened the dialog, not the grid's current cell.
            var RowData = barcodeRowData;
            if (RowData != null)
            {
                foreach (var item in barcodeUC.bodyDataSource)
                {
                    // Any barcode whose entered Qty exceeds its balance stops the save: with
                    // balance 4 and Qty 5 the error is shown and the dialog stays open.
                    if (item.BalanceQty < item.Qty)
                    {
                        msh.MessageBox(MessageType.Error, "Qty should be less than or equal to Balance Qty.");
                        return;
                    }
                }
                // The dialog's footer total must match the row's allocated quantity: allocated 10
                // with barcode quantities 6 and 4 is accepted, while 6 and 3 shows the error and
                // keeps the dialog open.
                if (RowData.AllocatedQty == barcodeUC._footerData.Qty)
                {
                    // The row's list is cleared and refilled with new objects, so the row holds no
                    // references to the dialog's rows after the dialog closes.
                    RowData.BarcodesDataList.Clear();
                    foreach (var item in barcodeUC.bodyDataSource)
                    {
                        ProductionFENTAZABarcodesData _barcodeData = new ProductionFENTAZABarcodesData();
                        _barcodeData.Barcode = item.Barcode;
                        _barcodeData.BalanceQty = item.BalanceQty;
                        _barcodeData.Qty = item.Qty;
                        RowData.BarcodesDataList.Add(_barcodeData);
                    }
                    barcodeUC.win.Close();
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Sum of Qty of all barcodes should be equal to totalQty.");
                }
            }
        }

        /// <summary>
        /// Gives keyboard focus to the barcode button as soon as it loads.
        /// </summary>
        private void btnBarcode_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                (sender as Button).Focus();
            }
        }


        #endregion

    }
}
