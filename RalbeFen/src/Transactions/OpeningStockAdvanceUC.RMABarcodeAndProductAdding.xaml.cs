/*
 * Handles the entry grid and the add-row controls of the opening stock screen, as one part of the
 * OpeningStockAdvanceUC partial class. Grid cell combos for variant, color, size, rack, supplier
 * and unit load their item lists and pass typing and key presses to the shared ch helper, using
 * lists held on _viewModel. Rows come from a typed serial number or product, looked up through abh
 * and sent to _viewModel.AddRMADatatoDataGridPV, or from a size-details window for MB products
 * that fills the last body row and appends a new one. The RMA button opens a modal
 * BarcodeGenerationUC whose entries are copied onto the current row and summarised in its
 * LineInfo. The fields uc, cwin, tempMBUC and tempCWin hold the open popup between the method that
 * opens it and the code that reads its result.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.Configuration;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for OpeningStockAdvanceUC.xaml
    /// </summary>
    public partial class OpeningStockAdvanceUC : UserControl, ITransaction
    {
        /// <summary>
        /// Runs when a grid variant combo is loaded. It takes focus and is filled only while
        /// ProductComboBox.accoountWindowOpened is false.
        /// ch.GetMastersListInMasterLoadedEventForAllTypes then receives the row's current Variant,
        /// _viewModel.VariantList and a starting list.
        /// </summary>
        private void dgComboVariant_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var cell = combo.DataContext as OpeningStockAdvanceBodyData;
                    if (cell != null)
                    {
                        List<CommonMstData> list = new List<CommonMstData>();
                        // A row with no variant yet (Id 0) starts from the top 50 variant masters
                        // read from the database. A row that already has a variant passes the
                        // empty list created above.
                        if (cell.Variant.Id == 0)
                        {
                            list = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId._1130_Variant, MasterType._1_AccountMaster);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, cell.Variant, _viewModel.VariantList, list);
                    }
                }
            }
        }
        /// <summary>
        /// Typing is handed to ch with the variant master type and _viewModel.VariantList, the same
        /// list the Loaded handler passes.
        /// </summary>
        private void dgComboVariant_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId._1130_Variant, sender as ComboBox, e, _viewModel.VariantList, MasterType._1_AccountMaster, 0);
        }
        /// <summary>
        /// Key presses go to ch.ComboProduct_PreviewKeyDown with the same type and list. The
        /// trailing 0 sits where the supplier handler passes the header branch.
        /// </summary>
        private void dgComboVariant_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId._1130_Variant, sender as ComboBox, e, _viewModel.VariantList, MasterType._1_AccountMaster, 0);
        }
        /// <summary>
        /// Follows the variant flow for colors: focus, then the top 50 color masters only when the
        /// row's Color.Id is 0, then the shared loader with _viewModel.ColorList.
        /// </summary>
        private void dgComboColor_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var cell = combo.DataContext as OpeningStockAdvanceBodyData;
                    if (cell != null)
                    {
                        List<CommonMstData> list = new List<CommonMstData>();
                        if (cell.Color.Id == 0)
                        {
                            list = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId._1133_Color, MasterType._1_AccountMaster);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, cell.Color, _viewModel.ColorList, list);
                    }
                }
            }
        }
        /// <summary>
        /// Color typing and keys use the color master type and _viewModel.ColorList, mirroring the
        /// variant handlers.
        /// </summary>
        private void dgComboColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId._1133_Color, sender as ComboBox, e, _viewModel.ColorList, MasterType._1_AccountMaster, 0);
        }
        private void dgComboColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId._1133_Color, sender as ComboBox, e, _viewModel.ColorList, MasterType._1_AccountMaster, 0);
        }
        /// <summary>
        /// Follows the variant flow for sizes. The MB product path can fill a row's Size from
        /// FromSize, and such a row skips the database fetch here because its Id is not 0.
        /// </summary>
        private void dgComboSize_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var cell = combo.DataContext as OpeningStockAdvanceBodyData;
                    if (cell != null)
                    {
                        List<CommonMstData> list = new List<CommonMstData>();
                        if (cell.Size.Id == 0)
                        {
                            list = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId._1136_Size, MasterType._1_AccountMaster);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, cell.Size, _viewModel.SizeList, list);
                    }
                }
            }
        }
        /// <summary>
        /// Size typing and keys are forwarded with _viewModel.SizeList.
        /// </summary>
        private void dgComboSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId._1136_Size, sender as ComboBox, e, _viewModel.SizeList, MasterType._1_AccountMaster, 0);
        }
        private void dgComboSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId._1136_Size, sender as ComboBox, e, _viewModel.SizeList, MasterType._1_AccountMaster, 0);
        }
        /// <summary>
        /// Follows the variant flow for racks, using _viewModel.RacksLIst as the list.
        /// </summary>
        private void dgComboRack_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var cell = combo.DataContext as OpeningStockAdvanceBodyData;
                    if (cell != null)
                    {
                        List<CommonMstData> list = new List<CommonMstData>();
                        if (cell.Rack.Id == 0)
                        {
                            list = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId._1141_Rack, MasterType._1_AccountMaster);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, cell.Rack, _viewModel.RacksLIst, list);
                    }
                }
            }
        }
        /// <summary>
        /// Rack typing and keys are forwarded with _viewModel.RacksLIst.
        /// </summary>
        private void dgComboRack_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId._1141_Rack, sender as ComboBox, e, _viewModel.RacksLIst, MasterType._1_AccountMaster, 0);
        }
        private void dgComboRack_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId._1141_Rack, sender as ComboBox, e, _viewModel.RacksLIst, MasterType._1_AccountMaster, 0);
        }
        /// <summary>
        /// Unlike the other cells, the supplier combo loads only while constructorOpen is true, and
        /// it checks CustomComboBox.accoountWindowOpened instead of ProductComboBox's flag.
        /// </summary>
        private void dgComboSupplier_Loaded(object sender, RoutedEventArgs e)
        {
            if (constructorOpen && !CustomComboBox.accoountWindowOpened)
            {
                ComboBox combo = sender as ComboBox;
                if (combo != null)
                {
                    combo.Focus();
                    var cell = combo.DataContext as OpeningStockAdvanceBodyData;
                    if (cell != null)
                    {
                        List<CommonMstData> list = new List<CommonMstData>();
                        // An empty supplier (Id 0) starts from ch's party list, including cash and
                        // bank accounts, for the header's Branch. The starting list for a new row
                        // therefore follows whichever branch the header holds at load time.
                        if (cell.Supplier.Id == 0)
                        {
                            list = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId._1004_Account, MasterType._1_AccountMaster, _viewModel._headerData.Branch);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, cell.Supplier, _viewModel.SupplierAccountList, list);
                    }
                }
            }
        }
        private void dgComboSupplier_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId._1004_Account, sender as ComboBox, e, _viewModel.SupplierAccountList, MasterType._1_AccountMaster, 0);
        }
        /// <summary>
        /// Supplier keys go to comboCommonMstPreviewKeyDown and pass the header Branch, the same
        /// branch the Loaded handler uses.
        /// </summary>
        private void dgComboSupplier_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId._1004_Account, sender as ComboBox, e, _viewModel.SupplierAccountList, MasterType._1_AccountMaster, _viewModel._headerData.Branch);
        }
        /// <summary>
        /// Unit cells build no starting list in this class. All loading is left to
        /// ch.UnitLoadingProcessForCommonMstData.
        /// </summary>
        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ch.UnitLoadingProcessForCommonMstData(sender);
        }
        /// <summary>
        /// The expiry date picker takes focus as soon as it loads, as the combo cells do.
        /// </summary>
        private void dpExpiryDate_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TransDefaultDatePicker).Focus();
        }
        /// <summary>
        /// The button and any outside caller share RMAButtonClickProcess, so both get the same
        /// checks and popup.
        /// </summary>
        private void btnRMA_Click(object sender, RoutedEventArgs e)
        {
            RMAButtonClickProcess();
        }
        private void btnRMA_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as Button).Focus();
        }
        /// <summary>
        /// Works on the grid's current row and decides whether the RMA popup may open.
        /// </summary>
        public void RMAButtonClickProcess()
        {
            OpeningStockAdvanceBodyData oc = dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData;
            // The base unit data gives the product's barcode type (IsSerialNoProduct). data stays
            // null when the row or product is missing, and each later use of data sits behind the
            // oc and Product null checks.
            MstBaseUnitData data = oc != null && oc.Product != null ? new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(oc.Product.Id) : null;
            // The popup branch needs ManualBarcode 1 and either a serial or manual barcode type,
            // or a batch barcode type on a row whose IsUnique is 0.
            if (oc != null && oc.Product != null && (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(data.IsSerialNoProduct) || (_viewModel.bvh.ValidationForBatchBarcodeTypes(data.IsSerialNoProduct) && oc.IsUnique.Equals(0))) && oc.ManualBarcode.Equals(1))
            {
                if (oc.Product.Id > 0 && oc.Qty >= 1)
                {
                    RMAUCLoadingProcess(oc);
                    return;
                }
                // The checks below give one message per case. Product.Id 0 with Qty 0 gets the
                // combined message, Product.Id 0 with Qty 2 gets the product message, and
                // Product.Id 7 with Qty 0 gets the qty message.
                if (oc.Product.Id == 0 && oc.Qty < 1)
                {
                    msh.MessageBox(MessageType.Validate, "Product should not be Empty and Qty should not be less than One.");
                    return;
                }
                if (oc.Product.Id == 0)
                {
                    msh.MessageBox(MessageType.Validate, "Product should not be Empty.");
                    return;
                }
                if (oc.Qty < 1)
                {
                    msh.MessageBox(MessageType.Validate, "Qty should not be less than One.");
                    return;
                }
                // Reached only when Product.Id is below 0 and Qty is at least 1, and no message is
                // shown.
                return;
            }
            // A chosen product whose barcode type is none of the listed types 5, 6, 9, 13 or 1, on
            // a row whose ManualBarcode is not 1, is told it is not a manual barcode item.
            if (oc != null && oc.Product != null && oc.Product.Id > 0 && (!data.IsSerialNoProduct.Equals((long)BarcodeTypeId._5_SerialNoWithNoPrintIn1Entry) && !data.IsSerialNoProduct.Equals((long)BarcodeTypeId._6_SerialNoWithPrint) && !data.IsSerialNoProduct.Equals((long)BarcodeTypeId._9_ManualBarcodeProduct) && !data.IsSerialNoProduct.Equals((long)BarcodeTypeId._13_ManualSerialNoWithPrint) && !data.IsSerialNoProduct.Equals((long)BarcodeTypeId._1_NoSerialorManualBarcodeProduct) && !oc.ManualBarcode.Equals(1)))
            {
                msh.MessageBox(MessageType.Validate, "This product is not a manual barcode item.");
                return;
            }
            // Every other row, including a missing current row, ends with the prompt to select
            // manual barcode.
            msh.MessageBox(MessageType.Validate, "Please select manual barcode.");
        }
        /// <summary>
        /// Opens the RMA popup modally for one row, then merges its result into the row. The popup
        /// gets the row's product, quantity, current RMA list and IsUnique flag, plus the whole
        /// body source and editMode. Storing the popup in uc and cwin keeps it reachable after
        /// ShowDialog returns.
        /// </summary>
        public void RMAUCLoadingProcess(OpeningStockAdvanceBodyData data)
        {
            uc = new BarcodeGenerationUC(data.Product, data.Qty, data.RMADataSource, _viewModel._bodyDataSource, data.IsUnique, editMode);
            cwin = new CustomWindow(uc, "Ok", "Cancel", "Product RMA");
            cwin.Width = 500;
            cwin.Height = 400;
            cwin.ShowDialog();
            // The row is read again from the grid after the dialog, so the result is applied to
            // whatever row is current at that point, not to the argument.
            data = dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData;
            if (cwin.OKClicked)
            {
                // A full match commits the entries. With Qty 3 and three entries, the row's list
                // is cleared and refilled with three new RMAData copies, which are also added to
                // uc._tempDataSource.
                if (data.Qty == uc._dataSource.Count)
                {
                    data.RMADataSource.Clear();
                    foreach (RMAData item in uc._dataSource)
                    {
                        RMAData rd = new RMAData();
                        rd.SerialNo = item.SerialNo;
                        rd.VoucherNo = item.VoucherNo;
                        rd.Date = item.Date;
                        rd.Details = item.Details;
                        rd.AgainstTransId = item.AgainstTransId;
                        data.RMADataSource.Add(rd);
                        uc._tempDataSource.Add(rd);
                    }
                    // Once the entries are committed, uc._tempRowRMADataSource is emptied and the
                    // window is closed.
                    uc._tempRowRMADataSource.Clear();
                    cwin.Close();
                }
                else
                {
                    // A non-unique row (IsUnique 0) accepts a single entry for any quantity, for
                    // example Qty 10 with one entry, and commits it the same way.
                    if (data.IsUnique.Equals(0) && uc._dataSource.Count == 1)
                    {
                        data.RMADataSource.Clear();
                        foreach (RMAData item in uc._dataSource)
                        {
                            RMAData rd = new RMAData();
                            rd.SerialNo = item.SerialNo;
                            rd.VoucherNo = item.VoucherNo;
                            rd.Date = item.Date;
                            rd.Details = item.Details;
                            rd.AgainstTransId = item.AgainstTransId;
                            data.RMADataSource.Add(rd);
                            uc._tempDataSource.Add(rd);
                        }
                        uc._tempRowRMADataSource.Clear();
                        cwin.Close();
                    }
                    else
                    {
                        // On a mismatch the window is not closed here. The items in
                        // uc._tempRowRMADataSource are appended onto the row's list.
                        msh.MessageBox(MessageType.Validate, "Qty doesn't Match.");
                        foreach (RMAData item in uc._tempRowRMADataSource)
                        {
                            data.RMADataSource.Add(item);
                        }
                    }
                }
            }
            else
            {
                // Cancelling appends uc._tempRowRMADataSource to the row in the same way as a
                // mismatch.
                foreach (RMAData item in uc._tempRowRMADataSource)
                {
                    data.RMADataSource.Add(item);
                }
            }
            // LineInfo is rebuilt as the serial numbers joined by comma and space, with nothing
            // after the last. For example, entries S1, S2, S3 give "S1, S2, S3". If the list is
            // empty, LineInfo keeps its previous text.
            if (data.RMADataSource.Count > 0)
            {
                int count = 0;
                data.LineInfo = string.Empty;
                foreach (RMAData rd in data.RMADataSource)
                {
                    count++;
                    if (count < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + rd.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + rd.SerialNo;
                    }
                }
            }
        }
        /// <summary>
        /// The grid product combo uses the ForAuto key handler with _viewModel.ProductList under
        /// the account master type. comboWSProduct passes the product master type instead.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId._1119_Product, sender as ComboBox, e,
                                         _viewModel.ProductList, MasterType._1_AccountMaster, 0);
        }
        /// <summary>
        /// Only Return triggers an add, and every other key passes through untouched.
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                BarcodeAddingProcess();
            }
        }
        /// <summary>
        /// Adds rows from the typed serial number. abh builds a result string from the header
        /// serial number and storage bin, the serial box, the branch combo and sbConfigList.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            string displayItemData = abh.BarcodeDataAddedtoBodyByEnteringSerialNoPV(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sbConfigList);
            // The string is split into elements. A null or empty list adds nothing and shows no
            // message here.
            var dubList = abh.GetXelementListByGivenString(displayItemData);
            if (dubList != null && dubList.Count > 0)
            {
                // With AddProductsToBodyByScanInPurchase on, a single match is added at once, and
                // only several matches bring up DuplicateBarcodePopUpUC.
                if (LoginUserOptions.AddProductsToBodyByScanInPurchase)
                {
                    if (dubList.Count == 1)
                    {
                        _viewModel.AddRMADatatoDataGridPV(dubList[0]);
                        txtSerialNo.Focus();
                    }
                    else
                    {
                        // The popup's cwin.OKClicked and xEle are read right after it is
                        // constructed. Focus returns to the serial box only when a row was added.
                        DuplicateBarcodePopUpUC at = new DuplicateBarcodePopUpUC(dubList, _fmData.MenuItemId, 0);
                        if (at.cwin.OKClicked)
                        {
                            _viewModel.AddRMADatatoDataGridPV(at.xEle);
                            txtSerialNo.Focus();
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                else
                {
                    // With the scan option off, the popup appears even for a single match.
                    DuplicateBarcodePopUpUC at1 = new DuplicateBarcodePopUpUC(dubList, _fmData.MenuItemId, 0);
                    if (at1.cwin.OKClicked)
                    {
                        _viewModel.AddRMADatatoDataGridPV(at1.xEle);
                        txtSerialNo.Focus();
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Key-up goes to ch for the grid product combo, pairing with its PreviewKeyDown handler.
        /// </summary>
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Chooses the product-details flow by login option. Garments is tested first, so when both
        /// garments and footwear are enabled the garments path runs. Garments reads IsMB, while
        /// footwear reads IsMBProduct. A flag of 0 opens the retail or footwear window and any
        /// other value opens the MB size-details window. With neither option enabled, the click
        /// does nothing.
        /// </summary>
        private void btnAddProducts_Click(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableGarments)
            {
                if (_viewModel._productDetailsData.IsMB == 0)
                {
                    GenerateClickButtonProcessForRetail();
                }
                else
                {
                    GarmentsAndFootwearProductDetailsForMBProduct();
                }
            }
            else if (LoginUserOptions.EnableFootwear)
            {
                if (_viewModel._productDetailsData.IsMBProduct == 0)
                {
                    ProductDetailsForFootWearWindow();
                }
                else
                {
                    GarmentsAndFootwearProductDetailsForMBProduct();
                }
            }
        }
        /// <summary>
        /// Return in the WS product combo adds the header product, mirroring the serial box.
        /// </summary>
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ProductAddedToBodyByEnteringProduct();
            }
        }
        /// <summary>
        /// Adds rows for the header product. Without a chosen product (null or Id 0) it prompts and
        /// returns focus to comboWSProduct.
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                // With EnableSM on, the product and storage bin are first looked up through abh.
                // This reads StorageBin.Id, so a header storage bin is expected in this mode.
                if (LoginUserOptions.EnableSM)
                {
                    string displayItemData = abh.BarcodeDataAddedtoBodyByProductIdForInputScreens(_viewModel._headerData.Product.Id, _viewModel._headerData.StorageBin.Id);
                    var dubList = abh.GetXelementListByGivenString(displayItemData);
                    if (dubList != null && dubList.Count > 0)
                    {
                        // Matches go through the same single-or-popup choice as serial scanning,
                        // but focus is not moved inside it. No matches fall back to
                        // AddProductDatatoDataGrid.
                        if (LoginUserOptions.AddProductsToBodyByScanInPurchase)
                        {
                            if (dubList.Count == 1)
                            {
                                _viewModel.AddRMADatatoDataGridPV(dubList[0]);
                            }
                            else
                            {
                                DuplicateBarcodePopUpUC at = new DuplicateBarcodePopUpUC(dubList, _fmData.MenuItemId, 0);
                                if (at.cwin.OKClicked)
                                {
                                    _viewModel.AddRMADatatoDataGridPV(at.xEle);
                                }
                            }
                        }
                        else
                        {
                            DuplicateBarcodePopUpUC at = new DuplicateBarcodePopUpUC(dubList, _fmData.MenuItemId, 0);
                            if (at.cwin.OKClicked)
                            {
                                _viewModel.AddRMADatatoDataGridPV(at.xEle);
                            }
                        }
                        // The header product is cleared once the match list is handled, whether or
                        // not the popup was confirmed. The fallback paths leave it set.
                        _viewModel._headerData.Product = null;
                    }
                    else
                        _viewModel.AddProductDatatoDataGrid();
                }
                else
                    _viewModel.AddProductDatatoDataGrid();

                // Focus moves to the serial box after every attempt made with a chosen product.
                txtSerialNo.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Validate, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }
        /// <summary>
        /// The WS product combo shows _viewModel.WSProductList itself, the same list its text and
        /// key handlers pass to ch.
        /// </summary>
        private void comboWSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            List<CommonMstData> list = new List<CommonMstData>();
            list = _viewModel.WSProductList;
            comboWSProduct.ItemsSource = list;
        }
        /// <summary>
        /// Passes the product master type, unlike the grid product combo, which passes the account
        /// master type.
        /// </summary>
        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId._1119_Product, sender as ComboBox, e,
                                         _viewModel.WSProductList, MasterType._4_ProductMaster, 0);
        }
        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId._1119_Product, sender as ComboBox, e, _viewModel.WSProductList, MasterType._4_ProductMaster, 0);
        }
        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        /// <summary>
        /// The Add button offers a click path to the same serial or product adding used by the
        /// Return handlers.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
        }
        /// <summary>
        /// The first match wins. A non-empty header serial number comes first, then a chosen
        /// product. A chosen branch alone only prompts for the serial number, and with no branch
        /// the user is asked for one. For example, an empty serial, no product and branch Id 3
        /// shows "Please enter SerialNo." and focuses txtSerialNo.
        /// </summary>
        private void SetSerialNoDataorProductDatatoDataGridByClickingAddButton()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
            {
                BarcodeAddingProcess();
            }
            else if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                ProductAddedToBodyByEnteringProduct();
            }
            else if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                if (string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                {
                    msh.MessageBox(MessageType.Validate, "Please enter SerialNo.");
                    txtSerialNo.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Validate, "Please enter Branch.");
                comboBranch.Focus();
            }
        }
        /// <summary>
        /// Opens the MB size-details window after four checks in order: a chosen product, a barcode
        /// type accepted by ValidationForAllBarcodeTypes, a FromSize with Id above 0, and TotalQty
        /// above 0. The first failing check shows its message and stops.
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
                            // The header date, price list, AMLTSR and SMarkUp are copied onto
                            // _productDetailsData before the window is built, so the window
                            // receives them with the product details.
                            _viewModel._productDetailsData.Date = _viewModel._headerData.Date;
                            _viewModel._productDetailsData.PriceList = _viewModel._headerData.PriceList;
                            _viewModel._productDetailsData.AMLTSR = _viewModel._headerData.AMLTSR;
                            _viewModel._productDetailsData.SMarkUp = _viewModel._headerData.SMarkUp;
                            List<string> barcodeList = GetBarcodeList();
                            tempMBUC = new MBProductSizeDetailsForGarmentsAndFootwearUC(_viewModel._productDetailsData, barcodeList);
                            tempCWin = new CustomWindow(tempMBUC, "OK", "Cancel", "Size Details", true);
                            tempCWin.Width = 1200;
                            tempCWin.Height = 700;
                            // The window is shown without blocking, so this method returns at
                            // once. The row is filled later by btnPDOk_Click2, which reads the
                            // tempMBUC and tempCWin fields set here. Each call replaces those
                            // fields.
                            tempCWin.Show();
                            // The OK button is wired to btnPDOk_Click2, so validation and closing
                            // on OK happen in this class.
                            tempCWin.btnOk.Click += btnPDOk_Click2;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Validate, "Total Qty should be greater than zero.");
                        }


                    }
                    else
                    {
                        msh.MessageBox(MessageType.Validate, "Please select size.");
                    }

                }
                else
                {
                    msh.MessageBox(MessageType.Validate, "Product should be SerialNoBarcode/ManualBarcode/BatchBarcode product.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Validate, "Please select product.");
            }
        }
        private void btnPDOk_Click2(object sender, RoutedEventArgs e)
        {
            OkButtonClickProcessForGarmentsForMBProduct();
        }
        /// <summary>
        /// Sale rate, barcode and quantity checks on tempMBUC run in that order. The first failure
        /// shows its message and leaves the window open, and a null tempMBUC shows the sale rate
        /// message. Only when all pass is the data written, the window closed and focus put on
        /// comboProduct.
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
                        msh.MessageBox(MessageType.Validate, "Please Enter Valid Quantity");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Validate, "Barcode should not be empty in the body.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Validate, "SaleRate should be greater than zero in the body.");
            }
        }
        /// <summary>
        /// Fills the last body row with the MB product and then appends a new empty row, so the
        /// last row is expected to be the blank entry row. It indexes Count - 1, so at least one
        /// body row must exist. A null or empty bodyList changes nothing, though the caller still
        /// closes the window.
        /// </summary>
        private void AddingProductDetailsDatatoBodyForMBProduct(System.Collections.ObjectModel.ObservableCollection<ProductDetailsBodyData> bodyList)
        {
            // Any exception is caught and ignored. A failure partway keeps the assignments already
            // made and appends no new row.
            try
            {
                if (bodyList != null && bodyList.Count > 0)
                {
                    OpeningStockAdvanceBodyData productBody = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                    productBody.Product = _viewModel._productDetailsData.Product;
                    productBody.Brand = _viewModel._productDetailsData.Brand;
                    productBody.Category = _viewModel._productDetailsData.Category;
                    productBody.SubCategory = _viewModel._productDetailsData.SubCategory;
                    productBody.Type = _viewModel._productDetailsData.Type;
                    productBody.SubType = _viewModel._productDetailsData.SubType;
                    productBody.Style = _viewModel._productDetailsData.Style;
                    productBody.Variant = _viewModel._productDetailsData.Variant;

                    productBody.Color = _viewModel._productDetailsData.Color;
                    // The row's Size is the FromSize chosen before the window opened.
                    productBody.Size = _viewModel._productDetailsData.FromSize;
                    productBody.ConsignmentNo = _viewModel._productDetailsData.ConsignmentNo;
                    productBody.PartNo2 = _viewModel._productDetailsData.PartNo2;

                    // ManualBarcode follows the same flag the add button tested: IsMBProduct under
                    // footwear, IsMB otherwise.
                    if (LoginUserOptions.EnableFootwear)
                        productBody.ManualBarcode = _viewModel._productDetailsData.IsMBProduct;
                    else
                        productBody.ManualBarcode = _viewModel._productDetailsData.IsMB;
                    // The uniqueness flag comes from the window's header UniqueKey, which the RMA
                    // button later checks against 0.
                    productBody.IsUnique = tempMBUC._headerData.UniqueKey;
                    productBody.Qty = _viewModel._productDetailsData.TotalQty;
                    // Rates come from the first size line only. With three lines priced 100, 110
                    // and 120 the row gets 100, and Qty is the window's TotalQty, not the line
                    // count.
                    productBody.Rate = bodyList[0].PurchaseRate;
                    productBody.MRP = bodyList[0].MRP;
                    productBody.MarginPercentage = bodyList[0].Margin;
                    productBody.SalesRate = bodyList[0].SalesRate;
                    productBody.SaleDiscPercentage = bodyList[0].SDiscRate;
                    // Each size line becomes one RMA entry whose SerialNo is that line's Barcode,
                    // replacing any entries the row had.
                    productBody.RMADataSource.Clear();
                    foreach (ProductDetailsBodyData item in bodyList)
                    {
                        RMAData rd = new RMAData();
                        rd.SerialNo = item.Barcode;
                        productBody.RMADataSource.Add(rd);
                    }
                    // LineInfo is rebuilt with the same comma-and-space join as
                    // RMAUCLoadingProcess, for example "B1, B2" for two barcodes.
                    productBody.LineInfo = string.Empty;
                    int count = 0;
                    foreach (RMAData rd in productBody.RMADataSource)
                    {
                        count++;
                        if (count < productBody.RMADataSource.Count)
                        {
                            productBody.LineInfo = productBody.LineInfo + rd.SerialNo + ", ";
                        }
                        else
                        {
                            productBody.LineInfo = productBody.LineInfo + rd.SerialNo;
                        }
                    }
                    // The new row is created with the view model and added last, and becomes the
                    // next entry row.
                    var mBody = new OpeningStockAdvanceBodyData(_viewModel);
                    _viewModel._bodyDataSource.Add(mBody);
                }
            }
            catch
            {

            }
        }
    }
}
