/*
 * Builds a vehicle sales transaction screen entirely in code, with no markup, inside a UserControl
 * that also implements ITransaction. BuildLayout assembles one three-row grid. The top row is a
 * strip of checkboxes and buttons. The middle row holds a header group box of labelled fields next
 * to a summary group box. The bottom row is a scroll viewer around a tab control with two tabs,
 * each holding a body grid, a footer grid and a panel of labels. The layout wires its input events
 * to handler methods of this partial class. It must run exactly once before the control is shown,
 * because it adds children and subscribes handlers without checking for earlier calls.
 */
using System.Windows;
using System.Windows.Controls;

using GarlaRex.ControlFactory;
using TalleTor.Rules;

namespace RalbeFen.AutoModule
{
    public partial class ImportVehicleSalesUC : UserControl, ITransaction
    {
        #region LAYOUT FIELDS

        /// <summary>
        /// Root of the visual tree, assigned as this control's Content at the end of BuildLayout.
        /// Its children are wpVoucherDisplay in row 0, headerGrid in row 1 and svDataGrid in row 2,
        /// in that order.
        /// </summary>
        internal CustomGrid mainGridPanel = new CustomGrid();
        /// <summary>
        /// Added as the second row definition, so it is row index 1, which holds headerGrid.
        /// BuildLayout never sets its Height, so it keeps the WPF default of one star.
        /// </summary>
        internal RowDefinition hrd = new RowDefinition();
        /// <summary>
        /// Added third, so it is row index 2, which holds svDataGrid. Like hrd it keeps the
        /// one-star default, so with both untouched the two rows split the space left after the
        /// Auto row 0 equally. For example, 600 pixels left over gives 300 to each.
        /// </summary>
        internal RowDefinition brd = new RowDefinition();

        /// <summary>
        /// Top strip. It is added to mainGridPanel without Grid.SetRow, so it lands in row 0, whose
        /// Auto height sizes to this strip. Its six children appear in add order: lblEmpty, chbxBI,
        /// btnGSF, btnBrowse, chbxMVS, chbxCSTD.
        /// </summary>
        internal WrapPanel wpVoucherDisplay = new WrapPanel();
        /// <summary>
        /// Added first to wpVoucherDisplay, so it occupies the leading slot of the strip.
        /// BuildLayout sets no content on it.
        /// </summary>
        internal Label lblEmpty = new Label();
        /// <summary>
        /// Both its Checked and Unchecked events are wired to the chbxImport_ handlers, so toggling
        /// in either direction reaches the class.
        /// </summary>
        internal CheckBox chbxBI = new CheckBox();
        /// <summary>
        /// Its Click is routed to btnGSF_Click. The button sits between chbxBI and btnBrowse in the
        /// strip.
        /// </summary>
        internal CustomButton btnGSF = new CustomButton();
        /// <summary>
        /// Its Click is routed to btnBrowse_Click.
        /// </summary>
        internal CustomButton btnBrowse = new CustomButton();
        /// <summary>
        /// BuildLayout subscribes no event on this checkbox. Its caption, lblMVS, is placed as a
        /// caption-only row in the header panel rather than next to the box in the strip.
        /// </summary>
        internal CheckBox chbxMVS = new CheckBox();
        /// <summary>
        /// Only the Unchecked event is subscribed in BuildLayout, so checking this box reaches no
        /// handler wired here. Its caption, lblCSTD, likewise sits as a caption-only row in the
        /// header panel.
        /// </summary>
        internal CheckBox chbxCSTD = new CheckBox();

        /// <summary>
        /// Occupies row 1 of mainGridPanel and is split into two columns. gbSales gets no
        /// Grid.SetColumn call and so falls into column 0. gbSummary is explicitly placed in column
        /// 1.
        /// </summary>
        internal CustomGrid headerGrid = new CustomGrid();
        /// <summary>
        /// Added first, so it is column index 0, holding gbSales. Neither column's Width is set in
        /// BuildLayout, so both keep the one-star default and share headerGrid's width equally.
        /// </summary>
        internal ColumnDefinition HeaderColumn = new ColumnDefinition();
        /// <summary>
        /// Added second, so it is column index 1. Grid.SetColumn(gbSummary, 1) depends on this add
        /// order.
        /// </summary>
        internal ColumnDefinition SummryColumn = new ColumnDefinition();

        /// <summary>
        /// Outer container of the header fields. The chain is gbSales, then
        /// svheaderSalesTransaction as its Content, then wpHeader as the scroll viewer's Content,
        /// so the header rows are hosted inside the scroll viewer rather than directly in the group
        /// box.
        /// </summary>
        internal CustomGroupBox gbSales = new CustomGroupBox();
        internal CustomScrollViewer svheaderSalesTransaction = new CustomScrollViewer();
        /// <summary>
        /// Receives 45 field rows from AddField, in the order the calls appear. That call order is
        /// the only thing that decides the display sequence of the header fields.
        /// </summary>
        internal VerticalWrapPanel wpHeader = new VerticalWrapPanel();

