/*
 * Builds the whole visual tree of a data-entry screen in code and attaches its event handlers.
 * Every control is a field created by its initializer, so all of them exist before the constructor
 * body runs. The constructor calls InitializeComponent, which nests label-and-editor pairs in
 * stack panels, then in wrap panels, scroll viewers and group boxes. These end up in a three-row
 * root grid: a display strip, a four-row grid with the header fields, item grids, line entry and
 * totals, and a strip of command buttons. InitializeComponent then calls ConnectEvents, so
 * handlers are attached only after the tree is complete. AddChildren does all the ordered panel
 * filling.
 */
using DevExpress.Xpf.Editors;
using GarlaRex;
using BrivaVio;
using FensaLia;
using ValdaVio;
using FenlaTra;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;

using Formatting = Newtonsoft.Json.Formatting;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using ZendaVan;
using Factory = GarlaRex.ControlFactory;



namespace RalbeFen.Transactions
{
	/// <summary>
	/// Interaction logic for RetailPurchaseVouchersUC.xaml
	/// </summary>
	public partial class RetailPurchaseVouchersUC : UserControl
	{
		#region Layout Elements

		/// <summary>
		/// First row of the root grid, holding wpVoucherDisplay. It keeps the default star height,
		/// so it shares with the star row below it whatever the Auto button row leaves: in an
		/// 800-pixel control with a 60-pixel button row, each gets 370 pixels. As a field, its
		/// Height can be changed after construction, unlike the other two root rows.
		/// </summary>
		internal RowDefinition hrd = new RowDefinition();
		/// <summary>
		/// Placed in root row 0; its only child is lblEmpty.
		/// </summary>
		internal WrapPanel wpVoucherDisplay = new WrapPanel();
		internal Label lblEmpty = new Label();
		/// <summary>
		/// Declared with the other buttons here but placed in the header inside
		/// spChargesDeductions, next to lblChargesDeductions.
		/// </summary>
		internal Factory.CustomButton btnChargesDeductions = new Factory.CustomButton();
		/// <summary>
		/// Sits in spInclusive in the header; ConnectEvents attaches no handler to it.
		/// </summary>
		internal CheckBox chbxInclusive = new CheckBox();
		internal Factory.CustomButton btnBarcode = new Factory.CustomButton();
		internal Factory.CustomButton btnDocumentAttchment = new Factory.CustomButton();
		internal Factory.CustomButton btnRefresh = new Factory.CustomButton();
		internal Factory.CustomButton btnIC = new Factory.CustomButton();
		/// <summary>
		/// Despite its name, this grid holds more than the header: row 0 (Auto) gets gbPurchase,
		/// row 1 (body) the item grids' scroll viewer, row 2 (Calculation) gbcalculation and row 3
		/// (summary) gbfooter. The grid itself sits in star row 1 of the root grid.
		/// </summary>
		internal Factory.CustomGrid headerGrid = new Factory.CustomGrid();
		/// <summary>
		/// Row 1 of headerGrid, a star row by default. With Calculation and summary it splits the
		/// height left after the Auto header row: if gbPurchase takes 200 of 740 pixels, each of
		/// the three gets 180. Like the other two, it is kept as a field so its height can be
		/// changed later.
		/// </summary>
		internal RowDefinition body = new RowDefinition();
		/// <summary>
		/// Row 2 of headerGrid, holding gbcalculation.
		/// </summary>
		internal RowDefinition Calculation = new RowDefinition();
		/// <summary>
		/// Row 3 of headerGrid, holding gbfooter.
		/// </summary>
		internal RowDefinition summary = new RowDefinition();
		/// <summary>
		/// Header group box. Its content is svHeader, whose content is wpHeader, so the header
		/// fields scroll inside the box rather than pushing the grids down.
		/// </summary>
		internal Factory.CustomGroupBox gbPurchase = new Factory.CustomGroupBox();
		internal Factory.CustomScrollViewer svHeader = new Factory.CustomScrollViewer();
		/// <summary>
		/// Receives the 29 header stack panels in the order they are listed in InitializeComponent,
		/// which is also their on-screen order. A new header field needs its panel added there. It
		/// also has to go into the key-handler array in ConnectEvents if it should share that
		/// handling.
		/// </summary>
		internal Factory.VerticalWrapPanel wpHeader = new Factory.VerticalWrapPanel();
		internal Factory.HorizontalStackPanel spDate = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblDate = new Factory.CustomLabel();
		/// <summary>
		/// The only HeaderDatePicker; the other header dates are TransDatePicker.
		/// </summary>
		internal Factory.HeaderDatePicker dpDate = new Factory.HeaderDatePicker();
		internal Factory.HorizontalStackPanel spBranch = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblBranch = new Factory.CustomLabel();
		internal Factory.CustomComboBox comboBranch = new Factory.CustomComboBox();
		internal Factory.HorizontalStackPanel spCurrency = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblCurrency = new Factory.CustomLabel();
		/// <summary>
		/// Like comboLocation, comboStorageBin, comboTaxClass and the other plain combos, this one
		/// gets only the shared header KeyDown handler from ConnectEvents.
		/// </summary>
		internal Factory.CustomComboBox comboCurrency = new Factory.CustomComboBox();
		internal Factory.HorizontalStackPanel spExchangeRate = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblExchangeRate = new Factory.CustomLabel();
		/// <summary>
		/// Left out of the header key-handler array in ConnectEvents, unlike the combos and text
		/// boxes around it.
		/// </summary>
		internal Factory.DecimalTextBox txtExchangeRate = new Factory.DecimalTextBox();
		internal Factory.HorizontalStackPanel spLocation = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblLocation = new Factory.CustomLabel();
		internal Factory.CustomComboBox comboLocation = new Factory.CustomComboBox();
		internal Factory.HorizontalStackPanel spStorageBin = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblStorageBin = new Factory.CustomLabel();
		internal Factory.CustomComboBox comboStorageBin = new Factory.CustomComboBox();
		internal Factory.HorizontalStackPanel spParty = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblParty = new Factory.CustomLabel();
		/// <summary>
		/// The only CustomPartyComboBox. ConnectEvents gives it preview text-input, key-down and
		/// key-up handlers, plus the shared header KeyDown handler.
		/// </summary>
		internal Factory.CustomPartyComboBox comboParty = new Factory.CustomPartyComboBox();
		internal Factory.HorizontalStackPanel spPendingOrders = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblPendingOrders = new Factory.CustomLabel();
		/// <summary>
		/// Has its own Click handler and is not in the header key-handler array.
		/// </summary>
		internal Factory.CustomButton btnPendingOrders = new Factory.CustomButton();
		internal Factory.HorizontalStackPanel spContraAccount = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblContraAccount = new Factory.CustomLabel();
		internal Factory.CustomComboBox comboContraAccount = new Factory.CustomComboBox();
		internal Factory.HorizontalStackPanel spTaxClass = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblTaxClass = new Factory.CustomLabel();
		internal Factory.CustomComboBox comboTaxClass = new Factory.CustomComboBox();
		internal Factory.HorizontalStackPanel spAgent = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblAgent = new Factory.CustomLabel();
		internal Factory.CustomComboBox comboAgent = new Factory.CustomComboBox();
		internal Factory.HorizontalStackPanel spTransporter = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblTransporter = new Factory.CustomLabel();
		internal Factory.CustomComboBox comboTransporter = new Factory.CustomComboBox();
		internal Factory.HorizontalStackPanel spVoucherType = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblVoucherType = new Factory.CustomLabel();
		internal Factory.CustomComboBox comboVoucherType = new Factory.CustomComboBox();
		internal Factory.HorizontalStackPanel spExecutive = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblExecutive = new Factory.CustomLabel();
		internal Factory.CustomComboBox comboExecutive = new Factory.CustomComboBox();
		internal Factory.HorizontalStackPanel spCopyVNo = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblCopyVNo = new Factory.CustomLabel();
		/// <summary>
		/// spCopyVNo is the only header panel with three children: its label, this text box and
		/// btnCopyFill.
		/// </summary>
		internal Factory.TextBoxInStakePanel txtCopyVNo = new Factory.TextBoxInStakePanel();
		internal Factory.CustomButton btnCopyFill = new Factory.CustomButton();
		internal Factory.HorizontalStackPanel spRefBillNo = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblRefBillNo = new Factory.CustomLabel();
		internal Factory.CustomTextBox txtRefBillNo = new Factory.CustomTextBox();
		internal Factory.HorizontalStackPanel spRefBillDate = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblRefBillDate = new Factory.CustomLabel();
		/// <summary>
		/// Like dpDate and dpLRDate, this picker gets dpDate_KeyDown on the preview key-up event
		/// rather than on key-down.
		/// </summary>
		internal Factory.TransDatePicker dpRefBillDate = new Factory.TransDatePicker();
		internal Factory.HorizontalStackPanel spLRNo = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblLRNo = new Factory.CustomLabel();
		internal Factory.CustomTextBox txtLRNo = new Factory.CustomTextBox();
		internal Factory.HorizontalStackPanel spLRDate = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblLRDate = new Factory.CustomLabel();
		internal Factory.TransDatePicker dpLRDate = new Factory.TransDatePicker();
		internal Factory.HorizontalStackPanel spBroker = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblBroker = new Factory.CustomLabel();
		internal Factory.CustomTextBox txtBroker = new Factory.CustomTextBox();
		internal Factory.HorizontalStackPanel spWaybill = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblWaybill = new Factory.CustomLabel();
		internal Factory.CustomTextBox txtWaybill = new Factory.CustomTextBox();
		internal Factory.HorizontalStackPanel spVehicle = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblVehicle = new Factory.CustomLabel();
		internal Factory.CustomTextBox txtVehicle = new Factory.CustomTextBox();
		internal Factory.HorizontalStackPanel spDriver = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblDriver = new Factory.CustomLabel();
		internal Factory.CustomTextBox txtDriver = new Factory.CustomTextBox();
		internal Factory.HorizontalStackPanel spChargesDeductions = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblChargesDeductions = new Factory.CustomLabel();
		internal Factory.HorizontalStackPanel spDocumentAttchment = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblDocumentAttchment = new Factory.CustomLabel();
		internal Factory.HorizontalStackPanel spInclusive = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblInclusive = new Factory.CustomLabel();
		internal Factory.HorizontalStackPanel spRefresh = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblRefresh = new Factory.CustomLabel();
		internal Factory.HorizontalStackPanel spBarcode = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblBarcode = new Factory.CustomLabel();
		internal Factory.HorizontalStackPanel spIC = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblIC = new Factory.CustomLabel();
		/// <summary>
		/// Wraps bodyGrid, so dgBody, dgFooter and wpCustomRunBinding scroll as one block inside
		/// headerGrid row 1.
		/// </summary>
		internal Factory.CustomScrollViewer svDataGrid = new Factory.CustomScrollViewer();
		/// <summary>
		/// Has three rows: a star row for dgBody, then Auto rows for dgFooter and
		/// wpCustomRunBinding. The footer grid and the starENCode strip take only the height they
		/// need, and dgBody gets the rest.
		/// </summary>
		internal Factory.CustomGrid bodyGrid = new Factory.CustomGrid();
		/// <summary>
		/// Item grid with 33 columns; their on-screen order is the order of the Columns.Add calls
		/// in InitializeComponent.
		/// </summary>
		internal Factory.EntryDataGrid dgBody = new Factory.EntryDataGrid();
		internal Factory.EntryDataGridReadOnlyTextColumn dgtcProduct = new Factory.EntryDataGridReadOnlyTextColumn();
		internal Factory.EntryDataGridReadOnlyTextColumn dgtcHSN = new Factory.EntryDataGridReadOnlyTextColumn();
		internal Factory.EntryDataGridReadOnlyTextColumn dgtcSKUcode = new Factory.EntryDataGridReadOnlyTextColumn();
		internal Factory.EntryDataGridTextColumn dgtcENCode = new Factory.EntryDataGridTextColumn();
		/// <summary>
		/// A template column among text columns; dgPurchaseAcc is the body's only other template
		/// column.
		/// </summary>
		internal Factory.EntryDataGridTemplateColumn dgtcPLUCode = new Factory.EntryDataGridTemplateColumn();
		internal Factory.EntryDataGridReadOnlyTextColumn dgtcUOM = new Factory.EntryDataGridReadOnlyTextColumn();
		internal Factory.EntryDataGridTemplateColumn dgPurchaseAcc = new Factory.EntryDataGridTemplateColumn();
		/// <summary>
		/// The six pending-order columns, from here to dgtcPendingBalanceQty, have no counterpart
		/// in dgFooter. From the eighth column on, a body column and the footer column at the same
		/// index are therefore different fields. For example, body index 15 (dgtcRecdQty) lines up
		/// with footer index 9 (dgtcftrRecdQty).
		/// </summary>
		internal Factory.EntryDataGridReadOnlyTextColumn dgtcPendingVNo = new Factory.EntryDataGridReadOnlyTextColumn();
		internal Factory.EntryDataGridReadOnlyTextColumn dgtcPendingDate = new Factory.EntryDataGridReadOnlyTextColumn();
		internal Factory.EntryDataGridReadOnlyTextColumn dgtcPendingRefBillNo = new Factory.EntryDataGridReadOnlyTextColumn();
		internal Factory.EntryDataGridReadOnlyTextColumn dgtcPendingRefBillDate = new Factory.EntryDataGridReadOnlyTextColumn();
		internal Factory.EntryDataGridReadOnlyQtyColumn dgtcPendingQty = new Factory.EntryDataGridReadOnlyQtyColumn();
		internal Factory.EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty = new Factory.EntryDataGridReadOnlyQtyColumn();
		/// <summary>
		/// Two expiry-date columns, ExpiryDate1 then ExpiryDate, each matched by a footer column
		/// with the same suffix.
		/// </summary>
		internal Factory.EntryDataGridReadOnlyTextColumn dgtcExpiryDate1 = new Factory.EntryDataGridReadOnlyTextColumn();
		internal Factory.EntryDataGridReadOnlyTextColumn dgtcExpiryDate = new Factory.EntryDataGridReadOnlyTextColumn();
		internal Factory.EntryDataGridReadOnlyQtyColumn dgtcRecdQty = new Factory.EntryDataGridReadOnlyQtyColumn();
		internal Factory.EntryDataGridReadOnlyQtyColumn dgtcFreeQty = new Factory.EntryDataGridReadOnlyQtyColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcBasicCost = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcMRP = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcMarginPercentage = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcSalesDiscount = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcSalePrice = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcCPValue = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcSTPer = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcSTValue = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcVATPer = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcVATValue = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcCSTPer = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcCSTValue = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcCessPer = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcCessValue = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyAmountColumn dgtcNet = new Factory.EntryDataGridReadOnlyAmountColumn();
		internal Factory.EntryDataGridReadOnlyTextColumn dgtcRemarks = new Factory.EntryDataGridReadOnlyTextColumn();
		/// <summary>
		/// Footer grid with 27 columns, placed in the Auto row under dgBody. Its columns use the
		/// EntryDataGridTextColumn, Qty and Amount types where most dgBody columns use the
		/// read-only variants.
		/// </summary>
		internal Factory.EntryFooterDataGrid dgFooter = new Factory.EntryFooterDataGrid();
		internal Factory.EntryDataGridTextColumn dgtcftrProduct = new Factory.EntryDataGridTextColumn();
		internal Factory.EntryDataGridTextColumn dgtcFtrHSN = new Factory.EntryDataGridTextColumn();
		internal Factory.EntryDataGridTextColumn dgtcftrSKUcode = new Factory.EntryDataGridTextColumn();
		internal Factory.EntryDataGridTextColumn dgtcftrENcode = new Factory.EntryDataGridTextColumn();
		internal Factory.EntryDataGridTextColumn dgtcftrPLUcode = new Factory.EntryDataGridTextColumn();
		internal Factory.EntryDataGridTextColumn dgtcftrUOM = new Factory.EntryDataGridTextColumn();
		/// <summary>
		/// A text column positioned against the body's dgPurchaseAcc template column.
		/// </summary>
		internal Factory.EntryDataGridTextColumn dgtmpFtrPurchaseAcc = new Factory.EntryDataGridTextColumn();
		internal Factory.EntryDataGridTextColumn dgtcftrExpiryDate1 = new Factory.EntryDataGridTextColumn();
		internal Factory.EntryDataGridTextColumn dgtcftrExpiryDate = new Factory.EntryDataGridTextColumn();
		internal Factory.EntryDataGridQtyColumn dgtcftrRecdQty = new Factory.EntryDataGridQtyColumn();
		internal Factory.EntryDataGridQtyColumn dgtcftrFreeQty = new Factory.EntryDataGridQtyColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrBasicCost = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrMRP = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrMarginPercentage = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrSalesDiscount = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrSalePrice = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrCPValue = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrSTPer = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrSTValue = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrVATPer = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrVATValue = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrCSTPer = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrCSTValue = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrCessPer = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrCessValue = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridAmountColumn dgtcftrNet = new Factory.EntryDataGridAmountColumn();
		internal Factory.EntryDataGridTextColumn dgtcftrRemarks = new Factory.EntryDataGridTextColumn();
		/// <summary>
		/// Third, Auto-height row of bodyGrid; its only child is starENCode.
		/// </summary>
		internal WrapPanel wpCustomRunBinding = new WrapPanel();
		internal Label starENCode = new Label();
		/// <summary>
		/// Group box for the line-entry area. Its content is svSummarySalesTransaction, then
		/// wpCalculation, which holds wpEditable followed by wpNonEditable.
		/// </summary>
		internal Factory.CustomGroupBox gbcalculation = new Factory.CustomGroupBox();
		internal Factory.CustomScrollViewer svSummarySalesTransaction = new Factory.CustomScrollViewer();
		internal Factory.VerticalWrapPanel wpCalculation = new Factory.VerticalWrapPanel();
		/// <summary>
		/// Holds fifteen VerticalStackPanels, from spSerialNo to spAdd, including the ReCalculate
		/// and Add buttons.
		/// </summary>
		internal Factory.VerticalWrapPanel wpEditable = new Factory.VerticalWrapPanel();
		internal Factory.VerticalStackPanel spSerialNo = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblSerialNo = new Factory.CustomLabel();
		internal Factory.CustomTextBox txtSerialNo = new Factory.CustomTextBox();
		internal Factory.VerticalStackPanel spWSProduct = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblWSProduct = new Factory.CustomLabel();
		internal Factory.CustomComboBox comboWSProduct = new Factory.CustomComboBox();
		internal Factory.VerticalStackPanel spEANCode = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblEANCode = new Factory.CustomLabel();
		internal Factory.CustomTextBox txtEANCode = new Factory.CustomTextBox();
		internal Factory.VerticalStackPanel spPLUCode = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblPLUCode = new Factory.CustomLabel();
		internal Factory.CustomTextBox txtPLUCode = new Factory.CustomTextBox();
		internal Factory.VerticalStackPanel spExpiryDate = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblExpiryDate = new Factory.CustomLabel();
		/// <summary>
		/// A TransDefaultDatePicker, the only picker of that type; ConnectEvents gives it no key
		/// handler.
		/// </summary>
		internal Factory.TransDefaultDatePicker dpExpiryDate = new Factory.TransDefaultDatePicker();
		internal Factory.VerticalStackPanel spBasicCost = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblBasicCost = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtBasicCost = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spMRP = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblMRP = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtMRP = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spMarginPercentage = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblMarginPercentage = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtMarginPercentage = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spSalePrice = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblSalePrice = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtSalePrice = new Factory.DecimalTextBox();
		/// <summary>
		/// spQty pairs lblQty with txtRecdQty.
		/// </summary>
		internal Factory.VerticalStackPanel spQty = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblQty = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtRecdQty = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spFreeQty = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblFreeQty = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtFreeQty = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spSalesDiscount = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblSalesDiscount = new Factory.CustomLabel();
		/// <summary>
		/// The only PercentageTextBox on the screen; the other numeric entry fields are
		/// DecimalTextBox.
		/// </summary>
		internal Factory.PercentageTextBox txtSalesDiscount = new Factory.PercentageTextBox();
		internal Factory.VerticalStackPanel spRemarks = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblRemarks = new Factory.CustomLabel();
		internal Factory.CustomTextBox txtRemarks = new Factory.CustomTextBox();
		internal Factory.VerticalStackPanel spReCalculate = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblReCalculate = new Factory.CustomLabel();
		internal Factory.CustomButton btnReCalculate = new Factory.CustomButton();
		internal Factory.VerticalStackPanel spAdd = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblAdd = new Factory.CustomLabel();
		internal Factory.CustomButton btnAdd = new Factory.CustomButton();
		/// <summary>
		/// Holds thirteen panels, from spProduct to spNet, shown after wpEditable inside
		/// wpCalculation. None of their text boxes gets a handler in ConnectEvents.
		/// </summary>
		internal Factory.VerticalWrapPanel wpNonEditable = new Factory.VerticalWrapPanel();
		internal Factory.VerticalStackPanel spProduct = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblProduct = new Factory.CustomLabel();
		internal Factory.CustomTextBox txtProduct = new Factory.CustomTextBox();
		internal Factory.VerticalStackPanel spBarcodes = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblBarcodes = new Factory.CustomLabel();
		internal Factory.CustomTextBox txtBarcodes = new Factory.CustomTextBox();
		internal Factory.VerticalStackPanel spAvailQty = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblAvailQty = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtAvailQty = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spCPValue = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblCPValue = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtCPValue = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spSTRate = new Factory.VerticalStackPanel();
		/// <summary>
		/// Label of spSTRate, named lblSRate.
		/// </summary>
		internal Factory.CustomLabel lblSRate = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtSTRate = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spST = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblST = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtST = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spVATRate = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblVATRate = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtVATRate = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spVAT = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblVAT = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtVAT = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spCSTRate = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblCSTRate = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtCSTRate = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spCST = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblCST = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtCST = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spCessRate = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblCessRate = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtCessRate = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spCess = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblCess = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtCess = new Factory.DecimalTextBox();
		internal Factory.VerticalStackPanel spNet = new Factory.VerticalStackPanel();
		internal Factory.CustomLabel lblNet = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtNet = new Factory.DecimalTextBox();
		/// <summary>
		/// Group box in headerGrid row 3; its content is svSummary, then wpSummary.
		/// </summary>
		internal Factory.CustomGroupBox gbfooter = new Factory.CustomGroupBox();
		internal Factory.CustomScrollViewer svSummary = new Factory.CustomScrollViewer();
		/// <summary>
		/// Holds fourteen HorizontalStackPanels of totals, from sptTotalRows to spBillValue, in
		/// on-screen order. None of their text boxes gets a handler in ConnectEvents.
		/// </summary>
		internal Factory.VerticalWrapPanel wpSummary = new Factory.VerticalWrapPanel();
		internal Factory.HorizontalStackPanel sptTotalRows = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lbltTotalRows = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txttTotalRows = new Factory.DecimalTextBox();
		internal Factory.HorizontalStackPanel sptTotalQty = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lbltTotalQty = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txttTotalQty = new Factory.DecimalTextBox();
		internal Factory.HorizontalStackPanel sptCurrentRow = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblCurrentRow = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtCurrentRow = new Factory.DecimalTextBox();
		internal Factory.HorizontalStackPanel spSTotalBeforeVAT = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblSTotalBeforeVAT = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtSTotalBeforeVAT = new Factory.DecimalTextBox();
		internal Factory.HorizontalStackPanel spSTInValue = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblSTInValue = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtSTInValue = new Factory.DecimalTextBox();
		internal Factory.HorizontalStackPanel spVATInValue = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblVATInValue = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtVATInValue = new Factory.DecimalTextBox();
		internal Factory.HorizontalStackPanel spCSTInValue = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblCSTInValue = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtCSTInValue = new Factory.DecimalTextBox();
		internal Factory.HorizontalStackPanel spCessInValue = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblCessInValue = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtCessInValue = new Factory.DecimalTextBox();
		internal Factory.HorizontalStackPanel spCharges = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblCharges = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtCharges = new Factory.DecimalTextBox();
		internal Factory.HorizontalStackPanel spDeductions = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblDeductions = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtDeductions = new Factory.DecimalTextBox();
		internal Factory.HorizontalStackPanel spBillDiscRate = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblBillDiscRate = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtBillDiscRate = new Factory.DecimalTextBox();
		internal Factory.HorizontalStackPanel spBillDisc = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblBillDisc = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtBillDisc = new Factory.DecimalTextBox();
		internal Factory.HorizontalStackPanel spRoundoff = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblRoundoff = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtRoundoff = new Factory.DecimalTextBox();
		internal Factory.HorizontalStackPanel spBillValue = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblBillValue = new Factory.CustomLabel();
		internal Factory.DecimalTextBox txtBillValue = new Factory.DecimalTextBox();
		/// <summary>
		/// Has no row definitions, so gbButtons, given no row, fills its single cell. The grid sits
		/// in the Auto row 2 of the root grid, so the button strip takes only the height its
		/// content needs.
		/// </summary>
		internal Factory.CustomGrid buttonsGrid = new Factory.CustomGrid();
		internal Factory.CustomGroupBox gbButtons = new Factory.CustomGroupBox();
		internal Factory.CustomScrollViewer svButtons = new Factory.CustomScrollViewer();
		/// <summary>
		/// Receives the eight button panels from spNew to spDelete.
		/// </summary>
		internal Factory.HorizontalWrapPanel wpButtons = new Factory.HorizontalWrapPanel();
		/// <summary>
		/// spNew holds lblNew and btnNew; spSave through spDelete each hold only their button.
		/// </summary>
		internal Factory.HorizontalStackPanel spNew = new Factory.HorizontalStackPanel();
		internal Factory.CustomLabel lblNew = new Factory.CustomLabel();
		internal Factory.CustomButton btnNew = new Factory.CustomButton();
		internal Factory.HorizontalStackPanel spSave = new Factory.HorizontalStackPanel();
		internal Factory.CustomButton btnSave = new Factory.CustomButton();
		internal Factory.HorizontalStackPanel spEditTransaction = new Factory.HorizontalStackPanel();
		internal Factory.CustomButton btnEditTransaction = new Factory.CustomButton();
		internal Factory.HorizontalStackPanel spPrintDesign = new Factory.HorizontalStackPanel();
		internal Factory.CustomButton btnPrintDesign = new Factory.CustomButton();
		internal Factory.HorizontalStackPanel spPrint = new Factory.HorizontalStackPanel();
		internal Factory.CustomButton btnPrint = new Factory.CustomButton();
		internal Factory.HorizontalStackPanel spRePrint = new Factory.HorizontalStackPanel();
		internal Factory.CustomButton btnRePrint = new Factory.CustomButton();
		internal Factory.HorizontalStackPanel spConfiguration = new Factory.HorizontalStackPanel();
		internal Factory.CustomButton btnConfiguration = new Factory.CustomButton();
		internal Factory.HorizontalStackPanel spDelete = new Factory.HorizontalStackPanel();
		internal Factory.CustomButton btnDelete = new Factory.CustomButton();

