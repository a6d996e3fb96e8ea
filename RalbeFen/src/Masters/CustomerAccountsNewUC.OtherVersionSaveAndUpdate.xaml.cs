/*
 * Saves a customer account master, or a group of such masters, and keeps the on-screen account
 * tree and the group combo box in step with what was stored. A new record gets an id from
 * ch.GetMasterId, is checked section by section in the view model, and is sent as one XElement to
 * the InsupCustomerAccountMstDetails stored procedure through dch; the file-system variant writes
 * the same sections to paired XML files instead. On success a new AccountMstTreeViewItem is built
 * from _viewModel._partyMstData. It is added to the flat _accountMstTreeViewItemList that all id
 * lookups here search, and placed either under its group's tree node or at the root of
 * masterTreeView. Editing uses the same procedure, finds the existing node by id, rewrites its
 * data and moves it when the parent changed, and the editMode and isMaster fields are read here
 * and reset after a successful save.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;

using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;

using System;
using System.Collections.Generic;

using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for CustomerAccountsNewUC.xaml
    /// </summary>
    public partial class CustomerAccountsNewUC : UserControl, IMaster
    {
        /// <summary>
        /// Asks MstHelper whether the alias is already used, passing the master type, editMode and
        /// the current Id along with the alias.
        /// </summary>
        private bool MasterAliasExists()
        {
            bool exists = new MstHelper().DuplicateMasterCodeExists(_viewModel._partyMstData.Alias, _viewModel._partyMstData.BaseData.TypeId, editMode, _viewModel._partyMstData.BaseData.Id);

            return exists;
        }
        /// <summary>
        /// Inserts a new customer account master through the database and, when the procedure
        /// returns a positive id, mirrors the record into the tree. Returns 1 on that success and 0
        /// otherwise; on failure only the focus moves back to the name box and the form keeps its
        /// contents.
        /// </summary>
        private int SaveProcessForTheNewlyCreatedMst()
        {
            // parent_id stays 0, the root, unless a group with a positive id is chosen.
            int res = 0;
            long parent_id = 0;
            if (_viewModel._partyMstData.GroupData.Id > 0)
            {
                parent_id = _viewModel._partyMstData.GroupData.Id;
            }

            // The id from ch is set before the XElement is built, so the payload carries it; the
            // tree node later uses the id the procedure returns instead.
            _viewModel._partyMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._partyMstData.BaseData.TypeId = MasterTypeId;
            _viewModel._partyMstData.BaseData.ParentId = parent_id;

            // Each flag says whether that section holds valid input. The same flags decide which
            // sections go into the XElement and which are copied onto the tree node, so the stored
            // record and the node match.
            bool vAddCondition = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.AddressData);
            bool vdAddCondition = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.DeliveryAddressData);
            bool vPrefCondition = _viewModel.EnteredPreferencesDataIsValid();
            bool vRegCondition = _viewModel.EnteredRegistrationInfoDataIsValid();
            bool vCRMCondition = _viewModel.EnteredCustomerCRMInfoDataIsValid();


            // The result is a string; a positive integer means the row was stored and is taken as
            // the record's id.
            var result =  dch.GetResultFromDataBase(SPName.InsupCustomerAccountMstDetails.ToString(), 
                       _viewModel.PrepareCustomerAccountMstDataXElement(vPrefCondition, vAddCondition, vRegCondition, vdAddCondition,vCRMCondition),
                       TransType.CustomerAccountsNew.ToString());

            long number;

            // A non-numeric result, such as an error text, and a number of zero or less both leave
            // res at 0 and only refocus the name box.
            if (long.TryParse(result, out number))
            {
                if (number > 0) 
                {
                    if (!string.IsNullOrEmpty(result) )
                    {
                        // The node is filled from the view model's values rather than reread from
                        // the database, so it shows exactly what was submitted.
                        AccountMstTreeViewItem item = new AccountMstTreeViewItem(number, _viewModel._partyMstData.BaseData.Name);
                        item.PartyMstData.BaseData.TypeId = MasterTypeId;
                        item.PartyMstData.BaseData.ParentId = parent_id;
                        item.PartyMstData.VoucherSeriesText =  _viewModel._partyMstData.VoucherSeriesText;
                        item.PartyMstData.Alias = _viewModel._partyMstData.Alias;
                        item.PartyMstData.BaseData.Code = _viewModel._partyMstData.BaseData.Code;
                        item.PartyMstData.BaseData.Description = _viewModel._partyMstData.BaseData.Description;
                        item.PartyMstData.BaseData.GroupId = _viewModel._partyMstData.BaseData.GroupId;
                        item.PartyMstData.BaseData.RoleId = _viewModel._partyMstData.BaseData.RoleId;
                        // The path is made relative to the application folder by cutting off as
                        // many leading characters as the base directory has: with base C:\App\ and
                        // image C:\App\img\a.png the stored value is img\a.png. The image path
                        // must therefore start with that folder.
                        if (!string.IsNullOrEmpty(_viewModel._partyMstData.ImagePath))
                        {
                            string iPath = AppDomain.CurrentDomain.BaseDirectory;
                            string ipath = _viewModel._partyMstData.ImagePath.Remove(0, iPath.Length);
                            item.PartyMstData.ImagePath = ipath;
                        }
                        item.PartyMstData.WebLoginInfoData.LoginName = _viewModel._partyMstData.WebLoginInfoData.LoginName;
                        item.PartyMstData.WebLoginInfoData.LoginPassword = _viewModel._partyMstData.WebLoginInfoData.LoginPassword;

                        // Sections that failed validation are not copied and keep whatever the new
                        // node's PartyMstData starts with.
                        if (vAddCondition)
                        {
                            item.PartyMstData.AddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.AddressData);
                        }
                        if (vdAddCondition)
                        {
                            item.PartyMstData.DeliveryAddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.DeliveryAddressData);
                        }
                        if (vPrefCondition)
                        {
                            item.PartyMstData.PreferencesData = _viewModel.MasterPreferencesDataAddtoList();
                        }
                        if (vRegCondition)
                        {
                            item.PartyMstData.RegistrationInfoData = _viewModel.MasterRegistrationInfoDataAddtoList();
                        }
                        if (vCRMCondition)
                        {
                            item.PartyMstData.CustomerCRMInfoData = _viewModel.MasterCustomerCRMInfoDataAddtoList();
                        }
                        // Vehicle data is copied without a validity check, unlike the sections
                        // above.
                        item.PartyMstData.VehicleData = _viewModel.MasterVehicleDataAddtoList();
                        // Copies every row except the last: with 3 rows, i runs 1, 2, 3 and only
                        // rows 1 and 2 pass i < 3. An empty list or a single row copies nothing.
                        int i = 0;
                        foreach (ApplicableVoucherTypeData item1 in _viewModel._partyMstData.ApplicableVoucherTypeDataSource)
                        {
                            i++;
                            if (i < _viewModel._partyMstData.ApplicableVoucherTypeDataSource.Count)
                            {
                                item.PartyMstData.ApplicableVoucherTypeDataSource.Add(item1);
                            }
                        }
                        // Same rule as for the voucher types: the last store row is left out.
                        int stores_count = 0;
                        foreach (CustomerAccountsStoresData item1 in _viewModel._partyMstData.StoresDataSource)
                        {
                            stores_count++;
                            if (stores_count < _viewModel._partyMstData.StoresDataSource.Count)
                            {
                                item.PartyMstData.StoresDataSource.Add(item1);
                            }
                        }

                        // Product types are copied only when All is 0 and the source has rows;
                        // with any other All value the node gets the All flag and an empty list.
                        item.PartyMstData.ProductTypeData.All = _viewModel._partyMstData.ProductTypeData.All;
                        if (_viewModel._partyMstData.ProductTypeDataSource != null && _viewModel._partyMstData.ProductTypeDataSource.Count > 0 && _viewModel._partyMstData.ProductTypeData.All == 0)
                        {

                            // Here every row is copied, the last one included, since the counter
                            // never exceeds Count inside the loop.
                            int productTypes_count = 0;
                            foreach (CustomerAccountsProductTypeData item1 in _viewModel._partyMstData.ProductTypeDataSource)
                            {
                                productTypes_count++;
                                if (productTypes_count > _viewModel._partyMstData.ProductTypeDataSource.Count)
                                {
                                    break;
                                }

                                item.PartyMstData.ProductTypeDataSource.Add(item1);
                            }
                        }

                        // Publishes the new record's base data in
                        // LoginUserSession._newlyCreatedMstData; it is the same object the tree
                        // node holds.
                        LoginUserSession._newlyCreatedMstData = new CommonMstData();
                        LoginUserSession._newlyCreatedMstData = item.PartyMstData.BaseData;
                        // The flat list is what every id lookup in this class searches, so each
                        // node must be added here as well as into the visual tree.
                        _accountMstTreeViewItemList.Add(item);
                        // With a chosen group, the node becomes a child of that group's node when
                        // the group is found in the flat list.
                        if (_viewModel._partyMstData.GroupData.Id > 0)
                        {

                            List<AccountMstTreeViewItem> _lst = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(_viewModel._partyMstData.GroupData.Id)).ToList();

                            if (_lst != null && _lst.Count > 0)
                            {
                                AccountMstTreeViewItem groupItem = _lst[0];
                                groupItem.Items.Add(item);
                            }

                            // GroupId 1 marks the new record as a group itself: it is shown bold
                            // and added to GroupList under the returned id, so it can be chosen as
                            // a parent right away.
                            if (item.PartyMstData.BaseData.GroupId == 1)
                            {
                                item.FontWeight = System.Windows.FontWeights.Bold;
                                MstType Group_Data = new MstType();
                                Group_Data.Id = number;
                                Group_Data.Name = item.PartyMstData.BaseData.Name;
                                _viewModel.GroupList.Add(Group_Data);
                                // Setting ItemsSource to null first makes the ComboBox drop and
                                // rebuild its items; assigning the same list instance again alone
                                // would not refresh it.
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                            else
                            {
                                item.FontWeight = System.Windows.FontWeights.Normal;

                            }

                        }
                        else
                        {
                            // No group was chosen, so the lookup runs with a group id of 0 or
                            // less, and the node is then placed at the root of masterTreeView.
                            List<AccountMstTreeViewItem> _lst1 = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(_viewModel._partyMstData.GroupData.Id)).ToList();

                            if (_lst1 != null && _lst1.Count > 0)
                            {

                                AccountMstTreeViewItem groupItem = _lst1[0];
                                groupItem.Items.Add(item);
                            }
                            if (item.PartyMstData.BaseData.GroupId == 1)
                            {
                                item.FontWeight = System.Windows.FontWeights.Bold;
                                MstType Group_Data = new MstType();
                                Group_Data.Id = number;
                                Group_Data.Name = item.PartyMstData.BaseData.Name;
                                _viewModel.GroupList.Add(Group_Data);
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;

                            }
                            masterTreeView.Items.Add(item);
                        }

                        // isMaster only picks the wording of the message and is set back to true
                        // afterwards, so a group save needs it set again each time.
                        if (isMaster)
                        {
                            msh.MessageBox(MessageType.Confirmation, "Master Created Successfully.");
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Confirmation, "Group Created Successfully.");
                        }
                        isMaster = true;
                        item.IsSelected = false;
                        // ClearAllControls runs only after every value has been read from
                        // _viewModel, and focus returns to the name box for the next entry.
                        res = 1;
                        ClearAllControls();
                        txtName.Focus();
                    }
                }
                else
                {
                    // Reached when the procedure returned an id of zero or less.
                    txtName.Focus();
                }
            }
            else
            {
                txtName.Focus();
            }
            
            return res;
        }
        /// <summary>
        /// Outside edit mode, takes the node selected in masterTreeView as the group for the record
        /// being entered. If that node has a positive id and is not yet in GroupList, it is added
        /// and the combo is rebound; GroupData is then looked up from GroupList by the node's id.
        /// In edit mode or with nothing selected, nothing changes.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (!editMode)
            {
                if (masterTreeView.SelectedItem != null)
                {
                    AccountMstTreeViewItem item = (AccountMstTreeViewItem)masterTreeView.SelectedItem;

                    if (item != null)
                    {
                        if (item.PartyMstData.BaseData != null && item.PartyMstData.BaseData.Id > 0)
                        {
                            // Matching by id keeps the same group from being added to GroupList
                            // twice.
                            List<MstType>__lst_Group_Data = _viewModel.GroupList.Where(x => x.Id.Equals(item.PartyMstData.BaseData.Id)).ToList();
                            if (__lst_Group_Data != null &&__lst_Group_Data.Count == 0)
                            {

                                MstType new_Group_Data = new MstType(item.PartyMstData.BaseData.Id,item.PartyMstData.BaseData.Name);
                                _viewModel.GroupList.Add(new_Group_Data);
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }

                        }
                        // Runs whenever a node is selected, also when its base data id is not
                        // positive.
                        _viewModel._partyMstData.GroupData = new ListHelper().GetMstTypeDataByGivenList(item.PartyMstData.BaseData.Id,_viewModel.GroupList);

                    }
                }
            }
        }
        /// <summary>
        /// Creates a master without the database: each valid section is written as XML to a pair of
        /// files, a main one and one prefixed New, and a tree node is built with the id from ch.
        /// There is no result to check, so it always shows the success message and returns 1. The
        /// CRM section is neither validated nor saved here.
        /// </summary>
        private int SaveProcessForTheNewlyCreatedMstFileSystem()
        {
            int res = 0;
            long parent_id = 0;
            if (_viewModel._partyMstData.GroupData.Id > 0)
            {
                parent_id = _viewModel._partyMstData.GroupData.Id;
            }

            // The id from ch is final in this path; the tree node and GroupList use it directly.
            _viewModel._partyMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._partyMstData.BaseData.TypeId = MasterTypeId;
            _viewModel._partyMstData.BaseData.ParentId = parent_id;

            bool vAddCondition = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.AddressData);
            bool vdAddCondition = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.DeliveryAddressData);
            bool vPrefCondition = _viewModel.EnteredPreferencesDataIsValid();
            bool vRegCondition = _viewModel.EnteredRegistrationInfoDataIsValid();


            // Base data goes to both Mst.xml and NewMst.xml; the same element is written to each
            // file of the pair, as are the section elements below.
            System.Xml.Linq.XElement element = _viewModel.PrepareGeneralDataXElement();
            tvH.SaveGivenXElementDataByGivenTableName("Mst.xml", element);
            tvH.SaveGivenXElementDataByGivenTableName("NewMst.xml", element);

            // Voucher series text is written only when it is non-blank after trimming; it must not
            // be null, since Trim is called on it.
            if (!string.IsNullOrEmpty(_viewModel._partyMstData.VoucherSeriesText.Trim()))
            {
                System.Xml.Linq.XElement VSTelement = _viewModel.PrepareVoucherSeriesTextDataXElement().Element("VoucherSeriesTextData");
                tvH.SaveGivenXElementDataByGivenTableName("MstVoucherSeriesText.xml", VSTelement);
                tvH.SaveGivenXElementDataByGivenTableName("NewMstVoucherSeriesText.xml", VSTelement);
            }
            // Each Prepare...XElement result is reduced to its named child element, such as
            // AddressData, before saving, so the files receive that section element.
            if (vAddCondition)
            {
                System.Xml.Linq.XElement addelement = _viewModel.PrepareAddressDataXElement().Element("AddressData");
                tvH.SaveGivenXElementDataByGivenTableName("MstAddress.xml", addelement);
                tvH.SaveGivenXElementDataByGivenTableName("NewMstAddress.xml", addelement);
            }
            if (vdAddCondition)
            {
                System.Xml.Linq.XElement daddelement = _viewModel.PrepareDeliveryAddressDataXElement().Element("DeliveryAddressData");
                tvH.SaveGivenXElementDataByGivenTableName("MstDeliveryAddress.xml", daddelement);
                tvH.SaveGivenXElementDataByGivenTableName("NewMstDeliveryAddress.xml", daddelement);
            }
            if (vPrefCondition)
            {
                System.Xml.Linq.XElement prefelement = _viewModel.PreparePreferencesDataXElement().Element("PreferencesData");
                tvH.SaveGivenXElementDataByGivenTableName("MstPreferences.xml", prefelement);
                tvH.SaveGivenXElementDataByGivenTableName("NewMstPreferences.xml", prefelement);
            }
            if (vRegCondition)
            {
                System.Xml.Linq.XElement regelement = _viewModel.PrepareRegistrationInfoDataXElement().Element("RegistrationInfoData");
                tvH.SaveGivenXElementDataByGivenTableName("MstRegistrationInfo.xml", regelement);
                tvH.SaveGivenXElementDataByGivenTableName("NewMstRegistrationInfo.xml", regelement);
            }

            // Fewer fields are copied than in the database path: alias, role, image path, web
            // login and the voucher, store and product type lists keep the new node's defaults.
            AccountMstTreeViewItem item = new AccountMstTreeViewItem(_viewModel._partyMstData.BaseData.Id, _viewModel._partyMstData.BaseData.Name);
            item.PartyMstData.BaseData.TypeId = MasterTypeId;
            item.PartyMstData.BaseData.ParentId = parent_id;
            item.PartyMstData.VoucherSeriesText = _viewModel._partyMstData.VoucherSeriesText;
            item.PartyMstData.BaseData.Code = _viewModel._partyMstData.BaseData.Code;
            item.PartyMstData.BaseData.Description = _viewModel._partyMstData.BaseData.Description;
            item.PartyMstData.BaseData.GroupId = _viewModel._partyMstData.BaseData.GroupId;

            if (vAddCondition)
            {
                item.PartyMstData.AddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.AddressData);
            }
            if (vdAddCondition)
            {
                item.PartyMstData.DeliveryAddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.DeliveryAddressData);
            }
            if (vPrefCondition)
            {
                item.PartyMstData.PreferencesData = _viewModel.MasterPreferencesDataAddtoList();
            }
            if (vRegCondition)
            {
                item.PartyMstData.RegistrationInfoData = _viewModel.MasterRegistrationInfoDataAddtoList();
            }

            _accountMstTreeViewItemList.Add(item);
            if (_viewModel._partyMstData.GroupData.Id > 0)
            {

                // The chosen group must already be in the flat list: indexing [0] on an empty
                // match throws ArgumentOutOfRangeException, and this method has no catch.
                AccountMstTreeViewItem groupItem = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(_viewModel._partyMstData.GroupData.Id)).ToList()[0];
                groupItem.Items.Add(item);

                // Group records are made bold and registered in GroupList as in the database path,
                // but keyed by the local id.
                if (item.PartyMstData.BaseData.GroupId == 1)
                {
                    item.FontWeight = System.Windows.FontWeights.Bold;
                    MstType Group_Data = new MstType();
                    Group_Data.Id = _viewModel._partyMstData.BaseData.Id;
                    Group_Data.Name = item.PartyMstData.BaseData.Name;
                    _viewModel.GroupList.Add(Group_Data);
                    comboGroup.ItemsSource = null;
                    comboGroup.ItemsSource = _viewModel.GroupList;
                }
                else
                {
                    item.FontWeight = System.Windows.FontWeights.Normal;

                }

            }
            else
            {
                if (item.PartyMstData.BaseData.GroupId == 1)
                {
                    item.FontWeight = System.Windows.FontWeights.Bold;
                    MstType Group_Data = new MstType();
                    Group_Data.Id = _viewModel._partyMstData.BaseData.Id;
                    Group_Data.Name = item.PartyMstData.BaseData.Name;
                    _viewModel.GroupList.Add(Group_Data);
                    comboGroup.ItemsSource = null;
                    comboGroup.ItemsSource = _viewModel.GroupList;

                }
                else
                {
                    item.FontWeight = System.Windows.FontWeights.Normal;


                }

                // Without a group the node always goes to the root of the tree.
                masterTreeView.Items.Add(item);
            }

            // The message always speaks of a master, whatever isMaster holds, and isMaster is not
            // reset here.
            msh.MessageBox(MessageType.Confirmation, "Master Created Successfully.");
            item.IsSelected = false;
            res = 1;
            ClearAllControls();
            txtName.Focus();
            return res;
        }
        /// <summary>
        /// Saves edits to the master loaded in the view model and updates its existing tree node in
        /// place. The node is found in the flat list by BaseData.Id, and the database signals
        /// success with an empty or null result. Any exception, such as a missing node or a null
        /// text field reaching Trim, is caught, shown as an error message and yields 0.
        /// </summary>
        private int UpdateProcessForTheEditedMst()
        {
            int res = 0;
            try
            {
                // Throws when no node has this id, which ends in the catch below.
                AccountMstTreeViewItem item = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(_viewModel._partyMstData.BaseData.Id)).ToList()[0];
                // A record stored as a non-group takes the group chosen on the form as parent; a
                // group keeps the parent it already had, so the move step below never moves a
                // group.
                if (item.PartyMstData.BaseData.GroupId != 1)
                {
                    _viewModel._partyMstData.BaseData.ParentId = _viewModel._partyMstData.GroupData.Id;
                }
                else
                {
                    _viewModel._partyMstData.BaseData.ParentId = item.PartyMstData.BaseData.ParentId;
                }
                bool vAddCondition = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.AddressData);
                bool vdAddCondition = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.DeliveryAddressData);
                bool vPrefCondition = _viewModel.EnteredPreferencesDataIsValid();
                bool vRegCondition = _viewModel.EnteredRegistrationInfoDataIsValid();
                bool vCRMCondition = _viewModel.EnteredCustomerCRMInfoDataIsValid();

                // Same procedure and payload builder as the insert, with the edit transaction
                // type.
                var result = dch.GetResultFromDataBase(SPName.InsupCustomerAccountMstDetails.ToString(),
                        _viewModel.PrepareCustomerAccountMstDataXElement(vPrefCondition, vAddCondition, vRegCondition, vdAddCondition, vCRMCondition),
                        TransType.CustomerAccountsEdit.ToString());

                // Unlike the insert, success here is an empty or null result; any returned text
                // counts as failure and leaves the node unchanged.
                if (string.IsNullOrEmpty(result))
                {
                    // Header and name are trimmed before they reach the node, and every text field
                    // trimmed below must be non-null.
                    item.Header = _viewModel._partyMstData.BaseData.Name.Trim();

                    item.PartyMstData.BaseData.Name = _viewModel._partyMstData.BaseData.Name.Trim();
                    item.PartyMstData.VoucherSeriesText = _viewModel._partyMstData.VoucherSeriesText.Trim();
                    item.PartyMstData.Alias = _viewModel._partyMstData.Alias.Trim();
                    item.PartyMstData.BaseData.Code = _viewModel._partyMstData.BaseData.Code.Trim();
                    item.PartyMstData.BaseData.Description = _viewModel._partyMstData.BaseData.Description.Trim();
                    item.PartyMstData.BaseData.TypeId = _viewModel._partyMstData.BaseData.TypeId;
                    item.PartyMstData.GroupData = _viewModel._partyMstData.GroupData;
                    item.PartyMstData.BaseData.GroupId = _viewModel._partyMstData.BaseData.GroupId;
                    item.PartyMstData.BaseData.RoleId = _viewModel._partyMstData.BaseData.RoleId;
                    if (!string.IsNullOrEmpty(_viewModel._partyMstData.ImagePath))
                    {
                        string iPath = AppDomain.CurrentDomain.BaseDirectory;
                        string ipath = _viewModel._partyMstData.ImagePath.Remove(0, iPath.Length);
                        item.PartyMstData.ImagePath = ipath;
                    }
                    item.PartyMstData.WebLoginInfoData.LoginName = _viewModel._partyMstData.WebLoginInfoData.LoginName.Trim();
                    item.PartyMstData.WebLoginInfoData.LoginPassword = _viewModel._partyMstData.WebLoginInfoData.LoginPassword.Trim();

                    // The node's lists are cleared and refilled, dropping the last source row as
                    // in the insert; with one source row the list ends up empty.
                    item.PartyMstData.ApplicableVoucherTypeDataSource.Clear();
                    int i = 0;
                    foreach (ApplicableVoucherTypeData item1 in _viewModel._partyMstData.ApplicableVoucherTypeDataSource)
                    {
                        i++;
                        if (i < _viewModel._partyMstData.ApplicableVoucherTypeDataSource.Count)
                        {
                            item.PartyMstData.ApplicableVoucherTypeDataSource.Add(item1);
                        }
                    }
                    int stores_count = 0;
                    item.PartyMstData.StoresDataSource.Clear();
                    foreach (CustomerAccountsStoresData item1 in _viewModel._partyMstData.StoresDataSource)
                    {
                        stores_count++;
                        if (stores_count < _viewModel._partyMstData.StoresDataSource.Count)
                        {
                            item.PartyMstData.StoresDataSource.Add(item1);
                        }
                    }
                    // Products are refreshed too, which the insert path does not copy.
                    int products_count = 0;
                    item.PartyMstData.ProductsDataSource.Clear();
                    foreach (CustomerAccountsProductsData item1 in _viewModel._partyMstData.ProductsDataSource)
                    {
                        products_count++;
                        if (products_count < _viewModel._partyMstData.ProductsDataSource.Count)
                        {
                            item.PartyMstData.ProductsDataSource.Add(item1);
                        }
                    }
                    // Product types are cleared even when All is nonzero or the source is empty,
                    // so in those cases the node ends with no product types.
                    item.PartyMstData.ProductTypeData.All = _viewModel._partyMstData.ProductTypeData.All;
                    int productTypes_count = 0;
                    item.PartyMstData.ProductTypeDataSource.Clear();
                    if (_viewModel._partyMstData.ProductTypeDataSource != null && _viewModel._partyMstData.ProductTypeDataSource.Count > 0 && _viewModel._partyMstData.ProductTypeData.All == 0)
                    {
                        foreach (CustomerAccountsProductTypeData item1 in _viewModel._partyMstData.ProductTypeDataSource)
                        {
                            productTypes_count++;
                            if (productTypes_count > _viewModel._partyMstData.ProductTypeDataSource.Count)
                            {
                                break;
                            }
                            item.PartyMstData.ProductTypeDataSource.Add(item1);
                        }
                    }

                    // The node still holds its old ParentId here, so this compares old and new
                    // parent. Example: moving from group 12 to group 15 removes the node from
                    // group 12's children and adds it under group 15.
                    if (item.PartyMstData.BaseData.ParentId != _viewModel._partyMstData.BaseData.ParentId)
                    {
                        // An old parent that is not in the flat list means the node sat at the
                        // root of the tree.
                        List<AccountMstTreeViewItem> _lstItems = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(item.PartyMstData.BaseData.ParentId)).ToList();
                        if (_lstItems.Count > 0)
                        {
                            _lstItems[0].Items.Remove(item);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(item);
                        }


                        List<AccountMstTreeViewItem> _lstRemovedItems = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(_viewModel._partyMstData.BaseData.ParentId)).ToList();
                        // When the new parent is not in the flat list, the node is put at the root
                        // only if BaseData.Group.Id is 0; otherwise it stays out of the visible
                        // tree.
                        if (_lstRemovedItems.Count > 0)
                        {
                            _lstRemovedItems[0].Items.Add(item);
                        }
                        else if (_viewModel._partyMstData.BaseData.Group.Id == 0)
                        {
                            masterTreeView.Items.Add(item);
                        }
                    }

                    // The node's ParentId is updated only now, after the move. For a group record
                    // it stays as it was, and the GroupList entry with the same id is renamed so
                    // the combo shows the new name.
                    if (item.PartyMstData.BaseData.GroupId != 1)
                    {
                        item.PartyMstData.BaseData.ParentId = _viewModel._partyMstData.GroupData.Id;
                    }
                    else
                    {
                        List<MstType> _lstGroups = _viewModel.GroupList.Where(x => x.Id.Equals(item.PartyMstData.BaseData.Id)).ToList();
                        if (_lstGroups != null && _lstGroups.Count > 0)
                        {
                            _lstGroups[0].Name = item.PartyMstData.BaseData.Name;
                        }
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;

                    }


                    // Unlike the insert, sections that fail validation are replaced with empty
                    // objects, so data removed on the form is removed from the node as well.
                    if (vAddCondition)
                    {
                        item.PartyMstData.AddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.AddressData);
                    }
                    else
                    {
                        item.PartyMstData.AddressData = new AccountAddressData();
                    }
                    if (vdAddCondition)
                    {
                        item.PartyMstData.DeliveryAddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.DeliveryAddressData);
                    }
                    else
                    {
                        item.PartyMstData.DeliveryAddressData = new AccountAddressData();
                    }
                    if (vPrefCondition)
                    {
                        item.PartyMstData.PreferencesData = _viewModel.MasterPreferencesDataAddtoList();
                    }
                    else
                    {
                        item.PartyMstData.PreferencesData = new AccountPreferencesData();
                    }

                    // Vehicle data is refreshed without a validity check.
                    item.PartyMstData.VehicleData = _viewModel.MasterVehicleDataAddtoList();
                    if (vRegCondition)
                    {
                        item.PartyMstData.RegistrationInfoData = _viewModel.MasterRegistrationInfoDataAddtoList();
                    }
                    else
                    {
                        item.PartyMstData.RegistrationInfoData = new AccountRegistrationInfoData();
                    }
                    if (vCRMCondition)
                    {
                        item.PartyMstData.CustomerCRMInfoData = _viewModel.MasterCustomerCRMInfoDataAddtoList();
                    }
                    else
                    {
                        item.PartyMstData.CustomerCRMInfoData = new CustomerCRMInfoData();
                    }

                    // As in the insert, isMaster only chooses the wording and is reset to true
                    // afterwards.
                    if (isMaster)
                    {
                        msh.MessageBox(MessageType.Confirmation, "Master Updated Successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Confirmation, "Group Updated Successfully.");
                    }

                    // Clearing the id and editMode puts the form back into the state used for new
                    // records before the controls are cleared.
                    _viewModel._partyMstData.BaseData.Id = 0;
                    editMode = false;
                    isMaster = true;
                    item.IsSelected = false;
                    res = 1;
                    ClearAllControls();
                }
                else
                {
                    // A non-empty result keeps the entered values on the form and returns focus to
                    // the name box.
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, and res stays 0.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return res;
        }
    }
}
