/*
 * Runs a button's configured filling query and copies the result into a transaction's header
 * fields or body grid. LandevelButtonActionProcess reads the button from the column's Tag and
 * loads its stored query and target tab name through GetCustomFillingData. It then swaps each
 * @@#Column@@# token for the current header value, runs the query, and passes the resulting table
 * to FillingOfGivenValues. That method routes by the target name: header tabs, body grids (rebuilt
 * when empty, otherwise overwritten row by row), or every header group when no target is set. Each
 * filled body row is recalculated by the formula helper before the grid summary is refreshed.
 */
using TalleTor.DataModel;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using ZendaVan.BriroRen.Helpers;
using System.Windows;

namespace ZendaVan.BriroRen.TransHelper
{
    public struct LandevelCustomFillingHelper
    {

        /// <summary>
        /// Builds a list with at most one entry, taken from the first row of the
        /// LandevelButtonAction rows for this menu item and button name. It returns an empty list
        /// when no row matches. FillingTabName and FillingQuery are read only if those columns
        /// exist, so either may stay unset.
        /// </summary>
        private List<LandevelCustomFillingData> GetCustomFillingData(LandevelCustomFillingData fData, int menuItemId)
        {
            List<LandevelCustomFillingData> filData = new List<LandevelCustomFillingData>();
            // Single quotes in the button name are doubled so the name stays inside its SQL string
            // literal. A null name becomes an empty string.
            string filDataQry = " select FillingQuery, FillingTabName  from dbo." + FTables.LandevelButtonAction.ToString() + ""
                                                 + " where MenuItemId = " + menuItemId + " and ButtonName = '" + (fData.ButtonName ?? string.Empty).Replace("'", "''") + "'";
            GetDataBaseResultHelper getDataBaseResultHelper = new GetDataBaseResultHelper();
            var filDt = getDataBaseResultHelper.GetDataTableByQuery(filDataQry);

            if (filDt != null && filDt.Rows.Count > 0)
            {
                var filRowButt = new LandevelCustomFillingData();
                filRowButt.ButtonName = fData.ButtonName;
                filRowButt.TabName = fData.TabName;

                if (filDt.Columns.Contains("FillingTabName")) filRowButt.FillingTabName = filDt.Rows[0]["FillingTabName"].ToString();
                if (filDt.Columns.Contains("FillingQuery")) filRowButt.FillingQuery = filDt.Rows[0]["FillingQuery"].ToString();
                
                filData.Add(filRowButt);
            }
            return filData;

        }

        public void LandevelButtonActionProcess(TransColumnPropertiesData columnData, TransFeaturesData configData, int menuItemId)
        {
            // Does nothing unless the column's Tag holds a LandevelCustomFillingData.
            if (columnData.Tag != null && columnData.Tag is LandevelCustomFillingData)
            {
                LandevelCustomFillingData dataButton = (LandevelCustomFillingData)columnData.Tag;
               
                var customFillingList = GetCustomFillingData(dataButton, menuItemId);
                if (customFillingList != null && customFillingList.Count > 0)
                {
                    for (int j= 0; j < customFillingList.Count; j++)
                    {
                        string queryValues = string.Empty;
                        if (!string.IsNullOrEmpty(customFillingList[j].FillingQuery))
                        {
                            queryValues = customFillingList[j].FillingQuery; 
                            // Splitting on the marker yields both the SQL text and the token
                            // names. For example, "select * from T where A=@@#Code@@#" gives
                            // "select * from T where A=", "Code" and "". Only pieces that appear
                            // wrapped by markers on both sides are treated as tokens below.
                            var injParams = Regex.Split(queryValues, "@@#");
                            if (injParams != null && injParams.Count() > 0)
                            {

                                // Flattens the columns of every header group, so a token can name
                                // a column from any header tab.
                                var colsList = configData.TransHeaderColsList.SelectMany(x => x.headerColsList).ToArray();
                                
                                foreach (string paramValueToBeRepld in injParams)
                                {
                                    if (queryValues.Contains("@@#" + paramValueToBeRepld + "@@#"))
                                    {
                                        var updatedValue = string.Empty;
                                        // If no header column has the token's name, updatedValue
                                        // stays empty and the token is removed from the query. The
                                        // result is also trimmed after every replacement.
                                        var newColProper = colsList.Where(x => x.ColumnName.Equals(paramValueToBeRepld)).ToArray();

                                        if (newColProper != null && newColProper.Count() > 0)
                                        {
                                            updatedValue = new OtherFunHelper().GetValueByType(newColProper[0].DataType, newColProper[0].ColumnName, configData._headerData);
                                        }
                                        queryValues = queryValues.Replace("@@#" + paramValueToBeRepld + "@@#", updatedValue).Trim();
                                    }
                                }
                            }
                            // The query runs even when it had no tokens. A null result table skips
                            // the filling step.
                            var FillingDataTable = new GetDataBaseResultHelper().GetDataTableByQuery(queryValues);
                            if (FillingDataTable != null)
                            {
                                FillingOfGivenValues(customFillingList[j].FillingTabName, configData, FillingDataTable);
                            }
                        }
                    }
                }

            }
        }

