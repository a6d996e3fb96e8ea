/*
 * Shows the column assignments stored for one menu item in a grid and lets the user modify or
 * delete a row. The constructor binds an empty header record and fills the module combo. The
 * caller then passes a header record to GetCategoryColumnData, which loads that menu item's rows,
 * locks the combos to its module, submodule and transaction, and rebinds header and grid. Modify
 * copies the focused row into the shared header record and closes the host window `win` with the
 * Tag "Modify". Delete removes the row from the database by EntityId after confirmation, then from
 * the grid.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ZendaVan.BriroRen
{
    public partial class LandevelUserColumnsReport : UserControl
    {
        private UserAssigningColumnsData _headerData;

        List<UserAssigningColumnsData> dgbodyDataSource;
        private UserTransHelper _th;
        List<LandevelMenuItemData> MenuItemNameList;
        private List<MstType> modulesList;
        private List<MstType> subModuleslist;

        public CustomWindow win;

        public LandevelUserColumnsReport()
        {
            InitializeComponent();
            _headerData = new UserAssigningColumnsData();

            wpheader.DataContext = _headerData;

            dgbodyDataSource = new List<UserAssigningColumnsData>();

            _th = new UserTransHelper();
            modulesList = _th.GetModulesList();

            comboModule.ItemsSource = modulesList;

            dgReport.LoadingRow += dgReport_LoadingRow;
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers rows from 1 using their current index, so index 0 shows "1". A row's header
            // is set each time the grid loads that row.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        public void GetCategoryColumnData(UserAssigningColumnsData TransColData)
        {
            // UserAssigningColumnsData is a reference type, so the header becomes the caller's own
            // object. The field copies made in miModify_Click are therefore seen by the caller.
            _headerData = TransColData;
            // Joins each stored column entry to its master record on ColumnId to get the column
            // name, keeping only rows for the header's MenuItemId.
            string sp = "select a.EntityId as EntityId, MenuItemId as MenuItemId,dbo.MenuItemName(MenuItemId) as MenuItemName,a.ColumnId as ColumnId, TabName as TabName,  a.UserColumnId as UserColumnId,Position as Position,Width as Width,b.Name as ColumnName   from dbo." + FTables.LandevelUserDataStructure.ToString() + "  a  join dbo." + FTables.LandevelToolMst.ToString() + " b on a.ColumnId = b.Id where MenuItemId  =" + _headerData.Transaction.MenuItemId.ToString();



            string result = new DBHelper().GetJSONResult(sp);

            // On an empty result the grid keeps its previous list (empty on first call) and no
            // combo is locked.
            if (!string.IsNullOrEmpty(result))
            {
                dgbodyDataSource = _th.GetLandevelUserDataStructureList(result, TransColData.Transaction.MenuItemId);


                // Looks up the module by Id in the loaded list so the header holds the same
                // instance the combo shows. If none matches, the header keeps its own module and
                // the combo stays enabled.
                List<MstType> modlist = modulesList.Where(x => x.Id.Equals(_headerData.Module.Id)).ToList();

                if (modlist.Count() > 0)
                {
                    _headerData.Module = modlist[0];
                    comboModule.IsEnabled = false;
                }
                // Built only on the first call. The list holds just the header's submodule, so the
                // search below matches the item just added and the combo is locked to it.
                if (subModuleslist == null)
                {
                    subModuleslist = new List<MstType>();
                    comboSubModule.ItemsSource = subModuleslist;
                    subModuleslist.Add(_headerData.SubModule);
                    List<MstType> submodlist = subModuleslist.Where(x => x.Id.Equals(_headerData.SubModule.Id)).ToList();
                    if (submodlist.Count() > 0)
                    {
                        _headerData.SubModule = submodlist[0];
                        comboSubModule.IsEnabled = false;
                    }
                }

                // Same pattern as the submodules: the combo offers only the header's transaction
                // and is then disabled.
                if (MenuItemNameList == null)
                {
                    MenuItemNameList = new List<LandevelMenuItemData>();
                    comboTransactions.ItemsSource = MenuItemNameList;
                    MenuItemNameList.Add(_headerData.Transaction);
                    List<LandevelMenuItemData> tranlist = MenuItemNameList.Where(x => x.MenuItemId.Equals(_headerData.Transaction.MenuItemId)).ToList();
                    if (tranlist.Count() > 0)
                    {
                        _headerData.Transaction = tranlist[0];
                        comboTransactions.IsEnabled = false;
                    }
                }
                
            }

            // Reassigned because _headerData may now be a different object from the one bound in
            // the constructor.
            wpheader.DataContext = _headerData;
            dgReport.ItemsSource = dgbodyDataSource;
        }
        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            // Uses the row of the focused cell. If it is not a column record, the header is left
            // unchanged but the window still closes as OK.
            UserAssigningColumnsData ColData = dgReport.CurrentCell.Item as UserAssigningColumnsData;

            if (ColData != null)
            {

                // Writes into the header's existing Transaction and Column objects rather than
                // replacing them, so both must be non-null.
                _headerData.Transaction.MenuItemId = ColData.Transaction.MenuItemId;
                _headerData.Column.Id = ColData.Column.Id;
                _headerData.Column.Name = ColData.Column.Name;
                _headerData.TabName = ColData.TabName;
                _headerData.Position = ColData.Position;
                _headerData.Width = ColData.Width;
                _headerData.UserColumnId = ColData.UserColumnId;
                _headerData.EntityId = ColData.EntityId;
            }
            // `win` must be assigned by the opener before this runs. The Tag tells the opener
            // which action closed the window.
            win.OKClicked = true;
            win.Tag = "Modify";
            win.Close();
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dgReport.CurrentCell !=null )
            {
                if (dgReport.CurrentCell.Item != null)
                {
                    UserAssigningColumnsData ColData = dgReport.CurrentCell.Item as UserAssigningColumnsData;

                    if (ColData != null) 
                    {
                        // Only rows tied to a positive menu item id can be deleted.
                        if (ColData.Transaction.MenuItemId > 0)
                        {

                            CustomMessageBox msg = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.OKCancel, "Are you Sure want to Delete " + ColData.Column.Name + "?", "Delete", "Cancel");
                            msg.ShowDialog();

                            if (msg.OKClicked)
                            {
                                // Deletes a single stored entry by its EntityId.
                                string sp = "Delete from dbo." + FTables.LandevelUserDataStructure.ToString() + " where EntityId = " + ColData.EntityId.ToString();
                                
                                string result = new GetDataBaseResultHelper().GetResultFromDB(sp);

                                // An empty result is treated as success. Any other result leaves
                                // the grid unchanged and shows no message.
                                if (string.IsNullOrEmpty(result))
                                {
                                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.OKCancel, " Deleted Successfully.").ShowDialog();
                                    dgbodyDataSource.Remove(ColData);
                                    // A plain List raises no change notifications, so clearing and
                                    // resetting ItemsSource makes the grid re-read the list and
                                    // renumber its rows.
                                    dgReport.ItemsSource = null;
                                    dgReport.ItemsSource = dgbodyDataSource;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
        }

        private void comboModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void comboSubModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void comboTransactions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
