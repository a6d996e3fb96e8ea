/*
 * Builds the whole visual tree of this user control in code rather than markup. Every control is a
 * field created when the object is constructed, and InitializeComponent nests them into stack
 * panels, wrap panels, scroll viewers, group boxes and grids. It then makes mainGridPanel the
 * control's Content and attaches event handlers whose bodies are in the rest of the partial class.
 * mainGridPanel has three rows: a strip of flags and buttons, a body, and a footer button bar. In
 * the body, the common header sits in an auto-width left column and a DockPanel fills the right
 * column. That DockPanel holds the summary on the right, item entry on top and the scrolling data
 * grids in the remaining space.
 */
using GarlaRex.ControlFactory;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq.Expressions;
using System.Windows.Threading;

namespace RalbeFen
{
    public partial class KOTTakeAway : UserControl, TalleTor.Rules.ITransaction
    {
        #region Layout

        /// <summary>
        /// Root of the tree. It gets rdHeader, rdBody and rdFooter in that order, so they become
        /// rows 0, 1 and 2, the indexes passed to Grid.SetRow for the strip, headerGrid and
        /// buttonsGrid.
        /// </summary>
        internal CustomGrid mainGridPanel = new CustomGrid();
        /// <summary>
        /// The header and footer rows use Auto height and rdBody keeps the default star height. The
        /// strip and button bar therefore take only the height they measure, and the body gets all
        /// the rest.
        /// </summary>
        internal RowDefinition rdHeader = new RowDefinition { Height = GridLength.Auto };
        internal RowDefinition rdBody = new RowDefinition();
        internal RowDefinition rdFooter = new RowDefinition { Height = GridLength.Auto };
        /// <summary>
        /// Row 0 strip holding lbl, the flag checkboxes and the LCI, LR and Refresh buttons in the
        /// order passed to AddChildren. Only chbxCard, chbxIsComplimentary and chbxIsCreditBill get
        /// Checked and Unchecked handlers here.
        /// </summary>
        internal WrapPanel wpVoucherDisplay = new WrapPanel();
        internal Label lbl = new Label();
        /// <summary>
        /// These checkboxes and the buttons below live only in wpVoucherDisplay. The spInclusive,
        /// spByCard and similar stack panels in the common header hold just their labels, because a
        /// WPF element can have only one parent.
        /// </summary>
        internal CheckBox chbxInclusive = new CheckBox();
        internal CheckBox chbxItemWiseST = new CheckBox();
        /// <summary>
        /// Click is wired to btnLoyalityCardIssue_Click, and btnLR's Click to
        /// btnLoyalityRedemption_Click.
        /// </summary>
        internal CustomButton btnLCI = new CustomButton();
        internal CustomButton btnLR = new CustomButton();
        internal CheckBox chbxCard = new CheckBox();
        internal CheckBox chbxIsComplimentary = new CheckBox();
        internal CheckBox chbxIsCVST = new CheckBox();
        internal CheckBox chbxIsCreditBill = new CheckBox();
        internal CheckBox chbxIsCSTG = new CheckBox();
        internal CheckBox chbxIsSPOSAP = new CheckBox();
        internal CheckBox chbxIsCGSC = new CheckBox();
        /// <summary>
        /// Click is wired to btnRefresh_Click. It is the last child of the strip, so it wraps after
        /// all the checkboxes.
        /// </summary>
        internal CustomButton btnRefresh = new CustomButton();
        /// <summary>
        /// Placed in mainGridPanel row 1. It holds both the common header group box, in column 0,
        /// and the body DockPanel, in column 1.
        /// </summary>
        internal CustomGrid headerGrid = new CustomGrid();
        /// <summary>
        /// cdHeader uses Auto width and is sized by gbCommonHeader's measured width. cdBody has
        /// star width and gives the DockPanel whatever remains.
        /// </summary>
        internal ColumnDefinition cdHeader = new ColumnDefinition { Width = GridLength.Auto };
        internal ColumnDefinition cdBody = new ColumnDefinition();

