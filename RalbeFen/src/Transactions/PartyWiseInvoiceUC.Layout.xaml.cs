/*
 * Builds this user control's whole visual tree in code. InitializeComponent gives the control its
 * own name scope, lays out a three-row main grid, then calls the header builder, the
 * summary-header builder and the four tab builders, in that order. Each builder creates controls
 * through Named, which sets the control's Name and registers it in that scope. Controls are
 * attached with AddChildren, so the order of its arguments is the on-screen order. Every control
 * is kept in a private field, and input handlers are attached to two combo boxes and two buttons
 * as they are created.
 */
using GarlaRex.ControlFactory;
using TalleTor.Rules;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen.Transactions
{
    public partial class PartyWiseInvoiceUC : UserControl, ITransaction
    {
        #region Layout

        #region Header Controls

        /// <summary>
        /// Root of the tree, assigned to Content as the last step of InitializeComponent. It has
        /// three rows: an unnamed auto-height row 0 for the voucher strip, auto-height row 1 (hrd)
        /// for the header, and row 2 (brd) for the tabbed body.
        /// </summary>
        private CustomGrid mainGridPanel;
        /// <summary>
        /// Unlike row 0, this row is kept in a field, so the header row's height can still be
        /// reached after layout is built. It starts as GridLength.Auto, so the row grows to the
        /// height headerGrid asks for.
        /// </summary>
        private RowDefinition hrd;
        /// <summary>
        /// Built with the default RowDefinition height, which in WPF is one star. The body row
        /// therefore takes whatever height the two auto rows above it leave over.
        /// </summary>
        private RowDefinition brd;
        /// <summary>
        /// Gets no Grid.SetRow call, so the attached Row property keeps its default of 0 and the
        /// strip sits in the unnamed auto row at the top of mainGridPanel.
        /// </summary>
        private WrapPanel wpVoucherDisplay;
        private Label lblEmpty;
        /// <summary>
        /// This checkbox lives in the top voucher strip next to lblEmpty, not inside spInclusive,
        /// which holds only its label lblInclusive.
        /// </summary>
        private CheckBox chbxInclusive;
        /// <summary>
        /// Has two columns. Column 0 is star-sized and holds gbSales; column 1 is auto-sized and
        /// holds gbSummary. The summary box therefore takes only the width its content needs, and
        /// the sales header gets the rest.
        /// </summary>
        private CustomGrid headerGrid;
        private CustomGroupBox gbSales;
        private CustomScrollViewer svheaderSalesTransaction;
        /// <summary>
        /// Receives all 31 label-and-input stack panels of the sales header, in the order of the
        /// single AddChildren call at the end of BuildHeader.
        /// </summary>
        private VerticalWrapPanel wpHeader;

        /// <summary>
        /// Each header field uses the same trio: an sp stack panel, its lbl label and the input
        /// control. All three are created in BuildHeader, and the label is always added to the
        /// panel before the input.
        /// </summary>
        private HorizontalStackPanel spDate;
        private CustomLabel lblDate;
        /// <summary>
        /// The only header date control of type HeaderDatePicker; the due, LR and reference bill
        /// dates use TransDatePicker instead.
        /// </summary>
        private HeaderDatePicker dpDate;
        private HorizontalStackPanel spBranch;
        private CustomLabel lblBranch;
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
        private HorizontalStackPanel spDamagedBin;
        private CustomLabel lblDamagedBin;
        private CustomComboBox comboDamagedBin;
        private HorizontalStackPanel spReturnBin;
        private CustomLabel lblReturnBin;
        private CustomComboBox comboReturnBin;
        private HorizontalStackPanel spDescription;
        private CustomLabel lblDescription;
        private CustomTextBox txtDescription;
        private HorizontalStackPanel spDueDate;
        private CustomLabel lblDueDate;
        private TransDatePicker dpDueDate;
        private HorizontalStackPanel spContraAccount;
        private CustomLabel lblContraAccount;
        private CustomComboBox comboContraAccount;
        private HorizontalStackPanel spContraAccountBalance;
        private CustomLabel lblContraAccountBalance;
        private CustomTextBox txtContraAccountBalance;
        private HorizontalStackPanel spExecutive;
        private CustomLabel lblExecutive;
        private CustomComboBox comboExecutive;
        private HorizontalStackPanel spCostCentre;
        private CustomLabel lblCostCentre;
        private CustomComboBox comboCostCentre;
        private HorizontalStackPanel spbtnGetPending;
        private CustomLabel lblGetPending;
        private CustomButton btnGetPending;
        private HorizontalStackPanel spTaxClass;
        private CustomLabel lblTaxClass;
        private CustomComboBox comboTaxClass;
        private HorizontalStackPanel spPriceList;
        private CustomLabel lblPriceList;
        private CustomComboBox comboPriceList;
        private HorizontalStackPanel spVoucherType;
        private CustomLabel lblVoucherType;
        private CustomComboBox comboVoucherType;
        private HorizontalStackPanel spAgent;
        private CustomLabel lblAgent;
        private CustomComboBox comboAgent;
        private HorizontalStackPanel spTransporter;
        private CustomLabel lblTransporter;
        private CustomComboBox comboTransporter;
        /// <summary>
        /// The only header row with three children: its label, the txtCopyVNo text box, and the
        /// btnCopyFill button placed right after the text box.
        /// </summary>
        private HorizontalStackPanel spCopyVNo;
        private CustomLabel lblCopyVNo;
        private TextBoxInStakePanel txtCopyVNo;
        private CustomButton btnCopyFill;
        private HorizontalStackPanel spLRNo;
        private CustomLabel lblLRNo;
        private CustomTextBox txtLRNo;
        private HorizontalStackPanel spLRDate;
        private CustomLabel lblLRDate;
        private TransDatePicker dpLRDate;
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
        private HorizontalStackPanel spRefBillDate;
        private CustomLabel lblRefBillDate;
        private TransDatePicker dpRefBillDate;
        private HorizontalStackPanel spRemarks;
        private CustomLabel lblRemarks;
        private CustomTextBox txtRemarks;
        /// <summary>
        /// Contains just lblInclusive. The matching checkbox, chbxInclusive, is placed in
        /// wpVoucherDisplay instead.
        /// </summary>
        private HorizontalStackPanel spInclusive;
        private CustomLabel lblInclusive;

        /// <summary>
        /// Sits in the auto-width column 1 of headerGrid, beside gbSales. It contains the roundoff
        /// type, roundoff, bill value and balance rows built by BuildSummaryHeader.
        /// </summary>
        private CustomGroupBox gbSummary;
        private CustomScrollViewer svSummarySalesTransaction;
        /// <summary>
        /// Receives exactly four rows, attached in one call at the end of BuildSummaryHeader.
        /// </summary>
        private VerticalWrapPanel wpSummary;
        private HorizontalStackPanel spRoundoffType;
        private CustomLabel lblRoundoffType;
        private CustomComboBox comboRoundoffType;
        private HorizontalStackPanel spRoundoff;
        private CustomLabel lblRoundoff;
        private DecimalTextBox txtRoundoff;
        private HorizontalStackPanel spBillValue;
        private CustomLabel lblBillValue;
        private DecimalTextBox txtBillValue;
        private HorizontalStackPanel spBalance;
        private CustomLabel lblBalance;
        private DecimalTextBox txtBalance;

        #endregion Header Controls

        #region Body Controls

        /// <summary>
        /// Placed in the star-height row 2 of mainGridPanel, and its content is
        /// propertiesTabControl.
        /// </summary>
        private CustomScrollViewer svDataGrid;
        /// <summary>
        /// Tabs are added in the order Body, Summary, Returns, Damages, which gives them item
        /// indexes 0 to 3.
        /// </summary>
        private CustomTabControl propertiesTabControl;
        private CustomTabItem tiBody;
        private CustomGrid bodyGrid;
        /// <summary>
        /// The main entry grid. Its 55 columns are added in a fixed order, and dgFooter lists its
        /// own columns in the same order, index for index.
        /// </summary>
        private EntryDataGrid dgBody;

        /// <summary>
        /// Field declarations for the body columns follow the same order as the Columns.Add calls
        /// in BuildBodyTab, from reference bill to Narration5.
        /// </summary>
        private EntryDataGridTextColumn dgtcReferenceBill;
        private EntryDataGridTemplateColumn dgParty;
        private EntryDataGridTemplateColumn dgtmpProduct;
        private EntryDataGridTemplateColumn dgtcImage;
        private EntryDataGridReadOnlyTextColumn dgtcDescription;
        private EntryDataGridReadOnlyTextColumn dgtcHSN;
        private EntryDataGridReadOnlyQtyColumn dgtcBalance;
        private EntryDataGridReadOnlyTextColumn dgtcGroup;
        private EntryDataGridReadOnlyAmountColumn dgtcWeight;
        private EntryDataGridReadOnlyTextColumn dgtcBrand;
        private EntryDataGridReadOnlyTextColumn dgtcCategory;
        private EntryDataGridReadOnlyTextColumn dgtcSubCategory;
        private EntryDataGridComboBoxColumn dgComboColor;
        private EntryDataGridComboBoxColumn dgComboSize;
        private EntryDataGridTemplateColumn dgSalesAcc;
        private EntryDataGridReadOnlyTextColumn dgtcPendingVNo;
        private EntryDataGridReadOnlyQtyColumn dgtcPendingQty;
        private EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty;
        private EntryDataGridTemplateColumn dgUnit;
        private EntryDataGridReadOnlyQtyColumn dgtcCF;
        private EntryDataGridQtyColumn dgtcQty;
        private EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
        private EntryDataGridTextColumn dgtcNarration4;
        private EntryDataGridReadOnlyAmountColumn dgtcTotalWeight;
        private EntryDataGridRateColumn dgtcMRP;
        private EntryDataGridRateColumn dgtcRate;
        private EntryDataGridReadOnlyRateColumn dgtcMRPMinusRate;
        private EntryDataGridReadOnlyAmountColumn dgtcMRPAmount;
        private EntryDataGridReadOnlyAmountColumn dgtcGross;
        private EntryDataGridReadOnlyAmountColumn dgtcGrossInCC;
        private EntryDataGridReadOnlyAmountColumn dgtcMRPAmountMinusGross;
        private EntryDataGridDependencyPercentageColumn dgtcDiscRate;
        private EntryDataGridAmountColumn dgtcDisc;
        private EntryDataGridReadOnlyAmountColumn dgtcDiscInCC;
        private EntryDataGridReadOnlyAmountColumn dgtcGrossMinusDisc;
        private EntryDataGridReadOnlyAmountColumn dgtcAssVal;
        private EntryDataGridReadOnlyAmountColumn dgtcSTRate;
        private EntryDataGridReadOnlyAmountColumn dgtcST;
        private EntryDataGridReadOnlyAmountColumn dgtcEdCessRate;
        private EntryDataGridReadOnlyAmountColumn dgtcEdCess;
        private EntryDataGridReadOnlyAmountColumn dgtcSHEdCessRate;
        private EntryDataGridReadOnlyAmountColumn dgtcSHEdCess;
        private EntryDataGridReadOnlyRateColumn dgtcVATRate;
        private EntryDataGridReadOnlyAmountColumn dgtcVAT;
        private EntryDataGridReadOnlyAmountColumn dgtcVATInCC;
        private EntryDataGridReadOnlyRateColumn dgtcCSTRate;
        private EntryDataGridReadOnlyAmountColumn dgtcCST;
        private EntryDataGridReadOnlyAmountColumn dgtcCessRate;
        private EntryDataGridReadOnlyAmountColumn dgtcCess;
        private EntryDataGridReadOnlyAmountColumn dgtcNet;
        private EntryDataGridReadOnlyAmountColumn dgtcNetInCC;
        private EntryDataGridComboBoxColumn dgComboExecutive;
        private EntryDataGridTextColumn dgtcLineInfo;
        private EntryDataGridTextColumn dgtcNarration1;
        private EntryDataGridTextColumn dgtcNarration5;

        /// <summary>
        /// Has one column for each dgBody column, in the same order and with a matching name. A
        /// column added, removed or moved in one list needs the same change in the other to keep
        /// the two aligned by position.
        /// </summary>
        private EntryFooterDataGrid dgFooter;
        private EntryDataGridTextColumn dgtcFtrRefBillNo;
        private EntryDataGridTextColumn dgtcFtrParty;
        private EntryDataGridTextColumn dgtcFtrProduct;
        private EntryDataGridTextColumn dgtcFtrImage;
        private EntryDataGridTextColumn dgtcFtrDescription;
        private EntryDataGridTextColumn dgtcFtrHSN;
        private EntryDataGridTextColumn dgtcFtrBalance;
        private EntryDataGridTextColumn dgtcFtrGroup;
        private EntryDataGridAmountColumn dgtcFtrWeight;
        private EntryDataGridTextColumn dgtcFtrBrand;
        private EntryDataGridTextColumn dgtcFtrCategory;
        private EntryDataGridTextColumn dgtcFtrSubCategory;
        private EntryDataGridTextColumn dgtcFtrColor;
        private EntryDataGridTextColumn dgtcFtrSize;
        private EntryDataGridTextColumn dgtcFtrSalesAcc;
        private EntryDataGridTextColumn dgtcFtrPendingVNo;
        private EntryDataGridTextColumn dgtcFtrPendingQty;
        private EntryDataGridTextColumn dgtcFtrPendingBalanceQty;
        private EntryDataGridTextColumn dgtcFtrUnit;
        private EntryDataGridTextColumn dgtcFtrCF;
        private EntryDataGridAmountColumn dgtcFtrQty;
        private EntryDataGridAmountColumn dgtcFtrQtyInBase;
        private EntryDataGridTextColumn dgtcFtrNarration4;
        private EntryDataGridAmountColumn dgtcFtrTotalWeight;
        private EntryDataGridTextColumn dgtcFtrMRP;
        private EntryDataGridTextColumn dgtcFtrRate;
        private EntryDataGridTextColumn dgtcFtrMRPMinusRate;
        private EntryDataGridAmountColumn dgtcFtrMRPAmount;
        private EntryDataGridAmountColumn dgtcFtrGross;
        private EntryDataGridAmountColumn dgtcFtrGrossInCC;
        private EntryDataGridAmountColumn dgtcFtrMRPAmountMinusGross;
        private EntryDataGridTextColumn dgtcFtrDiscRate;
        private EntryDataGridAmountColumn dgtcFtrDisc;
        private EntryDataGridAmountColumn dgtcFtrDiscInCC;
        private EntryDataGridTextColumn dgtcFtrGMD;
        private EntryDataGridTextColumn dgtcFtrAssVal;
        private EntryDataGridRateColumn dgtcFtrSTRate;
        private EntryDataGridAmountColumn dgtcFtrST;
        private EntryDataGridRateColumn dgtcFtrEdCessRate;
        private EntryDataGridAmountColumn dgtcFtrEdCess;
        private EntryDataGridRateColumn dgtcFtrSHEdCessRate;
        private EntryDataGridAmountColumn dgtcFtrSHEdCess;
        private EntryDataGridTextColumn dgtcFtrVATRate;
        private EntryDataGridAmountColumn dgtcFtrVAT;
        private EntryDataGridAmountColumn dgtcFtrVATInCC;
        private EntryDataGridRateColumn dgtcFtrCSTRate;
        private EntryDataGridAmountColumn dgtcFtrCST;
        private EntryDataGridRateColumn dgtcFtrCessRate;
        private EntryDataGridAmountColumn dgtcFtrCess;
        private EntryDataGridAmountColumn dgtcFtrNet;
        private EntryDataGridAmountColumn dgtcFtrNetInCC;
        private EntryDataGridTextColumn dgtcFtrExecutive;
        private EntryDataGridTextColumn dgtcFtrLineInfo;
        private EntryDataGridTextColumn dgtcFtrNarration1;
        private EntryDataGridTextColumn dgtcFtrNarration5;

        /// <summary>
        /// Sits in auto row 2 of bodyGrid, under the footer grid. It holds the 26 Label fields
        /// declared below, each named star plus a body column name.
        /// </summary>
        private WrapPanel wpCustomRunBinding;
        private Label starColor;
        private Label starSize;
        private Label starNarration4;
        private Label starMRP;
        private Label starRate;
        private Label starMRPMinusRate;
        private Label starMRPAmount;
        private Label starGross;
        private Label starGrossInCC;
        private Label starMRPAmountMinusGross;
        private Label starDiscRate;
        private Label starDisc;
        private Label starDiscInCC;
        private Label starGMD;
        private Label starAssVal;
        private Label starVATRate;
        private Label starVAT;
        private Label starVATInCC;
        private Label starCSTRate;
        private Label starCST;
        private Label starNet;
        private Label starNetInCC;
        private Label starExecutive;
        private Label starLineInfo;
        private Label starNarration1;
        private Label starNarration5;

        #endregion Body Controls

        #region Summary Controls

        /// <summary>
        /// Second tab of propertiesTabControl. Its content is summarybodyGrid, which holds
        /// dgSummary above dgSummaryFooter.
        /// </summary>
        private CustomTabItem tiSummary;
        private CustomGrid summarybodyGrid;
        /// <summary>
        /// Holds 16 columns, all built from the EntryDataGridReadOnly column classes, unlike
        /// dgBody, which mixes editable, template and combo-box columns.
        /// </summary>
        private EntryDataGrid dgSummary;
        private EntryDataGridReadOnlyTextColumn dgtcsummaryProduct;
        private EntryDataGridReadOnlyTextColumn dgtcsummarySalesAcc;
        private EntryDataGridReadOnlyTextColumn dgtcsummaryPendingVNo;
        private EntryDataGridReadOnlyQtyColumn dgtcsummaryPendingQty;
        private EntryDataGridReadOnlyQtyColumn dgtcsummaryPendingBalanceQty;
        private EntryDataGridReadOnlyTextColumn dgtcSummaryUnit;
        private EntryDataGridReadOnlyQtyColumn dgtcSummaryQty;
        private EntryDataGridReadOnlyRateColumn dgtcSummaryRate;
        private EntryDataGridReadOnlyAmountColumn dgtcSummaryGross;
        private EntryDataGridReadOnlyRateColumn dgtcSummaryDiscRate;
        private EntryDataGridReadOnlyAmountColumn dgtcSummaryDisc;
        private EntryDataGridReadOnlyRateColumn dgtcSummaryVATRate;
        private EntryDataGridReadOnlyAmountColumn dgtcSummaryVAT;
        private EntryDataGridReadOnlyAmountColumn dgtcSummaryNet;
        private EntryDataGridReadOnlyTextColumn dgtcSummaryExecutive;
        private EntryDataGridReadOnlyTextColumn dgtcSummaryLineInfo;

        /// <summary>
        /// Also holds 16 columns, and sits in the auto-height row below dgSummary.
        /// </summary>
        private EntryFooterDataGrid dgSummaryFooter;
        private EntryDataGridTextColumn dgtcFtrSummaryProduct;
        private EntryDataGridTextColumn dgtcFtrSummarySalesAcc;
        private EntryDataGridTextColumn dgtcFtrSummaryPendingVNo;
        private EntryDataGridTextColumn dgtcFtrSummaryPendingQty;
        private EntryDataGridTextColumn dgtcFtrSummaryPendingBalanceQty;
        private EntryDataGridTextColumn dgtcFtrSummaryUnit;
        private EntryDataGridAmountColumn dgtcFtrSummaryQty;
        private EntryDataGridTextColumn dgtcFtrSummaryRate;
        private EntryDataGridAmountColumn dgtcFtrSummaryGross;
        private EntryDataGridTextColumn dgtcFtrSummaryDiscRate;
        private EntryDataGridAmountColumn dgtcFtrSummaryDisc;
        private EntryDataGridAmountColumn dgtcFtrSummaryVAT;
        private EntryDataGridAmountColumn dgtcFtrSummaryVATInCC;
        private EntryDataGridAmountColumn dgtcFtrSummaryNet;
        private EntryDataGridTextColumn dgtcFtrSummaryExecutive;
        private EntryDataGridTextColumn dgtcFtrSummaryLineInfo;

        #endregion Summary Controls

        #region Returns And Damages Controls

        /// <summary>
        /// Third tab. It holds one grid with one data grid of two columns: a product template
        /// column and a quantity column.
        /// </summary>
        private CustomTabItem tiReturns;
        private CustomGrid RbodyGrid;
        private EntryDataGrid dgReturns;
        private EntryDataGridTemplateColumn dgtmpRAndDProduct;
        private EntryDataGridQtyColumn dgtcReturnQty;

        /// <summary>
        /// Fourth tab, built the same way as tiReturns with its own grid, data grid and two
        /// columns.
        /// </summary>
        private CustomTabItem tiDamages;
        private CustomGrid damagesbodyGrid;
        private EntryDataGrid dgDamages;
        private EntryDataGridTemplateColumn dgtmpDamageProduct;
        private EntryDataGridQtyColumn dgtcDamagedQty;

        #endregion Returns And Damages Controls

        /// <summary>
        /// Builds the tree top down and runs once per instance. It first sets a new NameScope on
        /// this control, and every later Named call registers into it. RegisterName throws
        /// InvalidOperationException when no scope can be found, so that line must stay first.
        /// mainGridPanel gets the voucher strip in row 0, headerGrid in row 1 and the scrolling tab
        /// control in row 2. BuildHeader and BuildSummaryHeader need headerGrid, and the tab
        /// builders need propertiesTabControl, so both are created before those calls. Content is
        /// set last, after the whole tree is assembled.
        /// </summary>
        private void InitializeComponent()
        {
            NameScope.SetNameScope(this, new NameScope());

            mainGridPanel = Named(new CustomGrid(), "mainGridPanel");
            hrd = Named(new RowDefinition { Height = GridLength.Auto }, "hrd");
            brd = Named(new RowDefinition(), "brd");
            mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);

            wpVoucherDisplay = Named(new WrapPanel(), "wpVoucherDisplay");
            lblEmpty = Named(new Label(), "lblEmpty");
            chbxInclusive = Named(new CheckBox(), "chbxInclusive");
            AddChildren(wpVoucherDisplay, lblEmpty, chbxInclusive);
            mainGridPanel.Children.Add(wpVoucherDisplay);

            headerGrid = Named(new CustomGrid(), "headerGrid");
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grid.SetRow(headerGrid, 1);
            mainGridPanel.Children.Add(headerGrid);

            BuildHeader();
            BuildSummaryHeader();

            svDataGrid = Named(new CustomScrollViewer(), "svDataGrid");
            Grid.SetRow(svDataGrid, 2);
            mainGridPanel.Children.Add(svDataGrid);

            propertiesTabControl = Named(new CustomTabControl(), "propertiesTabControl");
            svDataGrid.Content = propertiesTabControl;

            BuildBodyTab();
            BuildSummaryTab();
            BuildReturnsTab();
            BuildDamagesTab();

            Content = mainGridPanel;
        }

        /// <summary>
        /// Fills column 0 of headerGrid with a group box, which holds a scroll viewer, which holds
        /// wpHeader. Each header field is a horizontal stack panel with its label first and its
        /// input second. The 31 panels are attached to wpHeader in one call at the end, so the
        /// order of that call, not the order of creation, is the display order.
        /// </summary>
        private void BuildHeader()
        {
            // Column 0 is the star column of headerGrid, so this box stretches with the available
            // width while gbSummary keeps its auto width.
            gbSales = Named(new CustomGroupBox(), "gbSales");
            Grid.SetColumn(gbSales, 0);
            headerGrid.Children.Add(gbSales);

            svheaderSalesTransaction = Named(new CustomScrollViewer(), "svheaderSalesTransaction");
            gbSales.Content = svheaderSalesTransaction;

            // Every stack panel built below ends up as a child of this panel, through the final
            // AddChildren call.
            wpHeader = Named(new VerticalWrapPanel(), "wpHeader");
            svheaderSalesTransaction.Content = wpHeader;

            // Pattern repeated for each field: create the panel, the label and the input, each
            // through Named with its own field name, then join them with AddChildren. The panel is
            // not yet attached to wpHeader at this point.
            spDate = Named(new HorizontalStackPanel(), "spDate");
            lblDate = Named(new CustomLabel(), "lblDate");
            dpDate = Named(new HeaderDatePicker(), "dpDate");
            AddChildren(spDate, lblDate, dpDate);

            spBranch = Named(new HorizontalStackPanel(), "spBranch");
            lblBranch = Named(new CustomLabel(), "lblBranch");
            comboBranch = Named(new CustomComboBox(), "comboBranch");
            // Preview events tunnel down from the root, so these two handlers see typed text and
            // key presses before the combo box's own handling does. A handler that marks the event
            // handled stops it from reaching the combo box.
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            AddChildren(spBranch, lblBranch, comboBranch);

            spCurrency = Named(new HorizontalStackPanel(), "spCurrency");
            lblCurrency = Named(new CustomLabel(), "lblCurrency");
            comboCurrency = Named(new CustomComboBox(), "comboCurrency");
            AddChildren(spCurrency, lblCurrency, comboCurrency);

            spExchangeRateType = Named(new HorizontalStackPanel(), "spExchangeRateType");
            lblExchangeRateType = Named(new CustomLabel(), "lblExchangeRateType");
            comboExchangeRateType = Named(new CustomComboBox(), "comboExchangeRateType");
            AddChildren(spExchangeRateType, lblExchangeRateType, comboExchangeRateType);

            spExchangeRate = Named(new HorizontalStackPanel(), "spExchangeRate");
            lblExchangeRate = Named(new CustomLabel(), "lblExchangeRate");
            // One of four DecimalTextBox inputs; the other three are the roundoff, bill value and
            // balance boxes in the summary header.
            txtExchangeRate = Named(new DecimalTextBox(), "txtExchangeRate");
            AddChildren(spExchangeRate, lblExchangeRate, txtExchangeRate);

            spLocation = Named(new HorizontalStackPanel(), "spLocation");
            lblLocation = Named(new CustomLabel(), "lblLocation");
            comboLocation = Named(new CustomComboBox(), "comboLocation");
            AddChildren(spLocation, lblLocation, comboLocation);

            spStorageBin = Named(new HorizontalStackPanel(), "spStorageBin");
            lblStorageBin = Named(new CustomLabel(), "lblStorageBin");
            comboStorageBin = Named(new CustomComboBox(), "comboStorageBin");
            AddChildren(spStorageBin, lblStorageBin, comboStorageBin);

            spDamagedBin = Named(new HorizontalStackPanel(), "spDamagedBin");
            lblDamagedBin = Named(new CustomLabel(), "lblDamagedBin");
            comboDamagedBin = Named(new CustomComboBox(), "comboDamagedBin");
            AddChildren(spDamagedBin, lblDamagedBin, comboDamagedBin);

            spReturnBin = Named(new HorizontalStackPanel(), "spReturnBin");
            lblReturnBin = Named(new CustomLabel(), "lblReturnBin");
            comboReturnBin = Named(new CustomComboBox(), "comboReturnBin");
            AddChildren(spReturnBin, lblReturnBin, comboReturnBin);

            spDescription = Named(new HorizontalStackPanel(), "spDescription");
            lblDescription = Named(new CustomLabel(), "lblDescription");
            txtDescription = Named(new CustomTextBox(), "txtDescription");
            AddChildren(spDescription, lblDescription, txtDescription);

            spDueDate = Named(new HorizontalStackPanel(), "spDueDate");
            lblDueDate = Named(new CustomLabel(), "lblDueDate");
            dpDueDate = Named(new TransDatePicker(), "dpDueDate");
            AddChildren(spDueDate, lblDueDate, dpDueDate);

            spContraAccount = Named(new HorizontalStackPanel(), "spContraAccount");
            lblContraAccount = Named(new CustomLabel(), "lblContraAccount");
            comboContraAccount = Named(new CustomComboBox(), "comboContraAccount");
            // Gets the same tunnelling pair as comboBranch plus PreviewKeyUp. This makes it the
            // only control in the header that also gets a handler for key releases.
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            comboContraAccount.PreviewKeyUp += comboContraAccount_PreviewKeyUp;
            AddChildren(spContraAccount, lblContraAccount, comboContraAccount);

            spContraAccountBalance = Named(new HorizontalStackPanel(), "spContraAccountBalance");
            lblContraAccountBalance = Named(new CustomLabel(), "lblContraAccountBalance");
            txtContraAccountBalance = Named(new CustomTextBox(), "txtContraAccountBalance");
            AddChildren(spContraAccountBalance, lblContraAccountBalance, txtContraAccountBalance);

            spExecutive = Named(new HorizontalStackPanel(), "spExecutive");
            lblExecutive = Named(new CustomLabel(), "lblExecutive");
            comboExecutive = Named(new CustomComboBox(), "comboExecutive");
            AddChildren(spExecutive, lblExecutive, comboExecutive);

            spCostCentre = Named(new HorizontalStackPanel(), "spCostCentre");
            lblCostCentre = Named(new CustomLabel(), "lblCostCentre");
            comboCostCentre = Named(new CustomComboBox(), "comboCostCentre");
            AddChildren(spCostCentre, lblCostCentre, comboCostCentre);

            spbtnGetPending = Named(new HorizontalStackPanel(), "spbtnGetPending");
            lblGetPending = Named(new CustomLabel(), "lblGetPending");
            btnGetPending = Named(new CustomButton(), "btnGetPending");
            // Its Click handler is attached while the button is created and before it is placed in
            // spbtnGetPending. Attaching it later would make no difference to WPF, as long as it
            // happens before the user can click.
            btnGetPending.Click += btnGetPending_Click;
            AddChildren(spbtnGetPending, lblGetPending, btnGetPending);

            spTaxClass = Named(new HorizontalStackPanel(), "spTaxClass");
            lblTaxClass = Named(new CustomLabel(), "lblTaxClass");
            comboTaxClass = Named(new CustomComboBox(), "comboTaxClass");
            AddChildren(spTaxClass, lblTaxClass, comboTaxClass);

            spPriceList = Named(new HorizontalStackPanel(), "spPriceList");
            lblPriceList = Named(new CustomLabel(), "lblPriceList");
            comboPriceList = Named(new CustomComboBox(), "comboPriceList");
            AddChildren(spPriceList, lblPriceList, comboPriceList);

            spVoucherType = Named(new HorizontalStackPanel(), "spVoucherType");
            lblVoucherType = Named(new CustomLabel(), "lblVoucherType");
            comboVoucherType = Named(new CustomComboBox(), "comboVoucherType");
            AddChildren(spVoucherType, lblVoucherType, comboVoucherType);

            spAgent = Named(new HorizontalStackPanel(), "spAgent");
            lblAgent = Named(new CustomLabel(), "lblAgent");
            comboAgent = Named(new CustomComboBox(), "comboAgent");
            AddChildren(spAgent, lblAgent, comboAgent);

            spTransporter = Named(new HorizontalStackPanel(), "spTransporter");
            lblTransporter = Named(new CustomLabel(), "lblTransporter");
            comboTransporter = Named(new CustomComboBox(), "comboTransporter");
            AddChildren(spTransporter, lblTransporter, comboTransporter);

            spCopyVNo = Named(new HorizontalStackPanel(), "spCopyVNo");
            lblCopyVNo = Named(new CustomLabel(), "lblCopyVNo");
            // This row gets a TextBoxInStakePanel rather than the CustomTextBox used by the other
            // text rows in the header.
            txtCopyVNo = Named(new TextBoxInStakePanel(), "txtCopyVNo");
            btnCopyFill = Named(new CustomButton(), "btnCopyFill");
            // The second button in the header with a Click handler. Like btnGetPending, it is
            // wired before being added to its panel.
            btnCopyFill.Click += btnCopyFill_Click;
            // Four arguments here, so the button lands directly to the right of the text box
            // inside the same horizontal stack panel.
            AddChildren(spCopyVNo, lblCopyVNo, txtCopyVNo, btnCopyFill);

            spLRNo = Named(new HorizontalStackPanel(), "spLRNo");
            lblLRNo = Named(new CustomLabel(), "lblLRNo");
            txtLRNo = Named(new CustomTextBox(), "txtLRNo");
            AddChildren(spLRNo, lblLRNo, txtLRNo);

            spLRDate = Named(new HorizontalStackPanel(), "spLRDate");
            lblLRDate = Named(new CustomLabel(), "lblLRDate");
            dpLRDate = Named(new TransDatePicker(), "dpLRDate");
            AddChildren(spLRDate, lblLRDate, dpLRDate);

            spBroker = Named(new HorizontalStackPanel(), "spBroker");
            lblBroker = Named(new CustomLabel(), "lblBroker");
            txtBroker = Named(new CustomTextBox(), "txtBroker");
            AddChildren(spBroker, lblBroker, txtBroker);

            spWaybill = Named(new HorizontalStackPanel(), "spWaybill");
            lblWaybill = Named(new CustomLabel(), "lblWaybill");
            txtWaybill = Named(new CustomTextBox(), "txtWaybill");
            AddChildren(spWaybill, lblWaybill, txtWaybill);

            spVehicle = Named(new HorizontalStackPanel(), "spVehicle");
            lblVehicle = Named(new CustomLabel(), "lblVehicle");
            txtVehicle = Named(new CustomTextBox(), "txtVehicle");
            AddChildren(spVehicle, lblVehicle, txtVehicle);

            spDriver = Named(new HorizontalStackPanel(), "spDriver");
            lblDriver = Named(new CustomLabel(), "lblDriver");
            txtDriver = Named(new CustomTextBox(), "txtDriver");
            AddChildren(spDriver, lblDriver, txtDriver);

            spRefBillDate = Named(new HorizontalStackPanel(), "spRefBillDate");
            lblRefBillDate = Named(new CustomLabel(), "lblRefBillDate");
            dpRefBillDate = Named(new TransDatePicker(), "dpRefBillDate");
            AddChildren(spRefBillDate, lblRefBillDate, dpRefBillDate);

            spRemarks = Named(new HorizontalStackPanel(), "spRemarks");
            lblRemarks = Named(new CustomLabel(), "lblRemarks");
            txtRemarks = Named(new CustomTextBox(), "txtRemarks");
            AddChildren(spRemarks, lblRemarks, txtRemarks);

            // Only a label is added. chbxInclusive already sits in wpVoucherDisplay, and a WPF
            // element can have just one parent, so moving the checkbox here would first require
            // removing it from that strip.
            spInclusive = Named(new HorizontalStackPanel(), "spInclusive");
            lblInclusive = Named(new CustomLabel(), "lblInclusive");
            AddChildren(spInclusive, lblInclusive);

            // This single call fixes the order of all 31 rows, with spDate first and spInclusive
            // last. Moving a field on screen means moving its argument here. Creating its panel
            // earlier or later in the method changes nothing visible.
            AddChildren(wpHeader,
                spDate, spBranch, spCurrency, spExchangeRateType, spExchangeRate,
                spLocation, spStorageBin, spDamagedBin, spReturnBin, spDescription,
                spDueDate, spContraAccount, spContraAccountBalance, spExecutive, spCostCentre,
                spbtnGetPending, spTaxClass, spPriceList, spVoucherType, spAgent,
                spTransporter, spCopyVNo, spLRNo, spLRDate, spBroker,
                spWaybill, spVehicle, spDriver, spRefBillDate, spRemarks,
                spInclusive);
        }

        /// <summary>
        /// Fills column 1 of headerGrid the same way BuildHeader fills column 0: group box, scroll
        /// viewer, wrap panel, then four label-and-input rows. It relies on headerGrid already
        /// existing, so it must run after InitializeComponent has created that grid.
        /// </summary>
        private void BuildSummaryHeader()
        {
            gbSummary = Named(new CustomGroupBox(), "gbSummary");
            // Column 1 is the auto-width column of headerGrid, so this box's width follows its
            // widest row rather than the window width.
            Grid.SetColumn(gbSummary, 1);
            headerGrid.Children.Add(gbSummary);

            svSummarySalesTransaction = Named(new CustomScrollViewer(), "svSummarySalesTransaction");
            gbSummary.Content = svSummarySalesTransaction;

            wpSummary = Named(new VerticalWrapPanel(), "wpSummary");
            svSummarySalesTransaction.Content = wpSummary;

            spRoundoffType = Named(new HorizontalStackPanel(), "spRoundoffType");
            lblRoundoffType = Named(new CustomLabel(), "lblRoundoffType");
            comboRoundoffType = Named(new CustomComboBox(), "comboRoundoffType");
            AddChildren(spRoundoffType, lblRoundoffType, comboRoundoffType);

            spRoundoff = Named(new HorizontalStackPanel(), "spRoundoff");
            lblRoundoff = Named(new CustomLabel(), "lblRoundoff");
            // The three remaining summary rows all use DecimalTextBox inputs, while the roundoff
            // type above is chosen from a combo box.
            txtRoundoff = Named(new DecimalTextBox(), "txtRoundoff");
            AddChildren(spRoundoff, lblRoundoff, txtRoundoff);

            spBillValue = Named(new HorizontalStackPanel(), "spBillValue");
            lblBillValue = Named(new CustomLabel(), "lblBillValue");
            txtBillValue = Named(new DecimalTextBox(), "txtBillValue");
            AddChildren(spBillValue, lblBillValue, txtBillValue);

            spBalance = Named(new HorizontalStackPanel(), "spBalance");
            lblBalance = Named(new CustomLabel(), "lblBalance");
            txtBalance = Named(new DecimalTextBox(), "txtBalance");
            AddChildren(spBalance, lblBalance, txtBalance);

            // Display order of the summary rows: roundoff type, roundoff, bill value, balance.
            AddChildren(wpSummary, spRoundoffType, spRoundoff, spBillValue, spBalance);
        }

        /// <summary>
        /// Creates the first tab. Its grid has three rows: star row 0 for dgBody, so the entry grid
        /// takes any spare height, then auto row 1 for dgFooter and auto row 2 for
        /// wpCustomRunBinding. The footer and label strip keep their natural height below the
        /// entries.
        /// </summary>
        private void BuildBodyTab()
        {
            tiBody = Named(new CustomTabItem(), "tiBody");
            // Added before the other three tabs, so this tab sits at index 0 of
            // propertiesTabControl.
            propertiesTabControl.Items.Add(tiBody);

            bodyGrid = Named(new CustomGrid(), "bodyGrid");
            bodyGrid.RowDefinitions.Add(new RowDefinition());
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            tiBody.Content = bodyGrid;

            // All columns are created first and added afterwards. The Columns.Add sequence below,
            // not the order of creation, sets the left-to-right column order.
            dgBody = Named(new EntryDataGrid(), "dgBody");
            Grid.SetRow(dgBody, 0);
            bodyGrid.Children.Add(dgBody);

            // The class chosen for each column here must match the type in its field declaration.
            // Changing a column's kind means changing both this line and the field.
            dgtcReferenceBill = Named(new EntryDataGridTextColumn(), "dgtcReferenceBill");
            dgParty = Named(new EntryDataGridTemplateColumn(), "dgParty");
            dgtmpProduct = Named(new EntryDataGridTemplateColumn(), "dgtmpProduct");
            dgtcImage = Named(new EntryDataGridTemplateColumn(), "dgtcImage");
            dgtcDescription = Named(new EntryDataGridReadOnlyTextColumn(), "dgtcDescription");
            dgtcHSN = Named(new EntryDataGridReadOnlyTextColumn(), "dgtcHSN");
            dgtcBalance = Named(new EntryDataGridReadOnlyQtyColumn(), "dgtcBalance");
            dgtcGroup = Named(new EntryDataGridReadOnlyTextColumn(), "dgtcGroup");
            dgtcWeight = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcWeight");
            dgtcBrand = Named(new EntryDataGridReadOnlyTextColumn(), "dgtcBrand");
            dgtcCategory = Named(new EntryDataGridReadOnlyTextColumn(), "dgtcCategory");
            dgtcSubCategory = Named(new EntryDataGridReadOnlyTextColumn(), "dgtcSubCategory");
            dgComboColor = Named(new EntryDataGridComboBoxColumn(), "dgComboColor");
            dgComboSize = Named(new EntryDataGridComboBoxColumn(), "dgComboSize");
            dgSalesAcc = Named(new EntryDataGridTemplateColumn(), "dgSalesAcc");
            dgtcPendingVNo = Named(new EntryDataGridReadOnlyTextColumn(), "dgtcPendingVNo");
            dgtcPendingQty = Named(new EntryDataGridReadOnlyQtyColumn(), "dgtcPendingQty");
            dgtcPendingBalanceQty = Named(new EntryDataGridReadOnlyQtyColumn(), "dgtcPendingBalanceQty");
            dgUnit = Named(new EntryDataGridTemplateColumn(), "dgUnit");
            dgtcCF = Named(new EntryDataGridReadOnlyQtyColumn(), "dgtcCF");
            dgtcQty = Named(new EntryDataGridQtyColumn(), "dgtcQty");
            dgtcQtyInBase = Named(new EntryDataGridReadOnlyQtyColumn(), "dgtcQtyInBase");
            dgtcNarration4 = Named(new EntryDataGridTextColumn(), "dgtcNarration4");
            dgtcTotalWeight = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcTotalWeight");
            dgtcMRP = Named(new EntryDataGridRateColumn(), "dgtcMRP");
            dgtcRate = Named(new EntryDataGridRateColumn(), "dgtcRate");
            dgtcMRPMinusRate = Named(new EntryDataGridReadOnlyRateColumn(), "dgtcMRPMinusRate");
            dgtcMRPAmount = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcMRPAmount");
            dgtcGross = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcGross");
            dgtcGrossInCC = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcGrossInCC");
            dgtcMRPAmountMinusGross = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcMRPAmountMinusGross");
            // The only column built from EntryDataGridDependencyPercentageColumn. Every other
            // editable numeric column in this grid uses a Qty, Rate or Amount column class.
            dgtcDiscRate = Named(new EntryDataGridDependencyPercentageColumn(), "dgtcDiscRate");
            dgtcDisc = Named(new EntryDataGridAmountColumn(), "dgtcDisc");
            dgtcDiscInCC = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcDiscInCC");
            dgtcGrossMinusDisc = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcGrossMinusDisc");
            dgtcAssVal = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcAssVal");
            dgtcSTRate = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcSTRate");
            dgtcST = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcST");
            dgtcEdCessRate = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcEdCessRate");
            dgtcEdCess = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcEdCess");
            dgtcSHEdCessRate = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcSHEdCessRate");
            dgtcSHEdCess = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcSHEdCess");
            dgtcVATRate = Named(new EntryDataGridReadOnlyRateColumn(), "dgtcVATRate");
            dgtcVAT = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcVAT");
            dgtcVATInCC = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcVATInCC");
            dgtcCSTRate = Named(new EntryDataGridReadOnlyRateColumn(), "dgtcCSTRate");
            dgtcCST = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcCST");
            dgtcCessRate = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcCessRate");
            dgtcCess = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcCess");
            dgtcNet = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcNet");
            dgtcNetInCC = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcNetInCC");
            dgComboExecutive = Named(new EntryDataGridComboBoxColumn(), "dgComboExecutive");
            dgtcLineInfo = Named(new EntryDataGridTextColumn(), "dgtcLineInfo");
            dgtcNarration1 = Named(new EntryDataGridTextColumn(), "dgtcNarration1");
            dgtcNarration5 = Named(new EntryDataGridTextColumn(), "dgtcNarration5");

            // Adds 55 columns, starting with the reference bill and ending with Narration5.
            // dgFooter adds its counterparts in the same order, so the two grids pair by index.
            dgBody.Columns.Add(dgtcReferenceBill);
            dgBody.Columns.Add(dgParty);
            dgBody.Columns.Add(dgtmpProduct);
            dgBody.Columns.Add(dgtcImage);
            dgBody.Columns.Add(dgtcDescription);
            dgBody.Columns.Add(dgtcHSN);
            dgBody.Columns.Add(dgtcBalance);
            dgBody.Columns.Add(dgtcGroup);
            dgBody.Columns.Add(dgtcWeight);
            dgBody.Columns.Add(dgtcBrand);
            dgBody.Columns.Add(dgtcCategory);
            dgBody.Columns.Add(dgtcSubCategory);
            dgBody.Columns.Add(dgComboColor);
            dgBody.Columns.Add(dgComboSize);
            dgBody.Columns.Add(dgSalesAcc);
            dgBody.Columns.Add(dgtcPendingVNo);
            dgBody.Columns.Add(dgtcPendingQty);
            dgBody.Columns.Add(dgtcPendingBalanceQty);
            dgBody.Columns.Add(dgUnit);
            dgBody.Columns.Add(dgtcCF);
            dgBody.Columns.Add(dgtcQty);
            dgBody.Columns.Add(dgtcQtyInBase);
            dgBody.Columns.Add(dgtcNarration4);
            dgBody.Columns.Add(dgtcTotalWeight);
            dgBody.Columns.Add(dgtcMRP);
            dgBody.Columns.Add(dgtcRate);
            dgBody.Columns.Add(dgtcMRPMinusRate);
            dgBody.Columns.Add(dgtcMRPAmount);
            dgBody.Columns.Add(dgtcGross);
            dgBody.Columns.Add(dgtcGrossInCC);
            dgBody.Columns.Add(dgtcMRPAmountMinusGross);
            dgBody.Columns.Add(dgtcDiscRate);
            dgBody.Columns.Add(dgtcDisc);
            dgBody.Columns.Add(dgtcDiscInCC);
            dgBody.Columns.Add(dgtcGrossMinusDisc);
            dgBody.Columns.Add(dgtcAssVal);
            dgBody.Columns.Add(dgtcSTRate);
            dgBody.Columns.Add(dgtcST);
            dgBody.Columns.Add(dgtcEdCessRate);
            dgBody.Columns.Add(dgtcEdCess);
            dgBody.Columns.Add(dgtcSHEdCessRate);
            dgBody.Columns.Add(dgtcSHEdCess);
            dgBody.Columns.Add(dgtcVATRate);
            dgBody.Columns.Add(dgtcVAT);
            dgBody.Columns.Add(dgtcVATInCC);
            dgBody.Columns.Add(dgtcCSTRate);
            dgBody.Columns.Add(dgtcCST);
            dgBody.Columns.Add(dgtcCessRate);
            dgBody.Columns.Add(dgtcCess);
            dgBody.Columns.Add(dgtcNet);
            dgBody.Columns.Add(dgtcNetInCC);
            dgBody.Columns.Add(dgComboExecutive);
            dgBody.Columns.Add(dgtcLineInfo);
            dgBody.Columns.Add(dgtcNarration1);
            dgBody.Columns.Add(dgtcNarration5);

            // Placed in auto row 1 of bodyGrid, directly beneath dgBody. Every footer column is
            // built from a text, amount or rate column class, never from a read-only, template or
            // combo-box class.
            dgFooter = Named(new EntryFooterDataGrid(), "dgFooter");
            Grid.SetRow(dgFooter, 1);
            bodyGrid.Children.Add(dgFooter);

            // Footer names repeat the body column's field name after the Ftr prefix. The
            // exceptions are the reference bill, whose counterpart is RefBillNo, and
            // GrossMinusDisc, whose counterpart is GMD.
            dgtcFtrRefBillNo = Named(new EntryDataGridTextColumn(), "dgtcFtrRefBillNo");
            dgtcFtrParty = Named(new EntryDataGridTextColumn(), "dgtcFtrParty");
            dgtcFtrProduct = Named(new EntryDataGridTextColumn(), "dgtcFtrProduct");
            dgtcFtrImage = Named(new EntryDataGridTextColumn(), "dgtcFtrImage");
            dgtcFtrDescription = Named(new EntryDataGridTextColumn(), "dgtcFtrDescription");
            dgtcFtrHSN = Named(new EntryDataGridTextColumn(), "dgtcFtrHSN");
            dgtcFtrBalance = Named(new EntryDataGridTextColumn(), "dgtcFtrBalance");
            dgtcFtrGroup = Named(new EntryDataGridTextColumn(), "dgtcFtrGroup");
            dgtcFtrWeight = Named(new EntryDataGridAmountColumn(), "dgtcFtrWeight");
            dgtcFtrBrand = Named(new EntryDataGridTextColumn(), "dgtcFtrBrand");
            dgtcFtrCategory = Named(new EntryDataGridTextColumn(), "dgtcFtrCategory");
            dgtcFtrSubCategory = Named(new EntryDataGridTextColumn(), "dgtcFtrSubCategory");
            dgtcFtrColor = Named(new EntryDataGridTextColumn(), "dgtcFtrColor");
            dgtcFtrSize = Named(new EntryDataGridTextColumn(), "dgtcFtrSize");
            dgtcFtrSalesAcc = Named(new EntryDataGridTextColumn(), "dgtcFtrSalesAcc");
            dgtcFtrPendingVNo = Named(new EntryDataGridTextColumn(), "dgtcFtrPendingVNo");
            dgtcFtrPendingQty = Named(new EntryDataGridTextColumn(), "dgtcFtrPendingQty");
            dgtcFtrPendingBalanceQty = Named(new EntryDataGridTextColumn(), "dgtcFtrPendingBalanceQty");
            dgtcFtrUnit = Named(new EntryDataGridTextColumn(), "dgtcFtrUnit");
            dgtcFtrCF = Named(new EntryDataGridTextColumn(), "dgtcFtrCF");
            dgtcFtrQty = Named(new EntryDataGridAmountColumn(), "dgtcFtrQty");
            dgtcFtrQtyInBase = Named(new EntryDataGridAmountColumn(), "dgtcFtrQtyInBase");
            dgtcFtrNarration4 = Named(new EntryDataGridTextColumn(), "dgtcFtrNarration4");
            dgtcFtrTotalWeight = Named(new EntryDataGridAmountColumn(), "dgtcFtrTotalWeight");
            dgtcFtrMRP = Named(new EntryDataGridTextColumn(), "dgtcFtrMRP");
            dgtcFtrRate = Named(new EntryDataGridTextColumn(), "dgtcFtrRate");
            dgtcFtrMRPMinusRate = Named(new EntryDataGridTextColumn(), "dgtcFtrMRPMinusRate");
            dgtcFtrMRPAmount = Named(new EntryDataGridAmountColumn(), "dgtcFtrMRPAmount");
            dgtcFtrGross = Named(new EntryDataGridAmountColumn(), "dgtcFtrGross");
            dgtcFtrGrossInCC = Named(new EntryDataGridAmountColumn(), "dgtcFtrGrossInCC");
            dgtcFtrMRPAmountMinusGross = Named(new EntryDataGridAmountColumn(), "dgtcFtrMRPAmountMinusGross");
            dgtcFtrDiscRate = Named(new EntryDataGridTextColumn(), "dgtcFtrDiscRate");
            dgtcFtrDisc = Named(new EntryDataGridAmountColumn(), "dgtcFtrDisc");
            dgtcFtrDiscInCC = Named(new EntryDataGridAmountColumn(), "dgtcFtrDiscInCC");
            dgtcFtrGMD = Named(new EntryDataGridTextColumn(), "dgtcFtrGMD");
            dgtcFtrAssVal = Named(new EntryDataGridTextColumn(), "dgtcFtrAssVal");
            dgtcFtrSTRate = Named(new EntryDataGridRateColumn(), "dgtcFtrSTRate");
            dgtcFtrST = Named(new EntryDataGridAmountColumn(), "dgtcFtrST");
            dgtcFtrEdCessRate = Named(new EntryDataGridRateColumn(), "dgtcFtrEdCessRate");
            dgtcFtrEdCess = Named(new EntryDataGridAmountColumn(), "dgtcFtrEdCess");
            dgtcFtrSHEdCessRate = Named(new EntryDataGridRateColumn(), "dgtcFtrSHEdCessRate");
            dgtcFtrSHEdCess = Named(new EntryDataGridAmountColumn(), "dgtcFtrSHEdCess");
            dgtcFtrVATRate = Named(new EntryDataGridTextColumn(), "dgtcFtrVATRate");
            dgtcFtrVAT = Named(new EntryDataGridAmountColumn(), "dgtcFtrVAT");
            dgtcFtrVATInCC = Named(new EntryDataGridAmountColumn(), "dgtcFtrVATInCC");
            dgtcFtrCSTRate = Named(new EntryDataGridRateColumn(), "dgtcFtrCSTRate");
            dgtcFtrCST = Named(new EntryDataGridAmountColumn(), "dgtcFtrCST");
            dgtcFtrCessRate = Named(new EntryDataGridRateColumn(), "dgtcFtrCessRate");
            dgtcFtrCess = Named(new EntryDataGridAmountColumn(), "dgtcFtrCess");
            dgtcFtrNet = Named(new EntryDataGridAmountColumn(), "dgtcFtrNet");
            dgtcFtrNetInCC = Named(new EntryDataGridAmountColumn(), "dgtcFtrNetInCC");
            dgtcFtrExecutive = Named(new EntryDataGridTextColumn(), "dgtcFtrExecutive");
            dgtcFtrLineInfo = Named(new EntryDataGridTextColumn(), "dgtcFtrLineInfo");
            dgtcFtrNarration1 = Named(new EntryDataGridTextColumn(), "dgtcFtrNarration1");
            dgtcFtrNarration5 = Named(new EntryDataGridTextColumn(), "dgtcFtrNarration5");

            // Must stay the same length and order as dgBody.Columns above: 55 entries, RefBillNo
            // first and Narration5 last.
            dgFooter.Columns.Add(dgtcFtrRefBillNo);
            dgFooter.Columns.Add(dgtcFtrParty);
            dgFooter.Columns.Add(dgtcFtrProduct);
            dgFooter.Columns.Add(dgtcFtrImage);
            dgFooter.Columns.Add(dgtcFtrDescription);
            dgFooter.Columns.Add(dgtcFtrHSN);
            dgFooter.Columns.Add(dgtcFtrBalance);
            dgFooter.Columns.Add(dgtcFtrGroup);
            dgFooter.Columns.Add(dgtcFtrWeight);
            dgFooter.Columns.Add(dgtcFtrBrand);
            dgFooter.Columns.Add(dgtcFtrCategory);
            dgFooter.Columns.Add(dgtcFtrSubCategory);
            dgFooter.Columns.Add(dgtcFtrColor);
            dgFooter.Columns.Add(dgtcFtrSize);
            dgFooter.Columns.Add(dgtcFtrSalesAcc);
            dgFooter.Columns.Add(dgtcFtrPendingVNo);
            dgFooter.Columns.Add(dgtcFtrPendingQty);
            dgFooter.Columns.Add(dgtcFtrPendingBalanceQty);
            dgFooter.Columns.Add(dgtcFtrUnit);
            dgFooter.Columns.Add(dgtcFtrCF);
            dgFooter.Columns.Add(dgtcFtrQty);
            dgFooter.Columns.Add(dgtcFtrQtyInBase);
            dgFooter.Columns.Add(dgtcFtrNarration4);
            dgFooter.Columns.Add(dgtcFtrTotalWeight);
            dgFooter.Columns.Add(dgtcFtrMRP);
            dgFooter.Columns.Add(dgtcFtrRate);
            dgFooter.Columns.Add(dgtcFtrMRPMinusRate);
            dgFooter.Columns.Add(dgtcFtrMRPAmount);
            dgFooter.Columns.Add(dgtcFtrGross);
            dgFooter.Columns.Add(dgtcFtrGrossInCC);
            dgFooter.Columns.Add(dgtcFtrMRPAmountMinusGross);
            dgFooter.Columns.Add(dgtcFtrDiscRate);
            dgFooter.Columns.Add(dgtcFtrDisc);
            dgFooter.Columns.Add(dgtcFtrDiscInCC);
            dgFooter.Columns.Add(dgtcFtrGMD);
            dgFooter.Columns.Add(dgtcFtrAssVal);
            dgFooter.Columns.Add(dgtcFtrSTRate);
            dgFooter.Columns.Add(dgtcFtrST);
            dgFooter.Columns.Add(dgtcFtrEdCessRate);
            dgFooter.Columns.Add(dgtcFtrEdCess);
            dgFooter.Columns.Add(dgtcFtrSHEdCessRate);
            dgFooter.Columns.Add(dgtcFtrSHEdCess);
            dgFooter.Columns.Add(dgtcFtrVATRate);
            dgFooter.Columns.Add(dgtcFtrVAT);
            dgFooter.Columns.Add(dgtcFtrVATInCC);
            dgFooter.Columns.Add(dgtcFtrCSTRate);
            dgFooter.Columns.Add(dgtcFtrCST);
            dgFooter.Columns.Add(dgtcFtrCessRate);
            dgFooter.Columns.Add(dgtcFtrCess);
            dgFooter.Columns.Add(dgtcFtrNet);
            dgFooter.Columns.Add(dgtcFtrNetInCC);
            dgFooter.Columns.Add(dgtcFtrExecutive);
            dgFooter.Columns.Add(dgtcFtrLineInfo);
            dgFooter.Columns.Add(dgtcFtrNarration1);
            dgFooter.Columns.Add(dgtcFtrNarration5);

            // Row 2 of bodyGrid, the second auto row, so the strip sits under dgFooter and is only
            // as tall as its labels.
            wpCustomRunBinding = Named(new WrapPanel(), "wpCustomRunBinding");
            Grid.SetRow(wpCustomRunBinding, 2);
            bodyGrid.Children.Add(wpCustomRunBinding);

            // Creates 26 plain WPF labels named star plus a body column name. They cover part of
            // the body columns from Color to Narration5; there is none for QtyInBase, TotalWeight,
            // or the ST and cess columns.
            starColor = Named(new Label(), "starColor");
            starSize = Named(new Label(), "starSize");
            starNarration4 = Named(new Label(), "starNarration4");
            starMRP = Named(new Label(), "starMRP");
            starRate = Named(new Label(), "starRate");
            starMRPMinusRate = Named(new Label(), "starMRPMinusRate");
            starMRPAmount = Named(new Label(), "starMRPAmount");
            starGross = Named(new Label(), "starGross");
            starGrossInCC = Named(new Label(), "starGrossInCC");
            starMRPAmountMinusGross = Named(new Label(), "starMRPAmountMinusGross");
            starDiscRate = Named(new Label(), "starDiscRate");
            starDisc = Named(new Label(), "starDisc");
            starDiscInCC = Named(new Label(), "starDiscInCC");
            starGMD = Named(new Label(), "starGMD");
            starAssVal = Named(new Label(), "starAssVal");
            starVATRate = Named(new Label(), "starVATRate");
            starVAT = Named(new Label(), "starVAT");
            starVATInCC = Named(new Label(), "starVATInCC");
            starCSTRate = Named(new Label(), "starCSTRate");
            starCST = Named(new Label(), "starCST");
            starNet = Named(new Label(), "starNet");
            starNetInCC = Named(new Label(), "starNetInCC");
            starExecutive = Named(new Label(), "starExecutive");
            starLineInfo = Named(new Label(), "starLineInfo");
            starNarration1 = Named(new Label(), "starNarration1");
            starNarration5 = Named(new Label(), "starNarration5");

            // The order of these arguments is the order the labels take in the wrap panel.
            AddChildren(wpCustomRunBinding,
                starColor, starSize, starNarration4, starMRP, starRate,
                starMRPMinusRate, starMRPAmount, starGross, starGrossInCC, starMRPAmountMinusGross,
                starDiscRate, starDisc, starDiscInCC, starGMD, starAssVal,
                starVATRate, starVAT, starVATInCC, starCSTRate, starCST,
                starNet, starNetInCC, starExecutive, starLineInfo, starNarration1,
                starNarration5);
        }

        /// <summary>
        /// Second tab. Its grid has a star row 0 for dgSummary and an auto row 1 for
        /// dgSummaryFooter; unlike the body tab, there is no third row.
        /// </summary>
        private void BuildSummaryTab()
        {
            tiSummary = Named(new CustomTabItem(), "tiSummary");
            propertiesTabControl.Items.Add(tiSummary);

            summarybodyGrid = Named(new CustomGrid(), "summarybodyGrid");
            summarybodyGrid.RowDefinitions.Add(new RowDefinition());
            summarybodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            tiSummary.Content = summarybodyGrid;

            // Product, sales account and unit appear here as read-only text columns, where dgBody
            // uses template columns for them.
            dgSummary = Named(new EntryDataGrid(), "dgSummary");
            Grid.SetRow(dgSummary, 0);
            summarybodyGrid.Children.Add(dgSummary);

            dgtcsummaryProduct = Named(new EntryDataGridReadOnlyTextColumn(), "dgtcsummaryProduct");
            dgtcsummarySalesAcc = Named(new EntryDataGridReadOnlyTextColumn(), "dgtcsummarySalesAcc");
            dgtcsummaryPendingVNo = Named(new EntryDataGridReadOnlyTextColumn(), "dgtcsummaryPendingVNo");
            dgtcsummaryPendingQty = Named(new EntryDataGridReadOnlyQtyColumn(), "dgtcsummaryPendingQty");
            dgtcsummaryPendingBalanceQty = Named(new EntryDataGridReadOnlyQtyColumn(), "dgtcsummaryPendingBalanceQty");
            dgtcSummaryUnit = Named(new EntryDataGridReadOnlyTextColumn(), "dgtcSummaryUnit");
            dgtcSummaryQty = Named(new EntryDataGridReadOnlyQtyColumn(), "dgtcSummaryQty");
            dgtcSummaryRate = Named(new EntryDataGridReadOnlyRateColumn(), "dgtcSummaryRate");
            dgtcSummaryGross = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcSummaryGross");
            dgtcSummaryDiscRate = Named(new EntryDataGridReadOnlyRateColumn(), "dgtcSummaryDiscRate");
            dgtcSummaryDisc = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcSummaryDisc");
            dgtcSummaryVATRate = Named(new EntryDataGridReadOnlyRateColumn(), "dgtcSummaryVATRate");
            dgtcSummaryVAT = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcSummaryVAT");
            dgtcSummaryNet = Named(new EntryDataGridReadOnlyAmountColumn(), "dgtcSummaryNet");
            dgtcSummaryExecutive = Named(new EntryDataGridReadOnlyTextColumn(), "dgtcSummaryExecutive");
            dgtcSummaryLineInfo = Named(new EntryDataGridReadOnlyTextColumn(), "dgtcSummaryLineInfo");

            // Column order of the summary grid: product first, line info last, 16 entries in
            // total.
            dgSummary.Columns.Add(dgtcsummaryProduct);
            dgSummary.Columns.Add(dgtcsummarySalesAcc);
            dgSummary.Columns.Add(dgtcsummaryPendingVNo);
            dgSummary.Columns.Add(dgtcsummaryPendingQty);
            dgSummary.Columns.Add(dgtcsummaryPendingBalanceQty);
            dgSummary.Columns.Add(dgtcSummaryUnit);
            dgSummary.Columns.Add(dgtcSummaryQty);
            dgSummary.Columns.Add(dgtcSummaryRate);
            dgSummary.Columns.Add(dgtcSummaryGross);
            dgSummary.Columns.Add(dgtcSummaryDiscRate);
            dgSummary.Columns.Add(dgtcSummaryDisc);
            dgSummary.Columns.Add(dgtcSummaryVATRate);
            dgSummary.Columns.Add(dgtcSummaryVAT);
            dgSummary.Columns.Add(dgtcSummaryNet);
            dgSummary.Columns.Add(dgtcSummaryExecutive);
            dgSummary.Columns.Add(dgtcSummaryLineInfo);

            // Row 1 of summarybodyGrid, the auto row, so the footer stays at its natural height
            // below the star-sized dgSummary.
            dgSummaryFooter = Named(new EntryFooterDataGrid(), "dgSummaryFooter");
            Grid.SetRow(dgSummaryFooter, 1);
            summarybodyGrid.Children.Add(dgSummaryFooter);

            dgtcFtrSummaryProduct = Named(new EntryDataGridTextColumn(), "dgtcFtrSummaryProduct");
            dgtcFtrSummarySalesAcc = Named(new EntryDataGridTextColumn(), "dgtcFtrSummarySalesAcc");
            dgtcFtrSummaryPendingVNo = Named(new EntryDataGridTextColumn(), "dgtcFtrSummaryPendingVNo");
            dgtcFtrSummaryPendingQty = Named(new EntryDataGridTextColumn(), "dgtcFtrSummaryPendingQty");
            dgtcFtrSummaryPendingBalanceQty = Named(new EntryDataGridTextColumn(), "dgtcFtrSummaryPendingBalanceQty");
            dgtcFtrSummaryUnit = Named(new EntryDataGridTextColumn(), "dgtcFtrSummaryUnit");
            dgtcFtrSummaryQty = Named(new EntryDataGridAmountColumn(), "dgtcFtrSummaryQty");
            dgtcFtrSummaryRate = Named(new EntryDataGridTextColumn(), "dgtcFtrSummaryRate");
            dgtcFtrSummaryGross = Named(new EntryDataGridAmountColumn(), "dgtcFtrSummaryGross");
            dgtcFtrSummaryDiscRate = Named(new EntryDataGridTextColumn(), "dgtcFtrSummaryDiscRate");
            dgtcFtrSummaryDisc = Named(new EntryDataGridAmountColumn(), "dgtcFtrSummaryDisc");
            dgtcFtrSummaryVAT = Named(new EntryDataGridAmountColumn(), "dgtcFtrSummaryVAT");
            dgtcFtrSummaryVATInCC = Named(new EntryDataGridAmountColumn(), "dgtcFtrSummaryVATInCC");
            dgtcFtrSummaryNet = Named(new EntryDataGridAmountColumn(), "dgtcFtrSummaryNet");
            dgtcFtrSummaryExecutive = Named(new EntryDataGridTextColumn(), "dgtcFtrSummaryExecutive");
            dgtcFtrSummaryLineInfo = Named(new EntryDataGridTextColumn(), "dgtcFtrSummaryLineInfo");

            // 16 entries in this order. A column added to or removed from dgSummary needs a
            // matching change here to keep the two counts equal.
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryProduct);
            dgSummaryFooter.Columns.Add(dgtcFtrSummarySalesAcc);
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryPendingVNo);
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryPendingQty);
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryPendingBalanceQty);
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryUnit);
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryQty);
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryRate);
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryGross);
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryDiscRate);
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryDisc);
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryVAT);
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryVATInCC);
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryNet);
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryExecutive);
            dgSummaryFooter.Columns.Add(dgtcFtrSummaryLineInfo);
        }

        /// <summary>
        /// Third tab. Its grid has no row or column definitions, so its single child takes the
        /// grid's one implicit cell and fills the whole tab.
        /// </summary>
        private void BuildReturnsTab()
        {
            tiReturns = Named(new CustomTabItem(), "tiReturns");
            propertiesTabControl.Items.Add(tiReturns);

            RbodyGrid = Named(new CustomGrid(), "RbodyGrid");
            tiReturns.Content = RbodyGrid;

            // No Grid.SetRow is needed, because RbodyGrid has only its implicit row 0.
            dgReturns = Named(new EntryDataGrid(), "dgReturns");
            RbodyGrid.Children.Add(dgReturns);

            dgtmpRAndDProduct = Named(new EntryDataGridTemplateColumn(), "dgtmpRAndDProduct");
            dgtcReturnQty = Named(new EntryDataGridQtyColumn(), "dgtcReturnQty");
            // Two columns: the product template column first, then the quantity column.
            dgReturns.Columns.Add(dgtmpRAndDProduct);
            dgReturns.Columns.Add(dgtcReturnQty);
        }

        /// <summary>
        /// Fourth and last tab, laid out exactly like the returns tab: an undivided grid holding
        /// one data grid with a product template column followed by a quantity column.
        /// </summary>
        private void BuildDamagesTab()
        {
            tiDamages = Named(new CustomTabItem(), "tiDamages");
            propertiesTabControl.Items.Add(tiDamages);

            damagesbodyGrid = Named(new CustomGrid(), "damagesbodyGrid");
            tiDamages.Content = damagesbodyGrid;

            dgDamages = Named(new EntryDataGrid(), "dgDamages");
            damagesbodyGrid.Children.Add(dgDamages);

            dgtmpDamageProduct = Named(new EntryDataGridTemplateColumn(), "dgtmpDamageProduct");
            dgtcDamagedQty = Named(new EntryDataGridQtyColumn(), "dgtcDamagedQty");
            // The column order here matches dgReturns: product first, quantity second.
            dgDamages.Columns.Add(dgtmpDamageProduct);
            dgDamages.Columns.Add(dgtcDamagedQty);
        }

        /// <summary>
        /// Names and registers a new object, then returns it unchanged, so creation, naming and
        /// field assignment fit in one expression. The two as-casts cover the two WPF bases that
        /// carry a Name property. An object matches at most one of them, since neither derives from
        /// the other. RowDefinition is a FrameworkContentElement, so hrd and brd are named by the
        /// second branch.
        /// </summary>
        private T Named<T>(T element, string name) where T : DependencyObject
        {
            FrameworkElement frameworkElement = element as FrameworkElement;
            // The Name setter checks that the string is a valid WPF name and throws
            // ArgumentException if it is not. Every name passed in this document is an
            // identifier-style field name.
            if (frameworkElement != null)
                frameworkElement.Name = name;
            FrameworkContentElement contentElement = element as FrameworkContentElement;
            if (contentElement != null)
                contentElement.Name = name;
            // Runs for every object, including one that matched neither cast. Such an object keeps
            // no Name, but FindName on this control still returns it. Registration uses the scope
            // set at the start of InitializeComponent. NameScope throws ArgumentException for a
            // name that is already taken, so each string passed here must be unique within the
            // control.
            RegisterName(name, element);
            return element;
        }

        /// <summary>
        /// Adds children in the given order, which becomes their order in the panel, and an empty
        /// argument list adds nothing. The panel's Children collection rejects a null child and any
        /// element that already has a parent, so each control can be passed here, or added to a
        /// panel any other way, only once.
        /// </summary>
        private static void AddChildren(Panel panel, params UIElement[] children)
        {
            foreach (UIElement child in children)
                panel.Children.Add(child);
        }

        #endregion Layout
    }
}
