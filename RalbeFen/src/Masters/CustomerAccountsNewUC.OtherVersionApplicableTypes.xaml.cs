/*
 * Backs a customer account master screen: it binds the tab panels to the view model's party master
 * data, keeps editable grids for voucher types, products and stores, builds a tree of account
 * masters, and validates and saves the master. The grids share one pattern, where an ending row
 * edit appends a blank row and moves focus to it only when the grid's check reports no problem.
 * The tree is built in two steps: GetMstTreeViewItemList or GetMstTreeViewItemListFileSystem turns
 * XML into tree items, then LoadingMstTreeViewByMstTreeViewItemListMechanism places the items held
 * in _accountMstTreeViewItemList into a TreeView. GetMstTreeViewItemList also sets
 * gorupconfigList, and the tree builders read that field to choose roots and how deep children go,
 * so that call's effects must be in place before the tree is built. SaveMaster runs the naming,
 * validation and branch rights checks in order before handing off to the save or update process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.Constants;
using FensaLia;
using TalleTor.Helpers;
using ZendaVan;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using System.Collections;
using System.Xml.Linq;
using GarlaRex;
using RalbeFen.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using System.Windows;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for CustomerAccountsNewUC.xaml
    /// </summary>
    public partial class CustomerAccountsNewUC : UserControl, IMaster
    {
        /// <summary>
        /// Gives each tab panel its own sub-object of the party master data as DataContext, so that
        /// panel's bindings resolve against that object. The panels hold the instances present at
        /// this call, so if _partyMstData or its parts are replaced later, this must run again for
        /// the panels to follow. It then fills the combo boxes in comboBoxeslist and runs the
        /// voucher type setup.
        /// </summary>
        private void AssigningPropertiesDataContext()
        {
            this.wpGeneral.DataContext = _viewModel._partyMstData;
            this.wpPreferences.DataContext = _viewModel._partyMstData.PreferencesData;
            this.wpAddress.DataContext = _viewModel._partyMstData.AddressData;
            this.wpDeliveryAddress.DataContext = _viewModel._partyMstData.DeliveryAddressData;
            this.wpRegistrationInfo.DataContext = _viewModel._partyMstData.RegistrationInfoData;
            this.wpPersonalInfo.DataContext = _viewModel._partyMstData.PersonalInfoData;
            this.wpWebLoginInfo.DataContext = _viewModel._partyMstData.WebLoginInfoData;
            this.wphotelCustomerInfo.DataContext = _viewModel._partyMstData.CustomerCRMInfoData;
            this.wpVehicle.DataContext = _viewModel._partyMstData.VehicleData;
            this.wpImage.DataContext = _viewModel._partyMstData.ImagePath;
            this.dgComboStore.ItemsSource = _viewModel.AgentList;
            this.dgComboStore.ItemsSource = _viewModel.AgentList;
            new TransCommonHelper().AssignItemsSourceToComboBoxes(comboBoxeslist);
            ApplicableVoucherTypeData();
        }
        /// <summary>
        /// Pairs each master combo box with the view model list that supplies its items.
        /// Dictionary.Add throws ArgumentException on a repeated key, so each combo box can appear
        /// only once, while a list may feed several boxes; the address and delivery state combos
        /// both use StatesList and so offer the same choices.
        /// </summary>
        private Dictionary<ComboBox, IEnumerable<object>> GetMasterComboBoxAndRelativeLists()
        {
            var dicDefaultCombolists = new Dictionary<ComboBox, IEnumerable<object>>();
            dicDefaultCombolists.Add(comboReferedBy, _viewModel.ReferedByCustomersList);
            dicDefaultCombolists.Add(comboPriceList, _viewModel.PriceListList);
            dicDefaultCombolists.Add(comboAgent, _viewModel.AgentList);
            dicDefaultCombolists.Add(comboTransporter, _viewModel.TransporterList);
            dicDefaultCombolists.Add(comboDiscStructure, _viewModel.DiscStructueList);
            dicDefaultCombolists.Add(comboCurrency, _viewModel.CurrencyList);
            dicDefaultCombolists.Add(comboTaxClass, _viewModel.TaxClassList);
            dicDefaultCombolists.Add(comboExecutive, _viewModel.ExecutiveList); 

            dicDefaultCombolists.Add(comboGroup, _viewModel.GroupList);
            dicDefaultCombolists.Add(comboGender, _viewModel.GenderList);
            dicDefaultCombolists.Add(comboMartialStatus, _viewModel.MartialStatusList);

            dicDefaultCombolists.Add(comboModel, _viewModel.ModelList);
            dicDefaultCombolists.Add(comboColor, _viewModel.ColorList);
            dicDefaultCombolists.Add(comboVehicleType, _viewModel.VariantList);
            dicDefaultCombolists.Add(comboState, _viewModel.StatesList);
            dicDefaultCombolists.Add(comboDeliveryState, _viewModel.StatesList);
            dicDefaultCombolists.Add(comboGSTRegType, _viewModel.GstRegTypeList);
            return dicDefaultCombolists;
        }

        #region Applicable Types
        private void ApplicableVoucherTypeData()
        {
        }
        /// <summary>
        /// GetIndex is zero-based, so the first row's header reads "1" and the fifth reads "5"; the
        /// header is set as each row is loaded.
        /// </summary>
        private void dgapplicableVoucherTypes_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void dgapplicableVoucherTypes_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgapplicableVoucherTypesRowEditEndingProcess(sender as DataGrid, e);
        }
        /// <summary>
        /// The check returns true when it finds a problem, so a new blank ApplicableVoucherTypeData
        /// row is appended and focused only on a false result. Otherwise the rows keep the "*"
        /// marks and tooltips that the check set.
        /// </summary>
        private void dgapplicableVoucherTypesRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            if (!VerifytheVoucherTypes())
            {
                _viewModel._partyMstData.ApplicableVoucherTypeDataSource.Add(new ApplicableVoucherTypeData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }
        /// <summary>
        /// Marks each row and returns a flag that each row may overwrite: a valid row sets it to
        /// false, and an empty row or a later copy of a repeated type sets it to true, so the
        /// result reflects the last row that changed it. Example with Ids 5, 5, 0: the first 5 is
        /// left unchanged, the second is marked as a repeat, and the trailing 0 sets the flag to
        /// true, so the method returns true. Every row needs a non-null VoucherType, or reading its
        /// Id throws NullReferenceException.
        /// </summary>
        public bool VerifytheVoucherTypes()
        {
            bool isempty = false;
            int cnt = 0;
            foreach (var taxesData in _viewModel._partyMstData.ApplicableVoucherTypeDataSource)
            {
                // Gathers every row that shares this row's Id, the row itself included, so a count
                // above 1 means a repeat. Blank rows all share Id 0 and so group together here.
                List<ApplicableVoucherTypeData> list = _viewModel._partyMstData.ApplicableVoucherTypeDataSource.Where(x => x.VoucherType.Id.Equals(taxesData.VoucherType.Id)).ToList();
                if (taxesData.VoucherType.Id > 0 && !(list.Count > 1))
                {
                    isempty = false;
                    taxesData.ErrorLabel = "";
                    taxesData.ToolTip = "";
                }
                else
                {
                    if (!(taxesData.VoucherType.Id > 0))
                    {
                        isempty = true;
                        taxesData.ErrorLabel = "*";
                        taxesData.ToolTip = "Voucher Type should not be Empty";
                    }
                    else
                        if (list.Count > 1)
                        {
                            // st ends as this row's 1-based position among the rows sharing its
                            // Id. With Ids 5, 5 the first row gets st 1 and stays unmarked, and
                            // the second gets st 2 and is flagged, so one copy always keeps a
                            // clean label.
                            int st = 0;
                            int c = 0;
                            foreach (var x in list)
                            {
                                c++;
                                if (x == taxesData)
                                    st = c;

                            }
                            if (st > 1)
                            {
                                isempty = true;
                                taxesData.ErrorLabel = "*";
                                taxesData.ToolTip = "There is Same Voucher Type";
                            }
                        }
                    else
                        isempty = true;
                }
                // When the last row is reached, a blank voucher type there has its mark cleared,
                // so the row left open for new entry shows no error. Its earlier branch has
                // already set the flag to true, so a trailing blank row stops a second blank row
                // from being appended.
                cnt++;
                if (cnt == _viewModel._partyMstData.ApplicableVoucherTypeDataSource.Count)
                {
                    ApplicableVoucherTypeData last = _viewModel._partyMstData.ApplicableVoucherTypeDataSource[_viewModel._partyMstData.ApplicableVoucherTypeDataSource.Count - 1];
                    if (!(last.VoucherType.Id > 0))
                    {
                        last.ErrorLabel = "";
                        last.ToolTip = "";
                    }
                }
                if (taxesData.ErrorLabel == "*")
                    continue;
            }
            return isempty;
        }
        /// <summary>
        /// Links the products grid to ProductsDataSource and hooks its handlers. Each call adds one
        /// more subscription with +=, so a second call would make each handler run twice per event.
        /// </summary>
        private void ApplicableProductsData()
        {
            dgProducts.ItemsSource = _viewModel._partyMstData.ProductsDataSource;
            dgProducts.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgProducts_RowEditEnding);
            dgProducts.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgProducts_LoadingRow);
        }

        private void dgProducts_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgProducts_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgProductsRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Appends a blank CustomerAccountsProductsData row and focuses its first cell only when
        /// CanAddNewRowForProducts returns false, matching the voucher type grid.
        /// </summary>
        private void dgProductsRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            if (!CanAddNewRowForProducts())
            {
                _viewModel._partyMstData.ProductsDataSource.Add(new CustomerAccountsProductsData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }
        #endregion Applicable Types

        #region Stores

        /// <summary>
        /// Links the stores grid to StoresDataSource. As with the products grid, each call adds
        /// another handler subscription.
        /// </summary>
        private void ApplicableStoresData()
        {
            dgStores.ItemsSource = _viewModel._partyMstData.StoresDataSource;
            dgStores.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgStores_RowEditEnding);
            dgStores.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgStores_LoadingRow);
        }

        private void dgStores_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgStoresRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Appends a blank CustomerAccountsStoresData row and focuses it only when
        /// CanAddNewRowForStores returns false.
        /// </summary>
        private void dgStoresRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            if (!CanAddNewRowForStores())
            {
                _viewModel._partyMstData.StoresDataSource.Add(new CustomerAccountsStoresData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        private void dgStores_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion Stores
        /// <summary>
        /// Fetches the masters of this type from the database and turns each child of the returned
        /// XML into one tree item. On any exception it shows the message and returns the items
        /// built so far, so the caller always gets a list, which may be empty or partial.
        /// </summary>
        private List<AccountMstTreeViewItem> GetMstTreeViewItemList()
        {
            var _accountMstTreeViewItemList = new List<AccountMstTreeViewItem>();
            try
            {

                // Example: with a type id of 3 and configured groups 10 and 12, the request
                // becomes <Mst><MstData TypeId="3"/><GroupData MstId="10"/><GroupData
                // MstId="12"/></Mst>. The GroupData elements are siblings of MstData.
                var _requestXEle = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute("TypeId", MasterTypeId)));
                string _xstr = string.Empty;
                MstHelper _mstHelper = new MstHelper();
                // Stores the result in the gorupconfigList field. AddingMstTreeViewItemsToTreeView
                // later reads it, so this result also decides the shape of the tree.
                gorupconfigList = _mstHelper.GetGroupDefaultValue(dataXEle);
                if (gorupconfigList != null && gorupconfigList.Count > 0)
                {
                    foreach (var group in gorupconfigList)
                    {
                        _requestXEle.Add(new XElement("GroupData",
                         new XAttribute("MstId", group)));
                    }
                    // If groups are configured, the group-aware stored procedure is used.
                    // Otherwise the request holds only MstData and goes to the short-code
                    // procedure.
                    _xstr = dch.GetResultFromDataBase(LandevelEnums.SPName.GetMstDataByType.ToString(), _requestXEle, LandevelEnums.TransType.UsingGetMstDataByType.ToString());
                }
                else
                {
                    _xstr = dch.GetResultFromDataBase(LandevelEnums.SPName.GetMstDataByTypeUsingShortCode.ToString(), _requestXEle, LandevelEnums.TransType.UsingGetMstDataByType.ToString());
                }
                if (!string.IsNullOrEmpty(_xstr))
                {
                    XElement _mstEle = XElement.Parse(_xstr);
                    foreach (XElement XEle in _mstEle.Elements())
                    {
                        // Each returned element must carry a TypeId attribute. A missing or
                        // non-numeric one throws, which ends the loop in the catch and keeps the
                        // items made before it.
                        int mstTypeId = Convert.ToInt32(XEle.Attribute("TypeId").Value);
                        AccountMstTreeViewItem _accountMstTreeViewItem = new Helpers.MstTreeBindingHelper().GetCustomerAccountMstTreeViewItem(XEle, mstTypeId);
                        _accountMstTreeViewItemList.Add(_accountMstTreeViewItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
            return _accountMstTreeViewItemList;
        }
        /// <summary>
        /// Reads the masters from the local Mst.xml file, filtered by TypeId, and skips group
        /// configuration entirely. Errors are shown in a message box, and the items built so far
        /// are returned.
        /// </summary>
        private List<AccountMstTreeViewItem> GetMstTreeViewItemListFileSystem()
        {
            var _accountMstTreeViewItemList = new List<AccountMstTreeViewItem>();
            try
            {

                List<XElement> xlist = new TrailVersionHelper().GetXElementListDataByGivenTableNameandAttribute("Mst.xml", "TypeId", masterTypeId.ToString());
                if (xlist.Count > 0)
                {
                    foreach (var mst in xlist)
                    {

                        int mstTypeId = Convert.ToInt32(mst.Attribute("TypeId").Value);
                        var _accountMstTreeViewItem = new Helpers.MstTreeBindingHelper().GetCustomerAccountMstTreeViewItemTrailVersion(mst, mstTypeId);
                        _accountMstTreeViewItemList.Add(_accountMstTreeViewItem);

                    }
                }
                return _accountMstTreeViewItemList;
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
                return _accountMstTreeViewItemList;
            }
        }
        /// <summary>
        /// Empties _treeList and rebuilds only when the item list holds entries. With a null or
        /// empty list, the TreeView keeps its current items, since only
        /// AddingMstTreeViewItemsToTreeView clears them.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView)
        {
            _treeList.Clear();
            if (_accountMstTreeViewItemList != null)
            {
                if (_accountMstTreeViewItemList.Count > 0)
                {
                    AddingMstTreeViewItemsToTreeView(treeView);
                }
            }
        }

        /// <summary>
        /// Picks the roots. With group configuration, the roots are the items whose own Id matches
        /// each configured group Id, in configuration order. Without it, the roots are all items
        /// with ParentId 0. Children then come one level deep in the first case, or to full depth
        /// in the second, and items with a non-zero GroupId are shown in bold.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView)
        {
            try
            {
                treeView.Items.Clear();
                List<AccountMstTreeViewItem> ItemList = new List<AccountMstTreeViewItem>();
                if (gorupconfigList != null && gorupconfigList.Count > 0)
                {
                    foreach (var items in gorupconfigList)
                    {
                        long parentItem = items;
                        // A group Id listed twice adds its item to ItemList twice. The _treeList
                        // check below keeps it to a single tree node.
                        ItemList.AddRange(_accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(parentItem)).ToList());
                    }
                }
                else ItemList = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.ParentId.Equals(0)).ToList();
                foreach (AccountMstTreeViewItem parentItem in ItemList)
                {
                    // An inactive root is skipped together with all its descendants, since
                    // children are attached only below roots that were added.
                    if (parentItem.PartyMstData.BaseData.Inactive == 0)
                        if (!_treeList.Any(z => z.PartyMstData.BaseData.Id == parentItem.PartyMstData.BaseData.Id))
                        {
                            treeView.Items.Add(parentItem);
                            _treeList.Add(parentItem);
                            List<AccountMstTreeViewItem> childList = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.ParentId.Equals(parentItem.PartyMstData.BaseData.Id)).ToList();
                            if (childList != null && childList.Count > 0)
                            {
                                if (gorupconfigList != null && gorupconfigList.Count > 0)
                                    AddingMstChildItemsToParentTreeViewItem(parentItem, childList);
                                else
                                    AddingChildItemsToParentTreeViewItem(parentItem, childList);
                            }
                            if (parentItem.PartyMstData.BaseData.GroupId == 0)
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
        /// Attaches a single level of children, keeping only active items whose GroupId is 0.
        /// Sub-groups under a configured group and everything beneath them are left out of the
        /// tree.
        /// </summary>
        private void AddingMstChildItemsToParentTreeViewItem(AccountMstTreeViewItem parentItem, List<AccountMstTreeViewItem> childList)
        {
            try
            {
                parentItem.Items.Clear();
                foreach (AccountMstTreeViewItem item in childList)
                {
                    if (item.PartyMstData.BaseData.Inactive == 0 && item.PartyMstData.BaseData.GroupId == 0)
                    {
                        parentItem.Items.Add(item);
                        _treeList.Add(item);
                        item.FontWeight = FontWeights.Normal;
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Recurses through all depths, adding each active child and then its own children found by
        /// ParentId. The recursion stops at items with no children, so ParentId links must not form
        /// a cycle, or the calls would repeat until the stack overflows. An inactive item hides its
        /// whole subtree.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(AccountMstTreeViewItem parentItem, List<AccountMstTreeViewItem> childList)
        {
            try
            {
                parentItem.Items.Clear();
                foreach (AccountMstTreeViewItem item in childList)
                {
                    if (item.PartyMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        _treeList.Add(item);
                        List<AccountMstTreeViewItem> childList1 = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.ParentId.Equals(item.PartyMstData.BaseData.Id)).ToList();
                        if (childList1 != null && childList1.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childList1);
                        }
                        if (item.PartyMstData.BaseData.GroupId == 0)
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

        #region Master Save/Update

        #region Save
        /// <summary>
        /// Returns the result of the save or update process, or 0 when naming, validation or the
        /// branch rights check stops the save. In Accounts or Inventory mode, the name carries the
        /// branch code as its last word.
        /// </summary>
        public int SaveMaster()
        {
            if (isMaster)
            {
                if ((LoginUserSession._appConfigFileMode == (int)LandevelEnums.AppConfigFileMode.Accounts || LoginUserSession._appConfigFileMode == (int)LandevelEnums.AppConfigFileMode.Inventory) && !editMode)
                {
                    _viewModel._partyMstData.PreferencesData.BranchId = LoginUserSession._branchCodeId;
                    // For a new master, " " plus the branch is appended unless the name already
                    // ends with it. For example, "Cash Sales" with branch "B01" becomes "Cash
                    // Sales B01", and a second save leaves it unchanged. A null name becomes "
                    // B01", because concatenating null yields an empty string.
                    if (_viewModel._partyMstData.BaseData.Name == null || !_viewModel._partyMstData.BaseData.Name.EndsWith(" " + _viewModel._partyMstData.PreferencesData.BranchId))
                        _viewModel._partyMstData.BaseData.Name = _viewModel._partyMstData.BaseData.Name + " " + _viewModel._partyMstData.PreferencesData.BranchId;
                }
                else if (editMode && !string.IsNullOrEmpty(_viewModel._partyMstData.BaseData.Name) && (LoginUserSession._appConfigFileMode == (int)LandevelEnums.AppConfigFileMode.Accounts || LoginUserSession._appConfigFileMode == (int)LandevelEnums.AppConfigFileMode.Inventory))
                {
                    // In edit mode the last space-separated word is compared with BranchId. The
                    // code is appended only when they differ and the record's branch is the login
                    // branch. A record from another branch keeps its name, and ValidUserOrNot then
                    // refuses the save.
                    var splitedname = _viewModel._partyMstData.BaseData.Name.Split(' ');
                    if (splitedname != null && splitedname.Count() > 0)
                    {
                        if (splitedname[splitedname.Count() - 1] != _viewModel._partyMstData.PreferencesData.BranchId && _viewModel._partyMstData.PreferencesData.BranchId == LoginUserSession._branchCodeId)
                        {
                            _viewModel._partyMstData.BaseData.Name = _viewModel._partyMstData.BaseData.Name + " " + LoginUserSession._branchCodeId;
                        }
                    }
                }
            }
            if (DoMasterValidation())
            {
                if (ValidUserOrNot(_viewModel._partyMstData.PreferencesData.BranchId))
                {
                    if (!editMode)
                    {
                        return SaveProcessForTheNewlyCreatedMst();
                    }
                    else
                    {
                        return UpdateProcessForTheEditedMst();
                    }
                }
            }

            return 0;
        }
        /// <summary>
        /// Checks in order and stops at the first failure: name, group and duplicate checks, then
        /// mobile length, then required fields on the general panel and on each panel whose tab is
        /// visible. Panels on hidden tabs are not checked.
        /// </summary>
        bool DoMasterValidation()
        {
            bool isValid = false;

            if (EnteredDataIsValid())
            {
                if (MobileValidation())
                {
                    var userRequiredHeaders = new List<object>();
                    userRequiredHeaders.Add(wpGeneral);
                    if (preferencesTabItem.Visibility == System.Windows.Visibility.Visible) userRequiredHeaders.Add(wpPreferences);
                    if (addressTabItem.Visibility == System.Windows.Visibility.Visible) userRequiredHeaders.Add(wpAddress);
                    if (deliveryAddressTabItem.Visibility == System.Windows.Visibility.Visible) userRequiredHeaders.Add(wpDeliveryAddress);
                    if (registrationInfoTabItem.Visibility == System.Windows.Visibility.Visible) userRequiredHeaders.Add(wpRegistrationInfo);
                    if (personalInfoTabItem.Visibility == System.Windows.Visibility.Visible) userRequiredHeaders.Add(wpPersonalInfo);
                    if (vehicleTabItem.Visibility == System.Windows.Visibility.Visible) userRequiredHeaders.Add(wpVehicle);
                    if (webLoginInfoTabItem.Visibility == System.Windows.Visibility.Visible) userRequiredHeaders.Add(wpWebLoginInfo);
                    if (hotelCustomerCRMInfoTabItem.Visibility == System.Windows.Visibility.Visible) userRequiredHeaders.Add(wphotelCustomerInfo);

                    foreach (object obj in userRequiredHeaders)
                    {
                        if (!mch.DoUserRequiredHeaderValidation(obj))
                            return false;
                    }

                    isValid = true;
                }
            }

            return isValid;
        }

        /// <summary>
        /// In Accounts or Inventory mode, only a record whose branch equals the login branch may be
        /// saved, and any other gets a warning. In other modes this always returns true.
        /// </summary>
        bool ValidUserOrNot(string branchId)
        {
            if (LoginUserSession._appConfigFileMode == (int)LandevelEnums.AppConfigFileMode.Accounts || LoginUserSession._appConfigFileMode == (int)LandevelEnums.AppConfigFileMode.Inventory)
            {
                if (branchId == LoginUserSession._branchCodeId)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "You don't have any rights.");
                    return false;
                }
            }
            else return true;
        }
        /// <summary>
        /// Makes the same decision as the overload above, but shows no message.
        /// </summary>
        bool ValidUserOrNot(string branchId, bool isvalid)
        {
            if (LoginUserSession._appConfigFileMode == (int)LandevelEnums.AppConfigFileMode.Accounts || LoginUserSession._appConfigFileMode == (int)LandevelEnums.AppConfigFileMode.Inventory)
            {
                if (branchId == LoginUserSession._branchCodeId)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else return true;
        }

        /// <summary>
        /// Returns true only when the trimmed name is non-empty and no duplicate check fails. A
        /// null Name throws inside the try, which shows the error and returns false. Records with a
        /// GroupId other than 0 or 1 pass without duplicate checks.
        /// </summary>
        bool EnteredDataIsValid()
        {
            try
            {
                if (!string.IsNullOrEmpty(_viewModel._partyMstData.BaseData.Name.Trim()))
                {

                    if (_viewModel._partyMstData.BaseData.GroupId == 0)
                    {
                        if (_viewModel._partyMstData.GroupData.Id > 0)
                        {
                            if (MasterExists())
                            {
                                txtName.Focus();
                                return false;
                            }
                            if (LoginUserOptions.EnableMasterAlias)
                            {
                                if (MasterAliasExists())
                                {
                                    txtAlias.Focus();
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            // The condition is true when masterTypeId is Bank, Purchase,
                            // SpecialCategories, Cash, Stocks or GiftVoucher. Those types may be
                            // saved with no group and go on to the duplicate checks. Any other
                            // type without a group gets the "Select Group" warning.
                            if (!(masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.Bank) && masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.Purchase) 
                                && masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.SpecialCategories) && masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.Cash) 
                                && masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.Stocks)) || masterTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.GiftVoucher))
                            {
                                if (MasterExists())
                                {
                                    txtName.Focus();
                                    return false;
                                }
                                if (LoginUserOptions.EnableMasterAlias)
                                {
                                    if (MasterAliasExists())
                                    {
                                        txtAlias.Focus();
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                msh.MessageBox(LandevelEnums.MessageType.Warning, "Select Group");
                                comboGroup.Focus();
                                return false;
                            }                            
                        }                        
                    }
                    else if (_viewModel._partyMstData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())
                        {
                            txtName.Focus();
                            return false;
                        }
                        if (LoginUserOptions.EnableMasterAlias)
                        {
                            if (MasterAliasExists())
                            {
                                txtAlias.Focus();
                                return false;
                            }
                        }
                    }
                    return true;
                    
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Name should not be Empty");
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
            return false;
        }
        /// <summary>
        /// An empty or whitespace-only mobile number passes. Otherwise the trimmed value must pass
        /// the length check. A null MobileNo throws here, and no handler in this method catches it.
        /// </summary>
        bool MobileValidation()
        {
            string mobileNo = _viewModel._partyMstData.AddressData.MobileNo.Trim();
            if (!string.IsNullOrEmpty(mobileNo))
            {
                if (MobileNoValidation(mobileNo))
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Checks only the length, not whether the characters are digits, and spaces inside the
        /// value count toward it. With a setting of 10, "0123456789" passes and "+910123456789"
        /// fails. A setting of 0 or less turns the check off.
        /// </summary>
        bool MobileNoValidation(string mobileNo)
        {
            int mobileNoDigits = GetMobileNoDigits();
            if (mobileNoDigits > 0)
            {
                if (!string.IsNullOrEmpty(mobileNo))
                {
                    if (mobileNo.Length == mobileNoDigits)
                    {
                        return true;
                    }
                    else
                    {
                        new MSGHelper().MessageBox(LandevelEnums.MessageType.Warning, "Mobile No Digits Should Be Equals To '" + mobileNoDigits + "' Digits.");
                        return false;
                    }
                }
                else
                {
                    new MSGHelper().MessageBox(LandevelEnums.MessageType.Warning, "Mobile No Required.");
                    return false;
                }
            }
            else return true;
        }
        /// <summary>
        /// Reads the first row's MobileNoValidate value from the database each time validation
        /// runs. An empty or non-numeric result leaves digits at 0, which turns the mobile length
        /// check off.
        /// </summary>
        int GetMobileNoDigits()
        {
            int digits = 0;
            string query = @"select top(1) MobileNoValidate from dbo.CompanyDetails";
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                int.TryParse(result, out digits);
            }
            return digits;
        }
        /// <summary>
        /// Passes the name, type, edit flag and Id to the helper's duplicate check. Callers move
        /// focus to the name box when it returns true.
        /// </summary>
        bool MasterExists()
        {
            return new MstHelper().DuplicateMasterExists(_viewModel._partyMstData.BaseData.Name, _viewModel._partyMstData.BaseData.TypeId, editMode, _viewModel._partyMstData.BaseData.Id);
        }

        #endregion Save
        #endregion Master Save/Update
    }
}
