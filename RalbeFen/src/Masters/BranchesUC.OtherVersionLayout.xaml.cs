/*
 * Builds a branch master screen entirely in code: a tree with a search row on the left and a
 * tabbed entry form on the right. InitializeComponent creates every control, adds each label and
 * editor to its own row panel, and attaches the tree, search and input handlers. CustomizeView
 * then reads the application settings into the properties field through GetBranchesProperties,
 * sets validation rules, and calls ApplyEnableStatus to show or collapse rows and tabs.
 * HideEditShowValueControls, ShowEditModeControls and ControlIsEnabled switch the form between
 * view and edit presentation from that same snapshot, so CustomizeView must run before any of
 * them. Most methods catch exceptions, log them and show an alert instead of throwing.
 */
using GarlaRex.ControlFactory;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using GarlaRex;
using TalleTor.Rules;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;

namespace RalbeFen.Masters
{
    public partial class BranchesUC : UserControl, IMaster
    {
        #region class BranchesProperties
        /// <summary>
        /// Holds a snapshot of the Branches settings. The Enable flags decide which rows and tabs
        /// may be shown, and the Default flags decide which general options appear or start
        /// checked. GetBranchesProperties fills it once per CustomizeView call.
        /// </summary>
        public class BranchesProperties
        {
            public decimal AutoRoundOffLimit { get; set; }
            /// <summary>
            /// Each Enable flag is produced by ControlSettings.GetEnableStatus from the matching
            /// Masters.Branches setting. A false value collapses the matching row or tab in
            /// ApplyEnableStatus.
            /// </summary>
            public bool EnableGroup { get; set; }
            public bool EnableBranchZone { get; set; }
            public bool EnableSalesAccount { get; set; }
            public bool EnablePurchaseAccount { get; set; }
            public bool EnableCustomerGroup { get; set; }
            public bool EnableParty { get; set; }
            public bool EnableDOB { get; set; }
            public bool EnableAnniversaryDate { get; set; }
            public bool EnableDeliveryAddress { get; set; }
            public bool EnableRegistrationInfo { get; set; }
            public bool EnablePersonalInfo { get; set; }
            public bool EnableContactPersonInfo { get; set; }
            public bool EnableBankInfo { get; set; }
            public bool EnablePayModes { get; set; }
            public bool EnableCommission { get; set; }

            /// <summary>
            /// The Default values are copied unchanged from the settings. ApplyEnableStatus,
            /// HideEditShowValueControls and ShowEditModeControls compare them with true to decide
            /// whether a general option's label and checkbox take part in the layout.
            /// </summary>
            public bool DefaultConsiderForMRP { get; set; }
            public bool DefaultConsiderForProjectedStock { get; set; }
            public bool DefaultConsiderForPDC { get; set; }
            public bool DefaultConsiderForDue { get; set; }
            /// <summary>
            /// This value is compared as a string with CommonProperties.Inventory, PartyAccounts
            /// and MaterialCentres. A value equal to none of them leaves every lookup radio button
            /// unchecked in ApplyEnableStatus and collapses every lookup label in the view and edit
            /// methods.
            /// </summary>
            public string DefaultLookupApplicableFor { get; set; }
            public bool DefaultShowInDrCrDue { get; set; }

            public bool DescriptionMandatory { get; set; }
            /// <summary>
            /// When true, ApplyEnableStatus makes cbDefaultBranchOnly visible; otherwise it
            /// collapses it.
            /// </summary>
            public bool DefaultBranchOnly { get; set; }

        }

      
        #endregion

        #region Layout Controls

        /// <summary>
        /// InitializeComponent points this at the control itself as its first step.
        /// </summary>
        internal BranchesUC Branches;
        /// <summary>
        /// mainGridPanel has an auto-width column holding treeGrid and a star column holding
        /// masterGrid. treeGrid puts the tree in its first row and the search row in the second.
        /// tabGrid splits the contact-person tab into two equal columns.
        /// </summary>
        internal CustomGrid mainGridPanel, treeGrid, masterGrid, tabGrid;
        internal CustomTreeView masterTreeView;
        internal CustomContextMenu contextMenuTreeView;
        /// <summary>
        /// The items are created by AddMenuItem in declaration order, so they appear on the tree's
        /// context menu in that order. Each item carries only its click handler here.
        /// </summary>
        internal CustomMenuItem newGroupMenuItem, newMasterMenuItem, editMenuItem, inactiveMenuItem, moveMenuItem, refreshMenuItem, renameMenuItem;
        internal CustomButton btnSearch;
        internal CustomTabControl accountsTabControl;
        /// <summary>
        /// AddTab adds these tabs in the order General, Preferences, Address, Delivery Address,
        /// Registration, Personal, Contact Person, Bank, Pay Modes and Commission.
        /// ApplyEnableStatus can collapse every tab except the first three.
        /// </summary>
        internal CustomTabItem generalTabItem, preferencesTabItem, addressTabItem, deliveryAddressTabItem, registrationInfoTabItem,
            personalInfoTabItem, contactPersonInfoTabItem, bankInfoTabItem, payModesTabItem, commissionTabItem;
        /// <summary>
        /// Each wrap panel is the content of one tab and receives that tab's field rows. The
        /// pay-mode and commission tabs use scroll viewers around a data grid instead.
        /// </summary>
        internal VerticalWrapPanel wpGeneral, wpPreferences, wpAddress, wpDeliveryAddress, wpRegistrationInfo, wpPersonalInfo,
            wpContactPersonInfo, wpBankInfo;
        internal TextBlock lblMessage;
        /// <summary>
        /// Each run is the only inline content of the TextBlock placed in lblGroup or
        /// lblBranchZone, so the text these runs hold is the text those labels show.
        /// </summary>
        internal CustomRun lblGroupMandatory, lblBranchZoneMandatory;
        internal CheckBox cbConsiderforMRP;
        internal CustomComboBox comboGroup, comboBranchZone, comboSalesAccount, comboPurchaseAccount, comboCustomerGroup, comboParty, comboGender;
        internal TransDatePicker dpDOB, dpAnniversaryDate;
        internal CustomGroupBox gbPerson1, gbPerson2;
        internal CustomScrollViewer svdgPayModes, svdgCommission;
        /// <summary>
        /// The pay-mode grid has a combo column followed by an account template column. The
        /// commission grid has an effective-from template column followed by a rate column.
        /// </summary>
        internal MstPropertiesDataGrid dgPayModes, dgCommission;
        internal EntryDataGridComboBoxColumn dgComboPayMode;
        internal EntryDataGridTemplateColumn dgAccount, dgtcEffectiveFrom;
        internal MstPropertiesDataGridRateColumn dgtcRate;

        /// <summary>
        /// Each sp row holds one label and its editor, added by AddField. Collapsing a row hides
        /// both together, which is how ApplyEnableStatus removes a whole field.
        /// </summary>
        internal HorizontalStackPanel spSearch, spMessage, spName, spGroup, spBranchZone, spVoucherSeriesText, spCode, spDescription,
            spConsiderforMRP, spBranchId,
            spSalesAccount, spPurchaseAccount, spCustomerGroup, spParty,
            spAddress1, spAddress2, spAddress3, spCity, spState, spCountry, spPIN, spMobileNo, spAltMobileNo, spOfficeNo,
            spResidenceNo, spContactPerson, spEmail, spAltEmail,
            spDeliveryAddress1, spDeliveryAddress2, spDeliveryAddress3, spDeliveryCity, spDeliveryState, spDeliveryCountry,
            spDeliveryPIN, spDeliveryMobileNo, spDeliveryAltMobileNo, spDeliveryOfficeNo, spDeliveryResidenceNo,
            spDeliveryContactPerson, spDeliveryEmail, spDeliveryAltEmail,
            spPAN, spTIN, spGST, spCST, spLicenceNo, spCENo, spCEDivision,
            spGender, spDOB, spAnniversaryDate, spSonOf, spNationality, spReligion, spPANNo,
            spP1Name, spP1position, spP1Mobile, spP1Address1, spP1Address2, spP1City, spP1State, spP1Pin, spP1Mobile1,
            spP1OfficeNo, spP1ResidenceNo, spP1Email,
            spP2Name, spP2position, spP2Mobile, spP2Address1, spP2Address2, spP2City, spP2State, spP2Pin, spP2Mobile1,
            spP2OfficeNo, spP2ResidenceNo, spP2Email,
            spAccountNo1, spBankName1, spBranchDetails1, spAccountNo2, spBankName2, spBranchDetails2,
            spAccountNo3, spBankName3, spBranchDetails3;

