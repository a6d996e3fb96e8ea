using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia;
using PrivoLia.PayRollModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;
using BaseMstTreeViewItem = GarlaRex.ControlFactory.BaseMstTreeViewItem;
using CommonGroupMasterUC = GarlaRex.Masters.CommonGroupMasterUC;

namespace RalbeFen
{
    /// <summary>
    /// The employee master's fields, its layout and the tree, image, search and import steps the
    /// other pieces call. The view has a connector of its named elements (EmployeesUCNew.ConstructorAndConnector) but
    /// no XAML: InitializeComponent builds each element in code, in the
    /// connector's order, and hands it to that connector, which sets the field and wires its
    /// events (as EmployeesUC.CodeBuiltLayout builds the employee screen's layout in code).
    /// </summary>
    public partial class EmployeesUCNew : UserControl, IMaster
    {
        EmployeeMstNewViewModel _viewModel = new EmployeeMstNewViewModel();
        List<PayRollYearMstTreeViewItem> mstTreeViewItemList = new List<PayRollYearMstTreeViewItem>();
        ConfigurationHelper ch = new ConfigurationHelper();
        RalbeFen.Helpers.AllMasterConfigurationHelperNew mch = new RalbeFen.Helpers.AllMasterConfigurationHelperNew();
        TalleTor.Helpers.DataConnHelper dch = new TalleTor.Helpers.DataConnHelper();
        TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();
        MSGHelper msh = new MSGHelper();
        ImportHelper ih = new ImportHelper();
        private bool editMode = false;
        private bool isMaster = true;
        int masterTypeId;
        int _maxCode = 0;
        string _empSeries = string.Empty;
        int positionErrorCount = 0;
        int salaryErrorCount = 0;
        private bool _contentLoaded;

