/*
 * Declares, as inline-initialized fields, the visual elements of a point-of-sale entry screen and
 * attaches their event handlers. The fields are grouped by region: a few top-level grids, row
 * definitions, buttons and check boxes; an article entry area; a collection area of payment and
 * bill totals; a header of voucher, party and account fields; a body data grid with its columns; a
 * footer grid with one column per body column; and a set of star labels. Field initializers create
 * every instance before any constructor body runs, so InitializeComponent can subscribe to them
 * without null checks. InitializeComponent only attaches handlers. It sets no properties and adds
 * no element to any panel, grid or column collection. Each handler it names is a method of this
 * class.
 */
#region Namespace Imports

using GarlaRex.ControlFactory;
using TalleTor.Rules;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#endregion



namespace RalbeFen
{
    /// <summary>
    /// Accounting POS
    /// </summary>
    public partial class AccPOSNewUC : UserControl, ITransaction
    {
        #region Layout

        /// <summary>
        /// gridSub, headerGrid and ReceivablesGrid are three separate CustomGrid instances. None of
        /// these declarations nests one element inside another, so an element has no parent until
        /// it is added to a panel's children.
        /// </summary>
        internal CustomGrid gridSub = new CustomGrid();
        /// <summary>
        /// voucherhdr, hrd and brd affect layout only once they are added to a Grid's
        /// RowDefinitions collection. WPF lets one RowDefinition instance belong to only one grid
        /// at a time.
        /// </summary>
        internal RowDefinition voucherhdr = new RowDefinition();
        internal RowDefinition hrd = new RowDefinition();
        internal RowDefinition brd = new RowDefinition();
        internal WrapPanel wpVoucherDisplay = new WrapPanel();
        internal Label lblEmpty = new Label();
        /// <summary>
        /// WPF raises Checked and Unchecked whenever IsChecked changes, including when code assigns
        /// it. Setting chbxCard.IsChecked while filling the screen therefore also runs
        /// chbxCard_Checked or chbxCard_Unchecked. Assigning the value it already holds raises
        /// neither event.
        /// </summary>
        internal CheckBox chbxCard = new CheckBox();
        internal CheckBox chbxInclusive = new CheckBox();
        /// <summary>
        /// chbxImport_Checked and chbxImport_Unchecked handle this box. Its caption pair, spImport
        /// and lblImport, is declared at the end of the collection region rather than here.
        /// </summary>
        internal CheckBox chbxImport = new CheckBox();
        /// <summary>
        /// InitializeComponent gives each of the eight CustomButton fields in this group a Click
        /// handler named after the field: btnGSF, btnBrowse, btnChargesDeductions,
        /// btnCreditVouchers, btnExchange, btnCS, btnHold and btnBillsAdjustment. Their caption
        /// pairs with the same suffix (spCS/lblCS, spHold/lblHold and so on) are declared near the
        /// end of the header region.
        /// </summary>
        internal CustomButton btnGSF = new CustomButton();
        internal CustomButton btnBrowse = new CustomButton();
        internal CustomButton btnChargesDeductions = new CustomButton();
        internal CustomButton btnCreditVouchers = new CustomButton();
        internal CustomButton btnExchange = new CustomButton();
        internal CustomButton btnCS = new CustomButton();
        internal CustomButton btnHold = new CustomButton();
        /// <summary>
        /// The Checked and Unchecked handlers for this box are named chbxIsComplementary_Checked
        /// and chbxIsComplementary_Unchecked, not after the field. Its caption pair is
        /// spIsComplementary and lblIsComplementary in the header region.
        /// </summary>
        internal CheckBox chbxCMPL = new CheckBox();
        internal CustomButton btnBillsAdjustment = new CustomButton();
        /// <summary>
        /// chbxFPH pairs by suffix with spFPH/lblFPH in the header region. chbxRefund pairs with
        /// spchRefund/lblchRefund, chbxIsUDisc with spIsUDisc/lblIsUDisc, and chbxInclusive with
        /// spInclusive/lblInclusive.
        /// </summary>
        internal CheckBox chbxFPH = new CheckBox();
        internal CheckBox chbxRefund = new CheckBox();
        internal CheckBox chbxIsUDisc = new CheckBox();
        internal CustomGrid headerGrid = new CustomGrid();

        #region Article