        /// <summary>
        /// Labels are always the first child of their row panel because AddField adds children in
        /// argument order.
        /// </summary>
        internal CustomLabel lblSearch, lblName, lblGroup, lblBranchZone, lblVoucherSeriesText, lblCode, lblDescription,
            lblConsiderforMRP, lblBranchId,
            lblSalesAccount, lblPurchaseAccount, lblCustomerGroup, lblParty,
            lblAddress1, lblAddress2, lblAddress3, lblCity, lblState, lblCountry, lblPIN, lblMobileNo, lblAltMobileNo, lblOfficeNo,
            lblResidenceNo, lblContactPerson, lblEmail, lblAltEmail,
            lblDeliveryAddress1, lblDeliveryAddress2, lblDeliveryAddress3, lblDeliveryCity, lblDeliveryState, lblDeliveryCountry,
            lblDeliveryPIN, lblDeliveryMobileNo, lblDeliveryAltMobileNo, lblDeliveryOfficeNo, lblDeliveryResidenceNo,
            lblDeliveryContactPerson, lblDeliveryEmail, lblDeliveryAltEmail,
            lblPAN, lblTIN, lblGST, lblCST, lblLicenseNo, lblCENo, lblCEDivision,
            lblGender, lblDOB, lblAnniversaryDate, lblSonOf, lblNationality, lblReligion, lblPANNo,
            lblP1Name, lblP1Position, lblP1Mobile, lblP1Address1, lblP1Address2, lblP1City, lblP1State, lblP1Pin, lblP1Mobile1,
            lblP1OfficeNo, lblP1ResidenceNo, lblP1Email,
            lblP2Name, lblP2Position, lblP2Mobile, lblP2Address1, lblP2Address2, lblP2City, lblP2State, lblP2Pin, lblP2Mobile1,
            lblP2OfficeNo, lblP2ResidenceNo, lblP2Email,
            lblAccountNo1, lblBankName1, lblBranchDetails1, lblAccountNo2, lblBankName2, lblBranchDetails2,
            lblAccountNo3, lblBankName3, lblBranchDetails3;

        /// <summary>
        /// txtMobileNo, txtAltMobileNo and the two delivery mobile boxes share the
        /// txtMobileNo_PreviewTextInput handler. The rest carry no input handler of their own.
        /// </summary>
        internal CustomTextBox txtSearch, txtName, txtVoucherSeriesText, txtCode, txtDescription, txtBranchId,
            txtAddress1, txtAddress2, txtAddress3, txtCity, txtState, txtCountry, txtPIN, txtMobileNo, txtAltMobileNo, txtOfficeNo,
            txtResidenceNo, txtContactPerson, txtEmail, txtAltEmail,
            txtDeliveryAddress1, txtDeliveryAddress2, txtDeliveryAddress3, txtDeliveryCity, txtDeliveryState, txtDeliveryCountry,
            txtDeliveryPIN, txtDeliveryMobileNo, txtDeliveryAltMobileNo, txtDeliveryOfficeNo, txtDeliveryResidenceNo,
            txtDeliveryContactPerson, txtDeliveryEmail, txtDeliveryAltEmail,
            txtPAN, txtTIN, txtGST, txtCST, txtLicenceNo, txtCENo, txtCEDivision,
            txtSonOf, txtNationality, txtReligion, txtPANNo,
            txtP1Name, txtP1Position, txtP1Mobile, txtP1Address1, txtP1Address2, txtP1City, txtP1State, txtP1Pin, txtP1Mobile1,
            txtP1OfficeNo, txtP1ResidenceNo, txtP1Email,
            txtP2Name, txtP2Position, txtP2Mobile, txtP2Address1, txtP2Address2, txtP2City, txtP2State, txtP2Pin, txtP2Mobile1,
            txtP2OfficeNo, txtP2ResidenceNo, txtP2Email,
            txtAccountNo1, txtBankName1, txtBranchDetails1, txtAccountNo2, txtBankName2, txtBranchDetails2,
            txtAccountNo3, txtBankName3, txtBranchDetails3;

        #endregion

        #region Layout

