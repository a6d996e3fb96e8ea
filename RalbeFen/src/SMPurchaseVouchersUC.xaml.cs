/*
 * Runs a purchase voucher entry screen: it builds a view model from the menu item data, binds the
 * header, body grid, summary and footer to it, and fills the combo boxes with master lists. It
 * applies a per-role XML screen configuration and hides the action panels that the menu item's
 * permission flags do not allow. On load it shows the last voucher number and may start an edit,
 * reprint or delete flow from values supplied by the report helper. A branch change reloads
 * locations and, when enabled, the party and contra lists. A contra change is copied into every
 * body row. Helpers must exist before the view model, bindings and configuration are set up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Linq;
//For Using Views 
using RalbeFen.Tools;
//Common Lib
using PrivoLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SMPurchaseVouchersUC.xaml
    /// </summary>
    public partial class SMPurchaseVouchersUC : UserControl
    {

        #region Declarations
        /// <summary>
        /// Passed to the view model constructor in PrepareConstructorObjects; the code here never
        /// changes it, so the view model is built with zero.
        /// </summary>
        private int _transId = 0;
        private int editedVoucherNo = 0;

        private bool editMode = false;
        /// <summary>
        /// Set to true once the helpers are created in PrepareConstructorObjects.
        /// dgComboPurchaseAcc_Loaded does nothing while it is false, so grid combos loaded under
        /// the configuration constructor stay inert.
        /// </summary>
        private bool constructorOpen = false;
        string text = string.Empty;

        private int barcodeInstNo = 0;
        /// <summary>
        /// Read from the "SendSMS" and "SendEmail" configuration attributes as integer text, so "1"
        /// gives true and "0" gives false; non-numeric text makes Convert.ToInt32 throw.
        /// </summary>
        private bool sendSMS = false;
        private bool sendEmail = false;

        private bool editDone = false;
        private bool deleteDone = false;
        private bool reprintDone = false;

        bool isBarcodeGenerate = false;

        #endregion

        #region Constructor
        /// <summary>
        /// Normal constructor. InitializeComponent has to run first because everything after it
        /// touches named XAML controls.
        /// </summary>
        public SMPurchaseVouchersUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            // Stored before PrepareConstructorObjects, which reads MenuItemId, the last voucher
            // series and number, and the permission flags from it.
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        /// <summary>
        /// Configuration-only constructor. It creates no helpers or view model and does not attach
        /// the Loaded handler, so only the label type ids are set.
        /// </summary>
        public SMPurchaseVouchersUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        private void SMPurchaseVouchersUC_Loaded(object sender, RoutedEventArgs e)
        {
            // LastVNo was already composed in PrepareConstructorObjects from the menu item's last
            // series and number; here it is only displayed.
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

            ch.ControlFocusApplying(wpHeader);

            // Runs last, after the series display and header focus, so an edit, reprint or delete
            // request from a report acts on a fully prepared screen.
            ScreenLoadingFromReport();
        }

        /// <summary>
        /// The order matters here. The helpers come first because the combo loading and the
        /// configuration use lh and ch. The view model comes next because the bindings need its
        /// data objects. userRequiredBodyDict must exist before ApplyingScreenConfiguration passes
        /// it by ref.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            lh = new ListHelper();
            ih = new ImportHelper();
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            ch = new ConfigurationHelper();
            smh = new SuperMarketHelper();
            sth = new SMTransactionHelper();

            vsnd = new VoucherSeriesNoDisplayHelper();
            msh = new MSGHelper();
            constructorOpen = true;

            _viewModel = new SMPurchaseVouchersViewModel(_fmData.MenuItemId, _transId);
            this.userRequiredBodyDict = new Dictionary<string, string>();
            this.sbConfigList = new List<SplitableBarcodeConfigurationData>();
            AssignDataContexts();
            wpVoucherDisplay.DataContext = _viewModel._headerData;

            // Numbers each body row as it is realised; see dgBody_LoadingRow.
            this.dgBody.LoadingRow += dgBody_LoadingRow;

            AssignComboBoxesItemsSource();

            // Applied after the data contexts and item sources are set, because the helper
            // receives the header, calculation and summary data objects along with their panels.
            ApplyingScreenConfiguration();

            _viewModel.SetRoundoffAccountByLoginUserSession();
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            // The selection handlers are wired only after the lists and configuration are in
            // place.
            this.comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            this.comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            this.comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;

            Loaded += SMPurchaseVouchersUC_Loaded;

            // Each permission flag collapses its panel only when it is exactly 0; any other value
            // leaves the panel as the XAML defines it.
            if (_fmData.CanSave == 0)
            {
                spSave.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanEdit == 0)
            {
                spEditTransaction.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanPrintDesign == 0)
            {
                spPrintDesign.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanPrint == 0)
            {
                spPrint.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanReprint == 0)
            {
                spRePrint.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanConfiguration == 0)
            {
                spConfiguration.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanDelete == 0)
            {
                spDelete.Visibility = Visibility.Collapsed;
            }
            // When the option is off, Inclusive keeps whatever value the view model gave it.
            if (LoginUserOptions.InclusiveInPurchase)
            {
                _viewModel._headerData.Inclusive = true;
            }
        }

        /// <summary>
        /// The calculation panel is bound to the barcode properties object. The configuration step
        /// also applies that object to the editable and non-editable panels, which get no data
        /// context here.
        /// </summary>
        private void AssignDataContexts()
        {
            wpHeader.DataContext = _viewModel._headerData;

            dgBody.ItemsSource = _viewModel._bodyDataSource;

            wpSummary.DataContext = _viewModel._footerData;

            dgFooter.ItemsSource = _viewModel._footerDataSource;

            wpCalculation.DataContext = _viewModel._barcodePrpertiesData;
        }

        /// <summary>
        /// Party and contra lists are filtered by the header branch as it stands during
        /// construction. The location and storage bin lists are stored in the view model but not
        /// bound to their combos here; those combos receive items from the location and branch
        /// selection handlers.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.branch, TalleTor.LandevelEnums.MasterType.master);
            _viewModel.LocationList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.location);
            _viewModel.StorageBinList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.storage);
            comboBranch.ItemsSource = _viewModel.BranchList;
            // The supplier-only option narrows the party list to supplier accounts plus cash, bank
            // and OD accounts; otherwise the broader parties group is used.
            // comboBranch_SelectionChanged repeats the same choice.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
            comboParty.ItemsSource = _viewModel.PartyList;
            // With integrated inventory the contra list uses the purchase-accounts-with-inventory
            // group; otherwise it uses the single purchase account type.
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
            }
            else
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(TalleTor.LandevelEnums.MstTypeId.purchaseAccount, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;

            _viewModel.BarCodePolicyList = new MstHelper().GetBarcodePolicyList();
            _viewModel.CurrencyList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.currency);
            comboCurrency.ItemsSource = _viewModel.CurrencyList;

            _viewModel.TaxClassList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.taxClass);
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;

            _viewModel.PriceListList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.priceList);
            _viewModel.ExecutiveList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.executive);
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;

            _viewModel.VoucherTypeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.voucherType);
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;

            _viewModel.AgentList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.agent);
            comboAgent.ItemsSource = _viewModel.AgentList;

            _viewModel.TransporterList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.transporter);
            comboTransporter.ItemsSource = _viewModel.TransporterList;

            // The month and year lists are taken as the view model already holds them; nothing is
            // loaded for them here.
            comboMonth.ItemsSource = _viewModel.MonthsList;
            comboYear.ItemsSource = _viewModel.YearsList;

            // Like the branch list, the product list is loaded through the top-50 query rather
            // than the full common master list.
            _viewModel.ProductsList = lh.GetTop50MastersFromDataBase(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.products), TalleTor.LandevelEnums.MasterType.account);
            comboShortDesc.ItemsSource = _viewModel.ProductsList;
        }

        /// <summary>
        /// Gives each custom label the master type id it stands for, so the configuration screen
        /// can relate labels to masters. The party label switches on the same supplier-only option
        /// that chooses the party list.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                lblParty.TypeId = 23;
            else
                lblParty.TypeId = 5;
            lblContraAccount.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.purchaseAccount);
            lblCurrency.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.currency);
            lblTaxClass.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.taxClass);
            lblVoucherType.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.voucherType);
            lblExecutive.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.executive);
            lblAgent.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.agent);
            lblTransporter.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.transporter);
        }

        private void ApplyingScreenConfiguration()
        {
            // Returns the configuration element for this menu item and the logged-in user's role;
            // null means nothing is configured.
            var valueForOthers = ch.GetScreenConfigurationData(this._fmData.MenuItemId, LoginUserSession._userRoleId);

            if (valueForOthers != null && valueForOthers.Attribute("SendSMS") != null)
            {
                sendSMS = Convert.ToBoolean(Convert.ToInt32(valueForOthers.Attribute("SendSMS").Value));
            }
            if (valueForOthers != null && valueForOthers.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(valueForOthers.Attribute("SendEmail").Value));
            }
            // An element that carries attributes but no children still falls through to the
            // default branch, so the SMS and email flags can be set while the panels get default
            // configuration.
            if (valueForOthers != null && valueForOthers.HasElements)
            {
                foreach (var item in valueForOthers.Elements())
                {
                    if (item.Name.ToString() == "Header")
                    {
                        List<XElement> valueForHeaderRows = item.Elements().ToList();
                        // The same header rows are applied to each panel, with the data object
                        // that panel's fields bind to; the buttons panel gets no data object.
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(valueForHeaderRows, _viewModel._headerData, wpHeader);
                        //footer calculations
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(valueForHeaderRows, _viewModel._barcodePrpertiesData, wpCalculation);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(valueForHeaderRows, _viewModel._barcodePrpertiesData, wpEditable);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(valueForHeaderRows, _viewModel._barcodePrpertiesData, wpNonEditable);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(valueForHeaderRows, _viewModel._footerData, wpSummary);

                        ch.GetMasterNameAndConfigValuesAfterConfiguration(valueForHeaderRows, null, wpButtons);

                        ch.GetTopFieldsConfiguraion(valueForHeaderRows, wpVoucherDisplay);

                        int visibleCounts = 0;
                        // The five fields are collapsed before counting, so they never add to the
                        // visible count.
                        HideHeaderFeilds();

                        foreach (var ctrl in wpHeader.Children)
                        {
                            // Every header child is cast to StackPanel, so any other child type
                            // throws. Auto-height panels have a NaN Height, which is not 0, so
                            // they count as visible.
                            if (((StackPanel)ctrl).Visibility == Visibility.Visible && ((StackPanel)ctrl).Height != 0)
                            {
                                visibleCounts++;
                            }
                        }

                        SalesScreenConfigurationAdjustmentProcess(visibleCounts);

                        // Reset so the button count starts from zero instead of adding to the
                        // header count.
                        visibleCounts = 0;

                        foreach (var ctrl in wpButtons.Children)
                        {
                            if (((StackPanel)ctrl).Visibility == Visibility.Visible && ((StackPanel)ctrl).Height != 0)
                            {
                                visibleCounts++;
                            }
                        }
                        SalesScreenConfigurationAdjustmentProcessForButtons(visibleCounts);
                    }
                    else if (item.Name.ToString() == "Body")
                    {
                        // The body element sets up the body and footer grids and may fill
                        // userRequiredBodyDict through the ref parameter.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, null, item, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                // With no usable configuration each panel is still passed through the helper with
                // an empty row list, and the body gets a null element, so defaults are applied
                // consistently.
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
        /// Called after the configuration is applied, so these five fields stay collapsed even if
        /// the configuration shows them.
        /// </summary>
        private void HideHeaderFeilds()
        {
            spCurrency.Visibility = Visibility.Collapsed;
            spExecutive.Visibility = Visibility.Collapsed;
            spVoucherType.Visibility = Visibility.Collapsed;
            spAgent.Visibility = Visibility.Collapsed;
            spTransporter.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Maps the visible header field count to a maximum height. More than 18 gives 250, 16 to
        /// 18 gives 220, 13 to 15 gives 180, and 10 to 12 gives 150. At 9 or fewer the height is
        /// left unchanged. The check for more than 33 is covered by the check for more than 18.
        /// Example: 17 fields gives 220.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 33)
            {
                wpHeader.MaxHeight = 250d;
            }
            if (visibleColumnCount > 18)
            {
                wpHeader.MaxHeight = 250d;
            }
            if (visibleColumnCount > 15 && visibleColumnCount < 19)
            {
                wpHeader.MaxHeight = 220d;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 16)
            {
                wpHeader.MaxHeight = 180d;
            }
            if (visibleColumnCount > 9 && visibleColumnCount < 13)
            {
                wpHeader.MaxHeight = 150d;
            }
        }
        /// <summary>
        /// Uses the same count bands as the header, but each band also needs few visible summary
        /// panels: under 7 for the top two bands, under 6 for 13 to 15, and under 5 for 10 to 12.
        /// Example: 14 buttons with 5 summary panels gives 180, while 6 summary panels leaves the
        /// height unchanged.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcessForButtons(int visibleColumnCount)
        {
            int wpSummaryHSCount = SummeryHSCount();
            if (visibleColumnCount > 18 && wpSummaryHSCount < 7)
            {
                wpButtons.MaxHeight = 250d;
            }
            if (visibleColumnCount > 15 && visibleColumnCount < 19 && wpSummaryHSCount < 7)
            {
                wpButtons.MaxHeight = 220d;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 16 && wpSummaryHSCount < 6)
            {
                wpButtons.MaxHeight = 180d;
            }
            if (visibleColumnCount > 9 && visibleColumnCount < 13 && wpSummaryHSCount < 5)
            {
                wpButtons.MaxHeight = 150d;
            }
        }
        /// <summary>
        /// Unlike the header and button counts, this counts only Visibility and ignores Height. The
        /// foreach casts every summary child to StackPanel.
        /// </summary>
        private int SummeryHSCount()
        {
            int visibleCounts = 0;
            foreach (StackPanel spChild in wpSummary.Children)
            {
                if (spChild.Visibility == Visibility.Visible)
                {
                    visibleCounts++;
                }
            }
            return visibleCounts;
        }
        /// <summary>
        /// Expects at least three strings: a value passed through as the first argument, a number,
        /// and an action word. Fewer entries or an unknown action do nothing, and a non-numeric
        /// second entry makes Convert.ToInt32 throw.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            var valueList = new ReportHelper().ScreenLoadingFromReport(_fmData);

            if (valueList != null && valueList.Count > 2)
            {
                if (valueList[2] == "Edit")
                {
                    EditMechanism(valueList[0], Convert.ToInt32(valueList[1]));
                }
                else if (valueList[2] == "Print")
                {
                    ReprintMechanism(valueList[0], Convert.ToInt32(valueList[1]));
                }
                else if (valueList[2] == "Delete")
                {
                    DeleteMechanism(valueList[0], Convert.ToInt32(valueList[1]));
                }
            }
        }
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Replaces the bin list with the bins for the selected location, excluding damaged
            // bins.
            _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A missing branch, or one whose Id is zero or negative, clears the location list
            // instead of querying it.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            comboLocation.ItemsSource = _viewModel.LocationList;

            // The party and contra lists are rebuilt for the new branch only when branch-wise
            // financial accounts are enabled; otherwise they keep the lists loaded at
            // construction.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
                comboParty.ItemsSource = _viewModel.PartyList;
                if (LoginUserOptions.EnableIntegratedInventory)
                    _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
                else
                    _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(TalleTor.LandevelEnums.MstTypeId.purchaseAccount, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }
        }

        private void comboContraAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a chosen account with a positive Id is copied. Clearing the header contra
            // leaves each row's account as it was, and any row added later is not updated by this
            // handler.
            if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
            {
                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    foreach (var item in _viewModel._bodyDataSource)
                    {
                        item.ContraAccount = _viewModel._headerData.ContraAccount;
                    }
                }

            }
        }

        /// <summary>
        /// These preview handlers forward typing and keys to the configuration helper with the
        /// matching master type and current list. The party and contra ones also pass the header
        /// branch so that searches stay within it.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(TalleTor.LandevelEnums.MstTypeId.branch, sender as ComboBox, e, _viewModel.BranchList, TalleTor.LandevelEnums.MasterType.master);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.branch, sender as ComboBox, e, _viewModel.BranchList, TalleTor.LandevelEnums.MasterType.master, 0);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
        }

        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
            }
            else
                ch.comboCommonMstPreviewTextInputForAuto(TalleTor.LandevelEnums.MstTypeId.purchaseAccount, sender as ComboBox, e, _viewModel.ContraAccountList, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
            }
            else
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
        }
        #endregion

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Switches to full-row selection so the row under the current cell is highlighted.
        /// miDelete_Click switches back to cell-or-row-header selection when it finishes.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as SMPurchaseVouchersBodyData;
        }
        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Only Return moves focus on, to the next header control or into the body grid.
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }
        }
        private void dgComboPurchaseAcc_Loaded(object sender, RoutedEventArgs e)
        {
            // Skipped while an account window is open, and before the helpers exist.
            if (constructorOpen && !CustomComboBox.accoountWindowOpened)
            {
                ComboBox cb = sender as ComboBox;
                if (cb != null)
                {
                    cb.Focus();
                    SMPurchaseVouchersBodyData purchaseVoucherBodyRowData = cb.DataContext as SMPurchaseVouchersBodyData;
                    if (purchaseVoucherBodyRowData != null)
                    {
                        List<CommonMstData> specificRowDataList = new List<CommonMstData>();
                        // A row with no contra account (Id 0) gets a fresh branch-filtered
                        // purchase account list. Other rows pass an empty list and rely on the
                        // shared contra list.
                        if (purchaseVoucherBodyRowData.ContraAccount.Id == 0)
                        {
                            specificRowDataList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(TalleTor.LandevelEnums.MstTypeId.purchaseAccount, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, purchaseVoucherBodyRowData.ContraAccount, _viewModel.ContraAccountList, specificRowDataList);
                    }
                }
            }
        }
        private void dgComboPurchaseAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(TalleTor.LandevelEnums.MstTypeId.purchaseAccount, sender as ComboBox, e, _viewModel.ContraAccountList, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
        }

        private void dgComboPurchaseAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(TalleTor.LandevelEnums.MstTypeId.purchaseAccount, sender as ComboBox, e, _viewModel.ContraAccountList, TalleTor.LandevelEnums.MasterType.account, _viewModel._headerData.Branch);
        }
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgBody.CurrentCell;
            // An empty grid gets no prompt. Otherwise the row holding the current cell is removed
            // after confirmation.
            if (_viewModel._bodyDataSource.Count >= 1)
            {
                SMPurchaseVouchersBodyData selectedRow = dgBody.CurrentCell.Item as SMPurchaseVouchersBodyData;
                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(selectedRow);
                    // Renumbers the remaining row headers and recomputes totals, since LoadingRow
                    // numbering only runs when rows are realised.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.UpdateSummaryData();
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.information, "Row deleted successfully.");
                }
            }
            // Runs whether or not a row was deleted, undoing the full-row mode set when the row
            // header is clicked.
            this.dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        private void miCalculator_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgBody.CurrentCell;
            SMPurchaseVouchersBodyData selectedRow = dgBody.CurrentCell.Item as SMPurchaseVouchersBodyData;
            CalculatorUC cg = new CalculatorUC(selectedRow, _viewModel._headerData.Inclusive, true);
            // The dialog result is read right after construction. The rate is copied into
            // BasicCost only on OK with a row selected, but the summary is recomputed in every
            // case.
            if (cg.win.OKClicked && selectedRow != null)
            {
                selectedRow.BasicCost = cg._calculatordata.Rate;
            }
            _viewModel.UpdateSummaryData();
        }
    }
}
