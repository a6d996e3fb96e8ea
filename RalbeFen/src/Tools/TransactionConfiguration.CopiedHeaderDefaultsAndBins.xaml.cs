/*
 * Builds the header rows of the transaction configuration grid by merging the saved XML header
 * definition with the labels currently on screen. Each saved row's DefaultValue is resolved into a
 * CommonMst record through a lookup chosen by TypeId. Some lookups depend on an earlier choice
 * (branch → locations → storage or transit bins, and the same chain for the "to" side); the
 * Get...List helpers fill shared list fields for those. The helpers read the earlier choice from
 * screenConfigHeaderDataSource when it already holds rows, otherwise from the rows built so far in
 * the current pass. The merged rows, sorted by RNoPosition, replace screenConfigHeaderDataSource
 * and become the grid's ItemsSource.
 */
using DevExpress.Xpf.Core;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Interfaces;
using LandevelControlsLib.LandevelControls;
using FensaLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan;
using RalbeFen.Helpers;
using RalbeFen.ViewModel.Mst;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransactionConfiguration.xaml
    /// </summary>
    public partial class TransactionConfiguration : UserControl
    {
        /// <summary>
        /// Rows come from every child element of each "Header" element, in document order. Entries
        /// in list are cast to TextBlock for their text and to FrameworkElement for their height,
        /// so every entry must be both.
        /// </summary>
        private void BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNew(XElement xElement, List<CustomLabel> list)
        {
            // Rows built in this pass; also handed to the lookup helpers as the fallback source of
            // the parent branch or location.
            ObservableCollection<TransactionConfigurationBodyData> bodyDataList = new ObservableCollection<TransactionConfigurationBodyData>();
            // Column names that have a saved row, used after the loop to find on-screen labels
            // with no saved row.
            List<string> existingList = new List<string>();
            foreach (var h_XElem in xElement.Elements())
            {
                if (h_XElem.Name.ToString() == "Header")
                {
                    foreach (var dxee in h_XElem.Elements())
                    {
                        // headerData is a field, not a local, so after this method it still refers
                        // to the last row built.
                        headerData = new TransactionConfigurationBodyData();
                        // ColumnName, TypeId and Caption are required: XElement.Attribute returns
                        // null for a missing attribute, so .Value would throw, and a non-numeric
                        // TypeId makes Convert.ToInt32 throw a FormatException.
                        headerData.ColumnName = dxee.Attribute("ColumnName").Value;
                        headerData.TypeId = Convert.ToInt32(dxee.Attribute("TypeId").Value);
                        headerData.Caption = dxee.Attribute("Caption").Value;

                        // DesignHeight and Height are optional and fall back to 25 when the
                        // attribute is absent.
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
                        // DefaultValue must be present, but an empty value means no default, and
                        // CommonMst is left as the new row has it.
                        if (!string.IsNullOrEmpty(dxee.Attribute("DefaultValue").Value))
                        {
                            // Account-type masters, the branch master type, the listed PDCMst
                            // account types and type 60 all resolve the saved id with a direct
                            // database lookup.
                            if (new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId) || headerData.TypeId == Convert.ToInt32(MstTypeId.BranchMst) || headerData.TypeId == (int)PDCMst.TempAc || headerData.TypeId == (int)PDCMst.PDAc || headerData.TypeId == (int)PDCMst.PCAc || headerData.TypeId == (int)PDCMst.RDAc || headerData.TypeId == (int)PDCMst.RCAc || headerData.TypeId == (int)PDCMst.SaleAc || headerData.TypeId == (int)PDCMst.TSalesAc || headerData.TypeId == (int)PDCMst.TPurAc || headerData.TypeId == (int)PDCMst.TOrderAc || headerData.TypeId == (int)PDCMst.TRWOAc || headerData.TypeId == (int)PDCMst.TInvAc || headerData.TypeId == (int)PDCMst.TJobAc || headerData.TypeId == (int)PDCMst.TPRWOAc || headerData.TypeId == 60)
                            {
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == Convert.ToInt32(MstTypeId.ItemMst))
                            {
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == 0)
                            {
                                headerData.CommonMst.Name = dxee.Attribute("DefaultValue").Value;
                            }
                            else if (headerData.TypeId == 7)//BranchMaster
                            {
                                // The saved branch is matched only against the top 50 branches
                                // returned here. If it is not among them, CommonMst stays
                                // unresolved.
                                var branchList = lh.GetTop50MastersFromDataBase(MstTypeId.BranchMst, MasterType.BranchMaster);
                                if (branchList != null && branchList.Count > 0)
                                {
                                    // The saved value is parsed as a long inside the predicate, so
                                    // a non-numeric default throws here rather than being skipped.
                                    var branchMstData = branchList.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                    if (branchMstData != null && branchMstData.Count > 0)
                                    {
                                        headerData.CommonMst = branchMstData[0];
                                    }
                                }
                            }
                            else if (headerData.TypeId == 8)//LocationMaster
                            {
                                // locationsList is shared and cached: once loaded it is reused for
                                // every later location row without checking which branch it came
                                // from.
                                if (locationsList != null)
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, locationsList);
                                else
                                {
                                    // On a first load the branch must already be known, either
                                    // from the current grid data or from a branch row (TypeId 7)
                                    // that appears earlier in the XML. If neither exists,
                                    // locationsList stays null and the lookup is given null.
                                    GetLocationsListForTheSelectedBranch(bodyDataList.ToList());
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, locationsList);
                                }
                            }
                            else if (headerData.TypeId == 9)//StorageBins
                            {
                                // Storage bins depend on the location row (TypeId 8), so when the
                                // grid is empty that row must precede this one in the XML.
                                if (storageBinsList != null)
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, storageBinsList);
                                else
                                {
                                    GetStorageBinsListForTheSelectedLocation(bodyDataList.ToList());
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, storageBinsList);
                                }
                            }
                            else if (headerData.TypeId == 10)//RoundoffType
                            {
                                // Fixed lookup lists like this one are rebuilt for every row of
                                // their type rather than cached.
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, new TalleTor.Helpers.VoucherHelper().GetRoundoffTypeListByReturnasCommonMstData());
                            }
                            else if (headerData.TypeId == 12)//ServiceType
                            {
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, new AutoServiceHelper().GetServiceTypeData());
                            }
                            else if (headerData.TypeId == 13)//FuelStatus
                            {
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, new AutoServiceHelper().GetFuelStatusData());
                            }
                            else if (headerData.TypeId == 14)//Order Type
                            {
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, lh.GetOrderTypeData());
                            }
                            else if (headerData.TypeId == 15)//Prod.Trans.Type
                            {
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, lh.GetProductionTransTypeData());
                            }
                            else if (headerData.TypeId == 16)//TransitBin
                            {
                                // Transit bins are also keyed by the location row (TypeId 8), not
                                // by a separate transit location.
                                if (transitBinsList != null)
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, transitBinsList);
                                else
                                {
                                    GetTransitBinsListForTheSelectedLocation(bodyDataList.ToList());
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, transitBinsList);
                                }
                            }
                            else if (headerData.TypeId == 17)//grp add orws
                            {
                                // Types 17 and 18 resolve the saved id against the configuration
                                // group lists for account groups and item groups respectively.
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, lh.GetGroupListForConfiguration(MstTypeId.AccountsGroup));
                            }
                            else if (headerData.TypeId == 18)//item grp
                            {
                                headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, lh.GetGroupListForConfiguration(MstTypeId.ItemGroupMaster));
                            }
                            else if (headerData.TypeId == 19)//to branch
                            {
                                // Same matching as the branch case, but against the target-branch
                                // list that feeds the "to" location chain.
                                var branchList = lh.GetTop50MastersFromDataBase(MstTypeId.BranchMst, MasterType.TargetBranchMaster);
                                if (branchList != null && branchList.Count > 0)
                                {
                                    var branchMstData = branchList.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                    if (branchMstData != null && branchMstData.Count > 0)
                                    {
                                        headerData.CommonMst = branchMstData[0];
                                    }
                                }
                            }
                            else if (headerData.TypeId == 20)//to l0cn
                            {
                                // To-locations depend on the to-branch row (TypeId 19), which must
                                // come earlier in the XML on a first load into an empty grid.
                                if (toLocationsList != null)
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, toLocationsList);
                                else
                                {
                                    GetLocationsListForTheSelectedToBranch(bodyDataList.ToList());
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, toLocationsList);
                                }
                            }
                            else if (headerData.TypeId == 21)//to sb
                            {
                                // To-storage bins depend on the to-location row (TypeId 20).
                                if (toStorageBinsList != null)
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, toStorageBinsList);
                                else
                                {
                                    GetStorageBinsListForTheSelectedToLocation(bodyDataList.ToList());
                                    headerData.CommonMst = lh.GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value, toStorageBinsList);
                                }
                            }
                            else
                            {
                                // Any other TypeId is resolved against the logged-in session's
                                // master list by id. No match leaves CommonMst unchanged.
                                var loginMstData = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value))).ToList();
                                if (loginMstData != null && loginMstData.Count > 0)
                                {
                                    headerData.CommonMst = loginMstData[0];
                                }
                            }
                        }

                        // Flags are stored as integers and converted through Convert.ToBoolean, so
                        // "0" is false and any other number, e.g. "2", is true. These three
                        // attributes and RNoPosition are required.
                        headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                        // Optional flags keep the row's default value when the attribute is
                        // missing.
                        if (dxee.Attribute("CheckWithDB") != null)
                            headerData.CheckWithDB = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("CheckWithDB").Value));
                        headerData.RNoPosition = Convert.ToInt32(Convert.ToInt32(dxee.Attribute("RNoPosition").Value));
                        if (dxee.Attribute("IsLable") != null)
                            headerData.IsLable = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsLable").Value));
                        // The first on-screen label whose text equals the column name overrides
                        // the saved layout. For example, a saved RNoPosition of 5 with a label at
                        // 3 yields a row at 3.
                        var matchedLabels = list.Where(x => ((TextBlock)x).Text.Equals(headerData.ColumnName)).ToList();
                        if (matchedLabels != null && matchedLabels.Count > 0)
                        {
                            if (headerData.RNoPosition != matchedLabels[0].RNoPosition)
                                headerData.RNoPosition = matchedLabels[0].RNoPosition;
                            // The label's ConfigTypeId replaces the saved one only when the XML
                            // carries a ConfigTypeId attribute. Without it, the row keeps its
                            // default even if the label has a value.
                            if (dxee.Attribute("ConfigTypeId") != null)
                            {
                                headerData.ConfigTypeId = Convert.ToInt32(dxee.Attribute("ConfigTypeId").Value);
                                int cnf = matchedLabels[0].ConfigTypeId;
                                if (cnf != headerData.ConfigTypeId)
                                {
                                    headerData.ConfigTypeId = cnf;
                                }
                            }
                        }

                        bodyDataList.Add(headerData);
                        existingList.Add(headerData.ColumnName);
                    }
                }
            }
            // Labels on screen with no saved row get a fresh row so new controls appear in the
            // grid without editing the XML.
            var newControlOnScreen = list.Where(colName => !existingList.Contains(((TextBlock)colName).Text));
            foreach (var newBoundindData in newControlOnScreen)
            {
                // Labels with ConfigTypeId 6 or 7 start hidden; all others start visible. None of
                // these new rows gets a caption or default value.
                if (newBoundindData.ConfigTypeId == 6 || newBoundindData.ConfigTypeId == 7)
                {
                    bodyDataList.Add(new TransactionConfigurationBodyData()
                    {
                        ConfigTypeId = newBoundindData.ConfigTypeId,
                        ColumnName = ((TextBlock)newBoundindData).Text,
                        RNoPosition = newBoundindData.RNoPosition,
                        TypeId = newBoundindData.TypeId,
                        IsHidden = true,
                        Height = Convert.ToInt32(((FrameworkElement)newBoundindData).Height),
                        DesignHeight = Convert.ToInt32(((FrameworkElement)newBoundindData).Height)
                    });
                }
                else
                {
                    bodyDataList.Add(new TransactionConfigurationBodyData()
                    {
                        ColumnName = ((TextBlock)newBoundindData).Text,
                        TypeId = newBoundindData.TypeId,
                        ConfigTypeId = newBoundindData.ConfigTypeId,
                        RNoPosition = newBoundindData.RNoPosition,
                        Height = Convert.ToInt32(((FrameworkElement)newBoundindData).Height),
                        DesignHeight = Convert.ToInt32(((FrameworkElement)newBoundindData).Height)
                    });
                }
            }

            // OrderBy is stable, so rows with equal RNoPosition keep insertion order: saved rows
            // first, then new labels. Replacing this field also changes which source the lookup
            // helpers read on later calls.
            screenConfigHeaderDataSource = new ObservableCollection<TransactionConfigurationBodyData>(bodyDataList.OrderBy(x => x.RNoPosition));
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }
        /// <summary>
        /// Loads storageBinsList for the location chosen in the first row with TypeId 8. If there
        /// is no such row, no chosen location, or an Id of 0 or less, the field is left as it was,
        /// possibly null.
        /// </summary>
        private void GetStorageBinsListForTheSelectedLocation(List<TransactionConfigurationBodyData> localDataSource)
        {
            // When the grid already has rows, the local list is ignored even if it holds a
            // location and the grid does not.
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                var dg = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(8)).ToList();
                if (dg != null && dg.Count > 0)
                {
                    if (dg[0].CommonMst != null && dg[0].CommonMst.Id > 0)
                        storageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(dg[0].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                var dg = localDataSource.Where(x => x.TypeId.Equals(8)).ToList();
                if (dg != null && dg.Count > 0)
                {
                    if (dg[0].CommonMst != null && dg[0].CommonMst.Id > 0)
                        storageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(dg[0].CommonMst.Id);
                }
            }
        }
        /// <summary>
        /// Same pattern as the storage-bin loader, but reads the to-location row (TypeId 20) and
        /// fills toStorageBinsList.
        /// </summary>
        private void GetStorageBinsListForTheSelectedToLocation(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                var dg = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(20)).ToList();
                if (dg != null && dg.Count > 0)
                {
                    if (dg[0].CommonMst != null && dg[0].CommonMst.Id > 0)
                        toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(dg[0].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                var dg = localDataSource.Where(x => x.TypeId.Equals(20)).ToList();
                if (dg != null && dg.Count > 0)
                {
                    if (dg[0].CommonMst != null && dg[0].CommonMst.Id > 0)
                        toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(dg[0].CommonMst.Id);
                }
            }
        }
        /// <summary>
        /// Fills transitBinsList using only transit bins of the location in the first TypeId 8 row,
        /// with the same source preference and skip rules as the storage-bin loader.
        /// </summary>
        private void GetTransitBinsListForTheSelectedLocation(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                var dg = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(8)).ToList();
                if (dg != null && dg.Count > 0)
                {
                    if (dg[0].CommonMst != null && dg[0].CommonMst.Id > 0)
                        transitBinsList = ch.GetOnlyTransitBins(dg[0].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                var dg = localDataSource.Where(x => x.TypeId.Equals(8)).ToList();
                if (dg != null && dg.Count > 0)
                {
                    if (dg[0].CommonMst != null && dg[0].CommonMst.Id > 0)
                        transitBinsList = ch.GetOnlyTransitBins(dg[0].CommonMst.Id);
                }
            }
        }
        /// <summary>
        /// Reads the to-location row (TypeId 20) but writes the same transitBinsList field as the
        /// location-based loader, so whichever runs last decides its contents.
        /// </summary>
        private void GetTransitBinsListForTheSelectedToLocation(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                var dg = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(20)).ToList();
                if (dg != null && dg.Count > 0)
                {
                    if (dg[0].CommonMst != null && dg[0].CommonMst.Id > 0)
                        transitBinsList = ch.GetOnlyTransitBins(dg[0].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                var dg = localDataSource.Where(x => x.TypeId.Equals(20)).ToList();
                if (dg != null && dg.Count > 0)
                {
                    if (dg[0].CommonMst != null && dg[0].CommonMst.Id > 0)
                        transitBinsList = ch.GetOnlyTransitBins(dg[0].CommonMst.Id);
                }
            }
        }
        /// <summary>
        /// Fills locationsList for the branch chosen in the first TypeId 7 row, preferring the
        /// current grid data over the rows passed in.
        /// </summary>
        private void GetLocationsListForTheSelectedBranch(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                var dg = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(7)).ToList();
                if (dg != null && dg.Count > 0)
                {
                    if (dg[0].CommonMst != null && dg[0].CommonMst.Id > 0)
                        locationsList = ch.GetLocationsListToARequiredBranch(dg[0].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                var dg = localDataSource.Where(x => x.TypeId.Equals(7)).ToList();
                if (dg != null && dg.Count > 0)
                {
                    if (dg[0].CommonMst != null && dg[0].CommonMst.Id > 0)
                        locationsList = ch.GetLocationsListToARequiredBranch(dg[0].CommonMst.Id);
                }
            }
        }
        /// <summary>
        /// Fills toLocationsList for the branch chosen in the first to-branch row (TypeId 19). It
        /// leaves the field unchanged when no branch with a positive Id is found.
        /// </summary>
        private void GetLocationsListForTheSelectedToBranch(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                var dg = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(19)).ToList();
                if (dg != null && dg.Count > 0)
                {
                    if (dg[0].CommonMst != null && dg[0].CommonMst.Id > 0)
                        toLocationsList = ch.GetLocationsListToARequiredBranch(dg[0].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                var dg = localDataSource.Where(x => x.TypeId.Equals(19)).ToList();
                if (dg != null && dg.Count > 0)
                {
                    if (dg[0].CommonMst != null && dg[0].CommonMst.Id > 0)
                        toLocationsList = ch.GetLocationsListToARequiredBranch(dg[0].CommonMst.Id);
                }
            }
        }
    }
}
