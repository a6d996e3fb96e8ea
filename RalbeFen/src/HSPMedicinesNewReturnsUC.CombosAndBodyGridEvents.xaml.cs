/*
 * Handles the events of a medicines returns screen's header combo boxes and its body grid, reading
 * and writing the shared `_viewModel`'s header data, lists and body rows. Choosing a party can
 * reload discount structures, sync the party alias and pick a tax class, each only when its login
 * option is on. Choosing a location reloads storage bins. The combo key and text handlers pass
 * each combo, event and candidate list to `ch`, with a master group picked by login options. Grid
 * handlers delete or insert rows, renumber row headers, refresh footer totals and add a new row
 * once every row is complete. Column moves are mirrored onto `dgFooter` through
 * `currentDisplayIndex` and `StopDisplayIndexChanging`, and an Enter in the barcode box rechecks
 * expiry dates for every row.
 */
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using Microsoft.Win32;
using System.Windows.Input;
using System.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;
using PrivoLia;
using System.Data.SqlTypes;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesNewReturnsUC.xaml
    /// </summary>
    public partial class HSPMedicinesNewReturnsUC : System.Windows.Controls.UserControl, ITransaction, HSPPatientCommonProperties
    {
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The discount structure list is refetched only when a party is set, but the combo's
            // ItemsSource is reassigned either way, so with no party it keeps showing the previous
            // list.
            if (LoginUserOptions.EnablePartyWiseDiscStructuresInSales) //party wise disc structures in sales
            {
                if (_viewModel._headerData.Party != null)
                    _viewModel.DiscStructureList = lh.GetPartyWiseDiscStructures(_viewModel._headerData.Party.Id);
                comboDiscStructure.ItemsSource = _viewModel.DiscStructureList;
            }

            // Skipped while `isPartyAlias` is true. `isParty` is true only for the length of the
            // alias sync call, so code that reads it during that call can tell the party combo
            // started the change.
            if (LoginUserOptions.EnableMasterAlias == true && isPartyAlias == false)
            {
                isParty = true;
                _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty = false;
            }
            // Resolves the tax class from the party's account preferences. A party that is null or
            // has Id 0 or less leaves TaxClass unchanged. For example, if the preferences hold tax
            // class 7 and TaxClassList contains Id 7, that entry is used; if the list has no 7, or
            // the preference has no tax class, TaxClass falls back to TaxClassForConfiguration.
            if (LoginUserOptions.EnablePartyWiseTaxClassesInSales)
            {
                if (_viewModel._headerData.Party != null)
                {
                    if (_viewModel._headerData.Party.Id > 0)
                    {
                        // Makes one lookup of the party's account preferences each time the
                        // selection changes.
                        AccountPreferencesData accountPreferencesdata = new MasterPropertiesHelper().GetMstAccountPreferencesDataByGivenId(_viewModel._headerData.Party.Id);
                        if (accountPreferencesdata != null && accountPreferencesdata.TaxClass != null && accountPreferencesdata.TaxClass.Id > 0)
                        {
                            List<CommonMstData> CommonMstList = _viewModel.TaxClassList.Where(x => x.Id.Equals(accountPreferencesdata.TaxClass.Id)).ToList<CommonMstData>();
                            if (CommonMstList != null)
                            {
                                if (CommonMstList.Count > 0)
                                {
                                    // Several list entries could share the Id; the first one wins.
                                    _viewModel._headerData.TaxClass = CommonMstList[0];
                                }
                                else
                                {
                                    _viewModel._headerData.TaxClass = null;
                                    _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                                }
                            }
                            else
                            {
                                _viewModel._headerData.TaxClass = null;
                                _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                            }
                        }
                        else
                        {
                            _viewModel._headerData.TaxClass = null;
                            _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Storage bins are fetched only when a branch with a positive Id and a location with a
        /// positive Id are both set. Only the location Id is passed on, so the branch acts purely
        /// as a gate. In every other case an empty list is assigned, so the combo never keeps bins
        /// from an earlier location.
        /// </summary>
        private void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Every location change rebuilds the bin list and rebinds `comboStorageBin`.
            GetStorageBinsList();
        }

        private void comboParty_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // With ShowOnlyCustomersInSales on, candidates come from the customer accounts group
            // with cash, bank and OD accounts; otherwise the wider parties group with those
            // accounts is used. The header branch is passed in both cases.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as System.Windows.Controls.ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as System.Windows.Controls.ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }
        }
        private void comboBranch_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // The branch handlers pass no branch of their own and use the Company master type.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as System.Windows.Controls.ComboBox, e, _viewModel.BranchList, MasterType.Company);
        }
        private void comboBranch_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as System.Windows.Controls.ComboBox, e, _viewModel.BranchList, MasterType.Company);
        }
        private void comboContraAccount_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Text input uses the whole Account type, while the key-down handler below uses the
            // sales accounts group.
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.Account, sender as System.Windows.Controls.ComboBox, e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
        }
        private void comboParty_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Uses the same option-driven group choice as the party text input, so typing and key
            // navigation work on the same set.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as System.Windows.Controls.ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as System.Windows.Controls.ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
            }
        }
        private void comboContraAccount_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, sender as System.Windows.Controls.ComboBox, e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
        }
        private void comboPartyAlias_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                // The alias handlers use MasterType.AccountAlias with the same customer-or-parties
                // group choice as the party combo.
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as System.Windows.Controls.ComboBox, e, _viewModel.PartyList, MasterType.AccountAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as System.Windows.Controls.ComboBox, e, _viewModel.PartyList, MasterType.AccountAlias, _viewModel._headerData.Branch);
            }
        }
        private void comboPartyAlias_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as System.Windows.Controls.ComboBox, e, _viewModel.PartyAliasList, MasterType.AccountAlias, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as System.Windows.Controls.ComboBox, e, _viewModel.PartyAliasList, MasterType.AccountAlias, _viewModel._headerData.Branch);
            }
        }
        private void comboParty_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The key-up handler for the party combo passes only the combo and the event.
            ch.ComboMastersPreviewKeyUPForAuto(sender as System.Windows.Controls.ComboBox, e);
        }
        private void dgBody_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Delete removes the whole row only in FullRow mode, which
            // `DataGridRNo_MouseLeftButtonUp` turns on. In cell mode the key goes to
            // DataGridHelper instead.
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    if (dgBody.CurrentCell != null)
                    {
                        // A row is deleted only while more than one row exists, so the grid never
                        // ends up empty.
                        if (_viewModel._bodyDataSource.Count > 1)
                        {
                            HSPMedicinesReturnsNewBodyData body = dgBody.CurrentCell.Item as HSPMedicinesReturnsNewBodyData;

                            if (msh.MessageBox(MessageType.Ask, "Are you sure, want to delete the Row?", "Yes", "No"))
                            {
                                // The row is removed first; then the row numbers are redrawn
                                // against the new count and the footer totals are recomputed.
                                _viewModel._bodyDataSource.Remove(body);
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                _viewModel.UpdateFooterData();
                                msh.MessageBox(MessageType.Ask, "Row deleted successfully.");
                            }
                        }
                    }
                    // Once the delete attempt ends, the grid goes back to cell selection and gets
                    // focus back.
                    dgBody.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            // Every key press ends in cell mode, so full-row mode lasts for just one key after a
            // row-number click.
            dgBody.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.CellOrRowHeader;
        }

        private void dgBody_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // Row headers are numbered from 1: the row at index 0 shows "1" and the row at index 4
            // shows "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            try
            {
                // Footer totals are refreshed before the completeness check, so they already
                // include the row being committed.
                _viewModel.UpdateFooterData();

                if (CanAddNewRow())
                {
                    // A new row is appended only when `CanAddNewRow` passes for every existing
                    // row. Focus moves to its first cell only when event args are given, so a
                    // caller can pass null to add the row without moving focus.
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();

                    if (e != null)
                        DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);

                }
                // The duplicate-product check runs after each row commit, whether or not a row was
                // added.
                _viewModel.DoNotAllowDuplicateProductsInSales();

            }
            catch (Exception exception)
            {
                // Any exception from this process is shown as an error message instead of
                // propagating out of the grid event.
                msh.MessageBox(MessageType.Error, exception.Message);
            }
        }
        /// <summary>
        /// Returns true only if every body row has a product Id above 0 and a quantity above 0, and
        /// meets the RMA count rule when that applies. The first row that fails ends the check with
        /// false, so a blank trailing row stops another from being added. An empty body also
        /// returns false, because `ret` stays false. When all rows pass, the result of the
        /// duplicate-product check decides.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool ret = false;
            foreach (HSPMedicinesReturnsNewBodyData body in _viewModel._bodyDataSource)
            {
                if (body.Product.Id > 0 && body.Qty > 0)
                {
                    // Makes one base-unit lookup per row that has a product, so its serial-number
                    // flag can feed the barcode validations.
                    MstBaseUnitData baseUnitWiseProductData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(body.Product.Id);
                    if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && _viewModel.bvh.ValidationForAllBarcodeTypes(baseUnitWiseProductData.IsSerialNoProduct))
                    {
                        // Unique rows of serial or manual barcode types need one RMA entry per
                        // unit, counting free quantity. For example, Qty 3 and FreeQty 1 need
                        // exactly 4 entries; 3 or 5 entries fail.
                        if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(baseUnitWiseProductData.IsSerialNoProduct) && body.IsUnique.Equals(1))
                        {
                            if ((((body.Qty + body.FreeQty)) == (decimal)body.RMADataSource.Count))
                            {
                                ret = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // All other barcode-validated rows need exactly one RMA entry.
                            if (body.RMADataSource.Count == 1)
                            {
                                ret = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // Rows outside the RMA barcode rules pass once they have a product and a
                        // quantity.
                        ret = true;
                    }
                }
                else return false;
            }
            if (ret)
                ret= _viewModel.DoNotAllowDuplicateProductsInSales();

            return ret;
        }
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the row number switches the grid to full-row selection and selects the
            // current row, which makes the next Delete key remove that row.
            dgBody.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as HSPMedicinesReturnsNewBodyData;
        }
        /// <summary>
        /// Barcodes are added only when PrintableBCList holds at least one entry; otherwise the
        /// method returns true and makes no barcode call.
        /// </summary>
        private bool GetBarcodesForAccountModule()
        {
            bool ret = true;
            if (_viewModel.PrintableBCList != null)
                if (_viewModel.PrintableBCList.Count > 0)
                {
                    ret = abh.AddingBarcodesAtSaving(_viewModel._headerData.Date, _viewModel._headerData.Branch, _viewModel._headerData.Party, _viewModel._headerData.BarcodePolicyData, _viewModel.PrintableBCList, editMode);
                }
            // `barcodeInstNo` takes the counter from `abh` but never goes down. If the local value
            // is 12 and `abh` reports 10, it stays 12; if `abh` reports 15, it becomes 15.
            int barcodeInstNo2 = barcodeInstNo;
            barcodeInstNo = abh.barcodeInstNo;
            if (barcodeInstNo < barcodeInstNo2)
                barcodeInstNo = barcodeInstNo2;
            return ret;
        }
        private void dpExpiryDate_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as DatePicker).Focus();
        }
        /// <summary>
        /// Returns the user's answer to the repost question: true for Yes, false for No.
        /// </summary>
        public bool Reposting()
        {
            if (msh.MessageBox(MessageType.Ask, "Do you want to Repost the Transaction", "Yes", "No"))
                return true;
            return false;
        }
        private void dgBody_ColumnReordering(object sender, System.Windows.Controls.DataGridColumnReorderingEventArgs e)
        {

            // Records where the column starts before the drag, because the display index changes
            // before `ColumnDisplayIndexChanged` fires.
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        private void dgBody_ColumnDisplayIndexChanged(object sender, System.Windows.Controls.DataGridColumnEventArgs e)
        {
            // Only the first display-index change after a reorder moves the footer column.
            // Resetting `currentDisplayIndex` to -1 makes the changes raised for the shifted
            // columns skip this block, and the flag is cleared again right away by the check
            // below.
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                // For example, dragging a body column from index 2 to index 5 moves the footer
                // column at index 2 to index 5.
                ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }
        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            // Finds the footer column by the body column's old index, so the footer keeps its
            // columns in the same order as the body.
            DataGridColumn dataGridColumn = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);


            dataGridColumn.DisplayIndex = newDisplayIndex;
        }
        /// <summary>
        /// Works like the Delete key in full-row mode, but it also reruns the duplicate-product
        /// check after the row is removed.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dgBody.CurrentCell != null)
            {
                // As with key deletion, the only remaining row can't be removed.
                if (_viewModel._bodyDataSource.Count > 1)
                {
                    HSPMedicinesReturnsNewBodyData body = dgBody.CurrentCell.Item as HSPMedicinesReturnsNewBodyData;

                    if (msh.MessageBox(MessageType.Ask, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        _viewModel._bodyDataSource.Remove(body);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        _viewModel.UpdateFooterData();
                        msh.MessageBox(MessageType.Ask, "Row deleted successfully.");
                        _viewModel.DoNotAllowDuplicateProductsInSales();
                    }
                }
            }
            // Returns the grid to cell selection whether or not a row was deleted.
            dgBody.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.CellOrRowHeader;
        }

        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            if (dgBody.CurrentCell != null)
            {
                // Inserting also needs more than one row, and it needs the current item to still
                // be in the body list.
                if (_viewModel._bodyDataSource.Count > 1)
                {
                    HSPMedicinesReturnsNewBodyData body = dgBody.CurrentCell.Item as HSPMedicinesReturnsNewBodyData;
                    if (_viewModel._bodyDataSource.Contains(body) && msh.MessageBox(MessageType.Ask, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                    {
                        HSPMedicinesReturnsNewBodyData newBody = new HSPMedicinesReturnsNewBodyData(_viewModel);
                        // The new row copies the header contra account and executive, just as rows
                        // added at the end do.
                        newBody.ContraAccount = _viewModel._headerData.ContraAccount;
                        newBody.Executive = _viewModel._headerData.Executive;

                        // Inserting at the current row's index puts the new row above it and
                        // pushes the current row down one place.
                        _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(body), newBody);
                        // Row numbers are redrawn against the new count so that the headers after
                        // the insertion point shift by one.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        msh.MessageBox(MessageType.Ask, "Row Inserted successfully.");
                    }
                }
            }
        }

        private void miEdit_Click(object sender, RoutedEventArgs e)
        {
        }

        private void dgComboSalesAcc_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs only while `constructorOpen` is true and no account window has been opened from
            // the custom combo.
            if (constructorOpen == true && CustomComboBox.accoountWindowOpened == false)
            {
                ComboBox comboBox = sender as ComboBox;
                if (comboBox != null)
                {
                    comboBox.Focus();
                    HSPMedicinesReturnsNewBodyData body = comboBox.DataContext as HSPMedicinesReturnsNewBodyData;
                    if (body != null)
                    {
                        List<CommonMstData> cashAndBankMstList = new List<CommonMstData>();
                        // The cash and bank party list for the header branch is fetched only when
                        // the row has no contra account yet (Id 0); otherwise an empty extra list
                        // is passed along with ContraAccountList.
                        if (body.ContraAccount.Id == 0)
                        {
                            cashAndBankMstList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.Account, MasterType.Account, _viewModel._headerData.Branch);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, body.ContraAccount, _viewModel.ContraAccountList, cashAndBankMstList);
                    }
                }
            }
        }
        private void dgComboSalesAcc_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // The grid's sales account combos filter by the whole Account type within the header
            // branch.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Account, sender as System.Windows.Controls.ComboBox, e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
        }
        private void dgComboSalesAcc_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.Account, sender as System.Windows.Controls.ComboBox, e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
        }

        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The product combos pass 0 instead of the header branch.
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Item, sender as System.Windows.Controls.ComboBox, e, _viewModel.WSProductList, MasterType.WareSchedule, 0);
        }


        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Item, sender as System.Windows.Controls.ComboBox, e, _viewModel.ProductList, MasterType.Account, 0);
        }
        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ch.UnitLoadingProcessForCommonMstData(sender);
        }


        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                // The row's alias is focused and loaded only while `constructorOpen` is true and
                // no product window has been opened.
                if (constructorOpen == true && ProductComboBox.accoountWindowOpened == false)
                {
                    comboBox.Focus();
                    HSPMedicinesReturnsNewBodyData body = comboBox.DataContext as HSPMedicinesReturnsNewBodyData;
                    if (body != null)
                    {
                        List<CommonMstData> top50ProductList = new List<CommonMstData>();
                        // The top-50 alias list is read from the database only when the row has no
                        // alias yet (Id 0).
                        if (body.ProductAlias.Id == 0)
                        {
                            top50ProductList = lh.GetTop50MastersFromDataBase(MstTypeId.Item, MasterType.AccountAlias);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, body.ProductAlias, _viewModel.ProductAliasList, top50ProductList);
                    }
                }
                comboBox.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }
        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Item, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.AccountAlias);
        }

        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Item, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.AccountAlias);
        }



        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Takes the row from the grid's current cell rather than from the combo's DataContext,
            // then re-evaluates whether expiry date entry applies to that row.
            HSPMedicinesReturnsNewBodyData body = dgBody.CurrentCell.Item as HSPMedicinesReturnsNewBodyData;
            ExpiryDateEnableProcess(body);

        }

        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if (constructorOpen == true && ProductComboBox.accoountWindowOpened == false)
                {
                    comboBox.Focus();
                    HSPMedicinesReturnsNewBodyData body = comboBox.DataContext as HSPMedicinesReturnsNewBodyData;
                    if (body != null)
                    {
                        List<CommonMstData> top50ProductList = new List<CommonMstData>();
                        // Same pattern as the alias combo: the top-50 product list is fetched only
                        // for rows whose product Id is 0.
                        if (body.Product.Id == 0)
                        {
                            top50ProductList = lh.GetTop50MastersFromDataBase(MstTypeId.Item, MasterType.Account);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, body.Product, _viewModel.ProductList, top50ProductList);
                    }
                }
                comboBox.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Text typed into the product combo filters ProductList as Account masters, with 0
            // passed instead of a branch.
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Item, sender as ComboBox, e, _viewModel.ProductList, MasterType.Account, 0);
        }
        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
        }
        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }
        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            // Does nothing when the combo's TypeId is 0 or less. Otherwise it takes the first menu
            // item whose MenuItemId equals that TypeId.
            if (customCombo.TypeId > 0)
            {
                LandevelMenuItemData landevelMenuItemData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                new MainWindowPanelHelper().AssignScreenToContentPanel(landevelMenuItemData.MenuItemId);
                MainWindowPanelHelper mwh = new MainWindowPanelHelper();
                MainWindowPanel mainWindow = mwh.GetMainWindow();
                if (mainWindow != null)
                {
                    // The screen is assigned to the located main window, whose minimize container
                    // is then disabled. The combo's TypeId goes into the static
                    // `ProductComboBox.typeIdOfComboBox`, where other code can read which combo
                    // opened the screen.
                    mwh.AssignScreenToContentPanel(mainWindow, landevelMenuItemData.MenuItemId);
                    mainWindow.MinimizeContainer.IsEnabled = false;
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter first adds the scanned barcode and then rechecks expiry dates.
                BarcodeAddingProcess();
                ExpiryDateForScanning();
            }
        }
        private void comboWSProduct_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Item, sender as ComboBox, e, _viewModel.WSProductList, MasterType.WareSchedule);
        }
        private void ExpiryDateForScanning()
        {
            // Reruns the expiry-date enabling for every body row, not only the row the scan
            // touched.
            foreach (HSPMedicinesReturnsNewBodyData body in _viewModel._bodyDataSource)
            {
                ExpiryDateEnableProcess(body);
            }
        }
    }
}
