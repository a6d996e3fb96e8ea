/*
 * Declares the controls of an entry screen whose body grid carries quantity, gold, wastage, stone,
 * tax and net columns, and subscribes its interactive controls to their handlers. The fields fall
 * into five blocks: header fields, summary totals, a serial-number or product quick-add strip, the
 * body grid with a matching footer grid, and a set of star-prefixed labels. Most header and
 * summary fields are declared as a HorizontalStackPanel, its CustomLabel and one input control.
 * AttachLayoutEvents reads these fields, so they must already refer to live controls when it runs.
 * It should also run only once per instance, because each call adds another subscription to every
 * event it touches.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Rules;
using ZendaVan;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace RalbeFen
{
    public partial class JewellerySalesReturnsUC : UserControl,ITransaction
    {
        #region Layout Elements
        /// <summary>
        /// Root grid of the control. hrd and brd are RowDefinition references, which lets code read
        /// or change those rows' Height.
        /// </summary>
        internal CustomGrid mainGridPanel;
        internal RowDefinition hrd;
        internal RowDefinition brd;
        internal WrapPanel wpVoucherDisplay;
        internal Label lblEmpty;
        /// <summary>
        /// Each button and check box declared here gets a handler in AttachLayoutEvents except
        /// chbxInclusive, which that method leaves unsubscribed. The check boxes in this group are
        /// plain WPF CheckBox, not the CustomCheckBox used for cbAgainstInvNo.
        /// </summary>
        internal CustomButton btnChargesDeductions;
        internal CustomButton btnPay;
        internal CustomButton btnBillsAdjustment;
        internal CheckBox chbxInclusive;
        internal CheckBox chbxImport;
        internal CustomButton btnGSF;
        internal CustomButton btnBrowse;
        internal CustomButton btnBarcode;
        internal CheckBox chbxFillBalance;
        /// <summary>
        /// headerGrid and gbSales hold the header area; its fields sit in wpHeader, a
        /// VerticalWrapPanel inside a scroll viewer.
        /// </summary>
        internal CustomGrid headerGrid;
        internal CustomGroupBox gbSales;
        internal CustomScrollViewer svheaderSalesTransaction;
        internal VerticalWrapPanel wpHeader;

        /// <summary>
        /// From here each header field is a triple of a HorizontalStackPanel, its CustomLabel and
        /// one input. The input's type limits what the field takes: DecimalTextBox for numbers such
        /// as txtExchangeRate, CustomComboBox for list choices, date pickers for dates and
        /// CustomTextBox for free text.
        /// </summary>
        internal HorizontalStackPanel spDate;
        internal CustomLabel lblDate;
        /// <summary>
        /// dpDate is the only HeaderDatePicker; the other picker fields, dpDueDate, dpRefBillDate
        /// and dpLRDate, are TransDatePicker.
        /// </summary>
        internal HeaderDatePicker dpDate;
        internal HorizontalStackPanel spBranch;
        internal CustomLabel lblBranch;
        /// <summary>
        /// comboBranch is one of the combo boxes that AttachLayoutEvents hooks at the
        /// keyboard-preview level.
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
        internal DecimalTextBox txtExchangeRate;
        internal HorizontalStackPanel spLocation;
        internal CustomLabel lblLocation;
        internal CustomComboBox comboLocation;
        internal HorizontalStackPanel spStorageBin;
        internal CustomLabel lblStorageBin;
        internal CustomComboBox comboStorageBin;
        internal HorizontalStackPanel spAgainstInvNo;
        internal CustomLabel lblAgainstInvNo;
        /// <summary>
        /// cbAgainstInvNo is a CustomCheckBox, and both its Checked and Unchecked events are wired,
        /// so code runs on each change of state.
        /// </summary>
        internal CustomCheckBox cbAgainstInvNo;
        internal HorizontalStackPanel spInvNo;
        internal CustomLabel lblInvNo;
        /// <summary>
        /// This row holds four controls instead of three: txtInvNo, a TextBoxInStakePanel, is
        /// paired with btnInvFill. spCopyVNo, with txtCopyVNo and btnCopyFill, and spDiscRate, with
        /// txtDiscRate and btnDiscUpdate, follow the same four-control shape.
        /// </summary>
        internal TextBoxInStakePanel txtInvNo;
        internal CustomButton btnInvFill;
        internal HorizontalStackPanel spInvDate;
        internal CustomLabel lblInvDate;
        /// <summary>
        /// The invoice date and the later reference-bill dates shown as txtInvDate and
        /// txtInvRefBillDate are CustomTextBox fields, not date pickers, so their values arrive as
        /// text.
        /// </summary>
        internal CustomTextBox txtInvDate;
        internal HorizontalStackPanel spPartyAlias;
        internal CustomLabel lblPartyAlias;
        /// <summary>
        /// comboPartyAlias and comboParty are the only CustomPartyComboBox fields; both get
        /// PreviewTextInput and PreviewKeyDown handlers, and comboParty also gets PreviewKeyUp.
        /// </summary>
        internal CustomPartyComboBox comboPartyAlias;
        internal HorizontalStackPanel spParty;
        internal CustomLabel lblParty;
        internal CustomPartyComboBox comboParty;
        internal HorizontalStackPanel spInvRefBillNo;
        internal CustomLabel lblInvRefBillNo;
        internal CustomTextBox txtInvRefBillNo;
        internal HorizontalStackPanel spInvRefBillDate;
        internal CustomLabel lblInvRefBillDate;
        internal CustomTextBox txtInvRefBillDate;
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
        internal HorizontalStackPanel spContraAccount;
        internal CustomLabel lblContraAccount;
        /// <summary>
        /// comboContraAccount is wired like comboParty, with preview handlers for text input, key
        /// down and key up.
        /// </summary>
        internal CustomComboBox comboContraAccount;
        internal HorizontalStackPanel spContraAccountBalance;
        internal CustomLabel lblContraAccountBalance;
        internal CustomTextBox txtContraAccountBalance;
        internal HorizontalStackPanel spTaxClass;
        internal CustomLabel lblTaxClass;
        internal CustomComboBox comboTaxClass;
        internal HorizontalStackPanel spPriceList;
        internal CustomLabel lblPriceList;
        internal CustomComboBox comboPriceList;
        internal HorizontalStackPanel spBarcodePolicy;
        internal CustomLabel lblBarcodePolicy;
        internal CustomComboBox comboBarcodePolicy;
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
        internal HorizontalStackPanel spCustomer;
        internal CustomLabel lblCustomer;
        internal CustomTextBox txtCustomer;
        internal HorizontalStackPanel spMobileNo;
        internal CustomLabel lblMobileNo;
        internal CustomTextBox txtMobileNo;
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
        internal HorizontalStackPanel spDiscRate;
        internal CustomLabel lblDiscRate;
        internal DecimalTextBox txtDiscRate;
        internal CustomButton btnDiscUpdate;
        internal HorizontalStackPanel spRemarks;
        internal CustomLabel lblRemarks;
        internal CustomTextBox txtRemarks;
        /// <summary>
        /// These panel-label pairs, from spChargesDeductions to spFillBalance, have no input
        /// declared beside them, unlike the header rows above.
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
        internal HorizontalStackPanel spBarcode1;
        internal CustomLabel lblBarcode1;
        internal HorizontalStackPanel spFillBalance;
        internal CustomLabel lblFillBalance;

        /// <summary>
        /// Summary block in the same triple layout. Every input is a DecimalTextBox except
        /// comboRoundoffType, a combo box, and txtPayments, a CustomTextBox.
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
        internal CustomTextBox txtPayments;
        internal HorizontalStackPanel spBalance;
        internal CustomLabel lblBalance;
        internal DecimalTextBox txtBalance;

        /// <summary>
        /// Quick-add strip: txtSerialNo and comboWSProduct are two separate entry points divided by
        /// the spOR label row, and btnAdd is wired to btnAdd_Click.
        /// </summary>
        internal CustomGroupBox gbSerialNo;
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

        /// <summary>
        /// bodyGrid inside svDataGrid hosts dgBody, the line-item grid.
        /// </summary>
        internal CustomScrollViewer svDataGrid;
        internal CustomGrid bodyGrid;
        /// <summary>
        /// dgBody's 56 column fields are declared in the same order as dgFooter's. The declared
        /// type separates editable columns from computed ones: for example dgtcQty is an
        /// EntryDataGridQtyColumn, while dgtcQtyInBase beside it is an
        /// EntryDataGridReadOnlyQtyColumn.
        /// </summary>
        internal EntryDataGrid dgBody;
        internal EntryDataGridTemplateColumn dgtmpProductAlias;
        internal EntryDataGridTemplateColumn dgtmpProduct;
        internal EntryDataGridTemplateColumn dgtcImage;
        internal EntryDataGridReadOnlyTextColumn dgtcCode;
        internal EntryDataGridReadOnlyTextColumn dgtcDescription;
        internal EntryDataGridReadOnlyTextColumn dgtcHSN;
        internal EntryDataGridReadOnlyQtyColumn dgtcReturnBalance;
        internal EntryDataGridReadOnlyTextColumn dgtcGroup;
        internal EntryDataGridComboBoxColumn dgComboColor;
        internal EntryDataGridComboBoxColumn dgComboSize;
        internal EntryDataGridReadOnlyTextColumn dgtcRack;
        internal EntryDataGridTemplateColumn dgSalesAcc;
        internal EntryDataGridTemplateColumn dgUnit;
        internal EntryDataGridReadOnlyQtyColumn dgtcCF;
        internal EntryDataGridReadOnlyQtyColumn dgtcInvQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcReturnQty;
        internal EntryDataGridTemplateColumn dgtcExpiryDate;
        internal EntryDataGridQtyColumn dgtcQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
        internal EntryDataGridQtyColumn dgtcWeight;
        internal EntryDataGridReadOnlyQtyColumn dgtcGrossWeight;
        internal EntryDataGridAmountColumn dgtcGold;
        internal EntryDataGridReadOnlyAmountColumn dgtcGoldAmount;
        /// <summary>
        /// dgtcWastagePercentage and dgtcDiscRate are the only two
        /// EntryDataGridDependencyPercentageColumn columns in the body grid.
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
        internal EntryDataGridReadOnlyAmountColumn dgtcSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcST;
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT;
        internal EntryDataGridReadOnlyAmountColumn dgtcVATInCC;
        internal EntryDataGridReadOnlyRateColumn dgtcCSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcCST;
        internal EntryDataGridReadOnlyAmountColumn dgtcCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcNet;
        internal EntryDataGridReadOnlyAmountColumn dgtcNetInCC;
        internal EntryDataGridComboBoxColumn dgComboExecutive;
        internal EntryDataGridTextColumn dgtcLineInfo;
        internal EntryDataGridTextColumn dgtcNarration1;
        internal EntryDataGridTextColumn dgtcNarration5;
        internal EntryDataGridTemplateColumn dgtmpDA;

        /// <summary>
        /// dgFooter declares exactly one column per dgBody column, 56 each, at the same position.
        /// Suffixes match except dgtcFtrtyRack for dgtcRack, dgtcFtrGMD for dgtcGrossMinusDisc,
        /// dgtcFtrStoneCharge for dgtcStoneCharges, and the footer Color, Size, Executive and DA
        /// columns for dgComboColor, dgComboSize, dgComboExecutive and dgtmpDA. The two lists are
        /// tied only by this order and naming.
        /// </summary>
        internal EntryFooterDataGrid dgFooter;
        internal EntryDataGridTextColumn dgtcFtrProductAlias;
        internal EntryDataGridTextColumn dgtcFtrProduct;
        internal EntryDataGridTextColumn dgtcFtrImage;
        internal EntryDataGridTextColumn dgtcFtrCode;
        internal EntryDataGridTextColumn dgtcFtrDescription;
        internal EntryDataGridTextColumn dgtcFtrHSN;
        internal EntryDataGridTextColumn dgtcFtrReturnBalance;
        internal EntryDataGridTextColumn dgtcFtrGroup;
        internal EntryDataGridTextColumn dgtcFtrColor;
        internal EntryDataGridTextColumn dgtcFtrSize;
        internal EntryDataGridTextColumn dgtcFtrtyRack;
        internal EntryDataGridTextColumn dgtcFtrSalesAcc;
        internal EntryDataGridTextColumn dgtcFtrUnit;
        internal EntryDataGridTextColumn dgtcFtrCF;
        internal EntryDataGridAmountColumn dgtcFtrInvQty;
        internal EntryDataGridAmountColumn dgtcFtrReturnQty;
        /// <summary>
        /// dgtcftrExpiryDate is declared as the plain WPF DataGridTextColumn, the only footer
        /// column not of an Entry type.
        /// </summary>
        internal DataGridTextColumn dgtcftrExpiryDate;
        internal EntryDataGridAmountColumn dgtcFtrQty;
        internal EntryDataGridAmountColumn dgtcFtrQtyInBase;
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
        internal EntryDataGridTextColumn dgtcFtrDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrDisc;
        internal EntryDataGridAmountColumn dgtcFtrDiscInCC;
        internal EntryDataGridTextColumn dgtcFtrGMD;
        internal EntryDataGridRateColumn dgtcFtrSTRate;
        internal EntryDataGridAmountColumn dgtcFtrST;
        internal EntryDataGridTextColumn dgtcFtrVATRate;
        internal EntryDataGridAmountColumn dgtcFtrVAT;
        internal EntryDataGridAmountColumn dgtcFtrVATInCC;
        internal EntryDataGridRateColumn dgtcFtrCSTRate;
        internal EntryDataGridAmountColumn dgtcFtrCST;
        internal EntryDataGridRateColumn dgtcFtrCessRate;
        internal EntryDataGridAmountColumn dgtcFtrCess;
        internal EntryDataGridAmountColumn dgtcFtrNet;
        internal EntryDataGridAmountColumn dgtcFtrNetInCC;
        internal EntryDataGridTextColumn dgtcFtrExecutive;
        internal EntryDataGridTextColumn dgtcFtrLineInfo;
        internal EntryDataGridTextColumn dgtcFtrNarration1;
        internal EntryDataGridTextColumn dgtcFtrNarration5;
        internal EntryDataGridTextColumn dgtcFtrDA;

        /// <summary>
        /// wpCustomRunBinding is a WrapPanel, followed by 29 Label fields with a star prefix.
        /// Several suffixes, such as Color, Size, ExpiryDate and Net, match body-grid column names,
        /// while others, such as MRP and AssVal, have no column of that name here.
        /// </summary>
        internal WrapPanel wpCustomRunBinding;
        internal Label starProductAlias;
        internal Label starColor;
        internal Label starSize;
        internal Label starExpiryDate;
        internal Label starNarration4;
        internal Label starRate;
        internal Label starMRP;
        internal Label starMRPAmount;
        internal Label starGross;
        internal Label starGrossInCC;
        internal Label starDiscRate;
        internal Label starDisc;
        internal Label starGMD;
        internal Label starDiscInCC;
        internal Label starAddlDiscRate;
        internal Label starAddlDisc;
        internal Label starAssVal;
        internal Label starVATRate;
        internal Label starVAT;
        internal Label starVATInCC;
        internal Label starCSTRate;
        internal Label starCST;
        internal Label starNet;
        internal Label starNetInCC;
        internal Label starExecutive;
        internal Label starLineInfo;
        internal Label starSalesAcc;
        internal Label starNarration1;
        internal Label starNarration5;
        #endregion

        #region Layout Events
        /// <summary>
        /// Subscribes handlers to the controls declared above. Every statement dereferences a
        /// field, so calling it before the fields are assigned throws NullReferenceException at the
        /// first null one and leaves the following controls unsubscribed. Each += adds to the
        /// existing handler list rather than replacing it, so a second call makes every click or
        /// key press run its handler twice.
        /// </summary>
        private void AttachLayoutEvents()
        {
            // Click handlers for the three summary-related buttons; each runs on every click.
            btnChargesDeductions.Click += new RoutedEventHandler(btnChargesDeductions_Click);
            btnPay.Click += new RoutedEventHandler(btnPay_Click);
            btnBillsAdjustment.Click += new RoutedEventHandler(btnBillsAdjustment_Click);
            // Checked fires when IsChecked becomes true and Unchecked when it becomes false.
            // Neither fires if IsChecked is set to the value it already has, so code that depends
            // on these handlers must see an actual change.
            chbxImport.Checked += new RoutedEventHandler(chbxImport_Checked);
            chbxImport.Unchecked += new RoutedEventHandler(chbxImport_Unchecked);
            // btnGSF, btnBrowse and btnBarcode each get a single Click handler named after the
            // button.
            btnGSF.Click += new RoutedEventHandler(btnGSF_Click);
            btnBrowse.Click += new RoutedEventHandler(btnBrowse_Click);
            btnBarcode.Click += new RoutedEventHandler(btnBarcode_Click);
            // chbxFillBalance is wired the same way as chbxImport, with one handler per state
            // change.
            chbxFillBalance.Checked += new RoutedEventHandler(chbxFillBalance_Checked);
            chbxFillBalance.Unchecked += new RoutedEventHandler(chbxFillBalance_Unchecked);

            // PreviewTextInput and PreviewKeyDown are tunnelling events, so these handlers see the
            // typed character or key before the combo box processes it. A handler that sets
            // e.Handled to true stops the combo box's own handling of that input.
            comboBranch.PreviewTextInput += new TextCompositionEventHandler(comboBranch_PreviewTextInput);
            comboBranch.PreviewKeyDown += new KeyEventHandler(comboBranch_PreviewKeyDown);

            // Both state changes of cbAgainstInvNo are handled, and btnInvFill on its row gets its
            // own Click handler.
            cbAgainstInvNo.Checked += new RoutedEventHandler(cbAgainstInvNo_Checked);
            cbAgainstInvNo.Unchecked += new RoutedEventHandler(cbAgainstInvNo_Unchecked);
            btnInvFill.Click += new RoutedEventHandler(btnInvFill_Click);

            // comboPartyAlias gets the same two preview handlers as comboBranch but no
            // PreviewKeyUp.
            comboPartyAlias.PreviewTextInput += new TextCompositionEventHandler(comboPartyAlias_PreviewTextInput);
            comboPartyAlias.PreviewKeyDown += new KeyEventHandler(comboPartyAlias_PreviewKeyDown);

            // comboParty and comboContraAccount also get PreviewKeyUp. For one keystroke, WPF
            // raises PreviewKeyDown first, then PreviewTextInput once the character is composed,
            // and PreviewKeyUp when the key is released. So the key-up handler runs after both of
            // the others for that key.
            comboParty.PreviewTextInput += new TextCompositionEventHandler(comboParty_PreviewTextInput);
            comboParty.PreviewKeyDown += new KeyEventHandler(comboParty_PreviewKeyDown);
            comboParty.PreviewKeyUp += new KeyEventHandler(comboParty_PreviewKeyUp);

            comboContraAccount.PreviewTextInput += new TextCompositionEventHandler(comboContraAccount_PreviewTextInput);
            comboContraAccount.PreviewKeyDown += new KeyEventHandler(comboContraAccount_PreviewKeyDown);
            comboContraAccount.PreviewKeyUp += new KeyEventHandler(comboContraAccount_PreviewKeyUp);

            // Click handlers for the copy-fill button on the txtCopyVNo row and the
            // discount-update button on the txtDiscRate row.
            btnCopyFill.Click += new RoutedEventHandler(btnCopyFill_Click);
            btnDiscUpdate.Click += new RoutedEventHandler(btnDiscUpdate_Click);

            // AddHandler with Keyboard.KeyDownEvent and no handledEventsToo argument acts like a
            // KeyDown subscription. The handler is skipped when an earlier handler, including the
            // control's own, has already marked the event handled. Key presses in the
            // serial-number box go to txtBarcode_KeyDown.
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));

            // comboWSProduct gets four keyboard handlers. For one key press,
            // comboWSProduct_PreviewKeyDown runs first as the event tunnels down.
            // comboWSProduct_KeyDown runs on the bubbling KeyDown only if nothing in between
            // marked it handled. PreviewTextInput and PreviewKeyUp follow for the typed character
            // and the key release.
            comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSProduct_KeyDown));
            comboWSProduct.PreviewTextInput += new TextCompositionEventHandler(comboWSProduct_PreviewTextInput);
            comboWSProduct.PreviewKeyDown += new KeyEventHandler(comboWSProduct_PreviewKeyDown);
            comboWSProduct.PreviewKeyUp += new KeyEventHandler(comboWSProduct_PreviewKeyUp);

            // btnAdd gets its Click handler last; the order of subscriptions across different
            // controls does not change which handler runs for which event.
            btnAdd.Click += new RoutedEventHandler(btnAdd_Click);
        }
        #endregion
    }
}
