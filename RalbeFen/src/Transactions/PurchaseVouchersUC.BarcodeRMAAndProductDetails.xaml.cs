/*
 * Part of the purchase voucher control that puts items into the body grid, where the last row is
 * the blank entry row. A scanned serial number is turned by abh into a list of XElement
 * candidates, and the user picks one when there are several. AddRMADatatoDataGridPV then either
 * raises the quantity of a matching body row or fills the entry row and asks the view model for a
 * new one. The size-details windows for manual-barcode and footwear products open through the
 * shared tempCWin, tempMBUC and tempFootWearUC fields. Their OK handlers validate the window and
 * copy its rows into the entry row. Color and Size cells are switched on or off from the product's
 * barcode type.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.Helpers;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.Configuration;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Linq;
using System.Windows.Markup;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseVouchersUC.xaml
    /// </summary>
    public partial class PurchaseVouchersUC : UserControl, ITransaction
    {
        #region common
        #region Raster Entry Section
        
        /// <summary>
        /// Copies the item, unit, classification, quantity and price fields of a body row into a
        /// new window data object. A null row gives back a fresh object with only its default
        /// values.
        /// </summary>
        private ModifyByStyleNoWindowData GetModifyByStyleNoWindowData(PurchaseVouchersBodyData data)
        {
            ModifyByStyleNoWindowData result = new ModifyByStyleNoWindowData();
            if (data != null)
            {
                result.Product = data.Product;
                result.Unit = data.Unit;
                result.BaseUnit = data.BaseUnit;
                result.Brand = data.Brand;
                result.Category = data.Category;
                result.SubCategory = data.SubCategory;
                result.Type = data.Type;
                result.SubType = data.SubType;
                result.Style = data.Style;
                result.Variant = data.Variant;
                result.Color = data.Color;
                result.Size = data.Size;
                result.ConsignmentNo = data.ConsignmentNo;
                result.PartNo2 = data.PartNo2;
                result.ValidAvailableQty = data.ValidAvailableQty;
                result.PreviousQty = data.PreviousQty;
                result.Qty = data.Qty;
                result.Rate = data.Rate;
                result.Gross = data.Gross;
                result.PRate = data.PRate;
                result.MRP = data.MRP;
                result.MarginPercentage = data.MarginPercentage;
                result.SalesRate = data.SalesRate;
                result.SaleDiscPercentage = data.SaleDiscPercentage;
            }
            return result;
        }
        #endregion
      
        #endregion

        /// <summary>
        /// Finds the grid row and cell containers for a body row and enables or disables its Color
        /// and Size cells by product barcode type. Containers can be null when the row has not been
        /// generated yet, so each lookup gets one retry after a layout update and a scroll into
        /// view. If the row or presenter still cannot be found, nothing changes.
        /// </summary>
        private void DisableColorAndSizeFieldsBasedOnProductBarcodeType(PurchaseVouchersBodyData data)
        {
            int ind=_viewModel._bodyDataSource.IndexOf(data);
            DataGridRow row =(DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(ind);
            if (row == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[ind]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(ind);
            }
            if (row != null)
            {
                DataGridCellsPresenter presenter =GetVisualChild<DataGridCellsPresenter>(row);
                if (presenter == null)
                {
                    dgBody.ScrollIntoView(ind, dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(row);
                }
                if (presenter != null)
                {
                    if (presenter.Items != null)
                    {
                        // Only visible Color and Size columns are collected. IndexOf gives -1 for
                        // a column that is not in the grid, and the loops below skip negative
                        // indexes.
                        List<int> level2Column = new List<int>();
                        if (dgColor.Visibility == Visibility.Visible)
                        {
                            level2Column.Add(dgBody.Columns.IndexOf(dgColor));
                        }
                        if (dgSize.Visibility == Visibility.Visible)
                        {
                            level2Column.Add(dgBody.Columns.IndexOf(dgSize));
                        }

                        // A row with no product or a product id of 0 or less falls to the last
                        // branch, which enables both cells.
                        if (data.Product != null && data.Product.Id > 0)
                        {
                            MstBaseUnitData pData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                            // A product whose barcode type is none of these five has its Size and
                            // Color reset to empty master data, and its cells are disabled.
                            // Products of the listed types get the cells enabled in the else
                            // branch. A null base-unit record also goes to that else branch.
                            if (pData!=null && pData.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.Nobarcodewithsize)
                                && pData.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.Manualbarcodewithmodel)
                                && pData.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.Batchbarcodewithmodel)
                                && pData.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.SerialNowithModel)
                                && pData.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.Multibarcode))
                            {
                                // LoadContent builds new controls from the editing templates.
                                // Their ItemsSource is cleared and then reassigned to the view
                                // model's size and color lists.
                                ComboBox sizeCombo = dgSize.CellEditingTemplate.LoadContent() as ComboBox;
                                ComboBox colorCombo = dgColor.CellEditingTemplate.LoadContent() as ComboBox;
                                if (sizeCombo != null)
                                {
                                    data.Size = new CommonMstData();
                                    sizeCombo.ItemsSource = null;
                                    sizeCombo.ItemsSource = _viewModel.SizeList;
                                }
                                if (colorCombo != null)
                                {
                                    data.Color = new CommonMstData();
                                    colorCombo.ItemsSource = null;
                                    colorCombo.ItemsSource = _viewModel.ColorList;
                                }


                                foreach (int level2 in level2Column)
                                {
                                    if (level2 >= 0)
                                    {
                                        DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(level2);
                                        if (cell != null)
                                        {
                                            cell.IsEnabled=false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                foreach (int level2 in level2Column)
                                {
                                    if (level2 >= 0)
                                    {
                                        DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(level2);
                                        if (cell != null)
                                        {
                                            cell.IsEnabled = true;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (int level2 in level2Column)
                            {
                                if (level2 >= 0)
                                {
                                    DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(level2);
                                    if (cell != null)
                                    {
                                        cell.IsEnabled = true;
                                    }
                                }
                            }
                        }
                    }
                }
                ind++;
            }
        }
        
        
        

       

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
        }

        /// <summary>
        /// Chooses how Add fills the body. A header serial number wins and goes through the barcode
        /// path; otherwise a header product with a positive id is added directly. If neither is
        /// set, the user is told what is missing: serial number when a branch is chosen, branch
        /// otherwise. Focus then moves to that field.
        /// </summary>
        private void SetSerialNoDataorProductDatatoDataGridByClickingAddButton()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
            {
                BarcodeAddingProcess();
            }
            else
                if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
                {
                    ProductAddedToBodyByEnteringProduct();
                }
                else
                {
                    if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                    {
                        if (string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                        {
                            msh.MessageBox(MessageType.Error, "Please enter SerialNo.");
                            txtSerialNo.Focus();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please enter Branch.");
                        comboBranch.Focus();
                    }
                }
        }

        /// <summary>
        /// Returns true only when the Yes/No message box returns true. Any other answer gives
        /// false.
        /// </summary>
        public bool Reposting()
        {
            if (msh.MessageBox(MessageType.Error, "Do you want to Repost the Transaction", "Yes", "No") == true)
                return true;
            return false;
        }

        /// <summary>
        /// Runs the transaction window's save with isBarcodeGenerate set, so code that reads the
        /// flag during that save can tell it came from barcode generation. The flag is cleared
        /// again right after the save call returns.
        /// </summary>
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            isBarcodeGenerate = true;
            // A new TransactionWindow is built around this control only so that its save handler
            // can be invoked here.
            TransactionWindow window = new TransactionWindow(_fmData.MenuItemCaption,this);
            window.btnSave_Click(sender, e);
            isBarcodeGenerate = false;
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter adds the scanned item first, and only then lets the view model check the body
            // for duplicate products.
            if (e.Key == Key.Return)
            {
                BarcodeAddingProcess();
                _viewModel.DoNotAllowDuplicateProducts();
            }
        }
        
        /// <summary>
        /// Resolves the header serial number into candidate elements and adds one to the body. With
        /// the scan-to-body option on and exactly one candidate, it is added at once. In every
        /// other non-empty case the duplicate popup lets the user choose, and Cancel adds nothing.
        /// A null or empty candidate list leaves the body unchanged.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            // The header serial number, storage bin, the serial and branch controls and
            // sbConfigList all go to abh, which returns a string. That string is parsed into the
            // element list on the next line.
            string splitted = abh.BarcodeDataAddedtoBodyByEnteringSerialNoPV(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sbConfigList);
            List<XElement> xlist = abh.GetXelementListByGivenString(splitted);
            if (xlist != null && xlist.Count > 0)
            {
                if (LoginUserOptions.AddProductsToBodyByScanInPurchase)
                {

                    if (xlist.Count == 1)
                    {
                        AddRMADatatoDataGridPV(xlist[0]);
                        txtSerialNo.Focus();
                    }
                    else
                    {
                        DuplicateBarcodePopUpUC popUp = new DuplicateBarcodePopUpUC(xlist, _fmData.MenuItemId, 0);
                        if (popUp.cwin.OKClicked)
                        {
                            AddRMADatatoDataGridPV(popUp.xEle);
                            txtSerialNo.Focus();
                        }
                    }
                }
                else
                {
                    DuplicateBarcodePopUpUC popUp = new DuplicateBarcodePopUpUC(xlist, _fmData.MenuItemId, 0);
                    if (popUp.cwin.OKClicked)
                    {
                        AddRMADatatoDataGridPV(popUp.xEle);
                        txtSerialNo.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Adds one scanned element to the body. If a body row already matches it, that row's
        /// quantity is raised; otherwise the data goes into the blank last row and a new entry row
        /// is requested. Any exception, including a missing attribute or a bad number or date, is
        /// shown as an error message. In that case the body keeps whatever was written before the
        /// failure.
        /// </summary>
        public void AddRMADatatoDataGridPV(XElement xele)
        {
            try
            {
                // The last body row is always treated as the blank entry row that new data is
                // written into. An empty collection throws here, and the catch below shows the
                // error.
                PurchaseVouchersBodyData ldata = _viewModel._bodyDataSource[(_viewModel._bodyDataSource.Count - 1)];
                 if (ldata != null)
                {
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();

                    // Product comes from the master table by id. Unit is read from UnitId and then
                    // from Unit, so when both attributes exist the name lookup wins.
                    if (xele.Attribute("ProductId") != null) product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("UnitId") != null) unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    if (xele.Attribute("Unit") != null) unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);

                    // An element with no resolvable product, id 0 or less, adds nothing and shows
                    // no message.
                    if (product.Id > 0)
                    {
                        MstBaseUnitData bData = _mph.GetMstBaseUnitDataByGivenId(product.Id);
                        // With no unit on the element, the product's base unit is used. Matching
                        // and the new row then share that unit.
                        if (unit.Id == 0)
                        {
                            unit = bData.BaseUnit;
                        }
                        List<PurchaseVouchersBodyData> mdata = new List<PurchaseVouchersBodyData>();
                        // With the SM, garments or footwear option on and a barcode type that
                        // passes validation, prices, expiry date, margin and sale discount also
                        // take part in the match. Here the same barcode at a different price lands
                        // on a new line instead of raising the quantity of the old one.
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(bData.IsSerialNoProduct))
                        {
                            // Every attribute read here except ColorId, SizeId, RackId, StyleNo
                            // and UPLUG, which match any row when missing, must be present on the
                            // scanned element, and every row field read here must be non-null. If
                            // one is missing, the query throws and the scan is dropped with an
                            // error message.
                            mdata = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(product.Id)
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
                            && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))).ToList();
                        }
                        else
                        {
                            // All other products match on product, unit and barcode text, ignoring
                            // case, plus the optional color, size, rack and style checks.
                            mdata = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(product.Id)
                            && x.Unit.Id.Equals(unit.Id)
                            && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                            && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                            && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                            && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value))
                            && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))).ToList();
                        }
                        // Only the first matching row is updated, even when several rows match.
                        if (mdata != null && mdata.Count > 0)
                        {
                            if (_viewModel._headerData.QtyPopUp)
                            {
                                // With the quantity popup on, the window opens at the current
                                // quantity plus one. OK replaces the quantity with the entered
                                // value; Cancel keeps it. Example: a row at 3 opens the window
                                // showing 4, and OK with 6 sets 6.
                                mdata[0].Qty = QtyUpdationProcess(mdata[0].Qty);
                            }
                            else
                            mdata[0].Qty = mdata[0].Qty + 1;
                            // Clearing the serial number readies the header for the next scan.
                            _viewModel._headerData.SerialNo = string.Empty;
                            // For purchase returns, AcceptedQty always goes up by exactly 1,
                            // whatever new quantity the popup set.
                            if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.PurchaseReturn)))
                                mdata[0].AcceptedQty = mdata[0].AcceptedQty + 1;
                           if(_viewModel.ValidationForGetMarginPercentage(Convert.ToInt32(MenuItemId.PurchaseInvoice)))
                               ldata.MarginPercentage = _viewModel.GetMarginPercentageFromMst(mdata[0]);
                        }
                        else
                        {
                            // A new line starts at quantity 1 without the popup, or at the value
                            // entered in the popup, which opens at 1. Cancelling the popup gives
                            // 0. The method then returns with the entry row untouched and the
                            // serial number still in the header.
                            ldata.Qty = QtyUpdationProcess(0);
                            if (ldata.Qty == 0)
                                return;
                            ldata.Product = product;
                            // A unit with id 0 leaves the entry row's current unit in place.
                            if (unit.Id > 0)

                                ldata.Unit = unit;
                            // Each optional attribute is copied only when present. Master-data ids
                            // go through lh lookups, and numeric attributes go through
                            // Convert.ToDecimal.
                            if (xele.Attribute("ColorId") != null) ldata.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null) ldata.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null) ldata.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null) ldata.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null) ldata.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("ConsignmentNo") != null) ldata.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null) ldata.PartNo2 = xele.Attribute("PartNo2").Value;
                            if (xele.Attribute("Rate") != null) ldata.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                            // Products whose barcode type passes validation are marked as manual
                            // barcode and not unique.
                            if (bvh.ValidationForAllBarcodeTypes(bData.IsSerialNoProduct))
                            {
                                ldata.ManualBarcode = 1;
                                ldata.IsUnique = 0;
                            }
                            // The barcode text goes into LineInfo, which is the field that later
                            // scans compare against when looking for a matching row.
                            if (xele.Attribute("Barcode") != null) ldata.LineInfo = xele.Attribute("Barcode").Value;
                            if (xele.Attribute("AddlCommissionRate") != null) ldata.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);

                            if (xele.Attribute("MRP") != null)
                            {
                                ldata.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                            if (xele.Attribute("RatioWithVAT") != null)
                            {
                                ldata.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            }
                            if (xele.Attribute("RatioWithoutVAT") != null)
                            {
                                ldata.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            }
                            if (xele.Attribute("SalesRate") != null)
                            {
                                ldata.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }
                            if (xele.Attribute("SDiscRate") != null)
                            {
                                ldata.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                            }
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                ldata.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                            }
                            if (xele.Attribute("RackId") != null) ldata.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                            if (xele.Attribute("StyleNo") != null) ldata.StyleNo = xele.Attribute("StyleNo").Value;
                            // Each scanned barcode is also kept as an RMA entry on the row. The
                            // Barcode attribute is read here with no presence check.
                            RMAData rMAData = new RMAData();
                            rMAData.SerialNo = xele.Attribute("Barcode").Value;
                            ldata.RMADataSource.Add(rMAData);

                            // Only when the view model's check for purchase invoices passes is the
                            // margin percentage recomputed from master data for the new row.
                            if (_viewModel.ValidationForGetMarginPercentage(Convert.ToInt32(MenuItemId.PurchaseInvoice)))
                                ldata.MarginPercentage = _viewModel.GetMarginPercentageFromMst(ldata);
                            // The filled row stays in place, and the view model adds a row after
                            // it. That new row becomes the blank entry row for the next scan.
                            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                            _viewModel._headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            { msh.MessageBox(MessageType.Error, ex.Message); }
        }
        /// <summary>
        /// Works out the quantity for a scan. Without the popup it is always 1. With the popup, the
        /// window opens at qty + 1. OK returns the entered value, and Cancel returns qty unchanged.
        /// Example: qty 0 opens at 1, and Cancel returns 0, which the new-line path reads as "add
        /// nothing".
        /// </summary>
        private decimal QtyUpdationProcess(decimal qty)
        {
            decimal Quantity = new decimal();
            if (_viewModel._headerData.QtyPopUp)
            {
                QtyUpdationWindowUC winUC = new QtyUpdationWindowUC(qty + 1);
                if (winUC._cwin.OKClicked)
                {
                    Quantity = Convert.ToDecimal(winUC.data.Qty);
                    
                }
                else
                {
                    Quantity = qty;
                }
            }
            else
            {
                Quantity = 1;
            }
            return Quantity;
        }

        #region ProductDetails window for MBProduct
        /// <summary>
        /// Opens the size-details window for a manual-barcode product. It checks in order that a
        /// product is chosen, that its barcode type passes validation, that a From size is set and
        /// that total quantity is above zero. The first failed check shows its message and stops.
        /// On success, header date, price list, AMLTSR and SMarkUp are copied into the product
        /// details first, so the window starts from the header's pricing context.
        /// </summary>
        private void GarmentsAndFootwearProductDetailsForMBProduct()
        {
            if (_viewModel._productDetailsData.Product != null && _viewModel._productDetailsData.Product.Id > 0)
            {
                if (_viewModel.bvh.ValidationForAllBarcodeTypes(_viewModel._productDetailsData.IsSerialNoProduct))
                {
                    if (_viewModel._productDetailsData.FromSize != null && _viewModel._productDetailsData.FromSize.Id > 0)
                    {
                        if (_viewModel._productDetailsData.TotalQty > 0)
                        {
                            _viewModel._productDetailsData.Date = _viewModel._headerData.Date;
                            _viewModel._productDetailsData.PriceList = _viewModel._headerData.PriceList;
                            _viewModel._productDetailsData.AMLTSR = _viewModel._headerData.AMLTSR;
                            _viewModel._productDetailsData.SMarkUp = _viewModel._headerData.SMarkUp;
                            // Barcodes already in the body, lowercased, are passed to the window.
                            List<string> barcodeList = GetBarcodeList();
                            // The window control and its frame go into shared fields, because the
                            // OK handler reads them after this method has returned.
                            tempMBUC = new MBProductSizeDetailsForGarmentsAndFootwearUC(_viewModel._productDetailsData,barcodeList);
                            tempCWin = new CustomWindow(tempMBUC, "OK", "Cancel", "Size Details", true);
                            tempCWin.Width = 1200;
                            tempCWin.Height = 700;
                            tempCWin.Show();
                            // Show does not wait for the window to close. The result is handled
                            // later by btnPDOk_Click2, hooked to this window's OK button.
                            tempCWin.btnOk.Click += btnPDOk_Click2;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Total Qty should be greater than zero.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please select size.");
                    }
                }
                else
                    msh.MessageBox(MessageType.Error, "Product should be SerialNoBarcode/ManualBarcode/BatchBarcode product.");
            }
            else
                msh.MessageBox(MessageType.Error, "Please select product.");
        }
        private void btnPDOk_Click2(object sender, RoutedEventArgs e)
        {
            OkButtonClickProcessForGarmentsForMBProduct();
        }
        /// <summary>
        /// Validates the open manual-barcode window in order: sale rate, then barcodes, then
        /// quantity. Only when all three pass are its rows copied to the body and the window
        /// closed. On any failure the window stays open with a message. A null tempMBUC shows the
        /// sale-rate message.
        /// </summary>
        private void OkButtonClickProcessForGarmentsForMBProduct()
        {
            if (tempMBUC != null && tempMBUC.SaleRateValidation())
            {
                if (tempMBUC.BarcodeValidation())
                {
                    if (tempMBUC.QtyValidation())
                    {
                        AddingProductDetailsDatatoBodyForMBProduct(tempMBUC._bodyDataSource);
                        tempCWin.Close();
                        comboProduct.Focus();
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please Enter Valid Quantity");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Barcode should not be empty in the body.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "SaleRate should be greater than zero in the body.");
            }
        }

        /// <summary>
        /// Fills the blank last body row from the product details and the window's rows, then
        /// requests a new entry row. An empty or null list changes nothing. Any exception is caught
        /// with no message.
        /// </summary>
        private void AddingProductDetailsDatatoBodyForMBProduct(ObservableCollection<ProductDetailsBodyData> bodyList)
        {
            try
            {
                if (bodyList != null && bodyList.Count > 0)
                {
                    PurchaseVouchersBodyData ldata = _viewModel._bodyDataSource[(_viewModel._bodyDataSource.Count - 1)];
                    ldata.Product = _viewModel._productDetailsData.Product;
                    ldata.Brand = _viewModel._productDetailsData.Brand;
                    ldata.Category = _viewModel._productDetailsData.Category;
                    ldata.SubCategory = _viewModel._productDetailsData.SubCategory;
                    ldata.Type = _viewModel._productDetailsData.Type;
                    ldata.SubType = _viewModel._productDetailsData.SubType;
                    ldata.Style = _viewModel._productDetailsData.Style;
                    ldata.Variant = _viewModel._productDetailsData.Variant;
                    ldata.Color = _viewModel._productDetailsData.Color;
                    ldata.Size = _viewModel._productDetailsData.FromSize;
                    ldata.ConsignmentNo = _viewModel._productDetailsData.ConsignmentNo;
                    ldata.PartNo2 = _viewModel._productDetailsData.PartNo2;
                    // With footwear enabled the manual-barcode flag comes from IsMBProduct, and
                    // otherwise from IsMB.
                    if (LoginUserOptions.EnableFootwear)
                        ldata.ManualBarcode = _viewModel._productDetailsData.IsMBProduct;
                    else
                        ldata.ManualBarcode = _viewModel._productDetailsData.IsMB;
                    // The unique flag comes from the window's own header data, so tempMBUC must
                    // still be the window whose OK was clicked.
                    ldata.IsUnique = tempMBUC._headerData.UniqueKey;
                    // Quantity is the total from the product details, not a count of barcodes.
                    // Rate, MRP, margin, sales rate and discount are all taken from the first
                    // window row.
                    ldata.Qty = _viewModel._productDetailsData.TotalQty;
                    ldata.Rate = bodyList[0].PurchaseRate;
                    ldata.MRP = bodyList[0].MRP;
                    ldata.MarginPercentage = bodyList[0].Margin;
                    ldata.SalesRate = bodyList[0].SalesRate;
                    ldata.SaleDiscPercentage = bodyList[0].SDiscRate;
                    // Earlier RMA entries on the row are dropped, and each window row then adds
                    // one RMA entry with its barcode.
                    ldata.RMADataSource.Clear();
                    foreach (ProductDetailsBodyData b in bodyList)
                    {
                        RMAData rMAData = new RMAData();
                        rMAData.SerialNo = b.Barcode;
                        ldata.RMADataSource.Add(rMAData);
                    }
                    // LineInfo becomes the barcodes joined by ", ", with no separator after the
                    // last. Example: A, B and C give "A, B, C", and a single barcode A gives "A".
                    ldata.LineInfo =  string.Empty;
                    int count = 0;
                  
                    foreach(RMAData data in ldata.RMADataSource)
                    {
                        count++;
                        if (count < ldata.RMADataSource.Count)
                        {
                            ldata.LineInfo = ldata.LineInfo + data.SerialNo + ", ";
                        }
                        else
                        {
                            ldata.LineInfo = ldata.LineInfo + data.SerialNo;
                        }
                    }
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            catch
            { }
        }
        #endregion

        /// <summary>
        /// Flattens the RMA serial numbers of every body row that has any into one lowercased list.
        /// Duplicates and input order are kept. With no such rows the list is empty.
        /// </summary>
        private List<string> GetBarcodeList()
        {
            List<string> _List = new List<string>();
            var array = _viewModel._bodyDataSource.Where(x=>x.RMADataSource != null && x.RMADataSource.Count > 0).Select(x => x.RMADataSource.Select(n => n.SerialNo.ToLower()).ToList()).ToList();
            if (array != null && array.Count > 0)
            {
                foreach (var i in array)
                {
                    foreach (var k in i)
                    {
                        _List.Add(k);
                    }
                }
            }
            return _List;
        }

        #region ProductDetails window for FootWearProduct
        /// <summary>
        /// Opens the footwear size-details window only when From size, To size and a positive total
        /// quantity are all set; otherwise it shows one combined message. Header date, price list
        /// and AMLTSR, but not SMarkUp, are copied into the product details first. Like the
        /// manual-barcode path, it shows the window without waiting and handles OK in
        /// btnPDOk_Click1.
        /// </summary>
        private void ProductDetailsForFootWearWindow()
        {
            if (_viewModel._productDetailsData.FromSize != null && _viewModel._productDetailsData.FromSize.Id>0
                && _viewModel._productDetailsData.ToSize != null && _viewModel._productDetailsData.ToSize.Id > 0
                && _viewModel._productDetailsData.TotalQty > 0)
            {
                _viewModel._productDetailsData.Date = _viewModel._headerData.Date;
                _viewModel._productDetailsData.PriceList = _viewModel._headerData.PriceList;
                _viewModel._productDetailsData.AMLTSR = _viewModel._headerData.AMLTSR;
                tempFootWearUC = new ProductSizeDetailsForFootWearUC(_viewModel._productDetailsData);
                tempCWin = new CustomWindow(tempFootWearUC, "OK", "Cancel", "Size Details", true);
                tempCWin.Width = 1200;
                tempCWin.Height = 700;
                tempCWin.Show();
                tempCWin.btnOk.Click += btnPDOk_Click1;
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select From Size,To Size and Total Qty.");
            }
        }

        private void btnPDOk_Click1(object sender, RoutedEventArgs e)
        {
            OkButtonClickProcessForFootwear();
        }
        /// <summary>
        /// The window must pass footwear validation and then quantity validation before its rows
        /// are copied to the body, the window is closed and focus returns to the product box. A
        /// failed footwear check, or a null tempFootWearUC, shows the sale-rate message and keeps
        /// the window open.
        /// </summary>
        private void OkButtonClickProcessForFootwear()
        {
            if (tempFootWearUC != null && tempFootWearUC.ValidationForFootwear())
            {
                    if (tempFootWearUC.QtyValidation())
                    {
                        AddingProductDetailsDatatoBodyForFootwear(tempFootWearUC._bodyDataSource);
                        tempCWin.Close();
                        comboProduct.Focus();
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please Enter Valid Quantity");
                    }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "SaleRate should be greater than zero in the body.");
            }
        }
        #endregion
    }
}
