/*
 * Builds the whole jewellery purchase-returns entry screen in code and keeps each element it
 * creates in an internal field, so the rest of the partial class can reach it. InitializeComponent
 * makes a four-row root grid and fills it in order: a toolbar strip, a header area, a scrollable
 * line-item grid with a totals footer, and a strip of labels. It attaches event handlers as each
 * control is created. The Add and AddColumn helpers put an element into its parent and return it
 * typed, so creating, placing and storing an element takes one statement. The fields stay null
 * until InitializeComponent has run.
 */
#region using
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
//--------------------
using TalleTor;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
#endregion


namespace RalbeFen
{
    public partial class JewelleryPurchaseReturnsUC : UserControl, ITransaction
    {
        #region Layout elements
        /// <summary>
        /// Root of the tree and the control's Content. It has four rows: toolbar (auto), header
        /// (hrd, auto), body (brd, star) and the label strip (auto).
        /// </summary>
        internal CustomGrid mainGridPanel;
        /// <summary>
        /// Row 1 of mainGridPanel, holding headerGrid. Because it is sized to its content, the
        /// header takes all the height its group boxes need before the body gets any.
        /// </summary>
        internal RowDefinition hrd;
        /// <summary>
        /// Row 2 of mainGridPanel, holding svDataGrid. With a star height it takes the height left
        /// over after the three auto rows, so the line-item area grows and shrinks with the window.
        /// Only this row and hrd are kept in fields; the other two rows can be reached only by
        /// index through RowDefinitions.
        /// </summary>
        internal RowDefinition brd;
        /// <summary>
        /// Row 0 strip. The charges/deductions, pay and bills-adjustment buttons and both check
        /// boxes are placed here, not in the header panels that carry their labels.
        /// </summary>
        internal WrapPanel wpVoucherDisplay;
        internal Label lblEmpty;
        internal CustomButton btnChargesDeductions;
        internal CustomButton btnPay;
        internal CustomButton btnBillsAdjustment;
        /// <summary>
        /// Unlike chbxImport, which has both Checked and Unchecked wired, this box gets no handler
        /// in InitializeComponent.
        /// </summary>
        internal CheckBox chbxInclusive;
        internal CheckBox chbxImport;
        internal CustomButton btnGSF;
        internal CustomButton btnBrowse;
        /// <summary>
        /// Has two columns (star, auto) and two auto rows. gbPurchase at row 0, column 0 takes the
        /// spare width; gbSummary at row 0, column 1 is sized to its content; gbSerialNo fills row
        /// 1 across both columns.
        /// </summary>
        internal CustomGrid headerGrid;
        internal CustomGroupBox gbPurchase;
        internal CustomScrollViewer svHeader;
        /// <summary>
        /// Each field sits in its own HorizontalStackPanel, added in the order written in
        /// InitializeComponent. That order is the on-screen order of the header, so moving a block
        /// of code moves the field on screen.
        /// </summary>
        internal VerticalWrapPanel wpHeader;
        internal HorizontalStackPanel spDate;
        internal CustomLabel lblDate;
        internal HeaderDatePicker dpDate;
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
        internal DecimalTextBox txtExchangeRate;
        internal HorizontalStackPanel spLocation;
        internal CustomLabel lblLocation;
        internal CustomComboBox comboLocation;
        internal HorizontalStackPanel spStorageBin;
        internal CustomLabel lblStorageBin;
        internal CustomComboBox comboStorageBin;
        internal HorizontalStackPanel spAgainstInvNo;
        internal CustomLabel lblAgainstInvNo;
        internal CustomCheckBox cbAgainstInvNo;
        internal HorizontalStackPanel spInvNo;
        internal CustomLabel lblInvNo;
        internal TextBoxInStakePanel txtInvNo;
        internal CustomButton btnInvFill;
        internal HorizontalStackPanel spPartyAlias;
        internal CustomLabel lblPartyAlias;
        /// <summary>
        /// Gets PreviewTextInput and PreviewKeyDown only. comboParty and comboContraAccount also
        /// get PreviewKeyUp.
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
        internal CustomButton btnPendingMaterialReturns;
        internal HorizontalStackPanel spContraAccount;
        internal CustomLabel lblContraAccount;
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
        /// The only header combo box with a SelectionChanged handler; the others are wired for
        /// keyboard events or not at all.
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
        /// spChargesDeductions, spPay, spBillsAdjustment, spInclusive and spImport each hold only a
        /// label. Their buttons and check boxes are added to wpVoucherDisplay in row 0. Putting a
        /// control next to its label means moving its Add call, not just its field.
        /// </summary>
        internal HorizontalStackPanel spChargesDeductions;
        internal CustomLabel lblChargesDeductions;
        internal HorizontalStackPanel spPay;
        internal CustomLabel lblPay;
        internal HorizontalStackPanel spBillsAdjustment;
        internal CustomLabel lblBillsAdjustment;
        internal HorizontalStackPanel spInclusive;
        internal CustomLabel lblInclusive;
        internal HorizontalStackPanel spImport;
        internal CustomLabel lblImport;
        /// <summary>
        /// Sits beside gbPurchase in the auto-width column, so its widest summary row sets its
        /// width and the header field list gets the rest. gbSummary, svSummarySalesTransaction and
        /// wpSummary are chained through Content, because a group box and a scroll viewer are not
        /// panels and cannot go through Add.
        /// </summary>
        internal CustomGroupBox gbSummary;
        internal CustomScrollViewer svSummarySalesTransaction;
        internal VerticalWrapPanel wpSummary;
        internal HorizontalStackPanel spCharges;
        internal CustomLabel lblCharges;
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
        internal CustomGroupBox gbSerialNo;
        internal CustomScrollViewer svheaderSerialNo;
        internal VerticalWrapPanel wpSerialNo;
        internal HorizontalStackPanel spSerialNo;
        internal CustomLabel lblSerialNo;
        /// <summary>
        /// Its key handler is attached with AddHandler(Keyboard.KeyDownEvent, ...) instead of
        /// KeyDown +=. In WPF this two-argument overload, like +=, fires only for key presses not
        /// already marked handled.
        /// </summary>
        internal CustomTextBox txtSerialNo;
        internal HorizontalStackPanel spOR;
        internal CustomLabel lblor;
        internal HorizontalStackPanel spWSProduct;
        internal CustomLabel lblWSProduct;
        /// <summary>
        /// Gets both the tunnelling PreviewKeyDown and the bubbling KeyDown handler, the latter
        /// through AddHandler. WPF runs PreviewKeyDown first; if that handler marks the event
        /// handled, comboWSProduct_KeyDown is not called for that key.
        /// </summary>
        internal CustomComboBox comboWSProduct;
        internal HorizontalStackPanel spAdd;
        internal CustomLabel lblAdd;
        internal CustomButton btnAdd;
        /// <summary>
        /// Wraps bodyGrid, with dgBody in star row 0 and dgFooter in auto row 1. The footer
        /// therefore sits right under the body grid, and both scroll inside the same viewer.
        /// </summary>
        internal CustomScrollViewer svDataGrid;
        internal CustomGrid bodyGrid;
        /// <summary>
        /// Gets 72 columns, added in the order listed, and that order is their display order.
        /// dgFooter gets 72 columns in the same order, so the n-th footer column pairs by position
        /// with the n-th body column. Adding, removing or moving a body column needs the same
        /// change in the footer list to keep the pairs matched.
        /// </summary>
        internal EntryDataGrid dgBody;
        internal EntryDataGridTemplateColumn dgtmpProductAlias;
        internal EntryDataGridTemplateColumn dgtmpProduct;
        internal EntryDataGridTemplateColumn dgtcImage;
        internal EntryDataGridReadOnlyTextColumn dgtcCode;
        internal EntryDataGridReadOnlyTextColumn dgtcDescription;
        internal EntryDataGridReadOnlyTextColumn dgtcHSN;
        internal EntryDataGridReadOnlyQtyColumn dgtcBalance;
        internal EntryDataGridReadOnlyTextColumn dgtcGroup;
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
        internal EntryDataGridQtyColumn dgtcQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
        internal EntryDataGridTextColumn dgtcNarration4;
        internal EntryDataGridCheckBoxColumn dgckbIsUnique;
        internal EntryDataGridTemplateColumn dgtmpRMA;
        internal EntryDataGridQtyColumn dgtcWeight;
        internal EntryDataGridReadOnlyQtyColumn dgtcGrossWeight;
        internal EntryDataGridQtyColumn dgtcGivenPercentage;
        internal EntryDataGridReadOnlyQtyColumn dgtcActualWeight;
        internal EntryDataGridAmountColumn dgtcGold;
        internal EntryDataGridReadOnlyAmountColumn dgtcGoldAmount;
        internal EntryDataGridDependencyPercentageColumn dgtcWastagePercentage;
        internal EntryDataGridQtyColumn dgtcWastageGrams;
        internal EntryDataGridReadOnlyAmountColumn dgtcWastageAmount;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalWastageAmount;
        internal EntryDataGridAmountColumn dgtcMakingCharges;
        internal EntryDataGridTemplateColumn dgtcStoneDetails;
        internal EntryDataGridQtyColumn dgtcStoneCarat;
        internal EntryDataGridReadOnlyQtyColumn dgtcStoneCF;
        internal EntryDataGridQtyColumn dgtcStoneWeight;
        internal EntryDataGridAmountColumn dgtcStoneCharges;
        internal EntryDataGridReadOnlyQtyColumn dgtcTotalProductWeight;
        internal EntryDataGridReadOnlyQtyColumn dgtcTotalWeight;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalAmount;
        internal EntryDataGridReadOnlyAmountColumn dgtcSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcST;
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT;
        internal EntryDataGridReadOnlyAmountColumn dgtcVATInCC;
        internal EntryDataGridReadOnlyRateColumn dgtcCSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcCST;
        internal EntryDataGridReadOnlyAmountColumn dgtcNet;
        internal EntryDataGridReadOnlyAmountColumn dgtcNetInCC;
        internal EntryDataGridComboBoxColumn dgComboExecutive;
        internal EntryDataGridTextColumn dgtcLineInfo;
        internal EntryDataGridTextColumn dgtcNarration1;
        internal EntryDataGridTextColumn dgtcNarration5;
        /// <summary>
        /// Uses plain text columns where the body has template, combo-box, check-box or read-only
        /// text columns. It uses qty, amount or rate columns at most positions where the body holds
        /// numbers, so those positions carry a typed footer column.
        /// </summary>
        internal EntryFooterDataGrid dgFooter;
        internal EntryDataGridTextColumn dgtcFtrProductAlias;
        internal EntryDataGridTextColumn dgtmpFtrProduct;
        internal EntryDataGridTextColumn dgtcFtrImage;
        internal EntryDataGridTextColumn dgtcFtrCode;
        internal EntryDataGridTextColumn dgtcFtrDescription;
        internal EntryDataGridTextColumn dgtcFtrHSN;
        internal EntryDataGridTextColumn dgtcFtrBalance;
        internal EntryDataGridTextColumn dgtcFtrGroup;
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
        internal EntryDataGridQtyColumn dgtcFtrQty;
        internal EntryDataGridQtyColumn dgtcFtrQtyInBase;
        internal EntryDataGridTextColumn dgtcFtrNarration4;
        internal EntryDataGridTextColumn dgtcFtrIsUnique;
        internal EntryDataGridTextColumn dgtmpFtrRMA;
        internal EntryDataGridQtyColumn dgtcFtrWeight;
        internal EntryDataGridQtyColumn dgtcFtrGrossWeight;
        internal EntryDataGridQtyColumn dgtcFtrGivenPercentage;
        internal EntryDataGridQtyColumn dgtcFtrActualWeight;
        internal EntryDataGridAmountColumn dgtcFtrGold;
        internal EntryDataGridAmountColumn dgtcFtrGoldAmount;
        internal EntryDataGridAmountColumn dgtcFtrWastagePercentage;
        internal EntryDataGridQtyColumn dgtcFtrWastageGrams;
        internal EntryDataGridAmountColumn dgtcFtrWastageAmount;
        internal EntryDataGridAmountColumn dgtcFtrTotalWastageAmount;
        internal EntryDataGridAmountColumn dgtcFtrMakingCharges;
        internal EntryDataGridTextColumn dgtcFtrStoneDetails;
        internal EntryDataGridQtyColumn dgtcFtrStoneCarat;
        internal EntryDataGridQtyColumn dgtcFtrStoneCF;
        internal EntryDataGridQtyColumn dgtcFtrStoneWeight;
        internal EntryDataGridAmountColumn dgtcFtrStoneCharge;
        internal EntryDataGridQtyColumn dgtcFtrTotalProductWeight;
        internal EntryDataGridQtyColumn dgtcFtrTotalWeight;
        internal EntryDataGridAmountColumn dgtcFtrTotalAmount;
        internal EntryDataGridRateColumn dgtcFtrSTRate;
        internal EntryDataGridAmountColumn dgtcFtrST;
        internal EntryDataGridRateColumn dgtcFtrVATRate;
        internal EntryDataGridAmountColumn dgtcFtrVAT;
        internal EntryDataGridAmountColumn dgtcFtrVATInCC;
        internal EntryDataGridRateColumn dgtcFtrCSTRate;
        internal EntryDataGridAmountColumn dgtcFtrCST;
        internal EntryDataGridAmountColumn dgtcFtrNet;
        internal EntryDataGridAmountColumn dgtcFtrNetInCC;
        internal EntryDataGridTextColumn dgtmpFtrExecutive;
        internal EntryDataGridTextColumn dgtcFtrLineInfo;
        internal EntryDataGridTextColumn dgtcFtrNarration1;
        internal EntryDataGridTextColumn dgtcFtrNarration5;
        /// <summary>
        /// Row 3 of mainGridPanel. Its labels are created with no content, and InitializeComponent
        /// sets no text or visibility on them.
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
        internal Label starGivenPercentage;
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
        #endregion

