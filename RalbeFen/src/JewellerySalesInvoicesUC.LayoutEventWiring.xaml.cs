/*
 * Declares the named WPF elements of this UserControl as internal fields and attaches handler
 * methods of the class to their events. The fields fall into sections: general layout, header
 * entries, summary totals, serial-number entry, body-grid columns, footer-grid columns and a row
 * of indicator labels. ConnectLayoutEvents subscribes to clicks, check-state changes and keyboard
 * input on some of these fields. It reads every field it touches, so each of those must already
 * refer to a live element when it runs. Each call adds another subscription, so a second call
 * would make every listed handler fire twice per event.
 */
using GarlaRex.ControlFactory;
using TalleTor.Rules;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySales.xaml
    /// </summary>
    public partial class JewellerySalesInvoicesUC : UserControl, ITransaction
    {
        #region Layout elements

        internal CustomGrid mainGridPanel;
        internal RowDefinition hrd;
        internal RowDefinition brd;
        internal WrapPanel wpVoucherDisplay;
        internal Label lblEmpty;
        /// <summary>
        /// None of these fields has an initializer, so each holds null until assigned.
        /// ConnectLayoutEvents subscribes to the Click of each button from here to btnBrowse and to
        /// the Checked and Unchecked events of chbxImport. All of them must therefore be set before
        /// that method runs.
        /// </summary>
        internal CustomButton btnChargesDeductions;
        internal CustomButton btnPay;
        internal CustomButton btnBillsAdjustment;
        internal CustomButton btnOldGold;
        internal CustomButton btnLCI;
        internal CustomButton btnExchange;
        internal CustomButton btnSearchPanel;
        internal CustomButton btnCreditVouchers;
        internal CheckBox chbxInclusive;
        internal CheckBox chbxImport;
        internal CustomButton btnGSF;
        internal CustomButton btnBrowse;

        // Header
        internal CustomGrid headerGrid;
        /// <summary>
        /// Most header entries are declared as a group sharing a name suffix: a
        /// HorizontalStackPanel prefixed sp, a CustomLabel prefixed lbl, then an editor such as a
        /// combo box, text box, date picker or button. Renaming one member means updating every
        /// reference to it, including the subscriptions in ConnectLayoutEvents.
        /// </summary>
        internal CustomGroupBox gbSales;
        internal CustomScrollViewer svheaderSalesTransaction;
        internal VerticalWrapPanel wpHeader;
        internal HorizontalStackPanel spDate;
        internal CustomLabel lblDate;
        /// <summary>
        /// This is a HeaderDatePicker, while the three other date fields in the header (dpDueDate,
        /// dpRefBillDate, dpLRDate) are declared as TransDatePicker.
        /// </summary>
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
        /// <summary>
        /// The only header editor typed as a DecimalTextBox. The others are combo boxes, text
        /// boxes, date pickers or buttons.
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
        /// comboPartyAlias and comboParty are the only CustomPartyComboBox fields.
        /// ConnectLayoutEvents still attaches plain TextCompositionEventHandler and KeyEventHandler
        /// delegates to them, so their handler signatures must match those delegate types.
        /// </summary>
        internal CustomPartyComboBox comboPartyAlias;
        internal HorizontalStackPanel spLCardNo;
        internal CustomLabel lblLCardNo;
        internal CustomTextBox txtLCardNo;
        internal HorizontalStackPanel spParty;
        internal CustomLabel lblParty;
        internal CustomPartyComboBox comboParty;
        internal HorizontalStackPanel spGetProducts;
        internal CustomLabel lblGetProducts;
        internal CustomButton btnGetProducts;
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
        internal CustomButton btnPendingOrders;
        internal HorizontalStackPanel spPendingByLCardNo;
        internal CustomLabel lblPendingByLCardNo;
        internal CustomButton btnPendingByLCardNo;
        internal HorizontalStackPanel spContraAccount;
        internal CustomLabel lblContraAccount;
        internal CustomComboBox comboContraAccount;
        internal HorizontalStackPanel spContraAccountBalance;
        internal CustomLabel lblContraAccountBalance;
        internal CustomTextBox txtContraAccountBalance;
        internal HorizontalStackPanel spCashBillAccount;
        internal CustomLabel lblCashBillAccount;
        internal CustomComboBox comboCashBillAccount;
        internal HorizontalStackPanel spsiDescription;
        internal CustomLabel lblsiDescription;
        internal CustomTextBox txtsiDescription;
        internal HorizontalStackPanel spLoyalityAccount;
        internal CustomLabel lblLoyalityAccount;
        internal CustomComboBox comboLoyalityAccount;
        internal HorizontalStackPanel spOldGoldAccount;
        internal CustomLabel lblOldGoldAccount;
        internal CustomComboBox comboOldGoldAccount;
        internal HorizontalStackPanel spTaxClass;
        internal CustomLabel lblTaxClass;
        internal CustomComboBox comboTaxClass;
        internal HorizontalStackPanel spPriceList;
        internal CustomLabel lblPriceList;
        internal CustomComboBox comboPriceList;
        internal HorizontalStackPanel spDiscStructure;
        internal CustomLabel lblDiscStructure;
        internal CustomComboBox comboDiscStructure;
        internal HorizontalStackPanel spVoucherType;
        internal CustomLabel lblVoucherType;
        internal CustomComboBox comboVoucherType;
        internal HorizontalStackPanel spAgent;
        internal CustomLabel lblAgent;
        internal CustomComboBox comboAgent;
        internal HorizontalStackPanel spTransporter;
        internal CustomLabel lblTransporter;
        internal CustomComboBox comboTransporter;
        internal HorizontalStackPanel spExecutive;
        internal CustomLabel lblExecutive;
        internal CustomComboBox comboExecutive;
        internal HorizontalStackPanel spCostCentre;
        internal CustomLabel lblCostCentre;
        internal CustomComboBox comboCostCentre;
        internal HorizontalStackPanel spDivision;
        internal CustomLabel lblDivision;
        internal CustomComboBox comboDivision;
        internal HorizontalStackPanel spMobileNo;
        internal CustomLabel lblMobileNo;
        internal CustomTextBox txtMobileNo;
        internal HorizontalStackPanel spCustomer;
        internal CustomLabel lblCustomer;
        internal CustomTextBox txtCustomer;
        internal HorizontalStackPanel spAddress1;
        internal CustomLabel lblAddress1;
        internal CustomTextBox txtAddress1;
        internal HorizontalStackPanel spAddress2;
        internal CustomLabel lblAddress2;
        internal CustomTextBox txtAddress2;
        internal HorizontalStackPanel spAddress3;
        internal CustomLabel lblAddress3;
        internal CustomTextBox txtAddress3;
        internal HorizontalStackPanel spEmail;
        internal CustomLabel lblEmail;
        internal CustomTextBox txtEmail;
        internal HorizontalStackPanel spCopyVNo;
        internal CustomLabel lblCopyVNo;
        /// <summary>
        /// The only header group declared with two controls after its label: this
        /// TextBoxInStakePanel and btnCopyFill. The button's Click is subscribed in
        /// ConnectLayoutEvents.
        /// </summary>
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
        /// <summary>
        /// A menu item rather than a button. Its Click is subscribed in ConnectLayoutEvents with
        /// the same RoutedEventHandler delegate type the buttons use.
        /// </summary>
        internal CustomMenuItem remarksNotePad;
        /// <summary>
        /// From here to lblCreditVouchers, each group declares only its stack panel and label. The
        /// controls sharing their suffixes (btnChargesDeductions, btnPay, btnBillsAdjustment,
        /// btnOldGold, btnLCI, chbxInclusive, btnExchange, chbxImport, btnCreditVouchers) are
        /// declared in the first block of fields.
        /// </summary>
        internal HorizontalStackPanel spChargesDeductions;
        internal CustomLabel lblChargesDeductions;
        internal HorizontalStackPanel spPay;
        internal CustomLabel lblPay;
        internal HorizontalStackPanel spBillsAdjustment;
        internal CustomLabel lblBillsAdjustment;
        internal HorizontalStackPanel spOldGold;
        internal CustomLabel lblOldGold;
        internal HorizontalStackPanel spLCI;
        internal CustomLabel lblLCI;
        internal HorizontalStackPanel spInclusive;
        internal CustomLabel lblInclusive;
        internal HorizontalStackPanel spExchange;
        internal CustomLabel lblExchange;
        internal HorizontalStackPanel spImport;
        internal CustomLabel lblImport;
        internal HorizontalStackPanel spCreditVouchers;
        internal CustomLabel lblCreditVouchers;

        // Summary
        internal CustomGroupBox gbSummary;
        /// <summary>
        /// Summary groups follow the same sp, lbl and editor naming as the header. Every editor
        /// here is a DecimalTextBox except comboRoundoffType, a CustomComboBox. ConnectLayoutEvents
        /// attaches no handlers to any field in this section.
        /// </summary>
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
        internal HorizontalStackPanel spCreditVoucher;
        internal CustomLabel lblCreditVoucher;
        internal DecimalTextBox txtCreditVoucher;
        internal HorizontalStackPanel spCreditVoucherAmount;
        internal CustomLabel lblCreditVoucherAmount;
        internal DecimalTextBox txtCreditVoucherAmount;
        internal HorizontalStackPanel spBillDiscRate;
        internal CustomLabel lblBillDiscRate;
        internal DecimalTextBox txtBillDiscRate;
        internal HorizontalStackPanel spBillDisc;
        internal CustomLabel lblBillDisc;
        internal DecimalTextBox txtBillDisc;
        internal HorizontalStackPanel spTotalBillDisc;
        internal CustomLabel lblTotalBillDisc;
        internal DecimalTextBox txtTotalBillDisc;
        internal HorizontalStackPanel spRoundoffType;
        internal CustomLabel lblRoundoffType;
        internal CustomComboBox comboRoundoffType;
        internal HorizontalStackPanel spRoundoff;
        internal CustomLabel lblRoundoff;
        internal DecimalTextBox txtRoundoff;
        internal HorizontalStackPanel spBillValue;
        internal CustomLabel lblBillValue;
        internal DecimalTextBox txtBillValue;
        internal HorizontalStackPanel spOldGoldSOValue;
        internal CustomLabel lblOldGoldSOValue;
        internal DecimalTextBox txtOldGoldSOValue;
        internal HorizontalStackPanel spOldGoldValue;
        internal CustomLabel lblOldGoldValue;
        internal DecimalTextBox txtOldGoldValue;
        internal HorizontalStackPanel spAdjusted;
        internal CustomLabel lblAdjusted;
        internal DecimalTextBox txtAdjusted;
        internal HorizontalStackPanel spExchangeAmount;
        internal CustomLabel lblExchangeAmount;
        internal DecimalTextBox txtExchangeAmount;
        internal HorizontalStackPanel spPayments;
        internal CustomLabel lblPayments;
        internal DecimalTextBox txtPayments;
        internal HorizontalStackPanel spBalance;
        internal CustomLabel lblBalance;
        internal DecimalTextBox txtBalance;

        // Serial no
        internal CustomGroupBox gbSerialNo;
        /// <summary>
        /// txtSerialNo, comboWSProduct and btnAdd are the inputs of this section that
        /// ConnectLayoutEvents wires. spOR and lblor declare a group with no editor, and lblor
        /// keeps its lowercase spelling wherever it is referenced.
        /// </summary>
        internal CustomScrollViewer svheaderSerialNo;
        internal VerticalWrapPanel wpSerialNo;
        internal HorizontalStackPanel spSerialNo;
        internal CustomLabel lblSerialNo;
        internal CustomTextBox txtSerialNo;
        internal HorizontalStackPanel spOR;
        internal CustomLabel lblor;
        internal HorizontalStackPanel spWSProduct;
        internal CustomLabel lblWSProduct;
        internal CustomComboBox comboWSProduct;
        internal HorizontalStackPanel spAdd;
        internal CustomLabel lblAdd;
        internal CustomButton btnAdd;

        // Body grid
        internal CustomScrollViewer svDataGrid;
        internal CustomGrid bodyGrid;
        /// <summary>
        /// The 58 body column fields from dgtmpProduct to dgtmpDA are declared in the same order as
        /// the 58 footer column fields below. Go by the declared type, not the name prefix:
        /// dgtcImage, dgSalesAcc, dgUnit and dgtcStoneDetails are template columns just like
        /// dgtmpProduct and dgtmpDA.
        /// </summary>
        internal EntryDataGrid dgBody;
        internal EntryDataGridTemplateColumn dgtmpProduct;
        internal EntryDataGridTemplateColumn dgtcImage;
        internal EntryDataGridReadOnlyTextColumn dgtcCode;
        internal EntryDataGridReadOnlyTextColumn dgtcDescription;
        internal EntryDataGridReadOnlyTextColumn dgtcHSN;
        internal EntryDataGridReadOnlyQtyColumn dgtcBalance;
        internal EntryDataGridReadOnlyTextColumn dgtcGroup;
        internal EntryDataGridComboBoxColumn dgComboColor;
        internal EntryDataGridComboBoxColumn dgComboSize;
        internal EntryDataGridComboBoxColumn dgComboRack;
        internal EntryDataGridTemplateColumn dgSalesAcc;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingOrderVNo;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingOrderDate;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingOrderRefBillNo;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingOrderRefBillDate;
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty;
        internal EntryDataGridTemplateColumn dgUnit;
        internal EntryDataGridReadOnlyQtyColumn dgtcCF;
        internal EntryDataGridQtyColumn dgtcQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
        internal EntryDataGridQtyColumn dgtcWeight;
        internal EntryDataGridReadOnlyQtyColumn dgtcGrossWeight;
        internal EntryDataGridAmountColumn dgtcGold;
        internal EntryDataGridReadOnlyAmountColumn dgtcGoldAmount;
        /// <summary>
        /// dgtcWastagePercentage and dgtcDiscRate are the only columns of the dependency percentage
        /// type. Their footer counterparts are declared as EntryDataGridRateColumn.
        /// </summary>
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
        internal EntryDataGridDependencyPercentageColumn dgtcDiscRate;
        internal EntryDataGridAmountColumn dgtcDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcDiscInCC;
        internal EntryDataGridReadOnlyAmountColumn dgtcGrossMinusDisc;
        internal EntryDataGridReadOnlyRateColumn dgtcSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcST;
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT;
        internal EntryDataGridReadOnlyAmountColumn dgtcVATInCC;
        internal EntryDataGridReadOnlyRateColumn dgtcCSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcCST;
        internal EntryDataGridReadOnlyRateColumn dgtcEdCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcNet;
        internal EntryDataGridReadOnlyAmountColumn dgtcNetInCC;
        internal EntryDataGridComboBoxColumn dgComboExecutive;
        internal EntryDataGridTextColumn dgtcLineInfo;
        internal EntryDataGridTextColumn dgtcNarration1;
        internal EntryDataGridTextColumn dgtcNarration5;
        internal EntryDataGridTemplateColumn dgtmpDA;

        // Footer grid
        internal EntryFooterDataGrid dgFooter;
        /// <summary>
        /// Footer columns pair one to one, in order, with the body columns above. Most names swap
        /// the body prefix for dgtcFtr, but dgtcFtrStoneCharge pairs with dgtcStoneCharges and
        /// dgtcFtrGMD with dgtcGrossMinusDisc. Types do not always follow the body either:
        /// dgtcFtrBalance, dgtcFtrCF, dgtcFtrPendingQty and dgtcFtrPendingBalanceQty are text
        /// columns although their body columns are quantity columns.
        /// </summary>
        internal EntryDataGridTextColumn dgtcFtrProduct;
        internal EntryDataGridTextColumn dgtcFtrImage;
        internal EntryDataGridTextColumn dgtcFtrCode;
        internal EntryDataGridTextColumn dgtcFtrDescription;
        internal EntryDataGridTextColumn dgtcFtrHSN;
        internal EntryDataGridTextColumn dgtcFtrBalance;
        internal EntryDataGridTextColumn dgtcFtrGroup;
        internal EntryDataGridTextColumn dgtcFtrColor;
        internal EntryDataGridTextColumn dgtcFtrSize;
        internal EntryDataGridTextColumn dgtcFtrRack;
        internal EntryDataGridTextColumn dgtcFtrSalesAcc;
        internal EntryDataGridTextColumn dgtcFtrPendingOrderVNo;
        internal EntryDataGridTextColumn dgtcFtrPendingOrderDate;
        internal EntryDataGridTextColumn dgtcFtrPendingOrderRefBillNo;
        internal EntryDataGridTextColumn dgtcFtrPendingOrderRefBillDate;
        internal EntryDataGridTextColumn dgtcFtrPendingQty;
        internal EntryDataGridTextColumn dgtcFtrPendingBalanceQty;
        internal EntryDataGridTextColumn dgtcFtrUnit;
        internal EntryDataGridTextColumn dgtcFtrCF;
        internal EntryDataGridQtyColumn dgtcFtrQty;
        internal EntryDataGridQtyColumn dgtcFtrQtyInBase;
        internal EntryDataGridQtyColumn dgtcFtrWeight;
        internal EntryDataGridQtyColumn dgtcFtrGrossWeight;
        internal EntryDataGridAmountColumn dgtcFtrGold;
        internal EntryDataGridAmountColumn dgtcFtrGoldAmount;
        internal EntryDataGridRateColumn dgtcFtrWastagePercentage;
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
        internal EntryDataGridRateColumn dgtcFtrDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrDisc;
        internal EntryDataGridAmountColumn dgtcFtrDiscInCC;
        internal EntryDataGridAmountColumn dgtcFtrGMD;
        internal EntryDataGridRateColumn dgtcFtrSTRate;
        internal EntryDataGridAmountColumn dgtcFtrST;
        internal EntryDataGridRateColumn dgtcFtrVATRate;
        internal EntryDataGridAmountColumn dgtcFtrVAT;
        internal EntryDataGridAmountColumn dgtcFtrVATInCC;
        internal EntryDataGridRateColumn dgtcFtrCSTRate;
        internal EntryDataGridAmountColumn dgtcFtrCST;
        internal EntryDataGridRateColumn dgtcFtrEdCessRate;
        internal EntryDataGridAmountColumn dgtcFtrEdCess;
        internal EntryDataGridAmountColumn dgtcFtrNet;
        internal EntryDataGridAmountColumn dgtcFtrNetInCC;
        internal EntryDataGridTextColumn dgtcFtrExecutive;
        internal EntryDataGridTextColumn dgtcFtrLineInfo;
        internal EntryDataGridTextColumn dgtcFtrNarration1;
        internal EntryDataGridTextColumn dgtcFtrNarration5;
        internal EntryDataGridTextColumn dgtcFtrDA;

        // Run binding indicators
        internal WrapPanel wpCustomRunBinding;
        /// <summary>
        /// Thirteen plain WPF Label fields named star plus a suffix. Eleven suffixes match body
        /// columns (StoneCF, StoneWeight, StoneCharges, VATRate, VAT, Net, Color, Size, LineInfo,
        /// Narration1, Narration5) and two match header combo boxes (Location, StorageBin).
        /// starstarStoneCharges carries the prefix twice and must be referenced by that exact name.
        /// </summary>
        internal Label starStoneCF;
        internal Label starStoneWeight;
        internal Label starstarStoneCharges;
        internal Label starVATRate;
        internal Label starVAT;
        internal Label starNet;
        internal Label starColor;
        internal Label starSize;
        internal Label starLocation;
        internal Label starLineInfo;
        internal Label starStorageBin;
        internal Label starNarration1;
        internal Label starNarration5;

        #endregion

        /// <summary>
        /// Attaches the event handlers of the layout elements
        /// </summary>
        private void ConnectLayoutEvents()
        {
            // Every += adds one more delegate to the event rather than replacing an earlier one.
            // Each field is dereferenced once, so a field still null throws a
            // NullReferenceException at its line, and every subscription after it is never
            // attached.
            btnChargesDeductions.Click += new RoutedEventHandler(btnChargesDeductions_Click);
            btnPay.Click += new RoutedEventHandler(btnPay_Click);
            btnBillsAdjustment.Click += new RoutedEventHandler(btnBillsAdjustment_Click);
            btnOldGold.Click += new RoutedEventHandler(btnOldGold_Click);
            btnLCI.Click += new RoutedEventHandler(btnLCI_Click);
            btnExchange.Click += new RoutedEventHandler(btnExchange_Click);
            btnSearchPanel.Click += new RoutedEventHandler(btnSearchPanel_Click);
            btnCreditVouchers.Click += new RoutedEventHandler(btnCreditVouchers_Click);
            // Checked runs when IsChecked becomes true and Unchecked when it becomes false,
            // whether the change comes from the user or from code. A change made before these
            // lines run reaches neither handler, and a three-state box raises Indeterminate, which
            // neither handler receives.
            chbxImport.Checked += new RoutedEventHandler(chbxImport_Checked);
            chbxImport.Unchecked += new RoutedEventHandler(chbxImport_Unchecked);
            btnGSF.Click += new RoutedEventHandler(btnGSF_Click);
            btnBrowse.Click += new RoutedEventHandler(btnBrowse_Click);

            // PreviewTextInput tunnels to the combo box before it processes typed characters and
            // carries only produced text, not keys such as arrows, Enter or Tab; PreviewKeyDown
            // receives those keys. A handler that sets e.Handled to true in either event stops the
            // control from acting on that input.
            comboBranch.PreviewTextInput += new TextCompositionEventHandler(comboBranch_PreviewTextInput);
            comboBranch.PreviewKeyDown += new KeyEventHandler(comboBranch_PreviewKeyDown);

            // The party alias combo gets the same two preview handlers as the branch combo and,
            // like it, no PreviewKeyUp handler.
            comboPartyAlias.PreviewTextInput += new TextCompositionEventHandler(comboPartyAlias_PreviewTextInput);
            comboPartyAlias.PreviewKeyDown += new KeyEventHandler(comboPartyAlias_PreviewKeyDown);

            comboParty.PreviewTextInput += new TextCompositionEventHandler(comboParty_PreviewTextInput);
            comboParty.PreviewKeyDown += new KeyEventHandler(comboParty_PreviewKeyDown);
            // PreviewKeyUp arrives when the key is released, after the key-down and text-input
            // events of that keystroke have run. The handler therefore sees the combo box after it
            // has taken in the keystroke.
            comboParty.PreviewKeyUp += new KeyEventHandler(comboParty_PreviewKeyUp);

            // Plain click subscriptions for the three header buttons. Nothing here depends on
            // their order relative to the combo box handlers.
            btnGetProducts.Click += new RoutedEventHandler(btnGetProducts_Click);
            btnPendingOrders.Click += new RoutedEventHandler(btnPendingOrders_Click);
            btnPendingByLCardNo.Click += new RoutedEventHandler(btnPendingByLCardNo_Click);

            // Contra, loyalty and old-gold accounts receive the full set of text, key-down and
            // key-up preview handlers. The cash-bill account, like the branch and party alias
            // combos, receives only text and key-down.
            comboContraAccount.PreviewTextInput += new TextCompositionEventHandler(comboContraAccount_PreviewTextInput);
            comboContraAccount.PreviewKeyDown += new KeyEventHandler(comboContraAccount_PreviewKeyDown);
            comboContraAccount.PreviewKeyUp += new KeyEventHandler(comboContraAccount_PreviewKeyUp);

            comboCashBillAccount.PreviewTextInput += new TextCompositionEventHandler(comboCashBillAccount_PreviewTextInput);
            comboCashBillAccount.PreviewKeyDown += new KeyEventHandler(comboCashBillAccount_PreviewKeyDown);

            comboLoyalityAccount.PreviewTextInput += new TextCompositionEventHandler(comboLoyalityAccount_PreviewTextInput);
            comboLoyalityAccount.PreviewKeyDown += new KeyEventHandler(comboLoyalityAccount_PreviewKeyDown);
            comboLoyalityAccount.PreviewKeyUp += new KeyEventHandler(comboLoyalityAccount_PreviewKeyUp);

            comboOldGoldAccount.PreviewTextInput += new TextCompositionEventHandler(comboOldGoldAccount_PreviewTextInput);
            comboOldGoldAccount.PreviewKeyDown += new KeyEventHandler(comboOldGoldAccount_PreviewKeyDown);
            comboOldGoldAccount.PreviewKeyUp += new KeyEventHandler(comboOldGoldAccount_PreviewKeyUp);

            // The copy-fill button and the remarks menu item both use RoutedEventHandler, so their
            // handler methods take an object sender and RoutedEventArgs.
            btnCopyFill.Click += new RoutedEventHandler(btnCopyFill_Click);
            remarksNotePad.Click += new RoutedEventHandler(remarksNotePad_Click);

            // AddHandler without the handledEventsToo argument attaches to the bubbling KeyDown
            // routed event, the same event the KeyDown CLR event wraps. Any key that the text box
            // itself or a preview handler marks handled never reaches txtSerialNo_KeyDown.
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtSerialNo_KeyDown));

            // Although attached first, this bubbling KeyDown handler runs after
            // comboWSProduct_PreviewKeyDown for the same keystroke, because WPF raises the
            // tunneling preview event before the bubbling one. If the preview handler sets
            // e.Handled, this handler is skipped.
            comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSProduct_KeyDown));
            // Loaded can run more than once for the same combo box if it is removed from the
            // visual tree and added again, so its handler may see repeated calls.
            comboWSProduct.Loaded += new RoutedEventHandler(comboWSProduct_Loaded);
            comboWSProduct.PreviewTextInput += new TextCompositionEventHandler(comboWSProduct_PreviewTextInput);
            // The serial-number product combo is the only control given both a preview key-down
            // handler and a bubbling KeyDown handler, plus text, key-up and Loaded subscriptions.
            comboWSProduct.PreviewKeyDown += new KeyEventHandler(comboWSProduct_PreviewKeyDown);
            comboWSProduct.PreviewKeyUp += new KeyEventHandler(comboWSProduct_PreviewKeyUp);

            // The last subscription, attached only if every earlier field was non-null, since an
            // exception on an earlier line ends the method before reaching here.
            btnAdd.Click += new RoutedEventHandler(btnAdd_Click);
        }
    }
}
