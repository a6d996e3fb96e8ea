/*
 * Builds, in code, the whole layout of a voucher entry screen with three stacked parts: a top
 * strip, a scrollable group box of labelled header fields (branch, destination branch, currency,
 * bins, reference numbers and dates), and an entry grid with a footer grid below it.
 * InitializeComponent lays out the root grid and calls BuildHeaderFields, BuildBodyGrid and
 * BuildFooterGrid in an order the code relies on: wpHeader must exist before any header field is
 * added, and dgBody and dgFooter must exist before they are placed in bodyGrid. Header controls
 * get their event handlers directly, while grid cells get theirs through FrameworkElementFactory,
 * so every generated cell element carries them. Most header editors share a single key handler
 * through HookKeyDown. The footer's 33 columns match the body's 33 position for position.
 */
namespace RalbeFen
{
    #region Using directives

    using PrivoLia;
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using FensaLia;
    using TalleTor;
    using TalleTor.Rules;
    using ValdaVio;
    using FenlaTra;
    using ZendaVan;
    using System.Drawing.Imaging;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using DevExpress.Xpf.Grid; 

    #endregion Using directives

    /// <summary>
    /// Interaction logic for the stock transfer to branch entry
    /// </summary>
    public partial class StockTransferToBranchPFWRUC : UserControl, ITransaction
    {
        #region Layout fields

