/*
 * Builds the ExcessUC control tree in code: InitializeComponent creates each element, names it
 * through Named, joins captions to inputs through Pair, and subscribes the control's event
 * handlers. Header inputs end up in wpHeader, which sits inside svExcess, which sits inside
 * gbInventory; serial-number inputs follow the same pattern with wpSerialNo, svheaderSerialNo and
 * gbSerialNo; dgBody is placed in svDataGrid. dgFooter gets one column for each dgBody column, in
 * the same order, and wpCustomRunBinding collects fourteen star labels. Every field here stays
 * null until InitializeComponent has run, so code that reads them must run after that call.
 */
using GarlaRex.ControlFactory;
using TalleTor.Rules;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen.Transactions
{
    public partial class ExcessUC : UserControl, ITransaction
    {
        #region Layout Block
        /// <summary>
        /// Receives two row definitions, hrd and then brd, so hrd is row 0 and brd is row 1.
        /// </summary>
        private CustomGrid mainGridPanel;
        /// <summary>
        /// Created without a Height, so WPF gives it the default of 1*; it shares space equally
        /// with brd unless a height is set.
        /// </summary>
        private RowDefinition hrd;
        private RowDefinition brd;
        private WrapPanel wpVoucherDisplay;
        private Label lblEmpty;
        /// <summary>
        /// Click is handled by btnDocumentAttchment_Click; the matching spDocumentAttchment panel
        /// is built with its label only.
        /// </summary>
        private CustomButton btnDocumentAttchment;
        /// <summary>
        /// No handler is attached to this check box here, and the same is true of chbxSMU and
        /// chbxAMLTSR.
        /// </summary>
        private CheckBox chbxDNIP;
        private CustomButton btnBarcode;
        private CustomButton btnSearchPanel;
        /// <summary>
        /// Both Checked and Unchecked are subscribed, so each change of state reaches one of the
        /// two handlers; chbxBSD is wired the same way.
        /// </summary>
        private CheckBox chbxImport;
        private CustomButton btnGSF;
        private CustomButton btnBrowse;
        private CheckBox chbxBSD;
        private CheckBox chbxSMU;
        private CheckBox chbxAMLTSR;
        private CustomGrid headerGrid;
        private CustomGroupBox gbInventory;
        private CustomScrollViewer svExcess;
        /// <summary>
        /// Children are added in one fixed order, spDate first and spSearchPanel last, thirty
        /// panels in all, and that order is the order they are laid out in.
        /// </summary>
        private VerticalWrapPanel wpHeader;

        private HorizontalStackPanel spDate;
        private CustomLabel lblDate;
        /// <summary>
        /// dpDate_KeyDown is not attached to this picker in the shown wiring; comboTransitBin and
        /// comboBarcodePolicy use it through AddHandler.
        /// </summary>
        private HeaderDatePicker dpDate;
        private HorizontalStackPanel spBranch;
        private CustomLabel lblBranch;
        /// <summary>
        /// PreviewTextInput and PreviewKeyDown are subscribed; both are tunnelling events, so they
        /// run before the combo box handles typing itself.
        /// </summary>
        private CustomComboBox comboBranch;
        private HorizontalStackPanel spCurrency;
        private CustomLabel lblCurrency;
        private CustomComboBox comboCurrency;
        private HorizontalStackPanel spExchangeRateType;
        private CustomLabel lblExchangeRateType;
        private CustomComboBox comboExchangeRateType;
        private HorizontalStackPanel spExchangeRate;
        private CustomLabel lblExchangeRate;
        private DecimalTextBox txtExchangeRate;
        private HorizontalStackPanel spLocation;
        private CustomLabel lblLocation;
        private CustomComboBox comboLocation;
        private HorizontalStackPanel spStorageBin;
        private CustomLabel lblStorageBin;
        private CustomComboBox comboStorageBin;
        private HorizontalStackPanel spTransitBin;
        private CustomLabel lblTransitBin;
        /// <summary>
        /// Uses dpDate_KeyDown through AddHandler on Keyboard.KeyDownEvent without
        /// handledEventsToo, so the handler is skipped when an earlier handler marks the key
        /// handled.
        /// </summary>
        private CustomComboBox comboTransitBin;
        private HorizontalStackPanel spAccount;
        private CustomLabel lblAccount;
        /// <summary>
        /// Subscribes PreviewTextInput, PreviewKeyDown and PreviewKeyUp, one more than comboBranch.
        /// </summary>
        private CustomComboBox comboAccount;
        private HorizontalStackPanel spPriceList;
        private CustomLabel lblPriceList;
        private CustomComboBox comboPriceList;
        private HorizontalStackPanel spBarcodePolicy;
        private CustomLabel lblBarcodePolicy;
        private CustomComboBox comboBarcodePolicy;
        private HorizontalStackPanel spVoucherType;
        private CustomLabel lblVoucherType;
        private CustomComboBox comboVoucherType;
        private HorizontalStackPanel spExecutive;
        private CustomLabel lblExecutive;
        private CustomComboBox comboExecutive;
        private HorizontalStackPanel spCostCentre;
        private CustomLabel lblCostCentre;
        private CustomComboBox comboCostCentre;
        private HorizontalStackPanel spRefBillNo;
        private CustomLabel lblRefBillNo;
        private CustomTextBox txtRefBillNo;
        private HorizontalStackPanel spRefBillDate;
        private CustomLabel lblRefBillDate;
        private TransDatePicker dpRefBillDate;
        private HorizontalStackPanel spCopyVNo;
        private CustomLabel lblCopyVNo;
        /// <summary>
        /// spCopyVNo holds three children: the label at index 0, this text box at index 1, and
        /// btnFill at index 2, which is added after Pair returns.
        /// </summary>
        private TextBoxInStakePanel txtCopyVNo;
        private CustomButton btnFill;
        private HorizontalStackPanel spBroker;
        private CustomLabel lblBroker;
        private CustomTextBox txtBroker;
        private HorizontalStackPanel spWaybill;
        private CustomLabel lblWaybill;
        private CustomTextBox txtWaybill;
        private HorizontalStackPanel spVehicle;
        private CustomLabel lblVehicle;
        private CustomTextBox txtVehicle;
        private HorizontalStackPanel spDriver;
        private CustomLabel lblDriver;
        private CustomTextBox txtDriver;
        private HorizontalStackPanel spRemarks;
        private CustomLabel lblRemarks;
        private CustomTextBox txtRemarks;
        /// <summary>
        /// Built through Pair with a null field, so the panel holds only lblDocumentAttchment;
        /// spDNIP, spBarcode, spImport, spBSD, spSMU, spAMLTSR and spSearchPanel are built the same
        /// way.
        /// </summary>
        private HorizontalStackPanel spDocumentAttchment;
        private CustomLabel lblDocumentAttchment;
        private HorizontalStackPanel spDNIP;
        private CustomLabel lblDNIP;
        private HorizontalStackPanel spBarcode;
        private CustomLabel lblBarcode;
        private HorizontalStackPanel spImport;
        private CustomLabel lblImport;
        private HorizontalStackPanel spBSD;
        private CustomLabel lblBSD;
        private HorizontalStackPanel spSMU;
        private CustomLabel lblSMU;
        private HorizontalStackPanel spAMLTSR;
        private CustomLabel lblAMLTSR;
        private HorizontalStackPanel spSearchPanel;
        private CustomLabel lblSearchPanel;

        private CustomGroupBox gbSerialNo;
        private CustomScrollViewer svheaderSerialNo;
        /// <summary>
        /// Holds four panels in this order: spSerialNo, spOR, spWSProduct, spAdd.
        /// </summary>
        private VerticalWrapPanel wpSerialNo;
        private HorizontalStackPanel spSerialNo;
        private CustomLabel lblSerialNo;
        /// <summary>
        /// Key presses are routed to txtBarcode_KeyDown through AddHandler, so that handler is not
        /// named after this box.
        /// </summary>
        private CustomTextBox txtSerialNo;
        private HorizontalStackPanel spOR;
        private CustomLabel lblor;
        private HorizontalStackPanel spWSProduct;
        private CustomLabel lblWSProduct;
        /// <summary>
        /// Wires both PreviewKeyDown and a bubbling KeyDown through AddHandler. WPF raises the
        /// preview first, so if comboWSProduct_PreviewKeyDown sets Handled, comboWSProduct_KeyDown
        /// does not run.
        /// </summary>
        private CustomComboBox comboWSProduct;
        private HorizontalStackPanel spAdd;
        private CustomLabel lblAdd;
        private CustomButton btnAdd;

        private CustomScrollViewer svDataGrid;
        /// <summary>
        /// Receives 54 columns in the order listed in InitializeComponent; that position is what
        /// pairs each column with its dgFooter column.
        /// </summary>
        private EntryDataGrid dgBody;
        private EntryDataGridTemplateColumn dgtmpProductAlias;
        private EntryDataGridTemplateColumn dgtmpProduct;
        private EntryDataGridTemplateColumn dgtcImage;
        private EntryDataGridReadOnlyTextColumn dgtcCode;
        private EntryDataGridReadOnlyTextColumn dgtcDescription;
        private EntryDataGridReadOnlyTextColumn dgtcHSN;
        private EntryDataGridReadOnlyQtyColumn dgtcBalance;
        private EntryDataGridReadOnlyTextColumn dgtcGroup;
        private EntryDataGridReadOnlyAmountColumn dgtcWeight;
        private EntryDataGridTextColumn dgtcConsignmentNo;
        private EntryDataGridTemplateColumn dgBrand;
        private EntryDataGridTemplateColumn dgCategory;
        private EntryDataGridTemplateColumn dgSubCategory;
        private EntryDataGridTemplateColumn dgType;
        private EntryDataGridTemplateColumn dgSubType;
        private EntryDataGridTemplateColumn dgStyle;
        private EntryDataGridTemplateColumn dgVariant;
        private EntryDataGridReadOnlyTextColumn dgtcBrand;
        private EntryDataGridReadOnlyTextColumn dgtcCategory;
        private EntryDataGridReadOnlyTextColumn dgtcSubCategory;
        private EntryDataGridTextColumn dgtcPartNo2;
        private EntryDataGridTemplateColumn dgColor;
        private EntryDataGridTemplateColumn dgSize;
        private EntryDataGridTemplateColumn dgRack;
        private EntryDataGridTextColumn dgtcStyleNo;
        private EntryDataGridTemplateColumn dgUnit;
        private EntryDataGridReadOnlyQtyColumn dgtcCF;
        private EntryDataGridTemplateColumn dgtcExpiryDate;
        private EntryDataGridQtyColumn dgtcQty;
        private EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
        private EntryDataGridQtyColumn dgtcQtyToPrint;
        private EntryDataGridTemplateColumn dgtmpBSD;
        private EntryDataGridTextColumn dgtcNarration4;
        private EntryDataGridReadOnlyAmountColumn dgtcTotalWeight;
        private EntryDataGridCheckBoxColumn dgckbManualBarcode;
        private EntryDataGridCheckBoxColumn dgckbIsUnique;
        private EntryDataGridTemplateColumn dgtmpRMA;
        private EntryDataGridTextColumn dgtcRateConverter;
        private EntryDataGridRateColumn dgtcRate;
        private EntryDataGridDependentRateColumn dgtcMRP;
        private EntryDataGridRateColumn dgtcPRate;
        private EntryDataGridRateColumn dgtcRatioWithVAT;
        private EntryDataGridRateColumn dgtcRatioWithoutVAT;
        private EntryDataGridDependentAmountColumn dgtcProfitPerc;
        private EntryDataGridRateColumn dgtcMarginPercentage;
        private EntryDataGridRateColumn dgtcSalesRate;
        private EntryDataGridReadOnlyRateColumn dgtcSalesRateInCC;
        private EntryDataGridRateColumn dgtcSaleDiscPercentage;
        private EntryDataGridReadOnlyAmountColumn dgtcGross;
        private EntryDataGridReadOnlyAmountColumn dgtcGrossInCC;
        /// <summary>
        /// dgComboExecutive is the only combo-box column in dgBody; its footer partner at the same
        /// position, 51st, is the plain text column dgtcFtrExecutive.
        /// </summary>
        private EntryDataGridComboBoxColumn dgComboExecutive;
        private EntryDataGridTextColumn dgtcLineInfo;
        private EntryDataGridTextColumn dgtcNarration1;
        private EntryDataGridTextColumn dgtcNarration5;

        /// <summary>
        /// Gets 54 columns in the same positions as dgBody. For example, the 11th footer column,
        /// dgtcFtrTBrand, sits under dgBrand, and the 18th, dgtcFtrBrand, sits under dgtcBrand.
        /// Inserting a body column without a footer column at the same index shifts every later
        /// pairing.
        /// </summary>
        private EntryFooterDataGrid dgFooter;
        private EntryDataGridTextColumn dgtcFtrProductAlias;
        private EntryDataGridTextColumn dgtcFtrProduct;
        private EntryDataGridTextColumn dgtcFtrImage;
        private EntryDataGridTextColumn dgtcFtrCode;
        private EntryDataGridTextColumn dgtcFtrDescription;
        private EntryDataGridTextColumn dgtcFtrHSN;
        private EntryDataGridTextColumn dgtcFtrBalance;
        private EntryDataGridTextColumn dgtcFtrGroup;
        private EntryDataGridAmountColumn dgtcFtrWeight;
        private EntryDataGridTextColumn dgtcFtrConsignmentNo;
        /// <summary>
        /// Positions 11 to 17 (TBrand through TVariant) line up with the template columns dgBrand
        /// through dgVariant.
        /// </summary>
        private EntryDataGridTextColumn dgtcFtrTBrand;
        private EntryDataGridTextColumn dgtcFtrTCategory;
        private EntryDataGridTextColumn dgtcFtrTSubCategory;
        private EntryDataGridTextColumn dgtcFtrTType;
        private EntryDataGridTextColumn dgtcFtrTSubType;
        private EntryDataGridTextColumn dgtcFtrTStyle;
        private EntryDataGridTextColumn dgtcFtrTVariant;
        private EntryDataGridTextColumn dgtcFtrBrand;
        private EntryDataGridTextColumn dgtcFtrCategory;
        private EntryDataGridTextColumn dgtcFtrSubCategory;
        private EntryDataGridTextColumn dgtcFtrPartNo2;
        private EntryDataGridTextColumn dgtcFtrColor;
        private EntryDataGridTextColumn dgtcFtrSize;
        private EntryDataGridTextColumn dgtcFtrRack;
        private EntryDataGridTextColumn dgtcFtrStyleNo;
        private EntryDataGridTextColumn dgtcFtrUnit;
        private EntryDataGridTextColumn dgtcFtrCF;
        private EntryDataGridTextColumn dgtcFtrExpiryDate;
        /// <summary>
        /// Although it pairs with dgtcQty, a quantity column, this footer column is an amount
        /// column; only dgtcFtrQtyToPrint uses the quantity type in the footer.
        /// </summary>
        private EntryDataGridAmountColumn dgtcFtrQty;
        private EntryDataGridTextColumn dgtcFtrQtyInBase;
        private EntryDataGridQtyColumn dgtcFtrQtyToPrint;
        private EntryDataGridTextColumn dgtmpFtrBSD;
        private EntryDataGridTextColumn dgtcFtrNarration4;
        private EntryDataGridAmountColumn dgtcFtrTotalWeight;
        private EntryDataGridTextColumn dgtcFtrManualBarcode;
        private EntryDataGridTextColumn dgtcFtrIsUnique;
        private EntryDataGridTextColumn dgtmpFtrRMA;
        private EntryDataGridTextColumn dgtcFtrRateConverter;
        private EntryDataGridTextColumn dgtcFtrRate;
        private EntryDataGridAmountColumn dgtcFtrMRP;
        private EntryDataGridTextColumn dgtcFtrPRate;
        private EntryDataGridAmountColumn dgtcFtrRatioWithVAT;
        private EntryDataGridAmountColumn dgtcFtrRatioWithoutVAT;
        private EntryDataGridRateColumn dgtcFtrProfitPerc;
        private EntryDataGridTextColumn dgtcFtrMarginPercentage;
        private EntryDataGridTextColumn dgtcFtrSalesRate;
        private EntryDataGridRateColumn dgtcFtrSRateInCC;
        private EntryDataGridTextColumn dgtcFtrSaleDiscPercentage;
        private EntryDataGridAmountColumn dgtcFtrGross;
        private EntryDataGridAmountColumn dgtcFtrGrossInCC;
        private EntryDataGridTextColumn dgtcFtrExecutive;
        private EntryDataGridTextColumn dgtcFtrLineInfo;
        private EntryDataGridTextColumn dgtcFtrNarration1;
        private EntryDataGridTextColumn dgtcFtrNarration5;

        /// <summary>
        /// Receives the fourteen star labels in the order they are declared below.
        /// </summary>
        private WrapPanel wpCustomRunBinding;
        private Label starProductAlias;
        private Label starBrand;
        private Label starCategory;
        private Label starSubCategory;
        private Label starColor;
        private Label starSize;
        private Label starStyleNo;
        private Label starExpiryDate;
        private Label starRate;
        private Label starMRP;
        private Label starExecutive;
        private Label starLineInfo;
        private Label starManualBarcode;
        private Label starIsUnique;

        /// <summary>
        /// Sets only Name and returns the same instance, so construction, naming and assignment fit
        /// in one expression. The generic return keeps the concrete type, which the typed field
        /// assignment needs. RegisterName is not called, so FindName cannot locate the element
        /// through this alone.
        /// </summary>
        private static T Named<T>(T element, string name) where T : FrameworkElement
        {
            element.Name = name;
            return element;
        }

        /// <summary>
        /// Adds the label first and the field second, so the caption always sits before its input.
        /// Passing a null field gives a panel that holds only the label. The panel that was passed
        /// in is returned, which lets a caller assign it and then append more children, as
        /// spCopyVNo does with btnFill.
        /// </summary>
        private static HorizontalStackPanel Pair(HorizontalStackPanel panel, UIElement label, UIElement field)
        {
            panel.Children.Add(label);
            if (field != null)
                panel.Children.Add(field);
            return panel;
        }

        /// <summary>
        /// Order matters in this method. Each label and field must exist before Pair groups them,
        /// and each foreach copies field values at the moment it runs, so a panel created after its
        /// loop would be added as null. Every call creates new instances and subscribes handlers on
        /// those new instances.
        /// </summary>
        public void InitializeComponent()
        {
            mainGridPanel = Named(new CustomGrid(), "mainGridPanel");
            hrd = new RowDefinition { Name = "hrd" };
            brd = new RowDefinition { Name = "brd" };
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);

            wpVoucherDisplay = Named(new WrapPanel(), "wpVoucherDisplay");
            lblEmpty = Named(new Label(), "lblEmpty");

            btnDocumentAttchment = Named(new CustomButton(), "btnDocumentAttchment");
            btnDocumentAttchment.Click += btnDocumentAttchment_Click;
            chbxDNIP = Named(new CheckBox(), "chbxDNIP");
            btnBarcode = Named(new CustomButton(), "btnBarcode");
            btnBarcode.Click += btnBarcode_Click;
            btnSearchPanel = Named(new CustomButton(), "btnSearchPanel");
            btnSearchPanel.Click += btnSearchPanel_Click;
            chbxImport = Named(new CheckBox(), "chbxImport");
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF = Named(new CustomButton(), "btnGSF");
            btnGSF.Click += btnGSF_Click;
            btnBrowse = Named(new CustomButton(), "btnBrowse");
            btnBrowse.Click += btnBrowse_Click;
            chbxBSD = Named(new CheckBox(), "chbxBSD");
            chbxBSD.Checked += chbxBSD_Checked;
            chbxBSD.Unchecked += chbxBSD_Unchecked;
            chbxSMU = Named(new CheckBox(), "chbxSMU");
            chbxAMLTSR = Named(new CheckBox(), "chbxAMLTSR");

            headerGrid = Named(new CustomGrid(), "headerGrid");
            gbInventory = Named(new CustomGroupBox(), "gbInventory");
            svExcess = Named(new CustomScrollViewer(), "svExcess");
            wpHeader = Named(new VerticalWrapPanel(), "wpHeader");

            lblDate = Named(new CustomLabel(), "lblDate");
            dpDate = Named(new HeaderDatePicker(), "dpDate");
            spDate = Pair(Named(new HorizontalStackPanel(), "spDate"), lblDate, dpDate);

            lblBranch = Named(new CustomLabel(), "lblBranch");
            comboBranch = Named(new CustomComboBox(), "comboBranch");
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            spBranch = Pair(Named(new HorizontalStackPanel(), "spBranch"), lblBranch, comboBranch);

            lblCurrency = Named(new CustomLabel(), "lblCurrency");
            comboCurrency = Named(new CustomComboBox(), "comboCurrency");
            spCurrency = Pair(Named(new HorizontalStackPanel(), "spCurrency"), lblCurrency, comboCurrency);

            lblExchangeRateType = Named(new CustomLabel(), "lblExchangeRateType");
            comboExchangeRateType = Named(new CustomComboBox(), "comboExchangeRateType");
            spExchangeRateType = Pair(Named(new HorizontalStackPanel(), "spExchangeRateType"), lblExchangeRateType, comboExchangeRateType);

            lblExchangeRate = Named(new CustomLabel(), "lblExchangeRate");
            txtExchangeRate = Named(new DecimalTextBox(), "txtExchangeRate");
            spExchangeRate = Pair(Named(new HorizontalStackPanel(), "spExchangeRate"), lblExchangeRate, txtExchangeRate);

            lblLocation = Named(new CustomLabel(), "lblLocation");
            comboLocation = Named(new CustomComboBox(), "comboLocation");
            spLocation = Pair(Named(new HorizontalStackPanel(), "spLocation"), lblLocation, comboLocation);

            lblStorageBin = Named(new CustomLabel(), "lblStorageBin");
            comboStorageBin = Named(new CustomComboBox(), "comboStorageBin");
            spStorageBin = Pair(Named(new HorizontalStackPanel(), "spStorageBin"), lblStorageBin, comboStorageBin);

            lblTransitBin = Named(new CustomLabel(), "lblTransitBin");
            comboTransitBin = Named(new CustomComboBox(), "comboTransitBin");
            comboTransitBin.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            spTransitBin = Pair(Named(new HorizontalStackPanel(), "spTransitBin"), lblTransitBin, comboTransitBin);

            lblAccount = Named(new CustomLabel(), "lblAccount");
            comboAccount = Named(new CustomComboBox(), "comboAccount");
            comboAccount.PreviewTextInput += comboAccount_PreviewTextInput;
            comboAccount.PreviewKeyDown += comboAccount_PreviewKeyDown;
            comboAccount.PreviewKeyUp += comboAccount_PreviewKeyUp;
            spAccount = Pair(Named(new HorizontalStackPanel(), "spAccount"), lblAccount, comboAccount);

            lblPriceList = Named(new CustomLabel(), "lblPriceList");
            comboPriceList = Named(new CustomComboBox(), "comboPriceList");
            spPriceList = Pair(Named(new HorizontalStackPanel(), "spPriceList"), lblPriceList, comboPriceList);

            lblBarcodePolicy = Named(new CustomLabel(), "lblBarcodePolicy");
            comboBarcodePolicy = Named(new CustomComboBox(), "comboBarcodePolicy");
            comboBarcodePolicy.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            spBarcodePolicy = Pair(Named(new HorizontalStackPanel(), "spBarcodePolicy"), lblBarcodePolicy, comboBarcodePolicy);

            lblVoucherType = Named(new CustomLabel(), "lblVoucherType");
            comboVoucherType = Named(new CustomComboBox(), "comboVoucherType");
            spVoucherType = Pair(Named(new HorizontalStackPanel(), "spVoucherType"), lblVoucherType, comboVoucherType);

            lblExecutive = Named(new CustomLabel(), "lblExecutive");
            comboExecutive = Named(new CustomComboBox(), "comboExecutive");
            spExecutive = Pair(Named(new HorizontalStackPanel(), "spExecutive"), lblExecutive, comboExecutive);

            lblCostCentre = Named(new CustomLabel(), "lblCostCentre");
            comboCostCentre = Named(new CustomComboBox(), "comboCostCentre");
            spCostCentre = Pair(Named(new HorizontalStackPanel(), "spCostCentre"), lblCostCentre, comboCostCentre);

            lblRefBillNo = Named(new CustomLabel(), "lblRefBillNo");
            txtRefBillNo = Named(new CustomTextBox(), "txtRefBillNo");
            spRefBillNo = Pair(Named(new HorizontalStackPanel(), "spRefBillNo"), lblRefBillNo, txtRefBillNo);

            lblRefBillDate = Named(new CustomLabel(), "lblRefBillDate");
            dpRefBillDate = Named(new TransDatePicker(), "dpRefBillDate");
            spRefBillDate = Pair(Named(new HorizontalStackPanel(), "spRefBillDate"), lblRefBillDate, dpRefBillDate);

            lblCopyVNo = Named(new CustomLabel(), "lblCopyVNo");
            txtCopyVNo = Named(new TextBoxInStakePanel(), "txtCopyVNo");
            btnFill = Named(new CustomButton(), "btnFill");
            btnFill.Click += btnFill_Click;
            spCopyVNo = Pair(Named(new HorizontalStackPanel(), "spCopyVNo"), lblCopyVNo, txtCopyVNo);
            spCopyVNo.Children.Add(btnFill);

            lblBroker = Named(new CustomLabel(), "lblBroker");
            txtBroker = Named(new CustomTextBox(), "txtBroker");
            spBroker = Pair(Named(new HorizontalStackPanel(), "spBroker"), lblBroker, txtBroker);

            lblWaybill = Named(new CustomLabel(), "lblWaybill");
            txtWaybill = Named(new CustomTextBox(), "txtWaybill");
            spWaybill = Pair(Named(new HorizontalStackPanel(), "spWaybill"), lblWaybill, txtWaybill);

            lblVehicle = Named(new CustomLabel(), "lblVehicle");
            txtVehicle = Named(new CustomTextBox(), "txtVehicle");
            spVehicle = Pair(Named(new HorizontalStackPanel(), "spVehicle"), lblVehicle, txtVehicle);

            lblDriver = Named(new CustomLabel(), "lblDriver");
            txtDriver = Named(new CustomTextBox(), "txtDriver");
            spDriver = Pair(Named(new HorizontalStackPanel(), "spDriver"), lblDriver, txtDriver);

            lblRemarks = Named(new CustomLabel(), "lblRemarks");
            txtRemarks = Named(new CustomTextBox(), "txtRemarks");
            spRemarks = Pair(Named(new HorizontalStackPanel(), "spRemarks"), lblRemarks, txtRemarks);

            lblDocumentAttchment = Named(new CustomLabel(), "lblDocumentAttchment");
            spDocumentAttchment = Pair(Named(new HorizontalStackPanel(), "spDocumentAttchment"), lblDocumentAttchment, null);
            lblDNIP = Named(new CustomLabel(), "lblDNIP");
            spDNIP = Pair(Named(new HorizontalStackPanel(), "spDNIP"), lblDNIP, null);
            lblBarcode = Named(new CustomLabel(), "lblBarcode");
            spBarcode = Pair(Named(new HorizontalStackPanel(), "spBarcode"), lblBarcode, null);
            lblImport = Named(new CustomLabel(), "lblImport");
            spImport = Pair(Named(new HorizontalStackPanel(), "spImport"), lblImport, null);
            lblBSD = Named(new CustomLabel(), "lblBSD");
            spBSD = Pair(Named(new HorizontalStackPanel(), "spBSD"), lblBSD, null);
            lblSMU = Named(new CustomLabel(), "lblSMU");
            spSMU = Pair(Named(new HorizontalStackPanel(), "spSMU"), lblSMU, null);
            lblAMLTSR = Named(new CustomLabel(), "lblAMLTSR");
            spAMLTSR = Pair(Named(new HorizontalStackPanel(), "spAMLTSR"), lblAMLTSR, null);
            lblSearchPanel = Named(new CustomLabel(), "lblSearchPanel");
            spSearchPanel = Pair(Named(new HorizontalStackPanel(), "spSearchPanel"), lblSearchPanel, null);

            foreach (UIElement panel in new UIElement[] { spDate, spBranch, spCurrency, spExchangeRateType, spExchangeRate, spLocation, spStorageBin, spTransitBin, spAccount, spPriceList, spBarcodePolicy, spVoucherType, spExecutive, spCostCentre, spRefBillNo, spRefBillDate, spCopyVNo, spBroker, spWaybill, spVehicle, spDriver, spRemarks, spDocumentAttchment, spDNIP, spBarcode, spImport, spBSD, spSMU, spAMLTSR, spSearchPanel })
                wpHeader.Children.Add(panel);
            svExcess.Content = wpHeader;
            gbInventory.Content = svExcess;

            gbSerialNo = Named(new CustomGroupBox(), "gbSerialNo");
            svheaderSerialNo = Named(new CustomScrollViewer(), "svheaderSerialNo");
            wpSerialNo = Named(new VerticalWrapPanel(), "wpSerialNo");

            lblSerialNo = Named(new CustomLabel(), "lblSerialNo");
            txtSerialNo = Named(new CustomTextBox(), "txtSerialNo");
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));
            spSerialNo = Pair(Named(new HorizontalStackPanel(), "spSerialNo"), lblSerialNo, txtSerialNo);

            lblor = Named(new CustomLabel(), "lblor");
            spOR = Pair(Named(new HorizontalStackPanel(), "spOR"), lblor, null);

            lblWSProduct = Named(new CustomLabel(), "lblWSProduct");
            comboWSProduct = Named(new CustomComboBox(), "comboWSProduct");
            comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSProduct_KeyDown));
            comboWSProduct.Loaded += comboWSProduct_Loaded;
            comboWSProduct.PreviewTextInput += comboWSProduct_PreviewTextInput;
            comboWSProduct.PreviewKeyDown += comboWSProduct_PreviewKeyDown;
            comboWSProduct.PreviewKeyUp += comboWSProduct_PreviewKeyUp;
            spWSProduct = Pair(Named(new HorizontalStackPanel(), "spWSProduct"), lblWSProduct, comboWSProduct);

            lblAdd = Named(new CustomLabel(), "lblAdd");
            btnAdd = Named(new CustomButton(), "btnAdd");
            btnAdd.Click += btnAdd_Click;
            spAdd = Pair(Named(new HorizontalStackPanel(), "spAdd"), lblAdd, btnAdd);

            foreach (UIElement panel in new UIElement[] { spSerialNo, spOR, spWSProduct, spAdd })
                wpSerialNo.Children.Add(panel);
            svheaderSerialNo.Content = wpSerialNo;
            gbSerialNo.Content = svheaderSerialNo;

            svDataGrid = Named(new CustomScrollViewer(), "svDataGrid");
            dgBody = Named(new EntryDataGrid(), "dgBody");

            dgtmpProductAlias = new EntryDataGridTemplateColumn();
            dgtmpProduct = new EntryDataGridTemplateColumn();
            dgtcImage = new EntryDataGridTemplateColumn();
            dgtcCode = new EntryDataGridReadOnlyTextColumn();
            dgtcDescription = new EntryDataGridReadOnlyTextColumn();
            dgtcHSN = new EntryDataGridReadOnlyTextColumn();
            dgtcBalance = new EntryDataGridReadOnlyQtyColumn();
            dgtcGroup = new EntryDataGridReadOnlyTextColumn();
            dgtcWeight = new EntryDataGridReadOnlyAmountColumn();
            dgtcConsignmentNo = new EntryDataGridTextColumn();
            dgBrand = new EntryDataGridTemplateColumn();
            dgCategory = new EntryDataGridTemplateColumn();
            dgSubCategory = new EntryDataGridTemplateColumn();
            dgType = new EntryDataGridTemplateColumn();
            dgSubType = new EntryDataGridTemplateColumn();
            dgStyle = new EntryDataGridTemplateColumn();
            dgVariant = new EntryDataGridTemplateColumn();
            dgtcBrand = new EntryDataGridReadOnlyTextColumn();
            dgtcCategory = new EntryDataGridReadOnlyTextColumn();
            dgtcSubCategory = new EntryDataGridReadOnlyTextColumn();
            dgtcPartNo2 = new EntryDataGridTextColumn();
            dgColor = new EntryDataGridTemplateColumn();
            dgSize = new EntryDataGridTemplateColumn();
            dgRack = new EntryDataGridTemplateColumn();
            dgtcStyleNo = new EntryDataGridTextColumn();
            dgUnit = new EntryDataGridTemplateColumn();
            dgtcCF = new EntryDataGridReadOnlyQtyColumn();
            dgtcExpiryDate = new EntryDataGridTemplateColumn();
            dgtcQty = new EntryDataGridQtyColumn();
            dgtcQtyInBase = new EntryDataGridReadOnlyQtyColumn();
            dgtcQtyToPrint = new EntryDataGridQtyColumn();
            dgtmpBSD = new EntryDataGridTemplateColumn();
            dgtcNarration4 = new EntryDataGridTextColumn();
            dgtcTotalWeight = new EntryDataGridReadOnlyAmountColumn();
            dgckbManualBarcode = new EntryDataGridCheckBoxColumn();
            dgckbIsUnique = new EntryDataGridCheckBoxColumn();
            dgtmpRMA = new EntryDataGridTemplateColumn();
            dgtcRateConverter = new EntryDataGridTextColumn();
            dgtcRate = new EntryDataGridRateColumn();
            dgtcMRP = new EntryDataGridDependentRateColumn();
            dgtcPRate = new EntryDataGridRateColumn();
            dgtcRatioWithVAT = new EntryDataGridRateColumn();
            dgtcRatioWithoutVAT = new EntryDataGridRateColumn();
            dgtcProfitPerc = new EntryDataGridDependentAmountColumn();
            dgtcMarginPercentage = new EntryDataGridRateColumn();
            dgtcSalesRate = new EntryDataGridRateColumn();
            dgtcSalesRateInCC = new EntryDataGridReadOnlyRateColumn();
            dgtcSaleDiscPercentage = new EntryDataGridRateColumn();
            dgtcGross = new EntryDataGridReadOnlyAmountColumn();
            dgtcGrossInCC = new EntryDataGridReadOnlyAmountColumn();
            dgComboExecutive = new EntryDataGridComboBoxColumn();
            dgtcLineInfo = new EntryDataGridTextColumn();
            dgtcNarration1 = new EntryDataGridTextColumn();
            dgtcNarration5 = new EntryDataGridTextColumn();

            foreach (DataGridColumn column in new DataGridColumn[] { dgtmpProductAlias, dgtmpProduct, dgtcImage, dgtcCode, dgtcDescription, dgtcHSN, dgtcBalance, dgtcGroup, dgtcWeight, dgtcConsignmentNo, dgBrand, dgCategory, dgSubCategory, dgType, dgSubType, dgStyle, dgVariant, dgtcBrand, dgtcCategory, dgtcSubCategory, dgtcPartNo2, dgColor, dgSize, dgRack, dgtcStyleNo, dgUnit, dgtcCF, dgtcExpiryDate, dgtcQty, dgtcQtyInBase, dgtcQtyToPrint, dgtmpBSD, dgtcNarration4, dgtcTotalWeight, dgckbManualBarcode, dgckbIsUnique, dgtmpRMA, dgtcRateConverter, dgtcRate, dgtcMRP, dgtcPRate, dgtcRatioWithVAT, dgtcRatioWithoutVAT, dgtcProfitPerc, dgtcMarginPercentage, dgtcSalesRate, dgtcSalesRateInCC, dgtcSaleDiscPercentage, dgtcGross, dgtcGrossInCC, dgComboExecutive, dgtcLineInfo, dgtcNarration1, dgtcNarration5 })
                dgBody.Columns.Add(column);
            svDataGrid.Content = dgBody;

            dgFooter = Named(new EntryFooterDataGrid(), "dgFooter");

            dgtcFtrProductAlias = new EntryDataGridTextColumn();
            dgtcFtrProduct = new EntryDataGridTextColumn();
            dgtcFtrImage = new EntryDataGridTextColumn();
            dgtcFtrCode = new EntryDataGridTextColumn();
            dgtcFtrDescription = new EntryDataGridTextColumn();
            dgtcFtrHSN = new EntryDataGridTextColumn();
            dgtcFtrBalance = new EntryDataGridTextColumn();
            dgtcFtrGroup = new EntryDataGridTextColumn();
            dgtcFtrWeight = new EntryDataGridAmountColumn();
            dgtcFtrConsignmentNo = new EntryDataGridTextColumn();
            dgtcFtrTBrand = new EntryDataGridTextColumn();
            dgtcFtrTCategory = new EntryDataGridTextColumn();
            dgtcFtrTSubCategory = new EntryDataGridTextColumn();
            dgtcFtrTType = new EntryDataGridTextColumn();
            dgtcFtrTSubType = new EntryDataGridTextColumn();
            dgtcFtrTStyle = new EntryDataGridTextColumn();
            dgtcFtrTVariant = new EntryDataGridTextColumn();
            dgtcFtrBrand = new EntryDataGridTextColumn();
            dgtcFtrCategory = new EntryDataGridTextColumn();
            dgtcFtrSubCategory = new EntryDataGridTextColumn();
            dgtcFtrPartNo2 = new EntryDataGridTextColumn();
            dgtcFtrColor = new EntryDataGridTextColumn();
            dgtcFtrSize = new EntryDataGridTextColumn();
            dgtcFtrRack = new EntryDataGridTextColumn();
            dgtcFtrStyleNo = new EntryDataGridTextColumn();
            dgtcFtrUnit = new EntryDataGridTextColumn();
            dgtcFtrCF = new EntryDataGridTextColumn();
            dgtcFtrExpiryDate = new EntryDataGridTextColumn();
            dgtcFtrQty = new EntryDataGridAmountColumn();
            dgtcFtrQtyInBase = new EntryDataGridTextColumn();
            dgtcFtrQtyToPrint = new EntryDataGridQtyColumn();
            dgtmpFtrBSD = new EntryDataGridTextColumn();
            dgtcFtrNarration4 = new EntryDataGridTextColumn();
            dgtcFtrTotalWeight = new EntryDataGridAmountColumn();
            dgtcFtrManualBarcode = new EntryDataGridTextColumn();
            dgtcFtrIsUnique = new EntryDataGridTextColumn();
            dgtmpFtrRMA = new EntryDataGridTextColumn();
            dgtcFtrRateConverter = new EntryDataGridTextColumn();
            dgtcFtrRate = new EntryDataGridTextColumn();
            dgtcFtrMRP = new EntryDataGridAmountColumn();
            dgtcFtrPRate = new EntryDataGridTextColumn();
            dgtcFtrRatioWithVAT = new EntryDataGridAmountColumn();
            dgtcFtrRatioWithoutVAT = new EntryDataGridAmountColumn();
            dgtcFtrProfitPerc = new EntryDataGridRateColumn();
            dgtcFtrMarginPercentage = new EntryDataGridTextColumn();
            dgtcFtrSalesRate = new EntryDataGridTextColumn();
            dgtcFtrSRateInCC = new EntryDataGridRateColumn();
            dgtcFtrSaleDiscPercentage = new EntryDataGridTextColumn();
            dgtcFtrGross = new EntryDataGridAmountColumn();
            dgtcFtrGrossInCC = new EntryDataGridAmountColumn();
            dgtcFtrExecutive = new EntryDataGridTextColumn();
            dgtcFtrLineInfo = new EntryDataGridTextColumn();
            dgtcFtrNarration1 = new EntryDataGridTextColumn();
            dgtcFtrNarration5 = new EntryDataGridTextColumn();

            foreach (DataGridColumn column in new DataGridColumn[] { dgtcFtrProductAlias, dgtcFtrProduct, dgtcFtrImage, dgtcFtrCode, dgtcFtrDescription, dgtcFtrHSN, dgtcFtrBalance, dgtcFtrGroup, dgtcFtrWeight, dgtcFtrConsignmentNo, dgtcFtrTBrand, dgtcFtrTCategory, dgtcFtrTSubCategory, dgtcFtrTType, dgtcFtrTSubType, dgtcFtrTStyle, dgtcFtrTVariant, dgtcFtrBrand, dgtcFtrCategory, dgtcFtrSubCategory, dgtcFtrPartNo2, dgtcFtrColor, dgtcFtrSize, dgtcFtrRack, dgtcFtrStyleNo, dgtcFtrUnit, dgtcFtrCF, dgtcFtrExpiryDate, dgtcFtrQty, dgtcFtrQtyInBase, dgtcFtrQtyToPrint, dgtmpFtrBSD, dgtcFtrNarration4, dgtcFtrTotalWeight, dgtcFtrManualBarcode, dgtcFtrIsUnique, dgtmpFtrRMA, dgtcFtrRateConverter, dgtcFtrRate, dgtcFtrMRP, dgtcFtrPRate, dgtcFtrRatioWithVAT, dgtcFtrRatioWithoutVAT, dgtcFtrProfitPerc, dgtcFtrMarginPercentage, dgtcFtrSalesRate, dgtcFtrSRateInCC, dgtcFtrSaleDiscPercentage, dgtcFtrGross, dgtcFtrGrossInCC, dgtcFtrExecutive, dgtcFtrLineInfo, dgtcFtrNarration1, dgtcFtrNarration5 })
                dgFooter.Columns.Add(column);

            wpCustomRunBinding = Named(new WrapPanel(), "wpCustomRunBinding");
            starProductAlias = Named(new Label(), "starProductAlias");
            starBrand = Named(new Label(), "starBrand");
            starCategory = Named(new Label(), "starCategory");
            starSubCategory = Named(new Label(), "starSubCategory");
            starColor = Named(new Label(), "starColor");
            starSize = Named(new Label(), "starSize");
            starStyleNo = Named(new Label(), "starStyleNo");
            starExpiryDate = Named(new Label(), "starExpiryDate");
            starRate = Named(new Label(), "starRate");
            starMRP = Named(new Label(), "starMRP");
            starExecutive = Named(new Label(), "starExecutive");
            starLineInfo = Named(new Label(), "starLineInfo");
            starManualBarcode = Named(new Label(), "starManualBarcode");
            starIsUnique = Named(new Label(), "starIsUnique");
            foreach (UIElement star in new UIElement[] { starProductAlias, starBrand, starCategory, starSubCategory, starColor, starSize, starStyleNo, starExpiryDate, starRate, starMRP, starExecutive, starLineInfo, starManualBarcode, starIsUnique })
                wpCustomRunBinding.Children.Add(star);
        }
        #endregion Layout Block
    }
}
