/*
 * Declares the field set for the material-returns entry screen and wires the screen's header and
 * serial-number controls to their event handlers. The fields fall into groups: a root grid with a
 * voucher display area, a header group box of label-and-input rows, a summary group box of decimal
 * totals, a serial-number entry box, a body data grid whose columns are each held in a field, and
 * a footer data grid that repeats those columns. No field has an initializer, so each one is null
 * until it is assigned. ConnectLayoutEvents reads every control it subscribes to, so it can run
 * only after those controls exist.
 */
using PrivoLia;
using GarlaRex;
using BrivaVio;
using TalleTor;
using TalleTor.Rules;
using RalbeFen.Tools;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;



using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Bars;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for MaterialReturnsUC.xaml
    /// </summary>
    public partial class MaterialReturnsUC : UserControl, ITransaction
    {
        #region Declarations
        /// <summary>
        /// Root layout grid plus two RowDefinition fields, hrd and brd. Holding the row definitions
        /// in fields lets code size or swap those rows later without searching the grid's
        /// RowDefinitions collection.
        /// </summary>
        private ControlFactory.CustomGrid mainGridPanel;
        private RowDefinition hrd;
        private RowDefinition brd;
        /// <summary>
        /// A plain WPF WrapPanel and Label, not ControlFactory types, so they carry none of the
        /// factory's custom styling or behaviour.
        /// </summary>
        private WrapPanel wpVoucherDisplay;
        private Label lblEmpty;
        /// <summary>
        /// Header section: a grid, a group box, a scroll viewer and a vertical wrap panel. From
        /// dpDate onward, each header entry is a HorizontalStackPanel ("sp"), a CustomLabel ("lbl")
        /// and one input control sharing a suffix, so moving or hiding one entry means handling all
        /// three fields of its trio.
        /// </summary>
        private ControlFactory.CustomGrid headerGrid;
        private ControlFactory.CustomGroupBox gbPurchase;
        private ControlFactory.CustomScrollViewer svHeader;
        private ControlFactory.VerticalWrapPanel wpHeader;
        private ControlFactory.HorizontalStackPanel spDate;
        private ControlFactory.CustomLabel lblDate;
        /// <summary>
        /// The voucher date uses HeaderDatePicker, while the due, reference bill and LR dates below
        /// use TransDatePicker, so the two kinds of date field are different control types.
        /// </summary>
        private ControlFactory.HeaderDatePicker dpDate;
        private ControlFactory.HorizontalStackPanel spBranch;
        private ControlFactory.CustomLabel lblBranch;
        private ControlFactory.CustomComboBox comboBranch;
        private ControlFactory.HorizontalStackPanel spCurrency;
        private ControlFactory.CustomLabel lblCurrency;
        private ControlFactory.CustomComboBox comboCurrency;
        private ControlFactory.HorizontalStackPanel spExchangeRateType;
        private ControlFactory.CustomLabel lblExchangeRateType;
        private ControlFactory.CustomComboBox comboExchangeRateType;
        private ControlFactory.HorizontalStackPanel spExchangeRate;
        private ControlFactory.CustomLabel lblExchangeRate;
        /// <summary>
        /// The exchange rate is a DecimalTextBox, unlike the free-text CustomTextBox fields further
        /// down, so its input type differs from the plain text entries.
        /// </summary>
        private ControlFactory.DecimalTextBox txtExchangeRate;
        private ControlFactory.HorizontalStackPanel spLocation;
        private ControlFactory.CustomLabel lblLocation;
        private ControlFactory.CustomComboBox comboLocation;
        private ControlFactory.HorizontalStackPanel spStorageBin;
        private ControlFactory.CustomLabel lblStorageBin;
        private ControlFactory.CustomComboBox comboStorageBin;
        /// <summary>
        /// Party alias and party use CustomPartyComboBox, a separate type from the CustomComboBox
        /// used for branch, currency, location and the other header lookups.
        /// </summary>
        private ControlFactory.HorizontalStackPanel spPartyAlias;
        private ControlFactory.CustomLabel lblPartyAlias;
        private ControlFactory.CustomPartyComboBox comboPartyAlias;
        private ControlFactory.HorizontalStackPanel spParty;
        private ControlFactory.CustomLabel lblParty;
        private ControlFactory.CustomPartyComboBox comboParty;
        private ControlFactory.HorizontalStackPanel spGroup;
        private ControlFactory.CustomLabel lblGroup;
        private ControlFactory.CustomTextBox txtGroup;
        private ControlFactory.HorizontalStackPanel spDescription;
        private ControlFactory.CustomLabel lblDescription;
        private ControlFactory.CustomTextBox txtDescription;
        /// <summary>
        /// Credit limit, credit days, lead days and party balance are plain CustomTextBox fields,
        /// not decimal or numeric boxes, despite holding figures.
        /// </summary>
        private ControlFactory.HorizontalStackPanel spCreditLimit;
        private ControlFactory.CustomLabel lblCreditLimit;
        private ControlFactory.CustomTextBox txtCreditLimit;
        private ControlFactory.HorizontalStackPanel spCreditDays;
        private ControlFactory.CustomLabel lblCreditDays;
        private ControlFactory.CustomTextBox txtCreditDays;
        private ControlFactory.HorizontalStackPanel spLeadDays;
        private ControlFactory.CustomLabel lblLeadDays;
        private ControlFactory.CustomTextBox txtLeadDays;
        private ControlFactory.HorizontalStackPanel spPartyBalance;
        private ControlFactory.CustomLabel lblPartyBalance;
        private ControlFactory.CustomTextBox txtPartyBalance;
        private ControlFactory.HorizontalStackPanel spDueDate;
        private ControlFactory.CustomLabel lblDueDate;
        private ControlFactory.TransDatePicker dpDueDate;
        private ControlFactory.HorizontalStackPanel spPendingReceipts;
        private ControlFactory.CustomLabel lblPendingReceipts;
        /// <summary>
        /// This entry pairs its label with a button instead of an input. Its Click is subscribed in
        /// ConnectLayoutEvents.
        /// </summary>
        private ControlFactory.CustomButton btnPendingReceipts;
        private ControlFactory.HorizontalStackPanel spContraAccount;
        private ControlFactory.CustomLabel lblContraAccount;
        private ControlFactory.CustomComboBox comboContraAccount;
        private ControlFactory.HorizontalStackPanel spTaxClass;
        private ControlFactory.CustomLabel lblTaxClass;
        private ControlFactory.CustomComboBox comboTaxClass;
        private ControlFactory.HorizontalStackPanel spPriceList;
        private ControlFactory.CustomLabel lblPriceList;
        private ControlFactory.CustomComboBox comboPriceList;
        private ControlFactory.HorizontalStackPanel spAgent;
        private ControlFactory.CustomLabel lblAgent;
        private ControlFactory.CustomComboBox comboAgent;
        private ControlFactory.HorizontalStackPanel spTransporter;
        private ControlFactory.CustomLabel lblTransporter;
        private ControlFactory.CustomComboBox comboTransporter;
        private ControlFactory.HorizontalStackPanel spVoucherType;
        private ControlFactory.CustomLabel lblVoucherType;
        private ControlFactory.CustomComboBox comboVoucherType;
        private ControlFactory.HorizontalStackPanel spExecutive;
        private ControlFactory.CustomLabel lblExecutive;
        private ControlFactory.CustomComboBox comboExecutive;
        private ControlFactory.HorizontalStackPanel spCostCentre;
        private ControlFactory.CustomLabel lblCostCentre;
        private ControlFactory.CustomComboBox comboCostCentre;
        /// <summary>
        /// The copy-voucher entry breaks the trio pattern. It has four members, a
        /// TextBoxInStakePanel for the number and btnCopyFill, which is wired to its own Click
        /// handler.
        /// </summary>
        private ControlFactory.HorizontalStackPanel spCopyVNo;
        private ControlFactory.CustomLabel lblCopyVNo;
        private ControlFactory.TextBoxInStakePanel txtCopyVNo;
        private ControlFactory.CustomButton btnCopyFill;
        private ControlFactory.HorizontalStackPanel spRefBillNo;
        private ControlFactory.CustomLabel lblRefBillNo;
        private ControlFactory.CustomTextBox txtRefBillNo;
        private ControlFactory.HorizontalStackPanel spRefBillDate;
        private ControlFactory.CustomLabel lblRefBillDate;
        private ControlFactory.TransDatePicker dpRefBillDate;
        private ControlFactory.HorizontalStackPanel spLRNo;
        private ControlFactory.CustomLabel lblLRNo;
        private ControlFactory.CustomTextBox txtLRNo;
        private ControlFactory.HorizontalStackPanel spLRDate;
        private ControlFactory.CustomLabel lblLRDate;
        private ControlFactory.TransDatePicker dpLRDate;
        private ControlFactory.HorizontalStackPanel spBroker;
        private ControlFactory.CustomLabel lblBroker;
        private ControlFactory.CustomTextBox txtBroker;
        private ControlFactory.HorizontalStackPanel spWaybill;
        private ControlFactory.CustomLabel lblWaybill;
        private ControlFactory.CustomTextBox txtWaybill;
        private ControlFactory.HorizontalStackPanel spVehicle;
        private ControlFactory.CustomLabel lblVehicle;
        private ControlFactory.CustomTextBox txtVehicle;
        private ControlFactory.HorizontalStackPanel spDriver;
        private ControlFactory.CustomLabel lblDriver;
        private ControlFactory.CustomTextBox txtDriver;
        private ControlFactory.HorizontalStackPanel spRemarks;
        private ControlFactory.CustomLabel lblRemarks;
        private ControlFactory.CustomTextBox txtRemarks;
        private ControlFactory.HorizontalStackPanel spChargesDeductions;
        private ControlFactory.CustomLabel lblChargesDeductions;
        private ControlFactory.CustomButton btnChargesDeductions;
        private ControlFactory.HorizontalStackPanel spDNIP;
        private ControlFactory.CustomLabel lblDNIP;
        /// <summary>
        /// The three flag entries (DNIP, Inclusive, Import) use a plain WPF CheckBox, not a
        /// ControlFactory control. Only chbxImport has handlers attached in ConnectLayoutEvents.
        /// </summary>
        private CheckBox chbxDNIP;
        private ControlFactory.HorizontalStackPanel spInclusive;
        private ControlFactory.CustomLabel lblInclusive;
        private CheckBox chbxInclusive;
        private ControlFactory.HorizontalStackPanel spDocumentAttchment;
        private ControlFactory.CustomLabel lblDocumentAttchment;
        private ControlFactory.CustomButton btnDocumentAttchment;
        private ControlFactory.HorizontalStackPanel spImport;
        private ControlFactory.CustomLabel lblImport;
        private CheckBox chbxImport;
        /// <summary>
        /// btnGSF and btnBrowse are standalone buttons with no stack panel or label of their own.
        /// Both get Click handlers in ConnectLayoutEvents.
        /// </summary>
        private ControlFactory.CustomButton btnGSF;
        private ControlFactory.CustomButton btnBrowse;
        /// <summary>
        /// Summary section. Charges, deductions, round-off and bill value are each a
        /// label-and-DecimalTextBox trio inside a scroll viewer and wrap panel field.
        /// </summary>
        private ControlFactory.CustomGroupBox gbSummary;
        private ControlFactory.CustomScrollViewer svSummarySalesTransaction;
        private ControlFactory.VerticalWrapPanel wpSummary;
        private ControlFactory.HorizontalStackPanel spCharges;
        private ControlFactory.CustomLabel lblCharges;
        private ControlFactory.DecimalTextBox txtCharges;
        private ControlFactory.HorizontalStackPanel spDeductions;
        private ControlFactory.CustomLabel lblDeductions;
        private ControlFactory.DecimalTextBox txtDeductions;
        private ControlFactory.HorizontalStackPanel spRoundoff;
        private ControlFactory.CustomLabel lblRoundoff;
        private ControlFactory.DecimalTextBox txtRoundoff;
        private ControlFactory.HorizontalStackPanel spBillValue;
        private ControlFactory.CustomLabel lblBillValue;
        private ControlFactory.DecimalTextBox txtBillValue;
        /// <summary>
        /// Serial-number entry area. spOR holds only a label, with no input, and sits between the
        /// serial-number text box and the product combo.
        /// </summary>
        private ControlFactory.CustomGroupBox gbSerialNo;
        private ControlFactory.CustomScrollViewer svheaderSerialNo;
        private ControlFactory.VerticalWrapPanel wpSerialNo;
        private ControlFactory.HorizontalStackPanel spSerialNo;
        private ControlFactory.CustomLabel lblSerialNo;
        private ControlFactory.CustomTextBox txtSerialNo;
        private ControlFactory.HorizontalStackPanel spOR;
        private ControlFactory.CustomLabel lblor;
        private ControlFactory.HorizontalStackPanel spWSProduct;
        private ControlFactory.CustomLabel lblWSProduct;
        private ControlFactory.CustomComboBox comboWSProduct;
        /// <summary>
        /// The add button gets a Click handler in ConnectLayoutEvents.
        /// </summary>
        private ControlFactory.HorizontalStackPanel spAdd;
        private ControlFactory.CustomLabel lblAdd;
        private ControlFactory.CustomButton btnAdd;
        /// <summary>
        /// The body data grid and the scroll viewer and grid declared with it. Every body column
        /// below is held in its own field, so code can reach a column directly without looking it
        /// up in dgBody.Columns.
        /// </summary>
        private ControlFactory.CustomScrollViewer svDataGrid;
        private ControlFactory.CustomGrid bodyGrid;
        private ControlFactory.EntryDataGrid dgBody;
        /// <summary>
        /// The column type of each body field fixes what the user can edit. Fields typed ReadOnly*
        /// (code, HSN, balance, taxes, net and others) are display-only. Qty, Rate, MRP, DiscRate,
        /// Disc, the narration and line-info text columns, the IsUnique checkbox and the Color,
        /// Size and Executive combo columns are editable types. Template columns (alias, product,
        /// image, purchase account, unit, RMA) take whatever editing their templates provide.
        /// </summary>
        private ControlFactory.EntryDataGridTemplateColumn dgtmpProductAlias;
        private ControlFactory.EntryDataGridTemplateColumn dgtmpProduct;
        private ControlFactory.EntryDataGridTemplateColumn dgtcImage;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcCode;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcDescription;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcHSN;
        private ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcBalance;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcGroup;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcWeight;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcConsignmentNo;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcTBrand;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcTCategory;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcTSubCategory;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcBrand;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcCategory;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcSubCategory;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcPartNo2;
        /// <summary>
        /// Color and size are combo-box columns, so a row's value is chosen from a list, unlike the
        /// read-only text attribute columns around them.
        /// </summary>
        private ControlFactory.EntryDataGridComboBoxColumn dgComboColor;
        private ControlFactory.EntryDataGridComboBoxColumn dgComboSize;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcRack;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcStyleNo;
        private ControlFactory.EntryDataGridTemplateColumn dgPurchaseAcc;
        private ControlFactory.EntryDataGridReadOnlyTextColumn dgtcPendingVNo;
        private ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcPendingQty;
        private ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty;
        private ControlFactory.EntryDataGridTemplateColumn dgUnit;
        private ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcCF;
        /// <summary>
        /// Qty is the editable quantity. QtyInBase and CF on either side of it are read-only
        /// quantity columns, so users cannot type values into them.
        /// </summary>
        private ControlFactory.EntryDataGridQtyColumn dgtcQty;
        private ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
        private ControlFactory.EntryDataGridTextColumn dgtcNarration4;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcTotalWeight;
        private ControlFactory.EntryDataGridCheckBoxColumn dgckbIsUnique;
        private ControlFactory.EntryDataGridTemplateColumn dgtmpRMA;
        private ControlFactory.EntryDataGridRateColumn dgtcRate;
        private ControlFactory.EntryDataGridAmountColumn dgtcMRP;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcGross;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcGrossInCC;
        /// <summary>
        /// Discount appears twice as editable input: a dependency-percentage column for the rate
        /// and an amount column for the value. DiscInCC stays read-only.
        /// </summary>
        private ControlFactory.EntryDataGridDependencyPercentageColumn dgtcDiscRate;
        private ControlFactory.EntryDataGridAmountColumn dgtcDisc;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcDiscInCC;
        /// <summary>
        /// The tax columns from ST through Cess are all read-only. Their rate fields use two column
        /// types: ReadOnlyAmount for ST, EdCess, SHEdCess and Cess, ReadOnlyRate for VAT and CST.
        /// </summary>
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcSTRate;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcST;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcEdCessRate;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcEdCess;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcSHEdCessRate;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcSHEdCess;
        private ControlFactory.EntryDataGridReadOnlyRateColumn dgtcVATRate;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcVAT;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcVATInCC;
        private ControlFactory.EntryDataGridReadOnlyRateColumn dgtcCSTRate;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcCST;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcCessRate;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcCess;
        /// <summary>
        /// Net and NetInCC close the read-only amount run. The executive combo and the three
        /// free-text columns after them are editable.
        /// </summary>
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcNet;
        private ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcNetInCC;
        private ControlFactory.EntryDataGridComboBoxColumn dgComboExecutive;
        private ControlFactory.EntryDataGridTextColumn dgtcLineInfo;
        private ControlFactory.EntryDataGridTextColumn dgtcNarration1;
        private ControlFactory.EntryDataGridTextColumn dgtcNarration5;
        /// <summary>
        /// Footer grid. Its 59 column fields follow the 59 body fields declared above in the same
        /// order, and each name matches its body counterpart with "Ftr" inserted, so the pairing
        /// can be read directly from the names.
        /// </summary>
        private ControlFactory.EntryFooterDataGrid dgFooter;
        /// <summary>
        /// Footer counterparts of the body's template, combo and read-only text columns are all
        /// declared as plain EntryDataGridTextColumn, whatever the body column's type.
        /// </summary>
        private ControlFactory.EntryDataGridTextColumn dgtcFtrProductAlias;
        private ControlFactory.EntryDataGridTextColumn dgtmpFtrProduct;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrImage;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrCode;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrDescription;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrHSN;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrBalance;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrGroup;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrWeight;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrConsignmentNo;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrTBrand;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrTCategory;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrTSubCategory;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrBrand;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrCategory;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrSubCategory;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrPartNo2;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrColor;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrSize;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrRack;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrStyleNo;
        private ControlFactory.EntryDataGridTextColumn dgtmpFtrPurchaseAcc;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrPendingVNo;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrPendingQty;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrPendingBalanceQty;
        private ControlFactory.EntryDataGridTextColumn dgtmpFtrUnit;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrCF;
        /// <summary>
        /// Footer Qty and QtyInBase are both qty-typed columns, while in the body only Qty is
        /// editable and QtyInBase is read-only, so the footer types do not track the body's
        /// read-only split.
        /// </summary>
        private ControlFactory.EntryDataGridQtyColumn dgtcFtrQty;
        private ControlFactory.EntryDataGridQtyColumn dgtcFtrQtyInBase;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrNarration4;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrTotalWeight;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrIsUnique;
        private ControlFactory.EntryDataGridTextColumn dgtmpFtrRMA;
        /// <summary>
        /// From Rate onward, footer rate and amount fields keep numeric column types: rate columns
        /// for the tax rates and amount columns for values. The footer uses
        /// EntryDataGridPercentageColumn for DiscRate where the body uses a dependency-percentage
        /// column.
        /// </summary>
        private ControlFactory.EntryDataGridRateColumn dgtcFtrRate;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrMRP;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrGross;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrGrossInCC;
        private ControlFactory.EntryDataGridPercentageColumn dgtcFtrDiscRate;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrDisc;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrDiscInCC;
        private ControlFactory.EntryDataGridRateColumn dgtcFtrSTRate;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrST;
        private ControlFactory.EntryDataGridRateColumn dgtcFtrEdCessRate;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrEdCess;
        private ControlFactory.EntryDataGridRateColumn dgtcFtrSHEdCessRate;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrSHEdCess;
        private ControlFactory.EntryDataGridRateColumn dgtcFtrVATRate;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrVAT;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrVATInCC;
        private ControlFactory.EntryDataGridRateColumn dgtcFtrCSTRate;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrCST;
        private ControlFactory.EntryDataGridRateColumn dgtcFtrCessRate;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrCess;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrNet;
        private ControlFactory.EntryDataGridAmountColumn dgtcFtrNetInCC;
        private ControlFactory.EntryDataGridTextColumn dgtmpFtrExecutive;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrLineInfo;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrNarration1;
        private ControlFactory.EntryDataGridTextColumn dgtcFtrNarration5;
        /// <summary>
        /// A wrap panel plus 16 "star" labels, each named after a body column (ProductAlias, Color,
        /// Size, MRP, Rate, Gross, DiscRate, Disc, VATRate, VAT, CSTRate, CST, Net, Executive,
        /// LineInfo, PurchaseAcc). Columns without a matching star field, such as Qty, have no such
        /// label declared.
        /// </summary>
        private WrapPanel wpCustomRunBinding;
        private Label starProductAlias;
        private Label starColor;
        private Label starSize;
        private Label starMRP;
        private Label starRate;
        private Label starGross;
        private Label starDiscRate;
        private Label starDisc;
        private Label starVATRate;
        private Label starVAT;
        private Label starCSTRate;
        private Label starCST;
        private Label starNet;
        private Label starExecutive;
        private Label starLineInfo;
        private Label starPurchaseAcc;
        #endregion

        #region Layout Events
        /// <summary>
        /// Subscribes header, summary-area and serial-number controls to their handlers. It
        /// dereferences every control it touches, so it must run after all of them are assigned, or
        /// it throws NullReferenceException. It only adds handlers and removes none, so calling it
        /// twice makes each handler run twice per event. No grid column or summary text box is
        /// wired here.
        /// </summary>
        private void ConnectLayoutEvents()
        {
            // The import checkbox is subscribed to both Checked and Unchecked, so a toggle either
            // way reaches a handler. Setting IsChecked to null raises Indeterminate, which is not
            // subscribed.
            btnChargesDeductions.Click += btnChargesDeductions_Click;
            btnDocumentAttchment.Click += btnDocumentAttchment_Click;
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF.Click += btnGSF_Click;
            btnBrowse.Click += btnBrowse_Click;

            // Preview events tunnel and reach these handlers before the combo box processes the
            // text or key itself. Setting e.Handled there stops the combo's own handling of that
            // keystroke.
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;

            // The party-alias combo gets text-input and key-down previews but, unlike the party
            // and contra-account combos, no PreviewKeyUp handler.
            comboPartyAlias.PreviewTextInput += comboPartyAlias_PreviewTextInput;
            comboPartyAlias.PreviewKeyDown += comboPartyAlias_PreviewKeyDown;

            // Party adds PreviewKeyUp to the pair used by branch and alias. Key-up fires after the
            // key-down handlers and the combo's own processing of that key have run, so this
            // handler sees the text as already changed by the key.
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;

            // The pending-receipts button is the only input in its header entry, so this Click
            // handler is the entry's only action.
            btnPendingReceipts.Click += btnPendingReceipts_Click;

            // The contra-account combo gets the same three preview handlers as the party combo:
            // text input, key down and key up.
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            comboContraAccount.PreviewKeyUp += comboContraAccount_PreviewKeyUp;

            // Copy-fill acts on the voucher number in txtCopyVNo only through its handler. The
            // text box itself has no event subscribed here.
            btnCopyFill.Click += btnCopyFill_Click;

            // AddHandler with Keyboard.KeyDownEvent attaches to the bubbling KeyDown, which is the
            // same routed event as UIElement.KeyDownEvent. With handledEventsToo left false, any
            // key the text box or an earlier handler has already marked handled never reaches
            // txtSerialNo_KeyDown.
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtSerialNo_KeyDown));

            // comboWSProduct gets both a bubbling KeyDown and a tunnelling PreviewKeyDown. For one
            // key press, comboWSProduct_PreviewKeyDown runs first, and if it sets e.Handled,
            // comboWSProduct_KeyDown is skipped for that key because handledEventsToo is false.
            comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSProduct_KeyDown));
            comboWSProduct.PreviewTextInput += comboWSProduct_PreviewTextInput;
            comboWSProduct.PreviewKeyDown += comboWSProduct_PreviewKeyDown;
            comboWSProduct.PreviewKeyUp += comboWSProduct_PreviewKeyUp;

            // The add button is the last control subscribed. Like the copy-fill and
            // pending-receipts buttons, its Click handler is attached here only.
            btnAdd.Click += btnAdd_Click;
        }
        #endregion
    }
}
