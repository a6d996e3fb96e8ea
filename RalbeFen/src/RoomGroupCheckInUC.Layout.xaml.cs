/*
 * Builds the room group check-in control's whole visual tree in code and keeps a reference to each
 * element in a field. InitializeComponent creates the elements top to bottom. Each header field's
 * panel goes through AddHeaderField into wpHeader, and the scrolling body and footer grids get
 * their columns added in matching order. The four combo cells of the body grid come from
 * CreateComboCellTemplate. wpHeader has to exist before the first AddHeaderField call, and every
 * field must be assigned before any handler wired here can run and touch it.
 */
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Rules;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PrivoLia.Constants;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Threading;
namespace RalbeFen
{
    public partial class RoomGroupCheckInUC : UserControl, ITransaction
    {
        /// <summary>
        /// Row 0 (Auto) holds wpVoucherDisplay, row 1 (Auto) holds headerGrid, and row 2 (Star)
        /// holds the scrolling body and footer. wpCustomRunBinding is set to row 1, so it shares
        /// the header's cell.
        /// </summary>
        internal CustomGrid mainGridPanel;
        /// <summary>
        /// Row 1 of mainGridPanel, sized Auto. It is kept as a field, while row 0's definition is
        /// created inline with no reference. Both headerGrid and wpCustomRunBinding sit in this
        /// row.
        /// </summary>
        internal RowDefinition hrd;
        /// <summary>
        /// Star-sized row 2 of mainGridPanel, which takes the height left after rows 0 and 1;
        /// svDataGrid is placed here.
        /// </summary>
        internal RowDefinition brd;
        /// <summary>
        /// Row 0 panel holding lblEmpty, chbxInclusive and chbxIGST, in that order.
        /// </summary>
        internal WrapPanel wpVoucherDisplay;
        internal Label lblEmpty;
        /// <summary>
        /// A different CheckBox from chbxInclusive1 in the header's spInclusive panel; nothing in
        /// this layout links the two.
        /// </summary>
        internal CheckBox chbxInclusive;
        /// <summary>
        /// The header's spIGST panel holds only lblIGST, so this row 0 checkbox is the only IGST
        /// checkbox the layout creates.
        /// </summary>
        internal CheckBox chbxIGST;
        /// <summary>
        /// Its only child is gbRoomCheckIN, whose content is svRoomCheckIN, whose content is
        /// wpHeader, so the header fields scroll inside the group box.
        /// </summary>
        internal CustomGrid headerGrid;
        internal CustomGroupBox gbRoomCheckIN;
        internal CustomScrollViewer svRoomCheckIN;
        /// <summary>
        /// Receives each header stack panel in the order AddHeaderField is called, so reordering
        /// those calls reorders the fields on screen.
        /// </summary>
        internal VerticalWrapPanel wpHeader;