        /// <summary>
        /// The article region opens with a group box, a scroll viewer and a wrap panel. The
        /// collection and header regions repeat that pattern. After it come groups sharing a
        /// suffix: an sp HorizontalStackPanel, an lbl CustomLabel and an editor whose prefix gives
        /// its kind, such as txt, combo or dp. Declaration order alone does not place any group
        /// inside any panel.
        /// </summary>
        internal CustomGroupBox gbArticle = new CustomGroupBox();
        internal CustomScrollViewer svArticle = new CustomScrollViewer();
        internal WrapPanel wpArticle = new WrapPanel();
        /// <summary>
        /// The article region declares several wrap panels: wpDescriptionExecutive, wpBarcode,
        /// wpProductDesc, wpImage, wpColorSizeQty and wpArticleHeader. Each appears just before the
        /// caption groups that follow it in declaration order.
        /// </summary>
        internal WrapPanel wpDescriptionExecutive = new WrapPanel();
        internal HorizontalStackPanel spDescription = new HorizontalStackPanel();
        internal CustomLabel lblDescription = new CustomLabel();
        internal CustomTextBox txtDescription = new CustomTextBox();
        internal HorizontalStackPanel spExecutive = new HorizontalStackPanel();
        internal CustomLabel lblExecutive = new CustomLabel();
        /// <summary>
        /// comboExecutive_KeyDown is attached with the two-argument AddHandler overload. That
        /// overload does not deliver KeyDown events already marked handled. Keys that the combo box
        /// or its inner parts consume never reach the handler.
        /// </summary>
        internal CustomComboBox comboExecutive = new CustomComboBox();
        internal WrapPanel wpBarcode = new WrapPanel();
        internal HorizontalStackPanel spBarcode = new HorizontalStackPanel();
        internal CustomLabel lblBarcode = new CustomLabel();
        /// <summary>
        /// txtBarcode_KeyDown is subscribed the same way. Any key the text box itself marks handled
        /// while editing skips it.
        /// </summary>
        internal CustomTextBox txtBarcode = new CustomTextBox();
        internal WrapPanel wpProductDesc = new WrapPanel();
        internal HorizontalStackPanel spArticle = new HorizontalStackPanel();
        internal CustomLabel lblArticle = new CustomLabel();
        /// <summary>
        /// comboArticle has five subscriptions. For one key press, comboArticle_PreviewKeyDown
        /// tunnels first, then comboArticle_KeyDown bubbles, then comboArticle_PreviewTextInput
        /// runs for a character key, then comboArticle_PreviewKeyUp. Setting e.Handled in the
        /// preview key-down handler stops the KeyDown handler for that key. Setting it in
        /// PreviewTextInput keeps the character out of the combo's text. WPF can raise Loaded more
        /// than once if the element leaves and re-enters the visual tree, so comboArticle_Loaded
        /// may run again.
        /// </summary>
        internal CustomComboBox comboArticle = new CustomComboBox();
        internal HorizontalStackPanel spBalance = new HorizontalStackPanel();
        internal CustomLabel lblBalance = new CustomLabel();
        internal DecimalTextBox txtBalance = new DecimalTextBox();
        internal WrapPanel wpImage = new WrapPanel();
        internal HorizontalStackPanel spImage = new HorizontalStackPanel();
        internal CustomLabel lblImage = new CustomLabel();
        internal Border brdimg = new Border();
        internal ProductImage imgImage = new ProductImage();
        internal WrapPanel wpColorSizeQty = new WrapPanel();
        internal HorizontalStackPanel spProduct = new HorizontalStackPanel();
        internal CustomLabel lblProduct = new CustomLabel();
        internal CustomTextBox txtProduct = new CustomTextBox();
        internal HorizontalStackPanel spUnit = new HorizontalStackPanel();
        internal CustomLabel lblUnit = new CustomLabel();
        /// <summary>
        /// comboUnit_GotFocus listens to a bubbling routed event. It runs when focus lands on the
        /// combo itself or on any element inside it, such as an editable text part. Moving focus
        /// between the combo and its own parts can therefore run the handler again.
        /// comboUnit_KeyDown is also attached, through the two-argument AddHandler.
        /// </summary>
        internal CustomComboBox comboUnit = new CustomComboBox();
        internal HorizontalStackPanel spColor = new HorizontalStackPanel();
        internal CustomLabel lblColor = new CustomLabel();
        /// <summary>
        /// comboColor and comboSize each get a KeyDown handler named after the field, attached the
        /// same way as the other article editors.
        /// </summary>
        internal CustomComboBox comboColor = new CustomComboBox();
        internal HorizontalStackPanel spSize = new HorizontalStackPanel();
        internal CustomLabel lblSize = new CustomLabel();
        internal CustomComboBox comboSize = new CustomComboBox();
        internal HorizontalStackPanel spQty = new HorizontalStackPanel();
        internal CustomLabel lblQty = new CustomLabel();
        /// <summary>
        /// txtQty is a CustomTextBox, not one of the DecimalTextBox types used for the rate and
        /// amount boxes around it. txtQty_KeyDown is its only handler.
        /// </summary>
        internal CustomTextBox txtQty = new CustomTextBox();
        internal WrapPanel wpArticleHeader = new WrapPanel();
        internal HorizontalStackPanel spRate = new HorizontalStackPanel();
        internal CustomLabel lblRate = new CustomLabel();
        /// <summary>
        /// txtRate_KeyDown is attached here. Of the rate, amount and tax boxes in this wrap-panel
        /// group, only txtRate, txtDiscRate and txtDisc get a handler in InitializeComponent.
        /// </summary>
        internal DecimalTextBox txtRate = new DecimalTextBox();
        internal HorizontalStackPanel spGross = new HorizontalStackPanel();
        internal CustomLabel lblGross = new CustomLabel();
        internal DecimalTextBox txtGross = new DecimalTextBox();
        internal HorizontalStackPanel spDiscRate = new HorizontalStackPanel();
        internal CustomLabel lblDiscRate = new CustomLabel();
        /// <summary>
        /// txtDiscRate is a PercentageTextBox, like the header's txtDiscPercentage. The collection
        /// region's txtBillDiscRate is a DecimalTextBox instead.
        /// </summary>
        internal PercentageTextBox txtDiscRate = new PercentageTextBox();
        internal HorizontalStackPanel spDisc = new HorizontalStackPanel();
        internal CustomLabel lblDisc = new CustomLabel();
        /// <summary>
        /// txtDisc_KeyDown is the last article-editor key handler. txtGross and the tax,
        /// assessable-value and net boxes after it receive no subscriptions.
        /// </summary>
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
        internal HorizontalStackPanel spCessRate = new HorizontalStackPanel();
        internal CustomLabel lblCessRate = new CustomLabel();
        internal DecimalTextBox txtCessRate = new DecimalTextBox();
        internal HorizontalStackPanel spCess = new HorizontalStackPanel();
        internal CustomLabel lblCess = new CustomLabel();
        internal DecimalTextBox txtCess = new DecimalTextBox();
        internal HorizontalStackPanel spGMD = new HorizontalStackPanel();
        internal CustomLabel lblGMD = new CustomLabel();
        internal DecimalTextBox txtGMD = new DecimalTextBox();
        internal HorizontalStackPanel spAssVal = new HorizontalStackPanel();
        internal CustomLabel lblAssVal = new CustomLabel();
        internal DecimalTextBox txtAssVal = new DecimalTextBox();
        internal HorizontalStackPanel spNet = new HorizontalStackPanel();
        internal CustomLabel lblNet = new CustomLabel();
        internal DecimalTextBox txtNet = new DecimalTextBox();
        internal HorizontalStackPanel spLastProduct = new HorizontalStackPanel();
        internal CustomLabel lblLastProduct = new CustomLabel();
        internal CustomTextBox txtLastProduct = new CustomTextBox();
        internal HorizontalStackPanel spLastQty = new HorizontalStackPanel();
        internal CustomLabel lblLastQty = new CustomLabel();
        internal DecimalTextBox txtLastQty = new DecimalTextBox();
        internal HorizontalStackPanel spAdd = new HorizontalStackPanel();
        internal CustomLabel lblAdd = new CustomLabel();
        /// <summary>
        /// btnAdd_Click runs whenever the button raises Click. That covers a mouse click and the
        /// keyboard activation a focused button accepts.
        /// </summary>
        internal CustomButton btnAdd = new CustomButton();

