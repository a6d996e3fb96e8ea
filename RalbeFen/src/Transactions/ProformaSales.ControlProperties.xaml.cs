/*
 * Exposes the named visual elements of the ProformaSales control as public getter-only properties,
 * so other code can reach them without going through the fields directly. Each getter returns its
 * backing field unchanged, with no caching, checks or side effects, so a read always sees whatever
 * the field holds at that moment. The properties follow the screen's layout in groups: the outer
 * grid and its two row definitions, header fields built as panel, label and input triples, a
 * summary panel of totals, the columns of the body entry grid, a footer grid whose columns shadow
 * most body columns, and a set of star labels named after individual columns or fields.
 */
using System.Data.OleDb;
using System.Windows;
using WinForms = System.Windows.Forms;
using System.Windows.Controls;
using TalleTor.Rules;
using TalleTor.Helpers;
using GarlaRex.ControlFactory;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for ProformaSales.xaml
    /// </summary>
    public partial class ProformaSales : UserControl, ITransaction
    {
        #region Properties

        /// <summary>
        /// Getter-only, so callers can change the grid's contents and settings but cannot replace
        /// the grid through this property. Like every property below, it returns null if read
        /// before its backing field is assigned.
        /// </summary>
        public CustomGrid MainGridControl { get { return mainGridPanel; } }

        /// <summary>
        /// Returns the RowDefinition object itself, because it is a reference type, so a caller
        /// that sets Height on it changes the same definition everyone else sees, not a copy.
        /// </summary>
        public RowDefinition RowDefinitionHr { get { return hrd; } }

        /// <summary>
        /// Same reference rule as RowDefinitionHr. If two callers set Height on this shared
        /// definition, the last write wins.
        /// </summary>
        public RowDefinition RowDefinitionBr { get { return brd; } }

        /// <summary>
        /// A plain WPF Label, unlike the CustomLabel used for field captions below, so only members
        /// of the base Label type are reachable through this property.
        /// </summary>
        public Label LabelEmpty { get { return lblEmpty; } }

        public CustomGrid HeaderGrid { get { return headerGrid; } }

        /// <summary>
        /// The group box that holds the header area. It is one of two CustomGroupBox properties;
        /// the other is GroupBoxSummary further down.
        /// </summary>
        public CustomGroupBox GroupBoxSales { get { return gbSales; } }

        /// <summary>
        /// The property name does not match the field it returns: it hands back
        /// svheaderSalesTransaction. Search for that field name when tracing where this scroll
        /// viewer is declared.
        /// </summary>
        public CustomScrollViewer SVHeaderOtherTransaction { get { return svheaderSalesTransaction; } }

        /// <summary>
        /// The wrap panel that contains the header rows. From here on, most header inputs come as a
        /// panel, label and control triple, each exposed as its own property, so a caller can act
        /// on the whole row through the panel or on the caption and input separately.
        /// </summary>
        public VerticalWrapPanel WrapPanelHeader { get { return wpHeader; } }

        public HorizontalStackPanel StakPanelDate { get { return spDate; } }

        public CustomLabel LabelDate { get { return lblDate; } }

        /// <summary>
        /// The only header date input typed as HeaderDatePicker. The due date, reference bill date
        /// and LR date pickers further down are TransDatePicker, so code that works with both kinds
        /// must go through the members each type offers.
        /// </summary>
        public HeaderDatePicker DatePickerDate { get { return dpDate; } }

        public HorizontalStackPanel StakPanelBranch { get { return spBranch; } }

        public CustomLabel LabelBranch { get { return lblBranch; } }

        /// <summary>
        /// Typed as CustomAdvComboBox, unlike the CustomComboBox used for currency and most other
        /// header lists. The only other property of this type is ComboSumWSProduct in the summary
        /// panel.
        /// </summary>
        public CustomAdvComboBox ComboBoxBranch { get { return comboBranch; } }

        public HorizontalStackPanel StakPanelCurrency { get { return spCurrency; } }

        public CustomLabel LabelCurrency { get { return lblCurrency; } }

        public CustomComboBox ComboBoxCurrency { get { return comboCurrency; } }

        /// <summary>
        /// Property names such as StakPanelExch and StakPanelExchRate are abbreviated while their
        /// fields are spelled out (spExchangeRateType, spExchangeRate). Match each property to its
        /// field by the getter, not by name.
        /// </summary>
        public HorizontalStackPanel StakPanelExch { get { return spExchangeRateType; } }

        public CustomLabel LabelExch { get { return lblExchangeRateType; } }

        public CustomComboBox ComboExchangeRateType { get { return comboExchangeRateType; } }

        public HorizontalStackPanel StakPanelExchRate { get { return spExchangeRate; } }

        public CustomLabel LabelExchRate { get { return lblExchangeRate; } }

        /// <summary>
        /// One of only two header inputs typed as DecimalTextBox; the other is TextBoxDiscRate.
        /// Most other numeric-sounding header fields below are plain CustomTextBox.
        /// </summary>
        public DecimalTextBox TextBoxExchangeRate { get { return txtExchangeRate; } }

        public HorizontalStackPanel StakPanelLocation { get { return spLocation; } }

        public CustomLabel LabelLocation { get { return lblLocation; } }

        /// <summary>
        /// Location, storage bin and reserve bin each have their own panel, label and
        /// CustomComboBox triple. LabelStarLocation and LabelStarStorageBin at the end of the file
        /// share names with the first two.
        /// </summary>
        public CustomComboBox ComboLocation { get { return comboLocation; } }

        public HorizontalStackPanel StakPanelStorageBin { get { return spStorageBin; } }

        public CustomLabel LabelStorageBin { get { return lblStorageBin; } }

        public CustomComboBox ComboStorageBin { get { return comboStorageBin; } }

        public HorizontalStackPanel StakPanelReserveBin { get { return spReserveBin; } }

        public CustomLabel LabelReserveBin { get { return lblReserveBin; } }

        public CustomComboBox ComboReserveBin { get { return comboReserveBin; } }

        public HorizontalStackPanel StakPanelPartyAlias { get { return spPartyAlias; } }

        public CustomLabel LabelPartyAlias { get { return lblPartyAlias; } }

        /// <summary>
        /// Both the party alias and the party inputs are CustomPartyComboBox, exposed as two
        /// separate instances. These getters do not link them: changing the selection in one does
        /// nothing to the other here.
        /// </summary>
        public CustomPartyComboBox ComboBoxPartyAlias { get { return comboPartyAlias; } }

        public HorizontalStackPanel StakPanelParty { get { return spParty; } }

        public CustomLabel LabelParty { get { return lblParty; } }

        public CustomPartyComboBox ComboBoxParty { get { return comboParty; } }

        public HorizontalStackPanel StakPanelEmail { get { return spEmail; } }

        public CustomLabel LabelEmail { get { return lblEmail; } }

        /// <summary>
        /// Email, mobile number, customer, group and description are all plain CustomTextBox
        /// inputs. None of them restricts input by type at the property level.
        /// </summary>
        public CustomTextBox TextBoxEmail { get { return txtEmail; } }

        public HorizontalStackPanel StakPanelMobileNo { get { return spMobileNo; } }

        public CustomLabel LabelMobileNo { get { return lblMobileNo; } }

        public CustomTextBox TextBoxMobileNo { get { return txtMobileNo; } }

        public HorizontalStackPanel StakPanelCustomers { get { return spCustomer; } }

        public CustomLabel LabelCustomers { get { return lblCustomer; } }

        public CustomTextBox TextBoxCustomer { get { return txtCustomer; } }

        public HorizontalStackPanel StakPanelGroup { get { return spGroup; } }

        public CustomLabel LabelGroup { get { return lblGroup; } }

        public CustomTextBox TextBoxGroup { get { return txtGroup; } }

        public HorizontalStackPanel StakPanelDescription { get { return spDescription; } }

        public CustomLabel LabelDescription { get { return lblDescription; } }

        public CustomTextBox TextBoxDescription { get { return txtDescription; } }

        public HorizontalStackPanel StakPanelCreditLimit { get { return spCreditLimit; } }

        public CustomLabel LabelCreditLimit { get { return lblCreditLimit; } }

        /// <summary>
        /// Credit limit, credit days, lead days and party balance are typed as CustomTextBox rather
        /// than DecimalTextBox. Code that reads them gets the general text box type and must do any
        /// numeric conversion itself.
        /// </summary>
        public CustomTextBox TextBoxCreditLimit { get { return txtCreditLimit; } }

        /// <summary>
        /// The name uses a lowercase "p" and adds "Party", but the getter returns spCreditDays, the
        /// panel for the credit days row, which pairs with LabelCreditDays and TextBoxCreditDays.
        /// </summary>
        public HorizontalStackPanel StakpanelPartyCreditDays { get { return spCreditDays; } }

        public CustomLabel LabelCreditDays { get { return lblCreditDays; } }

        public CustomTextBox TextBoxCreditDays { get { return txtCreditDays; } }

        public HorizontalStackPanel StakPanelLeadDays { get { return spLeadDays; } }

        public CustomLabel LabelLeadDays { get { return lblLeadDays; } }

        public CustomTextBox TextBoxLeadDays { get { return txtLeadDays; } }

        public HorizontalStackPanel StakPanelPartyBalance { get { return spPartyBalance; } }

        public CustomLabel LabelPartyBalance { get { return lblPartyBalance; } }

        public CustomTextBox TextBoxPartyBalance { get { return txtPartyBalance; } }

        public HorizontalStackPanel StakPanelDueDate { get { return spDueDate; } }

        public CustomLabel LabelDueDate { get { return lblDueDate; } }

        /// <summary>
        /// Due date input, typed as TransDatePicker like the reference bill date and LR date
        /// pickers, not as the HeaderDatePicker used for the main date.
        /// </summary>
        public TransDatePicker DatePickerDueDate { get { return dpDueDate; } }

        public HorizontalStackPanel StakPanelTaxClass { get { return spTaxClass; } }

        public CustomLabel LabelTaxClass { get { return lblTaxClass; } }

        /// <summary>
        /// Tax class, price list, voucher type, agent, transporter, executive and cost centre all
        /// use CustomComboBox. The header executive combo is separate from the per-row executive
        /// combo column in the body grid.
        /// </summary>
        public CustomComboBox ComboBoxTaxClass { get { return comboTaxClass; } }

        public HorizontalStackPanel StakPanelPriceList { get { return spPriceList; } }

        public CustomLabel LabelPriceList { get { return lblPriceList; } }

        public CustomComboBox ComboBoxPriceList { get { return comboPriceList; } }

        public HorizontalStackPanel StakPanelVoucherType { get { return spVoucherType; } }

        public CustomLabel LabelVoucherType { get { return lblVoucherType; } }

        public CustomComboBox ComboBoxVoucherType { get { return comboVoucherType; } }

        public HorizontalStackPanel StakPanelAgent { get { return spAgent; } }

        public CustomLabel LabelAgent { get { return lblAgent; } }

        public CustomComboBox ComboAgent { get { return comboAgent; } }

        public HorizontalStackPanel StakPanelTransporter { get { return spTransporter; } }

        public CustomLabel LabelTransporter { get { return lblTransporter; } }

        public CustomComboBox ComboBoxTransporter { get { return comboTransporter; } }

        public HorizontalStackPanel StakPanelExecutive { get { return spExecutive; } }

        public CustomLabel LabelExecutive { get { return lblExecutive; } }

        public CustomComboBox ComboExecutive { get { return comboExecutive; } }

        public HorizontalStackPanel StakPanelCostCentre { get { return spCostCentre; } }

        public CustomLabel LabelCostCentre { get { return lblCostCentre; } }

        public CustomComboBox ComboCostCentre { get { return comboCostCentre; } }

        public HorizontalStackPanel StakPanelCopyVNo { get { return spCopyVNo; } }

        public CustomLabel LabelCopyVNo { get { return lblCopyVNo; } }

        /// <summary>
        /// Typed as TextBoxInStakePanel, the only property of that type in the class. Its name says
        /// CopyPerfNo, but it returns txtCopyVNo, which matches StakPanelCopyVNo and LabelCopyVNo
        /// above.
        /// </summary>
        public TextBoxInStakePanel TextBoxCopyPerfNo { get { return txtCopyVNo; } }

        public HorizontalStackPanel StakPanelRefBillNo { get { return spRefBillNo; } }

        public CustomLabel LabelRefBillNo { get { return lblRefBillNo; } }

        public CustomTextBox TextBoxRefBillNo { get { return txtRefBillNo; } }

        public HorizontalStackPanel StakPanelRefBillDate { get { return spRefBillDate; } }

        public CustomLabel LabelRefBillDate { get { return lblRefBillDate; } }

        /// <summary>
        /// Reference bill date picker. Its bill number partner, TextBoxRefBillNo, is a separate
        /// CustomTextBox exposed just above.
        /// </summary>
        public TransDatePicker DatePickerRefBillDate { get { return dpRefBillDate; } }

        public HorizontalStackPanel StakPanelLRNo { get { return spLRNo; } }

        public CustomLabel LabelLRNo { get { return lblLRNo; } }

        /// <summary>
        /// LR number and LR date follow the same text box and date picker pairing as the reference
        /// bill fields.
        /// </summary>
        public CustomTextBox TextBoxLRNo { get { return txtLRNo; } }

        public HorizontalStackPanel StakPanelLRDate { get { return spLRDate; } }

        public CustomLabel LabelLRDate { get { return lblLRDate; } }

        public TransDatePicker DatePickerLRDate { get { return dpLRDate; } }

        public HorizontalStackPanel StakPanelBroker { get { return spBroker; } }

        public CustomLabel LabelBroker { get { return lblBroker; } }

        public CustomTextBox TextBoxBroker { get { return txtBroker; } }

        public HorizontalStackPanel StakPanelWaybill { get { return spWaybill; } }

        public CustomLabel LabelWaybill { get { return lblWaybill; } }

        public CustomTextBox TextBoxWaybill { get { return txtWaybill; } }

        public HorizontalStackPanel StakPanelVehicle { get { return spVehicle; } }

        public CustomLabel LabelVehicle { get { return lblVehicle; } }

        /// <summary>
        /// Broker, waybill, vehicle and driver are free-text CustomTextBox inputs, each with its
        /// own panel and label.
        /// </summary>
        public CustomTextBox TextBoxVehicle { get { return txtVehicle; } }

        public HorizontalStackPanel StakPanelDriver { get { return spDriver; } }

        public CustomLabel LabelDriver { get { return lblDriver; } }

        public CustomTextBox TextBoxDriver { get { return txtDriver; } }

        public HorizontalStackPanel StakPanelDiscRate { get { return spDiscRate; } }

        public CustomLabel LabelDiscRate { get { return lblDiscRate; } }

        /// <summary>
        /// Header-level discount rate input, typed as DecimalTextBox. It is a different object from
        /// dgtcDiscRate, the per-row discount rate column in the body grid.
        /// </summary>
        public DecimalTextBox TextBoxDiscRate { get { return txtDiscRate; } }

        public HorizontalStackPanel StakPanelRemarks { get { return spRemarks; } }

        public CustomLabel LabelRemarks { get { return lblRemarks; } }

        /// <summary>
        /// Remarks is the last header row exposed as a full triple.
        /// </summary>
        public CustomTextBox TextBoxRemarks { get { return txtRemarks; } }

        /// <summary>
        /// From here to LabelAVDB, each row exposes only its panel and label: charges and
        /// deductions, search panel, inclusive, document attachment, import, FM and AVDB. No input
        /// control property is given for these rows.
        /// </summary>
        public HorizontalStackPanel StakPanelCharDeduction { get { return spChargesDeductions; } }

        public CustomLabel LabelCharDeduction { get { return lblChargesDeductions; } }

        public HorizontalStackPanel StakPanelSearchPanel { get { return spSearchPanel; } }

        public CustomLabel LabelSearchPanel { get { return lblSearchPanel; } }

        public HorizontalStackPanel StakPanelInclusive { get { return spInclusive; } }

        public CustomLabel LabelInclusive { get { return lblInclusive; } }

        public HorizontalStackPanel StakPanelDocumentAttchment { get { return spDocumentAttchment; } }

        public CustomLabel LabelDocumentAttchment { get { return lblDocumentAttchment; } }

        public HorizontalStackPanel StakPanelImport { get { return spImport; } }

        public CustomLabel LabelImport { get { return lblImport; } }

        public HorizontalStackPanel StakPanelFM { get { return spFM; } }

        public CustomLabel LabelFM { get { return lblFM; } }

        public HorizontalStackPanel StakPanelAVDB { get { return spAVDB; } }

        public CustomLabel LabelAVDB { get { return lblAVDB; } }

        /// <summary>
        /// Summary group box. Its scroll viewer and wrap panel follow, then the summary rows.
        /// </summary>
        public CustomGroupBox GroupBoxSummary { get { return gbSummary; } }

        /// <summary>
        /// The name SV gives no hint of its target; it returns svSummarySalesTransaction, the
        /// scroll viewer inside the summary group.
        /// </summary>
        public CustomScrollViewer SV { get { return svSummarySalesTransaction; } }

        /// <summary>
        /// Despite the StackPanel name, this returns wpSummary, which is a VerticalWrapPanel.
        /// </summary>
        public VerticalWrapPanel StackPanelSummary { get { return wpSummary; } }

        /// <summary>
        /// This property and spSumAdd, spSumCharges, spSumRoundoff and spSumBillValue use a
        /// lowercase "sp" prefix, like field names. spSumSerialNo is the property; spSerialNo is
        /// the field it returns.
        /// </summary>
        public HorizontalStackPanel spSumSerialNo { get { return spSerialNo; } }

        public CustomLabel LabelSumSerialNo { get { return lblSerialNo; } }

        public CustomTextBox TextBoxSumSerialNo { get { return txtSerialNo; } }

        public HorizontalStackPanel StakPanelSumWSProduct { get { return spWSProduct; } }

        public CustomLabel LabelSumWSProduct { get { return lblWSProduct; } }

        /// <summary>
        /// Same CustomAdvComboBox type as ComboBoxBranch in the header.
        /// </summary>
        public CustomAdvComboBox ComboSumWSProduct { get { return comboWSProduct; } }

        /// <summary>
        /// The add row exposes only its panel and label, like the label-only header rows.
        /// </summary>
        public HorizontalStackPanel spSumAdd { get { return spAdd; } }

        public CustomLabel LabelSumAdd { get { return lblAdd; } }

        public HorizontalStackPanel spSumCharges { get { return spCharges; } }

        public CustomLabel LabelSumCharges { get { return lblCharges; } }

        /// <summary>
        /// Charges, deductions, round-off and bill value are all DecimalTextBox. The serial number
        /// above is a plain CustomTextBox.
        /// </summary>
        public DecimalTextBox TextBoxSumCharges { get { return txtCharges; } }

        public HorizontalStackPanel StakPanelSumDeductions { get { return spDeductions; } }

        public CustomLabel LabelSumDeductions { get { return lblDeductions; } }

        public DecimalTextBox TextBoxSumDeductions { get { return txtDeductions; } }

        public HorizontalStackPanel spSumRoundoff { get { return spRoundoff; } }

        public CustomLabel LabelSumRoundoff { get { return lblRoundoff; } }

        public DecimalTextBox TextBoxSumRoundoff { get { return txtRoundoff; } }

        public HorizontalStackPanel spSumBillValue { get { return spBillValue; } }

        public CustomLabel LabelSumBillValue { get { return lblBillValue; } }

        public DecimalTextBox TextBoxSumBillValue { get { return txtBillValue; } }

        /// <summary>
        /// The body area: a scroll viewer wrapping a grid that holds the EntryDataGrid, whose
        /// columns are exposed next.
        /// </summary>
        public CustomScrollViewer SVDataGrid { get { return svDataGrid; } }

        public CustomGrid BodyGridControl { get { return bodyGrid; } }

        public EntryDataGrid DataGridBody { get { return dgBody; } }

        /// <summary>
        /// The body column properties start here. Each returns the column object itself, so a
        /// change made through any of them affects the grid that holds that column.
        /// </summary>
        public EntryDataGridTemplateColumn dgtmpProductAliasColumn { get { return dgtmpProductAlias; } }

        public EntryDataGridTemplateColumn dgtmpProductColumn { get { return dgtmpProduct; } }

        /// <summary>
        /// The four image columns are template columns, as are the product alias and product
        /// columns above.
        /// </summary>
        public EntryDataGridTemplateColumn dgtcImageColumn { get { return dgtcImage; } }

        public EntryDataGridTemplateColumn dgtcImage2Column { get { return dgtcImage2; } }

        public EntryDataGridTemplateColumn dgtcImage3Column { get { return dgtcImage3; } }

        public EntryDataGridTemplateColumn dgtcImage4Column { get { return dgtcImage4; } }

        /// <summary>
        /// Code, description, HSN, group, consignment number and the attribute columns below are
        /// typed as read-only text columns.
        /// </summary>
        public EntryDataGridReadOnlyTextColumn dgtcCodeColumn { get { return dgtcCode; } }

        public EntryDataGridReadOnlyTextColumn dgtcDescriptionColumn { get { return dgtcDescription; } }

        public EntryDataGridReadOnlyTextColumn dgtcHSNColumn { get { return dgtcHSN; } }

        /// <summary>
        /// Balance, CF and QtyInBase use the read-only quantity column type, while dgtcQty further
        /// down uses the editable quantity type.
        /// </summary>
        public EntryDataGridReadOnlyQtyColumn dgtcBalanceColumn { get { return dgtcBalance; } }

        public EntryDataGridReadOnlyTextColumn dgtcGroupColumn { get { return dgtcGroup; } }

        public EntryDataGridReadOnlyAmountColumn dgtcWeightColumn { get { return dgtcWeight; } }

        public EntryDataGridReadOnlyTextColumn dgtcConsignmentNoColumn { get { return dgtcConsignmentNo; } }

        /// <summary>
        /// Two parallel sets of attribute columns follow: a T-prefixed brand, category,
        /// sub-category, type, sub-type, style and variant set, and an unprefixed brand, category,
        /// sub-category and style set.
        /// </summary>
        public EntryDataGridReadOnlyTextColumn dgtcTBrandColumn { get { return dgtcTBrand; } }

        public EntryDataGridReadOnlyTextColumn dgtcTCategoryColumn { get { return dgtcTCategory; } }

        public EntryDataGridReadOnlyTextColumn dgtcTSubCategoryColumn { get { return dgtcTSubCategory; } }

        public EntryDataGridReadOnlyTextColumn dgtcTTypeColumn { get { return dgtcTType; } }

        public EntryDataGridReadOnlyTextColumn dgtcTSubTypeColumn { get { return dgtcTSubType; } }

        public EntryDataGridReadOnlyTextColumn dgtcTStyleColumn { get { return dgtcTStyle; } }

        public EntryDataGridReadOnlyTextColumn dgtcTVariantColumn { get { return dgtcTVariant; } }

        public EntryDataGridReadOnlyTextColumn dgtcBrandColumn { get { return dgtcBrand; } }

        public EntryDataGridReadOnlyTextColumn dgtcCategoryColumn { get { return dgtcCategory; } }

        public EntryDataGridReadOnlyTextColumn dgtcSubCategoryColumn { get { return dgtcSubCategory; } }

        public EntryDataGridReadOnlyTextColumn dgtcStyleColumn { get { return dgtcStyle; } }

        /// <summary>
        /// Color and size are combo box columns in the body. Their footer counterparts,
        /// dgtcFtrColorColumn and dgtcFtrSizeColumn, are plain text columns.
        /// </summary>
        public EntryDataGridComboBoxColumn dgComboColorColumn { get { return dgComboColor; } }

        public EntryDataGridComboBoxColumn dgComboSizeColumn { get { return dgComboSize; } }

        public EntryDataGridReadOnlyTextColumn dgtcRackColumn { get { return dgtcRack; } }

        public EntryDataGridReadOnlyTextColumn dgtcStyleNoColumn { get { return dgtcStyleNo; } }

        public EntryDataGridReadOnlyTextColumn dgtcPartNo2Column { get { return dgtcPartNo2; } }

        /// <summary>
        /// Unit is a template column.
        /// </summary>
        public EntryDataGridTemplateColumn dgUnitColumn { get { return dgUnit; } }

        public EntryDataGridReadOnlyQtyColumn dgtcCFColumn { get { return dgtcCF; } }

        public EntryDataGridReadOnlyTextColumn dgtcExpiryDateColumn { get { return dgtcExpiryDate; } }

        /// <summary>
        /// The main quantity column, typed EntryDataGridQtyColumn rather than a read-only variant.
        /// </summary>
        public EntryDataGridQtyColumn dgtcQtyColumn { get { return dgtcQty; } }

        public EntryDataGridReadOnlyQtyColumn dgtcQtyInBaseColumn { get { return dgtcQtyInBase; } }

        public EntryDataGridTextColumn dgtcNarration4Column { get { return dgtcNarration4; } }



        public EntryDataGridReadOnlyAmountColumn dgtcTotalWeightColumn { get { return dgtcTotalWeight; } }

        /// <summary>
        /// MRP and Rate are EntryDataGridRateColumn, whereas the purchase and sales rate columns
        /// below are read-only amount columns.
        /// </summary>
        public EntryDataGridRateColumn dgtcMRPColumn { get { return dgtcMRP; } }

        /// <summary>
        /// RFM is a template column.
        /// </summary>
        public EntryDataGridTemplateColumn dgtcRFMColumn { get { return dgtcRFM; } }

        public EntryDataGridRateColumn dgtcRateColumn { get { return dgtcRate; } }

        public EntryDataGridReadOnlyAmountColumn dgtcPRateColumn { get { return dgtcPRate; } }

        public EntryDataGridReadOnlyAmountColumn dgtcSalesRateColumn { get { return dgtcSalesRate; } }

        public EntryDataGridReadOnlyAmountColumn dgtcGrossColumn { get { return dgtcGross; } }

        /// <summary>
        /// Gross, discount, VAT and net each have an InCC twin column, both in the body and in the
        /// footer.
        /// </summary>
        public EntryDataGridReadOnlyAmountColumn dgtcGrossInCCColumn { get { return dgtcGrossInCC; } }

        /// <summary>
        /// The discount rate column is the only EntryDataGridDependencyPercentageColumn in the
        /// class. The discount amount column beside it uses the editable amount type.
        /// </summary>
        public EntryDataGridDependencyPercentageColumn dgtcDiscRateColumn { get { return dgtcDiscRate; } }

        public EntryDataGridAmountColumn dgtcDiscColumn { get { return dgtcDisc; } }

        public EntryDataGridReadOnlyAmountColumn dgtcDiscInCCColumn { get { return dgtcDiscInCC; } }

        public EntryDataGridReadOnlyAmountColumn dgtcGrossMinusDiscColumn { get { return dgtcGrossMinusDisc; } }

        public EntryDataGridReadOnlyAmountColumn dgtcAssValColumn { get { return dgtcAssVal; } }

        /// <summary>
        /// ST, EdCess, SHEdCess and Cess rate columns are typed as read-only amount columns, while
        /// the VAT and CST rate columns below use the read-only rate type.
        /// </summary>
        public EntryDataGridReadOnlyAmountColumn dgtcSTRateColumn { get { return dgtcSTRate; } }

        public EntryDataGridReadOnlyAmountColumn dgtcSTColumn { get { return dgtcST; } }

        public EntryDataGridReadOnlyAmountColumn dgtcEdCessRateColumn { get { return dgtcEdCessRate; } }

        public EntryDataGridReadOnlyAmountColumn dgtcEdCessColumn { get { return dgtcEdCess; } }

        public EntryDataGridReadOnlyAmountColumn dgtcSHEdCessRateColumn { get { return dgtcSHEdCessRate; } }

        public EntryDataGridReadOnlyAmountColumn dgtcSHEdCessColumn { get { return dgtcSHEdCess; } }



        /// <summary>
        /// VAT rate column, typed EntryDataGridReadOnlyRateColumn; CST rate shares this type.
        /// </summary>
        public EntryDataGridReadOnlyRateColumn dgtcVATRateColumn { get { return dgtcVATRate; } }

        public EntryDataGridReadOnlyAmountColumn dgtcVATColumn { get { return dgtcVAT; } }

        public EntryDataGridReadOnlyAmountColumn dgtcVATInCCColumn { get { return dgtcVATInCC; } }

        public EntryDataGridReadOnlyRateColumn dgtcCSTRateColumn { get { return dgtcCSTRate; } }

        public EntryDataGridReadOnlyAmountColumn dgtcCSTColumn { get { return dgtcCST; } }

        public EntryDataGridReadOnlyAmountColumn dgtcCessRateColumn { get { return dgtcCessRate; } }

        public EntryDataGridReadOnlyAmountColumn dgtcCessColumn { get { return dgtcCess; } }

        public EntryDataGridReadOnlyAmountColumn dgtcNetColumn { get { return dgtcNet; } }

        public EntryDataGridReadOnlyAmountColumn dgtcNetInCCColumn { get { return dgtcNetInCC; } }

        /// <summary>
        /// A per-row executive combo column, separate from the header ComboExecutive.
        /// </summary>
        public EntryDataGridComboBoxColumn dgComboExecutiveColumn { get { return dgComboExecutive; } }

        /// <summary>
        /// LineInfo, Narration4 and Narration5 are text columns, while Narration1 is a template
        /// column.
        /// </summary>
        public EntryDataGridTextColumn dgtcLineInfoColumn { get { return dgtcLineInfo; } }

        public EntryDataGridTemplateColumn dgtcNarration1Column { get { return dgtcNarration1; } }


        public EntryDataGridTextColumn dgtcNarration5Column { get { return dgtcNarration5; } }

        /// <summary>
        /// The footer grid. Its columns use an Ftr infix, and most of them reuse the stem of a body
        /// column. The exceptions are dgtcFtrSRate for the body dgtcSalesRate, dgtcFtrGMD for
        /// dgtcGrossMinusDisc, and dgtcFtrColor, dgtcFtrSize and dgtcFtrExecutive for the three
        /// body combo columns.
        /// </summary>
        public EntryFooterDataGrid DataGridFooter { get { return dgFooter; } }

        public EntryDataGridTextColumn dgtcFtrProductAliasColumn { get { return dgtcFtrProductAlias; } }

        public EntryDataGridTextColumn dgtcFtrProductColumn { get { return dgtcFtrProduct; } }

        public EntryDataGridTextColumn dgtcFtrImageColumn { get { return dgtcFtrImage; } }

        public EntryDataGridTextColumn dgtcFtrImage2Column { get { return dgtcFtrImage2; } }

        public EntryDataGridTextColumn dgtcFtrImage3Column { get { return dgtcFtrImage3; } }

        public EntryDataGridTextColumn dgtcFtrImage4Column { get { return dgtcFtrImage4; } }


        public EntryDataGridTextColumn dgtcFtrCodeColumn { get { return dgtcFtrCode; } }

        public EntryDataGridTextColumn dgtcFtrDescriptionColumn { get { return dgtcFtrDescription; } }

        public EntryDataGridTextColumn dgtcFtrHSNColumn { get { return dgtcFtrHSN; } }

        public EntryDataGridTextColumn dgtcFtrBalanceColumn { get { return dgtcFtrBalance; } }

        public EntryDataGridTextColumn dgtcFtrGroupColumn { get { return dgtcFtrGroup; } }

        /// <summary>
        /// Footer column types do not always match their body partners. For example, the footer
        /// weight column is an editable-type amount column while the body weight column is
        /// read-only.
        /// </summary>
        public EntryDataGridAmountColumn dgtcFtrWeightColumn { get { return dgtcFtrWeight; } }

        public EntryDataGridTextColumn dgtcFtrConsignmentNoColumn { get { return dgtcFtrConsignmentNo; } }

        public EntryDataGridTextColumn dgtcFtrTBrandColumn { get { return dgtcFtrTBrand; } }

        public EntryDataGridTextColumn dgtcFtrTCategoryColumn { get { return dgtcFtrTCategory; } }

        public EntryDataGridTextColumn dgtcFtrTSubCategoryColumn { get { return dgtcFtrTSubCategory; } }

        public EntryDataGridTextColumn dgtcFtrTTypeColumn { get { return dgtcFtrTType; } }

        public EntryDataGridTextColumn dgtcFtrTSubTypeColumn { get { return dgtcFtrTSubType; } }

        public EntryDataGridTextColumn dgtcFtrTStyleColumn { get { return dgtcFtrTStyle; } }

        public EntryDataGridTextColumn dgtcFtrTVariantColumn { get { return dgtcFtrTVariant; } }

        public EntryDataGridTextColumn dgtcFtrBrandColumn { get { return dgtcFtrBrand; } }

        public EntryDataGridTextColumn dgtcFtrCategoryColumn { get { return dgtcFtrCategory; } }

        public EntryDataGridTextColumn dgtcFtrSubCategoryColumn { get { return dgtcFtrSubCategory; } }

        public EntryDataGridTextColumn dgtcFtrColorColumn { get { return dgtcFtrColor; } }

        public EntryDataGridTextColumn dgtcFtrSizeColumn { get { return dgtcFtrSize; } }

        public EntryDataGridTextColumn dgtcFtrRackColumn { get { return dgtcFtrRack; } }

        public EntryDataGridTextColumn dgtcFtrStyleNoColumn { get { return dgtcFtrStyleNo; } }

        public EntryDataGridTextColumn dgtcFtrPartNo2Column { get { return dgtcFtrPartNo2; } }

        public EntryDataGridTextColumn dgtcFtrUnitColumn { get { return dgtcFtrUnit; } }

        public EntryDataGridTextColumn dgtcFtrCFColumn { get { return dgtcFtrCF; } }

        /// <summary>
        /// The only footer property without a "Column" suffix. It is typed as the base
        /// DataGridTextColumn, and its field is spelled with a lowercase "ftr" (dgtcftrExpiryDate).
        /// </summary>
        public DataGridTextColumn dgtcFtrExpiryDate { get { return dgtcftrExpiryDate; } }

        /// <summary>
        /// The footer quantity and base quantity columns are amount columns, unlike the quantity
        /// column types used in the body.
        /// </summary>
        public EntryDataGridAmountColumn dgtcFtrQtyColumn { get { return dgtcFtrQty; } }

        public EntryDataGridAmountColumn dgtcFtrQtyInBaseColumn { get { return dgtcFtrQtyInBase; } }

        public EntryDataGridTextColumn dgtcFtrNarration4Column { get { return dgtcFtrNarration4; } }

        public EntryDataGridAmountColumn dgtcFtrTotalWeightColumn { get { return dgtcFtrTotalWeight; } }

        public EntryDataGridTextColumn dgtcFtrMRPColumn { get { return dgtcFtrMRP; } }

        public EntryDataGridTextColumn dgtcFtrRFMColumn { get { return dgtcFtrRFM; } }

        public EntryDataGridTextColumn dgtcFtrRateColumn { get { return dgtcFtrRate; } }

        /// <summary>
        /// The footer purchase and sales rate columns are EntryDataGridRateColumn, while their body
        /// counterparts are read-only amount columns.
        /// </summary>
        public EntryDataGridRateColumn dgtcFtrPRateColumn { get { return dgtcFtrPRate; } }

        public EntryDataGridRateColumn dgtcFtrSRateColumn { get { return dgtcFtrSRate; } }

        public EntryDataGridAmountColumn dgtcFtrGrossColumn { get { return dgtcFtrGross; } }

        public EntryDataGridAmountColumn dgtcFtrGrossInCCColumn { get { return dgtcFtrGrossInCC; } }

        public EntryDataGridTextColumn dgtcFtrDiscRateColumn { get { return dgtcFtrDiscRate; } }

        public EntryDataGridAmountColumn dgtcFtrDiscColumn { get { return dgtcFtrDisc; } }

        public EntryDataGridAmountColumn dgtcFtrDiscInCCColumn { get { return dgtcFtrDiscInCC; } }

        /// <summary>
        /// Footer partner of the body dgtcGrossMinusDiscColumn, using the short stem GMD that
        /// LabelStarGMD also uses.
        /// </summary>
        public EntryDataGridTextColumn dgtcFtrGMDColumn { get { return dgtcFtrGMD; } }

        public EntryDataGridTextColumn dgtcFtrAssValColumn { get { return dgtcFtrAssVal; } }

        public EntryDataGridRateColumn dgtcFtrSTRateColumn { get { return dgtcFtrSTRate; } }

        public EntryDataGridAmountColumn dgtcFtrSTColumn { get { return dgtcFtrST; } }

        public EntryDataGridRateColumn dgtcFtrEdCessRateColumn { get { return dgtcFtrEdCessRate; } }

        public EntryDataGridAmountColumn dgtcFtrEdCessColumn { get { return dgtcFtrEdCess; } }

        public EntryDataGridRateColumn dgtcFtrSHEdCessRateColumn { get { return dgtcFtrSHEdCessRate; } }

        public EntryDataGridAmountColumn dgtcFtrSHEdCessColumn { get { return dgtcFtrSHEdCess; } }

        /// <summary>
        /// The footer VAT and CST rate columns are text columns, while the body versions are
        /// read-only rate columns.
        /// </summary>
        public EntryDataGridTextColumn dgtcFtrVATRateColumn { get { return dgtcFtrVATRate; } }

        public EntryDataGridAmountColumn dgtcFtrVATColumn { get { return dgtcFtrVAT; } }

        public EntryDataGridAmountColumn dgtcFtrVATInCCColumn { get { return dgtcFtrVATInCC; } }

        public EntryDataGridTextColumn dgtcFtrCSTRateColumn { get { return dgtcFtrCSTRate; } }

        public EntryDataGridAmountColumn dgtcFtrCSTColumn { get { return dgtcFtrCST; } }

        public EntryDataGridRateColumn dgtcFtrCessRateColumn { get { return dgtcFtrCessRate; } }

        public EntryDataGridAmountColumn dgtcFtrCessColumn { get { return dgtcFtrCess; } }

        public EntryDataGridAmountColumn dgtcFtrNetColumn { get { return dgtcFtrNet; } }

        public EntryDataGridAmountColumn dgtcFtrNetInCCColumn { get { return dgtcFtrNetInCC; } }

        public EntryDataGridTextColumn dgtcFtrExecutiveColumn { get { return dgtcFtrExecutive; } }

        public EntryDataGridTextColumn dgtcFtrLineInfoColumn { get { return dgtcFtrLineInfo; } }

        public EntryDataGridTextColumn dgtcFtrNarration1Column { get { return dgtcFtrNarration1; } }

        public EntryDataGridTextColumn dgtcFtrNarration5Column { get { return dgtcFtrNarration5; } }

        /// <summary>
        /// Returns wpCustomRunBinding as a standard WPF WrapPanel, not one of the custom panel
        /// types used elsewhere.
        /// </summary>
        public WrapPanel SP { get { return wpCustomRunBinding; } }

        /// <summary>
        /// Star labels begin here: 19 plain Labels. Most are named after a body column stem (for
        /// example LabelStarNarration4 and dgtcNarration4); the getters themselves tie nothing
        /// together.
        /// </summary>
        public Label LabelStarProductAlias { get { return starProductAlias; } }

        public Label LabelStarColor { get { return starColor; } }

        public Label LabelStarSize { get { return starSize; } }

        public Label LabelStarNarration4 { get { return starNarration4; } }

        public Label LabelStarMRP { get { return starMRP; } }

        public Label LabelStarRate { get { return starRate; } }

        public Label LabelStarDiscRate { get { return starDiscRate; } }

        public Label LabelStarDisc { get { return starDisc; } }

        public Label LabelStarGMD { get { return starGMD; } }

        public Label LabelStarAssVal { get { return starAssVal; } }

        public Label LabelStarVATRate { get { return starVATRate; } }

        public Label LabelStarVAT { get { return starVAT; } }

        public Label LabelStarNet { get { return starNet; } }

        /// <summary>
        /// The location and storage bin star labels match header combos, ComboLocation and
        /// ComboStorageBin, rather than body grid columns.
        /// </summary>
        public Label LabelStarLocation { get { return starLocation; } }

        public Label LabelStarExecutive { get { return starExecutive; } }

        public Label LabelStarLineInfo { get { return starLineInfo; } }

        public Label LabelStarStorageBin { get { return starStorageBin; } }

        public Label LabelStarNarration1 { get { return starNarration1; } }

        /// <summary>
        /// The last star label, named after the Narration5 column stem.
        /// </summary>
        public Label LabelStarNarration5 { get { return starNarration5; } }
        
        #endregion
    }
}
