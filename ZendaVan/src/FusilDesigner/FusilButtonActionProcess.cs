/*
 * Runs the filling action behind a designer button whose column carries custom filling data. It
 * first checks the button's optional validation function against the header values. If that
 * passes, it loads the filling queries linked to the button action and puts header values into
 * their @@#name@@# placeholders. Each query is then run and its result sent to the header or to a
 * body grid, chosen by the filling tab name, and bill values are recalculated through the shared
 * base transaction. If validation fails with a message, the message is shown and header and body
 * are cleared; the message field carries that text from CheckButtonValidation back to the caller.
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

namespace ZendaVan.FusilDesigner
{
    public class FusilButtonActionProcess:IDisposable
    {
        /// <summary>
        /// Shared transaction object, which may be null, so every BillValueCalculation call here
        /// first checks it.
        /// </summary>
        private FusilBaseTrans _baseTrans;
        /// <summary>
        /// Set only when a validation function is configured and run, so after a call without
        /// validation it still holds the text from an earlier check.
        /// </summary>
        private string message;
        public FusilButtonActionProcess(FusilBaseTrans baseTrans)
        {
            _baseTrans = baseTrans;
        }

        /// <summary>
        /// Joins the action-data table to the filling-query table on FillingQueryId and returns one
        /// entry per row found, each copying the button name, tab name and action id from fData.
        /// menuItemId is not used in the query. With no rows the list is empty, never null.
        /// </summary>
        private List<FusilCustomFillingData> GetCustomFillingData(FusilCustomFillingData fData,int menuItemId)
        {
            var cfData = new List<FusilCustomFillingData>();
            string query = " select b.Query as FillingQuery, a.FillingTabName as FillingTabName from dbo." + FTables.FusilButtonActionData.ToString() + " a "
                + "join dbo." + FTables.FusilButtonFillingQuery.ToString() + " b on a.FillingQueryId = b.FillingQueryId " 
                +"Where ButtonActionId= "+fData.ButtonActionId.ToString();

            var dt = new TalleTor.Helpers.GetDataBaseResultHelper().GetDataTableByQuery(query);

            if (dt != null && dt.Rows.Count > 0)
            {
                for (int iRow = 0; iRow < dt.Rows.Count; iRow++)
                {
                    FusilCustomFillingData objData = new FusilCustomFillingData();
                    objData.ButtonName = fData.ButtonName;
                    objData.TabName = fData.TabName;
                    // A missing column leaves that property at its default instead of throwing.
                    if (dt.Columns.Contains("FillingTabName"))
                        objData.FillingTabName = dt.Rows[iRow]["FillingTabName"].ToString();
                    if (dt.Columns.Contains("FillingQuery"))
                        objData.FillingQuery = dt.Rows[iRow]["FillingQuery"].ToString();
                    objData.ButtonActionId = fData.ButtonActionId;
                    cfData.Add(objData);
                }
            }
            return cfData;
        }

        /// <summary>
        /// Reads ButtonValidation for the action. An empty value or "0" means no validation, so the
        /// result stays true. Otherwise the value is taken as a function id, the function's
        /// parameter names are prepared, and the validation helper decides the result and supplies
        /// the message.
        /// </summary>
        private bool CheckButtonValidation(FusilCustomFillingData fcData,FTransDynamicData headerData)
        {
            bool result = true;
            string query = "select a.ButtonValidation as ButtonValidation from dbo.FusilButtonActionProperties a where ButtonActionId = "+fcData.ButtonActionId.ToString();

            string value = new TalleTor.Helpers.GetDataBaseResultHelper().GetResultFromDB(query);
            if(!string.IsNullOrEmpty(value) && !value.Equals("0"))
            {
                long functionId = 0;
                // A value that does not parse leaves functionId at 0.
                long.TryParse(value, out functionId);

                var fData = new UserTransHelper().GetFunctionDataById(functionId);
                string[] parameters = null;
                if (!string.IsNullOrEmpty(fData.FunctionParameter))
                {
                    var par = fData.FunctionParameter.Split(',');
                    if (par != null && par.Count() > 0)
                    {
                        // The array has one slot per comma-separated entry, and empty entries
                        // leave null in their slot so positions stay aligned. For example,
                        // "xyzAmount,,xyzRate" gives ["Amount", null, "Rate"]. An entry shorter
                        // than three characters makes Remove throw.
                        parameters = new string[par.Count()];
                        int index = 0;
                        foreach (var v in par)
                        {
                            if (!string.IsNullOrEmpty(v))
                            {
                                string colName = v.Remove(0, 3); // remove the three-character prefix
                                parameters[index] = colName;
                            }
                            index++;
                        }
                    }
                }
                FusilTransValidationHelper fvh = new FusilTransValidationHelper();
                // headerData is passed as both data arguments.
                result = fvh.CheckValidationColumns(parameters, fData.FunctionName, fData.FunctionCode, headerData,headerData);
                this.message = fvh.message;
            }

            return result;
        }
        /// <summary>
        /// Entry point for a button click; it only acts when the column's Tag is
        /// FusilCustomFillingData.
        /// </summary>
        public void FusilButtonActionFillingProcess(TransColumnPropertiesData columnData,FTransFeaturesData configData,int menuItemId)
        {
            if(columnData.Tag != null && columnData.Tag is FusilCustomFillingData)
            {
                var fcData = (FusilCustomFillingData)columnData.Tag;

                if (CheckButtonValidation(fcData, configData._headerData))
                {
                    var cfData = GetCustomFillingData(fcData, menuItemId);
                    if (cfData != null && cfData.Count > 0)
                    {
                        for (int ifd = 0; ifd < cfData.Count; ifd++)
                        {
                            if (!string.IsNullOrEmpty(cfData[ifd].FillingQuery))
                            {
                                string query = cfData[ifd].FillingQuery;
                                // Splitting on the marker gives alternating literal text and
                                // names. A piece is replaced only when it appears wrapped in
                                // markers, so literal pieces are skipped. For example, "select *
                                // from T where Id=@@#PartyId@@#" splits into ["select * from T
                                // where Id=", "PartyId", ""], and only "PartyId" is replaced.
                                string[] arr = Regex.Split(query, "@@#");
                                if (arr != null && arr.Count() > 0)
                                {
                                    foreach (var str in arr)
                                    {
                                        if (query.Contains("@@#" + str + "@@#"))
                                        {

                                            string value = string.Empty;
                                            FTransValuesData fData = configData._headerData.GetValue(str);
                                            if (fData != null)
                                            {
                                                if (fData.TValue != null)
                                                {
                                                    FV2DesignerHelper fdh = new FV2DesignerHelper();
                                                    // Single quotes are doubled so the value can sit
                                                    // inside a quoted SQL literal.
                                                    value = fdh.GetValueForFilling(fData.DataType, fData.TValue).ToString().Replace("'", "''");
                                                }
                                            }
                                            // An empty value leaves the placeholder, markers
                                            // included, in the query.
                                            if (!string.IsNullOrEmpty(value))
                                            {
                                                query = query.Replace("@@#" + str + "@@#", value).Trim();
                                            }
                                        }
                                    }
                                }
                                var dt = new TalleTor.Helpers.GetDataBaseResultHelper().GetDataTableByQuery(query);
                                if (dt != null && dt.Rows.Count>0)
                                {
                                    FillingOfGivenValues(cfData[ifd].FillingTabName, configData, dt, string.Empty);
                                    
                                }
                            }
                        }
                        // Runs after all queries and recalculates every body grid, not only the
                        // ones that were filled.
                        for(int ibd = 0; ibd < configData.BfdList.Count; ibd++)
                        {
                            if(_baseTrans!=null)
                                _baseTrans.BillValueCalculation(configData.BfdList[ibd], string.Empty);
                        }
                    }
                }
                else
                {
                    // The dialog and the clearing happen only when there is a message; a failed
                    // check with no message does nothing.
                    if(this.message!=null && !string.IsNullOrEmpty(message))
                    {
                        new CustomMessageBox(TalleTor.LandevelEnums.MessageType.OK, message).ShowDialog();
                        new FusilDesignerHelper().HeaderClearProcess(configData);
                        new FusilDesignerHelper().BodyClearProcess(configData);
                    }

                }
            }
            
        }
        /// <summary>
        /// Routes a result table by the tab name's first letter. "H" goes to the header and "B" to
        /// the body grids whose address equals the full tab name; an empty name also goes to the
        /// header. Any other prefix, or a "B" name with no matching grid, does nothing.
        /// </summary>
        public void FillingOfGivenValues(string tabName,FTransFeaturesData configData,DataTable dt,string typeofInterface)
        {
            if (!string.IsNullOrEmpty(tabName))
            {
                if (tabName.StartsWith("H"))
                {
                    new FusilTransViewProcess(_baseTrans).HeaderFillingProcess(dt, configData);
                }
                else if (tabName.StartsWith("B"))
                {
                    var bfdList = configData.BfdList.Where(x => x.address.Equals(tabName)).ToList();
                    
                    if (bfdList != null && bfdList.Count > 0)
                    {
                        long transId = 0;
                        if (dt.Columns.Contains("TransId"))
                            transId = Convert.ToInt64(dt.Rows[0]["TransId"]);
                        int rowCount = new FusilDesignerHelper().GetRowsCountOfBody(bfdList[0]);

                        // An empty grid is cleared and filled through the pending-setoff
                        // BodyFilling, while a grid that already has rows gets the new rows
                        // appended. Either way the first matching grid's summary, the body
                        // functions and its bill values are recalculated afterwards.
                        if (rowCount == 0)
                        {
                            new FIDevExpHelper().ClearBodyDataSource(bfdList[0]);
                            new FusilCustomPendingSetoffProcess(_baseTrans).BodyFilling(dt, bfdList[0], 0, transId, typeofInterface);
                        }
                        else
                        {
                            new FusilTransViewProcess(_baseTrans).AppendBodyValuesToList(dt, bfdList[0], transId, 0);
                        }
                        new FIDevExpHelper().UpdateBodySummaryData(bfdList[0]);
                        new FusilTransViewProcess(_baseTrans).CalculateBodyFunctions(configData);
                        if (_baseTrans != null)
                            _baseTrans.BillValueCalculation(bfdList[0], string.Empty);
                    }
                }

            }
            else
            {
                new FusilTransViewProcess(_baseTrans).HeaderFillingProcess(dt, configData);
            }
        }

        
        public void Dispose()
        {
        }
    }
}
