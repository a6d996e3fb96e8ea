/*
 * Code-behind for a WPF control where jewellery sales invoices are entered, bound to a
 * JewellerySalesInvoicesViewModel whose header, body and footer data back the on-screen panels and
 * grids. The run-time constructor builds the view model and helper objects. It then fills the
 * combo boxes, attaches event handlers, applies the role's screen configuration and column
 * sequencing, and records the resulting header values as defaults. Editing a body row recalculates
 * the footer totals and adds a blank row once every row is complete, and Delete on a full-row
 * selection removes a row after confirmation. Reordering a body column is copied onto the footer
 * grid through currentDisplayIndex and StopDisplayIndexChanging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.JewelleryModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using RalbeFen.Jewellery;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySalesInvoicesUC.xaml
    /// </summary>
    public partial class JewellerySalesInvoicesUC : UserControl, ITransaction
    {
        #region Initialization

        bool editMode = false;
        private bool isPartyAlias = false, isParty = false;
        private string _voucherSeries = string.Empty;
        string editedVoucherSeries = string.Empty;

        /// <summary>
        /// Guard for the footer column mirroring; it is set after a mirrored move and cleared again
        /// whenever currentDisplayIndex is back at -1.
        /// </summary>
        private bool StopDisplayIndexChanging = false;
        /// <summary>
        /// Display index of the body column being dragged, captured in dgBody_ColumnReordering; -1
        /// means no reorder is waiting to be copied to the footer.
        /// </summary>
        private Int32 currentDisplayIndex = -1;
        bool ordersDataFilled = false;
        string text = string.Empty;
        bool constructorOpen = false;
        bool sendSMS = false, sendEmail = false;
        decimal editedFooterBalance = 0;
        private bool IsShortCtrlKeyDown = false, IsAltKeyDown = false, IsDuplicateSMWindow = false;
        int ImportInvoiceCount = 0;
        public bool isReposting = false;

        //Purchase and Sales Authorizations
        private bool isAuthorize = false;
        private decimal AuthBillValue = 0;

        #endregion

        /// <summary>
        /// Run-time constructor: all view-model, helper and binding setup happens in
        /// PrepareConstructorObjects.
        /// </summary>
        public JewellerySalesInvoicesUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        /// <summary>
        /// Configuration-only constructor: it builds no view model or helpers and only maps master
        /// type ids onto the custom labels, so none of the transaction handlers are wired.
        /// </summary>
        public JewellerySalesInvoicesUC(bool forConfiguration)
        {
            InitializeComponent();

            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        #region Founctions

        /// <summary>
        /// Runs LoadingProcess on every Loaded event, and WPF can raise Loaded again when the
        /// control is re-added to the visual tree.
        /// </summary>
        private void JewellerySalesInvoicesUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }

        private bool editTransactionFromReport = false;
        private List<StoneDeatilsData> stoneDatalist = new List<StoneDeatilsData>();
        bool atEditMode;

        /// <summary>
        /// The order of steps matters: the view model must exist before any DataContext or
        /// ItemsSource refers to its data, and the defaults are captured only after configuration
        /// and column sequencing have run.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            _viewModel = new JewellerySalesInvoicesViewModel(_fmData, _transId);

            #region Initializations

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            rh = new ReportHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            abh = new AccountBarcodeHelper();
            msh = new MSGHelper();
            sh = new SequenceHelper();

            checkWithDBConfigList = new List<XElement>();
            sbConfigList = new List<SplitableBarcodeConfigurationData>();

            // Marks that constructor setup has run.
            constructorOpen = true;

            userRequiredBodyDict = new Dictionary<string, string>();

            #endregion

            #region Assigning DataContexts..

            wpHeader.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            wpSummary.DataContext = _viewModel._footerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            wpSerialNo.DataContext = _viewModel._headerData;

            // Shows the previous voucher as series plus number, both taken from the menu item
            // data.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            #endregion

            AssignComboBoxesItemsSource();

            //Events
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            // These selection handlers are attached only after AssignComboBoxesItemsSource, so any
            // selection change raised while the lists are first filled happens before they exist.
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboPriceList.SelectionChanged += comboPriceList_SelectionChanged;
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;
            comboParty.LostFocus += comboParty_LostFocus;
            txtLCardNo.LostFocus += txtLCardNo_LostFocus;
            txtMobileNo.LostFocus += txtMobileNo_LostFocus;
            txtMobileNo.KeyDown += txtMobileNo_KeyDown;

            // Currency is set here, but comboCurrency's handler is only attached further down, so
            // this assignment does not trigger the pending-data clearing.
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();

            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();

            ApplyingScreenConfiguration();

            // Header fields and body and footer columns are reordered per the menu item's sequence
            // after the configuration has set their visibility.
            sh.SequenceWiseHeaderSettingProcess(_fmData, wpHeader);
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);

            // Snapshots the header values present at this point as the *ForConfiguration defaults.
            ApplyDefaultValues();

            sbConfigList = abh.GetSplitableBarcodeConfigurationDataList();

            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;
            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;
            Loaded += JewellerySalesInvoicesUC_Loaded;

            if (LoginUserOptions.InclusiveInSales)
            {
                _viewModel._headerData.Inclusive = true;
            }

            // Replaces LoyalityAccountList with the top-50 accounts list after the combo has
            // already been given the earlier list, and then reads the customer's loyalty point
            // definition.
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                _viewModel.LoyalityAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Account);
                GetCustomerLoyalityPointsDef();
            }

            EnableOrDisableControls();

            // Date and currency handlers are attached last, so the default values set above cannot
            // clear pending data during construction.
            comboCurrency.SelectionChanged += comboCurrency_SelectionChanged;
            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;

            ih = new ImportHelper();

            if (LoginUserOptions.EnableMasterAlias)
            {
                // The alias selection handler is attached only when master aliases are enabled;
                // otherwise alias selection changes go unhandled.
                comboPartyAlias.SelectionChanged += comboPartyAlias_SelectionChanged;
            }

            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;

            if (LoginUserOptions.AdjustSalesOrderValue)
            {
                DoJewellerySalesOrderBillsAdjustmentProcess();
            }

            _viewModel._headerData.UserName = LoginUserSession._userName;

            DisableGSTName();

            // Authorization is checked after every default and option above has been applied.
            CheckForAuthorization();
        }

        /// <summary>
        /// Treats a zero exchange rate as 1, so the header never keeps 0 once the box loses focus.
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        /// <summary>
        /// Changing the date runs the same pending-data clearing used when the branch or party
        /// changes.
        /// </summary>
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }

        void comboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }

        /// <summary>
        /// Reloads the product combo only when products are restricted per price list and a price
        /// list is actually selected.
        /// </summary>
        void comboPriceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
                LoadedForWSProductComboBox();
        }

        /// <summary>
        /// Refreshes the party balance from the loyalty card number each time the party box loses
        /// focus.
        /// </summary>
        private void comboParty_LostFocus(object sender, RoutedEventArgs e)
        {
            _viewModel.SetPartyBalanceByLCardNo();
        }

        /// <summary>
        /// Copies a body column move onto the footer. Example: a column dragged from index 2 to 5
        /// sets currentDisplayIndex to 2, and the first change event moves footer column 2 to 5.
        /// currentDisplayIndex is then reset to -1, so the change events for the shifted columns
        /// are ignored.
        /// </summary>
        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);

                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }

            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;

        }

        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            // The footer is looked up by the body column's old display index, which assumes both
            // grids share one column layout; ColumnFromDisplayIndex throws
            // ArgumentOutOfRangeException when the index is outside the footer's columns.
            var fromColumn = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            fromColumn.DisplayIndex = newDisplayIndex;
        }

        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Captures the position before the move, because ColumnDisplayIndexChanged only
            // reports the new index.
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            BodyPreviewKeyDownEventProcess(sender, e);
        }

        /// <summary>
        /// Delete with FullRow selection, which arises when a row header is selected, removes that
        /// row after a Yes answer. Other Delete presses go to the shared last-cell key helper.
        /// </summary>
        void BodyPreviewKeyDownEventProcess(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    var currentRow = dgBody.CurrentCell;

                    // Deletion happens only while more than one row exists, so the grid always
                    // keeps at least one row.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        var deleteRow = dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData;

                        if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(deleteRow);

                            // Row headers are set only in LoadingRow, so the remaining rows are
                            // renumbered explicitly after a removal.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);

                            // Footer totals are recomputed from the rows that remain.
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                        }

                    }

                    // Selection returns to cell mode whether or not a row was deleted.
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    var currentRow = dgBody.CurrentCell.Item as JewellerySalesInvoicesBodyData;

                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);

                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            // Runs for every key, so the full-row mode only lasts until the next key press in the
            // grid.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Footer totals are updated before deciding on a new row, so they always include the row
        /// that just ended editing. The duplicate-product check then runs again whether or not a
        /// row was added.
        /// </summary>
        void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            _viewModel.UpdateFooterData();

            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();

                // Focus moves to the new row only when real event args are passed; a null argument
                // adds the row without moving focus.
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }

            _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
        }

        /// <summary>
        /// Returns false as soon as any row lacks a product id above 0, a quantity above 0 or a
        /// gold value above 0. A new row therefore appears only when every row, the last one
        /// included, is complete. Example: rows with Qty 2 and Qty 0 return false. An empty
        /// collection also returns false.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool canAddRow = false;

            foreach (JewellerySalesInvoicesBodyData drv in _viewModel._bodyDataSource)
            {
                if (drv.Product.Id > 0 && drv.Qty > 0 && drv.Gold > 0)
                {
                    // Product master data is read for each complete row to decide which barcode
                    // rules apply.
                    MstBaseUnitData productData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(drv.Product.Id);

                    // Each branch of this option-dependent barcode block sets canAddRow to true,
                    // so a complete row always counts as addable here.
                    if (LoginUserOptions.EnableRMA == true && (LoginUserOptions.EnableRowWiseMultipleBarcodes == true || LoginUserOptions.EnableRowWiseSingleBarcode) &&
                        _viewModel.bvh.ValidationForAllBarcodeTypes(productData.IsSerialNoProduct) == true)
                    {
                        //Check For If Serial Barcode and Manual Barcode and barcode is enabled.

                        if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(productData.IsSerialNoProduct) == true && drv.IsUnique.Equals(1))
                        {
                            canAddRow = true;
                        }
                        else
                        {
                            canAddRow = true;
                        }
                    }
                    else
                    {
                        canAddRow = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            // Even when every row is complete, the duplicate-product check has the final say.
            if (canAddRow)
                canAddRow = _viewModel.DoNotAllowDuplicateProductsInJewellerySales();

            return canAddRow;
        }

        /// <summary>
        /// Reads the configuration for this menu item and user role. SendSMS and SendEmail are
        /// stored as integers, so "1" becomes true and "0" false, and a non-numeric value makes
        /// Convert.ToInt32 throw. Header and Body child elements drive the header panels and the
        /// grid columns; with no child elements, the same setup runs with an empty list or null.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement itemConfig = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (itemConfig != null && itemConfig.Attribute("SendSMS") != null)
            {
                sendSMS = Convert.ToBoolean(Convert.ToInt32(itemConfig.Attribute("SendSMS").Value));
            }
            if (itemConfig != null && itemConfig.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(itemConfig.Attribute("SendEmail").Value));
            }
            if (itemConfig != null && itemConfig.HasElements)
            {
                foreach (XElement xe in itemConfig.Elements())
                {
                    if (xe.Name.ToString() == "Header")
                    {
                        // This local list shadows the field of the same name, so the field stays
                        // the empty list created in the constructor.
                        List<XElement> checkWithDBConfigList = xe.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(checkWithDBConfigList, _viewModel._footerData, wpSummary);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(checkWithDBConfigList, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(checkWithDBConfigList, _viewModel._headerData, wpSerialNo);
                        ch.GetTopFieldsConfiguraion(checkWithDBConfigList, wpVoucherDisplay);

                        int vc = 0;

                        // Every header child is cast to StackPanel; a child of any other type
                        // would throw InvalidCastException. Panels with an automatic (NaN) Height
                        // still count, because NaN is not equal to 0.
                        foreach (StackPanel sp in wpHeader.Children)
                        {
                            if (sp.Visibility == Visibility.Visible && sp.Height != 0)
                            {
                                vc += 1;
                            }
                        }

                        SalesScreenConfigurationAdjustmentProcess(vc);
                    }
                    else if (xe.Name.ToString() == "Body")
                    {
                        // Body configuration also fills userRequiredBodyDict through the ref
                        // parameter.
                        ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, xe, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._footerData, wpSummary);
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._headerData, wpSerialNo);
                ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
        }

        /// <summary>
        /// Caps the header height by the number of visible header fields, but only when the summary
        /// shows few enough fields. Above 18 fields gives 250; 16 to 18 gives 220; 13 to 15 gives
        /// 180; 10 to 12 gives 150. Example: 14 header fields with 5 summary fields gives 180, but
        /// with 6 summary fields MaxHeight is left unchanged.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            var summeryHSCount = SummeryHSCount();

            if (visibleColumnCount > 18 && summeryHSCount < 7)
            {
                wpHeader.MaxHeight = 250;
            }
            if ((visibleColumnCount > 15 && visibleColumnCount < 19) && summeryHSCount < 7)
            {
                wpHeader.MaxHeight = 220;
            }
            if ((visibleColumnCount > 12 && visibleColumnCount < 16) && summeryHSCount < 6)
            {
                wpHeader.MaxHeight = 180;
            }
            if ((visibleColumnCount > 9 && visibleColumnCount < 13) && summeryHSCount < 5)
            {
                wpHeader.MaxHeight = 150;
            }
        }

        /// <summary>
        /// Counts visible summary panels; unlike the header count, height is not checked.
        /// </summary>
        private int SummeryHSCount()
        {
            int vc = 0;

            foreach
              (StackPanel sp in wpSummary.Children)
            {
                if (sp.Visibility == Visibility.Visible)
                {
                    vc += 1;
                }
            }
            return vc;
        }

        /// <summary>
        /// Party and alias lists are filtered by the header branch current at this point, and by
        /// whether only customers or all parties are allowed, each list including cash, bank and
        /// overdraft accounts.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Masters);
            comboBranch.ItemsSource = _viewModel.BranchList;

            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
            }
            else
            {
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
            }

            if (LoginUserOptions.EnableMasterAlias)
            {
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.AccountAlias, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.AccountAlias, _viewModel._headerData.Branch);

                comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            }
            comboParty.ItemsSource = _viewModel.PartyList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;

            comboExecutive.ItemsSource = _viewModel.ExecutiveList;

            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;

            comboDivision.ItemsSource = _viewModel.DivisionList;

            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;

            {
                if (LoginUserOptions.EnableCustomerWiseStores)
                {
                    // With customer-wise stores the agent list starts empty before it is bound.
                    _viewModel.AgentList.Clear();
                }
                comboAgent.ItemsSource = _viewModel.AgentList;
            }

            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;

            // The serial-number product list is rebuilt only with RMA enabled, and it follows the
            // selected price list when price-list-wise products are on; otherwise the combo gets
            // whatever WSProductList already holds.
            if (LoginUserOptions.EnableRMA)
            {
                _viewModel.WSProductList = new List<CommonMstData>();

                if (LoginUserOptions.EnablePriceListWiseProducts)
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListBaedOnPriceListInCommonMstFormat(false, _viewModel._headerData.PriceList);
                else
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            }
            comboWSProduct.ItemsSource = _viewModel.WSProductList;

            comboCostCentre.ItemsSource = _viewModel.CostCentresList;

            _viewModel.CashBillAccountsList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashBankODAccountsGroup, MasterType.Account);
            comboCashBillAccount.ItemsSource = _viewModel.CashBillAccountsList;

            _viewModel.LoyalityAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().AccountsGroup, MasterType.Account, _viewModel._headerData.Branch);
            comboLoyalityAccount.ItemsSource = _viewModel.LoyalityAccountList;
            comboOldGoldAccount.ItemsSource = _viewModel.OldGoldAccountList;

            dgComboColor.ItemsSource = _viewModel.ColorList;
            dgComboSize.ItemsSource = _viewModel.SizeList;
            dgComboRack.ItemsSource = _viewModel.RacksLIst;
        }

        /// <summary>
        /// TypeId tells each custom combo which master type to open from the combo.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.Branch);
            comboParty.TypeId = Convert.ToInt32(MstTypeId.Account);
            comboContraAccount.TypeId = Convert.ToInt32(MstTypeId.VoucherMethod);
            comboCashBillAccount.TypeId = 6;
            comboStorageBin.TypeId = Convert.ToInt32(MstTypeId.StorageBin);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.Location);
            comboVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.Employee);
            comboDivision.TypeId = Convert.ToInt32(MstTypeId.Division);
            comboAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            comboTransporter.TypeId = Convert.ToInt32(MstTypeId.Agency);
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            dgComboExecutive.TypeId = Convert.ToInt32(MstTypeId.Employee);
            comboDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DiscountStructure);
            comboCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCenterType);
            comboWSProduct.TypeId = Convert.ToInt32(MstTypeId.WithSerialNoProduct);
        }

        /// <summary>
        /// Copies the current header values into their *ForConfiguration counterparts, each pair
        /// taken directly from the field of the same name.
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

        /// <summary>
        /// Under RMA without row-wise barcodes, the serial-number group box is shown when its panel
        /// is visible and the product column becomes read-only. Line info is read-only whenever RMA
        /// is on.
        /// </summary>
        private void EnableOrDisableControls()
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (!LoginUserOptions.EnableRowWiseMultipleBarcodes && !LoginUserOptions.EnableRowWiseSingleBarcode)
                {
                    if (spSerialNo.Visibility == Visibility.Visible)
                        gbSerialNo.Visibility = Visibility.Visible;
                    dgtmpProduct.IsReadOnly = true;
                }
                dgtcLineInfo.IsReadOnly = true;

            }
        }

        /// <summary>
        /// With the GST name disabled, the tax columns are relabelled as VAT; otherwise their
        /// headers are left unchanged.
        /// </summary>
        private void DisableGSTName()
        {
            if (LoginUserOptions.DisableGSTName)
            {
                dgtcVATRate.Header = "VAT Rate";
                dgtcVAT.Header = "VAT";
                dgtcVATInCC.Header = "VAT In CC";
            }
        }


        #endregion
    }
}
