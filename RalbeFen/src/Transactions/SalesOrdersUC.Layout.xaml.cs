/*
 * Builds the sales order entry screen in code: a three-row main grid holds a strip of voucher
 * buttons and check boxes, a two-column header (fields on the left, summary on the right) and a
 * scrolling body. The body stacks the line-item grid, a footer grid and a row of plain labels.
 * InitializeComponent creates each control, stores it in a field and hooks its events to handlers
 * in the class's other partial files. The helpers below insert children and columns, and attach
 * one shared key handler while returning the same control, so creating and wiring a control fits
 * in one assignment.
 */
using GarlaRex.ControlFactory;
using TalleTor.Rules;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen.Transactions
{
    public partial class SalesOrdersUC : UserControl, ITransaction
    {
        #region Layout Elements

        /// <summary>
        /// Row 0 of mainGridPanel holds the voucher strip, row 1 headerGrid and row 2 the scroll
        /// viewer around bodyGrid.
        /// </summary>
        CustomGrid mainGridPanel, headerGrid, bodyGrid;
        /// <summary>
        /// Both are default star rows, so header and body split the height left after the
        /// auto-sized strip equally unless their heights are changed.
        /// </summary>
        RowDefinition hrd, brd;
        WrapPanel wpVoucherDisplay, wpCustomRunBinding;
        Label lblEmpty;
        CustomButton btnPay, btnDocumentAttchment, btnGSF, btnBrowse, btnCopyFill, btnDateFill, btnAdd;
        CheckBox chbxInclusive, chbxImport, chbxCRS, chbxRB;
        CustomGroupBox gbSales, gbSummary;
        CustomScrollViewer svheaderSalesTransaction, svSummarySalesTransaction, svDataGrid;
        VerticalWrapPanel wpHeader;
        HorizontalWrapPanel wpSummary;

        /// <summary>
        /// Each panel is one label-plus-control row made by AddField, so the row can be handled as
        /// a single element.
        /// </summary>
        HorizontalStackPanel spDate, spBranch, spCurrency, spExchangeRateType, spExchangeRate, spLocation, spStorageBin, spReserveBin,
            spPartyAlias, spParty, spGroup, spDescription, spCreditLimit, spCreditDays, spLeadDays, spPartyBalance, spDueDate,
            spContraAccount, spContraAccountBalance, spTaxClass, spPriceList, spDiscStructure, spVoucherType, spAgent, spTransporter,
            spExecutive, spCostCentre, spDivision, spCopyVNo, spRefBillNo, spRefBillDate, spDeliveryDate, spBroker, spWaybill,
            spVehicle, spDriver, spRemarks, spPay, spInclusive, spDocumentAttchment, spImport, spCRS, spRB,
            spSerialNo, spOR, spWSProduct, spAdd, spRoundoffType, spRoundoff, spBillValue;

        CustomLabel lblDate, lblBranch, lblCurrency, lblExchangeRateType, lblExchangeRate, lblLocation, lblStorageBin, lblReserveBin,
            lblPartyAlias, lblParty, lblGroup, lblDescription, lblCreditLimit, lblCreditDays, lblLeadDays, lblPartyBalance, lblDueDate,
            lblContraAccount, lblContraAccountBalance, lblTaxClass, lblPriceList, lblDiscStructure, lblVoucherType, lblAgent, lblTransporter,
            lblExecutive, lblCostCentre, lblDivision, lblCopyVNo, lblRefBillNo, lblRefBillDate, lblDeliveryDate, lblBroker, lblWaybill,
            lblVehicle, lblDriver, lblRemarks, lblPay, lblInclusive, lblDocumentAttchment, lblImport, lblCRS, lblRB,
            lblSerialNo, lblor, lblWSProduct, lblAdd, lblRoundoffType, lblRoundoff, lblBillValue;

        HeaderDatePicker dpDate;
        TransDatePicker dpDueDate, dpRefBillDate, dpDeliveryDate;

        CustomComboBox comboBranch, comboCurrency, comboExchangeRateType, comboLocation, comboStorageBin, comboReserveBin,
            comboContraAccount, comboTaxClass, comboPriceList, comboDiscStructure, comboVoucherType, comboAgent, comboTransporter,
            comboExecutive, comboCostCentre, comboDivision, comboRoundoffType;
        CustomPartyComboBox comboPartyAlias, comboParty;
        CustomAdvComboBox comboWSProduct;

        CustomTextBox txtGroup, txtDescription, txtCreditLimit, txtCreditDays, txtLeadDays, txtPartyBalance, txtContraAccountBalance,
            txtRefBillNo, txtBroker, txtWaybill, txtVehicle, txtDriver, txtRemarks, txtSerialNo;
        DecimalTextBox txtExchangeRate, txtRoundoff, txtBillValue;
        TextBoxInStakePanel txtCopyVNo;

        EntryDataGrid dgBody;
        EntryFooterDataGrid dgFooter;

        EntryDataGridTemplateColumn dgtmpProductAlias, dgtmpProduct, dgtcImage, dgSalesAcc, dgUnit, dgtcDeliveryDate;
        EntryDataGridReadOnlyTextColumn dgtcCode, dgtcDescription, dgtcHSN, dgtcGroup, dgtcBrand, dgtcCategory, dgtcSubCategory;
        EntryDataGridReadOnlyQtyColumn dgtcBalance, dgtcResQty, dgtcCF, dgtcQtyInBase;
        EntryDataGridReadOnlyAmountColumn dgtcWeight, dgtcTotalWeight, dgtcGross, dgtcGrossInCC, dgtcDiscInCC, dgtcGrossMinusDisc,
            dgtcAssVal, dgtcSTRate, dgtcST, dgtcEdCessRate, dgtcEdCess, dgtcSHEdCessRate, dgtcSHEdCess, dgtcVAT, dgtcVATInCC,
            dgtcCST, dgtcCessRate, dgtcCess, dgtcNet, dgtcNetInCC;
        EntryDataGridComboBoxColumn dgComboColor, dgComboSize, dgComboExecutive;
        EntryDataGridQtyColumn dgtcQty;
        EntryDataGridRateColumn dgtcMRP, dgtcRate;
        EntryDataGridDependencyPercentageColumn dgtcDiscRate;
        EntryDataGridAmountColumn dgtcDisc;
        EntryDataGridReadOnlyRateColumn dgtcVATRate, dgtcCSTRate;
        EntryDataGridTextColumn dgtcNarration4, dgtcLineInfo, dgtcNarration1, dgtcNarration5;

        /// <summary>
        /// Footer columns pair by position with the body columns, because both lists are added in
        /// the same field order.
        /// </summary>
        EntryDataGridTextColumn dgtcFtrProductAlias, dgtcFtrProduct, dgtcFtrImage, dgtcFtrCode, dgtcFtrDescription, dgtcFtrHSN,
            dgtcFtrBalance, dgtcFtrResQty, dgtcFtrGroup, dgtcFtrBrand, dgtcFtrCategory, dgtcFtrSubCategory, dgtcFtrColor, dgtcFtrSize,
            dgtcFtrSalesAcc, dgtcFtrUnit, dgtcFtrCF, dgtcFtrDeliveryDate, dgtcFtrNarration4, dgtcFtrMRP, dgtcFtrRate, dgtcFtrDiscRate,
            dgtcFtrGMD, dgtcFtrAssVal, dgtcFtrVATRate, dgtcFtrCSTRate, dgtcFtrExecutive, dgtcFtrLineInfo, dgtcFtrNarration1, dgtcFtrNarration5;
        EntryDataGridAmountColumn dgtcFtrWeight, dgtcFtrQty, dgtcFtrQtyInBase, dgtcFtrTotalWeight, dgtcFtrGross, dgtcFtrGrossInCC,
            dgtcFtrDisc, dgtcFtrDiscInCC, dgtcFtrST, dgtcFtrEdCess, dgtcFtrSHEdCess, dgtcFtrVAT, dgtcFtrVATInCC, dgtcFtrCST,
            dgtcFtrCess, dgtcFtrNet, dgtcFtrNetInCC;
        EntryDataGridRateColumn dgtcFtrSTRate, dgtcFtrEdCessRate, dgtcFtrSHEdCessRate, dgtcFtrCessRate;

        /// <summary>
        /// These labels sit in the last row of bodyGrid, below the footer grid.
        /// </summary>
        Label starProductAlias, starColor, starSize, starDeliveryDate, starSalesAcc, starNarration4, starMRP, starRate, starGross,
            starDiscRate, starDisc, starGMD, starAssVal, starVATRate, starVAT, starNet, starLocation, starExecutive, starLineInfo,
            starStorageBin, starNarration1, starNarration5;

        #endregion

        #region Layout

        /// <summary>
        /// Because every handler named here is resolved at compile time, renaming one in another
        /// partial file breaks this method. comboPartyAlias and the summary controls skip
        /// HandleKeyDown. txtSerialNo and comboWSProduct get their own key-down handlers instead.
        /// </summary>
        void InitializeComponent()
        {
            mainGridPanel = new CustomGrid();
            mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGridPanel.RowDefinitions.Add(hrd = new RowDefinition());
            mainGridPanel.RowDefinitions.Add(brd = new RowDefinition());
            Content = mainGridPanel;

            #region Voucher Display

            wpVoucherDisplay = new WrapPanel();
            AddChildren(wpVoucherDisplay,
                lblEmpty = new Label(),
                btnPay = new CustomButton(),
                chbxInclusive = new CheckBox(),
                btnDocumentAttchment = new CustomButton(),
                chbxImport = new CheckBox(),
                btnGSF = new CustomButton(),
                btnBrowse = new CustomButton(),
                chbxCRS = new CheckBox(),
                chbxRB = new CheckBox());
            btnPay.Click += btnPay_Click;
            btnDocumentAttchment.Click += btnDocumentAttchment_Click;
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF.Click += btnGSF_Click;
            btnBrowse.Click += btnBrowse_Click;
            chbxCRS.Checked += chbxCRS_Checked;
            chbxCRS.Unchecked += chbxCRS_Unchecked;
            chbxRB.Checked += chbxRB_Checked;
            chbxRB.Unchecked += chbxRB_Unchecked;
            mainGridPanel.Children.Add(wpVoucherDisplay);

            #endregion

            #region Header

            headerGrid = new CustomGrid();
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetRow(headerGrid, 1);
            mainGridPanel.Children.Add(headerGrid);

            gbSales = new CustomGroupBox();
            svheaderSalesTransaction = new CustomScrollViewer();
            wpHeader = new VerticalWrapPanel();
            svheaderSalesTransaction.Content = wpHeader;
            gbSales.Content = svheaderSalesTransaction;
            headerGrid.Children.Add(gbSales);

            spDate = AddField(wpHeader, lblDate = new CustomLabel(), dpDate = HandlePreviewKeyUp(new HeaderDatePicker()));

            spBranch = AddField(wpHeader, lblBranch = new CustomLabel(), comboBranch = HandleKeyDown(new CustomComboBox()));
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;

            spCurrency = AddField(wpHeader, lblCurrency = new CustomLabel(), comboCurrency = HandleKeyDown(new CustomComboBox()));
            spExchangeRateType = AddField(wpHeader, lblExchangeRateType = new CustomLabel(), comboExchangeRateType = HandleKeyDown(new CustomComboBox()));
            spExchangeRate = AddField(wpHeader, lblExchangeRate = new CustomLabel(), txtExchangeRate = HandleKeyDown(new DecimalTextBox()));
            spLocation = AddField(wpHeader, lblLocation = new CustomLabel(), comboLocation = HandleKeyDown(new CustomComboBox()));
            spStorageBin = AddField(wpHeader, lblStorageBin = new CustomLabel(), comboStorageBin = HandleKeyDown(new CustomComboBox()));
            spReserveBin = AddField(wpHeader, lblReserveBin = new CustomLabel(), comboReserveBin = HandleKeyDown(new CustomComboBox()));

            spPartyAlias = AddField(wpHeader, lblPartyAlias = new CustomLabel(), comboPartyAlias = new CustomPartyComboBox());
            comboPartyAlias.PreviewTextInput += comboPartyAlias_PreviewTextInput;
            comboPartyAlias.PreviewKeyDown += comboPartyAlias_PreviewKeyDown;

            spParty = AddField(wpHeader, lblParty = new CustomLabel(), comboParty = HandleKeyDown(new CustomPartyComboBox()));
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;

            spGroup = AddField(wpHeader, lblGroup = new CustomLabel(), txtGroup = HandleKeyDown(new CustomTextBox()));
            spDescription = AddField(wpHeader, lblDescription = new CustomLabel(), txtDescription = HandleKeyDown(new CustomTextBox()));
            spCreditLimit = AddField(wpHeader, lblCreditLimit = new CustomLabel(), txtCreditLimit = HandleKeyDown(new CustomTextBox()));
            spCreditDays = AddField(wpHeader, lblCreditDays = new CustomLabel(), txtCreditDays = HandleKeyDown(new CustomTextBox()));
            spLeadDays = AddField(wpHeader, lblLeadDays = new CustomLabel(), txtLeadDays = HandleKeyDown(new CustomTextBox()));
            spPartyBalance = AddField(wpHeader, lblPartyBalance = new CustomLabel(), txtPartyBalance = HandleKeyDown(new CustomTextBox()));
            spDueDate = AddField(wpHeader, lblDueDate = new CustomLabel(), dpDueDate = HandlePreviewKeyUp(new TransDatePicker()));

            spContraAccount = AddField(wpHeader, lblContraAccount = new CustomLabel(), comboContraAccount = HandleKeyDown(new CustomComboBox()));
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            comboContraAccount.PreviewKeyUp += comboContraAccount_PreviewKeyUp;

            spContraAccountBalance = AddField(wpHeader, lblContraAccountBalance = new CustomLabel(), txtContraAccountBalance = HandleKeyDown(new CustomTextBox()));
            spTaxClass = AddField(wpHeader, lblTaxClass = new CustomLabel(), comboTaxClass = HandleKeyDown(new CustomComboBox()));
            spPriceList = AddField(wpHeader, lblPriceList = new CustomLabel(), comboPriceList = HandleKeyDown(new CustomComboBox()));
            spDiscStructure = AddField(wpHeader, lblDiscStructure = new CustomLabel(), comboDiscStructure = HandleKeyDown(new CustomComboBox()));
            spVoucherType = AddField(wpHeader, lblVoucherType = new CustomLabel(), comboVoucherType = HandleKeyDown(new CustomComboBox()));
            spAgent = AddField(wpHeader, lblAgent = new CustomLabel(), comboAgent = HandleKeyDown(new CustomComboBox()));
            spTransporter = AddField(wpHeader, lblTransporter = new CustomLabel(), comboTransporter = HandleKeyDown(new CustomComboBox()));
            spExecutive = AddField(wpHeader, lblExecutive = new CustomLabel(), comboExecutive = HandleKeyDown(new CustomComboBox()));
            spCostCentre = AddField(wpHeader, lblCostCentre = new CustomLabel(), comboCostCentre = HandleKeyDown(new CustomComboBox()));
            spDivision = AddField(wpHeader, lblDivision = new CustomLabel(), comboDivision = HandleKeyDown(new CustomComboBox()));

            spCopyVNo = AddField(wpHeader, lblCopyVNo = new CustomLabel(), txtCopyVNo = HandleKeyDown(new TextBoxInStakePanel()), btnCopyFill = new CustomButton());
            btnCopyFill.Click += btnCopyFill_Click;

            spRefBillNo = AddField(wpHeader, lblRefBillNo = new CustomLabel(), txtRefBillNo = HandleKeyDown(new CustomTextBox()));
            spRefBillDate = AddField(wpHeader, lblRefBillDate = new CustomLabel(), dpRefBillDate = HandlePreviewKeyUp(new TransDatePicker()));

            spDeliveryDate = AddField(wpHeader, lblDeliveryDate = new CustomLabel(), dpDeliveryDate = HandlePreviewKeyUp(new TransDatePicker()), btnDateFill = new CustomButton());
            btnDateFill.Click += btnDateFill_Click;

            spBroker = AddField(wpHeader, lblBroker = new CustomLabel(), txtBroker = HandleKeyDown(new CustomTextBox()));
            spWaybill = AddField(wpHeader, lblWaybill = new CustomLabel(), txtWaybill = HandleKeyDown(new CustomTextBox()));
            spVehicle = AddField(wpHeader, lblVehicle = new CustomLabel(), txtVehicle = HandleKeyDown(new CustomTextBox()));
            spDriver = AddField(wpHeader, lblDriver = new CustomLabel(), txtDriver = HandleKeyDown(new CustomTextBox()));
            spRemarks = AddField(wpHeader, lblRemarks = new CustomLabel(), txtRemarks = HandleKeyDown(new CustomTextBox()));

            spPay = AddField(wpHeader, lblPay = new CustomLabel());
            spInclusive = AddField(wpHeader, lblInclusive = new CustomLabel());
            spDocumentAttchment = AddField(wpHeader, lblDocumentAttchment = new CustomLabel());
            spImport = AddField(wpHeader, lblImport = new CustomLabel());
            spCRS = AddField(wpHeader, lblCRS = new CustomLabel());
            spRB = AddField(wpHeader, lblRB = new CustomLabel());

            #endregion

            #region Summary

            gbSummary = new CustomGroupBox();
            svSummarySalesTransaction = new CustomScrollViewer();
            wpSummary = new HorizontalWrapPanel();
            svSummarySalesTransaction.Content = wpSummary;
            gbSummary.Content = svSummarySalesTransaction;
            Grid.SetColumn(gbSummary, 1);
            headerGrid.Children.Add(gbSummary);

            spSerialNo = AddField(wpSummary, lblSerialNo = new CustomLabel(), txtSerialNo = new CustomTextBox());
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));

            spOR = AddField(wpSummary, lblor = new CustomLabel());

            spWSProduct = AddField(wpSummary, lblWSProduct = new CustomLabel(), comboWSProduct = new CustomAdvComboBox());
            comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSProduct_KeyDown));

            spAdd = AddField(wpSummary, lblAdd = new CustomLabel(), btnAdd = new CustomButton());
            btnAdd.Click += btnAdd_Click;

            spRoundoffType = AddField(wpSummary, lblRoundoffType = new CustomLabel(), comboRoundoffType = new CustomComboBox());
            spRoundoff = AddField(wpSummary, lblRoundoff = new CustomLabel(), txtRoundoff = new DecimalTextBox());
            spBillValue = AddField(wpSummary, lblBillValue = new CustomLabel(), txtBillValue = new DecimalTextBox());

            #endregion

            #region Body

            svDataGrid = new CustomScrollViewer();
            Grid.SetRow(svDataGrid, 2);
            mainGridPanel.Children.Add(svDataGrid);

            bodyGrid = new CustomGrid();
            bodyGrid.RowDefinitions.Add(new RowDefinition());
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            svDataGrid.Content = bodyGrid;

            dgBody = new EntryDataGrid();
            AddColumns(dgBody,
                dgtmpProductAlias = new EntryDataGridTemplateColumn(),
                dgtmpProduct = new EntryDataGridTemplateColumn(),
                dgtcImage = new EntryDataGridTemplateColumn(),
                dgtcCode = new EntryDataGridReadOnlyTextColumn(),
                dgtcDescription = new EntryDataGridReadOnlyTextColumn(),
                dgtcHSN = new EntryDataGridReadOnlyTextColumn(),
                dgtcBalance = new EntryDataGridReadOnlyQtyColumn(),
                dgtcResQty = new EntryDataGridReadOnlyQtyColumn(),
                dgtcGroup = new EntryDataGridReadOnlyTextColumn(),
                dgtcWeight = new EntryDataGridReadOnlyAmountColumn(),
                dgtcBrand = new EntryDataGridReadOnlyTextColumn(),
                dgtcCategory = new EntryDataGridReadOnlyTextColumn(),
                dgtcSubCategory = new EntryDataGridReadOnlyTextColumn(),
                dgComboColor = new EntryDataGridComboBoxColumn(),
                dgComboSize = new EntryDataGridComboBoxColumn(),
                dgSalesAcc = new EntryDataGridTemplateColumn(),
                dgUnit = new EntryDataGridTemplateColumn(),
                dgtcCF = new EntryDataGridReadOnlyQtyColumn(),
                dgtcDeliveryDate = new EntryDataGridTemplateColumn(),
                dgtcQty = new EntryDataGridQtyColumn(),
                dgtcQtyInBase = new EntryDataGridReadOnlyQtyColumn(),
                dgtcNarration4 = new EntryDataGridTextColumn(),
                dgtcTotalWeight = new EntryDataGridReadOnlyAmountColumn(),
                dgtcMRP = new EntryDataGridRateColumn(),
                dgtcRate = new EntryDataGridRateColumn(),
                dgtcGross = new EntryDataGridReadOnlyAmountColumn(),
                dgtcGrossInCC = new EntryDataGridReadOnlyAmountColumn(),
                dgtcDiscRate = new EntryDataGridDependencyPercentageColumn(),
                dgtcDisc = new EntryDataGridAmountColumn(),
                dgtcDiscInCC = new EntryDataGridReadOnlyAmountColumn(),
                dgtcGrossMinusDisc = new EntryDataGridReadOnlyAmountColumn(),
                dgtcAssVal = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSTRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcST = new EntryDataGridReadOnlyAmountColumn(),
                dgtcEdCessRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcEdCess = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSHEdCessRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSHEdCess = new EntryDataGridReadOnlyAmountColumn(),
                dgtcVATRate = new EntryDataGridReadOnlyRateColumn(),
                dgtcVAT = new EntryDataGridReadOnlyAmountColumn(),
                dgtcVATInCC = new EntryDataGridReadOnlyAmountColumn(),
                dgtcCSTRate = new EntryDataGridReadOnlyRateColumn(),
                dgtcCST = new EntryDataGridReadOnlyAmountColumn(),
                dgtcCessRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcCess = new EntryDataGridReadOnlyAmountColumn(),
                dgtcNet = new EntryDataGridReadOnlyAmountColumn(),
                dgtcNetInCC = new EntryDataGridReadOnlyAmountColumn(),
                dgComboExecutive = new EntryDataGridComboBoxColumn(),
                dgtcLineInfo = new EntryDataGridTextColumn(),
                dgtcNarration1 = new EntryDataGridTextColumn(),
                dgtcNarration5 = new EntryDataGridTextColumn());
            bodyGrid.Children.Add(dgBody);

            dgFooter = new EntryFooterDataGrid();
            AddColumns(dgFooter,
                dgtcFtrProductAlias = new EntryDataGridTextColumn(),
                dgtcFtrProduct = new EntryDataGridTextColumn(),
                dgtcFtrImage = new EntryDataGridTextColumn(),
                dgtcFtrCode = new EntryDataGridTextColumn(),
                dgtcFtrDescription = new EntryDataGridTextColumn(),
                dgtcFtrHSN = new EntryDataGridTextColumn(),
                dgtcFtrBalance = new EntryDataGridTextColumn(),
                dgtcFtrResQty = new EntryDataGridTextColumn(),
                dgtcFtrGroup = new EntryDataGridTextColumn(),
                dgtcFtrWeight = new EntryDataGridAmountColumn(),
                dgtcFtrBrand = new EntryDataGridTextColumn(),
                dgtcFtrCategory = new EntryDataGridTextColumn(),
                dgtcFtrSubCategory = new EntryDataGridTextColumn(),
                dgtcFtrColor = new EntryDataGridTextColumn(),
                dgtcFtrSize = new EntryDataGridTextColumn(),
                dgtcFtrSalesAcc = new EntryDataGridTextColumn(),
                dgtcFtrUnit = new EntryDataGridTextColumn(),
                dgtcFtrCF = new EntryDataGridTextColumn(),
                dgtcFtrDeliveryDate = new EntryDataGridTextColumn(),
                dgtcFtrQty = new EntryDataGridAmountColumn(),
                dgtcFtrQtyInBase = new EntryDataGridAmountColumn(),
                dgtcFtrNarration4 = new EntryDataGridTextColumn(),
                dgtcFtrTotalWeight = new EntryDataGridAmountColumn(),
                dgtcFtrMRP = new EntryDataGridTextColumn(),
                dgtcFtrRate = new EntryDataGridTextColumn(),
                dgtcFtrGross = new EntryDataGridAmountColumn(),
                dgtcFtrGrossInCC = new EntryDataGridAmountColumn(),
                dgtcFtrDiscRate = new EntryDataGridTextColumn(),
                dgtcFtrDisc = new EntryDataGridAmountColumn(),
                dgtcFtrDiscInCC = new EntryDataGridAmountColumn(),
                dgtcFtrGMD = new EntryDataGridTextColumn(),
                dgtcFtrAssVal = new EntryDataGridTextColumn(),
                dgtcFtrSTRate = new EntryDataGridRateColumn(),
                dgtcFtrST = new EntryDataGridAmountColumn(),
                dgtcFtrEdCessRate = new EntryDataGridRateColumn(),
                dgtcFtrEdCess = new EntryDataGridAmountColumn(),
                dgtcFtrSHEdCessRate = new EntryDataGridRateColumn(),
                dgtcFtrSHEdCess = new EntryDataGridAmountColumn(),
                dgtcFtrVATRate = new EntryDataGridTextColumn(),
                dgtcFtrVAT = new EntryDataGridAmountColumn(),
                dgtcFtrVATInCC = new EntryDataGridAmountColumn(),
                dgtcFtrCSTRate = new EntryDataGridTextColumn(),
                dgtcFtrCST = new EntryDataGridAmountColumn(),
                dgtcFtrCessRate = new EntryDataGridRateColumn(),
                dgtcFtrCess = new EntryDataGridAmountColumn(),
                dgtcFtrNet = new EntryDataGridAmountColumn(),
                dgtcFtrNetInCC = new EntryDataGridAmountColumn(),
                dgtcFtrExecutive = new EntryDataGridTextColumn(),
                dgtcFtrLineInfo = new EntryDataGridTextColumn(),
                dgtcFtrNarration1 = new EntryDataGridTextColumn(),
                dgtcFtrNarration5 = new EntryDataGridTextColumn());
            Grid.SetRow(dgFooter, 1);
            bodyGrid.Children.Add(dgFooter);

            wpCustomRunBinding = new WrapPanel();
            AddChildren(wpCustomRunBinding,
                starProductAlias = new Label(),
                starColor = new Label(),
                starSize = new Label(),
                starDeliveryDate = new Label(),
                starSalesAcc = new Label(),
                starNarration4 = new Label(),
                starMRP = new Label(),
                starRate = new Label(),
                starGross = new Label(),
                starDiscRate = new Label(),
                starDisc = new Label(),
                starGMD = new Label(),
                starAssVal = new Label(),
                starVATRate = new Label(),
                starVAT = new Label(),
                starNet = new Label(),
                starLocation = new Label(),
                starExecutive = new Label(),
                starLineInfo = new Label(),
                starStorageBin = new Label(),
                starNarration1 = new Label(),
                starNarration5 = new Label());
            Grid.SetRow(wpCustomRunBinding, 2);
            bodyGrid.Children.Add(wpCustomRunBinding);

            #endregion
        }

        /// <summary>
        /// A call with only a label, as for spPay, yields a panel holding just that label.
        /// </summary>
        HorizontalStackPanel AddField(Panel parent, params UIElement[] children)
        {
            HorizontalStackPanel field = new HorizontalStackPanel();
            AddChildren(field, children);
            parent.Children.Add(field);
            return field;
        }

        /// <summary>
        /// Children are appended in argument order, which is their display order. An empty argument
        /// list adds nothing.
        /// </summary>
        void AddChildren(Panel parent, params UIElement[] children)
        {
            foreach (UIElement child in children)
                parent.Children.Add(child);
        }

        /// <summary>
        /// Column order in the grid follows argument order, so inserting a body column needs a
        /// matching footer column at the same position.
        /// </summary>
        void AddColumns(DataGrid grid, params DataGridColumn[] columns)
        {
            foreach (DataGridColumn column in columns)
                grid.Columns.Add(column);
        }

        /// <summary>
        /// dpDate_KeyDown is attached to the bubbling key-down routed event, so it never runs if an
        /// inner part of the control marks the key handled first.
        /// </summary>
        T HandleKeyDown<T>(T element) where T : UIElement
        {
            // The returned element is the one passed in, letting the call sit inside a field
            // assignment.
            element.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            return element;
        }

        /// <summary>
        /// The same handler is attached to the tunnelling preview key-up event. It therefore
        /// receives key-up events, which reach it before the date picker's inner parts see them.
        /// </summary>
        T HandlePreviewKeyUp<T>(T element) where T : UIElement
        {
            element.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            return element;
        }

        #endregion
    }
}
