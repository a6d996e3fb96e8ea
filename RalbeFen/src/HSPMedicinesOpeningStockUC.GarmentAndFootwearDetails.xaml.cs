/*
 * Fills the opening stock body grid from size and color detail dialogs, and changes which entry
 * fields are shown. GenerateClickButtonProcessForRetail and ProductDetailsForFootWearWindow copy
 * header values into the shared _productDetailsData. They then open a non-modal CustomWindow
 * holding a garments or footwear detail control, and keep both in the tempUC/tempFootWearUC and
 * tempCWin fields so the OK handler can read them later. On OK the detail grid's quantity cells
 * are validated and turned into body rows: each one is written into the last body row, then a
 * fresh blank row is appended. Other members enable or disable the Color and Size cells by the
 * product's barcode type, switch field visibility for the IsMB checkboxes, and copy the header
 * expiry date into product rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using System.Windows.Resources;
using System.Windows.Markup;
using Microsoft.Win32;

using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;

using GarlaRex;
using GarlaRex.ControlFactory;

using PrivoLia;
using PrivoLia.HospitalManagementModel;

using RalbeFen.Transactions;
using FensaLia;
using BrivaVio;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class HSPMedicinesOpeningStockUC : UserControl, ITransaction
    {
        #region Methods

        /// <summary>
        /// Enables or disables the visible Color and Size cells of the grid row bound to data.
        /// Cells are disabled, and data's Size and Color reset to new CommonMstData, when the
        /// product's IsSerialNoProduct is none of the five listed barcode type ids. If it matches
        /// one of them, or the row has no product with a positive Id, the cells are enabled.
        /// </summary>
        private void DisableColorAndSizeFieldsBasedOnProductBarcodeType(PrivoLia.HospitalManagementModel.MedicinesOpeningStockBodyData data)
        {
            // The row's position in the source collection is used as its container index, so the
            // grid items are expected to be in the same order as _bodyDataSource.
            int ind = _viewModel._bodyDataSource.IndexOf(data);

            // With row virtualization the container can be null for a row that has not been
            // realized, which is why the null case below forces layout and scrolls the row into
            // view before asking again.
            DataGridRow temprow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(ind);

            if (temprow == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[ind]);
                temprow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(ind);
            }
            if (temprow != null)
            {
                // The cells presenter is looked up in the row's visual tree, because individual
                // DataGridCell containers can only be reached through it.
                DataGridCellsPresenter cellsPresenter = GetVisualChild<DataGridCellsPresenter>(temprow);

                if (cellsPresenter == null)
                {
                    // Scrolling to the row and its first column gives the row a chance to build
                    // its cell presenter if its template has not been applied yet.
                    dgBody.ScrollIntoView(ind, dgBody.Columns[0]);
                    cellsPresenter = GetVisualChild<DataGridCellsPresenter>(temprow);
                }

                if (cellsPresenter != null)
                {
                    if (cellsPresenter.Items != null)
                    {
                        // Only columns that are currently visible are collected. IndexOf returns
                        // -1 for a column not in dgBody.Columns, and the loops below skip that
                        // value with the >= 0 check.
                        List<int> EnableDisableColumns = new List<int>();

                        if (dgColor.Visibility == Visibility.Visible)
                            EnableDisableColumns.Add(dgBody.Columns.IndexOf(dgColor));

                        if (dgSize.Visibility == Visibility.Visible)
                            EnableDisableColumns.Add(dgBody.Columns.IndexOf(dgSize));

                        if (data.Product != null && data.Product.Id > 0)
                        {
                            // The product's base unit record supplies IsSerialNoProduct, which is
                            // compared against the barcode type ids below.
                            MstBaseUnitData mbudt = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                            
                            if (mbudt != null && mbudt.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.EAN08) && mbudt.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.EAN13)
                                 && mbudt.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.UPCA) && mbudt.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId.UPCE)
                                && mbudt.IsSerialNoProduct != Convert.ToInt32(BarcodeTypeId._BARCODE_STANDARD_ID))
                            {
                                // LoadContent builds a new ComboBox from the editing template each
                                // time it is called. That instance gets its ItemsSource reset from
                                // the view model's size list after data.Size is cleared.
                                ComboBox cmbSize = dgSize.CellEditingTemplate.LoadContent() as ComboBox;

                                if (cmbSize != null)
                                {
                                    data.Size = new CommonMstData();
                                    cmbSize.ItemsSource = null;
                                    cmbSize.ItemsSource = _viewModel.SizeList;
                                }

                                // Color is handled the same way as Size: the row's Color is
                                // cleared and the freshly loaded combo gets the view model's color
                                // list.
                                ComboBox cmbColor = dgColor.CellEditingTemplate.LoadContent() as ComboBox;

                                if (cmbColor != null)
                                {
                                    data.Color = new CommonMstData();
                                    cmbColor.ItemsSource = null;
                                    cmbColor.ItemsSource = _viewModel.ColorList;
                                }

                                foreach (int enableIdx in EnableDisableColumns)
                                {
                                    if (enableIdx >= 0)
                                    {
                                        // Cell containers are indexed by column position within
                                        // the row, so enableIdx from dgBody.Columns maps directly
                                        // onto a cell.
                                        DataGridCell EnableDisableTemprow = (DataGridCell)cellsPresenter.ItemContainerGenerator.ContainerFromIndex(enableIdx);

                                        if (EnableDisableTemprow != null)
                                            EnableDisableTemprow.IsEnabled = false;
                                    }
                                }
                            }
                            else
                            {
                                foreach (int enableIndex in EnableDisableColumns)
                                {
                                    if (enableIndex >= 0)
                                    {
                                        DataGridCell EnableDisableTemprow = (DataGridCell)cellsPresenter.ItemContainerGenerator.ContainerFromIndex(enableIndex);

                                        if (EnableDisableTemprow != null)
                                            EnableDisableTemprow.IsEnabled = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A row with no product, or with a product Id of zero or less, gets
                            // its Color and Size cells enabled so they can be filled by hand.
                            foreach (int enableIndex in EnableDisableColumns)
                            {
                                if (enableIndex >= 0)
                                {
                                    DataGridCell EnableDisableTemprow = (DataGridCell)cellsPresenter.ItemContainerGenerator.ContainerFromIndex(enableIndex);

                                    if (EnableDisableTemprow != null)
                                        EnableDisableTemprow.IsEnabled = true;
                                }
                            }
                        }
                    }
                }
                ind = ind + 1;
            }
        }

        /// <summary>
        /// Opens the footwear size detail window, but only when From Size, To Size and a positive
        /// Total Qty have all been chosen. Date, price list and AMLTSR are copied from the header
        /// first so the detail control starts with the same values as the document header.
        /// </summary>
        private void ProductDetailsForFootWearWindow()
        {
            if (_viewModel._productDetailsData.FromSize != null && _viewModel._productDetailsData.FromSize.Id > 0 &&
                _viewModel._productDetailsData.ToSize != null && _viewModel._productDetailsData.ToSize.Id > 0
                && _viewModel._productDetailsData.TotalQty > 0)
            {

                //Date
                _viewModel._productDetailsData.Date = _viewModel._headerData.Date;

                //Price List
                _viewModel._productDetailsData.PriceList = _viewModel._headerData.PriceList;

                //AMLTSR
                _viewModel._productDetailsData.AMLTSR = _viewModel._headerData.AMLTSR;

                // The control and window are kept in fields because the OK click handler runs
                // later and reads the entered quantities from tempFootWearUC.
                tempFootWearUC = new ProductSizeDetailsForFootWearUC(_viewModel._productDetailsData);
                tempCWin = new GarlaRex.ControlFactory.CustomWindow(tempFootWearUC, "OK", "Cancel", "Size Details", true);

                tempCWin.Width = 1200;
                tempCWin.Height = 700;
                // Show opens the window without blocking, so this method returns at once and the
                // body is filled only when OK is clicked.
                tempCWin.Show();

                // Each call creates a new window, so this handler is attached once per window.
                tempCWin.btnOk.Click += new RoutedEventHandler(btnPDOk_Click1);
            }
            else
            {
                msh.MessageBox(MessageType.Alert, "Please select From Size,To Size and Total Qty.");
            }
        }

        void btnPDOk_Click1(object sender, RoutedEventArgs e)
        {
            OkButtonClickProcessForFootwear();
        }

        /// <summary>
        /// Runs the footwear control's own validation and quantity check before anything is copied.
        /// The window stays open when either check fails, so the user can correct the values and
        /// press OK again.
        /// </summary>
        private void OkButtonClickProcessForFootwear()
        {
            if (tempFootWearUC != null && tempFootWearUC.ValidationForFootwear())
            {
                if (tempFootWearUC.QtyValidation() == true)
                {
                    // Body rows are added before the window is closed, while tempFootWearUC and
                    // its grid are still available to read from.
                    AddingProductDetailsDatatoBodyForFootwear(tempFootWearUC._bodyDataSource);

                    tempCWin.Close();
                    comboProduct.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Alert, "Please Enter Valid Quantity");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Alert, "SaleRate should be greater than zero in the body.");
            }
        }

        /// <summary>
        /// Turns each non-zero cell of the footwear size grid into one opening stock line. Every
        /// quantity column whose SortMemberPath contains "SizeQty" carries its size in Tag. Each
        /// detail row supplies product, classification, color, consignment, part number and rates.
        /// For example, 3 size columns and 2 counted rows with 5 non-zero cells yield 5 new lines,
        /// grouped by size column.
        /// </summary>
        private void AddingProductDetailsDatatoBodyForFootwear(ObservableCollection<ProductDetailsFootWearBodyData> bodyList)
        {
            try
            {
                foreach (System.Windows.Controls.DataGridColumn objdc in tempFootWearUC.dgBody.Columns)
                {
                    if (objdc != null)
                    {
                        EntryDataGridQtyColumn qtycolumn = objdc as EntryDataGridQtyColumn;

                        if (qtycolumn != null && qtycolumn.SortMemberPath.Contains("SizeQty"))
                        {
                            int lstcount = 0;

                            foreach (ProductDetailsFootWearBodyData bodydata in bodyList)
                            {
                                // lstcount counts rows seen so far, and the check below lets
                                // through only rows before the last one, so the final item in
                                // bodyList is never copied.
                                lstcount++;

                                if (lstcount < bodyList.Count)
                                {
                                    decimal qty = default(decimal);
                                    qty = tempFootWearUC.GetCellValue(qtycolumn, bodydata);

                                    if (qty > 0)
                                    {
                                        // The last body row is treated as the blank entry row. It
                                        // is filled in place here, and the new row appended below
                                        // becomes the next blank row, so the grid always ends with
                                        // an empty line.
                                        MedicinesOpeningStockBodyData OpnngStckBodyData = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];

                                        OpnngStckBodyData.Product = bodydata.Product;
                                        OpnngStckBodyData.Brand = bodydata.Brand;
                                        OpnngStckBodyData.Category = bodydata.Category;
                                        OpnngStckBodyData.SubCategory = bodydata.SubCategory;
                                        OpnngStckBodyData.Type = bodydata.Type;
                                        OpnngStckBodyData.SubType = bodydata.SubType;
                                        OpnngStckBodyData.Style = bodydata.Style;
                                        OpnngStckBodyData.Variant = bodydata.Variant;
                                        OpnngStckBodyData.Color = bodydata.Color;
                                        if (qtycolumn.Tag != null)
                                        {
                                            // The size comes from the column's Tag rather than
                                            // from the row. A Tag that is not CommonMstData leaves
                                            // the body row's previous Size unchanged.
                                            CommonMstData _size = qtycolumn.Tag as CommonMstData;

                                            if (_size != null)
                                                OpnngStckBodyData.Size = _size;
                                        }

                                        OpnngStckBodyData.ConsignmentNo = bodydata.ConsignmentNo;
                                        OpnngStckBodyData.PartNo2 = bodydata.PartNo2;
                                        OpnngStckBodyData.Qty = qty;
                                        OpnngStckBodyData.Rate = bodydata.PurchaseRate;
                                        OpnngStckBodyData.MRP = bodydata.MRP;
                                        OpnngStckBodyData.MarginPercentage = bodydata.Margin;
                                        OpnngStckBodyData.SalesRate = bodydata.SalesRate;
                                        OpnngStckBodyData.SaleDiscPercentage = bodydata.SDiscRate;
                                                                               
                                        MedicinesOpeningStockBodyData newData = new MedicinesOpeningStockBodyData(_viewModel);
                                        _viewModel._bodyDataSource.Add(newData);
                                    }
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

        /// <summary>
        /// Opens the garments size and color detail window when a product with a positive Id is
        /// selected. Date, price list, AMLTSR and shelf mark up are copied from the header into
        /// _productDetailsData, which is passed to the detail control.
        /// </summary>
        private void GenerateClickButtonProcessForRetail()
        {
            if (_viewModel._productDetailsData.Product != null && _viewModel._productDetailsData.Product.Id > 0)
            {

                //Date
                _viewModel._productDetailsData.Date = _viewModel._headerData.Date;

                //Price List
                _viewModel._productDetailsData.PriceList = _viewModel._headerData.PriceList;

                //AMLTSR
                _viewModel._productDetailsData.AMLTSR = _viewModel._headerData.AMLTSR;

                //Shelf Mark Up
                _viewModel._productDetailsData.SMarkUp = _viewModel._headerData.SMarkUp;

                tempUC = new ProductDetailsGarmentsUC(_viewModel._productDetailsData);
                // The OK, Cancel and title arguments set the window's buttons and caption. The
                // window is kept in tempCWin so the OK handler can close it once validation
                // passes.
                tempCWin = new GarlaRex.ControlFactory.CustomWindow(tempUC, "OK", "Cancel", "Size Details", true);

                tempCWin.Width = 1200;
                tempCWin.Height = 700;
                tempCWin.Show();

                tempCWin.btnOk.Click += new RoutedEventHandler(btnPDOk_Click);
            }
            else
            {
                msh.MessageBox(MessageType.Alert, "Please select product.");
            }
        }

        void btnPDOk_Click(object sender, RoutedEventArgs e)
        {
            OkButtonClickProcessForGarments();
        }

        /// <summary>
        /// The sale rate check runs first and the quantity check second. Only when both pass are
        /// lines added, the window closed and focus returned to the product combo for the next
        /// entry.
        /// </summary>
        private void OkButtonClickProcessForGarments()
        {
            if (tempUC != null && tempUC.SaleRateValidation())
            {
                if (tempUC.QtyValidation() == true)
                {
                    AddingProductDetailsDatatoBody(tempUC._bodyDataSource);

                    tempCWin.Close();
                    comboProduct.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Alert, "Please Enter Valid Quantity");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Alert, "SaleRate should be greater than zero in the body.");
            }
        }

        /// <summary>
        /// Builds opening stock lines from the garments grid, where each quantity column whose
        /// SortMemberPath contains "ColorQty" stands for one color (held in Tag) and each row for
        /// one size. Product and classification come from _productDetailsData, while rates come
        /// from the row. For example, 2 color columns by 3 size rows with quantities in 4 cells
        /// give 4 lines, added column by column so lines of one color stay together.
        /// </summary>
        private void AddingProductDetailsDatatoBody(ObservableCollection<ProductDetailsBodyData> bodyList)
        {
            try
            {
                foreach (System.Windows.Controls.DataGridColumn objdc in tempUC.dgBody.Columns)
                {
                    if (objdc != null)
                    {
                        EntryDataGridQtyColumn qtycolumn = objdc as EntryDataGridQtyColumn;

                        if (qtycolumn != null && qtycolumn.SortMemberPath.Contains("ColorQty"))
                        {
                            foreach (ProductDetailsBodyData bodydata in bodyList)
                            {
                                decimal qty = default(decimal);
                                // Only cells with a quantity above zero produce a line. Zero or
                                // negative values are passed over without adding a row.
                                qty = tempUC.GetCellValue(qtycolumn, bodydata);

                                if (qty > 0)
                                {
                                    // As with footwear, the last body row is filled in place and a
                                    // new blank row is appended after it. The body collection has
                                    // to hold at least that one blank row before this runs.
                                    MedicinesOpeningStockBodyData OpnngStckBodyData = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];

                                    OpnngStckBodyData.Product = _viewModel._productDetailsData.Product;
                                    OpnngStckBodyData.Brand = _viewModel._productDetailsData.Brand;
                                    OpnngStckBodyData.Category = _viewModel._productDetailsData.Category;
                                    OpnngStckBodyData.SubCategory = _viewModel._productDetailsData.SubCategory;
                                    OpnngStckBodyData.Type = _viewModel._productDetailsData.Type;
                                    OpnngStckBodyData.SubType = _viewModel._productDetailsData.SubType;
                                    OpnngStckBodyData.Style = _viewModel._productDetailsData.Style;
                                    OpnngStckBodyData.Variant = _viewModel._productDetailsData.Variant;
                                    if (qtycolumn.Tag != null)
                                    {
                                        CommonMstData _color = qtycolumn.Tag as CommonMstData;

                                        if (_color != null)
                                            OpnngStckBodyData.Color = _color;
                                    }
                                    // Size is taken from the detail row, while color comes from
                                    // the column, matching the grid's size-by-color layout.
                                    OpnngStckBodyData.Size = (CommonMstData)bodydata.Size;
                                    OpnngStckBodyData.ConsignmentNo = _viewModel._productDetailsData.ConsignmentNo;
                                    OpnngStckBodyData.PartNo2 = _viewModel._productDetailsData.PartNo2;
                                    OpnngStckBodyData.Qty = qty;
                                    OpnngStckBodyData.Rate = bodydata.PurchaseRate;
                                    OpnngStckBodyData.MRP = bodydata.MRP;
                                    OpnngStckBodyData.MarginPercentage = bodydata.Margin;
                                    OpnngStckBodyData.SalesRate = bodydata.SalesRate;
                                    OpnngStckBodyData.SaleDiscPercentage = bodydata.SDiscRate;

                                    MedicinesOpeningStockBodyData newData = new MedicinesOpeningStockBodyData(_viewModel);
                                    _viewModel._bodyDataSource.Add(newData);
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

        #endregion Methods

        #region Events

        #region IsMB&FW

        private void chbxFWIsMB_Checked(object sender, RoutedEventArgs e)
        {
            FWIsMBChecked();
        }

        /// <summary>
        /// Shows the product detail fields and switches the size entry to a single size by
        /// relabeling From Size as "Size" and collapsing To Size.
        /// </summary>
        private void FWIsMBChecked()
        {
            spProduct.Visibility = Visibility.Visible;
            spColor.Visibility = Visibility.Visible;
            spBrand.Visibility = Visibility.Visible;
            spCategory.Visibility = Visibility.Visible;
            spSubCategory.Visibility = Visibility.Visible;
            spType.Visibility = Visibility.Visible;
            spSubType.Visibility = Visibility.Visible;
            spVariant.Visibility = Visibility.Visible;
            spStyle.Visibility = Visibility.Visible;
            spStyleNo.Visibility = Visibility.Visible;
            spPartNo2.Visibility = Visibility.Visible;
            // Setting Text replaces the TextBlock's inlines, so a new CustomRun is appended
            // afterwards to put it back into the label.
            lblFromSize.Text = "Size";
            CustomRun newcust2 = new CustomRun();
            lblFromSize.Inlines.Add(newcust2);
            spToSize.Visibility = Visibility.Collapsed;
        }

        private void chbxFWIsMB_Unchecked(object sender, RoutedEventArgs e)
        {
            FWIsMBUnChecked();
        }

        /// <summary>
        /// Reverses FWIsMBChecked: hides the product detail fields, restores the "From Size" label
        /// with a new CustomRun, and shows To Size again for range entry.
        /// </summary>
        private void FWIsMBUnChecked()
        {
            spProduct.Visibility = Visibility.Collapsed;
            spColor.Visibility = Visibility.Collapsed;
            spBrand.Visibility = Visibility.Collapsed;
            spCategory.Visibility = Visibility.Collapsed;
            spSubCategory.Visibility = Visibility.Collapsed;
            spType.Visibility = Visibility.Collapsed;
            spSubType.Visibility = Visibility.Collapsed;
            spVariant.Visibility = Visibility.Collapsed;
            spStyle.Visibility = Visibility.Collapsed;
            spStyleNo.Visibility = Visibility.Collapsed;
            spPartNo2.Visibility = Visibility.Collapsed;
            lblFromSize.Text = "From Size";
            CustomRun newcust2 = new CustomRun();
            lblFromSize.Inlines.Add(newcust2);
            spToSize.Visibility = Visibility.Visible;
        }


        private void chbxIsMB_Checked(object sender, RoutedEventArgs e)
        {
            IsMBChecked();
        }

        /// <summary>
        /// Shows the color, size and total quantity fields and relabels the size field as "Size".
        /// The CustomRun is appended again because assigning Text clears the label's inlines.
        /// </summary>
        private void IsMBChecked()
        {
            spColor.Visibility = Visibility.Visible;
            spFromSize.Visibility = Visibility.Visible;
            lblFromSize.Text = "Size";
            CustomRun newcust2 = new CustomRun();
            lblFromSize.Inlines.Add(newcust2);
            spTotalQty.Visibility = Visibility.Visible;
        }

        private void chbxIsMB_Unchecked(object sender, RoutedEventArgs e)
        {
            IsMBUnchecked();
        }

        /// <summary>
        /// Collapses the color, size and total quantity panels. It does not change the size label
        /// text.
        /// </summary>
        private void IsMBUnchecked()
        {
            spColor.Visibility = Visibility.Collapsed;
            spFromSize.Visibility = Visibility.Collapsed;
            spTotalQty.Visibility = Visibility.Collapsed;
        }

        #endregion IsMB&FW

        #endregion Events

        /// <summary>
        /// Copies the header expiry date onto every body row whose product Id is positive. An empty
        /// or null body leaves nothing to change.
        /// </summary>
        private void btnExpiryDateFill_Click(object sender, RoutedEventArgs e)
        {
            if(_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count>0)
            {
                
                // The assignment happens inside Select, which is lazy, so ToList is what actually
                // runs it over the rows. The resulting list itself is not used further.
                var records = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0)
                    .Select(x => { x.ExpiryDate = _viewModel._headerData.ExpiryDate; return x; })
                    .ToList();
            }
              
        }
    }
}