		#endregion


		#region Constructors

		/// <summary>
		/// By the time this body runs, the field initializers have created every control, which
		/// InitializeComponent depends on when it nests them.
		/// </summary>
		public RetailPurchaseVouchersUC()
		{
			InitializeComponent();
		}

		#endregion


		#region Layout

		/// <summary>
		/// Assembles the tree bottom-up: each label and editor goes into its stack panel, the
		/// panels into a wrap panel, that into a scroll viewer and group box, and the box into a
		/// grid row. The root rows are hrd, a star row for headerGrid and an Auto row for
		/// buttonsGrid. A WPF element can have only one parent, so adding a field to a second panel
		/// throws InvalidOperationException. Content is set to the root grid before ConnectEvents
		/// runs, so handlers attach to controls already in the tree.
		/// </summary>
		private void InitializeComponent()
		{
			Grid layoutRoot = new Grid();
			layoutRoot.RowDefinitions.Add(hrd);
			layoutRoot.RowDefinitions.Add(new RowDefinition());
			layoutRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			wpVoucherDisplay.Children.Add(lblEmpty);
			Grid.SetRow(wpVoucherDisplay, 0);
			layoutRoot.Children.Add(wpVoucherDisplay);

			// Header
			AddChildren(spDate, lblDate, dpDate);
			AddChildren(spBranch, lblBranch, comboBranch);
			AddChildren(spCurrency, lblCurrency, comboCurrency);
			AddChildren(spExchangeRate, lblExchangeRate, txtExchangeRate);
			AddChildren(spLocation, lblLocation, comboLocation);
			AddChildren(spStorageBin, lblStorageBin, comboStorageBin);
			AddChildren(spParty, lblParty, comboParty);
			AddChildren(spPendingOrders, lblPendingOrders, btnPendingOrders);
			AddChildren(spContraAccount, lblContraAccount, comboContraAccount);
			AddChildren(spTaxClass, lblTaxClass, comboTaxClass);
			AddChildren(spAgent, lblAgent, comboAgent);
			AddChildren(spTransporter, lblTransporter, comboTransporter);
			AddChildren(spVoucherType, lblVoucherType, comboVoucherType);
			AddChildren(spExecutive, lblExecutive, comboExecutive);
			AddChildren(spCopyVNo, lblCopyVNo, txtCopyVNo, btnCopyFill);
			AddChildren(spRefBillNo, lblRefBillNo, txtRefBillNo);
			AddChildren(spRefBillDate, lblRefBillDate, dpRefBillDate);
			AddChildren(spLRNo, lblLRNo, txtLRNo);
			AddChildren(spLRDate, lblLRDate, dpLRDate);
			AddChildren(spBroker, lblBroker, txtBroker);
			AddChildren(spWaybill, lblWaybill, txtWaybill);
			AddChildren(spVehicle, lblVehicle, txtVehicle);
			AddChildren(spDriver, lblDriver, txtDriver);
			AddChildren(spChargesDeductions, lblChargesDeductions, btnChargesDeductions);
			AddChildren(spDocumentAttchment, lblDocumentAttchment, btnDocumentAttchment);
			AddChildren(spInclusive, lblInclusive, chbxInclusive);
			AddChildren(spRefresh, lblRefresh, btnRefresh);
			AddChildren(spBarcode, lblBarcode, btnBarcode);
			AddChildren(spIC, lblIC, btnIC);
			AddChildren(wpHeader, spDate, spBranch, spCurrency, spExchangeRate, spLocation, spStorageBin, spParty,
				spPendingOrders, spContraAccount, spTaxClass, spAgent, spTransporter, spVoucherType, spExecutive,
				spCopyVNo, spRefBillNo, spRefBillDate, spLRNo, spLRDate, spBroker, spWaybill, spVehicle, spDriver,
				spChargesDeductions, spDocumentAttchment, spInclusive, spRefresh, spBarcode, spIC);
			svHeader.Content = wpHeader;
			gbPurchase.Content = svHeader;

			headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			headerGrid.RowDefinitions.Add(body);
			headerGrid.RowDefinitions.Add(Calculation);
			headerGrid.RowDefinitions.Add(summary);
			Grid.SetRow(gbPurchase, 0);
			headerGrid.Children.Add(gbPurchase);

			// Body
			dgBody.Columns.Add(dgtcProduct);
			dgBody.Columns.Add(dgtcHSN);
			dgBody.Columns.Add(dgtcSKUcode);
			dgBody.Columns.Add(dgtcENCode);
			dgBody.Columns.Add(dgtcPLUCode);
			dgBody.Columns.Add(dgtcUOM);
			dgBody.Columns.Add(dgPurchaseAcc);
			dgBody.Columns.Add(dgtcPendingVNo);
			dgBody.Columns.Add(dgtcPendingDate);
			dgBody.Columns.Add(dgtcPendingRefBillNo);
			dgBody.Columns.Add(dgtcPendingRefBillDate);
			dgBody.Columns.Add(dgtcPendingQty);
			dgBody.Columns.Add(dgtcPendingBalanceQty);
			dgBody.Columns.Add(dgtcExpiryDate1);
			dgBody.Columns.Add(dgtcExpiryDate);
			dgBody.Columns.Add(dgtcRecdQty);
			dgBody.Columns.Add(dgtcFreeQty);
			dgBody.Columns.Add(dgtcBasicCost);
			dgBody.Columns.Add(dgtcMRP);
			dgBody.Columns.Add(dgtcMarginPercentage);
			dgBody.Columns.Add(dgtcSalesDiscount);
			dgBody.Columns.Add(dgtcSalePrice);
			dgBody.Columns.Add(dgtcCPValue);
			dgBody.Columns.Add(dgtcSTPer);
			dgBody.Columns.Add(dgtcSTValue);
			dgBody.Columns.Add(dgtcVATPer);
			dgBody.Columns.Add(dgtcVATValue);
			dgBody.Columns.Add(dgtcCSTPer);
			dgBody.Columns.Add(dgtcCSTValue);
			dgBody.Columns.Add(dgtcCessPer);
			dgBody.Columns.Add(dgtcCessValue);
			dgBody.Columns.Add(dgtcNet);
			dgBody.Columns.Add(dgtcRemarks);

			dgFooter.Columns.Add(dgtcftrProduct);
			dgFooter.Columns.Add(dgtcFtrHSN);
			dgFooter.Columns.Add(dgtcftrSKUcode);
			dgFooter.Columns.Add(dgtcftrENcode);
			dgFooter.Columns.Add(dgtcftrPLUcode);
			dgFooter.Columns.Add(dgtcftrUOM);
			dgFooter.Columns.Add(dgtmpFtrPurchaseAcc);
			dgFooter.Columns.Add(dgtcftrExpiryDate1);
			dgFooter.Columns.Add(dgtcftrExpiryDate);
			dgFooter.Columns.Add(dgtcftrRecdQty);
			dgFooter.Columns.Add(dgtcftrFreeQty);
			dgFooter.Columns.Add(dgtcftrBasicCost);
			dgFooter.Columns.Add(dgtcftrMRP);
			dgFooter.Columns.Add(dgtcftrMarginPercentage);
			dgFooter.Columns.Add(dgtcftrSalesDiscount);
			dgFooter.Columns.Add(dgtcftrSalePrice);
			dgFooter.Columns.Add(dgtcftrCPValue);
			dgFooter.Columns.Add(dgtcftrSTPer);
			dgFooter.Columns.Add(dgtcftrSTValue);
			dgFooter.Columns.Add(dgtcftrVATPer);
			dgFooter.Columns.Add(dgtcftrVATValue);
			dgFooter.Columns.Add(dgtcftrCSTPer);
			dgFooter.Columns.Add(dgtcftrCSTValue);
			dgFooter.Columns.Add(dgtcftrCessPer);
			dgFooter.Columns.Add(dgtcftrCessValue);
			dgFooter.Columns.Add(dgtcftrNet);
			dgFooter.Columns.Add(dgtcftrRemarks);

			wpCustomRunBinding.Children.Add(starENCode);

			bodyGrid.RowDefinitions.Add(new RowDefinition());
			bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			Grid.SetRow(dgBody, 0);
			Grid.SetRow(dgFooter, 1);
			Grid.SetRow(wpCustomRunBinding, 2);
			AddChildren(bodyGrid, dgBody, dgFooter, wpCustomRunBinding);
			svDataGrid.Content = bodyGrid;
			Grid.SetRow(svDataGrid, 1);
			headerGrid.Children.Add(svDataGrid);

			// Line entry
			AddChildren(spSerialNo, lblSerialNo, txtSerialNo);
			AddChildren(spWSProduct, lblWSProduct, comboWSProduct);
			AddChildren(spEANCode, lblEANCode, txtEANCode);
			AddChildren(spPLUCode, lblPLUCode, txtPLUCode);
			AddChildren(spExpiryDate, lblExpiryDate, dpExpiryDate);
			AddChildren(spBasicCost, lblBasicCost, txtBasicCost);
			AddChildren(spMRP, lblMRP, txtMRP);
			AddChildren(spMarginPercentage, lblMarginPercentage, txtMarginPercentage);
			AddChildren(spSalePrice, lblSalePrice, txtSalePrice);
			AddChildren(spQty, lblQty, txtRecdQty);
			AddChildren(spFreeQty, lblFreeQty, txtFreeQty);
			AddChildren(spSalesDiscount, lblSalesDiscount, txtSalesDiscount);
			AddChildren(spRemarks, lblRemarks, txtRemarks);
			AddChildren(spReCalculate, lblReCalculate, btnReCalculate);
			AddChildren(spAdd, lblAdd, btnAdd);
			AddChildren(wpEditable, spSerialNo, spWSProduct, spEANCode, spPLUCode, spExpiryDate, spBasicCost, spMRP,
				spMarginPercentage, spSalePrice, spQty, spFreeQty, spSalesDiscount, spRemarks, spReCalculate, spAdd);

			AddChildren(spProduct, lblProduct, txtProduct);
			AddChildren(spBarcodes, lblBarcodes, txtBarcodes);
			AddChildren(spAvailQty, lblAvailQty, txtAvailQty);
			AddChildren(spCPValue, lblCPValue, txtCPValue);
			AddChildren(spSTRate, lblSRate, txtSTRate);
			AddChildren(spST, lblST, txtST);
			AddChildren(spVATRate, lblVATRate, txtVATRate);
			AddChildren(spVAT, lblVAT, txtVAT);
			AddChildren(spCSTRate, lblCSTRate, txtCSTRate);
			AddChildren(spCST, lblCST, txtCST);
			AddChildren(spCessRate, lblCessRate, txtCessRate);
			AddChildren(spCess, lblCess, txtCess);
			AddChildren(spNet, lblNet, txtNet);
			AddChildren(wpNonEditable, spProduct, spBarcodes, spAvailQty, spCPValue, spSTRate, spST, spVATRate, spVAT,
				spCSTRate, spCST, spCessRate, spCess, spNet);

			AddChildren(wpCalculation, wpEditable, wpNonEditable);
			svSummarySalesTransaction.Content = wpCalculation;
			gbcalculation.Content = svSummarySalesTransaction;
			Grid.SetRow(gbcalculation, 2);
			headerGrid.Children.Add(gbcalculation);

			// Summary
			AddChildren(sptTotalRows, lbltTotalRows, txttTotalRows);
			AddChildren(sptTotalQty, lbltTotalQty, txttTotalQty);
			AddChildren(sptCurrentRow, lblCurrentRow, txtCurrentRow);
			AddChildren(spSTotalBeforeVAT, lblSTotalBeforeVAT, txtSTotalBeforeVAT);
			AddChildren(spSTInValue, lblSTInValue, txtSTInValue);
			AddChildren(spVATInValue, lblVATInValue, txtVATInValue);
			AddChildren(spCSTInValue, lblCSTInValue, txtCSTInValue);
			AddChildren(spCessInValue, lblCessInValue, txtCessInValue);
			AddChildren(spCharges, lblCharges, txtCharges);
			AddChildren(spDeductions, lblDeductions, txtDeductions);
			AddChildren(spBillDiscRate, lblBillDiscRate, txtBillDiscRate);
			AddChildren(spBillDisc, lblBillDisc, txtBillDisc);
			AddChildren(spRoundoff, lblRoundoff, txtRoundoff);
			AddChildren(spBillValue, lblBillValue, txtBillValue);
			AddChildren(wpSummary, sptTotalRows, sptTotalQty, sptCurrentRow, spSTotalBeforeVAT, spSTInValue,
				spVATInValue, spCSTInValue, spCessInValue, spCharges, spDeductions, spBillDiscRate, spBillDisc,
				spRoundoff, spBillValue);
			svSummary.Content = wpSummary;
			gbfooter.Content = svSummary;
			Grid.SetRow(gbfooter, 3);
			headerGrid.Children.Add(gbfooter);

			Grid.SetRow(headerGrid, 1);
			layoutRoot.Children.Add(headerGrid);

			// Buttons
			AddChildren(spNew, lblNew, btnNew);
			AddChildren(spSave, btnSave);
			AddChildren(spEditTransaction, btnEditTransaction);
			AddChildren(spPrintDesign, btnPrintDesign);
			AddChildren(spPrint, btnPrint);
			AddChildren(spRePrint, btnRePrint);
			AddChildren(spConfiguration, btnConfiguration);
			AddChildren(spDelete, btnDelete);
			AddChildren(wpButtons, spNew, spSave, spEditTransaction, spPrintDesign, spPrint, spRePrint,
				spConfiguration, spDelete);
			svButtons.Content = wpButtons;
			gbButtons.Content = svButtons;
			buttonsGrid.Children.Add(gbButtons);
			Grid.SetRow(buttonsGrid, 2);
			layoutRoot.Children.Add(buttonsGrid);

			Content = layoutRoot;

			ConnectEvents();
		}

