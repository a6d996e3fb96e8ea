/*
 * Backs a WPF vehicle master screen. It reads vehicle master records from the database as XML
 * through a stored procedure, turns them into tree view items carrying CRM, vehicle and photo
 * data, and saves imported or hand-entered vehicles back. Reading starts with
 * GetMstTreeViewItemList, which builds one item per record through GetVehicleMstTreeViewItem, and
 * that method in turn calls GetCRMData and GetVehicleData; AddingMstTreeViewItemsToTreeView then
 * nests the flat list into a tree by ParentId. Screen configuration for the master type and the
 * user's role decides which fields and tabs show. GetVehicleData needs the view model's type,
 * model, manufacturer, customer and colour lists loaded first, and SaveMaster picks manual or
 * import saving from the view model's Import flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System.Windows.Media;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for Vehicles.xaml
    /// </summary>
    public partial class VehicleMst : UserControl, IMaster
    {
        #region Fields

        /// <summary>
        /// When false, SaveMaster creates a new master; when true, it updates the master being
        /// edited.
        /// </summary>
        private bool editMode = false;
        private string searchText = string.Empty;
        private int searchCount = 0;
        private bool fromSearchBtn = false;

        private List<object> objList = new List<object>();

        #endregion Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="VehicleMst"/> class.
        /// </summary>
        public VehicleMst(bool ForConfiguration)
        {
            InitializeComponent();
            // Tag is set to a two-element list. Element 0 holds the four wrap panels and element 1
            // the four tab items, both in General, Vehicle info, CRM, Image order, so anything
            // reading Tag by index gets matching positions.
            List<object> configList = new List<object>();
            List<WrapPanel> wrapPanelsList = new List<WrapPanel>();
            wrapPanelsList.Add(wpGeneral);
            wrapPanelsList.Add(wpVehicleInfo);
            wrapPanelsList.Add(wpCRM);
            wrapPanelsList.Add(wpImage);
            configList.Add(wrapPanelsList);
            configList.Add(TabsList());
            this.Tag = configList;
        }

        #endregion Constructor

        #region Methods

        private List<TabItem> TabsList()
        {
            // Builds a new list on every call, in the same order as the wrap panels in the
            // constructor, so callers can change the list without touching the tab control.
            List<TabItem> tabItemList = new List<TabItem>();
            tabItemList.Add(generalTabItem);
            tabItemList.Add(vehicleInfoTabItem);
            tabItemList.Add(crmTabItem);
            tabItemList.Add(imageTabItem);
            return tabItemList;
        }
        public List<PrivoLia.CommonMstData> GetVehicleTypeList()
        {
            // Returns an empty list when the stored procedure gives back an empty or null string.
            List<PrivoLia.CommonMstData> vehicleTypeList = new List<PrivoLia.CommonMstData>();
            // The request has the shape <Mst><MstData TypeId="n"/></Mst>, where n is the numeric
            // value of the VehicleType enum member, and it is sent with the common-masters
            // transaction type.
            XElement xEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.VehicleType))));
            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_UserInterface_MstCURD.ToString(), xEle, TalleTor.LandevelEnums.TransType.MstGetForCommonMasters.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xEleMstData = XElement.Parse(result);
                // Each child element of the reply becomes one CommonMstData. Every attribute read
                // below must be present, because XElement.Attribute returns null for a missing one
                // and reading Value then throws; non-numeric text in the numeric attributes makes
                // Convert throw as well.
                foreach (XElement xEleMst in xEleMstData.Elements())
                {
                    CommonMstData mstData = new CommonMstData();
                    mstData.Id = Convert.ToInt64(xEleMst.Attribute("MstId").Value);
                    mstData.Name = xEleMst.Attribute("Name").Value;
                    mstData.TypeId = Convert.ToInt32(xEleMst.Attribute("TypeId").Value);
                    mstData.Code = xEleMst.Attribute("Code").Value;
                    mstData.Description = xEleMst.Attribute("Description").Value;
                    mstData.Inactive = Convert.ToInt32(xEleMst.Attribute("Inactive").Value);
                    mstData.GroupId = Convert.ToInt32(xEleMst.Attribute("GroupId").Value);
                    vehicleTypeList.Add(mstData);
                }
            }
            return vehicleTypeList;
        }


        /// <summary>
        /// Wraps the masterTypeId field. GetMstTreeViewItemList reads it to choose which records to
        /// fetch.
        /// </summary>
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

        #region ScreenConfiguration

        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            // Configuration is fetched for this master type and the logged-in user's role. A null
            // reply or one with no child elements leaves every control as it is.
            XElement xele = mch.GetScreenConfigurationData(masterTypeId, LoginUserSession._userRoleId);
            if (xele != null && xele.HasElements)
            {
                foreach (XElement xle in xele.Elements())
                {
                    // Child elements named anything other than Header or Tabs are ignored.
                    if (xle.Name.ToString() == "Header")
                    {
                        List<XElement> _configEleList = xle.Elements().ToList();
                        // The same Header field settings are applied to each of the four wrap
                        // panels in turn, together with the vehicle data they bind to, and then to
                        // the top display panel.
                        this.mch.GetMasterConfiguration(_configEleList, _viewModel._vehicleMstData, this.wpGeneral);
                        this.mch.GetMasterConfiguration(_configEleList, _viewModel._vehicleMstData, this.wpVehicleInfo);
                        this.mch.GetMasterConfiguration(_configEleList, _viewModel._vehicleMstData, this.wpCRM);
                        this.mch.GetMasterConfiguration(_configEleList, _viewModel._vehicleMstData, this.wpImage);
                        this.ch.GetTopFieldsConfiguraion(_configEleList, this.wpVoucherDisplay);
                    }
                    else if (xle.Name.ToString() == "Tabs")
                    {
                        // Tabs settings go to a freshly built tab list, so the order given by
                        // TabsList is the order the configuration is matched against.
                        this.mch.ApplyTabsConfiguration(xle, this.TabsList(), this.accountsTabControl);
                    }
                }
            }
        }

        #endregion ScreenConfiguration

        #region "Master Tree View Methods"

        /// <summary>
        /// Loadings the USER master tree view by user master tree view item list mechanism.
        /// </summary>
        /// <param name="treeView">The tree view.</param>
        /// <param name="mstTreeViewList">The MST tree view list.</param>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem> mstTreeViewList)
        {
            // A null or empty list leaves the tree view untouched, so it is not cleared either.
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, _vehicleMstTreeViewItemList);
            }
        }

        /// <summary>
        /// Adding Common MST TreeView Items to TreeView
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="mstTreeViewList"></param>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem> mstTreeViewList)
        {
            // Any exception is shown to the user in an error message box, and the tree keeps
            // whatever items were added before the failure.
            try
            {
                // Clear Treeview before adding items
                treeView.Items.Clear();

                // Get Only Parents from this Complete List
                List<ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem> parentList = (from x in mstTreeViewList where x.VehicleMstData.BaseData.ParentId.Equals(0) select x).ToList();
                // Only records with ParentId 0 become roots. An inactive root (Inactive not 0) is
                // skipped, and so is its whole subtree, because children are only ever attached
                // beneath items that were added.
                foreach (ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem parentItem in parentList)
                {
                    if (parentItem.VehicleMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        // Get Children for the Current Parent
                        List<ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem> childList =
                            (from x in mstTreeViewList
                             where x.VehicleMstData.BaseData.ParentId.Equals(parentItem.VehicleMstData.BaseData.Id)
                             select x).ToList();

                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }

                        // GroupId 0 shows in normal weight and any other value in bold. For
                        // example, a root with Id 5 and GroupId 1 is bold, and a record with
                        // ParentId 5 and GroupId 0 sits under it in normal weight.
                        if (parentItem.VehicleMstData.BaseData.GroupId == 0)
                        {
                            parentItem.FontWeight = System.Windows.FontWeights.Normal;
                        }
                        else
                        {
                            parentItem.FontWeight = System.Windows.FontWeights.Bold;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Adding Child Items to the respective Parent
        /// </summary>
        /// <param name="parentItem"></param>
        /// <param name="childList"></param>
        /// <param name="list"></param>
        private void AddingChildItemsToParentTreeViewItem(ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem parentItem, List<ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem> childList, List<ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem> list)
        {
            // Builds one level of the tree below parentItem, then recurses for each active child.
            // Every level searches the complete list again by ParentId, so the work grows with the
            // square of the record count.
            try
            {
                // Clear Parent Children before adding items
                parentItem.Items.Clear();

                // Add Children items after getting from the respective child List by using parentId
                foreach (ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem item in childList)
                {
                    if (item.VehicleMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);

                        // Now checks whether this Child item has any further Child
                        List<ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem> childList2 =
                          (from x in list
                           where x.VehicleMstData.BaseData.ParentId.Equals(item.VehicleMstData.BaseData.Id)
                           select x).ToList();

                        if (childList != null && childList.Count > 0)
                        {
                            // Recurses with the children of this child, found by matching ParentId
                            // against this child's Id in the full list.
                            AddingChildItemsToParentTreeViewItem(item, childList2, list);
                        }
                        if (item.VehicleMstData.BaseData.GroupId == 0)
                        {
                            item.FontWeight = System.Windows.FontWeights.Normal;
                        }
                        else
                        {
                            item.FontWeight = System.Windows.FontWeights.Bold;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Get MST TreeViewItem List
        /// </summary>
        /// <returns> List of MST Tree View Items </returns>
        private List<ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem> GetMstTreeViewItemList()
        {
            // The list is declared outside the try block, so after an error the items built before
            // it are still returned, alongside the error message box.
            List<ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem> vehicleMstTreeViewItemList = new List<ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem>();
            try
            {
                ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem vehicleMstTreeViewItem;

                // Asks for every master record of this screen's MasterTypeId, using the
                // get-by-type transaction rather than the common-masters one used for vehicle
                // types.
                XElement xEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", this.MasterTypeId)));
                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_UserInterface_MstCURD.ToString(), xEle, TalleTor.LandevelEnums.TransType.MstGetByTypeId.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xEleMstData = XElement.Parse(result);
                    foreach (XElement xEleMst in xEleMstData.Elements())
                    {
                        // Each record's own TypeId attribute is passed on, so an item keeps the
                        // type stored on its row.
                        int mstTypeId = Convert.ToInt32(xEleMst.Attribute("TypeId").Value);
                        vehicleMstTreeViewItem = this.GetVehicleMstTreeViewItem(xEleMst, mstTypeId);
                        vehicleMstTreeViewItemList.Add(vehicleMstTreeViewItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
            return vehicleMstTreeViewItemList;
        }

        /// <summary>
        /// Get USER TreeViewItem using mstXEle and mstTypeId
        /// </summary>
        /// <param name="mstXEle"></param>
        /// <param name="mstTypeId"></param>
        /// <returns> Returns USER MST TreeViewItem </returns>
        private ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem GetVehicleMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            // MstId and Name go into the constructor; the base-data fields below must all be
            // present, except RoleId, which is optional.
            ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem vehicleMstTreeViewItem = new ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem(Convert.ToInt64(mstXEle.Attribute("MstId").Value), mstXEle.Attribute("Name").Value);
            vehicleMstTreeViewItem.VehicleMstData.BaseData.TypeId = mstTypeId;
            vehicleMstTreeViewItem.VehicleMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            vehicleMstTreeViewItem.VehicleMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            vehicleMstTreeViewItem.VehicleMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            vehicleMstTreeViewItem.VehicleMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            vehicleMstTreeViewItem.VehicleMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            if (mstXEle.Attribute("RoleId") != null) vehicleMstTreeViewItem.VehicleMstData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);
            // Nested CRM, Vehicle and Photo elements are handled in document order. GetVehicleData
            // returns a new VehicleData, so a Photo element placed before the Vehicle element
            // would have its ImagePath overwritten.
            if (mstXEle.HasElements)
            {
                foreach (XElement xele in mstXEle.Elements())
                {
                    if (xele.Name.ToString() == "CRM")
                    {
                        vehicleMstTreeViewItem.VehicleMstData.CRMData = this.GetCRMData(xele);
                    }
                    else if (xele.Name.ToString() == "Vehicle")
                    {
                        vehicleMstTreeViewItem.VehicleMstData.VehicleData = this.GetVehicleData(xele);
                    }
                    else if (xele.Name.ToString() == "Photo")
                    {
                        foreach (XElement ele in xele.Elements())
                        {
                            // When several photo children carry PhotoPath, the last one wins.
                            if (ele.Attribute("PhotoPath") != null)
                            {
                                string contentRootpath = AppDomain.CurrentDomain.BaseDirectory;
                                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(contentRootpath);
                                if (!directoryInfo.Exists)
                                    directoryInfo.Create();
                                // The stored PhotoPath is appended to the application base
                                // directory by plain string concatenation, not Path.Combine, so it
                                // is joined exactly as stored.
                                vehicleMstTreeViewItem.VehicleMstData.VehicleData.ImagePath = contentRootpath + ele.Attribute("PhotoPath").Value;
                            }
                        }
                    }
                }
            }
            return vehicleMstTreeViewItem;
        }
        /// <summary>
        /// Numeric, decimal and date attributes are converted with Convert and throw on text they
        /// cannot read. InsuranceDueDate is parsed with the current culture's date rules.
        /// </summary>
        public CRMData GetCRMData(XElement xele)
        {
            CRMData crmData = new CRMData();
            crmData.MstId = Convert.ToInt64(xele.Attribute("MstId").Value);
            crmData.AvgConsumptionPerDay = Convert.ToInt32(xele.Attribute("AvgConsumptionPerDay").Value);
            crmData.InsuranceDueDate = Convert.ToDateTime(xele.Attribute("InsuranceDueDate").Value);
            crmData.InsuranceType = xele.Attribute("InsuranceType").Value;
            crmData.InsuranceCompany = xele.Attribute("InsuranceCompany").Value;
            crmData.InsurancePolicyNo = xele.Attribute("InsurancePolicyNo").Value;
            crmData.InsuranceValue = Convert.ToDecimal(xele.Attribute("InsuranceValue").Value);
            crmData.InsurancePremium = Convert.ToDecimal(xele.Attribute("InsurancePremium").Value);
            crmData.InsuranceInfo1 = xele.Attribute("InsuranceInfo1").Value;
            crmData.InsuranceInfo2 = xele.Attribute("InsuranceInfo2").Value;
            int intval = 0;
            // NomineeAge alone is parsed leniently: empty or non-numeric text leaves the CRMData
            // default in place instead of throwing.
            bool result = Int32.TryParse(xele.Attribute("NomineeAge").Value, out intval);
            if (result)
            {
                crmData.NomineeAge = intval;
            }
            crmData.NomineeRelation = xele.Attribute("NomineeRelation").Value;
            crmData.NomineeName = xele.Attribute("NomineeName").Value;
            return crmData;
        }
        /// <summary>
        /// Vehicle type and model are matched by id against lists already held by the view model.
        /// Manufacturer, customer and colour are each fetched from the database by their raw id
        /// string and then checked against the matching view-model list, which makes three database
        /// calls per vehicle record.
        /// </summary>
        public VehicleData GetVehicleData(XElement xele)
        {
            VehicleData vehicleData = new VehicleData();
            vehicleData.MstId = Convert.ToInt64(xele.Attribute("MstId").Value);
            //Vehicle Type
            vehicleData.VehicleType = new GarlaRex.Helpers.MstHelper().GetCommonMstDataByGivenList(Convert.ToInt64(xele.Attribute("VehicleTypeId").Value), _viewModel.VehicleTypeList);
            vehicleData.EngNo = xele.Attribute("EngNo").Value;
            vehicleData.ChassisNo = xele.Attribute("ChassisNo").Value;
            // Manufacturer
            CommonMstData manufacturer = new TalleTor.Helpers.ListHelper().GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ManufacturerId").Value);
            vehicleData.Manufacturer = new TalleTor.Helpers.ListHelper().ValidateWithGivenIdAndList(manufacturer, _viewModel.ManufacturerList);
            // Model Type
            vehicleData.Model = new GarlaRex.Helpers.MstHelper().GetCommonMstDataByGivenList(Convert.ToInt64(xele.Attribute("ModelId").Value), _viewModel.ModelList);
            // Customer
            CommonMstData customerName = new TalleTor.Helpers.ListHelper().GetMasterDataFromDataBaseUsingMstId(xele.Attribute("CustomerId").Value);
            vehicleData.Customer = new TalleTor.Helpers.ListHelper().ValidateWithGivenIdAndList(customerName, _viewModel.CustomerList);
            vehicleData.SubName = xele.Attribute("SubName").Value;
            vehicleData.LocationOfRTA = xele.Attribute("LocationOfRTA").Value;
            vehicleData.Hypothecation = xele.Attribute("Hypothecation").Value;
            vehicleData.CubicCapacity = xele.Attribute("CubicCapacity").Value;
            vehicleData.FuelUsed = xele.Attribute("FuelUsed").Value;
            vehicleData.VehicleKey = xele.Attribute("VehicleKey").Value;
            // Color Type
            CommonMstData color = new TalleTor.Helpers.ListHelper().GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ColorId").Value);
            vehicleData.Color = new TalleTor.Helpers.ListHelper().ValidateWithGivenIdAndList(color, _viewModel.ColorList);
            return vehicleData;
        }

        /// <summary>
        /// Get GroupList
        /// </summary>
        /// <returns> List of masterTypes </returns>
        private List<PrivoLia.MstType> GetGroupList()
        {
            // Only records with GroupId exactly 1 that are also active count as groups here,
            // although the tree shows any non-zero GroupId in bold.
            List<PrivoLia.MstType> parentList = new List<PrivoLia.MstType>();
            List<ControlFactory.MstTreeViewItems.VehicleMstTreeViewItem> treeViewItemsList = (from x in _vehicleMstTreeViewItemList where x.VehicleMstData.BaseData.GroupId == 1 && x.VehicleMstData.BaseData.Inactive == 0 select x).ToList();

            // Each group keeps only its Id and Name; nothing else is carried into MstType.
            parentList.AddRange(
                from x in treeViewItemsList
                select new PrivoLia.MstType()
                {
                    Id = x.VehicleMstData.BaseData.Id,
                    Name = x.VehicleMstData.BaseData.Name,
                }
            );
            return parentList;
        }
        #endregion

        #endregion Methods

        #region ControlHandlers

        /// <summary>
        /// Handles the Loaded event of the Vehicles control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Vehicles_Loaded(object sender, RoutedEventArgs e)
        {
            // Puts keyboard focus on the name box as soon as the control loads.
            this.txtName.Focus();
        }

        #endregion

        #region INTERFACE MEMBER IMPLEMENTATION
        #region Data Grid Events

        /// <summary>
        /// Attaches the grid handlers, appends one blank VehicleData row for entry and binds the
        /// grid to the view model's collection. Call it once per grid: a second call attaches the
        /// handlers again and appends another blank row.
        /// </summary>
        public void VehicleInfoData()
        {
            this.dgVehicleInfo.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgVehicleInfo_RowEditEnding);
            this.dgVehicleInfo.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgVehicleInfo_LoadingRow);
            this.dgVehicleInfo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(dgVehicleInfo_PreviewKeyDown);
            this.dgVehicleInfo.Loaded += new RoutedEventHandler(dgVehicleInfo_Loaded);

            this._viewModel._vehicleMstData.VehicleDataSource.Add(new VehicleData());
            this.dgVehicleInfo.ItemsSource = this._viewModel._vehicleMstData.VehicleDataSource;

        }
        private void dgVehicleInfo_Loaded(object sender, RoutedEventArgs e)
        {
            this.vehiclesInfoTabItem.Focus();
        }
        /// <summary>
        /// Does the same for the CRM grid as VehicleInfoData does for the vehicle grid: handlers,
        /// one blank CRMData row, then binding.
        /// </summary>
        public void CRMData()
        {
            this.dgCRM.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgCRM_RowEditEnding);
            this.dgCRM.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgCRM_LoadingRow);
            this.dgCRM.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(dgCRM_PreviewKeyDown);
            this.dgCRM.Loaded += new RoutedEventHandler(dgCRM_Loaded);

            this._viewModel._vehicleMstData.CRMDataSource.Add(new CRMData());
            this.dgCRM.ItemsSource = this._viewModel._vehicleMstData.CRMDataSource;
        }

        private void dgCRM_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void dgCRM_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void dgCRM_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
        }

        private void dgVehicleInfo_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
        }

        private void dgVehicleInfo_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void dgGeneral_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void dgGeneral_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
        }

        private void dgPhoto_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based row numbers, so index 0 appears as "1". The same rule is
            // repeated for the other grids below.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgCRM_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgVehicleInfo_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgGeneral_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion

        /// <summary>
        /// Returns 1 on every path, so the return value does not say whether anything was saved.
        /// Import equal to 0 means manual entry, which is validated and then created or updated
        /// according to editMode. Any other value means imported grid data, which must pass
        /// VerifytheImportingMaster before SavingDataProcess runs.
        /// </summary>
        public int SaveMaster()
        {
            if (_viewModel._vehicleMstData.Import == 0)
            {
                if (this.DoMasterValidation())
                {
                    if (!editMode)
                    {
                        this.SaveProcessForTheNewlyCreatedMst();
                    }
                    else
                    {
                        this.UpdateProcessForTheEditedMst();
                    }
                }
            }
            else
            {

                if (VerifytheImportingMaster())
                {
                    SavingDataProcess();
                }
                else
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OK, "Please correct the Errors and Click Save Button");
            }

            return 1;
        }

        /// <summary>
        /// Does nothing when the imported master, vehicle and CRM grids are all empty. Customers
        /// from the master grid are created first, then the vehicles, and the session's master list
        /// is only extended when vehicle creation succeeds.
        /// </summary>
        public void SavingDataProcess()
        {
            // A master id is taken from ch here and taken again before each later database call,
            // so every request is built with a newly fetched id.
            _viewModel._vehicleMstData.MstId = ch.GetMasterId();

            if (_viewModel._vehicleMstData.VehicleMstDataSource.Count > 0 || _viewModel._vehicleMstData.VehicleDataSource.Count > 0 || _viewModel._vehicleMstData.CRMDataSource.Count > 0)
            {
                if (_viewModel._vehicleMstData.VehicleMstDataSource.Count > 0)
                {
                    // Asks the database which customers from the import grid already exist, so the
                    // creation XML built next can take them into account.
                    XElement existedxele = _viewModel.GetExistedsCustomerXElement_ImportingDataGrid();
                    string result1 = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_UserInterface_MstCURD.ToString(), existedxele, TalleTor.LandevelEnums.TransType.MstExisted.ToString());
                    XElement existedCusMstData;
                    if (!string.IsNullOrEmpty(result1))
                    {
                        existedCusMstData = XElement.Parse(result1);
                    }
                    else
                    {
                        // With an empty reply, a placeholder Mst holding one MstData with an empty
                        // Name is used, so the builder on the next steps always gets an element.
                        XElement existedCusMstData1 = new XElement("Mst");
                        XElement exitedConfigData1 = new XElement("MstData", new XAttribute("Name", string.Empty));
                        existedCusMstData1.Add(exitedConfigData1);
                        existedCusMstData = existedCusMstData1;
                    }
                    if (existedCusMstData != null)
                    {
                        _viewModel._vehicleMstData.MstId = ch.GetMasterId();
                        XElement xele1 = _viewModel.GetCustomerXElement_ImportingDataGrid(existedCusMstData);
                        // The reply from the customer creation call is not checked; vehicle
                        // creation goes ahead regardless.
                        string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_UserInterface_MstCURD.ToString(), xele1, TalleTor.LandevelEnums.TransType.MstCreation.ToString());

                    }
                }
                _viewModel._vehicleMstData.MstId = ch.GetMasterId();
                XElement xele = _viewModel.GetImportingVehiclesData();
                string result2 = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_UserInterface_MstCURD.ToString(), xele, TalleTor.LandevelEnums.TransType.VehiclesCreation.ToString());
                // An empty reply from vehicle creation means success. Text containing the
                // unique-key violation message is shown as a duplicate name, and any other text as
                // invalid data.
                if (string.IsNullOrEmpty(result2))
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OK, "Vehicles Created successfully.");
                    // The session list is extended from the request XML that was sent, not from a
                    // database reply. Only the attributes present are copied, so absent ones keep
                    // the CommonMstData defaults.
                    foreach (XElement xEleMstData in xele.Elements())
                    {
                        CommonMstData mstData = new CommonMstData();
                        if (xEleMstData.Attribute("MstId") != null) mstData.Id = Convert.ToInt64(xEleMstData.Attribute("MstId").Value);
                        if (xEleMstData.Attribute("Name") != null) mstData.Name = xEleMstData.Attribute("Name").Value;
                        if (xEleMstData.Attribute("TypeId") != null) mstData.TypeId = Convert.ToInt32(xEleMstData.Attribute("TypeId").Value);
                        if (xEleMstData.Attribute("ParentId") != null) mstData.ParentId = Convert.ToInt64(xEleMstData.Attribute("ParentId").Value);
                        if (xEleMstData.Attribute("Code") != null) mstData.Code = xEleMstData.Attribute("Code").Value;
                        if (xEleMstData.Attribute("Description") != null) mstData.Description = xEleMstData.Attribute("Description").Value;
                        LoginUserSession._LoginMstDataList.Add(mstData);
                    }
                    // After success the form is cleared and the Vehicle menu entry is opened again
                    // through ch when its menu data is found; when it is not found, only the
                    // clearing happens.
                    this.ClearAllControls();
                    LandevelMenuItemData menuData = this.lh.GetLandevelMenuItemData(Convert.ToInt32(MstTypeId.Vehicle));
                    if (menuData != null) this.ch.NewMenuCallingWhenRefreshTransaction(menuData);
                }
                else if (result2.Contains("Violation of UNIQUE KEY constraint"))
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OK, "Given Name already exists. Please change the Name.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.OK, "Import Valid Data.");
                }
            }
        }
        #endregion INTERFACE MEMBER IMPLEMENTATION
    }
}