        /// <summary>
        /// Root of the visual tree, which InitializeComponent assigns to Content; it has three
        /// rows: the top strip, the header (hrd) and the body (brd).
        /// </summary>
        internal CustomGrid mainGridPanel;
        /// <summary>
        /// Header and body row definitions are kept in fields so their heights can be reached
        /// later; as created they keep WPF's default star height, so the two rows split the
        /// leftover space equally (root at 600 px with a 40 px top strip gives each 280 px).
        /// </summary>
        internal RowDefinition hrd;
        internal RowDefinition brd;
        /// <summary>
        /// Top strip in root row 0, holding lblEmpty and chbxInclusive; the "inclusive" check box
        /// lives here, not in the header panel.
        /// </summary>
        internal WrapPanel wpVoucherDisplay;
        internal Label lblEmpty;
        internal CheckBox chbxInclusive;
        internal CustomGrid headerGrid;
        internal CustomGroupBox gbInterBranch;
        internal CustomScrollViewer svStockTransferToBranch;
        /// <summary>
        /// Every header field panel is appended here by AddHeaderField, so the order of calls in
        /// BuildHeaderFields is the on-screen order.
        /// </summary>
        internal VerticalWrapPanel wpHeader;
        /// <summary>
        /// Each header field is a trio of stack panel, caption label and editor; the fields below
        /// follow that pattern in header order.
        /// </summary>
        internal HorizontalStackPanel spDate;
        internal CustomLabel lblDate;
        internal TransDatePicker dpDate;
        internal HorizontalStackPanel spBranch;
        internal CustomLabel lblBranch;
        internal CustomComboBox comboBranch;
        internal HorizontalStackPanel spCurrency;
        internal CustomLabel lblCurrency;
        internal CustomComboBox comboCurrency;
        internal HorizontalStackPanel spExchangeRateType;
        internal CustomLabel lblExchangeRateType;
        internal CustomComboBox comboExchangeRateType;
        internal HorizontalStackPanel spExchangeRate;
        internal CustomLabel lblExchangeRate;
        internal CustomTextBox txtExchangeRate;
        internal HorizontalStackPanel spExecutive;
        internal CustomLabel lblExecutive;
        internal CustomComboBox comboExecutive;
        internal HorizontalStackPanel spLocation;
        internal CustomLabel lblLocation;
        internal CustomComboBox comboLocation;
        internal HorizontalStackPanel spStorageBin;
        internal CustomLabel lblStorageBin;
        internal CustomComboBox comboStorageBin;
        internal HorizontalStackPanel spTransitBin;
        internal CustomLabel lblTransitBin;
        internal CustomComboBox comboTransitBin;
        internal HorizontalStackPanel spToBranch;
        internal CustomLabel lblToBranch;
        internal CustomComboBox comboToBranch;
        internal HorizontalStackPanel spContraAccount;
        internal CustomLabel lblContraAccount;
        internal CustomComboBox comboContraAccount;
        internal HorizontalStackPanel spPendingOrders;
        internal CustomLabel lblPendingOrders;
        internal CustomButton btnPendingOrders;
        internal HorizontalStackPanel spTaxClass;
        internal CustomLabel lblTaxClass;
        internal CustomComboBox comboTaxClass;
        internal HorizontalStackPanel spPriceList;
        internal CustomLabel lblPriceList;
        internal CustomComboBox comboPriceList;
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
        internal HorizontalStackPanel spRemarks;
        internal CustomLabel lblRemarks;
        internal CustomTextBox txtRemarks;
        internal HorizontalStackPanel spInclusive;
        internal CustomLabel lblInclusive;
        internal CustomScrollViewer svDataGrid;
        internal CustomGrid bodyGrid;
        /// <summary>
        /// Entry grid; the column fields that follow are added to it in the order declared.
        /// </summary>
        internal EntryDataGrid dgBody;
        internal EntryDataGridTemplateColumn dgtmpProduct;
        internal EntryDataGridTemplateColumn dgtcImage;
        internal EntryDataGridReadOnlyTextColumn dgtcCode;
        internal EntryDataGridReadOnlyTextColumn dgtcDescription;
        internal EntryDataGridReadOnlyQtyColumn dgtcBalance;
        internal EntryDataGridReadOnlyTextColumn dgtcGroup;
        internal EntryDataGridReadOnlyTextColumn dgtcBrand;
        internal EntryDataGridReadOnlyTextColumn dgtcCategory;
        internal EntryDataGridReadOnlyTextColumn dgtcSubCategory;
        internal EntryDataGridTemplateColumn dgtcIsPWO;
        internal EntryDataGridTemplateColumn dgtmpColor;
        internal EntryDataGridTemplateColumn dgtmpSizeSet;
        internal EntryDataGridTemplateColumn dgUnit;
        internal EntryDataGridReadOnlyTextColumn dgtcBaseUnit;
        internal EntryDataGridReadOnlyQtyColumn dgtcCF;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingOrderVNo;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingOrderDate;
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingPacks;
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingBalancePacks;
        internal EntryDataGridQtyColumn dgtcNoofPacks;
        internal EntryDataGridQtyColumn dgtcQty;
        internal EntryDataGridTemplateColumn dgtmpSWQ;
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
        internal EntryDataGridRateColumn dgtcRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcGross;
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT;
        internal EntryDataGridReadOnlyAmountColumn dgtcNet;
        internal EntryDataGridComboBoxColumn dgComboExecutive;
        internal EntryDataGridReadOnlyTextColumn dgtcLineInfo;
        internal EntryDataGridTextColumn dgtcNarration1;
        /// <summary>
        /// Footer grid; each dgtcFtr/dgtmpFtr field pairs with the body column of the same name and
        /// is added at the same index.
        /// </summary>
        internal EntryFooterDataGrid dgFooter;
        internal EntryDataGridTextColumn dgtmpFtrProduct;
        internal EntryDataGridTextColumn dgtcFtrImage;
        internal EntryDataGridTextColumn dgtcFtrCode;
        internal EntryDataGridTextColumn dgtcFtrDescription;
        internal EntryDataGridTextColumn dgtcFtrBalance;
        internal EntryDataGridTextColumn dgtcFtrGroup;
        internal EntryDataGridTextColumn dgtcFtrBrand;
        internal EntryDataGridTextColumn dgtcFtrCategory;
        internal EntryDataGridTextColumn dgtcFtrSubCategory;
        internal EntryDataGridTextColumn dgtcFtrIsPWO;
        internal EntryDataGridTextColumn dgtcFtrColor;
        internal EntryDataGridTextColumn dgtcFtrSizeSet;
        internal EntryDataGridTextColumn dgtmpFtrUnit;
        internal EntryDataGridTextColumn dgtcFtrBaseUnit;
        internal EntryDataGridTextColumn dgtcFtrCF;
        internal EntryDataGridTextColumn dgtcFtrPendingOrderVNo;
        internal EntryDataGridTextColumn dgtcFtrPendingOrderDate;
        internal EntryDataGridTextColumn dgtcFtrPendingQty;
        internal EntryDataGridTextColumn dgtcFtrPendingBalanceQty;
        internal EntryDataGridQtyColumn dgtcFtrPendingPacks;
        internal EntryDataGridQtyColumn dgtcFtrPendingBalancePacks;
        internal EntryDataGridQtyColumn dgtcFtrNoofPacks;
        internal EntryDataGridQtyColumn dgtcFtrQty;
        internal EntryDataGridRateColumn dgtcFtrSWQ;
        internal EntryDataGridQtyColumn dgtcFtrQtyInBase;
        internal EntryDataGridRateColumn dgtcFtrRate;
        internal EntryDataGridAmountColumn dgtcFtrGross;
        internal EntryDataGridTextColumn dgtcFtrVATRate;
        internal EntryDataGridAmountColumn dgtcFtrVAT;
        internal EntryDataGridAmountColumn dgtcFtrNet;
        internal EntryDataGridTextColumn dgComboFtrExecutive;
        internal EntryDataGridTextColumn dgtcFtrLineInfo;
        internal EntryDataGridTextColumn dgtcFtrNarration1;
        /// <summary>
        /// Bottom row of bodyGrid, holding the five star labels created in InitializeComponent;
        /// nothing here sets their content.
        /// </summary>
        internal WrapPanel wpCustomRunBinding;
        internal Label starRate;
        internal Label starGross;
        internal Label starStorageBin;
        internal Label starExecutive;
        internal Label starLineInfo;

