/*
 * Lets the user create, edit and find named functions. A form bound to a FunctionData header holds
 * the name, parameters and code, and a list view shows existing Functions-type tool-master
 * entries. Save validates the form, assigns a new id and sends the tool-master insert and the
 * LandevelFunctions insert as one query string. Double-clicking a list entry loads it into the
 * form and swaps Save for Update. Update rewrites both rows and renames that entry in place. The
 * handlers share _headerData, treelist and editLvitem, and Clear returns the form to its empty,
 * id-zero state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Tool;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Interaction logic for FunctionCreationUC.xaml
    /// </summary>
    public partial class FunctionCreationUC : UserControl
    {
        /// <summary>
        /// Form state and DataContext of wpheader; handlers set its properties instead of writing
        /// to the text boxes, and Save, Update and validation read from it.
        /// </summary>
        FunctionData _headerData;
        /// <summary>
        /// Cached Functions entries; Find filters this list instead of querying again, and a
        /// successful save appends to it.
        /// </summary>
        List<FToolMstData> treelist;
        /// <summary>
        /// List item last double-clicked, which Update renames in place; Clear does not reset it.
        /// </summary>
        ListViewItem editLvitem;
        UserTransHelper _th;

        public FunctionCreationUC()
        {
            InitializeComponent();
            // DataContext is bound before the list loads, so the form is live even if the list is
            // empty.
            _th = new UserTransHelper();
            _headerData = new FunctionData();
            treelist = new List<FToolMstData>();
            wpheader.DataContext = _headerData;
            ListViewData();
            txtFunctionParameter1.TextWrapping = TextWrapping.Wrap;
            txtFunctionName.Focus();
        }

        /// <summary>
        /// Rebuilds the list from a fresh query and replaces treelist; each item carries its
        /// FToolMstData in Tag so the double-click handler can recover the Id.
        /// </summary>
        private void ListViewData()
        {
            lvFunction.Items.Clear();
            treelist = new UserTransHelper().GetFToolMstList(Convert.ToInt32(FToolMstTypes.Functions));
            foreach (FToolMstData data in treelist)
            {
                ListViewItem lvitem = new ListViewItem();
                lvitem.MouseDoubleClick += Lvitem_MouseDoubleClick;
                lvitem.Content = data.Name;
                lvitem.Tag = data;
                lvFunction.Items.Add(lvitem);
            }
        }
        /// <summary>
        /// Parameters build up as "@@#"-prefixed entries joined by commas, for example adding "x"
        /// then "y" gives "@@#x,@@#y".
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(txtFunctionParameter.Text))
            {
                if (!String.IsNullOrEmpty(_headerData.FunctionParameter)) _headerData.FunctionParameter = _headerData.FunctionParameter + ",@@#" + txtFunctionParameter.Text;
                else _headerData.FunctionParameter = _headerData.FunctionParameter + "@@#" + txtFunctionParameter.Text;
            }
            else
            {
                CustomMessageBox win = new CustomMessageBox(MessageType.MessageBox, "Please Enter Function Parameter.");
                win.ShowDialog();
            }
            // The input box is cleared and refocused in both branches, including after the
            // empty-input message.
            txtFunctionParameter.Text = "";
            txtFunctionParameter.Focus();
        }

        /// <summary>
        /// Adds the just-saved function to the list and treelist without querying again; it reads
        /// FunctionId, so it must run before Clear sets the id back to 0.
        /// </summary>
        private void AddFunDataToTreeAfterSave()
        {
            ListViewItem lvitem = new ListViewItem();
            lvitem.MouseDoubleClick += Lvitem_MouseDoubleClick;
            lvitem.Content = _headerData.FunctionName;
            FToolMstData data = new FToolMstData();
            data.Name = _headerData.FunctionName;
            data.Id = (int)_headerData.FunctionId;
            lvitem.Tag = data;
            treelist.Add(data);
            lvFunction.Items.Add(lvitem);
        }
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (FieldsValidation())
            {
                // Order matters: fields are validated first, then name uniqueness is checked, and
                // only then is an id taken.
                if (_th.ToolMstNameValidation(Convert.ToInt32(FToolMstTypes.Functions), _headerData.FunctionName))
                {
                    // The id is fetched before any query is built because both the tool-master row
                    // and the functions row use it.
                    _headerData.FunctionId = _th.GetMaxToolMstId();
                    StringBuilder qry = new StringBuilder();
                    // Both inserts are joined in one StringBuilder and go to the database in a
                    // single ExecuteQueryFromDB call.
                    qry.Append(_th.PrepareLandevelToolMstQuery((int)_headerData.FunctionId, _headerData.FunctionName, Convert.ToInt32(FToolMstTypes.Functions)));

                    qry.Append(PrepareLandevelFunctionsQuery());

                    string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(qry.ToString());

                    // An empty result string counts as success; any other result leaves the form
                    // and list unchanged without a message.
                    if (String.IsNullOrEmpty(result))
                    {
                        CustomMessageBox win = new CustomMessageBox(MessageType.MessageBox, "Function Saved Succesfully.");
                        win.ShowDialog();
                        AddFunDataToTreeAfterSave();
                        Clear();
                    }
                }
                else
                {
                    CustomMessageBox win = new CustomMessageBox(MessageType.MessageBox, "Function Name Already Exists. Please Enter Another Name");
                    win.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Builds the LandevelFunctions insert with values already written as SQL literals: the id
        /// raw, and strings wrapped in single quotes with inner quotes doubled.
        /// </summary>
        private string PrepareLandevelFunctionsQuery()
        {
            string _functionCoderes = FunctionCodeString();

            Dictionary<string, object> pairs = new Dictionary<string, object>();

            pairs.Add("FunctionId", _headerData.FunctionId);
            pairs.Add("FunctionParameter", "'" + _headerData.FunctionParameter.Replace("'", "''") + "'");
            // FunctionCodeString has already doubled the quotes, so the code is only wrapped here,
            // not escaped again.
            pairs.Add("FunctionCode", "'" + _functionCoderes + "'");

            PrepareQueryHelper qH = new PrepareQueryHelper();

            return qH.PrepareInsertQuery(FTables.LandevelFunctions.ToString(), pairs);            

        }
        /// <summary>
        /// Doubles single quotes in the code, then serializes it as
        /// {"a":{"e":{"FunctionCode":...}}}; for code it's the JSON holds "it''s". Callers run
        /// FieldsValidation first, since Value.ToString() on a null code would throw.
        /// </summary>
        private string FunctionCodeString()
        {
            Dictionary<string, object> data = new Dictionary<string, object> { { "FunctionCode", _headerData.FunctionCode } };

            var results = data
                .Where(x => x.Value.ToString().Contains("'"))
                .ToList();
            
            if (results.Count > 0)
            {
                foreach (KeyValuePair<string, object> kvp in results)
                {
                    data[kvp.Key] = kvp.Value.ToString().Replace("'", "''");
                }
            }

            var _data = new { e = data };
            var aa = new { a = _data };
            var _js = JsonConvert.SerializeObject(aa);
            return _js.ToString();
        }
        /// <summary>
        /// Checks name, then parameters, then code; the first empty field shows a message, takes
        /// focus and makes the method return false.
        /// </summary>
        private bool FieldsValidation()
        {
            if (!String.IsNullOrEmpty(_headerData.FunctionName))
            {
                if (!String.IsNullOrEmpty(_headerData.FunctionParameter))
                {
                    if (!String.IsNullOrEmpty(_headerData.FunctionCode)) return true;
                    else
                    {
                        CustomMessageBox win = new CustomMessageBox(MessageType.MessageBox, "Please Enter Function Code.");
                        win.ShowDialog();
                        txtFunctionCode.Focus();
                    }
                }
                else
                {
                    CustomMessageBox win = new CustomMessageBox(MessageType.MessageBox, "Please Enter Function Parameters.");
                    win.ShowDialog();
                    txtFunctionParameter1.Focus();
                }
            }
            else
            {
                CustomMessageBox win = new CustomMessageBox(MessageType.MessageBox, "Please Enter Function Name.");
                win.ShowDialog();
                txtFunctionName.Focus();
            }
            return false;
        }
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (FieldsValidation())
            {
                // The name check passes the function's own id so the function being edited can
                // keep its current name.
                if (_th.ToolMstNameCheckInUpdate(Convert.ToInt32(FToolMstTypes.Functions), _headerData.FunctionName, (int)_headerData.FunctionId))
                {
                    StringBuilder qry = new StringBuilder();
                    string _functionCode = FunctionCodeString();

                    if (!String.IsNullOrEmpty(_functionCode))
                    {
                        Dictionary<string, object> ToolMst = new Dictionary<string, object>();
                        ToolMst.Add("Name", "'" + _headerData.FunctionName.Replace("'", "''") + "'");
                        // The tool-master row is matched by Id and the functions row by
                        // FunctionId, both from the loaded function.
                        qry.Append(new PrepareQueryHelper().PrepareUpdateQuery(FTables.LandevelToolMst.ToString(), ToolMst, " where Id = " + _headerData.FunctionId));

                        Dictionary<string, object> data = new Dictionary<string, object>();
                        data.Add("FunctionCode", "'" + _functionCode + "'");
                        data.Add("FunctionParameter", "'" + _headerData.FunctionParameter.Replace("'", "''") + "'");
                        qry.Append(new PrepareQueryHelper().PrepareUpdateQuery(FTables.LandevelFunctions.ToString(), data, " where FunctionId = " + _headerData.FunctionId.ToString()));

                        string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(qry.ToString());

                        if (String.IsNullOrEmpty(result))
                        {
                            CustomMessageBox win = new CustomMessageBox(MessageType.MessageBox, "Function Updated SuccessFully.");
                            win.ShowDialog();
                            UpdateListViewData();
                            Clear();
                            // After an update the form goes back to Save mode, like btnClear_Click
                            // does.
                            btnUpdate.Visibility = Visibility.Collapsed;
                            btnSave.Visibility = Visibility.Visible;
                        }
                    }
                }
                else
                {
                    CustomMessageBox win = new CustomMessageBox(MessageType.MessageBox, "Function Name Already Exists In This Type. Please Enter Another Function Name.");
                    win.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Renames the edited item and its tagged FToolMstData; that tag is the same object held in
        /// treelist, so later searches see the new name.
        /// </summary>
        private void UpdateListViewData()
        {
            if (editLvitem != null)
            {
                editLvitem.Content = _headerData.FunctionName;
                if (editLvitem.Tag != null)
                {
                    FToolMstData data = editLvitem.Tag as FToolMstData;
                    if (data != null)
                    {
                        data.Name = _headerData.FunctionName;
                        data.Id = (int)_headerData.FunctionId;
                    }
                }
            }

        }
        /// <summary>
        /// Besides clearing the form, reloads the list from the database, which also drops any
        /// active search filter.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            Clear();
            ListViewData();
            btnUpdate.Visibility = Visibility.Collapsed;
            btnSave.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Resets only the bound fields and the search box; the id of 0 marks "nothing loaded", and
        /// callers switch the Save/Update buttons themselves.
        /// </summary>
        private void Clear()
        {
            _headerData.FunctionId = 0;
            _headerData.FunctionName = string.Empty;
            _headerData.FunctionParameter = string.Empty;
            _headerData.FunctionCode = string.Empty;
            txtSearch.Clear();
            txtFunctionName.Focus();
        }
        private void btnFind_Click(object sender, RoutedEventArgs e)
        {
            lvFunction.Items.Clear();
            // Case-insensitive substring match over the cached list, so "sum" matches "GetSum" and
            // an empty search matches every entry.
            List<FToolMstData> filterlist = treelist.Where(x => x.Name.ToLower().Contains(txtSearch.Text.ToLower())).ToList();
            if (filterlist != null && filterlist.Count > 0)
            {
                foreach (FToolMstData data in filterlist)
                {
                    ListViewItem lvitem = new ListViewItem();
                    lvitem.Content = data.Name;
                    lvitem.MouseDoubleClick += Lvitem_MouseDoubleClick;
                    lvitem.Tag = data;
                    lvFunction.Items.Add(lvitem);
                }
            }
        }
        /// <summary>
        /// Name and id come from the item's tag, and parameters and code are fetched by id; the
        /// buttons switch to Update mode even when the tag is missing.
        /// </summary>
        private void Lvitem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            editLvitem = sender as ListViewItem;
            if (editLvitem != null && editLvitem.Tag != null)
            {
                FToolMstData data = editLvitem.Tag as FToolMstData;
                if (data != null)
                {
                    _headerData.FunctionName = data.Name;
                    _headerData.FunctionId = data.Id;
                    var aa = _th.GetFunctionData(data.Id);
                    _headerData.FunctionParameter = aa.FunctionParameter;
                    _headerData.FunctionCode = aa.FunctionCode;
                }
            }
            btnSave.Visibility = Visibility.Collapsed;
            btnUpdate.Visibility = Visibility.Visible;
        }
        private void btnfunParClear_Click(object sender, RoutedEventArgs e)
        {
            // Removes all accumulated parameters at once, since btnAdd_Click can only append.
            _headerData.FunctionParameter = String.Empty;
        }
        private void miNotepad_Click(object sender, RoutedEventArgs e)
        {
            NotepadCallingProcess();
        }
        /// <summary>
        /// Opens an editor seeded with the current code and writes back only when OK was clicked;
        /// any exception is shown as an error message instead of propagating.
        /// </summary>
        private void NotepadCallingProcess()
        {
            try
            {
                NarrationShortCutKeyForBodyUC s_uc = new NarrationShortCutKeyForBodyUC(_headerData.FunctionCode, "FunctionCode");
                if (s_uc.win.OKClicked)
                {
                    _headerData.FunctionCode = s_uc._narrationData.Narration1;
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(MessageType.Error, ex.Message).ShowDialog();
            }
        }

    }

}
