/*
 * Shows a modal grid of barcode rows built from XML elements so the user can pick one, and hands
 * the pick back to the caller. Each constructor turns the elements into rows with
 * SetDuplicateBarcodeData. That method parses attributes, looks up each row's stock balance and
 * merges elements that share a key. The constructor then binds the rows to dgBody and opens a
 * CustomWindow, unless the second constructor's single-element shortcut applies. Because
 * ShowDialog blocks inside the constructor, the caller reads cwin.OKClicked and
 * _selectedBodyDataSource once construction returns. Enter and the Ok button both mark one row
 * through its Select flag, and OkClicked copies the marked rows into _selectedBodyDataSource
 * before the window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;

// TalleTor
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.Helpers;

// ZendaVan
using ZendaVan.DataModel;
using GarlaRex.Helpers;

// GarlaRex
using GarlaRex.ControlFactory;
using TalleTor.FusilEnums;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for BarcodesStockCheckPopUpUC.xaml
    /// </summary>
    public partial class BarcodesStockCheckPopUpUC : UserControl
    {
        /// <summary>
        /// Grid rows, one per distinct merge key. When elements merge, the row keeps the values of
        /// the first element with that key, and later ones can only add to its Qty, so element
        /// order matters.
        /// </summary>
        private ObservableCollection<DuplicateBarcodeData> _duplicateBarcodeDataSource;
        /// <summary>
        /// Result list read by the caller after the constructor returns. OkClicked fills it with
        /// the rows whose Select flag is set; the single-element shortcut in the second constructor
        /// fills it with row 0. It is appended to and never cleared here.
        /// </summary>
        public List<DuplicateBarcodeData> _selectedBodyDataSource;
        /// <summary>
        /// Hosting window. Its OKClicked flag is set to true here whenever a row is marked, and the
        /// caller can read it after construction.
        /// </summary>
        public CustomWindow cwin;
        ConfigurationHelper ch;
        BarcodesValidationHelper bvh;

        /// <summary>
        /// Builds the rows, binds them and wires the grid events, then shows the window modally.
        /// The constructor does not return until the window closes.
        /// </summary>
        public BarcodesStockCheckPopUpUC(List<XElement> xEleList, long branchId, long locationId, long binId)
        {
            this.InitializeComponent();

            ch = new ConfigurationHelper();
            bvh = new BarcodesValidationHelper();

            _duplicateBarcodeDataSource = new ObservableCollection<DuplicateBarcodeData>();
            _selectedBodyDataSource = new List<DuplicateBarcodeData>();

            _xEleList = xEleList;

            SetDuplicateBarcodeData(xEleList, branchId, locationId, binId);

            dgBody.ItemsSource = _duplicateBarcodeDataSource;
            dgBody.Loaded += dgBody_Loaded;
            dgBody.SelectionChanged += dgBody_SelectionChanged;
            dgBody.LoadingRow += dgReport_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;

            // The arguments are the Ok and Close captions and the title. Only Ok gets a handler
            // here.
            cwin = new CustomWindow(this, "Ok", "Close", "Duplicate Barcode");
            cwin.Height = 350;
            cwin.Width = 1010;
            cwin.btnOk.Click += btnOk_Click;
            cwin.ShowDialog();
        }

        /// <summary>
        /// Same setup as the first constructor, with one shortcut: when isPopUP is true and exactly
        /// one element was passed, no window is shown and that single row counts as chosen.
        /// </summary>
        public BarcodesStockCheckPopUpUC(List<XElement> xEleList, long branchId, long locationId, long binId, bool isPopUP)
        {
            this.InitializeComponent();

            ch = new ConfigurationHelper();
            bvh = new BarcodesValidationHelper();

            _duplicateBarcodeDataSource = new ObservableCollection<DuplicateBarcodeData>();
            _selectedBodyDataSource = new List<DuplicateBarcodeData>();

            _xEleList = xEleList;

            SetDuplicateBarcodeData(xEleList, branchId, locationId, binId);

            dgBody.ItemsSource = _duplicateBarcodeDataSource;
            dgBody.Loaded += dgBody_Loaded;
            dgBody.SelectionChanged += dgBody_SelectionChanged;
            dgBody.LoadingRow += dgReport_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;

            cwin = new CustomWindow(this, "Ok", "Close", "Duplicate Barcode");
            cwin.Height = 350;
            cwin.Width = 1010;
            cwin.btnOk.Click += btnOk_Click;
            // With one element the collection starts empty, so that element is always added and
            // index 0 exists. The row goes straight into _selectedBodyDataSource with OKClicked
            // true, and the user never sees the window.
            if (isPopUP && _xEleList != null && _xEleList.Count == 1)
            {
                cwin.OKClicked = true;
                this._selectedBodyDataSource.Add(_duplicateBarcodeDataSource[0]);
            }
            else
                cwin.ShowDialog();
        }

        #region SetDuplicateBarcodeData
        /// <summary>
        /// Turns each element into one DuplicateBarcodeData, then either adds it as a new row or
        /// folds it into an existing one. Absent attributes leave the field at its default. Present
        /// numeric and date attributes go through Convert, which parses with the current culture
        /// and throws on text it cannot parse.
        /// </summary>
        private void SetDuplicateBarcodeData(List<XElement> xEleList, long branchId, long locationId, long binId)
        {
            ListHelper listh = new ListHelper();

            foreach (XElement _xEle in xEleList)
            {
                DuplicateBarcodeData data = new DuplicateBarcodeData();

                ItemMstData product = new ItemMstData();
                CommonMstData productGroupData = new CommonMstData();

                // Without a ProductId the row keeps an empty ItemMstData, and its ids then feed
                // the balance lookup and the merge key.
                if (_xEle.Attribute("ProductId") != null)
                    product = listh.GetProductMstItemMstDataById(_xEle.Attribute("ProductId").Value);

                data.Product = product;

                if (_xEle.Attribute("Barcode") != null)
                    data.Barcode = _xEle.Attribute("Barcode").Value;

                if (_xEle.Attribute("ProductGroup") != null)
                    productGroupData = listh.GetCommonMstData(_xEle.Attribute("ProductGroup").Value);

                data.ProductGroup = productGroupData;

                if (_xEle.Attribute("SalesRate") != null)
                {
                    data.SalesRate = Convert.ToDecimal(_xEle.Attribute("SalesRate").Value);
                }

                if (_xEle.Attribute("Rate") != null)
                {
                    data.Rate = Convert.ToDecimal(_xEle.Attribute("Rate").Value);
                }

                if (_xEle.Attribute("PRate") != null)
                {
                    data.PRate = Convert.ToDecimal(_xEle.Attribute("PRate").Value);
                }

                if (_xEle.Attribute("RatioWithVAT") != null)
                {
                    data.RatioWithVAT = Convert.ToDecimal(_xEle.Attribute("RatioWithVAT").Value);
                }

                if (_xEle.Attribute("RatioWithoutVAT") != null)
                {
                    data.RatioWithoutVAT = Convert.ToDecimal(_xEle.Attribute("RatioWithoutVAT").Value);
                }

                if (_xEle.Attribute("CurrencyId") != null)
                {
                    data.CurrencyId = Convert.ToInt64(_xEle.Attribute("CurrencyId").Value);
                }

                if (_xEle.Attribute("ExchangeRate") != null)
                {
                    data.ExchangeRate = Convert.ToDecimal(_xEle.Attribute("ExchangeRate").Value);
                }

                if (_xEle.Attribute("ExpiryDate") != null)
                {
                    // ExpiryDateString is copied from ExpiryDateAsddMMyyyy only after ExpiryDate
                    // is set, so the text follows this element's date.
                    data.ExpiryDate = Convert.ToDateTime(_xEle.Attribute("ExpiryDate").Value);

                    data.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                }

                if (_xEle.Attribute("MRP") != null)
                {
                    data.MRP = Convert.ToDecimal(_xEle.Attribute("MRP").Value);
                }

                if (_xEle.Attribute("MarginRate") != null)
                {
                    data.MarginPercentage = Convert.ToDecimal(_xEle.Attribute("MarginRate").Value);
                }

                if (_xEle.Attribute("SDiscRate") != null)
                {
                    data.SaleDiscPercentage = Convert.ToDecimal(_xEle.Attribute("SDiscRate").Value);
                }

                if (_xEle.Attribute("ConsignmentNo") != null)
                    data.ConsignmentNo = _xEle.Attribute("ConsignmentNo").Value;

                if (_xEle.Attribute("PartNo2") != null)
                    data.PartNo2 = _xEle.Attribute("PartNo2").Value;

                if (_xEle.Attribute("ColorId") != null)
                    data.Color = listh.GetCommonMstData(_xEle.Attribute("ColorId").Value);

                if (_xEle.Attribute("SizeId") != null)
                    data.Size = listh.GetCommonMstData(_xEle.Attribute("SizeId").Value);

                if (_xEle.Attribute("BrandId") != null)
                    data.Brand = listh.GetCommonMstData(_xEle.Attribute("BrandId").Value);

                if (_xEle.Attribute("CategoryId") != null)
                    data.Category = listh.GetCommonMstData(_xEle.Attribute("CategoryId").Value);

                if (_xEle.Attribute("SubCategoryId") != null)
                    data.SubCategory = listh.GetCommonMstData(_xEle.Attribute("SubCategoryId").Value);

                if (_xEle.Attribute("TypeId") != null)
                    data.Type = listh.GetCommonMstData(_xEle.Attribute("TypeId").Value);

                if (_xEle.Attribute("SubTypeId") != null)
                    data.SubType = listh.GetCommonMstData(_xEle.Attribute("SubTypeId").Value);

                if (_xEle.Attribute("StyleId") != null)
                    data.Style = listh.GetCommonMstData(_xEle.Attribute("StyleId").Value);

                if (_xEle.Attribute("VariantId") != null)
                    data.Variant = listh.GetCommonMstData(_xEle.Attribute("VariantId").Value);

                if (_xEle.Attribute("RackId") != null)
                    data.Rack = listh.GetCommonMstData(_xEle.Attribute("RackId").Value);

                if (_xEle.Attribute("StyleNo") != null)
                    data.StyleNo = _xEle.Attribute("StyleNo").Value;

                if (_xEle.Attribute("UPLUG") != null)
                    data.UPLUG = Convert.ToInt32(_xEle.Attribute("UPLUG").Value);

                // PQty is fixed at 1 and is not summed when elements merge below.
                data.PQty = 1;

                // The balance is looked up per element before merging. A merged row's Stock is the
                // sum of its sources' barcode-specific balances; a product-wide balance counts once.
                MstBaseUnitData mstbasedata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.BaseData.Id);
                data.Qty = GetBarcodeProductBalanceByBranchAndLocation(mstbasedata.IsSerialNoProduct, branchId, locationId, binId, data);
                // isBarcodeBalance matches the exact case in which
                // GetBarcodeProductBalanceByBranchAndLocation returned a barcode-level figure. It
                // therefore decides whether a duplicate's Qty is added to the kept row or dropped.
                bool isBarcodeBalance = LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(mstbasedata.IsSerialNoProduct);

                // For SM, garments or footwear with a barcode-type product, the merge key also
                // includes PRate, SalesRate, MRP, the expiry day, discount and margin, so elements
                // differing in any of these stay separate rows. Barcode and style number compare
                // case-insensitively, so AB1 and ab1 fall together.
                if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(mstbasedata.IsSerialNoProduct))
                {
                    List<DuplicateBarcodeData> _xdata =
                        _duplicateBarcodeDataSource.Where(x => x.Barcode.ToLower().Equals(data.Barcode.ToLower()) &&
                                                          x.Product.Id.Equals(data.Product.Id) &&
                                                          x.Color.Id.Equals(data.Color.Id) &&
                                                          x.Size.Id.Equals(data.Size.Id) &&
                                                          x.PRate.Equals(data.PRate) &&
                                                          x.SalesRate.Equals(data.SalesRate) &&
                                                          x.MRP.Equals(data.MRP) &&
                                                          x.ExpiryDate.Date.Equals(data.ExpiryDate.Date) &&
                                                          x.SaleDiscPercentage.Equals(data.SaleDiscPercentage) &&
                                                          x.MarginPercentage.Equals(data.MarginPercentage) &&
                                                          (x.Rack.Id.Equals(data.Rack.Id) && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower()) && x.UPLUG.Equals(data.UPLUG))).ToList();

                    // Example: two elements with the same key and barcode balances of 3 and 2 give
                    // one row with Qty 5. When isBarcodeBalance is false, the second element is
                    // dropped and the row keeps the first element's Qty.
                    if (_xdata != null && _xdata.Count > 0)
                    {
                        if (isBarcodeBalance)
                            _xdata[0].Qty = _xdata[0].Qty + data.Qty;
                    }
                    else
                    {
                        _duplicateBarcodeDataSource.Add(data);
                    }
                }
                else
                {
                    // Narrower key of barcode, product, color, size, rack, style number and UPLUG
                    // only. Barcode-level summing still happens here when isBarcodeBalance is
                    // true, for example with RMA enabled but none of SM, garments or footwear.
                    List<DuplicateBarcodeData> _xdata =
                        _duplicateBarcodeDataSource.Where(x => x.Barcode.ToLower().Equals(data.Barcode.ToLower()) &&
                                                          x.Product.Id.Equals(data.Product.Id) &&
                                                          x.Color.Id.Equals(data.Color.Id) &&
                                                          x.Size.Id.Equals(data.Size.Id) &&
                                                          (x.Rack.Id.Equals(data.Rack.Id) && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower()) && x.UPLUG.Equals(data.UPLUG))).ToList();

                    if (_xdata != null && _xdata.Count > 0)
                    {
                        if (isBarcodeBalance)
                            _xdata[0].Qty = _xdata[0].Qty + data.Qty;
                    }
                    else
                    {
                        _duplicateBarcodeDataSource.Add(data);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses between a barcode-level and a product-level stock figure. With RMA enabled and a
        /// barcode-type product, the balance is fetched by bin plus the full set of row attributes,
        /// with ExpiryDate sent as yyyy-MM-dd; branchId and locationId are not passed on in that
        /// path. Every other case falls back to GetBalanceByBranchAndLocation.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long IsSerialNoProduct, long branchId, long locationId, long storageBinId, DuplicateBarcodeData data)
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (bvh.ValidationForAllBarcodeTypes(IsSerialNoProduct))
                {
                    MasterPropertiesHelper mprop = new MasterPropertiesHelper();

                    decimal itembalancedata = mprop.GetBarcodeProductMstBalanceDataByGivenId(data.Product.Id, storageBinId,
                            data.Barcode, data.PRate, data.SalesRate, data.MRP, data.ExpiryDate.ToString("yyyy-MM-dd"),
                            data.MarginPercentage, data.SaleDiscPercentage, data.Color.Id, data.Size.Id, data.Rack.Id, data.StyleNo, data.UPLUG);

                    return itembalancedata;
                }
                else
                {
                    return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, data.Product.Id);
                }
            }
            else
            {
                return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, data.Product.Id);
            }
        }

        /// <summary>
        /// Returns the Balance of the first record whose branch, location and bin all match. It
        /// returns 0 without a lookup when the product id or bin id is zero or negative; for
        /// example, binId 0 always gives 0. It also returns 0 when no records come back or none
        /// matches all three ids.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, long givenProductId)
        {
            if (givenProductId > 0 && storageBinId > 0)
            {
                MasterPropertiesHelper mh = new MasterPropertiesHelper();
                List<ItemBalanceData> balanceData = mh.GetProductMstBalanceDataByGivenId(givenProductId);
                if (balanceData != null && balanceData.Count > 0)
                {
                    List<ItemBalanceData> _xdata = balanceData.Where(x => x.BranchId.Equals(branchId) &&
                                                                          x.LocationId.Equals(locationId) &&
                                                                          x.StorageBinId.Equals(storageBinId)).ToList();
                    if (_xdata != null && _xdata.Count > 0)
                    {
                        return _xdata[0].Balance;
                    }
                }
            }

            return 0;
        }
        #endregion

        /// <summary>
        /// Numbers row headers from 1, taken from the row's position in the grid.
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Selects the first row and focuses its first cell once the grid is loaded, so Enter works
        /// at once without a click. Either lookup may return null, in which case that step is
        /// skipped.
        /// </summary>
        private void dgBody_Loaded(object sender, RoutedEventArgs e)
        {
            if (_duplicateBarcodeDataSource != null && _duplicateBarcodeDataSource.Count > 0)
            {
                DataGridRow _rowItm = DataGridHelper.GetRow(dgBody, 0);

                if (_rowItm != null)
                {
                    _rowItm.IsSelected = true;
                }

                DataGridCell _cell = DataGridHelper.GetCell(dgBody, 0, 0);

                if (_cell != null)
                {
                    _cell.Focus();
                }
            }
        }

        private ResourceDictionary MyStyle = new ResourceDictionary();

        private List<XElement> _xEleList = new List<XElement>();

        #region Call Methods
        private MSGHelper msh = new MSGHelper();

        /// <summary>
        /// The grid's selected row takes priority: if SelectedIndex is in range, all Select flags
        /// are cleared and only that row is marked. With no selection, a row marked earlier by
        /// Enter still counts. The window closes only when OkClicked finds a marked row; otherwise
        /// an error message is shown and the window stays open.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (dgBody != null && dgBody.SelectedIndex >= 0 && dgBody.SelectedIndex <= (_duplicateBarcodeDataSource.Count - 1))
            {
                int i = dgBody.SelectedIndex;
                DuplicateBarcodeData _data = _duplicateBarcodeDataSource[i];

                if (_data != null)
                {
                    // Clearing first keeps a row marked by an earlier Enter from being returned
                    // alongside this one.
                    DeSelectRows();

                    _data.Select = true;
                    cwin.OKClicked = true;
                }
            }

            if (OkClicked())
                cwin.Close();
        }

        /// <summary>
        /// Copies every row whose Select flag is set into _selectedBodyDataSource, appending to
        /// whatever it already holds. Returns true if at least one such row exists and false after
        /// showing the error message.
        /// </summary>
        private bool OkClicked()
        {
            // _ops only serves to test for at least one marked row; the copy walks the collection
            // again.
            List<DuplicateBarcodeData> _ops = GetSelectedDataList();

            if (_ops != null && _ops.Count > 0)
            {
                foreach (DuplicateBarcodeData item in _duplicateBarcodeDataSource)
                {
                    if (item.Select)
                    {
                        this._selectedBodyDataSource.Add(item);
                    }
                }

                return true;
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select atleast one Voucher No.");
                return false;
            }
        }

        /// <summary>
        /// Collects rows with Select set, in collection order. It returns an empty list rather than
        /// null when none are marked.
        /// </summary>
        private List<DuplicateBarcodeData> GetSelectedDataList()
        {
            List<DuplicateBarcodeData> vol = new List<DuplicateBarcodeData>();

            foreach (DuplicateBarcodeData item in _duplicateBarcodeDataSource)
            {
                if (item.Select)
                {
                    vol.Add(item);
                }
            }

            return vol;
        }

        /// <summary>
        /// Resets every row's Select flag so that a new mark replaces the earlier one instead of
        /// adding to it.
        /// </summary>
        private void DeSelectRows()
        {
            if (_duplicateBarcodeDataSource != null && _duplicateBarcodeDataSource.Count > 0)
            {
                foreach (DuplicateBarcodeData item in _duplicateBarcodeDataSource)
                {
                    item.Select = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Restyles every row on each selection change: selected rows bold, all others normal, both
        /// black. The counter i advances with the collection and is passed to GetRow as the row
        /// index. Rows the helper cannot return are skipped.
        /// </summary>
        private void dgBody_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            object obj = dgBody.CurrentCell;

            if (_duplicateBarcodeDataSource != null && _duplicateBarcodeDataSource.Count > 0)
            {
                int i = 0;

                foreach (DuplicateBarcodeData _data in _duplicateBarcodeDataSource)
                {
                    DataGridRow _rowItm = DataGridHelper.GetRow(dgBody, i);

                    if (_rowItm != null && _rowItm.IsSelected)
                    {
                        _rowItm.Foreground = Brushes.Black;
                        _rowItm.FontWeight = FontWeights.Bold;
                    }
                    else if (_rowItm != null)
                    {
                        _rowItm.Foreground = Brushes.Black;
                        _rowItm.FontWeight = FontWeights.Normal;
                    }

                    i++;
                }
            }
        }

        /// <summary>
        /// Enter marks the current row and moves focus to Ok, but does not close the window. The
        /// user still has to press Ok. The key event is marked handled, so the grid does not also
        /// move to the next row.
        /// </summary>
        private void dgBody_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                if (dgBody != null && dgBody.CurrentItem != null)
                {
                    DuplicateBarcodeData data = dgBody.CurrentItem as DuplicateBarcodeData;

                    if (data != null)
                    {
                        // Clears earlier marks so that only the current row is returned if Ok is
                        // then pressed without a grid selection.
                        DeSelectRows();

                        data.Select = true;
                        e.Handled = true;
                        cwin.OKClicked = true;
                        cwin.btnOk.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Makes the current item's row the selected one and deselects the rows of every other
        /// item, finding each row by the item's index in the collection.
        /// </summary>
        private void dgBody_GotFocus(object sender, RoutedEventArgs e)
        {
            if (dgBody != null && _duplicateBarcodeDataSource != null && _duplicateBarcodeDataSource.Count > 0)
            {
                if (dgBody != null && dgBody.CurrentItem != null)
                {
                    DuplicateBarcodeData data = dgBody.CurrentItem as DuplicateBarcodeData;

                    if (data != null)
                    {
                        int i = _duplicateBarcodeDataSource.IndexOf(data);

                        if (i < _duplicateBarcodeDataSource.Count)
                        {
                            DataGridRow _rowItm = DataGridHelper.GetRow(dgBody, i);

                            if (_rowItm != null)
                            {
                                _rowItm.IsSelected = true;
                            }

                            foreach (DuplicateBarcodeData item in _duplicateBarcodeDataSource)
                            {
                                if (item != data)
                                {
                                    DataGridRow _rIt = DataGridHelper.GetRow(dgBody, _duplicateBarcodeDataSource.IndexOf(item));

                                    if (_rIt != null)
                                    {
                                        _rIt.IsSelected = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
