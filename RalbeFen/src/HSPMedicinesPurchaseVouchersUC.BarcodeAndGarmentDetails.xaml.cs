/*
 * Fills the body grid of a purchase voucher from three sources: a scanned serial number, a product
 * picked in the header, and size-detail popups for garment and footwear products. In the scan
 * path, BarcodeAddingProcess asks abh for matching barcode records as an XML string and picks one
 * element, either directly or through DuplicateBarcodePopUpUC. AddRMADatatoDataGridPV then either
 * raises the quantity of a matching existing row or fills the last row of
 * _viewModel._bodyDataSource, which serves as the blank entry row, and asks the view model to
 * append a fresh one. The size paths open a CustomWindow held in tempCWin, with tempMBUC or
 * tempFootWearUC inside it, and finish in that window's OK-button handler, which validates and
 * copies the popup rows into the same last body row.
 * DisableColorAndSizeFieldsBasedOnProductBarcodeType separately turns a row's Color and Size cells
 * on or off according to the product's barcode type.
 */
#region Directives
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using System.Data;
using RalbeFen.Helpers;
using ZendaVan.Configuration;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
#endregion

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesPurchaseVouchersUC.xaml
    /// </summary>
    public partial class HSPMedicinesPurchaseVouchersUC : UserControl, ITransaction
    {
        #region CommonMethods
        /// <summary>
        /// Enables or disables the Color and Size cells of the grid row bound to data, based on the
        /// product's barcode type. For any barcode type other than the five listed below, it
        /// replaces data.Size and data.Color with new empty CommonMstData and disables the cells.
        /// When no product is set, or the type is one of the listed ones, the cells are enabled.
        /// </summary>
        private void DisableColorAndSizeFieldsBasedOnProductBarcodeType(MedicinesPurchaseVouchersBodyData data)
        {
            // The position in the view model's source list is used as the grid item index, so both
            // collections must keep the same order.
            int i = _viewModel._bodyDataSource.IndexOf(data);
            // ContainerFromIndex returns null when the row has not been generated, for example
            // when virtualization has not created it because it is off screen.
            DataGridRow row = dgBody.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow;
            if (row == null)
            {
                // Forcing a layout pass and scrolling the item into view makes the generator
                // create the row, so the second ContainerFromIndex call can return it.
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[i]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
            }
            if (row != null)
            {
                // The cells presenter is looked up in the row's visual tree; it can be missing
                // until the row's cells have been realized.
                DataGridCellsPresenter cellsPresenter = GetVisualChild<DataGridCellsPresenter>(row);
                if (cellsPresenter == null)
                {
                    // Scrolling to row i and the first column gives the row a chance to realize
                    // its cells before the lookup is retried.
                    dgBody.ScrollIntoView(i, dgBody.Columns[0]);
                    cellsPresenter = GetVisualChild<DataGridCellsPresenter>(row);
                }
                if (cellsPresenter != null)
                {
                    if (cellsPresenter.Items != null)
                    {
                        // Only visible columns are collected, so a hidden Color or Size column is
                        // never toggled. IndexOf gives -1 for a column that is not in the grid,
                        // and the item >= 0 checks below skip that case.
                        List<int> colsIndexes = new List<int>();
                        if (dgColor.Visibility == Visibility.Visible)
                            colsIndexes.Add(dgBody.Columns.IndexOf(dgColor));
                        if (dgSize.Visibility == Visibility.Visible)
                            colsIndexes.Add(dgBody.Columns.IndexOf(dgSize));

                        {
                            if (data.Product != null && data.Product.Id > 0)
                            {
                                // Product master data is loaded to read the barcode type stored in
                                // IsSerialNoProduct.
                                MstBaseUnitData mstbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                                // True when the barcode type is none of ManualBarcode5,
                                // NoBarcode1, BatchBarcode6, ServiceItemBarcode13 or
                                // CodeWiseScheme9. If the master record is null, control goes to
                                // the else branch and the cells are enabled.
                                if (mstbu != null && (mstbu.IsSerialNoProduct != Convert.ToInt32(PrivoLia.BarcodeTypeId.ManualBarcode5) && mstbu.IsSerialNoProduct != Convert.ToInt32(PrivoLia.BarcodeTypeId.NoBarcode1) && mstbu.IsSerialNoProduct != Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcode6) && mstbu.IsSerialNoProduct != Convert.ToInt32(PrivoLia.BarcodeTypeId.ServiceItemBarcode13) && mstbu.IsSerialNoProduct != Convert.ToInt32(PrivoLia.BarcodeTypeId.CodeWiseScheme9)))
                                {
                                    // The editing template's combo gets a fresh ItemsSource from
                                    // the view model's SizeList, and the row's Size is set to an
                                    // empty CommonMstData so that no earlier selection stays on
                                    // the row.
                                    ComboBox size = dgSize.CellEditingTemplate.LoadContent() as ComboBox;
                                    if (size != null)
                                    {
                                        data.Size = new CommonMstData();
                                        size.ItemsSource = null;
                                        size.ItemsSource = _viewModel.SizeList;
                                    }
                                    ComboBox color = dgColor.CellEditingTemplate.LoadContent() as ComboBox;
                                    if (color != null)
                                    {
                                        data.Color = new CommonMstData();
                                        color.ItemsSource = null;
                                        color.ItemsSource = _viewModel.ColorList;
                                    }
                                    // Disables each collected cell; a cell whose container has not
                                    // been generated is skipped.
                                    foreach (int item in colsIndexes)
                                    {
                                        if (item >= 0)
                                        {
                                            DataGridCell c = cellsPresenter.ItemContainerGenerator.ContainerFromIndex(item) as DataGridCell;
                                            if (c != null)
                                                c.IsEnabled = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // The barcode type is one of the listed ones, or no master
                                    // record was found, so Color and Size stay editable.
                                    foreach (int item in colsIndexes)
                                    {
                                        if (item >= 0)
                                        {
                                            DataGridCell c = cellsPresenter.ItemContainerGenerator.ContainerFromIndex(item) as DataGridCell;
                                            if (c != null)
                                                c.IsEnabled = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With no product on the row, Color and Size are left editable.
                                foreach (int item in colsIndexes)
                                {
                                    if (item >= 0)
                                    {
                                        DataGridCell c = cellsPresenter.ItemContainerGenerator.ContainerFromIndex(item) as DataGridCell;
                                        if (c != null)
                                            c.IsEnabled = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Button Add and Button Barcode Code

        //Add Product Details to the DataGrid on Pressing the Add Button
        private void SetSerialNoDataorProductDatatoDataGridByClickingAddButton()
        {
            // Checks run in priority order: a typed SerialNo wins over a header Product, which
            // wins over MProduct. A header holding both a serial number and a product therefore
            // takes the barcode path.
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
                    if (_viewModel._headerData.MProduct != null && _viewModel._headerData.MProduct.Id > 0)
                    {
                        BarcodeProductAddedtoBody();
                    }
                    else
                    {
                        // With no serial number and no product, a missing Branch is reported
                        // first; otherwise the user is prompted for SerialNo. Focus moves to the
                        // matching input in each case.
                        if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                        {
                            if (string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter SerialNo.");
                                txtSerialNo.Focus();
                            }
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter Branch.");
                            comboBranch.Focus();
                        }
                    }
        }
        #endregion

        #region Reposting Method
        public bool Reposting()
        {
            // Returns true only when the confirmation dialog's result is true, that is, when Yes
            // was chosen; any other result returns false.
            if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Do you want to Repost the Transaction", "Yes", "No") == true)
                return true;
            else
                return false;
        }
        #endregion

        #region Barcode, Enter SerialNo Button Click and TextBox Enter, Lost Focus Event Code


        private void BarcodeAddingProcess()
        {
            {
                // The serial number is looked up against the header storage bin, branch and
                // barcode configuration list. The returned string is parsed into XElements, one
                // for each candidate barcode record.
                string a = abh.BarcodeDataAddedtoBodyByEnteringSerialNoPV(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sbConfigList);
                List<XElement> xlist = abh.GetXelementListByGivenString(a);
                if (xlist != null && xlist.Count > 0)
                {
                    // When AddProductsToBodyByScanInPurchase is on, a single match is added
                    // without a prompt and several matches open a chooser. When the option is off,
                    // the chooser opens even for a single match.
                    if (LoginUserOptions.AddProductsToBodyByScanInPurchase)
                    {
                        if (xlist.Count == 1)
                        {
                            AddRMADatatoDataGridPV(xlist[0]);
                            // Focus returns to the serial number box so the next scan can follow
                            // at once.
                            txtSerialNo.Focus();
                        }
                        else
                        {
                            // OKClicked is read straight after the popup is created. The chosen
                            // element is taken from dubp.xEle only when OK was clicked, so a
                            // cancel adds nothing.
                            DuplicateBarcodePopUpUC dubp = new DuplicateBarcodePopUpUC(xlist, _fmData.MenuItemId);
                            if (dubp.cwin.OKClicked == true)
                            {
                                AddRMADatatoDataGridPV(dubp.xEle);
                                txtSerialNo.Focus();
                            }
                        }
                    }
                    else
                    {
                        DuplicateBarcodePopUpUC dubp = new DuplicateBarcodePopUpUC(xlist, _fmData.MenuItemId);
                        if (dubp.cwin.OKClicked == true)
                        {
                            AddRMADatatoDataGridPV(dubp.xEle);
                            txtSerialNo.Focus();
                        }
                    }
                }
            }
        }
        //Add RMA Data to the DataGrid
        public void AddRMADatatoDataGridPV(XElement xele)
        {
            // Any exception is shown as an error message and the grid is left as it was at that
            // point. This covers an empty body list, a missing Barcode attribute (reading .Value
            // on a null attribute throws) and a number or date attribute that cannot be converted.
            try
            {
                // The last body row is the blank entry row that a new scan fills. With an empty
                // list the index is -1 and the exception is caught below.
                MedicinesPurchaseVouchersBodyData data = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                if (data != null)
                {
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();

                    // If ProductId is absent, product remains the newly created instance, and the
                    // product.Id > 0 check below decides whether anything is added.
                    if (xele.Attribute("ProductId") != null)
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("UnitId") != null)
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    // When both UnitId and Unit are present, the unit looked up by name wins
                    // because it is assigned last.
                    if (xele.Attribute("Unit") != null)
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    if (product.Id > 0)
                    {
                        MstBaseUnitData pdata = _mph.GetMstBaseUnitDataByGivenId(product.Id);

                        // If no unit could be resolved from the element, the product's base unit
                        // is used, so the match below always compares against a concrete unit.
                        if (unit.Id == 0)
                        {
                            unit = pdata.BaseUnit;
                        }
                        List<MedicinesPurchaseVouchersBodyData> l = new List<MedicinesPurchaseVouchersBodyData>();
                        // When SM, garments or footwear is enabled and the barcode type passes
                        // ValidationForAllBarcodeTypes, a row matches only if its MRP, PRate,
                        // SalesRate, expiry date (date part only), margin and sale discount also
                        // equal the element's values. Otherwise only product, unit and barcode are
                        // compared. In both branches, Color, Size, Rack and StyleNo are checked
                        // only when the element carries that attribute, and barcode and StyleNo
                        // are compared case-insensitively.
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                            && bvh.ValidationForAllBarcodeTypes(pdata.IsSerialNoProduct))
                        {
                            l = _viewModel._bodyDataSource.Where(
                                    x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) &&
                                         x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&
                                         x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) &&
                                        x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value)) &&
                                        x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value)) &&
                                        x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date) &&
                                        x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value)) &&
                                        x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value)) &&
                                        (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                                        (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                        (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                        (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                  ).ToList();
                        }
                        else
                        {
                            l = _viewModel._bodyDataSource.Where(
                                      x => x.Product.Id.Equals(product.Id) &&
                                           x.Unit.Id.Equals(unit.Id) &&
                                           x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&
                                           (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                                           (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                           (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                           (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                    ).ToList();
                        }
                        // Example: on the first scan of a barcode no row matches, so the blank
                        // last row is filled. Scanning the same barcode again finds that row here
                        // and adds to its Qty instead of creating a second line. Only the first
                        // matching row is updated.
                        if (l != null && l.Count > 0)
                        {
                            if (_viewModel._headerData.QtyPopUp)
                            {
                                // With the quantity popup on, the current quantity plus one is
                                // offered; for a Qty of 3 the popup opens at 4. Cancelling keeps
                                // 3.
                                l[0].Qty = QtyUpdationProcess(l[0].Qty);
                            }
                            else
                                l[0].Qty = l[0].Qty + 1;
                            _viewModel._headerData.SerialNo = string.Empty;
                            // For this menu item, AcceptedQty is raised by one as well.
                            if (_menuItemId.Equals((int)(TalleTor.LandevelEnums.MenuItemId.MELVERIOGARMENTS2128)))
                            {
                                l[0].AcceptedQty = l[0].AcceptedQty + 1;
                            }
                            if (_viewModel.ValidationForGetMarginPercentage(2090))
                                data.MarginPercentage = _viewModel.GetMarginPercentageFromMst(l[0]);
                        }
                        else
                        {
                            // For a new row, QtyUpdationProcess(0) offers 1 in the popup, or
                            // returns 1 when the popup is off. A result of 0, which happens when
                            // the popup is cancelled, leaves the row unfilled and stops here.
                            data.Qty = QtyUpdationProcess(0);
                            if (data.Qty.Equals(0))
                            {
                                return;
                            }
                            // The unit is overwritten only when one was resolved, so an unresolved
                            // unit keeps the row's existing value.
                            data.Product = product;
                            if (unit.Id > 0)
                                data.Unit = unit;
                            if (xele.Attribute("ColorId") != null)
                                data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null)
                                data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null)
                                data.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null)
                                data.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null)
                                data.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("ConsignmentNo") != null)
                                data.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null)
                                data.PartNo2 = xele.Attribute("PartNo2").Value;
                            if (xele.Attribute("Rate") != null)
                                data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                            // Products whose barcode type passes the check are marked with
                            // ManualBarcode = 1 and IsUnique = 0.
                            if (bvh.ValidationForAllBarcodeTypes(pdata.IsSerialNoProduct))
                            {
                                data.ManualBarcode = 1;
                                data.IsUnique = 0;
                            }
                            if (xele.Attribute("Barcode") != null)
                                data.LineInfo = xele.Attribute("Barcode").Value;
                            if (xele.Attribute("AddlCommissionRate") != null)
                                data.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);
                            if (xele.Attribute("MRP") != null)
                            {
                                data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                            if (xele.Attribute("RatioWithVAT") != null)
                            {
                                data.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            }
                            if (xele.Attribute("RatioWithoutVAT") != null)
                            {
                                data.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            }
                            if (xele.Attribute("SalesRate") != null)
                            {
                                data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                            }
                            if (xele.Attribute("RackId") != null)
                                data.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                            if (xele.Attribute("StyleNo") != null)
                                data.StyleNo = xele.Attribute("StyleNo").Value;

                            // The scanned barcode is also recorded as an RMA serial entry on the
                            // row. GetBarcodeList later reads these entries to collect every
                            // barcode already in the body.
                            RMAData rmaData = new RMAData();
                            rmaData.SerialNo = xele.Attribute("Barcode").Value;
                            data.RMADataSource.Add(rmaData);

                            if (_viewModel.ValidationForGetMarginPercentage(2090))
                                data.MarginPercentage = _viewModel.GetMarginPercentageFromMst(data);

                            // Appending a new blank row makes it the last row, so the next scan
                            // fills that row instead of this one. SerialNo is then cleared for the
                            // next entry.
                            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                            _viewModel._headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex) { msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message); }
        }
        /// <summary>
        /// Returns the quantity to use. With the popup off, it always returns 1. With the popup on,
        /// QtyUpdationWindowUC is preset to qty + 1 and returns the entered Qty on OK or the passed
        /// qty on cancel; for example, qty 0 with cancel returns 0.
        /// </summary>
        private decimal QtyUpdationProcess(decimal qty)
        {
            // A new decimal is zero; every branch below assigns it.
            decimal d = new decimal();
            if (this._viewModel._headerData.QtyPopUp)
            {
                QtyUpdationWindowUC qty1 = new QtyUpdationWindowUC(qty + 1);
                if (qty1._cwin.OKClicked == true)
                {
                    d = Convert.ToDecimal(qty1.data.Qty);
                }
                else
                {
                    d = qty;
                }
            }
            else
            {
                d = 1;
            }
            return d;
        }
        //GarmentsAndFootwearProductDetailsForMBProduct
        private void GarmentsAndFootwearProductDetailsForMBProduct()
        {
            // The checks run in order: product selected, barcode type accepted, from-size
            // selected, TotalQty > 0. Only the first failing check's message is shown.
            if (_viewModel._productDetailsData.Product != null && _viewModel._productDetailsData.Product.Id > 0)
            {
                if (_viewModel.bvh.ValidationForAllBarcodeTypes(_viewModel._productDetailsData.IsSerialNoProduct))
                {
                    if (_viewModel._productDetailsData.FromSize != null && _viewModel._productDetailsData.FromSize.Id > 0)
                    {
                        if (_viewModel._productDetailsData.TotalQty > 0)
                        {
                            // Header date, price list, AMLTSR and SMarkUp are copied into the
                            // shared product details data before it is handed to the popup.
                            _viewModel._productDetailsData.Date = _viewModel._headerData.Date;
                            _viewModel._productDetailsData.PriceList = _viewModel._headerData.PriceList;
                            _viewModel._productDetailsData.AMLTSR = _viewModel._headerData.AMLTSR;
                            _viewModel._productDetailsData.SMarkUp = _viewModel._headerData.SMarkUp;
                            // The lowercased serial numbers already present in any body row are
                            // passed to the popup together with the product details.
                            List<string> list = GetBarcodeList();
                            tempMBUC = new MBProductSizeDetailsForGarmentsAndFootwearUC(_viewModel._productDetailsData, list);
                            // The window and its inner control are kept in fields because the work
                            // finishes later in btnPDOk_Click2, not in this method.
                            tempCWin = new CustomWindow(tempMBUC, "OK", "Cancel", "Size Details", true)
                            {
                                Width = 1200,
                                Height = 700
                            };
                            tempCWin.Show();
                            // The OK handler is attached to the new window instance after Show.
                            // Each call creates a new tempCWin, replacing the previous reference.
                            tempCWin.btnOk.Click += btnPDOk_Click2;
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Total Qty should be greater than zero.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please select size.");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Product should be SerialNoBarcode/ManualBarcode/BatchBarcode product.");
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please select product.");
            }
        }
        private void btnPDOk_Click2(object sender, RoutedEventArgs e)
        {
            // Handles OK in the MB size-details window opened by
            // GarmentsAndFootwearProductDetailsForMBProduct.
            OkButtonClickProcessForGarmentsForMBProduct();
        }
        //OkButtonClickProcessForGarmentsForMBProduct
        private void OkButtonClickProcessForGarmentsForMBProduct()
        {
            // The popup is validated in order: sale rate, barcodes, quantity. The window closes
            // only when all three pass; otherwise a message is shown and the window stays open for
            // correction.
            if (tempMBUC != null && tempMBUC.SaleRateValidation())
            {
                if (tempMBUC.BarcodeValidation())
                {
                    if (tempMBUC.QtyValidation())
                    {
                        // The popup's rows are copied into the last body row before the window is
                        // closed, and focus then returns to the product combo for the next entry.
                        AddingProductDetailsDatatoBodyForMBProduct(tempMBUC._bodyDataSource);
                        tempCWin.Close();
                        comboProduct.Focus();
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Enter Valid Quantity");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Barcode should not be empty in the body.");
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "SaleRate should be greater than zero in the body.");
            }
        }
        //AddingProductDetailsDatatoBodyForMBProduct
        private void AddingProductDetailsDatatoBodyForMBProduct(System.Collections.ObjectModel.ObservableCollection<ProductDetailsBodyData> bodyList)
        {
            // Fills the last body row from the popup. Product attributes come from
            // _productDetailsData. Rate, MRP, margin, sales rate and discount come from the first
            // popup row only, and the quantity is TotalQty. Each popup row's barcode becomes one
            // RMA entry. An exception is swallowed, which can leave the row partly filled. Nothing
            // happens for a null or empty list.
            try
            {
                if (bodyList != null && bodyList.Count > 0)
                {
                    MedicinesPurchaseVouchersBodyData data = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                    data.Product = _viewModel._productDetailsData.Product;
                    data.Brand = _viewModel._productDetailsData.Brand;
                    data.Category = _viewModel._productDetailsData.Category;
                    data.SubCategory = _viewModel._productDetailsData.SubCategory;
                    data.Type = _viewModel._productDetailsData.Type;
                    data.SubType = _viewModel._productDetailsData.SubType;
                    data.Style = _viewModel._productDetailsData.Style;
                    data.Variant = _viewModel._productDetailsData.Variant;
                    data.Color = _viewModel._productDetailsData.Color;
                    data.Size = _viewModel._productDetailsData.FromSize;
                    data.ConsignmentNo = _viewModel._productDetailsData.ConsignmentNo;
                    data.PartNo2 = _viewModel._productDetailsData.PartNo2;
                    // Footwear uses the IsMBProduct flag for ManualBarcode; every other setup uses
                    // IsMB.
                    if (LoginUserOptions.EnableFootwear)
                        data.ManualBarcode = _viewModel._productDetailsData.IsMBProduct;
                    else
                        data.ManualBarcode = _viewModel._productDetailsData.IsMB;
                    // IsUnique is read from tempMBUC, so this method relies on the MB popup field
                    // still being set.
                    data.IsUnique = tempMBUC._headerData.UniqueKey;
                    data.Qty = _viewModel._productDetailsData.TotalQty;
                    data.Rate = bodyList[0].PurchaseRate;
                    data.MRP = bodyList[0].MRP;
                    data.MarginPercentage = bodyList[0].Margin;
                    data.SalesRate = bodyList[0].SalesRate;
                    data.SaleDiscPercentage = bodyList[0].SDiscRate;
                    // Earlier serial entries are cleared so that the row holds only the barcodes
                    // from this popup.
                    data.RMADataSource.Clear();
                    foreach (ProductDetailsBodyData item in bodyList)
                    {
                        RMAData rmaData = new RMAData();
                        rmaData.SerialNo = item.Barcode;
                        data.RMADataSource.Add(rmaData);
                    }
                    // LineInfo becomes the barcodes joined by ", ". The counter finds the last
                    // entry so it gets no trailing separator; for barcodes A, B and C the result
                    // is "A, B, C".
                    data.LineInfo = string.Empty;
                    int i = 0;
                    foreach (RMAData item in data.RMADataSource)
                    {
                        i++;
                        if (i < data.RMADataSource.Count)
                        {
                            data.LineInfo = data.LineInfo + item.SerialNo + ", ";
                        }
                        else
                        {
                            data.LineInfo = data.LineInfo + item.SerialNo;
                        }
                    }
                    // A new blank row is appended, so later entries do not overwrite this one.
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Flattens the lowercased serial numbers of every body row that has RMA entries into one
        /// list. Duplicates are kept, and the list is empty when no row has entries.
        /// </summary>
        private List<string> GetBarcodeList()
        {
            List<string> alllist = new List<string>();

            var barcodeLists = _viewModel._bodyDataSource
                                             .Where(x => x.RMADataSource != null && x.RMADataSource.Count > 0)
                                             .Select(x => x.RMADataSource.Select(y => y.SerialNo.ToLower()).ToList())
                                             .ToList();
            if (barcodeLists != null && barcodeLists.Count > 0)
            {
                foreach (var item in barcodeLists)
                {
                    foreach (var barcode in item)
                    {
                        alllist.Add(barcode);
                    }
                }
            }
            return alllist;
        }
        //ProductDetailsForFootWearWindow
        private void ProductDetailsForFootWearWindow()
        {
            // Both sizes must be selected and TotalQty must be above zero, otherwise one combined
            // message is shown. Date, PriceList and AMLTSR are copied from the header, but SMarkUp
            // is not copied in this path.
            if (_viewModel._productDetailsData.FromSize != null && _viewModel._productDetailsData.FromSize.Id > 0 && _viewModel._productDetailsData.ToSize != null && _viewModel._productDetailsData.ToSize.Id > 0 && _viewModel._productDetailsData.TotalQty > 0)
            {
                _viewModel._productDetailsData.Date = _viewModel._headerData.Date;
                _viewModel._productDetailsData.PriceList = _viewModel._headerData.PriceList;
                _viewModel._productDetailsData.AMLTSR = _viewModel._headerData.AMLTSR;
                // The footwear popup shares the tempCWin field with the MB size path, so tempCWin
                // refers to whichever window was opened last.
                tempFootWearUC = new ProductSizeDetailsForFootWearUC(_viewModel._productDetailsData);
                tempCWin = new CustomWindow(tempFootWearUC, "OK", "Cancel", "Size Details", true)
                {
                    Width = 1200,
                    Height = 700
                };
                tempCWin.Show();
                // The window stays open, and the flow continues in btnPDOk_Click1 when OK is
                // pressed.
                tempCWin.btnOk.Click += btnPDOk_Click1;
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please select From Size,To Size and Total Qty.");
            }
        }
        private void btnPDOk_Click1(object sender, RoutedEventArgs e)
        {
            // Handles OK in the footwear size-details window opened by
            // ProductDetailsForFootWearWindow.
            OkButtonClickProcessForFootwear();
        }
        //OkButtonClickProcessForFootwear
        private void OkButtonClickProcessForFootwear()
        {
            // ValidationForFootwear runs first, then QtyValidation. A failed ValidationForFootwear
            // shows the sale-rate message, and the window stays open on any failure.
            if (tempFootWearUC != null && tempFootWearUC.ValidationForFootwear())
            {
                if (tempFootWearUC.QtyValidation())
                {
                    // The footwear popup's rows are copied into the body, then the window closes
                    // and focus returns to the product combo.
                    AddingProductDetailsDatatoBodyForFootwear(tempFootWearUC._bodyDataSource);
                    tempCWin.Close();
                    comboProduct.Focus();
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Enter Valid Quantity");
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "SaleRate should be greater than zero in the body.");
            }
        }
        #endregion
    }
}