        #endregion

        #region Collection

        /// <summary>
        /// In the collection region, InitializeComponent subscribes only txtCash, txtCard and
        /// chbxApplyTotalBillDisc.
        /// </summary>
        internal CustomGroupBox gbCollection = new CustomGroupBox();
        internal CustomScrollViewer svCollection = new CustomScrollViewer();
        internal WrapPanel wpCollection = new WrapPanel();
        internal HorizontalStackPanel spCash = new HorizontalStackPanel();
        internal CustomLabel lblCash = new CustomLabel();
        /// <summary>
        /// txtCash_KeyDown and txtCard_KeyDown are attached through the two-argument AddHandler
        /// overload. Keys the box has already handled are not delivered to them.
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
        internal HorizontalStackPanel spCouponsAmount = new HorizontalStackPanel();
        internal CustomLabel lblCouponsAmount = new CustomLabel();
        internal DecimalTextBox txtCouponsAmount = new DecimalTextBox();
        internal HorizontalStackPanel spAdjusted = new HorizontalStackPanel();
        internal CustomLabel lblAdjusted = new CustomLabel();
        internal DecimalTextBox txtAdjusted = new DecimalTextBox();
        internal HorizontalStackPanel spBillDiscRate = new HorizontalStackPanel();
        internal CustomLabel lblBillDiscRate = new CustomLabel();
        /// <summary>
        /// txtBillDiscRate is a DecimalTextBox, although the other discount-rate boxes on the
        /// screen are PercentageTextBox.
        /// </summary>
        internal DecimalTextBox txtBillDiscRate = new DecimalTextBox();
        internal HorizontalStackPanel spBillDisc = new HorizontalStackPanel();
        internal CustomLabel lblBillDisc = new CustomLabel();
        internal DecimalTextBox txtBillDisc = new DecimalTextBox();
        internal HorizontalStackPanel spApplyTotalBillDisc = new HorizontalStackPanel();
        internal CustomLabel lblApplyTotalBillDisc = new CustomLabel();
        /// <summary>
        /// chbxApplyTotalBillDisc is a CustomCheckBox, unlike the plain CheckBox fields at the top.
        /// Its handlers are named chbxApplyBillDisc_Checked and chbxApplyBillDisc_Unchecked,
        /// without the word Total. They also run when code assigns IsChecked a new value.
        /// </summary>
        internal CustomCheckBox chbxApplyTotalBillDisc = new CustomCheckBox();
        internal HorizontalStackPanel spTotalBillDisc = new HorizontalStackPanel();
        internal CustomLabel lblTotalBillDisc = new CustomLabel();
        internal DecimalTextBox txtTotalBillDisc = new DecimalTextBox();
        internal HorizontalStackPanel spRoundoffType = new HorizontalStackPanel();
        internal CustomLabel lblRoundoffType = new CustomLabel();
        internal CustomComboBox comboRoundoffType = new CustomComboBox();
        internal HorizontalStackPanel spRoundoff = new HorizontalStackPanel();
        internal CustomLabel lblRoundoff = new CustomLabel();
        internal DecimalTextBox txtRoundoff = new DecimalTextBox();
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
        internal HorizontalStackPanel spImport = new HorizontalStackPanel();
        /// <summary>
        /// This pair has no editor of its own in this region. The check box it goes with by suffix
        /// is chbxImport, declared at the top.
        /// </summary>
        internal CustomLabel lblImport = new CustomLabel();

