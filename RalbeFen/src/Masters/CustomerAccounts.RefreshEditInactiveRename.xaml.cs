/*
 * Edits, refreshes, inactivates and renames customer account masters shown in masterTreeView. The
 * form and the tree share state through _viewModel._partyMstData, editMode and
 * _accountMstTreeViewItemList. EditMasterProcess copies the selected tree item into the view model
 * and sets editMode. UpdateProcessForTheEditedMstFileSystem then writes the view model back to the
 * Mst*.xml and EditedMst*.xml tables and onto the same tree item, and resets the form.
 * Inactivation and rename each send a small Mst/MstData XElement to USP_MstGetHelper and treat an
 * empty result string as success before patching the tree and the group list in memory.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for CustomerAccounts.xaml
    /// </summary>
    public partial class CustomerAccounts : UserControl, IMaster
    {
        /// <summary>
        /// Returns 1 after a successful save. It returns 0 when the Mst.xml update reports false,
        /// or when any exception is caught and its message shown. The item being edited must be in
        /// _accountMstTreeViewItemList under the view model's Id.
        /// </summary>
        private int UpdateProcessForTheEditedMstFileSystem()
        {
            int saveStatus = 0;
            try
            {
                // If no tree item has this Id, indexing the empty list throws, and the catch below
                // reports it.
                AccountMstTreeViewItem targetItem = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(_viewModel._partyMstData.BaseData.Id)).ToList()[0];

                // This tests the stored item's old GroupId, not the edited one. An item whose
                // GroupId is not 1 takes the selected group's Id as its parent. An item with
                // GroupId 1 (these are also kept in _viewModel.GroupList) keeps its current
                // parent.
                if (targetItem.PartyMstData.BaseData.GroupId != 1)
                {
                    _viewModel._partyMstData.BaseData.ParentId = _viewModel._partyMstData.GroupData.Id;
                }
                else
                {
                    _viewModel._partyMstData.BaseData.ParentId = targetItem.PartyMstData.BaseData.ParentId;
                }

                // The four validity flags are taken once, before any write. The same answers then
                // decide which side tables get written and whether the tree item receives the new
                // section or an empty object.
                bool addressValidity = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.AddressData);
                bool deliveryAddressValidity = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.DeliveryAddressData);
                bool preferencesValidity = _viewModel.EnteredPreferencesDataIsValid();
                bool registrationInfoValidity = _viewModel.EnteredRegistrationInfoDataIsValid();

                // One general element is built and written to both Mst.xml and EditedMst.xml.
                // Every table here is matched on its MstId attribute equal to the item's Id.
                XElement xmlMstElement = _viewModel.PrepareGeneralDataXElement();

                // Only the Mst.xml result gates the rest of the save. The results of the
                // EditedMst* writes and the side-table writes are not checked.
                if (tvH.UpdateGivenXElementDataByGivenTableNameandAttribute("Mst.xml", "MstId", targetItem.PartyMstData.BaseData.Id.ToString(), xmlMstElement))
                {
                    tvH.UpdateGivenXElementDataByGivenTableNameandAttribute("EditedMst.xml", "MstId", targetItem.PartyMstData.BaseData.Id.ToString(), xmlMstElement);

                    // Voucher series text is written only when it is non-blank after trimming.
                    // Blank text leaves the stored rows as they were.
                    if (!string.IsNullOrEmpty(_viewModel._partyMstData.VoucherSeriesText.Trim()))
                    {
                        // Each Prepare...XElement call returns a wrapper element, and .Element
                        // picks out the named child that is actually stored.
                        XElement voucherSeriesTextElement = _viewModel.PrepareVoucherSeriesTextDataXElement().Element("VoucherSeriesTextData");
                        tvH.UpdateGivenXElementDataByGivenTableNameandAttribute("MstVoucherSeriesText.xml", "MstId", targetItem.PartyMstData.BaseData.Id.ToString(), voucherSeriesTextElement);
                        tvH.UpdateGivenXElementDataByGivenTableNameandAttribute("EditedMstVoucherSeriesText.xml", "MstId", targetItem.PartyMstData.BaseData.Id.ToString(), voucherSeriesTextElement);
                    }

                    if (addressValidity)
                    {
                        XElement xmlAddressElement = _viewModel.PrepareAddressDataXElement().Element("AddressData");
                        tvH.UpdateGivenXElementDataByGivenTableNameandAttribute("MstAddress.xml", "MstId", targetItem.PartyMstData.BaseData.Id.ToString(), xmlAddressElement);
                        tvH.UpdateGivenXElementDataByGivenTableNameandAttribute("EditedMstAddress.xml", "MstId", targetItem.PartyMstData.BaseData.Id.ToString(), xmlAddressElement);
                    }

                    if (deliveryAddressValidity)
                    {
                        // The delivery address comes from the same PrepareAddressDataXElement
                        // output as the main address, taking its DeliveryAddressData child instead
                        // of AddressData.
                        XElement xmlDeliveryAddressElement = _viewModel.PrepareAddressDataXElement().Element("DeliveryAddressData");
                        tvH.UpdateGivenXElementDataByGivenTableNameandAttribute("MstDeliveryAddress.xml", "MstId", targetItem.PartyMstData.BaseData.Id.ToString(), xmlDeliveryAddressElement);
                        tvH.UpdateGivenXElementDataByGivenTableNameandAttribute("EditedMstDeliveryAddress.xml", "MstId", targetItem.PartyMstData.BaseData.Id.ToString(), xmlDeliveryAddressElement);
                    }

                    if (preferencesValidity)
                    {
                        XElement xmlPreferencesElement = _viewModel.PreparePreferencesDataXElement().Element("PreferencesData");
                        tvH.UpdateGivenXElementDataByGivenTableNameandAttribute("MstPreferences.xml", "MstId", targetItem.PartyMstData.BaseData.Id.ToString(), xmlPreferencesElement);
                        tvH.UpdateGivenXElementDataByGivenTableNameandAttribute("EditedMstPreferences.xml", "MstId", targetItem.PartyMstData.BaseData.Id.ToString(), xmlPreferencesElement);
                    }

                    if (registrationInfoValidity)
                    {
                        XElement xmlRegistrationInfoElement = _viewModel.PrepareRegistrationInfoDataXElement().Element("RegistrationInfoData");
                        tvH.UpdateGivenXElementDataByGivenTableNameandAttribute("MstRegistrationInfo.xml", "MstId", targetItem.PartyMstData.BaseData.Id.ToString(), xmlRegistrationInfoElement);
                        tvH.UpdateGivenXElementDataByGivenTableNameandAttribute("EditedMstRegistrationInfo.xml", "MstId", targetItem.PartyMstData.BaseData.Id.ToString(), xmlRegistrationInfoElement);
                    }

                    // These assignments mirror the trimmed edited values onto the in-memory tree
                    // item, so the tree shows them without a reload.
                    targetItem.Header = _viewModel._partyMstData.BaseData.Name.Trim();
                    targetItem.PartyMstData.BaseData.Name = _viewModel._partyMstData.BaseData.Name.Trim();
                    targetItem.PartyMstData.VoucherSeriesText = _viewModel._partyMstData.VoucherSeriesText.Trim();
                    targetItem.PartyMstData.BaseData.Code = _viewModel._partyMstData.BaseData.Code.Trim();
                    targetItem.PartyMstData.BaseData.Description = _viewModel._partyMstData.BaseData.Description.Trim();
                    targetItem.PartyMstData.BaseData.TypeId = _viewModel._partyMstData.BaseData.TypeId;
                    targetItem.PartyMstData.GroupData = _viewModel._partyMstData.GroupData;
                    // GroupId is overwritten here, so the GroupId checks further down see the
                    // edited value, while the check at the top saw the old one.
                    targetItem.PartyMstData.BaseData.GroupId = _viewModel._partyMstData.BaseData.GroupId;

                    // At this point the item still holds its old ParentId, and the view model
                    // holds the ParentId chosen above. For example, moving from parent 12 to group
                    // 30 removes the item from node 12's Items (or from the root if no node 12
                    // exists) and adds it under node 30.
                    if (!targetItem.PartyMstData.BaseData.ParentId.Equals(_viewModel._partyMstData.BaseData.ParentId))
                    {
                        List<AccountMstTreeViewItem> oldParents = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(targetItem.PartyMstData.BaseData.ParentId)).ToList();
                        if (oldParents.Count > 0)
                        {
                            oldParents[0].Items.Remove(targetItem);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(targetItem);
                        }

                        List<AccountMstTreeViewItem> newParent = _accountMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(_viewModel._partyMstData.BaseData.ParentId)).ToList();

                        // If no node matches the new parent and Group.Id is not 0, neither branch
                        // runs and the item is not put back into the tree.
                        if (newParent.Count > 0)
                        {
                            newParent[0].Items.Add(targetItem);
                        }
                        else if (_viewModel._partyMstData.BaseData.Group.Id == 0)
                        {
                            masterTreeView.Items.Add(targetItem);
                        }
                    }

                    // The item's ParentId is updated only after the move, because the comparison
                    // above needs the old value.
                    if (targetItem.PartyMstData.BaseData.GroupId != 1)
                    {
                        targetItem.PartyMstData.BaseData.ParentId = _viewModel._partyMstData.GroupData.Id;
                    }

                    // When a section failed validation, the item gets a fresh empty object for it.
                    // The matching XML rows for that section were not written.
                    if (addressValidity)
                    {
                        targetItem.PartyMstData.AddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.AddressData);
                    }
                    else
                    {
                        targetItem.PartyMstData.AddressData = new AccountAddressData();
                    }

                    if (deliveryAddressValidity)
                    {
                        targetItem.PartyMstData.DeliveryAddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.DeliveryAddressData);
                    }
                    else
                    {
                        targetItem.PartyMstData.DeliveryAddressData = new AccountAddressData();
                    }

                    if (preferencesValidity)
                    {
                        targetItem.PartyMstData.PreferencesData = _viewModel.MasterPreferencesDataAddtoList();
                    }
                    else
                    {
                        targetItem.PartyMstData.PreferencesData = new AccountPreferencesData();
                    }

                    if (registrationInfoValidity)
                    {
                        targetItem.PartyMstData.RegistrationInfoData = _viewModel.MasterRegistrationInfoDataAddtoList();
                    }
                    else
                    {
                        targetItem.PartyMstData.RegistrationInfoData = new AccountRegistrationInfoData();
                    }

                    // For a group, the renamed entry in GroupList is found by Id. Setting
                    // ItemsSource to null and then back to the same list makes the combo rebuild
                    // its items, which reassigning the same reference alone would not do.
                    if (targetItem.PartyMstData.BaseData.GroupId == 1)
                    {
                        _viewModel.GroupList.Where(x => x.Id.Equals(targetItem.PartyMstData.BaseData.Id)).ToList()[0].Name = targetItem.PartyMstData.BaseData.Name;
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }

                    msh.MessageBox(MessageType.Msg, "Master Updated Successfully.");

                    // These success steps run before ClearAllControls resets the form to "Create
                    // New Master".
                    editMode = false;
                    targetItem.IsSelected = false;
                    saveStatus = 1;
                    ClearAllControls();
                }
                else
                {
                    // On failure, focus returns to the name box, editMode stays set, and 0 is
                    // returned.
                    txtName.Focus();
                }

            }
            catch (Exception ee)
            {
                msh.MessageBox(MessageType.Error, ee.Message);

            }
            return saveStatus;
        }

        #region SaveMstControlFactory-Interface Implemented Methods
        /// <summary>
        /// Passes masterTypeId to ConfigurationInMaster and returns false whatever that call does.
        /// </summary>
        public bool SaveConfiguration()
        {
            mch.ConfigurationInMaster(masterTypeId);
            return false;
        }
        #endregion

        #region RefreshMstControlFactory
        /// <summary>
        /// Both entry points reset the form and then reload the tree from the item list.
        /// </summary>
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }

        /// <summary>
        /// Differs from ClearAllControls by also clearing editMode and running
        /// GSTValidateEnableDisableProcess. ApplyCreateNewMasterData runs after ClearAndFocus, so
        /// GroupId 0 is set after the view model values are cleared.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            _viewModel._partyMstData.GroupData = null;
            editMode = false;
            ApplyCreateNewMasterData();
            txtSearch.Text = String.Empty;

            ApplyingScreenConfiguration(masterTypeId);

            GSTValidateEnableDisableProcess();
        }

        /// <summary>
        /// Leaves editMode unchanged, so callers that end an edit clear it themselves, as the save
        /// path does.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            _viewModel._partyMstData.GroupData = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = String.Empty;
            ApplyingScreenConfiguration(masterTypeId);
        }
        #endregion

        #region NewMasterCreateMechanism
        /// <summary>
        /// Clears the view model values, re-enables the group combo, focuses the name box and
        /// removes any shown photo.
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            comboGroup.IsEnabled = true;
            txtName.Focus();
            ClearImage();
        }

        /// <summary>
        /// GroupId 0 is the value EditMasterProcess treats as an ordinary master, which gets the
        /// full form.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            lblMessage.Text = "Create New Master";
            _viewModel._partyMstData.BaseData.GroupId = 0;
        }

        #endregion

        #region Editprocess
        #region Editmenuitem
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            EditMasterProcess();
        }
        #endregion
        #region MouseDobleclick
        /// <summary>
        /// The double-click path also runs GSTValidateEnableDisableProcess, which the Edit menu
        /// path does not.
        /// </summary>
        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMasterProcess();
            GSTValidateEnableDisableProcess();
        }

        #endregion

        #region Equipmentprocess
        /// <summary>
        /// Does nothing without a selection. editMode is set before the branch check, and
        /// ClearAllControls does not reset it, so it stays true when the check fails. For a GroupId
        /// 0 item every section is copied into the view model. For any other item
        /// GroupCreationORUpdationProcess runs instead. The applicable voucher types are rebuilt in
        /// both cases.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    editMode = true;


                    // With 'as', a selected item of another type gives null, and the next line's
                    // dereference throws into the catch.
                    AccountMstTreeViewItem item = masterTreeView.SelectedItem as AccountMstTreeViewItem;

                    if (ValidUserOrNot(item.partyMstData.PreferencesData.BranchId))
                    {
                        if (item.PartyMstData.BaseData.GroupId == 0)
                        {
                            comboGroup.IsEnabled = true;

                            lblMessage.Text = "Edit Master";

                            _viewModel._partyMstData.BaseData.Id = item.PartyMstData.BaseData.Id;
                            _viewModel._partyMstData.BaseData.TypeId = item.PartyMstData.BaseData.TypeId;
                            _viewModel._partyMstData.BaseData.Name = item.PartyMstData.BaseData.Name;
                            _viewModel._partyMstData.VoucherSeriesText = item.PartyMstData.VoucherSeriesText;
                            _viewModel._partyMstData.Alias = item.PartyMstData.Alias;
                            _viewModel._partyMstData.BaseData.Code = item.PartyMstData.BaseData.Code;
                            _viewModel._partyMstData.BaseData.Description = item.PartyMstData.BaseData.Description;
                            _viewModel._partyMstData.BaseData.GroupId = item.PartyMstData.BaseData.GroupId;
                            // No photo is loaded for an empty path, and the image cleared by
                            // ClearAndFocus stays empty.
                            if (!string.IsNullOrEmpty(item.PartyMstData.ImagePath))
                            {
                                SetImagePathData(item.PartyMstData.ImagePath);
                            }

                            _viewModel.EditMasterAddressDataListToControls(item.PartyMstData.AddressData);
                            _viewModel.EditMasterDeliveryAddressDataListToControls(item.partyMstData.DeliveryAddressData);

                            AccountPreferencesData accountPreferencesData = item.PartyMstData.PreferencesData;
                            // Lookup preferences are shown by setting each combo's Text to the
                            // referenced entry's Name. Each reference object on the stored
                            // preferences must therefore be non-null.
                            comboReferedBy.Text = accountPreferencesData.ReferedBy.Name;
                            comboPriceList.Text = accountPreferencesData.PriceList.Name;
                            comboAgent.Text = accountPreferencesData.Agent.Name;
                            comboTransporter.Text = accountPreferencesData.Transporter.Name;
                            comboExecutive.Text = accountPreferencesData.Executive.Name;
                            comboDiscStructure.Text = accountPreferencesData.DiscStructure.Name;
                            comboCurrency.Text = accountPreferencesData.Currency.Name;
                            comboTaxClass.Text = accountPreferencesData.TaxClass.Name;

                            // Numeric preferences and BranchId are copied field by field into the
                            // view model's existing PreferencesData rather than replacing the
                            // object.
                            _viewModel._partyMstData.PreferencesData.CreditLimit = accountPreferencesData.CreditLimit;
                            _viewModel._partyMstData.PreferencesData.DueDays = accountPreferencesData.DueDays;
                            _viewModel._partyMstData.PreferencesData.LeadDays = accountPreferencesData.LeadDays;
                            _viewModel._partyMstData.PreferencesData.BillDiscRate = accountPreferencesData.BillDiscRate;
                            _viewModel._partyMstData.PreferencesData.NonInventoryDisc = accountPreferencesData.NonInventoryDisc;
                            _viewModel._partyMstData.PreferencesData.InventoryDisc = accountPreferencesData.InventoryDisc;
                            _viewModel._partyMstData.PreferencesData.BranchId = accountPreferencesData.BranchId;
                            _viewModel._partyMstData.WebLoginInfoData.LoginName = item.PartyMstData.WebLoginInfoData.LoginName;
                            _viewModel._partyMstData.WebLoginInfoData.LoginPassword = item.PartyMstData.WebLoginInfoData.LoginPassword;
                            _viewModel.EditMasterRegistrationInfoDataListToControls(item.PartyMstData.RegistrationInfoData);
                            _viewModel.EditMasterPersonalInfoDataListToControls(item.partyMstData.PersonalInfoData);

                            _viewModel.EditMasterCustomerCRMInfoDataListToControls(item.PartyMstData.CustomerCRMInfoData);

                            #region VehicleData
                            AccountVehicleData vehicleData = item.PartyMstData.VehicleData;
                            _viewModel._partyMstData.VehicleData.Model = vehicleData.Model;
                            _viewModel._partyMstData.VehicleData.Variant = vehicleData.Variant;
                            _viewModel._partyMstData.VehicleData.Color = vehicleData.Color;
                            #endregion


                            #region ApplicableVoucherType
                            // MST LIST
                            _viewModel._partyMstData.ApplicableVoucherTypeDataSource.Clear();
                            // Stores are copied by reference, and exactly one blank entry is
                            // always appended. For example, 2 stored entries give 3 rows, and 0
                            // give 1.
                            _viewModel._partyMstData.StoresDataSource.Clear();

                            if (item.PartyMstData.StoresDataSource.Count > 0)
                            {
                                foreach (CustomerAccountsStoresData customerAccountsStoresData in item.PartyMstData.StoresDataSource)
                                {
                                    _viewModel._partyMstData.StoresDataSource.Add(customerAccountsStoresData);
                                }

                                _viewModel._partyMstData.StoresDataSource.Add(new CustomerAccountsStoresData());
                            }
                            else
                            {
                                _viewModel._partyMstData.StoresDataSource.Add(new CustomerAccountsStoresData());
                            }

                            // Product types are copied only when the list is non-null, non-empty
                            // and All is 0. Otherwise the view model's list is left empty, with no
                            // blank row.
                            _viewModel._partyMstData.ProductTypeData.All = item.PartyMstData.ProductTypeData.All;

                            _viewModel._partyMstData.ProductTypeDataSource.Clear();
                            if (item.PartyMstData.ProductTypeDataSource != null && item.PartyMstData.ProductTypeDataSource.Count > 0 && item.PartyMstData.ProductTypeData.All == 0)
                            {
                                foreach (CustomerAccountsProductTypeData customerAccountsProductTypeData in item.PartyMstData.ProductTypeDataSource)
                                {
                                    _viewModel._partyMstData.ProductTypeDataSource.Add(customerAccountsProductTypeData);
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            GroupCreationORUpdationProcess();
                        }

                        // Voucher types are copied as new objects carrying only VoucherType,
                        // unlike stores, which share instances. One blank entry is appended, so 3
                        // stored types become 4 rows.
                        if (item.PartyMstData.ApplicableVoucherTypeDataSource.Count > 0)
                        {
                            foreach (ApplicableVoucherTypeData applicableVoucherTypeData in item.PartyMstData.ApplicableVoucherTypeDataSource)
                            {
                                ApplicableVoucherTypeData data = new ApplicableVoucherTypeData();
                                data.VoucherType = applicableVoucherTypeData.VoucherType;

                                _viewModel._partyMstData.ApplicableVoucherTypeDataSource.Add(data);
                            }

                            _viewModel._partyMstData.ApplicableVoucherTypeDataSource.Add(new ApplicableVoucherTypeData());
                        }
                        else
                        {
                            _viewModel._partyMstData.ApplicableVoucherTypeDataSource.Add(new ApplicableVoucherTypeData());
                        }
                    }
                    else
                    {
                        ClearAllControls();
                    }
                }
            }
            catch (Exception e)
            {
                msh.MessageBox(MessageType.Error, e.Message);

            }
        }


        /// <summary>
        /// Joins the application base directory and the stored relative path, and keeps the result
        /// in ImagePath even when no file exists there. An existing file is loaded and shown;
        /// otherwise the image is cleared.
        /// </summary>
        private void SetImagePathData(string imagePath)
        {
            string p = AppDomain.CurrentDomain.BaseDirectory; //path to startup path

            DirectoryInfo s = new DirectoryInfo(p);
            // Creates the base directory if it is missing before the file check.
            if (!s.Exists) s.Create();

            _viewModel._partyMstData.ImagePath = p + imagePath;

            if (File.Exists(_viewModel._partyMstData.ImagePath))
            {

                // Create source
                BitmapImage myBitmapImage = new BitmapImage();

                // BitmapImage.UriSource must be in a BeginInit/EndInit block
                myBitmapImage.BeginInit();
                // The Uri constructor needs an absolute path, which the base-directory prefix
                // supplies.
                myBitmapImage.UriSource = new Uri(_viewModel._partyMstData.ImagePath);
                myBitmapImage.EndInit();
                //set image source
                imgPhoto.Source = myBitmapImage;
            }
            else
            {
                ClearImage();
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Exposes masterTypeId, the value passed to ApplyingScreenConfiguration and
        /// ConfigurationInMaster.
        /// </summary>
        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        #region InactiveProcess

        /// <summary>
        /// Inactivation needs a selected item that passes ValidUserOrNot for its branch, has no
        /// child nodes, and is confirmed with Yes. A failed branch check ends silently, without a
        /// message.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {

            if (masterTreeView.SelectedItem != null)
            {
                AccountMstTreeViewItem accMstTreeViewItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                if (ValidUserOrNot(accMstTreeViewItem.partyMstData.PreferencesData.BranchId))
                {
                    if (!accMstTreeViewItem.HasItems)
                    {
                        if (msh.MessageBox(MessageType.Msg, "Are you sure Inactive the Master?", "Yes", "No"))
                        {
                            // RefreshProcess resets the form first. The selected item was captured
                            // in accMstTreeViewItem beforehand, so clearing the form does not lose
                            // it.
                            RefreshProcess();
                            InactivationProcess(accMstTreeViewItem);
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Msg, "Do not Inactive the Master,Because Child Masters are there");
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Msg, "Please Select the Master");
            }
        }


        /// <summary>
        /// Sends &lt;Mst&gt;&lt;MstData MstId="…"/&gt;&lt;/Mst&gt; with the Inactive transaction
        /// code. An empty result counts as success. A non-empty result leaves the tree and the item
        /// unchanged and shows no message.
        /// </summary>
        private void InactivationProcess(AccountMstTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem.PartyMstData.BaseData.Id;
                XElement xmlElement = new XElement("Mst",
                       new XElement("MstData",
                           new XAttribute("MstId", mstId)));

                string _resultFromDataBase = dch.GetResultFromDataBase(SPName.USP_MstGetHelper.ToString(), xmlElement, ((int)TransType.Inactive).ToString());
                if (string.IsNullOrEmpty(_resultFromDataBase))
                {
                    selectedItem.PartyMstData.BaseData.Inactive = 1;

                    if (selectedItem.PartyMstData.BaseData.GroupId == 1) // Groups Combo Remobe goes here 
                    {
                        // A group being inactivated is removed from GroupList by Id, and the combo
                        // is rebound. If no entry matches, indexing throws into the catch.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.PartyMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }

                    // A ParentId above 0 means the node sits under another tree item and is
                    // removed from that parent's Items. Otherwise it is removed from the tree
                    // root.
                    if (selectedItem.PartyMstData.BaseData.ParentId > 0)
                    {
                        AccountMstTreeViewItem parentTreeViewItem = (AccountMstTreeViewItem)selectedItem.Parent;
                        parentTreeViewItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                }

            }
            catch (Exception e)
            {
                msh.MessageBox(MessageType.Error, e.Message);
            }
        }
        #endregion

        #region RenameProcess
        #region Mouse keydown
        /// <summary>
        /// F2 on the tree starts the same rename flow as the Rename menu item.
        /// </summary>
        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                MasterRenameProcess();
            }

        }

        #endregion
        #region Renamemenuitem
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MasterRenameProcess();

        }

        /// <summary>
        /// Clears the form, checks the branch, shows the rename dialog modally, and then saves
        /// through RenameDataProcess. The tree and group list change only when the name is not a
        /// duplicate and the stored procedure returns an empty string.
        /// </summary>
        private void MasterRenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    AccountMstTreeViewItem renamebleItem = (AccountMstTreeViewItem)masterTreeView.SelectedItem;
                    if (ValidUserOrNot(renamebleItem.partyMstData.PreferencesData.BranchId))
                    {
                        RenameMastersWindow renameMastersWindow = new RenameMastersWindow();
                        long mstId = renamebleItem.PartyMstData.BaseData.Id;
                        // The current name is taken from the node's Header, not from
                        // BaseData.Name.
                        string mstName = ((AccountMstTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                        renameMastersWindow.txtCurrentName.Text = mstName.Trim();
                        renameMastersWindow.cwin.ShowDialog();
                        if (renameMastersWindow.renameClicked)
                        {

                            /////////////// FileSystem Configuration ////////////////
                            if (!string.IsNullOrEmpty(renameMastersWindow.NewName) && (LoginUserSession._appConfigFileMode == 5 || LoginUserSession._appConfigFileMode == 4))
                            {
                                string[] lstNames = renameMastersWindow.NewName.Split(' ');
                                if (lstNames != null && lstNames.Count() > 0)
                                {
                                    if (lstNames[lstNames.Count() - 1] != _viewModel._partyMstData.PreferencesData.BranchId && _viewModel._partyMstData.PreferencesData.BranchId == LoginUserSession._branchCodeId)
                                        renameMastersWindow.NewName = renameMastersWindow.NewName + " " + LoginUserSession._branchCodeId;

                                }

                            }

                            // The rename goes ahead only when DuplicateMasterExists returns false
                            // for the new name, the item's TypeId, true and the item's own Id.
                            // Otherwise nothing is saved, and no message is shown here.
                            if (!new MstHelper().DuplicateMasterExists(renameMastersWindow.NewName, renamebleItem.PartyMstData.BaseData.TypeId, true, renamebleItem.PartyMstData.BaseData.Id))
                            {
                                string _resultFromDataBase = RenameDataProcess(mstId, renameMastersWindow.NewName);
                                if (string.IsNullOrEmpty(_resultFromDataBase))
                                {
                                    renamebleItem.Header = renameMastersWindow.NewName;
                                    renamebleItem.PartyMstData.BaseData.Name = renameMastersWindow.NewName;

                                    if (renamebleItem.PartyMstData.BaseData.GroupId == 1)
                                    {
                                        // For a group, the matching GroupList entry is renamed
                                        // too, and the combo is rebound so it shows the new name.
                                        _viewModel.GroupList.Where(x => x.Id == (renamebleItem.PartyMstData.BaseData.Id)).ToList()[0].Name = renameMastersWindow.NewName;
                                        comboGroup.ItemsSource = null;
                                        comboGroup.ItemsSource = _viewModel.GroupList;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When the dialog closes without a rename but OKClicked is set, the
                            // method calls itself and reopens the dialog. Each reopen starts again
                            // with ClearAndFocus.
                            if (renameMastersWindow.cwin.OKClicked)
                            {
                                MasterRenameProcess();
                            }

                        }
                    }
                    // The item is deselected whatever the branch check or dialog outcome.
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(MessageType.Msg, "Please Select the Master");
                }
            }
            catch (Exception e)
            {
                msh.MessageBox(MessageType.Error, e.Message);
            }
        }

        /// <summary>
        /// Builds &lt;Mst&gt;&lt;MstData MstId="…" Name="…"/&gt;&lt;/Mst&gt;, with XAttribute
        /// escaping the name, and passes the Rename transaction code. It returns the raw result
        /// string, which the caller treats as success only when empty.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {
            XElement xmlElement = new XElement("Mst",
                new XElement("MstData",
                    new XAttribute("MstId", mstId),
                    new XAttribute("Name", newName)));
            return dch.GetResultFromDataBase(SPName.USP_MstGetHelper.ToString(), xmlElement, ((int)TransType.Rename).ToString());

        }
        #endregion
        #endregion

        /// <summary>
        /// Delegates to ShowInactiveMastersProcess.
        /// </summary>
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }
    }
}