        /// <summary>
        /// Each sp* header panel holds its label first and then its input control, in the order
        /// passed to AddHeaderField.
        /// </summary>
        internal HorizontalStackPanel spDate;
        internal CustomLabel lblDate;
        internal TransDatePicker dpDate;
        internal HorizontalStackPanel spBranch;
        internal CustomLabel lblBranch;
        /// <summary>
        /// One of five header combos wired to a PreviewTextInput handler; the others are
        /// comboCompany, comboIncomeAccount, comboCashAccount and comboCardAccount.
        /// </summary>
        internal CustomComboBox comboBranch;
        internal HorizontalStackPanel spExecutive;
        internal CustomLabel lblExecutive;
        internal CustomComboBox comboExecutive;
        internal HorizontalStackPanel spResvNo;
        internal CustomLabel lblResvNo;
        internal CustomComboBox comboResvNo;
        internal HorizontalStackPanel spAgent;
        internal CustomLabel lblAgent;
        internal CustomComboBox comboAgent;
        internal HorizontalStackPanel spMobile;
        internal CustomLabel lblMobile;
        internal CustomTextBoxWithSelectAll txtMobile;
        internal HorizontalStackPanel spName;
        internal CustomLabel lblName;
        internal CustomTextBoxWithSelectAll txtName;
        internal HorizontalStackPanel spLastName;
        internal CustomLabel lblLastName;
        internal CustomTextBoxWithSelectAll txtLastName;
        internal HorizontalStackPanel spAge;
        internal CustomLabel lblAge;
        internal IntTextBox txtAge;
        internal HorizontalStackPanel spGender;
        internal CustomLabel lblGender;
        internal CustomComboBox comboGender;
        internal HorizontalStackPanel spCompany;
        internal CustomLabel lblCompany;
        internal CustomComboBox comboCompany;
        internal HorizontalStackPanel spIncomeAccount;
        internal CustomLabel lblIncomeAccount;
        internal CustomComboBox comboIncomeAccount;
        internal HorizontalStackPanel spAddress1;
        internal CustomLabel lblAddress1;
        internal CustomTextBoxWithSelectAll txtAddress1;
        internal HorizontalStackPanel spAddress2;
        internal CustomLabel lblAddress2;
        internal CustomTextBoxWithSelectAll txtAddress2;
        internal HorizontalStackPanel spCity;
        internal CustomLabel lblCity;
        internal CustomTextBoxWithSelectAll txtCity;
        internal HorizontalStackPanel spPin;
        internal CustomLabel lblPin;
        internal CustomTextBoxWithSelectAll txtPin;
        internal HorizontalStackPanel spPhone;
        internal CustomLabel lblPhone;
        internal CustomTextBoxWithSelectAll txtPhone;
        internal HorizontalStackPanel spEmail;
        internal CustomLabel lblEmail;
        internal CustomTextBoxWithSelectAll txtEmail;
        internal HorizontalStackPanel spComingFrom;
        internal CustomLabel lblComingFrom;
        internal CustomTextBoxWithSelectAll txtComingFrom;
        internal HorizontalStackPanel spPurpose;
        internal CustomLabel lblPurpose;
        internal CustomComboBox comboPurpose;
        internal HorizontalStackPanel spIdProof;
        internal CustomLabel lblIdProof;
        internal CustomComboBox comboIdProof;
        /// <summary>
        /// Shares spIdProof with lblIdProof and comboIdProof as the third child, so it sits to the
        /// right of the combo.
        /// </summary>
        internal CustomButton btnBrowse;
        /// <summary>
        /// Gets only its label; no image element is created for this panel here.
        /// </summary>
        internal HorizontalStackPanel spImage;
        internal CustomLabel lblImage;
        internal HorizontalStackPanel spCapture;
        internal CustomLabel lblCapture;
        /// <summary>
        /// Its Click handler is wired in InitializeComponent, like btnClearCapture, btnBrowse and
        /// btnCustomerDetails.
        /// </summary>
        internal CustomButton btnCapture;
        internal HorizontalStackPanel spClearCapture;
        internal CustomLabel lblClearCapture;
        internal CustomButton btnClearCapture;
        /// <summary>
        /// Label-only panel, like spImage and spIGST.
        /// </summary>
        internal HorizontalStackPanel spCapturedImage;
        internal CustomLabel lblCapturedImage;
        internal HorizontalStackPanel spGents;
        internal CustomLabel lblGents;
        internal IntTextBox txtGents;
        internal HorizontalStackPanel spLadies;
        internal CustomLabel lblLadies;
        internal IntTextBox txtLadies;
        internal HorizontalStackPanel spChildren;
        internal CustomLabel lblChildren;
        internal IntTextBox txtChildren;
        internal HorizontalStackPanel spTotalNumbers;
        internal CustomLabel lblTotalNumbers;
        internal IntTextBox txtTotalNumbers;
        /// <summary>
        /// The one header panel with no label; it holds just btnCustomerDetails.
        /// </summary>
        internal HorizontalStackPanel spCustomerDetails;
        internal CustomButton btnCustomerDetails;
        internal HorizontalStackPanel spCheckInDate;
        internal CustomLabel lblCheckInDate;
        internal TransDatePicker dpCheckInDate;
        internal HorizontalStackPanel spCheckInTime;
        internal CustomLabel lblCheckInTime;
        /// <summary>
        /// A plain text box rather than a picker, so the time arrives as free text; txtCheckOutTime
        /// is built the same way.
        /// </summary>
        internal CustomTextBoxWithSelectAll txtCheckInTime;
        internal HorizontalStackPanel spCheckOutDate;
        internal CustomLabel lblCheckOutDate;
        internal TransDatePicker dpCheckOutDate;
        internal HorizontalStackPanel spCheckOutTime;
        internal CustomLabel lblCheckOutTime;
        internal CustomTextBoxWithSelectAll txtCheckOutTime;
        internal HorizontalStackPanel spDays;
        internal CustomLabel lblDays;
        internal IntTextBox txtDays;
        internal HorizontalStackPanel spPriceList;
        internal CustomLabel lblPriceList;
        internal CustomComboBox comboPriceList;
        internal HorizontalStackPanel spCashAccount;
        internal CustomLabel lblCashAccount;
        internal CustomComboBox comboCashAccount;
        internal HorizontalStackPanel spCardAccount;
        internal CustomLabel lblCardAccount;
        internal CustomComboBox comboCardAccount;
        internal HorizontalStackPanel spCardNo;
        internal CustomLabel lblCardNo;
        internal CustomTextBoxWithSelectAll txtCardNo;
        internal HorizontalStackPanel spPickupDetails;
        internal CustomLabel lblPickupDetails;
        internal CustomTextBoxWithSelectAll txtPickupDetails;
        internal HorizontalStackPanel spRemarks;
        internal CustomLabel lblRemarks;
        internal CustomTextBoxWithSelectAll txtRemarks;
        internal HorizontalStackPanel spAdvancePaid;
        internal CustomLabel lblAdvancePaid;
        /// <summary>
        /// Uses DecimalTextBox, while the age, head-count and days fields use IntTextBox.
        /// </summary>
        internal DecimalTextBox txtAdvancePaid;
        internal HorizontalStackPanel spInclusive;
        internal CustomLabel lblInclusive;
        /// <summary>
        /// Sits in spInclusive and is separate from the row 0 chbxInclusive.
        /// </summary>
        internal CheckBox chbxInclusive1;
        internal HorizontalStackPanel spIGST;
        internal CustomLabel lblIGST;