        /// <summary>
        /// Each header field follows one pattern: a HorizontalStackPanel named sp…, a CustomLabel
        /// caption named lbl… and an editor. AddField puts the caption and then the editor into the
        /// stack panel and appends the panel to wpHeader.
        /// </summary>
        internal HorizontalStackPanel spDate = new HorizontalStackPanel();
        internal CustomLabel lblDate = new CustomLabel();
        internal TransDatePicker dpDate = new TransDatePicker();
        internal HorizontalStackPanel spBranch = new HorizontalStackPanel();
        internal CustomLabel lblBranch = new CustomLabel();
        /// <summary>
        /// Its PreviewTextInput is routed to comboBranch_PreviewTextInput. No key events are wired
        /// for it.
        /// </summary>
        internal CustomComboBox comboBranch = new CustomComboBox();
        internal HorizontalStackPanel spLocation = new HorizontalStackPanel();
        internal CustomLabel lblLocation = new CustomLabel();
        internal CustomComboBox comboLocation = new CustomComboBox();
        internal HorizontalStackPanel spStorageBin = new HorizontalStackPanel();
        internal CustomLabel lblStorageBin = new CustomLabel();
        internal CustomComboBox comboStorageBin = new CustomComboBox();
        internal HorizontalStackPanel spParty = new HorizontalStackPanel();
        internal CustomLabel lblParty = new CustomLabel();
        /// <summary>
        /// The only combo besides comboContraAccount whose three preview events (text input, key
        /// down, key up) each go to a handler named after the combo itself.
        /// </summary>
        internal CustomComboBox comboParty = new CustomComboBox();
        internal HorizontalStackPanel spFinancer = new HorizontalStackPanel();
        internal CustomLabel lblFinancer = new CustomLabel();
        /// <summary>
        /// Only PreviewTextInput is wired, to comboFinancer_PreviewTextInput.
        /// </summary>
        internal CustomComboBox comboFinancer = new CustomComboBox();
        internal HorizontalStackPanel spFinancerAmount = new HorizontalStackPanel();
        internal CustomLabel lblFinancerAmount = new CustomLabel();
        /// <summary>
        /// A DecimalTextBox with no event handler subscribed in BuildLayout. The same holds for
        /// txtCustomerAmount below.
        /// </summary>
        internal DecimalTextBox txtFinancerAmount = new DecimalTextBox();
        internal HorizontalStackPanel spCustomerAmount = new HorizontalStackPanel();
        internal CustomLabel lblCustomerAmount = new CustomLabel();
        internal DecimalTextBox txtCustomerAmount = new DecimalTextBox();
        internal HorizontalStackPanel spDueDate = new HorizontalStackPanel();
        internal CustomLabel lblDueDate = new CustomLabel();
        internal TransDatePicker dpDueDate = new TransDatePicker();
        internal HorizontalStackPanel spContraAccount = new HorizontalStackPanel();
        internal CustomLabel lblContraAccount = new CustomLabel();
        /// <summary>
        /// All three preview events are wired, each to a comboContraAccount_ handler.
        /// </summary>
        internal CustomComboBox comboContraAccount = new CustomComboBox();
        internal HorizontalStackPanel spVATAccount = new HorizontalStackPanel();
        internal CustomLabel lblVATAccount = new CustomLabel();
        /// <summary>
        /// A CustomPartyComboBox rather than a CustomComboBox. Its PreviewTextInput and
        /// PreviewKeyDown go to handlers named comboAccount_ rather than comboVATAccount_, while
        /// its PreviewKeyUp goes to comboVATAccount_PreviewKeyUp.
        /// </summary>
        internal CustomPartyComboBox comboVATAccount = new CustomPartyComboBox();
        internal HorizontalStackPanel spDisbursementAccount = new HorizontalStackPanel();
        internal CustomLabel lblDisbursementAccount = new CustomLabel();
        /// <summary>
        /// Also a CustomPartyComboBox. All three of its preview events have handlers named after
        /// this combo.
        /// </summary>
        internal CustomPartyComboBox comboDisbursementAccount = new CustomPartyComboBox();
        internal HorizontalStackPanel spVehicleGroup = new HorizontalStackPanel();
        internal CustomLabel lblVehicleGroup = new CustomLabel();
        internal CustomComboBox comboVehicleGroup = new CustomComboBox();
        internal HorizontalStackPanel spCustomerGroup = new HorizontalStackPanel();
        internal CustomLabel lblCustomerGroup = new CustomLabel();
        internal CustomComboBox comboCustomerGroup = new CustomComboBox();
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
        internal HorizontalStackPanel spDivision = new HorizontalStackPanel();
        internal CustomLabel lblDivision = new CustomLabel();
        internal CustomComboBox comboDivision = new CustomComboBox();
        internal HorizontalStackPanel spReason = new HorizontalStackPanel();
        internal CustomLabel lblReason = new CustomLabel();
        internal CustomComboBox comboReason = new CustomComboBox();
        internal HorizontalStackPanel spCostCenter = new HorizontalStackPanel();
        internal CustomLabel lblCostCenter = new CustomLabel();
        internal CustomComboBox comboCostCenter = new CustomComboBox();
        internal HorizontalStackPanel spExecutive = new HorizontalStackPanel();
        internal CustomLabel lblExecutive = new CustomLabel();
        internal CustomComboBox comboExecutive = new CustomComboBox();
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
        internal HorizontalStackPanel spMobileNo = new HorizontalStackPanel();
        internal CustomLabel lblMobileNo = new CustomLabel();
        internal CustomTextBox txtMobileNo = new CustomTextBox();
        internal HorizontalStackPanel spName = new HorizontalStackPanel();
        internal CustomLabel lblName = new CustomLabel();
        internal CustomTextBox txtName = new CustomTextBox();
        internal HorizontalStackPanel spLastName = new HorizontalStackPanel();
        internal CustomLabel lblLastName = new CustomLabel();
        internal CustomTextBox txtLastName = new CustomTextBox();
        internal HorizontalStackPanel spAge = new HorizontalStackPanel();
        internal CustomLabel lblAge = new CustomLabel();
        /// <summary>
        /// The only IntTextBox in the header. Every other free-text field in this block is a
        /// CustomTextBox.
        /// </summary>
        internal IntTextBox txtAge = new IntTextBox();
        internal HorizontalStackPanel spAddress1 = new HorizontalStackPanel();
        internal CustomLabel lblAddress1 = new CustomLabel();
        internal CustomTextBox txtAddress1 = new CustomTextBox();
        internal HorizontalStackPanel spAddress2 = new HorizontalStackPanel();
        internal CustomLabel lblAddress2 = new CustomLabel();
        internal CustomTextBox txtAddress2 = new CustomTextBox();
        internal HorizontalStackPanel spCity = new HorizontalStackPanel();
        internal CustomLabel lblCity = new CustomLabel();
        internal CustomTextBox txtCity = new CustomTextBox();
        internal HorizontalStackPanel spPIN = new HorizontalStackPanel();
        internal CustomLabel lblPIN = new CustomLabel();
        internal CustomTextBox txtPIN = new CustomTextBox();
        internal HorizontalStackPanel spPhone = new HorizontalStackPanel();
        internal CustomLabel lblPhone = new CustomLabel();
        internal CustomTextBox txtPhone = new CustomTextBox();
        internal HorizontalStackPanel spEmail = new HorizontalStackPanel();
        internal CustomLabel lblEmail = new CustomLabel();
        internal CustomTextBox txtEmail = new CustomTextBox();
        internal HorizontalStackPanel spComingFrom = new HorizontalStackPanel();
        internal CustomLabel lblComingFrom = new CustomLabel();
        internal CustomTextBox txtComingFrom = new CustomTextBox();
        internal HorizontalStackPanel spRemarks = new HorizontalStackPanel();
        internal CustomLabel lblRemarks = new CustomLabel();
        internal CustomTextBox txtRemarks = new CustomTextBox();
        /// <summary>
        /// spMVS and spCSTD each hold only a caption. AddField receives null as their editor, so no
        /// control follows the label in these rows.
        /// </summary>
        internal HorizontalStackPanel spMVS = new HorizontalStackPanel();
        internal CustomLabel lblMVS = new CustomLabel();
        internal HorizontalStackPanel spCSTD = new HorizontalStackPanel();
        internal CustomLabel lblCSTD = new CustomLabel();

