/*
 * A WPF user control for entering goods-received vouchers: it binds a header panel, a body grid, a
 * summary panel and a footer grid to one GRNVouchersViewModel. It fills combo boxes for branch,
 * party, contra account, tax class, voucher type and barcode policy. It applies per-role screen
 * configuration XML that shows or hides fields and caps the panel heights. Branch, location and
 * storage-bin combos cascade: a branch change reloads locations, and each branch or location
 * change reloads bins. Typing and key presses in the master combos go to ConfigurationHelper for
 * search, and a separate item window copies its rows into the body grid.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using RalbeFen.Masters;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using GarlaRex;
using RalbeFen.Helpers;
using PrivoLia.ReportsModel;
using DevExpress.Xpf.Core;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;


namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for GRNVouchersUC.xaml
    /// </summary>
    public partial class GRNVouchersUC : UserControl
    {
        #region "Init"
        /// <summary>
        /// Menu item data from the main constructor; its MenuItemId keys both the view model and
        /// the screen configuration lookup, and it drives the sequence-wise body settings.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData;
        /// <summary>
        /// Transaction id handed to the view model, narrowed from long to int at that call.
        /// </summary>
        long _transId = 0;
        public GRNVouchersViewModel _viewModel;
        int _menuItemId;
        /// <summary>
        /// Filled by reference when the body configuration is applied, in both the configured and
        /// the default branch.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        ConfigurationHelper ch;
        DataConnHelper dch;
        SequenceHelper sh;
        ListHelper lh;
        /// <summary>
        /// Current item-entry window; it is overwritten on each Create Item click, so the OK
        /// handler restores it before use.
        /// </summary>
        CustomWindow tempCWin;
        VoucherSeriesNoDisplayHelper vsnd;

        /// <summary>
        /// Item-entry control shown in tempCWin; its _bodyDataSource is the source of rows copied
        /// into the body grid.
        /// </summary>
        GRNItemsUC grntmpUC;

        #endregion

        /// <summary>
        /// Stays false unless the screen configuration carries a SendSMS attribute.
        /// </summary>
        Boolean sendSMS = false;
        Boolean sendEmail = false;
        /// <summary>
        /// Starts as an empty Data element and is replaced by whatever the configuration lookup
        /// returns, which may be null.
        /// </summary>
        XElement screenConfigXElement = new XElement("Data");
        /// <summary>
        /// Number of header children left visible after configuration, recorded for later layout
        /// use.
        /// </summary>
        int headerVisibleFieldsCount = 0;

        #region "Constructor and Object Preparation Things"
        /// <summary>
        /// Sets _fmData before PrepareConstructorObjects, which reads MenuItemId from it.
        /// </summary>
        public GRNVouchersUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        //For configuration screen
        public GRNVouchersUC(Boolean forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        private void GRNVouchersUC_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The view model is built first, because every DataContext, ItemsSource and configuration
        /// step below reads its data objects.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            sh = new SequenceHelper();
            lh = new ListHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            _menuItemId = _fmData.MenuItemId;
            // The transaction id is still 0 here, so the view model starts with that id.
            _viewModel = new GRNVouchersViewModel(_menuItemId, (int)_transId);
            userRequiredBodyDict = new Dictionary<string, string>();

            // The header and voucher display panels share _headerData, so configured top fields
            // and header fields edit the same object.
            wpHeader.DataContext = _viewModel._headerData;

            dgBody.DataContext = _viewModel;
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            wpSummary.DataContext = _viewModel._summeryData;
            dgFooter.ItemsSource = _viewModel._summeryDataSource;

            // Lists are loaded before configuration, so fields that configuration hides still have
            // their sources set.
            AssignComboBoxesItemsSource();

            wpVoucherDisplay.DataContext = _viewModel._headerData;
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            ApplyingScreenConfiguration();
            // Sequence-wise body settings run after ApplyingScreenConfiguration, so they act on
            // the grid columns as that configuration left them.
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);

            // Selection handlers are attached only after the lists and configuration are set up.
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;
            this.Loaded += GRNVouchersUC_Loaded;
        }

        /// <summary>
        /// Party and contra lists are filtered by the branch held in _headerData at this moment;
        /// comboBranch_SelectionChanged reloads them only when EnableBranchWiseFinancialAccounts is
        /// on.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.COMPANY_BRANCH, MasterType.COMPANY);
            comboBranch.ItemsSource = _viewModel.BranchList;
           
                // ShowOnlySuppliersInPurchase narrows the party list to supplier accounts with
                // cash, bank and OD accounts; otherwise the wider parties group is used. The party
                // search handlers follow the same switch.
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);
                else _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);

            comboParty.ItemsSource = _viewModel.PartyList;
           
                // With integrated inventory the contra list uses the purchase-with-inventory
                // group; otherwise it uses only the PURCHASE_ACCOUNTS type.
                if (LoginUserOptions.EnableIntegratedInventory)
                {
                    _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);
                }
                else _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PURCHASE_ACCOUNTS, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;

            // Tax class and voucher type lists are used as the view model already holds them;
            // nothing here loads them.
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            _viewModel.BarCodePolicyList = new MstHelper().GetBarcodePolicyList();
            comboBarcodePolicy.ItemsSource = _viewModel.BarCodePolicyList;
        }

        /// <summary>
        /// TypeIds tell each custom combo which master type it stands for.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.COMPANY_BRANCH);
            comboParty.TypeId = Convert.ToInt32(MstTypeId.SUNDRY_ACCOUNTS);
            comboContraAccount.TypeId = Convert.ToInt32(MstTypeId.PURCHASE_ACCOUNTS);
            comboStorageBin.TypeId = Convert.ToInt32(MstTypeId.INVENTORY_STORAGE_BINS);
        }
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            // Some label TypeIds are integer literals and others come from MstTypeId; the party
            // label follows the same supplier-only switch as the party list.
            lblBranch.TypeId = 7;
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                lblParty.TypeId = 23;
            else lblParty.TypeId = 5;
            lblStorageBin.TypeId = 9;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.PURCHASE_ACCOUNTS);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TAX_POLICY);            
            lblBarcodePolicy.TypeId = Convert.ToInt32(MstTypeId.BARCODE_POLICY);
            lblLocation.TypeId = 8;
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VOUCHER_TYPE);
        }

        private void ApplyingScreenConfiguration()
        {
            // This local hides the field of the same name; the next line copies it into the field.
            XElement screenConfigXElement = ch.GetScreenConfigurationData(_fmData.MenuItemId, TalleTor.Constants.LoginUserSession._userRoleId);

            this.screenConfigXElement = screenConfigXElement;

            // The attribute text is parsed as an integer and then to bool, so "0" gives false and
            // any other number true; non-numeric text makes Convert.ToInt32 throw a
            // FormatException.
            if (screenConfigXElement != null && screenConfigXElement.Attribute("SendSMS") != null)
            {
                sendSMS = Convert.ToBoolean(Convert.ToInt32(screenConfigXElement.Attribute("SendSMS").Value));
            }

            if (screenConfigXElement != null && screenConfigXElement.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(screenConfigXElement.Attribute("SendEmail").Value));
            }

            // Only child elements named Header or Body are acted on; any other child is skipped.
            if (screenConfigXElement != null && screenConfigXElement.HasElements)
            {
                foreach (XElement xelement in screenConfigXElement.Elements())
                {
                    if (xelement.Name.ToString() == "Header")
                    {
                        List<XElement> tempXEList = xelement.Elements().ToList();

                        // One Header element sets up header fields, summary fields and the top
                        // voucher display fields from the same element list.
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(tempXEList, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(tempXEList, _viewModel._summeryData, wpSummary);

                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(tempXEList, _viewModel._headerData, wpHeader);
                        ch.GetTopFieldsConfiguraion(tempXEList, wpVoucherDisplay);

                        // Visibility is counted after configuration has run, so the count reflects
                        // the configured layout.
                        int visibleCount = 0;

                        foreach (UIElement ue in wpHeader.Children)
                        {
                            if (ue.Visibility == Visibility.Visible)
                            {
                                visibleCount++;
                            }
                        }
                        headerVisibleFieldsCount = visibleCount;
                        SalesScreenConfigurationAdjustmentProcess(visibleCount);
                    }
                    else if (xelement.Name.ToString() == "Body")
                    {
                        ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, xelement, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                // With no configuration or an element with no children, all three apply calls get
                // empty input: an empty list for the panels and null for the body.
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._summeryData, wpSummary);
                ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
        }

        /// <summary>
        /// The checks run in order and a later match overwrites MaxHeight. Example: 17 header
        /// fields and 5 summary rows skip the first three checks, then 15&lt;17&lt;19 with 5&lt;7
        /// gives 220, and the 13–15 check does not match, so 220 stays. With 9 or fewer header
        /// fields, or 7 summary rows and no more than 33 header fields, no header cap is set.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            int visibleSummaryRows = SummeryHSCount();

            if (visibleColumnCount > 33)
            {
                wpHeader.MaxHeight = 250;
            }

            if (visibleSummaryRows > 7)
            {
                wpSummary.MaxHeight = 250;
            }

            if (visibleColumnCount > 18 && visibleSummaryRows < 7)
            {
                wpHeader.MaxHeight = 250;
            }

            if (visibleColumnCount > 15 && visibleColumnCount < 19 && visibleSummaryRows < 7)
            {
                wpHeader.MaxHeight = 220;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 16 && visibleSummaryRows < 6)
            {
                wpHeader.MaxHeight = 180;
            }
            if (visibleColumnCount > 9 && visibleColumnCount < 13 && visibleSummaryRows < 5)
            {
                wpHeader.MaxHeight = 150;
            }
        }

        /// <summary>
        /// Counts visible children of the summary panel; collapsed and hidden ones are skipped.
        /// </summary>
        private int SummeryHSCount()
        {
            int visibleCount = 0;
            foreach (UIElement ue in wpSummary.Children)
            {
                if (ue.Visibility == Visibility.Visible)
                {
                    visibleCount++;
                }
            }
            return visibleCount;
        }

        /// <summary>
        /// Bins are loaded only when a branch with a positive Id and a location with a positive Id
        /// are selected; otherwise the combo gets an empty list, which clears bins left from an
        /// earlier location.
        /// </summary>
        private void GetStorageBinsList()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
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
        /// Builds a PaymentsUC and adds a Ref Bill No column bound two-way to RefBillNo. The
        /// binding updates the source on every keystroke, not on lost focus.
        /// </summary>
        private PaymentsUC GetPaymentsUC()
        {
            PaymentsUC paymentsUC = new PaymentsUC(true);

            DataGridTextColumn dgtcRefBillNo = new DataGridTextColumn();
            dgtcRefBillNo.Header = "Ref Bill No";
            dgtcRefBillNo.Width = 100;
            Binding b = new Binding("RefBillNo");
            b.Mode = BindingMode.TwoWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dgtcRefBillNo.Binding = b;
            paymentsUC.dgBody.Columns.Add(dgtcRefBillNo);

            
                return paymentsUC;
        }
        #endregion

        /// <summary>
        /// When no valid location is selected, the source is set to null and then set back, which
        /// makes the combo reload its list. Bins are reloaded in both cases.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {

            }
            else
            {
                comboLocation.ItemsSource = null;
                comboLocation.ItemsSource = _viewModel.LocationList;
            }
            GetStorageBinsList();
        }

        private void comboContraAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Cascade: a branch change loads that branch's locations, or an empty list when no branch
        /// is selected. It then reloads bins, which clears them while no location is chosen.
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
            GetStorageBinsList();

            // Party and contra lists are rebuilt for the new branch only when branch-wise
            // financial accounts are enabled; otherwise they keep the lists from construction.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);
                else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);                
                comboParty.ItemsSource = _viewModel.PartyList;

                if (LoginUserOptions.EnableIntegratedInventory)
                    _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);
                else _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PURCHASE_ACCOUNTS, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }
        }

        /// <summary>
        /// Enter moves focus through ConfigurationHelper to the next header control, with the body
        /// grid as the next target.
        /// </summary>
        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }

        }

        /// <summary>
        /// The group chosen for search matches the one used to load ContraAccountList.
        /// </summary>
        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.PURCHASE_ACCOUNTS, sender as ComboBox, e, _viewModel.ContraAccountList, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);
            }
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Unlike the party and contra combos, branch search uses the non-auto helper and
            // passes no branch filter.
            ch.comboCommonMstPreviewTextInput(MstTypeId.COMPANY_BRANCH, sender as ComboBox, e, _viewModel.BranchList, (TalleTor.LandevelEnums.MasterType)MasterType.COMPANY);
        }

        private void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);             
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);
            }
        }

        /// <summary>
        /// Without integrated inventory, key-down search passes PurchaseAccountsGroup, while
        /// text-input search passes the single PURCHASE_ACCOUNTS type.
        /// </summary>
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, _viewModel.ContraAccountList, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().PurchaseAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);
            }
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.COMPANY_BRANCH, sender as ComboBox, e, _viewModel.BranchList, (TalleTor.LandevelEnums.MasterType)MasterType.COMPANY);
        }


        /// <summary>
        /// For Better experiencing. Type starting with search
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A carriage return is skipped here, so Enter is not fed into the search text.
            if (e.Text != "\r")
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);
                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, (TalleTor.LandevelEnums.MasterType)MasterType.FINANCIAL, _viewModel._headerData.Branch);
                }
            }
        }

        /// <summary>
        /// Party and contra combos share the same key-up helper, with no type or list arguments.
        /// </summary>
        private void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        #region "Create Items"

        /// <summary>
        /// The item control is seeded with the view model's current _bodyData. The window is
        /// 1000×600 and opened with Show, so it is not modal and more than one can be open.
        /// </summary>
        private void btnCreateItem_Click(object sender, RoutedEventArgs e)
        {
            grntmpUC = new GRNItemsUC(_viewModel._bodyData);

            tempCWin = new CustomWindow(grntmpUC, "OK", "Cancel", "Article Details",true);

            tempCWin.Width = 1000;
            tempCWin.Height = 600;
            tempCWin.Show();

            // The OK handler is attached after Show. A new window and handler are created on each
            // click, and each handler acts on its own window.
            GRNItemsUC itemsUC = grntmpUC;
            CustomWindow itemsWin = tempCWin;
            tempCWin.btnOk.Click += (s, args) =>
            {
                // btnOk_Click reads the grntmpUC and tempCWin fields, so the captured pair is
                // written back first; otherwise an older window's OK would process the newest
                // window.
                grntmpUC = itemsUC;
                tempCWin = itemsWin;
                btnOk_Click(s, args);
            };
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            OkButtonClickProcessForGarments();
        }

        /// <summary>
        /// Rows are copied into the body before the window closes.
        /// </summary>
        private void OkButtonClickProcessForGarments()
        {
            AddingProductDetailsDatatoBody(grntmpUC._bodyDataSource);
            tempCWin.Close();
        }

        /// <summary>
        /// For each item row, it takes the last element of _bodyDataSource, copies names, quantity
        /// and rates onto it, and appends that object to the collection. An empty item list changes
        /// nothing. An empty _bodyDataSource makes the index Count - 1 equal -1, which throws.
        /// </summary>
        private void AddingProductDetailsDatatoBody(ObservableCollection<GRNItemsDatacs> bodyList)
        {
            if (bodyList.Count > 0)
            {
                foreach (var item in bodyList)
                {
                    GRNVouchersBodyData grnVBsItem = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                    grnVBsItem.Article.Name = item.Article.Name;
                    grnVBsItem.Brand.Name = item.Brand.Name;
                    grnVBsItem.Category.Name = item.Category.Name;
                    grnVBsItem.Type.Name = item.Type.Name;
                    grnVBsItem.Style.Name = item.Style.Name;
                    grnVBsItem.Size.Name = item.Size.Name;
                    grnVBsItem.Color.Name = item.Color.Name;
                    grnVBsItem.Category.Name = item.Category.Name;
                    grnVBsItem.Variant.Name = item.Variant.Name;
                    grnVBsItem.PartNo2 = item.PartNo2;
                    grnVBsItem.ConsignmentNo = item.ConsignmentNo;
                    grnVBsItem.Qty = item.Qty;
                    grnVBsItem.PRate = item.PRate;
                    grnVBsItem.DiscRate = item.DiscRate;
                    grnVBsItem.SMarginPercentage = item.SMarginPercentage;
                    grnVBsItem.SalesRate = item.SalesRate;
                    grnVBsItem.SDiscRate = item.SDiscRate;
                    grnVBsItem.SDiscAmount = item.SDiscAmount;
                    grnVBsItem.NetSRate = item.NetSRate;
                    grnVBsItem.MRPMargin = item.MRPMargin;
                    grnVBsItem.MRPAmount = item.MRPAmount;
                    grnVBsItem.WSPMargin = item.WSPMargin;
                    grnVBsItem.WSPAmount = item.WSPAmount;
                    grnVBsItem.TokenRate = grnVBsItem.TokenRate;
                    grnVBsItem.TokenAmount = grnVBsItem.TokenAmount;
                    _viewModel._bodyDataSource.Add(grnVBsItem);
                }
            }
        }

        #endregion
    }


}
