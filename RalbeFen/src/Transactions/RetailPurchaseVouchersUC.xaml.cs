/*
 * Builds and runs a retail purchase voucher entry screen. PrepareConstructorObjects reads _fmData
 * and _transId, creates the helpers and a PurchaseVouchersViewModel, binds the header, body,
 * footer and calculation panels to it and fills the combo boxes. It then applies the role's screen
 * configuration, wires the grid and combo events, and collapses each action panel whose permission
 * flag is zero. The branch, party, executive and location handlers keep dependent lists and body
 * rows in step with the header; the branch and party handlers also drop pending body rows. On
 * Loaded the control shows the voucher series, sets focus and may open a voucher for edit, reprint
 * or delete when a report asks for it.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using RalbeFen.Helpers;
using GarlaRex.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Transactions
{
    public partial class RetailPurchaseVouchersUC : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Order matters: the helpers must exist before AssignComboBoxesItemsSource and
        /// ApplyingScreenConfiguration use ch and lh, and _viewModel must exist before
        /// AssignDataContexts binds to it. The combo ItemsSource values are assigned before the
        /// SelectionChanged handlers are attached, so selection changes caused by that first fill
        /// never reach those handlers.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            abh = new AccountBarcodeHelper();
            sh = new SequenceHelper();
            lh = new ListHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();

            // The menu item id and the transaction id both come from fields set before this runs,
            // and the view model is built from them.
            _menuItemId = _fmData.MenuItemId;

            _viewModel = new PurchaseVouchersViewModel(_menuItemId, _transId);
            userRequiredBodyDict = new Dictionary<string, string>();
            msh =  new MSGHelper();
            sbConfigList = new List<SplitableBarcodeConfigurationData>();
            constructorOpen = true;
            AssignDataContexts();
            // LoadingRow numbers each row header, and PreviewKeyDown handles row deletion with the
            // Delete key.
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            dgBody.PreviewKeyDown += new KeyEventHandler(dgBody_PreviewKeyDown);

            AssignComboBoxesItemsSource();
            // The voucher display panel shares the header object, so the LastVNo assigned below
            // belongs to the same data the panel is bound to.
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            // Combines the last voucher series and number from _fmData into one display value,
            // which LoadingProcess later passes to VoucherSeriesDisplay.
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            // Runs after the data contexts and combo TypeIds are set, because it hands those bound
            // data objects and panels to the configuration helper.
            ApplyingScreenConfiguration();
            // Body and footer column sequence settings are applied after the screen configuration
            // has shaped both grids.
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);

            comboBranch.SelectionChanged += new SelectionChangedEventHandler(comboBranch_SelectionChanged);
            comboParty.SelectionChanged += new SelectionChangedEventHandler(comboParty_SelectionChanged);
            comboExecutive.SelectionChanged += new SelectionChangedEventHandler(comboExecutive_SelectionChanged);
            comboLocation.SelectionChanged += new SelectionChangedEventHandler(comboLocation_SelectionChanged);
            dgBody.ColumnReordering += new EventHandler<DataGridColumnReorderingEventArgs>(dgBody_ColumnReordering);
            Loaded += RetailPurchaseVouchersUC_Loaded;

            // Each permission flag that equals 0 collapses its panel; any other value leaves the
            // panel as the XAML defines it.
            if (_fmData.CanSave == 0)
            {
                spSave.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (_fmData.CanEdit == 0)
            {
                spEditTransaction.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (_fmData.CanPrintDesign == 0)
            {
                spPrintDesign.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (_fmData.CanPrint == 0)
            {
                spPrint.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (_fmData.CanReprint == 0)
            {
                spRePrint.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (_fmData.CanConfiguration == 0)
            {
                spConfiguration.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (_fmData.CanDelete == 0)
            {
                spDelete.Visibility = System.Windows.Visibility.Collapsed;
            }
            // Two login user options set header defaults: inclusive pricing on, and the transit
            // bin flag stored as the integer 1.
            if (LoginUserOptions.InclusiveInPurchase)
            {
                _viewModel._headerData.Inclusive = true;
            }
            if(LoginUserOptions.DisableTransitBinFunctionality)
            {
                _viewModel._headerData.IsTBDisable = 1;
            }
        }

        /// <summary>
        /// This constructor only loads the XAML and assigns label TypeIds. It does not call
        /// PrepareConstructorObjects, so no view model, helpers or event wiring exist on this path,
        /// and members that use _viewModel or ch are not ready.
        /// </summary>
        public RetailPurchaseVouchersUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        /// <summary>
        /// Binds every panel and grid to the view model's objects. The body collection is cleared
        /// after binding, so the grid starts with no rows.
        /// </summary>
        private void AssignDataContexts()
        {

            wpHeader.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            wpSummary.DataContext = _viewModel._footerData;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            wpCalculation.DataContext = _viewModel._barcodePrpertiesData;
            _viewModel._bodyDataSource.Clear();
        }

        /// <summary>
        /// The party list depends on ShowOnlySuppliersInPurchase and the contra account list on
        /// EnableIntegratedInventory; both are filtered by whatever branch the header holds at this
        /// moment. comboBranch_SelectionChanged repeats the same choices when a branch is picked
        /// and branch-wise accounts are enabled. The voucher type, executive, currency, agent and
        /// transporter combos are bound to lists the view model already holds; they are not loaded
        /// here.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = _viewModel.lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.LocationBranch, TalleTor.LandevelEnums.MasterType.Branches);
            comboBranch.ItemsSource = _viewModel.BranchList;
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, TalleTor.LandevelEnums.MasterType.Masters, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, TalleTor.LandevelEnums.MasterType.Masters, _viewModel._headerData.Branch);
            comboParty.ItemsSource = _viewModel.PartyList;
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, TalleTor.LandevelEnums.MasterType.Masters, _viewModel._headerData.Branch);
            }
            else
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(TalleTor.LandevelEnums.MstTypeId.PurchaseAccount, TalleTor.LandevelEnums.MasterType.Masters, _viewModel._headerData.Branch);
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            _viewModel.TaxClassList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.TaxClass);
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            _viewModel.PriceListList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.PriceList);
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            // The barcode policy list is only stored on the view model; no combo in this method is
            // bound to it.
            _viewModel.BarCodePolicyList = new MstHelper().GetBarcodePolicyList();
            // Like the branch list, the WS product list is limited to the first 50 masters the
            // helper returns.
            _viewModel.WSProductList = lh.GetTop50MastersFromDataBase(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.WSProduct), TalleTor.LandevelEnums.MasterType.Masters);
            comboWSProduct.ItemsSource = _viewModel.WSProductList;
        }

        /// <summary>
        /// Gives each custom combo box the MstTypeId that matches the master list it shows.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            this.comboBranch.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.LocationBranch);
            this.comboParty.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Party);
            this.comboContraAccount.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PurchaseAccount);
            this.comboStorageBin.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StorageBin);
            this.comboTaxClass.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TaxClass);
            this.comboLocation.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.LocationBranchLocation);
            this.comboVoucherType.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.VoucherTypePrice);
            this.comboExecutive.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExecutiveSettlementBy);
            this.comboAgent.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Agent);
            this.comboTransporter.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Transporter);
            this.comboCurrency.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Currency);
            this.comboWSProduct.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.WSProduct);
        }

        /// <summary>
        /// The label TypeIds mirror the combo ones, but some are numeric literals rather than enum
        /// values. The party label's id follows ShowOnlySuppliersInPurchase, the same flag that
        /// picks the party list.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            this.lblBranch.TypeId = 7;
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                this.lblParty.TypeId = 23;
            else
                this.lblParty.TypeId = 5;
            this.lblStorageBin.TypeId = 9;
            this.lblContraAccount.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PurchaseAccount);
            this.lblTaxClass.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TaxClass);
            this.lblLocation.TypeId = 8;
            this.lblVoucherType.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.VoucherTypePrice);
            this.lblExecutive.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExecutiveSettlementBy);
            this.lblAgent.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Agent);
            this.lblTransporter.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Transporter);
            this.lblCurrency.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Currency);
            this.lblWSProduct.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.WSProduct);
        }

        /// <summary>
        /// Loads the configuration element for this menu item and the logged-in role. A null
        /// element or one with no child elements sends every panel through the helper with an empty
        /// list, and the body with a null node.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement screenConfigurationElement = ch.GetScreenConfigurationData(_fmData.MenuItemId, TalleTor.Constants.LoginUserSession._userRoleId);
            if (screenConfigurationElement != null && screenConfigurationElement.Attribute("SendSMS") != null)
            {
                // The attribute text is parsed as an integer and then turned into a bool, so "0"
                // gives false and any other integer gives true. Non-numeric text makes
                // Convert.ToInt32 throw a FormatException.
                sendSMS = Convert.ToBoolean(Convert.ToInt32(screenConfigurationElement.Attribute("SendSMS").Value));
            }
            if (screenConfigurationElement != null && screenConfigurationElement.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(screenConfigurationElement.Attribute("SendEmail").Value));
            }
            if (screenConfigurationElement != null && screenConfigurationElement.HasElements)
            {
                // Only child nodes named Header or Body are used; any other name is skipped. If
                // there is no Header node, the header panels are never passed to the helper.
                foreach (XElement screenConfigurationElementSubNode in screenConfigurationElement.Elements())
                {
                    if (screenConfigurationElementSubNode.Name.ToString() == "Header")
                    {
                        // The same Header field list is applied to every panel. The calculation,
                        // editable and non-editable panels all bind to the barcode properties
                        // data, and the buttons panel gets no data object.
                        List<XElement> screenConfigurationElementSubNodeList = screenConfigurationElementSubNode.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(screenConfigurationElementSubNodeList, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(screenConfigurationElementSubNodeList, _viewModel._barcodePrpertiesData, wpCalculation);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(screenConfigurationElementSubNodeList, _viewModel._barcodePrpertiesData, wpEditable);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(screenConfigurationElementSubNodeList, _viewModel._barcodePrpertiesData, wpNonEditable);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(screenConfigurationElementSubNodeList, _viewModel._footerData, wpSummary);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(screenConfigurationElementSubNodeList, null, wpButtons);
                        ch.GetTopFieldsConfiguraion(screenConfigurationElementSubNodeList, wpVoucherDisplay);
                        // Each child of wpHeader and wpButtons must be a StackPanel, because the
                        // foreach casts every child. Height != 0 also counts panels whose Height
                        // is left at WPF's default NaN (auto), since NaN never equals 0.
                        int visibleColumnCount = 0;
                        // The five panels are hidden before counting so they never add to
                        // visibleColumnCount, whatever the configuration said.
                        HideHeaderFeilds();
                        foreach (StackPanel sp in wpHeader.Children)
                        {
                            if (sp.Visibility == Visibility.Visible && sp.Height != 0)
                            {
                                visibleColumnCount++;
                            }
                        }
                        SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);
                        visibleColumnCount = 0;
                        foreach (StackPanel sp in wpButtons.Children)
                        {
                            if (sp.Visibility == Visibility.Visible && sp.Height != 0)
                            {
                                visibleColumnCount++;
                            }
                        }
                        // The button count is passed on its own;
                        // SalesScreenConfigurationAdjustmentProcessForButtons also reads the
                        // visible summary count itself.
                        SalesScreenConfigurationAdjustmentProcessForButtons(visibleColumnCount);
                    }
                    else if (screenConfigurationElementSubNode.Name.ToString() == "Body")
                    {
                        // userRequiredBodyDict is passed by ref, so the helper may fill it or
                        // replace it with another instance.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, null, screenConfigurationElementSubNode, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                // This path does not count visible panels or call GetTopFieldsConfiguraion, so
                // neither panel's MaxHeight is changed here.
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._barcodePrpertiesData, wpCalculation);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._barcodePrpertiesData, wpEditable);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._barcodePrpertiesData, wpNonEditable);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._footerData, wpSummary);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), null, wpButtons);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, null, null, ref userRequiredBodyDict);
                HideHeaderFeilds();
            }
        }

        /// <summary>
        /// Collapses five header panels. It runs after configuration is applied in both branches,
        /// so configuration cannot make them visible.
        /// </summary>
        private void HideHeaderFeilds()
        {
            spCurrency.Visibility = System.Windows.Visibility.Collapsed;
            spExecutive.Visibility = System.Windows.Visibility.Collapsed;
            spVoucherType.Visibility = System.Windows.Visibility.Collapsed;
            spAgent.Visibility = System.Windows.Visibility.Collapsed;
            spTransporter.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// The count ranges do not overlap, so at most one MaxHeight applies, and each range also
        /// has a limit on visible summary items. Example: 14 visible buttons with 5 visible summary
        /// items matches the 13–15 range (limit under 6) and sets 180. With 6 summary items nothing
        /// matches and MaxHeight stays as it was. Nine or fewer buttons never change it.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcessForButtons(int visibleColumnCount)
        {
            int summeryHSCount = SummeryHSCount();
            if (visibleColumnCount > 18 && summeryHSCount < 7)
            {
                wpButtons.MaxHeight = 250;
            }
            if (visibleColumnCount > 15 && visibleColumnCount < 19 && summeryHSCount < 7)
            {
                wpButtons.MaxHeight = 220;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 16 && summeryHSCount < 6)
            {
                wpButtons.MaxHeight = 180;
            }
            if (visibleColumnCount > 9 && visibleColumnCount < 13 && summeryHSCount < 5)
            {
                wpButtons.MaxHeight = 150;
            }
        }

        /// <summary>
        /// Traced by count: 10–12 visible panels give 150, 13–15 give 180, and 16 or more end at
        /// 150 because the later checks overwrite earlier ones. For example, 40 panels are set to
        /// 250 by the first check and then to 150 by the second. Nine or fewer leave MaxHeight
        /// unchanged.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 33)
            {
                this.wpHeader.MaxHeight = 250;
            }
            if (visibleColumnCount > 18)
            {
                this.wpHeader.MaxHeight = 150;
            }
            if (visibleColumnCount > 15 && visibleColumnCount < 19)
            {
                this.wpHeader.MaxHeight = 150;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 16)
            {
                this.wpHeader.MaxHeight = 180;
            }
            if (visibleColumnCount > 9 && visibleColumnCount < 13)
            {
                this.wpHeader.MaxHeight = 150;
            }
        }

        /// <summary>
        /// Counts every visible child of wpSummary. Unlike the header and button counts, it does
        /// not check height and accepts any UIElement.
        /// </summary>
        private int SummeryHSCount()
        {
            int count = 0;
            foreach (UIElement ui in wpSummary.Children)
            {
                if (ui.Visibility == System.Windows.Visibility.Visible)
                {
                    count++;
                }
            }
            return count;
        }

        void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Records where the dragged column sat before the reorder, so ChangingDisplayIndex can
            // find the footer column in the same position.
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        /// <summary>
        /// Moves the footer column found at the recorded body position to newDisplayIndex.
        /// ColumnFromDisplayIndex throws ArgumentOutOfRangeException if currentDisplayIndex is
        /// outside the footer's column range.
        /// </summary>
        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            DataGridColumn dc = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            dc.DisplayIndex = newDisplayIndex;
        }

        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1", and the row at index 4 shows
            // "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Delete in full-row mode (row header selected) removes the current row only after the
        /// user confirms, and only when more than one row exists, so the last remaining row can't
        /// be deleted this way. Delete in cell mode is passed to the grid helper's last-cell
        /// handling. Every key, Delete or not, ends with the selection unit reset to
        /// CellOrRowHeader.
        /// </summary>
        void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    var selectedIndex = dgBody.CurrentCell;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        var currentRowItem = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                        if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Okay, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(currentRowItem);
                            // Row headers are set only when rows load, so they are renumbered here
                            // and the footer totals are recalculated after the removal.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Okay, "Row deleted successfully.");
                        }
                    }
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    var currentRowItem = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Pending rows are dropped first. Locations are then reloaded for a positive branch id, or
        /// set to an empty list when no branch is chosen, and storage bins are refreshed. With
        /// EnableBranchWiseFinancialAccounts, the party and contra lists are reloaded for the new
        /// branch using the same flags as AssignComboBoxesItemsSource.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            comboLocation.ItemsSource = _viewModel.LocationList;
            GetStorageBinsList();
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, TalleTor.LandevelEnums.MasterType.Masters, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, TalleTor.LandevelEnums.MasterType.Masters, _viewModel._headerData.Branch);
                comboParty.ItemsSource = _viewModel.PartyList;
                if (LoginUserOptions.EnableIntegratedInventory)
                    _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, TalleTor.LandevelEnums.MasterType.Masters, _viewModel._headerData.Branch);
                else
                    _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(TalleTor.LandevelEnums.MstTypeId.PurchaseAccount, TalleTor.LandevelEnums.MasterType.Masters, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }
        }

        /// <summary>
        /// Bins are loaded only when both branch and location have positive ids; otherwise the
        /// combo gets an empty list. The bins are fetched by location id alone.
        /// </summary>
        private void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        /// <summary>
        /// With two or more rows, the body is rebuilt from only the rows whose PendingTypeId is 0;
        /// for example, rows with 0, 3 and 0 leave two rows. Because this creates a new collection,
        /// the grid must be re-pointed at it. With zero or one row the collection is kept as it is,
        /// and the footer is recalculated either way.
        /// </summary>
        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            if (_viewModel._bodyDataSource.Count > 1)
            {
                _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<PurchaseVouchersBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());
                dgBody.ItemsSource = _viewModel._bodyDataSource;
            }
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Only with EnablePartyWiseTaxClassesInPurchase and a party whose id is positive: the
        /// party's preferred tax class is selected if TaxClassList has that id. Otherwise the
        /// header falls back to TaxClassForConfiguration. A null or zero-id party leaves TaxClass
        /// unchanged.
        /// </summary>
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
            if (LoginUserOptions.EnablePartyWiseTaxClassesInPurchase)
            {
                if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
                {
                    AccountPreferencesData accountPreferencesdata = new MasterPropertiesHelper().GetMstAccountPreferencesDataByGivenId(_viewModel._headerData.Party.Id);
                    if (accountPreferencesdata != null && accountPreferencesdata.TaxClass != null && accountPreferencesdata.TaxClass.Id > 0)
                    {
                        List<CommonMstData> taxClassList = _viewModel.TaxClassList.Where(x => x.Id.Equals(accountPreferencesdata.TaxClass.Id)).ToList();
                        if (taxClassList != null && taxClassList.Count > 0)
                        {
                            _viewModel._headerData.TaxClass = taxClassList[0];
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

        /// <summary>
        /// A chosen executive is copied to every body row. Clearing the selection leaves the rows'
        /// executives as they were.
        /// </summary>
        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (var x in _viewModel._bodyDataSource)
                {
                    x.Executive = _viewModel._headerData.Executive;
                }
            }
        }

        /// <summary>
        /// A chosen location is copied to every body row. Otherwise the ItemsSource is reset to
        /// null and then back to the location list, which rebinds the combo. Storage bins are
        /// refreshed in both cases.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                foreach (var x in _viewModel._bodyDataSource)
                {
                    x.Location = _viewModel._headerData.Location;
                }
            }
            else
            {
                comboLocation.ItemsSource = null;
                comboLocation.ItemsSource = _viewModel.LocationList;
            }
            GetStorageBinsList();
        }

        /// <summary>
        /// Loaded can fire more than once in WPF, so LoadingProcess must tolerate repeated calls.
        /// </summary>
        void RetailPurchaseVouchersUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }

        /// <summary>
        /// Focus goes to the header first, then to the product combo of the last body row (index
        /// Count - 1) when any rows exist.
        /// </summary>
        private void LoadingProcess()
        {
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.ControlFocusApplying(wpHeader);
            ch.TransactionsUCComboBoxFocusAfterMasterCreation();
            int rowIndex = _viewModel._bodyDataSource.Count;
            if (rowIndex > 0)
                ch.TransactionsUCProductComboBoxFocusAfterMasterCreation(dgBody, rowIndex - 1);
            // The session flag asks for an edit opened from a report. The local
            // editTransactionFromReport field ensures it runs only once per control, even if
            // Loaded fires again.
            if (TalleTor.Constants.LoginUserSession.editTransactionFromReport && !editTransactionFromReport)
            {
                DoEditMechanism(TalleTor.Constants.LoginUserSession.voucherSeries, TalleTor.Constants.LoginUserSession.voucherNo);
                ch.ControlFocusApplying(wpHeader);
                editTransactionFromReport = true;
            }
            ScreenLoadingFromReport();
        }

        /// <summary>
        /// The report helper's list needs at least three entries: [0] the voucher series, [1] the
        /// voucher number, parsed with Convert.ToInt32 (which throws on non-numeric text), and [2]
        /// the action. Only "Edit", "Print" and "Delete" act; any other action, or a shorter list,
        /// does nothing.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            ReportHelper rh = new ReportHelper();
            List<string> loadingFromReportDataList = rh.ScreenLoadingFromReport(_fmData);
            if (loadingFromReportDataList != null && loadingFromReportDataList.Count > 2)
            {
                if (loadingFromReportDataList[2] == "Edit")
                {
                    EditMechanism(loadingFromReportDataList[0], Convert.ToInt32(loadingFromReportDataList[1]));
                }
                else if (loadingFromReportDataList[2] == "Print")
                {
                    ReprintMechanism(loadingFromReportDataList[0], Convert.ToInt32(loadingFromReportDataList[1]));
                }
                else if (loadingFromReportDataList[2] == "Delete")
                {
                    DeleteMechanism(loadingFromReportDataList[0], Convert.ToInt32(loadingFromReportDataList[1]));
                }
            }
        }
    }
}
