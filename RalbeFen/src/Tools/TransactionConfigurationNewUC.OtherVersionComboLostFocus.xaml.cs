/*
 * Rebuilds the option list of a configuration row's default-value combo box when the combo loses
 * focus, and stores the same list on the row as CommonMstList. If the row has any selected header
 * account groups, the masters come from ch.GetAllMastersBasedonGroupId for those groups. Otherwise
 * a long TypeId chain picks the source: lh.GetTop50MastersFromDataBase for account and master
 * types, VoucherHelper, AutoServiceHelper or lh lookups for fixed option sets, location and bin
 * fields refreshed by sibling methods, or the login session's cached masters.
 * SetComboItemSourceByGivenGroupValue is the shared path for several account types, and both
 * methods overwrite the allMastersList field. After the list is set, a required row that is also
 * hidden or read-only gets a selection check and a warning.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.Constants;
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
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransactionConfigurationNewUC.xaml
    /// </summary>
    public partial class TransactionConfigurationNewUC : UserControl
    {
        /// <summary>
        /// Runs for any sender, but does nothing unless the sender is a ComboBox. The row is taken
        /// from the combo's DataContext, so the combo must be bound to a
        /// TransactionConfigurationBodyData. In most branches, a row that already holds a master
        /// with Id greater than 0 keeps that master. Depending on the branch, the list then holds
        /// only that master, or starts with it followed by the other options.
        /// </summary>
        private void newdgCACBDefaultValue_LostFocus(object sender, RoutedEventArgs e)
        {
            ComboBox autoBox = sender as ComboBox;

            if (autoBox != null)
            {
                // The row object supplies TypeId, CommonMst, HeaderAccountGroupsList and the flags
                // read at the end. It also receives the new CommonMstList.
                TransactionConfigurationBodyData data = autoBox.DataContext as TransactionConfigurationBodyData;

                if (data != null)
                {
                    List<long> typeIDs = new List<long>();

                    // Collects the ids of the header account groups ticked on this row, with
                    // duplicates removed. For example, ticked groups 5, 5 and 9 give [5, 9]. A
                    // non-empty result overrides the whole TypeId chain below.
                    typeIDs = data.HeaderAccountGroupsList.Where(x => x.Selected == true).Select(x => x.Id).Distinct().ToList();

                    if (typeIDs != null && typeIDs.Count > 0)
                    {
                        // The shared allMastersList field is reset here. If the row already has a
                        // master, the field stays an empty list. Otherwise it holds whatever the
                        // group query returns.
                        allMastersList = new List<CommonMstData>();

                        List<CommonMstData> filteredMastersList = new List<CommonMstData>();

                        // A master that is already picked wins over the group query, so the combo
                        // offers only that one entry. This avoids reloading every master of the
                        // selected groups.
                        if (data.CommonMst != null && data.CommonMst.Id > 0)
                        {
                            filteredMastersList.Add(data.CommonMst);
                        }
                        else
                        {
                            allMastersList = ch.GetAllMastersBasedonGroupId(typeIDs);

                            if (allMastersList != null && allMastersList.Count > 0)
                            {
                                // If the query returns null or nothing, filteredMastersList stays
                                // the empty list created above. The combo then shows no options.
                                filteredMastersList = allMastersList;
                            }
                        }

                        // The same list instance is handed to the combo and to the row. Adding to
                        // or removing from one is therefore visible through the other.
                        autoBox.ItemsSource = filteredMastersList;
                        data.CommonMstList = filteredMastersList;
                    }
                    else
                    {
                        // No header group is ticked, so the row's TypeId decides the source. The
                        // exact-value tests come before the range tests on MstTypeId.Written_0.
                        // Any exact case placed after the "less than Written_0" test, with a value
                        // below Written_0, would never be reached.
                        if (data.TypeId == 1)
                        {
                            List<int> group = new MstTypeGroup().AccountsGroup;
                            List<CommonMstData> allMastersList1 = new List<CommonMstData>();

                            // With a master already chosen, the list holds just that master.
                            // Otherwise the database query for the accounts group list supplies
                            // the options.
                            if (data.CommonMst.Id > 0)
                                allMastersList1.Add(data.CommonMst);
                            else
                                allMastersList1 = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.MasterAccountsData);

                            autoBox.ItemsSource = allMastersList1;

                            // This branch assigns the same list to CommonMstList, as the other
                            // branches do.
                            data.CommonMstList = allMastersList1;

                        }

                        else if (data.TypeId == 2)
                        {
                            // Same pattern as type 1, but it queries the parties group.
                            List<int> group = new MstTypeGroup().PartiesGroup;
                            List<CommonMstData> allMastersList2 = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                allMastersList2.Add(data.CommonMst);
                            else
                                allMastersList2 = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, MasterType.MasterAccountsData);

                            autoBox.ItemsSource = allMastersList2;
                            data.CommonMstList = allMastersList2;
                        }
                        else if (data.TypeId == 3)
                        {
                            // Same pattern again, for the non-party accounts group.
                            List<int> group = new MstTypeGroup().NonPartiesAccountsGroup;
                            List<CommonMstData> allMastersList3 = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                allMastersList3.Add(data.CommonMst);
                            else
                                allMastersList3 = lh.GetTop50MastersFromDataBase(new MstTypeGroup().NonPartiesAccountsGroup, MasterType.MasterAccountsData);

                            autoBox.ItemsSource = allMastersList3;
                            data.CommonMstList = allMastersList3;
                        }
                        else if (data.TypeId == 4)
                        {
                            // Tax accounts use the same pick-or-query pattern, with
                            // TaxAccountsGroup as the filter.
                            System.Collections.Generic.List<int> group = new MstTypeGroup().TaxAccountsGroup;
                            List<CommonMstData> allMastersList4 = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                allMastersList4.Add(data.CommonMst);
                            else
                                allMastersList4 = lh.GetTop50MastersFromDataBase(new MstTypeGroup().TaxAccountsGroup, MasterType.MasterAccountsData);

                            autoBox.ItemsSource = allMastersList4;
                            data.CommonMstList = allMastersList4;
                        }
                        else if (data.TypeId == 5)
                        {
                            // Delegates to the shared helper. Because this branch is only reached
                            // when no header group is ticked, the helper ends up querying
                            // PartiesGroupWithCashBankODAccounts, unless the row already has a
                            // master.
                            SetComboItemSourceByGivenGroupValue(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, data, autoBox);
                        }
                        else if (data.TypeId == 6)
                        {
                            // Cash, bank and overdraft accounts use the same pick-or-query pattern
                            // as types 1 to 4.
                            System.Collections.Generic.List<int> group = new MstTypeGroup().CashBankODAccountsGroup;
                            List<CommonMstData> allMastersList6 = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                allMastersList6.Add(data.CommonMst);
                            else
                                allMastersList6 = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashBankODAccountsGroup, MasterType.MasterAccountsData);

                            autoBox.ItemsSource = allMastersList6;
                            data.CommonMstList = allMastersList6;
                        }
                        else if (data.TypeId == 7)// Brands
                        {
                            // Brands are read as inventory masters by MstTypeId.IMArticleBrand,
                            // not as account masters by group. Type 19 repeats this exact branch.
                            List<CommonMstData> brandsList = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                brandsList.Add(data.CommonMst);
                            else
                                brandsList = lh.GetTop50MastersFromDataBase(MstTypeId.IMArticleBrand, MasterType.MasterInventoryData);

                            autoBox.ItemsSource = brandsList;
                            data.CommonMstList = brandsList;
                        }
                        else if (data.TypeId == 8)// Locations
                        {
                            // The locationsList field is read right after this call, so the call
                            // has to fill it first. The row and the combo then share that field's
                            // list instance.
                            GetLocationsListForTheSelectedBranch(null);
                            autoBox.ItemsSource = locationsList;
                            data.CommonMstList = locationsList;
                        }
                        else if (data.TypeId == 9)// Storage Bins
                        {
                            // Like the locations branch, it depends on
                            // GetStorageBinsListForTheSelectedLocation having refreshed
                            // storageBinsList before the field is read.
                            GetStorageBinsListForTheSelectedLocation(null);
                            autoBox.ItemsSource = storageBinsList;
                            data.CommonMstList = storageBinsList;
                        }
                        else if (data.TypeId == 16)// Transit Bins
                        {
                            // TypeId 16 sits between 9 and 10 in this chain, but only its value
                            // matters for matching. It relies on transitBinsList being filled by
                            // the preceding call.
                            GetTransitBinsListForTheSelectedLocation(null);
                            autoBox.ItemsSource = transitBinsList;
                            data.CommonMstList = transitBinsList;
                        }
                        else if (data.TypeId == 10)// Round Off Methods
                        {
                            // Builds the list with the chosen master first, then every round-off
                            // entry whose Id differs, so the chosen one appears once. For example,
                            // chosen Id 3 and helper ids 1, 2, 3 give 3, 1, 2. With no master
                            // chosen (Id 0), the loop still drops any helper entry whose Id is 0.
                            List<CommonMstData> RoundOffMethodsList = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                RoundOffMethodsList.Add(data.CommonMst);

                            foreach (CommonMstData dt in new VoucherHelper().GetRoundoffTypeListByReturnasCommonMstData())
                            {
                                if (dt.Id != data.CommonMst.Id)
                                {
                                    RoundOffMethodsList.Add(dt);
                                }
                            }

                            autoBox.ItemsSource = RoundOffMethodsList;
                            data.CommonMstList = RoundOffMethodsList;

                        }
                        else if (data.TypeId == 71)//1.  IM Unit rate unit Types
                        {
                            // Unit-rate modifier types follow the same chosen-first,
                            // skip-duplicate pattern as the round-off methods.
                            List<CommonMstData> UnitRateModifierTypesList = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                UnitRateModifierTypesList.Add(data.CommonMst);

                            foreach (CommonMstData dt in new VoucherHelper().GetUnitRateTypeModifierListReturnasCommonMstData())
                            {
                                if (dt.Id != data.CommonMst.Id)
                                {
                                    UnitRateModifierTypesList.Add(dt);
                                }
                            }

                            autoBox.ItemsSource = UnitRateModifierTypesList;
                            data.CommonMstList = UnitRateModifierTypesList;

                        }
                        else if (data.TypeId == 72)//2. IM Base Rate Type Modifiers
                        {
                            // Base-rate (MRP) type modifiers are built the same way from
                            // VoucherHelper.GetMRPTypeModifierListReturnasCommonMstData.
                            List<CommonMstData> MRPTypeModifiersList = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                MRPTypeModifiersList.Add(data.CommonMst);

                            foreach (CommonMstData dt in new VoucherHelper().GetMRPTypeModifierListReturnasCommonMstData())
                            {
                                if (dt.Id != data.CommonMst.Id)
                                {
                                    MRPTypeModifiersList.Add(dt);
                                }
                            }

                            autoBox.ItemsSource = MRPTypeModifiersList;
                            data.CommonMstList = MRPTypeModifiersList;

                        }
                        else if (data.TypeId == 73)//3.IM Sale Discount Method2
                        {
                            // Discount-rate modifier types reuse the chosen-first, skip-duplicate
                            // pattern.
                            List<CommonMstData> DiscRateModifierTypesList = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                DiscRateModifierTypesList.Add(data.CommonMst);

                            foreach (CommonMstData dt in new VoucherHelper().GetDiscRateModifierTypeListReturnasCommonMstData())
                            {
                                if (dt.Id != data.CommonMst.Id)
                                {
                                    DiscRateModifierTypesList.Add(dt);
                                }
                            }

                            autoBox.ItemsSource = DiscRateModifierTypesList;
                            data.CommonMstList = DiscRateModifierTypesList;

                        }
                        else if (data.TypeId == 74)//4.IM Round Off Method for set prices
                        {
                            // Round-off methods for set prices come from a separate VoucherHelper
                            // list, with the same ordering rule.
                            List<CommonMstData> RoundOffMethodSetPriceList = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                RoundOffMethodSetPriceList.Add(data.CommonMst);

                            foreach (CommonMstData dt in new VoucherHelper().GetRoundOffTypeListForSetPricesReturnasCommonMstData())
                            {
                                if (dt.Id != data.CommonMst.Id)
                                {
                                    RoundOffMethodSetPriceList.Add(dt);
                                }
                            }

                            autoBox.ItemsSource = RoundOffMethodSetPriceList;
                            data.CommonMstList = RoundOffMethodSetPriceList;
                        }
                        else if (data.TypeId == 35) // Invoice Modes
                        {
                            // Invoice modes use the same ordering rule. As in the other list
                            // branches, an entry with Id 0 is dropped when no master is chosen.
                            List<CommonMstData> invoiceModesList1 = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                invoiceModesList1.Add(data.CommonMst);

                            foreach (CommonMstData dt in new VoucherHelper().GetInvoiceModeListByReturnsCommonMstData())
                            {
                                if (dt.Id != data.CommonMst.Id)
                                {
                                    invoiceModesList1.Add(dt);
                                }
                            }

                            autoBox.ItemsSource = invoiceModesList1;
                            data.CommonMstList = invoiceModesList1;

                        }
                        else if (data.TypeId == 36) // Payment Modes
                        {
                            List<CommonMstData> paymentModesList1 = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                paymentModesList1.Add(data.CommonMst);

                            foreach (CommonMstData dt in new VoucherHelper().GetPaymentModeListByReturnsCommonMstData())
                            {
                                // Unlike the sibling branches, this test keeps every payment mode
                                // when no master is chosen (Id 0), including an entry whose own Id
                                // is 0. With a chosen Id of 2 and helper ids 0, 1, 2, the result
                                // is 2, 0, 1.
                                if (data.CommonMst.Id == 0 || dt.Id != data.CommonMst.Id)
                                {
                                    paymentModesList1.Add(dt);
                                }
                            }

                            autoBox.ItemsSource = paymentModesList1;
                            data.CommonMstList = paymentModesList1;

                        }
                        else if (data.TypeId == 11)
                        {
                            // Income accounts use the group pick-or-query pattern with
                            // IncomesAccountsGroup.
                            List<int> group = new MstTypeGroup().IncomesAccountsGroup;
                            List<CommonMstData> allMastersList1 = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                allMastersList1.Add(data.CommonMst);
                            else
                                allMastersList1 = lh.GetTop50MastersFromDataBase(new MstTypeGroup().IncomesAccountsGroup, MasterType.MasterAccountsData);

                            autoBox.ItemsSource = allMastersList1;
                            data.CommonMstList = allMastersList1;
                        }
                        else if (data.TypeId == 12)//AR Service Types
                        {
                            // Service types come from AutoServiceHelper.GetServiceTypeData. The
                            // chosen master is kept first and not repeated.
                            List<CommonMstData> ServiceTypes = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                ServiceTypes.Add(data.CommonMst);

                            foreach (CommonMstData dt in new AutoServiceHelper().GetServiceTypeData())
                            {
                                if (dt.Id != data.CommonMst.Id)
                                {
                                    ServiceTypes.Add(dt);
                                }
                            }

                            autoBox.ItemsSource = ServiceTypes;
                            data.CommonMstList = ServiceTypes;

                        }
                        else if (data.TypeId == 13)//AR Fuel Stus
                        {
                            // Fuel statuses come from AutoServiceHelper.GetFuelStatusData, with
                            // the same chosen-first ordering.
                            List<CommonMstData> FuelStatus = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                FuelStatus.Add(data.CommonMst);

                            foreach (CommonMstData dt in new AutoServiceHelper().GetFuelStatusData())
                            {
                                if (dt.Id != data.CommonMst.Id)
                                {
                                    FuelStatus.Add(dt);
                                }
                            }

                            autoBox.ItemsSource = FuelStatus;
                            data.CommonMstList = FuelStatus;

                        }
                        else if (data.TypeId == 14)//Order Type
                        {
                            // Order types are read through lh.GetOrderTypeData and merged with the
                            // chosen master the same way.
                            List<CommonMstData> OrderTypes = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                OrderTypes.Add(data.CommonMst);

                            foreach (CommonMstData dt in lh.GetOrderTypeData())
                            {
                                if (dt.Id != data.CommonMst.Id)
                                {
                                    OrderTypes.Add(dt);
                                }
                            }

                            autoBox.ItemsSource = OrderTypes;
                            data.CommonMstList = OrderTypes;

                        }
                        else if (data.TypeId == 15)//Production Transaction Type
                        {
                            // Production transaction types come from
                            // lh.GetProductionTransTypeData, with the chosen master placed first.
                            List<CommonMstData> ProductionTransactionType = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                ProductionTransactionType.Add(data.CommonMst);

                            foreach (CommonMstData dt in lh.GetProductionTransTypeData())
                            {
                                if (dt.Id != data.CommonMst.Id)
                                {
                                    ProductionTransactionType.Add(dt);
                                }
                            }

                            autoBox.ItemsSource = ProductionTransactionType;
                            data.CommonMstList = ProductionTransactionType;

                        }
                        else if (data.TypeId == 19) // BrandsList
                        {
                            List<CommonMstData> brandsList = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                brandsList.Add(data.CommonMst);
                            else
                                brandsList = lh.GetTop50MastersFromDataBase(MstTypeId.IMArticleBrand, MasterType.MasterInventoryData);

                            autoBox.ItemsSource = brandsList;
                            data.CommonMstList = brandsList;
                        }

                        else if (data.TypeId == 20)// To Locations
                        {
                            // The to-location list mirrors type 8. It relies on
                            // GetToLocationsListForTheSelectedBranch having refreshed the
                            // toLocationList field.
                            GetToLocationsListForTheSelectedBranch(null);
                            autoBox.ItemsSource = toLocationList;
                            data.CommonMstList = toLocationList;
                        }
                        else if (data.TypeId == 21)// To Storage Bins
                        {
                            // The to-storage-bin list mirrors type 9. It relies on
                            // toStorageBinsList being filled by the preceding call.
                            GetToStorageBinsListForTheSelectedLocation(null);
                            autoBox.ItemsSource = toStorageBinsList;
                            data.CommonMstList = toStorageBinsList;
                        }
                        else if (data.TypeId == 22) // Customer Typed
                        {
                            // Customer-typed rows use the shared helper. With no group ticked, it
                            // queries the customer accounts together with cash, bank and overdraft
                            // accounts.
                            SetComboItemSourceByGivenGroupValue(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, data, autoBox);
                        }
                        else if (data.TypeId == 23) // Supplier Typed
                        {
                            // Supplier-typed rows use the shared helper, which queries supplier
                            // accounts together with cash, bank and overdraft accounts.
                            SetComboItemSourceByGivenGroupValue(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, data, autoBox);
                        }
                        else if (data.TypeId == 25) //Control Accounts Type Based on General Type
                        {
                            // Control accounts use the group pick-or-query pattern with
                            // ControlAccountsGroup.
                            System.Collections.Generic.List<int> group = new MstTypeGroup().ControlAccountsGroup;
                            List<CommonMstData> allMastersList5 = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                allMastersList5.Add(data.CommonMst);
                            else
                                allMastersList5 = lh.GetTop50MastersFromDataBase(new MstTypeGroup().ControlAccountsGroup, MasterType.MasterAccountsData);

                            autoBox.ItemsSource = allMastersList5;
                            data.CommonMstList = allMastersList5;
                        }
                        else if (data.TypeId == 32)//P Account
                        {
                            // Purchase account rows use the shared helper with the
                            // purchase-plus-inventory group list.
                            SetComboItemSourceByGivenGroupValue(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, data, autoBox);
                        }
                        else if (data.TypeId == 41)//Students
                        {
                            // Students are read with MasterType.MasterCollection rather than
                            // MasterAccountsData, filtered by StudentsGroup.
                            List<CommonMstData> enquirytypesList = new List<CommonMstData>();

                            if (data.CommonMst.Id > 0)
                                enquirytypesList.Add(data.CommonMst);
                            else
                                enquirytypesList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().StudentsGroup, MasterType.MasterCollection);

                            autoBox.ItemsSource = enquirytypesList;
                            data.CommonMstList = enquirytypesList;
                        }
                        else if (data.TypeId == Convert.ToInt32(MstTypeId.PartyCustomer))
                        {
                            // PartyCustomer is compared as an int, because TypeId is numeric and
                            // MstTypeId is converted before the test.
                            SetComboItemSourceByGivenGroupValue(new MstTypeGroup().CustomerAccountsGroup, data, autoBox);
                        }
                        else if (data.TypeId < Convert.ToInt32(MstTypeId.Written_0))
                        {
                            List<CommonMstData> masterCollectionsList = new List<CommonMstData>();

                            // The negated chain is true only when TypeId is AreasData, 24,
                            // CitiesData or Country. The trailing test adds Zone. Those five types
                            // take the group-aware path below, and every other type goes to the
                            // else part.
                            if (!(data.TypeId != Convert.ToInt32(MstTypeId.AreasData) && data.TypeId != 24 && data.TypeId != Convert.ToInt32(MstTypeId.CitiesData) && data.TypeId != Convert.ToInt32(MstTypeId.Country)) || data.TypeId == Convert.ToInt32(MstTypeId.Zone))
                            {
                                bool isValid = true;

                                // Selected group ids are gathered again, here for the geographic
                                // types. If none are ticked, allMastersList stays the empty list
                                // created next.
                                List<long> typeIDs = data.HeaderAccountGroupsList.Where(x => x.Selected.Equals(isValid)).Select(x => x.Id).Distinct().ToList();

                                allMastersList = new List<CommonMstData>();

                                if (typeIDs != null && typeIDs.Count > 0)
                                {
                                    allMastersList = ch.GetAllMastersBasedonGroupId(typeIDs);
                                }

                                // A non-empty group result is used unless a master is already
                                // chosen, in which case the list holds only that master.
                                if (allMastersList != null && allMastersList.Count > 0)
                                {
                                    if (data.CommonMst.Id > 0)
                                        masterCollectionsList.Add(data.CommonMst);
                                    else
                                        masterCollectionsList = allMastersList;
                                }
                                else
                                {
                                    // When the group query gives nothing, a chosen master still
                                    // wins. Otherwise each geographic type is queried by its own
                                    // id.
                                    if (data.CommonMst.Id > 0)
                                        masterCollectionsList.Add(data.CommonMst);
                                    else
                                    {
                                        if (data.TypeId == (Convert.ToInt32(MstTypeId.AreasData)))
                                            masterCollectionsList = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.MasterAccountsData);

                                        else if (data.TypeId == (Convert.ToInt32(MstTypeId.Zone)))
                                            masterCollectionsList = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.MasterAccountsData);

                                        else if (data.TypeId == (Convert.ToInt32(MstTypeId.CitiesData)))
                                            masterCollectionsList = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.MasterAccountsData);

                                        else if (data.TypeId == 24)
                                            masterCollectionsList = lh.GetTop50MastersFromDataBase(Convert.ToInt32(MstTypeId.CitiesData), MasterType.MasterAccountsData);

                                        else if (data.TypeId == (Convert.ToInt32(MstTypeId.Country)))
                                            masterCollectionsList = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.MasterAccountsData);
                                    }
                                }

                                autoBox.ItemsSource = masterCollectionsList;
                                data.CommonMstList = masterCollectionsList;
                            }
                            else
                            {
                                // Any other type below Written_0 is treated as an account master
                                // type and queried by its own TypeId.
                                if (data.CommonMst.Id > 0)
                                    masterCollectionsList.Add(data.CommonMst);
                                else
                                    masterCollectionsList = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.MasterAccountsData);


                                autoBox.ItemsSource = masterCollectionsList;
                                data.CommonMstList = masterCollectionsList;

                            }
                        }
                        else if (data.TypeId == Convert.ToInt32(MstTypeId.CL_NewIV_Size) || data.TypeId == Convert.ToInt32(MstTypeId.OP_NewCenterfV_SizeSort))
                        {
                            allMastersList = new List<CommonMstData>();

                            List<CommonMstData> sizesList = new List<CommonMstData>();

                            bool isValid = true;

                            // Selected group ids are collected again for this branch, and
                            // allMastersList is refreshed only when at least one group is ticked.
                            List<long> typeIDs = data.HeaderAccountGroupsList.Where(x => x.Selected.Equals(isValid)).Select(x => x.Id).Distinct().ToList();

                            if (typeIDs != null && typeIDs.Count > 0)
                            {
                                allMastersList = ch.GetAllMastersBasedonGroupId(typeIDs);
                            }

                            if (allMastersList != null && allMastersList.Count > 0)
                            {
                                if (data.CommonMst.Id > 0)
                                    sizesList.Add(data.CommonMst);
                                else
                                    sizesList = allMastersList;
                            }
                            else
                            {
                                // When the group query yields nothing and no master is chosen, the
                                // sizes are queried by this row's TypeId as account masters.
                                if (data.CommonMst.Id > 0)
                                    sizesList.Add(data.CommonMst);
                                else
                                    sizesList = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.MasterAccountsData);
                            }

                            autoBox.ItemsSource = sizesList;
                            data.CommonMstList = sizesList;
                        }
                        else if (data.TypeId > Convert.ToInt32(MstTypeId.Written_0) && data.TypeId != Convert.ToInt32(MstTypeId.CL_NewIV_Size) && data.TypeId != Convert.ToInt32(MstTypeId.CL_NewIV_Size_WithoutDelete) && data.TypeId != Convert.ToInt32(MstTypeId.CL_NewIM_DET_Calculation_WithItemRestrictions))
                        {
                            allMastersList = new List<CommonMstData>();

                            List<CommonMstData> sizesList = new List<CommonMstData>();

                            bool isValid = true;

                            // If no header group is ticked, allMastersList stays empty, so the
                            // fallback query below is used.
                            List<long> typeIDs = data.HeaderAccountGroupsList.Where(x => x.Selected.Equals(isValid)).Select(x => x.Id).Distinct().ToList();

                            if (typeIDs != null && typeIDs.Count > 0)
                            {
                                allMastersList = ch.GetAllMastersBasedonGroupId(typeIDs);
                            }

                            if (allMastersList != null && allMastersList.Count > 0)
                            {
                                if (data.CommonMst.Id > 0)
                                    sizesList.Add(data.CommonMst);
                                else
                                    sizesList = allMastersList;
                            }
                            else
                            {
                                if (data.CommonMst.Id > 0)
                                    sizesList.Add(data.CommonMst);
                                else
                                    sizesList = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.MasterAccountsData);
                            }

                            autoBox.ItemsSource = sizesList;
                            data.CommonMstList = sizesList;
                        }
                        else
                        {
                            // The last fallback reads from the login session's cached masters
                            // instead of the database. AddRange copies the matches into a new
                            // list, so the row does not hold the cached list itself.
                            List<CommonMstData> validatedDataByTypeID = new List<CommonMstData>();

                            // Keeps cached masters of the same TypeId whose Inactive flag is not 1
                            // and whose GroupId is not 1.
                            validatedDataByTypeID.AddRange(TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(data.TypeId) && x.Inactive != 1 && x.GroupId != 1).ToList());

                            autoBox.ItemsSource = validatedDataByTypeID;
                            data.CommonMstList = validatedDataByTypeID;
                        }
                    }

                }

                // This check runs after the list is rebuilt. It applies only to rows marked
                // required that are also hidden or read-only.
                if (data.IsRequired == true)
                {
                    if (data.IsHidden == true || data.IsReadOnly == true)
                    {
                        // SelectedIndex -1 means the combo has no selection. The code resets it to
                        // the index field and tells the user to clear one of the conflicting
                        // flags.
                        if ((sender as ComboBox).SelectedIndex == -1)
                        {
                            (sender as ComboBox).SelectedIndex = index;                           
                            msh.MessageBox(MessageType.Information, "Please Uncheck Required or Hidden / Read Only.");
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Shared list builder for group-driven account types. A chosen master alone wins.
        /// Otherwise, if header groups are ticked, the group query result is used, and if that
        /// query returns null or nothing the list stays empty with no fallback to typeList. Only
        /// when no group is ticked is typeList queried.
        /// </summary>
        private void SetComboItemSourceByGivenGroupValue(List<int> typeList, TransactionConfigurationBodyData data, System.Windows.Controls.ComboBox autoBox)
        {
            List<CommonMstData> mastersList = new List<CommonMstData>();
            if (data.CommonMst.Id > 0)
                mastersList.Add(data.CommonMst);
            else
            {
                List<long> typeIDs = new List<long>();

                // Header group ids are read again here, because this method can also be reached
                // from callers outside this handler.
                typeIDs = data.HeaderAccountGroupsList.Where(x => x.Selected == true).Select(x => x.Id).Distinct().ToList();

                if (typeIDs != null && typeIDs.Count > 0)
                {
                    // The allMastersList field is reset and then replaced by the query result.
                    // After this method returns, the field holds the last group query, or null if
                    // the query returned null.
                    allMastersList = new List<CommonMstData>();


                    allMastersList = ch.GetAllMastersBasedonGroupId(typeIDs);

                    if (allMastersList != null && allMastersList.Count > 0)
                    {
                        mastersList = allMastersList;
                    }
                }
                else
                {
                    // typeList is used only on this path, as the group filter for the
                    // account-master query.
                    mastersList = lh.GetTop50MastersFromDataBase(typeList, MasterType.MasterAccountsData);
                }
            }

            autoBox.ItemsSource = mastersList;

            // Replaces the row list with the same list given to ItemsSource, matching the
            // account branches in the caller.
            data.CommonMstList = mastersList;
        }
    }
}
