/*
 * A WPF user control for browsing and maintaining master records of one type, shown as a tree of
 * groups and items. Users can create, edit, rename, move, deactivate and reactivate records. The
 * constructor loads the screen configuration, fetches the records into mstTreeViewItemList,
 * derives the group list from the records flagged as groups and builds the tree. Later operations
 * update that list, the tree items, the bound view-model data and
 * LoginUserSession._LoginMstDataList side by side. The editMode flag is set by the edit paths and
 * cleared by RefreshProcess, and it decides whether SaveMaster inserts or updates. The code treats
 * a positive numeric id as success on insert, and an empty result string as success on update,
 * rename, move, inactivation and activation.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using PrivoLia;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = PrivoLia.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for BaseMasterUC.xaml
    /// </summary>
    public partial class BaseMasterUC : UserControl,IMaster
    {
        /// <summary>
        /// The master type this control shows. It is sent as the TypeId attribute when reading
        /// records and is stamped onto new records.
        /// </summary>
        int masterTypeId;
        /// <summary>
        /// False while a new record is being entered, and true after an edit path loads an existing
        /// record. SaveMaster branches on it, and MasterExists and the success messages read it as
        /// well.
        /// </summary>
        bool editMode=false;

        //Models and ViewModels
        public BaseMstViewModel _viewModel;

        //Collections
        List<BaseMstTreeViewItem> mstTreeViewItemList = null;

        //Variables
        string searchText = string.Empty;
        /// <summary>
        /// Index of the match to select when the same search text is entered again. It is reset to
        /// 0 when the text changes or when the index runs past the last match.
        /// </summary>
        int searchCount = 0;

        //Helpers
        List<BaseMstTreeViewItem> _treeList;
        TrailVersionHelper tvH=null;
        ConfigurationHelper ch = null;
        AllMasterConfigurationHelperNew mch = null;
        ListHelper lh;
        DataConnHelper dch;
        MstHelper mh = null;
        /// <summary>
        /// Screen configuration for this master type and the current user role. Group defaults are
        /// read from it when loading records, and its Header section is read when applying the
        /// layout.
        /// </summary>
        XElement dataXEle = null;
        MSGHelper msh;
        /// <summary>
        /// Group ids taken from the configuration. When non-empty, records are read by group and
        /// only these groups become tree roots, each with one level of non-group children.
        /// </summary>
        List<long> gorupconfigList;
        TransCommonHelper tch = new TransCommonHelper();
        /// <summary>
        /// Pairs each ComboBox with the list it is bound to. It is captured once in the
        /// constructor, so it keeps the GroupList instance that existed then even if GroupList is
        /// later replaced.
        /// </summary>
        Dictionary<ComboBox, IEnumerable<object>> comboBoxeslist;
        
        #region Constructor
        /// <summary>
        /// The order of the setup steps matters. dataXEle must exist before GetMstTreeViewItemList
        /// reads it, and the record list must exist before GetGroupList filters it. GroupList must
        /// be set before GetMasterComboBoxAndRelativeLists captures it for binding. Screen
        /// configuration runs after binding because it receives the bound view-model data and may
        /// replace GroupList.
        /// </summary>
        public BaseMasterUC(int mstTypeId)
        {
            InitializeComponent();
            ch = new ConfigurationHelper();
            masterTypeId = mstTypeId;
            _viewModel = new BaseMstViewModel();
            
          
            mstTreeViewItemList=new List<BaseMstTreeViewItem>();
            tvH = new TrailVersionHelper();
            mch = new AllMasterConfigurationHelperNew();
            dch = new DataConnHelper();
            lh = new ListHelper();
            mh = new MstHelper();
            msh = new MSGHelper();

            dataXEle = mch.GetScreenConfigurationData(masterTypeId, LoginUserSession._userRoleId);
            mstTreeViewItemList = GetMstTreeViewItemList();
            _viewModel.GroupList = GetGroupList();

            comboBoxeslist = GetMasterComboBoxAndRelativeLists();

            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
            SettingMstTypeIdsToCustomLabelsForConfiguration(masterTypeId);
            ApplyDataContextAndItemSource();
            ApplyCreateNewMasterData();
            ApplyingScreenConfiguration(masterTypeId);
            // A record requested through LoginUserSession is selected in the Loaded handler, after
            // the tree has been built here.
            this.Loaded += BaseMasterUC_Loaded;
            GotFocusForTextFields();
        }

        /// <summary>
        /// This method is used to set the ids to custom labels for the configuration.
        /// </summary>
        /// <param name="mstTypeId"></param>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration(int mstTypeId)
        {
            lblGroup.TypeId = mstTypeId;
            comboGroup.TypeId = mstTypeId;
        }


        /// <summary>
        /// Makes the three text fields select their whole content when they gain focus, so typing
        /// replaces the old value.
        /// </summary>
        public void GotFocusForTextFields()
        {
            txtName.GotFocus += txtName_GotFocus;
            txtCode.GotFocus += txtCode_GotFocus;
            txtDescription.GotFocus += txtDescription_GotFocus;
        }

        private void txtDescription_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            txtDescription.SelectAll();
        }

        private void txtCode_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            txtCode.SelectAll();
        }

        private void txtName_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            txtName.SelectAll();
        }

        /// <summary>
        /// Lightweight constructor that only builds the layout; no helpers, data or configuration
        /// are loaded. Tag holds a list whose single entry is a list containing wpMaster, which
        /// exposes the panel to code that reads Tag.
        /// </summary>
        public BaseMasterUC(bool isConfigrable)
        {
            InitializeComponent();
            List<object> viewTagList = new List<object>();
            List<WrapPanel> wpList = new List<WrapPanel>();
            wpList.Add(wpMaster);
            viewTagList.Add(wpList);

            this.Tag = viewTagList;
        }

        /// <summary>
        /// Same as the one-argument variant, but it also stamps the master type id onto the group
        /// label and the group combo box.
        /// </summary>
        public BaseMasterUC(bool isConfigrable, int masterTypeId)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration(masterTypeId);
            List<object> viewTagList = new List<object>();
            List<WrapPanel> wpList = new List<WrapPanel>();
            wpList.Add(wpMaster);
            viewTagList.Add(wpList);
            this.Tag = viewTagList;
        }

        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            // Without configuration data nothing is applied, and GroupList keeps its current
            // contents.
            if (dataXEle != null && dataXEle.HasElements)
            {
                foreach (XElement xEle in dataXEle.Elements())
                {
                    // Only the Header section is passed on; other top-level elements are ignored
                    // here.
                    if (xEle.Name.ToString() == "Header")
                    {
                        List<XElement> headerXEleList = xEle.Elements().ToList();
                        mch.GetMasterConfiguration(headerXEleList, _viewModel._baseMstData, wpMaster);
                    }
                }
                // GroupList is replaced with the list returned for comboGroup, so code holding the
                // previous instance no longer sees later additions.
                _viewModel.GroupList = tch.GetItemsSourceByGivenComboMstType(comboGroup, _viewModel.GroupList);
            }
        }

        private void BaseMasterUC_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // When another window asked for a specific master, the matching record is selected,
            // its ancestors are expanded, and its parent group is put into the combo box. Its
            // fields are then loaded for editing.
            if (LoginUserSession.openParentWindow)
            {
                List<BaseMstTreeViewItem> selectableItemList = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(LoginUserSession.editMasterId)).ToList();
                if (selectableItemList.Count > 0)
                {
                    selectableItemList[0].IsSelected = true;
                    SelectedItemParent(selectableItemList[0]);
                    // Editing starts only when the tree actually reports a selection after
                    // IsSelected was set.
                    if (masterTreeView.SelectedItem != null)
                    {
                        TreeViewLeftButtonClickProcess();
                        EditMasterProcess();
                    }
                }
            }
            txtName.Focus();
        }


        /// <summary>
        /// This method is used to get the Master Type list from the global assigned master list(SubMstWise:)
        /// </summary>
        /// <returns></returns>
        private List<MstType> GetGroupList()
        {
            List<MstType> groupList = new List<MstType>();
            // Records with GroupId 1 are the groups. Inactive groups are left out, so they cannot
            // be chosen as a parent in the combo box.
            List<BaseMstTreeViewItem> treeViewItemList = mstTreeViewItemList.Where(x => x.BaseData.GroupId == 1 && x.BaseData.Inactive == 0).ToList();
            MstType grp;
            foreach (BaseMstTreeViewItem treeViewItem in treeViewItemList)
            {
                grp = new MstType();
                grp.Id = treeViewItem.BaseData.Id;
                grp.Name = treeViewItem.BaseData.Name;
                groupList.Add(grp);
            }
            return groupList;
        }

        #endregion

        #region Functions

        #region First Time Creating Controls

        /// <summary>
        /// This method is used to apply DataContext and ItemSource used in creating BaseMasterUC
        /// </summary>
        public void ApplyDataContextAndItemSource()
        {
            //Setting DataContext for the wrapPanel in the BaseMasterUC. 
            wpMaster.DataContext = _viewModel._baseMstData;

            //Setting Ienumerable ItemList to the comboboxes
            TransCommonHelper tch = new TransCommonHelper();
            // Binds comboGroup to the GroupList instance captured in comboBoxeslist.
            tch.AssignItemsSourceToComboBoxes(comboBoxeslist);
        }
        private Dictionary<ComboBox, IEnumerable<object>> GetMasterComboBoxAndRelativeLists()
        {
            // Holds one pair: comboGroup and the GroupList instance at the time of the call.
            Dictionary<ComboBox, IEnumerable<object>> comboBoxeslist = new Dictionary<ComboBox, IEnumerable<object>>();
            comboBoxeslist.Add(comboGroup, _viewModel.GroupList);
            return comboBoxeslist;
        }

        /// <summary>
        /// This method is used to get list of BaseMstTreeViewItem. This method will be called in the Intializing of the BaseMasterUC.
        /// </summary>
        /// <returns></returns>
        private List<BaseMstTreeViewItem> GetMstTreeViewItemList()
        {
            List<BaseMstTreeViewItem> lst = new List<BaseMstTreeViewItem>();
            try
            {
                // The request is an Mst element holding an MstData element with the TypeId
                // attribute. GroupData elements may be appended below it.
                XElement xEleIn = new XElement("Mst",
                                        new XElement("MstData",
                                                        new XAttribute("TypeId", MasterTypeId)
                                            )
                                  );
                string result = "";

                // The configured group ids decide both the request sent here and, later, the tree
                // layout.
                gorupconfigList = mh.GetGroupDefaultValue(dataXEle);

                if (gorupconfigList != null && gorupconfigList.Count > 0)
                {
                    foreach (long id in gorupconfigList)
                    {
                        xEleIn.Add(new XElement("GroupData", new XAttribute("MstId", id)));
                    }
                    // With configured groups, each id is sent as a GroupData element with an MstId
                    // attribute, using the Readbygroupid transaction. Otherwise a plain Read for
                    // the type is used.
                    result = dch.GetResultFromDataBase(SPName.PrMaster.ToString(), xEleIn, TransType.Readbygroupid.ToString());
                }
                else
                {
                    result = dch.GetResultFromDataBase(SPName.PrMaster.ToString(), xEleIn, TransType.Read.ToString());
                }

                // The result is expected to be a root whose children each carry a TypeId attribute
                // and contain one element per record. Every record becomes a BaseMstTreeViewItem
                // with that type id.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xEle = XElement.Parse(result);
                    foreach (XElement xele in xEle.Elements())
                    {
                        int mstTypeId = Convert.ToInt32(xele.Attribute("TypeId").Value);
                        foreach (XElement xe in xele.Elements())
                        {
                            BaseMstTreeViewItem item = new MstTreeBindingHelper().GetBaseMstTreeViewItem(xe, mstTypeId);
                            lst.Add(item);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // On any failure the error is shown and the records gathered before it are
                // returned, so the screen can open with a partial or empty tree.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return lst;
        }

        /// <summary>
        /// This method is not used in the current layout.
        /// </summary>
        /// <returns></returns>
        private List<BaseMstTreeViewItem> GetMstTreeViewItemListTrailVersion()
        {
            List<BaseMstTreeViewItem> lst = new List<BaseMstTreeViewItem>();
            try
            {
                // Reads records from the local Mst.xml table by matching TypeId instead of calling
                // the database. Each matching element itself becomes one item.
                List<XElement> xlists = tvH.GetXElementListDataByGivenTableNameandAttribute("Mst.xml", "TypeId", masterTypeId.ToString());
                if (xlists.Count > 0)
                {
                    foreach (XElement xele in xlists)
                    {
                        int mstTypeId = Convert.ToInt32(xele.Attribute("TypeId").Value);
                        BaseMstTreeViewItem item = new MstTreeBindingHelper().GetBaseMstTreeViewItem(xele, mstTypeId);
                        lst.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return lst;
        }


        /// <summary>
        /// This method is used to load data into treeview by the selected  BaseMst TreeView Item List Mechanism.
        /// </summary>
        /// <param name="treeView">TreeView</param>
        /// <param name="mstTreeViewList">List<BaseMstTreeViewItem></param>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<BaseMstTreeViewItem> mstTreeViewList)
        {
            // _treeList is reset on every load, so the duplicate check in
            // AddingMstTreeViewItemsToTreeView only considers items placed during this load.
            _treeList = new List<BaseMstTreeViewItem>();
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewItemList);
            }
        }

        /// <summary>
        /// This method is used to add Master Items into TreeView with Tree Structure
        /// </summary>
        /// <param name="treeView">TreeView</param>
        /// <param name="mstTreeViewList">List<BaseMstTreeViewItem></param>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<BaseMstTreeViewItem> mstTreeViewList)
        {
            try
            {
                // The tree is rebuilt from scratch each time. The same item objects are reused, so
                // the child methods clear each item's children before refilling them.
                treeView.Items.Clear();
                List<BaseMstTreeViewItem> parentList = new List<BaseMstTreeViewItem>();
                // Choosing the roots: with configured group ids, the roots are those records in
                // configuration order; otherwise they are all records whose ParentId is 0.
                if (gorupconfigList != null && gorupconfigList.Count > 0)
                {
                    foreach (long parentItem in gorupconfigList)
                    {
                        parentList.AddRange(mstTreeViewList.Where(x => x.BaseData.Id.Equals(parentItem)).ToList());
                    }
                }
                else
                    parentList = mstTreeViewList.Where(x => x.BaseData.ParentId.Equals(0L)).ToList();

                foreach (BaseMstTreeViewItem parentItem in parentList)
                {
                    // Inactive roots are skipped. A root already placed, for example an id
                    // configured twice, is not added again.
                    if (parentItem.BaseData.Inactive == 0 && !_treeList.Any(z => z.BaseData.Id == parentItem.BaseData.Id))
                    {
                        treeView.Items.Add(parentItem);
                        _treeList.Add(parentItem);

                        List<BaseMstTreeViewItem> childList = mstTreeViewList.Where(x => x.BaseData.ParentId.Equals(parentItem.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            // In group-configured mode only one level of active non-group children
                            // is shown; otherwise the whole active subtree is added recursively.
                            if (gorupconfigList != null && gorupconfigList.Count > 0)
                            {
                                AddingMstChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                            }
                            else
                                AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }
                        ApplyFontWeightToTreeViewItem(parentItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// This method is used to Add Master child items to parent treeview Item
        /// </summary>
        /// <param name="parentItem">object</param>
        /// <param name="childList">List<BaseMstTreeViewItem></param>
        /// <param name="list">List<BaseMstTreeViewItem></param>
        private void AddingMstChildItemsToParentTreeViewItem(BaseMstTreeViewItem parentItem, List<BaseMstTreeViewItem> childList, List<BaseMstTreeViewItem> list)
        {
            try
            {
                // Clearing first lets a reload reuse the same item objects without duplicating
                // their children.
                parentItem.Items.Clear();
                foreach (BaseMstTreeViewItem item in childList)
                {
                    // Under a configured group, nested groups (GroupId not 0) and inactive records
                    // are not shown.
                    if (item.BaseData.Inactive == 0 && item.BaseData.GroupId == 0)
                    {
                        parentItem.Items.Add(item);
                        _treeList.Add(item);
                        ApplyFontWeightToTreeViewItem(item);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// This method is used to Add Child items to parent treeview Item
        /// </summary>
        /// <param name="parentItem">object</param>
        /// <param name="childList">List<BaseMstTreeViewItem></param>
        /// <param name="list">List<BaseMstTreeViewItem></param>
        private void AddingChildItemsToParentTreeViewItem(BaseMstTreeViewItem parentItem, List<BaseMstTreeViewItem> childList, List<BaseMstTreeViewItem> list)
        {
            try
            {
                parentItem.Items.Clear();
                foreach (BaseMstTreeViewItem item in childList)
                {
                    if (item.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        _treeList.Add(item);
                        // For each active child, its own children are looked up in the full list
                        // and added below it, so depth follows ParentId links to any level. An
                        // inactive item is skipped together with its whole subtree.
                        List<BaseMstTreeViewItem> nestedChildList = list.Where(x => x.BaseData.ParentId.Equals(item.BaseData.Id)).ToList();
                        if (nestedChildList != null && nestedChildList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, nestedChildList, list);
                        }
                        ApplyFontWeightToTreeViewItem(item);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// This method is used to Apply Font weight to TreeView Item
        /// </summary>
        /// <param name="item">object</param>
        private void ApplyFontWeightToTreeViewItem(BaseMstTreeViewItem item)
        {
            // GroupId 0 marks an ordinary master, shown in normal weight; any other value is shown
            // in bold.
            if (item.BaseData.GroupId == 0)
            {
                item.FontWeight = System.Windows.FontWeights.Normal;
            }
            else
            {
                item.FontWeight = System.Windows.FontWeights.Bold;
            }
        }

        #endregion

        #region Implementing the InterfaceRules

        /// <summary>
        /// Backs the TypeId sent in the read request and stamped on new records.
        /// </summary>
        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        #region Saving Master Interface

        /// <summary>
        /// This method is used to Save the Master
        /// </summary>
        /// <returns>
        /// 0=Master is Not Saved or not Update
        /// 1=Master is Save or Update
        /// </returns>
        public int SaveMaster()
        {
            //Mst Validations
            if (DoMasterValidation())
            {
                // When editMode is false the form holds a new record, which is inserted. When it
                // is true, an existing record loaded for editing is updated.
                if (!editMode)
                {
                    //Master insertion and updation process
                    return SaveProcessForTheNewlyCreatedMst();
                }
                else
                {
                    // Online mode updates without an admin check, as does Offline mode when the
                    // record id's text starts with LoginUserSession._lCodeId. Any other mode, or
                    // an Offline record with another prefix, goes through
                    // UserValidationHelper.ValidationForAdminUser. Example: in Offline mode with
                    // _lCodeId "12", id 12045 passes directly, while id 34045 needs the admin
                    // check.
                    if ((!LoginUserSession._dataBaseMode.Equals("Online") && (!LoginUserSession._dataBaseMode.Equals("Offline") || !_viewModel._baseMstData.Id.ToString().StartsWith(LoginUserSession._lCodeId))) ? UserValidationHelper.ValidationForAdminUser() : true)
                {
                    return UpdateProcessForTheEditedMst();
                }
                else
                   msh.MessageBox(MessageType.Information, "Master Can't Update, Contact Admin...");
                }
            }
            // Reached when validation fails or the admin check fails, including after the
            // cannot-update message.
            return 0;
        }

        private bool EnteredDataIsValid()
        {
            // The checks run in order: a non-empty trimmed name; then, for ordinary masters
            // (GroupId 0), a selected group with Id above 0; then the duplicate-name check. Group
            // records only need a name. A null Name or Group throws, and the exception is caught,
            // shown, and false is returned.
            try
            {
                //Roll Out Mst Name
                if (!String.IsNullOrEmpty(_viewModel._baseMstData.Name.Trim()))
                {
                    //Checking Group Creation
                    if (_viewModel._baseMstData.GroupId == 0)
                    {
                        //Checking the Mst group id greater than zero
                        if (_viewModel._baseMstData.Group.Id > 0)
                        {

                            if (MasterExists())//Checking the Mst Name duplication
                            {
                                txtName.Focus();
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }
                    }
                    // Reached for group records and for masters that passed both the group check
                    // and the duplicate check.
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Name should not be Empty ");
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// This method is used to do validation before Save or Update
        /// The following validations are done here:
        /// 1.Validation for Mst Name filed should not be empty
        /// 2.Checking the Name duplication for Mst.
        /// 3.Checking the selection of Group either one item required for Mst Creation or by Default Selected through Configuration.
        /// </summary>
        /// <returns>
        /// False=Mst Validations Failed
        /// True=Mst Validations are Success
        /// </returns>
        private bool DoMasterValidation()
        {
            // The configured required-field check runs only when the basic checks pass, so basic
            // errors are reported first.
            if (EnteredDataIsValid())
            {
                if (mch.DoUserRequiredHeaderValidation(wpMaster))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This method is used to check the duplication for Mst Name using another Helper method.
        /// </summary>
        /// <returns>
        /// True=Mst Name is already exists
        /// False=Mst Name is not exists
        /// </returns>
        private bool MasterExists()
        {
            return mh.DuplicateMasterExists(_viewModel._baseMstData.Name, _viewModel._baseMstData.TypeId, editMode, _viewModel._baseMstData.Id);
        }

        /// <summary>
        /// This method is used to do the Save process for the newly created mst.
        /// </summary>
        /// <returns>
        /// 0=Not Saved
        /// 1=Saved
        /// </returns>
        private int SaveProcessForTheNewlyCreatedMst()
        {
            // The insert result is parsed as a long. Above 0, the local list, session list and
            // tree are updated before the form is cleared. Exactly 0 triggers a CheckForDuplicate
            // query whose rows set result to 1. Anything non-numeric leaves result at 0 and
            // returns focus to Name.
            int result = 0;
            // Must run before the request is built, because it fills Id, ParentId, TypeId and
            // Inactive on the view-model data used for the request.
            AssingtheParentId();
            XElement xEleMstDataIn = _viewModel.GetMasterXElementData();
            string resultFromXML = dch.GetResultFromDataBase(SPName.PrMaster.ToString(), xEleMstDataIn, TransType.InsertUpdateDelete.ToString());
            long id;
            bool isConvertedIDToLong = long.TryParse(resultFromXML, out id);
            if (isConvertedIDToLong && id > 0)
            {
                // These steps read _viewModel._baseMstData, so they must run before
                // ClearAllControls resets it.
                BaseMstTreeViewItem newlyCreatedItem = AddthePropertiestoNewlyCreatedItem();
                LoginsessionListRefreshProcessforNewlyCreatedItem(newlyCreatedItem);
                NewlyCreatedItemAddedtoTreeViewProcess(newlyCreatedItem);
                MessageDisplayingForNewlyCreatedorUpdatedItem();
                newlyCreatedItem.IsSelected = false;
                result = 1;
                ClearAllControls();
                txtName.Focus();
               
            }
            else if (isConvertedIDToLong && id == 0)
            {
                string masterNameExistedResult = dch.GetResultFromDataBase(SPName.PrManageMasters.ToString(), xEleMstDataIn, TransType.CheckForDuplicate.ToString());
                if (!string.IsNullOrEmpty(masterNameExistedResult))
                {
                    
                        XElement xEle = XElement.Parse(masterNameExistedResult);
                        foreach (XElement xe in xEle.Elements())
                        {
                            id = Convert.ToInt32(xe.Attribute("MstId").Value);
                            // Each returned row overwrites id with its MstId and sets result to 1,
                            // so SaveMaster reports success when the duplicate query returns rows.
                            result = 1;
                        }
                    
                }
                else
                {
                    txtName.Focus();
                }
            }
            else
            {
                txtName.Focus();
            }
            return result;
        }

        /// <summary>
        /// This method is used to assign the parentID from the data in the DataObject from the BaseMstDataList of the ViewModel:
        /// </summary>
        private void AssingtheParentId()
        {
            // The parent is the chosen group's Id when it is positive; otherwise 0, which makes
            // the record a root.
            long parentId = 0;
            if (_viewModel._baseMstData.Group.Id > 0)
            {
                parentId = _viewModel._baseMstData.Group.Id;
            }
            _viewModel._baseMstData.Id = ch.GetMasterId();
            _viewModel._baseMstData.ParentId = parentId;
            _viewModel._baseMstData.TypeId = MasterTypeId;
            _viewModel._baseMstData.Inactive = 0;
        }

        /// <summary>
        /// 1.Adding the data from BaseMstDataList Object to the BaseMstTreeViewItem Object to insert into Mstlist
        /// </summary>
        /// <returns>BaseMstTreeViewItem</returns>
        private BaseMstTreeViewItem AddthePropertiestoNewlyCreatedItem()
        {
            // Name, Code and Description are trimmed when copied, so none of them may be null
            // here. The item is also appended to mstTreeViewItemList, so searches and later
            // reloads include it.
            BaseMstTreeViewItem newlyCreatedItem = new BaseMstTreeViewItem(_viewModel._baseMstData.Id, _viewModel._baseMstData.Name.Trim());
            newlyCreatedItem.BaseData.TypeId = MasterTypeId;
            newlyCreatedItem.BaseData.ParentId = _viewModel._baseMstData.ParentId;
            newlyCreatedItem.BaseData.Code = _viewModel._baseMstData.Code.Trim();
            newlyCreatedItem.BaseData.Description = _viewModel._baseMstData.Description.Trim();
            newlyCreatedItem.BaseData.GroupId = _viewModel._baseMstData.GroupId;
            newlyCreatedItem.BaseData.RoleId = _viewModel._baseMstData.RoleId;

            mstTreeViewItemList.Add(newlyCreatedItem);
            return newlyCreatedItem;
        }

        /// <summary>
        /// This method is used to refresh the loginsession data in the session list.
        /// </summary>
        /// <param name="newlyCreatedItem">BaseMstTreeViewItem</param>
        private void LoginsessionListRefreshProcessforNewlyCreatedItem(BaseMstTreeViewItem newlyCreatedItem)
        {
            // Only type ids of 1100 and above are appended to LoginUserSession._LoginMstDataList.
            // For lower ids a PartyMstData is built around the data, and the session list is left
            // unchanged.
            if (newlyCreatedItem.BaseData.TypeId < 1100)
            {
                PartyMstData newpartyMstdata = new PartyMstData();
                newpartyMstdata.BaseData = newlyCreatedItem.BaseData;
            }
            else
                LoginUserSession._LoginMstDataList.Add(newlyCreatedItem.BaseData);
        }

        /// <summary>
        /// This method is used to assign to newly added Master Item to the Treeview in the Add Process.
        /// </summary>
        /// <param name="newlyCreatedItem">BaseMstTreeViewItem</param>
        private void NewlyCreatedItemAddedtoTreeViewProcess(BaseMstTreeViewItem newlyCreatedItem)
        {
            // A master with a group is attached under that group's tree item, which must be
            // present in mstTreeViewItemList. A master without a group is not placed in the tree
            // until the next reload.
            if (_viewModel._baseMstData.Group.Id > 0)
            {
                BaseMstTreeViewItem parentItemForNewlyCreatedItem = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(_viewModel._baseMstData.Group.Id)).ToList()[0];
                parentItemForNewlyCreatedItem.Items.Add(newlyCreatedItem);
                newlyCreatedItem.FontWeight = System.Windows.FontWeights.Normal;
            }
        }

        /// <summary>
        /// This method is used to add the newly created group item to the Group Combobox:
        /// </summary>
        private void AddGrouptoGroupList()
        {
            // Appends the record now in the form as a group choice. comboGroup only shows it after
            // GroupComboBoxListRefreshProcess.
            MstType group = new MstType();
            group.Id = _viewModel._baseMstData.Id;
            group.Name = _viewModel._baseMstData.Name;
            _viewModel.GroupList.Add(group);
        }

        /// <summary>
        /// This method is used to refresh the process for group list.
        /// </summary>
        private void GroupComboBoxListRefreshProcess()
        {
            // Reassigning the same list instance would not make WPF re-read it. Clearing
            // ItemsSource first forces the ComboBox to rebuild its items from GroupList.
            comboGroup.ItemsSource = null;
            comboGroup.ItemsSource = _viewModel.GroupList;
        }

        /// <summary>
        /// This message is used to display update or save message after saving the mst.
        /// </summary>
        private void MessageDisplayingForNewlyCreatedorUpdatedItem()
        {
            if (editMode == true)
            {
                msh.MessageBox(MessageType.Information, "Master Updated Successfully.");
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Master Created Successfully.");
            }
        }

        /// <summary>
        /// This message is used to display update or save message after saving the group.
        /// </summary>
        private void MessageDisplayingForNewlyCreatedorUpdatedGroup()
        {
            if (editMode == true)
            {
                msh.MessageBox(MessageType.Information, "Group Updated Successfully.");
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Group Created Successfully.");
            }
        }

        /// <summary>
        /// This method is used to do the Update process for the edited Mst.
        /// </summary>
        /// <returns>
        /// 0=Not Update
        /// 1=Updated
        /// </returns>
        private int UpdateProcessForTheEditedMst()
        {
            // The edited record must already be in mstTreeViewItemList. Ordinary records take
            // their new ParentId from the group chosen in the combo box, while group records keep
            // their existing parent. An empty result from the Update call means success.
            int result = 0;
            BaseMstTreeViewItem updatedItem = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(_viewModel._baseMstData.Id)).ToList()[0];
            if (updatedItem.BaseData.GroupId != 1)
                _viewModel._baseMstData.ParentId = _viewModel._baseMstData.Group.Id;
            else
                _viewModel._baseMstData.ParentId = updatedItem.BaseData.ParentId;
            XElement xEleMstDataIn = _viewModel.GetMasterXElementData();
            string resultFromXML = dch.GetResultFromDataBase(SPName.PrMaster.ToString(), xEleMstDataIn, TransType.Update.ToString());
            if (string.IsNullOrEmpty(resultFromXML))
            {
                // UpdatetheItemProperties leaves ParentId untouched, so
                // ItemMovingProcessforUpdatedItem can still compare the old parent with the new
                // one. ParentId on the item is only set afterwards.
                UpdatetheItemProperties(updatedItem);
                ItemMovingProcessforUpdatedItem(updatedItem);
                if (updatedItem.BaseData.GroupId != 1)
                    updatedItem.BaseData.ParentId = _viewModel._baseMstData.Group.Id;
                LoginsessionListRefreshProcessforUpdatedItem(updatedItem);
                MessageDisplayingForNewlyCreatedorUpdatedItem();
                updatedItem.IsSelected = false;
                result = 1;
                // RefreshProcess clears editMode and the form, so the next save creates a new
                // record.
                RefreshProcess();

            }
            else
            {
                txtName.Focus();
            }
            return result;
        }

        /// <summary>
        /// This method is used to update the Edited Master Item Properties into the MstList, 
        /// by getting data from the DataObject from the BaseMstDataList of the ViewModel
        /// </summary>
        /// <param name="item">BaseMstTreeViewItem</param>
        private void UpdatetheItemProperties(BaseMstTreeViewItem item)
        {
            // Header sets the visible tree text and BaseData.Name the stored value; both receive
            // the trimmed name.
            item.Header = _viewModel._baseMstData.Name.Trim();
            item.BaseData.Name = _viewModel._baseMstData.Name.Trim();
            item.BaseData.Code = _viewModel._baseMstData.Code.Trim();
            item.BaseData.Description = _viewModel._baseMstData.Description.Trim();
            item.BaseData.RoleId = _viewModel._baseMstData.RoleId;
            // The check uses the GroupId from before this update, because GroupId is only
            // overwritten on the next line.
            if (item.BaseData.GroupId != 1)
                item.BaseData.Group = _viewModel._baseMstData.Group;
            item.BaseData.GroupId = _viewModel._baseMstData.GroupId;
        }

        /// <summary>
        /// This method is used to do the movement process for the updated Mst item.
        /// </summary>
        /// <param name="item">BaseMstTreeViewItem</param>
        private void ItemMovingProcessforUpdatedItem(BaseMstTreeViewItem item)
        {
            // Nothing moves when the parent is unchanged. Example: an item under group 5 that is
            // reassigned to group 9 is removed from item 5's children and added to item 9's.
            if (item.BaseData.ParentId != _viewModel._baseMstData.ParentId)
            {
                List<BaseMstTreeViewItem> oldParentItemList = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.ParentId)).ToList();
                if (oldParentItemList.Count > 0)
                {
                    oldParentItemList[0].Items.Remove(item);
                }
                else
                    masterTreeView.Items.Remove(item);

                List<BaseMstTreeViewItem> newparentItemList = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(_viewModel._baseMstData.ParentId)).ToList();
                if (newparentItemList.Count > 0)
                {
                    newparentItemList[0].Items.Add(item);
                }
                else if (_viewModel._baseMstData.Group.Id == 0)
                {
                    // Reached when no new parent item was found and no group is chosen, so the
                    // item becomes a root. If a group is chosen but not found, the item stays out
                    // of the tree.
                    masterTreeView.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// This method is used to refresh the loginsession data in the session list.
        /// </summary>
        /// <param name="item">BaseMstTreeViewItem</param>
        private void LoginsessionListRefreshProcessforUpdatedItem(BaseMstTreeViewItem item)
        {
            // Only an entry already in the session list is refreshed. The first match is removed
            // and item.BaseData is appended, so the entry moves to the end of the list.
            List<CommonMstData> _loginMstDataList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(item.BaseData.Id)).ToList();
            if (_loginMstDataList != null && _loginMstDataList.Count > 0)
            {
                LoginUserSession._LoginMstDataList.Remove(LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(item.BaseData.Id)).ToList()[0]);
                LoginUserSession._LoginMstDataList.Add(item.BaseData);
            }
        }

        #endregion

        #region Configurations in BaseMasterUC
        /// <summary>
        /// This method is used to implement the configurable items in the BaseMasterUC
        /// </summary>
        /// <returns>bool</returns>
        public bool SaveConfiguration()
        {
            //Mandatory Configurations
            mch.ConfigurationInMaster(masterTypeId);

            // The configuration call is made, yet the method returns false in every case.
            return false;
        }

        #endregion

        #region Base Operations

        /// <summary>
        /// This method is used to Refresh the treeview
        /// </summary>
        public void Refresh()
        {
            // Clears the form and search, then rebuilds the tree from mstTreeViewItemList. Local
            // additions and inactivations are kept without a new database read.
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }

        private void refreshMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }

        private void RefreshProcess()
        {
            // Shared reset used before most menu actions. It leaves edit mode, clears the form and
            // the group choice, marks the form as a new ordinary master and empties the search
            // box. The screen configuration is reapplied last, so the clearing does not wipe what
            // it sets.
            editMode = false;
            ClearAndFocus();
            _viewModel._baseMstData.Group = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
            ApplyingScreenConfiguration(masterTypeId);
        }

        #endregion


        /// <summary>
        /// This method is used to clear controls in BaseMasterUC
        /// </summary>
        public void ClearAllControls()
        {
            // Same steps as RefreshProcess, except that editMode is left as it is.
            ClearAndFocus();
            _viewModel._baseMstData.Group = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
            ApplyingScreenConfiguration(masterTypeId);
        }

        /// <summary>
        /// This method is used to Clear and Focus BaseMasterUC
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            comboGroup.IsEnabled = true;
            txtName.Focus();
        }

        /// <summary>
        /// This method is used to apply the content data for the new master.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            //Mediated
            lblGroupMandatory.Text = "*";

            //Mediator
            lblMessage.Text = "Create New Master";

            //Not Configurable
            _viewModel._baseMstData.GroupId = 0;
        }

        /// <summary>
        /// This method is used to apply the edited content data for the mst item edition.
        /// </summary>
        public void ApplyEditedMasterData()
        {
            //Mediated
            lblGroupMandatory.Text = "*";
            //Mediator
            lblMessage.Text = "Edit Master";

            comboGroup.IsEnabled = true;
        }

        /// <summary>
        /// This method is used to create a Group under selected item
        /// </summary>
        public void CreateGroup()
        {
            // RefreshProcess leaves edit mode, so GroupCreationORUpdationProcess takes the create
            // branch. Clearing the selection means no parent group is preset in the dialog.
            RefreshProcess();
            UnSelecttheSelectedItem();
            GroupCreationORUpdationProcess();
        }

        #region Group Addition and Updation Process

        /// <summary>
        /// This method is used to do the Group process
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            // In the edit branch, the dialog receives the selected group's data. When it returns
            // OK and saved, the tree item, the session entry and the name in GroupList are
            // updated. editMode is cleared afterwards whatever the outcome, so a following save
            // creates rather than updates.
            if (editMode == true)
            {
                BaseMstTreeViewItem item = masterTreeView.SelectedItem as BaseMstTreeViewItem;
                if (item != null)
                {
                    CommonGroupMasterUC gUc = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), item.BaseData);
                    if (gUc.win.OKClicked)
                    {
                        if (gUc.isSaveOrUpdate == true)
                        {
                            item.Header = gUc._commonMstData.Name.Trim();
                            item.BaseData.Name = gUc._commonMstData.Name.Trim();
                            item.BaseData.Code = gUc._commonMstData.Code.Trim();
                            item.BaseData.Description = gUc._commonMstData.Description.Trim();
                            item.BaseData.TypeId = gUc._commonMstData.TypeId;
                            item.BaseData.RoleId = gUc._commonMstData.RoleId;
                            if (item.BaseData.GroupId != 1)
                                item.BaseData.Group = gUc._commonMstData.Group;
                            item.BaseData.GroupId = gUc._commonMstData.GroupId;
                            LoginsessionListRefreshProcessforUpdatedItem(item);
                            // The edited group must already be in GroupList, which holds only
                            // active groups.
                            _viewModel.GroupList.Where(x => x.Id.Equals(item.BaseData.Id)).ToList()[0].Name = item.BaseData.Name;
                            GroupComboBoxListRefreshProcess();
                        }

                    }
                }
                editMode = false;
            }
            else
            {
                // In the create branch, if an item is selected, its own Id is looked up in
                // GroupList and offered as the new group's parent.
                CommonMstData comdata = new CommonMstData();
                if (masterTreeView.SelectedItem != null)
                {
                    BaseMstTreeViewItem selectedItem = (BaseMstTreeViewItem)masterTreeView.SelectedItem;
                    comdata.Group = lh.GetMstTypeDataByGivenList(selectedItem.BaseData.Id, _viewModel.GroupList);
                }
                CommonGroupMasterUC groupuc = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, comdata.Group, new CommonMstData());
                if (groupuc.win.OKClicked)
                {
                    if (groupuc.isSaveOrUpdate == true)
                    {
                        BaseMstTreeViewItem newGrpltem = new BaseMstTreeViewItem(groupuc._commonMstData.Id, groupuc._commonMstData.Name.Trim());
                        newGrpltem.BaseData.TypeId = MasterTypeId;
                        newGrpltem.BaseData.ParentId = groupuc._commonMstData.ParentId;
                        newGrpltem.BaseData.Code = groupuc._commonMstData.Code.Trim();
                        newGrpltem.BaseData.Description = groupuc._commonMstData.Description.Trim();
                        newGrpltem.BaseData.GroupId = groupuc._commonMstData.GroupId;
                        // The TypeId from the dialog replaces the MasterTypeId set above.
                        newGrpltem.BaseData.TypeId = groupuc._commonMstData.TypeId;
                        newGrpltem.BaseData.RoleId = groupuc._commonMstData.RoleId;
                        mstTreeViewItemList.Add(newGrpltem);
                        LoginsessionListRefreshProcessforNewlyCreatedItem(newGrpltem);
                        // New groups are shown in bold, matching ApplyFontWeightToTreeViewItem for
                        // a non-zero GroupId.
                        newGrpltem.FontWeight = System.Windows.FontWeights.Bold;
                        // A chosen parent group must be present in mstTreeViewItemList; without a
                        // parent, the new group becomes a root.
                        if (groupuc._commonMstData.Group.Id > 0)
                        {
                            BaseMstTreeViewItem parentItemForNewlyCreatedItem = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(groupuc._commonMstData.Group.Id)).ToList()[0];
                            parentItemForNewlyCreatedItem.Items.Add(newGrpltem);
                        }
                        else
                            masterTreeView.Items.Add(newGrpltem);
                        MstType group = new MstType();
                        group.Id = groupuc._commonMstData.Id;
                        group.Name = groupuc._commonMstData.Name;
                        // Appended so the new group can be picked as a parent at once; the refresh
                        // below makes comboGroup show it.
                        _viewModel.GroupList.Add(group);
                        GroupComboBoxListRefreshProcess();
                    }
                }

            }
        }

        #endregion

        /// <summary>
        /// This method is used to create new master.
        /// </summary>
        public void CreateMaster()
        {
            // Unlike CreateNewMaster, this clears the selection, so no group is preset for the new
            // master.
            RefreshProcess();
            UnSelecttheSelectedItem();
            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// This method is used to reset the controls and apply the content data for new master creation:
        /// </summary>
        public void CreateNewMaster()
        {
            // Keeps the tree selection and then uses the selected item's Id as the group for the
            // new master. Choosing New on a group therefore creates a master under it.
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            SelectedItemGroupSettotheComboGroupBox();
        }

        /// <summary>
        /// This method is used to create new Group.
        /// </summary>
        public void CreateNewGroup()
        {
            RefreshProcess();
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// This method is used to unselect the selected item
        /// </summary>
        private void UnSelecttheSelectedItem()
        {
            // Clearing IsSelected on the selected TreeViewItem also clears
            // masterTreeView.SelectedItem.
            if (masterTreeView.SelectedItem != null)
            {
                BaseMstTreeViewItem selectedItem = (BaseMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
        }

        /// <summary>
        /// This method is used to set the selected item group to combogroup values.
        /// </summary>
        private void SelectedItemGroupSettotheComboGroupBox()
        {
            if (masterTreeView.SelectedItem != null)
            {
                BaseMstTreeViewItem selectedItem = (BaseMstTreeViewItem)masterTreeView.SelectedItem;
                // Uses the selected item's own Id, unlike TreeViewLeftButtonClickProcess, which
                // uses its ParentId.
                _viewModel._baseMstData.Group = mh.GetMstTypeDataByGivenList(selectedItem.BaseData.Id, _viewModel.GroupList);
            }
        }

        /// <summary>
        /// This method is used to create new master.(TreeView ContextMenu)
        /// </summary>
        private void newMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        /// <summary>
        /// This method is used to create new Group.(TreeView ContextMenu)
        /// </summary>
        private void newGroupMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        /// <summary>
        /// This method is used to edit the item.(TreeView ContextMenu)
        /// </summary>
        private void editMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            EditProcessForNewStructure();
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditProcessForNewStructure();
        }

        /// <summary>
        /// Shared by double-click and the Edit menu. editMode is set before branching because the
        /// group dialog path reads it to choose editing. Groups (GroupId 1) are edited in that
        /// dialog; other records are edited in the form.
        /// </summary>
        private void EditProcessForNewStructure()
        {
            if (masterTreeView.SelectedItem != null)
            {
                ClearAndFocus();
                BaseMstTreeViewItem selectedItem = masterTreeView.SelectedItem as BaseMstTreeViewItem;
                editMode = true;
                if (selectedItem.BaseData.GroupId == 1)
                {
                    GroupCreationORUpdationProcess();
                }
                else
                {
                    ApplyEditedMasterData();
                    ItemDataAssigntoPropertiesFields(selectedItem);
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select the Master");
            }
        }

        /// <summary>
        /// This method is used to Edit the Selected BaseMstTreeViewItem.
        /// </summary>
        private void EditMasterProcess()
        {
            // Used when the control opens for a requested record. Unlike
            // EditProcessForNewStructure, group records are loaded into the form too, and editMode
            // is set only after the fields are filled.
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                   
                    BaseMstTreeViewItem selectedItem = masterTreeView.SelectedItem as BaseMstTreeViewItem;
                    if (selectedItem.BaseData.GroupId == 0)
                    {
                        ApplyEditedMasterData();
                        
                    }
                    ItemDataAssigntoPropertiesFields(selectedItem);
                    editMode = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// This method is used to assign the BaseMstTreeViewItem data to the properties
        /// </summary>
        /// <param name="item"></param>
        private void ItemDataAssigntoPropertiesFields(BaseMstTreeViewItem item)
        {
            // ParentId, RoleId and Group are not copied here. Group is filled from the parent id
            // by TreeViewLeftButtonClickProcess when the item is clicked.
            this._viewModel._baseMstData.Id = item.BaseData.Id;
            this._viewModel._baseMstData.TypeId = item.BaseData.TypeId;
            this._viewModel._baseMstData.Inactive = item.BaseData.Inactive;
            this._viewModel._baseMstData.Name = item.BaseData.Name;
            this._viewModel._baseMstData.Code = item.BaseData.Code;
            this._viewModel._baseMstData.Description = item.BaseData.Description;
            this._viewModel._baseMstData.GroupId = item.BaseData.GroupId;
        }


        /// <summary>
        /// This method is used to inactive the Master from BaseMstTreeViewItem TreeView
        /// </summary>
        private void inactiveMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only items with no shown children can be deactivated; an item with children in the
            // tree is refused. After confirmation the form is reset and the inactivation runs.
            if (masterTreeView.SelectedItem != null)
            {
                BaseMstTreeViewItem selectedItem = (BaseMstTreeViewItem)masterTreeView.SelectedItem;
                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(MessageType.Information, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        RefreshProcess();
                        InactivationProcess(selectedItem);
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

        /// <summary>
        /// This method is used to do the inactivation process
        /// </summary>
        /// <param name="selectedItem"></param>
        private void InactivationProcess(BaseMstTreeViewItem selectedItem)
        {
            long mstId = selectedItem.BaseData.Id;
            string result = mh.InactiveDataProcess(mstId);
            // An empty result means the database accepted the change. The item is then marked
            // inactive in memory, so later tree rebuilds skip it, and it is removed from the tree
            // at once.
            if (string.IsNullOrEmpty(result))
            {
                selectedItem.BaseData.Inactive = 1;
                LoginsessionUpdationInInactiveProcess(mstId, selectedItem.BaseData.Inactive);
                if (selectedItem.BaseData.GroupId == 1)
                {
                    // A deactivated group leaves GroupList, so it can no longer be chosen as a
                    // parent. It must be in GroupList, which holds active groups only.
                    _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.BaseData.Id)).ToList()[0]);
                    GroupComboBoxListRefreshProcess();
                }

                InactiveItemRemovedFromTreeView(selectedItem);
                
            }
        }

        /// <summary>
        /// This method is used to refresh the loginsession data in the session list.
        /// </summary>
        /// <param name="mstId">long</param>
        /// <param name="inactive">int</param>
        private void LoginsessionUpdationInInactiveProcess(long mstId, int inactive)
        {
            // Only the first session entry with this id is changed.
            List<CommonMstData> _loginMstDataList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList();
            if (_loginMstDataList != null && _loginMstDataList.Count > 0)
            {
                LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList()[0].Inactive = inactive;
            }
        }

        /// <summary>
        /// This method is used to do the removal of the inactive item.
        /// </summary>
        /// <param name="selectedItem"></param>
        private void InactiveItemRemovedFromTreeView(BaseMstTreeViewItem selectedItem)
        {
            // A ParentId above 0 means the item sits under a parent tree item, found through its
            // visual Parent; otherwise it is a root of masterTreeView.
            if (selectedItem.BaseData.ParentId > 0)
            {
                BaseMstTreeViewItem parentItem = (BaseMstTreeViewItem)selectedItem.Parent;
                parentItem.Items.Remove(selectedItem);
            }
            else
                masterTreeView.Items.Remove(selectedItem);
        }

        /// <summary>
        /// This method is used to implement the keydown event in the treeview to rename the Mst.
        /// </summary>
        private void masterTreeView_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // F2 renames the selected item, the same as the context menu entry.
            if (e.Key == Key.F2)
            {
                RenameProcess();
            }
        }

        /// <summary>
        /// This method is used to Renaming the Selected Mst (TreeView ContextMenu)
        /// </summary>
        private void renameMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            RenameProcess();
        }

        /// <summary>
        /// This method is used to Rename the Selected Item in the BaseMstTreeViewItem Treeview.
        /// </summary>
        private void RenameProcess()
        {
            // The rename dialog shows the current name, and a new name that passes the duplicate
            // check is saved. If the dialog reports OK without a rename, it opens again through a
            // recursive call. The selection is cleared at the end.
            if (masterTreeView.SelectedItem != null)
            {
                // RefreshProcess clears the form but not the tree selection, which is read right
                // after.
                RefreshProcess();
                BaseMstTreeViewItem renamebleItem = (BaseMstTreeViewItem)masterTreeView.SelectedItem;
                RenameMastersWindow rwin = new RenameMastersWindow();
                long Id = renamebleItem.BaseData.Id;
                string renamebleMastrName = ((BaseMstTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                rwin.txtCurrentName.Text = renamebleMastrName.Trim();
                rwin.cwin.ShowDialog();
                if (rwin.renameClicked)
                {
                    if (!mh.DuplicateMasterExists(rwin.NewName, renamebleItem.BaseData.TypeId, true, renamebleItem.BaseData.Id))
                    {
                        RenameDataProcessForRenamedItem(renamebleItem, rwin.NewName.Trim());
                    }
                }
                else
                {
                    if (rwin.cwin.OKClicked)
                    {
                        RenameProcess();
                    }
                }
                renamebleItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select the Master");
            }
        }

        /// <summary>
        /// This method is used to refresh the rename data in the treeview and session list.
        /// </summary>
        /// <param name="renamebleItem">BaseMstTreeViewItem</param>
        /// <param name="newName">string</param>
        private void RenameDataProcessForRenamedItem(BaseMstTreeViewItem renamebleItem, string newName)
        {
            // An empty result means success. The new name is then applied to the header, the data
            // and the session list, and for groups also to GroupList and the combo box.
            string result = mh.RenameDataProcess(newName, renamebleItem.BaseData);
            if (string.IsNullOrEmpty(result))
            {
                renamebleItem.Header = newName;
                renamebleItem.BaseData.Name = newName;
                LoginsessionUpdationInRenameProcess(renamebleItem.BaseData.Id, newName);
                if (renamebleItem.BaseData.GroupId == 1)
                {
                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.BaseData.Id)).ToList()[0].Name = newName;
                    GroupComboBoxListRefreshProcess();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Already Master exists  with this Name");
            }
        }

        /// <summary>
        /// This method is used to refresh the loginsession data in the session list.
        /// </summary>
        /// <param name="mstId">long</param>
        /// <param name="newName">string</param>
        private void LoginsessionUpdationInRenameProcess(long mstId, string newName)
        {
            List<CommonMstData> _loginMstDataList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList();
            if (_loginMstDataList != null && _loginMstDataList.Count > 0)
            {
                LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList()[0].Name = newName;
            }
        }

        #endregion // Create New Master-Group and Edition

        #region Inactive Masters

        /// <summary>
        /// This method is used to show All the Inactive Masters .the Masters are refreshed and the inactive masters are displayed based on the mstType:
        /// </summary>
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        /// <summary>
        /// This method is used to do the show inactive Mst Process
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            // The inactive records of this type come back from the database as XML and are shown
            // in a dialog. A selection to reactivate goes to MasterActivationProcess, while OK
            // without that action reopens the dialog recursively.
            RefreshProcess();
            string result = mh.ShowInactiveDataProcess(MasterTypeId);
            if (!string.IsNullOrEmpty(result))
            {
                XElement xEle = XElement.Parse(result);
                ShowInactiveMastersWindow iwin = new ShowInactiveMastersWindow(xEle, MasterTypeId);
                iwin.cwin.ShowDialog();
                if (iwin.inactiveClicked)
                {
                    List<BaseMstTreeViewItem> activatableTreeViewItemList = iwin.BaseMstTreeViewItemList;
                    if (activatableTreeViewItemList != null && activatableTreeViewItemList.Count > 0)
                        MasterActivationProcess(activatableTreeViewItemList);
                }
                else
                {
                    if (iwin.cwin.OKClicked)
                    {
                        ShowInactiveMasters();
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "There is no Inactive Masters");
            }
        }

        /// <summary>
        /// This method is used to do the Master Activation Process.
        /// </summary>
        /// <param name="activatableTreeViewItemList">List<BaseMstTreeViewItem></param>
        private void MasterActivationProcess(List<BaseMstTreeViewItem> activatableTreeViewItemList)
        {
            // On an empty result, every reactivated record is marked active in the session list
            // and in mstTreeViewItemList, where each must be present. The tree, GroupList and the
            // group combo box are then rebuilt, so reactivated groups reappear as parent choices.
            string result = mh.ActiveDataProcessForBaseMstTreeViewItems(activatableTreeViewItemList);
            if (string.IsNullOrEmpty(result))
            {
                foreach (BaseMstTreeViewItem item in activatableTreeViewItemList)
                {
                    LoginsessionUpdationInRenameProcess(item.BaseData.Id);
                    mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].BaseData.Inactive = 0;
                }
                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
                _viewModel.GroupList = GetGroupList();
                GroupComboBoxListRefreshProcess();
                ApplyingScreenConfiguration(masterTypeId);
            }
        }

        /// <summary>
        /// This method is used to refresh the loginsession data in the session list.
        /// </summary>
        /// <param name="mstId">long</param>
        private void LoginsessionUpdationInRenameProcess(long mstId)
        {
            // This one-argument overload sets Inactive to 0 on the first matching session entry.
            List<CommonMstData> _loginMstDataList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList();
            if (_loginMstDataList != null && _loginMstDataList.Count > 0)
            {
                LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList()[0].Inactive = 0;
            }
        }

        #endregion

        #region Move Mechanism
        private void moveMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        /// <summary>
        /// This method is used to do the Move Master Process
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();


                // An entry with Id 0. Choosing it moves the selected item to the root, because
                // SelectedItemAddedtoNewParentItem treats Id 0 as no parent.
                BaseMstTreeViewItem addAsDirectParentItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                List<BaseMstTreeViewItem> mstTreeItemList = new List<BaseMstTreeViewItem>();
                BaseMstTreeViewItem selectItem = (BaseMstTreeViewItem)masterTreeView.SelectedItem;
                long mstId = selectItem.BaseData.Id;
                string oldParentName = string.Empty;
                // Candidates are groups only, collected from each root group and its nested
                // groups. A group's descendants are listed before the group itself.
                foreach (BaseMstTreeViewItem item in masterTreeView.Items)
                {
                    if (item.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList);
                        }
                        mstTreeItemList.Add(item);
                    }
                }

                // Example: root G1 has child G2, which has child G3, and G2 is selected. The walk
                // yields G2 then G1; G3 is skipped because its parent is the selected item. G2 has
                // a parent and is a group, so the root entry is added. Then the current parent G1
                // and G2 itself are removed, leaving only the root entry.
                if (selectItem.BaseData.ParentId > 0)
                {
                    if (selectItem.BaseData.GroupId == 1)
                    {
                        mstTreeItemList.Add(addAsDirectParentItem);
                    }
                    // The current parent's name is read from the visual parent and shown in the
                    // dialog. It stays empty for root items, which is how
                    // SelectedItemParentRemovingProcess knows the item is a root.
                    oldParentName = ((BaseMstTreeViewItem)selectItem.Parent).BaseData.Name;
                    mstTreeItemList.Remove(((BaseMstTreeViewItem)selectItem.Parent));
                }
                mstTreeItemList.Remove(selectItem);
                MoveMastersWindow moveWin = new MoveMastersWindow(mstTreeItemList);
                moveWin.txtMasterName.Text = selectItem.BaseData.Name;
                moveWin.txtCurrentParent.Text = oldParentName;
                moveWin.cwin.ShowDialog();
                if (moveWin.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentTreeItem = moveWin.NewParentBaseMstTreeItem;
                    // Both choices go through the same call; the root entry differs only in having
                    // Id 0.
                    if (newParentTreeItem.BaseData.Name == addAsDirectParentItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(mstId, oldParentName, newParentTreeItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(mstId, oldParentName, newParentTreeItem);
                    }
                }
                else
                {
                    // OK without a chosen move reopens the dialog through recursion.
                    if (moveWin.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }
                selectItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select the Master");
            }
        }

        /// <summary>
        /// This method is used to add the Selected Master Item to the Master recursive item lists
        /// </summary>
        /// <param name="item">object</param>
        /// <param name="mstTreeItemList">List<BaseMstTreeViewItem></param>
        private void AddingMstTreeItemToMstTreeItemList(BaseMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // Skips any child group whose ParentId equals the selected item's Id, together with
            // that child's subtree. Neither a direct child group nor anything below it is offered
            // as a new parent. Non-group children are never candidates.
            BaseMstTreeViewItem selectItem = (BaseMstTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (BaseMstTreeViewItem childItem in item.Items)
                {
                    if (childItem.BaseData.GroupId == 1)
                    {
                        if (childItem.BaseData.ParentId != selectItem.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(childItem, mstTreeItemList);
                            mstTreeItemList.Add(childItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to move the selected Mst to the new selected parent Mst.
        /// </summary>
        /// <param name="mstId">long</param>
        /// <param name="oldParentName">string</param>
        /// <param name="newParentTreeItem">BaseMstTreeViewItem</param>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, BaseMstTreeViewItem newParentTreeItem)
        {
            // The database is updated first. Only an empty result changes the tree: the item
            // leaves its old parent, the session entry gets the new ParentId, and the item is
            // attached to the new parent.
            string result = mh.MoveMasterDataProcess(mstId, newParentTreeItem.BaseData.Id);
            if (string.IsNullOrEmpty(result))
            {
                BaseMstTreeViewItem selectItem = (BaseMstTreeViewItem)masterTreeView.SelectedItem;
                SelectedItemParentRemovingProcess(oldParentName, selectItem);
                LoginsessionUpdationInMoveMasterProcess(mstId, newParentTreeItem.BaseData.Id);
                SelectedItemAddedtoNewParentItem(mstId, selectItem, newParentTreeItem);

            }
        }

        /// <summary>
        /// This method is used to remove the selected Master from the oldParent treeItem,
        /// </summary>
        /// <param name="oldParentName">string</param>
        /// <param name="selectedItem">BaseMstTreeViewItem</param>
        private void SelectedItemParentRemovingProcess(string oldParentName, BaseMstTreeViewItem selectedItem)
        {
            if (!string.IsNullOrEmpty(oldParentName))
            {
                BaseMstTreeViewItem oldParetnTreeItem = (BaseMstTreeViewItem)selectedItem.Parent;
                oldParetnTreeItem.Items.Remove(selectedItem);
            }
            else
                masterTreeView.Items.Remove(selectedItem);
        }

        /// <summary>
        /// This mrthod is used to updating the parentId in the loginsession list.
        /// </summary>
        /// <param name="mstId">long</param>
        /// <param name="newParentId">long</param>
        private void LoginsessionUpdationInMoveMasterProcess(long mstId, long newParentId)
        {
            List<CommonMstData> _loginMstDataList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList();
            if (_loginMstDataList != null && _loginMstDataList.Count > 0)
            {
                LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList()[0].ParentId = newParentId;
            }
        }

        /// <summary>
        /// This method is used to assign the selected to the newly selected parent item.
        /// </summary>
        /// <param name="mstId"></param>
        /// <param name="selectedItem"></param>
        /// <param name="newParentTreeItem"></param>
        private void SelectedItemAddedtoNewParentItem(long mstId, BaseMstTreeViewItem selectedItem, BaseMstTreeViewItem newParentTreeItem)
        {
            // Id 0 comes from the root entry: the item is added to masterTreeView itself and its
            // ParentId becomes 0. In either branch the record must exist in mstTreeViewItemList.
            // Its ParentId is updated so later reloads place it under the new parent.
            if (newParentTreeItem.BaseData.Id != 0)
            {
                mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(mstId)).ToList()[0].BaseData.ParentId = newParentTreeItem.BaseData.Id;
                newParentTreeItem.Items.Add(selectedItem);
            }
            else
            {
                mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(mstId)).ToList()[0].BaseData.ParentId = newParentTreeItem.BaseData.Id;
                masterTreeView.Items.Add(selectedItem);
            }
        }



        #endregion //Move Mechanism

        #region Treeview Events

        private void masterTreeView_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            TreeViewLeftButtonClickProcess();

        }

        /// <summary>
        /// A plain click only presets the combo box. The combo selection is cleared, then Group is
        /// set to the GroupList entry matching the clicked item's ParentId. Form fields are not
        /// loaded; editing needs a double-click or the Edit menu.
        /// </summary>
        private void TreeViewLeftButtonClickProcess()
        {
            if (masterTreeView.SelectedItem != null)
                {
                    BaseMstTreeViewItem selectedItem = (BaseMstTreeViewItem)masterTreeView.SelectedItem;
                    this.comboGroup.SelectedIndex = -1;
                    long parentId = selectedItem.BaseData.ParentId;
                    _viewModel._baseMstData.Group = mh.GetMstTypeDataByGivenList(parentId, _viewModel.GroupList);
                }
        }

        private void masterTreeView_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                // Groups and ordinary masters get different sets of menu items; without a
                // selection, all items are collapsed.
                this.contextMenuTreeView.Visibility = System.Windows.Visibility.Visible;
                BaseMstTreeViewItem item = (BaseMstTreeViewItem)masterTreeView.SelectedItem;

                if (item.BaseData.GroupId == 1)
                    new ContextMenuHelper().MasterContextMenuConfigurationForGroupClick(contextMenuTreeView);
                else
                    new ContextMenuHelper().MasterContextMenuConfigurationForMasterClick(contextMenuTreeView);
            }
            else
            {
                new ContextMenuHelper().SetGivenContextMenuItemVisibilityCollapse(contextMenuTreeView);
            }
        }

        #endregion

        #region Search Mechanism

        private void btnSearch_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SearchTheMaster();
        }

        /// <summary>
        /// Enter in the search box runs the same search as the button, so repeated Enter presses
        /// step through the matches.
        /// </summary>
        private void txtSearch_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }

        /// <summary>
        /// This method is used to do the search process for mst
        /// </summary>
        public void SearchTheMaster()
        {
            // Matching is a case-insensitive substring test on names across mstTreeViewItemList,
            // in list order. Repeating the same text steps to the next match and wraps around.
            // Example: with three matches for "ab", the first search selects index 0, then 1, then
            // 2. The fourth press gives 3, which is reset to 0.
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {

                List<BaseMstTreeViewItem> searchItemList = mstTreeViewItemList.Where(x => x.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                if (searchItemList.Count > 0)
                {
                    // searchText holds the trimmed text of the previous successful search; a
                    // search with no match leaves it unchanged.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        this.searchCount = this.searchCount + 1;
                    }
                    else
                    {
                        this.searchCount = 0;
                    }
                    if (searchCount >= searchItemList.Count)
                    {
                        searchCount = 0;
                    }
                    SelectTheSearchItem(searchItemList[searchCount]);
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "No matching names were found.");
                    // When nothing matches, the current selection is cleared; the same happens
                    // below for empty text.
                    if (masterTreeView.SelectedItem != null)
                    {
                        BaseMstTreeViewItem selectedItem = (BaseMstTreeViewItem)masterTreeView.SelectedItem;
                        selectedItem.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    BaseMstTreeViewItem selectedItem = (BaseMstTreeViewItem)masterTreeView.SelectedItem;
                    selectedItem.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// This method is used to Select the searched item in the tree view.
        /// </summary>
        /// <param name="searchItem">BaseMstTreeViewItem</param>
        public void SelectTheSearchItem(BaseMstTreeViewItem searchItem)
        {
            // Selecting the match and expanding its ancestors makes it visible. Focus then returns
            // to txtSearch, so Enter can step to the next match.
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            txtSearch.Focus();
        }

        /// <summary>
        /// This method is used to expand the search item parents.It is the recursive method.
        /// </summary>
        /// <param name="item">object</param>
        public void SelectedItemParent(BaseMstTreeViewItem item)
        {
            // Walks up the tree by ParentId. Example: C sits under B, which sits under A, a root.
            // B is expanded, then the call for B expands A and stops, because A's parent is not in
            // the list. A parent is expanded only when it has shown children.
            List<BaseMstTreeViewItem> parentList = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                List<BaseMstTreeViewItem> parentsParentList = mstTreeViewItemList.Where(x => x.BaseData.Id.Equals(parentList[0].BaseData.ParentId)).ToList();
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                if (parentsParentList.Count > 0)
                {
                    SelectedItemParent(parentList[0]);
                }
            }
        }

        #endregion //Search Mechanism
        #endregion
    }
}
