/*
 * Creates every control of a transaction entry screen and wires its input events. All controls are
 * field initializers, so each one exists before any constructor body of the class runs, and none
 * of them is null when other code first touches it. The controls fall into layout containers,
 * header fields, summary fields, a serial-number entry area, an entry grid, a footer grid and a
 * set of marker labels. ConnectLayoutEvents subscribes handlers to the buttons, check boxes, combo
 * boxes and the serial-number text box, and that is where user input starts reaching the class's
 * logic. The fields are internal, so any code in the same assembly can reach each control
 * directly.
 */
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Rules;
using ZendaVan;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Application = System.Windows.Application;
using Binding = System.Windows.Data.Binding;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using Control = System.Windows.Controls.Control;
using Image = System.Windows.Controls.Image;
using Keyboard = System.Windows.Input.Keyboard;
using Label = System.Windows.Controls.Label;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;

namespace RalbeFen
{
    public partial class DeliveryReturnsUC : UserControl, ITransaction
    {
        /// <summary>
        /// Because this is a field initializer, _mnuItem is non-null from construction onwards
        /// unless something assigns it again.
        /// </summary>
        private MenuItem _mnuItem = new MenuItem();
        /// <summary>
        /// Module, Voucher and CompanyCode have no initializer, so each stays null until a caller
        /// assigns it, and code that reads them has to allow for that.
        /// </summary>
        public string Module { get; set; }
        public string Voucher { get; set; }
        public string CompanyCode { get; set; }

        // Layout
        internal CustomGrid mainGridPanel = new CustomGrid();
        /// <summary>
        /// A RowDefinition can belong to only one Grid's RowDefinitions collection at a time, so
        /// adding hrd or brd to a second grid makes WPF throw unless the definition is first
        /// removed from the first grid.
        /// </summary>
        internal RowDefinition hrd = new RowDefinition();
        internal RowDefinition brd = new RowDefinition();
        internal WrapPanel wpVoucherDisplay = new WrapPanel();
        internal Label lblEmpty = new Label();
        /// <summary>
        /// The buttons and check boxes from btnChargesDeductions to chbxFillBalance are declared
        /// here. The panel and label pairs for five of them (charges/deductions, inclusive,
        /// document attachment, import and fill balance) are declared at the end of the header
        /// block, while btnGSF and btnBrowse have no panel or label of their own.
        /// </summary>
        internal CustomButton btnChargesDeductions = new CustomButton();
        internal CheckBox chbxInclusive = new CheckBox();
        /// <summary>
        /// btnDocumentAttchment keeps this spelling in its field name, in spDocumentAttchment and
        /// lblDocumentAttchment, and in the handler wired in ConnectLayoutEvents, so a rename has
        /// to cover all four places.
        /// </summary>
        internal CustomButton btnDocumentAttchment = new CustomButton();
        internal CheckBox chbxImport = new CheckBox();
        internal CustomButton btnGSF = new CustomButton();
        internal CustomButton btnBrowse = new CustomButton();
        internal CheckBox chbxFillBalance = new CheckBox();
        internal CustomGrid headerGrid = new CustomGrid();
        internal CustomGroupBox gbSales = new CustomGroupBox();
        internal CustomScrollViewer svheaderSalesTransaction = new CustomScrollViewer();
        internal VerticalWrapPanel wpHeader = new VerticalWrapPanel();

