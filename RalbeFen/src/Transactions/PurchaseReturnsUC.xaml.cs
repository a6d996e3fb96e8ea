/*
 * Sets up a purchase-return entry screen: the menu-data constructor creates the helper objects and
 * a view model, binds the header, body, footer and summary panels to it, fills the combo boxes,
 * applies the role's screen configuration and then wires the event handlers. The configuration
 * constructor does none of that and only stamps master type ids on the labels. Order matters: the
 * view model must exist before binding and combo filling, and ApplyingScreenConfiguration refills
 * the combo lists after the layout is changed. State shared across methods includes
 * screenConfigXElement, the SMS and email flags, userRequiredBodyDict and isCtrlKeyDown.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.Rules;
using TalleTor;
using GarlaRex;
using GarlaRex.Helpers;
using FensaLia;
using PrivoLia;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using RalbeFen.Helpers;
using TalleTor.FusilEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Transactions
{
    public partial class PurchaseReturnsUC : UserControl, ITransaction, ITransEInv
    {
        /// <summary>
        /// Handed to the view model when it is created; nothing shown changes it, so that view
        /// model is built with 0.
        /// </summary>
        int _transId = 0;
        bool editMode = false;
        bool isPartyAlias = false; //if alias selected changing
        bool isParty = false; //if party selected changing
        bool StopDisplayIndexChanging = false;
        int currentDisplayIndex = -1;
        string text = string.Empty;
        /// <summary>
        /// Set to true early in PrepareConstructorObjects, before any binding or handler wiring is
        /// done, and never set by the configuration constructor.
        /// </summary>
        bool constructorOpen = false;
        /// <summary>
        /// Both flags start false and change only when the fetched screen configuration carries the
        /// matching attribute.
        /// </summary>
        bool sendSMS = false;
        bool sendEmail = false;
        /// <summary>
        /// Set only in the KeyDown handler below when either Ctrl key is pressed; the control also
        /// subscribes a KeyUp handler.
        /// </summary>
        bool isCtrlKeyDown = false;
        /// <summary>
        /// Starts as an empty "Data" element and is overwritten by ApplyingScreenConfiguration with
        /// whatever the configuration lookup returns, which the code allows to be null.
        /// </summary>
        XElement screenConfigXElement = new XElement("Data");
        bool editTransactionFromReport = false;
        bool atEditMode = false;

        #region INITIALIZATION PROCESS

        /// <summary>
        /// InitializeComponent has to run before BindNamedElements and PrepareConstructorObjects
        /// because both use named controls, and _fmData must be assigned before
        /// PrepareConstructorObjects reads its MenuItemId and last voucher values.
        /// </summary>
        public PurchaseReturnsUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            BindNamedElements();
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        /// <summary>
        /// No helpers, view model or handlers are created here, so the Loaded handler is never
        /// attached and LoadingProcess never runs for an instance built this way.
        /// </summary>
        public PurchaseReturnsUC(bool forConfiguration = false)
        {
            InitializeComponent();
            BindNamedElements();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        /// <summary>
        /// Attached only by PrepareConstructorObjects, so it fires only for screens created with
        /// menu data.
        /// </summary>
        private void PurchaseReturnsUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }

        private void PrepareConstructorObjects()
        {
            //assigning controller objects
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            ih = new ImportHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            tvh = new TrailVersionHelper();
            abh = new AccountBarcodeHelper();
            sh = new SequenceHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            tch = new TransCommonHelper();

            // Must be read before the view model is constructed, since the view model takes the
            // menu item id.
            _menuItemId = _fmData.MenuItemId; //adding from menuitemId

            //creating viewmodel with menuId
            _viewModel = new PurchaseVouchersViewModel(_menuItemId, _transId);
            // These collections must exist before ApplyingScreenConfiguration, which passes
            // userRequiredBodyDict by ref into the body configuration.
            userRequiredBodyDict = new Dictionary<string, string>();
            checkWithDBConfigList = new List<XElement>();
            sBConfigList = new List<SplitableBarcodeConfigurationData>();
            constructorOpen = true;

            //Binding objects/lists with corresponding UI fields
            //binding headerdata with header panel
            wpHeader.DataContext = _viewModel._headerData;

            //binding bodydatalist with body's datagrid
            dgBody.DataContext = _viewModel;
            // The grid's DataContext is the whole view model, while its rows come from the body
            // data source.
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            wpSummary.DataContext = _viewModel._footerData;
            // Header data is the shared DataContext of wpHeader, wpSerialNo and wpVoucherDisplay,
            // so an edit in one panel shows in the others.
            wpSerialNo.DataContext = _viewModel._headerData;

            //binding footerdata with footer datagrid
            dgFooter.ItemsSource = _viewModel._footerDataSource;

            //add row wise
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            // The row handlers are attached after the ItemsSource is set and before the combo
            // boxes are filled.
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;

            //assigning combobox item sources
            AssignComboBoxesItemsSource();

            wpVoucherDisplay.DataContext = _viewModel._headerData;

            // Builds the last voucher number shown on the screen from the menu data's last series
            // and last number.
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            //SplitableBarcodeConfigurationData provider
            sBConfigList = abh.GetSplitableBarcodeConfigurationDataList();

            // Subscribed after AssignComboBoxesItemsSource, so selection changes raised while the
            // combo sources are first assigned do not reach this handler.
            comboParty.SelectionChanged += comboParty_SelectionChanged;

            // The company currency is put on the header before the screen configuration and the
            // sequence settings run.
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();

            // Runs after the combo boxes are filled; it changes the panel and grid layout and ends
            // by rereading the lists back from the combos.
            ApplyingScreenConfiguration();

            //sequence wise setting
            sh.SequenceWiseHeaderSettingProcess(_fmData, wpHeader);
            // Sequence settings run after the configuration, so they act on the header panel and
            // grids as already configured.
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);

            // Copies TaxClass only after the configuration step, so the configuration copy holds
            // the tax class as it stands at that point.
            SetDefaultValue();

            // Example: with RMA on, both row-wise barcode options off and spSerialNo visible, the
            // serial-number group box is shown, the product and product alias columns become
            // read-only, and the unique and RMA columns are hidden in body and footer. With
            // row-wise single barcode on, only the unique columns are hidden. With SM on, MRP is
            // also made read-only.
            if (TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                dgtcLineInfo.IsReadOnly = true;

                if ((!LoginUserOptions.EnableRowWiseMultipleBarcodes && !LoginUserOptions.EnableRowWiseSingleBarcode))
                {
                    if (spSerialNo.Visibility == Visibility.Visible)
                        gbSerialNo.Visibility = Visibility.Visible;

                    dgtmpProduct.IsReadOnly = true;
                    dgtmpProductAlias.IsReadOnly = true;
                    dgckbIsUnique.Visibility = Visibility.Collapsed;
                    dgtcFtrIsUnique.Visibility = Visibility.Collapsed;
                    dgtmpRMA.Visibility = Visibility.Collapsed;
                    dgtmpFtrRMA.Visibility = Visibility.Collapsed;
                }

                if (LoginUserOptions.EnableRowWiseSingleBarcode)
                {
                    dgckbIsUnique.Visibility = Visibility.Collapsed;
                    dgtcFtrIsUnique.Visibility = Visibility.Collapsed;
                }

                if (LoginUserOptions.EnableSM)
                {
                    dgtcMRP.IsReadOnly = true;
                } 
            }

            // Runs after the RMA block, so the alias panel and alias columns get their final state
            // from this call.
            ch.EnablemasterAlias(spPartyAlias, dgtmpProductAlias, dgtcFtrProductAlias);

            comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;

            comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;

            comboLocation.SelectionChanged += comboLocation_SelectionChanged;

            //column reorder
            dgBody.ColumnReordering += dgBody_ColumnReordering;

            //column position changing
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;

            this.Loaded += PurchaseReturnsUC_Loaded;

            // Inclusive is forced true only when the option is set; otherwise it keeps the value
            // the view model already has.
            if (LoginUserOptions.InclusiveInPurchase)
            {
                _viewModel._headerData.Inclusive = true;
            }

            EnableFieldsBasedOnOptions();

            comboCurrency.SelectionChanged += comboCurrency_SelectionChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;

            // The alias handler is attached only when master aliases are enabled, so alias
            // selection is not handled otherwise.
            if (LoginUserOptions.EnableMasterAlias)
            {
                comboPartyAlias.SelectionChanged += comboPartyAlias_SelectionChanged;
            }

            this.KeyDown += PurchaseReturnsUC_KeyDown;
            this.KeyUp += PurchaseReturnsUC_KeyUp;

            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;

            // Runs last, so the VAT header texts override whatever headers the columns had up to
            // this point.
            DisableGSTName();
        }

        /// <summary>
        /// Loads the branch, party, party alias, contra account and, under RMA, WS product lists
        /// into the view model, then hands every combo and its list to
        /// AssignItemsSourceToComboBoxes. Party and contra lists are filtered by the header's
        /// Branch as it stands when this runs.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            #region assigning columns with items sources

            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch);

            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                // ShowOnlySuppliersInPurchase picks the supplier group and otherwise the wider
                // parties group; the same choice is repeated for the alias list below.
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
            }
            else
            {
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
            }

            if (LoginUserOptions.EnableMasterAlias)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.PartyAlias, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.PartyAlias, _viewModel._headerData.Branch);
            }


            // With integrated inventory the contra list comes from the
            // purchase-accounts-with-inventory group; otherwise it comes from the purchase return
            // account type.
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, MasterType.Party, _viewModel._headerData.Branch);
            }
            else
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PurchaseReturnAccount, MasterType.Party, _viewModel._headerData.Branch);

            // The round-off list and the grid's color, size and executive combos are assigned
            // directly, not through the dictionary. Color, size and executive lists are read from
            // the view model without being loaded in this method.
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();

            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            dgComboColor.ItemsSource = _viewModel.ColorList;
            dgComboSize.ItemsSource = _viewModel.SizeList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            // Under RMA the list is reset to empty and then replaced: top 50 WS product masters
            // when SM is on, otherwise products without serial numbers. Without RMA the view
            // model's existing list is kept.
            if (LoginUserOptions.EnableRMA)
            {
                _viewModel.WSProductList = new List<CommonMstData>();

                if (LoginUserOptions.EnableSM)
                {
                    _viewModel.WSProductList = lh.GetTop50MastersFromDataBase(MstTypeId.WSProduct, MasterType.Party);
                }
                else
                {
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
                }
            }

            Dictionary<ComboBox, IEnumerable<object>> comboBoxAndRelativeList = GetComboBoxAndRelativeLists();

            // A new TransCommonHelper instance is used here rather than the tch field.
            new TransCommonHelper().AssignItemsSourceToComboBoxes(comboBoxAndRelativeList);
            #endregion assigning columns with items sources
        }

        /// <summary>
        /// Each combo is a dictionary key and Dictionary.Add throws on a duplicate key, so each
        /// combo may appear only once. The set of combos must match ReassignComboBoxItemsSource,
        /// which reads the same twelve back.
        /// </summary>
        private Dictionary<ComboBox, IEnumerable<object>> GetComboBoxAndRelativeLists()
        {
            Dictionary<ComboBox, IEnumerable<object>> comboBoxAndRelativeList = new Dictionary<ComboBox, IEnumerable<object>>();
            comboBoxAndRelativeList.Add(comboBranch, _viewModel.BranchList);
            comboBoxAndRelativeList.Add(comboParty, _viewModel.PartyList);
            comboBoxAndRelativeList.Add(comboPartyAlias, _viewModel.PartyAliasList);
            comboBoxAndRelativeList.Add(comboContraAccount, _viewModel.ContraAccountList);
            comboBoxAndRelativeList.Add(comboTaxClass, _viewModel.TaxClassList);
            comboBoxAndRelativeList.Add(comboPriceList, _viewModel.PriceListList);
            comboBoxAndRelativeList.Add(comboVoucherType, _viewModel.VoucherTypeList);
            comboBoxAndRelativeList.Add(comboExecutive, _viewModel.ExecutiveList);
            comboBoxAndRelativeList.Add(comboCurrency, _viewModel.CurrencyList);
            comboBoxAndRelativeList.Add(comboExchangeRateType, _viewModel.ExchangeRateTypeList);
            comboBoxAndRelativeList.Add(comboWSProduct, _viewModel.WSProductList);
            comboBoxAndRelativeList.Add(comboCostCentre, _viewModel.CostCentresList);
            return comboBoxAndRelativeList;
        }

        /// <summary>
        /// Each view-model list is replaced with what GetItemsSourceByGivenComboCommonMst returns
        /// for its combo, given the combo and the current list. This keeps the view model in step
        /// with the combos after configuration has touched them. The twelve combos here are the
        /// same twelve added in GetComboBoxAndRelativeLists.
        /// </summary>
        private void ReassignComboBoxItemsSource()
        {
            _viewModel.BranchList = tch.GetItemsSourceByGivenComboCommonMst(comboBranch, _viewModel.BranchList);
            _viewModel.PartyList = tch.GetItemsSourceByGivenComboCommonMst(comboParty, _viewModel.PartyList);
            _viewModel.PartyAliasList = tch.GetItemsSourceByGivenComboCommonMst(comboPartyAlias, _viewModel.PartyAliasList);
            _viewModel.ContraAccountList = tch.GetItemsSourceByGivenComboCommonMst(comboContraAccount, _viewModel.ContraAccountList);
            _viewModel.TaxClassList = tch.GetItemsSourceByGivenComboCommonMst(comboTaxClass, _viewModel.TaxClassList);
            _viewModel.PriceListList = tch.GetItemsSourceByGivenComboCommonMst(comboPriceList, _viewModel.PriceListList);
            _viewModel.VoucherTypeList = tch.GetItemsSourceByGivenComboCommonMst(comboVoucherType, _viewModel.VoucherTypeList);
            _viewModel.ExecutiveList = tch.GetItemsSourceByGivenComboCommonMst(comboExecutive, _viewModel.ExecutiveList);
            _viewModel.CurrencyList = tch.GetItemsSourceByGivenComboCommonMst(comboCurrency, _viewModel.CurrencyList);
            _viewModel.ExchangeRateTypeList = tch.GetItemsSourceByGivenComboCommonMst(comboExchangeRateType, _viewModel.ExchangeRateTypeList);
            _viewModel.WSProductList = tch.GetItemsSourceByGivenComboCommonMst(comboWSProduct, _viewModel.WSProductList);
            _viewModel.CostCentresList = tch.GetItemsSourceByGivenComboCommonMst(comboCostCentre, _viewModel.CostCentresList);
        }

        /// <summary>
        /// The party combo always gets the Supplier type id here, while the party label's id below
        /// depends on ShowOnlySuppliersInPurchase. Each id is the enum value converted to int.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.Branch);
            comboParty.TypeId = Convert.ToInt32(MstTypeId.Supplier);
            comboContraAccount.TypeId = Convert.ToInt32(MstTypeId.PurchaseReturnAccount);
            comboStorageBin.TypeId = Convert.ToInt32(MstTypeId.StorageBin);
            dgComboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.Location);
            comboVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            comboTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            comboCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
        }

        /// <summary>
        /// Keeps a separate copy of the tax class for configuration use; later changes to TaxClass
        /// do not update it.
        /// </summary>
        private void SetDefaultValue()
        {
            _viewModel._headerData.TaxClassForConfiguration = _viewModel._headerData.TaxClass;
        }

        /// <summary>
        /// With RMA on and neither garments nor footwear enabled, it hides the type, sub-type,
        /// style, variant, margin and sales discount columns in body and footer. With RMA on and
        /// either option enabled, nothing is hidden. With RMA off it hides those columns plus
        /// brand, category, sub-category, consignment number and second part number.
        /// </summary>
        private void EnableFieldsBasedOnOptions()
        {
            if (TalleTor.Constants.LoginUserOptions.EnableRMA)
            {
                if (!TalleTor.Constants.LoginUserOptions.EnableGarments)
                {
                    if (!TalleTor.Constants.LoginUserOptions.EnableFootwear)
                    {
                        dgtcTType.Visibility = Visibility.Collapsed;
                        dgtcFtrTType.Visibility = Visibility.Collapsed;

                        dgtcTSubType.Visibility = Visibility.Collapsed;
                        dgtcFtrTSubType.Visibility = Visibility.Collapsed;

                        dgtcTStyle.Visibility = Visibility.Collapsed;
                        dgtcFtrTStyle.Visibility = Visibility.Collapsed;

                        dgtcTVariant.Visibility = Visibility.Collapsed;
                        dgtcFtrTVariant.Visibility = Visibility.Collapsed;

                        dgtcMarginPercentage.Visibility = Visibility.Collapsed;
                        dgtcFtrMarginPercentage.Visibility = Visibility.Collapsed;

                        dgtcSaleDiscPercentage.Visibility = Visibility.Collapsed;
                        dgtcFtrSalesDiscPercentage.Visibility = Visibility.Collapsed;
                    }
                }
            }
            else
            {
                // Each chained assignment hides the body column and its matching footer column
                // together.
                dgtcTBrand.Visibility = dgtcFtrTBrand.Visibility = System.Windows.Visibility.Collapsed;
                dgtcTCategory.Visibility = dgtcFtrTCategory.Visibility = Visibility.Collapsed;

                dgtcTSubCategory.Visibility = dgtcFtrTSubCategory.Visibility = System.Windows.Visibility.Collapsed;

                dgtcTType.Visibility = dgtcFtrTType.Visibility = Visibility.Collapsed;
                dgtcTSubType.Visibility = dgtcFtrTSubType.Visibility = Visibility.Collapsed;
                dgtcTStyle.Visibility = dgtcFtrTStyle.Visibility = Visibility.Collapsed;
                dgtcTVariant.Visibility = dgtcFtrTVariant.Visibility = Visibility.Collapsed;
                dgtcMarginPercentage.Visibility = dgtcFtrMarginPercentage.Visibility = Visibility.Collapsed;
                dgtcSaleDiscPercentage.Visibility = dgtcFtrSalesDiscPercentage.Visibility = Visibility.Collapsed;
                dgtcConsignmentNo.Visibility = dgtcFtrConsignmentNo.Visibility = Visibility.Collapsed;
                dgtcPartNo2.Visibility = dgtcFtrPartNo2.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Without this option the three columns keep the headers they already have.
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

        /// <summary>
        /// Some labels get literal ids (branch, storage bin, location, round-off type and both
        /// party choices) while the rest use MstTypeId values. The party label's id depends on
        /// ShowOnlySuppliersInPurchase.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            if (TalleTor.Constants.LoginUserOptions.ShowOnlySuppliersInPurchase)
                lblParty.TypeId = 23;
            else
                lblParty.TypeId = 5;
            lblStorageBin.TypeId = 9;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.PurchaseReturnAccount);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            lblLocation.TypeId = 8;
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);

            lblRoundoffType.TypeId = 10;
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
        }

        #endregion INITIALIZATION PROCESS

        #region INTERNAL METHOD (INIT)

        /// <summary>
        /// Fetches the configuration for this menu item and the logged-in role, and keeps it in the
        /// screenConfigXElement field; the local variable of the same name hides that field inside
        /// the method.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement screenConfigXElement = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);

            this.screenConfigXElement = screenConfigXElement;


            // The attribute must hold an integer string: "1" or any other non-zero number gives
            // true, "0" gives false, and non-numeric text makes Convert.ToInt32 throw a
            // FormatException.
            if (screenConfigXElement != null && screenConfigXElement.Attribute("SendSMS") != null)
            {
                sendSMS = Convert.ToBoolean(Convert.ToInt32(screenConfigXElement.Attribute("SendSMS").Value));
            }

            if (screenConfigXElement != null && screenConfigXElement.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(screenConfigXElement.Attribute("SendEmail").Value));
            }

            if (screenConfigXElement != null && (screenConfigXElement.HasElements))
            {
                // Only child elements named "Header" or "Body" are used; any other element name is
                // skipped.
                foreach (var item in screenConfigXElement.Elements())
                {
                    if (item.Name.ToString() == "Header")
                    {
                        List<XElement> templist = item.Elements().ToList();
                        // The same Header entries are applied to the header panel, the summary
                        // panel (against footer data) and the serial-number panel, then to the top
                        // voucher display fields.
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(templist, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(templist, _viewModel._footerData, wpSummary);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(templist, _viewModel._headerData, wpSerialNo);
                        ch.GetTopFieldsConfiguraion(templist, wpVoucherDisplay);

                        int visibleColumnCount = 0;

                        // The foreach casts each child to StackPanel, so every child of wpHeader
                        // must be a StackPanel or an InvalidCastException is thrown.
                        foreach (StackPanel sp in wpHeader.Children)
                        {
                            if (sp.Visibility == Visibility.Visible)
                            {
                                visibleColumnCount = visibleColumnCount + 1;
                            }
                        }
                        // The count of visible header fields, together with the visible summary
                        // count, decides the header's maximum height.
                        SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);
                    }
                    else if (item.Name.ToString() == "Body")
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, item, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                // With no configuration, or one without child elements, header and summary get an
                // empty list and the body gets null; the serial-number panel and top fields are
                // not configured on this path.
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._footerData, wpSummary);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }

            //re-assign combobox Itemsources
            ReassignComboBoxItemsSource();
        }

        /// <summary>
        /// The header ranges are disjoint (over 18, 16 to 18, 13 to 15, 10 to 12), so at most one
        /// MaxHeight applies. Example: 20 header fields and 5 summary fields give 250; 14 header
        /// fields with 5 summary fields give 180, but with 6 summary fields nothing changes. With 9
        /// or fewer header fields MaxHeight is not set here.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            int visibleSummaryColumnsCount = SummeryHSCount();

            if (visibleColumnCount > 18 && visibleSummaryColumnsCount < 7)
            {
                wpHeader.MaxHeight = 250;
            }
            if (visibleColumnCount > 15 && visibleColumnCount < 19 && visibleSummaryColumnsCount < 7)
            {
                wpHeader.MaxHeight = 220;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 16 && visibleSummaryColumnsCount < 6)
            {
                wpHeader.MaxHeight = 180;
            }
            if (visibleColumnCount > 9 && visibleColumnCount < 13 && visibleSummaryColumnsCount < 5)
            {
                wpHeader.MaxHeight = 150;
            }
        }

        /// <summary>
        /// Counts the visible children of wpSummary; like the header count, it requires every child
        /// to be a StackPanel.
        /// </summary>
        private int SummeryHSCount()
        {
            int visibleColumnCount = 0;
            foreach (StackPanel sp in wpSummary.Children)
            {
                if (sp.Visibility == Visibility.Visible)
                {
                    visibleColumnCount = visibleColumnCount + 1;
                }
            }
            return visibleColumnCount;
        }

        /// <summary>
        /// Only sets the flag to true when either Ctrl key is pressed; other keys leave it as it
        /// is, and this method never clears it.
        /// </summary>
        private void PurchaseReturnsUC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                isCtrlKeyDown = true;
            }
        }
        #endregion
    }
}