        /// <summary>
        /// Placed in column 1 of headerGrid. Its nesting mirrors gbSales: svSummarySalesTransaction
        /// as its Content, then wpSummary inside that.
        /// </summary>
        internal CustomGroupBox gbSummary = new CustomGroupBox();
        internal CustomScrollViewer svSummarySalesTransaction = new CustomScrollViewer();
        /// <summary>
        /// Receives eight rows from AddField, running from charges down to balance, in call order.
        /// </summary>
        internal VerticalWrapPanel wpSummary = new VerticalWrapPanel();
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
        internal HorizontalStackPanel spRoundoffType = new HorizontalStackPanel();
        internal CustomLabel lblRoundoffType = new CustomLabel();
        /// <summary>
        /// The only combo in the summary block. It has no handler subscribed in BuildLayout.
        /// </summary>
        internal CustomComboBox comboRoundoffType = new CustomComboBox();
        internal HorizontalStackPanel spRoundoff = new HorizontalStackPanel();
        internal CustomLabel lblRoundoff = new CustomLabel();
        internal DecimalTextBox txtRoundoff = new DecimalTextBox();
        internal HorizontalStackPanel spBillValue = new HorizontalStackPanel();
        internal CustomLabel lblBillValue = new CustomLabel();
        /// <summary>
        /// txtBillValue and txtBalance are CustomTextBox controls, unlike the DecimalTextBox
        /// editors above them in the summary.
        /// </summary>
        internal CustomTextBox txtBillValue = new CustomTextBox();
        internal HorizontalStackPanel spBalance = new HorizontalStackPanel();
        internal CustomLabel lblBalance = new CustomLabel();
        internal CustomTextBox txtBalance = new CustomTextBox();

        /// <summary>
        /// Hosts propertiesTabControl and is placed in row 2 of mainGridPanel.
        /// </summary>
        internal CustomScrollViewer svDataGrid = new CustomScrollViewer();
        /// <summary>
        /// Receives two tabs, VehicleModelTabItem first and productsTabItem second, so the vehicle
        /// tab comes first in the tab strip.
        /// </summary>
        internal CustomTabControl propertiesTabControl = new CustomTabControl();

        /// <summary>
        /// Its Content is bodyGrid, which holds dgBody, dgFooter and wpCustomRunBinding.
        /// </summary>
        internal CustomTabItem VehicleModelTabItem = new CustomTabItem();
        internal CustomGrid bodyGrid = new CustomGrid();
        /// <summary>
        /// Gets 33 columns, added in the order listed here. Template, combo, read-only and editable
        /// column types are mixed, and each is chosen by its field's declared type.
        /// </summary>
        internal EntryDataGrid dgBody = new EntryDataGrid();
        internal EntryDataGridTemplateColumn dgtcVehicleModel = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcVehicleCode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcDescription = new EntryDataGridReadOnlyTextColumn();
        /// <summary>
        /// The color, sales account and chassis number columns are EntryDataGridTemplateColumn
        /// instances. Size and vehicle type are EntryDataGridComboBoxColumn instances.
        /// </summary>
        internal EntryDataGridTemplateColumn dgtmpColor = new EntryDataGridTemplateColumn();
        internal EntryDataGridComboBoxColumn dgComboSize = new EntryDataGridComboBoxColumn();
        internal EntryDataGridComboBoxColumn dgComboVehicleType = new EntryDataGridComboBoxColumn();
        internal EntryDataGridTemplateColumn dgSalesAcc = new EntryDataGridTemplateColumn();
        internal EntryDataGridQtyColumn dgtcQty = new EntryDataGridQtyColumn();
        internal EntryDataGridTemplateColumn dgtmpChassisNo = new EntryDataGridTemplateColumn();
        internal EntryDataGridRateColumn dgtcRate = new EntryDataGridRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGross = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridAmountColumn dgtcDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcAddlDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcDisbursement = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcLoyalityBonus = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcCorDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcActualRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcAssVal = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridAmountColumn dgtcVAT = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcCST = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcNet = new EntryDataGridAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCharges = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcDeductions = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridAmountColumn dgtcRoundOff = new EntryDataGridAmountColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcLineInfo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridTextColumn dgtcNarration = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcNarration2 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcNarration3 = new EntryDataGridTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcVariable1 = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcVariable2 = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcVariable3 = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcVariable4 = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcVariable5 = new EntryDataGridReadOnlyTextColumn();