		/// <summary>
		/// Subscribes handlers of this class to the controls built by InitializeComponent and must
		/// run after it. Each += adds a subscription, so calling this method twice would make every
		/// handler fire twice per event.
		/// </summary>
		private void ConnectEvents()
		{
			// The header buttons each get their own Click handler.
			btnChargesDeductions.Click += btnChargesDeductions_Click;
			btnBarcode.Click += btnBarcode_Click;
			btnDocumentAttchment.Click += btnDocumentAttchment_Click;
			btnRefresh.Click += btnRefresh_Click;
			// btnIC's Click is routed to btnIMC_Click.
			btnIC.Click += btnIMC_Click;

			// dpDate gets dpDate_KeyDown on the tunneling preview key-up event, so despite its
			// name the handler runs as a key is released. The two-argument AddHandler skips events
			// already marked handled.
			dpDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));

			// comboBranch gets preview text-input and key-down handlers but, unlike comboParty,
			// comboContraAccount and comboWSProduct, no preview key-up handler.
			comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
			comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;

			comboParty.PreviewTextInput += comboParty_PreviewTextInput;
			comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
			comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;

			btnPendingOrders.Click += btnPendingOrders_Click;

			comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
			comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
			comboContraAccount.PreviewKeyUp += comboContraAccount_PreviewKeyUp;

