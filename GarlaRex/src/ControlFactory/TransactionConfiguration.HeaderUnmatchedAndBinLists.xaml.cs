/*
 * Builds the header rows of the transaction-configuration grid from an XML configuration and a
 * list of CustomLabel entries, then binds them to dgHeaderConfig. The binding method reads each
 * child of every "Header" element and turns its DefaultValue into a CommonMst according to TypeId.
 * It then applies position and config-type overrides from the matching label, appends labels that
 * the XML lacks, and sorts everything by RNoPosition. Location, storage-bin, transit-bin and
 * to-side lookups use lists cached in fields. When such a list is still null, one of the
 * Get...List helpers fills it from the branch or location already chosen in
 * screenConfigHeaderDataSource, or, if that is empty, from the rows parsed so far, so on a first
 * bind a branch row must come before the location row that depends on it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using System.Windows;
using TalleTor.LandevelEnums;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for TransactionConfiguration.xaml
    /// </summary>
    public partial class TransactionConfiguration
    {
        #region Helper Methods

        #region Binding Methods

        /// <summary>
        /// This Method is used to Bind Header Configuration Based on Given XML
        /// </summary>
        /// <param name="xElement">XML CONFIG</param>
        private void BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNew(XElement xElement, List<CustomLabel> list)
        {
            // Rows are collected here and published to screenConfigHeaderDataSource only at the
            // end. While the loop runs, the helper methods therefore still see the previously
            // bound collection, or the partial list passed to them when that collection is empty.
            var localHeaderData = new ObservableCollection<TransactionConfigurationBodyData>();
            // Holds the column names taken from the XML; after the loop it is used to find labels
            // that have no XML row.
            List<string> existingList = new List<string>();

            // Only children named exactly "Header" are read (the name comparison is case-sensitive
            // and includes any namespace); every other element is ignored.
            foreach (var rootXele in xElement.Elements())
            {
                if (rootXele.Name.ToString() == "Header")
                {
                    foreach (var dxee in rootXele.Elements())
                    {
                        // headerData is a field, not a local, so after the method finishes it
                        // still refers to the last XML row built.
                        headerData = new TransactionConfigurationBodyData();
                        // ColumnName, TypeId, Caption, DefaultValue, IsHidden, IsReadOnly,
                        // IsRequired and RNoPosition are read with Attribute(...).Value and no
                        // null check, so every row must carry them. A missing one throws
                        // NullReferenceException, and a non-numeric TypeId throws FormatException.
                        headerData.ColumnName = dxee.Attribute("ColumnName").Value;
                        headerData.TypeId = Convert.ToInt32(dxee.Attribute("TypeId").Value);
                        headerData.Caption = dxee.Attribute("Caption").Value;

                        // DesignHeight and Height are optional and fall back to
                        // LandevelConstants.NUM25 independently, so a row with only Height="40"
                        // gets Height 40 and DesignHeight NUM25.
                        if (dxee.Attribute("DesignHeight") != null)
                        {
                            headerData.DesignHeight = Convert.ToInt32(dxee.Attribute("DesignHeight").Value);
                        }
                        else
                        {
                            headerData.DesignHeight = LandevelConstants.NUM25;
                        }

                        if (dxee.Attribute("Height") != null)
                        {
                            headerData.Height = Convert.ToInt32(dxee.Attribute("Height").Value);
                        }
                        else
                        {
                            headerData.Height = LandevelConstants.NUM25;
                        }
                        // An empty DefaultValue skips resolution and leaves CommonMst as the new
                        // object holds it. The else-if chain stops at its first match, so a TypeId
                        // that passes the first test is always looked up by master id, even if a
                        // later branch also tests for that value.
                        if (!string.IsNullOrEmpty(dxee.Attribute("DefaultValue").Value))
                        {
                            if (new TalleTor.MstTypeGroup().AccountsGroup.Contains(headerData.TypeId) ||
                            headerData.TypeId == Convert.ToInt32(MstTypeId.AccountsMaster) ||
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
                            headerData.TypeId == 41 ||
                            headerData.TypeId == 60)
                            {
                                // The DefaultValue string is passed to lh as a master id, and the
                                // returned master becomes the row's CommonMst.
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == Convert.ToInt32(MstTypeId.EmployeeMaster))
                            {
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == LandevelConstants.ZERO)
                            {
                                // For TypeId ZERO the default is kept as plain text. It is written
                                // into the Name of the CommonMst instance already on headerData
                                // rather than looked up, so that instance has to exist.
                                headerData.CommonMst.Name = dxee.Attribute("DefaultValue").Value;
                            }
                            else if (headerData.TypeId == LandevelConstants.SEVEN)
                            {
                                // Branch defaults are matched only against the list
                                // GetTop50MastersFromDataBase returns for MasterType.Branch. Once
                                // that list has entries, DefaultValue must parse as Int64 or
                                // Convert.ToInt64 throws FormatException.
                                var branchMst = lh.GetTop50MastersFromDataBase(MstTypeId.AccountsMaster,
                                                                                    MasterType.Branch);
                                if (branchMst != null && branchMst.Count > LandevelConstants.ZERO)
                                {
                                    var result = branchMst
                                                    .Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue")
                                                                                                .Value))).ToList();
                                    // If no entry's Id matches, CommonMst is left unchanged; if
                                    // several entries share the Id, the first one is used.
                                    if (result != null && result.Count > LandevelConstants.ZERO)
                                    {
                                        headerData.CommonMst = result[LandevelConstants.ZERO];
                                    }
                                }
                            }
                            else if (headerData.TypeId == LandevelConstants.EIGHT)
                            {
                                // locationsList is cached across rows and fetched only while it is
                                // null, using the branch row (TypeId SEVEN) that
                                // GetLocationsListForTheSelectedBranch finds. If no branch with a
                                // positive Id is found, the list stays null and the lookup below
                                // receives null.
                                if (this.locationsList != null)
                                    headerData.CommonMst = lh
                                                        .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue")
                                                        .Value, this.locationsList);
                                else
                                {
                                    // localHeaderData holds only the rows parsed before this one,
                                    // so on a first bind the branch row must appear earlier in the
                                    // XML for its value to be used.
                                    GetLocationsListForTheSelectedBranch(localHeaderData.ToList());
                                    headerData.CommonMst = lh
                                                        .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue")
                                                        .Value, this.locationsList);
                                }
                            }
                            else if (headerData.TypeId == LandevelConstants.NINE)
                            {
                                // Same caching pattern as for locations: storage bins come from
                                // the location row (TypeId EIGHT) through
                                // GetStorageBinsListForTheSelectedLocation.
                                if (storageBinsList != null)
                                    headerData.CommonMst = lh
                                                        .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue")
                                                        .Value, this.storageBinsList);
                                else
                                {
                                    // The location row is looked up in localHeaderData, so on a
                                    // first bind it must precede this storage-bin row in the XML.
                                    GetStorageBinsListForTheSelectedLocation(localHeaderData.ToList());
                                    headerData.CommonMst = lh
                                                        .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue")
                                                        .Value, this.storageBinsList);
                                }
                            }
                            else if (headerData.TypeId == LandevelConstants.TEN)
                            {
                                // The fixed lists (round-off types here, then service types, fuel
                                // status, order types and production transaction types) come from
                                // a fresh call on every matching row. GetCommonMstDataByGivenList
                                // then matches DefaultValue against that list.
                                headerData.CommonMst = lh
                                                    .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                                        new VoucherHelper().GetRoundoffTypeListByReturnasCommonMstData());
                            }
                            else if (headerData.TypeId == LandevelConstants.TWELVE)
                            {
                                headerData.CommonMst = lh
                                                    .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                                        lh.GetServiceTypeData());
                            }
                            else if (headerData.TypeId == LandevelConstants.THIRTEEN)
                            {
                                headerData.CommonMst = lh
                                                    .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                                        lh.GetFuelStatusData());
                            }
                            else if (headerData.TypeId == LandevelConstants.FOURTEEN)
                            {
                                headerData.CommonMst = lh
                                                    .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                                            lh.GetOrderTypeData());
                            }
                            else if (headerData.TypeId == LandevelConstants.FIFTEEN)
                            {
                                headerData.CommonMst = lh
                                                    .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                                        lh.GetProductionTransTypeData());
                            }
                            else if (headerData.TypeId == LandevelConstants.SIXTEEN)
                            {
                                // Transit bins also depend on the location row (TypeId EIGHT).
                                // GetTransitBinsListForTheSelectedLocation fills transitBinsList,
                                // which stays null if no location with a positive Id is available.
                                if (this.transitBinsList != null)
                                    headerData.CommonMst = lh
                                                        .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue")
                                                        .Value, this.transitBinsList);
                                else
                                {
                                    GetTransitBinsListForTheSelectedLocation(localHeaderData.ToList());
                                    headerData.CommonMst = lh
                                                        .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue")
                                                        .Value, this.transitBinsList);
                                }
                            }
                            else if (headerData.TypeId == LandevelConstants.SEVENTEEN)
                            {
                                // TypeId SEVENTEEN picks from the employee group list, and
                                // EIGHTEEN below picks from the accounts group list, both through
                                // GetGroupListForConfiguration.
                                headerData.CommonMst = lh
                                                    .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                                        lh.GetGroupListForConfiguration(MstTypeId.EmployeeGroup));
                            }
                            else if (headerData.TypeId == LandevelConstants.EIGHTEEN)
                            {
                                headerData.CommonMst = lh
                                                    .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue").Value,
                                                        lh.GetGroupListForConfiguration(MstTypeId.AccountsGroup));
                            }
                            else if (headerData.TypeId == LandevelConstants.NINETEEN)
                            {
                                // Works the same as the branch case but against
                                // MasterType.ToBranch masters: no match leaves CommonMst
                                // unchanged, and the first match wins.
                                var toBranchMst = lh.GetTop50MastersFromDataBase(MstTypeId.AccountsMaster,
                                                                                    MasterType.ToBranch);
                                if (toBranchMst != null && toBranchMst.Count > LandevelConstants.ZERO)
                                {
                                    var result = toBranchMst
                                                    .Where(x => x.Id.Equals(Convert.ToInt64(dxee.Attribute("DefaultValue")
                                                                                                .Value))).ToList();
                                    if (result != null && result.Count > LandevelConstants.ZERO)
                                    {
                                        headerData.CommonMst = result[LandevelConstants.ZERO];
                                    }
                                }
                            }
                            else if (headerData.TypeId == LandevelConstants.TWENTY)
                            {
                                // To-side chain: to-locations come from the to-branch row (TypeId
                                // NINETEEN), and to-storage-bins below come from the to-location
                                // row (TypeId TWENTY). On a first bind those rows must be parsed
                                // first.
                                if (this.toLocationsList != null)
                                    headerData.CommonMst = lh
                                                        .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue")
                                                        .Value, this.toLocationsList);
                                else
                                {
                                    GetLocationsListForTheSelectedToBranch(localHeaderData.ToList());
                                    headerData.CommonMst = lh
                                                        .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue")
                                                        .Value, this.toLocationsList);
                                }
                            }
                            else if (headerData.TypeId == LandevelConstants.TWENTYONE)
                            {
                                if (this.toStorageBinsList != null)
                                    headerData.CommonMst = lh
                                                        .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue")
                                                        .Value, this.toStorageBinsList);
                                else
                                {
                                    GetStorageBinsListForTheSelectedToLocation(localHeaderData.ToList());
                                    headerData.CommonMst = lh
                                                        .GetCommonMstDataByGivenList(dxee.Attribute("DefaultValue")
                                                        .Value, this.toStorageBinsList);
                                }
                            }
                            else
                            {
                                // Any other TypeId is matched against the session's
                                // _LoginMstDataList by Id, and if nothing matches, CommonMst is
                                // left as it was. Convert.ToInt64 runs for each element, so a
                                // non-numeric DefaultValue throws once the list has entries.
                                var masterMstTypeResult = TalleTor.Constants.LoginUserSession.
                                                            _LoginMstDataList
                                                            .Where(x => x.Id
                                                                .Equals(Convert.ToInt64(dxee.Attribute("DefaultValue").Value)))
                                                            .ToList();
                                if (masterMstTypeResult != null && masterMstTypeResult.Count > LandevelConstants.ZERO)
                                {
                                    headerData.CommonMst = masterMstTypeResult[LandevelConstants.ZERO];
                                }
                            }
                        }

                        // Flags are stored as integers: the value goes through Convert.ToInt32 and
                        // then Convert.ToBoolean. So "0" is false, any other integer such as "2"
                        // is true, and the text "true" or "false" throws FormatException.
                        headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                        // CheckWithDB and IsLable are optional; when absent they keep whatever a
                        // new TransactionConfigurationBodyData holds.
                        if (dxee.Attribute("CheckWithDB") != null)
                            headerData.CheckWithDB = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("CheckWithDB").Value));
                        headerData.RNoPosition = Convert.ToInt32(dxee.Attribute("RNoPosition").Value);

                        if (dxee.Attribute("IsLable") != null)
                            headerData.IsLable = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsLable").Value));

                        // Labels override the XML. The first label whose Text equals ColumnName
                        // (case-sensitive) supplies the values, and later labels with the same
                        // Text are ignored.
                        List<CustomLabel> customLabel = list.Where(x => x.Text.Equals(headerData.ColumnName)).ToList();
                        if (customLabel != null && customLabel.Count > LandevelConstants.ZERO)
                        {
                            // The comparison only guards the assignment; the effect is that
                            // RNoPosition always equals the label's value whenever a label
                            // matches.
                            if (headerData.RNoPosition != customLabel[LandevelConstants.ZERO].RNoPosition) //If RNO Position is changed
                                headerData.RNoPosition = customLabel[LandevelConstants.ZERO].RNoPosition;

                            // ConfigTypeId is taken from the label only when the XML row has its
                            // own ConfigTypeId attribute. For example, XML ConfigTypeId="2" with a
                            // label ConfigTypeId of 5 gives 5, while a row without the attribute
                            // keeps the object default even if the label supplies one.
                            if (dxee.Attribute("ConfigTypeId") != null)
                            {
                                headerData.ConfigTypeId = Convert.ToInt32(dxee.Attribute("ConfigTypeId").Value);
                                int ctId = customLabel[LandevelConstants.ZERO].ConfigTypeId;
                                if (ctId != headerData.ConfigTypeId)
                                {
                                    headerData.ConfigTypeId = ctId;
                                }
                            }
                        }

                        // XML rows are kept whether or not any label matches them, so a column
                        // with no label still appears at its XML position.
                        localHeaderData.Add(headerData);
                        existingList.Add(headerData.ColumnName);
                    }
                }
            }
            // Labels with no XML row become new rows. existingList is not updated in this loop, so
            // two labels with the same unmatched Text both become rows.
            var newColumns = list.Where(colName => !existingList.Contains(colName.Text));
            foreach (var btn in newColumns)
            {
                // Labels with ConfigTypeId SIX or SEVEN are added hidden; other new rows take
                // IsHidden from the object default. New rows carry no Caption or DefaultValue and
                // use the label's Height for both Height and DesignHeight.
                if (btn.ConfigTypeId == LandevelConstants.SIX || btn.ConfigTypeId == LandevelConstants.SEVEN) //In Calculation And In Amount
                {
                    localHeaderData.Add(new TransactionConfigurationBodyData
                    {
                        ConfigTypeId = btn.ConfigTypeId,
                        ColumnName = btn.Text,
                        RNoPosition = btn.RNoPosition,
                        TypeId = btn.TypeId,
                        IsHidden = true,
                        Height = Convert.ToInt32(btn.Height),
                        DesignHeight = Convert.ToInt32(btn.Height)
                    });
                }
                else
                {
                    localHeaderData.Add(new TransactionConfigurationBodyData
                    {
                        ColumnName = btn.Text,
                        TypeId = btn.TypeId,
                        ConfigTypeId = btn.ConfigTypeId,
                        RNoPosition = btn.RNoPosition,
                        Height = Convert.ToInt32(btn.Height),
                        DesignHeight = Convert.ToInt32(btn.Height)
                    });
                }
            }
            // OrderBy is stable, so rows sharing an RNoPosition keep their insertion order: XML
            // rows first, then new label rows. For example, XML rows A at 2 and B at 1 plus a new
            // label C at 1 end up as B, C, A. Replacing the collection here also changes what the
            // Get...List helpers see on the next bind.
            screenConfigHeaderDataSource = new ObservableCollection<TransactionConfigurationBodyData>(localHeaderData.OrderBy(x => x.RNoPosition));
            // The grid is pointed at the new collection; the previous collection instance is not
            // modified.
            this.dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }
        #endregion


        #region GetStorageBins/Locations/TransitBinsList
        /// <summary>
        /// Finds the first row with TypeId EIGHT and, if its CommonMst has an Id above zero, loads
        /// the storage bins for that Id into storageBinsList. In every case where no qualifying row
        /// is found, the field keeps its previous value, which may be null.
        /// </summary>
        private void GetStorageBinsListForTheSelectedLocation(List<TransactionConfigurationBodyData> localDataSource)
        {
            // A non-empty bound collection takes priority over the caller's list, so on a rebind
            // the location already in the grid is used, not the one from the XML being parsed.
            // When the bound collection has rows but none with this TypeId, localDataSource is not
            // consulted.
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > LandevelConstants.ZERO)
            {
                var getStoreBins = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(LandevelConstants.EIGHT)).ToList();
                if (getStoreBins != null && getStoreBins.Count > LandevelConstants.ZERO)
                {
                    // The Id must be above zero; a row with no selection or with Id 0 triggers no
                    // lookup.
                    if (getStoreBins[LandevelConstants.ZERO].CommonMst != null && getStoreBins[LandevelConstants.ZERO].CommonMst.Id > LandevelConstants.ZERO)
                        storageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(getStoreBins[LandevelConstants.ZERO].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > LandevelConstants.ZERO)
            {
                var getStoreBins = localDataSource.Where(x => x.TypeId.Equals(LandevelConstants.EIGHT)).ToList();
                if (getStoreBins != null && getStoreBins.Count > LandevelConstants.ZERO)
                {
                    if (getStoreBins[LandevelConstants.ZERO].CommonMst != null && getStoreBins[LandevelConstants.ZERO].CommonMst.Id > LandevelConstants.ZERO)
                        storageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(getStoreBins[LandevelConstants.ZERO].CommonMst.Id);
                }
            }
        }

        /// <summary>
        /// Uses the same selection rule as GetStorageBinsListForTheSelectedLocation, but keyed on
        /// the TypeId TWENTY row and written to toStorageBinsList.
        /// </summary>
        private void GetStorageBinsListForTheSelectedToLocation(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > LandevelConstants.ZERO)
            {
                var getStoreBins = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(LandevelConstants.TWENTY)).ToList();
                if (getStoreBins != null && getStoreBins.Count > LandevelConstants.ZERO)
                {
                    if (getStoreBins[LandevelConstants.ZERO].CommonMst != null && getStoreBins[LandevelConstants.ZERO].CommonMst.Id > LandevelConstants.ZERO)
                        toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(getStoreBins[LandevelConstants.ZERO].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > LandevelConstants.ZERO)
            {
                var getStoreBins = localDataSource.Where(x => x.TypeId.Equals(LandevelConstants.TWENTY)).ToList();
                if (getStoreBins != null && getStoreBins.Count > LandevelConstants.ZERO)
                {
                    if (getStoreBins[LandevelConstants.ZERO].CommonMst != null && getStoreBins[LandevelConstants.ZERO].CommonMst.Id > LandevelConstants.ZERO)
                        toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(getStoreBins[LandevelConstants.ZERO].CommonMst.Id);
                }
            }
        }

        /// <summary>
        /// Reads the same TypeId EIGHT row as GetStorageBinsListForTheSelectedLocation but fills
        /// transitBinsList through ch.GetOnlyTransitBins.
        /// </summary>
        private void GetTransitBinsListForTheSelectedLocation(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > LandevelConstants.ZERO)
            {
                var getStoreBins = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(LandevelConstants.EIGHT)).ToList();
                if (getStoreBins != null && getStoreBins.Count > LandevelConstants.ZERO)
                {
                    if (getStoreBins[LandevelConstants.ZERO].CommonMst != null && getStoreBins[LandevelConstants.ZERO].CommonMst.Id > LandevelConstants.ZERO)
                        transitBinsList = ch.GetOnlyTransitBins(getStoreBins[LandevelConstants.ZERO].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > LandevelConstants.ZERO)
            {
                var getStoreBins = localDataSource.Where(x => x.TypeId.Equals(LandevelConstants.EIGHT)).ToList();
                if (getStoreBins != null && getStoreBins.Count > LandevelConstants.ZERO)
                {
                    if (getStoreBins[LandevelConstants.ZERO].CommonMst != null && getStoreBins[LandevelConstants.ZERO].CommonMst.Id > LandevelConstants.ZERO)
                        transitBinsList = ch.GetOnlyTransitBins(getStoreBins[LandevelConstants.ZERO].CommonMst.Id);
                }
            }
        }

        /// <summary>
        /// Keyed on the TypeId TWENTY row but writes transitBinsList, the same field
        /// GetTransitBinsListForTheSelectedLocation fills, so whichever of the two runs last
        /// decides its contents.
        /// </summary>
        private void GetTransitBinsListForTheSelectedToLocation(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > LandevelConstants.ZERO)
            {
                var getStoreBins = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(LandevelConstants.TWENTY)).ToList();
                if (getStoreBins != null && getStoreBins.Count > LandevelConstants.ZERO)
                {
                    if (getStoreBins[LandevelConstants.ZERO].CommonMst != null && getStoreBins[LandevelConstants.ZERO].CommonMst.Id > LandevelConstants.ZERO)
                        transitBinsList = ch.GetOnlyTransitBins(getStoreBins[LandevelConstants.ZERO].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > LandevelConstants.ZERO)
            {
                var getStoreBins = localDataSource.Where(x => x.TypeId.Equals(LandevelConstants.TWENTY)).ToList();
                if (getStoreBins != null && getStoreBins.Count > LandevelConstants.ZERO)
                {
                    if (getStoreBins[LandevelConstants.ZERO].CommonMst != null && getStoreBins[LandevelConstants.ZERO].CommonMst.Id > LandevelConstants.ZERO)
                        transitBinsList = ch.GetOnlyTransitBins(getStoreBins[LandevelConstants.ZERO].CommonMst.Id);
                }
            }
        }

        /// <summary>
        /// Takes the first TypeId SEVEN row, from screenConfigHeaderDataSource if it has rows and
        /// otherwise from localDataSource. It loads locationsList for that row's CommonMst Id when
        /// the Id is positive; otherwise locationsList keeps its previous value.
        /// </summary>
        private void GetLocationsListForTheSelectedBranch(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > LandevelConstants.ZERO)
            {
                var getBranch = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(LandevelConstants.SEVEN)).ToList();
                if (getBranch != null && getBranch.Count > LandevelConstants.ZERO)
                {
                    if (getBranch[LandevelConstants.ZERO].CommonMst != null && getBranch[LandevelConstants.ZERO].CommonMst.Id > LandevelConstants.ZERO)
                        locationsList = ch.GetLocationsListToARequiredBranch(getBranch[LandevelConstants.ZERO].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > LandevelConstants.ZERO)
            {
                List<TransactionConfigurationBodyData> getBranch = localDataSource.Where(x => x.TypeId.Equals(LandevelConstants.SEVEN)).ToList();
                if (getBranch != null && getBranch.Count > LandevelConstants.ZERO)
                {
                    if (getBranch[LandevelConstants.ZERO].CommonMst != null && getBranch[LandevelConstants.ZERO].CommonMst.Id > LandevelConstants.ZERO)
                        locationsList = ch.GetLocationsListToARequiredBranch(getBranch[LandevelConstants.ZERO].CommonMst.Id);
                }
            }
        }

        /// <summary>
        /// Uses the same rule as GetLocationsListForTheSelectedBranch, keyed on the TypeId NINETEEN
        /// row and writing toLocationsList.
        /// </summary>
        private void GetLocationsListForTheSelectedToBranch(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > LandevelConstants.ZERO)
            {
                var getBranch = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(LandevelConstants.NINETEEN)).ToList();
                if (getBranch != null && getBranch.Count > LandevelConstants.ZERO)
                {
                    if (getBranch[LandevelConstants.ZERO].CommonMst != null && getBranch[LandevelConstants.ZERO].CommonMst.Id > LandevelConstants.ZERO)
                        toLocationsList = ch.GetLocationsListToARequiredBranch(getBranch[LandevelConstants.ZERO].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > LandevelConstants.ZERO)
            {
                List<TransactionConfigurationBodyData> getBranch = localDataSource.Where(x => x.TypeId.Equals(LandevelConstants.NINETEEN)).ToList();
                if (getBranch != null && getBranch.Count > LandevelConstants.ZERO)
                {
                    if (getBranch[LandevelConstants.ZERO].CommonMst != null && getBranch[LandevelConstants.ZERO].CommonMst.Id > LandevelConstants.ZERO)
                        toLocationsList = ch.GetLocationsListToARequiredBranch(getBranch[LandevelConstants.ZERO].CommonMst.Id);
                }
            }
        }
        #endregion
        #endregion  // helper methods
    }
}
