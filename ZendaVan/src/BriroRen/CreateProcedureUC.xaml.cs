/*
 * Provides a WPF screen for writing, saving and editing SQL Server stored procedures. It lists the
 * procedure names kept in the FusilStoredProcedures table. Double-clicking one reads its
 * definition and parameters back from the sys.sql_modules and sys.parameters catalogs. All form
 * values pass through the single _headerData object bound to the header panel. Save runs CREATE
 * PROCEDURE and then inserts a table row; Update runs ALTER and then replaces the row. Both wrap
 * the body in a transaction template between ---StartQuery and ---EndQuery marker lines, and those
 * markers are what let a later load cut the body back out.
 */
using GarlaRex.ControlFactory;
using GarlaRex.UserReports;
using BrivaVio;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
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
    public partial class CreateProcedureUC : UserControl
    {
        #region Properties         

        /// <summary>
        /// The one ProcedureData instance set as DataContext of wpheader; every handler reads and
        /// writes the name, parameters and body through it.
        /// </summary>
        ProcedureData _headerData;
        /// <summary>
        /// In-memory copy of the loaded procedure list; Find filters this list instead of querying
        /// again, and a successful save appends to it.
        /// </summary>
        List<FToolMstData> treelist;
        /// <summary>
        /// The list item last double-clicked, kept so that after an update UpdateListViewData can
        /// rename it in place.
        /// </summary>
        ListViewItem editLvitem;
        #endregion

        #region Helpers  

        GarlaRex.MSGHelper _msgh = new GarlaRex.MSGHelper();
        #endregion

        /// <summary>
        /// _headerData must exist and be bound before the list or combo are filled, since later
        /// handlers assume it is set.
        /// </summary>
        public CreateProcedureUC()
        {
            InitializeComponent();
            _headerData = new ProcedureData();
            treelist = new List<FToolMstData>();
            wpheader.DataContext = _headerData;
            DataTypesList();
            ComboProcedureDataType.ItemsSource = DataTypesList();
            ListViewData();
            txtProcedureParameter1.TextWrapping = TextWrapping.Wrap;
            txtProcedureName.Focus();
        }

        private void txtProcedureParameter_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects the whole composed text if any character is not a letter or digit, so a
            // parameter name cannot contain symbols.
            e.Handled = !AllAreValidLettersNumericValues(e.Text);
        }
        /// <summary>
        /// Returns true for an empty string, because the loop never runs.
        /// </summary>
        private bool AllAreValidLettersNumericValues(string text)
        {
            foreach (var ch in text)
            {
                if (!Char.IsLetterOrDigit(ch))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Blocks the space key here, at key level, so a parameter name cannot contain spaces.
        /// </summary>
        private void txtProcedureParameter_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Rebuilds the list from the database; each item carries its FToolMstData in Tag, which
        /// the double-click handler reads back.
        /// </summary>
        private void ListViewData()
        {
            lvFunction.Items.Clear();
            treelist = GetFToolMstList(Convert.ToInt32(FToolMstTypes.Procedures));
            foreach (var item in treelist)
            {
                ListViewItem lvitem = new ListViewItem();
                lvitem.MouseDoubleClick += Lvitem_MouseDoubleClick;
                lvitem.Content = item.Name;
                lvitem.Tag = item;
                lvFunction.Items.Add(lvitem);
            }
        }

        /// <summary>
        /// Reads every row of FusilStoredProcedures ordered by SPName, mapping SPName to Name and
        /// typeId to Id. Returns an empty list when the query gives null or no rows. A typeId that
        /// is not numeric makes Convert.ToInt32 throw.
        /// </summary>
        public List<FToolMstData> GetFToolMstList(int typeId)
        {
            var list = new List<FToolMstData>();
            string query = "select * from dbo." + FTables.FusilStoredProcedures.ToString() + " Order by SPName ";

            var ds = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (ds != null && ds.Rows.Count > 0)
            {
                for (int toolIndex = 0; toolIndex < ds.Rows.Count; toolIndex++)
                {
                    var toolData = new FToolMstData();
                    toolData.Name = ds.Rows[toolIndex]["SPName"].ToString();
                    toolData.Id = Convert.ToInt32(ds.Rows[toolIndex]["typeId"].ToString());
                    list.Add(toolData);
                }
            }
            return list;
        }

        #region Listview MouseDoubleClick     
        /// <summary>
        /// Makes the name read-only so a later ALTER targets the same procedure. It then fills the
        /// parameters and body from the catalog and sets the Update button from the stored TypeId.
        /// </summary>
        private void Lvitem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            editLvitem = sender as ListViewItem;
            if (editLvitem != null && editLvitem.Tag != null)
            {
                FToolMstData toolData = editLvitem.Tag as FToolMstData;
                if (toolData != null)
                {
                    txtProcedureName.IsReadOnly = true;
                    _headerData.ProcedureName = toolData.Name;
                    ProcedureData pData = GetProcedureData(_headerData.ProcedureName);
                    _headerData.ProcedureParameter = pData.ProcedureParameter;
                    _headerData.ProcedureCode = pData.ProcedureCode;
                    string existQuery = " select TypeId from dbo." + FTables.FusilStoredProcedures.ToString() + " where SPName ='" + EscapeSqlLiteral(_headerData.ProcedureName) + "'";
                    var typeId = new GetDataBaseResultHelper().GetResultFromDB(existQuery);
                    // A TypeId of "0" hides Update, so such procedures can be viewed but not
                    // altered here; any other value, or no row at all, shows it.
                    if (!string.IsNullOrEmpty(typeId) && typeId.Equals("0"))
                        btnUpdate.Visibility = Visibility.Collapsed;
                    else btnUpdate.Visibility = Visibility.Visible;
                }
            }
            // Save is hidden after any double-click; the Clear button or a successful update
            // brings it back.
            btnSave.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region Get 
        /// <summary>
        /// The left join yields one row per parameter, ordered by parameter_id so declaration order
        /// is kept. A procedure with no parameters still yields one row, whose Inputs is '' through
        /// ISNULL. On a match it fills and returns _headerData itself. When object_id finds nothing
        /// it returns a new empty ProcedureData and leaves _headerData untouched.
        /// </summary>
        public ProcedureData GetProcedureData(string SPName)
        {
            string query = " SELECT m.definition as SPQuery,'Inputs' = ISNULL(name+' '+type_name(user_type_id),''), p.precision as Prec, p.scale as Scl  FROM sys.sql_modules AS m " + Environment.NewLine
                         + " left join sys.parameters p on m.object_id = p.object_id " + Environment.NewLine
                         + " where m.object_id = object_id('" + EscapeSqlLiteral(SPName) + "') order by parameter_id";

            var ds = new GetDataBaseResultHelper().GetDataTableByQuery(query);

            if (ds != null && ds.Rows.Count > 0)
            {
                _headerData.ProcedureParameter = string.Empty;
                _headerData.ProcedureName = SPName;
                // The definition repeats on every joined row, so the first row is enough.
                string spQuery = ds.Rows[0]["SPQuery"].ToString();
               
                Get(spQuery);

                // Joins the inputs with commas; for example, parameters @a int and @b nvarchar
                // give "@a int,@b nvarchar(max)".
                for (int colIndex = 0; colIndex < ds.Rows.Count; colIndex++)
                {
                    string input = ds.Rows[colIndex]["Inputs"].ToString();
                    // sys.parameters gives the bare type name, so the lengths are put back to
                    // match the types the combo offers, and decimal takes its stored precision and
                    // scale. For example, "@a nvarchar" becomes "@a nvarchar(max)".
                    if (input.EndsWith(" nvarchar")) input += "(max)";
                    else if (input.EndsWith(" decimal")) input += "(" + ds.Rows[colIndex]["Prec"].ToString() + "," + ds.Rows[colIndex]["Scl"].ToString() + ")";
                    if (!string.IsNullOrEmpty(_headerData.ProcedureParameter))
                        _headerData.ProcedureParameter = _headerData.ProcedureParameter + "," + input;
                    else _headerData.ProcedureParameter = input;
                }
                return _headerData;
            }
            else return new ProcedureData();
        }
        #endregion

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' literal, for example O'Brien
        /// becomes O''Brien; null is returned unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        private void Get(string text)
        {
            // Trim drops the line breaks CreateAndUpdateSPName puts around the body between the
            // markers.
            _headerData.ProcedureCode = betweenStrings(text, "---StartQuery", "---EndQuery").Trim();
        }

        /// <summary>
        /// p1 is the index just past the first start marker, and p2 is the first end marker at or
        /// after p1. For "x---StartQuery\nA\n---EndQuery", the marker begins at 1 and is 13
        /// characters long, so p1 is 14 and "\nA\n" is returned. A missing end marker makes p2 -1,
        /// the negative length throws, and the catch returns an empty string.
        /// </summary>
        public static string betweenStrings(string text, string start, string end)
        {

            try
            {
                int p1 = text.IndexOf(start) + start.Length;
                int p2 = text.IndexOf(end, p1);

                if (end == "") return (text.Substring(p1));
                else return text.Substring(p1, p2 - p1);                      

            }
            catch
            {
                return string.Empty;
            }
        }

        #region ComboBox      

        /// <summary>
        /// Returns a fresh list on each call; reassigning it as ItemsSource clears the combo's
        /// selection. decimal is offered bare, while GetProcedureData adds the stored precision and
        /// scale.
        /// </summary>
        private List<string> DataTypesList()
        {
            List<string> datetypes = new List<string>();
            datetypes.Add("nvarchar(max)");
            datetypes.Add("Int");
            datetypes.Add("bigint");
            datetypes.Add("decimal");
            datetypes.Add("datetime");           
            return datetypes;
        }
        #endregion     

        /// <summary>
        /// The procedure is created under the entered name prefixed by the text of
        /// DynamicSPs.GetDyn_Sp. Only an empty result from the execution counts as success. The
        /// list update runs before Clear, because it reads ProcedureName.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (FieldsValidation())
            {
                string storedProcedureName = (DynamicSPs.GetDyn_Sp).ToString() + _headerData.ProcedureName;
                string isStatusExist = CreateAndUpdateSPName("Create", storedProcedureName);
                if (string.IsNullOrEmpty(isStatusExist))
                {
                    var val = new GetDataBaseResultHelper().ExecuteQueryFromDB(PrepareFusilStoredProceduresInsert());
                    _msgh.MessageBox(MessageType.ERROR, "Stored Procedure Saved Succesfully.");
                    AddFunDataToTreeAfterSave();
                    Clear();
                }
            }
        }

        /// <summary>
        /// Checks the name before the body; only the first missing field is reported and focused.
        /// </summary>
        private bool FieldsValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.ProcedureName))
            {
                if (!string.IsNullOrEmpty(_headerData.ProcedureCode))
                {
                    return true;
                }
                else
                {
                    _msgh.MessageBox(MessageType.ERROR, "Please Enter Query.");
                    txtProcedureCode.Focus();
                }
            }
            else
            {
                _msgh.MessageBox(MessageType.ERROR, "Please Enter SP Name.");
                txtProcedureName.Focus();
            }
            return false;
        }
        /// <summary>
        /// Any non-empty result from the LIKE lookup counts as an existing name: it shows a message
        /// and returns false.
        /// </summary>
        private bool SPNameValidation(string spName)
        {
            string query = "Select  ProcedureName from FusilStoredProcedures where ProcedureName like('" + EscapeSqlLiteral(spName) + "')";
             var val = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(val))
            {
                _msgh.MessageBox(TalleTor.LandevelEnums.MessageType.ERROR, "Stored Procedure Name Already Existed.");
                return false;
            }
            else return true;
        }

        /// <summary>
        /// procedureType becomes the leading keyword ("Create" or "Alter"), and any ] in the name
        /// is doubled inside the brackets. The parameter list is placed unparenthesised between the
        /// name and AS. If the body fails at run time, the catch rolls back any open transaction
        /// and selects ERROR_MESSAGE(). The execution result is returned, and callers treat an
        /// empty string as success.
        /// </summary>
        private string CreateAndUpdateSPName(string procedureType,string SPName)
        {
            string query = procedureType + " Procedure [dbo].[" + (SPName == null ? SPName : SPName.Replace("]", "]]")) + "] " + Environment.NewLine
                               + _headerData.ProcedureParameter + Environment.NewLine
                               + " as Begin " + Environment.NewLine
                               + "   SET NOCOUNT ON " + Environment.NewLine
                               + " SET XACT_ABORT ON " + Environment.NewLine
                               + " BEGIN TRY " + Environment.NewLine
                               + " BEGIN TRANSACTION " + Environment.NewLine
                               + "---StartQuery" + Environment.NewLine
                               + _headerData.ProcedureCode + Environment.NewLine
                               + "---EndQuery" + Environment.NewLine
                               + " COMMIT " + Environment.NewLine
                               + " END TRY " + Environment.NewLine
                               + " BEGIN CATCH " + Environment.NewLine
                               + " SELECT ERROR_MESSAGE() " + Environment.NewLine
                               + " IF @@TRANCOUNT > 0 " + Environment.NewLine
                               + " ROLLBACK " + Environment.NewLine
                               + " END CATCH " + Environment.NewLine
                               + " END ";
            var val = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);
            return val;
        }

        private string PrepareFusilStoredProceduresInsert()
        {
            var columns = new Dictionary<string, object>();
            // Stores the same prefixed name used in the CREATE. TypeId 1 keeps Update visible when
            // the procedure is reopened.
            columns.Add("SPName", "'" + EscapeSqlLiteral((DynamicSPs.GetDyn_Sp).ToString() + _headerData.ProcedureName) + "'");
            columns.Add("TypeId", 1);
            var prepareQueryHelper = new TransHelper.PrepareQueryHelper();
            return prepareQueryHelper.PrepareInsertQuery(FTables.FusilStoredProcedures.ToString(), columns);
        }

        /// <summary>
        /// ALTER uses ProcedureName as shown, which for a loaded procedure is already the full
        /// stored name. The table row is then deleted and re-inserted in one batch. The list rename
        /// runs before Clear, because it reads ProcedureName.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (FieldsValidation())
            {
                var isStatusExist = CreateAndUpdateSPName("Alter", _headerData.ProcedureName);
                if (string.IsNullOrEmpty(isStatusExist))
                {
                    StringBuilder queryBuilder = new StringBuilder();
                    queryBuilder.AppendLine("Delete from dbo.FusilStoredProcedures where SPName = '" + EscapeSqlLiteral(_headerData.ProcedureName) + "'");
                    queryBuilder.AppendLine(PrepareFusilStoredProceduresUpdate());
                    var val = new GetDataBaseResultHelper().ExecuteQueryFromDB(queryBuilder.ToString());
                    _msgh.MessageBox(MessageType.ERROR, "Stored Procedure Updated Succesfully.");
                    UpdateListViewData();
                    Clear();
                    btnUpdate.Visibility = Visibility.Collapsed;
                    btnSave.Visibility = Visibility.Visible;
                }
           }
        }

        /// <summary>
        /// Builds the same insert as a save, but without adding the prefix, since a loaded name
        /// already carries it.
        /// </summary>
        private string PrepareFusilStoredProceduresUpdate()
        {
            var columns = new Dictionary<string, object>();
            columns.Add("SPName", "'" + EscapeSqlLiteral(_headerData.ProcedureName) + "'");
            columns.Add("TypeId", 1);
            var prepareQueryHelper = new TransHelper.PrepareQueryHelper();
            return prepareQueryHelper.PrepareInsertQuery(FTables.FusilStoredProcedures.ToString(), columns);
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            Clear();
            btnUpdate.Visibility = Visibility.Collapsed;
            btnSave.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Setting ItemsSource to null before reassigning it drops the combo's selection. Clear
        /// also makes the name editable again for a new procedure.
        /// </summary>
        private void Clear()
        {
            _headerData.ProcedureId = Convert.ToInt64(0);
            _headerData.ProcedureName = string.Empty;
            _headerData.ProcedureParameter = string.Empty;
            ComboProcedureDataType.ItemsSource = null;
            ComboProcedureDataType.ItemsSource = DataTypesList();
            _headerData.ProcedureCode = string.Empty;
            txtProcedureName.IsReadOnly = false;
            txtSearch.Clear();
            txtProcedureName.Focus();
        }

        #region Button Click
        private void btnFind_Click(object sender, RoutedEventArgs e)
        {
            lvFunction.Items.Clear();
            // Matches case-insensitively by substring over treelist, so an empty search lists
            // every entry, including ones saved in this session.
            var list = treelist.Where(x => x.Name.ToLower().Contains((txtSearch.Text).ToLower())).ToList();
            if (list != null && list.Count > 0)
            {
                foreach (var item in list)
                {
                    ListViewItem lvitem = new ListViewItem();
                    lvitem.Content = item.Name;
                    lvitem.MouseDoubleClick += Lvitem_MouseDoubleClick;
                    lvitem.Tag = item;
                    lvFunction.Items.Add(lvitem);
                }
            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtProcedureParameter.Text) && ComboProcedureDataType.SelectedValue != null)
            {
                if (!string.IsNullOrEmpty(_headerData.ProcedureParameter))
                    _headerData.ProcedureParameter = _headerData.ProcedureParameter + ",@" + txtProcedureParameter.Text + " " + ComboProcedureDataType.SelectedValue?.ToString();
                else
                    _headerData.ProcedureParameter = _headerData.ProcedureParameter + "@" + txtProcedureParameter.Text + " " + ComboProcedureDataType.SelectedValue?.ToString();

                txtProcedureParameter.Text = "";
                ComboProcedureDataType.ItemsSource = null;
                ComboProcedureDataType.ItemsSource = DataTypesList();
                txtProcedureParameter.Focus();
            }
            else
            {
                // Reports both missing inputs together when neither is given, otherwise only the
                // one that is missing.
                if (string.IsNullOrEmpty(txtProcedureParameter.Text) && ComboProcedureDataType.SelectedValue == null)
                {
                    _msgh.MessageBox(MessageType.ERROR, "Please Enter Input and DataType.");
                    txtProcedureParameter.Focus();
                }
                else if (string.IsNullOrEmpty(txtProcedureParameter.Text))
                {
                    _msgh.MessageBox(MessageType.ERROR, "Please Enter Input");
                    txtProcedureParameter.Focus();
                }
                else if (ComboProcedureDataType.SelectedValue == null)
                {
                    _msgh.MessageBox(MessageType.ERROR, "Please Enter DataType.");
                    ComboProcedureDataType.Focus();
                }
            }
        }
        private void btnfunParClear_Click(object sender, RoutedEventArgs e)
        {
            // Empties the whole parameter list; there is no way to remove a single entry.
            _headerData.ProcedureParameter = string.Empty;
        }

        #endregion

        private void miNotepad_Click(object sender, RoutedEventArgs e)
        {
            NotepadCallingProcess();
        }

        private void NotepadCallingProcess()
        {
            try
            {
            }
            catch (Exception ex)
            {
                _msgh.MessageBox(MessageType.INFORMATION, ex.Message);
            }
        }
        /// <summary>
        /// Adds the new procedure under its stored, prefixed name, and leaves Id at its default.
        /// Adding it to treelist lets Find see it without a reload.
        /// </summary>
        private void AddFunDataToTreeAfterSave()
        {        
            ListViewItem lvitem = new ListViewItem();
            lvitem.MouseDoubleClick += Lvitem_MouseDoubleClick;
            lvitem.Content = (DynamicSPs.GetDyn_Sp).ToString() + _headerData.ProcedureName;
            FToolMstData item = new FToolMstData();
            item.Name = (DynamicSPs.GetDyn_Sp).ToString()+ _headerData.ProcedureName;
            lvitem.Tag = item;
            treelist.Add(item);
            lvFunction.Items.Add(lvitem);
        }

        /// <summary>
        /// Renames the remembered item and its Tag data in place rather than reloading the list.
        /// </summary>
        private void UpdateListViewData()
        {
            if (editLvitem != null)
            {
                editLvitem.Content = _headerData.ProcedureName;
                if (editLvitem.Tag != null)
                {
                    FToolMstData item = editLvitem.Tag as FToolMstData;
                    if (item != null)
                    {
                        item.Name = _headerData.ProcedureName;
                    }
                }
            }
        }
    }
}
