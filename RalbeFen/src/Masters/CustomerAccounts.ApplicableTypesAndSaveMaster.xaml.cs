/*
 * Supports the customer-account master screen: it pairs combo boxes with their view-model lists,
 * keeps the stores and applicable voucher type grids editable, builds the account tree and saves
 * the account. Both grids add a blank row after a row edit only when their check method returns
 * false, and both number row headers from 1. Tree items come from a database result or from
 * "Mst.xml", are parsed into AccountMstTreeViewItem objects, and are then attached under parents,
 * with _treeList recording every item added. SaveMaster first adjusts the name in branch modes 4
 * and 5, then runs the name, mobile and required-field checks, then the branch-rights check, and
 * only then inserts or updates.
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
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for CustomerAccounts.xaml
    /// </summary>
    public partial class CustomerAccounts : UserControl, IMaster
    {

        #region Get Master ComboBox And  Relative Lists

        /// <summary>
        /// Maps each combo box to the view-model list that supplies its items; comboState and
        /// comboDeliveryState share StatesList. Each key must be a different ComboBox, because
        /// Dictionary.Add throws ArgumentException on a repeated key.
        /// </summary>
        private Dictionary<ComboBox, IEnumerable<Object>> GetMasterComboBoxAndRelativeLists()
        {
            Dictionary<ComboBox, IEnumerable<Object>> list = new Dictionary<ComboBox, IEnumerable<object>>();
            list.Add(comboReferedBy, _viewModel.ReferedByCustomersList);
            list.Add(comboPriceList, _viewModel.PriceListList);
            list.Add(comboAgent, _viewModel.AgentList);
            list.Add(comboTransporter, _viewModel.TransporterList);
            list.Add(comboDiscStructure, _viewModel.DiscStructueList);
            list.Add(comboCurrency, _viewModel.CurrencyList);
            list.Add(comboTaxClass, _viewModel.TaxClassList);
            list.Add(comboExecutive, _viewModel.ExecutiveList);
            list.Add(comboGroup, _viewModel.GroupList);
            list.Add(comboGender, _viewModel.GenderList);
            list.Add(comboMartialStatus, _viewModel.MartialStatusList);
            list.Add(comboModel, _viewModel.ModelList);
            list.Add(comboColor, _viewModel.ColorList);
            list.Add(comboVehicleType, _viewModel.VariantList);
            list.Add(comboState, _viewModel.StatesList);
            list.Add(comboDeliveryState, _viewModel.StatesList);
            list.Add(comboGSTRegType, _viewModel.GstRegTypeList);

            return list;
        }

        #endregion

        #region Custom Master
        #region ApplicableVoucherType

        private void ApplicableVoucherTypeData()
        {
        }
        /// <summary>
        /// Binds the stores grid to StoresDataSource and hooks the handlers that number rows and
        /// add a new row once an edit ends.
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
        /// A blank CustomerAccountsStoresData row is appended, and focus moves to its first cell,
        /// only when CanAddNewRowForStores returns false; when it returns true the grid is left as
        /// it is.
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
            // GetIndex is zero-based, so the first row shows header "1", the second "2", and so
            // on.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgapplicableVoucherTypes_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void dgapplicableVoucherTypes_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgapplicableVoucherTypesRowEditEndingProcess(sender as DataGrid, e);

        }
        /// <summary>
        /// Works like the stores grid: a blank ApplicableVoucherTypeData row is appended and
        /// focused only when VerifytheVoucherTypes returns false, meaning it found no problem on
        /// the row that last set the flag.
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
        /// Marks each row with ErrorLabel and ToolTip and returns the flag set by the last row that
        /// changed it. A unique id above 0 sets false, an id of 0 or less sets true, and a repeated
        /// id sets true only from its second occurrence onward. Example with ids [5,5,0]: row 1
        /// leaves the flag false, row 2 gets "*" and "There is Same Voucher Type" and sets true,
        /// and row 3 sets true, then has its marker cleared as the last row. The method returns
        /// true, so no new row is added.
        /// </summary>
        public bool VerifytheVoucherTypes()
        {
            bool isDuplicate = false;
            int count = 0;
            foreach (ApplicableVoucherTypeData taxesData in _viewModel._partyMstData.ApplicableVoucherTypeDataSource)
            {
                // results is drawn from the same collection and so includes taxesData itself;
                // Count is always at least 1, and a value above 1 means another row shares this
                // id.
                List<ApplicableVoucherTypeData> results =
                        _viewModel._partyMstData.ApplicableVoucherTypeDataSource.Where(x => x.VoucherType.Id.Equals(taxesData.VoucherType.Id)).ToList();
                if (taxesData.VoucherType.Id > 0 && results.Count <= 1)
                {
                    isDuplicate = false;
                    taxesData.ErrorLabel = "";
                    taxesData.ToolTip = "";
                }
                else if (!(taxesData.VoucherType.Id > 0))
                {
                    isDuplicate = true;
                    taxesData.ErrorLabel = "*";
                    taxesData.ToolTip = "Voucher Type should not be Empty";
                }
                else if (results.Count > 1)
                {
                    // countVH ends as this row's 1-based position among the rows with the same id.
                    // A value of 1 (the first occurrence) changes neither the flag nor this row's
                    // existing label.
                    int countVH = 0, i = 0;
                    foreach (ApplicableVoucherTypeData taxD in results)
                    {
                        i++;
                        if (taxD == taxesData)
                        {
                            countVH = i;
                        }
                    }
                    if (countVH > 1)
                    {
                        isDuplicate = true;
                        taxesData.ErrorLabel = "*";
                        taxesData.ToolTip = "There is Same Voucher Type";
                    }
                }
                else
                {
                    isDuplicate = true;
                }
                count++;
                // On the final iteration, a last row with no voucher type (the blank entry row)
                // has its marker cleared. isDuplicate is not reset, so the empty row still makes
                // the method return true.
                if (count == _viewModel._partyMstData.ApplicableVoucherTypeDataSource.Count)
                {
                    var last = _viewModel._partyMstData.ApplicableVoucherTypeDataSource[_viewModel._partyMstData.ApplicableVoucherTypeDataSource.Count - 1];
                    if (!(last.VoucherType.Id > 0))
                    {
                        last.ErrorLabel = "";
                        last.ToolTip = "";
                    }
                }
            }
            return isDuplicate;
        }
        #endregion

        #endregion
        #region MstL Loading From TreeView

        /// <summary>
        /// Loads tree items from the database. The request is &lt;Mst&gt;&lt;MstData
        /// TypeId=…/&gt;&lt;/Mst&gt;, plus one GroupData element for each configured group id. When
        /// group ids are configured it calls DtGetMstTree, otherwise DtGetMstTreeByType. Any
        /// exception is shown as an error message, and the items parsed before the failure are
        /// still returned.
        /// </summary>
        private List<AccountMstTreeViewItem> GetMstTreeViewItemList()
        {
            List<AccountMstTreeViewItem> AccountMstTreeViewItemList = new List<AccountMstTreeViewItem>();

            try
            {
                XElement mstXEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));
                string resultAS = string.Empty;

                MstHelper mstHelper = new MstHelper();
                // gorupconfigList is a field. AddingMstTreeViewItemsToTreeView and its helpers
                // read it later to choose parents and the child-building mode, so this call must
                // come before the tree is filled.
                gorupconfigList = mstHelper.GetGroupDefaultValue(dataXEle);
                if (gorupconfigList != null && gorupconfigList.Count > 0)
                {
                    foreach (var item in gorupconfigList)
                    {
                        mstXEle.Add(new XElement("GroupData", new XAttribute("MstId", item)));


                    }
                    resultAS = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.DtGetMstTree.ToString(), mstXEle,
                             LandevelEnums.TransType.SaveMaster.ToString());
                }
                else
                {
                    resultAS = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.DtGetMstTreeByType.ToString(), mstXEle,
                     LandevelEnums.TransType.SaveMaster.ToString());
                }
                // An empty or null result skips parsing, and the method returns an empty list.
                if (!string.IsNullOrEmpty(resultAS))
                {
                    XElement resultedXEle = XElement.Parse(resultAS);

                    foreach (var resultEle in resultedXEle.Elements())
                    {
                        // Each child element of the result must have a TypeId attribute. If it is
                        // missing, .Value throws, the catch below shows the message, and later
                        // elements are not read.
                        int masterTypeId = Convert.ToInt32(resultEle.Attribute("TypeId").Value);
                        AccountMstTreeViewItem AccountMstTreeViewItem = new MstTreeBindingHelper()
                            .GetCustomerAccountMstTreeViewItem(resultEle, masterTypeId);
                        AccountMstTreeViewItemList.Add(AccountMstTreeViewItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }

            return AccountMstTreeViewItemList;
        }

        /// <summary>
        /// File-based counterpart of GetMstTreeViewItemList. It reads the elements of "Mst.xml"
        /// whose TypeId matches masterTypeId and builds each item with
        /// GetCustomerAccountMstTreeViewItemTrailVersion. Errors are shown and the items built so
        /// far are returned.
        /// </summary>
        private List<AccountMstTreeViewItem> GetMstTreeViewItemListFileSystem()
        {
            List<AccountMstTreeViewItem> AccountMstTreeViewItemList = new List<AccountMstTreeViewItem>();

            try
            {
                List<XElement> xEle = new TrailVersionHelper().GetXElementListDataByGivenTableNameandAttribute(
                    "Mst.xml",
                    "TypeId",
                    masterTypeId.ToString());

                if (xEle.Count > 0)
                {
                    foreach (var resultEle in xEle)
                    {
                        int masterTypeId = Convert.ToInt32(resultEle.Attribute("TypeId").Value);

                        AccountMstTreeViewItem msty = new MstTreeBindingHelper()
                            .GetCustomerAccountMstTreeViewItemTrailVersion(resultEle, masterTypeId);

                        AccountMstTreeViewItemList.Add(msty);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
                return AccountMstTreeViewItemList;
            }

            return AccountMstTreeViewItemList;
        }
        /// <summary>
        /// _treeList is always cleared here. When _accountMstTreeViewItemList is null or empty the
        /// TreeView itself is not cleared, because Items.Clear is only called inside
        /// AddingMstTreeViewItemsToTreeView.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView)
        {
            _treeList.Clear();

            if (_accountMstTreeViewItemList != null && _accountMstTreeViewItemList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView);
            }
        }

        /// <summary>
        /// Chooses the top-level items and attaches their children. With configured groups, the
        /// parents are the items whose Id matches a configured id, in configuration order, and
        /// their children are added one level deep. Without groups, the parents are the items with
        /// ParentId 0 and their children are added recursively. Items with a non-zero GroupId are
        /// shown bold and the rest normal.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView)
        {
            try
            {
                treeView.Items.Clear();

                List<AccountMstTreeViewItem> parentList = new List<AccountMstTreeViewItem>();

                if (gorupconfigList != null && gorupconfigList.Count > 0)
                {
                    foreach (var item in gorupconfigList)
                    {
                        // Where searches the full list each time, so a group id listed twice adds
                        // the same item twice to parentList; the _treeList check below keeps it
                        // out of the tree a second time.
                        parentList.AddRange(_accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(item)).ToList());
                    }
                }
                else
                    parentList = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.ParentId.Equals(0)).ToList();

                foreach (AccountMstTreeViewItem parentItem in parentList)
                {
                    // Inactive parents are skipped with their whole subtree. A parent whose Id is
                    // already in _treeList, whether added as a parent or as a child, is also
                    // skipped.
                    if (parentItem.PartyMstData.BaseData.Inactive == 0 && !_treeList.Any(z => z.PartyMstData.BaseData.Id == parentItem.PartyMstData.BaseData.Id))
                    {
                        treeView.Items.Add(parentItem);

                        _treeList.Add(parentItem);

                        List<AccountMstTreeViewItem> childList = _accountMstTreeViewItemList.Where(
                            x => x.PartyMstData.BaseData.ParentId.Equals(parentItem.PartyMstData.BaseData.Id)).ToList();

                        if (childList != null && childList.Count > 0)
                        {
                            if (gorupconfigList != null && gorupconfigList.Count > 0)
                                AddingMstChildItemsToParentTreeViewItem(parentItem, childList);
                            else
                                AddingChildItemsToParentTreeViewItem(parentItem, childList);
                        }
                        if (parentItem.PartyMstData.BaseData.GroupId == 0)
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
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }



        }

        /// <summary>
        /// Group-mode child builder. It attaches only direct children that are active and have
        /// GroupId 0, sets all of them to normal weight, and does not descend further.
        /// </summary>
        private void AddingMstChildItemsToParentTreeViewItem(AccountMstTreeViewItem parentItem, List<AccountMstTreeViewItem> childList)
        {
            try
            {
                // Clearing first keeps a reload from adding the same children to this parent
                // again.
                parentItem.Items.Clear();

                foreach (AccountMstTreeViewItem item in childList)
                {
                    if (item.PartyMstData.BaseData.Inactive == 0 && item.PartyMstData.BaseData.GroupId == 0)
                    {
                        parentItem.Items.Add(item);

                        _treeList.Add(item);

                        item.FontWeight = System.Windows.FontWeights.Normal;
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Recursive child builder for the non-group mode. It adds each active child, records it in
        /// _treeList, then finds that child's own children by ParentId in the full list and
        /// recurses depth-first. An inactive child hides its whole subtree. ParentId links must
        /// form a tree, because a cycle would recurse without end.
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

                        List<AccountMstTreeViewItem> childItemsList = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.ParentId.Equals(item.PartyMstData.BaseData.Id)).ToList();
                        if (childItemsList != null && childItemsList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childItemsList);
                        }
                        if (item.PartyMstData.BaseData.GroupId == 0)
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
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        #endregion

        #region Save Master

        /// <summary>
        /// Returns the value from the insert or update path, or 0 when the name, mobile,
        /// required-field or branch-rights checks stop the save.
        /// </summary>
        public int SaveMaster()
        {
            
            // In branch modes 4 and 5 a new account always gets the login branch id as BranchId
            // and, unless the name already ends with it, appended to its name after a space, e.g.
            // "Ravi" with branch "B01" is saved as "Ravi B01". This runs before validation, so the
            // duplicate-name check sees the suffixed name.
            if((LoginUserSession._appConfigFileMode == 5 || LoginUserSession._appConfigFileMode == 4) && !editMode)
            {
                _viewModel._partyMstData.PreferencesData.BranchId = LoginUserSession._branchCodeId;
                if (!(_viewModel._partyMstData.BaseData.Name ?? string.Empty).EndsWith(" " + _viewModel._partyMstData.PreferencesData.BranchId))
                    _viewModel._partyMstData.BaseData.Name = _viewModel._partyMstData.BaseData.Name + " "+_viewModel._partyMstData.PreferencesData.BranchId ;
            }
            else if(editMode && !string.IsNullOrEmpty(_viewModel._partyMstData.BaseData.Name) && (LoginUserSession._appConfigFileMode == 5 || LoginUserSession._appConfigFileMode == 4 ))
            {
                // In edit mode the last space-separated word of the name is compared with the
                // record's BranchId. The suffix is appended only when that word differs and the
                // record belongs to the login branch. Example: "Ravi" with BranchId and login
                // branch both "B01" becomes "Ravi B01", while "Ravi B01" is left unchanged.
                string[] names = _viewModel._partyMstData.BaseData.Name.Split(' ');
                if (names != null && names.Count()>0)
                {
                   if( names[names.Count() - 1] != _viewModel._partyMstData.PreferencesData.BranchId && _viewModel._partyMstData.PreferencesData.BranchId == LoginUserSession._branchCodeId)
                    {
                        _viewModel._partyMstData.BaseData.Name = _viewModel._partyMstData.BaseData.Name + " " + LoginUserSession._branchCodeId;
                    }

                }
            }
            // Data validation runs before the branch-rights check, so name, mobile and
            // required-field warnings appear before any rights warning.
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
        /// The checks run in this order: name and duplicates, then mobile length, then required
        /// fields on the General panel and on each visible tab's panel. The method stops at the
        /// first failing panel, and panels of hidden tabs are not checked.
        /// </summary>
        private bool DoMasterValidation()
        {
            bool masterDataIsValid = false;

            if (EnteredDataIsValid())
            {
                if (MobileValidation())
                {
                    List<object> controlList = new List<object>();

                    controlList.Add(wpGeneral);

                    if (preferencesTabItem.Visibility == System.Windows.Visibility.Visible)
                        controlList.Add(wpPreferences);

                    if (addressTabItem.Visibility == System.Windows.Visibility.Visible)
                        controlList.Add(wpAddress);

                    if (deliveryAddressTabItem.Visibility == System.Windows.Visibility.Visible)
                        controlList.Add(wpDeliveryAddress);

                    if (registrationInfoTabItem.Visibility == System.Windows.Visibility.Visible)
                        controlList.Add(wpRegistrationInfo);

                    if (personalInfoTabItem.Visibility == System.Windows.Visibility.Visible)
                        controlList.Add(wpPersonalInfo);

                    if (vehicleTabItem.Visibility == System.Windows.Visibility.Visible)
                        controlList.Add(wpVehicle);

                    if (webLoginInfoTabItem.Visibility == System.Windows.Visibility.Visible)
                        controlList.Add(wpWebLoginInfo);
                    if (hotelCustomerCRMInfoTabItem.Visibility == System.Windows.Visibility.Visible)
                        controlList.Add(wphotelCustomerInfo);
                 

                    foreach (object ele in controlList)
                    {
                        if (!mch.DoUserRequiredHeaderValidation(ele))
                            return false;
                    }

                    masterDataIsValid = true;
                }
            }

            return masterDataIsValid;
        }
        /// <summary>
        /// In app modes 4 and 5, a record passes only if its branch id equals the login branch;
        /// otherwise a warning is shown and false is returned. Every other mode always passes.
        /// </summary>
        private bool ValidUserOrNot(string branchId)
        {
            if (LoginUserSession._appConfigFileMode == 5 || LoginUserSession._appConfigFileMode == 4)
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
            return true;
        }
        /// <summary>
        /// Makes the same decision as the one-argument overload, but shows no warning; isvalid does
        /// not affect the result.
        /// </summary>
        private bool ValidUserOrNot(string branchId,bool isvalid)
        {
            if (LoginUserSession._appConfigFileMode == 5 || LoginUserSession._appConfigFileMode == 4)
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
            return true;
        }
        /// <summary>
        /// Checks that the name is not blank and that the name, and the alias when
        /// EnableMasterAlias is on, are not duplicates; the field at fault gets focus. GroupId 0
        /// requires a selected group unless the type is exempt. GroupId 1 goes straight to the
        /// duplicate checks, and any other GroupId passes without them. A null Name makes Trim
        /// throw; the catch shows the error and the method returns false.
        /// </summary>
        private bool EnteredDataIsValid()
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
                            else
                            {
                                if (LoginUserOptions.EnableMasterAlias)
                                {
                                    if (MasterAliasExists())
                                    {
                                        txtAlias.Focus();
                                        return false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // This condition holds when masterTypeId is BinAlloc, Bank, Divisions,
                            // CompanyDetails, PriceList or LotAlloc. Only those types may be saved
                            // without a group; any other type gets the "Select Group" warning.
                            if (!(masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.BinAlloc) &&
                                masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.Bank) &&
                                masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.Divisions) &&
                                masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.CompanyDetails) &&
                                masterTypeId != Convert.ToInt32(LandevelEnums.MstTypeId.PriceList)) ||
                                masterTypeId == Convert.ToInt32(LandevelEnums.MstTypeId.LotAlloc))
                            {
                                if (MasterExists())
                                {
                                    txtName.Focus();
                                    return false;
                                }
                                else
                                {
                                    if (LoginUserOptions.EnableMasterAlias)
                                    {
                                        if (MasterAliasExists())
                                        {
                                            txtAlias.Focus();
                                            return false;
                                        }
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
                        else
                        {
                            if (LoginUserOptions.EnableMasterAlias)
                            {
                                if (MasterAliasExists())
                                {
                                    txtAlias.Focus();
                                    return false;
                                }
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
        /// A blank or whitespace-only mobile number passes without a length check. Any other value
        /// is trimmed and passed to MobileNoValidation.
        /// </summary>
        private bool MobileValidation()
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
        /// Checks only the string length against the digit count from GetMobileNoDigits. For
        /// example, with a setting of 10, "9876543210" passes and "987654321" fails with a warning.
        /// A setting of 0 or less turns the check off, and an empty number is rejected only when
        /// the check is on.
        /// </summary>
        public bool MobileNoValidation(string mobileNo)
        {

            int digitToValidate = GetMobileNoDigits();
            if (digitToValidate > 0)
            {
                if (!string.IsNullOrEmpty(mobileNo))
                {
                    if (mobileNo.Length == digitToValidate)
                    {
                        return true;
                    }
                    else
                    {
                        MSGHelper msh = new MSGHelper();
                        msh.MessageBox(LandevelEnums.MessageType.Warning,"Mobile No Digits Should Be Equals To '" + digitToValidate + "' Digits.");
                        return false;
                    }

                }
                else
                {
                    MSGHelper msh = new MSGHelper();
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Mobile No Required.");
                    return false;
                    
                }
            }
            else
                return true;
        }
        /// <summary>
        /// Runs a database query on every call and reads MobileNoValidate from the first
        /// CompanyDetails row. An empty result, or text that int.TryParse cannot parse, leaves the
        /// value at 0, which turns the mobile length check off.
        /// </summary>
        public int GetMobileNoDigits()
        {
            int digitToValidate = 0;
            string query = "select top(1) MobileNoValidate from dbo.CompanyDetails";
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {

                int.TryParse(result, out digitToValidate);
            }
            return digitToValidate;

        }
        /// <summary>
        /// Passes the name, type id, edit flag and record id to MstHelper.DuplicateMasterExists. A
        /// true result makes EnteredDataIsValid stop the save and focus the name box.
        /// </summary>
        private bool MasterExists()
        {
            return new MstHelper().DuplicateMasterExists(_viewModel._partyMstData.BaseData.Name,
                _viewModel._partyMstData.BaseData.TypeId, editMode, _viewModel._partyMstData.BaseData.Id);
        }

        /// <summary>
        /// Same duplicate lookup as MasterExists, but for the alias through
        /// DuplicateMasterCodeExists. It is only called when EnableMasterAlias is on, and a true
        /// result focuses the alias box.
        /// </summary>
        private bool MasterAliasExists()
        {
            return new MstHelper().DuplicateMasterCodeExists(_viewModel._partyMstData.Alias,
                _viewModel._partyMstData.BaseData.TypeId, editMode, _viewModel._partyMstData.BaseData.Id);
        }

        #endregion
    }

}
