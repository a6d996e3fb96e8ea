using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Data.SqlClient;

using TalleTor;
using ZendaVan;
using TalleTor.Rules;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Net.Http;

namespace RalbeFen
{
    /// <summary>
    /// Employee master form
    /// </summary>
    public partial class EmployeesUCNew : UserControl, IMaster, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {   
        #region Constructor
        public EmployeesUCNew()
        {
            InitializeComponent();
        }
        #endregion //Constructor

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.mainGridPanel = ((GarlaRex.ControlFactory.CustomGrid)(target));
            return;
            case 2:
            this.treeGrid = ((GarlaRex.ControlFactory.CustomGrid)(target));
            return;
            case 3:
            this.masterTreeView = ((GarlaRex.ControlFactory.CustomTreeView)(target));
            this.masterTreeView.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.masterTreeView_MouseDoubleClick);
            this.masterTreeView.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.masterTreeView_MouseRightButtonUp);
            this.masterTreeView.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.masterTreeView_MouseLeftButtonUp);
            this.masterTreeView.KeyDown += new System.Windows.Input.KeyEventHandler(this.masterTreeView_KeyDown);
            return;
            case 4:
            this.contextMenuTreeView = ((GarlaRex.ControlFactory.CustomContextMenu)(target));
            return;
            case 5:
            this.newGroupMenuItem = ((GarlaRex.ControlFactory.CustomMenuItem)(target));
            this.newGroupMenuItem.Click += new System.Windows.RoutedEventHandler(this.newGroupMenuItem_Click);
            return;
            case 6:
            this.newMasterMenuItem = ((GarlaRex.ControlFactory.CustomMenuItem)(target));
            this.newMasterMenuItem.Click += new System.Windows.RoutedEventHandler(this.newMasterMenuItem_Click);
            return;
            case 7:
            this.editMenuItem = ((GarlaRex.ControlFactory.CustomMenuItem)(target));
            this.editMenuItem.Click += new System.Windows.RoutedEventHandler(this.editMenuItem_Click);
            return;
            case 8:
            this.inactiveMenuItem = ((GarlaRex.ControlFactory.CustomMenuItem)(target));
            this.inactiveMenuItem.Click += new System.Windows.RoutedEventHandler(this.inactiveMenuItem_Click);
            return;
            case 9:
            this.moveMenuItem = ((GarlaRex.ControlFactory.CustomMenuItem)(target));
            this.moveMenuItem.Click += new System.Windows.RoutedEventHandler(this.moveMenuItem_Click);
            return;
            case 10:
            this.refreshMenuItem = ((GarlaRex.ControlFactory.CustomMenuItem)(target));
            this.refreshMenuItem.Click += new System.Windows.RoutedEventHandler(this.refreshMenuItem_Click);
            return;
            case 11:
            this.renameMenuItem = ((GarlaRex.ControlFactory.CustomMenuItem)(target));
            this.renameMenuItem.Click += new System.Windows.RoutedEventHandler(this.renameMenuItem_Click);
            return;
            case 12:
            this.spSearch = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 13:
            this.lblSearch = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 14:
            this.txtSearch = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            this.txtSearch.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.txtSearch_PreviewKeyDown);
            return;
            case 15:
            this.btnSearch = ((GarlaRex.ControlFactory.CustomButton)(target));
            this.btnSearch.Click += new System.Windows.RoutedEventHandler(this.btnSearch_Click);
            return;
            case 16:
            this.wpVoucherDisplay = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 17:
            this.chbxImport = ((System.Windows.Controls.CheckBox)(target));
            this.chbxImport.Checked += new System.Windows.RoutedEventHandler(this.chbxImport_Checked);
            this.chbxImport.Unchecked += new System.Windows.RoutedEventHandler(this.chbxImport_Unchecked);
            return;
            case 18:
            this.btnGSF = ((GarlaRex.ControlFactory.CustomButton)(target));
            this.btnGSF.Click += new System.Windows.RoutedEventHandler(this.btnGSF_Click);
            return;
            case 19:
            this.btnBrowse = ((GarlaRex.ControlFactory.CustomButton)(target));
            this.btnBrowse.Click += new System.Windows.RoutedEventHandler(this.btnBrowse_Click);
            return;
            case 20:
            this.dataGridPanel = ((GarlaRex.ControlFactory.CustomGrid)(target));
            return;
            case 21:
            this.employeeUCTabControl = ((GarlaRex.ControlFactory.CustomTabControl)(target));
            return;
            case 22:
            this.generalTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
            return;
            case 23:
            this.wpMaster = ((GarlaRex.ControlFactory.VerticalWrapPanel)(target));
            return;
            case 24:
            this.spMessage = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 25:
            this.lblMessage = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 26:
            this.spName = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 27:
            this.lblName = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 28:
            this.txtName = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 29:
            this.spGroup = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 30:
            this.lblGroup = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 31:
            this.lblGroupMandatory = ((GarlaRex.ControlFactory.CustomRun)(target));
            return;
            case 32:
            this.comboGroup = ((GarlaRex.ControlFactory.CustomComboBox)(target));
            return;
            case 33:
            this.spEmployeeType = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 34:
            this.lblEmployeeType = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 35:
            this.comboEmployeeType = ((GarlaRex.ControlFactory.CustomComboBox)(target));
            return;
            case 36:
            this.spCode = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 37:
            this.lblCode = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 38:
            this.txtCode = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 39:
            this.spDescription = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 40:
            this.lblDescription = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 41:
            this.txtDescription = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 42:
            this.spImport = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 43:
            this.lblImport = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 44:
            this.personalInformationTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
            return;
            case 45:
            this.wpPersonalInformation = ((GarlaRex.ControlFactory.VerticalWrapPanel)(target));
            return;
            case 46:
            this.spFirstName = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 47:
            this.lblFirstName = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 48:
            this.txtFirstName = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 49:
            this.spLastName = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 50:
            this.lblLastName = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 51:
            this.txtLastName = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 52:
            this.spDOB = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 53:
            this.lblDOB = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 54:
            this.dpDOB = ((GarlaRex.ControlFactory.TransDatePicker)(target));
            return;
            case 55:
            this.spFatherName = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 56:
            this.lblFatherName = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 57:
            this.txtFatherName = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 58:
            this.spGender = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 59:
            this.lblGender = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 60:
            this.comboGender = ((GarlaRex.ControlFactory.CustomComboBox)(target));
            return;
            case 61:
            this.spBloodGroup = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 62:
            this.lblBloodGroup = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 63:
            this.txtBloodGroup = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 64:
            this.spMaritalStatus = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 65:
            this.lblMaritalStatus = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 66:
            this.comboMaritalStatus = ((GarlaRex.ControlFactory.CustomComboBox)(target));
            return;
            case 67:
            this.spMarriageDate = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 68:
            this.lblMarriageDate = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 69:
            this.dpMarriageDate = ((GarlaRex.ControlFactory.TransDatePicker)(target));
            return;
            case 70:
            this.spSpouseName = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 71:
            this.lblSpouseName = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 72:
            this.txtSpouseName = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 73:
            this.spNationality = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 74:
            this.lblNationality = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 75:
            this.txtNationality = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 76:
            this.spResidentialStatus = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 77:
            this.lblResidentialStatus = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 78:
            this.txtResidentialStatus = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 79:
            this.spPlaceOfBirth = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 80:
            this.lblPlaceOfBirth = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 81:
            this.txtPlaceOfBirth = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 82:
            this.spMobile = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 83:
            this.lblMobile = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 84:
            this.txtMobile = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            this.txtMobile.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.txtMobile_PreviewTextInput);
            return;
            case 85:
            this.spEmail = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 86:
            this.lblEmail = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 87:
            this.txtEmail = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 88:
            this.importEmployeeTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
            return;
            case 89:
            this.svdgImportEmployee = ((GarlaRex.ControlFactory.CustomScrollViewer)(target));
            return;
            case 90:
            this.dgImportEmployee = ((GarlaRex.ControlFactory.MstPropertiesDataGrid)(target));
            return;
            case 93:
            this.imageTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
            return;
            case 94:
            this.wpImage = ((GarlaRex.ControlFactory.HorizontalWrapPanel)(target));
            return;
            case 95:
            this.spImage = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 96:
            this.gpImage = ((GarlaRex.ControlFactory.CustomGroupBox)(target));
            return;
            case 97:
            this.imgPhoto = ((System.Windows.Controls.Image)(target));
            return;
            case 98:
            this.spImageButton = ((GarlaRex.ControlFactory.VerticalStackPanel)(target));
            return;
            case 99:
            this.btnImage = ((GarlaRex.ControlFactory.CustomButton)(target));
            this.btnImage.Click += new System.Windows.RoutedEventHandler(this.btnImage_Click);
            return;
            case 100:
            this.btnClearImage = ((GarlaRex.ControlFactory.CustomButton)(target));
            this.btnClearImage.Click += new System.Windows.RoutedEventHandler(this.btnClearImage_Click);
            return;
            case 101:
            this.permanentAddressTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
            return;
            case 102:
            this.wpPermanentAddress = ((GarlaRex.ControlFactory.VerticalWrapPanel)(target));
            return;
            case 103:
            this.spAddress1 = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 104:
            this.lblAddress1 = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 105:
            this.txtAddress1 = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 106:
            this.spAddress2 = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 107:
            this.lblAddress2 = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 108:
            this.txtAddress2 = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 109:
            this.spCity = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 110:
            this.lblCity = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 111:
            this.txtCity = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 112:
            this.spState = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 113:
            this.lblState = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 114:
            this.txtState = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 115:
            this.spCountry = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 116:
            this.lblCountry = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 117:
            this.txtCountry = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 118:
            this.spPinCode = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 119:
            this.lblPinCode = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 120:
            this.txtPinCode = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 121:
            this.spPhone = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 122:
            this.lblPhone = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 123:
            this.txtPhone = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 124:
            this.JoiningDetailsTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
            return;
            case 125:
            this.wpJoiningDetails = ((GarlaRex.ControlFactory.VerticalWrapPanel)(target));
            return;
            case 126:
            this.spJoinedOn = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 127:
            this.lblJoinedOn = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 128:
            this.dpJoinedOn = ((GarlaRex.ControlFactory.TransDatePicker)(target));
            return;
            case 129:
            this.spConfirmationDate = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 130:
            this.lblConfirmationDate = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 131:
            this.dpConfirmationDate = ((GarlaRex.ControlFactory.TransDatePicker)(target));
            return;
            case 132:
            this.spDepartment = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 133:
            this.lblDepartment = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 134:
            this.comboDepartment = ((GarlaRex.ControlFactory.CustomComboBox)(target));
            return;
            case 135:
            this.spDesignation = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 136:
            this.lblDesignation = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 137:
            this.comboDesignation = ((GarlaRex.ControlFactory.CustomComboBox)(target));
            return;
            case 138:
            this.spStatus = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 139:
            this.lblStatus = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 140:
            this.txtStatus = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 141:
            this.spProbationPeriod = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 142:
            this.lblProbationPeriod = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 143:
            this.txtProbationPeriod = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 144:
            this.spNoticePeriod = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 145:
            this.lblNoticePeriod = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 146:
            this.txtNoticePeriod = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 147:
            this.PositionTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
            return;
            case 148:
            this.svdgPosition = ((GarlaRex.ControlFactory.CustomScrollViewer)(target));
            return;
            case 149:
            this.dgPosition = ((GarlaRex.ControlFactory.MstPropertiesDataGrid)(target));
            this.dgPosition.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.dgPosition_PreviewMouseWheel);
            return;
            case 152:
            this.dgcomboCategoryType = ((GarlaRex.ControlFactory.EntryDataGridComboBoxColumn)(target));
            return;
            case 153:
            this.dgComboCategoryList = ((GarlaRex.ControlFactory.EntryDataGridComboBoxColumn)(target));
            return;
            case 154:
            this.dgtcEffectiveFrom = ((GarlaRex.ControlFactory.EntryDataGridTemplateColumn)(target));
            return;
            case 155:
            this.dgtcEffectiveTo = ((GarlaRex.ControlFactory.EntryDataGridTemplateColumn)(target));
            return;
            case 156:
            this.dgcomboPayStructure = ((GarlaRex.ControlFactory.EntryDataGridComboBoxColumn)(target));
            return;
            case 157:
            this.BankAccountTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
            return;
            case 158:
            this.wpBankAccount = ((GarlaRex.ControlFactory.VerticalWrapPanel)(target));
            return;
            case 159:
            this.spAccountType = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 160:
            this.lblAccountType = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 161:
            this.comboAccountType = ((GarlaRex.ControlFactory.CustomComboBox)(target));
            return;
            case 162:
            this.spAccountNo = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 163:
            this.lblAccountNo = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 164:
            this.txtAccountNo = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 165:
            this.spAccountName = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 166:
            this.lblAccountName = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 167:
            this.txtAccountName = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 168:
            this.spBankName = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 169:
            this.lblBankName = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 170:
            this.txtBankName = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 171:
            this.spBankBranch = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 172:
            this.lblBankBranch = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 173:
            this.txtBankBranch = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 174:
            this.spIfscCode = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 175:
            this.lblIfscCode = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 176:
            this.txtIfscCode = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 177:
            this.spMicrCode = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 178:
            this.lblMicrCode = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 179:
            this.txtMicrCode = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 180:
            this.spBranchDetails = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 181:
            this.lblBranchDetails = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 182:
            this.txtBranchDetails = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 183:
            this.ESIAccountTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
            return;
            case 184:
            this.wpESIAccount = ((GarlaRex.ControlFactory.VerticalWrapPanel)(target));
            return;
            case 185:
            this.spNoneedESI = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 186:
            this.lblNoneedESI = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 187:
            this.chkNoneedESI = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 188:
            this.spIPNo = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 189:
            this.lblIPNo = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 190:
            this.txtIPNo = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 191:
            this.spFullName = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 192:
            this.lblFullName = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 193:
            this.txtFullName = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 194:
            this.spESIDOB = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 195:
            this.lblESIDOB = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 196:
            this.dpESIDOB = ((GarlaRex.ControlFactory.TransDatePicker)(target));
            return;
            case 197:
            this.spESIDetails = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 198:
            this.lblESIDetails = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 199:
            this.txtESIDetails = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 200:
            this.PFAccountTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
            return;
            case 201:
            this.wpPFAccount = ((GarlaRex.ControlFactory.VerticalWrapPanel)(target));
            return;
            case 202:
            this.spUAN = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 203:
            this.lblUAN = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 204:
            this.txtUAN = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            this.txtUAN.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.txtUAN_PreviewTextInput);
            return;
            case 205:
            this.spPANNo = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 206:
            this.lblPANNo = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 207:
            this.txtPANNo = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 208:
            this.spNoneedPF = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 209:
            this.lblNoneedPF = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 210:
            this.cbNoneedPF = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 211:
            this.spPFNumber = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 212:
            this.lblPFNumber = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 213:
            this.txtPFNumber = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 214:
            this.spPFJoinDate = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 215:
            this.lblPFJoinDate = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 216:
            this.dpPFJoinDate = ((GarlaRex.ControlFactory.TransDatePicker)(target));
            return;
            case 217:
            this.spFamilyPFNo = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 218:
            this.lblFamilyPFNo = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 219:
            this.txtFamilyPFNo = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 220:
            this.LWFAccountTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
            return;
            case 221:
            this.wpLWFAccount = ((GarlaRex.ControlFactory.VerticalWrapPanel)(target));
            return;
            case 222:
            this.spCategory = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 223:
            this.lblCategory = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 224:
            this.txtCategory = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 225:
            this.spPeriodicity = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 226:
            this.lblPeriodicity = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 227:
            this.txtPeriodicity = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 228:
            this.spLWFJoinDate = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 229:
            this.lblLWFJoinDate = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 230:
            this.dpLWFJoinDate = ((GarlaRex.ControlFactory.TransDatePicker)(target));
            return;
            case 231:
            this.spPayment = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 232:
            this.lblPayment = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 233:
            this.txtPayment = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 234:
            this.spOtherDetails = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
            return;
            case 235:
            this.lblOtherDetails = ((GarlaRex.ControlFactory.CustomLabel)(target));
            return;
            case 236:
            this.txtOtherDetails = ((GarlaRex.ControlFactory.CustomTextBox)(target));
            return;
            case 237:
            this.SalaryTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
            return;
            case 238:
            this.svdgSalary = ((GarlaRex.ControlFactory.CustomScrollViewer)(target));
            return;
            case 239:
            this.dgSalary = ((GarlaRex.ControlFactory.MstPropertiesDataGrid)(target));
            return;
            case 242:
            this.dgtcSalEffectiveFrom = ((GarlaRex.ControlFactory.EntryDataGridTemplateColumn)(target));
            return;
            case 243:
            this.dgtcSalary = ((GarlaRex.ControlFactory.EntryDataGridRateColumn)(target));
            return;
            case 244:
            this.dgtcTDS = ((GarlaRex.ControlFactory.EntryDataGridRateColumn)(target));
            return;
            case 245:
            this.dgtmpPreview = ((GarlaRex.ControlFactory.EntryDataGridTemplateColumn)(target));
            return;
            case 247:
            this.dgtcRemarks = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