        #endregion Layout fields

        #region Layout

        /// <summary>
        /// Creates every control of the screen, nests them root-first, and attaches the finished
        /// tree as this control's Content as the last step.
        /// </summary>
        private void InitializeComponent()
        {
            mainGridPanel = new CustomGrid();
            hrd = new RowDefinition();
            brd = new RowDefinition();
            mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);

            wpVoucherDisplay = new WrapPanel();
            lblEmpty = new Label();
            chbxInclusive = new CheckBox();
            wpVoucherDisplay.Children.Add(lblEmpty);
            wpVoucherDisplay.Children.Add(chbxInclusive);
            Grid.SetRow(wpVoucherDisplay, 0);
            mainGridPanel.Children.Add(wpVoucherDisplay);

            headerGrid = new CustomGrid();
            gbInterBranch = new CustomGroupBox();
            svStockTransferToBranch = new CustomScrollViewer();
            wpHeader = new VerticalWrapPanel();
            svStockTransferToBranch.Content = wpHeader;
            gbInterBranch.Content = svStockTransferToBranch;
            headerGrid.Children.Add(gbInterBranch);
            Grid.SetRow(headerGrid, 1);
            mainGridPanel.Children.Add(headerGrid);

            BuildHeaderFields();

            svDataGrid = new CustomScrollViewer();
            bodyGrid = new CustomGrid();
            bodyGrid.RowDefinitions.Add(new RowDefinition());
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            svDataGrid.Content = bodyGrid;
            Grid.SetRow(svDataGrid, 2);
            mainGridPanel.Children.Add(svDataGrid);

            BuildBodyGrid();
            Grid.SetRow(dgBody, 0);
            bodyGrid.Children.Add(dgBody);

            BuildFooterGrid();
            Grid.SetRow(dgFooter, 1);
            bodyGrid.Children.Add(dgFooter);

            wpCustomRunBinding = new WrapPanel();
            starRate = new Label();
            starGross = new Label();
            starStorageBin = new Label();
            starExecutive = new Label();
            starLineInfo = new Label();
            wpCustomRunBinding.Children.Add(starRate);
            wpCustomRunBinding.Children.Add(starGross);
            wpCustomRunBinding.Children.Add(starStorageBin);
            wpCustomRunBinding.Children.Add(starExecutive);
            wpCustomRunBinding.Children.Add(starLineInfo);
            Grid.SetRow(wpCustomRunBinding, 2);
            bodyGrid.Children.Add(wpCustomRunBinding);

            this.Content = mainGridPanel;
        }

