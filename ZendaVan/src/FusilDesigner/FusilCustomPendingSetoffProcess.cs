/*
 * Lets the user pick pending entries and fill the form from them. A column tagged with
 * pending-setoff data has its getting and filling queries loaded by id. The getting query's
 * placeholders are filled from PendingTypeId and header values, and its result is shown in a modal
 * grid with a Select checkbox column. On OK, the TransIds of the selected rows are joined and put
 * into the filling query, whose result fills the header and replaces the target body's rows before
 * recalculation. The OK handler relies on the psData, _configData, _bfd and pendingwin fields that
 * CustomPendingSetoffProcess sets, so it only works after that method has run.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.FusilDesigner
{
    public class FusilCustomPendingSetoffProcess:IDisposable
    {
        private FusilDesignerHelper _fdh;
        /// <summary>
        /// The picker window opened by GetWindowDesingByColumns and closed from the OK handler.
        /// </summary>
        CustomWindow pendingwin;
        /// <summary>
        /// Holds the queries and PendingTypeId for the current pick; the OK handler reads them
        /// again.
        /// </summary>
        FusilCustomPendingsSetoffData psData;
        FTransFeaturesData _configData;
        BFD _bfd;
        FusilBaseTrans _baseTrans;
        FusilTransViewProcess _tvp;
        FIDevExpHelper _dexph;
        public FusilCustomPendingSetoffProcess(FusilBaseTrans baseTrans)
        {
            _configData = new FTransFeaturesData(0);
            _bfd = new BFD(0);
            _baseTrans = baseTrans;
            _tvp = new FusilTransViewProcess(baseTrans);
        }

        /// <summary>
        /// Fetches the getting and filling queries by their ids. An empty lookup leaves the
        /// existing query value unchanged.
        /// </summary>
        internal static FusilCustomPendingsSetoffData GetPendingSetoffQueries(FusilCustomPendingsSetoffData psData)
        {
            string isFromOtherVoucherQuery = " select Query from dbo." + FTables.FusilPendingGettingQuery.ToString() + " Where GettingQueryId = " + psData.GettingQueryId;
            string isFromOtherVoucher = new TalleTor.Helpers.GetDataBaseResultHelper().GetResultFromDB(isFromOtherVoucherQuery);
            if (!string.IsNullOrEmpty(isFromOtherVoucher))
            {
                psData.GettingQuery = isFromOtherVoucher;
            }

            string getPendingQuery = " select Query from dbo." + FTables.FusilPendingFillingQuery.ToString() + " Where FillingQueryId = " + psData.FillingQueryId;
            string getQuery = new TalleTor.Helpers.GetDataBaseResultHelper().GetResultFromDB(getPendingQuery);
            if (!string.IsNullOrEmpty(getQuery))
            {
                psData.FillingQuery = getQuery;
            }

            return psData;
        }
        /// <summary>
        /// Entry point when the column is activated; only a Tag of pending-setoff data starts the
        /// pick.
        /// </summary>
        public void CustomPendingSetoffProcess(TransColumnPropertiesData columnData, FTransFeaturesData configData,BFD bfd)
        {
            this._bfd = bfd;
            this._configData = configData;
            if (columnData.Tag != null && columnData.Tag is FusilCustomPendingsSetoffData)
            {
                psData = (FusilCustomPendingsSetoffData)columnData.Tag;
                psData = GetPendingSetoffQueries(psData);
                if (!string.IsNullOrEmpty(psData.GettingQuery))
                {
                    string query = psData.GettingQuery;
                    string[] arr = Regex.Split(query, "@@#");
                    if (arr != null && arr.Count() > 0)
                    {
                        for (int i = 0; i < arr.Count(); i++)
                        {
                            if (query.Contains("@@#" + arr[i] + "@@#"))
                            {
                                string value = string.Empty;
                                // The PendingTypeId placeholder takes its value from psData, not
                                // from the header.
                                if(arr[i].Equals("PendingTypeId"))
                                    value = psData.PendingTypeId.ToString();
                                else
                                {
                                    FTransValuesData data = configData._headerData.GetValue(arr[i]);
                                    if (data != null)
                                    {
                                        if (data.TValue != null)
                                        {
                                            FV2DesignerHelper fdh = new FV2DesignerHelper();
                                            value = fdh.GetValueForFilling(data.DataType, data.TValue).ToString().Replace("'", "''");
                                        }
                                    }
                                }
                                // Unlike the button filling process, the placeholder is replaced
                                // even with an empty value, so a name with no header value
                                // disappears. For example, "@@#X@@#" becomes "".
                                query = query.Replace("@@#" + arr[i] + "@@#", value).Trim();
                            }
                        }
                    }
                    var dt = new TalleTor.Helpers.GetDataBaseResultHelper().GetDataTableByQuery(query);
                    // Only null is checked, so an empty result still opens the picker with no
                    // rows.
                    if (dt != null)
                    {
                        GetWindowDesingByColumns(dt,columnData.ColumnName);
                    }
                }
            }
        }
        /// <summary>
        /// Builds the picker's columns: a logical Select column first, then every result column as
        /// text. TransId is hidden but kept so the OK handler can read it, and all other columns
        /// are read-only.
        /// </summary>
        private void GetWindowDesingByColumns(DataTable dt,string title)
        {

            var dColumns = new List<TransColumnPropertiesData>();
            TransColumnPropertiesData selCol = new TransColumnPropertiesData();
            selCol.ColumnName = "Select";
            selCol.DataType = FDataTypes.LOGICAL.ToString();
            dColumns.Add(selCol);

            for(int i = 0; i < dt.Columns.Count; i++)
            {
                TransColumnPropertiesData col = new TransColumnPropertiesData();
                col.ColumnName = dt.Columns[i].ColumnName;
                col.DataType = FDataTypes.TEXT.ToString();
                if (dt.Columns[i].ColumnName == "TransId")
                    col.IsHidden = true;
                else
                    col.IsReadOnly = true;
                dColumns.Add(col);
            }


            BFD bfd = new BFD(1);
            FCustomPendingGettingDesign fDesing = new FCustomPendingGettingDesign(dColumns);
            // Each row copies only the columns that exist both in the grid's dictionary and in the
            // result.
            if (fDesing._configData.BfdList.Count() > 0)
            {
                bfd = new FusilDesignerHelper().GetBFD("B1", fDesing._configData);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    //Below I have created data source dictionary for body items source
                    FTransDynamicData objData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                    for (int j = 0; j < objData._MyDict.Count(); j++)
                    {
                        string colName = objData._MyDict.ElementAt(j).Key;
                        if (dt.Columns.Contains(colName))
                            objData.AssignKeyValue(colName, dt.Rows[i][colName].ToString());
                    }

                    _dexph.AddItemsToSource(bfd, objData);
                }
            }
            pendingwin = new CustomWindow(fDesing, "Ok", "Close",title,false);
            pendingwin.MaxWidth = 800; pendingwin.Height = 400;
            pendingwin.btnOk.Click += btnOk_Click;
            // The picker grid rides on the button's Tag so the click handler can read its rows.
            pendingwin.btnOk.Tag = bfd;
            // ShowDialog blocks until the window closes; the OK handler closes it once filling is
            // done.
            pendingwin.ShowDialog();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            OkClickProcess(btn);
        }

        /// <summary>
        /// Joins the TransId of each selected row with " , ". For example, rows 15 and 22 give "15
        /// , 22".
        /// </summary>
        private void OkClickProcess(Button btn)
        {
            if (btn != null && btn.Tag != null)
            {
                var bfd = (BFD)btn.Tag;
                var _dSource = _dexph.GetBodyDataSource(bfd).ToList();
                if (_dSource != null && _dSource.Count > 0)
                {

                    // With nothing selected, a message is shown and the picker stays open.
                    if (_dSource.Any(x => x.GetBooleanTValue("Select")))
                    {
                        var sData = _dSource.Where(x => x.GetBooleanTValue("Select")).ToList();
                        string transIds = string.Empty;
                        foreach (var v in sData)
                        {
                            if (v.GetBooleanTValue("Select"))
                            {
                                // Selected rows whose TransId is null are left out of the list.
                                if (v.GetStringTValue("TransId") != null)
                                {
                                    if (string.IsNullOrEmpty(transIds))
                                    {
                                        transIds += v.GetStringTValue("TransId").ToString();
                                    }
                                    else
                                    {
                                        transIds = transIds + " , " + v.GetStringTValue("TransId").ToString();
                                    }
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(psData.FillingQuery))
                        {
                            string query = psData.FillingQuery;
                            string[] arr = Regex.Split(query, "@@#");
                            if (arr != null && arr.Count() > 0)
                            {
                                for (int i = 0; i < arr.Count(); i++)
                                {
                                    if (query.Contains("@@#" + arr[i] + "@@#"))
                                    {
                                        string value = string.Empty;
                                        if (arr[i].Equals("PendingTypeId"))
                                            value = psData.PendingTypeId.ToString();
                                        else if (arr[i].Equals("TransId"))
                                            value = transIds;
                                        else
                                        {
                                            FTransValuesData data = _configData._headerData.GetValue(arr[i]);
                                            if (data != null)
                                            {
                                                if (data.TValue != null)
                                                {
                                                    FV2DesignerHelper fdh = new FV2DesignerHelper();
                                                    value = fdh.GetValueForFilling(data.DataType, data.TValue).ToString().Replace("'", "''");
                                                }
                                            }
                                        }

                                        query = query.Replace("@@#" + arr[i] + "@@#", value).Trim();
                                    }
                                }
                            }
                            var dt = new TalleTor.Helpers.GetDataBaseResultHelper().GetDataTableByQuery(query);
                            if (dt != null)
                            {
                                FIDevExpHelper fhelper = new FIDevExpHelper();
                                _tvp.HeaderFillingProcess(dt, _configData);
                                long longTransIds = 0;
                                // The parse succeeds only for a single selection. "15 , 22" fails
                                // and leaves longTransIds at 0.
                                long.TryParse(transIds, out longTransIds);
                               // The target body is cleared first, so the picked rows replace
                               // whatever was there.
                               fhelper.ClearBodyDataSource(_bfd);

                                BodyFilling(dt, _bfd, 0, longTransIds, TypeOfInterface.CustomPendingsFilling.ToString());
                                _tvp.CalculateBodyFunctions(_configData);
                               fhelper.UpdateBodySummaryData(_bfd);
                                if (_baseTrans != null)
                                    _baseTrans.BillValueCalculation(_bfd, string.Empty);
                            }
                            // The picker closes only when a filling query exists; without one it
                            // stays open.
                            pendingwin.Close();

                        }
                    }
                    else
                        new CustomMessageBox(TalleTor.LandevelEnums.MessageType.OK, "Please Select Atleast one row.").ShowDialog();


                }
            }

        }

        /// <summary>
        /// For each row it starts from the grid's default dictionary and adds RefRNo and RNo as
        /// decimals set to 0. It then copies every result column, lets the base transaction apply
        /// body values and adds the row to the grid. A row's id comes from its own TransId column
        /// when there is one; otherwise every row gets transId. Nothing is added when dt is null or
        /// empty.
        /// </summary>
        public void BodyFilling(DataTable dt, BFD bfd, int tabId, long transId, string typeofInterface)
        {
            long tId = transId;
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int iRow = 0; iRow < dt.Rows.Count; iRow++)
                {

                    //Below I have created data source dictionary for body items source
                    FTransDynamicData objData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                    objData.AddMemberToDict(FColumnNames.RefRNo.ToString(), FDataTypes.DECIMAL.ToString(), 0);
                    objData.AddMemberToDict(FColumnNames.RNo.ToString(), FDataTypes.DECIMAL.ToString(), 0);
                    if (dt.Columns.Contains("TransId"))
                        tId = Convert.ToInt64(dt.Rows[iRow]["TransId"]);
                    for (int iCol = 0; iCol < dt.Columns.Count; iCol++)
                    {
                        DataColumn column = dt.Columns[iCol];
                        objData.AssignKeyValue(column.ColumnName, dt.Rows[iRow][column]);

                    }
                    if (_baseTrans != null)
                    {
                            _baseTrans.BodyValuesFilling(bfd, objData, tId, tabId, typeofInterface, _configData);

                    }
                    _dexph.AddItemsToSource(bfd, objData);
                }


            }
        }

        private void dg_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers rows from 1, so index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        public void Dispose()
        {
        }
    }
}
