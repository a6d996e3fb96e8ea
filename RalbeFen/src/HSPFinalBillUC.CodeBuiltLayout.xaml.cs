/*
 * Builds the final-bill screen in code. Every control is a field created by its initializer, and
 * InitializeComponent wires the fields into one tree in a fixed order. The root grid stacks a
 * voucher strip, a header area (an entry pane beside a summary pane) and a tab control with eight
 * tabs. Each tab pairs a body data grid with a footer data grid whose columns are added in the
 * same positional order. Three static helpers, PlaceInGrid, StackInGrid and AddChildren, do most
 * of the parenting. Event handlers are attached last, and the finished grid then becomes the
 * control's Content.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using BrivaVio;
using TalleTor;
using TalleTor.Rules;
using ZendaVan;

namespace RalbeFen
{
    /// <summary>
    /// <para>UserInterface element of <see cref="SalesInvoiceUC"/> .</para><para>Used for Entering <see cref="TransactionType.Sales_Invoice"/>.</para>
    /// </summary>
    public partial class HSPFinalBillUC : UserControl, ITransaction, HSPPatientCommonProperties
    {
        #region Layout Controls

        /// <summary>
        /// Root of the whole control. BuildMainLayout gives it three rows, and InitializeComponent
        /// assigns it to Content only after every builder and AttachLayoutEvents have run.
        /// </summary>
        internal CustomGrid mainGridPanel = new CustomGrid();
        /// <summary>
        /// The three root rows, in the order BuildMainLayout appends them: voucherhdr is row 0 for
        /// the voucher strip, RDHeader is row 1 for the header grid and RDBody is row 2 for the tab
        /// grid. Their heights are not set in this file.
        /// </summary>
        internal System.Windows.Controls.RowDefinition voucherhdr = new System.Windows.Controls.RowDefinition();
        internal System.Windows.Controls.RowDefinition RDHeader = new System.Windows.Controls.RowDefinition();
        internal System.Windows.Controls.RowDefinition RDBody = new System.Windows.Controls.RowDefinition();
        /// <summary>
        /// Row-0 strip of the root grid. It holds lblEmpty and then chbxCard, in that child order.
        /// </summary>
        internal System.Windows.Controls.WrapPanel wpVoucherDisplay = new System.Windows.Controls.WrapPanel();
        internal System.Windows.Controls.Label lblEmpty = new System.Windows.Controls.Label();
        /// <summary>
        /// Card payment toggle. AttachLayoutEvents hooks both its Checked and Unchecked events.
        /// Unchecking selects btnCash, clears btnCredit and swaps which of the cash and patient
        /// account pickers is enabled.
        /// </summary>
        internal System.Windows.Controls.CheckBox chbxCard = new System.Windows.Controls.CheckBox();
        /// <summary>
        /// Header grid placed in root row 1. It gets two rows, hrd and RDCW, and only the second
        /// one receives content, the gbFinalBillCW grid.
        /// </summary>
        internal CustomGrid headerGrid = new CustomGrid();
        internal System.Windows.Controls.RowDefinition hrd = new System.Windows.Controls.RowDefinition();
        internal System.Windows.Controls.RowDefinition RDCW = new System.Windows.Controls.RowDefinition();
        /// <summary>
        /// Holds gdheader as its single child. gdheader is added without Grid coordinates, so it
        /// takes the default first cell.
        /// </summary>
        internal CustomGrid gbFinalBillCW = new CustomGrid();
        /// <summary>
        /// Two-column header split. CDHeader becomes column 0 and carries the entry group box
        /// gbFinalBill; CDSummary becomes column 1 and carries the summary group box
        /// gbHeaderSummary.
        /// </summary>
        internal CustomGrid gdheader = new CustomGrid();
        internal System.Windows.Controls.ColumnDefinition CDHeader = new System.Windows.Controls.ColumnDefinition();
        internal System.Windows.Controls.ColumnDefinition CDSummary = new System.Windows.Controls.ColumnDefinition();
        /// <summary>
        /// Left header chain: this group box shows svFinalBill, which shows wpHeader.
        /// BuildHeaderLayout adds 28 caption rows to wpHeader.
        /// </summary>
        internal CustomGroupBox gbFinalBill = new CustomGroupBox();
        internal CustomScrollViewer svFinalBill = new CustomScrollViewer();
        internal VerticalWrapPanel wpHeader = new VerticalWrapPanel();
        /// <summary>
        /// Each sp* HorizontalStackPanel in this block is one header row: its lbl* caption is added
        /// first and its matching input, where there is one, second. That child order is set in
        /// BuildHeaderLayout, not here.
        /// </summary>
        internal HorizontalStackPanel spAdmittedDate = new HorizontalStackPanel();
        internal CustomLabel lblAdmittedDate = new CustomLabel();
        /// <summary>
        /// The admitted date and bill date inputs are TransDatePicker controls, as are the
        /// check-out date, ref bill date and LR date inputs further down.
        /// </summary>
        internal TransDatePicker dpAdmittedDate = new TransDatePicker();
        internal HorizontalStackPanel spDate = new HorizontalStackPanel();
        internal CustomLabel lblDate = new CustomLabel();
        internal TransDatePicker dpDate = new TransDatePicker();
        internal HorizontalStackPanel spBranch = new HorizontalStackPanel();
        internal CustomLabel lblBranch = new CustomLabel();
        /// <summary>
        /// Branch picker. AttachLayoutEvents gives it PreviewTextInput, PreviewKeyDown and
        /// PreviewKeyUp handlers, the same three hooks the sales, patient, cash and card account
        /// pickers get.
        /// </summary>
        internal CustomAdvComboBox comboBranch = new CustomAdvComboBox();
        internal HorizontalStackPanel spPriceList = new HorizontalStackPanel();
        internal CustomLabel lblPriceList = new CustomLabel();
        internal CustomComboBox comboPriceList = new CustomComboBox();
        internal HorizontalStackPanel spGetPendings = new HorizontalStackPanel();
        internal CustomLabel lblPendingsData = new CustomLabel();
        /// <summary>
        /// Button that sits beside the pendings caption in spGetPendings. Its Click event goes to
        /// btnGetPendingsData_Click.
        /// </summary>
        internal CustomButton btnGetPendingsData = new CustomButton();
        internal HorizontalStackPanel spInPatientNo = new HorizontalStackPanel();
        internal CustomLabel lblInPatientNo = new CustomLabel();
        internal CustomTextBox txtInPatientNo = new CustomTextBox();
        internal HorizontalStackPanel spDoctor = new HorizontalStackPanel();
        internal CustomLabel lblDoctor = new CustomLabel();
        internal CustomTextBox txtDoctor = new CustomTextBox();
        internal HorizontalStackPanel spRefDoctor = new HorizontalStackPanel();
        internal CustomLabel lblRefDoctor = new CustomLabel();
        internal CustomTextBox txtRefDoctor = new CustomTextBox();
        /// <summary>
        /// Check-in date and check-in time are plain CustomTextBox inputs, while check-out date is
        /// a TransDatePicker. Code that reads or fills the check-in and check-out values has to
        /// treat the two control types differently.
        /// </summary>
        internal HorizontalStackPanel spCheckInDate = new HorizontalStackPanel();
        internal CustomLabel lblCheckInDate = new CustomLabel();
        internal CustomTextBox txtCheckInDate = new CustomTextBox();
        internal HorizontalStackPanel spCheckInTime = new HorizontalStackPanel();
        internal CustomLabel lblCheckInTime = new CustomLabel();
        internal CustomTextBox txtCheckInTime = new CustomTextBox();
        internal HorizontalStackPanel spCheckOutDate = new HorizontalStackPanel();
        internal CustomLabel lblCheckOutDate = new CustomLabel();
        internal TransDatePicker dpCheckOutDate = new TransDatePicker();
        internal HorizontalStackPanel spCheckOutTime = new HorizontalStackPanel();
        internal CustomLabel lblCheckOutTime = new CustomLabel();
        internal CustomTextBox txtCheckOutTime = new CustomTextBox();
        /// <summary>
        /// Account pickers for sales, insurance, insurance account, patient, cash and card. Only
        /// the sales, patient, cash and card pickers get keyboard handlers in AttachLayoutEvents;
        /// the insurance pair gets none there.
        /// </summary>
        internal HorizontalStackPanel spSalesAccount = new HorizontalStackPanel();
        internal CustomLabel lblSalesAccount = new CustomLabel();
        internal CustomComboBox comboSalesAccount = new CustomComboBox();
        internal HorizontalStackPanel spInsurance = new HorizontalStackPanel();
        internal CustomLabel lblInsurance = new CustomLabel();
        internal CustomComboBox comboInsurance = new CustomComboBox();
        internal HorizontalStackPanel spInsuranceAccount = new HorizontalStackPanel();
        internal CustomLabel lblInsuranceAccount = new CustomLabel();
        internal CustomComboBox comboInsuranceAccount = new CustomComboBox();
        internal HorizontalStackPanel spPatientAccount = new HorizontalStackPanel();
        internal CustomLabel lblPatientAccount = new CustomLabel();
        /// <summary>
        /// chbxCard_Unchecked disables this picker and, in the same step, enables comboCashAccount.
        /// </summary>
        internal CustomComboBox comboPatientAccount = new CustomComboBox();
        internal HorizontalStackPanel spCashAccount = new HorizontalStackPanel();
        internal CustomLabel lblCashAccount = new CustomLabel();
        internal CustomComboBox comboCashAccount = new CustomComboBox();
        internal HorizontalStackPanel spCardAccount = new HorizontalStackPanel();
        internal CustomLabel lblCardAccount = new CustomLabel();
        internal CustomComboBox comboCardAccount = new CustomComboBox();
        internal HorizontalStackPanel spRefBillNo = new HorizontalStackPanel();
        internal CustomLabel lblRefBillNo = new CustomLabel();
        internal CustomTextBox txtRefBillNo = new CustomTextBox();
        internal HorizontalStackPanel spRefBillDate = new HorizontalStackPanel();
        internal CustomLabel lblRefBillDate = new CustomLabel();
        internal TransDatePicker dpRefBillDate = new TransDatePicker();
        internal HorizontalStackPanel spLRNo = new HorizontalStackPanel();
        internal CustomLabel lblLRNo = new CustomLabel();
        internal CustomTextBox txtLRNo = new CustomTextBox();
        internal HorizontalStackPanel spLRDate = new HorizontalStackPanel();
        internal CustomLabel lblLRDate = new CustomLabel();
        internal TransDatePicker dpLRDate = new TransDatePicker();
        internal HorizontalStackPanel spRemarks = new HorizontalStackPanel();
        internal CustomLabel lblRemarks = new CustomLabel();
        internal CustomTextBox txtRemarks = new CustomTextBox();
        /// <summary>
        /// The five rows from here through spByCard carry only a caption. BuildHeaderLayout places
        /// no input control in any of them.
        /// </summary>
        internal HorizontalStackPanel spInvAddDiscount = new HorizontalStackPanel();
        internal CustomLabel lblInvAddDiscount = new CustomLabel();
        internal HorizontalStackPanel spOperationsAddDiscount = new HorizontalStackPanel();
        internal CustomLabel lblOperationsAddDiscount = new CustomLabel();
        internal HorizontalStackPanel spRmChargesAddDiscount = new HorizontalStackPanel();
        internal CustomLabel lblRmChargesAddDiscount = new CustomLabel();
        internal HorizontalStackPanel spServicesAddDiscount = new HorizontalStackPanel();
        internal CustomLabel lblServicesAddDiscount = new CustomLabel();
        internal HorizontalStackPanel spByCard = new HorizontalStackPanel();
        internal CustomLabel lblByCard = new CustomLabel();
        /// <summary>
        /// Right header chain, mirroring the left one: this group box shows svSummary, which shows
        /// wpSummary. BuildSummaryLayout adds 21 rows to wpSummary.
        /// </summary>
        internal CustomGroupBox gbHeaderSummary = new CustomGroupBox();
        internal CustomScrollViewer svSummary = new CustomScrollViewer();
        internal VerticalWrapPanel wpSummary = new VerticalWrapPanel();
        /// <summary>
        /// Each summary row pairs a caption with a DecimalTextBox, except spRoundoffType, whose
        /// input is the comboRoundoffType picker.
        /// </summary>
        internal HorizontalStackPanel spAdmissionFee = new HorizontalStackPanel();
        internal CustomLabel lblAdmissionFee = new CustomLabel();
        /// <summary>
        /// These summary inputs are only created and placed in this file. Nothing here assigns
        /// their values or binds them to data.
        /// </summary>
        internal DecimalTextBox txtAdmissionFee = new DecimalTextBox();
        internal HorizontalStackPanel spPatientReceipts = new HorizontalStackPanel();
        internal CustomLabel lblPatientReceipts = new CustomLabel();
        internal DecimalTextBox txtPatientReceipts = new DecimalTextBox();
        internal HorizontalStackPanel spInvestigations = new HorizontalStackPanel();
        internal CustomLabel lblInvestigations = new CustomLabel();
        internal DecimalTextBox txtInvestigations = new DecimalTextBox();
        internal HorizontalStackPanel spOperations = new HorizontalStackPanel();
        internal CustomLabel lblOperations = new CustomLabel();
        internal DecimalTextBox txtOperations = new DecimalTextBox();
        internal HorizontalStackPanel spVisitFee = new HorizontalStackPanel();
        internal CustomLabel lblVisitFee = new CustomLabel();
        internal DecimalTextBox txtVisitFee = new DecimalTextBox();
        internal HorizontalStackPanel spMedicines = new HorizontalStackPanel();
        internal CustomLabel lblMedicines = new CustomLabel();
        internal DecimalTextBox txtMedicines = new DecimalTextBox();
        internal HorizontalStackPanel spMedicinesReturns = new HorizontalStackPanel();
        internal CustomLabel lblMedicinesReturns = new CustomLabel();
        internal DecimalTextBox txtMedicinesReturns = new DecimalTextBox();
        internal HorizontalStackPanel spRoomCharges = new HorizontalStackPanel();
        internal CustomLabel lblRoomCharges = new CustomLabel();
        internal DecimalTextBox txtRoomCharges = new DecimalTextBox();
        internal HorizontalStackPanel spOtherServices = new HorizontalStackPanel();
        internal CustomLabel lblOtherServices = new CustomLabel();
        internal DecimalTextBox txtOtherServices = new DecimalTextBox();
        internal HorizontalStackPanel spBillDiscRate = new HorizontalStackPanel();
        internal CustomLabel lblBillDiscRate = new CustomLabel();
        internal DecimalTextBox txtBillDiscRate = new DecimalTextBox();
        internal HorizontalStackPanel spBillDisc = new HorizontalStackPanel();
        internal CustomLabel lblBillDisc = new CustomLabel();
        internal DecimalTextBox txtBillDisc = new DecimalTextBox();
        internal HorizontalStackPanel spRoundoffType = new HorizontalStackPanel();
        internal CustomLabel lblRoundoffType = new CustomLabel();
        internal CustomComboBox comboRoundoffType = new CustomComboBox();
        internal HorizontalStackPanel spRoundoff = new HorizontalStackPanel();
        internal CustomLabel lblRoundoff = new CustomLabel();
        internal DecimalTextBox txtRoundoff = new DecimalTextBox();
        internal HorizontalStackPanel spFinalBillAmount = new HorizontalStackPanel();
        internal CustomLabel lblFinalBillAmount = new CustomLabel();
        internal DecimalTextBox txtFinalBillAmount = new DecimalTextBox();
        internal HorizontalStackPanel spPaidAmount = new HorizontalStackPanel();
        internal CustomLabel lblPaidAmount = new CustomLabel();
        internal DecimalTextBox txtPaidAmount = new DecimalTextBox();
        internal HorizontalStackPanel spBillValue = new HorizontalStackPanel();
        internal CustomLabel lblBillValue = new CustomLabel();
        internal DecimalTextBox txtBillValue = new DecimalTextBox();
        internal HorizontalStackPanel spCash = new HorizontalStackPanel();
        internal CustomLabel lblCash = new CustomLabel();
        internal DecimalTextBox txtCash = new DecimalTextBox();
        internal HorizontalStackPanel spCard = new HorizontalStackPanel();
        internal CustomLabel lblCard = new CustomLabel();
        internal DecimalTextBox txtCard = new DecimalTextBox();
        internal HorizontalStackPanel spTotalAmount = new HorizontalStackPanel();
        internal CustomLabel lblTotalAmount = new CustomLabel();
        internal DecimalTextBox txtTotalAmount = new DecimalTextBox();
        internal HorizontalStackPanel spBalance = new HorizontalStackPanel();
        internal CustomLabel lblBalance = new CustomLabel();
        internal DecimalTextBox txtBalance = new DecimalTextBox();
        internal HorizontalStackPanel spRefund = new HorizontalStackPanel();
        internal CustomLabel lblRefund = new CustomLabel();
        internal DecimalTextBox txtRefund = new DecimalTextBox();
        /// <summary>
        /// Grid in root row 2. Its only child is propertiesTabControl, added without coordinates.
        /// </summary>
        internal CustomGrid tabGrid = new CustomGrid();
        /// <summary>
        /// Tab control whose eight tabs BuildMainLayout adds in this order: patient receipts,
        /// investigations, operations, doctors prescreption, doctors visit, medicines, charges,
        /// services. Code that selects a tab by index depends on this order.
        /// </summary>
        internal CustomTabControl propertiesTabControl = new CustomTabControl();

        /// <summary>
        /// Patient receipts tab. It has no discount strip, and its grid stacks the body, the footer
        /// and a wrap panel in three rows.
        /// </summary>
        internal CustomTabItem PatientReceiptsTabItem = new CustomTabItem();
        internal CustomGrid PatientReceiptsbodyGrid = new CustomGrid();
        /// <summary>
        /// Body grid of five read-only columns. dgFooter4 below has five columns of the
        /// non-read-only types, placed in the same positions.
        /// </summary>
        internal EntryDataGrid dgBody4 = new EntryDataGrid();
        internal EntryDataGridReadOnlyTextColumn dgPRVoucherNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPRRegId = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtPRPatientAccount = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcPRAmount = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcPRNarration = new EntryDataGridReadOnlyTextColumn();
        internal EntryFooterDataGrid dgFooter4 = new EntryFooterDataGrid();
        internal EntryDataGridTextColumn dgtcFtrPRVoucherNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPRRegId = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrPRPatientAccount = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrPRAmount = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrPRNarration = new EntryDataGridTextColumn();
        /// <summary>
        /// Third row under the receipts footer. Nothing is placed inside this panel in this file.
        /// </summary>
        internal System.Windows.Controls.WrapPanel wpCustomRunPatientReceiptsBinding = new System.Windows.Controls.WrapPanel();

        /// <summary>
        /// Investigations tab. Its grid has a discount strip in row 0 and a nested grid in row 1,
        /// and the nested grid stacks the body and the footer.
        /// </summary>
        internal CustomTabItem InvestigationsTabItem = new CustomTabItem();
        internal CustomGrid InvestigationsGrid = new CustomGrid();
        internal CustomGrid gdInvestigationsApply = new CustomGrid();
        /// <summary>
        /// Discount strip chain for investigations: gbBdisc shows svBdisc, which shows
        /// wpInvestigationsApply. That panel holds one stack panel with an empty caption, the
        /// txtIDisc box and the apply button, in that order.
        /// </summary>
        internal CustomGroupBox gbBdisc = new CustomGroupBox();
        internal CustomScrollViewer svBdisc = new CustomScrollViewer();
        internal VerticalWrapPanel wpInvestigationsApply = new VerticalWrapPanel();
        internal HorizontalStackPanel spInvestigationsApply = new HorizontalStackPanel();
        internal CustomLabel lblEmpty1 = new CustomLabel();
        internal CustomTextBox txtIDisc = new CustomTextBox();
        internal CustomButton btnInvestigationsApply = new CustomButton();
        internal CustomGrid InvestigationsbodyGrid = new CustomGrid();
        /// <summary>
        /// Eighteen read-only columns. dgFooter gets eighteen columns added in the matching order,
        /// so footer column k pairs with body column k.
        /// </summary>
        internal EntryDataGrid dgBody = new EntryDataGrid();
        internal EntryDataGridReadOnlyTextColumn dgVoucherNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgInvestigations = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgInvestigationsCode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgInvestigationsDescription = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgIPendingVoucherNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgIPendingDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcIQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcIAmount = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcIGross = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcIDiscRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcIDisc = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcIGMD = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcINet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcBillDiscAfterNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcIFinalNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcINarration = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcINarration1 = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcINarration2 = new EntryDataGridReadOnlyTextColumn();
        internal EntryFooterDataGrid dgFooter = new EntryFooterDataGrid();
        internal EntryDataGridTextColumn dgtcFtrVoucherNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrInvestigations = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrICode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrIDescription = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrIPendingVoucherNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrIPendingVoucherDate = new EntryDataGridTextColumn();
        internal EntryDataGridQtyColumn dgtcFtrQty = new EntryDataGridQtyColumn();
        internal EntryDataGridAmountColumn dgtcFtrAmount = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrFGross = new EntryDataGridAmountColumn();
        internal EntryDataGridPercentageColumn dgtcFtrDiscRate = new EntryDataGridPercentageColumn();
        internal EntryDataGridAmountColumn dgtcFtrDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrFGMD = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrNet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtIBillDiscAfterNet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrIFinalNet = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrNarration2 = new EntryDataGridTextColumn();

        /// <summary>
        /// Operations tab, built in the same two-row shape as investigations, with bodyGrid5 as the
        /// nested grid for the body and the footer.
        /// </summary>
        internal CustomTabItem OperationsTabItem = new CustomTabItem();
        internal CustomGrid OperationsbodyGrid = new CustomGrid();
        internal CustomGrid gdOperationsApply = new CustomGrid();
        internal CustomGroupBox gbBdisc1 = new CustomGroupBox();
        internal CustomScrollViewer svBdisc1 = new CustomScrollViewer();
        internal VerticalWrapPanel wpOperationsApply = new VerticalWrapPanel();
        internal HorizontalStackPanel spOperationsApply = new HorizontalStackPanel();
        internal CustomLabel lblEmpty2 = new CustomLabel();
        /// <summary>
        /// The operations discount input is a DecimalTextBox. The investigations and charges
        /// discount inputs are CustomTextBox controls, and the services input is also a
        /// DecimalTextBox.
        /// </summary>
        internal DecimalTextBox txtODisc = new DecimalTextBox();
        internal CustomButton btnOperationsApply = new CustomButton();
        internal CustomGrid bodyGrid5 = new CustomGrid();
        /// <summary>
        /// Twenty-one read-only columns. dgFooter5 gets twenty-one columns in the same order.
        /// </summary>
        internal EntryDataGrid dgBody5 = new EntryDataGrid();
        internal EntryDataGridReadOnlyTextColumn dgOVoucherNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgODoctors = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgOOperations = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgOperationsCode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgOperationsDescription = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgOperationDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgOperationTime = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgOPendingVoucherNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgOPendingDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcOQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcOAmount = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcOGross = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcODiscRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcODisc = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcOGMD = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcONet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcOBillDiscAfterNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcOFinalNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcONarration = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcONarration1 = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcONarration2 = new EntryDataGridReadOnlyTextColumn();
        internal EntryFooterDataGrid dgFooter5 = new EntryFooterDataGrid();
        internal EntryDataGridTextColumn dgtcFtrOVoucherNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrODoctors = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrOerations = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrOCode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrODescription = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrOperationDate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrOperationTime = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrOPendingVoucherNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrOPendingVoucherDate = new EntryDataGridTextColumn();
        internal EntryDataGridQtyColumn dgtcFtrOQty = new EntryDataGridQtyColumn();
        internal EntryDataGridAmountColumn dgtcFtrOAmount = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrOGross = new EntryDataGridAmountColumn();
        internal EntryDataGridPercentageColumn dgtcFtrODiscRate = new EntryDataGridPercentageColumn();
        internal EntryDataGridAmountColumn dgtcFtrODisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrOGMD = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrONet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrOBillDiscAfterNet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrOFinalNet = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrONarration = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrONarration1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrONarration2 = new EntryDataGridTextColumn();

        /// <summary>
        /// Doctors prescreption tab. It is wrapped in its own scroll viewer, has no discount strip,
        /// and its body and footer have eleven columns each.
        /// </summary>
        internal CustomTabItem DoctorsPrescreptionTabItem = new CustomTabItem();
        internal CustomScrollViewer svdgDoctorsPrescreption = new CustomScrollViewer();
        internal CustomGrid DoctorsPrescreptionbodyGrid = new CustomGrid();
        internal EntryDataGrid dgBody6 = new EntryDataGrid();
        internal EntryDataGridReadOnlyTextColumn dgVPVoucherNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgVPDoctors = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgVPVisitDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgVPVisitTime = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgVPMedicines = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVPQty = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyTextColumn dgRoute = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgFrequency = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgFood = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgDuration = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgNarration = new EntryDataGridReadOnlyTextColumn();
        internal EntryFooterDataGrid dgFooter6 = new EntryFooterDataGrid();
        internal EntryDataGridTextColumn dgtcFtrVPVoucherNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVPDoctors = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVPVisitDate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVPVisitTime = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVPMedicines = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrVPQty = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrVPRoute = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVPFrequency = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVPFood = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVPDuration = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVPNarration = new EntryDataGridTextColumn();

        /// <summary>
        /// Doctors visit tab. A scroll viewer holds a grid that stacks the body, the footer and a
        /// wrap panel, with seven columns in each data grid.
        /// </summary>
        internal CustomTabItem DoctorsVisitTabItem = new CustomTabItem();
        internal CustomScrollViewer svdgDoctorsVisit = new CustomScrollViewer();
        internal CustomGrid DoctorsVisitbodyGrid = new CustomGrid();
        internal EntryDataGrid dgBody7 = new EntryDataGrid();
        internal EntryDataGridReadOnlyTextColumn dgVVoucherNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgVDoctors = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVisitFee = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVisitCash = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVisitCard = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVisitTotalAmount = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVisitBalance = new EntryDataGridReadOnlyAmountColumn();
        internal EntryFooterDataGrid dgFooter7 = new EntryFooterDataGrid();
        internal EntryDataGridTextColumn dgtcFtrVVoucherNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrVDoctors = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgFtrVisitFee = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrVisitCash = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrVisitCard = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrVisitTotalAmount = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrVisitBalance = new EntryDataGridAmountColumn();
        internal System.Windows.Controls.WrapPanel wpCustomRunDoctorVisitBinding = new System.Windows.Controls.WrapPanel();

        /// <summary>
        /// Medicines tab. A scroll viewer holds a grid that stacks the body, the footer and a wrap
        /// panel. This tab has no discount strip.
        /// </summary>
        internal CustomTabItem MedicinesTabItem = new CustomTabItem();
        internal CustomScrollViewer svdgMedicines = new CustomScrollViewer();
        internal CustomGrid MedicinesbodyGrid = new CustomGrid();
        /// <summary>
        /// Twenty-seven read-only columns, the widest body grid in this control. dgFooter1 carries
        /// twenty-seven columns in the same order.
        /// </summary>
        internal EntryDataGrid dgBody1 = new EntryDataGrid();
        internal EntryDataGridReadOnlyTextColumn dgMedicines = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgMedicinesCode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgMedicinesDescription = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgPendingVoucherNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgPendingDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgUnit = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcMConversionQty = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcMQty = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcConversionRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGross = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcDiscRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcDisc = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcGMD = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSTRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcST = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcVATInCC = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyRateColumn dgtcCSTRate = new EntryDataGridReadOnlyRateColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCST = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCessRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcCess = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcMNarration = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcMNarration1 = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcMNarration2 = new EntryDataGridReadOnlyTextColumn();
        internal EntryFooterDataGrid dgFooter1 = new EntryFooterDataGrid();
        internal EntryDataGridTextColumn dgtcFtrMedicines = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrMCode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrMDescription = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrMPendingVoucherNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrMPendingVoucherDate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrunit = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrMCQty = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrMQty = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrMRate = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrMConversionRate = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrMGross = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrMDiscRate = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrMDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrMGMD = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrSTRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrST = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrVATRate = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcFtrVAT = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrVATInCC = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrCSTRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrCST = new EntryDataGridAmountColumn();
        internal EntryDataGridRateColumn dgtcFtrCessRate = new EntryDataGridRateColumn();
        internal EntryDataGridAmountColumn dgtcFtrCess = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrMNet = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrMNarration = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrMNarration1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrMNarration2 = new EntryDataGridTextColumn();
        internal System.Windows.Controls.WrapPanel wpCustomRunMedicinesBinding = new System.Windows.Controls.WrapPanel();

        /// <summary>
        /// Charges tab. Unlike the investigations, operations and services tabs, the whole tab,
        /// discount strip included, sits inside the svBdisc2 scroll viewer.
        /// </summary>
        internal CustomTabItem ChargesTabItem = new CustomTabItem();
        internal CustomScrollViewer svBdisc2 = new CustomScrollViewer();
        internal CustomGrid ChargesbodyGrid = new CustomGrid();
        /// <summary>
        /// Discount strip for charges, built from gbBdisc2, svdisc2, wpChargesApply and spApply.
        /// Its input is txtDisc and its button is btnApply.
        /// </summary>
        internal CustomGrid gdApply = new CustomGrid();
        internal CustomGroupBox gbBdisc2 = new CustomGroupBox();
        internal CustomScrollViewer svdisc2 = new CustomScrollViewer();
        internal VerticalWrapPanel wpChargesApply = new VerticalWrapPanel();
        internal HorizontalStackPanel spApply = new HorizontalStackPanel();
        internal CustomLabel lblEmpty3 = new CustomLabel();
        internal CustomTextBox txtDisc = new CustomTextBox();
        internal CustomButton btnApply = new CustomButton();
        internal CustomGrid gdBody = new CustomGrid();
        /// <summary>
        /// Sixteen body columns. The last one, dgtcRCOverView, is the only template column in this
        /// control, and dgFooter3 puts the text column dgftrOverView in that position.
        /// </summary>
        internal EntryDataGrid dgBody3 = new EntryDataGrid();
        internal EntryDataGridReadOnlyTextColumn dgRCVoucherNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgPatientRoom = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgPatientRoomType = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgRoomChargesCode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgRoomChargesDescription = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgRoomCharges = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgRoomCheckInDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgRoomCheckInTime = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgRoomCheckOutDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgRoomCheckOutTime = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcRoomChargesAmount = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyTextColumn dgAdmittedDays = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcRoomChargesNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcRoomAddlDisc = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcRoomFinalNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridTemplateColumn dgtcRCOverView = new EntryDataGridTemplateColumn();
        internal EntryFooterDataGrid dgFooter3 = new EntryFooterDataGrid();
        internal EntryDataGridTextColumn dgftrVoucher = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgftrPatientRoom = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgftrPatientRoomType = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrRCCode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrRCDescription = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgftrCharges = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgftrCheckInDate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgftrCheckInTime = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgftrCheckOutDate = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgftrCheckOutTime = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrChargesAmount = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgftrAdmittedDays = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcftrChargesNet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrChargesAddlDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcftrChargesFinalNet = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgftrOverView = new EntryDataGridTextColumn();

        /// <summary>
        /// Services tab. A discount strip sits in row 0 and bodyGrid in row 1; bodyGrid stacks the
        /// body, the footer and a wrap panel.
        /// </summary>
        internal CustomTabItem ServicesTabItem = new CustomTabItem();
        internal CustomGrid ServicesbodyGrid = new CustomGrid();
        internal CustomGrid gdServicesApply = new CustomGrid();
        internal CustomGroupBox gbBdisc3 = new CustomGroupBox();
        internal CustomScrollViewer svBdisc3 = new CustomScrollViewer();
        internal VerticalWrapPanel wpServicesApply = new VerticalWrapPanel();
        internal HorizontalStackPanel spServicesApply = new HorizontalStackPanel();
        /// <summary>
        /// The caption of the services strip is lblSDisc. The other three strips use an lblEmpty*
        /// label in this place.
        /// </summary>
        internal CustomLabel lblSDisc = new CustomLabel();
        internal DecimalTextBox txtSDisc = new DecimalTextBox();
        internal CustomButton btnServicesApply = new CustomButton();
        internal CustomGrid bodyGrid = new CustomGrid();
        /// <summary>
        /// Eighteen read-only columns. dgFooter2 adds eighteen columns in the matching order.
        /// </summary>
        internal EntryDataGrid dgBody2 = new EntryDataGrid();
        internal EntryDataGridReadOnlyTextColumn dgSSVoucherNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgSServices = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgSServicesCode = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgServicesDescription = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgSPendingVoucherNo = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgSPendingDate = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyQtyColumn dgtcSQty = new EntryDataGridReadOnlyQtyColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSAmount = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSGross = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSDiscRate = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSDisc = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSGMD = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSBillDiscAfterNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyAmountColumn dgtcSFinalNet = new EntryDataGridReadOnlyAmountColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSNarration = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSNarration1 = new EntryDataGridReadOnlyTextColumn();
        internal EntryDataGridReadOnlyTextColumn dgtcSNarration2 = new EntryDataGridReadOnlyTextColumn();
        internal EntryFooterDataGrid dgFooter2 = new EntryFooterDataGrid();
        internal EntryDataGridTextColumn dgtcFtrOSVoucherNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrOServices = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrOSCode = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrOSDescription = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrOSPendingVoucherNo = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrOSPendingVoucherDate = new EntryDataGridTextColumn();
        internal EntryDataGridQtyColumn dgtcFtrSQty = new EntryDataGridQtyColumn();
        internal EntryDataGridAmountColumn dgtcFtrSAmount = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrSGross = new EntryDataGridAmountColumn();
        internal EntryDataGridPercentageColumn dgtcFtrSDiscRate = new EntryDataGridPercentageColumn();
        internal EntryDataGridAmountColumn dgtcFtrSDisc = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrSGMD = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrSNet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrSBillDiscAfterNet = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcFtrSFinalNet = new EntryDataGridAmountColumn();
        internal EntryDataGridTextColumn dgtcFtrSNarration = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSNarration1 = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcFtrSNarration2 = new EntryDataGridTextColumn();
        /// <summary>
        /// Third row of bodyGrid. It sits inside the nested grid, not directly in ServicesbodyGrid.
        /// </summary>
        internal System.Windows.Controls.WrapPanel wpCustomRunServicesBinding = new System.Windows.Controls.WrapPanel();

        #endregion

        #region WPF Events
        #endregion

        # region Methods

        #region Layout Methods

        /// <summary>
        /// Runs the builders in a fixed order. BuildMainLayout comes first, so every tab item is
        /// already in the tab control when its builder sets its Content. The header and summary
        /// panes and the eight tabs follow, then event wiring, and only then does the tree become
        /// Content. It must run once per instance. Every element is a field, and a second run would
        /// add the same elements and row or column definitions again, which WPF rejects because
        /// each can belong to only one parent collection.
        /// </summary>
        public void InitializeComponent()
        {
            BuildMainLayout();
            BuildHeaderLayout();
            BuildSummaryLayout();
            BuildPatientReceiptsTab();
            BuildInvestigationsTab();
            BuildOperationsTab();
            BuildDoctorsPrescreptionTab();
            BuildDoctorsVisitTab();
            BuildMedicinesTab();
            BuildChargesTab();
            BuildServicesTab();
            AttachLayoutEvents();
            Content = mainGridPanel;
        }

        /// <summary>
        /// Creates the skeleton: the three root rows, the voucher strip, the header grid with its
        /// two-column split, and the tab control with its eight tab items, all still empty. The tab
        /// builders fill in the tab content later.
        /// </summary>
        private void BuildMainLayout()
        {
            // Rows are appended, so their indices follow call order: voucherhdr is 0, RDHeader is
            // 1 and RDBody is 2. The PlaceInGrid calls below rely on these indices.
            mainGridPanel.RowDefinitions.Add(voucherhdr);
            mainGridPanel.RowDefinitions.Add(RDHeader);
            mainGridPanel.RowDefinitions.Add(RDBody);
            // For example, PlaceInGrid(mainGridPanel, headerGrid, 1, 0) sets Grid.Row to 1 and
            // Grid.Column to 0 on headerGrid before adding it, which puts it in the RDHeader row.
            PlaceInGrid(mainGridPanel, wpVoucherDisplay, 0, 0);
            PlaceInGrid(mainGridPanel, headerGrid, 1, 0);
            PlaceInGrid(mainGridPanel, tabGrid, 2, 0);

            // Children of a WrapPanel are laid out in insertion order, so lblEmpty comes before
            // the card check box.
            AddChildren(wpVoucherDisplay, lblEmpty, chbxCard);

            // hrd becomes row 0 and RDCW row 1. Only row 1 is given content here.
            headerGrid.RowDefinitions.Add(hrd);
            headerGrid.RowDefinitions.Add(RDCW);
            PlaceInGrid(headerGrid, gbFinalBillCW, 1, 0);

            // Added without Grid.Row or Grid.Column, so gdheader takes the default cell (0, 0).
            gbFinalBillCW.Children.Add(gdheader);
            // CDHeader becomes column 0 and CDSummary column 1. These are the indices the next two
            // PlaceInGrid calls use.
            gdheader.ColumnDefinitions.Add(CDHeader);
            gdheader.ColumnDefinitions.Add(CDSummary);
            PlaceInGrid(gdheader, gbFinalBill, 0, 0);
            PlaceInGrid(gdheader, gbHeaderSummary, 0, 1);

            // The tab control is added without coordinates and fills tabGrid's single default
            // cell.
            tabGrid.Children.Add(propertiesTabControl);
            // Insertion order here sets both the on-screen tab order and the Items index, from
            // receipts at 0 to services at 7. Reordering these lines changes any index-based tab
            // selection.
            propertiesTabControl.Items.Add(PatientReceiptsTabItem);
            propertiesTabControl.Items.Add(InvestigationsTabItem);
            propertiesTabControl.Items.Add(OperationsTabItem);
            propertiesTabControl.Items.Add(DoctorsPrescreptionTabItem);
            propertiesTabControl.Items.Add(DoctorsVisitTabItem);
            propertiesTabControl.Items.Add(MedicinesTabItem);
            propertiesTabControl.Items.Add(ChargesTabItem);
            propertiesTabControl.Items.Add(ServicesTabItem);
        }

        /// <summary>
        /// Fills the left header pane. It builds the group box, scroll viewer and wrap panel chain,
        /// adds the 28 rows in display order, and then gives each row a caption and, for the first
        /// 23 rows, an input.
        /// </summary>
        private void BuildHeaderLayout()
        {
            // The group box shows the scroll viewer, and the scroll viewer shows wpHeader. Each
            // Content assignment makes its value the single child of that control.
            gbFinalBill.Content = svFinalBill;
            svFinalBill.Content = wpHeader;

            // The order of this list is the order the rows appear in the wrap panel. To move a
            // header field on screen, move its sp* argument here.
            AddChildren(wpHeader, spAdmittedDate, spDate, spBranch, spPriceList, spGetPendings, spInPatientNo,
                spDoctor, spRefDoctor, spCheckInDate, spCheckInTime, spCheckOutDate, spCheckOutTime,
                spSalesAccount, spInsurance, spInsuranceAccount, spPatientAccount, spCashAccount, spCardAccount,
                spRefBillNo, spRefBillDate, spLRNo, spLRDate, spRemarks, spInvAddDiscount,
                spOperationsAddDiscount, spRmChargesAddDiscount, spServicesAddDiscount, spByCard);

            // Each call adds the caption first and the input second, so the caption comes before
            // its input in the panel's child order.
            AddChildren(spAdmittedDate, lblAdmittedDate, dpAdmittedDate);
            AddChildren(spDate, lblDate, dpDate);
            AddChildren(spBranch, lblBranch, comboBranch);
            AddChildren(spPriceList, lblPriceList, comboPriceList);
            AddChildren(spGetPendings, lblPendingsData, btnGetPendingsData);
            AddChildren(spInPatientNo, lblInPatientNo, txtInPatientNo);
            AddChildren(spDoctor, lblDoctor, txtDoctor);
            AddChildren(spRefDoctor, lblRefDoctor, txtRefDoctor);
            AddChildren(spCheckInDate, lblCheckInDate, txtCheckInDate);
            AddChildren(spCheckInTime, lblCheckInTime, txtCheckInTime);
            AddChildren(spCheckOutDate, lblCheckOutDate, dpCheckOutDate);
            AddChildren(spCheckOutTime, lblCheckOutTime, txtCheckOutTime);
            AddChildren(spSalesAccount, lblSalesAccount, comboSalesAccount);
            AddChildren(spInsurance, lblInsurance, comboInsurance);
            AddChildren(spInsuranceAccount, lblInsuranceAccount, comboInsuranceAccount);
            AddChildren(spPatientAccount, lblPatientAccount, comboPatientAccount);
            AddChildren(spCashAccount, lblCashAccount, comboCashAccount);
            AddChildren(spCardAccount, lblCardAccount, comboCardAccount);
            AddChildren(spRefBillNo, lblRefBillNo, txtRefBillNo);
            AddChildren(spRefBillDate, lblRefBillDate, dpRefBillDate);
            AddChildren(spLRNo, lblLRNo, txtLRNo);
            AddChildren(spLRDate, lblLRDate, dpLRDate);
            AddChildren(spRemarks, lblRemarks, txtRemarks);
            // These five rows get only a caption. This method places no input control in them.
            AddChildren(spInvAddDiscount, lblInvAddDiscount);
            AddChildren(spOperationsAddDiscount, lblOperationsAddDiscount);
            AddChildren(spRmChargesAddDiscount, lblRmChargesAddDiscount);
            AddChildren(spServicesAddDiscount, lblServicesAddDiscount);
            AddChildren(spByCard, lblByCard);
        }

        /// <summary>
        /// Fills the right summary pane. It uses the same group box, scroll viewer and wrap panel
        /// chain as the header, with 21 caption-and-input rows.
        /// </summary>
        private void BuildSummaryLayout()
        {
            // The chain runs gbHeaderSummary, then svSummary, then wpSummary, mirroring the left
            // pane.
            gbHeaderSummary.Content = svSummary;
            svSummary.Content = wpSummary;

            // Display order of the 21 summary rows, from admission fee first to refund last.
            AddChildren(wpSummary, spAdmissionFee, spPatientReceipts, spInvestigations, spOperations, spVisitFee,
                spMedicines, spMedicinesReturns, spRoomCharges, spOtherServices, spBillDiscRate, spBillDisc,
                spRoundoffType, spRoundoff, spFinalBillAmount, spPaidAmount, spBillValue, spCash, spCard,
                spTotalAmount, spBalance, spRefund);

            // Every summary row gets one caption and one input. All inputs are DecimalTextBox
            // controls except comboRoundoffType.
            AddChildren(spAdmissionFee, lblAdmissionFee, txtAdmissionFee);
            AddChildren(spPatientReceipts, lblPatientReceipts, txtPatientReceipts);
            AddChildren(spInvestigations, lblInvestigations, txtInvestigations);
            AddChildren(spOperations, lblOperations, txtOperations);
            AddChildren(spVisitFee, lblVisitFee, txtVisitFee);
            AddChildren(spMedicines, lblMedicines, txtMedicines);
            AddChildren(spMedicinesReturns, lblMedicinesReturns, txtMedicinesReturns);
            AddChildren(spRoomCharges, lblRoomCharges, txtRoomCharges);
            AddChildren(spOtherServices, lblOtherServices, txtOtherServices);
            AddChildren(spBillDiscRate, lblBillDiscRate, txtBillDiscRate);
            AddChildren(spBillDisc, lblBillDisc, txtBillDisc);
            AddChildren(spRoundoffType, lblRoundoffType, comboRoundoffType);
            AddChildren(spRoundoff, lblRoundoff, txtRoundoff);
            AddChildren(spFinalBillAmount, lblFinalBillAmount, txtFinalBillAmount);
            AddChildren(spPaidAmount, lblPaidAmount, txtPaidAmount);
            AddChildren(spBillValue, lblBillValue, txtBillValue);
            AddChildren(spCash, lblCash, txtCash);
            AddChildren(spCard, lblCard, txtCard);
            AddChildren(spTotalAmount, lblTotalAmount, txtTotalAmount);
            AddChildren(spBalance, lblBalance, txtBalance);
            AddChildren(spRefund, lblRefund, txtRefund);
        }

        /// <summary>
        /// Builds the patient receipts tab: three stacked rows for the body grid, the footer grid
        /// and the wrap panel, then five columns in each data grid.
        /// </summary>
        private void BuildPatientReceiptsTab()
        {
            // The tab shows PatientReceiptsbodyGrid directly, with no scroll viewer around it.
            PatientReceiptsTabItem.Content = PatientReceiptsbodyGrid;
            // Creates rows 0, 1 and 2 and places dgBody4, dgFooter4 and the wrap panel in them, in
            // argument order.
            StackInGrid(PatientReceiptsbodyGrid, dgBody4, dgFooter4, wpCustomRunPatientReceiptsBinding);

            // Columns in dgBody4 and dgFooter4 pair up by position: voucher number, reg id,
            // patient account, amount and narration.
            dgBody4.Columns.Add(dgPRVoucherNo);
            dgBody4.Columns.Add(dgtcPRRegId);
            dgBody4.Columns.Add(dgtPRPatientAccount);
            dgBody4.Columns.Add(dgtcPRAmount);
            dgBody4.Columns.Add(dgtcPRNarration);

            // Footer columns in the same five positions as the body. Adding a body column means
            // adding its footer partner at the same index.
            dgFooter4.Columns.Add(dgtcFtrPRVoucherNo);
            dgFooter4.Columns.Add(dgtcFtrPRRegId);
            dgFooter4.Columns.Add(dgtcFtrPRPatientAccount);
            dgFooter4.Columns.Add(dgtcFtrPRAmount);
            dgFooter4.Columns.Add(dgtcFtrPRNarration);
        }

        /// <summary>
        /// Builds the investigations tab with two levels of stacking. The tab grid gets the
        /// discount strip in row 0 and a nested grid in row 1, and the nested grid gets the body in
        /// row 0 and the footer in row 1.
        /// </summary>
        private void BuildInvestigationsTab()
        {
            // The tab shows InvestigationsGrid directly, with no outer scroll viewer.
            InvestigationsTabItem.Content = InvestigationsGrid;
            // Two arguments make two new rows: gdInvestigationsApply goes in row 0 and
            // InvestigationsbodyGrid in row 1.
            StackInGrid(InvestigationsGrid, gdInvestigationsApply, InvestigationsbodyGrid);

            // Strip chain: grid, then group box, then scroll viewer, then wrap panel, then one
            // stack panel.
            gdInvestigationsApply.Children.Add(gbBdisc);
            gbBdisc.Content = svBdisc;
            svBdisc.Content = wpInvestigationsApply;
            AddChildren(wpInvestigationsApply, spInvestigationsApply);
            // Child order inside the strip is the empty caption, then the discount text box, then
            // the apply button.
            AddChildren(spInvestigationsApply, lblEmpty1, txtIDisc, btnInvestigationsApply);

            // This fills the nested grid, not InvestigationsGrid, so its row indices start again
            // at 0.
            StackInGrid(InvestigationsbodyGrid, dgBody, dgFooter);

            // Eighteen body columns. The footer list below must keep the same count and order, or
            // the positional pairing with the footer breaks.
            dgBody.Columns.Add(dgVoucherNo);
            dgBody.Columns.Add(dgInvestigations);
            dgBody.Columns.Add(dgInvestigationsCode);
            dgBody.Columns.Add(dgInvestigationsDescription);
            dgBody.Columns.Add(dgIPendingVoucherNo);
            dgBody.Columns.Add(dgIPendingDate);
            dgBody.Columns.Add(dgtcIQty);
            dgBody.Columns.Add(dgtcIAmount);
            dgBody.Columns.Add(dgtcIGross);
            dgBody.Columns.Add(dgtcIDiscRate);
            dgBody.Columns.Add(dgtcIDisc);
            dgBody.Columns.Add(dgtcIGMD);
            dgBody.Columns.Add(dgtcINet);
            dgBody.Columns.Add(dgtcBillDiscAfterNet);
            dgBody.Columns.Add(dgtcIFinalNet);
            dgBody.Columns.Add(dgtcINarration);
            dgBody.Columns.Add(dgtcINarration1);
            dgBody.Columns.Add(dgtcINarration2);

            // Footer columns in the same eighteen positions as the body, from voucher number first
            // to narration 2 last.
            dgFooter.Columns.Add(dgtcFtrVoucherNo);
            dgFooter.Columns.Add(dgtcFtrInvestigations);
            dgFooter.Columns.Add(dgtcFtrICode);
            dgFooter.Columns.Add(dgtcFtrIDescription);
            dgFooter.Columns.Add(dgtcFtrIPendingVoucherNo);
            dgFooter.Columns.Add(dgtcFtrIPendingVoucherDate);
            dgFooter.Columns.Add(dgtcFtrQty);
            dgFooter.Columns.Add(dgtcFtrAmount);
            dgFooter.Columns.Add(dgtcFtrFGross);
            dgFooter.Columns.Add(dgtcFtrDiscRate);
            dgFooter.Columns.Add(dgtcFtrDisc);
            dgFooter.Columns.Add(dgtcFtrFGMD);
            dgFooter.Columns.Add(dgtcFtrNet);
            dgFooter.Columns.Add(dgtcFtIBillDiscAfterNet);
            dgFooter.Columns.Add(dgtcFtrIFinalNet);
            dgFooter.Columns.Add(dgtcFtrNarration);
            dgFooter.Columns.Add(dgtcFtrNarration1);
            dgFooter.Columns.Add(dgtcFtrNarration2);
        }

        /// <summary>
        /// Builds the operations tab the same way as investigations: the discount strip in row 0,
        /// and in row 1 the nested bodyGrid5 holding the body and the footer.
        /// </summary>
        private void BuildOperationsTab()
        {
            // The tab shows OperationsbodyGrid directly, with no outer scroll viewer.
            OperationsTabItem.Content = OperationsbodyGrid;
            // gdOperationsApply goes in row 0 and bodyGrid5 in row 1.
            StackInGrid(OperationsbodyGrid, gdOperationsApply, bodyGrid5);

            // Strip chain for operations: gbBdisc1, then svBdisc1, then wpOperationsApply, then
            // spOperationsApply.
            gdOperationsApply.Children.Add(gbBdisc1);
            gbBdisc1.Content = svBdisc1;
            svBdisc1.Content = wpOperationsApply;
            AddChildren(wpOperationsApply, spOperationsApply);
            // Strip children in order: the empty caption, txtODisc and btnOperationsApply.
            AddChildren(spOperationsApply, lblEmpty2, txtODisc, btnOperationsApply);

            // Nested rows: dgBody5 in row 0 and dgFooter5 in row 1.
            StackInGrid(bodyGrid5, dgBody5, dgFooter5);

            // Twenty-one columns: voucher, doctors, operations, code, description, date, time,
            // pending voucher and pending date, then quantity through final net, then three
            // narrations.
            dgBody5.Columns.Add(dgOVoucherNo);
            dgBody5.Columns.Add(dgODoctors);
            dgBody5.Columns.Add(dgOOperations);
            dgBody5.Columns.Add(dgOperationsCode);
            dgBody5.Columns.Add(dgOperationsDescription);
            dgBody5.Columns.Add(dgOperationDate);
            dgBody5.Columns.Add(dgOperationTime);
            dgBody5.Columns.Add(dgOPendingVoucherNo);
            dgBody5.Columns.Add(dgOPendingDate);
            dgBody5.Columns.Add(dgtcOQty);
            dgBody5.Columns.Add(dgtcOAmount);
            dgBody5.Columns.Add(dgtcOGross);
            dgBody5.Columns.Add(dgtcODiscRate);
            dgBody5.Columns.Add(dgtcODisc);
            dgBody5.Columns.Add(dgtcOGMD);
            dgBody5.Columns.Add(dgtcONet);
            dgBody5.Columns.Add(dgtcOBillDiscAfterNet);
            dgBody5.Columns.Add(dgtcOFinalNet);
            dgBody5.Columns.Add(dgtcONarration);
            dgBody5.Columns.Add(dgtcONarration1);
            dgBody5.Columns.Add(dgtcONarration2);

            // The footer mirrors the twenty-one body positions in the same order.
            dgFooter5.Columns.Add(dgtcFtrOVoucherNo);
            dgFooter5.Columns.Add(dgtcFtrODoctors);
            dgFooter5.Columns.Add(dgtcFtrOerations);
            dgFooter5.Columns.Add(dgtcFtrOCode);
            dgFooter5.Columns.Add(dgtcFtrODescription);
            dgFooter5.Columns.Add(dgtcFtrOperationDate);
            dgFooter5.Columns.Add(dgtcFtrOperationTime);
            dgFooter5.Columns.Add(dgtcFtrOPendingVoucherNo);
            dgFooter5.Columns.Add(dgtcFtrOPendingVoucherDate);
            dgFooter5.Columns.Add(dgtcFtrOQty);
            dgFooter5.Columns.Add(dgtcFtrOAmount);
            dgFooter5.Columns.Add(dgtcFtrOGross);
            dgFooter5.Columns.Add(dgtcFtrODiscRate);
            dgFooter5.Columns.Add(dgtcFtrODisc);
            dgFooter5.Columns.Add(dgtcFtrOGMD);
            dgFooter5.Columns.Add(dgtcFtrONet);
            dgFooter5.Columns.Add(dgtcFtrOBillDiscAfterNet);
            dgFooter5.Columns.Add(dgtcFtrOFinalNet);
            dgFooter5.Columns.Add(dgtcFtrONarration);
            dgFooter5.Columns.Add(dgtcFtrONarration1);
            dgFooter5.Columns.Add(dgtcFtrONarration2);
        }

        /// <summary>
        /// Builds the doctors prescreption tab: a scroll viewer around a grid that stacks the body
        /// and the footer, with eleven columns each and no discount strip.
        /// </summary>
        private void BuildDoctorsPrescreptionTab()
        {
            // Here the scroll viewer is the tab content and the grid sits inside it. The receipts,
            // investigations, operations and services tabs instead use their grid itself as
            // content.
            DoctorsPrescreptionTabItem.Content = svdgDoctorsPrescreption;
            svdgDoctorsPrescreption.Content = DoctorsPrescreptionbodyGrid;
            // Two rows: dgBody6 in row 0 and dgFooter6 in row 1.
            StackInGrid(DoctorsPrescreptionbodyGrid, dgBody6, dgFooter6);

            // Eleven columns, from voucher number through doctors, visit date and time, medicines
            // and quantity, then route, frequency, food, duration and narration.
            dgBody6.Columns.Add(dgVPVoucherNo);
            dgBody6.Columns.Add(dgVPDoctors);
            dgBody6.Columns.Add(dgVPVisitDate);
            dgBody6.Columns.Add(dgVPVisitTime);
            dgBody6.Columns.Add(dgVPMedicines);
            dgBody6.Columns.Add(dgtcVPQty);
            dgBody6.Columns.Add(dgRoute);
            dgBody6.Columns.Add(dgFrequency);
            dgBody6.Columns.Add(dgFood);
            dgBody6.Columns.Add(dgDuration);
            dgBody6.Columns.Add(dgNarration);

            // The footer repeats the eleven body positions in the same order.
            dgFooter6.Columns.Add(dgtcFtrVPVoucherNo);
            dgFooter6.Columns.Add(dgtcFtrVPDoctors);
            dgFooter6.Columns.Add(dgtcFtrVPVisitDate);
            dgFooter6.Columns.Add(dgtcFtrVPVisitTime);
            dgFooter6.Columns.Add(dgtcFtrVPMedicines);
            dgFooter6.Columns.Add(dgtcFtrVPQty);
            dgFooter6.Columns.Add(dgtcFtrVPRoute);
            dgFooter6.Columns.Add(dgtcFtrVPFrequency);
            dgFooter6.Columns.Add(dgtcFtrVPFood);
            dgFooter6.Columns.Add(dgtcFtrVPDuration);
            dgFooter6.Columns.Add(dgtcFtrVPNarration);
        }

        /// <summary>
        /// Builds the doctors visit tab: a scroll viewer around a grid that stacks the body, the
        /// footer and a wrap panel, with seven columns in each data grid.
        /// </summary>
        private void BuildDoctorsVisitTab()
        {
            // The scroll viewer is the tab content, and DoctorsVisitbodyGrid is its content.
            DoctorsVisitTabItem.Content = svdgDoctorsVisit;
            svdgDoctorsVisit.Content = DoctorsVisitbodyGrid;
            // Three rows: dgBody7 in row 0, dgFooter7 in row 1 and wpCustomRunDoctorVisitBinding
            // in row 2.
            StackInGrid(DoctorsVisitbodyGrid, dgBody7, dgFooter7, wpCustomRunDoctorVisitBinding);

            // Voucher and doctors, followed by five read-only amount columns: visit fee, cash,
            // card, total amount and balance.
            dgBody7.Columns.Add(dgVVoucherNo);
            dgBody7.Columns.Add(dgVDoctors);
            dgBody7.Columns.Add(dgtcVisitFee);
            dgBody7.Columns.Add(dgtcVisitCash);
            dgBody7.Columns.Add(dgtcVisitCard);
            dgBody7.Columns.Add(dgtcVisitTotalAmount);
            dgBody7.Columns.Add(dgtcVisitBalance);

            // Footer in the same seven positions. Its fee column field is named dgFtrVisitFee
            // rather than dgtcFtr..., so search under both prefixes when tracing footer columns.
            dgFooter7.Columns.Add(dgtcFtrVVoucherNo);
            dgFooter7.Columns.Add(dgtcFtrVDoctors);
            dgFooter7.Columns.Add(dgFtrVisitFee);
            dgFooter7.Columns.Add(dgtcFtrVisitCash);
            dgFooter7.Columns.Add(dgtcFtrVisitCard);
            dgFooter7.Columns.Add(dgtcFtrVisitTotalAmount);
            dgFooter7.Columns.Add(dgtcFtrVisitBalance);
        }

        /// <summary>
        /// Builds the medicines tab: a scroll viewer around a grid that stacks the body, the footer
        /// and a wrap panel, with twenty-seven columns in each data grid.
        /// </summary>
        private void BuildMedicinesTab()
        {
            // The scroll viewer is the tab content, and MedicinesbodyGrid is its content.
            MedicinesTabItem.Content = svdgMedicines;
            svdgMedicines.Content = MedicinesbodyGrid;
            // Rows 0, 1 and 2 hold dgBody1, dgFooter1 and the wrap panel.
            StackInGrid(MedicinesbodyGrid, dgBody1, dgFooter1, wpCustomRunMedicinesBinding);

            // Order runs from the item fields (medicine, code, description, pending voucher and
            // date, unit) through the quantity and rate columns, gross, discount and GMD, then the
            // ST, VAT, CST and Cess columns, net, and three narrations.
            dgBody1.Columns.Add(dgMedicines);
            dgBody1.Columns.Add(dgMedicinesCode);
            dgBody1.Columns.Add(dgMedicinesDescription);
            dgBody1.Columns.Add(dgPendingVoucherNo);
            dgBody1.Columns.Add(dgPendingDate);
            dgBody1.Columns.Add(dgUnit);
            dgBody1.Columns.Add(dgtcMConversionQty);
            dgBody1.Columns.Add(dgtcMQty);
            dgBody1.Columns.Add(dgtcRate);
            dgBody1.Columns.Add(dgtcConversionRate);
            dgBody1.Columns.Add(dgtcGross);
            dgBody1.Columns.Add(dgtcDiscRate);
            dgBody1.Columns.Add(dgtcDisc);
            dgBody1.Columns.Add(dgtcGMD);
            dgBody1.Columns.Add(dgtcSTRate);
            dgBody1.Columns.Add(dgtcST);
            dgBody1.Columns.Add(dgtcVATRate);
            dgBody1.Columns.Add(dgtcVAT);
            dgBody1.Columns.Add(dgtcVATInCC);
            dgBody1.Columns.Add(dgtcCSTRate);
            dgBody1.Columns.Add(dgtcCST);
            dgBody1.Columns.Add(dgtcCessRate);
            dgBody1.Columns.Add(dgtcCess);
            dgBody1.Columns.Add(dgtcNet);
            dgBody1.Columns.Add(dgtcMNarration);
            dgBody1.Columns.Add(dgtcMNarration1);
            dgBody1.Columns.Add(dgtcMNarration2);

            // Footer columns in the same twenty-seven positions. A column inserted into the body
            // needs its footer partner inserted at the same index.
            dgFooter1.Columns.Add(dgtcFtrMedicines);
            dgFooter1.Columns.Add(dgtcFtrMCode);
            dgFooter1.Columns.Add(dgtcFtrMDescription);
            dgFooter1.Columns.Add(dgtcFtrMPendingVoucherNo);
            dgFooter1.Columns.Add(dgtcFtrMPendingVoucherDate);
            dgFooter1.Columns.Add(dgtcFtrunit);
            dgFooter1.Columns.Add(dgtcFtrMCQty);
            dgFooter1.Columns.Add(dgtcFtrMQty);
            dgFooter1.Columns.Add(dgtcFtrMRate);
            dgFooter1.Columns.Add(dgtcFtrMConversionRate);
            dgFooter1.Columns.Add(dgtcFtrMGross);
            dgFooter1.Columns.Add(dgtcFtrMDiscRate);
            dgFooter1.Columns.Add(dgtcFtrMDisc);
            dgFooter1.Columns.Add(dgtcFtrMGMD);
            dgFooter1.Columns.Add(dgtcFtrSTRate);
            dgFooter1.Columns.Add(dgtcFtrST);
            dgFooter1.Columns.Add(dgtcFtrVATRate);
            dgFooter1.Columns.Add(dgtcFtrVAT);
            dgFooter1.Columns.Add(dgtcFtrVATInCC);
            dgFooter1.Columns.Add(dgtcFtrCSTRate);
            dgFooter1.Columns.Add(dgtcFtrCST);
            dgFooter1.Columns.Add(dgtcFtrCessRate);
            dgFooter1.Columns.Add(dgtcFtrCess);
            dgFooter1.Columns.Add(dgtcFtrMNet);
            dgFooter1.Columns.Add(dgtcFtrMNarration);
            dgFooter1.Columns.Add(dgtcFtrMNarration1);
            dgFooter1.Columns.Add(dgtcFtrMNarration2);
        }

        /// <summary>
        /// Builds the charges tab. A scroll viewer wraps the whole tab grid; that grid's row 0 is
        /// the discount strip and row 1 a nested grid with the body and the footer.
        /// </summary>
        private void BuildChargesTab()
        {
            // The scroll viewer is the tab content and ChargesbodyGrid is its content, so the
            // discount strip scrolls together with the data grids.
            ChargesTabItem.Content = svBdisc2;
            svBdisc2.Content = ChargesbodyGrid;
            // gdApply goes in row 0 and gdBody in row 1.
            StackInGrid(ChargesbodyGrid, gdApply, gdBody);

            // Strip chain for charges: gbBdisc2, then svdisc2, then wpChargesApply, then spApply.
            gdApply.Children.Add(gbBdisc2);
            gbBdisc2.Content = svdisc2;
            svdisc2.Content = wpChargesApply;
            AddChildren(wpChargesApply, spApply);
            // Caption lblEmpty3, then input txtDisc, then btnApply.
            AddChildren(spApply, lblEmpty3, txtDisc, btnApply);

            // Nested rows in gdBody: dgBody3 in row 0 and dgFooter3 in row 1.
            StackInGrid(gdBody, dgBody3, dgFooter3);

            // Sixteen body columns: voucher, room and room type, code, description, charges,
            // check-in and check-out date and time, amount, admitted days, net, additional
            // discount, final net, then the template column.
            dgBody3.Columns.Add(dgRCVoucherNo);
            dgBody3.Columns.Add(dgPatientRoom);
            dgBody3.Columns.Add(dgPatientRoomType);
            dgBody3.Columns.Add(dgRoomChargesCode);
            dgBody3.Columns.Add(dgRoomChargesDescription);
            dgBody3.Columns.Add(dgRoomCharges);
            dgBody3.Columns.Add(dgRoomCheckInDate);
            dgBody3.Columns.Add(dgRoomCheckInTime);
            dgBody3.Columns.Add(dgRoomCheckOutDate);
            dgBody3.Columns.Add(dgRoomCheckOutTime);
            dgBody3.Columns.Add(dgtcRoomChargesAmount);
            dgBody3.Columns.Add(dgAdmittedDays);
            dgBody3.Columns.Add(dgtcRoomChargesNet);
            dgBody3.Columns.Add(dgtcRoomAddlDisc);
            dgBody3.Columns.Add(dgtcRoomFinalNet);
            dgBody3.Columns.Add(dgtcRCOverView);

            // The footer mirrors the sixteen positions. Its last column, dgftrOverView, pairs with
            // the template column dgtcRCOverView.
            dgFooter3.Columns.Add(dgftrVoucher);
            dgFooter3.Columns.Add(dgftrPatientRoom);
            dgFooter3.Columns.Add(dgftrPatientRoomType);
            dgFooter3.Columns.Add(dgtcFtrRCCode);
            dgFooter3.Columns.Add(dgtcFtrRCDescription);
            dgFooter3.Columns.Add(dgftrCharges);
            dgFooter3.Columns.Add(dgftrCheckInDate);
            dgFooter3.Columns.Add(dgftrCheckInTime);
            dgFooter3.Columns.Add(dgftrCheckOutDate);
            dgFooter3.Columns.Add(dgftrCheckOutTime);
            dgFooter3.Columns.Add(dgtcftrChargesAmount);
            dgFooter3.Columns.Add(dgftrAdmittedDays);
            dgFooter3.Columns.Add(dgtcftrChargesNet);
            dgFooter3.Columns.Add(dgtcftrChargesAddlDisc);
            dgFooter3.Columns.Add(dgtcftrChargesFinalNet);
            dgFooter3.Columns.Add(dgftrOverView);
        }

        /// <summary>
        /// Builds the services tab. The discount strip sits in row 0 of ServicesbodyGrid, and row 1
        /// holds the nested bodyGrid with the body, the footer and a wrap panel.
        /// </summary>
        private void BuildServicesTab()
        {
            // The tab shows ServicesbodyGrid directly, with no outer scroll viewer.
            ServicesTabItem.Content = ServicesbodyGrid;
            // Two rows in ServicesbodyGrid: gdServicesApply in row 0 and bodyGrid in row 1.
            StackInGrid(ServicesbodyGrid, gdServicesApply, bodyGrid);

            // Strip chain for services: gbBdisc3, then svBdisc3, then wpServicesApply, then
            // spServicesApply.
            gdServicesApply.Children.Add(gbBdisc3);
            gbBdisc3.Content = svBdisc3;
            svBdisc3.Content = wpServicesApply;
            AddChildren(wpServicesApply, spServicesApply);
            // Strip children in order: lblSDisc, txtSDisc and btnServicesApply.
            AddChildren(spServicesApply, lblSDisc, txtSDisc, btnServicesApply);

            // Three rows in bodyGrid: dgBody2 in row 0, dgFooter2 in row 1 and
            // wpCustomRunServicesBinding in row 2.
            StackInGrid(bodyGrid, dgBody2, dgFooter2, wpCustomRunServicesBinding);

            // Eighteen columns with the same shape as the investigations body: voucher, item,
            // code, description, pending voucher and pending date, quantity through final net, and
            // three narrations.
            dgBody2.Columns.Add(dgSSVoucherNo);
            dgBody2.Columns.Add(dgSServices);
            dgBody2.Columns.Add(dgSServicesCode);
            dgBody2.Columns.Add(dgServicesDescription);
            dgBody2.Columns.Add(dgSPendingVoucherNo);
            dgBody2.Columns.Add(dgSPendingDate);
            dgBody2.Columns.Add(dgtcSQty);
            dgBody2.Columns.Add(dgtcSAmount);
            dgBody2.Columns.Add(dgtcSGross);
            dgBody2.Columns.Add(dgtcSDiscRate);
            dgBody2.Columns.Add(dgtcSDisc);
            dgBody2.Columns.Add(dgtcSGMD);
            dgBody2.Columns.Add(dgtcSNet);
            dgBody2.Columns.Add(dgtcSBillDiscAfterNet);
            dgBody2.Columns.Add(dgtcSFinalNet);
            dgBody2.Columns.Add(dgtcSNarration);
            dgBody2.Columns.Add(dgtcSNarration1);
            dgBody2.Columns.Add(dgtcSNarration2);

            // Footer in the same eighteen positions as dgBody2.
            dgFooter2.Columns.Add(dgtcFtrOSVoucherNo);
            dgFooter2.Columns.Add(dgtcFtrOServices);
            dgFooter2.Columns.Add(dgtcFtrOSCode);
            dgFooter2.Columns.Add(dgtcFtrOSDescription);
            dgFooter2.Columns.Add(dgtcFtrOSPendingVoucherNo);
            dgFooter2.Columns.Add(dgtcFtrOSPendingVoucherDate);
            dgFooter2.Columns.Add(dgtcFtrSQty);
            dgFooter2.Columns.Add(dgtcFtrSAmount);
            dgFooter2.Columns.Add(dgtcFtrSGross);
            dgFooter2.Columns.Add(dgtcFtrSDiscRate);
            dgFooter2.Columns.Add(dgtcFtrSDisc);
            dgFooter2.Columns.Add(dgtcFtrSGMD);
            dgFooter2.Columns.Add(dgtcFtrSNet);
            dgFooter2.Columns.Add(dgtcFtrSBillDiscAfterNet);
            dgFooter2.Columns.Add(dgtcFtrSFinalNet);
            dgFooter2.Columns.Add(dgtcFtrSNarration);
            dgFooter2.Columns.Add(dgtcFtrSNarration1);
            dgFooter2.Columns.Add(dgtcFtrSNarration2);
        }

        /// <summary>
        /// Hooks up all handlers in one place, after the tree is built and before it becomes
        /// Content. Each += adds a subscription, so calling this a second time would make every
        /// handler run twice per event.
        /// </summary>
        private void AttachLayoutEvents()
        {
            // Both directions of the card toggle are handled. The unchecked side restores cash
            // payment and the enabled states of the cash and patient account pickers.
            chbxCard.Checked += chbxCard_Checked;
            chbxCard.Unchecked += chbxCard_Unchecked;

            // Preview events tunnel from the root down, so these handlers see typed text and key
            // presses before the combo box handles them itself.
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            comboBranch.PreviewKeyUp += comboBranch_PreviewKeyUp;

            // The only Click handler in the header pane is this one, for the pendings button.
            btnGetPendingsData.Click += btnGetPendingsData_Click;

            // The same three keyboard hooks go on each account picker that takes typed input here:
            // sales, patient, cash and card.
            comboSalesAccount.PreviewTextInput += comboSalesAccount_PreviewTextInput;
            comboSalesAccount.PreviewKeyDown += comboSalesAccount_PreviewKeyDown;
            comboSalesAccount.PreviewKeyUp += comboSalesAccount_PreviewKeyUp;

            comboPatientAccount.PreviewTextInput += comboPatientAccount_PreviewTextInput;
            comboPatientAccount.PreviewKeyDown += comboPatientAccount_PreviewKeyDown;
            comboPatientAccount.PreviewKeyUp += comboPatientAccount_PreviewKeyUp;

            comboCashAccount.PreviewTextInput += comboCashAccount_PreviewTextInput;
            comboCashAccount.PreviewKeyDown += comboCashAccount_PreviewKeyDown;
            comboCashAccount.PreviewKeyUp += comboCashAccount_PreviewKeyUp;

            comboCardAccount.PreviewTextInput += comboCardAccount_PreviewTextInput;
            comboCardAccount.PreviewKeyDown += comboCardAccount_PreviewKeyDown;
            comboCardAccount.PreviewKeyUp += comboCardAccount_PreviewKeyUp;

            // Each discount strip's apply button has its own handler: investigations, operations,
            // charges (btnApply) and services.
            btnInvestigationsApply.Click += btnInvestigationsApply_Click;
            btnOperationsApply.Click += btnOperationsApply_Click;
            btnApply.Click += btnApply_Click;
            btnServicesApply.Click += btnServicesApply_Click;
        }

        /// <summary>
        /// Sets the attached Grid.Row and Grid.Column on the element, then adds it to the grid's
        /// children. The indices are not checked against the grid's definitions; WPF places an
        /// element whose row or column is out of range in the last row or column.
        /// </summary>
        private static void PlaceInGrid(System.Windows.Controls.Grid grid, UIElement element, int row, int column)
        {
            // Setting the attached properties before the Add means the element enters the grid
            // already assigned to its cell.
            System.Windows.Controls.Grid.SetRow(element, row);
            System.Windows.Controls.Grid.SetColumn(element, column);
            // The Add fails if the element already has a parent, so each element can be placed
            // only once.
            grid.Children.Add(element);
        }

        /// <summary>
        /// Appends one new row per element and puts the element in that row, column 0, so the
        /// arguments stack top to bottom in call order. For example, three elements on an empty
        /// grid go to rows 0, 1 and 2; on a grid that already has two rows they go to rows 2, 3 and
        /// 4.
        /// </summary>
        private static void StackInGrid(System.Windows.Controls.Grid grid, params UIElement[] elements)
        {
            foreach (UIElement element in elements)
            {
                // A new RowDefinition has WPF's default height of one star, so the stacked rows
                // share the available height equally when that height is bounded.
                grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                // Count minus 1 is the index of the row just added, for example 0 after the first
                // append on an empty grid.
                PlaceInGrid(grid, element, grid.RowDefinitions.Count - 1, 0);
            }
        }

        /// <summary>
        /// Adds the elements to any panel in argument order, which is also the layout order for
        /// stack and wrap panels. With no elements passed it adds nothing.
        /// </summary>
        private static void AddChildren(System.Windows.Controls.Panel panel, params UIElement[] elements)
        {
            foreach (UIElement element in elements)
                panel.Children.Add(element);
        }

        #endregion

        #region Invoice Methods
        #endregion

        #endregion
    }
}