        #region LayoutControls
        internal GarlaRex.ControlFactory.CustomGrid mainGridPanel;
        internal GarlaRex.ControlFactory.CustomGrid treeGrid;
        internal GarlaRex.ControlFactory.CustomTreeView masterTreeView;
        internal GarlaRex.ControlFactory.CustomContextMenu contextMenuTreeView;
        internal GarlaRex.ControlFactory.CustomMenuItem newGroupMenuItem;
        internal GarlaRex.ControlFactory.CustomMenuItem newMasterMenuItem;
        internal GarlaRex.ControlFactory.CustomMenuItem editMenuItem;
        internal GarlaRex.ControlFactory.CustomMenuItem inactiveMenuItem;
        internal GarlaRex.ControlFactory.CustomMenuItem moveMenuItem;
        internal GarlaRex.ControlFactory.CustomMenuItem refreshMenuItem;
        internal GarlaRex.ControlFactory.CustomMenuItem renameMenuItem;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spSearch;
        internal GarlaRex.ControlFactory.CustomLabel lblSearch;
        internal GarlaRex.ControlFactory.CustomTextBox txtSearch;
        internal GarlaRex.ControlFactory.CustomButton btnSearch;
        internal System.Windows.Controls.WrapPanel wpVoucherDisplay;
        internal System.Windows.Controls.CheckBox chbxImport;
        internal GarlaRex.ControlFactory.CustomButton btnGSF;
        internal GarlaRex.ControlFactory.CustomButton btnBrowse;
        internal GarlaRex.ControlFactory.CustomGrid dataGridPanel;
        internal GarlaRex.ControlFactory.CustomTabControl employeeUCTabControl;
        internal GarlaRex.ControlFactory.CustomTabItem generalTabItem;
        internal GarlaRex.ControlFactory.VerticalWrapPanel wpMaster;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spMessage;
        internal System.Windows.Controls.TextBlock lblMessage;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spName;
        internal GarlaRex.ControlFactory.CustomLabel lblName;
        internal GarlaRex.ControlFactory.CustomTextBox txtName;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spGroup;
        internal GarlaRex.ControlFactory.CustomLabel lblGroup;
        internal GarlaRex.ControlFactory.CustomRun lblGroupMandatory;
        internal GarlaRex.ControlFactory.CustomComboBox comboGroup;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spEmployeeType;
        internal GarlaRex.ControlFactory.CustomLabel lblEmployeeType;
        internal GarlaRex.ControlFactory.CustomComboBox comboEmployeeType;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spCode;
        internal GarlaRex.ControlFactory.CustomLabel lblCode;
        internal GarlaRex.ControlFactory.CustomTextBox txtCode;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spDescription;
        internal GarlaRex.ControlFactory.CustomLabel lblDescription;
        internal GarlaRex.ControlFactory.CustomTextBox txtDescription;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spImport;
        internal GarlaRex.ControlFactory.CustomLabel lblImport;
        internal GarlaRex.ControlFactory.CustomTabItem personalInformationTabItem;
        internal GarlaRex.ControlFactory.VerticalWrapPanel wpPersonalInformation;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spFirstName;
        internal GarlaRex.ControlFactory.CustomLabel lblFirstName;
        internal GarlaRex.ControlFactory.CustomTextBox txtFirstName;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spLastName;
        internal GarlaRex.ControlFactory.CustomLabel lblLastName;
        internal GarlaRex.ControlFactory.CustomTextBox txtLastName;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spDOB;
        internal GarlaRex.ControlFactory.CustomLabel lblDOB;
        internal GarlaRex.ControlFactory.TransDatePicker dpDOB;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spFatherName;
        internal GarlaRex.ControlFactory.CustomLabel lblFatherName;
        internal GarlaRex.ControlFactory.CustomTextBox txtFatherName;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spGender;
        internal GarlaRex.ControlFactory.CustomLabel lblGender;
        internal GarlaRex.ControlFactory.CustomComboBox comboGender;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spBloodGroup;
        internal GarlaRex.ControlFactory.CustomLabel lblBloodGroup;
        internal GarlaRex.ControlFactory.CustomTextBox txtBloodGroup;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spMaritalStatus;
        internal GarlaRex.ControlFactory.CustomLabel lblMaritalStatus;
        internal GarlaRex.ControlFactory.CustomComboBox comboMaritalStatus;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spMarriageDate;
        internal GarlaRex.ControlFactory.CustomLabel lblMarriageDate;
        internal GarlaRex.ControlFactory.TransDatePicker dpMarriageDate;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spSpouseName;
        internal GarlaRex.ControlFactory.CustomLabel lblSpouseName;
        internal GarlaRex.ControlFactory.CustomTextBox txtSpouseName;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spNationality;
        internal GarlaRex.ControlFactory.CustomLabel lblNationality;
        internal GarlaRex.ControlFactory.CustomTextBox txtNationality;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spResidentialStatus;
        internal GarlaRex.ControlFactory.CustomLabel lblResidentialStatus;
        internal GarlaRex.ControlFactory.CustomTextBox txtResidentialStatus;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spPlaceOfBirth;
        internal GarlaRex.ControlFactory.CustomLabel lblPlaceOfBirth;
        internal GarlaRex.ControlFactory.CustomTextBox txtPlaceOfBirth;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spMobile;
        internal GarlaRex.ControlFactory.CustomLabel lblMobile;
        internal GarlaRex.ControlFactory.CustomTextBox txtMobile;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spEmail;
        internal GarlaRex.ControlFactory.CustomLabel lblEmail;
        internal GarlaRex.ControlFactory.CustomTextBox txtEmail;
        internal GarlaRex.ControlFactory.CustomTabItem importEmployeeTabItem;
        internal GarlaRex.ControlFactory.CustomScrollViewer svdgImportEmployee;
        internal GarlaRex.ControlFactory.MstPropertiesDataGrid dgImportEmployee;
        internal GarlaRex.ControlFactory.CustomTabItem imageTabItem;
        internal GarlaRex.ControlFactory.HorizontalWrapPanel wpImage;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spImage;
        internal GarlaRex.ControlFactory.CustomGroupBox gpImage;
        internal System.Windows.Controls.Image imgPhoto;
        internal GarlaRex.ControlFactory.VerticalStackPanel spImageButton;
        internal GarlaRex.ControlFactory.CustomButton btnImage;
        internal GarlaRex.ControlFactory.CustomButton btnClearImage;
        internal GarlaRex.ControlFactory.CustomTabItem permanentAddressTabItem;
        internal GarlaRex.ControlFactory.VerticalWrapPanel wpPermanentAddress;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spAddress1;
        internal GarlaRex.ControlFactory.CustomLabel lblAddress1;
        internal GarlaRex.ControlFactory.CustomTextBox txtAddress1;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spAddress2;
        internal GarlaRex.ControlFactory.CustomLabel lblAddress2;
        internal GarlaRex.ControlFactory.CustomTextBox txtAddress2;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spCity;
        internal GarlaRex.ControlFactory.CustomLabel lblCity;
        internal GarlaRex.ControlFactory.CustomTextBox txtCity;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spState;
        internal GarlaRex.ControlFactory.CustomLabel lblState;
        internal GarlaRex.ControlFactory.CustomTextBox txtState;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spCountry;
        internal GarlaRex.ControlFactory.CustomLabel lblCountry;
        internal GarlaRex.ControlFactory.CustomTextBox txtCountry;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spPinCode;
        internal GarlaRex.ControlFactory.CustomLabel lblPinCode;
        internal GarlaRex.ControlFactory.CustomTextBox txtPinCode;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spPhone;
        internal GarlaRex.ControlFactory.CustomLabel lblPhone;
        internal GarlaRex.ControlFactory.CustomTextBox txtPhone;
        internal GarlaRex.ControlFactory.CustomTabItem JoiningDetailsTabItem;
        internal GarlaRex.ControlFactory.VerticalWrapPanel wpJoiningDetails;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spJoinedOn;
        internal GarlaRex.ControlFactory.CustomLabel lblJoinedOn;
        internal GarlaRex.ControlFactory.TransDatePicker dpJoinedOn;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spConfirmationDate;
        internal GarlaRex.ControlFactory.CustomLabel lblConfirmationDate;
        internal GarlaRex.ControlFactory.TransDatePicker dpConfirmationDate;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spDepartment;
        internal GarlaRex.ControlFactory.CustomLabel lblDepartment;
        internal GarlaRex.ControlFactory.CustomComboBox comboDepartment;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spDesignation;
        internal GarlaRex.ControlFactory.CustomLabel lblDesignation;
        internal GarlaRex.ControlFactory.CustomComboBox comboDesignation;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spStatus;
        internal GarlaRex.ControlFactory.CustomLabel lblStatus;
        internal GarlaRex.ControlFactory.CustomTextBox txtStatus;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spProbationPeriod;
        internal GarlaRex.ControlFactory.CustomLabel lblProbationPeriod;
        internal GarlaRex.ControlFactory.CustomTextBox txtProbationPeriod;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spNoticePeriod;
        internal GarlaRex.ControlFactory.CustomLabel lblNoticePeriod;
        internal GarlaRex.ControlFactory.CustomTextBox txtNoticePeriod;
        internal GarlaRex.ControlFactory.CustomTabItem PositionTabItem;
        internal GarlaRex.ControlFactory.CustomScrollViewer svdgPosition;
        internal GarlaRex.ControlFactory.MstPropertiesDataGrid dgPosition;
        internal GarlaRex.ControlFactory.EntryDataGridComboBoxColumn dgcomboCategoryType;
        internal GarlaRex.ControlFactory.EntryDataGridComboBoxColumn dgComboCategoryList;
        internal GarlaRex.ControlFactory.EntryDataGridTemplateColumn dgtcEffectiveFrom;
        internal GarlaRex.ControlFactory.EntryDataGridTemplateColumn dgtcEffectiveTo;
        internal GarlaRex.ControlFactory.EntryDataGridComboBoxColumn dgcomboPayStructure;
        internal GarlaRex.ControlFactory.CustomTabItem BankAccountTabItem;
        internal GarlaRex.ControlFactory.VerticalWrapPanel wpBankAccount;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spAccountType;
        internal GarlaRex.ControlFactory.CustomLabel lblAccountType;
        internal GarlaRex.ControlFactory.CustomComboBox comboAccountType;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spAccountNo;
        internal GarlaRex.ControlFactory.CustomLabel lblAccountNo;
        internal GarlaRex.ControlFactory.CustomTextBox txtAccountNo;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spAccountName;
        internal GarlaRex.ControlFactory.CustomLabel lblAccountName;
        internal GarlaRex.ControlFactory.CustomTextBox txtAccountName;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spBankName;
        internal GarlaRex.ControlFactory.CustomLabel lblBankName;
        internal GarlaRex.ControlFactory.CustomTextBox txtBankName;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spBankBranch;
        internal GarlaRex.ControlFactory.CustomLabel lblBankBranch;
        internal GarlaRex.ControlFactory.CustomTextBox txtBankBranch;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spIfscCode;
        internal GarlaRex.ControlFactory.CustomLabel lblIfscCode;
        internal GarlaRex.ControlFactory.CustomTextBox txtIfscCode;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spMicrCode;
        internal GarlaRex.ControlFactory.CustomLabel lblMicrCode;
        internal GarlaRex.ControlFactory.CustomTextBox txtMicrCode;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spBranchDetails;
        internal GarlaRex.ControlFactory.CustomLabel lblBranchDetails;
        internal GarlaRex.ControlFactory.CustomTextBox txtBranchDetails;
        internal GarlaRex.ControlFactory.CustomTabItem ESIAccountTabItem;
        internal GarlaRex.ControlFactory.VerticalWrapPanel wpESIAccount;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spNoneedESI;
        internal GarlaRex.ControlFactory.CustomLabel lblNoneedESI;
        internal System.Windows.Controls.CheckBox chkNoneedESI;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spIPNo;
        internal GarlaRex.ControlFactory.CustomLabel lblIPNo;
        internal GarlaRex.ControlFactory.CustomTextBox txtIPNo;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spFullName;
        internal GarlaRex.ControlFactory.CustomLabel lblFullName;
        internal GarlaRex.ControlFactory.CustomTextBox txtFullName;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spESIDOB;
        internal GarlaRex.ControlFactory.CustomLabel lblESIDOB;
        internal GarlaRex.ControlFactory.TransDatePicker dpESIDOB;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spESIDetails;
        internal GarlaRex.ControlFactory.CustomLabel lblESIDetails;
        internal GarlaRex.ControlFactory.CustomTextBox txtESIDetails;
        internal GarlaRex.ControlFactory.CustomTabItem PFAccountTabItem;
        internal GarlaRex.ControlFactory.VerticalWrapPanel wpPFAccount;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spUAN;
        internal GarlaRex.ControlFactory.CustomLabel lblUAN;
        internal GarlaRex.ControlFactory.CustomTextBox txtUAN;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spPANNo;
        internal GarlaRex.ControlFactory.CustomLabel lblPANNo;
        internal GarlaRex.ControlFactory.CustomTextBox txtPANNo;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spNoneedPF;
        internal GarlaRex.ControlFactory.CustomLabel lblNoneedPF;
        internal System.Windows.Controls.CheckBox cbNoneedPF;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spPFNumber;
        internal GarlaRex.ControlFactory.CustomLabel lblPFNumber;
        internal GarlaRex.ControlFactory.CustomTextBox txtPFNumber;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spPFJoinDate;
        internal GarlaRex.ControlFactory.CustomLabel lblPFJoinDate;
        internal GarlaRex.ControlFactory.TransDatePicker dpPFJoinDate;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spFamilyPFNo;
        internal GarlaRex.ControlFactory.CustomLabel lblFamilyPFNo;
        internal GarlaRex.ControlFactory.CustomTextBox txtFamilyPFNo;
        internal GarlaRex.ControlFactory.CustomTabItem LWFAccountTabItem;
        internal GarlaRex.ControlFactory.VerticalWrapPanel wpLWFAccount;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spCategory;
        internal GarlaRex.ControlFactory.CustomLabel lblCategory;
        internal GarlaRex.ControlFactory.CustomTextBox txtCategory;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spPeriodicity;
        internal GarlaRex.ControlFactory.CustomLabel lblPeriodicity;
        internal GarlaRex.ControlFactory.CustomTextBox txtPeriodicity;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spLWFJoinDate;
        internal GarlaRex.ControlFactory.CustomLabel lblLWFJoinDate;
        internal GarlaRex.ControlFactory.TransDatePicker dpLWFJoinDate;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spPayment;
        internal GarlaRex.ControlFactory.CustomLabel lblPayment;
        internal GarlaRex.ControlFactory.CustomTextBox txtPayment;
        internal GarlaRex.ControlFactory.HorizontalStackPanel spOtherDetails;
        internal GarlaRex.ControlFactory.CustomLabel lblOtherDetails;
        internal GarlaRex.ControlFactory.CustomTextBox txtOtherDetails;
        internal GarlaRex.ControlFactory.CustomTabItem SalaryTabItem;
        internal GarlaRex.ControlFactory.CustomScrollViewer svdgSalary;
        internal GarlaRex.ControlFactory.MstPropertiesDataGrid dgSalary;
        internal GarlaRex.ControlFactory.EntryDataGridTemplateColumn dgtcSalEffectiveFrom;
        internal GarlaRex.ControlFactory.EntryDataGridRateColumn dgtcSalary;
        internal GarlaRex.ControlFactory.EntryDataGridRateColumn dgtcTDS;
        internal GarlaRex.ControlFactory.EntryDataGridTemplateColumn dgtmpPreview;
        internal GarlaRex.ControlFactory.EntryDataGridTextColumn dgtcRemarks;
        #endregion