        #region Layout
        /// <summary>
        /// Appends child to host.Children and returns the same instance typed as T. One line can
        /// then create, place and store an element. host must be a Panel; GroupBox and ScrollViewer
        /// hosts take their single child through Content instead.
        /// </summary>
        private static T Add<T>(Panel host, T child) where T : UIElement
        {
            // Children show in the order they are appended, so in the WrapPanel and
            // VerticalWrapPanel hosts the call order is the layout order. WPF throws if child
            // already has a visual parent, so each element can go through here once.
            host.Children.Add(child);
            return child;
        }

        /// <summary>
        /// Does the same for grid columns: appends to grid.Columns and returns the column typed as
        /// T. A DataGridColumn can belong to only one DataGrid, so dgBody and dgFooter each need
        /// their own new column objects.
        /// </summary>
        private static T AddColumn<T>(DataGrid grid, T column) where T : DataGridColumn
        {
            grid.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// Builds the tree top to bottom: root grid and Content first, then the toolbar row, the
        /// header (purchase fields, summary, serial-number entry), the body grid with its footer,
        /// and the label strip. Grid.SetRow, SetColumn or SetColumnSpan follows each Add into a
        /// grid; an element left without them would land in row 0, column 0. No text, headers,
        /// bindings or item sources are set here. Calling this again builds a fresh tree, replaces
        /// Content and points the fields at the new controls.
        /// </summary>
        public void InitializeComponent()
        {
            mainGridPanel = new CustomGrid();
            mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            hrd = new RowDefinition { Height = GridLength.Auto };
            mainGridPanel.RowDefinitions.Add(hrd);
            brd = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
            mainGridPanel.RowDefinitions.Add(brd);
            mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Content = mainGridPanel;

            // Voucher display and toolbar buttons
            wpVoucherDisplay = Add(mainGridPanel, new WrapPanel());
            Grid.SetRow(wpVoucherDisplay, 0);
            lblEmpty = Add(wpVoucherDisplay, new Label());
            btnChargesDeductions = Add(wpVoucherDisplay, new CustomButton());
            btnChargesDeductions.Click += btnChargesDeductions_Click;
            btnPay = Add(wpVoucherDisplay, new CustomButton());
            btnPay.Click += btnPay_Click;
            btnBillsAdjustment = Add(wpVoucherDisplay, new CustomButton());
            btnBillsAdjustment.Click += btnBillsAdjustment_Click;
            chbxInclusive = Add(wpVoucherDisplay, new CheckBox());
            chbxImport = Add(wpVoucherDisplay, new CheckBox());
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF = Add(wpVoucherDisplay, new CustomButton());
            btnGSF.Click += btnGSF_Click;
            btnBrowse = Add(wpVoucherDisplay, new CustomButton());
            btnBrowse.Click += btnBrowse_Click;

            // Header
            headerGrid = Add(mainGridPanel, new CustomGrid());
            Grid.SetRow(headerGrid, 1);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            gbPurchase = Add(headerGrid, new CustomGroupBox());
            Grid.SetRow(gbPurchase, 0);
            Grid.SetColumn(gbPurchase, 0);
            svHeader = new CustomScrollViewer();
            gbPurchase.Content = svHeader;
            wpHeader = new VerticalWrapPanel();
            svHeader.Content = wpHeader;

            spDate = Add(wpHeader, new HorizontalStackPanel());
            lblDate = Add(spDate, new CustomLabel());
            dpDate = Add(spDate, new HeaderDatePicker());

            spBranch = Add(wpHeader, new HorizontalStackPanel());
            lblBranch = Add(spBranch, new CustomLabel());
            comboBranch = Add(spBranch, new CustomComboBox());
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;

            spCurrency = Add(wpHeader, new HorizontalStackPanel());
            lblCurrency = Add(spCurrency, new CustomLabel());
            comboCurrency = Add(spCurrency, new CustomComboBox());

            spExchangeRateType = Add(wpHeader, new HorizontalStackPanel());
            lblExchangeRateType = Add(spExchangeRateType, new CustomLabel());
            comboExchangeRateType = Add(spExchangeRateType, new CustomComboBox());

            spExchangeRate = Add(wpHeader, new HorizontalStackPanel());
            lblExchangeRate = Add(spExchangeRate, new CustomLabel());
            txtExchangeRate = Add(spExchangeRate, new DecimalTextBox());

            spLocation = Add(wpHeader, new HorizontalStackPanel());
            lblLocation = Add(spLocation, new CustomLabel());
            comboLocation = Add(spLocation, new CustomComboBox());

            spStorageBin = Add(wpHeader, new HorizontalStackPanel());
            lblStorageBin = Add(spStorageBin, new CustomLabel());
            comboStorageBin = Add(spStorageBin, new CustomComboBox());

            spAgainstInvNo = Add(wpHeader, new HorizontalStackPanel());
            lblAgainstInvNo = Add(spAgainstInvNo, new CustomLabel());
            cbAgainstInvNo = Add(spAgainstInvNo, new CustomCheckBox());
            cbAgainstInvNo.Checked += cbAgainstInvNo_Checked;
            cbAgainstInvNo.Unchecked += cbAgainstInvNo_Unchecked;

            spInvNo = Add(wpHeader, new HorizontalStackPanel());
            lblInvNo = Add(spInvNo, new CustomLabel());
            txtInvNo = Add(spInvNo, new TextBoxInStakePanel());
            btnInvFill = Add(spInvNo, new CustomButton());
            btnInvFill.Click += btnInvFill_Click;

            spPartyAlias = Add(wpHeader, new HorizontalStackPanel());
            lblPartyAlias = Add(spPartyAlias, new CustomLabel());
            comboPartyAlias = Add(spPartyAlias, new CustomPartyComboBox());
            comboPartyAlias.PreviewTextInput += comboPartyAlias_PreviewTextInput;
            comboPartyAlias.PreviewKeyDown += comboPartyAlias_PreviewKeyDown;

            spParty = Add(wpHeader, new HorizontalStackPanel());
            lblParty = Add(spParty, new CustomLabel());
            comboParty = Add(spParty, new CustomPartyComboBox());
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;

            spGroup = Add(wpHeader, new HorizontalStackPanel());
            lblGroup = Add(spGroup, new CustomLabel());
            txtGroup = Add(spGroup, new CustomTextBox());

            spDescription = Add(wpHeader, new HorizontalStackPanel());
            lblDescription = Add(spDescription, new CustomLabel());
            txtDescription = Add(spDescription, new CustomTextBox());

            spCreditLimit = Add(wpHeader, new HorizontalStackPanel());
            lblCreditLimit = Add(spCreditLimit, new CustomLabel());
            txtCreditLimit = Add(spCreditLimit, new CustomTextBox());

            spCreditDays = Add(wpHeader, new HorizontalStackPanel());
            lblCreditDays = Add(spCreditDays, new CustomLabel());
            txtCreditDays = Add(spCreditDays, new CustomTextBox());

            spLeadDays = Add(wpHeader, new HorizontalStackPanel());
            lblLeadDays = Add(spLeadDays, new CustomLabel());
            txtLeadDays = Add(spLeadDays, new CustomTextBox());

            spPartyBalance = Add(wpHeader, new HorizontalStackPanel());
            lblPartyBalance = Add(spPartyBalance, new CustomLabel());
            txtPartyBalance = Add(spPartyBalance, new CustomTextBox());

            spDueDate = Add(wpHeader, new HorizontalStackPanel());
            lblDueDate = Add(spDueDate, new CustomLabel());
            dpDueDate = Add(spDueDate, new TransDatePicker());

            spPendingMaterialReturns = Add(wpHeader, new HorizontalStackPanel());
            lblPendingMaterialReturns = Add(spPendingMaterialReturns, new CustomLabel());
            btnPendingMaterialReturns = Add(spPendingMaterialReturns, new CustomButton());
            btnPendingMaterialReturns.Click += btnPendingMaterialReturns_Click;

            spContraAccount = Add(wpHeader, new HorizontalStackPanel());
            lblContraAccount = Add(spContraAccount, new CustomLabel());
            comboContraAccount = Add(spContraAccount, new CustomComboBox());
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            comboContraAccount.PreviewKeyUp += comboContraAccount_PreviewKeyUp;

            spTaxClass = Add(wpHeader, new HorizontalStackPanel());
            lblTaxClass = Add(spTaxClass, new CustomLabel());
            comboTaxClass = Add(spTaxClass, new CustomComboBox());

            spPriceList = Add(wpHeader, new HorizontalStackPanel());
            lblPriceList = Add(spPriceList, new CustomLabel());
            comboPriceList = Add(spPriceList, new CustomComboBox());

            spAgent = Add(wpHeader, new HorizontalStackPanel());
            lblAgent = Add(spAgent, new CustomLabel());
            comboAgent = Add(spAgent, new CustomComboBox());

            spTransporter = Add(wpHeader, new HorizontalStackPanel());
            lblTransporter = Add(spTransporter, new CustomLabel());
            comboTransporter = Add(spTransporter, new CustomComboBox());

            spVoucherType = Add(wpHeader, new HorizontalStackPanel());
            lblVoucherType = Add(spVoucherType, new CustomLabel());
            comboVoucherType = Add(spVoucherType, new CustomComboBox());

            spExecutive = Add(wpHeader, new HorizontalStackPanel());
            lblExecutive = Add(spExecutive, new CustomLabel());
            comboExecutive = Add(spExecutive, new CustomComboBox());
            comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;

            spCostCentre = Add(wpHeader, new HorizontalStackPanel());
            lblCostCentre = Add(spCostCentre, new CustomLabel());
            comboCostCentre = Add(spCostCentre, new CustomComboBox());

            spCopyVNo = Add(wpHeader, new HorizontalStackPanel());
            lblCopyVNo = Add(spCopyVNo, new CustomLabel());
            txtCopyVNo = Add(spCopyVNo, new TextBoxInStakePanel());
            btnCopyFill = Add(spCopyVNo, new CustomButton());
            btnCopyFill.Click += btnCopyFill_Click;

            spRefBillNo = Add(wpHeader, new HorizontalStackPanel());
            lblRefBillNo = Add(spRefBillNo, new CustomLabel());
            txtRefBillNo = Add(spRefBillNo, new CustomTextBox());

            spRefBillDate = Add(wpHeader, new HorizontalStackPanel());
            lblRefBillDate = Add(spRefBillDate, new CustomLabel());
            dpRefBillDate = Add(spRefBillDate, new TransDatePicker());

            spLRNo = Add(wpHeader, new HorizontalStackPanel());
            lblLRNo = Add(spLRNo, new CustomLabel());
            txtLRNo = Add(spLRNo, new CustomTextBox());

            spLRDate = Add(wpHeader, new HorizontalStackPanel());
            lblLRDate = Add(spLRDate, new CustomLabel());
            dpLRDate = Add(spLRDate, new TransDatePicker());

            spBroker = Add(wpHeader, new HorizontalStackPanel());
            lblBroker = Add(spBroker, new CustomLabel());
            txtBroker = Add(spBroker, new CustomTextBox());

            spWaybill = Add(wpHeader, new HorizontalStackPanel());
            lblWaybill = Add(spWaybill, new CustomLabel());
            txtWaybill = Add(spWaybill, new CustomTextBox());

            spVehicle = Add(wpHeader, new HorizontalStackPanel());
            lblVehicle = Add(spVehicle, new CustomLabel());
            txtVehicle = Add(spVehicle, new CustomTextBox());

            spDriver = Add(wpHeader, new HorizontalStackPanel());
            lblDriver = Add(spDriver, new CustomLabel());
            txtDriver = Add(spDriver, new CustomTextBox());

            spRemarks = Add(wpHeader, new HorizontalStackPanel());
            lblRemarks = Add(spRemarks, new CustomLabel());
            txtRemarks = Add(spRemarks, new CustomTextBox());

            spChargesDeductions = Add(wpHeader, new HorizontalStackPanel());
            lblChargesDeductions = Add(spChargesDeductions, new CustomLabel());

            spPay = Add(wpHeader, new HorizontalStackPanel());
            lblPay = Add(spPay, new CustomLabel());

            spBillsAdjustment = Add(wpHeader, new HorizontalStackPanel());
            lblBillsAdjustment = Add(spBillsAdjustment, new CustomLabel());

            spInclusive = Add(wpHeader, new HorizontalStackPanel());
            lblInclusive = Add(spInclusive, new CustomLabel());

            spImport = Add(wpHeader, new HorizontalStackPanel());
            lblImport = Add(spImport, new CustomLabel());

            // Summary
            gbSummary = Add(headerGrid, new CustomGroupBox());
            Grid.SetRow(gbSummary, 0);
            Grid.SetColumn(gbSummary, 1);
            svSummarySalesTransaction = new CustomScrollViewer();
            gbSummary.Content = svSummarySalesTransaction;
            wpSummary = new VerticalWrapPanel();
            svSummarySalesTransaction.Content = wpSummary;

            spCharges = Add(wpSummary, new HorizontalStackPanel());
            lblCharges = Add(spCharges, new CustomLabel());
            txtCharges = Add(spCharges, new DecimalTextBox());

            spDeductions = Add(wpSummary, new HorizontalStackPanel());
            lblDeductions = Add(spDeductions, new CustomLabel());
            txtDeductions = Add(spDeductions, new DecimalTextBox());

            spRoundoffType = Add(wpSummary, new HorizontalStackPanel());
            lblRoundoffType = Add(spRoundoffType, new CustomLabel());
            comboRoundoffType = Add(spRoundoffType, new CustomComboBox());

            spRoundoff = Add(wpSummary, new HorizontalStackPanel());
            lblRoundoff = Add(spRoundoff, new CustomLabel());
            txtRoundoff = Add(spRoundoff, new DecimalTextBox());

            spBillValue = Add(wpSummary, new HorizontalStackPanel());
            lblBillValue = Add(spBillValue, new CustomLabel());
            txtBillValue = Add(spBillValue, new DecimalTextBox());

            spAdjusted = Add(wpSummary, new HorizontalStackPanel());
            lblAdjusted = Add(spAdjusted, new CustomLabel());
            txtAdjusted = Add(spAdjusted, new DecimalTextBox());

            spPayments = Add(wpSummary, new HorizontalStackPanel());
            lblPayments = Add(spPayments, new CustomLabel());
            txtPayments = Add(spPayments, new DecimalTextBox());

            spBalance = Add(wpSummary, new HorizontalStackPanel());
            lblBalance = Add(spBalance, new CustomLabel());
            txtBalance = Add(spBalance, new DecimalTextBox());

            // Serial number / product entry
            gbSerialNo = Add(headerGrid, new CustomGroupBox());
            Grid.SetRow(gbSerialNo, 1);
            Grid.SetColumnSpan(gbSerialNo, 2);
            svheaderSerialNo = new CustomScrollViewer();
            gbSerialNo.Content = svheaderSerialNo;
            wpSerialNo = new VerticalWrapPanel();
            svheaderSerialNo.Content = wpSerialNo;

            spSerialNo = Add(wpSerialNo, new HorizontalStackPanel());
            lblSerialNo = Add(spSerialNo, new CustomLabel());
            txtSerialNo = Add(spSerialNo, new CustomTextBox());
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));