        /// <summary>
        /// Paired with dgBody. It has one column per body column, in the same order, which also
        /// makes 33. Where the body column is a template or combo column, the footer uses a plain
        /// text column.
        /// </summary>
        internal EntryFooterDataGrid dgFooter = new EntryFooterDataGrid();
        internal EntryDataGridTextColumn dgtcFtrVehicleModel = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVehicleCode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrDescription = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrColor = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSize = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVehicleType = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSalesAcc = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrQty = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtmpFtrChassisNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrRate = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrGross = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrAddlDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrDisbursement = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrLoyalityBonus = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrCorDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrActualRate = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrAssVal = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrVAT = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrCST = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrNet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrCharges = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrDeductions = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrRoundOffAmount = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrLineInfo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration2 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration3 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVariable1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVariable2 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVariable3 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVariable4 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVariable5 = new EntryDataGridTextColumn();

        /// <summary>
        /// Holds all 44 star labels declared below, added in declaration order. BuildLayout sets no
        /// content or handler on any of them.
        /// </summary>
        internal WrapPanel wpCustomRunBinding = new WrapPanel();
        internal Label starAgent = new Label();
        internal Label starTransporter = new Label();
        internal Label starDivision = new Label();
        internal Label starReason = new Label();
        internal Label starCostCentre = new Label();
        internal Label starVoucherType = new Label();
        internal Label starExecutive = new Label();
        internal Label starWaybill = new Label();
        internal Label starVehicle = new Label();
        internal Label starBroker = new Label();
        internal Label starDriver = new Label();
        internal Label starMobileNo = new Label();
        internal Label starName = new Label();
        internal Label starLastName = new Label();
        internal Label starAge = new Label();
        internal Label starAddress1 = new Label();
        internal Label starAddress2 = new Label();
        internal Label starCity = new Label();
        internal Label starPIN = new Label();
        internal Label starPhone = new Label();
        internal Label starEmail = new Label();
        internal Label starComingFrom = new Label();
        internal Label starRemarks = new Label();
        internal Label starColor = new Label();
        internal Label starSize = new Label();
        internal Label starCustomerAmount = new Label();
        internal Label starFinancerAmount = new Label();
        internal Label starVehicleType = new Label();
        internal Label starRate = new Label();
        internal Label starGross = new Label();
        internal Label starDiscRate = new Label();
        internal Label starDisc = new Label();
        internal Label starAddlDisc = new Label();
        internal Label starActualRate = new Label();
        internal Label starVATRate = new Label();
        internal Label starVAT = new Label();
        internal Label starCSTRate = new Label();
        internal Label starCST = new Label();
        internal Label starNet = new Label();
        internal Label starRoundOff = new Label();
        internal Label starLineInfo = new Label();
        internal Label starNarration = new Label();
        internal Label starNarration2 = new Label();
        internal Label starNarration3 = new Label();

        /// <summary>
        /// Second tab. Its Content is productsGrid, which holds dgBody1, dgFooter1 and
        /// wpCustomRunProductBinding.
        /// </summary>
        internal CustomTabItem productsTabItem = new CustomTabItem();
        internal CustomGrid productsGrid = new CustomGrid();
        /// <summary>
        /// Gets 19 columns. Only the product column is a template column. Rates such as VAT and CST
        /// are read-only rate columns, and the discount rate is a percentage column.
        /// </summary>
        internal EntryDataGrid dgBody1 = new EntryDataGrid();
        internal EntryDataGridTemplateColumn dgtmpProduct = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcCode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcDescription1 = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcGroup = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcWeight = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcBrand = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSubCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridQtyColumn dgtcQty1 = new EntryDataGridQtyColumn();
        internal EntryDataGridRateColumn dgtcRate1 = new EntryDataGridRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGross1 = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridPercentageColumn dgtcDiscRate1 = new EntryDataGridPercentageColumn();
        internal EntryDataGridAmountColumn dgtcDisc1 = new EntryDataGridAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate1 = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT1 = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcCSTRate1 = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCST1 = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcNet1 = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridTextColumn dgtcLineInfo1 = new EntryDataGridTextColumn();

        /// <summary>
        /// Parallels dgBody1 column for column (19 each). Most footer columns are text or amount
        /// columns, though the CST rate one is an EntryDataGridRateColumn.
        /// </summary>
        internal EntryFooterDataGrid dgFooter1 = new EntryFooterDataGrid();
        internal EntryDataGridTextColumn dgtcFtrProduct = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrDescription1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrGroup = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrWeight = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrBrand = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSubCategory = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrQty1 = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrRate1 = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrGross1 = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrDiscRate1 = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrDisc1 = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrVATRate1 = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrVAT1 = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrCSTRate1 = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrCST1 = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrNet1 = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrLineInfo1 = new EntryDataGridTextColumn();

