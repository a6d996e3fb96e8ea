/*
 * Builds a user control entirely in code. Every child control is a field created by its own
 * initializer, so all of them exist before any constructor body runs. InitializeComponent then
 * makes mainGridPanel the control's content and subscribes handler methods to button clicks,
 * checkbox changes and keyboard events. The fields form five groups: header inputs, a body data
 * grid with a footer grid of matching columns, an item entry area split into editable and
 * non-editable panels, a totals summary and a row of action buttons. Most header inputs send their
 * key events to the one dpDate_KeyDown handler.
 */
using GarlaRex.ControlFactory;
using System.Windows;
using System.Windows.Input;
using CheckBox = System.Windows.Controls.CheckBox;
using Label = System.Windows.Controls.Label;
using RowDefinition = System.Windows.Controls.RowDefinition;
using UserControl = System.Windows.Controls.UserControl;
using WrapPanel = System.Windows.Controls.WrapPanel;

namespace RalbeFen
{
    public partial class SMPurchaseVouchersUC : UserControl
    {
        #region Layout
        /// <summary>
        /// Root element of the control. InitializeComponent assigns it to Content, which replaces
        /// whatever content the control held before, so it is the top of everything this control
        /// shows.
        /// </summary>
        internal CustomGrid mainGridPanel = new CustomGrid();
        /// <summary>
        /// Created with no settings here. A RowDefinition whose Height is never set defaults to one
        /// star, so it shares the grid's leftover space equally with the other star rows, body,
        /// Calculation and summary.
        /// </summary>
        internal RowDefinition hrd = new RowDefinition();
        /// <summary>
        /// A WrapPanel left at its default orientation places its children left to right and starts
        /// a new line when the width runs out.
        /// </summary>
        internal WrapPanel wpVoucherDisplay = new WrapPanel();
        /// <summary>
        /// Through the aliases in the using directives, Label, CheckBox, RowDefinition, WrapPanel
        /// and UserControl in this file name the WPF types, unlike the CustomLabel fields from the
        /// control factory namespace.
        /// </summary>
        internal Label lblEmpty = new Label();
        /// <summary>
        /// InitializeComponent subscribes both Checked and Unchecked, so each handler sees one
        /// direction of the toggle. If IsChecked is set to null, WPF raises Indeterminate instead,
        /// and neither handler receives that.
        /// </summary>
        internal CheckBox chbxImport = new CheckBox();
        /// <summary>
        /// InitializeComponent attaches no handler to this checkbox. Unlike chbxImport, changing it
        /// runs nothing by itself; its value matters only where other code reads IsChecked.
        /// </summary>
        internal CheckBox chbxInclusive = new CheckBox();
        /// <summary>
        /// Six buttons, btnGSF through btnRestore, each get one Click subscription in
        /// InitializeComponent. btnIC is wired to the handler named btnIMC_Click, so look for that
        /// name when tracing it.
        /// </summary>
        internal CustomButton btnGSF = new CustomButton();
        internal CustomButton btnBrowse = new CustomButton();
        internal CustomButton btnRefresh = new CustomButton();
        internal CustomButton btnBarcode = new CustomButton();
        internal CustomButton btnIC = new CustomButton();
        internal CustomButton btnRestore = new CustomButton();
        /// <summary>
        /// Grid for the header area. It is a separate CustomGrid from mainGridPanel and bodyGrid.
        /// </summary>
        internal CustomGrid headerGrid = new CustomGrid();
        internal RowDefinition body = new RowDefinition();
        internal RowDefinition Calculation = new RowDefinition();
        internal RowDefinition summary = new RowDefinition();
        internal CustomGroupBox gbPurchase = new CustomGroupBox();
        internal CustomScrollViewer svHeader = new CustomScrollViewer();
        internal VerticalWrapPanel wpHeader = new VerticalWrapPanel();
        /// <summary>
        /// Each header entry is a triple: a HorizontalStackPanel, a caption CustomLabel and an
        /// input control. The sp and lbl prefixes follow that triple through the header fields down
        /// to spRestore.
        /// </summary>
        internal HorizontalStackPanel spDate = new HorizontalStackPanel();
        internal CustomLabel lblDate = new CustomLabel();
        /// <summary>
        /// InitializeComponent gives this picker no handler of its own. dpDate_KeyDown, despite its
        /// name, is the key handler shared by comboCurrency, comboTaxClass, comboExecutive,
        /// comboVoucherType, comboAgent, comboTransporter, txtRefBillNo and dpRefBillDate.
        /// </summary>
        internal HeaderDatePicker dpDate = new HeaderDatePicker();
        internal HorizontalStackPanel spBranch = new HorizontalStackPanel();
        internal CustomLabel lblBranch = new CustomLabel();
        /// <summary>
        /// Uses PreviewTextInput and PreviewKeyDown, both tunnelling events. Their handlers run
        /// before the combo box processes the key or the typed text, so they can set e.Handled to
        /// stop the default behaviour, for example the built-in selection change.
        /// </summary>
        internal CustomComboBox comboBranch = new CustomComboBox();
        internal HorizontalStackPanel spCurrency = new HorizontalStackPanel();
        internal CustomLabel lblCurrency = new CustomLabel();
        /// <summary>
        /// Attached with the two-argument AddHandler for the bubbling KeyDown event. That form does
        /// not receive events that were already handled, so any key the combo box itself marks
        /// handled never reaches dpDate_KeyDown.
        /// </summary>
        internal CustomComboBox comboCurrency = new CustomComboBox();
        internal HorizontalStackPanel spLocation = new HorizontalStackPanel();
        internal CustomLabel lblLocation = new CustomLabel();
        internal CustomComboBox comboLocation = new CustomComboBox();
        internal HorizontalStackPanel spStorageBin = new HorizontalStackPanel();
        internal CustomLabel lblStorageBin = new CustomLabel();
        internal CustomComboBox comboStorageBin = new CustomComboBox();
        internal HorizontalStackPanel spParty = new HorizontalStackPanel();
        internal CustomLabel lblParty = new CustomLabel();
        /// <summary>
        /// A CustomPartyComboBox rather than a CustomComboBox. It is wired like comboBranch, with
        /// its own PreviewTextInput and PreviewKeyDown handlers running before the control's own
        /// processing.
        /// </summary>
        internal CustomPartyComboBox comboParty = new CustomPartyComboBox();
        internal HorizontalStackPanel spContraAccount = new HorizontalStackPanel();
        internal CustomLabel lblContraAccount = new CustomLabel();
        /// <summary>
        /// Same preview wiring as comboBranch and comboParty, but with handlers specific to this
        /// combo box, so typed text and keys are seen before selection logic runs.
        /// </summary>
        internal CustomComboBox comboContraAccount = new CustomComboBox();
        internal HorizontalStackPanel spTaxClass = new HorizontalStackPanel();
        internal CustomLabel lblTaxClass = new CustomLabel();
        /// <summary>
        /// Routed to the shared dpDate_KeyDown through bubbling KeyDown, with the same limit as
        /// comboCurrency: keys already handled inside the combo box are not delivered.
        /// </summary>
        internal CustomComboBox comboTaxClass = new CustomComboBox();
        internal HorizontalStackPanel spCopyVNo = new HorizontalStackPanel();
        internal CustomLabel lblCopyVNo = new CustomLabel();
        /// <summary>
        /// The input here is a TextBoxInStakePanel, not a CustomTextBox. InitializeComponent
        /// attaches no key handler to it; only btnFill beside it has a Click subscription.
        /// </summary>
        internal TextBoxInStakePanel txtCopyVNo = new TextBoxInStakePanel();
        /// <summary>
        /// Clicking runs btnFill_Click. Nothing in this method ties that click to the content of
        /// txtCopyVNo.
        /// </summary>
        internal CustomButton btnFill = new CustomButton();
        internal HorizontalStackPanel spExecutive = new HorizontalStackPanel();
        internal CustomLabel lblExecutive = new CustomLabel();
        /// <summary>
        /// This combo box and the three after it, comboVoucherType, comboAgent and
        /// comboTransporter, all use the shared bubbling KeyDown route into dpDate_KeyDown.
        /// </summary>
        internal CustomComboBox comboExecutive = new CustomComboBox();
        internal HorizontalStackPanel spVoucherType = new HorizontalStackPanel();
        internal CustomLabel lblVoucherType = new CustomLabel();
        internal CustomComboBox comboVoucherType = new CustomComboBox();
        internal HorizontalStackPanel spAgent = new HorizontalStackPanel();
        internal CustomLabel lblAgent = new CustomLabel();
        internal CustomComboBox comboAgent = new CustomComboBox();
        internal HorizontalStackPanel spTransporter = new HorizontalStackPanel();
        internal CustomLabel lblTransporter = new CustomLabel();
        internal CustomComboBox comboTransporter = new CustomComboBox();
        internal HorizontalStackPanel spRefBillNo = new HorizontalStackPanel();
        internal CustomLabel lblRefBillNo = new CustomLabel();
        /// <summary>
        /// Also routed into dpDate_KeyDown through bubbling KeyDown without handledEventsToo, so
        /// any key the text box marks handled while editing does not reach the handler.
        /// </summary>
        internal CustomTextBox txtRefBillNo = new CustomTextBox();
        internal HorizontalStackPanel spRefBillDate = new HorizontalStackPanel();
        internal CustomLabel lblRefBillDate = new CustomLabel();
        /// <summary>
        /// Unlike the other header inputs, this one is attached to the tunnelling
        /// PreviewKeyUpEvent. dpDate_KeyDown therefore runs on key release, and before the picker's
        /// inner parts handle it, with a KeyEventArgs describing the released key.
        /// </summary>
        internal TransDatePicker dpRefBillDate = new TransDatePicker();
        /// <summary>
        /// Caption panels for the checkboxes and buttons declared at the top: inclusive, import,
        /// refresh, barcode, IC and restore. Each has only a stack panel and a label field here.
        /// </summary>
        internal HorizontalStackPanel spInclusive = new HorizontalStackPanel();
        internal CustomLabel lblInclusive = new CustomLabel();
        internal HorizontalStackPanel spImport = new HorizontalStackPanel();
        internal CustomLabel lblImport = new CustomLabel();
        internal HorizontalStackPanel spRefresh = new HorizontalStackPanel();
        internal CustomLabel lblRefresh = new CustomLabel();
        internal HorizontalStackPanel spBarcode = new HorizontalStackPanel();
        internal CustomLabel lblBarcode = new CustomLabel();
        internal HorizontalStackPanel spIC = new HorizontalStackPanel();
        internal CustomLabel lblIC = new CustomLabel();
        internal HorizontalStackPanel spRestore = new HorizontalStackPanel();
        internal CustomLabel lblRestore = new CustomLabel();
        /// <summary>
        /// Scroll viewer and grid for the item grid area. dgBody below is the grid that holds one
        /// row per entered item.
        /// </summary>
        internal CustomScrollViewer svDataGrid = new CustomScrollViewer();
        internal CustomGrid bodyGrid = new CustomGrid();
        /// <summary>
        /// Body grid with 34 columns, dgtcProduct through dgtcRemarks. Most use read-only column
        /// types. The exceptions are dgtcENCode, a plain editable text column, two template columns
        /// and one checkbox column.
        /// </summary>
        internal EntryDataGrid dgBody = new EntryDataGrid();
        internal EntryDataGridReadOnlyTextColumn dgtcProduct = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcHSN = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSKUcode = new EntryDataGridReadOnlyTextColumn();
        /// <summary>
        /// The only EntryDataGridTextColumn among the body columns, and the only plain editable
        /// text column in dgBody. The footer grid uses that same type for its product column,
        /// dgtcftrProduct.
        /// </summary>
        internal EntryDataGridTextColumn dgtcENCode = new EntryDataGridTextColumn();
        /// <summary>
        /// Template column, so its cells are drawn by a cell template rather than a bound text
        /// column. dgPurchaseAcc is the other template column in the body.
        /// </summary>
        internal EntryDataGridTemplateColumn dgtcPLUCode = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcUOM = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridTemplateColumn dgPurchaseAcc = new EntryDataGridTemplateColumn();
        /// <summary>
        /// dgtcExpiryDate1 and dgtcExpiryDate are two separate columns, and the footer keeps both
        /// as dgtcftrExpiryDate1 and dgtcftrExpiryDate.
        /// </summary>
        internal EntryDataGridReadOnlyTextColumn dgtcExpiryDate1 = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcExpiryDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcRecdQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcFreeQty = new EntryDataGridReadOnlyQtyColumn();
        /// <summary>
        /// Checkbox column in the body. Its footer counterpart, dgtcftrIsItemPrice, is a text
        /// column, so the footer cell under it shows text rather than a checkbox.
        /// </summary>
        internal EntryDataGridCheckBoxColumn dgckbIsItemPrice = new EntryDataGridCheckBoxColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcBasicCost = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCostPrice = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcMRP = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcMarginPercentage = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSalesDiscount = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSalePrice = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcWSPrice = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCPValue = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcDisc1per = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcDisc2per = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCDper = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCashDisc = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSTPer = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSTValue = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVATPer = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVATValue = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCSTPer = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCSTValue = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCessPer = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCessValue = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcRemarks = new EntryDataGridReadOnlyTextColumn();
        /// <summary>
        /// Footer grid whose 34 columns, dgtcftrProduct through dgtcftrRemarks, are declared in the
        /// same order as the 34 body columns, one for one. A column added to dgBody needs a
        /// counterpart at the same position here to keep the pairs aligned.
        /// </summary>
        internal EntryFooterDataGrid dgFooter = new EntryFooterDataGrid();
        /// <summary>
        /// Footer columns use the editable counterparts of the body types: text for text and
        /// template columns, EntryDataGridQtyColumn for read-only quantity columns, and
        /// EntryDataGridAmountColumn for read-only amount columns.
        /// </summary>
        internal EntryDataGridTextColumn dgtcftrProduct = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrHSN = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcftrSKUcode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcftrENcode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcftrPLUcode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcftrUOM = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtmpFtrPurchaseAcc = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcftrExpiryDate1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcftrExpiryDate = new EntryDataGridTextColumn();
        internal EntryDataGridQtyColumn dgtcftrRecdQty = new EntryDataGridQtyColumn();
        internal EntryDataGridQtyColumn dgtcftrFreeQty = new EntryDataGridQtyColumn();
        internal EntryDataGridTextColumn dgtcftrIsItemPrice = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrBasicCost = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrCostPrice = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrMRP = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrMarginPercentage = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrSalesDiscount = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrSalePrice = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrWSPrice = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrCPValue = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrDisc1per = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrDisc2per = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrCDper = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrCashDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrSTPer = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrSTValue = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrVATPer = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrVATValue = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrCSTPer = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrCSTValue = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrCessPer = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrCessValue = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrNet = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcftrRemarks = new EntryDataGridTextColumn();
        /// <summary>
        /// A second WPF WrapPanel, separate from wpVoucherDisplay. starENCode, a WPF Label, follows
        /// it.
        /// </summary>
        internal WrapPanel wpCustomRunBinding = new WrapPanel();
        /// <summary>
        /// Uses the WPF Label through the alias, like lblEmpty, and not the CustomLabel used for
        /// captions.
        /// </summary>
        internal Label starENCode = new Label();
        /// <summary>
        /// Group box, scroll viewer and vertical wrap panel for the item calculation area. That
        /// area is divided into wpEditable and wpNonEditable.
        /// </summary>
        internal CustomGroupBox gbcalculation = new CustomGroupBox();
        internal CustomScrollViewer svSummarySalesTransaction = new CustomScrollViewer();
        internal VerticalWrapPanel wpCalculation = new VerticalWrapPanel();
        /// <summary>
        /// Holds the item entry inputs. Unlike the header, each entry here is a VerticalStackPanel,
        /// so the pattern is a caption label above its input.
        /// </summary>
        internal VerticalWrapPanel wpEditable = new VerticalWrapPanel();
        internal VerticalStackPanel spSKUPLUEANCode = new VerticalStackPanel();
        internal CustomLabel lblSKUPLUEANCode = new CustomLabel();
        /// <summary>
        /// Wired with AddHandler for the tunnelling PreviewKeyDownEvent. txtBarcode_PreviewKeyDown
        /// runs before the text box processes the key, so it can act on a key such as Enter before
        /// the text box does anything with it.
        /// </summary>
        internal CustomTextBox txtSKUPLUEANCode = new CustomTextBox();
        internal VerticalStackPanel spShortDesc = new VerticalStackPanel();
        internal CustomLabel lblShortDesc = new CustomLabel();
        /// <summary>
        /// Three preview handlers are attached. For one typed character the order is PreviewKeyDown
        /// when the key is pressed, then PreviewTextInput with the character before it reaches the
        /// text, then PreviewKeyUp when the key is released.
        /// </summary>
        internal CustomComboBox comboShortDesc = new CustomComboBox();
        internal VerticalStackPanel spLongDesc = new VerticalStackPanel();
        internal CustomLabel lblLongDesc = new CustomLabel();
        /// <summary>
        /// Attached to the tunnelling PreviewKeyDownEvent like txtSKUPLUEANCode, so
        /// txtLongDesc_PreviewKeyDown sees each key before the text box does.
        /// </summary>
        internal CustomTextBox txtLongDesc = new CustomTextBox();
        internal VerticalStackPanel spPLUCode = new VerticalStackPanel();
        internal CustomLabel lblPLUCode = new CustomLabel();
        /// <summary>
        /// PreviewTextInput runs for each text composition before the characters are inserted, and
        /// setting e.Handled rejects them. Text pasted through the paste command does not raise
        /// TextInput, so a paste does not pass through this handler.
        /// </summary>
        internal CustomTextBox txtPLUCode = new CustomTextBox();
        internal VerticalStackPanel spEANCode = new VerticalStackPanel();
        internal CustomLabel lblEANCode = new CustomLabel();
        internal CustomTextBox txtEANCode = new CustomTextBox();
        internal VerticalStackPanel spExpiryDate = new VerticalStackPanel();
        internal CustomLabel lblExpiryDate = new CustomLabel();
        /// <summary>
        /// InitializeComponent wires nothing on this picker, comboMonth or comboYear, so changing
        /// them runs none of this file's handlers.
        /// </summary>
        internal TransDefaultDatePicker dpExpiryDate = new TransDefaultDatePicker();
        internal VerticalStackPanel spMonth = new VerticalStackPanel();
        internal CustomLabel lblMonth = new CustomLabel();
        internal CustomComboBox comboMonth = new CustomComboBox();
        internal VerticalStackPanel spYear = new VerticalStackPanel();
        internal CustomLabel lblYear = new CustomLabel();
        internal CustomComboBox comboYear = new CustomComboBox();
        internal VerticalStackPanel spBasicCost = new VerticalStackPanel();
        internal CustomLabel lblBasicCost = new CustomLabel();
        /// <summary>
        /// DecimalTextBox is used for prices, quantities and most percentages in the entry area,
        /// including Disc1, Disc2 and CD percentage.
        /// </summary>
        internal DecimalTextBox txtBasicCost = new DecimalTextBox();
        internal VerticalStackPanel spMRP = new VerticalStackPanel();
        internal CustomLabel lblMRP = new CustomLabel();
        internal DecimalTextBox txtMRP = new DecimalTextBox();
        internal VerticalStackPanel spMarginPercentage = new VerticalStackPanel();
        internal CustomLabel lblMarginPercentage = new CustomLabel();
        internal DecimalTextBox txtMarginPercentage = new DecimalTextBox();
        internal VerticalStackPanel spSalePrice = new VerticalStackPanel();
        internal CustomLabel lblSalePrice = new CustomLabel();
        internal DecimalTextBox txtSalePrice = new DecimalTextBox();
        internal VerticalStackPanel spWSPrice = new VerticalStackPanel();
        internal CustomLabel lblWSPrice = new CustomLabel();
        internal DecimalTextBox txtWSPrice = new DecimalTextBox();
        internal VerticalStackPanel spRecdQty = new VerticalStackPanel();
        internal CustomLabel lblRecdQty = new CustomLabel();
        internal DecimalTextBox txtRecdQty = new DecimalTextBox();
        internal VerticalStackPanel spFreeQty = new VerticalStackPanel();
        internal CustomLabel lblFreeQty = new CustomLabel();
        internal DecimalTextBox txtFreeQty = new DecimalTextBox();
        internal VerticalStackPanel spSalesDiscount = new VerticalStackPanel();
        internal CustomLabel lblSalesDiscount = new CustomLabel();
        /// <summary>
        /// The only PercentageTextBox among the entry fields. The other discount percentages,
        /// txtDisc1Percentage, txtDisc2Percentage and txtCDPercentage, are DecimalTextBox.
        /// </summary>
        internal PercentageTextBox txtSalesDiscount = new PercentageTextBox();
        internal VerticalStackPanel spDisc1Percentage = new VerticalStackPanel();
        internal CustomLabel lblDisc1Percentage = new CustomLabel();
        internal DecimalTextBox txtDisc1Percentage = new DecimalTextBox();
        internal VerticalStackPanel spDisc2Percentage = new VerticalStackPanel();
        internal CustomLabel lblDisc2Percentage = new CustomLabel();
        internal DecimalTextBox txtDisc2Percentage = new DecimalTextBox();
        internal VerticalStackPanel spCDPercentage = new VerticalStackPanel();
        internal CustomLabel lblCDPercentage = new CustomLabel();
        internal DecimalTextBox txtCDPercentage = new DecimalTextBox();
        internal VerticalStackPanel spCashDisc = new VerticalStackPanel();
        internal CustomLabel lblCashDisc = new CustomLabel();
        internal DecimalTextBox txtCashDisc = new DecimalTextBox();
        internal VerticalStackPanel spRemarks = new VerticalStackPanel();
        internal CustomLabel lblRemarks = new CustomLabel();
        internal CustomTextBox txtRemarks = new CustomTextBox();
        internal VerticalStackPanel spReCalculate = new VerticalStackPanel();
        internal CustomLabel lblReCalculate = new CustomLabel();
        /// <summary>
        /// Its Click runs btnReCalculate_Click. Changing the decimal fields above starts no
        /// handler, so a recalculation happens through this button and not from edits alone.
        /// </summary>
        internal CustomButton btnReCalculate = new CustomButton();
        internal VerticalStackPanel spAdd = new VerticalStackPanel();
        internal CustomLabel lblAdd = new CustomLabel();
        /// <summary>
        /// Its Click runs btnAdd_Click. No entry field has a handler that adds an item by itself.
        /// </summary>
        internal CustomButton btnAdd = new CustomButton();
        /// <summary>
        /// Second half of the item entry area, with the same label-above-input VerticalStackPanel
        /// pattern as wpEditable. None of its inputs gets a handler in InitializeComponent.
        /// </summary>
        internal VerticalWrapPanel wpNonEditable = new VerticalWrapPanel();
        internal VerticalStackPanel spProduct = new VerticalStackPanel();
        internal CustomLabel lblProduct = new CustomLabel();
        internal CustomTextBox txtProduct = new CustomTextBox();
        internal VerticalStackPanel spBarcodes = new VerticalStackPanel();
        internal CustomLabel lblBarcodes = new CustomLabel();
        internal CustomTextBox txtBarcodes = new CustomTextBox();
        internal VerticalStackPanel spHSN = new VerticalStackPanel();
        internal CustomLabel lblHSN = new CustomLabel();
        internal CustomTextBox txthsn = new CustomTextBox();
        internal VerticalStackPanel spAvailQty = new VerticalStackPanel();
        internal CustomLabel lblAvailQty = new CustomLabel();
        internal DecimalTextBox txtAvailQty = new DecimalTextBox();
        internal VerticalStackPanel spCostPrice = new VerticalStackPanel();
        internal CustomLabel lblCostPrice = new CustomLabel();
        internal DecimalTextBox txtCostPrice = new DecimalTextBox();
        internal VerticalStackPanel spCPPerQty = new VerticalStackPanel();
        internal CustomLabel lblCPPerQty = new CustomLabel();
        internal DecimalTextBox txtCPPerQty = new DecimalTextBox();
        internal VerticalStackPanel spCPValue = new VerticalStackPanel();
        internal CustomLabel lblCPValue = new CustomLabel();
        internal DecimalTextBox txtCPValue = new DecimalTextBox();
        internal VerticalStackPanel spSTRate = new VerticalStackPanel();
        /// <summary>
        /// The caption for txtSTRate is named lblSRate, not lblSTRate, so search for that name when
        /// changing it.
        /// </summary>
        internal CustomLabel lblSRate = new CustomLabel();
        internal DecimalTextBox txtSTRate = new DecimalTextBox();
        internal VerticalStackPanel spST = new VerticalStackPanel();
        internal CustomLabel lblST = new CustomLabel();
        internal DecimalTextBox txtST = new DecimalTextBox();
        internal VerticalStackPanel spVATRate = new VerticalStackPanel();
        internal CustomLabel lblVATRate = new CustomLabel();
        internal DecimalTextBox txtVATRate = new DecimalTextBox();
        internal VerticalStackPanel spVAT = new VerticalStackPanel();
        internal CustomLabel lblVAT = new CustomLabel();
        internal DecimalTextBox txtVAT = new DecimalTextBox();
        internal VerticalStackPanel spCSTRate = new VerticalStackPanel();
        internal CustomLabel lblCSTRate = new CustomLabel();
        internal DecimalTextBox txtCSTRate = new DecimalTextBox();
        internal VerticalStackPanel spCST = new VerticalStackPanel();
        internal CustomLabel lblCST = new CustomLabel();
        internal DecimalTextBox txtCST = new DecimalTextBox();
        internal VerticalStackPanel spCessRate = new VerticalStackPanel();
        internal CustomLabel lblCessRate = new CustomLabel();
        internal DecimalTextBox txtCessRate = new DecimalTextBox();
        internal VerticalStackPanel spCess = new VerticalStackPanel();
        internal CustomLabel lblCess = new CustomLabel();
        internal DecimalTextBox txtCess = new DecimalTextBox();
        internal VerticalStackPanel spNet = new VerticalStackPanel();
        internal CustomLabel lblNet = new CustomLabel();
        internal DecimalTextBox txtNet = new DecimalTextBox();
        /// <summary>
        /// Group box, scroll viewer and vertical wrap panel for the summary. Every value field in
        /// it is a DecimalTextBox with no handler.
        /// </summary>
        internal CustomGroupBox gbfooter = new CustomGroupBox();
        internal CustomScrollViewer svSummary = new CustomScrollViewer();
        internal VerticalWrapPanel wpSummary = new VerticalWrapPanel();
        /// <summary>
        /// The summary panels for total rows and total quantity carry an extra t prefix:
        /// sptTotalRows, lbltTotalRows, txttTotalRows.
        /// </summary>
        internal HorizontalStackPanel sptTotalRows = new HorizontalStackPanel();
        internal CustomLabel lbltTotalRows = new CustomLabel();
        /// <summary>
        /// A row count shown in a DecimalTextBox, the same type as the monetary totals below it.
        /// </summary>
        internal DecimalTextBox txttTotalRows = new DecimalTextBox();
        internal HorizontalStackPanel sptTotalQty = new HorizontalStackPanel();
        internal CustomLabel lbltTotalQty = new CustomLabel();
        internal DecimalTextBox txttTotalQty = new DecimalTextBox();
        internal HorizontalStackPanel sptCurrentRow = new HorizontalStackPanel();
        internal CustomLabel lblCurrentRow = new CustomLabel();
        internal DecimalTextBox txtCurrentRow = new DecimalTextBox();
        internal HorizontalStackPanel spSTotalBeforeVAT = new HorizontalStackPanel();
        internal CustomLabel lblSTotalBeforeVAT = new CustomLabel();
        internal DecimalTextBox txtSTotalBeforeVAT = new DecimalTextBox();
        internal HorizontalStackPanel spCashDiscount = new HorizontalStackPanel();
        internal CustomLabel lblCashDiscount = new CustomLabel();
        internal DecimalTextBox txtCashDiscount = new DecimalTextBox();
        internal HorizontalStackPanel spFixedDiscount = new HorizontalStackPanel();
        internal CustomLabel lblFixedDiscount = new CustomLabel();
        internal DecimalTextBox txtFixedDiscount = new DecimalTextBox();
        internal HorizontalStackPanel spDiscValue = new HorizontalStackPanel();
        internal CustomLabel lblDiscValue = new CustomLabel();
        internal DecimalTextBox txtDiscValue = new DecimalTextBox();
        internal HorizontalStackPanel spSTInValue = new HorizontalStackPanel();
        internal CustomLabel lblSTInValue = new CustomLabel();
        internal DecimalTextBox txtSTInValue = new DecimalTextBox();
        internal HorizontalStackPanel spVATInValue = new HorizontalStackPanel();
        internal CustomLabel lblVATInValue = new CustomLabel();
        internal DecimalTextBox txtVATInValue = new DecimalTextBox();
        internal HorizontalStackPanel spCSTInValue = new HorizontalStackPanel();
        internal CustomLabel lblCSTInValue = new CustomLabel();
        internal DecimalTextBox txtCSTInValue = new DecimalTextBox();
        internal HorizontalStackPanel spCessInValue = new HorizontalStackPanel();
        internal CustomLabel lblCessInValue = new CustomLabel();
        internal DecimalTextBox txtCessInValue = new DecimalTextBox();
        internal HorizontalStackPanel spCharges = new HorizontalStackPanel();
        internal CustomLabel lblCharges = new CustomLabel();
        internal DecimalTextBox txtCharges = new DecimalTextBox();
        internal HorizontalStackPanel spDeductions = new HorizontalStackPanel();
        internal CustomLabel lblDeductions = new CustomLabel();
        internal DecimalTextBox txtDeductions = new DecimalTextBox();
        internal HorizontalStackPanel spBillDiscRate = new HorizontalStackPanel();
        internal CustomLabel lblBillDiscRate = new CustomLabel();
        internal DecimalTextBox txtBillDiscRate = new DecimalTextBox();
        internal HorizontalStackPanel spBillDisc = new HorizontalStackPanel();
        internal CustomLabel lblBillDisc = new CustomLabel();
        internal DecimalTextBox txtBillDisc = new DecimalTextBox();
        internal HorizontalStackPanel spRoundoff = new HorizontalStackPanel();
        internal CustomLabel lblRoundoff = new CustomLabel();
        internal DecimalTextBox txtRoundoff = new DecimalTextBox();
        internal HorizontalStackPanel spBillValue = new HorizontalStackPanel();
        internal CustomLabel lblBillValue = new CustomLabel();
        internal DecimalTextBox txtBillValue = new DecimalTextBox();
        /// <summary>
        /// Grid, group box and scroll viewer holding the action buttons, laid out in a
        /// HorizontalWrapPanel rather than the vertical wrap panels used elsewhere.
        /// </summary>
        internal CustomGrid buttonsGrid = new CustomGrid();
        internal CustomGroupBox gbButtons = new CustomGroupBox();
        internal CustomScrollViewer svButtons = new CustomScrollViewer();
        internal HorizontalWrapPanel wpButtons = new HorizontalWrapPanel();
        /// <summary>
        /// From spDeleteRow to spNew, each action has a stack panel, a caption label and a button,
        /// and each button gets its own Click handler.
        /// </summary>
        internal HorizontalStackPanel spDeleteRow = new HorizontalStackPanel();
        internal CustomLabel lblDeleteRow = new CustomLabel();
        internal CustomButton btnDeleteRow = new CustomButton();
        internal HorizontalStackPanel spDeleteAllRows = new HorizontalStackPanel();
        internal CustomLabel lblDeleteAllRows = new CustomLabel();
        internal CustomButton btnDeleteAllRows = new CustomButton();
        internal HorizontalStackPanel spRemoveZeroQty = new HorizontalStackPanel();
        internal CustomLabel lblRemoveZeroQty = new CustomLabel();
        internal CustomButton btnRemoveZeroQty = new CustomButton();
        internal HorizontalStackPanel spModifyRow = new HorizontalStackPanel();
        internal CustomLabel lblModifyRow = new CustomLabel();
        internal CustomButton btnModifyRow = new CustomButton();
        internal HorizontalStackPanel spChargesAndDeductions = new HorizontalStackPanel();
        internal CustomLabel lblChargesAndDeductions = new CustomLabel();
        internal CustomButton btnChargesAndDeductions = new CustomButton();
        internal HorizontalStackPanel spNew = new HorizontalStackPanel();
        internal CustomLabel lblNew = new CustomLabel();
        internal CustomButton btnNew = new CustomButton();
        /// <summary>
        /// From spSave to spDelete, each panel has only a button, with no CustomLabel field. Every
        /// one of these buttons still gets its own Click subscription.
        /// </summary>
        internal HorizontalStackPanel spSave = new HorizontalStackPanel();
        internal CustomButton btnSave = new CustomButton();
        internal HorizontalStackPanel spEditTransaction = new HorizontalStackPanel();
        internal CustomButton btnEditTransaction = new CustomButton();
        internal HorizontalStackPanel spPrintDesign = new HorizontalStackPanel();
        internal CustomButton btnPrintDesign = new CustomButton();
        internal HorizontalStackPanel spPrint = new HorizontalStackPanel();
        internal CustomButton btnPrint = new CustomButton();
        internal HorizontalStackPanel spRePrint = new HorizontalStackPanel();
        internal CustomButton btnRePrint = new CustomButton();
        internal HorizontalStackPanel spConfiguration = new HorizontalStackPanel();
        internal CustomButton btnConfiguration = new CustomButton();
        internal HorizontalStackPanel spDelete = new HorizontalStackPanel();
        internal CustomButton btnDelete = new CustomButton();

