/*
 * Runs the purchase voucher screen's combo, date, button and checkbox events, moving entered
 * products, copied vouchers and selected pending vouchers into the body grid rows held in
 * _viewModel._bodyDataSource. A product typed into the WS product combo travels on Return through
 * ProductAddedToBodyByEnteringProduct, which either adds barcode rows or calls
 * AddProductDatatoDataGrid to merge into an existing row or fill the trailing entry row. Pending
 * fills pack the chosen vouchers into an XElement, fetch product XML through PendingsHelper, hand
 * it to _viewModel.BodyFillingValues, then rebind the grid and refresh the footer. The fields
 * editMode, ordersDataFilled and materialReceiptsDataFilled are shared across these fills and
 * decide whether the user is asked about clearing rows. The charges, bills, allocated cost and
 * payment dialogs each open modally and copy their rows back only after OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.Configuration;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace RalbeFen.Transactions
{
    public partial class PurchaseVouchersUC
    {
        #region Methods

        #region Combobox Events

        //For Home Branch Validation
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Forwards the key-up to ch's shared handler; the sender is cast with as, so a sender
            // that is not a ComboBox is passed as null.
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        //Color Combo Box Validation
        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The color and size reset needs three things: the RMA option is on, at least one of
            // the color or size grids is visible, and at least one of them is editable. For
            // example, both grids visible but both read-only skips it.
            if (LoginUserOptions.EnableRMA == true)
            {
                if ((dgColor.Visibility == Visibility.Visible || dgSize.Visibility == Visibility.Visible) && ((!dgColor.IsReadOnly || !dgSize.IsReadOnly)))
                {
                    ComboBox cb = sender as ComboBox;
                    if (cb != null)
                    {
                        // Inside a body grid row, the combo's DataContext is that row's
                        // PurchaseVouchersBodyData; any other context skips the update.
                        PurchaseVouchersBodyData rowData = cb.DataContext as PurchaseVouchersBodyData;
                        if (rowData != null)
                        {
                            DisableColorAndSizeFieldsBasedOnProductBarcodeType(rowData);
                        }
                    }
                }
            }
        }

        //For Home Branch Validation
        private void comboWSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            // The item source is chosen once, on load. When GetParentIdList returns ids, products
            // are loaded filtered by those parents with "%" as the match text; a null or empty
            // list falls back to the cached _viewModel.WSProductList.
            List<CommonMstData> cmdList = new List<CommonMstData>();
            List<long> parentIdList = GetParentIdList();
            if (parentIdList != null && parentIdList.Count > 0)
            {
                List<int> mstTypeIdList = new List<int>();
                mstTypeIdList.Add(Convert.ToInt32(MstTypeId.ProductList));
                cmdList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(mstTypeIdList, MasterType.ByParentId, "%", parentIdList);
            }
            else
            {
                cmdList = _viewModel.WSProductList;
            }
            comboWSProduct.ItemsSource = cmdList;
        }
        //For Home Branch Validation
        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Uses the same parent-id rule as the Loaded handler, so typed lookups search the same
            // set. GetParentIdList runs on every key press, so a changed parent selection applies
            // without reloading the combo.
            List<long> parentIdList = GetParentIdList();
            if (parentIdList != null && parentIdList.Count > 0)
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ProductList, sender as ComboBox, e, MasterType.ByParentId, parentIdList);
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ProductList, sender as ComboBox, e, _viewModel.WSProductList, MasterType.All, 0);
        }
        //For Home Branch Validation
        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Text input mirrors the key-down branching, so typed characters and navigation keys
            // search the same product set.
            List<long> parentIdList = GetParentIdList();
            if (parentIdList != null && parentIdList.Count > 0)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.ProductList, sender as ComboBox, e, MasterType.ByParentId, parentIdList);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.ProductList, sender as ComboBox, e, _viewModel.WSProductList, MasterType.All, 0);
        }
        //For Home Branch Validation
        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        //Key Down event for products combobox
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return adds the product; every other key is left to the preview handlers above.
            if (e.Key == Key.Return)
            {
                ProductAddedToBodyByEnteringProduct();
            }
        }
        /// <summary>
        /// Adds the header product to the body. A missing product or Id 0 shows a message and
        /// refocuses the combo. With EnableSM on, barcode XML for the product and header storage
        /// bin is fetched first; with no barcode elements, or with EnableSM off, the plain product
        /// path AddProductDatatoDataGrid is used.
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                if (LoginUserOptions.EnableSM)
                {
                    // The barcode lookup is keyed by the product id and the header storage bin id,
                    // so the same product can return different barcode sets per bin.
                    string moreBarcodesXml = abh.BarcodeDataAddedtoBodyByProductIdForInputScreens(_viewModel._headerData.Product.Id, _viewModel._headerData.StorageBin.Id);
                    List<XElement> barcodeXelements = abh.GetXelementListByGivenString(moreBarcodesXml);
                    if (barcodeXelements != null && barcodeXelements.Count > 0)
                    {
                        if (LoginUserOptions.AddProductsToBodyByScanInPurchase == true)
                        {
                            // Exactly one barcode element with the scan option on is added without
                            // asking. Two or more elements, or the option off, open the picker,
                            // even when only one element exists.
                            if (barcodeXelements.Count == 1)
                            {
                                AddRMADatatoDataGridPV(barcodeXelements[0]);
                            }
                            else
                            {
                                DuplicateBarcodePopUpUC _duplicateBCPopUpWin = new DuplicateBarcodePopUpUC(barcodeXelements, _fmData.MenuItemId, 0);
                                // The popup's cwin.OKClicked is read right after construction;
                                // only an OK choice adds the selected xEle as a row.
                                if (_duplicateBCPopUpWin.cwin.OKClicked)
                                {
                                    AddRMADatatoDataGridPV(_duplicateBCPopUpWin.xEle);
                                }
                            }
                        }
                        else
                        {
                            DuplicateBarcodePopUpUC _duplicateBCPopUpWin = new DuplicateBarcodePopUpUC(barcodeXelements, _fmData.MenuItemId, 0);
                            if (_duplicateBCPopUpWin.cwin.OKClicked)
                            {
                                AddRMADatatoDataGridPV(_duplicateBCPopUpWin.xEle);
                            }
                        }
                        // Clears the header product after the barcode path so the next entry
                        // starts empty; AddProductDatatoDataGrid clears it itself at its end.
                        _viewModel._headerData.Product = null;
                    }
                    else
                        AddProductDatatoDataGrid();
                }
                else
                    AddProductDatatoDataGrid();

                // Focus returns to the product combo after every add, ready for the next entry.
                comboWSProduct.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }

        #region Add Products to DataGrid without RMA Product Validations

        /// <summary>
        /// Merges or appends the header product. A row matches on product id plus that product's
        /// base unit id. The first match gets its quantity raised (through the quantity popup, or
        /// by 1) and its return balance recomputed; with no match, the trailing row is filled and a
        /// new blank row appended. Example: product 12, base unit 3, an existing row at qty 4, no
        /// popup gives qty 5.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            //Checking if that Product exists in the data grid already or not.
            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._headerData.Product.Id);
            // Matching on the base unit means a row holding the same product in another unit is
            // not merged, so the product goes into the entry row instead.
            var filteredList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_viewModel._headerData.Product.Id) && x.Unit.Id.Equals(mstBaseUnitData.BaseUnit.Id)).ToList();
            if (filteredList != null && filteredList.Count > 0)
            {
                if (_viewModel._headerData.QtyPopUp)
                    filteredList[0].Qty = QtyUpdationProcess(filteredList[0].Qty);
                else
                    filteredList[0].Qty = filteredList[0].Qty + 1;
                // When the header bin equals EditBinId, PendingRaisedQty is added to the stock
                // balance, so quantity already raised on this voucher from that bin counts as
                // available. For example, balance 10 with 4 raised gives 14.
                if (_viewModel._headerData.StorageBin.Id == _viewModel._headerData.EditBinId)
                    filteredList[0].ReturnBalance = filteredList[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, filteredList[0].Product) + filteredList[0].PendingRaisedQty;
                else
                    filteredList[0].ReturnBalance = filteredList[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, filteredList[0].Product);
            }
            else
            {
                // Takes the last row as the entry row, so the collection must hold at least one
                // row here.
                PurchaseVouchersBodyData selectedItem = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                // A last row whose Product is null is left untouched, yet the header product is
                // still cleared at the end of the method.
                if (selectedItem.Product != null)
                {
                    // Reloads the product master by its id string, so the row holds the database
                    // record rather than the header's object.
                    selectedItem.Product = lh.GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.Product.Id.ToString());
                    // Starting from 0 gives a new row the popup quantity (or the default); the
                    // merge path passes the row's current quantity instead.
                    selectedItem.Qty = QtyUpdationProcess(0);
                    selectedItem.ReturnBalance = selectedItem.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, selectedItem.Product);
                    // Appending a fresh row keeps a blank entry row at the end, which the next
                    // call fills through the Count - 1 index.
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            _viewModel._headerData.Product = null;
        }

        /// <summary>
        /// Fills a grid row's brand combo when it loads, except while
        /// ControlFactory.ProductComboBox.accoountWindowOpened is set. If the row has no brand (Id
        /// 0), the top 50 brands are fetched; otherwise an empty list is passed along with the
        /// row's current brand and the cached BrandList.
        /// </summary>
        private void crBrand_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox brandCb = sender as ComboBox;
            if (brandCb != null)
            {
                if (!ControlFactory.ProductComboBox.accoountWindowOpened)
                {
                    brandCb.Focus();

                    PurchaseVouchersBodyData rowData = brandCb.DataContext as PurchaseVouchersBodyData;
                    if (rowData != null)
                    {
                        List<CommonMstData> cmList = new List<CommonMstData>();
                        if (rowData.Brand.Id == 0)
                        {
                            cmList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Brand, MasterType.ByIdOrName);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(brandCb, rowData.Brand, _viewModel.BrandList, cmList);
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Date Events

        /// <summary>
        /// Pending lookups use the header date (DateAsyyyyMMdd), so a date change runs the same
        /// clearing as a branch or party change.
        /// </summary>
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }

        #endregion

        #region Button Events

        #region Buttons Related to Fill

        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }
        /// <summary>
        /// Splits the copy text into series and number through vsnd. A blank box does nothing. An
        /// empty series, an empty number, or a number Convert.ToInt32 rejects (non-numeric or out
        /// of int range) each shows a message. The catch also covers a split result with fewer than
        /// two parts.
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string[] strVSVN = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries_Copy = strVSVN[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string vNo = strVSVN[1];
                        if (!string.IsNullOrEmpty(vNo))
                        {
                            int voucherNo_Copy = Convert.ToInt32(strVSVN[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Invalid Voucher Series.");
                }
            }
        }
        /// <summary>
        /// Fetches the source voucher as XML and fills only when it parses into an element with
        /// children. An empty result shows the invalid-number message, and any exception is shown
        /// as an error.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string rtrnValue = ch.GetCopyVNoDataByVSVN(voucherSeries_Copy, voucherNo_Copy);
                if (!string.IsNullOrEmpty(rtrnValue))
                {
                    XElement xEle = cmh.ConvertStringToXElement(rtrnValue);
                    if (xEle != null && xEle.HasElements)
                    {
                        bool clearDataInDataGrid = true;
                        // Count > 1 means at least one filled row exists besides the trailing
                        // entry row; with only the blank row, the grid is cleared without asking.
                        if (_viewModel._bodyDataSource.Count > 1)
                        {
                            if (!editMode)
                            {
                                if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                                {
                                    clearDataInDataGrid = false;
                                }
                            }
                            else
                            {
                                // In edit mode the first copy skips the question and clears the
                                // flag, so a later copy in the same session asks again.
                                editMode = false;
                            }
                        }
                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEle, clearDataInDataGrid, false);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
            // Each pending button passes its PendingType and the matching menu item id, which
            // select both the pendings list and the dialog caption.
            DoPendingsProcess(PendingType.ORD, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PendingOrders));
        }

        private void btnPendingReceipts_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType.MTP, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PendingMaterialReceipts));
        }

        private void btnDMSPendings_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcessForDMS(PendingType.DMSPV, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PendingDMSPVClearance));
        }

        /// <summary>
        /// Requires a branch, a party and a currency, checked in that order, each with Id &gt; 0.
        /// Pendings are fetched for party, branch, menu item, currency and header date. The
        /// selected voucher numbers become XML that yields product rows, which are filled into the
        /// body. A missing currency focuses the party combo, not a currency field.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        PendingsHelper tmh = new PendingsHelper();
                        ObservableCollection<PendingsData> pendingsList = tmh.GetPendingsDataCollectionForAuthorization(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);

                        if (pendingsList.Count > 0)
                        {
                            PendingsWindow pendingsWin = new PendingsWindow(pendingsList, pendingType.ToString());
                            // ShowDialog blocks until the window closes; the selection is read
                            // afterwards, and an empty selection leaves the grid unchanged.
                            pendingsWin.cwin.ShowDialog();

                            if (pendingsWin.SelectedVouchersList.Count > 0)
                            {
                                // Builds <PendingVouchersData MenuItemId="…"> with one
                                // <VoucherData VoucherNo="…"/> per chosen voucher. Orders and
                                // material receipts both use TransType.OrderInput for the product
                                // query.
                                XElement selectedVouchers = new XElement("PendingVouchersData",
                                      new XAttribute("MenuItemId", menuItemId));
                                foreach (string voucherNo in pendingsWin.SelectedVouchersList)
                                {
                                    XElement xEle = new XElement("VoucherData",
                                          new XAttribute("VoucherNo", voucherNo));
                                    selectedVouchers.Add(xEle);
                                }

                                XElement ProductsXElement = tmh.GetProductsXElementByGivenPendingsXElement(selectedVouchers, SPName.FSSP_CS_RequestedProducts_Sel, TransType.OrderInput);

                                bool fillingPendingsData = true;
                                //if Voucher no and  contains row,checking the editmode process here
                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    if (!editMode)
                                    {
                                        // The question comes up only when the other kind was
                                        // filled earlier: orders after receipts, or receipts after
                                        // orders. Answering No sets fillingPendingsData false and
                                        // removes rows whose PendingTypeId equals the current
                                        // type's numeric value; Yes keeps the existing rows.
                                        if ((pendingType == PendingType.ORD && materialReceiptsDataFilled == true) || (pendingType == PendingType.MTP && ordersDataFilled == true))
                                        {
                                            if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                                            {
                                                fillingPendingsData = false;
                                                ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        editMode = false;
                                    }
                                }

                                XElement copyVoucherXEle = new XElement("Data");
                                _viewModel.BodyFillingValues(ProductsXElement, copyVoucherXEle, fillingPendingsData, pendingType);
                                // ClearTheFilledPendingData assigns a new collection instance, so
                                // the grid must be rebound here or it would keep showing the old
                                // rows.
                                dgBody.ItemsSource = _viewModel._bodyDataSource;
                                _viewModel.UpdateFooterData();
                                // An orders fill locks branch, party and the cells of each pending
                                // row. A receipts fill only sets its flag; its rows get locked at
                                // the next orders fill, because the locking pass scans both types.
                                if (pendingType == PendingType.ORD)
                                {
                                    ordersDataFilled = true;
                                    DisableProductQtyBinAndPartyFields();
                                }
                                else if (pendingType == PendingType.MTP)
                                {
                                    materialReceiptsDataFilled = true;
                                }
                            }
                        }
                        else
                        {
                            // The message names the pending type by its enum name and the selected
                            // party.
                            msh.MessageBox(MessageType.Information, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please select the Currency.");
                        comboParty.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// The DMS flow needs only a branch. Pendings are fetched by branch, menu item, header date
        /// and the DMSPV type id. Selections are identified by TransId rather than voucher number,
        /// and products are requested as TransType.PurchaseInvoiceInput.
        /// </summary>
        private void DoPendingsProcessForDMS(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                PendingsHelper tmh = new PendingsHelper();
                Int64 dmsInvoicePendingTypeId = Convert.ToInt64(PendingType.DMSPV);
                ObservableCollection<PendingsData> pendingsList = tmh.GetPendingsDataForDMSInvoices(_viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.DateAsyyyyMMdd, dmsInvoicePendingTypeId);

                if (pendingsList.Count > 0)
                { 
                    PendingsWindow pendingsWin = new PendingsWindow(pendingsList, pendingType.ToString());
                    pendingsWin.cwin.ShowDialog();

                    // Unlike the order flow, this checks SelectedPendingsList for null before
                    // counting.
                    if (pendingsWin.SelectedPendingsList != null && pendingsWin.SelectedPendingsList.Count > 0)
                    {
                        XElement selectedVouchers = new XElement("Pendings");
                        foreach (var pData in pendingsWin.SelectedPendingsList)
                        {
                            // Builds <Pendings> with one <PendingsData TransId="…"
                            // PendingTypeId="…"/> per selected pending, each tagged with the DMSPV
                            // numeric id.
                            XElement xEle = new XElement("PendingsData",
                                  new XAttribute("TransId", pData.TransId),
                                  new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.DMSPV)));
                            selectedVouchers.Add(xEle);
                        }

                        XElement ProductsXElement = tmh.GetProductsXElementByGivenPendingsXElement(selectedVouchers, SPName.FSSP_PR_DMS_Invoice_Purchase_Pendings_Sel, TransType.PurchaseInvoiceInput);

                        bool fillingPendingsData = true;
                        //if Voucher no and  contains row,checking the editmode process here
                        if (_viewModel._bodyDataSource.Count > 1)
                        {
                            if (!editMode)
                            {
                                if ((pendingType == PendingType.ORD && materialReceiptsDataFilled == true) || (pendingType == PendingType.MTP && ordersDataFilled == true))
                                {
                                    if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                                    {
                                        fillingPendingsData = false;
                                        ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                    }
                                }
                            }
                            else
                            {
                                editMode = false;
                            }
                        }

                        // Fills, rebinds and refreshes the footer in the same order as the order
                        // and receipt flow.
                        XElement copyVoucherXEle = new XElement("Data");
                        _viewModel.BodyFillingValues(ProductsXElement, copyVoucherXEle, fillingPendingsData, pendingType);
                        dgBody.ItemsSource = _viewModel._bodyDataSource;
                        _viewModel.UpdateFooterData();
                        if (pendingType == PendingType.ORD)
                        {
                            ordersDataFilled = true;
                            DisableProductQtyBinAndPartyFields();
                        }
                        else if (pendingType == PendingType.MTP)
                        {
                            materialReceiptsDataFilled = true;
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "There are no Pending " + pendingType.ToString() + " for the Selected Branch '" + _viewModel._headerData.Branch.Name + "'");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// Disables the branch and party combos, then walks every row except the last. For rows
        /// from orders or receipts it disables the product cell; receipt rows also lose the qty,
        /// IsUnique and ManualBarcode cells and disable the header location and bin combos. Cells
        /// are reached through generated containers, so rows hidden by virtualization are realized
        /// first.
        /// </summary>
        private void DisableProductQtyBinAndPartyFields()
        {
            comboBranch.IsEnabled = false;
            comboParty.IsEnabled = false;

            int rowIndex = 0;
            foreach (PurchaseVouchersBodyData selItem in _viewModel._bodyDataSource)
            {
                // The last row is the blank entry row and stays editable.
                if (rowIndex < _viewModel._bodyDataSource.Count() - 1)
                {
                    if ((selItem.PendingTypeId == Convert.ToInt32(PendingType.MTP) || selItem.PendingTypeId == Convert.ToInt32(PendingType.ORD)))
                    {
                        if (selItem.PendingTypeId == Convert.ToInt32(PendingType.MTP))
                        {
                            comboLocation.IsEnabled = false;
                            comboStorageBin.IsEnabled = false;
                        }
                        // ContainerFromIndex returns null for rows not yet generated. A layout
                        // pass plus ScrollIntoView generates the row, then the lookup is retried;
                        // a row still null is skipped.
                        DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowIndex);
                        if (row == null)
                        {
                            dgBody.UpdateLayout();
                            dgBody.ScrollIntoView(dgBody.Items[rowIndex]);
                            row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowIndex);
                        }
                        if (row != null)
                        {
                            DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
                            if (presenter == null)
                            {
                                // The cells presenter can be missing until the row's template is
                                // applied, so the row is scrolled to column 0 and searched again.
                                dgBody.ScrollIntoView(dgBody.Items[rowIndex], dgBody.Columns[0]);
                                presenter = GetVisualChild<DataGridCellsPresenter>(row);
                            }
                            if (presenter != null)
                            {
                                if (presenter.Items != null)
                                {
                                    List<int> EditingCells = new List<int>();
                                    // IndexOf gives -1 for a column not in the grid; the colIndex
                                    // >= 0 check drops those.
                                    EditingCells.Add(dgBody.Columns.IndexOf(dgtmpProduct));
                                    if (selItem.PendingTypeId == Convert.ToInt32(PendingType.MTP))
                                    {
                                        EditingCells.Add(dgBody.Columns.IndexOf(dgtcQty));
                                        EditingCells.Add(dgBody.Columns.IndexOf(dgckbIsUnique));
                                        EditingCells.Add(dgBody.Columns.IndexOf(dgckbManualBarcode));
                                    }
                                    foreach (int colIndex in EditingCells)
                                    {
                                        if (colIndex >= 0)
                                        {
                                            DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(colIndex);
                                            if (cell != null)
                                            {
                                                cell.IsEnabled = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                rowIndex = rowIndex + 1;
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree: each child is tested, and then its whole subtree,
        /// before the next sibling. The first match in child order is returned, or default(T)
        /// (null) when none exists. For example, a presenter under a row's border is found at depth
        /// 2.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        private void ClearTheFilledPendingData(int pendingTypeId)
        {
            // Keeps only rows whose PendingTypeId differs from the given id, in a new
            // ObservableCollection; anything bound to the old instance must be rebound.
            _viewModel._bodyDataSource = new ObservableCollection<PurchaseVouchersBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }

        #endregion

        #region Buttons Related to ChargesDeductions,Bills,AllocatedCost,Pay

        /// <summary>
        /// Opens the charges dialog with the exchange rate, date, tax class, footer quantity and
        /// COTQ. Existing charge rows are first recomputed for the total quantity and handed to the
        /// dialog. On OK, rows are taken back only if Validation passes, but the summary and landed
        /// cost are recalculated either way.
        /// </summary>
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC _chargesDeductionsUC = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1", _viewModel._footerData.Qty, _viewModel._headerData.COTQ);
            CustomWindow _cdWin = new ControlFactory.CustomWindow(_chargesDeductionsUC, "Ok", "Close", "Charges Deductions");
            _cdWin.Width = 900;
            _cdWin.Height = 400;
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                _viewModel.SetChargesValueBasedOnTotalQty();
                _chargesDeductionsUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                // Setting ItemsSource to null first forces the grid to rebind even if the same
                // collection is already assigned.
                _chargesDeductionsUC.dgBody.ItemsSource = null;
                _chargesDeductionsUC.dgBody.ItemsSource = _chargesDeductionsUC._chargesDeductionDataSource;
            }
            _cdWin.ShowDialog();
            if (_cdWin.OKClicked)
            {
                if (_chargesDeductionsUC.Validation())
                {
                    _viewModel._chargesDeductionDataSource = _chargesDeductionsUC._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
                _viewModel.FillingValuesOfLandedCost();
            }
        }

        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }

        /// <summary>
        /// Requires a branch, a party and a currency, in that order, each showing a message without
        /// moving focus. The adjustment window gets INV-type inputs and an amount of footer Balance
        /// plus Adjusted; for example, 300 + 200 gives 500. It also receives the current adjustment
        /// rows and the edit flags.
        /// </summary>
        private void DoBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        XElement billsAdjustmentInputs = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.INV, _viewModel._headerData.Currency, false);
                        BillsAdjustment _adjustmentsWindow = new BillsAdjustment(billsAdjustmentInputs, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                        // AutoAdjust is copied into the window and back on OK, so the choice
                        // carries over between openings.
                        _adjustmentsWindow._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
                        _adjustmentsWindow.cwin.ShowDialog();
                        if (_adjustmentsWindow.cwin.OKClicked)
                        {
                            _viewModel._billsAdjustmentsHeaderData.AutoAdjust = _adjustmentsWindow._viewModel._headerData.AutoAdjust;
                            _viewModel._billsAdjustmentsDataSource = _adjustmentsWindow._viewModel._billsAdjustmentsDataSource;
                            _adjustmentsWindow._viewModel.UpdateSummaryData();
                            _viewModel.UpdateBillsAdjustmentsSummary();
                            // After an OK in edit mode, atEditMode is set, and it is passed to the
                            // next BillsAdjustment window.
                            if (editMode)
                            {
                                atEditMode = true;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please Select Currency.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Party.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Branch.");
            }
        }

        private void btnAllocatedCosts_Click(object sender, RoutedEventArgs e)
        {
            // The allocated cost window gets the whole view model. On OK, its rows and summary are
            // copied back only when Validation passes, while the summary is refreshed on every OK.
            AllocatedCost allocatedCostsUC = new AllocatedCost(_viewModel);
            allocatedCostsUC.cwin.ShowDialog();
            if (allocatedCostsUC.cwin.OKClicked)
            {
                if (allocatedCostsUC.Validation())
                {
                    _viewModel._allocatedCostsDataSource = allocatedCostsUC._allocatedCostsDataSource;
                    _viewModel._allocatedCostsSummaryData = allocatedCostsUC._summaryData;
                }
                _viewModel.UpdateAllocatedCostsSummary();
            }
        }

        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            DoPaymentsProcess();
        }

        /// <summary>
        /// Existing payment rows are handed to the dialog only when there are more than one;
        /// otherwise it starts with its own collection. On OK, rows return only if Validation
        /// passes, and the summary is refreshed either way.
        /// </summary>
        private void DoPaymentsProcess()
        {
            PaymentsUC _paymentsUC = new PaymentsUC(_viewModel._headerData.ExchangeRate);
            if (_viewModel._paymentsDataSource.Count > 1)
            {
                _paymentsUC._paymentsDataSource = _viewModel._paymentsDataSource;
                _paymentsUC.dgBody.ItemsSource = _paymentsUC._paymentsDataSource;
            }
            _paymentsUC.cwin.ShowDialog();
            if (_paymentsUC.cwin.OKClicked)
            {
                if (_paymentsUC.Validation())
                {
                    _viewModel._paymentsDataSource = _paymentsUC._paymentsDataSource;
                }
                _viewModel.UpdatePaymentsSummary();
            }
        }

        #endregion

        #endregion

        #region Checkbox Events

        private void chbxBSD_Checked(object sender, RoutedEventArgs e)
        {
            // Runs only on check and reads the bound header value; only IsBSD equal to 1 shows and
            // enables the transit bin panel and shows both BSD grid columns.
            if (_viewModel._headerData.IsBSD == 1)
            {
                spTransitBin.Visibility = Visibility.Visible;
                spTransitBin.IsEnabled = true;
                dgtmpBSD.Visibility = Visibility.Visible;
                dgtmpFtrBSD.Visibility = Visibility.Visible;
            }
        }

        #endregion

        #endregion
    }
}
