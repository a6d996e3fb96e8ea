/*
 * Provides the screen for keeping discount-structure masters: a tree of groups and masters, and
 * for the selected master a header panel with two editable grids of dated product discount rows.
 * Every master of this type is fetched once into an in-memory list of tree items. That list then
 * drives the tree, the group combo and every later lookup. Saves, renames, moves and inactivations
 * go to the database as XML and, when the reply signals success, update that list and the tree in
 * place. The editMode flag decides whether SaveMaster inserts or updates, so the edit, create and
 * refresh paths each set or reset it.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using PrivoLia.MastersModel;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.ControlFactory.MstTreeViewItems;
using RalbeFen.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DiscStructureMstUC.xaml
    /// </summary>
    public partial class DiscStructureMstUC : UserControl, IMaster
    {
        /// <summary>
        /// Type id sent in every list request. The default constructor sets it to the
        /// discount-structure id; the configuration constructor leaves it at its default of 0.
        /// </summary>
        int masterTypeId;

        public int MasterTypeId
    {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        /// <summary>
        /// False makes SaveMaster insert a new master, and EditMasterProcess sets it true so the
        /// next save updates instead. Refresh, the create paths, a finished update and a finished
        /// group edit all put it back to false.
        /// </summary>
        bool editMode = false;

        DiscStructureMstViewModel _viewModel;

        /// <summary>
        /// Cache of every master of this type returned by the list call, inactive ones included.
        /// The tree nodes are these objects, so tree rebuilds, group lists and id lookups all read
        /// this list rather than the database.
        /// </summary>
        List<DiscStructureTreeViewItem> mstTreeViewItemList;

        ConfigurationHelper ch;

        MstConfigHelper mch;

        ListHelper lh;

        /// <summary>
        /// Set only by the default constructor. The product combos in the grids fill their lists on
        /// load only while it is true.
        /// </summary>
        bool constructorOpen = false;

        MSGHelper msh;

        DataConnHelper dch;

        /// <summary>
        /// Filled through a ref argument by the Body section of the screen configuration, then
        /// handed to the user-required body check on save.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;

        /// <summary>
        /// Master types offered in the disc-structure product combo: account heads, customers and
        /// products. Assigned at the end of the default constructor.
        /// </summary>
        List<int> typeIdList = new List<int>();

        /// <summary>
        /// Builds the working screen in order: helpers and view model, the master cache from the
        /// database, the group combo and tree from that cache, bindings for the header and both
        /// grids, new-master state, role-based screen configuration, and finally the load and grid
        /// event handlers.
        /// </summary>
        public DiscStructureMstUC()
        {
            InitializeComponent();

            ch = new ConfigurationHelper();

            constructorOpen = true;

            mch = new MstConfigHelper();

            lh = new ListHelper();

            msh = new MSGHelper();

            dch = new DataConnHelper();

            masterTypeId = (int)MstTypeId.DiscStructureMstId;

            _viewModel = new DiscStructureMstViewModel();

            mstTreeViewItemList = new List<DiscStructureTreeViewItem>();

            mstTreeViewItemList = GetMstTreeViewItemList();

            // Reads the cache loaded just above, so it must stay after GetMstTreeViewItemList, as
            // must the tree loader.
            _viewModel.GroupList = GetGroupList();

            comboGroup.ItemsSource = _viewModel.GroupList;

            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);

            // The header panel and both grids bind to the view model's own objects.
            // EditMasterProcess and the save paths later change these objects in place rather than
            // rebinding.
            wpMaster.DataContext = _viewModel._discStructureMstHeaderData;

            dgDiscStructure.ItemsSource = _viewModel._discStructureMstBodyDataSource;

            dgCombo.ItemsSource = _viewModel._comboMstBodyDataSource;

            // Runs after the DataContext is set, because it writes GroupId on the same header
            // object the panel is bound to.
            ApplyCreateNewMasterData();

            // Created before ApplyingScreenConfiguration, which fills it through a ref argument.
            userRequiredBodyDict = new Dictionary<string, string>();

            ApplyingScreenConfiguration(masterTypeId);

            this.Loaded += DiscStructureMstUC_Loaded;

            // Both grids get the same pair of handlers. Each row header shows a one-based row
            // number, and finishing an edit may append a new blank row.
            dgDiscStructure.LoadingRow += dgDiscStructure_LoadingRow;

            dgDiscStructure.RowEditEnding += dgDiscStructure_RowEditEnding;

            dgCombo.LoadingRow += dgCombo_LoadingRow;

            dgCombo.RowEditEnding += dgCombo_RowEditEnding;

            typeIdList = GetTypeIds();
        }

        private List<int> GetTypeIds()
        {
            List<int> typeIdList = new List<int>();
            typeIdList.Add((int)MstTypeId.AccountHeadMstId);
            typeIdList.Add((int)MstTypeId.CustomerMstId);
            typeIdList.Add((int)MstTypeId.ProductMstId);
            return typeIdList;
        }

        /// <summary>
        /// Lightweight instance used for configuration. Only the XAML controls are created, and Tag
        /// holds a three-entry list of header panels, body grids and tab items, in that order.
        /// Helpers, view model, cache and event handlers are not set up, so those fields stay null
        /// here.
        /// </summary>
        public DiscStructureMstUC(bool ForConfiguration)
        {
            InitializeComponent();

            List<object> controlsList = new List<object>();
            List<WrapPanel> headerWrapPanels = new List<WrapPanel>();
            headerWrapPanels.Add(wpMaster);

            List<DataGrid> bodyDataGrids = new List<DataGrid>();
            bodyDataGrids.Add(dgDiscStructure);
            bodyDataGrids.Add(dgCombo);

            List<TabItem> TabItems = TabsList();
            controlsList.Add(headerWrapPanels);
            controlsList.Add(bodyDataGrids);
            controlsList.Add(TabItems);
            this.Tag = controlsList;            
        }

        /// <summary>
        /// The disc-structure tab comes first and the combo tab second. The same list feeds both
        /// the configuration Tag and ApplyTabsConfiguration.
        /// </summary>
        private List<TabItem> TabsList()
        {
            List<TabItem> TabItems = new List<TabItem>();
            TabItems.Add(DiscStructureTabItem);
            TabItems.Add(ComboTabItem);
            return TabItems;
        }

        /// <summary>
        /// Row header is the index plus 1, so the first row shows "1". Headers are set as rows
        /// load, which is why deletions pass the grid to DataGridHelper afterwards.
        /// </summary>
        private void dgDiscStructure_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = ((e.Row.GetIndex()) + 1).ToString();
        }

        /// <summary>
        /// Appends one blank entry row only when every existing row passes CanAddNewRow, then moves
        /// focus to that row's first cell. Otherwise the edit ends with no new row.
        /// </summary>
        private void dgDiscStructure_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRow())
            {
                _viewModel._discStructureMstBodyDataSource.Add(new DiscStructureMstBodyData());

                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }

        /// <summary>
        /// Puts the cursor in the name box once the control has been shown.
        /// </summary>
        private void DiscStructureMstUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }

        private void dgCombo_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = ((e.Row.GetIndex()) + 1).ToString();
        }

        /// <summary>
        /// Same flow as the disc-structure grid but checked with CanAddComboNewRow. The focus call
        /// sits inside the if, so focus moves only when a row was actually added.
        /// </summary>
        private void dgCombo_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddComboNewRow())
            {
                _viewModel._comboMstBodyDataSource.Add(new ComboMstBodyData());

            DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
        }
        }

        /// <summary>
        /// Asks for the screen layout for this master type and the logged-in user's role; a null or
        /// childless reply leaves the default layout. Child elements named Header, Body and Tabs go
        /// to the matching MstConfigHelper call, and any other element name is ignored.
        /// </summary>
        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            XElement scrConfigElement = mch.GetScreenConfigurationData(masterTypeId,LoginUserSession._userRoleId);
            if (scrConfigElement != null)
            {
                if (scrConfigElement.HasElements)
        {
                    foreach (XElement item in scrConfigElement.Elements())
          {
                        if (item.Name.ToString() == "Header")
                        {
                            List<XElement> headerElementsList = item.Elements().ToList();
                            // Header rules are applied to the controls in wpMaster together with
                            // the bound header data.
                            mch.GetMasterConfiguration(headerElementsList, _viewModel._discStructureMstHeaderData, wpMaster);
                        }
                        else if (item.Name.ToString() == "Body")
                            {
                            // Body rules apply only to the disc-structure grid. The same call also
                            // collects that grid's user-required columns into
                            // userRequiredBodyDict.
                            mch.ApplyingMasterBodyConfiguration(dgDiscStructure, null, wpCustomRunBinding,item, ref userRequiredBodyDict);
                        }
                        else if(item.Name.ToString() == "Tabs")
                        {
                            mch.ApplyTabsConfiguration(item, TabsList(),propertiesTabControl);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Decides whether a new blank row may follow, and an empty grid returns false. With
        /// QtyBase 1 a row is a duplicate when another row shares its effective date, product id
        /// and quantity; otherwise date and product alone decide. Every row also needs a product id
        /// above 0 and a positive discount.
        /// </summary>
        private bool CanAddNewRow()
        {
            if (_viewModel._discStructureMstBodyDataSource.Count > 0)
            {
                if (_viewModel._discStructureMstHeaderData.QtyBase == 1)
                {
                    foreach (var item in _viewModel._discStructureMstBodyDataSource)
                    {
                        // Example with QtyBase 1: two rows on the same date with product 7 and
                        // quantities 10 and 20 each match only themselves (count 1) and pass. A
                        // third row with quantity 10 raises that count to 2 and returns false.
                        List<DiscStructureMstBodyData> discStructureMstBodyDataList = _viewModel._discStructureMstBodyDataSource.Where(x => x.EffectiveFrom.Date.Equals(item.EffectiveFrom.Date) && x.Product.Id.Equals(item.Product.Id) && x.Qty.Equals(item.Qty)).ToList();
                        if (discStructureMstBodyDataList != null && discStructureMstBodyDataList.Count > 1)
                        {
                            return false;
                        }

                        // With QtyBase 1, DiscRate 0 with DiscPerQty 2.50 passes. Both at 0 fails,
                        // and so does Qty 0.
                        if (item.Product == null || (item.Product.Id <= 0 || (item.DiscRate <= (decimal)0.00 && item.DiscPerQty <= (decimal)0.00)) || (item.Qty <= 0))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    foreach (var item in _viewModel._discStructureMstBodyDataSource)
                    {
                        // Without QtyBase the quantity is ignored, so the same product twice on
                        // the same date is a duplicate even with different quantities.
                        List<DiscStructureMstBodyData> discStructureMstBodyDataList = _viewModel._discStructureMstBodyDataSource.Where(x => x.EffectiveFrom.Date.Equals(item.EffectiveFrom.Date) && x.Product.Id.Equals(item.Product.Id)).ToList();
                        if (discStructureMstBodyDataList != null && discStructureMstBodyDataList.Count > 1)
                        {
                            return false;
                        }

                        // Here only DiscRate counts: a row with DiscRate 0 fails even when
                        // DiscPerQty is set.
                        if (item.Product == null || (item.Product.Id <= 0 || item.DiscRate <= (decimal)0.00))
                        {
                            return false;
                        }
                    }
                }
                // Every row is checked, the trailing one included, so one incomplete row anywhere
                // blocks adding another.
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Same rules as CanAddNewRow, applied to the combo grid. QtyBase is read from the shared
        /// header, so both grids switch between the quantity and non-quantity rules together.
        /// </summary>
        private bool CanAddComboNewRow()
        {
            if (_viewModel._comboMstBodyDataSource.Count > 0)
            {
                if (_viewModel._discStructureMstHeaderData.QtyBase == 1)
                {
                    foreach (var item in _viewModel._comboMstBodyDataSource)
                    {
                        List<ComboMstBodyData> discStructureMstBodyDataList = _viewModel._comboMstBodyDataSource.Where(x => x.EffectiveFrom.Date.Equals(item.EffectiveFrom.Date) && x.Product.Id.Equals(item.Product.Id) && x.Qty.Equals(item.Qty)).ToList();
                        if (discStructureMstBodyDataList != null && discStructureMstBodyDataList.Count > 1)
                        {
                            return false;
                        }

                        if (item.Product == null || (item.Product.Id <= 0 || (item.DiscRate <= (decimal)0.00 && item.DiscPerQty <= (decimal)0.00)) || (item.Qty <= 0))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    foreach (var item in _viewModel._comboMstBodyDataSource)
                    {
                        List<ComboMstBodyData> discStructureMstBodyDataList = _viewModel._comboMstBodyDataSource.Where(x => x.EffectiveFrom.Date.Equals(item.EffectiveFrom.Date) && x.Product.Id.Equals(item.Product.Id)).ToList();
                        if (discStructureMstBodyDataList != null && discStructureMstBodyDataList.Count > 1)
                        {
                            return false;
                        }

                        if (item.Product == null || (item.Product.Id <= 0 || item.DiscRate <= (decimal)0.00))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Puts the header into new-master state: the group is marked required, the create caption
        /// is shown and GroupId is set to 0. A save started from here is therefore validated and
        /// stored as an ordinary master, not a group.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._discStructureMstHeaderData.BaseData.GroupId = 0;
        }

        /// <summary>
        /// Sends the list transaction and turns each child element of the XML reply into a tree
        /// item. An empty reply gives an empty list. A parse error or malformed element is
        /// reported, and the items built before it are kept.
        /// </summary>
        private List<DiscStructureTreeViewItem> GetMstTreeViewItemList()
        {
            List<DiscStructureTreeViewItem> mstTreeViewItemList = new List<DiscStructureTreeViewItem>();

            try
            {
                // Request shape: a Mst root with one MstData element whose TypeId attribute
                // carries this screen's master type.
                XElement mstXEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));

                string result = dch.GetResultFromDataBase(SPName.FusilWebGetMstListSP.ToString(), mstXEle, TransType.MstList.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement xele = XElement.Parse(result);
                    foreach (XElement item in xele.Elements())
                    {
                        DiscStructureTreeViewItem mstTVItem = GetDiscStructureMstTreeViewItem(item, MasterTypeId);

                        mstTreeViewItemList.Add(mstTVItem);
                    }
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ErrorMessage, ex.Message);
            }
            return mstTreeViewItemList;
        }

        /// <summary>
        /// Maps one master element to a tree item. Name, MstId, ParentId, Code, Description,
        /// Inactive and GroupId are read unconditionally, so an absent one throws; RoleId is
        /// optional. Child elements supply QtyBase and the two body lists, and an absent child
        /// leaves the item's default.
        /// </summary>
        public DiscStructureTreeViewItem GetDiscStructureMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            DiscStructureTreeViewItem mstTVItem = new DiscStructureTreeViewItem();
            
            // The name is stored twice, as the displayed Header and in BaseData. The rename,
            // update and group paths keep both in step.
            mstTVItem.Header = mstXEle.Attribute("Name").Value;

            mstTVItem.DiscStructureMstHeaderData.BaseData.Name = mstXEle.Attribute("Name").Value;

            mstTVItem.DiscStructureMstHeaderData.BaseData.Id = System.Convert.ToInt64(mstXEle.Attribute("MstId").Value);

            mstTVItem.DiscStructureMstHeaderData.BaseData.TypeId = mstTypeId;

            mstTVItem.DiscStructureMstHeaderData.BaseData.ParentId = System.Convert.ToInt64(mstXEle.Attribute("ParentId").Value);

            mstTVItem.DiscStructureMstHeaderData.BaseData.Code = mstXEle.Attribute("Code").Value;

            mstTVItem.DiscStructureMstHeaderData.BaseData.Description = mstXEle.Attribute("Description").Value;

            mstTVItem.DiscStructureMstHeaderData.BaseData.Inactive = System.Convert.ToInt32(mstXEle.Attribute("Inactive").Value);

            mstTVItem.DiscStructureMstHeaderData.BaseData.GroupId = System.Convert.ToInt32(mstXEle.Attribute("GroupId").Value);

            if (mstXEle.Attribute("RoleId") != null)
                mstTVItem.DiscStructureMstHeaderData.BaseData.RoleId = System.Convert.ToInt32(mstXEle.Attribute("RoleId").Value);

            if (mstXEle.HasElements)
            {
                foreach (XElement item in mstXEle.Elements())
                {
                    if (item.Name.ToString() == "DiscStructureHeader")
                    {

                        // QtyBase is an int flag; 1 switches on the quantity-based rules and grid
                        // columns.
                        mstTVItem.DiscStructureMstHeaderData.QtyBase = System.Convert.ToInt32(item.Attribute("QtyBase").Value);
                    }
                    else if (item.Name.ToString() == "DiscStructureBody")
                    {
                        mstTVItem.DiscStructureMstBodyDataSource = GetDiscStructureMstBodyDataList(item);
                    }
                    else if (item.Name.ToString() == "ComboDiscStructureBody")
                    {
                        mstTVItem.ComboMstBodyDataSource = GetComboMstBodyDataList(item);
                    }
                }
            }

            return mstTVItem;
        }

        /// <summary>
        /// Builds one row per child element. Dates and decimals go through Convert, which uses the
        /// current culture. ItemId is resolved to a product object through
        /// ch.GetMstDataByDataBaseUsingMstId once per row. AddlDiscRate is optional; the other
        /// attributes must be present.
        /// </summary>
        public ObservableCollection<DiscStructureMstBodyData> GetDiscStructureMstBodyDataList(XElement xele)
        {
            ObservableCollection<DiscStructureMstBodyData> DiscStructureMstBodyDataList = new ObservableCollection<DiscStructureMstBodyData>();
            
            foreach (XElement item in xele.Elements())
            {
                DiscStructureMstBodyData discStructureMstBodyData = new DiscStructureMstBodyData();

                discStructureMstBodyData.EffectiveFrom = System.Convert.ToDateTime(item.Attribute("EffectiveFrom").Value);

                discStructureMstBodyData.Product = ch.GetMstDataByDataBaseUsingMstId(item.Attribute("ItemId").Value);

                discStructureMstBodyData.Qty = System.Convert.ToInt32(item.Attribute("Qty").Value);

                discStructureMstBodyData.DiscRate = System.Convert.ToDecimal(item.Attribute("DiscRate").Value);

                discStructureMstBodyData.DiscPerQty = System.Convert.ToDecimal(item.Attribute("DiscPerQty").Value);

                if(item.Attribute("AddlDiscRate") != null)
                    discStructureMstBodyData.AddlDiscRate = System.Convert.ToDecimal(item.Attribute("AddlDiscRate").Value);

                DiscStructureMstBodyDataList.Add(discStructureMstBodyData);
            }

            return DiscStructureMstBodyDataList;
        }

        /// <summary>
        /// Reads the combo rows from the attributes Date, ChitNameId, ChitNo, Raised and
        /// ProcessingFee into EffectiveFrom, Product, Qty, DiscRate and DiscPerQty respectively.
        /// These rows carry no additional discount rate.
        /// </summary>
        public ObservableCollection<ComboMstBodyData> GetComboMstBodyDataList(XElement xele)
        {
            ObservableCollection<ComboMstBodyData> ComboMstBodyDataList = new ObservableCollection<ComboMstBodyData>();

            foreach (XElement item in xele.Elements())
            {
                ComboMstBodyData comboMstBodyData = new ComboMstBodyData();

                comboMstBodyData.EffectiveFrom = System.Convert.ToDateTime(item.Attribute("Date").Value);

                comboMstBodyData.Product = ch.GetMstDataByDataBaseUsingMstId(item.Attribute("ChitNameId").Value);

                comboMstBodyData.Qty = System.Convert.ToInt32(item.Attribute("ChitNo").Value);

                comboMstBodyData.DiscRate = System.Convert.ToDecimal(item.Attribute("Raised").Value);

                comboMstBodyData.DiscPerQty = System.Convert.ToDecimal(item.Attribute("ProcessingFee").Value);

                ComboMstBodyDataList.Add(comboMstBodyData);
            }

            return ComboMstBodyDataList;
        }

        /// <summary>
        /// With an empty cache the tree is left as it is, not cleared.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView)
        {
            if (mstTreeViewItemList != null && mstTreeViewItemList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView);
            }
        }

        /// <summary>
        /// Rebuilds the tree from the cache. It clears the root, adds each active item whose
        /// ParentId is 0, then attaches that item's children recursively. An inactive root is
        /// skipped together with everything below it. Items with GroupId 0 are drawn normal and all
        /// others bold, which is how groups stand out.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView)
        {
            try
            {
                treeView.Items.Clear();

                List<DiscStructureTreeViewItem> headList = mstTreeViewItemList.Where(x => x.DiscStructureMstHeaderData.BaseData.ParentId.Equals(0)).ToList();

                foreach (var parentItem in headList)
                {
                    // Inactive 0 means active; InactivationProcess sets it to 1.
                    if (parentItem.DiscStructureMstHeaderData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);

                        List<DiscStructureTreeViewItem> childList = mstTreeViewItemList.Where(x => x.DiscStructureMstHeaderData.BaseData.ParentId.Equals(parentItem.DiscStructureMstHeaderData.BaseData.Id)).ToList();

                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList);
                        }

                        if (parentItem.DiscStructureMstHeaderData.BaseData.GroupId == 0)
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
                msh.MessageBox(MessageType.ErrorMessage, ex.Message); 
            }
        }

        /// <summary>
        /// Recursive step. It first clears the parent's existing children, so a repeated rebuild
        /// does not add nodes twice. It then adds each active child and descends into the items
        /// whose ParentId equals that child's Id.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(DiscStructureTreeViewItem parentItem, List<DiscStructureTreeViewItem> childList)
        {
            try
            {
                parentItem.Items.Clear();
                foreach (var item in childList)
                {
                    if (item.DiscStructureMstHeaderData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);

                        List<DiscStructureTreeViewItem> childNodesList = mstTreeViewItemList.Where(x => x.DiscStructureMstHeaderData.BaseData.ParentId.Equals(item.DiscStructureMstHeaderData.BaseData.Id)).ToList();

                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childNodesList);
                        }
                        if (item.DiscStructureMstHeaderData.BaseData.GroupId == 0)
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
                msh.MessageBox(MessageType.ErrorMessage, ex.Message); 
            }
        }

        /// <summary>
        /// The group combo lists only active groups (GroupId 1), built straight from the cache.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            List<MstType> groupsList = new List<MstType>();

            List<DiscStructureTreeViewItem> list = mstTreeViewItemList.Where(x => x.DiscStructureMstHeaderData.BaseData.GroupId == 1 && x.DiscStructureMstHeaderData.BaseData.Inactive == 0).ToList();

            foreach (DiscStructureTreeViewItem item in list)
            {
                // Each group becomes an id and name pair. masterTreeView_MouseLeftButtonUp later
                // matches these ids against an item's ParentId.
                MstType mstType = new MstType();
                mstType.Id = item.DiscStructureMstHeaderData.BaseData.Id;
                mstType.Name = item.DiscStructureMstHeaderData.BaseData.Name;
                groupsList.Add(mstType);
            }

            return groupsList;
        }

        /// <summary>
        /// Save the Master
        /// </summary>
        public int SaveMaster()
        {
            // Three checks run in order, and any failure stops the save: header fields and name
            // uniqueness, then body rows and cross-tab products, then user-required fields.
            // editMode then picks insert or update. The method returns 1 in every case; the
            // outcome is shown only through message boxes.
            if (EnteredDataIsValid())
            {
                if (BodyDataIsValid())
                {
                    if (UserRequiredMasterValidation())
                    {
                        if (!editMode)
                        {
                            SaveProcessForTheNewlyCreatedMst();

                        }
                        else
                        {
                            UpdateProcessForTheEditedMst();
                        }
                    }
                }
            }
            return 1;
        }

        /// <summary>
        /// A blank name warns and fails. An ordinary master (GroupId 0) also needs a selected
        /// parent group (GroupData.Id above 0) and an unused name, while a group (GroupId 1) needs
        /// only the unused name. Any other GroupId passes once the name is filled. A null Name or
        /// GroupData throws, ends in the catch and returns false.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            try
            {
                // Trim makes a name made only of spaces count as empty.
                if (!string.IsNullOrEmpty(_viewModel._discStructureMstHeaderData.BaseData.Name.Trim()))
                {
                    if (_viewModel._discStructureMstHeaderData.BaseData.GroupId == 0)
                    {
                        if (_viewModel._discStructureMstHeaderData.GroupData.Id > 0)
                        {
                            if (MasterExists())
                            {
                                txtName.Focus();
                                return false;
                            }
                            return true;
                        }
                        else
                            msh.MessageBox(MessageType.WarningMessage, "Select Group");
                        // Reached only when no group was picked, right after the warning.
                        comboGroup.Focus();
                        return false;
                    }
                    else if (_viewModel._discStructureMstHeaderData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())
                        {
                            txtName.Focus();
                            return false;
                        }
                    }
                    return true;
                }
                else
                    msh.MessageBox(MessageType.WarningMessage, "Name should not be Empty");
                // Runs after the empty-name warning; the method then falls through to return
                // false.
                txtName.Focus();
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ErrorMessage, ex.Message); 
            }
            return false;
        }

        private bool BodyDataIsValid()
        {
            try
            {
                // Passes when either grid's view-model validation passes. A product that appears
                // in both tabs is then rejected.
                if (_viewModel.DiscStructureBodyValidation() || _viewModel.ComboBodyValidation())
                {
                    if (MatchingProductValidation())
                    {
                        return true;
                    }
                    else
                        msh.MessageBox(MessageType.WarningMessage, "Product repeated in both tabs.");
                    return false;
                }
                else
                    msh.MessageBox(MessageType.WarningMessage, "Please Enter Valid Disc Structure.");
                return false;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ErrorMessage, ex.Message); 
            }
            return false;
        }

        /// <summary>
        /// The header check runs first and, on failure, returns false with no message from this
        /// method. The body check covers only the disc-structure grid, against the columns listed
        /// in userRequiredBodyDict.
        /// </summary>
        public bool UserRequiredMasterValidation()
        {
            if (mch.DoUserRequiredHeaderValidation(wpMaster))
            {
                if (mch.DoUserRequiredBodyValidationMst(_viewModel._discStructureMstBodyDataSource, userRequiredBodyDict))
                {
                    return true;
                }
                else
                    msh.MessageBox(MessageType.WarningMessage, "Please enter the required fields in Body.");
            }
            return false;
        }

        /// <summary>
        /// Enforced only when the combo discount option is on. Any disc-structure product with an
        /// id above 0 that also appears in the combo grid fails the check. For example, product 42
        /// in both tabs returns false, while rows with product id 0 are ignored.
        /// </summary>
        public bool MatchingProductValidation()
        {
            if (LoginUserOptions.EnableComboDiscStructureInSales)
            {
                foreach (var item in _viewModel._discStructureMstBodyDataSource)
                {
                    if (item.Product.Id > 0)
                    {
                        List<ComboMstBodyData> comboMstBodyDataList = _viewModel._comboMstBodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id)).ToList();

                        if (comboMstBodyDataList != null && comboMstBodyDataList.Count > 0)
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Asks MstHelper whether the name is taken for this type, passing edit mode and the
        /// current id. RenameProcess calls the same helper with true and the renamed item's id.
        /// </summary>
        private bool MasterExists()
        {
            return new MstHelper().DuplicateMasterExists(_viewModel._discStructureMstHeaderData.BaseData.Name, _viewModel._discStructureMstHeaderData.BaseData.TypeId, editMode, _viewModel._discStructureMstHeaderData.BaseData.Id);
        }

        /// <summary>
        /// Insert path. The parent is the chosen group, or 0 for the top level. A fresh id from
        /// ch.GetMasterId, the parent and the type are set on the header before
        /// GetXElementDataForSave builds the request.
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst()
        {
            long parentid = 0;
            if (_viewModel._discStructureMstHeaderData.GroupData.Id > 0)
            {
                parentid = _viewModel._discStructureMstHeaderData.GroupData.Id;
            }

            _viewModel._discStructureMstHeaderData.BaseData.Id = ch.GetMasterId();
            _viewModel._discStructureMstHeaderData.BaseData.ParentId = parentid;
            _viewModel._discStructureMstHeaderData.BaseData.TypeId = MasterTypeId;

            XElement mstXEle = _viewModel.GetXElementDataForSave();

            string result = dch.GetResultFromDataBase(SPName.FusilWebGetMstListSP.ToString(), mstXEle, TransType.Mst.ToString());

            long mstId;
            // TryParse splits the reply three ways. A value such as "57" is the stored id, "0"
            // leads to a search for an existing master with that name, and non-numeric text
            // matches neither branch, so nothing further happens.
            bool IsLong = long.TryParse(result, out mstId);

            if (IsLong == true && mstId > 0)
            {
                DiscStructureTreeViewItem mstTreeViewItem = new DiscStructureTreeViewItem();

                // The cache stores the id returned by the database, not the one taken from
                // GetMasterId before the call.
                mstTreeViewItem.DiscStructureMstHeaderData.BaseData.Id = mstId;

                mstTreeViewItem.DiscStructureMstHeaderData.BaseData.Name = _viewModel._discStructureMstHeaderData.BaseData.Name.Trim();

                mstTreeViewItem.Header = _viewModel._discStructureMstHeaderData.BaseData.Name.Trim();

                mstTreeViewItem.DiscStructureMstHeaderData.BaseData.TypeId = MasterTypeId;

                mstTreeViewItem.DiscStructureMstHeaderData.BaseData.ParentId = parentid;
                
                mstTreeViewItem.DiscStructureMstHeaderData.BaseData.Code = _viewModel._discStructureMstHeaderData.BaseData.Code.Trim();

                mstTreeViewItem.DiscStructureMstHeaderData.BaseData.Description = _viewModel._discStructureMstHeaderData.BaseData.Description.Trim();

                mstTreeViewItem.DiscStructureMstHeaderData.BaseData.GroupId = _viewModel._discStructureMstHeaderData.BaseData.GroupId;

                mstTreeViewItem.DiscStructureMstHeaderData.QtyBase = _viewModel._discStructureMstHeaderData.QtyBase;

                // The grid keeps a blank entry row at the end, so count < Count copies all rows
                // but the last. With 3 rows in the grid, only the first 2 reach the cache. The
                // cached item holds the same row objects as the grid.
                if (_viewModel._discStructureMstBodyDataSource.Count > 0)
                {
                    int count = 0;
                    foreach (var item in _viewModel._discStructureMstBodyDataSource)
                    {
                        count++;
                        if (count < _viewModel._discStructureMstBodyDataSource.Count)
                        {
                            mstTreeViewItem.DiscStructureMstBodyDataSource.Add(item);
                        }
                    }
                }

                if (_viewModel._comboMstBodyDataSource.Count > 0)
                {
                    int count = 0;
                    foreach (var item in _viewModel._comboMstBodyDataSource)
                    {
                        count++;
                        if (count < _viewModel._comboMstBodyDataSource.Count)
                        {
                            mstTreeViewItem.ComboMstBodyDataSource.Add(item);
                        }
                    }
                }

                mstTreeViewItemList.Add(mstTreeViewItem);

                // With a group chosen, the new node goes under that group's cached tree item,
                // which must be present in the cache. Without a group it is added at the top
                // level.
                if (_viewModel._discStructureMstHeaderData.GroupData.Id > 0)
                {
                    DiscStructureTreeViewItem parentItem = mstTreeViewItemList.Where(x => x.DiscStructureMstHeaderData.BaseData.Id.Equals(_viewModel._discStructureMstHeaderData.GroupData.Id)).ToList()[0];
                    parentItem.Items.Add(mstTreeViewItem);

                    // A saved item with GroupId 1 is a group, so it is also offered in the group
                    // combo. ItemsSource is set to null and back so the combo shows the changed
                    // list.
                    if (mstTreeViewItem.DiscStructureMstHeaderData.BaseData.GroupId == 1)
                    {
                        mstTreeViewItem.FontWeight = FontWeights.Bold;
                        MstType mstType = new MstType();
                        mstType.Id = mstId;
                        mstType.Name = mstTreeViewItem.DiscStructureMstHeaderData.BaseData.Name;
                        _viewModel.GroupList.Add(mstType);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                    {
                        mstTreeViewItem.FontWeight = FontWeights.Normal;
                    }
                }
                else
                {
                    mstTreeViewItem.FontWeight = FontWeights.Normal;

                    masterTreeView.Items.Add(mstTreeViewItem);
                }

                msh.MessageBox(MessageType.WarningMessage, "Master Created Successfully.");

                // Deselects the new node and resets the screen to a blank new master.
                mstTreeViewItem.IsSelected = false;

                ClearAllControls();
            }
            else if (IsLong == true && mstId == 0)
            {
                string Result = dch.GetResultFromDataBase(SPName.FusilMstMetaSP.ToString(), mstXEle, TransType.MstListSearch.ToString());

                if (!string.IsNullOrEmpty(Result))
                {
                    XElement mstXEle2 = XElement.Parse(Result);
                    foreach (XElement item in mstXEle2.Elements())
                    {
                        mstId = System.Convert.ToInt32(item.Attribute("MstId").Value);
                    }
                    if (mstId > 0)
                    {
                        msh.MessageBox(MessageType.Information, "Master Already Exists.");
                    }
                }
                else
                {
                    txtName.Focus();
                }
            }
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }

        /// <summary>
        /// Loads the selected tree item into the editor, after clearing the screen and setting
        /// editMode. For an ordinary master (GroupId 0) the header fields and QtyBase are copied.
        /// Each body row is copied into a new row object, so grid edits leave the cached rows alone
        /// until a save. A group opens the group dialog instead, and the quantity columns are then
        /// set from QtyBase.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();

                    // Set before the group branch: GroupCreationORUpdationProcess reads it to open
                    // the dialog in edit mode and clears it afterwards.
                    editMode = true;
                    DiscStructureTreeViewItem selectedItem = masterTreeView.SelectedItem as DiscStructureTreeViewItem;

                    if (selectedItem.DiscStructureMstHeaderData.BaseData.GroupId == 0)
                    {
                        comboGroup.IsEnabled = true;
                        lblGroupMandatory.Text = "*";
                        lblMessage.Text = "Edit Master";
                        // GroupData is not set here; masterTreeView_MouseLeftButtonUp fills it
                        // from the item's ParentId when the item is clicked.
                        _viewModel._discStructureMstHeaderData.BaseData.Id = selectedItem.DiscStructureMstHeaderData.BaseData.Id;
                        _viewModel._discStructureMstHeaderData.BaseData.TypeId = selectedItem.DiscStructureMstHeaderData.BaseData.TypeId;
                        _viewModel._discStructureMstHeaderData.BaseData.Inactive = selectedItem.DiscStructureMstHeaderData.BaseData.Inactive;
                        _viewModel._discStructureMstHeaderData.BaseData.Name = selectedItem.DiscStructureMstHeaderData.BaseData.Name;
                        _viewModel._discStructureMstHeaderData.BaseData.Code = selectedItem.DiscStructureMstHeaderData.BaseData.Code;
                        _viewModel._discStructureMstHeaderData.BaseData.Description = selectedItem.DiscStructureMstHeaderData.BaseData.Description;
                        _viewModel._discStructureMstHeaderData.BaseData.GroupId = selectedItem.DiscStructureMstHeaderData.BaseData.GroupId;
                        _viewModel._discStructureMstHeaderData.QtyBase = selectedItem.DiscStructureMstHeaderData.QtyBase;

                        _viewModel._discStructureMstBodyDataSource.Clear();
                        if (selectedItem.DiscStructureMstBodyDataSource.Count > 0)
                        {
                            foreach (var item in selectedItem.DiscStructureMstBodyDataSource)
                            {
                                DiscStructureMstBodyData discStructureMstBodyData = new DiscStructureMstBodyData();

                                discStructureMstBodyData.Product = item.Product;
                                discStructureMstBodyData.EffectiveFrom = item.EffectiveFrom;
                                discStructureMstBodyData.Qty = item.Qty;
                                discStructureMstBodyData.DiscRate = item.DiscRate;
                                discStructureMstBodyData.AddlDiscRate = item.AddlDiscRate;
                                discStructureMstBodyData.DiscPerQty = item.DiscPerQty;

                                _viewModel._discStructureMstBodyDataSource.Add(discStructureMstBodyData);
                            }
                            // A blank entry row is appended after the copies. Save later drops it
                            // by copying every row but the last.
                            _viewModel._discStructureMstBodyDataSource.Add(new DiscStructureMstBodyData());
                        }
                        else
                        {
                            _viewModel._discStructureMstBodyDataSource.Add(new DiscStructureMstBodyData());
                        }

                        _viewModel._comboMstBodyDataSource.Clear();
                        if (selectedItem.ComboMstBodyDataSource.Count > 0)
                        {
                            foreach (var item in selectedItem.ComboMstBodyDataSource)
                            {
                                ComboMstBodyData comboMstBodyData = new ComboMstBodyData();

                                comboMstBodyData.Product = item.Product;
                                comboMstBodyData.EffectiveFrom = item.EffectiveFrom;
                                comboMstBodyData.Qty = item.Qty;
                                comboMstBodyData.DiscRate = item.DiscRate;
                                comboMstBodyData.DiscPerQty = item.DiscPerQty;

                                _viewModel._comboMstBodyDataSource.Add(comboMstBodyData);
                            }
                            _viewModel._comboMstBodyDataSource.Add(new ComboMstBodyData());
                        }
                        else
                        {
                            _viewModel._comboMstBodyDataSource.Add(new ComboMstBodyData());
                        }
                    }
                    else
                    {
                        GroupCreationORUpdationProcess();
                    }
                    // Also runs for groups, with whatever QtyBase the header currently holds.
                    GetQtyColumnInBody();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ErrorMessage, ex.Message);
            }
        }

        /// <summary>
        /// Update path. The cached item is found by the edited id, and an absent id throws and is
        /// reported by the catch. An ordinary master takes its new parent from the group combo,
        /// while a group keeps its cached ParentId.
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                DiscStructureTreeViewItem mstTreeViewItem = mstTreeViewItemList.Where(x => x.DiscStructureMstHeaderData.BaseData.Id.Equals(_viewModel._discStructureMstHeaderData.BaseData.Id)).ToList()[0];

                if (mstTreeViewItem.DiscStructureMstHeaderData.BaseData.GroupId != 1)
                {
                    _viewModel._discStructureMstHeaderData.BaseData.ParentId = _viewModel._discStructureMstHeaderData.GroupData.Id;
                }
                else
                {
                    _viewModel._discStructureMstHeaderData.BaseData.ParentId = mstTreeViewItem.DiscStructureMstHeaderData.BaseData.ParentId;
                }

                XElement mstXEle = _viewModel.GetXElementDataForSave();

                // Same procedure as the list and insert calls, with the update transaction.
                string result = dch.GetResultFromDataBase(SPName.FusilWebGetMstListSP.ToString(), mstXEle, TransType.MstUpdate.ToString());

                // An empty reply means success. Any returned text leaves the cache and tree
                // unchanged and focuses the name box.
                if (string.IsNullOrEmpty(result))
                {
                    mstTreeViewItem.Header = _viewModel._discStructureMstHeaderData.BaseData.Name.Trim();
                    mstTreeViewItem.DiscStructureMstHeaderData.BaseData.Name = _viewModel._discStructureMstHeaderData.BaseData.Name.Trim();
                    mstTreeViewItem.DiscStructureMstHeaderData.BaseData.Code = _viewModel._discStructureMstHeaderData.BaseData.Code.Trim();
                    mstTreeViewItem.DiscStructureMstHeaderData.BaseData.Description = _viewModel._discStructureMstHeaderData.BaseData.Description.Trim();
                    mstTreeViewItem.DiscStructureMstHeaderData.BaseData.GroupId = _viewModel._discStructureMstHeaderData.BaseData.GroupId;
                    mstTreeViewItem.DiscStructureMstHeaderData.BaseData.RoleId = _viewModel._discStructureMstHeaderData.BaseData.RoleId;
                    mstTreeViewItem.DiscStructureMstHeaderData.QtyBase = _viewModel._discStructureMstHeaderData.QtyBase;

                    // Both body lists are replaced, again skipping the grid's trailing blank row.
                    mstTreeViewItem.DiscStructureMstBodyDataSource.Clear();
                    if (_viewModel._discStructureMstBodyDataSource.Count > 0)
                    {
                        int count = 0;
                        foreach (var itemdata in _viewModel._discStructureMstBodyDataSource)
                        {
                            count++;
                            if (count < _viewModel._discStructureMstBodyDataSource.Count)
                            {
                                mstTreeViewItem.DiscStructureMstBodyDataSource.Add(itemdata);
                            }
                        }
                    }

                    mstTreeViewItem.ComboMstBodyDataSource.Clear();
                    if (_viewModel._comboMstBodyDataSource.Count > 0)
                    {
                        int count = 0;
                        foreach (var itemdata in _viewModel._comboMstBodyDataSource)
                        {
                            count++;
                            if (count < _viewModel._comboMstBodyDataSource.Count)
                            {
                                mstTreeViewItem.ComboMstBodyDataSource.Add(itemdata);
                            }
                        }
                    }

                    // The cached ParentId still holds the old parent here, so this comparison
                    // detects a change of group; it must run before ParentId is written further
                    // down. The node is taken out of its old parent or the root, then added under
                    // the new parent, or at the root when no group is selected.
                    if (mstTreeViewItem.DiscStructureMstHeaderData.BaseData.ParentId != _viewModel._discStructureMstHeaderData.BaseData.ParentId)
                    {
                        List<DiscStructureTreeViewItem> oldParentItem = mstTreeViewItemList.Where(x => x.DiscStructureMstHeaderData.BaseData.Id.Equals(mstTreeViewItem.DiscStructureMstHeaderData.BaseData.ParentId)).ToList();

                        if (oldParentItem.Count > 0)
                        {
                            oldParentItem[0].Items.Remove(mstTreeViewItem);
                        }
                        else
                            masterTreeView.Items.Remove(mstTreeViewItem);

                        List<DiscStructureTreeViewItem> newParentItem = mstTreeViewItemList.Where(x => x.DiscStructureMstHeaderData.BaseData.Id.Equals(_viewModel._discStructureMstHeaderData.BaseData.ParentId)).ToList();
                        if (newParentItem.Count > 0)
                            newParentItem[0].Items.Add(mstTreeViewItem);
                        else if (_viewModel._discStructureMstHeaderData.GroupData.Id == 0)
                            masterTreeView.Items.Add(mstTreeViewItem);
                    }
                    // Only non-group items get the new parent written into the cache.
                    if (mstTreeViewItem.DiscStructureMstHeaderData.BaseData.GroupId == 1)
                    {
                    }
                    else
                        mstTreeViewItem.DiscStructureMstHeaderData.BaseData.ParentId = _viewModel._discStructureMstHeaderData.GroupData.Id;

                    msh.MessageBox(MessageType.WarningMessage, "Master Updated Successfully.");
                    // Leaving edit mode makes the next save an insert again.
                    editMode = false;
                    mstTreeViewItem.IsSelected = false;

                    ClearAllControls();
                }
                else
                {
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ErrorMessage, ex.Message);
            }
        }

        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        /// <summary>
        /// Fetches the inactive masters of this type and lists them in a dialog. If the user
        /// reactivates a selection, the items are sent with the move transaction. An empty reply
        /// marks each as Inactive 0 in the cache, and the tree and group combo are rebuilt from it.
        /// An empty inactive list only shows a message.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                // Resets the editor and leaves edit mode before the dialog opens.
                RefreshProcess();

                XElement MstXEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));

                string result = dch.GetResultFromDataBase(SPName.FusilMstMetaSP.ToString(), MstXEle, TransType.MstListInactive.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement mstXele = XElement.Parse(result);

                    ShowInactiveMastersWindow iwin = new ShowInactiveMastersWindow(mstXele, MasterTypeId);

                    // ShowDialog blocks until the dialog closes; its flags are read afterwards.
                    iwin.cwin.ShowDialog();

                    if (iwin.inactiveClicked == true)
                    {
                        List<BaseMstTreeViewItem> itemsList = iwin.BaseMstTreeViewItemList;

                        if (itemsList != null && itemsList.Count > 0)
                        {
                            XElement iXele = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(itemsList);

                            string iResult = dch.GetResultFromDataBase(SPName.FusilMstMetaSP.ToString(), iXele, TransType.MstMove.ToString());

                            if (string.IsNullOrEmpty(iResult))
                            {

                                foreach (var item in itemsList)
                                {
                                    // Each reactivated id must be present in the cache. An absent
                                    // one throws, the catch reports it, and later items keep their
                                    // inactive state.
                                    DiscStructureTreeViewItem selectedItem = mstTreeViewItemList.Where(x => x.DiscStructureMstHeaderData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0];
                                    selectedItem.DiscStructureMstHeaderData.BaseData.Inactive = 0;
                                }

                                // A full rebuild places reactivated items back under their
                                // parents, along with any active children that were hidden beneath
                                // them.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);

                                _viewModel.GroupList = GetGroupList();

                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        if (iwin.cwin.OKClicked)
                        {
                            // Recursion: each OK without reactivation shows a fresh copy of the
                            // list, reloaded from the database.
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.WarningMessage, "There is no Inactive Masters");
                }


            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ErrorMessage, ex.Message);
            }
        }

        /// <summary>
        /// Only a leaf node can be inactivated; a node with children is refused with a warning.
        /// After confirmation the editor is reset before the database call.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                DiscStructureTreeViewItem selectedItem = (DiscStructureTreeViewItem)masterTreeView.SelectedItem;

                // HasItems counts only nodes in the tree. Inactive children are never added as
                // nodes, so a master whose children are all inactive counts as a leaf.
                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(MessageType.WarningMessage, "Are you sure Inactive the Master?", "Yes", "No") == true)
                    {
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.WarningMessage, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(MessageType.WarningMessage, "Please Select the Master");
            }
        }

        /// <summary>
        /// Sends the id with the inactive transaction, and an empty reply counts as success. The
        /// cached item stays in the cache with Inactive 1, so later tree rebuilds skip it, and a
        /// group is also dropped from the group combo.
        /// </summary>
        private void InactivationProcess(DiscStructureTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem.DiscStructureMstHeaderData.BaseData.Id;

                XElement MstXEle = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", mstId)));

                string result = dch.GetResultFromDataBase(SPName.FusilMstMetaSP.ToString(), MstXEle, TransType.MstUpdateInactive.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    selectedItem.DiscStructureMstHeaderData.BaseData.Inactive = 1;

                    if (selectedItem.DiscStructureMstHeaderData.BaseData.GroupId == 1)
                    {
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.DiscStructureMstHeaderData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }

                    // A ParentId above 0 means the node hangs under a parent tree item, reached
                    // through Parent; otherwise it is removed from the root.
                    if (selectedItem.DiscStructureMstHeaderData.BaseData.ParentId > 0)
                    {
                        DiscStructureTreeViewItem parenItem = (DiscStructureTreeViewItem)selectedItem.Parent;
                        parenItem.Items.Remove(selectedItem);
                    }
                    else
                        masterTreeView.Items.Remove(selectedItem);

                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ErrorMessage, ex.Message);
            }
        }

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        /// <summary>
        /// Builds the list of groups the selected item may move to and shows the move dialog.
        /// Candidates are the top-level groups and their nested groups, minus the item itself and
        /// its current parent. A group that already has a parent also gets the top-level entry. On
        /// confirmation, the chosen parent's tree item is looked up in the cache and passed on.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();
                // Entry that represents the top level. It is added only for a group that currently
                // sits under a parent.
                BaseMstTreeViewItem newParentBaseItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                List<BaseMstTreeViewItem> existingParentItemList = new List<BaseMstTreeViewItem>();

                DiscStructureTreeViewItem moveMasterItem = (DiscStructureTreeViewItem)masterTreeView.SelectedItem;

                long mstId = moveMasterItem.DiscStructureMstHeaderData.BaseData.Id;

                string oldParentName = string.Empty;

                // Only root nodes are scanned here. A root that is not a group is skipped with
                // everything below it, and nested groups come from
                // AddingMstTreeItemToMstTreeItemList.
                foreach (DiscStructureTreeViewItem item in masterTreeView.Items)
                {
                    if (item.DiscStructureMstHeaderData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, existingParentItemList);
                        }

                        BaseMstTreeViewItem parentBaseItem = new BaseMstTreeViewItem(0, string.Empty);
                        parentBaseItem.BaseData = item.DiscStructureMstHeaderData.BaseData;
                        existingParentItemList.Add(parentBaseItem);
                    }
                }

                // A top-level item has no parent, so oldParentName stays empty.
                // MovingMasterToTheNewSelectedParent uses that empty name to take the node from
                // the root.
                if (moveMasterItem.DiscStructureMstHeaderData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.DiscStructureMstHeaderData.BaseData.GroupId == 1)
                    {
                        existingParentItemList.Add(newParentBaseItem);
                    }
                    oldParentName = ((DiscStructureTreeViewItem)moveMasterItem.Parent).DiscStructureMstHeaderData.BaseData.Name;
                    DiscStructureTreeViewItem parenItem = (DiscStructureTreeViewItem)moveMasterItem.Parent;

                    List<BaseMstTreeViewItem> parentItems = existingParentItemList.Where(x => x.BaseData.Id.Equals(parenItem.DiscStructureMstHeaderData.BaseData.Id)).ToList();

                    if (parentItems.Count > 0)
                    {
                        existingParentItemList.Remove(parentItems[0]);
                    }
                }

                // The item itself is removed, so a group is never offered as its own parent.
                List<BaseMstTreeViewItem> selectedItems = existingParentItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.DiscStructureMstHeaderData.BaseData.Id)).ToList();

                if (selectedItems.Count > 0)
                {
                    existingParentItemList.Remove(selectedItems[0]);
                }

                MoveMastersWindow mwin = new MoveMastersWindow(existingParentItemList);
                mwin.txtMasterName.Text = moveMasterItem.DiscStructureMstHeaderData.BaseData.Name;
                mwin.txtCurrentParent.Text = oldParentName;

                mwin.cwin.ShowDialog();

                // MoveMasterClicked is set by the dialog's move action. OKClicked without it
                // reopens the dialog recursively.
                if (mwin.MoveMasterClicked == true)
                {
                    BaseMstTreeViewItem newParentItem = mwin.NewParentBaseMstTreeItem;

                    List<DiscStructureTreeViewItem> mstItemList = mstTreeViewItemList.Where(x => x.DiscStructureMstHeaderData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();

                    // If no cached item has the chosen id, this empty item is passed as the new
                    // parent.
                    DiscStructureTreeViewItem newMstItem = new DiscStructureTreeViewItem();
                    newMstItem.Header = string.Empty;
                    if (mstItemList.Count > 0)
                    {
                        newMstItem = mstItemList[0];
                    }

                    if (newParentItem.BaseData.Name == newParentBaseItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(mstId, oldParentName, newMstItem);
                    }
                    else
                        MovingMasterToTheNewSelectedParent(mstId, oldParentName, newMstItem);
                }
                else
                {
                    if (mwin.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }

                // Deselects the item whatever the dialog result, including after the move helper
                // has reselected it.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.WarningMessage, "Please Select the Master");
            }
        }

        /// <summary>
        /// Recursively adds the group children of item, each after its own nested groups, and
        /// ignores non-group children. A group whose ParentId is the selected item's id is skipped
        /// together with its whole subtree, so groups nested below the item being moved are never
        /// offered as targets.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(DiscStructureTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // Reads the tree's current selection on every call, so the item being moved must stay
            // selected during the scan.
            DiscStructureTreeViewItem selectedItem = (DiscStructureTreeViewItem)masterTreeView.SelectedItem;

            if (item.HasItems)
            {
                foreach (DiscStructureTreeViewItem item1 in item.Items)
                {
                    if (item1.DiscStructureMstHeaderData.BaseData.GroupId == 1)
                    {
                        if (item1.DiscStructureMstHeaderData.BaseData.ParentId != selectedItem.DiscStructureMstHeaderData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(item1, mstTreeItemList);

                            BaseMstTreeViewItem childBaseItem = new BaseMstTreeViewItem(0, string.Empty);

                            childBaseItem.BaseData = item1.DiscStructureMstHeaderData.BaseData;

                            mstTreeItemList.Add(childBaseItem);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Sends the item id and the new ParentId with the move transaction, and an empty reply
        /// counts as success. The node is detached from its old parent, or from the root when
        /// oldParentName is empty. Its cached ParentId is then set, and it is attached under the
        /// new parent, or at the root when that parent's Id is 0.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, DiscStructureTreeViewItem newParentTreeItem)
        {
            try
            {
                XElement mstXEle = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", mstId), new XAttribute("ParentId", newParentTreeItem.DiscStructureMstHeaderData.BaseData.Id)));

                string result = dch.GetResultFromDataBase(SPName.FusilMstMetaSP.ToString(), mstXEle, TransType.MstUpdateMove.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    DiscStructureTreeViewItem selectedItem = (DiscStructureTreeViewItem)masterTreeView.SelectedItem;

                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        DiscStructureTreeViewItem oldParent = (DiscStructureTreeViewItem)selectedItem.Parent;
                        oldParent.Items.Remove(selectedItem);
                    }
                    else
                        masterTreeView.Items.Remove(selectedItem);

                    if (newParentTreeItem.DiscStructureMstHeaderData.BaseData.Id != 0)
                    {
                        // The cached item must be present; updating its ParentId makes later
                        // rebuilds place it under the new parent.
                        mstTreeViewItemList.Where(x => x.DiscStructureMstHeaderData.BaseData.Id.Equals(mstId)).ToList()[0].DiscStructureMstHeaderData.BaseData.ParentId = newParentTreeItem.DiscStructureMstHeaderData.BaseData.Id;

                        newParentTreeItem.Items.Add(selectedItem);
                    }
                    else
                    {
                        mstTreeViewItemList.Where(x => x.DiscStructureMstHeaderData.BaseData.Id.Equals(mstId)).ToList()[0].DiscStructureMstHeaderData.BaseData.ParentId = newParentTreeItem.DiscStructureMstHeaderData.BaseData.Id;

                        masterTreeView.Items.Add(selectedItem);
                    }

                    // The moved node is selected again after it is reattached.
                    selectedItem.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ErrorMessage, ex.Message); 
            }
        }

        /// <summary>
        /// Resets the editor to a new master and leaves edit mode; the tree is not touched.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAllControls();
            editMode = false;
        }

        /// <summary>
        /// Rebuilds the tree from the cache only. Nothing is reloaded from the database, so only
        /// changes already applied to the cache appear.
        /// </summary>
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Clear All Controls in the MasterName(String) and Focus
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            txtName.Focus();
            comboGroup.IsEnabled = true;
            // The quantity columns start hidden; GetQtyColumnInBody shows them again when QtyBase
            // is 1.
            dgtcQty.Visibility = Visibility.Collapsed;
            dgtcDiscPerQty.Visibility = Visibility.Collapsed;
            dgtcComboQty.Visibility = Visibility.Collapsed;
            dgtcComboDiscPerQty.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Clear All Controls in the MasterName(String) and Focus and ApplyCreateNewMasterData
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            // Clearing GroupData before ApplyCreateNewMasterData means a new master starts with no
            // group selected.
            _viewModel._discStructureMstHeaderData.GroupData = null;
            ApplyCreateNewMasterData();
        }

        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 on the tree opens the same rename flow as the context menu.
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
        /// Renames the selected node after resetting the editor. The new name is checked for
        /// duplicates within the type and sent with the rename transaction. On an empty reply it is
        /// written to the Header, the cached name and, for a group, the combo entry. Closing with
        /// OK but without renaming reopens the dialog, and the node is deselected at the end.
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    RefreshProcess();
                    DiscStructureTreeViewItem renamebleItem = (DiscStructureTreeViewItem)masterTreeView.SelectedItem;

                    RenameMastersWindow rwin = new RenameMastersWindow();

                    long mstId = renamebleItem.DiscStructureMstHeaderData.BaseData.Id;

                    // The current name comes from the node's Header and is shown trimmed.
                    string currentName = ((DiscStructureTreeViewItem)masterTreeView.SelectedItem).Header.ToString();

                    rwin.txtCurrentName.Text = currentName.Trim();

                    rwin.cwin.ShowDialog();

                    if (rwin.renameClicked == true)
                    {
                        if (!new MstHelper().DuplicateMasterExists(rwin.NewName, renamebleItem.DiscStructureMstHeaderData.BaseData.TypeId, true, renamebleItem.DiscStructureMstHeaderData.BaseData.Id))
                        {
                            string result = RenameDataProcess(mstId, rwin.NewName);

                            if (string.IsNullOrEmpty(result))
                            {
                                renamebleItem.Header = rwin.NewName;

                                renamebleItem.DiscStructureMstHeaderData.BaseData.Name = rwin.NewName;

                                if (renamebleItem.DiscStructureMstHeaderData.BaseData.GroupId == 1)
                                {
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.DiscStructureMstHeaderData.BaseData.Id)).ToList()[0].Name = rwin.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }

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
                    msh.MessageBox(MessageType.WarningMessage, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ErrorMessage, ex.Message);
            }

        }

        /// <summary>
        /// Builds a MstData element with MstId and Name and returns the raw reply. After an
        /// exception it reports the error and returns an empty string.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {

            try
            {
                XElement MstXEle = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", mstId), new XAttribute("Name", newName)));

                return dch.GetResultFromDataBase(SPName.FusilMstMetaSP.ToString(), MstXEle, TransType.MstUpdateName.ToString());
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ErrorMessage, ex.Message);
            }
            return string.Empty;
        }

        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        /// <summary>
        /// Starts a new group with the selected node's name placed in the group combo. The group
        /// dialog then opens in create mode because editMode was just cleared.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;

            if (masterTreeView.SelectedItem != null)
            {
                DiscStructureTreeViewItem selectedItem = (DiscStructureTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.DiscStructureMstHeaderData.BaseData.Name;
            }

            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Resets the editor and deselects the tree node first, so the group dialog opens with no
        /// preselected parent group.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                DiscStructureTreeViewItem selectedItem = (DiscStructureTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }

        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        /// <summary>
        /// Without a selection it shows a plain MessageBox, not the MSGHelper dialog used
        /// elsewhere.
        /// </summary>
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                EditMasterProcess();
            }
            else
                MessageBox.Show("Please Select the Master", "msg", MessageBoxButton.OK);

        }

        /// <summary>
        /// Resets the editor to create mode and puts the selected node's name into the group combo
        /// as a starting group.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();

            if (masterTreeView.SelectedItem != null)
            {
                DiscStructureTreeViewItem selectedItem = (DiscStructureTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.DiscStructureMstHeaderData.BaseData.Name;
            }
        }

        /// <summary>
        /// Same steps as CreateNewMaster.
        /// </summary>
        public void CreateMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();

            if (masterTreeView.SelectedItem != null)
            {
                DiscStructureTreeViewItem selectedItem = (DiscStructureTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem.DiscStructureMstHeaderData.BaseData.Name;
            }
        }

        /// <summary>
        /// Runs the master configuration for this type and then returns false.
        /// </summary>
        public bool SaveConfiguration()
        {
            MasterConfigurationHelper mscHelper = new MasterConfigurationHelper();
            mscHelper.ConfigurationInMaster(masterTypeId);

            return false;
        }

        /// <summary>
        /// Clicking a node clears the group combo. For an ordinary master it then sets GroupData to
        /// the group whose id equals the node's ParentId; a group's own parent is not put into the
        /// combo. This is what supplies GroupData when the node is then edited and saved.
        /// </summary>
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                DiscStructureTreeViewItem selectedItem = (DiscStructureTreeViewItem)masterTreeView.SelectedItem;

                comboGroup.SelectedIndex = -1;

                if (selectedItem.DiscStructureMstHeaderData.BaseData.GroupId == 1)
                {
                    List<MstType> groupItem = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.DiscStructureMstHeaderData.BaseData.ParentId)).ToList();

                    if (groupItem.Count > 0)
                    {
                    }

                }
                else
                {
                    long parentId = selectedItem.DiscStructureMstHeaderData.BaseData.ParentId;
                    List<MstType> groupItem = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();

                    if (groupItem.Count > 0)
                    {
                        _viewModel._discStructureMstHeaderData.GroupData = groupItem[0];
                    }

                }
            }
        }

        /// <summary>
        /// Right-click shows the context menu with entries set for a group (GroupId 1) or for a
        /// master. With nothing selected, the menu's items are collapsed.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                DiscStructureTreeViewItem selectedItem = (DiscStructureTreeViewItem)masterTreeView.SelectedItem;

                if (selectedItem.DiscStructureMstHeaderData.BaseData.GroupId == 1)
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
        /// Delete Discount Structure Data 
        /// </summary>
        /// 
        private void DeleteDiscStructure_Click(object sender, RoutedEventArgs e)
        {
            DeleteDiscStructureComponentsDataGridRowData();
        }

        /// <summary>
        /// Deletes the row of the current cell after confirmation. Deleting the last row, the blank
        /// entry row, replaces it with a new blank one, so the grid always ends with an entry row.
        /// Any other row is removed, and the grid and new count go to DataGridHelper for the row
        /// headers. Selection switches to full rows during the operation and back to
        /// cell-or-row-header afterwards.
        /// </summary>
        private void DeleteDiscStructureComponentsDataGridRowData()
        {
            var k = dgDiscStructure.CurrentCell;
            dgDiscStructure.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel._discStructureMstBodyDataSource.Count > 0)
            {
                DiscStructureMstBodyData discStructureMstBodyData = dgDiscStructure.CurrentCell.Item as DiscStructureMstBodyData;
                if (msh.MessageBox(MessageType.WarningMessage, "Are you sure, want to delete the Row?", "Yes", "No") == true)
                {
                    // Reference comparison: true only when the current cell belongs to the last
                    // row object.
                    DiscStructureMstBodyData DSMstBodyData = _viewModel._discStructureMstBodyDataSource[_viewModel._discStructureMstBodyDataSource.Count - 1];

                    if (discStructureMstBodyData == DSMstBodyData)
                    {
                        _viewModel._discStructureMstBodyDataSource.Remove(discStructureMstBodyData);
                        _viewModel._discStructureMstBodyDataSource.Add(new DiscStructureMstBodyData());
                    }
                    else
                    {
                        _viewModel._discStructureMstBodyDataSource.Remove(discStructureMstBodyData);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgDiscStructure, _viewModel._discStructureMstBodyDataSource.Count);
                    }
                    msh.MessageBox(MessageType.WarningMessage, "Row Deleted Successfully");
                }
            }
            else
            {

            }
            dgDiscStructure.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgDiscStructure.Focus();
        }

        /// <summary>
        /// Opens CommonGroupMasterUC to create or edit a group. In edit mode the selected node's
        /// BaseData goes to the dialog; after a save, its name, code, description, type, role and
        /// GroupId are copied back and the combo entry is renamed. In create mode a saved group
        /// becomes a bold cached node under its parent group, or at the root, plus a new combo
        /// entry.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (editMode)
            {
                DiscStructureTreeViewItem item = masterTreeView.SelectedItem as DiscStructureTreeViewItem;
                if (item != null)
                {
                    // In edit mode an empty MstType is passed as the group argument; the node's
                    // own BaseData is what the dialog edits.
                    CommonGroupMasterUC comwin = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), item.DiscStructureMstHeaderData.BaseData);

                    if (comwin.win.OKClicked)
                    {
                        if (comwin.isSaveOrUpdate)
                        {
                            item.Header = comwin._commonMstData.Name.Trim();
                            item.DiscStructureMstHeaderData.BaseData.Name = comwin._commonMstData.Name.Trim();
                            item.DiscStructureMstHeaderData.BaseData.Code = comwin._commonMstData.Code.Trim();
                            item.DiscStructureMstHeaderData.BaseData.Description = comwin._commonMstData.Description.Trim();
                            item.DiscStructureMstHeaderData.BaseData.TypeId = comwin._commonMstData.TypeId;
                            item.DiscStructureMstHeaderData.BaseData.RoleId = comwin._commonMstData.RoleId;
                            if (item.DiscStructureMstHeaderData.BaseData.GroupId == 1)
                            {

                            }
                            else
                                item.DiscStructureMstHeaderData.BaseData.Group = comwin._commonMstData.Group;
                            item.DiscStructureMstHeaderData.BaseData.GroupId = comwin._commonMstData.GroupId;

                            // The edited group must be in GroupList; otherwise ToList()[0] throws
                            // before the combo is refreshed.
                            _viewModel.GroupList.Where(x => x.Id.Equals(item.DiscStructureMstHeaderData.BaseData.Id)).ToList()[0].Name = item.DiscStructureMstHeaderData.BaseData.Name;
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }

                }
                // Cleared even when the dialog is cancelled or no node is selected.
                editMode = false;
            }
            else
            {
                CommonMstData _commonMstData = new CommonMstData();
                if (masterTreeView.SelectedItem != null)
                {
                    DiscStructureTreeViewItem selectedItem = (DiscStructureTreeViewItem)masterTreeView.SelectedItem;
                    // The selected node's id is looked up in the group list to preselect the
                    // parent group in the dialog.
                    _commonMstData.Group = (MstType)new ListHelper().GetMstTypeDataByGivenList(selectedItem.DiscStructureMstHeaderData.BaseData.Id, _viewModel.GroupList);
                }

                CommonGroupMasterUC comwin = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, _commonMstData.Group, new CommonMstData());

                if (comwin.win.OKClicked)
                {
                    if (comwin.isSaveOrUpdate)
                    {
                        DiscStructureTreeViewItem mstBasedTreeViewItem = new DiscStructureTreeViewItem();

                        mstBasedTreeViewItem.DiscStructureMstHeaderData.BaseData.Id = comwin._commonMstData.Id;
                        mstBasedTreeViewItem.DiscStructureMstHeaderData.BaseData.Name = comwin._commonMstData.Name.Trim();
                        mstBasedTreeViewItem.Header = comwin._commonMstData.Name.Trim();
                        mstBasedTreeViewItem.DiscStructureMstHeaderData.BaseData.ParentId = comwin._commonMstData.ParentId;
                        mstBasedTreeViewItem.DiscStructureMstHeaderData.BaseData.Code = comwin._commonMstData.Code.Trim();
                        mstBasedTreeViewItem.DiscStructureMstHeaderData.BaseData.Description = comwin._commonMstData.Description.Trim();
                        mstBasedTreeViewItem.DiscStructureMstHeaderData.BaseData.GroupId = comwin._commonMstData.GroupId;
                        mstBasedTreeViewItem.DiscStructureMstHeaderData.BaseData.TypeId = comwin._commonMstData.TypeId;
                        mstBasedTreeViewItem.DiscStructureMstHeaderData.BaseData.RoleId = comwin._commonMstData.RoleId;

                        // The new group enters the cache first, so later lookups and tree rebuilds
                        // include it.
                        mstTreeViewItemList.Add(mstBasedTreeViewItem);

                        mstBasedTreeViewItem.FontWeight = FontWeights.Bold;

                        // A Group.Id above 0 means the dialog returned a parent group. The new
                        // node goes under that group's tree item only if the group is in the
                        // cache.
                        if (comwin._commonMstData.Group.Id > 0)
                        {
                            List<DiscStructureTreeViewItem> groupList = mstTreeViewItemList.Where(x => x.DiscStructureMstHeaderData.BaseData.Id.Equals(comwin._commonMstData.Group.Id)).ToList();

                            if (groupList != null && groupList.Count > 0)
                            {
                                DiscStructureTreeViewItem oldParent = groupList[0];
                                oldParent.Items.Add(mstBasedTreeViewItem);
                            }
                        }
                        else
                            masterTreeView.Items.Add(mstBasedTreeViewItem);

                        MstType mstType = new MstType();
                        mstType.Id = comwin._commonMstData.Id;
                        mstType.Name = comwin._commonMstData.Name;
                        _viewModel.GroupList.Add(mstType);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }

        /// <summary>
        /// Prepares a combo-tab product box when it loads, only on a fully built screen and while
        /// ProductComboBox.accoountWindowOpened is false. A row with product id 0 gets the first 50
        /// product masters from the database, and a row with a product passes an empty list. The
        /// box, the row's product, the view model's item list and this list then go to
        /// ch.GetMastersListInMasterLoadedEventForAllTypes.
        /// </summary>
        private void comboItems_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;

            if (combo != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();

                    ComboMstBodyData rdata = combo.DataContext as ComboMstBodyData;

                    List<CommonMstData> itemsList = new List<CommonMstData>();

                    if (rdata != null)
                    {
                        // Product.Id 0 marks a row with no chosen product.
                        if(rdata.Product.Id == 0)
                        {
                            itemsList = lh.GetTop50MastersFromDataBase(MstTypeId.ProductMstId, MasterType.ItemMaster);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, rdata.Product, _viewModel.ComboItemList, itemsList);
                    }
                }
            }
        }

        private void comboItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing in the combo-tab box is handled by the ch helper, searching product masters
            // with the combo item list.
            ch.comboCommonMstPreviewTextInput(MstTypeId.ProductMstId, sender as ComboBox, e, _viewModel.ComboItemList, MasterType.ItemMaster);
        }

        private void cbQtyBase_Click(object sender, RoutedEventArgs e)
        {
            GetQtyColumnInBody();
        }
        /// <summary>
        /// Shows the quantity and per-quantity columns of both grids when QtyBase is 1 and
        /// collapses them otherwise. The QtyBase check box and EditMasterProcess both call it.
        /// </summary>
        public void GetQtyColumnInBody()
        {
            if (_viewModel._discStructureMstHeaderData.QtyBase == 1)
            {
                dgtcQty.Visibility = Visibility.Visible;
                dgtcDiscPerQty.Visibility = Visibility.Visible;
                dgtcComboQty.Visibility = Visibility.Visible;
                dgtcComboDiscPerQty.Visibility = Visibility.Visible;
            }
            else
            {
                dgtcQty.Visibility = Visibility.Collapsed;
                dgtcDiscPerQty.Visibility = Visibility.Collapsed;
                dgtcComboQty.Visibility = Visibility.Collapsed;
                dgtcComboDiscPerQty.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Switches the grid to full-row selection and selects the row of the current cell.
        /// </summary>
        private void dgclDiscStructure_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgDiscStructure.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgDiscStructure.SelectedItem = dgDiscStructure.CurrentCell.Item as DiscStructureMstBodyData;
        }

        /// <summary>
        /// Scrolls the outer ScrollViewer by the wheel delta. Wheel up gives a positive delta, so
        /// an offset of 300 with a delta of 120 becomes 180 and the view moves up.
        /// </summary>
        private void dgDiscStructure_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            svdgDiscStructure.ScrollToVerticalOffset(svdgDiscStructure.VerticalOffset - e.Delta);
            svdgDiscStructure.Focus();
        }

        private void comboItems_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling in the combo-tab box goes to the same ch helper, with product masters
            // and the combo item list.
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ProductMstId, sender as ComboBox, e, _viewModel.ComboItemList, MasterType.ItemMaster);
        }

        private void dgCombo_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Same scrolling rule for the combo grid's ScrollViewer.
            svdgCombo.ScrollToVerticalOffset(svdgCombo.VerticalOffset - e.Delta);
            svdgCombo.Focus();
        }

        private void dgclCombo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Same full-row selection for the combo grid.
            dgCombo.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgCombo.SelectedItem = dgCombo.CurrentCell.Item as ComboMstBodyData;
        }

        private void DeleteCombo_Click(object sender, RoutedEventArgs e)
        {
            DeleteComboComponentsDataGridRowData();
        }

        /// <summary>
        /// Same delete rules as the disc-structure grid, applied to the combo rows; deleting the
        /// last row leaves a new blank one in its place.
        /// </summary>
        private void DeleteComboComponentsDataGridRowData()
        {
            var k = dgCombo.CurrentCell;
            dgCombo.SelectionUnit = DataGridSelectionUnit.FullRow;

            if (_viewModel._comboMstBodyDataSource.Count > 0)
            {
                ComboMstBodyData discStructureMstBodyData = dgCombo.CurrentCell.Item as ComboMstBodyData;
                if (msh.MessageBox(MessageType.WarningMessage, "Are you sure, want to delete the Row?", "Yes", "No") == true)
                {
                    ComboMstBodyData DSMstBodyData = _viewModel._comboMstBodyDataSource[_viewModel._comboMstBodyDataSource.Count - 1];

                    if (discStructureMstBodyData == DSMstBodyData)
                    {
                        _viewModel._comboMstBodyDataSource.Remove(discStructureMstBodyData);
                        _viewModel._comboMstBodyDataSource.Add(new ComboMstBodyData());
                    }
                    else
                    {
                        _viewModel._comboMstBodyDataSource.Remove(discStructureMstBodyData);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgCombo, _viewModel._comboMstBodyDataSource.Count);
                    }
                    msh.MessageBox(MessageType.WarningMessage, "Row Deleted Successfully");
                }
            }
            else
            {

            }
            dgCombo.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgCombo.Focus();
        }

        /// <summary>
        /// Loads like comboItems_Loaded but for the disc-structure tab. A new row is offered the
        /// first 50 masters across typeIdList (account heads, customers, products), and the
        /// disc-structure item list is used. A KeyUp handler is attached each time the box loads.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;

            if (combo != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();

                    DiscStructureMstBodyData rdata = combo.DataContext as DiscStructureMstBodyData;

                    if (rdata != null)
                    {
                        List<CommonMstData> itemsList = new List<CommonMstData>();
                        if(rdata.Product.Id == 0)
                        {
                            itemsList = lh.GetTop50MastersFromDataBase(typeIdList, MasterType.ConfigMaster);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, rdata.Product, _viewModel.DiscStructureItemList, itemsList);
                    }
                }
                combo.KeyUp += comboProduct_KeyUp;
            }
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing in these boxes searches across every type in typeIdList as configuration
            // masters.
            ch.comboCommonMstPreviewTextInput(typeIdList, sender as ComboBox, e, _viewModel.DiscStructureItemList, MasterType.ConfigMaster);
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
            }
            int tbnum = (sender as ComboBox).TabIndex;
        }

        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling here also uses typeIdList and the disc-structure item list.
            ch.ComboMastersPreviewKeyDownForAuto(typeIdList, sender as ComboBox, e, _viewModel.DiscStructureItemList, MasterType.ConfigMaster);
        }
    }
}
