/*
 * Builds the purchase voucher control's whole visual tree in code. An outer grid has three rows: a
 * strip of action buttons, a header band of three group boxes, and a scrolling body. The body
 * holds the line-item grid, a footer grid and a strip of labels. Each control is created inline,
 * stored in an internal field so other parts of this partial class can reach it, and added to its
 * parent panel in display order. Click and keyboard handlers are attached as each control is
 * created, and most key presses in the header go to the shared dpDate_KeyDown handler. Every field
 * here stays null until InitializeComponent has run.
 */
#region USING_DIRECTIVES

using GarlaRex.ControlFactory;
using TalleTor.Rules;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#endregion USING_DIRECTIVES

namespace RalbeFen
{
    public partial class PurchaseVoucherPFWRUC : UserControl, ITransaction
    {
        #region Layout Fields

        /// <summary>
        /// Root of the tree, assigned to Content as the last step of InitializeComponent. Its three
        /// rows are an unnamed auto row for wpVoucherDisplay, hrd for headerGrid and brd for
        /// svDataGrid.
        /// </summary>
        internal CustomGrid mainGridPanel;
        /// <summary>
        /// Auto-height row 1 that holds headerGrid. Unlike row 0 it is kept in a field, so its
        /// height can be changed after construction.
        /// </summary>
        internal RowDefinition hrd;
        /// <summary>
        /// Star row 2, which gives svDataGrid all the height left after the two auto rows. For
        /// example, in a 700-pixel control whose rows 0 and 1 measure 40 and 200, the body gets
        /// 460.
        /// </summary>
        internal RowDefinition brd;
        /// <summary>
        /// Row 0 strip holding lblEmpty, the three action buttons and chbxInclusive, in that order;
        /// items flow onto a new line when the width runs out.
        /// </summary>
        internal WrapPanel wpVoucherDisplay;
        internal Label lblEmpty;
        /// <summary>
        /// btnChargesDeductions, btnPay and btnBillsAdjustment sit in wpVoucherDisplay rather than
        /// in the header, and each gets its own Click handler at construction.
        /// </summary>
        internal CustomButton btnChargesDeductions;
        internal CustomButton btnPay;
        internal CustomButton btnBillsAdjustment;
        /// <summary>
        /// Unlike the three buttons beside it, this check box gets no event handler in
        /// InitializeComponent.
        /// </summary>
        internal CheckBox chbxInclusive;
        /// <summary>
        /// Three-column grid in mainGridPanel row 1. gbPurchase takes the star column and absorbs
        /// spare width, while gbSummary and gbSerialNo take auto columns sized to their content.
        /// </summary>
        internal CustomGrid headerGrid;
        internal CustomGroupBox gbPurchase;
        internal CustomScrollViewer svHeader;
        /// <summary>
        /// Each header field is a HorizontalStackPanel pairing a CustomLabel with its editor, and
        /// the order in which they are added here is the order in which they wrap down the panel.
        /// </summary>
        internal VerticalWrapPanel wpHeader;
        internal HorizontalStackPanel spDate;
        internal CustomLabel lblDate;
        /// <summary>
        /// A HeaderDatePicker, while the due, ref-bill and LR dates use TransDatePicker. On all
        /// four pickers dpDate_KeyDown is hooked to PreviewKeyUpEvent, whereas combos and text
        /// boxes hook the same handler to KeyDownEvent, so date pickers reach it on key release
        /// instead of key press.
        /// </summary>
        internal HeaderDatePicker dpDate;
        internal HorizontalStackPanel spBranch;
        internal CustomLabel lblBranch;
        /// <summary>
        /// comboBranch, comboParty and comboContraAccount each carry their own PreviewTextInput and
        /// PreviewKeyDown handlers as well as the shared dpDate_KeyDown. Their PreviewKeyDown
        /// handler runs first, because preview events tunnel before the bubbling KeyDown event.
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
        /// No handler is attached to this box in InitializeComponent. The same holds for txtGroup
        /// through txtPartyBalance, comboCostCentre, txtDiscRate and txtAddlDiscRate.
        /// </summary>
        internal DecimalTextBox txtExchangeRate;
        internal HorizontalStackPanel spLocation;
        internal CustomLabel lblLocation;
        internal CustomComboBox comboLocation;
        internal HorizontalStackPanel spStorageBin;
        internal CustomLabel lblStorageBin;
        internal CustomComboBox comboStorageBin;
        internal HorizontalStackPanel spPartyAlias;
        internal CustomLabel lblPartyAlias;
        /// <summary>
        /// Gets its own preview handlers but, unlike comboParty below it, is not hooked to the
        /// shared dpDate_KeyDown.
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
        internal HorizontalStackPanel spPendingOrders;
        internal CustomLabel lblPendingOrders;
        /// <summary>
        /// btnPendingOrders and btnPendingReceipts sit beside their labels inside the header, each
        /// with its own Click handler.
        /// </summary>
        internal CustomButton btnPendingOrders;
        internal HorizontalStackPanel spPendingReceipts;
        internal CustomLabel lblPendingReceipts;
        internal CustomButton btnPendingReceipts;
        internal HorizontalStackPanel spContraAccount;
        internal CustomLabel lblContraAccount;
        internal CustomComboBox comboContraAccount;
        internal HorizontalStackPanel spTaxClass;
        internal CustomLabel lblTaxClass;
        internal CustomComboBox comboTaxClass;
        internal HorizontalStackPanel spPriceList;
        internal CustomLabel lblPriceList;
        internal CustomComboBox comboPriceList;
        internal HorizontalStackPanel spBarcodePolicy;
        internal CustomLabel lblBarcodePolicy;
        internal CustomComboBox comboBarcodePolicy;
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
        internal CustomComboBox comboExecutive;
        internal HorizontalStackPanel spCostCentre;
        internal CustomLabel lblCostCentre;
        internal CustomComboBox comboCostCentre;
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
        internal HorizontalStackPanel spDiscRate;
        internal CustomLabel lblDiscRate;
        internal DecimalTextBox txtDiscRate;
        /// <summary>
        /// Placed in the same stack panel as txtDiscRate, to its right, with btnDiscUpdate_Click as
        /// its handler. The matching button for the additional rate is named btnUpdate and uses
        /// btnUpdate_Click.
        /// </summary>
        internal CustomButton btnDiscUpdate;
        internal HorizontalStackPanel spAddlDiscRate;
        internal CustomLabel lblAddlDiscRate;
        internal DecimalTextBox txtAddlDiscRate;
        internal CustomButton btnUpdate;
        internal HorizontalStackPanel spRemarks;
        internal CustomLabel lblRemarks;
        internal CustomTextBox txtRemarks;
        /// <summary>
        /// During construction, spChargesDeductions, spPay, spBillsAdjustment and spInclusive each
        /// receive only a label; the related buttons and check box are added to wpVoucherDisplay
        /// instead.
        /// </summary>
        internal HorizontalStackPanel spChargesDeductions;
        internal CustomLabel lblChargesDeductions;
        internal HorizontalStackPanel spPay;
        internal CustomLabel lblPay;
        internal HorizontalStackPanel spBillsAdjustment;
        internal CustomLabel lblBillsAdjustment;
        internal HorizontalStackPanel spInclusive;
        internal CustomLabel lblInclusive;
        /// <summary>
        /// Auto-width middle column of headerGrid. Its stack panels appear in the order charges,
        /// deductions, bill discount, round-off, bill values, adjusted, payments and balance.
        /// </summary>
        internal CustomGroupBox gbSummary;
        internal CustomScrollViewer svSummarySalesTransaction;
        internal VerticalWrapPanel wpSummary;
        internal HorizontalStackPanel spCharges;
        internal CustomLabel lblCharges;
        internal DecimalTextBox txtCharges;
        internal HorizontalStackPanel spChargesVAT;
        internal CustomLabel lblChargesVAT;
        internal DecimalTextBox txtChargesVAT;
        internal HorizontalStackPanel spChargesCST;
        internal CustomLabel lblChargesCST;
        internal DecimalTextBox txtChargesCST;
        internal HorizontalStackPanel spTotalCharges;
        internal CustomLabel lblTotalCharges;
        internal DecimalTextBox txtTotalCharges;
        internal HorizontalStackPanel spDeductions;
        internal CustomLabel lblDeductions;
        internal DecimalTextBox txtDeductions;
        internal HorizontalStackPanel spBillDiscRate;
        internal CustomLabel lblBillDiscRate;
        internal DecimalTextBox txtBillDiscRate;
        internal HorizontalStackPanel spBillDisc;
        internal CustomLabel lblBillDisc;
        internal DecimalTextBox txtBillDisc;
        internal HorizontalStackPanel spRoundoffType;
        internal CustomLabel lblRoundoffType;
        internal CustomComboBox comboRoundoffType;
        internal HorizontalStackPanel spRoundoff;
        internal CustomLabel lblRoundoff;
        /// <summary>
        /// The only summary editor of type DecimalTextBoxWithNegativeValue; every other amount in
        /// the summary uses DecimalTextBox.
        /// </summary>
        internal DecimalTextBoxWithNegativeValue txtRoundoff;
        internal HorizontalStackPanel spBillValue;
        internal CustomLabel lblBillValue;
        internal DecimalTextBox txtBillValue;
        internal HorizontalStackPanel spICValue;
        internal CustomLabel lblICValue;
        internal DecimalTextBox txtICValue;
        internal HorizontalStackPanel spTotalBillValue;
        internal CustomLabel lblTotalBillValue;
        internal DecimalTextBox txtTotalBillValue;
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
        /// Right-hand auto column of headerGrid, holding only the serial number entry.
        /// </summary>
        internal CustomGroupBox gbSerialNo;
        internal CustomScrollViewer svheaderSerialNo;
        internal VerticalWrapPanel wpSerialNo;
        internal HorizontalStackPanel spSerialNo;
        internal CustomLabel lblSerialNo;
        /// <summary>
        /// Its KeyDown goes to txtBarcode_KeyDown; it is the only text box in the header band
        /// hooked to that handler instead of dpDate_KeyDown.
        /// </summary>
        internal CustomTextBox txtSerialNo;
        /// <summary>
        /// Sits in mainGridPanel row 2 (brd) and so takes the star height. Because it wraps
        /// bodyGrid, dgBody, dgFooter and the label strip scroll together as one block.
        /// </summary>
        internal CustomScrollViewer svDataGrid;
        /// <summary>
        /// Has three rows: a star row for dgBody, then auto rows for dgFooter and
        /// wpCustomRunBinding.
        /// </summary>
        internal CustomGrid bodyGrid;
        /// <summary>
        /// Line-item grid whose 76 columns are added in declaration order, which sets their
        /// left-to-right position.
        /// </summary>
        internal EntryDataGrid dgBody;
        internal EntryDataGridTemplateColumn dgtmpProductAlias;
        internal EntryDataGridTemplateColumn dgtmpProduct;
        internal EntryDataGridTemplateColumn dgtcImage;
        internal EntryDataGridReadOnlyTextColumn dgtcCode;
        internal EntryDataGridReadOnlyTextColumn dgtcDescription;
        internal EntryDataGridReadOnlyQtyColumn dgtcBalance;
        internal EntryDataGridReadOnlyTextColumn dgtcGroup;
        internal EntryDataGridReadOnlyAmountColumn dgtcWeight;
        internal EntryDataGridReadOnlyTextColumn dgtcBrand;
        internal EntryDataGridReadOnlyTextColumn dgtcCategory;
        internal EntryDataGridReadOnlyTextColumn dgtcSubCategory;
        internal EntryDataGridReadOnlyTextColumn dgtcType;
        internal EntryDataGridReadOnlyTextColumn dgtcSubType;
        internal EntryDataGridReadOnlyTextColumn dgtcStyle;
        internal EntryDataGridReadOnlyTextColumn dgtcVariant;
        internal EntryDataGridTemplateColumn dgtmpSizeSet;
        internal EntryDataGridTemplateColumn dgtcHistory;
        internal EntryDataGridTemplateColumn dgtmpColor;
        internal EntryDataGridTemplateColumn dgSize;
        internal EntryDataGridTemplateColumn dgPurchaseAcc;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingVNo;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingDate;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingRefBillNo;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingRefBillDate;
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty;
        internal EntryDataGridTemplateColumn dgUnit;
        internal EntryDataGridReadOnlyQtyColumn dgtcCF;
        /// <summary>
        /// dgtcQty and dgtcFreeQty are the only editable quantity columns in dgBody. The balance,
        /// pending, conversion-factor and base quantities all use EntryDataGridReadOnlyQtyColumn.
        /// </summary>
        internal EntryDataGridQtyColumn dgtcQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
        internal EntryDataGridReadOnlyTextColumn dgtcFreeUnit;
        internal EntryDataGridReadOnlyQtyColumn dgtcFreeCF;
        internal EntryDataGridQtyColumn dgtcFreeQty;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalWeight;
        internal EntryDataGridRateColumn dgtcRate;
        internal EntryDataGridAmountColumn dgtcMRP;
        internal EntryDataGridReadOnlyAmountColumn dgtcMRPAmount;
        internal EntryDataGridReadOnlyAmountColumn dgtcInclRate;
        internal EntryDataGridRateColumn dgtcPRate;
        internal EntryDataGridRateColumn dgtcProfitPerc;
        internal EntryDataGridRateColumn dgtcSalesRate;
        internal EntryDataGridReadOnlyRateColumn dgtcSalesRateInCC;
        internal EntryDataGridReadOnlyAmountColumn dgtcGross;
        internal EntryDataGridReadOnlyAmountColumn dgtcInclGross;
        internal EntryDataGridReadOnlyAmountColumn dgtcGrossInCC;
        internal EntryDataGridPercentageColumn dgtcDiscRate;
        internal EntryDataGridAmountColumn dgtcDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcInclDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcDiscInCC;
        internal EntryDataGridReadOnlyAmountColumn dgtcAddlDiscBase;
        internal EntryDataGridReadOnlyAmountColumn dgtcInclAddlDiscBase;
        internal EntryDataGridPercentageColumn dgtcAddlDiscRate;
        internal EntryDataGridAmountColumn dgtcAddlDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcInclAddlDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcInclTotalDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcGrossMinusDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcAssVal;
        internal EntryDataGridReadOnlyRateColumn dgtcBEDRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcBED;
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
        internal EntryDataGridReadOnlyAmountColumn dgtcNet;
        internal EntryDataGridReadOnlyAmountColumn dgtcNetInCC;
        /// <summary>
        /// The only combo-box column in dgBody, placed after dgtcNetInCC and before the two
        /// free-text columns.
        /// </summary>
        internal EntryDataGridComboBoxColumn dgComboExecutive;
        internal EntryDataGridTextColumn dgtcLineInfo;
        internal EntryDataGridTextColumn dgtcNarration1;
        /// <summary>
        /// Footer grid in bodyGrid row 1. Its 76 columns pair with dgBody's by position; for
        /// example, dgtcFtrQty and dgtcQty are both 29th. Inserting, removing or reordering a
        /// column in one list without the same change in the other shifts every later pair.
        /// </summary>
        internal EntryFooterDataGrid dgFooter;
        /// <summary>
        /// Footer column types do not copy the body's. Template and read-only text columns map to
        /// EntryDataGridTextColumn here, while some numeric columns, such as dgtcFtrQty and
        /// dgtcFtrGross, use the Qty or Amount column types.
        /// </summary>
        internal EntryDataGridTextColumn dgtcFtrProductAlias;
        internal EntryDataGridTextColumn dgtmpFtrProduct;
        internal EntryDataGridTextColumn dgtcFtrImage;
        internal EntryDataGridTextColumn dgtcFtrCode;
        internal EntryDataGridTextColumn dgtcFtrDescription;
        internal EntryDataGridTextColumn dgtcFtrBalance;
        internal EntryDataGridTextColumn dgtcFtrGroup;
        internal EntryDataGridAmountColumn dgtcFtrWeight;
        internal EntryDataGridTextColumn dgtcFtrBrand;
        internal EntryDataGridTextColumn dgtcFtrCategory;
        internal EntryDataGridTextColumn dgtcFtrSubCategory;
        internal EntryDataGridTextColumn dgtcFtrType;
        internal EntryDataGridTextColumn dgtcFtrSubType;
        internal EntryDataGridTextColumn dgtcFtrStyle;
        internal EntryDataGridTextColumn dgtcFtrVariant;
        internal EntryDataGridTextColumn dgtcFtrSizeSet;
        internal EntryDataGridTextColumn dgtcFtrHistory;
        internal EntryDataGridTextColumn dgtcFtrColor;
        internal EntryDataGridTextColumn dgtcFtrSize;
        internal EntryDataGridTextColumn dgtmpFtrPurchaseAcc;
        internal EntryDataGridTextColumn dgtcFtrPendingVNo;
        internal EntryDataGridTextColumn dgtcFtrPendingDate;
        internal EntryDataGridTextColumn dgtcFtrPendingRefBillNo;
        internal EntryDataGridTextColumn dgtcFtrPendingRefBillDate;
        internal EntryDataGridTextColumn dgtcFtrPendingQty;
        internal EntryDataGridTextColumn dgtcFtrPendingBalanceQty;
        internal EntryDataGridTextColumn dgtmpFtrUnit;
        internal EntryDataGridTextColumn dgtcFtrCF;
        internal EntryDataGridQtyColumn dgtcFtrQty;
        internal EntryDataGridQtyColumn dgtcFtrQtyInBase;
        internal EntryDataGridTextColumn dgtcFtrFreeUnit;
        internal EntryDataGridTextColumn dgtcFtrFreeCF;
        internal EntryDataGridQtyColumn dgtcFtrFreeQty;
        internal EntryDataGridAmountColumn dgtcFtrTotalWeight;
        internal EntryDataGridRateColumn dgtcFtrRate;
        internal EntryDataGridAmountColumn dgtcFtrMRP;
        internal EntryDataGridAmountColumn dgtcFtrMRPAmount;
        internal EntryDataGridTextColumn dgtcFtrInclRate;
        internal EntryDataGridRateColumn dgtcFtrPRate;
        internal EntryDataGridRateColumn dgtcFtrProfitPerc;
        internal EntryDataGridRateColumn dgtcFtrSRate;
        internal EntryDataGridRateColumn dgtcFtrSRateInCC;
        internal EntryDataGridAmountColumn dgtcFtrGross;
        internal EntryDataGridAmountColumn dgtcFtrInclGross;
        internal EntryDataGridAmountColumn dgtcFtrGrossInCC;
        internal EntryDataGridRateColumn dgtcFtrDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrDisc;
        internal EntryDataGridAmountColumn dgtcFtrInclDisc;
        internal EntryDataGridAmountColumn dgtcFtrDiscInCC;
        internal EntryDataGridAmountColumn dgtcFtrAddlDiscBase;
        internal EntryDataGridAmountColumn dgtcFtrInclAddlDiscBase;
        internal EntryDataGridAmountColumn dgtcFtrAddlDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrAddlDisc;
        internal EntryDataGridAmountColumn dgtcFtrInclAddlDisc;
        internal EntryDataGridAmountColumn dgtcFtrTotalDisc;
        internal EntryDataGridAmountColumn dgtcFtrInclTotalDisc;
        internal EntryDataGridAmountColumn dgtcFtrGMD;
        internal EntryDataGridAmountColumn dgtcFtrAssVal;
        internal EntryDataGridRateColumn dgtcFtrBEDRate;
        internal EntryDataGridAmountColumn dgtcFtrBED;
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
        internal EntryDataGridAmountColumn dgtcFtrNet;
        internal EntryDataGridAmountColumn dgtcFtrNetInCC;
        internal EntryDataGridTextColumn dgtmpFtrExecutive;
        internal EntryDataGridTextColumn dgtcFtrLineInfo;
        internal EntryDataGridTextColumn dgtcFtrNarration1;
        /// <summary>
        /// Row 2 of bodyGrid, below the footer. It holds the 29 Label fields that follow, added in
        /// declaration order and wrapping onto new lines as needed.
        /// </summary>
        internal WrapPanel wpCustomRunBinding;
        /// <summary>
        /// InitializeComponent only creates these labels and adds them to wpCustomRunBinding; it
        /// sets no content and attaches no handlers.
        /// </summary>
        internal Label starProductAlias;
        internal Label starConsignmentNo;
        internal Label starPartNo2;
        internal Label starBrand;
        internal Label starCategory;
        internal Label starSubCategory;
        internal Label starColor;
        internal Label starSize;
        internal Label starManualBarcode;
        internal Label starIsUnique;
        internal Label starRate;
        internal Label starMRP;
        internal Label starMRPAmount;
        internal Label starGross;
        internal Label starGrossInCC;
        internal Label starDiscRate;
        internal Label starDisc;
        internal Label starDiscInCC;
        internal Label starAddlDiscRate;
        internal Label starAddlDisc;
        internal Label starVATRate;
        internal Label starVAT;
        internal Label starVATInCC;
        internal Label starCSTRate;
        internal Label starCST;
        internal Label starNet;
        internal Label starNetInCC;
        internal Label starExecutive;
        internal Label starLineInfo;

