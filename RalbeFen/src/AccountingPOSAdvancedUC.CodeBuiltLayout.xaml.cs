/*
 * Builds the whole visual tree of this point-of-sale entry control in code. The constructor runs
 * InitializeComponent, which creates the controls, attaches this class's event handlers, and nests
 * everything into panels through the Fill helper. It finishes by setting mainGrid as the control's
 * Content. The internal fields keep named references to the created controls and row definitions
 * so that other members of the class can read, hide or resize them. Those fields stay null until
 * InitializeComponent has run.
 */
using PrivoLia;
using TalleTor;
using ZendaVan;
using ValdaVio;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;
using DevExpress.Xpf.Grid;
using System.Data.Common;
using FenlaTra;
using CF = GarlaRex.ControlFactory;

namespace RalbeFen
{
    public partial class AccountingPOSAdvancedUC : UserControl
    {
        #region Constructor
        /// <summary>
        /// Builds the layout only; it loads no data and sets no initial values.
        /// </summary>
        public AccountingPOSAdvancedUC()
        {
            // Must come first, because every layout field is null until this call assigns it, and
            // this call also sets Content.
            InitializeComponent();
        }

        #endregion

        #region Layout
        /// <summary>
        /// Root of the tree, given two rows and two columns. Row 0 holds wpVoucherDisplay across
        /// both columns. In row 1, headerGrid1 sits in the star-width column 0 and headerGrid2 in
        /// the auto-width column 1.
        /// </summary>
        internal CF.CustomGrid mainGrid;
        /// <summary>
        /// Auto-height top row of mainGrid, sized to the voucher display strip.
        /// </summary>
        internal RowDefinition vchr;
        /// <summary>
        /// Star-height second row of mainGrid, which takes the remaining height for the entry area
        /// and the button panel.
        /// </summary>
        internal RowDefinition hrd;
        /// <summary>
        /// Top strip holding four label and box pairs, then the import, by-card and credit-bill
        /// check boxes and the two buttons, all in the order they are added.
        /// </summary>
        internal WrapPanel wpVoucherDisplay;
        internal CF.HorizontalStackPanel spLastVNo;
        internal CF.CustomLabel lblLastVNo;
        internal CF.CustomTextBox txtLastVNo;
        internal CF.HorizontalStackPanel spLastBillValue;
        internal CF.CustomLabel lblLastBillValue;
        internal CF.DecimalTextBox txtLastBillValue;
        internal CF.HorizontalStackPanel spLastTotalQty;
        internal CF.CustomLabel lblLastTotalQty;
        internal CF.DecimalTextBox txtLastTotalQty;
        internal CF.HorizontalStackPanel spLastBillRefund;
        internal CF.CustomLabel lblLastBillRefund;
        internal CF.DecimalTextBox txtLastBillRefund;
        /// <summary>
        /// Sits directly in wpVoucherDisplay, not in spImport, which holds only lblImport; the same
        /// split applies to chbxByCard and chbxIsCreditBill.
        /// </summary>
        internal CheckBox chbxImport;
        internal CF.CustomButton btnGSF;
        internal CF.CustomButton btnBrowse;
        internal CheckBox chbxByCard;
        internal CheckBox chbxIsCreditBill;
        /// <summary>
        /// Wraps headerGrid as its only child and fills column 0 of mainGrid's second row.
        /// </summary>
        internal CF.CustomGrid headerGrid1;
        /// <summary>
        /// Entry area: the customer box sits in row 0, column 0 (auto width) and the header box in
        /// row 0, column 1 (star). The summary box fills row 1 and the item grid scroller fills row
        /// 2; both span the two columns.
        /// </summary>
        internal CF.CustomGrid headerGrid;
        /// <summary>
        /// Auto-height row 0 of headerGrid, holding gbCustomer and gbHeader side by side.
        /// </summary>
        internal RowDefinition products;
        /// <summary>
        /// Auto-height row 1 of headerGrid, holding gbSummary.
        /// </summary>
        internal RowDefinition summary;
        /// <summary>
        /// Star-height row 2 of headerGrid, so the item grid gets whatever height the rows above
        /// leave.
        /// </summary>
        internal RowDefinition body;
        internal CF.CustomGroupBox gbCustomer;
        internal CF.CustomScrollViewer svCustomer;
        internal CF.VerticalWrapPanel wpCustomer;
        internal CF.HorizontalStackPanel spCustomer;
        internal CF.CustomLabel lblCustomer;
        internal CF.CustomTextBox txtCustomer;
        internal CF.HorizontalStackPanel spCode;
        internal CF.CustomLabel lblCode;
        internal CF.CustomTextBox txtCode;
        internal CF.HorizontalStackPanel spDescription;
        internal CF.CustomLabel lblDescription;
        internal CF.CustomTextBox txtDescription;
        internal CF.HorizontalStackPanel spPriceList;
        internal CF.CustomLabel lblPriceList;
        internal CF.CustomComboBox comboPriceList;
        internal CF.HorizontalStackPanel spCTransporter;
        internal CF.CustomLabel lblCTransporter;
        internal CF.CustomTextBox txtCTransporter;
        internal CF.CustomGroupBox gbHeader;
        internal CF.CustomScrollViewer svHeader;
        internal CF.VerticalWrapPanel wpHeader;
        internal CF.HorizontalStackPanel spBarcode;
        internal CF.CustomLabel lblBarcode;
        internal CF.CustomTextBox txtBarcode;
        internal CF.HorizontalStackPanel spSplitableBarcode;
        internal CF.CustomLabel lblSplitableBarcode;
        internal CF.CustomTextBox txtSplitableBarcode;
        internal CF.HorizontalStackPanel spShortDesc;
        internal CF.CustomLabel lblShortDesc;
        internal CF.CustomComboBox comboShortDesc;
        internal CF.HorizontalStackPanel spImage;
        internal CF.CustomLabel lblImage;
        /// <summary>
        /// Border whose only child is imgImage, placed as the second child of spImage.
        /// </summary>
        internal Border brdimg;
        internal CF.ProductImage imgImage;
        internal CF.HorizontalStackPanel spNet;
        internal CF.CustomLabel lblNet;
        internal CF.DecimalTextBox txtNet;
        internal CF.HorizontalStackPanel spProductRate;
        internal CF.CustomLabel lblProductRate;
        internal CF.DecimalTextBox txtProductRate;
        internal CF.HorizontalStackPanel spProduct;
        internal CF.CustomLabel lblProduct;
        internal CF.CustomTextBox txtProduct;
        internal CF.HorizontalStackPanel spBranch;
        internal CF.CustomLabel lblBranch;
        internal CF.CustomComboBox comboBranch;
        internal CF.HorizontalStackPanel spCurrency;
        internal CF.CustomLabel lblCurrency;
        internal CF.CustomComboBox comboCurrency;
        internal CF.HorizontalStackPanel spExchangeRateType;
        internal CF.CustomLabel lblExchangeRateType;
        internal CF.CustomComboBox comboExchangeRateType;
        internal CF.HorizontalStackPanel spExchangeRate;
        internal CF.CustomLabel lblExchangeRate;
        internal CF.DecimalTextBox txtExchangeRate;
        internal CF.HorizontalStackPanel spLocation;
        internal CF.CustomLabel lblLocation;
        internal CF.CustomComboBox comboLocation;
        internal CF.HorizontalStackPanel spStorageBin;
        internal CF.CustomLabel lblStorageBin;
        internal CF.CustomComboBox comboStorageBin;
        internal CF.HorizontalStackPanel spLCardNo;
        internal CF.CustomLabel lblLCardNo;
        internal CF.CustomTextBox txtLCardNo;
        internal CF.HorizontalStackPanel spParty;
        internal CF.CustomLabel lblParty;
        /// <summary>
        /// A CustomPartyComboBox rather than the CustomComboBox the other header pickers use, with
        /// a GotFocus handler attached.
        /// </summary>
        internal CF.CustomPartyComboBox comboParty;
        internal CF.HorizontalStackPanel spSalesAccount;
        internal CF.CustomLabel lblSalesAccount;
        internal CF.CustomComboBox comboSalesAccount;
        internal CF.HorizontalStackPanel spCashAccount;
        internal CF.CustomLabel lblCashAccount;
        internal CF.CustomComboBox comboCashAccount;
        internal CF.HorizontalStackPanel spCardAccount;
        internal CF.CustomLabel lblCardAccount;
        internal CF.CustomComboBox comboCardAccount;
        internal CF.HorizontalStackPanel spCouponAccount;
        internal CF.CustomLabel lblCouponAccount;
        internal CF.CustomComboBox comboCouponAccount;
        internal CF.HorizontalStackPanel spLoyalityAccount;
        internal CF.CustomLabel lblLoyalityAccount;
        internal CF.CustomComboBox comboLoyalityAccount;
        internal CF.HorizontalStackPanel spTaxClass;
        internal CF.CustomLabel lblTaxClass;
        internal CF.CustomComboBox comboTaxClass;
        internal CF.HorizontalStackPanel spHeaderExecutive;
        internal CF.CustomLabel lblHeaderExecutive;
        internal CF.CustomComboBox comboHeaderExecutive;
        internal CF.HorizontalStackPanel spVoucherType;
        internal CF.CustomLabel lblVoucherType;
        internal CF.CustomComboBox comboVoucherType;
        internal CF.HorizontalStackPanel spAgent;
        internal CF.CustomLabel lblAgent;
        internal CF.CustomComboBox comboAgent;
        internal CF.HorizontalStackPanel spTransporter;
        internal CF.CustomLabel lblTransporter;
        internal CF.CustomComboBox comboTransporter;
        internal CF.HorizontalStackPanel spImport;
        internal CF.CustomLabel lblImport;
        internal CF.HorizontalStackPanel spByCard;
        internal CF.CustomLabel lblByCard;
        internal CF.HorizontalStackPanel spIsCreditBill;
        internal CF.CustomLabel lblIsCreditBill;
        internal CF.CustomGroupBox gbSummary;
        internal CF.CustomScrollViewer svSummary;
        internal CF.HorizontalWrapPanel wpSummary;
        internal CF.HorizontalStackPanel spTotalQty;
        internal CF.CustomLabel lblTotalQty;
        internal CF.CustomTextBox txtTotalQty;
        internal CF.HorizontalStackPanel spBillDiscRate;
        internal CF.CustomLabel lblBillDiscRate;
        /// <summary>
        /// Has PreviewKeyUp, GotFocus and KeyDown handlers, and a new ContextMenu whose one item is
        /// billdiscRateModify.
        /// </summary>
        internal CF.PercentageTextBox txtBillDiscRate;
        internal CF.CustomMenuItem billdiscRateModify;
        internal CF.HorizontalStackPanel spRoundoffType;
        internal CF.CustomLabel lblRoundoffType;
        internal CF.CustomComboBox comboRoundoffType;
        internal CF.HorizontalStackPanel spRoundoff;
        internal CF.CustomLabel lblRoundoff;
        internal CF.DecimalTextBox txtRoundoff;
        internal CF.HorizontalStackPanel spBillValue;
        internal CF.CustomLabel lblBillValue;
        internal CF.DecimalTextBox txtBillValue;
        internal CF.HorizontalStackPanel spSavedAmount;
        internal CF.CustomLabel lblSavedAmount;
        internal CF.DecimalTextBox txtSavedAmount;
        internal CF.CustomScrollViewer svDataGrid;
        /// <summary>
        /// Three-row grid: dgBody in the star row 0, with dgFooter and wpCustomRunBinding in
        /// auto-height rows 1 and 2. The footer therefore stays directly under the body grid,
        /// however tall the body grows.
        /// </summary>
        internal CF.CustomGrid ReceivablesGrid;
        /// <summary>
        /// Gets 25 columns in a fixed order, and the order of the Columns.Add calls is the order
        /// shown.
        /// </summary>
        internal CF.EntryDataGrid dgBody;
        internal CF.EntryDataGridReadOnlyTextColumn dgtcDate;
        internal CF.EntryDataGridReadOnlyTextColumn dgtcBarcode;
        internal CF.EntryDataGridReadOnlyTextColumn dgtcENcode;
        internal CF.EntryDataGridReadOnlyTextColumn dgtcPLUCode;
        internal CF.EntryDataGridReadOnlyTextColumn dgtcArticle;
        internal CF.EntryDataGridReadOnlyTextColumn dgtcHSN;
        internal CF.EntryDataGridReadOnlyTextColumn dgtcExpiryDate;
        internal CF.EntryDataGridReadOnlyQtyColumn dgtcAvailQty;
        internal CF.EntryDataGridReadOnlyQtyColumn dgtcQty;
        internal CF.EntryDataGridAmountColumn dgtcMRP;
        internal CF.EntryDataGridReadOnlyRateColumn dgtcRate;
        internal CF.EntryDataGridRateColumn dgtcDiscRate;
        internal CF.EntryDataGridAmountColumn dgtcDisc;
        internal CF.EntryDataGridReadOnlyRateColumn dgtcSTRate;
        internal CF.EntryDataGridReadOnlyAmountColumn dgtcST;
        internal CF.EntryDataGridReadOnlyRateColumn dgtcVATRate;
        internal CF.EntryDataGridReadOnlyAmountColumn dgtcVAT;
        internal CF.EntryDataGridReadOnlyRateColumn dgtcCSTRate;
        internal CF.EntryDataGridReadOnlyAmountColumn dgtcCST;
        internal CF.EntryDataGridReadOnlyAmountColumn dgtcCessRate;
        internal CF.EntryDataGridReadOnlyAmountColumn dgtcCess;
        internal CF.EntryDataGridReadOnlyAmountColumn dgtcNet;
        internal CF.EntryDataGridReadOnlyAmountColumn dgtcBillDiscAfterNet;
        internal CF.EntryDataGridReadOnlyAmountColumn dgtcFinalNet;
        internal CF.EntryDataGridReadOnlyTextColumn dgtcRefBillNo;
        /// <summary>
        /// Mirrors dgBody's 25 columns in the same order. Adding, removing or moving a column in
        /// one grid without the other changes which footer cell lines up under which body column.
        /// </summary>
        internal CF.EntryFooterDataGrid dgFooter;
        internal CF.EntryDataGridTextColumn dgtcftrDate;
        internal CF.EntryDataGridTextColumn dgtcftrBarcode;
        internal CF.EntryDataGridTextColumn dgtcftrEANCode;
        internal CF.EntryDataGridTextColumn dgtcftrPLUCode;
        internal CF.EntryDataGridTextColumn dgtcftrArticle;
        internal CF.EntryDataGridTextColumn dgtcFtrHSN;
        internal CF.EntryDataGridTextColumn dgtcftrExpiryDate;
        internal CF.EntryDataGridTextColumn dgtcftrAvailQty;
        internal CF.EntryDataGridQtyColumn dgtcftrQty;
        internal CF.EntryDataGridAmountColumn dgtcftrMRP;
        internal CF.EntryDataGridAmountColumn dgtcftrRate;
        internal CF.EntryDataGridAmountColumn dgtcftrDiscRate;
        internal CF.EntryDataGridQtyColumn dgtcftrDisc;
        internal CF.EntryDataGridAmountColumn dgtcftrSTRate;
        internal CF.EntryDataGridAmountColumn dgtcftrST;
        internal CF.EntryDataGridAmountColumn dgtcftrVATRate;
        internal CF.EntryDataGridAmountColumn dgtcftrVAT;
        internal CF.EntryDataGridAmountColumn dgtcftrCSTRate;
        internal CF.EntryDataGridAmountColumn dgtcftrCST;
        internal CF.EntryDataGridAmountColumn dgtcftrCessRate;
        internal CF.EntryDataGridAmountColumn dgtcftrCess;
        internal CF.EntryDataGridAmountColumn dgtcftrNet;
        internal CF.EntryDataGridAmountColumn dgtcftrBillDiscAfterNet;
        internal CF.EntryDataGridAmountColumn dgtcftrFinalNet;
        internal CF.EntryDataGridTextColumn dgtcftrRefBillNo;
        /// <summary>
        /// Holds the six star labels, in the order Qty, Rate, DiscRate, STRate, VATRate, CSTRate,
        /// below the footer grid.
        /// </summary>
        internal WrapPanel wpCustomRunBinding;
        internal Label starQty;
        internal Label starRate;
        internal Label starDiscRate;
        internal Label starSTRate;
        internal Label starVATRate;
        internal Label starCSTRate;
        /// <summary>
        /// Wraps gbButtons as its only child and fills mainGrid's auto-width column 1, so the
        /// button panel takes only the width it needs.
        /// </summary>
        internal CF.CustomGrid headerGrid2;
        internal CF.CustomGroupBox gbButtons;
        internal CF.CustomScrollViewer svButtons;
        /// <summary>
        /// Each entry is a vertical stack with the caption label above the button. The stacks for
        /// btnPrintDesign, btnConfiguration, btnLCI and btnLR hold the button alone.
        /// </summary>
        internal WrapPanel wpButtons;
        internal CF.VerticalStackPanel spTender;
        internal CF.CustomLabel lblTender;
        internal CF.CustomButton btnTender;
        internal CF.VerticalStackPanel spSave;
        internal CF.CustomLabel lblSave;
        internal CF.CustomButton btnSave;
        internal CF.VerticalStackPanel spPrint;
        internal CF.CustomLabel lblPrint;
        internal CF.CustomButton btnPrint;
        internal CF.VerticalStackPanel spEdit;
        internal CF.CustomLabel lblEdit;
        internal CF.CustomButton btnEdit;
        internal CF.VerticalStackPanel spPrintDesign;
        internal CF.CustomButton btnPrintDesign;
        internal CF.VerticalStackPanel spReprint;
        internal CF.CustomLabel lblReprint;
        internal CF.CustomButton btnReprint;
        internal CF.VerticalStackPanel spConfiguration;
        internal CF.CustomButton btnConfiguration;
        internal CF.VerticalStackPanel spDelete;
        internal CF.CustomLabel lblDelete;
        internal CF.CustomButton btnDelete;
        internal CF.VerticalStackPanel spRefresh;
        internal CF.CustomLabel lblRefresh;
        internal CF.CustomButton btnRefresh;
        internal CF.VerticalStackPanel spHold;
        internal CF.CustomLabel lblHold;
        internal CF.CustomButton btnHold;
        internal CF.VerticalStackPanel spOnHold;
        internal CF.CustomLabel lblOnHol;
        internal CF.CustomButton btnOnHold;
        internal CF.VerticalStackPanel spExchange;
        internal CF.CustomLabel lblExc;
        internal CF.CustomButton btnExchange;
        internal CF.VerticalStackPanel spCreditVoucher;
        internal CF.CustomLabel lblCV;
        internal CF.CustomButton btnCreditVoucher;
        internal CF.VerticalStackPanel spChargesAndDeductions;
        internal CF.CustomLabel lblCD;
        internal CF.CustomButton btnChargesAndDeductions;
        internal CF.VerticalStackPanel spCustomerInfo;
        internal CF.CustomLabel lblCI;
        internal CF.CustomButton btnCustomerInfo;
        internal CF.VerticalStackPanel spLCI;
        internal CF.CustomButton btnLCI;
        internal CF.VerticalStackPanel spLR;
        internal CF.CustomButton btnLR;
        internal CF.VerticalStackPanel spSearchPanel;
        internal CF.CustomLabel lblSearchPanel;
        internal CF.CustomButton btnSearchPanel;
        internal CF.VerticalStackPanel spIC;
        internal CF.CustomLabel lblIC;
        /// <summary>
        /// Click is handled by btnIMC_Click.
        /// </summary>
        internal CF.CustomButton btnIC;