        #endregion

        #region Header

        /// <summary>
        /// The header region holds date, branch, currency, location, party, account, discount,
        /// customer, reference and voucher fields. After those come caption pairs for the buttons
        /// and check boxes declared at the top.
        /// </summary>
        internal CustomGroupBox gbHeader = new CustomGroupBox();
        internal CustomScrollViewer svHeader = new CustomScrollViewer();
        internal WrapPanel wpHeader = new WrapPanel();
        internal HorizontalStackPanel spDate = new HorizontalStackPanel();
        internal CustomLabel lblDate = new CustomLabel();
        /// <summary>
        /// InitializeComponent subscribes nothing to dpDate or dpRefBillDate. The handler named
        /// dpDate_KeyDown is attached to six combo boxes instead.
        /// </summary>
        internal TransDatePicker dpDate = new TransDatePicker();
        internal HorizontalStackPanel spBranch = new HorizontalStackPanel();
        internal CustomLabel lblBranch = new CustomLabel();
        /// <summary>
        /// comboBranch gets comboBranch_PreviewTextInput and comboBranch_PreviewKeyDown but no
        /// PreviewKeyUp handler. comboParty and the four account combo boxes get all three.
        /// </summary>
        internal CustomComboBox comboBranch = new CustomComboBox();
        internal HorizontalStackPanel spCurrency = new HorizontalStackPanel();
        internal CustomLabel lblCurrency = new CustomLabel();
        /// <summary>
        /// comboCurrency, comboExchangeRateType, comboVoucherType, comboAgent, comboTransporter and
        /// comboDivision all share dpDate_KeyDown. A change to that method affects all six, and
        /// inside it only the sender tells them apart.
        /// </summary>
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
        internal HorizontalStackPanel spParty = new HorizontalStackPanel();
        internal CustomLabel lblParty = new CustomLabel();
        /// <summary>
        /// comboParty is a CustomPartyComboBox, the only field of that type. Its three preview
        /// handlers tunnel, so they run before any KeyDown or TextInput handling inside the combo.
        /// Marking a preview event handled there stops the matching bubbling event from running.
        /// </summary>
        internal CustomPartyComboBox comboParty = new CustomPartyComboBox();
        internal HorizontalStackPanel spPartyDescription = new HorizontalStackPanel();
        internal CustomLabel lblPartyDescription = new CustomLabel();
        internal CustomTextBox txtPartyDescription = new CustomTextBox();
        internal HorizontalStackPanel spPendingOrders = new HorizontalStackPanel();
        internal CustomLabel lblPendingOrders = new CustomLabel();
        /// <summary>
        /// btnPendingOrders_Click handles this button's Click event.
        /// </summary>
        internal CustomButton btnPendingOrders = new CustomButton();
        internal HorizontalStackPanel spSalesAccount = new HorizontalStackPanel();
        internal CustomLabel lblSalesAccount = new CustomLabel();
        /// <summary>
        /// comboSalesAccount, comboExSalesAccount, comboCashAccount and comboCardAccount each get
        /// PreviewTextInput, PreviewKeyDown and PreviewKeyUp handlers named after the field. A
        /// change to one combo's key handling has to be repeated in the other three handler sets to
        /// keep them alike.
        /// </summary>
        internal CustomComboBox comboSalesAccount = new CustomComboBox();
        internal HorizontalStackPanel spExSalesAccount = new HorizontalStackPanel();
        internal CustomLabel lblExSalesAccount = new CustomLabel();
        internal CustomComboBox comboExSalesAccount = new CustomComboBox();
        internal HorizontalStackPanel spCashAccount = new HorizontalStackPanel();
        internal CustomLabel lblCashAccount = new CustomLabel();
        internal CustomComboBox comboCashAccount = new CustomComboBox();
        internal HorizontalStackPanel spCardAccount = new HorizontalStackPanel();
        internal CustomLabel lblCardAccount = new CustomLabel();
        internal CustomComboBox comboCardAccount = new CustomComboBox();
        internal HorizontalStackPanel spTaxClass = new HorizontalStackPanel();
        internal CustomLabel lblTaxClass = new CustomLabel();
        internal CustomComboBox comboTaxClass = new CustomComboBox();
        internal HorizontalStackPanel spPriceList = new HorizontalStackPanel();
        internal CustomLabel lblPriceList = new CustomLabel();
        internal CustomComboBox comboPriceList = new CustomComboBox();
        internal HorizontalStackPanel spHeaderExecutive = new HorizontalStackPanel();
        internal CustomLabel lblHeaderExecutive = new CustomLabel();
        /// <summary>
        /// comboHeaderExecutive is a separate control from the article region's comboExecutive.
        /// Only comboExecutive gets comboExecutive_KeyDown, and InitializeComponent subscribes
        /// nothing to this one.
        /// </summary>
        internal CustomComboBox comboHeaderExecutive = new CustomComboBox();
        internal HorizontalStackPanel spDiscPercentage = new HorizontalStackPanel();
        internal CustomLabel lblDiscPercentage = new CustomLabel();
        /// <summary>
        /// txtDiscPercentage_KeyDown is attached through two-argument AddHandler. The btnCopyFill
        /// field declared right after it has its own btnCopyFill_Click handler.
        /// </summary>
        internal PercentageTextBox txtDiscPercentage = new PercentageTextBox();
        internal CustomButton btnCopyFill = new CustomButton();
        internal HorizontalStackPanel spDiscAmount = new HorizontalStackPanel();
        internal CustomLabel lblDiscAmount = new CustomLabel();
        /// <summary>
        /// txtDiscAmount_KeyDown and btnDiscFill_Click are subscribed for this box and the button
        /// declared next to it.
        /// </summary>
        internal DecimalTextBox txtDiscAmount = new DecimalTextBox();
        internal CustomButton btnDiscFill = new CustomButton();
        internal HorizontalStackPanel spMobileNo = new HorizontalStackPanel();
        internal CustomLabel lblMobileNo = new CustomLabel();
        internal CustomTextBox txtMobileNo = new CustomTextBox();
        internal HorizontalStackPanel spCustomer = new HorizontalStackPanel();
        internal CustomLabel lblCustomer = new CustomLabel();
        internal CustomTextBox txtCustomer = new CustomTextBox();
        internal HorizontalStackPanel spAddress1 = new HorizontalStackPanel();
        internal CustomLabel lblAddress1 = new CustomLabel();
        internal CustomTextBox txtAddress1 = new CustomTextBox();
        internal HorizontalStackPanel spAddress2 = new HorizontalStackPanel();
        internal CustomLabel lblAddress2 = new CustomLabel();
        internal CustomTextBox txtAddress2 = new CustomTextBox();
        internal HorizontalStackPanel spAddress3 = new HorizontalStackPanel();
        internal CustomLabel lblAddress3 = new CustomLabel();
        internal CustomTextBox txtAddress3 = new CustomTextBox();
        internal HorizontalStackPanel spEmail = new HorizontalStackPanel();
        internal CustomLabel lblEmail = new CustomLabel();
        internal CustomTextBox txtEmail = new CustomTextBox();
        internal HorizontalStackPanel spCopyVNo = new HorizontalStackPanel();
        internal CustomLabel lblCopyVNo = new CustomLabel();
        /// <summary>
        /// txtCopyVNo is a TextBoxInStakePanel, the only field of that type. The button after it is
        /// handled by btnCopyVNoFill_Click.
        /// </summary>
        internal TextBoxInStakePanel txtCopyVNo = new TextBoxInStakePanel();
        internal CustomButton btnCopyVNoFill = new CustomButton();
        internal HorizontalStackPanel spRefBillNo = new HorizontalStackPanel();
        internal CustomLabel lblRefBillNo = new CustomLabel();
        internal CustomTextBox txtRefBillNo = new CustomTextBox();
        internal HorizontalStackPanel spRefBillDate = new HorizontalStackPanel();
        internal CustomLabel lblRefBillDate = new CustomLabel();
        internal TransDatePicker dpRefBillDate = new TransDatePicker();
        internal HorizontalStackPanel spLRNo = new HorizontalStackPanel();
        internal CustomLabel lblLRNo = new CustomLabel();
        internal CustomTextBox txtLRNo = new CustomTextBox();
        internal HorizontalStackPanel spVoucherType = new HorizontalStackPanel();
        internal CustomLabel lblVoucherType = new CustomLabel();
        /// <summary>
        /// comboVoucherType, comboAgent, comboTransporter and comboDivision are four of the six
        /// combo boxes that route KeyDown to the shared dpDate_KeyDown.
        /// </summary>
        internal CustomComboBox comboVoucherType = new CustomComboBox();
        internal HorizontalStackPanel spAgent = new HorizontalStackPanel();
        internal CustomLabel lblAgent = new CustomLabel();
        internal CustomComboBox comboAgent = new CustomComboBox();
        internal HorizontalStackPanel spTransporter = new HorizontalStackPanel();
        internal CustomLabel lblTransporter = new CustomLabel();
        internal CustomComboBox comboTransporter = new CustomComboBox();
        internal HorizontalStackPanel spDivision = new HorizontalStackPanel();
        internal CustomLabel lblDivision = new CustomLabel();
        internal CustomComboBox comboDivision = new CustomComboBox();
        internal HorizontalStackPanel spRemarks = new HorizontalStackPanel();
        internal CustomLabel lblRemarks = new CustomLabel();
        /// <summary>
        /// txtRemarks_KeyDown is subscribed with KeyDown += rather than AddHandler.
        /// UIElement.KeyDownEvent is the same routed event as Keyboard.KeyDownEvent, so this form
        /// behaves like the two-argument AddHandler calls and also skips handled events.
        /// </summary>
        internal CustomTextBox txtRemarks = new CustomTextBox();
        /// <summary>
        /// From here the header declares only caption panel and label pairs. The controls whose
        /// suffix matches them (btnCS, btnHold, btnChargesDeductions, btnCreditVouchers,
        /// btnExchange, btnBillsAdjustment, chbxFPH, chbxIsUDisc, chbxInclusive) are declared at
        /// the top of the layout.
        /// </summary>
        internal HorizontalStackPanel spByCard = new HorizontalStackPanel();
        internal CustomLabel lblByCard = new CustomLabel();
        internal HorizontalStackPanel spSearchPanel = new HorizontalStackPanel();
        internal CustomLabel lblSearchPanel = new CustomLabel();
        internal HorizontalStackPanel spInclusive = new HorizontalStackPanel();
        internal CustomLabel lblInclusive = new CustomLabel();
        internal HorizontalStackPanel spCreditBill = new HorizontalStackPanel();
        internal CustomLabel lblCreditBill = new CustomLabel();
        internal HorizontalStackPanel spChargesDeductions = new HorizontalStackPanel();
        internal CustomLabel lblChargesDeductions = new CustomLabel();
        internal HorizontalStackPanel spCreditVouchers = new HorizontalStackPanel();
        internal CustomLabel lblCreditVouchers = new CustomLabel();
        internal HorizontalStackPanel spExchange = new HorizontalStackPanel();
        internal CustomLabel lblExchange = new CustomLabel();
        internal HorizontalStackPanel spBH = new HorizontalStackPanel();
        internal CustomLabel lblBH = new CustomLabel();
        internal HorizontalStackPanel spCS = new HorizontalStackPanel();
        internal CustomLabel lblCS = new CustomLabel();
        internal HorizontalStackPanel spCP = new HorizontalStackPanel();
        internal CustomLabel lblCP = new CustomLabel();
        internal HorizontalStackPanel spHold = new HorizontalStackPanel();
        internal CustomLabel lblHold = new CustomLabel();
        internal HorizontalStackPanel spApplyAdvSchemes = new HorizontalStackPanel();
        internal CustomLabel lblApplyAdvSchemes = new CustomLabel();
        internal HorizontalStackPanel spIsComplementary = new HorizontalStackPanel();
        internal CustomLabel lblIsComplementary = new CustomLabel();
        internal HorizontalStackPanel spBillsAdjustment = new HorizontalStackPanel();
        internal CustomLabel lblBillsAdjustment = new CustomLabel();
        internal HorizontalStackPanel spFPH = new HorizontalStackPanel();
        internal CustomLabel lblFPH = new CustomLabel();
        internal HorizontalStackPanel spchRefund = new HorizontalStackPanel();
        internal CustomLabel lblchRefund = new CustomLabel();
        internal HorizontalStackPanel spMPCVNo = new HorizontalStackPanel();
        internal CustomLabel lblMPCVNo = new CustomLabel();
        internal HorizontalStackPanel spIsUDisc = new HorizontalStackPanel();
        internal CustomLabel lblIsUDisc = new CustomLabel();