        /// <summary>
        /// Holds 11 labels in declaration order.
        /// </summary>
        internal WrapPanel wpCustomRunProductBinding = new WrapPanel();
        internal Label starRate1 = new Label();
        internal Label starGross1 = new Label();
        internal Label starDiscRate1 = new Label();
        internal Label starDisc1 = new Label();
        /// <summary>
        /// Has no 1 suffix but belongs to this product panel, not wpCustomRunBinding.
        /// </summary>
        internal Label starAssVal = new Label();
        internal Label starVATRate1 = new Label();
        internal Label starVAT1 = new Label();
        internal Label starCSTRate1 = new Label();
        internal Label starCST1 = new Label();
        internal Label starNet1 = new Label();
        internal Label starLineInfo1 = new Label();

        #endregion LAYOUT FIELDS

        #region LAYOUT

        /// <summary>
        /// Builds the whole visual tree from the field controls created above and must run only
        /// once per instance. A second call would add three more row definitions and two more column
        /// definitions. It would also subscribe every handler again, so each event would fire its
        /// handler twice. Re-adding an element that already has a parent, such as wpVoucherDisplay,
        /// throws an InvalidOperationException in WPF. The tree is assembled completely and only
        /// then set as this control's Content at the end.
        /// </summary>
        private void BuildLayout()
        {
            #region MAIN GRID

            // Three rows are defined: row 0 (Auto), row 1 (hrd) and row 2 (brd). Any child without
            // Grid.SetRow falls into row 0.
            mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The add order fixes the indexes: hrd becomes 1 and brd becomes 2. Swapping these two
            // lines would swap which content gets the hrd and brd definitions, even though the
            // Grid.SetRow numbers stay the same.
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);

            // These subscriptions happen before the controls join the tree. Plain += on a detached
            // control still attaches, so the handlers are live once the control is shown.
            chbxBI.Checked += chbxImport_Checked;
            chbxBI.Unchecked += chbxImport_Unchecked;
            btnGSF.Click += btnGSF_Click;
            btnBrowse.Click += btnBrowse_Click;
            // chbxCSTD gets only this Unchecked subscription. chbxMVS gets none.
            chbxCSTD.Unchecked += chbxCSTD_Unchecked;

            // Add order is display order in the strip, so lblEmpty leads and chbxCSTD ends it.
            wpVoucherDisplay.Children.Add(lblEmpty);
            wpVoucherDisplay.Children.Add(chbxBI);
            wpVoucherDisplay.Children.Add(btnGSF);
            wpVoucherDisplay.Children.Add(btnBrowse);
            wpVoucherDisplay.Children.Add(chbxMVS);
            wpVoucherDisplay.Children.Add(chbxCSTD);
            // No Grid.SetRow is called for the strip, so it stays in row 0, the Auto row.
            mainGridPanel.Children.Add(wpVoucherDisplay);

            // HeaderColumn must be added before SummryColumn, because gbSummary is later placed by
            // index 1 and gbSales relies on the default index 0.
            headerGrid.ColumnDefinitions.Add(HeaderColumn);
            headerGrid.ColumnDefinitions.Add(SummryColumn);
            // headerGrid goes in row 1, below the wpVoucherDisplay strip, and svDataGrid in row 2.
            Grid.SetRow(headerGrid, 1);
            // headerGrid is added after its column definitions exist but before its children. Grid
            // resolves attached row and column values at layout time, so this order is not
            // required.
            mainGridPanel.Children.Add(headerGrid);

            #endregion MAIN GRID

            #region HEADER

            // Preview events are tunneling events, so these handlers see text and key input before
            // the combo boxes' own processing.
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;
            comboFinancer.PreviewTextInput += comboFinancer_PreviewTextInput;
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            comboContraAccount.PreviewKeyUp += comboContraAccount_PreviewKeyUp;
            // comboVATAccount's text-input and key-down handlers are the comboAccount_ pair, while
            // its key-up has its own handler. Renaming or splitting those shared handler names
            // means updating these two lines.
            comboVATAccount.PreviewTextInput += comboAccount_PreviewTextInput;
            comboVATAccount.PreviewKeyDown += comboAccount_PreviewKeyDown;
            comboVATAccount.PreviewKeyUp += comboVATAccount_PreviewKeyUp;
            comboDisbursementAccount.PreviewTextInput += comboDisbursementAccount_PreviewTextInput;
            comboDisbursementAccount.PreviewKeyDown += comboDisbursementAccount_PreviewKeyDown;
            comboDisbursementAccount.PreviewKeyUp += comboDisbursementAccount_PreviewKeyUp;

