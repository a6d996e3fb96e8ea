/*
 * Defines column entries through a form whose fields live in _headerData, the DataContext of
 * wpheader. Saving takes one of three paths. It can create a new numbered table that holds the
 * column, add the column to an existing table, or record a non-posting column that has no physical
 * column. Each path joins its SQL statements into one batch sent through GetDataBaseResultHelper,
 * and an empty result string counts as success. Double-clicking an entry in lvColumns loads its
 * stored properties and swaps Save for Update. tablesList, treelist and editLvitem carry state
 * between the event handlers.
 */
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Interaction logic for ColumnMasterCreationUC.xaml
    /// </summary>
    public partial class ColumnMasterCreationUC : UserControl
    {
        /// <summary>
        /// Every handler reads and writes the form through this object, and bindings keep it in
        /// step with the controls, so changing a property here also changes what the form shows.
        /// </summary>
        ColumnMstData _headerData;
        List<string> columnTypeList;
        private ZendaVan.BriroRen.Helpers.UserTransHelper _th;
        private List<FunctionData> funNamesList;
        private List<PrivoLia.MstType> mstTypeGroupList;
        /// <summary>
        /// Backs both the list view and the search in btnFind_Click, and AddFunDataToTreeAfterSave
        /// appends to it so a newly saved column can be found without reloading.
        /// </summary>
        private List<FToolMstData> treelist;
        /// <summary>
        /// The list item last double-clicked, kept so an update can rename that same item
        /// afterwards.
        /// </summary>
        private ListViewItem editLvitem;
        private List<string> dataTypeList;
        private List<string> eventTypeList;
        /// <summary>
        /// Filled when the existing-table box is checked and again on every save; GetTableName
        /// derives the next free table number from it, and CheckTableNameInDatabase may append to
        /// it.
        /// </summary>
        string[] tablesList = null;
        private PrepareQueryHelper _pqh;

        public ColumnMasterCreationUC()
        {
            InitializeComponent();
            _headerData = new ColumnMstData();
            this.wpheader.DataContext = _headerData;
            // _th must exist before ListViewData runs below, because that call loads the list
            // through it.
            _th = new Helpers.UserTransHelper();
            treelist = new List<ZendaVan.RenreZaldefen.Tool.FToolMstData>();
           
            ListViewData();
            //Combo Box Intializations..
            dataTypeList = new List<string>();
            // The combo items are enum names as strings, and validation and ReturnDefaultVar
            // compare _headerData.DataType against exactly these names.
            foreach (FusilTransDataTypes dataType in Enum.GetValues(typeof(FusilTransDataTypes)))
            {
                dataTypeList.Add(dataType.ToString());
            }
            comboDataType.ItemsSource = dataTypeList;
            columnTypeList = new List<string>();
            foreach (FusilColumnTypes columnType in Enum.GetValues(typeof(FusilColumnTypes)))
            {
                columnTypeList.Add(columnType.ToString());
            }
            comboColumnType.ItemsSource = columnTypeList;
            // Function entries loaded here are matched by FunctionId when an existing column is
            // loaded and when a function is picked.
            funNamesList = _th.GetFunctionsList();
            comboFunction.ItemsSource = funNamesList;
            chbxExistingTable.Checked += chbxExistingTable_Checked;
            chbxExistingTable.Unchecked += chbxExistingTable_Unchecked;
            // GetEventTypesList also stores its list in eventTypeList, which the double-click
            // loader uses to match the saved EventType.
            comboEventType.ItemsSource = GetEventTypesList();
            mstTypeGroupList = GetMstTypeGroupList();
            comboMstType.ItemsSource = mstTypeGroupList;
        }

        /// <summary>
        /// Builds the event type names from FEventTypes, keeps them in eventTypeList and returns
        /// that same list for the combo.
        /// </summary>
        private List<string> GetEventTypesList()
        {            
            eventTypeList = new List<string>();
            foreach (FEventTypes dataType in Enum.GetValues(typeof(FEventTypes)))
            {
                eventTypeList.Add(dataType.ToString());
            }
            return eventTypeList;
        }

        /// <summary>
        /// Reads every distinct group id and name pair into MstType objects; a null or empty table
        /// gives an empty list, so the combo is just empty.
        /// </summary>
        private List<PrivoLia.MstType> GetMstTypeGroupList()
        {
            var list = new List<PrivoLia.MstType>();
            string query = @" select distinct MstTypeGroupId, MstTypeGroupName from dbo." + FTables.MstTypeGroups.ToString();
            
            System.Data.DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    PrivoLia.MstType data = new PrivoLia.MstType();
                    data.Id = Convert.ToInt32(dt.Rows[i]["MstTypeGroupId"]);
                    data.Name = dt.Rows[i]["MstTypeGroupName"].ToString();
                    list.Add(data);                    
                }
            }
            return list;
        }
        /// <summary>
        /// Clears and rebuilds lvColumns from the tool master entries of the Columns type; each
        /// item's Tag holds its FToolMstData so the double-click handler can read the Id.
        /// </summary>
        private void ListViewData()
        {
            lvColumns.Items.Clear();
            treelist = _th.GetFToolMstList(Convert.ToInt32(FToolMstTypes.Columns));

            foreach (var d in treelist)
            {
                ListViewItem lvitem = new ListViewItem();
                lvitem.MouseDoubleClick += Lvitem_MouseDoubleClick;
                lvitem.Content = d.Name;
                lvitem.Tag = d;
                lvColumns.Items.Add(lvitem);
            }
        }

        /// <summary>
        /// Checks run in order: required fields, then the character rule, then name uniqueness
        /// among Columns entries; a failure at any step shows its message and stops before an id is
        /// taken or SQL is built.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (FieldsValidation())
            {
                // The text input filter sees only each typed piece, so the whole name is checked
                // again here before it goes into SQL.
                if (!AllAreValidLettersNumericValues(_headerData.ColumnName))
                {
                    CustomMessageBox nameMsgbox = new CustomMessageBox(MessageType.Error, "Column Name may contain only letters and digits.");
                    nameMsgbox.ShowDialog();
                    txtColumnName.Focus();
                    return;
                }
                if (_th.ToolMstNameValidation(Convert.ToInt32(FToolMstTypes.Columns), _headerData.ColumnName))
                {
                    // The new id is taken only after the name has passed, and all three save paths
                    // write it into every statement of their batch.
                    _headerData.ColumnId = _th.GetMaxToolMstId();
                    if (chbxNonPostingColumns.IsChecked != true)
                    {
                        // Refetched here even if the existing-table box was never checked, so the
                        // next generated table number reflects the tables that exist now.
                        tablesList = _th.GetExistingTablesList();                        
                        // Must run before either create path, since both build their SQL from
                        // _headerData.TableName.
                        GetTableName();
                        if (_headerData.ExistingTable == 0)
                        {
                            CreateColInNewTable();
                        }
                        else
                        {
                            CreateColumnInExistingTable();
                        }
                    }
                    else
                    {
                        // Non-posting columns get only metadata rows; no table is created or
                        // altered.
                        NonPostingColumns();
                    }
                }
                else
                {
                    CustomMessageBox custMsgbox = new CustomMessageBox(MessageType.Error, "Column Name Already Exists. Please Enter Another Name.");
                    custMsgbox.ShowDialog();
                    txtColumnName.Focus();
                }
            }            
        }

        /// <summary>
        /// Uses the table chosen in comboTables (copied into TableName by GetTableName) and refuses
        /// a column name that already exists in that table. On success the batch runs ALTER TABLE,
        /// the properties insert and the tool master insert together, and the new item is added to
        /// the list.
        /// </summary>
        private bool CreateColumnInExistingTable()
        {
            if (!string.IsNullOrEmpty(_headerData.Tables))
            {
                //Validating Column Name
                if (_th.TableColumnNameValidation(_headerData.TableName, _headerData.ColumnName))
                {
                    //Prepareing Query to Create Column In Exiting Table
                    StringBuilder sbQuery = new StringBuilder();
                    sbQuery.Append(AlterTableQuery());
                    // The leading space separates the ALTER statement from the INSERT that follows
                    // it in the same batch.
                    sbQuery.Append(" " + InsertFusilColumnProperties(0));
                    sbQuery.Append(_th.PrepareFusilToolMstQuery((int)_headerData.ColumnId, _headerData.ColumnName, Convert.ToInt32(FToolMstTypes.Columns)));
                    // An empty string back from the batch is treated as success; any text is taken
                    // as an error.
                    string result = new GetDataBaseResultHelper().GetResultFromDB(sbQuery.ToString());
                    if (string.IsNullOrEmpty(result))
                    {
                        CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Column Created Succesfully.");
                        customMessageBox.ShowDialog();
                        // The list item is built from _headerData, so it has to be added before
                        // Clear wipes those values.
                        AddFunDataToTreeAfterSave();
                        Clear();
                    }
                    else
                    {
                        CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Please check details.");
                        customMessageBox.ShowDialog();
                        return false;
                    }

                }
                else
                {
                    CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Column Name Already Exists. Please change the Column Name.");
                    customMessageBox.ShowDialog();
                    return false;
                }
            }
            else
            {
                CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Please Select Table.");
                customMessageBox.ShowDialog();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends one batch that creates the table, registers it in FusilTransTables, inserts the
        /// column properties with NonPostingColumn 0 and adds the tool master entry; the list and
        /// form are updated only when the batch returns an empty result.
        /// </summary>
        private bool CreateColInNewTable()
        {
            
            //Prepareing Query to Create Table and insert data into columnproperties and services.
            StringBuilder sbQuery = new StringBuilder();
            sbQuery.Append(CreateTableQuery());
            sbQuery.Append(InsertIntoFusilTransTables());
            sbQuery.Append(InsertFusilColumnProperties(0));            
            sbQuery.Append(_th.PrepareFusilToolMstQuery((int)_headerData.ColumnId, _headerData.ColumnName, Convert.ToInt32(FToolMstTypes.Columns)));
            string result = new GetDataBaseResultHelper().GetResultFromDB(sbQuery.ToString());

            if (string.IsNullOrEmpty(result))
            {
                CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Column Created Succesfully.");
                customMessageBox.ShowDialog();
                AddFunDataToTreeAfterSave();
                Clear();
            }
            else
            {
                CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Please check details.");
                customMessageBox.ShowDialog();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passing 1 marks the column as non-posting and leaves TableColumnName out of the
        /// properties row; only that row and the tool master entry are written.
        /// </summary>
        private void NonPostingColumns()
        {
                        
            //Prepareing Query to insert data into columnproperties and services.
            StringBuilder sbQuery = new StringBuilder();
            sbQuery.Append(InsertFusilColumnProperties(1));            
            sbQuery.Append(_th.PrepareFusilToolMstQuery((int)_headerData.ColumnId, _headerData.ColumnName, Convert.ToInt32(FToolMstTypes.Columns)));
            string result = new GetDataBaseResultHelper().GetResultFromDB(sbQuery.ToString());


            if (string.IsNullOrEmpty(result))
            {
                CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Non Posting Column Created Succesfully.");
                customMessageBox.ShowDialog();
                AddFunDataToTreeAfterSave();
                Clear();
            }
            else {
                CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Please check details.");
                customMessageBox.ShowDialog();
            }
            
        }

        /// <summary>
        /// Maps the properties table's column names to values from the form for an insert.
        /// FunctionId and MstTypeId fall back to 0 when nothing is selected, so a plain column
        /// stores 0 in both.
        /// </summary>
        private string InsertFusilColumnProperties(int postingCol)
        {
            System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();
            dic.Add("ColumnId", _headerData.ColumnId);
            dic.Add("DataType", _pqh.GetStringValueForPosting(_headerData.DataType));
            dic.Add("ColumnType", _pqh.GetStringValueForPosting(_headerData.ColumnType));
            dic.Add("FunctionId", _headerData.Function != null ? _headerData.Function.FunctionId : 0);
            dic.Add("MstTypeId", _headerData.MstType != null ? _headerData.MstType.Id : 0);
            dic.Add("Formula", _pqh.GetStringValueForPosting(_headerData.Formula));
            dic.Add("TableName", _pqh.GetStringValueForPosting(_headerData.TableName));
            // Only posting columns have a physical column, so only they record which table column
            // holds the value.
            if (postingCol.Equals(0))
                dic.Add("TableColumnName", _pqh.GetStringValueForPosting(_headerData.ColumnName));            
            dic.Add("NonPostingColumn", postingCol);
            dic.Add("EventType", _pqh.GetStringValueForPosting(_headerData.EventType));
            return _pqh.PrepareInsertQuery(FTables.FusilColumnProperties.ToString(), dic);
        }

        private string InsertIntoFusilTransTables()
        {
            // A positional insert of the column id, the table name with single quotes doubled, and
            // 0; for example id 57 and table tbl3 give Values(57,'tbl3', 0).
            return @"Insert into dbo."+FTables.FusilTransTables.ToString()+"  Values(" + _headerData.ColumnId + ",'" + (_headerData.TableName ?? string.Empty).Replace("'", "''") +"', 0)";
        }

        /// <summary>
        /// Each generated table starts with an identity EntityId and TransId and RNo that default
        /// to 0, followed by the user's column. For example, table tbl4, column Qty and type Int
        /// give Create table dbo.[tbl4] (..., [Qty] int Default(0) NOT NULL).
        /// </summary>
        private string CreateTableQuery()
        {
            string columnType = ReturnDefaultVar();
            string query;
            query = @"Create table dbo." + QuoteIdentifier(_headerData.TableName) + " " +
                            "([EntityId] [int] IDENTITY(1,1) NOT NULL,TransId bigint default(0) not null, RNo int default(0) not null," + QuoteIdentifier(_headerData.ColumnName) + " " + columnType + ")";
            return query;
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any closing bracket inside it, so a]b
        /// becomes [a]]b] and null becomes [].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        private string AlterTableQuery()
        {
            // The NOT NULL default from ReturnDefaultVar lets SQL Server fill rows already in the
            // table when the column is added.
            string columnType = ReturnDefaultVar();
            string query = @"Alter table dbo." + QuoteIdentifier(_headerData.TableName) + " Add " + QuoteIdentifier(_headerData.ColumnName) + " " + columnType;

            return query;
        }

        /// <summary>
        /// For an existing table it simply takes the chosen name. Otherwise it makes tbl plus one
        /// more than the highest number in tablesList: tbl1, tbl2 and tbl7 give tbl8, and an empty
        /// or null list gives tbl1. CheckTableNameInDatabase then confirms the name is free.
        /// </summary>
        private void GetTableName()
        {
            if (_headerData.ExistingTable == 1)
            {
                _headerData.TableName = _headerData.Tables;
            }
            else
            {
                if (tablesList != null && tablesList.Count() > 0)
                {
                    // This reads the number after the tbl prefix of each listed name.
                    // Every name in tablesList must have a purely numeric remainder there, or
                    // Convert.ToInt32 throws.
                    int[] tableCountArr = tablesList.Select(x => Convert.ToInt32(x.Remove(0, DynamicTables.tbl.ToString().Length))).ToArray();
                    // Max is safe here because the list already had at least one name.
                    if (tableCountArr != null && tableCountArr.Count() > 0)
                    {
                        int tableCount = tableCountArr.Max() + 1;
                        _headerData.TableName = DynamicTables.tbl.ToString() + tableCount.ToString();
                    }
                }
                else
                {
                    _headerData.TableName = DynamicTables.tbl.ToString() + 1.ToString();
                }
                // This call and CheckTableNameInDatabase recurse into each other until a generated
                // name is not found in the database.
                CheckTableNameInDatabase();
            }
        }

        /// <summary>
        /// Asks INFORMATION_SCHEMA whether the generated name already exists. If it does, the name
        /// joins tablesList and GetTableName runs again, so the next number comes out one higher.
        /// For example, if tablesList is null and tbl1 exists, the list becomes {tbl1} and the
        /// retry yields tbl2. A result of 0 or an empty one keeps the current name.
        /// </summary>
        private void CheckTableNameInDatabase()
        {
            string query = "if exists(select * from INFORMATION_SCHEMA.TABLES where TABLE_NAME='" + (_headerData.TableName ?? string.Empty).Replace("'", "''") + "')select 1 as res Else select 0 as res;";
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                if (result.Equals("1"))
                {
                    if (tablesList != null)    
                    {                        
                        // Adds the name only if it is not already in the list, so the list holds
                        // no duplicates.
                        List<string> currentTable = tablesList.Where(x => x.Equals(_headerData.TableName)).ToList();
                        if (currentTable.Count == 0)
                        {
                            tablesList = tablesList.Concat(new string[] { _headerData.TableName }).ToArray();
                        }
                    }
                    else
                    {
                        tablesList = new string[] { _headerData.TableName };
                    }
                    GetTableName();
                }
            }
        }

        /// <summary>
        /// Maps the data type name to a SQL column definition that always has a default and NOT
        /// NULL. Int and CheckBox share int, Combo and CustomCombo share bigint, and any other name
        /// gives an empty string.
        /// </summary>
        private string ReturnDefaultVar()
        {
            string columnType = string.Empty ;
            if (_headerData.DataType == "String")
            {
                columnType = "nvarchar(250) Default ('') NOT NULL";
            }
            else if (_headerData.DataType == "Int" || _headerData.DataType == "CheckBox" )
            {
                columnType = "int Default(0) NOT NULL";
            }
            else if (_headerData.DataType == "Decimal")
            {
                columnType = "Decimal(12,6) Default(0) NOT NULL";
            }
            else if (_headerData.DataType == "Date")
            {
                columnType = "DateTime default(getdate()) NOT NULL";
            }
            else if (_headerData.DataType == "Combo" )
            {
                columnType = "bigInt default(0) NOT NULL";
            }
            else if (_headerData.DataType == "CustomCombo")
            {
                columnType = "bigInt default(0) NOT NULL";
            }
            return columnType;
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            Clear();
        }
        /// <summary>
        /// Resets every bound field and puts the controls back into create mode, so Save is
        /// visible, Update is hidden and the checkboxes are enabled again.
        /// </summary>
        private void Clear()
        {
            _headerData.ColumnName = string.Empty;
            _headerData.DataType = null;
            _headerData.EventType = null;
            _headerData.Caption = string.Empty;
            _headerData.MstType = null;
            _headerData.TableName = null;            
            _headerData.Formula = string.Empty;
            _headerData.ColumnType = null;
            _headerData.Function = null;
            _headerData.ExistingTable = 0;
            _headerData.NonPostingColumn = 0;
            txtTable.Visibility = Visibility.Hidden;
            chbxExistingTable.IsEnabled = true;
            txtColumnName.IsEnabled = true;
            comboDataType.IsEnabled = true;
            chbxNonPostingColumns.IsChecked = false;
            chbxNonPostingColumns.Visibility = Visibility.Visible;
            chbxNonPostingColumns.IsEnabled = true;
            chbxExistingTable.Visibility = Visibility.Visible;
            this.btnSave.Visibility = Visibility.Visible;
            this.btnUpdate.Visibility = Visibility.Hidden;            

        }
        /// <summary>
        /// Validates the fields, then checks the name while excluding this column's own id, so
        /// keeping the current name still passes; a non-empty result skips the refresh and leaves
        /// the form as it is.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (FieldsValidation())
            {
                if (_th.ToolMstNameCheckInUpdate(Convert.ToInt32(FToolMstTypes.Columns), _headerData.ColumnName, (int)_headerData.ColumnId))
                {
                    StringBuilder updateSbQuery = new StringBuilder();
                    updateSbQuery.Append(UpdateColumnPropertiesData());

                    string updateResult = new GetDataBaseResultHelper().GetResultFromDB(updateSbQuery.ToString());
                    if (string.IsNullOrEmpty(updateResult))
                    {
                        CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Column Updated SuccessFully.");
                        customMessageBox.ShowDialog();

                        // The list item is refreshed from _headerData before Clear empties it.
                        UpdateListViewData();
                        Clear();


                        this.btnUpdate.Visibility = Visibility.Hidden;
                        this.btnSave.Visibility = Visibility.Visible;
                    }
                }
            }          
        }

        /// <summary>
        /// Writes the current column name back onto the list item that was opened for editing, so
        /// the list shows the new name without reloading.
        /// </summary>
        private void UpdateListViewData()
        {
            
            if (editLvitem != null)
            {
                editLvitem.Content = _headerData.ColumnName;
                if (editLvitem.Tag != null)
                {                    
                    ColumnMstData headerData = editLvitem.Tag as ColumnMstData;
                    if (headerData != null)
                    {
                        headerData.ColumnName = _headerData.ColumnName;
                        headerData.Caption = _headerData.Caption;
                        headerData.ColumnId = _headerData.ColumnId;
                        headerData.DataType = _headerData.DataType;
                        headerData.ColumnType = _headerData.ColumnType;
                        headerData.MstType.Id = _headerData.MstType.Id;
                        headerData.MstType.Name = _headerData.MstType.Name;                        
                        headerData.Formula = _headerData.Formula;
                        if(_headerData.NonPostingColumn == 1)
                        {
                            chbxNonPostingColumns.IsChecked = true;
                        }
                        headerData.Function.FunctionId = _headerData.Function.FunctionId;
                    }
                }
            }                                   
        }

        /// <summary>
        /// Updates only DataType, ColumnType, MstTypeId, Formula, FunctionId and EventType for the
        /// row with this ColumnId. The table name, table column name and non-posting flag stay as
        /// they were stored.
        /// </summary>
        private string UpdateColumnPropertiesData()
        {
            System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();
            dic.Add("DataType", _pqh.GetStringValueForPosting(_headerData.DataType));
            dic.Add("ColumnType", _pqh.GetStringValueForPosting(_headerData.ColumnType));
            dic.Add("MstTypeId", _headerData.MstType != null ? _headerData.MstType.Id : 0);
            dic.Add("Formula", _pqh.GetStringValueForPosting(_headerData.Formula));
            dic.Add("FunctionId", _headerData.Function != null ? _headerData.Function.FunctionId : 0);
            dic.Add("EventType", _pqh.GetStringValueForPosting(_headerData.EventType));
            string query = _pqh.PrepareUpdateQuery(FTables.FusilColumnProperties.ToString(), dic, " Where ColumnId = " + _headerData.ColumnId);            
            string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);
            return query;
        }

        /// <summary>
        /// Runs the checks in a fixed order (name, data type, column type); each one shows its own
        /// message, so only the first failure is reported.
        /// </summary>
        private bool FieldsValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.ColumnName))
            {
                if (DataTypeValidation())
                {
                    if (ColumnTypeValidation())
                    {
                        return true;
                    }
                }
            }
            else
            {
                CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Please enter Column Name.");
                customMessageBox.ShowDialog();

            }
            return false;
        }

        /// <summary>
        /// A Function column needs a selected function with an id above 0, and a Formula column
        /// needs non-empty formula text; any other column type passes, and a missing column type
        /// fails with a message.
        /// </summary>
        private bool ColumnTypeValidation()
        {
            bool validFlag = false;
             if (!string.IsNullOrEmpty(_headerData.ColumnType))
             {
                 if (_headerData.ColumnType.Equals(FusilColumnTypes.Function.ToString()))
                 {
                     if (_headerData.Function != null && _headerData.Function.FunctionId > 0)
                     {
                         validFlag = true;
                     }
                     else
                     {
                         CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Please Select Function.");
                         customMessageBox.ShowDialog();
                         return false;
                     }
                 }
                 else if (_headerData.ColumnType.Equals(FusilColumnTypes.Formula.ToString()))
                 {
                     if (!string.IsNullOrEmpty(_headerData.Formula))
                     {
                         validFlag = true;
                     }
                     else
                     {
                         CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Please Enter Formula.");
                         customMessageBox.ShowDialog();
                         return false;
                     }
                 }
                 else
                 {
                     validFlag = true;
                 }
             }
             else
             {
                 CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Please Select Column Type.");
                 customMessageBox.ShowDialog();
             }
             return validFlag;
        }

        /// <summary>
        /// Combo and CustomCombo need a master type with an id above 0; other data types pass, and
        /// a missing data type fails with a message.
        /// </summary>
        private bool DataTypeValidation()
        {
            bool validFlag = false;
            if (!string.IsNullOrEmpty(_headerData.DataType))
            {
                if (_headerData.DataType.Equals(FusilTransDataTypes.Combo.ToString()) || _headerData.DataType.Equals(FusilTransDataTypes.CustomCombo.ToString()))
                {
                    if (_headerData.MstType != null && _headerData.MstType.Id > 0)
                    {
                        return true;
                    }
                    else
                    {
                        CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Please Select Mst Type.");
                        customMessageBox.ShowDialog();
                        return false;
                    }
                }
                else
                {
                    validFlag = true;
                }
            }
            else
            {
                CustomMessageBox customMessageBox = new CustomMessageBox(MessageType.Error, "Please Select DataType.");
                customMessageBox.ShowDialog();
            }
            return validFlag;
        }

        private bool ValidateMstType()
        {
            string query = @"select  top(1) MstTypeGroupId from dbo."+FTables.MstTypeGroups.ToString()+" where MstTypeGroupName ='" + (_headerData.MstType.Name ?? string.Empty).Replace("'", "''") + "'";
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                _headerData.MstType.Id = Convert.ToInt64(result);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads one stored column into the form. Saved values are matched against the lists that
        /// feed the combos, so each selection is the item the combo already holds. A value with no
        /// match leaves the previous selection in place, except EventType, which is set to null.
        /// </summary>
        private void Lvitem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            editLvitem = sender as ListViewItem;
            if (editLvitem != null && editLvitem.Tag != null)
            {
                FToolMstData data = editLvitem.Tag as FToolMstData;
                if (data != null)
                {
                    if (data.Id > 0)
                    {
                        // The helper functions in the query return the group and function names
                        // next to the raw ids; an Id of 0 or below skips the lookup altogether.
                        string query = @"select *, ISNULL(dbo.MstTypeGroupName(MstTypeId),'') as MstTypeName, dbo.FusilToolMstName(FunctionId) as FunctionName  from dbo." + FTables.FusilColumnProperties.ToString()+"  Where ColumnId = " + data.Id;
                        DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            _headerData.ColumnId = data.Id;
                            _headerData.ColumnName = data.Name;
                            if (dt.Columns.Contains("FunctionId"))
                            {
                                string funid = dt.Rows[0]["FunctionId"].ToString();
                                // Ids are compared as strings, so a NULL FunctionId (empty text)
                                // matches no function.
                                var functionData = funNamesList.Where(x => x.FunctionId.ToString().Equals(funid)).ToList();
                                if (functionData.Count() > 0)
                                {
                                    _headerData.Function = functionData[0];
                                }
                            }
                            if (dt.Columns.Contains("ColumnType"))
                            {
                                var coltypes = columnTypeList.Where(x => x.Equals(dt.Rows[0]["ColumnType"].ToString())).ToList();
                                if (coltypes.Count() > 0)
                                {
                                    _headerData.ColumnType = coltypes[0];
                                }
                            }


                            if (dt.Columns.Contains("EventType"))
                            {
                                var eventData = eventTypeList.Where(x => x.Equals(dt.Rows[0]["EventType"].ToString())).ToList();
                                if (eventData.Count() > 0)
                                {
                                    _headerData.EventType = eventData[0];
                                }
                                else
                                {
                                    _headerData.EventType = null;
                                }
                            }

                            if (dt.Columns.Contains("MstTypeId"))
                            {
                                string funid = dt.Rows[0]["MstTypeId"].ToString();                                
                                var mstGroupData = mstTypeGroupList.Where(x => x.Id.ToString().Equals(funid)).ToList();
                                if (mstGroupData.Count() > 0)
                                {
                                    _headerData.MstType = mstGroupData[0];
                                }
                            }
                            if (dt.Columns.Contains("Formula")) _headerData.Formula = dt.Rows[0]["Formula"].ToString();
                            if (dt.Columns.Contains("NonPostingColumn"))
                            {
                                // A non-posting column keeps its data type editable. A posting
                                // column already has a physical SQL column, so its data type is
                                // locked as well, and either way the non-posting flag cannot
                                // change.
                                if (dt.Rows[0]["NonPostingColumn"].ToString().Equals("1"))
                                {
                                    chbxNonPostingColumns.IsChecked = true;
                                    chbxNonPostingColumns.IsEnabled = false;
                                    comboDataType.IsEnabled = true;
                                }
                                else
                                {
                                    chbxNonPostingColumns.IsChecked = false;
                                    chbxNonPostingColumns.IsEnabled = false;
                                    txtColumnName.IsEnabled = false;
                                    comboDataType.IsEnabled = false;
                                }
                            }


                            // Edit mode hides the existing-table option and Save, and locks the
                            // column name, since the name and the table are fixed once saved.
                            chbxExistingTable.Visibility = Visibility.Hidden;
                            txtColumnName.IsEnabled = false;
                            btnSave.Visibility = Visibility.Hidden;
                            btnUpdate.Visibility = Visibility.Visible;
                            
                            if (dt.Columns.Contains("DataType"))
                            {
                                if (dataTypeList == null)
                                {
                                    dataTypeList = new List<string>();
                                    dataTypeList.Add(dt.Rows[0]["DataType"].ToString());
                                }
                                // The saved type is matched against the enum names, so a stored
                                // type that is not in FusilTransDataTypes leaves the previous
                                // selection.
                                var dtypes = dataTypeList.Where(x => x.Equals(dt.Rows[0]["DataType"].ToString())).ToList();

                                if (dtypes.Count() > 0)
                                {
                                    _headerData.DataType = dtypes[0];
                                }
                            }

                        }
                    }
                }
            }
            
        }

        private void txtColumnName_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects any typed text containing something other than a letter or digit, so the
            // character is never inserted.
            e.Handled = !AllAreValidLettersNumericValues(e.Text);            
        }

        /// <summary>
        /// Uses Char.IsLetterOrDigit, which accepts Unicode letters, so Qté1 passes while Qty_1 and
        /// Qty 1 fail; an empty string returns true.
        /// </summary>
        private bool AllAreValidLettersNumericValues(string text)
        {
            foreach (char ch in text)
            {
                if (!Char.IsLetterOrDigit(ch))
                {
                    return false;
                }

            }
            return true;
        }

        private void txtColumnName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A space typed into a WPF TextBox does not reach PreviewTextInput, so it is blocked
            // here instead.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shows the function panels for Function or the formula panel for Formula, and clears
        /// whatever belongs to the other kind so a stale function or formula is not saved with the
        /// column.
        /// </summary>
        private void comboColumnType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_headerData.ColumnType != null && _headerData.ColumnType.Equals("Function"))
            {
                spFunction.Visibility = Visibility.Visible;
                spFunParameters.Visibility = Visibility.Visible;
                spFormula.Visibility = Visibility.Hidden;                
                _headerData.Formula = string.Empty;
            }
            else if (_headerData.ColumnType != null && _headerData.ColumnType.Equals("Formula"))
            {
                spFormula.Visibility = Visibility.Visible;
                spFunction.Visibility = Visibility.Hidden;
                spFunParameters.Visibility = Visibility.Hidden;
                if (_headerData.Function != null)
                    _headerData.Function.FunctionParameter = string.Empty;
                _headerData.Function = null;
            }
            else
            {               
                spFunction.Visibility = Visibility.Hidden;
                spFunParameters.Visibility = Visibility.Hidden;
                if (_headerData.Function != null)
                    _headerData.Function.FunctionParameter = string.Empty;
                _headerData.Function = null;
                spFormula.Visibility = Visibility.Hidden;
                _headerData.Formula = string.Empty;
            }


        }

        /// <summary>
        /// Copies the parameter text from the funNamesList entry with the same FunctionId; if no
        /// entry matches, the parameter becomes empty.
        /// </summary>
        private void comboFunction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_headerData.Function != null)
            {
                var funNamesDataList = funNamesList.Where(x => x.FunctionId.Equals(_headerData.Function.FunctionId)).ToList();
                if (funNamesDataList != null && funNamesDataList.Count() > 0)
                {
                    _headerData.Function.FunctionParameter = funNamesDataList[0].FunctionParameter;
                }
                else
                    _headerData.Function.FunctionParameter = String.Empty;
            }
        }

        /// <summary>
        /// Combo and CustomCombo show the master type picker; any other type hides it and clears
        /// MstType.
        /// </summary>
        private void comboDataType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_headerData.DataType != null)
            {
                if (_headerData.DataType.Equals(FusilTransDataTypes.Combo.ToString()) || _headerData.DataType.Equals(FusilTransDataTypes.CustomCombo.ToString()))
                {
                    spMstType.Visibility = Visibility.Visible;
                }
                else
                {
                    spMstType.Visibility = Visibility.Hidden;
                    _headerData.MstType = null;
                    // A ValidationColumn is always saved as non-posting, so the flag is forced to
                    // 1 and the checkbox is locked.
                    if (_headerData.DataType.Equals(FusilTransDataTypes.ValidationColumn.ToString()))
                    {
                        _headerData.NonPostingColumn = 1;
                        chbxNonPostingColumns.IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the saved column to the list and to treelist without reloading, so the item opens
        /// on double-click and shows up in searches.
        /// </summary>
        private void AddFunDataToTreeAfterSave()
        {
            ListViewItem lvitem = new ListViewItem();
            lvitem.MouseDoubleClick += Lvitem_MouseDoubleClick;
            lvitem.Content = _headerData.ColumnName;
            FToolMstData headerdata = new FToolMstData();
            headerdata.Id = Convert.ToInt32(_headerData.ColumnId);
            headerdata.Name = _headerData.ColumnName;
            lvitem.Tag = headerdata;
            treelist.Add(headerdata);
            lvColumns.Items.Add(lvitem);
        }

        /// <summary>
        /// Case-insensitive substring search over treelist, so empty text lists every entry and no
        /// match leaves the list empty.
        /// </summary>
        private void btnFind_Click(object sender, RoutedEventArgs e)
        {             
            this.lvColumns.Items.Clear();

            var tlist = treelist.Where(x => x.Name.ToLower().Contains(txtSearch.Text.ToLower())).ToList();
            if (tlist != null && tlist.Count > 0)
            {
                foreach (var d in tlist)
                {
                    ListViewItem lvitem = new ListViewItem();
                    lvitem.Content = d.Name;
                    lvitem.MouseDoubleClick += Lvitem_MouseDoubleClick;
                    lvitem.Tag = d;
                    lvColumns.Items.Add(lvitem);
                }
            }
        }
        /// <summary>
        /// Hides the table picker and drops the fetched table list.
        /// </summary>
        private void chbxExistingTable_Unchecked(object sender, RoutedEventArgs e)
        {
            comboTables.Visibility = Visibility.Hidden;
            tablesList = null;
            comboTables.ItemsSource = tablesList;
        }

        /// <summary>
        /// Fetches the current tables and lists them in the picker.
        /// </summary>
        private void chbxExistingTable_Checked(object sender, RoutedEventArgs e)
        {            
            comboTables.Visibility = Visibility.Visible;
            tablesList = _th.GetExistingTablesList();
            comboTables.ItemsSource = tablesList;            
        }

        /// <summary>
        /// Non-posting columns have no table, so the table options are hidden. In create mode the
        /// data type is reset unless it is ValidationColumn, and the combo gets a freshly built
        /// list; the dataTypeList field is not changed.
        /// </summary>
        private void chbxNonPostingColumns_Checked(object sender, RoutedEventArgs e)
        {
            chbxExistingTable.Visibility = Visibility.Hidden;            
            comboTables.Visibility = Visibility.Hidden;
            if (this.btnSave.Visibility == Visibility.Visible)
            {
                if (!FusilTransDataTypes.ValidationColumn.ToString().Equals(_headerData.DataType))
                {
                    _headerData.DataType = null;
                    List<string> dataTypeList = new List<string>();
                    foreach (FusilTransDataTypes dataType in Enum.GetValues(typeof(FusilTransDataTypes)))
                    {
                        dataTypeList.Add(dataType.ToString());
                    }
                    comboDataType.ItemsSource = dataTypeList;
                }
            }
                       
        }

        /// <summary>
        /// Shows the existing-table option again in its unchecked state and rebuilds the data type
        /// choices from the enum.
        /// </summary>
        private void chbxNonPostingColumns_Unchecked(object sender, RoutedEventArgs e)
        {
            chbxExistingTable.Visibility = Visibility.Visible;
            chbxExistingTable.IsChecked = false;
            List<string> dataTypeList = new List<string>();
            foreach (FusilTransDataTypes dataType in Enum.GetValues(typeof(FusilTransDataTypes)))
            {
                dataTypeList.Add(dataType.ToString());
            }
            comboDataType.ItemsSource = dataTypeList;
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            // Reads the chosen table's column names from INFORMATION_SCHEMA with quotes doubled;
            // when no table is chosen or no columns come back, nothing is shown.
            string query = @"select COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME = '"+(_headerData.Tables ?? string.Empty).Replace("'", "''")+"'";
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Shows the names in a small dialog that has only a Cancel button.
                CustomGrid cg = new CustomGrid();
                ListBox lb = new ListBox();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    lb.Items.Add(dt.Rows[i]["COLUMN_NAME"].ToString());
                }
                cg.Children.Add(lb);
                CustomWindow win = new CustomWindow(cg, "", "Cancel", "Table Column Names");
                win.Height = 250;
                win.Width = 150;
                win.ShowDialog();
            }            
        }
    }
}
