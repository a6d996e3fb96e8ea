/*
 * Opens a modal popup for a designer button action and builds its header and body grids from a
 * JSON design stored under the action's ButtonActionId. It pre-fills the popup by running stored
 * filling queries whose @@#name@@# markers are replaced with header values. On Ok it copies the
 * popup's first body grid into the caller's first body grid.
 * LandevelPopupButtonActionDesignProcess is the entry point; it stores the caller's config in
 * _mainConfigData before ShowPopupWindow runs GetButtonActionDesign, GetPopupDesignProcess and
 * FillingQueryProcess in that order. btnOk_Click reads _mainConfigData, so it relies on the entry
 * point having run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using Newtonsoft.Json.Linq;

namespace ZendaVan.LandevelDesigner
{
    public class LandevelPopupWindowProcess : IDisposable
    {
        LandevelBaseTrans _baseTrans;
        /// <summary>
        /// The popup's own design control, set in ShowPopupWindow before filling starts, so
        /// LandevelButtonActionProcess fills the popup rather than the caller's form.
        /// </summary>
        LandevelBaseTrans _windowbaseTrans;
        /// <summary>
        /// The caller's configuration, replaced only when a button with a positive ButtonActionId
        /// is opened; btnOk_Click appends accepted rows to its first body grid.
        /// </summary>
        FTransFeaturesData _mainConfigData;


        public LandevelPopupWindowProcess(LandevelBaseTrans baseTrans)
        {
            this._baseTrans = baseTrans;
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// Returns one entry per filling query joined to the button action. Each entry copies
        /// ButtonName, TabName and ButtonActionId from fData and takes FillingTabName and
        /// FillingQuery from its row.
        /// </summary>
        private List<LandevelPopButtonActionData> GetCustomFillingData(LandevelPopButtonActionData fData, int menuItemId)
        {
            List<LandevelPopButtonActionData> retVal = new List<LandevelPopButtonActionData>();
            string query = "select b.FillingQueryId as FillingQueryId, " +
                        $"c.Query as FillingQuery, " +
                        $"b.FillingTabName as FillingTabName " +
                        $"from dbo.{FTables.LandevelButtonActionData} b " +
                        $"join dbo.LandevelButtonFillingQuery c on b.FillingQueryId = c.FillingQueryId " +
                        " where b.ButtonActionId = " + fData.ButtonActionId.ToString();

            DataTable dtResult = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            // A null or empty table leaves the list empty, so FillingQueryProcess then runs
            // nothing.
            if (dtResult != null && dtResult.Rows.Count > 0)
            {
                for (int i = 0; i < dtResult.Rows.Count; i++)
                {
                    LandevelPopButtonActionData tempData = new LandevelPopButtonActionData();
                    tempData.ButtonName = fData.ButtonName;
                    tempData.TabName = fData.TabName;
                    // When a column is absent from the result, that field keeps its default value
                    // instead of throwing on the row lookup.
                    if (dtResult.Columns.Contains("FillingTabName"))
                        tempData.FillingTabName = dtResult.Rows[i]["FillingTabName"].ToString();
                    if (dtResult.Columns.Contains("FillingQuery"))
                        tempData.FillingQuery = dtResult.Rows[i]["FillingQuery"].ToString();
                    tempData.ButtonActionId = fData.ButtonActionId;
                    retVal.Add(tempData);
                }
            }
            return retVal;
        }

        internal void LandevelPopupButtonActionDesignProcess(TransColumnPropertiesData columnData, FTransFeaturesData configData, int menuItemId)
        {

            // The column's Tag must hold a LandevelPopButtonActionData or this cast throws. An id
            // of zero or less opens no popup and leaves _mainConfigData as it was.
            LandevelPopButtonActionData fData = (LandevelPopButtonActionData)columnData.Tag;
            if (fData.ButtonActionId > 0)
            {
                _mainConfigData = configData;
                ShowPopupWindow(fData, menuItemId, configData._headerData);
            }
        }

        private void ShowPopupWindow(LandevelPopButtonActionData fcData, int menuItemId, FTransDynamicData mainHeaderData)
        {
            // Order matters here: the design must be built and laid out on the control before
            // FillingQueryProcess writes query results into its grids.
            LandevelButtonActionDesignUC baUser = new LandevelButtonActionDesignUC();
            _windowbaseTrans = baUser;
            FTransFeaturesData btnconfigData = GetButtonActionDesign(fcData, baUser);
            baUser.GetPopupDesignProcess(btnconfigData);

            FillingQueryProcess(fcData, btnconfigData, menuItemId, mainHeaderData);

            LandevelWindow fWindow = new LandevelWindow(baUser, "Ok", "Close", fcData.ButtonName);
            fWindow.Height = 500;
            fWindow.Width = 500;
            // The popup's config travels on the Ok button's Tag, so the click handler reads this
            // popup's grids and not shared state. ShowDialog blocks until the window closes.
            fWindow.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            fWindow.btnOk.Tag = btnconfigData;
            fWindow.ShowDialog();
        }

        /// <summary>
        /// Does nothing unless both the popup and the caller have at least one body grid. Only
        /// BfdList[0] of each side is used.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Button obj = sender as Button;
            if (obj != null && obj.Tag != null && obj.Tag is FTransFeaturesData)
            {
                FTransFeaturesData btnData = (FTransFeaturesData)obj.Tag;
                if (btnData.BfdList.Count > 0)
                {
                    if (_mainConfigData.BfdList.Count > 0)
                    {
                        int TotalRows = new LandevelDesignerHelper().GetRowsCountOfBody(_mainConfigData.BfdList[0]);

                        // With no existing rows the main grid is cleared without asking. Otherwise
                        // the user chooses; answering No keeps the old rows and appends the new
                        // ones after them.
                        if (TotalRows == 0)
                        {
                            //Clear the old result coz, all cells are empty
                            _mainConfigData.BfdList[0].dgBody._bodyDataSource.Clear();
                        }
                        else
                        {
                            //Confirm whether the window has to remove all old... then it will retain
                            CustomMessageBox cmBox = new CustomMessageBox(MessageType.Confirmation, "Do you want to clear the data?", "Yes", "No");
                            cmBox.ShowDialog();
                            if(cmBox.OKClicked)
                            {
                                //Clear the old result
                                _mainConfigData.BfdList[0].dgBody._bodyDataSource.Clear();
                            }
                        }


                        // Each popup row becomes a fresh main row built from the main grid's
                        // default dictionary, with values copied column by column by name. For
                        // example, with popup rows 1 to 3 and required column A failing
                        // CheckTValue on row 2, only rows 1 and 3 are appended.
                        for (int i = 0; i < btnData.BfdList[0].dgBody._bodyDataSource.Count(); i++)
                        {
                            FTransDynamicData row = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_mainConfigData.BfdList[0].dgBody._bodyDict));
                            bool blnRequired = true;

                            for (int j = 0; j < btnData.BfdList[0].bodyColsList.Count; j++)
                            {
                                FTransValuesData tData = btnData.BfdList[0].dgBody._bodyDataSource[i].GetValue(btnData.BfdList[0].bodyColsList[j].ColumnName);

                                // A null value skips the required check, so a missing value alone
                                // never rejects the row; a row is rejected only when CheckTValue
                                // returns false.
                                if (tData != null)
                                {
                                    if (btnData.BfdList[0].bodyColsList[j].IsRequired)
                                        blnRequired = btnData.BfdList[0].dgBody._bodyDataSource[i].CheckTValue(tData);
                                }
                                // On rejection the remaining columns are not copied, and the
                                // half-filled row is discarded by the check below.
                                if (!blnRequired)
                                {
                                    break;
                                }
                                row.AssignKeyValue(btnData.BfdList[0].bodyColsList[j].ColumnName, tData);
                            }
                            if (blnRequired)
                                _mainConfigData.BfdList[0].dgBody._bodyDataSource.Add(row);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Runs every filling query stored for the button. It substitutes header values into each
        /// query, executes it, and passes non-empty results to FillingOfGivenValues with the
        /// query's target tab.
        /// </summary>
        private void FillingQueryProcess(LandevelPopButtonActionData fcData, FTransFeaturesData btnconfigData, int menuItemId, FTransDynamicData mainHeaderData)
        {
            List<LandevelPopButtonActionData> fPopData = GetCustomFillingData(fcData, menuItemId);
            if (fPopData != null && fPopData.Count > 0)
            {
                for (int i = 0; i < fPopData.Count; i++)
                {
                    if (!string.IsNullOrEmpty(fPopData[i].FillingQuery))
                    {
                        string headColumns = fPopData[i].FillingQuery;
                        // Splitting on the marker yields both the plain text and the names between
                        // markers. For "select * from T where Id = @@#CustId@@#" the pieces are
                        // "select * from T where Id = ", "CustId" and "". Only "CustId" appears
                        // wrapped in markers, so only it is treated as a name.
                        string[] chars = Regex.Split(headColumns, "@@#");
                        if (chars != null && chars.Count() > 0)
                        {
                            foreach (string o in chars)
                            {
                                if (headColumns.Contains("@@#" + o + "@@#"))
                                {
                                    string strResult = string.Empty;
                                    // The caller's header takes precedence; the popup's own header
                                    // is consulted only when the caller has no such field.
                                    FTransValuesData tData = mainHeaderData.GetValue(o);
                                    if(tData==null) tData = btnconfigData._headerData.GetValue(o);
                                    if (tData != null && tData.TValue != null)
                                    {
                                        // The value is converted by its data type, and single
                                        // quotes are doubled so it fits inside an SQL string
                                        // literal. With CustId holding 42 the query becomes
                                        // "select * from T where Id = 42".
                                        strResult = new FV2DesignerHelper().GetValueForFilling(tData.DataType, tData.TValue).ToString().Replace("'", "''");
                                    }
                                    // An empty converted value leaves the marker text in the query
                                    // unchanged.
                                    if (!string.IsNullOrEmpty(strResult))
                                    {
                                        headColumns = headColumns.Replace("@@#" + o + "@@#", strResult).Trim();
                                    }
                                }
                            }
                        }
                        // The query runs even if some markers were left unreplaced.
                        DataTable dtResult = new GetDataBaseResultHelper().GetDataTableByQuery(headColumns);
                        if (dtResult != null && dtResult.Rows.Count > 0)
                        {  
                            new LandevelButtonActionProcess(_windowbaseTrans).FillingOfGivenValues(fPopData[i].FillingTabName,
                                btnconfigData,
                                dtResult,
                                string.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the stored design rows as JSON; each row's Design property holds an object with
        /// Header, BodyPro and Body sections. Header and Body are read without a null check, so the
        /// stored design must contain both, while BodyPro may be absent. Header columns become
        /// HeaderColsList. Body columns are grouped by their tab into one BFD per tab, and BFDs
        /// from every row are appended to BfdList.
        /// </summary>
        public FTransFeaturesData GetButtonActionDesign(LandevelPopButtonActionData fData, IFContextMenu icontextMenu)
        {
            FTransFeaturesData retVal = new FTransFeaturesData(0);
            string strQuery = "select Design as Design from dbo.LandevelButtonActionDesign" + 
                "  where ButtonActionId = " + fData.ButtonActionId.ToString();
            string strResult = new DBHelper().GetJSONResult(strQuery);

            if (!string.IsNullOrEmpty(strResult))
            {
                JArray dict = JArray.Parse(strResult);
                foreach (var item in dict)
                {
                    foreach (JToken token in item)
                    {
                        JProperty jProp = (JProperty)token;
                        if (jProp.Name.Equals("Design"))
                        {
                            JObject json = new JSONHelper().GetJObjectByString(jProp.Value.ToString());
                            JToken jDesign = json["Design"];

                            JToken jHeader = json["Header"];
                            if (jHeader.Type == JTokenType.Object)
                            {
                                JToken jHeadData = json.SelectToken("Header.HeaderData");
                                if (jHeadData != null)
                                {
                                    retVal.HeaderColsList = GetConfigColsList(jHeadData);
                                }
                            }


                            List<LandevelButtonPopupBodyDesignPropertiesData> bodyProData = new List<LandevelButtonPopupBodyDesignPropertiesData>();
                            JToken jBodyPro = json["BodyPro"];
                            // A missing BodyPro section leaves the list empty, so every grid keeps
                            // its default row, footer and tab-name settings.
                            if (jBodyPro != null && jBodyPro.Type == JTokenType.Object)
                            {
                                JToken jBodyProData = json.SelectToken("BodyPro.BodyProperties");
                                if (jBodyProData != null)
                                {
                                    bodyProData = GetBodyPropertiesList(jBodyProData);
                                }
                            }

                            JToken jBody = json["Body"];
                            if (jBody.Type == JTokenType.Object)
                            {
                                JToken jBodyData = json.SelectToken("Body.BodyData");
                                if (jBodyData != null)
                                {
                                    List<TransColumnPropertiesData> headerColsList = GetConfigColsList(jBodyData);
                                    // One grid is built per distinct tab address. Columns tagged
                                    // "T1", "T1" and "T2" give two grids, the first holding two
                                    // columns.
                                    List<string> tabList = headerColsList.Select(x => x.Address).Distinct().ToList();
                                    foreach (string bodyTabName in tabList)
                                    {
                                        BFD bFD = new BFD(0);
                                        List<LandevelButtonPopupBodyDesignPropertiesData> bodyProdata = bodyProData.Where(x => x.TabName.Equals(bodyTabName)).ToList();
                                        // Only the first properties entry matching the tab is
                                        // applied.
                                        if (bodyProdata != null && bodyProdata.Count() > 0)
                                        {
                                            bFD.DontRequiredDefaultRow = bodyProdata[0].DonotRequiredDefaultRow;
                                            bFD.RequiredFooter = bodyProdata[0].RequiredFooter;
                                            bFD.TabName = bodyProdata[0].TabItemName;
                                        }
                                        bFD.address = bodyTabName;
                                        // Each grid gets a single "Delete" context menu item bound
                                        // to the supplied handler and tagged with the grid's
                                        // address.
                                        CustomMenuItem contextMenus = new CustomMenuItem(icontextMenu, "Delete");
                                        contextMenus.address = bFD.address;
                                        bFD._menuItemsList = new CustomMenuItem[] { contextMenus };
                                        bFD.bodyColsList = headerColsList.Where(x => x.Address.Equals(bodyTabName)).ToList(); ;
                                        retVal.BfdList.Add(bFD);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Maps each object in the array to body properties for one tab. DonotRequiredDefaultRow
        /// and RequiredFooter are cast to int and throw when absent. The string fields become null
        /// when absent, and a null TabName then never matches a tab in GetButtonActionDesign.
        /// </summary>
        public List<LandevelButtonPopupBodyDesignPropertiesData> GetBodyPropertiesList(JToken jsonData)
        {
            List<LandevelButtonPopupBodyDesignPropertiesData> retVal = new List<LandevelButtonPopupBodyDesignPropertiesData>();
            foreach (JObject colsData in jsonData.Children<JObject>())
            {
                var styleProperties = new LandevelButtonPopupBodyDesignPropertiesData();
                styleProperties.TabName = (string)colsData["TabName"];
                styleProperties.DonotRequiredDefaultRow = (int)colsData["DonotRequiredDefaultRow"];
                styleProperties.RequiredFooter = (int)colsData["RequiredFooter"];
                styleProperties.TabItemName = (string)colsData["TabItemName"];
                retVal.Add(styleProperties);
            }

            return retVal;
        }

        /// <summary>
        /// Maps each object in the array to a column definition. The JSON TabName becomes Address,
        /// which GetButtonActionDesign groups body columns by. Position, IsReadOnly and IsRequired
        /// must be present or their casts throw.
        /// </summary>
        public List<TransColumnPropertiesData> GetConfigColsList(JToken jsonData)
        {
            GetMstListHelper mstDesign = new GetMstListHelper();
            List<TransColumnPropertiesData> columnsData = new List<TransColumnPropertiesData>();
            foreach (JObject colsData in jsonData.Children<JObject>())
            {
                var styleProperties = new TransColumnPropertiesData();
                styleProperties.ColumnName = (string)colsData["ColumnName"];
                styleProperties.Address = (string)colsData["TabName"];
                styleProperties.Position = (int)colsData["Position"];
                // An empty or missing caption leaves the object's default caption in place.
                if (!string.IsNullOrEmpty((string)colsData["Caption"]))
                    styleProperties.Caption = (string)colsData["Caption"];
                styleProperties.IsReadOnly = (bool)colsData["IsReadOnly"];
                styleProperties.IsRequired = (bool)colsData["IsRequired"];
               
                // Height and Width are optional and keep their defaults when absent.
                if (colsData["Height"] != null)
                    styleProperties.Height = (double)colsData["Height"];
                if (colsData["Width"] != null)
                    styleProperties.Width = (double)colsData["Width"];
                styleProperties.DataType = (string)colsData["DataType"];
                
                // When a master type group id is given, its name is looked up through
                // GetMstListHelper, one lookup per column.
                if (colsData["MstTypeGroup"] != null)
                {
                    styleProperties.MstTypeGroup.Id = (int)colsData["MstTypeGroup"];
                    styleProperties.MstTypeGroup.Name = mstDesign.GetTypeName(styleProperties.MstTypeGroup.Id);
                }
                
                

                columnsData.Add(styleProperties);
            }

            return columnsData;
        }
    }
}