        // Header fields
        internal HorizontalStackPanel spDate = new HorizontalStackPanel();
        /// <summary>
        /// From here each header field is a triple of a HorizontalStackPanel named sp, a
        /// CustomLabel named lbl and one input control, all with the same suffix. A WPF element has
        /// only one parent, so a label or input can be shown in just one panel, and moving it into
        /// another panel requires removing it from the current one first.
        /// </summary>
        internal CustomLabel lblDate = new CustomLabel();
        /// <summary>
        /// dpDate is the only date picker declared as HeaderDatePicker. dpDueDate, dpRefBillDate
        /// and dpLRDate are TransDatePicker, so a change made to one picker type does not reach the
        /// other.
        /// </summary>
        internal HeaderDatePicker dpDate = new HeaderDatePicker();
        internal HorizontalStackPanel spBranch = new HorizontalStackPanel();
        internal CustomLabel lblBranch = new CustomLabel();
        /// <summary>
        /// In ConnectLayoutEvents, comboBranch gets preview text and preview key-down handlers.
        /// comboCurrency, comboExchangeRateType, comboLocation and comboStorageBin get no handler
        /// there.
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
        /// <summary>
        /// txtExchangeRate is the only DecimalTextBox in the header; the other DecimalTextBox
        /// fields belong to the summary group.
        /// </summary>
        internal DecimalTextBox txtExchangeRate = new DecimalTextBox();
        internal HorizontalStackPanel spLocation = new HorizontalStackPanel();
        internal CustomLabel lblLocation = new CustomLabel();
        internal CustomComboBox comboLocation = new CustomComboBox();
        internal HorizontalStackPanel spStorageBin = new HorizontalStackPanel();
        internal CustomLabel lblStorageBin = new CustomLabel();
        internal CustomComboBox comboStorageBin = new CustomComboBox();
        internal HorizontalStackPanel spPartyAlias = new HorizontalStackPanel();
        internal CustomLabel lblPartyAlias = new CustomLabel();
        /// <summary>
        /// comboPartyAlias and comboParty share the CustomPartyComboBox type and both get
        /// PreviewTextInput and PreviewKeyDown handlers, but only comboParty also gets
        /// PreviewKeyUp.
        /// </summary>
        internal CustomPartyComboBox comboPartyAlias = new CustomPartyComboBox();
        internal HorizontalStackPanel spParty = new HorizontalStackPanel();
        internal CustomLabel lblParty = new CustomLabel();
        internal CustomPartyComboBox comboParty = new CustomPartyComboBox();
        internal HorizontalStackPanel spGroup = new HorizontalStackPanel();
        internal CustomLabel lblGroup = new CustomLabel();
        internal CustomTextBox txtGroup = new CustomTextBox();
        internal HorizontalStackPanel spDescription = new HorizontalStackPanel();
        internal CustomLabel lblDescription = new CustomLabel();
        internal CustomTextBox txtDescription = new CustomTextBox();
        internal HorizontalStackPanel spCreditLimit = new HorizontalStackPanel();
        internal CustomLabel lblCreditLimit = new CustomLabel();
        /// <summary>
        /// txtCreditLimit, txtCreditDays, txtLeadDays and txtPartyBalance are plain CustomTextBox
        /// fields, and ConnectLayoutEvents attaches no handler to any of them.
        /// </summary>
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
        internal HorizontalStackPanel spDueDate = new HorizontalStackPanel();
        internal CustomLabel lblDueDate = new CustomLabel();
        internal TransDatePicker dpDueDate = new TransDatePicker();
        internal HorizontalStackPanel spPendingDeliveries = new HorizontalStackPanel();
        internal CustomLabel lblPendingDeliveries = new CustomLabel();
        /// <summary>
        /// In this triple the input slot holds a button, btnPendingDeliveries, instead of a value
        /// control, and its Click handler is attached in ConnectLayoutEvents.
        /// </summary>
        internal CustomButton btnPendingDeliveries = new CustomButton();
        internal HorizontalStackPanel spContraAccount = new HorizontalStackPanel();
        internal CustomLabel lblContraAccount = new CustomLabel();
        /// <summary>
        /// comboContraAccount is wired with the same three preview handlers as comboParty: text
        /// input, key down and key up.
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
        internal HorizontalStackPanel spCopyVNo = new HorizontalStackPanel();
        internal CustomLabel lblCopyVNo = new CustomLabel();
        /// <summary>
        /// spCopyVNo is the only header triple with two inputs, txtCopyVNo (a TextBoxInStakePanel)
        /// and btnCopyFill, whose Click handler is attached in ConnectLayoutEvents.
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
        internal HorizontalStackPanel spRemarks = new HorizontalStackPanel();
        internal CustomLabel lblRemarks = new CustomLabel();
        internal CustomTextBox txtRemarks = new CustomTextBox();
        /// <summary>
        /// These five panel and label pairs go with the buttons and check boxes declared in the
        /// layout block above; the controls they label are not declared again here.
        /// </summary>
        internal HorizontalStackPanel spChargesDeductions = new HorizontalStackPanel();
        internal CustomLabel lblChargesDeductions = new CustomLabel();
        internal HorizontalStackPanel spInclusive = new HorizontalStackPanel();
        internal CustomLabel lblInclusive = new CustomLabel();
        internal HorizontalStackPanel spDocumentAttchment = new HorizontalStackPanel();
        internal CustomLabel lblDocumentAttchment = new CustomLabel();
        internal HorizontalStackPanel spImport = new HorizontalStackPanel();
        internal CustomLabel lblImport = new CustomLabel();
        internal HorizontalStackPanel spFillBalance = new HorizontalStackPanel();
        internal CustomLabel lblFillBalance = new CustomLabel();

