/*
 * Handles the voucher screen's header combos, product entry and body grid for a jewellery purchase
 * voucher, with the view model `_viewModel` holding the header, the body rows and the master lists
 * that these handlers read and refresh. Changing the branch, party or date clears pending data,
 * and changing the branch also reloads locations and storage bins. Product entry turns a chosen
 * product into body rows, either through its barcode data or as a plain product row. Grid handlers
 * keep a trailing empty row, row numbers, footer totals and footer column order in step with the
 * body. When editing with RMA or negative-stock options on, row deletion checks sold-out
 * quantities and then recomputes each barcode's previous and available quantities.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using RalbeFen.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryPurchaseVoucherUC.xaml
    /// </summary>
    public partial class JewelleryPurchaseVoucherUC : UserControl, ITransaction
    {
        // Events defining area
        #region Events

        private void comboContraAccount_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Runs on every contra account change, before the body rows are refreshed.
            _viewModel.SetRoundoffAccountByLoginUserSession();
            if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
            {
                // With a contra account chosen, each body row's purchase account is set again from
                // its product's preference data, fetched through a new helper per row.
                foreach (var item in _viewModel._bodyDataSource)
                {
                    ItemPreferencesData itemPref = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(item.Product.Id);
                    item.SetPurchaseAccountWhenProductChanged(itemPref);
                }
            }
            else
            {
                // With no contra account chosen, the rows are refreshed in the same way, so every
                // row is re-synced after any change.
                foreach (var item in _viewModel._bodyDataSource)
                {
                    ItemPreferencesData itemPref = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(item.Product.Id);
                    item.SetPurchaseAccountWhenProductChanged(itemPref);
                }
            }
        }
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A different party invalidates any pending data picked for the old one.
            ClearingThePendingDataByChangingBranchOrParty();
        }
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Pending data is cleared first, so nothing tied to the old branch stays while the
            // locations are swapped.
            ClearingThePendingDataByChangingBranchOrParty();
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                // Only a real branch (Id above 0) has locations; otherwise the list is emptied, so
                // no location from the old branch can still be chosen.
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else 
            { 
                _viewModel.LocationList = new List<CommonMstData>();
            }

            // The combo is rebound explicitly, then storage bins are refreshed after the new
            // location list is in place.
            comboLocation.ItemsSource = _viewModel.LocationList;
            GetStorageBinsList();            
        }        

        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter moves focus to the next header control; the header panel and body grid are
                // passed so the helper can go from the header into the grid.
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }
        }
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text searches purchase accounts, limited to the header branch.
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.PurchaseAccounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.SingleField, _viewModel._headerData.Branch);
        }
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Branch search matches on the branch name.
            ch.comboCommonMstPreviewTextInput(MstTypeId.BranchAccounts, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchName);
        }
        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Party search covers parties plus cash, bank and OD accounts of the header branch.
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.SingleField, _viewModel._headerData.Branch);
        }
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key navigation uses the purchase accounts group, while typed text in the same combo
            // searches the single purchase accounts type.
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.SingleField, _viewModel._headerData.Branch);
        }
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Product search uses active products only; the trailing 0 is passed as given.
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ActiveProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.SingleField, 0);
        }
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.BranchAccounts, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchName, 0);
        }
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Enter arrives here as "\r"; it is kept out of the search so pressing Enter does not
            // filter the party list by it.
            if (e.Text != "\r")
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.SingleField, _viewModel._headerData.Branch);
            }
        }
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // The three key-up handlers share one helper for ComboBox autocomplete.
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void comboWSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            List<CommonMstData> ProductsList = new List<CommonMstData>();
            // A non-empty parent id list limits the products to active products under those
            // parents, matched with the "%" pattern; otherwise the view model's WSProductList is
            // used.
            List<long> parentId = GetParentIdList();
            if (parentId != null && parentId.Count > 0)
            {
                List<int> typeIdList = new List<int>();
                typeIdList.Add((int)MstTypeId.ActiveProduct);
                ProductsList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(typeIdList, MasterType.ParentId, "%", parentId);
            }
            else
                ProductsList = _viewModel.WSProductList;
            comboWSProduct.ItemsSource = ProductsList;
        }
        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Uses the same parent id test as the Loaded handler, so keyboard search draws from
            // the same source as the bound list.
            List<long> parentId = GetParentIdList();
            if (parentId != null && parentId.Count > 0)
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ActiveProduct, sender as ComboBox, e, MasterType.ParentId, parentId);
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ActiveProduct, sender as ComboBox, e, _viewModel.WSProductList, MasterType.CodeAndName, 0);
        }
        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed search follows the same rule: parent-filtered products when parent ids exist,
            // else WSProductList matched by code and name.
            List<long> parentId = GetParentIdList();
            if (parentId != null && parentId.Count > 0)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.ActiveProduct, sender as ComboBox, e, MasterType.ParentId, parentId);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.ActiveProduct, sender as ComboBox, e, _viewModel.WSProductList, MasterType.CodeAndName, 0);
        }
        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter in the product combo is what adds the selected product to the body.
                ProductAddedToBodyByEnteringProduct();
            }
        }
        /// <summary>
        /// Adds the header product to the body. It first asks for barcode data for that product in
        /// the header storage bin. One entry is added straight away. Several entries open a popup
        /// to choose one. No entries add a plain product row. Focus returns to the product combo
        /// for the next entry.
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                // The barcode data comes back as a string and is split into one XElement per
                // barcode entry.
                string selectedBarcode = abh.BarcodeDataAddedtoBodyByProductIdForInputScreens(_viewModel._headerData.Product.Id,_viewModel._headerData.StorageBin.Id);
                List<XElement> rmads = abh.GetXelementListByGivenString(selectedBarcode);
                if (rmads != null && rmads.Count > 0)
                {
                    if (rmads.Count == 1)
                    {
                        _viewModel.AddRMADatatoDataGridPV(rmads[0]);
                    }
                    else
                    {
                        // With more than one entry, a row is added only when the popup reports OK;
                        // its xEle is the chosen entry.
                        DuplicateBarcodePopUpUC dupuc = new DuplicateBarcodePopUpUC(rmads, _fmData.MenuItemId);
                        if (dupuc.cwin.OKClicked)
                        {
                            _viewModel.AddRMADatatoDataGridPV(dupuc.xEle);
                        }
                    }

                    // The header product is cleared only on the barcode path, so it does not stay
                    // selected after a barcode row is added.
                    _viewModel._headerData.Product = null;
                }
                else
                    _viewModel.AddProductDatatoDataGrid();
                comboWSProduct.Focus();
            }
            else
            {
                // Without a product (null or Id 0) nothing is added and focus goes back to the
                // product combo.
                msh.MessageBox(MessageType.Message, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // A date change clears pending data, the same as a branch or party change.
            ClearingThePendingDataByChangingBranchOrParty();
        }

        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Delete is handled. FullRow selection means the row number was clicked, so the
            // whole row is deleted; otherwise the key goes to the grid's cell handling.
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    var editItem = dgBody.CurrentCell;
                    int count = _viewModel._bodyDataSource.Count;
                    // Keyboard delete also keeps at least one row. When editing with RMA or negative-stock
                    // checks on, it goes through the menu delete and its sold-out checks.
                    if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                    {
                        // miDelete_Click checks the row count itself and applies the sold-out
                        // checks before removing.
                        miDelete_Click(sender, e);
                    }
                    else if (count > 1)
                    {
                        // Outside that mode, removal needs confirmation, then renumbers the row
                        // headers and recomputes the footer totals.
                        JewelleryOpeningStockBodyData bodydata = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
                        if (msh.MessageBox(MessageType.Message, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(bodydata);
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(MessageType.Message, "Row deleted successfully.");
                        }
                    }
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    JewelleryOpeningStockBodyData bodydata = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
                    // In cell mode the helper handles the Delete key for the current cell.
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            // Resets on every key press, so full-row mode set by a row-number click lasts for a
            // single key only.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1", index 4 shows "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }        
        private void dgComboPurchaseAcc_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs only while constructorOpen is set and the account window is not open.
            if (constructorOpen && !CustomComboBox.accoountWindowOpened)
            {
                ComboBox cbo = sender as ComboBox;
                if (cbo != null)
                {
                    cbo.Focus();

                    JewelleryOpeningStockBodyData bodyData = cbo.DataContext as JewelleryOpeningStockBodyData;
                    if (bodyData != null)
                    {
                        List<CommonMstData> PartyList = new List<CommonMstData>();
                        // Purchase accounts for the header branch are fetched only when the row
                        // has no contra account yet (Id 0); otherwise an empty list is passed with
                        // the row's current account.
                        if (bodyData.ContraAccount.Id == 0)
                        {
                            PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PurchaseAccounts, MasterType.SingleField, _viewModel._headerData.Branch);
                        }

                        ch.GetMastersListInMasterLoadedEventForAllTypes(cbo, bodyData.ContraAccount, _viewModel.ContraAccountList, PartyList);

                    }
                }
            }
        }
        private void dgComboPurchaseAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The in-grid purchase account combo searches the same branch-limited purchase
            // accounts as the header contra account combo.
            ch.comboCommonMstPreviewTextInput(MstTypeId.PurchaseAccounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.SingleField, _viewModel._headerData.Branch);
        }
        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }
        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Records the dragged column's display index before the move, so the footer column at
            // that index can be moved with it.
            currentDisplayIndex = e.Column.DisplayIndex;
        }
        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            // WPF raises DisplayIndexChanged for each column whose index shifts. Only the first
            // event after a reorder is mirrored to the footer, because it resets
            // currentDisplayIndex to -1 and later events skip this block.
            if (!StopDisplayIndexChanging && (currentDisplayIndex > -1))
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            // With currentDisplayIndex back at -1, the stop flag is cleared again, ready for the
            // next reorder.
            if (currentDisplayIndex == -1) StopDisplayIndexChanging = false;
        }
        private void dgComboPurchaseAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key navigation in the in-grid purchase account combo uses the same branch-limited
            // purchase accounts list.
            ch.comboCommonMstPreviewKeyDown(MstTypeId.PurchaseAccounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.SingleField, _viewModel._headerData.Branch);
        }
        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unit combo contents come from the shared unit-loading helper.
            ch.UnitLoadingProcessForCommonMstData(sender);
        }
        #endregion

        // Methods defination area
        #region Methods
        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            // Footer and body columns are matched by display index. For example, dragging body
            // column 2 to position 5 moves the footer column at index 2 to 5 as well.
            DataGridColumn column = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            column.DisplayIndex = newDisplayIndex;
        }
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // Footer totals are refreshed on every row commit, whether or not a new row is added.
            _viewModel.UpdateFooterData();
            if (CanAddNewRow())
            {
                // A new row with the header master values is added only when every existing row is
                // complete.
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                // e may be null, so this can run without a grid event; in that case focus is not
                // moved.
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }
        private bool CanAddNewRow()
        {
            // Returns true only if every row passes. Any failing row returns false at once, and an
            // empty body returns false because the loop never runs.
            bool returnValue = false;
            foreach (var row in _viewModel._bodyDataSource)
            {
                // A row needs a product (Id above 0) and a positive quantity before any barcode
                // rules apply.
                if (row.Product.Id > 0 && row.Qty > 0)
                {
                    var masterProperty = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(row.Product.Id);

                    // With RMA off, any row with product and quantity passes.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (_viewModel.bvh.ValidationForAllBarcodeTypes(masterProperty.IsSerialNoProduct))
                        {
                            // Manual-barcode rows (ManualBarcode 1) must have their barcode
                            // entries filled in.
                            if (_viewModel.bvh.ValidationForAllBarcodeTypes(masterProperty.IsSerialNoProduct) && row.ManualBarcode.Equals(1))
                            {
                                if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(masterProperty.IsSerialNoProduct) && row.IsUnique.Equals(1))
                                {
                                    // Unique serial rows need one RMA entry per unit: Qty 3 needs
                                    // exactly 3 entries.
                                    if (row.Qty == row.RMADataSource.Count)
                                    {
                                        returnValue = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }                                    
                                }
                                else
                                {
                                    // Other manual-barcode rows need exactly one RMA entry.
                                    if (row.RMADataSource.Count == 1)
                                    {
                                        returnValue = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                // Rows that are not manual-barcode fail only when the product's
                                // serial type equals the serial-with-auto-barcode type and
                                // ManualBarcode is 0.
                                if (masterProperty.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.IsSerialNoProductAndAutoBarcodeType)) && row.ManualBarcode.Equals(0))
                                {
                                    return false;
                                }
                                returnValue = true;
                            }
                        }
                        else
                        {
                            // Products that fail the barcode-type validation are not held to
                            // barcode entry counts.
                            returnValue = true;
                        }
                    }
                    else
                    {
                        returnValue = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            return returnValue;
        }

        #endregion

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking a row number switches to full-row mode and selects that row, so the next
            // Delete press removes the whole row.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var editItem = dgBody.CurrentCell;
            int count = _viewModel._bodyDataSource.Count;
            // The last remaining row is never deleted; with one row this does nothing but reset
            // the selection unit.
            if (count > 1)
            {
                // Sold-out checks apply only when editing a saved voucher with RMA or
                // negative-stock blocking on.
                if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                {
                    JewelleryOpeningStockBodyData bodydata = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (bodydata != null)
                        {
                            if (bodydata.RMADataSource != null)
                            {
                                foreach (var item in bodydata.RMADataSource)
                                {
                                    // An entry whose previous quantity exceeds what is still
                                    // available has been partly used. The row is blocked if its
                                    // RMA quantity exceeds that availability, for example
                                    // PreviousQty 5, ValidAvailableQty 3 and row quantity 4.
                                    if (item.PreviousQty > item.ValidAvailableQty)
                                    {
                                        if (_viewModel.GetRMAQty(bodydata.IsUnique, bodydata.Qty, bodydata.Product) > item.ValidAvailableQty)
                                        {
                                            msh.MessageBox(MessageType.Message, "You can't delete this row as the barcode sold out.");
                                            // Returns before the quantity recalculation below, so
                                            // nothing changes when this check fails.
                                            return;
                                        }
                                    }
                                }

                                // The row can be deleted only if none of it was already consumed,
                                // that is ValidAvailableQty is still at least PreviousQty.
                                if (bodydata.ValidAvailableQty >= bodydata.PreviousQty)
                                {
                                    if (msh.MessageBox(MessageType.Message, "Are you sure, want to delete the Row?", "Yes", "No"))
                                    {
                                        _viewModel._bodyDataSource.Remove(bodydata);
                                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                        _viewModel.UpdateFooterData();
                                        msh.MessageBox(MessageType.Message, "Row deleted successfully.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Message, "You can't delete this row as the some of the qty already sold out.");
                                }
                            }
                        }                        
                        // Runs whether the row was removed, the user declined, or the row-level
                        // check refused. Barcode quantities are recomputed from the rows now
                        // present.
                        SetBarcodePreviousQty();
                    }
                    else if(LoginUserOptions.DoNotAllowNegativeStock)
                    {
                        // Without RMA, only the row-level check applies: deletion is allowed while
                        // ValidAvailableQty is at least PreviousQty.
                        if (bodydata.ValidAvailableQty >= bodydata.PreviousQty)
                        {
                            if (msh.MessageBox(MessageType.Message, "Are you sure, want to delete the Row?", "Yes", "No"))
                            {
                                _viewModel._bodyDataSource.Remove(bodydata);
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                _viewModel.UpdateFooterData();
                                msh.MessageBox(MessageType.Message, "Row deleted successfully.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "You can't delete this row as the some of the qty already sold out.");
                        }
                    }
                }
                else
                {
                    // New vouchers, or edits without these options, need only the confirmation.
                    JewelleryOpeningStockBodyData bodydata = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
                    if (msh.MessageBox(MessageType.Message, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        _viewModel._bodyDataSource.Remove(bodydata);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        _viewModel.UpdateFooterData();                        
                        msh.MessageBox(MessageType.Message, "Row deleted successfully.");
                    }
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Recomputes each barcode entry's PreviousQty as the RMA quantity of every row with the
        /// same product holding that serial number, matched case-insensitively. The change from the
        /// old value is then added to the entry's and the row's available quantity and to the row's
        /// previous quantity.
        /// </summary>
        private void SetBarcodePreviousQty()
        {
            foreach (var data in _viewModel._bodyDataSource)
            {
                foreach (var rData in data.RMADataSource)
                {
                    decimal prevQty = default(decimal);
                    prevQty = rData.PreviousQty;
                    rData.PreviousQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) &&
                        x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList() != null &&
                        x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Count > 0).
                        Sum(x => x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().
                        Sum(y => _viewModel.GetRMAQty(x.IsUnique, x.Qty, x.Product)));
                    // Shifting available quantity by the same delta keeps available minus previous
                    // unchanged: old PreviousQty 5, new 3, ValidAvailableQty 7 gives delta -2 and
                    // available 5, still 2 above previous.
                    rData.ValidAvailableQty = rData.ValidAvailableQty + rData.PreviousQty - prevQty;
                    // A row with several RMA entries gets each entry's delta added in turn.
                    data.ValidAvailableQty = data.ValidAvailableQty + rData.PreviousQty - prevQty;
                    data.PreviousQty = data.PreviousQty + rData.PreviousQty - prevQty;
                }
            }
        }

        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            var editItem = dgBody.CurrentCell;
            int count = _viewModel._bodyDataSource.Count;
            // Rows are inserted only while more than one row exists.
            if (count > 1)
            {
                JewelleryOpeningStockBodyData bodydata = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
                // The current cell's item must still be in the body and the user must confirm.
                if (_viewModel._bodyDataSource.Contains(bodydata) && msh.MessageBox(MessageType.Message, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    JewelleryOpeningStockBodyData row1 = new JewelleryOpeningStockBodyData(_viewModel);
                    // The contra account is reloaded from the database by the header account id,
                    // rather than using the header object itself.
                    row1.ContraAccount = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                    
                    row1.Executive = _viewModel._headerData.Executive;
                    row1.Location = _viewModel._headerData.Location;
                    // The new row goes at the current row's index, so it appears above the
                    // selected row.
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(bodydata), row1);
                    // The same renumbering helper used after deletions refreshes the row headers
                    // for the new count.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(MessageType.Message, "Row Inserted successfully.");
                }
            }
        }
    }
}