        #endregion

        #region Body Grid

        /// <summary>
        /// The body-grid region declares the scroll viewer, a CustomGrid and the entry data grid,
        /// followed by 69 column objects.
        /// </summary>
        internal CustomScrollViewer svDataGrid = new CustomScrollViewer();
        internal CustomGrid ReceivablesGrid = new CustomGrid();
        /// <summary>
        /// The column fields are created but not added to dgBody.Columns anywhere in these
        /// declarations or in InitializeComponent. WPF lets a DataGridColumn instance belong to
        /// only one DataGrid.
        /// </summary>
        internal EntryDataGrid dgBody = new EntryDataGrid();
        internal EntryDataGridReadOnlyTextColumn dgtcBarcode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcArticle = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcCode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcDescription = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcHSN = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcBrand = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcBodySubCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcType = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSubType = new EntryDataGridReadOnlyTextColumn();
        /// <summary>
        /// The ReadOnly column types (text, qty, rate, amount) are kept apart from the editable
        /// ones. The editable types here are EntryDataGridQtyColumn, RateColumn, AmountColumn,
        /// PercentageColumn, DependencyPercentageColumn, TextColumn and TemplateColumn. Switching a
        /// field between the two kinds changes whether the grid can edit that column.
        /// </summary>
        internal EntryDataGridReadOnlyQtyColumn dgtcBalance = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcExecutive = new EntryDataGridReadOnlyTextColumn();
        /// <summary>
        /// dgtcAddlComm is an editable EntryDataGridAmountColumn among read-only neighbours.
        /// starAddlComm in the marker region shares its suffix.
        /// </summary>
        internal EntryDataGridAmountColumn dgtcAddlComm = new EntryDataGridAmountColumn();
        internal EntryDataGridTemplateColumn dgtcImage = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcColor = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSize = new EntryDataGridReadOnlyTextColumn();
        /// <summary>
        /// Two parallel sets of pending columns follow: the PendingOrder set (VNo, Date, RefBillNo,
        /// RefBillDate) and the Pending set with the same four suffixes. The Pending set also has
        /// PendingQty and PendingBalanceQty columns.
        /// </summary>
        internal EntryDataGridReadOnlyTextColumn dgtcPendingOrderVNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPendingOrderDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPendingOrderRefBillNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPendingOrderRefBillDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPendingVNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPendingDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPendingRefBillNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPendingRefBillDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcUnit = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcCF = new EntryDataGridReadOnlyQtyColumn();
        /// <summary>
        /// dgtcQty is editable, while dgtcCF before it and dgtcQtyInBase after it are read-only qty
        /// columns.
        /// </summary>
        internal EntryDataGridQtyColumn dgtcQty = new EntryDataGridQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridTextColumn dgtcNarration4 = new EntryDataGridTextColumn();
        internal EntryDataGridRateColumn dgtcNLC = new EntryDataGridRateColumn();
        internal EntryDataGridRateColumn dgtcMinRate = new EntryDataGridRateColumn();
        internal EntryDataGridRateColumn dgtcMaxRate = new EntryDataGridRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcDiscMarginPer = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridRateColumn dgtcRate = new EntryDataGridRateColumn();
        internal EntryDataGridRateColumn dgtcMRP = new EntryDataGridRateColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcMRPAmount = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcMarginPercentage = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGross = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcIncloss = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGrossInCC = new EntryDataGridReadOnlyAmountColumn();
        /// <summary>
        /// dgtcDiscRate is the only EntryDataGridDependencyPercentageColumn. dgtcAddlDiscRate below
        /// is a plain EntryDataGridPercentageColumn.
        /// </summary>
        internal EntryDataGridDependencyPercentageColumn dgtcDiscRate = new EntryDataGridDependencyPercentageColumn();
        internal EntryDataGridAmountColumn dgtcDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcDiscInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridPercentageColumn dgtcAddlDiscRate = new EntryDataGridPercentageColumn();
        internal EntryDataGridAmountColumn dgtcAddlDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcBillDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalDisc = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGMD = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcAssVal = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcSTRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcST = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVATInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcCSTRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCST = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCSTInCC = new EntryDataGridReadOnlyAmountColumn();
        /// <summary>
        /// dgtcCessRate is a read-only amount column, while the other tax-rate columns, dgtcSTRate,
        /// dgtcVATRate and dgtcCSTRate, are read-only rate columns. Its footer partner
        /// dgtcFtrCessRate is an EntryDataGridRateColumn.
        /// </summary>
        internal EntryDataGridReadOnlyAmountColumn dgtcCessRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCess = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcNetInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcBillDiscAfterNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcBillDiscAfterNetInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcFinalNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcFinalNetInCC = new EntryDataGridReadOnlyAmountColumn();
        /// <summary>
        /// dgtcNarration1 is a template column, while dgtcNarration4 and dgtcNarration5 are
        /// EntryDataGridTextColumn.
        /// </summary>
        internal EntryDataGridTemplateColumn dgtcNarration1 = new EntryDataGridTemplateColumn();
        internal EntryDataGridTextColumn dgtcNarration5 = new EntryDataGridTextColumn();