			// Eighteen header editors share dpDate_KeyDown on the bubbling KeyDown event.
			// PreviewKeyDown and KeyDown share one event argument. If a preview key-down handler
			// on comboBranch, comboParty or comboContraAccount sets Handled, this shared handler
			// does not run for that key. Controls left out include dpDate, txtExchangeRate,
			// btnPendingOrders and the two other date pickers.
			foreach (UIElement headerElement in new UIElement[] { comboBranch, comboCurrency, comboLocation, comboStorageBin,
				comboParty, comboContraAccount, comboTaxClass, comboAgent, comboTransporter, comboVoucherType, comboExecutive,
				txtCopyVNo, txtRefBillNo, txtLRNo, txtBroker, txtWaybill, txtVehicle, txtDriver })
			{
				// KeyDown bubbles, so each element also receives keys pressed in its inner parts
				// that were not handled there.
				headerElement.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
			}

			btnCopyFill.Click += btnCopyFill_Click;

			// The two other header date pickers reuse dpDate_KeyDown exactly as dpDate does, on
			// preview key-up.
			dpRefBillDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
			dpLRDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));

			// The line-entry serial number box uses txtBarcode_KeyDown on the bubbling KeyDown
			// event; no other control gets this handler.
			txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));

			// comboWSProduct gets the same three preview handlers as comboParty and
			// comboContraAccount.
			comboWSProduct.PreviewTextInput += comboWSProduct_PreviewTextInput;
			comboWSProduct.PreviewKeyDown += comboWSProduct_PreviewKeyDown;
			comboWSProduct.PreviewKeyUp += comboWSProduct_PreviewKeyUp;

			// txtPLUCode gets only a preview text-input handler. It runs before the text box
			// accepts typed characters and can block them by setting Handled.
			txtPLUCode.PreviewTextInput += txtPLUCode_PreviewTextInput;

			// Line-entry buttons; btnAdd sits in spAdd, the last panel of wpEditable.
			btnReCalculate.Click += btnReCalculate_Click;
			btnAdd.Click += btnAdd_Click;

			// One Click handler for each command button in wpButtons.
			btnNew.Click += btnNew_Click;
			btnSave.Click += btnSave_Click;
			btnEditTransaction.Click += btnEditTransaction_Click;
			btnPrintDesign.Click += btnPrintDesign_Click;
			btnPrint.Click += btnPrint_Click;
			btnRePrint.Click += btnRePrint_Click;
			btnConfiguration.Click += btnConfiguration_Click;
			btnDelete.Click += btnDelete_Click;
		}

		/// <summary>
		/// Appends each child to panel.Children in argument order; in the wrap and stack panels
		/// that order is the on-screen order. An empty params list adds nothing. For bodyGrid the
		/// row each child occupies comes from the Grid.SetRow calls, not from this order.
		/// </summary>
		private static void AddChildren(Panel panel, params UIElement[] children)
		{
			// If one Add throws, for example because the child already has a parent, the children
			// added before it stay in the panel.
			foreach (UIElement child in children)
			{
				panel.Children.Add(child);
			}
		}

		#endregion

	}
}
