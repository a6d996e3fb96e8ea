/*
 * Saves customer account masters and keeps the on-screen tree in step with what was saved. New
 * records are either sent as one XElement to a stored procedure with an insert flag, or written as
 * XML fragments to paired files. Edits go to the same procedure with an update flag. Each save
 * path first checks which optional sections (addresses, preferences, registration and, on the
 * database paths, CRM) hold valid data, and includes only those. After a successful save the
 * entered data in _viewModel._partyMstData is copied onto an AccountMstTreeViewItem, which is kept
 * in _accountMstTreeViewItemList and placed under its group's node or at the tree root, while
 * groups are created or renamed through a CommonGroupMasterUC dialog and recorded in
 * _viewModel.GroupList, which feeds comboGroup.
 */
using DevExpress.Xpf.Grid;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using TalleTor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using PrivoLia;
using FensaLia;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for CustomerAccounts.xaml
    /// </summary>
    public partial class CustomerAccounts : UserControl, IMaster
    {
        #region Save_Process

        /// <summary>
        /// Inserts a new customer through the database and, when the procedure answers with a
        /// positive id, builds the matching tree node. It returns 1 in that case and 0 otherwise.
        /// </summary>
        private int SaveProcessForTheNewlyCreatedMst()
        {
            int results = 0;

            long parentId = 0;

            // A selected group with a positive Id becomes the parent; otherwise the parent stays 0
            // and the record goes at the tree root.
            if (_viewModel._partyMstData.GroupData.Id > 0)
            {
                parentId = _viewModel._partyMstData.GroupData.Id;
            }


            // Id, type and parent are written onto the view-model data before the XElement is
            // built, so the prepared XML carries them.
            _viewModel._partyMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._partyMstData.BaseData.TypeId = MasterTypeId;
            _viewModel._partyMstData.BaseData.ParentId = parentId;


            // Each flag records whether a section holds valid entries. The same flags decide what
            // goes into the XML and, after success, what is copied onto the tree node, so the two
            // stay consistent.
            var ei = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.AddressData);
            var di = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.DeliveryAddressData);
            var epd = _viewModel.EnteredPreferencesDataIsValid();
            var erd = _viewModel.EnteredRegistrationInfoDataIsValid();
            var cd = _viewModel.EnteredCustomerCRMInfoDataIsValid();            

            XElement xelem = _viewModel.PrepareCustomerAccountMstDataXElement(epd, ei, erd, di, cd);
            // The procedure's reply comes back as a string, and the insert flag tells it which
            // operation to run.
            string rv = dch.GetResultFromDataBase(SPName.Fusil_SP.ToString(), xelem, TransType.Insert.ToString());
            long returnValue;



            // Success needs a reply that parses as a positive long. For example, "42" gives a node
            // with Id 42, while an empty reply, "0" or any text fails and only refocuses the name
            // box. The node takes this returned value, not the Id set from GetMasterId.
            if (long.TryParse(rv, out returnValue) && returnValue > 0)
            {
                if (!string.IsNullOrEmpty(rv))
                {
                    AccountMstTreeViewItem accountMstTVI = new AccountMstTreeViewItem(returnValue, _viewModel._partyMstData.BaseData.Name);
                    accountMstTVI.PartyMstData.BaseData.TypeId = MasterTypeId;
                    accountMstTVI.PartyMstData.BaseData.ParentId = parentId;
                    accountMstTVI.PartyMstData.VoucherSeriesText = _viewModel._partyMstData.VoucherSeriesText;
                    accountMstTVI.PartyMstData.Alias = _viewModel._partyMstData.Alias;
                    accountMstTVI.PartyMstData.BaseData.Code = _viewModel._partyMstData.BaseData.Code;
                    accountMstTVI.PartyMstData.BaseData.Description = _viewModel._partyMstData.BaseData.Description;
                    accountMstTVI.PartyMstData.BaseData.GroupId = _viewModel._partyMstData.BaseData.GroupId;
                    accountMstTVI.PartyMstData.BaseData.RoleId = _viewModel._partyMstData.BaseData.RoleId;
                    if (!string.IsNullOrEmpty(_viewModel._partyMstData.ImagePath))
                    {
                        // Stores the image path relative to the application folder by cutting off
                        // as many leading characters as BaseDirectory has. For example,
                        // <base>\img\a.png becomes img\a.png, so the path is expected to start
                        // with that folder.
                        string ePath = AppDomain.CurrentDomain.BaseDirectory;
                        var path = _viewModel._partyMstData.ImagePath.Remove(0, ePath.Length);
                        accountMstTVI.PartyMstData.ImagePath = path;
                    }

                    accountMstTVI.PartyMstData.WebLoginInfoData.LoginName = _viewModel._partyMstData.WebLoginInfoData.LoginName;
                    accountMstTVI.PartyMstData.WebLoginInfoData.LoginPassword = _viewModel._partyMstData.WebLoginInfoData.LoginPassword;

                    // Sections are copied only when their flag was true; otherwise the node keeps
                    // the section data it was constructed with.
                    if (ei)
                    {
                        accountMstTVI.PartyMstData.AddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.AddressData);
                    }

                    if (di)
                    {
                        accountMstTVI.PartyMstData.DeliveryAddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.DeliveryAddressData);
                    }

                    if (epd)
                    {
                        accountMstTVI.PartyMstData.PreferencesData = _viewModel.MasterPreferencesDataAddtoList();
                    }

                    if (erd)
                    {
                        accountMstTVI.PartyMstData.RegistrationInfoData = _viewModel.MasterRegistrationInfoDataAddtoList();
                    }

                    if (cd)
                    {
                        accountMstTVI.PartyMstData.CustomerCRMInfoData = _viewModel.MasterCustomerCRMInfoDataAddtoList();
                    }

                    // Vehicle data is copied without any validity flag.
                    accountMstTVI.PartyMstData.VehicleData = _viewModel.MasterVehicleDataAddtoList();

                    // Copies every voucher type except the last one, because counter reaches Count
                    // only on the final item. With three rows, items one and two are copied. The
                    // stores loop below follows the same rule.
                    int counter = 0;
                    foreach (var item in _viewModel._partyMstData.ApplicableVoucherTypeDataSource)
                    {
                        counter++;

                        if (counter < _viewModel._partyMstData.ApplicableVoucherTypeDataSource.Count)
                        {
                            accountMstTVI.PartyMstData.ApplicableVoucherTypeDataSource.Add(item);
                        }
                    }

                    int counter1 = 0;
                    foreach (var item1 in _viewModel._partyMstData.StoresDataSource)
                    {
                        counter1++;

                        if (counter1 < _viewModel._partyMstData.StoresDataSource.Count)
                        {
                            accountMstTVI.PartyMstData.StoresDataSource.Add(item1);
                        }
                    }

                    accountMstTVI.PartyMstData.ProductTypeData.All = _viewModel._partyMstData.ProductTypeData.All;

                    // Product types are copied only when the All flag is 0 and the source list has
                    // items. With any other All value the node gets only the flag.
                    if (_viewModel._partyMstData.ProductTypeDataSource != null && _viewModel._partyMstData.ProductTypeDataSource.Count > 0 && _viewModel._partyMstData.ProductTypeData.All == 0)
                    {
                        int counter2 = 0;
                        foreach (var item2 in _viewModel._partyMstData.ProductTypeDataSource)
                        {
                            counter2++;

                            if (counter2 <= _viewModel._partyMstData.ProductTypeDataSource.Count)
                            {
                                accountMstTVI.PartyMstData.ProductTypeDataSource.Add(item2);
                            }
                        }
                    }

                    // The new record's base data is left in the shared session object, where other
                    // code can read it.
                    LoginUserSession._newlyCreatedMstData = new CommonMstData();
                    LoginUserSession._newlyCreatedMstData = accountMstTVI.PartyMstData.BaseData;

                    // The node is registered in the flat list first, and later lookups by Id
                    // search that list to find parents and edited items.
                    _accountMstTreeViewItemList.Add(accountMstTVI);

                    // With a group chosen, the node is nested under the group's node, found by Id
                    // in the flat list; indexing an empty result throws, so the group is expected
                    // to be there. Without a group, the node goes at the tree root.
                    if (_viewModel._partyMstData.GroupData.Id > 0)
                    {
                        AccountMstTreeViewItem obj = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(_viewModel._partyMstData.GroupData.Id)).ToList()[0];
                        obj.Items.Add(accountMstTVI);

                        accountMstTVI.FontWeight = FontWeights.Normal;
                    }
                    else
                    {
                        accountMstTVI.FontWeight = FontWeights.Normal;

                        masterTreeView.Items.Add(accountMstTVI);
                    }


                    // After the message the node is deselected and the form is cleared, so the
                    // next customer can be typed straight into the name box.
                    msh.MessageBox(MessageType.Information, "Master Created Successfully.");
                    accountMstTVI.IsSelected = false;
                    results = 1;
                    ClearAllControls();
                    txtName.Focus();
                }
            }
            else
            {
                txtName.Focus();
            }

            return results;
        }

        /// <summary>
        /// Edits the selected group when editMode is set, or otherwise creates a new group, through
        /// a CommonGroupMasterUC. Changes apply only when the dialog reports both OK and a save.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (editMode)
            {
                AccountMstTreeViewItem accountMstTVI = masterTreeView.SelectedItem as AccountMstTreeViewItem;

                if (accountMstTVI != null)
                {
                    // The selected node's base data is passed in to fill the dialog for editing.
                    CommonGroupMasterUC cmg = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), accountMstTVI.PartyMstData.BaseData);

                    if (cmg.win.OKClicked)
                    {
                        if (cmg.isSaveOrUpdate)
                        {
                            // Name, code and description are trimmed before they are copied back,
                            // and the header is kept equal to the name.
                            accountMstTVI.Header = cmg._commonMstData.Name.Trim();
                            accountMstTVI.PartyMstData.BaseData.Name = cmg._commonMstData.Name.Trim();
                            accountMstTVI.PartyMstData.BaseData.Code = cmg._commonMstData.Code.Trim();
                            accountMstTVI.PartyMstData.BaseData.Description = cmg._commonMstData.Description.Trim();
                            accountMstTVI.partyMstData.BaseData.TypeId = cmg._commonMstData.TypeId;
                            accountMstTVI.partyMstData.BaseData.RoleId = cmg._commonMstData.RoleId;

                            // Group is overwritten only when the edited entry's GroupId is not 1.
                            // GroupId itself is then updated either way.
                            if (accountMstTVI.PartyMstData.BaseData.GroupId != 1)
                            {
                                accountMstTVI.PartyMstData.BaseData.Group = cmg._commonMstData.Group;
                            }

                            accountMstTVI.PartyMstData.BaseData.GroupId = cmg._commonMstData.GroupId;


                            // The GroupList entry with the same Id is renamed so the group combo
                            // shows the new name. Setting ItemsSource to null first makes the
                            // combo take up the list again.
                            _viewModel.GroupList.Where(x => x.Id.Equals(accountMstTVI.PartyMstData.BaseData.Id)).ToList()[0].Name = accountMstTVI.PartyMstData.BaseData.Name;

                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }

                }

                // editMode is reset whether or not the dialog saved, so the next call creates a
                // group.
                editMode = false;
            }
            else
            {
                CommonMstData modal = new CommonMstData();

                // When a tree node is selected, its Id is looked up in GroupList and handed to the
                // dialog as the proposed parent group.
                if (masterTreeView.SelectedItem != null)
                {
                    AccountMstTreeViewItem obj = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                    modal.Group = new TalleTor.Helpers.ListHelper().GetMstTypeDataByGivenList(obj.PartyMstData.BaseData.Id, _viewModel.GroupList);
                }


                CommonGroupMasterUC cmg = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, modal.Group, new CommonMstData());
                if (cmg.win.OKClicked)
                {
                    if (cmg.isSaveOrUpdate)
                    {
                        // The node takes the Id that the dialog returns.
                        AccountMstTreeViewItem accountMstTVI = new AccountMstTreeViewItem(cmg._commonMstData.Id, cmg._commonMstData.Name.Trim());
                        accountMstTVI.PartyMstData.BaseData.TypeId = MasterTypeId;
                        accountMstTVI.PartyMstData.BaseData.ParentId = cmg._commonMstData.ParentId;
                        accountMstTVI.PartyMstData.BaseData.Code = cmg._commonMstData.Code.Trim();
                        accountMstTVI.PartyMstData.BaseData.Description = cmg._commonMstData.Description.Trim();
                        accountMstTVI.PartyMstData.BaseData.GroupId = cmg._commonMstData.GroupId;
                        accountMstTVI.partyMstData.BaseData.TypeId = cmg._commonMstData.TypeId;
                        accountMstTVI.partyMstData.BaseData.RoleId = cmg._commonMstData.RoleId;

                        _accountMstTreeViewItemList.Add(accountMstTVI);
                        // The new group's base data is also appended to the session's master data
                        // list.
                        LoginUserSession._LoginMstDataList.Add(accountMstTVI.PartyMstData.BaseData);

                        // Groups created here are shown in bold, while the new customer node on
                        // the database save path is shown in normal weight.
                        accountMstTVI.FontWeight = FontWeights.Bold;

                        // A parent Id of 0 puts the node at the tree root. A positive one nests
                        // the node under that group's node when the flat list holds it.
                        if (cmg._commonMstData.Group.Id > 0)
                        {
                            var item = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(cmg._commonMstData.Group.Id)).ToList();

                            if (item != null)
                            {
                                if (item.Count > 0)
                                {
                                    AccountMstTreeViewItem obj = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(cmg._commonMstData.Group.Id)).ToList()[0];
                                    obj.Items.Add(accountMstTVI);
                                }
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(accountMstTVI);
                        }

                        // The new group is added to GroupList, so it can be chosen in comboGroup
                        // straight away.
                        MstType mstType = new MstType();
                        mstType.Id = cmg._commonMstData.Id;
                        mstType.Name = cmg._commonMstData.Name;

                        _viewModel.GroupList.Add(mstType);

                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }

        /// <summary>
        /// Saves a new master as XML files instead of calling the database, then adds its node.
        /// There is no success check, so the method always returns 1.
        /// </summary>
        private int SaveProcessForTheNewlyCreatedMstFileSystem()
        {
            int results = 0;

            long parentId = 0;

            if (_viewModel._partyMstData.GroupData.Id > 0)
            {
                parentId = _viewModel._partyMstData.GroupData.Id;
            }


            // The Id from GetMasterId stays as the node's Id, because no database assigns one on
            // this path.
            _viewModel._partyMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._partyMstData.BaseData.TypeId = MasterTypeId;
            _viewModel._partyMstData.BaseData.ParentId = parentId;

            var ei = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.AddressData);
            var di = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.DeliveryAddressData);
            var epd = _viewModel.EnteredPreferencesDataIsValid();
            var erd = _viewModel.EnteredRegistrationInfoDataIsValid();


            // Each section is written twice, to a table file and to a matching file with the New
            // prefix, for example Mst.xml and NewMst.xml. For the optional sections, only the
            // inner section element is stored.
            XElement xelem = _viewModel.PrepareGeneralDataXElement();
            tvH.SaveGivenXElementDataByGivenTableName("Mst.xml", xelem);
            tvH.SaveGivenXElementDataByGivenTableName("NewMst.xml", xelem);

            // Voucher series text is saved only when it is not blank after trimming.
            if (!string.IsNullOrEmpty(_viewModel._partyMstData.VoucherSeriesText.Trim()))
            {
                XElement msst = _viewModel.PrepareVoucherSeriesTextDataXElement().Element("VoucherSeriesTextData");
                tvH.SaveGivenXElementDataByGivenTableName("MstVoucherSeriesText.xml", msst);
                tvH.SaveGivenXElementDataByGivenTableName("NewMstVoucherSeriesText.xml", msst);
            }

            // Address, delivery address, preferences and registration files are written only for
            // sections whose flag is true. No CRM section is checked or saved on this path.
            if (ei == true)
            {
                XElement xelemst = _viewModel.PrepareAddressDataXElement().Element("AddressData");
                tvH.SaveGivenXElementDataByGivenTableName("MstAddress.xml", xelemst);
                tvH.SaveGivenXElementDataByGivenTableName("NewMstAddress.xml", xelemst);
            }

            if (di == true)
            {
                XElement xelemtim = _viewModel.PrepareDeliveryAddressDataXElement().Element("DeliveryAddressData");
                tvH.SaveGivenXElementDataByGivenTableName("MstDeliveryAddress.xml", xelemtim);
                tvH.SaveGivenXElementDataByGivenTableName("NewMstDeliveryAddress.xml", xelemtim);
            }

            if (epd == true)
            {
                XElement xelempd = _viewModel.PreparePreferencesDataXElement().Element("PreferencesData");
                tvH.SaveGivenXElementDataByGivenTableName("MstPreferences.xml", xelempd);
                tvH.SaveGivenXElementDataByGivenTableName("NewMstPreferences.xml", xelempd);
            }

            if (erd == true)
            {
                XElement xelempd = _viewModel.PrepareRegistrationInfoDataXElement().Element("RegistrationInfoData");
                tvH.SaveGivenXElementDataByGivenTableName("MstRegistrationInfo.xml", xelempd);
                tvH.SaveGivenXElementDataByGivenTableName("NewMstRegistrationInfo.xml", xelempd);
            }



            AccountMstTreeViewItem accountMstTVI = new AccountMstTreeViewItem(_viewModel._partyMstData.BaseData.Id, _viewModel._partyMstData.BaseData.Name);
            accountMstTVI.PartyMstData.BaseData.TypeId = MasterTypeId;
            accountMstTVI.PartyMstData.BaseData.ParentId = parentId;
            accountMstTVI.PartyMstData.VoucherSeriesText = _viewModel._partyMstData.VoucherSeriesText;
            accountMstTVI.PartyMstData.BaseData.Code = _viewModel._partyMstData.BaseData.Code;
            accountMstTVI.PartyMstData.BaseData.Description = _viewModel._partyMstData.BaseData.Description;
            accountMstTVI.PartyMstData.BaseData.GroupId = _viewModel._partyMstData.BaseData.GroupId;

            if (ei == true)
            {
                accountMstTVI.PartyMstData.AddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.AddressData);
            }

            if (di == true)
            {
                accountMstTVI.PartyMstData.DeliveryAddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.DeliveryAddressData);
            }

            if (epd == true)
            {
                accountMstTVI.PartyMstData.PreferencesData = _viewModel.MasterPreferencesDataAddtoList();
            }

            if (erd == true)
            {
                accountMstTVI.PartyMstData.RegistrationInfoData = _viewModel.MasterRegistrationInfoDataAddtoList();
            }

            _accountMstTreeViewItemList.Add(accountMstTVI);

            // A GroupId of 1 marks the new entry as a group, shown bold and added to GroupList so
            // comboGroup offers it. Other entries are shown in normal weight. The parent check
            // decides only where the node is placed.
            if (_viewModel._partyMstData.GroupData.Id > 0)
            {
                // The chosen group's node must be in the flat list, because indexing an empty
                // result throws.
                AccountMstTreeViewItem obj = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(_viewModel._partyMstData.GroupData.Id)).ToList()[0];
                obj.Items.Add(accountMstTVI);

                if (accountMstTVI.PartyMstData.BaseData.GroupId == 1)
                {
                    accountMstTVI.FontWeight = FontWeights.Bold;

                    MstType mstType = new MstType();
                    mstType.Id = _viewModel._partyMstData.BaseData.Id;
                    mstType.Name = accountMstTVI.PartyMstData.BaseData.Name;

                    _viewModel.GroupList.Add(mstType);

                    comboGroup.ItemsSource = null;
                    comboGroup.ItemsSource = _viewModel.GroupList;
                }
                else
                {
                    accountMstTVI.FontWeight = FontWeights.Normal;
                }


            }
            else
            {
                if (accountMstTVI.PartyMstData.BaseData.GroupId == 1)
                {
                    accountMstTVI.FontWeight = FontWeights.Bold;

                    MstType mstType = new MstType();
                    mstType.Id = _viewModel._partyMstData.BaseData.Id;
                    mstType.Name = accountMstTVI.PartyMstData.BaseData.Name;

                    _viewModel.GroupList.Add(mstType);

                    comboGroup.ItemsSource = null;
                    comboGroup.ItemsSource = _viewModel.GroupList;
                }
                else
                {
                    accountMstTVI.FontWeight = FontWeights.Normal;


                }

                // Without a group, the node goes at the tree root.
                masterTreeView.Items.Add(accountMstTVI);
            }


            msh.MessageBox(MessageType.Information, "Master Created Successfully.");
            accountMstTVI.IsSelected = false;
            results = 1;
            ClearAllControls();
            txtName.Focus();


            return results;

        }

        /// <summary>
        /// Sends the edited master to the database with the update flag and mirrors the changes
        /// onto its existing tree node. It returns 1 when the reply is empty and 0 otherwise,
        /// including after an exception.
        /// </summary>
        private int UpdateProcessForTheEditedMst()
        {
            int results = 0;

            try
            {
                // The node is found by the edited Id. If none matches, indexing the empty list
                // throws and the catch shows the message.
                AccountMstTreeViewItem accountMstTVI = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(_viewModel._partyMstData.BaseData.Id)).ToList()[0];

                // Ordinary entries take the chosen group as their parent, while a group entry
                // (GroupId 1) keeps the parent its node already has.
                if (accountMstTVI.PartyMstData.BaseData.GroupId != 1)
                {
                    _viewModel._partyMstData.BaseData.ParentId = _viewModel._partyMstData.GroupData.Id;
                }
                else
                {
                    _viewModel._partyMstData.BaseData.ParentId = accountMstTVI.PartyMstData.BaseData.ParentId;
                }                


                var ei = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.AddressData);
                var di = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.DeliveryAddressData);
                var epd = _viewModel.EnteredPreferencesDataIsValid();
                var erd = _viewModel.EnteredRegistrationInfoDataIsValid();
                var cd = _viewModel.EnteredCustomerCRMInfoDataIsValid();
                XElement xelem = _viewModel.PrepareCustomerAccountMstDataXElement(epd, ei, erd, di, cd);

                // Unlike the insert, an update succeeds when the reply is null or empty. Any
                // returned text counts as failure and only refocuses the name box.
                string rv = dch.GetResultFromDataBase(SPName.Fusil_SP.ToString(), xelem, TransType.Update.ToString());

                if (string.IsNullOrEmpty(rv))
                {
                    // Text fields are copied trimmed; if any of them is null, the call throws and
                    // the catch reports it.
                    accountMstTVI.Header = _viewModel._partyMstData.BaseData.Name.Trim();
                    accountMstTVI.PartyMstData.BaseData.Name = _viewModel._partyMstData.BaseData.Name.Trim();
                    accountMstTVI.PartyMstData.VoucherSeriesText = _viewModel._partyMstData.VoucherSeriesText.Trim();
                    accountMstTVI.PartyMstData.Alias = _viewModel._partyMstData.Alias.Trim();
                    accountMstTVI.PartyMstData.BaseData.Code = _viewModel._partyMstData.BaseData.Code.Trim();
                    accountMstTVI.PartyMstData.BaseData.Description = _viewModel._partyMstData.BaseData.Description.Trim();
                    accountMstTVI.PartyMstData.BaseData.TypeId = _viewModel._partyMstData.BaseData.TypeId;
                    accountMstTVI.PartyMstData.GroupData = _viewModel._partyMstData.GroupData;                    
                    accountMstTVI.PartyMstData.BaseData.GroupId = _viewModel._partyMstData.BaseData.GroupId;
                    accountMstTVI.PartyMstData.BaseData.RoleId = _viewModel._partyMstData.BaseData.RoleId;
                    // Uses the same relative-path conversion as the insert. An empty path leaves
                    // the node's image path unchanged.
                    if (!string.IsNullOrEmpty(_viewModel._partyMstData.ImagePath))
                    {
                        string ePath = AppDomain.CurrentDomain.BaseDirectory;
                        var path = _viewModel._partyMstData.ImagePath.Remove(0, ePath.Length);
                        accountMstTVI.PartyMstData.ImagePath = path;
                    }

                    accountMstTVI.PartyMstData.WebLoginInfoData.LoginName = _viewModel._partyMstData.WebLoginInfoData.LoginName.Trim();
                    accountMstTVI.PartyMstData.WebLoginInfoData.LoginPassword = _viewModel._partyMstData.WebLoginInfoData.LoginPassword.Trim();

                    // Each list is cleared before copying, so the node ends with the edited set
                    // rather than old and new items together. The last voucher type and the last
                    // store are again left out.
                    accountMstTVI.PartyMstData.ApplicableVoucherTypeDataSource.Clear();
                    int counter = 0;
                    foreach (var item in _viewModel._partyMstData.ApplicableVoucherTypeDataSource)
                    {
                        counter++;

                        if (counter < _viewModel._partyMstData.ApplicableVoucherTypeDataSource.Count)
                        {
                            accountMstTVI.PartyMstData.ApplicableVoucherTypeDataSource.Add(item);
                        }
                    }

                    accountMstTVI.PartyMstData.StoresDataSource.Clear();
                    int counter1 = 0;
                    foreach (var item1 in _viewModel._partyMstData.StoresDataSource)
                    {
                        counter1++;

                        if (counter1 < _viewModel._partyMstData.StoresDataSource.Count)
                        {
                            accountMstTVI.PartyMstData.StoresDataSource.Add(item1);
                        }
                    }

                    // Product types are cleared and then copied only when All is 0 and the source
                    // has items, so a non-zero All leaves the node's list empty.
                    accountMstTVI.PartyMstData.ProductTypeData.All = _viewModel._partyMstData.ProductTypeData.All;

                    accountMstTVI.PartyMstData.ProductTypeDataSource.Clear();
                    if (_viewModel._partyMstData.ProductTypeDataSource != null && _viewModel._partyMstData.ProductTypeDataSource.Count > 0 && _viewModel._partyMstData.ProductTypeData.All == 0)
                    {
                        int counter2 = 0;
                        foreach (var item2 in _viewModel._partyMstData.ProductTypeDataSource)
                        {
                            counter2++;
                            if (counter2 <= _viewModel._partyMstData.ProductTypeDataSource.Count)
                            {
                                accountMstTVI.PartyMstData.ProductTypeDataSource.Add(item2);
                            }
                        }
                    }

                    // The node's ParentId still holds the old parent here, which lets this
                    // comparison detect a move. For example, with old 5 and new 8, the node is
                    // removed from 5's children (or from the root if 5 is not in the list) and
                    // added under 8. Group entries keep their parent, so they never move.
                    if (accountMstTVI.PartyMstData.BaseData.ParentId != _viewModel._partyMstData.BaseData.ParentId)
                    {
                        var item = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(accountMstTVI.PartyMstData.BaseData.ParentId)).ToList();

                        if (item.Count > 0)
                        {
                            item[0].Items.Remove(accountMstTVI);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(accountMstTVI);
                        }

                        var itemnew = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(_viewModel._partyMstData.BaseData.ParentId)).ToList();

                        if (itemnew.Count > 0)
                        {
                            itemnew[0].Items.Add(accountMstTVI);
                        }
                        else
                        {
                            // When the new parent is not in the list, the node returns to the root
                            // only if the group Id on BaseData is 0.
                            if (_viewModel._partyMstData.BaseData.Group.Id == 0)
                            {
                                masterTreeView.Items.Add(accountMstTVI);
                            }

                        }
                    }

                    // The stored ParentId is updated only after the move, because the comparison
                    // above needs the old value.
                    if (accountMstTVI.PartyMstData.BaseData.GroupId != 1)
                    {
                        accountMstTVI.PartyMstData.BaseData.ParentId = _viewModel._partyMstData.GroupData.Id;
                    }

                    // Unlike the insert path, a section that is not valid is reset to a new empty
                    // object, which drops any data the node held from before.
                    if (ei == true)
                    {
                        accountMstTVI.PartyMstData.AddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.AddressData);
                    }
                    else
                    {
                        accountMstTVI.PartyMstData.AddressData = new AccountAddressData();
                    }


                    if (di == true)
                    {
                        accountMstTVI.PartyMstData.DeliveryAddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.DeliveryAddressData);
                    }
                    else
                    {
                        accountMstTVI.PartyMstData.DeliveryAddressData = new AccountAddressData();
                    }

                    if (epd == true)
                    {
                        accountMstTVI.PartyMstData.PreferencesData = _viewModel.MasterPreferencesDataAddtoList();
                    }
                    else
                    {
                        accountMstTVI.PartyMstData.PreferencesData = new AccountPreferencesData();
                    }

                    // Vehicle data is always replaced, with no validity flag.
                    accountMstTVI.PartyMstData.VehicleData = _viewModel.MasterVehicleDataAddtoList();

                    if (erd == true)
                    {
                        accountMstTVI.PartyMstData.RegistrationInfoData = _viewModel.MasterRegistrationInfoDataAddtoList();
                    }
                    else
                    {
                        accountMstTVI.PartyMstData.RegistrationInfoData = new AccountRegistrationInfoData();
                    }

                    if (cd == true)
                    {
                        accountMstTVI.PartyMstData.CustomerCRMInfoData = _viewModel.MasterCustomerCRMInfoDataAddtoList();
                    }
                    else
                    {
                        accountMstTVI.PartyMstData.CustomerCRMInfoData = new CustomerCRMInfoData();
                    }


                    // editMode is cleared only on success, so after a failure the form stays in
                    // edit mode.
                    msh.MessageBox(MessageType.Information, "Master Updated Successfully.");
                    editMode = false;
                    accountMstTVI.IsSelected = false;
                    results = 1;
                    ClearAllControls();
                }
                else
                {
                    txtName.Focus();
                }
            }
            catch (Exception ae)
            {
                // Any exception raised in the try block is shown as an error message, and the
                // method returns 0.
                msh.MessageBox(MessageType.Error, ae.Message);
            }


            return results;
        }

        #endregion

    }
}
