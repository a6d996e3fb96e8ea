/*
 * Builds a data-entry screen's visual tree in code. The field initializers create every control
 * before any constructor body runs, so InitializeComponent only nests existing instances into
 * panels, grids, scroll viewers and group boxes. It then sets the finished tree as Content and
 * attaches event handlers. The root grid holds a strip of option controls and a header grid in row
 * 0, and a scrolling body in row 1. The body holds a line-item grid, a footer grid with matching
 * columns, and a strip of labels. Two static helpers append elements and columns in argument
 * order, and that order fixes the layout sequence.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using TalleTor.Rules;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Media.Effects;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Grid;
using DevExpress.Utils;
using System.Runtime.Serialization.Json;

namespace RalbeFen.Transactions
{
    public partial class PurchaseOrdersUC : UserControl, ITransaction
    {
        /// <summary>
        /// Root of the tree. InitializeComponent gives it the rows hrd and brd and sets it as
        /// Content. wpVoucherDisplay and headerGrid get no row, so both land in the default row 0,
        /// while svDataGrid is placed in row 1.
        /// </summary>
        internal CustomGrid mainGridPanel = new CustomGrid();
        /// <summary>
        /// Row 0 of mainGridPanel. No Height is set in InitializeComponent, so as built it keeps
        /// RowDefinition's default one-star height and splits the space equally with brd.
        /// </summary>
        internal RowDefinition hrd = new RowDefinition();
        /// <summary>
        /// Row 1 of mainGridPanel, which holds svDataGrid; like hrd it keeps the default star
        /// height here.
        /// </summary>
        internal RowDefinition brd = new RowDefinition();
        /// <summary>
        /// Added to mainGridPanel row 0 before headerGrid. It holds lblEmpty, chbxInclusive,
        /// btnDocumentAttchment, chbxImport, btnGSF and btnBrowse in that order. headerGrid is
        /// added to the same cell after it, so headerGrid is drawn above it wherever the two
        /// overlap.
        /// </summary>
        internal WrapPanel wpVoucherDisplay = new WrapPanel();
        internal System.Windows.Controls.Label lblEmpty = new System.Windows.Controls.Label();
        /// <summary>
        /// Placed in wpVoucherDisplay rather than in spInclusive, which receives only lblInclusive.
        /// btnDocumentAttchment and chbxImport are split from spDocumentAttchment and spImport in
        /// the same way.
        /// </summary>
        internal System.Windows.Controls.CheckBox chbxInclusive = new System.Windows.Controls.CheckBox();
        internal CustomButton btnDocumentAttchment = new CustomButton();
        /// <summary>
        /// Both Checked and Unchecked are wired, each to its own handler, so a toggle in either
        /// direction runs code.
        /// </summary>
        internal System.Windows.Controls.CheckBox chbxImport = new System.Windows.Controls.CheckBox();
        /// <summary>
        /// btnGSF and btnBrowse each have Click wired at the end of InitializeComponent, and they
        /// are the last two children of wpVoucherDisplay.
        /// </summary>
        internal CustomButton btnGSF = new CustomButton();
        internal CustomButton btnBrowse = new CustomButton();
        /// <summary>
        /// Two columns. Column 0 is star-sized and holds gbPurchase, which gets no column set and
        /// so takes the default. Column 1 is Auto and holds gbSummary. The summary box therefore
        /// takes its natural width and the entry box gets the remaining width.
        /// </summary>
        internal CustomGrid headerGrid = new CustomGrid();
        /// <summary>
        /// Wraps svHeader, which wraps wpHeader, so the header fields are hosted in a scroll viewer
        /// inside this group box.
        /// </summary>
        internal CustomGroupBox gbPurchase = new CustomGroupBox();
        internal CustomScrollViewer svHeader = new CustomScrollViewer();
        /// <summary>
        /// Receives every sp* header row in one AddChildren call, from spDate down to spImport. The
        /// argument order there is the order the rows appear in this panel, so moving a field on
        /// screen means moving its panel in that call.
        /// </summary>
        internal VerticalWrapPanel wpHeader = new VerticalWrapPanel();
        /// <summary>
        /// Each header row panel like this one gets its label first and its editor second through
        /// AddChildren, so the label comes before the input inside the row.
        /// </summary>
        internal HorizontalStackPanel spDate = new HorizontalStackPanel();
        internal CustomLabel lblDate = new CustomLabel();
        internal HeaderDatePicker dpDate = new HeaderDatePicker();
        internal HorizontalStackPanel spBranch = new HorizontalStackPanel();
        internal CustomLabel lblBranch = new CustomLabel();
        /// <summary>
        /// Gets PreviewTextInput and PreviewKeyDown handlers. These tunneling events reach the
        /// handlers before the combo box itself processes the text or key.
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
        internal HorizontalStackPanel spPartyAlias = new HorizontalStackPanel();
        internal CustomLabel lblPartyAlias = new CustomLabel();
        /// <summary>
        /// comboPartyAlias and comboParty share the CustomPartyComboBox type. Both get
        /// PreviewTextInput and PreviewKeyDown handlers, and comboParty alone also gets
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
        internal HorizontalStackPanel spPendingPurchaseRequisition = new HorizontalStackPanel();
        internal CustomLabel lblPendingPurchaseRequisition = new CustomLabel();
        /// <summary>
        /// A button stands where other rows hold an editor; its Click is wired to
        /// btnPendingPurchaseRequisition_Click.
        /// </summary>
        internal CustomButton btnPendingPurchaseRequisition = new CustomButton();
        internal HorizontalStackPanel spDueDate = new HorizontalStackPanel();
        internal CustomLabel lblDueDate = new CustomLabel();
        internal TransDatePicker dpDueDate = new TransDatePicker();
        internal HorizontalStackPanel spContraAccount = new HorizontalStackPanel();
        internal CustomLabel lblContraAccount = new CustomLabel();
        /// <summary>
        /// Wired like comboParty, with PreviewTextInput, PreviewKeyDown and PreviewKeyUp handlers.
        /// </summary>
        internal CustomComboBox comboContraAccount = new CustomComboBox();
        internal HorizontalStackPanel spTaxClass = new HorizontalStackPanel();
        internal CustomLabel lblTaxClass = new CustomLabel();
        internal CustomComboBox comboTaxClass = new CustomComboBox();
        internal HorizontalStackPanel spPriceList = new HorizontalStackPanel();
        internal CustomLabel lblPriceList = new CustomLabel();
        internal CustomComboBox comboPriceList = new CustomComboBox();
        internal HorizontalStackPanel spAgent = new HorizontalStackPanel();
        internal CustomLabel lblAgent = new CustomLabel();
        internal CustomComboBox comboAgent = new CustomComboBox();
        internal HorizontalStackPanel spTransporter = new HorizontalStackPanel();
        internal CustomLabel lblTransporter = new CustomLabel();
        internal CustomComboBox comboTransporter = new CustomComboBox();
        internal HorizontalStackPanel spVoucherType = new HorizontalStackPanel();
        internal CustomLabel lblVoucherType = new CustomLabel();
        internal CustomComboBox comboVoucherType = new CustomComboBox();
        internal HorizontalStackPanel spExecutive = new HorizontalStackPanel();
        internal CustomLabel lblExecutive = new CustomLabel();
        internal CustomComboBox comboExecutive = new CustomComboBox();
        internal HorizontalStackPanel spCostCentre = new HorizontalStackPanel();
        internal CustomLabel lblCostCentre = new CustomLabel();
        internal CustomComboBox comboCostCentre = new CustomComboBox();
        /// <summary>
        /// spCopyVNo is the only header row given three children: lblCopyVNo, then txtCopyVNo, then
        /// btnCopyFill, whose Click goes to btnCopyFill_Click.
        /// </summary>
        internal HorizontalStackPanel spCopyVNo = new HorizontalStackPanel();
        internal CustomLabel lblCopyVNo = new CustomLabel();
        internal TextBoxInStakePanel txtCopyVNo = new TextBoxInStakePanel();
        internal CustomButton btnCopyFill = new CustomButton();
        internal HorizontalStackPanel spRefBillNo = new HorizontalStackPanel();
        internal CustomLabel lblRefBillNo = new CustomLabel();
        internal CustomTextBox txtRefBillNo = new CustomTextBox();
        internal HorizontalStackPanel spRefBillDate = new HorizontalStackPanel();
        internal CustomLabel lblRefBillDate = new CustomLabel();
        internal TransDatePicker dpRefBillDate = new TransDatePicker();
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
        internal HorizontalStackPanel spInclusive = new HorizontalStackPanel();
        internal CustomLabel lblInclusive = new CustomLabel();
        internal HorizontalStackPanel spDocumentAttchment = new HorizontalStackPanel();
        internal CustomLabel lblDocumentAttchment = new CustomLabel();
        internal HorizontalStackPanel spImport = new HorizontalStackPanel();
        internal CustomLabel lblImport = new CustomLabel();
        /// <summary>
        /// Summary box in headerGrid column 1. It wraps svSummarySalesTransaction, which in turn
        /// wraps wpSummary.
        /// </summary>
        internal CustomGroupBox gbSummary = new CustomGroupBox();
        internal CustomScrollViewer svSummarySalesTransaction = new CustomScrollViewer();
        /// <summary>
        /// Holds spRoundoffType, spRoundoff and spBillValue in that order, and each of them is a
        /// label followed by its editor.
        /// </summary>
        internal HorizontalWrapPanel wpSummary = new HorizontalWrapPanel();
        internal HorizontalStackPanel spRoundoffType = new HorizontalStackPanel();
        internal CustomLabel lblRoundoffType = new CustomLabel();
        internal CustomComboBox comboRoundoffType = new CustomComboBox();
        internal HorizontalStackPanel spRoundoff = new HorizontalStackPanel();
        internal CustomLabel lblRoundoff = new CustomLabel();
        internal DecimalTextBox txtRoundoff = new DecimalTextBox();
        internal HorizontalStackPanel spBillValue = new HorizontalStackPanel();
        internal CustomLabel lblBillValue = new CustomLabel();
        internal DecimalTextBox txtBillValue = new DecimalTextBox();
        /// <summary>
        /// Scrolls bodyGrid and sits in mainGridPanel row 1. Because dgBody, dgFooter and
        /// wpCustomRunBinding all live inside the one bodyGrid, they scroll together as a single
        /// unit.
        /// </summary>
        internal CustomScrollViewer svDataGrid = new CustomScrollViewer();
        /// <summary>
        /// Three rows. Row 0 is star-sized and holds dgBody. Rows 1 and 2 are Auto and hold
        /// dgFooter and wpCustomRunBinding, so those two size to their own content.
        /// </summary>
        internal CustomGrid bodyGrid = new CustomGrid();
        /// <summary>
        /// Receives 58 columns in one AddColumns call, and their argument order is their display
        /// order. dgFooter receives a list of the same length, so body and footer columns pair up
        /// by index.
        /// </summary>
        internal EntryDataGrid dgBody = new EntryDataGrid();
        /// <summary>
        /// Template columns like this one are paired in dgFooter with plain text columns. For
        /// example, dgtmpProductAlias is index 0 in dgBody and dgtcFtrProductAlias is index 0 in
        /// dgFooter.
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
        internal EntryDataGridTextColumn dgtcConsignmentNo = new EntryDataGridTextColumn();
        /// <summary>
        /// dgBrand, dgCategory and dgSubCategory sit at indexes 10 to 12 and line up with
        /// dgtcFtrTBrand, dgtcFtrTCategory and dgtcFtrTSubCategory. The read-only dgtcBrand,
        /// dgtcCategory and dgtcSubCategory sit at indexes 13 to 15 and line up with dgtcFtrBrand,
        /// dgtcFtrCategory and dgtcFtrSubCategory.
        /// </summary>
        internal EntryDataGridTemplateColumn dgBrand = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgCategory = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgSubCategory = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcBrand = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSubCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcType = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSubType = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcStyle = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcVariant = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridTextColumn dgtcPartNo2 = new EntryDataGridTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridTemplateColumn dgtcDeliveryDate = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgColor = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgSize = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgPurchaseAcc = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgUnit = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcCF = new EntryDataGridReadOnlyQtyColumn();
        /// <summary>
        /// Index 28 in dgBody, and dgtcFtrQty is also index 28 in dgFooter. Inserting a column in
        /// only one of the two lists shifts every later pair out of step.
        /// </summary>
        internal EntryDataGridQtyColumn dgtcQty = new EntryDataGridQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridTextColumn dgtcNarration4 = new EntryDataGridTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalWeight = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridAmountColumn dgtcMRP = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcRate = new EntryDataGridRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGross = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGrossInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridDependencyPercentageColumn dgtcDiscRate = new EntryDataGridDependencyPercentageColumn();
        internal EntryDataGridAmountColumn dgtcDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcDiscInCC = new EntryDataGridReadOnlyAmountColumn();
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
        internal EntryDataGridReadOnlyAmountColumn dgtcNetInCC = new EntryDataGridReadOnlyAmountColumn();
        /// <summary>
        /// The only EntryDataGridComboBoxColumn in dgBody; at index 54 it pairs with the text
        /// column dgtmpFtrExecutive in dgFooter.
        /// </summary>
        internal EntryDataGridComboBoxColumn dgComboExecutive = new EntryDataGridComboBoxColumn();
        internal EntryDataGridTextColumn dgtcLineInfo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcNarration1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcNarration5 = new EntryDataGridTextColumn();
        /// <summary>
        /// A separate DataGrid placed in bodyGrid row 1. A DataGridColumn can belong to only one
        /// DataGrid, so every footer column is its own instance and never a reuse of a body column.
        /// </summary>
        internal EntryFooterDataGrid dgFooter = new EntryFooterDataGrid();
        /// <summary>
        /// Footer columns are declared and added in the same order as the body columns, 58 of each.
        /// The list ends with dgtcFtrNarration5 at index 57, opposite dgtcNarration5.
        /// </summary>
        internal EntryDataGridTextColumn dgtcFtrProductAlias = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtmpFtrProduct = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrImage = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrDescription = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrHSN = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrBalance = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrGroup = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrWeight = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrConsignmentNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTBrand = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTSubCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrBrand = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSubCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrType = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSubType = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrStyle = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVariant = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPartNo2 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingQty = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrDeliveryDate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrColor = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSize = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtmpFtrPurchaseAcc = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtmpFtrUnit = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCF = new EntryDataGridTextColumn();
        internal EntryDataGridQtyColumn dgtcFtrQty = new EntryDataGridQtyColumn();
        internal EntryDataGridQtyColumn dgtcFtrQtyInBase = new EntryDataGridQtyColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration4 = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrTotalWeight = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrMRP = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrGross = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrGrossInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrDiscRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrDiscInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrSTRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrST = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrEdCessRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrEdCess = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrSHEdCessRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrSHEdCess = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrVATRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrVAT = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrVATInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrCSTRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrCST = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrCessRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrCess = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrNet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrNetInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtmpFtrExecutive = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrLineInfo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration5 = new EntryDataGridTextColumn();
        /// <summary>
        /// Label strip in bodyGrid row 2, below the footer. It receives all 18 star labels in a
        /// single AddChildren call, in the same order as they are declared.
        /// </summary>
        internal WrapPanel wpCustomRunBinding = new WrapPanel();
        /// <summary>
        /// None of these labels is given text, content or a handler in InitializeComponent; they
        /// are only created and placed.
        /// </summary>
        internal System.Windows.Controls.Label starProductAlias = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starColor = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starSize = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starPurchaseAcc = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starMRP = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starRate = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starGross = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starDiscRate = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starDisc = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starVATRate = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starVAT = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starConsignmentNo = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starPartNo2 = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starNet = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starLocation = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starExecutive = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starLineInfo = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starStorageBin = new System.Windows.Controls.Label();

        /// <summary>
        /// Assembles the tree from the inside out. The row stacks are filled first, then gathered
        /// into wpHeader and wpSummary, which go into scroll viewers and group boxes. Next come
        /// headerGrid and bodyGrid, and finally mainGridPanel, which becomes Content. Grid.SetRow
        /// and Grid.SetColumn are called before the adds, which is fine because attached properties
        /// are read at layout. Handlers are attached last. A second call would re-add
        /// already-parented elements and definitions and throw, so this must run exactly once.
        /// </summary>
        private void InitializeComponent()
        {
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);

            AddChildren(wpVoucherDisplay, lblEmpty, chbxInclusive, btnDocumentAttchment, chbxImport, btnGSF, btnBrowse);

            AddChildren(spDate, lblDate, dpDate);
            AddChildren(spBranch, lblBranch, comboBranch);
            AddChildren(spCurrency, lblCurrency, comboCurrency);
            AddChildren(spExchangeRateType, lblExchangeRateType, comboExchangeRateType);
            AddChildren(spExchangeRate, lblExchangeRate, txtExchangeRate);
            AddChildren(spLocation, lblLocation, comboLocation);
            AddChildren(spStorageBin, lblStorageBin, comboStorageBin);
            AddChildren(spPartyAlias, lblPartyAlias, comboPartyAlias);
            AddChildren(spParty, lblParty, comboParty);
            AddChildren(spGroup, lblGroup, txtGroup);
            AddChildren(spDescription, lblDescription, txtDescription);
            AddChildren(spCreditLimit, lblCreditLimit, txtCreditLimit);
            AddChildren(spCreditDays, lblCreditDays, txtCreditDays);
            AddChildren(spLeadDays, lblLeadDays, txtLeadDays);
            AddChildren(spPartyBalance, lblPartyBalance, txtPartyBalance);
            AddChildren(spPendingPurchaseRequisition, lblPendingPurchaseRequisition, btnPendingPurchaseRequisition);
            AddChildren(spDueDate, lblDueDate, dpDueDate);
            AddChildren(spContraAccount, lblContraAccount, comboContraAccount);
            AddChildren(spTaxClass, lblTaxClass, comboTaxClass);
            AddChildren(spPriceList, lblPriceList, comboPriceList);
            AddChildren(spAgent, lblAgent, comboAgent);
            AddChildren(spTransporter, lblTransporter, comboTransporter);
            AddChildren(spVoucherType, lblVoucherType, comboVoucherType);
            AddChildren(spExecutive, lblExecutive, comboExecutive);
            AddChildren(spCostCentre, lblCostCentre, comboCostCentre);
            AddChildren(spCopyVNo, lblCopyVNo, txtCopyVNo, btnCopyFill);
            AddChildren(spRefBillNo, lblRefBillNo, txtRefBillNo);
            AddChildren(spRefBillDate, lblRefBillDate, dpRefBillDate);
            AddChildren(spBroker, lblBroker, txtBroker);
            AddChildren(spWaybill, lblWaybill, txtWaybill);
            AddChildren(spVehicle, lblVehicle, txtVehicle);
            AddChildren(spDriver, lblDriver, txtDriver);
            AddChildren(spRemarks, lblRemarks, txtRemarks);
            AddChildren(spInclusive, lblInclusive);
            AddChildren(spDocumentAttchment, lblDocumentAttchment);
            AddChildren(spImport, lblImport);

            AddChildren(wpHeader, spDate, spBranch, spCurrency, spExchangeRateType, spExchangeRate, spLocation,
                spStorageBin, spPartyAlias, spParty, spGroup, spDescription, spCreditLimit, spCreditDays, spLeadDays,
                spPartyBalance, spPendingPurchaseRequisition, spDueDate, spContraAccount, spTaxClass, spPriceList,
                spAgent, spTransporter, spVoucherType, spExecutive, spCostCentre, spCopyVNo, spRefBillNo, spRefBillDate,
                spBroker, spWaybill, spVehicle, spDriver, spRemarks, spInclusive, spDocumentAttchment, spImport);
            svHeader.Content = wpHeader;
            gbPurchase.Content = svHeader;

            AddChildren(spRoundoffType, lblRoundoffType, comboRoundoffType);
            AddChildren(spRoundoff, lblRoundoff, txtRoundoff);
            AddChildren(spBillValue, lblBillValue, txtBillValue);
            AddChildren(wpSummary, spRoundoffType, spRoundoff, spBillValue);
            svSummarySalesTransaction.Content = wpSummary;
            gbSummary.Content = svSummarySalesTransaction;

            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grid.SetColumn(gbSummary, 1);
            AddChildren(headerGrid, gbPurchase, gbSummary);

            AddColumns(dgBody, dgtmpProductAlias, dgtmpProduct, dgtcImage, dgtcCode, dgtcDescription, dgtcHSN,
                dgtcBalance, dgtcGroup, dgtcWeight, dgtcConsignmentNo, dgBrand, dgCategory, dgSubCategory, dgtcBrand,
                dgtcCategory, dgtcSubCategory, dgtcType, dgtcSubType, dgtcStyle, dgtcVariant, dgtcPartNo2,
                dgtcPendingQty, dgtcDeliveryDate, dgColor, dgSize, dgPurchaseAcc, dgUnit, dgtcCF, dgtcQty,
                dgtcQtyInBase, dgtcNarration4, dgtcTotalWeight, dgtcMRP, dgtcRate, dgtcGross, dgtcGrossInCC,
                dgtcDiscRate, dgtcDisc, dgtcDiscInCC, dgtcSTRate, dgtcST, dgtcEdCessRate, dgtcEdCess,
                dgtcSHEdCessRate, dgtcSHEdCess, dgtcVATRate, dgtcVAT, dgtcVATInCC, dgtcCSTRate, dgtcCST,
                dgtcCessRate, dgtcCess, dgtcNet, dgtcNetInCC, dgComboExecutive, dgtcLineInfo, dgtcNarration1,
                dgtcNarration5);

            AddColumns(dgFooter, dgtcFtrProductAlias, dgtmpFtrProduct, dgtcFtrImage, dgtcFtrCode, dgtcFtrDescription,
                dgtcFtrHSN, dgtcFtrBalance, dgtcFtrGroup, dgtcFtrWeight, dgtcFtrConsignmentNo, dgtcFtrTBrand,
                dgtcFtrTCategory, dgtcFtrTSubCategory, dgtcFtrBrand, dgtcFtrCategory, dgtcFtrSubCategory,
                dgtcFtrType, dgtcFtrSubType, dgtcFtrStyle, dgtcFtrVariant, dgtcFtrPartNo2, dgtcFtrPendingQty,
                dgtcFtrDeliveryDate, dgtcFtrColor, dgtcFtrSize, dgtmpFtrPurchaseAcc, dgtmpFtrUnit, dgtcFtrCF,
                dgtcFtrQty, dgtcFtrQtyInBase, dgtcFtrNarration4, dgtcFtrTotalWeight, dgtcFtrMRP, dgtcFtrRate,
                dgtcFtrGross, dgtcFtrGrossInCC, dgtcFtrDiscRate, dgtcFtrDisc, dgtcFtrDiscInCC, dgtcFtrSTRate,
                dgtcFtrST, dgtcFtrEdCessRate, dgtcFtrEdCess, dgtcFtrSHEdCessRate, dgtcFtrSHEdCess, dgtcFtrVATRate,
                dgtcFtrVAT, dgtcFtrVATInCC, dgtcFtrCSTRate, dgtcFtrCST, dgtcFtrCessRate, dgtcFtrCess, dgtcFtrNet,
                dgtcFtrNetInCC, dgtmpFtrExecutive, dgtcFtrLineInfo, dgtcFtrNarration1, dgtcFtrNarration5);

            AddChildren(wpCustomRunBinding, starProductAlias, starColor, starSize, starPurchaseAcc, starMRP, starRate,
                starGross, starDiscRate, starDisc, starVATRate, starVAT, starConsignmentNo, starPartNo2, starNet,
                starLocation, starExecutive, starLineInfo, starStorageBin);

            bodyGrid.RowDefinitions.Add(new RowDefinition());
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(dgFooter, 1);
            Grid.SetRow(wpCustomRunBinding, 2);
            AddChildren(bodyGrid, dgBody, dgFooter, wpCustomRunBinding);
            svDataGrid.Content = bodyGrid;

            Grid.SetRow(svDataGrid, 1);
            AddChildren(mainGridPanel, wpVoucherDisplay, headerGrid, svDataGrid);
            Content = mainGridPanel;

            btnDocumentAttchment.Click += btnDocumentAttchment_Click;
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF.Click += btnGSF_Click;
            btnBrowse.Click += btnBrowse_Click;
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            comboPartyAlias.PreviewTextInput += comboPartyAlias_PreviewTextInput;
            comboPartyAlias.PreviewKeyDown += comboPartyAlias_PreviewKeyDown;
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;
            btnPendingPurchaseRequisition.Click += btnPendingPurchaseRequisition_Click;
            btnCopyFill.Click += btnCopyFill_Click;
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            comboContraAccount.PreviewKeyUp += comboContraAccount_PreviewKeyUp;
        }

        /// <summary>
        /// Appends each child to panel.Children in argument order. For the wrap and stack panels
        /// here, that is the order the children appear. For grids, it is the drawing order, with
        /// later children above earlier ones in a shared cell. An empty argument list adds nothing.
        /// </summary>
        private static void AddChildren(System.Windows.Controls.Panel panel, params UIElement[] children)
        {
            // The params array is walked front to back. If an add throws partway, the children
            // before it stay added and the rest are skipped.
            foreach (UIElement child in children)
            {
                // No duplicate or null check is made. A null child, or one that already has a
                // parent (including the same element passed twice), makes this add throw.
                panel.Children.Add(child);
            }
        }

        /// <summary>
        /// Appends columns to grid.Columns in argument order, so each column's default display
        /// position equals its argument index. dgBody and dgFooter depend on this to pair their
        /// columns by index. Adding a column that already belongs to a DataGrid throws.
        /// </summary>
        private static void AddColumns(System.Windows.Controls.DataGrid grid, params DataGridColumn[] columns)
        {
            foreach (DataGridColumn column in columns)
            {
                // An empty list leaves the grid's columns unchanged. If an add throws partway, the
                // columns added before it stay in place.
                grid.Columns.Add(column);
            }
        }
    }
}