        /// <summary>
        /// Placed in row 2 of mainGridPanel; its content is bodyGrid, so the body and footer grids
        /// scroll together.
        /// </summary>
        internal CustomScrollViewer svDataGrid;
        /// <summary>
        /// Two rows: a star row for dgBody and an Auto row for dgFooter, so the footer keeps its
        /// natural height under the body.
        /// </summary>
        internal CustomGrid bodyGrid;
        /// <summary>
        /// Its row header template is a ReportDataGridRowHeaderLabel with a left-button-up handler.
        /// The single ContextMenu with the delete and insert-row items is set as a value on the
        /// factory, so every row header gets that same menu object.
        /// </summary>
        internal EntryDataGrid dgBody;
        /// <summary>
        /// Template column whose cell is a CustomComboBox from CreateComboCellTemplate. dgtcRoom,
        /// dgtcOccupancyType and dgtcRoomPlanning are built the same way, each with its own Loaded
        /// handler, and no binding is set on these combos here.
        /// </summary>
        internal EntryDataGridTemplateColumn dgtcRoomType;
        internal EntryDataGridReadOnlyTextColumn dgtcRoomsAvail;
        internal EntryDataGridTemplateColumn dgtcRoom;
        internal EntryDataGridTemplateColumn dgtcOccupancyType;
        internal EntryDataGridTemplateColumn dgtcRoomPlanning;
        /// <summary>
        /// Body columns are added in declaration order, 32 in all. The footer adds its 32 columns
        /// in the same order, so footer column i sits under body column i; for example, index 8
        /// pairs dgtcFtrDiscRate with dgtcDiscRate.
        /// </summary>
        internal EntryDataGridReadOnlyAmountColumn dgtcCompAmount;
        /// <summary>
        /// Amount, percentage and quantity columns are the editable ones; the ReadOnly* columns
        /// only display values.
        /// </summary>
        internal EntryDataGridAmountColumn dgtcRoomRentPerDay;
        internal EntryDataGridReadOnlyAmountColumn dgtcRoomRent;
        internal EntryDataGridPercentageColumn dgtcDiscRate;
        internal EntryDataGridAmountColumn dgtcDiscPerDay;
        internal EntryDataGridReadOnlyAmountColumn dgtcDisc;
        /// <summary>
        /// Declared as a read-only amount column here, while its footer counterpart dgtcFtrSTRate
        /// is a rate column; dgtcLuxuryTaxRate is paired the same way.
        /// </summary>
        internal EntryDataGridReadOnlyAmountColumn dgtcSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcST;
        internal EntryDataGridReadOnlyAmountColumn dgtcSTPerDay;
        internal EntryDataGridReadOnlyAmountColumn dgtcLuxuryTaxRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcLuxuryTaxPerDay;
        internal EntryDataGridReadOnlyAmountColumn dgtcLuxuryTax;
        internal EntryDataGridAmountColumn dgtcGuestCharge;
        internal EntryDataGridReadOnlyAmountColumn dgtcGuestChargePerDay;
        internal EntryDataGridQtyColumn dgtcExtraPersons;
        internal EntryDataGridReadOnlyAmountColumn dgtcEPCharges;
        internal EntryDataGridQtyColumn dgtcExtraBeds;
        internal EntryDataGridReadOnlyAmountColumn dgtcEBCharges;
        internal EntryDataGridAmountColumn dgtcFinalDiscRate;
        internal EntryDataGridAmountColumn dgtcFinalDiscPerDay;
        internal EntryDataGridReadOnlyAmountColumn dgtcFianlDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcAmtBfrTaxPerDay;
        internal EntryDataGridReadOnlyAmountColumn dgtcAmtBfrTaxes;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalAmountPerDay;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalAmount;
        internal EntryDataGridAmountColumn dgtcCash;
        internal EntryDataGridAmountColumn dgtcCard;

