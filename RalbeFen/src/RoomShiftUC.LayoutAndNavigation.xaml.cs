/*
 * Builds the room-shift control's whole visual tree in code and handles its navigation buttons.
 * InitializeComponent creates a three-row main grid: row 0 holds a voucher strip with a label and
 * check box, row 1 a two-column header grid, and row 2 a button strip. In row 1, the left column
 * holds label/editor rows for room and charge fields and the right column holds rows for guest
 * details. Every such row goes through AddRow. Most button handlers hide row 0, let row 1 fill the
 * space, set Mode and call ControlsLogic with a key string. The check-in and check-out buttons
 * instead post a translated prompt through the dispatcher.
 */
namespace RalbeFen
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    using DevExpress.Xpf.Grid;

    using TalleTor;
    using TalleTor.Rules;


    using RalbeFen.Helpers;
    using ZendaVan;

    using CF = GarlaRex.ControlFactory;

    public partial class RoomShiftUC : UserControl, ITransaction
    {
        #region - Layout -
        /// <summary>
        /// Root content of the control, with three rows: hrd (row 0, voucher strip), brd1 (row 1,
        /// headerGrid) and an Auto-height row 2 for spButtons.
        /// </summary>
        internal CF.CustomGrid mainGridPanel;
        /// <summary>
        /// Row 0 definition. It starts at WPF's default height of 1 star, so at load it shares the
        /// non-Auto space equally with brd1. The button handlers set it to 0 pixels, which hides
        /// wpVoucherDisplay and chbxRRA.
        /// </summary>
        internal RowDefinition hrd;
        /// <summary>
        /// Row 1 definition, also 1 star by default. Handlers set it to 8 star, but once hrd is 0
        /// pixels it is the only star row, so it takes all space left after the Auto button row
        /// whatever the factor.
        /// </summary>
        internal RowDefinition brd1;
        /// <summary>
        /// Strip in row 0 that holds lblEmpty followed by chbxRRA; it is the part hidden when hrd
        /// collapses.
        /// </summary>
        internal WrapPanel wpVoucherDisplay;
        internal Label lblEmpty;
        /// <summary>
        /// Its Checked and Unchecked events are wired in InitializeComponent to chbxRRA_Checked and
        /// chbxRRA_Unchecked.
        /// </summary>
        internal CheckBox chbxRRA;
        /// <summary>
        /// Two equal star columns: gbSales in column 0 and gbSummary in column 1.
        /// </summary>
        internal CF.CustomGrid headerGrid;
        internal CF.CustomGroupBox gbSales;
        internal CF.CustomScrollViewer svHeader;
        /// <summary>
        /// Vertical wrap panel inside svHeader that receives every header row added by AddRow. The
        /// order of the AddRow calls, not the order of these fields, decides the on-screen order.
        /// </summary>
        internal CF.VerticalWrapPanel wpHeader;
        /// <summary>
        /// Each sp/lbl/editor triple that follows forms one row: a horizontal stack panel holding a
        /// label and its editor. All three are assigned inside the AddRow argument list.
        /// </summary>
        internal CF.HorizontalStackPanel spDate;
        internal CF.CustomLabel lblDate;
        internal CF.TransDatePicker dpDate;
        internal CF.HorizontalStackPanel spBranch;
        internal CF.CustomLabel lblBranch;
        /// <summary>
        /// Gets a PreviewTextInput handler, comboBranch_PreviewTextInput, which sees typed text
        /// before the combo box handles it; no other header editor is wired here.
        /// </summary>
        internal CF.CustomComboBox comboBranch;
        internal CF.HorizontalStackPanel spExecutive;
        internal CF.CustomLabel lblExecutive;
        internal CF.CustomComboBox comboExecutive;
        internal CF.HorizontalStackPanel spRoom;
        internal CF.CustomLabel lblRoom;
        internal CF.CustomComboBox comboRoom;
        internal CF.HorizontalStackPanel spRoomType;
        internal CF.CustomLabel lblRoomType;
        internal CF.CustomTextBox txtRoomType;
        internal CF.HorizontalStackPanel spCheckInDate;
        internal CF.CustomLabel lblCheckInDate;
        internal CF.CustomTextBox txtCheckInDate;
        internal CF.HorizontalStackPanel spCheckInTime;
        internal CF.CustomLabel lblCheckInTime;
        internal CF.CustomTextBox txtCheckInTime;
        internal CF.HorizontalStackPanel spRCIVoucherNo;
        internal CF.CustomLabel lblRCIVoucherNo;
        internal CF.CustomComboBox comboRCIVoucherNo;
        internal CF.HorizontalStackPanel spCheckInDays;
        internal CF.CustomLabel lblCheckInDays;
        internal CF.CustomTextBox txtCheckInDays;
        internal CF.HorizontalStackPanel spEffectiveCheckInDays;
        internal CF.CustomLabel lblEffectiveCheckInDays;
        internal CF.CustomTextBox txtEffectiveCheckInDays;
        internal CF.HorizontalStackPanel spCurrentRoomRentPerDay;
        internal CF.CustomLabel lblCurrentRoomRentPerDay;
        internal CF.DecimalTextBox txtCurrentRoomRentPerDay;
        internal CF.HorizontalStackPanel spCurrentRoomRent;
        internal CF.CustomLabel lblCurrentRoomRent;
        internal CF.DecimalTextBox txtCurrentRoomRent;
        internal CF.HorizontalStackPanel spCurrentDiscRate;
        internal CF.CustomLabel lblCurrentDiscRate;
        internal CF.DecimalTextBox txtCurrentDiscRate;
        internal CF.HorizontalStackPanel spCurrentDisc;
        internal CF.CustomLabel lblCurrentDisc;
        internal CF.DecimalTextBox txtCurrentDisc;
        internal CF.HorizontalStackPanel spAvailRooms;
        internal CF.CustomLabel lblAvailRooms;
        internal CF.CustomComboBox comboAvailRooms;
        internal CF.HorizontalStackPanel spAvailRoomType;
        internal CF.CustomLabel lblAvailRoomType;
        internal CF.CustomTextBox txtAvailRoomType;
        internal CF.HorizontalStackPanel spPriceList;
        internal CF.CustomLabel lblPriceList;
        internal CF.CustomComboBox comboPriceList;
        internal CF.HorizontalStackPanel spOccupancyType;
        internal CF.CustomLabel lblOccupancyType;
        internal CF.CustomComboBox comboOccupancyType;
        internal CF.HorizontalStackPanel spRoomPlanning;
        internal CF.CustomLabel lblRoomPlanning;
        internal CF.CustomComboBox comboRoomPlanning;
        internal CF.HorizontalStackPanel spComplimentaryAmount;
        internal CF.CustomLabel lblComplimentaryAmount;
        internal CF.DecimalTextBox txtComplimentaryAmount;
        internal CF.HorizontalStackPanel spCurrentDiscPerDay;
        internal CF.CustomLabel lblCurrentDiscPerDay;
        internal CF.DecimalTextBox txtCurrentDiscPerDay;
        internal CF.HorizontalStackPanel spSTPerDay;
        internal CF.CustomLabel lblSTPerDay;
        internal CF.DecimalTextBox txtSTPerDay;
        internal CF.HorizontalStackPanel spST;
        internal CF.CustomLabel lblST;
        internal CF.DecimalTextBox txtST;
        internal CF.HorizontalStackPanel spLuxuryTaxPerDay;
        internal CF.CustomLabel lblLuxuryTaxPerDay;
        internal CF.DecimalTextBox txtLuxuryTaxPerDay;
        internal CF.HorizontalStackPanel spLuxuryTax;
        internal CF.CustomLabel lblLuxuryTax;
        internal CF.DecimalTextBox txtLuxuryTax;
        internal CF.HorizontalStackPanel spGuestChargePerDay;
        internal CF.CustomLabel lblGuestChargePerDay;
        internal CF.DecimalTextBox txtGuestChargePerDay;
        internal CF.HorizontalStackPanel spGuestCharge;
        internal CF.CustomLabel lblGuestCharge;
        internal CF.DecimalTextBox txtGuestCharge;
        internal CF.HorizontalStackPanel spFinalDiscPerDay;
        internal CF.CustomLabel lblFinalDiscPerDay;
        internal CF.DecimalTextBox txtFinalDiscPerDay;
        internal CF.HorizontalStackPanel spFinalDisc;
        internal CF.CustomLabel lblFinalDisc;
        internal CF.DecimalTextBox txtFinalDisc;
        internal CF.HorizontalStackPanel spServicesAmount;
        internal CF.CustomLabel lblServicesAmount;
        internal CF.DecimalTextBox txtServicesAmount;
        internal CF.HorizontalStackPanel spTotalAmountPerDay;
        internal CF.CustomLabel lblTotalAmountPerDay;
        internal CF.DecimalTextBox txtTotalAmountPerDay;
        internal CF.HorizontalStackPanel spTotalAmount;
        internal CF.CustomLabel lblTotalAmount;
        internal CF.DecimalTextBox txtTotalAmount;
        internal CF.HorizontalStackPanel spFinalTotalAmount;
        internal CF.CustomLabel lblFinalTotalAmount;
        internal CF.DecimalTextBox txtFinalTotalAmount;
        internal CF.HorizontalStackPanel spTransferDate;
        internal CF.CustomLabel lblTransferDate;
        internal CF.TransDatePicker dpTransferDate;
        internal CF.HorizontalStackPanel spTransferTime;
        internal CF.CustomLabel lblTransferTime;
        internal CF.CustomTextBox txtTransferTime;
        internal CF.HorizontalStackPanel spAvailRoomRentPerDay;
        internal CF.CustomLabel lblAvailRoomRentPerDay;
        internal CF.DecimalTextBox txtAvailRoomRentPerDay;
        internal CF.HorizontalStackPanel spPostingIncomeTo;
        internal CF.CustomLabel lblPostingIncomeTo;
        internal CF.CustomTextBox txtPostingIncomeTo;
        internal CF.HorizontalStackPanel spAvailRoomRent;
        internal CF.CustomLabel lblAvailRoomRent;
        internal CF.CustomTextBox txtAvailRoomRent;
        internal CF.HorizontalStackPanel spDays;
        internal CF.CustomLabel lblDays;
        internal CF.CustomTextBox txtDays;
        internal CF.HorizontalStackPanel spEffectiveDays;
        internal CF.CustomLabel lblEffectiveDays;
        internal CF.CustomTextBox txtEffectiveDays;
        internal CF.HorizontalStackPanel spIntermediateDate;
        internal CF.CustomLabel lblIntermediateDate;
        internal CF.TransDatePicker dpIntermediateDate;
        internal CF.HorizontalStackPanel spIntermediateTime;
        internal CF.CustomLabel lblIntermediateTime;
        internal CF.CustomTextBox txtIntermediateTime;
        internal CF.HorizontalStackPanel spAvailDiscRate;
        internal CF.CustomLabel lblAvailDiscRate;
        internal CF.DecimalTextBox txtAvailDiscRate;
        internal CF.HorizontalStackPanel spAvailDiscPerDay;
        internal CF.CustomLabel lblAvailDiscPerDay;
        internal CF.DecimalTextBox txtAvailDiscPerDay;
        internal CF.HorizontalStackPanel spAvailDisc;
        internal CF.CustomLabel lblAvailDisc;
        internal CF.DecimalTextBox txtAvailDisc;
        internal CF.HorizontalStackPanel spAvailSTRate;
        internal CF.CustomLabel lblAvailSTRate;
        internal CF.DecimalTextBox txtAvailSTRate;
        internal CF.HorizontalStackPanel spAvailSTPerDay;
        internal CF.CustomLabel lblAvailSTPerDay;
        internal CF.DecimalTextBox txtAvailSTPerDay;
        internal CF.HorizontalStackPanel spAvailST;
        internal CF.CustomLabel lblAvailST;
        internal CF.DecimalTextBox txtAvailST;
        internal CF.HorizontalStackPanel spAvailLuxuryTaxRate;
        internal CF.CustomLabel lblAvailLuxuryTaxRate;
        internal CF.DecimalTextBox txtAvailLuxuryTaxRate;
        internal CF.HorizontalStackPanel spAvailLuxuryTaxPerDay;
        internal CF.CustomLabel lblAvailLuxuryTaxPerDay;
        internal CF.DecimalTextBox txtAvailLuxuryTaxPerDay;
        internal CF.HorizontalStackPanel spAvailLuxuryTax;
        internal CF.CustomLabel lblAvailLuxuryTax;
        internal CF.DecimalTextBox txtAvailLuxuryTax;
        internal CF.HorizontalStackPanel spAvailFinalDiscRate;
        internal CF.CustomLabel lblAvailFinalDiscRate;
        internal CF.DecimalTextBox txtAvailFinalDiscRate;
        internal CF.HorizontalStackPanel spAvailFinalDiscPerDay;
        internal CF.CustomLabel lblAvailFinalDiscPerDay;
        internal CF.DecimalTextBox txtAvailFinalDiscPerDay;
        internal CF.HorizontalStackPanel spAvailFinalDisc;
        internal CF.CustomLabel lblAvailFinalDisc;
        internal CF.DecimalTextBox txtAvailFinalDisc;
        internal CF.HorizontalStackPanel spAvailGuestChargePerDay;
        internal CF.CustomLabel lblAvailGuestChargePerDay;
        internal CF.DecimalTextBox txtAvailGuestChargePerDay;
        internal CF.HorizontalStackPanel spAvailGuestCharge;
        internal CF.CustomLabel lblAvailGuestCharge;
        internal CF.DecimalTextBox txtAvailGuestCharge;
        internal CF.HorizontalStackPanel spExtraPersons;
        internal CF.CustomLabel lblExtraPersons;
        /// <summary>
        /// Counts such as extra persons, extra beds and age use IntTextBox, while the charge and
        /// rate fields beside them use DecimalTextBox.
        /// </summary>
        internal CF.IntTextBox txtExtraPersons;
        internal CF.HorizontalStackPanel spEPCharges;
        internal CF.CustomLabel lblEPCharges;
        internal CF.DecimalTextBox txtEPCharges;
        internal CF.HorizontalStackPanel spExtraBeds;
        internal CF.CustomLabel lblExtraBeds;
        internal CF.IntTextBox txtExtraBeds;
        internal CF.HorizontalStackPanel spEBCharges;
        internal CF.CustomLabel lblEBCharges;
        internal CF.DecimalTextBox txtEBCharges;
        internal CF.HorizontalStackPanel spAvailTotalAmountPerDay;
        internal CF.CustomLabel lblAvailTotalAmountPerDay;
        internal CF.CustomTextBox txtAvailTotalAmountPerDay;
        internal CF.HorizontalStackPanel spAvailTotalAmount;
        internal CF.CustomLabel lblAvailTotalAmount;
        internal CF.CustomTextBox txtAvailTotalAmount;
        internal CF.HorizontalStackPanel spAdvance;
        internal CF.CustomLabel lblAdvance;
        internal CF.DecimalTextBox txtAdvance;
        internal CF.HorizontalStackPanel spFinalAmount;
        internal CF.CustomLabel lblFinalAmount;
        internal CF.CustomTextBox txtFinalAmount;
        internal CF.HorizontalStackPanel spBalance;
        internal CF.CustomLabel lblBalance;
        internal CF.DecimalTextBox txtBalance;
        internal CF.HorizontalStackPanel spRemarks;
        internal CF.CustomLabel lblRemarks;
        internal CF.CustomTextBox txtRemarks;
        /// <summary>
        /// Label-only row: AddRow is called with a null editor, so this panel holds just lblRRA.
        /// </summary>
        internal CF.HorizontalStackPanel spRRA;
        internal CF.CustomLabel lblRRA;
        /// <summary>
        /// Right-hand group box in headerGrid column 1, wrapping svSummarySalesTransaction and
        /// wpSummary, which hold the guest-detail rows.
        /// </summary>
        internal CF.CustomGroupBox gbSummary;
        internal CF.CustomScrollViewer svSummarySalesTransaction;
        internal CF.VerticalWrapPanel wpSummary;
        internal CF.HorizontalStackPanel spMobile;
        internal CF.CustomLabel lblMobile;
        internal CF.CustomTextBox txtMobile;
        internal CF.HorizontalStackPanel spName;
        internal CF.CustomLabel lblName;
        internal CF.CustomTextBox txtName;
        internal CF.HorizontalStackPanel spLastName;
        internal CF.CustomLabel lblLastName;
        internal CF.CustomTextBox txtLastName;
        internal CF.HorizontalStackPanel spAge;
        internal CF.CustomLabel lblAge;
        internal CF.IntTextBox txtAge;
        internal CF.HorizontalStackPanel spGender;
        internal CF.CustomLabel lblGender;
        internal CF.CustomComboBox comboGender;
        internal CF.HorizontalStackPanel spIncomeAccount;
        internal CF.CustomLabel lblIncomeAccount;
        internal CF.CustomComboBox comboIncomeAccount;
        internal CF.HorizontalStackPanel spAddress1;
        internal CF.CustomLabel lblAddress1;
        internal CF.CustomTextBox txtAddress1;
        internal CF.HorizontalStackPanel spAddress2;
        internal CF.CustomLabel lblAddress2;
        internal CF.CustomTextBox txtAddress2;
        internal CF.HorizontalStackPanel spCity;
        internal CF.CustomLabel lblCity;
        internal CF.CustomTextBox txtCity;
        internal CF.HorizontalStackPanel spPin;
        internal CF.CustomLabel lblPin;
        internal CF.CustomTextBox txtPin;
        internal CF.HorizontalStackPanel spPhone;
        internal CF.CustomLabel lblPhone;
        internal CF.CustomTextBox txtPhone;
        internal CF.HorizontalStackPanel spEmail;
        internal CF.CustomLabel lblEmail;
        internal CF.CustomTextBox txtEmail;
        internal CF.HorizontalStackPanel spComingFrom;
        internal CF.CustomLabel lblComingFrom;
        internal CF.CustomTextBox txtComingFrom;
        internal CF.HorizontalStackPanel spPurpose;
        internal CF.CustomLabel lblPurpose;
        internal CF.CustomComboBox comboPurpose;
        internal CF.HorizontalStackPanel spIdProof;
        internal CF.CustomLabel lblIdProof;
        internal CF.CustomComboBox comboIdProof;
        /// <summary>
        /// Also a label-only row, built with a null editor like spRRA.
        /// </summary>
        internal CF.HorizontalStackPanel spImage;
        internal CF.CustomLabel lblImage;
        internal CF.HorizontalStackPanel spCustomerAccount;
        internal CF.CustomLabel lblCustomerAccount;
        internal CF.CustomComboBox comboCustomerAccount;
        internal CF.HorizontalStackPanel spGSTNumber;
        internal CF.CustomLabel lblGSTNumber;
        internal CF.CustomTextBox txtGSTNumber;
        /// <summary>
        /// Plain WrapPanel in main-grid row 2. Its Auto height keeps the buttons visible when row 1
        /// is stretched.
        /// </summary>
        internal WrapPanel spButtons;
        /// <summary>
        /// The eight buttons are added to spButtons in the order declared here, and each Click is
        /// wired to its matching handler in InitializeComponent.
        /// </summary>
        internal CF.CustomButton btnRoomStatus;
        internal CF.CustomButton btnRoomCheckIn;
        internal CF.CustomButton btnRoomCheckOut;
        internal CF.CustomButton btnRoomStatusUpdation;
        internal CF.CustomButton btnRoomReservation;
        internal CF.CustomButton btnRoomServices;
        internal CF.CustomButton btnRoomReceipts;
        internal CF.CustomButton btnRoomRetrieval;

        /// <summary>
        /// Creates every control, assigns it to its field and attaches it to the tree, then sets
        /// Content to mainGridPanel as the last step. The handlers in this class read hrd, brd1 and
        /// comboRoom, so this must run before any of them can fire. Fields passed to AddRow are
        /// assigned while C# evaluates its arguments left to right, so each field is set before the
        /// row is added. Event handlers are wired as each control is created, and header rows fill
        /// wpHeader before the summary rows fill wpSummary.
        /// </summary>
        public void InitializeComponent()
        {
            this.mainGridPanel = new CF.CustomGrid();
            this.hrd = new RowDefinition();
            this.brd1 = new RowDefinition();
            this.mainGridPanel.RowDefinitions.Add(this.hrd);
            this.mainGridPanel.RowDefinitions.Add(this.brd1);
            this.mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            this.wpVoucherDisplay = new WrapPanel();
            this.lblEmpty = new Label();
            this.chbxRRA = new CheckBox();
            this.chbxRRA.Checked += this.chbxRRA_Checked;
            this.chbxRRA.Unchecked += this.chbxRRA_Unchecked;
            this.wpVoucherDisplay.Children.Add(this.lblEmpty);
            this.wpVoucherDisplay.Children.Add(this.chbxRRA);
            Grid.SetRow(this.wpVoucherDisplay, 0);
            this.mainGridPanel.Children.Add(this.wpVoucherDisplay);

            this.headerGrid = new CF.CustomGrid();
            this.headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetRow(this.headerGrid, 1);
            this.mainGridPanel.Children.Add(this.headerGrid);

            this.gbSales = new CF.CustomGroupBox();
            this.svHeader = new CF.CustomScrollViewer();
            this.wpHeader = new CF.VerticalWrapPanel();
            this.svHeader.Content = this.wpHeader;
            this.gbSales.Content = this.svHeader;
            Grid.SetColumn(this.gbSales, 0);
            this.headerGrid.Children.Add(this.gbSales);

            AddRow(this.wpHeader, this.spDate = new CF.HorizontalStackPanel(), this.lblDate = new CF.CustomLabel(), this.dpDate = new CF.TransDatePicker());
            AddRow(this.wpHeader, this.spBranch = new CF.HorizontalStackPanel(), this.lblBranch = new CF.CustomLabel(), this.comboBranch = new CF.CustomComboBox());
            this.comboBranch.PreviewTextInput += this.comboBranch_PreviewTextInput;
            AddRow(this.wpHeader, this.spExecutive = new CF.HorizontalStackPanel(), this.lblExecutive = new CF.CustomLabel(), this.comboExecutive = new CF.CustomComboBox());
            AddRow(this.wpHeader, this.spRoom = new CF.HorizontalStackPanel(), this.lblRoom = new CF.CustomLabel(), this.comboRoom = new CF.CustomComboBox());
            AddRow(this.wpHeader, this.spRoomType = new CF.HorizontalStackPanel(), this.lblRoomType = new CF.CustomLabel(), this.txtRoomType = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spCheckInDate = new CF.HorizontalStackPanel(), this.lblCheckInDate = new CF.CustomLabel(), this.txtCheckInDate = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spCheckInTime = new CF.HorizontalStackPanel(), this.lblCheckInTime = new CF.CustomLabel(), this.txtCheckInTime = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spRCIVoucherNo = new CF.HorizontalStackPanel(), this.lblRCIVoucherNo = new CF.CustomLabel(), this.comboRCIVoucherNo = new CF.CustomComboBox());
            AddRow(this.wpHeader, this.spCheckInDays = new CF.HorizontalStackPanel(), this.lblCheckInDays = new CF.CustomLabel(), this.txtCheckInDays = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spEffectiveCheckInDays = new CF.HorizontalStackPanel(), this.lblEffectiveCheckInDays = new CF.CustomLabel(), this.txtEffectiveCheckInDays = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spCurrentRoomRentPerDay = new CF.HorizontalStackPanel(), this.lblCurrentRoomRentPerDay = new CF.CustomLabel(), this.txtCurrentRoomRentPerDay = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spCurrentRoomRent = new CF.HorizontalStackPanel(), this.lblCurrentRoomRent = new CF.CustomLabel(), this.txtCurrentRoomRent = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spCurrentDiscRate = new CF.HorizontalStackPanel(), this.lblCurrentDiscRate = new CF.CustomLabel(), this.txtCurrentDiscRate = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spCurrentDisc = new CF.HorizontalStackPanel(), this.lblCurrentDisc = new CF.CustomLabel(), this.txtCurrentDisc = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailRooms = new CF.HorizontalStackPanel(), this.lblAvailRooms = new CF.CustomLabel(), this.comboAvailRooms = new CF.CustomComboBox());
            AddRow(this.wpHeader, this.spAvailRoomType = new CF.HorizontalStackPanel(), this.lblAvailRoomType = new CF.CustomLabel(), this.txtAvailRoomType = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spPriceList = new CF.HorizontalStackPanel(), this.lblPriceList = new CF.CustomLabel(), this.comboPriceList = new CF.CustomComboBox());
            AddRow(this.wpHeader, this.spOccupancyType = new CF.HorizontalStackPanel(), this.lblOccupancyType = new CF.CustomLabel(), this.comboOccupancyType = new CF.CustomComboBox());
            AddRow(this.wpHeader, this.spRoomPlanning = new CF.HorizontalStackPanel(), this.lblRoomPlanning = new CF.CustomLabel(), this.comboRoomPlanning = new CF.CustomComboBox());
            AddRow(this.wpHeader, this.spComplimentaryAmount = new CF.HorizontalStackPanel(), this.lblComplimentaryAmount = new CF.CustomLabel(), this.txtComplimentaryAmount = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spCurrentDiscPerDay = new CF.HorizontalStackPanel(), this.lblCurrentDiscPerDay = new CF.CustomLabel(), this.txtCurrentDiscPerDay = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spSTPerDay = new CF.HorizontalStackPanel(), this.lblSTPerDay = new CF.CustomLabel(), this.txtSTPerDay = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spST = new CF.HorizontalStackPanel(), this.lblST = new CF.CustomLabel(), this.txtST = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spLuxuryTaxPerDay = new CF.HorizontalStackPanel(), this.lblLuxuryTaxPerDay = new CF.CustomLabel(), this.txtLuxuryTaxPerDay = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spLuxuryTax = new CF.HorizontalStackPanel(), this.lblLuxuryTax = new CF.CustomLabel(), this.txtLuxuryTax = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spGuestChargePerDay = new CF.HorizontalStackPanel(), this.lblGuestChargePerDay = new CF.CustomLabel(), this.txtGuestChargePerDay = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spGuestCharge = new CF.HorizontalStackPanel(), this.lblGuestCharge = new CF.CustomLabel(), this.txtGuestCharge = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spFinalDiscPerDay = new CF.HorizontalStackPanel(), this.lblFinalDiscPerDay = new CF.CustomLabel(), this.txtFinalDiscPerDay = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spFinalDisc = new CF.HorizontalStackPanel(), this.lblFinalDisc = new CF.CustomLabel(), this.txtFinalDisc = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spServicesAmount = new CF.HorizontalStackPanel(), this.lblServicesAmount = new CF.CustomLabel(), this.txtServicesAmount = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spTotalAmountPerDay = new CF.HorizontalStackPanel(), this.lblTotalAmountPerDay = new CF.CustomLabel(), this.txtTotalAmountPerDay = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spTotalAmount = new CF.HorizontalStackPanel(), this.lblTotalAmount = new CF.CustomLabel(), this.txtTotalAmount = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spFinalTotalAmount = new CF.HorizontalStackPanel(), this.lblFinalTotalAmount = new CF.CustomLabel(), this.txtFinalTotalAmount = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spTransferDate = new CF.HorizontalStackPanel(), this.lblTransferDate = new CF.CustomLabel(), this.dpTransferDate = new CF.TransDatePicker());
            AddRow(this.wpHeader, this.spTransferTime = new CF.HorizontalStackPanel(), this.lblTransferTime = new CF.CustomLabel(), this.txtTransferTime = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spAvailRoomRentPerDay = new CF.HorizontalStackPanel(), this.lblAvailRoomRentPerDay = new CF.CustomLabel(), this.txtAvailRoomRentPerDay = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spPostingIncomeTo = new CF.HorizontalStackPanel(), this.lblPostingIncomeTo = new CF.CustomLabel(), this.txtPostingIncomeTo = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spAvailRoomRent = new CF.HorizontalStackPanel(), this.lblAvailRoomRent = new CF.CustomLabel(), this.txtAvailRoomRent = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spDays = new CF.HorizontalStackPanel(), this.lblDays = new CF.CustomLabel(), this.txtDays = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spEffectiveDays = new CF.HorizontalStackPanel(), this.lblEffectiveDays = new CF.CustomLabel(), this.txtEffectiveDays = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spIntermediateDate = new CF.HorizontalStackPanel(), this.lblIntermediateDate = new CF.CustomLabel(), this.dpIntermediateDate = new CF.TransDatePicker());
            AddRow(this.wpHeader, this.spIntermediateTime = new CF.HorizontalStackPanel(), this.lblIntermediateTime = new CF.CustomLabel(), this.txtIntermediateTime = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spAvailDiscRate = new CF.HorizontalStackPanel(), this.lblAvailDiscRate = new CF.CustomLabel(), this.txtAvailDiscRate = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailDiscPerDay = new CF.HorizontalStackPanel(), this.lblAvailDiscPerDay = new CF.CustomLabel(), this.txtAvailDiscPerDay = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailDisc = new CF.HorizontalStackPanel(), this.lblAvailDisc = new CF.CustomLabel(), this.txtAvailDisc = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailSTRate = new CF.HorizontalStackPanel(), this.lblAvailSTRate = new CF.CustomLabel(), this.txtAvailSTRate = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailSTPerDay = new CF.HorizontalStackPanel(), this.lblAvailSTPerDay = new CF.CustomLabel(), this.txtAvailSTPerDay = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailST = new CF.HorizontalStackPanel(), this.lblAvailST = new CF.CustomLabel(), this.txtAvailST = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailLuxuryTaxRate = new CF.HorizontalStackPanel(), this.lblAvailLuxuryTaxRate = new CF.CustomLabel(), this.txtAvailLuxuryTaxRate = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailLuxuryTaxPerDay = new CF.HorizontalStackPanel(), this.lblAvailLuxuryTaxPerDay = new CF.CustomLabel(), this.txtAvailLuxuryTaxPerDay = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailLuxuryTax = new CF.HorizontalStackPanel(), this.lblAvailLuxuryTax = new CF.CustomLabel(), this.txtAvailLuxuryTax = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailFinalDiscRate = new CF.HorizontalStackPanel(), this.lblAvailFinalDiscRate = new CF.CustomLabel(), this.txtAvailFinalDiscRate = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailFinalDiscPerDay = new CF.HorizontalStackPanel(), this.lblAvailFinalDiscPerDay = new CF.CustomLabel(), this.txtAvailFinalDiscPerDay = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailFinalDisc = new CF.HorizontalStackPanel(), this.lblAvailFinalDisc = new CF.CustomLabel(), this.txtAvailFinalDisc = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailGuestChargePerDay = new CF.HorizontalStackPanel(), this.lblAvailGuestChargePerDay = new CF.CustomLabel(), this.txtAvailGuestChargePerDay = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailGuestCharge = new CF.HorizontalStackPanel(), this.lblAvailGuestCharge = new CF.CustomLabel(), this.txtAvailGuestCharge = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spExtraPersons = new CF.HorizontalStackPanel(), this.lblExtraPersons = new CF.CustomLabel(), this.txtExtraPersons = new CF.IntTextBox());
            AddRow(this.wpHeader, this.spEPCharges = new CF.HorizontalStackPanel(), this.lblEPCharges = new CF.CustomLabel(), this.txtEPCharges = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spExtraBeds = new CF.HorizontalStackPanel(), this.lblExtraBeds = new CF.CustomLabel(), this.txtExtraBeds = new CF.IntTextBox());
            AddRow(this.wpHeader, this.spEBCharges = new CF.HorizontalStackPanel(), this.lblEBCharges = new CF.CustomLabel(), this.txtEBCharges = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spAvailTotalAmountPerDay = new CF.HorizontalStackPanel(), this.lblAvailTotalAmountPerDay = new CF.CustomLabel(), this.txtAvailTotalAmountPerDay = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spAvailTotalAmount = new CF.HorizontalStackPanel(), this.lblAvailTotalAmount = new CF.CustomLabel(), this.txtAvailTotalAmount = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spAdvance = new CF.HorizontalStackPanel(), this.lblAdvance = new CF.CustomLabel(), this.txtAdvance = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spFinalAmount = new CF.HorizontalStackPanel(), this.lblFinalAmount = new CF.CustomLabel(), this.txtFinalAmount = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spBalance = new CF.HorizontalStackPanel(), this.lblBalance = new CF.CustomLabel(), this.txtBalance = new CF.DecimalTextBox());
            AddRow(this.wpHeader, this.spRemarks = new CF.HorizontalStackPanel(), this.lblRemarks = new CF.CustomLabel(), this.txtRemarks = new CF.CustomTextBox());
            AddRow(this.wpHeader, this.spRRA = new CF.HorizontalStackPanel(), this.lblRRA = new CF.CustomLabel(), null);

            this.gbSummary = new CF.CustomGroupBox();
            this.svSummarySalesTransaction = new CF.CustomScrollViewer();
            this.wpSummary = new CF.VerticalWrapPanel();
            this.svSummarySalesTransaction.Content = this.wpSummary;
            this.gbSummary.Content = this.svSummarySalesTransaction;
            Grid.SetColumn(this.gbSummary, 1);
            this.headerGrid.Children.Add(this.gbSummary);

            AddRow(this.wpSummary, this.spMobile = new CF.HorizontalStackPanel(), this.lblMobile = new CF.CustomLabel(), this.txtMobile = new CF.CustomTextBox());
            AddRow(this.wpSummary, this.spName = new CF.HorizontalStackPanel(), this.lblName = new CF.CustomLabel(), this.txtName = new CF.CustomTextBox());
            AddRow(this.wpSummary, this.spLastName = new CF.HorizontalStackPanel(), this.lblLastName = new CF.CustomLabel(), this.txtLastName = new CF.CustomTextBox());
            AddRow(this.wpSummary, this.spAge = new CF.HorizontalStackPanel(), this.lblAge = new CF.CustomLabel(), this.txtAge = new CF.IntTextBox());
            AddRow(this.wpSummary, this.spGender = new CF.HorizontalStackPanel(), this.lblGender = new CF.CustomLabel(), this.comboGender = new CF.CustomComboBox());
            AddRow(this.wpSummary, this.spIncomeAccount = new CF.HorizontalStackPanel(), this.lblIncomeAccount = new CF.CustomLabel(), this.comboIncomeAccount = new CF.CustomComboBox());
            AddRow(this.wpSummary, this.spAddress1 = new CF.HorizontalStackPanel(), this.lblAddress1 = new CF.CustomLabel(), this.txtAddress1 = new CF.CustomTextBox());
            AddRow(this.wpSummary, this.spAddress2 = new CF.HorizontalStackPanel(), this.lblAddress2 = new CF.CustomLabel(), this.txtAddress2 = new CF.CustomTextBox());
            AddRow(this.wpSummary, this.spCity = new CF.HorizontalStackPanel(), this.lblCity = new CF.CustomLabel(), this.txtCity = new CF.CustomTextBox());
            AddRow(this.wpSummary, this.spPin = new CF.HorizontalStackPanel(), this.lblPin = new CF.CustomLabel(), this.txtPin = new CF.CustomTextBox());
            AddRow(this.wpSummary, this.spPhone = new CF.HorizontalStackPanel(), this.lblPhone = new CF.CustomLabel(), this.txtPhone = new CF.CustomTextBox());
            AddRow(this.wpSummary, this.spEmail = new CF.HorizontalStackPanel(), this.lblEmail = new CF.CustomLabel(), this.txtEmail = new CF.CustomTextBox());
            AddRow(this.wpSummary, this.spComingFrom = new CF.HorizontalStackPanel(), this.lblComingFrom = new CF.CustomLabel(), this.txtComingFrom = new CF.CustomTextBox());
            AddRow(this.wpSummary, this.spPurpose = new CF.HorizontalStackPanel(), this.lblPurpose = new CF.CustomLabel(), this.comboPurpose = new CF.CustomComboBox());
            AddRow(this.wpSummary, this.spIdProof = new CF.HorizontalStackPanel(), this.lblIdProof = new CF.CustomLabel(), this.comboIdProof = new CF.CustomComboBox());
            AddRow(this.wpSummary, this.spImage = new CF.HorizontalStackPanel(), this.lblImage = new CF.CustomLabel(), null);
            AddRow(this.wpSummary, this.spCustomerAccount = new CF.HorizontalStackPanel(), this.lblCustomerAccount = new CF.CustomLabel(), this.comboCustomerAccount = new CF.CustomComboBox());
            AddRow(this.wpSummary, this.spGSTNumber = new CF.HorizontalStackPanel(), this.lblGSTNumber = new CF.CustomLabel(), this.txtGSTNumber = new CF.CustomTextBox());

            this.spButtons = new WrapPanel();
            Grid.SetRow(this.spButtons, 2);
            this.mainGridPanel.Children.Add(this.spButtons);

            this.btnRoomStatus = new CF.CustomButton();
            this.btnRoomStatus.Click += this.btnRoomStatus_Click;
            this.spButtons.Children.Add(this.btnRoomStatus);
            this.btnRoomCheckIn = new CF.CustomButton();
            this.btnRoomCheckIn.Click += this.btnRoomCheckIn_Click;
            this.spButtons.Children.Add(this.btnRoomCheckIn);
            this.btnRoomCheckOut = new CF.CustomButton();
            this.btnRoomCheckOut.Click += this.btnRoomCheckOut_Click;
            this.spButtons.Children.Add(this.btnRoomCheckOut);
            this.btnRoomStatusUpdation = new CF.CustomButton();
            this.btnRoomStatusUpdation.Click += this.btnRoomStatusUpdation_Click;
            this.spButtons.Children.Add(this.btnRoomStatusUpdation);
            this.btnRoomReservation = new CF.CustomButton();
            this.btnRoomReservation.Click += this.btnRoomReservation_Click;
            this.spButtons.Children.Add(this.btnRoomReservation);
            this.btnRoomServices = new CF.CustomButton();
            this.btnRoomServices.Click += this.btnRoomServices_Click;
            this.spButtons.Children.Add(this.btnRoomServices);
            this.btnRoomReceipts = new CF.CustomButton();
            this.btnRoomReceipts.Click += this.btnRoomReceipts_Click;
            this.spButtons.Children.Add(this.btnRoomReceipts);
            this.btnRoomRetrieval = new CF.CustomButton();
            this.btnRoomRetrieval.Click += this.btnRoomRetrieval_Click;
            this.spButtons.Children.Add(this.btnRoomRetrieval);

            this.Content = this.mainGridPanel;
        }

        /// <summary>
        /// Adds label and then, if present, editor to row, and appends row to owner. Calling it
        /// twice with the same row would re-parent the children and throw, since WPF allows one
        /// logical parent per element.
        /// </summary>
        private static void AddRow(Panel owner, Panel row, UIElement label, UIElement editor)
        {
            // Label goes in first so it sits to the left of or above the editor in the row's
            // stacking order.
            row.Children.Add(label);
            // A null editor yields a label-only row, as used for spRRA and spImage. Passing null
            // to Children.Add would throw ArgumentNullException.
            if (editor != null)
            {
                row.Children.Add(editor);
            }

            // The row joins owner only after it is filled, so rows appear in owner in the order
            // AddRow is called.
            owner.Children.Add(row);
        }
        #endregion

        #region - Hotel GSP IP Code -
        /// <summary>
        /// Switches to the room status view. It focuses comboRoom, collapses row 0, stretches row
        /// 1, sets Mode to DBMethod.DisplayList and calls ControlsLogic with key "RoomStatus". Here
        /// the Mode value and the key string differ, unlike the other handlers.
        /// </summary>
        private void btnRoomStatus_Click(object sender, RoutedEventArgs e)
        {
            this.comboRoom.Focus();
            // A zero-pixel row hides wpVoucherDisplay and chbxRRA without removing them from the
            // tree, so their state survives.
            this.hrd.Height = new GridLength(0);
            // With row 0 at zero pixels, row 1 becomes the sole star row: for a 600-pixel control
            // with a 40-pixel button row, row 1 gets 560 pixels.
            this.brd1.Height = new GridLength(8, GridUnitType.Star);
            this.Mode = DBMethod.DisplayList;
            this.ControlsLogic(this, "RoomStatus");
        }

        /// <summary>
        /// Does not change Mode or layout; it only shows a translated prompt through
        /// NavigationListShowError.
        /// </summary>
        private void btnRoomCheckIn_Click(object sender, RoutedEventArgs e)
        {

            // BeginInvoke queues the prompt on the dispatcher, so it runs after this Click handler
            // returns, not inside it.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The resource key is translated synchronously when the queued action runs, with
                // undoEdit set to true.
                NavigationListShowError(LandevelTools.TranslateSync("HGSP_ROOM_STATUS_GRID_PROMPT", undoEdit: true));
            }));
        }

        /// <summary>
        /// Same behaviour as btnRoomCheckIn_Click: it queues the same prompt and leaves Mode and
        /// layout unchanged.
        /// </summary>
        private void btnRoomCheckOut_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                NavigationListShowError(LandevelTools.TranslateSync("HGSP_ROOM_STATUS_GRID_PROMPT", undoEdit: true));
            }));
        }

        /// <summary>
        /// Same layout switch as btnRoomStatus_Click, but with Mode DBMethod.RoomStatusUpdation and
        /// ControlsLogic key "RoomStatusUpdation".
        /// </summary>
        private void btnRoomStatusUpdation_Click(object sender, RoutedEventArgs e)
        {
            this.comboRoom.Focus();
            this.hrd.Height = new GridLength(0);
            this.brd1.Height = new GridLength(8, GridUnitType.Star);
            // Mode is assigned before ControlsLogic runs, so any logic that reads Mode sees the
            // new value.
            this.Mode = DBMethod.RoomStatusUpdation;
            this.ControlsLogic(this, "RoomStatusUpdation");
        }

        /// <summary>
        /// The only handler that also calls ControlsBinding, after ControlsLogic, with the same
        /// "RoomReservation" key.
        /// </summary>
        private void btnRoomReservation_Click(object sender, RoutedEventArgs e)
        {
            this.comboRoom.Focus();
            this.hrd.Height = new GridLength(0);
            this.brd1.Height = new GridLength(8, GridUnitType.Star);
            this.Mode = DBMethod.RoomReservation;
            this.ControlsLogic(this, "RoomReservation");
            // Runs after ControlsLogic, so binding happens against the control state that
            // ControlsLogic has just set for this key.
            this.ControlsBinding(this, "RoomReservation");
        }

        /// <summary>
        /// Same pattern with Mode DBMethod.RoomServices and key "RoomServices".
        /// </summary>
        private void btnRoomServices_Click(object sender, RoutedEventArgs e)
        {
            this.comboRoom.Focus();
            this.hrd.Height = new GridLength(0);
            this.brd1.Height = new GridLength(8, GridUnitType.Star);
            this.Mode = DBMethod.RoomServices;
            this.ControlsLogic(this, "RoomServices");
        }

        /// <summary>
        /// Same pattern with Mode DBMethod.RoomReceipts and key "RoomReceipts".
        /// </summary>
        private void btnRoomReceipts_Click(object sender, RoutedEventArgs e)
        {
            this.comboRoom.Focus();
            this.hrd.Height = new GridLength(0);
            this.brd1.Height = new GridLength(8, GridUnitType.Star);
            this.Mode = DBMethod.RoomReceipts;
            this.ControlsLogic(this, "RoomReceipts");
        }

        /// <summary>
        /// Same pattern with Mode DBMethod.RoomRetrieval and key "RoomRetrieval". Nothing here
        /// restores hrd, so row 0 stays hidden after any of these switches.
        /// </summary>
        private void btnRoomRetrieval_Click(object sender, RoutedEventArgs e)
        {
            this.comboRoom.Focus();
            this.hrd.Height = new GridLength(0);
            this.brd1.Height = new GridLength(8, GridUnitType.Star);
            this.Mode = DBMethod.RoomRetrieval;
            this.ControlsLogic(this, "RoomRetrieval");
        }
        #endregion
    }
}