        // Summary fields
        internal CustomGroupBox gbSummary = new CustomGroupBox();
        /// <summary>
        /// Charges, deductions, round-off and bill value are DecimalTextBox fields, and only the
        /// round-off type is a combo box. ConnectLayoutEvents attaches no handler to any summary
        /// control.
        /// </summary>
        internal CustomScrollViewer svSummarySalesTransaction = new CustomScrollViewer();
        internal VerticalWrapPanel wpSummary = new VerticalWrapPanel();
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

        // Serial number entry
        internal CustomGroupBox gbSerialNo = new CustomGroupBox();
        internal CustomScrollViewer svheaderSerialNo = new CustomScrollViewer();
        internal VerticalWrapPanel wpSerialNo = new VerticalWrapPanel();
        internal HorizontalStackPanel spSerialNo = new HorizontalStackPanel();
        internal CustomLabel lblSerialNo = new CustomLabel();
        /// <summary>
        /// txtSerialNo is the only text box with a keyboard handler in ConnectLayoutEvents. That
        /// handler is added through AddHandler for the bubbling KeyDown event rather than as a
        /// preview handler.
        /// </summary>
        internal CustomTextBox txtSerialNo = new CustomTextBox();
        internal HorizontalStackPanel spOR = new HorizontalStackPanel();
        /// <summary>
        /// lblor sits alone in spOR with no input control, unlike the other triples in this group.
        /// </summary>
        internal CustomLabel lblor = new CustomLabel();
        internal HorizontalStackPanel spWSProduct = new HorizontalStackPanel();
        internal CustomLabel lblWSProduct = new CustomLabel();
        /// <summary>
        /// comboWSProduct is wired for four keyboard and text events, more than any other control
        /// here: a bubbling KeyDown plus PreviewTextInput, PreviewKeyDown and PreviewKeyUp.
        /// </summary>
        internal CustomComboBox comboWSProduct = new CustomComboBox();
        internal HorizontalStackPanel spAdd = new HorizontalStackPanel();
        internal CustomLabel lblAdd = new CustomLabel();
        /// <summary>
        /// btnAdd's Click handler is the last subscription made in ConnectLayoutEvents.
        /// </summary>
        internal CustomButton btnAdd = new CustomButton();

