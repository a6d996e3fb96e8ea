/*
 * Handles the product-entry events of the medicines opening stock screen. Scanned or typed serial
 * numbers, a chosen product, RMA popups and garment or footwear size popups all end up as rows in
 * the view model's body source. Serial numbers and product ids are turned by abh into an XElement
 * list. Each element is added through AddRMADatatoDataGridPV, and DuplicateBarcodePopUpUC picks
 * one element when a choice is needed. Manual-barcode rows open a modal BarcodeGenerationUC whose
 * entries are copied back into the row's RMADataSource and joined into LineInfo. The fields uc,
 * cwin, tempMBUC and tempCWin hold each popup between opening it and handling its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using RalbeFen.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.DataModel;
using ZendaVan;
using ZendaVan.Configuration;
using System.Collections.ObjectModel;
using TalleTor.Rules;
using ValdaVio;
using PrivoLia;
using PrivoLia.HospitalManagementModel;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesOpeningStockUC.xaml
    /// </summary>
    public partial class HSPMedicinesOpeningStockUC : System.Windows.Controls.UserControl, ITransaction
    {
        /// <summary>
        /// Puts keyboard focus in the expiry date picker as soon as it loads, so typing goes
        /// straight into it; the cast expects the handler to be attached only to a DatePicker.
        /// </summary>
        private void dpExpiryDate_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as DatePicker).Focus();
        }
        /// <summary>
        /// Clicking and calling RMAButtonClickProcess directly follow one path, so the same row
        /// checks run either way.
        /// </summary>
        private void btnRMA_Click(object sender, RoutedEventArgs e)
        {
            this.RMAButtonClickProcess();
        }
        /// <summary>
        /// Focuses the RMA button on load so Enter or Space can trigger it without a mouse click.
        /// </summary>
        private void btnRMA_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as Button).Focus();
        }
        /// <summary>
        /// Decides whether the grid's current row may open the RMA dialog. The row's product id is
        /// used to look up base-unit data, and that data supplies IsSerialNoProduct for the
        /// barcode-type checks. The dialog path needs ManualBarcode equal to 1 plus either a
        /// serial/manual barcode type, or a batch barcode type on a row whose IsUnique is 0. The
        /// other branches choose which warning to show.
        /// </summary>
        public void RMAButtonClickProcess()
        {
            // When no body row is selected, CurrentCell.Item is null or of another type, so the
            // row is null and control falls to the final warning.
            PrivoLia.HospitalManagementModel.MedicinesOpeningStockBodyData medicinesOpeningStockBodyData = this.dgBody.CurrentCell.Item as PrivoLia.HospitalManagementModel.MedicinesOpeningStockBodyData;
            // The base-unit lookup runs only when there is a row with a product; otherwise the
            // value stays null and the conditions below stop at their null checks first.
            PrivoLia.MstBaseUnitData mstBaseUnitDataByGivenId = (medicinesOpeningStockBodyData != null && medicinesOpeningStockBodyData.Product != null) ? new PrivoLia.MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(medicinesOpeningStockBodyData.Product.Id) : null;
            // Both barcode-type checks receive IsSerialNoProduct from the base-unit data, not from
            // the row, while ManualBarcode and IsUnique are read from the row.
            if (medicinesOpeningStockBodyData != null && medicinesOpeningStockBodyData.Product != null && (this._viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(mstBaseUnitDataByGivenId.IsSerialNoProduct) || (this._viewModel.bvh.ValidationForBatchBarcodeTypes(mstBaseUnitDataByGivenId.IsSerialNoProduct) && medicinesOpeningStockBodyData.IsUnique == 0)) && medicinesOpeningStockBodyData.ManualBarcode == 1)
            {
                // Only a product with an id above zero and a quantity of at least one opens the
                // dialog, because the serials it returns are later compared with Qty.
                if (medicinesOpeningStockBodyData.Product.Id > 0L && medicinesOpeningStockBodyData.Qty >= 1)
                {
                    this.RMAUCLoadingProcess(medicinesOpeningStockBodyData);
                }
                else if (medicinesOpeningStockBodyData.Product.Id == 0L && medicinesOpeningStockBodyData.Qty < 1)
                {
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Product should not be Empty and Qty should not be less than One.");
                }
                else if (medicinesOpeningStockBodyData.Product.Id == 0L)
                {
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Product should not be Empty.");
                }
                else if (medicinesOpeningStockBodyData.Qty < 1)
                {
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Qty should not be less than One.");
                }
            }
            else if (medicinesOpeningStockBodyData != null && medicinesOpeningStockBodyData.Product != null && medicinesOpeningStockBodyData.Product.Id > 0L && !mstBaseUnitDataByGivenId.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.IsDynamicSerialNoBarcode)) && !mstBaseUnitDataByGivenId.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.IsDynamicConsientNoBarcode)) && !mstBaseUnitDataByGivenId.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.IsDynamicExpiryDateBarcode)) && !mstBaseUnitDataByGivenId.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.IsDynamicPvtdBarcode)) && !mstBaseUnitDataByGivenId.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.ServiceNoMobileNumberExpiryDate)) && medicinesOpeningStockBodyData.ManualBarcode != 1)
            {
                this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "This product is not a manual barcode item.");
            }
            else
            {
                // Covers every remaining case: no selected row, a row without a product, a dynamic
                // barcode type, or a ManualBarcode 1 row whose barcode type failed the checks
                // above.
                this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please select manual barcode.");
            }
        }
        /// <summary>
        /// Opens a modal BarcodeGenerationUC for the row's product and quantity, then reconciles
        /// the row's RMA list with the dialog's result. The control also receives the row's current
        /// RMADataSource, the whole body source, IsUnique and editMode. ShowDialog blocks, so
        /// everything after it runs once the user has closed the window.
        /// </summary>
        public void RMAUCLoadingProcess(PrivoLia.HospitalManagementModel.MedicinesOpeningStockBodyData data)
        {
            this.uc = new BarcodeGenerationUC(data.Product, data.Qty, data.RMADataSource, this._viewModel._bodyDataSource, data.IsUnique, this.editMode);
            // The window wraps the control with Ok and Cancel buttons; OKClicked is read after
            // ShowDialog returns to tell the two choices apart.
            this.cwin = new GarlaRex.ControlFactory.CustomWindow(this.uc, "Ok", "Cancel", "Product RMA");
            this.cwin.Width = 500.0;
            this.cwin.Height = 400.0;
            this.cwin.ShowDialog();
            // The row is fetched again from the grid's current cell after the dialog closes, so
            // the rest of the method works on the row that is current at that moment.
            data = (this.dgBody.CurrentCell.Item as PrivoLia.HospitalManagementModel.MedicinesOpeningStockBodyData);
            if (this.cwin.OKClicked)
            {
                // Accepts the dialog when its entry count equals the row quantity, for example Qty
                // 3 with three serials; the cast lets the integer Count be compared with the
                // decimal Qty.
                if (data.Qty == (decimal)this.uc._dataSource.Count)
                {
                    // Clearing first makes the dialog's list replace the row's list, so opening
                    // the dialog again does not pile up repeated entries.
                    data.RMADataSource.Clear();
                    foreach (PrivoLia.TransactionsModel.RMAData rmadata in this.uc._dataSource)
                    {
                        // Each entry is copied field by field into a new RMAData object; that same
                        // new object is added both to the row and to uc._tempDataSource.
                        PrivoLia.TransactionsModel.RMAData item = new PrivoLia.TransactionsModel.RMAData
                        {
                            SerialNo = rmadata.SerialNo,
                            VoucherNo = rmadata.VoucherNo,
                            Date = rmadata.Date,
                            Details = rmadata.Details,
                            AgainstTransId = rmadata.AgainstTransId
                        };
                        data.RMADataSource.Add(item);
                        this.uc._tempDataSource.Add(item);
                    }
                    // The list in uc._tempRowRMADataSource is emptied once the new entries are
                    // accepted; the mismatch and cancel branches instead copy its items back into
                    // the row.
                    this.uc._tempRowRMADataSource.Clear();
                    this.cwin.Close();
                }
                else if (data.IsUnique == 0 && this.uc._dataSource.Count == 1)
                {
                    data.RMADataSource.Clear();
                    foreach (PrivoLia.TransactionsModel.RMAData rmadata2 in this.uc._dataSource)
                    {
                        PrivoLia.TransactionsModel.RMAData item2 = new PrivoLia.TransactionsModel.RMAData
                        {
                            SerialNo = rmadata2.SerialNo,
                            VoucherNo = rmadata2.VoucherNo,
                            Date = rmadata2.Date,
                            Details = rmadata2.Details,
                            AgainstTransId = rmadata2.AgainstTransId
                        };
                        data.RMADataSource.Add(item2);
                        this.uc._tempDataSource.Add(item2);
                    }
                    this.uc._tempRowRMADataSource.Clear();
                    this.cwin.Close();
                }
                else
                {
                    // On a count mismatch, such as Qty 3 with two entries, the user is warned and
                    // the items in uc._tempRowRMADataSource are added to the row.
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Qty doesn't Match.");
                    foreach (PrivoLia.TransactionsModel.RMAData item3 in this.uc._tempRowRMADataSource)
                    {
                        data.RMADataSource.Add(item3);
                    }
                }
            }
            else
            {
                // Cancel takes the same path as a mismatch: the items held in
                // uc._tempRowRMADataSource go back into the row's RMA list.
                foreach (PrivoLia.TransactionsModel.RMAData item4 in this.uc._tempRowRMADataSource)
                {
                    data.RMADataSource.Add(item4);
                }
            }
            // LineInfo is rebuilt only when the row has entries; with an empty list the earlier
            // text is left as it was.
            if (data.RMADataSource.Count > 0)
            {
                // num counts entries so that a comma and space follow every serial except the
                // last; serials A1, B2 and C3 give A1, B2, C3.
                int num = 0;
                data.LineInfo = string.Empty;
                foreach (PrivoLia.TransactionsModel.RMAData rmadata3 in data.RMADataSource)
                {
                    num++;
                    if (num < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + rmadata3.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo += rmadata3.SerialNo;
                    }
                }
            }
        }
        /// <summary>
        /// Passes the key event, the view model's ProductList and the Raw_Materials master type to
        /// ch.ComboMastersPreviewKeyDownForAuto.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, (sender as System.Windows.Controls.ComboBox), e, this._viewModel.ProductList, TalleTor.LandevelEnums.MasterType.Raw_Materials, 0L);
        }
        /// <summary>
        /// Enter in the serial-number box runs the same adding path that the Add button uses when a
        /// serial number is present.
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.BarcodeAddingProcess();
            }
        }
        /// <summary>
        /// Turns the entered serial number into body rows. abh gets the header's SerialNo and
        /// StorageBin, the serial box, the branch combo and sbConfigList, and returns a string that
        /// GetXelementListByGivenString splits into elements. With
        /// AddProductsToBodyByScanInPurchase on, a single match is added directly. Otherwise, or
        /// when there are several matches, DuplicateBarcodePopUpUC opens and its chosen element is
        /// added only if OK was clicked.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            string str = this.abh.BarcodeDataAddedtoBodyByEnteringSerialNoPV(this._viewModel._headerData.SerialNo, this._viewModel._headerData.StorageBin, this.txtSerialNo, this.comboBranch, this.sbConfigList);
            List<XElement> xelementListByGivenString = this.abh.GetXelementListByGivenString(str);
            // A null or empty element list adds nothing and shows no message.
            if (xelementListByGivenString != null && xelementListByGivenString.Count > 0)
            {
                if (TalleTor.Constants.LoginUserOptions.AddProductsToBodyByScanInPurchase)
                {
                    if (xelementListByGivenString.Count == 1)
                    {
                        this._viewModel.AddRMADatatoDataGridPV(xelementListByGivenString[0]);
                        this.txtSerialNo.Focus();
                    }
                    else
                    {
                        // OKClicked is read straight after the popup is constructed, and the
                        // chosen element is taken from its xEle.
                        DuplicateBarcodePopUpUC duplicateBarcodePopUpUC = new DuplicateBarcodePopUpUC(xelementListByGivenString, this._fmData.MenuItemId);
                        if (duplicateBarcodePopUpUC.cwin.OKClicked)
                        {
                            this._viewModel.AddRMADatatoDataGridPV(duplicateBarcodePopUpUC.xEle);
                            this.txtSerialNo.Focus();
                        }
                    }
                    // Returning here keeps the popup below, which is meant for when the scan
                    // option is off, from opening as well.
                    return;
                }
                // With the scan option off, the popup opens even for a single match, so the user
                // confirms every addition.
                DuplicateBarcodePopUpUC duplicateBarcodePopUpUC2 = new DuplicateBarcodePopUpUC(xelementListByGivenString, this._fmData.MenuItemId);
                if (duplicateBarcodePopUpUC2.cwin.OKClicked)
                {
                    this._viewModel.AddRMADatatoDataGridPV(duplicateBarcodePopUpUC2.xEle);
                    this.txtSerialNo.Focus();
                }
            }
        }
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            this.ch.ComboMastersPreviewKeyUPForAuto(sender as System.Windows.Controls.ComboBox, e);
        }
        /// <summary>
        /// EnableGarments is tested first, so with both options on the garments branch runs.
        /// Garments use IsMB to choose between GenerateClickButtonProcessForRetail and the
        /// manual-barcode size window. Footwear uses IsMBProduct to choose between
        /// ProductDetailsForFootWearWindow and that same size window. With neither option on, the
        /// button does nothing.
        /// </summary>
        private void btnAddProducts_Click(object sender, RoutedEventArgs e)
        {
            if (TalleTor.Constants.LoginUserOptions.EnableGarments)
            {
                if (this._viewModel._productDetailsData.IsMB == 0)
                {
                    this.GenerateClickButtonProcessForRetail();
                    return;
                }
                this.GarmentsAndFootwearProductDetailsForMBProduct();
                return;
            }
            else if (TalleTor.Constants.LoginUserOptions.EnableFootwear)
            {
                if (this._viewModel._productDetailsData.IsMBProduct == 0)
                {
                    this.ProductDetailsForFootWearWindow();
                    return;
                }
                this.GarmentsAndFootwearProductDetailsForMBProduct();
            }
        }
        /// <summary>
        /// Enter in the product combo adds the header's selected product to the body.
        /// </summary>
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.ProductAddedToBodyByEnteringProduct();
            }
        }
        /// <summary>
        /// Adds the header's product to the body. With EnableSM on, abh is asked for barcode XML by
        /// product id and storage bin, and any elements found go through the same single-or-popup
        /// choice as BarcodeAddingProcess. When no elements are found, or EnableSM is off,
        /// AddProductDatatoDataGrid adds the product. Focus then moves to the serial box; with no
        /// product, a warning is shown and focus returns to the product combo.
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            if (this._viewModel._headerData.Product != null && this._viewModel._headerData.Product.Id > 0L)
            {
                if (TalleTor.Constants.LoginUserOptions.EnableSM)
                {
                    // StorageBin.Id is read here, so a storage bin must be set in the header when
                    // EnableSM is on.
                    string xmlString = this.abh.BarcodeDataAddedtoBodyByProductIdForInputScreens(this._viewModel._headerData.Product.Id, this._viewModel._headerData.StorageBin.Id);
                    List<XElement> xelementListByGivenString = this.abh.GetXelementListByGivenString(xmlString);
                    if (xelementListByGivenString != null && xelementListByGivenString.Count > 0)
                    {
                        if (TalleTor.Constants.LoginUserOptions.AddProductsToBodyByScanInPurchase)
                        {
                            if (xelementListByGivenString.Count == 1)
                            {
                                this._viewModel.AddRMADatatoDataGridPV(xelementListByGivenString[0]);
                            }
                            else
                            {
                                DuplicateBarcodePopUpUC duplicateBarcodePopUpUC = new DuplicateBarcodePopUpUC(xelementListByGivenString, this._fmData.MenuItemId);
                                if (duplicateBarcodePopUpUC.cwin.OKClicked)
                                {
                                    this._viewModel.AddRMADatatoDataGridPV(duplicateBarcodePopUpUC.xEle);
                                }
                            }
                        }
                        else
                        {
                            DuplicateBarcodePopUpUC duplicateBarcodePopUpUC2 = new DuplicateBarcodePopUpUC(xelementListByGivenString, this._fmData.MenuItemId);
                            if (duplicateBarcodePopUpUC2.cwin.OKClicked)
                            {
                                this._viewModel.AddRMADatatoDataGridPV(duplicateBarcodePopUpUC2.xEle);
                            }
                        }
                        // The header product is cleared only on this barcode path, whether or not
                        // the popup was confirmed.
                        this._viewModel._headerData.Product = null;
                    }
                    else
                    {
                        this._viewModel.AddProductDatatoDataGrid();
                    }
                }
                else
                {
                    this._viewModel.AddProductDatatoDataGrid();
                }
                this.txtSerialNo.Focus();
                return;
            }
            this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter the Product.");
            this.comboWSProduct.Focus();
        }
        /// <summary>
        /// Gives the combo the same WSProductList instance that its key and text handlers pass to
        /// ch.
        /// </summary>
        private void comboWSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            List<PrivoLia.CommonMstData> list = new List<PrivoLia.CommonMstData>();
            list = this._viewModel.WSProductList;
            this.comboWSProduct.ItemsSource = list;
        }
        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Unlike the body product combo, this header combo passes the SALES master type.
            this.ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, (sender as System.Windows.Controls.ComboBox), e, this._viewModel.WSProductList, TalleTor.LandevelEnums.MasterType.SALES, 0L);
        }
        private void comboWSProduct_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            this.ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, (sender as System.Windows.Controls.ComboBox), e, this._viewModel.WSProductList, TalleTor.LandevelEnums.MasterType.SALES, 0L);
        }
        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            this.ch.ComboMastersPreviewKeyUPForAuto(sender as System.Windows.Controls.ComboBox, e);
        }
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            this.SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
        }
        /// <summary>
        /// Checks header fields in order to decide what Add does. A non-empty SerialNo comes before
        /// a selected product, so when both are filled the serial is used. With neither filled, a
        /// missing branch gives the branch warning and focuses the branch combo; a present branch
        /// gives the SerialNo warning and focuses the serial box.
        /// </summary>
        private void SetSerialNoDataorProductDatatoDataGridByClickingAddButton()
        {
            if (!string.IsNullOrEmpty(this._viewModel._headerData.SerialNo))
            {
                this.BarcodeAddingProcess();
                return;
            }
            if (this._viewModel._headerData.Product != null && this._viewModel._headerData.Product.Id > 0L)
            {
                this.ProductAddedToBodyByEnteringProduct();
                return;
            }
            if (this._viewModel._headerData.Branch != null && this._viewModel._headerData.Branch.Id > 0L)
            {
                if (string.IsNullOrEmpty(this._viewModel._headerData.SerialNo))
                {
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter SerialNo.");
                    this.txtSerialNo.Focus();
                    return;
                }
            }
            else
            {
                this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter Branch.");
                this.comboBranch.Focus();
            }
        }
        /// <summary>
        /// Validates the product-details data before opening the size window. It needs, in this
        /// order, a product with an id above zero, a barcode type accepted by
        /// ValidationForAllBarcodeTypes, a size with an id above zero, and TotalQty above zero.
        /// Only the first failure is reported.
        /// </summary>
        private void GarmentsAndFootwearProductDetailsForMBProduct()
        {
            if (this._viewModel._productDetailsData.Product == null || this._viewModel._productDetailsData.Product.Id <= 0L)
            {
                this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please select product.");
                return;
            }
            if (this._viewModel.bvh.ValidationForAllBarcodeTypes(this._viewModel._productDetailsData.IsSerialNoProduct))
            {
                if (this._viewModel._productDetailsData.FromSize != null && this._viewModel._productDetailsData.FromSize.Id > 0L)
                {
                    if (this._viewModel._productDetailsData.TotalQty > 0m)
                    {
                        // The header's date, price list, AMLTSR and SMarkUp are copied onto the
                        // details data before it goes to the size control, so the control starts
                        // from the header's current values.
                        this._viewModel._productDetailsData.Date = this._viewModel._headerData.Date;
                        this._viewModel._productDetailsData.PriceList = this._viewModel._headerData.PriceList;
                        this._viewModel._productDetailsData.AMLTSR = this._viewModel._headerData.AMLTSR;
                        this._viewModel._productDetailsData.SMarkUp = this._viewModel._headerData.SMarkUp;
                        // The lower-cased serials already held by body rows are passed to the size
                        // control along with the details data.
                        List<string> barcodeList = this.GetBarcodeList();
                        this.tempMBUC = new MBProductSizeDetailsForGarmentsAndFootwearUC(this._viewModel._productDetailsData, barcodeList);
                        this.tempCWin = new GarlaRex.ControlFactory.CustomWindow(this.tempMBUC, "OK", "Cancel", "Size Details", true);
                        this.tempCWin.Width = 1200.0;
                        this.tempCWin.Height = 700.0;
                        // Show is modeless, so this method returns at once; the OK result is
                        // handled by btnPDOk_Click2, attached right after, which reaches the
                        // window through tempMBUC and tempCWin.
                        this.tempCWin.Show();
                        this.tempCWin.btnOk.Click += new RoutedEventHandler(this.btnPDOk_Click2);
                        return;
                    }
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Total Qty should be greater than zero.");
                    return;
                }
                else
                {
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please select size.");
                    return;
                }
            }
            this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Product should be SerialNoBarcode/ManualBarcode/BatchBarcode product.");
        }
        private void btnPDOk_Click2(object sender, System.Windows.RoutedEventArgs e)
        {
            this.OkButtonClickProcessForGarmentsForMBProduct();
        }
        /// <summary>
        /// Runs the size control's checks in order (sale rate, barcode, quantity) and reports only
        /// the first failure. On success it fills the body, closes the size window and focuses the
        /// product combo. A null tempMBUC also produces the sale-rate warning, because both
        /// conditions share one test.
        /// </summary>
        private void OkButtonClickProcessForGarmentsForMBProduct()
        {
            if (this.tempMBUC != null && this.tempMBUC.SaleRateValidation())
            {
                if (this.tempMBUC.BarcodeValidation())
                {
                    if (this.tempMBUC.QtyValidation())
                    {
                        this.AddingProductDetailsDatatoBodyForMBProduct(this.tempMBUC._bodyDataSource);
                        this.tempCWin.Close();
                        this.comboProduct.Focus();
                        return;
                    }
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Enter Valid Quantity");
                    return;
                }
                else
                {
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Barcode should not be empty in the body.");
                    return;
                }
            }
            else
            {
                this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "SaleRate should be greater than zero in the body.");
            }
        }
        /// <summary>
        /// Writes the size window's result into the last row of the body source, then appends a new
        /// row bound to the view model. Product attributes and TotalQty come from
        /// _productDetailsData. Purchase rate, MRP, margin, sales rate and discount come from the
        /// first size line only. Every size line adds its Barcode as one RMA serial. A null or
        /// empty list changes nothing, and any exception inside is caught with no further action.
        /// </summary>
        private void AddingProductDetailsDatatoBodyForMBProduct(System.Collections.ObjectModel.ObservableCollection<PrivoLia.ProductDetailsBodyData> bodyList)
        {
            try
            {
                if (bodyList != null && bodyList.Count > 0)
                {
                    // The last row is the one filled, so the body must already hold a row; the new
                    // row appended at the end gives the next call a last row to fill.
                    PrivoLia.HospitalManagementModel.MedicinesOpeningStockBodyData bodyDataClass = this._viewModel._bodyDataSource[this._viewModel._bodyDataSource.Count - 1];
                    bodyDataClass.Product = this._viewModel._productDetailsData.Product;
                    bodyDataClass.Brand = this._viewModel._productDetailsData.Brand;
                    bodyDataClass.Category = this._viewModel._productDetailsData.Category;
                    bodyDataClass.SubCategory = this._viewModel._productDetailsData.SubCategory;
                    bodyDataClass.Type = this._viewModel._productDetailsData.Type;
                    bodyDataClass.SubType = this._viewModel._productDetailsData.SubType;
                    bodyDataClass.Style = this._viewModel._productDetailsData.Style;
                    bodyDataClass.Variant = this._viewModel._productDetailsData.Variant;
                    bodyDataClass.Color = this._viewModel._productDetailsData.Color;
                    bodyDataClass.Size = this._viewModel._productDetailsData.FromSize;
                    bodyDataClass.ConsignmentNo = this._viewModel._productDetailsData.ConsignmentNo;
                    bodyDataClass.PartNo2 = this._viewModel._productDetailsData.PartNo2;
                    // Footwear stores IsMBProduct and garments store IsMB as ManualBarcode, the
                    // same flags that btnAddProducts_Click tests for each option.
                    if (TalleTor.Constants.LoginUserOptions.EnableFootwear)
                    {
                        bodyDataClass.ManualBarcode = this._viewModel._productDetailsData.IsMBProduct;
                    }
                    else
                    {
                        bodyDataClass.ManualBarcode = this._viewModel._productDetailsData.IsMB;
                    }
                    // IsUnique comes from the size control's UniqueKey; RMAButtonClickProcess
                    // later requires IsUnique 0 for the batch barcode case.
                    bodyDataClass.IsUnique = this.tempMBUC._headerData.UniqueKey;
                    bodyDataClass.Qty = this._viewModel._productDetailsData.TotalQty;
                    bodyDataClass.Rate = bodyList[0].PurchaseRate;
                    bodyDataClass.MRP = bodyList[0].MRP;
                    bodyDataClass.MarginPercentage = bodyList[0].Margin;
                    bodyDataClass.SalesRate = bodyList[0].SalesRate;
                    bodyDataClass.SaleDiscPercentage = bodyList[0].SDiscRate;
                    bodyDataClass.RMADataSource.Clear();
                    foreach (PrivoLia.ProductDetailsBodyData productDetailsBodyData in bodyList)
                    {
                        PrivoLia.TransactionsModel.RMAData item = new RMAData
                        {
                            SerialNo = productDetailsBodyData.Barcode
                        };
                        bodyDataClass.RMADataSource.Add(item);
                    }
                    // The serials are joined the same way as in RMAUCLoadingProcess; barcodes X, Y
                    // and Z give X, Y, Z.
                    bodyDataClass.LineInfo = string.Empty;
                    int num = 0;
                    foreach (PrivoLia.TransactionsModel.RMAData rmadata in bodyDataClass.RMADataSource)
                    {
                        num++;
                        if (num < bodyDataClass.RMADataSource.Count)
                        {
                            bodyDataClass.LineInfo = bodyDataClass.LineInfo + rmadata.SerialNo + ", ";
                        }
                        else
                        {
                            bodyDataClass.LineInfo += rmadata.SerialNo;
                        }
                    }
                    PrivoLia.HospitalManagementModel.MedicinesOpeningStockBodyData item2 = new PrivoLia.HospitalManagementModel.MedicinesOpeningStockBodyData(this._viewModel);
                    this._viewModel._bodyDataSource.Add(item2);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Flattens the SerialNo of every RMA entry across all body rows into one list,
        /// lower-casing each. Rows without entries add nothing and duplicates are kept. For
        /// example, rows holding {AB1} and {cd2, EF3} give ab1, cd2, ef3, and an empty body gives
        /// an empty list.
        /// </summary>
        private List<string> GetBarcodeList()
        {
            List<string> list = new List<string>();
            List<List<string>> list2 = (from x in this._viewModel._bodyDataSource
                                        where x.RMADataSource != null && x.RMADataSource.Count > 0
                                        select x.RMADataSource.Select(y => y.SerialNo.ToLower()).ToList<string>()).ToList<List<string>>();
            if (list2 != null && list2.Count > 0)
            {
                foreach (List<string> serialNos in list2)
                {
                    foreach (string item in serialNos)
                    {
                        list.Add(item);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Focuses the combo and fills its list only when constructorOpen is set and
        /// ProductComboBox.accoountWindowOpened is not. A row with product id 0 gets the top 50
        /// masters: Non_Inventory when the header DNIP is 1, Raw_Materials otherwise. A row that
        /// already has a product passes an empty list. The KeyUp handler is attached on every load,
        /// whatever those flags are.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.ComboBox comboBox = sender as System.Windows.Controls.ComboBox;
            if (comboBox != null)
            {
                if (this.constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    comboBox.Focus();
                    PrivoLia.HospitalManagementModel.MedicinesOpeningStockBodyData medicinesOpeningStockBodyData = comboBox.DataContext as PrivoLia.HospitalManagementModel.MedicinesOpeningStockBodyData;
                    if (medicinesOpeningStockBodyData != null)
                    {
                        List<PrivoLia.CommonMstData> mastersList = new List<PrivoLia.CommonMstData>();
                        if (medicinesOpeningStockBodyData.Product.Id.Equals(0L))
                        {
                            if (this._viewModel._headerData.DNIP == 1)
                            {
                                mastersList = this._viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Product, TalleTor.LandevelEnums.MasterType.Non_Inventory);
                            }
                            else
                            {
                                mastersList = this._viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Product, TalleTor.LandevelEnums.MasterType.Raw_Materials);
                            }
                        }
                        this.ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, medicinesOpeningStockBodyData.Product, this._viewModel.ProductList, mastersList);
                    }
                }
                comboBox.KeyUp += new KeyEventHandler(this.comboProduct_KeyUp);
            }
        }
        /// <summary>
        /// Follows the same DNIP choice as comboProduct_Loaded, so typed search uses Non_Inventory
        /// masters when DNIP is 1 and Raw_Materials masters otherwise.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (this._viewModel._headerData.DNIP == 1)
            {
                this.ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, (sender as System.Windows.Controls.ComboBox), e, this._viewModel.ProductList, TalleTor.LandevelEnums.MasterType.Non_Inventory, 0L);
                return;
            }
            this.ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, (sender as System.Windows.Controls.ComboBox), e, this._viewModel.ProductList, TalleTor.LandevelEnums.MasterType.Raw_Materials, 0L);
        }
        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
        }
        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// Does nothing for a TypeId of zero or less. Otherwise it takes the first session menu
        /// item whose MenuItemId equals TypeId; indexing [0] needs such an item to exist. When a
        /// main window is found, it shows that screen in the content panel, disables
        /// MinimizeContainer and stores TypeId in the static ProductComboBox.typeIdOfComboBox.
        /// </summary>
        private void AccountsMasterWindowOpen(GarlaRex.ControlFactory.ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                TalleTor.Constants.LandevelMenuItemData landevelMenuItemData = TalleTor.Constants.LoginUserSession._LandevelMenuItemDataList.Where((TalleTor.Constants.LandevelMenuItemData x) => x.MenuItemId.Equals(customCombo.TypeId)).ToList<TalleTor.Constants.LandevelMenuItemData>()[0];
                GarlaRex.Helpers.MainWindowPanelHelper mainWindowPanelHelper = new GarlaRex.Helpers.MainWindowPanelHelper();
                GarlaRex.MainWindowPanel mainWindow = mainWindowPanelHelper.GetMainWindow();
                if (mainWindow != null)
                {
                    mainWindowPanelHelper.AssignScreenToContentPanel(mainWindow, landevelMenuItemData.MenuItemId);
                    mainWindow.MinimizeContainer.IsEnabled = false;
                    GarlaRex.ControlFactory.ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }
        /// <summary>
        /// Acts only when EnableRMA is on, the color grid or size grid is visible, and at least one
        /// of them is editable. It then passes the row bound to the combo to
        /// DisableColorAndSizeFieldsBasedOnProductBarcodeType; a combo without such a row changes
        /// nothing.
        /// </summary>
        private void comboProduct_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (TalleTor.Constants.LoginUserOptions.EnableRMA && (this.dgColor.Visibility == Visibility.Visible || this.dgSize.Visibility == Visibility.Visible) && (!this.dgColor.IsReadOnly || !this.dgSize.IsReadOnly))
            {
                System.Windows.Controls.ComboBox comboBox = sender as System.Windows.Controls.ComboBox;
                if (comboBox != null)
                {
                    PrivoLia.HospitalManagementModel.MedicinesOpeningStockBodyData medicinesOpeningStockBodyData = comboBox.DataContext as PrivoLia.HospitalManagementModel.MedicinesOpeningStockBodyData;
                    if (medicinesOpeningStockBodyData != null)
                    {
                        this.DisableColorAndSizeFieldsBasedOnProductBarcodeType(medicinesOpeningStockBodyData);
                    }
                }
            }
        }
    }
}
