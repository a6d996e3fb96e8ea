/*
 * Builds this control's entire visual tree in code. Field initializers create every control up
 * front, and InitializeComponent then links them into panels, grids and group boxes and hooks
 * their events. BuildMainPanel makes two outer rows: a toolbar wrap panel above headerGrid, whose
 * rows hold the header, data-grid, calculation, and the shared buttons-and-summary sections. The
 * other Build methods fill those section hosts with label-and-input pairs, the body and footer
 * grids, and the button and summary panels. An element or row definition can have only one parent,
 * so the sequence must run once per instance.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.ControlFactory;

namespace RalbeFen
{
    public partial class SMPurchaseReturnsUC : UserControl
    {
        #region Layout

        #region Main Panel
        /// <summary>
        /// Root of the tree. It ends up as the control's Content, so nothing built below is shown
        /// until InitializeComponent assigns it.
        /// </summary>
        internal CustomGrid mainGridPanel = new CustomGrid();
        /// <summary>
        /// First row of mainGridPanel, holding wpVoucherDisplay. It is kept in a field, unlike the
        /// unnamed second row, so other members of the class can reach it. No height is set in this
        /// file, so it keeps the RowDefinition default of 1*.
        /// </summary>
        internal RowDefinition hrd = new RowDefinition();
        /// <summary>
        /// Toolbar strip in row 0. The import checkbox and the five buttons below live only here.
        /// The header's spImport, spRefresh, spBarcode and spIC panels hold just their labels,
        /// because WPF gives each element a single parent.
        /// </summary>
        internal WrapPanel wpVoucherDisplay = new WrapPanel();
        /// <summary>
        /// Added as the first child of wpVoucherDisplay, ahead of the checkbox and buttons. Its
        /// content is not set in this file.
        /// </summary>
        internal Label lblEmpty = new Label();
        internal CheckBox chbxImport = new CheckBox();
        internal CustomButton btnGSF = new CustomButton();
        internal CustomButton btnBrowse = new CustomButton();
        internal CustomButton btnRefresh = new CustomButton();
        internal CustomButton btnBarcode = new CustomButton();
        /// <summary>
        /// Its Click event is wired to btnIMC_Click in ConnectEvents, not to a handler named after
        /// btnIC.
        /// </summary>
        internal CustomButton btnIC = new CustomButton();
        /// <summary>
        /// Despite its name, this grid hosts all four sections below the toolbar, not just the
        /// header. It sits in row 1 of mainGridPanel.
        /// </summary>
        internal CustomGrid headerGrid = new CustomGrid();
        /// <summary>
        /// Rows 1 to 3 of headerGrid, holding svDataGrid, gbcalculation, and the shared
        /// gbButtons/gbfooter row. Row 0 is an unnamed definition. With no height set here, each
        /// row keeps the 1* default.
        /// </summary>
        internal RowDefinition body = new RowDefinition();
        internal RowDefinition Calculation = new RowDefinition();
        internal RowDefinition buttons = new RowDefinition();
        #endregion

        #region Header
        /// <summary>
        /// Group box that wraps svHeader. It sits in row 0 of headerGrid.
        /// </summary>
        internal CustomGroupBox gbPurchase = new CustomGroupBox();
        internal CustomScrollViewer svHeader = new CustomScrollViewer();
        /// <summary>
        /// Holds one horizontal stack panel per header field, each pairing a label with its input.
        /// The order the panels are added in BuildHeader is the order they flow in.
        /// </summary>
        internal VerticalWrapPanel wpHeader = new VerticalWrapPanel();
        internal HorizontalStackPanel spDate = new HorizontalStackPanel();
        internal CustomLabel lblDate = new CustomLabel();
        internal HeaderDatePicker dpDate = new HeaderDatePicker();
        internal HorizontalStackPanel spBranch = new HorizontalStackPanel();
        internal CustomLabel lblBranch = new CustomLabel();
        internal CustomComboBox comboBranch = new CustomComboBox();
        internal HorizontalStackPanel spCurrency = new HorizontalStackPanel();
        internal CustomLabel lblCurrency = new CustomLabel();
        internal CustomComboBox comboCurrency = new CustomComboBox();
        internal HorizontalStackPanel spLocation = new HorizontalStackPanel();
        internal CustomLabel lblLocation = new CustomLabel();
        internal CustomComboBox comboLocation = new CustomComboBox();
        internal HorizontalStackPanel spStorageBin = new HorizontalStackPanel();
        internal CustomLabel lblStorageBin = new CustomLabel();
        internal CustomComboBox comboStorageBin = new CustomComboBox();
        internal HorizontalStackPanel spAgainstInvNo = new HorizontalStackPanel();
        internal CustomLabel lblAgainstInvNo = new CustomLabel();
        internal CustomCheckBox cbAgainstInvNo = new CustomCheckBox();
        internal HorizontalStackPanel spInvNo = new HorizontalStackPanel();
        internal CustomLabel lblInvNo = new CustomLabel();
        /// <summary>
        /// Shares spInvNo with btnInvFill. That makes it the one header row with three children:
        /// label, text box and fill button.
        /// </summary>
        internal TextBoxInStakePanel txtInvNo = new TextBoxInStakePanel();
        internal CustomButton btnInvFill = new CustomButton();
        internal HorizontalStackPanel spParty = new HorizontalStackPanel();
        internal CustomLabel lblParty = new CustomLabel();
        internal CustomPartyComboBox comboParty = new CustomPartyComboBox();
        internal HorizontalStackPanel spContraAccount = new HorizontalStackPanel();
        internal CustomLabel lblContraAccount = new CustomLabel();
        internal CustomComboBox comboContraAccount = new CustomComboBox();
        internal HorizontalStackPanel spTaxClass = new HorizontalStackPanel();
        internal CustomLabel lblTaxClass = new CustomLabel();
        internal CustomComboBox comboTaxClass = new CustomComboBox();
        internal HorizontalStackPanel spExecutive = new HorizontalStackPanel();
        internal CustomLabel lblExecutive = new CustomLabel();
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
        internal CustomTextBox txtRefBillNo = new CustomTextBox();
        internal HorizontalStackPanel spRefBillDate = new HorizontalStackPanel();
        internal CustomLabel lblRefBillDate = new CustomLabel();
        internal TransDatePicker dpRefBillDate = new TransDatePicker();
        /// <summary>
        /// The next four stack panels receive only their labels in BuildHeader. The controls they
        /// caption (chbxImport, btnRefresh, btnBarcode, btnIC) are already parented by
        /// wpVoucherDisplay and cannot be added a second time.
        /// </summary>
        internal HorizontalStackPanel spImport = new HorizontalStackPanel();
        internal CustomLabel lblImport = new CustomLabel();
        internal HorizontalStackPanel spRefresh = new HorizontalStackPanel();
        internal CustomLabel lblRefresh = new CustomLabel();
        internal HorizontalStackPanel spBarcode = new HorizontalStackPanel();
        internal CustomLabel lblBarcode = new CustomLabel();
        internal HorizontalStackPanel spIC = new HorizontalStackPanel();
        internal CustomLabel lblIC = new CustomLabel();
        #endregion

        #region Data Grid
        /// <summary>
        /// Scroll viewer in row 1 of headerGrid. Its Content is bodyGrid, so the body grid, footer
        /// grid and the star-label strip scroll together.
        /// </summary>
        internal CustomScrollViewer svDataGrid = new CustomScrollViewer();
        internal CustomGrid bodyGrid = new CustomGrid();
        /// <summary>
        /// Main line-item grid with 30 columns, added in BuildDataGrid in the order declared below.
        /// Every column uses a ReadOnly column type except dgtcENCode, dgtcPLUCode, dgtcRecdQty and
        /// the template column dgPurchaseAcc.
        /// </summary>
        internal EntryDataGrid dgBody = new EntryDataGrid();
        internal EntryDataGridReadOnlyTextColumn dgtcProduct = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcHSN = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSKUcode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridTextColumn dgtcENCode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcPLUCode = new EntryDataGridTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcUOM = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridTemplateColumn dgPurchaseAcc = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcExpiryDate1 = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcExpiryDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridQtyColumn dgtcRecdQty = new EntryDataGridQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcFreeQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcBasicCost = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCostPrice = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcMRP = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSalesDiscount = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSalePrice = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcWSPrice = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCPValue = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcDisc1per = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcDisc2per = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCDper = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCashDisc = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCSTPer = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCSTValue = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVATPer = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVATValue = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcRemarks = new EntryDataGridReadOnlyTextColumn();
        /// <summary>
        /// Footer grid with its own 30 columns, added in the same order as dgBody's. Footer column
        /// N therefore sits under body column N. These columns use the editable column types
        /// throughout.
        /// </summary>
        internal EntryFooterDataGrid dgFooter = new EntryFooterDataGrid();
        internal EntryDataGridTextColumn dgtcftrProduct = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrHSN = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcftrSKUcode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcftrENcode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcftrPLUcode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcftrUOM = new EntryDataGridTextColumn();
        /// <summary>
        /// Footer counterpart of the template column dgPurchaseAcc. Here it is a plain text column.
        /// </summary>
        internal EntryDataGridTextColumn dgtmpFtrPurchaseAcc = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcftrExpiryDate1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcftrExpiryDate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingQty = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPendingBalanceQty = new EntryDataGridTextColumn();
        internal EntryDataGridQtyColumn dgtcftrRecdQty = new EntryDataGridQtyColumn();
        internal EntryDataGridQtyColumn dgtcftrFreeQty = new EntryDataGridQtyColumn();
        internal EntryDataGridAmountColumn dgtcftrBasicCost = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrCostPrice = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrMRP = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrSalesDiscount = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrSalePrice = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrWSPrice = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrCPValue = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrDisc1per = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrDisc2per = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrCDper = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrCashDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrCSTPer = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrCSTValue = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrVATPer = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrVATValue = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrNet = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcftrRemarks = new EntryDataGridTextColumn();
        /// <summary>
        /// Strip in the last Auto row of bodyGrid. Its only child is starENCode.
        /// </summary>
        internal WrapPanel wpCustomRunBinding = new WrapPanel();
        internal Label starENCode = new Label();
        #endregion

        #region Calculation
        /// <summary>
        /// Group box in row 2 of headerGrid, wrapping svSummarySalesTransaction.
        /// </summary>
        internal CustomGroupBox gbcalculation = new CustomGroupBox();
        /// <summary>
        /// Whatever its name suggests, this scroll viewer hosts wpCalculation, the per-line entry
        /// fields. It does not host the summary totals.
        /// </summary>
        internal CustomScrollViewer svSummarySalesTransaction = new CustomScrollViewer();
        /// <summary>
        /// Holds vertical stack panels, so each label sits above its input, unlike the side-by-side
        /// horizontal panels in the header and summary.
        /// </summary>
        internal VerticalWrapPanel wpCalculation = new VerticalWrapPanel();
        internal VerticalStackPanel spSKUPLUEANCode = new VerticalStackPanel();
        internal CustomLabel lblSKUPLUEANCode = new CustomLabel();
        internal CustomTextBox txtSKUPLUEANCode = new CustomTextBox();
        internal VerticalStackPanel spShortDesc = new VerticalStackPanel();
        internal CustomLabel lblShortDesc = new CustomLabel();
        internal CustomComboBox comboShortDesc = new CustomComboBox();
        internal VerticalStackPanel spLongDesc = new VerticalStackPanel();
        internal CustomLabel lblLongDesc = new CustomLabel();
        internal CustomTextBox txtLongDesc = new CustomTextBox();
        internal VerticalStackPanel spProduct = new VerticalStackPanel();
        internal CustomLabel lblProduct = new CustomLabel();
        internal CustomTextBox txtProduct = new CustomTextBox();
        internal VerticalStackPanel spHSN = new VerticalStackPanel();
        internal CustomLabel lblHSN = new CustomLabel();
        internal CustomTextBox txthsn = new CustomTextBox();
        internal VerticalStackPanel spBarcodes = new VerticalStackPanel();
        internal CustomLabel lblBarcodes = new CustomLabel();
        internal CustomTextBox txtBarcodes = new CustomTextBox();
        internal VerticalStackPanel spPLUCode = new VerticalStackPanel();
        internal CustomLabel lblPLUCode = new CustomLabel();
        internal CustomTextBox txtPLUCode = new CustomTextBox();
        internal VerticalStackPanel spEANCode = new VerticalStackPanel();
        internal CustomLabel lblEANCode = new CustomLabel();
        internal CustomTextBox txtEANCode = new CustomTextBox();
        internal VerticalStackPanel spMonth = new VerticalStackPanel();
        internal CustomLabel lblMonth = new CustomLabel();
        internal CustomComboBox comboMonth = new CustomComboBox();
        internal VerticalStackPanel spYear = new VerticalStackPanel();
        internal CustomLabel lblYear = new CustomLabel();
        internal CustomComboBox comboYear = new CustomComboBox();
        internal VerticalStackPanel spExpiryDate = new VerticalStackPanel();
        internal CustomLabel lblExpiryDate = new CustomLabel();
        internal TransDefaultDatePicker dpExpiryDate = new TransDefaultDatePicker();
        internal VerticalStackPanel spBasicCost = new VerticalStackPanel();
        internal CustomLabel lblBasicCost = new CustomLabel();
        internal DecimalTextBox txtBasicCost = new DecimalTextBox();
        internal VerticalStackPanel spCostPrice = new VerticalStackPanel();
        internal CustomLabel lblCostPrice = new CustomLabel();
        internal DecimalTextBox txtCostPrice = new DecimalTextBox();
        internal VerticalStackPanel spMRP = new VerticalStackPanel();
        internal CustomLabel lblMRP = new CustomLabel();
        internal DecimalTextBox txtMRP = new DecimalTextBox();
        internal VerticalStackPanel spSalesDiscount = new VerticalStackPanel();
        internal CustomLabel lblSalesDiscount = new CustomLabel();
        /// <summary>
        /// The only PercentageTextBox among the calculation inputs. The other numeric fields are
        /// DecimalTextBox.
        /// </summary>
        internal PercentageTextBox txtSalesDiscount = new PercentageTextBox();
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
        internal VerticalStackPanel spCPValue = new VerticalStackPanel();
        internal CustomLabel lblCPValue = new CustomLabel();
        internal DecimalTextBox txtCPValue = new DecimalTextBox();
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
        internal VerticalStackPanel spNet = new VerticalStackPanel();
        internal CustomLabel lblNet = new CustomLabel();
        internal DecimalTextBox txtNet = new DecimalTextBox();
        internal VerticalStackPanel spRemarks = new VerticalStackPanel();
        internal CustomLabel lblRemarks = new CustomLabel();
        internal CustomTextBox txtRemarks = new CustomTextBox();
        /// <summary>
        /// Last panel in wpCalculation, so btnAdd follows every entry field in the flow order.
        /// </summary>
        internal VerticalStackPanel spAdd = new VerticalStackPanel();
        internal CustomLabel lblAdd = new CustomLabel();
        internal CustomButton btnAdd = new CustomButton();
        #endregion

        #region Buttons
        /// <summary>
        /// Group box for the action buttons. It shares row 3 of headerGrid with gbfooter and is
        /// pinned to the left edge in BuildMainPanel.
        /// </summary>
        internal CustomGroupBox gbButtons = new CustomGroupBox();
        internal CustomScrollViewer svButtons = new CustomScrollViewer();
        internal HorizontalWrapPanel wpButtons = new HorizontalWrapPanel();
        /// <summary>
        /// The first six button panels pair a label with a button.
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
        /// From here down, each stack panel holds its button alone, with no label field.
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
        #endregion

        #region Summary
        /// <summary>
        /// Summary totals group box. It shares row 3 with gbButtons and is right-aligned, so the
        /// two sit at opposite edges of the same cell.
        /// </summary>
        internal CustomGroupBox gbfooter = new CustomGroupBox();
        internal CustomScrollViewer svSummary = new CustomScrollViewer();
        internal VerticalWrapPanel wpSummary = new VerticalWrapPanel();
        /// <summary>
        /// First of fifteen label-and-box pairs in wpSummary. Each total is a DecimalTextBox, and
        /// the order added in BuildSummary fixes the flow order.
        /// </summary>
        internal HorizontalStackPanel sptTotalRows = new HorizontalStackPanel();
        internal CustomLabel lbltTotalRows = new CustomLabel();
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
        internal HorizontalStackPanel spVATInValue = new HorizontalStackPanel();
        internal CustomLabel lblVATInValue = new CustomLabel();
        internal DecimalTextBox txtVATInValue = new DecimalTextBox();
        internal HorizontalStackPanel spCSTInValue = new HorizontalStackPanel();
        internal CustomLabel lblCSTInValue = new CustomLabel();
        internal DecimalTextBox txtCSTInValue = new DecimalTextBox();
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
        #endregion

        /// <summary>
        /// Links the pre-created controls into one tree, wires events, and publishes the root as
        /// Content. The Build calls only attach existing objects, so their relative order does not
        /// change the final tree. A second call would try to re-add children that already have
        /// parents, which WPF rejects with an exception, and it would also subscribe every handler
        /// twice.
        /// </summary>
        public void InitializeComponent()
        {
            BuildMainPanel();
            BuildHeader();
            BuildDataGrid();
            BuildCalculation();
            BuildButtons();
            BuildSummary();
            ConnectEvents();
            this.Content = mainGridPanel;
        }

        /// <summary>
        /// Appends each child to panel.Children in argument order, which is also the layout order
        /// for stack and wrap panels. For example, AddChildren(spInvNo, lblInvNo, txtInvNo,
        /// btnInvFill) yields three children in that sequence. Passing an element that already has
        /// a visual parent makes Children.Add throw.
        /// </summary>
        private static void AddChildren(Panel panel, params UIElement[] children)
        {
            foreach (UIElement child in children)
                panel.Children.Add(child);
        }

        /// <summary>
        /// Sets up the two outer grids and places each section host in its row. The hosts' contents
        /// are filled by the later Build methods.
        /// </summary>
        private void BuildMainPanel()
        {
            // Row 0 (hrd) takes the toolbar and row 1 takes headerGrid. Both default to 1* here,
            // so they split the height evenly unless hrd is resized elsewhere.
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(new RowDefinition());
            AddChildren(wpVoucherDisplay, lblEmpty, chbxImport, btnGSF, btnBrowse, btnRefresh, btnBarcode, btnIC);
            // Grid.SetRow stores an attached value on the child. It can run before the child is
            // added, and takes effect once the child is in a Grid.
            Grid.SetRow(wpVoucherDisplay, 0);
            Grid.SetRow(headerGrid, 1);
            AddChildren(mainGridPanel, wpVoucherDisplay, headerGrid);

            // Four rows: an unnamed row 0 for the header box, then body, Calculation and buttons.
            headerGrid.RowDefinitions.Add(new RowDefinition());
            headerGrid.RowDefinitions.Add(body);
            headerGrid.RowDefinitions.Add(Calculation);
            headerGrid.RowDefinitions.Add(buttons);
            Grid.SetRow(gbPurchase, 0);
            Grid.SetRow(svDataGrid, 1);
            Grid.SetRow(gbcalculation, 2);
            Grid.SetRow(gbButtons, 3);
            // gbButtons and gbfooter are both placed in row 3. Only their opposite horizontal
            // alignments below keep them side by side. Setting either to Stretch would make them
            // cover the same area.
            Grid.SetRow(gbfooter, 3);
            gbButtons.HorizontalAlignment = HorizontalAlignment.Left;
            gbfooter.HorizontalAlignment = HorizontalAlignment.Right;
            AddChildren(headerGrid, gbPurchase, svDataGrid, gbcalculation, gbButtons, gbfooter);
        }

        /// <summary>
        /// Pairs each header label with its input, then adds the twenty stack panels to wpHeader in
        /// display order. The chain wpHeader → svHeader → gbPurchase is completed last.
        /// </summary>
        private void BuildHeader()
        {
            AddChildren(spDate, lblDate, dpDate);
            AddChildren(spBranch, lblBranch, comboBranch);
            AddChildren(spCurrency, lblCurrency, comboCurrency);
            AddChildren(spLocation, lblLocation, comboLocation);
            AddChildren(spStorageBin, lblStorageBin, comboStorageBin);
            AddChildren(spAgainstInvNo, lblAgainstInvNo, cbAgainstInvNo);
            // The invoice-number row takes a third child, the fill button, after the text box.
            AddChildren(spInvNo, lblInvNo, txtInvNo, btnInvFill);
            AddChildren(spParty, lblParty, comboParty);
            AddChildren(spContraAccount, lblContraAccount, comboContraAccount);
            AddChildren(spTaxClass, lblTaxClass, comboTaxClass);
            AddChildren(spExecutive, lblExecutive, comboExecutive);
            AddChildren(spVoucherType, lblVoucherType, comboVoucherType);
            AddChildren(spAgent, lblAgent, comboAgent);
            AddChildren(spTransporter, lblTransporter, comboTransporter);
            AddChildren(spRefBillNo, lblRefBillNo, txtRefBillNo);
            AddChildren(spRefBillDate, lblRefBillDate, dpRefBillDate);
            // These four panels get only a label. Their controls are children of wpVoucherDisplay,
            // added in BuildMainPanel.
            AddChildren(spImport, lblImport);
            AddChildren(spRefresh, lblRefresh);
            AddChildren(spBarcode, lblBarcode);
            AddChildren(spIC, lblIC);

            // The argument order here is the on-screen order of the header fields. Inserting a new
            // field means adding its panel at the wanted position in this list.
            AddChildren(wpHeader, spDate, spBranch, spCurrency, spLocation, spStorageBin, spAgainstInvNo, spInvNo,
                spParty, spContraAccount, spTaxClass, spExecutive, spVoucherType, spAgent, spTransporter,
                spRefBillNo, spRefBillDate, spImport, spRefresh, spBarcode, spIC);
            // ScrollViewer and GroupBox are content controls that each take a single child. The
            // wrap panel is wrapped in the scroll viewer, which is wrapped in the group box.
            svHeader.Content = wpHeader;
            gbPurchase.Content = svHeader;
        }

        /// <summary>
        /// Fills dgBody and dgFooter with their columns in matching order, then stacks both grids
        /// and the star strip in bodyGrid.
        /// </summary>
        private void BuildDataGrid()
        {
            // Body columns, in display order from product to remarks: 30 in all.
            dgBody.Columns.Add(dgtcProduct);
            dgBody.Columns.Add(dgtcHSN);
            dgBody.Columns.Add(dgtcSKUcode);
            dgBody.Columns.Add(dgtcENCode);
            dgBody.Columns.Add(dgtcPLUCode);
            dgBody.Columns.Add(dgtcUOM);
            dgBody.Columns.Add(dgPurchaseAcc);
            dgBody.Columns.Add(dgtcExpiryDate1);
            dgBody.Columns.Add(dgtcExpiryDate);
            dgBody.Columns.Add(dgtcPendingQty);
            dgBody.Columns.Add(dgtcPendingBalanceQty);
            dgBody.Columns.Add(dgtcRecdQty);
            dgBody.Columns.Add(dgtcFreeQty);
            dgBody.Columns.Add(dgtcBasicCost);
            dgBody.Columns.Add(dgtcCostPrice);
            dgBody.Columns.Add(dgtcMRP);
            dgBody.Columns.Add(dgtcSalesDiscount);
            dgBody.Columns.Add(dgtcSalePrice);
            dgBody.Columns.Add(dgtcWSPrice);
            dgBody.Columns.Add(dgtcCPValue);
            dgBody.Columns.Add(dgtcDisc1per);
            dgBody.Columns.Add(dgtcDisc2per);
            dgBody.Columns.Add(dgtcCDper);
            dgBody.Columns.Add(dgtcCashDisc);
            dgBody.Columns.Add(dgtcCSTPer);
            dgBody.Columns.Add(dgtcCSTValue);
            dgBody.Columns.Add(dgtcVATPer);
            dgBody.Columns.Add(dgtcVATValue);
            dgBody.Columns.Add(dgtcNet);
            dgBody.Columns.Add(dgtcRemarks);

            // Footer columns, in exactly the same sequence as the body columns above. Adding,
            // removing or reordering a column in one list without the other shifts every later
            // footer column out from under its body column.
            dgFooter.Columns.Add(dgtcftrProduct);
            dgFooter.Columns.Add(dgtcFtrHSN);
            dgFooter.Columns.Add(dgtcftrSKUcode);
            dgFooter.Columns.Add(dgtcftrENcode);
            dgFooter.Columns.Add(dgtcftrPLUcode);
            dgFooter.Columns.Add(dgtcftrUOM);
            dgFooter.Columns.Add(dgtmpFtrPurchaseAcc);
            dgFooter.Columns.Add(dgtcftrExpiryDate1);
            dgFooter.Columns.Add(dgtcftrExpiryDate);
            dgFooter.Columns.Add(dgtcFtrPendingQty);
            dgFooter.Columns.Add(dgtcFtrPendingBalanceQty);
            dgFooter.Columns.Add(dgtcftrRecdQty);
            dgFooter.Columns.Add(dgtcftrFreeQty);
            dgFooter.Columns.Add(dgtcftrBasicCost);
            dgFooter.Columns.Add(dgtcftrCostPrice);
            dgFooter.Columns.Add(dgtcftrMRP);
            dgFooter.Columns.Add(dgtcftrSalesDiscount);
            dgFooter.Columns.Add(dgtcftrSalePrice);
            dgFooter.Columns.Add(dgtcftrWSPrice);
            dgFooter.Columns.Add(dgtcftrCPValue);
            dgFooter.Columns.Add(dgtcftrDisc1per);
            dgFooter.Columns.Add(dgtcftrDisc2per);
            dgFooter.Columns.Add(dgtcftrCDper);
            dgFooter.Columns.Add(dgtcftrCashDisc);
            dgFooter.Columns.Add(dgtcftrCSTPer);
            dgFooter.Columns.Add(dgtcftrCSTValue);
            dgFooter.Columns.Add(dgtcftrVATPer);
            dgFooter.Columns.Add(dgtcftrVATValue);
            dgFooter.Columns.Add(dgtcftrNet);
            dgFooter.Columns.Add(dgtcftrRemarks);

            // starENCode is the only child of this strip.
            AddChildren(wpCustomRunBinding, starENCode);

            // Row 0 uses the 1* default for dgBody, and rows 1 and 2 are Auto, sized to the footer
            // and star strip. When the hosting scroll viewer gives bodyGrid unbounded height, the
            // star row also sizes to content.
            bodyGrid.RowDefinitions.Add(new RowDefinition());
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(dgBody, 0);
            Grid.SetRow(dgFooter, 1);
            Grid.SetRow(wpCustomRunBinding, 2);
            AddChildren(bodyGrid, dgBody, dgFooter, wpCustomRunBinding);
            // The grid is shown through svDataGrid, which already sits in row 1 of headerGrid.
            svDataGrid.Content = bodyGrid;
        }

        /// <summary>
        /// Builds the per-line entry area: thirty-one label-and-input pairs in vertical stack
        /// panels, flowed by wpCalculation inside svSummarySalesTransaction and gbcalculation.
        /// </summary>
        private void BuildCalculation()
        {
            AddChildren(spSKUPLUEANCode, lblSKUPLUEANCode, txtSKUPLUEANCode);
            AddChildren(spShortDesc, lblShortDesc, comboShortDesc);
            AddChildren(spLongDesc, lblLongDesc, txtLongDesc);
            AddChildren(spProduct, lblProduct, txtProduct);
            // txthsn is the lowercase-named HSN input and is paired here with lblHSN.
            AddChildren(spHSN, lblHSN, txthsn);
            AddChildren(spBarcodes, lblBarcodes, txtBarcodes);
            AddChildren(spPLUCode, lblPLUCode, txtPLUCode);
            AddChildren(spEANCode, lblEANCode, txtEANCode);
            // Month and year are chosen from combo boxes, separately from dpExpiryDate below.
            AddChildren(spMonth, lblMonth, comboMonth);
            AddChildren(spYear, lblYear, comboYear);
            AddChildren(spExpiryDate, lblExpiryDate, dpExpiryDate);
            AddChildren(spBasicCost, lblBasicCost, txtBasicCost);
            AddChildren(spCostPrice, lblCostPrice, txtCostPrice);
            AddChildren(spMRP, lblMRP, txtMRP);
            AddChildren(spSalesDiscount, lblSalesDiscount, txtSalesDiscount);
            AddChildren(spSalePrice, lblSalePrice, txtSalePrice);
            AddChildren(spWSPrice, lblWSPrice, txtWSPrice);
            AddChildren(spRecdQty, lblRecdQty, txtRecdQty);
            AddChildren(spFreeQty, lblFreeQty, txtFreeQty);
            AddChildren(spCPValue, lblCPValue, txtCPValue);
            AddChildren(spDisc1Percentage, lblDisc1Percentage, txtDisc1Percentage);
            AddChildren(spDisc2Percentage, lblDisc2Percentage, txtDisc2Percentage);
            AddChildren(spCDPercentage, lblCDPercentage, txtCDPercentage);
            AddChildren(spCashDisc, lblCashDisc, txtCashDisc);
            AddChildren(spVATRate, lblVATRate, txtVATRate);
            AddChildren(spVAT, lblVAT, txtVAT);
            AddChildren(spCSTRate, lblCSTRate, txtCSTRate);
            AddChildren(spCST, lblCST, txtCST);
            AddChildren(spNet, lblNet, txtNet);
            AddChildren(spRemarks, lblRemarks, txtRemarks);
            // Only one panel in this section holds a button, and it is the last one added.
            AddChildren(spAdd, lblAdd, btnAdd);

            // The argument order here is the flow order of the entry fields. spAdd comes last, so
            // the add button follows the remarks field.
            AddChildren(wpCalculation, spSKUPLUEANCode, spShortDesc, spLongDesc, spProduct, spHSN, spBarcodes,
                spPLUCode, spEANCode, spMonth, spYear, spExpiryDate, spBasicCost, spCostPrice, spMRP,
                spSalesDiscount, spSalePrice, spWSPrice, spRecdQty, spFreeQty, spCPValue, spDisc1Percentage,
                spDisc2Percentage, spCDPercentage, spCashDisc, spVATRate, spVAT, spCSTRate, spCST, spNet,
                spRemarks, spAdd);
            // Same single-child nesting as the header: wrap panel inside the scroll viewer, inside
            // the group box.
            svSummarySalesTransaction.Content = wpCalculation;
            gbcalculation.Content = svSummarySalesTransaction;
        }

        /// <summary>
        /// Builds the action-button area. The first six panels pair a label and a button, the last
        /// seven hold a button alone, and all thirteen are flowed by wpButtons inside svButtons and
        /// gbButtons.
        /// </summary>
        private void BuildButtons()
        {
            AddChildren(spDeleteRow, lblDeleteRow, btnDeleteRow);
            AddChildren(spDeleteAllRows, lblDeleteAllRows, btnDeleteAllRows);
            AddChildren(spRemoveZeroQty, lblRemoveZeroQty, btnRemoveZeroQty);
            AddChildren(spModifyRow, lblModifyRow, btnModifyRow);
            AddChildren(spChargesAndDeductions, lblChargesAndDeductions, btnChargesAndDeductions);
            AddChildren(spNew, lblNew, btnNew);
            // From here on no label is added, matching the label-less stack panel fields.
            AddChildren(spSave, btnSave);
            AddChildren(spEditTransaction, btnEditTransaction);
            AddChildren(spPrintDesign, btnPrintDesign);
            AddChildren(spPrint, btnPrint);
            AddChildren(spRePrint, btnRePrint);
            AddChildren(spConfiguration, btnConfiguration);
            AddChildren(spDelete, btnDelete);

            // The argument order here sets the left-to-right order of the buttons in the wrap
            // panel.
            AddChildren(wpButtons, spDeleteRow, spDeleteAllRows, spRemoveZeroQty, spModifyRow, spChargesAndDeductions,
                spNew, spSave, spEditTransaction, spPrintDesign, spPrint, spRePrint, spConfiguration, spDelete);
            svButtons.Content = wpButtons;
            gbButtons.Content = svButtons;
        }

        /// <summary>
        /// Builds the summary totals: fifteen label-and-box pairs flowed by wpSummary, nested in
        /// svSummary and gbfooter.
        /// </summary>
        private void BuildSummary()
        {
            AddChildren(sptTotalRows, lbltTotalRows, txttTotalRows);
            AddChildren(sptTotalQty, lbltTotalQty, txttTotalQty);
            AddChildren(sptCurrentRow, lblCurrentRow, txtCurrentRow);
            AddChildren(spSTotalBeforeVAT, lblSTotalBeforeVAT, txtSTotalBeforeVAT);
            AddChildren(spCashDiscount, lblCashDiscount, txtCashDiscount);
            AddChildren(spFixedDiscount, lblFixedDiscount, txtFixedDiscount);
            AddChildren(spDiscValue, lblDiscValue, txtDiscValue);
            AddChildren(spVATInValue, lblVATInValue, txtVATInValue);
            AddChildren(spCSTInValue, lblCSTInValue, txtCSTInValue);
            AddChildren(spCharges, lblCharges, txtCharges);
            AddChildren(spDeductions, lblDeductions, txtDeductions);
            AddChildren(spBillDiscRate, lblBillDiscRate, txtBillDiscRate);
            AddChildren(spBillDisc, lblBillDisc, txtBillDisc);
            AddChildren(spRoundoff, lblRoundoff, txtRoundoff);
            AddChildren(spBillValue, lblBillValue, txtBillValue);

            // The argument order here is the order the totals appear in, from row counts through
            // discounts, taxes, charges and round-off down to bill value.
            AddChildren(wpSummary, sptTotalRows, sptTotalQty, sptCurrentRow, spSTotalBeforeVAT, spCashDiscount,
                spFixedDiscount, spDiscValue, spVATInValue, spCSTInValue, spCharges, spDeductions,
                spBillDiscRate, spBillDisc, spRoundoff, spBillValue);
            svSummary.Content = wpSummary;
            gbfooter.Content = svSummary;
        }

        /// <summary>
        /// Subscribes every handler once, with three styles. Plain += on CLR events, AddHandler
        /// with Keyboard.KeyDownEvent, which bubbles up from inner parts of the control, and
        /// AddHandler with preview events, which tunnel and run before the control's own key
        /// handling. The AddHandler overload used does not request already-handled events, so a key
        /// the control marks as handled earlier never reaches these handlers.
        /// </summary>
        private void ConnectEvents()
        {
            // The checkbox has separate handlers for checking and unchecking. Toggling raises
            // exactly one of them.
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF.Click += btnGSF_Click;
            btnBrowse.Click += btnBrowse_Click;
            btnRefresh.Click += btnRefresh_Click;
            btnBarcode.Click += btnBarcode_Click;
            // btnIC's Click goes to btnIMC_Click.
            btnIC.Click += btnIMC_Click;

            // Branch, party and contra-account boxes receive both typed characters
            // (PreviewTextInput) and raw key presses (PreviewKeyDown) before the combo box
            // processes them.
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            // dpDate_KeyDown is shared by the currency, tax class, executive, voucher type, agent
            // and transporter boxes and by txtRefBillNo. No handler is attached to dpDate itself
            // in this method.
            comboCurrency.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            cbAgainstInvNo.Checked += cbAgainstInvNo_Checked;
            cbAgainstInvNo.Unchecked += cbAgainstInvNo_Unchecked;
            btnInvFill.Click += btnInvFill_Click;
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            comboTaxClass.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboExecutive.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboVoucherType.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboAgent.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboTransporter.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtRefBillNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // dpRefBillDate routes the same dpDate_KeyDown handler through the tunnelling key-up
            // event. For this control the handler runs when a key is released, before the picker's
            // own handling, rather than on key-down.
            dpRefBillDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));

            // The combined code box uses a handler named txtBarcode_PreviewKeyDown, attached to
            // the preview key-down event.
            txtSKUPLUEANCode.AddHandler(Keyboard.PreviewKeyDownEvent, new KeyEventHandler(txtBarcode_PreviewKeyDown));
            // The short-description combo handles preview key-down, key-up and text input. Each
            // keystroke can therefore reach it up to three times.
            comboShortDesc.PreviewKeyDown += comboShortDesc_PreviewKeyDown;
            comboShortDesc.PreviewTextInput += comboShortDesc_PreviewTextInput;
            comboShortDesc.PreviewKeyUp += comboShortDesc_PreviewKeyUp;
            txtLongDesc.AddHandler(Keyboard.PreviewKeyDownEvent, new KeyEventHandler(txtLongDesc_PreviewKeyDown));
            // Only typed text is intercepted for the PLU code box. Key presses that produce no
            // text, such as arrows or Delete, do not raise PreviewTextInput.
            txtPLUCode.PreviewTextInput += txtPLUCode_PreviewTextInput;
            btnAdd.Click += btnAdd_Click;

            // Each action button's Click goes to the handler named after it. Subscribing again
            // would run a handler twice per click.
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
