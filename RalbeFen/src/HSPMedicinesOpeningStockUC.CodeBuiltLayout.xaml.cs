/*
 * Builds the whole visual tree of HSPMedicinesOpeningStockUC in code and wires its input events.
 * Field initializers create every control before the constructor body runs. The constructor's
 * single call to InitializeComponent then nests them: a two-row main grid puts a three-column
 * header of group boxes above a container that stacks a body data grid over a footer data grid.
 * Each header group box wraps a scroll viewer around a wrap panel of label-plus-editor stack
 * panels. Handlers named in the class are attached last, to buttons, check boxes, combo boxes and
 * the serial-number text box, once the tree is complete.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using Newtonsoft.Json.Linq;
using System.IO.Compression;


using TalleTor;
using TalleTor.Rules;

using GarlaRex.ControlFactory;


using DevExpress.Xpf.Editors;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RalbeFen.HSPMedicinesOpeningStockxaml
    /// </summary>
    public partial class HSPMedicinesOpeningStockUC : UserControl, ITransaction
    {
        /// <summary>
        /// Root of the control's content: it gets rows hrd and brd, and InitializeComponent assigns
        /// it to Content. Children with no Grid.Row set default to row 0. So wpVoucherDisplay and
        /// wpCustomRunBinding share the top cell with headerGrid and are drawn in the order they
        /// were added, which puts wpCustomRunBinding on top.
        /// </summary>
        internal CustomGrid mainGridPanel = new CustomGrid();
        /// <summary>
        /// Top row of mainGridPanel, holding headerGrid. A RowDefinition created this way has the
        /// default height of one star, so as built here it splits the height evenly with brd.
        /// </summary>
        internal System.Windows.Controls.RowDefinition hrd = new System.Windows.Controls.RowDefinition();
        /// <summary>
        /// Bottom row of mainGridPanel, holding svDataGrid and through it the body and footer data
        /// grids.
        /// </summary>
        internal System.Windows.Controls.RowDefinition brd = new System.Windows.Controls.RowDefinition();
        /// <summary>
        /// Holds only lblEmpty; no row, size or content is set on either of them here.
        /// </summary>
        internal System.Windows.Controls.WrapPanel wpVoucherDisplay = new System.Windows.Controls.WrapPanel();
        internal System.Windows.Controls.Label lblEmpty = new System.Windows.Controls.Label();
        /// <summary>
        /// Declared apart from the rest of its row but placed into spBarcode after lblBarcode; its
        /// Click goes to btnBarcode_Click.
        /// </summary>
        internal CustomButton btnBarcode = new CustomButton();
        /// <summary>
        /// Placed into spDocumentAttchment after its label; its Click goes to
        /// btnDocumentAttchment_Click.
        /// </summary>
        internal CustomButton btnDocumentAttchment = new CustomButton();
        /// <summary>
        /// A plain WPF CheckBox, unlike the CustomCheckBox fields in the product details box. Both
        /// Checked and Unchecked are wired, to chbxImport_Checked and chbxImport_Unchecked, so a
        /// change of state in either direction runs a handler. It sits in spImport ahead of btnGSF
        /// and btnBrowse.
        /// </summary>
        internal System.Windows.Controls.CheckBox chbxImport = new System.Windows.Controls.CheckBox();
        internal CustomButton btnGSF = new CustomButton();
        /// <summary>
        /// The header browse button in spImport, wired to btnBrowse_Click; the similarly named
        /// btnBrowse1 lives in the product details image row instead.
        /// </summary>
        internal CustomButton btnBrowse = new CustomButton();
        /// <summary>
        /// Gets three default columns of equal star width at creation, which hold gbInventory,
        /// gbSerialNo and gbProductsDetails from left to right via Grid.SetColumn. WPF clamps a
        /// column index beyond 2 into the last column, so a fourth box would need a fourth
        /// ColumnDefinition.
        /// </summary>
        internal CustomGrid headerGrid = new CustomGrid();

        /// <summary>
        /// Left header box. Its Content is svOpeningStock, whose Content is wpHeader, so the header
        /// field rows are hosted inside a scroll viewer rather than placed in the box directly.
        /// </summary>
        internal CustomGroupBox gbInventory = new CustomGroupBox();
        internal CustomScrollViewer svOpeningStock = new CustomScrollViewer();
        /// <summary>
        /// Receives the header rows from spAsAtDate down to spImport, and the order of the
        /// Children.Add calls is the order the panel receives them. It also takes the nested
        /// wpConsignmentNoFill as a single child between spDriver and spExpiryDate.
        /// </summary>
        internal VerticalWrapPanel wpHeader = new VerticalWrapPanel();
        /// <summary>
        /// Every sp row follows one pattern: the label is added first, then its editor (and any
        /// button), and only then is the stack panel added to its wrap panel.
        /// </summary>
        internal HorizontalStackPanel spAsAtDate = new HorizontalStackPanel();
        internal CustomLabel lblAsAtDate = new CustomLabel();
        internal TransDatePicker dpAsAtDate = new TransDatePicker();
        internal HorizontalStackPanel spDate = new HorizontalStackPanel();
        internal CustomLabel lblDate = new CustomLabel();
        internal TransDatePicker dpDate = new TransDatePicker();
        internal HorizontalStackPanel spBranch = new HorizontalStackPanel();
        internal CustomLabel lblBranch = new CustomLabel();
        /// <summary>
        /// Wired to PreviewTextInput and PreviewKeyDown. These tunnelling events reach the handlers
        /// before the combo box's own bubbling handling of the same key or text.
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
        internal HorizontalStackPanel spAccount = new HorizontalStackPanel();
        internal CustomLabel lblAccount = new CustomLabel();
        /// <summary>
        /// Gets PreviewTextInput, PreviewKeyDown and PreviewKeyUp. For one typed character WPF
        /// raises PreviewKeyDown first, then PreviewTextInput for the character, and PreviewKeyUp
        /// on release.
        /// </summary>
        internal CustomComboBox comboAccount = new CustomComboBox();
        internal HorizontalStackPanel spContraAccount = new HorizontalStackPanel();
        internal CustomLabel lblContraAccount = new CustomLabel();
        /// <summary>
        /// Wired to the same three preview events as comboAccount, attached in the order text
        /// input, key up, key down. Attachment order does not change which event WPF raises first.
        /// </summary>
        internal CustomComboBox comboContraAccount = new CustomComboBox();
        internal HorizontalStackPanel spPriceList = new HorizontalStackPanel();
        internal CustomLabel lblPriceList = new CustomLabel();
        internal CustomComboBox comboPriceList = new CustomComboBox();
        internal HorizontalStackPanel spBarcodePolicy = new HorizontalStackPanel();
        internal CustomLabel lblBarcodePolicy = new CustomLabel();
        internal CustomComboBox comboBarcodePolicy = new CustomComboBox();
        internal HorizontalStackPanel spVoucherType = new HorizontalStackPanel();
        internal CustomLabel lblVoucherType = new CustomLabel();
        internal CustomComboBox comboVoucherType = new CustomComboBox();
        internal HorizontalStackPanel spExecutive = new HorizontalStackPanel();
        internal CustomLabel lblExecutive = new CustomLabel();
        internal CustomComboBox comboExecutive = new CustomComboBox();
        internal HorizontalStackPanel spCostCentre = new HorizontalStackPanel();
        internal CustomLabel lblCostCentre = new CustomLabel();
        internal CustomComboBox comboCostCentre = new CustomComboBox();
        internal HorizontalStackPanel spRefBillNo = new HorizontalStackPanel();
        internal CustomLabel lblRefBillNo = new CustomLabel();
        internal CustomTextBox txtRefBillNo = new CustomTextBox();
        internal HorizontalStackPanel spRefBillDate = new HorizontalStackPanel();
        internal CustomLabel lblRefBillDate = new CustomLabel();
        internal TransDatePicker dpRefBillDate = new TransDatePicker();
        internal HorizontalStackPanel spCopyVNo = new HorizontalStackPanel();
        internal CustomLabel lblCopyVNo = new CustomLabel();
        /// <summary>
        /// Shares spCopyVNo with btnFill, added after it, whose Click runs btnFill_Click.
        /// </summary>
        internal TextBoxInStakePanel txtCopyVNo = new TextBoxInStakePanel();
        internal CustomButton btnFill = new CustomButton();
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
        /// <summary>
        /// A wrap panel nested inside wpHeader, so its rows and btnConsignmentNoFill are laid out
        /// as one block within the header. The rows are consignment number, the two ratio boxes,
        /// rack and style number, in that order.
        /// </summary>
        internal VerticalWrapPanel wpConsignmentNoFill = new VerticalWrapPanel();
        internal HorizontalStackPanel spConsignmentNo = new HorizontalStackPanel();
        internal CustomLabel lblConsignmentNo = new CustomLabel();
        internal CustomTextBox txtConsignmentNo = new CustomTextBox();
        internal HorizontalStackPanel spRatioWithVAT = new HorizontalStackPanel();
        internal CustomLabel lblRWVAT = new CustomLabel();
        internal DecimalTextBox txtRWVAT = new DecimalTextBox();
        internal HorizontalStackPanel spRatioWithoutVAT = new HorizontalStackPanel();
        internal CustomLabel lblRWOVAT = new CustomLabel();
        internal DecimalTextBox txtRWOVAT = new DecimalTextBox();
        internal HorizontalStackPanel spRack = new HorizontalStackPanel();
        internal CustomLabel lblRack = new CustomLabel();
        internal CustomComboBox comboRack = new CustomComboBox();
        internal HorizontalStackPanel spStyleNumber = new HorizontalStackPanel();
        internal CustomLabel lblStyleNumber = new CustomLabel();
        internal CustomTextBox txtStyleNumber = new CustomTextBox();
        /// <summary>
        /// Added straight to wpConsignmentNoFill after its five rows, not inside a stack panel; its
        /// Click goes to btnConsignmentNoFill_Click.
        /// </summary>
        internal CustomButton btnConsignmentNoFill = new CustomButton();
        internal HorizontalStackPanel spExpiryDate = new HorizontalStackPanel();
        internal CustomLabel lblExpiryDate = new CustomLabel();
        /// <summary>
        /// The standard WPF DatePicker, while the other header dates use TransDatePicker. It shares
        /// spExpiryDate with btnExpiryDateFill, whose Click runs btnExpiryDateFill_Click.
        /// </summary>
        internal System.Windows.Controls.DatePicker dpExpiryDate = new System.Windows.Controls.DatePicker();
        internal CustomButton btnExpiryDateFill = new CustomButton();
        internal HorizontalStackPanel spRemarks = new HorizontalStackPanel();
        internal CustomLabel lblRemarks = new CustomLabel();
        internal CustomTextBox txtRemarks = new CustomTextBox();
        internal HorizontalStackPanel spBarcode = new HorizontalStackPanel();
        internal CustomLabel lblBarcode = new CustomLabel();
        internal HorizontalStackPanel spDocumentAttchment = new HorizontalStackPanel();
        internal CustomLabel lblDocumentAttchment = new CustomLabel();
        internal HorizontalStackPanel spImport = new HorizontalStackPanel();
        internal CustomLabel lblImport = new CustomLabel();

        /// <summary>
        /// Middle header box. svheaderSerialNo inside it hosts wpSerialNo, which takes the serial
        /// number row, spOR, the comboWSProduct row and the btnAdd row, in that order.
        /// </summary>
        internal CustomGroupBox gbSerialNo = new CustomGroupBox();
        internal CustomScrollViewer svheaderSerialNo = new CustomScrollViewer();
        internal VerticalWrapPanel wpSerialNo = new VerticalWrapPanel();
        internal HorizontalStackPanel spSerialNo = new HorizontalStackPanel();
        internal CustomLabel lblSerialNo = new CustomLabel();
        /// <summary>
        /// Its KeyDown goes to txtBarcode_KeyDown through AddHandler with Keyboard.KeyDownEvent.
        /// With this two-argument overload the handler is skipped for key presses an earlier
        /// handler already marked handled.
        /// </summary>
        internal CustomTextBox txtSerialNo = new CustomTextBox();
        internal HorizontalStackPanel spOR = new HorizontalStackPanel();
        /// <summary>
        /// spOR contains just this label and no editor.
        /// </summary>
        internal CustomLabel lblor = new CustomLabel();
        internal HorizontalStackPanel spWSProduct = new HorizontalStackPanel();
        internal CustomLabel lblWSProduct = new CustomLabel();
        /// <summary>
        /// Has the most handlers in this file: Loaded, PreviewTextInput, PreviewKeyDown,
        /// PreviewKeyUp, and a KeyDown added through AddHandler. For one key press
        /// comboWSProduct_PreviewKeyDown runs first. comboWSProduct_KeyDown follows as the event
        /// bubbles, but only if nothing marked it handled in between.
        /// </summary>
        internal CustomComboBox comboWSProduct = new CustomComboBox();
        internal HorizontalStackPanel spAdd = new HorizontalStackPanel();
        internal CustomLabel lblAdd = new CustomLabel();
        /// <summary>
        /// Click runs btnAdd_Click; it sits alone beside lblAdd in the last row of wpSerialNo.
        /// </summary>
        internal CustomButton btnAdd = new CustomButton();

        /// <summary>
        /// Right header box, built like the other two. svProductsDetails inside it hosts
        /// wpProductsDetails, which holds the product rows from spFWIsMB down to spAddProducts.
        /// </summary>
        internal CustomGroupBox gbProductsDetails = new CustomGroupBox();
        internal CustomScrollViewer svProductsDetails = new CustomScrollViewer();
        internal VerticalWrapPanel wpProductsDetails = new VerticalWrapPanel();
        internal HorizontalStackPanel spFWIsMB = new HorizontalStackPanel();
        internal CustomLabel lblFWIsMB = new CustomLabel();
        /// <summary>
        /// Checked and Unchecked go to chbxFWIsMB_Checked and chbxFWIsMB_Unchecked, so each change
        /// of state runs exactly one of them.
        /// </summary>
        internal CustomCheckBox chbxFWIsMB = new CustomCheckBox();
        internal HorizontalStackPanel spProduct = new HorizontalStackPanel();
        internal CustomLabel lblProduct = new CustomLabel();
        /// <summary>
        /// Wired to PreviewTextInput and PreviewKeyDown, like comboBranch, so its handlers see
        /// typing before the combo box acts on it.
        /// </summary>
        internal CustomComboBox comboProduct = new CustomComboBox();
        internal HorizontalStackPanel spIsMB = new HorizontalStackPanel();
        internal CustomLabel lblIsMB = new CustomLabel();
        /// <summary>
        /// Checked and Unchecked go to chbxIsMB_Checked and chbxIsMB_Unchecked; it sits one row
        /// below comboProduct.
        /// </summary>
        internal CustomCheckBox chbxIsMB = new CustomCheckBox();
        internal HorizontalStackPanel spBrand = new HorizontalStackPanel();
        internal CustomLabel lblBrand = new CustomLabel();
        internal CustomComboBox comboBrand = new CustomComboBox();
        internal HorizontalStackPanel spCategory = new HorizontalStackPanel();
        internal CustomLabel lblCategory = new CustomLabel();
        internal CustomComboBox comboCategory = new CustomComboBox();
        internal HorizontalStackPanel spSubCategory = new HorizontalStackPanel();
        internal CustomLabel lblSubCategory = new CustomLabel();
        internal CustomComboBox comboSubCategory = new CustomComboBox();
        internal HorizontalStackPanel spType = new HorizontalStackPanel();
        internal CustomLabel lblType = new CustomLabel();
        internal CustomComboBox comboType = new CustomComboBox();
        internal HorizontalStackPanel spSubType = new HorizontalStackPanel();
        internal CustomLabel lblSubType = new CustomLabel();
        internal CustomComboBox comboSubType = new CustomComboBox();
        internal HorizontalStackPanel spVariant = new HorizontalStackPanel();
        internal CustomLabel lblVariant = new CustomLabel();
        internal CustomComboBox comboVariant = new CustomComboBox();
        internal HorizontalStackPanel spStyle = new HorizontalStackPanel();
        internal CustomLabel lblStyle = new CustomLabel();
        internal CustomComboBox comboStyle = new CustomComboBox();
        internal HorizontalStackPanel spStyleNo = new HorizontalStackPanel();
        internal CustomLabel lblStyleNo = new CustomLabel();
        internal CustomTextBox txtStyleNo = new CustomTextBox();
        internal HorizontalStackPanel spPartNo2 = new HorizontalStackPanel();
        internal CustomLabel lblPartNo2 = new CustomLabel();
        internal CustomTextBox txtPertNo2 = new CustomTextBox();
        internal HorizontalStackPanel spColor = new HorizontalStackPanel();
        internal CustomLabel lblColor = new CustomLabel();
        internal CustomComboBox comboColor = new CustomComboBox();
        internal HorizontalStackPanel spFromSize = new HorizontalStackPanel();
        internal CustomLabel lblFromSize = new CustomLabel();
        /// <summary>
        /// comboFromSize and comboToSize sit in separate rows, spFromSize then spToSize, between
        /// the color row and the total quantity row.
        /// </summary>
        internal CustomComboBox comboFromSize = new CustomComboBox();
        internal HorizontalStackPanel spToSize = new HorizontalStackPanel();
        internal CustomLabel lblToSize = new CustomLabel();
        internal CustomComboBox comboToSize = new CustomComboBox();
        internal HorizontalStackPanel spTotalQty = new HorizontalStackPanel();
        internal CustomLabel lblTotalQty = new CustomLabel();
        internal DecimalTextBox txtTotalQty = new DecimalTextBox();
        internal HorizontalStackPanel spImage = new HorizontalStackPanel();
        internal CustomLabel lblImage = new CustomLabel();
        /// <summary>
        /// Shares spImage with lblImage and btnClear, in that order; distinct from the header's
        /// btnBrowse.
        /// </summary>
        internal CustomButton btnBrowse1 = new CustomButton();
        internal CustomButton btnClear = new CustomButton();
        internal HorizontalStackPanel spAddProducts = new HorizontalStackPanel();
        internal CustomLabel lblAddProducts = new CustomLabel();
        /// <summary>
        /// Click runs btnAddProducts_Click; its row is the last child of wpProductsDetails.
        /// </summary>
        internal CustomButton btnAddProducts = new CustomButton();

        /// <summary>
        /// Placed in row 1 of mainGridPanel with bodyGrid as its Content, so the body and footer
        /// data grids share this one container.
        /// </summary>
        internal CustomScrollViewer svDataGrid = new CustomScrollViewer();
        /// <summary>
        /// Row 0 keeps the default star height and holds dgBody. Row 1 is GridLength.Auto and holds
        /// dgFooter, so the footer takes only the height it measures and the body gets the
        /// remainder.
        /// </summary>
        internal CustomGrid bodyGrid = new CustomGrid();
        /// <summary>
        /// Receives 65 columns in a fixed order, and dgFooter receives 65 as well; the two lists
        /// pair by position, so dgtcQty and dgtcFtrQty are both the 34th. Adding, removing or
        /// moving a column in one list without the same change in the other shifts every later
        /// pair.
        /// </summary>
        internal EntryDataGrid dgBody = new EntryDataGrid();
        /// <summary>
        /// First column in the body, paired with dgtcFtrProduct in the footer.
        /// </summary>
        internal EntryDataGridTemplateColumn dgtmpProduct = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgtcImage = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcDescription = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcHSN = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcBalance = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcGroup = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcWeight = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridTextColumn dgtcConsignmentNo = new EntryDataGridTextColumn();
        /// <summary>
        /// dgBrand through dgVariant are template columns at positions 9 to 15. The footer places
        /// dgtcFtrTBrand through dgtcFtrTVariant at those same positions.
        /// </summary>
        internal EntryDataGridTemplateColumn dgBrand = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgCategory = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgSubCategory = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgType = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgSubType = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgStyle = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgVariant = new EntryDataGridTemplateColumn();
        /// <summary>
        /// dgtcBrand through dgtcVariant are read-only text columns at positions 16 to 22, matched
        /// in the footer by dgtcFtrBrand through dgtcFtrVariant. The body therefore carries two
        /// columns for each of these seven attributes.
        /// </summary>
        internal EntryDataGridReadOnlyTextColumn dgtcBrand = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSubCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcType = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSubType = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcStyle = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcVariant = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridTextColumn dgtcPartNo2 = new EntryDataGridTextColumn();
        internal EntryDataGridTemplateColumn dgColor = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgSize = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgRack = new EntryDataGridTemplateColumn();
        internal EntryDataGridTextColumn dgtcStyleNo = new EntryDataGridTextColumn();
        internal EntryDataGridTemplateColumn dgSupplier = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcBaseUnit = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridTemplateColumn dgUnit = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcCF = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridTemplateColumn dgtcExpiryDate = new EntryDataGridTemplateColumn();
        /// <summary>
        /// dgtcConversionQty, dgtcQty and dgtcQtyInBase take positions 33, 34 and 35, matched by
        /// dgtcFtrConversionQty, dgtcFtrQty and dgtcFtrQtyInBase.
        /// </summary>
        internal EntryDataGridQtyColumn dgtcConversionQty = new EntryDataGridQtyColumn();
        internal EntryDataGridQtyColumn dgtcQty = new EntryDataGridQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridQtyColumn dgtcQtyToPrint = new EntryDataGridQtyColumn();
        internal EntryDataGridTextColumn dgtcNarration4 = new EntryDataGridTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalWeight = new EntryDataGridReadOnlyAmountColumn();
        /// <summary>
        /// dgckbManualBarcode and dgckbIsUnique are the body's check box columns at positions 39
        /// and 40; the footer puts text columns under them.
        /// </summary>
        internal EntryDataGridCheckBoxColumn dgckbManualBarcode = new EntryDataGridCheckBoxColumn();
        internal EntryDataGridCheckBoxColumn dgckbIsUnique = new EntryDataGridCheckBoxColumn();
        internal EntryDataGridTemplateColumn dgtmpRMA = new EntryDataGridTemplateColumn();
        internal EntryDataGridRateColumn dgtcConversionRate = new EntryDataGridRateColumn();
        internal EntryDataGridRateColumn dgtcRate = new EntryDataGridRateColumn();
        internal EntryDataGridDependentRateColumn dgtcConversionMRP = new EntryDataGridDependentRateColumn();
        internal EntryDataGridDependentRateColumn dgtcMRP = new EntryDataGridDependentRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcMRPAmount = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridRateColumn dgtcConversionPRate = new EntryDataGridRateColumn();
        internal EntryDataGridRateColumn dgtcPRate = new EntryDataGridRateColumn();
        internal EntryDataGridRateColumn dgtcRatioWithVAT = new EntryDataGridRateColumn();
        internal EntryDataGridRateColumn dgtcRatioWithoutVAT = new EntryDataGridRateColumn();
        internal EntryDataGridRateColumn dgtcMarginPercentage = new EntryDataGridRateColumn();
        internal EntryDataGridDependentRateColumn dgtcConversionSalesRate = new EntryDataGridDependentRateColumn();
        internal EntryDataGridRateColumn dgtcSalesRate = new EntryDataGridRateColumn();
        internal EntryDataGridRateColumn dgtcSalesRateInCC = new EntryDataGridRateColumn();
        internal EntryDataGridRateColumn dgtcSaleDiscPercentage = new EntryDataGridRateColumn();
        internal EntryDataGridRateColumn dgtcSaleDiscAmount = new EntryDataGridRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcNetSaleRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridQtyColumn dgtcSchemeQty = new EntryDataGridQtyColumn();
        internal EntryDataGridRateColumn dgtcSchemeDisc = new EntryDataGridRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGross = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGrossInCC = new EntryDataGridReadOnlyAmountColumn();
        /// <summary>
        /// The body's single EntryDataGridComboBoxColumn, at position 62, with the text column
        /// dgtcFtrExecutive under it in the footer.
        /// </summary>
        internal EntryDataGridComboBoxColumn dgComboExecutive = new EntryDataGridComboBoxColumn();
        internal EntryDataGridTextColumn dgtcLineInfo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcNarration1 = new EntryDataGridTextColumn();
        /// <summary>
        /// Last body column, position 65, paired with dgtcFtrNarration5.
        /// </summary>
        internal EntryDataGridTextColumn dgtcNarration5 = new EntryDataGridTextColumn();

        /// <summary>
        /// Sits in the Auto-height row 1 of bodyGrid under dgBody. Its column types do not copy the
        /// body's: most are text columns, with amount columns at positions such as 7 and 34, a qty
        /// column at 36 and a rate column at 54.
        /// </summary>
        internal EntryFooterDataGrid dgFooter = new EntryFooterDataGrid();
        internal EntryDataGridTextColumn dgtcFtrProduct = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrImage = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrDescription = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrHSN = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrBalance = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrGroup = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrWeight = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrConsignmentNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTBrand = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTSubCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTType = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTSubType = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTStyle = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTVariant = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrBrand = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSubCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrType = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSubType = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrStyle = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVariant = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPartNo2 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrColor = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSize = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrRack = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrStyleNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSupplier = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrBaseUnit = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrUnit = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCF = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrExpiryDate = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrConversionQty = new EntryDataGridAmountColumn();
        /// <summary>
        /// An EntryDataGridAmountColumn placed under the EntryDataGridQtyColumn dgtcQty, so the two
        /// columns in a pair need not share a type.
        /// </summary>
        internal EntryDataGridAmountColumn dgtcFtrQty = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrQtyInBase = new EntryDataGridTextColumn();
        internal EntryDataGridQtyColumn dgtcFtrQtyToPrint = new EntryDataGridQtyColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration4 = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrTotalWeight = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrManualBarcode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrIsUnique = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtmpFtrRMA = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrConversionRate = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrRate = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrConversionMRP = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrMRP = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrMRPAmount = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrConversionPRate = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrPRate = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrRatioWithVAT = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrRatioWithoutVAT = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrMarginPercentage = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrConversionSalesRate = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrSalesRate = new EntryDataGridTextColumn();
        internal EntryDataGridRateColumn dgtcFtrSalesRateInCC = new EntryDataGridRateColumn();
        internal EntryDataGridTextColumn dgtcFtrSaleDiscPercentage = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSaleDiscAmount = new EntryDataGridTextColumn();
        internal EntryDataGridQtyColumn dgtcFtrNetsaleRate = new EntryDataGridQtyColumn();
        internal EntryDataGridQtyColumn dgtcFtrSchemeQty = new EntryDataGridQtyColumn();
        internal EntryDataGridTextColumn dgtcFtrSchemeDisc = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrGross = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrGrossInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrExecutive = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrLineInfo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration5 = new EntryDataGridTextColumn();

        /// <summary>
        /// Added to mainGridPanel last and with no row set, so it lies in row 0 and draws above
        /// headerGrid. It holds 19 Labels whose names follow body columns, from starConsignmentNo
        /// to starLineInfo, and no content is set on them here.
        /// </summary>
        internal System.Windows.Controls.WrapPanel wpCustomRunBinding = new System.Windows.Controls.WrapPanel();
        internal System.Windows.Controls.Label starConsignmentNo = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starPartNo2 = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starBrand = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starCategory = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starSubCategory = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starColor = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starSize = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starStyleNo = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starManualBarcode = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starIsUnique = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starExpiryDate = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starConversionRate = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starRate = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starConversionMRP = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starMRP = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starMRPAmount = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starExecutive = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starSupplier = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starLineInfo = new System.Windows.Controls.Label();

        /// <summary>
        /// Field initializers have already run when this body executes, so every control that
        /// InitializeComponent touches already exists.
        /// </summary>
        public HSPMedicinesOpeningStockUC()
        {
            // Must stay the first statement. Code placed after it can rely on the tree being
            // assembled and the handlers attached. Code placed before it would find the controls
            // detached and Content unset.
            InitializeComponent();
        }

        /// <summary>
        /// Assembles the tree in sections: main grid, header columns, each group box's panels, the
        /// body grid with its two column lists, the run-binding labels, and event handlers last. A
        /// WPF element can have only one logical parent, so adding a field to a second panel throws
        /// unless it is first removed from the first one. Running this method twice on one instance
        /// would throw at its first repeated Add.
        /// </summary>
        private void InitializeComponent()
        {
            // main layout
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);
            mainGridPanel.Children.Add(wpVoucherDisplay);
            wpVoucherDisplay.Children.Add(lblEmpty);
            Grid.SetRow(headerGrid, 0);
            mainGridPanel.Children.Add(headerGrid);
            Grid.SetRow(svDataGrid, 1);
            mainGridPanel.Children.Add(svDataGrid);
            mainGridPanel.Children.Add(wpCustomRunBinding);
            Content = mainGridPanel;

            // header group boxes
            headerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            headerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            headerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            Grid.SetColumn(gbInventory, 0);
            headerGrid.Children.Add(gbInventory);
            Grid.SetColumn(gbSerialNo, 1);
            headerGrid.Children.Add(gbSerialNo);
            Grid.SetColumn(gbProductsDetails, 2);
            headerGrid.Children.Add(gbProductsDetails);

            // inventory header
            gbInventory.Content = svOpeningStock;
            svOpeningStock.Content = wpHeader;
            spAsAtDate.Children.Add(lblAsAtDate);
            spAsAtDate.Children.Add(dpAsAtDate);
            wpHeader.Children.Add(spAsAtDate);
            spDate.Children.Add(lblDate);
            spDate.Children.Add(dpDate);
            wpHeader.Children.Add(spDate);
            spBranch.Children.Add(lblBranch);
            spBranch.Children.Add(comboBranch);
            wpHeader.Children.Add(spBranch);
            spCurrency.Children.Add(lblCurrency);
            spCurrency.Children.Add(comboCurrency);
            wpHeader.Children.Add(spCurrency);
            spExchangeRateType.Children.Add(lblExchangeRateType);
            spExchangeRateType.Children.Add(comboExchangeRateType);
            wpHeader.Children.Add(spExchangeRateType);
            spExchangeRate.Children.Add(lblExchangeRate);
            spExchangeRate.Children.Add(txtExchangeRate);
            wpHeader.Children.Add(spExchangeRate);
            spLocation.Children.Add(lblLocation);
            spLocation.Children.Add(comboLocation);
            wpHeader.Children.Add(spLocation);
            spStorageBin.Children.Add(lblStorageBin);
            spStorageBin.Children.Add(comboStorageBin);
            wpHeader.Children.Add(spStorageBin);
            spAccount.Children.Add(lblAccount);
            spAccount.Children.Add(comboAccount);
            wpHeader.Children.Add(spAccount);
            spContraAccount.Children.Add(lblContraAccount);
            spContraAccount.Children.Add(comboContraAccount);
            wpHeader.Children.Add(spContraAccount);
            spPriceList.Children.Add(lblPriceList);
            spPriceList.Children.Add(comboPriceList);
            wpHeader.Children.Add(spPriceList);
            spBarcodePolicy.Children.Add(lblBarcodePolicy);
            spBarcodePolicy.Children.Add(comboBarcodePolicy);
            wpHeader.Children.Add(spBarcodePolicy);
            spVoucherType.Children.Add(lblVoucherType);
            spVoucherType.Children.Add(comboVoucherType);
            wpHeader.Children.Add(spVoucherType);
            spExecutive.Children.Add(lblExecutive);
            spExecutive.Children.Add(comboExecutive);
            wpHeader.Children.Add(spExecutive);
            spCostCentre.Children.Add(lblCostCentre);
            spCostCentre.Children.Add(comboCostCentre);
            wpHeader.Children.Add(spCostCentre);
            spRefBillNo.Children.Add(lblRefBillNo);
            spRefBillNo.Children.Add(txtRefBillNo);
            wpHeader.Children.Add(spRefBillNo);
            spRefBillDate.Children.Add(lblRefBillDate);
            spRefBillDate.Children.Add(dpRefBillDate);
            wpHeader.Children.Add(spRefBillDate);
            spCopyVNo.Children.Add(lblCopyVNo);
            spCopyVNo.Children.Add(txtCopyVNo);
            spCopyVNo.Children.Add(btnFill);
            wpHeader.Children.Add(spCopyVNo);
            spBroker.Children.Add(lblBroker);
            spBroker.Children.Add(txtBroker);
            wpHeader.Children.Add(spBroker);
            spWaybill.Children.Add(lblWaybill);
            spWaybill.Children.Add(txtWaybill);
            wpHeader.Children.Add(spWaybill);
            spVehicle.Children.Add(lblVehicle);
            spVehicle.Children.Add(txtVehicle);
            wpHeader.Children.Add(spVehicle);
            spDriver.Children.Add(lblDriver);
            spDriver.Children.Add(txtDriver);
            wpHeader.Children.Add(spDriver);
            spConsignmentNo.Children.Add(lblConsignmentNo);
            spConsignmentNo.Children.Add(txtConsignmentNo);
            wpConsignmentNoFill.Children.Add(spConsignmentNo);
            spRatioWithVAT.Children.Add(lblRWVAT);
            spRatioWithVAT.Children.Add(txtRWVAT);
            wpConsignmentNoFill.Children.Add(spRatioWithVAT);
            spRatioWithoutVAT.Children.Add(lblRWOVAT);
            spRatioWithoutVAT.Children.Add(txtRWOVAT);
            wpConsignmentNoFill.Children.Add(spRatioWithoutVAT);
            spRack.Children.Add(lblRack);
            spRack.Children.Add(comboRack);
            wpConsignmentNoFill.Children.Add(spRack);
            spStyleNumber.Children.Add(lblStyleNumber);
            spStyleNumber.Children.Add(txtStyleNumber);
            wpConsignmentNoFill.Children.Add(spStyleNumber);
            wpConsignmentNoFill.Children.Add(btnConsignmentNoFill);
            wpHeader.Children.Add(wpConsignmentNoFill);
            spExpiryDate.Children.Add(lblExpiryDate);
            spExpiryDate.Children.Add(dpExpiryDate);
            spExpiryDate.Children.Add(btnExpiryDateFill);
            wpHeader.Children.Add(spExpiryDate);
            spRemarks.Children.Add(lblRemarks);
            spRemarks.Children.Add(txtRemarks);
            wpHeader.Children.Add(spRemarks);
            spBarcode.Children.Add(lblBarcode);
            spBarcode.Children.Add(btnBarcode);
            wpHeader.Children.Add(spBarcode);
            spDocumentAttchment.Children.Add(lblDocumentAttchment);
            spDocumentAttchment.Children.Add(btnDocumentAttchment);
            wpHeader.Children.Add(spDocumentAttchment);
            spImport.Children.Add(lblImport);
            spImport.Children.Add(chbxImport);
            spImport.Children.Add(btnGSF);
            spImport.Children.Add(btnBrowse);
            wpHeader.Children.Add(spImport);

            // serial number entry
            gbSerialNo.Content = svheaderSerialNo;
            svheaderSerialNo.Content = wpSerialNo;
            spSerialNo.Children.Add(lblSerialNo);
            spSerialNo.Children.Add(txtSerialNo);
            wpSerialNo.Children.Add(spSerialNo);
            spOR.Children.Add(lblor);
            wpSerialNo.Children.Add(spOR);
            spWSProduct.Children.Add(lblWSProduct);
            spWSProduct.Children.Add(comboWSProduct);
            wpSerialNo.Children.Add(spWSProduct);
            spAdd.Children.Add(lblAdd);
            spAdd.Children.Add(btnAdd);
            wpSerialNo.Children.Add(spAdd);

            // product details
            gbProductsDetails.Content = svProductsDetails;
            svProductsDetails.Content = wpProductsDetails;
            spFWIsMB.Children.Add(lblFWIsMB);
            spFWIsMB.Children.Add(chbxFWIsMB);
            wpProductsDetails.Children.Add(spFWIsMB);
            spProduct.Children.Add(lblProduct);
            spProduct.Children.Add(comboProduct);
            wpProductsDetails.Children.Add(spProduct);
            spIsMB.Children.Add(lblIsMB);
            spIsMB.Children.Add(chbxIsMB);
            wpProductsDetails.Children.Add(spIsMB);
            spBrand.Children.Add(lblBrand);
            spBrand.Children.Add(comboBrand);
            wpProductsDetails.Children.Add(spBrand);
            spCategory.Children.Add(lblCategory);
            spCategory.Children.Add(comboCategory);
            wpProductsDetails.Children.Add(spCategory);
            spSubCategory.Children.Add(lblSubCategory);
            spSubCategory.Children.Add(comboSubCategory);
            wpProductsDetails.Children.Add(spSubCategory);
            spType.Children.Add(lblType);
            spType.Children.Add(comboType);
            wpProductsDetails.Children.Add(spType);
            spSubType.Children.Add(lblSubType);
            spSubType.Children.Add(comboSubType);
            wpProductsDetails.Children.Add(spSubType);
            spVariant.Children.Add(lblVariant);
            spVariant.Children.Add(comboVariant);
            wpProductsDetails.Children.Add(spVariant);
            spStyle.Children.Add(lblStyle);
            spStyle.Children.Add(comboStyle);
            wpProductsDetails.Children.Add(spStyle);
            spStyleNo.Children.Add(lblStyleNo);
            spStyleNo.Children.Add(txtStyleNo);
            wpProductsDetails.Children.Add(spStyleNo);
            spPartNo2.Children.Add(lblPartNo2);
            spPartNo2.Children.Add(txtPertNo2);
            wpProductsDetails.Children.Add(spPartNo2);
            spColor.Children.Add(lblColor);
            spColor.Children.Add(comboColor);
            wpProductsDetails.Children.Add(spColor);
            spFromSize.Children.Add(lblFromSize);
            spFromSize.Children.Add(comboFromSize);
            wpProductsDetails.Children.Add(spFromSize);
            spToSize.Children.Add(lblToSize);
            spToSize.Children.Add(comboToSize);
            wpProductsDetails.Children.Add(spToSize);
            spTotalQty.Children.Add(lblTotalQty);
            spTotalQty.Children.Add(txtTotalQty);
            wpProductsDetails.Children.Add(spTotalQty);
            spImage.Children.Add(lblImage);
            spImage.Children.Add(btnBrowse1);
            spImage.Children.Add(btnClear);
            wpProductsDetails.Children.Add(spImage);
            spAddProducts.Children.Add(lblAddProducts);
            spAddProducts.Children.Add(btnAddProducts);
            wpProductsDetails.Children.Add(spAddProducts);

            // body grid
            svDataGrid.Content = bodyGrid;
            bodyGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            bodyGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(dgBody, 0);
            bodyGrid.Children.Add(dgBody);
            Grid.SetRow(dgFooter, 1);
            bodyGrid.Children.Add(dgFooter);

            dgBody.Columns.Add(dgtmpProduct);
            dgBody.Columns.Add(dgtcImage);
            dgBody.Columns.Add(dgtcDescription);
            dgBody.Columns.Add(dgtcHSN);
            dgBody.Columns.Add(dgtcBalance);
            dgBody.Columns.Add(dgtcGroup);
            dgBody.Columns.Add(dgtcWeight);
            dgBody.Columns.Add(dgtcConsignmentNo);
            dgBody.Columns.Add(dgBrand);
            dgBody.Columns.Add(dgCategory);
            dgBody.Columns.Add(dgSubCategory);
            dgBody.Columns.Add(dgType);
            dgBody.Columns.Add(dgSubType);
            dgBody.Columns.Add(dgStyle);
            dgBody.Columns.Add(dgVariant);
            dgBody.Columns.Add(dgtcBrand);
            dgBody.Columns.Add(dgtcCategory);
            dgBody.Columns.Add(dgtcSubCategory);
            dgBody.Columns.Add(dgtcType);
            dgBody.Columns.Add(dgtcSubType);
            dgBody.Columns.Add(dgtcStyle);
            dgBody.Columns.Add(dgtcVariant);
            dgBody.Columns.Add(dgtcPartNo2);
            dgBody.Columns.Add(dgColor);
            dgBody.Columns.Add(dgSize);
            dgBody.Columns.Add(dgRack);
            dgBody.Columns.Add(dgtcStyleNo);
            dgBody.Columns.Add(dgSupplier);
            dgBody.Columns.Add(dgtcBaseUnit);
            dgBody.Columns.Add(dgUnit);
            dgBody.Columns.Add(dgtcCF);
            dgBody.Columns.Add(dgtcExpiryDate);
            dgBody.Columns.Add(dgtcConversionQty);
            dgBody.Columns.Add(dgtcQty);
            dgBody.Columns.Add(dgtcQtyInBase);
            dgBody.Columns.Add(dgtcQtyToPrint);
            dgBody.Columns.Add(dgtcNarration4);
            dgBody.Columns.Add(dgtcTotalWeight);
            dgBody.Columns.Add(dgckbManualBarcode);
            dgBody.Columns.Add(dgckbIsUnique);
            dgBody.Columns.Add(dgtmpRMA);
            dgBody.Columns.Add(dgtcConversionRate);
            dgBody.Columns.Add(dgtcRate);
            dgBody.Columns.Add(dgtcConversionMRP);
            dgBody.Columns.Add(dgtcMRP);
            dgBody.Columns.Add(dgtcMRPAmount);
            dgBody.Columns.Add(dgtcConversionPRate);
            dgBody.Columns.Add(dgtcPRate);
            dgBody.Columns.Add(dgtcRatioWithVAT);
            dgBody.Columns.Add(dgtcRatioWithoutVAT);
            dgBody.Columns.Add(dgtcMarginPercentage);
            dgBody.Columns.Add(dgtcConversionSalesRate);
            dgBody.Columns.Add(dgtcSalesRate);
            dgBody.Columns.Add(dgtcSalesRateInCC);
            dgBody.Columns.Add(dgtcSaleDiscPercentage);
            dgBody.Columns.Add(dgtcSaleDiscAmount);
            dgBody.Columns.Add(dgtcNetSaleRate);
            dgBody.Columns.Add(dgtcSchemeQty);
            dgBody.Columns.Add(dgtcSchemeDisc);
            dgBody.Columns.Add(dgtcGross);
            dgBody.Columns.Add(dgtcGrossInCC);
            dgBody.Columns.Add(dgComboExecutive);
            dgBody.Columns.Add(dgtcLineInfo);
            dgBody.Columns.Add(dgtcNarration1);
            dgBody.Columns.Add(dgtcNarration5);

            // footer grid
            dgFooter.Columns.Add(dgtcFtrProduct);
            dgFooter.Columns.Add(dgtcFtrImage);
            dgFooter.Columns.Add(dgtcFtrDescription);
            dgFooter.Columns.Add(dgtcFtrHSN);
            dgFooter.Columns.Add(dgtcFtrBalance);
            dgFooter.Columns.Add(dgtcFtrGroup);
            dgFooter.Columns.Add(dgtcFtrWeight);
            dgFooter.Columns.Add(dgtcFtrConsignmentNo);
            dgFooter.Columns.Add(dgtcFtrTBrand);
            dgFooter.Columns.Add(dgtcFtrTCategory);
            dgFooter.Columns.Add(dgtcFtrTSubCategory);
            dgFooter.Columns.Add(dgtcFtrTType);
            dgFooter.Columns.Add(dgtcFtrTSubType);
            dgFooter.Columns.Add(dgtcFtrTStyle);
            dgFooter.Columns.Add(dgtcFtrTVariant);
            dgFooter.Columns.Add(dgtcFtrBrand);
            dgFooter.Columns.Add(dgtcFtrCategory);
            dgFooter.Columns.Add(dgtcFtrSubCategory);
            dgFooter.Columns.Add(dgtcFtrType);
            dgFooter.Columns.Add(dgtcFtrSubType);
            dgFooter.Columns.Add(dgtcFtrStyle);
            dgFooter.Columns.Add(dgtcFtrVariant);
            dgFooter.Columns.Add(dgtcFtrPartNo2);
            dgFooter.Columns.Add(dgtcFtrColor);
            dgFooter.Columns.Add(dgtcFtrSize);
            dgFooter.Columns.Add(dgtcFtrRack);
            dgFooter.Columns.Add(dgtcFtrStyleNo);
            dgFooter.Columns.Add(dgtcFtrSupplier);
            dgFooter.Columns.Add(dgtcFtrBaseUnit);
            dgFooter.Columns.Add(dgtcFtrUnit);
            dgFooter.Columns.Add(dgtcFtrCF);
            dgFooter.Columns.Add(dgtcFtrExpiryDate);
            dgFooter.Columns.Add(dgtcFtrConversionQty);
            dgFooter.Columns.Add(dgtcFtrQty);
            dgFooter.Columns.Add(dgtcFtrQtyInBase);
            dgFooter.Columns.Add(dgtcFtrQtyToPrint);
            dgFooter.Columns.Add(dgtcFtrNarration4);
            dgFooter.Columns.Add(dgtcFtrTotalWeight);
            dgFooter.Columns.Add(dgtcFtrManualBarcode);
            dgFooter.Columns.Add(dgtcFtrIsUnique);
            dgFooter.Columns.Add(dgtmpFtrRMA);
            dgFooter.Columns.Add(dgtcFtrConversionRate);
            dgFooter.Columns.Add(dgtcFtrRate);
            dgFooter.Columns.Add(dgtcFtrConversionMRP);
            dgFooter.Columns.Add(dgtcFtrMRP);
            dgFooter.Columns.Add(dgtcFtrMRPAmount);
            dgFooter.Columns.Add(dgtcFtrConversionPRate);
            dgFooter.Columns.Add(dgtcFtrPRate);
            dgFooter.Columns.Add(dgtcFtrRatioWithVAT);
            dgFooter.Columns.Add(dgtcFtrRatioWithoutVAT);
            dgFooter.Columns.Add(dgtcFtrMarginPercentage);
            dgFooter.Columns.Add(dgtcFtrConversionSalesRate);
            dgFooter.Columns.Add(dgtcFtrSalesRate);
            dgFooter.Columns.Add(dgtcFtrSalesRateInCC);
            dgFooter.Columns.Add(dgtcFtrSaleDiscPercentage);
            dgFooter.Columns.Add(dgtcFtrSaleDiscAmount);
            dgFooter.Columns.Add(dgtcFtrNetsaleRate);
            dgFooter.Columns.Add(dgtcFtrSchemeQty);
            dgFooter.Columns.Add(dgtcFtrSchemeDisc);
            dgFooter.Columns.Add(dgtcFtrGross);
            dgFooter.Columns.Add(dgtcFtrGrossInCC);
            dgFooter.Columns.Add(dgtcFtrExecutive);
            dgFooter.Columns.Add(dgtcFtrLineInfo);
            dgFooter.Columns.Add(dgtcFtrNarration1);
            dgFooter.Columns.Add(dgtcFtrNarration5);

            // mandatory field markers
            wpCustomRunBinding.Children.Add(starConsignmentNo);
            wpCustomRunBinding.Children.Add(starPartNo2);
            wpCustomRunBinding.Children.Add(starBrand);
            wpCustomRunBinding.Children.Add(starCategory);
            wpCustomRunBinding.Children.Add(starSubCategory);
            wpCustomRunBinding.Children.Add(starColor);
            wpCustomRunBinding.Children.Add(starSize);
            wpCustomRunBinding.Children.Add(starStyleNo);
            wpCustomRunBinding.Children.Add(starManualBarcode);
            wpCustomRunBinding.Children.Add(starIsUnique);
            wpCustomRunBinding.Children.Add(starExpiryDate);
            wpCustomRunBinding.Children.Add(starConversionRate);
            wpCustomRunBinding.Children.Add(starRate);
            wpCustomRunBinding.Children.Add(starConversionMRP);
            wpCustomRunBinding.Children.Add(starMRP);
            wpCustomRunBinding.Children.Add(starMRPAmount);
            wpCustomRunBinding.Children.Add(starExecutive);
            wpCustomRunBinding.Children.Add(starSupplier);
            wpCustomRunBinding.Children.Add(starLineInfo);

            // event handlers
            btnBarcode.Click += btnBarcode_Click;
            btnDocumentAttchment.Click += btnDocumentAttchment_Click;
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF.Click += btnGSF_Click;
            btnBrowse.Click += btnBrowse_Click;
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            comboAccount.PreviewTextInput += comboAccount_PreviewTextInput;
            comboAccount.PreviewKeyDown += comboAccount_PreviewKeyDown;
            comboAccount.PreviewKeyUp += comboAccount_PreviewKeyUp;
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyUp += comboContraAccount_PreviewKeyUp;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            btnFill.Click += btnFill_Click;
            btnConsignmentNoFill.Click += btnConsignmentNoFill_Click;
            btnExpiryDateFill.Click += btnExpiryDateFill_Click;
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));
            comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSProduct_KeyDown));
            comboWSProduct.Loaded += comboWSProduct_Loaded;
            comboWSProduct.PreviewTextInput += comboWSProduct_PreviewTextInput;
            comboWSProduct.PreviewKeyDown += comboWSProduct_PreviewKeyDown;
            comboWSProduct.PreviewKeyUp += comboWSProduct_PreviewKeyUp;
            btnAdd.Click += btnAdd_Click;
            chbxFWIsMB.Checked += chbxFWIsMB_Checked;
            chbxFWIsMB.Unchecked += chbxFWIsMB_Unchecked;
            comboProduct.PreviewTextInput += comboProduct_PreviewTextInput;
            comboProduct.PreviewKeyDown += comboProduct_PreviewKeyDown;
            chbxIsMB.Checked += chbxIsMB_Checked;
            chbxIsMB.Unchecked += chbxIsMB_Unchecked;
            btnAddProducts.Click += btnAddProducts_Click;
        }
    }
}
