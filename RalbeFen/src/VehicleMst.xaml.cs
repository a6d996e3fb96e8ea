/*
 * Builds the WPF control for vehicle master records: the constructor creates its helper objects,
 * loads lookup lists into the view model, and binds the panels and combo boxes to the view model's
 * data. GetMstTreeViewItemListNew asks the database for this master type's records as XML, and
 * GetLandevelMastersTreeViewItem turns each element into a tree item. Root items are then put into
 * the tree view. _vehicleMstTreeViewItemList holds every fetched item, and _treeList records which
 * items the tree already shows. The fetch must run before the tree is loaded, because loading does
 * nothing while the list is empty.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using GarlaRex.ControlFactory.MstTreeViewItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleMst.xaml
    /// </summary>
    public partial class VehicleMst : UserControl, IMaster
    {
        /// <summary>
        /// Set to the vehicle master type id in the constructor and passed to
        /// ApplyingScreenConfiguration.
        /// </summary>
        int masterTypeId;

        public VehicleViewModel _viewModel;

        /// <summary>
        /// Flat list of every record returned by the database; the tree takes its root items from
        /// it.
        /// </summary>
        private List<VehicleMstTreeViewItem> _vehicleMstTreeViewItemList;

        private ConfigurationHelper ch;
        private MstConfigHelper mch;

        private DataConnHelper dch;
        private ListHelper lh;

        private MSGHelper msh;

        /// <summary>
        /// Items already added to the tree view, used to skip a second item with the same
        /// BaseData.Id; it is cleared at the start of each load.
        /// </summary>
        private List<VehicleMstTreeViewItem> _treeList;

        List<VehicleMstTreeViewItem> searchTreeViewList;

        public VehicleMst()
        {
            editMode = false;

            searchText = string.Empty;
            searchCount = 0;
            fromSearchBtn = false;

            objList = new List<object>();

            // Must run before any named XAML element such as tabGrid or inactiveMenuItem is used,
            // since those are null until then.
            InitializeComponent();

            tabGrid.Visibility = Visibility.Collapsed;

            masterTypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Vehicale);

            _viewModel = new VehicleViewModel();

            ch = new ConfigurationHelper();
            ch.ValidationForInactiveMaster(inactiveMenuItem);

            mch = new MstConfigHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            ih = new ImportHelper();

            msh = new MSGHelper();

            _treeList = new List<VehicleMstTreeViewItem>();

            _vehicleMstTreeViewItemList = new List<VehicleMstTreeViewItem>();
            searchTreeViewList = new List<VehicleMstTreeViewItem>();

            // The customer combo offers only the 50 records this call returns.
            _viewModel.CustomerList = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Customer, LandevelEnums.MasterType.Group);
            _viewModel.VehicleTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.VehicleType);

            // Has to be filled before the tree load below, which returns without adding anything
            // when this list is empty.
            _vehicleMstTreeViewItemList = GetMstTreeViewItemListNew();
            _viewModel.GroupList = GetGroupList();

            // Each panel is bound to the object held at this moment; putting a new object into
            // _vehicleMstData later would leave these DataContexts pointing at the old one.
            wpGeneral.DataContext = _viewModel._vehicleMstData;
            wpVoucherDisplay.DataContext = _viewModel._vehicleMstData;
            wpCRM.DataContext = _viewModel._vehicleMstData.CRMData;
            comboCustomer.DataContext = _viewModel._vehicleMstData.VehicleData;
            wpVehicleInfo.DataContext = _viewModel._vehicleMstData.VehicleData;

            // Leaves out vehicle types with Inactive equal to 1 or GroupId equal to 1.
            comboVehicleType.ItemsSource = _viewModel.VehicleTypeList.Where(x => x.Inactive != 1 && x.GroupId != 1).ToList();
            comboMake.ItemsSource = _viewModel.ManufacturerList;

            comboModel.ItemsSource = _viewModel.ModelList;
            comboCustomer.ItemsSource = _viewModel.CustomerList;
            comboColour.ItemsSource = _viewModel.ColorList;
            comboGroup.ItemsSource = _viewModel.GroupList;

            // Passing true makes each root with children get a placeholder child.
            LoadingMstTreeViewByMstTreeViewItemListMechanismNew(masterTreeView, true);

            Loaded += Vehicles_Loaded;

            ApplyCreateNewMasterData();
            ApplyingScreenConfiguration(masterTypeId);

            GeneralData();
            VehicleInfoData();
            CRMData();

        }

        #region Tab General
        public void GeneralData()
        {
            dgGeneral.RowEditEnding += dgGeneral_RowEditEnding;
            dgGeneral.LoadingRow += dgGeneral_LoadingRow;
            dgGeneral.PreviewKeyDown += dgGeneral_PreviewKeyDown;
            dgGeneral.Loaded += dgGeneral_Loaded;

            // Starts the grid with one blank row. Each call to GeneralData adds another row and
            // attaches the four handlers again.
            _viewModel._vehicleMstData.VehicleMstDataSource.Add(new VehicleMstData());
            dgGeneral.ItemsSource = _viewModel._vehicleMstData.VehicleMstDataSource;
        }
        private List<VehicleMstTreeViewItem> GetMstTreeViewItemListNew()
        {
            List<VehicleMstTreeViewItem> list = new List<VehicleMstTreeViewItem>();

            try
            {
                // Request shape is <Mst><MstData TypeId="..."/></Mst>, sent with the Select
                // transaction type.
                XElement mstXml = new XElement("Mst",
                                  new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));

                string resultXML = string.Empty;

                resultXML = dch.GetResultFromDataBase(LandevelEnums.SPName.spMst.ToString(), mstXml, LandevelEnums.TransType.Select.ToString());

                // An empty result gives an empty list. On any exception the error is shown and the
                // items built before the failure are still returned.
                if (!string.IsNullOrEmpty(resultXML))
                {
                    XElement xElement = XElement.Parse(resultXML);

                    // Each direct child element becomes one tree item, kept in document order.
                    foreach (XElement item in xElement.Elements())
                    {
                        VehicleMstTreeViewItem tree = GetLandevelMastersTreeViewItem(item, MasterTypeId);
                        list.Add(tree);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
            return list;
        }
        public VehicleMstTreeViewItem GetLandevelMastersTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            // MstId, Name, ParentId, Code, Description, Inactive and GroupId must all be present,
            // because .Value on a missing attribute throws NullReferenceException; a non-numeric
            // value makes Convert throw FormatException. RoleId and ChildCount are optional and
            // keep their defaults when absent.
            VehicleMstTreeViewItem tree = new VehicleMstTreeViewItem(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            tree.vehicleMstData.BaseData.TypeId = mstTypeId;
            tree.vehicleMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            tree.vehicleMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            tree.vehicleMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            tree.vehicleMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            tree.vehicleMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);

            if (mstXEle.Attribute("RoleId") != null)
                tree.vehicleMstData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);

            if (mstXEle.Attribute("ChildCount") != null)
                tree.ChildCount = Convert.ToInt32(mstXEle.Attribute("ChildCount").Value);

            return tree;
        }
        private void LoadingMstTreeViewByMstTreeViewItemListMechanismNew(TreeView treeView, bool fromConstructor)
        {
            // Clearing here limits the duplicate check to this load only.
            _treeList.Clear();
            if (_vehicleMstTreeViewItemList != null && _vehicleMstTreeViewItemList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, fromConstructor);
            }
        }

        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, bool fromConstructor)
        {
            try
            {
                // Removes the previous items so a reload does not show them twice.
                treeView.Items.Clear();
                List<VehicleMstTreeViewItem> rootList = new List<VehicleMstTreeViewItem>();

                // Only items whose ParentId is 0 are added; no other items are placed in the tree
                // here.
                rootList = _vehicleMstTreeViewItemList.Where(x => x.vehicleMstData.BaseData.ParentId.Equals(0L)).ToList();

                foreach (VehicleMstTreeViewItem parentItem in rootList)
                {
                    // Skips inactive items and repeated ids. For example, if two root entries both
                    // have Id 5, only the first one is shown.
                    if (parentItem.vehicleMstData.BaseData.Inactive == 0 && !(_treeList.Any(z => z.vehicleMstData.BaseData.Id == parentItem.vehicleMstData.BaseData.Id)))
                    {
                        treeView.Items.Add(parentItem);
                        _treeList.Add(parentItem);

                        if (fromConstructor)
                        {
                            if (parentItem.ChildCount > 0)
                            {
                                // A TreeViewItem with items shows an expander, so this
                                // placeholder, with id 0 and a blank name, marks the root as
                                // expandable before its children are known.
                                VehicleMstTreeViewItem child = new VehicleMstTreeViewItem(0, " ");
                                parentItem.Items.Add(child);
                            }
                        }

                        // Items with GroupId 0 use normal weight; any other GroupId is shown in
                        // bold.
                        if (parentItem.vehicleMstData.BaseData.GroupId == 0)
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
        #endregion Tab General
    }
}