        #endregion Layout Fields

        #region Layout

        /// <summary>
        /// Creates each control, sets its grid row or column, attaches its handlers and adds it to
        /// its parent. Content is set only at the end, once the tree is complete. Grid.SetRow and
        /// Grid.SetColumn are attached properties read by the enclosing grid, and a child given
        /// neither goes to row 0, column 0. Sections run top to bottom: voucher strip, header,
        /// summary, serial number, body, footer and label strip. Calling the method again would
        /// build a new tree and overwrite every field.
        /// </summary>
        private void InitializeComponent()
        {
            #region Main Grid

            mainGridPanel = new CustomGrid();
            hrd = new RowDefinition() { Height = GridLength.Auto };
            brd = new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) };
            mainGridPanel.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);

            #endregion Main Grid

            #region Voucher Display

            wpVoucherDisplay = new WrapPanel();
            wpVoucherDisplay.Children.Add(lblEmpty = new Label());

            wpVoucherDisplay.Children.Add(btnChargesDeductions = new CustomButton());
            btnChargesDeductions.Click += new RoutedEventHandler(btnChargesDeductions_Click);

            wpVoucherDisplay.Children.Add(btnPay = new CustomButton());
            btnPay.Click += new RoutedEventHandler(btnPay_Click);

            wpVoucherDisplay.Children.Add(btnBillsAdjustment = new CustomButton());
            btnBillsAdjustment.Click += new RoutedEventHandler(btnBillsAdjustment_Click);

            wpVoucherDisplay.Children.Add(chbxInclusive = new CheckBox());

            Grid.SetRow(wpVoucherDisplay, 0);
            mainGridPanel.Children.Add(wpVoucherDisplay);

            #endregion Voucher Display

            #region Header

            headerGrid = new CustomGrid();
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });

            gbPurchase = new CustomGroupBox();
            svHeader = new CustomScrollViewer();
            wpHeader = new VerticalWrapPanel();
            gbPurchase.Content = svHeader;
            svHeader.Content = wpHeader;

            spDate = new HorizontalStackPanel();
            spDate.Children.Add(lblDate = new CustomLabel());
            spDate.Children.Add(dpDate = new HeaderDatePicker());
            dpDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spDate);

            spBranch = new HorizontalStackPanel();
            spBranch.Children.Add(lblBranch = new CustomLabel());
            spBranch.Children.Add(comboBranch = new CustomComboBox());
            comboBranch.PreviewTextInput += new TextCompositionEventHandler(comboBranch_PreviewTextInput);
            comboBranch.PreviewKeyDown += new KeyEventHandler(comboBranch_PreviewKeyDown);
            comboBranch.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spBranch);

            spCurrency = new HorizontalStackPanel();
            spCurrency.Children.Add(lblCurrency = new CustomLabel());
            spCurrency.Children.Add(comboCurrency = new CustomComboBox());
            comboCurrency.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spCurrency);

            spExchangeRateType = new HorizontalStackPanel();
            spExchangeRateType.Children.Add(lblExchangeRateType = new CustomLabel());
            spExchangeRateType.Children.Add(comboExchangeRateType = new CustomComboBox());
            comboExchangeRateType.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spExchangeRateType);

            spExchangeRate = new HorizontalStackPanel();
            spExchangeRate.Children.Add(lblExchangeRate = new CustomLabel());
            spExchangeRate.Children.Add(txtExchangeRate = new DecimalTextBox());
            wpHeader.Children.Add(spExchangeRate);

            spLocation = new HorizontalStackPanel();
            spLocation.Children.Add(lblLocation = new CustomLabel());
            spLocation.Children.Add(comboLocation = new CustomComboBox());
            comboLocation.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spLocation);

            spStorageBin = new HorizontalStackPanel();
            spStorageBin.Children.Add(lblStorageBin = new CustomLabel());
            spStorageBin.Children.Add(comboStorageBin = new CustomComboBox());
            comboStorageBin.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spStorageBin);

            spPartyAlias = new HorizontalStackPanel();
            spPartyAlias.Children.Add(lblPartyAlias = new CustomLabel());
            spPartyAlias.Children.Add(comboPartyAlias = new CustomPartyComboBox());
            comboPartyAlias.PreviewTextInput += new TextCompositionEventHandler(comboPartyAlias_PreviewTextInput);
            comboPartyAlias.PreviewKeyDown += new KeyEventHandler(comboPartyAlias_PreviewKeyDown);
            wpHeader.Children.Add(spPartyAlias);

            spParty = new HorizontalStackPanel();
            spParty.Children.Add(lblParty = new CustomLabel());
            spParty.Children.Add(comboParty = new CustomPartyComboBox());
            comboParty.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboParty.PreviewTextInput += new TextCompositionEventHandler(comboParty_PreviewTextInput);
            comboParty.PreviewKeyDown += new KeyEventHandler(comboParty_PreviewKeyDown);
            wpHeader.Children.Add(spParty);

            spGroup = new HorizontalStackPanel();
            spGroup.Children.Add(lblGroup = new CustomLabel());
            spGroup.Children.Add(txtGroup = new CustomTextBox());
            wpHeader.Children.Add(spGroup);

            spDescription = new HorizontalStackPanel();
            spDescription.Children.Add(lblDescription = new CustomLabel());
            spDescription.Children.Add(txtDescription = new CustomTextBox());
            wpHeader.Children.Add(spDescription);

            spCreditLimit = new HorizontalStackPanel();
            spCreditLimit.Children.Add(lblCreditLimit = new CustomLabel());
            spCreditLimit.Children.Add(txtCreditLimit = new CustomTextBox());
            wpHeader.Children.Add(spCreditLimit);

            spCreditDays = new HorizontalStackPanel();
            spCreditDays.Children.Add(lblCreditDays = new CustomLabel());
            spCreditDays.Children.Add(txtCreditDays = new CustomTextBox());
            wpHeader.Children.Add(spCreditDays);

            spLeadDays = new HorizontalStackPanel();
            spLeadDays.Children.Add(lblLeadDays = new CustomLabel());
            spLeadDays.Children.Add(txtLeadDays = new CustomTextBox());
            wpHeader.Children.Add(spLeadDays);

            spPartyBalance = new HorizontalStackPanel();
            spPartyBalance.Children.Add(lblPartyBalance = new CustomLabel());
            spPartyBalance.Children.Add(txtPartyBalance = new CustomTextBox());
            wpHeader.Children.Add(spPartyBalance);

            spDueDate = new HorizontalStackPanel();
            spDueDate.Children.Add(lblDueDate = new CustomLabel());
            spDueDate.Children.Add(dpDueDate = new TransDatePicker());
            dpDueDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spDueDate);

            spPendingOrders = new HorizontalStackPanel();
            spPendingOrders.Children.Add(lblPendingOrders = new CustomLabel());
            spPendingOrders.Children.Add(btnPendingOrders = new CustomButton());
            btnPendingOrders.Click += new RoutedEventHandler(btnPendingOrders_Click);
            wpHeader.Children.Add(spPendingOrders);

            spPendingReceipts = new HorizontalStackPanel();
            spPendingReceipts.Children.Add(lblPendingReceipts = new CustomLabel());
            spPendingReceipts.Children.Add(btnPendingReceipts = new CustomButton());
            btnPendingReceipts.Click += new RoutedEventHandler(btnPendingReceipts_Click);
            wpHeader.Children.Add(spPendingReceipts);

            spContraAccount = new HorizontalStackPanel();
            spContraAccount.Children.Add(lblContraAccount = new CustomLabel());
            spContraAccount.Children.Add(comboContraAccount = new CustomComboBox());
            comboContraAccount.PreviewTextInput += new TextCompositionEventHandler(comboContraAccount_PreviewTextInput);
            comboContraAccount.PreviewKeyDown += new KeyEventHandler(comboContraAccount_PreviewKeyDown);
            comboContraAccount.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spContraAccount);

            spTaxClass = new HorizontalStackPanel();
            spTaxClass.Children.Add(lblTaxClass = new CustomLabel());
            spTaxClass.Children.Add(comboTaxClass = new CustomComboBox());
            comboTaxClass.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spTaxClass);

            spPriceList = new HorizontalStackPanel();
            spPriceList.Children.Add(lblPriceList = new CustomLabel());
            spPriceList.Children.Add(comboPriceList = new CustomComboBox());
            comboPriceList.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spPriceList);

            spBarcodePolicy = new HorizontalStackPanel();
            spBarcodePolicy.Children.Add(lblBarcodePolicy = new CustomLabel());
            spBarcodePolicy.Children.Add(comboBarcodePolicy = new CustomComboBox());
            comboBarcodePolicy.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spBarcodePolicy);

            spAgent = new HorizontalStackPanel();
            spAgent.Children.Add(lblAgent = new CustomLabel());
            spAgent.Children.Add(comboAgent = new CustomComboBox());
            comboAgent.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spAgent);

            spTransporter = new HorizontalStackPanel();
            spTransporter.Children.Add(lblTransporter = new CustomLabel());
            spTransporter.Children.Add(comboTransporter = new CustomComboBox());
            comboTransporter.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spTransporter);

            spVoucherType = new HorizontalStackPanel();
            spVoucherType.Children.Add(lblVoucherType = new CustomLabel());
            spVoucherType.Children.Add(comboVoucherType = new CustomComboBox());
            comboVoucherType.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spVoucherType);

            spExecutive = new HorizontalStackPanel();
            spExecutive.Children.Add(lblExecutive = new CustomLabel());
            spExecutive.Children.Add(comboExecutive = new CustomComboBox());
            comboExecutive.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spExecutive);

            spCostCentre = new HorizontalStackPanel();
            spCostCentre.Children.Add(lblCostCentre = new CustomLabel());
            spCostCentre.Children.Add(comboCostCentre = new CustomComboBox());
            wpHeader.Children.Add(spCostCentre);

            spRefBillNo = new HorizontalStackPanel();
            spRefBillNo.Children.Add(lblRefBillNo = new CustomLabel());
            spRefBillNo.Children.Add(txtRefBillNo = new CustomTextBox());
            txtRefBillNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spRefBillNo);

            spRefBillDate = new HorizontalStackPanel();
            spRefBillDate.Children.Add(lblRefBillDate = new CustomLabel());
            spRefBillDate.Children.Add(dpRefBillDate = new TransDatePicker());
            dpRefBillDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spRefBillDate);

            spLRNo = new HorizontalStackPanel();
            spLRNo.Children.Add(lblLRNo = new CustomLabel());
            spLRNo.Children.Add(txtLRNo = new CustomTextBox());
            txtLRNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spLRNo);

            spLRDate = new HorizontalStackPanel();
            spLRDate.Children.Add(lblLRDate = new CustomLabel());
            spLRDate.Children.Add(dpLRDate = new TransDatePicker());
            dpLRDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spLRDate);

            spBroker = new HorizontalStackPanel();
            spBroker.Children.Add(lblBroker = new CustomLabel());
            spBroker.Children.Add(txtBroker = new CustomTextBox());
            txtBroker.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spBroker);

            spWaybill = new HorizontalStackPanel();
            spWaybill.Children.Add(lblWaybill = new CustomLabel());
            spWaybill.Children.Add(txtWaybill = new CustomTextBox());
            txtWaybill.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spWaybill);

            spVehicle = new HorizontalStackPanel();
            spVehicle.Children.Add(lblVehicle = new CustomLabel());
            spVehicle.Children.Add(txtVehicle = new CustomTextBox());
            txtVehicle.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spVehicle);

            spDriver = new HorizontalStackPanel();
            spDriver.Children.Add(lblDriver = new CustomLabel());
            spDriver.Children.Add(txtDriver = new CustomTextBox());
            txtDriver.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spDriver);

            spDiscRate = new HorizontalStackPanel();
            spDiscRate.Children.Add(lblDiscRate = new CustomLabel());
            spDiscRate.Children.Add(txtDiscRate = new DecimalTextBox());
            spDiscRate.Children.Add(btnDiscUpdate = new CustomButton());
            btnDiscUpdate.Click += new RoutedEventHandler(btnDiscUpdate_Click);
            wpHeader.Children.Add(spDiscRate);

            spAddlDiscRate = new HorizontalStackPanel();
            spAddlDiscRate.Children.Add(lblAddlDiscRate = new CustomLabel());
            spAddlDiscRate.Children.Add(txtAddlDiscRate = new DecimalTextBox());
            spAddlDiscRate.Children.Add(btnUpdate = new CustomButton());
            btnUpdate.Click += new RoutedEventHandler(btnUpdate_Click);
            wpHeader.Children.Add(spAddlDiscRate);

            spRemarks = new HorizontalStackPanel();
            spRemarks.Children.Add(lblRemarks = new CustomLabel());
            spRemarks.Children.Add(txtRemarks = new CustomTextBox());
            txtRemarks.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            wpHeader.Children.Add(spRemarks);

            spChargesDeductions = new HorizontalStackPanel();
            spChargesDeductions.Children.Add(lblChargesDeductions = new CustomLabel());
            wpHeader.Children.Add(spChargesDeductions);

            spPay = new HorizontalStackPanel();
            spPay.Children.Add(lblPay = new CustomLabel());
            wpHeader.Children.Add(spPay);

            spBillsAdjustment = new HorizontalStackPanel();
            spBillsAdjustment.Children.Add(lblBillsAdjustment = new CustomLabel());
            wpHeader.Children.Add(spBillsAdjustment);

            spInclusive = new HorizontalStackPanel();
            spInclusive.Children.Add(lblInclusive = new CustomLabel());
            wpHeader.Children.Add(spInclusive);

            Grid.SetColumn(gbPurchase, 0);
            headerGrid.Children.Add(gbPurchase);

            #endregion Header

            #region Summary

            gbSummary = new CustomGroupBox();
            svSummarySalesTransaction = new CustomScrollViewer();
            wpSummary = new VerticalWrapPanel();
            gbSummary.Content = svSummarySalesTransaction;
            svSummarySalesTransaction.Content = wpSummary;

            spCharges = new HorizontalStackPanel();
            spCharges.Children.Add(lblCharges = new CustomLabel());
            spCharges.Children.Add(txtCharges = new DecimalTextBox());
            wpSummary.Children.Add(spCharges);

            spChargesVAT = new HorizontalStackPanel();
            spChargesVAT.Children.Add(lblChargesVAT = new CustomLabel());
            spChargesVAT.Children.Add(txtChargesVAT = new DecimalTextBox());
            wpSummary.Children.Add(spChargesVAT);

            spChargesCST = new HorizontalStackPanel();
            spChargesCST.Children.Add(lblChargesCST = new CustomLabel());
            spChargesCST.Children.Add(txtChargesCST = new DecimalTextBox());
            wpSummary.Children.Add(spChargesCST);

            spTotalCharges = new HorizontalStackPanel();
            spTotalCharges.Children.Add(lblTotalCharges = new CustomLabel());
            spTotalCharges.Children.Add(txtTotalCharges = new DecimalTextBox());
            wpSummary.Children.Add(spTotalCharges);

            spDeductions = new HorizontalStackPanel();
            spDeductions.Children.Add(lblDeductions = new CustomLabel());
            spDeductions.Children.Add(txtDeductions = new DecimalTextBox());
            wpSummary.Children.Add(spDeductions);

            spBillDiscRate = new HorizontalStackPanel();
            spBillDiscRate.Children.Add(lblBillDiscRate = new CustomLabel());
            spBillDiscRate.Children.Add(txtBillDiscRate = new DecimalTextBox());
            wpSummary.Children.Add(spBillDiscRate);

            spBillDisc = new HorizontalStackPanel();
            spBillDisc.Children.Add(lblBillDisc = new CustomLabel());
            spBillDisc.Children.Add(txtBillDisc = new DecimalTextBox());
            wpSummary.Children.Add(spBillDisc);

            spRoundoffType = new HorizontalStackPanel();
            spRoundoffType.Children.Add(lblRoundoffType = new CustomLabel());
            spRoundoffType.Children.Add(comboRoundoffType = new CustomComboBox());
            wpSummary.Children.Add(spRoundoffType);

            spRoundoff = new HorizontalStackPanel();
            spRoundoff.Children.Add(lblRoundoff = new CustomLabel());
            spRoundoff.Children.Add(txtRoundoff = new DecimalTextBoxWithNegativeValue());
            wpSummary.Children.Add(spRoundoff);

            spBillValue = new HorizontalStackPanel();
            spBillValue.Children.Add(lblBillValue = new CustomLabel());
            spBillValue.Children.Add(txtBillValue = new DecimalTextBox());
            wpSummary.Children.Add(spBillValue);

            spICValue = new HorizontalStackPanel();
            spICValue.Children.Add(lblICValue = new CustomLabel());
            spICValue.Children.Add(txtICValue = new DecimalTextBox());
            wpSummary.Children.Add(spICValue);

            spTotalBillValue = new HorizontalStackPanel();
            spTotalBillValue.Children.Add(lblTotalBillValue = new CustomLabel());
            spTotalBillValue.Children.Add(txtTotalBillValue = new DecimalTextBox());
            wpSummary.Children.Add(spTotalBillValue);

            spAdjusted = new HorizontalStackPanel();
            spAdjusted.Children.Add(lblAdjusted = new CustomLabel());
            spAdjusted.Children.Add(txtAdjusted = new DecimalTextBox());
            wpSummary.Children.Add(spAdjusted);

            spPayments = new HorizontalStackPanel();
            spPayments.Children.Add(lblPayments = new CustomLabel());
            spPayments.Children.Add(txtPayments = new DecimalTextBox());
            wpSummary.Children.Add(spPayments);

            spBalance = new HorizontalStackPanel();
            spBalance.Children.Add(lblBalance = new CustomLabel());
            spBalance.Children.Add(txtBalance = new DecimalTextBox());
            wpSummary.Children.Add(spBalance);

            Grid.SetColumn(gbSummary, 1);
            headerGrid.Children.Add(gbSummary);

            #endregion Summary

            #region Serial No

            gbSerialNo = new CustomGroupBox();
            svheaderSerialNo = new CustomScrollViewer();
            wpSerialNo = new VerticalWrapPanel();
            gbSerialNo.Content = svheaderSerialNo;
            svheaderSerialNo.Content = wpSerialNo;

            spSerialNo = new HorizontalStackPanel();
            spSerialNo.Children.Add(lblSerialNo = new CustomLabel());
            spSerialNo.Children.Add(txtSerialNo = new CustomTextBox());
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));
            wpSerialNo.Children.Add(spSerialNo);

            Grid.SetColumn(gbSerialNo, 2);
            headerGrid.Children.Add(gbSerialNo);

            Grid.SetRow(headerGrid, 1);
            mainGridPanel.Children.Add(headerGrid);

            #endregion Serial No

            #region Body

            svDataGrid = new CustomScrollViewer();
            bodyGrid = new CustomGrid();
            bodyGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            bodyGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            svDataGrid.Content = bodyGrid;

            dgBody = new EntryDataGrid();
            dgBody.Columns.Add(dgtmpProductAlias = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgtmpProduct = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgtcImage = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgtcCode = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcDescription = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcBalance = new EntryDataGridReadOnlyQtyColumn());
            dgBody.Columns.Add(dgtcGroup = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcWeight = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcBrand = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcCategory = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcSubCategory = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcType = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcSubType = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcStyle = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcVariant = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtmpSizeSet = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgtcHistory = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgtmpColor = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgSize = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgPurchaseAcc = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgtcPendingVNo = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcPendingDate = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcPendingRefBillNo = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcPendingRefBillDate = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcPendingQty = new EntryDataGridReadOnlyQtyColumn());
            dgBody.Columns.Add(dgtcPendingBalanceQty = new EntryDataGridReadOnlyQtyColumn());
            dgBody.Columns.Add(dgUnit = new EntryDataGridTemplateColumn());
            dgBody.Columns.Add(dgtcCF = new EntryDataGridReadOnlyQtyColumn());
            dgBody.Columns.Add(dgtcQty = new EntryDataGridQtyColumn());
            dgBody.Columns.Add(dgtcQtyInBase = new EntryDataGridReadOnlyQtyColumn());
            dgBody.Columns.Add(dgtcFreeUnit = new EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcFreeCF = new EntryDataGridReadOnlyQtyColumn());
            dgBody.Columns.Add(dgtcFreeQty = new EntryDataGridQtyColumn());
            dgBody.Columns.Add(dgtcTotalWeight = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcRate = new EntryDataGridRateColumn());
            dgBody.Columns.Add(dgtcMRP = new EntryDataGridAmountColumn());
            dgBody.Columns.Add(dgtcMRPAmount = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcInclRate = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcPRate = new EntryDataGridRateColumn());
            dgBody.Columns.Add(dgtcProfitPerc = new EntryDataGridRateColumn());
            dgBody.Columns.Add(dgtcSalesRate = new EntryDataGridRateColumn());
            dgBody.Columns.Add(dgtcSalesRateInCC = new EntryDataGridReadOnlyRateColumn());
            dgBody.Columns.Add(dgtcGross = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcInclGross = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcGrossInCC = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcDiscRate = new EntryDataGridPercentageColumn());
            dgBody.Columns.Add(dgtcDisc = new EntryDataGridAmountColumn());
            dgBody.Columns.Add(dgtcInclDisc = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcDiscInCC = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcAddlDiscBase = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcInclAddlDiscBase = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcAddlDiscRate = new EntryDataGridPercentageColumn());
            dgBody.Columns.Add(dgtcAddlDisc = new EntryDataGridAmountColumn());
            dgBody.Columns.Add(dgtcInclAddlDisc = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcTotalDisc = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcInclTotalDisc = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcGrossMinusDisc = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcAssVal = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcBEDRate = new EntryDataGridReadOnlyRateColumn());
            dgBody.Columns.Add(dgtcBED = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcSTRate = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcST = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcEdCessRate = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcEdCess = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcSHEdCessRate = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcSHEdCess = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcVATRate = new EntryDataGridReadOnlyRateColumn());
            dgBody.Columns.Add(dgtcVAT = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcVATInCC = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcCSTRate = new EntryDataGridReadOnlyRateColumn());
            dgBody.Columns.Add(dgtcCST = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcNet = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcNetInCC = new EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgComboExecutive = new EntryDataGridComboBoxColumn());
            dgBody.Columns.Add(dgtcLineInfo = new EntryDataGridTextColumn());
            dgBody.Columns.Add(dgtcNarration1 = new EntryDataGridTextColumn());

            Grid.SetRow(dgBody, 0);
            bodyGrid.Children.Add(dgBody);

            #endregion Body

            #region Footer

            dgFooter = new EntryFooterDataGrid();
            dgFooter.Columns.Add(dgtcFtrProductAlias = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtmpFtrProduct = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrImage = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrCode = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrDescription = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrBalance = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrGroup = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrWeight = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrBrand = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrCategory = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrSubCategory = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrType = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrSubType = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrStyle = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrVariant = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrSizeSet = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrHistory = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrColor = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrSize = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtmpFtrPurchaseAcc = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrPendingVNo = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrPendingDate = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrPendingRefBillNo = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrPendingRefBillDate = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrPendingQty = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrPendingBalanceQty = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtmpFtrUnit = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrCF = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrQty = new EntryDataGridQtyColumn());
            dgFooter.Columns.Add(dgtcFtrQtyInBase = new EntryDataGridQtyColumn());
            dgFooter.Columns.Add(dgtcFtrFreeUnit = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrFreeCF = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrFreeQty = new EntryDataGridQtyColumn());
            dgFooter.Columns.Add(dgtcFtrTotalWeight = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrMRP = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrMRPAmount = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrInclRate = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrPRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrProfitPerc = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrSRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrSRateInCC = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrGross = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrInclGross = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrGrossInCC = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrDiscRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrDisc = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrInclDisc = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrDiscInCC = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrAddlDiscBase = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrInclAddlDiscBase = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrAddlDiscRate = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrAddlDisc = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrInclAddlDisc = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrTotalDisc = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrInclTotalDisc = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrGMD = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrAssVal = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrBEDRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrBED = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrSTRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrST = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrEdCessRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrEdCess = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrSHEdCessRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrSHEdCess = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrVATRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrVAT = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrVATInCC = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrCSTRate = new EntryDataGridRateColumn());
            dgFooter.Columns.Add(dgtcFtrCST = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrNet = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcFtrNetInCC = new EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtmpFtrExecutive = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrLineInfo = new EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrNarration1 = new EntryDataGridTextColumn());

            Grid.SetRow(dgFooter, 1);
            bodyGrid.Children.Add(dgFooter);

            #endregion Footer

            #region Custom Run Binding

            wpCustomRunBinding = new WrapPanel();
            wpCustomRunBinding.Children.Add(starProductAlias = new Label());
            wpCustomRunBinding.Children.Add(starConsignmentNo = new Label());
            wpCustomRunBinding.Children.Add(starPartNo2 = new Label());
            wpCustomRunBinding.Children.Add(starBrand = new Label());
            wpCustomRunBinding.Children.Add(starCategory = new Label());
            wpCustomRunBinding.Children.Add(starSubCategory = new Label());
            wpCustomRunBinding.Children.Add(starColor = new Label());
            wpCustomRunBinding.Children.Add(starSize = new Label());
            wpCustomRunBinding.Children.Add(starManualBarcode = new Label());
            wpCustomRunBinding.Children.Add(starIsUnique = new Label());
            wpCustomRunBinding.Children.Add(starRate = new Label());
            wpCustomRunBinding.Children.Add(starMRP = new Label());
            wpCustomRunBinding.Children.Add(starMRPAmount = new Label());
            wpCustomRunBinding.Children.Add(starGross = new Label());
            wpCustomRunBinding.Children.Add(starGrossInCC = new Label());
            wpCustomRunBinding.Children.Add(starDiscRate = new Label());
            wpCustomRunBinding.Children.Add(starDisc = new Label());
            wpCustomRunBinding.Children.Add(starDiscInCC = new Label());
            wpCustomRunBinding.Children.Add(starAddlDiscRate = new Label());
            wpCustomRunBinding.Children.Add(starAddlDisc = new Label());
            wpCustomRunBinding.Children.Add(starVATRate = new Label());
            wpCustomRunBinding.Children.Add(starVAT = new Label());
            wpCustomRunBinding.Children.Add(starVATInCC = new Label());
            wpCustomRunBinding.Children.Add(starCSTRate = new Label());
            wpCustomRunBinding.Children.Add(starCST = new Label());
            wpCustomRunBinding.Children.Add(starNet = new Label());
            wpCustomRunBinding.Children.Add(starNetInCC = new Label());
            wpCustomRunBinding.Children.Add(starExecutive = new Label());
            wpCustomRunBinding.Children.Add(starLineInfo = new Label());

            Grid.SetRow(wpCustomRunBinding, 2);
            bodyGrid.Children.Add(wpCustomRunBinding);

            Grid.SetRow(svDataGrid, 2);
            mainGridPanel.Children.Add(svDataGrid);

            #endregion Custom Run Binding

            Content = mainGridPanel;
        }

        #endregion Layout
    }
}
