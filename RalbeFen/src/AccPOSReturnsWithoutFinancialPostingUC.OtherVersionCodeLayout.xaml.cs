/*
 * Declares the controls of a returns entry screen as fields and connects them in BuildLayout,
 * which gives gridSub three rows, attaches keyboard, click and check handlers to the inputs, and
 * fills the body and footer data grids with columns. Every field is created by its initializer,
 * and in C# those run before any constructor body. So BuildLayout can run at any point after
 * construction without meeting a null field. BuildLayout places no label, panel or text box inside
 * any container; it connects only row definitions, event handlers and grid columns. The two grids
 * get the same number of columns in matching order, so a column's position in one lines up with
 * the same position in the other.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Rules;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.InteropServices;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccPOSReturnsWithoutFinancialPostingUC.xaml
    /// </summary>
    [ComVisible(true)]
    public partial class AccPOSReturnsWithoutFinancialPostingUC : UserControl, ITransaction
    {
        /// <summary>
        /// Gets its three row definitions from BuildLayout, in the order voucherhdr, hrd, brd.
        /// Until that call it has no explicit rows, so anything assigned to a row index above zero
        /// has no row of its own.
        /// </summary>
        internal CustomGrid gridSub = new CustomGrid();
        /// <summary>
        /// None of the three row definitions sets a Height, so each keeps the WPF default of one
        /// star. Until a height is assigned elsewhere, the rows split gridSub's height equally. For
        /// example, 600 pixels gives each row 200.
        /// </summary>
        internal RowDefinition voucherhdr = new RowDefinition();
        internal RowDefinition hrd = new RowDefinition();
        internal RowDefinition brd = new RowDefinition();
        internal WrapPanel wpVoucherDisplay = new WrapPanel();
        internal System.Windows.Controls.Label lblEmpty = new System.Windows.Controls.Label();
        /// <summary>
        /// The four buttons declared here and btnFill and btnAdd below get their Click handlers
        /// only inside BuildLayout. Until that runs, clicking them does nothing.
        /// </summary>
        internal CustomButton btnChargesDeductions = new CustomButton();
        internal CustomButton btnAddProducts = new CustomButton();
        internal CustomButton btnBarcode = new CustomButton();
        internal CustomButton btnSP = new CustomButton();
        /// <summary>
        /// Unlike chbxAgainstInvNo, this is a plain WPF CheckBox rather than a CustomCheckBox, and
        /// BuildLayout attaches no handler to it. Any reaction to its state has to be read from
        /// IsChecked elsewhere, not from an event wired here.
        /// </summary>
        internal System.Windows.Controls.CheckBox chbxInclusive = new System.Windows.Controls.CheckBox();
        internal CustomGrid headerGrid = new CustomGrid();
        /// <summary>
        /// Declared in the same group box, scroll viewer and wrap panel pattern as the collection
        /// and header groups further down. No code here nests them, so that relationship is not set
        /// up by these declarations.
        /// </summary>
        internal CustomGroupBox gbArticle = new CustomGroupBox();
        internal CustomScrollViewer svArticle = new CustomScrollViewer();
        internal WrapPanel wpArticle = new WrapPanel();
        internal WrapPanel wpDescriptionExecutive = new WrapPanel();
        /// <summary>
        /// From here on, most inputs come as a HorizontalStackPanel, a CustomLabel and an input
        /// control sharing a suffix, such as spDescription, lblDescription and txtDescription. Keep
        /// that naming when adding a field, so the three parts of one input can be found together.
        /// </summary>
        internal HorizontalStackPanel spDescription = new HorizontalStackPanel();
        internal CustomLabel lblDescription = new CustomLabel();
        internal CustomTextBox txtDescription = new CustomTextBox();
        internal HorizontalStackPanel spExecutive = new HorizontalStackPanel();
        internal CustomLabel lblExecutive = new CustomLabel();
        /// <summary>
        /// Gets a KeyDown handler through AddHandler with no handledEventsToo argument. It
        /// therefore runs only for key presses that no inner part of the combo box has already
        /// marked handled.
        /// </summary>
        internal CustomComboBox comboExecutive = new CustomComboBox();
        internal WrapPanel wpBarcode = new WrapPanel();
        internal HorizontalStackPanel spBarcode = new HorizontalStackPanel();
        internal CustomLabel lblBarcode = new CustomLabel();
        internal CustomTextBox txtBarcode = new CustomTextBox();
        internal WrapPanel wpProductDesc = new WrapPanel();
        internal HorizontalStackPanel spArticle = new HorizontalStackPanel();
        internal CustomLabel lblArticle = new CustomLabel();
        /// <summary>
        /// The only control here with both tunnelling previews (PreviewTextInput, PreviewKeyDown,
        /// PreviewKeyUp) and a bubbling KeyDown handler. For one key press, WPF raises
        /// PreviewKeyDown first. KeyDown follows, unless a handler on the route has set Handled by
        /// then.
        /// </summary>
        internal CustomComboBox comboArticle = new CustomComboBox();
        internal HorizontalStackPanel spBalance = new HorizontalStackPanel();
        internal CustomLabel lblBalance = new CustomLabel();
        /// <summary>
        /// One of several numeric inputs typed as DecimalTextBox. The discount rate input below is
        /// the exception, using PercentageTextBox instead.
        /// </summary>
        internal DecimalTextBox txtBalance = new DecimalTextBox();
        internal WrapPanel wpImage = new WrapPanel();
        internal HorizontalStackPanel spImage = new HorizontalStackPanel();
        internal CustomLabel lblImage = new CustomLabel();
        internal System.Windows.Controls.Image imgImage = new System.Windows.Controls.Image();
        internal WrapPanel wpAgainstInvNo = new WrapPanel();
        internal HorizontalStackPanel spAgainstInvNo = new HorizontalStackPanel();
        internal CustomLabel lblAgainstInvNo = new CustomLabel();
        /// <summary>
        /// Handles Checked and Unchecked separately, so turning the box on and turning it back off
        /// each run their own handler. Its KeyDown handler is attached apart from both.
        /// </summary>
        internal CustomCheckBox chbxAgainstInvNo = new CustomCheckBox();
        internal HorizontalStackPanel spInvNo = new HorizontalStackPanel();
        internal CustomLabel lblInvNo = new CustomLabel();
        /// <summary>
        /// Sits next to btnFill, whose Click handler is wired in BuildLayout. No handler is
        /// attached to txtInvNo itself, so nothing here reacts to typing in it.
        /// </summary>
        internal TextBoxInStakePanel txtInvNo = new TextBoxInStakePanel();
        internal CustomButton btnFill = new CustomButton();
        internal WrapPanel wpColorSizeQty = new WrapPanel();
        internal HorizontalStackPanel spProduct = new HorizontalStackPanel();
        internal CustomLabel lblProduct = new CustomLabel();
        internal CustomTextBox txtProduct = new CustomTextBox();
        internal HorizontalStackPanel spColor = new HorizontalStackPanel();
        internal CustomLabel lblColor = new CustomLabel();
        internal CustomComboBox comboColor = new CustomComboBox();
        internal HorizontalStackPanel spSize = new HorizontalStackPanel();
        internal CustomLabel lblSize = new CustomLabel();
        internal CustomComboBox comboSize = new CustomComboBox();
        internal HorizontalStackPanel spQty = new HorizontalStackPanel();
        internal CustomLabel lblQty = new CustomLabel();
        internal CustomTextBox txtQty = new CustomTextBox();
        internal WrapPanel wpArticleHeader = new WrapPanel();
        internal HorizontalStackPanel spRate = new HorizontalStackPanel();
        internal CustomLabel lblRate = new CustomLabel();
        internal DecimalTextBox txtRate = new DecimalTextBox();
        internal HorizontalStackPanel spGross = new HorizontalStackPanel();
        internal CustomLabel lblGross = new CustomLabel();
        internal DecimalTextBox txtGross = new DecimalTextBox();
        internal HorizontalStackPanel spDiscRate = new HorizontalStackPanel();
        internal CustomLabel lblDiscRate = new CustomLabel();
        /// <summary>
        /// The only PercentageTextBox among the item inputs. Its sibling rate fields, such as
        /// txtSTRate and txtVATRate, are DecimalTextBox.
        /// </summary>
        internal PercentageTextBox txtDiscRate = new PercentageTextBox();
        internal HorizontalStackPanel spDisc = new HorizontalStackPanel();
        internal CustomLabel lblDisc = new CustomLabel();
        internal DecimalTextBox txtDisc = new DecimalTextBox();
        internal HorizontalStackPanel spSTRate = new HorizontalStackPanel();
        internal CustomLabel lblSTRate = new CustomLabel();
        internal DecimalTextBox txtSTRate = new DecimalTextBox();
        internal HorizontalStackPanel spST = new HorizontalStackPanel();
        internal CustomLabel lblST = new CustomLabel();
        internal DecimalTextBox txtST = new DecimalTextBox();
        internal HorizontalStackPanel spVATRate = new HorizontalStackPanel();
        internal CustomLabel lblVATRate = new CustomLabel();
        internal DecimalTextBox txtVATRate = new DecimalTextBox();
        internal HorizontalStackPanel spVAT = new HorizontalStackPanel();
        internal CustomLabel lblVAT = new CustomLabel();
        internal DecimalTextBox txtVAT = new DecimalTextBox();
        internal HorizontalStackPanel spCSTRate = new HorizontalStackPanel();
        internal CustomLabel lblCSTRate = new CustomLabel();
        internal DecimalTextBox txtCSTRate = new DecimalTextBox();
        internal HorizontalStackPanel spCST = new HorizontalStackPanel();
        internal CustomLabel lblCST = new CustomLabel();
        internal DecimalTextBox txtCST = new DecimalTextBox();
        internal HorizontalStackPanel spCessRate = new HorizontalStackPanel();
        internal CustomLabel lblCessRate = new CustomLabel();
        internal DecimalTextBox txtCessRate = new DecimalTextBox();
        internal HorizontalStackPanel spCess = new HorizontalStackPanel();
        internal CustomLabel lblCess = new CustomLabel();
        internal DecimalTextBox txtCess = new DecimalTextBox();
        internal HorizontalStackPanel spGMD = new HorizontalStackPanel();
        internal CustomLabel lblGMD = new CustomLabel();
        internal DecimalTextBox txtGMD = new DecimalTextBox();
        internal HorizontalStackPanel spAssVal = new HorizontalStackPanel();
        internal CustomLabel lblAssVal = new CustomLabel();
        internal DecimalTextBox txtAssVal = new DecimalTextBox();
        internal HorizontalStackPanel spNet = new HorizontalStackPanel();
        internal CustomLabel lblNet = new CustomLabel();
        internal DecimalTextBox txtNet = new DecimalTextBox();
        internal HorizontalStackPanel spAdd = new HorizontalStackPanel();
        internal CustomLabel lblAdd = new CustomLabel();
        /// <summary>
        /// Its Click handler is attached in BuildLayout, next to the keyboard handlers on txtQty,
        /// txtRate, txtDiscRate and txtDisc. btnAdd is the only add action wired among these item
        /// inputs.
        /// </summary>
        internal CustomButton btnAdd = new CustomButton();
        internal HorizontalStackPanel spChargesDeductions = new HorizontalStackPanel();
        internal CustomLabel lblChargesDeductions = new CustomLabel();
        internal HorizontalStackPanel spSearchPanel = new HorizontalStackPanel();
        internal CustomLabel lblSearchPanel = new CustomLabel();
        internal HorizontalStackPanel spInclusive = new HorizontalStackPanel();
        internal CustomLabel lblInclusive = new CustomLabel();
        internal HorizontalStackPanel spAddProducts = new HorizontalStackPanel();
        internal CustomLabel lblAddProducts = new CustomLabel();
        internal HorizontalStackPanel spBarcode1 = new HorizontalStackPanel();
        internal CustomLabel lblBarcode1 = new CustomLabel();
        internal CustomGroupBox gbCollection = new CustomGroupBox();
        internal CustomScrollViewer svCollection = new CustomScrollViewer();
        internal WrapPanel wpCollection = new WrapPanel();
        internal HorizontalStackPanel spAmountReturn = new HorizontalStackPanel();
        internal CustomLabel lblAmountReturn = new CustomLabel();
        /// <summary>
        /// A plain WPF CheckBox, like chbxInclusive, with no handler attached in BuildLayout.
        /// </summary>
        internal System.Windows.Controls.CheckBox chbxAmountReturn = new System.Windows.Controls.CheckBox();
        internal HorizontalStackPanel spCharges = new HorizontalStackPanel();
        internal CustomLabel lblCharges = new CustomLabel();
        internal DecimalTextBox txtCharges = new DecimalTextBox();
        internal HorizontalStackPanel spDeductions = new HorizontalStackPanel();
        internal CustomLabel lblDeductions = new CustomLabel();
        internal DecimalTextBox txtDeductions = new DecimalTextBox();
        internal HorizontalStackPanel spRoundoffType = new HorizontalStackPanel();
        internal CustomLabel lblRoundoffType = new CustomLabel();
        /// <summary>
        /// Gets no handler in BuildLayout, so a change of selection here triggers nothing wired in
        /// this code.
        /// </summary>
        internal CustomComboBox comboRoundoffType = new CustomComboBox();
        internal HorizontalStackPanel spRoundoff = new HorizontalStackPanel();
        internal CustomLabel lblRoundoff = new CustomLabel();
        internal DecimalTextBox txtRoundoff = new DecimalTextBox();
        internal HorizontalStackPanel spBillValue = new HorizontalStackPanel();
        internal CustomLabel lblBillValue = new CustomLabel();
        internal DecimalTextBox txtBillValue = new DecimalTextBox();
        internal HorizontalStackPanel spCash = new HorizontalStackPanel();
        internal CustomLabel lblCash = new CustomLabel();
        internal DecimalTextBox txtCash = new DecimalTextBox();
        internal CustomGroupBox gbHeader = new CustomGroupBox();
        internal CustomScrollViewer svHeader = new CustomScrollViewer();
        internal WrapPanel wpHeader = new WrapPanel();
        internal HorizontalStackPanel spDate = new HorizontalStackPanel();
        internal CustomLabel lblDate = new CustomLabel();
        internal DatePicker dpDate = new DatePicker();
        internal HorizontalStackPanel spBranch = new HorizontalStackPanel();
        internal CustomLabel lblBranch = new CustomLabel();
        internal CustomComboBox comboBranch = new CustomComboBox();
        internal HorizontalStackPanel spLocation = new HorizontalStackPanel();
        internal CustomLabel lblLocation = new CustomLabel();
        internal CustomComboBox comboLocation = new CustomComboBox();
        internal HorizontalStackPanel spStorageBin = new HorizontalStackPanel();
        internal CustomLabel lblStorageBin = new CustomLabel();
        internal CustomComboBox comboStorageBin = new CustomComboBox();
        internal HorizontalStackPanel spInvDate = new HorizontalStackPanel();
        internal CustomLabel lblInvDate = new CustomLabel();
        internal CustomTextBox txtInvDate = new CustomTextBox();
        internal HorizontalStackPanel spParty = new HorizontalStackPanel();
        internal CustomLabel lblParty = new CustomLabel();
        /// <summary>
        /// The one CustomPartyComboBox. Like the sales and cash account combos, it gets all three
        /// preview handlers: text input, key down and key up.
        /// </summary>
        internal CustomPartyComboBox comboParty = new CustomPartyComboBox();
        internal HorizontalStackPanel spInvRefBillNo = new HorizontalStackPanel();
        internal CustomLabel lblInvRefBillNo = new CustomLabel();
        internal CustomTextBox txtInvRefBillNo = new CustomTextBox();
        internal HorizontalStackPanel spInvRefBillDate = new HorizontalStackPanel();
        internal CustomLabel lblInvRefBillDate = new CustomLabel();
        internal CustomTextBox txtInvRefBillDate = new CustomTextBox();
        internal HorizontalStackPanel spSalesAccount = new HorizontalStackPanel();
        internal CustomLabel lblSalesAccount = new CustomLabel();
        internal CustomComboBox comboSalesAccount = new CustomComboBox();
        internal HorizontalStackPanel spCashAccount = new HorizontalStackPanel();
        internal CustomLabel lblCashAccount = new CustomLabel();
        internal CustomComboBox comboCashAccount = new CustomComboBox();
        internal HorizontalStackPanel spTaxClass = new HorizontalStackPanel();
        internal CustomLabel lblTaxClass = new CustomLabel();
        internal CustomComboBox comboTaxClass = new CustomComboBox();
        internal HorizontalStackPanel spPriceList = new HorizontalStackPanel();
        internal CustomLabel lblPriceList = new CustomLabel();
        internal CustomComboBox comboPriceList = new CustomComboBox();
        internal HorizontalStackPanel spBarcodePolicy = new HorizontalStackPanel();
        internal CustomLabel lblBarcodePolicy = new CustomLabel();
        internal CustomComboBox comboBarcodePolicy = new CustomComboBox();
        internal HorizontalStackPanel spDiscStructure = new HorizontalStackPanel();
        internal CustomLabel lblDiscStructure = new CustomLabel();
        internal CustomComboBox comboDiscStructure = new CustomComboBox();
        internal HorizontalStackPanel spRemarks = new HorizontalStackPanel();
        internal CustomLabel lblRemarks = new CustomLabel();
        internal CustomTextBox txtRemarks = new CustomTextBox();
        internal CustomScrollViewer svDataGrid = new CustomScrollViewer();
        internal CustomGrid ReceivablesGrid = new CustomGrid();
        /// <summary>
        /// BuildLayout fills its Columns collection with 44 columns. The add order sets each
        /// column's index, from dgtcArticle at 0 to dgtcNarration5 at 43.
        /// </summary>
        internal EntryDataGrid dgBody = new EntryDataGrid();
        internal EntryDataGridReadOnlyTextColumn dgtcArticle = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcBarcode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcDescription = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcHSN = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcBalance = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcExecutive = new EntryDataGridReadOnlyTextColumn();
        /// <summary>
        /// The only template column in dgBody; every other body column uses a text, qty, rate,
        /// amount or percentage column type.
        /// </summary>
        internal EntryDataGridTemplateColumn dgtcImage = new EntryDataGridTemplateColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcConsignmentNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcTBrand = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcTCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcTSubCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcTType = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcBrand = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSubCategory = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPartNo2 = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcColor = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSize = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcRack = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcStyleNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcInvQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcReturnQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcExpiryDate = new EntryDataGridReadOnlyTextColumn();
        /// <summary>
        /// Qty, Rate, DiscRate, Disc and the three Narration columns are the body columns whose
        /// types lack "ReadOnly" in their names. All the other body columns except dgtcImage use
        /// ReadOnly types.
        /// </summary>
        internal EntryDataGridDependencyQtyColumn dgtcQty = new EntryDataGridDependencyQtyColumn();
        internal EntryDataGridTextColumn dgtcNarration4 = new EntryDataGridTextColumn();
        internal EntryDataGridRateColumn dgtcRate = new EntryDataGridRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGross = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridDependencyPercentageColumn dgtcDiscRate = new EntryDataGridDependencyPercentageColumn();
        internal EntryDataGridAmountColumn dgtcDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGMD = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcAssVal = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcSTRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcST = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVATInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcCSTRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCST = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCSTInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCessRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCess = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridTextColumn dgtcNarration1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcNarration5 = new EntryDataGridTextColumn();
        /// <summary>
        /// Filled in BuildLayout with 44 columns, the same count as dgBody. Each footer column uses
        /// the same suffix as the body column at the same index.
        /// </summary>
        internal EntryFooterDataGrid dgFooter = new EntryFooterDataGrid();
        /// <summary>
        /// Footer columns mix plain WPF DataGridTextColumn with Entry column types. For example,
        /// ftrRate, ftrDiscRate and the tax rate columns are DataGridTextColumn, while ftrGross,
        /// ftrDisc and ftrNet are EntryDataGridAmountColumn.
        /// </summary>
        internal DataGridTextColumn dgtcftrArticle = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrBarcode = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrDescription = new DataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrHSN = new EntryDataGridTextColumn();
        internal DataGridTextColumn dgtcftrBalance = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrExecutive = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrImage = new DataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrConsignmentNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTBrand = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTSubCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrTType = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrBrand = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSubCategory = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPartNo2 = new EntryDataGridTextColumn();
        internal DataGridTextColumn dgtcftrColor = new DataGridTextColumn();
        internal DataGridTextColumn dgtcftrSize = new DataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrRack = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrStyleNo = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrInvQty = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrReturnQty = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrExpiryDate = new DataGridTextColumn();
        internal EntryDataGridQtyColumn dgtcftrQty = new EntryDataGridQtyColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration4 = new EntryDataGridTextColumn();
        internal DataGridTextColumn dgtcftrRate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrGross = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrDiscRate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrGMD = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrAssVal = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrSTRate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrST = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrVATRate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrVAT = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrVATInCC = new EntryDataGridAmountColumn();
        internal DataGridTextColumn dgtcftrCSTRate = new DataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrCST = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrCSTInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrCessRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrCess = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrNet = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration5 = new EntryDataGridTextColumn();
        internal WrapPanel wpCustomRunBinding = new WrapPanel();
        internal System.Windows.Controls.Label starRate = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starDiscRate = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starDisc = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starVATRate = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starVAT = new System.Windows.Controls.Label();
        internal System.Windows.Controls.Label starNarration1 = new System.Windows.Controls.Label();

        /// <summary>
        /// Connects the declared fields: it adds gridSub's rows, attaches event handlers, and then
        /// fills dgBody and dgFooter with columns in matching order. It has no guard against a
        /// second call. Each += and AddHandler would add the same handler again, so one click or
        /// key press would run it twice. Call it once per instance.
        /// </summary>
        private void BuildLayout()
        {
            // Rows get their indices in add order: voucherhdr is row 0, hrd is row 1 and brd is
            // row 2. Swapping two of these lines changes which content a given Grid.Row value
            // points to.
            gridSub.RowDefinitions.Add(voucherhdr);
            gridSub.RowDefinitions.Add(hrd);
            gridSub.RowDefinitions.Add(brd);

            // Plain += subscriptions to Click. Each of the four buttons gets exactly one handler
            // here.
            btnChargesDeductions.Click += btnChargesDeductions_Click;
            btnAddProducts.Click += btnAddProducts_Click;
            btnBarcode.Click += btnBarcode_Click;
            btnSP.Click += btnSP_Click;
            // AddHandler with only the routed event and the delegate behaves like subscribing to
            // KeyDown. The handler does not run for key presses that an inner part of the control
            // has already marked handled.
            comboExecutive.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboExecutive_KeyDown));
            txtBarcode.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));
            comboArticle.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboArticle_KeyDown));
            // Preview events tunnel before the combo box's own processing. PreviewTextInput runs
            // before the typed character reaches the text, PreviewKeyDown before KeyDown, and
            // PreviewKeyUp when the key is released.
            comboArticle.PreviewTextInput += comboArticle_PreviewTextInput;
            comboArticle.PreviewKeyDown += comboArticle_PreviewKeyDown;
            comboArticle.PreviewKeyUp += comboArticle_PreviewKeyUp;
            chbxAgainstInvNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(chbxAgainstInvNo_KeyDown));
            // Checked and Unchecked are separate events; wiring both makes the handlers run
            // whichever way the box is toggled.
            chbxAgainstInvNo.Checked += chbxAgainstInvNo_Checked;
            chbxAgainstInvNo.Unchecked += chbxAgainstInvNo_Unchecked;
            btnFill.Click += btnFill_Click;
            comboColor.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboColor_KeyDown));
            comboSize.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboSize_KeyDown));
            txtQty.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtQty_KeyDown));
            txtRate.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtRate_KeyDown));
            txtDiscRate.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtDiscRate_KeyDown));
            txtDisc.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtDisc_KeyDown));
            btnAdd.Click += btnAdd_Click;
            // comboBranch gets PreviewTextInput and PreviewKeyDown but, unlike comboParty and the
            // two account combos, no PreviewKeyUp. Keep that in mind when copying logic between
            // these combos.
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;
            // Sales account and cash account combos get the same three preview handlers as
            // comboParty and in the same order: text input, key down, key up.
            comboSalesAccount.PreviewTextInput += comboSalesAccount_PreviewTextInput;
            comboSalesAccount.PreviewKeyDown += comboSalesAccount_PreviewKeyDown;
            comboSalesAccount.PreviewKeyUp += comboSalesAccount_PreviewKeyUp;
            comboCashAccount.PreviewTextInput += comboCashAccount_PreviewTextInput;
            comboCashAccount.PreviewKeyDown += comboCashAccount_PreviewKeyDown;
            comboCashAccount.PreviewKeyUp += comboCashAccount_PreviewKeyUp;
            comboBarcodePolicy.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // Uses the KeyDown event directly instead of AddHandler. With no handledEventsToo
            // flag, this subscribes to the same routed event in the same way as the AddHandler
            // calls above.
            txtRemarks.KeyDown += txtRemarks_KeyDown;

            // Body columns are added left to right, so the add order is the display order. Each
            // body column lines up by index with the footer column of the same suffix added below.
            dgBody.Columns.Add(dgtcArticle);
            dgBody.Columns.Add(dgtcBarcode);
            dgBody.Columns.Add(dgtcDescription);
            dgBody.Columns.Add(dgtcHSN);
            dgBody.Columns.Add(dgtcBalance);
            dgBody.Columns.Add(dgtcExecutive);
            dgBody.Columns.Add(dgtcImage);
            dgBody.Columns.Add(dgtcConsignmentNo);
            dgBody.Columns.Add(dgtcTBrand);
            dgBody.Columns.Add(dgtcTCategory);
            dgBody.Columns.Add(dgtcTSubCategory);
            dgBody.Columns.Add(dgtcTType);
            dgBody.Columns.Add(dgtcBrand);
            dgBody.Columns.Add(dgtcCategory);
            dgBody.Columns.Add(dgtcSubCategory);
            dgBody.Columns.Add(dgtcPartNo2);
            dgBody.Columns.Add(dgtcColor);
            dgBody.Columns.Add(dgtcSize);
            dgBody.Columns.Add(dgtcRack);
            dgBody.Columns.Add(dgtcStyleNo);
            dgBody.Columns.Add(dgtcInvQty);
            dgBody.Columns.Add(dgtcReturnQty);
            dgBody.Columns.Add(dgtcExpiryDate);
            // dgtcQty sits at index 23, between dgtcExpiryDate at 22 and dgtcNarration4 at 24, and
            // dgtcftrQty is added at the same index 23 in the footer. Moving one of them without
            // the other breaks that pairing.
            dgBody.Columns.Add(dgtcQty);
            dgBody.Columns.Add(dgtcNarration4);
            dgBody.Columns.Add(dgtcRate);
            dgBody.Columns.Add(dgtcGross);
            dgBody.Columns.Add(dgtcDiscRate);
            dgBody.Columns.Add(dgtcDisc);
            dgBody.Columns.Add(dgtcGMD);
            dgBody.Columns.Add(dgtcAssVal);
            dgBody.Columns.Add(dgtcSTRate);
            dgBody.Columns.Add(dgtcST);
            dgBody.Columns.Add(dgtcVATRate);
            dgBody.Columns.Add(dgtcVAT);
            dgBody.Columns.Add(dgtcVATInCC);
            dgBody.Columns.Add(dgtcCSTRate);
            dgBody.Columns.Add(dgtcCST);
            dgBody.Columns.Add(dgtcCSTInCC);
            dgBody.Columns.Add(dgtcCessRate);
            dgBody.Columns.Add(dgtcCess);
            // dgtcNet is at index 41, followed by the two narration columns at 42 and 43.
            // dgtcftrNet and the footer narration columns take the same positions below.
            dgBody.Columns.Add(dgtcNet);
            dgBody.Columns.Add(dgtcNarration1);
            dgBody.Columns.Add(dgtcNarration5);

            // Footer columns follow the body's order one for one, Article to Narration5, with 44
            // entries. A column added, removed or reordered in one grid must be matched in the
            // other, or every later footer column shifts by one under the body.
            dgFooter.Columns.Add(dgtcftrArticle);
            dgFooter.Columns.Add(dgtcftrBarcode);
            dgFooter.Columns.Add(dgtcftrDescription);
            dgFooter.Columns.Add(dgtcFtrHSN);
            dgFooter.Columns.Add(dgtcftrBalance);
            dgFooter.Columns.Add(dgtcftrExecutive);
            dgFooter.Columns.Add(dgtcftrImage);
            dgFooter.Columns.Add(dgtcFtrConsignmentNo);
            dgFooter.Columns.Add(dgtcFtrTBrand);
            dgFooter.Columns.Add(dgtcFtrTCategory);
            dgFooter.Columns.Add(dgtcFtrTSubCategory);
            dgFooter.Columns.Add(dgtcFtrTType);
            dgFooter.Columns.Add(dgtcFtrBrand);
            dgFooter.Columns.Add(dgtcFtrCategory);
            dgFooter.Columns.Add(dgtcFtrSubCategory);
            dgFooter.Columns.Add(dgtcFtrPartNo2);
            dgFooter.Columns.Add(dgtcftrColor);
            dgFooter.Columns.Add(dgtcftrSize);
            dgFooter.Columns.Add(dgtcFtrRack);
            dgFooter.Columns.Add(dgtcFtrStyleNo);
            // At indices 20 and 21, the footer's InvQty and ReturnQty are
            // EntryDataGridAmountColumn, while their body counterparts are
            // EntryDataGridReadOnlyQtyColumn. The footer's Qty at index 23 is
            // EntryDataGridQtyColumn.
            dgFooter.Columns.Add(dgtcFtrInvQty);
            dgFooter.Columns.Add(dgtcFtrReturnQty);
            dgFooter.Columns.Add(dgtcftrExpiryDate);
            dgFooter.Columns.Add(dgtcftrQty);
            dgFooter.Columns.Add(dgtcFtrNarration4);
            // ftrRate at 25 and ftrDiscRate at 27 are plain DataGridTextColumn. They sit between
            // Entry amount columns for Gross at 26 and Disc at 28, matching the body order Rate,
            // Gross, DiscRate, Disc.
            dgFooter.Columns.Add(dgtcftrRate);
            dgFooter.Columns.Add(dgtcftrGross);
            dgFooter.Columns.Add(dgtcftrDiscRate);
            dgFooter.Columns.Add(dgtcftrDisc);
            dgFooter.Columns.Add(dgtcftrGMD);
            dgFooter.Columns.Add(dgtcftrAssVal);
            dgFooter.Columns.Add(dgtcftrSTRate);
            dgFooter.Columns.Add(dgtcftrST);
            dgFooter.Columns.Add(dgtcftrVATRate);
            dgFooter.Columns.Add(dgtcftrVAT);
            dgFooter.Columns.Add(dgtcFtrVATInCC);
            dgFooter.Columns.Add(dgtcftrCSTRate);
            dgFooter.Columns.Add(dgtcftrCST);
            dgFooter.Columns.Add(dgtcFtrCSTInCC);
            // At index 39, dgtcFtrCessRate is EntryDataGridRateColumn, while the body column at
            // the same index, dgtcCessRate, is EntryDataGridReadOnlyAmountColumn.
            dgFooter.Columns.Add(dgtcFtrCessRate);
            dgFooter.Columns.Add(dgtcFtrCess);
            dgFooter.Columns.Add(dgtcftrNet);
            dgFooter.Columns.Add(dgtcFtrNarration1);
            dgFooter.Columns.Add(dgtcFtrNarration5);
        }
    }
}