        /// <summary>
        /// Builds the tree, search and tab layout of the screen
        /// </summary>
        private void InitializeComponent()
        {
            Branches = this;
            Loaded += new RoutedEventHandler(CustomerAccountsUC_Loaded);

            mainGridPanel = new CustomGrid();
            mainGridPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            mainGridPanel.ColumnDefinitions.Add(new ColumnDefinition());
            Content = mainGridPanel;

            #region Tree

            treeGrid = new CustomGrid();
            treeGrid.RowDefinitions.Add(new RowDefinition());
            treeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGridPanel.Children.Add(treeGrid);

            masterTreeView = new CustomTreeView();
            masterTreeView.MouseRightButtonUp += new MouseButtonEventHandler(masterTreeView_MouseRightButtonUp);
            masterTreeView.MouseLeftButtonUp += new MouseButtonEventHandler(masterTreeView_MouseLeftButtonUp);
            masterTreeView.MouseDoubleClick += new MouseButtonEventHandler(masterTreeView_MouseDoubleClick);
            masterTreeView.KeyDown += new System.Windows.Input.KeyEventHandler(masterTreeView_KeyDown);
            treeGrid.Children.Add(masterTreeView);

            contextMenuTreeView = new CustomContextMenu();
            newGroupMenuItem = AddMenuItem(contextMenuTreeView, newGroupMenuItem_Click);
            newMasterMenuItem = AddMenuItem(contextMenuTreeView, newMenuItem_Click);
            editMenuItem = AddMenuItem(contextMenuTreeView, editMenuItem_Click);
            inactiveMenuItem = AddMenuItem(contextMenuTreeView, inactiveMenuItem_Click);
            moveMenuItem = AddMenuItem(contextMenuTreeView, moveMenuItem_Click);
            refreshMenuItem = AddMenuItem(contextMenuTreeView, refreshMenuItem_Click);
            renameMenuItem = AddMenuItem(contextMenuTreeView, renameMenuItem_Click);
            masterTreeView.ContextMenu = contextMenuTreeView;

            spSearch = new HorizontalStackPanel();
            lblSearch = new CustomLabel();
            txtSearch = new CustomTextBox();
            txtSearch.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(txtSearch_PreviewKeyDown);
            btnSearch = new CustomButton();
            btnSearch.Click += new RoutedEventHandler(btnSearch_Click);
            spSearch.Children.Add(lblSearch);
            spSearch.Children.Add(txtSearch);
            spSearch.Children.Add(btnSearch);
            Grid.SetRow(spSearch, 1);
            treeGrid.Children.Add(spSearch);

            #endregion

            masterGrid = new CustomGrid();
            Grid.SetColumn(masterGrid, 1);
            mainGridPanel.Children.Add(masterGrid);

            accountsTabControl = new CustomTabControl();
            masterGrid.Children.Add(accountsTabControl);

            #region General

            AddTab(generalTabItem = new CustomTabItem(), wpGeneral = new VerticalWrapPanel());

            AddField(wpGeneral, spMessage = new HorizontalStackPanel(), lblMessage = new TextBlock());
            AddField(wpGeneral, spName = new HorizontalStackPanel(), lblName = new CustomLabel(), txtName = new CustomTextBox());

            lblGroupMandatory = new CustomRun();
            lblGroup = new CustomLabel();
            lblGroup.Content = new TextBlock(lblGroupMandatory);
            AddField(wpGeneral, spGroup = new HorizontalStackPanel(), lblGroup, comboGroup = new CustomComboBox());

            lblBranchZoneMandatory = new CustomRun();
            lblBranchZone = new CustomLabel();
            lblBranchZone.Content = new TextBlock(lblBranchZoneMandatory);
            AddField(wpGeneral, spBranchZone = new HorizontalStackPanel(), lblBranchZone, comboBranchZone = new CustomComboBox());

            AddField(wpGeneral, spVoucherSeriesText = new HorizontalStackPanel(), lblVoucherSeriesText = new CustomLabel(), txtVoucherSeriesText = new CustomTextBox());
            AddField(wpGeneral, spCode = new HorizontalStackPanel(), lblCode = new CustomLabel(), txtCode = new CustomTextBox());
            AddField(wpGeneral, spDescription = new HorizontalStackPanel(), lblDescription = new CustomLabel(), txtDescription = new CustomTextBox());
            AddField(wpGeneral, spConsiderforMRP = new HorizontalStackPanel(), lblConsiderforMRP = new CustomLabel(), cbConsiderforMRP = new CheckBox());
            AddField(wpGeneral, spBranchId = new HorizontalStackPanel(), lblBranchId = new CustomLabel(), txtBranchId = new CustomTextBox());

            #endregion

            #region Preferences

            AddTab(preferencesTabItem = new CustomTabItem(), wpPreferences = new VerticalWrapPanel());

            comboSalesAccount = new CustomComboBox();
            comboSalesAccount.PreviewTextInput += new TextCompositionEventHandler(comboSalesAccount_PreviewTextInput);
            AddField(wpPreferences, spSalesAccount = new HorizontalStackPanel(), lblSalesAccount = new CustomLabel(), comboSalesAccount);

            comboPurchaseAccount = new CustomComboBox();
            comboPurchaseAccount.PreviewTextInput += new TextCompositionEventHandler(comboPurchaseAccount_PreviewTextInput);
            AddField(wpPreferences, spPurchaseAccount = new HorizontalStackPanel(), lblPurchaseAccount = new CustomLabel(), comboPurchaseAccount);

            AddField(wpPreferences, spCustomerGroup = new HorizontalStackPanel(), lblCustomerGroup = new CustomLabel(), comboCustomerGroup = new CustomComboBox());

            comboParty = new CustomComboBox();
            comboParty.PreviewTextInput += new TextCompositionEventHandler(comboParty_PreviewTextInput);
            comboParty.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(comboParty_PreviewKeyDown);
            AddField(wpPreferences, spParty = new HorizontalStackPanel(), lblParty = new CustomLabel(), comboParty);

            #endregion

            #region Address Information

            AddTab(addressTabItem = new CustomTabItem(), wpAddress = new VerticalWrapPanel());

            AddField(wpAddress, spAddress1 = new HorizontalStackPanel(), lblAddress1 = new CustomLabel(), txtAddress1 = new CustomTextBox());
            AddField(wpAddress, spAddress2 = new HorizontalStackPanel(), lblAddress2 = new CustomLabel(), txtAddress2 = new CustomTextBox());
            AddField(wpAddress, spAddress3 = new HorizontalStackPanel(), lblAddress3 = new CustomLabel(), txtAddress3 = new CustomTextBox());
            AddField(wpAddress, spCity = new HorizontalStackPanel(), lblCity = new CustomLabel(), txtCity = new CustomTextBox());
            AddField(wpAddress, spState = new HorizontalStackPanel(), lblState = new CustomLabel(), txtState = new CustomTextBox());
            AddField(wpAddress, spCountry = new HorizontalStackPanel(), lblCountry = new CustomLabel(), txtCountry = new CustomTextBox());
            AddField(wpAddress, spPIN = new HorizontalStackPanel(), lblPIN = new CustomLabel(), txtPIN = new CustomTextBox());

            txtMobileNo = new CustomTextBox();
            txtMobileNo.PreviewTextInput += new TextCompositionEventHandler(txtMobileNo_PreviewTextInput);
            AddField(wpAddress, spMobileNo = new HorizontalStackPanel(), lblMobileNo = new CustomLabel(), txtMobileNo);

            txtAltMobileNo = new CustomTextBox();
            txtAltMobileNo.PreviewTextInput += new TextCompositionEventHandler(txtMobileNo_PreviewTextInput);
            AddField(wpAddress, spAltMobileNo = new HorizontalStackPanel(), lblAltMobileNo = new CustomLabel(), txtAltMobileNo);

            AddField(wpAddress, spOfficeNo = new HorizontalStackPanel(), lblOfficeNo = new CustomLabel(), txtOfficeNo = new CustomTextBox());
            AddField(wpAddress, spResidenceNo = new HorizontalStackPanel(), lblResidenceNo = new CustomLabel(), txtResidenceNo = new CustomTextBox());
            AddField(wpAddress, spContactPerson = new HorizontalStackPanel(), lblContactPerson = new CustomLabel(), txtContactPerson = new CustomTextBox());
            AddField(wpAddress, spEmail = new HorizontalStackPanel(), lblEmail = new CustomLabel(), txtEmail = new CustomTextBox());
            AddField(wpAddress, spAltEmail = new HorizontalStackPanel(), lblAltEmail = new CustomLabel(), txtAltEmail = new CustomTextBox());

            #endregion

            #region Delivery Address

            AddTab(deliveryAddressTabItem = new CustomTabItem(), wpDeliveryAddress = new VerticalWrapPanel());

            AddField(wpDeliveryAddress, spDeliveryAddress1 = new HorizontalStackPanel(), lblDeliveryAddress1 = new CustomLabel(), txtDeliveryAddress1 = new CustomTextBox());
            AddField(wpDeliveryAddress, spDeliveryAddress2 = new HorizontalStackPanel(), lblDeliveryAddress2 = new CustomLabel(), txtDeliveryAddress2 = new CustomTextBox());
            AddField(wpDeliveryAddress, spDeliveryAddress3 = new HorizontalStackPanel(), lblDeliveryAddress3 = new CustomLabel(), txtDeliveryAddress3 = new CustomTextBox());
            AddField(wpDeliveryAddress, spDeliveryCity = new HorizontalStackPanel(), lblDeliveryCity = new CustomLabel(), txtDeliveryCity = new CustomTextBox());
            AddField(wpDeliveryAddress, spDeliveryState = new HorizontalStackPanel(), lblDeliveryState = new CustomLabel(), txtDeliveryState = new CustomTextBox());
            AddField(wpDeliveryAddress, spDeliveryCountry = new HorizontalStackPanel(), lblDeliveryCountry = new CustomLabel(), txtDeliveryCountry = new CustomTextBox());
            AddField(wpDeliveryAddress, spDeliveryPIN = new HorizontalStackPanel(), lblDeliveryPIN = new CustomLabel(), txtDeliveryPIN = new CustomTextBox());

            txtDeliveryMobileNo = new CustomTextBox();
            txtDeliveryMobileNo.PreviewTextInput += new TextCompositionEventHandler(txtMobileNo_PreviewTextInput);
            AddField(wpDeliveryAddress, spDeliveryMobileNo = new HorizontalStackPanel(), lblDeliveryMobileNo = new CustomLabel(), txtDeliveryMobileNo);

            txtDeliveryAltMobileNo = new CustomTextBox();
            txtDeliveryAltMobileNo.PreviewTextInput += new TextCompositionEventHandler(txtMobileNo_PreviewTextInput);
            AddField(wpDeliveryAddress, spDeliveryAltMobileNo = new HorizontalStackPanel(), lblDeliveryAltMobileNo = new CustomLabel(), txtDeliveryAltMobileNo);

            AddField(wpDeliveryAddress, spDeliveryOfficeNo = new HorizontalStackPanel(), lblDeliveryOfficeNo = new CustomLabel(), txtDeliveryOfficeNo = new CustomTextBox());
            AddField(wpDeliveryAddress, spDeliveryResidenceNo = new HorizontalStackPanel(), lblDeliveryResidenceNo = new CustomLabel(), txtDeliveryResidenceNo = new CustomTextBox());
            AddField(wpDeliveryAddress, spDeliveryContactPerson = new HorizontalStackPanel(), lblDeliveryContactPerson = new CustomLabel(), txtDeliveryContactPerson = new CustomTextBox());
            AddField(wpDeliveryAddress, spDeliveryEmail = new HorizontalStackPanel(), lblDeliveryEmail = new CustomLabel(), txtDeliveryEmail = new CustomTextBox());
            AddField(wpDeliveryAddress, spDeliveryAltEmail = new HorizontalStackPanel(), lblDeliveryAltEmail = new CustomLabel(), txtDeliveryAltEmail = new CustomTextBox());

            #endregion

            #region Registration Info

            AddTab(registrationInfoTabItem = new CustomTabItem(), wpRegistrationInfo = new VerticalWrapPanel());

            AddField(wpRegistrationInfo, spPAN = new HorizontalStackPanel(), lblPAN = new CustomLabel(), txtPAN = new CustomTextBox());
            AddField(wpRegistrationInfo, spTIN = new HorizontalStackPanel(), lblTIN = new CustomLabel(), txtTIN = new CustomTextBox());
            AddField(wpRegistrationInfo, spGST = new HorizontalStackPanel(), lblGST = new CustomLabel(), txtGST = new CustomTextBox());
            AddField(wpRegistrationInfo, spCST = new HorizontalStackPanel(), lblCST = new CustomLabel(), txtCST = new CustomTextBox());
            AddField(wpRegistrationInfo, spLicenceNo = new HorizontalStackPanel(), lblLicenseNo = new CustomLabel(), txtLicenceNo = new CustomTextBox());
            AddField(wpRegistrationInfo, spCENo = new HorizontalStackPanel(), lblCENo = new CustomLabel(), txtCENo = new CustomTextBox());
            AddField(wpRegistrationInfo, spCEDivision = new HorizontalStackPanel(), lblCEDivision = new CustomLabel(), txtCEDivision = new CustomTextBox());

            #endregion

            #region Personal Info

            AddTab(personalInfoTabItem = new CustomTabItem(), wpPersonalInfo = new VerticalWrapPanel());

            AddField(wpPersonalInfo, spGender = new HorizontalStackPanel(), lblGender = new CustomLabel(), comboGender = new CustomComboBox());
            AddField(wpPersonalInfo, spDOB = new HorizontalStackPanel(), lblDOB = new CustomLabel(), dpDOB = new TransDatePicker());
            AddField(wpPersonalInfo, spAnniversaryDate = new HorizontalStackPanel(), lblAnniversaryDate = new CustomLabel(), dpAnniversaryDate = new TransDatePicker());
            AddField(wpPersonalInfo, spSonOf = new HorizontalStackPanel(), lblSonOf = new CustomLabel(), txtSonOf = new CustomTextBox());
            AddField(wpPersonalInfo, spNationality = new HorizontalStackPanel(), lblNationality = new CustomLabel(), txtNationality = new CustomTextBox());
            AddField(wpPersonalInfo, spReligion = new HorizontalStackPanel(), lblReligion = new CustomLabel(), txtReligion = new CustomTextBox());
            AddField(wpPersonalInfo, spPANNo = new HorizontalStackPanel(), lblPANNo = new CustomLabel(), txtPANNo = new CustomTextBox());

            #endregion

            #region Contact Person

            AddTab(contactPersonInfoTabItem = new CustomTabItem(), wpContactPersonInfo = new VerticalWrapPanel());

            tabGrid = new CustomGrid();
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition());
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition());
            wpContactPersonInfo.Children.Add(tabGrid);