        /// <summary>
        /// Nesting chain: gbCommonHeader, then svCommonHeader, then wpCommonHeader. The scroll
        /// viewer lets the long field list scroll inside the left column.
        /// </summary>
        internal CustomGroupBox gbCommonHeader = new CustomGroupBox();
        internal CustomScrollViewer svCommonHeader = new CustomScrollViewer();
        internal VerticalWrapPanel wpCommonHeader = new VerticalWrapPanel();
        /// <summary>
        /// Each HorizontalStackPanel pairs a label with its input. The pairs are added to
        /// wpCommonHeader in the order declared here, which sets their on-screen order.
        /// </summary>
        internal HorizontalStackPanel spDate = new HorizontalStackPanel();
        internal CustomLabel lblDate = new CustomLabel();
        internal TransDatePicker dpDate = new TransDatePicker();
        internal HorizontalStackPanel spBranch = new HorizontalStackPanel();
        internal CustomLabel lblBranch = new CustomLabel();
        /// <summary>
        /// The only handler on comboBranch is PreviewTextInput, routed to
        /// comboBranch_PreviewTextInput.
        /// </summary>
        internal CustomComboBox comboBranch = new CustomComboBox();
        internal HorizontalStackPanel spLocation = new HorizontalStackPanel();
        internal CustomLabel lblLocation = new CustomLabel();
        internal CustomComboBox comboLocation = new CustomComboBox();
        internal HorizontalStackPanel spStorageBin = new HorizontalStackPanel();
        internal CustomLabel lblStorageBin = new CustomLabel();
        internal CustomComboBox comboStorageBin = new CustomComboBox();
        internal HorizontalStackPanel spLCardNo = new HorizontalStackPanel();
        internal CustomLabel lblLCardNo = new CustomLabel();
        /// <summary>
        /// Gets a KeyDown handler, attached with AddHandler on Keyboard.KeyDownEvent, plus a
        /// LostFocus handler.
        /// </summary>
        internal CustomTextBox txtLCardNo = new CustomTextBox();
        internal HorizontalStackPanel spSections = new HorizontalStackPanel();
        internal CustomLabel lblSections = new CustomLabel();
        internal CustomComboBox comboSections = new CustomComboBox();
        internal HorizontalStackPanel spPriceList = new HorizontalStackPanel();
        internal CustomLabel lblPriceList = new CustomLabel();
        internal CustomComboBox comboPriceList = new CustomComboBox();
        internal HorizontalStackPanel spTaxClass = new HorizontalStackPanel();
        internal CustomLabel lblTaxClass = new CustomLabel();
        internal CustomComboBox comboTaxClass = new CustomComboBox();
        internal HorizontalStackPanel spWaiter = new HorizontalStackPanel();
        internal CustomLabel lblWaiter = new CustomLabel();
        internal CustomComboBox comboWaiter = new CustomComboBox();
        internal HorizontalStackPanel spCaptain = new HorizontalStackPanel();
        internal CustomLabel lblCaptain = new CustomLabel();
        internal CustomComboBox comboCaptain = new CustomComboBox();
        internal HorizontalStackPanel spParty = new HorizontalStackPanel();
        internal CustomLabel lblParty = new CustomLabel();
        /// <summary>
        /// comboParty and every account combo from comboSalesAccount through comboLoyalityAccount
        /// get their own PreviewTextInput handler.
        /// </summary>
        internal CustomComboBox comboParty = new CustomComboBox();
        internal HorizontalStackPanel spSalesAccount = new HorizontalStackPanel();
        internal CustomLabel lblSalesAccount = new CustomLabel();
        internal CustomComboBox comboSalesAccount = new CustomComboBox();
        internal HorizontalStackPanel spVATAccount = new HorizontalStackPanel();
        internal CustomLabel lblVATAccount = new CustomLabel();
        internal CustomComboBox comboVATAccount = new CustomComboBox();
        internal HorizontalStackPanel spSTccount = new HorizontalStackPanel();
        internal CustomLabel lblSTAccount = new CustomLabel();
        internal CustomComboBox comboSTAccount = new CustomComboBox();
        internal HorizontalStackPanel spSHEdCessccount = new HorizontalStackPanel();
        internal CustomLabel lblSHEdCessAccount = new CustomLabel();
        internal CustomComboBox comboSHEdCessAccount = new CustomComboBox();
        internal HorizontalStackPanel spEdCessccount = new HorizontalStackPanel();
        internal CustomLabel lblEdCessAccount = new CustomLabel();
        internal CustomComboBox comboEdCessAccount = new CustomComboBox();
        internal HorizontalStackPanel spRoundoffAccount = new HorizontalStackPanel();
        internal CustomLabel lblRoundoffAccount = new CustomLabel();
        internal CustomComboBox comboRoundoffAccount = new CustomComboBox();
        internal HorizontalStackPanel spCashAccount = new HorizontalStackPanel();
        internal CustomLabel lblCashAccount = new CustomLabel();
        internal CustomComboBox comboCashAccount = new CustomComboBox();
        internal HorizontalStackPanel spCardAccount = new HorizontalStackPanel();
        internal CustomLabel lblCardAccount = new CustomLabel();
        internal CustomComboBox comboCardAccount = new CustomComboBox();
        internal HorizontalStackPanel spLoyalityAccount = new HorizontalStackPanel();
        internal CustomLabel lblLoyalityAccount = new CustomLabel();
        /// <summary>
        /// Besides PreviewTextInput, this is the only header combo that also gets PreviewKeyDown
        /// and PreviewKeyUp handlers.
        /// </summary>
        internal CustomComboBox comboLoyalityAccount = new CustomComboBox();
        internal HorizontalStackPanel spCustomer = new HorizontalStackPanel();
        internal CustomLabel lblCustomer = new CustomLabel();
        internal CustomTextBox txtCustomer = new CustomTextBox();
        internal HorizontalStackPanel spDOB = new HorizontalStackPanel();
        internal CustomLabel lblDOB = new CustomLabel();
        internal TransDatePicker dpDOB = new TransDatePicker();
        internal HorizontalStackPanel spMarriageAnniversary = new HorizontalStackPanel();
        internal CustomLabel lblMarriageAnniversary = new CustomLabel();
        internal TransDatePicker dpMarriageAnniversary = new TransDatePicker();
        internal HorizontalStackPanel spMobileNo = new HorizontalStackPanel();
        internal CustomLabel lblMobileNo = new CustomLabel();
        internal CustomTextBox txtMobileNo = new CustomTextBox();
        internal HorizontalStackPanel spEmail = new HorizontalStackPanel();
        internal CustomLabel lblEmail = new CustomLabel();
        internal CustomTextBox txtEmail = new CustomTextBox();
        internal HorizontalStackPanel spRemarks = new HorizontalStackPanel();
        internal CustomLabel lblRemarks = new CustomLabel();
        internal CustomTextBox txtRemarks = new CustomTextBox();
        /// <summary>
        /// From here through spRefresh, most stack panels contain only a label; spItemWiseST also
        /// holds chbxItemWiseST1.
        /// </summary>
        internal HorizontalStackPanel spInclusive = new HorizontalStackPanel();
        internal CustomLabel lblInclusive = new CustomLabel();
        internal HorizontalStackPanel spItemWiseST = new HorizontalStackPanel();
        internal CustomLabel lblItemWiseST = new CustomLabel();
        /// <summary>
        /// A checkbox separate from chbxItemWiseST in the strip; no handler is attached to it here.
        /// </summary>
        internal CheckBox chbxItemWiseST1 = new CheckBox();
        internal HorizontalStackPanel spByCard = new HorizontalStackPanel();
        internal CustomLabel lblByCard = new CustomLabel();
        internal HorizontalStackPanel spIsComplimentary = new HorizontalStackPanel();
        internal CustomLabel lblIsComplimentary = new CustomLabel();
        internal HorizontalStackPanel spIsCVST = new HorizontalStackPanel();
        internal CustomLabel lblIsCVST = new CustomLabel();
        internal HorizontalStackPanel spIsCreditBill = new HorizontalStackPanel();
        internal CustomLabel lblIsCreditBill = new CustomLabel();
        internal HorizontalStackPanel spIsCSTG = new HorizontalStackPanel();
        internal CustomLabel lblIsCSTG = new CustomLabel();
        internal HorizontalStackPanel spIsSPOSAP = new HorizontalStackPanel();
        internal CustomLabel lblIsSPOSAP = new CustomLabel();
        internal HorizontalStackPanel spIsCGSC = new HorizontalStackPanel();
        internal CustomLabel lblIsCGSC = new CustomLabel();
        internal HorizontalStackPanel spLCI = new HorizontalStackPanel();
        internal CustomLabel lblLCI = new CustomLabel();
        internal HorizontalStackPanel spLR = new HorizontalStackPanel();
        internal CustomLabel lblLR = new CustomLabel();
        internal HorizontalStackPanel spRefresh = new HorizontalStackPanel();
        internal CustomLabel lblRefresh = new CustomLabel();

