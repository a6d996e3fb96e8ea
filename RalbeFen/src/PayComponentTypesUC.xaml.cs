/*
 * Edits a tree of pay component type entries in a WPF control, where entries with GroupId 1 act as
 * groups and entries with GroupId 0 are masters placed under a group. The constructor loads the
 * entries from the database as XML into the flat cache mstTreeViewItemList, but only when server
 * validation is on. It then builds the group combo list and the visible tree from that cache.
 * Save, update, inactivate, reactivate, move and rename each send an XElement through
 * DataConnHelper with a stored procedure name and a transaction type. Each then patches the cache,
 * the tree and GroupList in place rather than reloading. The shared flags editMode and isMaster
 * choose between insert and update and between master and group wording, so an edit or create
 * entry point has to run before SaveMaster.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using TalleTor.Helpers;
using TalleTor.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for PayComponentTypesUC.xaml
    /// </summary>
    public partial class PayComponentTypesUC : UserControl, IMaster
    {
        /// <summary>
        /// Type id sent as TypeId when entries are loaded and stamped on new entries; read and
        /// written through MasterTypeId.
        /// </summary>
        private int masterTypeId;
        /// <summary>
        /// Holds the record the form panels are bound to (_payComponentTypeMstData), plus GroupList
        /// and the combo lists, so writing fields on the record is how this class fills the form.
        /// </summary>
        public PayComponentTypeMstViewModel _viewModel;
        /// <summary>
        /// True after EditMasterProcess loads an entry into the form; SaveMaster then updates
        /// instead of inserting, MasterExists checks for duplicates only when the name changed, and
        /// GroupCreationORUpdationProcess opens its dialog in edit mode.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Only chooses the success message wording, "Master" or "Group"; ApplyCreateNewGroupData
        /// sets it false and ApplyCreateNewMasterData sets it back to true.
        /// </summary>
        private bool isMaster = true;
        /// <summary>
        /// Flat cache of the loaded entries. Parent links are kept as ParentId values, and the
        /// visible tree is rebuilt from this list. Lookups by Id anywhere in this class take the
        /// first match.
        /// </summary>
        private List<PayRollYearMstTreeViewItem> mstTreeViewItemList;
        private ConfigurationHelper ch;
        private ListHelper lh;
        private MSGHelper msh;
        private DataConnHelper dch;

        public PayComponentTypesUC()
        {
            InitializeComponent();
            masterTypeId = Convert.ToInt32(MstTypeId.PayrollComponentTypes); //1721
            _viewModel = new PayComponentTypeMstViewModel();
            dch = new DataConnHelper();
            mstTreeViewItemList = new List<PayRollYearMstTreeViewItem>();
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            // The cache is filled only when server validation reports true; otherwise it stays
            // empty, so the tree, the group combo and the duplicate-name checks all start with
            // nothing.
            if (new ModeHelper().GetServerValidation())
            {
                mstTreeViewItemList = GetMstTreeViewItemList();
            }
            // Must come after the cache is filled, because GetGroupList reads mstTreeViewItemList.
            _viewModel.GroupList = GetGroupList();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
            // Both panels get the same record instance, so the General and Properties fields edit
            // one object.
            ApplyDataContexts();
            ApplyComboBoxesItemsSource();
            comboGroup.ItemsSource = _viewModel.GroupList;
            // Starts in create-master mode: isMaster is true, the Group field is marked mandatory
            // and GroupId is 0.
            ApplyCreateNewMasterData();
            // Focus is set on Loaded because a WPF control cannot take keyboard focus before it is
            // part of a loaded visual tree.
            this.Loaded += PayComponentTypesUC_Loaded;
        }

        private void PayComponentTypesUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }

        private void ApplyComboBoxesItemsSource()
        {
            comboComponentType.ItemsSource = _viewModel.ComponentTypeList;
            comboMonetary.ItemsSource = _viewModel.MonetaryList;
            // Round-off types are fetched here from VoucherHelper and stored on the view model;
            // the component type and monetary lists are used as the view model already holds them.
            _viewModel.RoundOffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRountOffType.ItemsSource = _viewModel.RoundOffTypeList;
        }

        private void ApplyDataContexts()
        {
            wpGeneral.DataContext = _viewModel._payComponentTypeMstData;
            wpProperties.DataContext = _viewModel._payComponentTypeMstData;
        }

        /// <summary>
        /// Rebuilds the tree only when the list has entries; a null or empty list leaves the
        /// current tree items as they are instead of clearing them.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewItemList);
            }
        }

        /// <summary>
        /// Clears the tree, adds each active root, and fills in its children recursively. Items
        /// with GroupId 0 are shown in normal weight and any other GroupId in bold. An inactive
        /// root is skipped with its whole subtree, because children are only reached through their
        /// parent.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            try
            {
                treeView.Items.Clear();
                // Roots are the entries with ParentId 0. An entry whose ParentId names an id not
                // found in the list is never shown.
                List<PayRollYearMstTreeViewItem> parentLevelMstTreeViewItemList = mstTreeViewList.Where(x => x.PayComponentTypeMstData.BaseData.ParentId.Equals(0)).ToList();
                foreach (PayRollYearMstTreeViewItem parentItem in parentLevelMstTreeViewItemList)
                {
                    if (parentItem.PayComponentTypeMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        // Children are found by scanning the whole list for ParentId equal to this
                        // root's Id, so each level costs one pass over the cache.
                        List<PayRollYearMstTreeViewItem> childList = mstTreeViewList.Where(x => x.PayComponentTypeMstData.BaseData.ParentId.Equals(parentItem.PayComponentTypeMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }
                        if (parentItem.PayComponentTypeMstData.BaseData.GroupId == 0)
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
                throw ex;
            }
        }

        /// <summary>
        /// Replaces parentItem's children with the active entries from childList. For each one it
        /// looks up that entry's own children in the full list and descends. Example: A (Id 5), B
        /// (Id 8, ParentId 5) and C (ParentId 8) give A &gt; B &gt; C.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(PayRollYearMstTreeViewItem parentItem, List<PayRollYearMstTreeViewItem> childList, List<PayRollYearMstTreeViewItem> list)
        {
            try
            {
                // The same item objects are reused on every rebuild, so clearing first keeps a
                // refresh from appending the children a second time.
                parentItem.Items.Clear();
                foreach (PayRollYearMstTreeViewItem item in childList)
                {
                    if (item.PayComponentTypeMstData.BaseData.Inactive == 0)
                    {
                        // Each level sets bold or normal weight in the same way as the roots:
                        // GroupId 0 gives normal weight and any other GroupId gives bold.
                        parentItem.Items.Add(item);
                        List<PayRollYearMstTreeViewItem> childItemList = list.Where(x => x.PayComponentTypeMstData.BaseData.ParentId.Equals(item.PayComponentTypeMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childItemList, list);
                        }
                        if (item.PayComponentTypeMstData.BaseData.GroupId == 0)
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
                throw ex;
            }
        }

        /// <summary>
        /// Groups are the active entries with GroupId 1. The list is used as the source for the
        /// Group combo.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            // Only Id and Name are copied into each MstType, so later name changes to a group must
            // be written into GroupList separately. The update, rename and group dialog paths do
            // this by Id.
            List<MstType> result = new List<MstType>();
            List<PayRollYearMstTreeViewItem> treeViewGroupItems = mstTreeViewItemList.Where(x => x.PayComponentTypeMstData.BaseData.GroupId == 1 && x.PayComponentTypeMstData.BaseData.Inactive == 0).ToList();
            foreach (PayRollYearMstTreeViewItem item in treeViewGroupItems)
            {
                MstType mt = new MstType();
                mt.Id = item.PayComponentTypeMstData.BaseData.Id;
                mt.Name = item.PayComponentTypeMstData.BaseData.Name;
                result.Add(mt);
            }
            return result;
        }

        /// <summary>
        /// Sends &lt;Mst&gt;&lt;MstData TypeId=…/&gt;&lt;/Mst&gt; with SaveMstFull and the
        /// GetPayComponentTypeMstInfo transaction. It parses the reply and turns each top-level
        /// child element into one tree item. A null or empty reply gives an empty list.
        /// </summary>
        private List<PayRollYearMstTreeViewItem> GetMstTreeViewItemList()
        {
            try
            {
                List<PayRollYearMstTreeViewItem> mstTreeViewList = new List<PayRollYearMstTreeViewItem>();
                XElement mstXml = new XElement("Mst",
                                new XElement("MstData",
                                            new XAttribute("TypeId", MasterTypeId)));
                string result = dch.GetResultFromDataBase(Enum.GetName(typeof(SPName), SPName.SaveMstFull), mstXml,
                    Enum.GetName(typeof(TransType), TransType.GetPayComponentTypeMstInfo));
                if (!string.IsNullOrEmpty(result))
                {
                    // XElement.Parse throws on text that is not well-formed XML, and the exception
                    // is rethrown up to the constructor.
                    XElement mainEle = XElement.Parse(result);
                    // Only direct children of the reply's root element are read; nested elements
                    // are handled inside GetPayComponentTypesMstTreeViewItem.
                    foreach (XElement ele in mainEle.Elements())
                    {
                        PayRollYearMstTreeViewItem mstTree = GetPayComponentTypesMstTreeViewItem(ele, MasterTypeId);
                        mstTreeViewList.Add(mstTree);
                    }
                }
                return mstTreeViewList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps one XML element to a tree item. The attributes Name, MstId, ParentId, Code,
        /// Description, Inactive and GroupId are required: if one is missing, Attribute returns
        /// null and .Value throws, and a non-numeric id makes Convert throw. The optional child
        /// sections PayComponentType and PayComponentTypeFinanceInfo fill the payroll fields.
        /// </summary>
        public PayRollYearMstTreeViewItem GetPayComponentTypesMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            PayRollYearMstTreeViewItem mstTreeViewItem = new PayRollYearMstTreeViewItem();
            mstTreeViewItem.PayComponentTypeMstData.BaseData.TypeId = mstTypeId;
            // Header is the text shown in the tree. It comes from the same Name attribute as
            // BaseData.Name, and the save, update and rename paths keep the two equal.
            mstTreeViewItem.Header = mstXEle.Attribute("Name").Value;
            mstTreeViewItem.PayComponentTypeMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            mstTreeViewItem.PayComponentTypeMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            mstTreeViewItem.PayComponentTypeMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            mstTreeViewItem.PayComponentTypeMstData.BaseData.Name = mstXEle.Attribute("Name").Value;
            mstTreeViewItem.PayComponentTypeMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            mstTreeViewItem.PayComponentTypeMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            mstTreeViewItem.PayComponentTypeMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            // An element with no children keeps the default payroll field values of a new item.
            if (mstXEle.HasElements)
            {
                foreach (XElement childEle in mstXEle.Elements())
                {
                    if (childEle.Name == "PayComponentType")
                    {
                        // Each row in the section overwrites the same fields, so if there are
                        // several rows only the last one's values remain.
                        foreach (XElement grandChildEle in childEle.Elements())
                        {
                            mstTreeViewItem.PayComponentTypeMstData.ComponentType = grandChildEle.Attribute("ComponentType").Value;
                            mstTreeViewItem.PayComponentTypeMstData.IsTimeDependant = Convert.ToInt32(grandChildEle.Attribute("TimeDependent").Value);
                            mstTreeViewItem.PayComponentTypeMstData.Monetary = grandChildEle.Attribute("Monetary").Value;
                            // RoundOffType is stored as what lh.GetMstTypeData returns for the raw
                            // attribute text, not as the text itself.
                            mstTreeViewItem.PayComponentTypeMstData.RoundOffType = lh.GetMstTypeData(grandChildEle.Attribute("RoundOffTypeId").Value);
                            // This Description belongs to the payroll part of the record and is
                            // separate from BaseData.Description read above.
                            mstTreeViewItem.PayComponentTypeMstData.Description = grandChildEle.Attribute("Description").Value;
                        }
                    }
                    else if (childEle.Name == "PayComponentTypeFinanceInfo")
                    {
                        foreach (XElement grandChildEle in childEle.Elements())
                        {
                            mstTreeViewItem.PayComponentTypeMstData.Comments = grandChildEle.Attribute("Comments").Value;
                        }
                    }
                }
            }
            return mstTreeViewItem;
        }

        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        /// <summary>
        /// Validates the form, then inserts when editMode is false or updates the loaded entry
        /// otherwise. It returns 1 whether or not validation passed or the database call worked, so
        /// the return value does not report the outcome; messages are shown inside the called
        /// methods.
        /// </summary>
        public int SaveMaster()
        {
            if (EnteredDataIsValid())
            {
                if (!editMode)
                {
                    SaveProcessForTheNewlyCreatedMst();
                }
                else
                {
                    editMode = true;
                    UpdateProcessForTheEditedMst();
                }
            }
            return 1;
        }

        /// <summary>
        /// Inserts a new master or group. The parent is the selected group's Id, or 0 for a root. A
        /// new id is taken from ConfigurationHelper before sending, and the reply is expected to be
        /// the stored id as text. Only a positive number counts as success; any other reply leaves
        /// the form and tree unchanged without a message.
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst()
        {
            long parentId = 0;
            // GroupData is the value bound to the Group combo. It is read through .Id, so it has
            // to be set when this runs; RefreshProcess and ClearAllControls set it to null.
            if (_viewModel._payComponentTypeMstData.GroupData.Id > 0)
            {
                parentId = _viewModel._payComponentTypeMstData.GroupData.Id;
            }
            _viewModel._payComponentTypeMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._payComponentTypeMstData.BaseData.ParentId = parentId;
            _viewModel._payComponentTypeMstData.BaseData.TypeId = MasterTypeId;
            XElement mstXml = _viewModel.PrepareXelementData();
            string result = dch.GetResultFromDataBase(Enum.GetName(typeof(SPName), SPName.SaveMstFull), mstXml, Enum.GetName(typeof(TransType), TransType.SavePayComponentTypeMst));
            long id;
            // A reply that is not a number, such as an error text, fails TryParse and nothing else
            // happens.
            if (long.TryParse(result, out id))
            {
                if (id > 0)
                {
                    // The tree item is built from the trimmed form values instead of reloading, so
                    // the cache and tree show what was sent without another database call.
                    PayRollYearMstTreeViewItem treeViewItem = new PayRollYearMstTreeViewItem();
                    treeViewItem.PayComponentTypeMstData.BaseData.TypeId = MasterTypeId;
                    treeViewItem.PayComponentTypeMstData.BaseData.Id = id;
                    treeViewItem.PayComponentTypeMstData.BaseData.Name = _viewModel._payComponentTypeMstData.BaseData.Name.Trim();
                    treeViewItem.Header = _viewModel._payComponentTypeMstData.BaseData.Name.Trim();
                    treeViewItem.PayComponentTypeMstData.BaseData.ParentId = parentId;
                    treeViewItem.PayComponentTypeMstData.BaseData.Code = _viewModel._payComponentTypeMstData.BaseData.Code.Trim();
                    treeViewItem.PayComponentTypeMstData.BaseData.Description = _viewModel._payComponentTypeMstData.BaseData.Description.Trim();
                    treeViewItem.PayComponentTypeMstData.BaseData.GroupId = _viewModel._payComponentTypeMstData.BaseData.GroupId;
                    treeViewItem.PayComponentTypeMstData.ComponentType = _viewModel._payComponentTypeMstData.ComponentType;
                    treeViewItem.PayComponentTypeMstData.IsTimeDependant = _viewModel._payComponentTypeMstData.IsTimeDependant;
                    treeViewItem.PayComponentTypeMstData.Monetary = _viewModel._payComponentTypeMstData.Monetary;
                    treeViewItem.PayComponentTypeMstData.RoundOffType = _viewModel._payComponentTypeMstData.RoundOffType;
                    treeViewItem.PayComponentTypeMstData.Description = _viewModel._payComponentTypeMstData.Description;
                    treeViewItem.PayComponentTypeMstData.IsTDSApplicable = _viewModel._payComponentTypeMstData.IsTDSApplicable;
                    treeViewItem.PayComponentTypeMstData.IsExemptionFromIncome = _viewModel._payComponentTypeMstData.IsExemptionFromIncome;
                    treeViewItem.PayComponentTypeMstData.IsDeductionFromIncome = _viewModel._payComponentTypeMstData.IsDeductionFromIncome;
                    treeViewItem.PayComponentTypeMstData.Comments = _viewModel._payComponentTypeMstData.Comments;
                    // Added to the cache first so later Id lookups, duplicate-name checks and tree
                    // rebuilds include the new entry.
                    mstTreeViewItemList.Add(treeViewItem);
                    if (_viewModel._payComponentTypeMstData.GroupData.Id > 0)
                    {
                        // Takes the first cached entry with the chosen group's Id. Because
                        // GroupList is built from the cache or added alongside it, the group is
                        // expected to be there; if no entry matched, [0] would throw.
                        PayRollYearMstTreeViewItem parentItem = mstTreeViewItemList.Where(x => x.PayComponentTypeMstData.BaseData.Id.Equals(_viewModel._payComponentTypeMstData.GroupData.Id)).ToList()[0];
                        parentItem.Items.Add(treeViewItem);
                        // A new group is also added to GroupList so it can be picked as a parent
                        // at once. Setting ItemsSource to null and back makes the combo read the
                        // list again, because a plain List raises no change notifications.
                        if (treeViewItem.PayComponentTypeMstData.BaseData.GroupId == 1)
                        {
                            treeViewItem.FontWeight = FontWeights.Bold;
                            MstType mstType = new MstType();
                            mstType.Id = id;
                            mstType.Name = treeViewItem.PayComponentTypeMstData.BaseData.Name;
                            _viewModel.GroupList.Add(mstType);
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                        else
                        {
                            treeViewItem.FontWeight = FontWeights.Normal;
                        }
                    }
                    else
                    {
                        // Same bold and GroupList handling as the nested branch above, for an
                        // entry saved with no parent group.
                        if (treeViewItem.PayComponentTypeMstData.BaseData.GroupId == 1)
                        {
                            treeViewItem.FontWeight = FontWeights.Bold;
                            MstType mstType = new MstType();
                            mstType.Id = id;
                            mstType.Name = treeViewItem.PayComponentTypeMstData.BaseData.Name;
                            _viewModel.GroupList.Add(mstType);
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                        else
                        {
                            treeViewItem.FontWeight = FontWeights.Normal;
                        }
                        // Entries with no group go straight into the tree's root items; nested
                        // entries were added to their parent's Items above.
                        masterTreeView.Items.Add(treeViewItem);
                    }
                    if (isMaster)
                    {
                        msh.MessageBox(MessageType.Information, "Master Created Successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Group Created Successfully.");
                    }
                    treeViewItem.IsSelected = false;
                    // Resets the form to create-master mode. This also clears GroupData, so the
                    // next new master needs a group picked again.
                    ClearAllControls();
                }
            }
        }

        /// <summary>
        /// Updates the entry loaded by EditMasterProcess. A group keeps its current ParentId here,
        /// while a master takes its parent from the Group combo. An empty reply means success: the
        /// cached item is patched, moved in the tree if its parent changed, and the form is
        /// cleared. A non-empty reply only puts focus back on the name box.
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                // Finds the cached entry by the Id that EditMasterProcess copied into the form;
                // [0] throws if that Id is not in the cache.
                PayRollYearMstTreeViewItem selectedMstTreeViewItem = mstTreeViewItemList.Where(x => x.PayComponentTypeMstData.BaseData.Id.Equals(_viewModel._payComponentTypeMstData.BaseData.Id)).ToList()[0];
                if (selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.GroupId != 1)
                {
                    // GroupData is read through .Id here, so for a master the Group combo must
                    // have a value.
                    _viewModel._payComponentTypeMstData.BaseData.ParentId = _viewModel._payComponentTypeMstData.GroupData.Id;
                }
                else
                {
                    _viewModel._payComponentTypeMstData.BaseData.ParentId = selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.ParentId;
                }
                XElement mstXml = _viewModel.PrepareXelementData();
                string result = dch.GetResultFromDataBase(Enum.GetName(typeof(SPName), SPName.SaveMstFull), mstXml, Enum.GetName(typeof(TransType), TransType.UpdatePayComponentTypeMst));
                if (string.IsNullOrEmpty(result))
                {
                    // Only these fields are copied back; the cached ParentId is left unchanged
                    // until after the tree move below.
                    selectedMstTreeViewItem.Header = _viewModel._payComponentTypeMstData.BaseData.Name.Trim();
                    selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Id = _viewModel._payComponentTypeMstData.BaseData.Id;
                    selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Name = _viewModel._payComponentTypeMstData.BaseData.Name.Trim();
                    selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Code = _viewModel._payComponentTypeMstData.BaseData.Code.Trim();
                    selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Description = _viewModel._payComponentTypeMstData.BaseData.Description.Trim();
                    selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Group = _viewModel._payComponentTypeMstData.BaseData.Group;
                    selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.GroupId = _viewModel._payComponentTypeMstData.BaseData.GroupId;
                    selectedMstTreeViewItem.PayComponentTypeMstData.ComponentType = _viewModel._payComponentTypeMstData.ComponentType;
                    selectedMstTreeViewItem.PayComponentTypeMstData.IsTimeDependant = _viewModel._payComponentTypeMstData.IsTimeDependant;
                    selectedMstTreeViewItem.PayComponentTypeMstData.Monetary = _viewModel._payComponentTypeMstData.Monetary;
                    selectedMstTreeViewItem.PayComponentTypeMstData.Description = _viewModel._payComponentTypeMstData.Description;
                    selectedMstTreeViewItem.PayComponentTypeMstData.RoundOffType = _viewModel._payComponentTypeMstData.RoundOffType;
                    // Compares the cached ParentId, which has not been written yet, with the new
                    // one on the form. Example: a master under group 7 that is saved with group 9
                    // is removed from group 7's Items and added to group 9's Items.
                    if (selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.ParentId != _viewModel._payComponentTypeMstData.BaseData.ParentId)
                    {
                        List<PayRollYearMstTreeViewItem> oldParentMstTreeviewItemList = mstTreeViewItemList.Where(x => x.PayComponentTypeMstData.BaseData.Id.Equals(selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.ParentId)).ToList();
                        // If no cached entry has the old ParentId, the item was at the root, so it
                        // is removed from the tree itself.
                        if (oldParentMstTreeviewItemList.Count > 0)
                        {
                            oldParentMstTreeviewItemList[0].Items.Remove(selectedMstTreeViewItem);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(selectedMstTreeViewItem);
                        }
                        List<PayRollYearMstTreeViewItem> newParentMstTreeviewItemList = mstTreeViewItemList.Where(x => x.PayComponentTypeMstData.BaseData.Id.Equals(_viewModel._payComponentTypeMstData.BaseData.ParentId)).ToList();
                        if (newParentMstTreeviewItemList.Count > 0)
                        {
                            newParentMstTreeviewItemList[0].Items.Add(selectedMstTreeViewItem);
                        }
                        else
                        {
                            // If the new parent is not cached, the item is put at the root only
                            // when no group is selected.
                            if (_viewModel._payComponentTypeMstData.GroupData.Id == 0)
                            {
                                masterTreeView.Items.Add(selectedMstTreeViewItem);
                            }
                        }
                    }
                    // The cached ParentId is written after the move so the comparison above still
                    // saw the old value. Groups keep theirs, which matches what was sent.
                    if (selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.GroupId != 1)
                    {
                        selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.ParentId = _viewModel._payComponentTypeMstData.GroupData.Id;
                    }
                    // The group's new name is written into its GroupList entry by Id so the combo
                    // shows it. [0] expects the group to be listed, which holds for active groups
                    // loaded by GetGroupList or added on save.
                    if (selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.GroupId == 1)
                    {
                        List<MstType> list = _viewModel.GroupList.Where(x => x.Id.Equals(selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Id)).ToList();
                        list[0].Name = selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Name;
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    if (isMaster)
                    {
                        msh.MessageBox(MessageType.Information, "Master Updated Successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Group Updated Successfully.");
                    }
                    // Leaves edit mode and returns to master wording, so the next Save inserts.
                    editMode = false;
                    isMaster = true;
                    selectedMstTreeViewItem.IsSelected = false;
                    ClearAllControls();
                }
                else
                {
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Only shows an information message and returns true; no configuration is written.
        /// </summary>
        public bool SaveConfiguration()
        {
            msh.MessageBox(MessageType.Information, "Work In Progress.");
            return true;
        }

        /// <summary>
        /// Resets the form and rebuilds the tree from the cache without asking the database, so
        /// changes made outside this control do not appear.
        /// </summary>
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }

        /// <summary>
        /// Returns the form to a blank create-master state: clears the values, drops the selected
        /// group and leaves edit mode.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            _viewModel._payComponentTypeMstData.GroupData = null;
            editMode = false;
            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// Clears the bound values in the view model and enables the Group combo again, since a
        /// group edit may have left it in another state.
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            comboGroup.IsEnabled = true;
            txtName.Focus();
        }

        /// <summary>
        /// The "*" marks Group as required, matching EnteredDataIsValid, which rejects a master
        /// (GroupId 0) with no group chosen.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            isMaster = true;
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._payComponentTypeMstData.BaseData.GroupId = 0;
        }

        /// <summary>
        /// Switches the form to group wording with GroupId 1. Group is not marked as required
        /// because a group may sit at the root.
        /// </summary>
        public void ApplyCreateNewGroupData()
        {
            isMaster = false;
            lblGroupMandatory.Text = string.Empty;
            lblMessage.Text = "Create New Group";
            _viewModel._payComponentTypeMstData.BaseData.GroupId = 1;
        }

        /// <summary>
        /// Same reset as RefreshProcess except that editMode is left alone; the update path clears
        /// it itself before calling this.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            _viewModel._payComponentTypeMstData.GroupData = null;
            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// Validation rules: the trimmed name must not be empty. A master (GroupId 0) also needs a
        /// chosen group and a name that MasterExists does not flag. A group (GroupId 1) only needs
        /// that name check. Any other GroupId passes with just a non-empty name. Messages are shown
        /// here, so the caller only uses the bool.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            try
            {
                // Trim runs before the emptiness test, so a name of only spaces is rejected; Name
                // itself must not be null.
                if (!string.IsNullOrEmpty(_viewModel._payComponentTypeMstData.BaseData.Name.Trim()))
                {
                    if (_viewModel._payComponentTypeMstData.BaseData.GroupId == 0)
                    {
                        // A GroupData Id of 0 or less counts as no group chosen.
                        if (_viewModel._payComponentTypeMstData.GroupData.Id > 0)
                        {
                            if (MasterExists())
                            {
                                return false;
                            }
                            return true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Select Group");
                            return false;
                        }
                    }
                    else if (_viewModel._payComponentTypeMstData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())
                        {
                            return false;
                        }
                    }
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Name should not be Empty");
                    txtName.Focus();
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// When creating, it always checks for a duplicate. When editing, it checks only if the
        /// trimmed form name differs from the cached name, so saving an entry under its unchanged
        /// name does not flag the entry itself. Example: cached "Basic" saved as "Basic " trims to
        /// the same name and skips the check.
        /// </summary>
        private bool MasterExists()
        {
            bool exists = false;
            if (!editMode)
            {
                exists = DuplicateMasterExists();
            }
            else
            {
                // The cached entry is found by the Id loaded into the form; if it is not found,
                // exists stays false.
                List<PayRollYearMstTreeViewItem> selectedMaster = mstTreeViewItemList.Where(x => x.PayComponentTypeMstData.BaseData.Id.Equals(_viewModel._payComponentTypeMstData.BaseData.Id)).ToList();
                if (selectedMaster != null && selectedMaster.Count > 0)
                {
                    if (selectedMaster[0].PayComponentTypeMstData.BaseData.Name != _viewModel._payComponentTypeMstData.BaseData.Name.Trim())
                    {
                        exists = DuplicateMasterExists();
                    }
                }
            }
            return exists;
        }

        /// <summary>
        /// A duplicate is reported only when the lower-cased, trimmed form name matches both an
        /// entry in this control's cache and an entry in LoginUserSession._LoginMstDataList. A
        /// match in just one of the two lists is not treated as a duplicate. Cached names are
        /// lower-cased but not trimmed before comparing.
        /// </summary>
        private bool DuplicateMasterExists()
        {
            List<PayRollYearMstTreeViewItem> duMaster = mstTreeViewItemList.Where(x => x.PayComponentTypeMstData.BaseData.Name.ToLower().Equals(_viewModel._payComponentTypeMstData.BaseData.Name.ToLower().Trim())).ToList();
            List<CommonMstData> mstGroup = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(_viewModel._payComponentTypeMstData.BaseData.Name.ToLower().Trim())).ToList();
            if (mstGroup != null && mstGroup.Count > 0 && duMaster != null && duMaster.Count > 0)
            {
                msh.MessageBox(MessageType.Information, "Already Master Exists With this Name in this Master Type.");
                txtName.Focus();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Asks for confirmation and inactivates the selected tree item. Items that still show
        /// children are refused, so only leaves can be inactivated.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                if (selectedItem.HasItems == false)
                {
                    if (msh.MessageBox(MessageType.Information, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        // Resets the form and leaves edit mode before the database call, so a
                        // later Save does not update the entry being inactivated.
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
        /// Sends the MstId with DeleteMstData and the InactivePayComponentTypeMst transaction; an
        /// empty reply means success. The cached item is kept but marked Inactive = 1, so tree
        /// rebuilds skip it and reactivation can find it again. It is then removed from the tree
        /// and, if it is a group, from GroupList.
        /// </summary>
        private void InactivationProcess(PayRollYearMstTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem.PayComponentTypeMstData.BaseData.Id;
                XElement mstXml = new XElement("Mst",
                                    new XElement("MstData",
                                                    new XAttribute("MstId",
                                                                    mstId)));
                string result = dch.GetResultFromDataBase(Enum.GetName(typeof(SPName), SPName.DeleteMstData), mstXml,
                                                Enum.GetName(typeof(TransType), TransType.InactivePayComponentTypeMst));
                if (string.IsNullOrEmpty(result))
                {
                    selectedItem.PayComponentTypeMstData.BaseData.Inactive = 1;
                    if (selectedItem.PayComponentTypeMstData.BaseData.GroupId == 1)
                    {
                        // Removes the first GroupList entry with this Id; [0] throws if the group
                        // is not listed.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.PayComponentTypeMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    // A positive ParentId means the item is nested, so it is removed from its
                    // parent item's Items. A root is removed from the tree itself.
                    if (selectedItem.PayComponentTypeMstData.BaseData.ParentId > 0)
                    {
                        PayRollYearMstTreeViewItem parentTreeviewItem = (PayRollYearMstTreeViewItem)selectedItem.Parent;
                        parentTreeviewItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        /// <summary>
        /// Fetches inactive entries for this type and shows them in ShowInactiveMastersWindow. If
        /// the user reactivates, the chosen items are sent with ActivatePayComponentTypeMst. On an
        /// empty reply each chosen item's cached Inactive flag goes back to 0, and the tree and
        /// GroupList are rebuilt from the cache. If reactivation was not chosen but OKClicked is
        /// set, the whole process runs again by recursion.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                RefreshProcess();
                XElement mstXml = new XElement("Mst",
                            new XElement("MstData",
                                    new XAttribute("TypeId",
                                        MasterTypeId)));
                // Uses the same TypeId request shape as the initial load, but with DeleteMstData
                // and the inactive-info transaction; an empty reply means there is nothing to
                // show.
                string result = dch.GetResultFromDataBase(Enum.GetName(typeof(SPName), SPName.DeleteMstData), mstXml,
                    Enum.GetName(typeof(TransType), TransType.GetPayComponentTypeMstInactiveInfo));
                if (!string.IsNullOrEmpty(result))
                {
                    XElement mainEle = XElement.Parse(result);
                    ShowInactiveMastersWindow wind = new ShowInactiveMastersWindow(mainEle, MasterTypeId);
                    wind.cwin.ShowDialog();
                    if (wind.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> selectedMstTreeViewItemsList = wind.BaseMstTreeViewItemList;
                        if (selectedMstTreeViewItemsList != null && selectedMstTreeViewItemsList.Count > 0)
                        {
                            // MstTreeHelper turns the chosen items into one XElement, so all the
                            // chosen entries go in a single call.
                            XElement reactivateData = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(selectedMstTreeViewItemsList);
                            string response = dch.GetResultFromDataBase(Enum.GetName(typeof(SPName), SPName.DeleteMstData), reactivateData,
                                Enum.GetName(typeof(TransType), TransType.ActivatePayComponentTypeMst));
                            if (string.IsNullOrEmpty(response))
                            {
                                foreach (BaseMstTreeViewItem item in selectedMstTreeViewItemsList)
                                {
                                    // Each reactivated Id must be in the cache, or [0] throws.
                                    // Only the flag changes; the parent link stays as it was
                                    // cached.
                                    mstTreeViewItemList.Where(x => x.PayComponentTypeMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].PayComponentTypeMstData.BaseData.Inactive = 0;
                                }
                                // The rebuild clears and refills the tree, so reactivated items
                                // appear again under their cached parents.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
                                // GroupList is rebuilt from the cached list so reactivated groups
                                // return to the combo.
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        if (wind.cwin.OKClicked)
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Clears the form, leaves edit mode, types the selected tree item's name into the Group
        /// combo, and opens the group dialog through GroupCreationORUpdationProcess.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.PayComponentTypeMstData.BaseData.Name;
            }
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Only prepares create-master mode and types the selected item's name into the Group
        /// combo; nothing is saved until SaveMaster.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.PayComponentTypeMstData.BaseData.Name;
            }
        }

        /// <summary>
        /// Resets the form and deselects the current tree item before opening the group dialog.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Resets the form and deselects the current tree item, then switches to create-master
        /// mode; nothing is saved until SaveMaster.
        /// </summary>
        public void CreateMaster()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }

        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Makes no database call itself; it copies into the cache, tree, session list and
        /// GroupList whatever CommonGroupMasterUC returns. OKClicked and isSaveOrUpdate are read
        /// right after the dialog is constructed. In edit mode it updates the selected group in
        /// place. Otherwise it adds the new group under its chosen parent, or at the root.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (editMode)
            {
                PayRollYearMstTreeViewItem selectedMstTreeViewItem = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;
                if (selectedMstTreeViewItem != null)
                {
                    // In edit mode the dialog gets an empty MstType and the selected item's
                    // BaseData, the object that it updates.
                    GarlaRex.Masters.CommonGroupMasterUC commonGroupWindow =
                        new GarlaRex.Masters.CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), selectedMstTreeViewItem.PayComponentTypeMstData.BaseData);
                    if (commonGroupWindow.win.OKClicked)
                    {
                        if (commonGroupWindow.isSaveOrUpdate)
                        {
                            selectedMstTreeViewItem.Header = commonGroupWindow._commonMstData.Name.Trim();
                            selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Name = commonGroupWindow._commonMstData.Name.Trim();
                            selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Code = commonGroupWindow._commonMstData.Code.Trim();
                            selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Description = commonGroupWindow._commonMstData.Description.Trim();
                            selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.TypeId = commonGroupWindow._commonMstData.TypeId;
                            selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.RoleId = commonGroupWindow._commonMstData.RoleId;
                            // Groups keep their own Group value; only non-group entries take the
                            // Group returned by the dialog.
                            if (selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.GroupId != 1)
                            {
                                selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Group = commonGroupWindow._commonMstData.Group;
                            }
                            selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.GroupId = commonGroupWindow._commonMstData.GroupId;
                            // If the session list holds an entry with this Id, it is replaced by
                            // this item's BaseData, so DuplicateMasterExists then compares against
                            // the new name. Nothing is added when no entry was present.
                            List<CommonMstData> lmd = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Id)).ToList();
                            if (lmd != null && lmd.Count > 0)
                            {
                                LoginUserSession._LoginMstDataList.Remove(LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Id)).ToList()[0]);
                                LoginUserSession._LoginMstDataList.Add(selectedMstTreeViewItem.PayComponentTypeMstData.BaseData);
                            }
                            // [0] expects the edited group to be listed in GroupList.
                            _viewModel.GroupList.Where(x => x.Id.Equals(selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Id)).ToList()[0].Name = selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.Name;
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                // Edit mode ends whatever the dialog outcome, so the next Save inserts.
                editMode = false;
            }
            else
            {
                CommonMstData selectedValue = new CommonMstData();
                if (masterTreeView.SelectedItem != null)
                {
                    PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    // The selected tree item's own Id is looked up in GroupList to give the dialog
                    // a default parent.
                    selectedValue.Group = new ListHelper().GetMstTypeDataByGivenList(selectedItem.PayComponentTypeMstData.BaseData.Id, _viewModel.GroupList);
                }
                GarlaRex.Masters.CommonGroupMasterUC commonGroupWindow =
                    new GarlaRex.Masters.CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, selectedValue.Group, new CommonMstData());
                if (commonGroupWindow.win.OKClicked)
                {
                    if (commonGroupWindow.isSaveOrUpdate)
                    {
                        PayRollYearMstTreeViewItem treeViewItem = new PayRollYearMstTreeViewItem();
                        treeViewItem.PayComponentTypeMstData.BaseData.Name = commonGroupWindow._commonMstData.Name;
                        treeViewItem.PayComponentTypeMstData.BaseData.Id = commonGroupWindow._commonMstData.Id;
                        treeViewItem.Header = commonGroupWindow._commonMstData.Name.Trim();
                        treeViewItem.PayComponentTypeMstData.BaseData.TypeId = MasterTypeId;
                        treeViewItem.PayComponentTypeMstData.BaseData.ParentId = commonGroupWindow._commonMstData.ParentId;
                        treeViewItem.PayComponentTypeMstData.BaseData.Code = commonGroupWindow._commonMstData.Code.Trim();
                        treeViewItem.PayComponentTypeMstData.BaseData.Description = commonGroupWindow._commonMstData.Description.Trim();
                        treeViewItem.PayComponentTypeMstData.BaseData.GroupId = commonGroupWindow._commonMstData.GroupId;
                        treeViewItem.PayComponentTypeMstData.BaseData.RoleId = commonGroupWindow._commonMstData.RoleId;
                        // TypeId is set twice: first from MasterTypeId and then from the dialog,
                        // and the dialog's value is the one kept.
                        treeViewItem.PayComponentTypeMstData.BaseData.TypeId = commonGroupWindow._commonMstData.TypeId;
                        mstTreeViewItemList.Add(treeViewItem);
                        // Also added to the session list, so DuplicateMasterExists sees the new
                        // name.
                        LoginUserSession._LoginMstDataList.Add(treeViewItem.PayComponentTypeMstData.BaseData);
                        // Entries created through this path are always shown in bold, like groups.
                        treeViewItem.FontWeight = FontWeights.Bold;
                        // A positive parent Id places the item under that parent if it is in the
                        // cache. If the parent is not found, the item is added to the cache and
                        // GroupList but not to the tree until the next rebuild.
                        if (commonGroupWindow._commonMstData.Group.Id > 0)
                        {
                            List<PayRollYearMstTreeViewItem> parent = mstTreeViewItemList.Where(x => x.PayComponentTypeMstData.BaseData.Id.Equals(commonGroupWindow._commonMstData.Group.Id)).ToList();
                            if (parent != null && parent.Count > 0)
                            {
                                PayRollYearMstTreeViewItem treItem = parent[0];
                                treItem.Items.Add(treeViewItem);
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(treeViewItem);
                        }
                        MstType mstType = new MstType();
                        mstType.Id = commonGroupWindow._commonMstData.Id;
                        mstType.Name = commonGroupWindow._commonMstData.Name;
                        _viewModel.GroupList.Add(mstType);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }

        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // A selection is required; the message here uses MessageBox.Show rather than
            // MSGHelper.
            if (masterTreeView.SelectedItem != null)
            {
                EditMasterProcess();
            }
            else
            {
                MessageBox.Show("Please Select the Master", "msg", MessageBoxButton.OK);
            }
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }

        /// <summary>
        /// Loads the selected entry into the form. For GroupId 0 the base fields and the component
        /// type, time-dependent, monetary, round-off and description values are copied onto the
        /// bound record, so the next SaveMaster updates it. Any other GroupId is handed to
        /// GroupCreationORUpdationProcess, which then runs in edit mode.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    // editMode is set before the branch so that the group path also opens its
                    // dialog in edit mode.
                    editMode = true;
                    PayRollYearMstTreeViewItem selectedPayComponentTypeMstTreeViewItem = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;
                    if (selectedPayComponentTypeMstTreeViewItem.PayComponentTypeMstData.BaseData.GroupId == 0)
                    {
                        isMaster = true;
                        comboGroup.IsEnabled = true;
                        lblGroupMandatory.Text = "*";
                        lblMessage.Text = "Edit Master";
                        _viewModel._payComponentTypeMstData.BaseData.Id = selectedPayComponentTypeMstTreeViewItem.PayComponentTypeMstData.BaseData.Id;
                        _viewModel._payComponentTypeMstData.BaseData.TypeId = selectedPayComponentTypeMstTreeViewItem.PayComponentTypeMstData.BaseData.TypeId;
                        _viewModel._payComponentTypeMstData.BaseData.Inactive = selectedPayComponentTypeMstTreeViewItem.PayComponentTypeMstData.BaseData.Inactive;
                        _viewModel._payComponentTypeMstData.BaseData.Name = selectedPayComponentTypeMstTreeViewItem.PayComponentTypeMstData.BaseData.Name;
                        _viewModel._payComponentTypeMstData.BaseData.Code = selectedPayComponentTypeMstTreeViewItem.PayComponentTypeMstData.BaseData.Code;
                        _viewModel._payComponentTypeMstData.BaseData.Description = selectedPayComponentTypeMstTreeViewItem.PayComponentTypeMstData.BaseData.Description;
                        _viewModel._payComponentTypeMstData.BaseData.GroupId = selectedPayComponentTypeMstTreeViewItem.PayComponentTypeMstData.BaseData.GroupId;
                        _viewModel._payComponentTypeMstData.ComponentType = selectedPayComponentTypeMstTreeViewItem.PayComponentTypeMstData.ComponentType;
                        _viewModel._payComponentTypeMstData.IsTimeDependant = selectedPayComponentTypeMstTreeViewItem.PayComponentTypeMstData.IsTimeDependant;
                        _viewModel._payComponentTypeMstData.Monetary = selectedPayComponentTypeMstTreeViewItem.PayComponentTypeMstData.Monetary;
                        _viewModel._payComponentTypeMstData.RoundOffType = selectedPayComponentTypeMstTreeViewItem.PayComponentTypeMstData.RoundOffType;
                        _viewModel._payComponentTypeMstData.Description = selectedPayComponentTypeMstTreeViewItem.PayComponentTypeMstData.Description;
                    }
                    else
                    {
                        GroupCreationORUpdationProcess();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        /// <summary>
        /// Builds a list of possible parent groups from the visible tree, leaving out the item
        /// itself, its current parent and its own descendants. A nested group is also offered the
        /// root option "direct Parent" with Id 0. The choice from MoveMastersWindow is applied
        /// through MovingMasterToTheNewSelectedParent. If nothing was moved but OKClicked is set,
        /// the process runs again by recursion.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();
                BaseMstTreeViewItem directParent = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                List<BaseMstTreeViewItem> mstTreeItemList = new List<BaseMstTreeViewItem>();
                PayRollYearMstTreeViewItem moveMasterItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                long mstId = moveMasterItem.PayComponentTypeMstData.BaseData.Id;
                string oldParentMasterName = string.Empty;
                // Only groups are offered as parents: the root-level groups, plus nested groups
                // collected by AddingMstTreeItemToMstTreeItemList. Nested groups are added before
                // the root group that holds them.
                foreach (PayRollYearMstTreeViewItem item in masterTreeView.Items)
                {
                    if (item.PayComponentTypeMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList);
                        }
                        BaseMstTreeViewItem tree = new BaseMstTreeViewItem(0, string.Empty);
                        tree.BaseData = item.PayComponentTypeMstData.BaseData;
                        mstTreeItemList.Add(tree);
                    }
                }
                // For a nested item the old parent's name is kept for the dialog, and the old
                // parent is removed from the choices.
                if (moveMasterItem.PayComponentTypeMstData.BaseData.ParentId > 0)
                {
                    // Only groups get the root option; masters have to stay under some group.
                    if (moveMasterItem.PayComponentTypeMstData.BaseData.GroupId == 1)
                    {
                        mstTreeItemList.Add(directParent);
                    }
                    oldParentMasterName = ((PayRollYearMstTreeViewItem)moveMasterItem.Parent).PayComponentTypeMstData.BaseData.Name;
                    PayRollYearMstTreeViewItem parentItem = (PayRollYearMstTreeViewItem)moveMasterItem.Parent;
                    List<BaseMstTreeViewItem> tree = mstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem.PayComponentTypeMstData.BaseData.Id)).ToList();
                    if (tree.Count > 0)
                    {
                        mstTreeItemList.Remove(tree[0]);
                    }
                }
                // Removes the item itself, so it cannot be chosen as its own parent.
                List<BaseMstTreeViewItem> treeItem = mstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.PayComponentTypeMstData.BaseData.Id)).ToList();
                if (treeItem.Count > 0)
                {
                    mstTreeItemList.Remove(treeItem[0]);
                }
                GarlaRex.Helpers.MoveMastersWindow mmw = new GarlaRex.Helpers.MoveMastersWindow(mstTreeItemList);
                mmw.txtMasterName.Text = moveMasterItem.PayComponentTypeMstData.BaseData.Name;
                mmw.txtCurrentParent.Text = oldParentMasterName;
                mmw.cwin.ShowDialog();
                if (mmw.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = mmw.NewParentBaseMstTreeItem;
                    // The root option has Id 0, which is not a cached Id, so newItem stays a newly
                    // built item. MovingMasterToTheNewSelectedParent sends its Id as the new
                    // ParentId and puts the item at the root when that Id is 0.
                    List<PayRollYearMstTreeViewItem> newMasterParent = mstTreeViewItemList.Where(x => x.PayComponentTypeMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    PayRollYearMstTreeViewItem newItem = new PayRollYearMstTreeViewItem();
                    if (newMasterParent.Count > 0)
                    {
                        newItem = newMasterParent[0];
                    }
                    if (newParentItem.BaseData.Name == directParent.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(mstId, oldParentMasterName, newItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(mstId, oldParentMasterName, newItem);
                    }
                }
                else
                {
                    if (mmw.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select the Master");
            }
        }

        /// <summary>
        /// Recursively collects the nested groups under item. A child group whose ParentId is the
        /// selected item's Id is skipped together with everything below it, which leaves the
        /// selected item's descendants out of the choices. Example: moving G1, which contains G2,
        /// never offers G2 or G2's groups.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(PayRollYearMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // Reads the tree selection on every call, so it relies on MoveMasterProcess having
            // checked that there is one.
            PayRollYearMstTreeViewItem selectedMastrTreeItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (PayRollYearMstTreeViewItem childItem in item.Items)
                {
                    if (childItem.PayComponentTypeMstData.BaseData.GroupId == 1)
                    {
                        if (childItem.PayComponentTypeMstData.BaseData.ParentId != selectedMastrTreeItem.PayComponentTypeMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(childItem, mstTreeItemList);
                            BaseMstTreeViewItem tree = new BaseMstTreeViewItem(0, string.Empty);
                            tree.BaseData = childItem.PayComponentTypeMstData.BaseData;
                            mstTreeItemList.Add(tree);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the MstId and new ParentId with DeleteMstData and the MovePayComponentTypeMst
        /// transaction. On an empty reply it moves the selected tree item: out of its old parent,
        /// or out of the root when oldParentName is empty, and into the new parent, or into the
        /// root when the new Id is 0. The cached ParentId is updated too. Errors are shown in a
        /// message box and not rethrown.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, PayRollYearMstTreeViewItem newParentTreeItem)
        {
            try
            {
                XElement updatableParentXml = new XElement("Mst",
                                                new XElement("MstData",
                                                            new XAttribute("MstId", mstId),
                                                            new XAttribute("ParentId", newParentTreeItem.PayComponentTypeMstData.BaseData.Id)));
                string result = dch.GetResultFromDataBase(Enum.GetName(typeof(SPName), SPName.DeleteMstData), updatableParentXml,
                            Enum.GetName(typeof(TransType), TransType.MovePayComponentTypeMst));
                if (string.IsNullOrEmpty(result))
                {
                    PayRollYearMstTreeViewItem childMsterTreeviewItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    // MoveMasterProcess sets a non-empty old parent name only for nested items, so
                    // this picks the container to remove the item from.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        PayRollYearMstTreeViewItem p = (PayRollYearMstTreeViewItem)childMsterTreeviewItem.Parent;
                        p.Items.Remove(childMsterTreeviewItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(childMsterTreeviewItem);
                    }
                    if (newParentTreeItem.PayComponentTypeMstData.BaseData.Id != 0)
                    {
                        // The cached entry's ParentId is set to the new parent's Id; in the root
                        // branch below that Id is 0, matching a root entry.
                        mstTreeViewItemList.Where(x => x.PayComponentTypeMstData.BaseData.Id.Equals(mstId)).ToList()[0].PayComponentTypeMstData.BaseData.ParentId = newParentTreeItem.PayComponentTypeMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(childMsterTreeviewItem);
                    }
                    else
                    {
                        mstTreeViewItemList.Where(x => x.PayComponentTypeMstData.BaseData.Id.Equals(mstId)).ToList()[0].PayComponentTypeMstData.BaseData.ParentId = newParentTreeItem.PayComponentTypeMstData.BaseData.Id;
                        masterTreeView.Items.Add(childMsterTreeviewItem);
                    }
                    childMsterTreeviewItem.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }

        /// <summary>
        /// F2 on the tree starts a rename, the same as the context menu item.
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

        /// <summary>
        /// Shows RenameMastersWindow with the current header. The new name is rejected if it
        /// matches, ignoring case, any cached entry, including the one being renamed. Otherwise it
        /// is sent, and an empty reply updates the header, the cached name and, for groups,
        /// GroupList. If the rename was not confirmed but OKClicked is set, the process runs again
        /// by recursion.
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    // Resets the form and leaves edit mode before renaming, so the form does not
                    // hold values for the old name.
                    RefreshProcess();
                    PayRollYearMstTreeViewItem renamebleItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    RenameMastersWindow renameMasters = new RenameMastersWindow();
                    long id = renamebleItem.PayComponentTypeMstData.BaseData.Id;
                    // The current name is read from Header, which the other paths keep equal to
                    // BaseData.Name.
                    string currenttName = ((PayRollYearMstTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    renameMasters.txtCurrentName.Text = currenttName.Trim();
                    renameMasters.cwin.ShowDialog();
                    if (renameMasters.renameClicked)
                    {
                        // The new name is trimmed and lower-cased only for this comparison.
                        List<PayRollYearMstTreeViewItem> lmd = mstTreeViewItemList.Where(x => x.PayComponentTypeMstData.BaseData.Name.ToLower().Equals(renameMasters.NewName.ToLower().Trim())).ToList();
                        if (lmd != null && lmd.Count > 0)
                        {
                            msh.MessageBox(MessageType.Information, "Already Master exists  with this Name in this Master Type");
                        }
                        else
                        {
                            string result = RenameDataProcess(id, renameMasters.NewName);
                            // An empty reply means the database accepted the rename; any other
                            // reply is shown as a name conflict.
                            if (string.IsNullOrEmpty(result))
                            {
                                renamebleItem.Header = renameMasters.NewName;
                                renamebleItem.PayComponentTypeMstData.BaseData.Name = renameMasters.NewName;
                                if (renamebleItem.PayComponentTypeMstData.BaseData.GroupId == 1)
                                {
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.PayComponentTypeMstData.BaseData.Id)).ToList()[0].Name = renameMasters.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Already Master exists  with this Name");
                            }
                        }
                    }
                    else
                    {
                        if (renameMasters.cwin.OKClicked)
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a &lt;Mst&gt;&lt;MstData MstId Name/&gt;&lt;/Mst&gt; request for DeleteMstData
        /// with the RenamePayComponentTypeMst transaction and returns the raw reply, so the caller
        /// can treat an empty string as success.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {
            try
            {
                XElement mstXml = new XElement("Mst",
                                    new XElement("MstData",
                                                new XAttribute("MstId", mstId),
                                                new XAttribute("Name", newName)));
                return dch.GetResultFromDataBase(Enum.GetName(typeof(SPName), SPName.DeleteMstData), mstXml, Enum.GetName(typeof(TransType), TransType.RenamePayComponentTypeMst));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Chooses the context menu setup by the selected item's kind: GroupId 1 gets the group
        /// configuration and anything else the master configuration. With no selection the helper
        /// collapses the menu's items.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                PayRollYearMstTreeViewItem selectedMstTreeViewItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                if (selectedMstTreeViewItem.PayComponentTypeMstData.BaseData.GroupId == 1)
                {
                    new GarlaRex.Helpers.ContextMenuHelper().MasterContextMenuConfigurationForGroupClick(contextMenuTreeView);
                }
                else
                {
                    new GarlaRex.Helpers.ContextMenuHelper().MasterContextMenuConfigurationForMasterClick(contextMenuTreeView);
                }
            }
            else
            {
                new GarlaRex.Helpers.ContextMenuHelper().SetGivenContextMenuItemVisibilityCollapse(contextMenuTreeView);
            }
        }

        /// <summary>
        /// After a left click, sets the bound GroupData to the GroupList entry whose Id is the
        /// selected item's ParentId, so the Group combo shows the item's parent group. Both
        /// branches do the same lookup. When the parent is not in GroupList, for example a root
        /// item with ParentId 0, GroupData is not assigned here.
        /// </summary>
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                // Clears the combo's selection first, before GroupData is possibly set again from
                // the lookup below.
                comboGroup.SelectedIndex = -1;
                if (selectedItem.PayComponentTypeMstData.BaseData.GroupId == 1)
                {
                    List<MstType> mst = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.PayComponentTypeMstData.BaseData.ParentId)).ToList();
                    if (mst.Count > 0)
                    {
                        _viewModel._payComponentTypeMstData.GroupData = mst[0];
                    }
                }
                else
                {
                    long parentId = selectedItem.PayComponentTypeMstData.BaseData.ParentId;
                    List<MstType> mst = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (mst.Count > 0)
                    {
                        _viewModel._payComponentTypeMstData.GroupData = mst[0];
                    }
                }
            }
        }
    }
}