            StackPanel person1Panel = new StackPanel();
            gbPerson1 = new CustomGroupBox();
            gbPerson1.Content = person1Panel;
            tabGrid.Children.Add(gbPerson1);

            AddField(person1Panel, spP1Name = new HorizontalStackPanel(), lblP1Name = new CustomLabel(), txtP1Name = new CustomTextBox());
            AddField(person1Panel, spP1position = new HorizontalStackPanel(), lblP1Position = new CustomLabel(), txtP1Position = new CustomTextBox());
            AddField(person1Panel, spP1Mobile = new HorizontalStackPanel(), lblP1Mobile = new CustomLabel(), txtP1Mobile = new CustomTextBox());
            AddField(person1Panel, spP1Address1 = new HorizontalStackPanel(), lblP1Address1 = new CustomLabel(), txtP1Address1 = new CustomTextBox());
            AddField(person1Panel, spP1Address2 = new HorizontalStackPanel(), lblP1Address2 = new CustomLabel(), txtP1Address2 = new CustomTextBox());
            AddField(person1Panel, spP1City = new HorizontalStackPanel(), lblP1City = new CustomLabel(), txtP1City = new CustomTextBox());
            AddField(person1Panel, spP1State = new HorizontalStackPanel(), lblP1State = new CustomLabel(), txtP1State = new CustomTextBox());
            AddField(person1Panel, spP1Pin = new HorizontalStackPanel(), lblP1Pin = new CustomLabel(), txtP1Pin = new CustomTextBox());
            AddField(person1Panel, spP1Mobile1 = new HorizontalStackPanel(), lblP1Mobile1 = new CustomLabel(), txtP1Mobile1 = new CustomTextBox());
            AddField(person1Panel, spP1OfficeNo = new HorizontalStackPanel(), lblP1OfficeNo = new CustomLabel(), txtP1OfficeNo = new CustomTextBox());
            AddField(person1Panel, spP1ResidenceNo = new HorizontalStackPanel(), lblP1ResidenceNo = new CustomLabel(), txtP1ResidenceNo = new CustomTextBox());
            AddField(person1Panel, spP1Email = new HorizontalStackPanel(), lblP1Email = new CustomLabel(), txtP1Email = new CustomTextBox());

            StackPanel person2Panel = new StackPanel();
            gbPerson2 = new CustomGroupBox();
            gbPerson2.Content = person2Panel;
            Grid.SetColumn(gbPerson2, 1);
            tabGrid.Children.Add(gbPerson2);

            AddField(person2Panel, spP2Name = new HorizontalStackPanel(), lblP2Name = new CustomLabel(), txtP2Name = new CustomTextBox());
            AddField(person2Panel, spP2position = new HorizontalStackPanel(), lblP2Position = new CustomLabel(), txtP2Position = new CustomTextBox());
            AddField(person2Panel, spP2Mobile = new HorizontalStackPanel(), lblP2Mobile = new CustomLabel(), txtP2Mobile = new CustomTextBox());
            AddField(person2Panel, spP2Address1 = new HorizontalStackPanel(), lblP2Address1 = new CustomLabel(), txtP2Address1 = new CustomTextBox());
            AddField(person2Panel, spP2Address2 = new HorizontalStackPanel(), lblP2Address2 = new CustomLabel(), txtP2Address2 = new CustomTextBox());
            AddField(person2Panel, spP2City = new HorizontalStackPanel(), lblP2City = new CustomLabel(), txtP2City = new CustomTextBox());
            AddField(person2Panel, spP2State = new HorizontalStackPanel(), lblP2State = new CustomLabel(), txtP2State = new CustomTextBox());
            AddField(person2Panel, spP2Pin = new HorizontalStackPanel(), lblP2Pin = new CustomLabel(), txtP2Pin = new CustomTextBox());
            AddField(person2Panel, spP2Mobile1 = new HorizontalStackPanel(), lblP2Mobile1 = new CustomLabel(), txtP2Mobile1 = new CustomTextBox());
            AddField(person2Panel, spP2OfficeNo = new HorizontalStackPanel(), lblP2OfficeNo = new CustomLabel(), txtP2OfficeNo = new CustomTextBox());
            AddField(person2Panel, spP2ResidenceNo = new HorizontalStackPanel(), lblP2ResidenceNo = new CustomLabel(), txtP2ResidenceNo = new CustomTextBox());
            AddField(person2Panel, spP2Email = new HorizontalStackPanel(), lblP2Email = new CustomLabel(), txtP2Email = new CustomTextBox());

            #endregion

            #region Bank Info

            AddTab(bankInfoTabItem = new CustomTabItem(), wpBankInfo = new VerticalWrapPanel());

            AddField(wpBankInfo, spAccountNo1 = new HorizontalStackPanel(), lblAccountNo1 = new CustomLabel(), txtAccountNo1 = new CustomTextBox());
            AddField(wpBankInfo, spBankName1 = new HorizontalStackPanel(), lblBankName1 = new CustomLabel(), txtBankName1 = new CustomTextBox());
            AddField(wpBankInfo, spBranchDetails1 = new HorizontalStackPanel(), lblBranchDetails1 = new CustomLabel(), txtBranchDetails1 = new CustomTextBox());
            AddField(wpBankInfo, spAccountNo2 = new HorizontalStackPanel(), lblAccountNo2 = new CustomLabel(), txtAccountNo2 = new CustomTextBox());
            AddField(wpBankInfo, spBankName2 = new HorizontalStackPanel(), lblBankName2 = new CustomLabel(), txtBankName2 = new CustomTextBox());
            AddField(wpBankInfo, spBranchDetails2 = new HorizontalStackPanel(), lblBranchDetails2 = new CustomLabel(), txtBranchDetails2 = new CustomTextBox());
            AddField(wpBankInfo, spAccountNo3 = new HorizontalStackPanel(), lblAccountNo3 = new CustomLabel(), txtAccountNo3 = new CustomTextBox());
            AddField(wpBankInfo, spBankName3 = new HorizontalStackPanel(), lblBankName3 = new CustomLabel(), txtBankName3 = new CustomTextBox());
            AddField(wpBankInfo, spBranchDetails3 = new HorizontalStackPanel(), lblBranchDetails3 = new CustomLabel(), txtBranchDetails3 = new CustomTextBox());

            #endregion

            #region Payment

            AddTab(payModesTabItem = new CustomTabItem(), svdgPayModes = new CustomScrollViewer());

            dgPayModes = new MstPropertiesDataGrid();
            dgPayModes.PreviewMouseWheel += new MouseWheelEventHandler(dgPayModes_PreviewMouseWheel);
            dgPayModes.Columns.Add(dgComboPayMode = new EntryDataGridComboBoxColumn());
            dgPayModes.Columns.Add(dgAccount = new EntryDataGridTemplateColumn());
            svdgPayModes.Content = dgPayModes;

            #endregion Payment

            #region Commission

            AddTab(commissionTabItem = new CustomTabItem(), svdgCommission = new CustomScrollViewer());

