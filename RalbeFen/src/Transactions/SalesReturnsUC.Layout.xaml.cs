/*
 * Builds the control's whole visual tree in code rather than from markup. Every element is created
 * by a field initializer; InitializeComponent then nests them into panels, sets grid rows and
 * columns, assigns the result as Content and attaches event handlers. The main grid's top row
 * holds a wrap panel of buttons and check boxes plus a three-column header: a group of labeled
 * header fields, a group of summary totals and a group for serial or product entry. The bottom row
 * holds a scroll viewer with the body data grid, a footer grid whose columns pair with the body's
 * by position, and a wrap panel of labels. All nesting goes through AddChildren, and
 * InitializeComponent must run once, because WPF throws when an element that already has a parent
 * is added again.
 */
using GarlaRex.ControlFactory;
using TalleTor.Rules;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen.Transactions
{
    public partial class SalesReturnsUC : UserControl, ITransaction, ITransEInv
    {
        /// <summary>
        /// Root grid that ends up as the control's Content. It gets exactly two rows, hrd then brd,
        /// so row 0 is the header area and row 1 is the data grid area.
        /// </summary>
        internal CustomGrid mainGridPanel = new CustomGrid();
        /// <summary>
        /// Row 0 of mainGridPanel. No Height is set, so it keeps WPF's default of one star and
        /// shares space equally with brd: 800 px of height splits into 400 for the header and 400
        /// for the body.
        /// </summary>
        internal RowDefinition hrd = new RowDefinition();
        /// <summary>
        /// Row 1 of mainGridPanel, holding svDataGrid, with the same one-star default as hrd.
        /// Setting hrd.Height to GridLength.Auto instead would size the header to its content and
        /// give all remaining height to this row.
        /// </summary>
        internal RowDefinition brd = new RowDefinition();
        /// <summary>
        /// Takes the action buttons and check boxes directly, in the order passed to AddChildren.
        /// It is added to mainGridPanel with no Grid.SetRow call, so it takes the default row 0,
        /// the same row as headerGrid.
        /// </summary>
        internal WrapPanel wpVoucherDisplay = new WrapPanel();
        /// <summary>
        /// First child of wpVoucherDisplay, so it comes ahead of every button and check box in the
        /// wrap order.
        /// </summary>
        internal Label lblEmpty = new Label();
        /// <summary>
        /// The buttons and check boxes from here through btnEWaybill are children of
        /// wpVoucherDisplay. The sp.../lbl... panels of the same names further down hold only their
        /// labels. A WPF element can have one parent, so moving a button next to its label means
        /// also removing it from the wpVoucherDisplay call.
        /// </summary>
        internal CustomButton btnChargesDeductions = new CustomButton();
        internal CustomButton btnPay = new CustomButton();
        internal CustomButton btnBillsAdjustment = new CustomButton();
        /// <summary>
        /// InitializeComponent attaches no handler to this check box. Its state can only be read
        /// from IsChecked, whereas chbxImport and chbxFillBalance react to each toggle.
        /// </summary>
        internal CheckBox chbxInclusive = new CheckBox();
        internal CustomButton btnDocumentAttchment = new CustomButton();
        /// <summary>
        /// Wired to both Checked and Unchecked, so each direction runs its own handler. Setting
        /// IsChecked from code raises these events as well, not only clicks.
        /// </summary>
        internal CheckBox chbxImport = new CheckBox();
        internal CustomButton btnGSF = new CustomButton();
        internal CustomButton btnBrowse = new CustomButton();
        internal CustomButton btnAddProducts = new CustomButton();
        internal CustomButton btnBarcode = new CustomButton();
        /// <summary>
        /// Same Checked/Unchecked pairing as chbxImport: checking runs chbxFillBalance_Checked and
        /// unchecking runs chbxFillBalance_Unchecked.
        /// </summary>
        internal CheckBox chbxFillBalance = new CheckBox();
        /// <summary>
        /// chbxDNPS, chbxZRAEDF, chbxEInv and chbxEWaybill get no event handler in
        /// InitializeComponent. btnEWaybill, by contrast, is wired to btnEWaybill_Click.
        /// </summary>
        internal CheckBox chbxDNPS = new CheckBox();
        internal CheckBox chbxZRAEDF = new CheckBox();
        internal CheckBox chbxEInv = new CheckBox();
        internal CheckBox chbxEWaybill = new CheckBox();
        internal CustomButton btnEWaybill = new CustomButton();
        /// <summary>
        /// Gets three columns with default one-star widths, holding gbSales in column 0, gbSummary
        /// in column 1 and gbSerialNo in column 2. At 1200 px wide, each group gets 400 px.
        /// </summary>
        internal CustomGrid headerGrid = new CustomGrid();
        /// <summary>
        /// Content chain is gbSales, then svheaderSalesTransaction, then wpHeader, so the header
        /// fields scroll inside the group instead of growing it.
        /// </summary>
        internal CustomGroupBox gbSales = new CustomGroupBox();
        internal CustomScrollViewer svheaderSalesTransaction = new CustomScrollViewer();
        /// <summary>
        /// Receives the sp... row panels in the order listed in InitializeComponent, which fixes
        /// their order in Children. A new header field needs its own sp, lbl and editor fields, an
        /// AddChildren call that fills the sp panel, and the sp panel inserted into this list.
        /// </summary>
        internal VerticalWrapPanel wpHeader = new VerticalWrapPanel();
        /// <summary>
        /// Each header field is a trio: a HorizontalStackPanel, a CustomLabel and an editor. They
        /// are added label first, so the label is child 0 and the editor child 1 of the stack
        /// panel.
        /// </summary>
        internal HorizontalStackPanel spDate = new HorizontalStackPanel();
        internal CustomLabel lblDate = new CustomLabel();
        /// <summary>
        /// dpDate is the only HeaderDatePicker. dpDueDate, dpRefBillDate and dpLRDate use
        /// TransDatePicker.
        /// </summary>
        internal HeaderDatePicker dpDate = new HeaderDatePicker();
        internal HorizontalStackPanel spBranch = new HorizontalStackPanel();
        internal CustomLabel lblBranch = new CustomLabel();
        /// <summary>
        /// Wired to PreviewTextInput and PreviewKeyDown. Those tunnelling events reach the handlers
        /// before the combo box's own text handling sees the input.
        /// </summary>
        internal CustomComboBox comboBranch = new CustomComboBox();
        internal HorizontalStackPanel spCurrency = new HorizontalStackPanel();
        internal CustomLabel lblCurrency = new CustomLabel();
        internal CustomComboBox comboCurrency = new CustomComboBox();
        internal HorizontalStackPanel spExchangeRateType = new HorizontalStackPanel();
        internal CustomLabel lblExchangeRateType = new CustomLabel();
        internal CustomComboBox comboExchangeRateType = new CustomComboBox();
        internal HorizontalStackPanel spExchangeRate = new HorizontalStackPanel();
        internal CustomLabel lblExchangeRate = new CustomLabel();
        internal DecimalTextBox txtExchangeRate = new DecimalTextBox();
        internal HorizontalStackPanel spLocation = new HorizontalStackPanel();
        internal CustomLabel lblLocation = new CustomLabel();
        internal CustomComboBox comboLocation = new CustomComboBox();
        internal HorizontalStackPanel spStorageBin = new HorizontalStackPanel();
        internal CustomLabel lblStorageBin = new CustomLabel();
        internal CustomComboBox comboStorageBin = new CustomComboBox();
        internal HorizontalStackPanel spAgainstInvNo = new HorizontalStackPanel();
        internal CustomLabel lblAgainstInvNo = new CustomLabel();
        /// <summary>
        /// Checked and Unchecked each go to their own handler. Its panel spAgainstInvNo sits
        /// directly before spInvNo and spInvDate in wpHeader's child list.
        /// </summary>
        internal CustomCheckBox cbAgainstInvNo = new CustomCheckBox();
        internal HorizontalStackPanel spInvNo = new HorizontalStackPanel();
        internal CustomLabel lblInvNo = new CustomLabel();
        /// <summary>
        /// Shares spInvNo with btnInvFill, so that row has three children in order: label, text
        /// box, button. The button's Click goes to btnInvFill_Click.
        /// </summary>
        internal TextBoxInStakePanel txtInvNo = new TextBoxInStakePanel();
        internal CustomButton btnInvFill = new CustomButton();
        internal HorizontalStackPanel spInvDate = new HorizontalStackPanel();
        internal CustomLabel lblInvDate = new CustomLabel();
        internal CustomTextBox txtInvDate = new CustomTextBox();
        internal HorizontalStackPanel spPartyAlias = new HorizontalStackPanel();
        internal CustomLabel lblPartyAlias = new CustomLabel();
        /// <summary>
        /// Gets only PreviewTextInput and PreviewKeyDown. comboParty, comboLoyalityAccount,
        /// comboContraAccount and comboWSProduct also get PreviewKeyUp.
        /// </summary>
        internal CustomPartyComboBox comboPartyAlias = new CustomPartyComboBox();
        internal HorizontalStackPanel spParty = new HorizontalStackPanel();
        internal CustomLabel lblParty = new CustomLabel();
        internal CustomPartyComboBox comboParty = new CustomPartyComboBox();
        internal HorizontalStackPanel spLoyalityAccount = new HorizontalStackPanel();
        internal CustomLabel lblLoyalityAccount = new CustomLabel();
        internal CustomPartyComboBox comboLoyalityAccount = new CustomPartyComboBox();
        internal HorizontalStackPanel spOriginalInvCode = new HorizontalStackPanel();
        internal CustomLabel lblOriginalInvCode = new CustomLabel();
        internal CustomTextBox txtOriginalInvCode = new CustomTextBox();
        internal HorizontalStackPanel spOriginalInvNo = new HorizontalStackPanel();
        internal CustomLabel lblOriginalInvNo = new CustomLabel();
        internal CustomTextBox txtOriginalInvNo = new CustomTextBox();
        internal HorizontalStackPanel spInvRefBillNo = new HorizontalStackPanel();
        internal CustomLabel lblInvRefBillNo = new CustomLabel();
        internal CustomTextBox txtInvRefBillNo = new CustomTextBox();
        internal HorizontalStackPanel spInvRefBillDate = new HorizontalStackPanel();
        internal CustomLabel lblInvRefBillDate = new CustomLabel();
        internal CustomTextBox txtInvRefBillDate = new CustomTextBox();
        internal HorizontalStackPanel spGroup = new HorizontalStackPanel();
        internal CustomLabel lblGroup = new CustomLabel();
        internal CustomTextBox txtGroup = new CustomTextBox();
        internal HorizontalStackPanel spDescription = new HorizontalStackPanel();
        internal CustomLabel lblDescription = new CustomLabel();
        internal CustomTextBox txtDescription = new CustomTextBox();
        internal HorizontalStackPanel spCreditLimit = new HorizontalStackPanel();
        internal CustomLabel lblCreditLimit = new CustomLabel();
        internal CustomTextBox txtCreditLimit = new CustomTextBox();
        internal HorizontalStackPanel spCreditDays = new HorizontalStackPanel();
        internal CustomLabel lblCreditDays = new CustomLabel();
        internal CustomTextBox txtCreditDays = new CustomTextBox();
        internal HorizontalStackPanel spLeadDays = new HorizontalStackPanel();
        internal CustomLabel lblLeadDays = new CustomLabel();
        internal CustomTextBox txtLeadDays = new CustomTextBox();
        internal HorizontalStackPanel spPartyBalance = new HorizontalStackPanel();
        internal CustomLabel lblPartyBalance = new CustomLabel();
        internal CustomTextBox txtPartyBalance = new CustomTextBox();
        internal HorizontalStackPanel spLCardNo = new HorizontalStackPanel();
        internal CustomLabel lblLCardNo = new CustomLabel();
        internal CustomTextBox txtLCardNo = new CustomTextBox();
        internal HorizontalStackPanel spDueDate = new HorizontalStackPanel();
        internal CustomLabel lblDueDate = new CustomLabel();
        internal TransDatePicker dpDueDate = new TransDatePicker();
        internal HorizontalStackPanel spContraAccount = new HorizontalStackPanel();
        internal CustomLabel lblContraAccount = new CustomLabel();
        /// <summary>
        /// Wired to PreviewTextInput, PreviewKeyDown and PreviewKeyUp, the same three preview
        /// handlers that comboParty and comboLoyalityAccount receive.
        /// </summary>
        internal CustomComboBox comboContraAccount = new CustomComboBox();
        internal HorizontalStackPanel spContraAccountBalance = new HorizontalStackPanel();
        internal CustomLabel lblContraAccountBalance = new CustomLabel();
        internal CustomTextBox txtContraAccountBalance = new CustomTextBox();
        internal HorizontalStackPanel spTaxClass = new HorizontalStackPanel();
        internal CustomLabel lblTaxClass = new CustomLabel();
        internal CustomComboBox comboTaxClass = new CustomComboBox();
        internal HorizontalStackPanel spPriceList = new HorizontalStackPanel();
        internal CustomLabel lblPriceList = new CustomLabel();
        internal CustomComboBox comboPriceList = new CustomComboBox();
        internal HorizontalStackPanel spBarcodePolicy = new HorizontalStackPanel();
        internal CustomLabel lblBarcodePolicy = new CustomLabel();
        internal CustomComboBox comboBarcodePolicy = new CustomComboBox();
        internal HorizontalStackPanel spDiscStructure = new HorizontalStackPanel();
        internal CustomLabel lblDiscStructure = new CustomLabel();
        internal CustomComboBox comboDiscStructure = new CustomComboBox();
        internal HorizontalStackPanel spVoucherType = new HorizontalStackPanel();
        internal CustomLabel lblVoucherType = new CustomLabel();
        internal CustomComboBox comboVoucherType = new CustomComboBox();
        internal HorizontalStackPanel spAgent = new HorizontalStackPanel();
        internal CustomLabel lblAgent = new CustomLabel();
        internal CustomComboBox comboAgent = new CustomComboBox();
        internal HorizontalStackPanel spTransporter = new HorizontalStackPanel();
        internal CustomLabel lblTransporter = new CustomLabel();
        internal CustomComboBox comboTransporter = new CustomComboBox();
        internal HorizontalStackPanel spExecutive = new HorizontalStackPanel();
        internal CustomLabel lblExecutive = new CustomLabel();
        internal CustomComboBox comboExecutive = new CustomComboBox();
        internal HorizontalStackPanel spCostCentre = new HorizontalStackPanel();
        internal CustomLabel lblCostCentre = new CustomLabel();
        internal CustomComboBox comboCostCentre = new CustomComboBox();
        internal HorizontalStackPanel spDivision = new HorizontalStackPanel();
        internal CustomLabel lblDivision = new CustomLabel();
        internal CustomComboBox comboDivision = new CustomComboBox();
        internal HorizontalStackPanel spCustomer = new HorizontalStackPanel();
        internal CustomLabel lblCustomer = new CustomLabel();
        internal CustomTextBox txtCustomer = new CustomTextBox();
        internal HorizontalStackPanel spMobileNo = new HorizontalStackPanel();
        internal CustomLabel lblMobileNo = new CustomLabel();
        internal CustomTextBox txtMobileNo = new CustomTextBox();
        internal HorizontalStackPanel spCopyVNo = new HorizontalStackPanel();
        internal CustomLabel lblCopyVNo = new CustomLabel();
        /// <summary>
        /// Paired with btnCopyFill inside spCopyVNo, like txtInvNo and btnInvFill: label, text box,
        /// then button. The button's Click goes to btnCopyFill_Click.
        /// </summary>
        internal TextBoxInStakePanel txtCopyVNo = new TextBoxInStakePanel();
        internal CustomButton btnCopyFill = new CustomButton();
        internal HorizontalStackPanel spRefBillNo = new HorizontalStackPanel();
        internal CustomLabel lblRefBillNo = new CustomLabel();
        internal CustomTextBox txtRefBillNo = new CustomTextBox();
        internal HorizontalStackPanel spRefBillDate = new HorizontalStackPanel();
        internal CustomLabel lblRefBillDate = new CustomLabel();
        internal TransDatePicker dpRefBillDate = new TransDatePicker();
        internal HorizontalStackPanel spLRNo = new HorizontalStackPanel();
        internal CustomLabel lblLRNo = new CustomLabel();
        internal CustomTextBox txtLRNo = new CustomTextBox();
        internal HorizontalStackPanel spLRDate = new HorizontalStackPanel();
        internal CustomLabel lblLRDate = new CustomLabel();
        internal TransDatePicker dpLRDate = new TransDatePicker();
        internal HorizontalStackPanel spBroker = new HorizontalStackPanel();
        internal CustomLabel lblBroker = new CustomLabel();
        internal CustomTextBox txtBroker = new CustomTextBox();
        internal HorizontalStackPanel spWaybill = new HorizontalStackPanel();
        internal CustomLabel lblWaybill = new CustomLabel();
        internal CustomTextBox txtWaybill = new CustomTextBox();
        internal HorizontalStackPanel spVehicle = new HorizontalStackPanel();
        internal CustomLabel lblVehicle = new CustomLabel();
        internal CustomTextBox txtVehicle = new CustomTextBox();
        internal HorizontalStackPanel spDriver = new HorizontalStackPanel();
        internal CustomLabel lblDriver = new CustomLabel();
        internal CustomTextBox txtDriver = new CustomTextBox();
        internal HorizontalStackPanel spDiscRate = new HorizontalStackPanel();
        internal CustomLabel lblDiscRate = new CustomLabel();
        /// <summary>
        /// Shares spDiscRate with btnDiscUpdate, whose Click goes to btnDiscUpdate_Click. This is
        /// the third header row holding a button next to its editor.
        /// </summary>
        internal DecimalTextBox txtDiscRate = new DecimalTextBox();
        internal CustomButton btnDiscUpdate = new CustomButton();
        internal HorizontalStackPanel spRemarks = new HorizontalStackPanel();
        internal CustomLabel lblRemarks = new CustomLabel();
        internal CustomTextBox txtRemarks = new CustomTextBox();
        /// <summary>
        /// From here through spbtnEWaybill, each stack panel holds only its label, with no editor.
        /// The controls those labels name are placed in wpVoucherDisplay instead.
        /// </summary>
        internal HorizontalStackPanel spChargesDeductions = new HorizontalStackPanel();
        internal CustomLabel lblChargesDeductions = new CustomLabel();
        internal HorizontalStackPanel spPay = new HorizontalStackPanel();
        internal CustomLabel lblPay = new CustomLabel();
        internal HorizontalStackPanel spBillsAdjustment = new HorizontalStackPanel();
        internal CustomLabel lblBillsAdjustment = new CustomLabel();
        internal HorizontalStackPanel spInclusive = new HorizontalStackPanel();
        internal CustomLabel lblInclusive = new CustomLabel();
        internal HorizontalStackPanel spDocumentAttchment = new HorizontalStackPanel();
        internal CustomLabel lblDocumentAttchment = new CustomLabel();
        internal HorizontalStackPanel spImport = new HorizontalStackPanel();
        internal CustomLabel lblImport = new CustomLabel();
        internal HorizontalStackPanel spAddProducts = new HorizontalStackPanel();
        internal CustomLabel lblAddProducts = new CustomLabel();
        internal HorizontalStackPanel spBarcode1 = new HorizontalStackPanel();
        internal CustomLabel lblBarcode1 = new CustomLabel();
        internal HorizontalStackPanel spFillBalance = new HorizontalStackPanel();
        internal CustomLabel lblFillBalance = new CustomLabel();
        internal HorizontalStackPanel spDNPS = new HorizontalStackPanel();
        internal CustomLabel lblDNPS = new CustomLabel();
        internal HorizontalStackPanel spZRAEDF = new HorizontalStackPanel();
        internal CustomLabel lblZRAEDF = new CustomLabel();
        internal HorizontalStackPanel spEInv = new HorizontalStackPanel();
        internal CustomLabel lblEInv = new CustomLabel();
        internal HorizontalStackPanel spEWaybill = new HorizontalStackPanel();
        internal CustomLabel lblEWaybill = new CustomLabel();
        /// <summary>
        /// Last panel added to wpHeader, so it is the final child of the header field list.
        /// </summary>
        internal HorizontalStackPanel spbtnEWaybill = new HorizontalStackPanel();
        internal CustomLabel lblbtnEWaybill = new CustomLabel();
        /// <summary>
        /// Content chain is gbSummary, then svSummarySalesTransaction, then wpSummary, in column 1
        /// of headerGrid.
        /// </summary>
        internal CustomGroupBox gbSummary = new CustomGroupBox();
        internal CustomScrollViewer svSummarySalesTransaction = new CustomScrollViewer();
        internal VerticalWrapPanel wpSummary = new VerticalWrapPanel();
        /// <summary>
        /// Summary rows follow the same label-then-editor trio as the header. wpSummary receives
        /// them in order from spCharges through spRevRedeemValue, 14 panels in all.
        /// </summary>
        internal HorizontalStackPanel spCharges = new HorizontalStackPanel();
        internal CustomLabel lblCharges = new CustomLabel();
        internal DecimalTextBox txtCharges = new DecimalTextBox();
        internal HorizontalStackPanel spDeductions = new HorizontalStackPanel();
        internal CustomLabel lblDeductions = new CustomLabel();
        internal DecimalTextBox txtDeductions = new DecimalTextBox();
        internal HorizontalStackPanel spRoundoffType = new HorizontalStackPanel();
        internal CustomLabel lblRoundoffType = new CustomLabel();
        internal CustomComboBox comboRoundoffType = new CustomComboBox();
        internal HorizontalStackPanel spRoundoff = new HorizontalStackPanel();
        internal CustomLabel lblRoundoff = new CustomLabel();
        internal DecimalTextBox txtRoundoff = new DecimalTextBox();
        internal HorizontalStackPanel spBillValue = new HorizontalStackPanel();
        internal CustomLabel lblBillValue = new CustomLabel();
        internal DecimalTextBox txtBillValue = new DecimalTextBox();
        internal HorizontalStackPanel spAdjusted = new HorizontalStackPanel();
        internal CustomLabel lblAdjusted = new CustomLabel();
        internal DecimalTextBox txtAdjusted = new DecimalTextBox();
        internal HorizontalStackPanel spPayments = new HorizontalStackPanel();
        internal CustomLabel lblPayments = new CustomLabel();
        /// <summary>
        /// txtPayments is a CustomTextBox, and comboRoundoffType is a combo box. Every other
        /// summary editor is a DecimalTextBox.
        /// </summary>
        internal CustomTextBox txtPayments = new CustomTextBox();
        internal HorizontalStackPanel spBalance = new HorizontalStackPanel();
        internal CustomLabel lblBalance = new CustomLabel();
        internal DecimalTextBox txtBalance = new DecimalTextBox();
        internal HorizontalStackPanel spAvailableLoyalityPoints = new HorizontalStackPanel();
        internal CustomLabel lblAvailableLoyalityPoints = new CustomLabel();
        internal DecimalTextBox txtAvailableLoyalityPoints = new DecimalTextBox();
        internal HorizontalStackPanel spLoyalityPoints = new HorizontalStackPanel();
        internal CustomLabel lblLoyalityPoints = new CustomLabel();
        internal DecimalTextBox txtLoyalityPoints = new DecimalTextBox();
        internal HorizontalStackPanel spInvRedeemLoyalityPoints = new HorizontalStackPanel();
        internal CustomLabel lblInvRedeemLoyalityPoints = new CustomLabel();
        internal DecimalTextBox txtInvRedeemLoyalityPoints = new DecimalTextBox();
        internal HorizontalStackPanel spInvRedeemValue = new HorizontalStackPanel();
        internal CustomLabel lblInvRedeemValue = new CustomLabel();
        internal DecimalTextBox txtInvRedeemValue = new DecimalTextBox();
        internal HorizontalStackPanel spRevRedeemLoyalityPoints = new HorizontalStackPanel();
        internal CustomLabel lblRevRedeemLoyalityPoints = new CustomLabel();
        internal DecimalTextBox txtRevRedeemLoyalityPoints = new DecimalTextBox();
        internal HorizontalStackPanel spRevRedeemValue = new HorizontalStackPanel();
        internal CustomLabel lblRevRedeemValue = new CustomLabel();
        internal DecimalTextBox txtRevRedeemValue = new DecimalTextBox();
        /// <summary>
        /// Group in column 2 of headerGrid, with Content chain gbSerialNo, then svheaderSerialNo,
        /// then wpSerialNo. Its four rows are added in the order spSerialNo, spOR, spWSProduct,
        /// spAdd.
        /// </summary>
        internal CustomGroupBox gbSerialNo = new CustomGroupBox();
        internal CustomScrollViewer svheaderSerialNo = new CustomScrollViewer();
        internal VerticalWrapPanel wpSerialNo = new VerticalWrapPanel();
        internal HorizontalStackPanel spSerialNo = new HorizontalStackPanel();
        internal CustomLabel lblSerialNo = new CustomLabel();
        /// <summary>
        /// Its KeyDown goes to txtBarcode_KeyDown through AddHandler's two-argument overload. That
        /// overload does not run the handler for key events already marked handled.
        /// </summary>
        internal CustomTextBox txtSerialNo = new CustomTextBox();
        internal HorizontalStackPanel spOR = new HorizontalStackPanel();
        /// <summary>
        /// spOR holds only this label and sits between the serial number row and the product row in
        /// wpSerialNo.
        /// </summary>
        internal CustomLabel lblor = new CustomLabel();
        internal HorizontalStackPanel spWSProduct = new HorizontalStackPanel();
        internal CustomLabel lblWSProduct = new CustomLabel();
        /// <summary>
        /// Gets three preview handlers plus a bubbling KeyDown handler through AddHandler. For one
        /// key press, comboWSProduct_PreviewKeyDown runs first. If it sets Handled,
        /// comboWSProduct_KeyDown is skipped, because that handler was not registered for handled
        /// events.
        /// </summary>
        internal CustomComboBox comboWSProduct = new CustomComboBox();
        internal HorizontalStackPanel spAdd = new HorizontalStackPanel();
        internal CustomLabel lblAdd = new CustomLabel();
        /// <summary>
        /// Last row in wpSerialNo; its Click goes to btnAdd_Click.
        /// </summary>
        internal CustomButton btnAdd = new CustomButton();
        /// <summary>
        /// Sits in row 1 of mainGridPanel and wraps bodyGrid. The body grid, the footer and the
        /// label panel therefore scroll together as one block.
        /// </summary>
        internal CustomScrollViewer svDataGrid = new CustomScrollViewer();
        /// <summary>
        /// Three rows: row 0 keeps the one-star default for dgBody, and rows 1 and 2 are Auto for
        /// dgFooter and wpCustomRunBinding. The footer and labels take only their own height, and
        /// the body gets the rest.
        /// </summary>
        internal CustomGrid bodyGrid = new CustomGrid();
        /// <summary>
        /// No Grid.SetRow call, so it lands in row 0 of bodyGrid. Its 72 columns are added in field
        /// order, and that order sets each column's index.
        /// </summary>
        internal EntryDataGrid dgBody = new EntryDataGrid();
        internal EntryDataGridTemplateColumn dgtmpProductAlias = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgtmpProduct = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgtcImage = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcCode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcDescription = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcHSN = new EntryDataGridReadOnlyTextColumn();
        /// <summary>
        /// Its footer partner dgtcFtrReturnBalance is a text column. The neighbouring quantity
        /// columns dgtcInvQty and dgtcReturnQty pair with amount columns.
        /// </summary>
        internal EntryDataGridReadOnlyQtyColumn dgtcReturnBalance = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcGroup = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcWeight = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcConsignmentNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcTBrand = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcTCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcTSubCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcTType = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcBrand = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSubCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcType = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSubType = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPartNo2 = new EntryDataGridReadOnlyTextColumn();
        /// <summary>
        /// dgComboColor and dgComboSize are combo box columns at indices 20 and 21. Their footer
        /// partners dgtcFtrColor and dgtcFtrSize are text columns.
        /// </summary>
        internal EntryDataGridComboBoxColumn dgComboColor = new EntryDataGridComboBoxColumn();
        internal EntryDataGridComboBoxColumn dgComboSize = new EntryDataGridComboBoxColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcRack = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcStyleNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridTemplateColumn dgSalesAcc = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgUnit = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcCF = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcInvQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcReturnQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridTemplateColumn dgtcExpiryDate = new EntryDataGridTemplateColumn();
        /// <summary>
        /// Index 30 in dgBody. Its footer partner dgtcFtrQty is an amount column at the same index.
        /// </summary>
        internal EntryDataGridQtyColumn dgtcQty = new EntryDataGridQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridTextColumn dgtcNarration4 = new EntryDataGridTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalWeight = new EntryDataGridReadOnlyAmountColumn();
        /// <summary>
        /// A check box column at index 34. Its footer partner dgtcFtrIsUnique is a text column.
        /// </summary>
        internal EntryDataGridCheckBoxColumn dgckbIsUnique = new EntryDataGridCheckBoxColumn();
        internal EntryDataGridTemplateColumn dgtmpRMA = new EntryDataGridTemplateColumn();
        internal EntryDataGridRateColumn dgtcRate = new EntryDataGridRateColumn();
        internal EntryDataGridRateColumn dgtcMRP = new EntryDataGridRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcMRPAmount = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGross = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGrossInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridDependencyPercentageColumn dgtcDiscRate = new EntryDataGridDependencyPercentageColumn();
        internal EntryDataGridAmountColumn dgtcDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcDiscInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridPercentageColumn dgtcAddlDiscRate = new EntryDataGridPercentageColumn();
        internal EntryDataGridAmountColumn dgtcAddlDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcBillDisc = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGrossMinusDisc = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcAssVal = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcTaxLable = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSTRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcST = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCessRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCess = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSHEdCessRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSHEdCess = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVATInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcFinalAssVal = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcFinalVATRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcFinalVAT = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcCSTRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCST = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCessRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCess = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcNetInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridComboBoxColumn dgComboExecutive = new EntryDataGridComboBoxColumn();
        internal EntryDataGridTextColumn dgtcLineInfo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcNarration1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcNarration5 = new EntryDataGridTextColumn();
        /// <summary>
        /// Placed in bodyGrid row 1 with Auto height, directly under dgBody.
        /// </summary>
        internal EntryFooterDataGrid dgFooter = new EntryFooterDataGrid();
        /// <summary>
        /// Footer columns are added in the same order and count as dgBody's, 72 each, so column i
        /// here pairs with body column i. Inserting a body column without a footer column at the
        /// same index shifts every later pair by one.
        /// </summary>
        internal EntryDataGridTextColumn dgtcFtrProductAlias = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrProduct = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrImage = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrDescription = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrHSN = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrReturnBalance = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrGroup = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrWeight = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrConsignmentNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTBrand = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTSubCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTType = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrBrand = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSubCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrType = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSubType = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPartNo2 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrColor = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSize = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrtyRack = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrStyleNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSalesAcc = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrUnit = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCF = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrInvQty = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrReturnQty = new EntryDataGridAmountColumn();
        /// <summary>
        /// The only footer column created as a plain DataGridTextColumn rather than an Entry column
        /// type. It sits at index 29, the position of dgtcExpiryDate in dgBody.
        /// </summary>
        internal DataGridTextColumn dgtcftrExpiryDate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrQty = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrQtyInBase = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration4 = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrTotalWeight = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrIsUnique = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtmpFtrRMA = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrRate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrMRP = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrMRPAmount = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrGross = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrGrossInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrDiscRate = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrDiscInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrAddlDiscRate = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrAddlDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrBillDisc = new EntryDataGridAmountColumn();
        /// <summary>
        /// Pairs with dgtcGrossMinusDisc at index 47. The names differ, which shows that pairing is
        /// by position, not by name.
        /// </summary>
        internal EntryDataGridTextColumn dgtcFtrGMD = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrAssVal = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTaxLable = new EntryDataGridTextColumn();
        internal EntryDataGridRateColumn dgtcFtrSTRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrST = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrEdCessRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrEdCess = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrSHEdCessRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrSHEdCess = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrVATRate = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrVAT = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrVATInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrFinalAssVal = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrFinalVATRate = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrFinalVAT = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrCSTRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrCST = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrCessRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrCess = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrNet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrNetInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrExecutive = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrLineInfo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration5 = new EntryDataGridTextColumn();
        /// <summary>
        /// Placed in bodyGrid row 2 with Auto height, under the footer. It holds the 29 star labels
        /// in the order they are passed to AddChildren.
        /// </summary>
        internal WrapPanel wpCustomRunBinding = new WrapPanel();
        /// <summary>
        /// Each star label's name matches a dgBody column, but there are 29 labels against 72
        /// columns, so most columns have no label here.
        /// </summary>
        internal Label starProductAlias = new Label();
        internal Label starColor = new Label();
        internal Label starSize = new Label();
        internal Label starExpiryDate = new Label();
        internal Label starNarration4 = new Label();
        internal Label starRate = new Label();
        internal Label starMRP = new Label();
        internal Label starMRPAmount = new Label();
        internal Label starGross = new Label();
        internal Label starGrossInCC = new Label();
        internal Label starDiscRate = new Label();
        internal Label starDisc = new Label();
        internal Label starGMD = new Label();
        internal Label starDiscInCC = new Label();
        internal Label starAddlDiscRate = new Label();
        internal Label starAddlDisc = new Label();
        internal Label starAssVal = new Label();
        internal Label starVATRate = new Label();
        internal Label starVAT = new Label();
        internal Label starVATInCC = new Label();
        internal Label starCSTRate = new Label();
        internal Label starCST = new Label();
        internal Label starNet = new Label();
        internal Label starNetInCC = new Label();
        internal Label starExecutive = new Label();
        internal Label starLineInfo = new Label();
        internal Label starSalesAcc = new Label();
        internal Label starNarration1 = new Label();
        internal Label starNarration5 = new Label();

        /// <summary>
        /// Assembles the tree from the innermost panels outward: row panels, then the wrap panels
        /// and groups, then headerGrid, then the body grid, and finally mainGridPanel as Content.
        /// Event handlers are attached last. WPF accepts the adds in any order, but each element
        /// must get exactly one parent. A second call throws while re-adding elements that already
        /// have a parent, and the handlers attached before that point would then run twice per
        /// event.
        /// </summary>
        public void InitializeComponent()
        {
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);

            AddChildren(wpVoucherDisplay, lblEmpty, btnChargesDeductions, btnPay, btnBillsAdjustment, chbxInclusive,
                btnDocumentAttchment, chbxImport, btnGSF, btnBrowse, btnAddProducts, btnBarcode, chbxFillBalance,
                chbxDNPS, chbxZRAEDF, chbxEInv, chbxEWaybill, btnEWaybill);

            AddChildren(spDate, lblDate, dpDate);
            AddChildren(spBranch, lblBranch, comboBranch);
            AddChildren(spCurrency, lblCurrency, comboCurrency);
            AddChildren(spExchangeRateType, lblExchangeRateType, comboExchangeRateType);
            AddChildren(spExchangeRate, lblExchangeRate, txtExchangeRate);
            AddChildren(spLocation, lblLocation, comboLocation);
            AddChildren(spStorageBin, lblStorageBin, comboStorageBin);
            AddChildren(spAgainstInvNo, lblAgainstInvNo, cbAgainstInvNo);
            AddChildren(spInvNo, lblInvNo, txtInvNo, btnInvFill);
            AddChildren(spInvDate, lblInvDate, txtInvDate);
            AddChildren(spPartyAlias, lblPartyAlias, comboPartyAlias);
            AddChildren(spParty, lblParty, comboParty);
            AddChildren(spLoyalityAccount, lblLoyalityAccount, comboLoyalityAccount);
            AddChildren(spOriginalInvCode, lblOriginalInvCode, txtOriginalInvCode);
            AddChildren(spOriginalInvNo, lblOriginalInvNo, txtOriginalInvNo);
            AddChildren(spInvRefBillNo, lblInvRefBillNo, txtInvRefBillNo);
            AddChildren(spInvRefBillDate, lblInvRefBillDate, txtInvRefBillDate);
            AddChildren(spGroup, lblGroup, txtGroup);
            AddChildren(spDescription, lblDescription, txtDescription);
            AddChildren(spCreditLimit, lblCreditLimit, txtCreditLimit);
            AddChildren(spCreditDays, lblCreditDays, txtCreditDays);
            AddChildren(spLeadDays, lblLeadDays, txtLeadDays);
            AddChildren(spPartyBalance, lblPartyBalance, txtPartyBalance);
            AddChildren(spLCardNo, lblLCardNo, txtLCardNo);
            AddChildren(spDueDate, lblDueDate, dpDueDate);
            AddChildren(spContraAccount, lblContraAccount, comboContraAccount);
            AddChildren(spContraAccountBalance, lblContraAccountBalance, txtContraAccountBalance);
            AddChildren(spTaxClass, lblTaxClass, comboTaxClass);
            AddChildren(spPriceList, lblPriceList, comboPriceList);
            AddChildren(spBarcodePolicy, lblBarcodePolicy, comboBarcodePolicy);
            AddChildren(spDiscStructure, lblDiscStructure, comboDiscStructure);
            AddChildren(spVoucherType, lblVoucherType, comboVoucherType);
            AddChildren(spAgent, lblAgent, comboAgent);
            AddChildren(spTransporter, lblTransporter, comboTransporter);
            AddChildren(spExecutive, lblExecutive, comboExecutive);
            AddChildren(spCostCentre, lblCostCentre, comboCostCentre);
            AddChildren(spDivision, lblDivision, comboDivision);
            AddChildren(spCustomer, lblCustomer, txtCustomer);
            AddChildren(spMobileNo, lblMobileNo, txtMobileNo);
            AddChildren(spCopyVNo, lblCopyVNo, txtCopyVNo, btnCopyFill);
            AddChildren(spRefBillNo, lblRefBillNo, txtRefBillNo);
            AddChildren(spRefBillDate, lblRefBillDate, dpRefBillDate);
            AddChildren(spLRNo, lblLRNo, txtLRNo);
            AddChildren(spLRDate, lblLRDate, dpLRDate);
            AddChildren(spBroker, lblBroker, txtBroker);
            AddChildren(spWaybill, lblWaybill, txtWaybill);
            AddChildren(spVehicle, lblVehicle, txtVehicle);
            AddChildren(spDriver, lblDriver, txtDriver);
            AddChildren(spDiscRate, lblDiscRate, txtDiscRate, btnDiscUpdate);
            AddChildren(spRemarks, lblRemarks, txtRemarks);
            AddChildren(spChargesDeductions, lblChargesDeductions);
            AddChildren(spPay, lblPay);
            AddChildren(spBillsAdjustment, lblBillsAdjustment);
            AddChildren(spInclusive, lblInclusive);
            AddChildren(spDocumentAttchment, lblDocumentAttchment);
            AddChildren(spImport, lblImport);
            AddChildren(spAddProducts, lblAddProducts);
            AddChildren(spBarcode1, lblBarcode1);
            AddChildren(spFillBalance, lblFillBalance);
            AddChildren(spDNPS, lblDNPS);
            AddChildren(spZRAEDF, lblZRAEDF);
            AddChildren(spEInv, lblEInv);
            AddChildren(spEWaybill, lblEWaybill);
            AddChildren(spbtnEWaybill, lblbtnEWaybill);

            AddChildren(wpHeader, spDate, spBranch, spCurrency, spExchangeRateType, spExchangeRate, spLocation,
                spStorageBin, spAgainstInvNo, spInvNo, spInvDate, spPartyAlias, spParty, spLoyalityAccount,
                spOriginalInvCode, spOriginalInvNo, spInvRefBillNo, spInvRefBillDate, spGroup, spDescription,
                spCreditLimit, spCreditDays, spLeadDays, spPartyBalance, spLCardNo, spDueDate, spContraAccount,
                spContraAccountBalance, spTaxClass, spPriceList, spBarcodePolicy, spDiscStructure, spVoucherType,
                spAgent, spTransporter, spExecutive, spCostCentre, spDivision, spCustomer, spMobileNo, spCopyVNo,
                spRefBillNo, spRefBillDate, spLRNo, spLRDate, spBroker, spWaybill, spVehicle, spDriver, spDiscRate,
                spRemarks, spChargesDeductions, spPay, spBillsAdjustment, spInclusive, spDocumentAttchment,
                spImport, spAddProducts, spBarcode1, spFillBalance, spDNPS, spZRAEDF, spEInv, spEWaybill,
                spbtnEWaybill);
            svheaderSalesTransaction.Content = wpHeader;
            gbSales.Content = svheaderSalesTransaction;

            AddChildren(spCharges, lblCharges, txtCharges);
            AddChildren(spDeductions, lblDeductions, txtDeductions);
            AddChildren(spRoundoffType, lblRoundoffType, comboRoundoffType);
            AddChildren(spRoundoff, lblRoundoff, txtRoundoff);
            AddChildren(spBillValue, lblBillValue, txtBillValue);
            AddChildren(spAdjusted, lblAdjusted, txtAdjusted);
            AddChildren(spPayments, lblPayments, txtPayments);
            AddChildren(spBalance, lblBalance, txtBalance);
            AddChildren(spAvailableLoyalityPoints, lblAvailableLoyalityPoints, txtAvailableLoyalityPoints);
            AddChildren(spLoyalityPoints, lblLoyalityPoints, txtLoyalityPoints);
            AddChildren(spInvRedeemLoyalityPoints, lblInvRedeemLoyalityPoints, txtInvRedeemLoyalityPoints);
            AddChildren(spInvRedeemValue, lblInvRedeemValue, txtInvRedeemValue);
            AddChildren(spRevRedeemLoyalityPoints, lblRevRedeemLoyalityPoints, txtRevRedeemLoyalityPoints);
            AddChildren(spRevRedeemValue, lblRevRedeemValue, txtRevRedeemValue);
            AddChildren(wpSummary, spCharges, spDeductions, spRoundoffType, spRoundoff, spBillValue, spAdjusted,
                spPayments, spBalance, spAvailableLoyalityPoints, spLoyalityPoints, spInvRedeemLoyalityPoints,
                spInvRedeemValue, spRevRedeemLoyalityPoints, spRevRedeemValue);
            svSummarySalesTransaction.Content = wpSummary;
            gbSummary.Content = svSummarySalesTransaction;

            AddChildren(spSerialNo, lblSerialNo, txtSerialNo);
            AddChildren(spOR, lblor);
            AddChildren(spWSProduct, lblWSProduct, comboWSProduct);
            AddChildren(spAdd, lblAdd, btnAdd);
            AddChildren(wpSerialNo, spSerialNo, spOR, spWSProduct, spAdd);
            svheaderSerialNo.Content = wpSerialNo;
            gbSerialNo.Content = svheaderSerialNo;

            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetColumn(gbSales, 0);
            Grid.SetColumn(gbSummary, 1);
            Grid.SetColumn(gbSerialNo, 2);
            AddChildren(headerGrid, gbSales, gbSummary, gbSerialNo);

            dgBody.Columns.Add(dgtmpProductAlias);
            dgBody.Columns.Add(dgtmpProduct);
            dgBody.Columns.Add(dgtcImage);
            dgBody.Columns.Add(dgtcCode);
            dgBody.Columns.Add(dgtcDescription);
            dgBody.Columns.Add(dgtcHSN);
            dgBody.Columns.Add(dgtcReturnBalance);
            dgBody.Columns.Add(dgtcGroup);
            dgBody.Columns.Add(dgtcWeight);
            dgBody.Columns.Add(dgtcConsignmentNo);
            dgBody.Columns.Add(dgtcTBrand);
            dgBody.Columns.Add(dgtcTCategory);
            dgBody.Columns.Add(dgtcTSubCategory);
            dgBody.Columns.Add(dgtcTType);
            dgBody.Columns.Add(dgtcBrand);
            dgBody.Columns.Add(dgtcCategory);
            dgBody.Columns.Add(dgtcSubCategory);
            dgBody.Columns.Add(dgtcType);
            dgBody.Columns.Add(dgtcSubType);
            dgBody.Columns.Add(dgtcPartNo2);
            dgBody.Columns.Add(dgComboColor);
            dgBody.Columns.Add(dgComboSize);
            dgBody.Columns.Add(dgtcRack);
            dgBody.Columns.Add(dgtcStyleNo);
            dgBody.Columns.Add(dgSalesAcc);
            dgBody.Columns.Add(dgUnit);
            dgBody.Columns.Add(dgtcCF);
            dgBody.Columns.Add(dgtcInvQty);
            dgBody.Columns.Add(dgtcReturnQty);
            dgBody.Columns.Add(dgtcExpiryDate);
            dgBody.Columns.Add(dgtcQty);
            dgBody.Columns.Add(dgtcQtyInBase);
            dgBody.Columns.Add(dgtcNarration4);
            dgBody.Columns.Add(dgtcTotalWeight);
            dgBody.Columns.Add(dgckbIsUnique);
            dgBody.Columns.Add(dgtmpRMA);
            dgBody.Columns.Add(dgtcRate);
            dgBody.Columns.Add(dgtcMRP);
            dgBody.Columns.Add(dgtcMRPAmount);
            dgBody.Columns.Add(dgtcGross);
            dgBody.Columns.Add(dgtcGrossInCC);
            dgBody.Columns.Add(dgtcDiscRate);
            dgBody.Columns.Add(dgtcDisc);
            dgBody.Columns.Add(dgtcDiscInCC);
            dgBody.Columns.Add(dgtcAddlDiscRate);
            dgBody.Columns.Add(dgtcAddlDisc);
            dgBody.Columns.Add(dgtcBillDisc);
            dgBody.Columns.Add(dgtcGrossMinusDisc);
            dgBody.Columns.Add(dgtcAssVal);
            dgBody.Columns.Add(dgtcTaxLable);
            dgBody.Columns.Add(dgtcSTRate);
            dgBody.Columns.Add(dgtcST);
            dgBody.Columns.Add(dgtcEdCessRate);
            dgBody.Columns.Add(dgtcEdCess);
            dgBody.Columns.Add(dgtcSHEdCessRate);
            dgBody.Columns.Add(dgtcSHEdCess);
            dgBody.Columns.Add(dgtcVATRate);
            dgBody.Columns.Add(dgtcVAT);
            dgBody.Columns.Add(dgtcVATInCC);
            dgBody.Columns.Add(dgtcFinalAssVal);
            dgBody.Columns.Add(dgtcFinalVATRate);
            dgBody.Columns.Add(dgtcFinalVAT);
            dgBody.Columns.Add(dgtcCSTRate);
            dgBody.Columns.Add(dgtcCST);
            dgBody.Columns.Add(dgtcCessRate);
            dgBody.Columns.Add(dgtcCess);
            dgBody.Columns.Add(dgtcNet);
            dgBody.Columns.Add(dgtcNetInCC);
            dgBody.Columns.Add(dgComboExecutive);
            dgBody.Columns.Add(dgtcLineInfo);
            dgBody.Columns.Add(dgtcNarration1);
            dgBody.Columns.Add(dgtcNarration5);

            dgFooter.Columns.Add(dgtcFtrProductAlias);
            dgFooter.Columns.Add(dgtcFtrProduct);
            dgFooter.Columns.Add(dgtcFtrImage);
            dgFooter.Columns.Add(dgtcFtrCode);
            dgFooter.Columns.Add(dgtcFtrDescription);
            dgFooter.Columns.Add(dgtcFtrHSN);
            dgFooter.Columns.Add(dgtcFtrReturnBalance);
            dgFooter.Columns.Add(dgtcFtrGroup);
            dgFooter.Columns.Add(dgtcFtrWeight);
            dgFooter.Columns.Add(dgtcFtrConsignmentNo);
            dgFooter.Columns.Add(dgtcFtrTBrand);
            dgFooter.Columns.Add(dgtcFtrTCategory);
            dgFooter.Columns.Add(dgtcFtrTSubCategory);
            dgFooter.Columns.Add(dgtcFtrTType);
            dgFooter.Columns.Add(dgtcFtrBrand);
            dgFooter.Columns.Add(dgtcFtrCategory);
            dgFooter.Columns.Add(dgtcFtrSubCategory);
            dgFooter.Columns.Add(dgtcFtrType);
            dgFooter.Columns.Add(dgtcFtrSubType);
            dgFooter.Columns.Add(dgtcFtrPartNo2);
            dgFooter.Columns.Add(dgtcFtrColor);
            dgFooter.Columns.Add(dgtcFtrSize);
            dgFooter.Columns.Add(dgtcFtrtyRack);
            dgFooter.Columns.Add(dgtcFtrStyleNo);
            dgFooter.Columns.Add(dgtcFtrSalesAcc);
            dgFooter.Columns.Add(dgtcFtrUnit);
            dgFooter.Columns.Add(dgtcFtrCF);
            dgFooter.Columns.Add(dgtcFtrInvQty);
            dgFooter.Columns.Add(dgtcFtrReturnQty);
            dgFooter.Columns.Add(dgtcftrExpiryDate);
            dgFooter.Columns.Add(dgtcFtrQty);
            dgFooter.Columns.Add(dgtcFtrQtyInBase);
            dgFooter.Columns.Add(dgtcFtrNarration4);
            dgFooter.Columns.Add(dgtcFtrTotalWeight);
            dgFooter.Columns.Add(dgtcFtrIsUnique);
            dgFooter.Columns.Add(dgtmpFtrRMA);
            dgFooter.Columns.Add(dgtcFtrRate);
            dgFooter.Columns.Add(dgtcFtrMRP);
            dgFooter.Columns.Add(dgtcFtrMRPAmount);
            dgFooter.Columns.Add(dgtcFtrGross);
            dgFooter.Columns.Add(dgtcFtrGrossInCC);
            dgFooter.Columns.Add(dgtcFtrDiscRate);
            dgFooter.Columns.Add(dgtcFtrDisc);
            dgFooter.Columns.Add(dgtcFtrDiscInCC);
            dgFooter.Columns.Add(dgtcFtrAddlDiscRate);
            dgFooter.Columns.Add(dgtcFtrAddlDisc);
            dgFooter.Columns.Add(dgtcFtrBillDisc);
            dgFooter.Columns.Add(dgtcFtrGMD);
            dgFooter.Columns.Add(dgtcFtrAssVal);
            dgFooter.Columns.Add(dgtcFtrTaxLable);
            dgFooter.Columns.Add(dgtcFtrSTRate);
            dgFooter.Columns.Add(dgtcFtrST);
            dgFooter.Columns.Add(dgtcFtrEdCessRate);
            dgFooter.Columns.Add(dgtcFtrEdCess);
            dgFooter.Columns.Add(dgtcFtrSHEdCessRate);
            dgFooter.Columns.Add(dgtcFtrSHEdCess);
            dgFooter.Columns.Add(dgtcFtrVATRate);
            dgFooter.Columns.Add(dgtcFtrVAT);
            dgFooter.Columns.Add(dgtcFtrVATInCC);
            dgFooter.Columns.Add(dgtcFtrFinalAssVal);
            dgFooter.Columns.Add(dgtcFtrFinalVATRate);
            dgFooter.Columns.Add(dgtcFtrFinalVAT);
            dgFooter.Columns.Add(dgtcFtrCSTRate);
            dgFooter.Columns.Add(dgtcFtrCST);
            dgFooter.Columns.Add(dgtcFtrCessRate);
            dgFooter.Columns.Add(dgtcFtrCess);
            dgFooter.Columns.Add(dgtcFtrNet);
            dgFooter.Columns.Add(dgtcFtrNetInCC);
            dgFooter.Columns.Add(dgtcFtrExecutive);
            dgFooter.Columns.Add(dgtcFtrLineInfo);
            dgFooter.Columns.Add(dgtcFtrNarration1);
            dgFooter.Columns.Add(dgtcFtrNarration5);

            AddChildren(wpCustomRunBinding, starProductAlias, starColor, starSize, starExpiryDate, starNarration4,
                starRate, starMRP, starMRPAmount, starGross, starGrossInCC, starDiscRate, starDisc, starGMD,
                starDiscInCC, starAddlDiscRate, starAddlDisc, starAssVal, starVATRate, starVAT, starVATInCC,
                starCSTRate, starCST, starNet, starNetInCC, starExecutive, starLineInfo, starSalesAcc,
                starNarration1, starNarration5);

            bodyGrid.RowDefinitions.Add(new RowDefinition());
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(dgFooter, 1);
            Grid.SetRow(wpCustomRunBinding, 2);
            AddChildren(bodyGrid, dgBody, dgFooter, wpCustomRunBinding);
            svDataGrid.Content = bodyGrid;

            Grid.SetRow(headerGrid, 0);
            Grid.SetRow(svDataGrid, 1);
            AddChildren(mainGridPanel, wpVoucherDisplay, headerGrid, svDataGrid);
            Content = mainGridPanel;

            btnChargesDeductions.Click += btnChargesDeductions_Click;
            btnPay.Click += btnPay_Click;
            btnBillsAdjustment.Click += btnBillsAdjustment_Click;
            btnDocumentAttchment.Click += btnDocumentAttchment_Click;
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF.Click += btnGSF_Click;
            btnBrowse.Click += btnBrowse_Click;
            btnAddProducts.Click += btnAddProducts_Click;
            btnBarcode.Click += btnBarcode_Click;
            chbxFillBalance.Checked += chbxFillBalance_Checked;
            chbxFillBalance.Unchecked += chbxFillBalance_Unchecked;
            btnEWaybill.Click += btnEWaybill_Click;
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            cbAgainstInvNo.Checked += cbAgainstInvNo_Checked;
            cbAgainstInvNo.Unchecked += cbAgainstInvNo_Unchecked;
            btnInvFill.Click += btnInvFill_Click;
            comboPartyAlias.PreviewTextInput += comboPartyAlias_PreviewTextInput;
            comboPartyAlias.PreviewKeyDown += comboPartyAlias_PreviewKeyDown;
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;
            comboLoyalityAccount.PreviewTextInput += comboLoyalityAccount_PreviewTextInput;
            comboLoyalityAccount.PreviewKeyDown += comboLoyalityAccount_PreviewKeyDown;
            comboLoyalityAccount.PreviewKeyUp += comboLoyalityAccount_PreviewKeyUp;
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            comboContraAccount.PreviewKeyUp += comboContraAccount_PreviewKeyUp;
            btnCopyFill.Click += btnCopyFill_Click;
            btnDiscUpdate.Click += btnDiscUpdate_Click;
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));
            comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSProduct_KeyDown));
            comboWSProduct.PreviewTextInput += comboWSProduct_PreviewTextInput;
            comboWSProduct.PreviewKeyDown += comboWSProduct_PreviewKeyDown;
            comboWSProduct.PreviewKeyUp += comboWSProduct_PreviewKeyUp;
            btnAdd.Click += btnAdd_Click;
        }

        /// <summary>
        /// Appends the children to panel.Children in argument order. For a WrapPanel, that order is
        /// the layout order. With no children, the loop runs zero times and panel is never touched.
        /// UIElementCollection.Add rejects null and any element that already has a visual parent,
        /// so a child listed twice, in one call or across calls, throws and leaves the children
        /// before it added.
        /// </summary>
        static void AddChildren(Panel panel, params UIElement[] children)
        {
            // The params array lets call sites list children inline. A call with only the panel
            // gets an empty array, not null.
            foreach (UIElement child in children)
            {
                // Position is the index in Children. For example, btnPay is passed third to
                // wpVoucherDisplay and lands at index 2, after lblEmpty and btnChargesDeductions.
                panel.Children.Add(child);
            }
        }
    }
}