            // Each AddField call appends one row to the end of wpHeader. Moving a call moves that
            // field in the visible sequence, and passing the same stack panel twice would throw,
            // because the panel would already have a parent.
            AddField(wpHeader, spDate, lblDate, dpDate);
            AddField(wpHeader, spBranch, lblBranch, comboBranch);
            AddField(wpHeader, spLocation, lblLocation, comboLocation);
            AddField(wpHeader, spStorageBin, lblStorageBin, comboStorageBin);
            AddField(wpHeader, spParty, lblParty, comboParty);
            AddField(wpHeader, spFinancer, lblFinancer, comboFinancer);
            AddField(wpHeader, spFinancerAmount, lblFinancerAmount, txtFinancerAmount);
            AddField(wpHeader, spCustomerAmount, lblCustomerAmount, txtCustomerAmount);
            AddField(wpHeader, spDueDate, lblDueDate, dpDueDate);
            AddField(wpHeader, spContraAccount, lblContraAccount, comboContraAccount);
            AddField(wpHeader, spVATAccount, lblVATAccount, comboVATAccount);
            AddField(wpHeader, spDisbursementAccount, lblDisbursementAccount, comboDisbursementAccount);
            AddField(wpHeader, spVehicleGroup, lblVehicleGroup, comboVehicleGroup);
            AddField(wpHeader, spCustomerGroup, lblCustomerGroup, comboCustomerGroup);
            AddField(wpHeader, spTaxClass, lblTaxClass, comboTaxClass);
            AddField(wpHeader, spPriceList, lblPriceList, comboPriceList);
            AddField(wpHeader, spVoucherType, lblVoucherType, comboVoucherType);
            AddField(wpHeader, spAgent, lblAgent, comboAgent);
            AddField(wpHeader, spTransporter, lblTransporter, comboTransporter);
            AddField(wpHeader, spDivision, lblDivision, comboDivision);
            AddField(wpHeader, spReason, lblReason, comboReason);
            AddField(wpHeader, spCostCenter, lblCostCenter, comboCostCenter);
            AddField(wpHeader, spExecutive, lblExecutive, comboExecutive);
            AddField(wpHeader, spRefBillNo, lblRefBillNo, txtRefBillNo);
            AddField(wpHeader, spRefBillDate, lblRefBillDate, dpRefBillDate);
            AddField(wpHeader, spLRNo, lblLRNo, txtLRNo);
            AddField(wpHeader, spLRDate, lblLRDate, dpLRDate);
            AddField(wpHeader, spBroker, lblBroker, txtBroker);
            AddField(wpHeader, spWaybill, lblWaybill, txtWaybill);
            AddField(wpHeader, spVehicle, lblVehicle, txtVehicle);
            AddField(wpHeader, spDriver, lblDriver, txtDriver);
            AddField(wpHeader, spMobileNo, lblMobileNo, txtMobileNo);
            AddField(wpHeader, spName, lblName, txtName);
            AddField(wpHeader, spLastName, lblLastName, txtLastName);
            AddField(wpHeader, spAge, lblAge, txtAge);
            AddField(wpHeader, spAddress1, lblAddress1, txtAddress1);
            AddField(wpHeader, spAddress2, lblAddress2, txtAddress2);
            AddField(wpHeader, spCity, lblCity, txtCity);
            AddField(wpHeader, spPIN, lblPIN, txtPIN);
            AddField(wpHeader, spPhone, lblPhone, txtPhone);
            AddField(wpHeader, spEmail, lblEmail, txtEmail);
            AddField(wpHeader, spComingFrom, lblComingFrom, txtComingFrom);
            AddField(wpHeader, spRemarks, lblRemarks, txtRemarks);
            // A null editor makes AddField add only the caption, giving a label-only row.
            AddField(wpHeader, spMVS, lblMVS, null);
            AddField(wpHeader, spCSTD, lblCSTD, null);

            // The panel must become the scroll viewer's Content, and the scroll viewer the group
            // box's Content. Setting either Content a second time with an element that already has
            // a parent would throw.
            svheaderSalesTransaction.Content = wpHeader;
            gbSales.Content = svheaderSalesTransaction;
            // With no Grid.SetColumn call, gbSales sits in column 0 (HeaderColumn).
            headerGrid.Children.Add(gbSales);

            #endregion HEADER

            #region SUMMARY

            // Same AddField pattern as the header. Eight summary rows are appended to wpSummary in
            // call order.
            AddField(wpSummary, spCharges, lblCharges, txtCharges);
            AddField(wpSummary, spDeductions, lblDeductions, txtDeductions);
            AddField(wpSummary, spBillDiscRate, lblBillDiscRate, txtBillDiscRate);
            AddField(wpSummary, spBillDisc, lblBillDisc, txtBillDisc);
            AddField(wpSummary, spRoundoffType, lblRoundoffType, comboRoundoffType);
            AddField(wpSummary, spRoundoff, lblRoundoff, txtRoundoff);
            AddField(wpSummary, spBillValue, lblBillValue, txtBillValue);
            AddField(wpSummary, spBalance, lblBalance, txtBalance);

            svSummarySalesTransaction.Content = wpSummary;
            gbSummary.Content = svSummarySalesTransaction;
            // Puts the summary box in SummryColumn. Without this line it would share column 0 with
            // gbSales.
            Grid.SetColumn(gbSummary, 1);
            headerGrid.Children.Add(gbSummary);

            #endregion SUMMARY

            #region VEHICLE MODELS

            // Body column order here is the on-screen order. It has to stay parallel to the
            // dgFooter list below.
            dgBody.Columns.Add(dgtcVehicleModel);
            dgBody.Columns.Add(dgtcVehicleCode);
            dgBody.Columns.Add(dgtcDescription);
            dgBody.Columns.Add(dgtmpColor);
            dgBody.Columns.Add(dgComboSize);
            dgBody.Columns.Add(dgComboVehicleType);
            dgBody.Columns.Add(dgSalesAcc);
            dgBody.Columns.Add(dgtcQty);
            dgBody.Columns.Add(dgtmpChassisNo);
            dgBody.Columns.Add(dgtcRate);
            dgBody.Columns.Add(dgtcGross);
            dgBody.Columns.Add(dgtcDisc);
            dgBody.Columns.Add(dgtcAddlDisc);
            dgBody.Columns.Add(dgtcDisbursement);
            dgBody.Columns.Add(dgtcLoyalityBonus);
            dgBody.Columns.Add(dgtcCorDisc);
            dgBody.Columns.Add(dgtcActualRate);
            dgBody.Columns.Add(dgtcAssVal);
            dgBody.Columns.Add(dgtcVAT);
            dgBody.Columns.Add(dgtcCST);
            dgBody.Columns.Add(dgtcNet);
            dgBody.Columns.Add(dgtcCharges);
            dgBody.Columns.Add(dgtcDeductions);
            dgBody.Columns.Add(dgtcRoundOff);
            dgBody.Columns.Add(dgtcLineInfo);
            dgBody.Columns.Add(dgtcNarration);
            dgBody.Columns.Add(dgtcNarration2);
            dgBody.Columns.Add(dgtcNarration3);
            dgBody.Columns.Add(dgtcVariable1);
            dgBody.Columns.Add(dgtcVariable2);
            dgBody.Columns.Add(dgtcVariable3);
            dgBody.Columns.Add(dgtcVariable4);
            dgBody.Columns.Add(dgtcVariable5);
            // dgBody is added to bodyGrid first, then dgFooter, then wpCustomRunBinding. No
            // Grid.SetRow or SetColumn is applied to them in BuildLayout.
            bodyGrid.Children.Add(dgBody);

