/*
 * Loads and saves branch masters for a WPF user control. It turns XML attribute sets into
 * preference, registration, personal and bank info objects, and builds the branch tree from the
 * in-memory item list `_branchMstTreeViewItemList`. The tree builder picks root items either from
 * the ids in `gorupconfigList` or from items with ParentId 0, then hangs children under them, one
 * level deep or recursively. SaveMaster runs a short-circuit chain of checks before dispatching on
 * `editMode`. The insert path calls a stored procedure, then copies the saved values into a new
 * tree item placed under its group or at the root.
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
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using FensaLia;
using System.Collections.ObjectModel;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Masters
{    
    public partial class BranchesUC : UserControl, IMaster
    {
        #region Loading
        /// <summary>
        /// Only MstId is required; each optional attribute that is missing leaves its property at
        /// the default. Id attributes go through a fresh ListHelper, some converted to long and
        /// some passed as raw strings. SalesUnitId fills CustomerGroup and PurchaseUnitId fills
        /// Party, so the attribute names do not match the properties they set.
        /// </summary>
        public AccountPreferencesData GetAccountPreferencesData(XElement xele)
        {
            ListHelper listHelper = new ListHelper();
            AccountPreferencesData accountPreferencesData = new AccountPreferencesData();
            // If MstId is missing, `.Value` throws a NullReferenceException, and a non-numeric
            // value makes Convert.ToInt64 throw a FormatException; nothing here catches either.
            accountPreferencesData.MstId = Convert.ToInt64(xele.Attribute("MstId").Value);
            if (xele.Attribute("PriceListId") != null)
            {
                accountPreferencesData.PriceList = listHelper.GetCommonMstData(Convert.ToInt64(xele.Attribute("PriceListId").Value));
            }
            if (xele.Attribute("AgentId") != null)
            {
                accountPreferencesData.Agent = listHelper.GetCommonMstData(Convert.ToInt64(xele.Attribute("AgentId").Value));
            }
            if (xele.Attribute("TransporterId") != null)
            {
                accountPreferencesData.Transporter = listHelper.GetCommonMstData(Convert.ToInt64(xele.Attribute("TransporterId").Value));
            }
            if (xele.Attribute("ExecutiveId") != null)
            {
                accountPreferencesData.Executive = listHelper.GetCommonMstData(Convert.ToInt64(xele.Attribute("ExecutiveId").Value));
            }
            if (xele.Attribute("CreditLimit") != null)
            {
                accountPreferencesData.CreditLimit = Convert.ToDecimal(xele.Attribute("CreditLimit").Value);
            }
            if (xele.Attribute("DueDays") != null)
            {
                accountPreferencesData.DueDays = Convert.ToInt32(xele.Attribute("DueDays").Value);
            }
            if (xele.Attribute("SalesAccountId") != null)
            {
                accountPreferencesData.SalesAccount = listHelper.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("SalesAccountId").Value);
            }
            if (xele.Attribute("PurchaseAccountId") != null)
            {
                accountPreferencesData.PurchaseAccount = listHelper.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("PurchaseAccountId").Value);
            }
            if (xele.Attribute("SalesUnitId") != null)
            {
                // Resolved against the view model's CustomerGroupList instead of the database, so
                // that list must already be filled when this runs.
                accountPreferencesData.CustomerGroup = listHelper.GetMstTypeDataByGivenList(xele.Attribute("SalesUnitId").Value, _viewModel.CustomerGroupList);
            }
            if (xele.Attribute("PurchaseUnitId") != null)
            {
                accountPreferencesData.Party = listHelper.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("PurchaseUnitId").Value);
            }
            return accountPreferencesData;
        }

        /// <summary>
        /// Unlike the preferences reader, every attribute here is read without a null check, so any
        /// missing one throws a NullReferenceException. It is static and uses no instance state.
        /// </summary>
        public static AccountRegistrationInfoData GetAccountRegistrationInfoData(XElement xele)
        {
            AccountRegistrationInfoData accountRegistrationInfoData = new AccountRegistrationInfoData();
            accountRegistrationInfoData.MstId = Convert.ToInt64(xele.Attribute("MstId").Value);
            accountRegistrationInfoData.PAN = xele.Attribute("PAN").Value;
            accountRegistrationInfoData.TIN = xele.Attribute("TIN").Value;
            accountRegistrationInfoData.GST = xele.Attribute("GST").Value;
            accountRegistrationInfoData.CST = xele.Attribute("CST").Value;
            accountRegistrationInfoData.LicenceNo = xele.Attribute("LicenceNo").Value;
            accountRegistrationInfoData.CENo = xele.Attribute("CENo").Value;
            accountRegistrationInfoData.CEDivision = xele.Attribute("CEDivision").Value;
            return accountRegistrationInfoData;
        }

        /// <summary>
        /// DOB and DOM are both required. Convert.ToDateTime parses with the current culture and
        /// throws a FormatException on an empty or unparsable value.
        /// </summary>
        public static AccountPersonalInfoData GetAccountPersonalInfoData(XElement xele)
        {
            AccountPersonalInfoData accountPersonalInfoData = new AccountPersonalInfoData();
            accountPersonalInfoData.MstId = Convert.ToInt64(xele.Attribute("MstId").Value);
            accountPersonalInfoData.DOB = Convert.ToDateTime(xele.Attribute("DOB").Value);
            accountPersonalInfoData.DOM = Convert.ToDateTime(xele.Attribute("DOM").Value);
            return accountPersonalInfoData;
        }

        /// <summary>
        /// Reads three fixed bank slots (numbered 1 to 3), each with an account number, bank name
        /// and branch details. All ten attributes, MstId included, must be present or `.Value`
        /// throws.
        /// </summary>
        public AccountBankInfoData GetAccountBankInfoData(XElement xele)
        {
            AccountBankInfoData accountBankInfoData = new AccountBankInfoData();
            accountBankInfoData.MstId = Convert.ToInt64(xele.Attribute("MstId").Value);
            accountBankInfoData.AccountNo1 = xele.Attribute("AccountNo1").Value;
            accountBankInfoData.BankName1 = xele.Attribute("BankName1").Value;
            accountBankInfoData.BranchDetails1 = xele.Attribute("BranchDetails1").Value;
            accountBankInfoData.AccountNo2 = xele.Attribute("AccountNo2").Value;
            accountBankInfoData.BankName2 = xele.Attribute("BankName2").Value;
            accountBankInfoData.BranchDetails2 = xele.Attribute("BranchDetails2").Value;
            accountBankInfoData.AccountNo3 = xele.Attribute("AccountNo3").Value;
            accountBankInfoData.BankName3 = xele.Attribute("BankName3").Value;
            accountBankInfoData.BranchDetails3 = xele.Attribute("BranchDetails3").Value;
            return accountBankInfoData;
        }
        /// <summary>
        /// Clears `_treeList` before rebuilding so the duplicate check in
        /// AddingMstTreeViewItemsToTreeView starts empty. When the source list is null or empty the
        /// TreeView's existing items are left as they were, not cleared.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView)
        {
            _treeList.Clear();
            if (_branchMstTreeViewItemList != null && _branchMstTreeViewItemList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView);
            }
        }
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView)
        {
            try
            {
                treeView.Items.Clear();
                List<BranchesMstTreeViewItem> parentItemList = new List<BranchesMstTreeViewItem>();
                // In configured mode, roots are the items whose own Id appears in
                // `gorupconfigList`, in the list's order. An id listed twice adds the same item
                // twice here, and the `_treeList` check below drops the second copy.
                if (gorupconfigList != null && gorupconfigList.Count > 0)
                {
                    foreach (long parentItem in gorupconfigList)
                    {
                        parentItemList.AddRange(_branchMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(parentItem)).ToList());
                    }
                }
                else
                    parentItemList = _branchMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.ParentId.Equals(0)).ToList();

                foreach (BranchesMstTreeViewItem parentItem in parentItemList)
                {
                    // Inactive roots are skipped together with their whole subtree. Checking
                    // `_treeList` keeps any item from being placed in the tree twice.
                    if (parentItem.PartyMstData.BaseData.Inactive == 0 && !_treeList.Any(z => z.PartyMstData.BaseData.Id == parentItem.PartyMstData.BaseData.Id))
                    {
                        treeView.Items.Add(parentItem);
                        _treeList.Add(parentItem);
                        // Children are the items whose ParentId equals this root's Id.
                        List<BranchesMstTreeViewItem> childList = _branchMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.ParentId.Equals(parentItem.PartyMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            // Configured mode attaches only one level of non-group children.
                            // Otherwise the whole ParentId chain below the root is attached
                            // recursively.
                            if (gorupconfigList != null && gorupconfigList.Count > 0)
                                AddingMstChildItemsToParentTreeViewItem(parentItem, childList);
                            else
                                AddingChildItemsToParentTreeViewItem(parentItem, childList);
                        }
                        // GroupId 0 marks a plain branch and is drawn normal. Any other value, for
                        // example 1 for a group, is drawn bold.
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
            catch (Exception Ex)
            {
                // Any exception is shown as an error message and the tree keeps whatever was added
                // before the failure.
                msh.MessageBox(MessageType.Error, Ex.Message);
            }
        }
        /// <summary>
        /// Attaches only direct children that are active and have GroupId 0; sub-groups are left
        /// out and grandchildren are never looked up. Clearing the parent's items first keeps
        /// repeated rebuilds from stacking duplicates.
        /// </summary>
        private void AddingMstChildItemsToParentTreeViewItem(BranchesMstTreeViewItem parentItem, List<BranchesMstTreeViewItem> childList)
        {
            try
            {
                parentItem.Items.Clear();
                foreach (BranchesMstTreeViewItem item in childList)
                {
                    if (item.PartyMstData.BaseData.Inactive == 0 && item.PartyMstData.BaseData.GroupId == 0)
                    {
                        parentItem.Items.Add(item);
                        _treeList.Add(item);
                        item.FontWeight = FontWeights.Normal;
                    }
                }
            }
            catch (Exception Ex)
            {
                msh.MessageBox(MessageType.Error, Ex.Message);
            }
        }
        /// <summary>
        /// Recursive: for each active child it looks up that child's own children in
        /// `_branchMstTreeViewItemList` and recurses. The depth therefore follows the ParentId
        /// chain, and an inactive child hides everything beneath it.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(BranchesMstTreeViewItem parentItem, List<BranchesMstTreeViewItem> childList)
        {
            try
            {
                parentItem.Items.Clear();
                foreach (BranchesMstTreeViewItem item in childList)
                {
                    if (item.PartyMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        _treeList.Add(item);
                        List<BranchesMstTreeViewItem> childItemList = _branchMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.ParentId.Equals(item.PartyMstData.BaseData.Id)).ToList();
                        if (childItemList != null && childItemList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childItemList);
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
            catch (Exception Ex)
            {
                msh.MessageBox(MessageType.Error, Ex.Message);
            }
        }

        /// <summary>
        /// Returns 1 after a successful insert, whatever UpdateProcessForTheEditedMst returns after
        /// an edit, and 0 otherwise. The `&amp;&amp;` operators short-circuit, so the first failing
        /// check shows its message and the later checks never run. Server validation is required on
        /// both paths.
        /// </summary>
        public int SaveMaster()
        {
            if (EnteredDataIsValid() && (ZoneValidation() && ValidatePayModeData() && ValidateCommissionData()))
            {
                if (UserRequiredMasterValidation())
                {
                    if (!editMode)
                    {
                        if (mH.GetServerValidation())
                        {
                            return SaveProcessForTheNewlyCreatedMst();
                        }
                    }
                    else
                    {
                        if (mH.GetServerValidation())
                        {
                            return UpdateProcessForTheEditedMst();
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// A branch zone is required only for plain branches (GroupId 0); groups pass. For a plain
        /// branch, a null BranchZone would throw before the Id test.
        /// </summary>
        public bool ZoneValidation()
        {
            if (_viewModel._partyMstData.BaseData.GroupId == 0)
            {
                if (_viewModel._partyMstData.BranchZone.Id > 0)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Branch Zone.");
                    comboBranchZone.Focus();
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// For a plain branch (GroupId 0) a parent group must be chosen before the duplicate-name
        /// check runs. A group (GroupId 1) gets only the duplicate check, and any other GroupId
        /// value passes with no duplicate check. A null Name throws at Trim, which is caught below
        /// and gives false.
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
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }
                    }
                    else if (_viewModel._partyMstData.BaseData.GroupId == 1)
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
                {
                    // A name of only spaces fails the trimmed test above but is not null or empty
                    // here, so it returns false with no message shown.
                    if (string.IsNullOrEmpty(_viewModel._partyMstData.BaseData.Name))
                    {
                        msh.MessageBox(MessageType.Information, "Name Should not be Empty.");
                        txtName.Focus();
                    }

                }

            }
            catch (Exception Ex)
            {
                msh.MessageBox(MessageType.Error, Ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Checks the five header panels in order (General, Preferences, Address, Registration
        /// Info, Bank Info) and stops at the first one that fails.
        /// </summary>
        private bool UserRequiredSingleRowMasterValidation()
        {
            List<object> headerParent = new List<object>();
            headerParent.Add(wpGeneral);
            headerParent.Add(wpPreferences);
            headerParent.Add(wpAddress);
            headerParent.Add(wpRegistrationInfo);
            headerParent.Add(wpBankInfo);
            foreach (Object parent in headerParent)
            {
                if (!mch.DoUserRequiredHeaderValidation(parent)) return false;
            }
            return true;
        }

        /// <summary>
        /// The body check runs only after all header panels pass. It validates the pay-mode rows
        /// against `userRequiredBodyDict` and shows its own message when it fails.
        /// </summary>
        public bool UserRequiredMasterValidation()
        {
            if (UserRequiredSingleRowMasterValidation())
            {
                if (mch.DoUserRequiredBodyValidationMst(_viewModel._partyMstData.PayModesDataSource, userRequiredBodyDict))
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required fields in Body.");
                }
            }
            return false;
        }
        /// <summary>
        /// Runs the same body check as UserRequiredMasterValidation, but on whatever collection the
        /// caller passes in.
        /// </summary>
        private bool UserRequiredBodyValidation(ObservableCollection<PayModesData> dataSource)
        {
            if (mch.DoUserRequiredBodyValidationMst(dataSource, userRequiredBodyDict))
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Passes the name, type, edit mode and current Id to MstHelper.DuplicateMasterExists; a
        /// true result blocks the save.
        /// </summary>
        private bool MasterExists()
        {
            return new MstHelper().DuplicateMasterExists(_viewModel._partyMstData.BaseData.Name, _viewModel._partyMstData.BaseData.TypeId, editMode, _viewModel._partyMstData.BaseData.Id);
        }

        /// <summary>
        /// The last row is never checked. For example, with 3 rows only rows 1 and 2 are tested. A
        /// row fails only when its Account or PayMode is set but has an Id below 1; null references
        /// pass. The insert path likewise drops the last row.
        /// </summary>
        private bool ValidatePayModeData()
        {
            if (_viewModel._partyMstData.PayModesDataSource != null && _viewModel._partyMstData.PayModesDataSource.Count > 0)
            {
                int count = 0;
                foreach (PayModesData data in _viewModel._partyMstData.PayModesDataSource)
                {
                    count++;
                    if (count < _viewModel._partyMstData.PayModesDataSource.Count)
                    {
                        if ((data.Account != null && data.Account.Id < 1) || (data.PayMode != null && data.PayMode.Id < 1))
                        {
                            msh.MessageBox(MessageType.Information, "Please Enter Values In PayMode Tab");
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Two checks run for each row. First, any date that has more than one row with a positive
        /// Rate fails: two rows on the same day with rates 2 and 3 fail, while a same-day row with
        /// rate 0 is allowed. Second, every row except the last must have a nonzero Rate. Each row
        /// rescans the whole collection, so the work grows with the square of the row count.
        /// </summary>
        private bool ValidateCommissionData()
        {
            if (_viewModel._partyMstData.CommissionsDataSource != null && _viewModel._partyMstData.CommissionsDataSource.Count > 0)
            {
                int count = 0;
                foreach (CommissionsData data in _viewModel._partyMstData.CommissionsDataSource)
                {
                    count++;

                    List<CommissionsData> cList = _viewModel._partyMstData.CommissionsDataSource.Where(x => x.EffectiveFrom.Date.Equals(data.EffectiveFrom.Date) && x.Rate > 0).ToList();

                    if (cList != null && cList.Count > 1)
                    {
                        msh.MessageBox(MessageType.Information, "Please Enter Values In Commission Tab");
                        return false;
                    }

                    if (count < _viewModel._partyMstData.CommissionsDataSource.Count)
                    {
                        if (data.EffectiveFrom == null || data.Rate == 0)
                        {
                            msh.MessageBox(MessageType.Information, "Please Enter Values In Commission Tab");
                            return false;
                        }
                    }
                }
            }
            return true;
        }


        private int SaveProcessForTheNewlyCreatedMst()
        {
            int returnValue = 0;
            long parentId = 0;
            // The parent is the selected group, or 0 so the new master becomes a root.
            if (_viewModel._partyMstData.GroupData.Id > 0)
            {
                parentId = _viewModel._partyMstData.GroupData.Id;
            }
            // The Id, TypeId and ParentId are set before the XML is built so the insert carries
            // them.
            _viewModel._partyMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._partyMstData.BaseData.TypeId = MasterTypeId;
            _viewModel._partyMstData.BaseData.ParentId = parentId;

            // These flags decide which sections go into the insert XML. The same flags later
            // decide which sections are copied to the tree item, so the tree matches what was
            // sent.
            Boolean AddEnteredAddressData = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.AddressData);
            Boolean AddEnteredDeliveryAddressData = _viewModel.EnteredAddressDataIsValid(_viewModel._partyMstData.DeliveryAddressData);
            Boolean AddEnteredPreferencesData = _viewModel.EnteredPreferencesDataIsValid();
            Boolean AddEnteredRegistrationInfoData = _viewModel.EnteredRegistrationInfoDataIsValid();
            Boolean AddEnteredBankInfoData = _viewModel.EnteredBankInfoDataIsValid();
            Boolean AddPayModes = _viewModel.PayModesBodyValidation();
            Boolean AddCommissions = _viewModel.CommissionBodyValidation();

            XElement xele = _viewModel.PrepareCustomerAccountMstDataXElement(AddEnteredPreferencesData, AddEnteredAddressData, AddEnteredRegistrationInfoData, AddEnteredDeliveryAddressData, AddEnteredBankInfoData, AddPayModes, AddCommissions);
            string result = dch.GetResultFromDataBase(SPName.USP_INSERT_CUSTOMER_ACCOUNT_MST.ToString(), xele, TransType.CUSTOMER.ToString());
            long mstId = 0;
            int branchId = 0;
            // Each child element that has attributes overwrites mstId and branchId, so the last
            // one wins. Such an element without MstId or BranchId throws, and so does malformed
            // XML, since XElement.Parse is not guarded here.
            if (!string.IsNullOrEmpty(result))
            {
                XElement xele1 = XElement.Parse(result);
                foreach (XElement ele in xele1.Elements())
                {
                    if (ele.HasAttributes)
                    {
                        mstId = Convert.ToInt64(ele.Attribute("MstId").Value);
                        branchId = Convert.ToInt32(ele.Attribute("BranchId").Value);
                    }
                }
            }
            // An mstId of 0 means nothing was saved: the form keeps its contents, the name box
            // gets focus, and 0 is returned.
            if (mstId > 0)
            {
                if (!string.IsNullOrEmpty(result))
                {
                    // The tree item is built from the values just saved instead of being reloaded
                    // from the database.
                    BranchesMstTreeViewItem parentItem = new BranchesMstTreeViewItem(mstId, _viewModel._partyMstData.BaseData.Name);
                    parentItem.PartyMstData.BaseData.TypeId = MasterTypeId;
                    parentItem.PartyMstData.BaseData.ParentId = parentId;
                    parentItem.PartyMstData.VoucherSeriesText = _viewModel._partyMstData.VoucherSeriesText;
                    parentItem.PartyMstData.BaseData.Code = _viewModel._partyMstData.BaseData.Code;
                    parentItem.PartyMstData.BaseData.Description = _viewModel._partyMstData.BaseData.Description;
                    parentItem.PartyMstData.BaseData.GroupId = _viewModel._partyMstData.BaseData.GroupId;
                    parentItem.partyMstData.BaseData.RoleId = _viewModel._partyMstData.BaseData.RoleId;
                    parentItem.PartyMstData.BranchZone = _viewModel._partyMstData.BranchZone;
                    if (AddEnteredAddressData)
                    {
                        parentItem.PartyMstData.AddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.AddressData);
                    }
                    if (AddEnteredDeliveryAddressData)
                    {
                        parentItem.PartyMstData.DeliveryAddressData = _viewModel.MasterAddressDataAddtoList(_viewModel._partyMstData.DeliveryAddressData);
                    }
                    if (AddEnteredPreferencesData)
                    {
                        parentItem.PartyMstData.PreferencesData = _viewModel.MasterPreferencesDataAddtoList();
                    }
                    if (AddEnteredRegistrationInfoData)
                    {
                        parentItem.PartyMstData.RegistrationInfoData = _viewModel.MasterRegistrationInfoDataAddtoList();
                    }
                    if (AddEnteredBankInfoData)
                    {
                        parentItem.PartyMstData.BankInfoData = _viewModel.MasterBankInfoDataAddtoList();
                    }
                    // Copies every pay-mode row except the last. For example, 3 rows gives 2
                    // copied, matching the rows that ValidatePayModeData checked.
                    int payModeCount = 0;
                    foreach (PayModesData data in _viewModel._partyMstData.PayModesDataSource)
                    {
                        payModeCount++;
                        if (payModeCount < _viewModel._partyMstData.PayModesDataSource.Count)
                        {
                            parentItem.PartyMstData.PayModesDataSource.Add(data);
                        }
                    }
                    // The commission rows use the same rule and skip the final row.
                    int commissionCount = 0;
                    foreach (CommissionsData data in _viewModel._partyMstData.CommissionsDataSource)
                    {
                        commissionCount++;
                        if (commissionCount < _viewModel._partyMstData.CommissionsDataSource.Count)
                        {
                            parentItem.PartyMstData.CommissionsDataSource.Add(data);
                        }
                    }
                    parentItem.PartyMstData.ConsiderforMRP = _viewModel._partyMstData.ConsiderforMRP;
                    parentItem.PartyMstData.BranchCodeId = branchId;


                    // Adding to the backing list lets later rebuilds and the group lookup below
                    // see the new item.
                    _branchMstTreeViewItemList.Add(parentItem);

                    if (_viewModel._partyMstData.GroupData.Id > 0)
                    {
                        // The selected group must already be in `_branchMstTreeViewItemList`. If
                        // it is not, `ToList()[0]` throws an ArgumentOutOfRangeException, which is
                        // not caught in this method.
                        BranchesMstTreeViewItem gr = _branchMstTreeViewItemList.Where(x => x.PartyMstData.BaseData.Id.Equals(_viewModel._partyMstData.GroupData.Id)).ToList()[0];
                        gr.Items.Add(parentItem);
                        // When the new master is itself a group it is drawn bold and added to
                        // GroupList. Setting ItemsSource to null and back makes the combo read the
                        // list again, so the new group can be picked at once.
                        if (parentItem.PartyMstData.BaseData.GroupId == 1)
                        {
                            parentItem.FontWeight = FontWeights.Bold;
                            MstType type = new MstType();
                            type.Id = mstId;
                            type.Name = parentItem.PartyMstData.BaseData.Name;
                            _viewModel.GroupList.Add(type);
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                        else
                        {
                            parentItem.FontWeight = FontWeights.Normal;
                        }
                    }
                    else
                    {
                        // A master with no parent group goes straight under the tree root. It is
                        // normal weight, and made bold only if it is a group.
                        parentItem.FontWeight = FontWeights.Normal;
                        masterTreeView.Items.Add(parentItem);
                        if (parentItem.PartyMstData.BaseData.GroupId == 1)
                        {
                            parentItem.FontWeight = FontWeights.Bold;
                            MstType type = new MstType();
                            type.Id = mstId;
                            type.Name = parentItem.PartyMstData.BaseData.Name;
                            _viewModel.GroupList.Add(type);
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }

                    // On success the selection is cleared, 1 is returned, and the controls are
                    // emptied with focus on the name box for the next entry.
                    msh.MessageBox(MessageType.Information, "Master Created Successfully.");
                    parentItem.IsSelected = false;
                    returnValue = 1;
                    ClearAllControls();
                    txtName.Focus();
                }
            }
            else
            {
                txtName.Focus();
            }
            return returnValue;
        }
        #endregion
    }
}
