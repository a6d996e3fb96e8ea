/*
 * Helper methods for the transaction designer screens. They look up column, header and body
 * settings by address in FTransFeaturesData, read and reset values held in FTransDynamicData rows,
 * and fill dependent combo boxes in a branch, location, storage bin chain. Several methods also
 * build SQL text and run it through GetDataBaseResultHelper to fetch voucher series, transaction
 * ids, barcodes and stock rows. The struct has no fields, so each call works only on its arguments
 * and the static LoginUserSession, and callers simply create it with new. Clearing follows a fixed
 * order: header columns and their linked columns go back to defaults before header functions
 * reload, and body grids are rebuilt with an optional default row that GetRowsCountOfBody leaves
 * out of its count.
 */
#region Default Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Windows.Documents;
using System.Data.SqlClient;
using Newtonsoft.Json;

#endregion

#region User Namespaces
using GarlaRex.Rules;
using GarlaRex.Helpers;
using TalleTor.Constants;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Tool;
using TalleTor.Helpers;
using System.IO;
#endregion

namespace TalleTor.LandevelDesigner
{
    public struct LandevelDesignerHelper
    {
        #region Getting Values By Using Generic Functions 

        /// <summary>
        /// GetMasterVoucherSeriesNo
        /// </summary>
        /// <param name="mstId"></param>
        /// <returns></returns>
        public string GetMasterVoucherSeriesNo(long mstId)
        {
            // Only the first row's series text is read; mstId is a long, so it is written into the
            // query as plain digits.
            string sqlQuery = "Select top(1) VoucherSeriesText " +
                                " from dbo." +
                                FTables.MstVoucherSeriesText.ToString() +
                                " Where MstId=" + mstId.ToString();
            string getResult = new GetDataBaseResultHelper().GetResultFromDB(sqlQuery);
            // A null or empty database result comes back as string.Empty, so callers never receive
            // null from this method.
            if (!string.IsNullOrEmpty(getResult))
            {
                return getResult;
            }
            else return string.Empty;
        }

        /// <summary>
        /// Get Header ColsList By ADDRESS
        /// </summary>
        /// <param name="address"></param>
        /// <param name="configData"></param>
        /// <returns></returns>
        public TransColumnPropertiesData[] GetHeaderColsList(string address, FTransFeaturesData configData)
        {
            // Addresses are matched with string.Equals, which is exact and case-sensitive.
            TransColumnPropertiesData[] cols = configData.HeaderColsList.Where(x => x.Address.Equals(address)).ToArray();
            if (cols != null && cols.Count() > 0)
            {
                return cols;
            }
            // Returns null rather than an empty array when no header column has this address, so
            // callers must check for null before they loop.
            return null;
        }

        /// <summary>
        /// Getting HFD Info By Using Address
        /// </summary>
        /// <param name="address"></param>
        /// <param name="configData"></param>
        /// <returns></returns>
        public HFD GetHFD(string address, FTransFeaturesData configData)
        {
            // When several entries share an address, the first in list order wins.
            HFD[] hfd = configData.HfdList.Where(x => x.address.Equals(address)).ToArray();
            if (hfd != null && hfd.Count() > 0)
            {
                return hfd[0];
            }
            // An unmatched address yields a new HFD(0) instead of null, so callers can read
            // members without a null check.
            return new HFD(0);
        }

        /// <summary>
        /// Getting BFD Info By Using Address
        /// </summary>
        /// <param name="address"></param>
        /// <param name="configData"></param>
        /// <returns></returns>
        public BFD GetBFD(string address, FTransFeaturesData configData)
        {
            // Same lookup rule as GetHFD: the first match wins, and BFD(0) is returned when
            // nothing matches.
            BFD[] bfd = configData.BfdList.Where(x => x.address.Equals(address)).ToArray();
            if (bfd != null && bfd.Count() > 0)
            {
                return bfd[0];
            }
            return new BFD(0);
        }