            // Built position for position against the dgBody list above, 33 entries each. A column
            // added, removed or moved in dgBody needs the matching edit here to keep the two lists
            // aligned.
            dgFooter.Columns.Add(dgtcFtrVehicleModel);
            dgFooter.Columns.Add(dgtcFtrVehicleCode);
            dgFooter.Columns.Add(dgtcFtrDescription);
            dgFooter.Columns.Add(dgtcFtrColor);
            dgFooter.Columns.Add(dgtcFtrSize);
            dgFooter.Columns.Add(dgtcFtrVehicleType);
            dgFooter.Columns.Add(dgtcFtrSalesAcc);
            dgFooter.Columns.Add(dgtcFtrQty);
            dgFooter.Columns.Add(dgtmpFtrChassisNo);
            dgFooter.Columns.Add(dgtcFtrRate);
            dgFooter.Columns.Add(dgtcFtrGross);
            dgFooter.Columns.Add(dgtcFtrDisc);
            dgFooter.Columns.Add(dgtcFtrAddlDisc);
            dgFooter.Columns.Add(dgtcFtrDisbursement);
            dgFooter.Columns.Add(dgtcFtrLoyalityBonus);
            dgFooter.Columns.Add(dgtcFtrCorDisc);
            dgFooter.Columns.Add(dgtcFtrActualRate);
            dgFooter.Columns.Add(dgtcFtrAssVal);
            dgFooter.Columns.Add(dgtcFtrVAT);
            dgFooter.Columns.Add(dgtcFtrCST);
            dgFooter.Columns.Add(dgtcFtrNet);
            dgFooter.Columns.Add(dgtcFtrCharges);
            dgFooter.Columns.Add(dgtcFtrDeductions);
            dgFooter.Columns.Add(dgtcFtrRoundOffAmount);
            dgFooter.Columns.Add(dgtcFtrLineInfo);
            dgFooter.Columns.Add(dgtcFtrNarration);
            dgFooter.Columns.Add(dgtcFtrNarration2);
            dgFooter.Columns.Add(dgtcFtrNarration3);
            dgFooter.Columns.Add(dgtcFtrVariable1);
            dgFooter.Columns.Add(dgtcFtrVariable2);
            dgFooter.Columns.Add(dgtcFtrVariable3);
            dgFooter.Columns.Add(dgtcFtrVariable4);
            dgFooter.Columns.Add(dgtcFtrVariable5);
            bodyGrid.Children.Add(dgFooter);

            // All 44 star labels go into one WrapPanel. Each Label can have only one parent, so
            // none of them can also be placed elsewhere in the tree.
            wpCustomRunBinding.Children.Add(starAgent);
            wpCustomRunBinding.Children.Add(starTransporter);
            wpCustomRunBinding.Children.Add(starDivision);
            wpCustomRunBinding.Children.Add(starReason);
            wpCustomRunBinding.Children.Add(starCostCentre);
            wpCustomRunBinding.Children.Add(starVoucherType);
            wpCustomRunBinding.Children.Add(starExecutive);
            wpCustomRunBinding.Children.Add(starWaybill);
            wpCustomRunBinding.Children.Add(starVehicle);
            wpCustomRunBinding.Children.Add(starBroker);
            wpCustomRunBinding.Children.Add(starDriver);
            wpCustomRunBinding.Children.Add(starMobileNo);
            wpCustomRunBinding.Children.Add(starName);
            wpCustomRunBinding.Children.Add(starLastName);
            wpCustomRunBinding.Children.Add(starAge);
            wpCustomRunBinding.Children.Add(starAddress1);
            wpCustomRunBinding.Children.Add(starAddress2);
            wpCustomRunBinding.Children.Add(starCity);
            wpCustomRunBinding.Children.Add(starPIN);
            wpCustomRunBinding.Children.Add(starPhone);
            wpCustomRunBinding.Children.Add(starEmail);
            wpCustomRunBinding.Children.Add(starComingFrom);
            wpCustomRunBinding.Children.Add(starRemarks);
            wpCustomRunBinding.Children.Add(starColor);
            wpCustomRunBinding.Children.Add(starSize);
            wpCustomRunBinding.Children.Add(starCustomerAmount);
            wpCustomRunBinding.Children.Add(starFinancerAmount);
            wpCustomRunBinding.Children.Add(starVehicleType);
            wpCustomRunBinding.Children.Add(starRate);
            wpCustomRunBinding.Children.Add(starGross);
            wpCustomRunBinding.Children.Add(starDiscRate);
            wpCustomRunBinding.Children.Add(starDisc);
            wpCustomRunBinding.Children.Add(starAddlDisc);
            wpCustomRunBinding.Children.Add(starActualRate);
            wpCustomRunBinding.Children.Add(starVATRate);
            wpCustomRunBinding.Children.Add(starVAT);
            wpCustomRunBinding.Children.Add(starCSTRate);
            wpCustomRunBinding.Children.Add(starCST);
            wpCustomRunBinding.Children.Add(starNet);
            wpCustomRunBinding.Children.Add(starRoundOff);
            wpCustomRunBinding.Children.Add(starLineInfo);
            wpCustomRunBinding.Children.Add(starNarration);
            wpCustomRunBinding.Children.Add(starNarration2);
            wpCustomRunBinding.Children.Add(starNarration3);
            // wpCustomRunBinding is the last of bodyGrid's three children.
            bodyGrid.Children.Add(wpCustomRunBinding);