        #endregion

        #region Footer Grid

        /// <summary>
        /// The footer declares 69 columns, the same count and order as the body. Each is paired
        /// with the body column of the same suffix, except dgtcIncloss, paired with
        /// dgtcFtrInclGross, and dgtcBodySubCategory, paired with dgtcftrSubCategory. The footer
        /// names mix the prefixes dgtcftr and dgtcFtr, so finding a column's partner needs a
        /// case-insensitive search.
        /// </summary>
        internal EntryFooterDataGrid dgFooter = new EntryFooterDataGrid();
        /// <summary>
        /// The footer mixes plain WPF DataGridTextColumn fields with the Entry column types.
        /// dgtcftrQty, for instance, uses the same editable EntryDataGridQtyColumn type as dgtcQty.
        /// </summary>
        internal DataGridTextColumn dgtcftrBarcode = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrArticle = new DataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCode = new EntryDataGridTextColumn();
        internal DataGridTextColumn dgtcftrDescription = new DataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrHSN = new EntryDataGridTextColumn();
        internal DataGridTextColumn dgtcftrBrand = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrCategory = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrSubCategory = new DataGridTextColumn();
        internal DataGridTextColumn dgtcFtrType = new DataGridTextColumn();
        internal DataGridTextColumn dgtcFtrSubType = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrBalance = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrExecutive = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrAddlComm = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrImage = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrColor = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrSize = new DataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingOrderVNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingOrderDate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingOrderRefBillNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingOrderRefBillDate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingVNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingDate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingRefBillNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingRefBillDate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingQty = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingBalanceQty = new EntryDataGridTextColumn();
        internal DataGridTextColumn dgtcftrUnit = new DataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCF = new EntryDataGridTextColumn();
        internal EntryDataGridQtyColumn dgtcftrQty = new EntryDataGridQtyColumn();
        internal EntryDataGridAmountColumn dgtcFtrQtyInBase = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration4 = new EntryDataGridTextColumn();
        internal DataGridTextColumn dgtcftrNLC = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrMinRate = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrMaxRate = new DataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrDiscMarginPer = new EntryDataGridTextColumn();
        internal DataGridTextColumn dgtcftrRate = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrMRP = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrMRPAmount = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrMarginPercentage = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrGross = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrInclGross = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrGrossInCC = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrDiscRate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrDiscInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrAddlDiscRate = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrAddlDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrBillDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrTotalDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrGMD = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrAssVal = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrSTRate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrST = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrVATRate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrVAT = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrVATInCC = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrCSTRate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrCST = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrCSTInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrCessRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrCess = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrNet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrNetInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrBillDiscAfterNet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrBillDiscAfterNetInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrFinalNet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrFinalNetInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration5 = new EntryDataGridTextColumn();