        // Body grid
        internal CustomScrollViewer svDataGrid = new CustomScrollViewer();
        /// <summary>
        /// dgBody and dgFooter each declare 62 column fields, in the same order, so the footer
        /// column at a given position pairs with the body column at that position.
        /// </summary>
        internal CustomGrid bodyGrid = new CustomGrid();
        internal EntryDataGrid dgBody = new EntryDataGrid();
        /// <summary>
        /// Product alias, product, image, sales account and unit use template columns, and color,
        /// size and executive use combo box columns. Qty uses EntryDataGridQtyColumn, Rate and MRP
        /// use EntryDataGridRateColumn, DiscRate uses EntryDataGridDependencyPercentageColumn, Disc
        /// uses EntryDataGridAmountColumn, and the narration and line-info columns use
        /// EntryDataGridTextColumn. Every other body column uses one of the ReadOnly column types.
        /// </summary>
        internal EntryDataGridTemplateColumn dgtmpProductAlias = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgtmpProduct = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgtcImage = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcCode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcDescription = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcHSN = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcBalance = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcGroup = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcWeight = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcConsignmentNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcTBrand = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcTCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcTSubCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcBrand = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSubCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPartNo2 = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridComboBoxColumn dgComboColor = new EntryDataGridComboBoxColumn();
        internal EntryDataGridComboBoxColumn dgComboSize = new EntryDataGridComboBoxColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcRack = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcStyleNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridTemplateColumn dgSalesAcc = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPendingVNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPendingDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPendingRefBillNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPendingRefBillDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridTemplateColumn dgUnit = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcCF = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridQtyColumn dgtcQty = new EntryDataGridQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridTextColumn dgtcNarration4 = new EntryDataGridTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalWeight = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridRateColumn dgtcRate = new EntryDataGridRateColumn();
        internal EntryDataGridRateColumn dgtcMRP = new EntryDataGridRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGross = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGrossInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridDependencyPercentageColumn dgtcDiscRate = new EntryDataGridDependencyPercentageColumn();
        internal EntryDataGridAmountColumn dgtcDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcDiscInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGrossMinusDisc = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcAssVal = new EntryDataGridReadOnlyAmountColumn();
        /// <summary>
        /// STRate, EdCessRate, SHEdCessRate and CessRate use the read-only amount column type,
        /// while VATRate and CSTRate use the read-only rate type, so a change meant for every
        /// tax-rate column has to cover both types.
        /// </summary>
        internal EntryDataGridReadOnlyAmountColumn dgtcSTRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcST = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCessRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCess = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSHEdCessRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSHEdCess = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVATInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcCSTRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCST = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCessRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCess = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcNet = new EntryDataGridReadOnlyAmountColumn();
        /// <summary>
        /// Each money column with an InCC companion (Gross, Disc, VAT and Net) is immediately
        /// followed by it, and the footer repeats that adjacency.
        /// </summary>
        internal EntryDataGridReadOnlyAmountColumn dgtcNetInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridComboBoxColumn dgComboExecutive = new EntryDataGridComboBoxColumn();
        internal EntryDataGridTextColumn dgtcLineInfo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcNarration1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcNarration5 = new EntryDataGridTextColumn();

        // Footer grid
        internal EntryFooterDataGrid dgFooter = new EntryFooterDataGrid();
        /// <summary>
        /// To keep the positional pairing, a body column that is added or moved needs the same
        /// change here. Two names differ from their body partners: dgtcFtrtyRack pairs with
        /// dgtcRack and dgtcFtrGMD pairs with dgtcGrossMinusDisc.
        /// </summary>
        internal EntryDataGridTextColumn dgtcFtrProductAlias = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrProduct = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrImage = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrDescription = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrHSN = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrBalance = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrGroup = new EntryDataGridTextColumn();
        /// <summary>
        /// Footer columns use only the text, amount and rate types. Amount columns sit under the
        /// weight, quantity, gross, discount, tax-amount and net columns.
        /// </summary>
        internal EntryDataGridAmountColumn dgtcFtrWeight = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrConsignmentNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTBrand = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTSubCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrBrand = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSubCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPartNo2 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrColor = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSize = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrtyRack = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrStyleNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSalesAcc = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingVNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingDate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingRefBillNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingRefBillDate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingQty = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingBalanceQty = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrUnit = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCF = new EntryDataGridTextColumn();
        /// <summary>
        /// dgtcFtrQty and dgtcFtrQtyInBase are declared as amount columns, while their body
        /// partners are quantity columns.
        /// </summary>
        internal EntryDataGridAmountColumn dgtcFtrQty = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrQtyInBase = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration4 = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrTotalWeight = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrRate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrMRP = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrGross = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrGrossInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrDiscRate = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrDiscInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrGMD = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrAssVal = new EntryDataGridTextColumn();
        /// <summary>
        /// Rate columns sit under five of the six tax-rate body columns, and dgtcFtrVATRate is the
        /// exception, declared as a text column.
        /// </summary>
        internal EntryDataGridRateColumn dgtcFtrSTRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrST = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrEdCessRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrEdCess = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrSHEdCessRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrSHEdCess = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrVATRate = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrVAT = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrVATInCC = new EntryDataGridAmountColumn();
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

