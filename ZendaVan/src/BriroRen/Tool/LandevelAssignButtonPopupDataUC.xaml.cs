/*
 * Assigns a popup button to a transaction through a chain of combo boxes: module, then sub-module,
 * then transaction, plus a popup button list. The handlers read the selections from _headerData,
 * which is the DataContext of wpheader. Save inserts the transaction's MenuItemId with the button
 * id stored as ButtonActionId. Get opens the popup report for the chosen transaction. Picking a
 * row there loads its EntityId and button into the form and switches it to update mode.
 * ClearProcess empties the button choice and returns the form to save mode; Clear also resets the
 * module, sub-module and transaction.
 */
using GarlaRex.ControlFactory;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TalleTor.Constants;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Interaction logic for LandevelAssignButtonPopupDataUC.xaml
    /// </summary>
    public partial class LandevelAssignButtonPopupDataUC : UserControl
    {
        /// <summary>
        /// Holds the current selections plus the EntityId that an update targets; it is only set
        /// when a row is picked from the report.
        /// </summary>
        UserAssigningColumnsData _headerData;
        List<MstType> modulesList;
        List<MstType> subModuleslist;
        UserTransHelper _th;
        List<LandevelMenuItemData> MenuItemNameList;
        /// <summary>
        /// Kept as a field because a picked report row gives only the button name, which is matched
        /// back to an item in this list.
        /// </summary>
        List<FToolMstData> popupButtonList;
        PrepareQueryHelper _pqh;
        public LandevelAssignButtonPopupDataUC()
        {
            InitializeComponent();
            InitializeComponent();
            _headerData = new UserAssigningColumnsData();
            _th = new UserTransHelper();
            wpheader.DataContext = _headerData;
            popupButtonList = _th.GetFToolMstList(Convert.ToInt32(FToolMstTypes.PopupButtonNames));
            modulesList = _th.GetModulesList();
            comboModule.ItemsSource = modulesList;
            comboPopButton.ItemsSource = popupButtonList;
            comboModule.Focus();
        }

        private void comboModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A module with id 0 or no module empties the sub-module list and the current
            // sub-module.
            if (_headerData.Module != null && _headerData.Module.Id > 0)
            {
                subModuleslist = _th.GetSubModulesList(_headerData.Module);
                // Adds an extra entry with id 0, which comboSubModule_SelectionChanged treats as
                // the switch to the FOtherTabs list.
                MstType otherTab = new MstType(0, "Other Tabs");
                subModuleslist.Add(otherTab);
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
            if (_headerData.SubModule != null && _headerData.SubModule.Id > 0)
            {
                MenuItemNameList = _th.GetMenuItemNameList(_headerData.SubModule.Id);
                comboTransactions.ItemsSource = MenuItemNameList;
            }
            else if (_headerData.SubModule != null && _headerData.SubModule.Id == 0)
            {
                MenuItemNameList = new List<LandevelMenuItemData>();
                foreach (FOtherTabs dt in Enum.GetValues(typeof(FOtherTabs)))
                {
                    LandevelMenuItemData md = new LandevelMenuItemData();
                    md.MenuItemId = Convert.ToInt32(dt);
                    md.MenuItemName = LoginUserSession.GetEnumDescription(dt);
                    MenuItemNameList.Add(md);
                }
                comboTransactions.ItemsSource = MenuItemNameList;
            }
            else
            {
                // No sub-module selected clears the transaction, so Validation and Get then refuse
                // to continue.
                _headerData.Transaction = null;
                comboTransactions.ItemsSource = null;
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (Validation())
            {
                SavingProcess();
            }
        }

        private void SavingProcess()
        {
            Dictionary<string, object> queryParams = GetDict();
            string query = _pqh.PrepareInsertQuery(FTables.LandevelAssignButtonActionData.ToString(), queryParams);
            GetDataBaseResultHelper gdh = new GetDataBaseResultHelper();
            string result = gdh.ExecuteQueryFromDB(query);
            // The helper returns an empty string on success; any other text shows a generic
            // message and keeps the entries so they can be corrected.
            if (string.IsNullOrEmpty(result))
            {
                new CustomMessageBox(MessageType.Information, "Assign Popup Button Saved Successfully.").ShowDialog();
                // Keeps module, sub-module and transaction selected, so another button can be
                // added to the same transaction straight away.
                ClearProcess();
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Please Check Details.").ShowDialog();
            }
        }

        private bool Validation()
        {
            // Checks the transaction first, so when both are missing only the transaction message
            // appears and that combo gets focus.
            if (_headerData.Transaction != null && _headerData.Transaction.MenuItemId > 0)
            {
                // Column holds the selected popup button; a null item or an id of 0 or less counts
                // as no selection.
                if (_headerData.Column != null && _headerData.Column.Id > 0)
                {
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Information, "Please Select Popup Button.").ShowDialog();
                    comboPopButton.Focus();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Please Select Transaction.").ShowDialog();
                comboTransactions.Focus();
            }
            return false;
        }

        private Dictionary<string, object> GetDict()
        {
            Dictionary<string, object> queryParams = new Dictionary<string, object>();
            // The popup button id is stored in ButtonActionId. The report reads it back through
            // dbo.LandevelToolMstName as PopupButton.
            queryParams.Add("MenuItemId", _headerData.Transaction.MenuItemId);
            queryParams.Add("ButtonActionId", _headerData.Column.Id);
            return queryParams;
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (Validation())
            {
                Dictionary<string, object> queryParams = GetDict();
                // Rewrites MenuItemId and ButtonActionId of the row whose EntityId was loaded from
                // the report pick in GetAssignButtonPopupViewData.
                string query = _pqh.PrepareUpdateQuery(FTables.LandevelAssignButtonActionData.ToString(), queryParams, " Where EntityId = " + _headerData.EntityId.ToString());
                GetDataBaseResultHelper gdh = new GetDataBaseResultHelper();
                string result = gdh.ExecuteQueryFromDB(query);
                if (string.IsNullOrEmpty(result))
                {
                    new CustomMessageBox(MessageType.Information, "Assign Popup Button Updated Successfully.").ShowDialog();
                    ClearProcess();
                }
                else
                {
                    new CustomMessageBox(MessageType.Information, "Please Check Details.").ShowDialog();
                }
            }
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // Unlike ClearProcess alone, this also resets the module, sub-module and transaction
            // chain.
            _headerData.Module = null;
            _headerData.SubModule = null;
            _headerData.Transaction = null;
            ClearProcess();
        }

        private void ClearProcess()
        {
            // Resets every header field, including ones this form never writes, but leaves
            // EntityId unchanged.
            _headerData.TabName = null;
            _headerData.PendingType = null;
            _headerData.ColumnName = string.Empty;
            _headerData.FillingQueryId = null;
            _headerData.Column = null;
            _headerData.PendingSetoffPosting = null;
            // Returns the form to insert mode; only a pick from the report shows the Update
            // button.
            btnUpdate.Visibility = Visibility.Collapsed;
            btnSave.Visibility = Visibility.Visible;
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            if (_headerData.Transaction != null && _headerData.Transaction.MenuItemId > 0)
            {
                GetAssignButtonPopupViewData();
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Please Select Transaction.").ShowDialog();
                comboTransactions.Focus();
            }
        }
        private void GetAssignButtonPopupViewData()
        {
            LandevelAssignButtonPopupDataReportUC ufa = new LandevelAssignButtonPopupDataReportUC(_headerData.Transaction.MenuItemId);
            // ShowDialog blocks until the report window closes, either through Modify or through
            // the window's own Close button.
            CustomWindow cwin = new CustomWindow(ufa, "", "Close", "Assign Popup Button Report");
            cwin.Width = 600;
            cwin.Height = 400;
            ufa.cwin = cwin;
            cwin.ShowDialog();
            // rowData is set only when Modify ran, so closing the report without a pick leaves the
            // form unchanged.
            if (ufa.rowData != null)
            {
                if (ufa.rowData["EntityId"] != null)
                    _headerData.EntityId = Convert.ToInt32(ufa.rowData["EntityId"]);

                // Matches on the PopupButton name alias because the report returns names, not ids;
                // with duplicate names the first match wins, and with no match Column keeps its
                // earlier value while the form still switches to update mode.
                List<FToolMstData> tempList = popupButtonList.Where(x => x.Name.Equals(ufa.rowData["PopupButton"].ToString())).ToList();
                if (tempList != null && tempList.Count() > 0)
                {
                    _headerData.Column = tempList[0];
                }
                btnSave.Visibility = Visibility.Collapsed;
                btnUpdate.Visibility = Visibility.Visible;
            }
        }
    }
}
