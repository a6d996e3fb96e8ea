/*
 * Builds the editable header and body configuration grids for a transaction screen by merging
 * saved XML settings with the columns and labels the screen currently defines. Each binder first
 * turns the saved child elements into TransactionConfigurationBodyData rows. It then appends a row
 * for every live column or label that the XML does not name, sorts all rows by RNoPosition and
 * binds them to the matching DevExpress grid. While reading header defaults, the header binder may
 * call the location and bin loaders below, which fill the shared locationsList and storageBinsList
 * fields from an already selected branch or location row. The results are kept in
 * screenConfigHeaderDataSource and screenConfigBodyDataSource.
 */
using System;
using System.Linq;
using TalleTor.Constants;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Helpers;
using DevExpress.Xpf.Grid;
using System.Xml.Linq;
using System.Collections;
using TalleTor.LandevelEnums;
using GarlaRex;
using TalleTor.DataModel;
using PrivoLia;
using BrivaVio;
using GarlaRex.Helpers;
using RalbeFen.Helpers;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransConfigForMultiDataGrids.xaml
    /// </summary>
    public partial class TransConfigForMultiDataGrids : UserControl
    {
        /// <summary>
        /// Rebuilds the header grid from the "Header" section of the saved XML. Each saved field
        /// becomes a row whose default value is resolved to a master record, and its position and
        /// config type are aligned with the matching label in list. Labels in list that are not
        /// saved yet are added afterwards.
        /// </summary>
        private void BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNew(XElement xElement, List<ControlFactory.CustomLabel> list)
        {

            // Collects rows in XML order. The location and bin loaders read these partial results
            // when the shared lists are not loaded yet.
            ObservableCollection<TransactionConfigurationBodyData> oldList = new ObservableCollection<TransactionConfigurationBodyData>();
            // Column names already taken from the XML, used later to find labels that still need a
            // row.
            List<string> existingList = new List<string>();

            #region  Header Config

            // Only the "Header" child is read. Every other top-level section is skipped.
            foreach (var element in xElement.Elements())
            {
                if (element.Name.ToString() == "Header")
                {
                    foreach (var dxee in element.Elements())
                    {
                        {
                            // headerData is a class field, so it always refers to the row that was
                            // read last.
                            headerData = new TransactionConfigurationBodyData();
                            // ColumnName, TypeId, Caption, DefaultValue, IsHidden, IsReadOnly,
                            // IsRequired and RNoPosition are read without a null check, so each
                            // header element must carry them.
                            headerData.ColumnName = dxee.Attribute("ColumnName").Value;
                            headerData.TypeId = Convert.ToInt32(dxee.Attribute("TypeId").Value);
                            headerData.Caption = dxee.Attribute("Caption").Value;

                            if (dxee.Attribute("ColumnTypeId") != null)
                            {
                                headerData.ColumnTypeId = Convert.ToInt32(dxee.Attribute("ColumnTypeId").Value);
                            }

                            // A saved field without DesignHeight or Height gets 25 for that value,
                            // so a bare element ends up with DesignHeight 25 and Height 25.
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

                            // GroupValue is a comma-separated list of master ids. It is only
                            // expanded for the account-like type ids tested below, and for any
                            // TypeId above 1102.
                            if (dxee.Attribute("GroupValue") != null)
                            {
                                if (!string.IsNullOrEmpty(dxee.Attribute("GroupValue").Value))
                                {
                                    if (headerData.TypeId > 1102 ||
                                        new MstTypeGroup().SalesAccountsGroup.Contains(headerData.TypeId) || new MstTypeGroup().CashAccountsGroup.Contains(headerData.TypeId) || new MstTypeGroup().PurchaseAccountsWithInventoryGroup.Contains(headerData.TypeId) || new MstTypeGroup().BankODAssetsAccountsGroup.Contains(headerData.TypeId) || (headerData.TypeId == 24) || (headerData.TypeId == 1) ||
                                        (headerData.TypeId == 2) || (headerData.TypeId == 11) || (headerData.TypeId == 22) || (headerData.TypeId == 23) || (headerData.TypeId == 32) || (headerData.TypeId == 5) || new MstTypeGroup().CustomerAccountsGroup.Contains(headerData.TypeId) ||
                                        headerData.TypeId.Equals(1631))
                                    {
                                        // For example, "3,7" gives two ids. Each one is looked up
                                        // and added to HeaderSelectedAccountGroupsList in that
                                        // order.
                                        string[] selectedIds = dxee.Attribute("GroupValue").Value.Split(',');
                                        if (selectedIds != null && selectedIds.Count() > 0)
                                        {
                                            foreach (string id in selectedIds)
                                            {
                                                // Each id is fetched from the database one at a
                                                // time, so a long list costs one query per id.
                                                CommonMstData selectedCommonMstdata = lh.GetMasterDataFromDataBaseUsingMstId(id);
                                                SectionSelectionCommonMstData selectedMstData = new SectionSelectionCommonMstData(selectedCommonMstdata.Id, selectedCommonMstdata.Name);
                                                headerData.HeaderSelectedAccountGroupsList.Add(selectedMstData);
                                            }
                                        }
                                    }
                                }
                            }

                            // An empty DefaultValue leaves CommonMst as the row constructed it.
                            // Otherwise the type id selects how the stored id or text is turned
                            // into a record.
                            if (!string.IsNullOrEmpty(dxee.Attribute("DefaultValue").Value))
                            {
                                // Account groups and the listed simple type ids resolve the
                                // default directly by master id. This test runs before the
                                // specific cases below, so a type id that matches here never
                                // reaches them.
                                if (new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId) ||
                                    headerData.TypeId == 1101 ||
                                    headerData.TypeId == 1 ||
                                    headerData.TypeId == 2 ||
                                    headerData.TypeId == 3 ||
                                    headerData.TypeId == 4 ||
                                    headerData.TypeId == 5 ||
                                    headerData.TypeId == 6 ||
                                    headerData.TypeId == 11 ||
                                    headerData.TypeId == 22 ||
                                    headerData.TypeId == 23 ||
                                    headerData.TypeId == 24 ||
                                    headerData.TypeId == 25 ||
                                    headerData.TypeId == 26 ||

                                    new MstTypeGroup().CustomerAccountsGroup.Contains(headerData.TypeId))
                                {
                                    headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                                }

                                else if (headerData.TypeId == 1119)
                                {
                                    // Type 1119 is resolved the same way as the account types, by
                                    // a direct lookup on the master id.
                                    headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                                }
                                else if (headerData.TypeId == 7)
                                {
                                    // Branch defaults (type 7, and type 19 below) are matched only
                                    // against the first 50 branch masters returned. A stored id
                                    // outside that set leaves CommonMst unchanged.
                                    List<CommonMstData> list1 = lh.GetTop50MastersFromDataBase(MstTypeId.MstBranch, MasterType.List);
                                    if (list1 != null && list1.Count > 0)
                                    {
                                        // The stored text is converted to Int64 and compared with
                                        // each Id, so "12" selects the branch whose Id is 12.
                                        List<CommonMstData> matchingBranchList = list1.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                        if (matchingBranchList != null && matchingBranchList.Count > 0)
                                        {
                                            headerData.CommonMst = matchingBranchList[0];
                                        }
                                    }
                                }
                                else if (headerData.TypeId == 8)
                                {
                                    // Location defaults need locationsList. When it has not been
                                    // loaded, it is filled from the branch row (type 7) before the
                                    // lookup, using the rows parsed so far.
                                    if (locationsList != null)
                                        headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, locationsList);
                                    else
                                    {
                                        // Only rows that come before this element in the XML are
                                        // in oldList. For the fallback to find a branch, the
                                        // branch field has to be saved ahead of the location
                                        // field.
                                        GetLocationsListForTheSelectedBranch(oldList.ToList());
                                        headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, locationsList);
                                    }
                                }
                                else if (headerData.TypeId == 9)
                                {
                                    // Storage bin defaults depend on the selected location (type
                                    // 8). They load storageBinsList on demand in the same way.
                                    if (storageBinsList != null)
                                        headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, storageBinsList);
                                    else
                                    {
                                        GetStorageBinsListForTheSelectedLocation(oldList.ToList());
                                        headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, storageBinsList);
                                    }
                                }
                                else if (headerData.TypeId == 16)
                                {
                                    // Transit bin defaults use transitBinsList and load it on
                                    // demand from the rows parsed so far.
                                    if (transitBinsList != null)
                                        headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, transitBinsList);
                                    else
                                    {
                                        GetTransitBinsListForTheSelectedLocation(oldList.ToList());
                                        headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, transitBinsList);
                                    }
                                }

                                else if (headerData.TypeId == 0)
                                {
                                    // Type 0 keeps the stored text as the record's name instead of
                                    // looking up an id.
                                    headerData.CommonMst.Name = dxee.Attribute("DefaultValue").Value;
                                }
                                else if (headerData.TypeId == 10)
                                {
                                    // Types 10, 35 and 36 match the stored value against fixed
                                    // option lists built by VoucherHelper rather than against
                                    // database masters.
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, new VoucherHelper().GetRoundoffTypeListByReturnasCommonMstData());
                                }
                                else if (headerData.TypeId == 35)
                                {
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, new VoucherHelper().GetInvoiceModeListByReturnsCommonMstData());
                                }
                                else if (headerData.TypeId == 36)
                                {
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, new VoucherHelper().GetPaymentModeListByReturnsCommonMstData());
                                }
                                else if (headerData.TypeId == 12)
                                {
                                    // Types 12 and 13 use the service type and fuel status option
                                    // lists from AutoServiceHelper.
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, new AutoServiceHelper().GetServiceTypeData());
                                }
                                else if (headerData.TypeId == 13)
                                {
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, new AutoServiceHelper().GetFuelStatusData());
                                }
                                else if (headerData.TypeId == 14)
                                {
                                    // Types 14 and 15 use the order type and production
                                    // transaction type lists supplied by lh.
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, lh.GetOrderTypeData());
                                }
                                else if (headerData.TypeId == 15)
                                {
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, lh.GetProductionTransTypeData());
                                }
                                else if (headerData.TypeId == 19)
                                {
                                    // Type 19 follows the same branch lookup as type 7, again
                                    // limited to the first 50 branch masters.
                                    List<CommonMstData> list1 = lh.GetTop50MastersFromDataBase(MstTypeId.MstBranch, MasterType.List);
                                    if (list1 != null && list1.Count > 0)
                                    {
                                        List<CommonMstData> matchingBranchList = list1.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                        if (matchingBranchList != null && matchingBranchList.Count > 0)
                                        {
                                            headerData.CommonMst = matchingBranchList[0];
                                        }
                                    }
                                }
                                else if (headerData.TypeId == 20)
                                {
                                    // The destination location (type 20) and destination storage
                                    // bin (type 21) load their shared lists on demand through
                                    // their own loaders, in the same way as types 8 and 9.
                                    if (toLocationList != null)
                                        headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, toLocationList);
                                    else
                                    {
                                        GetToLocationsListForTheSelectedBranch(oldList.ToList());
                                        headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, toLocationList);
                                    }
                                }
                                else if (headerData.TypeId == 21)
                                {
                                    if (toStorageBinsList != null)
                                        headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, toStorageBinsList);
                                    else
                                    {
                                        GetToStorageBinsListForTheSelectedLocation(oldList.ToList());
                                        headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, toStorageBinsList);
                                    }
                                }
                                else if (headerData.TypeId == 41)
                                {
                                    // Type 41 is matched against the first 50 masters of the
                                    // TDSCalculation type, fetched with MasterType.All.
                                    List<CommonMstData> list1 = lh.GetTop50MastersFromDataBase(MstTypeId.TDSCalculation, MasterType.All);
                                    if (list1 != null && list1.Count > 0)
                                    {
                                        List<CommonMstData> matchingBranchList = list1.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                        if (matchingBranchList != null && matchingBranchList.Count > 0)
                                        {
                                            headerData.CommonMst = matchingBranchList[0];
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other type id is matched by Id against the masters
                                    // cached for the logged-in session. No match leaves CommonMst
                                    // unchanged.
                                    List<CommonMstData> defaultValue = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                    if (defaultValue != null && defaultValue.Count > 0)
                                        headerData.CommonMst = defaultValue[0];
                                }
                            }

                            // Flags are stored as integers, so "1" becomes true and "0" becomes
                            // false. A text value such as "true" would fail in Convert.ToInt32.
                            headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                            headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                            headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                            // IsLable and CheckWithDB are optional. When absent, the row keeps its
                            // constructed values.
                            if (dxee.Attribute("IsLable") != null)
                                headerData.IsLable = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsLable").Value));
                            if (dxee.Attribute("CheckWithDB") != null)
                                headerData.CheckWithDB = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("CheckWithDB").Value));
                            headerData.RNoPosition = Convert.ToInt32(dxee.Attribute("RNoPosition").Value);
                            // A live label with the same text as the saved column overrides the
                            // saved position, so moving a label on the screen also moves its row.
                            List<ControlFactory.CustomLabel> defaultList = list.Where(x => x.Text.Equals(headerData.ColumnName)).ToList();
                            if (defaultList != null && defaultList.Count > 0)
                            {
                                if (!(headerData.RNoPosition == defaultList[0].RNoPosition))
                                    headerData.RNoPosition = defaultList[0].RNoPosition;

                                // ConfigTypeId is only taken from the label when the XML has that
                                // attribute. Without it, the row keeps its constructed value even
                                // if a label matches.
                                if (dxee.Attribute("ConfigTypeId") != null)
                                {
                                    headerData.ConfigTypeId = Convert.ToInt32(dxee.Attribute("ConfigTypeId").Value);
                                    if ((headerData.ConfigTypeId != defaultList[0].ConfigTypeId))
                                    {
                                        headerData.ConfigTypeId = defaultList[0].ConfigTypeId;
                                    }
                                }
                            }
                            // Child elements carry formula and bound-member type settings for the
                            // field.
                            if (dxee.HasElements)
                            {
                                // The row gets only its own FormulaData and BndMemDataTypeData
                                // elements.
                                headerData.FormulaXElementList = dxee.Elements("FormulaData").ToList();
                                headerData.ColumnTypeXElementList = dxee.Elements("BndMemDataTypeData").ToList();

                                // The same children are also appended to the class-level lists.
                                // These lists keep growing across all header fields and are not
                                // cleared here.
                                foreach (var elements in dxee.Elements())
                                {
                                    if (elements.Name == "FormulaData")
                                    {
                                        FormulaXElementList.Add(elements);
                                    }

                                    if (elements.Name == "BndMemDataTypeData")
                                    {
                                        ColumnTypeXElementList.Add(elements);
                                    }
                                }
                            }
                            // A row is added even if its default could not be resolved, so every
                            // saved field appears in the grid.
                            oldList.Add(headerData);
                            existingList.Add(headerData.ColumnName);
                        }
                    }
                }
                else
                {
                    continue;
                }
            }

            // Labels are matched by Text against saved column names. Only labels with no saved row
            // get a new row.
            IEnumerable<ControlFactory.CustomLabel> remainingList = list.Where(colName => !existingList.Contains(colName.Text));
            foreach (ControlFactory.CustomLabel cb in remainingList)
            {
                // New labels with ConfigTypeId 6 or 7 start hidden. All others leave IsHidden
                // unset. Both kinds take Height and DesignHeight from the label's height.
                if (cb.ConfigTypeId == 6 || cb.ConfigTypeId == 7)
                {
                    oldList.Add(new TransactionConfigurationBodyData
                    {
                        ConfigTypeId = cb.ConfigTypeId,
                        ColumnName = cb.Text,
                        RNoPosition = cb.RNoPosition,
                        TypeId = cb.TypeId,
                        IsHidden = true,
                        Height = Convert.ToInt32(cb.Height),
                        DesignHeight = Convert.ToInt32(cb.Height)
                    });
                }
                else
                {
                    oldList.Add(new TransactionConfigurationBodyData
                    {
                        ColumnName = cb.Text,
                        TypeId = cb.TypeId,
                        ConfigTypeId = cb.ConfigTypeId,
                        RNoPosition = cb.RNoPosition,
                        Height = Convert.ToInt32(cb.Height),
                        DesignHeight = Convert.ToInt32(cb.Height)
                    });
                }

            }

            // OrderBy is stable, so rows with equal RNoPosition keep their order: saved fields
            // first, then new labels.
            screenConfigHeaderDataSource = new ObservableCollection<TransactionConfigurationBodyData>(oldList.OrderBy(x => x.RNoPosition));
            // Binding replaces the previous header grid contents with the newly built collection.
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;

            #endregion
        }
        /// <summary>
        /// Loads locationsList for the branch chosen in the first type 7 row. The bound header rows
        /// are preferred, and localDataSource is only used when none are bound yet.
        /// </summary>
        private void GetLocationsListForTheSelectedBranch(List<TransactionConfigurationBodyData> localDataSource)
        {
            // When the bound collection is non-empty, localDataSource is ignored, even if the
            // bound rows have no type 7 entry.
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                List<TransactionConfigurationBodyData> typeIdList = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(7)).ToList();
                if (typeIdList != null && typeIdList.Count > 0)
                {
                    // The branch must be set and have a positive Id. If it does not, locationsList
                    // is left untouched, possibly still null.
                    if (typeIdList[0].CommonMst != null && typeIdList[0].CommonMst.Id > 0)
                        locationsList = ch.GetLocationsListToARequiredBranch(typeIdList[0].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                // This fallback supports the first binding, when only the rows read so far from
                // the XML are available.
                List<TransactionConfigurationBodyData> typeIdList = localDataSource.Where(x => x.TypeId.Equals(7)).ToList();
                if (typeIdList != null && typeIdList.Count > 0)
                {
                    if (typeIdList[0].CommonMst != null && typeIdList[0].CommonMst.Id > 0)
                        locationsList = ch.GetLocationsListToARequiredBranch(typeIdList[0].CommonMst.Id);
                }
            }
        }
        /// <summary>
        /// Loads storageBinsList for the location chosen in the first type 8 row. It uses the bound
        /// rows when there are any, and localDataSource otherwise.
        /// </summary>
        private void GetStorageBinsListForTheSelectedLocation(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                List<TransactionConfigurationBodyData> typeIdList = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(8)).ToList();
                if (typeIdList != null && typeIdList.Count > 0)
                {
                    // Only the location id is passed. The list stays unchanged if no location with
                    // a positive Id is selected.
                    if (typeIdList[0].CommonMst != null && typeIdList[0].CommonMst.Id > 0)
                        storageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(typeIdList[0].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                List<TransactionConfigurationBodyData> typeIdList = localDataSource.Where(x => x.TypeId.Equals(8)).ToList();
                if (typeIdList != null && typeIdList.Count > 0)
                {
                    if (typeIdList[0].CommonMst != null && typeIdList[0].CommonMst.Id > 0)
                        storageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(typeIdList[0].CommonMst.Id);
                }
            }
        }
        /// <summary>
        /// Rebuilds the body grid from the "Body" section of the saved XML. It then adds rows for
        /// grid columns that are not saved yet and sorts all rows by RNoPosition.
        /// </summary>
        private void BindingDataGridWithBodyXEleUnmatchedDefaultValuesForDexExpTransaction(XElement xElement, List<ControlFactory.DevExpGridTextColumn> list)
        {

            // The body rows only hold layout and flag settings. Unlike the header rows, no default
            // value is resolved for them.
            ObservableCollection<TransactionConfigurationBodyData> oldList = new ObservableCollection<TransactionConfigurationBodyData>();
            List<string> existingList = new List<string>();

            // Only the "Body" child is read. The other sections are skipped.
            foreach (var element in xElement.Elements())
            {
                if (element.Name.ToString() == "Body")
                {
                    foreach (var dxee in element.Elements())
                    {
                        // bodyData is a class field, so after the loop it holds the last body row
                        // read.
                        bodyData = new TransactionConfigurationBodyData();
                        bodyData.ColumnName = dxee.Attribute("ColumnName").Value;
                        bodyData.Caption = dxee.Attribute("Caption").Value;
                        // DesignWidth, Width, the three flags and RNoPosition are read without a
                        // null check, so each body element must carry them as integer text.
                        bodyData.DesignWidth = Convert.ToInt32(dxee.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(dxee.Attribute("Width").Value);
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                        bodyData.RNoPosition = Convert.ToInt32(dxee.Attribute("RNoPosition").Value);

                        // ConfigTypeId is optional. When absent, the row keeps its constructed
                        // value.
                        if (dxee.Attribute("ConfigTypeId") != null)
                        {
                            bodyData.ConfigTypeId = Convert.ToInt32(dxee.Attribute("ConfigTypeId").Value);
                        }
                        // Saved rows keep their saved positions. Unlike the header, they are not
                        // realigned to the live columns.
                        oldList.Add(bodyData);
                        existingList.Add(bodyData.ColumnName);
                    }
                }
                else
                {
                    continue;
                }
            }

            // Live columns are compared by their Header, which a new row also takes as its name.
            // Columns without a header get no row.
            IEnumerable<ControlFactory.DevExpGridTextColumn> remainingList = list.Where(colName => !existingList.Contains(Convert.ToString(colName.Header)));
            // The loop skips null entries.
            foreach (ControlFactory.DevExpGridTextColumn cb in remainingList)
            {
                if (cb != null)
                {
                    // A column that is hidden in the grid starts as a hidden row, so the setting
                    // matches what the user currently sees.
                    bool IsDefaultHidden = false;
                    if (cb.Visible == false)
                        IsDefaultHidden = true;

                    // A new row takes the column's width and position, for example a visible
                    // 120-wide column at position 4 becomes a shown row of width 120 at position
                    // 4.
                    if (cb.Header != null)
                    {
                        oldList.Add(new TransactionConfigurationBodyData
                        {
                            ColumnName = cb.Header.ToString(),
                            Width = Convert.ToInt32(cb.Width),
                            RNoPosition = cb.RNoPosition,
                            IsHidden = IsDefaultHidden
                        });
                    }
                }
            }
            // Stable ordering keeps saved columns ahead of new ones that share a position. The
            // sorted collection then replaces the body grid's source.
            screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>(oldList.OrderBy(x => x.RNoPosition));
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }
    }
}
