/*
 * Builds and shows a modal dialog that sets, for one menu item, which transaction columns take
 * part in import. The dialog has three tabs: a header tab with IsHeader and IsBody checkboxes, and
 * a body tab and a voucher-criteria tab that each have a Select checkbox. The constructor lays out
 * the dialog's own three tabs (B1, B2, B3) from GetSystemDefinedColumns and designs the grid. It
 * then fills each tab with one row per column of the transaction, ticking boxes from the settings
 * already stored for the menu item. Pressing Ok deletes the menu item's stored row, serializes the
 * ticked rows of all three tabs into one JSON object and inserts it into LandevelImporting.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Import;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// The whole flow runs from the constructor, so creating an instance shows the dialog and
    /// blocks until the user closes it.
    /// </summary>
    public class LandevelTransImportColumnsUC : IDisposable
    {
        /// <summary>
        /// Fixed layout of this dialog's own three tabs. It is distinct from _transConfigData,
        /// which describes the transaction being configured.
        /// </summary>
        FTransFeaturesData _configData;
        CustomGrid mainGrid, mainGridPanel;
        LandevelTransDesigner _dh;
        /// <summary>
        /// Key used both to load the stored import settings and to delete and insert the saved row.
        /// </summary>
        int _menuitemid = 0;
        /// <summary>
        /// Layout of the transaction being configured. Its header columns become rows of tabs B1
        /// and B3, and its B1 body columns become rows of tab B2.
        /// </summary>
        FTransFeaturesData _transConfigData;
        JSONHelper _jsh;
        LandevelImportHelper _Ih;
        LandevelDesignerHelper _fdh;
        /// <summary>
        /// Kept as a field so the Ok handler can close the same window it was raised from.
        /// </summary>
        CustomWindow win;
        FIDevExpHelper _dexph;

        public LandevelTransImportColumnsUC(int menuItemId, FTransFeaturesData transConfigData)
        {
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            _transConfigData = transConfigData;
            // Must be assigned before ImportColumnsProcess, because Design and the item-source
            // methods look up tabs B1 to B3 in it.
            _configData = GetSystemDefinedColumns();           
            _menuitemid = menuItemId;
            _jsh = new JSONHelper();
            _Ih = new LandevelImportHelper();

            // Called last because it ends in ShowDialog, so the constructor does not return until
            // the window closes.
            ImportColumnsProcess();
        }

        void ImportColumnsProcess()
        {
            // The window shows the panel returned here, not mainGrid directly.
            mainGridPanel = new LandevelTransProcess().MainGridProcess(mainGrid);
            // Design has to run before the rows are filled, because the rows are added to tabs
            // that BodyDesignProcess creates.
            Design();
            AssignBodyItemSource();
            
            win = new CustomWindow(mainGridPanel, "Ok", "Close", "Import Process", false);
            win.MaxHeight = 600;
            win.MaxWidth = 1000;
            // Only Ok is wired here, so closing by any other means leaves the stored settings
            // unchanged.
            win.btnOk.Click += btnOk_Click;
            win.ShowDialog();
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The selections are read from the tab data sources, so they are saved before the
            // window closes.
            SaveQueryProcess();
            win.Close();
        }

        void Design()
        {
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            // The grid returned by BodyDesignProcess replaces mainGrid.
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        void AssignBodyItemSource()
        {
            // The stored settings for this menu item are used only to decide which boxes start
            // ticked.
            ImportFeaturesData iFD = _Ih.GetImportFeaturesData(_menuitemid);
            
            // The same header columns feed both the header tab and the voucher-criteria tab, so
            // those two tabs list the same column names.
            TransColumnPropertiesData[] colsList = _transConfigData.HeaderColsList.ToArray();

            AssingnHeaderItemSources(iFD.headerList, colsList);
            AssingnBodyItemSources(iFD.bodyList);
            AssingnVoucharItemSources(iFD.voucharCriteriaList, colsList);
        }

        /// <summary>
        /// Adds one B2 row for each non-button body column of the transaction's B1 tab. Select is
        /// ticked when bodylist holds an entry with the same ColumnName; for example, if only "Qty"
        /// is stored, only the Qty row starts ticked.
        /// </summary>
        void AssingnBodyItemSources(List<ImportPropertiesData> bodylist)
        {
            BFD bData2 = _fdh.GetBFD("B2", _configData);
            BFD bData = _fdh.GetBFD("B1", _transConfigData);

            List<TransColumnPropertiesData> headerList2 = bData.bodyColsList.Where(x => !x.DataType.Equals("Button")).ToList();

            for (int i = 0; i < headerList2.Count(); i++)
            {                
                // Each row starts from the tab's default values, and then ColumnName and Caption
                // are overwritten.
                FTransDynamicData bDyData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bData2)));
                bDyData.AssignKeyValue("ColumnName", headerList2[i].ColumnName);
                bDyData.AssignKeyValue("Caption", headerList2[i].Caption);

                bool bl = false;
                // The match uses string.Equals, which is ordinal and case-sensitive, so "qty" does
                // not tick a "Qty" row.
                ImportPropertiesData[] importData = bodylist.Where(x => x.ColumnName.Equals(headerList2[i].ColumnName)).ToArray();
                if (importData != null && importData.Count() > 0)
                {
                    bl = true;
                }

                bDyData.AssignKeyValue("Select", bl);
                _dexph.AddItemsToSource(bData2, bDyData);
            }
        }

        /// <summary>
        /// Adds one B3 row per transaction header column and ticks Select when voucharlist has an
        /// entry with the same ColumnName.
        /// </summary>
        void AssingnVoucharItemSources(List<ImportPropertiesData> voucharlist, TransColumnPropertiesData[] colsList)
        {
            BFD bData3 = _fdh.GetBFD(FTabs.B3.ToString(), _configData);

            for (int i = 0; i < colsList.Count(); i++)
            {
                FTransDynamicData bDyData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bData3)));
                bDyData.AssignKeyValue("ColumnName", colsList[i].ColumnName);
                bDyData.AssignKeyValue("Caption", colsList[i].Caption);

                bool bl = false;
                ImportPropertiesData[] importData = voucharlist.Where(x => x.ColumnName.Equals(colsList[i].ColumnName)).ToArray();
                if (importData != null && importData.Count() > 0)
                {
                    bl = true;
                }

                bDyData.AssignKeyValue("Select", bl);
                _dexph.AddItemsToSource(bData3, bDyData);
            }
        }



        /// <summary>
        /// Adds one B1 row per transaction header column. IsHeader and IsBody are copied from the
        /// stored entry whose ColumnName matches, and a column with no stored entry gets both set
        /// to false.
        /// </summary>
        void AssingnHeaderItemSources(ImportPropertiesData[] headerlist, TransColumnPropertiesData[] colsList)
        {
            BFD bData = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

            for (int i = 0; i < colsList.Count(); i++)
            {
                FTransDynamicData bDyData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bData)));
                bDyData.AssignKeyValue("ColumnName", colsList[i].ColumnName);
                bDyData.AssignKeyValue("Caption", colsList[i].Caption);

                ImportPropertiesData[] importData = headerlist.Where(x => x.ColumnName.Equals(colsList[i].ColumnName)).ToArray();
                if (importData != null && importData.Count() > 0)
                {
                    // If several stored entries share a ColumnName, only the first one is used.
                    bDyData.AssignKeyValue("IsHeader", importData[0].IsHeader);
                    bDyData.AssignKeyValue("IsBody", importData[0].IsBody);
                }
                else
                {
                    bDyData.AssignKeyValue("IsHeader", false);
                    bDyData.AssignKeyValue("IsBody", false);
                }

                _dexph.AddItemsToSource(bData, bDyData);
            }
        }


        /// <summary>
        /// Builds the dialog's own layout in memory. ColumnName and Caption are read-only, so only
        /// the checkbox columns can be edited. Each tab's address (B1, B2, B3) is the key that the
        /// FTabs lookups elsewhere in this class use to find it.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns()
        {
            FTransFeaturesData feaData = new FTransFeaturesData();
            feaData.DefaultVS = "POS";


            BFD hbfData = new BFD();
            hbfData.TabName = "Header";
            hbfData.address = "B1";
            hbfData.DontRequiredDefaultRow = 1;
            // Position is read before Add, so the columns get positions 1, 2, 3 and 4 in the order
            // they are added.
            hbfData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = "ColumnName", DataType = "String", IsReadOnly = true, Width = 150, Position = hbfData.bodyColsList.Count() + 1, Address = hbfData.address });
            hbfData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = "Caption", DataType = "String", IsReadOnly = true, Width = 100, Position = hbfData.bodyColsList.Count() + 1, Address = hbfData.address });
            hbfData.bodyColsList.Add(new TransColumnPropertiesData() { Address = hbfData.address, ColumnName = "IsHeader", DataType = "CheckBox", Width = 80, Position = hbfData.bodyColsList.Count() + 1 });
            hbfData.bodyColsList.Add(new TransColumnPropertiesData() { Address = hbfData.address, ColumnName = "IsBody", DataType = "CheckBox", Width = 80, Position = hbfData.bodyColsList.Count() + 1 });

            
            BFD bfData = new BFD();
            bfData.TabName = "Body";
            bfData.address = "B2";
            bfData.DontRequiredDefaultRow = 1;
            bfData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = "ColumnName", DataType = "String", Width = 150, IsReadOnly = true, Position = bfData.bodyColsList.Count() + 1, Address = bfData.address });
            bfData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = "Caption", DataType = "String", IsReadOnly = true, Width = 100, Position = bfData.bodyColsList.Count() + 1, Address = bfData.address });
            bfData.bodyColsList.Add(new TransColumnPropertiesData() { Address = bfData.address, ColumnName = "Select", DataType = "CheckBox", Width = 80, Position = bfData.bodyColsList.Count() + 1 });

            BFD b3Data = new BFD();
            b3Data.TabName = "Voucher Criteria";
            b3Data.address = "B3";
            b3Data.DontRequiredDefaultRow = 1;
            b3Data.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = "ColumnName", DataType = "String", Width = 150, IsReadOnly = true, Position = b3Data.bodyColsList.Count() + 1, Address = b3Data.address });
            b3Data.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = "Caption", DataType = "String", IsReadOnly = true, Width = 100, Position = b3Data.bodyColsList.Count() + 1, Address = b3Data.address });
            b3Data.bodyColsList.Add(new TransColumnPropertiesData() { Address = b3Data.address, ColumnName = "Select", DataType = "CheckBox", Width = 80, Position = b3Data.bodyColsList.Count() + 1 });
            

            // The tabs are added in B1, B2, B3 order.
            feaData.BfdList.Add(hbfData);
            feaData.BfdList.Add(bfData);
            feaData.BfdList.Add(b3Data);

            return feaData;
        }

        /// <summary>
        /// Collects only the rows the user selected and returns them as one JSON object with the
        /// keys hDict, headerList, bodyList and voucharCriteriaList. The last three match the
        /// ImportFeaturesData members read back in AssignBodyItemSource. Every row passes through
        /// GetDictList before it is added.
        /// </summary>
        string ImportColumnPreparation()
        {            
            Dictionary<string, object> hDict = new Dictionary<string, object>();

            List<Dictionary<string, object>> hLst = new List<Dictionary<string, object>>();
            BFD hData = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            List<FTransDynamicData> hBodyDS = _dexph.GetBodyDataSource(hData).ToList();
            if (hBodyDS != null)
            {
                for (int i = 0; i < hBodyDS.Count; i++)
                {
                    // A header row is kept when either box is ticked. A row with both boxes
                    // unticked is left out, so on reload it takes the branch that sets both values
                    // to false.
                    if (hBodyDS[i].GetBooleanTValue("IsHeader") || hBodyDS[i].GetBooleanTValue("IsBody"))
                    {
                        Dictionary<string, object> hRow = new Dictionary<string, object>();
                        hRow.Add("ColumnName", hBodyDS[i].GetStringTValue("ColumnName"));
                        hRow.Add("IsHeader", hBodyDS[i].GetBooleanTValue("IsHeader"));
                        hRow.Add("IsBody", hBodyDS[i].GetBooleanTValue("IsBody"));
                        hRow = _jsh.GetDictList(hRow);

                        hLst.Add(hRow);
                    }
                }
            }


            List<Dictionary<string, object>> bLst = new List<Dictionary<string, object>>();
            BFD bData = _fdh.GetBFD(FTabs.B2.ToString(), _configData);
            List<FTransDynamicData> bBodyDS = _dexph.GetBodyDataSource(bData).ToList();
            if (bBodyDS != null)
            {
                for (int i = 0; i < bBodyDS.Count; i++)
                {
                    // Only ticked rows are saved, so the Select value stored in each saved row is
                    // true.
                    if (bBodyDS[i].GetBooleanTValue("Select"))
                    {
                        Dictionary<string, object> bRow = new Dictionary<string, object>();
                        bRow.Add("ColumnName", bBodyDS[i].GetStringTValue("ColumnName"));
                        bRow.Add("Select", bBodyDS[i].GetBooleanTValue("Select"));
                        bRow = _jsh.GetDictList(bRow);

                        bLst.Add(bRow);
                    }
                }
            }


            List<Dictionary<string, object>> b3Lst = new List<Dictionary<string, object>>();
            BFD b3Data = _fdh.GetBFD(FTabs.B3.ToString(), _configData);
            List<FTransDynamicData> b3BodyDS = _dexph.GetBodyDataSource(b3Data).ToList();
            if (b3BodyDS != null)
            {
                for (int i = 0; i < b3BodyDS.Count; i++)
                {
                    // This tab follows the same rule as the body tab: a column is recorded only if
                    // its Select box is ticked.
                    if (b3BodyDS[i].GetBooleanTValue("Select"))
                    {
                        Dictionary<string, object> b3Row = new Dictionary<string, object>();
                        b3Row.Add("ColumnName", b3BodyDS[i].GetStringTValue("ColumnName"));
                        b3Row.Add("Select", b3BodyDS[i].GetBooleanTValue("Select"));
                        b3Row = _jsh.GetDictList(b3Row);

                        b3Lst.Add(b3Row);
                    }
                }
            }


            // The property names of the anonymous objects become the JSON keys, and hDict is
            // serialized as an empty object.
            string hDictJson = JsonConvert.SerializeObject(new { hDict });
            string hLstJson = JsonConvert.SerializeObject(new { headerList = hLst });
            string bLstJson = JsonConvert.SerializeObject(new { bodyList = bLst });
            string b3LstJson = JsonConvert.SerializeObject(new { voucharCriteriaList = b3Lst });

            JObject resultObj = JObject.Parse(hDictJson);
            JObject hLstObj = JObject.Parse(hLstJson);
            JObject bLstObj = JObject.Parse(bLstJson);
            JObject b3LstObj = JObject.Parse(b3LstJson);

            // The four objects have different top-level keys, so each merge adds one property. The
            // Union array setting would matter only if two of them shared a key.
            resultObj.Merge(hLstObj, new JsonMergeSettings() { MergeArrayHandling = MergeArrayHandling.Union });
            resultObj.Merge(bLstObj, new JsonMergeSettings() { MergeArrayHandling = MergeArrayHandling.Union });
            resultObj.Merge(b3LstObj, new JsonMergeSettings() { MergeArrayHandling = MergeArrayHandling.Union });

            // JObject.ToString returns indented JSON.
            return resultObj.ToString();            
        }

        /// <summary>
        /// Replaces the stored settings for the menu item: the old row is deleted, and a new row is
        /// inserted that holds the menu item id followed by the JSON.
        /// </summary>
        void SaveQueryProcess()
        {
            DeleteQuery();
            string importData = ImportColumnPreparation();
            // Single quotes in the JSON are doubled so that it fits inside a SQL string literal;
            // for example, it's becomes it''s.
            string insertQuery = "Insert into dbo.LandevelImporting values ("+ _menuitemid.ToString() + ",'"+ importData.Replace("'", "''") + "')";
            string str = new GetDataBaseResultHelper().GetResultFromDB(insertQuery);
            // An empty result from GetResultFromDB is treated as success here, the same as in
            // DeleteQuery.
            if (string.IsNullOrEmpty(str))
            {
                CustomMessageBox msg = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, " Import Columns Saved successfully.");
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// Returns true when the delete returns an empty result.
        /// </summary>
        bool DeleteQuery()
        {
            // FTables.LandevelImporting.ToString() gives the enum member's name, so this names the
            // same table that the insert uses.
            string delQuery = "Delete from dbo." + FTables.LandevelImporting.ToString() + " where MenuItemId =" + _menuitemid.ToString();
            string result = new GetDataBaseResultHelper().GetResultFromDB(delQuery);
            if (string.IsNullOrEmpty(result)) { return true; }
            return false;
        }

        /// <summary>
        /// The class holds nothing that needs releasing.
        /// </summary>
        public void Dispose()
        {
            
        }
    }
}
