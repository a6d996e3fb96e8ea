/*
 * Records a stock conversion voucher on a WPF user control: consumed products are entered in
 * dgBody, produced products in dgBody1, and a header panel is bound to the view model's header
 * data. The menu-data constructor builds the helpers, binds the grids and applies per-role screen
 * configuration. The Loaded event then acts on any edit, view, print or delete request passed in
 * from a report. The ITransaction methods route each action through a mechanism that validates
 * rows, builds an XElement and sends it to a stored procedure. The editMode, voucher series and
 * number fields carry a loaded voucher through to its update or print.
 */
using DevExpress.Xpf.Editors.Settings;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using FensaLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ValdaVio;
using ZendaVan;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor;
using System.Windows.Media;
using ZendaVan.Configuration;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for StockConversionUC.xaml
    /// </summary>
    public partial class StockConversionUC : UserControl, TalleTor.Rules.ITransaction
    {

        #region Declarations
        /// <summary>
        /// The menu data this screen was opened with. It supplies the menu item id, lock days and
        /// the last saved voucher series and number, and SaveMechanism writes the new voucher back
        /// into it so SetColorToTheLastVoucherNo can show it later.
        /// </summary>
        private TalleTor.Constants.LandevelMenuItemData _fmData;
        /// <summary>
        /// Public view model that owns the header data, the input and output row collections, the
        /// master lists and the trans id; the grids, panels and XElement builders on this screen
        /// all read from it.
        /// </summary>
        public StockConversionViewModel _viewModel;
        /// <summary>
        /// Fixed to ProductionWithMGR in PrepareConstructorObjects. It is used for the header
        /// XElement, the edit and reprint lookups and the print helpers, while screen
        /// configuration, voucher series and validation calls use _fmData.MenuItemId instead.
        /// </summary>
        private TalleTor.LandevelEnums.MenuItemId _menuItemId;
        /// <summary>
        /// Current voucher series. Its starting value is only the fallback handed to
        /// GetAdvancedVoucherSeries; each save replaces it with the computed series, and reprint
        /// and manual voucher entry overwrite it with the series the user gave.
        /// </summary>
        private String _voucherSeries = "PPM";
        /// <summary>
        /// Current voucher number. It receives the number returned by a save, the number typed for
        /// a reprint or manual voucher, or the edited number when printing after an update, and
        /// PrintMechanism stamps it onto the header.
        /// </summary>
        private int voucherNo;
        /// <summary>
        /// True once DoEditMechanism has loaded a stored voucher. It makes saves and prints update
        /// rather than insert, leaves the voucher element out of the save XML and restricts some
        /// row deletions; a successful save, ViewMechanism and printing after an update set it back
        /// to false.
        /// </summary>
        private bool editMode = false;
        private String text = String.Empty;
        /// <summary>
        /// Number of the voucher loaded for edit, kept so the update can record the prior state,
        /// report which voucher changed and, when printing after the update, become voucherNo.
        /// </summary>
        private int editedVoucherNo;
        /// <summary>
        /// Series matching editedVoucherNo, already upper-cased by EditMechanism before it is
        /// stored here.
        /// </summary>
        private String editedVoucherSeries;
        /// <summary>
        /// The helper fields below are created only in PrepareConstructorObjects. The
        /// configuration-only constructor leaves them and _viewModel null, so that instance
        /// supports label setup and nothing that touches the database.
        /// </summary>
        private ConfigurationHelper ch;
        private ListHelper lh;
        private ReportHelper rh;
        private SequenceHelper sh;
        private AccountBarcodeHelper abh;
        /// <summary>
        /// Filled by reference when the Body and Body1 screen configuration is applied; both grids
        /// write into the same dictionary.
        /// </summary>
        private Dictionary<string, string> userRequiredBodyDict;
        private TrailVersionHelper tvh;
        private DataConnHelper dch;
        private MSGHelper msh;
        private VoucherSeriesNoDisplayHelper vsd;
        /// <summary>
        /// Stays false until PrepareConstructorObjects has created the helpers; the product combo
        /// Loaded handlers test it before using lh and ch.
        /// </summary>
        private bool constructorOpen = false;
        /// <summary>
        /// Highest barcode instance number reported by the barcode helper.
        /// GetBarcodesForAccountModule keeps it from decreasing, and GetXElementForSave writes it
        /// as MaxInstNoData when RMA is on.
        /// </summary>
        private int barcodeInstNo = 0;
        /// <summary>
        /// Highest PLU instance number reported after part number generation; while it is zero, no
        /// PLU element is added to the save XML.
        /// </summary>
        private Int64 pluMaxInstNo = 0;
        /// <summary>
        /// Raised by btnBarcode_Click for the length of one save; SaveTransactionProcess tests it
        /// to decide whether barcode files are generated and printed.
        /// </summary>
        private bool isBarcodeGenerate = false;
        /// <summary>
        /// The dialogs below are kept in fields so their row and serial lists can be read after
        /// ShowDialog returns. uc is the output serial dialog, scb the input one, and cwin is the
        /// window shared by both.
        /// </summary>
        BarcodeGenerationUC uc;
        RalbeFen.Helpers.StockConvertionBarcodeGenerationUC scb;
        CustomWindow cwin;
        /// <summary>
        /// Modify window for an output row in edit mode; the OK and Close handlers read its header
        /// data and its saved serial copy.
        /// </summary>
        StockConversionEditBodyWindow editModifyUC;
        #endregion
        #region Constructor

        /// <summary>
        /// Constructor used when the screen is opened from the menu. XAML controls must exist
        /// before PrepareConstructorObjects binds them, so InitializeComponent runs first.
        /// </summary>
        public StockConversionUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        /// <summary>
        /// Constructor used by the configuration tools. It only sets the custom label type ids and
        /// does not create helpers, bind data or subscribe any events in code.
        /// </summary>
        public StockConversionUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        #endregion
        #region Events


        /// <summary>
        /// Subscribed in PrepareConstructorObjects after all bindings and helpers are in place.
        /// </summary>
        private void StockConversionUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingProcess();
        }

        /// <summary>
        /// Subscribed after the combos receive their item sources, so it reacts to later selection
        /// changes.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetStorageBinsList();
        }


        private void GetStorageBinsList()
        {
            // Storage bins are loaded only when both branch and location are chosen. Otherwise the
            // list is empty.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                // Only the location id is passed to the lookup; the branch test above just decides
                // whether the lookup runs.
                _viewModel.StorageBinList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<PrivoLia.CommonMstData>();
            }

            // The combo is given the new list object each time, because the view model property is
            // replaced rather than changed in place.
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing branch reloads the locations and then the bins, so bins from an earlier
            // branch are never left showing.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                // Locations are fetched for the selected branch id; the bin list is then rebuilt
                // from the location selection.
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<PrivoLia.CommonMstData>();
            }

            comboLocation.ItemsSource = _viewModel.LocationList;

            GetStorageBinsList();
        }
        #endregion

        #region Preparing Constructor Objects

        /// <summary>
        /// Builds everything the screen needs in a fixed order. Helpers and the view model come
        /// first because AssignComboBoxItemSource queries the database through lh and dch, and
        /// ApplyingScreenConfiguration needs ch and the dictionary. Data contexts, configuration,
        /// currency and event subscriptions follow, and the option-driven column visibility is
        /// applied last.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            dch = new DataConnHelper();
            msh = new MSGHelper();
            vsd = new GarlaRex.VoucherSeriesNoDisplayHelper();
            // Set before the view model so the same fixed id reaches the header XElement and the
            // edit, reprint and print calls.
            _menuItemId = TalleTor.LandevelEnums.MenuItemId.ProductionWithMGR;
            // The view model is built from the menu item id in the menu data, not from the fixed
            // id above.
            _viewModel = new StockConversionViewModel(_fmData.MenuItemId);
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            sh = new SequenceHelper();
            rh = new ReportHelper();
            tvh = new TrailVersionHelper();
            abh = new AccountBarcodeHelper();
            userRequiredBodyDict = new Dictionary<string, string>();
            // Product combos focus and load their lists only after this flag is set, which keeps
            // templates loaded during setup from doing that work.
            constructorOpen = true;
            // The header panel, voucher display and both serial number panels share one header
            // data object, so a field set in one is seen by the others.
            wpHeader.DataContext = _viewModel._headerData;
            AssignComboBoxItemSource();

            // The grids are bound directly to the view model collections, which the rest of this
            // control edits in place rather than replacing.
            dgBody.ItemsSource = _viewModel._inputDataSource;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            wpSerialNo.DataContext = _viewModel._headerData;
            wpopSerialNo.DataContext = _viewModel._headerData;
            // The header shows the last saved voucher from the menu data until a new one is saved.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            dgBody1.ItemsSource = _viewModel._outputDataSource;

            #region For ScreenConfigurations
            // Applied after the panels have their data contexts and before any grid event is
            // subscribed; it needs ch and userRequiredBodyDict, both created above.
            ApplyingScreenConfiguration();
            #endregion

            DateTime companyCurrencyRegisteredDate;
            // The header currency is the company currency; the registration date returned with it
            // is not used.
            _viewModel._headerData.Currency = ch.GetCompanyCurrencyForOpeningStock(out companyCurrencyRegisteredDate);

            #region Events Subscription
            // Row numbering and automatic blank-row appending are wired here for both grids.
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody1.LoadingRow += dgBody1_LoadingRow;
            dgBody1.RowEditEnding += dgBody1_RowEditEnding;

            Loaded += StockConversionUC_Loaded;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            #endregion

            // With RMA on, output line info is read-only because it is built from the chosen
            // serials; with RMA off, the consignment, second part number, manual barcode, unique
            // and RMA columns of the output grid are hidden.
            if (LoginUserOptions.EnableRMA)
            {
                dgtcOutputLineInfo.IsReadOnly = true;
            }
            else
            {
                dgtcConsignmentNo.Visibility = Visibility.Hidden;
                dgtcPartNo2.Visibility = Visibility.Hidden;
                dgckbManualBarcode.Visibility = Visibility.Hidden;
                dgckbIsUnique.Visibility = Visibility.Hidden;
                dgtmpRMA.Visibility = Visibility.Hidden;
            }

            #region For Product Attributes
            EnableTransactionLevelProductAttributes();
            #endregion

            // Each grid gets its sequence settings before its IsUnique column is looked up by
            // display index; the output grid is handled here and the input grid at the second call
            // below.
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody1);

            #region 88 - Do not Allow Duplicate Barcodes

            if (LoginUserOptions.DoNotAllowDuplicateBarcode)
            {
                SetIsUniqueasReadonly();
            }

            #endregion


            sh.SequenceWiseBodySettingProcess(_fmData, dgBody);
            #region 88 - Do not Allow Duplicate Barcodes

            if (LoginUserOptions.DoNotAllowDuplicateBarcode)
            {
                SetIsUniquesReadonly();
            }

            #endregion

            // The matching input-side settings: without RMA, input line info is read-only and the
            // serial entry group boxes, issued quantity, manual barcode, unique and RMA columns
            // are hidden.
            if (!LoginUserOptions.EnableRMA)
            {
                dgtcInputLineInfo.IsReadOnly = true;
                gbSerialNo.Visibility = Visibility.Hidden;
                gbopSerialNo.Visibility = Visibility.Hidden;
                dgtcIssuedQty.Visibility = Visibility.Hidden;
                dgckbManualBarcodes.Visibility = Visibility.Hidden;
                dgckbIsUniques.Visibility = Visibility.Hidden;
                dgtmpRMA1.Visibility = Visibility.Hidden;
            }


            // InputQty holds the Increment By multiplier. It starts at 1, which InputQtyAddProcess
            // rejects, so a factor must be typed before quantities are scaled.
            _viewModel._headerData.InputQty = 1;

        }

        /// <summary>
        /// Feeds the header combos. Branches are read as the first 50 transaction masters and
        /// conversion processes from ConversionProcessListLoading, while the price list and
        /// executive combos take whatever lists the view model already holds. Input and output
        /// price lists share one list, as do the input and output quick-add product combos.
        /// </summary>
        private void AssignComboBoxItemSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId._001_1101_Branch, MasterType.TransactionMaster);
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboInputPriceList.ItemsSource = _viewModel.PriceListList;
            comboOutputPriceList.ItemsSource = _viewModel.PriceListList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            _viewModel.ConversionProcessList = ConversionProcessListLoading();
            comboConversionProcess.ItemsSource = _viewModel.ConversionProcessList;
            _viewModel.BarCodePolicyList = new MstHelper().GetBarcodePolicyList();
            comboBarcodePolicy.ItemsSource = _viewModel.BarCodePolicyList;
            _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            comboWSProduct.ItemsSource = _viewModel.WSProductList;
            comboOPWSProduct.ItemsSource = _viewModel.WSProductList;
        }

        /// <summary>
        /// Shows the brand, category and subcategory columns only when transaction-level product
        /// attributes are enabled, and hides them otherwise.
        /// </summary>
        private void EnableTransactionLevelProductAttributes()
        {
            if (LoginUserOptions.EnableTransactionLevelProductAttributes)
            {
                dgBrand.Visibility = System.Windows.Visibility.Visible;
                dgCategory.Visibility = System.Windows.Visibility.Visible;
                dgSubCategory.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                dgBrand.Visibility = System.Windows.Visibility.Hidden;
                dgCategory.Visibility = System.Windows.Visibility.Hidden;
                dgSubCategory.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        #endregion

        #region Special cases
        #endregion

        #region Do Not Allow Duplicate Barcodes
        /// <summary>
        /// Finds the output grid column at the display index of the IsUnique column and makes it
        /// read-only; a null column leaves the grid unchanged.
        /// </summary>
        private void SetIsUniqueasReadonly()
        {
            int index = dgckbIsUnique.DisplayIndex;
            DataGridColumn column = dgBody1.ColumnFromDisplayIndex(index);
            if (column != null)
            {
                column.IsReadOnly = true;
            }
        }
        /// <summary>
        /// Input grid counterpart, using the display index of the dgckbIsUniques column on dgBody.
        /// </summary>
        private void SetIsUniquesReadonly()
        {
            int index = dgckbIsUniques.DisplayIndex;
            DataGridColumn column = dgBody.ColumnFromDisplayIndex(index);
            if (column != null)
            {
                column.IsReadOnly = true;
            }
        }

        #endregion
        #region MstType Assigning
        //MstTypeIds - Labels
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblInputPriceList.TypeId = Convert.ToInt32(MstTypeId._021_1104_PriceList);
            lblOutputPriceList.TypeId = Convert.ToInt32(MstTypeId._021_1104_PriceList);
            lblConversionProcess.TypeId = Convert.ToInt32(MstTypeId._163_1139_ConversionProcess);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId._012_1106_Employee);
            lblBarcodePolicy.TypeId = Convert.ToInt32(MstTypeId._216_1685_BarcodeStructure);
        }
        //MstTypeIds - ComboBoxes
        private void SettingMstTypeIdsToCustomComboBoxForConfiguration()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId._001_1101_Branch);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId._002_1102_Location);
            comboStorageBin.TypeId = Convert.ToInt32(MstTypeId._052_1147_StorageBins);
            comboInputPriceList.TypeId = Convert.ToInt32(MstTypeId._021_1104_PriceList);
            comboOutputPriceList.TypeId = Convert.ToInt32(MstTypeId._021_1104_PriceList);
            comboConversionProcess.TypeId = Convert.ToInt32(MstTypeId._163_1139_ConversionProcess);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId._012_1106_Employee);
            comboBarcodePolicy.TypeId = Convert.ToInt32(MstTypeId._216_1685_BarcodeStructure);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the screen configuration stored for this menu item and the logged-in user role.
        /// Header settings go to the header panel, the input serial panel and the voucher display;
        /// Body settings go to dgBody and Body1 to dgBody1, each with its own custom run binding
        /// panel. Other element names are ignored, and a missing or empty configuration leaves the
        /// designed layout.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement element = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (element != null && element.HasElements)
            {
                foreach (XElement eData in element.Elements())
                {
                    if (eData.Name.ToString() == "Header")
                    {
                        List<XElement> elements = eData.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(elements, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(elements, _viewModel._headerData, wpSerialNo);
                        ch.GetTopFieldsConfiguraion(elements, wpVoucherDisplay);
                    }
                    else if (eData.Name.ToString() == "Body")
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, null, wpCustomRunBinding, eData, ref userRequiredBodyDict);
                    }
                    else if (eData.Name.ToString() == "Body1")
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody1, null, wpOCustomRunBinding, eData, ref userRequiredBodyDict);
                    }

                }
            }

        }

        /// <summary>
        /// Runs on each Loaded event: shows the last saved voucher in display mode 0, applies
        /// control focus to the header, then carries out any action requested from a report.
        /// </summary>
        private void LoadingProcess()
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.ControlFocusApplying(wpHeader);

            ScreenLoadingFromReport();

        }
        #region Report

        /// <summary>
        /// Asks the report helper whether this screen was opened to act on a voucher. Unknown
        /// action words and lists of fewer than three entries are ignored, and a non-numeric number
        /// makes Convert.ToInt32 throw.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            List<string> resultParams = rh.ScreenLoadingFromReport(_fmData);
            if (resultParams != null && resultParams.Count > 2)
            {
                // The report request is read as series, number, then action, so at least three
                // values are needed.
                if (resultParams[2] == "Edit")
                {
                    EditMechanism(resultParams[0], Convert.ToInt32(resultParams[1]));
                }
                else if (resultParams[2] == "View")
                {
                    ViewMechanism(resultParams[0], Convert.ToInt32(resultParams[1]));
                    // View also hides the save and edit actions on this screen.
                    rh.HideSaveAndEditTransactionOnView(this);
                }
                else if (resultParams[2] == "Print")
                {
                    ReprintMechanism(resultParams[0], Convert.ToInt32(resultParams[1]));
                }
                else if (resultParams[2] == "Delete")
                {
                    // Delete runs the usage check first, so a voucher whose stock or barcodes were
                    // used is not removed.
                    if (ValidationForAccountingInputQtyEditAndDelete(resultParams[0], Convert.ToInt32(resultParams[1]), "delete"))
                        DeleteMechanism(resultParams[0], Convert.ToInt32(resultParams[1]));
                }
            }
        }

        #endregion
        #endregion
        #region Interface Methods

        public int TransID { get; set; }
        public string TransName { get; set; }
        /// <summary>
        /// Returns a positive value when the insert or update succeeded and 0 otherwise.
        /// </summary>
        public int SaveTransaction()
        {
            return SaveTransactionProcess();

        }

        public void EditTransaction()
        {
            EditTransactionProcess();
        }

        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }

        public bool PrintTransaction()
        {

            return PrintTransactionProcess();

        }

        public bool ReprintTransaction()
        {
            return ReprintTransactionProcess();
        }

        public bool ConfigureTransaction()
        {

            return ConfigureTransactionProcess();
        }

        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
        }

        /// <summary>
        /// Reloads this screen by having the main panel assign the screen for the menu item again,
        /// which discards every unsaved value; the local ch here is a panel helper, not the
        /// configuration helper field.
        /// </summary>
        public void RefreshTransaction()
        {
            MainWindowPanelHelper ch = new MainWindowPanelHelper();
            ch.AssignScreenToContentPanel(_fmData.MenuItemId);
        }

        /// <summary>
        /// Same reload as RefreshTransaction, done only after the user confirms.
        /// </summary>
        public void ClearTransaction()
        {
            if (msh.MessageBox(MessageType.Confirm, "Are you sure want to clear the transaction?", "Yes", "No"))
            {
                MainWindowPanelHelper ch = new MainWindowPanelHelper();
                ch.AssignScreenToContentPanel(_fmData.MenuItemId);
            }
        }

        public int CancelTransaction()
        {

            CancelMechanism();

            // The cancel flow reports its own outcome, so 1 is returned whatever happened.
            return 1;
        }

        /// <summary>
        /// Opens the delete dialog; as with cancel, the dialog flow reports its own outcome and 1
        /// is returned regardless.
        /// </summary>
        public int DeleteTransaction()
        {

            DeleteMechanism();

            return 1;
        }

        public int ImportTransaction()
        {
            return 1;
        }

        /// <summary>
        /// The statement is produced for the StockConversion menu item id, with the menu data
        /// passed for the rest.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {

            ch.GenerateStatementOfRequiredTransaction(
               MenuItemId.StockConversion, _fmData);

            return 1;
        }

        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        /// <summary>
        /// Passes on the fixed 1 returned by ManualVoucherTransactionProcess.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            return ManualVoucherTransactionProcess();
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            // The lock-day limit comes from the menu data, and the date checked is the header
            // date.
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #endregion

        #region Transaction Mechanism
        //Saving, Editing, Updating Mechanism
        private XElement GetXElementForSave()
        {

            // Assembles the save and update payload under one Trans root, in this order: optional
            // voucher data, header, input rows, output rows, then the two production stock ledger
            // elements. With RMA on, barcode, accounting barcode, margin barcode, instance number
            // and attribute elements follow. It reads Branch and Executive from the header, so
            // callers validate the header before calling it.
            XElement xparent = new XElement("Trans");

            // An update leaves TransactedUser as the header already holds it.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            VoucherHelper vch = new VoucherHelper();

            // The series is derived from the menu item, header date, branch and executive series
            // texts and the manual voucher flag, with the current series as the fallback argument;
            // the result stays in _voucherSeries for messages and printing.
            _voucherSeries = vch.GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            // Built on every call, although only the new-voucher branch below adds it; it carries
            // voucherNo, the edited number, editMode, trans id and manual flag.
            XElement voucherData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerData = _viewModel.GetHeaderDataXElement(_menuItemId);
            XElement inputProductDataRowwise = _viewModel.GetInputProductsDataXElementRowWise();
            XElement outputProductDataRowwise = _viewModel.GetOutputProductsDataXElementRowWise();
            XElement productionProcessInputStockLedgerDataRowwiseForOutput = _viewModel.GetProductionProcessInputStockLedgerDataXElementRowWiseForOutput();
            XElement productionProcessOutputStockLedgerDataRowwiseForInput = _viewModel.GetProductionProcessOutputStockLedgerDataXElementRowWiseForInput();


            // In edit mode the voucher element is left out, so the existing series and number are
            // kept.
            if (editMode)
            {
                xparent.Add(headerData, inputProductDataRowwise, outputProductDataRowwise, productionProcessInputStockLedgerDataRowwiseForOutput, productionProcessOutputStockLedgerDataRowwiseForInput);
            }
            else
            {
                xparent.Add(voucherData, headerData, inputProductDataRowwise, outputProductDataRowwise, productionProcessInputStockLedgerDataRowwiseForOutput, productionProcessOutputStockLedgerDataRowwiseForInput);
            }
            if (LoginUserOptions.EnableRMA)
            {
                XElement productsBarcodeDataRowWiseForRetailPurhaseVouchers = _viewModel.GetProductsBarcodeDataXElementRowWiseForRetailPurhaseVouchers();
                XElement accountingBarcodesDataRowWiseForStockConversion = _viewModel.GetAccountingBarcodesDataXElementRowWiseForStockConversion();
                XElement barcodeAttributes = _viewModel.GetBarcodeAttributesDataXElement();
                XElement accountingMarginBarcodesDataRowWiseForRetailPurchaseVouchers = _viewModel.GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfRetailPurhaseVouchers();
                // The highest barcode instance number used is stored with the voucher so it can
                // carry on from there.
                XElement newBarCodeMaxInstNo = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));

                // Barcode attributes are added last even though they are built third.
                xparent.Add(productsBarcodeDataRowWiseForRetailPurhaseVouchers, accountingBarcodesDataRowWiseForStockConversion, accountingMarginBarcodesDataRowWiseForRetailPurchaseVouchers, newBarCodeMaxInstNo, barcodeAttributes);

                // A PLU maximum is written only when part number generation produced one.
                if (pluMaxInstNo > 0)
                {
                    XElement pluMaxInstNoData = new MasterPropertiesHelper().GetMaxProductPLUCodeXElementForAccountingNew(pluMaxInstNo);
                    xparent.Add(pluMaxInstNoData);
                }
            }
            return xparent;
        }

        /// <summary>
        /// Chooses insert or update from editMode. On success it optionally prints barcodes, then
        /// clears the trans id and edit flag; a failed result skips this reset.
        /// </summary>
        private int SaveTransactionProcess()
        {
            int result = 0;
            if (!editMode)
            {
                result = TransSaveProcess();
            }
            else
            {
                result = TransUpdateProcess(false);
            }
            // After any successful save, the trans id and edit flag are reset, so the next save
            // inserts a new voucher.
            if (result > 0)
            {
                // Set only by btnBarcode_Click, so barcode files are produced for saves started
                // from that button.
                if (isBarcodeGenerate)
                {
                    new PrintHelper().BarcodeFileGenerationAndPrintProcessForRMA(_viewModel._headerData, _viewModel._outputDataSource, _viewModel._headerData.BarcodePolicyData.DoubleDesignPanel);
                }
                _viewModel._transId = 0;
                editMode = false;
            }

            return result;
        }


        #region Transaction Mechanism  #region Saving
        /// <summary>
        /// Main Saving Purpose, When ever you are using this purpose, must check the HeaderValidation() and BodyValidation()
        /// </summary>
        /// <returns></returns>
        private int TransSaveProcess()
        {
            // Converts the bool result of SaveMechanism to 1 or 0 for the interface.
            return Convert.ToInt32(SaveMechanism(false));
        }

        /// <summary>
        /// This is the proper mechanism for transaction saving.
        /// This mechanism first checks whether, all fields are valid or not based on configuration and after ensuring that transaction will be saved.
        /// </summary>
        private bool SaveMechanism(bool printMode)
        {
            // Barcodes and auto part numbers are generated before validation, so validation sees
            // the rows as they will be stored.
            if (LoginUserOptions.EnableRMA)
            {
                GetBarcodesForAccountModule();
            }

            if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM)
            {
                // With both RMA and SM on, second part numbers are generated for the view model
                // rows and the helper's PLU maximum is copied for GetXElementForSave.
                abh.AutoGenerationOfPartNo2ForStockConversion(_viewModel);
                pluMaxInstNo = abh.pluMaxInstNo;
            }

            bool result = false;

            // Barcode validation receives trans id 0 when a new voucher is saved, and the current
            // trans id when one is updated.
            if (ValidTransaction() && ch.OnSaveBarcodeValidation(_viewModel._outputDataSource, 0))
            {
                // A fresh trans id is computed on every save as the branch and user maximum plus
                // one, so it is only reserved once the stored procedure commits; two clients
                // saving at once can compute the same value.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                // Built after the new trans id is set, so the payload carries that id.
                XElement xElement = GetXElementForSave();
                // The TTSaver action tells the voucher procedure to insert.
                string _savedData = dch.GetResultFromDataBase(SPName.strSPxVouchers.ToString(), xElement, TransType.TTSaver.ToString());
                // The stored procedure replies with the new voucher number as text. Anything that
                // does not parse as an integer is treated as a failed save and leaves voucherNo at
                // 0.
                result = Int32.TryParse(_savedData, out voucherNo);

                // A parsed value of zero or less counts as failed, but no error message is shown
                // for it, because the else branch only fires when parsing failed.
                if (result && voucherNo > 0)
                {
                    // The saved voucher becomes the last voucher both on screen and in the menu
                    // data, so later reloads of the label show it.
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Confirm, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    comboBranch.Focus();
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    // A print save keeps the rows on screen so PrintMechanism can print them;
                    // PrintMechanism clears the screen itself.
                    if (!printMode)
                        ClearHeaderAndBodyForSaveAndUpdate();
                }
                else if (!result)
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }
            }
            return result;
        }


        private bool GetBarcodesForAccountModule()
        {
            // The barcode helper assigns barcodes to the view model rows, taking editMode into
            // account, and exposes the instance counter it reached.
            bool result = true;
            result = abh.AddingBarcodesAtSavingForAccountOpeningStock(_viewModel, editMode);
            // The barcode instance counter must never go backwards between saves. If the helper
            // reports a lower value than the one already held, the higher value is kept. For
            // example, held 120 and helper 95 gives 120.
            int barCodeInstNoL = barcodeInstNo;
            barcodeInstNo = abh.barcodeInstNo;
            if (barcodeInstNo < barCodeInstNoL)
                barcodeInstNo = barCodeInstNoL;
            return result;
        }
        #endregion

        #region Transaction Mechanism  #region Updating
        /// <summary>
        /// On success the last saved voucher label is restored and RefreshTransaction reloads the
        /// screen for the menu item.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            int result = Convert.ToInt32(UpdateMechanism(printMode));
            if (result > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return result;
        }

        /// <summary>
        /// Update counterpart of SaveMechanism with the same barcode and part number steps. The
        /// trans id is not recomputed, so the payload and the barcode validation use the id already
        /// held. A non-empty reply returns false with no message shown here.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            if (LoginUserOptions.EnableRMA)
            {
                GetBarcodesForAccountModule();
            }

            if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM)
            {
                abh.AutoGenerationOfPartNo2ForStockConversion(_viewModel);
                pluMaxInstNo = abh.pluMaxInstNo;
            }

            bool result = false;
            bool valid = ValidTransaction();
            if (valid)
            {
                if (ch.OnSaveBarcodeValidation(_viewModel._outputDataSource, _viewModel._transId))
                {

                    // The prior voucher state is recorded before the update is sent, so this must
                    // stay ahead of the update call.
                    ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.strSPxVouchers.ToString());
                    XElement xElement = GetXElementForSave();
                    // The TTVUpdater action asks the voucher procedure to update; the payload has
                    // no voucher element because editMode is true.
                    string _updatedData = dch.GetResultFromDataBase(SPName.strSPxVouchers.ToString(), xElement, TransType.TTVUpdater.ToString());
                    // The update procedure signals success with an empty reply. Any returned text
                    // is taken as failure and leaves the result false.
                    if (string.IsNullOrEmpty(_updatedData))
                    {
                        if (printMode)
                        {
                            // This runs only when printing after an update. The edited series and
                            // number become the current ones, so PrintMechanism stamps the printed
                            // header with the voucher that was just updated rather than the last
                            // one saved.
                            _voucherSeries = editedVoucherSeries;
                            voucherNo = editedVoucherNo;
                        }

                        result = true;
                        // The trans id is cleared here, so the print path, which does not go
                        // through SaveTransactionProcess, also leaves it at 0.
                        _viewModel._transId = 0;
                        string updatedVoucherNo = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                        msh.MessageBox(MessageType.Confirm, "Transaction '" + updatedVoucherNo + "' updated successfully.");
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Rebuilds the last voucher label from the series and number saved in the menu data and
        /// shows it in display mode 0, replacing the edited voucher label set by DoEditMechanism.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {

            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }
        #endregion
        #region Transaction Mechanism  #region Editing
        /// <summary>
        /// Asks for a voucher and hands it to EditMechanism. An entry without a series or a
        /// positive number makes EditMechanism call EditTransaction again, so the dialog reopens
        /// until such an entry is given or it is cancelled.
        /// </summary>
        private void EditTransactionProcess()
        {
            NewEditTransactionWindow ntw = new NewEditTransactionWindow(_fmData);
            ntw.txtVoucherNo.Focus();
            ntw.cwin.ShowDialog();
            if (ntw.cwin.OKClicked)
            {
                EditMechanism(ntw.VoucherSeries, ntw.VoucherNo);
            }
        }
        /// <summary>
        /// Checks with the database before a voucher is edited or deleted. A reply of "1" means
        /// barcodes or stock from it were already used, and the action is refused. An empty reply
        /// also refuses it, and any other reply allows it.
        /// </summary>
        bool ValidationForAccountingInputQtyEditAndDelete(string vs, int vn, string delOredit)
        {
            // The check sends the combined series and number string, not the two parts, along with
            // the menu item id.
            string voucherNo = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement voucherData = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VoucherNo", voucherNo)));
            string validVoucherNo = string.Empty;
            if (LoginUserOptions.EnableRMA)
            {
                // With RMA the check is made against RMA quantity details, without it against
                // account balance quantities; both read a reply of "1" the same way.
                validVoucherNo = dch.GetResultFromDataBase(SPName.strSPzRMAQtyDetails.ToString(), voucherData, TransType.TTAccountingInputQtyEditAndDeleteValidation.ToString());
                if (!string.IsNullOrEmpty(validVoucherNo))
                {
                    if (validVoucherNo == "1")
                    {
                        msh.MessageBox(MessageType.Confirm, "You can't " + delOredit + " this transaction " + voucherNo + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else return false;
            }
            else
            {
                validVoucherNo = dch.GetResultFromDataBase(SPName.strSPzAccountBalanceQuantities.ToString(), voucherData, TransType.TTAccountingBalanceQtyEditAndDeleteValidation.ToString());
                if (!string.IsNullOrEmpty(validVoucherNo))
                {
                    if (validVoucherNo == "1")
                    {
                        msh.MessageBox(MessageType.Confirm, "You can't " + delOredit + " this transaction " + voucherNo + " because some of the products were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else return false;
            }


        }
        /// <summary>
        /// A blank series or a non-positive number reopens the voucher selection dialog. A
        /// cancelled voucher cannot be edited. Editing needs the usage check to pass and then the
        /// OTP step.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                // The series is upper-cased once, and that form is used for the cancellation
                // check, the usage check, the OTP step and the load.
                string voucherSeries_Edit = editVoucherSeries.ToUpper();
                int voucherNo_Edit = editVoucherNo;
                // A true result means the voucher is not cancelled; false leads to the Cancelled
                // message below.
                if (ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                {
                    if (ValidationForAccountingInputQtyEditAndDelete(voucherSeries_Edit, voucherNo_Edit, "edit"))
                        if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, null))
                        {
                            DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);

                        }
                }
                else
                {
                    string voucherNo = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                    msh.MessageBox(MessageType.Confirm, "Transaction '" + voucherNo + "' is Cancelled");
                }
            }
            else
            {
                // Invalid input reopens the selection dialog rather than showing an error.
                EditTransaction();
            }
        }

        /// <summary>
        /// Fetches a stored voucher with the TTUpdate action and loads it into the screen. The
        /// screen is cleared and editMode set before the fill, so the view model is filled in edit
        /// mode. An empty reply shows a message and changes nothing, and a reply that is not XML
        /// makes XElement.Parse throw.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement voucherData = new XElement("Voucher",
                                   new XElement("VoucherData",
                                               new XAttribute("MenuItemId", Convert.ToInt32(_menuItemId)),
                                               new XAttribute("VS", voucherSeries_Edit),
                                               new XAttribute("VN", voucherNo_Edit)));
            string result = dch.GetResultFromDataBase(SPName.strSPxVouchers.ToString(), voucherData, TransType.TTUpdate.ToString());
            if (!String.IsNullOrEmpty(result))
            {
                ClearHeaderAndBodyValues();
                XElement element = XElement.Parse(result);
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(element, editMode);
                // Assigning the storage bin to itself raises its change notification, which makes
                // the combo show the value that was loaded.
                if (_viewModel._headerData.StorageBin != null)
                    _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                // The branch combo is rebound to the view model branch list after the fill.
                comboBranch.ItemsSource = _viewModel.BranchList;

                editedVoucherSeries = voucherSeries_Edit;
                editedVoucherNo = voucherNo_Edit;
                // The loaded voucher becomes the label and is shown in display mode 1;
                // ViewMechanism redisplays it with mode 2.
                string vo = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                _viewModel._headerData.LastVNo = vo;
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                // With RMA on, the helper marks which output fields cannot be edited for the
                // loaded rows.
                if (LoginUserOptions.EnableRMA)
                    abh.SetNonEditableFieldsInBody(_viewModel._outputDataSource, dgBody1);
                // Serial PreviousQty values are rebuilt from the loaded rows. Passing true leaves
                // the available quantities as they were stored.
                SetBarcodePreviousQty(true);
            }
            else
            {
                msh.MessageBox(MessageType.Confirm, "Please Enter Valid VoucherSeries and VoucherNo.");
            }
        }
        #endregion
        #region Transaction Mechanism  #region Printing

        /// <summary>
        /// Opens print design with one empty input row object, one empty output row object and a
        /// header object, each built from the view model, as the sample data for Body1, Body2 and
        /// the header.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper hSSb = new NewPrintDesignHelper(_fmData.MenuItemId);
            var listObjList = new List<PrintingDataObjects>();
            listObjList.Add(new PrintingDataObjects() { Name = "Body1", Obj = new StockConversionInputData(_viewModel) });
            listObjList.Add(new PrintingDataObjects() { Name = "Body2", Obj = new StockConversionOutputData(_viewModel) });
            hSSb.PrintDesignProcess(new StockConversionHeaderData(_viewModel), listObjList, null, PrintMode.pPrintDesign2.ToString());
        }
        /// <summary>
        /// Prints after saving or updating. Both paths run with printMode true, so the rows stay on
        /// screen for PrintMechanism; the update path clears editMode here because UpdateMechanism
        /// does not. Nothing is printed when the save or update fails.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            bool result = false;
            if (!editMode)
            {
                if (SaveMechanism(true))
                {
                    result = PrintMechanism(1);
                }
            }
            else
            {
                if (UpdateMechanism(true))
                {
                    editMode = false;
                    result = PrintMechanism(1);
                }
            }
            return result;
        }
        /// <summary>
        /// Stamps the header with _voucherSeries and voucherNo, which by now hold the saved,
        /// updated or reprinted voucher, then prints both bodies. printVariation is 1 after a save
        /// or update and 2 for a reprint.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool result = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            NewPrintHelper hSSb = new NewPrintHelper(_menuItemId);
            // Each grid keeps one blank trailing row for entry, so the last row of each collection
            // is dropped before printing. The body is cleared right after, so the rows do not need
            // to be restored.
            if (_viewModel._inputDataSource.Count > 0)
                _viewModel._inputDataSource.RemoveAt(_viewModel._inputDataSource.Count - 1);
            if (_viewModel._outputDataSource.Count > 0)
                _viewModel._outputDataSource.RemoveAt(_viewModel._outputDataSource.Count - 1);
            var listObjList = new List<PrintingDataObjects>();
            listObjList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = _viewModel._inputDataSource });
            listObjList.Add(new PrintingDataObjects() { Name = "Body2", ObjList = _viewModel._outputDataSource });
            // The view model collections themselves are handed to the printer as the two body
            // lists.
            result = hSSb.PrintProcess(_viewModel._headerData, listObjList, null, true, printVariation);
            if (result)
            {
                // A successful print restores the last saved voucher label.
                SetColorToTheLastVoucherNo();
            }
            // Printing always empties the screen, whether or not the print succeeded, because the
            // trailing rows have already been removed.
            ClearHeaderAndBodyValues();
            return result;
        }

        /// <summary>
        /// Reprint dialog; returns true whether or not a voucher was reprinted.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow rw = new ReprintWindow(Convert.ToInt32(_menuItemId));
            rw.txtVoucherSeries.Focus();
            rw.cwin.ShowDialog();
            if (rw.cwin.OKClicked)
            {
                ReprintMechanism(rw.VoucherSeries, rw.VoucherNo);
            }
            return true;
        }

        /// <summary>
        /// The requested series and number are stored in the shared fields before loading, so
        /// PrintMechanism stamps this voucher. An invalid entry reopens the reprint dialog.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string voucherSeries_Reprint = reprintVoucherSeries;
                int voucherNo_Reprint = reprintVoucherNo;
                voucherNo = voucherNo_Reprint;
                _voucherSeries = voucherSeries_Reprint;
                DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// Loads the voucher with the same TTUpdate fetch as edit, but without clearing the screen
        /// or setting editMode, then prints it with variation 2. An empty reply shows a message and
        /// reopens the dialog; any exception, including a parse failure, is shown as a message and
        /// false is returned.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement voucherData = new XElement("Voucher",
                                                    new XElement("VoucherData",
                                                                 new XAttribute("MenuItemId", Convert.ToInt32(_menuItemId)),
                                                                 new XAttribute("VS", voucherSeries_Reprint),
                                                                 new XAttribute("VN", voucherNo_Reprint)));
                string result = dch.GetResultFromDataBase(SPName.strSPxVouchers.ToString(), voucherData, TransType.TTUpdate.ToString());
                if (!String.IsNullOrEmpty(result))
                {
                    XElement element = XElement.Parse(result);
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(element, editMode);
                    return PrintMechanism(2);

                }
                else
                {
                    msh.MessageBox(MessageType.Confirm, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }

            return false;
        }
        #endregion
        #region Transaction Mechanism  #region Configuring

        private bool ConfigureTransactionProcess()
        {
            // Menu items with a base menu item use save mode 2, which hides Save As in the
            // configuration window.
            if (_fmData.BaseMenuItemId > 0)
            {
                TransCofigForMultiDataGrid(_fmData, this, 2);
            }
            else
                TransCofigForMultiDataGrid(_fmData, this, 1);
            return true;
        }
        #endregion

        public void TransCofigForMultiDataGrid(TalleTor.Constants.LandevelMenuItemData fmData, UserControl uc, int saveAs)
        {
            // Opens the multi-grid configuration tool fixed to this transaction and the current
            // user role, with both selectors disabled, the two tabs renamed for input and output,
            // and the third grid tab and Clear button hidden. When the user saves there, the
            // screen is reloaded so the new configuration takes effect.
            RalbeFen.Tools.TransConfigForMultiDataGrids config = new RalbeFen.Tools.TransConfigForMultiDataGrids();
            // This takes the first matching transaction entry. The current menu item must be among
            // the configurable transactions.
            config.hData.Transaction = config.headerTransactionsList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(fmData.MenuItemId))).ToList()[0];
            // The user role is read from the tool's own role combo and role list.
            config.hData.UserRole = new ConfigurationHelper().GetUserRoleData(config.headerUserslist, config.comboUserRole);
            config.spTransaction.IsEnabled = false;
            config.spUserRole.IsEnabled = false;
            config.detailsTabItem.Header = "InputProduction";
            config.tbDataGrid1.Header = "OutputProduction";
            if (saveAs == 2)
            {
                config.btnSaveAs.Visibility = System.Windows.Visibility.Hidden;
            }
            config.tbDataGrid2.Visibility = System.Windows.Visibility.Hidden;
            config.btnClear.Visibility = System.Windows.Visibility.Hidden;
            config.dgHeaderConfig.MinHeight = 150;
            config.dgBodyConfig.MinHeight = 150;
            // Loads the existing configuration values for the chosen transaction and role before
            // the window opens.
            config.GettingConfigurationValuesOfSelectedTransaction(config.hData.Transaction.MenuItemId, config.hData.UserRole.Id);

            CustomWindow window = new CustomWindow(config, String.Empty, "Close", "Transaction Configuration");
            window.Title = "Transaction Configuration";
            window.Height = 600;
            window.Width = 1200;
            window.ShowDialog();
            if (config.saveClicked)
            {
                MainWindowPanelHelper ch = new MainWindowPanelHelper();
                ch.AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }

        /// <summary>
        /// The checks run in a fixed order: header, input rows, output rows, input and output
        /// quantity balance, then negative stock. Only the first failure is reported. Negative
        /// balances block the save when negative stock is disallowed; under warnings, the user's
        /// choice in the list window decides. With neither option set, the save goes ahead.
        /// </summary>
        private bool ValidTransactionProcess()
        {

            if (_viewModel.HeaderValidation())
            {
                if (_viewModel.ProductionInputValidate())
                {
                    if (_viewModel.ProductionOutputValidate())
                    {
                        if (_viewModel.InputAndOutputQtyValidate())
                        {
                            List<NegativeBalancesData> negativeData = _viewModel.DoNotAllowNegativeStockValidation();
                            // Negative stock is checked only after all earlier checks pass.
                            if (negativeData.Count > 0)
                            {
                                if (LoginUserOptions.DoNotAllowNegativeStock)
                                {
                                    // Under the disallow option, a true result from the list
                                    // window blocks the save; a false result falls through to the
                                    // return below and lets it go on.
                                    if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeData, true))
                                    {
                                        return false;
                                    }
                                }
                                else if (LoginUserOptions.EnableNegativeStockWarnings)
                                {
                                    if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeData, false))
                                    {
                                        return true;
                                    }
                                    else return false;
                                }
                            }
                            else
                            {
                                return true;
                            }
                            // Reached when negative balances exist and either neither option is
                            // set or the disallow window returned false.
                            return true;
                        }
                        else
                        {
                            // The message shows the header Diff value so the user can see how far
                            // the two sides are apart.
                            msh.MessageBox(MessageType.Error, "Input Quantity And Output Quantity Should be equal, the difference is " + _viewModel._headerData.Diff.ToString() + ".");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Enter Product Output Quantity.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Enter Product Input Quantity.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Enter The Required Fields In Header.");
            }
            return false;
        }
        #endregion

        #region Clear Values
        private void ClearHeaderAndBodyForSaveAndUpdate()
        {
            ClearHeaderAndBodyValues();
        }
        /// <summary>
        /// Clears the date pickers' own selections as well as the header values, then resets both
        /// bodies.
        /// </summary>
        private void ClearHeaderAndBodyValues()
        {
            dpDate.ClearSelDate();
            dpExpiryDate.ClearSelDate();
            _viewModel.ClearingHeaderValues();
            ClearBodyValues();
        }

        /// <summary>
        /// Leaves each grid with exactly one blank row, the trailing entry row that PrintMechanism
        /// drops before printing.
        /// </summary>
        private void ClearBodyValues()
        {
            _viewModel._inputDataSource.Clear();
            _viewModel._outputDataSource.Clear();
            _viewModel._inputDataSource.Add(new StockConversionInputData(_viewModel));
            _viewModel._outputDataSource.Add(new StockConversionOutputData());
        }
        #endregion
        #region Transaction Mechanism  #region Cancelling
        /// <summary>
        /// Asks for the voucher to cancel. Invalid input reopens the dialog, and a voucher the
        /// cancellation check reports as cancelled only gets a message.
        /// </summary>
        private void CancelMechanism()
        {
            NewEditTransactionWindow ntw = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            ntw.txtVoucherNo.Focus();
            ntw.cwin.ShowDialog();
            if (ntw.cwin.OKClicked)
            {
                if (ntw.VoucherNo > 0 && !string.IsNullOrEmpty(ntw.VoucherSeries))
                {
                    if (ch.CheckForVoucherCancellation(ntw.VoucherSeries, ntw.VoucherNo, _fmData.MenuItemId))
                    {
                        CancelMechanism(ntw.VoucherSeries, ntw.VoucherNo);
                    }
                    else
                    {
                        string voucherNo = vsd.GetVoucherSeriesNoWithCharacter(ntw.VoucherSeries, ntw.VoucherNo);
                        msh.MessageBox(MessageType.Confirm, "Transaction '" + voucherNo + "' Already Cancelled");
                    }
                }
                else CancelMechanism();
            }
        }
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                // Runs the cancellation for the given voucher against the voucher stored procedure
                // and returns a status code.
                int result = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.strSPxVouchers.ToString());
                // A result of 3 reopens the cancel dialog, and 1 means the cancellation went ahead
                // and the voucher status must be updated. Other results do nothing more.
                if (result == 3)
                {
                    CancelMechanism();
                }
                else if (result == 1)
                {
                    // The cancelled voucher's data is fetched and, if present, stored with the
                    // status update; a null element skips that step.
                    XElement xElementForCancelUpdation = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (xElementForCancelUpdation != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xElementForCancelUpdation, SPName.strSPxVouchers.ToString(), TransType.TTVUpdater.ToString(), _fmData);
                    }
                }
            }
            else CancelMechanism();
        }

        #endregion
        #region Transaction Mechanism  #region Deleting
        /// <summary>
        /// Asks for the voucher to delete, with the dialog given the header date text. The usage
        /// check runs before deletion, so a refused voucher gets only its message.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow ntw = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            ntw.txtVoucherNo.Focus();
            ntw.cwin.ShowDialog();
            if (ntw.cwin.OKClicked)
            {
                if (ValidationForAccountingInputQtyEditAndDelete(ntw.VoucherSeries, ntw.VoucherNo, "delete"))
                    DeleteMechanism(ntw.VoucherSeries, ntw.VoucherNo);
            }
        }
        /// <summary>
        /// Deletes the given voucher through the accounting deletion process; an invalid entry
        /// reopens the delete dialog.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                int result = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.strSPxVouchers.ToString());
                // A result of 3 reopens the delete dialog. Any other result reloads the screen.
                if (result == 3)
                {
                    DeleteMechanism();
                }
                else RefreshTransaction();
            }
            else DeleteMechanism();
        }

        private void IndividuvalTransactionsDeletion(int vno, string vs, int selectedListCount, int i)
        {
            String voucherSeries_Edit = vs;
            int voucherNo_Edit = vno;
            DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
            if (selectedListCount == 0)
            {
                if (msh.MessageBox(MessageType.Confirm, "Do you want to Delete the Transaction", true))
                {
                }
                else
                {
                    _viewModel._inputDataSource.Clear();
                    _viewModel._outputDataSource.Clear();
                }
            }
            else
            {
            }
        }

        #endregion

        #region Transaction Mechanism  #region Viewing
        /// <summary>
        /// Asks for a voucher to view and hands it to ViewMechanism; an invalid entry does nothing
        /// further.
        /// </summary>
        private void ViewTransactionProcess()
        {

            NewEditTransactionWindow ntw = new NewEditTransactionWindow(_fmData, "View Transaction");
            ntw.txtVoucherNo.Focus();
            ntw.cwin.ShowDialog();
            if (ntw.cwin.OKClicked)
            {
                ViewMechanism(ntw.VoucherSeries, ntw.VoucherNo);
            }


        }

        /// <summary>
        /// View reuses the edit loading path but turns edit mode off afterwards, so a later save
        /// inserts a new voucher rather than updating this one.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                DoEditMechanism(viewVoucherSeries, viewVoucherNo);
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                editMode = false;
                // The session flag records that a voucher is being viewed.
                LoginUserSession._viewTransactionClicked = true;
            }
        }

        #endregion

        #region Transaction Mechanism #region ManualVoucher 
        private int ManualVoucherTransactionProcess()
        {
            // A voucher being edited is discarded first, so a manual number always creates a new
            // voucher.
            if (editMode)
            {
                RefreshTransaction();
            }

            ManuVoucherProcess();
            return 1;
        }


        /// <summary>
        /// Computes the automatic series with the manual flag 0 and an empty fallback, and lets the
        /// user set a manual number in the manual voucher dialog. After Save or Print with a
        /// positive number, ManualVoucher is set to 1 and the normal save or print runs with that
        /// series and number; a zero number updates the fields but saves nothing.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, String.Empty);
            PrivoLia.ManualVoucherNoData manvchr = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (manvchr.saveClicked || manvchr.printClicked)
            {
                _viewModel._headerData.VoucherNo = manvchr.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = manvchr.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manvchr.VoucherSeries;
                if (voucherNo > 0)
                {
                    // ManualVoucher 1 reaches both the series computation and the voucher data in
                    // GetXElementForSave.
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manvchr.saveClicked)
                    {
                        // If the save fails, the manual voucher flags are reset so the next save
                        // gets an automatic number.
                        int i = SaveTransaction();
                        if (i == 0)
                        {
                            _viewModel._headerData.ManualVoucher = 0;
                            voucherNo = 0;
                            editMode = false;
                        }
                    }
                    else if (manvchr.printClicked)
                    {
                        bool rslt = PrintTransaction();
                    }
                }
            }
        }
        #endregion

        #region Transaction OtherEvents
        /// <summary>
        /// Copies the header consignment number to output rows; an empty header value only shows a
        /// prompt.
        /// </summary>
        private void btnConsignmentNoFill_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.ConsignmentNo))
            {
                if (_viewModel._outputDataSource != null && _viewModel._outputDataSource.Count > 0)
                {
                    // Only rows that have a product and no consignment number of their own are
                    // filled. Existing values are kept.
                    _viewModel._outputDataSource.Where(x => x.Product.Id > 0 && string.IsNullOrEmpty(x.ConsignmentNo) && !string.IsNullOrEmpty(_viewModel._headerData.ConsignmentNo)).Select(x =>
                    {
                        x.ConsignmentNo = _viewModel._headerData.ConsignmentNo;
                        return x;
                    }).ToList();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Confirm, "Please enter Consignment No ");
            }
        }

        /// <summary>
        /// Copies the header expiry date to output rows that have a product and an expiry date,
        /// replacing the date each of those rows had.
        /// </summary>
        private void btnExpiryDateFill_Click(object sender, RoutedEventArgs e)
        {
            DateTime expiryDate = _viewModel._headerData.ExpiryDate;

            if (_viewModel._outputDataSource != null && _viewModel._outputDataSource.Count > 0)
            {
                // ToList forces the lazy Select to run, so that the assignments inside it take
                // effect.
                _viewModel._outputDataSource.Where(x => x.Product.Id > 0 && x.ExpiryDate != null && _viewModel._headerData.ExpiryDate != null).Select(x =>
                {
                    x.ExpiryDate = _viewModel._headerData.ExpiryDate;
                    return x;
                }).ToList();
            }
        }



        #endregion

        #region InputQtyEvents

        /// <summary>
        /// Enter in the Increment By box applies the multiplier.
        /// </summary>
        private void txtInputQty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                InputQtyAddProcess();
            }
        }

        /// <summary>
        /// The Increment By button applies the multiplier the same way Enter does.
        /// </summary>
        private void btnIncr_Click(object sender, RoutedEventArgs e)
        {
            InputQtyAddProcess();
        }

        /// <summary>
        /// Multiplies every non-zero body quantity by the Increment By value. The value must be
        /// greater than 1, since 1 would change nothing. For example, a Qty of 2 with Increment By
        /// 3 becomes 6. Repeated presses compound the effect.
        /// </summary>
        private void InputQtyAddProcess()
        {
            if (_viewModel._headerData.InputQty > 1)
            {
                if (msh.MessageBox(MessageType.Confirm, "Body qty will increase by 'Increment By'. \n Do you want to increase qty?", "Yes", "No"))
                {
                    // Input and output quantities are scaled by the same factor, and rows with
                    // zero quantity, such as the blank trailing row, stay at zero.
                    foreach (StockConversionInputData item in _viewModel._inputDataSource)
                    {
                        if (item.Qty > 0)
                        {
                            item.Qty = item.Qty * _viewModel._headerData.InputQty;
                        }
                    }
                    foreach (StockConversionOutputData item in _viewModel._outputDataSource)
                    {
                        if (item.Qty > 0)
                        {
                            item.Qty = item.Qty * _viewModel._headerData.InputQty;
                        }
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Value should be greater than 1.");
            }
        }
        #endregion

        #region Masters Preview Text Input
        /// <summary>
        /// Typing in the branch combo is handled by the helper, which searches branches among
        /// transaction masters.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId._001_1101_Branch, ((ComboBox)sender), e, _viewModel.BranchList, MasterType.TransactionMaster);
        }
        #endregion

        #region Masters Preview Key Down
        /// <summary>
        /// Key handling for the branch combo, using the same branch list.
        /// </summary>
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId._001_1101_Branch, ((ComboBox)sender), e, _viewModel.BranchList, MasterType.TransactionMaster, 0);
        }
        #endregion

        #region Masters DropDown Closed

        #endregion

        #region GET Button
        /// <summary>
        /// Does nothing until a conversion process is selected.
        /// </summary>
        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ConversionProcess.MstId > 0)
            {
                // The multiplier is reset so that freshly loaded template quantities are not
                // scaled by an old value.
                _viewModel._headerData.InputQty = 1;
                GetProductionMGRData();
            }
        }

        /// <summary>
        /// Loads the selected conversion process template. Each template line becomes a row whose
        /// Qty starts at the template BaseQty, and a blank trailing row is then added to each grid.
        /// Nothing changes unless the user agrees to clear the existing rows.
        /// </summary>
        private void GetProductionMGRData()
        {
            // The header must be valid before a template can replace the rows.
            bool result = _viewModel.HeaderValidation();
            if (result)
            {
                if (msh.MessageBox(MessageType.Confirm, "Do you want to clear the data?", "Yes", "No"))
                {
                    _viewModel._inputDataSource.Clear();
                    _viewModel._outputDataSource.Clear();
                    // A template with no input lines still leaves the single blank input row.
                    if (_viewModel._headerData.ConversionProcess._fromProductsList.Count > 0)
                    {
                        foreach (ConversionProcessMstPropertiesData item in _viewModel._headerData.ConversionProcess._fromProductsList)
                        {
                            StockConversionInputData data = new StockConversionInputData(_viewModel);
                            data.Product = item.Product.BaseData;
                            data.Unit = item.Unit;
                            data.CF = item.CF;
                            // MGRQty and MGRBaseQty keep the template figures beside the editable
                            // Qty, which starts at BaseQty; a line with BaseQty 10 enters as Qty
                            // 10.
                            data.MGRQty = item.Qty;
                            data.MGRBaseQty = item.BaseQty;
                            data.Qty = item.BaseQty;
                            _viewModel._inputDataSource.Add(data);
                        }
                        _viewModel._inputDataSource.Add(new StockConversionInputData(_viewModel));
                    }
                    else
                    {
                        _viewModel._inputDataSource.Add(new StockConversionInputData(_viewModel));
                    }
                    if (_viewModel._headerData.ConversionProcess._toProductsList.Count > 0)
                    {
                        foreach (ConversionProcessMstPropertiesData item in _viewModel._headerData.ConversionProcess._toProductsList)
                        {
                            StockConversionOutputData data = new StockConversionOutputData(_viewModel);
                            data.Product = item.Product.BaseData;
                            data.Unit = item.Unit;
                            data.CF = item.CF;
                            data.MGRQty = item.Qty;
                            data.MGRBaseQty = item.BaseQty;
                            data.Qty = item.BaseQty;
                            _viewModel._outputDataSource.Add(data);
                        }
                        _viewModel._outputDataSource.Add(new StockConversionOutputData(_viewModel));
                    }
                    else
                    {
                        _viewModel._outputDataSource.Add(new StockConversionOutputData(_viewModel));
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Confirm, "Please enter the required fields in Header.");
            }
        }
        #endregion
        #region BodyEvents

        /// <summary>
        /// Gives the expiry date picker focus as soon as it loads.
        /// </summary>
        private void dpExpiryDate_Loaded(object sender, RoutedEventArgs e)
        {
            ((TransDatePicker)sender).Focus();
        }

        /// <summary>
        /// Appends a blank input row when every input row is complete, so a new entry row appears
        /// only after the last one is filled.
        /// </summary>
        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRowForToProducts())
            {
                _viewModel._inputDataSource.Add(new StockConversionInputData(_viewModel));
            }
        }

        /// <summary>
        /// Appends a blank output row only when every output row is complete and its barcode data
        /// is valid, then moves focus to the first cell of the new row. Exceptions are shown as
        /// messages instead of leaving the grid event.
        /// </summary>
        private void dgBody1_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            try
            {
                if (CanAddNewRowForFromProducts() && CanAddNewRow())
                {
                    _viewModel._outputDataSource.Add(new StockConversionOutputData(_viewModel));
                    if (e != null && sender != null)
                    {
                        DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
                    }
                }
            }
            catch (Exception ex)
            {
                new MSGHelper().MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Returns true only when every output row has a product and a positive quantity and its
        /// barcode data is complete for its barcode type. A manual unique barcode needs one serial
        /// per unit, while a non-unique manual barcode needs exactly one serial. On an empty
        /// collection it returns false.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool isvalid = false;
            foreach (StockConversionOutputData item in _viewModel._outputDataSource)
            {
                if (item.Product.Id > 0 && item.Qty > 0)
                {
                    // The product's base unit data is fetched for each row that has a product and
                    // quantity, on every call; its IsSerialNoProduct value selects the barcode
                    // rule.
                    MstBaseUnitData data = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (LoginUserOptions.EnableRMA && _viewModel.bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                    {
                        // The repeated barcode type test gives the same result as the outer one,
                        // so this branch is decided by ManualBarcode being 1.
                        if (_viewModel.bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct) && item.ManualBarcode.Equals(1))
                        {
                            if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(data.IsSerialNoProduct) && item.IsUnique.Equals(1))
                            {
                                // For example, a unique row with Qty 3 needs 3 serials; with 2
                                // serials no new row is added.
                                if (item.Qty == item.RMADataSource.Count)
                                {
                                    isvalid = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // A non-unique manual row passes only with exactly one serial,
                                // whatever its Qty.
                                if (item.RMADataSource.Count == 1)
                                {
                                    isvalid = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            // PLU products without a manual barcode block a new row from being
                            // added.
                            if (data.IsSerialNoProduct.Equals((int)BarcodeTypeId.PLU) && item.ManualBarcode.Equals(0))
                            {
                                return false;
                            }
                            else
                            {
                                isvalid = true;
                            }
                        }
                    }
                    else
                    {
                        // Without RMA, or for barcode types the helper does not validate, a row
                        // with a product and a positive quantity is enough.
                        isvalid = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            return isvalid;
        }

        private void dgToProducts_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show a 1-based row number; the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Returns true when every input row has a product, a unit and a non-zero quantity, and
        /// clears the error markers on those rows. It also returns true when the collection is
        /// empty.
        /// </summary>
        private bool CanAddNewRowForToProducts()
        {
            if (_viewModel._inputDataSource.Count > 0)
            {
                foreach (StockConversionInputData element in _viewModel._inputDataSource)
                {
                    if ((element.Product.Id != 0 && element.Unit.Id != 0) && element.Qty != 0)
                    {
                        element.ErrorLabel = "";
                        element.ToolTip = "";
                    }
                    else
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Output counterpart of CanAddNewRowForToProducts with the same rule: every row needs a
        /// product, a unit and a non-zero quantity, and an empty collection returns true.
        /// </summary>
        private bool CanAddNewRowForFromProducts()
        {
            if (_viewModel._outputDataSource.Count > 0)
            {
                foreach (StockConversionOutputData element in _viewModel._outputDataSource)
                {
                    if ((element.Product.Id != 0 && element.Unit.Id != 0) && element.Qty != 0)
                    {
                        element.ErrorLabel = "";
                        element.ToolTip = "";
                    }
                    else
                        return false;
                }
            }
            return true;
        }

        #region New

        /// <summary>
        /// Numbers input rows from 1 as they load.
        /// </summary>
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Numbers output rows from 1 as they load.
        /// </summary>
        private void dgBody1_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #endregion

        /// <summary>
        /// Loads the conversion processes with their templates. Each child of the reply becomes one
        /// process, and its grandchildren named FromProductData or ToProductData become the input
        /// and output template lines; other names are skipped. The template lists are assigned only
        /// when a process element has children. An empty reply returns an empty list.
        /// </summary>
        public List<ConversionProcessMstData> ConversionProcessListLoading()
        {
            List<ConversionProcessMstData> mainList = new List<ConversionProcessMstData>();
            XElement input = new XElement("Mst",
                                         new XElement("MstData",
                                                      new XAttribute("TypeId", Convert.ToInt32(MstTypeId._163_1139_ConversionProcess))));

            string result = dch.GetResultFromDataBase(SPName.strSPxVouchers.ToString(), input, TransType.TTProductionCommonGetData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                var xe = XElement.Parse(result);
                foreach (XElement element in xe.Elements())
                {
                    ConversionProcessMstData data = new ConversionProcessMstData();
                    // Every listed attribute must be present, since each is read directly.
                    data.MstId = Convert.ToInt64(element.Attribute("MstId").Value);
                    data.Name = element.Attribute("Name").Value;
                    data.TypeId = Convert.ToInt32(element.Attribute("TypeId").Value);
                    data.Code = element.Attribute("Code").Value;
                    data.Description = element.Attribute("Description").Value;
                    data.Inactive = Convert.ToInt32(element.Attribute("Inactive").Value);
                    if (element.HasElements)
                    {
                        List<ConversionProcessMstPropertiesData> fromProductsList = new List<ConversionProcessMstPropertiesData>();
                        List<ConversionProcessMstPropertiesData> toProductList = new List<ConversionProcessMstPropertiesData>();
                        foreach (XElement element1 in element.Elements())
                        {
                            foreach (XElement element2 in element1.Elements())
                            {
                                if (element2.Name.ToString() == "FromProductData")
                                {
                                    ConversionProcessMstPropertiesData data1 = new ConversionProcessMstPropertiesData();
                                    // Each template product is fetched by its id text through a
                                    // new ListHelper.
                                    data1.Product = new ListHelper().GetProductMstItemMstDataById(element2.Attribute("ProductId").Value);
                                    // Each template unit must exist in the session master list,
                                    // because the first match is taken by index.
                                    data1.Unit = (LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(element2.Attribute("UnitId").Value))).ToList())[0];
                                    // Convert.ToDecimal parses with the current culture, so the
                                    // decimal separator in the reply must match it.
                                    data1.Qty = Convert.ToDecimal(element2.Attribute("Qty").Value);
                                    data1.CF = Convert.ToDecimal(element2.Attribute("CF").Value);
                                    data1.BaseQty = Convert.ToDecimal(element2.Attribute("BaseQty").Value);
                                    fromProductsList.Add(data1);
                                }
                                if (element2.Name.ToString() == "ToProductData")
                                {
                                    ConversionProcessMstPropertiesData data1 = new ConversionProcessMstPropertiesData();
                                    data1.Product =new ListHelper().GetProductMstItemMstDataById(element2.Attribute("ProductId").Value);

                                    data1.Unit = (LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(element2.Attribute("UnitId").Value))).ToList())[0];
                                    data1.Qty = Convert.ToDecimal(element2.Attribute("Qty").Value);
                                    data1.CF = Convert.ToDecimal(element2.Attribute("CF").Value);
                                    data1.BaseQty = Convert.ToDecimal(element2.Attribute("BaseQty").Value);
                                    toProductList.Add(data1);
                                }
                            }
                        }
                        data._fromProductsList = fromProductsList;
                        data._toProductsList = toProductList;
                    }
                    mainList.Add(data);
                }
            }

            return mainList;
        }

        /// <summary>
        /// Same as the Increment By button.
        /// </summary>
        private void btnInputQty_Click(object sender, RoutedEventArgs e)
        {
            InputQtyAddProcess();
        }

        #region RowWiseDeletion

        /// <summary>
        /// Deletes the input row under the current cell after confirmation.
        /// </summary>
        private void miInputDelete_Click(object sender, RoutedEventArgs e)
        {

            var activeCell = dgBody.CurrentCell;

            // The single remaining row is the blank entry row, so it is never deleted.
            if (_viewModel._inputDataSource.Count > 1)
            {
                // While editing with RMA on, input rows cannot be deleted.
                if (LoginUserOptions.EnableRMA && editMode)
                {
                    msh.MessageBox(MessageType.Confirm, "Work in progress.");
                }
                else
                {
                    // The row under the current cell is the one removed.
                    StockConversionInputData obj = (StockConversionInputData)((DataGrid)dgBody).CurrentCell.Item;
                    if (msh.MessageBox(MessageType.Confirm, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        _viewModel._inputDataSource.Remove(obj);
                        // Row headers are renumbered for the new count.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._inputDataSource.Count);
                        msh.MessageBox(MessageType.Confirm, "Row deleted successfully.");
                    }
                }
            }

            // The selection unit is reset after every delete attempt, whether or not a row was
            // removed.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Deletes the output row under the current cell, keeping the last remaining row. In edit
        /// mode with RMA on or negative stock disallowed, the row is checked against what has
        /// already been consumed, and a row without a serial list in that mode is left in place
        /// with no message.
        /// </summary>
        private void miOutputDelete_Click(object sender, RoutedEventArgs e)
        {

            var activeCell = dgBody.CurrentCell;

            if (_viewModel._outputDataSource.Count > 1)
            {
                StockConversionOutputData obj = (StockConversionOutputData)((DataGrid)dgBody1).CurrentCell.Item;
                if (obj != null)
                {
                    // Outside edit mode, or with both options off, the row is removed after
                    // confirmation alone.
                    if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                    {
                        if (obj.RMADataSource != null)
                        {
                            if (LoginUserOptions.EnableRMA)
                            {
                                foreach (RMAData rmaData in obj.RMADataSource)
                                {
                                    // Any serial whose previous quantity exceeds what is still
                                    // available has been partly sold, so deletion is refused at
                                    // once.
                                    if (rmaData.PreviousQty > rmaData.ValidAvailableQty)
                                    {
                                        msh.MessageBox(MessageType.Confirm, "You can't delete this row as the barcode sold out.");
                                        return;
                                    }
                                }

                                // A row can be deleted only if its quantity covers what has
                                // already been consumed, that is PreviousQty minus
                                // ValidAvailableQty. For example, previous 10 and available 6
                                // means 4 were used, so Qty must be at least 4.
                                if (obj.Qty >= (obj.PreviousQty - obj.ValidAvailableQty))
                                {
                                    if (msh.MessageBox(MessageType.Confirm, "Are you sure, want to delete the Row?", "Yes", "No"))
                                    {
                                        _viewModel._outputDataSource.Remove(obj);
                                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._outputDataSource.Count);
                                        msh.MessageBox(MessageType.Confirm, "Row deleted successfully.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Confirm, "You can't delete this row as the some of the qty already sold out.");
                                }
                                // Previous quantities are recalculated after the RMA branch
                                // whether or not the row was removed.
                                SetBarcodePreviousQty(false);
                            }
                            else if (LoginUserOptions.DoNotAllowNegativeStock)
                            {
                                // Without RMA the same consumption rule applies, with no
                                // per-serial check and no recalculation.
                                if (obj.Qty >= (obj.PreviousQty - obj.ValidAvailableQty))
                                {
                                    if (msh.MessageBox(MessageType.Confirm, "Are you sure, want to delete the Row?", "Yes", "No"))
                                    {
                                        _viewModel._outputDataSource.Remove(obj);
                                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._outputDataSource.Count);
                                        msh.MessageBox(MessageType.Confirm, "Row deleted successfully.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Confirm, "You can't delete this row as the some of the qty already sold out.");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (msh.MessageBox(MessageType.Confirm, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._outputDataSource.Remove(obj);
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody1, _viewModel._outputDataSource.Count);
                            msh.MessageBox(MessageType.Confirm, "Row deleted successfully.");
                        }
                    }
                }
            }
            dgBody1.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;

        }

        /// <summary>
        /// Recomputes PreviousQty for every serial of every output row and, when fromFirstTimeEdit
        /// is false, moves the available and previous quantities by the change. Each matching row
        /// adds GetRMAQty of its IsUnique, Qty and product once for every entry in its list with
        /// that serial. Any of the SM, Garments or Footwear options selects the grouping that also
        /// compares rates, discount and expiry.
        /// </summary>
        private void SetBarcodePreviousQty(bool fromFirstTimeEdit)
        {
            foreach (StockConversionOutputData sData in _viewModel._outputDataSource)
            {
                if (sData.RMADataSource != null)
                {
                    foreach (RMAData rData in sData.RMADataSource)
                    {
                        if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                        {
                            decimal prevQty;
                            prevQty = rData.PreviousQty;
                            // PreviousQty for a serial is rebuilt as the total RMA quantity over
                            // all output rows that share this product, margin, MRP, rates,
                            // discount and expiry date and carry the same serial, compared without
                            // regard to case. Only rows that match on every one of these fields
                            // are grouped together.
                            rData.PreviousQty = _viewModel._outputDataSource.Where(x =>
                                    x.Product.Id.Equals(sData.Product.Id) &&
                                    x.MarginPercentage.Equals(sData.MarginPercentage) &&
                                    x.MRP.Equals(sData.MRP) &&
                                    x.PRate.Equals(sData.PRate) &&
                                    x.SalesRate.Equals(sData.SalesRate) &&
                                    x.SaleDiscPercentage.Equals(sData.SaleDiscPercentage) &&
                                    x.ExpiryDate.Date.Equals(sData.ExpiryDate.Date) &&
                                    x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList() != null && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Count > 0
                                    ).Sum(x => (x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList()).Sum(y => _viewModel.GetRMAQty(x.IsUnique, x.Qty, x.Product)));
                            // On the first load for edit, the stored values are taken as they are.
                            // On later recalculations, the change in PreviousQty is added to the
                            // available and previous quantities. For example, prev 5 and new 3
                            // gives a delta of -2 on each.
                            if (!fromFirstTimeEdit)
                            {
                                rData.ValidAvailableQty = rData.ValidAvailableQty + rData.PreviousQty - prevQty;
                                sData.ValidAvailableQty = sData.ValidAvailableQty + rData.PreviousQty - prevQty;
                                sData.PreviousQty = sData.PreviousQty + rData.PreviousQty - prevQty;
                            }
                        }
                        else
                        {
                            // When the retail modes are off, rows are grouped only by product and
                            // serial.
                            decimal prevQty;
                            prevQty = rData.PreviousQty;
                            rData.PreviousQty = _viewModel._outputDataSource.Where(x =>
                                    x.Product.Id.Equals(sData.Product.Id) &&
                                    x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList() != null && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Count > 0
                                    ).Sum(x => (x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList()).Sum(y => _viewModel.GetRMAQty(x.IsUnique, x.Qty, x.Product)));
                            if (!fromFirstTimeEdit)
                            {
                                rData.ValidAvailableQty = rData.ValidAvailableQty + rData.PreviousQty - prevQty;
                                sData.ValidAvailableQty = sData.ValidAvailableQty + rData.PreviousQty - prevQty;
                                sData.PreviousQty = sData.PreviousQty + rData.PreviousQty - prevQty;
                            }
                        }
                    }
                }
            }
        }

        #endregion
        #region LoadingEvents

        /// <summary>
        /// Input product combo keys use the auto variant with the shared product list.
        /// </summary>
        private void comboInputProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId._007_1119_Product, ((ComboBox)sender), e, _viewModel.ProductList, TalleTor.LandevelEnums.MasterType.StockMaster, 0);
        }

        /// <summary>
        /// The output product combo uses the same helper and product list as the input one.
        /// </summary>
        private void comboOutputProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId._007_1119_Product, ((ComboBox)sender), e, _viewModel.ProductList, TalleTor.LandevelEnums.MasterType.StockMaster, 0);
        }

        /// <summary>
        /// The unit combo fills itself through the helper from its own sender.
        /// </summary>
        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ch.UnitLoadingProcessForCommonMstData(sender);
        }

        private void dgComboOutPutUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ch.UnitLoadingProcessForCommonMstData(sender);
        }

        /// <summary>
        /// When a brand combo in an output row loads, it takes focus and gets its list from the
        /// helper. A row with no brand is offered the first 50 brands, and a row with one gets an
        /// empty filter list. Nothing happens while the account window is open, and a row that is
        /// not an output row only receives focus.
        /// </summary>
        private void dgComboBrand_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox box = sender as ComboBox;
            if (box != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    box.Focus();
                    StockConversionOutputData data = box.DataContext as StockConversionOutputData;
                    if (data != null)
                    {
                        List<CommonMstData> filterList = new List<CommonMstData>();
                        if (data.Brand.Id == 0)
                        {
                            filterList = lh.GetTop50MastersFromDataBase(MstTypeId._009_1121_Brand, MasterType.StockMaster);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(box, data.Brand, _viewModel.BrandList, filterList);
                    }
                }
            }
        }

        /// <summary>
        /// Typing in a brand combo searches brands among stock masters.
        /// </summary>
        private void dgComboBrand_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId._009_1121_Brand, ((ComboBox)sender), e, _viewModel.BrandList, MasterType.StockMaster, 0);
        }

        /// <summary>
        /// Key handling for brand combos with the same brand list.
        /// </summary>
        private void dgComboBrand_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId._009_1121_Brand, ((ComboBox)sender), e, _viewModel.BrandList, MasterType.StockMaster, 0);
        }

        /// <summary>
        /// Same loading rule as brand, for categories.
        /// </summary>
        private void dgComboCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox box = sender as ComboBox;
            if (box != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    box.Focus();
                    StockConversionOutputData data = box.DataContext as StockConversionOutputData;
                    if (data != null)
                    {
                        List<CommonMstData> filterList = new List<CommonMstData>();
                        if (data.Category.Id == 0)
                        {
                            filterList = lh.GetTop50MastersFromDataBase(MstTypeId._010_1123_Category, MasterType.StockMaster);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(box, data.Category, _viewModel.CategoryList, filterList);
                    }
                }
            }


        }

        /// <summary>
        /// Typing in a category combo searches categories among stock masters.
        /// </summary>
        private void dgComboCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId._010_1123_Category, ((ComboBox)sender), e, _viewModel.CategoryList, MasterType.StockMaster, 0);
        }

        private void dgComboCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId._010_1123_Category, ((ComboBox)sender), e, _viewModel.CategoryList, MasterType.StockMaster, 0);
        }

        /// <summary>
        /// Same loading rule as brand, for subcategories.
        /// </summary>
        private void dgComboSubCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox box = sender as ComboBox;
            if (box != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    box.Focus();
                    StockConversionOutputData data = box.DataContext as StockConversionOutputData;
                    if (data != null)
                    {
                        List<CommonMstData> filterList = new List<CommonMstData>();
                        if (data.SubCategory.Id == 0)
                        {
                            filterList = lh.GetTop50MastersFromDataBase(MstTypeId._011_1124_SubCategory, MasterType.StockMaster);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(box, data.SubCategory, _viewModel.SubCategoryList, filterList);
                    }
                }
            }


        }

        private void dgComboSubCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId._011_1124_SubCategory, ((ComboBox)sender), e, _viewModel.SubCategoryList, MasterType.StockMaster, 0);
        }

        private void dgComboSubCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId._011_1124_SubCategory, ((ComboBox)sender), e, _viewModel.SubCategoryList, MasterType.StockMaster, 0);
        }

        /// <summary>
        /// Same loading rule as brand, for colours.
        /// </summary>
        private void dgComboColor_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox box = sender as ComboBox;
            if (box != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    box.Focus();
                    StockConversionOutputData data = box.DataContext as StockConversionOutputData;
                    if (data != null)
                    {
                        List<CommonMstData> filterList = new List<CommonMstData>();
                        if (data.Color.Id == 0)
                        {
                            filterList = lh.GetTop50MastersFromDataBase(MstTypeId._014_1133_Colour, MasterType.StockMaster);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(box, data.Color, _viewModel.ColorList, filterList);
                    }
                }
            }


        }
        private void dgComboColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId._014_1133_Colour, ((ComboBox)sender), e, _viewModel.ColorList, MasterType.StockMaster, 0);
        }

        private void dgComboColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId._014_1133_Colour, ((ComboBox)sender), e, _viewModel.ColorList, MasterType.StockMaster, 0);
        }

        /// <summary>
        /// Same loading rule as brand, for sizes.
        /// </summary>
        private void dgComboSize_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox box = sender as ComboBox;
            if (box != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    box.Focus();
                    StockConversionOutputData data = box.DataContext as StockConversionOutputData;
                    if (data != null)
                    {
                        List<CommonMstData> filterList = new List<CommonMstData>();
                        if (data.Size.Id == 0)
                        {
                            filterList = lh.GetTop50MastersFromDataBase(MstTypeId._017_1136_Size, MasterType.StockMaster);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(box, data.Size, _viewModel.SizeList, filterList);
                    }
                }
            }

        }
        private void dgComboSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId._017_1136_Size, ((ComboBox)sender), e, _viewModel.SizeList, MasterType.StockMaster, 0);
        }

        private void dgComboSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId._017_1136_Size, ((ComboBox)sender), e, _viewModel.SizeList, MasterType.StockMaster, 0);
        }
        #endregion

        #region LoadingEvents
        /// <summary>
        /// Key up in the input product combo is passed to the helper's auto handler.
        /// </summary>
        private void comboInputProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(((ComboBox)sender), e);
        }

        private void comboOutputProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(((ComboBox)sender), e);
        }

        /// <summary>
        /// Same loading rule as brand for racks, drawing from bin masters through a new ListHelper
        /// and the view model rack list.
        /// </summary>
        private void dgComboRack_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox box = sender as ComboBox;
            if (box != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    box.Focus();
                    StockConversionOutputData data = box.DataContext as StockConversionOutputData;
                    if (data != null)
                    {
                        List<CommonMstData> filterList = new List<CommonMstData>();
                        if (data.Rack.Id == 0)
                        {
                            filterList = new ListHelper().GetTop50MastersFromDataBase(MstTypeId._037_1141_Bin, MasterType.StockMaster);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(box, data.Rack, _viewModel.RacksLIst, filterList);
                    }
                }
            }
        }
        private void dgComboRack_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId._037_1141_Bin, ((ComboBox)sender), e, _viewModel.RacksLIst, MasterType.StockMaster, 0);
        }

        private void dgComboRack_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId._037_1141_Bin, ((ComboBox)sender), e, _viewModel.RacksLIst, MasterType.StockMaster, 0);
        }

        #endregion

        private void comboInputProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox box = sender as ComboBox;
            if (box != null)
            {
                // Loading runs only after the screen's objects exist, and is skipped while the
                // account window is open.
                if (constructorOpen)
                    if (!ProductComboBox.accoountWindowOpened)
                    {
                        box.Focus();
                        StockConversionInputData data = box.DataContext as StockConversionInputData;
                        if (data != null)
                        {
                            List<CommonMstData> filterList = new List<CommonMstData>();
                            if (data.Product.Id == 0)
                            {
                                filterList = lh.GetTop50MastersFromDataBase(MstTypeId._007_1119_Product, MasterType.StockMaster);
                            }
                            ch.GetMastersListInMasterLoadedEventForAllTypes(box, data.Product, _viewModel.ProductList, filterList);
                        }
                    }
            }
        }

        private void comboInputProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId._007_1119_Product, ((ComboBox)sender), e, _viewModel.ProductList, TalleTor.LandevelEnums.MasterType.StockMaster, 0);
        }

        /// <summary>
        /// Output counterpart of comboInputProduct_Loaded, with the same startup and account window
        /// guards.
        /// </summary>
        private void comboOutputProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox box = sender as ComboBox;
            if (box != null)
            {
                if (constructorOpen)
                    if (!ProductComboBox.accoountWindowOpened)
                    {
                        box.Focus();
                        StockConversionOutputData data = box.DataContext as StockConversionOutputData;
                        if (data != null)
                        {
                            List<CommonMstData> filterList = new List<CommonMstData>();
                            if (data.Product.Id == 0)
                            {
                                filterList = lh.GetTop50MastersFromDataBase(MstTypeId._007_1119_Product, MasterType.StockMaster);
                            }
                            ch.GetMastersListInMasterLoadedEventForAllTypes(box, data.Product, _viewModel.ProductList, filterList);
                        }
                    }
            }
        }

        private void comboOutputProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId._007_1119_Product, ((ComboBox)sender), e, _viewModel.ProductList, TalleTor.LandevelEnums.MasterType.StockMaster, 0);
        }

        #region RMA events

        /// <summary>
        /// Opens serial entry for the current output row.
        /// </summary>
        private void btnRMA_Click(object sender, RoutedEventArgs e)
        {
            RMAButtonClickProcess();
        }

        /// <summary>
        /// The RMA button takes focus when it loads.
        /// </summary>
        private void btnRMA_Loaded(object sender, RoutedEventArgs e)
        {
            ((Button)sender).Focus();
        }

        /// <summary>
        /// Checks the current output row before opening serial entry. The row must use a serial or
        /// manual barcode type, or a batch type while not unique, and must have Manual Barcode
        /// ticked; then a product and a Qty of at least 1 are required. Any other row gets one of
        /// two prompts.
        /// </summary>
        public void RMAButtonClickProcess()
        {
            var activeCell = dgBody1.CurrentCell;
            StockConversionOutputData data = (StockConversionOutputData)dgBody1.CurrentCell.Item;
            if (data != null)
            {
                // The base unit lookup uses the row's product id, and its IsSerialNoProduct value
                // drives the barcode tests below.
                MstBaseUnitData item = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                if (data != null && data.Product != null && ((_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(item.IsSerialNoProduct)) || (_viewModel.bvh.ValidationForBatchBarcodeTypes(item.IsSerialNoProduct) && data.IsUnique.Equals(0))) &&
                                    data.ManualBarcode.Equals(1))
                {

                    if (data.Product.Id > 0 && data.Qty >= 1)
                    {
                        RMAUCLoadingProcess(data);
                    }
                    else if (data.Product.Id == 0 && data.Qty < 1)
                    {
                        // When both are missing they are reported together, before the
                        // single-problem messages.
                        msh.MessageBox(MessageType.Confirm, "Product should not be Empty and Qty should not be less than One.");
                    }
                    else if (data.Product.Id == 0)
                    {
                        msh.MessageBox(MessageType.Confirm, "Product should not be Empty.");
                    }
                    else if (data.Qty < 1)
                    {
                        msh.MessageBox(MessageType.Confirm, "Qty should not be less than One.");
                    }
                }
                else
                {
                    // A row with a product whose barcode type is none of PLU, Textile,
                    // Article_Bundle, Article_MRP_based_barcode or None, and without Manual
                    // Barcode, is told it is not a manual barcode item; every other case is asked
                    // to select manual barcode.
                    if (data != null && data.Product != null && data.Product.Id > 0 && !item.IsSerialNoProduct.Equals((int)BarcodeTypeId.PLU) && !item.IsSerialNoProduct.Equals((int)BarcodeTypeId.Textile) &&
                        !item.IsSerialNoProduct.Equals((int)BarcodeTypeId.Article_Bundle) && !item.IsSerialNoProduct.Equals((int)BarcodeTypeId.Article_MRP_based_barcode) && !item.IsSerialNoProduct.Equals((int)BarcodeTypeId.None) && !data.ManualBarcode.Equals(1))
                    {
                        msh.MessageBox(MessageType.Confirm, "This product is not a manual barcode item.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Confirm, "Please select manual barcode.");
                    }
                }
            }
        }


        /// <summary>
        /// Opens the output serial dialog for one row, giving it the row's product, Qty, serial
        /// list, all output rows, unique flag and editMode. After the dialog closes, the current
        /// grid row receives the accepted serials, and LineInfo is rebuilt from them.
        /// </summary>
        public void RMAUCLoadingProcess(StockConversionOutputData data)
        {
            uc = new BarcodeGenerationUC(data.Product, data.Qty, data.RMADataSource, _viewModel._outputDataSource, data.IsUnique, editMode);
            cwin = new CustomWindow(uc, "Ok", "Cancel", "Product RMA");
            cwin.Width = 500;
            cwin.Height = 400;
            cwin.ShowDialog();
            // The row is taken from the grid again after the dialog closes rather than reusing the
            // argument.
            data = (StockConversionOutputData)dgBody1.CurrentCell.Item;
            if (cwin.OKClicked)
            {
                // The serials are accepted when their count equals Qty. A non-unique row also
                // accepts exactly one serial shared by the whole quantity. Otherwise the row's
                // earlier serials are put back.
                if (data.Qty == (decimal)uc._dataSource.Count)
                {
                    data.RMADataSource.Clear();
                    foreach (RMAData item in uc._dataSource)
                    {
                        // Each accepted serial becomes a fresh RMAData with serial number, voucher
                        // number, date, details and against trans id copied, added to the row and
                        // to the dialog's temporary list.
                        RMAData r = new RMAData();
                        r.SerialNo = item.SerialNo;
                        r.VoucherNo = item.VoucherNo;
                        r.Date = item.Date;
                        r.Details = item.Details;
                        r.AgainstTransId = item.AgainstTransId;
                        data.RMADataSource.Add(r);
                        uc._tempDataSource.Add(r);
                    }
                    // The dialog's per-row backup is emptied once the new serials are in place.
                    uc._tempRowRMADataSource.Clear();
                    cwin.Close();
                }
                else
                {
                    if (data.IsUnique.Equals(0) && uc._dataSource.Count == 1)
                    {
                        data.RMADataSource.Clear();
                        foreach (RMAData item in uc._dataSource)
                        {
                            RMAData r = new RMAData();
                            r.SerialNo = item.SerialNo;
                            r.VoucherNo = item.VoucherNo;
                            r.Date = item.Date;
                            r.Details = item.Details;
                            r.AgainstTransId = item.AgainstTransId;
                            data.RMADataSource.Add(r);
                            uc._tempDataSource.Add(r);
                        }
                        uc._tempRowRMADataSource.Clear();
                        cwin.Close();
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Confirm, "Qty doesn't Match.");
                        foreach (RMAData item in uc._tempRowRMADataSource)
                        {
                            data.RMADataSource.Add(item);
                        }
                    }
                }
            }
            else
            {
                // A cancelled dialog puts the backed-up serials back onto the row.
                foreach (RMAData item in uc._tempRowRMADataSource)
                {
                    data.RMADataSource.Add(item);
                }
            }

            // LineInfo lists the row's serials separated by commas, with no separator after the
            // last one.
            if (data.RMADataSource.Count > 0)
            {
                // For example, serials A, B and C become "A, B, C".
                int i = 0;
                data.LineInfo = string.Empty;
                foreach (RMAData item in data.RMADataSource)
                {
                    i++;
                    if (i < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + item.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + item.SerialNo;
                    }
                }
            }

        }


        /// <summary>
        /// Enter in the output serial box adds that barcode to the output grid.
        /// </summary>
        private void txtOPSerialNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                BarcodeAddingProcessForOutputBody();
            }
        }

        private void BarcodeAddingProcessForOutputBody()
        {
            // Output serial scans look up the barcode. One result is added directly when
            // scan-to-add is on. Several results, or scan-to-add being off, open a picker.
            string xStr = abh.BarcodeDataAddedtoBodyByEnteringSerialNoPV(_viewModel._headerData.OPserialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, null);
            // The helper's reply text is split into one element per barcode match.
            List<XElement> xl = abh.GetXelementListByGivenString(xStr);
            if (xl != null && xl.Count > 0)
            {
                if (LoginUserOptions.AddProductsToBodyByScanInPurchase)
                {
                    if (xl.Count == 1)
                    {
                        _viewModel.AddRMADatatoDataGridPVForOutputBody(xl[0]);
                        txtOPSerialNo.Focus();
                    }
                    else
                    {
                        // The picker is given the OpeningStockWithMGR menu id, and its OKClicked
                        // is read straight after construction.
                        ZendaVan.Configuration.DuplicateBarcodePopUpUC duplicateBarcodePopUpUC = new ZendaVan.Configuration.DuplicateBarcodePopUpUC(xl, (int)MenuItemId.OpeningStockWithMGR);
                        if (duplicateBarcodePopUpUC.cwin.OKClicked)
                        {
                            _viewModel.AddRMADatatoDataGridPVForOutputBody(duplicateBarcodePopUpUC.xEle);
                            txtOPSerialNo.Focus();
                        }
                    }
                }
                else
                {
                    ZendaVan.Configuration.DuplicateBarcodePopUpUC duplicateBarcodePopUpUC = new ZendaVan.Configuration.DuplicateBarcodePopUpUC(xl, (int)MenuItemId.OpeningStockWithMGR);
                    if (duplicateBarcodePopUpUC.cwin.OKClicked)
                    {
                        _viewModel.AddRMADatatoDataGridPVForOutputBody(duplicateBarcodePopUpUC.xEle);
                        txtOPSerialNo.Focus();
                    }
                }
            }

        }

        /// <summary>
        /// Enter in the output product combo adds that product to the output grid.
        /// </summary>
        private void comboOPWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ProductAddedToBodyByEnteringProductForOutputBody();
            }
        }

        private void ProductAddedToBodyByEnteringProductForOutputBody()
        {
            // Needs a product. With SM on, its stored barcodes in the header storage bin are
            // looked up first, and a product with none, or SM off, is added as a plain product
            // row.
            if (_viewModel._headerData.OPproduct != null && _viewModel._headerData.OPproduct.Id > 0)
            {
                if (LoginUserOptions.EnableSM)
                {
                    string xStr = abh.BarcodeDataAddedtoBodyByProductIdForInputScreens(_viewModel._headerData.OPproduct.Id, _viewModel._headerData.StorageBin.Id);
                    List<XElement> xl = abh.GetXelementListByGivenString(xStr);
                    if (xl != null && xl.Count > 0)
                    {
                        if (LoginUserOptions.AddProductsToBodyByScanInPurchase)
                        {
                            if (xl.Count == 1)
                            {
                                _viewModel.AddRMADatatoDataGridPVForOutputBody(xl[0]);
                            }
                            else
                            {
                                DuplicateBarcodePopUpUC duplicateBarcodePopUpUC = new DuplicateBarcodePopUpUC(xl, (int)MenuItemId.OpeningStockWithMGR);
                                if (duplicateBarcodePopUpUC.cwin.OKClicked)
                                {
                                    _viewModel.AddRMADatatoDataGridPVForOutputBody(duplicateBarcodePopUpUC.xEle);
                                }
                            }
                        }
                        else
                        {
                            DuplicateBarcodePopUpUC duplicateBarcodePopUpUC = new DuplicateBarcodePopUpUC(xl, (int)MenuItemId.OpeningStockWithMGR);
                            if (duplicateBarcodePopUpUC.cwin.OKClicked)
                            {
                                _viewModel.AddRMADatatoDataGridPVForOutputBody(duplicateBarcodePopUpUC.xEle);
                            }
                        }
                        // The selected product is cleared only after a barcode lookup, which is
                        // ready for the next entry.
                        _viewModel._headerData.OPproduct = null;
                    }
                    else
                        _viewModel.AddProductDatatoDataGridForOutputBody();
                }
                else
                    _viewModel.AddProductDatatoDataGridForOutputBody();
                // Focus moves to the output serial box after any add attempt with a product.
                txtOPSerialNo.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Confirm, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }

        private void btnOPAdd_Click(object sender, RoutedEventArgs e)
        {
            SetSerialNoDataorProductDatatoDataGridByClickingAddButtonForOutputBody();
        }

        private void SetSerialNoDataorProductDatatoDataGridByClickingAddButtonForOutputBody()
        {
            // A serial number takes priority over a product choice, and if neither is given, the
            // missing one is asked for.
            if (!string.IsNullOrEmpty(_viewModel._headerData.OPserialNo))
            {
                BarcodeAddingProcessForOutputBody();
            }
            else if (_viewModel._headerData.OPproduct != null && _viewModel._headerData.OPproduct.Id > 0)
            {
                ProductAddedToBodyByEnteringProductForOutputBody();
            }
            else
            {
                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                {
                    if (string.IsNullOrEmpty(_viewModel._headerData.OPserialNo))
                    {
                        msh.MessageBox(MessageType.Confirm, "Please enter SerialNo.");
                        ((TextBox)txtOPSerialNo).Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Confirm, "Please enter Branch.");
                    ((ComboBox)comboBranch).Focus();
                }
            }
        }
        #endregion

        #region Miscellaneous
        #region MODIFY BUTTON via DATAGRID MENUITEM
        /// <summary>
        /// The Modify menu item opens the modify window for the current output row.
        /// </summary>
        private void miOutputModify_Click(object sender, RoutedEventArgs e)
        {
            ModifyClickProcess();
        }
        /// <summary>
        /// Attached to the modify window's OK button by ModifyClickProcess.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            ModifyOKClickProcess();
        }
        /// <summary>
        /// Attached to the modify window's Close and Cancel buttons by ModifyClickProcess.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            ModifyCloseClickProcess();
        }

        #endregion

        /// <summary>
        /// Works only with RMA on in edit mode, for an output row whose barcode is not editable.
        /// The product list is refreshed to the first 50 stock masters, and the modify window opens
        /// only when it has header data and a serial list. OK applies changes through
        /// ModifyOKClickProcess, while Close and Cancel both restore the saved serial list.
        /// </summary>
        private void ModifyClickProcess()
        {
            if (LoginUserOptions.EnableRMA && editMode)
            {
                StockConversionOutputData data = (StockConversionOutputData)dgBody1.CurrentCell.Item;
                if (data != null && !data.IsBarcodeEditable)
                {
                    _viewModel.ProductList = lh.GetTop50MastersFromDataBase(MstTypeId._007_1119_Product, MasterType.StockMaster);
                    editModifyUC = new StockConversionEditBodyWindow(data);
                    if (editModifyUC._headerData != null && editModifyUC._headerData.RMADataSource != null)
                    {
                        editModifyUC.win.Width = 1300;
                        editModifyUC.win.Height = 800;
                        editModifyUC.win.btnOk.Click += new RoutedEventHandler(btnOk_Click);
                        editModifyUC.win.btnClose.Click += new RoutedEventHandler(btnClose_Click);
                        editModifyUC.win.btnCancel.Click += new RoutedEventHandler(btnClose_Click);
                        editModifyUC.constructorOpen = false;
                        editModifyUC.win.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Applies the modify window to the current output row. With AddNewRowInModify set to 1 the
        /// row is split: it keeps its sold quantity and a new row with the window's values goes in
        /// before the blank row. Otherwise the window's values overwrite the row in place. Invalid
        /// data or a missing product only shows a message.
        /// </summary>
        private void ModifyOKClickProcess()
        {
            StockConversionOutputData data = (StockConversionOutputData)dgBody1.CurrentCell.Item;
            if (data != null)
            {
                if (editModifyUC._headerData != null && editModifyUC._headerData.Product != null)
                {
                    if (ModifyOkClickValid(data))
                    {
                        // Base unit data for the row's current product and for the product chosen
                        // in the window; their barcode types decide which serials move.
                        MstBaseUnitData item = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                        MstBaseUnitData item2 = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editModifyUC._headerData.Product.Id);
                        if (editModifyUC._headerData.AddNewRowInModify == 1)
                        {
                            if (editModifyUC._headerData.CurrentRowSoldQty > 0)
                            {
                                // When rows are split during modify, the current row keeps only
                                // its sold quantity. For unique None or PLU products, its unsold
                                // serials are removed so they can move to the new row.
                                data.Qty = editModifyUC._headerData.CurrentRowSoldQty;
                                if ((item.IsSerialNoProduct.Equals((int)BarcodeTypeId.None) && data.IsUnique == 1) || (item.IsSerialNoProduct.Equals((int)BarcodeTypeId.PLU) && data.IsUnique == 1))
                                {
                                    var itm1 = data.RMADataSource.Where(x => x.Status != "Sold").ToList();
                                    if (itm1 != null && itm1.Count > 0)
                                    {
                                        foreach (RMAData item1 in itm1)
                                        {
                                            data.RMADataSource.Remove(item1);
                                        }
                                    }
                                }
                            }

                            // A new row is created only when the window gives it a positive
                            // quantity.
                            if (editModifyUC._headerData.Qty > 0)
                            {
                                StockConversionOutputData newData = new StockConversionOutputData(_viewModel);
                                PropertyInfo[] propertyInfo = newData.GetType().GetProperties();
                                if (propertyInfo != null)
                                {
                                    string lineInfo = editModifyUC._headerData.LineInfo;
                                    newData.Product = editModifyUC._headerData.Product;
                                    // Properties are copied in declaration order. Product is set
                                    // first, and the RMA list is rebuilt separately, so those are
                                    // skipped in the copy.
                                    List<PropertyInfo> props = propertyInfo.OrderBy(x => x.MetadataToken).ToList();
                                    foreach (PropertyInfo p in props)
                                    {
                                        // Each writable property name must also exist on the
                                        // window's header data, because its value is read from
                                        // there by name.
                                        if (p.CanWrite && p.Name.ToString() != "Product" && p.Name.ToString() != "ProductAlias" && p.Name.ToString() != "RMADataSource" && p.Name.ToString() != "RateConverter")
                                            newData.GetType().GetProperty(p.Name).SetValue(newData, editModifyUC._headerData.GetType().GetProperty(p.Name).GetValue(editModifyUC._headerData, null), null);
                                    }
                                    // LineInfo is captured before the copy and restored after it,
                                    // so the copy cannot overwrite it.
                                    newData.LineInfo = lineInfo;
                                }
                                // The window's list loses its sold serials, so only unsold serials
                                // go to the new row while the sold ones stay on the current row.
                                if ((item2.IsSerialNoProduct.Equals((int)BarcodeTypeId.None) && editModifyUC._headerData.IsUnique == 1) || (item2.IsSerialNoProduct.Equals((int)BarcodeTypeId.PLU) && editModifyUC._headerData.IsUnique == 1))
                                {
                                    var itm = editModifyUC._headerData.RMADataSource.Where(x => x.Status == "Sold").ToList();
                                    if (itm != null && itm.Count > 0)
                                    {
                                        foreach (RMAData item1 in itm)
                                        {
                                            editModifyUC._headerData.RMADataSource.Remove(item1);
                                        }
                                    }
                                }

                                foreach (RMAData item1 in editModifyUC._headerData.RMADataSource)
                                {
                                    // These copies carry ValidAvailableQty and PreviousQty as
                                    // well, unlike the copies made after the serial dialog.
                                    RMAData rm = new RMAData();
                                    rm.SerialNo = item1.SerialNo;
                                    rm.ValidAvailableQty = item1.ValidAvailableQty;
                                    rm.PreviousQty = item1.PreviousQty;
                                    rm.VoucherNo = item1.VoucherNo;
                                    rm.Date = item1.Date;
                                    rm.Details = item1.Details;
                                    rm.AgainstTransId = item1.AgainstTransId;
                                    newData.RMADataSource.Add(rm);
                                }
                                // LineInfo of the new row is rebuilt from its own serials,
                                // replacing the value restored after the copy.
                                GetRowLineInfo(newData);
                                newData.AddNewRowInModify = 0;
                                newData.CurrentRowSoldQty = 0;
                                // The new row goes in before the blank trailing row, so the entry
                                // row stays last.
                                _viewModel._outputDataSource.Insert(_viewModel._outputDataSource.Count - 1, newData);
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._outputDataSource.Count);
                                // Row numbers are rewritten in collection order after the insert.
                                UpdateRowNos();
                            }

                            editModifyUC.win.Close();
                            // Previous quantities are recalculated as a later change, so available
                            // quantities move by the difference.
                            SetBarcodePreviousQty(false);
                        }
                        else
                        {
                            PropertyInfo[] propertyInfo = data.GetType().GetProperties();
                            if (propertyInfo != null)
                            {
                                var lineInfo = editModifyUC._headerData.LineInfo;
                                data.Product = editModifyUC._headerData.Product;
                                List<PropertyInfo> props = propertyInfo.OrderBy(x => x.MetadataToken).ToList();
                                foreach (PropertyInfo p in props)
                                {
                                    if (p.CanWrite && p.Name.ToString() != "Product" && p.Name.ToString() != "ProductAlias" && p.Name.ToString() != "RMADataSource" && p.Name.ToString() != "RateConverter")
                                        data.GetType().GetProperty(p.Name).SetValue(data, editModifyUC._headerData.GetType().GetProperty(p.Name).GetValue(editModifyUC._headerData, null), null);
                                }
                                data.LineInfo = lineInfo;
                            }
                            // The row's serial list is replaced with copies of the window's list,
                            // then LineInfo is rebuilt from it.
                            data.RMADataSource.Clear();
                            foreach (RMAData item1 in editModifyUC._headerData.RMADataSource)
                            {
                                RMAData rm = new RMAData();
                                rm.SerialNo = item1.SerialNo;
                                rm.ValidAvailableQty = item1.ValidAvailableQty;
                                rm.PreviousQty = item1.PreviousQty;
                                rm.VoucherNo = item1.VoucherNo;
                                rm.Date = item1.Date;
                                rm.Details = item1.Details;
                                rm.AgainstTransId = item1.AgainstTransId;
                                data.RMADataSource.Add(rm);
                            }
                            GetRowLineInfo(data);
                            editModifyUC.win.Close();
                            SetBarcodePreviousQty(false);
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Confirm, "Qty or Total no of serial nos are not valid.Please provide correct data based on product barcode type.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Confirm, "Please select product.");
                }
            }
        }
        private void ModifyCloseClickProcess()
        {
            StockConversionOutputData data = (StockConversionOutputData)dgBody1.CurrentCell.Item;
            if (data != null)
            {
                // Closing restores the serial list that was saved before the modify window opened,
                // which discards any changes made in the window.
                data.RMADataSource.Clear();
                foreach (RMAData item in editModifyUC._rmaTempDataSource)
                {
                    RMAData rm = new RMAData();
                    rm.SerialNo = item.SerialNo;
                    rm.ValidAvailableQty = item.ValidAvailableQty;
                    rm.PreviousQty = item.PreviousQty;
                    rm.VoucherNo = item.VoucherNo;
                    rm.Date = item.Date;
                    rm.Details = item.Details;
                    rm.AgainstTransId = item.AgainstTransId;
                    data.RMADataSource.Add(rm);
                }
            }
        }
        /// <summary>
        /// A modify is valid if the product has no barcode type, or has serials. Unique None or PLU
        /// products also need one serial per unit, counting only unsold serials when a new row is
        /// added. A split with a zero new quantity is always valid.
        /// </summary>
        private bool ModifyOkClickValid(StockConversionOutputData data)
        {
            MstBaseUnitData item = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
            MstBaseUnitData item2 = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editModifyUC._headerData.Product.Id);
            if (editModifyUC._headerData.AddNewRowInModify == 1)
            {
                if (editModifyUC._headerData.Qty > 0)
                {
                    // Barcode type None returns here, so in the test below only the unique PLU
                    // case can still match.
                    if (item2 != null && item2.IsSerialNoProduct.Equals((int)BarcodeTypeId.None))
                    {
                        return true;
                    }
                    else if (editModifyUC._headerData.RMADataSource.Count > 0)
                    {
                        if ((item2.IsSerialNoProduct.Equals((int)BarcodeTypeId.None) && editModifyUC._headerData.IsUnique == 1) || (item2.IsSerialNoProduct.Equals((int)BarcodeTypeId.PLU) && editModifyUC._headerData.IsUnique == 1))
                        {
                            var v = editModifyUC._headerData.RMADataSource.Where(x => x.Status != "Sold").ToList();
                            if (v != null)
                            {
                                // For example, a unique PLU split with Qty 3 and four serials, one
                                // of them sold, has three unsold serials and is valid.
                                if (editModifyUC._headerData.Qty == v.Count())
                                {
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                if (editModifyUC._headerData.Qty > 0)
                {
                    // Without a split the same rules apply, but sold serials are counted too.
                    if (item2.IsSerialNoProduct.Equals((int)BarcodeTypeId.None))
                    {
                        return true;
                    }
                    else if (editModifyUC._headerData.RMADataSource.Count > 0)
                    {
                        if ((item2.IsSerialNoProduct.Equals((int)BarcodeTypeId.None) && editModifyUC._headerData.IsUnique == 1) || (item2.IsSerialNoProduct.Equals((int)BarcodeTypeId.PLU) && editModifyUC._headerData.IsUnique == 1))
                        {
                            if (editModifyUC._headerData.RMADataSource != null)
                            {
                                if (editModifyUC._headerData.Qty == editModifyUC._headerData.RMADataSource.Count())
                                {
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes RNo as 1, 2, 3 and so on in collection order, the blank trailing row included.
        /// </summary>
        private void UpdateRowNos()
        {
            int count = 0;
            foreach (StockConversionOutputData sdata in _viewModel._outputDataSource)
            {
                count = count + 1;
                sdata.RNo = count;
            }
        }

        /// <summary>
        /// Joins the row's serial numbers with ", "; an empty list gives an empty LineInfo.
        /// </summary>
        void GetRowLineInfo(StockConversionOutputData data)
        {
            if (data != null)
            {
                int i = 0;
                data.LineInfo = string.Empty;
                foreach (RMAData item in data.RMADataSource)
                {
                    i++;
                    if (i < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + item.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + item.SerialNo;
                    }
                }
            }
        }
        #endregion

        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            // The flag is raised only for the length of a save made through the window, so that
            // the post-save barcode printing runs only for this button.
            isBarcodeGenerate = true;
            // The save runs through a TransactionWindow built around this control, by calling its
            // save handler directly.
            TransactionWindow tw = new TransactionWindow(_fmData.MenuItemCaption, this);
            tw.btnSave_Click(sender, e);
            isBarcodeGenerate = false;
        }

        /// <summary>
        /// Enter in the input serial box adds that barcode to the input grid.
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                BarcodeAddingProcess();
            }
        }

        /// <summary>
        /// Input counterpart of BarcodeAddingProcessForOutputBody: the header SerialNo is looked
        /// up, one match is added directly when scan-to-add is on, and several matches, or
        /// scan-to-add being off, open the picker.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            string xStr = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, null);
            List<XElement> xl = abh.GetXelementListByGivenString(xStr);
            if (xl != null && xl.Count > 0)
            {
                if (LoginUserOptions.AddProductsToBodyByScanInPurchase)
                {
                    if (xl.Count == 1)
                    {
                        _viewModel.AddRMADatatoDataGridPV(xl[0]);
                        txtSerialNo.Focus();
                    }
                    else
                    {
                        ZendaVan.Configuration.DuplicateBarcodePopUpUC duplicateBarcodePopUpUC = new ZendaVan.Configuration.DuplicateBarcodePopUpUC(xl, (int)MenuItemId.OpeningStockWithMGR);
                        if (duplicateBarcodePopUpUC.cwin.OKClicked)
                        {
                            _viewModel.AddRMADatatoDataGridPV(duplicateBarcodePopUpUC.xEle);
                            txtSerialNo.Focus();
                        }
                    }
                }
                else
                {
                    ZendaVan.Configuration.DuplicateBarcodePopUpUC duplicateBarcodePopUpUC = new ZendaVan.Configuration.DuplicateBarcodePopUpUC(xl, (int)MenuItemId.OpeningStockWithMGR);
                    if (duplicateBarcodePopUpUC.cwin.OKClicked)
                    {
                        _viewModel.AddRMADatatoDataGridPV(duplicateBarcodePopUpUC.xEle);
                        txtSerialNo.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Enter in the input product combo adds that product to the input grid.
        /// </summary>
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ProductAddedToBodyByEnteringProduct();
            }
        }

        /// <summary>
        /// Input counterpart of the output product add, using the header Product and the input grid
        /// methods.
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                if (LoginUserOptions.EnableSM)
                {
                    string xStr = abh.BarcodeDataAddedtoBodyByProductIdForInputScreens(_viewModel._headerData.Product.Id, _viewModel._headerData.StorageBin.Id);
                    List<XElement> xl = abh.GetXelementListByGivenString(xStr);
                    if (xl != null && xl.Count > 0)
                    {
                        if (LoginUserOptions.AddProductsToBodyByScanInPurchase)
                        {
                            if (xl.Count == 1)
                            {
                                _viewModel.AddRMADatatoDataGridPV(xl[0]);
                            }
                            else
                            {
                                ZendaVan.Configuration.DuplicateBarcodePopUpUC duplicateBarcodePopUpUC = new ZendaVan.Configuration.DuplicateBarcodePopUpUC(xl, (int)MenuItemId.OpeningStockWithMGR);
                                if (duplicateBarcodePopUpUC.cwin.OKClicked)
                                {
                                    _viewModel.AddRMADatatoDataGridPV(duplicateBarcodePopUpUC.xEle);
                                }
                            }
                        }
                        else
                        {
                            ZendaVan.Configuration.DuplicateBarcodePopUpUC duplicateBarcodePopUpUC = new ZendaVan.Configuration.DuplicateBarcodePopUpUC(xl, (int)MenuItemId.OpeningStockWithMGR);
                            if (duplicateBarcodePopUpUC.cwin.OKClicked)
                            {
                                _viewModel.AddRMADatatoDataGridPV(duplicateBarcodePopUpUC.xEle);
                            }
                        }
                        // The selected product is cleared only after a barcode lookup, which is
                        // ready for the next entry.
                        _viewModel._headerData.Product = null;
                    }
                    else
                        _viewModel.AddProductDatatoDataGrid();
                }
                else
                    _viewModel.AddProductDatatoDataGrid();
                txtSerialNo.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Confirm, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
        }

        private void SetSerialNoDataorProductDatatoDataGridByClickingAddButton()
        {
            // A serial number takes priority over a product choice, and if neither is given, the
            // missing one is asked for.
            if (!string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
            {
                BarcodeAddingProcess();
            }
            else if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                ProductAddedToBodyByEnteringProduct();
            }
            else
            {
                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                {
                    if (string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                    {
                        msh.MessageBox(MessageType.Confirm, "Please enter SerialNo.");
                        ((TextBox)txtSerialNo).Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Confirm, "Please enter Branch.");
                    ((ComboBox)comboBranch).Focus();
                }
            }
        }

        /// <summary>
        /// Shows the input purchase and sales rate columns while the fill option is checked.
        /// </summary>
        private void chbxFillPRateAndSalesRate_Checked(object sender, RoutedEventArgs e)
        {
            dgtcInputPRate.Visibility = Visibility.Visible;
            dgtcInputSalesRate.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hides the input rate columns again when the fill option is unchecked.
        /// </summary>
        private void chbxFillPRateAndSalesRate_Unchecked(object sender, RoutedEventArgs e)
        {
            dgtcInputPRate.Visibility = Visibility.Hidden;
            dgtcInputSalesRate.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Opens serial entry for the current input row.
        /// </summary>
        private void btnRMA_Click_1(object sender, RoutedEventArgs e)
        {
            RMAButtonClickInputProcess();
        }

        private void btnRMA_Loaded_1(object sender, RoutedEventArgs e)
        {
            ((Button)sender).Focus();
        }

        /// <summary>
        /// Input counterpart of RMAButtonClickProcess. The row passes with any of manual, batch,
        /// serial number or batch-with-PLU barcode ticked, while the fallback message still checks
        /// only Manual Barcode.
        /// </summary>
        public void RMAButtonClickInputProcess()
        {
            var activeCell = dgBody.CurrentCell;
            StockConversionInputData data = (StockConversionInputData)dgBody.CurrentCell.Item;
            if (data != null)
            {
                MstBaseUnitData item = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                if (data != null && data.Product != null && ((_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(item.IsSerialNoProduct)) || (_viewModel.bvh.ValidationForBatchBarcodeTypes(item.IsSerialNoProduct) && data.IsUnique.Equals(0))) &&
                                  (data.ManualBarcode.Equals(1) || data.BatchBarcode.Equals(1) || data.SerialNoBarcode.Equals(1) || data.BatchBarcodewithPLU.Equals(1)))
                {
                    if (data.Product.Id > 0 && data.Qty >= 1)
                    {
                        RMAUCLoadingProces(data);
                    }
                    else if (data.Product.Id == 0 && data.Qty < 1)
                    {
                        msh.MessageBox(MessageType.Confirm, "Product should not be Empty and Qty should not be less than One.");
                    }
                    else if (data.Product.Id == 0)
                    {
                        msh.MessageBox(MessageType.Confirm, "Product should not be Empty.");
                    }
                    else if (data.Qty < 1)
                    {
                        msh.MessageBox(MessageType.Confirm, "Qty should not be less than One.");
                    }
                }
                else
                {
                    if (data != null && data.Product != null && data.Product.Id > 0 && !item.IsSerialNoProduct.Equals((int)BarcodeTypeId.PLU) && !item.IsSerialNoProduct.Equals((int)BarcodeTypeId.Textile) &&
                        !item.IsSerialNoProduct.Equals((int)BarcodeTypeId.Article_Bundle) && !item.IsSerialNoProduct.Equals((int)BarcodeTypeId.Article_MRP_based_barcode) && !item.IsSerialNoProduct.Equals((int)BarcodeTypeId.None) && !data.ManualBarcode.Equals(1))
                    {
                        msh.MessageBox(MessageType.Confirm, "This product is not a manual barcode item.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Confirm, "Please select manual barcode.");
                    }
                }
            }
        }

        /// <summary>
        /// Opens the input serial dialog with the input rows and applies the same acceptance rule
        /// as the output dialog: Qty serials, or one serial on a non-unique row; otherwise the
        /// backed-up serials return to the row.
        /// </summary>
        public void RMAUCLoadingProces(StockConversionInputData data)
        {
            scb = new RalbeFen.Helpers.StockConvertionBarcodeGenerationUC(data.Product, data.Qty, data.RMADataSource, _viewModel._inputDataSource, data.IsUnique, editMode);
            cwin = new CustomWindow(scb, "Ok", "Cancel", "Product RMA");
            cwin.Width = 500;
            cwin.Height = 400;
            cwin.ShowDialog();
            data = (StockConversionInputData)dgBody.CurrentCell.Item;
            if (cwin.OKClicked)
            {
                if (data.Qty == (decimal)scb._dataSource.Count)
                {
                    data.RMADataSource.Clear();
                    foreach (RMAData item in scb._dataSource)
                    {
                        RMAData r = new RMAData();
                        r.SerialNo = item.SerialNo;
                        r.VoucherNo = item.VoucherNo;
                        r.Date = item.Date;
                        r.Details = item.Details;
                        r.AgainstTransId = item.AgainstTransId;
                        data.RMADataSource.Add(r);
                        scb._tempDataSource.Add(r);
                    }
                    scb._tempRowRMADataSource.Clear();
                    cwin.Close();
                }
                else
                {
                    if (data.IsUnique.Equals(0) && scb._dataSource.Count == 1)
                    {
                        data.RMADataSource.Clear();
                        foreach (RMAData item in scb._dataSource)
                        {
                            RMAData r = new RMAData();
                            r.SerialNo = item.SerialNo;
                            r.VoucherNo = item.VoucherNo;
                            r.Date = item.Date;
                            r.Details = item.Details;
                            r.AgainstTransId = item.AgainstTransId;
                            data.RMADataSource.Add(r);
                            scb._tempDataSource.Add(r);
                        }
                        scb._tempRowRMADataSource.Clear();
                        cwin.Close();
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Confirm, "Qty doesn't Match.");
                        foreach (RMAData item in scb._tempRowRMADataSource)
                        {
                            data.RMADataSource.Add(item);
                        }
                    }
                }
            }
            else
            {
                foreach (RMAData item in scb._tempRowRMADataSource)
                {
                    data.RMADataSource.Add(item);
                }
            }

            // LineInfo is rebuilt as a comma-separated serial list, as for output rows.
            if (data.RMADataSource.Count > 0)
            {
                int i = 0;
                data.LineInfo = string.Empty;
                foreach (RMAData item in data.RMADataSource)
                {
                    i++;
                    if (i < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + item.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + item.SerialNo;
                    }
                }
            }
        }

    }
}