        #region Layout
        /// <summary>
        /// The plainest layout: the tree with its search and import bar on the left, the tabs on
        /// the right; each panel holds its label/field rows in order.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            IComponentConnector connector = this;
            connector.Connect(1, new GarlaRex.ControlFactory.CustomGrid()); Content = mainGridPanel;
            mainGridPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto }); mainGridPanel.ColumnDefinitions.Add(new ColumnDefinition());
            connector.Connect(2, new GarlaRex.ControlFactory.CustomGrid()); mainGridPanel.Children.Add(treeGrid);
            StackPanel treePanel = new StackPanel(); treeGrid.Children.Add(treePanel);
            connector.Connect(3, new GarlaRex.ControlFactory.CustomTreeView()); treePanel.Children.Add(masterTreeView);
            connector.Connect(4, new GarlaRex.ControlFactory.CustomContextMenu()); masterTreeView.ContextMenu = contextMenuTreeView;
            connector.Connect(5, new GarlaRex.ControlFactory.CustomMenuItem()); contextMenuTreeView.Items.Add(newGroupMenuItem);
            connector.Connect(6, new GarlaRex.ControlFactory.CustomMenuItem()); contextMenuTreeView.Items.Add(newMasterMenuItem);
            connector.Connect(7, new GarlaRex.ControlFactory.CustomMenuItem()); contextMenuTreeView.Items.Add(editMenuItem);
            connector.Connect(8, new GarlaRex.ControlFactory.CustomMenuItem()); contextMenuTreeView.Items.Add(inactiveMenuItem);
            connector.Connect(9, new GarlaRex.ControlFactory.CustomMenuItem()); contextMenuTreeView.Items.Add(moveMenuItem);
            connector.Connect(10, new GarlaRex.ControlFactory.CustomMenuItem()); contextMenuTreeView.Items.Add(refreshMenuItem);
            connector.Connect(11, new GarlaRex.ControlFactory.CustomMenuItem()); contextMenuTreeView.Items.Add(renameMenuItem);
            connector.Connect(12, new GarlaRex.ControlFactory.HorizontalStackPanel()); treePanel.Children.Add(spSearch);
            connector.Connect(13, new GarlaRex.ControlFactory.CustomLabel()); spSearch.Children.Add(lblSearch);
            connector.Connect(14, new GarlaRex.ControlFactory.CustomTextBox()); spSearch.Children.Add(txtSearch);
            connector.Connect(15, new GarlaRex.ControlFactory.CustomButton()); spSearch.Children.Add(btnSearch);
            connector.Connect(16, new System.Windows.Controls.WrapPanel()); treePanel.Children.Add(wpVoucherDisplay);
            connector.Connect(17, new System.Windows.Controls.CheckBox()); wpVoucherDisplay.Children.Add(chbxImport);
            connector.Connect(18, new GarlaRex.ControlFactory.CustomButton()); wpVoucherDisplay.Children.Add(btnGSF);
            connector.Connect(19, new GarlaRex.ControlFactory.CustomButton()); wpVoucherDisplay.Children.Add(btnBrowse);
            connector.Connect(20, new GarlaRex.ControlFactory.CustomGrid()); Grid.SetColumn(dataGridPanel, 1); mainGridPanel.Children.Add(dataGridPanel);
            connector.Connect(21, new GarlaRex.ControlFactory.CustomTabControl()); dataGridPanel.Children.Add(employeeUCTabControl);
            connector.Connect(22, new GarlaRex.ControlFactory.CustomTabItem()); employeeUCTabControl.Items.Add(generalTabItem);
            connector.Connect(23, new GarlaRex.ControlFactory.VerticalWrapPanel()); generalTabItem.Content = wpMaster;
            connector.Connect(24, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpMaster.Children.Add(spMessage);
            connector.Connect(25, new System.Windows.Controls.TextBlock()); spMessage.Children.Add(lblMessage);
            connector.Connect(26, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpMaster.Children.Add(spName);
            connector.Connect(27, new GarlaRex.ControlFactory.CustomLabel()); spName.Children.Add(lblName);
            connector.Connect(28, new GarlaRex.ControlFactory.CustomTextBox()); spName.Children.Add(txtName);
            connector.Connect(29, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpMaster.Children.Add(spGroup);
            connector.Connect(30, new GarlaRex.ControlFactory.CustomLabel()); spGroup.Children.Add(lblGroup);
            connector.Connect(31, new GarlaRex.ControlFactory.CustomRun()); lblGroup.Inlines.Add(lblGroupMandatory);
            connector.Connect(32, new GarlaRex.ControlFactory.CustomComboBox()); spGroup.Children.Add(comboGroup);
            connector.Connect(33, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpMaster.Children.Add(spEmployeeType);
            connector.Connect(34, new GarlaRex.ControlFactory.CustomLabel()); spEmployeeType.Children.Add(lblEmployeeType);
            connector.Connect(35, new GarlaRex.ControlFactory.CustomComboBox()); spEmployeeType.Children.Add(comboEmployeeType);
            connector.Connect(36, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpMaster.Children.Add(spCode);
            connector.Connect(37, new GarlaRex.ControlFactory.CustomLabel()); spCode.Children.Add(lblCode);
            connector.Connect(38, new GarlaRex.ControlFactory.CustomTextBox()); spCode.Children.Add(txtCode);
            connector.Connect(39, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpMaster.Children.Add(spDescription);
            connector.Connect(40, new GarlaRex.ControlFactory.CustomLabel()); spDescription.Children.Add(lblDescription);
            connector.Connect(41, new GarlaRex.ControlFactory.CustomTextBox()); spDescription.Children.Add(txtDescription);
            connector.Connect(42, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpMaster.Children.Add(spImport);
            connector.Connect(43, new GarlaRex.ControlFactory.CustomLabel()); spImport.Children.Add(lblImport);
            connector.Connect(44, new GarlaRex.ControlFactory.CustomTabItem()); employeeUCTabControl.Items.Add(personalInformationTabItem);
            connector.Connect(45, new GarlaRex.ControlFactory.VerticalWrapPanel()); personalInformationTabItem.Content = wpPersonalInformation;
            connector.Connect(46, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPersonalInformation.Children.Add(spFirstName);
            connector.Connect(47, new GarlaRex.ControlFactory.CustomLabel()); spFirstName.Children.Add(lblFirstName);
            connector.Connect(48, new GarlaRex.ControlFactory.CustomTextBox()); spFirstName.Children.Add(txtFirstName);
            connector.Connect(49, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPersonalInformation.Children.Add(spLastName);
            connector.Connect(50, new GarlaRex.ControlFactory.CustomLabel()); spLastName.Children.Add(lblLastName);
            connector.Connect(51, new GarlaRex.ControlFactory.CustomTextBox()); spLastName.Children.Add(txtLastName);
            connector.Connect(52, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPersonalInformation.Children.Add(spDOB);
            connector.Connect(53, new GarlaRex.ControlFactory.CustomLabel()); spDOB.Children.Add(lblDOB);
            connector.Connect(54, new GarlaRex.ControlFactory.TransDatePicker()); spDOB.Children.Add(dpDOB);
            connector.Connect(55, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPersonalInformation.Children.Add(spFatherName);
            connector.Connect(56, new GarlaRex.ControlFactory.CustomLabel()); spFatherName.Children.Add(lblFatherName);
            connector.Connect(57, new GarlaRex.ControlFactory.CustomTextBox()); spFatherName.Children.Add(txtFatherName);
            connector.Connect(58, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPersonalInformation.Children.Add(spGender);
            connector.Connect(59, new GarlaRex.ControlFactory.CustomLabel()); spGender.Children.Add(lblGender);
            connector.Connect(60, new GarlaRex.ControlFactory.CustomComboBox()); spGender.Children.Add(comboGender);
            connector.Connect(61, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPersonalInformation.Children.Add(spBloodGroup);
            connector.Connect(62, new GarlaRex.ControlFactory.CustomLabel()); spBloodGroup.Children.Add(lblBloodGroup);
            connector.Connect(63, new GarlaRex.ControlFactory.CustomTextBox()); spBloodGroup.Children.Add(txtBloodGroup);
            connector.Connect(64, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPersonalInformation.Children.Add(spMaritalStatus);
            connector.Connect(65, new GarlaRex.ControlFactory.CustomLabel()); spMaritalStatus.Children.Add(lblMaritalStatus);
            connector.Connect(66, new GarlaRex.ControlFactory.CustomComboBox()); spMaritalStatus.Children.Add(comboMaritalStatus);
            connector.Connect(67, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPersonalInformation.Children.Add(spMarriageDate);
            connector.Connect(68, new GarlaRex.ControlFactory.CustomLabel()); spMarriageDate.Children.Add(lblMarriageDate);
            connector.Connect(69, new GarlaRex.ControlFactory.TransDatePicker()); spMarriageDate.Children.Add(dpMarriageDate);
            connector.Connect(70, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPersonalInformation.Children.Add(spSpouseName);
            connector.Connect(71, new GarlaRex.ControlFactory.CustomLabel()); spSpouseName.Children.Add(lblSpouseName);
            connector.Connect(72, new GarlaRex.ControlFactory.CustomTextBox()); spSpouseName.Children.Add(txtSpouseName);
            connector.Connect(73, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPersonalInformation.Children.Add(spNationality);
            connector.Connect(74, new GarlaRex.ControlFactory.CustomLabel()); spNationality.Children.Add(lblNationality);
            connector.Connect(75, new GarlaRex.ControlFactory.CustomTextBox()); spNationality.Children.Add(txtNationality);
            connector.Connect(76, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPersonalInformation.Children.Add(spResidentialStatus);
            connector.Connect(77, new GarlaRex.ControlFactory.CustomLabel()); spResidentialStatus.Children.Add(lblResidentialStatus);
            connector.Connect(78, new GarlaRex.ControlFactory.CustomTextBox()); spResidentialStatus.Children.Add(txtResidentialStatus);
            connector.Connect(79, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPersonalInformation.Children.Add(spPlaceOfBirth);
            connector.Connect(80, new GarlaRex.ControlFactory.CustomLabel()); spPlaceOfBirth.Children.Add(lblPlaceOfBirth);
            connector.Connect(81, new GarlaRex.ControlFactory.CustomTextBox()); spPlaceOfBirth.Children.Add(txtPlaceOfBirth);
            connector.Connect(82, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPersonalInformation.Children.Add(spMobile);
            connector.Connect(83, new GarlaRex.ControlFactory.CustomLabel()); spMobile.Children.Add(lblMobile);
            connector.Connect(84, new GarlaRex.ControlFactory.CustomTextBox()); spMobile.Children.Add(txtMobile);
            connector.Connect(85, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPersonalInformation.Children.Add(spEmail);
            connector.Connect(86, new GarlaRex.ControlFactory.CustomLabel()); spEmail.Children.Add(lblEmail);
            connector.Connect(87, new GarlaRex.ControlFactory.CustomTextBox()); spEmail.Children.Add(txtEmail);
            connector.Connect(88, new GarlaRex.ControlFactory.CustomTabItem()); employeeUCTabControl.Items.Add(importEmployeeTabItem);
            connector.Connect(89, new GarlaRex.ControlFactory.CustomScrollViewer()); importEmployeeTabItem.Content = svdgImportEmployee;
            connector.Connect(90, new GarlaRex.ControlFactory.MstPropertiesDataGrid()); svdgImportEmployee.Content = dgImportEmployee;
            connector.Connect(93, new GarlaRex.ControlFactory.CustomTabItem()); employeeUCTabControl.Items.Add(imageTabItem);
            connector.Connect(94, new GarlaRex.ControlFactory.HorizontalWrapPanel()); imageTabItem.Content = wpImage;
            connector.Connect(95, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpImage.Children.Add(spImage);
            connector.Connect(96, new GarlaRex.ControlFactory.CustomGroupBox()); spImage.Children.Add(gpImage);
            connector.Connect(97, new System.Windows.Controls.Image()); gpImage.Content = imgPhoto;
            connector.Connect(98, new GarlaRex.ControlFactory.VerticalStackPanel()); spImage.Children.Add(spImageButton);
            connector.Connect(99, new GarlaRex.ControlFactory.CustomButton()); spImageButton.Children.Add(btnImage);
            connector.Connect(100, new GarlaRex.ControlFactory.CustomButton()); spImageButton.Children.Add(btnClearImage);
            connector.Connect(101, new GarlaRex.ControlFactory.CustomTabItem()); employeeUCTabControl.Items.Add(permanentAddressTabItem);
            connector.Connect(102, new GarlaRex.ControlFactory.VerticalWrapPanel()); permanentAddressTabItem.Content = wpPermanentAddress;
            connector.Connect(103, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPermanentAddress.Children.Add(spAddress1);
            connector.Connect(104, new GarlaRex.ControlFactory.CustomLabel()); spAddress1.Children.Add(lblAddress1);
            connector.Connect(105, new GarlaRex.ControlFactory.CustomTextBox()); spAddress1.Children.Add(txtAddress1);
            connector.Connect(106, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPermanentAddress.Children.Add(spAddress2);
            connector.Connect(107, new GarlaRex.ControlFactory.CustomLabel()); spAddress2.Children.Add(lblAddress2);
            connector.Connect(108, new GarlaRex.ControlFactory.CustomTextBox()); spAddress2.Children.Add(txtAddress2);
            connector.Connect(109, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPermanentAddress.Children.Add(spCity);
            connector.Connect(110, new GarlaRex.ControlFactory.CustomLabel()); spCity.Children.Add(lblCity);
            connector.Connect(111, new GarlaRex.ControlFactory.CustomTextBox()); spCity.Children.Add(txtCity);
            connector.Connect(112, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPermanentAddress.Children.Add(spState);
            connector.Connect(113, new GarlaRex.ControlFactory.CustomLabel()); spState.Children.Add(lblState);
            connector.Connect(114, new GarlaRex.ControlFactory.CustomTextBox()); spState.Children.Add(txtState);
            connector.Connect(115, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPermanentAddress.Children.Add(spCountry);
            connector.Connect(116, new GarlaRex.ControlFactory.CustomLabel()); spCountry.Children.Add(lblCountry);
            connector.Connect(117, new GarlaRex.ControlFactory.CustomTextBox()); spCountry.Children.Add(txtCountry);
            connector.Connect(118, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPermanentAddress.Children.Add(spPinCode);
            connector.Connect(119, new GarlaRex.ControlFactory.CustomLabel()); spPinCode.Children.Add(lblPinCode);
            connector.Connect(120, new GarlaRex.ControlFactory.CustomTextBox()); spPinCode.Children.Add(txtPinCode);
            connector.Connect(121, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPermanentAddress.Children.Add(spPhone);
            connector.Connect(122, new GarlaRex.ControlFactory.CustomLabel()); spPhone.Children.Add(lblPhone);
            connector.Connect(123, new GarlaRex.ControlFactory.CustomTextBox()); spPhone.Children.Add(txtPhone);
            connector.Connect(124, new GarlaRex.ControlFactory.CustomTabItem()); employeeUCTabControl.Items.Add(JoiningDetailsTabItem);
            connector.Connect(125, new GarlaRex.ControlFactory.VerticalWrapPanel()); JoiningDetailsTabItem.Content = wpJoiningDetails;
            connector.Connect(126, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpJoiningDetails.Children.Add(spJoinedOn);
            connector.Connect(127, new GarlaRex.ControlFactory.CustomLabel()); spJoinedOn.Children.Add(lblJoinedOn);
            connector.Connect(128, new GarlaRex.ControlFactory.TransDatePicker()); spJoinedOn.Children.Add(dpJoinedOn);
            connector.Connect(129, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpJoiningDetails.Children.Add(spConfirmationDate);
            connector.Connect(130, new GarlaRex.ControlFactory.CustomLabel()); spConfirmationDate.Children.Add(lblConfirmationDate);
            connector.Connect(131, new GarlaRex.ControlFactory.TransDatePicker()); spConfirmationDate.Children.Add(dpConfirmationDate);
            connector.Connect(132, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpJoiningDetails.Children.Add(spDepartment);
            connector.Connect(133, new GarlaRex.ControlFactory.CustomLabel()); spDepartment.Children.Add(lblDepartment);
            connector.Connect(134, new GarlaRex.ControlFactory.CustomComboBox()); spDepartment.Children.Add(comboDepartment);
            connector.Connect(135, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpJoiningDetails.Children.Add(spDesignation);
            connector.Connect(136, new GarlaRex.ControlFactory.CustomLabel()); spDesignation.Children.Add(lblDesignation);
            connector.Connect(137, new GarlaRex.ControlFactory.CustomComboBox()); spDesignation.Children.Add(comboDesignation);
            connector.Connect(138, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpJoiningDetails.Children.Add(spStatus);
            connector.Connect(139, new GarlaRex.ControlFactory.CustomLabel()); spStatus.Children.Add(lblStatus);
            connector.Connect(140, new GarlaRex.ControlFactory.CustomTextBox()); spStatus.Children.Add(txtStatus);
            connector.Connect(141, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpJoiningDetails.Children.Add(spProbationPeriod);
            connector.Connect(142, new GarlaRex.ControlFactory.CustomLabel()); spProbationPeriod.Children.Add(lblProbationPeriod);
            connector.Connect(143, new GarlaRex.ControlFactory.CustomTextBox()); spProbationPeriod.Children.Add(txtProbationPeriod);
            connector.Connect(144, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpJoiningDetails.Children.Add(spNoticePeriod);
            connector.Connect(145, new GarlaRex.ControlFactory.CustomLabel()); spNoticePeriod.Children.Add(lblNoticePeriod);
            connector.Connect(146, new GarlaRex.ControlFactory.CustomTextBox()); spNoticePeriod.Children.Add(txtNoticePeriod);
            connector.Connect(147, new GarlaRex.ControlFactory.CustomTabItem()); employeeUCTabControl.Items.Add(PositionTabItem);
            connector.Connect(148, new GarlaRex.ControlFactory.CustomScrollViewer()); PositionTabItem.Content = svdgPosition;
            connector.Connect(149, new GarlaRex.ControlFactory.MstPropertiesDataGrid()); svdgPosition.Content = dgPosition;
            connector.Connect(152, new GarlaRex.ControlFactory.EntryDataGridComboBoxColumn()); dgPosition.Columns.Add(dgcomboCategoryType);
            connector.Connect(153, new GarlaRex.ControlFactory.EntryDataGridComboBoxColumn()); dgPosition.Columns.Add(dgComboCategoryList);
            connector.Connect(154, new GarlaRex.ControlFactory.EntryDataGridTemplateColumn()); dgPosition.Columns.Add(dgtcEffectiveFrom);
            connector.Connect(155, new GarlaRex.ControlFactory.EntryDataGridTemplateColumn()); dgPosition.Columns.Add(dgtcEffectiveTo);
            connector.Connect(156, new GarlaRex.ControlFactory.EntryDataGridComboBoxColumn()); dgPosition.Columns.Add(dgcomboPayStructure);
            connector.Connect(157, new GarlaRex.ControlFactory.CustomTabItem()); employeeUCTabControl.Items.Add(BankAccountTabItem);
            connector.Connect(158, new GarlaRex.ControlFactory.VerticalWrapPanel()); BankAccountTabItem.Content = wpBankAccount;
            connector.Connect(159, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpBankAccount.Children.Add(spAccountType);
            connector.Connect(160, new GarlaRex.ControlFactory.CustomLabel()); spAccountType.Children.Add(lblAccountType);
            connector.Connect(161, new GarlaRex.ControlFactory.CustomComboBox()); spAccountType.Children.Add(comboAccountType);
            connector.Connect(162, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpBankAccount.Children.Add(spAccountNo);
            connector.Connect(163, new GarlaRex.ControlFactory.CustomLabel()); spAccountNo.Children.Add(lblAccountNo);
            connector.Connect(164, new GarlaRex.ControlFactory.CustomTextBox()); spAccountNo.Children.Add(txtAccountNo);
            connector.Connect(165, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpBankAccount.Children.Add(spAccountName);
            connector.Connect(166, new GarlaRex.ControlFactory.CustomLabel()); spAccountName.Children.Add(lblAccountName);
            connector.Connect(167, new GarlaRex.ControlFactory.CustomTextBox()); spAccountName.Children.Add(txtAccountName);
            connector.Connect(168, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpBankAccount.Children.Add(spBankName);
            connector.Connect(169, new GarlaRex.ControlFactory.CustomLabel()); spBankName.Children.Add(lblBankName);
            connector.Connect(170, new GarlaRex.ControlFactory.CustomTextBox()); spBankName.Children.Add(txtBankName);
            connector.Connect(171, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpBankAccount.Children.Add(spBankBranch);
            connector.Connect(172, new GarlaRex.ControlFactory.CustomLabel()); spBankBranch.Children.Add(lblBankBranch);
            connector.Connect(173, new GarlaRex.ControlFactory.CustomTextBox()); spBankBranch.Children.Add(txtBankBranch);
            connector.Connect(174, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpBankAccount.Children.Add(spIfscCode);
            connector.Connect(175, new GarlaRex.ControlFactory.CustomLabel()); spIfscCode.Children.Add(lblIfscCode);
            connector.Connect(176, new GarlaRex.ControlFactory.CustomTextBox()); spIfscCode.Children.Add(txtIfscCode);
            connector.Connect(177, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpBankAccount.Children.Add(spMicrCode);
            connector.Connect(178, new GarlaRex.ControlFactory.CustomLabel()); spMicrCode.Children.Add(lblMicrCode);
            connector.Connect(179, new GarlaRex.ControlFactory.CustomTextBox()); spMicrCode.Children.Add(txtMicrCode);
            connector.Connect(180, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpBankAccount.Children.Add(spBranchDetails);
            connector.Connect(181, new GarlaRex.ControlFactory.CustomLabel()); spBranchDetails.Children.Add(lblBranchDetails);
            connector.Connect(182, new GarlaRex.ControlFactory.CustomTextBox()); spBranchDetails.Children.Add(txtBranchDetails);
            connector.Connect(183, new GarlaRex.ControlFactory.CustomTabItem()); employeeUCTabControl.Items.Add(ESIAccountTabItem);
            connector.Connect(184, new GarlaRex.ControlFactory.VerticalWrapPanel()); ESIAccountTabItem.Content = wpESIAccount;
            connector.Connect(185, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpESIAccount.Children.Add(spNoneedESI);
            connector.Connect(186, new GarlaRex.ControlFactory.CustomLabel()); spNoneedESI.Children.Add(lblNoneedESI);
            connector.Connect(187, new System.Windows.Controls.CheckBox()); spNoneedESI.Children.Add(chkNoneedESI);
            connector.Connect(188, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpESIAccount.Children.Add(spIPNo);
            connector.Connect(189, new GarlaRex.ControlFactory.CustomLabel()); spIPNo.Children.Add(lblIPNo);
            connector.Connect(190, new GarlaRex.ControlFactory.CustomTextBox()); spIPNo.Children.Add(txtIPNo);
            connector.Connect(191, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpESIAccount.Children.Add(spFullName);
            connector.Connect(192, new GarlaRex.ControlFactory.CustomLabel()); spFullName.Children.Add(lblFullName);
            connector.Connect(193, new GarlaRex.ControlFactory.CustomTextBox()); spFullName.Children.Add(txtFullName);
            connector.Connect(194, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpESIAccount.Children.Add(spESIDOB);
            connector.Connect(195, new GarlaRex.ControlFactory.CustomLabel()); spESIDOB.Children.Add(lblESIDOB);
            connector.Connect(196, new GarlaRex.ControlFactory.TransDatePicker()); spESIDOB.Children.Add(dpESIDOB);
            connector.Connect(197, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpESIAccount.Children.Add(spESIDetails);
            connector.Connect(198, new GarlaRex.ControlFactory.CustomLabel()); spESIDetails.Children.Add(lblESIDetails);
            connector.Connect(199, new GarlaRex.ControlFactory.CustomTextBox()); spESIDetails.Children.Add(txtESIDetails);
            connector.Connect(200, new GarlaRex.ControlFactory.CustomTabItem()); employeeUCTabControl.Items.Add(PFAccountTabItem);
            connector.Connect(201, new GarlaRex.ControlFactory.VerticalWrapPanel()); PFAccountTabItem.Content = wpPFAccount;
            connector.Connect(202, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPFAccount.Children.Add(spUAN);
            connector.Connect(203, new GarlaRex.ControlFactory.CustomLabel()); spUAN.Children.Add(lblUAN);
            connector.Connect(204, new GarlaRex.ControlFactory.CustomTextBox()); spUAN.Children.Add(txtUAN);
            connector.Connect(205, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPFAccount.Children.Add(spPANNo);
            connector.Connect(206, new GarlaRex.ControlFactory.CustomLabel()); spPANNo.Children.Add(lblPANNo);
            connector.Connect(207, new GarlaRex.ControlFactory.CustomTextBox()); spPANNo.Children.Add(txtPANNo);
            connector.Connect(208, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPFAccount.Children.Add(spNoneedPF);
            connector.Connect(209, new GarlaRex.ControlFactory.CustomLabel()); spNoneedPF.Children.Add(lblNoneedPF);
            connector.Connect(210, new System.Windows.Controls.CheckBox()); spNoneedPF.Children.Add(cbNoneedPF);
            connector.Connect(211, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPFAccount.Children.Add(spPFNumber);
            connector.Connect(212, new GarlaRex.ControlFactory.CustomLabel()); spPFNumber.Children.Add(lblPFNumber);
            connector.Connect(213, new GarlaRex.ControlFactory.CustomTextBox()); spPFNumber.Children.Add(txtPFNumber);
            connector.Connect(214, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPFAccount.Children.Add(spPFJoinDate);
            connector.Connect(215, new GarlaRex.ControlFactory.CustomLabel()); spPFJoinDate.Children.Add(lblPFJoinDate);
            connector.Connect(216, new GarlaRex.ControlFactory.TransDatePicker()); spPFJoinDate.Children.Add(dpPFJoinDate);
            connector.Connect(217, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpPFAccount.Children.Add(spFamilyPFNo);
            connector.Connect(218, new GarlaRex.ControlFactory.CustomLabel()); spFamilyPFNo.Children.Add(lblFamilyPFNo);
            connector.Connect(219, new GarlaRex.ControlFactory.CustomTextBox()); spFamilyPFNo.Children.Add(txtFamilyPFNo);
            connector.Connect(220, new GarlaRex.ControlFactory.CustomTabItem()); employeeUCTabControl.Items.Add(LWFAccountTabItem);
            connector.Connect(221, new GarlaRex.ControlFactory.VerticalWrapPanel()); LWFAccountTabItem.Content = wpLWFAccount;
            connector.Connect(222, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpLWFAccount.Children.Add(spCategory);
            connector.Connect(223, new GarlaRex.ControlFactory.CustomLabel()); spCategory.Children.Add(lblCategory);
            connector.Connect(224, new GarlaRex.ControlFactory.CustomTextBox()); spCategory.Children.Add(txtCategory);
            connector.Connect(225, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpLWFAccount.Children.Add(spPeriodicity);
            connector.Connect(226, new GarlaRex.ControlFactory.CustomLabel()); spPeriodicity.Children.Add(lblPeriodicity);
            connector.Connect(227, new GarlaRex.ControlFactory.CustomTextBox()); spPeriodicity.Children.Add(txtPeriodicity);
            connector.Connect(228, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpLWFAccount.Children.Add(spLWFJoinDate);
            connector.Connect(229, new GarlaRex.ControlFactory.CustomLabel()); spLWFJoinDate.Children.Add(lblLWFJoinDate);
            connector.Connect(230, new GarlaRex.ControlFactory.TransDatePicker()); spLWFJoinDate.Children.Add(dpLWFJoinDate);
            connector.Connect(231, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpLWFAccount.Children.Add(spPayment);
            connector.Connect(232, new GarlaRex.ControlFactory.CustomLabel()); spPayment.Children.Add(lblPayment);
            connector.Connect(233, new GarlaRex.ControlFactory.CustomTextBox()); spPayment.Children.Add(txtPayment);
            connector.Connect(234, new GarlaRex.ControlFactory.HorizontalStackPanel()); wpLWFAccount.Children.Add(spOtherDetails);
            connector.Connect(235, new GarlaRex.ControlFactory.CustomLabel()); spOtherDetails.Children.Add(lblOtherDetails);
            connector.Connect(236, new GarlaRex.ControlFactory.CustomTextBox()); spOtherDetails.Children.Add(txtOtherDetails);
            connector.Connect(237, new GarlaRex.ControlFactory.CustomTabItem()); employeeUCTabControl.Items.Add(SalaryTabItem);
            connector.Connect(238, new GarlaRex.ControlFactory.CustomScrollViewer()); SalaryTabItem.Content = svdgSalary;
            connector.Connect(239, new GarlaRex.ControlFactory.MstPropertiesDataGrid()); svdgSalary.Content = dgSalary;
            connector.Connect(242, new GarlaRex.ControlFactory.EntryDataGridTemplateColumn()); dgSalary.Columns.Add(dgtcSalEffectiveFrom);
            connector.Connect(243, new GarlaRex.ControlFactory.EntryDataGridRateColumn()); dgSalary.Columns.Add(dgtcSalary);
            connector.Connect(244, new GarlaRex.ControlFactory.EntryDataGridRateColumn()); dgSalary.Columns.Add(dgtcTDS);
            connector.Connect(245, new GarlaRex.ControlFactory.EntryDataGridTemplateColumn()); dgSalary.Columns.Add(dgtmpPreview);
            connector.Connect(247, new GarlaRex.ControlFactory.EntryDataGridTextColumn()); dgSalary.Columns.Add(dgtcRemarks);
        }

        /// <summary>
        /// No element is loaded from markup here, so no template or style element is connected.
        /// </summary>
        void IStyleConnector.Connect(int connectionId, object target)
        {
        }
        #endregion

        #region Tree steps
        /// <summary>Renames the selected entry (the new name is refused when another master of the type has it).</summary>
        private void RenameProcess()
        {
            PayRollYearMstTreeViewItem renamebleItem = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;
            if (renamebleItem == null)
            {
                msh.MessageBox(MessageType.Info, "Please Select the Master");
                return;
            }
            RefreshProcess();
            CommonMstData baseData = renamebleItem.EmployeeMstData.BaseData;
            RenameMastersWindow rnMstWin = new RenameMastersWindow();
            rnMstWin.txtCurrentName.Text = renamebleItem.Header.ToString().Trim();
            rnMstWin.cwin.ShowDialog();
            if (rnMstWin.renameClicked && !new MstHelper().DuplicateMasterExists(rnMstWin.NewName, baseData.TypeId, true, baseData.Id))
            {
                XElement mst = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", baseData.Id), new XAttribute("Name", rnMstWin.NewName)));
                if (string.IsNullOrEmpty(dch.GetResultFromDataBase(SPName.FusAppSearch.ToString(), mst, TransType.RenameMaster.ToString())))
                {
                    renamebleItem.Header = rnMstWin.NewName;
                    baseData.Name = rnMstWin.NewName;
                    if (baseData.GroupId == 1)
                    {
                        _viewModel.GroupList.Where(x => x.Id.Equals(baseData.Id)).ToList()[0].Name = rnMstWin.NewName;
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
            renamebleItem.IsSelected = false;
        }

        /// <summary>Marks the entry inactive and takes it off the tree (and off the groups when it is one).</summary>
        private void InactivationProcess(PayRollYearMstTreeViewItem selectedItem)
        {
            CommonMstData baseData = selectedItem.EmployeeMstData.BaseData;
            XElement mst = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", baseData.Id)));
            if (string.IsNullOrEmpty(dch.GetResultFromDataBase(SPName.ExecuteMstProcedure.ToString(), mst, TransType.DELETE.ToString())))
            {
                baseData.Inactive = 1;
                if (baseData.GroupId == 1)
                {
                    _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(baseData.Id)).ToList()[0]);
                    comboGroup.ItemsSource = null;
                    comboGroup.ItemsSource = _viewModel.GroupList;
                }
                if (selectedItem.Parent is PayRollYearMstTreeViewItem)
                    ((PayRollYearMstTreeViewItem)selectedItem.Parent).Items.Remove(selectedItem);
                else
                    masterTreeView.Items.Remove(selectedItem);
            }
        }

        /// <summary>
        /// Moves the selected entry under another group (or to the top, "direct parent"); the
        /// groups offered are all but the entry itself, its children and its present parent.
        /// </summary>
        private void MoveMasterProcess()
        {
            PayRollYearMstTreeViewItem moveItem = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;
            if (moveItem == null)
            {
                msh.MessageBox(MessageType.Info, "Please Select the Master");
                return;
            }
            RefreshProcess();
            CommonMstData moveData = moveItem.EmployeeMstData.BaseData;
            List<BaseMstTreeViewItem> parents = new List<BaseMstTreeViewItem>();
            if (moveData.ParentId > 0)
                parents.Add(new BaseMstTreeViewItem(0, "Add this Master as a direct Parent"));
            foreach (PayRollYearMstTreeViewItem group in mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.GroupId == 1
                && x.EmployeeMstData.BaseData.Id != moveData.Id && x.EmployeeMstData.BaseData.Id != moveData.ParentId && x.EmployeeMstData.BaseData.ParentId != moveData.Id))
            {
                BaseMstTreeViewItem parent = new BaseMstTreeViewItem(0, string.Empty);
                parent.BaseData = group.EmployeeMstData.BaseData;
                parents.Add(parent);
            }
            PayRollYearMstTreeViewItem oldParent = moveItem.Parent as PayRollYearMstTreeViewItem;
            MoveMastersWindow win = new MoveMastersWindow(parents);
            win.txtMasterName.Text = moveData.Name;
            win.txtCurrentParent.Text = oldParent != null ? oldParent.EmployeeMstData.BaseData.Name : string.Empty;
            win.cwin.ShowDialog();
            if (win.MoveMasterClicked)
            {
                long newParentId = win.NewParentBaseMstTreeItem.BaseData.Id;
                XElement mst = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", moveData.Id), new XAttribute("ParentId", newParentId)));
                if (string.IsNullOrEmpty(dch.GetResultFromDataBase(SPName.FusAppSearch.ToString(), mst, TransType.MoveMaster.ToString())))
                {
                    if (oldParent != null)
                        oldParent.Items.Remove(moveItem);
                    else
                        masterTreeView.Items.Remove(moveItem);
                    moveData.ParentId = newParentId;
                    PayRollYearMstTreeViewItem newParent = mstTreeViewItemList.FirstOrDefault(x => x.EmployeeMstData.BaseData.Id.Equals(newParentId));
                    if (newParentId > 0 && newParent != null)
                        newParent.Items.Add(moveItem);
                    else
                        masterTreeView.Items.Add(moveItem);
                }
            }
            moveItem.IsSelected = false;
        }

        /// <summary>
        /// Edits the selected group (editMode) or creates a new one under the selected entry's
        /// group, through the common group window, and keeps the tree and the group list in step.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (editMode)
            {
                PayRollYearMstTreeViewItem item = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;
                if (item != null)
                {
                    CommonMstData baseData = item.EmployeeMstData.BaseData;
                    CommonGroupMasterUC groupMasterWin = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), baseData);
                    if (groupMasterWin.win.OKClicked && groupMasterWin.isSaveOrUpdate)
                    {
                        item.Header = groupMasterWin._commonMstData.Name.Trim();
                        baseData.Name = groupMasterWin._commonMstData.Name.Trim();
                        baseData.Code = groupMasterWin._commonMstData.Code.Trim();
                        baseData.Description = groupMasterWin._commonMstData.Description.Trim();
                        baseData.GroupId = groupMasterWin._commonMstData.GroupId;
                        _viewModel.GroupList.Where(x => x.Id.Equals(baseData.Id)).ToList()[0].Name = baseData.Name;
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
                editMode = false;
            }
            else
            {
                MstType parentGroup = new MstType();
                if (masterTreeView.SelectedItem != null)
                    parentGroup = lh.GetMstTypeDataByGivenList(((PayRollYearMstTreeViewItem)masterTreeView.SelectedItem).EmployeeMstData.BaseData.Id, _viewModel.GroupList);
                CommonGroupMasterUC groupMasterWin = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, parentGroup, new CommonMstData());
                if (groupMasterWin.win.OKClicked && groupMasterWin.isSaveOrUpdate)
                {
                    PayRollYearMstTreeViewItem treeItem = new PayRollYearMstTreeViewItem();
                    CommonMstData baseData = treeItem.EmployeeMstData.BaseData;
                    baseData.Id = groupMasterWin._commonMstData.Id;
                    baseData.Name = groupMasterWin._commonMstData.Name;
                    baseData.TypeId = groupMasterWin._commonMstData.TypeId;
                    baseData.ParentId = groupMasterWin._commonMstData.ParentId;
                    baseData.Code = groupMasterWin._commonMstData.Code.Trim();
                    baseData.Description = groupMasterWin._commonMstData.Description.Trim();
                    baseData.GroupId = groupMasterWin._commonMstData.GroupId;
                    treeItem.Header = baseData.Name.Trim();
                    treeItem.FontWeight = FontWeights.Bold;
                    mstTreeViewItemList.Add(treeItem);
                    LoginUserSession._LoginMstDataList.Add(baseData);
                    PayRollYearMstTreeViewItem parentItem = mstTreeViewItemList.FirstOrDefault(x => x.EmployeeMstData.BaseData.Id.Equals(groupMasterWin._commonMstData.Group.Id));
                    if (groupMasterWin._commonMstData.Group.Id > 0 && parentItem != null)
                        parentItem.Items.Add(treeItem);
                    else
                        masterTreeView.Items.Add(treeItem);
                    _viewModel.GroupList.Add(new MstType { Id = baseData.Id, Name = baseData.Name });
                    comboGroup.ItemsSource = null;
                    comboGroup.ItemsSource = _viewModel.GroupList;
                }
            }
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }

        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                SearchTheMaster();
        }

        /// <summary>Selects the first entry whose name holds the search text.</summary>
        private void SearchTheMaster()
        {
            string text = txtSearch.Text.Trim().ToLower();
            PayRollYearMstTreeViewItem found = string.IsNullOrEmpty(text) ? null
                : mstTreeViewItemList.FirstOrDefault(x => x.EmployeeMstData.BaseData.Name.ToLower().Contains(text));
            if (found != null)
            {
                found.IsSelected = true;
                found.BringIntoView();
            }
            else
                msh.MessageBox(MessageType.Warning, "No matching names were found.");
        }
        #endregion

        #region Image
        private void btnImage_Click(object sender, RoutedEventArgs e)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory;
            Microsoft.Win32.OpenFileDialog op = new Microsoft.Win32.OpenFileDialog();
            op.InitialDirectory = path;
            op.ShowDialog();
            if (!string.IsNullOrEmpty(op.FileName))
            {
                ClearImage();
                // The photo is saved relative to the program folder, so only a file inside it is taken.
                if (op.FileName.StartsWith(path) && File.Exists(op.FileName))
                {
                    _viewModel._employeeMstData.JoiningData.ImagePath = op.FileName;
                    imgPhoto.Source = new BitmapImage(new Uri(op.FileName));
                }
                else
                    msh.MessageBox(MessageType.OK, "Please Select Proper Image.");
            }
        }

        private void btnClearImage_Click(object sender, RoutedEventArgs e)
        {
            ClearImage();
        }

        public void ClearImage()
        {
            imgPhoto.Source = new BitmapImage();
            _viewModel._employeeMstData.JoiningData.ImagePath = string.Empty;
        }

        /// <summary>Shows the edited employee's photo, whose path (relative to the program folder) the tree item holds.</summary>
        private void GetImagePathData(long mstId)
        {
            ClearImage();
            PayRollYearMstTreeViewItem item = mstTreeViewItemList.FirstOrDefault(x => x.EmployeeMstData.BaseData.Id.Equals(mstId));
            if (item != null && !string.IsNullOrEmpty(item.EmployeeMstData.JoiningData.ImagePath))
            {
                string imagePath = AppDomain.CurrentDomain.BaseDirectory + item.EmployeeMstData.JoiningData.ImagePath;
                if (File.Exists(imagePath))
                {
                    _viewModel._employeeMstData.JoiningData.ImagePath = imagePath;
                    imgPhoto.Source = new BitmapImage(new Uri(imagePath));
                }
            }
        }

        private void txtMobile_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !e.Text.All(char.IsDigit);
        }

        private void txtUAN_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !e.Text.All(char.IsDigit);
        }
        #endregion

        #region Import
        /// <summary>Import mode: only the import grid shows, with the sample file and browse buttons.</summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            ClearAllControls();
            editMode = false;
            foreach (TabItem tab in employeeUCTabControl.Items)
                tab.Visibility = tab == importEmployeeTabItem ? Visibility.Visible : Visibility.Collapsed;
            dgImportEmployee.ItemsSource = _viewModel._employeeMstDataSource;
            btnGSF.Visibility = Visibility.Visible;
            btnBrowse.Visibility = Visibility.Visible;
            importEmployeeTabItem.Focus();
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            FreshScreen();
        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            new GenerateSampleFile().GenerateMastersSampleFile(employeeUCTabControl, "Employees Sample File");
        }

        /// <summary>Fills the import grid from the "General" sheet of the chosen workbook, with a blank row after.</summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string fileName = ih.OpenDialogBox();
                if (string.IsNullOrEmpty(fileName))
                    return;
                Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
                Microsoft.Office.Interop.Excel.Workbook wkbk = xlApp.Workbooks.Open(fileName);
                Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)wkbk.Sheets["General"];
                List<object> rows = ih.GetDataFromExcelBranchWise(fileName, sheet.UsedRange, dgImportEmployee, new EmployeePayrollImportData(), null, sheet.Name, null, 0, 0);
                wkbk.Close(false);
                xlApp.Quit();
                _viewModel._employeeMstDataSource.Clear();
                foreach (EmployeePayrollImportData row in rows.Cast<EmployeePayrollImportData>())
                    _viewModel._employeeMstDataSource.Add(row);
                _viewModel._employeeMstDataSource.Add(new EmployeePayrollImportData());
                importEmployeeTabItem.Focus();
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion
    }
}
