/*
 * Handles the code-behind events of a WPF purchase voucher entry control for medicines, reading
 * and writing the header, body, footer and dialog collections held by _viewModel. Products typed
 * or scanned into the header are merged into the body grid. A matching row gets more quantity;
 * otherwise the last row is filled and a new row is appended. Other rows can come from a copied
 * voucher (series plus number) or from pending material receipts chosen in a selection window. The
 * shared flags editMode, ordersDataFilled and materialReceiptsDataFilled decide whether existing
 * rows are cleared before such a fill. Buttons open the charges-deductions, bills-adjustment and
 * payments dialogs and copy their results back, and the BSD check box shows or hides the BSD
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using RalbeFen.Transactions;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using GarlaRex;
using System.Windows.Input;
using TalleTor;
using System.Data.SqlClient;
using PrivoLia.HospitalManagementModel;
using TalleTor.DataModel;
using ZendaVan.Configuration;

namespace RalbeFen
{
    public partial class HSPMedicinesPurchaseVouchersUC : UserControl, ITransaction
    {
        #region GridLookUpEdit PreviewKeyUp

        /// <summary>
        /// Passes the product combo and the key event on to ch unchanged; this handler keeps no
        /// state of its own.
        /// </summary>
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion

        #region To Add subcolumn in datagrids
        /// <summary>
        /// Does anything only when the EnableRMA option is on, and then hands the row behind the
        /// changed combo to DisableColorAndSizeFieldsBasedOnProductBarcodeType.
        /// </summary>
        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableRMA)
            {
                // The two halves are checked separately, so a hidden but editable colour column
                // together with a visible read-only size column still passes.
                if ((!dgColor.IsReadOnly || !dgSize.IsReadOnly) && (dgColor.Visibility == System.Windows.Visibility.Visible || dgSize.Visibility == System.Windows.Visibility.Visible))
                {
                    ComboBox cb = sender as ComboBox;
                    if (cb != null)
                    {
                        // Inside a grid row the combo's DataContext is that row's body item; any
                        // other DataContext gives null and the change is ignored.
                        MedicinesPurchaseVouchersBodyData bodyData = cb.DataContext as MedicinesPurchaseVouchersBodyData;
                        if (bodyData != null)
                        {
                            DisableColorAndSizeFieldsBasedOnProductBarcodeType(bodyData);
                        }
                    }
                }
            }
        }
        #endregion

        #region comboWSProduct

        /// <summary>
        /// Chooses the product list source when the combo loads. A non-empty result from
        /// GetParentIdList loads masters filtered by those parent ids with the "%" pattern;
        /// otherwise the preloaded _viewModel.WSProductList is used. The key-down and text-input
        /// handlers below make the same choice, so all three should stay in step.
        /// </summary>
        private void comboWSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            List<CommonMstData> productsList = new List<CommonMstData>();

            List<long> ids = GetParentIdList();
            if (ids != null && ids.Count > 0)
            {
                List<int> mstTypeIdsList = new List<int>();
                // The type id list holds one entry, the MedicinesPurchaseVouchers value converted
                // from the enum to int.
                mstTypeIdsList.Add(Convert.ToInt32(MstTypeId.MedicinesPurchaseVouchers));
                productsList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(mstTypeIdsList, MasterType.ProductBarcode, "%", ids);
            }
            else
                productsList = _viewModel.WSProductList;

            comboWSProduct.ItemsSource = productsList;
        }

        /// <summary>
        /// Preview Key Down Event For  Auto ComboBox
        /// </summary>
        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Same branch as the Loaded handler: the parent-id overload when ids exist, otherwise
            // the overload taking the preloaded WSProductList.
            List<long> ids = GetParentIdList();
            if (ids != null && ids.Count > 0)
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.MedicinesPurchaseVouchers, sender as ComboBox, e, MasterType.ProductBarcode, ids);
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.MedicinesPurchaseVouchers, sender as ComboBox, e, _viewModel.WSProductList);
        }

        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed characters follow the same source choice as key-down, so suggestions match the
            // list shown on load.
            List<long> ids = GetParentIdList();
            if (ids != null && ids.Count > 0)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MedicinesPurchaseVouchers, sender as ComboBox, e, MasterType.ProductBarcode, ids);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MedicinesPurchaseVouchers, sender as ComboBox, e, _viewModel.WSProductList);
        }




        /// <summary>
        /// Used To Get Product According  Input Product
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            // Needs a header product with a positive id; otherwise an error is shown and focus
            // goes back to the product box. The barcode path below is taken only when EnableSM is
            // on and the lookup for this product and storage bin returns at least one element.
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                if (LoginUserOptions.EnableSM == true)
                {
                    string result = abh.BarcodeDataAddedtoBodyByProductIdForInputScreens(_viewModel._headerData.Product.Id, _viewModel._headerData.StorageBin.Id);
                    List<XElement> list = abh.GetXelementListByGivenString(result);
                    if (list != null && list.Count > 0)
                    {
                        // With AddProductsToBodyByScanInPurchase on, a single match is added
                        // directly and several matches open DuplicateBarcodePopUpUC for a choice.
                        // With the option off, the popup opens even for a single match.
                        if (LoginUserOptions.AddProductsToBodyByScanInPurchase)
                        {
                            if (list.Count == 1)
                            {
                                AddRMADatatoDataGridPV(list[0]);
                            }

                            else
                            {
                                DuplicateBarcodePopUpUC db = new DuplicateBarcodePopUpUC(list, _fmData.MenuItemId);
                                // The element is added only when the popup was closed with OK.
                                // Cancelling adds nothing, but the header product is still cleared
                                // below.
                                if (db.cwin.OKClicked)
                                {
                                    AddRMADatatoDataGridPV(db.xEle);
                                }
                            }
                        }

                        else
                        {
                            DuplicateBarcodePopUpUC db = new DuplicateBarcodePopUpUC(list, _fmData.MenuItemId);
                            if (db.cwin.OKClicked)
                            {
                                AddRMADatatoDataGridPV(db.xEle);
                            }
                        }
                        // Clearing the header product here means the next entry starts empty
                        // whether or not a row was added.
                        _viewModel._headerData.Product = null;
                    }
                    else
                        AddProductDatatoDataGrid();
                }
                else
                    AddProductDatatoDataGrid();

                // Focus returns to the product box so the next product can be entered straight
                // away.
                comboWSProduct.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }

        /// <summary>
        /// Merges the header product into the body. Rows are matched on product id and on the
        /// product's base unit id. On a match the quantity grows; otherwise the last body row is
        /// filled and a new row is appended. The caller must have checked that the header product
        /// is non-null, and the header product is cleared at the end.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            var MstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._headerData.Product.Id);
            // Only the first matching row is updated when several rows share the product and base
            // unit.
            var productList = _viewModel._bodyDataSource.Where(x => (x.Product.Id.Equals(_viewModel._headerData.Product.Id) && (x.Unit.Id.Equals(MstBaseUnitData.BaseUnit.Id)))).ToList();

            if (productList != null && productList.Count > 0)
            {
                // With QtyPopUp set, the new quantity comes from QtyUpdationProcess given the old
                // one; otherwise it simply rises by one, e.g. 3 becomes 4.
                if (_viewModel._headerData.QtyPopUp)
                    productList[0].Qty = QtyUpdationProcess(productList[0].Qty);
                else
                    productList[0].Qty = productList[0].Qty + 1;

                // Only when the current storage bin equals EditBinId is PendingRaisedQty added
                // back to the stock balance. For example, a balance of 10 with 2 raised gives
                // ReturnBalance 12, while any other bin gives 10.
                if (_viewModel._headerData.StorageBin.Id == _viewModel._headerData.EditBinId)
                    productList[0].ReturnBalance = productList[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, productList[0].Product) + productList[0].PendingRaisedQty;
                else
                    productList[0].ReturnBalance = productList[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, productList[0].Product);
            }
            else
            {
                // Reads index Count - 1, so the body must hold at least one row at this point.
                MedicinesPurchaseVouchersBodyData bodyData = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                // The row is filled only when its Product is already non-null. Its product is then
                // replaced by master data fetched again from the header product id.
                if (bodyData.Product != null)
                {
                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.Product.Id.ToString());
                    // A new row's quantity starts from zero through QtyUpdationProcess, so the
                    // quantity popup setting applies here too.
                    bodyData.Qty = QtyUpdationProcess(0);
                    bodyData.ReturnBalance = bodyData.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bodyData.Product);
                    // After this call the filled row is no longer the last one, because a new row
                    // follows it.
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }

            _viewModel._headerData.Product = null;
        }
        #endregion

        #region crBrand
        /// <summary>
        /// Does nothing while ProductComboBox.accoountWindowOpened is true. Otherwise it focuses
        /// the combo. A row with no brand yet (Id 0) fetches brand masters through
        /// GetTop50MastersFromDataBase, while a row that already has a brand passes an empty extra
        /// list.
        /// </summary>
        private void crBrand_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    MedicinesPurchaseVouchersBodyData bodyData = cb.DataContext as MedicinesPurchaseVouchersBodyData;
                    if (bodyData != null)
                    {
                        var brandlist = new List<CommonMstData>();
                        #region To Get Brand Data Most Frequently From DataBase
                        if (bodyData.Brand.Id == 0)
                        {
                            brandlist = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Brands);
                        }
                        #endregion
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, bodyData.Brand, _viewModel.BrandList, brandlist);
                    }
                }
            }
        }
        #endregion
        #region When we change BranchOrCategory or Date then show a warning popup whether to clear the book or not
        /// <summary>
        /// Every date change runs the same clearing routine used for branch or party changes.
        /// </summary>
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }
        #endregion

        #region This button is used to fill data of copyVNo
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }
        /// <summary>
        /// A blank box does nothing and shows no message. The text is split into series and number:
        /// an empty series gives "Invalid Voucher Series.", and an empty number part or any
        /// exception while reading it (non-numeric, out of int range, no second element) gives
        /// "Invalid Voucher Number.".
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string[] strArray = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries_Copy = strArray[0];

                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string v = strArray[1];
                        if (!string.IsNullOrEmpty(v))
                        {
                            // Convert.ToInt32 throws on non-numeric or overflowing text, and the
                            // catch below turns that into the invalid number message.
                            int voucherNo_Copy = Convert.ToInt32(strArray[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Error, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Invalid Voucher Series.");
                }
            }
        }

        /// <summary>
        /// Fetches the stored voucher for the given series and number as text, turns it into an
        /// XElement and passes it to FillValuesOfTheTransactionForTheEditedVoucherNo. A non-empty
        /// result that yields no element, or an element without children, does nothing and shows no
        /// message. Any exception is shown as an exception message box.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string resultStr = ch.GetCopyVNoDataByVSVN(voucherSeries_Copy, voucherNo_Copy);

                if (!string.IsNullOrEmpty(resultStr))
                {
                    XElement xData = cmh.ConvertStringToXElement(resultStr);
                    if (xData != null && xData.HasElements)
                    {
                        // Clearing is the default. The user is asked only when the body has more
                        // than one row and the control is not in edit mode, and answering No keeps
                        // the existing rows. In edit mode nothing is asked and editMode is
                        // switched off, so a later copy will ask.
                        bool clearData = true;
                        if (_viewModel._bodyDataSource.Count > 1)
                        {
                            if (editMode == false)
                            {
                                if (msh.MessageBox(MessageType.Error, "Do you want to clear the data?", "Yes", "No") == false)
                                {
                                    clearData = false;
                                }
                            }
                            else
                            {
                                editMode = false;
                            }
                        }
                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xData, clearData, false);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");

                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }
        #endregion


        #region  This button is used to fill data of Pending Orders Purchases
        #endregion

        #region  This button is used to fill data of Pending Material Receipts
        private void btnPendingReceipts_Click(object sender, RoutedEventArgs e)
        {
            // Passes the material-receipt pending type together with the
            // HSPMedicinesPurchaseMaterialReceipts menu item id converted to int.
            DoPendingsProcess(PendingType.PendingMaterialReceiptsPurchases, Convert.ToInt32(MenuItemId.HSPMedicinesPurchaseMaterialReceipts));
        }
        #endregion



        #region To Get Pendings (Pending Orders and Pending Receipts)

        /// <summary>
        /// Checks branch, then party, then currency, and stops at the first missing one with an
        /// error. A missing currency moves focus to the party combo. Pendings are loaded for party,
        /// branch, menu item, currency and date. If none exist, a message names the pending type
        /// and the party. Otherwise the user picks vouchers in a modal PendingsWindow, and closing
        /// it with no selection changes nothing.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        PendingsHelper ph = new PendingsHelper();
                        var pendingsData = ph.GetPendingsDataCollection(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);
                        if (pendingsData.Count > 0)
                        {
                            PendingsWindow w = new PendingsWindow(pendingsData, pendingType.ToString());
                            w.cwin.ShowDialog();
                            if (w.SelectedVouchersList.Count > 0)
                            {
                                // Selecting vouchers A and B builds PendingVouchersData with the
                                // MenuItemId attribute and two VoucherData children whose
                                // VoucherNo values are A and B. This element is then turned into
                                // product rows through USP_GetPendings for the PV transaction
                                // type.
                                XElement pData = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));
                                foreach (String str in w.SelectedVouchersList)
                                {
                                    XElement vNo = new XElement("VoucherData", new XAttribute("VoucherNo", str));
                                    pData.Add(vNo);
                                }
                                XElement pQty = ph.GetProductsXElementByGivenPendingsXElement(pData, SPName.USP_GetPendings, TransType.PV);
                                bool clearData = true;

                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    if (editMode == false)
                                    {
                                        // The question is asked only when the other pending kind
                                        // has already been filled, for example receipts after
                                        // orders. Answering No keeps clearData false and first
                                        // removes the rows of the current pending type, so the
                                        // other kind's rows stay while this kind is refilled. In
                                        // every other case outside edit mode, clearData stays true
                                        // and nothing is asked.
                                        if ((pendingType == PendingType.PendingOrdersPurchases && materialReceiptsDataFilled == true) || (pendingType == PendingType.PendingMaterialReceiptsPurchases && ordersDataFilled == true))
                                        {
                                            if (msh.MessageBox(MessageType.Error, "Do you want to clear the data?", "Yes", "No") == false)
                                            {
                                                clearData = false;
                                                ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        editMode = false;
                                    }
                                }
                                // An empty Data element is passed as the pending bills for this
                                // fill.
                                XElement xpendingsBills = new XElement("Data");
                                _viewModel.BodyFillingValues(pQty, xpendingsBills, clearData, pendingType);
                                // ClearTheFilledPendingData replaces the body collection with a
                                // new instance, so the grid must be pointed at the current
                                // collection again or it would keep showing the old one.
                                dgBody.ItemsSource = _viewModel._bodyDataSource;
                                _viewModel.UpdateFooterData();

                                // These flags feed the clear-data question on the next pending
                                // fill. An orders fill also locks the branch, party and pending
                                // rows.
                                if (pendingType == PendingType.PendingOrdersPurchases)
                                {
                                    ordersDataFilled = true;
                                    DisableProductQtyBinAndPartyFields();
                                }
                                else if (pendingType == PendingType.PendingMaterialReceiptsPurchases)
                                {
                                    materialReceiptsDataFilled = true;
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }


                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please select the Currency.");
                        comboParty.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// Disables the branch and party combos, then visits every body row except the last. For
        /// rows from pending orders or receipts, the product cell is disabled. Receipt rows also
        /// disable the quantity, IsUnique and ManualBarcode cells, and the location and storage bin
        /// combos.
        /// </summary>
        private void DisableProductQtyBinAndPartyFields()
        {
            comboBranch.IsEnabled = false;
            comboParty.IsEnabled = false;
            // foreach gives no index, so i is counted by hand to match the row positions used by
            // ContainerFromIndex.
            int i = 0;
            foreach (var item in _viewModel._bodyDataSource)
            {
                if (i < _viewModel._bodyDataSource.Count() - 1)
                {
                    if (item.PendingTypeId == Convert.ToInt32(PendingType.PendingMaterialReceiptsPurchases) || item.PendingTypeId == Convert.ToInt32(PendingType.PendingOrdersPurchases))
                    {
                        if (item.PendingTypeId == Convert.ToInt32(PendingType.PendingMaterialReceiptsPurchases))
                        {
                            comboLocation.IsEnabled = false;
                            comboStorageBin.IsEnabled = false;
                        }

                        // A row without a generated container, such as one outside the visible
                        // area under virtualization, returns null. UpdateLayout plus
                        // ScrollIntoView makes the grid generate it, and the lookup is then tried
                        // again.
                        DataGridRow row = dgBody.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow;
                        if (row == null)
                        {
                            dgBody.UpdateLayout();
                            dgBody.ScrollIntoView(dgBody.Items[i]);
                            row = dgBody.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow;
                        }
                        if (row != null)
                        {
                            // The cells presenter can be missing until the row is laid out, so
                            // scrolling to the row's first column is the one retry before giving
                            // up on that row.
                            DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
                            if (presenter == null)
                            {
                                dgBody.ScrollIntoView(i, dgBody.Columns[0]);
                                presenter = GetVisualChild<DataGridCellsPresenter>(row);
                            }
                            if (presenter != null)
                            {
                                if (presenter.Items != null)
                                {
                                    List<int> fields = new List<int>();
                                    // IndexOf returns -1 for a column that is not in the grid, and
                                    // such entries are skipped at the j > -1 check.
                                    fields.Add(dgBody.Columns.IndexOf(dgtmpProduct));
                                    if (item.PendingTypeId == Convert.ToInt32(PendingType.PendingMaterialReceiptsPurchases))
                                    {
                                        fields.Add(dgBody.Columns.IndexOf(dgtcQty));
                                        fields.Add(dgBody.Columns.IndexOf(dgckbIsUnique));
                                        fields.Add(dgBody.Columns.IndexOf(dgckbManualBarcode));
                                    }

                                    foreach (int j in fields)
                                    {
                                        if (j > -1)
                                        {
                                            // A cell with no generated container returns null and
                                            // stays enabled.
                                            DataGridCell cell = presenter.ItemContainerGenerator.ContainerFromIndex(j) as DataGridCell;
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
                i++;
            }
        }

        // Get Child controls in DataGrid Column
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            // Searches the visual tree depth-first and returns the first descendant of type T.
            // Each child is tested before its own subtree and before the next sibling. When
            // nothing matches, the result is default(T), which is null for the Visual types it is
            // used with.
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    // Recursion descends into a child that is not a T, and the loop stops as soon
                    // as any level returns a match.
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
            // Builds a new collection without the rows of the given pending type. For example,
            // rows typed 1, 2, 1 filtered with id 1 leave only the row typed 2. Because the
            // instance is new, anything bound to the old collection must be rebound.
            _viewModel._bodyDataSource = new ObservableCollection<MedicinesPurchaseVouchersBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }
        #endregion

        #region This button is used to open chargesDeductions window
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            // Opens the charges-deductions dialog at 900 by 400 with the rate, date, tax class,
            // total quantity and COTQ of the voucher.
            ChargesDeductionsUC pc = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1", _viewModel._footerData.Qty, _viewModel._headerData.COTQ);
            CustomWindow w = new CustomWindow(pc, "Ok", "Close", "Charges Deductions");

            w.Width = 900;
            w.Height = 400;

            // Existing charges are first recalculated against the total quantity and then handed
            // to the dialog. Its grid source is set to null and back, so the grid re-reads the
            // collection.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                _viewModel.SetChargesValueBasedOnTotalQty();

                pc._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;

                pc.dgBody.ItemsSource = null;
                pc.dgBody.ItemsSource = pc._chargesDeductionDataSource;
            }

            w.ShowDialog();
            if (w.OKClicked)
            {
                // The dialog's collection is taken back only if its Validation passes, but the
                // summary is refreshed after any OK.
                if (pc.Validation())
                {
                    _viewModel._chargesDeductionDataSource = pc._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }
        #endregion

        #region This button is used to open billsAdjustments window

        /// <summary>
        /// Checks branch, party and currency in that order and shows an error for the first one
        /// missing. It then opens the bills-adjustment dialog with the sum of footer Balance and
        /// Adjusted as the amount, e.g. 700 plus 300 gives 1000.
        /// </summary>
        private void DoBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        VoucherDataHelper voucherDataHelper = new VoucherDataHelper();

                        XElement inputsXEle = voucherDataHelper.BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.BillsAdjustmentsPurchases, _viewModel._headerData.Currency, false);

                        BillsAdjustment ba = new BillsAdjustment(inputsXEle, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                        // The AutoAdjust choice is carried into the dialog and, after OK, back
                        // out, so the dialog opens next time with the last choice.
                        ba._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
                        ba.cwin.ShowDialog();
                        if (ba.cwin.OKClicked)
                        {
                            _viewModel._billsAdjustmentsHeaderData.AutoAdjust = ba._viewModel._headerData.AutoAdjust;
                            _viewModel._billsAdjustmentsDataSource = ba._viewModel._billsAdjustmentsDataSource;
                            ba._viewModel.UpdateSummaryData();

                            _viewModel.UpdateBillsAdjustmentsSummary();
                            // In edit mode an accepted adjustment sets atEditMode, and that flag
                            // is passed into the dialog on its next opening.
                            if (editMode)
                            {
                                atEditMode = true;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please Select Currency.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select Party.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Branch.");
            }
        }

        #endregion

        #region This button is used to open charges and tax deductions window
        /// <summary>
        /// Opens the payments dialog with the exchange rate. Existing payments are handed over only
        /// when there is more than one row.
        /// </summary>
        private void DoPaymentsProcess()
        {
            PaymentsUC pc = new PaymentsUC(_viewModel._headerData.ExchangeRate);

            if (_viewModel._paymentsDataSource.Count > 1)
            {
                pc._paymentsDataSource = _viewModel._paymentsDataSource;
                pc.dgBody.ItemsSource = pc._paymentsDataSource;
            }

            pc.cwin.ShowDialog();
            if (pc.cwin.OKClicked)
            {
                // As with charges, payments are copied back only when Validation passes, while the
                // summary is refreshed after any OK.
                if (pc.Validation())
                {
                    _viewModel._paymentsDataSource = pc._paymentsDataSource;
                }
                _viewModel.UpdatePaymentsSummary();
            }
        }
        #endregion

        #region BSD Button Logic
        /// <summary>
        /// Nothing changes unless the bound IsBSD already reads 1. Then the transit bin panel is
        /// shown and enabled, and the body and footer BSD columns are shown.
        /// </summary>
        private void chbxBSD_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.IsBSD == 1)
            {
                spTransitBin.Visibility = System.Windows.Visibility.Visible;
                spTransitBin.IsEnabled = true;
                dgtmpBSD.Visibility = System.Windows.Visibility.Visible;
                dgtmpFtrBSD.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void chbxBSD_Unchecked(object sender, RoutedEventArgs e)
        {
            // Acts only when IsBSD reads 0. It collapses the panel and both BSD columns but does
            // not touch the panel's IsEnabled.
            if (_viewModel._headerData.IsBSD == 0)
            {
                spTransitBin.Visibility = System.Windows.Visibility.Collapsed;
                dgtmpBSD.Visibility = System.Windows.Visibility.Collapsed;
                dgtmpFtrBSD.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void btnBSD_Click(object sender, RoutedEventArgs e)
        {
            BSDButtonClickProcess();
        }

        /// <summary>
        /// used to process bsd Button By Getting object In dataGrid
        /// </summary>
        public void BSDButtonClickProcess()
        {
            // Works on the row of the grid's current cell. BSDCLoadingProcess runs only for a
            // product with a positive id, a quantity above zero and a branch with a positive id.
            var a = this.dgBody.CurrentCell;
            MedicinesPurchaseVouchersBodyData bodyData = this.dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData;

            if (bodyData != null && bodyData.Product != null && bodyData.Product.Id > 0 && bodyData.Qty > 0 && _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                BSDCLoadingProcess(bodyData);
            else
            {
                // Messages are chosen in order: branch first, then quantity when a product is set,
                // otherwise product. For example, a product with quantity 0 under branch 5 gives
                // "Qty should not be less than One.".
                if (_viewModel._headerData.Branch.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "Branch should not be empty.");
                }
                else if (bodyData != null && bodyData.Product != null && bodyData.Product.Id > 0)
                {
                    msh.MessageBox(MessageType.Error, "Qty should not be less than One.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Product should not be Empty.");
                }
            }
        }
        #endregion
    }

}
