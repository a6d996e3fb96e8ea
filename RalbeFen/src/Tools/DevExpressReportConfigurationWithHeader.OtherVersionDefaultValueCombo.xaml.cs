/*
 * Handles typing and selection in the default-value combo boxes of report header rows, where each
 * row's TypeId decides which master list the combo works with. The text-input handler maps a
 * TypeId to an account group or MstTypeId and passes the filtering to the helper ch, together with
 * the row's own CommonMstList. The selection handler cascades a choice of branch, location,
 * from-location or to-location down to dependent rows in headerDataSource, clearing any dependent
 * row whose current choice is not in the newly fetched list. The fetched lists are kept in fields
 * of the class, and the later loops of each branch read the lists that earlier loops filled, so
 * the loops must stay in the order written.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Collections.Generic;

namespace RalbeFen.Tools
{
    public partial class DevExpressReportConfigurationWithHeader
    {
        #region Barcoding Events

        /// <summary>
        /// Runs before typed text reaches the combo and picks which candidate list ch filters for
        /// the row bound to that combo; if the sender is not a ComboBox or its DataContext is not a
        /// DevExpReportConfigurationData, nothing is done and the input passes through untouched.
        /// </summary>
        private void newdgCACBDefaultValue_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // The soft cast and null check let this handler be attached to any control without
            // throwing; only a ComboBox is handled.
            ComboBox cmbCACBDefault = sender as ComboBox;
            if (cmbCACBDefault != null)
            {
                // The row behind the combo carries both the TypeId that selects the list and the
                // CommonMstList that the helper fills or filters.
                DevExpReportConfigurationData headerDataToBind = cmbCACBDefault.DataContext as DevExpReportConfigurationData;
                if (headerDataToBind != null)
                {
                    // Explicit TypeId values are tested before the range fallback further down, so
                    // a value such as 60 takes its own branch even if it lies below
                    // Table_LkUpCommon.
                    if (headerDataToBind.TypeId == 1)//Accounts List
                    {
                        // Account-based types pass a group from a new MstTypeGroup together with
                        // MasterType.Accounts, so the helper searches accounts limited to that
                        // group.
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Accounts);
                    }
                    else if (headerDataToBind.TypeId == 2)//Parties List
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroup, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Accounts);
                    }
                    else if (headerDataToBind.TypeId == 3)//Parties and Income Accounts List
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Accounts);
                    }
                    else if (headerDataToBind.TypeId == 4)//Tax and Charges List
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().TaxAccountsGroup, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Accounts);
                    }
                    else if (headerDataToBind.TypeId == 5)//Parties, Cash and Bank List
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Accounts);
                    }
                    else if (headerDataToBind.TypeId == 6)//Cash, Bank and OD List
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Accounts);
                    }
                    else if (headerDataToBind.TypeId == 7)//Branches List
                    {
                        // Branches are looked up under MasterType.Locations here, while TypeId 19
                        // below uses the same MstTypeId under MasterType.Warehouses; the fourth
                        // argument is what separates the two lookups.
                        ch.comboCommonMstPreviewTextInput(TalleTor.LandevelEnums.MstTypeId.Branches, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Locations);
                    }
                    else if (headerDataToBind.TypeId == 11)//Incomes List
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().IncomesAccountsGroup, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Accounts);
                    }
                    else if (headerDataToBind.TypeId == 17)//Branch List
                    {
                        // Types 17 and 18 use the overload without a MasterType argument, so the
                        // helper chooses the master type from the MstTypeId alone.
                        ch.comboCommonMstPreviewTextInput(TalleTor.LandevelEnums.MstTypeId.Branch, sender as ComboBox, e, headerDataToBind.CommonMstList);
                    }
                    else if (headerDataToBind.TypeId == 18)//Location List
                    {
                        ch.comboCommonMstPreviewTextInput(TalleTor.LandevelEnums.MstTypeId.Location, sender as ComboBox, e, headerDataToBind.CommonMstList);
                    }
                    else if (headerDataToBind.TypeId == 19)//From Locations List
                    {
                        // A from-location row searches with MstTypeId.Branches under the
                        // Warehouses master type; its selection then drives the to-location
                        // cascade in the selection handler.
                        ch.comboCommonMstPreviewTextInput(TalleTor.LandevelEnums.MstTypeId.Branches, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Warehouses);
                    }
                    else if (headerDataToBind.TypeId == 22)//AC, CB Accounts
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Accounts);
                    }
                    else if (headerDataToBind.TypeId == 23)//Suppliers
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Accounts);
                    }
                    else if (headerDataToBind.TypeId == 24)//CB-OD-CardPos List
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().BankODAssetsAccountsGroup, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Accounts);
                    }
                    else if (headerDataToBind.TypeId == 25)//Control
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().ControlAccountsGroup, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Accounts);
                    }
                    else if (headerDataToBind.TypeId == 26)//Purchase
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Accounts);
                    }
                    else if (headerDataToBind.TypeId == 41)//Students
                    {
                        // Students are searched as an account group under MasterType.Items, unlike
                        // the other groups, which use MasterType.Accounts.
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().StudentsGroup, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Items);
                    }
                    else if (headerDataToBind.TypeId == 60)//Stock Item - Locations List
                    {
                        ch.comboCommonMstPreviewTextInput(TalleTor.LandevelEnums.MstTypeId.Stk_Item, sender as ComboBox, e, headerDataToBind.CommonMstList, TalleTor.LandevelEnums.MasterType.Items);
                    }
                    else if (headerDataToBind.TypeId < Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Table_LkUpCommon))
                    {
                        // _NA is kept when no enum member has the row's numeric TypeId, so the
                        // helper still gets a defined value, for example when TypeId is 13 and no
                        // MstTypeId member equals 13.
                        TalleTor.LandevelEnums.MstTypeId typeId = TalleTor.LandevelEnums.MstTypeId._NA;
                        // A linear scan over every MstTypeId value turns the stored integer back
                        // into the enum member; the first member whose integer value matches wins.
                        foreach (TalleTor.LandevelEnums.MstTypeId typeVal in Enum.GetValues(typeof(TalleTor.LandevelEnums.MstTypeId)))
                        {
                            // Convert.ToInt32 gives the enum's underlying value, which is compared
                            // with the integer stored on the row.
                            if (Convert.ToInt32(typeVal) == headerDataToBind.TypeId)
                            {
                                typeId = typeVal;
                                break;
                            }
                        }
                        // Every remaining TypeId below Table_LkUpCommon goes to this generic
                        // customer-accounts helper, keyed by the enum member found above.
                        ch.CustomerAccountsCommonMstFields_PreviewTextInput(cmbCACBDefault, e, headerDataToBind.CommonMstList, typeId);
                    }
                    else if (headerDataToBind.TypeId == Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Stk_Item))
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Reacts to a new choice in a header combo by refetching the lists that depend on it and
        /// clearing dependent rows whose choice no longer fits; choices of other TypeIds fall
        /// through without any effect.
        /// </summary>
        private void newdgCACBDefaultValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmbCACBDefault = sender as ComboBox;
            // Unlike the text-input handler, the sender is used without a null check, so this
            // handler expects to be wired only to combo boxes.
            DevExpReportConfigurationData headerDataToBind = cmbCACBDefault.DataContext as DevExpReportConfigurationData;
            if (headerDataToBind != null)
            {
                // Branch choice: fetch its locations, then check rows of TypeId 8 against them,
                // rows of TypeId 9 against the storage bins, and rows of TypeId 16 against the
                // transit bins.
                if (headerDataToBind.TypeId == 7)//Branches List
                {
                    // A null choice or an Id of zero or less causes no cascade, so clearing a
                    // branch leaves the dependent rows as they are.
                    if (headerDataToBind.CommonMst != null && headerDataToBind.CommonMst.Id > 0)
                    {
                        locationsList = new List<CommonMstData>();
                        // The bin lists are emptied first because they are only refilled when a
                        // location row matches; if none matches, they stay empty and every
                        // storage-bin and transit-bin row below is cleared.
                        storageBinsList = new List<CommonMstData>();
                        transitBinsList = new List<CommonMstData>();

                        // Example: choosing branch 5 fetches its locations, say ids 10 and 11; a
                        // location row holding 12 is then cleared, while a row holding 10 triggers
                        // a bin lookup for location 10.
                        locationsList = ch.GetLocationsListToARequiredBranch(headerDataToBind.CommonMst.Id);

                        // Rows of TypeId 8 are the location rows; every row with that TypeId is
                        // checked, not only one.
                        var headerDataList44 = headerDataSource.Where(x => x.TypeId.Equals(8)).ToList();

                        if (headerDataList44 != null && headerDataList44.Count > 0)
                        {
                            foreach (DevExpReportConfigurationData headerData in headerDataList44)
                            {
                                // Each dependent row's CommonMst is read without a null check, so
                                // rows are expected to always hold a CommonMstData; the clearing
                                // below keeps this true by assigning a new empty one instead of
                                // leaving null.
                                var locationAbvDts = locationsList.Where(x => x.Id.Equals(headerData.CommonMst.Id)).ToList();
                                if (locationAbvDts != null && locationAbvDts.Count == 0)
                                {
                                    // Clearing resets both the chosen value and the row's
                                    // candidate list, so a stale location from another branch can
                                    // no longer be shown or picked.
                                    headerData.CommonMst = null;
                                    headerData.CommonMst = new CommonMstData();
                                    headerData.CommonMstList = new List<CommonMstData>();
                                }
                                else
                                {
                                    // When a location still fits, its storage and transit bins
                                    // become the lists that the bin rows below are checked
                                    // against; with several matching location rows, the last one's
                                    // bins win.
                                    storageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(headerData.CommonMst.Id);
                                    transitBinsList = ch.GetOnlyTransitBins(headerData.CommonMst.Id);
                                }
                            }
                        }

                        // Storage-bin rows (TypeId 9) are checked against the bins found for the
                        // surviving location, for example bins 100 and 101: a row holding 102 is
                        // cleared.
                        var headerDataList45 = headerDataSource.Where(x => x.TypeId.Equals(9)).ToList();
                        if (headerDataList45 != null && headerDataList45.Count > 0)
                        {
                            foreach (DevExpReportConfigurationData headerData in headerDataList45)
                            {
                                // A row whose Id is not in storageBinsList, including every row
                                // when that list stayed empty, gets cleared below.
                                var locationAbvDts = storageBinsList.Where(x => x.Id.Equals(headerData.CommonMst.Id)).ToList();
                                if (locationAbvDts != null && locationAbvDts.Count == 0)
                                {
                                    headerData.CommonMst = null;
                                    headerData.CommonMst = new CommonMstData();
                                    headerData.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }

                        // Transit-bin rows (TypeId 16) follow the same rule, using the transit
                        // bins of the surviving location.
                        var headerDataList46 = headerDataSource.Where(x => x.TypeId.Equals(16)).ToList();
                        if (headerDataList46 != null && headerDataList46.Count > 0)
                        {
                            foreach (DevExpReportConfigurationData headerData in headerDataList46)
                            {
                                var locationAbvDts = transitBinsList.Where(x => x.Id.Equals(headerData.CommonMst.Id)).ToList();
                                if (locationAbvDts != null && locationAbvDts.Count == 0)
                                {
                                    headerData.CommonMst = null;
                                    headerData.CommonMst = new CommonMstData();
                                    headerData.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }
                    }
                }

                else if (headerDataToBind.TypeId == 8)//Locations List
                {
                    // Location choice: the branch step is skipped and the bin lists are fetched
                    // directly for the chosen location.
                    if (headerDataToBind.CommonMst != null && headerDataToBind.CommonMst.Id > 0)
                    {
                        storageBinsList = new List<CommonMstData>();
                        transitBinsList = new List<CommonMstData>();

                        // The chosen location Id is passed to both bin lookups, so the TypeId 9
                        // and TypeId 16 checks below use the bins of this location only.
                        storageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(headerDataToBind.CommonMst.Id);
                        transitBinsList = ch.GetOnlyTransitBins(headerDataToBind.CommonMst.Id);
                        // Storage-bin rows not among this location's bins are cleared, in the same
                        // way as in the branch cascade.
                        var headerDataList45 = headerDataSource.Where(x => x.TypeId.Equals(9)).ToList();
                        if (headerDataList45 != null && headerDataList45.Count > 0)
                        {
                            foreach (DevExpReportConfigurationData headerData in headerDataList45)
                            {
                                var locationAbvDts = storageBinsList.Where(x => x.Id.Equals(headerData.CommonMst.Id)).ToList();
                                if (locationAbvDts != null && locationAbvDts.Count == 0)
                                {
                                    headerData.CommonMst = null;
                                    headerData.CommonMst = new CommonMstData();
                                    headerData.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }

                        var headerDataList46 = headerDataSource.Where(x => x.TypeId.Equals(16)).ToList();
                        if (headerDataList46 != null && headerDataList46.Count > 0)
                        {
                            foreach (DevExpReportConfigurationData headerData in headerDataList46)
                            {
                                // Transit-bin rows are checked against the transit bins of the
                                // location chosen in this combo.
                                var locationAbvDts = transitBinsList.Where(x => x.Id.Equals(headerData.CommonMst.Id)).ToList();
                                if (locationAbvDts != null && locationAbvDts.Count == 0)
                                {
                                    headerData.CommonMst = null;
                                    headerData.CommonMst = new CommonMstData();
                                    headerData.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }
                    }
                }
                else if (headerDataToBind.TypeId == 19)//From Locations List
                {
                    // From-location choice: this runs a separate cascade in the to-lists,
                    // refetching to-locations (TypeId 20) and to-storage-bins (TypeId 21) without
                    // touching locationsList or storageBinsList.
                    if (headerDataToBind.CommonMst != null && headerDataToBind.CommonMst.Id > 0)
                    {
                        toLocationsList = new List<CommonMstData>();
                        toStorageBinsList = new List<CommonMstData>();

                        // The chosen Id is passed to the branch-to-locations lookup, so the
                        // to-location rows may only keep locations returned for it.
                        toLocationsList = ch.GetLocationsListToARequiredBranch(headerDataToBind.CommonMst.Id);

                        // Rows of TypeId 20 are the to-location rows; each one is checked against
                        // toLocationsList.
                        var headerDataList54 = headerDataSource.Where(x => x.TypeId.Equals(20)).ToList();

                        if (headerDataList54 != null && headerDataList54.Count > 0)
                        {
                            foreach (DevExpReportConfigurationData headerData in headerDataList54)
                            {
                                // A to-location row whose Id is missing from the fetched locations
                                // is cleared; one that is present decides the to-storage bins.
                                var locationAbvDts = toLocationsList.Where(x => x.Id.Equals(headerData.CommonMst.Id)).ToList();
                                if (locationAbvDts != null && locationAbvDts.Count == 0)
                                {
                                    headerData.CommonMst = null;
                                    headerData.CommonMst = new CommonMstData();
                                    headerData.CommonMstList = new List<CommonMstData>();
                                }
                                else
                                {
                                    // With several matching to-location rows, the last one decides
                                    // toStorageBinsList; if none matches, the list stays empty and
                                    // every TypeId 21 row is cleared.
                                    toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(headerData.CommonMst.Id);
                                }
                            }
                        }

                        // To-storage-bin rows (TypeId 21) are checked only after the to-location
                        // loop, because that loop fills toStorageBinsList.
                        var headerDataList55 = headerDataSource.Where(x => x.TypeId.Equals(21)).ToList();
                        if (headerDataList55 != null && headerDataList55.Count > 0)
                        {
                            foreach (DevExpReportConfigurationData headerData in headerDataList55)
                            {
                                // Same membership test as the other bin checks: an Id missing from
                                // toStorageBinsList resets the row.
                                var locationAbvDts = toStorageBinsList.Where(x => x.Id.Equals(headerData.CommonMst.Id)).ToList();
                                if (locationAbvDts != null && locationAbvDts.Count == 0)
                                {
                                    headerData.CommonMst = null;
                                    headerData.CommonMst = new CommonMstData();
                                    headerData.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }
                    }
                }

                else if (headerDataToBind.TypeId == 20)//To Locations List
                {
                    // To-location choice: only the to-storage-bin rows are rechecked, against the
                    // bins of the chosen location.
                    if (headerDataToBind.CommonMst != null && headerDataToBind.CommonMst.Id > 0)
                    {
                        toStorageBinsList = new List<CommonMstData>();

                        // The chosen to-location Id is passed to the bin lookup, and the result is
                        // the list that the TypeId 21 rows below are checked against.
                        toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(headerDataToBind.CommonMst.Id);
                        // This also replaces the shared transitBinsList with the transit bins of
                        // the chosen to-location; no TypeId 16 rows are rechecked in this branch.
                        transitBinsList = ch.GetOnlyTransitBins(headerDataToBind.CommonMst.Id);

                        // Rows of TypeId 21 whose current bin is not among the fetched to-storage
                        // bins are cleared below.
                        var headerDataList55 = headerDataSource.Where(x => x.TypeId.Equals(21)).ToList();
                        if (headerDataList55 != null && headerDataList55.Count > 0)
                        {
                            foreach (DevExpReportConfigurationData headerData in headerDataList55)
                            {
                                var locationAbvDts = toStorageBinsList.Where(x => x.Id.Equals(headerData.CommonMst.Id)).ToList();
                                if (locationAbvDts != null && locationAbvDts.Count == 0)
                                {
                                    headerData.CommonMst = null;
                                    headerData.CommonMst = new CommonMstData();
                                    headerData.CommonMstList = new List<CommonMstData>();
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
