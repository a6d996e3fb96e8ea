/*
 * Edits admission-type masters in a WPF screen. The screen has three parts: a tree of masters and
 * groups loaded through the spMasters procedure, a header form bound to AdmissionTypeViewModel,
 * and a grid of document-type rows for each master. The constructor loads things in a fixed order:
 * document types, then the flat list of tree items, then the group list taken from that list, and
 * finally the tree. admissionTypeMstTreeViewItemList stays in memory as the cache that saves,
 * updates, moves, renames, inactivations and searches patch, and refreshes rebuild the tree from
 * it rather than from the database. editMode sets the save path: EditMasterProcess copies the
 * selected item into the view model, and SaveMechanism validates and then inserts or updates,
 * writing the result back into the cached item and the tree. Database replies come back as
 * strings; an empty reply leads into the success branch for update, move, rename, inactivation and
 * resume calls.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ECMAdmissionTypeUC.xaml
    /// </summary>
    public partial class ECMAdmissionTypeUC : UserControl, IMaster
    {
        /// <summary>
        /// Type id of the masters handled here, set to AdmissionType in the main constructor. It is
        /// sent as TypeId in the load and inactive-list requests, and is passed to the screen
        /// configuration lookup, the configuration helper and the group dialog.
        /// </summary>
        private int _masterTypeId = 0;
        /// <summary>
        /// True while the form holds an existing record opened by EditMasterProcess; SaveMechanism
        /// reads it to pick update over insert, and GroupCreationORUpdationProcess reads it to open
        /// the group dialog for editing instead of creation.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Last trimmed search text. Searching for the same text again advances searchCount, so
        /// repeated searches step through the matches instead of landing on the first one each
        /// time.
        /// </summary>
        private string searchText = string.Empty;
        private int searchCount = 0;
        private AdmissionTypeViewModel _viewModel = null;
        /// <summary>
        /// Flat cache of the items loaded from the database plus those added on this screen,
        /// inactive ones included, with parent links held as ParentId. The tree is built from it,
        /// and most operations find items here by Id rather than by walking the tree.
        /// </summary>
        private List<EducationManagementTreeViewItem> admissionTypeMstTreeViewItemList = null;
        private TrailVersionHelper tvh = null;
        private ListHelper lh = null;
        private ConfigurationHelper ch = null;
        private MstConfigHelper mch = null;
        private DataConnHelper dch = null;
        private MSGHelper msh;
        /// <summary>
        /// Filled by the Body screen settings, then passed to DoUserRequiredBodyValidationMst when
        /// the document-type rows are checked before saving.
        /// </summary>
        private Dictionary<string, string> userRequiredBodyDict = null;

        public ECMAdmissionTypeUC()
        {
            InitializeComponent();
            tvh = new TrailVersionHelper();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            mch = new MstConfigHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            // The master type is fixed here and copied into the view model before any query uses
            // it.
            MasterTypeId = Convert.ToInt32(LandevelEnums.MstTypeId.AdmissionType);
            _viewModel = new AdmissionTypeViewModel();
            _viewModel._admissionTypesData.BaseData.TypeId = MasterTypeId;
            admissionTypeMstTreeViewItemList = new List<EducationManagementTreeViewItem>();
            // Document types must be loaded before the tree items, because GetDocumentTypeDataList
            // resolves each stored DocumentTypeId against this list while it parses the reply.
            _viewModel.DocumentTypeList = ch.GetMastersListUsingMasterTypeId(LandevelEnums.MstTypeId.DocumentType);
            dgtcComboDocumentType.ItemsSource = _viewModel.DocumentTypeList;
            // Loads every master of this type, active and inactive, into the cache used by the
            // rest of the screen.
            admissionTypeMstTreeViewItemList = GetAdmissionTypeMstTreeViewItemList();
            // GetGroupList filters the cached list, so it has to run after the list is filled.
            _viewModel.GroupList = GetGroupList();
            comboGroup.ItemsSource = _viewModel.GroupList;
            // Binds the header panel and the grid to the view model's data object before the form
            // is set to create mode.
            AssigningPropertiesDataContext();
            ApplyCreateNewMasterData();
            // The tree is built from the cache only after the group list exists, so both views
            // start from the same data.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, admissionTypeMstTreeViewItemList);
            // Row numbering and the appending of a new blank row after an edit are wired here in
            // code.
            dgDocumentType.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgDocumentType_LoadingRow);
            dgDocumentType.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgDocumentType_RowEditEnding);
            // Created just before ApplyingScreenConfiguration, which fills it by ref from the Body
            // settings.
            userRequiredBodyDict = new Dictionary<string, string>();
            ApplyingScreenConfiguration(_masterTypeId);
            Loaded += new RoutedEventHandler(AdmissionType_Loaded);
        }

        void AdmissionType_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }

        /// <summary>
        /// This Constructor is written for configuration
        /// </summary>
        public ECMAdmissionTypeUC(bool forConfiguration)
        {
            // On this path only the visual tree is built. None of the helpers, the view model, the
            // cache or the tree are created, and forConfiguration is not read.
            InitializeComponent();

            List<object> details = new List<object>();

            List<WrapPanel> headerList = new List<WrapPanel>();
            headerList.Add(wpMaster);
            
            List<DataGrid> bodyList = new List<DataGrid>();
            bodyList.Add(dgDocumentType);

            List<TabItem> tabsList = new List<TabItem>();
            tabsList.Add(documentTypeTabItem);

            details.Add(headerList);
            details.Add(bodyList);
            details.Add(tabsList);

            // Tag carries three lists in a fixed order: the header panels, then the body grids,
            // then the tabs.
            Tag = details;
        }

        /*Applying Configuration For The Master*/

        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            // Settings are looked up for this master type and the logged-in user's role. A null
            // reply, or an element with no children, leaves the screen as designed in XAML.
            XElement screenConfigurationData = mch.GetScreenConfigurationData(masterTypeId, TalleTor.Constants.LoginUserSession._userRoleId);

            if (screenConfigurationData != null && screenConfigurationData.HasElements)
            {
                foreach (XElement settingsXEle in screenConfigurationData.Elements())
                {
                    // Each child element is matched by name against the Header, Body and Tabs
                    // setting names; elements with any other name are ignored.
                    if (settingsXEle.Name.ToString() == LandevelEnums.MasterSettings.Header.ToString())
                    {
                        List<XElement> headerXEle = settingsXEle.Elements().ToList();
                        // Header settings configure the input fields inside wpMaster against the
                        // bound data object.
                        mch.GetMasterConfiguration(headerXEle, _viewModel._admissionTypesData, wpMaster);
                    }
                    else if (settingsXEle.Name.ToString() == LandevelEnums.MasterSettings.Body.ToString())
                    {
                        // Body settings shape the document-type grid and record its user-required
                        // fields in userRequiredBodyDict, which ValidTransaction later checks.
                        mch.ApplyingMasterBodyConfiguration(dgDocumentType, null, wpCustomRunBinding, settingsXEle, ref userRequiredBodyDict);
                    }
                    else if (settingsXEle.Name.ToString() == LandevelEnums.MasterSettings.Tabs.ToString())
                    {
                        // Tab settings are applied to the tabs returned by TabsList within
                        // propertiesTabControl.
                        mch.ApplyTabsConfiguration(settingsXEle, TabsList(), propertiesTabControl);
                    }
                }
            }
        }

        /*Tabs List For To Apply In Grid*/

        private List<TabItem> TabsList()
        {
            // Only the document-type tab can be configured on this screen.
            List<TabItem> tabsList = new List<TabItem>();
            tabsList.Add(documentTypeTabItem);
            return tabsList;
        }


        private List<MstType> GetGroupList()
        {
            List<MstType> list = new List<MstType>();
            // Only active items whose GroupId is 1 are offered as groups in the combo.
            List<EducationManagementTreeViewItem> treeViewItem = admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.GroupId == 1 && x._admissionTypesMstData.BaseData.Inactive == 0).ToList();
            // Each qualifying item becomes an MstType holding just Id and Name, the shape the
            // group combo binds to.
            foreach (EducationManagementTreeViewItem item in treeViewItem)
            {
                MstType obj = new MstType();
                obj.Id = item._admissionTypesMstData.BaseData.Id;
                obj.Name = item._admissionTypesMstData.BaseData.Name;
                list.Add(obj);
            }
            return list;
        }

        /*Admission Type Masters List*/

        private List<EducationManagementTreeViewItem> GetAdmissionTypeMstTreeViewItemList()
        {
            List<EducationManagementTreeViewItem> mstTreeViewItemList = new List<EducationManagementTreeViewItem>();
            try
            {
                // The request is a Mst element wrapping a MstData element with a TypeId attribute.
                // Element and attribute names are the enum member names, and the reply lists one
                // child element per master.
                XElement mstXEle = new XElement(LandevelEnums.MasterXEle.Mst.ToString(), new XElement(LandevelEnums.MasterXEle.MstData.ToString(), new XAttribute(LandevelEnums.MasterXAtt.TypeId.ToString(), MasterTypeId)));
                string retVal = dch.GetResultFromDataBase(LandevelEnums.SPName.spMasters.ToString(), mstXEle, LandevelEnums.TransType.GetMastersUsingTypeId.ToString());
                // An empty reply gives an empty list, and
                // LoadingMstTreeViewByMstTreeViewItemListMechanism then adds nothing to the tree.
                if (!string.IsNullOrEmpty(retVal))
                {
                    XElement dataXele = XElement.Parse(retVal);
                    foreach (XElement childEle in dataXele.Elements())
                    {
                        // Each master element, together with any nested document rows, becomes one
                        // tree item.
                        EducationManagementTreeViewItem classMstTreeViewItem = GetAdmissionTypeMstTreeViewItem(childEle, MasterTypeId);
                        mstTreeViewItemList.Add(classMstTreeViewItem);
                    }
                }
            }
            catch (Exception ex)
            {
                // A parse failure or a missing attribute is shown to the user, and the items
                // parsed before the failure are still returned.
                msh.MessageBox(LandevelEnums.MessageType.ErrorMessageBox, ex.Message);
            }
            return mstTreeViewItemList;
        }

        /*Get Admission Type Master Item From The XElement*/

        public EducationManagementTreeViewItem GetAdmissionTypeMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            EducationManagementTreeViewItem admissionTypesMstItem = new EducationManagementTreeViewItem();

            // MstId, Name, ParentId, Code, Description, Inactive and GroupId must be present.
            // Attribute returns null for a missing one, reading Value then throws, and the
            // caller's catch reports it. RoleId is read only when present.
            admissionTypesMstItem._admissionTypesMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute(LandevelEnums.MasterXAtt.MstId.ToString()).Value);
            admissionTypesMstItem._admissionTypesMstData.BaseData.Name = mstXEle.Attribute(LandevelEnums.MasterXAtt.Name.ToString()).Value;
            admissionTypesMstItem.Header = mstXEle.Attribute(LandevelEnums.MasterXAtt.Name.ToString()).Value;
            admissionTypesMstItem._admissionTypesMstData.BaseData.TypeId = mstTypeId;
            // A ParentId of 0 marks a root item; any other value is the Id of the parent item in
            // the same list.
            admissionTypesMstItem._admissionTypesMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute(LandevelEnums.MasterXAtt.ParentId.ToString()).Value);
            admissionTypesMstItem._admissionTypesMstData.BaseData.Code = mstXEle.Attribute(LandevelEnums.MasterXAtt.Code.ToString()).Value;
            admissionTypesMstItem._admissionTypesMstData.BaseData.Description = mstXEle.Attribute(LandevelEnums.MasterXAtt.Description.ToString()).Value;
            admissionTypesMstItem._admissionTypesMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute(LandevelEnums.MasterXAtt.Inactive.ToString()).Value);
            admissionTypesMstItem._admissionTypesMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute(LandevelEnums.MasterXAtt.GroupId.ToString()).Value);
            if (mstXEle.Attribute(LandevelEnums.MasterXAtt.RoleId.ToString()) != null) admissionTypesMstItem._admissionTypesMstData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute(LandevelEnums.MasterXAtt.RoleId.ToString()).Value);


            // Only children named DocumentType are read. If there are several, the rows from the
            // last one replace those read earlier.
            foreach (XElement childEle in mstXEle.Elements())
            {
                if (childEle.Name.ToString() == LandevelEnums.AdmissionTypesXEle.DocumentType.ToString())
                {
                    admissionTypesMstItem._admissionTypesMstData.DocumentTypeDataSource = GetDocumentTypeDataList(childEle);
                }
            }
            return admissionTypesMstItem;
        }

        /*Getting DocumentTypeData List From The XElement*/

        public ObservableCollection<AdmissionTypeDocumentTypeData> GetDocumentTypeDataList(XElement dataXEle)
        {
            ObservableCollection<AdmissionTypeDocumentTypeData> _data = new ObservableCollection<AdmissionTypeDocumentTypeData>();
            foreach (XElement chilEle in dataXEle.Elements())
            {
                AdmissionTypeDocumentTypeData data = new AdmissionTypeDocumentTypeData();
                // DocumentTypeId is passed as its attribute string and resolved against the view
                // model's DocumentTypeList, so that list must already be loaded; Details is copied
                // as text.
                data.DocumentType = lh.GetCommonMstDataByGivenList(chilEle.Attribute(LandevelEnums.AdmissionTypeDocumentTypeDataXAtt.DocumentTypeId.ToString()).Value, _viewModel.DocumentTypeList);
                data.Details = chilEle.Attribute(LandevelEnums.AdmissionTypeDocumentTypeDataXAtt.Details.ToString()).Value;
                _data.Add(data);
            }
            return _data;
        }

        public void AssigningPropertiesDataContext()
        {
            // The header panel binds to the view model's data object and the grid to its
            // DocumentTypeDataSource collection. Later code clears and refills this same
            // collection, so the grid binding stays valid.
            wpMaster.DataContext = _viewModel._admissionTypesData;
            dgDocumentType.ItemsSource = _viewModel._admissionTypesData.DocumentTypeDataSource;
        }

        /*Loading MasterTreeView By MstTreeViewItemList Mechanism*/

        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<EducationManagementTreeViewItem> mstTreeViewList)
        {
            // A null or empty list returns without clearing the tree.
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewList);
            }
        }

        /*Adding MstTreeViewItems To TreeView Mechanism*/

        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<EducationManagementTreeViewItem> mstTreeViewList)
        {
            try
            {
                // The tree is emptied first so that rebuilding it from the cache does not add
                // items twice.
                treeView.Items.Clear();
                // Roots are the cached items with ParentId 0.
                List<EducationManagementTreeViewItem> parentList = mstTreeViewList.Where(x => x._admissionTypesMstData.BaseData.ParentId.Equals(0)).ToList();
                foreach (EducationManagementTreeViewItem parentItem in parentList)
                {
                    // An inactive root is skipped, and its whole subtree with it, because children
                    // are attached only beneath parents that were added.
                    if (parentItem._admissionTypesMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        // Children are found by scanning the whole cache for ParentId equal to
                        // this item's Id, so every added item costs one full scan.
                        List<EducationManagementTreeViewItem> childList = mstTreeViewList.Where(x => x._admissionTypesMstData.BaseData.ParentId.Equals(parentItem._admissionTypesMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }
                        // GroupId 0 is shown in normal weight and any other GroupId in bold, so
                        // groups stand out in the tree.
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
                msh.MessageBox(LandevelEnums.MessageType.ErrorMessageBox, ex.Message);
            }
        }

        /*Adding Child Items To Parent TreeViewItem Mechanism*/

        private void AddingChildItemsToParentTreeViewItem(EducationManagementTreeViewItem parentItem, List<EducationManagementTreeViewItem> childList, List<EducationManagementTreeViewItem> list)
        {
            try
            {
                // The parent's children are cleared first, so the same item objects can be
                // attached again on a rebuild without duplicates.
                parentItem.Items.Clear();
                foreach (EducationManagementTreeViewItem item in childList)
                {
                    // The same rules as for roots apply one level down: inactive children and
                    // their subtrees are left out.
                    if (item._admissionTypesMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        List<EducationManagementTreeViewItem> itemChildList = list.Where(x => x._admissionTypesMstData.BaseData.ParentId.Equals(item._admissionTypesMstData.BaseData.Id)).ToList();
                        if (itemChildList != null && itemChildList.Count > 0)
                        {
                            // The recursion goes one call deeper for each tree level and reuses
                            // the full cache for every lookup.
                            AddingChildItemsToParentTreeViewItem(item, itemChildList, list);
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
                msh.MessageBox(LandevelEnums.MessageType.ErrorMessageBox, ex.Message);
            }
        }

        private bool EnteredDataIsValid()
        {
            // Returns true only when the trimmed name is not empty, the entry passes its GroupId
            // rule, and MasterExists finds no duplicate. A GroupId that is neither Master nor
            // Group falls through to false, and so does any exception.
            try
            {
                if (!string.IsNullOrEmpty(_viewModel._admissionTypesData.BaseData.Name.Trim()))
                {
                    // A master entry needs a group chosen in the combo; without one the user is
                    // asked to select a group and validation fails.
                    if (_viewModel._admissionTypesData.BaseData.GroupId == (int)LandevelEnums.MstGroup.Master)
                    {
                        if (_viewModel._admissionTypesData.GroupData.Id > 0)
                        {
                            // A duplicate name fails validation and puts focus back on the name
                            // box; this method shows no message for it.
                            if (MasterExists())
                            {
                                txtName.Focus();
                                return false;
                            }
                            else return true;
                        }
                        else
                        {
                            msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "Select Group");
                            comboGroup.Focus();
                        }
                    }
                    else if (_viewModel._admissionTypesData.BaseData.GroupId == (int)LandevelEnums.MstGroup.Group)
                    {
                        if (MasterExists())
                        {
                            txtName.Focus();
                            return false;
                        }
                        else return true ;
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "Name Should not be Empty.");
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.ErrorMessageBox, ex.Message);
            }
            return false;
        }

        public bool ValidTransaction()
        {
            // Three checks run in order and stop at the first failure: the form rules, the
            // required header fields inside wpMaster, and the required fields in the document-type
            // rows. Of these, only a failed body check shows a message from this method.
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
                        msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "Please enter the required fields in Body.");
                    }
                }
            }
            return false;
        }

        private bool UserRequiredBodyValidation(ObservableCollection<AdmissionTypeDocumentTypeData> dataSource)
        {
            // Delegates to MstConfigHelper with the rows and the required-field map that the Body
            // settings filled.
            if (mch.DoUserRequiredBodyValidationMst(dataSource, userRequiredBodyDict))
            {
                return true;
            }
            else return false;
        }

        private bool MasterExists()
        {
            // The duplicate check receives the name, the type id, the current edit state and the
            // current Id; a new MstHelper is created for each call.
            return new MstHelper().DuplicateMasterExists(_viewModel._admissionTypesData.BaseData.Name,
                _viewModel._admissionTypesData.BaseData.TypeId, editMode, _viewModel._admissionTypesData.BaseData.Id);
        }

        public int SaveMaster()
        {
            // Public save entry that delegates to the virtual SaveMechanism, so a subclass can
            // replace the whole save flow.
            return SaveMechanism();
        }

        /*Saving Data*/
        public virtual int SaveMechanism()
        {
            // Nothing is written when validation fails; the validators have already set focus or
            // shown their messages.
            if (ValidTransaction())
            {
                // editMode picks the path: false inserts a new record, true updates the record
                // loaded by EditMasterProcess.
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

        protected virtual void SaveProcessForTheNewlyCreatedMst()
        {
            // A master saved with a group selected becomes that group's child; without a group it
            // is stored with ParentId 0 as a root.
            long parentId = 0;
            if (_viewModel._admissionTypesData.GroupData.Id > 0)
            {
                parentId = _viewModel._admissionTypesData.GroupData.Id;
            }
            // An Id from ConfigurationHelper is placed in the request before the insert; the tree
            // item built afterwards takes its Id from the procedure's reply.
            _viewModel._admissionTypesData.BaseData.Id = ch.GetMasterId();
            _viewModel._admissionTypesData.BaseData.TypeId = MasterTypeId;
            _viewModel._admissionTypesData.BaseData.ParentId = parentId;

            XElement mstXEle = _viewModel.AdmissionTypeMstXElementData();
            string retVal = dch.GetResultFromDataBase(LandevelEnums.SPName.spMasters.ToString(), mstXEle, LandevelEnums.TransType.Save.ToString());
            long masterId;
            // The reply is read as a number. A positive value means the record was inserted with
            // that id, zero triggers a lookup for existing data, and anything else, including an
            // empty or non-numeric reply, is reported as invalid input.
            bool isNumeric = Int64.TryParse(retVal, out masterId);
            if (isNumeric && masterId > 0)
            {
                // The cached item is built from trimmed form values so that the tree and the cache
                // show the saved text.
                EducationManagementTreeViewItem admissionTypesMstItem = new EducationManagementTreeViewItem();
                admissionTypesMstItem._admissionTypesMstData.BaseData.Id = masterId;
                admissionTypesMstItem._admissionTypesMstData.BaseData.Name = _viewModel._admissionTypesData.BaseData.Name.Trim();
                admissionTypesMstItem.Header = _viewModel._admissionTypesData.BaseData.Name.Trim();
                admissionTypesMstItem._admissionTypesMstData.BaseData.TypeId = _viewModel._admissionTypesData.BaseData.TypeId;
                admissionTypesMstItem._admissionTypesMstData.BaseData.ParentId = _viewModel._admissionTypesData.BaseData.ParentId;
                admissionTypesMstItem._admissionTypesMstData.BaseData.Code = _viewModel._admissionTypesData.BaseData.Code.Trim();
                admissionTypesMstItem._admissionTypesMstData.BaseData.Description = _viewModel._admissionTypesData.BaseData.Description.Trim();
                admissionTypesMstItem._admissionTypesMstData.BaseData.GroupId = _viewModel._admissionTypesData.BaseData.GroupId;
                admissionTypesMstItem._admissionTypesMstData.BaseData.RoleId = _viewModel._admissionTypesData.BaseData.RoleId;
                int count = 0;
                // The grid ends with an empty row for new entries, so only the first Count-1 rows
                // are copied. With three rows, counts 1 and 2 pass the check and the third, the
                // blank one, is left out.
                foreach (AdmissionTypeDocumentTypeData data in _viewModel._admissionTypesData.DocumentTypeDataSource)
                {
                    count++;
                    if (count < _viewModel._admissionTypesData.DocumentTypeDataSource.Count)
                    {
                        // The same row objects are added to the cached item, whereas
                        // EditMasterProcess copies rows into new objects.
                        admissionTypesMstItem._admissionTypesMstData.DocumentTypeDataSource.Add(data);
                    }
                }


                // The cache gets the new item before it is attached, so later lookups by Id can
                // find it.
                admissionTypeMstTreeViewItemList.Add(admissionTypesMstItem);

                if (_viewModel._admissionTypesData.GroupData.Id > 0)
                {
                    // The parent is looked up in the cache by the selected group's Id, and the new
                    // item is attached beneath it in the tree.
                    EducationManagementTreeViewItem ParentItem = admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(_viewModel._admissionTypesData.GroupData.Id)).ToList()[0];
                    ParentItem.Items.Add(admissionTypesMstItem);

                    // A new item that is itself a group is shown bold and joins GroupList. The
                    // combo is then rebound: a List raises no change notifications, so setting
                    // ItemsSource to null and back makes the ComboBox read it again.
                    if (admissionTypesMstItem._admissionTypesMstData.BaseData.GroupId == (int)LandevelEnums.MstGroup.Group)
                    {
                        admissionTypesMstItem.FontWeight = FontWeights.Bold;
                        MstType mstType = new MstType();
                        mstType.Id = masterId;
                        mstType.Name = admissionTypesMstItem._admissionTypesMstData.BaseData.Name;
                        _viewModel.GroupList.Add(mstType);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else admissionTypesMstItem.FontWeight = FontWeights.Normal;
                }
                else
                {
                    // With no group selected the new item goes to the root level of the tree.
                    admissionTypesMstItem.FontWeight = FontWeights.Normal;
                    masterTreeView.Items.Add(admissionTypesMstItem);
                }
                msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "Master Created Successfully.");
                // The new item is deselected, and the form is cleared back to create-new-master
                // mode for the next entry.
                admissionTypesMstItem.IsSelected = false;
                ClearAllControls();
            }
            else if (isNumeric && masterId == 0)
            {
                // A zero reply sends an ExistData lookup with the same XML; masterId ends up
                // holding the MstId of the last element returned.
                string retStr = dch.GetResultFromDataBase(LandevelEnums.SPName.spLookUpProcess.ToString(), mstXEle, LandevelEnums.TransType.ExistData.ToString());
                if (!string.IsNullOrEmpty(retStr))
                {
                    XElement dataXele = XElement.Parse(retStr);
                    foreach (XElement childEle in dataXele.Elements())
                    {
                        masterId = Convert.ToInt32(childEle.Attribute(LandevelEnums.MasterXAtt.MstId.ToString()).Value);
                    }
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "Enter Data Is Invalid.");
                txtName.Focus();
            }
        }

        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                // The record being edited is found in the cache by the Id that EditMasterProcess
                // loaded into the form.
                EducationManagementTreeViewItem updatedItem = admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(_viewModel._admissionTypesData.BaseData.Id)).ToList()[0];
                // A group keeps its stored ParentId, while a master takes the Id of the group
                // chosen in the combo as its parent.
                if (updatedItem._admissionTypesMstData.BaseData.GroupId == (int)LandevelEnums.MstGroup.Group)
                {
                    _viewModel._admissionTypesData.BaseData.ParentId = updatedItem._admissionTypesMstData.BaseData.ParentId;
                }
                else _viewModel._admissionTypesData.BaseData.ParentId = _viewModel._admissionTypesData.GroupData.Id;
                XElement mstXEle = _viewModel.AdmissionTypeMstXElementData();
                string retVal = dch.GetResultFromDataBase(LandevelEnums.SPName.spMasters.ToString(), mstXEle, LandevelEnums.TransType.Update.ToString());
                // An empty reply means the update succeeded. A non-empty reply leaves the cached
                // item unchanged and only returns focus to the name box.
                if (string.IsNullOrEmpty(retVal))
                {
                    updatedItem.Header = _viewModel._admissionTypesData.BaseData.Name.Trim();
                    updatedItem._admissionTypesMstData.BaseData.Name = _viewModel._admissionTypesData.BaseData.Name.Trim();
                    updatedItem._admissionTypesMstData.BaseData.Code = _viewModel._admissionTypesData.BaseData.Code.Trim();
                    updatedItem._admissionTypesMstData.BaseData.Description = _viewModel._admissionTypesData.BaseData.Description.Trim();
                    updatedItem._admissionTypesMstData.BaseData.GroupId = _viewModel._admissionTypesData.BaseData.GroupId;
                    updatedItem._admissionTypesMstData.BaseData.RoleId = _viewModel._admissionTypesData.BaseData.RoleId;
                    // The cached rows are cleared here and refilled from the form below, without
                    // its trailing blank row.
                    updatedItem._admissionTypesMstData.DocumentTypeDataSource.Clear();
                    // The item is moved in the tree only when its parent changed. It leaves its
                    // old parent, or the root level when that parent is not in the cache, and
                    // joins the new parent found in the cache, or the root when no group is set.
                    if (updatedItem._admissionTypesMstData.BaseData.ParentId != _viewModel._admissionTypesData.BaseData.ParentId)
                    {
                        List<EducationManagementTreeViewItem> previousParent = admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(updatedItem.admissionTypesMstData.BaseData.ParentId)).ToList();
                        if (previousParent.Count > 0) previousParent[0].Items.Remove(updatedItem);
                        else masterTreeView.Items.Remove(updatedItem);

                        List<EducationManagementTreeViewItem> selectedParent = admissionTypeMstTreeViewItemList.Where(x => x.admissionTypesMstData.BaseData.Id.Equals(_viewModel._admissionTypesData.BaseData.ParentId)).ToList();
                        if (selectedParent.Count > 0) selectedParent[0].Items.Add(updatedItem);
                        else if (_viewModel._admissionTypesData.BaseData.Group.Id == 0)
                        {
                            masterTreeView.Items.Add(updatedItem);
                        }

                    }
                    // This runs after the move because the move compares the cached ParentId with
                    // the new one; a master's cached ParentId is updated only afterwards.
                    if (updatedItem._admissionTypesMstData.BaseData.GroupId != (int)LandevelEnums.MstGroup.Group)
                    {
                        updatedItem.admissionTypesMstData.BaseData.ParentId = _viewModel._admissionTypesData.GroupData.Id;
                    }
                    // The same trailing-row rule as for inserts applies: for form rows [A, B,
                    // blank], A and B are added to the cached item.
                    if (_viewModel._admissionTypesData.DocumentTypeDataSource.Count > 0)
                    {
                        int count = 0;
                        foreach (AdmissionTypeDocumentTypeData data in _viewModel._admissionTypesData.DocumentTypeDataSource)
                        {
                            count++;
                            if (count < _viewModel._admissionTypesData.DocumentTypeDataSource.Count)
                            {
                                updatedItem._admissionTypesMstData.DocumentTypeDataSource.Add(data);
                            }
                        }

                    }
                    msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "Master Updated Successfully.");
                    // Edit mode ends, and the form returns to creating a new master once the tree
                    // item is deselected.
                    editMode = false;

                    updatedItem.IsSelected = false;
                    ClearAllControls();
                }
                else txtName.Focus();
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.ErrorMessageBox, ex.Message);
            }
        }

        /*Editing Master Content*/

        private void EditMasterProcess()
        {
            try
            {
                // With no tree item selected, nothing happens.
                if (masterTreeView.SelectedItem != null)
                {
                    // The form is cleared before the selected record's values are loaded into it.
                    ClearAndFocus();
                    editMode = true;
                    EducationManagementTreeViewItem selectedItem = (masterTreeView.SelectedItem as EducationManagementTreeViewItem);
                    // Masters are edited in this form. Any other GroupId goes to the group dialog
                    // through GroupCreationORUpdationProcess, which sees editMode as true and
                    // therefore opens in update mode.
                    if (selectedItem._admissionTypesMstData.BaseData.GroupId == (int)LandevelEnums.MstGroup.Master)
                    {
                        // The mandatory marker and the enabled group combo tell the user a master
                        // must stay under a group.
                        lblGroupMandatory.Text = "*";
                        comboGroup.IsEnabled = true;
                        lblMessage.Text = "Edit Master";
                        _viewModel._admissionTypesData.BaseData.Id = selectedItem._admissionTypesMstData.BaseData.Id;
                        _viewModel._admissionTypesData.BaseData.TypeId = selectedItem._admissionTypesMstData.BaseData.TypeId;
                        _viewModel._admissionTypesData.BaseData.Name = selectedItem._admissionTypesMstData.BaseData.Name;
                        _viewModel._admissionTypesData.BaseData.Code = selectedItem._admissionTypesMstData.BaseData.Code;
                        _viewModel._admissionTypesData.BaseData.Description = selectedItem._admissionTypesMstData.BaseData.Description;
                        _viewModel._admissionTypesData.BaseData.GroupId = selectedItem._admissionTypesMstData.BaseData.GroupId;

                        // Rows are copied into new objects, so edits in the grid do not reach the
                        // cached item until UpdateProcessForTheEditedMst writes them back.
                        _viewModel._admissionTypesData.DocumentTypeDataSource.Clear();

                        if (selectedItem._admissionTypesMstData.DocumentTypeDataSource.Count > 0)
                        {
                            foreach (AdmissionTypeDocumentTypeData data in selectedItem._admissionTypesMstData.DocumentTypeDataSource)
                            {
                                AdmissionTypeDocumentTypeData newData = new AdmissionTypeDocumentTypeData();
                                newData.DocumentType = data.DocumentType;
                                newData.Details = data.Details;
                                _viewModel._admissionTypesData.DocumentTypeDataSource.Add(newData);
                            }
                            // Both branches append one blank row, giving the user a row to type
                            // into; the save code skips this last row.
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
                msh.MessageBox(LandevelEnums.MessageType.ErrorMessageBox, ex.Message);
            }
        }

        public void ApplyCreateNewMasterData()
        {
            // Resets the form to master entry: the group label shows as mandatory and GroupId is
            // set to Master, which EnteredDataIsValid reads to require a group.
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._admissionTypesData.BaseData.GroupId = Convert.ToInt32(LandevelEnums.MstGroup.Master);
        }

        /*DataGrid RowEditEndingProcess*/

        void dgDocumentType_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgDocumentTypeRowEditEndingProcess(sender as DataGrid, e);
        }

        private void dgDocumentTypeRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // CanAddNewRow returns false when the last row it examines has a positive document
            // type Id that is either unique or the first of its duplicates. A new blank row is
            // then appended and focus moves to that row's first cell.
            if (!CanAddNewRow())
            {
                _viewModel._admissionTypesData.DocumentTypeDataSource.Add(new AdmissionTypeDocumentTypeData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        private bool CanAddNewRow()
        {
            // validated is overwritten for every row, so the returned value is the outcome for the
            // last row examined; earlier rows only get their ErrorLabel and ToolTip updated.
            bool validated = true;
            int count = 0;

            foreach (AdmissionTypeDocumentTypeData documentData in _viewModel._admissionTypesData.DocumentTypeDataSource)
            {
                count++;
                // _list gathers the rows whose DocumentType Id equals this row's, including this
                // row, so a count of 1 means the type appears once.
                List<AdmissionTypeDocumentTypeData> _list = _viewModel._admissionTypesData.DocumentTypeDataSource.Where(x => x.DocumentType.Id.Equals(documentData.DocumentType.Id)).ToList();
                // A positive, unique Id is a valid row, and any earlier error marks on it are
                // cleared.
                if (documentData.DocumentType.Id > 0 && _list.Count <= 1)
                {
                    validated = false;
                    documentData.ErrorLabel = "";
                    documentData.ToolTip = "";
                }
                else if (documentData.DocumentType.Id < 0)
                {
                    validated = true;
                    documentData.ErrorLabel = "*";

                    documentData.ToolTip = "Please Enter Subject";
                }
                else if (_list.Count > 1)
                {
                    // For a repeated type, the row's 1-based position among its duplicates
                    // decides. In rows [X with Id 5, Y with Id 5], X has position 1 and stays
                    // clear, while Y has position 2 and is flagged as already existing.
                    int rowCount = 0, _extraCount = 0;
                    foreach (AdmissionTypeDocumentTypeData _data in _list)
                    {
                        _extraCount++;
                        if (_data == documentData)//To finding Duplicate Row Count
                        {
                            rowCount = _extraCount;
                        }
                    }
                    if (rowCount > 1)
                    {
                        validated = true;
                        documentData.ErrorLabel = "*";
                        documentData.ToolTip = "Subject Already Exists";
                    }
                    else
                    {
                        validated = false;
                        documentData.ErrorLabel = "";
                        documentData.ToolTip = "";
                    }
                }
                else if (documentData.DocumentType.Id < 0)
                {
                    validated = true;
                    documentData.ErrorLabel = "*";
                    documentData.ToolTip = "Please Enter subject";
                }
                else
                {
                    // Other rows, such as a single row with Id 0, set validated to true, and then
                    // no new blank row is appended.
                    validated = true;
                }
                count++;
                if (count == _viewModel._admissionTypesData.DocumentTypeDataSource.Count)
                {
                    // When the counter reaches the collection's Count, the final row is taken as
                    // the new entry. If its document type has no name, its error marks are cleared
                    // so an untouched blank row is not flagged.
                    AdmissionTypeDocumentTypeData newAddedData = _viewModel._admissionTypesData.DocumentTypeDataSource[_viewModel._admissionTypesData.DocumentTypeDataSource.Count - 1];
                    if (string.IsNullOrEmpty(newAddedData.DocumentType.Name))
                    {
                        newAddedData.ErrorLabel = "";
                        newAddedData.ToolTip = "";
                    }
                }
            }

            return validated;
        }

        /*DataGrid LoadingRowProcess*/

        void dgDocumentType_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based positions: the row at index 0 is labelled 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /*Deleting Selected DocumentType DataGridRowData*/

        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteFeeStructureDataGridRowData();
        }

        private void DeleteFeeStructureDataGridRowData()
        {
            // Selection switches to full rows for the deletion and back to CellOrRowHeader at the
            // end. The row removed is the one holding the current cell.
            dgDocumentType.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._admissionTypesData.DocumentTypeDataSource.Count > 0)
            {
                AdmissionTypeDocumentTypeData itemForRemoval = dgDocumentType.CurrentCell.Item as AdmissionTypeDocumentTypeData;
                // The row is removed only after the user answers Yes.
                if (msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "Are you sure, want to delete the Row?", LandevelEnums.MsgBtnCaption.Yes.ToString(), LandevelEnums.MsgBtnCaption.No.ToString()))
                {
                    // Deleting the only row replaces it with a blank one so the grid still has a
                    // row to type into. Otherwise the row is removed and the row headers are
                    // renumbered for the shorter collection.
                    if (_viewModel._admissionTypesData.DocumentTypeDataSource.Count == 1)
                    {
                        _viewModel._admissionTypesData.DocumentTypeDataSource.Remove(itemForRemoval);
                        _viewModel._admissionTypesData.DocumentTypeDataSource.Add(new AdmissionTypeDocumentTypeData());
                    }
                    else
                    {
                        _viewModel._admissionTypesData.DocumentTypeDataSource.Remove(itemForRemoval);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgDocumentType, _viewModel._admissionTypesData.DocumentTypeDataSource.Count);
                    }
                    msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "Row Deleted Successfully");
                }
            }
            dgDocumentType.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgDocumentType.Focus();
        }

        /*Master TypeId*/

        public int MasterTypeId
        {
            get { return _masterTypeId; }
            set { _masterTypeId = value; }
        }

        public bool SaveConfiguration()
        {
            // Passes this master type to MasterConfigurationHelper; false is returned whatever
            // that call did.
            Helpers.MasterConfigurationHelper mcfh = new Helpers.MasterConfigurationHelper();
            mcfh.ConfigurationInMaster(_masterTypeId);
            return false;
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click opens the selected tree item for editing, the same as the Edit menu
            // item.
            EditMasterProcess();
        }

        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        /*Creating New Master*/

        public void CreateNewMaster()
        {
            // Starts a new master: the form is cleared, edit mode ends, and when a tree item is
            // selected its name is put into the group combo as the proposed group.
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem._admissionTypesMstData.BaseData.Name;
            }
        }

        public void Refresh()
        {
            // Both refresh paths rebuild the tree from the in-memory cache, not from the database.
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, admissionTypeMstTreeViewItemList);
        }

        /*Refreshing Process*/

        private void RefreshProcess()
        {
            ClearAndFocus();
            editMode = false;
            // Clearing GroupData empties the group selection; the search box and the create-mode
            // labels are reset as well.
            _viewModel._admissionTypesData.GroupData = null;
            txtSearch.Text = string.Empty;
            ApplyCreateNewMasterData();
        }

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, admissionTypeMstTreeViewItemList);
        }

        public void ClearAllControls()
        {
            // Used after a successful save or update: it runs ClearAndFocus, drops the group
            // selection, and returns the form to master creation.
            ClearAndFocus();
            _viewModel._admissionTypesData.GroupData = null;
            ApplyCreateNewMasterData();
        }

        public void ClearAndFocus()
        {
            // Resets the view model through its own ClearingValues, puts focus in the name box,
            // and enables the group combo again.
            _viewModel.ClearingValues();
            txtName.Focus();
            comboGroup.IsEnabled = true;
        }

        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            EditMasterProcess();
        }

        /*Inactive Master*/

        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                // Only an item with no children in the tree can be made inactive; otherwise a
                // message says that child masters exist.
                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "Are you sure Inactive the Master?", LandevelEnums.MsgBtnCaption.Yes.ToString(), LandevelEnums.MsgBtnCaption.No.ToString()))
                    {
                        // The form is reset before the request is sent, so a record half-edited in
                        // the form cannot be saved against an inactive item.
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "Please Select the Master");
            }
        }

        private void InactivationProcess(EducationManagementTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem._admissionTypesMstData.BaseData.Id;
                XElement mstXEle = new XElement(LandevelEnums.MasterXEle.Mst.ToString(), new XElement(LandevelEnums.MasterXEle.MstData.ToString(), new XAttribute(LandevelEnums.MasterXAtt.MstId.ToString(), mstId)));
                // IsUsedInTransaction is sent with the item's MstId. An empty reply lets the
                // inactivation go ahead; a non-empty reply leaves the item as it is, with no
                // message.
                string retVal = dch.GetResultFromDataBase(LandevelEnums.SPName.spLookUpProcess.ToString(), mstXEle, LandevelEnums.TransType.IsUsedInTransaction.ToString());
                if (string.IsNullOrEmpty(retVal))
                {
                    // The cached flag is set, so a later rebuild from the cache leaves this item
                    // out.
                    selectedItem._admissionTypesMstData.BaseData.Inactive = 1;
                    if (selectedItem._admissionTypesMstData.BaseData.GroupId == (int)LandevelEnums.MstGroup.Group)
                    {
                        // An inactivated group is also removed from GroupList, and the combo is
                        // rebound so it can no longer be chosen.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem._admissionTypesMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    // An item with a parent is detached from its tree parent, and a root from the
                    // tree itself.
                    if (selectedItem._admissionTypesMstData.BaseData.ParentId > 0)
                    {
                        EducationManagementTreeViewItem parent = (EducationManagementTreeViewItem)selectedItem.Parent;
                        parent.Items.Remove(selectedItem);
                    }
                    else masterTreeView.Items.Remove(selectedItem);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.ErrorMessageBox, ex.Message);
            }
        }

        /*Moving Master To Another Parent*/

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                // Resets the form before the move dialog opens, so no edit is still pending.
                RefreshProcess();
                // This entry, built with 0 and this caption, is the option of moving the item to
                // the root level.
                BaseMstTreeViewItem directParent = new BaseMstTreeViewItem(0, "Add this Master as a direct Parent");
                List<BaseMstTreeViewItem> mstTreeItemList = new List<BaseMstTreeViewItem>();
                EducationManagementTreeViewItem moveMasterItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                long mstId = moveMasterItem._admissionTypesMstData.BaseData.Id;

                string currentParentName = string.Empty;
                // Candidate parents start at the root: every root item is offered, and groups
                // nested under root groups with children are collected through
                // AddingMstTreeItemToMstTreeItemList, each before the group that contains it.
                foreach (EducationManagementTreeViewItem item in masterTreeView.Items)
                {
                    if (item._admissionTypesMstData.BaseData.GroupId == (int)LandevelEnums.MstGroup.Group)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList);
                        }
                    }
                    BaseMstTreeViewItem baseItem = new BaseMstTreeViewItem(0, string.Empty);
                    baseItem.BaseData = item._admissionTypesMstData.BaseData;
                    mstTreeItemList.Add(baseItem);
                }

                // For an item that has a parent, the root-level option is offered only if the item
                // is a group, and its current parent is removed from the choices.
                if (moveMasterItem._admissionTypesMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem._admissionTypesMstData.BaseData.GroupId == (int)LandevelEnums.MstGroup.Group)
                    {
                        mstTreeItemList.Add(directParent);
                    }
                    currentParentName = ((EducationManagementTreeViewItem)moveMasterItem.Parent)._admissionTypesMstData.BaseData.Name;
                    EducationManagementTreeViewItem parentItem = (EducationManagementTreeViewItem)moveMasterItem.Parent;
                    List<BaseMstTreeViewItem> removalItem = mstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem._admissionTypesMstData.BaseData.Id)).ToList();
                    if (removalItem.Count > 0) mstTreeItemList.Remove(removalItem[0]);
                }

                // The item itself is removed from the choices, so it cannot become its own parent.
                List<BaseMstTreeViewItem> removalItem1 = mstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem._admissionTypesMstData.BaseData.Id)).ToList();
                if (removalItem1.Count > 0) mstTreeItemList.Remove(removalItem1[0]);

                MoveMastersWindow moveMastersWindow = new MoveMastersWindow(mstTreeItemList);
                moveMastersWindow.txtMasterName.Text = moveMasterItem._admissionTypesMstData.BaseData.Name;
                moveMastersWindow.txtCurrentParent.Text = currentParentName;

                // The dialog is modal; its flags are read once it closes.
                moveMastersWindow.cwin.ShowDialog();

                if (moveMastersWindow.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = moveMastersWindow.NewParentBaseMstTreeItem;
                    // The chosen parent is looked up in the cache by Id; when nothing matches, a
                    // newly constructed item is passed on instead.
                    List<EducationManagementTreeViewItem> list = admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    EducationManagementTreeViewItem expectedNewParentItem = new EducationManagementTreeViewItem();
                    if (list.Count > 0) { expectedNewParentItem = list[0]; }
                    if (newParentItem.BaseData.Name == directParent.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(mstId, currentParentName, expectedNewParentItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(mstId, currentParentName, expectedNewParentItem);
                    }
                }
                else
                {
                    // Closing the dialog with OK but without a move opens the whole move flow
                    // again, from a fresh candidate list.
                    if (moveMastersWindow.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }
                // The moved item is deselected so the next action starts with no selection.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "Please Select the Master");
            }
        }

        /*Adding MstTreeItem To MstTreeItemList*/

        private void AddingMstTreeItemToMstTreeItemList(EducationManagementTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // Collects the groups beneath item, depth first. A group whose ParentId is the
            // selected item's Id is skipped together with its descendants, so the item cannot be
            // moved below its own children. Only group children are added; masters beneath them
            // are passed over.
            EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (EducationManagementTreeViewItem childItem in item.Items)
                {
                    if (childItem._admissionTypesMstData.BaseData.GroupId == (int)LandevelEnums.MstGroup.Group)
                    {
                        if (childItem._admissionTypesMstData.BaseData.ParentId != selectedItem._admissionTypesMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(childItem, mstTreeItemList);
                            BaseMstTreeViewItem baseItem = new BaseMstTreeViewItem(0, string.Empty);
                            baseItem.BaseData = childItem._admissionTypesMstData.BaseData;
                            mstTreeItemList.Add(baseItem);
                        }
                    }
                }
            }
        }

        /*Moving Master To The New Selected Parent*/

        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, EducationManagementTreeViewItem newParentTreeItem)
        {
            try
            {
                // The request carries MstId and the new ParentId. An empty reply from MoveMaster
                // means the move succeeded, and only then is the tree changed.
                XElement mstXEle = new XElement(LandevelEnums.MasterXEle.Mst.ToString(), new XElement(LandevelEnums.MasterXEle.MstData.ToString(), new XAttribute(LandevelEnums.MasterXAtt.MstId.ToString(), mstId), new XAttribute(LandevelEnums.MasterXAtt.ParentId.ToString(), newParentTreeItem._admissionTypesMstData.BaseData.Id)));
                string retVal = dch.GetResultFromDataBase(LandevelEnums.SPName.spLookUpProcess.ToString(), mstXEle, LandevelEnums.TransType.MoveMaster.ToString());
                if (string.IsNullOrEmpty(retVal))
                {
                    EducationManagementTreeViewItem movingItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    // A non-empty oldParentName means the item sat under a parent, so it is
                    // detached from that parent; otherwise it is removed from the root level.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        EducationManagementTreeViewItem previousSelectedParent = (EducationManagementTreeViewItem)movingItem.Parent;
                        previousSelectedParent.Items.Remove(movingItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(movingItem);
                    }
                    List<EducationManagementTreeViewItem> list = admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(mstId)).ToList();
                    // The cached ParentId takes the new parent's Id. A nonzero Id then attaches
                    // the item under the new parent, and zero attaches it at the root.
                    list[0]._admissionTypesMstData.BaseData.ParentId = newParentTreeItem._admissionTypesMstData.BaseData.Id;
                    if (newParentTreeItem._admissionTypesMstData.BaseData.Id != 0)
                    {
                        List<EducationManagementTreeViewItem> list1 = admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(mstId)).ToList();
                        list1[0]._admissionTypesMstData.BaseData.ParentId = newParentTreeItem._admissionTypesMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(movingItem);
                    }
                    else
                    {
                        List<EducationManagementTreeViewItem> list2 = admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(mstId)).ToList();
                        list2[0]._admissionTypesMstData.BaseData.ParentId = newParentTreeItem._admissionTypesMstData.BaseData.Id;
                        masterTreeView.Items.Add(movingItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.ErrorMessageBox, ex.Message);
            }
        }

        /*Show Inactive Masters*/

        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        private void ShowInactiveMastersProcess()
        {
            try
            {
                // Resets the form, then asks for the inactive masters of this type; an empty reply
                // only shows a message.
                RefreshProcess();
                XElement mstXEle = new XElement(LandevelEnums.MasterXEle.Mst.ToString(), new XElement(LandevelEnums.MasterXEle.MstData.ToString(), new XAttribute(LandevelEnums.MasterXAtt.TypeId.ToString(), MasterTypeId)));
                string retVal = dch.GetResultFromDataBase(LandevelEnums.SPName.spLookUpProcess.ToString(), mstXEle, LandevelEnums.TransType.GetInactiveMastersUsingTypeId.ToString());
                if (!string.IsNullOrEmpty(retVal))
                {
                    XElement dataXele = XElement.Parse(retVal);
                    // The dialog gets the raw reply and lets the user choose items to resume.
                    ShowInactiveMastersWindow inactiveMastersWindow = new ShowInactiveMastersWindow(dataXele, MasterTypeId);
                    inactiveMastersWindow.cwin.ShowDialog();
                    if (inactiveMastersWindow.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> list = inactiveMastersWindow.BaseMstTreeViewItemList;
                        if (list != null && list.Count > 0)
                        {
                            // The chosen items are turned into a single XML request for
                            // ResumeFromInactive.
                            XElement mstXEle1 = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(list);
                            string retVal1 = dch.GetResultFromDataBase(LandevelEnums.SPName.spLookUpProcess.ToString(), mstXEle1, LandevelEnums.TransType.ResumeFromInactive.ToString());
                            if (string.IsNullOrEmpty(retVal1))
                            {
                                foreach (BaseMstTreeViewItem item in list)
                                {
                                    // On success the cached Inactive flags are cleared, and the
                                    // tree and the group list are rebuilt from the cache, so
                                    // resumed items and groups appear again.
                                    List<EducationManagementTreeViewItem> list1 = admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList();
                                    list1[0]._admissionTypesMstData.BaseData.Inactive = 0;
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
                        // Closing with OK but without resuming anything opens the inactive list
                        // again.
                        if (inactiveMastersWindow.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.ErrorMessageBox, ex.Message);
            }
        }

        /*Key Down for Renaming the Master*/

        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 in the tree starts a rename, the same as the Rename menu item.
            if (e.Key == Key.F2)
            {
                RenameProcess();
            }
        }

        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }

        /*Rename For To change the Master Name*/

        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    // Resets the form before renaming so no edit is pending; the name shown in the
                    // dialog is taken from the tree item's header.
                    RefreshProcess();
                    EducationManagementTreeViewItem renamebleItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    RenameMastersWindow renameMastersWindow = new RenameMastersWindow();
                    long mstId = renamebleItem._admissionTypesMstData.BaseData.Id;
                    string currentName = ((EducationManagementTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    renameMastersWindow.txtCurrentName.Text = currentName.Trim();
                    renameMastersWindow.cwin.ShowDialog();
                    if (renameMastersWindow.renameClicked)
                    {
                        // The duplicate check runs with the edit flag set to true and the item's
                        // own Id. A duplicate skips the rename without a message from this method.
                        if (!new MstHelper().DuplicateMasterExists(renameMastersWindow.NewName,
                             renamebleItem._admissionTypesMstData.BaseData.TypeId, true, renamebleItem._admissionTypesMstData.BaseData.Id))
                        {
                            // An empty reply means the rename succeeded. The header and the cached
                            // name are then updated, and for a group its GroupList entry too, with
                            // the combo rebound so it shows the new name.
                            string retVal = RenameDataProcess(mstId, renameMastersWindow.NewName);
                            if (string.IsNullOrEmpty(retVal))
                            {
                                renamebleItem.Header = renameMastersWindow.NewName;
                                renamebleItem._admissionTypesMstData.BaseData.Name = renameMastersWindow.NewName;
                                if (renamebleItem._admissionTypesMstData.BaseData.GroupId == (int)LandevelEnums.MstGroup.Group)
                                {
                                    List<MstType> list = _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem._admissionTypesMstData.BaseData.Id)).ToList();
                                    list[0].Name = renameMastersWindow.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Closing with OK but without renaming opens the rename dialog again.
                        if (renameMastersWindow.cwin.OKClicked)
                        {
                            RenameProcess();
                        }
                    }
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.ErrorMessageBox, ex.Message);
            }
        }

        /*Rename Data*/

        private string RenameDataProcess(long mstId, string newName)
        {
            // The request carries the item's MstId and the new name, and is sent through
            // spLookUpProcess with the Rename transaction.
            XElement mstXEle = new XElement(LandevelEnums.MasterXEle.Mst.ToString(), new XElement(LandevelEnums.MasterXEle.MstData.ToString(), new XAttribute(LandevelEnums.MasterXAtt.MstId.ToString(), mstId), new XAttribute(LandevelEnums.MasterXAtt.Name.ToString(), newName)));

            return dch.GetResultFromDataBase(LandevelEnums.SPName.spLookUpProcess.ToString(), mstXEle, LandevelEnums.TransType.Rename.ToString());
        }
        /*New Group Content Preparation*/

        public void CreateGroup()
        {
            // Deselecting after the reset means GroupCreationORUpdationProcess finds no selected
            // item and opens the group dialog without a preset parent.
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }

        public void CreateMaster()
        {
            // The same reset and deselection as CreateGroup, but it ends in master creation mode
            // instead of opening the group dialog.
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }

        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                // The context menu becomes visible and is set up for the kind of item clicked;
                // with nothing selected, its items are collapsed instead.
                contextMenuTreeView.Visibility = Visibility.Visible;
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                // GroupId 1 selects the group menu layout; other values select the master layout.
                if (selectedItem._admissionTypesMstData.BaseData.GroupId == 1)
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

        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                // The combo is cleared, then set to the group whose Id equals the clicked item's
                // ParentId if that group is in GroupList. Root items have no match and leave
                // GroupData as it was.
                comboGroup.SelectedIndex = -1;
                if (selectedItem._admissionTypesMstData.BaseData.GroupId == 1)
                {
                    List<MstType> typeList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem._admissionTypesMstData.BaseData.ParentId)).ToList();
                    if (typeList.Count > 0)
                    {
                        _viewModel._admissionTypesData.GroupData = typeList[0];
                    }
                }
                else
                {
                    long Id = selectedItem._admissionTypesMstData.BaseData.ParentId;
                    List<MstType> typeList = _viewModel.GroupList.Where(x => x.Id.Equals(Id)).ToList();
                    if (typeList.Count > 0)
                    {
                        _viewModel._admissionTypesData.GroupData = typeList[0];
                    }
                }
            }
        }

        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;
            GroupCreationORUpdationProcess();
            // After the dialog closes, the group combo shows the name of the selected tree item,
            // if there is one.
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem._admissionTypesMstData.BaseData.Name;
            }
        }

        /*Group Controller*/

        public void GroupCreationORUpdationProcess()
        {
            // In edit mode the selected item's data goes to CommonGroupMasterUC. After OK with a
            // save, the returned fields are copied into the cached item, its GroupList entry is
            // renamed, and editMode is reset whatever the dialog returned.
            if (editMode)
            {
                EducationManagementTreeViewItem updatedItem = masterTreeView.SelectedItem as EducationManagementTreeViewItem;
                if (updatedItem != null)
                {
                    CommonGroupMasterUC ucMasterGroup = new CommonGroupMasterUC(_masterTypeId, _viewModel.GroupList, editMode, new MstType(), updatedItem._admissionTypesMstData.BaseData);
                    // OKClicked and isSaveOrUpdate are read straight after the dialog is
                    // constructed.
                    if (ucMasterGroup.win.OKClicked)
                    {
                        if (ucMasterGroup.isSaveOrUpdate)
                        {
                            updatedItem.Header = ucMasterGroup._commonMstData.Name.Trim();
                            updatedItem._admissionTypesMstData.BaseData.Name = ucMasterGroup._commonMstData.Name.Trim();
                            updatedItem._admissionTypesMstData.BaseData.Code = ucMasterGroup._commonMstData.Code.Trim();
                            updatedItem._admissionTypesMstData.BaseData.TypeId = ucMasterGroup._commonMstData.TypeId;
                            updatedItem._admissionTypesMstData.BaseData.RoleId = ucMasterGroup._commonMstData.RoleId;
                            updatedItem._admissionTypesMstData.BaseData.Description = ucMasterGroup._commonMstData.Description.Trim();
                            updatedItem._admissionTypesMstData.DocumentTypeDataSource.Clear();

                            // For a non-group, the returned Group is copied before GroupId is
                            // overwritten, because this check reads the old GroupId.
                            if (updatedItem._admissionTypesMstData.BaseData.GroupId != (int)LandevelEnums.MstGroup.Group)
                            {
                                updatedItem._admissionTypesMstData.BaseData.Group = ucMasterGroup._commonMstData.Group;
                            }
                            updatedItem._admissionTypesMstData.BaseData.GroupId = ucMasterGroup._commonMstData.GroupId;

                            // The edited group's GroupList entry is renamed and the combo rebound
                            // so it shows the new name.
                            List<MstType> _list = _viewModel.GroupList.Where(x => x.Id.Equals(updatedItem._admissionTypesMstData.BaseData.Id)).ToList();
                            _list[0].Name = updatedItem._admissionTypesMstData.BaseData.Name;
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                editMode = false;
            }
            else
            {
                CommonMstData data = new CommonMstData();
                // In create mode with a tree item selected, that item's GroupList entry is preset
                // as the parent of the new group.
                if (masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem updatedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    data.Group = new ListHelper().GetMstTypeDataByGivenList(updatedItem._admissionTypesMstData.BaseData.Id, _viewModel.GroupList);
                }
                CommonGroupMasterUC ucMasterGroup = new CommonGroupMasterUC(_masterTypeId, _viewModel.GroupList, editMode, data.Group, new CommonMstData());
                if (ucMasterGroup.win.OKClicked)
                {
                    if (ucMasterGroup.isSaveOrUpdate)
                    {
                        EducationManagementTreeViewItem admissionTypesMstItem = new EducationManagementTreeViewItem();
                        admissionTypesMstItem._admissionTypesMstData.BaseData.Id = ucMasterGroup._commonMstData.Id;
                        admissionTypesMstItem._admissionTypesMstData.BaseData.Name = ucMasterGroup._commonMstData.Name.Trim();
                        admissionTypesMstItem.Header = ucMasterGroup._commonMstData.Name.Trim();
                        admissionTypesMstItem._admissionTypesMstData.BaseData.ParentId = ucMasterGroup._commonMstData.ParentId;
                        admissionTypesMstItem._admissionTypesMstData.BaseData.Code = ucMasterGroup._commonMstData.Code.Trim();
                        admissionTypesMstItem._admissionTypesMstData.BaseData.Description = ucMasterGroup._commonMstData.Description.Trim();
                        admissionTypesMstItem._admissionTypesMstData.BaseData.GroupId = ucMasterGroup._commonMstData.GroupId;
                        admissionTypesMstItem._admissionTypesMstData.BaseData.TypeId = ucMasterGroup._commonMstData.TypeId;
                        admissionTypesMstItem._admissionTypesMstData.BaseData.RoleId = ucMasterGroup._commonMstData.RoleId;
                        // The new group joins the cache before it is attached, and is shown bold
                        // like other groups.
                        admissionTypeMstTreeViewItemList.Add(admissionTypesMstItem);

                        admissionTypesMstItem.FontWeight = FontWeights.Bold;

                        // A new group with a parent group goes beneath that parent when the parent
                        // is in the cache; with no parent it becomes a root.
                        if (ucMasterGroup._commonMstData.Group.Id > 0)
                        {
                            List<EducationManagementTreeViewItem> parentlist = admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(ucMasterGroup._commonMstData.Group.Id)).ToList();
                            if (parentlist != null && parentlist.Count > 0)
                            {
                                EducationManagementTreeViewItem updatedItem = admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(ucMasterGroup._commonMstData.Group.Id)).ToList()[0];
                                updatedItem.Items.Add(admissionTypesMstItem);
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(admissionTypesMstItem);
                        }

                        // The new group also joins GroupList, so masters can be assigned to it
                        // straight away.
                        MstType mstType = new MstType();
                        mstType.Id = ucMasterGroup._commonMstData.Id;
                        mstType.Name = ucMasterGroup._commonMstData.Name;
                        _viewModel.GroupList.Add(mstType);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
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
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }

        /*Searching The Master Name*/

        public void SearchTheMaster()
        {
            // Matching is a case-insensitive substring test on the cached names, so inactive items
            // can also match.
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                List<EducationManagementTreeViewItem> list = admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                if (list.Count > 0)
                {
                    // Repeating the same text steps through the matches and wraps around. With
                    // three matches, the searches pick indexes 0, 1, 2 and then 0 again, because
                    // searchCount reaching the match count resets it to 0.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount++;
                    }
                    else
                    {
                        searchCount = 0;
                    }
                    if (searchCount >= list.Count)
                    {
                        searchCount = 0;
                    }
                    SelectTheSearchItem(list[searchCount]);
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    // With no match, a message is shown and any current selection is cleared.
                    msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "No matching names were found.");

                    if (masterTreeView.SelectedItem != null)
                    {
                        EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                        selectedItem.IsSelected = false;
                    }
                }
            }
            else
            {
                // An empty search box shows a prompt and clears any current selection.
                msh.MessageBox(LandevelEnums.MessageType.InformationMessageBox, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    selectedItem.IsSelected = false;
                }
            }
        }

        /*Selecting The Searched Item*/

        private void SelectTheSearchItem(EducationManagementTreeViewItem searchItem)
        {
            // The match is selected and its ancestors expanded; focus then returns to the search
            // box so pressing Enter again moves to the next match.
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            txtSearch.Focus();
        }

        private void SelectedItemParent(EducationManagementTreeViewItem item)
        {
            // Expands ancestors upward through the cache. For C under B under root A, the call for
            // C expands B and recurses for B, which expands A; A's parent is not in the cache, so
            // the recursion stops.
            List<EducationManagementTreeViewItem> parentList = admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(item._admissionTypesMstData.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                List<EducationManagementTreeViewItem> parentOflist = admissionTypeMstTreeViewItemList.Where(x => x._admissionTypesMstData.BaseData.Id.Equals(parentList[0]._admissionTypesMstData.BaseData.ParentId)).ToList();
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                if (parentOflist.Count > 0)
                {
                    SelectedItemParent(parentList[0]);
                }
            }
        }

    }
}
