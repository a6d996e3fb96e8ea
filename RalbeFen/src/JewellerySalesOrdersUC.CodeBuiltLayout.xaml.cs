/*
 * Builds the whole visual tree of a sales-order entry screen in code and makes it the user
 * control's content. Everything is created in one pass by InitializeLayout. Each element is stored
 * in a field of the partial class, so event handlers and other members of the class can reach it
 * by name. Field-style entries go through AddField, which puts a label and an optional input into
 * a small stack panel and then appends that panel to a wrap panel. The line-entry grid and the
 * footer grid get column lists built in the same order. Content is assigned only after the whole
 * tree, including all handler subscriptions, has been built.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using TalleTor;
using TalleTor.Rules;
using GarlaRex.ControlFactory;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySalesOrdersUC.xaml
    /// </summary>
    public partial class JewellerySalesOrdersUC : UserControl, ITransaction
    {
        /// <summary>
        /// Builds the whole screen in code. Row 0 holds the buttons, row 1 the header and summary,
        /// and row 2 holds the scrolling line grid with its totals grid. Panels are filled in the
        /// order fields should appear, because the wrap panels lay children out in insertion order.
        /// </summary>
        private void InitializeLayout()
        {
            // The root grid's three row definitions are added before any child is placed. Their
            // indexes (0, 1, 2) come from the order of the Add calls below, and the Grid.SetRow
            // calls for headerGrid, svDataGrid and wpCustomRunBinding depend on those indexes.
            mainGridPanel = new CustomGrid();
            // hrd and brd are kept in fields, while the Auto row is not. A RowDefinition created
            // with no Height defaults to one star, so rows 1 and 2 split the height left over
            // after row 0 equally unless their Height is changed.
            hrd = new RowDefinition();
            brd = new RowDefinition();
            // Added first, so this Auto row is index 0 and sizes itself to the button strip. If
            // the Add calls were reordered, the header and data areas would land in different
            // rows.
            mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);

            // Voucher display and action buttons
            wpVoucherDisplay = new WrapPanel();
            // lblEmpty is the first child of the button strip, so it comes before every button. It
            // is a plain Label and no content is set on it here.
            lblEmpty = new Label();
            wpVoucherDisplay.Children.Add(lblEmpty);

            // Each button is created, subscribed to its Click handler and then appended. This
            // method sets no content or other properties on the buttons, only the Click wiring.
            btnPay = new CustomButton();
            btnPay.Click += new RoutedEventHandler(btnPay_Click);
            wpVoucherDisplay.Children.Add(btnPay);

            btnOldGold = new CustomButton();
            btnOldGold.Click += new RoutedEventHandler(btnOldGold_Click);
            wpVoucherDisplay.Children.Add(btnOldGold);

            btnLCI = new CustomButton();
            btnLCI.Click += new RoutedEventHandler(btnLCI_Click);
            wpVoucherDisplay.Children.Add(btnLCI);

            btnSearchPanel = new CustomButton();
            btnSearchPanel.Click += new RoutedEventHandler(btnSearchPanel_Click);
            wpVoucherDisplay.Children.Add(btnSearchPanel);

            // The two check boxes are appended after the four buttons and get no Checked,
            // Unchecked or Click handlers in this method.
            chbxInclusive = new CheckBox();
            wpVoucherDisplay.Children.Add(chbxInclusive);

            chbxEstimationBill = new CheckBox();
            wpVoucherDisplay.Children.Add(chbxEstimationBill);

            // No Grid.Row is set on this panel, so it defaults to row 0, the Auto row above
            // headerGrid.
            mainGridPanel.Children.Add(wpVoucherDisplay);

            // Header
            headerGrid = new CustomGrid();
            // Grid.Row is an attached property stored on headerGrid itself, so setting it before
            // headerGrid has a parent is fine. The root grid reads it once headerGrid is added as
            // a child further down.
            Grid.SetRow(headerGrid, 1);

            // The header nests as group box, then scroll viewer, then vertical wrap panel. This
            // chain is linked before any field is added, so every panel that AddField later
            // appends to wpHeader shows up inside the group box.
            gbSales = new CustomGroupBox();
            svheaderJewelleryTransaction = new CustomScrollViewer();
            wpHeader = new VerticalWrapPanel();
            svheaderJewelleryTransaction.Content = wpHeader;
            gbSales.Content = svheaderJewelleryTransaction;
            // gbSales is the first child of headerGrid. Neither it nor gbSummary, added later, is
            // given a Grid.Row or Grid.Column in this method.
            headerGrid.Children.Add(gbSales);

            spDate = new HorizontalStackPanel();
            lblDate = new CustomLabel();
            dpDate = new HeaderDatePicker();
            // This is the first AddField call on wpHeader, so the date entry leads the header. Its
            // picker is a HeaderDatePicker, while the due, reference-bill and delivery dates below
            // use TransDatePicker.
            AddField(wpHeader, spDate, lblDate, dpDate);

            spBranch = new HorizontalStackPanel();
            lblBranch = new CustomLabel();
            comboBranch = new CustomComboBox();
            // Preview events tunnel from the root toward the element with focus. These handlers on
            // the combo box therefore run before its inner editable parts receive the typed text
            // or key. The branch and party-alias combos get PreviewTextInput and PreviewKeyDown
            // only.
            comboBranch.PreviewTextInput += new TextCompositionEventHandler(comboBranch_PreviewTextInput);
            comboBranch.PreviewKeyDown += new KeyEventHandler(comboBranch_PreviewKeyDown);
            AddField(wpHeader, spBranch, lblBranch, comboBranch);

            spCurrency = new HorizontalStackPanel();
            lblCurrency = new CustomLabel();
            comboCurrency = new CustomComboBox();
            AddField(wpHeader, spCurrency, lblCurrency, comboCurrency);

            spExchangeRateType = new HorizontalStackPanel();
            lblExchangeRateType = new CustomLabel();
            comboExchangeRateType = new CustomComboBox();
            AddField(wpHeader, spExchangeRateType, lblExchangeRateType, comboExchangeRateType);

            spExchangeRate = new HorizontalStackPanel();
            lblExchangeRate = new CustomLabel();
            // The exchange rate uses a DecimalTextBox, the same type used later for round-off and
            // bill value, while most other header text fields are CustomTextBox.
            txtExchangeRate = new DecimalTextBox();
            AddField(wpHeader, spExchangeRate, lblExchangeRate, txtExchangeRate);

            spLocation = new HorizontalStackPanel();
            lblLocation = new CustomLabel();
            comboLocation = new CustomComboBox();
            AddField(wpHeader, spLocation, lblLocation, comboLocation);

            spStorageBin = new HorizontalStackPanel();
            lblStorageBin = new CustomLabel();
            comboStorageBin = new CustomComboBox();
            AddField(wpHeader, spStorageBin, lblStorageBin, comboStorageBin);

            spPartyAlias = new HorizontalStackPanel();
            lblPartyAlias = new CustomLabel();
            // Party alias and party both use CustomPartyComboBox. The other header combos are
            // CustomComboBox.
            comboPartyAlias = new CustomPartyComboBox();
            comboPartyAlias.PreviewTextInput += new TextCompositionEventHandler(comboPartyAlias_PreviewTextInput);
            comboPartyAlias.PreviewKeyDown += new KeyEventHandler(comboPartyAlias_PreviewKeyDown);
            AddField(wpHeader, spPartyAlias, lblPartyAlias, comboPartyAlias);

            spLCardNo = new HorizontalStackPanel();
            lblLCardNo = new CustomLabel();
            txtLCardNo = new CustomTextBox();
            AddField(wpHeader, spLCardNo, lblLCardNo, txtLCardNo);

            spParty = new HorizontalStackPanel();
            lblParty = new CustomLabel();
            comboParty = new CustomPartyComboBox();
            comboParty.PreviewTextInput += new TextCompositionEventHandler(comboParty_PreviewTextInput);
            comboParty.PreviewKeyDown += new KeyEventHandler(comboParty_PreviewKeyDown);
            // comboParty is subscribed to PreviewKeyUp as well as the two preview handlers the
            // branch combo gets. The contra-account and old-gold-account combos get the same three
            // subscriptions.
            comboParty.PreviewKeyUp += new KeyEventHandler(comboParty_PreviewKeyUp);
            AddField(wpHeader, spParty, lblParty, comboParty);

            spGroup = new HorizontalStackPanel();
            lblGroup = new CustomLabel();
            txtGroup = new CustomTextBox();
            AddField(wpHeader, spGroup, lblGroup, txtGroup);

            spDescription = new HorizontalStackPanel();
            lblDescription = new CustomLabel();
            txtDescription = new CustomTextBox();
            AddField(wpHeader, spDescription, lblDescription, txtDescription);

            spCreditLimit = new HorizontalStackPanel();
            lblCreditLimit = new CustomLabel();
            txtCreditLimit = new CustomTextBox();
            AddField(wpHeader, spCreditLimit, lblCreditLimit, txtCreditLimit);

            spCreditDays = new HorizontalStackPanel();
            lblCreditDays = new CustomLabel();
            txtCreditDays = new CustomTextBox();
            AddField(wpHeader, spCreditDays, lblCreditDays, txtCreditDays);

            spLeadDays = new HorizontalStackPanel();
            lblLeadDays = new CustomLabel();
            txtLeadDays = new CustomTextBox();
            AddField(wpHeader, spLeadDays, lblLeadDays, txtLeadDays);

            spPartyBalance = new HorizontalStackPanel();
            lblPartyBalance = new CustomLabel();
            txtPartyBalance = new CustomTextBox();
            AddField(wpHeader, spPartyBalance, lblPartyBalance, txtPartyBalance);

            spDueDate = new HorizontalStackPanel();
            lblDueDate = new CustomLabel();
            dpDueDate = new TransDatePicker();
            AddField(wpHeader, spDueDate, lblDueDate, dpDueDate);

            spContraAccount = new HorizontalStackPanel();
            lblContraAccount = new CustomLabel();
            comboContraAccount = new CustomComboBox();
            comboContraAccount.PreviewTextInput += new TextCompositionEventHandler(comboContraAccount_PreviewTextInput);
            comboContraAccount.PreviewKeyDown += new KeyEventHandler(comboContraAccount_PreviewKeyDown);
            // The third preview handler on the contra-account combo, matching the set wired on
            // comboParty.
            comboContraAccount.PreviewKeyUp += new KeyEventHandler(comboContraAccount_PreviewKeyUp);
            AddField(wpHeader, spContraAccount, lblContraAccount, comboContraAccount);

            spContraAccountBalance = new HorizontalStackPanel();
            lblContraAccountBalance = new CustomLabel();
            txtContraAccountBalance = new CustomTextBox();
            AddField(wpHeader, spContraAccountBalance, lblContraAccountBalance, txtContraAccountBalance);

            spLoyalityAccount = new HorizontalStackPanel();
            lblLoyalityAccount = new CustomLabel();
            comboLoyalityAccount = new CustomComboBox();
            // Unlike the contra and old-gold account combos around it, the loyalty account combo
            // gets no preview handlers here.
            AddField(wpHeader, spLoyalityAccount, lblLoyalityAccount, comboLoyalityAccount);

            spOldGoldAccount = new HorizontalStackPanel();
            lblOldGoldAccount = new CustomLabel();
            comboOldGoldAccount = new CustomComboBox();
            comboOldGoldAccount.PreviewTextInput += new TextCompositionEventHandler(comboOldGoldAccount_PreviewTextInput);
            comboOldGoldAccount.PreviewKeyDown += new KeyEventHandler(comboOldGoldAccount_PreviewKeyDown);
            comboOldGoldAccount.PreviewKeyUp += new KeyEventHandler(comboOldGoldAccount_PreviewKeyUp);
            AddField(wpHeader, spOldGoldAccount, lblOldGoldAccount, comboOldGoldAccount);

            spTaxClass = new HorizontalStackPanel();
            lblTaxClass = new CustomLabel();
            comboTaxClass = new CustomComboBox();
            AddField(wpHeader, spTaxClass, lblTaxClass, comboTaxClass);

            spPriceList = new HorizontalStackPanel();
            lblPriceList = new CustomLabel();
            comboPriceList = new CustomComboBox();
            AddField(wpHeader, spPriceList, lblPriceList, comboPriceList);

            spCopyVNo = new HorizontalStackPanel();
            lblCopyVNo = new CustomLabel();
            txtCopyVNo = new TextBoxInStakePanel();
            // AddField has already put the label and text box into spCopyVNo and appended
            // spCopyVNo to wpHeader. The button is added afterwards, so the stack panel's order is
            // label, text box, button.
            AddField(wpHeader, spCopyVNo, lblCopyVNo, txtCopyVNo);
            btnCopyFill = new CustomButton();
            btnCopyFill.Click += new RoutedEventHandler(btnCopyFill_Click);
            // The stack panel is already in the wrap panel when the button is added. A panel shows
            // children added at any time, so attaching it last still displays it.
            spCopyVNo.Children.Add(btnCopyFill);

            spMobileNo = new HorizontalStackPanel();
            lblMobileNo = new CustomLabel();
            txtMobileNo = new CustomTextBox();
            AddField(wpHeader, spMobileNo, lblMobileNo, txtMobileNo);

            spCustomer = new HorizontalStackPanel();
            lblCustomer = new CustomLabel();
            txtCustomer = new CustomTextBox();
            AddField(wpHeader, spCustomer, lblCustomer, txtCustomer);

            spAddress1 = new HorizontalStackPanel();
            lblAddress1 = new CustomLabel();
            txtAddress1 = new CustomTextBox();
            AddField(wpHeader, spAddress1, lblAddress1, txtAddress1);

            spAddress2 = new HorizontalStackPanel();
            lblAddress2 = new CustomLabel();
            txtAddress2 = new CustomTextBox();
            AddField(wpHeader, spAddress2, lblAddress2, txtAddress2);

            spAddress3 = new HorizontalStackPanel();
            lblAddress3 = new CustomLabel();
            txtAddress3 = new CustomTextBox();
            AddField(wpHeader, spAddress3, lblAddress3, txtAddress3);

            spEmail = new HorizontalStackPanel();
            lblEmail = new CustomLabel();
            txtEmail = new CustomTextBox();
            AddField(wpHeader, spEmail, lblEmail, txtEmail);

            spVoucherType = new HorizontalStackPanel();
            lblVoucherType = new CustomLabel();
            comboVoucherType = new CustomComboBox();
            AddField(wpHeader, spVoucherType, lblVoucherType, comboVoucherType);

            spAgent = new HorizontalStackPanel();
            lblAgent = new CustomLabel();
            comboAgent = new CustomComboBox();
            AddField(wpHeader, spAgent, lblAgent, comboAgent);

            spTransporter = new HorizontalStackPanel();
            lblTransporter = new CustomLabel();
            comboTransporter = new CustomComboBox();
            AddField(wpHeader, spTransporter, lblTransporter, comboTransporter);

            spExecutive = new HorizontalStackPanel();
            lblExecutive = new CustomLabel();
            comboExecutive = new CustomComboBox();
            AddField(wpHeader, spExecutive, lblExecutive, comboExecutive);

            spCostCentre = new HorizontalStackPanel();
            lblCostCentre = new CustomLabel();
            comboCostCentre = new CustomComboBox();
            AddField(wpHeader, spCostCentre, lblCostCentre, comboCostCentre);

            spDivision = new HorizontalStackPanel();
            lblDivision = new CustomLabel();
            comboDivision = new CustomComboBox();
            AddField(wpHeader, spDivision, lblDivision, comboDivision);

            spRefBillNo = new HorizontalStackPanel();
            lblRefBillNo = new CustomLabel();
            txtRefBillNo = new CustomTextBox();
            AddField(wpHeader, spRefBillNo, lblRefBillNo, txtRefBillNo);

            spRefBillDate = new HorizontalStackPanel();
            lblRefBillDate = new CustomLabel();
            dpRefBillDate = new TransDatePicker();
            AddField(wpHeader, spRefBillDate, lblRefBillDate, dpRefBillDate);

            spDeliveryDate = new HorizontalStackPanel();
            lblDeliveryDate = new CustomLabel();
            dpDeliveryDate = new TransDatePicker();
            AddField(wpHeader, spDeliveryDate, lblDeliveryDate, dpDeliveryDate);

            spBroker = new HorizontalStackPanel();
            lblBroker = new CustomLabel();
            txtBroker = new CustomTextBox();
            AddField(wpHeader, spBroker, lblBroker, txtBroker);

            spWaybill = new HorizontalStackPanel();
            lblWaybill = new CustomLabel();
            txtWaybill = new CustomTextBox();
            AddField(wpHeader, spWaybill, lblWaybill, txtWaybill);

            spVehicle = new HorizontalStackPanel();
            lblVehicle = new CustomLabel();
            txtVehicle = new CustomTextBox();
            AddField(wpHeader, spVehicle, lblVehicle, txtVehicle);

            spDriver = new HorizontalStackPanel();
            lblDriver = new CustomLabel();
            txtDriver = new CustomTextBox();
            AddField(wpHeader, spDriver, lblDriver, txtDriver);

            spRemarks = new HorizontalStackPanel();
            lblRemarks = new CustomLabel();
            txtRemarks = new CustomTextBox();
            AddField(wpHeader, spRemarks, lblRemarks, txtRemarks);

            spPay = new HorizontalStackPanel();
            lblPay = new CustomLabel();
            // Passing null as the control makes AddField add only the label. The five label-only
            // entries here share names with the buttons and check boxes in row 0, but they are
            // separate label elements placed at the end of the header wrap panel.
            AddField(wpHeader, spPay, lblPay, null);

            spOldGold = new HorizontalStackPanel();
            lblOldGold = new CustomLabel();
            AddField(wpHeader, spOldGold, lblOldGold, null);

            spLCI = new HorizontalStackPanel();
            lblLCI = new CustomLabel();
            AddField(wpHeader, spLCI, lblLCI, null);

            spInclusive = new HorizontalStackPanel();
            lblInclusive = new CustomLabel();
            AddField(wpHeader, spInclusive, lblInclusive, null);

            spEstimationBill = new HorizontalStackPanel();
            lblEstimationBill = new CustomLabel();
            AddField(wpHeader, spEstimationBill, lblEstimationBill, null);

            // Summary
            gbSummary = new CustomGroupBox();
            // The summary uses a HorizontalWrapPanel, while the header above uses a
            // VerticalWrapPanel, inside the same group box and scroll viewer nesting.
            svSummarySalesTransaction = new CustomScrollViewer();
            wpSummary = new HorizontalWrapPanel();
            svSummarySalesTransaction.Content = wpSummary;
            gbSummary.Content = svSummarySalesTransaction;
            // gbSummary is the second child of headerGrid, added after gbSales, and, like gbSales,
            // gets no row or column setting here.
            headerGrid.Children.Add(gbSummary);

            spSerialNo = new HorizontalStackPanel();
            lblSerialNo = new CustomLabel();
            txtSerialNo = new CustomTextBox();
            // AddHandler is called without the handledEventsToo argument, so txtSerialNo_KeyDown
            // runs only for bubbling KeyDown events that no element nearer the source has already
            // marked Handled. This differs from the Preview subscriptions on the header combos,
            // which run on the way down.
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtSerialNo_KeyDown));
            AddField(wpSummary, spSerialNo, lblSerialNo, txtSerialNo);

            spOR = new HorizontalStackPanel();
            lblor = new CustomLabel();
            // lblor is a label-only entry (null control). Its stack panel sits between the
            // serial-number entry and the product entry in the summary wrap panel.
            AddField(wpSummary, spOR, lblor, null);

            spWSProduct = new HorizontalStackPanel();
            lblWSProduct = new CustomLabel();
            comboWSProduct = new CustomAdvComboBox();
            // Same AddHandler form as the serial-number box. Because KeyDown bubbles, a key
            // handled by a part inside the CustomAdvComboBox does not reach
            // comboWSProduct_KeyDown.
            comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSProduct_KeyDown));
            AddField(wpSummary, spWSProduct, lblWSProduct, comboWSProduct);

            spAdd = new HorizontalStackPanel();
            lblAdd = new CustomLabel();
            btnAdd = new CustomButton();
            btnAdd.Click += new RoutedEventHandler(btnAdd_Click);
            // btnAdd is passed to AddField as the control, so unlike the row 0 buttons it sits
            // beside its own label inside a stack panel in the summary.
            AddField(wpSummary, spAdd, lblAdd, btnAdd);

            spRoundoffType = new HorizontalStackPanel();
            lblRoundoffType = new CustomLabel();
            comboRoundoffType = new CustomComboBox();
            AddField(wpSummary, spRoundoffType, lblRoundoffType, comboRoundoffType);

            spRoundoff = new HorizontalStackPanel();
            lblRoundoff = new CustomLabel();
            txtRoundoff = new DecimalTextBox();
            AddField(wpSummary, spRoundoff, lblRoundoff, txtRoundoff);

            spBillValue = new HorizontalStackPanel();
            lblBillValue = new CustomLabel();
            txtBillValue = new DecimalTextBox();
            AddField(wpSummary, spBillValue, lblBillValue, txtBillValue);

            // headerGrid is attached only after both of its group boxes are filled. Its row comes
            // from the earlier Grid.SetRow call, not from being the second child.
            mainGridPanel.Children.Add(headerGrid);

            // Body
            svDataGrid = new CustomScrollViewer();
            // The scroll viewer, not bodyGrid, is placed in row 2. The line grid and its totals
            // therefore scroll together inside that row.
            Grid.SetRow(svDataGrid, 2);
            // bodyGrid holds both data grids. Neither dgBody nor dgFooter is given a row or column
            // in this method.
            bodyGrid = new CustomGrid();
            svDataGrid.Content = bodyGrid;

            // dgBody is the first child of bodyGrid. Its columns are appended one by one, and
            // their left-to-right order follows the order of the Add calls unless a DisplayIndex
            // is set.
            dgBody = new EntryDataGrid();
            bodyGrid.Children.Add(dgBody);

            // Product, image, sales account, unit, delivery date, stone details and DA use
            // template columns. Color, size, rack and executive use combo box columns. Values
            // shown but not typed use the read-only text, quantity or amount variants.
            dgtmpProduct = new EntryDataGridTemplateColumn();
            dgBody.Columns.Add(dgtmpProduct);
            dgtcImage = new EntryDataGridTemplateColumn();
            dgBody.Columns.Add(dgtcImage);
            dgtcCode = new EntryDataGridReadOnlyTextColumn();
            dgBody.Columns.Add(dgtcCode);
            dgtcDescription = new EntryDataGridReadOnlyTextColumn();
            dgBody.Columns.Add(dgtcDescription);
            dgtcHSN = new EntryDataGridReadOnlyTextColumn();
            dgBody.Columns.Add(dgtcHSN);
            dgtcBalance = new EntryDataGridReadOnlyQtyColumn();
            dgBody.Columns.Add(dgtcBalance);
            dgtcGroup = new EntryDataGridReadOnlyTextColumn();
            dgBody.Columns.Add(dgtcGroup);
            dgComboColor = new EntryDataGridComboBoxColumn();
            dgBody.Columns.Add(dgComboColor);
            dgComboSize = new EntryDataGridComboBoxColumn();
            dgBody.Columns.Add(dgComboSize);
            dgComboRack = new EntryDataGridComboBoxColumn();
            dgBody.Columns.Add(dgComboRack);
            dgSalesAcc = new EntryDataGridTemplateColumn();
            dgBody.Columns.Add(dgSalesAcc);
            dgUnit = new EntryDataGridTemplateColumn();
            dgBody.Columns.Add(dgUnit);
            dgtcCF = new EntryDataGridReadOnlyQtyColumn();
            dgBody.Columns.Add(dgtcCF);
            dgtcDeliveryDate = new EntryDataGridTemplateColumn();
            dgBody.Columns.Add(dgtcDeliveryDate);
            // Qty and Weight are editable quantity columns. The base quantity and gross weight
            // around them are read-only.
            dgtcQty = new EntryDataGridQtyColumn();
            dgBody.Columns.Add(dgtcQty);
            dgtcQtyInBase = new EntryDataGridReadOnlyQtyColumn();
            dgBody.Columns.Add(dgtcQtyInBase);
            dgtcWeight = new EntryDataGridQtyColumn();
            dgBody.Columns.Add(dgtcWeight);
            dgtcGrossWeight = new EntryDataGridReadOnlyQtyColumn();
            dgBody.Columns.Add(dgtcGrossWeight);
            dgtcGold = new EntryDataGridAmountColumn();
            dgBody.Columns.Add(dgtcGold);
            dgtcGoldAmount = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcGoldAmount);
            // Wastage percentage and, further down, discount rate are the only two columns of the
            // dependency-percentage type.
            dgtcWastagePercentage = new EntryDataGridDependencyPercentageColumn();
            dgBody.Columns.Add(dgtcWastagePercentage);
            dgtcWastageGrams = new EntryDataGridQtyColumn();
            dgBody.Columns.Add(dgtcWastageGrams);
            dgtcWastageAmount = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcWastageAmount);
            dgtcTotalWastageAmount = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcTotalWastageAmount);
            dgtcMakingCharges = new EntryDataGridAmountColumn();
            dgBody.Columns.Add(dgtcMakingCharges);
            dgtcStoneDetails = new EntryDataGridTemplateColumn();
            dgBody.Columns.Add(dgtcStoneDetails);
            dgtcStoneCarat = new EntryDataGridQtyColumn();
            dgBody.Columns.Add(dgtcStoneCarat);
            dgtcStoneCF = new EntryDataGridReadOnlyQtyColumn();
            dgBody.Columns.Add(dgtcStoneCF);
            dgtcStoneWeight = new EntryDataGridQtyColumn();
            dgBody.Columns.Add(dgtcStoneWeight);
            dgtcStoneCharges = new EntryDataGridAmountColumn();
            dgBody.Columns.Add(dgtcStoneCharges);
            dgtcTotalProductWeight = new EntryDataGridReadOnlyQtyColumn();
            dgBody.Columns.Add(dgtcTotalProductWeight);
            dgtcTotalWeight = new EntryDataGridReadOnlyQtyColumn();
            dgBody.Columns.Add(dgtcTotalWeight);
            dgtcTotalAmount = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcTotalAmount);
            dgtcDiscRate = new EntryDataGridDependencyPercentageColumn();
            dgBody.Columns.Add(dgtcDiscRate);
            dgtcDisc = new EntryDataGridAmountColumn();
            dgBody.Columns.Add(dgtcDisc);
            dgtcDiscInCC = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcDiscInCC);
            // Every tax rate and tax amount column, from ST through EdCess, and the net columns
            // are read-only amount columns, so none of them takes typed input in the grid.
            dgtcSTRate = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcSTRate);
            dgtcST = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcST);
            dgtcVATRate = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcVATRate);
            dgtcVAT = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcVAT);
            dgtcVATInCC = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcVATInCC);
            dgtcCSTRate = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcCSTRate);
            dgtcCST = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcCST);
            dgtcEdCessRate = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcEdCessRate);
            dgtcEdCess = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcEdCess);
            dgtcNet = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcNet);
            dgtcNetInCC = new EntryDataGridReadOnlyAmountColumn();
            dgBody.Columns.Add(dgtcNetInCC);
            dgComboExecutive = new EntryDataGridComboBoxColumn();
            dgBody.Columns.Add(dgComboExecutive);
            dgtcLineInfo = new EntryDataGridTextColumn();
            dgBody.Columns.Add(dgtcLineInfo);
            dgtcNarration1 = new EntryDataGridTextColumn();
            dgBody.Columns.Add(dgtcNarration1);
            dgtcNarration5 = new EntryDataGridTextColumn();
            dgBody.Columns.Add(dgtcNarration5);
            dgtmpDA = new EntryDataGridTemplateColumn();
            // dgtmpDA is the last column added, making 52 columns in dgBody.
            dgBody.Columns.Add(dgtmpDA);

            // Footer totals
            dgFooter = new EntryFooterDataGrid();
            // dgFooter is added to bodyGrid after dgBody, as its second child.
            bodyGrid.Children.Add(dgFooter);

            // The footer gets 52 columns in the same order, so the footer column at each position
            // carries the same name stem as the body column at that position. dgtcFtrStoneCharge
            // pairs with dgtcStoneCharges. A column added to or removed from one list would break
            // this pairing by position unless the other list changes too.
            dgtcFtrProduct = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrProduct);
            dgtcFtrImage = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrImage);
            dgtcFtrCode = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrCode);
            dgtcFtrDescription = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrDescription);
            dgtcFtrHSN = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrHSN);
            dgtcFtrBalance = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrBalance);
            dgtcFtrGroup = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrGroup);
            dgtcFtrColor = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrColor);
            dgtcFtrSize = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrSize);
            dgtcFtrRack = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrRack);
            dgtcFtrSalesAcc = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrSalesAcc);
            dgtcFtrUnit = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrUnit);
            dgtcFtrCF = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrCF);
            dgtcFtrDeliveryDate = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrDeliveryDate);
            // Footer types are chosen per column and do not copy the body types: quantity columns
            // for quantity totals, and text columns for product, code, combo and template
            // positions.
            dgtcFtrQty = new EntryDataGridQtyColumn();
            dgFooter.Columns.Add(dgtcFtrQty);
            dgtcFtrQtyInBase = new EntryDataGridQtyColumn();
            dgFooter.Columns.Add(dgtcFtrQtyInBase);
            dgtcFtrWeight = new EntryDataGridQtyColumn();
            dgFooter.Columns.Add(dgtcFtrWeight);
            dgtcFtrGrossWeight = new EntryDataGridQtyColumn();
            dgFooter.Columns.Add(dgtcFtrGrossWeight);
            dgtcFtrGold = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrGold);
            dgtcFtrGoldAmount = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrGoldAmount);
            // Footer wastage percentage and wastage grams use amount columns, although their body
            // counterparts are a dependency-percentage column and a quantity column.
            dgtcFtrWastagePercentage = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrWastagePercentage);
            dgtcFtrWastageGrams = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrWastageGrams);
            dgtcFtrWastageAmount = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrWastageAmount);
            dgtcFtrTotalWastageAmount = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrTotalWastageAmount);
            dgtcFtrMakingCharges = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrMakingCharges);
            dgtcFtrStoneDetails = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrStoneDetails);
            dgtcFtrStoneCarat = new EntryDataGridQtyColumn();
            dgFooter.Columns.Add(dgtcFtrStoneCarat);
            dgtcFtrStoneCF = new EntryDataGridQtyColumn();
            dgFooter.Columns.Add(dgtcFtrStoneCF);
            dgtcFtrStoneWeight = new EntryDataGridQtyColumn();
            dgFooter.Columns.Add(dgtcFtrStoneWeight);
            dgtcFtrStoneCharge = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrStoneCharge);
            dgtcFtrTotalProductWeight = new EntryDataGridQtyColumn();
            dgFooter.Columns.Add(dgtcFtrTotalProductWeight);
            dgtcFtrTotalWeight = new EntryDataGridQtyColumn();
            dgFooter.Columns.Add(dgtcFtrTotalWeight);
            dgtcFtrTotalAmount = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrTotalAmount);
            // Five footer positions use the rate type: discount, ST, VAT, CST and EdCess rates.
            // Their body counterparts are a dependency-percentage column for discount and
            // read-only amount columns for the taxes.
            dgtcFtrDiscRate = new EntryDataGridRateColumn();
            dgFooter.Columns.Add(dgtcFtrDiscRate);
            dgtcFtrDisc = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrDisc);
            dgtcFtrDiscInCC = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrDiscInCC);
            dgtcFtrSTRate = new EntryDataGridRateColumn();
            dgFooter.Columns.Add(dgtcFtrSTRate);
            dgtcFtrST = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrST);
            dgtcFtrVATRate = new EntryDataGridRateColumn();
            dgFooter.Columns.Add(dgtcFtrVATRate);
            dgtcFtrVAT = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrVAT);
            dgtcFtrVATInCC = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrVATInCC);
            dgtcFtrCSTRate = new EntryDataGridRateColumn();
            dgFooter.Columns.Add(dgtcFtrCSTRate);
            dgtcFtrCST = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrCST);
            dgtcFtrEdCessRate = new EntryDataGridRateColumn();
            dgFooter.Columns.Add(dgtcFtrEdCessRate);
            dgtcFtrEdCess = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrEdCess);
            dgtcFtrNet = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrNet);
            dgtcFtrNetInCC = new EntryDataGridAmountColumn();
            dgFooter.Columns.Add(dgtcFtrNetInCC);
            dgtcFtrExecutive = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrExecutive);
            dgtcFtrLineInfo = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrLineInfo);
            dgtcFtrNarration1 = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrNarration1);
            dgtcFtrNarration5 = new EntryDataGridTextColumn();
            dgFooter.Columns.Add(dgtcFtrNarration5);
            dgtcFtrDA = new EntryDataGridTextColumn();
            // dgtcFtrDA is appended last, matching dgtmpDA as the final body column.
            dgFooter.Columns.Add(dgtcFtrDA);

            // The data area is attached after the header, but its position comes from Grid.Row 2,
            // not from the order of attachment.
            mainGridPanel.Children.Add(svDataGrid);

            // Required-field markers
            wpCustomRunBinding = new WrapPanel();
            // Twelve star labels are created with no content in this method. Ten of them share
            // names with body columns (delivery date, sales account, VAT rate, VAT, net, color,
            // size, line info, narration 1 and 5), and two share names with the location and
            // storage bin header combos.
            starDeliveryDate = new Label();
            wpCustomRunBinding.Children.Add(starDeliveryDate);
            starSalesAcc = new Label();
            wpCustomRunBinding.Children.Add(starSalesAcc);
            starVATRate = new Label();
            wpCustomRunBinding.Children.Add(starVATRate);
            starVAT = new Label();
            wpCustomRunBinding.Children.Add(starVAT);
            starNet = new Label();
            wpCustomRunBinding.Children.Add(starNet);
            starColor = new Label();
            wpCustomRunBinding.Children.Add(starColor);
            starSize = new Label();
            wpCustomRunBinding.Children.Add(starSize);
            starLocation = new Label();
            wpCustomRunBinding.Children.Add(starLocation);
            starLineInfo = new Label();
            wpCustomRunBinding.Children.Add(starLineInfo);
            starStorageBin = new Label();
            wpCustomRunBinding.Children.Add(starStorageBin);
            starNarration1 = new Label();
            wpCustomRunBinding.Children.Add(starNarration1);
            starNarration5 = new Label();
            wpCustomRunBinding.Children.Add(starNarration5);
            // This panel is added last, so among the row 1 children it is drawn on top.
            Grid.SetRow(wpCustomRunBinding, 1);
            // wpCustomRunBinding is the fourth and last child of the root grid. It shares row 1
            // with headerGrid.
            mainGridPanel.Children.Add(wpCustomRunBinding);

            // Content is assigned only once the whole tree exists. Each call to InitializeLayout
            // creates a new set of elements and replaces whatever Content held before.
            Content = mainGridPanel;
        }

        /// <summary>
        /// Adds label and then control to stackPanel, and appends stackPanel to parent only after
        /// it is filled. A null control gives a label-only entry, as used for the pay, old gold,
        /// LCI, inclusive, estimation bill and "or" labels. Entries appear in parent in the order
        /// of the calls. A WPF element can have only one visual parent, so passing a stack panel or
        /// label that is already attached elsewhere makes the Children.Add call throw. Every call
        /// in InitializeLayout passes newly created elements.
        /// </summary>
        private static void AddField(Panel parent, Panel stackPanel, UIElement label, UIElement control)
        {
            stackPanel.Children.Add(label);
            // Only the control may be null. A null label or stackPanel is not checked here, and
            // the Children.Add calls below use them directly.
            if (control != null)
                stackPanel.Children.Add(control);
            parent.Children.Add(stackPanel);
        }
    }
}