        /// <summary>
        /// Added to bodyGrid's Auto row under dgBody, with columns whose types are chosen per
        /// position to match the body grid.
        /// </summary>
        internal EntryFooterDataGrid dgFooter;
        internal EntryDataGridTextColumn dgtcFtrRoomType;
        internal EntryDataGridTextColumn dgtcFtrAvailRooms;
        internal EntryDataGridTextColumn dgtcFtrRoom;
        internal EntryDataGridTextColumn dgtcFtrOccupancyType;
        internal EntryDataGridTextColumn dgtcFtrRoomPlanning;
        internal EntryDataGridAmountColumn dgtcFtrCompAmount;
        internal EntryDataGridAmountColumn dgtcFtrRoomRentPerDay;
        internal EntryDataGridAmountColumn dgtcFtrRoomRent;
        /// <summary>
        /// Rate column, like dgtcFtrSTRate and dgtcFtrLuxuryTaxRate; the other numeric footer
        /// columns are amount columns.
        /// </summary>
        internal EntryDataGridRateColumn dgtcFtrDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrDiscPerDay;
        internal EntryDataGridAmountColumn dgtcFtrDisc;
        internal EntryDataGridRateColumn dgtcFtrSTRate;
        internal EntryDataGridAmountColumn dgtcFtrST;
        internal EntryDataGridAmountColumn dgtcFtrSTPerDay;
        internal EntryDataGridRateColumn dgtcFtrLuxuryTaxRate;
        internal EntryDataGridAmountColumn dgtcFtrLuxuryTaxPerDay;
        internal EntryDataGridAmountColumn dgtcFtrLuxuryTax;
        internal EntryDataGridAmountColumn dgtcFtrGuestCharge;
        internal EntryDataGridAmountColumn dgtcFtrGuestChargePerDay;
        internal EntryDataGridTextColumn dgtcFtrExtraPersons;
        internal EntryDataGridAmountColumn dgtcFtrEPCharges;
        internal EntryDataGridTextColumn dgtcFtrExtraBeds;
        internal EntryDataGridAmountColumn dgtcFtrEBCharges;
        internal EntryDataGridAmountColumn dgtcFtrFinalDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrFinalDiscPerDay;
        internal EntryDataGridAmountColumn dgtcFtrFinalDisc;
        internal EntryDataGridAmountColumn dgtcFtrAmountBfrTaxPerDay;
        internal EntryDataGridAmountColumn dgtcFtrAmountBfrTaxes;
        internal EntryDataGridAmountColumn dgtcFtrTotalAmountPerDay;
        internal EntryDataGridAmountColumn dgtcFtrTotalAmount;
        internal EntryDataGridAmountColumn dgtcFtrCash;
        internal EntryDataGridAmountColumn dgtcFtrCard;

        /// <summary>
        /// Also placed in row 1 and added after headerGrid, so it shares that cell and is drawn
        /// over the header.
        /// </summary>
        internal WrapPanel wpCustomRunBinding;
        /// <summary>
        /// The twelve star labels are added to wpCustomRunBinding in the order listed in
        /// InitializeComponent; no content is set on them in this layout.
        /// </summary>
        internal Label starDiscRate;
        internal Label starRoomRent;
        internal Label starRoomRentPerDay;
        internal Label starDisc;
        internal Label starGuestCharge;
        internal Label starFinalDiscRate;
        internal Label starDiscDay;
        internal Label starLuxuryTaxDay;
        internal Label starFinalDiscDay;
        internal Label starRoom;
        internal Label starDiscPerDay;
        internal Label starFinalDiscPerDay;

