/*
 * Builds the employee master screen entirely in code. InitializeComponent creates every control,
 * stores it in an internal field, wires its event handlers and nests everything in a DockPanel
 * that becomes the control's Content. The left side holds a tree view with a context menu, and top
 * strips hold the search and import controls. The remaining space goes to a tab control with four
 * form tabs and four data-grid tabs. AddChildren and CreateRowNumberTemplate are helpers used only
 * during this build, and every field stays null until InitializeComponent has run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using TalleTor.Rules;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for EmployeesUC.xaml
    /// </summary>
    public partial class EmployeesUC : UserControl, IMaster
    {
        #region LayoutControls
        /// <summary>
        /// Each field holds a control created in InitializeComponent, and internal access lets the
        /// rest of the partial class reach it by name. Form rows follow one pattern: an sp panel
        /// holding an lbl label followed by a txt, combo or date input.
        /// </summary>
        internal ControlFactory.CustomGrid mainGridPanel;
        internal ControlFactory.CustomGrid treeGrid;
        internal ControlFactory.CustomTreeView masterTreeView;
        internal ControlFactory.CustomContextMenu contextMenuTreeView;
        internal ControlFactory.CustomMenuItem newGroupMenuItem;
        internal ControlFactory.CustomMenuItem newMasterMenuItem;
        internal ControlFactory.CustomMenuItem editMenuItem;
        internal ControlFactory.CustomMenuItem inactiveMenuItem;
        internal ControlFactory.CustomMenuItem moveMenuItem;
        internal ControlFactory.CustomMenuItem refreshMenuItem;
        internal ControlFactory.CustomMenuItem renameMenuItem;
        internal ControlFactory.HorizontalStackPanel spSearch;
        internal ControlFactory.CustomLabel lblSearch;
        internal ControlFactory.CustomTextBox txtSearch;
        internal ControlFactory.CustomButton btnSearch;
        internal WrapPanel wpVoucherDisplay;
        internal CheckBox chbxImport;
        internal ControlFactory.CustomButton btnGSF;
        internal ControlFactory.CustomButton btnBrowse;
        internal ControlFactory.CustomGrid dataGridPanel;
        internal ControlFactory.CustomTabControl employeeUCTabControl;

        /// <summary>
        /// Fields for the General tab. lblGroupMandatory is not a separate element; it is the
        /// single inline inside the TextBlock that lblGroup shows as its content.
        /// </summary>
        internal ControlFactory.CustomTabItem generalTabItem;
        internal ControlFactory.VerticalWrapPanel wpMaster;
        internal ControlFactory.HorizontalStackPanel spMessage;
        internal TextBlock lblMessage;
        internal ControlFactory.HorizontalStackPanel spName;
        internal ControlFactory.CustomLabel lblName;
        internal ControlFactory.CustomTextBox txtName;
        internal ControlFactory.HorizontalStackPanel spGroup;
        internal ControlFactory.CustomLabel lblGroup;
        internal ControlFactory.CustomRun lblGroupMandatory;
        internal ControlFactory.CustomComboBox comboGroup;
        internal ControlFactory.HorizontalStackPanel spEmployeeType;
        internal ControlFactory.CustomLabel lblEmployeeType;
        internal ControlFactory.CustomComboBox comboEmployeeType;
        internal ControlFactory.HorizontalStackPanel spCode;
        internal ControlFactory.CustomLabel lblCode;
        internal ControlFactory.CustomTextBox txtCode;
        internal ControlFactory.HorizontalStackPanel spDescription;
        internal ControlFactory.CustomLabel lblDescription;
        internal ControlFactory.CustomTextBox txtDescription;
        internal ControlFactory.HorizontalStackPanel spImport;
        internal ControlFactory.CustomLabel lblImport;

        /// <summary>
        /// Fields for the Personal Information tab. txtMobile gets a PreviewTextInput handler,
        /// which runs before typed text is inserted into the box.
        /// </summary>
        internal ControlFactory.CustomTabItem personalInformationTabItem;
        internal ControlFactory.VerticalWrapPanel wpPersonalInformation;
        internal ControlFactory.HorizontalStackPanel spFirstName;
        internal ControlFactory.CustomLabel lblFirstName;
        internal ControlFactory.CustomTextBox txtFirstName;
        internal ControlFactory.HorizontalStackPanel spLastName;
        internal ControlFactory.CustomLabel lblLastName;
        internal ControlFactory.CustomTextBox txtLastName;
        internal ControlFactory.HorizontalStackPanel spDOB;
        internal ControlFactory.CustomLabel lblDOB;
        internal ControlFactory.TransDatePicker dpDOB;
        internal ControlFactory.HorizontalStackPanel spFatherName;
        internal ControlFactory.CustomLabel lblFatherName;
        internal ControlFactory.CustomTextBox txtFatherName;
        internal ControlFactory.HorizontalStackPanel spGender;
        internal ControlFactory.CustomLabel lblGender;
        internal ControlFactory.CustomComboBox comboGender;
        internal ControlFactory.HorizontalStackPanel spBloodGroup;
        internal ControlFactory.CustomLabel lblBloodGroup;
        internal ControlFactory.CustomTextBox txtBloodGroup;
        internal ControlFactory.HorizontalStackPanel spMaritalStatus;
        internal ControlFactory.CustomLabel lblMaritalStatus;
        internal ControlFactory.CustomComboBox comboMaritalStatus;
        internal ControlFactory.HorizontalStackPanel spMobile;
        internal ControlFactory.CustomLabel lblMobile;
        internal ControlFactory.CustomTextBox txtMobile;

        /// <summary>
        /// Fields for the address tab. Like txtMobile, txtPhone gets a PreviewTextInput handler.
        /// </summary>
        internal ControlFactory.CustomTabItem permanentAddressTabItem;
        internal ControlFactory.VerticalWrapPanel wpPermanentAddress;
        internal ControlFactory.HorizontalStackPanel spAddress1;
        internal ControlFactory.CustomLabel lblAddress1;
        internal ControlFactory.CustomTextBox txtAddress1;
        internal ControlFactory.HorizontalStackPanel spAddress2;
        internal ControlFactory.CustomLabel lblAddress2;
        internal ControlFactory.CustomTextBox txtAddress2;
        internal ControlFactory.HorizontalStackPanel spCity;
        internal ControlFactory.CustomLabel lblCity;
        internal ControlFactory.CustomTextBox txtCity;
        internal ControlFactory.HorizontalStackPanel spState;
        internal ControlFactory.CustomLabel lblState;
        internal ControlFactory.CustomTextBox txtState;
        internal ControlFactory.HorizontalStackPanel spCountry;
        internal ControlFactory.CustomLabel lblCountry;
        internal ControlFactory.CustomTextBox txtCountry;
        internal ControlFactory.HorizontalStackPanel spPostCode;
        internal ControlFactory.CustomLabel lblPostCode;
        internal ControlFactory.CustomTextBox txtPostCode;
        internal ControlFactory.HorizontalStackPanel spPhone;
        internal ControlFactory.CustomLabel lblPhone;
        internal ControlFactory.CustomTextBox txtPhone;
        internal ControlFactory.HorizontalStackPanel spEmail;
        internal ControlFactory.CustomLabel lblEmail;
        internal ControlFactory.CustomTextBox txtEmail;

        internal ControlFactory.CustomTabItem registrationInfoTabItem;
        internal ControlFactory.VerticalWrapPanel wpRegistrationInfo;
        internal ControlFactory.HorizontalStackPanel spPAN;
        internal ControlFactory.CustomLabel lblPAN;
        internal ControlFactory.CustomTextBox txtPAN;
        internal ControlFactory.HorizontalStackPanel spTIN;
        internal ControlFactory.CustomLabel lblTIN;
        internal ControlFactory.CustomTextBox txtTIN;
        internal ControlFactory.HorizontalStackPanel spGST;
        internal ControlFactory.CustomLabel lblGST;
        internal ControlFactory.CustomTextBox txtGST;
        internal ControlFactory.HorizontalStackPanel spCST;
        internal ControlFactory.CustomLabel lblCST;
        internal ControlFactory.CustomTextBox txtCST;
        internal ControlFactory.HorizontalStackPanel spLicenceNo;
        internal ControlFactory.CustomLabel lblLicenseNo;
        internal ControlFactory.CustomTextBox txtLicenceNo;
        internal ControlFactory.HorizontalStackPanel spCENo;
        internal ControlFactory.CustomLabel lblCENo;
        internal ControlFactory.CustomTextBox txtCENo;
        internal ControlFactory.HorizontalStackPanel spCEDivision;
        internal ControlFactory.CustomLabel lblCEDivision;
        internal ControlFactory.CustomTextBox txtCEDivision;

        internal ControlFactory.CustomTabItem importEmployeeTabItem;
        internal ControlFactory.CustomScrollViewer svdgImportEmployee;
        internal ControlFactory.MstPropertiesDataGrid dgImportEmployee;

        internal ControlFactory.CustomTabItem educationalInformationTabItem;
        internal ControlFactory.CustomScrollViewer svdgEducationalInformation;
        internal ControlFactory.MstPropertiesDataGrid dgEducationalInformation;
        /// <summary>
        /// Columns are added to dgEducationalInformation in the order declared here, which sets
        /// their left-to-right order in the grid.
        /// </summary>
        internal ControlFactory.EntryDataGridTextColumn dgtcMasterName1;
        internal ControlFactory.EntryDataGridTextColumn dgtcQualification;
        internal ControlFactory.EntryDataGridTextColumn dgtcUniversity;
        internal ControlFactory.EntryDataGridTextColumn dgtcPassingYear;
        internal ControlFactory.EntryDataGridTextColumn dgtcPercentage;
        internal ControlFactory.EntryDataGridTextColumn dgtcSpecialization;

        /// <summary>
        /// dgShifts also handles PreviewMouseWheel and PreviewKeyDown. These tunnelling events
        /// reach its handlers before the grid's own wheel and key handling.
        /// </summary>
        internal ControlFactory.CustomTabItem ShiftsTabItem;
        internal ControlFactory.CustomScrollViewer svdgShifts;
        internal ControlFactory.MstPropertiesDataGrid dgShifts;
        /// <summary>
        /// The Shifts and Pay Location grids each have a text column followed by a combo box
        /// column.
        /// </summary>
        internal ControlFactory.EntryDataGridTextColumn dgtcMasterName2;
        internal ControlFactory.EntryDataGridComboBoxColumn dgComboShifts;

        internal ControlFactory.CustomTabItem payLocationTabItem;
        internal ControlFactory.CustomScrollViewer svdgPayLocation;
        internal ControlFactory.MstPropertiesDataGrid dgPayLocation;
        internal ControlFactory.EntryDataGridTextColumn dgtcMasterName3;
        internal ControlFactory.EntryDataGridComboBoxColumn dgComboPayLocation;
        #endregion


        #region Layout
        /// <summary>
        /// Builds the tree bottom-up: each group of controls is created, wired to its handlers and
        /// packed with AddChildren before the group joins its parent. DockPanel docks children in
        /// insertion order. The tree view is added first with Dock.Left, so it spans the full
        /// height, and the Dock.Top strips stack to its right. The tab control is added last with
        /// no dock setting, so with DockPanel's default LastChildFill it takes all remaining space.
        /// Loaded is subscribed only after every field has been assigned.
        /// </summary>
        private void InitializeComponent()
        {
            DockPanel layoutRoot = new DockPanel();

            mainGridPanel = new ControlFactory.CustomGrid();
            treeGrid = new ControlFactory.CustomGrid();

            //Tree view with its context menu
            masterTreeView = new ControlFactory.CustomTreeView();
            masterTreeView.MouseDoubleClick += masterTreeView_MouseDoubleClick;
            masterTreeView.MouseRightButtonUp += masterTreeView_MouseRightButtonUp;
            masterTreeView.MouseLeftButtonUp += masterTreeView_MouseLeftButtonUp;
            masterTreeView.KeyDown += masterTreeView_KeyDown;

            contextMenuTreeView = new ControlFactory.CustomContextMenu();
            newGroupMenuItem = new ControlFactory.CustomMenuItem();
            newGroupMenuItem.Click += newGroupMenuItem_Click_1;
            newMasterMenuItem = new ControlFactory.CustomMenuItem();
            newMasterMenuItem.Click += newMasterMenuItem_Click;
            editMenuItem = new ControlFactory.CustomMenuItem();
            editMenuItem.Click += editMenuItem_Click_1;
            inactiveMenuItem = new ControlFactory.CustomMenuItem();
            inactiveMenuItem.Click += inactiveMenuItem_Click_1;
            moveMenuItem = new ControlFactory.CustomMenuItem();
            moveMenuItem.Click += moveMenuItem_Click_1;
            refreshMenuItem = new ControlFactory.CustomMenuItem();
            refreshMenuItem.Click += refreshMenuItem_Click_1;
            renameMenuItem = new ControlFactory.CustomMenuItem();
            renameMenuItem.Click += renameMenuItem_Click_1;

            contextMenuTreeView.Items.Add(newGroupMenuItem);
            contextMenuTreeView.Items.Add(newMasterMenuItem);
            contextMenuTreeView.Items.Add(editMenuItem);
            contextMenuTreeView.Items.Add(inactiveMenuItem);
            contextMenuTreeView.Items.Add(moveMenuItem);
            contextMenuTreeView.Items.Add(refreshMenuItem);
            contextMenuTreeView.Items.Add(renameMenuItem);
            masterTreeView.ContextMenu = contextMenuTreeView;

            //Search
            spSearch = new ControlFactory.HorizontalStackPanel();
            lblSearch = new ControlFactory.CustomLabel();
            txtSearch = new ControlFactory.CustomTextBox();
            btnSearch = new ControlFactory.CustomButton();
            AddChildren(spSearch, lblSearch, txtSearch, btnSearch);

            //Import buttons
            wpVoucherDisplay = new WrapPanel();
            chbxImport = new CheckBox();
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF = new ControlFactory.CustomButton();
            btnGSF.Click += btnGSF_Click;
            btnBrowse = new ControlFactory.CustomButton();
            btnBrowse.Click += btnBrowse_Click;
            AddChildren(wpVoucherDisplay, chbxImport, btnGSF, btnBrowse);

            dataGridPanel = new ControlFactory.CustomGrid();

            employeeUCTabControl = new ControlFactory.CustomTabControl();

            //General
            generalTabItem = new ControlFactory.CustomTabItem();
            wpMaster = new ControlFactory.VerticalWrapPanel();

            spMessage = new ControlFactory.HorizontalStackPanel();
            lblMessage = new TextBlock();
            AddChildren(spMessage, lblMessage);

            spName = new ControlFactory.HorizontalStackPanel();
            lblName = new ControlFactory.CustomLabel();
            txtName = new ControlFactory.CustomTextBox();
            AddChildren(spName, lblName, txtName);

            spGroup = new ControlFactory.HorizontalStackPanel();
            lblGroup = new ControlFactory.CustomLabel();
            lblGroupMandatory = new ControlFactory.CustomRun();
            lblGroup.Content = new TextBlock(lblGroupMandatory);
            comboGroup = new ControlFactory.CustomComboBox();
            AddChildren(spGroup, lblGroup, comboGroup);

            spEmployeeType = new ControlFactory.HorizontalStackPanel();
            lblEmployeeType = new ControlFactory.CustomLabel();
            comboEmployeeType = new ControlFactory.CustomComboBox();
            AddChildren(spEmployeeType, lblEmployeeType, comboEmployeeType);

            spCode = new ControlFactory.HorizontalStackPanel();
            lblCode = new ControlFactory.CustomLabel();
            txtCode = new ControlFactory.CustomTextBox();
            AddChildren(spCode, lblCode, txtCode);

            spDescription = new ControlFactory.HorizontalStackPanel();
            lblDescription = new ControlFactory.CustomLabel();
            txtDescription = new ControlFactory.CustomTextBox();
            AddChildren(spDescription, lblDescription, txtDescription);

            spImport = new ControlFactory.HorizontalStackPanel();
            lblImport = new ControlFactory.CustomLabel();
            AddChildren(spImport, lblImport);

            AddChildren(wpMaster, spMessage, spName, spGroup, spEmployeeType, spCode, spDescription, spImport);
            generalTabItem.Content = wpMaster;

            //Personal Information
            personalInformationTabItem = new ControlFactory.CustomTabItem();
            wpPersonalInformation = new ControlFactory.VerticalWrapPanel();

            spFirstName = new ControlFactory.HorizontalStackPanel();
            lblFirstName = new ControlFactory.CustomLabel();
            txtFirstName = new ControlFactory.CustomTextBox();
            AddChildren(spFirstName, lblFirstName, txtFirstName);

            spLastName = new ControlFactory.HorizontalStackPanel();
            lblLastName = new ControlFactory.CustomLabel();
            txtLastName = new ControlFactory.CustomTextBox();
            AddChildren(spLastName, lblLastName, txtLastName);

            spDOB = new ControlFactory.HorizontalStackPanel();
            lblDOB = new ControlFactory.CustomLabel();
            dpDOB = new ControlFactory.TransDatePicker();
            AddChildren(spDOB, lblDOB, dpDOB);

            spFatherName = new ControlFactory.HorizontalStackPanel();
            lblFatherName = new ControlFactory.CustomLabel();
            txtFatherName = new ControlFactory.CustomTextBox();
            AddChildren(spFatherName, lblFatherName, txtFatherName);

            spGender = new ControlFactory.HorizontalStackPanel();
            lblGender = new ControlFactory.CustomLabel();
            comboGender = new ControlFactory.CustomComboBox();
            AddChildren(spGender, lblGender, comboGender);

            spBloodGroup = new ControlFactory.HorizontalStackPanel();
            lblBloodGroup = new ControlFactory.CustomLabel();
            txtBloodGroup = new ControlFactory.CustomTextBox();
            AddChildren(spBloodGroup, lblBloodGroup, txtBloodGroup);

            spMaritalStatus = new ControlFactory.HorizontalStackPanel();
            lblMaritalStatus = new ControlFactory.CustomLabel();
            comboMaritalStatus = new ControlFactory.CustomComboBox();
            AddChildren(spMaritalStatus, lblMaritalStatus, comboMaritalStatus);

            spMobile = new ControlFactory.HorizontalStackPanel();
            lblMobile = new ControlFactory.CustomLabel();
            txtMobile = new ControlFactory.CustomTextBox();
            txtMobile.PreviewTextInput += txtMobile_PreviewTextInput;
            AddChildren(spMobile, lblMobile, txtMobile);

            AddChildren(wpPersonalInformation, spFirstName, spLastName, spDOB, spFatherName, spGender, spBloodGroup, spMaritalStatus, spMobile);
            personalInformationTabItem.Content = wpPersonalInformation;

            //Address
            permanentAddressTabItem = new ControlFactory.CustomTabItem();
            wpPermanentAddress = new ControlFactory.VerticalWrapPanel();

            spAddress1 = new ControlFactory.HorizontalStackPanel();
            lblAddress1 = new ControlFactory.CustomLabel();
            txtAddress1 = new ControlFactory.CustomTextBox();
            AddChildren(spAddress1, lblAddress1, txtAddress1);

            spAddress2 = new ControlFactory.HorizontalStackPanel();
            lblAddress2 = new ControlFactory.CustomLabel();
            txtAddress2 = new ControlFactory.CustomTextBox();
            AddChildren(spAddress2, lblAddress2, txtAddress2);

            spCity = new ControlFactory.HorizontalStackPanel();
            lblCity = new ControlFactory.CustomLabel();
            txtCity = new ControlFactory.CustomTextBox();
            AddChildren(spCity, lblCity, txtCity);

            spState = new ControlFactory.HorizontalStackPanel();
            lblState = new ControlFactory.CustomLabel();
            txtState = new ControlFactory.CustomTextBox();
            AddChildren(spState, lblState, txtState);

            spCountry = new ControlFactory.HorizontalStackPanel();
            lblCountry = new ControlFactory.CustomLabel();
            txtCountry = new ControlFactory.CustomTextBox();
            AddChildren(spCountry, lblCountry, txtCountry);

            spPostCode = new ControlFactory.HorizontalStackPanel();
            lblPostCode = new ControlFactory.CustomLabel();
            txtPostCode = new ControlFactory.CustomTextBox();
            AddChildren(spPostCode, lblPostCode, txtPostCode);

            spPhone = new ControlFactory.HorizontalStackPanel();
            lblPhone = new ControlFactory.CustomLabel();
            txtPhone = new ControlFactory.CustomTextBox();
            txtPhone.PreviewTextInput += txtPhone_PreviewTextInput;
            AddChildren(spPhone, lblPhone, txtPhone);

            spEmail = new ControlFactory.HorizontalStackPanel();
            lblEmail = new ControlFactory.CustomLabel();
            txtEmail = new ControlFactory.CustomTextBox();
            AddChildren(spEmail, lblEmail, txtEmail);

            AddChildren(wpPermanentAddress, spAddress1, spAddress2, spCity, spState, spCountry, spPostCode, spPhone, spEmail);
            permanentAddressTabItem.Content = wpPermanentAddress;

            //Registration Information
            registrationInfoTabItem = new ControlFactory.CustomTabItem();
            wpRegistrationInfo = new ControlFactory.VerticalWrapPanel();

            spPAN = new ControlFactory.HorizontalStackPanel();
            lblPAN = new ControlFactory.CustomLabel();
            txtPAN = new ControlFactory.CustomTextBox();
            AddChildren(spPAN, lblPAN, txtPAN);

            spTIN = new ControlFactory.HorizontalStackPanel();
            lblTIN = new ControlFactory.CustomLabel();
            txtTIN = new ControlFactory.CustomTextBox();
            AddChildren(spTIN, lblTIN, txtTIN);

            spGST = new ControlFactory.HorizontalStackPanel();
            lblGST = new ControlFactory.CustomLabel();
            txtGST = new ControlFactory.CustomTextBox();
            AddChildren(spGST, lblGST, txtGST);

            spCST = new ControlFactory.HorizontalStackPanel();
            lblCST = new ControlFactory.CustomLabel();
            txtCST = new ControlFactory.CustomTextBox();
            AddChildren(spCST, lblCST, txtCST);

            spLicenceNo = new ControlFactory.HorizontalStackPanel();
            lblLicenseNo = new ControlFactory.CustomLabel();
            txtLicenceNo = new ControlFactory.CustomTextBox();
            AddChildren(spLicenceNo, lblLicenseNo, txtLicenceNo);

            spCENo = new ControlFactory.HorizontalStackPanel();
            lblCENo = new ControlFactory.CustomLabel();
            txtCENo = new ControlFactory.CustomTextBox();
            AddChildren(spCENo, lblCENo, txtCENo);

            spCEDivision = new ControlFactory.HorizontalStackPanel();
            lblCEDivision = new ControlFactory.CustomLabel();
            txtCEDivision = new ControlFactory.CustomTextBox();
            AddChildren(spCEDivision, lblCEDivision, txtCEDivision);

            AddChildren(wpRegistrationInfo, spPAN, spTIN, spGST, spCST, spLicenceNo, spCENo, spCEDivision);
            registrationInfoTabItem.Content = wpRegistrationInfo;

            //Import Employees
            importEmployeeTabItem = new ControlFactory.CustomTabItem();
            svdgImportEmployee = new ControlFactory.CustomScrollViewer();
            dgImportEmployee = new ControlFactory.MstPropertiesDataGrid();
            dgImportEmployee.RowHeaderTemplate = CreateRowNumberTemplate(dgclImportEmployeeRNo_MouseLeftButtonUp, DeleteImportEmployeeMenuItem_Click);
            svdgImportEmployee.Content = dgImportEmployee;
            importEmployeeTabItem.Content = svdgImportEmployee;

            //Educational Information
            educationalInformationTabItem = new ControlFactory.CustomTabItem();
            svdgEducationalInformation = new ControlFactory.CustomScrollViewer();
            dgEducationalInformation = new ControlFactory.MstPropertiesDataGrid();
            dgEducationalInformation.RowHeaderTemplate = CreateRowNumberTemplate(dgclReorderRNo_MouseLeftButtonUp, DeleteReorderMenuItem_Click);
            dgEducationalInformation.LoadingRow += dgEducationalInformation_LoadingRow;
            dgEducationalInformation.RowEditEnding += dgEducationalInformation_RowEditEnding;

            dgtcMasterName1 = new ControlFactory.EntryDataGridTextColumn();
            dgtcQualification = new ControlFactory.EntryDataGridTextColumn();
            dgtcUniversity = new ControlFactory.EntryDataGridTextColumn();
            dgtcPassingYear = new ControlFactory.EntryDataGridTextColumn();
            dgtcPercentage = new ControlFactory.EntryDataGridTextColumn();
            dgtcSpecialization = new ControlFactory.EntryDataGridTextColumn();
            dgEducationalInformation.Columns.Add(dgtcMasterName1);
            dgEducationalInformation.Columns.Add(dgtcQualification);
            dgEducationalInformation.Columns.Add(dgtcUniversity);
            dgEducationalInformation.Columns.Add(dgtcPassingYear);
            dgEducationalInformation.Columns.Add(dgtcPercentage);
            dgEducationalInformation.Columns.Add(dgtcSpecialization);

            svdgEducationalInformation.Content = dgEducationalInformation;
            educationalInformationTabItem.Content = svdgEducationalInformation;

            //Shifts
            ShiftsTabItem = new ControlFactory.CustomTabItem();
            svdgShifts = new ControlFactory.CustomScrollViewer();
            dgShifts = new ControlFactory.MstPropertiesDataGrid();
            dgShifts.PreviewMouseWheel += dgShifts_PreviewMouseWheel;
            dgShifts.PreviewKeyDown += dgShifts_PreviewKeyDown;
            dgShifts.LoadingRow += dgShifts_LoadingRow;
            dgShifts.RowHeaderTemplate = CreateRowNumberTemplate(DataGridRNo_MouseLeftButtonUp, DeleteMenuItem_Click);

            dgtcMasterName2 = new ControlFactory.EntryDataGridTextColumn();
            dgComboShifts = new ControlFactory.EntryDataGridComboBoxColumn();
            dgShifts.Columns.Add(dgtcMasterName2);
            dgShifts.Columns.Add(dgComboShifts);

            svdgShifts.Content = dgShifts;
            ShiftsTabItem.Content = svdgShifts;

            //Pay Location
            payLocationTabItem = new ControlFactory.CustomTabItem();
            svdgPayLocation = new ControlFactory.CustomScrollViewer();
            dgPayLocation = new ControlFactory.MstPropertiesDataGrid();
            dgPayLocation.RowHeaderTemplate = CreateRowNumberTemplate(dgclPayLocationRNo_MouseLeftButtonUp, DeletePayLocationMenuItem_Click);

            dgtcMasterName3 = new ControlFactory.EntryDataGridTextColumn();
            dgComboPayLocation = new ControlFactory.EntryDataGridComboBoxColumn();
            dgPayLocation.Columns.Add(dgtcMasterName3);
            dgPayLocation.Columns.Add(dgComboPayLocation);

            svdgPayLocation.Content = dgPayLocation;
            payLocationTabItem.Content = svdgPayLocation;

            employeeUCTabControl.Items.Add(generalTabItem);
            employeeUCTabControl.Items.Add(personalInformationTabItem);
            employeeUCTabControl.Items.Add(permanentAddressTabItem);
            employeeUCTabControl.Items.Add(registrationInfoTabItem);
            employeeUCTabControl.Items.Add(importEmployeeTabItem);
            employeeUCTabControl.Items.Add(educationalInformationTabItem);
            employeeUCTabControl.Items.Add(ShiftsTabItem);
            employeeUCTabControl.Items.Add(payLocationTabItem);

            DockPanel.SetDock(masterTreeView, Dock.Left);
            DockPanel.SetDock(spSearch, Dock.Top);
            DockPanel.SetDock(wpVoucherDisplay, Dock.Top);
            DockPanel.SetDock(mainGridPanel, Dock.Top);
            DockPanel.SetDock(treeGrid, Dock.Top);
            DockPanel.SetDock(dataGridPanel, Dock.Top);

            layoutRoot.Children.Add(masterTreeView);
            layoutRoot.Children.Add(spSearch);
            layoutRoot.Children.Add(wpVoucherDisplay);
            layoutRoot.Children.Add(mainGridPanel);
            layoutRoot.Children.Add(treeGrid);
            layoutRoot.Children.Add(dataGridPanel);
            layoutRoot.Children.Add(employeeUCTabControl);

            Content = layoutRoot;
            Loaded += EmployeesUC_Loaded;
        }

        /// <summary>
        /// Appends the children in argument order, which becomes their visual order in a stack or
        /// wrap panel. A UIElement can have only one parent panel, so passing an element already
        /// placed elsewhere makes Children.Add throw.
        /// </summary>
        private static void AddChildren(Panel panel, params UIElement[] children)
        {
            foreach (UIElement child in children)
                panel.Children.Add(child);
        }

        /// <summary>
        /// Returns a row-header template whose header is a CustomLabel. The label calls
        /// rowNumberClick when the left button is released and offers a context menu with a single
        /// delete item wired to deleteClick. Each call builds its own menu, so all headers of one
        /// grid share that menu while different grids get separate ones.
        /// </summary>
        private static DataTemplate CreateRowNumberTemplate(MouseButtonEventHandler rowNumberClick, RoutedEventHandler deleteClick)
        {
            ControlFactory.CustomMenuItem deleteMenuItem = new ControlFactory.CustomMenuItem();
            deleteMenuItem.Click += deleteClick;

            ControlFactory.CustomContextMenu rowContextMenu = new ControlFactory.CustomContextMenu();
            rowContextMenu.Items.Add(deleteMenuItem);

            // FrameworkElementFactory describes the label rather than creating it. The grid builds
            // one label per row header from this description, attaching the handler and setting
            // the context menu on each.
            FrameworkElementFactory rowNumberLabel = new FrameworkElementFactory(typeof(ControlFactory.CustomLabel));
            rowNumberLabel.AddHandler(UIElement.MouseLeftButtonUpEvent, rowNumberClick);
            rowNumberLabel.SetValue(FrameworkElement.ContextMenuProperty, rowContextMenu);

            // No DataType is set, so the grid uses this template for the header of every row it
            // generates.
            return new DataTemplate { VisualTree = rowNumberLabel };
        }
        #endregion
    }
}