        #endregion

        #region Editable Column Markers

        /// <summary>
        /// The 19 star labels match body columns by suffix, except starPartNo2, which has no column
        /// of that suffix in either grid. starVATRate, starVAT, starBillDiscAfterNetInCC and
        /// starFinalNetInCC match body columns of read-only types. A marker's presence alone does
        /// not show whether its column accepts edits.
        /// </summary>
        internal WrapPanel wpCustomRunBinding = new WrapPanel();
        internal Label starPartNo2 = new Label();
        internal Label starNLC = new Label();
        internal Label starMinRate = new Label();
        internal Label starMaxRate = new Label();
        internal Label starNarration4 = new Label();
        internal Label starRate = new Label();
        internal Label starMRP = new Label();
        internal Label starAddlDiscRate = new Label();
        internal Label starAddlDisc = new Label();
        internal Label starBillDisc = new Label();
        internal Label starDiscRate = new Label();
        internal Label starDisc = new Label();
        internal Label starVATRate = new Label();
        internal Label starVAT = new Label();
        internal Label starNarration1 = new Label();
        internal Label starBillDiscAfterNetInCC = new Label();
        internal Label starFinalNetInCC = new Label();
        internal Label starNarration5 = new Label();
        internal Label starAddlComm = new Label();

        #endregion

