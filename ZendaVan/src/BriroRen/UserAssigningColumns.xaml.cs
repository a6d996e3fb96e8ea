/*
 * Lets a user attach a column definition to a transaction and tab, storing it as a row in the
 * FusilUserDataStructure table. Selections cascade: choosing a module fills the sub-module combo,
 * and choosing a sub-module fills the transaction combo. The chosen values land in the shared
 * _headerData object bound to the header panel. Save and Update both validate that object, build
 * SQL text from its fields and run it through GetDataBaseResultHelper. Get opens a report of the
 * transaction's existing columns, and choosing Modify there switches the form from Save to Update
 * mode.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Interaction logic for UserAssigningColumns.xaml
    /// </summary>
    public partial class UserAssigningColumns : UserControl
    {
        /// <summary>
        /// This is the form state shared by every handler: the combos write their selections into
        /// it, and Save, Update, Clear and Get read from it.
        /// </summary>
        UserAssigningColumnsData _headerData;
        List<MstType> modulesList;
        List<MstType> subModuleslist;
        UserTransHelper _th;
        List<FusilMenuItemData> MenuItemNameList;
        List<FToolMstData> ColumnList;
        public UserAssigningColumns()
        {
            InitializeComponent();
            _headerData = new UserAssigningColumnsData();
            _th = new UserTransHelper();
            wpheader.DataContext = _headerData;
            // Column choices come from the tool master list of the Columns type. ColumnList is
            // kept so that btnGet_Click can find the matching instance later.
            ColumnList = _th.GetFToolMstList(Convert.ToInt32(FToolMstTypes.Columns)); comboColumn.ItemsSource = ColumnList;
            List<string> tabs = new List<string>();
            // Tab names are the names of the FTabs enum members in declaration order, so a picked
            // TabName is always one of those names.
            foreach (FTabs item in Enum.GetValues(typeof(FTabs)))
            {
                tabs.Add(item.ToString());
            }
            cbTabName.ItemsSource = tabs;
            modulesList = _th.GetModulesList(); comboModule.ItemsSource = modulesList;
        }

        /// <summary>
        /// The next id is the current maximum plus one. On an empty table ISNULL yields 0, so the
        /// first id is 1. The 100 fallback applies only when the helper returns empty text.
        /// </summary>
        private int GetMaxUserColumnId()
        {
            string str = "select ISNULL(MAX(UserColumnId),0) ColumnId from dbo." + FTables.FusilUserDataStructure.ToString() + "";
            var x = new GetDataBaseResultHelper().GetResultFromDB(str);
            if (!string.IsNullOrEmpty(x))
            {
                return Convert.ToInt32(x) + 1;
            }
            else { return 100; }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (FieldsValidation())
            {
                // The id is computed from the table's current maximum just before the insert and
                // is not reserved beforehand.
                _headerData.UserColumnId = GetMaxUserColumnId();
                
                // Tabs whose name starts with B get a width of 100 when none was entered; other
                // tabs keep 0.
                if (_headerData.TabName.StartsWith("B"))
                {
                    if (_headerData.Width == 0)
                        _headerData.Width = 100;
                }
                // No column list is given, so the values must follow the table's column order:
                // MenuItemId, UserColumnId, ColumnId, TabName, Position, Width.
                string strquery = "Insert Into dbo." + FTables.FusilUserDataStructure.ToString() + " values (" +
                     _headerData.Transaction.MenuItemId.ToString() + "," + _headerData.UserColumnId.ToString() + "," + _headerData.Column.Id.ToString() + ",'" + _headerData.TabName + "'" +
                    "," + _headerData.Position.ToString() + "," + _headerData.Width.ToString() + ")";
                string result = new GetDataBaseResultHelper().GetResultFromDB(strquery);
                // An empty result is treated as success; any text returned is treated as a failed
                // statement.
                if (string.IsNullOrEmpty(result))
                {
                    CustomMessageBox win = new CustomMessageBox(MessageType.OK, "Column Created Succesfully.");
                    win.ShowDialog();
                    // Clear leaves module, sub-module and transaction selected, so several columns
                    // can be added to one transaction in a row.
                    Clear();
                }
                else
                {
                    CustomMessageBox win = new CustomMessageBox(MessageType.OK, "Please check details.");
                    win.ShowDialog();
                }
            }
         }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            Clear();
        }

        private void Clear()
        {
            _headerData.Column = null;
            _headerData.Position = 0;
            _headerData.Width = 0;
            _headerData.TabName = null;
            // This returns the form to insert mode. The Update button becomes visible again only
            // through the Modify path in btnGet_Click.
            btnSave.Visibility = Visibility.Visible;
            btnUpdate.Visibility = Visibility.Collapsed;
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (FieldsValidation())
            {
                if (_headerData.TabName.StartsWith("B"))
                {
                    if (_headerData.Width == 0)
                        _headerData.Width = 100;
                }
                // This targets the row whose UserColumnId is currently held in _headerData, so it
                // depends on a record having been loaded through Get and Modify. Every other field
                // of that row is overwritten with the form's values.
                string strquery = "Update dbo."+ FTables.FusilUserDataStructure.ToString() + " SET MenuItemId =" + _headerData.Transaction.MenuItemId.ToString() + ", ColumnId =" 
                    + _headerData.Column.Id + ", TabName ='" + _headerData.TabName + "', Position =" + _headerData.Position.ToString() + ", Width =" 
                    + _headerData.Width.ToString() + " Where UserColumnId =" + _headerData.UserColumnId.ToString() + "";
                string result = new GetDataBaseResultHelper().GetResultFromDB(strquery);
                if (string.IsNullOrEmpty(result))
                {
                    CustomMessageBox win = new CustomMessageBox(MessageType.OK, "Column Updated Succesfully.");
                    win.ShowDialog();
                    Clear();
                }
                else
                {
                    CustomMessageBox win = new CustomMessageBox(MessageType.OK, "Please check details.");
                    win.ShowDialog();
                }
            }
            
        }

        /// <summary>
        /// Checks the transaction, then the column, then the tab name, and shows a message only for
        /// the first one that is missing.
        /// </summary>
        private bool FieldsValidation()
        {
            if (_headerData.Transaction != null && _headerData.Transaction.MenuItemId > 0)
            {
                if (_headerData.Column != null && _headerData.Column.Id > 0)
                {
                    if (!string.IsNullOrEmpty(_headerData.TabName))
                    {
                        return true;
                    }
                    else
                    {
                        var _custMsgbox = new CustomMessageBox(MessageType.OK, "Please Enter TabName.");
                        _custMsgbox.ShowDialog();
                    }
                }
                else
                {
                    var _custMsgbox = new CustomMessageBox(MessageType.OK, "Please Select Column.");
                    _custMsgbox.ShowDialog();
                }
            }
            else
            {
                var _custMsgbox = new CustomMessageBox(MessageType.OK, "Please Select Transaction.");
                _custMsgbox.ShowDialog();
            }
            return false;
        }

        private void comboModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_headerData.Module != null && _headerData.Module.Id > 0)
            {
                subModuleslist = _th.GetSubModulesList(_headerData.Module);
                // Id 0 marks the added Other Tabs entry. comboSubModule_SelectionChanged uses that
                // id to load the other-tabs list instead of the sub-module's menu items.
                MstType mt = new MstType(0, "Other Tabs");
                subModuleslist.Add(mt);
                comboSubModule.ItemsSource = subModuleslist;
            }
            else
            {
                // Clearing the sub-module and its list stops entries from a previous module from
                // staying selectable.
                _headerData.SubModule = null;
                comboSubModule.ItemsSource = null;
            }
        }

        private void comboSubModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(_headerData.SubModule != null && _headerData.SubModule.Id > 0)
            {
                MenuItemNameList = _th.GetMenuItemNameList(_headerData.SubModule.Id);
                comboTransactions.ItemsSource = MenuItemNameList;
            }
            else if(_headerData.SubModule != null && _headerData.SubModule.Id==0)
            {
                MenuItemNameList = new GetMstListHelper().GetOtherTabsList();
                comboTransactions.ItemsSource = MenuItemNameList;
            }
            else
            {
                // A null sub-module also empties the transaction combo and selection, which
                // FieldsValidation then rejects.
                _headerData.Transaction = null;
                comboTransactions.ItemsSource = null;
            }
        }

        private void comboTransactions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            if (_headerData.Transaction != null && _headerData.Transaction.MenuItemId > 0)
            {
                var cr = new FusilUserColumnsReport();
                cr.GetCategoryColumnData(_headerData);
                CustomWindow win = new CustomWindow(cr, string.Empty, "Close", "Columns");
                win.MaxHeight = Convert.ToDouble(600);
                win.MaxWidth = 1000;
                // The report is handed its host window before ShowDialog, because the dialog
                // blocks until it is closed.
                cr.win = win;
                win.ShowDialog();
                if (win.OKClicked)
                {
                    if (win.Tag != null && win.Tag.Equals("Modify"))
                    {
                        // The chosen column is swapped for the ColumnList instance with the same
                        // Id, so the column combo, whose items are ColumnList objects, can show it
                        // as selected. Without a match, the current value stays.
                        var category = ColumnList.Where(x => x.Id.ToString().Equals(_headerData.Column.Id.ToString())).ToList();
                        if (category.Count() > 0)
                        {
                            _headerData.Column = category[0];
                        }
                        btnSave.Visibility = Visibility.Collapsed;
                        btnUpdate.Visibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                var _custMsgbox = new CustomMessageBox(MessageType.OK, "Please Select Transaction.");
                _custMsgbox.ShowDialog();
            }
        }
    }
}
