/*
 * Shows a modal grid of candidate rows for a barcode that matched more than one stock entry, and
 * hands back the row the user picks. Each incoming XElement becomes a DuplicateBarcodeData row,
 * and rows that agree on their key fields are merged by adding their quantities. Selection is kept
 * to a single row through its Select flag, using the Enter key, the row checkbox or the Ok button.
 * On Ok, the chosen row is written as attributes of an "RMAData" element into xEle and the hosting
 * CustomWindow closes. The constructor returns only after that window is closed, so callers read
 * xEle straight after construction.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.DataModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace ZendaVan.Configuration
{
    /// <summary>
    /// Interaction logic for DuplicateBarcodePopUpUC.xaml
    /// </summary>
    public partial class DuplicateBarcodePopUpUC
    {
        /// <summary>
        /// Rows bound to dgBody, in the order SetDuplicateBarcodeData added them, so a collection
        /// index equals a grid row index; each row's Select flag marks the row the user has chosen.
        /// </summary>
        ObservableCollection<DuplicateBarcodeData> _duplicateBarcodeDataSource;
        /// <summary>
        /// Keeps the element list given to the constructor, as passed in.
        /// </summary>
        List<XElement> _xEleList = new List<XElement>();
        readonly System.Windows.ResourceDictionary MyStyle = new System.Windows.ResourceDictionary();
        /// <summary>
        /// Menu that opened the popup; it picks the visible columns, how PRate is loaded and which
        /// Ok handler is attached, so it must be set before the rows are built.
        /// </summary>
        int _menuItemId = 0;
        /// <summary>
        /// Hosting window created by the data constructors; the Ok handlers and the Enter key set
        /// its OKClicked flag and close it.
        /// </summary>
        public CustomWindow cwin;
        /// <summary>
        /// Result read by the caller: an "RMAData" element holding the chosen row's attributes,
        /// assigned only when Ok succeeds with a selected row, otherwise left null.
        /// </summary>
        public XElement xEle;
        ConfigurationHelper ch;
        /// <summary>
        /// Filled by reference by ApplyingAdvancedBodyConfiguration while the "Body" configuration
        /// is applied to dgBody.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        BarcodesValidationHelper bvh;
        MSGHelper msh;
        /// <summary>
        /// Builds the rows, applies the "Duplicate Barcode Popup Window" configuration, wraps the
        /// control in a 1010 by 350 CustomWindow and shows it modally.
        /// </summary>
        public DuplicateBarcodePopUpUC(List<XElement> xEleList, int menuItemId)
        {
            // Runs first because it calls InitializeComponent, and the configuration step below
            // needs dgBody to exist.
            CommonMethodForConstructor(xEleList, menuItemId);
            ApplyingConfiguration();
            cwin = new CustomWindow(this, "Ok", "Close", "Duplicate Barcode");
            cwin.Height = 350;
            cwin.Width = 1010;
            // The Ok button gets a handler from this class only when EnableRMA is set; otherwise
            // clicking Ok neither builds xEle nor closes the window from here.
            if (LoginUserOptions.EnableRMA)
            {
                // Both the SMSalesBill case and the GarmentsReturnPurchaseEntry case use
                // btnOk_Click1, which builds the same RMAData element as btnOk_Click.
                if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && menuItemId == Convert.ToInt32(MenuItemId.SMSalesBill))
                {
                    cwin.btnOk.Click += btnOk_Click1;
                }
                else if (menuItemId == Convert.ToInt32(MenuItemId.GarmentsReturnPurchaseEntry))
                {
                    cwin.btnOk.Click += btnOk_Click1;
                }
                else
                    cwin.btnOk.Click += btnOk_Click;



            }
            // ShowDialog blocks until the window closes, so everything after construction sees the
            // final xEle.
            cwin.ShowDialog();
        }
        /// <summary>
        /// Purchase variant: same flow as the first constructor, but it reads the "Duplicate
        /// Barcode Popup Window For Purchase" configuration and uses a different title. The third
        /// argument is not read; it only selects this overload.
        /// </summary>
        public DuplicateBarcodePopUpUC(List<XElement> xEleList, int menuItemId, int seperator)
        {
            CommonMethodForConstructor(xEleList, menuItemId);
            ApplyingConfigurationForPurchase();
            cwin = new CustomWindow(this, "Ok", "Close", "Duplicate Barcode For Purchase");
            cwin.Height = 350;
            cwin.Width = 1010;
            if (LoginUserOptions.EnableRMA)
            {
                if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && menuItemId == Convert.ToInt32(MenuItemId.SMSalesBill))
                {
                    cwin.btnOk.Click += btnOk_Click1;
                }
                else if (menuItemId == Convert.ToInt32(MenuItemId.GarmentsReturnPurchaseEntry))
                {
                    cwin.btnOk.Click += btnOk_Click1;
                }
                else
                    cwin.btnOk.Click += btnOk_Click;



            }
            cwin.ShowDialog();
        }

        /// <summary>
        /// Shared setup for both data constructors: it builds the helpers, sets column visibility
        /// for the menu, fills the rows and then binds and wires dgBody.
        /// </summary>
        public void CommonMethodForConstructor(List<XElement> xEleList, int menuItemId)
        {
            // Must come first, because the dgtc column fields and dgBody used below are created
            // here.
            InitializeComponent();
            ch = new ConfigurationHelper();
            msh=new MSGHelper();
            bvh = new BarcodesValidationHelper();
            _duplicateBarcodeDataSource = new ObservableCollection<DuplicateBarcodeData>();
            userRequiredBodyDict = new Dictionary<string, string>();
            // Stored before SetDuplicateBarcodeData runs, because that method reads _menuItemId to
            // decide how PRate is filled.
            _menuItemId = menuItemId;
            // Column visibility changes only when EnableRMA is set. For SMSalesBill with SM,
            // Garments or Footwear it shows the two rate columns. For the garments return,
            // transfer and receiving menus it shows the quantity column as "Avail Qty" plus the
            // sales rate. For any other menu it hides the quantity column.
            if (LoginUserOptions.EnableRMA)
            {
                if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && menuItemId == Convert.ToInt32(MenuItemId.SMSalesBill))
                {
                    dgtcRate.Visibility = System.Windows.Visibility.Visible;
                    dgtcPRate.Visibility = System.Windows.Visibility.Visible;
                }
                else if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && (menuItemId == Convert.ToInt32(MenuItemId.GarmentsReturnPurchaseEntry) || menuItemId == Convert.ToInt32(MenuItemId.GarmentsBranchStockTransfer) || menuItemId == Convert.ToInt32(MenuItemId.GarmentsFootWearItemBranchReceiving) || menuItemId == Convert.ToInt32(MenuItemId.GarmentsFootWearItemBranchReceivingForCard) || menuItemId==Convert.ToInt32(MenuItemId.GarmentsPurchaseReturnReplacement)))
                {
                    dgtcQty.Visibility = System.Windows.Visibility.Visible;
                    dgtcQty.Header = "Avail Qty";
                    dgtcSRate.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    dgtcQty.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            _xEleList = xEleList;
            SetDuplicateBarcodeData(xEleList);
            // Bound only after the rows are filled, so the grid first shows the merged list.
            dgBody.ItemsSource = _duplicateBarcodeDataSource;
            // Loaded selects the first row. SelectionChanged bolds the selected row. LoadingRow
            // numbers the rows, and PreviewKeyDown lets Enter choose a row.
            dgBody.Loaded += dgBody_Loaded;
            dgBody.SelectionChanged += dgBody_SelectionChanged;
            dgBody.LoadingRow += dgReport_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;

        }

        /// <summary>
        /// Enter chooses the current row without closing: it makes that row the only selected one,
        /// marks the window as OK and moves focus to the Ok button, so a second Enter or a click
        /// completes the choice.
        /// </summary>
        void dgBody_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (dgBody != null && dgBody.CurrentItem != null)
                {
                    DuplicateBarcodeData ddata = dgBody.CurrentItem as DuplicateBarcodeData;
                    if (ddata != null)
                    {
                        DeSelectRows();
                        ddata.Select = true;
                        // Marked handled so the DataGrid does not also act on Enter, which by
                        // default moves the current cell down a row.
                        e.Handled = true;
                        cwin.OKClicked = true;
                        // All three branches focus the Ok button, and focus moves only when
                        // EnableRMA is set.
                        if (LoginUserOptions.EnableRMA)
                        {
                            if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && _menuItemId == Convert.ToInt32(MenuItemId.SMSalesBill))
                            {
                                cwin.btnOk.Focus();
                            }
                            else if (_menuItemId == Convert.ToInt32(MenuItemId.GarmentsReturnPurchaseEntry))
                            {
                                cwin.btnOk.Focus();
                            }
                            else
                            {
                                cwin.btnOk.Focus();
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clears Select on every row; callers run it before flagging one row, so at most one row
        /// is selected.
        /// </summary>
        private void DeSelectRows()
        {
            if (_duplicateBarcodeDataSource != null && _duplicateBarcodeDataSource.Count > 0)
            {
                foreach (DuplicateBarcodeData ddata in _duplicateBarcodeDataSource)
                {
                    ddata.Select = false;
                }
            }

        }

        /// <summary>
        /// Looks up the stored layout for "Duplicate Barcode Popup Window" and applies each child
        /// named "Body" to dgBody; if nothing is stored, the grid keeps the layout from XAML and
        /// CommonMethodForConstructor.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement xE = ch.GetApplyingConfiguraionXElementForCustomWindows("Duplicate Barcode Popup Window");
            if (xE != null)
            {
                foreach (XElement item in xE.Elements())
                {

                    if (item.Name.ToString().Equals("Body"))
                    {
                        // The two null arguments mean no header or footer target; only the body
                        // grid is configured.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, null, null, item, ref userRequiredBodyDict);
                    }

                }
            }
        }
        /// <summary>
        /// Same as ApplyingConfiguration, but it reads the layout saved under the purchase window
        /// name, so the two popups can be configured separately.
        /// </summary>
        void ApplyingConfigurationForPurchase()
        {
            XElement xE = ch.GetApplyingConfiguraionXElementForCustomWindows("Duplicate Barcode Popup Window For Purchase");
            if (xE != null)
            {
                foreach (XElement item in xE.Elements())
                {

                    if (item.Name.ToString().Equals("Body"))
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, null, null, item, ref userRequiredBodyDict);
                    }

                }
            }
        }


        /// <summary>
        /// Builds only the visual tree, with no rows, window or handlers; cwin, xEle and the
        /// helpers stay null, and the argument is not read.
        /// </summary>
        public DuplicateBarcodePopUpUC(bool forConfiguration)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Restyles rows after each selection change: selected rows turn bold and the rest normal,
        /// both in black.
        /// </summary>
        void dgBody_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_duplicateBarcodeDataSource != null && _duplicateBarcodeDataSource.Count > 0)
            {
                // i follows the collection order, which matches the grid row order; rows for which
                // GetRow returns null are skipped.
                int i = 0;
                foreach (DuplicateBarcodeData pdata in _duplicateBarcodeDataSource)
                {
                    System.Windows.Controls.DataGridRow row = DataGridHelper.GetRow(dgBody, i);
                    if (row != null && row.IsSelected)
                    {
                        row.Foreground = System.Windows.Media.Brushes.Black;
                        row.FontWeight = System.Windows.FontWeights.Bold;
                    }
                    else if (row != null)
                    {
                        row.Foreground = System.Windows.Media.Brushes.Black;
                        row.FontWeight = System.Windows.FontWeights.Normal;
                    }
                    i++;
                }


            }
        }
        /// <summary>
        /// Once the grid is loaded, selects the first row and focuses its first cell, so arrow keys
        /// and Enter work without a click.
        /// </summary>
        void dgBody_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_duplicateBarcodeDataSource != null && _duplicateBarcodeDataSource.Count > 0)
            {
                System.Windows.Controls.DataGridRow row = DataGridHelper.GetRow(dgBody, 0);
                if (row != null)
                {
                    row.IsSelected = true;
                }
                System.Windows.Controls.DataGridCell ce = DataGridHelper.GetCell(dgBody, 0, 0);
                if (ce != null)
                {
                    ce.Focus();
                }
            }
        }
        /// <summary>
        /// Shows a 1-based row number in the row header, so the row at index 0 is labelled "1".
        /// </summary>
        void dgReport_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// The highlighted grid row wins over any checkbox: if SelectedIndex is in range, that row
        /// becomes the only selected one. OkClicked then builds xEle, and the window closes only if
        /// a row was selected.
        /// </summary>
        void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The range check skips the case where SelectedIndex is -1 because nothing is
            // highlighted; a checked checkbox can still satisfy OkClicked.
            if (dgBody != null && dgBody.SelectedIndex >= 0 && dgBody.SelectedIndex <= _duplicateBarcodeDataSource.Count - 1)
            {
                int selIndex = dgBody.SelectedIndex;
                DuplicateBarcodeData pdata = _duplicateBarcodeDataSource[selIndex];
                if (pdata != null)
                {
                    DeSelectRows();
                    pdata.Select = true;
                    cwin.OKClicked = true;
                }
            }
            if (OkClicked())
                cwin.Close();

        }
        /// <summary>
        /// Returns true and sets xEle when at least one row has Select set. Otherwise it shows a
        /// warning, leaves xEle unchanged and returns false, so the window stays open.
        /// </summary>
        bool OkClicked()
        {
            List<DuplicateBarcodeData> lstSelectedData = GetSelectedDataList();
            if (lstSelectedData != null && lstSelectedData.Count > 0)
            {
                // The attributes go straight onto this one element, and XElement does not allow
                // two attributes with the same name, so it can only describe a single row;
                // DeSelectRows and dgtSelect_Checked keep the selection to one row.
                XElement result = new XElement("RMAData");
                foreach (DuplicateBarcodeData item in _duplicateBarcodeDataSource)
                {
                    if (item.Select)
                    {
                        // Attribute names follow the names read by SetDuplicateBarcodeData, for
                        // example MarginPercentage goes out as "MarginRate", so the caller gets
                        // the same format it passed in. Qty here is the merged total, and PQty is
                        // the first merged row's quantity.
                        result.Add(new XAttribute("Barcode", item.Barcode));
                        result.Add(new XAttribute("ProductId", item.Product.Id));
                        result.Add(new XAttribute("ColorId", item.Color.Id));
                        result.Add(new XAttribute("SizeId", item.Size.Id));
                        result.Add(new XAttribute("BrandId", item.Brand.Id));
                        result.Add(new XAttribute("CategoryId", item.Category.Id));
                        result.Add(new XAttribute("SubCategoryId", item.SubCategory.Id));
                        result.Add(new XAttribute("TypeId", item.Type.Id));
                        result.Add(new XAttribute("SubTypeId", item.SubType.Id));
                        result.Add(new XAttribute("StyleId", item.Style.Id));
                        result.Add(new XAttribute("VariantId", item.Variant.Id));
                        result.Add(new XAttribute("ConsignmentNo", item.ConsignmentNo));
                        result.Add(new XAttribute("PartNo2", item.PartNo2));
                        result.Add(new XAttribute("AddlCommissionRate", item.AddlCommissionRate));
                        result.Add(new XAttribute("Qty", item.Qty));
                        result.Add(new XAttribute("PQty", item.PQty));
                        result.Add(new XAttribute("Rate", item.Rate));
                        result.Add(new XAttribute("PRate", item.PRate));
                        result.Add(new XAttribute("SalesRate", item.SalesRate));
                        result.Add(new XAttribute("RatioWithVAT", item.RatioWithVAT));
                        result.Add(new XAttribute("RatioWithoutVAT", item.RatioWithoutVAT));
                        result.Add(new XAttribute("MarginRate", item.MarginPercentage));
                        result.Add(new XAttribute("SDiscRate", item.SaleDiscPercentage));
                        result.Add(new XAttribute("CurrencyId", item.CurrencyId));
                        result.Add(new XAttribute("ExchangeRate", item.ExchangeRate));
                        result.Add(new XAttribute("ExpiryDate", item.ExpiryDate));
                        result.Add(new XAttribute("MRP", item.MRP));
                        result.Add(new XAttribute("RackId", item.Rack.Id));
                        result.Add(new XAttribute("StyleNo", item.StyleNo));
                        result.Add(new XAttribute("UPLUG", item.UPLUG));
                        result.Add(new XAttribute("SchemeQty", item.SchemeQty));
                        result.Add(new XAttribute("SchemeDiscRate", item.SchemeDiscRate));
                    }

                }
                // Published only after every attribute has been added; if the loop throws, xEle
                // keeps its earlier value.
                xEle = result;
                return true;
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please select atleast one Voucher No.");
                return false;
            }


        }
        /// <summary>
        /// Handler attached for SMSalesBill and GarmentsReturnPurchaseEntry; it follows the same
        /// steps as btnOk_Click but goes through OkClicked1.
        /// </summary>
        void btnOk_Click1(object sender, System.Windows.RoutedEventArgs e)
        {
            if (dgBody != null && dgBody.SelectedIndex >= 0 && dgBody.SelectedIndex <= _duplicateBarcodeDataSource.Count - 1)
            {
                int selIndex = dgBody.SelectedIndex;
                DuplicateBarcodeData pdata = _duplicateBarcodeDataSource[selIndex];
                if (pdata != null)
                {
                    DeSelectRows();
                    pdata.Select = true;
                    cwin.OKClicked = true;
                }
            }
            if (OkClicked1())
                cwin.Close();

        }
        /// <summary>
        /// Builds the same "RMAData" element as OkClicked, with the same single-row rule, the same
        /// warning when nothing is selected and the same true or false result.
        /// </summary>
        bool OkClicked1()
        {
            List<DuplicateBarcodeData> lstSelectedData = GetSelectedDataList();
            if (lstSelectedData != null && lstSelectedData.Count > 0)
            {
                XElement result = new XElement("RMAData");
                foreach (DuplicateBarcodeData item in _duplicateBarcodeDataSource)
                {
                    if (item.Select)
                    {
                        result.Add(new XAttribute("Barcode", item.Barcode));
                        result.Add(new XAttribute("ProductId", item.Product.Id));
                        result.Add(new XAttribute("ColorId", item.Color.Id));
                        result.Add(new XAttribute("SizeId", item.Size.Id));
                        result.Add(new XAttribute("BrandId", item.Brand.Id));
                        result.Add(new XAttribute("CategoryId", item.Category.Id));
                        result.Add(new XAttribute("SubCategoryId", item.SubCategory.Id));
                        result.Add(new XAttribute("TypeId", item.Type.Id));
                        result.Add(new XAttribute("SubTypeId", item.SubType.Id));
                        result.Add(new XAttribute("StyleId", item.Style.Id));
                        result.Add(new XAttribute("VariantId", item.Variant.Id));
                        result.Add(new XAttribute("ConsignmentNo", item.ConsignmentNo));
                        result.Add(new XAttribute("PartNo2", item.PartNo2));
                        result.Add(new XAttribute("AddlCommissionRate", item.AddlCommissionRate));
                        result.Add(new XAttribute("Qty", item.Qty));
                        result.Add(new XAttribute("PQty", item.PQty));
                        result.Add(new XAttribute("Rate", item.Rate));
                        result.Add(new XAttribute("PRate", item.PRate));
                        result.Add(new XAttribute("SalesRate", item.SalesRate));
                        result.Add(new XAttribute("RatioWithVAT", item.RatioWithVAT));
                        result.Add(new XAttribute("RatioWithoutVAT", item.RatioWithoutVAT));
                        result.Add(new XAttribute("MarginRate", item.MarginPercentage));
                        result.Add(new XAttribute("SDiscRate", item.SaleDiscPercentage));
                        result.Add(new XAttribute("CurrencyId", item.CurrencyId));
                        result.Add(new XAttribute("ExchangeRate", item.ExchangeRate));
                        result.Add(new XAttribute("ExpiryDate", item.ExpiryDate));
                        result.Add(new XAttribute("MRP", item.MRP));
                        result.Add(new XAttribute("RackId", item.Rack.Id));
                        result.Add(new XAttribute("StyleNo", item.StyleNo));
                        result.Add(new XAttribute("UPLUG", item.UPLUG));
                        result.Add(new XAttribute("SchemeQty", item.SchemeQty));
                        result.Add(new XAttribute("SchemeDiscRate", item.SchemeDiscRate));
                    }

                }
                xEle = result;
                return true;
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please select atleast one Voucher No.");
                return false;
            }


        }
        /// <summary>
        /// Returns the rows whose Select flag is set, in grid order; the list is empty, never null,
        /// when none are selected.
        /// </summary>
        List<DuplicateBarcodeData> GetSelectedDataList()
        {
            List<DuplicateBarcodeData> dataList = new List<DuplicateBarcodeData>();
            foreach (DuplicateBarcodeData item in _duplicateBarcodeDataSource)
            {
                if (item.Select)
                    dataList.Add(item);
            }
            return dataList;
        }

        void dgtSelect_Click(object sender, System.Windows.RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Turns each input element into a row and merges rows that agree on their key fields. Any
        /// attribute that is missing keeps the property's default. Attributes that are present go
        /// through Convert, so a value that cannot be parsed throws here, inside the constructor.
        /// </summary>
        void SetDuplicateBarcodeData(List<XElement> xEleList)
        {
            // A single ListHelper resolves the product and the common master ids (colour, size,
            // brand, rack and so on) into data objects.
            ListHelper lh = new ListHelper();
            foreach (XElement item in xEleList)
            {
                DuplicateBarcodeData ddata = new DuplicateBarcodeData();

                ItemMstData pdata = new ItemMstData();
                // Without a ProductId, the row keeps a new empty ItemMstData; the base-unit lookup
                // below still reads its BaseData.
                if (item.Attribute("ProductId") != null)
                    pdata = lh.GetProductMstItemMstDataById(item.Attribute("ProductId").Value);
                ddata.Product = pdata;
                if (item.Attribute("Barcode") != null)
                    ddata.Barcode = item.Attribute("Barcode").Value;
                if (item.Attribute("Qty") != null)
                {                    
                    ddata.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                    // PQty is copied from Qty only when the row is loaded. Merges below add to Qty
                    // alone, so a merged row keeps the PQty of the first element in its group.
                    ddata.PQty = ddata.Qty;
                }
                if (item.Attribute("AddlCommissionRate") != null)
                {
                    ddata.AddlCommissionRate = Convert.ToDecimal(item.Attribute("AddlCommissionRate").Value);
                }
                if (item.Attribute("SalesRate") != null)
                {
                    ddata.SalesRate = Convert.ToDecimal(item.Attribute("SalesRate").Value);
                }
                if (item.Attribute("Rate") != null)
                {
                    ddata.Rate = Convert.ToDecimal(item.Attribute("Rate").Value);
                }
                // For SMSalesBill and PurchaseReturnReplacement, PRate is copied from Rate and any
                // PRate attribute is ignored. Rate is read just above, so without a Rate attribute
                // PRate keeps Rate's default.
                if (_menuItemId == Convert.ToInt32(MenuItemId.SMSalesBill) || _menuItemId == Convert.ToInt32(MenuItemId.PurchaseReturnReplacement))
                {
                    ddata.PRate = ddata.Rate;
                }
                else
                {
                    if (item.Attribute("PRate") != null)
                    {
                        ddata.PRate = Convert.ToDecimal(item.Attribute("PRate").Value);
                    }
                }          
                if (item.Attribute("RatioWithVAT") != null)
                {
                    ddata.RatioWithVAT = Convert.ToDecimal(item.Attribute("RatioWithVAT").Value);
                }
                if (item.Attribute("RatioWithoutVAT") != null)
                {
                    ddata.RatioWithoutVAT = Convert.ToDecimal(item.Attribute("RatioWithoutVAT").Value);
                }
                if (item.Attribute("CurrencyId") != null)
                {
                    ddata.CurrencyId = Convert.ToInt64(item.Attribute("CurrencyId").Value);
                }
                if (item.Attribute("ExchangeRate") != null)
                {
                    ddata.ExchangeRate = Convert.ToDecimal(item.Attribute("ExchangeRate").Value);
                }
                if (item.Attribute("ExpiryDate") != null)
                {
                    ddata.ExpiryDate = Convert.ToDateTime(item.Attribute("ExpiryDate").Value);
                    // The display string is taken from the parsed date, so it is set only when an
                    // ExpiryDate attribute exists.
                    ddata.ExpiryDateString = ddata.ExpiryDateAsddMMyyyy;
                }
                if (item.Attribute("MRP") != null)
                {
                    ddata.MRP = Convert.ToDecimal(item.Attribute("MRP").Value);
                }
                if (item.Attribute("MarginRate") != null)
                {
                    ddata.MarginPercentage = Convert.ToDecimal(item.Attribute("MarginRate").Value);
                }
                if (item.Attribute("SDiscRate") != null)
                {
                    ddata.SaleDiscPercentage = Convert.ToDecimal(item.Attribute("SDiscRate").Value);
                }
                if (item.Attribute("ConsignmentNo") != null)
                    ddata.ConsignmentNo = item.Attribute("ConsignmentNo").Value;
                if (item.Attribute("PartNo2") != null)
                    ddata.PartNo2 = item.Attribute("PartNo2").Value;
                if (item.Attribute("ColorId") != null)
                    ddata.Color = lh.GetCommonMstData(item.Attribute("ColorId").Value);
                if (item.Attribute("SizeId") != null)
                    ddata.Size = lh.GetCommonMstData(item.Attribute("SizeId").Value);
                if (item.Attribute("BrandId") != null)
                    ddata.Brand = lh.GetCommonMstData(item.Attribute("BrandId").Value);
                if (item.Attribute("CategoryId") != null)
                    ddata.Category = lh.GetCommonMstData(item.Attribute("CategoryId").Value);
                if (item.Attribute("SubCategoryId") != null)
                    ddata.SubCategory = lh.GetCommonMstData(item.Attribute("SubCategoryId").Value);
                if (item.Attribute("TypeId") != null)
                    ddata.Type = lh.GetCommonMstData(item.Attribute("TypeId").Value);
                if (item.Attribute("SubTypeId") != null)
                    ddata.SubType = lh.GetCommonMstData(item.Attribute("SubTypeId").Value);
                if (item.Attribute("StyleId") != null)
                    ddata.Style = lh.GetCommonMstData(item.Attribute("StyleId").Value);
                if (item.Attribute("VariantId") != null)
                    ddata.Variant = lh.GetCommonMstData(item.Attribute("VariantId").Value);
                if (item.Attribute("RackId") != null)
                    ddata.Rack = lh.GetCommonMstData(item.Attribute("RackId").Value);
                if (item.Attribute("StyleNo") != null)
                    ddata.StyleNo = item.Attribute("StyleNo").Value;
                if (item.Attribute("UPLUG") != null)
                    ddata.UPLUG = Convert.ToInt32(item.Attribute("UPLUG").Value);
                if (item.Attribute("SchemeQty") != null)
                {
                    ddata.SchemeQty = Convert.ToDecimal(item.Attribute("SchemeQty").Value);
                }
                if (item.Attribute("SchemeDiscRate") != null)
                {
                    ddata.SchemeDiscRate = Convert.ToDecimal(item.Attribute("SchemeDiscRate").Value);
                }

                // Gets the product's base-unit data so that its serial-number flag can choose
                // which merge key applies.
                MstBaseUnitData mdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(ddata.Product.BaseData.Id);
                // With SM, Garments or Footwear enabled and the barcode validation passing for the
                // serial-number flag, the key also includes the expiry day, sale discount and
                // margin. So two batches that differ only in expiry stay as separate rows, while
                // the shorter key below would merge them.
                if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(mdata.IsSerialNoProduct))
                {
                    // Barcode and StyleNo compare without regard to case, and ExpiryDate compares
                    // by date only. For example, elements with barcode "ab1" and "AB1", equal ids
                    // and rates, and quantities 2 and 3 become one row with Qty 5 and PQty 2.
                    List<DuplicateBarcodeData> dlist = _duplicateBarcodeDataSource.Where(x => x.Barcode.ToLower().Equals(ddata.Barcode.ToLower()) && x.Product.Id.Equals(ddata.Product.Id) && x.Color.Id.Equals(ddata.Color.Id) && x.Size.Id.Equals(ddata.Size.Id) && x.PRate.Equals(ddata.PRate) && x.SalesRate.Equals(ddata.SalesRate) && x.MRP.Equals(ddata.MRP) && x.ExpiryDate.Date.Equals(ddata.ExpiryDate.Date) && x.SaleDiscPercentage.Equals(ddata.SaleDiscPercentage) && x.MarginPercentage.Equals(ddata.MarginPercentage) && x.Rack.Id.Equals(ddata.Rack.Id) && x.StyleNo.ToLower().Equals(ddata.StyleNo.ToLower()) && x.UPLUG.Equals(ddata.UPLUG)).ToList();
                    if (dlist != null && dlist.Count > 0)
                    {
                        // Only the first match is updated, and the new row is discarded, so its
                        // other values such as Rate are lost after the merge.
                        dlist[0].Qty = dlist[0].Qty + ddata.Qty;

                    }
                    else
                    {
                        _duplicateBarcodeDataSource.Add(ddata);
                    }
                }
                else
                {
                    // Fallback key without expiry, discount and margin: same barcode ignoring
                    // case, product, colour, size, purchase and sales rate, MRP, rack, StyleNo
                    // ignoring case and UPLUG.
                    List<DuplicateBarcodeData> dlist = _duplicateBarcodeDataSource.Where(x => x.Barcode.ToLower().Equals(ddata.Barcode.ToLower()) && x.Product.Id.Equals(ddata.Product.Id) && x.Color.Id.Equals(ddata.Color.Id) && x.Size.Id.Equals(ddata.Size.Id) && x.PRate.Equals(ddata.PRate) && x.SalesRate.Equals(ddata.SalesRate) && x.MRP.Equals(ddata.MRP) && x.Rack.Id.Equals(ddata.Rack.Id) && x.StyleNo.ToLower().Equals(ddata.StyleNo.ToLower()) && x.UPLUG.Equals(ddata.UPLUG)).ToList();
                    if (dlist != null && dlist.Count > 0)
                    {
                        dlist[0].Qty = dlist[0].Qty + ddata.Qty;

                    }
                    else
                    {
                        _duplicateBarcodeDataSource.Add(ddata);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when a row's select checkbox loads. It focuses the checkbox and flips it if the
        /// mouse is over it, then makes row 0 the only highlighted row when the current item is the
        /// first row.
        /// </summary>
        private void dgtSelect_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.CheckBox cb = sender as System.Windows.Controls.CheckBox;
            cb.Focus();
            // The toggle happens only under the mouse, so a checkbox that loads while the pointer
            // is elsewhere keeps its value.
            if (cb.IsMouseOver && cb.IsChecked != true)
            {
                cb.IsChecked = true;
            }
            else if (cb.IsMouseOver && cb.IsChecked == true)
            {
                cb.IsChecked = false;
            }
            if (dgBody != null && _duplicateBarcodeDataSource != null && _duplicateBarcodeDataSource.Count > 0)
            {
                if ((dgBody.CurrentItem as DuplicateBarcodeData) == _duplicateBarcodeDataSource[0])
                {
                    System.Windows.Controls.DataGridRow row = DataGridHelper.GetRow(dgBody, 0);
                    if (row != null)
                    {
                        row.IsSelected = true;                       
                    }
                    foreach (DuplicateBarcodeData bill in _duplicateBarcodeDataSource)
                    {
                        // Compared by reference against the first row, so the loop clears
                        // highlighting on every other row.
                        if (bill!= _duplicateBarcodeDataSource[0])
                        {
                            System.Windows.Controls.DataGridRow row1 = DataGridHelper.GetRow(dgBody, _duplicateBarcodeDataSource.IndexOf(bill));
                            if (row1 != null)
                            {
                                row1.IsSelected = false;                                
                            }
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Keeps at most one row chosen: when this checkbox's row has Select set, every other row's
        /// Select is cleared.
        /// </summary>
        private void dgtSelect_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.CheckBox cb = sender as System.Windows.Controls.CheckBox;
            if (cb != null)
            {
                DuplicateBarcodeData ddata = cb.DataContext as DuplicateBarcodeData;
                if (ddata != null)
                {
                    // Acts only when the row's Select flag is already true, so a Checked event
                    // that arrives before the flag is set changes nothing.
                    if (ddata.Select)
                    {
                        // Equals here is the row type's own Equals; the other rows' flags are
                        // cleared without touching this one.
                        List<DuplicateBarcodeData> dlist = _duplicateBarcodeDataSource.Where(x => !x.Equals(ddata)).ToList();
                        if (dlist != null && dlist.Count > 0)
                        {
                            foreach (DuplicateBarcodeData pdata in dlist)
                            {
                                pdata.Select = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the grid gets focus, highlights the current item's row and clears highlighting from
        /// all other rows, so the highlighted row that btnOk_Click reads follows keyboard focus.
        /// </summary>
        private void dgBody_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((dgBody != null) && _duplicateBarcodeDataSource != null && _duplicateBarcodeDataSource.Count > 0)
            {                
                if (dgBody != null && dgBody.CurrentItem != null)
                {
                    DuplicateBarcodeData ddata = dgBody.CurrentItem as DuplicateBarcodeData;
                    if (ddata != null)
                    {
                        // The check only guards the upper bound; rows whose GetRow result is null
                        // are left as they are.
                        int indx = _duplicateBarcodeDataSource.IndexOf(ddata);
                        if (indx < _duplicateBarcodeDataSource.Count)
                        {
                            System.Windows.Controls.DataGridRow row = DataGridHelper.GetRow(dgBody, indx);
                            if (row != null)
                            {
                                row.IsSelected = true;
                            }
                            foreach (DuplicateBarcodeData bill in _duplicateBarcodeDataSource)
                            {
                                if (bill != ddata)
                                {
                                    System.Windows.Controls.DataGridRow row1 = DataGridHelper.GetRow(dgBody, _duplicateBarcodeDataSource.IndexOf(bill));
                                    if (row1 != null)
                                    {
                                        row1.IsSelected = false;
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
