/*
 * Handles product entry and voucher actions for the take-away KOT screen. Product and code combo
 * boxes filter their items as the user types. Return, Tab and the Add button move the chosen
 * product, unit and quantity into the body grid through AddProductDatatoDataGrid, which then
 * recomputes the footer. The ITransaction members open dialogs to reprint, delete, view or
 * manually number a voucher. The editMode flag and the view model's header, body and summary data
 * are state that all of these paths read and reset. Navigation buttons switch the content panel to
 * related POS screens by looking up their menu items in the login session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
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
using DevExpress.Xpf.Grid;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for KOTTakeAway.xaml
    /// </summary>
    public partial class KOTTakeAway : UserControl, ITransaction
    {
        #region class Level Variables

        /// <summary>
        /// Set to false after viewing or manual numbering, and passed into
        /// FillValuesOfTheTransactionForTheEditedVoucherNoForTakeAway when a voucher is reloaded
        /// for reprint.
        /// </summary>
        private bool editMode;

        #endregion class Level Variables

        #region Common Methods for all Screens

        /// <summary>
        /// Loads a saved voucher by series and number, refills the screen from it and prints it;
        /// returns the print result, or false when nothing was found or an exception was caught and
        /// shown.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                // The request is a Voucher element wrapping one VoucherData element whose
                // attributes carry the menu item id, the series (VS) and the number (VN).
                XElement xElement_Reprint = new XElement("Voucher",
                                           new XElement("VoucherData",
                                           new XAttribute("MenuItemId", _fmData.MenuItemId),
                                           new XAttribute("VS", voucherSeries_Reprint),
                                           new XAttribute("VN", voucherNo_Reprint)));

                // Runs the transaction procedure in Select mode; an empty or null reply is treated
                // as an unknown voucher.
                string TransactionData = dch.GetResultFromDataBase(SPName.Transaction.ToString(),
                    xElement_Reprint, TransType.Select.ToString());

                if (!string.IsNullOrEmpty(TransactionData))
                {
                    // Clears the take-away values first so rows from the current entry do not mix
                    // with the reloaded voucher.
                    _viewModel.ClearValuesForTakeAway();

                    XElement element = XElement.Parse(TransactionData);

                    FillValuesOfTheTransactionForTheEditedVoucherNoForTakeAway(element, true, editMode);
                    if (_viewModel._bodyDataSource.Count() > 0)
                    {
                        // Average discount rate of all rows, used only to test whether every row
                        // carries the same rate.
                        var discRate = _viewModel._bodyDataSource.Sum(x => x.DiscRate) / _viewModel._bodyDataSource.Count();
                        // The summary rate is set only when every row equals the average. Example:
                        // rates 10, 10, 10 give average 10, all match, so the summary becomes 10.
                        // Rates 5 and 15 also average 10, but neither matches, so the summary rate
                        // is left as it is.
                        if (_viewModel._bodyDataSource.Where(x => x.DiscRate.Equals(discRate)).Count() == _viewModel._bodyDataSource.Count())
                            _viewModel._summaryData.DiscRate = _viewModel._bodyDataSource[0].DiscRate;
                    }
                    // Rebinds the party lists after the fill so the reloaded voucher's party can
                    // be shown.
                    ReassigningPartyMstDataItemSources();

                    return PrintMechanism(2);
                }
                // Reached only when the select returned no data; the message is followed by a
                // fresh reprint prompt, and the method then returns false.
                msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                ReprintTransaction();
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        #endregion Common Methods for all Screens

        #region ITransaction Members

        /// <summary>
        /// This Method is to Configure Transaction
        /// </summary>
        public bool ConfigureTransaction()
        {
            // Delegates to the configuration helper, passing this control so the helper can set up
            // group filtering for this menu item.
            return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>
        /// This Method is to Validate the Transaction
        /// </summary>
        public bool ValidTransaction()
        {
            return EnteredDataIsValid();
        }

        /// <summary>
        /// This Method is to Refresh the Transaction
        /// </summary>
        public void RefreshTransaction()
        {
            // A refresh reopens the menu item through the common helper rather than clearing
            // fields here.
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        /// <summary>
        /// This Method is to Clear the Transaction
        /// </summary>
        public void ClearTransaction()
        {
            // After clearing, rebuilds the last voucher label from the menu item's last series and
            // number and shows it in display mode 0.
            _viewModel.ClearValuesForTakeAway();
            (_viewModel as KOTViewModel)._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #endregion ITransaction Members

        #region Common Methods

        /// <summary>
        /// Asks for the payment mode only when save-and-print payment prompting is on (IsSPOSAP is
        /// 1) and the bill is not a credit bill; in every other case it returns true without a
        /// dialog.
        /// </summary>
        private bool ShowCashOrCardOnSaveAndPrint()
        {
            if (_viewModel._headerData.IsSPOSAP == 1 && _viewModel._headerData.IsCreditBill != 1)
            {
                CashOrCardWindow c = new CashOrCardWindow();
                c.cwin.ShowDialog();
                // OK with cash returns true; OK with card also flags CardChecked as 1; cancelling,
                // or OK with neither chosen, returns false.
                if (c.cwin.OKClicked)
                    if (c.isCash) return true;
                    else if (c.isCard)
                    {
                        _viewModel._headerData.CardChecked = 1;
                        return true;
                    }
                    else return false;
                else return false;
            }
            return true;
        }

        #endregion Common Methods

        #region ControlsEvents

        #region Buttons

        #region btnAdd Click

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            AddProductDatatoDataGrid();
        }

        /// <summary>
        /// Checks that a product name, unit name and a quantity above zero are present before
        /// adding the row. Otherwise it reports only the first missing item, checked in the order
        /// product, unit, quantity, and focuses that field.
        /// </summary>
        private void AddProductDatatoDataGrid()
        {
            if (!string.IsNullOrEmpty(_viewModel._productSearchData.Product.Name) && !string.IsNullOrEmpty(_viewModel._productSearchData.Unit.Name) && _viewModel._productSearchData.Qty > 0)
            {
                _viewModel.AddItemsDataToBody(wpItems.DataContext as KOTProductSearchData);
                // Resets the quantity to 1 so the next product starts from a single unit.
                _viewModel._productSearchData.Qty = 1;
                _viewModel.UpdateFooterData();
                // A credit bill takes no cash or card amount, so both are zeroed after the footer
                // is recomputed.
                if (_viewModel._headerData.IsCreditBill == 1)
                {
                    _viewModel._summaryData.Cash = 0.00M;
                    _viewModel._summaryData.Card = 0.00M;
                }
                if (_viewModel._headerData.IsComplimentary != 0) FillComplimentoryData();
                // Returns focus to the code combo when the code panel is shown, else to the
                // product combo, ready for the next item.
                if (spCode.Visibility == Visibility.Visible)
                {
                    comboCode.Focus();
                }
                else
                    comboProduct.Focus();
            }
            else if (_viewModel._productSearchData.Product.Id <= 0)
            {
                msh.MessageBox(MessageType.Error, "Select Product");
                comboProduct.Focus();
            }
            else if (_viewModel._productSearchData.Unit.Id <= 0)
            {
                msh.MessageBox(MessageType.Error, "Select Unit");
                comboUnit.Focus();
            }
            else if (_viewModel._productSearchData.Qty <= 0)
            {
                msh.MessageBox(MessageType.Error, "Enter Quantity");
                txtQty.Focus();
                txtQty.SelectAll();
            }
            // Set on every call. A key-down that reaches this method blocks the matching key-up in
            // comboProduct_PreviewKeyUp from adding the same row a second time.
            IsKeyDownHit = true;
        }

        #endregion btnAdd Click

        #region btnKOTCancellation Click

        private void btnKOTCancellation_Click(object sender, RoutedEventArgs e)
        {
            // Takes the first menu item with the KOT cancellation id from the session list;
            // indexing with [0] throws if the user's list has no such item. The same pattern is
            // used by the other navigation buttons below.
            var fGroupData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.POS_KOT_Cancellation))).ToList()[0];

            var mainWindowPanelHelper = new MainWindowPanelHelper();
            // Replaces the current screen in the main content panel with the target menu item's
            // screen.
            mainWindowPanelHelper.AssignScreenToContentPanel(fGroupData.MenuItemId);
        }

        #endregion btnKOTCancellation Click

        #region btnTableTransfer Click

        private void btnTableTransfer_Click(object sender, RoutedEventArgs e)
        {
            var fGroupData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.POS_Table_Transfer))).ToList()[0];

            var mainWindowPanelHelper = new MainWindowPanelHelper();
            mainWindowPanelHelper.AssignScreenToContentPanel(fGroupData.MenuItemId);
        }

        #endregion btnTableTransfer Click

        #region btnKOTBill Click

        private void btnKOTBill_Click(object sender, RoutedEventArgs e)
        {
            var fGroupData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.POS_KOT_Bill_Cancellation))).ToList()[0];

            var mainWindowPanelHelper = new MainWindowPanelHelper();
            mainWindowPanelHelper.AssignScreenToContentPanel(fGroupData.MenuItemId);
        }

        #endregion btnKOTBill Click

        #region btnBillCollection Click

        private void btnBillCollection_Click(object sender, RoutedEventArgs e)
        {
            var fGroupData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.POS_Bill_Collection_Takeaway))).ToList()[0];

            var mainWindowPanelHelper = new MainWindowPanelHelper();
            mainWindowPanelHelper.AssignScreenToContentPanel(fGroupData.MenuItemId);
        }
        #endregion btnBillCollection Click

        #endregion Buttons

        #region comboBox

        #region comboProduct

        /// <summary>
        /// Clears IsKeyDownHit first; it becomes true again only if this key press reaches
        /// AddProductDatatoDataGrid.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            IsKeyDownHit = false;
            if (e.Key.Equals(Key.Back) || e.Key.Equals(Key.Return) || e.Key.Equals(Key.Tab))
            {
                if (e.Key.Equals(Key.Back))
                {
                    string GroupId = string.Empty;
                    ComboBox CB = sender as ComboBox;

                    // The first CustomLabel in the product panel may carry a comma-separated list
                    // of group ids that restricts the product list.
                    List<CustomLabel> customLabel = spProduct.Children.OfType<CustomLabel>().ToList();
                    if (customLabel != null && customLabel.Count > 0)
                    {
                        GroupId = customLabel[0].GroupId;
                    }
                    if (!string.IsNullOrEmpty(GroupId))
                    {
                        List<long> groupIds = new List<long>();
                        string[] str = GroupId.Split(',');
                        if (str != null && str.Count() > 0)
                        {
                            foreach (var item in str)
                            {
                                // Each part must be a whole number. For example "3,7" gives ids 3
                                // and 7, while a part that is not numeric makes Convert.ToInt64
                                // throw.
                                groupIds.Add(Convert.ToInt64(item));
                            }
                        }
                        // With no group ids, the search is filtered by the header section instead:
                        // by sub-group when raw materials are hidden in F&B, otherwise by
                        // category.
                        ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, MasterType.Group_V5, groupIds);
                    }
                    else
                        if (LoginUserOptions.DoNotShowRawMaterialInFandB)
                        ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, ProductList, MasterType.SubGroup, _viewModel._headerData.Section.BaseData.Id);
                    else
                        ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, ProductList, MasterType.Category, _viewModel._headerData.Section.BaseData.Id);

                    // Copies the filtered list to the code combo so both combos offer the same
                    // products.
                    comboCode.ItemsSource = comboProduct.ItemsSource;
                }
                else if (e.Key.Equals(Key.Return))
                {
                    // Return resolves the product's units and then adds the row; Tab below only
                    // resolves the units so the user can go on to pick one.
                    GetProductUnits();
                    AddProductDatatoDataGrid();
                }
                else if (e.Key.Equals(Key.Tab))
                {
                    GetProductUnits();
                }
            }
        }

        /// <summary>
        /// Adds on key-up only when no key-down already added the row and IsEnterHit is not set.
        /// IsEnterHit is cleared after every key-up, so it affects just one key release.
        /// </summary>
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (!IsKeyDownHit && e.Key.Equals(Key.Return) && !IsEnterHit)
            {
                GetProductUnits();
                AddProductDatatoDataGrid();
            }
            IsEnterHit = false;
        }

        /// <summary>
        /// Runs on every typed character and applies the same group-or-section filtering rule as
        /// the Backspace path of the key-down handler.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string GroupId = string.Empty;
            ComboBox CB = sender as ComboBox;

            List<CustomLabel> customLabel = spProduct.Children.OfType<CustomLabel>().ToList();
            if (customLabel != null && customLabel.Count > 0)
            {
                GroupId = customLabel[0].GroupId;
            }
            if (!string.IsNullOrEmpty(GroupId))
            {
                List<long> groupIds = new List<long>();
                string[] str = GroupId.Split(',');
                if (str != null && str.Count() > 0)
                {
                    foreach (var item in str)
                    {
                        groupIds.Add(Convert.ToInt64(item));
                    }
                }
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, MasterType.Group_V5, groupIds);
            }
            else
                if (LoginUserOptions.DoNotShowRawMaterialInFandB)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, ProductList, MasterType.SubGroup, _viewModel._headerData.Section.BaseData.Id);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, ProductList, MasterType.Category, _viewModel._headerData.Section.BaseData.Id);

            // Keeps the code combo's list in step with the product combo's filtered list.
            comboCode.ItemsSource = comboProduct.ItemsSource;
        }

        #endregion comboProduct

        #region comboCode

        /// <summary>
        /// Mirrors the product combo handler, using the code-based master types and the labels in
        /// the code panel.
        /// </summary>
        private void comboCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            IsKeyDownHit = false;
            if (e.Key.Equals(Key.Back) || e.Key.Equals(Key.Return) || e.Key.Equals(Key.Tab))
            {
                if (e.Key.Equals(Key.Back))
                {
                    string GroupId = string.Empty;
                    ComboBox CB = sender as ComboBox;

                    List<CustomLabel> customLabel = spCode.Children.OfType<CustomLabel>().ToList();
                    if (customLabel != null && customLabel.Count > 0)
                    {
                        GroupId = customLabel[0].GroupId;
                    }
                    if (!string.IsNullOrEmpty(GroupId))
                    {
                        List<long> groupIds = new List<long>();
                        string[] str = GroupId.Split(',');
                        if (str != null && str.Count() > 0)
                        {
                            foreach (var item in str)
                            {
                                groupIds.Add(Convert.ToInt64(item));
                            }
                        }
                        // Group-filtered search by code when the code panel's label carries group
                        // ids.
                        ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, MasterType.Group_V5_Code, groupIds);
                    }
                    else
                    if (LoginUserOptions.DoNotShowRawMaterialInFandB)
                        ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, ProductList, MasterType.SubGroupCode, _viewModel._headerData.Section.BaseData.Id);
                    else
                        ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, ProductList, MasterType.CategoryCode, _viewModel._headerData.Section.BaseData.Id);

                    // The sync runs the other way here, from the code combo to the product combo.
                    comboProduct.ItemsSource = comboCode.ItemsSource;
                }
                else if (e.Key.Equals(Key.Return))
                {
                    GetProductUnits();
                    AddProductDatatoDataGrid();
                    // After adding, the code combo is set back to the full ProductList; clearing
                    // it to null first makes the control rebind even when the same list is
                    // assigned.
                    comboCode.ItemsSource = null;
                    comboCode.ItemsSource = ProductList;
                }
                else if (e.Key.Equals(Key.Tab))
                {
                    GetProductUnits();
                }
            }
        }
        /// <summary>
        /// Filters by code as the user types, with the same group-or-section rule, then copies the
        /// list to the product combo.
        /// </summary>
        private void comboCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string GroupId = string.Empty;
            ComboBox CB = sender as ComboBox;

            List<CustomLabel> customLabel = spCode.Children.OfType<CustomLabel>().ToList();
            if (customLabel != null && customLabel.Count > 0)
            {
                GroupId = customLabel[0].GroupId;
            }
            if (!string.IsNullOrEmpty(GroupId))
            {
                List<long> groupIds = new List<long>();
                string[] str = GroupId.Split(',');
                if (str != null && str.Count() > 0)
                {
                    foreach (var item in str)
                    {
                        groupIds.Add(Convert.ToInt64(item));
                    }
                }
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, MasterType.Group_V5_Code, groupIds);
            }
            else
                if (LoginUserOptions.DoNotShowRawMaterialInFandB)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, ProductList, MasterType.SubGroupCode, _viewModel._headerData.Section.BaseData.Id);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, ProductList, MasterType.CategoryCode, _viewModel._headerData.Section.BaseData.Id);

            comboProduct.ItemsSource = comboCode.ItemsSource;
            // Focus goes to the product combo and straight back to the code combo, so the code
            // combo keeps focus once the lists have been reassigned.
            comboProduct.Focus();
            comboCode.Focus();
        }

        #endregion comboCode

        #region comboUnit

        private void comboUnit_KeyDown(object sender, KeyEventArgs e)
        {
            // Return adds the row from the unit combo; Tab selects the whole quantity text so
            // typing replaces it.
            if (e.Key == Key.Return)
                AddProductDatatoDataGrid();
            else if (e.Key == Key.Tab)
                txtQty.SelectAll();
        }

        #endregion comboUnit

        #endregion comboBox

        #region TextBxo

        private void txtQty_KeyDown(object sender, KeyEventArgs e)
        {
            // Return adds the row from the quantity box; Tab selects the rate text for
            // overwriting.
            if (e.Key == Key.Return)
                AddProductDatatoDataGrid();
            else if (e.Key == Key.Tab)
                txtRate.SelectAll();
        }

        private void txtRate_KeyDown(object sender, KeyEventArgs e)
        {
            // Return in the rate box also adds the row.
            if (e.Key == Key.Return)
                AddProductDatatoDataGrid();
        }

        #endregion TextBxo

        #region Dg

        #region MenuItemClicks

        #region Delete Row


        /// <summary>
        /// Deletes the grid's current row after confirmation, then renumbers the row headers and
        /// recomputes the footer totals.
        /// </summary>
        private void DeleteRowProcess()
        {
            if (dgBody.CurrentCell != null)
            {
                // Switches to full-row selection during the delete; the mode is set back to
                // CellOrRowHeader at the end in every case, including no current cell or a
                // declined prompt.
                dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    KOTBodyData entity = dgBody.CurrentCell.Item as KOTBodyData;
                    if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        // Removes the bound KOTBodyData item from the source collection, so the
                        // grid row disappears through binding.
                        _viewModel._bodyDataSource.Remove(entity);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        _viewModel.UpdateFooterData();
                        msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                    }
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgBody.Focus();
        }

        #endregion Delete Row

        #endregion MenuItemClicks

        #endregion Dg

        #endregion ControlsEvents

        #region ITransaction Members

        /// <summary>
        /// Returns 1 whatever happens in the dialog or the deletion.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        /// <summary>
        /// Prompts for a voucher to delete. An OK with a missing series or a number of 0 or less
        /// reopens the prompt by calling itself, as does a deletion result of 3; any other result
        /// refreshes the screen. Cancel ends the loop.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow w = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsyyyyMMdd, _fmData);
            w.txtVoucherNo.Focus();
            w.cwin.ShowDialog();
            if (w.cwin.OKClicked)
            {
                if (w.VoucherNo > 0 && !string.IsNullOrEmpty(w.VoucherSeries))
                {
                    int deleteSuccess = 0;
                    deleteSuccess = ch.TransactionsDeletionProcessForAccounting(_fmData, w.VoucherSeries, w.VoucherNo, SPName.Transaction.ToString());
                    if (deleteSuccess == 3)
                    {
                        DeleteMechanism();
                    }
                    else
                    {
                        RefreshTransaction();
                    }
                }
                else
                {
                    DeleteMechanism();
                }
            }
        }

        public int GenerateStatementOfTransaction()
        {
            // Opens the statement for this transaction under the Display_18 menu item.
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.Display_18, _fmData);
            return 1;
        }

        public int ImportTransaction()
        {
            return 1;
        }

        /// <summary>
        /// OK with a valid series and number loads the voucher for viewing; OK with invalid input
        /// does nothing; cancel refreshes the screen.
        /// </summary>
        public void ViewTransaction()
        {
            NewEditTransactionWindow w = new NewEditTransactionWindow(_fmData, "View Transaction");
            w.txtVoucherNo.Focus();
            w.cwin.ShowDialog();
            if (w.cwin.OKClicked)
            {
                if (w.VoucherNo > 0 && !string.IsNullOrEmpty(w.VoucherSeries))
                {
                    ViewMechanism(w.VoucherSeries, w.VoucherNo);
                }
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Loads the voucher through EditProcess and shows the loaded voucher label in display mode
        /// 2. On success it leaves edit mode and sets the session's view-clicked flag; when nothing
        /// is returned it refreshes the screen.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string TransactionData = EditProcess(viewVoucherSeries, viewVoucherNo);
                vsd.VoucherSeriesDisplay((_viewModel as KOTViewModel)._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(TransactionData))
                {
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }

        /// <summary>
        /// Leaves edit mode first by clearing the values and recolouring the last voucher number,
        /// so the manual number is not applied to a voucher being edited.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            if (editMode)
            {
                _viewModel.ClearValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();
            return 1;
        }

        private void ManuVoucherProcess()
        {
            // Builds the voucher series from the menu item, header date, branch series text and
            // party series text; the remaining arguments are passed as empty strings and 0.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, string.Empty, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            // The manual voucher dialog returns the chosen series and number and whether Save or
            // Print was pressed.
            ManualVoucherNoData The_ManualVoucherData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (The_ManualVoucherData.saveClicked || The_ManualVoucherData.printClicked)
            {
                _viewModel._headerData.VoucherNo = The_ManualVoucherData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = The_ManualVoucherData.VoucherSeries;
                _voucherSeries = The_ManualVoucherData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = The_ManualVoucherData.VoucherSeries;
                // Saves or prints only for a number above 0, with ManualVoucher set to 1 during
                // that call so the number entered by the user is used.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (The_ManualVoucherData.saveClicked)
                    {
                        int success = SaveTransaction();
                    }
                    else if (The_ManualVoucherData.printClicked)
                    {
                        bool print = PrintTransaction();
                    }
                }
            }
            // Always resets the manual flag, the stored number and edit mode afterwards, so the
            // next normal save does not inherit the manual number.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        #endregion ITransaction Members

        private void btnKOT_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Switches the content panel to the KOT screen using the same menu-item lookup as the
        /// other navigation buttons.
        /// </summary>
        private void btnKOT_Click_1(object sender, RoutedEventArgs e)
        {
            var fGroupData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.POS_KOT))).ToList()[0];

            var mainWindowPanelHelper = new MainWindowPanelHelper();
            mainWindowPanelHelper.AssignScreenToContentPanel(fGroupData.MenuItemId);
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Filters the branch combo against the view model's branch list as the user types.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }

        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Party search is limited to the customer accounts group.
            ch.PartyComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().CustomerAccountsGroup, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account);
        }

        private void comboSalesAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Sales account search uses the SalesAccounts master type and the view model's sales
            // account list.
            ch.comboCommonMstPreviewTextInput(MstTypeId.SalesAccounts, sender as ComboBox, e, _viewModel.SalesAccountList, MasterType.Account);
        }

        private void comboVATAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // VAT, ST and SHEdCess account searches are each limited to the non-party accounts
            // group, each with its own list from the view model.
            ch.PartyComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, _viewModel.VATAccountList, MasterType.Account);
        }

        private void comboSTAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, _viewModel.STAccountList, MasterType.Account);
        }

        private void comboSHEdCessAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, _viewModel.SHEdCessAccountList, MasterType.Account);
        }
    }
}