            // bodyGrid becomes the first tab's Content before that tab is added to the tab
            // control.
            VehicleModelTabItem.Content = bodyGrid;
            propertiesTabControl.Items.Add(VehicleModelTabItem);

            #endregion VEHICLE MODELS

            #region PRODUCTS

            // Product columns are added in display order, and dgFooter1 mirrors them one to one.
            dgBody1.Columns.Add(dgtmpProduct);
            dgBody1.Columns.Add(dgtcCode);
            dgBody1.Columns.Add(dgtcDescription1);
            dgBody1.Columns.Add(dgtcGroup);
            dgBody1.Columns.Add(dgtcWeight);
            dgBody1.Columns.Add(dgtcBrand);
            dgBody1.Columns.Add(dgtcCategory);
            dgBody1.Columns.Add(dgtcSubCategory);
            dgBody1.Columns.Add(dgtcQty1);
            dgBody1.Columns.Add(dgtcRate1);
            dgBody1.Columns.Add(dgtcGross1);
            dgBody1.Columns.Add(dgtcDiscRate1);
            dgBody1.Columns.Add(dgtcDisc1);
            dgBody1.Columns.Add(dgtcVATRate1);
            dgBody1.Columns.Add(dgtcVAT1);
            dgBody1.Columns.Add(dgtcCSTRate1);
            dgBody1.Columns.Add(dgtcCST1);
            dgBody1.Columns.Add(dgtcNet1);
            dgBody1.Columns.Add(dgtcLineInfo1);
            productsGrid.Children.Add(dgBody1);

            // Footer list for the products tab, parallel to dgBody1 with 19 entries each. Changes
            // to one list need the same change in the other.
            dgFooter1.Columns.Add(dgtcFtrProduct);
            dgFooter1.Columns.Add(dgtcFtrCode);
            dgFooter1.Columns.Add(dgtcFtrDescription1);
            dgFooter1.Columns.Add(dgtcFtrGroup);
            dgFooter1.Columns.Add(dgtcFtrWeight);
            dgFooter1.Columns.Add(dgtcFtrBrand);
            dgFooter1.Columns.Add(dgtcFtrCategory);
            dgFooter1.Columns.Add(dgtcFtrSubCategory);
            dgFooter1.Columns.Add(dgtcFtrQty1);
            dgFooter1.Columns.Add(dgtcFtrRate1);
            dgFooter1.Columns.Add(dgtcFtrGross1);
            dgFooter1.Columns.Add(dgtcFtrDiscRate1);
            dgFooter1.Columns.Add(dgtcFtrDisc1);
            dgFooter1.Columns.Add(dgtcFtrVATRate1);
            dgFooter1.Columns.Add(dgtcFtrVAT1);
            dgFooter1.Columns.Add(dgtcFtrCSTRate1);
            dgFooter1.Columns.Add(dgtcFtrCST1);
            dgFooter1.Columns.Add(dgtcFtrNet1);
            dgFooter1.Columns.Add(dgtcFtrLineInfo1);
            productsGrid.Children.Add(dgFooter1);

            // The 11 product-side labels, including starAssVal, are collected in their own panel,
            // separate from wpCustomRunBinding.
            wpCustomRunProductBinding.Children.Add(starRate1);
            wpCustomRunProductBinding.Children.Add(starGross1);
            wpCustomRunProductBinding.Children.Add(starDiscRate1);
            wpCustomRunProductBinding.Children.Add(starDisc1);
            wpCustomRunProductBinding.Children.Add(starAssVal);
            wpCustomRunProductBinding.Children.Add(starVATRate1);
            wpCustomRunProductBinding.Children.Add(starVAT1);
            wpCustomRunProductBinding.Children.Add(starCSTRate1);
            wpCustomRunProductBinding.Children.Add(starCST1);
            wpCustomRunProductBinding.Children.Add(starNet1);
            wpCustomRunProductBinding.Children.Add(starLineInfo1);
            productsGrid.Children.Add(wpCustomRunProductBinding);

            // productsGrid becomes the second tab's Content, and the tab is then added after
            // VehicleModelTabItem.
            productsTabItem.Content = productsGrid;
            propertiesTabControl.Items.Add(productsTabItem);

            #endregion PRODUCTS

            // The whole tab control sits inside a scroll viewer. Grid.SetRow then puts that scroll
            // viewer in row 2 (brd), below the row-1 content.
            svDataGrid.Content = propertiesTabControl;
            Grid.SetRow(svDataGrid, 2);
            // svDataGrid is the third and last child of mainGridPanel.
            mainGridPanel.Children.Add(svDataGrid);

            // Runs only after every nested panel, grid and tab has been filled, so the whole tree
            // is attached as a single assignment.
            this.Content = mainGridPanel;
        }

        /// <summary>
        /// Appends one labelled row to a container. The caption goes first and the editor second
        /// inside the HorizontalStackPanel, then that panel goes to the end of container. A null
        /// editor yields a caption-only row.
        /// </summary>
        private static void AddField(Panel container, HorizontalStackPanel row, UIElement caption, UIElement editor)
        {
            // Caption first, so it appears to the left of the editor in the horizontal panel.
            row.Children.Add(caption);
            // Skipped for the null editors passed with spMVS and spCSTD. Adding null to Children
            // would throw.
            if (editor != null)
                row.Children.Add(editor);
            // Appending last means call order equals display order. The same row panel passed
            // twice throws, because it already has a parent.
            container.Children.Add(row);
        }

        #endregion LAYOUT
    }
}
