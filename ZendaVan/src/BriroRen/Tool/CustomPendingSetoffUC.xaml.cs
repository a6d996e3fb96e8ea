/*
 * Edits rows of the custom pending setoff table, each tying a menu item to a button name, a tab
 * name, a pending type and two query texts. The user picks a module, then a sub module, then a
 * transaction through cascading combo boxes bound to _headerData, fills in the fields and saves a
 * new row. Or the user opens the report dialog to load an existing row and update it. Saving runs
 * the field checks, then a duplicate button name check for the same menu item, then builds and
 * runs an insert. Loading a row switches the form to update mode, and ClearProcess switches it
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using System.Data;
using ZendaVan.BriroRen.TransHelper;
using TalleTor.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Interaction logic for CustomPendingSetoffUC.xaml
    /// </summary>
    public partial class CustomPendingSetoffUC : UserControl
    {
        /// <summary>
        /// Bound as the DataContext of wpheader, so setting its properties in code updates the
        /// form, and every handler reads the user's input from here.
        /// </summary>
        UserAssigningColumnsData _headerData;
        private List<MstType> modulesList;
        private List<MstType> subModuleslist;
        UserTransHelper _th;

        private List<FusilMenuItemData> MenuItemNameList;
        private List<String> tabNamesList;
        /// <summary>
        /// Holds the tool master pending types followed by the extra types from the helper; a
        /// loaded row's PendingTypeId is matched against this list.
        /// </summary>
        private List<FToolMstData> pendingTypesList;

        public CustomPendingSetoffUC()
        {
            InitializeComponent();
            _headerData = new UserAssigningColumnsData();
            _th = new UserTransHelper();
            wpheader.DataContext = _headerData;
            pendingTypesList = _th.GetFToolMstList(Convert.ToInt32(FToolMstTypes.PendingTypes));
            pendingTypesList.AddRange(_th.GetPendingTypesList());
            comboPendingTypes.ItemsSource = pendingTypesList;
            tabNamesList = _th.GetTabNamesList();

            modulesList = _th.GetModulesList();
            comboModule.ItemsSource = modulesList;
            comboTabName.ItemsSource = tabNamesList;
            comboModule.Focus();
        }

        private void comboModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A module with Id above zero rebuilds the sub module list; otherwise the sub module
            // is reset and its combo emptied.
            if (_headerData.Module != null && _headerData.Module.Id > 0)
            {
                subModuleslist = _th.GetSubModulesList(_headerData.Module);
                // Id 0 marks "Other Tabs"; comboSubModule_SelectionChanged treats it as a request
                // for the FOtherTabs entries instead of a database lookup.
                MstType noSubModuleType = new MstType(0, "Other Tabs");
                subModuleslist.Add(noSubModuleType);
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
                // For "Other Tabs", each FOtherTabs value becomes a pseudo menu item whose numeric
                // value is the MenuItemId and whose description is the display name, so it is
                // saved like any real transaction id.
                MenuItemNameList = new List<FusilMenuItemData>();
                foreach (FOtherTabs item in Enum.GetValues(typeof(FOtherTabs)))
                {
                    FusilMenuItemData menuData = new FusilMenuItemData();
                    menuData.MenuItemId = Convert.ToInt32(item);
                    menuData.MenuItemName = LoginUserSession.GetEnumDescription(item);
                    MenuItemNameList.Add(menuData);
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
            // The field checks run first, so ButtonNameValidation can rely on a selected
            // transaction; a duplicate name keeps the input and selects the name text for
            // retyping.
            if (Validation())
            {
                if (ButtonNameValidation())
                {
                    SavingProcess();
                }
                else
                {
                    CustomMessageBox cMessage = new CustomMessageBox(MessageType.Warning, "Button Name Already Exists. Please Enter Another Name");
                    cMessage.ShowDialog();
                    txtButtonName.Focus();
                    txtButtonName.SelectAll();
                }
            }
        }

        private static string EscapeSqlText(string value)
        {
            // Doubles every single quote so the value stays one SQL string literal, for example
            // it's becomes it''s; null is returned as null, which the string concatenation in the
            // callers turns into empty text.
            return value == null ? null : value.Replace("'", "''");
        }

        private void SavingProcess()
        {
            // Only the text fields go through EscapeSqlText; MenuItemId and PendingType.Id are
            // integers written as they are, and Validation has already made sure both are set.
            string savingQuery = "Insert into dbo." + FTables.FusilCustomPendingsSetoff.ToString() + " (MenuItemId,ButtonName,TabName,PendingTypeId,GettingQuery,FillingQuery) values ( " +
                _headerData.Transaction.MenuItemId + ",'" + EscapeSqlText(_headerData.ColumnName) + "','" + EscapeSqlText(_headerData.TabName) + "'," + _headerData.PendingType.Id + ",'" + EscapeSqlText(_headerData.GettingQuery) + "','" + EscapeSqlText(_headerData.FillingQuery) + "')";
            string res = new GetDataBaseResultHelper().ExecuteQueryFromDB(savingQuery);
            // The result of ExecuteQueryFromDB is read as an error text: null or empty means
            // success, and the text fields are then cleared for the next entry.
            if (string.IsNullOrEmpty(res))
            {
                CustomMessageBox cMessage = new CustomMessageBox(MessageType.Warning, "Pending Setoff Saved Successfully.");
                cMessage.ShowDialog();
                ClearProcess();
            }
            else
            {
                CustomMessageBox cMessage = new CustomMessageBox(MessageType.Warning, "Please Check Details.");
                cMessage.ShowDialog();
            }
        }

        private void ClearProcess()
        {
            // The module, sub module and transaction stay selected so another button can be added
            // for the same transaction; btnClear_Click resets those as well. The form returns to
            // save mode.
            _headerData.TabName = null;
            _headerData.PendingType = null;
            _headerData.ColumnName = string.Empty;
            _headerData.FillingQuery = string.Empty;
            _headerData.GettingQuery = string.Empty;
            comboTransactions.IsEnabled = true;
            txtButtonName.IsReadOnly = false;
            btnUpdate.Visibility = Visibility.Collapsed;
            btnSave.Visibility = Visibility.Visible;
        }

        private bool Validation()
        {
            // The checks run in the order transaction, button name, pending type, tab name,
            // queries. The first one that fails shows a warning, focuses its control and falls
            // through to return false. Only one of the two queries is needed; when both are empty,
            // the prompt asks for the getting query.
            if (_headerData.Transaction != null && _headerData.Transaction.MenuItemId > 0)
            {
                if (!string.IsNullOrEmpty(_headerData.ColumnName))
                {
                    if (_headerData.PendingType != null && _headerData.PendingType.Id > 0)
                    {
                        if (!string.IsNullOrEmpty(_headerData.TabName))
                        {
                            if (!string.IsNullOrEmpty(_headerData.GettingQuery) || !string.IsNullOrEmpty(_headerData.FillingQuery))
                            {
                                return true;
                            }
                            else if (string.IsNullOrEmpty(_headerData.GettingQuery))
                            {
                                CustomMessageBox cSubmitwindow = new CustomMessageBox(MessageType.Warning, "Please Enter Getting Query.");
                                cSubmitwindow.ShowDialog();
                                txtGettingQuery.Focus();
                            }
                            else if (string.IsNullOrEmpty(_headerData.FillingQuery))
                            {
                                CustomMessageBox cSubmitwindow = new CustomMessageBox(MessageType.Warning, "Please Enter FIlling Query.");
                                cSubmitwindow.ShowDialog();
                                txtFillingQuery.Focus();
                            }
                        }
                        else
                        {
                            CustomMessageBox cSubmitwindow = new CustomMessageBox(MessageType.Warning, "Please Select Tab Name.");
                            cSubmitwindow.ShowDialog();
                            comboTabName.Focus();
                        }
                    }
                    else
                    {
                        CustomMessageBox cSubmitwindow = new CustomMessageBox(MessageType.Warning, "Please Select Pending Type.");
                        cSubmitwindow.ShowDialog();
                        comboPendingTypes.Focus();
                    }
                }
                else
                {
                    CustomMessageBox cSubmitwindow = new CustomMessageBox(MessageType.Warning, "Please Enter Button Name.");
                    cSubmitwindow.ShowDialog();
                    txtButtonName.Focus();
                }
            }
            else
            {
                CustomMessageBox cSubmitwindow = new CustomMessageBox(MessageType.Warning, "Please Select Transaction.");
                cSubmitwindow.ShowDialog();
                comboTransactions.Focus();
            }
            return false;
        }

        private bool ButtonNameValidation()
        {
            // The query returns 1 when a row with the same MenuItemId and ButtonName exists and 0
            // otherwise, so a button name only has to be unique within one menu item.
            string query = "if exists (Select * from dbo." + FTables.FusilCustomPendingsSetoff.ToString() + " Where MenuItemId = " + _headerData.Transaction.MenuItemId
                + " and ButtonName='" + EscapeSqlText(_headerData.ColumnName) + "' ) select 1 else select 0";
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            // Returns true for "0" and also for a null or empty result; any other text, such as
            // "1", blocks the save.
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

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // An update skips the duplicate name check and writes every field, MenuItemId
            // included, to the row whose EntityId was loaded by GetPendingGenerationData.
            if (Validation())
            {
                PrepareQueryHelper _pqHelper;
                Dictionary<string, object> updateObj = new Dictionary<string, object>();
                updateObj.Add("MenuItemId", _headerData.Transaction.MenuItemId);
                updateObj.Add("PendingTypeId", _headerData.PendingType.Id);
                updateObj.Add("TabName", _pqHelper.GetStringValueForPosting(_headerData.TabName));
                updateObj.Add("GettingQuery", _pqHelper.GetStringValueForPosting(_headerData.GettingQuery));
                updateObj.Add("FillingQuery", _pqHelper.GetStringValueForPosting(_headerData.FillingQuery));
                updateObj.Add("ButtonName", _pqHelper.GetStringValueForPosting(_headerData.ColumnName));
                // The WHERE clause uses _headerData.EntityId, which is only filled when a row is
                // loaded through the report dialog; btnUpdate becomes visible only at that point.
                string query = _pqHelper.PrepareUpdateQuery(FTables.FusilCustomPendingsSetoff.ToString(), updateObj, " Where EntityId = " + _headerData.EntityId);
                string res = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);
                if (string.IsNullOrEmpty(res))
                {
                    CustomMessageBox cMessage = new CustomMessageBox(MessageType.Warning, "Pending Setoff Updated Successfully.");
                    cMessage.ShowDialog();
                    ClearProcess();
                }
                else
                {
                    CustomMessageBox cMessage = new CustomMessageBox(MessageType.Warning, "Please Check Details.");
                    cMessage.ShowDialog();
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
            // The report is filtered by the chosen MenuItemId, so a transaction must be picked
            // first; the report control itself would list all rows for an id of zero or less.
            if (_headerData.Transaction != null && _headerData.Transaction.MenuItemId > 0)
            {
                GetPendingGenerationData();
            }
            else
            {
                CustomMessageBox cSubmitwindow = new CustomMessageBox(MessageType.Warning, "Please Enter Transaction.");
                cSubmitwindow.ShowDialog();
                comboTransactions.Focus();
            }
        }

        private void GetPendingGenerationData()
        {
            // Opens the report in a modal window. The report control keeps a reference to the
            // window so its modify action can store the chosen row and close it, and ShowDialog
            // then returns here.
            CustomPendingSetoffReportUC uc = new CustomPendingSetoffReportUC(_headerData.Transaction.MenuItemId);
            CustomWindow cwin = new CustomWindow(uc, "", "Close", "Pending Setoff Report");
            cwin.Width = 600;
            cwin.Height = 400;
            uc.cwin = cwin;
            cwin.ShowDialog();
            // rowData stays null when the window is closed without choosing a row, which leaves
            // the form unchanged.
            if (uc.rowData != null)
            {
                _headerData.EntityId = Convert.ToInt32(uc.rowData["EntityId"]);
                _headerData.ColumnName = uc.rowData["ButtonName"].ToString();
                _headerData.FillingQuery = uc.rowData["FillingQuery"].ToString();
                _headerData.GettingQuery = uc.rowData["GettingQuery"].ToString();
                // The tab name and the pending type are looked up in the lists bound to the
                // combos, so the selection is an item the combo holds; a value missing from the
                // list leaves the previous selection in place.
                List<String> filterdTabsList = tabNamesList.Where(x => x.Equals(uc.rowData["TabName"].ToString())).ToList();
                if (filterdTabsList != null && filterdTabsList.Count() > 0)
                {
                    _headerData.TabName = filterdTabsList[0];
                }
                // The ids are compared as text, so a PendingTypeId column value of 7 matches an
                // item whose Id is 7.
                List<FToolMstData> filterdTypes = pendingTypesList.Where(x => x.Id.ToString().Equals(uc.rowData["PendingTypeId"].ToString())).ToList();
                if (filterdTypes != null && filterdTypes.Count() > 0)
                {
                    _headerData.PendingType = filterdTypes[0];
                }
                btnSave.Visibility = Visibility.Collapsed;
                btnUpdate.Visibility = Visibility.Visible;
            }
        }
    }
}