            dgCommission = new MstPropertiesDataGrid();
            dgCommission.PreviewMouseWheel += new MouseWheelEventHandler(dgCommission_PreviewMouseWheel);
            dgCommission.Columns.Add(dgtcEffectiveFrom = new EntryDataGridTemplateColumn());
            dgCommission.Columns.Add(dgtcRate = new MstPropertiesDataGridRateColumn());
            svdgCommission.Content = dgCommission;

            #endregion Commission
        }

        /// <summary>
        /// Adds a tab with its content to the tab control
        /// </summary>
        private void AddTab(CustomTabItem tabItem, UIElement content)
        {
            // The content is assigned before the tab is added. Tabs appear in the order AddTab is
            // called.
            tabItem.Content = content;
            // accountsTabControl must already exist, which InitializeComponent ensures by creating
            // it before the first AddTab call.
            accountsTabControl.Items.Add(tabItem);
        }

        /// <summary>
        /// Adds a menu item with its click handler to the context menu
        /// </summary>
        private static CustomMenuItem AddMenuItem(CustomContextMenu menu, RoutedEventHandler click)
        {
            // The item is created without a header. Only its click handler is set here.
            CustomMenuItem menuItem = new CustomMenuItem();
            // The handler is attached before the item joins the menu, so it is in place as soon as
            // the menu can be opened.
            menuItem.Click += click;
            menu.Items.Add(menuItem);
            // The item is returned so the caller can keep it in its field, for example
            // newGroupMenuItem.
            return menuItem;
        }

        /// <summary>
        /// Fills a field row and adds it to the panel
        /// </summary>
        private static void AddField(Panel panel, HorizontalStackPanel stackPanel, params UIElement[] children)
        {
            // Children are added in argument order. For example, (wpGeneral, spName, lblName,
            // txtName) gives spName the children [lblName, txtName], so the label sits left of the
            // editor.
            foreach (UIElement child in children)
                stackPanel.Children.Add(child);
            // The row is appended after it is filled, so rows appear in the panel in the order
            // AddField is called.
            panel.Children.Add(stackPanel);
        }

        #endregion

       
        #region custom styles

        private void GetCustomStyles()
        {
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the layout only. CommonLogProperties keeps whatever value it already has.
        /// </summary>
        public BranchesUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the layout, then takes the caller's logging properties when they are given.
        /// </summary>
        public BranchesUC(CommonLogProperties commonLogProperties)
        {
            InitializeComponent();
            
            // A null argument leaves the existing CommonLogProperties in place rather than
            // overwriting it with null.
            if (commonLogProperties != null)
            {
                CommonLogProperties = commonLogProperties;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Configures the built form from current settings. It refreshes the settings, stores the
        /// properties snapshot, sets validation rules and tooltips, applies visibility through
        /// ApplyEnableStatus and finally attaches the grid editing handlers. The order matters:
        /// ApplyEnableStatus reads properties, so the snapshot must be stored first.
        /// </summary>
        public void CustomizeView()
        {
            try
            {
                
                // Refreshes builder.Settings so the properties read on the next line reflect the
                // latest stored values.
                builder.GetLatestAppSettings();
                // If GetBranchesProperties fails it returns null. The later access in
                // ApplyEnableStatus then throws, and that method's own catch logs the error.
                properties = GetBranchesProperties(builder.Settings);

                // A new Rule is created on each call. It is tied to this form later through
                // rule.Form.
                rule = new Rule();
                #region Basic Settings
                // Stores the name box's current flow direction as text, for example "LeftToRight".
                defaultDirectionText = txtName.FlowDirection.ToString();
                // The search button may have no content. The guard avoids calling ToString on
                // null.
                if (btnSearch.Content != null)
                    defaultBtnSearchText = btnSearch.Content.ToString();

                // Substitutes the configured backspace navigation key for the word "BackSpace" in
                // the edit and cancel tooltips. These tooltips must already be set, because a null
                // ToolTip throws here and skips the rest of the method.
                btnEdit.ToolTip = btnEdit.ToolTip.ToString().Replace("BackSpace", RuleValidations.GetNavigationalKey(RuleNavigation.BackSpaceKeyNavigational, this));
                btnCancel.ToolTip = btnCancel.ToolTip.ToString().Replace("BackSpace", RuleValidations.GetNavigationalKey(RuleNavigation.BackSpaceKeyNavigational, this));
                
                // Hides the tree grid's columns panel so only the tree and the search row show.
                treeGrid.ColumnsPanel.Visibility = Visibility.Collapsed;
                txtName.Tag = "Name";
                // The name is limited to alphanumeric input with a minimum length of 3. A
                // two-character name such as "AB" fails the length rule.
                Rule.SetAlphaNumeric(txtName, true);
                Rule.SetMinLength(txtName, 3);
                // Whether the name value can be updated follows
                // AdditionalProperties.CanUpdateValue.
                Rule.SetCanUpdateValue(txtName, AdditionalProperties.CanUpdateValue);

                txtSearch.Tag = "Search";
                // The search box gets the shared search tooltip, and the right-hand grid header is
                // built from that search box.
                txtSearch.ToolTip = LookupControl.SearchToolTipWithBackSpace;
                masterGrid.Header = LookupControl.GetSearchHeader(txtSearch);
                btnSearch.Tag = "Search";

                txtVoucherSeriesText.Tag = "VoucherSeriesText";
                Rule.SetAlphaNumeric(txtVoucherSeriesText, true);
                // The format string derived from the default key format instance becomes the
                // voucher series tooltip. This shows the expected pattern without restricting what
                // can be typed.
                string lblCashRegKeyFormat = ValidationHelper.GetFormatString(CommonLogProperties.DefaultKeyFormatInstance);
                txtVoucherSeriesText.ToolTip = lblCashRegKeyFormat;
                
                #endregion

                #region Tool Tip
                // General Tab.
                txtCode.Tag = "Code";
                // The checkbox caption comes from ControlText, so it shows a fixed text regardless
                // of the label beside it.
                cbConsiderforMRP.Content = ControlText.Master.ConsiderInMRPCalculations;
                // spContent is collapsed unconditionally on every call.
                spContent.Visibility = Visibility.Collapsed;
                this.ApplyEnableStatus();

                #endregion

                // Looks the key up in this control's own resources. The as cast yields null when
                // the key is absent or is not a Style, and in that case the two account combos
                // keep their current style and font style.
                Style cboStyle1 = this.Resources["BlueBoldText"] as Style;
                if (cboStyle1 != null)
                {
                    // The italic font style is a local value, so under WPF precedence it overrides
                    // any FontStyle setter in the style assigned next.
                    comboSalesAccount.FontStyle = FontStyles.Italic;
                    comboPurchaseAccount.FontStyle = FontStyles.Italic;

                    comboSalesAccount.Style = cboStyle1;
                    comboPurchaseAccount.Style = cboStyle1;
                }

                // Ties the rule object to this form once the form's controls are configured.
                rule.Form = this;

                // Sets IsNotified on every combo on the form. comboBranchZone appears twice in the
                // list.
                comboGroup.IsNotified = true;
                comboBranchZone.IsNotified = true;
                comboSalesAccount.IsNotified = true;
                comboPurchaseAccount.IsNotified = true;
                comboParty.IsNotified = true;
                comboCustomerGroup.IsNotified = true;
                comboGender.IsNotified = true;
                comboBranchZone.IsNotified = true;

                // Runs after ApplyEnableStatus, so the sales account combo ends with ActiveOnly
                // instead of the Filter mode that method assigned. The purchase account combo
                // keeps Filter.
                comboSalesAccount.PopulateMode = PopulateMode.ActiveOnly;

                // Both the main and the delivery contact person boxes are marked with the Contact
                // head.
                txtContactPerson.ContactHead = ContactHead.Contact;
                txtDeliveryContactPerson.ContactHead = ContactHead.Contact;

                #region Payment
                // These grid handlers are attached here rather than in InitializeComponent. Each
                // call to CustomizeView adds another subscription.
                dgPayModes.BeginningEdit += new EditingCellHandler(dgPayModes_BeginningEdit);
                // The pay-mode grid uses the dgAccount1_PreparingCellForEdit handler for cell
                // preparation.
                dgPayModes.PreparingCellForEdit += new PreparingCellForEditEventHandler(dgAccount1_PreparingCellForEdit);
                dgPayModes.KeyDown += new System.Windows.Input.KeyEventHandler(dgPayModes_KeyDown);
                #endregion Payment

                #region Commission
                // The commission grid gets its own beginning-edit, prepare and key handlers,
                // mirroring the pay-mode grid.
                dgCommission.BeginningEdit += new EditingCellHandler(dgCommission_BeginningEdit);
                dgCommission.PreparingCellForEdit += new PreparingCellForEditEventHandler(dgCommission_PreparingCellForEdit);
                dgCommission.KeyDown += new System.Windows.Input.KeyEventHandler(dgCommission_KeyDown);
                #endregion Commission

            }
            catch (Exception Ex)
            {
                // Any failure stops the remaining configuration steps. The error is logged under
                // the screen's source name and shown as an alert with the exception message.
                CommonLog.LogError(CommonLogProperties.SourceName, Ex);
                CommonMessages.ShowMessage("Branches MessageDialogs", Ex.Message, ControlText.CustomMessages.ScreenError, CommonMessages.MessageStatusType.Alert);
            }
        }

        /// <summary>
        /// Get the Branches properties from application settings
        /// </summary>
        /// <param name="applicationSettings">The application settings object</param>
        /// <returns>Returns Branches properties</returns>
        private BranchesProperties GetBranchesProperties(CommonLib.App.ApplicationSettings applicationSettings)
        {
            // Builds a new BranchesProperties from applicationSettings.Masters.Branches. It
            // returns null on any exception, for example when applicationSettings or its Masters
            // or Branches member is null.
            try
            {
                BranchesProperties branchesProperties = new BranchesProperties();

                // GetEnableStatus turns each field setting into a bool. Group, BranchZone,
                // SalesAccount and the other Enable values are filled the same way.
                branchesProperties.EnableGroup          = ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.Group);
                branchesProperties.EnableBranchZone     = ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.BranchZone);
                branchesProperties.EnableSalesAccount   = ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.SalesAccount);
                branchesProperties.EnablePurchaseAccount= ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.PurchaseAccount);
                branchesProperties.EnableCustomerGroup  = ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.CustomerGroup);
                branchesProperties.EnableParty          = ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.Party);
                branchesProperties.EnableDOB            = ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.DOB);
                branchesProperties.EnableAnniversaryDate= ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.AnniversaryDate);
                branchesProperties.EnableDeliveryAddress= ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.DeliveryAddress);
                branchesProperties.EnableRegistrationInfo=ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.RegistrationInfo);
                branchesProperties.EnablePersonalInfo   = ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.PersonalInfo);
                branchesProperties.EnableContactPersonInfo=ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.ContactPersonInfo);
                branchesProperties.EnableBankInfo       = ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.BankInfo);
                branchesProperties.EnablePayModes       = ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.PayModes);
                branchesProperties.EnableCommission     = ControlSettings.GetEnableStatus(applicationSettings.Masters.Branches.Commission);

                // The Default values need no conversion and are assigned straight from the
                // settings.
                branchesProperties.DefaultConsiderForMRP        = applicationSettings.Masters.Branches.ConsiderForMRP;
                branchesProperties.DefaultConsiderForProjectedStock = applicationSettings.Masters.Branches.ConsiderForProjectedStock;
                branchesProperties.DefaultConsiderForPDC        = applicationSettings.Masters.Branches.ConsiderForPDC;
                branchesProperties.DefaultConsiderForDue        = applicationSettings.Masters.Branches.ConsiderForDue;
                branchesProperties.DefaultLookupApplicableFor   = applicationSettings.Masters.Branches.LookupApplicableFor;
                branchesProperties.DefaultShowInDrCrDue             = applicationSettings.Masters.Branches.ShowInDrCrDue;

                // DefaultBranchOnly is copied in the same way and later drives cbDefaultBranchOnly
                // visibility.
                branchesProperties.DefaultBranchOnly            =applicationSettings.Masters.Branches.DefaultBranchOnly;

                // AutoRoundOffLimit and DescriptionMandatory are not assigned here, so they keep
                // their type defaults of 0 and false.
                return branchesProperties;
            }
            catch (Exception Ex)
            {
                CommonLog.LogError(CommonLogProperties.SourceName, Ex);
                CommonMessages.ShowMessage("Branches MessageDialogs", Ex.Message, ControlText.CustomMessages.ScreenError, CommonMessages.MessageStatusType.Alert);
                // Callers receive null after the error dialog. CustomizeView stores it in
                // properties unchecked.
                return null;
            }
        }
        /// <summary>
        /// Apply enable disable for basic fields
        /// </summary>
        private void ApplyEnableStatus()
        {
            // Applies the properties snapshot to the form's layout. It reads properties without a
            // null check, so a null snapshot throws on the first comparison and lands in the
            // catch.
            try
            {
                #region General

                // Collapsing spConsiderforMRP hides both the label and the checkbox of that row.
                if (properties.DefaultConsiderForMRP  == true)
                    spConsiderforMRP.Visibility = Visibility.Visible;
                else
                    spConsiderforMRP.Visibility = Visibility.Collapsed;


                // The projected-stock, PDC and due options toggle only their checkbox, not a whole
                // row.
                if (properties.DefaultConsiderForProjectedStock == true)
                    cbProjectedStock.Visibility = Visibility.Visible;
                else
                    cbProjectedStock.Visibility = Visibility.Collapsed;


                if (properties.DefaultConsiderForPDC == true)
                    cbConsiderforPDC.Visibility = Visibility.Visible;
                else
                    cbConsiderforPDC.Visibility = Visibility.Collapsed;


                if (properties.DefaultConsiderForDue == true)
                    cbConsiderforDue.Visibility = Visibility.Visible;
                else
                    cbConsiderforDue.Visibility = Visibility.Collapsed;

                // Exactly one radio button is checked when the setting matches one of the three
                // constants. None is checked when it matches none.
                rbtnItems.IsChecked = (properties.DefaultLookupApplicableFor == CommonProperties.Inventory);
                rbtnPartyAccounts.IsChecked = (properties.DefaultLookupApplicableFor == CommonProperties.PartyAccounts);
                rbtnMaterialCentres.IsChecked = (properties.DefaultLookupApplicableFor == CommonProperties.MaterialCentres);

                // When MaterialCentres matched, rbtnItems is also set checked and
                // rbtnMaterialCentres is made visible.
                if (rbtnMaterialCentres.IsChecked == true)
                {
                    rbtnItems.IsChecked = true;
                    rbtnMaterialCentres.Visibility = Visibility.Visible;
                }

                // The checkbox starts with the configured default. Its visibility is handled by
                // ShowEditModeControls.
                cbShowInDrCrDue.IsChecked = properties.DefaultShowInDrCrDue;



                #endregion

                #region Preferences
                // The group, branch zone, account, customer group and party rows are set in both
                // directions. Calling this again after a settings change re-shows rows that became
                // enabled.
                if (properties.EnableGroup == true)
                    spGroup.Visibility = Visibility.Visible;
                else
                    spGroup.Visibility = Visibility.Collapsed;

                if (properties.EnableBranchZone == true)
                    spBranchZone.Visibility = Visibility.Visible;
                else
                    spBranchZone.Visibility = Visibility.Collapsed;

                if (properties.EnableSalesAccount == true)
                    spSalesAccount.Visibility = Visibility.Visible;
                else
                    spSalesAccount.Visibility = Visibility.Collapsed;

                if (properties.EnablePurchaseAccount == true)
                    spPurchaseAccount.Visibility = Visibility.Visible;
                else
                    spPurchaseAccount.Visibility = Visibility.Collapsed;

                if (properties.EnableCustomerGroup == true)
                    spCustomerGroup.Visibility = Visibility.Visible;
                else
                    spCustomerGroup.Visibility = Visibility.Collapsed;

                if (properties.EnableParty == true)
                    spParty.Visibility = Visibility.Visible;
                else
                    spParty.Visibility = Visibility.Collapsed;


                #endregion

                #region Personal Info

                // The date rows and the optional tabs below are only collapsed, never made visible
                // here. Once hidden, they stay hidden until something else shows them.
                if (properties.EnableDOB == false)
                {
                    spDOB.Visibility = Visibility.Collapsed;
                }

                if (properties.EnableAnniversaryDate == false)
                {
                    spAnniversaryDate.Visibility = Visibility.Collapsed;
                }
               
                #endregion

                #region Delivery Address

                // Collapsing a TabItem removes its header from the tab strip, so the user cannot
                // select that tab.
                if (properties.EnableDeliveryAddress == false)
                {
                    deliveryAddressTabItem.Visibility = Visibility.Collapsed;
                }
                #endregion
                
                #region Registration Info

                if (properties.EnableRegistrationInfo == false)
                {
                    registrationInfoTabItem.Visibility = Visibility.Collapsed;
                }
                #endregion

                #region Personal Info
                if (properties.EnablePersonalInfo == false)
                {
                    personalInfoTabItem.Visibility = Visibility.Collapsed;
                }

                #endregion

                #region Contact Person
                if (properties.EnableContactPersonInfo == false)
                {
                    contactPersonInfoTabItem.Visibility = Visibility.Collapsed;
                }

                #endregion

                #region Bank Info
                if (properties.EnableBankInfo == false)
                {
                    bankInfoTabItem.Visibility = Visibility.Collapsed;
                }

                #endregion

                #region Payment
                if (properties.EnablePayModes == false)
                {
                    payModesTabItem.Visibility = Visibility.Collapsed;
                }
                #endregion Payment

                #region Commission
                if (properties.EnableCommission == false)
                {
                    commissionTabItem.Visibility = Visibility.Collapsed;
                }
                #endregion Commission

                #region Customer Settings

                if (properties.EnableBranchZone==true)
                    comboBranchZone.PopulateMode = PopulateMode.Fill;

                comboGroup.PopulateMode = PopulateMode.Fill;
                comboSalesAccount.PopulateMode = PopulateMode.Filter;
                comboPurchaseAccount.PopulateMode = PopulateMode.Filter;
                comboCustomerGroup.PopulateMode = PopulateMode.Fill;
                comboParty.PopulateMode = PopulateMode.Fill;
                comboGender.PopulateMode = PopulateMode.Fill;
                comboBranchZone.PopulateMode = PopulateMode.Fill;


                // The default-branch-only checkbox follows DefaultBranchOnly in both directions.
                if (properties.DefaultBranchOnly == true)
                {
                    cbDefaultBranchOnly.Visibility = Visibility.Visible;
                }
                else
                {
                    cbDefaultBranchOnly.Visibility = Visibility.Collapsed;
                }

                #endregion

              

            }
            catch (Exception Ex)
            {
                // Errors are logged and shown, and the visibility steps after the failing one are
                // skipped.
                CommonLog.LogError(CommonLogProperties.SourceName, Ex);
                CommonMessages.ShowMessage("Branches MessageDialogs", Ex.Message, ControlText.CustomMessages.ScreenError, CommonMessages.MessageStatusType.Alert);
            }
        }


        /// <summary>
        /// Method to set comboselected item to the selecteditem in dx combo
        /// </summary>
        private void SetselecteditemtoComboItems()
        {
            // Restores combo selections from the stored values in the h fields. Accounts, party
            // and branch zone match on a decimal Key; customer group and group match on Name.
            // FirstOrDefault yields null when nothing matches, which clears that combo's
            // selection. For example, hParty.Value "12" selects the party item whose Key is 12.
            try
            {
                // Sales and purchase accounts search FilteredItems, not Items, so only entries
                // that survive the current filter can be selected. A value that is not numeric
                // makes Convert.ToDecimal throw, which skips the remaining assignments and goes to
                // the catch.
                comboSalesAccount.SelectedItem = comboSalesAccount.FilteredItems.FirstOrDefault(x => x.Key == Convert.ToDecimal(hSalesAccount.Value));
                comboPurchaseAccount.SelectedItem = comboPurchaseAccount.FilteredItems.FirstOrDefault(x => x.Key == Convert.ToDecimal(hPurchaseAccount.Value));
                comboCustomerGroup.SelectedItem = comboCustomerGroup.Items.FirstOrDefault(x => x.Name == Convert.ToString(hCustomerGroup.Value));               
                comboParty.SelectedItem = comboParty.Items.FirstOrDefault(x => x.Key == Convert.ToDecimal(hParty.Value));

                comboGroup.SelectedItem = comboGroup.Items.FirstOrDefault(x => x.Name == Convert.ToString(hGroup.Value));
                comboBranchZone.SelectedItem = comboBranchZone.Items.FirstOrDefault(x => x.Key == Convert.ToDecimal(hBranchZone.Value));

                // Runs after the selections above, so each account combo's search text is set
                // against the item just chosen.
                comboSalesAccount.SetSearchText();
                comboPurchaseAccount.SetSearchText();

            }
            catch (Exception Ex)
            {
                CommonLog.LogError(CommonLogProperties.SourceName, Ex);
                CommonMessages.ShowMessage("Branches MessageDialogs", Ex.Message, ControlText.CustomMessages.ScreenError, CommonMessages.MessageStatusType.Alert);
            }
        }

        /// <summary>
        /// The Control enable disable function
        /// </summary>
        /// <param name="value">If true then enabled otherwise disabled</param>
        protected void ControlIsEnabled(Boolean value)
        {
            // Enables or disables editing for the name box, the message row, every main address
            // field and the preference combos except comboGroup. Delivery, registration, personal,
            // contact, bank and grid fields are not touched here.
            try
            {
                #region General
                txtName.IsEnabled = value;

                
                // Disabling the row panel disables its message TextBlock along with it.
                spMessage.IsEnabled = value;

                #endregion

                #region Address Information

                txtAddress1.IsEnabled = value;

                txtAddress2.IsEnabled = value;

                txtAddress3.IsEnabled = value;

                txtCity.IsEnabled = value;

                txtState.IsEnabled = value;

                txtCountry.IsEnabled = value;

                txtPIN.IsEnabled = value;

                txtMobileNo.IsEnabled = value;

                txtAltMobileNo.IsEnabled = value;

                txtOfficeNo.IsEnabled = value;

                txtResidenceNo.IsEnabled = value;

                txtContactPerson.IsEnabled = value;

                txtEmail.IsEnabled = value;

                txtAltEmail.IsEnabled = value;

                #endregion

                #region Preferences

                // comboGroup and comboGender are not in this list, so their enabled state is not
                // changed by this method.
                comboBranchZone.IsEnabled = value;

                comboSalesAccount.IsEnabled = value;

                comboPurchaseAccount.IsEnabled = value;

                comboCustomerGroup.IsEnabled = value;

                comboParty.IsEnabled = value;
                #endregion

            }
            catch (Exception Ex)
            {
                CommonLog.LogError(CommonLogProperties.SourceName, Ex);
                CommonMessages.ShowMessage("Branches MessageDialogs", Ex.Message, ControlText.CustomMessages.ScreenError, CommonMessages.MessageStatusType.Alert);
            }
        }

        #region Hide/Show Controls During Edit/View Mode

        /// <summary>
        /// Shows the MRP row and makes the UOM combo read-only. This method has no try block, so
        /// exceptions propagate to the caller.
        /// </summary>
        public void HideNotEditControls()
        {
            #region General

                spConsiderforMRP.Visibility = Visibility.Visible;

                comboUOM.ReadOnly = true;           
            #endregion
        }

        /// <summary>
        /// Sets up view mode. For each Default option that is on, it shows the label and collapses
        /// the checkbox or radio button, so the value is displayed as text rather than as an
        /// editable control. It reads properties without a try block, so a null snapshot throws to
        /// the caller.
        /// </summary>
        public void HideEditShowValueControls()
        {
            #region General
               
                if (properties.DefaultConsiderForMRP  == true)
                {
                    lblConsiderforMRP.Visibility = Visibility.Visible;
                    cbConsiderforMRP.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // When MRP is off, the whole row is collapsed. For the other options only the
                    // label is collapsed, because their checkboxes were already handled by
                    // ApplyEnableStatus.
                    spConsiderforMRP.Visibility = Visibility.Collapsed;
                }

                if (properties.DefaultConsiderForProjectedStock == true)
                {
                    lblProjectedStock.Visibility = Visibility.Visible;
                    cbProjectedStock.Visibility = Visibility.Collapsed;
                }
                else
                {
                    lblProjectedStock.Visibility = Visibility.Collapsed;
                }

                if (properties.DefaultConsiderForPDC == true)
                {
                    lblConsiderforPDC.Visibility = Visibility.Visible;
                    cbConsiderforPDC.Visibility = Visibility.Collapsed;
                }
                else
                {
                    lblConsiderforPDC.Visibility = Visibility.Collapsed;
                }

                if (properties.DefaultConsiderForDue == true)
                {
                    lblConsiderforDue.Visibility = Visibility.Visible;
                    cbConsiderforDue.Visibility = Visibility.Collapsed;
                }
                else
                {
                    lblConsiderforDue.Visibility = Visibility.Collapsed;
                }

                // The radio button is collapsed in both branches, and only the label of the
                // matching lookup option is shown. For example, Inventory shows lblItems and hides
                // the other two labels.
                if (properties.DefaultLookupApplicableFor == CommonProperties.Inventory)
                {
                    lblItems.Visibility = Visibility.Visible;
                    rbtnItems.Visibility = Visibility.Collapsed;
                }
                else
                {
                    lblItems.Visibility = Visibility.Collapsed;
                    rbtnItems.Visibility = Visibility.Collapsed;
                }

                if (properties.DefaultLookupApplicableFor == CommonProperties.PartyAccounts)
                {
                    lblPartyAccounts.Visibility = Visibility.Visible;
                    rbtnPartyAccounts.Visibility = Visibility.Collapsed;
                }
                else
                {
                    lblPartyAccounts.Visibility = Visibility.Collapsed;
                    rbtnPartyAccounts.Visibility = Visibility.Collapsed;
                }

                if (properties.DefaultLookupApplicableFor == CommonProperties.MaterialCentres)
                {
                    lblMaterialCentres.Visibility = Visibility.Visible;
                    rbtnMaterialCentres.Visibility = Visibility.Collapsed;
                }
                else
                {
                    lblMaterialCentres.Visibility = Visibility.Collapsed;
                    rbtnMaterialCentres.Visibility = Visibility.Collapsed;
                }
               

            #endregion

            #region Customer Sttings
                // Rows are only collapsed here, never shown. A row hidden for view mode is brought
                // back by ShowEditModeControls.
                if (properties.EnableGroup == false)
                {
                    spGroup.Visibility = Visibility.Collapsed;
                }
                

                if (properties.EnableBranchZone == false)
                {
                    spBranchZone.Visibility = Visibility.Collapsed;
                }
               

                if (properties.EnableSalesAccount == false)
                {
                    spSalesAccount.Visibility = Visibility.Collapsed;
                }
                

                if (properties.EnablePurchaseAccount == false)
                {
                    spPurchaseAccount.Visibility = Visibility.Collapsed;
                }

                if (properties.EnableCustomerGroup == false)
                {
                    spCustomerGroup.Visibility = Visibility.Collapsed;
                }
                

                if (properties.EnableParty == false)
                {
                    spParty.Visibility = Visibility.Collapsed;
                }


            #endregion
        }

        /// <summary>
        /// Sets up edit mode. For each option that is on, it shows the label and the editor
        /// together, undoing the editor collapse done by HideEditShowValueControls. It reads
        /// properties without a try block.
        /// </summary>
        public void ShowEditModeControls()
        {
            #region General

                // The status row is shown unconditionally in edit mode.
                spStatus.Visibility = Visibility.Visible;
                if (properties.DefaultConsiderForMRP  == true)
                {
                    lblConsiderforMRP.Visibility = Visibility.Visible;
                    cbConsiderforMRP.Visibility = Visibility.Visible;
                }
                else
                {
                    spConsiderforMRP.Visibility = Visibility.Collapsed;
                }

                if (properties.DefaultConsiderForProjectedStock == true)
                {
                    lblProjectedStock.Visibility = Visibility.Visible;
                    cbProjectedStock.Visibility = Visibility.Visible;
                }
                else
                {
                    lblProjectedStock.Visibility = Visibility.Collapsed;
                }

                if (properties.DefaultConsiderForPDC == true)
                {
                    lblConsiderforPDC.Visibility = Visibility.Visible;
                    cbConsiderforPDC.Visibility = Visibility.Visible;
                }
                else
                {
                    lblConsiderforPDC.Visibility = Visibility.Collapsed;
                }

                if (properties.DefaultConsiderForDue == true)
                {
                    lblConsiderforDue.Visibility = Visibility.Visible;
                    cbConsiderforDue.Visibility = Visibility.Visible;
                }
                else
                {
                    lblConsiderforDue.Visibility = Visibility.Collapsed;
                }

                // The lookup caption is always shown in edit mode. Below it, only the matching
                // option's label and radio button appear.
                lblLookupApplicableFor.Visibility = Visibility.Visible;
              
                if (properties.DefaultLookupApplicableFor == CommonProperties.Inventory)
                {
                    lblItems.Visibility = Visibility.Visible;
                    rbtnItems.Visibility = Visibility.Visible;
                }
                else
                {
                    lblItems.Visibility = Visibility.Collapsed;
                    rbtnItems.Visibility = Visibility.Collapsed;
                }

                if (properties.DefaultLookupApplicableFor == CommonProperties.PartyAccounts)
                {
                    lblPartyAccounts.Visibility = Visibility.Visible;
                    rbtnPartyAccounts.Visibility = Visibility.Visible;
                }
                else
                {
                    lblPartyAccounts.Visibility = Visibility.Collapsed;
                    rbtnPartyAccounts.Visibility = Visibility.Collapsed;
                }

                if (properties.DefaultLookupApplicableFor == CommonProperties.MaterialCentres)
                {
                    lblMaterialCentres.Visibility = Visibility.Visible;
                    rbtnMaterialCentres.Visibility = Visibility.Visible;
                }
                else
                {
                    lblMaterialCentres.Visibility = Visibility.Collapsed;
                    rbtnMaterialCentres.Visibility = Visibility.Collapsed;
                }

                // The Dr/Cr due checkbox is shown only when its default is on. When it is off,
                // only the label is collapsed.
                if (properties.DefaultShowInDrCrDue == true)
                {
                    lblShowInDrCrDue.Visibility = Visibility.Visible;
                    cbShowInDrCrDue.Visibility = Visibility.Visible;
                }
                else
                {
                    lblShowInDrCrDue.Visibility = Visibility.Collapsed;
                }

            #endregion

            #region Customer Sttings

                // Row, label and combo are set together, so a label or combo collapsed separately
                // earlier cannot stay hidden inside a visible row.
                if (properties.EnableGroup == true)
                {
                    spGroup.Visibility = Visibility.Visible;
                    lblGroup.Visibility = Visibility.Visible;
                    comboGroup.Visibility = Visibility.Visible;
                }
                else
                {
                    spGroup.Visibility = Visibility.Collapsed;
                    lblGroup.Visibility = Visibility.Collapsed;
                    comboGroup.Visibility = Visibility.Collapsed;
                }

                if (properties.EnableBranchZone == true)
                {
                    spBranchZone.Visibility = Visibility.Visible;
                    lblBranchZone.Visibility = Visibility.Visible;
                    comboBranchZone.Visibility = Visibility.Visible;
                }
                else
                {
                    spBranchZone.Visibility = Visibility.Collapsed;
                    lblBranchZone.Visibility = Visibility.Collapsed;
                    comboBranchZone.Visibility = Visibility.Collapsed;
                }
                
                if (properties.EnableSalesAccount == true)
                {
                    spSalesAccount.Visibility = Visibility.Visible;
                    lblSalesAccount.Visibility = Visibility.Visible;
                    comboSalesAccount.Visibility = Visibility.Visible;
                }
                else
                {
                    spSalesAccount.Visibility = Visibility.Collapsed;
                    lblSalesAccount.Visibility = Visibility.Collapsed;
                    comboSalesAccount.Visibility = Visibility.Collapsed;
                }
                
                if (properties.EnablePurchaseAccount == true)
                {
                    spPurchaseAccount.Visibility = Visibility.Visible;
                    lblPurchaseAccount.Visibility = Visibility.Visible;
                    comboPurchaseAccount.Visibility = Visibility.Visible;
                }
                else
                {
                    spPurchaseAccount.Visibility = Visibility.Collapsed;
                    lblPurchaseAccount.Visibility = Visibility.Collapsed;
                    comboPurchaseAccount.Visibility = Visibility.Collapsed;
                }

                if (properties.EnableCustomerGroup == true)
                {
                    spCustomerGroup.Visibility = Visibility.Visible;
                    lblCustomerGroup.Visibility = Visibility.Visible;
                    comboCustomerGroup.Visibility = Visibility.Visible;
                }
                else
                {
                    spCustomerGroup.Visibility = Visibility.Collapsed;
                    lblCustomerGroup.Visibility = Visibility.Collapsed;
                    comboCustomerGroup.Visibility = Visibility.Collapsed;
                }
                
                if (properties.EnableParty == true)
                {
                    spParty.Visibility = Visibility.Visible;
                    lblParty.Visibility = Visibility.Visible;
                    comboParty.Visibility = Visibility.Visible;
                }
                else
                {
                    spParty.Visibility = Visibility.Collapsed;
                    lblParty.Visibility = Visibility.Collapsed;
                    comboParty.Visibility = Visibility.Collapsed;
                }


                #endregion
        }

        public void HideEditModeControls()
        {
            
        }
       
        #endregion

        #endregion

        #region IMaster Members

        /// <summary>
        /// Declared for IMaster. RefreshMasterGrid and Save use the EventHandler signature, while
        /// Edit and Cancel are parameterless Actions, so their handlers take no arguments.
        /// </summary>
        public event EventHandler RefreshMasterGrid;

        public event EventHandler Save;

        public event Action Edit;

        public event Action Cancel;

        #endregion
    }
}
