/*
 * Manages the masters of one master type on a WPF screen: a tree of masters and groups, a form for
 * name, code, description and group, and a grid of document types attached to each master. On
 * construction it loads every master of the type from the database into a flat list of tree nodes.
 * It builds the tree from that list by ParentId and takes the group combo's choices from the
 * active groups in it. Save, update, rename, move, inactivate and reactivate each send an XML
 * request through DataConnHelper. On the expected reply they patch both the flat list and the
 * visible tree in place rather than reloading. The form and the grid share one view model, and the
 * editMode flag decides whether a save inserts or updates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

// =============================================================
//================== Framework Namespaces =====================
// =============================================================

using TalleTor.Helpers;
using TalleTor.Rules;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Masters;
using TalleTor;
using RalbeFen.Helpers;
using TalleTor.Constants;
using FensaLia;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

// =============================================================
//================== Framework Namespaces =====================
// =============================================================

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AdmissionType.xaml
    /// </summary>
    public partial class AdmissionType : UserControl, IMaster
    {
        #region ---------------------- Private variables ------------------------------

        /// <summary>
        /// Master type this screen works on. It is read through MasterTypeId and sent as TypeId in
        /// every load and save request, so it must be set before the view model and data lists are
        /// built.
        /// </summary>
        int _masterTypeId;
        /// <summary>
        /// The one view model behind the form and the grid. Its _admissionTypesData holds the
        /// record being created or edited, and its GroupList and DocumentTypeList feed the two
        /// combos.
        /// </summary>
        AdmissionTypeViewModel _viewModel;

        /// <summary>
        /// Flat list of every loaded master, inactive ones included, each already a tree node. The
        /// tree shows these same objects, so changing a field here changes the node. It is the
        /// source for rebuilding the tree, building the group list, searching and finding parents
        /// by Id.
        /// </summary>
        List<EducationManagementTreeViewItem> admissionTypeMstTreeViewItemList;
        
        private TrailVersionHelper tvh;
        private ListHelper lh;
        private MSGHelper msh;
        ConfigurationHelper ch;
        MstConfigHelper mch;
        DataConnHelper dch;

        /// <summary>
        /// False means Save inserts a new master; true means Save updates the record copied into
        /// the view model by EditMasterProcess. Every clear, refresh and save path sets it back to
        /// false.
        /// </summary>
        bool editMode = false;
        /// <summary>
        /// Last search text and the index into its matches. Both are kept between calls so that
        /// repeated searches with the same text step through the matches.
        /// </summary>
        string searchText = string.Empty;
        int searchCount = 0;
        /// <summary>
        /// Filled by reference from the screen configuration's Body section and later passed to the
        /// body validation, so it must exist before ApplyingScreenConfiguration runs.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;

        #endregion ------------------------ Private variables ------------------------------

        /// <summary>
        /// AdmissionType
        /// </summary>
        public AdmissionType()
        {
            InitializeComponent();
            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            lh = new ListHelper();
            mch = new MstConfigHelper();
            dch = new DataConnHelper();

            msh = new MSGHelper();
            // The type is fixed here before anything reads MasterTypeId, because the TypeId below
            // and the load request both depend on it.
            _masterTypeId = Convert.ToInt32(LandevelEnums.MstTypeId.AdmissionType);

            _viewModel = new AdmissionTypeViewModel();
            _viewModel._admissionTypesData.BaseData.TypeId = MasterTypeId;

            admissionTypeMstTreeViewItemList = new List<EducationManagementTreeViewItem>();

            // Document types load before the master list because GetDocumentTypeDataList resolves
            // each stored DocumentTypeId against this list while the masters are parsed.
            _viewModel.DocumentTypeList = ch.GetMastersListUsingMasterTypeId(LandevelEnums.MstTypeId.DocumentType);
            dgtcComboDocumentType.ItemsSource = _viewModel.DocumentTypeList;

            // The group list is built after this because GetGroupList filters the flat list; in
            // the other order the group combo would come out empty.
            admissionTypeMstTreeViewItemList = GetAdmissionTypeMstTreeViewItemList();

            _viewModel.GroupList = GetGroupList();
            comboGroup.ItemsSource = _viewModel.GroupList;

            // Binding comes after the lists are loaded so the form and grid point at the view
            // model's current data. ApplyCreateNewMasterData then puts the form into create mode
            // with GroupId 0.
            AssigningPropertiesDataContext();

            ApplyCreateNewMasterData();

            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, admissionTypeMstTreeViewItemList);

            // LoadingRow numbers the rows. RowEditEnding appends a blank row once the last row
            // holds a valid, unique document type.
            dgDocumentType.LoadingRow += dgDocumentType_LoadingRow;
            dgDocumentType.RowEditEnding += dgDocumentType_RowEditEnding;

            userRequiredBodyDict = new Dictionary<string, string>();

            // Screen configuration is applied last because it writes into the bound data, the
            // master panel and the grid set up above, and it fills userRequiredBodyDict.
            ApplyingScreenConfiguration(_masterTypeId);

            this.Loaded += AdmissionType_Loaded;
        }

        /// <summary>
        /// Focus is set on Loaded because an element cannot take keyboard focus before it is part
        /// of the visual tree.
        /// </summary>
        private void AdmissionType_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }

        /// <summary>
        /// AdmissionType
        /// </summary>
        public AdmissionType(int mstTypeId)
        {
            // Same set-up as the parameterless constructor, except that the master type comes from
            // the caller and the student document type takes its grid choices from a different
            // master type.
            InitializeComponent();
            tvh = new TrailVersionHelper();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            mch = new MstConfigHelper();
            dch = new DataConnHelper();

            msh = new MSGHelper();
            _masterTypeId = mstTypeId;

            _viewModel = new AdmissionTypeViewModel();
            _viewModel._admissionTypesData.BaseData.TypeId = MasterTypeId;

            admissionTypeMstTreeViewItemList = new List<EducationManagementTreeViewItem>();

            // Example: when mstTypeId equals StudentDocumentType, the grid combo lists
            // StudentDocumentCategory masters; any other type lists DocumentType masters.
            if (_masterTypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.StudentDocumentType)))
            {
                _viewModel.DocumentTypeList = ch.GetMastersListUsingMasterTypeId(LandevelEnums.MstTypeId.StudentDocumentCategory);
            }
            else
            {
                _viewModel.DocumentTypeList = ch.GetMastersListUsingMasterTypeId(LandevelEnums.MstTypeId.DocumentType);
            }
            dgtcComboDocumentType.ItemsSource = _viewModel.DocumentTypeList;

            admissionTypeMstTreeViewItemList = GetAdmissionTypeMstTreeViewItemList();

            _viewModel.GroupList = GetGroupList();
            comboGroup.ItemsSource = _viewModel.GroupList;

            AssigningPropertiesDataContext();

            ApplyCreateNewMasterData();

            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, admissionTypeMstTreeViewItemList);

            dgDocumentType.LoadingRow += dgDocumentType_LoadingRow;
            dgDocumentType.RowEditEnding += dgDocumentType_RowEditEnding;

            MasterTypeId = mstTypeId;

            userRequiredBodyDict = new Dictionary<string, string>();

            ApplyingScreenConfiguration(_masterTypeId);

            this.Loaded += AdmissionType_Loaded;
        }

        /// <summary>
        /// AdmissionType
        /// </summary>
        public AdmissionType(bool forConfiguration, int mstTypeId)
        {
            // Builds only the visual tree and sets MasterTypeId; no helpers, view model or data
            // are created on this path. The header panel and the body grid are exposed through Tag
            // as a two-item list, header panels first and grids second.
            InitializeComponent();
            MasterTypeId = mstTypeId;
            List<object> TagObjList = new List<object>();

            List<WrapPanel> mstHeaderfieldsWrapPanelList = new List<WrapPanel>();
            mstHeaderfieldsWrapPanelList.Add(wpMaster);

            List<DataGrid> mstBodyfieldsgridPanelList = new List<DataGrid>();
            mstBodyfieldsgridPanelList.Add(dgDocumentType);

            TagObjList.Add(mstHeaderfieldsWrapPanelList);
            TagObjList.Add(mstBodyfieldsgridPanelList);

            this.Tag = TagObjList;
        }

        /// <summary>
        /// ApplyingScreenConfiguration
        /// </summary>
        /// <param name="masterTypeId"></param>
        void ApplyingScreenConfiguration(int masterTypeId)
        {
            // Fetches the layout for this type and the logged-in user's role. A null or childless
            // result leaves the screen as designed. The child elements of each Header go to the
            // master panel as a field list. Each Body element goes to the grid configuration,
            // which records the required body columns in userRequiredBodyDict.
            XElement screenXEle = mch.GetScreenConfigurationData(masterTypeId, LoginUserSession._userRoleId);
            if (screenXEle != null && screenXEle.HasElements)
            {
                foreach (var item in screenXEle.Elements())
                {
                    if (item.Name.ToString() == "Header")
                    {
                        List<XElement> fieldsXEleList = item.Elements().ToList();
                        mch.GetMasterConfiguration(fieldsXEleList, _viewModel._admissionTypesData, wpMaster);
                    }
                    else if (item.Name.ToString() == "Body")
                    {
                        mch.ApplyingMasterBodyConfiguration(dgDocumentType, null, wpCustomRunBinding, item, ref userRequiredBodyDict);
                    }
                }
            }
        }

        #region --------------------------- Getting Lists -------------------------------

        /// <summary>
        /// GetGroupList
        /// </summary>
        /// <returns></returns>
        List<MstType> GetGroupList()
        {
            List<MstType> list = new List<MstType>();


            // Groups are items with GroupId 1, and ordinary masters have GroupId 0. Only active
            // groups (Inactive 0) become combo entries, each reduced to Id and Name. An empty flat
            // list gives an empty group list.
            List<EducationManagementTreeViewItem> groupItemList = admissionTypeMstTreeViewItemList
                .Where(x => x._admissionTypesMstData.BaseData.GroupId == 1 && x._admissionTypesMstData.BaseData.Inactive == 0).ToList();

            foreach (var item in groupItemList)
            {
                MstType mstType = new MstType();
                mstType.Id = item._admissionTypesMstData.BaseData.Id;
                mstType.Name = item._admissionTypesMstData.BaseData.Name;

                list.Add(mstType);
            }

            return list;
        }

        /// <summary>
        /// GetAdmissionTypeMstTreeViewItemList
        /// </summary>
        /// <returns></returns>
        List<EducationManagementTreeViewItem> GetAdmissionTypeMstTreeViewItemList()
        {
            List<EducationManagementTreeViewItem> itemList = new List<EducationManagementTreeViewItem>();
            try
            {
                // The request body is an Mst element wrapping one MstData element with attributes.
                // Every database call in this class uses that shape.
                XElement xEle = new XElement("Mst",
                                new XElement("MstData",
                                    new XAttribute("TypeId", MasterTypeId)));

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.UspEducationMstInformation.ToString(), xEle,
                    LandevelEnums.TransType.accAdmissionTypeDetails.ToString());

                // A null or empty result means there are no masters. Otherwise each child of the
                // reply's root element is one master.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement mstsXEle = XElement.Parse(result);

                    foreach (var mstXEle in mstsXEle.Elements())
                    {
                        EducationManagementTreeViewItem admissionTypesTreeItem = GetAdmissionTypeMstTreeViewItem(mstXEle, MasterTypeId);

                        itemList.Add(admissionTypesTreeItem);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any parse or conversion failure shows the error and returns the items gathered
                // before it, so the screen still opens with a partial tree.
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
            return itemList;
        }

        /// <summary>
        /// GetAdmissionTypeMstTreeViewItem
        /// </summary>
        /// <param name="mstXEle"></param>
        /// <param name="mstTypeId"></param>
        /// <returns></returns>
        public EducationManagementTreeViewItem GetAdmissionTypeMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            // MstId, Name, ParentId, Code, Description, Inactive and GroupId must all be present,
            // and the numeric ones must convert; a missing attribute throws. RoleId is optional
            // and stays at its default when absent. The name also becomes the node header.
            EducationManagementTreeViewItem item = new EducationManagementTreeViewItem();
            item._admissionTypesMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            item._admissionTypesMstData.BaseData.Name = mstXEle.Attribute("Name").Value;
            item.Header = mstXEle.Attribute("Name").Value;
            item._admissionTypesMstData.BaseData.TypeId = mstTypeId;
            item._admissionTypesMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            item._admissionTypesMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            item._admissionTypesMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            item._admissionTypesMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            item._admissionTypesMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            if (mstXEle.Attribute("RoleId") != null)
                item._admissionTypesMstData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);

            // Only a child named DocumentType is read. If several occur, the last one's rows
            // replace the earlier ones.
            foreach (XElement item1 in mstXEle.Elements())
            {
                if (item1.Name.ToString() == "DocumentType")
                {
                    item._admissionTypesMstData.DocumentTypeDataSource = GetDocumentTypeDataList(item1);
                }
            }

            return item;
        }

        /// <summary>
        /// GetDocumentTypeDataList
        /// </summary>
        /// <param name="dataXEle"></param>
        /// <returns></returns>
        public ObservableCollection<AdmissionTypeDocumentTypeData> GetDocumentTypeDataList(XElement dataXEle)
        {
            ObservableCollection<AdmissionTypeDocumentTypeData> list = new ObservableCollection<AdmissionTypeDocumentTypeData>();
            // Each child row carries DocumentTypeId and Details. The Id is looked up in the
            // already loaded DocumentTypeList so the grid combo gets the matching list object.
            foreach (XElement item in dataXEle.Elements())
            {
                AdmissionTypeDocumentTypeData documentTypeData = new AdmissionTypeDocumentTypeData();

                documentTypeData.DocumentType = lh.GetCommonMstDataByGivenList(item.Attribute("DocumentTypeId").Value, _viewModel.DocumentTypeList);
                documentTypeData.Details = item.Attribute("Details").Value;
                list.Add(documentTypeData);
            }
            return list;
        }

        #endregion -------------------------- Getting Lists -------------------------------

        /// <summary>
        /// AssigningPropertiesDataContext
        /// </summary>
        public void AssigningPropertiesDataContext()
        {
            // The header panel and the grid share the one _admissionTypesData object. Anything
            // that replaces that object or its DocumentTypeDataSource needs these bindings set
            // again.
            wpMaster.DataContext = _viewModel._admissionTypesData;

            dgDocumentType.ItemsSource = _viewModel._admissionTypesData.DocumentTypeDataSource;
        }

        #region ------------------------ Adding Master TreeView Mechanism ---------------------------------

        /// <summary>
        /// LoadingMstTreeViewByMstTreeViewItemListMechanism
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="mstTreeViewList"></param>
        void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, 
            List<EducationManagementTreeViewItem> mstTreeViewList)
        {
            // A null or empty list leaves the tree as it was, without clearing it.
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewList);
            }

        }

        /// <summary>
        /// AddingMstTreeViewItemsToTreeView
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="mstTreeViewList"></param>
        void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<EducationManagementTreeViewItem> mstTreeViewList)
        {
            try
            {
                // Each rebuild clears the root first, and each parent's children are cleared
                // before re-adding. This is needed because a TreeViewItem can belong to only one
                // Items collection and the same node objects are reused.
                treeView.Items.Clear();
                // Roots are items whose ParentId is 0. An inactive root is skipped with its whole
                // subtree, since children are only reached through an active parent.
                List<EducationManagementTreeViewItem> parentItemList = mstTreeViewList.Where(x => x._admissionTypesMstData.BaseData.ParentId.Equals(0L)).ToList();
                foreach (EducationManagementTreeViewItem parentItem in parentItemList)
                {
                    if (parentItem._admissionTypesMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);

                        List<EducationManagementTreeViewItem> childList = mstTreeViewList.Where(x => x._admissionTypesMstData.BaseData.ParentId.Equals(parentItem._admissionTypesMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }

                        // Groups (GroupId 1) are shown bold and ordinary masters in normal weight.
                        // The same rule applies wherever a node is added.
                        if (parentItem._admissionTypesMstData.BaseData.GroupId == 0)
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
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// AddingChildItemsToParentTreeViewItem
        /// </summary>
        /// <param name="parentItem"></param>
        /// <param name="childList"></param>
        void AddingChildItemsToParentTreeViewItem(EducationManagementTreeViewItem parentItem, List<EducationManagementTreeViewItem> childList, List<EducationManagementTreeViewItem> list)
        {
            try
            {
                // Recurses down the ParentId chain: for each active child it finds that child's
                // own children in the full list. Example: A (Id 3) holds B (Id 8, ParentId 3),
                // which holds C (ParentId 8). The call for A adds B, then calls itself for B,
                // which adds C.
                parentItem.Items.Clear();

                foreach (EducationManagementTreeViewItem item in childList)
                {
                    if (item._admissionTypesMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);

                        List<EducationManagementTreeViewItem> newChildList = list.Where(x => x._admissionTypesMstData.BaseData.ParentId.Equals(item._admissionTypesMstData.BaseData.Id)).ToList();
                        if (newChildList != null && newChildList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, newChildList, list);
                        }

                        if (item._admissionTypesMstData.BaseData.GroupId == 0)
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
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        #endregion ----------------------- Adding Master TreeView Mechanism --------------------------------

        #region ---------------------- Valid Transaction --------------------------

        /// <summary>
        /// EnteredDataIsValid
        /// </summary>
        /// <returns></returns>
        private bool EnteredDataIsValid()
        {
            try
            {
                // Returns true only when the trimmed name is non-empty, the record is not a
                // duplicate and, for an ordinary master (GroupId 0), a group is selected. A group
                // (GroupId 1) needs no group. Any other GroupId, and every failure, returns false.
                // The warnings and focus moves happen here, not in the callers.
                if (!string.IsNullOrEmpty(_viewModel._admissionTypesData.BaseData.Name.Trim()))
                {
                    if (_viewModel._admissionTypesData.BaseData.GroupId == 0)
                    {
                        // An ordinary master must sit under a group, so a group Id of 0 or below
                        // is rejected and focus moves to the combo.
                        if (_viewModel._admissionTypesData.GroupData.Id > 0)
                        {
                            if (MasterExists())
                            {
                                txtName.Focus();
                                return false;
                            }

                            return true;
                        }
                        else
                        {
                            msh.MessageBox(LandevelEnums.MessageType.Warning, "Select Group");
                            comboGroup.Focus();
                        }
                    }
                    else if (_viewModel._admissionTypesData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())
                        {
                            txtName.Focus();
                            return false;
                        }

                        return true;
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Name Should not be Empty.");
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                // A null name, or any other error raised while checking, is shown as an error and
                // treated as invalid.
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// ValidTransaction
        /// </summary>
        /// <returns></returns>
        public bool ValidTransaction()
        {
            // The checks run in order and stop at the first failure: entered data, then
            // user-required header fields in the master panel, then user-required body columns.
            // Only the body step shows its message here; the earlier steps report their own.
            if (EnteredDataIsValid())
            {
                if (mch.DoUserRequiredHeaderValidation(wpMaster))
                {
                    if (UserRequiredBodyValidation(_viewModel._admissionTypesData.DocumentTypeDataSource))
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Warning, "Please enter the required fields in Body.");
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// UserRequiredBodyValidation
        /// </summary>
        /// <param name="dataSource"></param>
        /// <returns></returns>
        private bool UserRequiredBodyValidation(ObservableCollection<AdmissionTypeDocumentTypeData> dataSource)
        {
            // Checks the grid rows against the required columns collected from the Body section of
            // the screen configuration.
            if (mch.DoUserRequiredBodyValidationMst(dataSource, userRequiredBodyDict))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// MasterExists
        /// </summary>
        /// <returns></returns>
        private bool MasterExists()
        {
            // Passes the current name, type, edit flag and Id to the shared duplicate check. A
            // true result makes the caller refocus the name box and reject the input.
            return new MstHelper().DuplicateMasterExists(_viewModel._admissionTypesData.BaseData.Name, Convert.ToInt32(_viewModel._admissionTypesData.BaseData.TypeId), editMode, _viewModel._admissionTypesData.BaseData.Id);
        }

        #endregion ------------------------- Valid Transaction --------------------------

        #region ------------------------- Save and Update Processes ------------------------

        /// <summary>
        /// SaveMaster
        /// </summary>
        /// <returns></returns>
        public int SaveMaster()
        {
            return (SaveMechanism());
        }

        /// <summary>
        /// SaveMechanism
        /// </summary>
        /// <returns></returns>
        public virtual int SaveMechanism()
        {
            // Nothing is saved when validation fails. editMode is cleared before the update runs,
            // so the form returns to create mode whether or not the update succeeds.
            if (ValidTransaction())
            {
                if (!editMode)
                {
                    SaveProcessForTheNewlyCreatedMst();
                }
                else
                {
                    editMode = false;
                    UpdateProcessForTheEditedMst();
                }
            }
            return 1;
        }

        /// <summary>
        /// SaveProcessForTheNewlyCreatedMst
        /// </summary>
        protected virtual void SaveProcessForTheNewlyCreatedMst()
        {
            // A selected group becomes the parent. With no group, the new master is a root with
            // ParentId 0.
            long groupId = 0;
            if (_viewModel._admissionTypesData.GroupData.Id > 0)
            {
                groupId = _viewModel._admissionTypesData.GroupData.Id;
            }

            // A new Id is taken from the configuration helper before the record is serialised, so
            // the request already carries it.
            _viewModel._admissionTypesData.BaseData.Id = ch.GetMasterId();
            _viewModel._admissionTypesData.BaseData.TypeId = MasterTypeId;
            _viewModel._admissionTypesData.BaseData.ParentId = groupId;

            XElement xEle = _viewModel.AdmissionTypeMstXElementData();

            string result = dch.GetResultFromDataBase(LandevelEnums.SPName.UspEducationMstInformation.ToString(),
              xEle, LandevelEnums.TransType.accAdmissionTypeSave.ToString());

            long msgMstId;
            // The save result is read as a number. Above 0 is the new master's Id, and the tree is
            // updated. Exactly 0 means the save was refused, and a duplicate lookup follows.
            // Anything non-numeric or negative is reported as invalid input.
            bool isSuccess = long.TryParse(result, out msgMstId);
            if (isSuccess && msgMstId > 0)
            {
                EducationManagementTreeViewItem treeItem = new EducationManagementTreeViewItem();
                treeItem._admissionTypesMstData.BaseData.Id = msgMstId;
                treeItem._admissionTypesMstData.BaseData.Name = _viewModel._admissionTypesData.BaseData.Name.Trim();
                treeItem.Header = _viewModel._admissionTypesData.BaseData.Name.Trim();
                treeItem._admissionTypesMstData.BaseData.TypeId = _viewModel._admissionTypesData.BaseData.TypeId;
                treeItem._admissionTypesMstData.BaseData.ParentId = _viewModel._admissionTypesData.BaseData.ParentId;
                treeItem._admissionTypesMstData.BaseData.Code = _viewModel._admissionTypesData.BaseData.Code.Trim();
                treeItem._admissionTypesMstData.BaseData.Description = _viewModel._admissionTypesData.BaseData.Description.Trim();
                treeItem._admissionTypesMstData.BaseData.GroupId = _viewModel._admissionTypesData.BaseData.GroupId;
                treeItem._admissionTypesMstData.BaseData.RoleId = _viewModel._admissionTypesData.BaseData.RoleId;

                // The grid always ends in a blank row for typing, so every row but the last is
                // copied. Example: three grid rows with the first two filled give counts 1 and 2,
                // both below 3, so two rows are copied and the third is skipped.
                int count = 0;
                foreach (AdmissionTypeDocumentTypeData documentTypeData in _viewModel._admissionTypesData.DocumentTypeDataSource)
                {
                    count++;
                    if (count < _viewModel._admissionTypesData.DocumentTypeDataSource.Count)
                    {
                        treeItem._admissionTypesMstData.DocumentTypeDataSource.Add(documentTypeData);
                    }
                }

                // The new node joins the flat list first so that later lookups, searches and
                // rebuilds see it.
                admissionTypeMstTreeViewItemList.Add(treeItem);

                if (_viewModel._admissionTypesData.GroupData.Id > 0)
                {
                    // With a group selected, the new node goes under that group's node, which is
                    // found in the flat list by Id.
                    EducationManagementTreeViewItem mstItem = admissionTypeMstTreeViewItemList
                    .Where(x => x._admissionTypesMstData.BaseData.Id.Equals(_viewModel._admissionTypesData.GroupData.Id)).ToList()[0];

                    mstItem.Items.Add(treeItem);

                    // A master saved as a group also becomes a group choice. The combo source is
                    // set to null and back because a plain list raises no change notice, and
                    // reassigning the same instance would not refresh the items.
                    if (treeItem._admissionTypesMstData.BaseData.GroupId == 1)
                    {
                        treeItem.FontWeight = FontWeights.Bold;

                        MstType mstTypeData = new MstType();
                        mstTypeData.Id = msgMstId;
                        mstTypeData.Name = treeItem._admissionTypesMstData.BaseData.Name;
                        _viewModel.GroupList.Add(mstTypeData);

                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                    {
                        treeItem.FontWeight = FontWeights.Normal;
                    }


                }
                else
                {
                    treeItem.FontWeight = FontWeights.Normal;
                    masterTreeView.Items.Add(treeItem);
                }

                msh.MessageBox(LandevelEnums.MessageType.Warning, "Master Created Successfully.");
                treeItem.IsSelected = false;

                // After a successful save the form is cleared for the next entry and returns to
                // create mode.
                ClearAllControls();
            }
            else if (isSuccess && msgMstId == 0)
            {
                // The duplicate lookup reuses the same request and reads MstId from each returned
                // element, keeping the last one. Only a positive Id produces the message.
                string sResult = dch.GetResultFromDataBase(LandevelEnums.SPName.UspMstInformation.ToString(), xEle,
                    LandevelEnums.TransType.accMstDetailsForDuplication.ToString());
                if (!string.IsNullOrEmpty(sResult))
                {
                    XElement sMstXele = XElement.Parse(sResult);

                    foreach (XElement sMstXEle in sMstXele.Elements())
                    {
                        msgMstId = Convert.ToInt32(sMstXEle.Attribute("MstId").Value);
                    }
                    if (msgMstId > 0)
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Information, "Master Already Exists.");
                    }
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Enter Data Is Invalid.");
                txtName.Focus();
            }
        }

        /// <summary>
        /// UpdateProcessForTheEditedMst
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                // Finds the node being edited in the flat list by the view model's Id.
                EducationManagementTreeViewItem treeItem = admissionTypeMstTreeViewItemList
                    .Where(x => x._admissionTypesMstData.BaseData.Id.Equals(_viewModel._admissionTypesData.BaseData.Id))
                    .ToList()[0];

                // A group keeps its current parent. An ordinary master takes the selected group as
                // its parent, which may differ from its old one.
                if (treeItem._admissionTypesMstData.BaseData.GroupId == 1)
                {
                    _viewModel._admissionTypesData.BaseData.ParentId = treeItem._admissionTypesMstData.BaseData.ParentId;
                }
                else
                {
                    _viewModel._admissionTypesData.BaseData.ParentId = _viewModel._admissionTypesData.GroupData.Id;
                }

                XElement xEle = _viewModel.AdmissionTypeMstXElementData();

                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.UspEducationMstInformation.ToString(),
                    xEle, LandevelEnums.TransType.accAdmissionTypeUpdate.ToString());

                // Unlike a save, an update succeeds only on an empty result. Any returned text
                // leaves the node as it was and refocuses the name box.
                if (string.IsNullOrEmpty(result))
                {
                    treeItem.Header = _viewModel._admissionTypesData.BaseData.Name.Trim();
                    treeItem._admissionTypesMstData.BaseData.Name = _viewModel._admissionTypesData.BaseData.Name.Trim();
                    treeItem._admissionTypesMstData.BaseData.Code = _viewModel._admissionTypesData.BaseData.Code.Trim();
                    treeItem._admissionTypesMstData.BaseData.Description = _viewModel._admissionTypesData.BaseData.Description.Trim();
                    treeItem._admissionTypesMstData.BaseData.GroupId = _viewModel._admissionTypesData.BaseData.GroupId;
                    treeItem._admissionTypesMstData.BaseData.RoleId = _viewModel._admissionTypesData.BaseData.RoleId;

                    treeItem._admissionTypesMstData.DocumentTypeDataSource.Clear();
                    // When the parent changed, the node leaves its old place (its parent node, or
                    // the root when no parent is found) and joins the new parent, or the root when
                    // the group Id is 0. The node's stored ParentId is only overwritten further
                    // down, so the old value is still in place for this comparison.
                    if (treeItem._admissionTypesMstData.BaseData.ParentId != _viewModel._admissionTypesData.BaseData.ParentId)
                    {
                        List<EducationManagementTreeViewItem> parentList = admissionTypeMstTreeViewItemList
                           .Where(x => x._admissionTypesMstData.BaseData.Id.Equals(treeItem.admissionTypesMstData.BaseData.ParentId)).ToList();

                        if (parentList.Count > 0)
                        {
                            parentList[0].Items.Remove(treeItem);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(treeItem);
                        }

                        List<EducationManagementTreeViewItem> newParentList = admissionTypeMstTreeViewItemList
                       .Where(x => x.admissionTypesMstData.BaseData.Id.Equals(_viewModel._admissionTypesData.BaseData.ParentId)).ToList();
                        if (newParentList.Count > 0)
                        {
                            newParentList[0].Items.Add(treeItem);
                        }
                        else if (_viewModel._admissionTypesData.BaseData.Group.Id == 0)
                        {
                            masterTreeView.Items.Add(treeItem);
                        }
                    }

                    if (treeItem._admissionTypesMstData.BaseData.GroupId != 1)
                    {
                        treeItem.admissionTypesMstData.BaseData.ParentId = _viewModel._admissionTypesData.GroupData.Id;
                    }

                    // Same trailing-row rule as a save: the last grid row is left out. Example:
                    // two rows give one copied row.
                    if (_viewModel._admissionTypesData.DocumentTypeDataSource.Count > 0)
                    {
                        int count = 0;
                        foreach (AdmissionTypeDocumentTypeData documentTypeData in _viewModel._admissionTypesData.DocumentTypeDataSource)
                        {
                            count++;
                            if (count < _viewModel._admissionTypesData.DocumentTypeDataSource.Count)
                            {
                                treeItem._admissionTypesMstData.DocumentTypeDataSource.Add(documentTypeData);
                            }
                        }
                    }

                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Master Updated Successfully.");
                    editMode = false;

                    treeItem.IsSelected = false;

                    ClearAllControls();
                }
                else
                {
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        #endregion ----------------------- Save and Update Processes ------------------------

        /// <summary>
        /// dgDocumentType_RowEditEnding
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgDocumentType_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // The cast yields the grid that raised the event, and the processing method uses it to
            // place focus in the new row.
            dgDocumentTypeRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// dgDocumentTypeRowEditEndingProcess
        /// </summary>
        /// <param name="dg"></param>
        /// <param name="e"></param>
        private void dgDocumentTypeRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // Once the last row checks out, a blank row is appended and focus moves to its first
            // cell, so typing can go straight on.
            if (!CanAddNewRow())
            {
                _viewModel._admissionTypesData.DocumentTypeDataSource.Add(new AdmissionTypeDocumentTypeData());

                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// CanAddNewRow
        /// </summary>
        /// <returns></returns>
        private bool CanAddNewRow()
        {
            // Walks every row and marks a row with ErrorLabel "*" and a tooltip when its document
            // type is missing (Id below 0) or repeats an earlier row; valid rows get the marks
            // cleared. empty is overwritten on every row, so the returned value is the verdict for
            // the last row: false when that row holds a positive Id that no other row shares.
            bool empty = true;
            int rowCount = 0;
            int errorRows = 0;
            foreach (AdmissionTypeDocumentTypeData documentData in _viewModel._admissionTypesData.DocumentTypeDataSource)
            {
                rowCount++;


                // All rows that share this row's document type Id, in grid order, including this
                // row.
                var list = _viewModel._admissionTypesData.DocumentTypeDataSource
                .Where(x => x.DocumentType.Id.Equals(documentData.DocumentType.Id))
                .ToList();

                if (documentData.DocumentType.Id > 0 && !(list.Count > 1))
                {
                    empty = false;
                    documentData.ErrorLabel = "";
                    documentData.ToolTip = "";
                }
                else if (documentData.DocumentType.Id < 0)
                {
                    empty = true;
                    documentData.ErrorLabel = "*";
                    documentData.ToolTip = "Please Enter Subject";
                }
                else if (list.Count > 1)
                {
                    // matchCount ends as this row's 1-based position among the rows with the same
                    // Id, so the first occurrence is accepted and later ones are marked. Example:
                    // with Ids 5, 7, 5, the list for the third row holds rows one and three,
                    // matchCount is 2, and that row is marked as already existing.
                    int matchCount = 0;
                    int i = 0;
                    foreach (AdmissionTypeDocumentTypeData documentData1 in list)
                    {
                        i++;
                        if (documentData1 == documentData)
                        {
                            matchCount = i;
                        }
                    }

                    if (matchCount > 1)
                    {
                        empty = true;
                        documentData.ErrorLabel = "*";
                        documentData.ToolTip = "Subject Already Exists";
                    }
                    else
                    {
                        empty = false;
                        documentData.ErrorLabel = "";
                        documentData.ToolTip = "";
                    }
                }
                else if (documentData.DocumentType.Id < 0)
                {
                    empty = true;
                    documentData.ErrorLabel = "*";
                    documentData.ToolTip = "Please Enter subject";
                }
                else
                {
                    // A unique row with Id 0 ends here: it gets no mark but still counts as empty.
                    empty = true;
                }



                // On the last row, a document type with no name has its marks cleared, so an
                // untouched trailing blank row shows no error.
                if (rowCount == _viewModel._admissionTypesData.DocumentTypeDataSource.Count)
                {
                    AdmissionTypeDocumentTypeData lastDocumentTypeData = 
                        _viewModel._admissionTypesData.DocumentTypeDataSource
                    [_viewModel._admissionTypesData.DocumentTypeDataSource.Count - 1];

                    if (string.IsNullOrEmpty(lastDocumentTypeData.DocumentType.Name))
                    {
                        lastDocumentTypeData.ErrorLabel = "";
                        lastDocumentTypeData.ToolTip = "";
                    }
                }

                if (documentData.ErrorLabel == "*")
                {
                    errorRows++;
                }


            }
            return empty;
        }

        /// <summary>
        /// dgDocumentType_LoadingRow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dgDocumentType_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #region ------------------------ Delete DataGrid Row Data ------------------------

        /// <summary>
        /// Case Menu Item-Deleting grid row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteFeeStructureDataGridRowData();
        }

        private void DeleteFeeStructureDataGridRowData()
        {
            // Full-row selection is switched on for the operation, and cell-or-header selection is
            // restored at the end whether or not a row was removed.
            dgDocumentType.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.FullRow;

            if (_viewModel._admissionTypesData.DocumentTypeDataSource.Count > 0)
            {
                // The row removed is the item behind the grid's current cell.
                AdmissionTypeDocumentTypeData grid = dgDocumentType.CurrentCell.Item as AdmissionTypeDocumentTypeData;

                if (msh.MessageBox(LandevelEnums.MessageType.Warning, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // When only one row is left, it is swapped for a blank one so the grid always
                    // keeps a row to type into.
                    if (_viewModel._admissionTypesData.DocumentTypeDataSource.Count == 1)
                    {
                        _viewModel._admissionTypesData.DocumentTypeDataSource.Remove(grid);
                        _viewModel._admissionTypesData.DocumentTypeDataSource.Add(new AdmissionTypeDocumentTypeData());
                    }
                    else
                    {
                        _viewModel._admissionTypesData.DocumentTypeDataSource.Remove(grid);

                        // LoadingRow numbers rows only as they are generated, so the remaining
                        // rows' headers are renumbered after a removal.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgDocumentType,
                            _viewModel._admissionTypesData.DocumentTypeDataSource.Count);
                    }
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Row Deleted Successfully");
                }
            }
            dgDocumentType.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.CellOrRowHeader;
            dgDocumentType.Focus();
        }
        #endregion ----------------------- Delete DataGrid Row Data ------------------------

        #region --------------------------------------IMaster Methods-----------------------------------------
        /// <summary>
        /// MasterTypeId
        /// </summary>
        public int MasterTypeId
        {
            get { return _masterTypeId; }
            set { _masterTypeId = value; }
        }

        /// <summary>
        /// Save Configuration
        /// </summary>
        /// <returns></returns>
        public bool SaveConfiguration()
        {
            // Hands this master type to the configuration helper and always reports false.
            new MasterConfigurationHelper().ConfigurationInMaster(_masterTypeId);
            return false;
        }

        #endregion--------------------------------------IMaster Methods-----------------------------------------

        #region ---------------------- Enter case Or Double Click event ------------------------

        /// <summary>
        /// masterTreeView_MouseDoubleClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking a node opens it for editing, the same as the Edit menu item.
            EditMasterProcess();
        }
   
        #endregion ------------------- Enter case Or Double Click event ------------------------

        #region ------------------------ Create New Master -------------------------

        /// <summary>
        /// Create new
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        /// <summary>
        /// CreateNewMaster
        /// </summary>
        public void CreateNewMaster()
        {
            // Clears the form, returns to create mode, and puts the selected node's name in the
            // group combo's text as the default group.
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();

            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem treeItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = treeItem._admissionTypesMstData.BaseData.Name;
            }
        }

        #endregion --------------------- Create New Master -------------------------

        #region ------------------------ Refresh Method ------------------------

        /// <summary>
        /// Refresh
        /// </summary>
        public void Refresh()
        {
            // Rebuilds the tree from the in-memory flat list, not from the database, so it
            // reflects only the changes this screen has applied locally.
            RefreshProcess();

            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, admissionTypeMstTreeViewItemList);
        }

        /// <summary>
        /// RefreshProcess
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            editMode = false;

            // Unlike ClearAndFocus alone, this also drops the selected group.
            _viewModel._admissionTypesData.GroupData = null;
            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// refreshMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();

            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, admissionTypeMstTreeViewItemList);
        }

        #endregion ----------------- Refresh Method ------------------------

        /// <summary>
        /// ClearAllControls
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();

            _viewModel._admissionTypesData.GroupData = null;
            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// ClearAndFocus
        /// </summary>
        public void ClearAndFocus()
        {
            // After the view model clears its values, the name box gets focus and the group combo
            // is enabled again.
            _viewModel.ClearingValues();
            txtName.Focus();
            comboGroup.IsEnabled = true;
        }

        #region ------------------------ Edit Master Name Method ------------------------

        /// <summary>
        /// Edit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            EditMasterProcess();
        }

        private void EditMasterProcess()
        {
            try
            {
                // A node must be selected; with none, nothing happens.
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    editMode = true;

                    EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;

                    // Ordinary masters are edited in the form, and groups in the group dialog.
                    if (item._admissionTypesMstData.BaseData.GroupId == 0)
                    {
                        lblGroupMandatory.Text = "*";
                        comboGroup.IsEnabled = true;
                        lblMessage.Text = "Edit Master";

                        // Fields are copied into the view model instead of binding the node's
                        // data. Form edits therefore leave the node unchanged until a successful
                        // update writes them back.
                        _viewModel._admissionTypesData.BaseData.Id = item._admissionTypesMstData.BaseData.Id;
                        _viewModel._admissionTypesData.BaseData.TypeId = item._admissionTypesMstData.BaseData.TypeId;
                        _viewModel._admissionTypesData.BaseData.Name = item._admissionTypesMstData.BaseData.Name;
                        _viewModel._admissionTypesData.BaseData.Code = item._admissionTypesMstData.BaseData.Code;
                        _viewModel._admissionTypesData.BaseData.Description = item._admissionTypesMstData.BaseData.Description;
                        _viewModel._admissionTypesData.BaseData.GroupId = item._admissionTypesMstData.BaseData.GroupId;

                        _viewModel._admissionTypesData.DocumentTypeDataSource.Clear();
                        if (item._admissionTypesMstData.DocumentTypeDataSource.Count > 0)
                        {
                            // Rows are copied as new objects with the same DocumentType and
                            // Details, and a blank row is appended to match the trailing-row rule
                            // that save and update rely on.
                            foreach (AdmissionTypeDocumentTypeData documentTypeData in item._admissionTypesMstData.DocumentTypeDataSource)
                            {
                                AdmissionTypeDocumentTypeData data = new AdmissionTypeDocumentTypeData();
                                data.DocumentType = documentTypeData.DocumentType;
                                data.Details = documentTypeData.Details;
                                _viewModel._admissionTypesData.DocumentTypeDataSource.Add(data);
                            }
                            _viewModel._admissionTypesData.DocumentTypeDataSource.Add(new AdmissionTypeDocumentTypeData());
                        }
                        else
                        {
                            _viewModel._admissionTypesData.DocumentTypeDataSource.Add(new AdmissionTypeDocumentTypeData());
                        }
                    }
                    else
                    {
                        GroupCreationORUpdationProcess();
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        #endregion ----------------- Edit  Master Name Method ------------------------

        #region ---------------------- Apply Create New Master Data --------------------

        /// <summary>
        /// ApplyCreateNewMasterData
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            // GroupId 0 means the next save creates an ordinary master, which needs a group; that
            // is why the mandatory marker is shown.
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._admissionTypesData.BaseData.GroupId = 0;
        }

        #endregion --------------------- Apply Create New Master Data --------------------

        #region -------------------- Inactive Master Method -------------------

        /// <summary>
        /// Inactive
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Only a selected node with no visible children can be inactivated; a node with
            // children is refused. After confirmation the form is reset before the request is
            // sent.
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem treeItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;

                if (!treeItem.HasItems)
                {
                    if (msh.MessageBox(LandevelEnums.MessageType.Warning, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        RefreshProcess();

                        InactivationProcess(treeItem);
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Do not Inactive the Master," +
                           "Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select the Master");
            }
        }

        /// <summary>
        /// InactivationProcess
        /// </summary>
        /// <param name="selectedItem"></param>
        private void InactivationProcess(EducationManagementTreeViewItem selectedItem)
        {
            try
            {
                // The request carries only the Id, and an empty result means success.
                long mstID = selectedItem._admissionTypesMstData.BaseData.Id;
                #region ------------------------- InActive -------------------------

                XElement xEle = new XElement("Mst", new XElement("MstData",
                                             new XAttribute("MstId", mstID)
                                              ));
                string result = dch.GetResultFromDataBase(
                    LandevelEnums.SPName.UspMstInformation.ToString(), xEle, LandevelEnums.TransType.accMstInactive.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    // The node object stays in the flat list marked inactive, so later rebuilds
                    // skip it and ShowInactiveMastersProcess can bring it back.
                    selectedItem._admissionTypesMstData.BaseData.Inactive = 1;

                    // An inactivated group is removed from the combo's choices. The lookup takes
                    // the first GroupList entry with this Id.
                    if (selectedItem._admissionTypesMstData.BaseData.GroupId == 1)
                    {
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem._admissionTypesMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }

                    #region ------------------------ Inactive Treeview Item Remove --------------------------

                    // A positive ParentId means the node sits under another node, which is its
                    // Parent; otherwise the node is a root of the tree.
                    if (selectedItem._admissionTypesMstData.BaseData.ParentId > 0)
                    {
                        var getParentItem = (EducationManagementTreeViewItem)selectedItem.Parent;
                        getParentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }

                    #endregion ---------------------- Inactive Treeview Item Remove ------------------------
                }
                #endregion ----------------------- InActive ---------------------------
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        #endregion ----------------- Inactive Master Method -------------------

        #region ----------------------- MoveMaster ---------------------

        /// <summary>
        /// moveMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        /// <summary>
        /// MoveMasterProcess
        /// </summary>
        private void MoveMasterProcess()
        {
            // Builds the list of nodes the selected master may move under, shows the move dialog
            // and applies the choice.
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();

                // An entry with Id 0 stands for the root. It is recognised later by its name.
                BaseMstTreeViewItem defalutParentTreeItem = new BaseMstTreeViewItem(0,
                   "Add this Master as a direct Parent");

                List<BaseMstTreeViewItem> parentItemList = new List<BaseMstTreeViewItem>();

                EducationManagementTreeViewItem moveMasterItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                long moveMasterItemId = moveMasterItem._admissionTypesMstData.BaseData.Id;


                string oldParentName = String.Empty;

                // Every root node is a candidate and is added after any nested groups found under
                // it. Nested groups are collected only under root groups that have children.
                foreach (EducationManagementTreeViewItem item in masterTreeView.Items)
                {
                    if (item._admissionTypesMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, parentItemList);
                        }
                    }
                    BaseMstTreeViewItem treeItem = new BaseMstTreeViewItem(0, string.Empty);
                    treeItem.BaseData = item._admissionTypesMstData.BaseData;
                    parentItemList.Add(treeItem);
                }


                // For a master that has a parent, a group also gets the root option, and its
                // current parent is removed from the list because moving there would change
                // nothing.
                if (moveMasterItem._admissionTypesMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem._admissionTypesMstData.BaseData.GroupId == 1)
                    {
                        parentItemList.Add(defalutParentTreeItem);
                    }

                    // oldParentName is set only when the master has a parent and stays empty for a
                    // root. MovingMasterToTheNewSelectedParent uses it to decide where to remove
                    // the node from.
                    oldParentName = ((EducationManagementTreeViewItem)moveMasterItem.Parent)._admissionTypesMstData.BaseData.Name;
                    EducationManagementTreeViewItem parentItem = (EducationManagementTreeViewItem)moveMasterItem.Parent;
                    var l = parentItemList.Where(x => x.BaseData.Id.Equals(parentItem._admissionTypesMstData.BaseData.Id)).ToList();
                    if (l.Count > 0)
                    {
                        parentItemList.Remove(l[0]);
                    }
                }
                // The master is never offered as its own parent.
                var l1 = parentItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem._admissionTypesMstData.BaseData.Id)).ToList();
                if (l1.Count > 0)
                {
                    parentItemList.Remove(l1[0]);
                }


                // The dialog gets the candidate list and shows the master's name and current
                // parent. Its results are read once ShowDialog returns.
                MoveMastersWindow win = new MoveMastersWindow(parentItemList);

                win.txtMasterName.Text = moveMasterItem._admissionTypesMstData.BaseData.Name;
                win.txtCurrentParent.Text = oldParentName;
                win.cwin.ShowDialog();

                if (win.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = win.NewParentBaseMstTreeItem;

                    // The chosen entry is looked up in the flat list to get its tree node. The
                    // Id-0 root entry has no match, so a fresh node is passed instead, and its Id
                    // is sent as the new parent.
                    var inactiveParentItem = admissionTypeMstTreeViewItemList
                        .Where(x => x._admissionTypesMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();

                    EducationManagementTreeViewItem EducationManagementTreeViewItemTemp = new EducationManagementTreeViewItem();
                    if (inactiveParentItem.Count > 0)
                    {
                        EducationManagementTreeViewItemTemp = inactiveParentItem[0];
                    }


                    if (newParentItem.BaseData.Name == defalutParentTreeItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterItemId, oldParentName, EducationManagementTreeViewItemTemp);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterItemId, oldParentName,EducationManagementTreeViewItemTemp);
                    }
                }
                else
                {
                    // When the dialog closes with OK but no move, it is opened again.
                    if (win.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }

                // The master is deselected only after the move because
                // MovingMasterToTheNewSelectedParent finds the node through the tree's current
                // selection.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select the Master");
            }
        }

        /// <summary>
        /// AddingMstTreeItemToMstTreeItemList
        /// </summary>
        /// <param name="item"></param>
        /// <param name="mstTreeItemList"></param>
        void AddingMstTreeItemToMstTreeItemList(EducationManagementTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // Goes depth-first over a node's children and collects only groups. Children whose
            // ParentId is the selected master's Id are skipped with their subtrees, so a master
            // cannot move beneath its own descendants. Descendants are added before their
            // ancestor. Example: root group R holds group G, which holds group H; the call for R
            // adds H, then G, and the caller adds R.
            EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;

            if (item.HasItems)
            {
                foreach (EducationManagementTreeViewItem childItem in item.Items)
                {
                    if (childItem._admissionTypesMstData.BaseData.GroupId == 1)
                    {
                        if (childItem._admissionTypesMstData.BaseData.ParentId != selectedItem._admissionTypesMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(childItem, mstTreeItemList);

                            BaseMstTreeViewItem treeItem = new BaseMstTreeViewItem(0, string.Empty);
                            treeItem.BaseData = childItem._admissionTypesMstData.BaseData;
                            mstTreeItemList.Add(treeItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// MovingMasterToTheNewSelectedParent
        /// </summary>
        /// <param name="mstId"></param>
        /// <param name="oldParentName"></param>
        /// <param name="newParentTreeItem"></param>
        void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, EducationManagementTreeViewItem newParentTreeItem)
        {
            try
            {
                #region ------------------------- Move -----------------------
                // Sends the master's Id and the new parent's Id. An empty result means the move
                // was saved.
                XElement xEle = new XElement("Mst", new XElement("MstData",
                                             new XAttribute("MstId", mstId),
                                             new XAttribute("ParentId", newParentTreeItem._admissionTypesMstData.BaseData.Id)
                                             ));

                string result = dch.GetResultFromDataBase(
                    LandevelEnums.SPName.UspMstInformation.ToString(), xEle, LandevelEnums.TransType.accMstMove.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;

                    #region ------------------------ Inactive Treeview Item Remove --------------------------

                    // A non-empty old parent name means the node sits under a parent node;
                    // otherwise it is removed from the root.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        EducationManagementTreeViewItem getParentItem = (EducationManagementTreeViewItem)selectedItem.Parent;
                        getParentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }

                    #endregion ---------------------- Inactive Treeview Item Remove ------------------------

                    // The flat list entry's ParentId is updated so that rebuilds, searches and
                    // parent lookups reflect the move.
                    admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(mstId)).ToList()[0]._admissionTypesMstData.BaseData.ParentId =
                        newParentTreeItem._admissionTypesMstData.BaseData.Id;

                    // A new parent Id of 0 puts the node at the root. Any other Id puts it under
                    // the given node.
                    if (newParentTreeItem._admissionTypesMstData.BaseData.Id != 0)
                    {
                        admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(mstId)).ToList()[0]._admissionTypesMstData.BaseData.ParentId =
                        newParentTreeItem._admissionTypesMstData.BaseData.Id;

                        newParentTreeItem.Items.Add(selectedItem);
                    }
                    else
                    {
                        admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(mstId)).ToList()[0]._admissionTypesMstData.BaseData.ParentId = newParentTreeItem._admissionTypesMstData.BaseData.Id;

                        masterTreeView.Items.Add(selectedItem);
                    }
                }
                #endregion ----------------------- Move -----------------------
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        #endregion ------------------------ MoveMaster ---------------------

        #region --------------------- ShowInactiveMasters -----------------------

        /// <summary>
        /// ShowInactiveMasters
        /// </summary>
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        private void ShowInactiveMastersProcess()
        {
            try
            {
                // Resets the form, fetches this type's inactive masters and, when there are any,
                // lets the user pick ones to reactivate.
                RefreshProcess();

                XElement xEle = new XElement("Mst", new XElement("MstData",
                                             new XAttribute("TypeId", MasterTypeId)
                                              ));

                string result = dch.GetResultFromDataBase(
                    LandevelEnums.SPName.UspMstInformation.ToString(), xEle, LandevelEnums.TransType.accMstInactiveList.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement mstsXEle = XElement.Parse(result);

                    ShowInactiveMastersWindow win = new ShowInactiveMastersWindow(mstsXEle, MasterTypeId);
                    win.cwin.ShowDialog();

                    if (win.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> inactiveItemsList = win.BaseMstTreeViewItemList;

                        if (inactiveItemsList != null && inactiveItemsList.Count > 0)
                        {
                            // The tree helper serialises the picked items into one request. An
                            // empty result means all of them were reactivated.
                            XElement activeMstsXEle = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(inactiveItemsList);
                            string sResult = dch.GetResultFromDataBase(
                                LandevelEnums.SPName.UspMstInformation.ToString(), activeMstsXEle, LandevelEnums.TransType.accMstActive.ToString());

                            if (string.IsNullOrEmpty(sResult))
                            {
                                // Each reactivated master is found in the flat list by Id and set
                                // active. It kept its ParentId, so the rebuild puts it back in
                                // place. The group list is rebuilt too, since a reactivated group
                                // becomes a choice again.
                                foreach (BaseMstTreeViewItem item in inactiveItemsList)
                                {
                                    admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0]._admissionTypesMstData.BaseData.Inactive = 0;
                                }
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, admissionTypeMstTreeViewItemList);
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        // Closing the window with OK but no reactivation opens it again.
                        if (win.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }


        #endregion --------------------- ShowInactiveMasters -----------------------

        #region ------------------- Rename Master ---------------------

        /// <summary>
        /// masterTreeView_KeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 on the tree starts a rename, the same as the menu item.
            if (e.Key.Equals(Key.F2))
            {
                RenameProcess();
            }
        }

        /// <summary>
        /// renameMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }

        /// <summary>
        /// RenameProcess
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    // Resets the form, then shows the rename dialog with the selected node's
                    // current header.
                    RefreshProcess();

                    EducationManagementTreeViewItem renamebleItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;

                    RenameMastersWindow rn = new RenameMastersWindow();

                    long mstId = renamebleItem._admissionTypesMstData.BaseData.Id;
                    string currentName = ((EducationManagementTreeViewItem)masterTreeView.SelectedItem).Header.ToString();

                    rn.txtCurrentName.Text = currentName.Trim();
                    rn.cwin.ShowDialog();

                    if (rn.renameClicked)
                    {
                        // The duplicate check runs in edit mode with the node's own Id and type
                        // and the new name. When a duplicate is found, nothing changes and no
                        // message is shown here.
                        if (!new MstHelper().DuplicateMasterExists(rn.NewName, renamebleItem._admissionTypesMstData.BaseData.TypeId, true, renamebleItem._admissionTypesMstData.BaseData.Id))
                        {
                            string result = RenameDataProcess(mstId, rn.NewName);
                            // An empty result means the rename was saved. The node header, its
                            // stored name and, for a group, the combo entry are then updated to
                            // match.
                            if (string.IsNullOrEmpty(result))
                            {
                                renamebleItem.Header = rn.NewName;
                                renamebleItem._admissionTypesMstData.BaseData.Name = rn.NewName;
                                if (renamebleItem._admissionTypesMstData.BaseData.GroupId == 1)
                                {
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem._admissionTypesMstData.BaseData.Id)).ToList()[0].Name = rn.NewName;

                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Closing with OK but no rename opens the dialog again.
                        if (rn.cwin.OKClicked)
                        {
                            RenameProcess();
                        }
                    }

                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// RenameDataProcess
        /// </summary>
        /// <param name="mstId"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        string RenameDataProcess(long mstId, string newName)
        {
            // Sends the Id and the new name. The caller treats an empty reply as success.
            XElement xEle = new XElement("Mst", new XElement("MstData",
                                         new XAttribute("MstId", mstId),
                                         new XAttribute("Name", newName)
                                          ));
            return dch.GetResultFromDataBase(LandevelEnums.SPName.UspMstInformation.ToString(),
                xEle, LandevelEnums.TransType.accMstRename.ToString());
        }

        #endregion ---------------- Rename Master ---------------------

        #region ------------------------ Create New Group ------------------------

        /// <summary>
        /// CreateGroup
        /// </summary>
        public void CreateGroup()
        {
            // Deselects the tree before opening the group dialog, so the dialog gets no preset
            // parent group. Creating a group takes its default parent from the selected node.
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem treeItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                treeItem.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// CreateMaster
        /// </summary>
        public void CreateMaster()
        {
            // Resets the form and deselects the tree so that no group is implied, then puts the
            // form in create mode.
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem treeItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                treeItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();

        }

        #region -------------------- ContextMenu Control Methods -----------------------

        /// <summary>
        /// masterTreeView_MouseRightButtonUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Sets up the context menu for a group or for an ordinary master. With nothing
            // selected, the menu items are collapsed.
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;

                EducationManagementTreeViewItem treeItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                if (treeItem._admissionTypesMstData.BaseData.GroupId == 1)
                {
                    new ContextMenuHelper().MasterContextMenuConfigurationForGroupClick(contextMenuTreeView);
                }
                else
                {
                    new ContextMenuHelper().MasterContextMenuConfigurationForMasterClick(contextMenuTreeView);
                }

            }
            else
            {
                new ContextMenuHelper().SetGivenContextMenuItemVisibilityCollapse(contextMenuTreeView);
            }
        }

        /// <summary>
        /// Treeview mouse left click event 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;

                // The combo selection is cleared first. Then the group whose Id equals the clicked
                // node's ParentId, if it is in the group list, becomes the view model's group;
                // both branches follow this rule. Example: clicking a master with ParentId 12
                // selects group 12, while a root node (ParentId 0) matches no group.
                comboGroup.SelectedIndex = -1;
                if (selectedItem._admissionTypesMstData.BaseData.GroupId == 1)
                {
                    var groupCollection = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem._admissionTypesMstData.BaseData.ParentId)).ToList();

                    if (groupCollection.Count > 0)
                    {
                        _viewModel._admissionTypesData.GroupData = groupCollection[0];
                    }
                }
                else
                {
                    long parentId = selectedItem._admissionTypesMstData.BaseData.ParentId;
                    var groupCollection = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();

                    if (groupCollection.Count > 0)
                    {
                        _viewModel._admissionTypesData.GroupData = groupCollection[0];
                    }
                }
            }
        }


        /// <summary>
        /// newGroupMenuItem_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        /// <summary>
        /// Create New Group
        /// </summary>
        public void CreateNewGroup()
        {
            // Puts the screen in create mode, runs the group dialog, then copies the selected
            // node's name into the combo text.
            ClearAndFocus();
            editMode = false;
            GroupCreationORUpdationProcess();

            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem treeItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = treeItem._admissionTypesMstData.BaseData.Name;
            }
        }

        /// <summary>
        /// Group Creation Process
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            // In edit mode this edits the selected group; otherwise it creates one. The dialog's
            // results are read straight after it is built, so it has closed by then. Both branches
            // act only when the dialog ended with OK and a save or update.
            if (editMode)
            {
                EducationManagementTreeViewItem treeItem = masterTreeView.SelectedItem as EducationManagementTreeViewItem;

                if (treeItem != null)
                {
                    CommonGroupMasterUC groupMaster = new CommonGroupMasterUC(MasterTypeId, _viewModel.GroupList, editMode, 
                        new MstType(), treeItem._admissionTypesMstData.BaseData);

                    if (groupMaster.win.OKClicked)
                    {
                        if (groupMaster.isSaveOrUpdate)
                        {
                            // The node takes the dialog's values. The group relation is copied
                            // only when the node was not a group before this edit, and GroupId is
                            // copied after that check.
                            treeItem.Header = groupMaster._commonMstData.Name.Trim();
                            treeItem._admissionTypesMstData.BaseData.Name = groupMaster._commonMstData.Name.Trim();
                            treeItem._admissionTypesMstData.BaseData.Code = groupMaster._commonMstData.Code.Trim();
                            treeItem._admissionTypesMstData.BaseData.TypeId = groupMaster._commonMstData.TypeId;
                            treeItem._admissionTypesMstData.BaseData.RoleId = groupMaster._commonMstData.RoleId;
                            treeItem._admissionTypesMstData.BaseData.Description = groupMaster._commonMstData.Description.Trim();
                            treeItem._admissionTypesMstData.DocumentTypeDataSource.Clear();

                            if (treeItem._admissionTypesMstData.BaseData.GroupId != 1)
                            {
                                treeItem._admissionTypesMstData.BaseData.Group = groupMaster._commonMstData.Group;
                            }

                            treeItem._admissionTypesMstData.BaseData.GroupId = groupMaster._commonMstData.GroupId;

                            // The matching group-list entry is renamed and the combo is re-bound.
                            // The first entry with this Id must exist.
                            _viewModel.GroupList.Where(x => x.Id.Equals(treeItem._admissionTypesMstData.BaseData.Id)).ToList()[0].Name
                                = treeItem._admissionTypesMstData.BaseData.Name;

                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;

                        }
                    }
                }
                // Edit mode is left whatever the dialog returned.
                editMode = false;
            }
            else
            {
                CommonMstData commonMstData = new CommonMstData();
                // The selected node, looked up by Id in the group list, is offered as the default
                // parent group.
                if (masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    commonMstData.Group = new ListHelper().GetMstTypeDataByGivenList(selectedItem._admissionTypesMstData.BaseData.Id, _viewModel.GroupList);
                }

                CommonGroupMasterUC groupMaster = new CommonGroupMasterUC(MasterTypeId, _viewModel.GroupList, editMode, 
                    commonMstData.Group, new CommonMstData());

                if (groupMaster.win.OKClicked)
                {
                    if (groupMaster.isSaveOrUpdate)
                    {
                        EducationManagementTreeViewItem treeItem = new EducationManagementTreeViewItem();
                        treeItem._admissionTypesMstData.BaseData.Id = groupMaster._commonMstData.Id;
                        treeItem._admissionTypesMstData.BaseData.Name = groupMaster._commonMstData.Name.Trim();
                        treeItem.Header = groupMaster._commonMstData.Name.Trim();
                        treeItem._admissionTypesMstData.BaseData.ParentId = groupMaster._commonMstData.ParentId;
                        treeItem._admissionTypesMstData.BaseData.Code = groupMaster._commonMstData.Code.Trim();
                        treeItem._admissionTypesMstData.BaseData.Description = groupMaster._commonMstData.Description.Trim();
                        treeItem._admissionTypesMstData.BaseData.GroupId = groupMaster._commonMstData.GroupId;
                        treeItem._admissionTypesMstData.BaseData.TypeId = groupMaster._commonMstData.TypeId;
                        treeItem._admissionTypesMstData.BaseData.RoleId = groupMaster._commonMstData.RoleId;
                        // The new group joins the flat list and is shown bold. It is placed under
                        // its parent group's node, or at the root when the returned group Id is 0
                        // or less. When a positive parent Id is not found in the flat list, the
                        // node is not added to the tree.
                        admissionTypeMstTreeViewItemList.Add(treeItem);

                        treeItem.FontWeight = FontWeights.Bold;

                        if (groupMaster._commonMstData.Group.Id > 0)
                        {
                            var groupCollection = admissionTypeMstTreeViewItemList
                             .Where(x => x._admissionTypesMstData.BaseData.Id.Equals(groupMaster._commonMstData.Group.Id)).ToList();

                            if (groupCollection != null && groupCollection.Count > 0)
                            {
                                EducationManagementTreeViewItem masterItem = admissionTypeMstTreeViewItemList
                                    .Where(x => x._admissionTypesMstData.BaseData.Id.Equals(groupMaster._commonMstData.Group.Id)).ToList()[0];
                                masterItem.Items.Add(treeItem);
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(treeItem);
                        }

                        // The new group is added to the combo's choices, and the combo is re-bound
                        // so it shows the new entry.
                        MstType mstTypeData = new MstType();
                        mstTypeData.Id = groupMaster._commonMstData.Id;
                        mstTypeData.Name = groupMaster._commonMstData.Name;
                        _viewModel.GroupList.Add(mstTypeData);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }

        #endregion ------------------- ContextMenu Control Methods -----------------------

        #endregion ------------------------ Create New Group ------------------------

        #region ------------------------ Search Master ------------------------

        /// <summary>
        /// btnSearch_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }

        /// <summary>
        /// txtSearch_PreviewKeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same search as the button.
            if (e.Key.Equals(Key.Return))
            {
                SearchTheMaster();
            }
        }

        /// <summary>
        /// SearchTheMaster
        /// </summary>
        public void SearchTheMaster()
        {
            // Matches the trimmed text as a case-insensitive substring against every name in the
            // flat list. Repeating the same text moves to the next match and wraps around.
            // Example: with three matches the first search selects match 0, and repeats select 1,
            // then 2; at 3 the index wraps to 0. New text restarts at 0.
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                var searchList = admissionTypeMstTreeViewItemList
                        .Where(x => x._admissionTypesMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();

                if (searchList.Count > 0)
                {
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount++;
                    }
                    else
                    {
                        searchCount = 0;
                    }

                    if (searchCount >= searchList.Count)
                    {
                        searchCount = 0;
                    }

                    SelectTheSearchItem(searchList[searchCount]);
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    // With no match, or with empty text, the current selection is cleared after
                    // the warning.
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "No matching names were found.");

                    if (masterTreeView.SelectedItem != null)
                    {
                        EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                        selectedItem.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    selectedItem.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// SelectTheSearchItem
        /// </summary>
        /// <param name="searchItem"></param>
        void SelectTheSearchItem(EducationManagementTreeViewItem searchItem)
        {
            // Selects the node and expands its ancestors so it is visible, then returns focus to
            // the search box so that Enter repeats the search.
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            txtSearch.Focus();
        }

        /// <summary>
        /// SelectedItemParent
        /// </summary>
        /// <param name="item"></param>
        void SelectedItemParent(EducationManagementTreeViewItem item)
        {
            // Walks up the ParentId chain through the flat list, expanding each parent that has
            // children. Example: C sits under B, which sits under root A. B is expanded, A is
            // found as B's parent, so the call repeats for B and expands A; A's parent 0 is not
            // found and the walk stops.
            List<EducationManagementTreeViewItem> parentList = admissionTypeMstTreeViewItemList
                       .Where(x => x._admissionTypesMstData.BaseData.Id.Equals(item._admissionTypesMstData.BaseData.ParentId)).ToList();

            if (parentList.Count > 0)
            {
                List<EducationManagementTreeViewItem> parentOfParentList = admissionTypeMstTreeViewItemList
                       .Where(x => x._admissionTypesMstData.BaseData.Id.Equals(parentList[0]._admissionTypesMstData.BaseData.ParentId)).ToList();

                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }

                if (parentOfParentList.Count > 0)
                {
                    SelectedItemParent(parentList[0]);
                }
            }
        }

        #endregion ----------------------- Search Master ------------------------
    }
}
