/*
 * Adds lines to the stock transfer grid from a scanned serial number or a chosen product, and
 * deletes grid rows on request. A serial number entered with Enter or the Add button goes to
 * BarcodeAddingProcess. That method gets a string of barcode data from abh, parses it into
 * XElements and checks the product group. It adds a single match directly; when there are several,
 * the user picks one in DuplicateBarcodePopUpUC. A product entry goes through ProductAddingProcess
 * when EnableSM is on, and through ProductAddedToBodyByEnteringProduct otherwise. Both paths let
 * ShowQtyPopupForRMA choose between this control's quantity-popup methods and the view model's own
 * add methods. All of them share _viewModel._headerData, _viewModel._bodyDataSource, groupId and
 * editMode.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using ZendaVan.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using ZendaVan;
using GarlaRex;
using RalbeFen.Helpers;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for StockTransferToBranchUC.xaml
    /// </summary>
    public partial class StockTransferToBranchUC : UserControl, ITransaction
    {
        #region Private Events
        #region Header Events
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A DNIP of 1 searches ProductList as the Product master type; any other value
            // searches it as WarehouseProduct. Neither case passes a group filter (0).
            if (_viewModel._headerData.DNIP == 1)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.RMA, sender as ComboBox, e, _viewModel.ProductList, MasterType.Product, 0);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.RMA, sender as ComboBox, e, _viewModel.ProductList, MasterType.WarehouseProduct, 0);
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
            }
            var l = (((ComboBox)sender).TabIndex);
        }
        #endregion

        #region DataGrid Events
        /// <summary>
        /// Clicking the row-number column switches the grid to full-row selection and selects the
        /// row under the current cell, so the delete menu acts on a whole row. miDelete_Click
        /// switches back to cell selection afterwards.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as InterBranchBodyData;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var c = dgBody.CurrentCell;
            // Nothing is removed while only one row is left, so the body list never becomes empty.
            // AddRMADataToDataGridNew depends on at least one row, because it writes into the last
            // one.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                var irbd = dgBody.CurrentCell.Item as InterBranchBodyData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(irbd);
                    // The new count is passed so the row headers are renumbered after the removal.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    // The removed row is kept in beforeEditingList after it leaves the grid. The
                    // footer totals are then recomputed without it.
                    _viewModel.beforeEditingList.Add(irbd);
                    _viewModel.UpdateFooterData();
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");

                }
            }
            // Cell selection is restored whether or not a row was deleted, undoing the FullRow
            // mode set by DataGridRNo_MouseLeftButtonUp.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion
        #endregion Private Events

        #region Private Methods
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter confirms the product. With EnableSM on, ProductAddingProcess first checks
            // whether the product is barcode-tracked; otherwise the product and quantity path runs
            // directly.
            if (e.Key == Key.Return)
            {
                if (LoginUserOptions.EnableSM)
                {
                    ProductAddingProcess();
                }
                else
                {
                    ProductAddedToBodyByEnteringProduct();
                }
            }
        }

        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                InterBranchHeaderData rmah = cb.DataContext as InterBranchHeaderData;
                // A header product group with Id above 0 limits the autocomplete to that group and
                // passes its Id. EnableSM then picks the master type. Group and EnableSM give
                // WSProduct, and group alone gives WSProductByGroup. EnableSM without a group
                // gives WarehouseProduct, and neither gives ComboWSProduct.
                if (rmah.PSProductsGroupMstType.Id > 0)
                {
                    if (LoginUserOptions.EnableSM)
                    {
                        ch.MasterComboBoxPreviewTextInputNew(MstTypeId.RMA, sender as ComboBox, e, _viewModel.WSProductList, MasterType.WSProduct, rmah.PSProductsGroupMstType.Id);
                    }
                    else
                    {
                        ch.MasterComboBoxPreviewTextInputNew(MstTypeId.RMA, sender as ComboBox, e, _viewModel.WSProductList, MasterType.WSProductByGroup, rmah.PSProductsGroupMstType.Id);
                    }
                }
                else
                {
                    if (LoginUserOptions.EnableSM)
                    {
                        ch.MasterComboBoxPreviewTextInputNew(MstTypeId.RMA, sender as ComboBox, e, _viewModel.WSProductList, MasterType.WarehouseProduct, 0);
                    }
                    else
                    {
                        ch.MasterComboBoxPreviewTextInputNew(MstTypeId.RMA, sender as ComboBox, e, _viewModel.WSProductList, MasterType.ComboWSProduct, 0);
                    }
                }
            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // This passes the header's SerialNo, not the text box's Text, so it relies on the
                // value already held in the header data.
                BarcodeAddingProcess(_viewModel._headerData.SerialNo);
            }
        }

        /// <summary>
        /// On clicking Add button, adds the entered SerialNo or the selected Product
        /// </summary>
        private void SetSerialNoDataorProductDatatoDataGridByClickingAddButton()
        {
            // The serial number takes priority over the product. If both a SerialNo and a product
            // are set, only the barcode path runs and the product stays on the header.
            if (!string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
            {
                BarcodeAddingProcess(_viewModel._headerData.SerialNo);
            }
            else if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                if (LoginUserOptions.EnableSM)
                {
                    ProductAddingProcess();
                }
                else
                {
                    ProductAddedToBodyByEnteringProduct();
                }
            }
            else
            {
                // Neither a serial number nor a product was given. The prompt depends on the
                // branch: without a branch the user is asked for it first. With a branch, SerialNo
                // is already known to be empty here, so the serial number prompt always shows.
                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                {
                    if (string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                    {
                        msh.MessageBox(MessageType.Information, "Please enter SerialNo.");
                        txtSerialNo.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter Branch.");
                    comboBranch.Focus();
                }
            }
        }

        /// <summary>
        /// Barcode Data Added to Body by enetring Barcode number
        /// </summary>
        /// <param name="serialnum"></param>
        private void BarcodeAddingProcess(string serialnum)
        {
            // The helper returns the barcode data for this serial number and storage bin as a
            // string, which is then parsed into a list of elements. A null or empty list ends the
            // method with no message and no change to the grid.
            string pdata = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(serialnum, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sbConfigList);
            List<XElement> lstXele = abh.GetXelementListByGivenString(pdata);
            if (lstXele != null && lstXele.Count > 0)
            {
                //checking the Product Group for already added Products
                //groupId is being checked only after adding to dg at least one row
                if (IsProductGroupChecking(lstXele))
                {
                    // One element is added at once. Several elements mean the serial number
                    // matched more than one record, so the user picks one in the popup. OKClicked
                    // is read right after the popup is built, and the chosen dbpop.xEle is added
                    // only when it is true.
                    if (lstXele.Count == 1)
                    {
                        // When ShowQtyPopupForRMA is on, the user is asked for a quantity, capped
                        // by the barcode's own Qty. Otherwise the view model adds the element
                        // itself. Both receive editMode.
                        if (LoginUserOptions.ShowQtyPopupForRMA)
                            AddRMADataToDataGridNew(lstXele[0], editMode);
                        else
                            _viewModel.AddRMADatatoDataGrid(lstXele[0], editMode);

                        txtSerialNo.Focus();
                    }
                    else
                    {
                        DuplicateBarcodePopUpUC dbpop = new DuplicateBarcodePopUpUC(lstXele, _baseMenuItemId);
                        if (dbpop.cwin.OKClicked)
                        {
                            if (LoginUserOptions.ShowQtyPopupForRMA)
                                AddRMADataToDataGridNew(dbpop.xEle, editMode);
                            else
                                _viewModel.AddRMADatatoDataGrid(dbpop.xEle, editMode);

                            txtSerialNo.Focus();
                        }
                    }
                }
                else
                {
                    // The scanned item's group differs from groupId. The serial text is cleared
                    // and focus returns to it, with no message shown.
                    txtSerialNo.Text = string.Empty;
                    txtSerialNo.Focus();
                }
            }

        }

        /// <summary>
        /// ProductAccount Adding process
        /// </summary>
        private void ProductAddingProcess()
        {
            // A product with Id above 0 is required; otherwise the user is prompted and focus
            // moves to the product combo.
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                //checking Product is ProductBatchSr product or not
                MstBaseUnitData mbUnitdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._headerData.Product.Id);
                // The product's IsSerialNoProduct value decides the path. For a barcode-tracked
                // product, its barcode records are fetched and added like a scan. Any other
                // product falls back to the plain product and quantity add at the end of this
                // method.
                if (_viewModel.bvh.ValidationForAllBarcodeTypes(mbUnitdata.IsSerialNoProduct))
                {
                    // Unlike BarcodeAddingProcess, this path adds the records without the
                    // IsProductGroupChecking test against groupId.
                    string pdata = abh.ProductDataAddedtoBody(_viewModel._headerData.Product, _viewModel._headerData.StorageBin, comboWSProduct, comboBranch);

                    List<XElement> lstXele = abh.GetXelementListByGivenString(pdata);

                    if (lstXele != null && lstXele.Count > 0)
                    {
                        if (lstXele.Count == 1)
                        {
                            if (LoginUserOptions.ShowQtyPopupForRMA)
                                AddRMADataToDataGridNew(lstXele[0], editMode);
                            else
                                _viewModel.AddRMADatatoDataGrid(lstXele[0], editMode);

                            // The header product is cleared only after a successful add, so the
                            // next entry starts empty. If the user cancels the popup, the product
                            // stays selected.
                            _viewModel._headerData.Product = null;
                            txtSerialNo.Focus();
                        }
                        else
                        {
                            DuplicateBarcodePopUpUC dbpop = new DuplicateBarcodePopUpUC(lstXele, _baseMenuItemId);
                            if (dbpop.cwin.OKClicked)
                            {
                                if (LoginUserOptions.ShowQtyPopupForRMA)
                                    AddRMADataToDataGridNew(dbpop.xEle, editMode);
                                else
                                    _viewModel.AddRMADatatoDataGrid(dbpop.xEle, editMode);

                                _viewModel._headerData.Product = null;
                                txtSerialNo.Focus();
                            }
                        }
                    }
                }
                else
                {
                    ProductAddedToBodyByEnteringProduct();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }

        /// <summary>
        /// Check the Group Id from body product to barcode xelements product data
        /// </summary>
        /// <param name="xeleList"></param>
        /// <returns></returns>
        private bool IsProductGroupChecking(List<XElement> xeleList)
        {
            // A groupId of 0 or less accepts any item. Otherwise only the first element's
            // ProductGroup attribute is compared, and it must be present and numeric. Example:
            // groupId 5 with ProductGroup "5" returns true; with "7" it returns false.
            if (groupId > 0)
            {
                if (groupId == Convert.ToInt64(xeleList[0].Attribute("ProductGroup").Value))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Product Data Added to Body by enetring Product and Qty
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            // A product with Id above 0 is required. ShowQtyPopupForRMA then chooses
            // AddProductDataToDataGridNew or the view model's AddProductDatatoDataGrid, and focus
            // returns to the serial box.
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                if (LoginUserOptions.ShowQtyPopupForRMA)
                    AddProductDataToDataGridNew();
                else
                    _viewModel.AddProductDatatoDataGrid();
                
                txtSerialNo.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }

        #region New For Qty Popup on Scan

        /// <summary>
        /// Add RMA data to RMA DataGrid to do all Calculations for particular body values
        /// </summary>
        /// <param name="xele"></param>
        public void AddRMADataToDataGridNew(XElement xele, bool editMode)
        {
            // Any exception in this method, including a failed conversion or lookup, ends it
            // silently through the empty catch. No message is shown and any changes already made
            // to the row are kept.
            try
            {
                // icbd is the last body row, which receives a new line. An empty body list makes
                // this indexer throw, so nothing is added. Once a new line is filled in,
                // AddNewRowToTheDataGridWithHeaderMstValues appends another row for the next scan.
                var icbd = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                if (icbd != null)
                {
                    CommonMstData pdata = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal xQty = 0;
                    // The quantity comes from a popup window. Zero or a negative value skips
                    // everything, with no message.
                    decimal qty = GetQtybyQtyWindow();
                    if (qty > 0)
                    {
                        // The Id-based lookups run first and the name-based ones second, so when
                        // both attributes exist the name wins. xQty is the quantity the barcode
                        // record allows and defaults to 0 when Qty is missing. Example: Qty "3"
                        // gives a cap of 3.
                        if (xele.Attribute("ProductId") != null)
                            pdata = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                        if (xele.Attribute("Product") != null)
                            pdata = lh.GetMasterDataFromDataBaseUsingName(xele.Attribute("Product").Value, Convert.ToInt32(MstTypeId.RMA));
                        if (xele.Attribute("UnitId") != null)
                            unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                        if (xele.Attribute("Unit") != null)
                            unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                        if (xele.Attribute("Qty") != null)
                            xQty = Convert.ToDecimal(xele.Attribute("Qty").Value);

                        // An unresolved product (Id 0) adds nothing.
                        if (pdata.Id > 0)
                        {
                            MstBaseUnitData mbUnitdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(pdata.Id);
                            // With no unit on the barcode, the product's base unit is used. This
                            // unit is used both for matching rows and for choosing the price-list
                            // rate.
                            if (unit.Id == 0)
                                unit = mbUnitdata.BaseUnit;
                            List<InterBranchBodyData> orderLists = new List<InterBranchBodyData>();
                            // With serial, garment or footwear modes on and a barcode-type
                            // product, rows match only when rates, expiry, margin and discount
                            // also agree; otherwise a looser key is used. Any of these attributes
                            // missing, other than ColorId, SizeId, RackId, StyleNo and UPLUG, which
                            // then match any row, makes the Value access throw inside the lambda,
                            // which the empty catch swallows.
                            if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && _viewModel.bvh.ValidationForAllBarcodeTypes(mbUnitdata.IsSerialNoProduct))
                            {
                                orderLists = _viewModel._bodyDataSource
                                .Where(x => x.Product.Id.Equals(pdata.Id)
                                        && x.Unit.Id.Equals(unit.Id)
                                        && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                        && x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value))
                                        && x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value))
                                        && x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value))
                                        && x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date)
                                        && x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value))
                                        && x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value))
                                        && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                                        && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                        && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value))
                                        && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                        && (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value)))
                                ).ToList();

                            }
                            else
                            {
                                // The looser key is product, unit and a case-insensitive barcode
                                // match against LineInfo, plus the optional attributes. The
                                // Barcode attribute is required in both branches.
                                orderLists = _viewModel._bodyDataSource
                                .Where(x => x.Product.Id.Equals(pdata.Id)
                                        && x.Unit.Id.Equals(unit.Id)
                                        && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                                && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value))
                                && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                && (xele.Attribute("UPLUG") == null || x.UPLUG.Equals(Convert.ToInt32(xele.Attribute("UPLUG").Value)))
                                ).ToList();
                            }

                            // A matching row exists, so the scan is merged into it instead of
                            // starting a new line. In editMode the row's PendingRaisedQty also
                            // counts toward the cap. Example: xQty 5 and PendingRaisedQty 2 give a
                            // cap of 7; row Qty 6 plus a scanned 2 makes 8 and is refused.
                            if (orderLists != null && orderLists.Count > 0)
                            {
                                if (editMode)
                                    xQty = xQty + orderLists[0].PendingRaisedQty;

                                MstBaseUnitData mdu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(orderLists[0].Product.Id);
                                // The cap applies only when IsSerialNoProduct differs from
                                // BarcodeTypeId.SerialNo. For a product whose type equals it, the
                                // quantity is added without the check.
                                if (!mdu.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNo)) && ((orderLists[0].Qty + qty) > xQty))
                                {
                                    msh.MessageBox(MessageType.Information, "Already scanned or Qty exceeded.");
                                }
                                else
                                {
                                    orderLists[0].Qty = orderLists[0].Qty + qty;
                                    // The balance is re-read for the header's branch, location and
                                    // bin. When the current bin is EditBinId, the row's
                                    // PendingRaisedQty is added back on top of the stock figure.
                                    if (_viewModel._headerData.StorageBin.Id == _viewModel._headerData.EditBinId)
                                        orderLists[0].Balance = orderLists[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id,orderLists[0].Product) + orderLists[0].PendingRaisedQty;
                                    else
                                        orderLists[0].Balance = orderLists[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id,orderLists[0].Product);

                                    // These rate assignments go to icbd, the last row. The source
                                    // is chosen in order: the barcode's PRate when
                                    // GetBarcodePurchaseRate is 1, else the weighted average when
                                    // GetWGTAvgRate is 1, else the price list. The price-list case
                                    // takes the latest rate effective on or before the header
                                    // Date, for the header's price list and unit.
                                    if (_viewModel._headerData.GetBarcodePurchaseRate == 1)
                                    {
                                        if (xele.Attribute("PRate") != null)
                                            icbd.Rate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                    }
                                    else if (_viewModel._headerData.GetWGTAvgRate == 1)
                                    {
                                        icbd.Rate = _viewModel.GetWgtAvgRateByProduct(icbd.Product.Id);
                                    }
                                    else
                                    {
                                        List<ItemRatesData> irdList = new MasterPropertiesHelper().GetMstRatesDataByGivenId(icbd.Product.Id);
                                        if (irdList.Count > 0)
                                        {
                                            // Sorting newest first and then filtering leaves the
                                            // latest rate that applies at index 0. Example: rates
                                            // effective on days 1 and 10, with a document on day
                                            // 5, pick the day-1 rate.
                                            var orderList = irdList.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= _viewModel._headerData.Date).
                                    Where(rd => rd.PriceList.Id.Equals(_viewModel._headerData.PriceList.Id)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                                            var magruList = orderList.ToList();
                                            if (magruList.Count > 0)
                                            {
                                                icbd.Rate = magruList[0].Rate;
                                            }
                                        }
                                    }
                                    // Footer totals are recomputed and SerialNo is cleared, so the
                                    // next scan starts from an empty serial field.
                                    _viewModel.UpdateFooterData();
                                    _viewModel._headerData.SerialNo = string.Empty;
                                }
                            }
                            else
                            {
                                // A new line must not exceed the barcode's quantity. Example: xQty
                                // 3 accepts a qty of 3 but refuses 4. A missing Qty attribute
                                // makes xQty 0, which refuses every positive quantity.
                                if (qty <= xQty)
                                {
                                    // Every attribute below is optional and fills the field only
                                    // when present. Master references such as color, size and
                                    // brand are looked up by Id.
                                    icbd.Product = pdata;

                                    if (unit.Id > 0)
                                        icbd.Unit = unit;

                                    icbd.Qty = qty;

                                    if (xele.Attribute("Barcode") != null)
                                        icbd.LineInfo = xele.Attribute("Barcode").Value;

                                    if (xele.Attribute("ColorId") != null)
                                        icbd.Color = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ColorId").Value);

                                    if (xele.Attribute("SizeId") != null)
                                        icbd.Size = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("SizeId").Value);

                                    if (xele.Attribute("BrandId") != null)
                                        icbd.Brand = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("BrandId").Value);

                                    if (xele.Attribute("CategoryId") != null)
                                        icbd.Category = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("CategoryId").Value);

                                    if (xele.Attribute("SubCategoryId") != null)
                                        icbd.SubCategory = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("SubCategoryId").Value);

                                    if (xele.Attribute("TypeId") != null)
                                        icbd.Type = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("TypeId").Value);

                                    if (xele.Attribute("SubTypeId") != null)
                                        icbd.SubType = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("SubTypeId").Value);

                                    if (xele.Attribute("StyleId") != null)
                                        icbd.Style = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("StyleId").Value);

                                    if (xele.Attribute("VariantId") != null)
                                        icbd.Variant = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("VariantId").Value);

                                    if (xele.Attribute("MarginRate") != null)
                                        icbd.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);

                                    if (xele.Attribute("SDiscRate") != null)
                                        icbd.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);


                                    if (xele.Attribute("ConsignmentNo") != null)
                                        icbd.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;

                                    if (xele.Attribute("PartNo2") != null)
                                        icbd.PartNo2 = xele.Attribute("PartNo2").Value;

                                    if (xele.Attribute("ExpiryDate") != null)
                                    {
                                        icbd.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                        // The display string is set right after the date so both
                                        // stay in step.
                                        icbd.ExpiryDateString = icbd.ExpiryDateAsddMMyyyy;
                                    }

                                    // With GetBarcodePurchaseRate 1, Rate comes from the barcode
                                    // PRate and PRate copies Rate. With weighted average, both
                                    // take the average. Otherwise Rate comes from the price list
                                    // and PRate from the barcode.
                                    if (_viewModel._headerData.GetBarcodePurchaseRate == 1)
                                    {
                                        if (xele.Attribute("PRate") != null)
                                            icbd.Rate = Convert.ToDecimal(xele.Attribute("PRate").Value);

                                        icbd.PRate = icbd.Rate;
                                    }
                                    else if (_viewModel._headerData.GetWGTAvgRate == 1)
                                    {
                                        icbd.Rate = _viewModel.GetWgtAvgRateByProduct(icbd.Product.Id);
                                        icbd.PRate = icbd.Rate;
                                    }
                                    else
                                    {
                                        List<ItemRatesData> irdList = new MasterPropertiesHelper().GetMstRatesDataByGivenId(icbd.Product.Id);
                                        if (irdList.Count > 0)
                                        {
                                            var orderList = irdList.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= _viewModel._headerData.Date).
                                    Where(rd => rd.PriceList.Id.Equals(_viewModel._headerData.PriceList.Id)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                                            var magruList = orderList.ToList();
                                            if (magruList.Count > 0)
                                            {
                                                icbd.Rate = magruList[0].Rate;
                                            }
                                        }

                                        if (xele.Attribute("PRate") != null)
                                            icbd.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                    }
                                    if (xele.Attribute("MRP") != null)
                                    {
                                        icbd.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                    }
                                    if (xele.Attribute("RatioWithVAT") != null)
                                        icbd.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);

                                    if (xele.Attribute("SalesRate") != null)
                                        icbd.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);

                                    // This runs after the rate choice above. With
                                    // GetBarcodePurchaseRate 0, a SalesRate attribute replaces the
                                    // weighted-average or price-list Rate. Example: a price-list
                                    // rate of 100 and SalesRate "120" end with a Rate of 120.
                                    if (_viewModel._headerData.GetBarcodePurchaseRate == 0)
                                    {
                                        if (xele.Attribute("SalesRate") != null)
                                            icbd.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    }

                                    if (xele.Attribute("RatioWithoutVAT") != null)
                                        icbd.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);

                                    if (xele.Attribute("CurrencyId") != null)
                                    {
                                        icbd.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                                    }
                                    if (xele.Attribute("ExchangeRate") != null)
                                    {
                                        icbd.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                                    }

                                    if (xele.Attribute("RackId") != null)
                                        icbd.Rack = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("RackId").Value);

                                    if (xele.Attribute("StyleNo") != null)
                                        icbd.StyleNo = xele.Attribute("StyleNo").Value;

                                    if (xele.Attribute("UPLUG") != null)
                                        icbd.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);

                                    if (xele.Attribute("SchemeQty") != null)
                                        icbd.SchemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);
                                    if (xele.Attribute("SchemeDiscRate") != null)
                                        icbd.SchemeDiscRate = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);
                                    // The balance is computed after Product is set, because it is
                                    // read for that product at the header's branch, location and
                                    // bin. A fresh row is then appended, so the next scan writes
                                    // into that row and not into this one.
                                    icbd.Balance = icbd.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id,icbd.Product);
                                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                                    _viewModel.UpdateFooterData();
                                    _viewModel._headerData.SerialNo = string.Empty;
                                }
                                else
                                {
                                    // The requested quantity is more than the barcode record
                                    // allows, so nothing is written and SerialNo is left as
                                    // entered.
                                    msh.MessageBox(MessageType.Information, "Already scanned or Qty exceeded.");
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }       
        #endregion
    
        #endregion

    }
}
