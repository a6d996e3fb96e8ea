/*
 * Looks up each named element of the control's markup by its string name, stores it in a typed
 * internal field, and then subscribes the class's event handlers to the elements that need them.
 * The constructor loads the markup first. BindNamedElements then fills every field through
 * Named<T>, and its last step is AttachLayoutEvents, which wires Click, Checked and Unchecked,
 * keyboard preview and selection events. A lookup never throws: it yields null when a name is
 * absent or the element has another type, and the wiring skips null fields. The order matters
 * because names exist only after InitializeComponent, and handlers can attach only after the
 * fields hold their elements.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using TalleTor;
using TalleTor.Rules;
using System.Windows.Controls.Primitives;
using System.Drawing.Printing;
using System.Windows.Threading;
using FensaLia;
using System.Windows.Input.StylusPlugIns;
using GarlaRex.ControlFactory;
using DevExpress.Xpf.Core;
using System.Windows.Markup;

namespace RalbeFen.Transactions
{
    public partial class PurchaseReturnsUC : UserControl, ITransaction,ITransEInv
    {
        /// <summary>
        /// Each internal field is null until BindNamedElements runs, and it stays null when its
        /// name is absent from the markup or belongs to an element of another type. The fields are
        /// declared in the same order as their assignments further down, so a field added here
        /// without a matching Named call is easy to spot. Without that call the field silently
        /// keeps null. Being internal, the fields can also be read from other types in the same
        /// assembly.
        /// </summary>
        internal CustomGrid mainGridPanel;
        /// <summary>
        /// Row definitions are not visual elements. FindName resolves names through the XAML
        /// namescope rather than the visual tree, so they can still be fetched by name like the
        /// controls.
        /// </summary>
        internal RowDefinition hrd;
        internal RowDefinition brd;
        /// <summary>
        /// These two use the plain WPF WrapPanel and Label types, unlike the Custom controls around
        /// them. The type argument in each Named call has to be the element's real type or one of
        /// its bases, or the field ends up null.
        /// </summary>
        internal WrapPanel wpVoucherDisplay;
        internal Label lblEmpty;
        /// <summary>
        /// Among the buttons and check boxes from here down to btnEWaybill, AttachLayoutEvents
        /// subscribes Click on every button, but it wires Checked and Unchecked only on chbxImport.
        /// The other check boxes in this group get no handler at all.
        /// </summary>
        internal CustomButton btnChargesDeductions;
        internal CustomButton btnPay;
        internal CustomButton btnBillsAdjustment;
        internal CustomButton btnSearchPanel;
        /// <summary>
        /// Toggling chbxInclusive or chbxNegativeStock runs none of the handlers wired in this
        /// class, because AttachLayoutEvents subscribes nothing on them.
        /// </summary>
        internal CheckBox chbxInclusive;
        internal CheckBox chbxNegativeStock;
        /// <summary>
        /// The field keeps the spelling btnDocumentAttchment. The lookup string has to match the
        /// markup name character for character, because FindName compares names exactly.
        /// </summary>
        internal CustomButton btnDocumentAttchment;
        /// <summary>
        /// chbxImport is the only check box in this top group with both Checked and Unchecked
        /// wired. Its handlers therefore see each change in either direction once construction is
        /// done.
        /// </summary>
        internal CheckBox chbxImport;
        internal CheckBox chbxDNPS;
        internal CustomButton btnGSF;
        internal CustomButton btnBrowse;
        internal CheckBox chbxFIFO;
        internal CheckBox chbxEWaybill;
        internal CustomButton btnEWaybill;
        internal CustomGrid headerGrid;
        internal CustomGroupBox gbPurchase;
        internal CustomScrollViewer svHeader;
        /// <summary>
        /// From spDate onward, the header mostly repeats one shape per entry: a
        /// HorizontalStackPanel, a CustomLabel and one input control, declared and bound as a
        /// triple. The spInvNo and spCopyVNo rows carry a fourth field, a fill button. Rows such as
        /// spChargesDeductions carry only the panel and the label.
        /// </summary>
        internal VerticalWrapPanel wpHeader;
        internal HorizontalStackPanel spDate;
        internal CustomLabel lblDate;
        /// <summary>
        /// dpDate is a HeaderDatePicker, while dpDueDate, dpRefBillDate and dpLRDate are
        /// TransDatePicker. If one lookup is copied to make another, the type argument must be
        /// changed to match, or the as cast inside Named yields null.
        /// </summary>
        internal HeaderDatePicker dpDate;
        internal HorizontalStackPanel spBranch;
        internal CustomLabel lblBranch;
        /// <summary>
        /// comboBranch gets PreviewTextInput and PreviewKeyDown handlers. These are tunneling
        /// events, so the handlers run before the combo box itself processes the typed text or the
        /// key.
        /// </summary>
        internal CustomComboBox comboBranch;
        internal HorizontalStackPanel spCurrency;
        internal CustomLabel lblCurrency;
        internal CustomComboBox comboCurrency;
        internal HorizontalStackPanel spExchangeRateType;
        internal CustomLabel lblExchangeRateType;
        internal CustomComboBox comboExchangeRateType;
        internal HorizontalStackPanel spExchangeRate;
        internal CustomLabel lblExchangeRate;
        /// <summary>
        /// txtExchangeRate and the summary amounts are DecimalTextBox rather than CustomTextBox.
        /// Each lookup's type argument follows that split.
        /// </summary>
        internal DecimalTextBox txtExchangeRate;
        internal HorizontalStackPanel spLocation;
        internal CustomLabel lblLocation;
        internal CustomComboBox comboLocation;
        internal HorizontalStackPanel spStorageBin;
        internal CustomLabel lblStorageBin;
        internal CustomComboBox comboStorageBin;
        internal HorizontalStackPanel spAgainstInvNo;
        internal CustomLabel lblAgainstInvNo;
        /// <summary>
        /// cbAgainstInvNo is a CustomCheckBox, unlike the plain CheckBox fields at the top of the
        /// class, and both its Checked and Unchecked events are wired.
        /// </summary>
        internal CustomCheckBox cbAgainstInvNo;
        internal HorizontalStackPanel spInvNo;
        internal CustomLabel lblInvNo;
        /// <summary>
        /// txtInvNo is a TextBoxInStakePanel paired with btnInvFill, whose Click is wired.
        /// spCopyVNo, txtCopyVNo and btnCopyFill repeat the same four-field shape with btnCopyFill.
        /// </summary>
        internal TextBoxInStakePanel txtInvNo;
        internal CustomButton btnInvFill;
        internal HorizontalStackPanel spPartyAlias;
        internal CustomLabel lblPartyAlias;
        /// <summary>
        /// comboPartyAlias and comboParty are CustomPartyComboBox rather than CustomComboBox. Both
        /// get PreviewTextInput and PreviewKeyDown handlers, and only comboParty also gets
        /// PreviewKeyUp.
        /// </summary>
        internal CustomPartyComboBox comboPartyAlias;
        internal HorizontalStackPanel spParty;
        internal CustomLabel lblParty;
        internal CustomPartyComboBox comboParty;
        internal HorizontalStackPanel spGroup;
        internal CustomLabel lblGroup;
        internal CustomTextBox txtGroup;
        internal HorizontalStackPanel spDescription;
        internal CustomLabel lblDescription;
        internal CustomTextBox txtDescription;
        internal HorizontalStackPanel spCreditLimit;
        internal CustomLabel lblCreditLimit;
        internal CustomTextBox txtCreditLimit;
        internal HorizontalStackPanel spCreditDays;
        internal CustomLabel lblCreditDays;
        internal CustomTextBox txtCreditDays;
        internal HorizontalStackPanel spLeadDays;
        internal CustomLabel lblLeadDays;
        internal CustomTextBox txtLeadDays;
        internal HorizontalStackPanel spPartyBalance;
        internal CustomLabel lblPartyBalance;
        internal CustomTextBox txtPartyBalance;
        internal HorizontalStackPanel spDueDate;
        internal CustomLabel lblDueDate;
        internal TransDatePicker dpDueDate;
        internal HorizontalStackPanel spPendingMaterialReturns;
        internal CustomLabel lblPendingMaterialReturns;
        /// <summary>
        /// In this row the third field is a button rather than an input. Its Click is wired in
        /// AttachLayoutEvents.
        /// </summary>
        internal CustomButton btnPendingMaterialReturns;
        internal HorizontalStackPanel spContraAccount;
        internal CustomLabel lblContraAccount;
        /// <summary>
        /// comboContraAccount receives the same three preview subscriptions as comboParty: text
        /// input, key down and key up.
        /// </summary>
        internal CustomComboBox comboContraAccount;
        internal HorizontalStackPanel spTaxClass;
        internal CustomLabel lblTaxClass;
        internal CustomComboBox comboTaxClass;
        internal HorizontalStackPanel spPriceList;
        internal CustomLabel lblPriceList;
        internal CustomComboBox comboPriceList;
        internal HorizontalStackPanel spAgent;
        internal CustomLabel lblAgent;
        internal CustomComboBox comboAgent;
        internal HorizontalStackPanel spTransporter;
        internal CustomLabel lblTransporter;
        internal CustomComboBox comboTransporter;
        internal HorizontalStackPanel spVoucherType;
        internal CustomLabel lblVoucherType;
        internal CustomComboBox comboVoucherType;
        internal HorizontalStackPanel spExecutive;
        internal CustomLabel lblExecutive;
        /// <summary>
        /// comboExecutive is the only header combo box with a SelectionChanged subscription. The
        /// other header combo boxes get either preview keyboard handlers or nothing.
        /// </summary>
        internal CustomComboBox comboExecutive;
        internal HorizontalStackPanel spCostCentre;
        internal CustomLabel lblCostCentre;
        internal CustomComboBox comboCostCentre;
        internal HorizontalStackPanel spCopyVNo;
        internal CustomLabel lblCopyVNo;
        internal TextBoxInStakePanel txtCopyVNo;
        internal CustomButton btnCopyFill;
        internal HorizontalStackPanel spRefBillNo;
        internal CustomLabel lblRefBillNo;
        internal CustomTextBox txtRefBillNo;
        internal HorizontalStackPanel spRefBillDate;
        internal CustomLabel lblRefBillDate;
        internal TransDatePicker dpRefBillDate;
        internal HorizontalStackPanel spLRNo;
        internal CustomLabel lblLRNo;
        internal CustomTextBox txtLRNo;
        internal HorizontalStackPanel spLRDate;
        internal CustomLabel lblLRDate;
        internal TransDatePicker dpLRDate;
        internal HorizontalStackPanel spBroker;
        internal CustomLabel lblBroker;
        internal CustomTextBox txtBroker;
        internal HorizontalStackPanel spWaybill;
        internal CustomLabel lblWaybill;
        internal CustomTextBox txtWaybill;
        internal HorizontalStackPanel spVehicle;
        internal CustomLabel lblVehicle;
        internal CustomTextBox txtVehicle;
        internal HorizontalStackPanel spDriver;
        internal CustomLabel lblDriver;
        internal CustomTextBox txtDriver;
        internal HorizontalStackPanel spRemarks;
        internal CustomLabel lblRemarks;
        internal CustomTextBox txtRemarks;
        /// <summary>
        /// The rows from spChargesDeductions through lblbtnEWaybill are panel-and-label pairs with
        /// no input field of their own. The controls with matching suffixes, such as
        /// btnChargesDeductions or chbxInclusive, are declared among the first fields of the class.
        /// </summary>
        internal HorizontalStackPanel spChargesDeductions;
        internal CustomLabel lblChargesDeductions;
        internal HorizontalStackPanel spPay;
        internal CustomLabel lblPay;
        internal HorizontalStackPanel spBillsAdjustment;
        internal CustomLabel lblBillsAdjustment;
        internal HorizontalStackPanel spSearchPanel;
        internal CustomLabel lblSearchPanel;
        internal HorizontalStackPanel spInclusive;
        internal CustomLabel lblInclusive;
        internal HorizontalStackPanel spNegativeStock;
        internal CustomLabel lblNegativeStock;
        internal HorizontalStackPanel spDocumentAttchment;
        internal CustomLabel lblDocumentAttchment;
        internal HorizontalStackPanel spImport;
        internal CustomLabel lblImport;
        internal HorizontalStackPanel spDNPS;
        internal CustomLabel lblDNPS;
        internal HorizontalStackPanel spFIFO;
        internal CustomLabel lblFIFO;
        internal HorizontalStackPanel spEWaybill;
        internal CustomLabel lblEWaybill;
        /// <summary>
        /// spbtnEWaybill and lblbtnEWaybill are names separate from spEWaybill and lblEWaybill, so
        /// each pair needs its own distinct lookup string. Shortening one to the other would fetch
        /// the wrong row.
        /// </summary>
        internal HorizontalStackPanel spbtnEWaybill;
        internal CustomLabel lblbtnEWaybill;
        /// <summary>
        /// gbSummary, svSummarySalesTransaction and wpSummary follow the same container pattern as
        /// gbPurchase, svHeader and wpHeader in the header.
        /// </summary>
        internal CustomGroupBox gbSummary;
        internal CustomScrollViewer svSummarySalesTransaction;
        internal VerticalWrapPanel wpSummary;
        internal HorizontalStackPanel spCharges;
        internal CustomLabel lblCharges;
        /// <summary>
        /// Each summary row is a panel, a label and a DecimalTextBox. The exception is the
        /// round-off type row, which holds a CustomComboBox. AttachLayoutEvents subscribes no event
        /// on any of these summary inputs.
        /// </summary>
        internal DecimalTextBox txtCharges;
        internal HorizontalStackPanel spDeductions;
        internal CustomLabel lblDeductions;
        internal DecimalTextBox txtDeductions;
        internal HorizontalStackPanel spRoundoffType;
        internal CustomLabel lblRoundoffType;
        internal CustomComboBox comboRoundoffType;
        internal HorizontalStackPanel spRoundoff;
        internal CustomLabel lblRoundoff;
        internal DecimalTextBox txtRoundoff;
        internal HorizontalStackPanel spBillValue;
        internal CustomLabel lblBillValue;
        internal DecimalTextBox txtBillValue;
        internal HorizontalStackPanel spAdjusted;
        internal CustomLabel lblAdjusted;
        internal DecimalTextBox txtAdjusted;
        internal HorizontalStackPanel spPayments;
        internal CustomLabel lblPayments;
        internal DecimalTextBox txtPayments;
        internal HorizontalStackPanel spBalance;
        internal CustomLabel lblBalance;
        internal DecimalTextBox txtBalance;
        /// <summary>
        /// gbSerialNo holds txtSerialNo, the spOR and lblor pair, comboWSProduct and btnAdd. All
        /// three of its input controls get handlers in AttachLayoutEvents.
        /// </summary>
        internal CustomGroupBox gbSerialNo;
        internal CustomScrollViewer svheaderSerialNo;
        internal VerticalWrapPanel wpSerialNo;
        internal HorizontalStackPanel spSerialNo;
        internal CustomLabel lblSerialNo;
        /// <summary>
        /// The key-down handler attached to txtSerialNo is named txtBarcode_KeyDown, not after the
        /// field. Searching by the field name alone will not find the handler.
        /// </summary>
        internal CustomTextBox txtSerialNo;
        internal HorizontalStackPanel spOR;
        internal CustomLabel lblor;
        internal HorizontalStackPanel spWSProduct;
        internal CustomLabel lblWSProduct;
        /// <summary>
        /// comboWSProduct has four keyboard subscriptions, more than any other control here: a
        /// bubbling KeyDown added through AddHandler, plus PreviewTextInput, PreviewKeyDown and
        /// PreviewKeyUp.
        /// </summary>
        internal CustomComboBox comboWSProduct;
        internal HorizontalStackPanel spAdd;
        internal CustomLabel lblAdd;
        internal CustomButton btnAdd;
        internal CustomScrollViewer svDataGrid;
        internal CustomGrid bodyGrid;
        /// <summary>
        /// dgBody and dgFooter are separate grids with separate column sets. Each column field is
        /// fetched on its own, so a column absent from one grid's markup leaves only its own field
        /// null.
        /// </summary>
        internal EntryDataGrid dgBody;
        internal EntryDataGridTemplateColumn dgtmpProductAlias;
        internal EntryDataGridTemplateColumn dgtmpProduct;
        internal EntryDataGridTemplateColumn dgtcImage;
        internal EntryDataGridReadOnlyTextColumn dgtcCode;
        internal EntryDataGridReadOnlyTextColumn dgtcDescription;
        internal EntryDataGridReadOnlyTextColumn dgtcHSN;
        /// <summary>
        /// The column classes are distinct types: ReadOnlyText, ReadOnlyQty, ReadOnlyAmount,
        /// ReadOnlyRate, Rate, Amount, Qty, Text, Template, ComboBox, CheckBox and
        /// DependencyPercentage variants. Each lookup names the exact class. If a column's class
        /// changes in the markup, the field type and its Named call must change together.
        /// </summary>
        internal EntryDataGridReadOnlyQtyColumn dgtcBalance;
        internal EntryDataGridReadOnlyTextColumn dgtcGroup;
        internal EntryDataGridReadOnlyAmountColumn dgtcWeight;
        internal EntryDataGridReadOnlyTextColumn dgtcConsignmentNo;
        internal EntryDataGridReadOnlyTextColumn dgtcTBrand;
        internal EntryDataGridReadOnlyTextColumn dgtcTCategory;
        internal EntryDataGridReadOnlyTextColumn dgtcTSubCategory;
        internal EntryDataGridReadOnlyTextColumn dgtcTType;
        internal EntryDataGridReadOnlyTextColumn dgtcTSubType;
        internal EntryDataGridReadOnlyTextColumn dgtcTStyle;
        internal EntryDataGridReadOnlyTextColumn dgtcTVariant;
        internal EntryDataGridReadOnlyTextColumn dgtcBrand;
        internal EntryDataGridReadOnlyTextColumn dgtcCategory;
        internal EntryDataGridReadOnlyTextColumn dgtcSubCategory;
        internal EntryDataGridReadOnlyTextColumn dgtcType;
        internal EntryDataGridReadOnlyTextColumn dgtcPartNo2;
        internal EntryDataGridComboBoxColumn dgComboColor;
        internal EntryDataGridComboBoxColumn dgComboSize;
        internal EntryDataGridReadOnlyTextColumn dgtcRack;
        internal EntryDataGridReadOnlyTextColumn dgtcStyleNo;
        internal EntryDataGridTemplateColumn dgPurchaseAcc;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingVNo;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingDate;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingRefBillNo;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingRefBillDate;
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty;
        internal EntryDataGridTemplateColumn dgUnit;
        internal EntryDataGridReadOnlyQtyColumn dgtcCF;
        internal EntryDataGridTemplateColumn dgtcExpiryDate;
        /// <summary>
        /// dgtcQty is the body's only EntryDataGridQtyColumn. Every other quantity-style body
        /// column, such as dgtcBalance or dgtcQtyInBase, is fetched as
        /// EntryDataGridReadOnlyQtyColumn.
        /// </summary>
        internal EntryDataGridQtyColumn dgtcQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
        /// <summary>
        /// The body's EntryDataGridTextColumn fields are dgtcNarration4, dgtcLineInfo,
        /// dgtcNarration1 and dgtcNarration5. They sit at different positions in the column order
        /// rather than together.
        /// </summary>
        internal EntryDataGridTextColumn dgtcNarration4;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalWeight;
        internal EntryDataGridCheckBoxColumn dgckbIsUnique;
        internal EntryDataGridTemplateColumn dgtmpRMA;
        internal EntryDataGridRateColumn dgtcRate;
        internal EntryDataGridRateColumn dgtcPRate;
        internal EntryDataGridRateColumn dgtcSRate;
        internal EntryDataGridRateColumn dgtcMRP;
        internal EntryDataGridReadOnlyAmountColumn dgtcMRPAmount;
        internal EntryDataGridRateColumn dgtcMarginPercentage;
        internal EntryDataGridRateColumn dgtcSaleDiscPercentage;
        internal EntryDataGridReadOnlyAmountColumn dgtcGross;
        internal EntryDataGridReadOnlyAmountColumn dgtcGrossInCC;
        /// <summary>
        /// dgtcDiscRate is the only column of type EntryDataGridDependencyPercentageColumn. Its
        /// footer counterpart, dgtcFtrDiscRate, is an EntryDataGridRateColumn instead.
        /// </summary>
        internal EntryDataGridDependencyPercentageColumn dgtcDiscRate;
        internal EntryDataGridAmountColumn dgtcDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcDiscInCC;
        /// <summary>
        /// The body's rate columns are not all the same type. dgtcSTRate, dgtcEdCessRate,
        /// dgtcSHEdCessRate and dgtcCessRate are ReadOnlyAmount columns, while dgtcVATRate and
        /// dgtcCSTRate are ReadOnlyRate columns.
        /// </summary>
        internal EntryDataGridReadOnlyAmountColumn dgtcSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcST;
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcSHEdCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSHEdCess;
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT;
        internal EntryDataGridReadOnlyAmountColumn dgtcVATInCC;
        internal EntryDataGridReadOnlyRateColumn dgtcCSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcCST;
        internal EntryDataGridReadOnlyAmountColumn dgtcCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcNet;
        internal EntryDataGridReadOnlyAmountColumn dgtcNetInCC;
        internal EntryDataGridComboBoxColumn dgComboExecutive;
        internal EntryDataGridTextColumn dgtcLineInfo;
        internal EntryDataGridTextColumn dgtcNarration1;
        internal EntryDataGridTextColumn dgtcNarration5;
        /// <summary>
        /// The footer's column fields line up one for one, in the same order, with the body's
        /// column fields. Their names cannot be derived mechanically, though: dgtmpProductAlias
        /// pairs with dgtcFtrProductAlias, dgComboColor with dgtcFtrColor, dgckbIsUnique with
        /// dgtcFtrIsUnique, and dgPurchaseAcc with dgtmpFtrPurchaseAcc.
        /// </summary>
        internal EntryFooterDataGrid dgFooter;
        /// <summary>
        /// Most footer columns are EntryDataGridTextColumn, even where the body column is a
        /// template, combo, check box or read-only column. The footer types are chosen column by
        /// column and need not mirror the body.
        /// </summary>
        internal EntryDataGridTextColumn dgtcFtrProductAlias;
        internal EntryDataGridTextColumn dgtmpFtrProduct;
        internal EntryDataGridTextColumn dgtcFtrImage;
        internal EntryDataGridTextColumn dgtcFtrCode;
        internal EntryDataGridTextColumn dgtcFtrDescription;
        internal EntryDataGridTextColumn dgtcFtrHSN;
        internal EntryDataGridTextColumn dgtcFtrBalance;
        internal EntryDataGridTextColumn dgtcFtrGroup;
        /// <summary>
        /// dgtcFtrWeight and dgtcFtrTotalWeight are Amount columns, whereas the body's dgtcWeight
        /// and dgtcTotalWeight are ReadOnlyAmount columns.
        /// </summary>
        internal EntryDataGridAmountColumn dgtcFtrWeight;
        internal EntryDataGridTextColumn dgtcFtrConsignmentNo;
        internal EntryDataGridTextColumn dgtcFtrTBrand;
        internal EntryDataGridTextColumn dgtcFtrTCategory;
        internal EntryDataGridTextColumn dgtcFtrTSubCategory;
        internal EntryDataGridTextColumn dgtcFtrTType;
        internal EntryDataGridTextColumn dgtcFtrTSubType;
        internal EntryDataGridTextColumn dgtcFtrTStyle;
        internal EntryDataGridTextColumn dgtcFtrTVariant;
        internal EntryDataGridTextColumn dgtcFtrBrand;
        internal EntryDataGridTextColumn dgtcFtrCategory;
        internal EntryDataGridTextColumn dgtcFtrSubCategory;
        internal EntryDataGridTextColumn dgtcFtrType;
        internal EntryDataGridTextColumn dgtcFtrPartNo2;
        internal EntryDataGridTextColumn dgtcFtrColor;
        internal EntryDataGridTextColumn dgtcFtrSize;
        internal EntryDataGridTextColumn dgtcFtrRack;
        internal EntryDataGridTextColumn dgtcFtrStyleNo;
        internal EntryDataGridTextColumn dgtmpFtrPurchaseAcc;
        internal EntryDataGridTextColumn dgtcFtrPendingVNo;
        internal EntryDataGridTextColumn dgtcFtrPendingDate;
        internal EntryDataGridTextColumn dgtcFtrPendingRefBillNo;
        internal EntryDataGridTextColumn dgtcFtrPendingRefBillDate;
        internal EntryDataGridTextColumn dgtcFtrPendingQty;
        internal EntryDataGridTextColumn dgtcFtrPendingBalanceQty;
        internal EntryDataGridTextColumn dgtmpFtrUnit;
        internal EntryDataGridTextColumn dgtcFtrCF;
        internal EntryDataGridTextColumn dgtcFtrExpiryDate;
        /// <summary>
        /// dgtcFtrQty and dgtcFtrQtyInBase are the footer's only Qty columns. dgtcFtrPendingQty,
        /// dgtcFtrPendingBalanceQty, dgtcFtrBalance and dgtcFtrCF are text columns, although their
        /// body counterparts are ReadOnlyQty columns.
        /// </summary>
        internal EntryDataGridQtyColumn dgtcFtrQty;
        internal EntryDataGridQtyColumn dgtcFtrQtyInBase;
        internal EntryDataGridTextColumn dgtcFtrNarration4;
        internal EntryDataGridAmountColumn dgtcFtrTotalWeight;
        internal EntryDataGridTextColumn dgtcFtrIsUnique;
        internal EntryDataGridTextColumn dgtmpFtrRMA;
        internal EntryDataGridRateColumn dgtcFtrRate;
        internal EntryDataGridRateColumn dgtcFtrPRate;
        internal EntryDataGridRateColumn dgtcFtrSRate;
        /// <summary>
        /// Types differ between body and footer in both directions. dgtcMRP and
        /// dgtcMarginPercentage are Rate columns in the body, but dgtcFtrMRP and
        /// dgtcFtrMarginPercentage are Amount columns. Meanwhile the body's ReadOnlyAmount
        /// dgtcSTRate and dgtcCessRate become the Rate columns dgtcFtrSTRate and dgtcFtrCessRate.
        /// </summary>
        internal EntryDataGridAmountColumn dgtcFtrMRP;
        internal EntryDataGridAmountColumn dgtcFtrMRPAmount;
        internal EntryDataGridAmountColumn dgtcFtrMarginPercentage;
        internal EntryDataGridAmountColumn dgtcFtrSalesDiscPercentage;
        internal EntryDataGridAmountColumn dgtcFtrGross;
        internal EntryDataGridAmountColumn dgtcFtrGrossInCC;
        internal EntryDataGridRateColumn dgtcFtrDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrDisc;
        internal EntryDataGridAmountColumn dgtcFtrDiscInCC;
        internal EntryDataGridRateColumn dgtcFtrSTRate;
        internal EntryDataGridAmountColumn dgtcFtrST;
        internal EntryDataGridRateColumn dgtcFtrEdCessRate;
        internal EntryDataGridAmountColumn dgtcFtrEdCess;
        internal EntryDataGridRateColumn dgtcFtrSHEdCessRate;
        internal EntryDataGridAmountColumn dgtcFtrSHEdCess;
        internal EntryDataGridRateColumn dgtcFtrVATRate;
        internal EntryDataGridAmountColumn dgtcFtrVAT;
        internal EntryDataGridAmountColumn dgtcFtrVATInCC;
        internal EntryDataGridRateColumn dgtcFtrCSTRate;
        internal EntryDataGridAmountColumn dgtcFtrCST;
        internal EntryDataGridRateColumn dgtcFtrCessRate;
        internal EntryDataGridAmountColumn dgtcFtrCess;
        internal EntryDataGridAmountColumn dgtcFtrNet;
        internal EntryDataGridAmountColumn dgtcFtrNetInCC;
        internal EntryDataGridTextColumn dgtmpFtrExecutive;
        internal EntryDataGridTextColumn dgtcFtrLineInfo;
        internal EntryDataGridTextColumn dgtcFtrNarration1;
        internal EntryDataGridTextColumn dgtcFtrNarration5;
        /// <summary>
        /// wpCustomRunBinding and the star labels use the plain WPF WrapPanel and Label types. Each
        /// star label's suffix matches a body column's suffix, for example starDiscRate with
        /// dgtcDiscRate or starColor with dgComboColor. Only some columns have one, though;
        /// dgtcQty, for instance, has no starQty.
        /// </summary>
        internal WrapPanel wpCustomRunBinding;
        internal Label starProductAlias;
        internal Label starColor;
        internal Label starSize;
        internal Label starExpiryDate;
        internal Label starRate;
        internal Label starMRP;
        internal Label starMRPAmount;
        internal Label starGross;
        internal Label starGrossInCC;
        internal Label starDiscRate;
        internal Label starDisc;
        internal Label starDiscInCC;
        internal Label starVATRate;
        internal Label starVAT;
        internal Label starVATInCC;
        internal Label starCSTRate;
        internal Label starCST;
        internal Label starNet;
        internal Label starNetInCC;
        internal Label starExecutive;
        internal Label starLineInfo;

        /// <summary>
        /// Construction runs in a fixed order. InitializeComponent loads the markup and registers
        /// its names, and BindNamedElements then copies each named element into its field and
        /// finishes by attaching handlers. Swapping the two calls would leave every field null and
        /// every handler unattached, with no exception. That happens because Named returns null for
        /// unknown names and the wiring skips nulls.
        /// </summary>
        public PurchaseReturnsUC()
        {
            InitializeComponent();
            // Running BindNamedElements a second time would reassign the same elements and
            // subscribe every handler again. Each event would then run its handler twice.
            BindNamedElements();
        }

        /// <summary>
        /// Named&lt;T&gt; looks the name up in this control's namescope and casts the result with
        /// as. It yields null in two cases and throws in neither: the name is not registered, or
        /// the element is not a T. For example, Named&lt;CustomTextBox&gt;("txtExchangeRate") gives
        /// null if that element is a DecimalTextBox that does not derive from CustomTextBox. The
        /// class constraint is what allows as to be applied to T.
        /// </summary>
        private T Named<T>(string name) where T : class
        {
            return FindName(name) as T;
        }

        /// <summary>
        /// BindNamedElements assigns each field declared above with one Named call per field, in
        /// declaration order, and then calls AttachLayoutEvents. It does no null checks itself. A
        /// failed lookup therefore surfaces only later, either as a skipped subscription or as a
        /// NullReferenceException when the null field is dereferenced.
        /// </summary>
        private void BindNamedElements()
        {
            // The string argument, not the field name, decides which element is found. A field can
            // be renamed freely, but its string must keep matching the x:Name in the markup.
            mainGridPanel = Named<CustomGrid>("mainGridPanel");
            hrd = Named<RowDefinition>("hrd");
            brd = Named<RowDefinition>("brd");
            wpVoucherDisplay = Named<WrapPanel>("wpVoucherDisplay");
            lblEmpty = Named<Label>("lblEmpty");
            btnChargesDeductions = Named<CustomButton>("btnChargesDeductions");
            btnPay = Named<CustomButton>("btnPay");
            btnBillsAdjustment = Named<CustomButton>("btnBillsAdjustment");
            btnSearchPanel = Named<CustomButton>("btnSearchPanel");
            // Check boxes are fetched as the plain WPF CheckBox. An element of any class derived
            // from CheckBox still matches, but an element of an unrelated type leaves the field
            // null.
            chbxInclusive = Named<CheckBox>("chbxInclusive");
            chbxNegativeStock = Named<CheckBox>("chbxNegativeStock");
            btnDocumentAttchment = Named<CustomButton>("btnDocumentAttchment");
            chbxImport = Named<CheckBox>("chbxImport");
            chbxDNPS = Named<CheckBox>("chbxDNPS");
            btnGSF = Named<CustomButton>("btnGSF");
            btnBrowse = Named<CustomButton>("btnBrowse");
            chbxFIFO = Named<CheckBox>("chbxFIFO");
            chbxEWaybill = Named<CheckBox>("chbxEWaybill");
            btnEWaybill = Named<CustomButton>("btnEWaybill");
            headerGrid = Named<CustomGrid>("headerGrid");
            gbPurchase = Named<CustomGroupBox>("gbPurchase");
            svHeader = Named<CustomScrollViewer>("svHeader");
            wpHeader = Named<VerticalWrapPanel>("wpHeader");
            spDate = Named<HorizontalStackPanel>("spDate");
            lblDate = Named<CustomLabel>("lblDate");
            dpDate = Named<HeaderDatePicker>("dpDate");
            spBranch = Named<HorizontalStackPanel>("spBranch");
            lblBranch = Named<CustomLabel>("lblBranch");
            comboBranch = Named<CustomComboBox>("comboBranch");
            spCurrency = Named<HorizontalStackPanel>("spCurrency");
            lblCurrency = Named<CustomLabel>("lblCurrency");
            comboCurrency = Named<CustomComboBox>("comboCurrency");
            spExchangeRateType = Named<HorizontalStackPanel>("spExchangeRateType");
            lblExchangeRateType = Named<CustomLabel>("lblExchangeRateType");
            comboExchangeRateType = Named<CustomComboBox>("comboExchangeRateType");
            spExchangeRate = Named<HorizontalStackPanel>("spExchangeRate");
            lblExchangeRate = Named<CustomLabel>("lblExchangeRate");
            txtExchangeRate = Named<DecimalTextBox>("txtExchangeRate");
            spLocation = Named<HorizontalStackPanel>("spLocation");
            lblLocation = Named<CustomLabel>("lblLocation");
            comboLocation = Named<CustomComboBox>("comboLocation");
            spStorageBin = Named<HorizontalStackPanel>("spStorageBin");
            lblStorageBin = Named<CustomLabel>("lblStorageBin");
            comboStorageBin = Named<CustomComboBox>("comboStorageBin");
            spAgainstInvNo = Named<HorizontalStackPanel>("spAgainstInvNo");
            lblAgainstInvNo = Named<CustomLabel>("lblAgainstInvNo");
            cbAgainstInvNo = Named<CustomCheckBox>("cbAgainstInvNo");
            spInvNo = Named<HorizontalStackPanel>("spInvNo");
            lblInvNo = Named<CustomLabel>("lblInvNo");
            txtInvNo = Named<TextBoxInStakePanel>("txtInvNo");
            btnInvFill = Named<CustomButton>("btnInvFill");
            spPartyAlias = Named<HorizontalStackPanel>("spPartyAlias");
            lblPartyAlias = Named<CustomLabel>("lblPartyAlias");
            comboPartyAlias = Named<CustomPartyComboBox>("comboPartyAlias");
            spParty = Named<HorizontalStackPanel>("spParty");
            lblParty = Named<CustomLabel>("lblParty");
            comboParty = Named<CustomPartyComboBox>("comboParty");
            spGroup = Named<HorizontalStackPanel>("spGroup");
            lblGroup = Named<CustomLabel>("lblGroup");
            txtGroup = Named<CustomTextBox>("txtGroup");
            spDescription = Named<HorizontalStackPanel>("spDescription");
            lblDescription = Named<CustomLabel>("lblDescription");
            txtDescription = Named<CustomTextBox>("txtDescription");
            spCreditLimit = Named<HorizontalStackPanel>("spCreditLimit");
            lblCreditLimit = Named<CustomLabel>("lblCreditLimit");
            txtCreditLimit = Named<CustomTextBox>("txtCreditLimit");
            spCreditDays = Named<HorizontalStackPanel>("spCreditDays");
            lblCreditDays = Named<CustomLabel>("lblCreditDays");
            txtCreditDays = Named<CustomTextBox>("txtCreditDays");
            spLeadDays = Named<HorizontalStackPanel>("spLeadDays");
            lblLeadDays = Named<CustomLabel>("lblLeadDays");
            txtLeadDays = Named<CustomTextBox>("txtLeadDays");
            spPartyBalance = Named<HorizontalStackPanel>("spPartyBalance");
            lblPartyBalance = Named<CustomLabel>("lblPartyBalance");
            txtPartyBalance = Named<CustomTextBox>("txtPartyBalance");
            spDueDate = Named<HorizontalStackPanel>("spDueDate");
            lblDueDate = Named<CustomLabel>("lblDueDate");
            dpDueDate = Named<TransDatePicker>("dpDueDate");
            spPendingMaterialReturns = Named<HorizontalStackPanel>("spPendingMaterialReturns");
            lblPendingMaterialReturns = Named<CustomLabel>("lblPendingMaterialReturns");
            btnPendingMaterialReturns = Named<CustomButton>("btnPendingMaterialReturns");
            spContraAccount = Named<HorizontalStackPanel>("spContraAccount");
            lblContraAccount = Named<CustomLabel>("lblContraAccount");
            comboContraAccount = Named<CustomComboBox>("comboContraAccount");
            spTaxClass = Named<HorizontalStackPanel>("spTaxClass");
            lblTaxClass = Named<CustomLabel>("lblTaxClass");
            comboTaxClass = Named<CustomComboBox>("comboTaxClass");
            spPriceList = Named<HorizontalStackPanel>("spPriceList");
            lblPriceList = Named<CustomLabel>("lblPriceList");
            comboPriceList = Named<CustomComboBox>("comboPriceList");
            spAgent = Named<HorizontalStackPanel>("spAgent");
            lblAgent = Named<CustomLabel>("lblAgent");
            comboAgent = Named<CustomComboBox>("comboAgent");
            spTransporter = Named<HorizontalStackPanel>("spTransporter");
            lblTransporter = Named<CustomLabel>("lblTransporter");
            comboTransporter = Named<CustomComboBox>("comboTransporter");
            spVoucherType = Named<HorizontalStackPanel>("spVoucherType");
            lblVoucherType = Named<CustomLabel>("lblVoucherType");
            comboVoucherType = Named<CustomComboBox>("comboVoucherType");
            spExecutive = Named<HorizontalStackPanel>("spExecutive");
            lblExecutive = Named<CustomLabel>("lblExecutive");
            comboExecutive = Named<CustomComboBox>("comboExecutive");
            spCostCentre = Named<HorizontalStackPanel>("spCostCentre");
            lblCostCentre = Named<CustomLabel>("lblCostCentre");
            comboCostCentre = Named<CustomComboBox>("comboCostCentre");
            spCopyVNo = Named<HorizontalStackPanel>("spCopyVNo");
            lblCopyVNo = Named<CustomLabel>("lblCopyVNo");
            txtCopyVNo = Named<TextBoxInStakePanel>("txtCopyVNo");
            btnCopyFill = Named<CustomButton>("btnCopyFill");
            spRefBillNo = Named<HorizontalStackPanel>("spRefBillNo");
            lblRefBillNo = Named<CustomLabel>("lblRefBillNo");
            txtRefBillNo = Named<CustomTextBox>("txtRefBillNo");
            spRefBillDate = Named<HorizontalStackPanel>("spRefBillDate");
            lblRefBillDate = Named<CustomLabel>("lblRefBillDate");
            dpRefBillDate = Named<TransDatePicker>("dpRefBillDate");
            spLRNo = Named<HorizontalStackPanel>("spLRNo");
            lblLRNo = Named<CustomLabel>("lblLRNo");
            txtLRNo = Named<CustomTextBox>("txtLRNo");
            spLRDate = Named<HorizontalStackPanel>("spLRDate");
            lblLRDate = Named<CustomLabel>("lblLRDate");
            dpLRDate = Named<TransDatePicker>("dpLRDate");
            spBroker = Named<HorizontalStackPanel>("spBroker");
            lblBroker = Named<CustomLabel>("lblBroker");
            txtBroker = Named<CustomTextBox>("txtBroker");
            spWaybill = Named<HorizontalStackPanel>("spWaybill");
            lblWaybill = Named<CustomLabel>("lblWaybill");
            txtWaybill = Named<CustomTextBox>("txtWaybill");
            spVehicle = Named<HorizontalStackPanel>("spVehicle");
            lblVehicle = Named<CustomLabel>("lblVehicle");
            txtVehicle = Named<CustomTextBox>("txtVehicle");
            spDriver = Named<HorizontalStackPanel>("spDriver");
            lblDriver = Named<CustomLabel>("lblDriver");
            txtDriver = Named<CustomTextBox>("txtDriver");
            spRemarks = Named<HorizontalStackPanel>("spRemarks");
            lblRemarks = Named<CustomLabel>("lblRemarks");
            txtRemarks = Named<CustomTextBox>("txtRemarks");
            spChargesDeductions = Named<HorizontalStackPanel>("spChargesDeductions");
            lblChargesDeductions = Named<CustomLabel>("lblChargesDeductions");
            spPay = Named<HorizontalStackPanel>("spPay");
            lblPay = Named<CustomLabel>("lblPay");
            spBillsAdjustment = Named<HorizontalStackPanel>("spBillsAdjustment");
            lblBillsAdjustment = Named<CustomLabel>("lblBillsAdjustment");
            spSearchPanel = Named<HorizontalStackPanel>("spSearchPanel");
            lblSearchPanel = Named<CustomLabel>("lblSearchPanel");
            spInclusive = Named<HorizontalStackPanel>("spInclusive");
            lblInclusive = Named<CustomLabel>("lblInclusive");
            spNegativeStock = Named<HorizontalStackPanel>("spNegativeStock");
            lblNegativeStock = Named<CustomLabel>("lblNegativeStock");
            spDocumentAttchment = Named<HorizontalStackPanel>("spDocumentAttchment");
            lblDocumentAttchment = Named<CustomLabel>("lblDocumentAttchment");
            spImport = Named<HorizontalStackPanel>("spImport");
            lblImport = Named<CustomLabel>("lblImport");
            spDNPS = Named<HorizontalStackPanel>("spDNPS");
            lblDNPS = Named<CustomLabel>("lblDNPS");
            spFIFO = Named<HorizontalStackPanel>("spFIFO");
            lblFIFO = Named<CustomLabel>("lblFIFO");
            spEWaybill = Named<HorizontalStackPanel>("spEWaybill");
            lblEWaybill = Named<CustomLabel>("lblEWaybill");
            spbtnEWaybill = Named<HorizontalStackPanel>("spbtnEWaybill");
            lblbtnEWaybill = Named<CustomLabel>("lblbtnEWaybill");
            gbSummary = Named<CustomGroupBox>("gbSummary");
            svSummarySalesTransaction = Named<CustomScrollViewer>("svSummarySalesTransaction");
            wpSummary = Named<VerticalWrapPanel>("wpSummary");
            spCharges = Named<HorizontalStackPanel>("spCharges");
            lblCharges = Named<CustomLabel>("lblCharges");
            txtCharges = Named<DecimalTextBox>("txtCharges");
            spDeductions = Named<HorizontalStackPanel>("spDeductions");
            lblDeductions = Named<CustomLabel>("lblDeductions");
            txtDeductions = Named<DecimalTextBox>("txtDeductions");
            spRoundoffType = Named<HorizontalStackPanel>("spRoundoffType");
            lblRoundoffType = Named<CustomLabel>("lblRoundoffType");
            comboRoundoffType = Named<CustomComboBox>("comboRoundoffType");
            spRoundoff = Named<HorizontalStackPanel>("spRoundoff");
            lblRoundoff = Named<CustomLabel>("lblRoundoff");
            txtRoundoff = Named<DecimalTextBox>("txtRoundoff");
            spBillValue = Named<HorizontalStackPanel>("spBillValue");
            lblBillValue = Named<CustomLabel>("lblBillValue");
            txtBillValue = Named<DecimalTextBox>("txtBillValue");
            spAdjusted = Named<HorizontalStackPanel>("spAdjusted");
            lblAdjusted = Named<CustomLabel>("lblAdjusted");
            txtAdjusted = Named<DecimalTextBox>("txtAdjusted");
            spPayments = Named<HorizontalStackPanel>("spPayments");
            lblPayments = Named<CustomLabel>("lblPayments");
            txtPayments = Named<DecimalTextBox>("txtPayments");
            spBalance = Named<HorizontalStackPanel>("spBalance");
            lblBalance = Named<CustomLabel>("lblBalance");
            txtBalance = Named<DecimalTextBox>("txtBalance");
            gbSerialNo = Named<CustomGroupBox>("gbSerialNo");
            svheaderSerialNo = Named<CustomScrollViewer>("svheaderSerialNo");
            wpSerialNo = Named<VerticalWrapPanel>("wpSerialNo");
            spSerialNo = Named<HorizontalStackPanel>("spSerialNo");
            lblSerialNo = Named<CustomLabel>("lblSerialNo");
            txtSerialNo = Named<CustomTextBox>("txtSerialNo");
            spOR = Named<HorizontalStackPanel>("spOR");
            // The string "lblor" is lower case after the prefix. FindName matches case exactly, so
            // this string has to keep the same case as the markup name.
            lblor = Named<CustomLabel>("lblor");
            spWSProduct = Named<HorizontalStackPanel>("spWSProduct");
            lblWSProduct = Named<CustomLabel>("lblWSProduct");
            comboWSProduct = Named<CustomComboBox>("comboWSProduct");
            spAdd = Named<HorizontalStackPanel>("spAdd");
            lblAdd = Named<CustomLabel>("lblAdd");
            btnAdd = Named<CustomButton>("btnAdd");
            svDataGrid = Named<CustomScrollViewer>("svDataGrid");
            bodyGrid = Named<CustomGrid>("bodyGrid");
            dgBody = Named<EntryDataGrid>("dgBody");
            // Columns are reached through the namescope rather than the visual tree, so each
            // string must equal the column's x:Name. The type argument must also match the column
            // class declared in the markup.
            dgtmpProductAlias = Named<EntryDataGridTemplateColumn>("dgtmpProductAlias");
            dgtmpProduct = Named<EntryDataGridTemplateColumn>("dgtmpProduct");
            dgtcImage = Named<EntryDataGridTemplateColumn>("dgtcImage");
            dgtcCode = Named<EntryDataGridReadOnlyTextColumn>("dgtcCode");
            dgtcDescription = Named<EntryDataGridReadOnlyTextColumn>("dgtcDescription");
            dgtcHSN = Named<EntryDataGridReadOnlyTextColumn>("dgtcHSN");
            dgtcBalance = Named<EntryDataGridReadOnlyQtyColumn>("dgtcBalance");
            dgtcGroup = Named<EntryDataGridReadOnlyTextColumn>("dgtcGroup");
            dgtcWeight = Named<EntryDataGridReadOnlyAmountColumn>("dgtcWeight");
            dgtcConsignmentNo = Named<EntryDataGridReadOnlyTextColumn>("dgtcConsignmentNo");
            dgtcTBrand = Named<EntryDataGridReadOnlyTextColumn>("dgtcTBrand");
            dgtcTCategory = Named<EntryDataGridReadOnlyTextColumn>("dgtcTCategory");
            dgtcTSubCategory = Named<EntryDataGridReadOnlyTextColumn>("dgtcTSubCategory");
            dgtcTType = Named<EntryDataGridReadOnlyTextColumn>("dgtcTType");
            dgtcTSubType = Named<EntryDataGridReadOnlyTextColumn>("dgtcTSubType");
            dgtcTStyle = Named<EntryDataGridReadOnlyTextColumn>("dgtcTStyle");
            dgtcTVariant = Named<EntryDataGridReadOnlyTextColumn>("dgtcTVariant");
            dgtcBrand = Named<EntryDataGridReadOnlyTextColumn>("dgtcBrand");
            dgtcCategory = Named<EntryDataGridReadOnlyTextColumn>("dgtcCategory");
            dgtcSubCategory = Named<EntryDataGridReadOnlyTextColumn>("dgtcSubCategory");
            dgtcType = Named<EntryDataGridReadOnlyTextColumn>("dgtcType");
            dgtcPartNo2 = Named<EntryDataGridReadOnlyTextColumn>("dgtcPartNo2");
            dgComboColor = Named<EntryDataGridComboBoxColumn>("dgComboColor");
            dgComboSize = Named<EntryDataGridComboBoxColumn>("dgComboSize");
            dgtcRack = Named<EntryDataGridReadOnlyTextColumn>("dgtcRack");
            dgtcStyleNo = Named<EntryDataGridReadOnlyTextColumn>("dgtcStyleNo");
            dgPurchaseAcc = Named<EntryDataGridTemplateColumn>("dgPurchaseAcc");
            dgtcPendingVNo = Named<EntryDataGridReadOnlyTextColumn>("dgtcPendingVNo");
            dgtcPendingDate = Named<EntryDataGridReadOnlyTextColumn>("dgtcPendingDate");
            dgtcPendingRefBillNo = Named<EntryDataGridReadOnlyTextColumn>("dgtcPendingRefBillNo");
            dgtcPendingRefBillDate = Named<EntryDataGridReadOnlyTextColumn>("dgtcPendingRefBillDate");
            dgtcPendingQty = Named<EntryDataGridReadOnlyQtyColumn>("dgtcPendingQty");
            dgtcPendingBalanceQty = Named<EntryDataGridReadOnlyQtyColumn>("dgtcPendingBalanceQty");
            dgUnit = Named<EntryDataGridTemplateColumn>("dgUnit");
            dgtcCF = Named<EntryDataGridReadOnlyQtyColumn>("dgtcCF");
            dgtcExpiryDate = Named<EntryDataGridTemplateColumn>("dgtcExpiryDate");
            dgtcQty = Named<EntryDataGridQtyColumn>("dgtcQty");
            dgtcQtyInBase = Named<EntryDataGridReadOnlyQtyColumn>("dgtcQtyInBase");
            dgtcNarration4 = Named<EntryDataGridTextColumn>("dgtcNarration4");
            dgtcTotalWeight = Named<EntryDataGridReadOnlyAmountColumn>("dgtcTotalWeight");
            dgckbIsUnique = Named<EntryDataGridCheckBoxColumn>("dgckbIsUnique");
            dgtmpRMA = Named<EntryDataGridTemplateColumn>("dgtmpRMA");
            dgtcRate = Named<EntryDataGridRateColumn>("dgtcRate");
            dgtcPRate = Named<EntryDataGridRateColumn>("dgtcPRate");
            dgtcSRate = Named<EntryDataGridRateColumn>("dgtcSRate");
            dgtcMRP = Named<EntryDataGridRateColumn>("dgtcMRP");
            dgtcMRPAmount = Named<EntryDataGridReadOnlyAmountColumn>("dgtcMRPAmount");
            dgtcMarginPercentage = Named<EntryDataGridRateColumn>("dgtcMarginPercentage");
            dgtcSaleDiscPercentage = Named<EntryDataGridRateColumn>("dgtcSaleDiscPercentage");
            dgtcGross = Named<EntryDataGridReadOnlyAmountColumn>("dgtcGross");
            dgtcGrossInCC = Named<EntryDataGridReadOnlyAmountColumn>("dgtcGrossInCC");
            dgtcDiscRate = Named<EntryDataGridDependencyPercentageColumn>("dgtcDiscRate");
            dgtcDisc = Named<EntryDataGridAmountColumn>("dgtcDisc");
            dgtcDiscInCC = Named<EntryDataGridReadOnlyAmountColumn>("dgtcDiscInCC");
            dgtcSTRate = Named<EntryDataGridReadOnlyAmountColumn>("dgtcSTRate");
            dgtcST = Named<EntryDataGridReadOnlyAmountColumn>("dgtcST");
            dgtcEdCessRate = Named<EntryDataGridReadOnlyAmountColumn>("dgtcEdCessRate");
            dgtcEdCess = Named<EntryDataGridReadOnlyAmountColumn>("dgtcEdCess");
            dgtcSHEdCessRate = Named<EntryDataGridReadOnlyAmountColumn>("dgtcSHEdCessRate");
            dgtcSHEdCess = Named<EntryDataGridReadOnlyAmountColumn>("dgtcSHEdCess");
            dgtcVATRate = Named<EntryDataGridReadOnlyRateColumn>("dgtcVATRate");
            dgtcVAT = Named<EntryDataGridReadOnlyAmountColumn>("dgtcVAT");
            dgtcVATInCC = Named<EntryDataGridReadOnlyAmountColumn>("dgtcVATInCC");
            dgtcCSTRate = Named<EntryDataGridReadOnlyRateColumn>("dgtcCSTRate");
            dgtcCST = Named<EntryDataGridReadOnlyAmountColumn>("dgtcCST");
            dgtcCessRate = Named<EntryDataGridReadOnlyAmountColumn>("dgtcCessRate");
            dgtcCess = Named<EntryDataGridReadOnlyAmountColumn>("dgtcCess");
            dgtcNet = Named<EntryDataGridReadOnlyAmountColumn>("dgtcNet");
            dgtcNetInCC = Named<EntryDataGridReadOnlyAmountColumn>("dgtcNetInCC");
            dgComboExecutive = Named<EntryDataGridComboBoxColumn>("dgComboExecutive");
            dgtcLineInfo = Named<EntryDataGridTextColumn>("dgtcLineInfo");
            dgtcNarration1 = Named<EntryDataGridTextColumn>("dgtcNarration1");
            dgtcNarration5 = Named<EntryDataGridTextColumn>("dgtcNarration5");
            dgFooter = Named<EntryFooterDataGrid>("dgFooter");
            dgtcFtrProductAlias = Named<EntryDataGridTextColumn>("dgtcFtrProductAlias");
            dgtmpFtrProduct = Named<EntryDataGridTextColumn>("dgtmpFtrProduct");
            dgtcFtrImage = Named<EntryDataGridTextColumn>("dgtcFtrImage");
            dgtcFtrCode = Named<EntryDataGridTextColumn>("dgtcFtrCode");
            dgtcFtrDescription = Named<EntryDataGridTextColumn>("dgtcFtrDescription");
            dgtcFtrHSN = Named<EntryDataGridTextColumn>("dgtcFtrHSN");
            dgtcFtrBalance = Named<EntryDataGridTextColumn>("dgtcFtrBalance");
            dgtcFtrGroup = Named<EntryDataGridTextColumn>("dgtcFtrGroup");
            dgtcFtrWeight = Named<EntryDataGridAmountColumn>("dgtcFtrWeight");
            dgtcFtrConsignmentNo = Named<EntryDataGridTextColumn>("dgtcFtrConsignmentNo");
            dgtcFtrTBrand = Named<EntryDataGridTextColumn>("dgtcFtrTBrand");
            dgtcFtrTCategory = Named<EntryDataGridTextColumn>("dgtcFtrTCategory");
            dgtcFtrTSubCategory = Named<EntryDataGridTextColumn>("dgtcFtrTSubCategory");
            dgtcFtrTType = Named<EntryDataGridTextColumn>("dgtcFtrTType");
            dgtcFtrTSubType = Named<EntryDataGridTextColumn>("dgtcFtrTSubType");
            dgtcFtrTStyle = Named<EntryDataGridTextColumn>("dgtcFtrTStyle");
            dgtcFtrTVariant = Named<EntryDataGridTextColumn>("dgtcFtrTVariant");
            dgtcFtrBrand = Named<EntryDataGridTextColumn>("dgtcFtrBrand");
            dgtcFtrCategory = Named<EntryDataGridTextColumn>("dgtcFtrCategory");
            dgtcFtrSubCategory = Named<EntryDataGridTextColumn>("dgtcFtrSubCategory");
            dgtcFtrType = Named<EntryDataGridTextColumn>("dgtcFtrType");
            dgtcFtrPartNo2 = Named<EntryDataGridTextColumn>("dgtcFtrPartNo2");
            dgtcFtrColor = Named<EntryDataGridTextColumn>("dgtcFtrColor");
            dgtcFtrSize = Named<EntryDataGridTextColumn>("dgtcFtrSize");
            dgtcFtrRack = Named<EntryDataGridTextColumn>("dgtcFtrRack");
            dgtcFtrStyleNo = Named<EntryDataGridTextColumn>("dgtcFtrStyleNo");
            dgtmpFtrPurchaseAcc = Named<EntryDataGridTextColumn>("dgtmpFtrPurchaseAcc");
            dgtcFtrPendingVNo = Named<EntryDataGridTextColumn>("dgtcFtrPendingVNo");
            dgtcFtrPendingDate = Named<EntryDataGridTextColumn>("dgtcFtrPendingDate");
            dgtcFtrPendingRefBillNo = Named<EntryDataGridTextColumn>("dgtcFtrPendingRefBillNo");
            dgtcFtrPendingRefBillDate = Named<EntryDataGridTextColumn>("dgtcFtrPendingRefBillDate");
            dgtcFtrPendingQty = Named<EntryDataGridTextColumn>("dgtcFtrPendingQty");
            dgtcFtrPendingBalanceQty = Named<EntryDataGridTextColumn>("dgtcFtrPendingBalanceQty");
            dgtmpFtrUnit = Named<EntryDataGridTextColumn>("dgtmpFtrUnit");
            dgtcFtrCF = Named<EntryDataGridTextColumn>("dgtcFtrCF");
            dgtcFtrExpiryDate = Named<EntryDataGridTextColumn>("dgtcFtrExpiryDate");
            dgtcFtrQty = Named<EntryDataGridQtyColumn>("dgtcFtrQty");
            dgtcFtrQtyInBase = Named<EntryDataGridQtyColumn>("dgtcFtrQtyInBase");
            dgtcFtrNarration4 = Named<EntryDataGridTextColumn>("dgtcFtrNarration4");
            dgtcFtrTotalWeight = Named<EntryDataGridAmountColumn>("dgtcFtrTotalWeight");
            dgtcFtrIsUnique = Named<EntryDataGridTextColumn>("dgtcFtrIsUnique");
            dgtmpFtrRMA = Named<EntryDataGridTextColumn>("dgtmpFtrRMA");
            dgtcFtrRate = Named<EntryDataGridRateColumn>("dgtcFtrRate");
            dgtcFtrPRate = Named<EntryDataGridRateColumn>("dgtcFtrPRate");
            dgtcFtrSRate = Named<EntryDataGridRateColumn>("dgtcFtrSRate");
            dgtcFtrMRP = Named<EntryDataGridAmountColumn>("dgtcFtrMRP");
            dgtcFtrMRPAmount = Named<EntryDataGridAmountColumn>("dgtcFtrMRPAmount");
            dgtcFtrMarginPercentage = Named<EntryDataGridAmountColumn>("dgtcFtrMarginPercentage");
            // The footer string uses "Sales" while the body's matching column is
            // "dgtcSaleDiscPercentage". Each string must match its own markup name, so a shared
            // suffix cannot be assumed for this pair.
            dgtcFtrSalesDiscPercentage = Named<EntryDataGridAmountColumn>("dgtcFtrSalesDiscPercentage");
            dgtcFtrGross = Named<EntryDataGridAmountColumn>("dgtcFtrGross");
            dgtcFtrGrossInCC = Named<EntryDataGridAmountColumn>("dgtcFtrGrossInCC");
            dgtcFtrDiscRate = Named<EntryDataGridRateColumn>("dgtcFtrDiscRate");
            dgtcFtrDisc = Named<EntryDataGridAmountColumn>("dgtcFtrDisc");
            dgtcFtrDiscInCC = Named<EntryDataGridAmountColumn>("dgtcFtrDiscInCC");
            dgtcFtrSTRate = Named<EntryDataGridRateColumn>("dgtcFtrSTRate");
            dgtcFtrST = Named<EntryDataGridAmountColumn>("dgtcFtrST");
            dgtcFtrEdCessRate = Named<EntryDataGridRateColumn>("dgtcFtrEdCessRate");
            dgtcFtrEdCess = Named<EntryDataGridAmountColumn>("dgtcFtrEdCess");
            dgtcFtrSHEdCessRate = Named<EntryDataGridRateColumn>("dgtcFtrSHEdCessRate");
            dgtcFtrSHEdCess = Named<EntryDataGridAmountColumn>("dgtcFtrSHEdCess");
            dgtcFtrVATRate = Named<EntryDataGridRateColumn>("dgtcFtrVATRate");
            dgtcFtrVAT = Named<EntryDataGridAmountColumn>("dgtcFtrVAT");
            dgtcFtrVATInCC = Named<EntryDataGridAmountColumn>("dgtcFtrVATInCC");
            dgtcFtrCSTRate = Named<EntryDataGridRateColumn>("dgtcFtrCSTRate");
            dgtcFtrCST = Named<EntryDataGridAmountColumn>("dgtcFtrCST");
            dgtcFtrCessRate = Named<EntryDataGridRateColumn>("dgtcFtrCessRate");
            dgtcFtrCess = Named<EntryDataGridAmountColumn>("dgtcFtrCess");
            dgtcFtrNet = Named<EntryDataGridAmountColumn>("dgtcFtrNet");
            dgtcFtrNetInCC = Named<EntryDataGridAmountColumn>("dgtcFtrNetInCC");
            dgtmpFtrExecutive = Named<EntryDataGridTextColumn>("dgtmpFtrExecutive");
            dgtcFtrLineInfo = Named<EntryDataGridTextColumn>("dgtcFtrLineInfo");
            dgtcFtrNarration1 = Named<EntryDataGridTextColumn>("dgtcFtrNarration1");
            dgtcFtrNarration5 = Named<EntryDataGridTextColumn>("dgtcFtrNarration5");
            wpCustomRunBinding = Named<WrapPanel>("wpCustomRunBinding");
            starProductAlias = Named<Label>("starProductAlias");
            starColor = Named<Label>("starColor");
            starSize = Named<Label>("starSize");
            starExpiryDate = Named<Label>("starExpiryDate");
            starRate = Named<Label>("starRate");
            starMRP = Named<Label>("starMRP");
            starMRPAmount = Named<Label>("starMRPAmount");
            starGross = Named<Label>("starGross");
            starGrossInCC = Named<Label>("starGrossInCC");
            starDiscRate = Named<Label>("starDiscRate");
            starDisc = Named<Label>("starDisc");
            starDiscInCC = Named<Label>("starDiscInCC");
            starVATRate = Named<Label>("starVATRate");
            starVAT = Named<Label>("starVAT");
            starVATInCC = Named<Label>("starVATInCC");
            starCSTRate = Named<Label>("starCSTRate");
            starCST = Named<Label>("starCST");
            starNet = Named<Label>("starNet");
            starNetInCC = Named<Label>("starNetInCC");
            starExecutive = Named<Label>("starExecutive");
            starLineInfo = Named<Label>("starLineInfo");

            // AttachLayoutEvents has to stay last. It reads the fields just assigned, so running
            // it earlier would find them all null and subscribe nothing.
            AttachLayoutEvents();
        }

        /// <summary>
        /// AttachLayoutEvents subscribes this class's handler methods to the elements found by
        /// BindNamedElements. Each subscription is guarded by a null check, so a name absent from
        /// the markup leaves that element unwired instead of throwing. Nothing here unsubscribes,
        /// so the handlers stay attached for as long as the elements hold them.
        /// </summary>
        private void AttachLayoutEvents()
        {
            // For example, if the markup had no element named "btnPay", Named would leave btnPay
            // null. Without the guard, btnPay.Click += would throw a NullReferenceException, abort
            // the constructor and leave every later handler unattached.
            if (btnChargesDeductions != null) btnChargesDeductions.Click += btnChargesDeductions_Click;
            if (btnPay != null) btnPay.Click += btnPay_Click;
            if (btnBillsAdjustment != null) btnBillsAdjustment.Click += btnBillsAdjustment_Click;
            if (btnSearchPanel != null) btnSearchPanel.Click += btnSearchPanel_Click;
            if (btnDocumentAttchment != null) btnDocumentAttchment.Click += btnDocumentAttchment_Click;
            // Both Checked and Unchecked are needed because each fires for only one direction of
            // change. The handlers attach after InitializeComponent, so an IsChecked value set in
            // the markup has already raised its event before anything listens. That initial state
            // reaches neither handler.
            if (chbxImport != null)
            {
                chbxImport.Checked += chbxImport_Checked;
                chbxImport.Unchecked += chbxImport_Unchecked;
            }
            if (btnGSF != null) btnGSF.Click += btnGSF_Click;
            if (btnBrowse != null) btnBrowse.Click += btnBrowse_Click;
            if (btnEWaybill != null) btnEWaybill.Click += btnEWaybill_Click;
            // Preview events tunnel from the root down before the combo box processes the input.
            // These handlers therefore run first, and they can mark the event handled to keep the
            // keystroke or text from reaching the control.
            if (comboBranch != null)
            {
                comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
                comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            }
            // cbAgainstInvNo gets the same pair as chbxImport, under the same rule: a checked
            // state set in the markup runs no handler here.
            if (cbAgainstInvNo != null)
            {
                cbAgainstInvNo.Checked += cbAgainstInvNo_Checked;
                cbAgainstInvNo.Unchecked += cbAgainstInvNo_Unchecked;
            }
            if (btnInvFill != null) btnInvFill.Click += btnInvFill_Click;
            // comboPartyAlias gets two preview handlers and, unlike comboParty below, no
            // PreviewKeyUp.
            if (comboPartyAlias != null)
            {
                comboPartyAlias.PreviewTextInput += comboPartyAlias_PreviewTextInput;
                comboPartyAlias.PreviewKeyDown += comboPartyAlias_PreviewKeyDown;
            }
            // PreviewKeyUp arrives only when the key is released. Its handler therefore runs after
            // the PreviewKeyDown and PreviewTextInput handlers for the same keystroke have
            // finished.
            if (comboParty != null)
            {
                comboParty.PreviewTextInput += comboParty_PreviewTextInput;
                comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
                comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;
            }
            if (btnPendingMaterialReturns != null) btnPendingMaterialReturns.Click += btnPendingMaterialReturns_Click;
            if (comboContraAccount != null)
            {
                comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
                comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
                comboContraAccount.PreviewKeyUp += comboContraAccount_PreviewKeyUp;
            }
            // SelectionChanged is raised after the selector has updated its selection, so the
            // handler already sees the new selected item.
            if (comboExecutive != null) comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;
            if (btnCopyFill != null) btnCopyFill.Click += btnCopyFill_Click;
            // AddHandler with Keyboard.KeyDownEvent subscribes to the bubbling key-down event. In
            // this two-argument form handledEventsToo is false, so the handler does not run when
            // an inner element or an earlier handler has already marked the key handled.
            if (txtSerialNo != null) txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));
            if (comboWSProduct != null)
            {
                // For one keystroke on comboWSProduct, PreviewKeyDown tunnels first and the
                // bubbling comboWSProduct_KeyDown comes later. If the preview handler sets
                // Handled, the bubbling handler is skipped, because this AddHandler call does not
                // ask for handled events.
                comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSProduct_KeyDown));
                comboWSProduct.PreviewTextInput += comboWSProduct_PreviewTextInput;
                comboWSProduct.PreviewKeyDown += comboWSProduct_PreviewKeyDown;
                comboWSProduct.PreviewKeyUp += comboWSProduct_PreviewKeyUp;
            }
            if (btnAdd != null) btnAdd.Click += btnAdd_Click;
        }
    }
}