        /// <summary>
        /// Get Rows Count Of Body Data Grid
        /// </summary>
        /// <param name="bfd"></param>
        /// <returns></returns>
        public int GetRowsCountOfBody(BFD bfd)
        {
            // Handles two kinds of grid. A standard grid is counted from its _bodyDataSource, and
            // a DevExpress grid is counted by FIDevExpHelper.
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null)
                {
                    // With DontRequiredDefaultRow equal to 1, every item counts. Otherwise one is
                    // subtracted for the blank default row that BodyClearProcess adds when the
                    // flag is 0. For example, 4 entered rows plus the default row give a source
                    // count of 5 and a result of 4.
                    if (bfd.DontRequiredDefaultRow == 1)
                        return bfd.dgBody._bodyDataSource.Count();
                    return bfd.dgBody._bodyDataSource.Count() - 1;
                }
            }
            else
            {
                FIDevExpHelper f = new FIDevExpHelper();
                return f.GetDevExpGridRowsCount(bfd);
            }
            // A standard grid with no dgBody counts as 0 rows.
            return 0;
        }

        /// <summary>
        /// GetMstListByLoginMstType
        /// </summary>
        /// <param name="columnData"></param>
        /// <returns></returns>
        public List<CommonMstData> GetMstListByLoginMstType(TransColumnPropertiesData columnData)
        {
            List<CommonMstData> list = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(columnData.GroupValue))
            {
                // GroupValue holds comma-separated parent ids. For example, "12,15" keeps session
                // entries whose ParentId is 12 or 15.
                string[] gvarray = columnData.GroupValue.Split(',');
                if (gvarray != null && gvarray.Count() > 0)
                {
                    // Filtering happens only for a LoginMstGetting of "22", "33" or "55". Any
                    // other value, including empty, falls through to the empty list.
                    switch (LoginUserSession.LoginMstGetting)
                    {
                        case "22":
                        case "33":
                        case "55":
                            // ParentId is turned into a string and compared exactly with the split
                            // pieces, so a space after a comma stops that piece from matching.
                            return LoginUserSession.LoginSessionMstList.Where(x => gvarray.Contains(x.ParentId.ToString())).ToList();
                        default: break;
                    }
                }
            }
            else
            {
                switch (LoginUserSession.LoginMstGetting)
                {
                    case "22":
                    case "33":
                    case "55":
                        // The Employee type group is filtered straight on TypeId, without asking
                        // the database for type ids.
                        if (columnData.MstTypeGroup.Id.Equals(Convert.ToInt32(MstTypeId.Employee)))
                            return LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Employee))).ToList();
                        // For other groups the allowed type ids come back as a comma-separated
                        // string. For example, "3,7" keeps session entries with TypeId 3 or 7.
                        string mstIds = new LandevelTransHelper().GetMstTypeIds(Convert.ToInt32(columnData.MstTypeGroup.Id));
                        if (!string.IsNullOrEmpty(mstIds))
                        {
                            string[] array = mstIds.Split(',');
                            return LoginUserSession.LoginSessionMstList.Where(x => array.Contains(x.TypeId.ToString())).ToList();
                        }
                        // An empty id string breaks out, so the caller gets the empty list.
                        break;
                }
            }
            // The result is never null; an empty list means no match or no filtering.
            return list;
        }

        /// <summary>
        /// GetLocationsByBranch
        /// </summary>
        /// <param name="colName"></param>
        /// <param name="toColName"></param>
        /// <param name="headerData"></param>
        public void GetLocationsByBranch(string colName, string toColName, string storageBinName, FTransDynamicData headerData)
        {
            // The target field is found by toColName, and nothing changes unless it has a bound UI
            // element.
            FTransValuesData locData = headerData.GetValue(toColName);
            if (locData != null && locData.Element != null)
            {
                CommonMstData branch = headerData.GetCMDTValue(colName);
                if (branch != null && branch.Id > 0)
                {
                    List<CommonMstData> locList = new GetMstListHelper().GetLocationsListToARequiredBranch(branch.Id);
                    if (locList.Count() > 0)
                    {
                        // A null current value is replaced by an empty CommonMstData so that its
                        // Id can still be compared against the new list.
                        CommonMstData loc = locData.TValue as CommonMstData;
                        if (loc == null) loc = new CommonMstData();
                        List<CommonMstData> selectedLocList = locList.Where(x => x.Id.Equals(loc.Id)).ToList();
                        // Items are replaced only when the current selection is not in the
                        // branch's list. If it is, the existing items stay, so the user's
                        // selection survives.
                        if (selectedLocList != null && selectedLocList.Count == 0)
                            new FIDevExpHelper().AssignItemssourceToComboBox(locData.Element, locList);
                    }
                    else
                    {
                        // A branch that has no locations leaves the location control with an empty
                        // item list.
                        new FIDevExpHelper().AssignItemssourceToComboBox(locData.Element, new List<CommonMstData>());
                    }
                    // Bins are refreshed from the location column (toColName) into storageBinName
                    // after the locations change, so they match whatever location is still
                    // selected.
                    GetBinsByLocation(toColName, storageBinName, headerData);
                }
                else
                {
                    // With no branch chosen, only a ComboBox is emptied here and other element
                    // types keep their items. Bins are still refreshed afterwards.
                    if (locData.Element is ComboBox)
                        ((ComboBox)locData.Element).ItemsSource = new List<CommonMstData>();
                    GetBinsByLocation(toColName, storageBinName, headerData);
                }
            }
        }

        /// <summary>
        /// GetLocationsByBranch
        /// </summary>
        /// <param name="colName"></param>
        /// <param name="toColName"></param>
        /// <param name="headerData"></param>
        public void GetLocationsByBranch(string colName, string toColName, FTransDynamicData headerData)
        {
            FTransValuesData locData = headerData.GetValue(toColName);
            if (locData != null && locData.Element != null)
            {
                CommonMstData branch = headerData.GetCMDTValue(colName);
                if(branch != null && branch.Id > 0)
                {
                    List<CommonMstData> locList = new GetMstListHelper().GetLocationsListToARequiredBranch(branch.Id);
                    if (locList.Count() > 0)
                    {
                        CommonMstData loc = locData.TValue as CommonMstData;
                        if (loc == null) loc = new CommonMstData();
                        List<CommonMstData> selectedLocList = locList.Where(x => x.Id.Equals(loc.Id)).ToList();
                        if (selectedLocList != null && selectedLocList.Count == 0)
                            new FIDevExpHelper().AssignItemssourceToComboBox(locData.Element, locList);
                    }
                    else
                    {
                        new FIDevExpHelper().AssignItemssourceToComboBox(locData.Element, new List<CommonMstData>());
                    }
                    // This overload always cascades into the fixed Location and StorageBin
                    // columns, whatever toColName was passed.
                    GetBinsByLocation(FColumnNames.Location.ToString(), FColumnNames.StorageBin.ToString(), headerData);
                }
                else
                {
                    // With no branch chosen, this overload empties the location list through
                    // FIDevExpHelper and, unlike the four-argument overload, does not refresh
                    // bins.
                    new FIDevExpHelper().AssignItemssourceToComboBox(locData.Element, new List<CommonMstData>());
                }
            }
        }

        /// <summary>
        /// Works like GetLocationsByBranch one level down: the location in colName decides the
        /// storage bins offered in toColName.
        /// </summary>
        public void GetBinsByLocation(string colName, string toColName, FTransDynamicData headerData)
        {
            FTransValuesData binData = headerData.GetValue(toColName);
            if (binData != null && binData.Element != null)
            {
                CommonMstData loc = headerData.GetCMDTValue(colName);
                if (loc != null && loc.Id > 0)
                {
                    List<CommonMstData> binList = new GetMstListHelper().GetStorageBinsListToARequiredLocation(loc.Id);
                    // A location with no bins leaves the bin control's current items untouched.
                    // Only a missing location (next branch) empties the list.
                    if (binList.Count() > 0)
                    {
                        CommonMstData bin = binData.TValue as CommonMstData;
                        if (bin == null) bin = new CommonMstData();
                        List<CommonMstData> selectedBin = binList.Where(x => x.Id.Equals(bin.Id)).ToList();
                        if (selectedBin != null && selectedBin.Count == 0)
                            new FIDevExpHelper().AssignItemssourceToComboBox(binData.Element, binList);
                    }
                }
                else
                {
                    // No location selected, or an Id of 0, empties the bin list.
                    new FIDevExpHelper().AssignItemssourceToComboBox(binData.Element, new List<CommonMstData>());
                }
            }
        }

        /// <summary>
        /// GetTransitBinsByLocation
        /// </summary>
        /// <param name="colName"></param>
        /// <param name="toColName"></param>
        /// <param name="headerData"></param>
        public void GetTransitBinsByLocation(string colName, string toColName, FTransDynamicData headerData)
        {
            FTransValuesData binData = headerData.GetValue(toColName);
            if (binData != null && binData.Element != null)
            {
                // Transit bins are set only on a ComboBox, by assigning ItemsSource directly
                // rather than going through FIDevExpHelper. Other element types are ignored.
                if (binData.Element is ComboBox)
                {
                    CommonMstData loc = headerData.GetCMDTValue(colName);
                    if (loc != null && loc.Id > 0)
                    {
                        List<CommonMstData> binList = new GetMstListHelper().GetTransitBinsListToARequiredLocation(loc.Id);
                        if (binList.Count() > 0)
                        {
                            CommonMstData bin = binData.TValue as CommonMstData;
                            if (bin == null) bin = new CommonMstData();
                            List<CommonMstData> selectedBin = binList.Where(x => x.Id.Equals(bin.Id)).ToList();
                            if (selectedBin != null && selectedBin.Count == 0)
                                ((ComboBox)binData.Element).ItemsSource = binList;
                        }
                    }
                    else
                    {
                        ((ComboBox)binData.Element).ItemsSource = new List<CommonMstData>();
                    }
                }
            }
        }

        #endregion

        #region Generic Functions

        /// <summary>
        /// The row a header or grid control is bound to, or null when its data context is not a
        /// row.
        /// </summary>
        public FTransDynamicData GetRowDataByControls(object sender)
        {
            FrameworkElement element = sender as FrameworkElement;
            return element != null ? element.DataContext as FTransDynamicData : null;
        }

        /// <summary>
        /// AddMemberToDict
        /// </summary>
        /// <param name="key"></param>
        /// <param name="dataType"></param>
        /// <param name="value"></param>
        /// <param name="dict"></param>
        public void AddMemberToDict(string key, string dataType, object value, Dictionary<string, FTransValuesData> dict)
        {
            // The first value stored for a key wins; a later call with the same key is ignored and
            // never overwrites it.
            if (!dict.ContainsKey(key))
            {
                dict.Add(key, new FTransValuesData() { TValue = value, DataType = dataType });
            }
        }

        /// <summary>
        /// ManualVoucherProcess
        /// </summary>
        /// <param name="baseTrans"></param>
        /// <param name="fmData"></param>
        /// <param name="manualVS"></param>
        /// <param name="manualVNo"></param>
        /// <param name="manualVoucher"></param>
        public void ManualVoucherProcess(LandevelBaseTrans baseTrans, LandevelMenuItemData fmData, out string manualVS, out int manualVNo, out bool manualVoucher)
        {
            // All outputs are set first so that every return path assigns them, as out parameters
            // require. A cancelled dialog gives an empty string, 0 and false.
            manualVS = String.Empty;
            manualVNo = 0;
            manualVoucher = false;

            ManualVoucherJSON mani = new ManualVoucherJSON("Manual Voucher", fmData);
            // ShowDialog blocks until the window closes, so the save and print flags are read only
            // after the user is done.
            mani.cwin.ShowDialog();
            if (mani._data.saveClicked || mani._data.printClicked)
            {
                manualVS = mani._data.VoucherSeries;
                manualVNo = mani._data.VoucherNo;
                manualVoucher = true;
                // Save or print runs only when the voucher number is positive. If both flags are
                // set, save takes precedence.
                if (manualVNo > 0)
                {
                    if (mani._data.saveClicked)
                    {
                        baseTrans.SaveTransaction();
                    }
                    else if (mani._data.printClicked)
                    {
                        baseTrans.PrintTransaction();
                    }
                }
                // The number and flag are cleared after the save or print call, so on return only
                // manualVS keeps the dialog's value.
                manualVNo = 0;
                manualVoucher = false;
            }
        }

        /// <summary>
        /// SetLinkedColumnsVisibility
        /// </summary>
        /// <param name="headerData"></param>
        /// <param name="columnData"></param>
        public void SetLinkedColumnsVisibility(FTransDynamicData headerData, TransColumnPropertiesData columnData)
        {
            // The boolean value of the controlling column decides whether its linked columns are
            // shown or hidden.
            if (headerData.GetBooleanTValue(columnData.ColumnName))
            {
                if (columnData.LinkedColumnsList != null && columnData.LinkedColumnsList.Count() > 0)
                {
                    for (int a = 0; a < columnData.LinkedColumnsList.Count(); a++)
                    {
                        if (columnData.LinkedColumnsList[a].ParentElement != null)
                        {
                            // Only linked columns whose parent is a StackPanel are affected. Any
                            // other parent type is neither shown nor hidden.
                            if (columnData.LinkedColumnsList[a].ParentElement is StackPanel)
                            {
                                ((StackPanel)columnData.LinkedColumnsList[a].ParentElement).Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }
            else
            {
                if (columnData.LinkedColumnsList != null && columnData.LinkedColumnsList.Count() > 0)
                {
                    for (int a = 0; a < columnData.LinkedColumnsList.Count(); a++)
                    {
                        if (columnData.LinkedColumnsList[a].ParentElement != null)
                        {
                            if (columnData.LinkedColumnsList[a].ParentElement is StackPanel)
                            {
                                ((StackPanel)columnData.LinkedColumnsList[a].ParentElement).Visibility = Visibility.Collapsed;
                                // Hiding a linked column also sets its value to null, so a
                                // collapsed field keeps no old value. Showing it again does not
                                // bring the old value back.
                                headerData.AssignKeyValue(columnData.LinkedColumnsList[a].ColumnName, null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Header Clear Process
        /// </summary>
        /// <returns></returns>
        public void HeaderClearProcess(FTransFeaturesData configData)
        {
            // Columns are cleared in descending NonPostingColumn order. OrderByDescending is
            // stable, so ties keep their configured order, and each column's linked columns are
            // cleared straight after it.
            List<TransColumnPropertiesData> cols = configData.HeaderColsList.OrderByDescending(x => x.NonPostingColumn).ToList();
            for (int a = 0; a < cols.Count(); a++)
            {
                ClearProcess(cols[a], configData._headerData);
                if (cols[a].LinkedColumnsList != null && cols[a].LinkedColumnsList.Count() > 0)
                {
                    for (int b = 0; b < cols[a].LinkedColumnsList.Count; b++)
                    {
                        ClearProcess(cols[a].LinkedColumnsList[b], configData._headerData);
                    }
                }
            }
            // Header functions reload once, after every column has its default, so they compute
            // from the cleared values.
            LandevelFormulaAndFunctionProcess fff = new LandevelFormulaAndFunctionProcess();
            fff.TransHeaderFunctionsLoadingProcess(configData);
        }

        /// <summary>
        /// ClearProcess
        /// </summary>
        /// <param name="colData"></param>
        private void ClearProcess(TransColumnPropertiesData colData, FTransDynamicData headerData)
        {
            FTransValuesData tData = headerData.GetValue(colData.ColumnName);
            object defaultValue = new FV2DesignerHelper().GetDefaultValue(colData.CommonMst, colData.DataType);
            // A column missing from headerData, or one with no default value, is left as it is.
            if (tData != null && defaultValue != null)
            {
                // The four combo-like types resolve their default through GetComboBoxValue instead
                // of storing the raw default.
                if (colData.DataType.Equals(FDataTypes.ComboBox.ToString()) || colData.DataType.Equals(FDataTypes.LandevelLookUpEdit.ToString()) || colData.DataType.Equals(FDataTypes.LandevelLookupEdit.ToString()) || colData.DataType.Equals("ImportCombo"))
                {
                    tData.TValue = new GetValuesOfDict().GetComboBoxValue(tData, defaultValue);
                    if (tData.TValue is CommonMstData)
                    {
                        // A resolved entry with Id 0 becomes null, so the combo shows no selection
                        // rather than an empty item.
                        if (((CommonMstData)tData.TValue).Id == 0) tData.TValue = null;
                    }
                }
                else
                    tData.TValue = defaultValue;

                // The value is written back through AssignKeyValue, not only changed on tData.
                headerData.AssignKeyValue(colData.ColumnName, tData);
            }
        }

        /// <summary>
        /// HeaderClearProcessByAddress
        /// </summary>
        /// <param name="configData"></param>
        /// <param name="address"></param>
        public void HeaderClearProcessByAddress(FTransFeaturesData configData, string address)
        {
            // Unlike ClearProcess, the default comes from tData's own CommonMst and DataType, and
            // it is assigned even when it is null.
            TransColumnPropertiesData[] cols = configData.HeaderColsList.Where(x => x.Address.Equals(address)).ToArray();
            if (cols != null && cols.Count() > 0)
            {
                for (int a = 0; a < cols.Count(); a++)
                {
                    FTransValuesData tData = configData._headerData.GetValue(cols[a].ColumnName);
                    if (tData != null)
                    {
                        tData.TValue = new FV2DesignerHelper().GetDefaultValue(tData.CommonMst, tData.DataType);
                        // Only the ComboBox and LandevelLookUpEdit types are checked here, and any
                        // CommonMstData is nulled whatever its Id, so those combos always end up
                        // empty.
                        if (tData.DataType.Equals(FDataTypes.ComboBox.ToString()) || tData.DataType.Equals(FDataTypes.LandevelLookUpEdit.ToString()))
                        {
                            if (tData.TValue is CommonMstData)
                            {
                                tData.TValue = null;
                            }
                        }
                        configData._headerData.AssignKeyValue(cols[a].ColumnName, tData);
                    }
                }
            }
        }

        /// <summary>
        /// BodyClearProcess
        /// </summary>
        /// <param name="configData"></param>
        public void BodyClearProcess(FTransFeaturesData configData)
        {
            for (int a = 0; a < configData.BfdList.Count(); a++)
            {
                if (!configData.BfdList[a].DevExpGrid && configData.BfdList[a].dgBody != null)
                {
                    // A new collection is assigned rather than the old one cleared, so code
                    // holding the previous collection still sees the old rows.
                    configData.BfdList[a].dgBody._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<FTransDynamicData>();
                    // The blank default row is added only when DontRequiredDefaultRow is exactly
                    // 0. This is the row GetRowsCountOfBody subtracts.
                    if (configData.BfdList[a].DontRequiredDefaultRow == 0)
                        configData.BfdList[a].dgBody._bodyDataSource.Add(new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(configData.BfdList[a].dgBody._bodyDict)));
                    configData.BfdList[a].dgBody.ItemsSource = configData.BfdList[a].dgBody._bodyDataSource;
                    // The footer summary is recalculated only when RequiredFooter is 1, so its
                    // totals reflect the emptied grid.
                    if (configData.BfdList[a].RequiredFooter == 1)
                        configData.BfdList[a].dgBody.UpdateSummaryData(configData.BfdList[a]);
                    // Focus moves only to the first body grid (index 0), and only when it is a
                    // standard grid.
                    if (a == 0)
                    {
                        FControlsFocusHelper cff = new FControlsFocusHelper();
                        cff.GotFocusToBodyDataGrid(configData.BfdList[a].dgBody);
                    }
                }
                else
                {
                    // This branch also receives standard grids whose dgBody is null, not only
                    // DevExpress grids.
                    FIDevExpHelper deh = new FIDevExpHelper();
                    deh.DevExpGCClearProcess(configData.BfdList[a]);
                }
            }
        }

        /// <summary>
        /// GetColumnDataByNameAndList
        /// </summary>
        /// <param name="colsList"></param>
        /// <param name="colName"></param>
        /// <returns></returns>
        public TransColumnPropertiesData GetColumnDataByNameAndList(List<TransColumnPropertiesData> colsList, string colName)
        {
            // Returns the first column with this exact name, or null when none matches.
            TransColumnPropertiesData[] td = colsList.Where(x => x.ColumnName.Equals(colName)).ToArray();
            if (td != null && td.Count() > 0)
            {
                return td[0];
            }
            return null;
        }

        /// <summary>
        /// CheckTransId
        /// </summary>
        /// <param name="transId"></param>
        /// <returns></returns>
        public bool CheckTransId(long transId)
        {
            if (transId > 0)
            {
                return true;
            }
            else
            {
                // The log file sits in the application base directory. File.AppendText creates it
                // when it is missing, and the using block closes the writer even if the write
                // throws.
                using (StreamWriter sw = File.AppendText(AppDomain.CurrentDomain.BaseDirectory + "/TransId.Log.txt"))
                {
                    sw.WriteLine(DateTime.Now + "\t" + "TransId : " + transId.ToString() + "\n" + "TransId Getting Failed in Sales Invoice Screen.");
                }
                return false;
            }
        }

        /// <summary>
        /// GetColsList
        /// </summary>
        /// <param name="colData"></param>
        /// <param name="configData"></param>
        /// <returns></returns>
        public List<TransColumnPropertiesData> GetColsList(TransColumnPropertiesData colData, FTransFeaturesData configData)
        {
            // Matches on the first letter of the address. "H" returns the HeaderColsList instance
            // itself, so changing the result changes the configuration. "B" returns the body
            // columns of the matching BFD, taken from the BFD(0) fallback when no address matches.
            if (colData.Address.StartsWith("H"))
            {
                return configData.HeaderColsList;
            }
            else if (colData.Address.StartsWith("B"))
            {
                return GetBFD(colData.Address, configData).bodyColsList;
            }
            else return new List<TransColumnPropertiesData>();
        }

        /// <summary>
        /// ProductAliasProcess
        /// </summary>
        /// <param name="configData"></param>
        public void ProductAliasProcess(FTransFeaturesData configData)
        {
            // The alias step runs only when LoginMstGetting is null or empty.
            if (string.IsNullOrEmpty(LoginUserSession.LoginMstGetting))
            {
                CommonMstData palias = configData._headerData.GetCMDTValue(FColumnNames.ProductAlias.ToString());
                if (palias != null && palias.Id > 0)
                {
                    // The name is fetched up front because a new product entry may have to be
                    // built from the alias id.
                    string result = new GetMstListHelper().GetMstNameById(palias.Id.ToString());
                    FTransValuesData hp = configData._headerData.GetValue(FColumnNames.HProduct.ToString());
                    if (hp != null)
                    {
                        // Only a ComboBox product field is updated. Other element types keep their
                        // current value.
                        if (hp.Element != null && hp.Element is ComboBox)
                        {
                            ComboBox cb = hp.Element as ComboBox;
                            if (cb != null)
                            {
                                List<CommonMstData> cmdtList = cb.ItemsSource as List<CommonMstData>;
                                if (cmdtList != null && cmdtList.Count() > 0)
                                {
                                    // The alias Id is used as the product Id when searching the
                                    // combo's items.
                                    CommonMstData[] cms = cmdtList.Where(x => x.Id.Equals(palias.Id)).ToArray();
                                    if (cms != null && cms.Count() > 0)
                                    {
                                        configData._headerData.AssignKeyValue(FColumnNames.HProduct.ToString(), cms[0]);
                                    }
                                    else
                                    {
                                        // A missing product is appended to the existing item list
                                        // instance and then selected.
                                        CommonMstData cm = new CommonMstData(palias.Id, result);
                                        cmdtList.Add(cm);
                                        configData._headerData.AssignKeyValue(FColumnNames.HProduct.ToString(), cm);
                                    }
                                }
                                else
                                {
                                    // When ItemsSource is not a non-empty List<CommonMstData>, a
                                    // list is built from the CommonMstData items in ItemsSource,
                                    // or started empty. The new entry is added, and the combo is
                                    // rebound only when the list is a new instance.
                                    if (cmdtList == null) cmdtList = cb.ItemsSource != null ? cb.ItemsSource.OfType<CommonMstData>().ToList() : new List<CommonMstData>();
                                    CommonMstData cm = new CommonMstData(palias.Id, result);
                                    cmdtList.Add(cm);
                                    if (cb.ItemsSource != cmdtList) cb.ItemsSource = cmdtList;
                                    configData._headerData.AssignKeyValue(FColumnNames.HProduct.ToString(), cm);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without a selected alias, the product field is set to null.
                    configData._headerData.AssignKeyValue(FColumnNames.HProduct.ToString(), null);
                }
            }
        }

        /// <summary>
        /// GetVoucherTransIdByVSNo
        /// </summary>
        /// <param name="vsno"></param>
        /// <returns></returns>
        public long GetVoucherTransIdByVSNo(string vsno)
        {
            long transId = 0;
            // Doubling single quotes keeps vsno inside the SQL string literal, and a null vsno is
            // searched as an empty string.
            string sqlQuery = " select TransId from dbo.Voucher" +
                             " where dbo.VoucherSeriesNo(TransId) = '" +
                             (vsno ?? string.Empty).Replace("'", "''") + "'";
            string result = new GetDataBaseResultHelper().GetResultFromDB(sqlQuery);
            if (!string.IsNullOrEmpty(result))
            {
                // A result that is not numeric leaves transId at 0, which is the same answer as
                // when no voucher row is found.
                long.TryParse(result, out transId);
                return transId;
            }
            return transId;
        }

        /// <summary>
        /// Get DataTable By TableName And TransId
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="transId"></param>
        /// <returns></returns>
        public DataTable GetDataTableByTableName(string tableName, long transId)
        {
            // Returns every column of the named table for one TransId. An empty table means the
            // transaction has no rows there.
            string sqlQuery = " select * from dbo." +
                              tableName +
                              " where TransId = " + transId.ToString();
            return new GetDataBaseResultHelper().GetDataTableByQuery(sqlQuery);
        }

        /// <summary>
        /// AssignBarcodes
        /// </summary>
        /// <param name="transId"></param>
        /// <param name="rno"></param>
        /// <param name="rowData"></param>
        public void AssignBarcodes(long transId, int rno, FTransDynamicData rowData, int tabId, long pendingId, string columnName)
        {
            // The barcode text is always stored under columnName. The barcode list is added only
            // when the id string is not empty.
            string barcodeString = new GetBarcodesInfo().GetFBarcodesString(transId, rno, 0, tabId, pendingId);
            rowData.AddMemberToDict(columnName, FDataTypes.String.ToString(), barcodeString);

            string barcodeIds = new GetBarcodesInfo().GetFBarcodeIdsString(transId, rno, 0, tabId, pendingId);
            if (!string.IsNullOrEmpty(barcodeIds))
            {
                List<CommonMstData> str = new TransViewProcess().GetBarcodeListByIds(barcodeIds, barcodeString);
                rowData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), FDataTypes.List_SPFIAL.ToString(), str);
            }
        }

        /// <summary>
        /// GetBarcodesListByVoucher
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="transId"></param>
        /// <param name="rno"></param>
        /// <param name="barcodeString"></param>
        /// <returns></returns>
        public List<CommonMstData> GetBarcodesListByVoucher(DataTable dt, long transId, int rno, out string barcodeString)
        {
            barcodeString = string.Empty;
            List<CommonMstData> data = new List<CommonMstData>();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int a = 0; a < dt.Rows.Count; a++)
                {
                    CommonMstData cm = new CommonMstData();
                    // BarcodeId, Barcode and PRNo must exist in dt. A DBNull in BarcodeId or PRNo
                    // makes Convert throw.
                    cm.Id = Convert.ToInt64(dt.Rows[a]["BarcodeId"]);
                    cm.Name = dt.Rows[a]["Barcode"].ToString();
                    cm.GroupId = Convert.ToInt32(dt.Rows[a]["PRNo"]);
                    cm.TypeId = rno;
                    data.Add(cm);
                    if (!string.IsNullOrEmpty(cm.Name))
                    {
                        // A comma goes after every name except the one in the last row. Rows "A",
                        // "B", "C" give "A,B,C", but an empty name in the last row leaves a
                        // trailing comma, as in "A,B,".
                        if (!(dt.Rows.Count > a + 1))
                            barcodeString = barcodeString + cm.Name;
                        else
                            barcodeString = barcodeString + cm.Name + ',';
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// GetBarcodeListByIds
        /// </summary>
        /// <param name="productBarcodeIds"></param>
        /// <param name="barcodeNames"></param>
        /// <param name="transId"></param>
        /// <returns></returns>
        public List<CommonMstData> GetBarcodeListByIds(string productBarcodeIds, string barcodeNames, long transId, int rno)
        {
            List<CommonMstData> data = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(productBarcodeIds))
            {

                string[] strArray = productBarcodeIds.Split(',');
                for (int a = 0; a < strArray.Count(); a++)
                {
                    // All whitespace is removed from each id piece before parsing, so " 10 "
                    // parses as 10. Pieces that do not parse are skipped.
                    string cc = new String(strArray[a].Where(x => !Char.IsWhiteSpace(x)).ToArray());
                    long barcodeId;
                    if (!string.IsNullOrEmpty(cc) && long.TryParse(cc, out barcodeId))
                    {
                        string barcode = string.Empty;
                        if (!string.IsNullOrEmpty(barcodeNames))
                        {
                            string[] barcodeArray = barcodeNames.Split(',');
                            if (barcodeArray.Count() > 0)
                            {
                                // Names are matched to ids by position. Ids "10,11" with names "X"
                                // give X for 10 and an empty name for 11. Names are not trimmed.
                                if (barcodeArray.Count() > a)
                                {
                                    barcode = barcodeArray[a];
                                }
                            }
                        }
                        string sqlQuery = " select PRNo from dbo." +
                                          FTables.FStockLedger.ToString() +
                                          "  where BarcodeId = " + barcodeId.ToString() +
                                          " and RNo = " + rno.ToString() +
                                          " and TransId = " + transId.ToString();
                        string result = new GetDataBaseResultHelper().GetResultFromDB(sqlQuery);
                        // An id is kept only when a stock ledger row exists for that barcode, row
                        // number and transaction; the rest are dropped without notice.
                        if (!string.IsNullOrEmpty(result))
                        {
                            data.Add(new CommonMstData(Convert.ToInt64(cc), barcode) { GroupId = Convert.ToInt32(result), TypeId = rno });
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// CheckBarcodeStatus
        /// </summary>
        /// <param name="barcodeId"></param>
        /// <returns></returns>
        public bool CheckBarcodeStatus(long barcodeId)
        {
            // Returns true when any current stock row holds this barcode id, and false when the
            // query returns none.
            string sqlQuery = " select * from dbo." +
                              FTables.FCurrentStock.ToString() +
                              " a " +
                              " Where a.BarcodeId IN(" + barcodeId.ToString() + ")";
            DataTable cd = new GetDataBaseResultHelper().GetDataTableByQuery(sqlQuery);
            if (cd != null && cd.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Editing Options Process
        /// </summary>
        /// <param name="colData"></param>
        /// <param name="rowData"></param>
        /// <param name="editPosibilities"></param>
        public void MakeReadOnlyInventoryAndFinancialColumns(TransColumnPropertiesData colData, FTransDynamicData rowData, string editPosibilities)
        {
            // A null or unrecognised editPosibilities changes nothing. Columns are only made
            // read-only here, never editable again.
            if (editPosibilities != null)
            {
                switch (editPosibilities)
                {
                    // "Inventory" locks columns in the Inventory or InventoryAndFinancial
                    // category.
                    case "Inventory":
                        if (colData.EditCatogery.Equals(EditCatogery.Inventory.ToString()) ||
                            colData.EditCatogery.Equals(EditCatogery.InventoryAndFinancial.ToString()))
                        {
                            FTransValuesData data = rowData.GetValue(colData.ColumnName);
                            if (data != null && data.Element != null)
                            {
                                new FV2DesignerHelper().GetUIElementAndSetReadOnly(data.Element);
                            }
                        }
                        break;
                    // "Financial" locks columns in the Financial or InventoryAndFinancial
                    // category.
                    case "Financial":
                        if (colData.EditCatogery.Equals(EditCatogery.Financial.ToString()) ||
                            colData.EditCatogery.Equals(EditCatogery.InventoryAndFinancial.ToString()))
                        {
                            FTransValuesData data = rowData.GetValue(colData.ColumnName);
                            if (data != null && data.Element != null)
                            {
                                new FV2DesignerHelper().GetUIElementAndSetReadOnly(data.Element);
                            }
                        }
                        break;
                    // "InventoryFinancial" locks columns in any of the three categories.
                    case "InventoryFinancial":
                        if (colData.EditCatogery.Equals(EditCatogery.InventoryAndFinancial.ToString()) ||
                            colData.EditCatogery.Equals(EditCatogery.Financial.ToString()) ||
                            colData.EditCatogery.Equals(EditCatogery.Inventory.ToString()))
                        {
                            FTransValuesData data = rowData.GetValue(colData.ColumnName);
                            if (data != null && data.Element != null)
                            {
                                new FV2DesignerHelper().GetUIElementAndSetReadOnly(data.Element);
                            }
                        }
                        break;
                }
            }
        }
    }
}
