/*
 * Lets a user link an inbound column, a tab name and a function to a menu item, and save or update
 * that link as a row in the LandevelAssignInboundColumns table. The combo boxes write into one
 * bound header object, and every handler reads its selections from that object. Picking a module
 * fills the sub-module list, and picking a sub-module fills the transaction list. Get opens a
 * report of existing rows; picking one copies its values back and switches the form from Save to
 * Update. Both Save and Update check the fields, then check for a duplicate, then run their SQL.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool.FTool;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Interaction logic for AssignInboundColumnUC.xaml
    /// </summary>
    public partial class AssignInboundColumnUC : UserControl
    {
        #region Private Member

        /// <summary>
        /// Bound object behind wpheader; the combos write the selected module, sub-module,
        /// transaction, column, tab and function into it, and the query builders read from it.
        /// </summary>
        private LandevelInboundColumnData _headerData;

        private List<MstType> modulesList;

        private List<MstType> subModuleslist;

        private UserTransHelper _th;

        private List<LandevelMenuItemData> MenuItemNameList;

        private List<MstType> ColumnList;

        /// <summary>
        /// Names of the FTabs enum values, in enum order; used as the tab combo source and to match
        /// a tab name from a report row.
        /// </summary>
        private List<string> tabNamesList;

        /// <summary>
        /// Functions list shown in comboFunction and searched by FunctionId when a report row is
        /// loaded.
        /// </summary>
        private List<TalleTor.DataModel.FunctionData> funNamesList;

        #endregion

        #region Constructor
        public AssignInboundColumnUC()
        {
            InitializeComponent();
            _headerData = new LandevelInboundColumnData();
            _th = new UserTransHelper();
            tabNamesList = new List<string>();
            // Bindings inside wpheader resolve against _headerData, so combo selections land in
            // its properties.
            wpheader.DataContext = _headerData;
            // ColumnList feeds the inbound column combo and is searched by Name when a report row
            // is loaded.
            ColumnList = _th.GetFToolMstListbyMstType(Convert.ToInt32(FToolMstTypes.InboundColumns));
            comboInboundColumn.ItemsSource = ColumnList;
            foreach (FTabs enumValue in Enum.GetValues(typeof(FTabs)))
            {
                tabNamesList.Add(enumValue.ToString());
            }
            cbTabName.ItemsSource = tabNamesList;
            modulesList = _th.GetModulesList();
            comboModule.ItemsSource = modulesList;
            funNamesList = _th.GetFunctionsList();
            comboFunction.ItemsSource = funNamesList;
        }

        #endregion

         #region Events

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // The duplicate check runs only after field validation has passed, so Transaction is
            // non-null when its query is built.
            if (FieldsValidation())
            {
                if (InboundColumnNameValidation())
                {
                    SavingProcess();
                }
                else
                {
                    CustomMessageBox error = new CustomMessageBox(MessageType.Information, "Inbound Column Already Exists. Please Select Another Inbound Column.");
                    error.ShowDialog();
                    comboInboundColumn.Focus();
                }
            }
        }

        /// <summary>
        /// Inserts the row. An empty or null result from ExecuteQueryFromDB counts as success; any
        /// other text is shown as a failure and the form is left as it was.
        /// </summary>
        private void SavingProcess()
        {
            //Saving Transaction
            string query = AssignInboundColumnQueryProcess();
            var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);
            if (string.IsNullOrEmpty(result))
            {
                CustomMessageBox error = new CustomMessageBox(MessageType.Information, "Assign Inbound Column Saved Successfully.");
                error.ShowDialog();
                // Clear keeps module, sub-module and transaction, so several columns can be
                // assigned to the same transaction one after another.
                Clear();
            }
            else
            {
                CustomMessageBox error = new CustomMessageBox(MessageType.Information, "Please Check Details.");
                error.ShowDialog();
            }
        }

        private string AssignInboundColumnQueryProcess()
        {
            StringBuilder query = new StringBuilder();
            PrepareQueryHelper qh = new PrepareQueryHelper();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("MenuItemId", _headerData.Transaction.MenuItemId);
            parameters.Add("ColumnId", _headerData.InboundColumn.Id);
            // Only the tab name goes through GetStringValueForPosting; the three ids go in as
            // numbers.
            parameters.Add("TabName", qh.GetStringValueForPosting(_headerData.TabName));
            parameters.Add("FunctionId", _headerData.Function.FunctionId);
            query.AppendLine(qh.PrepareInsertQuery(FTables.LandevelAssignInboundColumns.ToString(), parameters));
            return query.ToString();
        }

        /// <summary>
        /// Checks transaction, inbound column, tab name and function in that order; the first one
        /// missing shows its message and the method returns false. A set id must be above zero.
        /// Only a missing function also moves focus to its combo.
        /// </summary>
        private bool FieldsValidation()
        {
            if (_headerData.Transaction != null && _headerData.Transaction.MenuItemId > 0)
            {
                if (_headerData.InboundColumn != null && _headerData.InboundColumn.Id > 0)
                {
                    if (!string.IsNullOrEmpty(_headerData.TabName))
                    {
                        if (_headerData.Function != null && _headerData.Function.FunctionId > 0)
                        {
                            return true;
                        }
                        else
                        {
                            CustomMessageBox error = new CustomMessageBox(MessageType.Information, "Please Select Function.");
                            error.ShowDialog();
                            comboFunction.Focus();
                        }
                    }
                    else
                    {
                        CustomMessageBox error = new CustomMessageBox(MessageType.Information, "Please Select TabName.");
                        error.ShowDialog();
                    }
                }
                else
                {
                    CustomMessageBox error = new CustomMessageBox(MessageType.Information, "Please Select Inbound Column.");
                    error.ShowDialog();
                }
            }
            else
            {
                CustomMessageBox error = new CustomMessageBox(MessageType.Information, "Please Select Transaction.");
                error.ShowDialog();
            }
            return false;
        }

        /// <summary>
        /// Returns true when no row for this menu item and column exists. The query returns "1" or
        /// "0". A result of "0", or an empty or null result, gives true; "1" or any other text
        /// gives false. Example: MenuItemId 12 and ColumnId 5 give "...Where MenuItemId=12 and
        /// ColumnId = 5 ) select 1 else select 0".
        /// </summary>
        private bool InboundColumnNameValidation()
        {
            // The column id comes from _headerData.ColumnId, not from InboundColumn.Id, which is
            // the value the insert and update write.
            string query = "if exists (Select * from dbo." + FTables.LandevelAssignInboundColumns.ToString() + " Where MenuItemId=" + _headerData.Transaction.MenuItemId.ToString()
                                                                                + " and ColumnId = " + _headerData.ColumnId.ToString() + " ) select 1 else select 0";
            var result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                if (result.Equals("0"))
                    return true;
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Full reset: also drops module, sub-module and transaction, which Clear itself leaves in
        /// place.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            _headerData.Module = null;
            _headerData.SubModule = null;
            _headerData.Transaction = null;
            Clear();
        }

        /// <summary>
        /// Resets the fields of one assignment and puts the form back in Save mode by showing Save
        /// and hiding Update.
        /// </summary>
        private void Clear()
        {
            _headerData.TabName = null;
            _headerData.InboundColumn = null;
            _headerData.Function = null;
            comboTransactions.IsEnabled = true;
            btnSave.Visibility = Visibility.Visible;
            btnUpdate.Visibility = Visibility.Collapsed;
        }

        private void comboModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_headerData.Module != null && _headerData.Module.Id > 0)
            {
                subModuleslist = _th.GetSubModulesList(_headerData.Module);
                // Adds an "Other Tabs" entry with Id 0 to the sub-module list;
                // comboSubModule_SelectionChanged uses Id 0 to tell it apart from real
                // sub-modules.
                var _newitem = new MstType(0, "Other Tabs");
                subModuleslist.Add(_newitem);
                comboSubModule.ItemsSource = subModuleslist;
            }
            else
            {
                // With no module chosen, the sub-module is cleared so that stale transactions are
                // not left for Save.
                _headerData.SubModule = null;
                comboSubModule.ItemsSource = null;
            }
        }

        /// <summary>
        /// Chooses the transaction source by sub-module id: above 0 loads that sub-module's menu
        /// items, 0 loads the "Other Tabs" list, and null clears the transaction and its combo.
        /// </summary>
        private void comboSubModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_headerData.SubModule != null && _headerData.SubModule.Id > 0)
            {
                MenuItemNameList = _th.GetMenuItemNameList(_headerData.SubModule.Id);
                comboTransactions.ItemsSource = MenuItemNameList;
            }
            else if (_headerData.SubModule != null && _headerData.SubModule.Id == 0)
            {
                this.MenuItemNameList = new GetMstListHelper().GetOtherTabsList();
                comboTransactions.ItemsSource = MenuItemNameList;
            }
            else
            {
                _headerData.Transaction = null;
                comboTransactions.ItemsSource = null;
            }
        }

        private void comboTransactions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            // The report needs a menu item id, so Get is blocked until a transaction is chosen.
            if (_headerData.Transaction != null && _headerData.Transaction.MenuItemId > 0)
            {
                GetLandevelInboundColumnViewData();
            }
            else
            {
                CustomMessageBox cmBox = new CustomMessageBox(MessageType.Information, "Please Select Transaction.");
                cmBox.ShowDialog();
                comboTransactions.Focus();
            }
        }

        /// <summary>
        /// Opens a 600 by 400 report window modally for the current menu item. After it closes, a
        /// picked row (rowData not null) is copied into the form. TabName is matched against the
        /// enum names, ColumnName against column names, and FunctionId by comparing strings. A
        /// field with no match keeps its current value.
        /// </summary>
        private void GetLandevelInboundColumnViewData()
        {
            LandevelInboundFunctionalityReportUC fmrUC = new LandevelInboundFunctionalityReportUC(_headerData.Transaction.MenuItemId);
            CustomWindow cw = new CustomWindow(fmrUC, "", "Close", "Inbound Column's Report");
            cw.Width = 600;
            cw.Height = 400;
            // The report gets a reference to its window, which it needs to close itself.
            fmrUC.cwin = cw;
            cw.ShowDialog();
            if (fmrUC.rowData != null)
            {
                if (fmrUC.rowData["EntityId"] != null)
                    _headerData.EntityId = Convert.ToInt32(fmrUC.rowData["EntityId"].ToString());
                var tabNameEntity = tabNamesList.Where(x => x.Equals(fmrUC.rowData["TabName"].ToString())).ToList();
                if (tabNameEntity != null && tabNameEntity.Count() > 0)
                {
                    _headerData.TabName = tabNameEntity[0];
                }
                var inColEntity = ColumnList.Where(x => x.Name.Equals(fmrUC.rowData["ColumnName"].ToString())).ToList();
                if (inColEntity != null && inColEntity.Count() > 0)
                {
                    _headerData.InboundColumn = inColEntity[0];
                }
                var funEntity = funNamesList.Where(x => x.FunctionId.ToString().Equals(fmrUC.rowData["FunctionId"].ToString())).ToList();
                if (funEntity != null && funEntity.Count() > 0)
                {
                    _headerData.Function = funEntity[0];
                }
                // With a row loaded, the form goes into Update mode; Clear or a successful save or
                // update brings back Save.
                btnSave.Visibility = Visibility.Collapsed;
                btnUpdate.Visibility = Visibility.Visible;
            }
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Update runs the same field check and the same duplicate check as Save before it
            // writes anything.
            if (FieldsValidation())
            {
                if (InboundColumnNameValidation())
                {
                    UpdateProcess();
                }
                else
                {
                    CustomMessageBox error = new CustomMessageBox(MessageType.Information, "Inbound Column Already Exists. Please Select Another Inbound Column.");
                    error.ShowDialog();
                    comboInboundColumn.Focus();
                }
            }
        }

        private string PrepareUpdateQuery()
        {
            PrepareQueryHelper qh = new PrepareQueryHelper();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("MenuItemId", _headerData.Transaction.MenuItemId);
            parameters.Add("ColumnId", _headerData.InboundColumn.Id);
            parameters.Add("TabName", qh.GetStringValueForPosting(_headerData.TabName));
            parameters.Add("FunctionId", _headerData.Function.FunctionId);
            // Updates only the row whose EntityId was loaded by Get, for example " Where EntityId
            // = 37", and writes the same four columns as the insert.
            return qh.PrepareUpdateQuery(FTables.LandevelAssignInboundColumns.ToString(), parameters, " Where EntityId = " + _headerData.EntityId.ToString());
        }

        private void UpdateProcess()
        {
            string query = PrepareUpdateQuery();

            // Same result rule as SavingProcess: an empty or null result means the update worked,
            // and the form is then cleared.
            var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);
            if (string.IsNullOrEmpty(result))
            {
                CustomMessageBox error = new CustomMessageBox(MessageType.Information, "Assign Inbound Column Updated Successfully.");
                error.ShowDialog();
                Clear();
            }
            else
            {
                CustomMessageBox error = new CustomMessageBox(MessageType.Information, "Please Check Details.");
                error.ShowDialog();
            }
        }

        #endregion
   
    }
}