        /// <summary>
        /// Sets Content, then subscribes every handler. It does not run on its own, and before it
        /// is called no click or key reaches these handlers. Each call adds the subscriptions
        /// again: running it twice means one click on btnSave runs btnSave_Click twice, so call it
        /// once per instance. Because all controls are field initializers, they exist before this
        /// method runs.
        /// </summary>
        void InitializeComponent()
        {
            Content = mainGridPanel;

            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF.Click += btnGSF_Click;
            btnBrowse.Click += btnBrowse_Click;
            btnRefresh.Click += btnRefresh_Click;
            btnBarcode.Click += btnBarcode_Click;
            btnIC.Click += btnIMC_Click;
            btnRestore.Click += btnRestore_Click;

            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            comboCurrency.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            comboTaxClass.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            btnFill.Click += btnFill_Click;
            comboExecutive.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboVoucherType.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboAgent.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboTransporter.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtRefBillNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            dpRefBillDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));

            txtSKUPLUEANCode.AddHandler(Keyboard.PreviewKeyDownEvent, new KeyEventHandler(txtBarcode_PreviewKeyDown));
            comboShortDesc.PreviewKeyDown += comboShortDesc_PreviewKeyDown;
            comboShortDesc.PreviewTextInput += comboShortDesc_PreviewTextInput;
            comboShortDesc.PreviewKeyUp += comboShortDesc_PreviewKeyUp;
            txtLongDesc.AddHandler(Keyboard.PreviewKeyDownEvent, new KeyEventHandler(txtLongDesc_PreviewKeyDown));
            txtPLUCode.PreviewTextInput += txtPLUCode_PreviewTextInput;
            btnReCalculate.Click += btnReCalculate_Click;
            btnAdd.Click += btnAdd_Click;

            btnDeleteRow.Click += btnDeleteRow_Click;
            btnDeleteAllRows.Click += btnDeleteAllRows_Click;
            btnRemoveZeroQty.Click += btnRemoveZeroQty_Click;
            btnModifyRow.Click += btnModifyRow_Click;
            btnChargesAndDeductions.Click += btnChargesAndDeductions_Click;
            btnNew.Click += btnNew_Click;
            btnSave.Click += btnSave_Click;
            btnEditTransaction.Click += btnEditTransaction_Click;
            btnPrintDesign.Click += btnPrintDesign_Click;
            btnPrint.Click += btnPrint_Click;
            btnRePrint.Click += btnRePrint_Click;
            btnConfiguration.Click += btnConfiguration_Click;
            btnDelete.Click += btnDelete_Click;
        }
        #endregion
    }
}