        /// <summary>
        /// Summary block, built as gbSummary, then svSummary, then wpSummary, with fourteen
        /// label-and-input pairs. It is docked Right in the body DockPanel.
        /// </summary>
        internal CustomGroupBox gbSummary = new CustomGroupBox();
        internal CustomScrollViewer svSummary = new CustomScrollViewer();
        internal VerticalWrapPanel wpSummary = new VerticalWrapPanel();
        internal HorizontalStackPanel spAvailableLoyalityPoints = new HorizontalStackPanel();
        internal CustomLabel lblAvailableLoyalityPoints = new CustomLabel();
        /// <summary>
        /// None of the summary DecimalTextBoxes gets a handler here.
        /// </summary>
        internal DecimalTextBox txtAvailableLoyalityPoints = new DecimalTextBox();
        internal HorizontalStackPanel spRedimPoints = new HorizontalStackPanel();
        internal CustomLabel lblRedimPoints = new CustomLabel();
        internal DecimalTextBox txtRedimPoints = new DecimalTextBox();
        internal HorizontalStackPanel spRedimValue = new HorizontalStackPanel();
        internal CustomLabel lblRedimValue = new CustomLabel();
        internal DecimalTextBox txtRedimValue = new DecimalTextBox();
        internal HorizontalStackPanel spCash = new HorizontalStackPanel();
        internal CustomLabel lblCash = new CustomLabel();
        internal DecimalTextBox txtCash = new DecimalTextBox();
        internal HorizontalStackPanel spCard = new HorizontalStackPanel();
        internal CustomLabel lblCard = new CustomLabel();
        internal DecimalTextBox txtCard = new DecimalTextBox();
        internal HorizontalStackPanel spServiceChargeRate = new HorizontalStackPanel();
        internal CustomLabel lblServiceChargeRate = new CustomLabel();
        internal DecimalTextBox txtServiceChargeRate = new DecimalTextBox();
        internal HorizontalStackPanel spRowWiseSC = new HorizontalStackPanel();
        internal CustomLabel lblRowWiseSC = new CustomLabel();
        /// <summary>
        /// The only summary control with handlers, Checked and Unchecked.
        /// </summary>
        internal CheckBox chbxRowWiseSC = new CheckBox();
        internal HorizontalStackPanel spServiceCharges = new HorizontalStackPanel();
        internal CustomLabel lblServiceCharges = new CustomLabel();
        internal DecimalTextBox txtServiceCharges = new DecimalTextBox();
        internal HorizontalStackPanel spDiscRate = new HorizontalStackPanel();
        internal CustomLabel lblDiscRate = new CustomLabel();
        internal DecimalTextBox txtDiscRate = new DecimalTextBox();
        internal HorizontalStackPanel spAddlDiscRate = new HorizontalStackPanel();
        internal CustomLabel lblAddlDiscRate = new CustomLabel();
        internal DecimalTextBox txtAddlDiscRate = new DecimalTextBox();
        internal HorizontalStackPanel spRoundoffType = new HorizontalStackPanel();
        internal CustomLabel lblRoundoffType = new CustomLabel();
        /// <summary>
        /// The only combo in the summary block; no handler is attached here.
        /// </summary>
        internal CustomComboBox comboRoundoffType = new CustomComboBox();
        internal HorizontalStackPanel spRoundoff = new HorizontalStackPanel();
        internal CustomLabel lblRoundoff = new CustomLabel();
        internal DecimalTextBox txtRoundoff = new DecimalTextBox();
        internal HorizontalStackPanel spBillValue = new HorizontalStackPanel();
        internal CustomLabel lblBillValue = new CustomLabel();
        internal DecimalTextBox txtBillValue = new DecimalTextBox();
        internal HorizontalStackPanel spRefund = new HorizontalStackPanel();
        internal CustomLabel lblRefund = new CustomLabel();
        internal DecimalTextBox txtRefund = new DecimalTextBox();