        /// <summary>
        /// Builds the control tree in code: a three-row main grid with the header group box and
        /// the scrolling body/footer grids. Every field declared above is assigned here, so any new
        /// field must be created here before event wiring or layout code touches it.
        /// </summary>
        public void InitializeComponent()
        {
            mainGridPanel = new CustomGrid();
            hrd = new RowDefinition { Height = GridLength.Auto };
            brd = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
            mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGridPanel.RowDefinitions.Add(hrd);
            mainGridPanel.RowDefinitions.Add(brd);

            wpVoucherDisplay = new WrapPanel();
            lblEmpty = new Label();
            chbxInclusive = new CheckBox();
            chbxIGST = new CheckBox();
            wpVoucherDisplay.Children.Add(lblEmpty);
            wpVoucherDisplay.Children.Add(chbxInclusive);
            wpVoucherDisplay.Children.Add(chbxIGST);
            Grid.SetRow(wpVoucherDisplay, 0);
            mainGridPanel.Children.Add(wpVoucherDisplay);

            headerGrid = new CustomGrid();
            gbRoomCheckIN = new CustomGroupBox();
            svRoomCheckIN = new CustomScrollViewer();
            wpHeader = new VerticalWrapPanel();

            spDate = new HorizontalStackPanel();
            lblDate = new CustomLabel();
            dpDate = new TransDatePicker();
            AddHeaderField(spDate, lblDate, dpDate);

            spBranch = new HorizontalStackPanel();
            lblBranch = new CustomLabel();
            comboBranch = new CustomComboBox();
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            AddHeaderField(spBranch, lblBranch, comboBranch);

            spExecutive = new HorizontalStackPanel();
            lblExecutive = new CustomLabel();
            comboExecutive = new CustomComboBox();
            AddHeaderField(spExecutive, lblExecutive, comboExecutive);

            spResvNo = new HorizontalStackPanel();
            lblResvNo = new CustomLabel();
            comboResvNo = new CustomComboBox();
            AddHeaderField(spResvNo, lblResvNo, comboResvNo);

            spAgent = new HorizontalStackPanel();
            lblAgent = new CustomLabel();
            comboAgent = new CustomComboBox();
            AddHeaderField(spAgent, lblAgent, comboAgent);

            spMobile = new HorizontalStackPanel();
            lblMobile = new CustomLabel();
            txtMobile = new CustomTextBoxWithSelectAll();
            AddHeaderField(spMobile, lblMobile, txtMobile);

            spName = new HorizontalStackPanel();
            lblName = new CustomLabel();
            txtName = new CustomTextBoxWithSelectAll();
            AddHeaderField(spName, lblName, txtName);

            spLastName = new HorizontalStackPanel();
            lblLastName = new CustomLabel();
            txtLastName = new CustomTextBoxWithSelectAll();
            AddHeaderField(spLastName, lblLastName, txtLastName);

            spAge = new HorizontalStackPanel();
            lblAge = new CustomLabel();
            txtAge = new IntTextBox();
            AddHeaderField(spAge, lblAge, txtAge);

            spGender = new HorizontalStackPanel();
            lblGender = new CustomLabel();
            comboGender = new CustomComboBox();
            AddHeaderField(spGender, lblGender, comboGender);

            spCompany = new HorizontalStackPanel();
            lblCompany = new CustomLabel();
            comboCompany = new CustomComboBox();
            comboCompany.PreviewTextInput += comboCompany_PreviewTextInput;
            AddHeaderField(spCompany, lblCompany, comboCompany);

            spIncomeAccount = new HorizontalStackPanel();
            lblIncomeAccount = new CustomLabel();
            comboIncomeAccount = new CustomComboBox();
            comboIncomeAccount.PreviewTextInput += comboIncomeAccount_PreviewTextInput;
            AddHeaderField(spIncomeAccount, lblIncomeAccount, comboIncomeAccount);

            spAddress1 = new HorizontalStackPanel();
            lblAddress1 = new CustomLabel();
            txtAddress1 = new CustomTextBoxWithSelectAll();
            AddHeaderField(spAddress1, lblAddress1, txtAddress1);

            spAddress2 = new HorizontalStackPanel();
            lblAddress2 = new CustomLabel();
            txtAddress2 = new CustomTextBoxWithSelectAll();
            AddHeaderField(spAddress2, lblAddress2, txtAddress2);

            spCity = new HorizontalStackPanel();
            lblCity = new CustomLabel();
            txtCity = new CustomTextBoxWithSelectAll();
            AddHeaderField(spCity, lblCity, txtCity);

            spPin = new HorizontalStackPanel();
            lblPin = new CustomLabel();
            txtPin = new CustomTextBoxWithSelectAll();
            AddHeaderField(spPin, lblPin, txtPin);

            spPhone = new HorizontalStackPanel();
            lblPhone = new CustomLabel();
            txtPhone = new CustomTextBoxWithSelectAll();
            AddHeaderField(spPhone, lblPhone, txtPhone);

            spEmail = new HorizontalStackPanel();
            lblEmail = new CustomLabel();
            txtEmail = new CustomTextBoxWithSelectAll();
            AddHeaderField(spEmail, lblEmail, txtEmail);

            spComingFrom = new HorizontalStackPanel();
            lblComingFrom = new CustomLabel();
            txtComingFrom = new CustomTextBoxWithSelectAll();
            AddHeaderField(spComingFrom, lblComingFrom, txtComingFrom);

            spPurpose = new HorizontalStackPanel();
            lblPurpose = new CustomLabel();
            comboPurpose = new CustomComboBox();
            AddHeaderField(spPurpose, lblPurpose, comboPurpose);

            spIdProof = new HorizontalStackPanel();
            lblIdProof = new CustomLabel();
            comboIdProof = new CustomComboBox();
            btnBrowse = new CustomButton();
            btnBrowse.Click += btnBrowse_Click;
            AddHeaderField(spIdProof, lblIdProof, comboIdProof, btnBrowse);

            spImage = new HorizontalStackPanel();
            lblImage = new CustomLabel();
            AddHeaderField(spImage, lblImage);

            spCapture = new HorizontalStackPanel();
            lblCapture = new CustomLabel();
            btnCapture = new CustomButton();
            btnCapture.Click += btnCapture_Click;
            AddHeaderField(spCapture, lblCapture, btnCapture);

            spClearCapture = new HorizontalStackPanel();
            lblClearCapture = new CustomLabel();
            btnClearCapture = new CustomButton();
            btnClearCapture.Click += btnClearCapture_Click;
            AddHeaderField(spClearCapture, lblClearCapture, btnClearCapture);

            spCapturedImage = new HorizontalStackPanel();
            lblCapturedImage = new CustomLabel();
            AddHeaderField(spCapturedImage, lblCapturedImage);

            spGents = new HorizontalStackPanel();
            lblGents = new CustomLabel();
            txtGents = new IntTextBox();
            AddHeaderField(spGents, lblGents, txtGents);

            spLadies = new HorizontalStackPanel();
            lblLadies = new CustomLabel();
            txtLadies = new IntTextBox();
            AddHeaderField(spLadies, lblLadies, txtLadies);

            spChildren = new HorizontalStackPanel();
            lblChildren = new CustomLabel();
            txtChildren = new IntTextBox();
            AddHeaderField(spChildren, lblChildren, txtChildren);

            spTotalNumbers = new HorizontalStackPanel();
            lblTotalNumbers = new CustomLabel();
            txtTotalNumbers = new IntTextBox();
            AddHeaderField(spTotalNumbers, lblTotalNumbers, txtTotalNumbers);

            spCustomerDetails = new HorizontalStackPanel();
            btnCustomerDetails = new CustomButton();
            btnCustomerDetails.Click += btnCustomerDetails_Click;
            AddHeaderField(spCustomerDetails, btnCustomerDetails);

            spCheckInDate = new HorizontalStackPanel();
            lblCheckInDate = new CustomLabel();
            dpCheckInDate = new TransDatePicker();
            AddHeaderField(spCheckInDate, lblCheckInDate, dpCheckInDate);

            spCheckInTime = new HorizontalStackPanel();
            lblCheckInTime = new CustomLabel();
            txtCheckInTime = new CustomTextBoxWithSelectAll();
            AddHeaderField(spCheckInTime, lblCheckInTime, txtCheckInTime);

            spCheckOutDate = new HorizontalStackPanel();
            lblCheckOutDate = new CustomLabel();
            dpCheckOutDate = new TransDatePicker();
            AddHeaderField(spCheckOutDate, lblCheckOutDate, dpCheckOutDate);

            spCheckOutTime = new HorizontalStackPanel();
            lblCheckOutTime = new CustomLabel();
            txtCheckOutTime = new CustomTextBoxWithSelectAll();
            AddHeaderField(spCheckOutTime, lblCheckOutTime, txtCheckOutTime);

            spDays = new HorizontalStackPanel();
            lblDays = new CustomLabel();
            txtDays = new IntTextBox();
            AddHeaderField(spDays, lblDays, txtDays);

            spPriceList = new HorizontalStackPanel();
            lblPriceList = new CustomLabel();
            comboPriceList = new CustomComboBox();
            AddHeaderField(spPriceList, lblPriceList, comboPriceList);

            spCashAccount = new HorizontalStackPanel();
            lblCashAccount = new CustomLabel();
            comboCashAccount = new CustomComboBox();
            comboCashAccount.PreviewTextInput += comboCashAccount_PreviewTextInput;
            AddHeaderField(spCashAccount, lblCashAccount, comboCashAccount);

            spCardAccount = new HorizontalStackPanel();
            lblCardAccount = new CustomLabel();
            comboCardAccount = new CustomComboBox();
            comboCardAccount.PreviewTextInput += comboCardAccount_PreviewTextInput;
            AddHeaderField(spCardAccount, lblCardAccount, comboCardAccount);

            spCardNo = new HorizontalStackPanel();
            lblCardNo = new CustomLabel();
            txtCardNo = new CustomTextBoxWithSelectAll();
            AddHeaderField(spCardNo, lblCardNo, txtCardNo);

            spPickupDetails = new HorizontalStackPanel();
            lblPickupDetails = new CustomLabel();
            txtPickupDetails = new CustomTextBoxWithSelectAll();
            AddHeaderField(spPickupDetails, lblPickupDetails, txtPickupDetails);

            spRemarks = new HorizontalStackPanel();
            lblRemarks = new CustomLabel();
            txtRemarks = new CustomTextBoxWithSelectAll();
            AddHeaderField(spRemarks, lblRemarks, txtRemarks);

            spAdvancePaid = new HorizontalStackPanel();
            lblAdvancePaid = new CustomLabel();
            txtAdvancePaid = new DecimalTextBox();
            AddHeaderField(spAdvancePaid, lblAdvancePaid, txtAdvancePaid);

            spInclusive = new HorizontalStackPanel();
            lblInclusive = new CustomLabel();
            chbxInclusive1 = new CheckBox();
            AddHeaderField(spInclusive, lblInclusive, chbxInclusive1);

            spIGST = new HorizontalStackPanel();
            lblIGST = new CustomLabel();
            AddHeaderField(spIGST, lblIGST);

            svRoomCheckIN.Content = wpHeader;
            gbRoomCheckIN.Content = svRoomCheckIN;
            headerGrid.Children.Add(gbRoomCheckIN);
            Grid.SetRow(headerGrid, 1);
            mainGridPanel.Children.Add(headerGrid);

            svDataGrid = new CustomScrollViewer();
            bodyGrid = new CustomGrid();
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            dgBody = new EntryDataGrid();

            ContextMenu rowHeaderMenu = new ContextMenu();
            CustomMenuItem deleteMenuItem = new CustomMenuItem();
            deleteMenuItem.Click += miDelete_Click;
            CustomMenuItem insertRowMenuItem = new CustomMenuItem();
            insertRowMenuItem.Click += miInsertRow_Click;
            rowHeaderMenu.Items.Add(deleteMenuItem);
            rowHeaderMenu.Items.Add(insertRowMenuItem);

            FrameworkElementFactory rowHeaderLabel = new FrameworkElementFactory(typeof(ReportDataGridRowHeaderLabel));
            rowHeaderLabel.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(DataGridRNo_MouseLeftButtonUp));
            rowHeaderLabel.SetValue(FrameworkElement.ContextMenuProperty, rowHeaderMenu);
            dgBody.RowHeaderTemplate = new DataTemplate { VisualTree = rowHeaderLabel };

