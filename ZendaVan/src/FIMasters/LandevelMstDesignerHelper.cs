/*
 * Gives master-entry designer screens a set of lookup, clearing and refresh routines. Most methods
 * read or write a screen's FMstFeaturesData or FMstDynamicData through its GetValue and
 * AssignKeyValue accessors. The methods that need the database build SQL text and pass it to
 * GetDataBaseResultHelper, which returns either one scalar string or a DataTable. The branch,
 * location and bin methods cascade into each other: refreshing a branch's locations then refreshes
 * the bins for the selected location. Other methods clear header columns, apply login-session
 * filters and rebuild barcode lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.FIMasters;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool;

namespace ZendaVan.FIMasters
{
    /// <summary>
    /// Holds no fields, so every method works only on its arguments, the static LoginUserSession
    /// and helper objects it creates per call. A default instance is therefore as usable as any
    /// other.
    /// </summary>
    public struct LandevelMstDesignerHelper
    {
        #region VoucherSeries
        /// <summary>
        /// Returns the first VoucherSeriesText stored for the master, or an empty string when there
        /// is no row. Callers never get null from this method.
        /// </summary>
        public string GetMasterVoucherSeriesNo(long mstId)
        {
            // top(1) makes only one text come back even if the master has several rows, and with
            // no ORDER BY it is not defined which one that is.
            string query = "Select top(1) VoucherSeriesText  from dbo." + FTables.MstVoucherSeriesText + " Where MstId=" + mstId;
            string vsNo = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(vsNo))
            {
                return vsNo;
            }
            return string.Empty;
        }
        #endregion

        #region Header and Body Columns List
        /// <summary>
        /// Returns every header column whose Address equals the given one, or null rather than an
        /// empty array when none match. Callers must check for null.
        /// </summary>
        public FMstColumnPropertiesData[] GetHeaderColsList(string address, FMstFeaturesData configData)
        {
            var BFDList = configData.HeaderColsList.Where(x => x.Address.Equals(address)).ToArray();
            if (BFDList != null && BFDList.Count() > 0)
            {
                return BFDList;
            }
            return null;
        }
        /// <summary>
        /// Returns the first header descriptor for the address. When none matches it returns a
        /// fresh MstHFD(0) instead of null.
        /// </summary>
        public MstHFD GetHFD(string address, FMstFeaturesData configData)
        {
            var BFDList = configData.HfdList.Where(x => x.address.Equals(address)).ToArray();
            if (BFDList != null && BFDList.Count() > 0)
            {
                return BFDList[0];
            }
            return new MstHFD(0);
        }
        /// <summary>
        /// Looks up a body descriptor the same way, falling back to MstBFD(0). GetColsList depends
        /// on this fallback to read bodyColsList without a null check.
        /// </summary>
        public MstBFD GetBFD(string address, FMstFeaturesData configData)
        {
            var BFDList = configData.BfdList.Where(x => x.address.Equals(address)).ToArray();
            if (BFDList != null && BFDList.Count() > 0)
            {
                return BFDList[0];
            }
            return new MstBFD(0);
        }
        #endregion

        #region Header and body
        /// <summary>
        /// Counts the data rows in a non-DevExpress body grid. The extra default entry row is left
        /// out of the count unless DontRequiredDefaultRow is 1. For example, five items in
        /// _bodyDataSource give 4 when the default row is required and 5 when it is not. A
        /// DevExpress grid, or one with no dgBody, counts as 0.
        /// </summary>
        public int GetRowsCountOfBody(MstBFD bfd)
        {
            if (!bfd.DevExpGrid)
            {
                if (bfd.dgBody != null)
                {
                    if (bfd.DontRequiredDefaultRow == 1) return bfd.dgBody._bodyDataSource.Count();
                    return bfd.dgBody._bodyDataSource.Count() - 1;
                }
            }
            return 0;
        }
        #endregion

        #region Get master data by logged in mst type from login session
        /// <summary>
        /// Filters the masters cached in the login session, but only when LoginMstGetting is "22",
        /// "33" or "55". Any other value returns an empty list. A non-empty GroupValue takes
        /// priority over the column's MstTypeGroup.
        /// </summary>
        public List<CommonMstData> GetMstListByLoginMstType(FMstColumnPropertiesData columnData)
        {
            List<CommonMstData> mstDataList = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(columnData.GroupValue))
            {
                // GroupValue is a comma list of parent ids, such as "4,7", which keeps masters
                // whose ParentId is 4 or 7. Entries are compared as exact strings, so "4, 7" would
                // look for " 7" and not match 7.
                string[] gvarray = columnData.GroupValue.Split(',');
                if (gvarray != null && gvarray.Count() > 0)
                {
                    switch (LoginUserSession.LoginMstGetting)
                    {
                        case "22":
                        case "33":
                        case "55":
                            return LoginUserSession.LoginSessionMstList.Where(x => gvarray.Contains(x.ParentId.ToString())).ToList();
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
                        {
                            // A Customer type group is matched directly on TypeId. Every other
                            // group is expanded into its member type ids by GetMstTypeIds.
                            if (columnData.MstTypeGroup.Id.Equals(Convert.ToInt32(MstTypeId.Customer)))
                                return LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Customer))).ToList();

                            string mstTypeIds = new LandevelTransHelper().GetMstTypeIds(Convert.ToInt32(columnData.MstTypeGroup.Id));
                            if (!string.IsNullOrEmpty(mstTypeIds))
                            {
                                // If GetMstTypeIds returns an empty string, nothing is filtered
                                // and the empty list below is returned.
                                string[] mstTypeIdsArray = mstTypeIds.Split(',');
                                return LoginUserSession.LoginSessionMstList.Where(x => mstTypeIdsArray.Contains(x.TypeId.ToString())).ToList();
                            }
                        }
                        break;
                }
            }
            return mstDataList;
        }
        #endregion

        #region Location and Bins
        /// <summary>
        /// Reloads the location combo (toColName) for the branch selected in colName. It then
        /// cascades into the bin combo named by storageBinName, so both selections stay consistent
        /// with the branch.
        /// </summary>
        public void GetLocationsByBranch(string colName, string toColName, string storageBinName, FMstDynamicData headerData)
        {
            FMstValuesData locationValues = headerData.GetValue(toColName);
            if (locationValues != null && locationValues.Element != null)
            {
                CommonMstData located = headerData.GetCMDTValue(colName);
                if (located != null && located.Id > 0)
                {
                    List<CommonMstData> locationsListTemp = new GetMstListHelper().GetLocationsListToARequiredBranch(located.Id);
                    if (locationsListTemp.Count() > 0)
                    {
                        // If nothing is selected yet, a blank CommonMstData stands in so the Id
                        // comparison below can run.
                        CommonMstData loc = locationValues.TValue as CommonMstData;
                        if (loc == null) loc = new CommonMstData();
                        // Items are replaced only when the current location is missing from the
                        // branch's list. If the selection is still valid, the combo's existing
                        // items and selection are left alone.
                        List<CommonMstData> result = locationsListTemp.Where(x => x.Id.Equals(loc.Id)).ToList();
                        if (result != null && result.Count == 0)
                            new FIDevExpHelper().AssignItemssourceToComboBox(locationValues.Element, locationsListTemp);
                    }
                    else
                        new FIDevExpHelper().AssignItemssourceToComboBox(locationValues.Element, new List<CommonMstData>());
                    // Bins are refreshed whether or not the location items changed, because the
                    // selected location may have changed on its own.
                    GetBinsByLocation(toColName, storageBinName, headerData);
                }
                else
                {
                    // With no branch selected, locations are emptied directly on a plain ComboBox,
                    // and the bin combo is refreshed from whatever location value remains.
                    var cbox = locationValues.Element as ComboBox;
                    if (cbox != null) cbox.ItemsSource = new List<CommonMstData>();
                    GetBinsByLocation(toColName, storageBinName, headerData);
                }
            }
        }
        /// <summary>
        /// Works like the overload above, but always cascades into the fixed Location and
        /// StorageBin columns instead of caller-given names. With no branch it does not cascade,
        /// and it empties the location element through FIDevExpHelper instead of a ComboBox cast.
        /// </summary>
        public void GetLocationsByBranch(string colName, string toColName, FMstDynamicData headerData)
        {
            FMstValuesData locationValues = headerData.GetValue(toColName);
            if (locationValues != null && locationValues.Element != null)
            {
                CommonMstData located = headerData.GetCMDTValue(colName);
                if (located != null && located.Id > 0)
                {
                    List<CommonMstData> locationsListTemp = new GetMstListHelper().GetLocationsListToARequiredBranch(located.Id);
                    if (locationsListTemp.Count() > 0)
                    {
                        CommonMstData loc = locationValues.TValue as CommonMstData;
                        if (loc == null) loc = new CommonMstData();
                        List<CommonMstData> result = locationsListTemp.Where(x => x.Id.Equals(loc.Id)).ToList();
                        if (result != null && result.Count == 0)
                            new FIDevExpHelper().AssignItemssourceToComboBox(locationValues.Element, locationsListTemp);
                    }
                    else
                        new FIDevExpHelper().AssignItemssourceToComboBox(locationValues.Element, new List<CommonMstData>());
                    GetBinsByLocation(FColumnNames.Location.ToString(), FColumnNames.StorageBin.ToString(), headerData);
                }
                else
                    new FIDevExpHelper().AssignItemssourceToComboBox(locationValues.Element, new List<CommonMstData>());
            }
        }
        /// <summary>
        /// Loads storage bins for the location selected in colName into the element for toColName.
        /// The same rule applies: the list is swapped only when the current bin is not in it.
        /// </summary>
        public void GetBinsByLocation(string colName, string toColName, FMstDynamicData headerData)
        {
            FMstValuesData binsValues = headerData.GetValue(toColName);
            if (binsValues != null && binsValues.Element != null)
            {
                CommonMstData located = headerData.GetCMDTValue(colName);
                if (located != null && located.Id > 0)
                {
                    List<CommonMstData> listTemp = new GetMstListHelper().GetStorageBinsListToARequiredLocation(located.Id);
                    // When the selected location has no bins, this branch does nothing, so the
                    // combo keeps whatever items it already had. A bin list is only emptied when
                    // no location is selected.
                    if (listTemp.Count() > 0)
                    {
                        CommonMstData bin = binsValues.TValue as CommonMstData;
                        if (bin == null) bin = new CommonMstData();
                        List<CommonMstData> result = listTemp.Where(x => x.Id.Equals(bin.Id)).ToList();
                        if (result != null && result.Count == 0)
                            new FIDevExpHelper().AssignItemssourceToComboBox(binsValues.Element, listTemp);
                    }
                }
                else
                    new FIDevExpHelper().AssignItemssourceToComboBox(binsValues.Element, new List<CommonMstData>());
            }
        }
        /// <summary>
        /// Works like GetBinsByLocation, but for transit bins, and only for a plain WPF ComboBox.
        /// It sets ItemsSource directly instead of going through FIDevExpHelper, and any other
        /// element type is ignored.
        /// </summary>
        public void GetTransitBinsByLocation(string colName, string toColName, FMstDynamicData headerData)
        {
            FMstValuesData transitBinValues = headerData.GetValue(toColName);
            if (transitBinValues != null && transitBinValues.Element != null && transitBinValues.Element is ComboBox)
            {
                CommonMstData located = headerData.GetCMDTValue(colName);
                if (located != null && located.Id > 0)
                {
                    List<CommonMstData> listTemp = new GetMstListHelper().GetTransitBinsListToARequiredLocation(located.Id);
                    if (listTemp.Count() > 0)
                    {
                        CommonMstData bin = transitBinValues.TValue as CommonMstData;
                        if (bin == null) bin = new CommonMstData();
                        List<CommonMstData> result = listTemp.Where(x => x.Id.Equals(bin.Id)).ToList();
                        if (result != null && result.Count == 0)
                        {
                            var cbox = transitBinValues.Element as ComboBox;
                            if (cbox != null) cbox.ItemsSource = listTemp;
                        }
                    }
                }
                else
                {
                    var cbox = transitBinValues.Element as ComboBox;
                    if (cbox != null) cbox.ItemsSource = new List<CommonMstData>();
                }
            }
        }
        #endregion

        #region FMstValuesData
        /// <summary>
        /// Adds a value entry only if the key is new. On a duplicate key the first value is kept
        /// and the new one is silently dropped, not overwritten.
        /// </summary>
        public void AddMemberToDict(string key, string dataType, object value, Dictionary<string, FMstValuesData> dict)
        {
            if (!dict.ContainsKey(key))
            {
                dict.Add(key, new FMstValuesData
                {
                    TValue = value,
                    DataType = dataType
                });
            }
        }
        #endregion

        #region Manual Voucher Process
        /// <summary>
        /// Shows the manual voucher dialog modally and blocks until it closes. If the user pressed
        /// save or print and entered a voucher number above 0, it runs the matching action on
        /// baseTrans. Save is checked before print, so only one of them runs.
        /// </summary>
        public void ManualVoucherProcess(LandevelBaseTrans baseTrans, LandevelMenuItemData fmData, out string manualVS, out int manualVNo, out bool manualVoucher)
        {
            // The out values start at empty, 0 and false, so they are defined even when the dialog
            // is cancelled.
            manualVS = string.Empty;
            manualVNo = 0;
            manualVoucher = false;
            ManualVoucherJSON manualWin = new ManualVoucherJSON("Manual Voucher", fmData);
            manualWin.cwin.ShowDialog();
            if (manualWin._data.saveClicked || manualWin._data.printClicked)
            {
                manualVS = manualWin._data.VoucherSeries;
                manualVNo = manualWin._data.VoucherNo;
                manualVoucher = true;
                if (manualVNo > 0)
                {
                    if (manualWin._data.saveClicked)
                    {
                        baseTrans.SaveTransaction();
                    }
                    else if (manualWin._data.printClicked)
                    {
                        baseTrans.PrintTransaction();
                    }
                }
                // Once save or print has been handled, manualVNo and manualVoucher are set back to
                // 0 and false before returning. Only manualVS still carries the value entered in
                // the dialog.
                manualVNo = 0;
                manualVoucher = false;
            }
        }
        #endregion

        #region Set Linked columns visibility
        /// <summary>
        /// Shows or hides the panels of the columns linked to a boolean column, depending on its
        /// current value. Only linked columns whose ParentElement is a StackPanel are affected.
        /// </summary>
        public void SetLinkedColumnsVisibility(FMstDynamicData headerData, FMstColumnPropertiesData columnData)
        {
            if (headerData.GetBooleanTValue(columnData.ColumnName))
            {
                if (columnData.LinkedColumnsList != null && columnData.LinkedColumnsList.Count() > 0)
                {
                    for (int i = 0; i < columnData.LinkedColumnsList.Count(); i++)
                    {
                        if (columnData.LinkedColumnsList[i].ParentElement != null && columnData.LinkedColumnsList[i].ParentElement is StackPanel)
                        {
                            ((StackPanel)columnData.LinkedColumnsList[i].ParentElement).Visibility = Visibility.Visible;
                        }
                    }
                }

            }
            else
            {
                if (columnData.LinkedColumnsList != null && columnData.LinkedColumnsList.Count() > 0)
                {
                    for (int i = 0; i < columnData.LinkedColumnsList.Count(); i++)
                    {
                        if (columnData.LinkedColumnsList[i].ParentElement != null && columnData.LinkedColumnsList[i].ParentElement is StackPanel)
                        {
                            ((StackPanel)columnData.LinkedColumnsList[i].ParentElement).Visibility = Visibility.Collapsed;
                            // Hiding a linked column also sets its stored value to null, so data
                            // typed into a panel that is now hidden is not kept.
                            headerData.AssignKeyValue(columnData.LinkedColumnsList[i].ColumnName, null);
                        }
                    }
                }
            }
        }
        #endregion

        #region Header Clear process
        /// <summary>
        /// Resets every header column, and each column's linked columns, to its default value. The
        /// sort is stable: columns with the higher NonPostingColumn value are cleared first, and
        /// otherwise the configured order is kept.
        /// </summary>
        public void HeaderClearProcess(FMstFeaturesData configData)
        {
            List<FMstColumnPropertiesData> headColsList = configData.HeaderColsList.OrderByDescending(x=>x.NonPostingColumn).ToList();
            for (int i = 0; i < headColsList.Count(); i++)
            {
                ClearProcess(headColsList[i], configData._headerData);
                if (headColsList[i].LinkedColumnsList != null && headColsList[i].LinkedColumnsList.Count() > 0)
                {
                    for (int j = 0; j < headColsList[i].LinkedColumnsList.Count; j++)
                    {
                        // Each linked column is cleared right after its parent column.
                        ClearProcess(headColsList[i].LinkedColumnsList[j], configData._headerData);
                    }
                }
            }
        }
        /// <summary>
        /// Resets one header column. If there is no stored value, or GetDefaultValue returns null,
        /// the column is left unchanged.
        /// </summary>
        private void ClearProcess(TransColumnPropertiesData colData, FMstDynamicData headerData)
        {
            FMstValuesData colValues = headerData.GetValue(colData.ColumnName);
            object defValue=(new FV2DesignerHelper()).GetDefaultValue(colData.CommonMst,colData.DataType);
            if (colValues != null && defValue!=null)
            {
                // The selection-type columns (Combo, DevExpCombo, HelpText and the literal
                // "ImportCombo") are cleared to null instead of the computed default. Every other
                // data type gets the default value.
                if (colData.DataType.Equals(FDataTypes.Combo.ToString()) || colData.DataType.Equals(FDataTypes.DevExpCombo.ToString())
                    || colData.DataType.Equals(FDataTypes.HelpText.ToString()) || colData.DataType.Equals("ImportCombo"))
                {
                    colValues.TValue = null;
                    if (colValues.TValue is CommonMstData)
                    {
                        if (((CommonMstData)colValues.TValue).Id == 0) colValues.TValue = null;
                    }
                }
                else
                    colValues.TValue = defValue;

                // The value entry is written back through AssignKeyValue, not only mutated in
                // place, so the header data is updated through its own setter.
                headerData.AssignKeyValue(colData.ColumnName, colValues);
            }
        }
        /// <summary>
        /// Clears only the header columns at one address. Unlike HeaderClearProcess, the default
        /// value comes from the stored value's own CommonMst and DataType, and linked columns are
        /// not touched.
        /// </summary>
        public void HeaderClearProcessByAddress(FMstFeaturesData configData, string address)
        {
            FMstColumnPropertiesData[] cdata = configData.HeaderColsList.Where(x => x.Address.Equals(address)).ToArray();
            if (cdata != null && cdata.Count() > 0)
            {
                for (int i = 0; i < cdata.Count(); i++)
                {
                    FMstValuesData val = configData._headerData.GetValue(cdata[i].ColumnName);
                    if (val != null)
                    {
                        val.TValue=(new FV2DesignerHelper()).GetDefaultValue(val.CommonMst,val.DataType);
                        // For Combo and DevExpCombo, a default that is a CommonMstData is replaced
                        // by null, so the combo shows no selection. Defaults of any other type are
                        // kept.
                        if (val.DataType.Equals(FDataTypes.Combo.ToString()) || val.DataType.Equals(FDataTypes.DevExpCombo.ToString()))
                        {
                            if (val.TValue is CommonMstData)
                            {
                                val.TValue = null;
                            }
                        }
                        configData._headerData.AssignKeyValue(cdata[i].ColumnName, val);
                    }
                }
            }
        }
        #endregion

        #region Body Clear Process
        public void BodyClearProcess(FMstFeaturesData configData)
        {
            for (int i = 0; i < configData.BfdList.Count(); i++)
            {
            }
        }
        #endregion

        #region Get Column data
        /// <summary>
        /// Returns the first column in colsList with the exact (case-sensitive) name, or null if
        /// none matches.
        /// </summary>
        public FMstColumnPropertiesData GetColumnDataByNameAndList(List<FMstColumnPropertiesData> colsList, string colName)
        {
            var result = colsList.Where(x => x.ColumnName.Equals(colName)).ToArray();
            if (result != null && result.Count() > 0)
            {
                return result[0];
            }
            return null;
        }
        #endregion

        #region CheckTransId
        /// <summary>
        /// Accepts only positive transaction ids. For 0 or a negative id it appends a timestamped
        /// line to TransId.Log.txt under the application base directory, then returns false. An
        /// error opening that file is not caught here.
        /// </summary>
        public bool CheckTransId(long transId)
        {
            if (transId > 0)
            {
                return true;
            }
            else
            {
                using (System.IO.StreamWriter file = System.IO.File.AppendText(AppDomain.CurrentDomain.BaseDirectory + "/TransId.Log.txt"))
                {
                    file.WriteLine(DateTime.Now + "\t" + "TransId : " + transId + "\n" + "TransId Getting Failed in Sales Invoice Screen.");
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Chooses the column list for a column by the first letter of its Address. "H" gives the
        /// header list and "B" gives the matching body descriptor's list. Any other address gives a
        /// new empty list, so changes made to that list are not kept anywhere.
        /// </summary>
        public List<FMstColumnPropertiesData> GetColsList(FMstColumnPropertiesData colData, FMstFeaturesData configData)
        {
            if (colData.Address.StartsWith("H"))
            {
                return configData.HeaderColsList;
            }
            if (colData.Address.StartsWith("B"))
            {
                return GetBFD(colData.Address, configData).bodyColsList;
            }
            return new List<FMstColumnPropertiesData>();
        }

        #region Product Alias
        /// <summary>
        /// Runs only when LoginMstGetting is empty. It copies the selected product alias into the
        /// header product column. If the product combo does not contain the alias's id yet, a new
        /// item with the alias id and looked-up name is added to its list.
        /// </summary>
        public void ProductAliasProcess(FMstFeaturesData configData)
        {
            if (string.IsNullOrEmpty(LoginUserSession.LoginMstGetting))
            {
                CommonMstData palias = configData._headerData.GetCMDTValue(FColumnNames.ProductAlias.ToString());
                if (palias != null && palias.Id > 0)
                {
                    string pname = new GetMstListHelper().GetMstNameById(palias.Id.ToString());
                    FMstValuesData prodVals = configData._headerData.GetValue(FColumnNames.HProduct.ToString());
                    if (prodVals != null)
                    {
                        if (prodVals.Element != null && prodVals.Element is ComboBox)
                        {
                            ComboBox cbox = prodVals.Element as ComboBox;
                            if (cbox != null)
                            {
                                List<CommonMstData> lst = cbox.ItemsSource as List<CommonMstData>;
                                if (lst != null && lst.Count() > 0)
                                {
                                    // If the product combo already lists the alias id, that
                                    // existing item is selected, so no duplicate entry is created.
                                    CommonMstData[] results = lst.Where(x => x.Id.Equals(palias.Id)).ToArray();
                                    if (results != null && results.Count() > 0)
                                    {
                                        configData._headerData.AssignKeyValue(FColumnNames.HProduct.ToString(), results[0]);
                                    }
                                    else
                                    {
                                        CommonMstData temp = new CommonMstData(palias.Id, pname);
                                        // The new item is added to the same list object that is
                                        // bound to the combo, so it joins the items already there.
                                        lst.Add(temp);
                                        configData._headerData.AssignKeyValue(FColumnNames.HProduct.ToString(), temp);
                                    }
                                }
                                else
                                {
                                    // When ItemsSource is empty, or is not a List<CommonMstData>,
                                    // a list is built from its CommonMstData items, the alias is
                                    // appended, and ItemsSource is reassigned only if it is a
                                    // different object.
                                    if (lst == null) lst = cbox.ItemsSource != null ? cbox.ItemsSource.OfType<CommonMstData>().ToList() : new List<CommonMstData>();
                                    CommonMstData temp = new CommonMstData(palias.Id, pname);
                                    lst.Add(temp);
                                    if (cbox.ItemsSource != lst) cbox.ItemsSource = lst;
                                    configData._headerData.AssignKeyValue(FColumnNames.HProduct.ToString(), temp);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no alias, or an alias with Id 0, the header product is cleared to null.
                    configData._headerData.AssignKeyValue(FColumnNames.HProduct.ToString(), null);
                }
            }

        }
        #endregion

        #region voucher transid by vsno
        /// <summary>
        /// Finds the voucher's TransId from its formatted series number, which is computed for each
        /// row by the dbo.VoucherSeriesNo function. It returns 0 when nothing is found or the
        /// result is not a number.
        /// </summary>
        public long GetVoucherTransIdByVSNo(string vsno)
        {
            long res = 0;
            // A null vsno becomes an empty string, and each single quote is doubled so the value
            // stays inside the SQL string literal. For example, O'1 becomes O''1.
            string query = " select TransId from dbo.Voucher where dbo.VoucherSeriesNo(TransId) = '" + (vsno ?? string.Empty).Replace("'", "''") + "'";
            string rtransid = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(rtransid))
            {
                long.TryParse(rtransid, out res);
                return res;
            }
            return res;
        }
        #endregion

        #region info table datatable by table name
        /// <summary>
        /// Reads every row of the named table for one transaction. The name is bracket-quoted, and
        /// each closing bracket is doubled so the name cannot end the identifier early.
        /// </summary>
        public DataTable GetDataTableByTableName(string tableName, long transId)
        {
            string query = " select * from dbo.[" + (tableName ?? string.Empty).Replace("]", "]]") + "] where TransId = " + transId;
            return new GetDataBaseResultHelper().GetDataTableByQuery(query);
        }
        #endregion

        #region Assign barcodes
        /// <summary>
        /// Stores the row's barcode text under columnName. The parsed barcode list is stored under
        /// BarcodesList only when the id string is not empty. Both additions go through rowData's
        /// AddMemberToDict, so existing keys are not overwritten.
        /// </summary>
        public void AssignBarcodes(long transId, int rno, FMstDynamicData rowData, int tabId, long pendingId, string columnName)
        {
            string barcodes = new GetBarcodesInfo().GetFBarcodesString(transId, rno, 0, tabId, pendingId);
            rowData.AddMemberToDict(columnName, FDataTypes.Text.ToString(), barcodes);
            string barcodeIds = new GetBarcodesInfo().GetFBarcodeIdsString(transId, rno, 0, tabId, pendingId);
            if (!string.IsNullOrEmpty(barcodeIds))
            {
                List<CommonMstData> barcodesList = new TransViewProcess().GetBarcodeListByIds(barcodeIds, barcodes);
                rowData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), FDataTypes.Grid.ToString(), barcodesList);
            }
        }
        #endregion

        #region get barcode list by voucher
        /// <summary>
        /// Turns the BarcodeId, Barcode and PRNo columns of dt into list items, with TypeId set to
        /// the row number rno. It also builds a comma-joined string of the barcode names; for
        /// example, rows "A" and "B" give "A,B".
        /// </summary>
        public List<CommonMstData> GetBarcodesListByVoucher(DataTable dt, long transId, int rno, out string barcodeString)
        {
            barcodeString = string.Empty;
            List<CommonMstData> res = new List<CommonMstData>();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    CommonMstData cdta = new CommonMstData();
                    cdta.Id = Convert.ToInt64(dt.Rows[i]["BarcodeId"]);
                    cdta.Name = dt.Rows[i]["Barcode"].ToString();
                    cdta.GroupId = Convert.ToInt32(dt.Rows[i]["PRNo"]);
                    cdta.TypeId = rno;
                    res.Add(cdta);
                    // Rows with an empty barcode name are still added to the list but left out of
                    // barcodeString. Whether a comma follows depends only on whether another row
                    // comes after.
                    if (!string.IsNullOrEmpty(cdta.Name))
                    {
                        if (dt.Rows.Count > i + 1)
                            barcodeString += cdta.Name + ",";
                        else
                            barcodeString += cdta.Name;
                    }
                }
            }
            return res;
        }
        #endregion

        #region Get barcode list by Ids
        /// <summary>
        /// Builds barcode items from a comma list of ids and a parallel comma list of names,
        /// matched by position. Each id is kept only if the stock ledger has a row for it with this
        /// RNo and TransId, and its PRNo becomes GroupId.
        /// </summary>
        public List<CommonMstData> GetBarcodeListByIds(string productBarcodeIds, string barcodeNames, long transId, int rno)
        {
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(productBarcodeIds))
            {
                string[] productBarcodeIdsArray = productBarcodeIds.Split(',');
                for (int i = 0; i < productBarcodeIdsArray.Count(); i++)
                {
                    // All whitespace is removed before parsing, so " 12 " reads as 12. Entries
                    // that are empty or not numbers are skipped, but they still count as a
                    // position when names are matched.
                    string productBarcodeIdsr = new string(productBarcodeIdsArray[i].Where(x => !char.IsWhiteSpace(x)).ToArray());
                    long barcodeId;
                    if (!string.IsNullOrEmpty(productBarcodeIdsr) && long.TryParse(productBarcodeIdsr, out barcodeId))
                    {
                        string barcode = string.Empty;
                        if (!string.IsNullOrEmpty(barcodeNames))
                        {
                            string[] barcodeArray = barcodeNames.Split(',');

                            if (barcodeArray.Count() > 0)
                            {
                                // If there are fewer names than ids, the later ids get an empty
                                // name. For example, ids "11,12" with names "X" give 11→X and
                                // 12→"".
                                if (barcodeArray.Count() > i)
                                {
                                    barcode = barcodeArray[i];
                                }
                            }

                        }
                        string query = " select PRNo from dbo." + FTables.FStockLedger + "  where BarcodeId = " + barcodeId + " and RNo = " + rno + " and TransId = " + transId;
                        string rres = new GetDataBaseResultHelper().GetResultFromDB(query);
                        if (!string.IsNullOrEmpty(rres))
                        {
                            CommonMstData cdta = new CommonMstData(Convert.ToInt64(productBarcodeIdsr), barcode)
                            {
                                GroupId = Convert.ToInt32(rres),
                                TypeId = rno
                            };
                            barcodeList.Add(cdta);
                        }
                    }
                }
            }
            return barcodeList;
        }
        #endregion

        #region Barcode status
        /// <summary>
        /// Reports whether the barcode has any row in the current-stock table. The whole row set is
        /// loaded, and only its count is used.
        /// </summary>
        public bool CheckBarcodeStatus(long barcodeId)
        {
            string query = " select * from dbo." + FTables.FCurrentStock + " a "
                       + " Where a.BarcodeId IN(" + barcodeId + ")";
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dt != null && dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region inventory financial masters
        /// <summary>
        /// Makes a column's UI element read-only depending on which postings exist for the voucher.
        /// "Inventory" locks columns of category without or Inventory, "Financial" locks without or
        /// Financial, and "InventoryFinancial" locks all three. A null or unknown value locks
        /// nothing.
        /// </summary>
        public void MakeReadOnlyInventoryAndFinancialColumns(FMstColumnPropertiesData colData, FMstDynamicData rowData, string editPosibilities)
        {
            if (editPosibilities != null)
            {
                switch (editPosibilities)
                {
                    case "Inventory":
                        if (colData.EditCatogery.Equals(EditCatogery.without.ToString())
                            || colData.EditCatogery.Equals(EditCatogery.Inventory.ToString()))
                        {
                            // Columns that have no stored value or no UI element are skipped,
                            // because there is nothing to lock.
                            var vals = rowData.GetValue(colData.ColumnName);
                            if (vals != null && vals.Element != null)
                            {
                                (new FV2DesignerHelper()).GetUIElementAndSetReadOnly(vals.Element);
                            }
                        }
                        break;
                    case "Financial":
                        if (colData.EditCatogery.Equals(EditCatogery.Financial.ToString())
                            || colData.EditCatogery.Equals(EditCatogery.without.ToString()))
                        {
                            var vals = rowData.GetValue(colData.ColumnName);
                            if (vals != null && vals.Element != null)
                            {
                                (new FV2DesignerHelper()).GetUIElementAndSetReadOnly(vals.Element);
                            }
                        }
                        break;
                    case "InventoryFinancial":
                        if (colData.EditCatogery.Equals(EditCatogery.Inventory.ToString())
                            || colData.EditCatogery.Equals(EditCatogery.Financial.ToString())
                            || colData.EditCatogery.Equals(EditCatogery.without.ToString()))
                        {
                            var vals = rowData.GetValue(colData.ColumnName);
                            if (vals != null && vals.Element != null)
                            {
                                (new FV2DesignerHelper()).GetUIElementAndSetReadOnly(vals.Element);
                            }
                        }
                        break;
                }
            }
        }
        #endregion
    }
}
