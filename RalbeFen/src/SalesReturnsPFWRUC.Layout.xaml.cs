/*
 * Builds this control's entire visual tree in code. InitializeComponent creates every named
 * element, gives it a name in a new name scope, nests it into panels and finally sets Content.
 * Register, AddChildren and AddColumns are the helpers it uses for this. Register returns the item
 * it was given, so creating, naming and storing an element happen in one expression. The result is
 * a three-row main grid: a button strip, a header-and-summary pair, and a scrollable body with an
 * item grid, a footer grid and a strip of labels. Click, check and key handlers are attached as
 * each control is created.
 */
#region NameSpaces

using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Rules;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

#endregion

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SalesReturnsPFWRUC.xaml
    /// </summary>
    public partial class SalesReturnsPFWRUC : UserControl, ITransaction
    {
        #region Layout Fields

        /// <summary>
        /// Root of the layout, assigned to Content as the last step of InitializeComponent. Its
        /// first row is an unnamed Auto row that holds wpVoucherDisplay, followed by hrd and brd.
        /// </summary>
        internal CustomGrid mainGridPanel;
        /// <summary>
        /// Row 1 of the main grid holds the header and summary, and row 2 holds the scrollable item
        /// grid.
        /// </summary>
        internal RowDefinition hrd;
        /// <summary>
        /// Created with a default RowDefinition, as hrd is, so both are star-sized and split the
        /// height left after the Auto row equally.
        /// </summary>
        internal RowDefinition brd;
        /// <summary>
        /// Placed in row 0 of mainGridPanel because it is never given a row. It holds the
        /// charges/deductions, pay and bills-adjustment buttons and chbxInclusive.
        /// </summary>
        internal WrapPanel wpVoucherDisplay;
        internal Label lblEmpty;
        internal CustomButton btnChargesDeductions;
        internal CustomButton btnPay;
        internal CustomButton btnBillsAdjustment;
        internal CheckBox chbxInclusive;
        /// <summary>
        /// Has two columns: a star column 0 for gbSales and an Auto column 1 for gbSummary. The
        /// summary is only as wide as its content, and the header group takes the remaining width.
        /// </summary>
        internal CustomGrid headerGrid;
        internal CustomGroupBox gbSales;
        /// <summary>
        /// Wraps wpHeader so the header fields can scroll inside gbSales when they do not fit.
        /// </summary>
        internal CustomScrollViewer svheaderSalesTransaction;
        /// <summary>
        /// Header rows are added in the order of the blocks in InitializeComponent, so moving a
        /// block there moves that field on screen.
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
        /// <summary>
        /// Shares spInvNo with btnInvFill, which is added after it and so sits to its right.
        /// </summary>
        internal TextBoxInStakePanel txtInvNo;
        internal CustomButton btnInvFill;
        internal HorizontalStackPanel spInvDate;
        internal CustomLabel lblInvDate;
        internal CustomTextBox txtInvDate;
        internal HorizontalStackPanel spPartyAlias;
        internal CustomLabel lblPartyAlias;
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
        internal HorizontalStackPanel spDivision;
        internal CustomLabel lblDivision;
        internal CustomComboBox comboDivision;
        internal HorizontalStackPanel spCopyVNo;
        internal CustomLabel lblCopyVNo;
        /// <summary>
        /// Shares spCopyVNo with btnCopyFill, which is added after it and so sits to its right.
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
        /// spChargesDeductions, spPay, spBillsAdjustment and spInclusive each hold only a label.
        /// The buttons and the checkbox with matching names are placed in wpVoucherDisplay, not in
        /// these rows.
        /// </summary>
        internal HorizontalStackPanel spChargesDeductions;
        internal CustomLabel lblChargesDeductions;
        internal HorizontalStackPanel spPay;
        internal CustomLabel lblPay;
        internal HorizontalStackPanel spBillsAdjustment;
        internal CustomLabel lblBillsAdjustment;
        internal HorizontalStackPanel spInclusive;
        internal CustomLabel lblInclusive;
        internal CustomGroupBox gbSummary;
        /// <summary>
        /// Wraps wpSummary so the summary fields can scroll inside gbSummary.
        /// </summary>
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
        /// Scrolls bodyGrid as one unit, so the item grid, its footer and the label strip all move
        /// together. It sits in row 2 of mainGridPanel.
        /// </summary>
        internal CustomScrollViewer svDataGrid;
        /// <summary>
        /// Has three rows: a star row 0 for dgBody, then Auto rows for dgFooter and
        /// wpCustomRunBinding, so the footer and the labels take only the height they need.
        /// </summary>
        internal CustomGrid bodyGrid;
        /// <summary>
        /// Gets 34 columns in the order these fields are declared. Each footer column sits at the
        /// same index as its body column, so adding, removing or moving a column in one list must
        /// be mirrored in the other to keep them aligned.
        /// </summary>
        internal EntryDataGrid dgBody;
        internal EntryDataGridTemplateColumn dgtmpProductAlias;
        internal EntryDataGridTemplateColumn dgtmpProduct;
        internal EntryDataGridTemplateColumn dgtcImage;
        internal EntryDataGridReadOnlyTextColumn dgtcCode;
        internal EntryDataGridReadOnlyTextColumn dgtcDescription;
        internal EntryDataGridReadOnlyQtyColumn dgtcBalance;
        internal EntryDataGridReadOnlyTextColumn dgtcGroup;
        internal EntryDataGridReadOnlyTextColumn dgtcBrand;
        internal EntryDataGridReadOnlyTextColumn dgtcCategory;
        internal EntryDataGridReadOnlyTextColumn dgtcSubCategory;
        internal EntryDataGridComboBoxColumn dgComboColor;
        internal EntryDataGridComboBoxColumn dgComboSizeSet;
        internal EntryDataGridTemplateColumn dgSalesAcc;
        internal EntryDataGridTemplateColumn dgUnit;
        internal EntryDataGridReadOnlyQtyColumn dgtcCF;
        internal EntryDataGridReadOnlyQtyColumn dgtcInvQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcReturnQty;
        internal EntryDataGridQtyColumn dgtcQty;
        internal EntryDataGridTemplateColumn dgtmpSWQ;
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
        internal EntryDataGridRateColumn dgtcRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcGross;
        internal EntryDataGridPercentageColumn dgtcDiscRate;
        internal EntryDataGridAmountColumn dgtcDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcGrossMinusDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcAssVal;
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT;
        internal EntryDataGridReadOnlyRateColumn dgtcCSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcCST;
        internal EntryDataGridReadOnlyAmountColumn dgtcNet;
        internal EntryDataGridComboBoxColumn dgComboExecutive;
        internal EntryDataGridTextColumn dgtcLineInfo;
        internal EntryDataGridTextColumn dgtcNarration1;
        /// <summary>
        /// Its columns are text columns except at the InvQty, ReturnQty, Qty, QtyInBase, Gross,
        /// Disc, VAT, CST and Net positions, which use amount columns, and at CSTRate, which uses a
        /// rate column.
        /// </summary>
        internal EntryFooterDataGrid dgFooter;
        internal EntryDataGridTextColumn dgtcFtrProductAlias;
        internal EntryDataGridTextColumn dgtcFtrProduct;
        internal EntryDataGridTextColumn dgtcFtrImage;
        internal EntryDataGridTextColumn dgtcFtrCode;
        internal EntryDataGridTextColumn dgtcFtrDescription;
        internal EntryDataGridTextColumn dgtcFtrBalance;
        internal EntryDataGridTextColumn dgtcFtrGroup;
        internal EntryDataGridTextColumn dgtcFtrBrand;
        internal EntryDataGridTextColumn dgtcFtrCategory;
        internal EntryDataGridTextColumn dgtcFtrSubCategory;
        internal EntryDataGridTextColumn dgtcFtrColor;
        internal EntryDataGridTextColumn dgtcFtrSizeSet;
        internal EntryDataGridTextColumn dgtcFtrSalesAcc;
        internal EntryDataGridTextColumn dgtcFtrUnit;
        internal EntryDataGridTextColumn dgtcFtrCF;
        internal EntryDataGridAmountColumn dgtcFtrInvQty;
        internal EntryDataGridAmountColumn dgtcFtrReturnQty;
        internal EntryDataGridAmountColumn dgtcFtrQty;
        internal EntryDataGridTextColumn dgtcFtrSWQ;
        internal EntryDataGridAmountColumn dgtcFtrQtyInBase;
        internal EntryDataGridTextColumn dgtcFtrRate;
        internal EntryDataGridAmountColumn dgtcFtrGross;
        internal EntryDataGridTextColumn dgtcFtrDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrDisc;
        internal EntryDataGridTextColumn dgtcFtrGMD;
        internal EntryDataGridTextColumn dgtcFtrAssVal;
        internal EntryDataGridTextColumn dgtcFtrVATRate;
        internal EntryDataGridAmountColumn dgtcFtrVAT;
        internal EntryDataGridRateColumn dgtcFtrCSTRate;
        internal EntryDataGridAmountColumn dgtcFtrCST;
        internal EntryDataGridAmountColumn dgtcFtrNet;
        internal EntryDataGridTextColumn dgtcFtrExecutive;
        internal EntryDataGridTextColumn dgtcFtrLineInfo;
        internal EntryDataGridTextColumn dgtcFtrNarration1;
        /// <summary>
        /// Placed in the third row of bodyGrid, below the footer. It holds the 18 star labels in
        /// the order they are passed to AddChildren.
        /// </summary>
        internal WrapPanel wpCustomRunBinding;
        internal Label starProductAlias;
        internal Label starColor;
        internal Label starSizeSet;
        internal Label starRate;
        internal Label starGross;
        internal Label starDiscRate;
        internal Label starDisc;
        internal Label starGMD;
        internal Label starAssVal;
        internal Label starVATRate;
        internal Label starVAT;
        internal Label starCSTRate;
        internal Label starCST;
        internal Label starNet;
        internal Label starExecutive;
        internal Label starLineInfo;
        internal Label starSalesAcc;
        internal Label starNarration1;

        #endregion

        #region Layout

        /// <summary>
        /// Calling this a second time would build a second set of controls in a new name scope and
        /// point every field at the new ones. SetNameScope comes first because each Register call
        /// puts a name into that scope. Rows are chosen with Grid.SetRow. Elements given no row or
        /// column, such as wpVoucherDisplay, gbSales and dgBody, land in row 0, column 0 by WPF
        /// default. Example: headerGrid goes to row 1 and svDataGrid to row 2, which are the rows
        /// backed by hrd and brd.
        /// </summary>
        public void InitializeComponent()
        {
            NameScope.SetNameScope(this, new NameScope());

            mainGridPanel = Register(new CustomGrid(), "mainGridPanel");
            hrd = Register(new RowDefinition(), "hrd");
            brd = Register(new RowDefinition(), "brd");
            mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);

            // Voucher display area
            wpVoucherDisplay = Register(new WrapPanel(), "wpVoucherDisplay");
            lblEmpty = Register(new Label(), "lblEmpty");
            btnChargesDeductions = Register(new CustomButton(), "btnChargesDeductions");
            btnChargesDeductions.Click += btnChargesDeductions_Click;
            btnPay = Register(new CustomButton(), "btnPay");
            btnPay.Click += btnPay_Click;
            btnBillsAdjustment = Register(new CustomButton(), "btnBillsAdjustment");
            btnBillsAdjustment.Click += btnBillsAdjustment_Click;
            chbxInclusive = Register(new CheckBox(), "chbxInclusive");
            AddChildren(wpVoucherDisplay, lblEmpty, btnChargesDeductions, btnPay, btnBillsAdjustment, chbxInclusive);
            mainGridPanel.Children.Add(wpVoucherDisplay);

            // Header
            headerGrid = Register(new CustomGrid(), "headerGrid");
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            gbSales = Register(new CustomGroupBox(), "gbSales");
            svheaderSalesTransaction = Register(new CustomScrollViewer(), "svheaderSalesTransaction");
            wpHeader = Register(new VerticalWrapPanel(), "wpHeader");
            svheaderSalesTransaction.Content = wpHeader;
            gbSales.Content = svheaderSalesTransaction;

            spDate = Register(new HorizontalStackPanel(), "spDate");
            lblDate = Register(new CustomLabel(), "lblDate");
            dpDate = Register(new HeaderDatePicker(), "dpDate");
            wpHeader.Children.Add(AddChildren(spDate, lblDate, dpDate));

            spBranch = Register(new HorizontalStackPanel(), "spBranch");
            lblBranch = Register(new CustomLabel(), "lblBranch");
            comboBranch = Register(new CustomComboBox(), "comboBranch");
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            wpHeader.Children.Add(AddChildren(spBranch, lblBranch, comboBranch));

            spCurrency = Register(new HorizontalStackPanel(), "spCurrency");
            lblCurrency = Register(new CustomLabel(), "lblCurrency");
            comboCurrency = Register(new CustomComboBox(), "comboCurrency");
            wpHeader.Children.Add(AddChildren(spCurrency, lblCurrency, comboCurrency));

            spExchangeRateType = Register(new HorizontalStackPanel(), "spExchangeRateType");
            lblExchangeRateType = Register(new CustomLabel(), "lblExchangeRateType");
            comboExchangeRateType = Register(new CustomComboBox(), "comboExchangeRateType");
            wpHeader.Children.Add(AddChildren(spExchangeRateType, lblExchangeRateType, comboExchangeRateType));

            spExchangeRate = Register(new HorizontalStackPanel(), "spExchangeRate");
            lblExchangeRate = Register(new CustomLabel(), "lblExchangeRate");
            txtExchangeRate = Register(new DecimalTextBox(), "txtExchangeRate");
            wpHeader.Children.Add(AddChildren(spExchangeRate, lblExchangeRate, txtExchangeRate));

            spLocation = Register(new HorizontalStackPanel(), "spLocation");
            lblLocation = Register(new CustomLabel(), "lblLocation");
            comboLocation = Register(new CustomComboBox(), "comboLocation");
            wpHeader.Children.Add(AddChildren(spLocation, lblLocation, comboLocation));

            spStorageBin = Register(new HorizontalStackPanel(), "spStorageBin");
            lblStorageBin = Register(new CustomLabel(), "lblStorageBin");
            comboStorageBin = Register(new CustomComboBox(), "comboStorageBin");
            wpHeader.Children.Add(AddChildren(spStorageBin, lblStorageBin, comboStorageBin));

            spAgainstInvNo = Register(new HorizontalStackPanel(), "spAgainstInvNo");
            lblAgainstInvNo = Register(new CustomLabel(), "lblAgainstInvNo");
            cbAgainstInvNo = Register(new CustomCheckBox(), "cbAgainstInvNo");
            cbAgainstInvNo.Checked += cbAgainstInvNo_Checked;
            cbAgainstInvNo.Unchecked += cbAgainstInvNo_Unchecked;
            wpHeader.Children.Add(AddChildren(spAgainstInvNo, lblAgainstInvNo, cbAgainstInvNo));

            spInvNo = Register(new HorizontalStackPanel(), "spInvNo");
            lblInvNo = Register(new CustomLabel(), "lblInvNo");
            txtInvNo = Register(new TextBoxInStakePanel(), "txtInvNo");
            btnInvFill = Register(new CustomButton(), "btnInvFill");
            btnInvFill.Click += btnInvFill_Click;
            wpHeader.Children.Add(AddChildren(spInvNo, lblInvNo, txtInvNo, btnInvFill));

            spInvDate = Register(new HorizontalStackPanel(), "spInvDate");
            lblInvDate = Register(new CustomLabel(), "lblInvDate");
            txtInvDate = Register(new CustomTextBox(), "txtInvDate");
            wpHeader.Children.Add(AddChildren(spInvDate, lblInvDate, txtInvDate));

            spPartyAlias = Register(new HorizontalStackPanel(), "spPartyAlias");
            lblPartyAlias = Register(new CustomLabel(), "lblPartyAlias");
            comboPartyAlias = Register(new CustomPartyComboBox(), "comboPartyAlias");
            comboPartyAlias.PreviewTextInput += comboPartyAlias_PreviewTextInput;
            comboPartyAlias.PreviewKeyDown += comboPartyAlias_PreviewKeyDown;
            wpHeader.Children.Add(AddChildren(spPartyAlias, lblPartyAlias, comboPartyAlias));

            spParty = Register(new HorizontalStackPanel(), "spParty");
            lblParty = Register(new CustomLabel(), "lblParty");
            comboParty = Register(new CustomPartyComboBox(), "comboParty");
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            wpHeader.Children.Add(AddChildren(spParty, lblParty, comboParty));

            spInvRefBillNo = Register(new HorizontalStackPanel(), "spInvRefBillNo");
            lblInvRefBillNo = Register(new CustomLabel(), "lblInvRefBillNo");
            txtInvRefBillNo = Register(new CustomTextBox(), "txtInvRefBillNo");
            wpHeader.Children.Add(AddChildren(spInvRefBillNo, lblInvRefBillNo, txtInvRefBillNo));

            spInvRefBillDate = Register(new HorizontalStackPanel(), "spInvRefBillDate");
            lblInvRefBillDate = Register(new CustomLabel(), "lblInvRefBillDate");
            txtInvRefBillDate = Register(new CustomTextBox(), "txtInvRefBillDate");
            wpHeader.Children.Add(AddChildren(spInvRefBillDate, lblInvRefBillDate, txtInvRefBillDate));

            spGroup = Register(new HorizontalStackPanel(), "spGroup");
            lblGroup = Register(new CustomLabel(), "lblGroup");
            txtGroup = Register(new CustomTextBox(), "txtGroup");
            wpHeader.Children.Add(AddChildren(spGroup, lblGroup, txtGroup));

            spDescription = Register(new HorizontalStackPanel(), "spDescription");
            lblDescription = Register(new CustomLabel(), "lblDescription");
            txtDescription = Register(new CustomTextBox(), "txtDescription");
            wpHeader.Children.Add(AddChildren(spDescription, lblDescription, txtDescription));

            spCreditLimit = Register(new HorizontalStackPanel(), "spCreditLimit");
            lblCreditLimit = Register(new CustomLabel(), "lblCreditLimit");
            txtCreditLimit = Register(new CustomTextBox(), "txtCreditLimit");
            wpHeader.Children.Add(AddChildren(spCreditLimit, lblCreditLimit, txtCreditLimit));

            spCreditDays = Register(new HorizontalStackPanel(), "spCreditDays");
            lblCreditDays = Register(new CustomLabel(), "lblCreditDays");
            txtCreditDays = Register(new CustomTextBox(), "txtCreditDays");
            wpHeader.Children.Add(AddChildren(spCreditDays, lblCreditDays, txtCreditDays));

            spLeadDays = Register(new HorizontalStackPanel(), "spLeadDays");
            lblLeadDays = Register(new CustomLabel(), "lblLeadDays");
            txtLeadDays = Register(new CustomTextBox(), "txtLeadDays");
            wpHeader.Children.Add(AddChildren(spLeadDays, lblLeadDays, txtLeadDays));

            spPartyBalance = Register(new HorizontalStackPanel(), "spPartyBalance");
            lblPartyBalance = Register(new CustomLabel(), "lblPartyBalance");
            txtPartyBalance = Register(new CustomTextBox(), "txtPartyBalance");
            wpHeader.Children.Add(AddChildren(spPartyBalance, lblPartyBalance, txtPartyBalance));

            spDueDate = Register(new HorizontalStackPanel(), "spDueDate");
            lblDueDate = Register(new CustomLabel(), "lblDueDate");
            dpDueDate = Register(new TransDatePicker(), "dpDueDate");
            wpHeader.Children.Add(AddChildren(spDueDate, lblDueDate, dpDueDate));

            spContraAccount = Register(new HorizontalStackPanel(), "spContraAccount");
            lblContraAccount = Register(new CustomLabel(), "lblContraAccount");
            comboContraAccount = Register(new CustomComboBox(), "comboContraAccount");
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            wpHeader.Children.Add(AddChildren(spContraAccount, lblContraAccount, comboContraAccount));

            spContraAccountBalance = Register(new HorizontalStackPanel(), "spContraAccountBalance");
            lblContraAccountBalance = Register(new CustomLabel(), "lblContraAccountBalance");
            txtContraAccountBalance = Register(new CustomTextBox(), "txtContraAccountBalance");
            wpHeader.Children.Add(AddChildren(spContraAccountBalance, lblContraAccountBalance, txtContraAccountBalance));

            spTaxClass = Register(new HorizontalStackPanel(), "spTaxClass");
            lblTaxClass = Register(new CustomLabel(), "lblTaxClass");
            comboTaxClass = Register(new CustomComboBox(), "comboTaxClass");
            wpHeader.Children.Add(AddChildren(spTaxClass, lblTaxClass, comboTaxClass));

            spPriceList = Register(new HorizontalStackPanel(), "spPriceList");
            lblPriceList = Register(new CustomLabel(), "lblPriceList");
            comboPriceList = Register(new CustomComboBox(), "comboPriceList");
            wpHeader.Children.Add(AddChildren(spPriceList, lblPriceList, comboPriceList));

            spVoucherType = Register(new HorizontalStackPanel(), "spVoucherType");
            lblVoucherType = Register(new CustomLabel(), "lblVoucherType");
            comboVoucherType = Register(new CustomComboBox(), "comboVoucherType");
            wpHeader.Children.Add(AddChildren(spVoucherType, lblVoucherType, comboVoucherType));

            spAgent = Register(new HorizontalStackPanel(), "spAgent");
            lblAgent = Register(new CustomLabel(), "lblAgent");
            comboAgent = Register(new CustomComboBox(), "comboAgent");
            wpHeader.Children.Add(AddChildren(spAgent, lblAgent, comboAgent));

            spTransporter = Register(new HorizontalStackPanel(), "spTransporter");
            lblTransporter = Register(new CustomLabel(), "lblTransporter");
            comboTransporter = Register(new CustomComboBox(), "comboTransporter");
            wpHeader.Children.Add(AddChildren(spTransporter, lblTransporter, comboTransporter));

            spExecutive = Register(new HorizontalStackPanel(), "spExecutive");
            lblExecutive = Register(new CustomLabel(), "lblExecutive");
            comboExecutive = Register(new CustomComboBox(), "comboExecutive");
            wpHeader.Children.Add(AddChildren(spExecutive, lblExecutive, comboExecutive));

            spDivision = Register(new HorizontalStackPanel(), "spDivision");
            lblDivision = Register(new CustomLabel(), "lblDivision");
            comboDivision = Register(new CustomComboBox(), "comboDivision");
            wpHeader.Children.Add(AddChildren(spDivision, lblDivision, comboDivision));

            spCopyVNo = Register(new HorizontalStackPanel(), "spCopyVNo");
            lblCopyVNo = Register(new CustomLabel(), "lblCopyVNo");
            txtCopyVNo = Register(new TextBoxInStakePanel(), "txtCopyVNo");
            btnCopyFill = Register(new CustomButton(), "btnCopyFill");
            btnCopyFill.Click += btnCopyFill_Click;
            wpHeader.Children.Add(AddChildren(spCopyVNo, lblCopyVNo, txtCopyVNo, btnCopyFill));

            spRefBillNo = Register(new HorizontalStackPanel(), "spRefBillNo");
            lblRefBillNo = Register(new CustomLabel(), "lblRefBillNo");
            txtRefBillNo = Register(new CustomTextBox(), "txtRefBillNo");
            wpHeader.Children.Add(AddChildren(spRefBillNo, lblRefBillNo, txtRefBillNo));

            spRefBillDate = Register(new HorizontalStackPanel(), "spRefBillDate");
            lblRefBillDate = Register(new CustomLabel(), "lblRefBillDate");
            dpRefBillDate = Register(new TransDatePicker(), "dpRefBillDate");
            wpHeader.Children.Add(AddChildren(spRefBillDate, lblRefBillDate, dpRefBillDate));

            spLRNo = Register(new HorizontalStackPanel(), "spLRNo");
            lblLRNo = Register(new CustomLabel(), "lblLRNo");
            txtLRNo = Register(new CustomTextBox(), "txtLRNo");
            wpHeader.Children.Add(AddChildren(spLRNo, lblLRNo, txtLRNo));

            spLRDate = Register(new HorizontalStackPanel(), "spLRDate");
            lblLRDate = Register(new CustomLabel(), "lblLRDate");
            dpLRDate = Register(new TransDatePicker(), "dpLRDate");
            wpHeader.Children.Add(AddChildren(spLRDate, lblLRDate, dpLRDate));

            spBroker = Register(new HorizontalStackPanel(), "spBroker");
            lblBroker = Register(new CustomLabel(), "lblBroker");
            txtBroker = Register(new CustomTextBox(), "txtBroker");
            wpHeader.Children.Add(AddChildren(spBroker, lblBroker, txtBroker));

            spWaybill = Register(new HorizontalStackPanel(), "spWaybill");
            lblWaybill = Register(new CustomLabel(), "lblWaybill");
            txtWaybill = Register(new CustomTextBox(), "txtWaybill");
            wpHeader.Children.Add(AddChildren(spWaybill, lblWaybill, txtWaybill));

            spVehicle = Register(new HorizontalStackPanel(), "spVehicle");
            lblVehicle = Register(new CustomLabel(), "lblVehicle");
            txtVehicle = Register(new CustomTextBox(), "txtVehicle");
            wpHeader.Children.Add(AddChildren(spVehicle, lblVehicle, txtVehicle));

            spDriver = Register(new HorizontalStackPanel(), "spDriver");
            lblDriver = Register(new CustomLabel(), "lblDriver");
            txtDriver = Register(new CustomTextBox(), "txtDriver");
            wpHeader.Children.Add(AddChildren(spDriver, lblDriver, txtDriver));

            spRemarks = Register(new HorizontalStackPanel(), "spRemarks");
            lblRemarks = Register(new CustomLabel(), "lblRemarks");
            txtRemarks = Register(new CustomTextBox(), "txtRemarks");
            wpHeader.Children.Add(AddChildren(spRemarks, lblRemarks, txtRemarks));

            spChargesDeductions = Register(new HorizontalStackPanel(), "spChargesDeductions");
            lblChargesDeductions = Register(new CustomLabel(), "lblChargesDeductions");
            wpHeader.Children.Add(AddChildren(spChargesDeductions, lblChargesDeductions));

            spPay = Register(new HorizontalStackPanel(), "spPay");
            lblPay = Register(new CustomLabel(), "lblPay");
            wpHeader.Children.Add(AddChildren(spPay, lblPay));

            spBillsAdjustment = Register(new HorizontalStackPanel(), "spBillsAdjustment");
            lblBillsAdjustment = Register(new CustomLabel(), "lblBillsAdjustment");
            wpHeader.Children.Add(AddChildren(spBillsAdjustment, lblBillsAdjustment));

            spInclusive = Register(new HorizontalStackPanel(), "spInclusive");
            lblInclusive = Register(new CustomLabel(), "lblInclusive");
            wpHeader.Children.Add(AddChildren(spInclusive, lblInclusive));

            headerGrid.Children.Add(gbSales);

            // Summary
            gbSummary = Register(new CustomGroupBox(), "gbSummary");
            svSummarySalesTransaction = Register(new CustomScrollViewer(), "svSummarySalesTransaction");
            wpSummary = Register(new VerticalWrapPanel(), "wpSummary");
            svSummarySalesTransaction.Content = wpSummary;
            gbSummary.Content = svSummarySalesTransaction;

            spCharges = Register(new HorizontalStackPanel(), "spCharges");
            lblCharges = Register(new CustomLabel(), "lblCharges");
            txtCharges = Register(new DecimalTextBox(), "txtCharges");
            wpSummary.Children.Add(AddChildren(spCharges, lblCharges, txtCharges));

            spDeductions = Register(new HorizontalStackPanel(), "spDeductions");
            lblDeductions = Register(new CustomLabel(), "lblDeductions");
            txtDeductions = Register(new DecimalTextBox(), "txtDeductions");
            wpSummary.Children.Add(AddChildren(spDeductions, lblDeductions, txtDeductions));

            spRoundoffType = Register(new HorizontalStackPanel(), "spRoundoffType");
            lblRoundoffType = Register(new CustomLabel(), "lblRoundoffType");
            comboRoundoffType = Register(new CustomComboBox(), "comboRoundoffType");
            wpSummary.Children.Add(AddChildren(spRoundoffType, lblRoundoffType, comboRoundoffType));

            spRoundoff = Register(new HorizontalStackPanel(), "spRoundoff");
            lblRoundoff = Register(new CustomLabel(), "lblRoundoff");
            txtRoundoff = Register(new DecimalTextBox(), "txtRoundoff");
            wpSummary.Children.Add(AddChildren(spRoundoff, lblRoundoff, txtRoundoff));

            spBillValue = Register(new HorizontalStackPanel(), "spBillValue");
            lblBillValue = Register(new CustomLabel(), "lblBillValue");
            txtBillValue = Register(new DecimalTextBox(), "txtBillValue");
            wpSummary.Children.Add(AddChildren(spBillValue, lblBillValue, txtBillValue));

            spAdjusted = Register(new HorizontalStackPanel(), "spAdjusted");
            lblAdjusted = Register(new CustomLabel(), "lblAdjusted");
            txtAdjusted = Register(new DecimalTextBox(), "txtAdjusted");
            wpSummary.Children.Add(AddChildren(spAdjusted, lblAdjusted, txtAdjusted));

            spPayments = Register(new HorizontalStackPanel(), "spPayments");
            lblPayments = Register(new CustomLabel(), "lblPayments");
            txtPayments = Register(new CustomTextBox(), "txtPayments");
            wpSummary.Children.Add(AddChildren(spPayments, lblPayments, txtPayments));

            spBalance = Register(new HorizontalStackPanel(), "spBalance");
            lblBalance = Register(new CustomLabel(), "lblBalance");
            txtBalance = Register(new DecimalTextBox(), "txtBalance");
            wpSummary.Children.Add(AddChildren(spBalance, lblBalance, txtBalance));

            Grid.SetColumn(gbSummary, 1);
            headerGrid.Children.Add(gbSummary);

            Grid.SetRow(headerGrid, 1);
            mainGridPanel.Children.Add(headerGrid);

            // Body
            svDataGrid = Register(new CustomScrollViewer(), "svDataGrid");
            bodyGrid = Register(new CustomGrid(), "bodyGrid");
            bodyGrid.RowDefinitions.Add(new RowDefinition());
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            svDataGrid.Content = bodyGrid;

            dgBody = Register(new EntryDataGrid(), "dgBody");
            dgtmpProductAlias = Register(new EntryDataGridTemplateColumn(), "dgtmpProductAlias");
            dgtmpProduct = Register(new EntryDataGridTemplateColumn(), "dgtmpProduct");
            dgtcImage = Register(new EntryDataGridTemplateColumn(), "dgtcImage");
            dgtcCode = Register(new EntryDataGridReadOnlyTextColumn(), "dgtcCode");
            dgtcDescription = Register(new EntryDataGridReadOnlyTextColumn(), "dgtcDescription");
            dgtcBalance = Register(new EntryDataGridReadOnlyQtyColumn(), "dgtcBalance");
            dgtcGroup = Register(new EntryDataGridReadOnlyTextColumn(), "dgtcGroup");
            dgtcBrand = Register(new EntryDataGridReadOnlyTextColumn(), "dgtcBrand");
            dgtcCategory = Register(new EntryDataGridReadOnlyTextColumn(), "dgtcCategory");
            dgtcSubCategory = Register(new EntryDataGridReadOnlyTextColumn(), "dgtcSubCategory");
            dgComboColor = Register(new EntryDataGridComboBoxColumn(), "dgComboColor");
            dgComboSizeSet = Register(new EntryDataGridComboBoxColumn(), "dgComboSizeSet");
            dgSalesAcc = Register(new EntryDataGridTemplateColumn(), "dgSalesAcc");
            dgUnit = Register(new EntryDataGridTemplateColumn(), "dgUnit");
            dgtcCF = Register(new EntryDataGridReadOnlyQtyColumn(), "dgtcCF");
            dgtcInvQty = Register(new EntryDataGridReadOnlyQtyColumn(), "dgtcInvQty");
            dgtcReturnQty = Register(new EntryDataGridReadOnlyQtyColumn(), "dgtcReturnQty");
            dgtcQty = Register(new EntryDataGridQtyColumn(), "dgtcQty");
            dgtmpSWQ = Register(new EntryDataGridTemplateColumn(), "dgtmpSWQ");
            dgtcQtyInBase = Register(new EntryDataGridReadOnlyQtyColumn(), "dgtcQtyInBase");
            dgtcRate = Register(new EntryDataGridRateColumn(), "dgtcRate");
            dgtcGross = Register(new EntryDataGridReadOnlyAmountColumn(), "dgtcGross");
            dgtcDiscRate = Register(new EntryDataGridPercentageColumn(), "dgtcDiscRate");
            dgtcDisc = Register(new EntryDataGridAmountColumn(), "dgtcDisc");
            dgtcGrossMinusDisc = Register(new EntryDataGridReadOnlyAmountColumn(), "dgtcGrossMinusDisc");
            dgtcAssVal = Register(new EntryDataGridReadOnlyAmountColumn(), "dgtcAssVal");
            dgtcVATRate = Register(new EntryDataGridReadOnlyRateColumn(), "dgtcVATRate");
            dgtcVAT = Register(new EntryDataGridReadOnlyAmountColumn(), "dgtcVAT");
            dgtcCSTRate = Register(new EntryDataGridReadOnlyRateColumn(), "dgtcCSTRate");
            dgtcCST = Register(new EntryDataGridReadOnlyAmountColumn(), "dgtcCST");
            dgtcNet = Register(new EntryDataGridReadOnlyAmountColumn(), "dgtcNet");
            dgComboExecutive = Register(new EntryDataGridComboBoxColumn(), "dgComboExecutive");
            dgtcLineInfo = Register(new EntryDataGridTextColumn(), "dgtcLineInfo");
            dgtcNarration1 = Register(new EntryDataGridTextColumn(), "dgtcNarration1");
            AddColumns(dgBody, dgtmpProductAlias, dgtmpProduct, dgtcImage, dgtcCode, dgtcDescription, dgtcBalance,
                dgtcGroup, dgtcBrand, dgtcCategory, dgtcSubCategory, dgComboColor, dgComboSizeSet, dgSalesAcc, dgUnit,
                dgtcCF, dgtcInvQty, dgtcReturnQty, dgtcQty, dgtmpSWQ, dgtcQtyInBase, dgtcRate, dgtcGross, dgtcDiscRate,
                dgtcDisc, dgtcGrossMinusDisc, dgtcAssVal, dgtcVATRate, dgtcVAT, dgtcCSTRate, dgtcCST, dgtcNet,
                dgComboExecutive, dgtcLineInfo, dgtcNarration1);
            bodyGrid.Children.Add(dgBody);

            dgFooter = Register(new EntryFooterDataGrid(), "dgFooter");
            dgtcFtrProductAlias = Register(new EntryDataGridTextColumn(), "dgtcFtrProductAlias");
            dgtcFtrProduct = Register(new EntryDataGridTextColumn(), "dgtcFtrProduct");
            dgtcFtrImage = Register(new EntryDataGridTextColumn(), "dgtcFtrImage");
            dgtcFtrCode = Register(new EntryDataGridTextColumn(), "dgtcFtrCode");
            dgtcFtrDescription = Register(new EntryDataGridTextColumn(), "dgtcFtrDescription");
            dgtcFtrBalance = Register(new EntryDataGridTextColumn(), "dgtcFtrBalance");
            dgtcFtrGroup = Register(new EntryDataGridTextColumn(), "dgtcFtrGroup");
            dgtcFtrBrand = Register(new EntryDataGridTextColumn(), "dgtcFtrBrand");
            dgtcFtrCategory = Register(new EntryDataGridTextColumn(), "dgtcFtrCategory");
            dgtcFtrSubCategory = Register(new EntryDataGridTextColumn(), "dgtcFtrSubCategory");
            dgtcFtrColor = Register(new EntryDataGridTextColumn(), "dgtcFtrColor");
            dgtcFtrSizeSet = Register(new EntryDataGridTextColumn(), "dgtcFtrSizeSet");
            dgtcFtrSalesAcc = Register(new EntryDataGridTextColumn(), "dgtcFtrSalesAcc");
            dgtcFtrUnit = Register(new EntryDataGridTextColumn(), "dgtcFtrUnit");
            dgtcFtrCF = Register(new EntryDataGridTextColumn(), "dgtcFtrCF");
            dgtcFtrInvQty = Register(new EntryDataGridAmountColumn(), "dgtcFtrInvQty");
            dgtcFtrReturnQty = Register(new EntryDataGridAmountColumn(), "dgtcFtrReturnQty");
            dgtcFtrQty = Register(new EntryDataGridAmountColumn(), "dgtcFtrQty");
            dgtcFtrSWQ = Register(new EntryDataGridTextColumn(), "dgtcFtrSWQ");
            dgtcFtrQtyInBase = Register(new EntryDataGridAmountColumn(), "dgtcFtrQtyInBase");
            dgtcFtrRate = Register(new EntryDataGridTextColumn(), "dgtcFtrRate");
            dgtcFtrGross = Register(new EntryDataGridAmountColumn(), "dgtcFtrGross");
            dgtcFtrDiscRate = Register(new EntryDataGridTextColumn(), "dgtcFtrDiscRate");
            dgtcFtrDisc = Register(new EntryDataGridAmountColumn(), "dgtcFtrDisc");
            dgtcFtrGMD = Register(new EntryDataGridTextColumn(), "dgtcFtrGMD");
            dgtcFtrAssVal = Register(new EntryDataGridTextColumn(), "dgtcFtrAssVal");
            dgtcFtrVATRate = Register(new EntryDataGridTextColumn(), "dgtcFtrVATRate");
            dgtcFtrVAT = Register(new EntryDataGridAmountColumn(), "dgtcFtrVAT");
            dgtcFtrCSTRate = Register(new EntryDataGridRateColumn(), "dgtcFtrCSTRate");
            dgtcFtrCST = Register(new EntryDataGridAmountColumn(), "dgtcFtrCST");
            dgtcFtrNet = Register(new EntryDataGridAmountColumn(), "dgtcFtrNet");
            dgtcFtrExecutive = Register(new EntryDataGridTextColumn(), "dgtcFtrExecutive");
            dgtcFtrLineInfo = Register(new EntryDataGridTextColumn(), "dgtcFtrLineInfo");
            dgtcFtrNarration1 = Register(new EntryDataGridTextColumn(), "dgtcFtrNarration1");
            AddColumns(dgFooter, dgtcFtrProductAlias, dgtcFtrProduct, dgtcFtrImage, dgtcFtrCode, dgtcFtrDescription,
                dgtcFtrBalance, dgtcFtrGroup, dgtcFtrBrand, dgtcFtrCategory, dgtcFtrSubCategory, dgtcFtrColor,
                dgtcFtrSizeSet, dgtcFtrSalesAcc, dgtcFtrUnit, dgtcFtrCF, dgtcFtrInvQty, dgtcFtrReturnQty, dgtcFtrQty,
                dgtcFtrSWQ, dgtcFtrQtyInBase, dgtcFtrRate, dgtcFtrGross, dgtcFtrDiscRate, dgtcFtrDisc, dgtcFtrGMD,
                dgtcFtrAssVal, dgtcFtrVATRate, dgtcFtrVAT, dgtcFtrCSTRate, dgtcFtrCST, dgtcFtrNet, dgtcFtrExecutive,
                dgtcFtrLineInfo, dgtcFtrNarration1);
            Grid.SetRow(dgFooter, 1);
            bodyGrid.Children.Add(dgFooter);

            wpCustomRunBinding = Register(new WrapPanel(), "wpCustomRunBinding");
            starProductAlias = Register(new Label(), "starProductAlias");
            starColor = Register(new Label(), "starColor");
            starSizeSet = Register(new Label(), "starSizeSet");
            starRate = Register(new Label(), "starRate");
            starGross = Register(new Label(), "starGross");
            starDiscRate = Register(new Label(), "starDiscRate");
            starDisc = Register(new Label(), "starDisc");
            starGMD = Register(new Label(), "starGMD");
            starAssVal = Register(new Label(), "starAssVal");
            starVATRate = Register(new Label(), "starVATRate");
            starVAT = Register(new Label(), "starVAT");
            starCSTRate = Register(new Label(), "starCSTRate");
            starCST = Register(new Label(), "starCST");
            starNet = Register(new Label(), "starNet");
            starExecutive = Register(new Label(), "starExecutive");
            starLineInfo = Register(new Label(), "starLineInfo");
            starSalesAcc = Register(new Label(), "starSalesAcc");
            starNarration1 = Register(new Label(), "starNarration1");
            AddChildren(wpCustomRunBinding, starProductAlias, starColor, starSizeSet, starRate, starGross, starDiscRate,
                starDisc, starGMD, starAssVal, starVATRate, starVAT, starCSTRate, starCST, starNet, starExecutive,
                starLineInfo, starSalesAcc, starNarration1);
            Grid.SetRow(wpCustomRunBinding, 2);
            bodyGrid.Children.Add(wpCustomRunBinding);

            Grid.SetRow(svDataGrid, 2);
            mainGridPanel.Children.Add(svDataGrid);

            Content = mainGridPanel;
        }

        /// <summary>
        /// Sets the element's Name, then records the name in the scope created by
        /// InitializeComponent. Names must be unique, because RegisterName throws when a name is
        /// already in the scope.
        /// </summary>
        private T Register<T>(T item, string name) where T : class
        {
            // UI elements such as panels, labels and grids take this branch.
            FrameworkElement element = item as FrameworkElement;
            if (element != null)
            {
                element.Name = name;
            }
            else
            {
                // RowDefinition derives from FrameworkContentElement and is named here.
                // DataGridColumn matches neither type, so a column is registered but its Name is
                // not set.
                FrameworkContentElement contentElement = item as FrameworkContentElement;
                if (contentElement != null)
                {
                    contentElement.Name = name;
                }
            }
            // Runs for every item, whichever branch was taken, so lookups by name find columns as
            // well as elements.
            RegisterName(name, item);
            // Returning the same instance lets one expression create, name and assign each field.
            return item;
        }

        /// <summary>
        /// Appends children in argument order, which is their layout order in stack and wrap
        /// panels. Returning the panel lets a filled row be passed straight to another
        /// Children.Add. With no children, the empty panel is returned unchanged.
        /// </summary>
        private static TPanel AddChildren<TPanel>(TPanel panel, params UIElement[] children) where TPanel : Panel
        {
            // Children.Add throws for an element that already has a parent, so each element can be
            // passed here only once.
            foreach (UIElement child in children)
            {
                panel.Children.Add(child);
            }
            return panel;
        }

        /// <summary>
        /// Appends the columns in argument order, which sets their display order in the grid. It
        /// returns nothing, because the grid is added to its parent separately.
        /// </summary>
        private static void AddColumns(DataGrid grid, params DataGridColumn[] columns)
        {
            foreach (DataGridColumn column in columns)
            {
                grid.Columns.Add(column);
            }
        }

        #endregion
    }
}