            spOR = Add(wpSerialNo, new HorizontalStackPanel());
            lblor = Add(spOR, new CustomLabel());

            spWSProduct = Add(wpSerialNo, new HorizontalStackPanel());
            lblWSProduct = Add(spWSProduct, new CustomLabel());
            comboWSProduct = Add(spWSProduct, new CustomComboBox());
            comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSProduct_KeyDown));
            comboWSProduct.PreviewTextInput += comboWSProduct_PreviewTextInput;
            comboWSProduct.PreviewKeyDown += comboWSProduct_PreviewKeyDown;
            comboWSProduct.PreviewKeyUp += comboWSProduct_PreviewKeyUp;

            spAdd = Add(wpSerialNo, new HorizontalStackPanel());
            lblAdd = Add(spAdd, new CustomLabel());
            btnAdd = Add(spAdd, new CustomButton());
            btnAdd.Click += btnAdd_Click;

            // Body
            svDataGrid = Add(mainGridPanel, new CustomScrollViewer());
            Grid.SetRow(svDataGrid, 2);
            bodyGrid = new CustomGrid();
            svDataGrid.Content = bodyGrid;
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            dgBody = Add(bodyGrid, new EntryDataGrid());
            Grid.SetRow(dgBody, 0);
            dgtmpProductAlias = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtmpProduct = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcImage = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcCode = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcDescription = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcHSN = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcBalance = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcGroup = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcConsignmentNo = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcTBrand = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcTCategory = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcTSubCategory = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcTType = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcTSubType = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcTStyle = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcTVariant = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcBrand = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcCategory = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcSubCategory = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcType = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcPartNo2 = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgComboColor = AddColumn(dgBody, new EntryDataGridComboBoxColumn());
            dgComboSize = AddColumn(dgBody, new EntryDataGridComboBoxColumn());
            dgtcRack = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcStyleNo = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgPurchaseAcc = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcPendingVNo = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcPendingDate = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcPendingRefBillNo = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcPendingRefBillDate = AddColumn(dgBody, new EntryDataGridReadOnlyTextColumn());
            dgtcPendingQty = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcPendingBalanceQty = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgUnit = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcCF = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcExpiryDate = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcQty = AddColumn(dgBody, new EntryDataGridQtyColumn());
            dgtcQtyInBase = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcNarration4 = AddColumn(dgBody, new EntryDataGridTextColumn());
            dgckbIsUnique = AddColumn(dgBody, new EntryDataGridCheckBoxColumn());
            dgtmpRMA = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcWeight = AddColumn(dgBody, new EntryDataGridQtyColumn());
            dgtcGrossWeight = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcGivenPercentage = AddColumn(dgBody, new EntryDataGridQtyColumn());
            dgtcActualWeight = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcGold = AddColumn(dgBody, new EntryDataGridAmountColumn());
            dgtcGoldAmount = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcWastagePercentage = AddColumn(dgBody, new EntryDataGridDependencyPercentageColumn());
            dgtcWastageGrams = AddColumn(dgBody, new EntryDataGridQtyColumn());
            dgtcWastageAmount = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcTotalWastageAmount = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcMakingCharges = AddColumn(dgBody, new EntryDataGridAmountColumn());
            dgtcStoneDetails = AddColumn(dgBody, new EntryDataGridTemplateColumn());
            dgtcStoneCarat = AddColumn(dgBody, new EntryDataGridQtyColumn());
            dgtcStoneCF = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcStoneWeight = AddColumn(dgBody, new EntryDataGridQtyColumn());
            dgtcStoneCharges = AddColumn(dgBody, new EntryDataGridAmountColumn());
            dgtcTotalProductWeight = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcTotalWeight = AddColumn(dgBody, new EntryDataGridReadOnlyQtyColumn());
            dgtcTotalAmount = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcSTRate = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcST = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcVATRate = AddColumn(dgBody, new EntryDataGridReadOnlyRateColumn());
            dgtcVAT = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcVATInCC = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcCSTRate = AddColumn(dgBody, new EntryDataGridReadOnlyRateColumn());
            dgtcCST = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcNet = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgtcNetInCC = AddColumn(dgBody, new EntryDataGridReadOnlyAmountColumn());
            dgComboExecutive = AddColumn(dgBody, new EntryDataGridComboBoxColumn());
            dgtcLineInfo = AddColumn(dgBody, new EntryDataGridTextColumn());
            dgtcNarration1 = AddColumn(dgBody, new EntryDataGridTextColumn());
            dgtcNarration5 = AddColumn(dgBody, new EntryDataGridTextColumn());

            // Footer
            dgFooter = Add(bodyGrid, new EntryFooterDataGrid());
            Grid.SetRow(dgFooter, 1);
            dgtcFtrProductAlias = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtmpFtrProduct = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrImage = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrCode = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrDescription = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrHSN = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrBalance = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrGroup = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrConsignmentNo = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrTBrand = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrTCategory = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrTSubCategory = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrTType = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrTSubType = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrTStyle = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrTVariant = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrBrand = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrCategory = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrSubCategory = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrType = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrPartNo2 = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrColor = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrSize = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrRack = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrStyleNo = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtmpFtrPurchaseAcc = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrPendingVNo = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrPendingDate = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrPendingRefBillNo = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrPendingRefBillDate = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrPendingQty = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrPendingBalanceQty = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtmpFtrUnit = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrCF = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrExpiryDate = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrQty = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrQtyInBase = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrNarration4 = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrIsUnique = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtmpFtrRMA = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrWeight = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrGrossWeight = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrGivenPercentage = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrActualWeight = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrGold = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrGoldAmount = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrWastagePercentage = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrWastageGrams = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrWastageAmount = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrTotalWastageAmount = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrMakingCharges = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrStoneDetails = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrStoneCarat = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrStoneCF = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrStoneWeight = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrStoneCharge = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrTotalProductWeight = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrTotalWeight = AddColumn(dgFooter, new EntryDataGridQtyColumn());
            dgtcFtrTotalAmount = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrSTRate = AddColumn(dgFooter, new EntryDataGridRateColumn());
            dgtcFtrST = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrVATRate = AddColumn(dgFooter, new EntryDataGridRateColumn());
            dgtcFtrVAT = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrVATInCC = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrCSTRate = AddColumn(dgFooter, new EntryDataGridRateColumn());
            dgtcFtrCST = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrNet = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtcFtrNetInCC = AddColumn(dgFooter, new EntryDataGridAmountColumn());
            dgtmpFtrExecutive = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrLineInfo = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrNarration1 = AddColumn(dgFooter, new EntryDataGridTextColumn());
            dgtcFtrNarration5 = AddColumn(dgFooter, new EntryDataGridTextColumn());

            // Required-field markers
            wpCustomRunBinding = Add(mainGridPanel, new WrapPanel());
            Grid.SetRow(wpCustomRunBinding, 3);
            starProductAlias = Add(wpCustomRunBinding, new Label());
            starColor = Add(wpCustomRunBinding, new Label());
            starSize = Add(wpCustomRunBinding, new Label());
            starExpiryDate = Add(wpCustomRunBinding, new Label());
            starRate = Add(wpCustomRunBinding, new Label());
            starMRP = Add(wpCustomRunBinding, new Label());
            starMRPAmount = Add(wpCustomRunBinding, new Label());
            starGross = Add(wpCustomRunBinding, new Label());
            starGrossInCC = Add(wpCustomRunBinding, new Label());
            starDiscRate = Add(wpCustomRunBinding, new Label());
            starDisc = Add(wpCustomRunBinding, new Label());
            starGivenPercentage = Add(wpCustomRunBinding, new Label());
            starDiscInCC = Add(wpCustomRunBinding, new Label());
            starVATRate = Add(wpCustomRunBinding, new Label());
            starVAT = Add(wpCustomRunBinding, new Label());
            starVATInCC = Add(wpCustomRunBinding, new Label());
            starCSTRate = Add(wpCustomRunBinding, new Label());
            starCST = Add(wpCustomRunBinding, new Label());
            starNet = Add(wpCustomRunBinding, new Label());
            starNetInCC = Add(wpCustomRunBinding, new Label());
            starExecutive = Add(wpCustomRunBinding, new Label());
            starLineInfo = Add(wpCustomRunBinding, new Label());
        }
        #endregion
    }
}
