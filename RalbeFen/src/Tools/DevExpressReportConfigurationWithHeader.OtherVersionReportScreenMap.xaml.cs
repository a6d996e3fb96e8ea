/*
 * Keeps the default-value combo box of each report configuration row in line with the kind of
 * master that the row's numeric TypeId selects. On key-down, one handler maps TypeId to an
 * MstTypeGroup list, a single MstTypeId, or an MstTypeId plus a MasterType. It passes that, the
 * combo box, the key event and the row's CommonMstList to ch.ComboMastersPreviewKeyDown. On focus
 * loss, the other handler rebuilds the combo's ItemsSource and the row's CommonMstList for the
 * same TypeId. The sources are the row's current CommonMst, lh queries, helper classes, list
 * fields of this control, or the session's master list. Both handlers read the row from the
 * combo's DataContext and do nothing when it is not a DevExpReportConfigurationData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RalbeFen.Helpers;
using GarlaRex;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.Helpers;
using PrivoLia;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for DevExpressReportConfigurationWithHeader.xaml
    /// </summary>
    public partial class DevExpressReportConfigurationWithHeader  : UserControl
    {
        #region ReportConfiguration

        /// <summary>
        /// Handles key-down in the default-value combo before the combo itself reacts. The TypeId
        /// chain picks the master scope. TypeIds 7 and 19 both use MstTypeId.StorageBins and differ
        /// only in the MasterType passed. Any TypeId with no branch whose value is at or above
        /// MstTypeId.StaticGroupsEnd's numeric value gets no call at all, so the key is left to the
        /// combo's normal handling.
        /// </summary>
        private void newdgCACBDefaultValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The as-cast yields null for a sender that is not a ComboBox, and the handler then
            // does nothing.
            ComboBox cmb = sender as ComboBox;

            if (cmb != null)
            {

                // The row is taken from the combo's DataContext; any other object bound there
                // makes the handler a no-op.
                DevExpReportConfigurationData data = cmb.DataContext as DevExpReportConfigurationData;

                if (data != null)
                {

                    // This one MstTypeGroup instance supplies the group lists for the branches
                    // below; only the TypeId 41 branch builds its own.
                    MstTypeGroup mstTypeGroup = new MstTypeGroup();

                    // TypeIds 1 to 6, 11 and 22 to 26 map to a named group of MstTypeGroup and use
                    // the overload without a MasterType argument.
                    if (data.TypeId == 1)
                    {
                        ch.ComboMastersPreviewKeyDown(mstTypeGroup.AccountsGroup, sender as ComboBox, e, data.CommonMstList);
                    }
                    else if (data.TypeId == 2)
                    {
                        ch.ComboMastersPreviewKeyDown(mstTypeGroup.PartiesGroup, sender as ComboBox, e, data.CommonMstList);
                    }
                    else if (data.TypeId == 3)
                    {
                        ch.ComboMastersPreviewKeyDown(mstTypeGroup.NonPartiesAccountsGroup, sender as ComboBox, e, data.CommonMstList);
                    }
                    else if (data.TypeId == 4)
                    {
                        ch.ComboMastersPreviewKeyDown(mstTypeGroup.TaxAccountsGroup, sender as ComboBox, e, data.CommonMstList);
                    }
                    else if (data.TypeId == 5)
                    {
                        ch.ComboMastersPreviewKeyDown(mstTypeGroup.PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, data.CommonMstList);
                    }
                    else if (data.TypeId == 6)
                    {
                        ch.ComboMastersPreviewKeyDown(mstTypeGroup.CashBankODAccountsGroup, sender as ComboBox, e, data.CommonMstList);
                    }
                    else if (data.TypeId == 7)
                    {
                        // TypeId 7 narrows StorageBins with MasterType.Godowns; TypeId 19 below
                        // uses the same MstTypeId with MasterType.Locations.
                        ch.ComboMastersPreviewKeyDown(MstTypeId.StorageBins, sender as ComboBox, e, data.CommonMstList, MasterType.Godowns);
                    }
                    else if (data.TypeId == 11)
                    {
                        ch.ComboMastersPreviewKeyDown(mstTypeGroup.IncomesAccountsGroup, sender as ComboBox, e, data.CommonMstList);
                    }
                    else if (data.TypeId == 17)
                    {
                        // Item groups (17) and item categories (18) pass default(MasterType), the
                        // enum's zero value, explicitly instead of using the shorter overload.
                        ch.ComboMastersPreviewKeyDown(MstTypeId.ItemGroups, sender as ComboBox, e, data.CommonMstList, default(MasterType));
                    }
                    else if (data.TypeId == 18)
                    {
                        ch.ComboMastersPreviewKeyDown(MstTypeId.ItemCategories, sender as ComboBox, e, data.CommonMstList, default(MasterType));
                    }
                    else if (data.TypeId == 19)
                    {
                        ch.ComboMastersPreviewKeyDown(MstTypeId.StorageBins, sender as ComboBox, e, data.CommonMstList, MasterType.Locations);
                    }

                    else if (data.TypeId == 22)
                    {
                        ch.ComboMastersPreviewKeyDown(mstTypeGroup.CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, data.CommonMstList);
                    }
                    else if (data.TypeId == 23)
                    {
                        ch.ComboMastersPreviewKeyDown(mstTypeGroup.SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, data.CommonMstList);
                    }
                    else if (data.TypeId == 24)
                    {
                        ch.ComboMastersPreviewKeyDown(mstTypeGroup.BankODAssetsAccountsGroup, sender as ComboBox, e, data.CommonMstList);
                    }

                    else if (data.TypeId == 25)
                    {
                        ch.ComboMastersPreviewKeyDown(mstTypeGroup.ControlAccountsGroup, sender as ComboBox, e, data.CommonMstList);
                    }
                    else if (data.TypeId == 26)
                    {
                        ch.ComboMastersPreviewKeyDown(mstTypeGroup.PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, data.CommonMstList);
                    }

                    else if (data.TypeId == 41)
                    {
                        // TypeId 41 pairs StudentsGroup with MasterType.Educations, and TypeId 60
                        // pairs MstTypeId.Transportations with the same MasterType.
                        ch.ComboMastersPreviewKeyDown(new MstTypeGroup().StudentsGroup, sender as ComboBox, e, data.CommonMstList, MasterType.Educations);
                    }

                    else if (data.TypeId == 60)
                    {
                        ch.ComboMastersPreviewKeyDown(MstTypeId.Transportations, sender as ComboBox, e, data.CommonMstList, MasterType.Educations);
                    }

                    else if (data.TypeId < Convert.ToInt32(MstTypeId.StaticGroupsEnd))
                    {
                        // This fallback covers other TypeIds below StaticGroupsEnd's value by
                        // finding the enum member whose numeric value equals TypeId. Example:
                        // TypeId 8 has no branch above, so the loop looks for the member with
                        // value 8. If no member matches, masterTypeId stays default(MstTypeId),
                        // the zero value, and that is what gets passed on.
                        MstTypeId masterTypeId = default(MstTypeId);

                        // Enum.GetValues returns members ordered by their binary value, so if two
                        // members share a value, the first in that order wins because of the
                        // break.
                        foreach (MstTypeId v in Enum.GetValues(typeof(MstTypeId)))
                        {
                            if (Convert.ToInt32(v) == data.TypeId)
                            {
                                masterTypeId = v;
                                break;
                            }
                        }

                        // Unlike the StorageBins, item and education branches, no MasterType is
                        // passed here.
                        ch.ComboMastersPreviewKeyDown(masterTypeId, cmb, e, data.CommonMstList);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the default-value combo loses focus and reloads its choices for the row's
        /// TypeId. For most master-backed types, a row that already holds a record (CommonMst.Id
        /// &gt; 0) gets a one-item list with just that record; otherwise lh supplies a list.
        /// data.CommonMst must not be null, because most branches read its Id directly.
        /// </summary>
        private void newdgCACBDefaultValue_LostFocus(object sender, RoutedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;

            if (cmb != null)
            {

                DevExpReportConfigurationData data = cmb.DataContext as DevExpReportConfigurationData;

                if (data != null)
                {

                    if (data.TypeId == 1)
                    {
                        // TypeIds 1 to 6, 11, 22 to 26, 41 and 60 append the new list to
                        // CommonMstList instead of replacing it. Entries already in the row's list
                        // stay, each focus loss adds the new ones after them without
                        // de-duplication, and CommonMstList must already exist.
                        List<CommonMstData> accList = new List<CommonMstData>();

                        // Example: a row whose CommonMst.Id is 42 offers only that record; with Id
                        // 0 the combo is filled by GetTop50MastersFromDataBase over AccountsGroup.
                        if (data.CommonMst.Id > 0)
                            accList.Add(data.CommonMst);
                        else
                            accList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup);

                        // ItemsSource gets only this load, while CommonMstList gets these entries
                        // added to what it held, so the row's list can hold more than the combo
                        // shows.
                        cmb.ItemsSource = accList;
                        data.CommonMstList.AddRange(accList);
                    }
                    else if (data.TypeId == 2)
                    {
                        List<CommonMstData> partiesList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            partiesList.Add(data.CommonMst);
                        else
                            partiesList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup);

                        cmb.ItemsSource = partiesList;
                        data.CommonMstList.AddRange(partiesList);
                    }
                    else if (data.TypeId == 3)
                    {

                        List<CommonMstData> npaList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            npaList.Add(data.CommonMst);
                        else
                            npaList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().NonPartiesAccountsGroup);

                        cmb.ItemsSource = npaList;
                        data.CommonMstList.AddRange(npaList);
                    }
                    else if (data.TypeId == 4)
                    {
                        List<CommonMstData> taxAccList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            taxAccList.Add(data.CommonMst);
                        else
                            taxAccList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().TaxAccountsGroup);

                        cmb.ItemsSource = taxAccList;
                        data.CommonMstList.AddRange(taxAccList);
                    }
                    else if (data.TypeId == 5)
                    {
                        List<CommonMstData> accList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            accList.Add(data.CommonMst);
                        else
                            accList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroupWithCashBankODAccounts);

                        cmb.ItemsSource = accList;
                        data.CommonMstList.AddRange(accList);
                    }
                    else if (data.TypeId == 6)
                    {
                        List<CommonMstData> accList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            accList.Add(data.CommonMst);
                        else
                            accList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashBankODAccountsGroup);

                        cmb.ItemsSource = accList;
                        data.CommonMstList.AddRange(accList);
                    }
                    else if (data.TypeId == 7)
                    {
                        List<CommonMstData> accList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            accList.Add(data.CommonMst);
                        else
                            accList = lh.GetTop50MastersFromDataBase(MstTypeId.StorageBins, MasterType.Godowns);

                        cmb.ItemsSource = accList;
                        // TypeId 7 replaces CommonMstList instead of appending. So do 17, 18, 19,
                        // 8, 20, 9, 21, 16, 10, 12 to 15 and the fallback branches at the end.
                        data.CommonMstList = accList;
                    }

                    else if (data.TypeId == 17)
                    {
                        List<CommonMstData> accList = new List<CommonMstData>();

                        // Item groups (17) and item categories (18) use
                        // GetGroupListForConfiguration instead of the top-50 query when nothing is
                        // selected.
                        if (data.CommonMst.Id > 0)
                            accList.Add(data.CommonMst);
                        else
                            accList = lh.GetGroupListForConfiguration(MstTypeId.ItemGroups);

                        cmb.ItemsSource = accList;
                        data.CommonMstList = accList;
                    }
                    else if (data.TypeId == 18)
                    {
                        List<CommonMstData> accList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            accList.Add(data.CommonMst);
                        else
                            accList = lh.GetGroupListForConfiguration(MstTypeId.ItemCategories);

                        cmb.ItemsSource = accList;
                        data.CommonMstList = accList;
                    }

                    else if (data.TypeId == 19)
                    {
                        List<CommonMstData> accList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            accList.Add(data.CommonMst);
                        else
                            accList = lh.GetTop50MastersFromDataBase(MstTypeId.StorageBins, MasterType.Locations);

                        cmb.ItemsSource = accList;
                        data.CommonMstList = accList;
                    }
                    else if (data.TypeId == 8)
                    {
                        // TypeIds 8, 20, 9, 21 and 16 run no query and take the lists held in
                        // fields of this control. Whatever those fields hold at focus loss is what
                        // the combo offers, and the current selection gets no special handling.
                        cmb.ItemsSource = locationsList;
                        data.CommonMstList = locationsList;
                    }
                    else if (data.TypeId == 20)
                    {
                        cmb.ItemsSource = toLocationsList;
                        data.CommonMstList = toLocationsList;
                    } 
                    else if (data.TypeId == 9)
                    {
                        cmb.ItemsSource = storageBinsList;
                        data.CommonMstList = storageBinsList;
                    }
                    else if (data.TypeId == 21)
                    {
                        cmb.ItemsSource = toStorageBinsList;
                        data.CommonMstList = toStorageBinsList;
                    }
                    else if (data.TypeId == 16)
                    {
                        cmb.ItemsSource = transitBinsList;
                        data.CommonMstList = transitBinsList;
                    }
                    else if (data.TypeId == 10)
                    {
                        // TypeIds 10 and 12 to 15 build the full list with the current record
                        // first. The record is added if its Id is positive, then every source item
                        // except the one with the same Id follows in source order. Example:
                        // current Id 3 and source Ids 1, 2, 3, 4 give 3, 1, 2, 4. With Id 0, any
                        // source item whose Id is 0 is dropped.
                        List<CommonMstData> roundoffList = new List<CommonMstData>();
                        if (data.CommonMst.Id > 0)
                            roundoffList.Add(data.CommonMst);
                        foreach (CommonMstData mstData in new VoucherHelper().GetRoundoffTypeListByReturnasCommonMstData())
                        {
                            // Comparing Ids here keeps the record added above from appearing
                            // twice.
                            if (mstData.Id == data.CommonMst.Id)
                            {
                                continue;
                            }
                            roundoffList.Add(mstData);
                        }

                        cmb.ItemsSource = roundoffList;
                        data.CommonMstList = roundoffList;
                    }                  

                    else if (data.TypeId == 11)
                    {
                        List<CommonMstData> IncomesAccList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            IncomesAccList.Add(data.CommonMst);
                        else
                            IncomesAccList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().IncomesAccountsGroup);

                        cmb.ItemsSource = IncomesAccList;
                        data.CommonMstList.AddRange(IncomesAccList);
                    }
                    else if (data.TypeId == 12)
                    {
                        List<CommonMstData> serviceTypeList = new List<CommonMstData>();
                        if (data.CommonMst.Id > 0)
                            serviceTypeList.Add(data.CommonMst);

                        // Service types (12) and fuel statuses (13) come from a new
                        // AutoServiceHelper, while order types (14) and production transaction
                        // types (15) come from lh.
                        foreach (CommonMstData mstData in new AutoServiceHelper().GetServiceTypeData())
                        {
                            if (mstData.Id == data.CommonMst.Id)
                            {
                                continue;
                            }
                            serviceTypeList.Add(mstData);
                        }
                        cmb.ItemsSource = serviceTypeList;
                        data.CommonMstList = serviceTypeList;
                    }
                    else if (data.TypeId == 13)
                    {
                        List<CommonMstData> fuelStatusList = new List<CommonMstData>();
                        if (data.CommonMst.Id > 0)
                            fuelStatusList.Add(data.CommonMst);
                        foreach (CommonMstData mstData in new AutoServiceHelper().GetFuelStatusData())
                        {
                            if (mstData.Id == data.CommonMst.Id)
                            {
                                continue;
                            }
                            fuelStatusList.Add(mstData);
                        }

                        cmb.ItemsSource = fuelStatusList;
                        data.CommonMstList = fuelStatusList;
                    }
                    else if (data.TypeId == 14)
                    {
                        List<CommonMstData> orderTypeList = new List<CommonMstData>();
                        if (data.CommonMst.Id > 0)
                            orderTypeList.Add(data.CommonMst);
                        foreach (CommonMstData mstData in lh.GetOrderTypeData())
                        {
                            if (mstData.Id == data.CommonMst.Id)
                            {
                                continue;
                            }
                            orderTypeList.Add(mstData);
                        }

                        cmb.ItemsSource = orderTypeList;
                        data.CommonMstList = orderTypeList;
                    }
                    else if (data.TypeId == 15)
                    {
                        List<CommonMstData> productionTransTypeList = new List<CommonMstData>();
                        if (data.CommonMst.Id > 0)
                            productionTransTypeList.Add(data.CommonMst);
                        foreach (CommonMstData mstData in lh.GetProductionTransTypeData())
                        {
                            if (mstData.Id == data.CommonMst.Id)
                            {
                                continue;
                            }
                            productionTransTypeList.Add(mstData);
                        }

                        cmb.ItemsSource = productionTransTypeList;
                        data.CommonMstList = productionTransTypeList;
                    }

                    else if (data.TypeId == 22)
                    {
                        List<CommonMstData> accList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            accList.Add(data.CommonMst);
                        else
                            accList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts);

                        cmb.ItemsSource = accList;
                        data.CommonMstList.AddRange(accList);
                    }
                    else if (data.TypeId == 23)
                    {
                        List<CommonMstData> accList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            accList.Add(data.CommonMst);
                        else
                            accList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts);

                        cmb.ItemsSource = accList;
                        data.CommonMstList.AddRange(accList);
                    }
                    else if (data.TypeId == 24)
                    {
                        List<CommonMstData> accList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            accList.Add(data.CommonMst);
                        else
                            accList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().BankODAssetsAccountsGroup);

                        cmb.ItemsSource = accList;
                        data.CommonMstList.AddRange(accList);
                    }
                    else if (data.TypeId == 25)
                    {
                        List<CommonMstData> accList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            accList.Add(data.CommonMst);
                        else
                            accList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().ControlAccountsGroup);

                        cmb.ItemsSource = accList;
                        data.CommonMstList.AddRange(accList);
                    }
                    else if (data.TypeId == 26)
                    {
                        List<CommonMstData> accList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            accList.Add(data.CommonMst);
                        else
                            accList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PurchaseAccountsWithInventoryGroup);

                        cmb.ItemsSource = accList;
                        data.CommonMstList.AddRange(accList);
                    }
                    else if (data.TypeId == 41)
                    {
                        List<CommonMstData> accList = new List<CommonMstData>();

                        // Students (41) and transportations (60) pass MasterType.Educations to the
                        // top-50 query, matching the key-down handler.
                        if (data.CommonMst.Id > 0)
                            accList.Add(data.CommonMst);
                        else
                            accList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().StudentsGroup, MasterType.Educations);

                        cmb.ItemsSource = accList;
                        data.CommonMstList.AddRange(accList);
                    }
                    else if (data.TypeId == 60)
                    {
                        List<CommonMstData> accList = new List<CommonMstData>();

                        if (data.CommonMst.Id > 0)
                            accList.Add(data.CommonMst);
                        else
                            accList = lh.GetTop50MastersFromDataBase(MstTypeId.Transportations, MasterType.Educations);

                        cmb.ItemsSource = accList;
                        data.CommonMstList.AddRange(accList);
                    }
                    else
                    {
                        // TypeIds with no branch of their own are split here. Those below
                        // StaticGroupsEnd's value keep the selected-record shortcut, query by the
                        // raw integer TypeId, and replace CommonMstList.
                        if (data.TypeId < Convert.ToInt32(MstTypeId.StaticGroupsEnd))
                        {
                            List<CommonMstData> grp = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                grp.Add(data.CommonMst);
                            else
                                grp = lh.GetTop50MastersFromDataBase(data.TypeId);

                            cmb.ItemsSource = grp;
                            data.CommonMstList = grp;
                        }
                        else if (data.TypeId == Convert.ToInt32(MstTypeId.Transportations))
                        {
                            // Reached only when TypeId equals MstTypeId.Transportations's value
                            // and no earlier branch took it; it loads the same way as the
                            // static-group case.
                            List<CommonMstData> grp = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                grp.Add(data.CommonMst);
                            else
                                grp = lh.GetTop50MastersFromDataBase(data.TypeId);

                            cmb.ItemsSource = grp;
                            data.CommonMstList = grp;
                        }
                        else
                        {
                            // Every remaining TypeId is filled from
                            // LoginUserSession._LoginMstDataList without a database query. Only
                            // records of this TypeId whose Inactive is not 1 and GroupId is not 1
                            // are kept, and the current selection is not placed first.
                            List<CommonMstData> grp = new List<CommonMstData>();
                            grp.AddRange(LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(data.TypeId) && x.Inactive != 1 && x.GroupId != 1).ToList());

                            cmb.ItemsSource = grp;
                            data.CommonMstList = grp;
                        }
                    }
                }

                // This check runs after the list swap, so SelectedIndex reflects the new
                // ItemsSource. The user cannot fill a required row that is hidden or read-only, so
                // with nothing selected the index is set from the index field and msh is given an
                // information message asking to clear one of those flags.
                if (data != null && data.IsRequired && (data.IsHidden || data.IsReadOnly) && (sender as ComboBox).SelectedIndex == -1)
                {
                    (sender as ComboBox).SelectedIndex = index;
                    msh.MessageBox(MessageType.Information, "Please Uncheck Required or Hidden / Read Only.");
                }
            }
        }

        #endregion

        /// <summary>
        /// Each call builds and returns a new UserControl with no content, so every caller gets its
        /// own instance.
        /// </summary>
        public UserControl GetSelectedReportsUserControlName(int selectedTransId)
        {
            UserControl ucName = new UserControl();
            return ucName;
        }

    }
}
