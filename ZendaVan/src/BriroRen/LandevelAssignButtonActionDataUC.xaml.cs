/*
 * Lets the user pick a module, sub-module and transaction, choose a button action and position,
 * and insert or update a row in the LandevelAssignButtonActionData table. Cascading combo boxes
 * refill one another through their SelectionChanged handlers, and all handlers read and write the
 * shared _headerData object bound to wpheader. Save inserts a new row. Get opens a report dialog,
 * and picking a row there loads its EntityId, button action and position, then swaps Save for
 * Update, which rewrites that row by EntityId. After a successful write, ClearProcess resets the
 * entry fields and restores Save.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Interaction logic for LandevelAssignButtonActionDataUC.xaml
    /// </summary>
    public partial class LandevelAssignButtonActionDataUC : UserControl
    {

        /// <summary>
        /// Binding source for the header panel: the selected transaction (MenuItemId), button
        /// action (held in Column) and Position feed the query, and EntityId, set by Get, picks the
        /// row that Update rewrites.
        /// </summary>
        private UserAssigningColumnsData _headerData;
        private List<MstType> modulesList;
        private List<MstType> subModuleslist;
        private UserTransHelper _th;
        private List<LandevelMenuItemData> MenuItemNameList;
        /// <summary>
        /// Loaded once in the constructor and reused later to match a report row's ButtonAction
        /// name back to an item.
        /// </summary>
        private List<FToolMstData> buttonActionList;
        private PrepareQueryHelper _pqh;

        public LandevelAssignButtonActionDataUC()
        {
            InitializeComponent();
            _headerData = new UserAssigningColumnsData();
            _th = new UserTransHelper();
            wpheader.DataContext = _headerData;
            // The ButtonActionNames type is passed as its integer code; the combos bind directly
            // to these list instances.
            buttonActionList = _th.GetFToolMstList(Convert.ToInt32(FToolMstTypes.ButtonActionNames));
            modulesList = _th.GetModulesList();
            comboModule.ItemsSource = modulesList;
            comboButtonAction.ItemsSource = buttonActionList;
            comboModule.Focus();
        }

        private void comboModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A missing module or one with Id 0 counts as no selection, so the sub-module choice
            // and its list are cleared.
            if (_headerData.Module != null && _headerData.Module.Id > 0)
            {
                subModuleslist = _th.GetSubModulesList(_headerData.Module);
                // This extra entry with Id 0 is not a database sub-module;
                // comboSubModule_SelectionChanged treats Id 0 as the request for the other-tabs
                // list.
                MstType othrele = new MstType(0, "Other Tabs");
                subModuleslist.Add(othrele);
                comboSubModule.ItemsSource = subModuleslist;
            }
            else
            {
                _headerData.SubModule = null;
                comboSubModule.ItemsSource = null;
            }
        }

        private void comboSubModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Three cases: a real sub-module (Id above 0) loads its menu items from the database,
            // the appended Other Tabs entry (Id 0) builds the list from an enum, and no selection
            // clears the transaction.
            if (_headerData.SubModule != null && _headerData.SubModule.Id > 0)
            {
                MenuItemNameList = _th.GetMenuItemNameList(_headerData.SubModule.Id);
                comboTransactions.ItemsSource = MenuItemNameList;
            }
            else if (_headerData.SubModule != null && _headerData.SubModule.Id == 0)
            {
                MenuItemNameList = new List<LandevelMenuItemData>();
                // Each FOtherTabs member becomes a menu item whose MenuItemId is the member's
                // integer value and whose name is its description, so a member with value 3 yields
                // MenuItemId 3.
                foreach (var itemCat in Enum.GetValues(typeof(LandevelEnums.FOtherTabs)))
                {
                    LandevelMenuItemData othertabs = new LandevelMenuItemData();
                    othertabs.MenuItemId = Convert.ToInt32(itemCat);
                    othertabs.MenuItemName = LoginUserSession.GetEnumDescription((Enum)itemCat);
                    MenuItemNameList.Add(othertabs);
                }

                comboTransactions.ItemsSource = MenuItemNameList;
            }
            else
            {
                _headerData.Transaction = null;
                comboTransactions.ItemsSource = null;
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (Validation() == true)
            {
                SavingProcess();
            }
        }

        private void SavingProcess()
        {           
           
            Dictionary<string, object> dict = GetDict();

            string query = _pqh.PrepareInsertQuery(FTables.LandevelAssignButtonActionData.ToString(), dict);

            // An empty or null result counts as success; any other text is treated as failure and
            // the fields are kept for correction.
            string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);

            if (string.IsNullOrEmpty(result))
            {
                CustomMessageBox sucessmesg = new CustomMessageBox(LandevelEnums.MessageType.Information, "Assign Button Action Saved Successfully.");
                sucessmesg.ShowDialog();
                ClearProcess();
            }
            else
            {
                CustomMessageBox failuremesg = new CustomMessageBox(LandevelEnums.MessageType.Information, "Please Check Details.");
                failuremesg.ShowDialog();
            }
        }

        /// <summary>
        /// Resets the entry fields after a write and returns to insert mode; module, sub-module and
        /// transaction are left selected.
        /// </summary>
        private void ClearProcess()
        {
            _headerData.TabName = null;
            _headerData.PendingType = null;
            _headerData.ColumnName = string.Empty;
            _headerData.FillingQueryId = null;
            _headerData.Column = null;
            _headerData.PendingSetoffPosting = null;
            _headerData.TabName = null;
            _headerData.Position = 0;

            btnUpdate.Visibility = Visibility.Collapsed;
            btnSave.Visibility = Visibility.Visible;
        }

        private bool Validation()
        {
            // Checks a transaction with MenuItemId above zero first, then a button action with Id
            // above zero; the first one missing gets a message and focus, and false is returned.
            if (_headerData.Transaction != null && _headerData.Transaction.MenuItemId > 0)
            {
                if (_headerData.Column != null && _headerData.Column.Id > 0)
                {
                    return true;
                }
                else
                {
                    CustomMessageBox failuremesg = new CustomMessageBox(LandevelEnums.MessageType.Information, "Please Select Button Action.");
                    failuremesg.ShowDialog();
                    comboButtonAction.Focus();
                }
            }
            else
            {
                CustomMessageBox failuremesg = new CustomMessageBox(LandevelEnums.MessageType.Information, "Please Select Transaction.");
                failuremesg.ShowDialog();
                comboTransactions.Focus();
            }
            return false;
        }

        /// <summary>
        /// Builds the columns shared by insert and update, and assumes Validation has already
        /// confirmed that Transaction and Column are not null.
        /// </summary>
        private Dictionary<string, object> GetDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("MenuItemId", _headerData.Transaction.MenuItemId);
            dict.Add("ButtonActionId", _headerData.Column.Id);
            dict.Add("Position", _headerData.Position);
            return dict;
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (Validation() == true)
            {
                Dictionary<string, object> dict = GetDict();

                // Limits the update to the row whose EntityId was loaded from the report.
                string whereCondi = " Where EntityId = " + _headerData.EntityId.ToString();

                string query = _pqh.PrepareUpdateQuery(FTables.LandevelAssignButtonActionData.ToString(), dict, whereCondi);

                string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);

                if (string.IsNullOrEmpty(result))
                {
                    CustomMessageBox sucessmesg = new CustomMessageBox(LandevelEnums.MessageType.Information, "Assign Button Action Updated Successfully.");
                    sucessmesg.ShowDialog();
                    ClearProcess();
                }
                else
                {
                    CustomMessageBox failuremesg = new CustomMessageBox(LandevelEnums.MessageType.Information, "Please Check Details.");
                    failuremesg.ShowDialog();
                }
            }
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            _headerData.Module = null;
            _headerData.SubModule = null;
            _headerData.Transaction = null;
            ClearProcess();
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            if (_headerData.Transaction != null && _headerData.Transaction.MenuItemId > 0)
            {
                GetAssignButtonActionViewData();
            }
            else
            {
                CustomMessageBox failuremesg = new CustomMessageBox(LandevelEnums.MessageType.Information, "Please Select Transaction.");
                failuremesg.ShowDialog();
                comboTransactions.Focus();
            }
        }
        private void GetAssignButtonActionViewData()
        {
            LandevelAssignButtonActionDataReportUC userassigningcolumnreport = new LandevelAssignButtonActionDataReportUC(_headerData.Transaction.MenuItemId);
            // The report is modal with only a Close button; giving it the window through cwin lets
            // the report close the dialog itself.
            CustomWindow userassigningcolumnreportWindow = new CustomWindow(userassigningcolumnreport, "", "Close", "Assign Button Action Report");
            userassigningcolumnreportWindow.Width = 600;
            userassigningcolumnreportWindow.Height = 400;
            userassigningcolumnreport.cwin = userassigningcolumnreportWindow;
            userassigningcolumnreportWindow.ShowDialog();
            // rowData stays null when no row was picked, and then the form stays in Save mode
            // unchanged.
            if (userassigningcolumnreport.rowData != null)
            {
                if (userassigningcolumnreport.rowData["EntityId"] != null) _headerData.EntityId = Convert.ToInt32(userassigningcolumnreport.rowData["EntityId"]);

                // The report row holds the button action by name, so it is matched by exact text
                // and the first match is selected; with no match the previous selection stays.
                List<FToolMstData> selectedFToolMstDatas = buttonActionList.Where(x => x.Name.Equals(userassigningcolumnreport.rowData["ButtonAction"].ToString())).ToList();
                if (selectedFToolMstDatas != null && selectedFToolMstDatas.Count() > 0)
                {
                    _headerData.Column = selectedFToolMstDatas[0];
                }
                if (userassigningcolumnreport.rowData["Position"] != null) _headerData.Position = Convert.ToInt32(userassigningcolumnreport.rowData["Position"]);

                // With a row loaded, the form stays in update mode until ClearProcess switches it
                // back.
                btnSave.Visibility = Visibility.Collapsed;
                btnUpdate.Visibility = Visibility.Visible;
            }
        }
    }
}
