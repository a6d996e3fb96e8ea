/*
 * Lets a user define a custom master screen: its menu name, module, submodule and position, plus a
 * grid of columns, each with a data type and an address that starts with H for a header group or B
 * for a body group. Save turns the grid into one SQL batch that creates LandevelMaster<n> tables,
 * numbered from the highest number in tablesList, registers them in LandevelMstTables, and stores
 * the master in LandevelUserMasters with a JSON description of its columns and in MstType. Edit
 * reloads a saved master's JSON back into the grid; Update then adds columns with an empty
 * TableName through ALTER TABLE, or CREATE TABLE where a group has no table yet. The shared grid
 * collection dgMastersColDataSource is read by every query builder. The table builders write
 * TableName back onto its rows, so they must run before InsertQueryPreparation, and tablesList
 * must be refreshed from _mh before any table is named.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text;

namespace ZendaVan.Masters
{
    public partial class UserPropertiesMasterUC : UserControl
    {
        /// <summary>
        /// Bound to the wpheader panel and holding MenuItem, Caption, Module, SubModule and
        /// Position; every SQL statement takes its ids and names from here, and the edit report is
        /// given this same object.
        /// </summary>
        MstColumnPropertiesData _headerData;
        /// <summary>
        /// Bound to wpProperties; GetOtherPropertiesDataSource overwrites its TabName, so after a
        /// reload it holds the tab name of the last group read.
        /// </summary>
        MstColumnPropertiesData _propertiesData;
        MstColumnPropertiesData _editUserMstData;
        /// <summary>
        /// Entry form for one column, bound to wpMasterColumns; btnAdd copies it into a new grid
        /// row and ColumnClear resets it for the next entry.
        /// </summary>
        MstColumnPropertiesData mastersColData;

        /// <summary>
        /// Rows of the column grid, and the single source every query builder reads; the builders
        /// also write each row's TableName back into it.
        /// </summary>
        ObservableCollection<MstColumnPropertiesData> dgMastersColDataSource;
        /// <summary>
        /// One row per group address with its optional tab name; InsertQueryPreparation uses the
        /// first row whose Address matches a group.
        /// </summary>
        ObservableCollection<MstColumnPropertiesData> dgTabNamesDataSource;
        List<MstColumnPropertiesData> MenuNameDataSource;

        /// <summary>
        /// Names of existing LandevelMaster tables, loaded at the start of Save and Update;
        /// GetMaxTableName numbers new tables from it, and the update path appends each table it
        /// creates so the next call gets the next number.
        /// </summary>
        string[] tablesList = null;
        UserMstHelper _mh;
        /// <summary>
        /// Loaded once in the constructor; btnEdit swaps the header's module for the instance from
        /// this array that has the same Id, so the header points at an object held by the combo's
        /// item list.
        /// </summary>
        MstType[] modulesList;
        /// <summary>
        /// Filled by cbModule_SelectionChanged for the module chosen; stays null until a module
        /// with a positive Id is selected.
        /// </summary>
        MstType[] subModuleslist;
        public UserPropertiesMasterUC()
        {
            InitializeComponent();

            // The three binding objects are created once and set as DataContext here; later code
            // changes their properties and never replaces them, so the panel bindings stay
            // attached.
            _headerData = new MstColumnPropertiesData();
            _mh = new UserMstHelper();

            wpheader.DataContext = _headerData;

            mastersColData = new MstColumnPropertiesData();
            wpMasterColumns.DataContext = mastersColData;

            _propertiesData = new MstColumnPropertiesData();
            wpProperties.DataContext = _propertiesData;



            // Observable collections let Add, Remove and Clear show in the grids at once;
            // GetMastersList later replaces dgMastersColDataSource with a new instance and rebinds
            // the grid to it.
            dgMastersColDataSource = new ObservableCollection<MstColumnPropertiesData>();
            dgMasterCol.ItemsSource = dgMastersColDataSource;
            dgTabNamesDataSource = new ObservableCollection<MstColumnPropertiesData>();
            dgRequiredTabNames.ItemsSource = dgTabNamesDataSource;
            MenuNameDataSource = new List<MstColumnPropertiesData>();

            // Offers every LandevelTransDataTypes name except Button; the chosen name is what
            // DefaultValueOfColumn switches on, and names outside String, Int, Decimal, Date,
            // Combo and CustomCombo get no SQL type text.
            List<string> transDataTypes = new List<string>();
            foreach (LandevelTransDataTypes dataTypes in Enum.GetValues(typeof(LandevelTransDataTypes)))
            {
                if (!dataTypes.ToString().Equals(LandevelTransDataTypes.Button.ToString()))
                    transDataTypes.Add(dataTypes.ToString());
            }
            comboDataType.ItemsSource = transDataTypes;
            modulesList = _mh.GetModulesList();
            comboModule.ItemsSource = modulesList;
            // Both grids number their rows through LoadingRow rather than through a bound column.
            dgRequiredTabNames.LoadingRow += dgRequiredTabNames_LoadingRow;
            dgMasterCol.LoadingRow += dgMasterCol_LoadingRow;
        }

        private void dgMasterCol_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgRequiredTabNames_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Header checks come first; the column check below only shows its message when both
            // pass.
            if (fieldsValidation())
            {
                // Save runs the single-column check only when the grid has no rows yet.
                if (dgMastersColDataSource.Count() > 0 || FieldsValidationInAdd())
                {
                    // The table list is read from the database right before naming, so new table
                    // numbers follow the tables that exist at save time.
                    tablesList = _mh.GetExistingTablesList();
                    // The menu item id must be set here, before the builders run, since every
                    // insert in the batch embeds it.
                    _headerData.MenuItem.Id = _mh.GetMenuItemId(_headerData);
                    StringBuilder builder = new StringBuilder();
                    // Table creation text must be built before InsertQueryPreparation, because it
                    // assigns each row's TableName and the JSON then records that name.
                    builder.Append(GetMasterTablesByColumns());
                    string masterColumns = InsertQueryPreparation();
                    // Positional insert of id, menu name, caption, submodule id, position and the
                    // columns JSON; the JSON goes inside a quoted literal, which is why
                    // InsertQueryPreparation doubles single quotes in its values.
                    string insertMasterDetails = " Insert into dbo.LandevelUserMasters values (" + _headerData.MenuItem.Id.ToString()
                        + ",'" + SqlText(_headerData.MenuItem.Name) + "','" + SqlText(_headerData.Caption) + "'," + _headerData.SubModule.Id.ToString()
                        + "," + _headerData.Position.ToString() + ",'" + masterColumns + "')";

                    string insertMasterType = "Insert into dbo.MstType(TypeId,TypeName) values(" + _headerData.MenuItem.Id.ToString() + ",'" + SqlText(_headerData.MenuItem.Name) + "')";
                    builder.Append(insertMasterDetails);
                    builder.Append(insertMasterType);
                    // The whole batch goes out in one call; an empty or null result counts as
                    // success and any other text as failure, in which case the form is left as it
                    // is.
                    string resultStr = new GetDataBaseResultHelper().GetResultFromDB(builder.ToString());
                    if (string.IsNullOrEmpty(resultStr))
                    {
                        CustomMessageBox cmb = new CustomMessageBox(MessageType.Info, "Masters saved successfully.");
                        cmb.ShowDialog();
                        Clear();
                    }
                    else
                    {
                        CustomMessageBox cmb = new CustomMessageBox(MessageType.Info, "Please Check Details.");
                        cmb.ShowDialog();
                    }
                }
            }
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (fieldsValidation())
            {
                // Refreshed so that any table created during the update gets a number past those
                // already in use.
                tablesList = _mh.GetExistingTablesList();
                StringBuilder builder = new StringBuilder();
                // Builds the ALTER or CREATE text first so the new rows get a TableName before the
                // JSON is produced.
                builder.Append(GetUpdateMasterTablesByColumns());
                string masterColumns = InsertQueryPreparation();

                // The row to change is found by MenuItemId, which was set when the master was
                // loaded through Edit.
                string updateMasterDetails = " Update dbo.LandevelUserMasters SET MenuItemName ='" + SqlText(_headerData.MenuItem.Name) + "', Caption ='" + SqlText(_headerData.Caption)
                    + "',SubModule = " + _headerData.SubModule.Id.ToString() + ",Position =" + _headerData.Position.ToString()
                    + ",MasterColumns ='" + masterColumns + "'  where MenuItemId =" + _headerData.MenuItem.Id.ToString();

                string updateMasterType = "Update dbo.MstType SET TypeName ='" + SqlText(_headerData.MenuItem.Name) + "' Where TypeId =" + _headerData.MenuItem.Id.ToString();
                builder.Append(updateMasterDetails);
                builder.Append(updateMasterType);
                string resultStr = new GetDataBaseResultHelper().GetResultFromDB(builder.ToString());
                if (string.IsNullOrEmpty(resultStr))
                {
                    CustomMessageBox cmb = new CustomMessageBox(MessageType.Info, "Masters Updated successfully.");
                    cmb.ShowDialog();
                    Clear();
                }
                else
                {
                    CustomMessageBox cmb = new CustomMessageBox(MessageType.Info, "Error in Masters Updation Process Please Check Details.");
                    cmb.ShowDialog();
                }
            }
        }

        private string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal: O'Neil
            // becomes O''Neil; null stays null, and concatenating null into the statement adds
            // nothing.
            return value == null ? null : value.Replace("'", "''");
        }

        private string SqlName(string name)
        {
            // Wraps a column name in brackets and doubles any closing bracket, so a]b becomes
            // [a]]b]; null gives [].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            // The report is given _headerData itself, the same object the header panel is bound
            // to, and after the dialog this method reads MenuItem.Id, Module.Id and SubModule.Id
            // from it.
            UserMasterReportUC userMasterReportUc = new UserMasterReportUC(_headerData);
            CustomWindow customWindow = new CustomWindow(userMasterReportUc, "", "Close ","UserMasterReport");
            customWindow.MaxHeight = 600;
            customWindow.MaxWidth = 1000;
            userMasterReportUc.win = customWindow;
            customWindow.ShowDialog();

            if (customWindow.OKClicked)
            {
                // Reloads the grid and tab rows for _headerData.MenuItem.Id; the column rows come
                // back with their stored TableName, which Update uses to tell saved columns from
                // new ones.
                GetMastersList();
                // If no module in the list has the header's Id, the header keeps the object it
                // already had.
                List<MstType> moduleList = modulesList.Where(x => x.Id.Equals(_headerData.Module.Id)).ToList();
                if (moduleList.Count() > 0)
                {
                    _headerData.Module = moduleList[0];
                }
                // subModuleslist is null when no module has been selected since the control
                // opened, so the submodule match is skipped then.
                if (subModuleslist != null)
                {
                    List<MstType> submoduleList = subModuleslist.Where(x => x.Id.Equals(_headerData.SubModule.Id)).ToList();
                    if (submoduleList.Count() > 0)
                    {
                        _headerData.SubModule = submoduleList[0];
                    }
                }

                // Switches to update mode; Clear switches back to save mode.
                btnSave.Visibility = Visibility.Collapsed;
                btnUpdate.Visibility = Visibility.Visible;
                btnEdit.Visibility = Visibility.Collapsed;
            }
        }

        private void GetMastersList()
        {
            MstFeaturesData featuresData = new MstFeaturesData(0);
            // Selects the stored row for the menu item and gets the result as JSON text from
            // DBHelper.
            string sqlCommandText = " select * from dbo.LandevelUserMasters where MenuItemId = " + _headerData.MenuItem.Id.ToString();
            string jsonStr = new DBHelper().GetJSONResult(sqlCommandText);
            MstFeaturesData mstFeaturesData = GetMstFeaturesData(jsonStr, featuresData);
            List<MstColumnPropertiesData> dataList = new List<MstColumnPropertiesData>();
            // Header groups are read before body groups, so the grid lists all header columns
            // first, each group also adding one row to the tab grid.
            for (int j = 0; j < mstFeaturesData.MstHeaderColsList.Count(); j++)
            {
                GetOtherPropertiesDataSource(mstFeaturesData.MstHeaderColsList[j]);
                dataList.AddRange(mstFeaturesData.MstHeaderColsList[j].headerColsList.ToList());
            }
            for (int j = 0; j < mstFeaturesData.MstBodyColsList.Count(); j++)
            {
                GetOtherPropertiesDataSource(mstFeaturesData.MstBodyColsList[j]);
                dataList.AddRange(mstFeaturesData.MstBodyColsList[j].bodyColsList.ToList());
            }

            // A new collection is built and bound; the previous collection instance is dropped,
            // not cleared.
            dgMastersColDataSource = new ObservableCollection<MstColumnPropertiesData>(dataList);
            dgMasterCol.ItemsSource = dgMastersColDataSource;
        }

        /// <summary>
        /// Adds one tab row carrying the body group's address and tab name and shows the tab grid.
        /// </summary>
        private void GetOtherPropertiesDataSource(MstBodyFeaturesData bfd)
        {
            _propertiesData.TabName = bfd.TabName;
            MstColumnPropertiesData mst = new MstColumnPropertiesData();
            mst.TabName = bfd.TabName;
            mst.Address = bfd.address;
            dgTabNamesDataSource.Add(mst);
            dgRequiredTabNames.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Same as the body overload, for a header group's address and tab name.
        /// </summary>
        private void GetOtherPropertiesDataSource(MstHeaderFeaturesData hfd)
        {
            _propertiesData.TabName = hfd.TabName;
            MstColumnPropertiesData mst = new MstColumnPropertiesData();
            mst.TabName = hfd.TabName;
            mst.Address = hfd.address;
            dgTabNamesDataSource.Add(mst);
            dgRequiredTabNames.Visibility = Visibility.Visible;
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            Clear();
        }
        /// <summary>
        /// Resets the header's name, caption and position and both grids; Module, SubModule and
        /// MenuItem.Id keep their values.
        /// </summary>
        private void Clear()
        {
            _headerData.MenuItem.Name = string.Empty;
            _headerData.Caption = string.Empty;
            _headerData.Position = 0;
            ColumnClear();
            dgMastersColDataSource.Clear();
            dgTabNamesDataSource.Clear();
            btnUpdate.Visibility = Visibility.Collapsed;
            btnSave.Visibility = Visibility.Visible;
        }
        private void btnSample_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Builds the columns JSON stored in MasterColumns, shaped as
        /// {"Columns":{},"Header":[{"HeaderColumns":{"Address":..,"TabName":..},"HeaderColumnsData":[..]}],"Body":[{"BodyColumns":{..},"BodyColumnsData":[..]}]},
        /// which GetMstFeaturesData reads back.
        /// </summary>
        private string InsertQueryPreparation()
        {
            // Distinct H addresses in first-seen order, matched case-sensitively; rows H1, H1, H2
            // give two header groups.
            List<string> hList = dgMastersColDataSource.Where(x => x.Address.StartsWith("H")).Select(x => x.Address).Distinct().ToList();
            object[] hColArray = new object[hList.Count()];
            if (hList != null && hList.Count() > 0)
            {
                for (int i = 0; i < hList.Count(); i++)
                {
                    Dictionary<string, object> hdAddMergData = new Dictionary<string, object>();
                    // The dictionary is referenced by the anonymous object below, and since that
                    // object is serialized only later, the TabName entry added after it is still
                    // included.
                    hdAddMergData.Add("Address", SqlText(hList[i]));
                    var hdAddData = new
                    {
                        HeaderColumns = hdAddMergData,
                    };

                    // Tab name comes from the first tab row with the same address, or is empty
                    // when there is none.
                    MstColumnPropertiesData[] tabMstData = dgTabNamesDataSource.Where(x => x.Address.Equals(hList[i])).ToArray();
                    if (tabMstData.Count() > 0)
                        hdAddMergData.Add("TabName", SqlText(tabMstData[0].TabName));
                    else
                        hdAddMergData.Add("TabName", string.Empty);
                    List<Dictionary<string, object>> clData = new List<Dictionary<string, object>>();
                    List<MstColumnPropertiesData> headList = dgMastersColDataSource.Where(x => x.Address.Equals(hList[i])).ToList();
                    if (headList != null && headList.Count() > 0)
                    {
                        foreach (MstColumnPropertiesData mp in headList)
                        {
                            Dictionary<string, object> mcd = new Dictionary<string, object>();
                            mcd.Add("ColumnName", mp.ColumnName);
                            mcd.Add("Caption", mp.Caption);
                            mcd.Add("DataType", mp.DataType);
                            mcd.Add("Address", mp.Address);
                            mcd.Add("TableName", mp.TableName);
                            // Each column records the master's Position from the header, not the
                            // row's own Position.
                            mcd.Add("Position", _headerData.Position);
                            mcd.Add("Width", mp.Width);
                            mcd.Add("IsRequired", mp.IsRequired);
                            // Any value whose text contains a single quote is replaced by that
                            // text with quotes doubled, so Caption Cust's is stored as Cust''s;
                            // every value must be non-null for ToString to succeed.
                            List<KeyValuePair<string, object>> quotedValues = mcd.Where(x => x.Value.ToString().Contains("'")).ToList();
                            if (quotedValues.Count > 0)
                            {
                                foreach (KeyValuePair<string, object> quoted in quotedValues)
                                {
                                    mcd[quoted.Key] = quoted.Value.ToString().Replace("'", "''");
                                }
                            }
                            clData.Add(mcd);
                        }
                    }

                    var hdMergData = new
                    {
                        HeaderColumnsData = clData
                    };
                    // The address object and the column data have different keys, so the merge
                    // just joins them into one group object.
                    JObject headObject = GetJObject(hdMergData);
                    JObject heapAddressObj = GetJObject(hdAddData);
                    heapAddressObj.Merge(headObject, new JsonMergeSettings
                    {
                        MergeArrayHandling = MergeArrayHandling.Union
                    });

                    hColArray[i] = heapAddressObj;
                }
            }
            // Body groups repeat the header steps with BodyColumns and BodyColumnsData keys, one
            // group per distinct B address.
            List<string> bAddresList = dgMastersColDataSource.Where(x => x.Address.StartsWith("B")).Select(x => x.Address).Distinct().ToList();
            object[] bcolArray = new object[bAddresList.Count()];

            if (bAddresList != null && bAddresList.Count() > 0)
            {
                for (int i = 0; i < bAddresList.Count(); i++)
                {
                    Dictionary<string, object> hdAddMergData = new Dictionary<string, object>();
                    hdAddMergData.Add("Address", SqlText(bAddresList[i]));
                    MstColumnPropertiesData[] tabMstData = dgTabNamesDataSource.Where(x => x.Address.Equals(bAddresList[i])).ToArray();
                    if (tabMstData.Count() > 0)
                        hdAddMergData.Add("TabName", SqlText(tabMstData[0].TabName));
                    else
                        hdAddMergData.Add("TabName", string.Empty);
                    var hdAddData = new
                    {
                        BodyColumns = hdAddMergData,
                    };

                    List<Dictionary<string, object>> clData = new List<Dictionary<string, object>>();
                    List<MstColumnPropertiesData> headList = dgMastersColDataSource.Where(x => x.Address.Equals(bAddresList[i])).ToList();
                    if (headList != null && headList.Count() > 0)
                    {
                        foreach (MstColumnPropertiesData mp in headList)
                        {
                            Dictionary<string, object> mcd = new Dictionary<string, object>();
                            mcd.Add("ColumnName", mp.ColumnName);
                            mcd.Add("Caption", mp.Caption);
                            mcd.Add("DataType", mp.DataType);
                            mcd.Add("Address", mp.Address);
                            mcd.Add("TableName", mp.TableName);
                            mcd.Add("Position", _headerData.Position);
                            mcd.Add("Width", mp.Width);
                            mcd.Add("IsRequired", mp.IsRequired);
                            List<KeyValuePair<string, object>> quotedValues = mcd.Where(x => x.Value.ToString().Contains("'")).ToList();
                            if (quotedValues.Count > 0)
                            {
                                foreach (KeyValuePair<string, object> quoted in quotedValues)
                                {
                                    mcd[quoted.Key] = quoted.Value.ToString().Replace("'", "''");
                                }
                            }
                            clData.Add(mcd);
                        }
                    }

                    var hdMergData = new
                    {
                        BodyColumnsData = clData
                    };
                    JObject headObject = GetJObject(hdMergData);
                    JObject heapAddressObj = GetJObject(hdAddData);
                    heapAddressObj.Merge(headObject, new JsonMergeSettings
                    {
                        MergeArrayHandling = MergeArrayHandling.Union
                    });

                    bcolArray[i] = heapAddressObj;
                }
            }

            // With no header groups the array is empty, so the JSON still carries "Header": [].
            JArray headCols = GetJArray(hColArray);

            var headerHObjData = new
            {
                Header = headCols,
            };

            JArray bodyCols = GetJArray(bcolArray);

            var headerBObjData = new
            {
                Body = bodyCols,
            };
            // Columns is always written as an empty object.
            Dictionary<string, object> colData = new Dictionary<string, object>();
            var columnsData = new
            {
                Columns = colData,
            };

            JObject columnObj = GetJObject(columnsData);

            columnObj.Merge(GetJObject(headerHObjData), new JsonMergeSettings
            {
                MergeArrayHandling = MergeArrayHandling.Union
            }
            );

            columnObj.Merge(GetJObject(headerBObjData), new JsonMergeSettings
            {
                MergeArrayHandling = MergeArrayHandling.Union
            }
            );

            // JObject.ToString writes indented JSON, so the stored text spans several lines.
            return columnObj.ToString();
        }

        private JObject GetJObject(object jsonData)
        {
            // Round-trips through a JSON string to turn an anonymous object, including nested
            // dictionaries, into a JObject.
            string json = JsonConvert.SerializeObject(jsonData);
            return JObject.Parse(json);
        }

        private JArray GetJArray(object[] jsonArray)
        {
            // Same round trip for an array of group objects; an empty array parses to [].
            string json = JsonConvert.SerializeObject(jsonArray);
            return JArray.Parse(json);
        }

        private string GetMasterTablesByColumns()
        {


            string colVal = string.Empty;
            string maxTableVal = string.Empty;
            StringBuilder tableStr = new StringBuilder();

            // All header rows share one table, whatever their H address; body rows get one table
            // per distinct B address.
            List<MstColumnPropertiesData> hList = dgMastersColDataSource.Where(x => x.Address.StartsWith("H")).ToList();
            if (hList != null && hList.Count() > 0)
            {
                maxTableVal = GetMaxTableName();
                if (!string.IsNullOrEmpty(maxTableVal))
                {
                    // Every table starts with an identity EntityId and a MstId; the last column
                    // closes the parenthesis, so Name (String) and Qty (Int) give ( EntityId ...,
                    // MstId ..., [Name] nvarchar(250) Default ('') NOT NULL ,[Qty] int Default(0)
                    // NOT NULL ).
                    colVal = "Create table dbo." + maxTableVal + " (EntityId int Identity(1,1) Not Null, MstId bigint default(0) not null,";
                    int c = 0;
                    foreach (MstColumnPropertiesData hd in hList)
                    {
                        c++;
                        if (c == hList.Count())
                            colVal = colVal + SqlName(hd.ColumnName) + DefaultValueOfColumn(hd.DataType) + " ) ";
                        else
                            colVal = colVal + SqlName(hd.ColumnName) + DefaultValueOfColumn(hd.DataType) + " ,";

                        // Writing the table name onto the row is what lets the JSON record it and
                        // lets a later Update find the table to alter.
                        hd.TableName = maxTableVal;
                    }
                    tableStr.AppendLine("Insert Into dbo.LandevelMstTables(MenuItemId,TableName) Values(" + _headerData.MenuItem.Id.ToString() + ",'" + maxTableVal + "')");
                }
            }

            StringBuilder bodyColBuilder = new StringBuilder();
            List<string> bAddresList = dgMastersColDataSource.Where(x => x.Address.StartsWith("B")).Select(x => x.Address).Distinct().ToList();

            if (bAddresList != null && bAddresList.Count() > 0)
            {
                // Body table numbers carry on from the header table just named, so header
                // LandevelMaster8 gives body tables 9, 10 and so on; with no header columns
                // numbering starts at the next free table number.
                int tableCount = string.IsNullOrEmpty(maxTableVal) ? GetTableNameMaxNoByTableName(GetMaxTableName()) - 1 : GetTableNameMaxNoByTableName(maxTableVal);

                foreach (string b in bAddresList)
                {
                    // With a header table LandevelMaster8 and body addresses B1 and B2, B1 gets
                    // LandevelMaster9 and B2 gets LandevelMaster10.
                    string maxBodyTableVal = "LandevelMaster" + tableCount.ToString();
                    bodyColBuilder.AppendLine(BodyColumnsQueryPreparation(b, maxBodyTableVal));
                    tableStr.AppendLine("Insert Into dbo.LandevelMstTables(MenuItemId,TableName) Values(" + _headerData.MenuItem.Id.ToString() + ",'" + maxBodyTableVal + "')");
                    tableCount++;
                }
            }
            // The CREATE statements come before the LandevelMstTables inserts so each table exists
            // before it is recorded.
            return colVal + bodyColBuilder.ToString() + tableStr.ToString();
        }
        private string BodyColumnsQueryPreparation(string address, string tableName)
        {
            string colVal = string.Empty;
            // Only rows whose address equals this one exactly go into the body table.
            List<MstColumnPropertiesData> bList = dgMastersColDataSource.Where(x => x.Address.Equals(address)).ToList();

            if (bList != null && bList.Count() > 0)
            {
                // With an empty table name no statement is built and the rows keep their
                // TableName.
                if (!string.IsNullOrEmpty(tableName))
                {
                    colVal = "Create table dbo." + tableName + " (EntityId int Identity(1,1) Not Null, MstId bigint default(0) not null,";
                    int c = 0;
                    foreach (MstColumnPropertiesData hd in bList)
                    {
                        c++;
                        if (c == bList.Count())
                            colVal = colVal + SqlName(hd.ColumnName) + DefaultValueOfColumn(hd.DataType) + " ) ";
                        else
                            colVal = colVal + SqlName(hd.ColumnName) + DefaultValueOfColumn(hd.DataType) + ",";
                        hd.TableName = tableName;
                    }
                }
            }
            return colVal;
        }
        /// <summary>
        /// Returns one past the number in the name, so LandevelMaster8 gives 9; an empty name gives
        /// 0.
        /// </summary>
        private int GetTableNameMaxNoByTableName(string tableName)
        {
            int maxNo = 0;
            if (!string.IsNullOrEmpty(tableName))
            {
                // Takes what follows the LandevelMaster prefix as the number; if that rest does
                // not parse, maxNo stays 0 and the result is 1.
                int.TryParse(tableName.Remove(0, "LandevelMaster".Length), out maxNo);
                return (maxNo + 1);
            }
            else
                return maxNo;
        }
        private string GetMaxTableName()
        {
            string maxTableName = string.Empty;
            // The list is only read here; a caller that creates a table must append its name, or a
            // second call returns the same name.
            if (tablesList != null && tablesList.Count() > 0)
            {
                // Every entry in tablesList must be LandevelMaster followed by a whole number, or
                // Convert.ToInt32 throws and the save stops before any SQL is sent.
                int[] tableNos = tablesList.Select(x => Convert.ToInt32(x.Remove(0, "LandevelMaster".Length))).ToArray();
                if (tableNos != null && tableNos.Count() > 0)
                {
                    // The next table number is one past the highest in use, so with tables
                    // numbered 3 and 7 the new header table is LandevelMaster8.
                    int maxTableNo = tableNos.Max() + 1;
                    maxTableName = "LandevelMaster" + maxTableNo.ToString();
                }
            }
            else
            {
                // A null or empty list starts numbering at LandevelMaster1.
                maxTableName = "LandevelMaster1";
            }
            return maxTableName;
        }
        /// <summary>
        /// Maps a data type name to a SQL column type with a NOT NULL default; Combo and
        /// CustomCombo columns hold a bigint value, and Date defaults to the server's current time
        /// through getdate().
        /// </summary>
        private string DefaultValueOfColumn(string dataType)
        {
            switch (dataType)
            {
                case "String":
                    return " nvarchar(250) Default ('') NOT NULL";

                case "Int":
                    return " int Default(0) NOT NULL";

                case "Decimal":
                    return " Decimal(12,6) Default(0) NOT NULL";

                case "Date":
                    return " DateTime default(getdate()) NOT NULL";

                case "Combo":
                case "CustomCombo":
                    return " bigInt default(0) NOT NULL";

                default:
                    // Unlisted names give empty text, so the column name is written with no type
                    // after it.
                    return string.Empty;
            }
        }
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (FieldsValidationInAdd())
            {
                // A copy is added rather than mastersColData itself, so clearing the form
                // afterwards leaves the new row unchanged.
                MstColumnPropertiesData excelModel = new MstColumnPropertiesData();
                excelModel.ColumnName = mastersColData.ColumnName;
                excelModel.Caption = mastersColData.Caption;
                excelModel.DataType = mastersColData.DataType;
                excelModel.Position = mastersColData.Position;
                excelModel.Address = mastersColData.Address;
                excelModel.IsRequired = mastersColData.IsRequired;
                excelModel.Width = mastersColData.Width;
                dgMastersColDataSource.Add(excelModel);

                ColumnClear();
            }
        }
        private bool FieldsValidationInAdd()
        {
            // Checks ColumnName, then DataType, then Address, and only for emptiness; a row whose
            // address starts with neither H nor B stays in the grid but every query builder skips
            // it.
            if (!string.IsNullOrEmpty(mastersColData.ColumnName))
            {
                if (!string.IsNullOrEmpty(mastersColData.DataType))
                {
                    if (!string.IsNullOrEmpty(mastersColData.Address))
                    {
                        return true;
                    }
                    else
                    {
                        CustomMessageBox cmb = new CustomMessageBox(MessageType.Info, "Please Enter Address.");
                        cmb.ShowDialog();
                    }
                }
                else
                {
                    CustomMessageBox cmb = new CustomMessageBox(MessageType.Info, "Please Enter DataType.");
                    cmb.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Info, "Please Enter ColumnName.");
                cmb.ShowDialog();
            }
            return false;
        }
        #region Clear Method
        private void ColumnClear()
        {
            mastersColData.ColumnName = string.Empty;
            mastersColData.Caption = string.Empty;
            mastersColData.Address = string.Empty;
            mastersColData.Position = 0;
            // DataType is set to null so the type combo shows no selection.
            mastersColData.DataType = null;
            mastersColData.IsRequired = false;
            mastersColData.Width = 0;
        }

        #endregion
        private void btnClearMastersRow_Click(object sender, RoutedEventArgs e)
        {
            ColumnClear();
        }
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            // Acts on the item of the current cell; with no current item nothing is removed.
            MstColumnPropertiesData masterData = dgMasterCol.CurrentCell.Item as MstColumnPropertiesData;
            if (masterData != null)
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Info, "Are you sure, want to delete the Row?", "Yes", "No");
                cmb.ShowDialog();
                if (cmb.OKClicked)
                {
                    dgMastersColDataSource.Remove(masterData);
                    // Row headers were set in LoadingRow, so after removal they are renumbered
                    // through the helper with the new count.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgMasterCol, dgMastersColDataSource.Count());
                    CustomMessageBox cmb1 = new CustomMessageBox(MessageType.Info, "Row deleted successfully.");
                    cmb1.ShowDialog();
                }
            }
            // Runs whether or not a row was deleted.
            dgMasterCol.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void cbDataType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }



        private void cbModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A module with a positive Id loads its submodules; otherwise the submodule and its
            // list are cleared.
            if (_headerData.Module != null && _headerData.Module.Id > 0)
            {
                subModuleslist = _mh.GetSubModulesList(_headerData.Module);
                comboSubModule.ItemsSource = subModuleslist;
            }
            else
            {
                _headerData.SubModule = null;
                comboSubModule.ItemsSource = null;
            }
        }

        #region Fields Validation
        private bool fieldsValidation()
        {
            // Requires a menu name, then a module, then a submodule, each with a positive Id;
            // caption and position are not checked.
            if (!string.IsNullOrEmpty(_headerData.MenuItem.Name))
            {
                if (_headerData.Module != null && _headerData.Module.Id > 0)
                {
                    if (_headerData.SubModule != null && _headerData.SubModule.Id > 0)
                    {
                        return true;
                    }
                    else
                    {
                        CustomMessageBox cmb = new CustomMessageBox(MessageType.Info, "Please Enter SubModule.");
                        cmb.ShowDialog();
                    }
                }
                else
                {
                    CustomMessageBox cmb = new CustomMessageBox(MessageType.Info, "Please Select Module.");
                    cmb.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Info, "Please Enter Menu Name.");
                cmb.ShowDialog();
            }
            return false;
        }

        #endregion
        private void chbxRequiredTabNames_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cbx = sender as CheckBox;
            if ((object)cbx != null)
            {
                if ((object)cbx.DataContext != null)
                {
                    MstColumnPropertiesData prop = cbx.DataContext as MstColumnPropertiesData;
                    if (prop != null)
                    {
                        // A value of 1 fills the tab grid with one row per distinct H address
                        // followed by one per distinct B address, each carrying only its address;
                        // the tab name is typed in the grid.
                        if (prop.RequiredTabNames == 1)
                        {
                            dgRequiredTabNames.Visibility = Visibility.Visible;
                            List<string> headAdd = dgMastersColDataSource.Where(x => x.Address.StartsWith("H")).Select(x => x.Address).Distinct().ToList();
                            if (headAdd != null && headAdd.Count() > 0)
                            {
                                for (int i = 0; i < headAdd.Count(); i++)
                                {
                                    MstColumnPropertiesData mst = new MstColumnPropertiesData();
                                    mst.Address = headAdd[i];
                                    // Each check adds the addresses again without removing earlier
                                    // rows; InsertQueryPreparation uses the first row per address.
                                    dgTabNamesDataSource.Add(mst);
                                }
                            }
                            List<string> bodyAdd = dgMastersColDataSource.Where(x => x.Address.StartsWith("B")).Select(x => x.Address).Distinct().ToList();
                            if (bodyAdd != null && bodyAdd.Count() > 0)
                            {
                                for (int i = 0; i < bodyAdd.Count(); i++)
                                {
                                    MstColumnPropertiesData mst = new MstColumnPropertiesData();
                                    mst.Address = bodyAdd[i];
                                    dgTabNamesDataSource.Add(mst);
                                }
                            }
                        }

                        else
                        {
                            // Any other value hides the tab grid and drops all tab rows.
                            dgRequiredTabNames.Visibility = Visibility.Collapsed;
                            dgTabNamesDataSource.Clear();
                        }
                    }
                }
            }
        }

        #region GetConfigData
        /// <summary>
        /// Reads the JSON rows from LandevelUserMasters and parses each MasterColumns value into
        /// header and body groups; an empty result returns configData unchanged.
        /// </summary>
        private MstFeaturesData GetMstFeaturesData(string result, MstFeaturesData configData)
        {
            if (!string.IsNullOrEmpty(result))
            {
                // The raw result is kept on the object before it is parsed.
                configData.configJSONFormat = result;
                JArray jArray = JArray.Parse(result);
                if (jArray != null && jArray.Count() > 0)
                {
                    foreach (JObject featurObj in jArray)
                    {
                        if (featurObj["MasterColumns"] != null)
                        {
                            // MasterColumns is stored as text, so it is parsed a second time to
                            // reach its Header and Body arrays.
                            JObject majorCplObj = JsonConvert.DeserializeObject<JObject>(featurObj["MasterColumns"].ToString());
                            if (majorCplObj != null && majorCplObj.Children().Count() > 0)
                            {
                                JToken colMenuItems = majorCplObj["Columns"];
                                JToken headToken = majorCplObj["Header"];
                                if (headToken.Type == JTokenType.Array)
                                {
                                    // Every row read adds its groups to the same configData, so
                                    // several rows accumulate their groups.
                                    configData = HeaderFillingProcess(headToken, configData);
                                }
                                JToken bodyToken = majorCplObj["Body"];
                                if (bodyToken.Type == JTokenType.Array)
                                {
                                    configData = BodyFillingProcess(bodyToken, configData);
                                }
                            }
                        }
                    }
                }
            }
            return configData;
        }
        private MstFeaturesData HeaderFillingProcess(JToken token, MstFeaturesData configData)
        {
            // Each element becomes one header group: address and tab name come from HeaderColumns
            // and its columns from HeaderColumnsData; a missing key leaves that part at its
            // default.
            JArray headerObj = JArray.FromObject(token);
            if (headerObj != null)
            {
                foreach (JObject jsonObj in headerObj.Children())
                {
                    MstHeaderFeaturesData headerData = new MstHeaderFeaturesData(0);

                    if (jsonObj["HeaderColumns"] != null)
                    {
                        JObject columnsCountObj = JObject.FromObject(jsonObj["HeaderColumns"]);
                        if (columnsCountObj["Address"] != null)
                            headerData.address = (string)columnsCountObj["Address"];
                        if (columnsCountObj["TabName"] != null)
                            headerData.TabName = (string)columnsCountObj["TabName"];
                    }
                    if (jsonObj["HeaderColumnsData"] != null)
                    {
                        JArray headColArray = JArray.FromObject(jsonObj["HeaderColumnsData"]);
                        if (headColArray != null)
                        {
                            foreach (JObject mObj in headColArray.Children())
                            {
                                MstColumnPropertiesData headData = GetMstColDataByJObject(mObj);
                                headerData.headerColsList.Add(headData);
                            }
                        }
                    }
                    configData.MstHeaderColsList.Add(headerData);
                }
            }
            return configData;
        }

        private MstFeaturesData BodyFillingProcess(JToken token, MstFeaturesData configData)
        {
            // Body counterpart of HeaderFillingProcess, reading BodyColumns and BodyColumnsData.
            JArray headerObj = JArray.FromObject(token);
            if (headerObj != null)
            {
                foreach (JObject jsonObj in headerObj.Children())
                {
                    MstBodyFeaturesData bodyData = new MstBodyFeaturesData(0);

                    if (jsonObj["BodyColumns"] != null)
                    {
                        JObject columnsCountObj = JObject.FromObject(jsonObj["BodyColumns"]);
                        if (columnsCountObj["Address"] != null)
                            bodyData.address = (string)columnsCountObj["Address"];
                        if (columnsCountObj["TabName"] != null)
                            bodyData.TabName = (string)columnsCountObj["TabName"];
                    }

                    if (jsonObj["BodyColumnsData"] != null)
                    {
                        JArray headColArray = JArray.FromObject(jsonObj["BodyColumnsData"]);
                        if (headColArray != null)
                        {
                            foreach (JObject mObj in headColArray.Children())
                            {
                                MstColumnPropertiesData bodyData1 = GetMstColDataByJObject(mObj);
                                bodyData.bodyColsList.Add(bodyData1);
                            }
                        }
                    }

                    configData.MstBodyColsList.Add(bodyData);
                }
            }
            return configData;
        }
        private MstColumnPropertiesData GetMstColDataByJObject(JObject bColDataObj)
        {
            MstColumnPropertiesData bodyData = new MstColumnPropertiesData();
            // String keys that are missing come back as null; Position and Width must be present
            // because their casts to int and double do not accept a missing value.
            bodyData.ColumnName = (string)bColDataObj["ColumnName"];
            bodyData.Caption = (string)bColDataObj["Caption"];
            bodyData.DataType = (string)bColDataObj["DataType"];
            bodyData.Address = (string)bColDataObj["Address"];
            bodyData.TableName = (string)bColDataObj["TableName"];
            bodyData.Position = (int)bColDataObj["Position"];
            bodyData.Width = (double)bColDataObj["Width"];
            // IsRequired is optional and stays at its default when absent.
            if (bColDataObj["IsRequired"] != null)
                bodyData.IsRequired = (bool)bColDataObj["IsRequired"];
            return bodyData;
        }

        #endregion
        private string GetUpdateMasterTablesByColumns()
        {
            string colVal = string.Empty;

            // Header rows with an empty TableName are the ones added since the master was loaded;
            // loaded rows carry their stored table name.
            List<MstColumnPropertiesData> hList = dgMastersColDataSource.Where(x => x.Address.StartsWith("H") && x.TableName.Equals("")).ToList();
            if (hList != null && hList.Count() > 0)
            {
                // New header columns go into the first table already used by saved header columns;
                // if there is none, a new table is created for them.
                List<string> tableName = dgMastersColDataSource.Where(x => x.Address.StartsWith("H") && !string.IsNullOrEmpty(x.TableName)).Select(y => y.TableName).Distinct().ToList();
                if (tableName.Count() > 0)
                {
                    // A single ADD takes a comma-separated list, so new columns City and Zip give
                    // Alter table dbo.LandevelMaster8 Add [City] nvarchar(250) ... ,[Zip] ....
                    colVal = "Alter table dbo." + tableName[0] + " Add ";
                    int c = 0;
                    foreach (MstColumnPropertiesData hd in hList)
                    {
                        c++;
                        if (c == hList.Count())
                            colVal = colVal + SqlName(hd.ColumnName) + DefaultValueOfColumn(hd.DataType);
                        else
                            colVal = colVal + SqlName(hd.ColumnName) + DefaultValueOfColumn(hd.DataType) + " ,";

                        hd.TableName = tableName[0];
                    }
                }
                else
                {
                    // No saved header table exists, so one is created under the next free number
                    // and registered in LandevelMstTables.
                    string maxTableVal = GetMaxTableName();
                    colVal = "Create table dbo." + maxTableVal + " (EntityId int Identity(1,1) Not Null, MstId bigint default(0) not null,";
                    int c = 0;
                    foreach (MstColumnPropertiesData hd in hList)
                    {
                        c++;
                        if (c == hList.Count())
                            colVal = colVal + SqlName(hd.ColumnName) + DefaultValueOfColumn(hd.DataType) + " ) ";
                        else
                            colVal = colVal + SqlName(hd.ColumnName) + DefaultValueOfColumn(hd.DataType) + " ,";
                        hd.TableName = maxTableVal;
                    }
                    colVal = colVal + "Insert Into dbo.LandevelMstTables(MenuItemId,TableName) Values(" + _headerData.MenuItem.Id.ToString() + ",'" + maxTableVal + "') ";
                    // Appending the new name means a body table created later in the same update
                    // gets the following number: with tables 3 and 7, the header gets 8 and a new
                    // body group 9.
                    tablesList = (tablesList ?? new string[0]).Concat(new[] { maxTableVal }).ToArray();
                }
            }

            StringBuilder bodyColBuilder = new StringBuilder();
            // Each distinct body address is handled on its own and may add an ALTER or a CREATE.
            List<string> bAddresList = dgMastersColDataSource.Where(x => x.Address.StartsWith("B")).Select(x => x.Address).Distinct().ToList();

            if (bAddresList != null && bAddresList.Count() > 0)
            {
                foreach (string b in bAddresList)
                {
                    bodyColBuilder.AppendLine(UpdateBodyColumnsQueryPreparation(b));
                }
            }
            return colVal + bodyColBuilder.ToString();
        }

        private string UpdateBodyColumnsQueryPreparation(string address)
        {
            string colVal = string.Empty;
            // New rows for this address are those with exactly this address and an empty
            // TableName.
            List<MstColumnPropertiesData> bList = dgMastersColDataSource.Where(x => x.Address.Equals(address) && x.TableName.Equals("")).ToList();

            if (bList != null && bList.Count() > 0)
            {
                // The existing table is looked up among rows whose address starts with this
                // address and already have a TableName.
                List<string> tableName = dgMastersColDataSource.Where(x => x.Address.StartsWith(address) && !string.IsNullOrEmpty(x.TableName)).Select(y => y.TableName).Distinct().ToList();
                if (tableName.Count() > 0)
                {
                    // Adds only the new rows to the group's existing table.
                    colVal = "Alter table dbo." + tableName[0] + " Add ";
                    int c = 0;
                    foreach (MstColumnPropertiesData hd in bList)
                    {
                        c++;
                        if (c == bList.Count())
                            colVal = colVal + SqlName(hd.ColumnName) + DefaultValueOfColumn(hd.DataType);
                        else
                            colVal = colVal + SqlName(hd.ColumnName) + DefaultValueOfColumn(hd.DataType) + " ,";
                        hd.TableName = tableName[0];
                    }
                }
                else
                {

                    string maxTableVal = string.Empty;
                    maxTableVal = GetMaxTableName();
                    string tableStr = string.Empty;

                    StringBuilder bodyColBuilder = new StringBuilder();


                    // With no table for the group yet, the CREATE covers every row at this
                    // address, and this table also gets an RNo column that save-created body
                    // tables do not have.
                    List<MstColumnPropertiesData> bList1 = dgMastersColDataSource.Where(x => x.Address.Equals(address)).ToList();
                    if (bList1 != null && bList1.Count() > 0)
                    {
                        if (!string.IsNullOrEmpty(maxTableVal))
                        {
                            tableStr = "Create table dbo." + maxTableVal + " (EntityId int Identity(1,1) Not Null, RNo int default(0) not null, MstId bigint default(0) not null,";
                            int c = 0;
                            foreach (MstColumnPropertiesData hd in bList1)
                            {
                                c++;
                                if (c == bList.Count())
                                    tableStr = tableStr + SqlName(hd.ColumnName) + DefaultValueOfColumn(hd.DataType) + " ) ";
                                else
                                    tableStr = tableStr + SqlName(hd.ColumnName) + DefaultValueOfColumn(hd.DataType) + " ,";

                                hd.TableName = maxTableVal;
                            }
                            bodyColBuilder.AppendLine("Insert Into dbo.LandevelMstTables(MenuItemId,TableName) Values(" + _headerData.MenuItem.Id.ToString() + ",'" + maxTableVal + "')");
                            // Records the new table so later groups in the same update number past
                            // it.
                            tablesList = (tablesList ?? new string[0]).Concat(new[] { maxTableVal }).ToArray();
                        }
                    }
                    string query = tableStr + bodyColBuilder.ToString();

                    // Returns the CREATE and its registration insert at once, skipping the ALTER
                    // text.
                    return query;
                }
            }
            return colVal;
        }

        private void txtMenuItemName_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text is refused unless every character is a letter or digit.
            e.Handled = !AllAreValidLettersNumericValues(e.Text);
        }
        private bool AllAreValidLettersNumericValues(string text)
        {
            // Empty text has no characters to reject and counts as valid.
            foreach (char ch in text)
            {
                if (!Char.IsLetterOrDigit(ch))
                {
                    return false;
                }
            }
            return true;
        }

        private void txtMenuItemName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The space key is blocked here because a TextBox does not report a typed space
            // through PreviewTextInput.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }
    }
}