        /// <summary>
        /// Creates the header fields in display order, wires each editor's handlers, and passes
        /// each trio to AddHeaderField.
        /// </summary>
        private void BuildHeaderFields()
        {
            spDate = new HorizontalStackPanel();
            lblDate = new CustomLabel();
            dpDate = new TransDatePicker();
            // The date picker gets the shared handler on key-up, not key-down as HookKeyDown does
            // for the others, so it runs when the key is released, after the picker's own key-down
            // processing.
            dpDate.AddHandler(Keyboard.KeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            AddHeaderField(spDate, lblDate, dpDate);

            spBranch = new HorizontalStackPanel();
            lblBranch = new CustomLabel();
            comboBranch = new CustomComboBox();
            // Preview handlers tunnel before the bubbling key-down, so comboBranch_PreviewKeyDown
            // runs first; if it marks the event handled, the shared handler added by HookKeyDown
            // is skipped, since AddHandler was called without handledEventsToo.
            HookKeyDown(comboBranch);
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            AddHeaderField(spBranch, lblBranch, comboBranch);

            spCurrency = new HorizontalStackPanel();
            lblCurrency = new CustomLabel();
            comboCurrency = new CustomComboBox();
            HookKeyDown(comboCurrency);
            AddHeaderField(spCurrency, lblCurrency, comboCurrency);

            spExchangeRateType = new HorizontalStackPanel();
            lblExchangeRateType = new CustomLabel();
            comboExchangeRateType = new CustomComboBox();
            HookKeyDown(comboExchangeRateType);
            AddHeaderField(spExchangeRateType, lblExchangeRateType, comboExchangeRateType);

            spExchangeRate = new HorizontalStackPanel();
            lblExchangeRate = new CustomLabel();
            txtExchangeRate = new CustomTextBox();
            AddHeaderField(spExchangeRate, lblExchangeRate, txtExchangeRate);

            spExecutive = new HorizontalStackPanel();
            lblExecutive = new CustomLabel();
            comboExecutive = new CustomComboBox();
            HookKeyDown(comboExecutive);
            AddHeaderField(spExecutive, lblExecutive, comboExecutive);

            spLocation = new HorizontalStackPanel();
            lblLocation = new CustomLabel();
            comboLocation = new CustomComboBox();
            HookKeyDown(comboLocation);
            AddHeaderField(spLocation, lblLocation, comboLocation);

            spStorageBin = new HorizontalStackPanel();
            lblStorageBin = new CustomLabel();
            comboStorageBin = new CustomComboBox();
            HookKeyDown(comboStorageBin);
            AddHeaderField(spStorageBin, lblStorageBin, comboStorageBin);

            spTransitBin = new HorizontalStackPanel();
            lblTransitBin = new CustomLabel();
            comboTransitBin = new CustomComboBox();
            HookKeyDown(comboTransitBin);
            AddHeaderField(spTransitBin, lblTransitBin, comboTransitBin);

            spToBranch = new HorizontalStackPanel();
            lblToBranch = new CustomLabel();
            comboToBranch = new CustomComboBox();
            // The destination branch combo gets only its own preview handlers and is not passed to
            // HookKeyDown, unlike comboBranch.
            comboToBranch.PreviewTextInput += comboToBranch_PreviewTextInput;
            comboToBranch.PreviewKeyDown += comboToBranch_PreviewKeyDown;
            AddHeaderField(spToBranch, lblToBranch, comboToBranch);

            spContraAccount = new HorizontalStackPanel();
            lblContraAccount = new CustomLabel();
            comboContraAccount = new CustomComboBox();
            HookKeyDown(comboContraAccount);
            // Same layering as comboBranch: shared key-down handler plus the combo's own
            // tunnelling preview handlers.
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            AddHeaderField(spContraAccount, lblContraAccount, comboContraAccount);

            spPendingOrders = new HorizontalStackPanel();
            lblPendingOrders = new CustomLabel();
            btnPendingOrders = new CustomButton();
            // The pending orders field is a button rather than an editor; its Click runs
            // btnPendingStock_Click.
            btnPendingOrders.Click += btnPendingStock_Click;
            AddHeaderField(spPendingOrders, lblPendingOrders, btnPendingOrders);

            spTaxClass = new HorizontalStackPanel();
            lblTaxClass = new CustomLabel();
            comboTaxClass = new CustomComboBox();
            HookKeyDown(comboTaxClass);
            AddHeaderField(spTaxClass, lblTaxClass, comboTaxClass);

            spPriceList = new HorizontalStackPanel();
            lblPriceList = new CustomLabel();
            comboPriceList = new CustomComboBox();
            HookKeyDown(comboPriceList);
            AddHeaderField(spPriceList, lblPriceList, comboPriceList);

            spCopyVNo = new HorizontalStackPanel();
            lblCopyVNo = new CustomLabel();
            txtCopyVNo = new TextBoxInStakePanel();
            HookKeyDown(txtCopyVNo);
            btnCopyFill = new CustomButton();
            btnCopyFill.Click += btnCopyFill_Click;
            // Two editors here, so this panel's children become [lblCopyVNo, txtCopyVNo,
            // btnCopyFill].
            AddHeaderField(spCopyVNo, lblCopyVNo, txtCopyVNo, btnCopyFill);

            spRefBillNo = new HorizontalStackPanel();
            lblRefBillNo = new CustomLabel();
            txtRefBillNo = new CustomTextBox();
            HookKeyDown(txtRefBillNo);
            AddHeaderField(spRefBillNo, lblRefBillNo, txtRefBillNo);

            spRefBillDate = new HorizontalStackPanel();
            lblRefBillDate = new CustomLabel();
            dpRefBillDate = new TransDatePicker();
            HookKeyDown(dpRefBillDate);
            AddHeaderField(spRefBillDate, lblRefBillDate, dpRefBillDate);

            spLRNo = new HorizontalStackPanel();
            lblLRNo = new CustomLabel();
            txtLRNo = new CustomTextBox();
            HookKeyDown(txtLRNo);
            AddHeaderField(spLRNo, lblLRNo, txtLRNo);

            spLRDate = new HorizontalStackPanel();
            lblLRDate = new CustomLabel();
            dpLRDate = new TransDatePicker();
            HookKeyDown(dpLRDate);
            AddHeaderField(spLRDate, lblLRDate, dpLRDate);

            spRemarks = new HorizontalStackPanel();
            lblRemarks = new CustomLabel();
            txtRemarks = new CustomTextBox();
            HookKeyDown(txtRemarks);
            AddHeaderField(spRemarks, lblRemarks, txtRemarks);

            spInclusive = new HorizontalStackPanel();
            lblInclusive = new CustomLabel();
            // No editors are passed, so this panel holds only its label; the matching check box is
            // chbxInclusive in the top strip.
            AddHeaderField(spInclusive, lblInclusive);
        }

        /// <summary>
        /// Builds the entry grid: row header template, context menu, and 33 columns, the
        /// interactive ones built from element factories.
        /// </summary>
        private void BuildBodyGrid()
        {
            dgBody = new EntryDataGrid();

            // The row header template wraps a label in a factory so that each generated row header
            // reacts to a left-button release through DataGridRNo_MouseLeftButtonUp.
            FrameworkElementFactory rowHeaderFactory = new FrameworkElementFactory(typeof(ReportDataGridRowHeaderLabel));
            rowHeaderFactory.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(DataGridRNo_MouseLeftButtonUp));
            dgBody.RowHeaderTemplate = new DataTemplate { VisualTree = rowHeaderFactory };

            // Right-click menu on the grid with two items, Delete then Insert Row, shown with
            // these exact header texts.
            CustomMenuItem miDelete = new CustomMenuItem();
            miDelete.Header = "Delete";
            miDelete.Click += miDelete_Click;
            CustomMenuItem miInsertRow = new CustomMenuItem();
            miInsertRow.Header = "Insert Row";
            miInsertRow.Click += miInsertRow_Click;
            ContextMenu bodyMenu = new ContextMenu();
            bodyMenu.Items.Add(miDelete);
            bodyMenu.Items.Add(miInsertRow);
            dgBody.ContextMenu = bodyMenu;

            dgtmpProduct = new EntryDataGridTemplateColumn();
            // Product cell template: each row's ProductComboBox gets five handlers (Loaded,
            // PreviewTextInput, KeyDown, SelectionChanged, PreviewKeyDown). Loaded fires per
            // generated cell element, so per-row setup belongs in comboProduct_Loaded.
            FrameworkElementFactory productFactory = new FrameworkElementFactory(typeof(ProductComboBox));
            productFactory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(comboProduct_Loaded));
            productFactory.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(comboProduct_PreviewTextInput));
            productFactory.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(comboProduct_KeyDown));
            // SelectionChanged is registered through the Selector routed event, so it is caught on
            // the ProductComboBox the template creates for each row.
            productFactory.AddHandler(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent, new SelectionChangedEventHandler(comboProduct_SelectionChanged));
            productFactory.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(comboProduct_PreviewKeyDown));
            dgtmpProduct.CellTemplate = new DataTemplate { VisualTree = productFactory };

            dgtcImage = new EntryDataGridTemplateColumn();
            dgtcCode = new EntryDataGridReadOnlyTextColumn();
            dgtcDescription = new EntryDataGridReadOnlyTextColumn();
            dgtcBalance = new EntryDataGridReadOnlyQtyColumn();
            dgtcGroup = new EntryDataGridReadOnlyTextColumn();
            dgtcBrand = new EntryDataGridReadOnlyTextColumn();
            dgtcCategory = new EntryDataGridReadOnlyTextColumn();
            dgtcSubCategory = new EntryDataGridReadOnlyTextColumn();

            dgtcIsPWO = new EntryDataGridTemplateColumn();
            // Each row gets a check box whose Checked and Unchecked events go to separate
            // handlers, so both states must be handled when changing this column.
            FrameworkElementFactory isPWOFactory = new FrameworkElementFactory(typeof(CheckBox));
            isPWOFactory.AddHandler(CheckBox.CheckedEvent, new RoutedEventHandler(chbxIsPWO_Checked));
            isPWOFactory.AddHandler(CheckBox.UncheckedEvent, new RoutedEventHandler(chbxIsPWO_Unchecked));
            dgtcIsPWO.CellTemplate = new DataTemplate { VisualTree = isPWOFactory };

            dgtmpColor = new EntryDataGridTemplateColumn();
            // Color and size set cells reuse ProductComboBox but wire only Loaded; no input or
            // selection handlers are attached to them here.
            FrameworkElementFactory colorFactory = new FrameworkElementFactory(typeof(ProductComboBox));
            colorFactory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(comboColor_Loaded));
            dgtmpColor.CellTemplate = new DataTemplate { VisualTree = colorFactory };

            dgtmpSizeSet = new EntryDataGridTemplateColumn();
            FrameworkElementFactory sizeSetFactory = new FrameworkElementFactory(typeof(ProductComboBox));
            sizeSetFactory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(comboSizeSet_Loaded));
            dgtmpSizeSet.CellTemplate = new DataTemplate { VisualTree = sizeSetFactory };

            dgUnit = new EntryDataGridTemplateColumn();
            // The unit cell is a plain ComboBox, not ProductComboBox, set up only through
            // dgComboUnit_Loaded.
            FrameworkElementFactory unitFactory = new FrameworkElementFactory(typeof(ComboBox));
            unitFactory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(dgComboUnit_Loaded));
            dgUnit.CellTemplate = new DataTemplate { VisualTree = unitFactory };

            dgtcBaseUnit = new EntryDataGridReadOnlyTextColumn();
            dgtcCF = new EntryDataGridReadOnlyQtyColumn();
            dgtcPendingOrderVNo = new EntryDataGridReadOnlyTextColumn();
            dgtcPendingOrderDate = new EntryDataGridReadOnlyTextColumn();
            dgtcPendingQty = new EntryDataGridReadOnlyQtyColumn();
            dgtcPendingBalanceQty = new EntryDataGridReadOnlyQtyColumn();
            dgtcPendingPacks = new EntryDataGridReadOnlyQtyColumn();
            dgtcPendingBalancePacks = new EntryDataGridReadOnlyQtyColumn();
            dgtcNoofPacks = new EntryDataGridQtyColumn();
            dgtcQty = new EntryDataGridQtyColumn();

            dgtmpSWQ = new EntryDataGridTemplateColumn();
            // Each row's cell is a button with its own Click and Loaded handlers.
            FrameworkElementFactory swqFactory = new FrameworkElementFactory(typeof(CustomButton));
            swqFactory.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(btnSWQ_Click));
            swqFactory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(btnSWQ_Loaded));
            dgtmpSWQ.CellTemplate = new DataTemplate { VisualTree = swqFactory };

            dgtcQtyInBase = new EntryDataGridReadOnlyQtyColumn();
            dgtcRate = new EntryDataGridRateColumn();
            dgtcGross = new EntryDataGridReadOnlyAmountColumn();
            dgtcVATRate = new EntryDataGridReadOnlyRateColumn();
            dgtcVAT = new EntryDataGridReadOnlyAmountColumn();
            dgtcNet = new EntryDataGridReadOnlyAmountColumn();
            // The executive column is a combo column type rather than a template, so no per-cell
            // handlers are attached here.
            dgComboExecutive = new EntryDataGridComboBoxColumn();
            dgtcLineInfo = new EntryDataGridReadOnlyTextColumn();
            dgtcNarration1 = new EntryDataGridTextColumn();

            // Add order fixes each column's index (Product 0, Qty 22, Net 29, Narration1 32);
            // BuildFooterGrid adds its columns in the same order.
            dgBody.Columns.Add(dgtmpProduct);
            dgBody.Columns.Add(dgtcImage);
            dgBody.Columns.Add(dgtcCode);
            dgBody.Columns.Add(dgtcDescription);
            dgBody.Columns.Add(dgtcBalance);
            dgBody.Columns.Add(dgtcGroup);
            dgBody.Columns.Add(dgtcBrand);
            dgBody.Columns.Add(dgtcCategory);
            dgBody.Columns.Add(dgtcSubCategory);
            dgBody.Columns.Add(dgtcIsPWO);
            dgBody.Columns.Add(dgtmpColor);
            dgBody.Columns.Add(dgtmpSizeSet);
            dgBody.Columns.Add(dgUnit);
            dgBody.Columns.Add(dgtcBaseUnit);
            dgBody.Columns.Add(dgtcCF);
            dgBody.Columns.Add(dgtcPendingOrderVNo);
            dgBody.Columns.Add(dgtcPendingOrderDate);
            dgBody.Columns.Add(dgtcPendingQty);
            dgBody.Columns.Add(dgtcPendingBalanceQty);
            dgBody.Columns.Add(dgtcPendingPacks);
            dgBody.Columns.Add(dgtcPendingBalancePacks);
            dgBody.Columns.Add(dgtcNoofPacks);
            dgBody.Columns.Add(dgtcQty);
            dgBody.Columns.Add(dgtmpSWQ);
            dgBody.Columns.Add(dgtcQtyInBase);
            dgBody.Columns.Add(dgtcRate);
            dgBody.Columns.Add(dgtcGross);
            dgBody.Columns.Add(dgtcVATRate);
            dgBody.Columns.Add(dgtcVAT);
            dgBody.Columns.Add(dgtcNet);
            dgBody.Columns.Add(dgComboExecutive);
            dgBody.Columns.Add(dgtcLineInfo);
            dgBody.Columns.Add(dgtcNarration1);
        }

        /// <summary>
        /// Builds the footer grid with one column per body column at the same index; the two lists
        /// must stay in step when a column is added, removed or reordered.
        /// </summary>
        private void BuildFooterGrid()
        {
            dgFooter = new EntryFooterDataGrid();

            // Footer cells under non-numeric body columns are plain text columns; from
            // dgtcFtrPendingPacks on, most quantity, rate and amount columns use the matching
            // numeric column types.
            dgtmpFtrProduct = new EntryDataGridTextColumn();
            dgtcFtrImage = new EntryDataGridTextColumn();
            dgtcFtrCode = new EntryDataGridTextColumn();
            dgtcFtrDescription = new EntryDataGridTextColumn();
            dgtcFtrBalance = new EntryDataGridTextColumn();
            dgtcFtrGroup = new EntryDataGridTextColumn();
            dgtcFtrBrand = new EntryDataGridTextColumn();
            dgtcFtrCategory = new EntryDataGridTextColumn();
            dgtcFtrSubCategory = new EntryDataGridTextColumn();
            dgtcFtrIsPWO = new EntryDataGridTextColumn();
            dgtcFtrColor = new EntryDataGridTextColumn();
            dgtcFtrSizeSet = new EntryDataGridTextColumn();
            dgtmpFtrUnit = new EntryDataGridTextColumn();
            dgtcFtrBaseUnit = new EntryDataGridTextColumn();
            dgtcFtrCF = new EntryDataGridTextColumn();
            dgtcFtrPendingOrderVNo = new EntryDataGridTextColumn();
            dgtcFtrPendingOrderDate = new EntryDataGridTextColumn();
            dgtcFtrPendingQty = new EntryDataGridTextColumn();
            dgtcFtrPendingBalanceQty = new EntryDataGridTextColumn();
            dgtcFtrPendingPacks = new EntryDataGridQtyColumn();
            dgtcFtrPendingBalancePacks = new EntryDataGridQtyColumn();
            dgtcFtrNoofPacks = new EntryDataGridQtyColumn();
            dgtcFtrQty = new EntryDataGridQtyColumn();
            dgtcFtrSWQ = new EntryDataGridRateColumn();
            dgtcFtrQtyInBase = new EntryDataGridQtyColumn();
            dgtcFtrRate = new EntryDataGridRateColumn();
            dgtcFtrGross = new EntryDataGridAmountColumn();
            dgtcFtrVATRate = new EntryDataGridTextColumn();
            dgtcFtrVAT = new EntryDataGridAmountColumn();
            dgtcFtrNet = new EntryDataGridAmountColumn();
            dgComboFtrExecutive = new EntryDataGridTextColumn();
            dgtcFtrLineInfo = new EntryDataGridTextColumn();
            dgtcFtrNarration1 = new EntryDataGridTextColumn();

            dgFooter.Columns.Add(dgtmpFtrProduct);
            dgFooter.Columns.Add(dgtcFtrImage);
            dgFooter.Columns.Add(dgtcFtrCode);
            dgFooter.Columns.Add(dgtcFtrDescription);
            dgFooter.Columns.Add(dgtcFtrBalance);
            dgFooter.Columns.Add(dgtcFtrGroup);
            dgFooter.Columns.Add(dgtcFtrBrand);
            dgFooter.Columns.Add(dgtcFtrCategory);
            dgFooter.Columns.Add(dgtcFtrSubCategory);
            dgFooter.Columns.Add(dgtcFtrIsPWO);
            dgFooter.Columns.Add(dgtcFtrColor);
            dgFooter.Columns.Add(dgtcFtrSizeSet);
            dgFooter.Columns.Add(dgtmpFtrUnit);
            dgFooter.Columns.Add(dgtcFtrBaseUnit);
            dgFooter.Columns.Add(dgtcFtrCF);
            dgFooter.Columns.Add(dgtcFtrPendingOrderVNo);
            dgFooter.Columns.Add(dgtcFtrPendingOrderDate);
            dgFooter.Columns.Add(dgtcFtrPendingQty);
            dgFooter.Columns.Add(dgtcFtrPendingBalanceQty);
            dgFooter.Columns.Add(dgtcFtrPendingPacks);
            dgFooter.Columns.Add(dgtcFtrPendingBalancePacks);
            dgFooter.Columns.Add(dgtcFtrNoofPacks);
            dgFooter.Columns.Add(dgtcFtrQty);
            dgFooter.Columns.Add(dgtcFtrSWQ);
            dgFooter.Columns.Add(dgtcFtrQtyInBase);
            dgFooter.Columns.Add(dgtcFtrRate);
            dgFooter.Columns.Add(dgtcFtrGross);
            dgFooter.Columns.Add(dgtcFtrVATRate);
            dgFooter.Columns.Add(dgtcFtrVAT);
            dgFooter.Columns.Add(dgtcFtrNet);
            dgFooter.Columns.Add(dgComboFtrExecutive);
            dgFooter.Columns.Add(dgtcFtrLineInfo);
            dgFooter.Columns.Add(dgtcFtrNarration1);
        }

        /// <summary>
        /// Fills panel with the label first and then each editor in argument order, then appends
        /// panel to wpHeader. With no editors the panel holds only the label. Each panel may be
        /// passed only once, since a WPF element that already has a parent cannot be added to
        /// another.
        /// </summary>
        private void AddHeaderField(HorizontalStackPanel panel, CustomLabel label, params UIElement[] editors)
        {
            panel.Children.Add(label);
            foreach (UIElement editor in editors)
            {
                panel.Children.Add(editor);
            }
            wpHeader.Children.Add(panel);
        }

        /// <summary>
        /// Attaches dpDate_KeyDown for key-down on the given element, so that one handler serves
        /// every hooked header control and has to tell them apart by sender. Because it is
        /// registered without handledEventsToo, it does not run when an earlier handler has already
        /// marked the event handled.
        /// </summary>
        private void HookKeyDown(UIElement element)
        {
            element.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
        }

        #endregion Layout
    }
}
