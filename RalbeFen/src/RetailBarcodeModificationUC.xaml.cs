/*
 * A WPF user control for finding retail barcodes by a text pattern, listing the matches in a grid,
 * and then changing a chosen barcode or its product attributes through one stored procedure. A
 * one-letter match mode is kept as the content of btnBarcode and is set from a right-click menu or
 * a list view. The Find handler turns the search text into a pattern with % markers, sends it as
 * XML under the Load transaction, and turns each returned element into a row of the view model's
 * collection, which is the grid's source. The two modify dialogs write their edits into the shared
 * _modifyBarcodeData. The handlers then send that data under the Update or ModifyBarcode
 * transaction and clear the screen on success.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using RalbeFen.Tools;
using System.ComponentModel;
#endregion
namespace RalbeFen
{
    public partial class RetailBarcodeModificationUC : UserControl
    {
        /// <summary>
        /// Holds the header search data (_modifyBarcodeData) and the grid's row collection
        /// (_modifyBarcodeDataSorce). The modify dialogs get this same instance, and the click
        /// handlers read back the values those dialogs leave in _modifyBarcodeData.
        /// </summary>
        private RalbeFen.Tools.BarcodeModificationViewModel _viewModel;
        /// <summary>
        /// dch runs the stored procedure calls, lh turns numeric ids into master objects, and msh
        /// shows the message boxes.
        /// </summary>
        DataConnHelper dch; ListHelper lh; MSGHelper msh;

        /// <summary>
        /// Constructor of RetailBarcodeModificationUC class
        /// </summary>
        public RetailBarcodeModificationUC()
        {
            InitializeComponent();
            _viewModel = new RalbeFen.Tools.BarcodeModificationViewModel();
            // The header panel is bound to _modifyBarcodeData, so the typed search text reaches
            // HBarcode, which btnFind_Click checks and uses.
            wpBarcodeHeader.DataContext = _viewModel._modifyBarcodeData;
            dch = new DataConnHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            // Gives each grid row a visible running number.
            dgBody.LoadingRow += dgBody_LoadingRow;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is headed "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Find button clicked: searches barcodes using the selected match mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFind_Click(object sender, RoutedEventArgs e)
        {
            // Empty search text only shows an error, and no query is made.
            if (!string.IsNullOrEmpty(_viewModel._modifyBarcodeData.HBarcode))
            {
                // Convert.ToChar needs the content to be exactly one character. The three menu
                // handlers and ListView_SelectionChanged each set a single letter.
                char ch = Convert.ToChar(btnBarcode.Content);
                // With search text "123", mode C gives "%123%", S gives "123%" and E gives "%123".
                // Any other letter matches no case, so nothing is searched.
                switch (ch)
                {
                    case 'C':
                        _viewModel._modifyBarcodeData.Barcode = "%" + _viewModel._modifyBarcodeData.HBarcode + "%";
                        // The pattern is stored in Barcode as well as being passed on to the
                        // search.
                        GetDataWhenFindClick(_viewModel._modifyBarcodeData.Barcode);
                        break;
                    case 'S':
                        _viewModel._modifyBarcodeData.Barcode = _viewModel._modifyBarcodeData.HBarcode + "%";
                        GetDataWhenFindClick(_viewModel._modifyBarcodeData.Barcode);
                        break;
                    case 'E':
                        _viewModel._modifyBarcodeData.Barcode = "%" + _viewModel._modifyBarcodeData.HBarcode;
                        GetDataWhenFindClick(_viewModel._modifyBarcodeData.Barcode);
                        break;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Enter The Text To Find");
            }
        }

        /// <summary>
        /// Builds the filter element for the given barcode
        /// </summary>
        /// <param name="barcode">string</param>
        /// <returns>XElement</returns>
        public XElement GetReportFilterXElement(string barcode)
        {
            // For the pattern "%123%" this yields <Barcode><BarcodeData Barcode="%123%"
            // /></Barcode>.
            XElement xParent = new XElement("Barcode");
            XElement xmlChild1 = new XElement("BarcodeData", new XAttribute("Barcode", barcode));
            xParent.Add(xmlChild1);
            return xParent;
        }

        /// <summary>
        /// Loads the details of the barcodes matching the given pattern
        /// </summary>
        private void GetDataWhenFindClick(string barcode)
        {
            if (!string.IsNullOrEmpty(_viewModel._modifyBarcodeData.HBarcode))
            {
                // The grid is pointed at the collection and the collection is cleared first, so
                // earlier results disappear even when the new query returns nothing.
                dgBody.ItemsSource = _viewModel._modifyBarcodeDataSorce;
                _viewModel._modifyBarcodeDataSorce.Clear();
                XElement xParentBarcode = GetReportFilterXElement(barcode);
                string strResultFromDataBase;
                // The Load transaction returns the matching barcodes as an XML string, or an empty
                // string when none match.
                strResultFromDataBase = dch.GetResultFromDataBase(SPName.USP_BARCODEMODIFICATION.ToString(), xParentBarcode, TransType.Load.ToString());
                if (!string.IsNullOrEmpty(strResultFromDataBase))
                {
                    XElement xmlResult = XElement.Parse(strResultFromDataBase);
                    // Each child element of the result root becomes one grid row. An attribute
                    // that is missing leaves that property at its default.
                    foreach (XElement node in xmlResult.Elements())
                    {
                        BarcodeModificationWindowData _modifyBarcodeDataSorce = new BarcodeModificationWindowData();
                        if (node.Attribute("Barcode") != null)
                            _modifyBarcodeDataSorce.Barcode = node.Attribute("Barcode").Value;
                        if (node.Attribute("Branch") != null)
                            _modifyBarcodeDataSorce.Branch = node.Attribute("Branch").Value;
                        if (node.Attribute("Location") != null)
                            _modifyBarcodeDataSorce.Location = node.Attribute("Location").Value;
                        // Id attributes are parsed as long and resolved through lh into master
                        // objects. A value that is not numeric throws here and stops the loop.
                        if (node.Attribute("BinId") != null)
                            _modifyBarcodeDataSorce.Bin = lh.GetCommonMstData(Convert.ToInt64(node.Attribute("BinId").Value));
                        if (node.Attribute("ProductId") != null)
                            _modifyBarcodeDataSorce.Product = lh.GetItemMstData(Convert.ToInt64(node.Attribute("ProductId").Value));
                        if (node.Attribute("BrandId") != null)
                            _modifyBarcodeDataSorce.Brand = lh.GetCommonMstData(Convert.ToInt64(node.Attribute("BrandId").Value));
                        if (node.Attribute("CategoryId") != null)
                            _modifyBarcodeDataSorce.Category = lh.GetCommonMstData(Convert.ToInt64(node.Attribute("CategoryId").Value));
                        if (node.Attribute("SubCategoryId") != null)
                            _modifyBarcodeDataSorce.SubCategory = lh.GetCommonMstData(Convert.ToInt64(node.Attribute("SubCategoryId").Value));
                        if (node.Attribute("TypeId") != null)
                            _modifyBarcodeDataSorce.Type = lh.GetCommonMstData(Convert.ToInt64(node.Attribute("TypeId").Value));
                        if (node.Attribute("SubTypeId") != null)
                            _modifyBarcodeDataSorce.SubType = lh.GetCommonMstData(Convert.ToInt64(node.Attribute("SubTypeId").Value));
                        if (node.Attribute("StyleId") != null)
                            _modifyBarcodeDataSorce.Style = lh.GetCommonMstData(Convert.ToInt64(node.Attribute("StyleId").Value));
                        if (node.Attribute("VariantId") != null)
                            _modifyBarcodeDataSorce.Variant = lh.GetCommonMstData(Convert.ToInt64(node.Attribute("VariantId").Value));
                        if (node.Attribute("ColorId") != null)
                            _modifyBarcodeDataSorce.Color = lh.GetCommonMstData(Convert.ToInt64(node.Attribute("ColorId").Value));
                        if (node.Attribute("SizeId") != null)
                            _modifyBarcodeDataSorce.Size = lh.GetCommonMstData(Convert.ToInt64(node.Attribute("SizeId").Value));
                        if (node.Attribute("StyleNo") != null)
                            _modifyBarcodeDataSorce.StyleNo = node.Attribute("StyleNo").Value;
                        if (node.Attribute("PartNo2") != null)
                            _modifyBarcodeDataSorce.PartNo2 = node.Attribute("PartNo2").Value;
                        // Qty, Rate and MRP are parsed with the current culture's decimal format.
                        if (node.Attribute("Qty") != null)
                            _modifyBarcodeDataSorce.Qty = Convert.ToDecimal(node.Attribute("Qty").Value);
                        if (node.Attribute("Rate") != null)
                            _modifyBarcodeDataSorce.Rate = Convert.ToDecimal(node.Attribute("Rate").Value);
                        if (node.Attribute("MRP") != null)
                            _modifyBarcodeDataSorce.MRP = Convert.ToDecimal(node.Attribute("MRP").Value);
                        _viewModel._modifyBarcodeDataSorce.Add(_modifyBarcodeDataSorce);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Barcode Invalid or Sold.");
                }
            }
        }

        /// <summary>
        /// Modify barcode
        /// </summary>
        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            // The row under the grid's current cell is the one edited. If there is no such row of
            // this type, nothing happens.
            var today = (dgBody.CurrentCell.Item as BarcodeModificationWindowData);
            if (today == null) return;
            // The dialog gets the view model and the row. Its window's OKClicked decides whether
            // anything is saved, and the NewBarcode and ExistingBarcode it leaves in
            // _modifyBarcodeData are sent next.
            ModifyBarcodeUC uc = new RalbeFen.Tools.ModifyBarcodeUC(_viewModel, today);
            if (uc.win.OKClicked)
            {
                XElement xParentRoot = new XElement("Barcode",
               new XElement("BarcodeData", new XAttribute("NewBarcode", _viewModel._modifyBarcodeData.NewBarcode),
                      new XAttribute("ExistingBarcode", _viewModel._modifyBarcodeData.ExistingBarcode)));
                string strResultFromDataBase;
                strResultFromDataBase = dch.GetResultFromDataBase(SPName.USP_BARCODEMODIFICATION.ToString(), xParentRoot, TransType.Update.ToString());
                // The Update result is read as an integer. Zero counts as success and any other
                // value as a clash with an existing barcode; text that is not numeric throws.
                int val = Convert.ToInt32(strResultFromDataBase);
                if (val == 0)
                {
                    string strResultFromDataBase1;
                    // After a successful update, the same XML is sent under
                    // LoadOldBarcodeTransactions. The success message and clearing happen only
                    // when that call returns an empty string; otherwise the screen is left as it
                    // is, with no message.
                    strResultFromDataBase1 = dch.GetResultFromDataBase(SPName.USP_BARCODEMODIFICATION.ToString(), xParentRoot, TransType.LoadOldBarcodeTransactions.ToString());
                    if (string.IsNullOrEmpty(strResultFromDataBase1))
                    {
                        msh.MessageBox(MessageType.Error, "Modified Successfully.");
                        // NewBarcode is reset so the next modification starts blank, and the grid
                        // and search text are cleared.
                        _viewModel._modifyBarcodeData.NewBarcode = string.Empty;
                        CleartheGrid();                       
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Already Barcode Existed.");
                    _viewModel._modifyBarcodeData.NewBarcode = string.Empty;
                }
            }
        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The list items must be ListViewItem objects with text content. Remove(1) keeps only
            // the first character, so "Starts With" becomes "S", one of the letters the Find
            // switch expects.
            var selected = (sender as ListView).SelectedItem as ListViewItem;
            string content = selected.Content.ToString().Remove(1);
            btnBarcode.Content = content;
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Switches the grid from cell selection to whole-row selection when the row number is
            // clicked.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = (dgBody.CurrentCell.Item as BarcodeModificationData);
        }

        private void btnBarcode_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A new menu is built on every right-button press and replaces the button's
            // ContextMenu, which WPF then opens for that right-click.
            Button openMenu = sender as Button;
            if (openMenu != null)
            {
                ContextMenu cm = new ContextMenu();
                MenuItem mi1 = new MenuItem();
                mi1.Header = "Contains";
                mi1.Click += mi1_Click;
                MenuItem mi2 = new MenuItem();
                mi2.Header = "Starts With";
                mi2.Click += mi2_Click;
                MenuItem mi3 = new MenuItem();
                mi3.Header = "Ends With";
                mi3.Click += mi3_Click;

                cm.Items.Add(mi1);
                cm.Items.Add(mi2);
                cm.Items.Add(mi3);
                cm.Background = new SolidColorBrush(Colors.LightYellow);
                openMenu.ContextMenu = cm;

            }
        }

        /// <summary>
        /// The handlers set E, S or C, which btnFind_Click maps to ends-with, starts-with and
        /// contains patterns.
        /// </summary>
        void mi3_Click(object sender, RoutedEventArgs e)
        {
            btnBarcode.Content = "E";
        }

        void mi2_Click(object sender, RoutedEventArgs e)
        {
            btnBarcode.Content = "S";
        }

        void mi1_Click(object sender, RoutedEventArgs e)
        {
            btnBarcode.Content = "C";
        }

        /// <summary>
        /// Clear the search text and the grid data
        /// </summary>
        private void CleartheGrid()
        {
            // Clearing HBarcode empties the bound search box, and clearing the collection empties
            // the grid because it is the grid's ItemsSource.
            _viewModel._modifyBarcodeData.HBarcode = string.Empty;
            _viewModel._modifyBarcodeDataSorce.Clear();
        }

        /// <summary>
        /// Clear button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            CleartheGrid();
        }

        /// <summary>
        /// Opens an 800 by 400 dialog to edit the product details of the row under the current
        /// cell, then saves the edited values.
        /// </summary>
        private void miModifyAttributes_Click(object sender, RoutedEventArgs e)
        {
            var today = (dgBody.CurrentCell.Item as BarcodeModificationWindowData);
            if (today == null) return;
            RalbeFen.Tools.ModifyProductofBarcodeWindowUC uc = new RalbeFen.Tools.ModifyProductofBarcodeWindowUC(_viewModel, today);
            CustomWindow win = new CustomWindow(uc, "Add", "Close", "Barcode Modification Window");
            win.Width = 800;
            win.Height = 400;
            win.ShowDialog();
            // Only on OK are the edited values copied from the shared _modifyBarcodeData onto the
            // selected row object, so the grid row shows them at once.
            if (win.OKClicked)
            {
                today.Barcode = _viewModel._modifyBarcodeData.Barcode;
                today.Product = _viewModel._modifyBarcodeData.Product;
                today.Brand = _viewModel._modifyBarcodeData.Brand;
                today.Category = _viewModel._modifyBarcodeData.Category;
                today.SubCategory = _viewModel._modifyBarcodeData.SubCategory;
                today.Type = _viewModel._modifyBarcodeData.Type;
                today.SubType = _viewModel._modifyBarcodeData.SubType;
                today.Style = _viewModel._modifyBarcodeData.Style;
                today.Variant = _viewModel._modifyBarcodeData.Variant;
                today.StyleNo = _viewModel._modifyBarcodeData.StyleNo;
                today.Color = _viewModel._modifyBarcodeData.Color;
                today.Size = _viewModel._modifyBarcodeData.Size;
                today.MRP = _viewModel._modifyBarcodeData.MRP;
                today.Rate = _viewModel._modifyBarcodeData.Rate;
                // Master references are sent by their Id, so Bin, Product, Brand and the other
                // master objects must all be non-null. Bin keeps the row's loaded value because
                // the dialog does not supply it, and Rate goes out as SalesRate. Qty, Branch,
                // Location and PartNo2 are not sent.
                XElement xParentRoot = new XElement("Barcode",
                                              new XElement("BarcodeData",
                                                  new XAttribute("BinId", today.Bin.Id),
                                                  new XAttribute("Barcode", today.Barcode),
                                                  new XAttribute("ProductId", today.Product.Id),
                                                  new XAttribute("BrandId", today.Brand.Id),
                                                  new XAttribute("CategoryId", today.Category.Id),
                                                  new XAttribute("SubCategoryId", today.SubCategory.Id),
                                                  new XAttribute("TypeId", today.Type.Id),
                                                  new XAttribute("SubTypeId", today.SubType.Id),
                                                  new XAttribute("StyleId", today.Style.Id),
                                                  new XAttribute("VariantId", today.Variant.Id),
                                                  new XAttribute("StyleNo", today.StyleNo),
                                                  new XAttribute("ColorId", today.Color.Id),
                                                  new XAttribute("SizeId", today.Size.Id),
                                                  new XAttribute("SalesRate", today.Rate),
                                                  new XAttribute("MRP", today.MRP)));
                string strResultFromDataBase;
                // An empty result from ModifyBarcode is taken as success. A non-empty one leaves
                // the edited row shown, with no message.
                strResultFromDataBase = dch.GetResultFromDataBase(SPName.USP_BARCODEMODIFICATION.ToString(), xParentRoot, TransType.ModifyBarcode.ToString());
                if (string.IsNullOrEmpty(strResultFromDataBase))
                {
                    msh.MessageBox(MessageType.Error, "Modified Successfully.");
                    CleartheGrid();
                }
            }            
        }
    }
}