        /// <summary>
        /// Item entry block, docked Top. gbSummary is added to the DockPanel first, so it takes the
        /// full body height on the right. gbItems then spans only the width left of the summary,
        /// and svDataGrid fills the rest.
        /// </summary>
        internal CustomGroupBox gbItems = new CustomGroupBox();
        internal CustomScrollViewer svItems = new CustomScrollViewer();
        internal VerticalWrapPanel wpItems = new VerticalWrapPanel();
        internal HorizontalStackPanel spCode = new HorizontalStackPanel();
        internal CustomLabel lblCode = new CustomLabel();
        /// <summary>
        /// PreviewKeyUp here is attached to comboProduct_PreviewKeyUp, the same handler
        /// comboProduct uses. Its PreviewKeyDown and PreviewTextInput handlers are comboCode's own.
        /// </summary>
        internal CustomComboBox comboCode = new CustomComboBox();
        internal HorizontalStackPanel spProduct = new HorizontalStackPanel();
        internal CustomLabel lblProduct = new CustomLabel();
        internal CustomComboBox comboProduct = new CustomComboBox();
        internal HorizontalStackPanel spUnit = new HorizontalStackPanel();
        internal CustomLabel lblUnit = new CustomLabel();
        /// <summary>
        /// comboUnit, txtQty and txtRate each get a KeyDown handler through AddHandler.
        /// </summary>
        internal CustomComboBox comboUnit = new CustomComboBox();
        internal HorizontalStackPanel spQty = new HorizontalStackPanel();
        internal CustomLabel lblQty = new CustomLabel();
        internal DecimalTextBox txtQty = new DecimalTextBox();
        internal HorizontalStackPanel spRate = new HorizontalStackPanel();
        internal CustomLabel lblRate = new CustomLabel();
        internal DecimalTextBox txtRate = new DecimalTextBox();
        internal HorizontalStackPanel spAdd = new HorizontalStackPanel();
        internal CustomLabel lblAdd = new CustomLabel();
        /// <summary>
        /// Click is wired to btnAdd_Click.
        /// </summary>
        internal CustomButton btnAdd = new CustomButton();

        /// <summary>
        /// The last DockPanel child and the only one with no Dock set. Because of DockPanel's
        /// default LastChildFill, it takes the space left after the summary and item blocks.
        /// </summary>
        internal CustomScrollViewer svDataGrid = new CustomScrollViewer();
        /// <summary>
        /// Three rows: a star row 0 for dgBody, and Auto rows 1 and 2 for dgFooter and
        /// wpCustomRunBinding, matching the Grid.SetRow calls.
        /// </summary>
        internal CustomGrid detailsGrid = new CustomGrid();
        /// <summary>
        /// Gets thirty columns, added in the order of the fields below.
        /// </summary>
        internal EntryDataGrid dgBody = new EntryDataGrid();
        /// <summary>
        /// The first body column. Its footer counterpart, at the same position, is
        /// dgtcftrIsComplimetery.
        /// </summary>
        internal EntryDataGridTemplateColumn dgtcRowComplimentary = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcProduct = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcHSN = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcUnit = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcCF = new EntryDataGridReadOnlyQtyColumn();
        /// <summary>
        /// Apart from the template column, the only body columns of non-read-only types are
        /// dgtcNetQty, dgtcAddlDiscRate, dgtcAddlDisc and dgtcNarration.
        /// </summary>
        internal EntryDataGridQtyColumn dgtcNetQty = new EntryDataGridQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGross = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcNLC = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcNLCAmount = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcDiscRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcDisc = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridPercentageColumn dgtcAddlDiscRate = new EntryDataGridPercentageColumn();
        internal EntryDataGridAmountColumn dgtcAddlDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalDisc = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSCRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSTRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcST = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCessRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCess = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSHEdCessRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSHEdCess = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCessRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCess = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridTextColumn dgtcNarration = new EntryDataGridTextColumn();