        public void FillingOfGivenValues(string tabName, TransFeaturesData configData, DataTable dt)
        {

            if (!string.IsNullOrEmpty(tabName))
            {
                // The first letter of the target name picks the route. "H..." fills header groups
                // whose address equals the name, and "B..." fills the body grid with that address.
                // Any other non-empty name fills nothing, while a null or empty name falls through
                // to ByDefaultFillingHeader.
                if (tabName.StartsWith("H"))
                {
                    HeaderFillingProcess(dt, configData, tabName);
                }
                else if (tabName.StartsWith("B"))
                {
                    List<TransBodyFeaturesData> bodyFeaturesData = configData.TransBodyColsList.Where(x => (x.address.Equals(tabName))).ToList();
                    if (bodyFeaturesData != null && bodyFeaturesData.Count > 0)
                    {
                        // An empty grid is rebuilt from every returned row. A grid that already
                        // has rows keeps its row count and only has its existing rows overwritten.
                        if (bodyFeaturesData[0].dgBody._bodyDataSource.Count() == 0)
                        {
                            BodyFilling(dt, bodyFeaturesData[0], configData._headerData);
                        }
                        else
                        {
                            AppendBodyValuesToList(dt, bodyFeaturesData[0]);
                        }
                        // Runs after both the rebuild and the overwrite paths. BodyFilling has
                        // already refreshed the summary through TransHelpers on its path.
                        bodyFeaturesData[0].dgBody.UpdateSummaryData(bodyFeaturesData[0]);
                    }
                }
            }
            else
            {
                ByDefaultFillingHeader( dt,  configData,  tabName);
            }
        }
        /// <summary>
        /// Overwrites cells of existing body rows by position. Result row n goes to grid row n, and
        /// extra result rows are dropped. For example, 5 result rows against 3 grid rows update
        /// only rows 0 to 2.
        /// </summary>
        internal void AppendBodyValuesToList(DataTable dt, TransBodyFeaturesData bfd)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int rCount = 0; rCount < dt.Rows.Count; rCount++)
                {
                    if (bfd.dgBody._bodyDataSource.Count() > rCount)
                    {
                        for (int colCount = 0; colCount < dt.Columns.Count; colCount++)
                        {
                            DataColumn dc = dt.Columns[colCount];
                            // When the grid defines no body columns, no cell of the row is
                            // written, but formulas are still recalculated for it.
                            if (bfd.bodyColsList.Count() > 0)
                            {
                                var bColList = bfd.bodyColsList.Where(x => x.ColumnName.Equals(dc.ColumnName)).ToArray();
                                if (bColList != null && bColList.Count() > 0)
                                {
                                    // A known body column goes through the typed fill helper. An
                                    // unknown result column is stored as a raw key/value on the
                                    // row.
                                    new OtherFunHelper().HeaderFillingProcess(bColList[0], dt.Rows[rCount][dc].ToString(), bfd.dgBody._bodyDataSource[rCount]);
                                }
                                else
                                {
                                    bfd.dgBody._bodyDataSource[rCount].AssignKeyValue(dc.ColumnName, dt.Rows[rCount][dc]);
                                }
                            }

                        }
                        LandevelTransHelper fHelper = new LandevelTransHelper();
                        fHelper.FormulaCalculation(bfd.dgBody._bodyDataSource[rCount], bfd.bodyColsList.ToArray());
                    }
                }
            }
        }
        /// <summary>
        /// Uses only the first result row. Each result column goes to the first header column with
        /// the same name found across all header groups.
        /// </summary>
        private void ByDefaultFillingHeader(DataTable dt, TransFeaturesData configData, string tabName)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int colCount = 0; colCount < dt.Columns.Count; colCount++)
                {
                    DataColumn dc = dt.Columns[colCount];
                    if (configData.TransHeaderColsList.Count() > 0)
                    {
                        var hColList = configData.TransHeaderColsList.SelectMany(y => y.headerColsList.Where(z => z.ColumnName.Equals(dc.ColumnName))).ToArray();
                        if (hColList != null && hColList.Count() > 0)
                        {
                            new OtherFunHelper().HeaderFillingProcess(hColList[0], dt.Rows[0][dc].ToString(), configData._headerData);
                        }
                    }
                }

            }
        }
        private void HeaderFillingProcess(DataTable dt, TransFeaturesData configData, string tabName)
        {
            if (!string.IsNullOrEmpty(tabName))
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int colCount = 0; colCount < dt.Columns.Count; colCount++)
                    {
                        DataColumn dc = dt.Columns[colCount];
                        if (configData.TransHeaderColsList.Count() > 0)
                        {
                            // Unlike the default fill, only header groups whose address equals
                            // tabName are searched, and only the first result row is used.
                            var hColList = configData.TransHeaderColsList.Where(x => x.address.Equals(tabName)).SelectMany(y => y.headerColsList.Where(z => z.ColumnName.Equals(dc.ColumnName))).ToArray();
                            if (hColList != null && hColList.Count() > 0)
                            {
                                new OtherFunHelper().HeaderFillingProcess(hColList[0], dt.Rows[0][dc].ToString(), configData._headerData);
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Replaces the grid's rows with one new row per result row. An empty or null table leaves
        /// the existing rows untouched, because Clear is inside the row-count check.
        /// </summary>
        internal void BodyFilling(DataTable dt, TransBodyFeaturesData bfd, TransDynamicData headerData)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                bfd.dgBody._bodyDataSource.Clear();
                for (int rCount = 0; rCount < dt.Rows.Count; rCount++)
                {

                    // Each new row is created from the grid's shared _bodyDict and starts with
                    // RefRNo and RNo set to 0.
                    var bodyData = new TransDynamicData(bfd.dgBody._bodyDict);
                    bodyData.AddMemberToDict(FColumnNames.RefRNo.ToString(), 0);
                    bodyData.AddMemberToDict(FColumnNames.RNo.ToString(), 0);
                    for (int colCount = 0; colCount < dt.Columns.Count; colCount++)
                    {
                        DataColumn dc = dt.Columns[colCount];
                        if (bfd.bodyColsList.Count() > 0)
                        {
                            var bColList = bfd.bodyColsList.Where(x => x.ColumnName.Equals(dc.ColumnName)).ToArray();
                            if (bColList != null && bColList.Count() > 0)
                            {
                                new OtherFunHelper().HeaderFillingProcess(bColList[0], dt.Rows[rCount][dc].ToString(), bodyData);
                            }
                            else
                            {
                                bodyData.AssignKeyValue(dc.ColumnName, dt.Rows[rCount][dc]);
                            }
                            
                        }
                    }

                    LandevelTransHelper fHelper = new LandevelTransHelper();
                    // Formulas are applied after every result column is set, so computed columns
                    // can use the filled values. The row is only added to the grid afterwards.
                    fHelper.FormulaCalculation(bodyData, bfd.bodyColsList.ToArray());
                    bfd.dgBody._bodyDataSource.Add(bodyData);
                }
                TransHelpers transH = new TransHelpers();
                // Refreshes the summary once, after all rows are added, rather than once per row.
                transH.UpdateSummaryData(bfd);
            }
        }
    }
}