        // Column markers
        internal WrapPanel wpCustomRunBinding = new WrapPanel();
        /// <summary>
        /// Each of the 21 star labels is named after a body-grid column. starGMD uses the footer's
        /// short name for GrossMinusDisc, and no star label exists for Qty or the read-only code,
        /// description and tax-amount columns apart from VAT and CST.
        /// </summary>
        internal Label starProductAlias = new Label();
        internal Label starColor = new Label();
        internal Label starSize = new Label();
        internal Label starNarration4 = new Label();
        internal Label starMRP = new Label();
        internal Label starRate = new Label();
        internal Label starGross = new Label();
        internal Label starDiscRate = new Label();
        internal Label starDisc = new Label();
        internal Label starGMD = new Label();
        internal Label starAssVal = new Label();
        internal Label starVATRate = new Label();
        internal Label starVAT = new Label();
        internal Label starCSTRate = new Label();
        internal Label starCST = new Label();
        internal Label starNet = new Label();
        internal Label starExecutive = new Label();
        internal Label starLineInfo = new Label();
        internal Label starNarration1 = new Label();
        internal Label starSalesAcc = new Label();
        internal Label starNarration5 = new Label();

        /// <summary>
        /// Every subscription uses += or AddHandler, so each call adds another subscription.
        /// Calling this twice makes each handler run twice per event, so it belongs once per
        /// instance. All controls come from field initializers, so none is null here whenever it is
        /// called.
        /// </summary>
        private void ConnectLayoutEvents()
        {
            // Button Click is raised for a mouse press and release over the button and also for
            // keyboard activation, so these handlers cover both kinds of input.
            btnChargesDeductions.Click += btnChargesDeductions_Click;
            btnDocumentAttchment.Click += btnDocumentAttchment_Click;
            // Checked and Unchecked are also raised when IsChecked is set from code, so assigning
            // chbxImport.IsChecked or chbxFillBalance.IsChecked runs these handlers just as a
            // click would. A change to null raises Indeterminate, which is not wired, so neither
            // handler runs in that case.
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF.Click += btnGSF_Click;
            btnBrowse.Click += btnBrowse_Click;
            chbxFillBalance.Checked += chbxFillBalance_Checked;
            chbxFillBalance.Unchecked += chbxFillBalance_Unchecked;

            // PreviewTextInput tunnels before the typed character reaches the combo's editable
            // text, so a handler that sets e.Handled keeps the character out. PreviewKeyDown also
            // sees keys that produce no text, such as Enter, Tab or the arrow keys.
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;

            comboPartyAlias.PreviewTextInput += comboPartyAlias_PreviewTextInput;
            comboPartyAlias.PreviewKeyDown += comboPartyAlias_PreviewKeyDown;

            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            // For a single keystroke, PreviewKeyUp runs after the key-down and text-input
            // handlers. Only comboParty, comboContraAccount and comboWSProduct receive it.
            comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;

            btnPendingDeliveries.Click += btnPendingDeliveries_Click;

            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            comboContraAccount.PreviewKeyUp += comboContraAccount_PreviewKeyUp;

            btnCopyFill.Click += btnCopyFill_Click;

            // The two-argument AddHandler registers with handledEventsToo false. The handler is
            // therefore skipped for any key the text box or an earlier handler already marked
            // handled; passing true as a third argument would deliver those keys too.
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtSerialNo_KeyDown));

            // PreviewKeyDown tunnels before KeyDown bubbles, so comboWSProduct_PreviewKeyDown runs
            // first, and if it sets e.Handled to true, comboWSProduct_KeyDown is not called for
            // that key.
            comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSProduct_KeyDown));
            comboWSProduct.PreviewTextInput += comboWSProduct_PreviewTextInput;
            comboWSProduct.PreviewKeyDown += comboWSProduct_PreviewKeyDown;
            comboWSProduct.PreviewKeyUp += comboWSProduct_PreviewKeyUp;

            // Each event of each control here gets exactly one handler, so the order of these
            // subscriptions makes no difference to which handler runs first.
            btnAdd.Click += btnAdd_Click;
        }
    }
}