        /// <summary>
        /// Sits in detailsGrid row 1, directly under dgBody. Its thirty columns are added in the
        /// same order as dgBody's, so position i in each list has the same name stem; for example,
        /// position 8 is dgtcGross in the body and dgtcFtrGross in the footer. Adding, removing or
        /// reordering a column in one list without the other breaks that index pairing for every
        /// later column.
        /// </summary>
        internal EntryFooterDataGrid dgFooter = new EntryFooterDataGrid();
        internal EntryDataGridTextColumn dgtcftrIsComplimetery = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrProduct = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrHSN = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrUnit = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCF = new EntryDataGridTextColumn();
        internal EntryDataGridQtyColumn dgtcFtrNetQty = new EntryDataGridQtyColumn();
        internal EntryDataGridQtyColumn dgtcFtrQtyInBase = new EntryDataGridQtyColumn();
        internal EntryDataGridTextColumn dgtcFtrRate = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrGross = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrNLC = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrNLCAmount = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrDiscRate = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrDisc = new EntryDataGridAmountColumn();
        /// <summary>
        /// Unlike its body counterpart, which is a percentage column, this footer column is an
        /// amount column.
        /// </summary>
        internal EntryDataGridAmountColumn dgtcFtrAddlDiscRate = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrAddlDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrTotalDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrSCRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrSC = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrSTRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrST = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrEdCessRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrEdCess = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrSHEdCessRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrSHEdCess = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrVATRate = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrVAT = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrCessRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrCess = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrNet = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration = new EntryDataGridTextColumn();

        /// <summary>
        /// Placed in detailsGrid row 2. It holds the sixteen star labels below in declaration
        /// order; nothing in this file sets their content or refers to them again.
        /// </summary>
        internal WrapPanel wpCustomRunBinding = new WrapPanel();
        internal Label starUnit = new Label();
        internal Label starCF = new Label();
        internal Label starQtyInBase = new Label();
        internal Label starRate = new Label();
        internal Label starKOTQty = new Label();
        internal Label starCancelQty = new Label();
        internal Label starGross = new Label();
        internal Label starNLC = new Label();
        internal Label starNLCAmount = new Label();
        internal Label starDiscRate = new Label();
        internal Label starDisc = new Label();
        internal Label starAddlDiscRate = new Label();
        internal Label starAddlDisc = new Label();
        internal Label starVATRate = new Label();
        internal Label starVAT = new Label();
        internal Label starNarration = new Label();

        /// <summary>
        /// Placed in mainGridPanel row 2. It has a single child, svFtrButtons, so it defines no
        /// rows or columns.
        /// </summary>
        internal CustomGrid buttonsGrid = new CustomGrid();
        internal CustomScrollViewer svFtrButtons = new CustomScrollViewer();
        /// <summary>
        /// Holds five stack panels, each with one button. Click handlers: btnKOT_Click_1,
        /// btnKOTCancellation_Click, btnTableTransfer_Click, btnKOTBill_Click and
        /// btnBillCollection_Click.
        /// </summary>
        internal HorizontalWrapPanel wpFtrButtons = new HorizontalWrapPanel();
        internal HorizontalStackPanel spKOT = new HorizontalStackPanel();
        internal CustomButton btnKOT = new CustomButton();
        internal HorizontalStackPanel spKOTCancellation = new HorizontalStackPanel();
        internal CustomButton btnKOTCancellation = new CustomButton();
        internal HorizontalStackPanel spTableTransfer = new HorizontalStackPanel();
        internal CustomButton btnTableTransfer = new CustomButton();
        internal HorizontalStackPanel spKOTBill = new HorizontalStackPanel();
        internal CustomButton btnKOTBill = new CustomButton();
        internal HorizontalStackPanel spBillCollection = new HorizontalStackPanel();
        internal CustomButton btnBillCollection = new CustomButton();

        /// <summary>
        /// Appends children in argument order. In the wrap and stack panels this order sets layout
        /// and reading order; in the DockPanel it sets docking order. Passing no children leaves
        /// the panel unchanged.
        /// </summary>
        private static void AddChildren(Panel parent, params UIElement[] children)
        {
            // Each Add gives the child a parent. WPF throws if the element already has one or is
            // null, so no element may be passed twice anywhere in the tree.
            foreach (UIElement child in children)
                parent.Children.Add(child);
        }

