/*
 * Keeps a tree of gift-voucher master records in a WPF user control that implements IMaster. Rows
 * arrive from the database as XML and are parsed into the flat _giftVouchersMstTreeViewItemList.
 * That list then feeds the tree (linked by ParentId, with 0 as the root), the group combo (rows
 * whose GroupId is 1), search and the move dialog. SaveMaster validates the form and then inserts
 * or updates, depending on editMode. EditMasterProcess sets that flag; refresh, save and the
 * create paths clear it. Rename, move, inactivate and activate each send a small XML request; when
 * the database answers as expected, they patch the affected copies among the flat list, the
 * visible tree, LoginUserSession._LoginMstDataList and GroupList, without a full reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;

using TalleTor;
using PrivoLia;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using GarlaRex;
using GarlaRex.ControlFactory;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for GiftVouchersMstUC.xaml
    /// </summary>
    public partial class GiftVouchersMstUC : UserControl, IMaster
    {
        /// <summary>
        /// The constructor sets this to MstTypeId.Mst_GiftVouchers. It goes out as the TypeId
        /// attribute of the fetch and inactive-list requests, picks the screen configuration, and
        /// is stamped on every record created here. MasterTypeId exposes it for IMaster.
        /// </summary>
        int masterTypeId;
        TrailVersionHelper tvH;

        /// <summary>
        /// Holds _giftVouchersData, the record currently in the form (bound to wpMaster), and
        /// GroupList, the groups shown in comboGroup. Save and update read the form back through
        /// GetXElementForSave, so anything written into _giftVouchersData before a save goes to the
        /// database.
        /// </summary>
        public GiftVouchersMstViewModel _viewModel;
        /// <summary>
        /// Flat list of every loaded record, inactive ones included. The tree, the group list,
        /// search, move and activation are all derived from it by Id or ParentId lookups. Those
        /// lookups take the first match, so each Id is expected to appear once.
        /// </summary>
        List<GiftVouchersMstTreeViewItem> _giftVouchersMstTreeViewItemList;

        GarlaRex.Helpers.ConfigurationHelper ch;
        GarlaRex.Helpers.MstConfigHelper mch;
        DataConnHelper dch;
        GarlaRex.MSGHelper msh;
     
        /// <summary>
        /// Set to true only by EditMasterProcess. SaveMaster reads it to choose between insert and
        /// update, and MasterExists passes it to the duplicate check. RefreshProcess, a successful
        /// update, the group-edit branch and CreateNewMaster put it back to false.
        /// </summary>
        bool editMode = false;                  // false means, create mode
        string searchText = string.Empty;       // This variable is to hold Searchable Text For Search Process
        int searchCount = 0;                    // This variable will hold Ho Many Matching items are there for the searchable/serrched Master Names

        #region CONSTRUCTORS

        /// <summary>
        /// The order of these steps matters. The item list has to be filled before GetGroupList and
        /// the tree load, because both read it. If server validation fails, the list stays empty,
        /// so the tree and the combo open empty but the form can still create records.
        /// </summary>
        public GiftVouchersMstUC()
        {
            // Builds the XAML first, so the named controls used below (masterTreeView, wpMaster,
            // comboGroup, txtName) exist before anything touches them.
            InitializeComponent();

            // initializing the values 
            masterTypeId = Convert.ToInt32(MstTypeId.Mst_GiftVouchers);
            tvH = new TrailVersionHelper();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            _viewModel = new GiftVouchersMstViewModel();
            _giftVouchersMstTreeViewItemList = new List<GiftVouchersMstTreeViewItem>();
            mch = new GarlaRex.Helpers.MstConfigHelper();
            dch = new DataConnHelper();
            msh = new GarlaRex.MSGHelper();
            
            // The database is queried only when this check passes; otherwise
            // _giftVouchersMstTreeViewItemList keeps the empty list made above.
            if (new ModeHelper().GetServerValidation())
            {
                _giftVouchersMstTreeViewItemList = GetMstTreeViewItemList();
            }

            // Takes only active rows with GroupId 1. A database that returned no groups leaves the
            // combo empty, and a plain master then cannot pass validation.
            _viewModel.GroupList = GetGroupList();

            // Builds the visible tree from the flat list just loaded. An empty list leaves the
            // tree untouched.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);

            // Wrap Panel DataContext
            wpMaster.DataContext = _viewModel._giftVouchersData;

            // comboGroup gets the same List instance as _viewModel.GroupList, so later Adds to
            // GroupList reach the combo once ItemsSource is reassigned.
            comboGroup.ItemsSource = _viewModel.GroupList;

            // Starts in create mode with GroupId 0, meaning the form describes a plain master and
            // not a group.
            ApplyCreateNewMasterData();

            // Master screen configuration
            ApplyingScreenConfiguration(masterTypeId);

            // Focus is set from Loaded and not here, because a control that is not yet part of the
            // visible tree cannot take keyboard focus.
            Loaded += GiftVouchersMstUC_Loaded;

        }

        void GiftVouchersMstUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the user type a name as soon as the control appears.
            txtName.Focus();
        }

        // Configuration Screen
        public GiftVouchersMstUC(bool forConfiguration)
        {
            // This constructor builds only the XAML. The view model, helpers and item list stay
            // unset, and no database call is made.
            InitializeComponent();

            List<object> list = new List<object>();

            List<WrapPanel> wrapPanelList = new List<WrapPanel>();
            // wpMaster is the only panel handed out, and it is the same panel that
            // ApplyingScreenConfiguration and DoUserRequiredHeaderValidation work on.
            wrapPanelList.Add(wpMaster);

            list.Add(wrapPanelList);

            // Tag carries a list whose one element is the list of wrap panels, so whoever reads
            // Tag must unwrap two levels to reach wpMaster.
            this.Tag = list;

        }

        #endregion

        #region METHODS

        #region GridRowSelectAndFocus

        // It will Gives the List of Groups,
        // inorder to fill the comboGroup and _viewModel.GroupData.GroupList
        private List<MstType> GetGroupList()
        {
            // Rebuilt from scratch on each call. Callers that show it must reassign
            // comboGroup.ItemsSource as well.
            List<MstType> groupList = new List<MstType>();

            // Only active groups are kept, in list order. For example, rows {Id 5 group active, Id
            // 6 group inactive, Id 7 plain master} give a GroupList holding only Id 5.
            List<GiftVouchersMstTreeViewItem> groupMstTreeItemList = _giftVouchersMstTreeViewItemList.Where(x => x.GiftVouchersData.BaseData.GroupId == 1 && x.GiftVouchersData.BaseData.Inactive == 0).ToList();

            foreach (GiftVouchersMstTreeViewItem item in groupMstTreeItemList)
            {
                // Only Id and Name are copied into the MstType that the combo uses.
                MstType group = new MstType();
                group.Id = item.GiftVouchersData.BaseData.Id;
                group.Name = item.GiftVouchersData.BaseData.Name;
                groupList.Add(group);
            }

            return groupList;
        }

        // It will Gets all the GiftVouchers Master to a List
        private List<GiftVouchersMstTreeViewItem> GetMstTreeViewItemList()
        {
            // Sends <Mst><MstData TypeId=…/></Mst> with GetDocumentsMstData. Each child element of
            // the returned root becomes one item. If parsing throws part way, the error is shown
            // and the items parsed so far are still returned.
            List<GiftVouchersMstTreeViewItem> mstTreeViewItemList = new List<GiftVouchersMstTreeViewItem>();

            try
            {
                XElement stkXEle = new XElement("Mst",
                                       new XElement("MstData",
                                           new XAttribute("TypeId", MasterTypeId)
                                           )
                                       );

                // An empty or null reply means no records and gives an empty list.
                string message = dch.GetResultFromDataBase(SPName.USPCRUDMST_RETAIL.ToString(), stkXEle, TransType.GetDocumentsMstData.ToString());
                if (!string.IsNullOrEmpty(message))
                {
                    // A reply that is not well-formed XML throws here, and the catch below shows
                    // the message.
                    XElement masterEle = XElement.Parse(message);
                    foreach (XElement mstXEle in masterEle.Elements())
                    {
                        // The type id is read from each row and not from masterTypeId, so rows
                        // keep whatever TypeId the database sent.
                        int mstTypeId = Convert.ToInt32(mstXEle.Attribute("TypeId").Value);

                        // Rows are appended in the order the database sent them. Roots and
                        // children are linked later by ParentId, not by position.
                        GiftVouchersMstTreeViewItem mstTreeViewItem = GetGiftVouchersMstTreeViewItem(mstXEle, mstTypeId);
                        mstTreeViewItemList.Add(mstTreeViewItem);
                    }
                }
            }
            catch (Exception exMessage)
            {
                // Any failure while fetching or parsing ends up here as an error box. The caller
                // carries on with whatever list is returned.
                msh.MessageBox(MessageType.Error, exMessage.Message);
            }

            return mstTreeViewItemList;
        }

        // It will return GiftVouchersMstTreeViewItem after creating the GiftVouchersMstTreeViewItem item
        // here mstXEle will be used to get all the MasterData
        public GiftVouchersMstTreeViewItem GetGiftVouchersMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            // MstId, Name, ParentId, Code, Description, Inactive and GroupId must all be present.
            // A missing one makes .Value throw, and a non-numeric one makes the Convert calls
            // throw. Both propagate to the caller's catch.
            GiftVouchersMstTreeViewItem mstTreeItem = new GiftVouchersMstTreeViewItem(Convert.ToInt64(mstXEle.Attribute("MstId").Value),
                                                      mstXEle.Attribute("Name").Value);
            mstTreeItem.GiftVouchersData.BaseData.TypeId = mstTypeId;
            mstTreeItem.GiftVouchersData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
                     mstTreeItem.GiftVouchersData.BaseData.Code = mstXEle.Attribute("Code").Value;
            mstTreeItem.GiftVouchersData.BaseData.Description = mstXEle.Attribute("Description").Value;
            mstTreeItem.GiftVouchersData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            mstTreeItem.GiftVouchersData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);

            // RoleId is optional; when absent it keeps the item's default.
            if (mstXEle.Attribute("RoleId") != null)
                mstTreeItem.GiftVouchersData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);

         
            // Child elements carry the type-specific part of the record.
            if (mstXEle.HasElements)
            {
                foreach (XElement ele in mstXEle.Elements())
                {
                    // Only children named GiftVouchers are read. If several appear, the last one's
                    // TicketNo wins.
                    if (ele.Name.ToString() == "GiftVouchers")
                    {
                        // The Validation value comes from the TicketNo attribute. When that
                        // attribute is missing, Validation keeps its default.
                        if (ele.Attribute("TicketNo") != null)
                            mstTreeItem.GiftVouchersData.Validation = Convert.ToInt32(ele.Attribute("TicketNo").Value);

                    }
                }
            }

            return mstTreeItem;
        }

        // General Mechanism
        // It will Load the MstTreeViewItemList into MstTreeView
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView)
        {
            // An empty list returns before anything is cleared, so the tree keeps whatever it
            // showed before.
            if (_giftVouchersMstTreeViewItemList != null && _giftVouchersMstTreeViewItemList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView);
            }
        }

        // It will Add the MstTreeViewItems To TreeView in recursive mechanism
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView)
        {
            try
            {
                // Clears the roots so that repeated loads (Refresh, reactivation) do not add the
                // same items twice.
                treeView.Items.Clear();

                // Roots are rows with ParentId 0, whether they are groups or plain masters.
                List<GiftVouchersMstTreeViewItem> parentMstTreeItemList = _giftVouchersMstTreeViewItemList.Where(x => x.GiftVouchersData.BaseData.ParentId.Equals(0)).ToList();
              
                foreach (GiftVouchersMstTreeViewItem parentItem in parentMstTreeItemList)
                {
                    // An inactive root is skipped. Because children are reached only through their
                    // parent, its whole subtree stays out of the tree.
                    if (parentItem.GiftVouchersData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);

                        // Scans the full list for each parent, so the build cost grows with the
                        // square of the number of rows.
                        List<GiftVouchersMstTreeViewItem> childMstTreeItemList =
                            _giftVouchersMstTreeViewItemList.Where(x => x.GiftVouchersData.BaseData.ParentId.Equals(parentItem.GiftVouchersData.BaseData.Id)).ToList();

                        if (childMstTreeItemList != null && childMstTreeItemList.Count > 0)
                        {
                            // Fills the subtree below this root by recursion, one level per call.
                            AddingChildItemsToParentTreeViewItem(parentItem, childMstTreeItemList);
                        }

                        // Groups (any GroupId other than 0) are shown bold and plain masters
                        // normal. The same rule is used in the child loop and in the create paths.
                        if (parentItem.GiftVouchersData.BaseData.GroupId == 0)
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

        // It will add the Childitems To Parent MstTreeViewItem
        private void AddingChildItemsToParentTreeViewItem(GiftVouchersMstTreeViewItem parentItem, List<GiftVouchersMstTreeViewItem> childList)
        {
            // The same TreeViewItem objects are reused on every reload. WPF refuses to add an
            // element that already belongs to another Items collection, so the parent's children
            // are cleared before being added again.
            try
            {
                // to make the Header Items as empty for future use
                parentItem.Items.Clear();

                foreach (GiftVouchersMstTreeViewItem item in childList)
                {
                    // An inactive child and everything below it are left out of the tree, but they
                    // stay in the flat list.
                    if (item.GiftVouchersData.BaseData.Inactive == 0)
                    {
                        // A child is added before its own children are looked up, so the
                        // parent-child links are in place before recursion goes deeper.
                        parentItem.Items.Add(item);

                        List<GiftVouchersMstTreeViewItem> childMstTreeItemList =
                            _giftVouchersMstTreeViewItemList.Where(x => x.GiftVouchersData.BaseData.ParentId.Equals(item.GiftVouchersData.BaseData.Id)).ToList();

                        if (childMstTreeItemList != null && childMstTreeItemList.Count > 0)
                        {
                            // Recurses into grandchildren, following ParentId links down one level
                            // per call.
                            AddingChildItemsToParentTreeViewItem(item, childMstTreeItemList);
                        }

                        // Same bold-for-groups rule as the roots.
                        if (item.GiftVouchersData.BaseData.GroupId == 0)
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
                // A failure while adding children shows its message, and the rest of the tree
                // build carries on from the caller's loop.
                msh.MessageBox(MessageType.Error, ex.Message);
            }

        }

        #endregion


        // Create New Master
        public void ApplyCreateNewMasterData()
        {
            // Resets the form's heading and marks the group as required, and sets GroupId to 0 so
            // that the next save creates a plain master; groups are created through the group
            // dialog instead.
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._giftVouchersData.BaseData.GroupId = 0;
        }

        // It will apply Mster (i.e. Group or its Matser) Configuration into the Master Screen
        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            // The configuration is chosen by master type and by the logged-in user's role. A null
            // or childless reply leaves the screen as the XAML defines it.
            XElement screenConfigEle = mch.GetScreenConfigurationData(masterTypeId, LoginUserSession._userRoleId);

            if (screenConfigEle != null && screenConfigEle.HasElements)
            {
                foreach (XElement ele in screenConfigEle.Elements())
                {
                    // Header Part Configuration
                    if (ele.Name.ToString() == "Header")
                    {
                        List<XElement> nameList = ele.Elements().ToList();
                        // Only children of the Header element are applied, and they act on
                        // wpMaster and on the bound data.
                        mch.GetMasterConfiguration(nameList, _viewModel._giftVouchersData, wpMaster);
                    }
                }
            }

        }

        #endregion

        #region I Master Members

        // IMaster Meber
        // It will used to fetch Master id
        public int MasterTypeId
        {
            get
            {
                return masterTypeId;
            }
            set
            {
                masterTypeId = value;
            }
        }

        // IMaster Member
        public int SaveMaster()
        {
            // Returns 1 when the insert or update succeeds and 0 when validation fails or the
            // database does not confirm.
            if (DoMasterValidation())
            {
                // true means, save New Master
                if (!editMode)
                {
                    return SaveProcessForTheNewlyCreatedMst();
                }

                // false means update the selecetd Master
                else
                {
                    return UpdateProcessForTheEditedMst();
                }
            }

            // Reached only when validation fails, so nothing was sent to the database.
            return 0;
        }

        //Checking the Entered data iffff Valid
        private bool EnteredDataIsValid()
        {

            // Returns true only after the checks for the record's kind pass. Every failure path
            // returns false, some of them after a message and a focus move.
            try
            {
                // A whitespace-only name trims to empty and goes to the else branch. A null Name
                // makes Trim throw, and the catch shows the error.
                if (!string.IsNullOrEmpty(_viewModel._giftVouchersData.BaseData.Name.Trim()))
                {
                    // if it is a group, it cant be created as child, so
                    if (_viewModel._giftVouchersData.BaseData.GroupId == 0)
                    {
                        if (_viewModel._giftVouchersData.GroupData.Id > 0 && _viewModel._giftVouchersData.Validation > 0)
                        {
                            // Runs only when both required fields are filled, so a duplicate is
                            // reported only for an otherwise complete form.
                            if (MasterExists())
                            {
                                txtName.Focus();
                                return false;
                            }
                        }
                        else
                        {
                            if (_viewModel._giftVouchersData.GroupData.Id <= 0)
                            {
                                msh.MessageBox(MessageType.Information, "Select Group");
                                comboGroup.Focus();
                                return false;
                            }
                            else if (_viewModel._giftVouchersData.Validation <= 0)
                            {
                                msh.MessageBox(MessageType.Information, "Enter Validation");
                                txtValidation.Focus();
                                return false;
                            }
                        }

                    }

                    // if it is a group, there is no selecetd Group for parent Group creation
                    // so only to check the Master existance on the given name

                    else if (_viewModel._giftVouchersData.BaseData.GroupId == 1)
                    {
                        // Groups have no required parent or Validation here; only the duplicate
                        // name is checked.
                        if (MasterExists())
                        {
                            txtName.Focus();
                            return false;
                        }
                    }

                    // GroupId values other than 0 and 1 skip both branches and pass.
                    return true;
                }

                else
                {
                    // Only a truly empty name shows a message. A whitespace-only name returns
                    // false without one.
                    if (string.IsNullOrEmpty(_viewModel._giftVouchersData.BaseData.Name))
                    {
                        msh.MessageBox(MessageType.Information, "Name Should not be Empty.");
                        txtName.Focus();
                    }
                }
            }
            catch (Exception exMessage)
            {
                msh.MessageBox(MessageType.Error, exMessage.Message);
            }

            return false;
        }

        private bool DoMasterValidation()
        {
            // Both the form rules above and the user-configured header rules on wpMaster must
            // pass. The header rules are checked only after the form rules succeed.
            if (EnteredDataIsValid())
            {
                if (mch.DoUserRequiredHeaderValidation(wpMaster))
                {
                    return true; ;
                }
            }
            return false;
        }
        //Check entered Master is Exist or Not
        private bool MasterExists()
        {
            // Checks the current name and TypeId, and also passes editMode and the record's own Id
            // to the duplicate check.
            return new GarlaRex.Helpers.MstHelper().DuplicateMasterExists(_viewModel._giftVouchersData.BaseData.Name, _viewModel._giftVouchersData.BaseData.TypeId, editMode, _viewModel._giftVouchersData.BaseData.Id);
        }

        // It will be used to Save the New Master That is Newly Created
        private int SaveProcessForTheNewlyCreatedMst()
        {
            // The return value stays 0 unless the database replies with a positive Id.
            int statusId = 0;

            long parentId = 0;
            // With no group chosen, the parent stays 0 and the new record becomes a root.
            if (_viewModel._giftVouchersData.GroupData.Id > 0)
            {
                parentId = _viewModel._giftVouchersData.GroupData.Id;
            }

            // Id, TypeId and ParentId have to be set before GetXElementForSave, because that call
            // serializes the view model as it stands.
            _viewModel._giftVouchersData.BaseData.Id = ch.GetMasterId();
            _viewModel._giftVouchersData.BaseData.TypeId = MasterTypeId;
            _viewModel._giftVouchersData.BaseData.ParentId = parentId;
      
            XElement stkXEle = _viewModel.GetXElementForSave();

            // On success the reply is the new record's Id as text. For example, "1042" gives
            // masterId 1042; an empty reply, error text or "0" fails the test below.
            string message = dch.GetResultFromDataBase(SPName.USPCRUDMST_RETAIL.ToString(), stkXEle, TransType.InsertMstData.ToString());
            long masterId = 0;

            // Message Contains MstId when it is Success, so that it will parse else we ll get exception
            if (long.TryParse(message, out masterId) && masterId > 0)
            {
                if (!string.IsNullOrEmpty(message))
                {
                    // retriving Created Data
                    GiftVouchersMstTreeViewItem createdMstItem = new GiftVouchersMstTreeViewItem(masterId,
                                                                        _viewModel._giftVouchersData.BaseData.Name);
                    createdMstItem.GiftVouchersData.BaseData.TypeId = MasterTypeId;
                    createdMstItem.GiftVouchersData.BaseData.ParentId = parentId;
                    createdMstItem.GiftVouchersData.BaseData.Code = _viewModel._giftVouchersData.BaseData.Code;
                    createdMstItem.GiftVouchersData.BaseData.Description = _viewModel._giftVouchersData.BaseData.Description;
                    createdMstItem.GiftVouchersData.BaseData.GroupId = _viewModel._giftVouchersData.BaseData.GroupId;
                    createdMstItem.GiftVouchersData.BaseData.RoleId = _viewModel._giftVouchersData.BaseData.RoleId;

                    createdMstItem.GiftVouchersData.Validation = _viewModel._giftVouchersData.Validation;

                    // Appended to the flat list so that later lookups, search, move and refresh
                    // include it without reloading.
                    _giftVouchersMstTreeViewItemList.Add(createdMstItem);

                    // The session-wide master list gets the new record as well, so other screens
                    // reading it see the insert.
                    LoginUserSession._LoginMstDataList.Add(createdMstItem.GiftVouchersData.BaseData);


                    // With a parent group selected, the new item goes under that group's tree
                    // item. Otherwise it is added at the root below.
                    if (_viewModel._giftVouchersData.GroupData.Id > 0)
                    {
                        // Assumes the chosen group is in the flat list. If it is not, indexing [0]
                        // throws, and no catch surrounds this method.
                        GiftVouchersMstTreeViewItem parentItem = _giftVouchersMstTreeViewItemList.Where(x =>
                                                                    x.GiftVouchersData.BaseData.Id.Equals(_viewModel._giftVouchersData.GroupData.Id)).ToList()[0];
                        parentItem.Items.Add(createdMstItem);

                        // Only a record saved with GroupId 1 is added to the group combo. The form
                        // normally saves with GroupId 0, so this runs only when something set
                        // GroupId to 1 first.
                        if (createdMstItem.GiftVouchersData.BaseData.GroupId == 1)
                        {
                            createdMstItem.FontWeight = FontWeights.Bold;

                            //Inserting Group into Combo
                            MstType group = new MstType();
                            group.Id = masterId;
                            group.Name = createdMstItem.GiftVouchersData.BaseData.Name;
                            _viewModel.GroupList.Add(group);

                            // GroupList is a plain List with no change notification. Setting
                            // ItemsSource to null and back forces the combo to re-read it; the
                            // same pair appears after every GroupList change in this file.
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                        else
                        {
                            createdMstItem.FontWeight = FontWeights.Normal;
                        }
                    }
                    else
                    {
                        // A root item goes straight into the tree's top level, shown in normal
                        // weight.
                        createdMstItem.FontWeight = FontWeights.Normal;
                        masterTreeView.Items.Add(createdMstItem);
                    }

                    msh.MessageBox(MessageType.Information, "Master Created Successfully.");

                    // Deselects the new item, then ClearAllControls resets the form for the next
                    // entry.
                    createdMstItem.IsSelected = false;
                    statusId = 1;
                    ClearAllControls();
                    txtName.Focus();
                }
            }

            else
            {
                // A failed insert shows no message here and leaves the form filled so the user can
                // retry.
                txtName.Focus();
            }

            return statusId;

        }

        // It will be used to Update the Master Data that is already saved one
        private int UpdateProcessForTheEditedMst()
        {

            // statusId stays 0 unless the database accepts the update.
            int statusId = 0;

            try
            {
                // Finds the tree item being edited by the form's Id. If it is not found, [0]
                // throws and the catch below reports it.
                GiftVouchersMstTreeViewItem updateBaseItem = _giftVouchersMstTreeViewItemList.Where(x => x.GiftVouchersData.BaseData.Id.Equals(_viewModel._giftVouchersData.BaseData.Id)).ToList()[0];

                // A plain master takes its new parent from the combo's group. A group keeps its
                // current parent, since groups are re-parented only through the move dialog.
                if (updateBaseItem.GiftVouchersData.BaseData.GroupId != 1)
                {
                    _viewModel._giftVouchersData.BaseData.ParentId = _viewModel._giftVouchersData.GroupData.Id;
                }
                else
                {
                    _viewModel._giftVouchersData.BaseData.ParentId = updateBaseItem.GiftVouchersData.BaseData.ParentId;
                }

                XElement xEleForSave = _viewModel.GetXElementForSave();
                // Unlike the insert, a successful update is signalled by an empty reply.
                string message = dch.GetResultFromDataBase(SPName.USPCRUDMST_RETAIL.ToString(), xEleForSave, TransType.UpdateMstData.ToString());
                if (string.IsNullOrEmpty(message))
                {
                    // Header is what the tree displays, so it is updated along with Name to keep
                    // the two the same.
                    updateBaseItem.Header = _viewModel._giftVouchersData.BaseData.Name.Trim();
                    updateBaseItem.GiftVouchersData.BaseData.Name = _viewModel._giftVouchersData.BaseData.Name.Trim();
                    updateBaseItem.GiftVouchersData.BaseData.Code = _viewModel._giftVouchersData.BaseData.Code.Trim();
                    updateBaseItem.GiftVouchersData.BaseData.Description = _viewModel._giftVouchersData.BaseData.Description.Trim();
                    updateBaseItem.GiftVouchersData.BaseData.TypeId = _viewModel._giftVouchersData.BaseData.TypeId;

                    // GroupData is assigned, not copied, so the tree item and the view model share
                    // the same MstType object until the form is cleared.
                    updateBaseItem.GiftVouchersData.GroupData = _viewModel._giftVouchersData.GroupData;
                    updateBaseItem.GiftVouchersData.BaseData.GroupId = _viewModel._giftVouchersData.BaseData.GroupId;
                    updateBaseItem.GiftVouchersData.BaseData.RoleId = _viewModel._giftVouchersData.BaseData.RoleId;

                    updateBaseItem.GiftVouchersData.Validation = _viewModel._giftVouchersData.Validation;

                    // Moving the item in the tree when its parent has changed
                    if (updateBaseItem.GiftVouchersData.BaseData.ParentId != _viewModel._giftVouchersData.BaseData.ParentId)
                    {
                        // updateBaseItem still carries the old ParentId, because it is overwritten
                        // only after this block. For example, old parent 4 and new parent 9 remove
                        // the item from group 4's children and add it under group 9.
                        List<GiftVouchersMstTreeViewItem> oldParentList = _giftVouchersMstTreeViewItemList.Where(x => x.GiftVouchersData.BaseData.Id.Equals(updateBaseItem.GiftVouchersData.BaseData.ParentId)).ToList();
                        if (oldParentList.Count > 0)
                        {
                            oldParentList[0].Items.Remove(updateBaseItem);
                        }
                        else
                        {
                            // An old parent that is not in the list means the item was a root, so
                            // it is removed from the tree's top level.
                            masterTreeView.Items.Remove(updateBaseItem);
                        }

                        List<GiftVouchersMstTreeViewItem> newParentList = _giftVouchersMstTreeViewItemList.Where(x => x.GiftVouchersData.BaseData.Id.Equals(_viewModel._giftVouchersData.BaseData.ParentId)).ToList();
                        if (newParentList.Count > 0)
                        {
                            // The new parent's tree item receives the moved item, whether it is a
                            // group or not.
                            newParentList[0].Items.Add(updateBaseItem);
                        }
                        else if (_viewModel._giftVouchersData.BaseData.Group.Id == 0)
                        {
                            // Goes to the top level only when the group reference reads Id 0.
                            // Otherwise, with no matching parent in the list, the item is left out
                            // of the tree.
                            masterTreeView.Items.Add(updateBaseItem);
                        }
                    }

                    if (updateBaseItem.GiftVouchersData.BaseData.GroupId != 1)
                    {
                        // Written after the move block so that the comparison above could see the
                        // old value. Groups keep the ParentId they already had.
                        updateBaseItem.GiftVouchersData.BaseData.ParentId = _viewModel._giftVouchersData.GroupData.Id;
                    }

                    // The session list entry is replaced only when one exists; records missing
                    // from it are not added here.
                    List<CommonMstData> dataList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(updateBaseItem.GiftVouchersData.BaseData.Id)).ToList();
                    if (dataList.Count > 0)
                    {
                        LoginUserSession._LoginMstDataList.Remove(LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(updateBaseItem.GiftVouchersData.BaseData.Id)).ToList()[0]);

                        LoginUserSession._LoginMstDataList.Add(updateBaseItem.GiftVouchersData.BaseData);
                    }

                    msh.MessageBox(MessageType.Information, "Master Updated Successfully.");

                    // Leaves edit mode so that the next save inserts instead of updating this
                    // record again.
                    editMode = false;
                    updateBaseItem.IsSelected = false;
                    statusId = 1;
                    ClearAllControls();
                }
                else
                {
                    txtName.Focus();
                }

            }

            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }


            // it will return the value
            return statusId;
        }

        // IMaster Member
        // It will used to Get Configuration Details From Server Side (SQLite)
        public bool SaveConfiguration()
        {
            // The local mch is a MasterConfigurationHelper and hides the field of the same name.
            // The method returns false whatever the configuration call does.
            MasterConfigurationHelper mch = new MasterConfigurationHelper();
            mch.ConfigurationInMaster(masterTypeId);

            return false;
        }

        // IMaster Member
        // It will used to Refresh Master
        public void Refresh()
        {
            // Resets the form to create mode and then rebuilds the tree from the in-memory list;
            // the database is not queried again.
            RefreshProcess();

            // Loading Retail Masters
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }

        // It will help to refres the Master
        private void RefreshProcess()
        {
            // Clears the form, drops the selected group and leaves edit mode, so that a save after
            // a refresh creates a new record.
            ClearAndFocus();

            _viewModel._giftVouchersData.GroupData = null;

            editMode = false;

            ApplyCreateNewMasterData();
        }

        // It will used to Clear all Controls in Master
        public void ClearAllControls()
        {
            // The same as RefreshProcess except that editMode is left alone. The update path
            // clears it itself before calling this.
            ClearAndFocus();

            _viewModel._giftVouchersData.GroupData = null;

            ApplyCreateNewMasterData();
        }

        // usefull for clear and focus in all mst
        public void ClearAndFocus()
        {
            // Clears the view model's values, then re-enables the group combo and returns focus to
            // the name box.
            _viewModel.ClearingValues();

            comboGroup.IsEnabled = true;
       
            txtName.Focus();
        }

        // IMaster Member
        // It will used to Show Inactive Masters
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        // It will helps to show all inactive Masters
        private void ShowInactiveMastersProcess()
        {
            // Lists the inactive masters of this type in a dialog and reactivates the ones chosen
            // there.
            try
            {
                // Clear And Focus
                ClearAndFocus();

                // Sent with GetInactiveMasters. An empty reply means nothing is inactive and shows
                // a message instead of the dialog.
                XElement stkXEle = new XElement("Mst",
                                        new XElement("MstData",
                                            new XAttribute("TypeId", MasterTypeId)
                                            )
                                        );

                string message = dch.GetResultFromDataBase(SPName.USP_COMMON_RETAIL.ToString(), stkXEle, TransType.GetInactiveMasters.ToString());
                if (!string.IsNullOrEmpty(message))
                {
                    XElement inactiveEle = XElement.Parse(message);

                    GarlaRex.Helpers.ShowInactiveMastersWindow siw
                        = new GarlaRex.Helpers.ShowInactiveMastersWindow(inactiveEle, MasterTypeId);
                    // Modal: the code below runs only after the dialog closes.
                    siw.cwin.ShowDialog();

                    // The dialog's activate action sets inactiveClicked, and
                    // BaseMstTreeViewItemList holds the records picked to bring back.
                    if (siw.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> baseMstTreeViewItemList = siw.BaseMstTreeViewItemList;

                        if (baseMstTreeViewItemList != null && baseMstTreeViewItemList.Count > 0)
                        {
                            // true means, Activating the inactive Masters
                            XElement xEleForInactivation = new GarlaRex.Helpers.MstTreeHelper().GetXElementByBaseMstTreeViewItemList(baseMstTreeViewItemList);
                            // An empty status means the database accepted the activation. Only
                            // then are the in-memory copies changed.
                            string status = dch.GetResultFromDataBase(SPName.USP_COMMON_RETAIL.ToString(), xEleForInactivation, TransType.ActivateTheInactiveMaster.ToString());

                            if (string.IsNullOrEmpty(status))
                            {
                                foreach (GarlaRex.ControlFactory.BaseMstTreeViewItem item in baseMstTreeViewItemList)
                                {
                                    List<CommonMstData> dataList =
                                        LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(item.BaseData.Id)).ToList();

                                    if (dataList.Count > 0)
                                    {
                                        // Sets Inactive to 0 on the matching session entry so
                                        // other screens see the record as active again.
                                        dataList.Where(x => x.Id.Equals(item.BaseData.Id)).ToList()[0].Inactive = 0;
                                    }

                                    // Assumes every activated Id is in the flat list; a missing
                                    // one makes [0] throw, and the catch shows the error.
                                    _giftVouchersMstTreeViewItemList.Where(x => x.GiftVouchersData.BaseData.Id.Equals(item.BaseData.Id))
                                        .ToList()[0].GiftVouchersData.BaseData.Inactive = 0;
                                }

                                // Reloading Masters
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);

                                // Rebuilt so that reactivated groups reappear in the combo along
                                // with the reloaded tree.
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        // Closing with OK but without activating opens the dialog again through a
                        // recursive call, and each reopen queries the database once more.
                        if (siw.cwin.OKClicked)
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
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        // It will used to create Groups
        public void CreateGroup()
        {
            // Refreshing the Master to create New master
            RefreshProcess();

            // Deselecting first means that SelectedItem is null when the dialog is prepared, so a
            // group made from here gets no preselected parent.
            if (masterTreeView.SelectedItem != null)
            {
                GiftVouchersMstTreeViewItem selectedItem = (GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }

            // RefreshProcess has just set editMode to false, so this always takes the creating
            // branch.
            GroupCreationORUpdationProcess();
        }

        // It will Create Group or Update Group According to the boolean (editMode))
        public void GroupCreationORUpdationProcess()
        {
            // Editing Process
            if (editMode)
            {
                // The edit branch runs for a selected group, coming from EditMasterProcess. With
                // nothing selected, or a non-gift-voucher item, it falls straight through to
                // resetting editMode.
                GiftVouchersMstTreeViewItem updateBaseItem = masterTreeView.SelectedItem as GiftVouchersMstTreeViewItem;

                if (updateBaseItem != null)
                {
                    var win = new GarlaRex.Masters.CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode,
                                            new MstType(), updateBaseItem.GiftVouchersData.BaseData);
                    // The dialog's results are read right after it is constructed, so an accepted
                    // save and a cancel are told apart only by OKClicked and isSaveOrUpdate.
                    if (win.win.OKClicked)
                    {
                        if (win.isSaveOrUpdate)
                        {
                            updateBaseItem.Header = win._commonMstData.Name.Trim();
                            updateBaseItem.GiftVouchersData.BaseData.Name = win._commonMstData.Name.Trim();
                            updateBaseItem.GiftVouchersData.BaseData.Code = win._commonMstData.Code.Trim();
                            updateBaseItem.GiftVouchersData.BaseData.Description = win._commonMstData.Description.Trim();
                            updateBaseItem.GiftVouchersData.BaseData.TypeId = win._commonMstData.TypeId;
                            updateBaseItem.GiftVouchersData.BaseData.RoleId = win._commonMstData.RoleId;

                            // The Group reference is copied only for records whose GroupId is not
                            // 1.
                            if (updateBaseItem.GiftVouchersData.BaseData.GroupId != 1)
                            {
                                updateBaseItem.GiftVouchersData.BaseData.Group = win._commonMstData.Group;
                            }

                            updateBaseItem.GiftVouchersData.BaseData.GroupId = win._commonMstData.GroupId;

                            // The session entry is swapped for the edited data only when one
                            // already exists.
                            List<CommonMstData> dataList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(updateBaseItem.GiftVouchersData.BaseData.Id)).ToList();
                            if (dataList.Count > 0)
                            {
                                LoginUserSession._LoginMstDataList.Remove(LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(updateBaseItem.GiftVouchersData.BaseData.Id)).ToList()[0]);

                                LoginUserSession._LoginMstDataList.Add(updateBaseItem.GiftVouchersData.BaseData);
                            }

                            //updating in the Combo
                            _viewModel.GroupList.Where(x => x.Id.Equals(updateBaseItem.GiftVouchersData.BaseData.Id)).ToList()[0].Name = updateBaseItem.GiftVouchersData.BaseData.Name;

                            // Refreshes the combo after the group's display name changed in
                            // GroupList.
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                // Leaves edit mode whether or not the dialog saved anything.
                editMode = false;
            }

            // Creating Process
            else
            {
                // In the creating branch, a selected tree item's Id is looked up in GroupList to
                // preselect the new group's parent in the dialog.
                CommonMstData commonMstData = new CommonMstData();

                if (masterTreeView.SelectedItem != null)
                {
                    GiftVouchersMstTreeViewItem selectedItem = (GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem;
                    commonMstData.Group = new ListHelper().GetMstTypeDataByGivenList(selectedItem.GiftVouchersData.BaseData.Id, _viewModel.GroupList);
                }

                // Gets the selected parent (or none) and an empty record to fill in; the dialog
                // reports the saved record back through _commonMstData.
                var win = new GarlaRex.Masters.CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode,
                                            commonMstData.Group,new CommonMstData());

                if (win.win.OKClicked)
                {
                    if (win.isSaveOrUpdate)
                    {
                        // Getting created Data To Create New Master Item

                        GiftVouchersMstTreeViewItem createdMstItem = new GiftVouchersMstTreeViewItem(win._commonMstData.Id, win._commonMstData.Name.Trim());
                        // The new group's Id, ParentId and other fields come from the dialog's
                        // saved record, not from this form.
                        createdMstItem.GiftVouchersData.BaseData.TypeId = MasterTypeId;
                        createdMstItem.GiftVouchersData.BaseData.ParentId = win._commonMstData.ParentId;
                        createdMstItem.GiftVouchersData.BaseData.Code = win._commonMstData.Code.Trim();
                        createdMstItem.GiftVouchersData.BaseData.Description = win._commonMstData.Description.Trim();
                        createdMstItem.GiftVouchersData.BaseData.GroupId = win._commonMstData.GroupId;
                        createdMstItem.GiftVouchersData.BaseData.RoleId = win._commonMstData.RoleId;

                        // Added to both the flat list and the session list so later lookups and
                        // other screens include it.
                        _giftVouchersMstTreeViewItemList.Add(createdMstItem);
                        LoginUserSession._LoginMstDataList.Add(createdMstItem.GiftVouchersData.BaseData);

                        // Always bold here, since this path creates groups only.
                        createdMstItem.FontWeight = FontWeights.Bold;

                        // With a parent Id that is not in the flat list, the new group is kept in
                        // the list but gets no place in the visible tree until the next reload.
                        if (win._commonMstData.Group.Id > 0)
                        {
                            List<GiftVouchersMstTreeViewItem> tempList = _giftVouchersMstTreeViewItemList.Where(x =>
                                                    x.GiftVouchersData.BaseData.Id.Equals(win._commonMstData.Group.Id)).ToList();
                            if (tempList != null && tempList.Count > 0)
                            {
                                GiftVouchersMstTreeViewItem tempParentItem = _giftVouchersMstTreeViewItemList.Where(x =>
                                                                    x.GiftVouchersData.BaseData.Id.Equals(win._commonMstData.Group.Id)).ToList()[0];
                                tempParentItem.Items.Add(createdMstItem);
                            }
                        }
                        else
                        {
                            // A group with no parent goes to the tree's top level.
                            masterTreeView.Items.Add(createdMstItem);
                        }

                        //Inserting Group into Combo
                        MstType group = new MstType();
                        // The new group joins the combo at the end of GroupList, so it can be
                        // chosen as a parent right away.
                        group.Id = win._commonMstData.Id;
                        group.Name = win._commonMstData.Name;
                        _viewModel.GroupList.Add(group);

                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }

        }

        // It will used to create Master
        public void CreateMaster()
        {
            // Refreshing the Master to create New master
            RefreshProcess();

            if (masterTreeView.SelectedItem != null)
            {
                GiftVouchersMstTreeViewItem selectedItem = (GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }

            ApplyCreateNewMasterData();
        }

        #endregion

        #region CONTROL EVENTS

        // It will open the context Menu
        private void masterTreeView_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The context menu is configured for the kind of item clicked; with nothing selected,
            // its items are collapsed.
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                GiftVouchersMstTreeViewItem selectedItem = (GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem;

                // When Group is selected
                if (selectedItem.GiftVouchersData.BaseData.GroupId == 1)
                {
                    // Groups and plain masters get different menu entries through the helper.
                    new GarlaRex.Helpers.ContextMenuHelper().MasterContextMenuConfigurationForGroupClick(contextMenuTreeView);
                }

                // When Master is selected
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

        // It will helps to fill data into comboGroup On TreeViewItems Selection
        private void masterTreeView_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A left click only prepares the group combo; it does not load the record into the
            // form (double-click does that).
            TreeViewLeftButtonClickProcess();
        }

        // It wil help to fill data into comboGroup On TreeViewItems Selection
        private void TreeViewLeftButtonClickProcess()
        {
            // Selects, in the combo, the group that contains the clicked item, so a new master
            // saved next goes under the same group. For example, clicking a master whose ParentId
            // is 7 selects group 7. A root item matches nothing, and the combo stays cleared.
            if (masterTreeView.SelectedItem != null)
            {
                GiftVouchersMstTreeViewItem selectedItem = (GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem;

                // to make Deselect Process
                comboGroup.SelectedIndex = -1;

                // if it ia a Group, we need to assign its parent GroupData ViewModel,
                // not the Group Itself To Maintain the Tree View

                if (selectedItem.GiftVouchersData.BaseData.GroupId == 1)
                {
                    // For a group, the combo shows its parent group, not the group itself.
                    List<MstType> groupList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.GiftVouchersData.BaseData.ParentId)).ToList();
                    if (groupList.Count > 0)
                    {
                        _viewModel._giftVouchersData.GroupData = groupList[0];
                    }
                }

                // if it is a Master, we need to assign its parent Data ViewModel,
                // not the Master Itself To Maintain the Tree View
                else
                {
                    // For a plain master, the same parent lookup is used.
                    long parentId = selectedItem.GiftVouchersData.BaseData.ParentId;

                    List<MstType> groupList = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (groupList.Count > 0)
                    {
                        _viewModel._giftVouchersData.GroupData = groupList[0];
                    }
                }
            }
        }

        // It will help to Edit master
        private void masterTreeView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Loads the double-clicked item into the form or opens the group dialog, the same as
            // the Edit menu.
            EditMasterProcess();
        }

        // it will help to Perform Key Events
        private void masterTreeView_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // rename Process

            if (e.Key == System.Windows.Input.Key.F2)
            {
                // F2 starts renaming the selected item, the same as the Rename menu.
                MasterRenameProcess();
            }
        }

        // Master Rename Process
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The Rename context-menu entry runs the same rename flow as F2.
            MasterRenameProcess();
        }

        // It will be used for the Master Rename Process
        private void MasterRenameProcess()
        {
            try
            {
                // With nothing selected, only a prompt is shown.
                if (masterTreeView.SelectedItem != null)
                {
                    // Resets the form first, so an unfinished edit in the form is discarded before
                    // the rename dialog opens.
                    ClearAndFocus();

                    GiftVouchersMstTreeViewItem renamebleItem = (GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem;

                    GarlaRex.Helpers.RenameMastersWindow rmw = new GarlaRex.Helpers.RenameMastersWindow();
                    long mstId = renamebleItem.GiftVouchersData.BaseData.Id;
                    // The current name comes from the tree item's Header, which the save and
                    // rename paths keep in step with BaseData.Name.
                    string currentName = ((GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    rmw.txtCurrentName.Text = currentName.Trim();

                    // Modal; renameClicked and NewName are read after it closes.
                    rmw.cwin.ShowDialog();

                    if (rmw.renameClicked)
                    {
                        // Passes true and the item's own Id to the duplicate check. When a
                        // duplicate is found, nothing is renamed and no message is shown here.
                        if (!new GarlaRex.Helpers.MstHelper().DuplicateMasterExists(rmw.NewName, renamebleItem.GiftVouchersData.BaseData.TypeId, true, renamebleItem.GiftVouchersData.BaseData.Id))
                        {
                            // An empty reply from RenameDataProcess means the rename was stored.
                            string status = RenameDataProcess(mstId, rmw.NewName);

                            if (string.IsNullOrEmpty(status))
                            {
                                // Header and Name are both set so that the tree text and the data
                                // agree.
                                renamebleItem.Header = rmw.NewName;
                                renamebleItem.GiftVouchersData.BaseData.Name = rmw.NewName;

                                List<CommonMstData> dataList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList();
                                if (dataList != null && dataList.Count > 0)
                                {
                                    LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList()[0].Name = rmw.NewName;
                                }

                                // A renamed group also updates its entry in GroupList, so the
                                // combo shows the new name.
                                if (renamebleItem.GiftVouchersData.BaseData.GroupId == 1)
                                {
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.GiftVouchersData.BaseData.Id)).ToList()[0].Name = rmw.NewName;

                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Closing with OK but without renaming reopens the rename flow through a
                        // recursive call.
                        if (rmw.cwin.OKClicked)
                        {
                            MasterRenameProcess();
                        }
                    }

                    // Deselects the item whichever way the dialog ended.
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

        // It will be used for the the Process of Renaming
        private string RenameDataProcess(long mstId, string newName)
        {
            // The request carries only MstId and the new Name; the other fields are left
            // unchanged.
            XElement stkXEle = new XElement("Mst",
                                        new XElement("MstData",
                                            new XAttribute("MstId", mstId),
                                            new XAttribute("Name", newName)
                                            )
                                        );

            // The caller treats an empty or null reply as success and anything else as failure.
            return dch.GetResultFromDataBase(SPName.USP_COMMON_RETAIL.ToString(), stkXEle, TransType.RenameMstData.ToString());
        }

        // Editing Process
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The Edit context-menu entry runs the same flow as a double-click.
            EditMasterProcess();
        }

        // Edit Master Process
        private void EditMasterProcess()
        {
            try
            {
                // With nothing selected, nothing happens and no message is shown.
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();

                    // Set before branching. The group branch resets it inside
                    // GroupCreationORUpdationProcess, while a plain master stays in edit mode
                    // until it is saved or refreshed.
                    editMode = true;

                    GiftVouchersMstTreeViewItem selectedItem = masterTreeView.SelectedItem as GiftVouchersMstTreeViewItem;

                    // Only plain masters are edited in this form; groups use the dialog in the
                    // else branch.
                    if (selectedItem.GiftVouchersData.BaseData.GroupId == 0)
                    {
                        comboGroup.IsEnabled = true;
                        
                        lblGroupMandatory.Text = "*";
                        lblValidationMandatory.Text = "*";

                        lblMessage.Text = "Edit Master";
                        
                        // ParentId and RoleId are not copied. UpdateProcessForTheEditedMst takes
                        // the new parent from GroupData, the combo's current group.
                        _viewModel._giftVouchersData.BaseData.Id = selectedItem.GiftVouchersData.BaseData.Id;
                        _viewModel._giftVouchersData.BaseData.TypeId = selectedItem.GiftVouchersData.BaseData.TypeId;
                        _viewModel._giftVouchersData.BaseData.Name = selectedItem.GiftVouchersData.BaseData.Name;
                        _viewModel._giftVouchersData.BaseData.Code = selectedItem.GiftVouchersData.BaseData.Code;
                        _viewModel._giftVouchersData.BaseData.Description = selectedItem.GiftVouchersData.BaseData.Description;
                        _viewModel._giftVouchersData.BaseData.GroupId = selectedItem.GiftVouchersData.BaseData.GroupId;

                        // Validation is copied too, so the positive-value check in
                        // EnteredDataIsValid passes for records that already have one.
                        _viewModel._giftVouchersData.Validation = selectedItem.GiftVouchersData.Validation;
                   
                    }

                    else
                    {
                        // editMode is true here, so the dialog opens in its edit branch for this
                        // group.
                        GroupCreationORUpdationProcess();     // EditMode will be True in this mechanism
                    }
                }
            }

            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        // It will used to create Group
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The New Group context-menu entry starts group creation.
            CreateNewGroup();
        }

        // It will helps to Create new Group
        public void CreateNewGroup()
        {
            // Unlike CreateGroup, the current selection is kept, so the dialog is preset with the
            // selected item as the parent group.
            RefreshProcess();

            editMode = false;
            GroupCreationORUpdationProcess();

            if (masterTreeView.SelectedItem != null)
            {
                GiftVouchersMstTreeViewItem selectedItem = (GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem;
                // Afterwards the combo text is set to the selected item's name.
                comboGroup.Text = selectedItem.GiftVouchersData.BaseData.Name;
            }
        }

        // It will used to create Master
        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The New Master context-menu entry starts a plain master.
            CreateNewMaster();
        }

        // It will helps to create new Master
        public void CreateNewMaster()
        {
            // Keeps the tree selection, unlike CreateMaster, so the combo can be preset from it
            // below.
            ClearAndFocus();

            editMode = false;

            ApplyCreateNewMasterData();

            if (masterTreeView.SelectedItem != null)
            {
                GiftVouchersMstTreeViewItem selectedItem = (GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem;

                //the following code will help to Fire Expander Expansive event
                comboGroup.Text = selectedItem.GiftVouchersData.BaseData.Name;
            }
        }

        // It will used for Refresh
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Resets the form to create mode and rebuilds the tree from the in-memory list, like
            // Refresh.
            RefreshProcess();

            // Reloading Retail Masters
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }



        // Inactive Process
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected, only a prompt is shown.
            if (masterTreeView.SelectedItem != null)
            {
                GiftVouchersMstTreeViewItem selectedItem = (GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem;
                // Only items with no visible children can be made inactive. Inactive children are
                // not in the tree, so they do not block this.
                if (!selectedItem.HasItems)
                {
                    // The message box returns true when Yes is chosen.
                    if (msh.MessageBox(MessageType.Information, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        // The form is reset before the request so that no edit of this record is
                        // left pending.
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

        // It will helps to Inactivating the Master
        private void InactivationProcess(GiftVouchersMstTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem.GiftVouchersData.BaseData.Id;

                XElement stkXEle = new XElement("Mst",
                                        new XElement("MstData",
                                            new XAttribute("MstId", mstId)
                                            )
                                        );

                // Sent with InactiveMstData; an empty reply means the database accepted it.
                string message = dch.GetResultFromDataBase(SPName.USP_COMMON_RETAIL.ToString(), stkXEle, TransType.InactiveMstData.ToString());
                if (string.IsNullOrEmpty(message))
                {
                    // The record stays in the flat list, marked inactive, so tree rebuilds and
                    // GetGroupList skip it from now on.
                    selectedItem.GiftVouchersData.BaseData.Inactive = 1;

                    List<CommonMstData> dataList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList();
                    if (dataList.Count > 0)
                    {
                        LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList()[0].Inactive = selectedItem.GiftVouchersData.BaseData.Inactive;
                    }


                    if (selectedItem.GiftVouchersData.BaseData.GroupId == 1)
                    {
                        // A group leaves the combo at once. Its entry is assumed to be in
                        // GroupList; a missing one makes [0] throw into the catch.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.GiftVouchersData.BaseData.Id)).ToList()[0]);

                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }

                    // A positive ParentId means the item sits under a parent tree item; otherwise
                    // it is at the top level.
                    if (selectedItem.GiftVouchersData.BaseData.ParentId > 0)
                    {
                        GiftVouchersMstTreeViewItem parentItem = (GiftVouchersMstTreeViewItem)selectedItem.Parent;
                        parentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        // A root item is taken off the tree's top level.
                        masterTreeView.Items.Remove(selectedItem);
                    }

                }

            }

            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        // Moving Master Process
        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The Move context-menu entry starts the move flow.
            MoveMasterProcess();
        }

        // It will be used to Move the Master
        private void MoveMasterProcess()
        {
            // Builds the list of groups the selected item may move under, shows the move dialog,
            // and applies the choice. Candidates are active groups found through the visible tree.
            if (masterTreeView.SelectedItem != null)
            {
                ClearAndFocus();

                // A placeholder with Id 0 stands for "move to the top level". It is offered only
                // when a nested group is being moved.
                BaseMstTreeViewItem baseEleForAddingAsEntirePBNParent = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");

                List<GarlaRex.ControlFactory.BaseMstTreeViewItem> mstTreeItemList = new List<GarlaRex.ControlFactory.BaseMstTreeViewItem>();

                // !IMPORTANT!
                GiftVouchersMstTreeViewItem moveMasterItem = (GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem;
                long mstId = moveMasterItem.GiftVouchersData.BaseData.Id;
                string currentParentName = string.Empty;

                // Walks the top-level tree items only. Nested groups are collected by the
                // recursive helper, and each one comes before the group that contains it.
                foreach (GiftVouchersMstTreeViewItem item in masterTreeView.Items)
                {
                    if (item.GiftVouchersData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList);
                        }

                        GarlaRex.ControlFactory.BaseMstTreeViewItem baseItem = new GarlaRex.ControlFactory.BaseMstTreeViewItem(0, string.Empty);
                        baseItem.BaseData = item.GiftVouchersData.BaseData;
                        mstTreeItemList.Add(baseItem);
                    }
                }


                // Items already at the top level get neither the placeholder nor a current parent
                // name.
                if (moveMasterItem.GiftVouchersData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.GiftVouchersData.BaseData.GroupId == 1)
                    {
                        mstTreeItemList.Add(baseEleForAddingAsEntirePBNParent);
                    }

                    // The current parent's name is shown in the dialog and later tells
                    // MovingMasterToTheNewSelectedParent to detach the item from a parent instead
                    // of from the tree root.
                    currentParentName = ((GiftVouchersMstTreeViewItem)moveMasterItem.Parent).GiftVouchersData.BaseData.Name;

                    // Masters can not move into itselff
                    GiftVouchersMstTreeViewItem parentItem = (GiftVouchersMstTreeViewItem)moveMasterItem.Parent;
                    // Drops the current parent from the candidates, since moving there would
                    // change nothing.
                    List<GarlaRex.ControlFactory.BaseMstTreeViewItem> mstTempList = mstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem.GiftVouchersData.BaseData.Id)).ToList();
                    if (mstTempList.Count > 0)
                    {
                        mstTreeItemList.Remove(mstTempList[0]);
                    }
                }

                // For the User can not select the slected item as parent 
                List<GarlaRex.ControlFactory.BaseMstTreeViewItem> mstTempSelectedList = mstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.GiftVouchersData.BaseData.Id)).ToList();
                // The item itself is removed so that it cannot be chosen as its own parent.
                if (mstTempSelectedList.Count > 0)
                {
                    mstTreeItemList.Remove(mstTempSelectedList[0]);
                }


                // The dialog shows the candidates along with the item's name and current parent,
                // and is modal.
                GarlaRex.Helpers.MoveMastersWindow mmw = new GarlaRex.Helpers.MoveMastersWindow(mstTreeItemList);
                mmw.txtMasterName.Text = moveMasterItem.GiftVouchersData.BaseData.Name;
                mmw.txtCurrentParent.Text = currentParentName;
                mmw.cwin.ShowDialog();


                if (mmw.MoveMasterClicked)
                {

                    // The dialog reports the chosen candidate; the placeholder choice has Id 0.
                    GarlaRex.ControlFactory.BaseMstTreeViewItem newParentItem = mmw.NewParentBaseMstTreeItem;

                    // Assigning a tempory Parent item in-case of Missing of Parent
                    // if it reamin like this error will occur while comparing newUpdatebale parent item
                    GiftVouchersMstTreeViewItem assigningNewParentItem = new GiftVouchersMstTreeViewItem(0, string.Empty);

                    // The placeholder's Id 0 matches no record, so the empty item with Id 0 stays
                    // in place and the move goes to the top level.
                    List<GiftVouchersMstTreeViewItem> tempMstTreeViewItemList = _giftVouchersMstTreeViewItemList.Where(x => x.GiftVouchersData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();

                    if (tempMstTreeViewItemList.Count > 0)
                    {
                        assigningNewParentItem = tempMstTreeViewItemList[0];
                    }

                    // Both outcomes make the same call. The top-level case is carried by the Id 0
                    // of the placeholder item, not by this test.
                    if (newParentItem.BaseData.Name == baseEleForAddingAsEntirePBNParent.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(mstId, currentParentName, assigningNewParentItem);
                    }

                    else
                    {
                        MovingMasterToTheNewSelectedParent(mstId, currentParentName, assigningNewParentItem);
                    }
                }
                else
                {
                    // Closing with OK but without moving reopens the move flow through a recursive
                    // call.
                    if (mmw.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }

                // Deselects the moved item last, after MovingMasterToTheNewSelectedParent has
                // selected it again.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select the Master");
            }

        }

        // it will add mstTreeItem to the mstTreeItemList
        private void AddingMstTreeItemToMstTreeItemList(GiftVouchersMstTreeViewItem item, List<GarlaRex.ControlFactory.BaseMstTreeViewItem> mstTreeItemList)
        {
            // Adds nested groups depth-first, skipping any group whose parent is the selected
            // item, together with everything below it. For example, with group A (Id 2) selected,
            // its child group B (ParentId 2) and B's subgroups are not offered.
            GiftVouchersMstTreeViewItem selectedItem = (GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem;

            if (item.HasItems)
            {
                foreach (GiftVouchersMstTreeViewItem subItem in item.Items)
                {
                    // Plain masters are not descended into, since only groups can become parents.
                    if (subItem.GiftVouchersData.BaseData.GroupId == 1)
                    {
                        // To Remove the exist Child in 1 level Depth
                        // we ll check below
                        if (subItem.GiftVouchersData.BaseData.ParentId != selectedItem.GiftVouchersData.BaseData.Id)
                        {
                            // Children are added before their own group, so deeper groups appear
                            // earlier in the list.
                            AddingMstTreeItemToMstTreeItemList(subItem, mstTreeItemList);

                            GarlaRex.ControlFactory.BaseMstTreeViewItem baseItem = new GarlaRex.ControlFactory.BaseMstTreeViewItem(0, string.Empty);
                            baseItem.BaseData = subItem.GiftVouchersData.BaseData;
                            mstTreeItemList.Add(baseItem);
                        }
                    }
                }
            }
        }

        // It will helps to move Master to the new Parent
        // ! IMPORTANT !
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, GiftVouchersMstTreeViewItem newParentTreeItem)
        {
            try
            {
                // A ParentId of 0 moves the record to the top level.
                XElement stkXEle = new XElement("Mst",
                                        new XElement("MstData",
                                            new XAttribute("MstId", mstId),
                                            new XAttribute("ParentId", newParentTreeItem.GiftVouchersData.BaseData.Id)
                                            )
                                        );

                // Sent with UpdateMasterParent; an empty reply means the move was stored.
                string message = dch.GetResultFromDataBase(SPName.USP_COMMON_RETAIL.ToString(), stkXEle, TransType.UpdateMasterParent.ToString());
                if (string.IsNullOrEmpty(message))
                {

                    // Relies on the tree selection still being the item being moved.
                    GiftVouchersMstTreeViewItem selectedItem = (GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem;

                    //  Removing
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        // A non-empty old parent name means the item hangs under a parent tree
                        // item and has to be detached from it first.
                        GiftVouchersMstTreeViewItem parentItem = (GiftVouchersMstTreeViewItem)selectedItem.Parent;
                        parentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }

                    // The flat list is updated so that later rebuilds, moves and searches follow
                    // the new parent. The Id is assumed to be present.
                    _giftVouchersMstTreeViewItemList.Where(x => x.GiftVouchersData.BaseData.Id.Equals(mstId)).ToList()[0].GiftVouchersData.BaseData.ParentId
                         = newParentTreeItem.GiftVouchersData.BaseData.Id;

                    List<CommonMstData> dataList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList();
                    if (dataList.Count > 0)
                    {
                        // The session entry, when present, gets the same new ParentId.
                        LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(mstId)).ToList()[0].ParentId = newParentTreeItem.GiftVouchersData.BaseData.Id;
                    }



                    // Add
                    if (newParentTreeItem.GiftVouchersData.BaseData.Id != 0)
                    {
                        // The item is attached under the new parent's tree item; Id 0 means it
                        // goes to the top level instead.
                        newParentTreeItem.Items.Add(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Add(selectedItem);
                    }

                    // Reselects the moved item so that it stays visible in its new place.
                    selectedItem.IsSelected = true;
                }
            }

            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        // It will helps to Search the Master
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // The Search button runs the same search as pressing Enter in the box.
            SearchTheMaster();
        }

        // to Search The Master in entered Text
        private void txtSearch_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Enter in the search box runs the search.
                SearchTheMaster();
            }
        }

        // to Search The Master in entered Text
        public void SearchTheMaster()
        {
            // Matches by case-insensitive substring against the names of all rows, inactive ones
            // included. Repeating the same text steps through the matches. For example, with
            // matches [A, B, C], searches give A, B, C, then back to A; a new text starts again at
            // A.
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                // Inactive matches are not in the visible tree, so selecting one shows nothing on
                // screen.
                List<GiftVouchersMstTreeViewItem> fleetList = _giftVouchersMstTreeViewItemList.Where(x => x.GiftVouchersData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                if (fleetList.Count > 0)
                {
                    // The previous text is compared ignoring case, so changing only the letter
                    // case keeps cycling instead of restarting.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount = searchCount + 1;
                    }
                    else
                    {
                        searchCount = 0;
                    }

                    // Wraps around when the count reaches the number of matches, or when the match
                    // list got shorter since the last search.
                    if (searchCount >= fleetList.Count)
                    {
                        searchCount = 0;
                    }

                    SelectTheSearchItem(fleetList[searchCount]);
                    // The trimmed text is stored so that the next search can tell whether it is a
                    // repeat.
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    // When nothing matches, a message is shown and any current selection is
                    // cleared.
                    msh.MessageBox(MessageType.Information, "No matching names were found.");
                    if (masterTreeView.SelectedItem != null)
                    {
                        GiftVouchersMstTreeViewItem selectedItem = (GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem;
                        selectedItem.IsSelected = false;
                    }
                }
            }
            else
            {
                // An empty or whitespace-only search box shows a prompt and clears the selection.
                msh.MessageBox(MessageType.Information, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    GiftVouchersMstTreeViewItem selectedItem = (GiftVouchersMstTreeViewItem)masterTreeView.SelectedItem;
                    selectedItem.IsSelected = false;
                }
            }
        }

        // It will helps to Select the Search Item
        private void SelectTheSearchItem(GiftVouchersMstTreeViewItem searchItem)
        {
            // Selects the item, expands its ancestors, then puts focus back in the search box so
            // that Enter can step to the next match.
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem);
            searchItem.Focus();
            txtSearch.Focus();
        }

        // It will helps to Expand the Parented Item of the Given Search Item
        private void SelectedItemParent(GiftVouchersMstTreeViewItem item)
        {
            // Expands the parent, then recurses while the grandparent exists. For example, for an
            // item under C, under B, under root A: C is expanded, then B, then A, and the lookup
            // for A's parent (Id 0) ends the recursion.
            List<GiftVouchersMstTreeViewItem> parentList = _giftVouchersMstTreeViewItemList.Where(x => x.GiftVouchersData.BaseData.Id.Equals(item.GiftVouchersData.BaseData.ParentId)).ToList();

            if (parentList.Count > 0)
            {
                List<GiftVouchersMstTreeViewItem> parentItem = _giftVouchersMstTreeViewItemList.Where(x => x.GiftVouchersData.BaseData.Id.Equals(parentList[0].GiftVouchersData.BaseData.ParentId)).ToList();

                // A parent is expanded only when it has visible children.
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }

                if (parentItem.Count > 0)
                {
                    SelectedItemParent(parentList[0]);
                }
            }
        }


        private void txtValidation_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Blocks any typed input containing a non-digit, so Validation can hold only numbers.
            e.Handled = !AreAllValidNumericChars(e.Text);
        }

        /// <summary>
        /// Char.IsNumber accepts every Unicode number character, not only 0–9. An empty string
        /// returns true.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                if (!Char.IsNumber(c)) return false;
            }

            return true;
        }


        private void txtValidation_GotFocus(object sender, RoutedEventArgs e)
        {
            // The as-cast gives null when the focus source is not a TextBox, and the
            // null-conditional call then does nothing.
            var textbox = e.OriginalSource as TextBox;

            // Selects the whole text on focus so that typing replaces the old value.
            textbox?.SelectAll();
        }

        #endregion

    }
}
