/*
 * Declares the controls of a bill-collection screen and builds its whole visual tree in code: a
 * toolbar, a scrolling header of labelled inputs, a bills grid with a totals grid beneath it, a
 * payment-details panel and a footer button bar. Each input is paired with its label inside its
 * own horizontal stack panel, and those panels are added to wrap panels one by one, so the order
 * of the Children.Add calls decides the on-screen order. InitializeComponent creates the controls
 * and attaches event handlers, but it sets no text, bindings or column headers. The screen's
 * behaviour lives in the handlers it attaches, including the Loaded handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using BrivaVio;
using FenlaTra;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using TalleTor;
using PrivoLia;
using Newtonsoft.Json;
using N = Newtonsoft.Json;
using TalleTor.Rules;
using FensaLia;

namespace RalbeFen
{
    public partial class KOTBillCollections : UserControl, ITransaction
    {
        /// <summary>
        /// Set to this at the start of InitializeComponent and used there to attach the Loaded
        /// handler, so it is null until that call.
        /// </summary>
        internal KOTBillCollections CollectionTransactionUC;
        /// <summary>
        /// Root of the visual tree and the control's Content; row 0 is Auto-sized for the toolbar,
        /// and rows 1 to 3 take hrd, brd and frd in that order.
        /// </summary>
        internal CustomGrid mainGridPanel;
        /// <summary>
        /// Sizes row 1, the header. With the default star height the three star rows split what the
        /// toolbar leaves: in a 900-pixel-high control with a 60-pixel toolbar, each gets 280
        /// pixels.
        /// </summary>
        internal System.Windows.Controls.RowDefinition hrd;
        internal System.Windows.Controls.RowDefinition brd;
        /// <summary>
        /// Sizes row 3, so both panels placed there share this one height; giving either of them
        /// more room means changing this row.
        /// </summary>
        internal System.Windows.Controls.RowDefinition frd;
        /// <summary>
        /// Toolbar in row 0; its children appear in the order added: lbl, the four buttons, then
        /// the three check boxes.
        /// </summary>
        internal System.Windows.Controls.WrapPanel wpVoucherDisplay;
        /// <summary>
        /// Plain label, first in the toolbar; nothing here sets its content or attaches a handler
        /// to it.
        /// </summary>
        internal System.Windows.Controls.Label lbl;
        internal CustomButton btnCreateCustomer;
        internal CustomButton btnLoyalityCardIssue;
        internal CustomButton btnLoyalityRedemption;
        internal CustomButton btnTenderWindow;
        /// <summary>
        /// The room and credit-bill check boxes each get both Checked and Unchecked handlers, so
        /// toggling either way runs code; chbxIsSPOSAP gets neither.
        /// </summary>
        internal System.Windows.Controls.CheckBox chbxIsRoom;
        internal System.Windows.Controls.CheckBox chbxIsCreditBill;
        internal System.Windows.Controls.CheckBox chbxIsSPOSAP;
        /// <summary>
        /// Holds only gbHeader, which holds a scroll viewer around wpHeader, so the header fields
        /// scroll inside row 1 instead of growing it.
        /// </summary>
        internal CustomGrid headerGrid;
        internal CustomGroupBox gbHeader;
        internal CustomScrollViewer svHeaderKOTBillCollection;
        /// <summary>
        /// Receives one stack panel per header field, and the fields wrap in the order they are
        /// added.
        /// </summary>
        internal VerticalWrapPanel wpHeader;
        internal HorizontalStackPanel spSections;
        internal CustomLabel lblSections;
        internal CustomComboBox comboSections;
        internal HorizontalStackPanel spTableNo;
        internal CustomLabel lblTableNo;
        /// <summary>
        /// Filters typed text through PreviewTextInput and also gets a KeyDown handler added with
        /// AddHandler, which without handledEventsToo behaves like KeyDown +=.
        /// </summary>
        internal CustomComboBox comboTableNo;
        /// <summary>
        /// btnTableGet, btnGet and btnNSGet all run btnGet_Click, so a change to that handler
        /// affects the table, split and numeric-split fetches alike.
        /// </summary>
        internal CustomButton btnTableGet;
        internal HorizontalStackPanel spSplit;
        internal CustomLabel lblSplit;
        internal CustomComboBox comboSplit;
        internal CustomButton btnGet;
        internal HorizontalStackPanel spNumericSplit;
        internal CustomLabel lblNumericSplit;
        internal IntTextBox txtNumericSplit;
        internal CustomButton btnNSGet;
        internal HorizontalStackPanel spRooms;
        internal CustomLabel lblRooms;
        /// <summary>
        /// Header room list with its own fetch button; it is a separate control from comboRoom in
        /// the payment panel.
        /// </summary>
        internal CustomComboBox comboRooms;
        internal CustomButton btnGetRMDetails;
        internal HorizontalStackPanel spSection;
        internal CustomLabel lblSection;
        internal CustomTextBox txtSection;
        internal HorizontalStackPanel spWaiter;
        internal CustomLabel lblWaiter;
        internal CustomTextBox txtWaiter;
        internal HorizontalStackPanel spCaptain;
        internal CustomLabel lblCaptain;
        internal CustomTextBox txtCaptain;
        internal HorizontalStackPanel spDate;
        internal CustomLabel lblDate;
        internal TransDatePicker dpDate;
        internal HorizontalStackPanel spBranch;
        internal CustomLabel lblBranch;
        internal CustomTextBox txtBranch;
        internal HorizontalStackPanel spExchangeRateType;
        internal CustomLabel lblExchangeRateType;
        internal CustomComboBox comboExchangeRateType;
        internal HorizontalStackPanel spLocation;
        internal CustomLabel lblLocation;
        internal CustomTextBox txtLocation;
        internal HorizontalStackPanel spStorageBin;
        internal CustomLabel lblStorageBin;
        internal CustomTextBox txtStorageBin;
        internal HorizontalStackPanel spLCardNo;
        internal CustomLabel lblLCardNo;
        /// <summary>
        /// Both a KeyDown handler, added through AddHandler, and a LostFocus handler attach here,
        /// so any lookup they share can be reached from either event.
        /// </summary>
        internal CustomTextBox txtLCardNo;
        internal HorizontalStackPanel spParty;
        internal CustomLabel lblParty;
        /// <summary>
        /// comboParty and the account combos from comboSalesAccount through comboCardAccount each
        /// get only a PreviewTextInput handler.
        /// </summary>
        internal CustomComboBox comboParty;
        internal HorizontalStackPanel spCreditLimit;
        internal CustomLabel lblCreditLimit;
        internal CustomTextBox txtCreditLimit;
        internal HorizontalStackPanel spPartyBalance;
        internal CustomLabel lblPartyBalance;
        internal CustomTextBox txtPartyBalance;
        internal HorizontalStackPanel spSalesAccount;
        internal CustomLabel lblSalesAccount;
        internal CustomComboBox comboSalesAccount;
        internal HorizontalStackPanel spVATAccount;
        internal CustomLabel lblVATAccount;
        internal CustomComboBox comboVATAccount;
        internal HorizontalStackPanel spSTccount;
        internal CustomLabel lblSTAccount;
        internal CustomComboBox comboSTAccount;
        internal HorizontalStackPanel spSHEdCessccount;
        internal CustomLabel lblSHEdCessAccount;
        internal CustomComboBox comboSHEdCessAccount;
        internal HorizontalStackPanel spEdCessccount;
        internal CustomLabel lblEdCessAccount;
        internal CustomComboBox comboEdCessAccount;
        internal HorizontalStackPanel spRoundoffAccount;
        internal CustomLabel lblRoundoffAccount;
        internal CustomComboBox comboRoundoffAccount;
        internal HorizontalStackPanel spCashAccount;
        internal CustomLabel lblCashAccount;
        internal CustomComboBox comboCashAccount;
        internal HorizontalStackPanel spCardAccount;
        internal CustomLabel lblCardAccount;
        internal CustomComboBox comboCardAccount;
        internal HorizontalStackPanel spLoyalityAccount;
        internal CustomLabel lblLoyalityAccount;
        /// <summary>
        /// The only account combo that also gets PreviewKeyDown and PreviewKeyUp handlers besides
        /// PreviewTextInput.
        /// </summary>
        internal CustomComboBox comboLoyalityAccount;
        internal HorizontalStackPanel spDivision;
        internal CustomLabel lblDivision;
        /// <summary>
        /// Like comboSections, comboSplit, comboExchangeRateType and comboRooms, this combo gets no
        /// handler here.
        /// </summary>
        internal CustomComboBox comboDivision;
        internal HorizontalStackPanel spCustomer;
        internal CustomLabel lblCustomer;
        internal CustomTextBox txtCustomer;
        internal HorizontalStackPanel spMobileNo;
        internal CustomLabel lblMobileNo;
        internal CustomTextBox txtMobileNo;
        internal HorizontalStackPanel spAddress;
        internal CustomLabel lblAddress;
        internal CustomTextBox txtAddress;
        internal HorizontalStackPanel spAddress1;
        internal CustomLabel lblAddress1;
        internal CustomTextBox txtAddress1;
        internal HorizontalStackPanel spAddress2;
        internal CustomLabel lblAddress2;
        internal CustomTextBox txtAddress2;
        internal HorizontalStackPanel spRefBillNo;
        internal CustomLabel lblRefBillNo;
        internal CustomTextBox txtRefBillNo;
        internal HorizontalStackPanel spNoOfPersons;
        internal CustomLabel lblNoOfPersons;
        internal IntTextBox txtNoOfPersons;
        internal HorizontalStackPanel spDOB;
        internal CustomLabel lblDOB;
        internal TransDatePicker dpDOB;
        internal HorizontalStackPanel spMarriageAnniversary;
        internal CustomLabel lblMarriageAnniversary;
        internal TransDatePicker dpMarriageAnniversary;
        internal HorizontalStackPanel spEmail;
        internal CustomLabel lblEmail;
        internal CustomTextBox txtEmail;
        internal HorizontalStackPanel spRemarks;
        internal CustomLabel lblRemarks;
        internal CustomTextBox txtRemarks;
        internal HorizontalStackPanel spPendingBills;
        internal CustomLabel lblPendingBills;
        internal CustomButton btnPendingBills;
        /// <summary>
        /// spIsRoom, spIsCreditBill and spIsSPOSAP hold only their labels; the matching check boxes
        /// are added to the toolbar, not to these panels.
        /// </summary>
        internal HorizontalStackPanel spIsRoom;
        internal CustomLabel lblIsRoom;
        internal HorizontalStackPanel spIsCreditBill;
        internal CustomLabel lblIsCreditBill;
        internal HorizontalStackPanel spIsSPOSAP;
        internal CustomLabel lblIsSPOSAP;
        /// <summary>
        /// Row 2 container; its scroll viewer wraps bodyGrid, so the bills grid and the totals grid
        /// scroll as one block.
        /// </summary>
        internal CustomGrid totalBodygrid;
        internal CustomScrollViewer svDataGrid;
        /// <summary>
        /// dgBody, dgFooter and wpCustomRunBinding are added with no row or column settings, and
        /// bodyGrid gets no definitions here, so all three share its single cell, with later
        /// children drawn over earlier ones.
        /// </summary>
        internal CustomGrid bodyGrid;
        /// <summary>
        /// Gets 19 columns, and dgFooter gets 19 in the same order, so each footer column pairs
        /// with the body column at the same index; adding, removing or moving a column in one grid
        /// but not the other shifts every later pair.
        /// </summary>
        internal EntryDataGrid dgBody;
        /// <summary>
        /// Template column with no template set in InitializeComponent; dgtcByCard is the same.
        /// </summary>
        internal System.Windows.Controls.DataGridTemplateColumn dgtcSelect;
        internal EntryDataGridReadOnlyTextColumn dgtcBillNo;
        internal EntryDataGridReadOnlyAmountColumn dgtcInvoiceValue;
        internal EntryDataGridReadOnlyQtyColumn dgtcNLCAmount;
        internal EntryDataGridReadOnlyAmountColumn dgtcDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcAddlDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcRowWiseServiceCharges;
        internal EntryDataGridReadOnlyAmountColumn dgtcServiceTax;
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcSHEdCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT;
        internal EntryDataGridReadOnlyAmountColumn dgtcCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalTaxes;
        internal EntryDataGridReadOnlyAmountColumn dgtcNet;
        internal EntryDataGridReadOnlyAmountColumn dgtcServiceCharges;
        internal EntryDataGridReadOnlyAmountColumn dgtcRoundoff;
        internal EntryDataGridReadOnlyAmountColumn dgtcBillValue;
        internal System.Windows.Controls.DataGridTemplateColumn dgtcByCard;
        /// <summary>
        /// Uses EntryDataGridAmountColumn and EntryDataGridTextColumn where dgBody uses the
        /// read-only column types.
        /// </summary>
        internal EntryFooterDataGrid dgFooter;
        internal EntryDataGridTextColumn dgtcftrselect;
        internal EntryDataGridTextColumn dgtcftrBillNo;
        internal EntryDataGridAmountColumn dgtcftrInvoiceValue;
        internal EntryDataGridAmountColumn dgtcFtrNLCAmount;
        internal EntryDataGridAmountColumn dgtcftrDisc;
        internal EntryDataGridAmountColumn dgtcftrAddlDisc;
        internal EntryDataGridAmountColumn dgtcFtrTotalDisc;
        internal EntryDataGridAmountColumn dgtcftrRowWiseServiceCharges;
        internal EntryDataGridAmountColumn dgtcftrServiceTax;
        internal EntryDataGridAmountColumn dgtcftrEdCess;
        internal EntryDataGridAmountColumn dgtcftrSHEdCess;
        internal EntryDataGridAmountColumn dgtcftrVAT;
        internal EntryDataGridAmountColumn dgtcftrCess;
        internal EntryDataGridAmountColumn dgtcftrTotalTaxes;
        internal EntryDataGridAmountColumn dgtcftrNet;
        internal EntryDataGridAmountColumn dgtcftrServiceCharges;
        internal EntryDataGridAmountColumn dgtcftrRoundoff;
        internal EntryDataGridAmountColumn dgtcftrBillValue;
        internal EntryDataGridTextColumn dgtcftrByCard;
        /// <summary>
        /// Holds seven labels, none given content here, and is added to bodyGrid after both grids.
        /// </summary>
        internal System.Windows.Controls.WrapPanel wpCustomRunBinding;
        internal System.Windows.Controls.Label starInvoiceValue;
        internal System.Windows.Controls.Label starNLCAmount;
        internal System.Windows.Controls.Label starDisc;
        internal System.Windows.Controls.Label starAddlDisc;
        internal System.Windows.Controls.Label starVAT;
        internal System.Windows.Controls.Label starServiceTax;
        internal System.Windows.Controls.Label starRowWiseServiceCharges;
        /// <summary>
        /// Row 3 payment panel, built with the same group box, scroll viewer and vertical wrap
        /// panel nesting as the header.
        /// </summary>
        internal CustomGrid headerGrid2;
        internal CustomGroupBox gbBody;
        internal CustomScrollViewer svBodyKOTBillCollection;
        internal VerticalWrapPanel wpBody;
        /// <summary>
        /// The only payment-panel control given any handler: both Checked and Unchecked are wired.
        /// </summary>
        internal HorizontalStackPanel spAssignBillToRoom;
        internal CustomLabel lblAssignBillToRoom;
        internal System.Windows.Controls.CheckBox chbxAssignBillToRoom;
        internal HorizontalStackPanel spRoom;
        internal CustomLabel lblRoom;
        internal CustomComboBox comboRoom;
        internal HorizontalStackPanel spIncomeAccount;
        internal CustomLabel lblIncomeAccount;
        internal CustomComboBox comboIncomeAccount;
        internal HorizontalStackPanel spAvailableLoyalityPoints;
        internal CustomLabel lblAvailableLoyalityPoints;
        /// <summary>
        /// The seven amount fields, from available points through refund, are DecimalTextBox inputs
        /// with no handlers attached here.
        /// </summary>
        internal DecimalTextBox txtAvailableLoyalityPoints;
        internal HorizontalStackPanel spRedimPoints;
        internal CustomLabel lblRedimPoints;
        internal DecimalTextBox txtRedimPoints;
        internal HorizontalStackPanel spRedimValue;
        internal CustomLabel lblRedimValue;
        internal DecimalTextBox txtRedimValue;
        internal HorizontalStackPanel spCash;
        internal CustomLabel lblCash;
        internal DecimalTextBox txtCash;
        internal HorizontalStackPanel spCard;
        internal CustomLabel lblCard;
        internal DecimalTextBox txtCard;
        internal HorizontalStackPanel spCheque;
        internal CustomLabel lblCheque;
        internal DecimalTextBox txtCheque;
        internal HorizontalStackPanel spRefund;
        internal CustomLabel lblRefund;
        internal DecimalTextBox txtRefund;
        internal HorizontalStackPanel spInstrumentNo;
        internal CustomLabel lblInstrumentNo;
        /// <summary>
        /// Instrument number and details are plain text boxes and are the last two fields added to
        /// wpBody.
        /// </summary>
        internal CustomTextBox txtInstrumentNo;
        internal HorizontalStackPanel spInstrumentDetails;
        internal CustomLabel lblInstrumentDetails;
        internal CustomTextBox txtInstrumentDetails;
        /// <summary>
        /// The footer buttons are placed in row 3, the same row index given to the payment details
        /// grid headerGrid2.
        /// </summary>
        internal CustomGrid buttonsGrid;
        /// <summary>
        /// Scrolls the footer wrap panel inside buttonsGrid.
        /// </summary>
        internal CustomScrollViewer svFtrButtons;
        /// <summary>
        /// Each footer button sits alone in its own stack panel, and those panels, not the buttons,
        /// are this panel's children, in this order: table status, KOT, KOT cancellation, table
        /// transfer, KOT bill, take away.
        /// </summary>
        internal HorizontalWrapPanel wpFtrButtons;
        internal HorizontalStackPanel spTableStatus;
        /// <summary>
        /// Every footer button gets a Click handler, and none is given text here.
        /// </summary>
        internal CustomButton btnTableStatus;
        internal HorizontalStackPanel spKOT;
        internal CustomButton btnKOT;
        internal HorizontalStackPanel spKOTCancellation;
        internal CustomButton btnKOTCancellation;
        internal HorizontalStackPanel spTableTransfer;
        internal CustomButton btnTableTransfer;
        internal HorizontalStackPanel spKOTBill;
        internal CustomButton btnKOTBill;
        internal HorizontalStackPanel spTakeAway;
        /// <summary>
        /// Added last, so it comes at the end of the footer wrap order.
        /// </summary>
        internal CustomButton btnTakeAway;

        /// <summary>
        /// Builds the whole screen in code, not from markup, so every field below is null until
        /// this method runs. It must run before any handler, including the Loaded handler it wires,
        /// touches a control. The root grid gets four rows: an Auto row for the toolbar, then three
        /// default star rows that split the rest equally. Panels are placed with Grid.SetRow
        /// indexes 0 to 3, so adding or removing a row definition shifts where they land.
        /// </summary>
        public void InitializeComponent()
        {
            CollectionTransactionUC = this;
            CollectionTransactionUC.Loaded += CollectionTransactionUC_Loaded;

            mainGridPanel = new CustomGrid();
            hrd = new System.Windows.Controls.RowDefinition();
            brd = new System.Windows.Controls.RowDefinition();
            frd = new System.Windows.Controls.RowDefinition();
            mainGridPanel.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = GridLength.Auto });
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);
            mainGridPanel.RowDefinitions.Add(frd);
            Content = mainGridPanel;

            // Voucher toolbar
            wpVoucherDisplay = new System.Windows.Controls.WrapPanel();
            lbl = new System.Windows.Controls.Label();
            btnCreateCustomer = new CustomButton();
            btnCreateCustomer.Click += btnCreateCustomer_Click;
            btnLoyalityCardIssue = new CustomButton();
            btnLoyalityCardIssue.Click += btnLoyalityCardIssue_Click;
            btnLoyalityRedemption = new CustomButton();
            btnLoyalityRedemption.Click += btnLoyalityRedemption_Click;
            btnTenderWindow = new CustomButton();
            btnTenderWindow.Click += btnTenderWindow_Click;
            chbxIsRoom = new System.Windows.Controls.CheckBox();
            chbxIsRoom.Checked += chbxIsRoom_Checked;
            chbxIsRoom.Unchecked += chbxIsRoom_Unchecked;
            chbxIsCreditBill = new System.Windows.Controls.CheckBox();
            chbxIsCreditBill.Checked += chbxIsCreditBill_Checked;
            chbxIsCreditBill.Unchecked += chbxIsCreditBill_Unchecked;
            chbxIsSPOSAP = new System.Windows.Controls.CheckBox();
            wpVoucherDisplay.Children.Add(lbl);
            wpVoucherDisplay.Children.Add(btnCreateCustomer);
            wpVoucherDisplay.Children.Add(btnLoyalityCardIssue);
            wpVoucherDisplay.Children.Add(btnLoyalityRedemption);
            wpVoucherDisplay.Children.Add(btnTenderWindow);
            wpVoucherDisplay.Children.Add(chbxIsRoom);
            wpVoucherDisplay.Children.Add(chbxIsCreditBill);
            wpVoucherDisplay.Children.Add(chbxIsSPOSAP);
            Grid.SetRow(wpVoucherDisplay, 0);
            mainGridPanel.Children.Add(wpVoucherDisplay);

            // Header
            headerGrid = new CustomGrid();
            gbHeader = new CustomGroupBox();
            svHeaderKOTBillCollection = new CustomScrollViewer();
            wpHeader = new VerticalWrapPanel();
            svHeaderKOTBillCollection.Content = wpHeader;
            gbHeader.Content = svHeaderKOTBillCollection;
            headerGrid.Children.Add(gbHeader);
            Grid.SetRow(headerGrid, 1);
            mainGridPanel.Children.Add(headerGrid);

            spSections = new HorizontalStackPanel();
            lblSections = new CustomLabel();
            comboSections = new CustomComboBox();
            spSections.Children.Add(lblSections);
            spSections.Children.Add(comboSections);
            wpHeader.Children.Add(spSections);

            spTableNo = new HorizontalStackPanel();
            lblTableNo = new CustomLabel();
            comboTableNo = new CustomComboBox();
            comboTableNo.PreviewTextInput += comboTableNo_PreviewTextInput;
            comboTableNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboTableNo_KeyDown));
            btnTableGet = new CustomButton();
            btnTableGet.Click += btnGet_Click;
            spTableNo.Children.Add(lblTableNo);
            spTableNo.Children.Add(comboTableNo);
            spTableNo.Children.Add(btnTableGet);
            wpHeader.Children.Add(spTableNo);

            spSplit = new HorizontalStackPanel();
            lblSplit = new CustomLabel();
            comboSplit = new CustomComboBox();
            btnGet = new CustomButton();
            btnGet.Click += btnGet_Click;
            spSplit.Children.Add(lblSplit);
            spSplit.Children.Add(comboSplit);
            spSplit.Children.Add(btnGet);
            wpHeader.Children.Add(spSplit);

            spNumericSplit = new HorizontalStackPanel();
            lblNumericSplit = new CustomLabel();
            txtNumericSplit = new IntTextBox();
            btnNSGet = new CustomButton();
            btnNSGet.Click += btnGet_Click;
            spNumericSplit.Children.Add(lblNumericSplit);
            spNumericSplit.Children.Add(txtNumericSplit);
            spNumericSplit.Children.Add(btnNSGet);
            wpHeader.Children.Add(spNumericSplit);

            spRooms = new HorizontalStackPanel();
            lblRooms = new CustomLabel();
            comboRooms = new CustomComboBox();
            btnGetRMDetails = new CustomButton();
            btnGetRMDetails.Click += btnGetRMDetails_Click;
            spRooms.Children.Add(lblRooms);
            spRooms.Children.Add(comboRooms);
            spRooms.Children.Add(btnGetRMDetails);
            wpHeader.Children.Add(spRooms);

            spSection = new HorizontalStackPanel();
            lblSection = new CustomLabel();
            txtSection = new CustomTextBox();
            spSection.Children.Add(lblSection);
            spSection.Children.Add(txtSection);
            wpHeader.Children.Add(spSection);

            spWaiter = new HorizontalStackPanel();
            lblWaiter = new CustomLabel();
            txtWaiter = new CustomTextBox();
            spWaiter.Children.Add(lblWaiter);
            spWaiter.Children.Add(txtWaiter);
            wpHeader.Children.Add(spWaiter);

            spCaptain = new HorizontalStackPanel();
            lblCaptain = new CustomLabel();
            txtCaptain = new CustomTextBox();
            spCaptain.Children.Add(lblCaptain);
            spCaptain.Children.Add(txtCaptain);
            wpHeader.Children.Add(spCaptain);

            spDate = new HorizontalStackPanel();
            lblDate = new CustomLabel();
            dpDate = new TransDatePicker();
            spDate.Children.Add(lblDate);
            spDate.Children.Add(dpDate);
            wpHeader.Children.Add(spDate);

            spBranch = new HorizontalStackPanel();
            lblBranch = new CustomLabel();
            txtBranch = new CustomTextBox();
            spBranch.Children.Add(lblBranch);
            spBranch.Children.Add(txtBranch);
            wpHeader.Children.Add(spBranch);

            spExchangeRateType = new HorizontalStackPanel();
            lblExchangeRateType = new CustomLabel();
            comboExchangeRateType = new CustomComboBox();
            spExchangeRateType.Children.Add(lblExchangeRateType);
            spExchangeRateType.Children.Add(comboExchangeRateType);
            wpHeader.Children.Add(spExchangeRateType);

            spLocation = new HorizontalStackPanel();
            lblLocation = new CustomLabel();
            txtLocation = new CustomTextBox();
            spLocation.Children.Add(lblLocation);
            spLocation.Children.Add(txtLocation);
            wpHeader.Children.Add(spLocation);

            spStorageBin = new HorizontalStackPanel();
            lblStorageBin = new CustomLabel();
            txtStorageBin = new CustomTextBox();
            spStorageBin.Children.Add(lblStorageBin);
            spStorageBin.Children.Add(txtStorageBin);
            wpHeader.Children.Add(spStorageBin);

            spLCardNo = new HorizontalStackPanel();
            lblLCardNo = new CustomLabel();
            txtLCardNo = new CustomTextBox();
            txtLCardNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtLCardNo_KeyDown));
            txtLCardNo.LostFocus += txtLCardNo_LostFocus;
            spLCardNo.Children.Add(lblLCardNo);
            spLCardNo.Children.Add(txtLCardNo);
            wpHeader.Children.Add(spLCardNo);

            spParty = new HorizontalStackPanel();
            lblParty = new CustomLabel();
            comboParty = new CustomComboBox();
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            spParty.Children.Add(lblParty);
            spParty.Children.Add(comboParty);
            wpHeader.Children.Add(spParty);

            spCreditLimit = new HorizontalStackPanel();
            lblCreditLimit = new CustomLabel();
            txtCreditLimit = new CustomTextBox();
            spCreditLimit.Children.Add(lblCreditLimit);
            spCreditLimit.Children.Add(txtCreditLimit);
            wpHeader.Children.Add(spCreditLimit);

            spPartyBalance = new HorizontalStackPanel();
            lblPartyBalance = new CustomLabel();
            txtPartyBalance = new CustomTextBox();
            spPartyBalance.Children.Add(lblPartyBalance);
            spPartyBalance.Children.Add(txtPartyBalance);
            wpHeader.Children.Add(spPartyBalance);

            spSalesAccount = new HorizontalStackPanel();
            lblSalesAccount = new CustomLabel();
            comboSalesAccount = new CustomComboBox();
            comboSalesAccount.PreviewTextInput += comboSalesAccount_PreviewTextInput;
            spSalesAccount.Children.Add(lblSalesAccount);
            spSalesAccount.Children.Add(comboSalesAccount);
            wpHeader.Children.Add(spSalesAccount);

            spVATAccount = new HorizontalStackPanel();
            lblVATAccount = new CustomLabel();
            comboVATAccount = new CustomComboBox();
            comboVATAccount.PreviewTextInput += comboVATAccount_PreviewTextInput;
            spVATAccount.Children.Add(lblVATAccount);
            spVATAccount.Children.Add(comboVATAccount);
            wpHeader.Children.Add(spVATAccount);

            spSTccount = new HorizontalStackPanel();
            lblSTAccount = new CustomLabel();
            comboSTAccount = new CustomComboBox();
            comboSTAccount.PreviewTextInput += comboSTAccount_PreviewTextInput;
            spSTccount.Children.Add(lblSTAccount);
            spSTccount.Children.Add(comboSTAccount);
            wpHeader.Children.Add(spSTccount);

            spSHEdCessccount = new HorizontalStackPanel();
            lblSHEdCessAccount = new CustomLabel();
            comboSHEdCessAccount = new CustomComboBox();
            comboSHEdCessAccount.PreviewTextInput += comboSHEdCessAccount_PreviewTextInput;
            spSHEdCessccount.Children.Add(lblSHEdCessAccount);
            spSHEdCessccount.Children.Add(comboSHEdCessAccount);
            wpHeader.Children.Add(spSHEdCessccount);

            spEdCessccount = new HorizontalStackPanel();
            lblEdCessAccount = new CustomLabel();
            comboEdCessAccount = new CustomComboBox();
            comboEdCessAccount.PreviewTextInput += comboEdCessAccount_PreviewTextInput;
            spEdCessccount.Children.Add(lblEdCessAccount);
            spEdCessccount.Children.Add(comboEdCessAccount);
            wpHeader.Children.Add(spEdCessccount);

            spRoundoffAccount = new HorizontalStackPanel();
            lblRoundoffAccount = new CustomLabel();
            comboRoundoffAccount = new CustomComboBox();
            comboRoundoffAccount.PreviewTextInput += comboRoundoffAccount_PreviewTextInput;
            spRoundoffAccount.Children.Add(lblRoundoffAccount);
            spRoundoffAccount.Children.Add(comboRoundoffAccount);
            wpHeader.Children.Add(spRoundoffAccount);

            spCashAccount = new HorizontalStackPanel();
            lblCashAccount = new CustomLabel();
            comboCashAccount = new CustomComboBox();
            comboCashAccount.PreviewTextInput += comboCashAccount_PreviewTextInput;
            spCashAccount.Children.Add(lblCashAccount);
            spCashAccount.Children.Add(comboCashAccount);
            wpHeader.Children.Add(spCashAccount);

            spCardAccount = new HorizontalStackPanel();
            lblCardAccount = new CustomLabel();
            comboCardAccount = new CustomComboBox();
            comboCardAccount.PreviewTextInput += comboCardAccount_PreviewTextInput;
            spCardAccount.Children.Add(lblCardAccount);
            spCardAccount.Children.Add(comboCardAccount);
            wpHeader.Children.Add(spCardAccount);

            spLoyalityAccount = new HorizontalStackPanel();
            lblLoyalityAccount = new CustomLabel();
            comboLoyalityAccount = new CustomComboBox();
            comboLoyalityAccount.PreviewTextInput += comboLoyalityAccount_PreviewTextInput;
            comboLoyalityAccount.PreviewKeyDown += comboLoyalityAccount_PreviewKeyDown;
            comboLoyalityAccount.PreviewKeyUp += comboLoyalityAccount_PreviewKeyUp;
            spLoyalityAccount.Children.Add(lblLoyalityAccount);
            spLoyalityAccount.Children.Add(comboLoyalityAccount);
            wpHeader.Children.Add(spLoyalityAccount);

            spDivision = new HorizontalStackPanel();
            lblDivision = new CustomLabel();
            comboDivision = new CustomComboBox();
            spDivision.Children.Add(lblDivision);
            spDivision.Children.Add(comboDivision);
            wpHeader.Children.Add(spDivision);

            spCustomer = new HorizontalStackPanel();
            lblCustomer = new CustomLabel();
            txtCustomer = new CustomTextBox();
            spCustomer.Children.Add(lblCustomer);
            spCustomer.Children.Add(txtCustomer);
            wpHeader.Children.Add(spCustomer);

            spMobileNo = new HorizontalStackPanel();
            lblMobileNo = new CustomLabel();
            txtMobileNo = new CustomTextBox();
            spMobileNo.Children.Add(lblMobileNo);
            spMobileNo.Children.Add(txtMobileNo);
            wpHeader.Children.Add(spMobileNo);

            spAddress = new HorizontalStackPanel();
            lblAddress = new CustomLabel();
            txtAddress = new CustomTextBox();
            spAddress.Children.Add(lblAddress);
            spAddress.Children.Add(txtAddress);
            wpHeader.Children.Add(spAddress);

            spAddress1 = new HorizontalStackPanel();
            lblAddress1 = new CustomLabel();
            txtAddress1 = new CustomTextBox();
            spAddress1.Children.Add(lblAddress1);
            spAddress1.Children.Add(txtAddress1);
            wpHeader.Children.Add(spAddress1);

            spAddress2 = new HorizontalStackPanel();
            lblAddress2 = new CustomLabel();
            txtAddress2 = new CustomTextBox();
            spAddress2.Children.Add(lblAddress2);
            spAddress2.Children.Add(txtAddress2);
            wpHeader.Children.Add(spAddress2);

            spRefBillNo = new HorizontalStackPanel();
            lblRefBillNo = new CustomLabel();
            txtRefBillNo = new CustomTextBox();
            spRefBillNo.Children.Add(lblRefBillNo);
            spRefBillNo.Children.Add(txtRefBillNo);
            wpHeader.Children.Add(spRefBillNo);

            spNoOfPersons = new HorizontalStackPanel();
            lblNoOfPersons = new CustomLabel();
            txtNoOfPersons = new IntTextBox();
            spNoOfPersons.Children.Add(lblNoOfPersons);
            spNoOfPersons.Children.Add(txtNoOfPersons);
            wpHeader.Children.Add(spNoOfPersons);

            spDOB = new HorizontalStackPanel();
            lblDOB = new CustomLabel();
            dpDOB = new TransDatePicker();
            spDOB.Children.Add(lblDOB);
            spDOB.Children.Add(dpDOB);
            wpHeader.Children.Add(spDOB);

            spMarriageAnniversary = new HorizontalStackPanel();
            lblMarriageAnniversary = new CustomLabel();
            dpMarriageAnniversary = new TransDatePicker();
            spMarriageAnniversary.Children.Add(lblMarriageAnniversary);
            spMarriageAnniversary.Children.Add(dpMarriageAnniversary);
            wpHeader.Children.Add(spMarriageAnniversary);

            spEmail = new HorizontalStackPanel();
            lblEmail = new CustomLabel();
            txtEmail = new CustomTextBox();
            spEmail.Children.Add(lblEmail);
            spEmail.Children.Add(txtEmail);
            wpHeader.Children.Add(spEmail);

            spRemarks = new HorizontalStackPanel();
            lblRemarks = new CustomLabel();
            txtRemarks = new CustomTextBox();
            spRemarks.Children.Add(lblRemarks);
            spRemarks.Children.Add(txtRemarks);
            wpHeader.Children.Add(spRemarks);

            spPendingBills = new HorizontalStackPanel();
            lblPendingBills = new CustomLabel();
            btnPendingBills = new CustomButton();
            btnPendingBills.Click += btnPendingBills_Click;
            spPendingBills.Children.Add(lblPendingBills);
            spPendingBills.Children.Add(btnPendingBills);
            wpHeader.Children.Add(spPendingBills);

            spIsRoom = new HorizontalStackPanel();
            lblIsRoom = new CustomLabel();
            spIsRoom.Children.Add(lblIsRoom);
            wpHeader.Children.Add(spIsRoom);

            spIsCreditBill = new HorizontalStackPanel();
            lblIsCreditBill = new CustomLabel();
            spIsCreditBill.Children.Add(lblIsCreditBill);
            wpHeader.Children.Add(spIsCreditBill);

            spIsSPOSAP = new HorizontalStackPanel();
            lblIsSPOSAP = new CustomLabel();
            spIsSPOSAP.Children.Add(lblIsSPOSAP);
            wpHeader.Children.Add(spIsSPOSAP);

            // Bills grid
            totalBodygrid = new CustomGrid();
            svDataGrid = new CustomScrollViewer();
            bodyGrid = new CustomGrid();
            svDataGrid.Content = bodyGrid;
            totalBodygrid.Children.Add(svDataGrid);
            Grid.SetRow(totalBodygrid, 2);
            mainGridPanel.Children.Add(totalBodygrid);

            dgBody = new EntryDataGrid();
            dgtcSelect = new System.Windows.Controls.DataGridTemplateColumn();
            dgtcBillNo = new EntryDataGridReadOnlyTextColumn();
            dgtcInvoiceValue = new EntryDataGridReadOnlyAmountColumn();
            dgtcNLCAmount = new EntryDataGridReadOnlyQtyColumn();
            dgtcDisc = new EntryDataGridReadOnlyAmountColumn();
            dgtcAddlDisc = new EntryDataGridReadOnlyAmountColumn();
            dgtcTotalDisc = new EntryDataGridReadOnlyAmountColumn();
            dgtcRowWiseServiceCharges = new EntryDataGridReadOnlyAmountColumn();
            dgtcServiceTax = new EntryDataGridReadOnlyAmountColumn();
            dgtcEdCess = new EntryDataGridReadOnlyAmountColumn();
            dgtcSHEdCess = new EntryDataGridReadOnlyAmountColumn();
            dgtcVAT = new EntryDataGridReadOnlyAmountColumn();
            dgtcCess = new EntryDataGridReadOnlyAmountColumn();
            dgtcTotalTaxes = new EntryDataGridReadOnlyAmountColumn();
            dgtcNet = new EntryDataGridReadOnlyAmountColumn();
            dgtcServiceCharges = new EntryDataGridReadOnlyAmountColumn();
            dgtcRoundoff = new EntryDataGridReadOnlyAmountColumn();
            dgtcBillValue = new EntryDataGridReadOnlyAmountColumn();
            dgtcByCard = new System.Windows.Controls.DataGridTemplateColumn();
            dgBody.Columns.Add(dgtcSelect);
            dgBody.Columns.Add(dgtcBillNo);
            dgBody.Columns.Add(dgtcInvoiceValue);
            dgBody.Columns.Add(dgtcNLCAmount);
            dgBody.Columns.Add(dgtcDisc);
            dgBody.Columns.Add(dgtcAddlDisc);
            dgBody.Columns.Add(dgtcTotalDisc);
            dgBody.Columns.Add(dgtcRowWiseServiceCharges);
            dgBody.Columns.Add(dgtcServiceTax);
            dgBody.Columns.Add(dgtcEdCess);
            dgBody.Columns.Add(dgtcSHEdCess);
            dgBody.Columns.Add(dgtcVAT);
            dgBody.Columns.Add(dgtcCess);
            dgBody.Columns.Add(dgtcTotalTaxes);
            dgBody.Columns.Add(dgtcNet);
            dgBody.Columns.Add(dgtcServiceCharges);
            dgBody.Columns.Add(dgtcRoundoff);
            dgBody.Columns.Add(dgtcBillValue);
            dgBody.Columns.Add(dgtcByCard);
            bodyGrid.Children.Add(dgBody);

            dgFooter = new EntryFooterDataGrid();
            dgtcftrselect = new EntryDataGridTextColumn();
            dgtcftrBillNo = new EntryDataGridTextColumn();
            dgtcftrInvoiceValue = new EntryDataGridAmountColumn();
            dgtcFtrNLCAmount = new EntryDataGridAmountColumn();
            dgtcftrDisc = new EntryDataGridAmountColumn();
            dgtcftrAddlDisc = new EntryDataGridAmountColumn();
            dgtcFtrTotalDisc = new EntryDataGridAmountColumn();
            dgtcftrRowWiseServiceCharges = new EntryDataGridAmountColumn();
            dgtcftrServiceTax = new EntryDataGridAmountColumn();
            dgtcftrEdCess = new EntryDataGridAmountColumn();
            dgtcftrSHEdCess = new EntryDataGridAmountColumn();
            dgtcftrVAT = new EntryDataGridAmountColumn();
            dgtcftrCess = new EntryDataGridAmountColumn();
            dgtcftrTotalTaxes = new EntryDataGridAmountColumn();
            dgtcftrNet = new EntryDataGridAmountColumn();
            dgtcftrServiceCharges = new EntryDataGridAmountColumn();
            dgtcftrRoundoff = new EntryDataGridAmountColumn();
            dgtcftrBillValue = new EntryDataGridAmountColumn();
            dgtcftrByCard = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcftrselect);
            dgFooter.Columns.Add(dgtcftrBillNo);
            dgFooter.Columns.Add(dgtcftrInvoiceValue);
            dgFooter.Columns.Add(dgtcFtrNLCAmount);
            dgFooter.Columns.Add(dgtcftrDisc);
            dgFooter.Columns.Add(dgtcftrAddlDisc);
            dgFooter.Columns.Add(dgtcFtrTotalDisc);
            dgFooter.Columns.Add(dgtcftrRowWiseServiceCharges);
            dgFooter.Columns.Add(dgtcftrServiceTax);
            dgFooter.Columns.Add(dgtcftrEdCess);
            dgFooter.Columns.Add(dgtcftrSHEdCess);
            dgFooter.Columns.Add(dgtcftrVAT);
            dgFooter.Columns.Add(dgtcftrCess);
            dgFooter.Columns.Add(dgtcftrTotalTaxes);
            dgFooter.Columns.Add(dgtcftrNet);
            dgFooter.Columns.Add(dgtcftrServiceCharges);
            dgFooter.Columns.Add(dgtcftrRoundoff);
            dgFooter.Columns.Add(dgtcftrBillValue);
            dgFooter.Columns.Add(dgtcftrByCard);
            bodyGrid.Children.Add(dgFooter);

            wpCustomRunBinding = new System.Windows.Controls.WrapPanel();
            starInvoiceValue = new System.Windows.Controls.Label();
            starNLCAmount = new System.Windows.Controls.Label();
            starDisc = new System.Windows.Controls.Label();
            starAddlDisc = new System.Windows.Controls.Label();
            starVAT = new System.Windows.Controls.Label();
            starServiceTax = new System.Windows.Controls.Label();
            starRowWiseServiceCharges = new System.Windows.Controls.Label();
            wpCustomRunBinding.Children.Add(starInvoiceValue);
            wpCustomRunBinding.Children.Add(starNLCAmount);
            wpCustomRunBinding.Children.Add(starDisc);
            wpCustomRunBinding.Children.Add(starAddlDisc);
            wpCustomRunBinding.Children.Add(starVAT);
            wpCustomRunBinding.Children.Add(starServiceTax);
            wpCustomRunBinding.Children.Add(starRowWiseServiceCharges);
            bodyGrid.Children.Add(wpCustomRunBinding);

            // Payment details
            headerGrid2 = new CustomGrid();
            gbBody = new CustomGroupBox();
            svBodyKOTBillCollection = new CustomScrollViewer();
            wpBody = new VerticalWrapPanel();
            svBodyKOTBillCollection.Content = wpBody;
            gbBody.Content = svBodyKOTBillCollection;
            headerGrid2.Children.Add(gbBody);
            Grid.SetRow(headerGrid2, 3);
            mainGridPanel.Children.Add(headerGrid2);

            spAssignBillToRoom = new HorizontalStackPanel();
            lblAssignBillToRoom = new CustomLabel();
            chbxAssignBillToRoom = new System.Windows.Controls.CheckBox();
            chbxAssignBillToRoom.Checked += chbxAssignBillToRoom_Checked;
            chbxAssignBillToRoom.Unchecked += chbxAssignBillToRoom_Unchecked;
            spAssignBillToRoom.Children.Add(lblAssignBillToRoom);
            spAssignBillToRoom.Children.Add(chbxAssignBillToRoom);
            wpBody.Children.Add(spAssignBillToRoom);

            spRoom = new HorizontalStackPanel();
            lblRoom = new CustomLabel();
            comboRoom = new CustomComboBox();
            spRoom.Children.Add(lblRoom);
            spRoom.Children.Add(comboRoom);
            wpBody.Children.Add(spRoom);

            spIncomeAccount = new HorizontalStackPanel();
            lblIncomeAccount = new CustomLabel();
            comboIncomeAccount = new CustomComboBox();
            spIncomeAccount.Children.Add(lblIncomeAccount);
            spIncomeAccount.Children.Add(comboIncomeAccount);
            wpBody.Children.Add(spIncomeAccount);

            spAvailableLoyalityPoints = new HorizontalStackPanel();
            lblAvailableLoyalityPoints = new CustomLabel();
            txtAvailableLoyalityPoints = new DecimalTextBox();
            spAvailableLoyalityPoints.Children.Add(lblAvailableLoyalityPoints);
            spAvailableLoyalityPoints.Children.Add(txtAvailableLoyalityPoints);
            wpBody.Children.Add(spAvailableLoyalityPoints);

            spRedimPoints = new HorizontalStackPanel();
            lblRedimPoints = new CustomLabel();
            txtRedimPoints = new DecimalTextBox();
            spRedimPoints.Children.Add(lblRedimPoints);
            spRedimPoints.Children.Add(txtRedimPoints);
            wpBody.Children.Add(spRedimPoints);

            spRedimValue = new HorizontalStackPanel();
            lblRedimValue = new CustomLabel();
            txtRedimValue = new DecimalTextBox();
            spRedimValue.Children.Add(lblRedimValue);
            spRedimValue.Children.Add(txtRedimValue);
            wpBody.Children.Add(spRedimValue);

            spCash = new HorizontalStackPanel();
            lblCash = new CustomLabel();
            txtCash = new DecimalTextBox();
            spCash.Children.Add(lblCash);
            spCash.Children.Add(txtCash);
            wpBody.Children.Add(spCash);

            spCard = new HorizontalStackPanel();
            lblCard = new CustomLabel();
            txtCard = new DecimalTextBox();
            spCard.Children.Add(lblCard);
            spCard.Children.Add(txtCard);
            wpBody.Children.Add(spCard);

            spCheque = new HorizontalStackPanel();
            lblCheque = new CustomLabel();
            txtCheque = new DecimalTextBox();
            spCheque.Children.Add(lblCheque);
            spCheque.Children.Add(txtCheque);
            wpBody.Children.Add(spCheque);

            spRefund = new HorizontalStackPanel();
            lblRefund = new CustomLabel();
            txtRefund = new DecimalTextBox();
            spRefund.Children.Add(lblRefund);
            spRefund.Children.Add(txtRefund);
            wpBody.Children.Add(spRefund);

            spInstrumentNo = new HorizontalStackPanel();
            lblInstrumentNo = new CustomLabel();
            txtInstrumentNo = new CustomTextBox();
            spInstrumentNo.Children.Add(lblInstrumentNo);
            spInstrumentNo.Children.Add(txtInstrumentNo);
            wpBody.Children.Add(spInstrumentNo);

            spInstrumentDetails = new HorizontalStackPanel();
            lblInstrumentDetails = new CustomLabel();
            txtInstrumentDetails = new CustomTextBox();
            spInstrumentDetails.Children.Add(lblInstrumentDetails);
            spInstrumentDetails.Children.Add(txtInstrumentDetails);
            wpBody.Children.Add(spInstrumentDetails);

            // Footer buttons
            buttonsGrid = new CustomGrid();
            svFtrButtons = new CustomScrollViewer();
            wpFtrButtons = new HorizontalWrapPanel();
            svFtrButtons.Content = wpFtrButtons;
            buttonsGrid.Children.Add(svFtrButtons);
            Grid.SetRow(buttonsGrid, 3);
            mainGridPanel.Children.Add(buttonsGrid);

            spTableStatus = new HorizontalStackPanel();
            btnTableStatus = new CustomButton();
            btnTableStatus.Click += btnTableStatus_Click;
            spTableStatus.Children.Add(btnTableStatus);
            wpFtrButtons.Children.Add(spTableStatus);

            spKOT = new HorizontalStackPanel();
            btnKOT = new CustomButton();
            btnKOT.Click += btnKOT_Click;
            spKOT.Children.Add(btnKOT);
            wpFtrButtons.Children.Add(spKOT);

            spKOTCancellation = new HorizontalStackPanel();
            btnKOTCancellation = new CustomButton();
            btnKOTCancellation.Click += btnKOTCancellation_Click;
            spKOTCancellation.Children.Add(btnKOTCancellation);
            wpFtrButtons.Children.Add(spKOTCancellation);

            spTableTransfer = new HorizontalStackPanel();
            btnTableTransfer = new CustomButton();
            btnTableTransfer.Click += btnTableTransfer_Click;
            spTableTransfer.Children.Add(btnTableTransfer);
            wpFtrButtons.Children.Add(spTableTransfer);

            spKOTBill = new HorizontalStackPanel();
            btnKOTBill = new CustomButton();
            btnKOTBill.Click += btnKOTBill_Click;
            spKOTBill.Children.Add(btnKOTBill);
            wpFtrButtons.Children.Add(spKOTBill);

            spTakeAway = new HorizontalStackPanel();
            btnTakeAway = new CustomButton();
            btnTakeAway.Click += btnTakeAway_Click;
            spTakeAway.Children.Add(btnTakeAway);
            wpFtrButtons.Children.Add(spTakeAway);
        }
    }
}
