/*
 * Shows a popup listing the item records that share one scanned barcode, and returns the one the
 * user picks. The constructor turns the XML records into grid rows, binds them and applies the
 * saved configuration. It then opens the window modally only when there is more than one row; a
 * single row is marked selected without showing anything. Pressing Enter or the Ok button marks
 * one row as the sole selection and calls OkClicked. OkClicked matches that row back to an
 * original record, stores it in xEle and closes the window. Callers read xEle and _cwin.OKClicked
 * once the constructor returns.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows.Input;
using ListHelper = TalleTor.Helpers.ListHelper;


namespace RalbeFen
{
    public partial class DuplicateSMBarcodePopUpUC : UserControl
    {
        private ResourceDictionary MyStyle = new ResourceDictionary();
        /// <summary>
        /// Rows bound to dgBody; a row's Select flag marks the user's choice, and the handlers keep
        /// at most one row selected.
        /// </summary>
        public ObservableCollection<DuplicateSMBarcodeData> _duplicateBarcodeDataSource;
        /// <summary>
        /// Host window; its OKClicked flag tells the caller whether a choice was confirmed.
        /// </summary>
        public CustomWindow _cwin;
        /// <summary>
        /// The records as passed in, kept so OkClicked can return the original element rather than
        /// a rebuilt one.
        /// </summary>
        List<XElement> _xEleList = new List<XElement>();
        MSGHelper msh = new MSGHelper();
        ConfigurationHelper ch;
        /// <summary>
        /// Filled by ApplyingAdvancedBodyConfiguration through its ref parameter.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        /// <summary>
        /// Result: the record matching the chosen row, set by OkClicked or btnOk_Click1.
        /// </summary>
        public XElement xEle;
        /// <summary>
        /// menuItemId only decides whether the sales-rate column is shown.
        /// </summary>
        public DuplicateSMBarcodePopUpUC(List<XElement> xEleList, int menuItemId)
        {
            this.InitializeComponent();
            ch = new ConfigurationHelper();
            userRequiredBodyDict = new Dictionary<string, string>();            
            _duplicateBarcodeDataSource = new ObservableCollection<DuplicateSMBarcodeData>();

            // The sales-rate column is shown only when RMA and SM are both enabled and the screen
            // is return sales; the plain sales branch keeps the column's default visibility.
            if (TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                if (TalleTor.Constants.LoginUserOptions.EnableSM && menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.RetailPOS_Sales))
                {
                }
                else if (TalleTor.Constants.LoginUserOptions.EnableSM && menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.RetailPOS_ReturnSales))
                {                    
                    dgtcSRate.Visibility = Visibility.Visible;
                }
            }
            _xEleList = xEleList;
            // Rows must exist before binding and before the Count checks below.
            SetDuplicateBarcodeData(xEleList);
            dgBody.ItemsSource = _duplicateBarcodeDataSource;

            this.Loaded += DuplicateSMBarcodePopUpUC_Loaded;
            dgBody.LoadingRow += dgReport_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;
            ApplyingConfiguration();
            // Without keyboard support the Ok button gets an empty caption, so Enter in the grid
            // is the usual way to confirm.
            if (TalleTor.Constants.LoginUserOptions.EnableKeyboardInSM)
            {
                _cwin = new CustomWindow(this, "Ok", "Close", "Duplicate Barcode");
            }
            else
            {
                _cwin = new CustomWindow(this, "", "Close", "Duplicate Barcode");
            }
            _cwin.Height = 350;
            _cwin.Width = 1080;


            _cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            // ShowDialog blocks until the window closes. With zero rows the window is never shown
            // and OKClicked is left as it is. With exactly one row, that row is marked and
            // OKClicked is set without opening the window or calling OkClicked.
            if (_duplicateBarcodeDataSource.Count > 1)
                _cwin.ShowDialog();
            else if (_duplicateBarcodeDataSource.Count == 1 && _duplicateBarcodeDataSource[0] != null)
            {
                _duplicateBarcodeDataSource[0].Select = true;
                _cwin.OKClicked = true;
            }
        }


        /// <summary>
        /// Only initialises the XAML; no data source, window or configuration is set up.
        /// </summary>
        public DuplicateSMBarcodePopUpUC(bool forConfiguration)
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Enter confirms the grid's current item, which is the focused row, not necessarily a
        /// checked one.
        /// </summary>
        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (dgBody != null && dgBody.CurrentItem != null)
                {
                    DuplicateSMBarcodeData dsbData = dgBody.CurrentItem as DuplicateSMBarcodeData;
                    if (dsbData != null)
                    {
                        // Clearing every row first makes the later GetSelectedDataList return
                        // exactly this row, so its first entry is the choice.
                        DeSelectRows();
                        dsbData.Select = true;

                        _cwin.OKClicked = true;
                        OkClicked();

                    }
                }
            }
        }

        private void DeSelectRows()
        {
            if (_duplicateBarcodeDataSource != null && _duplicateBarcodeDataSource.Count > 0)
            {
                foreach (DuplicateSMBarcodeData dataitem in _duplicateBarcodeDataSource)
                {
                    dataitem.Select = false;
                }
            }
        }
        private void DuplicateSMBarcodePopUpUC_Loaded(object sender, RoutedEventArgs e)
        {
            if (_duplicateBarcodeDataSource != null && _duplicateBarcodeDataSource.Count > 0)
            {
                // Focuses row 0, column 1 and selects row 0, so Enter or Ok work at once; either
                // helper may return null if the row has not been generated yet.
                var cell = GarlaRex.Helpers.DataGridHelper.GetCell(dgBody, 0, 1);
                if (cell != null)
                {
                    cell.Focus();
                }
                var row = GarlaRex.Helpers.DataGridHelper.GetRow(dgBody, 0);
                if (row != null)
                {
                    row.IsSelected = true;
                }
            }
        }
        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers count from 1, e.g. index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Ok uses the grid's SelectedItem, whereas the Enter handler uses CurrentItem.
            if (dgBody != null && dgBody.SelectedItem != null)
            {
                DuplicateSMBarcodeData dsbData = dgBody.SelectedItem as DuplicateSMBarcodeData;
                if (dsbData != null)
                {
                    DeSelectRows();
                    dsbData.Select = true;

                    _cwin.OKClicked = true;
                    OkClicked();

                }
            }
        }


        private void OkClicked()
        {
            try
            {
                // Only the first selected row is used.
                var selectedDataList = GetSelectedDataList();
                if (selectedDataList != null && selectedDataList.Count > 0)
                {

                    // A record matches only when product id, barcode, EAN code, PLU code, sales
                    // rate, discount, expiry and MRP all equal the row's values. SKUCode is tried
                    // before Barcode and EANCode before ENCode, the same preference
                    // SetDuplicateBarcodeData uses. A missing or empty ExpiryDate is compared with
                    // the default of a new DuplicateSMBarcodeData, which is what rows without an
                    // expiry keep. Decimal equality ignores scale, so "12.5" matches 12.50.
                    var checkXeleList = _xEleList.Where(x => x.Attribute("ProductId").Value.Equals(selectedDataList[0].Product.BaseData.Id.ToString()) &&
                    string.Equals((string)(x.Attribute("SKUCode") ?? x.Attribute("Barcode")), selectedDataList[0].Barcode, StringComparison.CurrentCultureIgnoreCase) &&
                    string.Equals((string)(x.Attribute("EANCode") ?? x.Attribute("ENCode")), selectedDataList[0].ENCode, StringComparison.CurrentCultureIgnoreCase) &&
                    x.Attribute("PLUCode").Value.ToLower().Equals(selectedDataList[0].PLUCode.ToLower()) &&
                    Convert.ToDecimal(x.Attribute("SalesRate").Value).Equals(selectedDataList[0].SalesRate) &&
                    Convert.ToDecimal(x.Attribute("SDiscRate").Value).Equals(selectedDataList[0].SalesDiscount) &&
                    (string.IsNullOrEmpty((string)x.Attribute("ExpiryDate")) ? new DuplicateSMBarcodeData().ExpiryDate : Convert.ToDateTime(x.Attribute("ExpiryDate").Value)).Equals(selectedDataList[0].ExpiryDate) &&
                    Convert.ToDecimal(x.Attribute("MRP").Value).Equals(selectedDataList[0].MRP)).ToList();
                    // If nothing matches, xEle keeps its previous value but the window still
                    // closes.
                    if(checkXeleList != null && checkXeleList.Count > 0)
                    {
                        xEle = checkXeleList[0];                                                                      
                    }
                    _cwin.Close();
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please select atleast one row.");
                }
            }
            catch (Exception ex)
            {
                // Any exception raised during matching, such as one from a missing attribute or a
                // failed conversion, is shown as a message and the window stays open.
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, ex.Message);
            }
        }

        /// <summary>
        /// Builds a new BarcodeData element from the selected rows' values instead of returning one
        /// of the original records.
        /// </summary>
        private void btnOk_Click1(object sender, RoutedEventArgs e)
        {
            var selectedDataList = GetSelectedDataList();
            if (selectedDataList != null && selectedDataList.Count > 0)
            {
                XElement xele = new XElement("BarcodeData");
                foreach (DuplicateSMBarcodeData dsbData in _duplicateBarcodeDataSource)
                {
                    if (dsbData.Select)
                    {
                        xele.Add(new XAttribute("Barcode", dsbData.Barcode));
                        xele.Add(new XAttribute("ProductId", dsbData.Product.Id));
                        xele.Add(new XAttribute("ENCode", dsbData.ENCode));
                        xele.Add(new XAttribute("Qty", dsbData.Qty));
                        xele.Add(new XAttribute("AvailQty", dsbData.AvailQty));
                        xele.Add(new XAttribute("SalesRate", dsbData.SalesRate));
                        xele.Add(new XAttribute("ExpiryDate", dsbData.ExpiryDate));
                        xele.Add(new XAttribute("MRP", dsbData.MRP));
                    }
                }

                xEle = xele;
                _cwin.Close();
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please select atleast one Voucher No.");
            }
        }

        /// <summary>
        /// Returns the rows with Select set, in grid order; the list is empty, not null, when none
        /// are set.
        /// </summary>
        private List<DuplicateSMBarcodeData> GetSelectedDataList()
        {
            List<DuplicateSMBarcodeData> dataList = new List<DuplicateSMBarcodeData>();
            foreach (DuplicateSMBarcodeData dsbData in _duplicateBarcodeDataSource)
            {
                if (dsbData.Select)
                {
                    dataList.Add(dsbData);
                }
            }
            return dataList;
        }
         
        private void SetDuplicateBarcodeData(List<XElement> xEleList)
        {
            // Each element becomes one row, in input order.
            ListHelper lh = new ListHelper();
            foreach (XElement xEle in xEleList)
            {
                DuplicateSMBarcodeData dupData = new DuplicateSMBarcodeData();
                ItemMstData product = new ItemMstData();
                // Without ProductId the row keeps an empty ItemMstData.
                if (xEle.Attribute("ProductId") != null)
                    product = lh.GetProductMstItemMstDataById(xEle.Attribute("ProductId").Value);
                dupData.Product = product;
                if (xEle.Attribute("Barcode") != null)
                    dupData.Barcode = xEle.Attribute("Barcode").Value;
                // SKUCode is read after Barcode, so it wins when both are present; EANCode
                // likewise overrides ENCode.
                if (xEle.Attribute("SKUCode") != null)
                    dupData.Barcode = xEle.Attribute("SKUCode").Value;
                if (xEle.Attribute("ENCode") != null)
                    dupData.ENCode = xEle.Attribute("ENCode").Value;
                if (xEle.Attribute("EANCode") != null)
                    dupData.ENCode = xEle.Attribute("EANCode").Value;
                if (xEle.Attribute("PLUCode") != null)
                    dupData.PLUCode = xEle.Attribute("PLUCode").Value;
                if (xEle.Attribute("AvailQty") != null)
                {
                    // Convert.ToDecimal uses the current culture's number format.
                    dupData.AvailQty = Convert.ToDecimal(xEle.Attribute("AvailQty").Value);
                }
                if (xEle.Attribute("SalesRate") != null)
                {
                    dupData.SalesRate = Convert.ToDecimal(xEle.Attribute("SalesRate").Value);
                }
                if (xEle.Attribute("ExpiryDate") != null)
                {
                    // An empty ExpiryDate leaves the row's default expiry, which OkClicked relies
                    // on when matching.
                    if (!string.IsNullOrEmpty(xEle.Attribute("ExpiryDate").Value))
                    {
                        dupData.ExpiryDate = Convert.ToDateTime(xEle.Attribute("ExpiryDate").Value);
                        dupData.ExpiryDateString = dupData.ExpiryDateAsddMMyyyy;
                    }
                }
                if (xEle.Attribute("MRP") != null)
                {
                    dupData.MRP = Convert.ToDecimal(xEle.Attribute("MRP").Value);
                }
                if (xEle.Attribute("SDiscRate") != null)
                {
                    dupData.SalesDiscount = Convert.ToDecimal(xEle.Attribute("SDiscRate").Value);
                }
                _duplicateBarcodeDataSource.Add(dupData);
            }
        }

        private void dgtSelect_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;            
            // If the pointer is over the checkbox as it loads, its checked state is flipped.
            cb.Focus();
            if (cb.IsMouseOver && cb.IsChecked != true)
            {
                cb.IsChecked = true;
            }
            else if (cb.IsMouseOver && cb.IsChecked == true)
            {
                cb.IsChecked = false;
            }
        }

        private void dgtSelect_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                DuplicateSMBarcodeData data = cb.DataContext as DuplicateSMBarcodeData;
                if (data != null)
                {
                    // Acts only once data.Select is true, and then clears Select on every other
                    // row so a single row stays chosen.
                    if (data.Select)
                    {
                        var rSelect = _duplicateBarcodeDataSource.Where(x => !x.Equals(data)).ToList();
                        if (rSelect != null && rSelect.Count > 0)
                        {
                            foreach (var rs in rSelect)
                            {
                                rs.Select = false;
                            }
                        }
                    }
                }
            }
        }


        private void ApplyingConfiguration()
        {
            // Loads the saved layout for this popup by its window name and applies each Body
            // element to dgBody.
            XElement xEGlobal = ch.GetApplyingConfiguraionXElementForCustomWindows("SM Duplicate Barcode Popup Window");
            if (xEGlobal != null)
            {
                foreach (XElement xE in xEGlobal.Elements())
                {
                    if (xE.Name.ToString().Equals("Body"))
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, null, null, xE, ref userRequiredBodyDict);
                    }
                }
            }
        }
    }
}