        #endregion Layout



        #region Event Wiring

        /// <summary>
        /// InitializeComponent subscribes each handler once, relying on the field initializers
        /// having already created every control. Calling it a second time would add every
        /// subscription again, so each event would run its handler twice. The fields are not
        /// readonly: assigning a new control to one after this call leaves the new instance with no
        /// handlers. Preview handlers tunnel and always run before the bubbling KeyDown handlers,
        /// whatever order they are subscribed in. No handler is ever detached here.
        /// </summary>
        private void InitializeComponent()
        {
            chbxCard.Checked += chbxCard_Checked;
            chbxCard.Unchecked += chbxCard_Unchecked;
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF.Click += btnGSF_Click;
            btnBrowse.Click += btnBrowse_Click;
            btnChargesDeductions.Click += btnChargesDeductions_Click;
            btnCreditVouchers.Click += btnCreditVouchers_Click;
            btnExchange.Click += btnExchange_Click;
            btnCS.Click += btnCS_Click;
            btnHold.Click += btnHold_Click;
            chbxCMPL.Checked += chbxIsComplementary_Checked;
            chbxCMPL.Unchecked += chbxIsComplementary_Unchecked;
            btnBillsAdjustment.Click += btnBillsAdjustment_Click;

            comboExecutive.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboExecutive_KeyDown));
            txtBarcode.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));
            comboArticle.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboArticle_KeyDown));
            comboArticle.Loaded += comboArticle_Loaded;
            comboArticle.PreviewTextInput += comboArticle_PreviewTextInput;
            comboArticle.PreviewKeyDown += comboArticle_PreviewKeyDown;
            comboArticle.PreviewKeyUp += comboArticle_PreviewKeyUp;
            comboUnit.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboUnit_KeyDown));
            comboUnit.GotFocus += comboUnit_GotFocus;
            comboColor.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboColor_KeyDown));
            comboSize.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboSize_KeyDown));
            txtQty.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtQty_KeyDown));
            txtRate.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtRate_KeyDown));
            txtDiscRate.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtDiscRate_KeyDown));
            txtDisc.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtDisc_KeyDown));
            btnAdd.Click += btnAdd_Click;

            txtCash.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtCash_KeyDown));
            txtCard.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtCard_KeyDown));
            chbxApplyTotalBillDisc.Checked += chbxApplyBillDisc_Checked;
            chbxApplyTotalBillDisc.Unchecked += chbxApplyBillDisc_Unchecked;

            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            comboCurrency.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboExchangeRateType.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;
            btnPendingOrders.Click += btnPendingOrders_Click;
            comboSalesAccount.PreviewTextInput += comboSalesAccount_PreviewTextInput;
            comboSalesAccount.PreviewKeyDown += comboSalesAccount_PreviewKeyDown;
            comboSalesAccount.PreviewKeyUp += comboSalesAccount_PreviewKeyUp;
            comboExSalesAccount.PreviewTextInput += comboExSalesAccount_PreviewTextInput;
            comboExSalesAccount.PreviewKeyDown += comboExSalesAccount_PreviewKeyDown;
            comboExSalesAccount.PreviewKeyUp += comboExSalesAccount_PreviewKeyUp;
            comboCashAccount.PreviewTextInput += comboCashAccount_PreviewTextInput;
            comboCashAccount.PreviewKeyDown += comboCashAccount_PreviewKeyDown;
            comboCashAccount.PreviewKeyUp += comboCashAccount_PreviewKeyUp;
            comboCardAccount.PreviewTextInput += comboCardAccount_PreviewTextInput;
            comboCardAccount.PreviewKeyDown += comboCardAccount_PreviewKeyDown;
            comboCardAccount.PreviewKeyUp += comboCardAccount_PreviewKeyUp;
            txtDiscPercentage.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtDiscPercentage_KeyDown));
            btnCopyFill.Click += btnCopyFill_Click;
            txtDiscAmount.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtDiscAmount_KeyDown));
            btnDiscFill.Click += btnDiscFill_Click;
            btnCopyVNoFill.Click += btnCopyVNoFill_Click;
            comboVoucherType.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboAgent.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboTransporter.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboDivision.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtRemarks.KeyDown += txtRemarks_KeyDown;
        }

        #endregion Event Wiring
    }
}
