/*
 * Builds the conference hall check-out screen entirely in code. The top strip holds a Card check
 * box and a Charges / Deductions button. A two-column header holds the entry fields and the
 * summary totals, and a scrolling tab below holds the detail data grid. Every control is a field
 * created by its initializer, so all of them exist before the constructor calls
 * InitializeComponent, which places them and attaches a few input handlers. AddEntry and AddColumn
 * append in call order, so the order of calls fixes the order on screen; after layout the
 * constructor reads the grid's table from bodyGrid.Tag and takes a sync id.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using BrivaVio;
using FensaLia;
using TalleTor;
using TalleTor.Rules;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen
{
    public partial class ConferenceHallCheckOutUC : UserControl, ITransaction
    {
        #region Variable Declaration

        /// <summary>
        /// Not created here: the constructor takes it from bodyGrid.Tag, so it is whatever
        /// DataTable that tag holds, or null when the tag is empty.
        /// </summary>
        DataTable dtGridMain;
        /// <summary>
        /// Only strSyncId is set in the shown code, once per instance in the constructor; the other
        /// two ids start as null.
        /// </summary>
        string strSyncId, strSalesSyncId, strCompleteReceiptSyncId;
        /// <summary>
        /// Bool fields without an initializer already start as false, so the explicit false on
        /// blnMatrixEnabled and blnBranchTransferEnabled gives the same starting value as the rest.
        /// </summary>
        bool Result, blnMatrixEnabled = false, blnAlert, blnNew, blnFormLoaded, blnBranchTransferEnabled = false;
    /// <summary>
    /// These start as empty strings rather than null, so calling string members on them before
    /// assignment does not throw, unlike strGSTN, strAccount and strState on the next line, which
    /// start as null.
    /// </summary>
    string strSTRate = "", strRCIVoucherNo = "", strGrace = "", strCheckInTime = "";
        string strGSTN, strAccount, strState;
        bool blnRetail, blnSTone, blnWholesale, soTax = false, blnSGSTNo = false, blnSCESSInvoiceCount = false, blnHCESSInvoiceCount = false, blnS1TCS = false, blnHTCS = false;
        string strComputerName;
        int intDynamicCtrlsIndex = 0;
        bool CheckOutUC = false;
        private bool blnGSTComponentRemoveSelection;
        private bool blnGSTComponentGeneralSelection;
        private bool blnChkOutDateGotFocus;
        private bool blnDatagridSalesTransactionFilled;
        /// <summary>
        /// These decimals, and the summary totals declared next, all start at 0 until assigned.
        /// </summary>
        decimal decAmtBeforeRoundoff, decRoundOff;
        decimal decSummaryRoomRent, decSummaryDisc, decSummaryST, decSummaryLuxuryTax, decSummaryFinalDisc, decSummaryAmountBeforeServices, decSummaryCharges, decSummaryDeductions, decSummaryTotalAmount,
            decSummaryAdvancePaid, decSummaryLastDisc, decSummaryAmountDue, decSummaryCash, decSummaryCard, decSummaryPayment, decSummaryBalance, decSummaryRefund;
        /// <summary>
        /// Both start at DateTime.MinValue until assigned, so any comparison made before assignment
        /// sees the earliest possible date.
        /// </summary>
        DateTime gdtmCheckInDateTime, gdtmIntermediateDateTime;
        #endregion

        #region Controls

        /// <summary>
        /// Field initializers run before the constructor body, so every control below already
        /// exists when InitializeComponent arranges it, and each instance stays the same for the
        /// life of this control.
        /// </summary>
        CustomGrid mainGridPanel = new CustomGrid();
        /// <summary>
        /// hrd and brd are kept as fields for the second and third rows of mainGridPanel; the first
        /// row is created inline in InitializeComponent and has no field.
        /// </summary>
        RowDefinition hrd = new RowDefinition();
        RowDefinition brd = new RowDefinition();
        /// <summary>
        /// Holds lblEmpty, chbxCard and btnChargesDeductions in that order and sits in row 0 of
        /// mainGridPanel.
        /// </summary>
        WrapPanel wpVoucherDisplay = new WrapPanel();
        Label lblEmpty = new Label();
        CheckBox chbxCard = new CheckBox();
        CustomButton btnChargesDeductions = new CustomButton();
        CustomGrid headerGrid = new CustomGrid();

        /// <summary>
        /// From here to lblChargesDeductions the fields make up the left half of the header; each
        /// stack panel, label and input triple becomes one row through AddEntry.
        /// </summary>
        CustomGroupBox gbSales = new CustomGroupBox();
        CustomScrollViewer svHeader = new CustomScrollViewer();
        VerticalWrapPanel wpHeader = new VerticalWrapPanel();
        HorizontalStackPanel spDate = new HorizontalStackPanel();
        CustomLabel lblDate = new CustomLabel();
        TransDatePicker dpDate = new TransDatePicker();
        HorizontalStackPanel spBranch = new HorizontalStackPanel();
        CustomLabel lblBranch = new CustomLabel();
        CustomComboBox comboBranch = new CustomComboBox();
        HorizontalStackPanel spExecutive = new HorizontalStackPanel();
        CustomLabel lblExecutive = new CustomLabel();
        CustomComboBox comboExecutive = new CustomComboBox();
        HorizontalStackPanel spRoom = new HorizontalStackPanel();
        CustomLabel lblRoom = new CustomLabel();
        CustomComboBox comboRoom = new CustomComboBox();
        HorizontalStackPanel spRCIVoucherNo = new HorizontalStackPanel();
        CustomLabel lblRCIVoucherNo = new CustomLabel();
        CustomComboBox comboRCIVoucherNo = new CustomComboBox();
        HorizontalStackPanel spCheckOutDate = new HorizontalStackPanel();
        CustomLabel lblCheckOutDate = new CustomLabel();
        TransDatePicker dpCheckOutDate = new TransDatePicker();
        HorizontalStackPanel spCheckOutTime = new HorizontalStackPanel();
        CustomLabel lblCheckOutTime = new CustomLabel();
        CustomTextBox txtCheckOutTime = new CustomTextBox();
        HorizontalStackPanel spMobile = new HorizontalStackPanel();
        CustomLabel lblMobile = new CustomLabel();
        CustomTextBox txtMobile = new CustomTextBox();
        HorizontalStackPanel spName = new HorizontalStackPanel();
        CustomLabel lblName = new CustomLabel();
        CustomTextBox txtName = new CustomTextBox();
        HorizontalStackPanel spLastName = new HorizontalStackPanel();
        CustomLabel lblLastName = new CustomLabel();
        CustomTextBox txtLastName = new CustomTextBox();
        HorizontalStackPanel spNameForPrinting = new HorizontalStackPanel();
        CustomLabel lblNameForPrinting = new CustomLabel();
        CustomTextBox txtNameForPrinting = new CustomTextBox();
        HorizontalStackPanel spAge = new HorizontalStackPanel();
        CustomLabel lblAge = new CustomLabel();
        IntTextBox txtAge = new IntTextBox();
        HorizontalStackPanel spGender = new HorizontalStackPanel();
        CustomLabel lblGender = new CustomLabel();
        CustomComboBox comboGender = new CustomComboBox();
        HorizontalStackPanel spIncomeAccount = new HorizontalStackPanel();
        CustomLabel lblIncomeAccount = new CustomLabel();
        CustomComboBox comboIncomeAccount = new CustomComboBox();
        HorizontalStackPanel spAddress1 = new HorizontalStackPanel();
        CustomLabel lblAddress1 = new CustomLabel();
        CustomTextBox txtAddress1 = new CustomTextBox();
        HorizontalStackPanel spAddress2 = new HorizontalStackPanel();
        CustomLabel lblAddress2 = new CustomLabel();
        CustomTextBox txtAddress2 = new CustomTextBox();
        HorizontalStackPanel spCity = new HorizontalStackPanel();
        CustomLabel lblCity = new CustomLabel();
        CustomTextBox txtCity = new CustomTextBox();
        HorizontalStackPanel spPin = new HorizontalStackPanel();
        CustomLabel lblPin = new CustomLabel();
        CustomTextBox txtPin = new CustomTextBox();
        HorizontalStackPanel spPhone = new HorizontalStackPanel();
        CustomLabel lblPhone = new CustomLabel();
        CustomTextBox txtPhone = new CustomTextBox();
        HorizontalStackPanel spEmail = new HorizontalStackPanel();
        CustomLabel lblEmail = new CustomLabel();
        CustomTextBox txtEmail = new CustomTextBox();
        HorizontalStackPanel spRemarks = new HorizontalStackPanel();
        CustomLabel lblRemarks = new CustomLabel();
        CustomTextBox txtRemarks = new CustomTextBox();
        HorizontalStackPanel spChargesDeductions = new HorizontalStackPanel();
        /// <summary>
        /// This label has no input control beside it; its row is added with a null input and shows
        /// only the caption.
        /// </summary>
        CustomLabel lblChargesDeductions = new CustomLabel();

        /// <summary>
        /// From here to txtRefund the fields make up the right half of the header, titled Summary,
        /// built with the same AddEntry rows.
        /// </summary>
        CustomGroupBox gbSummary = new CustomGroupBox();
        CustomScrollViewer svSummarySalesTransaction = new CustomScrollViewer();
        VerticalWrapPanel wpSummary = new VerticalWrapPanel();
        HorizontalStackPanel spRoomRent = new HorizontalStackPanel();
        CustomLabel lblRoomRent = new CustomLabel();
        DecimalTextBox txtRoomRent = new DecimalTextBox();
        HorizontalStackPanel spDisc = new HorizontalStackPanel();
        CustomLabel lblDisc = new CustomLabel();
        DecimalTextBox txtDisc = new DecimalTextBox();
        HorizontalStackPanel spST = new HorizontalStackPanel();
        CustomLabel lblST = new CustomLabel();
        DecimalTextBox txtST = new DecimalTextBox();
        HorizontalStackPanel spLuxuryTax = new HorizontalStackPanel();
        CustomLabel lblLuxuryTax = new CustomLabel();
        DecimalTextBox txtLuxuryTax = new DecimalTextBox();
        HorizontalStackPanel spFinalDisc = new HorizontalStackPanel();
        CustomLabel lblFinalDisc = new CustomLabel();
        DecimalTextBox txtFinalDisc = new DecimalTextBox();
        HorizontalStackPanel spAmountBeforeServices = new HorizontalStackPanel();
        CustomLabel lblAmountBeforeServices = new CustomLabel();
        DecimalTextBox txtAmountBeforeServices = new DecimalTextBox();
        HorizontalStackPanel spAmtBeforeRoundoff = new HorizontalStackPanel();
        CustomLabel lblAmtBeforeRoundoff = new CustomLabel();
        DecimalTextBox txtAmtBeforeRoundoff = new DecimalTextBox();
        HorizontalStackPanel spRoundoffType = new HorizontalStackPanel();
        CustomLabel lblRoundoffType = new CustomLabel();
        CustomComboBox comboRoundoffType = new CustomComboBox();
        HorizontalStackPanel spRoundoff = new HorizontalStackPanel();
        CustomLabel lblRoundoff = new CustomLabel();
        DecimalTextBox txtRoundoff = new DecimalTextBox();
        HorizontalStackPanel spCharges = new HorizontalStackPanel();
        CustomLabel lblCharges = new CustomLabel();
        DecimalTextBox txtCharges = new DecimalTextBox();
        HorizontalStackPanel spDeductions = new HorizontalStackPanel();
        CustomLabel lblDeductions = new CustomLabel();
        DecimalTextBox txtDeductions = new DecimalTextBox();
        HorizontalStackPanel spTotalAmount = new HorizontalStackPanel();
        CustomLabel lblTotalAmount = new CustomLabel();
        DecimalTextBox txtTotalAmount = new DecimalTextBox();
        HorizontalStackPanel spAdvancePaid = new HorizontalStackPanel();
        CustomLabel lblAdvancePaid = new CustomLabel();
        DecimalTextBox txtAdvancePaid = new DecimalTextBox();
        HorizontalStackPanel spLastDisc = new HorizontalStackPanel();
        CustomLabel lblLastDisc = new CustomLabel();
        DecimalTextBox txtLastDisc = new DecimalTextBox();
        HorizontalStackPanel spAmountDue = new HorizontalStackPanel();
        CustomLabel lblAmountDue = new CustomLabel();
        DecimalTextBox txtAmountDue = new DecimalTextBox();
        HorizontalStackPanel spCustomerAccount = new HorizontalStackPanel();
        CustomLabel lblCustomerAccount = new CustomLabel();
        CustomComboBox comboCustomerAccount = new CustomComboBox();
        HorizontalStackPanel spCashAccount = new HorizontalStackPanel();
        CustomLabel lblCashAccount = new CustomLabel();
        CustomComboBox comboCashAccount = new CustomComboBox();
        HorizontalStackPanel spCardAccount = new HorizontalStackPanel();
        CustomLabel lblCardAccount = new CustomLabel();
        CustomComboBox comboCardAccount = new CustomComboBox();
        HorizontalStackPanel spCardNo = new HorizontalStackPanel();
        CustomLabel lblCardNo = new CustomLabel();
        CustomTextBox txtCardNo = new CustomTextBox();
        HorizontalStackPanel spCash = new HorizontalStackPanel();
        CustomLabel lblCash = new CustomLabel();
        DecimalTextBox txtCash = new DecimalTextBox();
        HorizontalStackPanel spCard = new HorizontalStackPanel();
        CustomLabel lblCard = new CustomLabel();
        DecimalTextBox txtCard = new DecimalTextBox();
        HorizontalStackPanel spPayment = new HorizontalStackPanel();
        CustomLabel lblPayment = new CustomLabel();
        DecimalTextBox txtPayment = new DecimalTextBox();
        HorizontalStackPanel spBalance = new HorizontalStackPanel();
        CustomLabel lblBalance = new CustomLabel();
        DecimalTextBox txtBalance = new DecimalTextBox();
        HorizontalStackPanel spRefund = new HorizontalStackPanel();
        CustomLabel lblRefund = new CustomLabel();
        DecimalTextBox txtRefund = new DecimalTextBox();

        /// <summary>
        /// Placed in row 2, the star-height row, so the detail grid area gets whatever height the
        /// strip and the header leave over.
        /// </summary>
        CustomScrollViewer svDataGrid = new CustomScrollViewer();
        CustomGrid bodyGrid = new CustomGrid();
        CustomTabControl propertiesTabControl = new CustomTabControl();
        CustomTabItem Detailed = new CustomTabItem();
        EntryDataGrid dgBody = new EntryDataGrid();
        /// <summary>
        /// Two columns are both captioned Select, a check box column and a template column, and
        /// they are added as the first and second grid columns in that order.
        /// </summary>
        DataGridCheckBoxColumn dgtcSelect = new DataGridCheckBoxColumn();
        EntryDataGridTemplateColumn dgtcSelect1 = new EntryDataGridTemplateColumn();
        EntryDataGridReadOnlyTextColumn dgtcRoom = new EntryDataGridReadOnlyTextColumn();
        EntryDataGridReadOnlyTextColumn dgtcRoomType = new EntryDataGridReadOnlyTextColumn();
        EntryDataGridReadOnlyTextColumn dgtcName = new EntryDataGridReadOnlyTextColumn();
        EntryDataGridReadOnlyTextColumn dgtcMobile = new EntryDataGridReadOnlyTextColumn();
        EntryDataGridReadOnlyTextColumn dgtcCheckInDate = new EntryDataGridReadOnlyTextColumn();
        EntryDataGridReadOnlyTextColumn dgtcCheckInTime = new EntryDataGridReadOnlyTextColumn();
        DataGridTemplateColumn dgtcIntermediateDate = new DataGridTemplateColumn();
        EntryDataGridReadOnlyTextColumn dgtcIntermediateTime = new EntryDataGridReadOnlyTextColumn();
        EntryDataGridIntColumn dgtcGrace = new EntryDataGridIntColumn();
        EntryDataGridReadOnlyQtyColumn dgtcNoOfDays = new EntryDataGridReadOnlyQtyColumn();
        EntryDataGridReadOnlyAmountColumn dgtcRate = new EntryDataGridReadOnlyAmountColumn();
        EntryDataGridAmountColumn dgtcQty = new EntryDataGridAmountColumn();
        EntryDataGridReadOnlyAmountColumn dgtcRoomRentPerDay = new EntryDataGridReadOnlyAmountColumn();
        EntryDataGridReadOnlyAmountColumn dgtcRoomRent = new EntryDataGridReadOnlyAmountColumn();
        EntryDataGridAmountColumn dgtcDiscPerDay = new EntryDataGridAmountColumn();
        EntryDataGridReadOnlyAmountColumn dgtcDisc = new EntryDataGridReadOnlyAmountColumn();
        EntryDataGridReadOnlyRateColumn dgtcSTRate = new EntryDataGridReadOnlyRateColumn();
        EntryDataGridReadOnlyAmountColumn dgtcSTPerDay = new EntryDataGridReadOnlyAmountColumn();
        EntryDataGridReadOnlyAmountColumn dgtcST = new EntryDataGridReadOnlyAmountColumn();
        EntryDataGridReadOnlyRateColumn dgtcLuxuryTaxRate = new EntryDataGridReadOnlyRateColumn();
        EntryDataGridReadOnlyAmountColumn dgtcLuxuryTaxPerDay = new EntryDataGridReadOnlyAmountColumn();
        EntryDataGridReadOnlyAmountColumn dgtcLuxuryTax = new EntryDataGridReadOnlyAmountColumn();
        EntryDataGridRateColumn dgtcFinalDiscRate = new EntryDataGridRateColumn();
        EntryDataGridAmountColumn dgtcFinalDiscPerDay = new EntryDataGridAmountColumn();
        EntryDataGridReadOnlyAmountColumn dgtcFinalDisc = new EntryDataGridReadOnlyAmountColumn();
        EntryDataGridReadOnlyAmountColumn dgtcTotalAmountPerDay = new EntryDataGridReadOnlyAmountColumn();
        EntryDataGridReadOnlyAmountColumn dgtcTotalAmount = new EntryDataGridReadOnlyAmountColumn();
        EntryDataGridReadOnlyTextColumn dgtcStatus = new EntryDataGridReadOnlyTextColumn();

        #endregion

        #region Constructor

        /// <summary>
        /// Layout must come first: bodyGrid only becomes part of the visual tree inside
        /// InitializeComponent, and its Tag is read afterwards.
        /// </summary>
        public ConferenceHallCheckOutUC()
        {
            InitializeComponent();

            // The cast gives null when the tag is null and throws InvalidCastException when the
            // tag holds any other type.
            dtGridMain = (DataTable)bodyGrid.Tag;
            // Each new instance takes its own sync id at construction.
            strSyncId = CommonMethods.SyncId();
        }

        #endregion

        #region Layout

        /// <summary>
        /// Builds the tree top to bottom and must run only once, because WPF refuses to add an
        /// element that already has a parent and the handlers would be attached twice.
        /// mainGridPanel gets three rows: two Auto rows sized to their content and one star row.
        /// For example, at 600 pixels high with a 30-pixel strip and a 250-pixel header, the grid
        /// row gets 320. headerGrid's two ColumnDefinitions default to one star each, so a
        /// 1000-pixel width gives gbSales and gbSummary 500 each. Content is assigned last, once
        /// the whole tree is built.
        /// </summary>
        private void InitializeComponent()
        {
            mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            hrd.Height = GridLength.Auto;
            brd.Height = new GridLength(1, GridUnitType.Star);
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);

            chbxCard.Content = "Card";
            btnChargesDeductions.Content = "Charges / Deductions";
            btnChargesDeductions.Click += btnChargesDeductions_Click;
            wpVoucherDisplay.Children.Add(lblEmpty);
            wpVoucherDisplay.Children.Add(chbxCard);
            wpVoucherDisplay.Children.Add(btnChargesDeductions);
            Grid.SetRow(wpVoucherDisplay, 0);
            mainGridPanel.Children.Add(wpVoucherDisplay);

            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetRow(headerGrid, 1);
            mainGridPanel.Children.Add(headerGrid);

            gbSales.Header = "Check Out";
            gbSales.Content = svHeader;
            svHeader.Content = wpHeader;
            Grid.SetColumn(gbSales, 0);
            headerGrid.Children.Add(gbSales);

            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            AddEntry(wpHeader, spDate, lblDate, "Date", dpDate);
            AddEntry(wpHeader, spBranch, lblBranch, "Branch", comboBranch);
            AddEntry(wpHeader, spExecutive, lblExecutive, "Executive", comboExecutive);
            AddEntry(wpHeader, spRoom, lblRoom, "Hall", comboRoom);
            AddEntry(wpHeader, spRCIVoucherNo, lblRCIVoucherNo, "Check In No", comboRCIVoucherNo);
            AddEntry(wpHeader, spCheckOutDate, lblCheckOutDate, "Check Out Date", dpCheckOutDate);
            AddEntry(wpHeader, spCheckOutTime, lblCheckOutTime, "Check Out Time", txtCheckOutTime);
            AddEntry(wpHeader, spMobile, lblMobile, "Mobile", txtMobile);
            AddEntry(wpHeader, spName, lblName, "Name", txtName);
            AddEntry(wpHeader, spLastName, lblLastName, "Last Name", txtLastName);
            AddEntry(wpHeader, spNameForPrinting, lblNameForPrinting, "Name For Printing", txtNameForPrinting);
            AddEntry(wpHeader, spAge, lblAge, "Age", txtAge);
            AddEntry(wpHeader, spGender, lblGender, "Gender", comboGender);
            AddEntry(wpHeader, spIncomeAccount, lblIncomeAccount, "Income Account", comboIncomeAccount);
            AddEntry(wpHeader, spAddress1, lblAddress1, "Address 1", txtAddress1);
            AddEntry(wpHeader, spAddress2, lblAddress2, "Address 2", txtAddress2);
            AddEntry(wpHeader, spCity, lblCity, "City", txtCity);
            AddEntry(wpHeader, spPin, lblPin, "Pin", txtPin);
            AddEntry(wpHeader, spPhone, lblPhone, "Phone", txtPhone);
            AddEntry(wpHeader, spEmail, lblEmail, "Email", txtEmail);
            AddEntry(wpHeader, spRemarks, lblRemarks, "Remarks", txtRemarks);
            AddEntry(wpHeader, spChargesDeductions, lblChargesDeductions, "Charges / Deductions", null);

            gbSummary.Header = "Summary";
            gbSummary.Content = svSummarySalesTransaction;
            svSummarySalesTransaction.Content = wpSummary;
            Grid.SetColumn(gbSummary, 1);
            headerGrid.Children.Add(gbSummary);

            comboCashAccount.PreviewTextInput += comboCashAccount_PreviewTextInput;
            comboCardAccount.PreviewTextInput += comboCardAccount_PreviewTextInput;
            AddEntry(wpSummary, spRoomRent, lblRoomRent, "Hall Rent", txtRoomRent);
            AddEntry(wpSummary, spDisc, lblDisc, "Disc", txtDisc);
            AddEntry(wpSummary, spST, lblST, "Service Tax", txtST);
            AddEntry(wpSummary, spLuxuryTax, lblLuxuryTax, "Luxury Tax", txtLuxuryTax);
            AddEntry(wpSummary, spFinalDisc, lblFinalDisc, "Final Disc", txtFinalDisc);
            AddEntry(wpSummary, spAmountBeforeServices, lblAmountBeforeServices, "Amount Before Services", txtAmountBeforeServices);
            AddEntry(wpSummary, spAmtBeforeRoundoff, lblAmtBeforeRoundoff, "Amount Before Roundoff", txtAmtBeforeRoundoff);
            AddEntry(wpSummary, spRoundoffType, lblRoundoffType, "Roundoff Type", comboRoundoffType);
            AddEntry(wpSummary, spRoundoff, lblRoundoff, "Roundoff", txtRoundoff);
            AddEntry(wpSummary, spCharges, lblCharges, "Charges", txtCharges);
            AddEntry(wpSummary, spDeductions, lblDeductions, "Deductions", txtDeductions);
            AddEntry(wpSummary, spTotalAmount, lblTotalAmount, "Total Amount", txtTotalAmount);
            AddEntry(wpSummary, spAdvancePaid, lblAdvancePaid, "Advance Paid", txtAdvancePaid);
            AddEntry(wpSummary, spLastDisc, lblLastDisc, "Last Disc", txtLastDisc);
            AddEntry(wpSummary, spAmountDue, lblAmountDue, "Amount Due", txtAmountDue);
            AddEntry(wpSummary, spCustomerAccount, lblCustomerAccount, "Customer Account", comboCustomerAccount);
            AddEntry(wpSummary, spCashAccount, lblCashAccount, "Cash Account", comboCashAccount);
            AddEntry(wpSummary, spCardAccount, lblCardAccount, "Card Account", comboCardAccount);
            AddEntry(wpSummary, spCardNo, lblCardNo, "Card No", txtCardNo);
            AddEntry(wpSummary, spCash, lblCash, "Cash", txtCash);
            AddEntry(wpSummary, spCard, lblCard, "Card", txtCard);
            AddEntry(wpSummary, spPayment, lblPayment, "Payment", txtPayment);
            AddEntry(wpSummary, spBalance, lblBalance, "Balance", txtBalance);
            AddEntry(wpSummary, spRefund, lblRefund, "Refund", txtRefund);

            Grid.SetRow(svDataGrid, 2);
            mainGridPanel.Children.Add(svDataGrid);
            svDataGrid.Content = bodyGrid;
            bodyGrid.Children.Add(propertiesTabControl);
            Detailed.Header = "Detailed";
            Detailed.Content = dgBody;
            propertiesTabControl.Items.Add(Detailed);

            AddColumn(dgtcSelect, "Select");
            AddColumn(dgtcSelect1, "Select");
            AddColumn(dgtcRoom, "Hall");
            AddColumn(dgtcRoomType, "Hall Type");
            AddColumn(dgtcName, "Name");
            AddColumn(dgtcMobile, "Mobile");
            AddColumn(dgtcCheckInDate, "Check In Date");
            AddColumn(dgtcCheckInTime, "Check In Time");
            AddColumn(dgtcIntermediateDate, "Intermediate Date");
            AddColumn(dgtcIntermediateTime, "Intermediate Time");
            AddColumn(dgtcGrace, "Grace");
            AddColumn(dgtcNoOfDays, "No Of Days");
            AddColumn(dgtcRate, "Rate");
            AddColumn(dgtcQty, "Qty");
            AddColumn(dgtcRoomRentPerDay, "Rent / Day");
            AddColumn(dgtcRoomRent, "Rent");
            AddColumn(dgtcDiscPerDay, "Disc / Day");
            AddColumn(dgtcDisc, "Disc");
            AddColumn(dgtcSTRate, "ST Rate");
            AddColumn(dgtcSTPerDay, "ST / Day");
            AddColumn(dgtcST, "ST");
            AddColumn(dgtcLuxuryTaxRate, "Luxury Tax Rate");
            AddColumn(dgtcLuxuryTaxPerDay, "Luxury Tax / Day");
            AddColumn(dgtcLuxuryTax, "Luxury Tax");
            AddColumn(dgtcFinalDiscRate, "Final Disc Rate");
            AddColumn(dgtcFinalDiscPerDay, "Final Disc / Day");
            AddColumn(dgtcFinalDisc, "Final Disc");
            AddColumn(dgtcTotalAmountPerDay, "Total Amount / Day");
            AddColumn(dgtcTotalAmount, "Total Amount");
            AddColumn(dgtcStatus, "Status");

            Content = mainGridPanel;
        }

        /// <summary>
        /// Static, so it touches only its arguments. It puts the caption on the label, places the
        /// label before the input and appends the finished row to owner, so rows appear in call
        /// order.
        /// </summary>
        private static void AddEntry(Panel owner, HorizontalStackPanel row, CustomLabel label, string caption, UIElement input)
        {
            // The caption is given here rather than at the field, so each label's text comes from
            // the AddEntry call that places it.
            label.Content = caption;
            // The label is always added first, so it sits on the left of its row.
            row.Children.Add(label);
            // A null input leaves a caption-only row, as with Charges / Deductions; any non-null
            // input must not already have a parent, or WPF throws when it is added.
            if (input != null)
                row.Children.Add(input);
            // The row is appended only after it is filled, and each row passed in may be appended
            // to only one panel.
            owner.Children.Add(row);
        }

        /// <summary>
        /// Titles a column and appends it to dgBody. Because each call appends to the end of
        /// Columns, the order of AddColumn calls in InitializeComponent is the left-to-right order
        /// of the grid: dgtcSelect is index 0 and dgtcStatus is last.
        /// </summary>
        private void AddColumn(DataGridColumn column, string header)
        {
            // The header is set before the column joins the grid, so the column never appears in
            // dgBody without its caption.
            column.Header = header;
            // Columns.Add appends to the end, so adding a new column between two existing
            // AddColumn calls places it between those columns.
            dgBody.Columns.Add(column);
        }

        #endregion

        #region Events
        #region Component Events



        #endregion
        #endregion
    }
}
