/*
 * Refreshes the candidate list of a default-value combo box in a transaction configuration grid
 * when it loses focus. The handler takes the row object from the combo's DataContext. It builds a
 * list of masters for that row, either from the header account groups ticked on the row or, if
 * none are ticked, from the branch picked by the row's TypeId. It then binds that list to the
 * combo and stores it in the row's CommonMstList. The handler and its helpers share the fields
 * allMastersList, toLocationList and the other location and bin lists, which are filled just
 * before they are bound. A final check stops a required field that is hidden or read-only from
 * being left without a value.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransConfigForMultiDataGrids.xaml
    /// </summary>
    public partial class TransConfigForMultiDataGrids : UserControl
    {
        /// <summary>
        /// Runs on every focus loss, so the list is rebuilt each time rather than cached. If the
        /// row already holds a master (CommonMst.Id &gt; 0), most branches offer only that one
        /// entry, and the wider list is queried only while no master is set. Some branches assign
        /// CommonMstList and others append to it, so how often the handler runs affects what the
        /// row holds.
        /// </summary>
        private void newdgCACBDefaultValue_LostFocus(object sender, RoutedEventArgs e)
        {
            // The handler is only useful when attached to a ComboBox; any other sender skips all
            // the work.
            ComboBox source = sender as ComboBox;
            if (source != null)
            {
                // Each grid row carries its own TransactionConfigurationBodyData, so the list
                // built here is specific to the row being edited.
                TransactionConfigurationBodyData selectedData = source.DataContext as TransactionConfigurationBodyData;
                if (selectedData != null)
                {
                    // Takes the distinct Ids of the header account groups whose Selected flag is
                    // true. A group ticked twice is queried once, and rows whose Selected is false
                    // or null are ignored.
                    List<long> headerAccountGroupDataList = (selectedData.HeaderAccountGroupsList.Where(x => x.Selected == true).Select(x => x.Id).Distinct()).ToList();

                    if (headerAccountGroupDataList != null && headerAccountGroupDataList.Count > 0)
                    {
                        // allMastersList is a shared field. It is cleared on every pass so an
                        // earlier row's lookup never leaks into this one, even when the row's own
                        // master is used instead.
                        this.allMastersList = new List<CommonMstData>();

                        List<CommonMstData> lstData = new List<CommonMstData>();

                        // Unlike the type-based branches below, this path checks CommonMst for
                        // null before reading its Id, so a row with no master object still reaches
                        // the group lookup.
                        if (selectedData.CommonMst != null && selectedData.CommonMst.Id > 0)
                        {
                            lstData.Add(selectedData.CommonMst);
                        }
                        else
                        {
                            // If the group lookup returns null or an empty list, lstData stays the
                            // empty list created above. The combo then shows nothing; there is no
                            // fallback to a type-based query in this path.
                            this.allMastersList = this.ch.GetAllMastersBasedonGroupId(headerAccountGroupDataList);
                            if (allMastersList != null && allMastersList.Count > 0)
                            {
                                lstData = allMastersList;
                            }
                        }

                        // The same list instance goes to both the combo and the row, so the row's
                        // CommonMstList mirrors what the user can pick.
                        source.ItemsSource = lstData;
                        selectedData.CommonMstList = lstData;
                    }
                    else
                    { 
                        //For Master Based on Type Account
                        if (selectedData.TypeId == 1)
                        {
                            // In this and the following type branches, CommonMst.Id is read
                            // without a null check, so the row must already carry a CommonMst
                            // object here. Example: TypeId 1 with CommonMst.Id 0 queries the
                            // AccountsGroup ids, while Id 7 offers just that one master.
                            List<int> groupIds = new MstTypeGroup().AccountsGroup;
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);
                            else
                                lstData = this.lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Account);

                            // Only the fresh lstData is bound to the combo.
                            source.ItemsSource = lstData;
                            // AddRange appends rather than replaces, so CommonMstList must be
                            // non-null. After several focus losses it holds entries from earlier
                            // passes as well as the ones the combo now shows.
                            selectedData.CommonMstList.AddRange(lstData);
                        }
                        //For Master Based on Type Party
                        else if (selectedData.TypeId == 2)
                        {
                            List<int> groupIds = new MstTypeGroup().PartiesGroup;
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);
                            else
                                lstData = this.lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, MasterType.Account);

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList.AddRange(lstData);
                        }
                        //For Master Based on NonParties Account
                        else if (selectedData.TypeId == 3)
                        {
                            List<int> groupIds = new MstTypeGroup().NonPartiesAccountsGroup;
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);
                            else
                                lstData = this.lh.GetTop50MastersFromDataBase(new MstTypeGroup().NonPartiesAccountsGroup, MasterType.Account);

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList.AddRange(lstData);
                        }
                        //For Master Based on Tax Account
                        else if (selectedData.TypeId == 4)
                        {
                            List<int> groupIds = new MstTypeGroup().TaxAccountsGroup;
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);
                            else
                                lstData = this.lh.GetTop50MastersFromDataBase(new MstTypeGroup().TaxAccountsGroup, MasterType.Account);

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList.AddRange(lstData);
                        }
                        //For Master Based on PartiesGroupWithCashBankODAccounts  --- Receipt Account
                        else if (selectedData.TypeId == 5)
                        {
                            // The helper handles the group-first and type-fallback logic for this
                            // combined group list and appends to CommonMstList, like the account
                            // branches above.
                            SetComboItemSourceByGivenGroupValue(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, selectedData, source);
                        }
                        //For Master Based on CashBankODAccounts  --- Payment Account
                        else if (selectedData.TypeId == 6)
                        {
                            List<int> groupIds = new MstTypeGroup().CashBankODAccountsGroup;
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);
                            else
                                lstData = this.lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashBankODAccountsGroup, MasterType.Account);

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList.AddRange(lstData);

                        }
                        //For Master Based on ItemOrMasterTyp  ---  Group
                        else if (selectedData.TypeId == 7)
                        {
                            // Unlike the account branches, this branch queries by the item group
                            // type id with MasterType.Item, and it replaces CommonMstList instead
                            // of appending.
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);
                            else
                                lstData = this.lh.GetTop50MastersFromDataBase(MstTypeId.ItemsGroup, MasterType.Item);

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList = lstData;
                        }
                        //For Master Based on Locations
                        else if (selectedData.TypeId == 8)
                        {
                            // Passing null makes the helper work from the screen-level header data
                            // only. The field locationsList, which it is expected to fill, is read
                            // right after.
                            GetLocationsListForTheSelectedBranch(null);

                            source.ItemsSource = locationsList;
                            selectedData.CommonMstList = locationsList;
                        }
                        //For Master Based on StorageBins in Locations for FROM LOCATION
                        else if (selectedData.TypeId == 9)
                        {
                            // Same pattern as the locations branch: the helper is called with
                            // null, and the shared field storageBinsList is then bound to both
                            // combo and row.
                            GetStorageBinsListForTheSelectedLocation(null);

                            source.ItemsSource = storageBinsList;
                            selectedData.CommonMstList = storageBinsList;
                        }
                        //For Master Based on TransitBins in Locations for FROM LOCATION
                        else if (selectedData.TypeId == 16)
                        {
                            // TypeId 16 is tested here, after 9; because every test in the chain
                            // is an equality check, the order of these branches does not change
                            // which one runs.
                            GetTransitBinsListForTheSelectedLocation(null);

                            source.ItemsSource = transitBinsList;
                            selectedData.CommonMstList = transitBinsList;
                        }
                        //For Master Based on TransactionRoundOffTypes
                        else if (selectedData.TypeId == 10)
                        {
                            // Fixed lookup lists follow a merge pattern: the row's current master
                            // goes first, then every list item whose Id differs from it. Example:
                            // CommonMst.Id 3 and round-off types with Ids 1, 2, 3 give [3, 1, 2],
                            // so the current choice appears once, at the top.
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);

                            VoucherHelper vh = new VoucherHelper();
                            foreach (var item in vh.GetRoundoffTypeListByReturnasCommonMstData())
                            {
                                // When no master is set (Id 0), this test also drops any item
                                // whose Id is 0.
                                if (!(item.Id == selectedData.CommonMst.Id))
                                {
                                    lstData.Add(item);
                                }
                            }

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList = lstData;
                        }
                        //For Master Based on InvoiceTypes
                        else if (selectedData.TypeId == 35)
                        {
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);

                            VoucherHelper vh = new VoucherHelper();
                            foreach (var item in vh.GetInvoiceModeListByReturnsCommonMstData())
                            {
                                if (!(item.Id == selectedData.CommonMst.Id))
                                {
                                    lstData.Add(item);
                                }
                            }

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList = lstData;
                        }
                        //For Master Based on PaymentTypes
                        else if (selectedData.TypeId == 36)
                        {
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);

                            VoucherHelper vh = new VoucherHelper();
                            foreach (var item in vh.GetPaymentModeListByReturnsCommonMstData())
                            {
                                // Unlike the other merge loops, the extra Id == 0 test keeps every
                                // payment mode when no master is chosen, including one whose own
                                // Id is 0. Example: no master and modes 0, 1, 2 give [0, 1, 2].
                                if (selectedData.CommonMst.Id == 0 || !(item.Id == selectedData.CommonMst.Id))
                                {
                                    lstData.Add(item);
                                }
                            }

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList = lstData;
                        }
                        //For Master Based on Income Accounts
                        else if (selectedData.TypeId == 11)
                        {
                            // The account-type branches all share one shape: a known master alone,
                            // or otherwise a query over the given group list with
                            // MasterType.Account, appended to CommonMstList.
                            List<int> groupIds = new MstTypeGroup().IncomesAccountsGroup;
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);
                            else
                                lstData = this.lh.GetTop50MastersFromDataBase(new MstTypeGroup().IncomesAccountsGroup, MasterType.Account);

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList.AddRange(lstData);
                        }
                        //For Master Based on Service Types
                        else if (selectedData.TypeId == 12)
                        {
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);

                            // Service types come from AutoServiceHelper rather than from the
                            // VoucherHelper used by the voucher lookups above. The merge rule is
                            // the same.
                            AutoServiceHelper vh = new AutoServiceHelper();
                            foreach (var item in vh.GetServiceTypeData())
                            {
                                if (!(item.Id == selectedData.CommonMst.Id))
                                {
                                    lstData.Add(item);
                                }
                            }

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList = lstData;
                        }
                        //For Master Based on FuelTypes
                        else if (selectedData.TypeId == 13)
                        {
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);

                            AutoServiceHelper vh = new AutoServiceHelper();
                            foreach (var item in vh.GetFuelStatusData())
                            {
                                if (!(item.Id == selectedData.CommonMst.Id))
                                {
                                    lstData.Add(item);
                                }
                            }

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList = lstData;
                        }
                        //For Master Based on OrderTypes
                        else if (selectedData.TypeId == 14)
                        {

                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);

                            // Order types and production transaction types are both read through
                            // lh and merged in the same way.
                            foreach (var item in this.lh.GetOrderTypeData())
                            {
                                if (!(item.Id == selectedData.CommonMst.Id))
                                {
                                    lstData.Add(item);
                                }
                            }

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList = lstData;
                        }
                        //For Master Based on ProductionTransTypes
                        else if (selectedData.TypeId == 15)
                        {
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);

                            foreach (var item in this.lh.GetProductionTransTypeData())
                            {
                                if (!(item.Id == selectedData.CommonMst.Id))
                                {
                                    lstData.Add(item);
                                }
                            }

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList = lstData;
                        }
                        //For Master Based on Items or Master
                        else if (selectedData.TypeId == 19)
                        {
                            // TypeId 19 uses the same item query as TypeId 7. Its chosen master is
                            // also what GetToLocationsListForTheSelectedBranch reads to find
                            // destination locations.
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);
                            else
                                lstData = this.lh.GetTop50MastersFromDataBase(MstTypeId.ItemsGroup, MasterType.Item);

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList = lstData;
                        }
                        //For Master Based on Locations
                        else if (selectedData.TypeId == 20)
                        {
                            // toLocationList keeps its previous value when the helper finds no
                            // TypeId 19 row with a positive master Id, so the combo may show an
                            // earlier branch's locations.
                            GetToLocationsListForTheSelectedBranch(null);

                            source.ItemsSource = toLocationList;
                            selectedData.CommonMstList = toLocationList;
                        }
                        //For Master Based on StorageBins in Locations for TO LOCATION
                        else if (selectedData.TypeId == 21)
                        {
                            // The destination bins helper is called with null, and the shared
                            // field toStorageBinsList is then bound to both combo and row.
                            GetToStorageBinsListForTheSelectedLocation(null);

                            source.ItemsSource = toStorageBinsList;
                            selectedData.CommonMstList = toStorageBinsList;
                        }
                        //For Master Based on Customer Account With Cash/Bank/OverDraft Account
                        else if (selectedData.TypeId == 22)
                        {
                            // TypeIds 22, 23 and 32 all go through the shared helper, each with
                            // its own combined group list.
                            SetComboItemSourceByGivenGroupValue(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, selectedData, source);
                        }
                        //For Master Based on Supplier Account With Cash/Bank/OverDraft Account
                        else if (selectedData.TypeId == 23)
                        {
                            SetComboItemSourceByGivenGroupValue(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, selectedData, source);
                        }
                        //For Master Based on ControlAccounts --- Party Account
                        else if (selectedData.TypeId == 25)
                        {
                            List<int> groupIds = new MstTypeGroup().ControlAccountsGroup;
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);
                            else
                                lstData = this.lh.GetTop50MastersFromDataBase(new MstTypeGroup().ControlAccountsGroup, MasterType.Account);

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList.AddRange(lstData);
                        }
                        //For Master Based on Purchase Accounts With Stock --- Purchase Account
                        else if (selectedData.TypeId == 32)
                        {
                            SetComboItemSourceByGivenGroupValue(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, selectedData, source);
                        }
                        //For Master Based on Student Master
                        else if (selectedData.TypeId == 41)
                        {
                            List<CommonMstData> lstData = new List<CommonMstData>();

                            if (selectedData.CommonMst.Id > 0)
                                lstData.Add(selectedData.CommonMst);
                            else
                                lstData = this.lh.GetTop50MastersFromDataBase(new MstTypeGroup().StudentsGroup, MasterType.Master);

                            source.ItemsSource = lstData;
                            selectedData.CommonMstList = lstData;
                        }
                        //For Master Based on Customer Account
                        else if (selectedData.TypeId == Convert.ToInt32(MstTypeId.ItemCategory))
                        {
                            SetComboItemSourceByGivenGroupValue(new MstTypeGroup().CustomerAccountsGroup, selectedData, source);
                        }
                        else
                        {
                            // For Masters Based on Master Type
                            if (selectedData.TypeId < Convert.ToInt32(MstTypeId.LastMasterTypeId + 1))
                            {
                                List<CommonMstData> lstData = new List<CommonMstData>();

                                // By De Morgan this is true when TypeId is Machine, 24, Location,
                                // Unit or Process. These types first try the ticked header groups
                                // before falling back to a per-type query.
                                if (!(selectedData.TypeId != Convert.ToInt32(MstTypeId.Machine) && selectedData.TypeId != 24 &&
                                    selectedData.TypeId != Convert.ToInt32(MstTypeId.Location) && selectedData.TypeId != Convert.ToInt32(MstTypeId.Unit)) ||
                                    selectedData.TypeId == Convert.ToInt32(MstTypeId.Process))
                                {
                                    bool? selected = true;

                                    // Same filter as the first group check, written through
                                    // Equals. A Selected value of null does not match true.
                                    headerAccountGroupDataList = (selectedData.HeaderAccountGroupsList.Where(x => x.Selected.Equals(selected)).Select(x => x.Id).Distinct()).ToList();

                                    // allMastersList is reset before the optional lookup, so an
                                    // empty group list leaves it empty, and the code then takes
                                    // the fallback path.
                                    this.allMastersList = new List<CommonMstData>();
                                    if (headerAccountGroupDataList != null && headerAccountGroupDataList.Count > 0)
                                    {
                                        this.allMastersList = this.ch.GetAllMastersBasedonGroupId(headerAccountGroupDataList);
                                    }
                                    // Group results are used only when no master is already
                                    // chosen; otherwise only the chosen master is offered.
                                    if (allMastersList != null && allMastersList.Count > 0)
                                    {
                                        if (selectedData.CommonMst.Id > 0)
                                            lstData.Add(selectedData.CommonMst);
                                        else
                                            lstData = allMastersList;
                                    }
                                    else
                                    {
                                        if (selectedData.CommonMst.Id > 0)
                                            lstData.Add(selectedData.CommonMst);
                                        else
                                        {
                                            // Exactly one of these five tests matches, because the
                                            // enclosing condition admits only these types. TypeId
                                            // 24 queries with the Location type id instead of its
                                            // own.
                                            if (selectedData.TypeId == Convert.ToInt32(MstTypeId.Machine))
                                                lstData = this.lh.GetTop50MastersFromDataBase(selectedData.TypeId, MasterType.Account);
                                            else if (selectedData.TypeId == Convert.ToInt32(MstTypeId.Process))
                                                lstData = this.lh.GetTop50MastersFromDataBase(selectedData.TypeId, MasterType.Account);
                                            else if (selectedData.TypeId == Convert.ToInt32(MstTypeId.Location))
                                                lstData = this.lh.GetTop50MastersFromDataBase(selectedData.TypeId, MasterType.Account);
                                            else if (selectedData.TypeId == 24)
                                                lstData = this.lh.GetTop50MastersFromDataBase(Convert.ToInt32(MstTypeId.Location), MasterType.Account);
                                            else if (selectedData.TypeId == Convert.ToInt32(MstTypeId.Unit))
                                                lstData = this.lh.GetTop50MastersFromDataBase(selectedData.TypeId, MasterType.Account);
                                        }
                                    }

                                    // The list is bound and assigned here, so lstData is not left
                                    // empty after a successful fallback.
                                    source.ItemsSource = lstData;
                                    selectedData.CommonMstList = lstData;
                                }
                                else
                                {
                                    // All remaining master types up to LastMasterTypeId skip the
                                    // group lookup and query directly by their own TypeId.
                                    if (selectedData.CommonMst.Id > 0)
                                        lstData.Add(selectedData.CommonMst);
                                    else
                                        lstData = this.lh.GetTop50MastersFromDataBase(selectedData.TypeId, MasterType.Account);

                                    source.ItemsSource = lstData;
                                    selectedData.CommonMstList = lstData;
                                }
                            }
                            // For Masters Based on Items Master Type
                            else if (selectedData.TypeId == Convert.ToInt32(MstTypeId.ItemsMaster) || selectedData.TypeId == Convert.ToInt32(MstTypeId.ServiceMaster))
                            {
                                // Items and service masters use the same group-first,
                                // per-type-fallback logic as the block above, keyed on their own
                                // TypeId.
                                this.allMastersList = new List<CommonMstData>();

                                List<CommonMstData> lstData = new List<CommonMstData>();

                                bool? selected = true;

                                // The group Ids are recomputed here, which replaces the empty list
                                // found at the top of this branch.
                                headerAccountGroupDataList = (selectedData.HeaderAccountGroupsList.Where(x => x.Selected.Equals(selected)).Select(x => x.Id).Distinct()).ToList();

                                if (headerAccountGroupDataList != null && headerAccountGroupDataList.Count > 0)
                                {
                                    this.allMastersList = this.ch.GetAllMastersBasedonGroupId(headerAccountGroupDataList);
                                }

                                // A non-empty group result wins only when the row has no master. A
                                // chosen master always takes priority.
                                if (allMastersList != null && allMastersList.Count > 0)
                                {
                                    if (selectedData.CommonMst.Id > 0)
                                        lstData.Add(selectedData.CommonMst);
                                    else
                                        lstData = allMastersList;
                                }
                                else
                                {
                                    if (selectedData.CommonMst.Id > 0)
                                        lstData.Add(selectedData.CommonMst);
                                    else
                                        lstData = this.lh.GetTop50MastersFromDataBase(selectedData.TypeId, MasterType.Account);
                                }

                                source.ItemsSource = lstData;
                                selectedData.CommonMstList = lstData;
                            }
                            // For Masters Based on  Master Type
                            else if (selectedData.TypeId > Convert.ToInt32(MstTypeId.LastMasterTypeId + 1)
                                && selectedData.TypeId != Convert.ToInt32(MstTypeId.ItemsMaster)
                                && selectedData.TypeId != Convert.ToInt32(MstTypeId.ActiveStock)
                                && selectedData.TypeId != Convert.ToInt32(MstTypeId.ConfigureCriteria))
                            {
                                // Same group-first, per-type-fallback pattern as the items branch.
                                this.allMastersList = new List<CommonMstData>();

                                List<CommonMstData> lstData = new List<CommonMstData>();

                                bool? selected = true;

                                headerAccountGroupDataList = (selectedData.HeaderAccountGroupsList.Where(x => x.Selected.Equals(selected)).Select(x => x.Id).Distinct()).ToList();

                                if (headerAccountGroupDataList != null && headerAccountGroupDataList.Count > 0)
                                {
                                    this.allMastersList = this.ch.GetAllMastersBasedonGroupId(headerAccountGroupDataList);
                                }
                                if (allMastersList != null && allMastersList.Count > 0)
                                {
                                    if (selectedData.CommonMst.Id > 0)
                                        lstData.Add(selectedData.CommonMst);
                                    else
                                        lstData = allMastersList;
                                }
                                else
                                {
                                    if (selectedData.CommonMst.Id > 0)
                                        lstData.Add(selectedData.CommonMst);
                                    else
                                        lstData = this.lh.GetTop50MastersFromDataBase(selectedData.TypeId, MasterType.Account);
                                }

                                source.ItemsSource = lstData;
                                selectedData.CommonMstList = lstData;
                            }
                            // For Masters Based on Multi Location Are Based on Location
                            else
                            {
                                // Types not covered above, including ActiveStock and
                                // ConfigureCriteria, are served from the masters held in
                                // LoginUserSession instead of a database query.
                                List<CommonMstData> lstData1 = new List<CommonMstData>();
                                // Keeps session masters with the row's TypeId whose Inactive is
                                // not 1 and whose GroupId is not 1.
                                lstData1.AddRange(LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(selectedData.TypeId)
                                && x.Inactive != 1 && x.GroupId != 1).ToList());

                                source.ItemsSource = lstData1;
                                selectedData.CommonMstList = lstData1;
                            }
                        }
                    }
                }

                // This check runs after the list has been rebuilt. A hidden or read-only field
                // cannot be filled in by the user, so a required one must already carry a value.
                if (selectedData.IsRequired)
                {
                    if (selectedData.IsHidden || selectedData.IsReadOnly)
                    {
                        // SelectedIndex -1 means nothing is picked. The combo is then put back on
                        // the index stored in the field index, and the user is told to relax one
                        // of the flags.
                        if ((sender as ComboBox).SelectedIndex == -1)
                        {
                            (sender as ComboBox).SelectedIndex = this.index;

                            // The error is shown after the index is restored, so the combo already
                            // holds a value when the message appears.
                            msh.MessageBox(MessageType.Error, "Please Uncheck Required or Hidden / Read Only.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared by the combined-group account types. typeList is used only when no header group
        /// is ticked; ticked groups replace it entirely.
        /// </summary>
        private void SetComboItemSourceByGivenGroupValue(List<int> typeList, TransactionConfigurationBodyData data, ComboBox autoBox)
        {
            List<CommonMstData> lstData = new List<CommonMstData>();

            // A chosen master skips both the group lookup and the typeList query.
            if (data.CommonMst.Id > 0)
                lstData.Add(data.CommonMst);
            else
            {
                // Same Selected-true filter, de-duplicated by Id, as in the main handler.
                List<long> headerAccountGroupDataList = (data.HeaderAccountGroupsList.Where(x => x.Selected == true).Select(x => x.Id).Distinct()).ToList();

                if (headerAccountGroupDataList != null && headerAccountGroupDataList.Count > 0)
                {
                    // allMastersList is reset only when groups are ticked. If the lookup is empty,
                    // lstData stays empty and the combo shows nothing.
                    this.allMastersList = new List<CommonMstData>();
                    this.allMastersList = this.ch.GetAllMastersBasedonGroupId(headerAccountGroupDataList);
                    if (allMastersList != null && allMastersList.Count > 0)
                    {
                        lstData = allMastersList;
                    }
                }
                else
                {
                    // Used only when no group is ticked, for example a Receipt row with no groups
                    // picked.
                    lstData = this.lh.GetTop50MastersFromDataBase(typeList, MasterType.Account);
                }
            }

            autoBox.ItemsSource = lstData;
            // Appends to the row's existing CommonMstList, which therefore must be non-null and
            // grows on each call.
            data.CommonMstList.AddRange(lstData);
        }

        /// <summary>
        /// Fills toLocationList with the locations tied to the master chosen on the first row whose
        /// TypeId is 19. The screen-level header rows take precedence; localDataSource is consulted
        /// only when that collection is null or empty.
        /// </summary>
        private void GetToLocationsListForTheSelectedBranch(List<TransactionConfigurationBodyData> localDataSource)
        {
            // If the header source has rows but none with TypeId 19, localDataSource is not tried
            // and toLocationList stays as it was.
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                // Only the first matching row counts. Example: if two rows have TypeId 19 and the
                // first has master Id 12, locations for 12 are loaded.
                List<TransactionConfigurationBodyData> selectedData = (screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(19))).ToList();

                if (selectedData != null && selectedData.Count > 0)
                {
                    // A missing master, or an Id of 0 or less, leaves toLocationList untouched
                    // instead of clearing it.
                    if (selectedData[0].CommonMst != null && selectedData[0].CommonMst.Id > 0)
                        toLocationList = this.ch.GetLocationsListToARequiredBranch(selectedData[0].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                // Same lookup as above against the caller's rows. The main handler passes null, so
                // it always relies on screenConfigHeaderDataSource.
                List<TransactionConfigurationBodyData> selectedData = (localDataSource.Where(x => x.TypeId.Equals(19))).ToList();

                if (selectedData != null && selectedData.Count > 0)
                {
                    if (selectedData[0].CommonMst != null && selectedData[0].CommonMst.Id > 0)
                        toLocationList = this.ch.GetLocationsListToARequiredBranch(selectedData[0].CommonMst.Id);
                }
            }
        }
    }
}
