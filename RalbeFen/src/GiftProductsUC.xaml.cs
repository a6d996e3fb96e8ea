/*
 * A WPF dialog control that lists the gift products earned under a quantity-based scheme on one
 * retail sales invoice line, lets the user tick the gifts to take, and collects barcodes for the
 * products that need them. The constructor fills the grid in one of two ways: it copies the
 * quantity-based rows from the collection it is given or, when that collection is empty, it asks
 * the database for the line's scheme and turns each matching rule into one row per gifted unit. A
 * scanned barcode goes through a duplicate check and a stock lookup that maps it to a product id.
 * It then lands on the first matching row that still has no barcode. Pressing OK runs the barcode
 * and quantity validation, and only when that passes does it set validClick and close the hosting
 * window, leaving _giftDataSource and validClick as the public results.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using GarlaRex.ControlFactory;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for GiftProductsUC.xaml
    /// </summary>
    public partial class GiftProductsUC : UserControl
    {
        /// <summary>
        /// Window that hosts this control; it is created at the end of the constructor with OK and
        /// Cancel buttons, and its OK button is wired to btnOk_Click.
        /// </summary>
        public CustomWindow cwin;
        DataConnHelper dch = null;
        RetailSalesInvoicesViewModel _viewModel = null;
        RetailSalesInvoicesBodyData _bodyData = null;
        ListHelper lh = null;
        MSGHelper msh = new MSGHelper();
        /// <summary>
        /// Becomes true only when OK passes BarcodeValidation; a failed check sets it back to
        /// false.
        /// </summary>
        public bool validClick = false;
        GiftProductsBodyData giftData = null;
        /// <summary>
        /// Rows shown in dgBody; always a fresh collection built in the constructor, never the
        /// collection passed in.
        /// </summary>
        public ObservableCollection<GiftProductsBodyData> _giftDataSource = null;
        /// <summary>
        /// The grid is bound to the still empty _giftDataSource before GetProductsofSelectedScheme
        /// fills it, so each added row reaches the grid through the observable collection's change
        /// notifications. data must carry the Scheme, Product, brand and category used by the
        /// lookups, and viewModel supplies the header branch, location and storage bin used for
        /// barcode scans.
        /// </summary>
        public GiftProductsUC(RetailSalesInvoicesViewModel viewModel, RetailSalesInvoicesBodyData data, ObservableCollection<GiftProductsBodyData> dataSource)
        {
            InitializeComponent();
            dch = new DataConnHelper();
            _viewModel = viewModel;
            lh = new ListHelper();
            giftData = new GiftProductsBodyData();           
            _giftDataSource = new ObservableCollection<GiftProductsBodyData>();
            _bodyData = data;
            wpHeader.DataContext = giftData;
            dgBody.ItemsSource = _giftDataSource;
            GetProductsofSelectedScheme(dataSource, data);
            // The window is created only after the grid has its rows, with a fixed size of 800 by
            // 400.
            cwin = new CustomWindow(this, "OK", "Cancel", "Schemes", true);
            cwin.Width = 800;
            cwin.Height = 400;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            dgBody.LoadingRow += dgBody_LoadingRow;
            DataGridCheckBoxColumnsContextMenuMechanismForBody();
        }

        /// <summary>
        /// Replaces the Select column's header with a TextBlock that carries a context menu, so
        /// right-clicking the header offers Check All and Uncheck All for every row in the grid.
        /// </summary>
        private void DataGridCheckBoxColumnsContextMenuMechanismForBody()
        {
            MenuItem cmDG_SelectUncheckAll = new MenuItem { Header = "Uncheck All" };
            cmDG_SelectUncheckAll.Click += new RoutedEventHandler(cmSelectUncheckAll_Click);
            MenuItem cmDG_SelectCheckAll = new MenuItem { Header = "Check All" };
            cmDG_SelectCheckAll.Click += new RoutedEventHandler(cmSelectCheckAll_Click);
            ContextMenu cmCheckBoxDG = new ContextMenu();
            cmCheckBoxDG.Items.Add(cmDG_SelectCheckAll);
            cmCheckBoxDG.Items.Add(cmDG_SelectUncheckAll);
            TextBlock txtSelectInDg = new TextBlock { Text = "Select" };
            txtSelectInDg.Margin = new Thickness(20, 0, 0, 0);
            txtSelectInDg.ContextMenu = cmCheckBoxDG;
            dgtcSelect.Header = txtSelectInDg;
            cmCheckBoxDG.Background = new SolidColorBrush(Colors.LightYellow);
        }
        private void cmSelectCheckAll_Click(object sender, RoutedEventArgs e)
        {
            // Select is lazy, so ToList is what forces the lambda to run and set Select to 1 on
            // each row; the resulting list itself is discarded.
            _giftDataSource.Select(x=>{ x.Select = 1; return x;}).ToList();
        }
        private void cmSelectUncheckAll_Click(object sender, RoutedEventArgs e)
        {
            // Same forced enumeration as Check All, setting Select to 0 on each row.
            _giftDataSource.Select(x => { x.Select = 0; return x; }).ToList();
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // On failure the window stays open, so the user can still scan the missing barcodes
            // and press OK again.
            if(BarcodeValidation())
            {
                validClick = true;
                cwin.Close();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Enter Barcodes for Barcode Products");
                validClick = false;
            }
        }
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows 1 and the tenth shows 10.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void GetProductsofSelectedScheme(ObservableCollection<GiftProductsBodyData> dataSource, RetailSalesInvoicesBodyData siBodyData)
        {
            // When the caller passes rows, they are copied instead of querying the database; only
            // rows with QtyBased 1 are kept, and Unit is set from the product's base unit rather
            // than copied.
            if (dataSource.Count > 0)
            {
                foreach (GiftProductsBodyData dsData in dataSource)
                {
                    // Each kept row is copied into a new object, so ticking or barcoding here
                    // changes the copies and not the caller's row objects.
                    GiftProductsBodyData giftData = new GiftProductsBodyData();
                    if (dsData.QtyBased == 1)
                    {
                        giftData.Select = dsData.Select;
                        giftData.Barcode = dsData.Barcode;
                        giftData.Product = dsData.Product;
                        giftData.QtyBased = 1;
                        giftData.Unit = giftData.Product.BaseUnit;
                        giftData.Qty = dsData.Qty;
                        giftData.Brand = dsData.Brand;
                        giftData.Category = dsData.Category;
                        _giftDataSource.Add(giftData);
                    }
                }
            }
            else
            {
                // The request is a Scheme element holding one SchemeData element with the invoice
                // line's scheme id, sent to FSP_GetSchemeById under the SchemeRetail transaction
                // type.
                XElement xel = new XElement("Scheme",
                                 new XElement("SchemeData",
                                    new XAttribute("SchemeId", siBodyData.Scheme.Id)
                                    ));
                string result = dch.GetResultFromDataBase(SPName.FSP_GetSchemeById.ToString(), xel, TransType.SchemeRetail.ToString());
                // An empty result leaves the grid empty.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xelement = XElement.Parse(result);
                    // Each top-level element is a scheme rule; only rules marked QtyBased 1 are
                    // used, and ApplicableCriteria picks which id of the invoice line to match.
                    // The rows passed on are the grandchildren of the rule element, whatever their
                    // names, and a rule with any other criteria adds nothing.
                    foreach (XElement xe in xelement.Elements())
                    {
                        if (xe.Attribute("QtyBased") != null && xe.Attribute("QtyBased").Value == "1")
                        {
                            if (xe.Attribute("ApplicableCriteria") != null && xe.Attribute("ApplicableCriteria").Value == "Product")
                                ProductWiseApplicableQtySchemes(xe.Elements().Elements<XElement>().ToList(), siBodyData);
                            else if (xe.Attribute("ApplicableCriteria") != null && xe.Attribute("ApplicableCriteria").Value == "Product Brand")
                                ProductBrandWiseApplicableQtySchemes(xe.Elements().Elements<XElement>().ToList(), siBodyData);
                            else if (xe.Attribute("ApplicableCriteria") != null && xe.Attribute("ApplicableCriteria").Value == "Product Category")
                                ProductCategoryWiseApplicableQtySchemes(xe.Elements().Elements<XElement>().ToList(), siBodyData);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Keeps the rows whose ItemId equals the line product's id and whose ApplicableQty is at
        /// most the line Qty, then adds their gifts. The parent id is tried only when no row names
        /// the product itself; if some rows do but none meets the quantity, nothing is added. For
        /// example, rows with ApplicableQty 5 and 10 against a line Qty of 7 add only the first
        /// row's gifts.
        /// </summary>
        private void ProductWiseApplicableQtySchemes(List<XElement> qtyBasedList, RetailSalesInvoicesBodyData siBodyData)
        {
            if (qtyBasedList != null && qtyBasedList.Count > 0)
            {
                List<XElement> filteredList = qtyBasedList.Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(siBodyData.Product.BaseData.Id.ToString())).ToList();
                if (filteredList != null && filteredList.Count > 0)
                {
                    // The comparison is inclusive: ApplicableQty 5 qualifies at Qty 5 but not at
                    // Qty 4.99.
                    List<XElement> validList = filteredList.Where(x => Convert.ToDecimal(x.Attribute("ApplicableQty").Value) <= siBodyData.Qty).ToList();
                    if (validList != null && validList.Count > 0)
                    {
                        SchemeProductsAddingToBody(validList, siBodyData);
                    }
                }
                else
                {
                    List<XElement> filteredParentList = qtyBasedList.Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(siBodyData.Product.BaseData.ParentId.ToString())).ToList();
                    if (filteredParentList != null && filteredParentList.Count > 0)
                    {
                        List<XElement> validList = filteredParentList.Where(x => Convert.ToDecimal(x.Attribute("ApplicableQty").Value) <= siBodyData.Qty).ToList();
                        if (validList != null && validList.Count > 0)
                        {
                            SchemeProductsAddingToBody(validList, siBodyData);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same matching as ProductWiseApplicableQtySchemes, but against the line's ProductBrand
        /// id, falling back to the brand's ParentId only when no row names the brand.
        /// </summary>
        private void ProductBrandWiseApplicableQtySchemes(List<XElement> qtyBasedList, RetailSalesInvoicesBodyData siBodyData)
        {
            if (qtyBasedList != null && qtyBasedList.Count > 0)
            {
                List<XElement> filteredList = qtyBasedList.Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(siBodyData.ProductBrand.Id.ToString())).ToList();
                if (filteredList != null && filteredList.Count > 0)
                {
                    List<XElement> validList = filteredList.Where(x => Convert.ToDecimal(x.Attribute("ApplicableQty").Value) <= siBodyData.Qty).ToList();
                    if (validList != null && validList.Count > 0)
                    {
                        SchemeProductsAddingToBody(validList, siBodyData);
                    }
                }
                else
                {
                    List<XElement> filteredParentList = qtyBasedList.Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(siBodyData.ProductBrand.ParentId.ToString())).ToList();
                    if (filteredParentList != null && filteredParentList.Count > 0)
                    {
                        List<XElement> validList = filteredParentList.Where(x => Convert.ToDecimal(x.Attribute("ApplicableQty").Value) <= siBodyData.Qty).ToList();
                        if (validList != null && validList.Count > 0)
                        {
                            SchemeProductsAddingToBody(validList, siBodyData);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same matching as ProductWiseApplicableQtySchemes, but against the line's ProductCategory
        /// id, falling back to the category's ParentId only when no row names the category.
        /// </summary>
        private void ProductCategoryWiseApplicableQtySchemes(List<XElement> qtyBasedList, RetailSalesInvoicesBodyData siBodyData)
        {
            if (qtyBasedList != null && qtyBasedList.Count > 0)
            {
                List<XElement> filteredList = qtyBasedList.Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(siBodyData.ProductCategory.Id.ToString())).ToList();
                if (filteredList != null && filteredList.Count > 0)
                {
                    List<XElement> validList = filteredList.Where(x => Convert.ToDecimal(x.Attribute("ApplicableQty").Value) <= siBodyData.Qty).ToList();
                    if (validList != null && validList.Count > 0)
                    {
                        SchemeProductsAddingToBody(validList, siBodyData);
                    }
                }
                else
                {
                    List<XElement> filteredParentList = qtyBasedList.Where(x => x.Attribute("ItemId") != null && x.Attribute("ItemId").Value.Equals(siBodyData.ProductCategory.ParentId.ToString())).ToList();
                    if (filteredParentList != null && filteredParentList.Count > 0)
                    {
                        List<XElement> validList = filteredParentList.Where(x => Convert.ToDecimal(x.Attribute("ApplicableQty").Value) <= siBodyData.Qty).ToList();
                        if (validList != null && validList.Count > 0)
                        {
                            SchemeProductsAddingToBody(validList, siBodyData);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Each qualifying rule becomes Qty rows of one unit each, so a rule with Qty 3 adds three
        /// rows with Qty 1, and each unit can then receive its own scanned barcode. Select is not
        /// set here, so the new rows keep the default value of GiftProductsBodyData.
        /// </summary>
        private void SchemeProductsAddingToBody(List<XElement> validList, RetailSalesInvoicesBodyData siBodyData)
        {
            if (validList != null && validList.Count > 0)
            {
                foreach (XElement xe2 in validList)
                {
                    // SameProduct 1 gifts more of the invoice line's own product, reusing the
                    // line's brand and category.
                    if (Convert.ToInt32(xe2.Attribute("SameProduct").Value) == 1)
                    {
                        decimal tempQty = Convert.ToDecimal(xe2.Attribute("Qty").Value);
                        if (tempQty > 0)
                        {
                            // tq counts in whole steps against a decimal, so a fractional Qty
                            // rounds up: 2.5 gives rows at tq 0, 1 and 2.
                            for (int tq = 0; tq < tempQty; tq++)
                            {
                                GiftProductsBodyData bodyData = new GiftProductsBodyData();
                                bodyData.Product = siBodyData.Product;
                                bodyData.Unit = bodyData.Product.BaseUnit;
                                bodyData.Qty = 1; bodyData.QtyBased = 1;
                                bodyData.Brand = siBodyData.ProductBrand;
                                bodyData.Category = siBodyData.ProductCategory;
                                _giftDataSource.Add(bodyData);
                            }
                        }

                    }
                    else
                    {
                        // Otherwise the gift is the product named by OtherProductId, loaded
                        // through the list helper, with its brand and category taken from that
                        // product's attributes.
                        decimal tempQty = Convert.ToDecimal(xe2.Attribute("Qty").Value);
                        if (tempQty > 0)
                        {
                            for (int tq = 0; tq < tempQty; tq++)
                            {
                                GiftProductsBodyData bodyData = new GiftProductsBodyData();
                                bodyData.Product = lh.GetItemMstData(xe2.Attribute("OtherProductId").Value);
                                bodyData.Unit = bodyData.Product.BaseUnit;
                                bodyData.Qty = 1; bodyData.QtyBased = 1;
                                bodyData.Brand = bodyData.Product.AttributesData.Brand;
                                bodyData.Category = bodyData.Product.AttributesData.Category;
                                _giftDataSource.Add(bodyData);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Enter or Tab submits the scanned barcode. Nothing happens until the text box is
        /// non-empty and the header has a branch with a positive id. The order is duplicate check,
        /// then stock lookup, then assignment to a gift row.
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                if (!string.IsNullOrEmpty(txtBarcode.Text) && _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.BaseData.Id > 0)
                {                   
                    // CheckSameBarcodeExist returns true when no row holds the barcode yet, so
                    // this branch is the new-barcode path.
                    if (CheckSameBarcodeExist(txtBarcode.Text))
                    {
                        long productId = GettingValuesOfTheEnteredBarcode(txtBarcode.Text);
                        // A product id of 0 also covers a missing storage bin; in that case
                        // GettingValuesOfTheEnteredBarcode has already shown its own message
                        // before this one.
                        if (productId > 0)
                        {
                            AddingBarcodeToBodyProduct(productId, txtBarcode.Text);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "There is no product in the body with this barcode");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Barcode Already Scanned");                        
                    }
                }
            }
        }
        private bool CheckScannedBarcodeAlreadyinMainBody()
        {
            List<RetailSalesInvoicesBodyData> validList = _viewModel._bodyDataSource.Where(x => x.Barcode.Equals(txtBarcode.Text)).ToList();
            if (validList != null && validList.Count > 0)
            {                
            }
            return true;
        }
        /// <summary>
        /// Gives the barcode to the first row that meets three conditions: its product id matches,
        /// its barcode type is IgnoreSerialNo, CreateForAll or CreateForAllnScanNBarcode, and its
        /// Barcode is still empty. The break keeps one scan to one row, so with two identical gift
        /// rows the first scan fills row one and the second fills row two.
        /// </summary>
        private void AddingBarcodeToBodyProduct(long productId, string barcodeString)
        {
            if (_giftDataSource != null && _giftDataSource.Count > 0)
            {
                bool flag = false;
                foreach (GiftProductsBodyData bodyData in _giftDataSource)
                {
                    // Rows of any other barcode type never receive a scanned barcode.
                    if (bodyData.Product.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.IgnoreSerialNo)) || bodyData.Product.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.CreateForAll))
                                                                               || bodyData.Product.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.CreateForAllnScanNBarcode)))
                    {
                        if (bodyData.Product.BaseData.Id.Equals(productId) && string.IsNullOrEmpty(bodyData.Barcode))
                        {
                            bodyData.Barcode = barcodeString;
                            flag = true;
                            break;
                        }
                    }
                }
                if (!flag)
                {
                    msh.MessageBox(MessageType.Information, "There is no product in the body with this barcode");
                }
                // The text box is cleared whether or not a row took the barcode, ready for the
                // next scan; when the grid has no rows, the text is left as typed.
                txtBarcode.Text = string.Empty;
            }
        }
        /// <summary>
        /// Resolves a barcode to a product id through the stock procedure for the header's
        /// location, storage bin and branch. It returns 0 when the text is empty, no storage bin is
        /// chosen, or nothing is found.
        /// </summary>
        private long GettingValuesOfTheEnteredBarcode(string barcodeString)
        {
            long productId = 0;
            if (!string.IsNullOrEmpty(barcodeString))
            {
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    XElement xelement = new XElement("ReportData",
                                            new XElement("Options",
                                                            new XAttribute("LocationId", _viewModel._headerData.Location.Id),
                                                            new XAttribute("StorageBinId", _viewModel._headerData.StorageBin.Id),
                                                            new XAttribute("BarcodeString", barcodeString),
                                                            new XAttribute("BranchId", _viewModel._headerData.Branch.BaseData.Id)));
                    // A null or empty result leaves productId at 0.
                    string result = dch.GetResultFromDataBase(SPName.FSP_GetItemStockMasterBarcodeRetail.ToString(), xelement, TransType.Report.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement xml = XElement.Parse(result);
                        List<XElement> filteredList = xml.Elements().ToList();
                        if (filteredList != null && filteredList.Count > 0)
                        {
                            // If several elements come back, only the first one's ProductId is
                            // used.
                            productId = Convert.ToInt64(filteredList[0].Attribute("ProductId").Value);
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Storage Bin in the Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Barcode should not be empty.");
            }
            return productId;
        }
        /// <summary>
        /// Returns false when an IgnoreSerialNo row already holds the same barcode, and true
        /// otherwise, including for an empty grid, so true means the barcode may still be assigned.
        /// </summary>
        public bool CheckSameBarcodeExist(string barCode)
        {
            if (_giftDataSource != null && _giftDataSource.Count > 0)
            {
                foreach (GiftProductsBodyData pdtbodydata in _giftDataSource)
                {
                    // Duplicate checking is limited to IgnoreSerialNo products. A row with a null
                    // Barcode never matches.
                    if (pdtbodydata.Product.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.IgnoreSerialNo)))
                    {
                        if (string.Equals(pdtbodydata.Barcode, barCode))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
        }
        private void DataGridRNo_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }
        /// <summary>
        /// Succeeds only when the grid has rows and every ticked row passes. Ticked rows whose
        /// product takes barcodes need a barcode and a Qty of at least 1, other ticked rows need a
        /// Qty of at least 1, and unticked rows always pass. An empty grid returns false, so OK
        /// then shows the barcode message and keeps the window open.
        /// </summary>
        public bool BarcodeValidation()
        {
            bool valid = false;
            if (_giftDataSource != null && _giftDataSource.Count > 0)
            {
                foreach (GiftProductsBodyData bodyData in _giftDataSource)
                {
                    if (bodyData.Select == 1)
                    {
                        if (bodyData.Product.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.IgnoreSerialNo)) || bodyData.Product.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.CreateForAll))
                                                                               || bodyData.Product.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.CreateForAllnScanNBarcode)))
                        {
                            if (string.IsNullOrEmpty(bodyData.Barcode) || bodyData.Qty<1)
                            {
                                // The first failing ticked row ends the check at once, whatever
                                // rows follow it.
                                return false;
                            }
                            else
                            {
                                valid = true;
                            }
                        }
                        else
                        {
                            if (bodyData.Qty < 1)
                            {
                                return false;
                            }
                            else
                            {
                                valid = true;
                            }
                        }
                    }
                    else
                    {
                        valid = true;
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// Opens the available-schemes view for this invoice line with the header branch and date,
        /// passing a list that holds QtyBased. ShowDialog blocks until that view is closed, and the
        /// gift rows here are left unchanged.
        /// </summary>
        private void btnViewSchemes_Click(object sender, RoutedEventArgs e)
        {
            List<string> validList = new List<string>();
            validList.Add("QtyBased");
            AvailableSchemesonProductRetailUC usc = new AvailableSchemesonProductRetailUC(_viewModel._headerData.Branch.BaseData.Id, _viewModel._headerData.Date, _bodyData, validList);
            usc.cwin.ShowDialog();
        }
    }
}