            dgtcRoomType = new EntryDataGridTemplateColumn { CellTemplate = CreateComboCellTemplate(dgComboRoomType_Loaded) };
            dgtcRoomsAvail = new EntryDataGridReadOnlyTextColumn();
            dgtcRoom = new EntryDataGridTemplateColumn { CellTemplate = CreateComboCellTemplate(dgComboRoom_Loaded) };
            dgtcOccupancyType = new EntryDataGridTemplateColumn { CellTemplate = CreateComboCellTemplate(dgOccupancyType_Loaded) };
            dgtcRoomPlanning = new EntryDataGridTemplateColumn { CellTemplate = CreateComboCellTemplate(dgRoomPlanning_Loaded) };
            dgtcCompAmount = new EntryDataGridReadOnlyAmountColumn();
            dgtcRoomRentPerDay = new EntryDataGridAmountColumn();
            dgtcRoomRent = new EntryDataGridReadOnlyAmountColumn();
            dgtcDiscRate = new EntryDataGridPercentageColumn();
            dgtcDiscPerDay = new EntryDataGridAmountColumn();
            dgtcDisc = new EntryDataGridReadOnlyAmountColumn();
            dgtcSTRate = new EntryDataGridReadOnlyAmountColumn();
            dgtcST = new EntryDataGridReadOnlyAmountColumn();
            dgtcSTPerDay = new EntryDataGridReadOnlyAmountColumn();
            dgtcLuxuryTaxRate = new EntryDataGridReadOnlyAmountColumn();
            dgtcLuxuryTaxPerDay = new EntryDataGridReadOnlyAmountColumn();
            dgtcLuxuryTax = new EntryDataGridReadOnlyAmountColumn();
            dgtcGuestCharge = new EntryDataGridAmountColumn();
            dgtcGuestChargePerDay = new EntryDataGridReadOnlyAmountColumn();
            dgtcExtraPersons = new EntryDataGridQtyColumn();
            dgtcEPCharges = new EntryDataGridReadOnlyAmountColumn();
            dgtcExtraBeds = new EntryDataGridQtyColumn();
            dgtcEBCharges = new EntryDataGridReadOnlyAmountColumn();
            dgtcFinalDiscRate = new EntryDataGridAmountColumn();
            dgtcFinalDiscPerDay = new EntryDataGridAmountColumn();
            dgtcFianlDisc = new EntryDataGridReadOnlyAmountColumn();
            dgtcAmtBfrTaxPerDay = new EntryDataGridReadOnlyAmountColumn();
            dgtcAmtBfrTaxes = new EntryDataGridReadOnlyAmountColumn();
            dgtcTotalAmountPerDay = new EntryDataGridReadOnlyAmountColumn();
            dgtcTotalAmount = new EntryDataGridReadOnlyAmountColumn();
            dgtcCash = new EntryDataGridAmountColumn();
            dgtcCard = new EntryDataGridAmountColumn();

