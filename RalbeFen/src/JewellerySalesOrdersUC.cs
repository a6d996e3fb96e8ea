/*
 * Drives a WPF screen for entering jewellery sales orders. The screen is bound to a
 * JewellerySalesInvoicesViewModel that holds header, body and footer data.
 * PrepareConstructorObjects creates the helpers and view model, binds the panels and grids, and
 * fills the combo boxes. It then wires the event handlers and applies the screen, sequence and
 * default settings. LoadingProcess runs on Loaded, where it sets focus and opens a transaction
 * passed in from a report. Party, alias, branch, location and storage-bin choices cascade through
 * selection handlers that reload the dependent lists. Edits to body rows refresh the footer totals
 * and append a blank row once every row is complete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using GarlaRex;
using GarlaRex.Helpers;

using TalleTor;


using PrivoLia;
using TalleTor.Constants;
using TalleTor.Helpers;

using TalleTor.Rules;
using PrivoLia.JewelleryModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen
{
    public partial class JewellerySalesOrdersUC : UserControl, ITransaction
    {
        #region Object Preparing
        /// <summary>
        /// Setup must happen in this order. The view model is built before any DataContext or
        /// ItemsSource uses it, and the lists are bound before the handlers that reload them are
        /// attached. Screen configuration and sequence settings run before ApplyDefaultValues, so
        /// the values it copies are the ones present after those calls.
        /// </summary>
        private void PrepareConstructorObjects()
        {

            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            _viewModel = new JewellerySalesInvoicesViewModel(_fmData, _transId);
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            ih = new ImportHelper();
            msh = new MSGHelper();
            abh = new RalbeFen.Helpers.AccountBarcodeHelper();
            rh = new ReportHelper();
            sh = new SequenceHelper();
            checkWithDBConfigList = new List<System.Xml.Linq.XElement>();
            sBConfigList = new List<SplitableBarcodeConfigurationData>();
            constructorOpen = true;
            userRequiredBodyDict = new Dictionary<string, string>();

            // Several header panels share _headerData as their DataContext, so a change made
            // through any one of them shows in all of them.
            wpHeader.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            wpSummary.DataContext = _viewModel._footerData;
            spSerialNo.DataContext = _viewModel._headerData;
            spWSProduct.DataContext = _viewModel._headerData;

            wpVoucherDisplay.DataContext = _viewModel._headerData;
            // LastVNo is filled before the Loaded handler passes it to VoucherSeriesDisplay in
            // LoadingProcess.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            sBConfigList = abh.GetSplitableBarcodeConfigurationDataList();

            AssignComboBoxesItemsSource();
            // This handler is attached only after AssignComboBoxesItemsSource has bound the lists,
            // so the initial binding does not trigger a bin reload.
            comboLocation.SelectionChanged += new SelectionChangedEventHandler(comboLocation_SelectionChanged);

            dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgBody_RowEditEnding);
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            comboParty.LostFocus += new RoutedEventHandler(comboParty_LostFocus);
            txtLCardNo.LostFocus += new RoutedEventHandler(txtLCardNo_LostFocus);

            txtMobileNo.LostFocus += new RoutedEventHandler(txtMobileNo_LostFocus);
            txtMobileNo.KeyDown += new KeyEventHandler(txtMobileNo_KeyDown);

            // The company currency is set after the combo boxes are bound and before
            // ApplyDefaultValues, which copies it into CurrencyForConfiguration.
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();

            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();

            ApplyingScreenConfiguration();

            sh.SequenceWiseHeaderSettingProcess(_fmData, wpHeader);
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);

            ApplyDefaultValues();


            dgBody.PreviewKeyDown += new KeyEventHandler(dgBody_PreviewKeyDown);
            dgBody.ColumnReordering += new EventHandler<DataGridColumnReorderingEventArgs>(dgBody_ColumnReordering);
            dgBody.ColumnDisplayIndexChanged += new EventHandler<DataGridColumnEventArgs>(dgBody_ColumnDisplayIndexChanged);

            if (LoginUserOptions.InclusiveInSales) { _viewModel._headerData.Inclusive = true; }

            // The loyalty points definition is read only when the option is on. It uses the header
            // date at this point, so a later date change does not reload it here.
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                _viewModel.LoyalityAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, TalleTor.LandevelEnums.MasterType.master);
                GetCustomerLoyalityPointsDef();
            }

            // The Loaded handler runs LoadingProcess, which needs the control to be in the visual
            // tree before it can set focus.
            this.Loaded += new RoutedEventHandler(JewellerySalesOrdersUC_Loaded);

            comboBranch.SelectionChanged += new SelectionChangedEventHandler(comboBranch_SelectionChanged);

            comboParty.SelectionChanged+=new SelectionChangedEventHandler(comboParty_SelectionChanged);
            comboPartyAlias.SelectionChanged+=new SelectionChangedEventHandler(comboPartyAlias_SelectionChanged);

            txtExchangeRate.LostFocus += new RoutedEventHandler(txtExchangeRate_LostFocus);
        }

        /// <summary>
        /// A zero exchange rate is replaced by 1 when the box loses focus; for example, 0 becomes 1
        /// and 1.25 stays as it is. Negative values are left unchanged.
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }
        /// <summary>
        /// The alias and party combos keep each other in sync. The isParty flag is true while
        /// comboParty_SelectionChanged is updating the alias, so the change it causes here is
        /// ignored instead of updating the party again.
        /// </summary>
        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias && !isParty)
            {
                isPartyAlias = true;
                // Setting Party raises comboParty_SelectionChanged. Because isPartyAlias is true
                // at that moment, that handler skips its alias update but still runs its
                // customer-wise agent reload.
                _viewModel._headerData.Party=ch.ComboBoxSelectionChangedPartyAlias( comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList , false);
                isPartyAlias = false;
            }
        }

        /// <summary>
        /// This is the mirror of the alias handler: isParty guards against the alias change feeding
        /// back into the party.
        /// </summary>
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias && !isPartyAlias)
            {
                isParty = true;
                _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty=false;
            }
            if (LoginUserOptions.EnableCustomerWiseStores)
            {
                if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
                {
                    // Clearing ItemsSource first makes the agent combo drop its old items before
                    // the new party's agent list is bound.
                    comboAgent.ItemsSource = null;
                    _viewModel.AgentList = lh.GetPartyAgentsList(_viewModel._headerData.Party.Id);
                    comboAgent.ItemsSource = _viewModel.AgentList;
                }
            }
        }

        /// <summary>
        /// When the party combo loses focus, the view model recalculates the party balance through
        /// SetPartyBalanceByLCardNo.
        /// </summary>
        void comboParty_LostFocus(object sender, RoutedEventArgs e)
        {
            _viewModel.SetPartyBalanceByLCardNo();
        }


        /// <summary>
        /// A branch change cascades: the locations are reloaded, then the storage bins. When
        /// accounts are kept per branch, the party and contra lists are reloaded as well. With no
        /// branch, or a branch id of 0 or less, an empty location list is bound.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            comboLocation.ItemsSource = _viewModel.LocationList;
            // The bins are reloaded right away because the location list has just been replaced.
            GetStorageBinsList();


            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                   // This uses the same customer-only or all-parties choice as
                   // AssignComboBoxesItemsSource, but filtered by the newly selected branch.
                   if (LoginUserOptions.ShowOnlyCustomersInSales)
                        _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, TalleTor.LandevelEnums.MasterType.master, _viewModel._headerData.Branch);
                   else
                        _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, TalleTor.LandevelEnums.MasterType.master, _viewModel._headerData.Branch);

                   comboParty.ItemsSource = _viewModel.PartyList;
                   _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroup, TalleTor.LandevelEnums.MasterType.master, _viewModel._headerData.Branch);
                   comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
                   
            }
        }
        private void JewellerySalesOrdersUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }
        /// <summary>
        /// These handlers keep the footer grid's columns lined up with the body grid when a body
        /// column is dragged. ColumnReordering records the old display index. The first
        /// DisplayIndexChanged after it moves the footer column at that index to the new index
        /// reported by that event. It then resets currentDisplayIndex to -1, so the events raised
        /// for the other shifted columns fail the "&gt; -1" test. For example, recording 3 and then
        /// receiving 1 moves the footer column at display index 3 to 1.
        /// </summary>
        void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            // With currentDisplayIndex back at -1, the stop flag is cleared straight away, so the
            // next reorder is handled again.
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }

        void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            currentDisplayIndex = e.Column.DisplayIndex;
        }
        /// <summary>
        /// This works only while body and footer have the same column layout, because the footer
        /// column is looked up by the body's old display index.
        /// </summary>
        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            DataGridColumn footerCol = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);

            footerCol.DisplayIndex = newDisplayIndex;
        }

        /// <summary>
        /// Delete in full-row selection mode removes the current row after a confirmation, but only
        /// when more than one row exists, so the grid never ends up empty. After deletion, the row
        /// headers are renumbered and the footer totals recalculated. Delete in cell mode goes to
        /// the grid helper's key handling instead.
        /// </summary>
        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    var row = dgBody.CurrentCell;
                    // With exactly one row, nothing is deleted and no message is shown; the grid
                    // only switches back to cell selection.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        JewellerySalesInvoicesBodyData targetObj = dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData;

                        if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(targetObj);
                            GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.confirmation, "Row deleted successfully.");
                        }

                    }

                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    JewellerySalesInvoicesBodyData targetObj = dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData;
                    GarlaRex.Helpers.DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            // For every key press, the selection unit is reset to CellOrRowHeader, so full-row
            // mode lasts only until the next key.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based numbers, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }
        /// <summary>
        /// The footer totals are recalculated first. A blank row, filled with header master values,
        /// is appended only when CanAddNewRow passes, and focus moves to its first cell only when
        /// an event argument is present. Duplicate products are then checked again whether or not a
        /// row was added.
        /// </summary>
        void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            _viewModel.UpdateFooterData();

            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                if (e != null)
                    GarlaRex.Helpers.DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
            _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
        }

        /// <summary>
        /// Returns false if any row is incomplete. A row is incomplete when its product id is below
        /// 1, its quantity is 0, or its gold value is 0. For example, a row with product id 5,
        /// quantity 2 and gold 3 is complete, while one with product id 0, or with gold 0, blocks a
        /// new row. When every row is complete, the result of the duplicate-product check decides.
        /// </summary>
        bool CanAddNewRow()
        {
            List<JewellerySalesInvoicesBodyData> temp = _viewModel._bodyDataSource.Where(x => !(x.Product.Id >= 1 && !(x.Qty == 0)) || x.Gold == 0).ToList();

            if (temp != null && temp.Count > 0)
            {
                return false;
            }

            return _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
        }

        /// <summary>
        /// A location change only reloads the storage bins; the location list itself depends on the
        /// branch.
        /// </summary>
        void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetStorageBinsList();
        }

        #endregion Object Preparing

        #region LoadingProcess

        /// <summary>
        /// Runs on each Loaded event. The editTransactionFromReport field makes sure a transaction
        /// passed through LoginUserSession is opened for editing only once for this control, even
        /// if Loaded fires again.
        /// </summary>
        private void LoadingProcess()
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.ControlFocusApplying(wpHeader);
            ch.TransactionsUCComboBoxFocusAfterMasterCreation();
            int lastRowIndex = _viewModel._bodyDataSource.Count;
            // With no body rows, the product-combo focus step is skipped; otherwise the last row,
            // at index Count - 1, is focused.
            if (lastRowIndex > 0)
                ch.TransactionsUCProductComboBoxFocusAfterMasterCreation(dgBody, lastRowIndex - 1);

            if (LoginUserSession.editTransactionFromReport && !editTransactionFromReport)
            {
                DoEditMechanism(LoginUserSession.voucherSeries, LoginUserSession.voucherNo);
                ch.ControlFocusApplying(wpHeader);
                editTransactionFromReport = true;
            }
            // This runs after the session-based edit, so a report request can still open a
            // transaction through this second path.
            ScreenLoadingFromReport();

        }

        /// <summary>
        /// The returned list holds voucher series, voucher number and action, at indexes 0, 1 and
        /// 2. For example, {"A", "12", "View"} opens voucher A/12 read-only and hides the save and
        /// edit controls. Lists shorter than three items, and unknown actions, do nothing. A number
        /// that is not numeric makes Convert.ToInt32 throw.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            List<string> transList = rh.ScreenLoadingFromReport(_fmData);
            if (transList != null && transList.Count > 2)
            {
                if (transList[2] == "Edit")
                {
                    EditMechanism(transList[0], Convert.ToInt32(transList[1]));
                }
                else if (transList[2] == "View")
                {
                    ViewMechanism(transList[0], Convert.ToInt32(transList[1]));
                    new GarlaRex.Helpers.ReportHelper().HideSaveAndEditTransactionOnView(this);
                }
                else if (transList[2] == "Print")
                {
                    ReprintMechanism(transList[0], Convert.ToInt32(transList[1]));
                }
                else if (transList[2] == "Delete")
                {
                    DeleteMechanism(transList[0], Convert.ToInt32(transList[1]));
                }
            }
        }
        #endregion LoadingProcess

        #region Assigning comboboxes ItemsSource
        /// <summary>
        /// Binds every header and grid combo to its list on the view model. The party lists are
        /// fetched using the branch held in the header at this point, and
        /// comboBranch_SelectionChanged refetches them later when accounts are kept per branch. The
        /// party alias list is loaded and bound only when master aliases are enabled.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.branch, TalleTor.LandevelEnums.MasterType.mst_type);
            comboBranch.ItemsSource = _viewModel.BranchList;

            // ShowOnlyCustomersInSales picks customer accounts instead of all parties. Both groups
            // also include cash, bank and OD accounts.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, TalleTor.LandevelEnums.MasterType.master, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, TalleTor.LandevelEnums.MasterType.master, _viewModel._headerData.Branch);

            if (LoginUserOptions.EnableMasterAlias)
            {
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, TalleTor.LandevelEnums.MasterType.alias, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, TalleTor.LandevelEnums.MasterType.alias, _viewModel._headerData.Branch);
                comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            }
            comboParty.ItemsSource = _viewModel.PartyList;
            // When this screen is built, the contra accounts come from the cash_party_bank type
            // id. The branch handler later reloads them from the PartiesGroup.
            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(TalleTor.LandevelEnums.MstTypeId.cash_party_bank, TalleTor.LandevelEnums.MasterType.master, _viewModel._headerData.Branch);
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboDivision.ItemsSource = _viewModel.DivisionList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource =_viewModel.TransporterList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;

            comboCostCentre.ItemsSource = _viewModel.CostCentresList;

            _viewModel.WSProductList = new List<CommonMstData>();
            _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            comboWSProduct.ItemsSource = _viewModel.WSProductList;



            // The loyalty account list is bound here whether or not loyalty points are enabled.
            _viewModel.LoyalityAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().AccountsGroup, TalleTor.LandevelEnums.MasterType.master, _viewModel._headerData.Branch);
            comboLoyalityAccount.ItemsSource = _viewModel.LoyalityAccountList;
            comboOldGoldAccount.ItemsSource = _viewModel.OldGoldAccountList;

            dgComboColor.ItemsSource = _viewModel.ColorList;
            dgComboSize.ItemsSource = _viewModel.SizeList;

            dgComboRack.ItemsSource = _viewModel.RacksLIst;

           
        }

        void GetStorageBinsList()
        {
             // Bins are loaded only when both branch and location have positive ids; otherwise an
             // empty list is bound. Location is read without a null check, so it must be set
             // before this runs.
             if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                // Only the location id is passed; the branch test above only decides whether the
                // call is made.
                _viewModel.StorageBinList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<PrivoLia.CommonMstData>();
            }
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }
        #endregion
        #region StylePropertySetters

        /// <summary>
        /// Gives each custom combo the master type id that matches its list. dgComboExecutive in
        /// the grid uses the same executive id as the header's comboExecutive.
        /// </summary>
        void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.branch);
            comboParty.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.party);
            comboStorageBin.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.storage_bin);
            comboContraAccount.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.cash_party_bank);

            comboTaxClass.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.tax_class);
            comboPriceList.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.price_list);
            comboLocation.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.branch_location);
            comboVoucherType.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.voucher_type);
            comboExecutive.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.executive);
            comboDivision.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.division);
            comboAgent.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.agent);
            comboTransporter.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.transporter);
            comboCurrency.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.currency);
            comboExchangeRateType.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.exchange_rate_type);
            
            dgComboExecutive.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.executive);

            comboCostCentre.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.cost_centre);
        }


        /// <summary>
        /// Label type ids mix LandevelEnums master type ids with FusilEnums class type ids. The
        /// party label follows the same ShowOnlyCustomersInSales choice that picks the party list.
        /// </summary>
        void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = (int)FusilEnums.MbClassTypeId.Branches;
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                lblParty.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.party);
            else
                lblParty.TypeId = (int)FusilEnums.MbClassTypeId.Parties;
            lblContraAccount.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.cash_party_bank);

            lblTaxClass.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.tax_class);
            lblPriceList.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.price_list);
            lblLocation.TypeId = (int)FusilEnums.MbClassTypeId.SubBranches;
            lblStorageBin.TypeId = (int)FusilEnums.MbClassTypeId.StorageBins;
            lblVoucherType.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.voucher_type);
            lblExecutive.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.executive);
            lblDivision.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.division);
            lblAgent.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.agent);
            lblTransporter.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.transporter);
            lblCurrency.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.currency);
            lblExchangeRateType.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.exchange_rate_type);

            lblRoundoffType.TypeId = (int)FusilEnums.MbClassTypeId.Roundoff;
            lblCostCentre.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.cost_centre);
            lblLoyalityAccount.TypeId = (int)FusilEnums.MbClassTypeId.Accounts;
            lblOldGoldAccount.TypeId = (int)FusilEnums.MbClassTypeId.Accounts;

        }

        #region LoyalityChanges
        /// <summary>
        /// Sends a Data element with the header date in yyyyMMdd form to the
        /// sp_check_point_definition stored procedure and parses the XML it returns. Each child
        /// element overwrites the same fields, so with several rows the last one wins.
        /// ForSaleValue, Points, MinPoints and PointValue must be present; a missing one leaves
        /// Attribute returning null and .Value throws. MaxRedimPoints is optional and keeps its
        /// previous value when absent. An empty or null result leaves the definition unchanged.
        /// </summary>
        void GetCustomerLoyalityPointsDef()
        {
            System.Xml.Linq.XElement xEle =
                new System.Xml.Linq.XElement("Data",
                new System.Xml.Linq.XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd));
            string strData = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.sp_check_point_definition.ToString(), xEle, TalleTor.LandevelEnums.TransType.add_transaction.ToString());
            if (!string.IsNullOrEmpty(strData))
            {
                System.Xml.Linq.XElement xResult = System.Xml.Linq.XElement.Parse(strData);

                foreach (System.Xml.Linq.XElement xResultList in xResult.Elements())
                {
                    _viewModel._loyalityPointsDefData.AmountValue = Convert.ToDecimal(xResultList.Attribute("ForSaleValue").Value);
                    _viewModel._loyalityPointsDefData.Points = Convert.ToDecimal(xResultList.Attribute("Points").Value);
                    _viewModel._loyalityPointsDefData.MinimumPoints = Convert.ToDecimal(xResultList.Attribute("MinPoints").Value);
                    _viewModel._loyalityPointsDefData.PointsValue = Convert.ToDecimal(xResultList.Attribute("PointValue").Value);
                    if (xResultList.Attribute("MaxRedimPoints") != null)
                        _viewModel._loyalityPointsDefData.MaxRedimPoints = Convert.ToDecimal(xResultList.Attribute("MaxRedimPoints").Value);
                }
            }
        }

        #endregion
        /// <summary>
        /// Copies the current header values into their ...ForConfiguration counterparts, so the
        /// screen has a record of the values present right after setup. It runs after
        /// ApplyingScreenConfiguration and the sequence settings, so whatever values those calls
        /// leave in the header are what get copied.
        /// </summary>
        private void ApplyDefaultValues()
        {
            _viewModel._headerData.CurrencyForConfiguration = _viewModel._headerData.Currency;
            _viewModel._headerData.PartyForConfiguration = _viewModel._headerData.Party;
            _viewModel._headerData.BranchForConfiguration = _viewModel._headerData.Branch;
            _viewModel._headerData.LocationForConfiguration = _viewModel._headerData.Location;
            _viewModel._headerData.StorageBinForConfiguration = _viewModel._headerData.StorageBin;
            _viewModel._headerData.NonInventoryForConfiguration = _viewModel._headerData.NonInventory;
            _viewModel._headerData.FPHForConfiguration = _viewModel._headerData.FPH;
            _viewModel._headerData.TaxClassForConfiguration = _viewModel._headerData.TaxClass;
            _viewModel._headerData.AgentForConfiguration = _viewModel._headerData.Agent;
            
        }
        #endregion

    }
}
