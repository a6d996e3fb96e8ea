/*
 * Holds the per-instance state of a sales entry screen and builds its whole WPF layout in code
 * instead of markup. Every control is created by a field initializer when the instance is
 * constructed. InitializeLayout then nests those controls into stack panels, wrap panels, group
 * boxes, scroll viewers and two data grids, makes the root grid the control's Content, and
 * subscribes click, check and keyboard handlers. A WPF element accepts only one parent, so
 * InitializeLayout must run once per instance; a second call throws instead of rebuilding. The
 * ITransaction members put the control into update mode for a voucher picked in a search panel,
 * and supply a SQL condition that limits search rows to one voucher type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TalleTor;
using TalleTor.Rules;
using GarlaRex;
using PrivoLia;
using System.Timers;
using PromotionObject = PrivoLia.Value.PromotionObject;
using System.Runtime.CompilerServices;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPNewMedicineSalesUC.xaml
    /// </summary>
    public partial class HSPNewMedicineSalesUC :
        UserControl, ITransaction, HSPPatientCommonProperties
    {
        #region HSPNewMedicineSalesUC Class

        #region Variable Declaration

        #region Constants

        /// <summary>
        /// Digit counts for cost quantity, cost rate and cost amount. Quantity and rate both use 3
        /// digits, and amount uses 2.
        /// </summary>
        private const int COST_QTY_ROUNDOFF = 3;
        private const int COST_RATE_ROUNDOFF = 3;
        private const int COST_AMOUNT_ROUNDOFF = 2;
        /// <summary>
        /// Both strings have three decimal places, the same count as COST_QTY_ROUNDOFF and
        /// COST_RATE_ROUNDOFF above. If either digit count changes, these literals no longer have
        /// the same number of decimals as the rounded values.
        /// </summary>
        private const string EMPTY_COST_QTY = "0.000";
        private const string EMPTY_COST_RATE = "0.000";
        /// <summary>
        /// Tokens that are compared as exact strings. TEXT_Align_Right is mixed case while the four
        /// after it are upper case, so any comparison against them only matches text with that same
        /// casing unless the comparison ignores case.
        /// </summary>
        private const string TEXT_Align_Right = "Right";
        private const string TEXT_HAlign_Right = "HAlignRight";
        private const string TEXT_TextBox = "TEXTBOX";
        private const string TEXT_DataGridCell = "DATAGRIDCELL";
        private const string TEXT_NarrationButtonColumn = "NARRATIONBUTTON";
        private const string TEXT_TemplateWithValidator = "TEMPLATEWITHVALIDATOR";

        /// <summary>
        /// Upper-case product type tokens, kept as constants so every comparison uses the same
        /// spelling.
        /// </summary>
        private const string PRODUCT_NONSTOCK = "NONSTOCK";
        private const string PRODUCT_SERVICE = "SERVICE";

        private const int PROMOTION_TAB_INDEX = 25;

        /// <summary>
        /// Row indexes are zero-based within whichever Grid they are applied to, so equal values on
        /// different grids do not clash. Both main-grid constants are 0, and the two body-row
        /// constants differ (2 with parameters, 1 without). Of this group, InitializeLayout reads
        /// only UPPER_FOOTER_GRID_ROW and LOWER_FOOTER_GRID_ROW.
        /// </summary>
        private const int NO_PARAM_MAIN_GRID_ROW = 0;
        private const int WITH_PARAM_MAIN_GRID_ROW = 0;
        private const int HEADER_GRID_ROW = 0;
        private const int TOTAL_GRID_ROW = 1;
        private const int HEADER_FIELDS_GRID_ROW = 0;
        private const int HEADER_BUTTONS_GRID_ROW = 1;
        private const int VRLINE_AREA_GRID_ROW = 0;
        private const int BODY_GRID_ROW = 1;
        private const int TOP_BUTT_GRID_ROW = 2;
        private const int WITH_PARAM_BODY_GRID_ROW = 2;
        private const int NO_PARAM_BODY_GRID_ROW = 1;
        /// <summary>
        /// InitializeLayout puts dgBody in row 0 and dgFooter in row 1 of bodyGrid. Row 0 is a star
        /// row that fills the leftover height, and row 1 is Auto-sized. Swapping these values would
        /// give the footer the stretching row and shrink the body grid to its content.
        /// </summary>
        private const int UPPER_FOOTER_GRID_ROW = 0;
        private const int LOWER_FOOTER_GRID_ROW = 1;

        private const string STOCK_YES = "Yes";
        /// <summary>
        /// Unlike the constants around it, this is a plain instance field. Each instance starts
        /// with "SALES" and can reassign it independently.
        /// </summary>
        private string MEDICINES_RECEIPTS_ENTRY = "SALES";

        private const string COMPANY_GENERAL_TAXABLE = "GENERAL AND TAXABLE";

        #endregion

        /// <summary>
        /// Helper, keyboard-help and report objects are constructed per instance as soon as the
        /// control is created, before InitializeLayout or any handler runs. Code in this class can
        /// therefore use them without null checks.
        /// </summary>
        HelperMethods helpMetObj = new HelperMethods();
        Keyboard_Shortcut_Help_UC KeyHelp = new Keyboard_Shortcut_Help_UC();
        /// <summary>
        /// Each ControlSource list starts empty rather than null. Members can add items or
        /// enumerate these lists at any time without a null check, and an empty list enumerates
        /// zero times.
        /// </summary>
        private List<ControlSource> controlSources = new List<ControlSource>();
        private List<ControlSource> companyDetails = new List<ControlSource>();
        private List<ControlSource> accountDetails = new List<ControlSource>();
        private List<ControlSource> inventoryDetails = new List<ControlSource>();
        private List<ControlSource> voucherDetails = new List<ControlSource>();
        private List<ControlSource> voucherStatusDetails = new List<ControlSource>();
        private List<ControlSource> deliveryDetails = new List<ControlSource>();
        private List<ControlSource> debitorDetails = new List<ControlSource>();
        private List<ControlSource> creditorDetails = new List<ControlSource>();
        private List<ControlSource> creditorExpensesDetails = new List<ControlSource>();
        private List<ControlSource> creditorIndirectDetails = new List<ControlSource>();
        private List<ControlSource> creditorTradeDetails = new List<ControlSource>();
        private List<ControlSource> transportsDetails = new List<ControlSource>();
        private List<ControlSource> executivesDetails = new List<ControlSource>();
        private List<ControlSource> divisionDetails = new List<ControlSource>();
        private List<ControlSource> groupOfCompaniesDetails = new List<ControlSource>();
        /// <summary>
        /// An ObservableCollection raises CollectionChanged on every add, remove or clear. Any
        /// control bound to this collection refreshes itself when items change, so it should be
        /// modified on the UI thread that owns those controls.
        /// </summary>
        private ObservableCollection<DataGridClass> BrandSummaryCollectionMR = new ObservableCollection<DataGridClass>();

        private List<ColumnDefinition> pReceiptColumnDefinition = new List<ColumnDefinition>();

        List<TalleTor.LabelForText> lblText = new List<TalleTor.LabelForText>();
        private HelpClass hlpObj = new HelpClass();
        /// <summary>
        /// vouNoObj starts null and must be assigned before use. The two CRUDResult fields are
        /// constructed up front, so their members can be read before any insert or update has run.
        /// </summary>
        private HelpClass.VoucherNoGenerator vouNoObj = null;
        private HelpClass.CRUDResult _updateResult = new HelpClass.CRUDResult();
        private HelpClass.CRUDResult _insertResult = new HelpClass.CRUDResult();
        private XlsxFiller xlsUtilityObj = new XlsxFiller();
        private AsposeReportWriter aspRepObj = new AsposeReportWriter();
        /// <summary>
        /// cmd starts null, while _cmd further down is constructed immediately. The two command
        /// fields are separate objects and do not share state.
        /// </summary>
        private SqlCommand cmd = null;

        private DataGrid pAuthAllotmentGrid = new DataGrid();

        /// <summary>
        /// Every DataRowView field starts null. Any code that reads one before a row has been
        /// assigned has to handle the null case.
        /// </summary>
        private DataRowView pDRVBranch = null;
        private DataRowView pDRVAccount = null;
        private DataRowView pDRVCreditor = null;
        private DataRowView pDRVDebitor = null;
        private DataRowView pDRVTransport = null;
        private DataRowView pDRVExecutive = null;
        private DataRowView pDRVLocation = null;
        private DataRowView pDRVCostCentre = null;
        private DataRowView pDRVContraAcc = null;
        private DataRowView pDRVBill = null;
        private DataRowView pDRVSearchRec = null;
        private DataRowView pDRVSDNo = null;
        private DataRowView pDRVdgBody = null;
        private DataRowView pDRVResidualComp = null;
        private DataRowView pDRVPartMerging = null;

        /// <summary>
        /// Private auto-properties of type bool start false. Each flag stays false until some
        /// member sets it.
        /// </summary>
        private bool ParamMedicinesSales { get; set; }
        private bool ParamTotalPay { get; set; }
        private bool ParamCheckValueAdded { get; set; }
        private bool fwloadEvent { get; set; }
        /// <summary>
        /// Plain bool fields, explicitly initialized to false, which is also the default for bool.
        /// </summary>
        private bool _chargesUpdates = false;
        private bool _deductionsUpdates = false;
        private bool _isFromExchange { get; set; }
        private bool _typeTakenFromComboProducts { get; set; }

        /// <summary>
        /// Empty list of dates, created per instance so it can be filled or searched before any
        /// date is added.
        /// </summary>
        private List<DateTime> _dayClosedPeriods = new List<DateTime>();
        ControlFactory m_ControlFactory = new ControlFactory();

        /// <summary>
        /// The layout object, the header string and the header master list all start null and need
        /// assignment before their members are read.
        /// </summary>
        DGLayoutMaster _dgLayoutObject;
        string dgHeaderInBody;
        private List<DataGridHeaderMaster> dgHeaderMasterData;

        /// <summary>
        /// Like the flags above, these private auto-properties begin false.
        /// </summary>
        private bool m_IsShowAvlStock { get; set; }
        private bool _isCCRuleEnableForSales { get; set; }

        private bool m_IsPromoScheme { get; set; }


        /// <summary>
        /// An empty DataSet, a SqlCommand with no connection or text yet, and an empty DataTable
        /// are created for each instance.
        /// </summary>
        DataSet Ds = new DataSet();
        SqlCommand _cmd = new SqlCommand();
        DataTable dtSrc = new DataTable();
        /// <summary>
        /// Public field with no initializer, so it is null until assigned.
        /// </summary>
        public string _powerRestroType;
        ControlFactory.CustomMenuItem myHoldMenuItemSales = new ControlFactory.CustomMenuItem();
        FenlaTra.HttpPut httpPut = new FenlaTra.HttpPut();
        FenlaTra.HttpPost httpPost = new FenlaTra.HttpPost();
        /// <summary>
        /// Both lists are created empty for each instance, so adding or counting works from the
        /// start.
        /// </summary>
        List<ProductAllotmentForPurchase> lstProductAllotment = new List<ProductAllotmentForPurchase>();
        /// <summary>
        /// These private auto-properties are false until set.
        /// </summary>
        private bool _isFormLoded { get; set; }
        private bool m_isFromPartyLedger { get; set; }
        private List<int> authIndentVouchers = new List<int>();
        /// <summary>
        /// In a multi-declarator field line, an initializer applies only to the declarator it
        /// follows. printMemberName starts as an empty string, but printMemberCode starts null, so
        /// string calls on it need a null check.
        /// </summary>
        public string printMemberCode, printMemberName = "";
        /// <summary>
        /// With no initializer, voucherTime holds DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime voucherTime;

        #endregion

        #region Common Variables

        // 1.Transaction's Master Field
        DateTime reportDate = Convert.ToDateTime("01-01-1161");
        /// <summary>
        /// A const placed among instance fields; it behaves like the constants in the Constants
        /// region.
        /// </summary>
        private const string TEXT_Day_Book = "DAY BOOK";
        /// <summary>
        /// Both member fields start null rather than empty.
        /// </summary>
        private string m_memberCode = null;
        private string m_memberName = null;

        // 2.Transaction's Creation State flag
        private bool m_NormalTransactionLock = true;
        /// <summary>
        /// m_NormalTransactionLock above starts true, and m_AddUpdateOperationLock starts false.
        /// Code testing these flags sees that combination on a fresh instance.
        /// </summary>
        private bool m_AddUpdateOperationLock = false;

        // 3.User Permission Code
        private int m_UserId = AppGlobal.USER_ID;
        /// <summary>
        /// These initializers read AppGlobal once, when the instance is constructed. The int and
        /// DateTime values are held in this instance's own fields, so a later change to AppGlobal
        /// is not reflected here.
        /// </summary>
        private int m_LoginBranchId = AppGlobal.BRANCH_ID;
        private string m_LoginUserCode = AppGlobal.USER_NAME;
        private string m_UserPermissionCode = AppGlobal.USER_PERM_CODE;
        private DateTime entryAt = AppGlobal.LOGIN_TIME_STAMP;

        // 4.General Variables
        private bool m_PromotionFocus = false;
        /// <summary>
        /// General state flags start false and the nested header list starts empty.
        /// </summary>
        private bool m_Top_ButtonClicked_Flag = false;
        private bool m_AllowRateEdit = false;
        /// <summary>
        /// A list of lists: each inner list holds StackPanels. The outer list starts with zero
        /// entries, so an indexed read fails until entries are added.
        /// </summary>
        private List<List<StackPanel>> m_WrapPanelHeader_ALL_Col_List = new List<List<StackPanel>>();


        // 5.Constructors And OperationEvents
        /// <summary>
        /// TO HAVE USER CONTROL INSTANCE
        /// </summary>
        private static HSPNewMedicineSalesUC m_MyUserControl = null;
        /// <summary>
        /// TO HAVE TRANSACTION OPERATION
        /// </summary>
        public TalleTor.TransactionEventArgs _oprerationEvent { get; set; }

        #endregion

        #endregion // Variable Declaration Ended Here


        #region Layout Elements

        /// <summary>
        /// Root of the layout. InitializeLayout gives it rows hrd and brd. The voucher display
        /// panel and the header grid both go into row 0, and the body scroll viewer goes into row
        /// 1.
        /// </summary>
        internal ControlFactory.CustomGrid mainGridPanel = new ControlFactory.CustomGrid();
        internal RowDefinition hrd = new RowDefinition();
        internal RowDefinition brd = new RowDefinition();
        /// <summary>
        /// InitializeLayout fills this panel with lblEmpty and the action buttons and check boxes,
        /// in declaration order, and places it in row 0 of mainGridPanel.
        /// </summary>
        internal WrapPanel wpVoucherDisplay = new WrapPanel();
        internal Label lblEmpty = new Label();
        internal ControlFactory.CustomButton btnChargesDeductions = new ControlFactory.CustomButton();
        internal ControlFactory.CustomButton btnPay = new ControlFactory.CustomButton();
        internal ControlFactory.CustomButton btnBillsAdjustment = new ControlFactory.CustomButton();
        internal ControlFactory.CustomButton btnSearchPanel = new ControlFactory.CustomButton();
        internal ControlFactory.CustomButton btnExchange = new ControlFactory.CustomButton();
        internal CheckBox chbxCard = new CheckBox();
        internal CheckBox chbxTotalPay = new CheckBox();
        internal CheckBox chbxInclusive = new CheckBox();
        internal ControlFactory.CustomButton btnHold = new ControlFactory.CustomButton();
        internal CheckBox chbxIsCreditBill = new CheckBox();
        /// <summary>
        /// headerGrid receives three row definitions. InitializeLayout puts gbMedicinesReceiptCW in
        /// row 0 and gbSerialNo in row 1.
        /// </summary>
        internal ControlFactory.CustomGrid headerGrid = new ControlFactory.CustomGrid();
        internal RowDefinition hrder = new RowDefinition();
        internal RowDefinition RDS = new RowDefinition();
        internal RowDefinition RDCW = new RowDefinition();
        internal ControlFactory.CustomGrid gbMedicinesReceiptCW = new ControlFactory.CustomGrid();
        /// <summary>
        /// gdheader is split into two columns: the header group box goes in column 0 (CDHeader) and
        /// the summary group box in column 1 (CDSummary).
        /// </summary>
        internal ControlFactory.CustomGrid gdheader = new ControlFactory.CustomGrid();
        internal ColumnDefinition CDHeader = new ColumnDefinition();
        internal ColumnDefinition CDSummary = new ColumnDefinition();
        /// <summary>
        /// Nesting chain: wpHeader is the content of svMedicinesReceipts, which is the content of
        /// gbMedicinesReceipts, which sits in gdheader.
        /// </summary>
        internal ControlFactory.CustomGroupBox gbMedicinesReceipts = new ControlFactory.CustomGroupBox();
        internal ControlFactory.CustomScrollViewer svMedicinesReceipts = new ControlFactory.CustomScrollViewer();
        internal ControlFactory.VerticalWrapPanel wpHeader = new ControlFactory.VerticalWrapPanel();

        /// <summary>
        /// Most header entries are a triplet: a HorizontalStackPanel, a CustomLabel and one input
        /// control. InitializeLayout adds the label first and the input second, so the label
        /// renders before its input, and each triplet becomes one child of wpHeader.
        /// </summary>
        internal ControlFactory.HorizontalStackPanel spDate = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblDate = new ControlFactory.CustomLabel();
        internal ControlFactory.HeaderDatePicker dpDate = new ControlFactory.HeaderDatePicker();
        internal ControlFactory.HorizontalStackPanel spBranch = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblBranch = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboBranch = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spCurrency = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblCurrency = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboCurrency = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spExchangeRateType = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblExchangeRateType = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboExchangeRateType = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spExchangeRate = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblExchangeRate = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtExchangeRate = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spLocation = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblLocation = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboLocation = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spStorageBin = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblStorageBin = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboStorageBin = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spPartyAlias = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblPartyAlias = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomPartyComboBox comboPartyAlias = new ControlFactory.CustomPartyComboBox();
        internal ControlFactory.HorizontalStackPanel spParty = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblParty = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomPartyComboBox comboParty = new ControlFactory.CustomPartyComboBox();
        internal ControlFactory.HorizontalStackPanel spGroup = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblGroup = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtGroup = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spDescription = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblDescription = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtDescription = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spDoctor = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblDoctor = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboDoctor = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spRefDoctor = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblRefDoctor = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboRefDoctor = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spCreditLimit = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblCreditLimit = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtCreditLimit = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spCreditDays = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblCreditDays = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtCreditDays = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spLeadDays = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblLeadDays = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtLeadDays = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spPartyBalance = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblPartyBalance = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtPartyBalance = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spDueDate = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblDueDate = new ControlFactory.CustomLabel();
        internal ControlFactory.TransDatePicker dpDueDate = new ControlFactory.TransDatePicker();
        internal ControlFactory.HorizontalStackPanel spPendingRequests = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblPendingRequests = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomButton btnPendingRequests = new ControlFactory.CustomButton();
        internal ControlFactory.HorizontalStackPanel spContraAccount = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblContraAccount = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboContraAccount = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spExSalesAccount = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblExSalesAccount = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboExSalesAccount = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spContraAccountBalance = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblContraAccountBalance = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtContraAccountBalance = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spCashBillAccount = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblCashBillAccount = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboCashBillAccount = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spCashAccount = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblCashAccount = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboCashAccount = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spCardAccount = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblCardAccount = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboCardAccount = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spsiDescription = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblsiDescription = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtsiDescription = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spTaxClass = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblTaxClass = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboTaxClass = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spPriceList = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblPriceList = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboPriceList = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spDiscStructure = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblDiscStructure = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboDiscStructure = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spAgent = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblAgent = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboAgent = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spTransporter = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblTransporter = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboTransporter = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spExecutive = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblExecutive = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboExecutive = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spCostCentre = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblCostCentre = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboCostCentre = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spDivision = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblDivision = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboDivision = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spCustomer = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblCustomer = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtCustomer = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spMobileNo = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblMobileNo = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtMobileNo = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spCopyVNo = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblCopyVNo = new ControlFactory.CustomLabel();
        /// <summary>
        /// The copy and authorization entries carry a fourth child: the button after the
        /// TextBoxInStakePanel. Delivery date, discount rate and additional discount rate entries
        /// follow the same four-child pattern.
        /// </summary>
        internal ControlFactory.TextBoxInStakePanel txtCopyVNo = new ControlFactory.TextBoxInStakePanel();
        internal ControlFactory.CustomButton btnCopyFill = new ControlFactory.CustomButton();
        internal ControlFactory.HorizontalStackPanel spAuthVNo = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblAuthVNo = new ControlFactory.CustomLabel();
        internal ControlFactory.TextBoxInStakePanel txtAuthVNo = new ControlFactory.TextBoxInStakePanel();
        internal ControlFactory.CustomButton btnAuth = new ControlFactory.CustomButton();
        internal ControlFactory.HorizontalStackPanel spRefBillNo = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblRefBillNo = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtRefBillNo = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spRefBillDate = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblRefBillDate = new ControlFactory.CustomLabel();
        internal ControlFactory.TransDatePicker dpRefBillDate = new ControlFactory.TransDatePicker();
        internal ControlFactory.HorizontalStackPanel spDeliveryDate = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblDeliveryDate = new ControlFactory.CustomLabel();
        internal ControlFactory.TransDatePicker dpDeliveryDate = new ControlFactory.TransDatePicker();
        internal ControlFactory.CustomButton btnDateFill = new ControlFactory.CustomButton();
        internal ControlFactory.HorizontalStackPanel spLRNo = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblLRNo = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtLRNo = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spLRDate = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblLRDate = new ControlFactory.CustomLabel();
        internal ControlFactory.TransDatePicker dpLRDate = new ControlFactory.TransDatePicker();
        internal ControlFactory.HorizontalStackPanel spBroker = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblBroker = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtBroker = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spWaybill = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblWaybill = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtWaybill = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spVehicle = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblVehicle = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtVehicle = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spDriver = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblDriver = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtDriver = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spDiscRate = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblDiscRate = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtDiscRate = new ControlFactory.DecimalTextBox();
        internal ControlFactory.CustomButton btnDiscUpdate = new ControlFactory.CustomButton();
        internal ControlFactory.HorizontalStackPanel spAddlDiscRate = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblAddlDiscRate = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtAddlDiscRate = new ControlFactory.DecimalTextBox();
        internal ControlFactory.CustomButton btnUpdate = new ControlFactory.CustomButton();
        internal ControlFactory.HorizontalStackPanel spRemarks = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblRemarks = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtRemarks = new ControlFactory.CustomTextBox();
        /// <summary>
        /// remarksNotePad is the only item put into the context menu that InitializeLayout creates
        /// for txtRemarks.
        /// </summary>
        internal ControlFactory.CustomMenuItem remarksNotePad = new ControlFactory.CustomMenuItem();
        /// <summary>
        /// These stack panels receive only their label. The matching buttons and check boxes, such
        /// as btnPay and chbxCard, are children of wpVoucherDisplay instead, not of these panels.
        /// </summary>
        internal ControlFactory.HorizontalStackPanel spChargesDeductions = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblChargesDeductions = new ControlFactory.CustomLabel();
        internal ControlFactory.HorizontalStackPanel spPay = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblPay = new ControlFactory.CustomLabel();
        internal ControlFactory.HorizontalStackPanel spBillsAdjustment = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblBillsAdjustment = new ControlFactory.CustomLabel();
        internal ControlFactory.HorizontalStackPanel spSearchPanel = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblSearchPanel = new ControlFactory.CustomLabel();
        internal ControlFactory.HorizontalStackPanel spExchange = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblExchange = new ControlFactory.CustomLabel();
        internal ControlFactory.HorizontalStackPanel spByCard = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblByCard = new ControlFactory.CustomLabel();
        internal ControlFactory.HorizontalStackPanel spTotalPay = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblTotalPay = new ControlFactory.CustomLabel();
        internal ControlFactory.HorizontalStackPanel spInclusive = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblInclusive = new ControlFactory.CustomLabel();
        internal ControlFactory.HorizontalStackPanel spHold = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblHold = new ControlFactory.CustomLabel();
        internal ControlFactory.HorizontalStackPanel spIsCreditBill = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblIsCreditBill = new ControlFactory.CustomLabel();

        /// <summary>
        /// Summary fields use the same triplet pattern as the header. The chain is wpSummary inside
        /// svSummarySalesTransaction inside gbSummary.
        /// </summary>
        internal ControlFactory.CustomGroupBox gbSummary = new ControlFactory.CustomGroupBox();
        internal ControlFactory.CustomScrollViewer svSummarySalesTransaction = new ControlFactory.CustomScrollViewer();
        internal ControlFactory.VerticalWrapPanel wpSummary = new ControlFactory.VerticalWrapPanel();
        internal ControlFactory.HorizontalStackPanel spCharges = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblCharges = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtCharges = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spChargesVAT = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblChargesVAT = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtChargesVAT = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spChargesCST = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblChargesCST = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtChargesCST = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spTotalCharges = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblTotalCharges = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtTotalCharges = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spDeductions = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblDeductions = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtDeductions = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spBillDiscRate = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblBillDiscRate = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtBillDiscRate = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spBillDisc = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblBillDisc = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtBillDisc = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spApplyTotalBillDisc = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblApplyTotalBillDisc = new ControlFactory.CustomLabel();
        /// <summary>
        /// This check box is subscribed to both Checked and Unchecked, so a handler runs on every
        /// toggle.
        /// </summary>
        internal ControlFactory.CustomCheckBox chbxApplyTotalBillDisc = new ControlFactory.CustomCheckBox();
        internal ControlFactory.HorizontalStackPanel spTotalBillDisc = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblTotalBillDisc = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtTotalBillDisc = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spRoundoffType = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblRoundoffType = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboRoundoffType = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spRoundoff = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblRoundoff = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtRoundoff = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spBillValue = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblBillValue = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtBillValue = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spExchangeAmount = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblExchangeAmount = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtExchangeAmount = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spAdjusted = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblAdjusted = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtAdjusted = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spPayments = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblPayments = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtPayments = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spCash = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblCash = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtCash = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spCard = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblCard = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtCard = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spTotalAmount = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblTotalAmount = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtTotalAmount = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spBalance = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblBalance = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtBalance = new ControlFactory.DecimalTextBox();
        internal ControlFactory.HorizontalStackPanel spRefund = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblRefund = new ControlFactory.CustomLabel();
        internal ControlFactory.DecimalTextBox txtRefund = new ControlFactory.DecimalTextBox();

        /// <summary>
        /// The serial number group holds a text box, two product combo boxes and an add button. The
        /// lblor and lblMor panels contain only a label.
        /// </summary>
        internal ControlFactory.CustomGroupBox gbSerialNo = new ControlFactory.CustomGroupBox();
        internal ControlFactory.CustomScrollViewer svheaderSerialNo = new ControlFactory.CustomScrollViewer();
        internal ControlFactory.VerticalWrapPanel wpSerialNo = new ControlFactory.VerticalWrapPanel();
        internal ControlFactory.HorizontalStackPanel spSerialNo = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblSerialNo = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomTextBox txtSerialNo = new ControlFactory.CustomTextBox();
        internal ControlFactory.HorizontalStackPanel spOR = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblor = new ControlFactory.CustomLabel();
        internal ControlFactory.HorizontalStackPanel spWSProduct = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblWSProduct = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboWSProduct = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spMOR = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblMor = new ControlFactory.CustomLabel();
        internal ControlFactory.HorizontalStackPanel spWSMProduct = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblWSMProduct = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomComboBox comboWSMProduct = new ControlFactory.CustomComboBox();
        internal ControlFactory.HorizontalStackPanel spAdd = new ControlFactory.HorizontalStackPanel();
        internal ControlFactory.CustomLabel lblAdd = new ControlFactory.CustomLabel();
        internal ControlFactory.CustomButton btnAdd = new ControlFactory.CustomButton();

        /// <summary>
        /// bodyGrid holds dgBody, dgFooter and wpCustomRunBinding, and svdgMedicinesReceipts wraps
        /// bodyGrid.
        /// </summary>
        internal ControlFactory.CustomScrollViewer svdgMedicinesReceipts = new ControlFactory.CustomScrollViewer();
        internal ControlFactory.CustomGrid bodyGrid = new ControlFactory.CustomGrid();
        /// <summary>
        /// The body columns are declared in the same order in which InitializeLayout adds them to
        /// dgBody, so their display order follows this list.
        /// </summary>
        internal ControlFactory.EntryDataGrid dgBody = new ControlFactory.EntryDataGrid();
        internal ControlFactory.EntryDataGridTemplateColumn dgtmpProduct = new ControlFactory.EntryDataGridTemplateColumn();
        internal ControlFactory.EntryDataGridTemplateColumn dgtcImage = new ControlFactory.EntryDataGridTemplateColumn();
        internal ControlFactory.EntryDataGridReadOnlyTextColumn dgtcCode = new ControlFactory.EntryDataGridReadOnlyTextColumn();
        internal ControlFactory.EntryDataGridReadOnlyTextColumn dgtcDescription = new ControlFactory.EntryDataGridReadOnlyTextColumn();
        internal ControlFactory.EntryDataGridReadOnlyTextColumn dgtcHSN = new ControlFactory.EntryDataGridReadOnlyTextColumn();
        internal ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcBalance = new ControlFactory.EntryDataGridReadOnlyQtyColumn();
        internal ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcResQty = new ControlFactory.EntryDataGridReadOnlyQtyColumn();
        internal ControlFactory.EntryDataGridReadOnlyTextColumn dgtcGroup = new ControlFactory.EntryDataGridReadOnlyTextColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcWeight = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridReadOnlyTextColumn dgtcConsignmentNo = new ControlFactory.EntryDataGridReadOnlyTextColumn();
        internal ControlFactory.EntryDataGridReadOnlyTextColumn dgtcPartNo2 = new ControlFactory.EntryDataGridReadOnlyTextColumn();
        internal ControlFactory.EntryDataGridComboBoxColumn dgComboColor = new ControlFactory.EntryDataGridComboBoxColumn();
        internal ControlFactory.EntryDataGridComboBoxColumn dgComboSize = new ControlFactory.EntryDataGridComboBoxColumn();
        internal ControlFactory.EntryDataGridReadOnlyTextColumn dgtcRack = new ControlFactory.EntryDataGridReadOnlyTextColumn();
        internal ControlFactory.EntryDataGridReadOnlyTextColumn dgtcStyleNo = new ControlFactory.EntryDataGridReadOnlyTextColumn();
        internal ControlFactory.EntryDataGridTemplateColumn dgSalesAcc = new ControlFactory.EntryDataGridTemplateColumn();
        internal ControlFactory.EntryDataGridReadOnlyTextColumn dgtcPendingVNo = new ControlFactory.EntryDataGridReadOnlyTextColumn();
        internal ControlFactory.EntryDataGridReadOnlyTextColumn dgtcPendingDate = new ControlFactory.EntryDataGridReadOnlyTextColumn();
        internal ControlFactory.EntryDataGridReadOnlyTextColumn dgtcPendingRefBillNo = new ControlFactory.EntryDataGridReadOnlyTextColumn();
        internal ControlFactory.EntryDataGridReadOnlyTextColumn dgtcPendingRefBillDate = new ControlFactory.EntryDataGridReadOnlyTextColumn();
        internal ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcPendingQty = new ControlFactory.EntryDataGridReadOnlyQtyColumn();
        internal ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty = new ControlFactory.EntryDataGridReadOnlyQtyColumn();
        internal ControlFactory.EntryDataGridTemplateColumn dgUnit = new ControlFactory.EntryDataGridTemplateColumn();
        internal ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcCF = new ControlFactory.EntryDataGridReadOnlyQtyColumn();
        internal ControlFactory.EntryDataGridTemplateColumn dgtmpBatch = new ControlFactory.EntryDataGridTemplateColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcLineInfo = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTemplateColumn dgtcExpiryDate = new ControlFactory.EntryDataGridTemplateColumn();
        internal ControlFactory.EntryDataGridTemplateColumn dgtcDeliveryDate = new ControlFactory.EntryDataGridTemplateColumn();
        internal ControlFactory.EntryDataGridQtyColumn dgtcConversionQty = new ControlFactory.EntryDataGridQtyColumn();
        internal ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcQty = new ControlFactory.EntryDataGridReadOnlyQtyColumn();
        internal ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcQtyInBase = new ControlFactory.EntryDataGridReadOnlyQtyColumn();
        internal ControlFactory.EntryDataGridMultiTextColumn dgtcNarration4 = new ControlFactory.EntryDataGridMultiTextColumn();
        internal ControlFactory.EntryDataGridReadOnlyTextColumn dgtcFreeUnit = new ControlFactory.EntryDataGridReadOnlyTextColumn();
        internal ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcFreeCF = new ControlFactory.EntryDataGridReadOnlyQtyColumn();
        internal ControlFactory.EntryDataGridQtyColumn dgtcConversionFreeQty = new ControlFactory.EntryDataGridQtyColumn();
        internal ControlFactory.EntryDataGridQtyColumn dgtcFreeQty = new ControlFactory.EntryDataGridQtyColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcTotalWeight = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridRateColumn dgtcConversionRate = new ControlFactory.EntryDataGridRateColumn();
        internal ControlFactory.EntryDataGridRateColumn dgtcRate = new ControlFactory.EntryDataGridRateColumn();
        internal ControlFactory.EntryDataGridRateColumn dgtcMRP = new ControlFactory.EntryDataGridRateColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcMRPAmount = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcGross = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcGrossInCC = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridDependencyPercentageColumn dgtcDiscRate = new ControlFactory.EntryDataGridDependencyPercentageColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcDisc = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcDiscInCC = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcSTRate = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcST = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridReadOnlyRateColumn dgtcVATRate = new ControlFactory.EntryDataGridReadOnlyRateColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcVAT = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcVATInCC = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridReadOnlyRateColumn dgtcCSTRate = new ControlFactory.EntryDataGridReadOnlyRateColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcCST = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcCessRate = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcCess = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcNet = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcNetInCC = new ControlFactory.EntryDataGridReadOnlyAmountColumn();
        internal ControlFactory.EntryDataGridComboBoxColumn dgComboExecutive = new ControlFactory.EntryDataGridComboBoxColumn();
        internal ControlFactory.EntryDataGridTemplateColumn dgtcNarration1 = new ControlFactory.EntryDataGridTemplateColumn();
        internal ControlFactory.EntryDataGridMultiTextColumn dgtcNarration5 = new ControlFactory.EntryDataGridMultiTextColumn();

        /// <summary>
        /// Footer columns are declared in the same sequence as the body columns. For each body
        /// column there is a footer column with the matching name, and both lists have 60 entries.
        /// </summary>
        internal ControlFactory.EntryFooterDataGrid dgFooter = new ControlFactory.EntryFooterDataGrid();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrProduct = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrImage = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrCode = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrDescription = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrHSN = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrBalance = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrResQty = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrGroup = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrWeight = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrConsignmentNo = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrPartNo2 = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrColor = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrSize = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrRack = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrStyleNo = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrSalesAcc = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrPendingVNo = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrPendingDate = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrPendingRefBillNo = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrPendingRefBillDate = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrPendingQty = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrPendingBalanceQty = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrUnit = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrCF = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTemplateColumn dgtcftrBatch = new ControlFactory.EntryDataGridTemplateColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrLineInfo = new ControlFactory.EntryDataGridTextColumn();
        /// <summary>
        /// These two footer columns are plain WPF DataGridTextColumn instances, unlike the
        /// ControlFactory column types around them.
        /// </summary>
        internal DataGridTextColumn dgtcftrExpiryDate = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrDeliveryDate = new DataGridTextColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrConversionQty = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrQty = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrQtyInBase = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridMultiTextColumn dgtcFtrNarration4 = new ControlFactory.EntryDataGridMultiTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrFreeUnit = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrFreeCF = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridQtyColumn dgtcFtrConversionFreeQty = new ControlFactory.EntryDataGridQtyColumn();
        internal ControlFactory.EntryDataGridQtyColumn dgtcFtrFreeQty = new ControlFactory.EntryDataGridQtyColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrTotalWeight = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrConversionRate = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrRate = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrMRP = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrMRPAmount = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrGross = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrGrossInCC = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrDiscRate = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrDisc = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrDiscInCC = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridRateColumn dgtcFtrSTRate = new ControlFactory.EntryDataGridRateColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrST = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrVATRate = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrVAT = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrVATInCC = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridRateColumn dgtcFtrCSTRate = new ControlFactory.EntryDataGridRateColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrCST = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridRateColumn dgtcFtrCessRate = new ControlFactory.EntryDataGridRateColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrCess = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrNet = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrNetInCC = new ControlFactory.EntryDataGridAmountColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrExecutive = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridTextColumn dgtcFtrNarration1 = new ControlFactory.EntryDataGridTextColumn();
        internal ControlFactory.EntryDataGridAmountColumn dgtcFtrNarration5 = new ControlFactory.EntryDataGridAmountColumn();

        /// <summary>
        /// The 38 labels are added to wpCustomRunBinding in this order, and that panel is placed in
        /// bodyGrid.
        /// </summary>
        internal WrapPanel wpCustomRunBinding = new WrapPanel();
        internal Label starColor = new Label();
        internal Label starSize = new Label();
        internal Label starExpiryDate = new Label();
        internal Label starNLC = new Label();
        internal Label starConversionFreeQty = new Label();
        internal Label starFreeQty = new Label();
        internal Label starIsUnique = new Label();
        internal Label starMinRate = new Label();
        internal Label starMaxRate = new Label();
        internal Label starNarration4 = new Label();
        internal Label starMRP = new Label();
        internal Label starConversionRate = new Label();
        internal Label starRate = new Label();
        internal Label starDiscRate = new Label();
        internal Label starDisc = new Label();
        internal Label starAddlDiscRate = new Label();
        internal Label starAddlDisc = new Label();
        internal Label starBillDisc = new Label();
        internal Label starExecutive = new Label();
        internal Label starLineInfo = new Label();
        internal Label starNarration1 = new Label();
        internal Label starFNarr1 = new Label();
        internal Label starMRPMinusRate = new Label();
        internal Label starMRPAmount = new Label();
        internal Label starGross = new Label();
        internal Label starGrossInCC = new Label();
        internal Label starMRPAmountMinusGross = new Label();
        internal Label starDiscInCC = new Label();
        internal Label starGMD = new Label();
        internal Label starAssVal = new Label();
        internal Label starVATRate = new Label();
        internal Label starVAT = new Label();
        internal Label starVATInCC = new Label();
        internal Label starCSTRate = new Label();
        internal Label starCST = new Label();
        internal Label starNet = new Label();
        internal Label starNetInCC = new Label();
        internal Label starNarration5 = new Label();

        #endregion


        #region Layout Building

        /// <summary>
        /// Adds each child to panel.Children in argument order and returns the same panel.
        /// Returning the panel lets calls nest: AddChildren(spDate, lblDate, dpDate) yields spDate
        /// holding the label and the picker, and that result can be passed straight into an outer
        /// call. Adding an element that already has a parent throws InvalidOperationException.
        /// </summary>
        private static T AddChildren<T>(T panel, params UIElement[] children) where T : Panel
        {
            foreach (UIElement child in children)
            {
                panel.Children.Add(child);
            }
            return panel;
        }

        /// <summary>
        /// Appends the columns to grid.Columns in argument order, so the argument order is the
        /// column display order from left to right.
        /// </summary>
        private static void AddColumns(DataGrid grid, params DataGridColumn[] columns)
        {
            foreach (DataGridColumn column in columns)
            {
                grid.Columns.Add(column);
            }
        }

        /// <summary>
        /// Attaches dpDate_KeyDown to the bubbling KeyDown routed event of each element. AddHandler
        /// is called without handledEventsToo, so if an inner part or an earlier handler marks the
        /// key handled, dpDate_KeyDown does not run. Calling this twice for one element would make
        /// the handler run twice per key.
        /// </summary>
        private void AddEntryKeyHandler(params UIElement[] elements)
        {
            foreach (UIElement element in elements)
            {
                element.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            }
        }

        /// <summary>
        /// Uses the same dpDate_KeyDown handler as AddEntryKeyHandler, but on the tunnelling
        /// PreviewKeyUp event. The handler therefore runs on key release, and it reaches the outer
        /// element before its inner parts handle the event.
        /// </summary>
        private void AddDateKeyHandler(params UIElement[] elements)
        {
            foreach (UIElement element in elements)
            {
                element.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            }
        }

        /// <summary>
        /// BUILDS THE SCREEN LAYOUT AND HOOKS ITS EVENTS
        /// </summary>
        private void InitializeLayout()
        {
            // Main grid
            mainGridPanel.RowDefinitions.Add(hrd);
            // hrd and brd are added in this order, so hrd is row 0 and brd is row 1.
            mainGridPanel.RowDefinitions.Add(brd);

            // Children appear in argument order: lblEmpty first, then the buttons and check boxes
            // that have label-only panels in the header.
            AddChildren(wpVoucherDisplay, lblEmpty, btnChargesDeductions, btnPay, btnBillsAdjustment, btnSearchPanel,
                btnExchange, chbxCard, chbxTotalPay, chbxInclusive, btnHold, chbxIsCreditBill);
            // wpVoucherDisplay and headerGrid are both assigned row 0 of mainGridPanel.
            Grid.SetRow(wpVoucherDisplay, 0);
            mainGridPanel.Children.Add(wpVoucherDisplay);

            // Header
            headerGrid.RowDefinitions.Add(hrder);
            // The order of these three Add calls fixes the indexes: hrder is row 0, RDS row 1 and
            // RDCW row 2.
            headerGrid.RowDefinitions.Add(RDS);
            headerGrid.RowDefinitions.Add(RDCW);
            gdheader.ColumnDefinitions.Add(CDHeader);
            gdheader.ColumnDefinitions.Add(CDSummary);

            // A new ContextMenu is assigned each time this runs, replacing any menu txtRemarks had
            // before, and remarksNotePad becomes its only item.
            txtRemarks.ContextMenu = new ContextMenu();
            txtRemarks.ContextMenu.Items.Add(remarksNotePad);

            // Each inner AddChildren builds one stack panel and returns it, and the outer call
            // adds those panels to wpHeader in the order given. Moving a line here moves that
            // field's position in the header's vertical wrap flow.
            AddChildren(wpHeader,
                AddChildren(spDate, lblDate, dpDate),
                AddChildren(spBranch, lblBranch, comboBranch),
                AddChildren(spCurrency, lblCurrency, comboCurrency),
                AddChildren(spExchangeRateType, lblExchangeRateType, comboExchangeRateType),
                AddChildren(spExchangeRate, lblExchangeRate, txtExchangeRate),
                AddChildren(spLocation, lblLocation, comboLocation),
                AddChildren(spStorageBin, lblStorageBin, comboStorageBin),
                AddChildren(spPartyAlias, lblPartyAlias, comboPartyAlias),
                AddChildren(spParty, lblParty, comboParty),
                AddChildren(spGroup, lblGroup, txtGroup),
                AddChildren(spDescription, lblDescription, txtDescription),
                AddChildren(spDoctor, lblDoctor, comboDoctor),
                AddChildren(spRefDoctor, lblRefDoctor, comboRefDoctor),
                AddChildren(spCreditLimit, lblCreditLimit, txtCreditLimit),
                AddChildren(spCreditDays, lblCreditDays, txtCreditDays),
                AddChildren(spLeadDays, lblLeadDays, txtLeadDays),
                AddChildren(spPartyBalance, lblPartyBalance, txtPartyBalance),
                AddChildren(spDueDate, lblDueDate, dpDueDate),
                AddChildren(spPendingRequests, lblPendingRequests, btnPendingRequests),
                AddChildren(spContraAccount, lblContraAccount, comboContraAccount),
                AddChildren(spExSalesAccount, lblExSalesAccount, comboExSalesAccount),
                AddChildren(spContraAccountBalance, lblContraAccountBalance, txtContraAccountBalance),
                AddChildren(spCashBillAccount, lblCashBillAccount, comboCashBillAccount),
                AddChildren(spCashAccount, lblCashAccount, comboCashAccount),
                AddChildren(spCardAccount, lblCardAccount, comboCardAccount),
                AddChildren(spsiDescription, lblsiDescription, txtsiDescription),
                AddChildren(spTaxClass, lblTaxClass, comboTaxClass),
                AddChildren(spPriceList, lblPriceList, comboPriceList),
                AddChildren(spDiscStructure, lblDiscStructure, comboDiscStructure),
                AddChildren(spAgent, lblAgent, comboAgent),
                AddChildren(spTransporter, lblTransporter, comboTransporter),
                AddChildren(spExecutive, lblExecutive, comboExecutive),
                AddChildren(spCostCentre, lblCostCentre, comboCostCentre),
                AddChildren(spDivision, lblDivision, comboDivision),
                AddChildren(spCustomer, lblCustomer, txtCustomer),
                AddChildren(spMobileNo, lblMobileNo, txtMobileNo),
                AddChildren(spCopyVNo, lblCopyVNo, txtCopyVNo, btnCopyFill),
                AddChildren(spAuthVNo, lblAuthVNo, txtAuthVNo, btnAuth),
                AddChildren(spRefBillNo, lblRefBillNo, txtRefBillNo),
                AddChildren(spRefBillDate, lblRefBillDate, dpRefBillDate),
                AddChildren(spDeliveryDate, lblDeliveryDate, dpDeliveryDate, btnDateFill),
                AddChildren(spLRNo, lblLRNo, txtLRNo),
                AddChildren(spLRDate, lblLRDate, dpLRDate),
                AddChildren(spBroker, lblBroker, txtBroker),
                AddChildren(spWaybill, lblWaybill, txtWaybill),
                AddChildren(spVehicle, lblVehicle, txtVehicle),
                AddChildren(spDriver, lblDriver, txtDriver),
                AddChildren(spDiscRate, lblDiscRate, txtDiscRate, btnDiscUpdate),
                AddChildren(spAddlDiscRate, lblAddlDiscRate, txtAddlDiscRate, btnUpdate),
                AddChildren(spRemarks, lblRemarks, txtRemarks),
                AddChildren(spChargesDeductions, lblChargesDeductions),
                AddChildren(spPay, lblPay),
                AddChildren(spBillsAdjustment, lblBillsAdjustment),
                AddChildren(spSearchPanel, lblSearchPanel),
                AddChildren(spExchange, lblExchange),
                AddChildren(spByCard, lblByCard),
                AddChildren(spTotalPay, lblTotalPay),
                AddChildren(spInclusive, lblInclusive),
                AddChildren(spHold, lblHold),
                AddChildren(spIsCreditBill, lblIsCreditBill));
            // The wrap panel is set as the scroll viewer's content and the scroll viewer as the
            // group box content, so the header fields scroll inside the group box. The group box
            // then occupies column 0 of gdheader.
            svMedicinesReceipts.Content = wpHeader;
            gbMedicinesReceipts.Content = svMedicinesReceipts;
            Grid.SetColumn(gbMedicinesReceipts, 0);
            gdheader.Children.Add(gbMedicinesReceipts);

            // Summary
            AddChildren(wpSummary,
                AddChildren(spCharges, lblCharges, txtCharges),
                AddChildren(spChargesVAT, lblChargesVAT, txtChargesVAT),
                AddChildren(spChargesCST, lblChargesCST, txtChargesCST),
                AddChildren(spTotalCharges, lblTotalCharges, txtTotalCharges),
                AddChildren(spDeductions, lblDeductions, txtDeductions),
                AddChildren(spBillDiscRate, lblBillDiscRate, txtBillDiscRate),
                AddChildren(spBillDisc, lblBillDisc, txtBillDisc),
                AddChildren(spApplyTotalBillDisc, lblApplyTotalBillDisc, chbxApplyTotalBillDisc),
                AddChildren(spTotalBillDisc, lblTotalBillDisc, txtTotalBillDisc),
                AddChildren(spRoundoffType, lblRoundoffType, comboRoundoffType),
                AddChildren(spRoundoff, lblRoundoff, txtRoundoff),
                AddChildren(spBillValue, lblBillValue, txtBillValue),
                AddChildren(spExchangeAmount, lblExchangeAmount, txtExchangeAmount),
                AddChildren(spAdjusted, lblAdjusted, txtAdjusted),
                AddChildren(spPayments, lblPayments, txtPayments),
                AddChildren(spCash, lblCash, txtCash),
                AddChildren(spCard, lblCard, txtCard),
                AddChildren(spTotalAmount, lblTotalAmount, txtTotalAmount),
                AddChildren(spBalance, lblBalance, txtBalance),
                AddChildren(spRefund, lblRefund, txtRefund));
            // The summary panels follow the same nesting as the header: wpSummary goes inside its
            // scroll viewer, which goes inside gbSummary.
            svSummarySalesTransaction.Content = wpSummary;
            gbSummary.Content = svSummarySalesTransaction;
            // Column 1 of gdheader places the summary beside the header fields.
            Grid.SetColumn(gbSummary, 1);
            gdheader.Children.Add(gbSummary);

            // gdheader, which holds both group boxes, becomes a child of gbMedicinesReceiptCW, and
            // that grid occupies row 0 of headerGrid.
            gbMedicinesReceiptCW.Children.Add(gdheader);
            Grid.SetRow(gbMedicinesReceiptCW, 0);
            headerGrid.Children.Add(gbMedicinesReceiptCW);

            // Serial number and product selection
            AddChildren(wpSerialNo,
                AddChildren(spSerialNo, lblSerialNo, txtSerialNo),
                AddChildren(spOR, lblor),
                AddChildren(spWSProduct, lblWSProduct, comboWSProduct),
                AddChildren(spMOR, lblMor),
                AddChildren(spWSMProduct, lblWSMProduct, comboWSMProduct),
                AddChildren(spAdd, lblAdd, btnAdd));
            // The serial number panels go inside svheaderSerialNo inside gbSerialNo, and that
            // group box is placed in row 1 of headerGrid, under the header and summary row.
            svheaderSerialNo.Content = wpSerialNo;
            gbSerialNo.Content = svheaderSerialNo;
            Grid.SetRow(gbSerialNo, 1);
            headerGrid.Children.Add(gbSerialNo);

            // headerGrid goes into row 0 of mainGridPanel, the same row used for wpVoucherDisplay.
            Grid.SetRow(headerGrid, 0);
            mainGridPanel.Children.Add(headerGrid);

            // Body
            AddColumns(dgBody, dgtmpProduct, dgtcImage, dgtcCode, dgtcDescription, dgtcHSN, dgtcBalance, dgtcResQty,
                dgtcGroup, dgtcWeight, dgtcConsignmentNo, dgtcPartNo2, dgComboColor, dgComboSize, dgtcRack, dgtcStyleNo,
                dgSalesAcc, dgtcPendingVNo, dgtcPendingDate, dgtcPendingRefBillNo, dgtcPendingRefBillDate, dgtcPendingQty,
                dgtcPendingBalanceQty, dgUnit, dgtcCF, dgtmpBatch, dgtcLineInfo, dgtcExpiryDate, dgtcDeliveryDate,
                dgtcConversionQty, dgtcQty, dgtcQtyInBase, dgtcNarration4, dgtcFreeUnit, dgtcFreeCF, dgtcConversionFreeQty,
                dgtcFreeQty, dgtcTotalWeight, dgtcConversionRate, dgtcRate, dgtcMRP, dgtcMRPAmount, dgtcGross, dgtcGrossInCC,
                dgtcDiscRate, dgtcDisc, dgtcDiscInCC, dgtcSTRate, dgtcST, dgtcVATRate, dgtcVAT, dgtcVATInCC, dgtcCSTRate,
                dgtcCST, dgtcCessRate, dgtcCess, dgtcNet, dgtcNetInCC, dgComboExecutive, dgtcNarration1, dgtcNarration5);

            // Like dgBody, dgFooter receives 60 columns. The footer column at each position
            // carries the name of the body column at the same position, so adding or removing a
            // column in only one of the two lists breaks that position-by-position match.
            AddColumns(dgFooter, dgtcFtrProduct, dgtcFtrImage, dgtcFtrCode, dgtcFtrDescription, dgtcFtrHSN, dgtcFtrBalance,
                dgtcFtrResQty, dgtcFtrGroup, dgtcFtrWeight, dgtcFtrConsignmentNo, dgtcFtrPartNo2, dgtcFtrColor, dgtcFtrSize,
                dgtcFtrRack, dgtcFtrStyleNo, dgtcFtrSalesAcc, dgtcFtrPendingVNo, dgtcFtrPendingDate, dgtcFtrPendingRefBillNo,
                dgtcFtrPendingRefBillDate, dgtcFtrPendingQty, dgtcFtrPendingBalanceQty, dgtcFtrUnit, dgtcFtrCF, dgtcftrBatch,
                dgtcFtrLineInfo, dgtcftrExpiryDate, dgtcftrDeliveryDate, dgtcFtrConversionQty, dgtcFtrQty, dgtcFtrQtyInBase,
                dgtcFtrNarration4, dgtcFtrFreeUnit, dgtcFtrFreeCF, dgtcFtrConversionFreeQty, dgtcFtrFreeQty, dgtcFtrTotalWeight,
                dgtcFtrConversionRate, dgtcFtrRate, dgtcFtrMRP, dgtcFtrMRPAmount, dgtcFtrGross, dgtcFtrGrossInCC,
                dgtcFtrDiscRate, dgtcFtrDisc, dgtcFtrDiscInCC, dgtcFtrSTRate, dgtcFtrST, dgtcFtrVATRate, dgtcFtrVAT,
                dgtcFtrVATInCC, dgtcFtrCSTRate, dgtcFtrCST, dgtcFtrCessRate, dgtcFtrCess, dgtcFtrNet, dgtcFtrNetInCC,
                dgtcFtrExecutive, dgtcFtrNarration1, dgtcFtrNarration5);

            // All 38 labels are added to one wrap panel in argument order.
            AddChildren(wpCustomRunBinding, starColor, starSize, starExpiryDate, starNLC, starConversionFreeQty,
                starFreeQty, starIsUnique, starMinRate, starMaxRate, starNarration4, starMRP, starConversionRate, starRate,
                starDiscRate, starDisc, starAddlDiscRate, starAddlDisc, starBillDisc, starExecutive, starLineInfo,
                starNarration1, starFNarr1, starMRPMinusRate, starMRPAmount, starGross, starGrossInCC,
                starMRPAmountMinusGross, starDiscInCC, starGMD, starAssVal, starVATRate, starVAT, starVATInCC, starCSTRate,
                starCST, starNet, starNetInCC, starNarration5);

            // The first RowDefinition keeps the default star height and takes all leftover space.
            // The second is Auto and sizes to its content. For example, with 500 units available
            // and a 40-unit footer, row 0 receives 460 units.
            bodyGrid.RowDefinitions.Add(new RowDefinition());
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Rows come from the footer constants, 0 and 1, which correspond to the star and Auto
            // rows defined just above.
            Grid.SetRow(dgBody, UPPER_FOOTER_GRID_ROW);
            Grid.SetRow(dgFooter, LOWER_FOOTER_GRID_ROW);
            // wpCustomRunBinding is given no Grid.Row, so it takes the default row 0 and shares
            // that cell with dgBody. Among children in the same cell, the one added later is drawn
            // on top.
            AddChildren(bodyGrid, dgBody, dgFooter, wpCustomRunBinding);
            // Row 1 of mainGridPanel is brd, the second row definition added at the start.
            svdgMedicinesReceipts.Content = bodyGrid;
            Grid.SetRow(svdgMedicinesReceipts, 1);
            mainGridPanel.Children.Add(svdgMedicinesReceipts);

            // Setting Content makes mainGridPanel the single visual root of the control. Anything
            // built before this point becomes visible only through this assignment.
            Content = mainGridPanel;

            // Button and check box events
            btnChargesDeductions.Click += btnChargesDeductions_Click;
            // Each click handler is subscribed with +=. Running this code a second time would
            // subscribe it again and make every handler fire twice.
            btnPay.Click += btnPay_Click;
            btnBillsAdjustment.Click += btnBillsAdjustment_Click;
            btnSearchPanel.Click += btnSearchPanel_Click;
            btnExchange.Click += btnExchange_Click;
            // Both check boxes get separate Checked and Unchecked handlers, so each direction of a
            // toggle runs its own method.
            chbxCard.Checked += chbxCard_Checked;
            chbxCard.Unchecked += chbxCard_Unchecked;
            chbxTotalPay.Checked += chbxTotalPay_Checked;
            chbxTotalPay.Unchecked += chbxTotalPay_Unchecked;
            btnHold.Click += btnHold_Click;
            btnPendingRequests.Click += btnPendingRequests_Click;
            btnCopyFill.Click += btnCopyFill_Click;
            btnAuth.Click += btnAuth_Click;
            btnDateFill.Click += btnDateFill_Click;
            btnDiscUpdate.Click += btnDiscUpdate_Click;
            btnUpdate.Click += btnUpdate_Click;
            // remarksNotePad is a menu item, so its Click fires from the txtRemarks context menu.
            remarksNotePad.Click += remarksNotePad_Click;
            // chbxApplyTotalBillDisc is wired to the chbxApplyBillDisc_ handlers in both
            // directions.
            chbxApplyTotalBillDisc.Checked += chbxApplyBillDisc_Checked;
            chbxApplyTotalBillDisc.Unchecked += chbxApplyBillDisc_Unchecked;
            btnAdd.Click += btnAdd_Click;

            // Keyboard navigation
            AddDateKeyHandler(dpDate, dpDueDate, dpRefBillDate, dpDeliveryDate, dpLRDate);
            // Only the listed elements receive dpDate_KeyDown on KeyDown. Header inputs that are
            // not listed, such as comboPartyAlias, comboDoctor, comboCostCentre, comboCashAccount
            // and txtCustomer, get no dpDate_KeyDown handler from this method.
            AddEntryKeyHandler(comboBranch, comboCurrency, comboExchangeRateType, comboLocation, comboStorageBin,
                comboParty, comboContraAccount, comboTaxClass, comboPriceList, comboDiscStructure, comboAgent,
                comboTransporter, comboExecutive, comboDivision, txtCopyVNo, txtRefBillNo, txtLRNo, txtBroker,
                txtWaybill, txtVehicle, txtDriver, txtRemarks);

            // Preview events tunnel, so these handlers run before the combo box processes the
            // typed text or the key itself. They also run before the bubbling dpDate_KeyDown added
            // above; if a preview handler sets e.Handled, that later handler is skipped.
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;

            comboPartyAlias.PreviewTextInput += comboPartyAlias_PreviewTextInput;
            comboPartyAlias.PreviewKeyDown += comboPartyAlias_PreviewKeyDown;

            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            // comboParty, comboContraAccount, comboExSalesAccount, comboCashAccount,
            // comboCardAccount and the two product combos also get a PreviewKeyUp handler.
            // comboBranch, comboPartyAlias and comboCashBillAccount get only text input and key
            // down.
            comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;

            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            comboContraAccount.PreviewKeyUp += comboContraAccount_PreviewKeyUp;

            comboExSalesAccount.PreviewTextInput += comboExSalesAccount_PreviewTextInput;
            comboExSalesAccount.PreviewKeyDown += comboExSalesAccount_PreviewKeyDown;
            comboExSalesAccount.PreviewKeyUp += comboExSalesAccount_PreviewKeyUp;

            comboCashBillAccount.PreviewTextInput += comboCashBillAccount_PreviewTextInput;
            comboCashBillAccount.PreviewKeyDown += comboCashBillAccount_PreviewKeyDown;

            comboCashAccount.PreviewTextInput += comboCashAccount_PreviewTextInput;
            comboCashAccount.PreviewKeyDown += comboCashAccount_PreviewKeyDown;
            comboCashAccount.PreviewKeyUp += comboCashAccount_PreviewKeyUp;

            comboCardAccount.PreviewTextInput += comboCardAccount_PreviewTextInput;
            comboCardAccount.PreviewKeyDown += comboCardAccount_PreviewKeyDown;
            comboCardAccount.PreviewKeyUp += comboCardAccount_PreviewKeyUp;

            // txtAuthVNo receives only a PreviewKeyDown handler and is not in the dpDate_KeyDown
            // list.
            txtAuthVNo.PreviewKeyDown += txtAuthVNo_PreviewKeyDown;

            // txtSerialNo uses txtBarcode_KeyDown on bubbling KeyDown. Because handledEventsToo is
            // not set, keys handled inside the text box do not reach it.
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));

            // comboWSProduct gets both a bubbling KeyDown handler and a tunnelling PreviewKeyDown
            // handler. For one key press the preview handler runs first, and it can stop the
            // bubbling handler by setting e.Handled.
            comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSProduct_KeyDown));
            // Loaded fires each time the element enters a loaded visual tree, which can happen
            // more than once, so comboWSProduct_Loaded may run repeatedly.
            comboWSProduct.Loaded += comboWSProduct_Loaded;
            comboWSProduct.PreviewTextInput += comboWSProduct_PreviewTextInput;
            comboWSProduct.PreviewKeyDown += comboWSProduct_PreviewKeyDown;
            comboWSProduct.PreviewKeyUp += comboWSProduct_PreviewKeyUp;

            // comboWSMProduct receives the same five subscriptions as comboWSProduct, each
            // pointing to its own comboWSMProduct_ handlers.
            comboWSMProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSMProduct_KeyDown));
            comboWSMProduct.Loaded += comboWSMProduct_Loaded;
            comboWSMProduct.PreviewTextInput += comboWSMProduct_PreviewTextInput;
            comboWSMProduct.PreviewKeyDown += comboWSMProduct_PreviewKeyDown;
            comboWSMProduct.PreviewKeyUp += comboWSMProduct_PreviewKeyUp;
        }

        #endregion


        #region ITransaction Members

        /// <summary>
        /// Auto-property with a public setter. It holds default(TransactionStatus) until assigned,
        /// and FillMasterValues sets it to UPDATE.
        /// </summary>
        public TalleTor.TransactionStatus TransactionState { set; get; }

        /// <summary>
        /// SENDING APPROPIATE VALUES TO DOUBLE CLICK OF TRANSACTION IN SEARCH PANEL
        /// </summary>
        public void FillMasterValues(int p_INT_VoucherNo)
        {
            // Runs in three steps: AddButton_Action(false), then the state change, then writing
            // the voucher number. Code that reacts synchronously to the text change therefore
            // already sees TransactionState as UPDATE.
            AddButton_Action(false);
            TransactionState = TransactionStatus.UPDATE;
            // The int becomes its decimal text, so voucher 1045 is written as "1045" and a
            // negative number keeps its minus sign.
            txtgeneralparam.Text = p_INT_VoucherNo.ToString();
        }

        /// <summary>
        /// TO BLOCK UNWANTED SERACH TO COMES INTO SEARCH PANEL
        /// </summary>
        public string GetSearchQueryAdditionalCondition()
        {
            // Built by string concatenation: the literal "AND S.", the column constant, " = " and
            // the id returned for "C". For example, a column constant of VTID and an id of 12 give
            // "AND S.VTID = 12". The text begins directly with AND and uses the alias S, so the
            // caller's query must end with whitespace and must name its table S.
            return "AND S." + HelperColumns.VOUCHERTYPEID + " = " + FiscalYearCloseMasterValues.GetVoucherTypeId("C") + "";
        }
        #endregion // ITransaction
    }
}
