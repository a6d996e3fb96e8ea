/*
 * Creates the WPF controls of a data-entry UserControl as field initializers and, in
 * InitializeComponent, makes a three-row CustomGrid the control's Content and subscribes the
 * interactive controls to their handlers. Every field except the self-reference gets its object
 * when the instance is constructed, before any constructor body runs, so InitializeComponent can
 * attach handlers to them without null checks. InitializeComponent places only gridSub and its row
 * definitions; it does not add the other controls to gridSub or to any panel. Once it has run, the
 * user's work reaches the class through the subscribed events: key presses, text previews, clicks,
 * check changes, one lost-focus event and Loaded.
 */
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RetailSalesInvoices.xaml
    /// </summary>
    public partial class RetailSalesInvoices : UserControl, ITransaction
    {
        #region Layout Elements

        /// <summary>
        /// Refers to this same instance. It has no initializer, so it stays null until
        /// InitializeComponent assigns it. Subscribing to Loaded through it is the same as
        /// subscribing through this.
        /// </summary>
        internal RetailSalesInvoices RetailSalesInvoicesUC;
        /// <summary>
        /// Root layout grid. InitializeComponent assigns it to the UserControl's Content, which
        /// replaces whatever Content held before, and adds the three row definitions below to it.
        /// </summary>
        internal CustomGrid gridSub = new CustomGrid();
        /// <summary>
        /// These three rows are added to gridSub in declaration order, so voucherhdr is row 0, hrd
        /// is row 1 and brd is row 2, and any Grid.SetRow index that targets them depends on that
        /// order. None gets a Height here, so each keeps the WPF default of one star: a gridSub 600
        /// pixels tall splits into three 200-pixel rows.
        /// </summary>
        internal RowDefinition voucherhdr = new RowDefinition();
        internal RowDefinition hrd = new RowDefinition();
        internal RowDefinition brd = new RowDefinition();
        internal WrapPanel wpVoucherDisplay = new WrapPanel();
        internal Label lblEmpty = new Label();
        /// <summary>
        /// InitializeComponent subscribes both Checked and Unchecked for chbxCard, chbxCreditBill
        /// and chbxWholeSaleBill. Each event fires only on a change into its own state, so a
        /// Checked handler alone would not see the user clearing the box. chbxInclusive gets no
        /// handler in InitializeComponent.
        /// </summary>
        internal CheckBox chbxCard = new CheckBox();
        internal CheckBox chbxCreditBill = new CheckBox();
        internal CheckBox chbxInclusive = new CheckBox();
        internal CheckBox chbxWholeSaleBill = new CheckBox();
        /// <summary>
        /// Each of these eight buttons gets a Click handler in InitializeComponent whose name is
        /// the field name followed by _Click.
        /// </summary>
        internal CustomButton btnChargesDeductions = new CustomButton();
        internal CustomButton btnCreditVouchers = new CustomButton();
        internal CustomButton btnExchange = new CustomButton();
        internal CustomButton btnLR = new CustomButton();
        internal CustomButton btnLCI = new CustomButton();
        internal CustomButton btnBH = new CustomButton();
        internal CustomButton btnSS = new CustomButton();
        internal CustomButton btnNB = new CustomButton();
        internal CustomGrid headerGrid = new CustomGrid();
        /// <summary>
        /// gbArticle, svArticle and wpArticle form a group box, scroll viewer and wrap panel set,
        /// and the same three types repeat for gbCollection and gbHeader. InitializeComponent does
        /// not nest them inside one another or inside gridSub.
        /// </summary>
        internal CustomGroupBox gbArticle = new CustomGroupBox();
        internal CustomScrollViewer svArticle = new CustomScrollViewer();
        internal WrapPanel wpArticle = new WrapPanel();
        internal WrapPanel wpDescriptionExecutive = new WrapPanel();
        /// <summary>
        /// From here on, most inputs are declared as a triple that shares one suffix: a
        /// HorizontalStackPanel named sp…, a CustomLabel named lbl… and an input control. The
        /// fields only create the objects; nothing in this file puts the label or the input into
        /// its panel.
        /// </summary>
        internal HorizontalStackPanel spDescription = new HorizontalStackPanel();
        internal CustomLabel lblDescription = new CustomLabel();
        internal CustomTextBox txtDescription = new CustomTextBox();
        internal HorizontalStackPanel spExecutive = new HorizontalStackPanel();
        internal CustomLabel lblExecutive = new CustomLabel();
        /// <summary>
        /// Handlers for comboExecutive and the other key-driven inputs are attached with AddHandler
        /// on Keyboard.KeyDownEvent, which is the same routed event that KeyDown += uses. Because
        /// handledEventsToo is not passed, the handler is skipped for any key the control itself
        /// has already marked handled.
        /// </summary>
        internal CustomComboBox comboExecutive = new CustomComboBox();
        internal WrapPanel wpBarcode = new WrapPanel();
        internal HorizontalStackPanel spBarcode = new HorizontalStackPanel();
        internal CustomLabel lblBarcode = new CustomLabel();
        internal CustomTextBox txtBarcode = new CustomTextBox();
        internal WrapPanel wpProductDesc = new WrapPanel();
        internal HorizontalStackPanel spArticle = new HorizontalStackPanel();
        internal CustomLabel lblArticle = new CustomLabel();
        /// <summary>
        /// comboArticle is the only control that gets both a KeyDown and a PreviewTextInput
        /// handler. For a typed character, WPF raises KeyDown before PreviewTextInput, so
        /// comboArticle_KeyDown sees the key before comboArticle_PreviewTextInput sees the text.
        /// </summary>
        internal CustomComboBox comboArticle = new CustomComboBox();
        internal HorizontalStackPanel spBalance = new HorizontalStackPanel();
        internal CustomLabel lblBalance = new CustomLabel();
        internal DecimalTextBox txtBalance = new DecimalTextBox();
        internal WrapPanel wpImage = new WrapPanel();
        internal HorizontalStackPanel spImage = new HorizontalStackPanel();
        internal CustomLabel lblImage = new CustomLabel();
        internal FImageControl imgImage = new FImageControl();
        internal WrapPanel wpColorSizeQty = new WrapPanel();
        internal HorizontalStackPanel spProduct = new HorizontalStackPanel();
        internal CustomLabel lblProduct = new CustomLabel();
        internal CustomTextBox txtProduct = new CustomTextBox();
        internal HorizontalStackPanel spColor = new HorizontalStackPanel();
        internal CustomLabel lblColor = new CustomLabel();
        internal CustomComboBox comboColor = new CustomComboBox();
        internal HorizontalStackPanel spSize = new HorizontalStackPanel();
        internal CustomLabel lblSize = new CustomLabel();
        internal CustomComboBox comboSize = new CustomComboBox();
        internal HorizontalStackPanel spQty = new HorizontalStackPanel();
        internal CustomLabel lblQty = new CustomLabel();
        /// <summary>
        /// In this block, txtQty, txtMRP, txtRate, txtDiscRate and txtDisc get KeyDown handlers.
        /// The gross, ST, VAT, CST, GMD, assessable value and net boxes get none in this file.
        /// </summary>
        internal CustomTextBox txtQty = new CustomTextBox();
        internal WrapPanel wpArticleHeader = new WrapPanel();
        internal HorizontalStackPanel spMRP = new HorizontalStackPanel();
        internal CustomLabel lblMRP = new CustomLabel();
        internal DecimalTextBox txtMRP = new DecimalTextBox();
        internal HorizontalStackPanel spRate = new HorizontalStackPanel();
        internal CustomLabel lblRate = new CustomLabel();
        internal DecimalTextBox txtRate = new DecimalTextBox();
        internal HorizontalStackPanel spGross = new HorizontalStackPanel();
        internal CustomLabel lblGross = new CustomLabel();
        internal DecimalTextBox txtGross = new DecimalTextBox();
        internal HorizontalStackPanel spDiscRate = new HorizontalStackPanel();
        internal CustomLabel lblDiscRate = new CustomLabel();
        /// <summary>
        /// The discount rate uses PercentageTextBox, while the ST, VAT and CST rate boxes below use
        /// DecimalTextBox, so code that reads these rate boxes cannot assume a single control type
        /// for all of them.
        /// </summary>
        internal PercentageTextBox txtDiscRate = new PercentageTextBox();
        internal HorizontalStackPanel spDisc = new HorizontalStackPanel();
        internal CustomLabel lblDisc = new CustomLabel();
        internal DecimalTextBox txtDisc = new DecimalTextBox();
        internal HorizontalStackPanel spSTRate = new HorizontalStackPanel();
        internal CustomLabel lblSTRate = new CustomLabel();
        internal DecimalTextBox txtSTRate = new DecimalTextBox();
        internal HorizontalStackPanel spST = new HorizontalStackPanel();
        internal CustomLabel lblST = new CustomLabel();
        internal DecimalTextBox txtST = new DecimalTextBox();
        internal HorizontalStackPanel spVATRate = new HorizontalStackPanel();
        internal CustomLabel lblVATRate = new CustomLabel();
        internal DecimalTextBox txtVATRate = new DecimalTextBox();
        internal HorizontalStackPanel spVAT = new HorizontalStackPanel();
        internal CustomLabel lblVAT = new CustomLabel();
        internal DecimalTextBox txtVAT = new DecimalTextBox();
        internal HorizontalStackPanel spCSTRate = new HorizontalStackPanel();
        internal CustomLabel lblCSTRate = new CustomLabel();
        internal DecimalTextBox txtCSTRate = new DecimalTextBox();
        internal HorizontalStackPanel spCST = new HorizontalStackPanel();
        internal CustomLabel lblCST = new CustomLabel();
        internal DecimalTextBox txtCST = new DecimalTextBox();
        internal HorizontalStackPanel spGMD = new HorizontalStackPanel();
        internal CustomLabel lblGMD = new CustomLabel();
        internal DecimalTextBox txtGMD = new DecimalTextBox();
        internal HorizontalStackPanel spAssVal = new HorizontalStackPanel();
        internal CustomLabel lblAssVal = new CustomLabel();
        internal DecimalTextBox txtAssVal = new DecimalTextBox();
        internal HorizontalStackPanel spNet = new HorizontalStackPanel();
        internal CustomLabel lblNet = new CustomLabel();
        internal DecimalTextBox txtNet = new DecimalTextBox();
        internal HorizontalStackPanel spAdd = new HorizontalStackPanel();
        internal CustomLabel lblAdd = new CustomLabel();
        /// <summary>
        /// btnAdd is the only button in this block; InitializeComponent wires its Click to
        /// btnAdd_Click.
        /// </summary>
        internal CustomButton btnAdd = new CustomButton();
        internal CustomGroupBox gbCollection = new CustomGroupBox();
        internal CustomScrollViewer svCollection = new CustomScrollViewer();
        internal WrapPanel wpCollection = new WrapPanel();
        internal HorizontalStackPanel spCash = new HorizontalStackPanel();
        internal CustomLabel lblCash = new CustomLabel();
        /// <summary>
        /// Of the collection group's inputs, only txtCash and txtCard get KeyDown handlers. The
        /// charges, deductions, voucher, exchange, loyalty, round-off, scheme and total fields have
        /// none subscribed here.
        /// </summary>
        internal DecimalTextBox txtCash = new DecimalTextBox();
        internal HorizontalStackPanel spCard = new HorizontalStackPanel();
        internal CustomLabel lblCard = new CustomLabel();
        internal DecimalTextBox txtCard = new DecimalTextBox();
        internal HorizontalStackPanel spCharges = new HorizontalStackPanel();
        internal CustomLabel lblCharges = new CustomLabel();
        internal DecimalTextBox txtCharges = new DecimalTextBox();
        internal HorizontalStackPanel spDeductions = new HorizontalStackPanel();
        internal CustomLabel lblDeductions = new CustomLabel();
        internal DecimalTextBox txtDeductions = new DecimalTextBox();
        internal HorizontalStackPanel spCreditVoucher = new HorizontalStackPanel();
        internal CustomLabel lblCreditVoucher = new CustomLabel();
        internal DecimalTextBox txtCreditVoucher = new DecimalTextBox();
        internal HorizontalStackPanel spCreditVoucherAmount = new HorizontalStackPanel();
        internal CustomLabel lblCreditVoucherAmount = new CustomLabel();
        internal DecimalTextBox txtCreditVoucherAmount = new DecimalTextBox();
        internal HorizontalStackPanel spExchangeAmount = new HorizontalStackPanel();
        internal CustomLabel lblExchangeAmount = new CustomLabel();
        internal DecimalTextBox txtExchangeAmount = new DecimalTextBox();
        internal HorizontalStackPanel spAvailableLoyalityPoints = new HorizontalStackPanel();
        internal CustomLabel lblAvailableLoyalityPoints = new CustomLabel();
        internal DecimalTextBox txtAvailableLoyalityPoints = new DecimalTextBox();
        internal HorizontalStackPanel spRedimPoints = new HorizontalStackPanel();
        internal CustomLabel lblRedimPoints = new CustomLabel();
        internal DecimalTextBox txtRedimPoints = new DecimalTextBox();
        internal HorizontalStackPanel spLoyalityPoints = new HorizontalStackPanel();
        internal CustomLabel lblLoyalityPoints = new CustomLabel();
        internal DecimalTextBox txtLoyalityPoints = new DecimalTextBox();
        internal HorizontalStackPanel spRedimValue = new HorizontalStackPanel();
        internal CustomLabel lblRedimValue = new CustomLabel();
        internal DecimalTextBox txtRedimValue = new DecimalTextBox();
        internal HorizontalStackPanel spRoundoffType = new HorizontalStackPanel();
        internal CustomLabel lblRoundoffType = new CustomLabel();
        internal CustomComboBox comboRoundoffType = new CustomComboBox();
        internal HorizontalStackPanel spRoundoff = new HorizontalStackPanel();
        internal CustomLabel lblRoundoff = new CustomLabel();
        internal DecimalTextBox txtRoundoff = new DecimalTextBox();
        internal HorizontalStackPanel spSchemeDiscRate = new HorizontalStackPanel();
        internal CustomLabel lblSchemeDiscRate = new CustomLabel();
        internal DecimalTextBox txtSchemeDiscRate = new DecimalTextBox();
        internal HorizontalStackPanel spSchemeDisc = new HorizontalStackPanel();
        internal CustomLabel lblSchemeDisc = new CustomLabel();
        internal DecimalTextBox txtSchemeDisc = new DecimalTextBox();
        internal HorizontalStackPanel spBillValue = new HorizontalStackPanel();
        internal CustomLabel lblBillValue = new CustomLabel();
        internal DecimalTextBox txtBillValue = new DecimalTextBox();
        internal HorizontalStackPanel spTotalValue = new HorizontalStackPanel();
        internal CustomLabel lblTotalValue = new CustomLabel();
        internal DecimalTextBox txtTotalValue = new DecimalTextBox();
        internal HorizontalStackPanel spRefund = new HorizontalStackPanel();
        internal CustomLabel lblRefund = new CustomLabel();
        internal DecimalTextBox txtRefund = new DecimalTextBox();
        internal HorizontalStackPanel spTotBalance = new HorizontalStackPanel();
        internal CustomLabel lblTotBalance = new CustomLabel();
        internal DecimalTextBox txtTotBalance = new DecimalTextBox();
        internal CustomGroupBox gbHeader = new CustomGroupBox();
        internal CustomScrollViewer svHeader = new CustomScrollViewer();
        internal WrapPanel wpHeader = new WrapPanel();
        internal HorizontalStackPanel spDate = new HorizontalStackPanel();
        internal CustomLabel lblDate = new CustomLabel();
        /// <summary>
        /// dpDate is the stock WPF DatePicker, whereas dpDOB and dpMarriageAnniversary below are
        /// TransDatePicker, so code that treats all three dates alike must allow for the two types.
        /// </summary>
        internal DatePicker dpDate = new DatePicker();
        internal HorizontalStackPanel spBranch = new HorizontalStackPanel();
        internal CustomLabel lblBranch = new CustomLabel();
        /// <summary>
        /// comboBranch, comboParty and the sales, cash, card and loyalty account combos get
        /// PreviewTextInput handlers. That event tunnels and fires before the typed text reaches
        /// the combo's editable text, so a handler that sets Handled keeps the character out.
        /// comboLocation, comboStorageBin, comboPriceList, comboTaxClass, comboDiscStructure and
        /// comboBillwiseScheme get no handler here.
        /// </summary>
        internal CustomComboBox comboBranch = new CustomComboBox();
        internal HorizontalStackPanel spLocation = new HorizontalStackPanel();
        internal CustomLabel lblLocation = new CustomLabel();
        internal CustomComboBox comboLocation = new CustomComboBox();
        internal HorizontalStackPanel spStorageBin = new HorizontalStackPanel();
        internal CustomLabel lblStorageBin = new CustomLabel();
        internal CustomComboBox comboStorageBin = new CustomComboBox();
        internal HorizontalStackPanel spLCardNo = new HorizontalStackPanel();
        internal CustomLabel lblLCardNo = new CustomLabel();
        /// <summary>
        /// txtLCardNo_LostFocus is subscribed to LostFocus, so it runs when the box loses logical
        /// focus, for example when the user tabs or clicks away, and not on each keystroke.
        /// </summary>
        internal CustomTextBox txtLCardNo = new CustomTextBox();
        internal HorizontalStackPanel spParty = new HorizontalStackPanel();
        internal CustomLabel lblParty = new CustomLabel();
        internal CustomComboBox comboParty = new CustomComboBox();
        internal HorizontalStackPanel spSalesAccount = new HorizontalStackPanel();
        internal CustomLabel lblSalesAccount = new CustomLabel();
        internal CustomComboBox comboSalesAccount = new CustomComboBox();
        internal HorizontalStackPanel spCashAccount = new HorizontalStackPanel();
        internal CustomLabel lblCashAccount = new CustomLabel();
        internal CustomComboBox comboCashAccount = new CustomComboBox();
        internal HorizontalStackPanel spCardAccount = new HorizontalStackPanel();
        internal CustomLabel lblCardAccount = new CustomLabel();
        internal CustomComboBox comboCardAccount = new CustomComboBox();
        internal HorizontalStackPanel spLoyalityAccount = new HorizontalStackPanel();
        internal CustomLabel lblLoyalityAccount = new CustomLabel();
        /// <summary>
        /// Unlike the other lbl… fields, this one is a CustomRun and not a CustomLabel, so it is
        /// declared alongside lblLoyalityAccount instead of replacing it.
        /// </summary>
        internal CustomRun lblCrLoyalityAccount = new CustomRun();
        internal CustomComboBox comboLoyalityAccount = new CustomComboBox();
        internal HorizontalStackPanel spPriceList = new HorizontalStackPanel();
        internal CustomLabel lblPriceList = new CustomLabel();
        internal CustomComboBox comboPriceList = new CustomComboBox();
        internal HorizontalStackPanel spTaxClass = new HorizontalStackPanel();
        internal CustomLabel lblTaxClass = new CustomLabel();
        internal CustomComboBox comboTaxClass = new CustomComboBox();
        internal HorizontalStackPanel spDiscStructure = new HorizontalStackPanel();
        internal CustomLabel lblDiscStructure = new CustomLabel();
        internal CustomComboBox comboDiscStructure = new CustomComboBox();
        internal HorizontalStackPanel spMarginPercentage = new HorizontalStackPanel();
        internal CustomLabel lblMarginPercentage = new CustomLabel();
        internal PercentageTextBox txtMarginPercentage = new PercentageTextBox();
        internal HorizontalStackPanel spDiscPercentage = new HorizontalStackPanel();
        internal CustomLabel lblDiscPercentage = new CustomLabel();
        internal PercentageTextBox txtDiscPercentage = new PercentageTextBox();
        /// <summary>
        /// InitializeComponent wires btnCopyFill to btnCopyFill_Click. It is declared inside the
        /// discount percentage block but has no sp… panel or label of its own.
        /// </summary>
        internal CustomButton btnCopyFill = new CustomButton();
        internal HorizontalStackPanel spBillwiseScheme = new HorizontalStackPanel();
        internal CustomLabel lblBillwiseScheme = new CustomLabel();
        internal CustomComboBox comboBillwiseScheme = new CustomComboBox();
        internal HorizontalStackPanel spCustomer = new HorizontalStackPanel();
        internal CustomLabel lblCustomer = new CustomLabel();
        internal CustomTextBox txtCustomer = new CustomTextBox();
        internal HorizontalStackPanel spDOB = new HorizontalStackPanel();
        internal CustomLabel lblDOB = new CustomLabel();
        internal TransDatePicker dpDOB = new TransDatePicker();
        internal HorizontalStackPanel spMarriageAnniversary = new HorizontalStackPanel();
        internal CustomLabel lblMarriageAnniversary = new CustomLabel();
        internal TransDatePicker dpMarriageAnniversary = new TransDatePicker();
        internal HorizontalStackPanel spMobileNo = new HorizontalStackPanel();
        internal CustomLabel lblMobileNo = new CustomLabel();
        internal MobileNoTextBox txtMobileNo = new MobileNoTextBox();
        internal HorizontalStackPanel spAddress1 = new HorizontalStackPanel();
        internal CustomLabel lblAddress1 = new CustomLabel();
        internal CustomTextBox txtAddress1 = new CustomTextBox();
        internal HorizontalStackPanel spEmail = new HorizontalStackPanel();
        internal CustomLabel lblEmail = new CustomLabel();
        internal CustomTextBox txtEmail = new CustomTextBox();
        internal HorizontalStackPanel spRemarks = new HorizontalStackPanel();
        internal CustomLabel lblRemarks = new CustomLabel();
        /// <summary>
        /// txtRemarks is wired with KeyDown += rather than AddHandler. Both attach to the same
        /// bubbling routed event without handledEventsToo, so the two styles behave alike.
        /// </summary>
        internal CustomTextBox txtRemarks = new CustomTextBox();
        /// <summary>
        /// The sp…/lbl… pairs from here down to lblNB have no input field in their triple. The
        /// check boxes and buttons with similar suffixes are the fields declared near the top of
        /// the class.
        /// </summary>
        internal HorizontalStackPanel spByCard = new HorizontalStackPanel();
        internal CustomLabel lblByCard = new CustomLabel();
        internal HorizontalStackPanel spInclusive = new HorizontalStackPanel();
        internal CustomLabel lblInclusive = new CustomLabel();
        internal HorizontalStackPanel spWholeSaleBill = new HorizontalStackPanel();
        internal CustomLabel lblWholeSaleBill = new CustomLabel();
        internal HorizontalStackPanel spCreditBill = new HorizontalStackPanel();
        internal CustomLabel lblCreditBill = new CustomLabel();
        internal HorizontalStackPanel spChargesDeductions = new HorizontalStackPanel();
        internal CustomLabel lblChargesDeductions = new CustomLabel();
        internal HorizontalStackPanel spCreditVouchers = new HorizontalStackPanel();
        internal CustomLabel lblCreditVouchers = new CustomLabel();
        internal HorizontalStackPanel spExchange = new HorizontalStackPanel();
        internal CustomLabel lblExchange = new CustomLabel();
        internal HorizontalStackPanel spLR = new HorizontalStackPanel();
        internal CustomLabel lblLR = new CustomLabel();
        internal HorizontalStackPanel spLCI = new HorizontalStackPanel();
        internal CustomLabel lblLCI = new CustomLabel();
        internal HorizontalStackPanel spBH = new HorizontalStackPanel();
        internal CustomLabel lblBH = new CustomLabel();
        internal HorizontalStackPanel spSS = new HorizontalStackPanel();
        internal CustomLabel lblSS = new CustomLabel();
        internal HorizontalStackPanel spNB = new HorizontalStackPanel();
        internal CustomLabel lblNB = new CustomLabel();
        /// <summary>
        /// gbBody pairs with svDataGrid and ReceivablesGrid, which is a CustomGrid, where
        /// gbArticle, gbCollection and gbHeader pair with a WrapPanel.
        /// </summary>
        internal CustomGroupBox gbBody = new CustomGroupBox();
        internal CustomScrollViewer svDataGrid = new CustomScrollViewer();
        internal CustomGrid ReceivablesGrid = new CustomGrid();
        /// <summary>
        /// The body columns run from dgtcArticle to dgtmpScheme, 41 fields, and the footer columns
        /// run from dgtcftrArticle to dgtcftrApplicableScheme, also 41, in the same subject order.
        /// To keep the two lists paired one-for-one, a new column needs a field in both.
        /// </summary>
        internal EntryDataGrid dgBody = new EntryDataGrid();
        internal EntryDataGridReadOnlyTextColumn dgtcArticle = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcBarcode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcBrand = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSubCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcType = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSubType = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcStyle = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcVariant = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcDescription = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcHSN = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcBalance = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcExecutive = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcExecutiveCode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcExecutiveDesc = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridAmountColumn dgtcAddlComm = new EntryDataGridAmountColumn();
        /// <summary>
        /// The body has four EntryDataGridTemplateColumn fields: dgtcImage, dgtcNA, dgScheme and
        /// dgtmpScheme. Their footer counterparts are text columns: dgtcftrImage is a
        /// DataGridTextColumn, and the other three are EntryDataGridTextColumn.
        /// </summary>
        internal EntryDataGridTemplateColumn dgtcImage = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcStyleNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcColor = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSize = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridQtyColumn dgtcQty = new EntryDataGridQtyColumn();
        internal EntryDataGridRateColumn dgtcMRP = new EntryDataGridRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcMRPAmount = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridRateColumn dgtcRate = new EntryDataGridRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGross = new EntryDataGridReadOnlyAmountColumn();
        /// <summary>
        /// This is the only column of type EntryDataGridDependencyPercentageColumn. Its footer
        /// counterpart, dgtcftrDiscRate, is a plain DataGridTextColumn.
        /// </summary>
        internal EntryDataGridDependencyPercentageColumn dgtcDiscRate = new EntryDataGridDependencyPercentageColumn();
        internal EntryDataGridAmountColumn dgtcDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGMD = new EntryDataGridReadOnlyAmountColumn();
        /// <summary>
        /// The assessable value column is a read-only rate column in the body, but its footer
        /// counterpart dgtcftrAssVal is an EntryDataGridAmountColumn.
        /// </summary>
        internal EntryDataGridReadOnlyRateColumn dgtcAssVal = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcSTRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcST = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcCSTRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCST = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcBillDiscAfterNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcFinalNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridTemplateColumn dgtcNA = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgScheme = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgtmpScheme = new EntryDataGridTemplateColumn();
        /// <summary>
        /// In the footer, the quantity column uses EntryDataGridQtyColumn and each amount column
        /// uses EntryDataGridAmountColumn. The descriptive columns, the balance and the MRP, rate,
        /// discount rate and tax rate columns use plain DataGridTextColumn.
        /// </summary>
        internal EntryFooterDataGrid dgFooter = new EntryFooterDataGrid();
        internal DataGridTextColumn dgtcftrArticle = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrBarcode = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrBrand = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrCategory = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrSubCategory = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrType = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrSubType = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrStyle = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrVariant = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrDescription = new DataGridTextColumn();
        internal DataGridTextColumn dgtcFtrHSN = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrBalance = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrExecutive = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrExecutiveCode = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrExecutiveDesc = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrAddlComm = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrImage = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrStyleNo = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrColor = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrSize = new DataGridTextColumn();
        internal EntryDataGridQtyColumn dgtcftrQty = new EntryDataGridQtyColumn();
        internal DataGridTextColumn dgtcftrMRP = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrMRPAmount = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrRate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrGross = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrDiscRate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrGMD = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrAssVal = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrSTRate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrST = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrVATRate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrVAT = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrCSTRate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrCST = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrNet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrBillDiscAfterNet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrFinalNet = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcftrNA = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcftrScheme = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcftrApplicableScheme = new EntryDataGridTextColumn();
        internal WrapPanel wpCustomRunBinding = new WrapPanel();
        /// <summary>
        /// These five plain Labels are named after dgtcRate, dgtcMRP, dgtcDiscRate, dgtcDisc and
        /// dgtcAddlComm. Together with dgtcQty, which has no star label, those are the body's
        /// non-template columns whose types lack ReadOnly in their names.
        /// </summary>
        internal Label starRate = new Label();
        internal Label starMRP = new Label();
        internal Label starDiscRate = new Label();
        internal Label starDisc = new Label();
        internal Label starAddlComm = new Label();

        #endregion

        #region Layout Initialization

        /// <summary>
        /// Until this runs, the control has no Content and none of its handlers are attached. It
        /// sets the self-reference, subscribes Loaded, makes gridSub the Content with its three
        /// rows, and wires every control handler. Nothing guards a second call: it would append
        /// three more rows (six in all) and subscribe each handler again, so every event would run
        /// its handler twice. Loaded itself can run more than once, because WPF raises it each time
        /// the control joins a loaded visual tree.
        /// </summary>
        public void InitializeComponent()
        {
            RetailSalesInvoicesUC = this;
            RetailSalesInvoicesUC.Loaded += RetailSalesInvoicesUC_Loaded;

            Content = gridSub;
            gridSub.RowDefinitions.Add(voucherhdr);
            gridSub.RowDefinitions.Add(hrd);
            gridSub.RowDefinitions.Add(brd);

            chbxCard.Checked += chbxCard_Checked;
            chbxCard.Unchecked += chbxCard_Unchecked;
            chbxCreditBill.Checked += chbxCreditBill_Checked;
            chbxCreditBill.Unchecked += chbxCreditBill_Unchecked;
            chbxWholeSaleBill.Checked += chbxWholeSaleBill_Checked;
            chbxWholeSaleBill.Unchecked += chbxWholeSaleBill_Unchecked;

            btnChargesDeductions.Click += btnChargesDeductions_Click;
            btnCreditVouchers.Click += btnCreditVouchers_Click;
            btnExchange.Click += btnExchange_Click;
            btnLR.Click += btnLR_Click;
            btnLCI.Click += btnLCI_Click;
            btnBH.Click += btnBH_Click;
            btnSS.Click += btnSS_Click;
            btnNB.Click += btnNB_Click;

            comboExecutive.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboExecutive_KeyDown));
            txtBarcode.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));
            comboArticle.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboArticle_KeyDown));
            comboArticle.PreviewTextInput += comboArticle_PreviewTextInput;
            comboColor.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboColor_KeyDown));
            comboSize.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboSize_KeyDown));
            txtQty.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtQty_KeyDown));
            txtMRP.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtMRP_KeyDown));
            txtRate.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtRate_KeyDown));
            txtDiscRate.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtDiscRate_KeyDown));
            txtDisc.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtDisc_KeyDown));
            btnAdd.Click += btnAdd_Click;

            txtCash.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtCash_KeyDown));
            txtCard.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtCard_KeyDown));

            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            txtLCardNo.LostFocus += txtLCardNo_LostFocus;
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboSalesAccount.PreviewTextInput += comboSalesAccount_PreviewTextInput;
            comboCashAccount.PreviewTextInput += comboCashAccount_PreviewTextInput;
            comboCardAccount.PreviewTextInput += comboCardAccount_PreviewTextInput;
            comboLoyalityAccount.PreviewTextInput += comboLoyalityAccount_PreviewTextInput;
            btnCopyFill.Click += btnCopyFill_Click;
            txtRemarks.KeyDown += txtRemarks_KeyDown;
        }

        #endregion
    }
}
