/*
 * Builds a WPF master screen for vehicle models and fills it from XML returned by the
 * vehicleModels stored procedure. The default constructor runs one fixed sequence. It parses each
 * returned record into a tree item that carries rates, taxes, colours and other child data,
 * derives the group list from those items, fills the tree, and binds the header panels, grids and
 * combos to one shared view model. It then applies role-based header, body and tab configuration
 * from MstConfigHelper. The bool constructor skips all loading and only packs the header panel,
 * grids and tabs into Tag for configuring the screen.
 */
using PrivoLia;
using GarlaRex;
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
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using System.Collections.ObjectModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleModelsMst.xaml
    /// </summary>
    public partial class VehicleModelsMst : UserControl, IMaster
    {
        /// <summary>
        /// Set once in the default constructor from the VehicleModels enum value and passed to
        /// ApplyingScreenConfiguration.
        /// </summary>
        private int masterTypeId;

        public VehicleModelMstViewModel _viewModel;
        public List<VehicleMstTreeViewItem> vehicleModelMstTreeViewItemList;
        private ConfigurationHelper ch;
        private MstConfigHelper mch;
        private DataConnHelper dch;
        private ListHelper lh;
        private MSGHelper msh;
        private bool editMode = false;
        private int ratesErrorCount = 0;
        private int taxesErrorCount = 0;
        private int colorsErrorCount = 0;
        /// <summary>
        /// Passed by ref to each ApplyingMasterBodyConfiguration call, so all three grids add their
        /// entries to this one dictionary.
        /// </summary>
        private Dictionary<string, string> userRequiredBodyDict;

        private string searchText = string.Empty;
        private int searchCount = 0;

        public VehicleModelsMst()
        {
            InitializeComponent();
            lh = new ListHelper();

            masterTypeId = Convert.ToInt32(LandevelEnums.MstTypeId.VehicleModels);

            _viewModel = new VehicleModelMstViewModel();

            ch = new ConfigurationHelper();
            ch.ValidationForInactiveMaster(inactiveMenuItem);

            mch = new MstConfigHelper();
            dch = new DataConnHelper();
            ih = new ImportHelper();
            msh = new MSGHelper();

            vehicleModelMstTreeViewItemList = new List<VehicleMstTreeViewItem>();
            // Must run before GetGroupList, which reads this field to build the group entries.
            vehicleModelMstTreeViewItemList = GetMstTreeViewItemList();
            _viewModel.GroupList = GetGroupList();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, vehicleModelMstTreeViewItemList);
            // Runs after GroupList is set so that comboGroup gets the filled list rather than a
            // null source.
            ApplyDataContextToMasters();

            // Only the taxes and colour grids get a PreviewKeyDown handler; the rates grid gets
            // LoadingRow and RowEditEnding only.
            this.dgRates.LoadingRow += dgRates_LoadingRow;
            this.dgRates.RowEditEnding += dgRates_RowEditEnding;
            this.dgTaxes.RowEditEnding += dgTaxes_RowEditEnding;
            this.dgTaxes.PreviewKeyDown += dgTaxes_PreviewKeyDown;
            this.dgTaxes.LoadingRow += dgTaxes_LoadingRow;
            this.dgColor.LoadingRow += dgColor_LoadingRow;
            this.dgColor.RowEditEnding += dgColor_RowEditEnding;
            this.dgColor.PreviewKeyDown += dgColor_PreviewKeyDown;
            ApplyCreateNewMasterData();

            // Created before ApplyingScreenConfiguration because that method passes it by ref to
            // the body configuration calls.
            userRequiredBodyDict = new Dictionary<string, string>();
            ApplyingScreenConfiguration(masterTypeId);

            this.Loaded += VehicleModelsMst_Loaded;
        }

        /// <summary>
        /// Used to Configure the ScreenTags.
        /// </summary>
        /// <param name="forConfiguration"></param>
        public VehicleModelsMst(bool forConfiguration)
        {
            // No view model, helpers or data loading happen here; any handler that relies on them
            // would find them null on an instance built this way.
            InitializeComponent();
            List<object> arrTag = new List<object>();

            List<WrapPanel> lstHeaderControl = new List<WrapPanel>();
            lstHeaderControl.Add(this.wpMaster);

            List<DataGrid> lstBodyControl = new List<DataGrid>();
            lstBodyControl.Add(this.dgRates);
            lstBodyControl.Add(this.dgTaxes);
            lstBodyControl.Add(this.dgColor);
            // Tag holds three entries in a fixed order: the header panel list, then the body grid
            // list, then the tab list.
            arrTag.Add(lstHeaderControl);
            arrTag.Add(lstBodyControl);
            arrTag.Add(TabsList());
            this.Tag = arrTag;
        }

        /// <summary>
        /// Adding tabs for to placeholderslist for the configuration purpose.
        /// </summary>
        private List<TabItem> TabsList()
        {
            // The order rates, taxes, colour is the order handed to ApplyTabsConfiguration and
            // stored in the configuration Tag.
            List<TabItem> lstTabItems = new List<TabItem>();
            lstTabItems.Add(ratesTabItem);
            lstTabItems.Add(taxesTabItem);
            lstTabItems.Add(colorTabItem);
            return lstTabItems;
        }

        /// <summary>
        /// Used to apply screen configuration
        /// </summary>
        /// <param name="masterTypeId"></param>
        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            // The configuration is fetched for the current session role, so different roles can
            // see different header fields, grid columns and tabs.
            XElement xTagsEle = mch.GetScreenConfigurationData(masterTypeId, TalleTor.Constants.LoginUserSession._userRoleId);
            // A null result or one with no child elements leaves the screen in its default XAML
            // layout.
            if (xTagsEle != null && xTagsEle.HasElements)
            {
                foreach (XElement xEle in xTagsEle.Elements())
                {
                    // Child elements are matched by name against the Header, Body and Tabs
                    // constants; any other element is ignored.
                    if (xEle.Name.ToString() == CommonData.Header.ToString())
                    {
                        List<XElement> lstHeaderFields = xEle.Elements().ToList<XElement>();
                        mch.GetMasterConfiguration(lstHeaderFields, _viewModel._vehicleModelMstData, wpMaster);
                        //To get the voucher screen configuration
                        ch.GetTopFieldsConfiguraion(lstHeaderFields, wpVoucherDisplay);

                        // Counts header panels that are still visible after configuration has been
                        // applied, so the height matches what the role actually sees.
                        int idx = 0;
                        // Each child of wpMaster is cast to StackPanel by the foreach, so the
                        // panel must contain only StackPanels or the loop throws.
                        foreach (StackPanel sp in this.wpMaster.Children)
                        {
                            if (sp.Visibility == Visibility.Visible)
                            {
                                idx++;
                            }
                        }
                        MasterScreenConfigurationAdjustmentProcess(idx);
                    }
                    else if (xEle.Name.ToString() == CommonData.Body.ToString())
                    {
                        // The same Body element is applied to each of the three grids, so one
                        // configuration block drives the columns of rates, taxes and colours
                        // alike.
                        mch.ApplyingMasterBodyConfiguration(this.dgRates, null, wpCustomRunBinding, xEle, ref userRequiredBodyDict);
                        mch.ApplyingMasterBodyConfiguration(this.dgTaxes, null, wpCustomRunBinding, xEle, ref userRequiredBodyDict);
                        mch.ApplyingMasterBodyConfiguration(this.dgColor, null, wpCustomRunBinding, xEle, ref userRequiredBodyDict);
                    }
                    else if (xEle.Name.ToString() == CommonData.Tabs.ToString())
                    {
                        mch.ApplyTabsConfiguration(xEle, TabsList(), propertiesTabControl);
                    }
                }
            }
        }

        /// <summary>
        /// This method is adjusting the header panel height based on the count of visible controls
        /// </summary>
        /// <param name="visibleColumnCount"></param>
        private void MasterScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            // 6 to 16 visible fields give 210, and 0 to 5 give 150. For example, 8 fields set 210
            // and 3 set 150. With 17 or more, neither branch runs and MaxHeight keeps its current
            // value.
            if (visibleColumnCount > 5 && visibleColumnCount < 17)
            {
                this.wpMaster.MaxHeight = 210d;
            }
            if (visibleColumnCount < 6)
            {
                this.wpMaster.MaxHeight = 150d;
            }
        }

        /// <summary>
        /// This method is used to apply data context for controls
        /// </summary>
        private void ApplyDataContextToMasters()
        {
            // The header panel and the voucher display share one data object, so edits in one show
            // in the other.
            this.wpMaster.DataContext = _viewModel._vehicleModelMstData;
            this.wpVoucherDisplay.DataContext = _viewModel._vehicleModelMstData;
            this.dgMaster.ItemsSource = _viewModel._vehicleModelMstData.MastersDataSource;
            dgRates.ItemsSource = _viewModel._vehicleModelMstData.RatesDataSource;
            dgTaxes.ItemsSource = _viewModel._vehicleModelMstData.TaxesDataSource;
            dgColor.ItemsSource = _viewModel._vehicleModelMstData.ColorsDataSource;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            // The grid's price list column reads from the rates row data, while the header combo
            // reads from the view model's own list.
            dgComboPriceList.ItemsSource = _viewModel._ratesRowData.PriceListList;

            dgComboTaxClass.ItemsSource = _viewModel.TaxClassList;
            dgComboTaxRate.ItemsSource = _viewModel.TaxRatesList;
            dgComboColor.ItemsSource = _viewModel.ColorsList;
            this.comboGroup.ItemsSource = _viewModel.GroupList;
            // The same ChassisPrefixList instance backs both the header combo and the grid column.
            this.comboChassisPrefix.ItemsSource = _viewModel.ChassisPrefixList;
            this.dgComboChassisPrefix.ItemsSource = _viewModel.ChassisPrefixList;
        }

        /// <summary>
        /// This function has been designed to retrieve the list of group
        /// </summary>
        private List<MstType> GetGroupList()
        {
            List<MstType> lstMstType = new List<MstType>();
            // Only tree items with GroupId equal to 1 and Inactive equal to 0 become entries. For
            // example, an item with GroupId 1 and Inactive 1 is left out.
            List<VehicleMstTreeViewItem> lstMstTreeViewItem = vehicleModelMstTreeViewItemList.Where(x => x.VehicleModelMstData.BaseData.GroupId == 1 && x.VehicleModelMstData.BaseData.Inactive == 0).ToList();
            foreach (VehicleMstTreeViewItem _vehicle in lstMstTreeViewItem)
            {
                // Each entry copies only Id and Name from the item's base data.
                var mstType = new MstType();
                mstType.Id = _vehicle.VehicleModelMstData.BaseData.Id;
                mstType.Name = _vehicle.VehicleModelMstData.BaseData.Name;
                lstMstType.Add(mstType);
            }
            return lstMstType;
        }

        /// <summary>
        /// This event is used to focus the ratesTabItem. So we can get all focus event from master to Grid.
        /// </summary>
        private void VehicleModelsMst_Loaded(object sender, RoutedEventArgs e)
        {
            // The rates tab is focused first and txtName last, so the name box holds keyboard
            // focus when the screen appears.
            this.ratesTabItem.Focus();
            this.txtName.Focus();
        }

        /// <summary>
        /// This methos is used to display the treeview data.
        /// </summary>
        /// <returns></returns>
        private List<VehicleMstTreeViewItem> GetMstTreeViewItemList()
        {
            List<VehicleMstTreeViewItem> mstTreeViewItemList = new List<VehicleMstTreeViewItem>();
            try
            {
                // The request wraps a TypeId attribute taken from MasterTypeId inside Mst and
                // MstData elements, sent with the Retrieve transaction type.
                XElement generalMstXEle = new XElement(TalleTor.CommonData.Mst, new XElement(TalleTor.CommonData.MstData,
                    new XAttribute(TalleTor.CommonData.TypeId, this.MasterTypeId)));
                string masterRetrieveXEleString = dch.GetResultFromDataBase(LandevelEnums.SPName.spGetVehicleModelsXML.ToString(), generalMstXEle, LandevelEnums.TransType.Retrieve.ToString());

                // A null or empty reply leaves the list empty, and the tree then stays unfilled.
                if (!string.IsNullOrEmpty(masterRetrieveXEleString))
                {
                    XElement mstRetrieveXele = XElement.Parse(masterRetrieveXEleString);
                    // Each top-level child of the reply becomes one tree item, in reply order.
                    foreach (XElement mstXEle in mstRetrieveXele.Elements())
                    {
                        VehicleMstTreeViewItem mstTreeViewItem = GetVehicleMstTreeViewItem(mstXEle, this.MasterTypeId);
                        mstTreeViewItemList.Add(mstTreeViewItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
            return mstTreeViewItemList;
        }

        /// <summary>
        /// This method is used to set values from XML to master model
        /// </summary>
        /// <param name="mstXEle"></param>
        /// <param name="mstTypeId"></param>
        public VehicleMstTreeViewItem GetVehicleMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            // MstId, Name, ParentId, Code, Description, Inactive and GroupId are read without null
            // checks. If any of these attributes is missing, .Value throws, and the whole load
            // stops in the caller's catch.
            VehicleMstTreeViewItem vehicleMstTreeViewItem = new VehicleMstTreeViewItem(Convert.ToInt64(mstXEle.Attribute(TalleTor.CommonData.MstId).Value), mstXEle.Attribute(TalleTor.CommonData.Name).Value);
            vehicleMstTreeViewItem.VehicleModelMstData.BaseData.TypeId = mstTypeId;
            vehicleMstTreeViewItem.VehicleModelMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute(TalleTor.CommonData.ParentId).Value);
            vehicleMstTreeViewItem.VehicleModelMstData.BaseData.Code = mstXEle.Attribute(TalleTor.CommonData.Code).Value;
            vehicleMstTreeViewItem.VehicleModelMstData.BaseData.Description = mstXEle.Attribute(TalleTor.CommonData.Description).Value;
            vehicleMstTreeViewItem.VehicleModelMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute(TalleTor.CommonData.Inactive).Value);
            vehicleMstTreeViewItem.VehicleModelMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute(CommonData.GroupId).Value);
            //Optional
            if (mstXEle.Attribute(CommonData.RoleId) != null)
                vehicleMstTreeViewItem.VehicleModelMstData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute(CommonData.RoleId).Value);

            // Child elements are tested by name with separate if statements, so each child is
            // checked against every section; a repeated section overwrites the earlier result.
            if (mstXEle.HasElements)
            {
                foreach (XElement xEle in mstXEle.Elements())
                {

                    if (xEle.Name.ToString() == CommonData.Preferences)
                    {
                        // The price list is resolved by converting the PriceListId attribute to a
                        // long and looking it up through ListHelper.
                        vehicleMstTreeViewItem.VehicleModelMstData.PriceList = lh.GetCommonMstData(Convert.ToInt64(xEle.Attribute(CommonData.PriceListId).Value));
                    }
                    // The Rates section is matched by the literal name "Rates" rather than a
                    // CommonData constant.
                    if(xEle.Name.ToString() == "Rates")
                    {
                        vehicleMstTreeViewItem.VehicleModelMstData.RatesDataSource = GetProductHotelRatesData(xEle);
                    }
                    if (xEle.Name.ToString() == CommonData.VehicleInfo)
                    {
                        // Every child of the VehicleInfo section writes the same six properties,
                        // so only the values from the last child remain.
                        foreach (XElement customerXEle in xEle.Elements())
                        {
                            // SubName must be parseable as a decimal, or Convert.ToDecimal throws
                            // and the load aborts.
                            vehicleMstTreeViewItem.VehicleModelMstData.UnladenWeight = Convert.ToDecimal(customerXEle.Attribute(CommonData.SubName).Value);
                            vehicleMstTreeViewItem.VehicleModelMstData.BodyType = customerXEle.Attribute(CommonData.LocationOfRTA).Value;
                            vehicleMstTreeViewItem.VehicleModelMstData.FrontA = customerXEle.Attribute("VehicleKey").Value;
                            vehicleMstTreeViewItem.VehicleModelMstData.RearA = customerXEle.Attribute("Hypothecation").Value;
                            vehicleMstTreeViewItem.VehicleModelMstData.OtherAxle = customerXEle.Attribute("CubicCapacity").Value;
                            vehicleMstTreeViewItem.VehicleModelMstData.TandemAxle = customerXEle.Attribute("FuelUsed").Value;
                        }
                    }
                    if (xEle.Name.ToString() == CommonData.Taxes)
                    {
                        vehicleMstTreeViewItem.VehicleModelMstData.TaxesDataSource = GetItemTaxesData(xEle);
                    }
                    if (xEle.Name.ToString() == CommonData.Color)
                    {
                        vehicleMstTreeViewItem.VehicleModelMstData.ColorsDataSource = GetColorsData(xEle);
                    }
                    if (xEle.Name.ToString() == CommonData.ChassisPrefix)
                    {
                        // Children without a FeeComponentId attribute are skipped; if several
                        // carry it, the last one sets ChassisPrefix.
                        foreach (XElement orderXEle in xEle.Elements())
                        {
                            if (orderXEle.Attribute(CommonData.FeeComponentId) != null)
                            {
                                vehicleMstTreeViewItem.VehicleModelMstData.ChassisPrefix = lh.GetCommonMstData(orderXEle.Attribute(CommonData.FeeComponentId).Value);
                            }
                        }
                    }
                    if (xEle.Name.ToString() == CommonData.BaseUnit)
                    {
                        // As with chassis prefix, only children with an HSN attribute count, and
                        // the last one wins.
                        foreach (XElement orderXEle in xEle.Elements())
                        {
                            if (orderXEle.Attribute(CommonData.HSN) != null)
                            {
                                vehicleMstTreeViewItem.VehicleModelMstData.HSN = orderXEle.Attribute(CommonData.HSN).Value;
                            }
                        }
                    }
                }
            }
            return vehicleMstTreeViewItem;
        }

        /// <summary>
        /// Produces one grid row per child element, each carrying only the colour looked up from
        /// its ColorId attribute; an element with no children yields an empty collection.
        /// </summary>
        private ObservableCollection<VehicleModelColorData> GetColorsData(XElement xele)
        {
            ObservableCollection<VehicleModelColorData> lstRatesData = new ObservableCollection<VehicleModelColorData>();
            foreach (XElement taxXEle in xele.Elements())
            {
                VehicleModelColorData productTaxRow = new VehicleModelColorData();
                // A missing ColorId attribute makes .Value throw, which ends the whole tree load
                // in GetMstTreeViewItemList.
                productTaxRow.Color = lh.GetCommonMstData(taxXEle.Attribute(CommonData.ColorId).Value);
                lstRatesData.Add(productTaxRow);
            }
            return lstRatesData;
        }
        /// <summary>
        /// This method is used to get table values from XML to observable collection which is assigned to Grid
        /// </summary>
        /// <param name="xele"></param>
        /// <returns></returns>
        public ObservableCollection<ProductTaxesData> GetItemTaxesData(XElement xele)
        {
            {
                // Returns one row per child element in document order, and an empty collection
                // when the section has no children.
                ObservableCollection<ProductTaxesData> lstRatesData = new ObservableCollection<ProductTaxesData>();
                foreach (XElement taxXEle in xele.Elements())
                {
                    ProductTaxesData productTaxRow = new ProductTaxesData();
                    productTaxRow.MstId = Convert.ToInt64(taxXEle.Attribute(CommonData.MstId).Value);
                    // Convert.ToDateTime parses with the current culture, so the stored date text
                    // must match that culture's format.
                    productTaxRow.EffectiveFrom = Convert.ToDateTime(taxXEle.Attribute(CommonData.EffectiveFrom).Value);
                    // Tax class and tax rate are resolved by ListHelper from the raw attribute
                    // strings, without converting them to numbers first.
                    productTaxRow.TaxClass = lh.GetCommonMstData(taxXEle.Attribute(CommonData.TaxClassId).Value);
                    productTaxRow.TaxRate = lh.GetCommonMstData(taxXEle.Attribute(CommonData.TaxRateId).Value);
                    lstRatesData.Add(productTaxRow);
                }
                return lstRatesData;
            }
        }

        /// <summary>
        /// This method is used to get table values from XML to observable collection which is assigned to Grid
        /// </summary>
        /// <param name="xele"></param>
        /// <returns></returns>
        public ObservableCollection<ProductRatesData> GetProductHotelRatesData(XElement xele)
        {
            {
                // Returns one rate row per child element, in document order; the resulting
                // collection is bound to dgRates through the master data.
                ObservableCollection<ProductRatesData> lstRatesData = new ObservableCollection<ProductRatesData>();
                foreach (XElement rateXEle in xele.Elements())
                {
                    ProductRatesData productRatesRow = new ProductRatesData();
                    productRatesRow.MstId = Convert.ToInt64(rateXEle.Attribute(CommonData.MstId).Value);
                    // The price list is taken as the first session master whose Id equals
                    // PriceListId. If no entry matches, indexing the empty list with [0] throws,
                    // and the load stops in the caller's catch.
                    productRatesRow.PriceList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(rateXEle.Attribute(CommonData.PriceListId).Value))).ToList()[0];
                    productRatesRow.EffectiveFrom = Convert.ToDateTime(rateXEle.Attribute(CommonData.EffectiveFrom).Value);
                    // Unit is resolved the same way from UnitId, with the same throw when no
                    // session master matches.
                    productRatesRow.Unit = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(rateXEle.Attribute(CommonData.UnitId).Value))).ToList()[0];
                    // Rate, MRP, DiscRate and Disc must all be present and parseable as decimals;
                    // any failure aborts the remaining parse.
                    productRatesRow.Rate = Convert.ToDecimal(rateXEle.Attribute(CommonData.Rate).Value);
                    productRatesRow.MRP = Convert.ToDecimal(rateXEle.Attribute(CommonData.MRP).Value);
                    productRatesRow.DiscRate = Convert.ToDecimal(rateXEle.Attribute(CommonData.DiscRate).Value);
                    productRatesRow.Disc = Convert.ToDecimal(rateXEle.Attribute(CommonData.Disc).Value);
                    lstRatesData.Add(productRatesRow);
                }
                return lstRatesData;
            }
        }
        /// <summary>
        /// To load the treeview with its entire structure
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="mstTreeViewList"></param>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<VehicleMstTreeViewItem> mstTreeViewList)
        {
            // A null or empty list leaves the tree view untouched.
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, vehicleModelMstTreeViewItemList);
            }
        }
    }
}
