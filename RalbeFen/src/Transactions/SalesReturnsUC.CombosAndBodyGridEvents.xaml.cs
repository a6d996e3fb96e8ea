/*
 * Event handlers for a sales-return screen, covering the header master combos, the body grid and
 * its context menu, barcode scanning and footer column order. Header combos pass each keystroke to
 * the helper `ch` along with the list to search and the header branch. The party combos pick their
 * account group from `LoginUserOptions.ShowOnlyCustomersInSales`. Body handlers change
 * `_viewModel._bodyDataSource` and then refresh the row headers and the footer totals. A blank row
 * is appended on row edit ending only when `CanAddNewRow` finds every row complete. Column drags
 * on the body grid are repeated on `dgFooter` through the shared `currentDisplayIndex` and
 * `StopDisplayIndexChanging` fields.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using FenlaTra;
using FenlaTra.DataModel;
using RalbeFen.Helpers;
using RalbeFen.Transactions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Transactions
{
    public partial class SalesReturnsUC : UserControl,ITransaction,ITransEInv
    {
        #region Loading Master Combo
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // When the option is on, typed text is matched only against customer accounts plus
            // cash, bank and OD accounts. Otherwise it is matched against the wider parties group
            // plus those accounts. Both searches are limited to the header branch.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Accounts, _viewModel._headerData.Branch);
            else
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Accounts, _viewModel._headerData.Branch);
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Branch search passes no branch filter, because the branch is the value being chosen
            // here.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as System.Windows.Controls.ComboBox, e, _viewModel.BranchList, MasterType.Branch, 0);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text for the header contra account is matched against the Expenses type id
            // within the header branch.
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.Expenses, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Accounts, _viewModel._headerData.Branch);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Uses the same option as the text-input handler, so key navigation searches the same
            // account group as typing does.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Accounts, _viewModel._headerData.Branch);
            else
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Accounts, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key navigation for the contra account passes the sales accounts group, not the
            // Expenses type id used for typed text.
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Accounts, _viewModel._headerData.Branch);
        }

        private void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The alias combo uses the non-auto helper with `MasterType.Alias`, but it searches
            // `PartyList`.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Alias, _viewModel._headerData.Branch);
            else
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Alias, _viewModel._headerData.Branch);
        }

        private void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key navigation here works on `PartyAliasList`, while the text-input handler above
            // works on `PartyList`.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.Alias, _viewModel._headerData.Branch);
            else
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.Alias, _viewModel._headerData.Branch);


        }
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Key-up for the auto-complete party combo is passed on to the helper unchanged.
            ch.ComboMastersPreviewKeyUPForAuto(sender as System.Windows.Controls.ComboBox, e);
        }

        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as System.Windows.Controls.ComboBox, e);
        }
        #endregion
        #region Processes Done after Body Is Loaded

        /// <summary>
        /// Delete only removes a row in full-row mode, which `DataGridRNo_MouseLeftButtonUp` turns
        /// on. In cell mode the key goes to the grid helper's last-cell tab handling instead.
        /// </summary>
        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    var currentCell = dgBody.CurrentCell;
                    // A single remaining row cannot be deleted, so the grid always keeps at least
                    // one row to type into.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        var Model = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
                        var res = msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No");
                        // The row is removed only when the user confirms; any other reply leaves
                        // the data unchanged.
                        if (res == true)
                        {
                            _viewModel._bodyDataSource.Remove(Model);
                            // Row headers are renumbered after removal. For example, deleting row
                            // 2 of 4 turns the old row 3 into row 2.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            // Footer totals are recalculated so they no longer count the removed
                            // row.
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                        }

                    }
                    // The grid returns to cell selection whether or not a row was deleted, and
                    // focus goes back to the grid.
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    var Model = dgBody.CurrentCell.Item as SalesInvoicesBodyData;

                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            // Any key press ends full-row mode, so a row picked by its header can only be deleted
            // by the very next key.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // The event's sender is passed on as the grid so the shared process can set focus in
            // it.
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }
        /// <summary>
        /// Recalculates the footer, then appends a blank row pre-filled with header master values
        /// if every row is complete. The duplicate-product check runs afterward in all cases. With
        /// null event args the row can still be added, but focus is not moved to it.
        /// </summary>
        void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {

            try
            {
                // Footer totals are updated before the completeness check, so they include the
                // edit that just ended.
                _viewModel.UpdateFooterData();
                if (CanAddNewRow())
                {
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                    if (e != null)
                        DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
                }
                _viewModel.DoNotAllowDuplicateProductsInSales();
            }
            catch (Exception Ex)
            {
                // Errors from any step are shown to the user rather than thrown out of the grid
                // event.
                msh.MessageBox(MessageType.Error, Ex.Message);
            }

        }

        /// <summary>
        /// Returns true only when every body row has a product and a positive quantity, meets its
        /// barcode rules, and the duplicate check passes. An empty source skips the loop and
        /// returns false.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool CanAdd = false;
            foreach (SalesInvoicesBodyData Model in _viewModel._bodyDataSource)
            {
                // A row with no product (Id 0) or zero quantity stops the check at once. This is
                // why an unfinished last row blocks adding another row.
                if (Model.Product.Id > 0 && Model.Qty > 0)
                {
                    // The base-unit data is looked up separately for each row to get the product's
                    // serial-number/barcode type.
                    MstBaseUnitData BUData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Model.Product.Id);
                    // Barcode counts are enforced only when RMA is enabled, a row-wise barcode
                    // option is on, and the product's barcode type passes
                    // `ValidationForAllBarcodeTypes`. Otherwise the row counts as complete.
                    if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && _viewModel.bvh.ValidationForAllBarcodeTypes(BUData.IsSerialNoProduct))
                    {
                        // Serial or manual barcode types on a unique row need one RMA entry per
                        // unit, including free units. For example, Qty 3 with FreeQty 1 needs
                        // exactly 4 entries.
                        if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(BUData.IsSerialNoProduct) && Model.IsUnique.Equals(1))
                        {
                            if ((Model.Qty + Model.FreeQty) == Model.RMADataSource.Count)
                                CanAdd = true;
                            else
                                return false;
                        }
                        else
                        {
                            // Every other barcode type needs exactly one RMA entry for the row.
                            if (Model.RMADataSource.Count == 1)
                                CanAdd = true;
                            else
                                return false;
                        }
                    }
                    else
                        CanAdd = true;
                }
                else
                    return false;
            }
            // The duplicate check runs only when every row passed. Its result becomes the final
            // answer.
            if (CanAdd)
                CanAdd = _viewModel.DoNotAllowDuplicateProductsInSales();
            return CanAdd;
        }

        /// <summary>
        /// Clicking a row number switches the grid to full-row selection and selects the current
        /// item. This arms the Delete branch of `dgBody_PreviewKeyDown`.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
        }

        /// <summary>
        /// Saves the pending printable barcodes through `abh` and reports whether that worked. With
        /// no pending barcodes nothing is saved and the result is true.
        /// </summary>
        private bool GetBarcodesForAccountModule()
        {
            bool BarcodesInsertedSuccessfully = true;
            if (_viewModel.PrintableBCList != null && _viewModel.PrintableBCList.Count > 0)
            {
                BarcodesInsertedSuccessfully = abh.AddingBarcodesAtSaving(_viewModel._headerData.Date, _viewModel._headerData.Branch, _viewModel._headerData.Party, _viewModel._headerData.BarcodePolicyData, _viewModel.PrintableBCList, editMode);
            }
            // `barcodeInstNo` takes the helper's value but never goes down. For example, local 7
            // and helper 5 keeps 7, while helper 9 gives 9.
            int tempBarcodeInstNo = barcodeInstNo;
            barcodeInstNo = abh.barcodeInstNo;
            if (barcodeInstNo < tempBarcodeInstNo)
                barcodeInstNo = tempBarcodeInstNo;

            return BarcodesInsertedSuccessfully;
        }

        /// <summary>
        /// The expiry date picker takes focus as soon as it is loaded, so the user can type the
        /// date straight away.
        /// </summary>
        private void dpExpiryDate_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TransDefaultDatePicker).Focus();
        }

        #endregion

        #region Getting Replaystsus from message box



        /// <summary>
        /// Returns true only when the message box returns true for "Yes". Every other result
        /// returns false.
        /// </summary>
        public bool Reposting()
        {
            if (msh.MessageBox(MessageType.Information, "Do you want to Repost the Transaction", "Yes", "No") == true)
                return true;
            else
                return false;
        }

        #endregion
        #region Column Reording
        /// <summary>
        /// Records the body column's display index before the drag, for `ChangingDisplayIndex` to
        /// use when the index change arrives.
        /// </summary>
        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            currentDisplayIndex = e.Column.DisplayIndex;
        }
        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            // Only the first display-index change after a reorder is repeated on the footer. After
            // it, `currentDisplayIndex` is -1, so the changes raised for shifted neighbour columns
            // are ignored.
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                // The footer column must be moved before `currentDisplayIndex` is reset, because
                // `ChangingDisplayIndex` reads that field.
                ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            // Because the index was just reset to -1, this clears the stop flag in the same call,
            // so the flag never outlasts one event.
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }

        /// <summary>
        /// Moves the footer column found at the recorded old index to the new index. If that event
        /// is for the dragged body column moving from 2 to 5, footer column 2 also moves to 5.
        /// </summary>
        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            var oldColumn = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            oldColumn.DisplayIndex = newDisplayIndex;
        }
        #endregion

        /// <summary>
        /// Context-menu delete does the same as the Delete key but does not need full-row mode. It
        /// also re-runs the duplicate-product check after removing the row.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                var Model = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
                var res = msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No");
                if (res == true)
                {
                    _viewModel._bodyDataSource.Remove(Model);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.UpdateFooterData();
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                    _viewModel.DoNotAllowDuplicateProductsInSales();
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgBody.CurrentCell;
            // Insert also needs more than one row, so it does nothing on a grid with a single row.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                var Model = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
                // The confirmation is shown only when the current item is in the source. Otherwise
                // `&&` short-circuits and no row is inserted.
                var res = _viewModel._bodyDataSource.Contains(Model) && msh.MessageBox(MessageType.Information, "Are you sure, Want To Insert the Row?", "Yes", "No");
                if (res == true)
                {
                    // The new row takes its contra account and executive from the header, as rows
                    // added on edit ending get header master values.
                    SalesInvoicesBodyData NewModel = new SalesInvoicesBodyData(_viewModel);
                    NewModel.ContraAccount = _viewModel._headerData.ContraAccount;
                    NewModel.Executive = _viewModel._headerData.Executive;
                    // The new row goes in at the current row's index, which pushes the current row
                    // down. For example, inserting at index 2 moves the old row 2 to index 3.
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(Model), NewModel);
                    // The same renumbering helper used after deletion is called with the new
                    // count, so the headers stay sequential.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(MessageType.Information, "Row Inserted successfully.");
                }
            }
        }
        /// <summary>
        /// Editing only applies to rows created through the add-products window. Other rows, and a
        /// current item that is not a body row, are not handled here.
        /// </summary>
        private void miEdit_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                SalesInvoicesBodyData Model = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
                if (Model.FromAddProductsWindow)
                {
                    // The popup gets the view model and is pre-filled field by field from the
                    // selected row.
                    SalesReturnAddProductsWindowUC AddProductsPopup = new SalesReturnAddProductsWindowUC(_viewModel);
                    MstBaseUnitData BUData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Model.Product.Id);
                    AddProductsPopup._headerdata.Currency = Model.Currency;
                    AddProductsPopup._headerdata.ExchangeRate = Model.ExchangeRate;
                    // The product is looked up again in the popup's own product list by Id, so the
                    // popup's combo holds its own matching entry.
                    AddProductsPopup._headerdata.Product = lh.GetCommonMstDataByGivenList(Model.Product.Id, AddProductsPopup.ProductList);
                    AddProductsPopup._headerdata.Color = Model.Color;
                    AddProductsPopup._headerdata.Size = Model.Size;
                    AddProductsPopup._headerdata.Brand = Model.Brand;
                    AddProductsPopup._headerdata.Category = Model.Category;
                    AddProductsPopup._headerdata.SubCategory = Model.SubCategory;
                    AddProductsPopup._headerdata.Qty = Model.Qty;
                    AddProductsPopup._headerdata.ConsignmentNo = Model.ConsignmentNo;
                    AddProductsPopup._headerdata.PartNo2 = Model.PartNo2;
                    AddProductsPopup._headerdata.PRate = Model.PRate;
                    AddProductsPopup._headerdata.RatioWithoutVAT = Model.RatioWithoutVAT;
                    AddProductsPopup._headerdata.RatioWithVAT = Model.RatioWithVAT;
                    AddProductsPopup._headerdata.SalesRate = Model.SalesRate;
                    AddProductsPopup._headerdata.ExpiryDate = Model.ExpiryDate;
                    AddProductsPopup._headerdata.SchemeQty = Model.SchemeQty;
                    AddProductsPopup._headerdata.BSchemeDiscRate = Model.BSchemeDiscRate;

                    // Barcode, RMA and line data are sent only when the product's barcode type is
                    // "enter while sales". In that case the popup is also marked as using a manual
                    // barcode.
                    if (BUData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.EnterWhileSales)))
                    {
                        AddProductsPopup._headerdata.LineInfo = Model.Barcode;
                        AddProductsPopup._headerdata.RMADataSource = Model.RMADataSource;
                        AddProductsPopup._headerdata.LineInfo = Model.LineInfo;
                        AddProductsPopup._headerdata.ManualBarcode = 1;
                    }

                    // `OKClicked` is read right after the popup is built and filled. The row is
                    // changed only when it is set.
                    if (AddProductsPopup._cwin.OKClicked)
                    {
                        Model.Product = AddProductsPopup._headerdata.Product;
                        // The base unit is looked up again, because the user may have picked a
                        // different product in the popup.
                        MstBaseUnitData BUDataNew = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Model.Product.Id);
                        Model.FromAddProductsWindow = true;
                        Model.Currency = AddProductsPopup._headerdata.Currency;
                        Model.ExchangeRate = AddProductsPopup._headerdata.ExchangeRate;
                        Model.Color = AddProductsPopup._headerdata.Color;
                        Model.Size = AddProductsPopup._headerdata.Size;
                        Model.Brand = AddProductsPopup._headerdata.Brand;
                        Model.Category = AddProductsPopup._headerdata.Category;
                        Model.SubCategory = AddProductsPopup._headerdata.SubCategory;
                        Model.Qty = AddProductsPopup._headerdata.Qty;
                        // Both `Rate` and `SalesRate` are taken from the popup's sales rate.
                        Model.Rate = AddProductsPopup._headerdata.SalesRate;
                        Model.ConsignmentNo = AddProductsPopup._headerdata.ConsignmentNo;
                        Model.PartNo2 = AddProductsPopup._headerdata.PartNo2;
                        Model.PRate = AddProductsPopup._headerdata.PRate;
                        Model.RatioWithVAT = AddProductsPopup._headerdata.RatioWithVAT;
                        Model.RatioWithoutVAT = AddProductsPopup._headerdata.RatioWithoutVAT;
                        Model.SalesRate = AddProductsPopup._headerdata.SalesRate;
                        Model.ExpiryDate = AddProductsPopup._headerdata.ExpiryDate;
                        Model.SchemeQty = AddProductsPopup._headerdata.SchemeQty;
                        Model.BSchemeDiscRate = AddProductsPopup._headerdata.BSchemeDiscRate;

                        // Barcode and RMA data are copied back only when the newly chosen product
                        // is of the "enter while sales" type.
                        if (BUDataNew.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.EnterWhileSales)))
                        {
                            Model.Barcode = AddProductsPopup._headerdata.LineInfo;
                            Model.RMADataSource = AddProductsPopup._headerdata.RMADataSource;
                            Model.LineInfo = AddProductsPopup._headerdata.LineInfo;
                            Model.ManualBarcode = 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills a row's contra-account combo when it loads, but only while the screen's
        /// constructor flag is set and no account window is open.
        /// </summary>
        private void dgComboSalesAcc_Loaded(object sender, RoutedEventArgs e)
        {
            if (constructorOpen && !CustomComboBox.accoountWindowOpened)
            {
                ComboBox customCombo = sender as System.Windows.Controls.ComboBox;
                if (customCombo != null)
                {
                    customCombo.Focus();
                    SalesInvoicesBodyData row = customCombo.DataContext as SalesInvoicesBodyData;
                    if (row != null)
                    {
                        List<CommonMstData> additionList = new List<CommonMstData>();
                        // A row with no contra account chosen (Id 0) gets an extra list of
                        // Expenses, cash and bank accounts for the header branch. Rows that
                        // already have an account get an empty extra list.
                        if (row.ContraAccount.Id == 0)
                        {
                            additionList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.Expenses, MasterType.Accounts, _viewModel._headerData.Branch);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(customCombo, row.ContraAccount, _viewModel.ContraAccountList, additionList);
                    }
                }
            }
        }

        private void dgComboSalesAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The in-grid contra account combo uses the Expenses type id for both typing and key
            // navigation, limited to the header branch.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Expenses, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Accounts, _viewModel._headerData.Branch);
        }

        private void dgComboSalesAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.Expenses, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Accounts, _viewModel._headerData.Branch);
        }

        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Both product-style combos use the marked-in products group with no branch filter
            // (0), each searching its own list.
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeGroup.MarkInProductsWSProductGroup, sender as ComboBox, e, _viewModel.WSProductList, MasterType.WSProduct, 0);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeGroup.MarkInProductsWSProductGroup, sender as ComboBox, e, _viewModel.ProductList, MasterType.Accounts, 0);
        }

        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unit combo loading is done entirely by the helper, which receives the sender.
            ch.UnitLoadingProcessForCommonMstData(sender);
        }

        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox customCombo = sender as System.Windows.Controls.ComboBox;
            if (customCombo != null)
            {
                // Same gating as the contra combo, but checked against the product combo's window
                // flag.
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    customCombo.Focus();
                    SalesInvoicesBodyData row = customCombo.DataContext as SalesInvoicesBodyData;
                    if (row != null)
                    {
                        List<CommonMstData> additionList = new List<CommonMstData>();
                        // An alias that is not yet chosen gets the top 50 product aliases from the
                        // database as starting entries.
                        if (row.ProductAlias.Id == 0)
                        {
                            additionList = lh.GetTop50MastersFromDataBase(MstTypeGroup.MarkInProductsWSProductGroup, MasterType.Alias);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(customCombo, row.ProductAlias, _viewModel.ProductAliasList, additionList);
                    }
                }
                customCombo.KeyUp += comboProduct_KeyUp;
            }
        }

        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeGroup.MarkInProductsWSProductGroup, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.Alias, 0);
        }

        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeGroup.MarkInProductsWSProductGroup, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.Alias, 0);
        }

        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as System.Windows.Controls.ComboBox, e);
        }
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as System.Windows.Controls.ComboBox, e);
        }
        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The expiry-date state is re-evaluated for the grid's current row, not for the
            // combo's own data context.
            SalesInvoicesBodyData Model = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
            ExpiryDateEnableProcess(Model);
        }
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox customCombo = sender as System.Windows.Controls.ComboBox;
            if (customCombo != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    customCombo.Focus();
                    SalesInvoicesBodyData row = customCombo.DataContext as SalesInvoicesBodyData;
                    if (row != null)
                    {
                        List<CommonMstData> additionList = new List<CommonMstData>();
                        // A row with no product gets the top 50 products from the database as
                        // starting entries.
                        if (row.Product.Id == 0)
                        {
                            additionList = lh.GetTop50MastersFromDataBase(MstTypeGroup.MarkInProductsWSProductGroup, MasterType.Accounts);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(customCombo, row.Product, _viewModel.ProductList, additionList);
                    }
                }
                customCombo.KeyUp += comboProduct_KeyUp;
            }
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed product text goes through the auto-complete helper with the marked-in products
            // group and no branch filter.
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeGroup.MarkInProductsWSProductGroup, sender as ComboBox, e, _viewModel.ProductList, MasterType.Accounts, 0);
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            int TabIndex = (sender as ComboBox).TabIndex;
        }
        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Opens the screen for the combo's master type and stores that type id in the static
        /// `ProductComboBox.typeIdOfComboBox`. A `TypeId` of 0 or less does nothing.
        /// </summary>
        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                // Takes the first menu item whose id equals the type id. If none matches, the
                // `[0]` index throws.
                FusilMenuItemData menuD = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                new MainWindowPanelHelper().AssignScreenAndSetMinimize(menuD.MenuItemId);
                ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
            }
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter adds the scanned barcode first, then refreshes expiry dates, so rows created
            // by the scan are included.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                BarcodeAddingProcess();
                ExpiryDateForScanning();
            }
        }
        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Wholesale product typing uses the same auto-complete helper and group as products,
            // but searches `WSProductList`.
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeGroup.MarkInProductsWSProductGroup, sender as ComboBox, e, _viewModel.WSProductList, MasterType.WSProduct, 0);
        }

        /// <summary>
        /// Re-evaluates expiry-date enabling for every body row, because a scan can add or change
        /// any of them.
        /// </summary>
        private void ExpiryDateForScanning()
        {
            foreach (SalesInvoicesBodyData Model in _viewModel._bodyDataSource)
            {
                ExpiryDateEnableProcess(Model);
            }
        }
    }

}
