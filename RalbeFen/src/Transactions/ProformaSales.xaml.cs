/*
 * Drives a proforma sales entry screen and exposes it to a host through ITransaction. The
 * menu-item constructor runs PrepareConstructorObjects, which builds the view model and helpers,
 * binds the header, body, footer and summary panels, fills the combo boxes, applies the role's
 * screen configuration and wires the event handlers. The configuration constructor only sets label
 * type ids. Each Loaded event runs LoadingProcess: it sets focus, may open a voucher named in the
 * login session, then acts on any report arguments. The interface members forward to private
 * transaction methods; _viewModel, _fmData and screenConfigXElement are the state they share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Constants;
using FensaLia.Helpers;
using System.Data.SqlClient;
using PrivoLia;
using TalleTor.Helpers;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using System.Windows.Threading;
using System.Windows.Input;
using ValdaVio;
using TalleTor.Rules;
using GarlaRex;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for ProformaSales.xaml
    /// </summary>
    public partial class ProformaSales : UserControl, ITransaction
    {
        #region Constructor
        /// <summary>
        /// InitializeComponent must come first, because PrepareConstructorObjects reads the named
        /// XAML elements (wpHeader, dgBody, the combos) and would hit null references without it.
        /// </summary>
        public ProformaSales(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            // _fmData must be set before PrepareConstructorObjects, which reads its MenuItemId,
            // LastVoucherSeries and LastVoucherNo; LockDays and the report loading also read it
            // later.
            _fmData = fmData;

            PrepareConstructorObjects();
        }

        /// <summary>
        /// The Boolean's value is never read; only the overload matters. PrepareConstructorObjects
        /// does not run, so _fmData, _viewModel and the helper fields keep their defaults, and no
        /// Loaded or key handlers are attached.
        /// </summary>
        public ProformaSales(Boolean forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        #endregion

        #region DataMembers
        /// <summary>
        /// Passed to the view model at construction, where it is still zero.
        /// </summary>
        private Int32 _transId = 0;
        private Boolean editMode = false;

        private Boolean isPartyAlias = false;
        private Boolean isParty = false;

        private String _voucherSeries = String.Empty;
        private String editedVoucherSeries = String.Empty;
        private Boolean StopDisplayIndexChanging = false;
        private Int32 currentDisplayIndex = -1;

        /// <summary>
        /// Passed by ref to ApplyingAdvancedBodyConfigurationNew, so that call can fill or replace
        /// this dictionary.
        /// </summary>
        private Dictionary<String, String> userRequiredBodyDict = new Dictionary<string, string>();
        private String text = String.Empty;
        private Boolean constructorOpen = false;
        private Boolean IsShortCtrlKeyDown = false;
        /// <summary>
        /// Starts as an empty "Data" element, so SetConfigurationDefaultValues finds no children
        /// until ApplyingScreenConfiguration replaces it; that replacement may be null, which the
        /// null check in SetConfigurationDefaultValues allows for.
        /// </summary>
        private XElement screenConfigXElement = new XElement("Data");
        /// <summary>
        /// Both flags stay false unless the screen configuration has a SendSMS or SendEmail
        /// attribute.
        /// </summary>
        Boolean sendSMS = false;
        Boolean sendEmail = false;
        /// <summary>
        /// Set by KeyDown when either Ctrl key is pressed, and cleared by the next KeyUp of any
        /// key.
        /// </summary>
        private Boolean isCtrlKeyDown = false;
        /// <summary>
        /// Per-instance guard: the session-driven edit in LoadingProcess runs only on the first
        /// Loaded, even though Loaded can fire again whenever the control re-enters the visual
        /// tree.
        /// </summary>
        private Boolean editTransactionFromReport = false;
        #endregion

        #region Events
        /// <summary>
        /// Attached at the end of PrepareConstructorObjects, so only the menu-item constructor gets
        /// this handler.
        /// </summary>
        private void ProformaSales_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }

        #endregion

        #region Other Methods
        /// <summary>
        /// The order of steps matters. The view model must exist before the bindings, the combo
        /// sources must be filled before ApplyingScreenConfiguration reads them back, and the RMA
        /// visibility check needs the visibility that configuration has already set.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            // _transId is 0 here, so the view model starts without an existing transaction id.
            _viewModel = new SalesInvoicesViewModel(_fmData.MenuItemId, _transId);
            ch = new ConfigurationHelper();
            dch = new TalleTor.Helpers.DataConnHelper();
            lh = new TalleTor.Helpers.ListHelper();
            tvh = new TrailVersionHelper();
            ih = new ImportHelper();
            msh = new MSGHelper();
            abh = new RalbeFen.Helpers.AccountBarcodeHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            mch = new MasterComboHelper();
            tch = new TransCommonHelper();
            checkWithDBConfigList = new List<XElement>();
            sBConfigList = new List<SplitableBarcodeConfigurationData>();
            constructorOpen = true;

            // wpHeader, spSerialNo, spWSProduct and wpVoucherDisplay all bind to the same
            // _headerData instance, so an edit shown in one panel shows in the others. wpSummary
            // uses _footerData, and the two grids take the body and footer collections directly.
            wpHeader.DataContext = _viewModel._headerData;

            dgBody.ItemsSource = _viewModel._bodyDataSource;

            dgFooter.ItemsSource = _viewModel._footerDataSource;

            wpSummary.DataContext = _viewModel._footerData;

            spSerialNo.DataContext = _viewModel._headerData;
            spWSProduct.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;

            // LastVNo is joined from the last voucher series and number; LoadingProcess later
            // passes it to VoucherSeriesDisplay.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            // Replaces the empty list created a few lines above.
            sBConfigList = abh.GetSplitableBarcodeConfigurationDataList();

            // The lists must be filled now, because ReassignComboBoxItemsSource at the end of
            // ApplyingScreenConfiguration reads them back.
            AssignComboBoxesItemsSource();

            dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgBody_RowEditEnding);
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            comboParty.SelectionChanged += new SelectionChangedEventHandler(comboParty_SelectionChanged);
            // The currency is set after the currency combo has its items source.
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            //Setting Mst Type Ids To Custom Combo Box For Master Window Open
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            //Applying ScreenConfiguration
            ApplyingScreenConfiguration();
            // Under RMA, the OR, WS product and Add panels appear only if the serial number panel
            // is visible after XAML and configuration. Without RMA, the serial number panel is
            // collapsed whatever the configuration said.
            if (LoginUserOptions.EnableRMA)
            {
                if (spSerialNo.Visibility == Visibility.Visible)
                {
                    spOR.Visibility = Visibility.Visible;
                    spWSProduct.Visibility = Visibility.Visible;
                    spAdd.Visibility = Visibility.Visible;
                }
            }
            else
                spSerialNo.Visibility = Visibility.Collapsed;

            dgBody.ColumnReordering += new EventHandler<DataGridColumnReorderingEventArgs>(dgBody_ColumnReordering);
            dgBody.ColumnDisplayIndexChanged += new EventHandler<DataGridColumnEventArgs>(dgBody_ColumnDisplayIndexChanged);
            dgBody.PreviewKeyDown += new KeyEventHandler(dgBody_PreviewKeyDown);
            // When the option is off, Inclusive keeps whatever value the view model gave it.
            if (LoginUserOptions.InclusiveInSales)
            {
                _viewModel._headerData.Inclusive = true;
            }

            if (LoginUserOptions.EnableRMA)
            {
                dgtcLineInfo.IsReadOnly = true;
            }

            ch.EnablemasterAlias(spPartyAlias, dgtmpProductAlias, dgtcFtrProductAlias);

            // Loaded is attached only here, so LoadingProcess runs only for instances built from
            // menu data.
            this.Loaded += new RoutedEventHandler(ProformaSales_Loaded);
            comboParty.SelectionChanged += new SelectionChangedEventHandler(comboParty_SelectionChanged);
            comboPartyAlias.SelectionChanged += new SelectionChangedEventHandler(comboPartyAlias_SelectionChanged);
            comboBranch.SelectionChanged += new SelectionChangedEventHandler(comboBranch_SelectionChanged);
            comboLocation.SelectionChanged += new SelectionChangedEventHandler(comboLocation_SelectionChanged);

            EnableTransactionLevelProductAttributes();

            // KeyDown and KeyUp work as a pair to give the Ctrl+F shortcut.
            this.KeyDown += new KeyEventHandler(ProformaSales_KeyDown);
            this.KeyUp += new KeyEventHandler(ProformaSales_KeyUp);
            txtExchangeRate.LostFocus += new RoutedEventHandler(txtExchangeRate_LostFocus);
            EnableFieldsbasedOnOption();

        }

        /// <summary>
        /// Fills the view model's lists, then hands each combo and its list to TransCommonHelper in
        /// one dictionary.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.BranchMst, MasterType.Location);

            // Both branches ask for parties with cash, bank and OD accounts, filtered by the
            // header Branch as it stands at construction. The option chooses between the
            // customer-only group and the wider party group.
            if (LoginUserOptions.ShowOnlyCustomersInSales) _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
            else _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
            // Without master alias, PartyAliasList keeps the view model's own value, and that
            // value is still put in the dictionary below.
            if (LoginUserOptions.EnableMasterAlias)
            {
                if (LoginUserOptions.ShowOnlyCustomersInSales) _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.PartyAlias, _viewModel._headerData.Branch); 
                else _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.PartyAlias, _viewModel._headerData.Branch);
                // This combo gets its items source here and again through the dictionary.
                comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            }

            dgComboColor.ItemsSource = _viewModel.ColorList;

            dgComboSize.ItemsSource = _viewModel.SizeList;

            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            // The product list without serial numbers is loaded only under RMA, with the argument
            // false.
            if (LoginUserOptions.EnableRMA)
            {
                _viewModel.WSProductList = new List<CommonMstData>();
                _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            }

            // The dictionary pairs each combo with its list so one call assigns all of them.
            Dictionary<ComboBox, IEnumerable<object>> comboBoxList = GetComboBoxAndRelativeLists();

            new TransCommonHelper().AssignItemsSourceToComboBoxes(comboBoxList);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, so each combo may appear
        /// only once. The thirteen combos here are the same thirteen that
        /// ReassignComboBoxItemsSource handles; comboLocation and comboStorageBin are in neither.
        /// </summary>
        private Dictionary<ComboBox, IEnumerable<object>> GetComboBoxAndRelativeLists()
        {
            Dictionary<ComboBox, IEnumerable<object>> returnablecomboBoxList = new Dictionary<ComboBox, IEnumerable<object>>();

            returnablecomboBoxList.Add(comboBranch, _viewModel.BranchList);
            returnablecomboBoxList.Add(comboParty, _viewModel.PartyList); 
            returnablecomboBoxList.Add(comboPartyAlias, _viewModel.PartyAliasList);
            returnablecomboBoxList.Add(comboTaxClass, _viewModel.TaxClassList);
            returnablecomboBoxList.Add(comboPriceList, _viewModel.PriceListList);
            returnablecomboBoxList.Add(comboVoucherType, _viewModel.VoucherTypeList);
            returnablecomboBoxList.Add(comboExecutive, _viewModel.ExecutiveList);
            returnablecomboBoxList.Add(comboCurrency, _viewModel.CurrencyList);
            returnablecomboBoxList.Add(comboExchangeRateType, _viewModel.ExchangeRateTypeList);
            returnablecomboBoxList.Add(comboAgent, _viewModel.AgentList);
            returnablecomboBoxList.Add(comboTransporter, _viewModel.TransporterList);
            returnablecomboBoxList.Add(comboWSProduct, _viewModel.WSProductList);
            returnablecomboBoxList.Add(comboCostCentre, _viewModel.CostCentresList);
            return returnablecomboBoxList;
        }

        /// <summary>
        /// Each combo gets its master type id as an int converted from the MstTypeId enum. This set
        /// includes comboStorageBin, comboLocation and the grid's dgComboExecutive, which get no
        /// items source from the dictionary.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.BranchMst);
            comboParty.TypeId = Convert.ToInt32(MstTypeId.PartyMst);
            comboStorageBin.TypeId = Convert.ToInt32(MstTypeId.StorageBinMst);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClassMst);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceListMst);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.LocationMst);
            comboVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherTypeMst);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.ExecutiveMst);
            comboAgent.TypeId = Convert.ToInt32(MstTypeId.AgentMst);
            comboTransporter.TypeId = Convert.ToInt32(MstTypeId.TransporterMst);
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.CurrencyMst);
            comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateTypeMst);
            dgComboExecutive.TypeId = Convert.ToInt32(MstTypeId.ExecutiveMst);
            comboCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentres);
        }

        /// <summary>
        /// With the option on, the columns keep their XAML visibility. With it off, seven attribute
        /// columns are collapsed in both the body and the footer grid, as pairs.
        /// </summary>
        private void EnableTransactionLevelProductAttributes()
        {
            if (LoginUserOptions.EnableTransactionLevelProductAttributes)
            {


            }
            else
            {
                dgtcTBrand.Visibility = Visibility.Collapsed; dgtcFtrTBrand.Visibility = Visibility.Collapsed;
                dgtcTCategory.Visibility = Visibility.Collapsed; dgtcFtrTCategory.Visibility = Visibility.Collapsed;
                dgtcTSubCategory.Visibility = Visibility.Collapsed; dgtcFtrTSubCategory.Visibility = Visibility.Collapsed;
                dgtcTType.Visibility = Visibility.Collapsed; dgtcFtrTType.Visibility = Visibility.Collapsed;
                dgtcTSubType.Visibility = Visibility.Collapsed; dgtcFtrTSubType.Visibility = Visibility.Collapsed;
                dgtcTStyle.Visibility = Visibility.Collapsed; dgtcFtrTStyle.Visibility = Visibility.Collapsed;
                dgtcTVariant.Visibility = Visibility.Collapsed; dgtcFtrTVariant.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Runs only when both RMA and reserve-stock options are on. A CustomRun is added to a
        /// label only if its last inline is not already one, so running this again would not add a
        /// second run.
        /// </summary>
        private void EnableFieldsbasedOnOption()
        {
            if (LoginUserOptions.EnableRMA && LoginUserOptions.ReserveStockInProformaSales)
            {
                spReserveBin.Visibility = Visibility.Visible;
                if (lblLocation.Inlines.LastInline as CustomRun == null)
                {
                    CustomRun cr = new CustomRun();
                    lblLocation.Inlines.Add(cr);
                }
                if(lblStorageBin.Inlines.LastInline as CustomRun == null)
                {
                    CustomRun cr = new CustomRun();
                    lblStorageBin.Inlines.Add(cr);
                }
            }
        }

        /// <summary>
        /// Some labels take literal ids and the rest take MstTypeId values. The party label's id
        /// depends on ShowOnlyCustomersInSales, and lblReserveBin shares lblStorageBin's id.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            if (LoginUserOptions.ShowOnlyCustomersInSales) lblParty.TypeId = 22; 
            else lblParty.TypeId = 5;
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClassMst);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceListMst);
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblReserveBin.TypeId = 9;
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherTypeMst);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.ExecutiveMst);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.AgentMst);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.TransporterMst);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.CurrencyMst);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateTypeMst);
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentres);
        }

        /// <summary>
        /// Trace: Ctrl down sets the flag, then F down, then F up finds the flag set and opens the
        /// search panel. If Ctrl is released before F, that KeyUp clears the flag and the F release
        /// does nothing.
        /// </summary>
        void ProformaSales_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (isCtrlKeyDown)
            {
                if (e.Key == Key.F)
                {
                    // If configuration hides btnSearchPanel, the shortcut does nothing.
                    if (btnSearchPanel.Visibility == Visibility.Visible)
                    {
                        SearchPanel();
                    }
                }

                isCtrlKeyDown = false;
            }
        }

        /// <summary>
        /// Left and right Ctrl count alike; other keys leave the flag unchanged.
        /// </summary>
        void ProformaSales_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                isCtrlKeyDown = true;
            }

        }

        /// <summary>
        /// Loads the configuration for this menu item and user role, reads the SMS and email flags,
        /// applies the Header and Body sections, and finally refreshes the combo lists.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement currentScreenConfig = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            // Kept for SetConfigurationDefaultValues, which reads this stored element rather than
            // fetching it again.
            screenConfigXElement = currentScreenConfig;

            if (currentScreenConfig != null && currentScreenConfig.Attribute("SendSMS") != null)
            {
                // The attribute is parsed as an integer and then made Boolean: "0" gives false and
                // any other integer gives true. A non-numeric value makes Convert.ToInt32 throw
                // FormatException.
                sendSMS = Convert.ToBoolean(Convert.ToInt32(currentScreenConfig.Attribute("SendSMS").Value));
            }

            if (currentScreenConfig != null && currentScreenConfig.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(currentScreenConfig.Attribute("SendEmail").Value));
            }
            
            // Only children named "Header" or "Body" have an effect, handled in document order. If
            // there are children but no Header, the header and top-field setup never runs.
            if (currentScreenConfig != null && currentScreenConfig.HasElements)
            {
                foreach (XElement screenConfigItemParent in currentScreenConfig.Elements())
                {
                    if (screenConfigItemParent.Name.ToString() == "Header")
                    {
                        List<XElement> totaHeaderScreenConfigurationList = screenConfigItemParent.Elements().ToList();

                        //Header Fields Configuration Start
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(totaHeaderScreenConfigurationList, _viewModel._headerData, wpHeader);
                        // The same header list is applied twice: to the header data with wpHeader,
                        // and to the footer data with wpSummary.
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(totaHeaderScreenConfigurationList, _viewModel._footerData, wpSummary);

                        ch.GetTopFieldsConfiguraion(totaHeaderScreenConfigurationList, wpVoucherDisplay);

                        // The typed foreach casts every wpHeader child to StackPanel; any other
                        // child type would throw InvalidCastException.
                        Int32 visibleColumnCount = 0;

                        foreach (StackPanel s in wpHeader.Children)
                        {
                            if (s.Visibility == System.Windows.Visibility.Visible)
                            {
                                visibleColumnCount++;
                            }
                        }

                        // The number of visible header fields sets the header panel's maximum
                        // height.
                        SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);
                        //Header Fields Configuration End
                    }
                    else if (screenConfigItemParent.Name.ToString() == "Body")
                    {
                        // The grids, the footer, wpCustomRunBinding and the Body element all go to
                        // one call, and the required-field dictionary can be updated through ref.
                        ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, screenConfigItemParent, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                // With no configuration, or one with no children, the same helpers still run, with
                // an empty header list and a null body element.
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._footerData, wpSummary);
                ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }

            // Runs in both branches, after the configuration calls, so each combo's list is read
            // back into the view model.
            ReassignComboBoxItemsSource();
        }

        /// <summary>
        /// Each call takes a combo and its current list, and the result replaces that list in the
        /// view model.
        /// </summary>
        private void ReassignComboBoxItemsSource()
        {
            _viewModel.BranchList = tch.GetItemsSourceByGivenComboCommonMst(comboBranch, _viewModel.BranchList);
            _viewModel.PartyList = tch.GetItemsSourceByGivenComboCommonMst(comboParty, _viewModel.PartyList);
            _viewModel.PartyAliasList = tch.GetItemsSourceByGivenComboCommonMst(comboPartyAlias, _viewModel.PartyAliasList);
            _viewModel.TaxClassList = tch.GetItemsSourceByGivenComboCommonMst(comboTaxClass, _viewModel.TaxClassList);
            _viewModel.PriceListList = tch.GetItemsSourceByGivenComboCommonMst(comboPriceList, _viewModel.PriceListList);
            _viewModel.VoucherTypeList = tch.GetItemsSourceByGivenComboCommonMst(comboVoucherType, _viewModel.VoucherTypeList);
            _viewModel.ExecutiveList = tch.GetItemsSourceByGivenComboCommonMst(comboExecutive, _viewModel.ExecutiveList);
            _viewModel.CurrencyList = tch.GetItemsSourceByGivenComboCommonMst(comboCurrency, _viewModel.CurrencyList);
            _viewModel.ExchangeRateTypeList = tch.GetItemsSourceByGivenComboCommonMst(comboExchangeRateType, _viewModel.ExchangeRateTypeList);
            _viewModel.AgentList = tch.GetItemsSourceByGivenComboCommonMst(comboAgent, _viewModel.AgentList);
            _viewModel.TransporterList = tch.GetItemsSourceByGivenComboCommonMst(comboTransporter, _viewModel.TransporterList);
            _viewModel.WSProductList = tch.GetItemsSourceByGivenComboCommonMst(comboWSProduct, _viewModel.WSProductList);
            _viewModel.CostCentresList = tch.GetItemsSourceByGivenComboCommonMst(comboCostCentre, _viewModel.CostCentresList);
        }

        /// <summary>
        /// Uses the element stored by ApplyingScreenConfiguration, and only its Header section. On
        /// a configuration-only instance the stored element is still the empty "Data" element, so
        /// HasElements is false and the null _viewModel is never reached.
        /// </summary>
        public void SetConfigurationDefaultValues()
        {
            if (screenConfigXElement != null && screenConfigXElement.HasElements)
            {
                foreach (XElement screenConfigItemParent in screenConfigXElement.Elements())
                {
                    if (screenConfigItemParent.Name.ToString() == "Header")
                    {
                        List<XElement> totaHeaderScreenConfigurationList = screenConfigItemParent.Elements().ToList();

                        ch.SetDefaultValuesForHeaderFields(totaHeaderScreenConfigurationList, _viewModel._headerData, wpHeader);

                        ch.SetDefaultValuesForHeaderFields(totaHeaderScreenConfigurationList, _viewModel._footerData, wpSummary);
                    }
                }
            }
        }

        /// <summary>
        /// The checks run in order and the last match wins. For example, 10 visible gives 120 and
        /// 14 gives 150. 32 first matches 31–36 and gets 310, then matches 28–33 and ends at 280. A
        /// count of 42 or more leaves MaxHeight unchanged.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(Int32 visibleColumnCount)
        {
            if (visibleColumnCount > 35 && visibleColumnCount < 42)
            {
                wpHeader.MaxHeight = 340;
            }

            if (visibleColumnCount > 31 && visibleColumnCount < 36)
            {
                wpHeader.MaxHeight = 310;
            }

            if (visibleColumnCount > 28 && visibleColumnCount < 33)
            {
                wpHeader.MaxHeight = 280;
            }

            if (visibleColumnCount > 24 && visibleColumnCount < 29)
            {
                wpHeader.MaxHeight = 250;
            }

            if (visibleColumnCount > 20 && visibleColumnCount < 25)
            {
                wpHeader.MaxHeight = 210;
            }

            if (visibleColumnCount > 16 && visibleColumnCount < 21)
            {
                wpHeader.MaxHeight = 180;
            }

            if (visibleColumnCount > 12 && visibleColumnCount < 17)
            {
                wpHeader.MaxHeight = 150;
            }

            if (visibleColumnCount < 13)
            {
                wpHeader.MaxHeight = 120;
            }
        }

        /// <summary>
        /// Runs on every Loaded. Voucher display and focus are reapplied each time; the session
        /// edit runs once per instance.
        /// </summary>
        private void LoadingProcess()
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
            ch.ControlFocusApplying(wpHeader);
            ch.TransactionsUCComboBoxFocusAfterMasterCreation();

            // Focus goes to the product combo of the last body row, and only if rows exist. For
            // example, 3 rows gives index 2.
            Int32 lastRowIndex = _viewModel._bodyDataSource.Count;

            if (lastRowIndex > 0) ch.TransactionsUCProductComboBoxFocusAfterMasterCreation(dgBody, lastRowIndex - 1);

            // Both the session flag and this instance's guard must allow it; the guard is set
            // afterwards so a later Loaded skips the edit.
            if (LoginUserSession.editTransactionFromReport && !editTransactionFromReport)
            {
                DoEditMechanism(LoginUserSession.voucherSeries, LoginUserSession.voucherNo);

                ch.ControlFocusApplying(wpHeader);

                editTransactionFromReport = true;
            }

            // Report arguments are read again on every Loaded.
            ScreenLoadingFromReport();
        }

        /// <summary>
        /// Reads the list as [0] voucher series, [1] voucher number and [2] action. Fewer than
        /// three entries, or an action other than Edit, View, Print or Delete, does nothing. A
        /// non-numeric [1] makes Convert.ToInt32 throw FormatException.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            List<String> argumentList = new ReportHelper().ScreenLoadingFromReport(_fmData);

            if (argumentList != null && argumentList.Count > 2)
            {
                if (argumentList[2] == "Edit")
                {
                    EditMechanism(argumentList[0], Convert.ToInt32(argumentList[1]));
                }
                else if (argumentList[2] == "View")
                {
                    ViewMechanism(argumentList[0], Convert.ToInt32(argumentList[1]));
                    // After viewing, the save and edit actions are hidden for this screen.
                    new ReportHelper().HideSaveAndEditTransactionOnView(this);
                }
                else if (argumentList[2] == "Print")
                {
                    ReprintMechanism(argumentList[0], Convert.ToInt32(argumentList[1]));
                }
                else if (argumentList[2] == "Delete")
                {
                    DeleteMechanism(argumentList[0], Convert.ToInt32(argumentList[1]));
                }
            }
        }

        #endregion

        #region Interface Implementation Methods


        /// <summary>
        /// Plain auto-properties, separate from the private _transId field.
        /// </summary>
        public Int32 TransID
        {
            get;
            set;
        }

        public String TransName
        {
            get;
            set;
        }


        /// <summary>
        /// The ITransaction members below mostly forward to private methods of this class, passing
        /// their results through unchanged.
        /// </summary>
        public Int32 SaveTransaction()
        {
            return TransactionSave();
        }

        public void EditTransaction()
        {
            TransactionEdit();
        }

        public void PrintDesignTransaction()
        {
            TransactionPrintDesingn();
        }

        public Boolean PrintTransaction()
        {
            return TransactionPrint();
        }

        public Boolean ReprintTransaction()
        {
            return TransactionReprint();
        }

        public Boolean ConfigureTransaction()
        {
            return TransactionConfigure();
        }

        public Boolean ValidTransaction()
        {
            return TransactionValidation();
        }

        /// <summary>
        /// Refresh and clear both hand _fmData to ch, through differently named calls.
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        /// <summary>
        /// Cancel, Delete, Import and Statement return a constant 1 after the call, so the value
        /// carries nothing from the work done.
        /// </summary>
        public Int32 CancelTransaction()
        {
            CancelMechanism();
            return 1;
        }

        public Int32 DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        public Int32 ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }

        public Int32 GenerateStatementOfTransaction()
        {
            // Uses the fixed proforma sales invoice menu id together with _fmData.
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.ProfomaSalesInvoice, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
            TransactionView();
        }

        public Int32 ManualVoucherTransaction()
        {
            return TransactionManualVoucher();
        }

        /// <summary>
        /// The lock days come from the menu data, and the returned date is the header's current
        /// transaction date.
        /// </summary>
        public DateTime GettingTransactionDate(out Int32 lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }
        #endregion
    }
}
