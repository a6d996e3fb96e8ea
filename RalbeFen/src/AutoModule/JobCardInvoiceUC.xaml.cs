/*
 * Drives a job card invoice screen whose header, summary, item grid, labour grid and footer grids
 * are bound to an AutoServiceViewModel created for the menu item. The main constructor creates the
 * helpers, binds data, fills the combo boxes, applies login options that show or hide panels and
 * columns, and only then attaches the event handlers. Choosing a branch reloads locations, storage
 * bins and the job card list. A date change reloads only the job card list, and choosing a job
 * card updates the view model. Once loaded, the screen may open directly in edit, view, print or
 * delete mode when a report asks for it. The bool constructor only sets label type ids for
 * configuration.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System.Windows.Input;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

#endregion

namespace RalbeFen.AutoModule
{
    /// <summary>
    /// Interaction logic for JobCardInvoice.xaml
    /// </summary>
    public partial class JobCardInvoiceUC : UserControl, ITransaction
    {
        bool editMode = false;
        private Hashtable ht = new Hashtable();
        bool constructorOpen = false;
        private string text = string.Empty;
        bool sendSMS = false;
        bool sendEmail = false;
        /// <summary>
        /// Read by comboJobcardNo_SelectionChanged: while true, picking a job card only refreshes
        /// its trans id and leaves the entered lines alone.
        /// </summary>
        bool editTransaction = false;
        public bool isReposting = false;
        bool atEditMode = false;
        /// <summary>
        /// Order matters here: the helpers must exist before the binding and list steps that use
        /// them (vsnd, ah, lh, dch, ch). The event handlers are attached near the end, so assigning
        /// the initial ItemsSource values cannot trigger the branch, location or job card cascades.
        /// </summary>
        public JobCardInvoiceUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            dch = new DataConnHelper();
            _fmData = fmData;
            _viewModel = new AutoServiceViewModel(Convert.ToInt32(_fmData.MenuItemId));
            ch = new ConfigurationHelper();
            ah = new AutoServiceHelper();
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            abh = new AccountBarcodeHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            msh = new MSGHelper();
            constructorOpen = true;
            userRequiredBodyDict = new Dictionary<string, string>();
            userRequiredBodyDict1 = new Dictionary<string, string>();
            ApplyingDataContextAndItemsSources();
            AssignComboBoxesItemsSource();
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            ApplyingScreenConfiguration();
            // Shows the product alias columns in the body and footer grids; the first argument is
            // passed as null.
            ch.EnablemasterAlias(null, dgtmpProductAlias, dgtcFtrProductAlias);
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            GotFocusForTextFields();
            Events();
            EnableOrDisableFieldsBasedOnOptions();
        }
        /// <summary>
        /// LC means the product-wise labour charge option. It both shows the LC columns and,
        /// through HideLabourTabWhenOptionEnabled, hides the separate labour tab. These methods
        /// only ever turn things on or hide them; nothing is reversed when an option is off, so the
        /// XAML defaults stay in force.
        /// </summary>
        private void EnableOrDisableFieldsBasedOnOptions()
        {
            EnableInclusiveInSales();
            HideLabourTabWhenOptionEnabled();
            EnableRefundFunctionality();
            EnableLCColumnsWhenOptionEnabled();
        }
        private void EnableLCColumnsWhenOptionEnabled()
        {
            // Each body column made visible here has a footer column of the same name with Ftr
            // added (15 of each), so the footer totals appear together with the body columns.
            if (LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
            {
                spLCNet.Visibility = Visibility.Visible;
                dgtcLabourChargesRate.Visibility = Visibility.Visible;
                dgtcLabourCharges.Visibility = Visibility.Visible;
                dgtcLCST.Visibility = Visibility.Visible;
                dgtcLCSTRate.Visibility = Visibility.Visible;
                dgtcLCNet.Visibility = Visibility.Visible;

                dgtcTotalNet.Visibility = Visibility.Visible;

                dgtcLCDisc.Visibility = Visibility.Visible;
                dgtcLCDiscRate.Visibility = Visibility.Visible;
                dgtcInclLCDisc.Visibility = Visibility.Visible;
                dgtcInclLCGross.Visibility = Visibility.Visible;
                dgtcInclLCRate.Visibility = Visibility.Visible;
                dgtcLCVATRate.Visibility = Visibility.Visible;
                dgtcLCVAT.Visibility = Visibility.Visible;
                dgtcLCCSTRate.Visibility = Visibility.Visible;
                dgtcLCCST.Visibility = Visibility.Visible;

                dgtcFtrTotalNet.Visibility = Visibility.Visible;
                dgtcFtrLabourChargesRate.Visibility = Visibility.Visible;
                dgtcFtrLabourCharges.Visibility = Visibility.Visible;
                dgtcFtrLCNet.Visibility = Visibility.Visible;
                dgtcFtrLCST.Visibility = Visibility.Visible;
                dgtcFtrLCSTRate.Visibility = Visibility.Visible;
                dgtcFtrInclLCGross.Visibility = Visibility.Visible;
                dgtcFtrInclLCRate.Visibility = Visibility.Visible;
                dgtcFtrLCDisc.Visibility = Visibility.Visible;
                dgtcFtrLCDiscRate.Visibility = Visibility.Visible;
                dgtcFtrInclLCDisc.Visibility = Visibility.Visible;
                dgtcFtrLCVATRate.Visibility = Visibility.Visible;
                dgtcFtrLCVAT.Visibility = Visibility.Visible;
                dgtcFtrLCCSTRate.Visibility = Visibility.Visible;
                dgtcFtrLCCST.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// The cash account combo gets its items only when refunds are enabled; otherwise it stays
        /// hidden and unfilled.
        /// </summary>
        private void EnableRefundFunctionality()
        {
            if (LoginUserOptions.EnableRefundFunctionalityInJobcardInvoice)
            {
                spRefund.Visibility = Visibility.Visible;
                spCashAccount.Visibility = Visibility.Visible;
                comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            }
        }
        private void HideLabourTabWhenOptionEnabled()
        {
            // The labour tab is hidden under either option, so turning on product-wise labour
            // charges also removes the separate labour grid from view.
            if (LoginUserOptions.HideLabourTabInJobcardInvoices || LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
            {
                labourTabItem.Visibility = Visibility.Collapsed;
                spLabour.Visibility = Visibility.Collapsed;
            }
        }
        private void EnableInclusiveInSales()
        {
            // Only ever sets Inclusive to true; when the option is off, the header keeps whatever
            // value the view model gave it.
            if (LoginUserOptions.InclusiveInSales)
            {
                _viewModel._headerData.Inclusive = true;
            }
        }
        private void Events()
        {
            // The LoadingRow handlers number the rows, and the RowEditEnding handlers run the row
            // processing after a cell edit is committed.
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody1.LoadingRow += dgBody1_LoadingRow;
            dgBody1.RowEditEnding += dgBody1_RowEditEnding;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;
            comboJobcardNo.SelectionChanged += comboJobcardNo_SelectionChanged;
            comboContraAccount.SelectionChanged += comboContraAccount_SelectionChanged;
            Loaded += JobCardInvoiceUC_Loaded;
        }
        /// <summary>
        /// Header, voucher display and barcode panels share the same header object, so a change
        /// made through one panel appears in the others.
        /// </summary>
        private void ApplyingDataContextAndItemsSources()
        {
            wpHeader.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            spBarcode.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._invoiceBodyDataSource;
            dgBody1.ItemsSource = _viewModel._labourBodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            dgFooter1.ItemsSource = _viewModel._footerLabourDataSource;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            // Builds the last voucher number display from the series and number carried in the
            // menu data.
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
        }
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // The quality check option chooses which stored procedures supply the job cards that
            // can be invoiced.
            if (LoginUserOptions.EnableQualityCheck)
                _viewModel.JobcardList = GetQualityCheckJobcardList();
            else
                _viewModel.JobcardList = GetJobcardList();
            // Clearing ItemsSource first makes the combo drop its old items and rebind, even if
            // the list reference were unchanged.
            comboJobcardNo.ItemsSource = null;
            comboJobcardNo.ItemsSource = _viewModel.JobcardList;
        }
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetStorageBinsList();
        }
        /// <summary>
        /// Cascade: a branch with Id &gt; 0 loads its locations; no branch, or Id 0 or less, gives
        /// an empty list. Storage bins and job cards are then reloaded, because both depend on the
        /// branch.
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
            // Runs with whatever location the header still holds, so bins stay filled only while
            // the header location is valid.
            GetStorageBinsList();
            if (LoginUserOptions.EnableQualityCheck)
                _viewModel.JobcardList = GetQualityCheckJobcardList();
            else
                _viewModel.JobcardList = GetJobcardList();
            comboJobcardNo.ItemsSource = _viewModel.JobcardList;
        }
        private void GetStorageBinsList()
        {
            // Both branch and location must be set with positive ids; only the location id goes to
            // the query. If either is missing the bin combo gets an empty list rather than null.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0
                        && _viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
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
        /// Selecting the whole text on focus lets typing replace the current kilometre or day value
        /// instead of adding to it.
        /// </summary>
        public void GotFocusForTextFields()
        {
            txtCurrentKms.GotFocus += txtCurrentKms_GotFocus;
            txtDaysForNextService.GotFocus += txtDaysForNextService_GotFocus;
            txtAvgKmsPerDay.GotFocus += txtAvgKmsPerDay_GotFocus;
            txtNextServiceKms.GotFocus += txtNextServiceKms_GotFocus;
        }
        private void txtCurrentKms_GotFocus(object sender, RoutedEventArgs e) { txtCurrentKms.SelectAll(); }
        private void txtDaysForNextService_GotFocus(object sender, RoutedEventArgs e) { txtDaysForNextService.SelectAll(); }
        private void txtAvgKmsPerDay_GotFocus(object sender, RoutedEventArgs e) { txtAvgKmsPerDay.SelectAll(); }
        private void txtNextServiceKms_GotFocus(object sender, RoutedEventArgs e) { txtNextServiceKms.SelectAll(); }
        private void dgBody1_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBody1RowEditEndingProcess(sender as DataGrid, e);
        }
        private void dgBody1_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers count from 1: the row at index 0 shows "1", the row at index 4 shows
            // "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void JobCardInvoiceUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows the last voucher number before any report-driven loading can replace the
            // header.
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ScreenLoadingFromReport();
        }
        /// <summary>
        /// The report list is read by position: [0] is passed as the first argument, [1] is parsed
        /// as an int transaction value, and [2] names the action. At least three entries are
        /// needed. An unknown action string does nothing, and a non-numeric [1] makes
        /// Convert.ToInt32 throw.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            ReportHelper rh = new ReportHelper();
            List<string> listFromReport = rh.ScreenLoadingFromReport(_fmData);
            if (listFromReport != null && listFromReport.Count > 2)
            {
                if (listFromReport[2] == "Edit")
                {
                    EditMechanism(listFromReport[0], Convert.ToInt32(listFromReport[1]));
                }
                else if (listFromReport[2] == "View")
                {
                    ViewMechanism(listFromReport[0], Convert.ToInt32(listFromReport[1]));
                    // Only the View path hides the save and edit-transaction controls after
                    // loading.
                    new ReportHelper().HideSaveAndEditTransactionOnView(this);
                }
                else if (listFromReport[2] == "Print")
                {
                    ReprintMechanism(listFromReport[0], Convert.ToInt32(listFromReport[1]));
                }
                else if (listFromReport[2] == "Delete")
                {
                    DeleteMechanism(listFromReport[0], Convert.ToInt32(listFromReport[1]));
                }
            }
        }
        private void comboVehicle_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.VehicleComboBox_PreviewTextInput(sender as ComboBox, e);
        }
        /// <summary>
        /// Configuration-only construction: none of the helpers or the view model are created and
        /// no events are wired, so only the label type ids are usable on an instance built this
        /// way.
        /// </summary>
        public JobCardInvoiceUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            // Branch, location and storage bin labels get fixed integers, while the other labels
            // use ids converted from MstTypeId.
            lblBranch.TypeId = 7;
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            lblServiceExecutive.TypeId = Convert.ToInt32(MstTypeId.ServiceExecutive);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.Account);
            lblLabourAccount.TypeId = Convert.ToInt32(MstTypeId.Account);
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
        }
        /// <summary>
        /// Each combo box gets the master type id for its master list; the account and voucher type
        /// combos are left unchanged here.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.Branch);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            comboServiceExecutive.TypeId = Convert.ToInt32(MstTypeId.ServiceExecutive);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.Location);
            comboStorageBin.TypeId = Convert.ToInt32(MstTypeId.StorageBin);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
        }
        /// <summary>
        /// Returns an empty list when no branch is chosen or when the query returns nothing. The
        /// accidental workflow option picks the stored procedure. Each child element of the result
        /// adds its JobcardNo attribute, and children without that attribute are skipped. For
        /// example, children with JobcardNo J1, none, and J2 give [J1, J2]. Duplicates are kept,
        /// and order follows the result.
        /// </summary>
        private List<string> GetJobcardList()
        {
            List<string> jobcardList = new List<string>();
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                XElement xeleJobcardList = _viewModel.GetFilterXElement();
                string jobcardListStr = string.Empty;
                if (LoginUserOptions.EnableAccidentalWorkflowInService)
                    jobcardListStr = dch.GetResultFromDataBase(Convert.ToString(SPName.AccidentalJobcardListForInvoiceSP), xeleJobcardList, TransType.GetAccidentalJobcardList.ToString());
                else
                    jobcardListStr = dch.GetResultFromDataBase(Convert.ToString(SPName.JobcardListForInvoiceSP), xeleJobcardList, TransType.GetJobcardList.ToString());
                if (!string.IsNullOrEmpty(jobcardListStr))
                {
                    XElement jobcardListXele = XElement.Parse(jobcardListStr);
                    foreach (XElement xele in jobcardListXele.Elements())
                    {
                        if (xele.Attribute("JobcardNo") != null)
                        {
                            jobcardList.Add(xele.Attribute("JobcardNo").Value);
                        }
                    }
                }
            }
            return jobcardList;
        }
        /// <summary>
        /// Same parsing and branch rule as GetJobcardList, but it queries the quality check
        /// procedures, so only job cards returned by those appear when the quality check option is
        /// on.
        /// </summary>
        private List<string> GetQualityCheckJobcardList()
        {
            List<string> jobcardList = new List<string>();
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                XElement xeleJobcardList = _viewModel.GetFilterXElement();
                string jobcardListStr = string.Empty;
                if (LoginUserOptions.EnableAccidentalWorkflowInService)
                    jobcardListStr = dch.GetResultFromDataBase(Convert.ToString(SPName.AccidentalQualityCheckJobcardListSP), xeleJobcardList, TransType.GetAccidentalQualityCheckJobcardList.ToString());
                else
                    jobcardListStr = dch.GetResultFromDataBase(Convert.ToString(SPName.QualityCheckJobcardListSP), xeleJobcardList, TransType.GetQualityCheckJobcardList.ToString());
                if (!string.IsNullOrEmpty(jobcardListStr))
                {
                    XElement jobcardListXele = XElement.Parse(jobcardListStr);
                    foreach (XElement xele in jobcardListXele.Elements())
                    {
                        if (xele.Attribute("JobcardNo") != null)
                        {
                            jobcardList.Add(xele.Attribute("JobcardNo").Value);
                        }
                    }
                }
            }
            return jobcardList;
        }
        private void AssignComboBoxesItemsSource()
        {
            // These lists are loaded from helpers here; the other combos read lists the view model
            // already holds.
            _viewModel.ServiceTypeList = ah.GetServiceTypeData();
            _viewModel.IssueTypeList = ah.GetIssueTypeData();
            _viewModel.NonInventoryProductList = lh.GetTop50ItemMstListByIsInventory(MstTypeId.Product, MasterType.NonInventory);
            comboBranch.ItemsSource = _viewModel.BranchList;

            // Insurance company choices are limited to the top 50 accounts in the parties group.
            _viewModel.InsuranceCompanyAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, MasterType.Account);

            comboInsuranceCompanyAccount.ItemsSource = _viewModel.InsuranceCompanyAccountList;

            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;

            comboLabourAccount.ItemsSource = _viewModel.LabourContraAccountList;
            

            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            // Starts with the view model's current job card list; branch and date changes replace
            // it later.
            comboJobcardNo.ItemsSource = _viewModel.JobcardList;
            comboServiceExecutive.ItemsSource = _viewModel.ServiceExecutiveList;
            // Must run after the ServiceExecutiveList binding above, because both paths in it
            // reuse that list.
            AssignSettingsBasedAdditionalSeriveExecutiveComboBoxItemsSource();
            dgComboClaim.ItemsSource = _viewModel.ClaimList;
            // Both the item grid and the labour grid issue type columns are bound to the same
            // IssueTypeList instance.
            dgComboIssueType.ItemsSource = _viewModel.IssueTypeList;
            _viewModel.RoundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.RoundoffTypeList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboDivision.ItemsSource = _viewModel.DivisionList;
            dgComboIssueType1.ItemsSource = _viewModel.IssueTypeList;
            comboCostCentre.ItemsSource = _viewModel.CostCentresList;
        }
        /// <summary>
        /// The trans id is always looked up. Clearing values and copying header data to the body
        /// happen only when editTransaction is false, so a loaded transaction keeps its lines.
        /// </summary>
        private void comboJobcardNo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.GetJobcardTransIdBasedOnJobcardNo();
            if (!editTransaction)
            {
                _viewModel.ClearingValuesWhenSelectionChanged();
                _viewModel.SetHeaderValuesToBodyWhenJobcardNoChanged();
            }
        }
        private void AssignSettingsBasedAdditionalSeriveExecutiveComboBoxItemsSource()
        {
            // Settings are fetched per menu item, so two menus using this screen can map the
            // additional executive combos differently.
            XElement xeleSettings = new XElement("JobCardInvoicesSettings",
                 new XElement("JobCardInvoicesSettingsData",
                     new XAttribute("MenuItemId", _fmData.MenuItemId)));
            string retSettingsXele = dch.GetResultFromDataBase(SPName.JobCardInvoicesSettingsSP.ToString(), xeleSettings, TransType.GetJobCardInvoicesSettings.ToString());
            if (!string.IsNullOrEmpty(retSettingsXele))
            {
                XElement retSettingsXele1 = XElement.Parse(retSettingsXele);
                if (retSettingsXele1 != null && retSettingsXele1.HasElements)
                {
                    List<CommonMstData> serviceExecutiveListWithCategoryProperty = GetServiceExecutiveListWithCategoryProperty();

                    // Each settings row must carry ServiceExecutiveComboName and CategoryId, and
                    // "combo" plus the name must resolve to a CustomComboBox in wpHeader's name
                    // scope. For example, name ServiceExecutive2 with CategoryId 4 gives
                    // comboServiceExecutive2 only the executives whose ParentId is 4.
                    foreach (XElement xele in retSettingsXele1.Elements())
                    {
                        string serviceExecutiveComboName = xele.Attribute("ServiceExecutiveComboName").Value;
                        CustomComboBox cbServExecutive = this.wpHeader.FindName("combo" + serviceExecutiveComboName) as CustomComboBox;
                        long categoryId = Convert.ToInt64(xele.Attribute("CategoryId").Value);
                        if (categoryId > 0)
                        {
                            List<CommonMstData> asServExecutiveList =
                                serviceExecutiveListWithCategoryProperty.Where(x => x.ParentId.Equals(categoryId)).ToList();
                            // If no executive has that category, the combo keeps its previous
                            // ItemsSource rather than getting an empty list.
                            if (asServExecutiveList != null && asServExecutiveList.Count > 0)
                            {
                                cbServExecutive.ItemsSource = asServExecutiveList;
                            }
                        }
                        else
                        {
                            // A CategoryId of zero or less means no category filter, so the full
                            // service executive list is used.
                            cbServExecutive.ItemsSource = _viewModel.ServiceExecutiveList;
                        }
                    }
                }
                else
                {                    
                    // With no settings rows, or an empty response, all five additional combos fall
                    // back to the full list. Combos not named in existing settings are not filled
                    // by the settings loop.
                    AssignGeneralBasedAdditionalServiceExecutiveComboItemsSource();
                }
            }
            else
            {               
                AssignGeneralBasedAdditionalServiceExecutiveComboItemsSource();
            }
        }
        /// <summary>
        /// Joins each MstId and CategoryId pair from the database to the logged-in session's master
        /// list by Id. It takes the first match, sets its ParentId to the category, and collects
        /// it. MstIds missing from the session list are skipped, and an empty result returns an
        /// empty list.
        /// </summary>
        private List<CommonMstData> GetServiceExecutiveListWithCategoryProperty()
        {
            List<CommonMstData> ltsServiceExecutives = new List<CommonMstData>();
            // The request element carries no attributes, so the procedure receives no filter.
            XElement xeleSve = new XElement("Empty");
            string retSveXele = dch.GetResultFromDataBase(SPName.ServiceExecutiveCategorySP.ToString(), xeleSve, TransType.GetServiceExecutiveCategories.ToString());
            if (!string.IsNullOrEmpty(retSveXele))
            {
                XElement retSveXele1 = XElement.Parse(retSveXele);
                foreach (XElement xele in retSveXele1.Elements())
                {
                    List<CommonMstData> asServExecutive =
                        LoginUserSession._LoginMstDataList.Where(
                            x => x.Id.Equals(Convert.ToInt64(xele.Attribute("MstId").Value))).ToList();
                    if (asServExecutive.Count > 0)
                    {
                        CommonMstData asServExecutive1 = asServExecutive[0];
                        asServExecutive1.ParentId = Convert.ToInt64(xele.Attribute("CategoryId").Value);
                        ltsServiceExecutives.Add(asServExecutive1);
                    }
                }
            }
            return ltsServiceExecutives;
        }
        /// <summary>
        /// All five additional service executive combos share the single ServiceExecutiveList
        /// instance.
        /// </summary>
        private void AssignGeneralBasedAdditionalServiceExecutiveComboItemsSource()
        {
            comboServiceExecutive1.ItemsSource = _viewModel.ServiceExecutiveList;
            comboServiceExecutive2.ItemsSource = _viewModel.ServiceExecutiveList;
            comboServiceExecutive3.ItemsSource = _viewModel.ServiceExecutiveList;
            comboServiceExecutive4.ItemsSource = _viewModel.ServiceExecutiveList;
            comboServiceExecutive5.ItemsSource = _viewModel.ServiceExecutiveList;
        }
    }
}