        /// <summary>
        /// Must run exactly once before the control is shown, since nothing guards a second call.
        /// On a repeat call, the same RowDefinition, ColumnDefinition and child instances would be
        /// added again, which WPF rejects. Grid.SetRow, Grid.SetColumn and DockPanel.SetDock are
        /// attached properties stored on the child, so calling them before the child is added still
        /// takes effect. Handlers are attached last, after Content is set.
        /// </summary>
        public void InitializeComponent()
        {
            mainGridPanel.RowDefinitions.Add(rdHeader);
            mainGridPanel.RowDefinitions.Add(rdBody);
            mainGridPanel.RowDefinitions.Add(rdFooter);

            // Voucher header strip
            AddChildren(wpVoucherDisplay, lbl, chbxInclusive, chbxItemWiseST, btnLCI, btnLR, chbxCard, chbxIsComplimentary,
                chbxIsCVST, chbxIsCreditBill, chbxIsCSTG, chbxIsSPOSAP, chbxIsCGSC, btnRefresh);
            Grid.SetRow(wpVoucherDisplay, 0);
            mainGridPanel.Children.Add(wpVoucherDisplay);

            // Common header
            AddChildren(spDate, lblDate, dpDate);
            AddChildren(spBranch, lblBranch, comboBranch);
            AddChildren(spLocation, lblLocation, comboLocation);
            AddChildren(spStorageBin, lblStorageBin, comboStorageBin);
            AddChildren(spLCardNo, lblLCardNo, txtLCardNo);
            AddChildren(spSections, lblSections, comboSections);
            AddChildren(spPriceList, lblPriceList, comboPriceList);
            AddChildren(spTaxClass, lblTaxClass, comboTaxClass);
            AddChildren(spWaiter, lblWaiter, comboWaiter);
            AddChildren(spCaptain, lblCaptain, comboCaptain);
            AddChildren(spParty, lblParty, comboParty);
            AddChildren(spSalesAccount, lblSalesAccount, comboSalesAccount);
            AddChildren(spVATAccount, lblVATAccount, comboVATAccount);
            AddChildren(spSTccount, lblSTAccount, comboSTAccount);
            AddChildren(spSHEdCessccount, lblSHEdCessAccount, comboSHEdCessAccount);
            AddChildren(spEdCessccount, lblEdCessAccount, comboEdCessAccount);
            AddChildren(spRoundoffAccount, lblRoundoffAccount, comboRoundoffAccount);
            AddChildren(spCashAccount, lblCashAccount, comboCashAccount);
            AddChildren(spCardAccount, lblCardAccount, comboCardAccount);
            AddChildren(spLoyalityAccount, lblLoyalityAccount, comboLoyalityAccount);
            AddChildren(spCustomer, lblCustomer, txtCustomer);
            AddChildren(spDOB, lblDOB, dpDOB);
            AddChildren(spMarriageAnniversary, lblMarriageAnniversary, dpMarriageAnniversary);
            AddChildren(spMobileNo, lblMobileNo, txtMobileNo);
            AddChildren(spEmail, lblEmail, txtEmail);
            AddChildren(spRemarks, lblRemarks, txtRemarks);
            AddChildren(spInclusive, lblInclusive);
            AddChildren(spItemWiseST, lblItemWiseST, chbxItemWiseST1);
            AddChildren(spByCard, lblByCard);
            AddChildren(spIsComplimentary, lblIsComplimentary);
            AddChildren(spIsCVST, lblIsCVST);
            AddChildren(spIsCreditBill, lblIsCreditBill);
            AddChildren(spIsCSTG, lblIsCSTG);
            AddChildren(spIsSPOSAP, lblIsSPOSAP);
            AddChildren(spIsCGSC, lblIsCGSC);
            AddChildren(spLCI, lblLCI);
            AddChildren(spLR, lblLR);
            AddChildren(spRefresh, lblRefresh);
            AddChildren(wpCommonHeader, spDate, spBranch, spLocation, spStorageBin, spLCardNo, spSections, spPriceList,
                spTaxClass, spWaiter, spCaptain, spParty, spSalesAccount, spVATAccount, spSTccount, spSHEdCessccount,
                spEdCessccount, spRoundoffAccount, spCashAccount, spCardAccount, spLoyalityAccount, spCustomer, spDOB,
                spMarriageAnniversary, spMobileNo, spEmail, spRemarks, spInclusive, spItemWiseST, spByCard,
                spIsComplimentary, spIsCVST, spIsCreditBill, spIsCSTG, spIsSPOSAP, spIsCGSC, spLCI, spLR, spRefresh);
            svCommonHeader.Content = wpCommonHeader;
            gbCommonHeader.Content = svCommonHeader;

            // Summary
            AddChildren(spAvailableLoyalityPoints, lblAvailableLoyalityPoints, txtAvailableLoyalityPoints);
            AddChildren(spRedimPoints, lblRedimPoints, txtRedimPoints);
            AddChildren(spRedimValue, lblRedimValue, txtRedimValue);
            AddChildren(spCash, lblCash, txtCash);
            AddChildren(spCard, lblCard, txtCard);
            AddChildren(spServiceChargeRate, lblServiceChargeRate, txtServiceChargeRate);
            AddChildren(spRowWiseSC, lblRowWiseSC, chbxRowWiseSC);
            AddChildren(spServiceCharges, lblServiceCharges, txtServiceCharges);
            AddChildren(spDiscRate, lblDiscRate, txtDiscRate);
            AddChildren(spAddlDiscRate, lblAddlDiscRate, txtAddlDiscRate);
            AddChildren(spRoundoffType, lblRoundoffType, comboRoundoffType);
            AddChildren(spRoundoff, lblRoundoff, txtRoundoff);
            AddChildren(spBillValue, lblBillValue, txtBillValue);
            AddChildren(spRefund, lblRefund, txtRefund);
            AddChildren(wpSummary, spAvailableLoyalityPoints, spRedimPoints, spRedimValue, spCash, spCard,
                spServiceChargeRate, spRowWiseSC, spServiceCharges, spDiscRate, spAddlDiscRate, spRoundoffType,
                spRoundoff, spBillValue, spRefund);
            svSummary.Content = wpSummary;
            gbSummary.Content = svSummary;

            // Item entry
            AddChildren(spCode, lblCode, comboCode);
            AddChildren(spProduct, lblProduct, comboProduct);
            AddChildren(spUnit, lblUnit, comboUnit);
            AddChildren(spQty, lblQty, txtQty);
            AddChildren(spRate, lblRate, txtRate);
            AddChildren(spAdd, lblAdd, btnAdd);
            AddChildren(wpItems, spCode, spProduct, spUnit, spQty, spRate, spAdd);
            svItems.Content = wpItems;
            gbItems.Content = svItems;

            // Details grid
            dgBody.Columns.Add(dgtcRowComplimentary);
            dgBody.Columns.Add(dgtcProduct);
            dgBody.Columns.Add(dgtcHSN);
            dgBody.Columns.Add(dgtcUnit);
            dgBody.Columns.Add(dgtcCF);
            dgBody.Columns.Add(dgtcNetQty);
            dgBody.Columns.Add(dgtcQtyInBase);
            dgBody.Columns.Add(dgtcRate);
            dgBody.Columns.Add(dgtcGross);
            dgBody.Columns.Add(dgtcNLC);
            dgBody.Columns.Add(dgtcNLCAmount);
            dgBody.Columns.Add(dgtcDiscRate);
            dgBody.Columns.Add(dgtcDisc);
            dgBody.Columns.Add(dgtcAddlDiscRate);
            dgBody.Columns.Add(dgtcAddlDisc);
            dgBody.Columns.Add(dgtcTotalDisc);
            dgBody.Columns.Add(dgtcSCRate);
            dgBody.Columns.Add(dgtcSC);
            dgBody.Columns.Add(dgtcSTRate);
            dgBody.Columns.Add(dgtcST);
            dgBody.Columns.Add(dgtcEdCessRate);
            dgBody.Columns.Add(dgtcEdCess);
            dgBody.Columns.Add(dgtcSHEdCessRate);
            dgBody.Columns.Add(dgtcSHEdCess);
            dgBody.Columns.Add(dgtcVATRate);
            dgBody.Columns.Add(dgtcVAT);
            dgBody.Columns.Add(dgtcCessRate);
            dgBody.Columns.Add(dgtcCess);
            dgBody.Columns.Add(dgtcNet);
            dgBody.Columns.Add(dgtcNarration);

            dgFooter.Columns.Add(dgtcftrIsComplimetery);
            dgFooter.Columns.Add(dgtcFtrProduct);
            dgFooter.Columns.Add(dgtcFtrHSN);
            dgFooter.Columns.Add(dgtcFtrUnit);
            dgFooter.Columns.Add(dgtcFtrCF);
            dgFooter.Columns.Add(dgtcFtrNetQty);
            dgFooter.Columns.Add(dgtcFtrQtyInBase);
            dgFooter.Columns.Add(dgtcFtrRate);
            dgFooter.Columns.Add(dgtcFtrGross);
            dgFooter.Columns.Add(dgtcFtrNLC);
            dgFooter.Columns.Add(dgtcFtrNLCAmount);
            dgFooter.Columns.Add(dgtcFtrDiscRate);
            dgFooter.Columns.Add(dgtcFtrDisc);
            dgFooter.Columns.Add(dgtcFtrAddlDiscRate);
            dgFooter.Columns.Add(dgtcFtrAddlDisc);
            dgFooter.Columns.Add(dgtcFtrTotalDisc);
            dgFooter.Columns.Add(dgtcFtrSCRate);
            dgFooter.Columns.Add(dgtcFtrSC);
            dgFooter.Columns.Add(dgtcFtrSTRate);
            dgFooter.Columns.Add(dgtcFtrST);
            dgFooter.Columns.Add(dgtcFtrEdCessRate);
            dgFooter.Columns.Add(dgtcFtrEdCess);
            dgFooter.Columns.Add(dgtcFtrSHEdCessRate);
            dgFooter.Columns.Add(dgtcFtrSHEdCess);
            dgFooter.Columns.Add(dgtcFtrVATRate);
            dgFooter.Columns.Add(dgtcFtrVAT);
            dgFooter.Columns.Add(dgtcFtrCessRate);
            dgFooter.Columns.Add(dgtcFtrCess);
            dgFooter.Columns.Add(dgtcFtrNet);
            dgFooter.Columns.Add(dgtcFtrNarration);

            AddChildren(wpCustomRunBinding, starUnit, starCF, starQtyInBase, starRate, starKOTQty, starCancelQty, starGross,
                starNLC, starNLCAmount, starDiscRate, starDisc, starAddlDiscRate, starAddlDisc, starVATRate, starVAT,
                starNarration);

            detailsGrid.RowDefinitions.Add(new RowDefinition());
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(dgBody, 0);
            Grid.SetRow(dgFooter, 1);
            Grid.SetRow(wpCustomRunBinding, 2);
            AddChildren(detailsGrid, dgBody, dgFooter, wpCustomRunBinding);
            svDataGrid.Content = detailsGrid;

            // Body
            headerGrid.ColumnDefinitions.Add(cdHeader);
            headerGrid.ColumnDefinitions.Add(cdBody);
            Grid.SetColumn(gbCommonHeader, 0);
            headerGrid.Children.Add(gbCommonHeader);
            DockPanel bodyPanel = new DockPanel();
            DockPanel.SetDock(gbSummary, Dock.Right);
            DockPanel.SetDock(gbItems, Dock.Top);
            AddChildren(bodyPanel, gbSummary, gbItems, svDataGrid);
            Grid.SetColumn(bodyPanel, 1);
            headerGrid.Children.Add(bodyPanel);
            Grid.SetRow(headerGrid, 1);
            mainGridPanel.Children.Add(headerGrid);

            // Footer buttons
            AddChildren(spKOT, btnKOT);
            AddChildren(spKOTCancellation, btnKOTCancellation);
            AddChildren(spTableTransfer, btnTableTransfer);
            AddChildren(spKOTBill, btnKOTBill);
            AddChildren(spBillCollection, btnBillCollection);
            AddChildren(wpFtrButtons, spKOT, spKOTCancellation, spTableTransfer, spKOTBill, spBillCollection);
            svFtrButtons.Content = wpFtrButtons;
            buttonsGrid.Children.Add(svFtrButtons);
            Grid.SetRow(buttonsGrid, 2);
            mainGridPanel.Children.Add(buttonsGrid);

            Content = mainGridPanel;

            // Event handlers
            btnLCI.Click += btnLoyalityCardIssue_Click;
            btnLR.Click += btnLoyalityRedemption_Click;
            chbxCard.Checked += chbxCard_Checked;
            chbxCard.Unchecked += chbxCard_Unchecked;
            chbxIsComplimentary.Checked += chbxIsComplimentary_Checked;
            chbxIsComplimentary.Unchecked += chbxIsComplimentary_Unchecked;
            chbxIsCreditBill.Checked += chbxIsCreditBill_Checked;
            chbxIsCreditBill.Unchecked += chbxIsCreditBill_Unchecked;
            btnRefresh.Click += btnRefresh_Click;
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            txtLCardNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtLCardNo_KeyDown));
            txtLCardNo.LostFocus += txtLCardNo_LostFocus;
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboSalesAccount.PreviewTextInput += comboSalesAccount_PreviewTextInput;
            comboVATAccount.PreviewTextInput += comboVATAccount_PreviewTextInput;
            comboSTAccount.PreviewTextInput += comboSTAccount_PreviewTextInput;
            comboSHEdCessAccount.PreviewTextInput += comboSHEdCessAccount_PreviewTextInput;
            comboEdCessAccount.PreviewTextInput += comboEdCessAccount_PreviewTextInput;
            comboRoundoffAccount.PreviewTextInput += comboRoundoffAccount_PreviewTextInput;
            comboCashAccount.PreviewTextInput += comboCashAccount_PreviewTextInput;
            comboCardAccount.PreviewTextInput += comboCardAccount_PreviewTextInput;
            comboLoyalityAccount.PreviewTextInput += comboLoyalityAccount_PreviewTextInput;
            comboLoyalityAccount.PreviewKeyDown += comboLoyalityAccount_PreviewKeyDown;
            comboLoyalityAccount.PreviewKeyUp += comboLoyalityAccount_PreviewKeyUp;
            chbxRowWiseSC.Checked += chbxRowWiseSC_Checked;
            chbxRowWiseSC.Unchecked += chbxRowWiseSC_Unchecked;
            comboCode.PreviewKeyUp += comboProduct_PreviewKeyUp;
            comboCode.PreviewKeyDown += comboCode_PreviewKeyDown;
            comboCode.PreviewTextInput += comboCode_PreviewTextInput;
            comboProduct.PreviewKeyUp += comboProduct_PreviewKeyUp;
            comboProduct.PreviewTextInput += comboProduct_PreviewTextInput;
            comboProduct.PreviewKeyDown += comboProduct_PreviewKeyDown;
            comboUnit.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboUnit_KeyDown));
            txtQty.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtQty_KeyDown));
            txtRate.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtRate_KeyDown));
            btnAdd.Click += btnAdd_Click;
            btnKOT.Click += btnKOT_Click_1;
            btnKOTCancellation.Click += btnKOTCancellation_Click;
            btnTableTransfer.Click += btnTableTransfer_Click;
            btnKOTBill.Click += btnKOTBill_Click;
            btnBillCollection.Click += btnBillCollection_Click;
        }

        #endregion
    }
}
