/*
 * Builds the header configuration grid from stored XML. It walks the "Header" children of the
 * given element and turns each child into a TransactionConfigurationBodyData row. Numeric and flag
 * attributes are parsed, and the stored default value is resolved to a master data entry in a way
 * chosen by the row's TypeId. Each row is then reconciled with the matching CustomLabel, rows are
 * added for labels the XML lacks, and the result is sorted by RNoPosition and bound to
 * dgHeaderConfig. The helper methods fill the cached location and bin list fields from the row
 * holding the selected branch or location, so within the XML a row with TypeId 7 should come
 * before TypeId 8 rows, 8 before 9 and 16, and 19 before 20.
 */
namespace RalbeFen.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Linq;

    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;

    using PrivoLia;

    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;

    using RalbeFen.Helpers;
using MasterType = TalleTor.LandevelEnums.MasterType;

    /// <summary>
    /// Interaction logic for TransactionConfigurationNewUC.xaml
    /// </summary>
    public partial class TransactionConfigurationNewUC : UserControl
    {
        /// <summary>
        /// Builds one grid row per child of each "Header" element, then adds rows for labels in the
        /// list that have no XML entry. Required attributes are ColumnName, TypeId, Caption,
        /// DefaultValue, IsHidden, IsReadOnly, IsRequired and RNoPosition: Attribute returns null
        /// when one is absent, so reading its Value throws. The grid source is replaced only at the
        /// end, so while the loop runs, screenConfigHeaderDataSource still holds any rows bound by
        /// an earlier call.
        /// </summary>
        private void BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNew(XElement xElement, List<CustomLabel> list)
        {
            // Rows built so far in this call; the lookup helpers read it as their fallback source
            // when no rows are bound yet.
            var dcxhorsTemp = new ObservableCollection<TransactionConfigurationBodyData>();
            // Column names taken from the XML; used after the loop to find labels that still need
            // a row.
            var existingList = new List<string>();

            // Only elements named exactly "Header" are read; any other child of the root is
            // ignored.
            foreach (var dcsE in xElement.Elements())
            {
                if (dcsE.Name.ToString() == "Header")
                {
                    foreach (var dxee in dcsE.Elements())
                    {
                        // headerData is a class field, not a local, so after the method returns it
                        // still refers to the last row built.
                        headerData = new TransactionConfigurationBodyData();
                        // ColumnName is the key later matched against CustomLabel.Text and
                        // recorded in existingList.
                        headerData.ColumnName = dxee.Attribute("ColumnName").Value;
                        headerData.TypeId = Convert.ToInt32(dxee.Attribute("TypeId").Value);

                        headerData.Caption = dxee.Attribute("Caption").Value;
                        // ColumnTypeId is optional and is left at its default when absent.
                        if(dxee.Attribute("ColumnTypeId") != null)
                        {
                            headerData.ColumnTypeId = Convert.ToInt32(dxee.Attribute("ColumnTypeId").Value);
                        }
                        
                        // Both heights fall back to 25 when the attribute is missing, so a missing
                        // value never gives a zero height.
                        if (dxee.Attribute("DesignHeight") != null)
                        {
                            headerData.DesignHeight = Convert.ToInt32(dxee.Attribute("DesignHeight").Value);
                        }
                        else
                        {
                            headerData.DesignHeight = 25;
                        }
                        
                        
                        if (dxee.Attribute("Height") != null)
                        {
                            headerData.Height = Convert.ToInt32(dxee.Attribute("Height").Value);
                        }
                        else
                        {
                            headerData.Height = 25;
                        }


                        // GroupValue is read only when the attribute exists and is non-empty, and
                        // only for the TypeIds that pass the test below.
                        if (dxee.Attribute("GroupValue") != null)
                        {
                            if (!string.IsNullOrEmpty(dxee.Attribute("GroupValue").Value))
                            {
                                // Once the negation is applied, the group list is parsed when
                                // TypeId is above the AccountsGroup id, or is in the sales, cash,
                                // purchase-with-inventory, bank OD assets or customer groups, or
                                // is one of 1, 2, 5, 11, 22, 23, 24 or 32, or equals
                                // FormSPOSGroupingParameter. For example, TypeId 2 always passes,
                                // while a TypeId at or below the AccountsGroup id that is in none
                                // of those sets and not in the list skips the parse.
                                if (
                                    // ReSharper disable once PossibleInvalidOperationException
                                    !(headerData.TypeId <= Convert.ToInt32(MstTypeId.AccountsGroup) &&
                                     !new MstTypeGroup().SalesAccountsGroup.Contains(headerData.TypeId) &&
                                     !new MstTypeGroup().CashAccountsGroup.Contains(headerData.TypeId) &&
                                     !new MstTypeGroup().PurchaseAccountsWithInventoryGroup.Contains(headerData.TypeId) &&
                                     !new MstTypeGroup().BankODAssetsAccountsGroup.Contains(headerData.TypeId)
                                     && headerData.TypeId != 24
                                     // group by is only applicable for cash,sales,purchase,bank od assets type accounts group
                                     && headerData.TypeId != 1 && headerData.TypeId != 2 && headerData.TypeId != 11
                                     && headerData.TypeId != 22 && headerData.TypeId != 23 && headerData.TypeId != 32 && headerData.TypeId != 5 && 
                                     !new MstTypeGroup().CustomerAccountsGroup.Contains(headerData.TypeId))
                                    || headerData.TypeId.Equals(Convert.ToInt32(MstTypeId.FormSPOSGroupingParameter)))
                                {
                                    // GroupValue holds master ids separated by commas, for example
                                    // "3,7", which gives two entries, "3" and "7".
                                    string[] values = dxee.Attribute("GroupValue").Value.Split(',');
                                    if (values != null && values.Count() > 0)
                                    {
                                        foreach (string dcx in values)
                                        {
                                            // Each piece is passed as written with no trimming, so
                                            // a stored value like "3, 7" sends " 7" to the lookup.
                                            var mdremp = lh.GetMasterDataFromDataBaseUsingMstId(dcx);
                                            
                                            var ssd = new SectionSelectionCommonMstData(mdremp.Id,
                                                 mdremp.Name);
                                            
                                            // One selection entry, holding the looked-up Id and
                                            // Name, is added per id in the order it appears in
                                            // GroupValue.
                                            headerData.HeaderSelectedAccountGroupsList.Add(ssd);
                                        }
                                    }
                                }
                            }

                        }
                        // Default resolution runs only for a non-empty DefaultValue; otherwise
                        // CommonMst stays as the new row created it.
                        if (!string.IsNullOrEmpty(dxee.Attribute("DefaultValue").Value))
                        {
                            // Account-type rows, customer accounts and the listed ids fetch their
                            // default straight from the database by id. This branch is checked
                            // first, so a TypeId such as 5 or 11 is resolved here and never
                            // reaches a later branch.
                            if (new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId)
                                || headerData.TypeId == 1101
                                || headerData.TypeId == 1 || headerData.TypeId == 2
                                || headerData.TypeId == 3
                                || headerData.TypeId == 4
                                || headerData.TypeId == 5
                                || headerData.TypeId == 6
                                || headerData.TypeId == 11
                                || headerData.TypeId == 22
                                || headerData.TypeId == 23
                                || headerData.TypeId == 24
                                || headerData.TypeId == 25
                                || headerData.TypeId == 26
                                || new MstTypeGroup().CustomerAccountsGroup.Contains(headerData.TypeId))
                            {
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == Convert.ToInt32(MstTypeId.ProductCategory))  // 1119
                            {
                                // ProductCategory uses the same direct id lookup as the accounts
                                // branch.
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == 7)
                            {
                                // TypeId 7 picks its default from the first 50 SalesManGroup
                                // masters. If the stored id is not among them, CommonMst is left
                                // unchanged.
                                var commonMstData = lh.GetTop50MastersFromDataBase(MstTypeId.SalesManGroup, MasterType.SalesManGroup);
                                if (commonMstData != null && commonMstData.Count > 0)
                                {
                                    // DefaultValue is parsed with Convert.ToInt64, so "12" matches
                                    // an entry whose Id is 12; text that is not a number throws a
                                    // FormatException.
                                    List<CommonMstData> mdList = commonMstData.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                    if (mdList != null && mdList.Count > 0)
                                    {
                                        headerData.CommonMst = mdList[0];
                                    }
                                }
                            }
                            else if (headerData.TypeId == 8)
                            {
                                // TypeId 8 resolves against the cached locationsList. When that
                                // cache is still null, it is first filled from the selected TypeId
                                // 7 row.
                                if (locationsList != null)
                                    headerData.CommonMst =
                                        lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                            locationsList);
                                else
                                {
                                    // The rows built so far are passed in, but the helper reads
                                    // them only when no grid rows are bound yet. If no TypeId 7
                                    // row with an Id above 0 is found, locationsList stays null.
                                    GetLocationsListForTheSelectedBranch(dcxhorsTemp.ToList());
                                    headerData.CommonMst =
                                        lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                            locationsList);
                                }
                            }
                            else if (headerData.TypeId == 9)
                            {
                                // TypeId 9 resolves against storageBinsList. When that list is
                                // null, it is loaded from the location chosen in the TypeId 8 row.
                                if (storageBinsList != null)
                                    headerData.CommonMst =
                                        lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                            storageBinsList);
                                else
                                {
                                    GetStorageBinsListForTheSelectedLocation(dcxhorsTemp.ToList());
                                    headerData.CommonMst =
                                        lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                            storageBinsList);
                                }

                            }
                            else if (headerData.TypeId == 16)
                            {
                                // TypeId 16 uses transitBinsList, which is loaded the same way
                                // from the TypeId 8 location when it is null.
                                if (transitBinsList != null)
                                    headerData.CommonMst =
                                        lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                            transitBinsList);
                                else
                                {
                                    GetTransitBinsListForTheSelectedLocation(dcxhorsTemp.ToList());

                                    headerData.CommonMst =
                                        lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                            transitBinsList);
                                }
                            }
                            else if (headerData.TypeId == 0)
                            {
                                // TypeId 0 does no lookup: the raw default text is written into
                                // the Name of the row's existing CommonMst object.
                                headerData.CommonMst.Name = dxee.Attribute("DefaultValue").Value;
                            }
                            else if (headerData.TypeId == 10)
                            {
                                // This branch and the four after it match the stored id against a
                                // fixed list built by VoucherHelper: round-off types, unit rate,
                                // MRP and discount modifiers, and round-off types for set prices.
                                headerData.CommonMst =
                                        lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                            new VoucherHelper().GetRoundoffTypeListByReturnasCommonMstData());

                            }
                            else if (headerData.TypeId == 71)
                            {
                                headerData.CommonMst =
                                        lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                            new VoucherHelper().GetUnitRateTypeModifierListReturnasCommonMstData());
                            }
                            else if (headerData.TypeId == 72)
                            {
                                headerData.CommonMst =
                                    lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                        new VoucherHelper().GetMRPTypeModifierListReturnasCommonMstData());
                            }
                            else if (headerData.TypeId == 73)
                            {
                                headerData.CommonMst =
                                    lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                        new VoucherHelper().GetDiscRateModifierTypeListReturnasCommonMstData());
                            }
                            else if (headerData.TypeId == 74)
                            {
                                headerData.CommonMst =
                                    lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                        new VoucherHelper().GetRoundOffTypeListForSetPricesReturnasCommonMstData());
                            }
                            else if (headerData.TypeId == 35)
                            {
                                // Invoice mode and payment mode, TypeIds 35 and 36, are matched
                                // against VoucherHelper lists in the same way.
                                headerData.CommonMst =
                                    lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                        new VoucherHelper().GetInvoiceModeListByReturnsCommonMstData());
                            }
                            else if (headerData.TypeId == 36)
                            {
                                headerData.CommonMst =
                                    lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                        new VoucherHelper().GetPaymentModeListByReturnsCommonMstData());
                            }
                            else if (headerData.TypeId == 12)
                            {
                                // Service type and fuel status, TypeIds 12 and 13, come from
                                // AutoServiceHelper lists.
                                headerData.CommonMst =
                                    lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                        new AutoServiceHelper().GetServiceTypeData());
                            }
                            else if (headerData.TypeId == 13)
                            {
                                headerData.CommonMst =
                                    lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                        new AutoServiceHelper().GetFuelStatusData());
                            }
                            else if (headerData.TypeId == 14)
                            {
                                // Order type and production transaction type, TypeIds 14 and 15,
                                // come from lists returned by lh itself.
                                headerData.CommonMst =
                                    lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                        lh.GetOrderTypeData());
                            }
                            else if (headerData.TypeId == 15)
                            {
                                headerData.CommonMst =
                                    lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                        lh.GetProductionTransTypeData());
                            }
                            else if (headerData.TypeId == 19)
                            {
                                // TypeId 19 uses the same SalesManGroup top-50 search as TypeId 7.
                                // Its result is what GetToLocationsListForTheSelectedBranch reads
                                // for TypeId 20.
                                var commonMstData = lh.GetTop50MastersFromDataBase(MstTypeId.SalesManGroup, MasterType.SalesManGroup);
                                if (commonMstData != null && commonMstData.Count > 0)
                                {
                                    List<CommonMstData> mdList = commonMstData.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                    if (mdList != null && mdList.Count > 0)
                                    {
                                        headerData.CommonMst = mdList[0];
                                    }
                                }
                            }
                            else if (headerData.TypeId == 20)
                            {

                                // TypeId 20 resolves against toLocationList, which is loaded from
                                // the TypeId 19 row's selection when it is null.
                                if (toLocationList != null)
                                    headerData.CommonMst =
                                        lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                            toLocationList);
                                else
                                {
                                    GetToLocationsListForTheSelectedBranch(dcxhorsTemp.ToList());
                                    headerData.CommonMst =
                                        lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                            toLocationList);

                                }
                            }
                            else if (headerData.TypeId == 21)
                            {
                                // TypeId 21 uses toStorageBinsList, which is filled by
                                // GetToStorageBinsListForTheSelectedLocation when it is null.
                                if (toStorageBinsList != null)
                                    headerData.CommonMst =
                                        lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                            toStorageBinsList);
                                else
                                {
                                    GetToStorageBinsListForTheSelectedLocation(dcxhorsTemp.ToList());

                                    headerData.CommonMst =
                                        lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                            toStorageBinsList);
                                }

                            }
                            else if (headerData.TypeId == 41)
                            {

                                // TypeId 41 looks for its default among the first 50 OrderType
                                // masters.
                                var commonMstData = lh.GetTop50MastersFromDataBase(MstTypeId.OrderType, MasterType.OrderTypeData);
                                if (commonMstData != null && commonMstData.Count > 0)
                                {
                                    List<CommonMstData> mdList = commonMstData.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                    if (mdList != null && mdList.Count > 0)
                                    {
                                        headerData.CommonMst = mdList[0];
                                    }
                                }
                            }
                            else
                            {
                                // Any other TypeId looks for the id in the master list held by the
                                // login session; when nothing matches, CommonMst is left
                                // untouched.
                                List<CommonMstData> mdList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                if (mdList != null && mdList.Count > 0)
                                    headerData.CommonMst = mdList[0];
                            }
                        }
                        // Flags are stored as integers, so "1" becomes true and "0" becomes false;
                        // any other number is also true, and text that is not a number throws.
                        headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                        if (dxee.Attribute("IsLable") != null)
                            headerData.IsLable = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsLable").Value));
                        if (dxee.Attribute("CheckWithDB") != null)
                            headerData.CheckWithDB = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("CheckWithDB").Value));
                        // This is the XML position, which may be replaced just below by the
                        // label's position.
                        headerData.RNoPosition = Convert.ToInt32(Convert.ToInt32(dxee.Attribute("RNoPosition").Value));

                        // Finds the label whose Text equals the column name, using the default
                        // case-sensitive string comparison; only the first match is used.
                        var Temp = list.Where(x => x.Text.Equals(headerData.ColumnName)).ToList();
                        if (Temp != null && Temp.Count > 0)
                        {
                            // The label's RNoPosition always wins, so a column stored at 4 whose
                            // label says 2 ends up at 2.
                            if (headerData.RNoPosition == Temp[0].RNoPosition) { }
                            else
                                headerData.RNoPosition = Temp[0].RNoPosition;

                            // ConfigTypeId is taken from the label only when the XML row carries a
                            // ConfigTypeId attribute; otherwise the row keeps its default value.
                            if (dxee.Attribute("ConfigTypeId") != null)
                            {
                                headerData.ConfigTypeId = Convert.ToInt32(dxee.Attribute("ConfigTypeId").Value);
                                // ReSharper disable once PossibleInvalidOperationException
                                int yc = Temp[0].ConfigTypeId;
                                if (yc == headerData.ConfigTypeId)
                                {
                                }
                                else
                                {
                                    headerData.ConfigTypeId = yc;
                                }
                            }
                        }

                        // Nested FormulaData and BndMemDataTypeData elements are copied onto the
                        // row as lists and also collected below.
                        if (dxee.HasElements)
                        {
                            headerData.FormulaXElementList = dxee.Elements("FormulaData").ToList();

                            headerData.ColumnTypeXElementList = dxee.Elements("BndMemDataTypeData").ToList();

                            // These add to class-level lists that this method never clears, so
                            // calling it again adds the same elements a second time.
                            foreach (XElement tempelement in dxee.Elements())
                            {
                                if (tempelement.Name == "FormulaData")
                                {
                                    FormulaXElementList.Add(tempelement);
                                }

                                if (tempelement.Name == "BndMemDataTypeData")
                                {
                                    ColumnTypeXElementList.Add(tempelement);
                                }
                            }
                        }
                        // The row is added only after it is fully built, so the lookup helpers
                        // called for later rows see it in the fallback list.
                        dcxhorsTemp.Add(headerData);
                        existingList.Add(headerData.ColumnName);
                    }
                }
            }
            // Selects the labels that have no XML row. For example, if the labels are A, B and C
            // and the XML defines A and B, only C is added.
            var bnhb = list.Where(colName => !existingList.Contains(colName.Text));

            foreach (var buc in bnhb)
            {
                // Config types 6 and 7 are added hidden; all other added labels keep IsHidden
                // false. Neither kind gets a caption or a default value.
                if (buc.ConfigTypeId == 6 || buc.ConfigTypeId == 7) // 6-custom unassigned save prop, 7 -custom unassigned system data
                {
                    // Height comes from the label and is converted to int for both Height and
                    // DesignHeight.
                    dcxhorsTemp.Add(new TransactionConfigurationBodyData
                    {
                        ConfigTypeId = buc.ConfigTypeId,
                        ColumnName = buc.Text,
                        RNoPosition = buc.RNoPosition,
                        TypeId = buc.TypeId,
                        IsHidden = true,
                        Height = Convert.ToInt32(buc.Height),
                        DesignHeight = Convert.ToInt32(buc.Height),
                    });
                }
                else
                {
                    dcxhorsTemp.Add(new TransactionConfigurationBodyData
                    {
                        ColumnName = buc.Text,
                        TypeId = buc.TypeId,
                        ConfigTypeId = buc.ConfigTypeId,
                        RNoPosition = buc.RNoPosition,
                        Height = Convert.ToInt32(buc.Height),
                        DesignHeight = Convert.ToInt32(buc.Height),
                    });
                }

            }

            // LINQ OrderBy is stable, so rows with equal RNoPosition keep the order of XML rows
            // first, then added labels; positions 3, 1, 2 come out as 1, 2, 3.
            screenConfigHeaderDataSource = new ObservableCollection<TransactionConfigurationBodyData>(dcxhorsTemp.OrderBy(x => x.RNoPosition));
            // A new collection is bound each time, which replaces whatever the grid showed before.
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;

        }
        /// <summary>
        /// Loads storageBinsList for the location selected in the first TypeId 8 row. It searches
        /// the bound grid rows when any exist, otherwise the list passed in. The field is left
        /// unchanged when no such row has a CommonMst with an Id above 0.
        /// </summary>
        private void GetStorageBinsListForTheSelectedLocation(List<TransactionConfigurationBodyData> localDataSource)
        {
            // The bound rows take priority even while a new XML load is running, so on a reload
            // the location comes from the previous binding.
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                List<TransactionConfigurationBodyData> mdList = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(8)).ToList();
                if (mdList != null && mdList.Count > 0)
                {
                    if (mdList[0].CommonMst != null && mdList[0].CommonMst.Id > 0)
                        storageBinsList =
                               ch.GetStorageBinsListToARequiredBranchAndLocation(
                                   mdList[0].CommonMst.Id);
                }

            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                // The fallback list holds only rows already built, so it finds the location only
                // if the TypeId 8 row was read earlier.
                List<TransactionConfigurationBodyData> mdList = localDataSource.Where(x => x.TypeId.Equals(8)).ToList();
                if (mdList != null && mdList.Count > 0)
                {
                    if (mdList[0].CommonMst != null && mdList[0].CommonMst.Id > 0)
                        storageBinsList =
                               ch.GetStorageBinsListToARequiredBranchAndLocation(
                                   mdList[0].CommonMst.Id);
                }
            }
        }
        /// <summary>
        /// Uses the same source choice and TypeId 8 search as the storage bin loader, but fills
        /// transitBinsList through GetOnlyTransitBins.
        /// </summary>
        private void GetTransitBinsListForTheSelectedLocation(List<TransactionConfigurationBodyData> localDataSource)
        {
            // As with storage bins, an existing grid binding takes priority over the rows passed
            // in.
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                List<TransactionConfigurationBodyData> mdList = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(8)).ToList();
                if (mdList != null && mdList.Count > 0)
                {
                    if (mdList[0].CommonMst != null && mdList[0].CommonMst.Id > 0)
                        transitBinsList =
                               ch.GetOnlyTransitBins(
                                   mdList[0].CommonMst.Id);
                }

            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                List<TransactionConfigurationBodyData> mdList = localDataSource.Where(x => x.TypeId.Equals(8)).ToList();
                if (mdList != null && mdList.Count > 0)
                {
                    if (mdList[0].CommonMst != null && mdList[0].CommonMst.Id > 0)
                        transitBinsList =
                               ch.GetOnlyTransitBins(
                                   mdList[0].CommonMst.Id);
                }
            }
        }
        /// <summary>
        /// Fills locationsList for the branch selected in the first TypeId 7 row. The bound grid
        /// rows are searched first and the given list only when none are bound.
        /// </summary>
        private void GetLocationsListForTheSelectedBranch(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                List<TransactionConfigurationBodyData> mdList = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(7)).ToList();
                if (mdList != null && mdList.Count > 0)
                {
                    // The Id must be above 0, so a row with no selection, or with CommonMst at Id
                    // 0, leaves locationsList unchanged.
                    if (mdList[0].CommonMst != null)
                        if (mdList[0].CommonMst.Id > 0)
                            locationsList =
                                ch.GetLocationsListToARequiredBranch(
                                    mdList[0].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                List<TransactionConfigurationBodyData> mdList = localDataSource.Where(x => x.TypeId.Equals(7)).ToList();
                if (mdList != null && mdList.Count > 0)
                {
                    if (mdList[0].CommonMst != null)
                        if (mdList[0].CommonMst.Id > 0)
                        {
                            locationsList =
                                ch.GetLocationsListToARequiredBranch(mdList[0].CommonMst.Id);
                            
                        }
                }
            }
        }
        /// <summary>
        /// Fills toLocationList the same way as the location loader, but reads the branch from the
        /// first TypeId 19 row.
        /// </summary>
        private void GetToLocationsListForTheSelectedBranch(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                // Only the first TypeId 19 row is read; later rows with the same TypeId are
                // ignored.
                List<TransactionConfigurationBodyData> mdList = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(19)).ToList();
                if (mdList != null && mdList.Count > 0)
                {
                    if (mdList[0].CommonMst != null)
                        if (mdList[0].CommonMst.Id > 0)
                            toLocationList =
                                ch.GetLocationsListToARequiredBranch(
                                    mdList[0].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                List<TransactionConfigurationBodyData> mdList = localDataSource.Where(x => x.TypeId.Equals(19)).ToList();
                if (mdList != null && mdList.Count > 0)
                {
                    // An unselected or zero-Id branch leaves toLocationList as it was, possibly
                    // still null.
                    if (mdList[0].CommonMst != null)
                        if (mdList[0].CommonMst.Id > 0)
                            toLocationList =
                                ch.GetLocationsListToARequiredBranch(mdList[0].CommonMst.Id);
                }
            }
        }


    }
}