        /// <summary>
        /// Adds the children to the panel in argument order, which is their visual order in the
        /// stack and wrap panels. Returns the same panel with its own type, so a call can sit
        /// inside an assignment or another Fill call and build a nested tree in one expression.
        /// With no children the panel comes back unchanged. WPF lets an element have only one
        /// parent, so passing a child that already belongs to a panel makes the Add call throw.
        /// </summary>
        private static TPanel Fill<TPanel>(TPanel panel, params UIElement[] children) where TPanel : Panel
        {
            // Walks the params array front to back, keeping the caller's order.
            foreach (UIElement child in children)
            {
                panel.Children.Add(child);
            }
            // Returning the argument rather than a new panel lets nested calls and field
            // assignments refer to the very instance that was filled.
            return panel;
        }

        /// <summary>
        /// Builds the tree from the inside out: leaf controls first, then their panels, scroll
        /// viewers, group boxes and grids, and finally mainGrid. Controls that need handlers are
        /// created and wired on their own lines before the Fill call that places them. The others
        /// are created inline through assignment expressions, which store the new control in its
        /// field and hand the same instance to Fill. Grid.SetRow, SetColumn and SetColumnSpan are
        /// attached properties, so setting them before the element is added still takes effect.
        /// Changing a RowDefinition or ColumnDefinition height or width here changes which region
        /// grows when the window is resized.
        /// </summary>
        private void InitializeComponent()
        {
            // Last voucher display
            chbxImport = new CheckBox();
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF = new CF.CustomButton();
            btnGSF.Click += btnGSF_Click;
            btnBrowse = new CF.CustomButton();
            btnBrowse.Click += btnBrowse_Click;
            chbxByCard = new CheckBox();
            chbxByCard.Checked += chbxByCard_Checked;
            chbxByCard.Unchecked += chbxByCard_Unchecked;
            chbxIsCreditBill = new CheckBox();
            chbxIsCreditBill.Checked += chbxIsCreditBill_Checked;
            chbxIsCreditBill.Unchecked += chbxIsCreditBill_Unchecked;

            wpVoucherDisplay = Fill(new WrapPanel(),
                spLastVNo = Fill(new CF.HorizontalStackPanel(), lblLastVNo = new CF.CustomLabel(), txtLastVNo = new CF.CustomTextBox()),
                spLastBillValue = Fill(new CF.HorizontalStackPanel(), lblLastBillValue = new CF.CustomLabel(), txtLastBillValue = new CF.DecimalTextBox()),
                spLastTotalQty = Fill(new CF.HorizontalStackPanel(), lblLastTotalQty = new CF.CustomLabel(), txtLastTotalQty = new CF.DecimalTextBox()),
                spLastBillRefund = Fill(new CF.HorizontalStackPanel(), lblLastBillRefund = new CF.CustomLabel(), txtLastBillRefund = new CF.DecimalTextBox()),
                chbxImport,
                btnGSF,
                btnBrowse,
                chbxByCard,
                chbxIsCreditBill);

            // Customer
            wpCustomer = Fill(new CF.VerticalWrapPanel(),
                spCustomer = Fill(new CF.HorizontalStackPanel(), lblCustomer = new CF.CustomLabel(), txtCustomer = new CF.CustomTextBox()),
                spCode = Fill(new CF.HorizontalStackPanel(), lblCode = new CF.CustomLabel(), txtCode = new CF.CustomTextBox()),
                spDescription = Fill(new CF.HorizontalStackPanel(), lblDescription = new CF.CustomLabel(), txtDescription = new CF.CustomTextBox()),
                spPriceList = Fill(new CF.HorizontalStackPanel(), lblPriceList = new CF.CustomLabel(), comboPriceList = new CF.CustomComboBox()),
                spCTransporter = Fill(new CF.HorizontalStackPanel(), lblCTransporter = new CF.CustomLabel(), txtCTransporter = new CF.CustomTextBox()));
            svCustomer = new CF.CustomScrollViewer { Content = wpCustomer };
            gbCustomer = new CF.CustomGroupBox { Content = svCustomer };

            // Header
            txtBarcode = new CF.CustomTextBox();
            txtBarcode.GotFocus += txtBarcode_GotFocus;
            txtSplitableBarcode = new CF.CustomTextBox();
            txtSplitableBarcode.GotFocus += txtSplitableBarcode_GotFocus;
            comboShortDesc = new CF.CustomComboBox();
            comboShortDesc.PreviewKeyDown += comboShortDesc_PreviewKeyDown;
            comboShortDesc.PreviewTextInput += comboShortDesc_PreviewTextInput;
            comboShortDesc.PreviewKeyUp += comboShortDesc_PreviewKeyUp;
            comboShortDesc.GotFocus += comboShortDesc_GotFocus;
            imgImage = new CF.ProductImage();
            brdimg = new Border { Child = imgImage };
            comboParty = new CF.CustomPartyComboBox();
            comboParty.GotFocus += comboParty_GotFocus;

            wpHeader = Fill(new CF.VerticalWrapPanel(),
                spBarcode = Fill(new CF.HorizontalStackPanel(), lblBarcode = new CF.CustomLabel(), txtBarcode),
                spSplitableBarcode = Fill(new CF.HorizontalStackPanel(), lblSplitableBarcode = new CF.CustomLabel(), txtSplitableBarcode),
                spShortDesc = Fill(new CF.HorizontalStackPanel(), lblShortDesc = new CF.CustomLabel(), comboShortDesc),
                spImage = Fill(new CF.HorizontalStackPanel(), lblImage = new CF.CustomLabel(), brdimg),
                spNet = Fill(new CF.HorizontalStackPanel(), lblNet = new CF.CustomLabel(), txtNet = new CF.DecimalTextBox()),
                spProductRate = Fill(new CF.HorizontalStackPanel(), lblProductRate = new CF.CustomLabel(), txtProductRate = new CF.DecimalTextBox()),
                spProduct = Fill(new CF.HorizontalStackPanel(), lblProduct = new CF.CustomLabel(), txtProduct = new CF.CustomTextBox()),
                spBranch = Fill(new CF.HorizontalStackPanel(), lblBranch = new CF.CustomLabel(), comboBranch = new CF.CustomComboBox()),
                spCurrency = Fill(new CF.HorizontalStackPanel(), lblCurrency = new CF.CustomLabel(), comboCurrency = new CF.CustomComboBox()),
                spExchangeRateType = Fill(new CF.HorizontalStackPanel(), lblExchangeRateType = new CF.CustomLabel(), comboExchangeRateType = new CF.CustomComboBox()),
                spExchangeRate = Fill(new CF.HorizontalStackPanel(), lblExchangeRate = new CF.CustomLabel(), txtExchangeRate = new CF.DecimalTextBox()),
                spLocation = Fill(new CF.HorizontalStackPanel(), lblLocation = new CF.CustomLabel(), comboLocation = new CF.CustomComboBox()),
                spStorageBin = Fill(new CF.HorizontalStackPanel(), lblStorageBin = new CF.CustomLabel(), comboStorageBin = new CF.CustomComboBox()),
                spLCardNo = Fill(new CF.HorizontalStackPanel(), lblLCardNo = new CF.CustomLabel(), txtLCardNo = new CF.CustomTextBox()),
                spParty = Fill(new CF.HorizontalStackPanel(), lblParty = new CF.CustomLabel(), comboParty),
                spSalesAccount = Fill(new CF.HorizontalStackPanel(), lblSalesAccount = new CF.CustomLabel(), comboSalesAccount = new CF.CustomComboBox()),
                spCashAccount = Fill(new CF.HorizontalStackPanel(), lblCashAccount = new CF.CustomLabel(), comboCashAccount = new CF.CustomComboBox()),
                spCardAccount = Fill(new CF.HorizontalStackPanel(), lblCardAccount = new CF.CustomLabel(), comboCardAccount = new CF.CustomComboBox()),
                spCouponAccount = Fill(new CF.HorizontalStackPanel(), lblCouponAccount = new CF.CustomLabel(), comboCouponAccount = new CF.CustomComboBox()),
                spLoyalityAccount = Fill(new CF.HorizontalStackPanel(), lblLoyalityAccount = new CF.CustomLabel(), comboLoyalityAccount = new CF.CustomComboBox()),
                spTaxClass = Fill(new CF.HorizontalStackPanel(), lblTaxClass = new CF.CustomLabel(), comboTaxClass = new CF.CustomComboBox()),
                spHeaderExecutive = Fill(new CF.HorizontalStackPanel(), lblHeaderExecutive = new CF.CustomLabel(), comboHeaderExecutive = new CF.CustomComboBox()),
                spVoucherType = Fill(new CF.HorizontalStackPanel(), lblVoucherType = new CF.CustomLabel(), comboVoucherType = new CF.CustomComboBox()),
                spAgent = Fill(new CF.HorizontalStackPanel(), lblAgent = new CF.CustomLabel(), comboAgent = new CF.CustomComboBox()),
                spTransporter = Fill(new CF.HorizontalStackPanel(), lblTransporter = new CF.CustomLabel(), comboTransporter = new CF.CustomComboBox()),
                spImport = Fill(new CF.HorizontalStackPanel(), lblImport = new CF.CustomLabel()),
                spByCard = Fill(new CF.HorizontalStackPanel(), lblByCard = new CF.CustomLabel()),
                spIsCreditBill = Fill(new CF.HorizontalStackPanel(), lblIsCreditBill = new CF.CustomLabel()));
            svHeader = new CF.CustomScrollViewer { Content = wpHeader };
            gbHeader = new CF.CustomGroupBox { Content = svHeader };

            // Summary
            txtBillDiscRate = new CF.PercentageTextBox();
            txtBillDiscRate.PreviewKeyUp += txtBillDiscRate_PreviewKeyUp;
            txtBillDiscRate.GotFocus += txtBillDiscRate_GotFocus;
            txtBillDiscRate.KeyDown += txtBillDiscRate_KeyDown;
            billdiscRateModify = new CF.CustomMenuItem();
            billdiscRateModify.Click += billdiscRateModify_Click;
            txtBillDiscRate.ContextMenu = new ContextMenu();
            txtBillDiscRate.ContextMenu.Items.Add(billdiscRateModify);
            comboRoundoffType = new CF.CustomComboBox();
            comboRoundoffType.GotFocus += comboRoundoffType_GotFocus;

            wpSummary = Fill(new CF.HorizontalWrapPanel(),
                spTotalQty = Fill(new CF.HorizontalStackPanel(), lblTotalQty = new CF.CustomLabel(), txtTotalQty = new CF.CustomTextBox()),
                spBillDiscRate = Fill(new CF.HorizontalStackPanel(), lblBillDiscRate = new CF.CustomLabel(), txtBillDiscRate),
                spRoundoffType = Fill(new CF.HorizontalStackPanel(), lblRoundoffType = new CF.CustomLabel(), comboRoundoffType),
                spRoundoff = Fill(new CF.HorizontalStackPanel(), lblRoundoff = new CF.CustomLabel(), txtRoundoff = new CF.DecimalTextBox()),
                spBillValue = Fill(new CF.HorizontalStackPanel(), lblBillValue = new CF.CustomLabel(), txtBillValue = new CF.DecimalTextBox()),
                spSavedAmount = Fill(new CF.HorizontalStackPanel(), lblSavedAmount = new CF.CustomLabel(), txtSavedAmount = new CF.DecimalTextBox()));
            svSummary = new CF.CustomScrollViewer { Content = wpSummary };
            gbSummary = new CF.CustomGroupBox { Content = svSummary };

            // Body grid
            dgBody = new CF.EntryDataGrid();
            dgBody.Columns.Add(dgtcDate = new CF.EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcBarcode = new CF.EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcENcode = new CF.EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcPLUCode = new CF.EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcArticle = new CF.EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcHSN = new CF.EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcExpiryDate = new CF.EntryDataGridReadOnlyTextColumn());
            dgBody.Columns.Add(dgtcAvailQty = new CF.EntryDataGridReadOnlyQtyColumn());
            dgBody.Columns.Add(dgtcQty = new CF.EntryDataGridReadOnlyQtyColumn());
            dgBody.Columns.Add(dgtcMRP = new CF.EntryDataGridAmountColumn());
            dgBody.Columns.Add(dgtcRate = new CF.EntryDataGridReadOnlyRateColumn());
            dgBody.Columns.Add(dgtcDiscRate = new CF.EntryDataGridRateColumn());
            dgBody.Columns.Add(dgtcDisc = new CF.EntryDataGridAmountColumn());
            dgBody.Columns.Add(dgtcSTRate = new CF.EntryDataGridReadOnlyRateColumn());
            dgBody.Columns.Add(dgtcST = new CF.EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcVATRate = new CF.EntryDataGridReadOnlyRateColumn());
            dgBody.Columns.Add(dgtcVAT = new CF.EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcCSTRate = new CF.EntryDataGridReadOnlyRateColumn());
            dgBody.Columns.Add(dgtcCST = new CF.EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcCessRate = new CF.EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcCess = new CF.EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcNet = new CF.EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcBillDiscAfterNet = new CF.EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcFinalNet = new CF.EntryDataGridReadOnlyAmountColumn());
            dgBody.Columns.Add(dgtcRefBillNo = new CF.EntryDataGridReadOnlyTextColumn());

            dgFooter = new CF.EntryFooterDataGrid();
            dgFooter.Columns.Add(dgtcftrDate = new CF.EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcftrBarcode = new CF.EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcftrEANCode = new CF.EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcftrPLUCode = new CF.EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcftrArticle = new CF.EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcFtrHSN = new CF.EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcftrExpiryDate = new CF.EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcftrAvailQty = new CF.EntryDataGridTextColumn());
            dgFooter.Columns.Add(dgtcftrQty = new CF.EntryDataGridQtyColumn());
            dgFooter.Columns.Add(dgtcftrMRP = new CF.EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcftrRate = new CF.EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcftrDiscRate = new CF.EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcftrDisc = new CF.EntryDataGridQtyColumn());
            dgFooter.Columns.Add(dgtcftrSTRate = new CF.EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcftrST = new CF.EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcftrVATRate = new CF.EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcftrVAT = new CF.EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcftrCSTRate = new CF.EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcftrCST = new CF.EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcftrCessRate = new CF.EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcftrCess = new CF.EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcftrNet = new CF.EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcftrBillDiscAfterNet = new CF.EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcftrFinalNet = new CF.EntryDataGridAmountColumn());
            dgFooter.Columns.Add(dgtcftrRefBillNo = new CF.EntryDataGridTextColumn());

            wpCustomRunBinding = Fill(new WrapPanel(),
                starQty = new Label(),
                starRate = new Label(),
                starDiscRate = new Label(),
                starSTRate = new Label(),
                starVATRate = new Label(),
                starCSTRate = new Label());

            ReceivablesGrid = new CF.CustomGrid();
            ReceivablesGrid.RowDefinitions.Add(new RowDefinition());
            ReceivablesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ReceivablesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(dgBody, 0);
            Grid.SetRow(dgFooter, 1);
            Grid.SetRow(wpCustomRunBinding, 2);
            Fill(ReceivablesGrid, dgBody, dgFooter, wpCustomRunBinding);
            svDataGrid = new CF.CustomScrollViewer { Content = ReceivablesGrid };

            // Entry area
            headerGrid = new CF.CustomGrid();
            products = new RowDefinition { Height = GridLength.Auto };
            summary = new RowDefinition { Height = GridLength.Auto };
            body = new RowDefinition();
            headerGrid.RowDefinitions.Add(products);
            headerGrid.RowDefinitions.Add(summary);
            headerGrid.RowDefinitions.Add(body);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetRow(gbCustomer, 0);
            Grid.SetColumn(gbCustomer, 0);
            Grid.SetRow(gbHeader, 0);
            Grid.SetColumn(gbHeader, 1);
            Grid.SetRow(gbSummary, 1);
            Grid.SetColumnSpan(gbSummary, 2);
            Grid.SetRow(svDataGrid, 2);
            Grid.SetColumnSpan(svDataGrid, 2);
            Fill(headerGrid, gbCustomer, gbHeader, gbSummary, svDataGrid);
            headerGrid1 = Fill(new CF.CustomGrid(), headerGrid);

            // Buttons
            btnTender = new CF.CustomButton();
            btnTender.Click += btnTender_Click;
            btnSave = new CF.CustomButton();
            btnSave.Click += btnSave_Click;
            btnPrint = new CF.CustomButton();
            btnPrint.Click += btnPrint_Click;
            btnEdit = new CF.CustomButton();
            btnEdit.Click += btnEdit_Click;
            btnPrintDesign = new CF.CustomButton();
            btnPrintDesign.Click += btnPrintDesign_Click;
            btnReprint = new CF.CustomButton();
            btnReprint.Click += btnReprint_Click;
            btnConfiguration = new CF.CustomButton();
            btnConfiguration.Click += btnConfiguration_Click;
            btnDelete = new CF.CustomButton();
            btnDelete.Click += btnDelete_Click;
            btnRefresh = new CF.CustomButton();
            btnRefresh.Click += btnRefresh_Click;
            btnHold = new CF.CustomButton();
            btnHold.Click += btnHold_Click;
            btnOnHold = new CF.CustomButton();
            btnOnHold.Click += btnOnHold_Click;
            btnExchange = new CF.CustomButton();
            btnExchange.Click += btnExchange_Click;
            btnCreditVoucher = new CF.CustomButton();
            btnCreditVoucher.Click += btnCreditVoucher_Click;
            btnChargesAndDeductions = new CF.CustomButton();
            btnChargesAndDeductions.Click += btnChargesAndDeductions_Click;
            btnCustomerInfo = new CF.CustomButton();
            btnCustomerInfo.Click += btnCustomerInfo_Click;
            btnLCI = new CF.CustomButton();
            btnLCI.Click += btnLCI_Click;
            btnLR = new CF.CustomButton();
            btnLR.Click += btnLR_Click;
            btnSearchPanel = new CF.CustomButton();
            btnSearchPanel.Click += btnSearchPanel_Click;
            btnIC = new CF.CustomButton();
            btnIC.Click += btnIMC_Click;

            wpButtons = Fill(new WrapPanel(),
                spTender = Fill(new CF.VerticalStackPanel(), lblTender = new CF.CustomLabel(), btnTender),
                spSave = Fill(new CF.VerticalStackPanel(), lblSave = new CF.CustomLabel(), btnSave),
                spPrint = Fill(new CF.VerticalStackPanel(), lblPrint = new CF.CustomLabel(), btnPrint),
                spEdit = Fill(new CF.VerticalStackPanel(), lblEdit = new CF.CustomLabel(), btnEdit),
                spPrintDesign = Fill(new CF.VerticalStackPanel(), btnPrintDesign),
                spReprint = Fill(new CF.VerticalStackPanel(), lblReprint = new CF.CustomLabel(), btnReprint),
                spConfiguration = Fill(new CF.VerticalStackPanel(), btnConfiguration),
                spDelete = Fill(new CF.VerticalStackPanel(), lblDelete = new CF.CustomLabel(), btnDelete),
                spRefresh = Fill(new CF.VerticalStackPanel(), lblRefresh = new CF.CustomLabel(), btnRefresh),
                spHold = Fill(new CF.VerticalStackPanel(), lblHold = new CF.CustomLabel(), btnHold),
                spOnHold = Fill(new CF.VerticalStackPanel(), lblOnHol = new CF.CustomLabel(), btnOnHold),
                spExchange = Fill(new CF.VerticalStackPanel(), lblExc = new CF.CustomLabel(), btnExchange),
                spCreditVoucher = Fill(new CF.VerticalStackPanel(), lblCV = new CF.CustomLabel(), btnCreditVoucher),
                spChargesAndDeductions = Fill(new CF.VerticalStackPanel(), lblCD = new CF.CustomLabel(), btnChargesAndDeductions),
                spCustomerInfo = Fill(new CF.VerticalStackPanel(), lblCI = new CF.CustomLabel(), btnCustomerInfo),
                spLCI = Fill(new CF.VerticalStackPanel(), btnLCI),
                spLR = Fill(new CF.VerticalStackPanel(), btnLR),
                spSearchPanel = Fill(new CF.VerticalStackPanel(), lblSearchPanel = new CF.CustomLabel(), btnSearchPanel),
                spIC = Fill(new CF.VerticalStackPanel(), lblIC = new CF.CustomLabel(), btnIC));
            svButtons = new CF.CustomScrollViewer { Content = wpButtons };
            gbButtons = new CF.CustomGroupBox { Content = svButtons };
            headerGrid2 = Fill(new CF.CustomGrid(), gbButtons);

            // Main layout
            mainGrid = new CF.CustomGrid();
            vchr = new RowDefinition { Height = GridLength.Auto };
            hrd = new RowDefinition();
            mainGrid.RowDefinitions.Add(vchr);
            mainGrid.RowDefinitions.Add(hrd);
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition());
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grid.SetRow(wpVoucherDisplay, 0);
            Grid.SetColumnSpan(wpVoucherDisplay, 2);
            Grid.SetRow(headerGrid1, 1);
            Grid.SetColumn(headerGrid1, 0);
            Grid.SetRow(headerGrid2, 1);
            Grid.SetColumn(headerGrid2, 1);
            Fill(mainGrid, wpVoucherDisplay, headerGrid1, headerGrid2);

            Content = mainGrid;
        }
        #endregion
    }
}