            foreach (DataGridColumn column in new DataGridColumn[]
            {
                dgtcRoomType, dgtcRoomsAvail, dgtcRoom, dgtcOccupancyType, dgtcRoomPlanning,
                dgtcCompAmount, dgtcRoomRentPerDay, dgtcRoomRent, dgtcDiscRate, dgtcDiscPerDay,
                dgtcDisc, dgtcSTRate, dgtcST, dgtcSTPerDay, dgtcLuxuryTaxRate,
                dgtcLuxuryTaxPerDay, dgtcLuxuryTax, dgtcGuestCharge, dgtcGuestChargePerDay, dgtcExtraPersons,
                dgtcEPCharges, dgtcExtraBeds, dgtcEBCharges, dgtcFinalDiscRate, dgtcFinalDiscPerDay,
                dgtcFianlDisc, dgtcAmtBfrTaxPerDay, dgtcAmtBfrTaxes, dgtcTotalAmountPerDay, dgtcTotalAmount,
                dgtcCash, dgtcCard
            })
            {
                dgBody.Columns.Add(column);
            }
            Grid.SetRow(dgBody, 0);
            bodyGrid.Children.Add(dgBody);

            dgFooter = new EntryFooterDataGrid();
            dgtcFtrRoomType = new EntryDataGridTextColumn();
            dgtcFtrAvailRooms = new EntryDataGridTextColumn();
            dgtcFtrRoom = new EntryDataGridTextColumn();
            dgtcFtrOccupancyType = new EntryDataGridTextColumn();
            dgtcFtrRoomPlanning = new EntryDataGridTextColumn();
            dgtcFtrCompAmount = new EntryDataGridAmountColumn();
            dgtcFtrRoomRentPerDay = new EntryDataGridAmountColumn();
            dgtcFtrRoomRent = new EntryDataGridAmountColumn();
            dgtcFtrDiscRate = new EntryDataGridRateColumn();
            dgtcFtrDiscPerDay = new EntryDataGridAmountColumn();
            dgtcFtrDisc = new EntryDataGridAmountColumn();
            dgtcFtrSTRate = new EntryDataGridRateColumn();
            dgtcFtrST = new EntryDataGridAmountColumn();
            dgtcFtrSTPerDay = new EntryDataGridAmountColumn();
            dgtcFtrLuxuryTaxRate = new EntryDataGridRateColumn();
            dgtcFtrLuxuryTaxPerDay = new EntryDataGridAmountColumn();
            dgtcFtrLuxuryTax = new EntryDataGridAmountColumn();
            dgtcFtrGuestCharge = new EntryDataGridAmountColumn();
            dgtcFtrGuestChargePerDay = new EntryDataGridAmountColumn();
            dgtcFtrExtraPersons = new EntryDataGridTextColumn();
            dgtcFtrEPCharges = new EntryDataGridAmountColumn();
            dgtcFtrExtraBeds = new EntryDataGridTextColumn();
            dgtcFtrEBCharges = new EntryDataGridAmountColumn();
            dgtcFtrFinalDiscRate = new EntryDataGridAmountColumn();
            dgtcFtrFinalDiscPerDay = new EntryDataGridAmountColumn();
            dgtcFtrFinalDisc = new EntryDataGridAmountColumn();
            dgtcFtrAmountBfrTaxPerDay = new EntryDataGridAmountColumn();
            dgtcFtrAmountBfrTaxes = new EntryDataGridAmountColumn();
            dgtcFtrTotalAmountPerDay = new EntryDataGridAmountColumn();
            dgtcFtrTotalAmount = new EntryDataGridAmountColumn();
            dgtcFtrCash = new EntryDataGridAmountColumn();
            dgtcFtrCard = new EntryDataGridAmountColumn();

