/*
 * Runs a WPF screen for keeping patient master records, laid out as a tree of groups and patients
 * and stored through a procedure that exchanges XML. At construction every record of the patient
 * master type is fetched into patientsMstTreeViewItemList. That list is then the shared cache for
 * building the tree, the group combo, search, edits, moves, renames and inactivation, and each
 * database change is copied into it and into the tree nodes rather than reloaded. A GroupId of 1
 * marks a group node, shown bold, and 0 marks a patient, shown in normal weight. The editMode flag
 * decides whether SaveMaster inserts or updates the record in the view model, while group nodes
 * are edited through a separate group dialog instead of the form.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using PrivoLia;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using GarlaRex.ControlFactory;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;
using System.Windows.Controls;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for PatientsMstUC.xaml
    /// </summary>
    public partial class PatientsMstUC : UserControl, IMaster
    {
        /// <summary>
        /// Decides whether SaveMechanism inserts or updates. EditMasterProcess sets it, and the
        /// refresh, create and successful update paths clear it. It is also passed to the
        /// duplicate-name check and to the group dialog, so its value at those calls changes their
        /// behaviour.
        /// </summary>
        private bool editMode = false;
        private int masterTypeId;
        /// <summary>
        /// searchText and searchCount work as a pair: while the same text is searched again,
        /// searchCount steps through the matches one at a time (see SearchTheMaster).
        /// </summary>
        private string searchText = string.Empty;
        private int searchCount = 0;
        private PatientsMstViewModel _viewModel;
        /// <summary>
        /// Holds every record loaded for this master type, inactive ones included, plus those
        /// created in this session. The tree nodes are these same objects, so changing a field here
        /// changes what the tree shows, and every lookup by Id in this control scans this list.
        /// </summary>
        private List<PatientsMstTreeViewItem> patientsMstTreeViewItemList;
        private ListHelper lh;
        private ConfigurationHelper ch;
        private MstConfigHelper mch;
        private DataConnHelper dch;
        private MSGHelper msh;
        private Dictionary<string, string> userRequiredBodyDict;
        
        public PatientsMstUC()
        {
            InitializeComponent();
            // For a user who is not an admin the inactivate menu item starts collapsed. The
            // context-menu helpers further down only set it to visible when the admin check
            // passes.
            if (UserValidationHelper.ValidationForNonAdminUser())
            {
                inactiveMenuItem.Visibility = Visibility.Collapsed;
            }
            // Fixes this control to the patient master type. The tree query, the screen
            // configuration and new records all use this value, so it must be set before the load
            // on the following lines.
            masterTypeId = Convert.ToInt32(MstTypeId.Patient);
            _viewModel = new PatientsMstViewModel();
            patientsMstTreeViewItemList = new List<PatientsMstTreeViewItem>();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            mch = new MstConfigHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            userRequiredBodyDict = new Dictionary<string, string>();

            // The order here matters: the query needs dch and masterTypeId, which are set above,
            // and GetGroupList reads the list this call fills, so the group list can only be built
            // afterwards.
            patientsMstTreeViewItemList = GetPatientsMstTreeViewItemList();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, patientsMstTreeViewItemList);
            _viewModel.GroupList = GetGroupList();
            // The three panels are bound before the screen configuration is applied, because that
            // configuration works on the same data object the panels display.
            AssigningPropertiesDataContext();
            comboGroup.ItemsSource = _viewModel.GroupList;
            comboGender.ItemsSource = _viewModel.GenderList;
            Loaded += PatientsMstUC_Loaded;
            // Leaves the form in create mode with GroupId 0, so a fresh screen creates patients,
            // not groups.
            ApplyCreateNewMasterData();
            ApplyingScreenConfiguration(masterTypeId);
        }

        /// <summary>
        /// Builds only the visual parts, for use by screen configuration. No data is loaded, no
        /// helpers are created, and the value of the flag is not read.
        /// </summary>
        public PatientsMstUC(bool forConfiguration)
        {
            InitializeComponent();
            List<object> obj = new List<object>();
            List<WrapPanel> wps = new List<WrapPanel>();
            wps.Add(wpMaster);
            wps.Add(wpPersonalInfo);
            wps.Add(wpContactInfo);
            List<TabItem> tabItems = TabsList();

            obj.Add(wps);
            obj.Add(tabItems);
            // The Tag carries a two-entry list: index 0 holds the three wrap panels and index 1
            // holds the tab items. The configuration code reading the Tag depends on that order.
            this.Tag = obj;
        }

        /// <summary>
        /// Returns the personal-info tab followed by the contact-info tab.
        /// ApplyingScreenConfiguration passes this same list when it applies the Tabs section.
        /// </summary>
        private List<TabItem> TabsList()
        {
            List<TabItem> tabItems = new List<TabItem>();
            tabItems.Add(personalInfoTabItem);
            tabItems.Add(contactInfoTabItem);
            return tabItems;
        }

        private List<MstType> GetGroupList()
        {
            List<MstType> mstTypeList = new List<MstType>();
            // The group list is built from active items whose GroupId is 1. GroupId 1 marks a group and 0
            // marks an ordinary patient record throughout this control.
            List<PatientsMstTreeViewItem> items = patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.GroupId == 1 && x.PatientsMstData.BaseData.Inactive == 0).ToList();
            foreach (PatientsMstTreeViewItem item in items)
            {
                // Each combo entry carries the group's own master Id. That Id later arrives as
                // GroupData.Id and becomes the ParentId of a patient saved under the group.
                MstType type = new MstType();
                type.Id = item.PatientsMstData.BaseData.Id;
                type.Name = item.PatientsMstData.BaseData.Name;
                mstTypeList.Add(type);
            }
            return mstTypeList;
        }

        /// <summary>
        /// Binds the master, personal and contact panels to the view model objects that save, edit
        /// and clear read and write. EditMasterProcess fills these same objects field by field, so
        /// the bindings stay attached to them.
        /// </summary>
        public void AssigningPropertiesDataContext()
        {
            wpMaster.DataContext = _viewModel._patientsMstData;
            wpPersonalInfo.DataContext = _viewModel._patientsMstData.PatientsPersonalInfoMstData;
            wpContactInfo.DataContext = _viewModel._patientsMstData.PatientsContactInfoMstData;
        }

        private void PatientsMstUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }

        public void ApplyCreateNewMasterData()
        {
            // Marks the group combo as required and shows the create caption. GroupId 0 means the
            // form will save a patient, which EnteredDataIsValid only accepts once a group is
            // chosen.
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._patientsMstData.BaseData.GroupId = 0;
        }

        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            // Configuration is looked up by master type and by the logged-in user's role. A null
            // result or an element with no children leaves the default layout untouched.
            XElement xele = mch.GetScreenConfigurationData(masterTypeId, LoginUserSession._userRoleId);
            if (xele != null && xele.HasElements)
            {
                foreach (var item in xele.Elements())
                {
                    // Only child elements named Header or Tabs are acted on, and any others are
                    // skipped. The Header field list is applied to each of the three panels in
                    // turn.
                    if (item.Name.ToString() == "Header")
                    {
                        var xeleList = item.Elements().ToList();
                        mch.GetMasterConfiguration(xeleList, _viewModel._patientsMstData, wpMaster);
                        mch.GetMasterConfiguration(xeleList, _viewModel._patientsMstData, wpPersonalInfo);
                        mch.GetMasterConfiguration(xeleList, _viewModel._patientsMstData, wpContactInfo);
                    }
                    else if (item.Name.ToString() == "Tabs")
                    {
                        mch.ApplyTabsConfiguration(item, TabsList(), propertiesTabControl);
                    }
                }
            }
        }

        private List<PatientsMstTreeViewItem> GetPatientsMstTreeViewItemList()
        {
            List<PatientsMstTreeViewItem> treeItemList = new List<PatientsMstTreeViewItem>();
            try
            {
                // The request is a Mst element holding one MstData element whose TypeId attribute
                // selects the master type. It goes to the patient procedure with the tree
                // transaction type.
                XElement xele = new XElement("Mst",
                                    new XElement("MstData",
                                        new XAttribute("TypeId", MasterTypeId)));

                string result = dch.GetResultFromDataBase(SPName.ProcPatientsMst.ToString(), xele,
                    TransType.MstTypeIdByMstTree.ToString());
                // An empty result gives back an empty list, and the tree and the group combo then
                // start empty.
                if (!string.IsNullOrEmpty(result))
                {
                    // Each direct child element of the result becomes one tree item, in document
                    // order. Nesting is rebuilt later from ParentId, not from the XML structure.
                    XElement xmlResultData = XElement.Parse(result);
                    foreach (XElement mstXEle in xmlResultData.Elements())
                    {
                        PatientsMstTreeViewItem treeItem = GetPatientsMstTreeViewItem(mstXEle, MasterTypeId);
                        treeItemList.Add(treeItem);
                    }
                }
            }
            catch (Exception ex)
            {
                // A parse failure or a missing attribute ends the loop and is shown in a message
                // box. Items already read stay in the returned list, so the screen can open with
                // only part of the data.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return treeItemList;
        }

        private PatientsMstTreeViewItem GetPatientsMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            // MstId, Name, ParentId, Code, Description, Inactive and GroupId must all be present.
            // Reading .Value on a missing attribute throws a NullReferenceException, and a
            // non-numeric MstId, ParentId, Inactive or GroupId throws a FormatException, both
            // caught by the caller.
            PatientsMstTreeViewItem mstTreeViewItem = new PatientsMstTreeViewItem(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            mstTreeViewItem.PatientsMstData.BaseData.TypeId = mstTypeId;
            mstTreeViewItem.PatientsMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            mstTreeViewItem.PatientsMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            mstTreeViewItem.PatientsMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            mstTreeViewItem.PatientsMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            mstTreeViewItem.PatientsMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            // RoleId is the only optional attribute; when it is absent the item keeps its default
            // RoleId.
            if (mstXEle.Attribute("RoleId") != null)
                mstTreeViewItem.PatientsMstData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);
            if (mstXEle.HasElements)
            {
                foreach (XElement xele in mstXEle.Elements())
                {
                    // The personal and contact sections are found by element name. Each child of a
                    // section replaces the previous value, so when a section has several children
                    // the last one wins.
                    if (xele.Name.ToString() == "DoctorsPersonalInfo")
                    {
                        foreach (XElement xele1 in xele.Elements())
                        {
                            mstTreeViewItem.PatientsMstData.PatientsPersonalInfoMstData = GetPatientsPersonalInfoMstData(xele1);
                        }
                    }
                    else if (xele.Name.ToString() == "DoctorsContactInfo")
                    {
                        foreach (XElement xele1 in xele.Elements())
                        {
                            mstTreeViewItem.PatientsMstData.PatientsContactInfoMstData = GetPatientsContactInfoMstData(xele1);
                        }
                    }
                }
            }
            return mstTreeViewItem;
        }

        private DoctorsPersonalInfoMstData GetPatientsPersonalInfoMstData(XElement xele)
        {
            DoctorsPersonalInfoMstData pad = new DoctorsPersonalInfoMstData();
            // The stored Gender value is an Id, which lh turns into the matching common master
            // entry for the gender combo.
            pad.Gender = lh.GetCommonMstData(Convert.ToInt64(xele.Attribute("Gender").Value));
            // Convert.ToDateTime parses the text with the current culture, so the date format in
            // the result must match the machine's culture settings.
            pad.DOB = Convert.ToDateTime(xele.Attribute("DOB").Value);
            pad.Age = Convert.ToInt32(xele.Attribute("Age").Value);
            pad.SonOf = xele.Attribute("SonOf").Value;
            pad.Nationality = xele.Attribute("Nationality").Value;
            pad.Religion = xele.Attribute("Religion").Value;
            pad.PANNo = xele.Attribute("PANNo").Value;
            pad.PassportNo = xele.Attribute("PassportNo").Value;
            pad.AadharCardNo = xele.Attribute("AadharCardNo").Value;
            return pad;
        }

        private DoctorsContactInfoMstData GetPatientsContactInfoMstData(XElement xele)
        {
            DoctorsContactInfoMstData ci = new DoctorsContactInfoMstData();
            ci.Address1 = xele.Attribute("Address1").Value;
            ci.Address2 = xele.Attribute("Address2").Value;
            ci.Address3 = xele.Attribute("Address3").Value;
            ci.City = xele.Attribute("City").Value;
            ci.State = xele.Attribute("State").Value;
            ci.PIN = xele.Attribute("PIN").Value;
            ci.Country = xele.Attribute("Country").Value;
            ci.ResidenceNo = xele.Attribute("ResidenceNo").Value;
            ci.OfficeNo = xele.Attribute("OfficeNo").Value;
            ci.MobileNo = xele.Attribute("MobileNo").Value;
            ci.Email = xele.Attribute("Email").Value;
            return ci;
        }

        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeview, List<PatientsMstTreeViewItem> mstTreeViewList)
        {
            // A null or empty list leaves the tree as it is: nothing is cleared in that case.
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeview, mstTreeViewList);
            }
        }

        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<PatientsMstTreeViewItem> mstTreeViewList)
        {
            try
            {
                // Clearing detaches the nodes before they are added again. WPF lets an element sit
                // in only one items collection, so rebuilding from the same cached items without
                // clearing would throw.
                treeView.Items.Clear();
                // A ParentId of 0 marks a top-level record. Every other record is reached only
                // through its parent's recursive walk.
                List<PatientsMstTreeViewItem> parentList = mstTreeViewList.Where(x => x.PatientsMstData.BaseData.ParentId.Equals(0L)).ToList();
                foreach (PatientsMstTreeViewItem parentItem in parentList)
                {
                    // An inactive top-level record is skipped along with its whole subtree,
                    // because children are only attached while their active parent is being added.
                    if (parentItem.PatientsMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        // Children are found by scanning the full list for ParentId equal to this
                        // node's Id. For example, group 42 collects every record whose ParentId is
                        // 42, in list order.
                        List<PatientsMstTreeViewItem> childList = mstTreeViewList.Where(x => x.PatientsMstData.BaseData.ParentId.Equals(parentItem.PatientsMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }
                        // Font weight follows GroupId: a patient (0) is normal and any other value
                        // is bold.
                        if (parentItem.PatientsMstData.BaseData.GroupId == 0)
                        {
                            parentItem.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            parentItem.FontWeight = FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void AddingChildItemsToParentTreeViewItem(PatientsMstTreeViewItem parentItem, List<PatientsMstTreeViewItem> childList, List<PatientsMstTreeViewItem> list)
        {
            try
            {
                // Clears the node's old children first, for the same single-parent reason as the
                // root rebuild.
                parentItem.Items.Clear();
                foreach (PatientsMstTreeViewItem item in childList)
                {
                    if (item.PatientsMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        // Each level scans the whole cached list again, so a rebuild costs one
                        // full pass per attached node. The depth follows the ParentId chain.
                        List<PatientsMstTreeViewItem> childItemsList = list.Where(x => x.PatientsMstData.BaseData.ParentId.Equals(item.PatientsMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childItemsList, list);
                        }
                        if (item.PatientsMstData.BaseData.GroupId == 0)
                        {
                            item.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            item.FontWeight = FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Entry point the IMaster host calls when the user saves.
        /// </summary>
        public int SaveMaster()
        {
            return SaveMechanism();
        }

        public virtual int SaveMechanism()
        {
            // Form checks run first: name, group and duplicate name. The panel-level
            // required-field checks run only if those pass, and nothing is written unless both
            // succeed.
            if (DoMasterValidation())
            {
                if (UserRequiredMasterValidation())
                {
                    // A new record is inserted when editMode is false. Otherwise the record loaded
                    // by EditMasterProcess is updated.
                    if (!editMode)
                    {
                        SaveProcessForTheNewlyCreatedMst();
                    }
                    else
                    {
                        // editMode is cleared before the update runs; a failed update sets it again
                        // so the corrected form is saved as an update.
                        editMode = false;
                        UpdateProcessForTheEditedMst();
                    }
                }
            }
            return 1;
        }

        /// <summary>
        /// Returns whatever EnteredDataIsValid reports.
        /// </summary>
        private bool DoMasterValidation()
        {
            if (EnteredDataIsValid())
            {
                return true;
            }
            return false;
        }

        private bool EnteredDataIsValid()
        {
            try
            {
                // Outcomes: an empty name shows a message and returns false. GroupId 0 needs a
                // selected group and a unique name. GroupId 1 needs only a unique name. Any other
                // GroupId falls through to false with no message.
                if (!string.IsNullOrEmpty(_viewModel._patientsMstData.BaseData.Name))
                {
                    if (_viewModel._patientsMstData.BaseData.GroupId == 0)
                    {
                        // A patient must belong to a group: GroupData.Id greater than 0 means a
                        // group is selected in the combo.
                        if (_viewModel._patientsMstData.GroupData.Id > 0)
                        {
                            if (!MasterExists())
                            {
                                return true;

                            }
                            // A duplicate name keeps the user in the form with the name field
                            // focused. The message, if any, comes from the helper.
                            txtName.Focus();
                            return false;
                        }
                        else if (!(_viewModel._patientsMstData.GroupData.Id > 0))
                        {
                            msh.MessageBox(MessageType.Information, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }
                    }
                    else if (_viewModel._patientsMstData.BaseData.GroupId == 1)
                    {
                        if (!MasterExists())
                        {
                            return true;
                        }
                        else
                        {
                            txtName.Focus();
                            return false;
                        }
                    }
                }
                else if (string.IsNullOrEmpty(_viewModel._patientsMstData.BaseData.Name))
                {
                    msh.MessageBox(MessageType.Information, "Name Should not be Empty.");
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            // Reached after the empty-name message, after an exception, or when GroupId is neither
            // 0 nor 1.
            return false;
        }

        private bool MasterExists()
        {
            // Sends the current editMode and record Id with the name and type, so the helper can
            // tell an edit of this same record from a new one.
            return new MstHelper().DuplicateMasterExists(_viewModel._patientsMstData.BaseData.Name, _viewModel._patientsMstData.BaseData.TypeId, editMode, _viewModel._patientsMstData.BaseData.Id);
        }

        private bool UserRequiredMasterValidation()
        {
            if (UserRequiredSingleRowMasterValidation())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the master, personal and contact panels in that order and stops at the first one
        /// that fails.
        /// </summary>
        private bool UserRequiredSingleRowMasterValidation()
        {
            List<object> obj = new List<object>();
            obj.Add(wpMaster);
            obj.Add(wpPersonalInfo);
            obj.Add(wpContactInfo);
            foreach (object st in obj)
            {
                if (!mch.DoUserRequiredHeaderValidation(st))
                    return false;
            }
            return true;
        }

        protected virtual void SaveProcessForTheNewlyCreatedMst()
        {
            // 0 stands for top level. A selected group overrides it, so a patient saved under
            // group 42 gets ParentId 42.
            long _parentId = 0;
            if (_viewModel._patientsMstData.GroupData.Id > 0)
            {
                _parentId = _viewModel._patientsMstData.GroupData.Id;
            }
            // The Id comes from the configuration helper before the insert, so it is already in
            // the XML the procedure receives.
            _viewModel._patientsMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._patientsMstData.BaseData.ParentId = _parentId;
            _viewModel._patientsMstData.BaseData.TypeId = MasterTypeId;
            // The two flags go into the XML builder, which decides from them whether personal and
            // contact sections are included.
            bool personalInfo = _viewModel.EnteredPersonalInfoIsValid();
            bool contactInfo = _viewModel.EnterdContactInfoIsValid();
            XElement xele = _viewModel.PatientsMstXElementData(personalInfo, contactInfo);
            string result = dch.GetResultFromDataBase(SPName.ProcPatientsMst.ToString(), xele,
                         TransType.InsertMst.ToString());
            long _mstId;
            // Result handling: a positive number such as "57" is the new Id and counts as success.
            // "0" triggers the inactive-name check below. Empty or non-numeric text reports
            // invalid data.
            bool IsIdAssigned = long.TryParse(result, out _mstId);
            if (IsIdAssigned && _mstId > 0)
            {
                // The tree node is built from the trimmed form values rather than reread from the
                // database, so the cache matches what was sent.
                PatientsMstTreeViewItem item = new PatientsMstTreeViewItem(_mstId, _viewModel._patientsMstData.BaseData.Name.Trim());
                item.PatientsMstData.BaseData.TypeId = MasterTypeId;
                item.PatientsMstData.BaseData.ParentId = _parentId;
                item.PatientsMstData.BaseData.Code = _viewModel._patientsMstData.BaseData.Code.Trim();
                item.PatientsMstData.BaseData.Description = _viewModel._patientsMstData.BaseData.Description.Trim();
                item.PatientsMstData.BaseData.GroupId = _viewModel._patientsMstData.BaseData.GroupId;
                item.PatientsMstData.BaseData.RoleId = _viewModel._patientsMstData.BaseData.RoleId;
                item.PatientsMstData.PatientsPersonalInfoMstData = _viewModel.GetPatientsPersonalInfoData();
                item.PatientsMstData.PatientsContactInfoMstData = _viewModel.GetPatientsContactInfoData();
                patientsMstTreeViewItemList.Add(item);

                // The new base record is also appended to the login session's master list, so
                // other parts of the session can see it.
                LoginUserSession._LoginMstDataList.Add(item.PatientsMstData.BaseData);

                if (_viewModel._patientsMstData.GroupData.Id > 0)
                {
                    // Places the node under its group by looking the group up in the cached list.
                    // If no cached item has that Id, indexing [0] throws, and this method has no
                    // handler of its own.
                    PatientsMstTreeViewItem parent = patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Id.Equals(_viewModel._patientsMstData.GroupData.Id)).ToList()[0];
                    parent.Items.Add(item);
                    // Only a group saved under another group is added to GroupList and the combo.
                    // A top-level save takes the else branch and is always shown as normal weight.
                    if (item.PatientsMstData.BaseData.GroupId == 1)
                    {
                        item.FontWeight = FontWeights.Bold;
                        MstType groupData = new MstType();
                        groupData.Id = _mstId;
                        groupData.Name = item.PatientsMstData.BaseData.Name;
                        _viewModel.GroupList.Add(groupData);
                        // Setting ItemsSource to null and back makes the combo re-read GroupList
                        // and show the added entry.
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                    {
                        item.FontWeight = FontWeights.Normal;
                    }
                }
                else
                {
                    item.FontWeight = FontWeights.Normal;
                    masterTreeView.Items.Add(item);
                }
                msh.MessageBox(MessageType.Information, "Master Created Successfully.");
                // The new node is deselected and the form is cleared back to create mode for the
                // next entry.
                item.IsSelected = false;
                ClearAllControls();
            }
            else if (IsIdAssigned && _mstId == 0)
            {
                // The same request XML goes to the general master procedure to ask whether an
                // inactive record already uses this name.
                string inactiveMstResult = dch.GetResultFromDataBase(SPName.ProcMst.ToString(), xele,
                         TransType.CheckForInactiveMstNameExists.ToString());
                if (!string.IsNullOrEmpty(inactiveMstResult))
                {
                    XElement inactiveMstResultXml = XElement.Parse(inactiveMstResult);
                    foreach (XElement xe in inactiveMstResultXml.Elements())
                    {
                        // If several elements come back, the last MstId is kept. Any positive
                        // value means the name belongs to an inactive record.
                        _mstId = Convert.ToInt32(xe.Attribute("MstId").Value);
                    }
                }
                if (_mstId > 0)
                {
                    msh.MessageBox(MessageType.Information, "Master with this Name exists as Inactive.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Enter Data Is Invalid.");
                }
                txtName.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Enter Data Is Invalid.");
                txtName.Focus();
            }
        }

        /// <summary>
        /// The edit menu and a double-click on the tree both lead to EditMasterProcess.
        /// </summary>
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            EditMasterProcess();
        }

        private void masterTreeView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }

        /// <summary>
        /// Only patients (GroupId 0) are loaded into the form. Selecting a group opens the group
        /// dialog to edit it. With nothing selected, the group dialog opens
        /// instead.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    // The form is cleared before loading, so fields of a previous record cannot
                    // carry over into this one.
                    ClearAndFocus();
                    // Set before the branch, so that a selected group reaches
                    // GroupCreationORUpdationProcess in edit mode. With no selection the flag is
                    // left as it was.
                    editMode = true;
                    PatientsMstTreeViewItem item = masterTreeView.SelectedItem as PatientsMstTreeViewItem;
                    if (item.PatientsMstData.BaseData.GroupId == 0)
                    {
                        lblGroupMandatory.Text = "*";
                        comboGroup.IsEnabled = true;
                        lblMessage.Text = "Edit Master";
                        long mstId = item.PatientsMstData.BaseData.Id;
                        _viewModel._patientsMstData.BaseData.Id = item.PatientsMstData.BaseData.Id;
                        _viewModel._patientsMstData.BaseData.TypeId = item.PatientsMstData.BaseData.TypeId;
                        _viewModel._patientsMstData.BaseData.Name = item.PatientsMstData.BaseData.Name;
                        _viewModel._patientsMstData.BaseData.Code = item.PatientsMstData.BaseData.Code;
                        _viewModel._patientsMstData.BaseData.Description = item.PatientsMstData.BaseData.Description;
                        _viewModel._patientsMstData.BaseData.GroupId = item.PatientsMstData.BaseData.GroupId;
                        // Copies the personal and contact sections after the base fields,
                        // completing the form for an update.
                        GetPatientsMstAndPersonalInfoAndContactInfoData(item);
                    }
                    else
                    {
                        GroupCreationORUpdationProcess();
                    }
                }
                else
                {
                    GroupCreationORUpdationProcess();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Assigns field by field into the view model's existing objects instead of replacing them,
        /// so the panels bound to those objects keep showing the new values.
        /// </summary>
        private void GetPatientsMstAndPersonalInfoAndContactInfoData(PatientsMstTreeViewItem item)
        {
            _viewModel._patientsMstData.PatientsPersonalInfoMstData.Gender = item.PatientsMstData.PatientsPersonalInfoMstData.Gender;
            _viewModel._patientsMstData.PatientsPersonalInfoMstData.DOB = item.PatientsMstData.PatientsPersonalInfoMstData.DOB;
            _viewModel._patientsMstData.PatientsPersonalInfoMstData.Age = item.PatientsMstData.PatientsPersonalInfoMstData.Age;
            _viewModel._patientsMstData.PatientsPersonalInfoMstData.SonOf = item.PatientsMstData.PatientsPersonalInfoMstData.SonOf;
            _viewModel._patientsMstData.PatientsPersonalInfoMstData.Nationality = item.PatientsMstData.PatientsPersonalInfoMstData.Nationality;
            _viewModel._patientsMstData.PatientsPersonalInfoMstData.Religion = item.PatientsMstData.PatientsPersonalInfoMstData.Religion;
            _viewModel._patientsMstData.PatientsPersonalInfoMstData.PANNo = item.PatientsMstData.PatientsPersonalInfoMstData.PANNo;
            _viewModel._patientsMstData.PatientsPersonalInfoMstData.PassportNo = item.PatientsMstData.PatientsPersonalInfoMstData.PassportNo;
            _viewModel._patientsMstData.PatientsPersonalInfoMstData.AadharCardNo = item.PatientsMstData.PatientsPersonalInfoMstData.AadharCardNo;
            _viewModel._patientsMstData.PatientsContactInfoMstData.Address1 = item.PatientsMstData.PatientsContactInfoMstData.Address1;
            _viewModel._patientsMstData.PatientsContactInfoMstData.Address2 = item.PatientsMstData.PatientsContactInfoMstData.Address2;
            _viewModel._patientsMstData.PatientsContactInfoMstData.Address3 = item.PatientsMstData.PatientsContactInfoMstData.Address3;
            _viewModel._patientsMstData.PatientsContactInfoMstData.City = item.PatientsMstData.PatientsContactInfoMstData.City;
            _viewModel._patientsMstData.PatientsContactInfoMstData.State = item.PatientsMstData.PatientsContactInfoMstData.State;
            _viewModel._patientsMstData.PatientsContactInfoMstData.PIN = item.PatientsMstData.PatientsContactInfoMstData.PIN;
            _viewModel._patientsMstData.PatientsContactInfoMstData.Country = item.PatientsMstData.PatientsContactInfoMstData.Country;
            _viewModel._patientsMstData.PatientsContactInfoMstData.ResidenceNo = item.PatientsMstData.PatientsContactInfoMstData.ResidenceNo;
            _viewModel._patientsMstData.PatientsContactInfoMstData.OfficeNo = item.PatientsMstData.PatientsContactInfoMstData.OfficeNo;
            _viewModel._patientsMstData.PatientsContactInfoMstData.MobileNo = item.PatientsMstData.PatientsContactInfoMstData.MobileNo;
            _viewModel._patientsMstData.PatientsContactInfoMstData.Email = item.PatientsMstData.PatientsContactInfoMstData.Email;
        }

        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                // Finds the cached item being edited by Id. If none matches, indexing [0] throws
                // and the catch below shows the message.
                PatientsMstTreeViewItem item = patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Id.Equals(_viewModel._patientsMstData.BaseData.Id)).ToList()[0];
                // A patient takes its new parent from the selected group. A group keeps its
                // current parent, because moving groups is done through MoveMasterProcess.
                if (item.PatientsMstData.BaseData.GroupId != 1)
                {
                    _viewModel._patientsMstData.BaseData.ParentId = _viewModel._patientsMstData.GroupData.Id;
                }
                else
                {
                  _viewModel._patientsMstData.BaseData.ParentId = item.PatientsMstData.BaseData.ParentId;
                }
                bool personalInfo = _viewModel.EnteredPersonalInfoIsValid();
                bool contactInfo = _viewModel.EnterdContactInfoIsValid();
                XElement xele = _viewModel.PatientsMstXElementData(personalInfo, contactInfo);
                string result = dch.GetResultFromDataBase(SPName.ProcPatientsMst.ToString(), xele,
                             TransType.UpdateMst.ToString());
                // The update procedure returns an empty string on success. Any text means failure
                // and leaves the cache and tree untouched.
                if (string.IsNullOrEmpty(result))
                {
                    item.Header = _viewModel._patientsMstData.BaseData.Name.Trim();
                    item.PatientsMstData.BaseData.Name = _viewModel._patientsMstData.BaseData.Name.Trim();
                    item.PatientsMstData.BaseData.Code = _viewModel._patientsMstData.BaseData.Code.Trim();
                    item.PatientsMstData.BaseData.Description = _viewModel._patientsMstData.BaseData.Description.Trim();
                    item.PatientsMstData.BaseData.GroupId = _viewModel._patientsMstData.BaseData.GroupId;
                    item.PatientsMstData.PatientsPersonalInfoMstData = _viewModel.GetPatientsPersonalInfoData();
                    item.PatientsMstData.PatientsContactInfoMstData = _viewModel.GetPatientsContactInfoData();
                    // Compares the item's old ParentId with the new one. This must run before the
                    // item's ParentId is overwritten further down, or the move would never be
                    // noticed.
                    if (!(item.PatientsMstData.BaseData.ParentId == _viewModel._patientsMstData.BaseData.ParentId))
                    {
                        // If the old parent is not in the cache, the item was at top level and is
                        // removed from the tree's root collection.
                        List<PatientsMstTreeViewItem> previousParentList = patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Id.Equals(item.PatientsMstData.BaseData.ParentId)).ToList();
                        if(previousParentList.Count > 0)
                        {
                            previousParentList[0].Items.Remove(item);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(item);
                        }

                        // Attaches the node to its new group. If the new parent is not cached and
                        // the base data's Group Id is 0, it goes to the root instead.
                        List<PatientsMstTreeViewItem> newParentList = patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Id.Equals(_viewModel._patientsMstData.BaseData.ParentId)).ToList();
                        if (newParentList.Count > 0)
                        {
                            newParentList[0].Items.Add(item);
                        }
                        else if (_viewModel._patientsMstData.BaseData.Group.Id == 0)
                        {
                            masterTreeView.Items.Add(item);
                        }
                    }
                    // Only now is the cached ParentId brought into line with the selected group,
                    // for patients only. Groups keep theirs.
                    if (!(item.PatientsMstData.BaseData.GroupId == 1))
                    {
                        item.PatientsMstData.BaseData.ParentId = _viewModel._patientsMstData.GroupData.Id;
                    }
                    msh.MessageBox(MessageType.Information, "Master Updated Successfully.");
                    editMode = false;
                    item.IsSelected = false;
                    ClearAllControls();
                }
                else
                {
                     // On failure edit mode is restored, so a corrected save still runs as an
                     // update of the same record.
                     editMode = true;
                     txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the tree from the cached list without querying the database. Changes made
        /// elsewhere do not appear until the control is created again.
        /// </summary>
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, patientsMstTreeViewItemList);
        }

        private void RefreshProcess()
        {
            ClearAndFocus();
            editMode = false;
            // Setting GroupData to null clears the group selection, so the next save needs a fresh
            // choice.
            _viewModel._patientsMstData.GroupData = null;
            txtSearch.Text = string.Empty;
            ApplyCreateNewMasterData();
        }

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, patientsMstTreeViewItemList);
        }

        /// <summary>
        /// Opens the master configuration for this type and then returns false in every case.
        /// </summary>
        public bool SaveConfiguration()
        {
            new MasterConfigurationHelper().ConfigurationInMaster(masterTypeId);
            return false;
        }

        /// <summary>
        /// Does the same as ClearAndFocus, and also drops the selected group and returns the form
        /// to create mode.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            _viewModel._patientsMstData.GroupData = null;
            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// Resets the view model values, focuses the name, re-enables the group combo and empties
        /// the search box. It does not touch editMode or GroupData.
        /// </summary>
        private void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            txtName.Focus();
            comboGroup.IsEnabled = true;
            txtSearch.Text = string.Empty;
        }

        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        private void ShowInactiveMastersProcess()
        {
            try
            {
                // The form is reset first, so no edit in progress survives the dialog.
                RefreshProcess();
                XElement xele = new XElement("Mst",
                                    new XElement("MstData",
                                        new XAttribute("TypeId", MasterTypeId)));
                // The request names only the master type. An empty result means there is nothing
                // inactive of this type.
                string result = dch.GetResultFromDataBase(SPName.ProcMst.ToString(), xele,
                             TransType.InactiveMastersData.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement resultData = XElement.Parse(result);
                    ShowInactiveMastersWindow siw = new ShowInactiveMastersWindow(resultData, MasterTypeId);
                    // After the modal dialog closes, inactiveClicked means the user chose records
                    // to reactivate. OKClicked without it leads to the dialog being shown again.
                    siw.cwin.ShowDialog();
                    if (siw.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> mstTreeItemList = siw.BaseMstTreeViewItemList;
                        if (mstTreeItemList != null && mstTreeItemList.Count > 0)
                        {
                            // The chosen records are turned into XML and sent to the procedure
                            // that makes them active again. An empty result means success.
                            XElement inactiveMastersXele = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(mstTreeItemList);
                            string inactiveMastersResult = dch.GetResultFromDataBase(SPName.ProcMst.ToString(), inactiveMastersXele,
                                TransType.MakeTheInactiveMstToActive.ToString());
                            if (string.IsNullOrEmpty(inactiveMastersResult))
                            {
                                foreach (BaseMstTreeViewItem item in mstTreeItemList)
                                {
                                    // Sets Inactive back to 0 on the matching cached item. An Id
                                    // missing from the cache makes indexing [0] throw, which the
                                    // outer catch reports.
                                    patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].PatientsMstData.BaseData.Inactive = 0;
                                }
                                // Rebuilding the tree and the group list from the cache brings
                                // back the reactivated nodes, with their subtrees if those are
                                // active.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, patientsMstTreeViewItemList);
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else if (siw.cwin.OKClicked)
                    {
                        // Calls itself, which runs RefreshProcess, fetches the inactive list again
                        // and reopens the dialog.
                        ShowInactiveMasters();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Deselecting the tree item means nothing selected is later read as a suggested group.
        /// </summary>
        public void CreateMaster()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                PatientsMstTreeViewItem item = (PatientsMstTreeViewItem)masterTreeView.SelectedItem;
                item.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// The selection is cleared before the dialog opens, so no parent group is proposed for the
        /// new group.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                PatientsMstTreeViewItem item = (PatientsMstTreeViewItem)masterTreeView.SelectedItem;
                item.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }

        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        /// <summary>
        /// Keeps the current tree selection, so the selected item is proposed as the parent in the
        /// group dialog and its name is shown in the group combo.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;
            GroupCreationORUpdationProcess();
            if (masterTreeView.SelectedItem != null)
            {
                PatientsMstTreeViewItem item = (PatientsMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = item.PatientsMstData.BaseData.Name;
            }
        }

        /// <summary>
        /// Edit mode with a selected item updates that group through the group dialog. Otherwise a
        /// new group is created, using the selected item, if any, as its proposed parent. In both
        /// cases the tree node, the cache and GroupList are updated from the dialog's data.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (editMode)
            {
                PatientsMstTreeViewItem item = masterTreeView.SelectedItem as PatientsMstTreeViewItem;
                if (item != null)
                {
                    // The outcome is read from gmuc straight after it is built. OKClicked together
                    // with isSaveOrUpdate means the dialog saved something.
                    CommonGroupMasterUC gmuc = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), item.PatientsMstData.BaseData);
                    if (gmuc.win.OKClicked)
                    {
                        if (gmuc.isSaveOrUpdate)
                        {
                            item.Header = gmuc._commonMstData.Name.Trim();
                            item.PatientsMstData.BaseData.Name = gmuc._commonMstData.Name.Trim();
                            item.PatientsMstData.BaseData.Code = gmuc._commonMstData.Code.Trim();
                            item.PatientsMstData.BaseData.TypeId = gmuc._commonMstData.TypeId;
                            item.PatientsMstData.BaseData.RoleId = gmuc._commonMstData.RoleId;
                            item.PatientsMstData.BaseData.Description = gmuc._commonMstData.Description.Trim();
                            // Only a non-group record has its Group taken from the dialog. A group
                            // record keeps its existing Group value.
                            if (!(item.PatientsMstData.BaseData.GroupId == 1))
                            {
                                item.PatientsMstData.BaseData.Group = gmuc._commonMstData.Group;
                            }
                            item.PatientsMstData.BaseData.GroupId = gmuc._commonMstData.GroupId;
                            List<PatientsMstTreeViewItem> previousParentList = patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Id.Equals(_viewModel._patientsMstData.BaseData.ParentId)).ToList();
                            // Renames the matching GroupList entry. If the group is not in
                            // GroupList, indexing [0] throws.
                            _viewModel.GroupList.Where(x => x.Id.Equals(item.PatientsMstData.BaseData.Id)).ToList()[0].Name = item.PatientsMstData.BaseData.Name;
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                // Edit mode ends here whatever the dialog result, so a later save on the form is
                // treated as new.
                editMode = false;
            }
            else
            {
                CommonMstData grouped = new CommonMstData();
                if (masterTreeView.SelectedItem != null)
                {
                    PatientsMstTreeViewItem item = (PatientsMstTreeViewItem)masterTreeView.SelectedItem;
                    // The selected item is looked up in GroupList and passed as the proposed
                    // parent. What comes back when the selection is not a group depends on lh.
                    grouped.Group = lh.GetMstTypeDataByGivenList(item.PatientsMstData.BaseData.Id, _viewModel.GroupList);
                }

                CommonGroupMasterUC gmuc = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, grouped.Group, new CommonMstData());
                if (gmuc.win.OKClicked)
                {
                    if (gmuc.isSaveOrUpdate)
                    {
                        // The new node takes its Id, name, parent, code, type and role from the
                        // dialog's saved data.
                        PatientsMstTreeViewItem item = new PatientsMstTreeViewItem(gmuc._commonMstData.Id, gmuc._commonMstData.Name.Trim());
                        item.PatientsMstData.BaseData.Id = gmuc._commonMstData.Id;
                        item.PatientsMstData.BaseData.Name = gmuc._commonMstData.Name.Trim();
                        item.Header = gmuc._commonMstData.Name.Trim();
                        item.PatientsMstData.BaseData.ParentId = gmuc._commonMstData.ParentId;
                        item.PatientsMstData.BaseData.Code = gmuc._commonMstData.Code.Trim();
                        item.PatientsMstData.BaseData.Description = gmuc._commonMstData.Description.Trim();
                        item.PatientsMstData.BaseData.GroupId = gmuc._commonMstData.GroupId;
                        item.PatientsMstData.BaseData.TypeId = gmuc._commonMstData.TypeId;
                        item.PatientsMstData.BaseData.RoleId = gmuc._commonMstData.RoleId;
                        patientsMstTreeViewItemList.Add(item);
                        item.FontWeight = FontWeights.Bold;
                        // A positive parent Id places the node under that cached group. If the
                        // parent is not cached, the node is added to the cache but to no tree
                        // collection until the next rebuild.
                        if (gmuc._commonMstData.Group.Id > 0)
                        {
                            List<PatientsMstTreeViewItem> list = patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Id.Equals(gmuc._commonMstData.Group.Id)).ToList();
                            if (list != null && list.Count > 0)
                            {
                                PatientsMstTreeViewItem parent = patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Id.Equals(gmuc._commonMstData.Group.Id)).ToList()[0];
                                parent.Items.Add(item);
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(item);
                        }
                        // The new group is added to the combo list, so patients can be filed under
                        // it straight away.
                        MstType groupData = new MstType();
                        groupData.Id = gmuc._commonMstData.Id;
                        groupData.Name = gmuc._commonMstData.Name;
                        _viewModel.GroupList.Add(groupData);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }

        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        /// <summary>
        /// Like CreateNewGroup, this keeps the selection and shows its name in the group combo, but
        /// the form stays in patient-create mode.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                PatientsMstTreeViewItem item = (PatientsMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = item.PatientsMstData.BaseData.Name;
            }
        }

        /// <summary>
        /// Only a selected node with no children can be made inactive, and only after the user
        /// confirms.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                PatientsMstTreeViewItem item = (PatientsMstTreeViewItem)masterTreeView.SelectedItem;
                if (!item.HasItems)
                {
                    if (msh.MessageBox(MessageType.Information, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        // The form is reset before the call, so a record being edited does not
                        // stay loaded while it is inactivated.
                        RefreshProcess();
                        InactivationProcess(item);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select the Master");
            }
        }

        private void InactivationProcess(PatientsMstTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem.PatientsMstData.BaseData.Id;
                // Only MstId is sent. An empty result from the procedure means the record was made
                // inactive.
                XElement xele = new XElement("Mst",
                                    new XElement("MstData",
                                        new XAttribute("MstId", mstId)));
                string result = dch.GetResultFromDataBase(SPName.ProcMst.ToString(), xele,
                         TransType.InactiveMasterProcess.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // The item stays in the cache flagged inactive, so rebuilds skip it and the
                    // inactive-masters dialog can bring it back.
                    selectedItem.PatientsMstData.BaseData.Inactive = 1;
                    if (selectedItem.PatientsMstData.BaseData.GroupId == 1)
                    {
                        // An inactive group is taken out of the combo list. A missing entry makes
                        // indexing [0] throw, which the catch below reports.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.PatientsMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    // ParentId greater than 0 means the node sits under a parent node, from which
                    // it is removed. A top-level node is removed from the tree's root collection.
                    if (selectedItem.PatientsMstData.BaseData.ParentId > 0)
                    {
                        PatientsMstTreeViewItem parent = (PatientsMstTreeViewItem)selectedItem.Parent;
                        parent.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        /// <summary>
        /// Gathers possible new parents, shows MoveMastersWindow, and on confirmation moves the
        /// selected node in the database, the cache and the tree.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();
                // This extra choice has Id 0. Picking it gives a new parent Id of 0, which makes
                // the moved record top-level.
                BaseMstTreeViewItem noParent = new BaseMstTreeViewItem(0, "Add this Master as a direct Parent");
                List<BaseMstTreeViewItem> totalAvailableMstList = new List<BaseMstTreeViewItem>();
                PatientsMstTreeViewItem moveMasterItem = (PatientsMstTreeViewItem)masterTreeView.SelectedItem;
                long moveMasterId = moveMasterItem.PatientsMstData.BaseData.Id;
                string currentParentName = string.Empty;
                // Candidates are every top-level node, whatever its GroupId, plus groups nested
                // under top-level groups, collected by AddingMstTreeItemToMstTreeItemList.
                foreach (PatientsMstTreeViewItem mstTreeViewItem in masterTreeView.Items)
                {
                    if (mstTreeViewItem.PatientsMstData.BaseData.GroupId == 1)
                    {
                        if (mstTreeViewItem.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(mstTreeViewItem, totalAvailableMstList);
                        }
                    }
                    BaseMstTreeViewItem item = new BaseMstTreeViewItem(0, string.Empty);
                    item.BaseData = mstTreeViewItem.PatientsMstData.BaseData;
                    totalAvailableMstList.Add(item);
                }
                // Only a nested record has a current parent. Its parent's name is shown in the
                // dialog, and that parent is dropped from the candidates.
                if (moveMasterItem.PatientsMstData.BaseData.ParentId > 0)
                {
                    // The top-level choice is offered only when the node being moved is a group
                    // that currently has a parent.
                    if (moveMasterItem.PatientsMstData.BaseData.GroupId == 1)
                    {
                        totalAvailableMstList.Add(noParent);
                    }
                    currentParentName = ((PatientsMstTreeViewItem)moveMasterItem.Parent).PatientsMstData.BaseData.Name;
                    PatientsMstTreeViewItem parentItem = (PatientsMstTreeViewItem)moveMasterItem.Parent;
                    List<BaseMstTreeViewItem> currentParentList = totalAvailableMstList.Where(x => x.BaseData.Id.Equals(parentItem.PatientsMstData.BaseData.Id)).ToList();
                    if (currentParentList.Count > 0)
                    {
                        totalAvailableMstList.Remove(currentParentList[0]);
                    }
                }
                // The node being moved is removed from the candidates, in case it is a top-level
                // node or a nested group.
                List<BaseMstTreeViewItem> moveMastersList = totalAvailableMstList.Where(x => x.BaseData.Id.Equals(moveMasterItem.PatientsMstData.BaseData.Id)).ToList();
                if (moveMastersList.Count > 0)
                {
                    totalAvailableMstList.Remove(moveMastersList[0]);
                }
                MoveMastersWindow mmw = new MoveMastersWindow(totalAvailableMstList);
                mmw.txtMasterName.Text = moveMasterItem.PatientsMstData.BaseData.Name;
                mmw.txtCurrentParent.Text = currentParentName;
                // The dialog is modal. MoveMasterClicked means a new parent was chosen. OKClicked
                // alone leads to the dialog being rebuilt and shown again.
                mmw.cwin.ShowDialog();
                if (mmw.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = mmw.NewParentBaseMstTreeItem;

                    List<PatientsMstTreeViewItem> newParentList = patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    // When the chosen parent is not in the cache, which is the case for the Id 0
                    // choice, this blank item with Id 0 is used.
                    // MovingMasterToTheNewSelectedParent treats Id 0 as top level.
                    PatientsMstTreeViewItem newParent = new PatientsMstTreeViewItem(0, string.Empty);
                    if (newParentList.Count > 0)
                    {
                        newParent = newParentList[0];
                    }
                    if (newParentItem.BaseData.Name == noParent.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterId, currentParentName, newParent);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterId, currentParentName, newParent);
                    }
                }
                else if (mmw.cwin.OKClicked)
                {
                    MoveMasterProcess();
                }
                // Deselection happens after the move, because MovingMasterToTheNewSelectedParent
                // finds the node to move through the tree's current selection.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select the Master");
            }
        }

        /// <summary>
        /// Walks down the children of a group and adds every nested group, depth first, with the
        /// deeper groups listed before their parent. Patients are never added.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(PatientsMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            PatientsMstTreeViewItem masterTreeItem = (PatientsMstTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (PatientsMstTreeViewItem childItem in item.Items)
                {
                    if (childItem.PatientsMstData.BaseData.GroupId == 1)
                    {
                        // A group whose parent is the node being moved is skipped together with
                        // its whole subtree, so none of the moved node's own groups are offered as
                        // its new parent.
                        if (!(childItem.PatientsMstData.BaseData.ParentId == masterTreeItem.PatientsMstData.BaseData.Id))
                        {
                            AddingMstTreeItemToMstTreeItemList(childItem, mstTreeItemList);
                            BaseMstTreeViewItem bmti = new BaseMstTreeViewItem(0, string.Empty);
                            bmti.BaseData = childItem.PatientsMstData.BaseData;
                            mstTreeItemList.Add(bmti);
                        }
                    }
                }
            }
        }

        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, PatientsMstTreeViewItem newParentTreeItem)
        {
            try
            {
                // Sends the record Id with its new ParentId; 0 means top level. An empty result
                // from the procedure means the move succeeded.
                XElement xele = new XElement("Mst",
                                                new XElement("MstData",
                                                              new XAttribute("MstId", mstId),
                                                               new XAttribute("ParentId", newParentTreeItem.PatientsMstData.BaseData.Id)));
                string inactiveMstResult = dch.GetResultFromDataBase(SPName.ProcMst.ToString(), xele,
                            TransType.MoveMasterToTheNewMaster.ToString());
                if (string.IsNullOrEmpty(inactiveMstResult))
                {
                    // The node to move is taken from the current tree selection, so the selection
                    // must not change between the dialog and this call.
                    PatientsMstTreeViewItem moveMasterItem = (PatientsMstTreeViewItem)masterTreeView.SelectedItem;
                    // A non-empty old parent name means the node hangs under a parent node.
                    // Otherwise it is in the root collection.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        PatientsMstTreeViewItem parent = (PatientsMstTreeViewItem)moveMasterItem.Parent;
                        parent.Items.Remove(moveMasterItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(moveMasterItem);

                    }
                    patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Id.Equals(mstId)).ToList()[0].PatientsMstData.BaseData.ParentId = newParentTreeItem.PatientsMstData.BaseData.Id;

                    // A new parent Id other than 0 attaches the node under that parent. Id 0 puts
                    // it back at top level.
                    if (newParentTreeItem.PatientsMstData.BaseData.Id != 0)
                    {
                        patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Id.Equals(mstId)).ToList()[0].PatientsMstData.BaseData.ParentId = newParentTreeItem.PatientsMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(moveMasterItem);
                    }
                    else
                    {
                        patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Id.Equals(mstId)).ToList()[0].PatientsMstData.BaseData.ParentId = newParentTreeItem.PatientsMstData.BaseData.Id;
                        masterTreeView.Items.Add(moveMasterItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// F2 on the tree starts the same rename as the context menu.
        /// </summary>
        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                RenameProcess();
            }
        }

        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }

        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    RefreshProcess();
                    PatientsMstTreeViewItem renamebleItem = (PatientsMstTreeViewItem)masterTreeView.SelectedItem;
                    RenameMastersWindow rmw = new RenameMastersWindow();
                    long mstId = renamebleItem.PatientsMstData.BaseData.Id;
                    // The current name shown in the dialog comes from the node's header, trimmed.
                    string currentMstName = ((PatientsMstTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    rmw.txtCurrentName.Text = currentMstName.Trim();
                    rmw.cwin.ShowDialog();
                    if (rmw.renameClicked)
                    {
                        // The duplicate check runs in edit mode with this record's own Id, so
                        // keeping the same name is handled as an edit of this record.
                        if (!new MstHelper().DuplicateMasterExists(rmw.NewName, renamebleItem.PatientsMstData.BaseData.TypeId, true, renamebleItem.PatientsMstData.BaseData.Id))
                        {
                            // An empty result from the rename procedure means success. Only then
                            // are the header, the cached name and, for groups, the combo entry
                            // changed.
                            string inactiveMstResult = RenameDataProcess(mstId, rmw.NewName);
                            if (string.IsNullOrEmpty(inactiveMstResult))
                            {
                                renamebleItem.Header = rmw.NewName;
                                renamebleItem.PatientsMstData.BaseData.Name = rmw.NewName;
                                // A group's new name is copied into GroupList and the combo is
                                // reset. A group missing from GroupList makes indexing [0] throw,
                                // which the catch reports.
                                if (renamebleItem.PatientsMstData.BaseData.GroupId == 1)
                                {
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.PatientsMstData.BaseData.Id)).ToList()[0].Name = rmw.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else if (rmw.cwin.OKClicked)
                    {
                        // OK without a rename reopens the rename dialog for the same selection,
                        // through a recursive call.
                        RenameProcess();
                    }
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Sends only MstId and the new name to the general master procedure and returns its raw
        /// result text.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {
            XElement xele = new XElement("Mst",
                                    new XElement("MstData",
                                                  new XAttribute("MstId", mstId),
                                                   new XAttribute("Name", newName)));
            return dch.GetResultFromDataBase(SPName.ProcMst.ToString(), xele,
                       TransType.RenameMst.ToString());
        }

        /// <summary>
        /// The menu items depend on the selection: a group gets every item, a patient loses the two
        /// create items, and with no selection every item is collapsed.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                PatientsMstTreeViewItem item = (PatientsMstTreeViewItem)masterTreeView.SelectedItem;
                if (item.PatientsMstData.BaseData.GroupId == 1)
                {
                    GetContextMenuAllItemsVisible();
                }
                else
                {
                    GetContextMenuVisibleAndCollapsed();
                }
            }
            else
            {
                GetContextMenuAllItemsCollapsed();
            }
        }

        public void GetContextMenuAllItemsVisible()
        {
            newGroupMenuItem.Visibility = Visibility.Visible;
            newMasterMenuItem.Visibility = Visibility.Visible;
            editMenuItem.Visibility = Visibility.Visible;
            // For a group, the inactivate item is collapsed when ValidationForAdminUser returns
            // true and is otherwise left as it was.
            if (UserValidationHelper.ValidationForAdminUser())
            {
                inactiveMenuItem.Visibility = Visibility.Collapsed;
            }
            moveMenuItem.Visibility = Visibility.Visible;
            refreshMenuItem.Visibility = Visibility.Visible;
            renameMenuItem.Visibility = Visibility.Visible;
        }

        public void GetContextMenuVisibleAndCollapsed()
        {
            newGroupMenuItem.Visibility = Visibility.Collapsed;
            newMasterMenuItem.Visibility = Visibility.Collapsed;
            editMenuItem.Visibility = Visibility.Visible;
            // For a patient, the inactivate item is shown only when ValidationForAdminUser returns
            // true. Otherwise it keeps its earlier visibility.
            if (UserValidationHelper.ValidationForAdminUser())
            {
                inactiveMenuItem.Visibility = Visibility.Visible;
            }
            moveMenuItem.Visibility = Visibility.Visible;
            refreshMenuItem.Visibility = Visibility.Visible;
            renameMenuItem.Visibility = Visibility.Visible;
        }

        public void GetContextMenuAllItemsCollapsed()
        {
            newGroupMenuItem.Visibility = Visibility.Collapsed;
            newMasterMenuItem.Visibility = Visibility.Collapsed;
            editMenuItem.Visibility = Visibility.Collapsed;
            inactiveMenuItem.Visibility = Visibility.Collapsed;
            moveMenuItem.Visibility = Visibility.Collapsed;
            refreshMenuItem.Visibility = Visibility.Collapsed;
            renameMenuItem.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Clicking a node fills the form's group selection with the node's parent, when that
        /// parent is in GroupList. Groups and patients take the same path here.
        /// </summary>
        private void masterTreeView_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                PatientsMstTreeViewItem selectedItem = (PatientsMstTreeViewItem)masterTreeView.SelectedItem;
                // The combo selection is cleared first, so a node whose parent is not in
                // GroupList, such as a top-level node, shows no group.
                comboGroup.SelectedIndex = -1;
                if (selectedItem.PatientsMstData.BaseData.GroupId == 1)
                {
                    List<MstType> list = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.PatientsMstData.BaseData.ParentId)).ToList();
                    if (list.Count > 0)
                    {
                        _viewModel._patientsMstData.GroupData = list[0];
                    }
                }
                else
                {
                    long mstId = selectedItem.PatientsMstData.BaseData.ParentId;
                    List<MstType> list = _viewModel.GroupList.Where(x => x.Id.Equals(mstId)).ToList();
                    if (list.Count > 0)
                    {
                        _viewModel._patientsMstData.GroupData = list[0];
                    }
                }
            }
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }

        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                SearchTheMaster();
            }
        }

        /// <summary>
        /// Finds names containing the search text, ignoring case, and selects one match per search.
        /// Searching the same text again moves on to the next match, in cache order.
        /// </summary>
        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                // Matching is a lower-case substring test on the trimmed text. For example "ra"
                // matches both "Ravi" and "Kiran".
                List<PatientsMstTreeViewItem> items = patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                if (items.Count > 0)
                {
                    // Example with three matches: the first search for "ra" resets searchCount to
                    // 0 and picks match 0. Repeating "ra" picks 1, then 2. The next repeat makes
                    // it 3, which the check below turns back to 0.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount++;
                    }
                    else
                    {
                        searchCount = 0;
                    }
                    if (searchCount >= items.Count)
                    {
                        searchCount = 0;
                    }
                    SelectTheSearchItem(items[searchCount]);
                    // The trimmed text is stored, so the next comparison with the trimmed box text
                    // can match.
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "No matching names were found.");
                    if (masterTreeView.SelectedItem != null)
                    {
                        PatientsMstTreeViewItem item = (PatientsMstTreeViewItem)masterTreeView.SelectedItem;
                        item.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    PatientsMstTreeViewItem item = (PatientsMstTreeViewItem)masterTreeView.SelectedItem;
                    item.IsSelected = false;
                }
            }
        }

        private void SelectTheSearchItem(PatientsMstTreeViewItem searchItem)
        {
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            // Focus goes back to the search box after the item is shown, so pressing Enter again
            // moves to the next match.
            txtSearch.Focus();
        }

        /// <summary>
        /// Expands the ancestors of a found item, walking upward. Example: for root A, then B, then
        /// the item, B is expanded; since A exists, the call repeats for B, which expands A and
        /// stops, because A's parent Id 0 is not cached.
        /// </summary>
        private void SelectedItemParent(PatientsMstTreeViewItem item)
        {
            List<PatientsMstTreeViewItem> parentList = patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Id.Equals(item.PatientsMstData.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                List<PatientsMstTreeViewItem> grandparentList = patientsMstTreeViewItemList.Where(x => x.PatientsMstData.BaseData.Id.Equals(parentList[0].PatientsMstData.BaseData.ParentId)).ToList();
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                if (grandparentList.Count > 0)
                {
                    SelectedItemParent(parentList[0]);
                }
            }
        }
    }
}