            foreach (DataGridColumn column in new DataGridColumn[]
            {
                dgtcFtrRoomType, dgtcFtrAvailRooms, dgtcFtrRoom, dgtcFtrOccupancyType, dgtcFtrRoomPlanning,
                dgtcFtrCompAmount, dgtcFtrRoomRentPerDay, dgtcFtrRoomRent, dgtcFtrDiscRate, dgtcFtrDiscPerDay,
                dgtcFtrDisc, dgtcFtrSTRate, dgtcFtrST, dgtcFtrSTPerDay, dgtcFtrLuxuryTaxRate,
                dgtcFtrLuxuryTaxPerDay, dgtcFtrLuxuryTax, dgtcFtrGuestCharge, dgtcFtrGuestChargePerDay, dgtcFtrExtraPersons,
                dgtcFtrEPCharges, dgtcFtrExtraBeds, dgtcFtrEBCharges, dgtcFtrFinalDiscRate, dgtcFtrFinalDiscPerDay,
                dgtcFtrFinalDisc, dgtcFtrAmountBfrTaxPerDay, dgtcFtrAmountBfrTaxes, dgtcFtrTotalAmountPerDay, dgtcFtrTotalAmount,
                dgtcFtrCash, dgtcFtrCard
            })
            {
                dgFooter.Columns.Add(column);
            }
            Grid.SetRow(dgFooter, 1);
            bodyGrid.Children.Add(dgFooter);

            svDataGrid.Content = bodyGrid;
            Grid.SetRow(svDataGrid, 2);
            mainGridPanel.Children.Add(svDataGrid);

            wpCustomRunBinding = new WrapPanel();
            starDiscRate = new Label();
            starRoomRent = new Label();
            starRoomRentPerDay = new Label();
            starDisc = new Label();
            starGuestCharge = new Label();
            starFinalDiscRate = new Label();
            starDiscDay = new Label();
            starLuxuryTaxDay = new Label();
            starFinalDiscDay = new Label();
            starRoom = new Label();
            starDiscPerDay = new Label();
            starFinalDiscPerDay = new Label();
            foreach (Label star in new[]
            {
                starDiscRate, starRoomRent, starRoomRentPerDay, starDisc, starGuestCharge, starFinalDiscRate,
                starDiscDay, starLuxuryTaxDay, starFinalDiscDay, starRoom, starDiscPerDay, starFinalDiscPerDay
            })
            {
                wpCustomRunBinding.Children.Add(star);
            }
            Grid.SetRow(wpCustomRunBinding, 1);
            mainGridPanel.Children.Add(wpCustomRunBinding);

            Content = mainGridPanel;
        }

        /// <summary>
        /// Adds the given children to the panel in argument order, then appends the panel to
        /// wpHeader.
        /// </summary>
        private void AddHeaderField(HorizontalStackPanel panel, params UIElement[] children)
        {
            // A call with no children still adds the panel, empty.
            foreach (UIElement child in children)
            {
                // An element that already has a parent panel cannot be added here; WPF throws
                // instead.
                panel.Children.Add(child);
            }
            // Needs wpHeader assigned first. Calling this twice for the same panel throws, because
            // the panel already has wpHeader as its parent.
            wpHeader.Children.Add(panel);
        }

        /// <summary>
        /// Returns a template that builds a fresh CustomComboBox for each generated cell, so
        /// per-cell setup has to happen in the supplied Loaded handler.
        /// </summary>
        private static DataTemplate CreateComboCellTemplate(RoutedEventHandler loadedHandler)
        {
            FrameworkElementFactory combo = new FrameworkElementFactory(typeof(CustomComboBox));
            // The handler is attached to every combo the template creates. Loaded can fire again
            // when an element re-enters the visual tree, so the handler may run more than once for
            // one cell.
            combo.AddHandler(FrameworkElement.LoadedEvent, loadedHandler);
            return new DataTemplate { VisualTree = combo };
        }
    }
}
