/*
 * Shows the rows of dbo.LandevelUserMasters in a grid and lets the user either pick one to copy
 * into a header object supplied by the caller, or delete one. The constructor binds the grid to an
 * observable collection, fills it through UserMasterData, and numbers the row headers as rows
 * load. Modify writes the chosen row into _headerData, sets OKClicked on the host window `win` and
 * closes it, so `win` must be assigned first. Delete removes the row from the database and then
 * from the collection.
 */
using GarlaRex.ControlFactory;
using TalleTor;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace ZendaVan.Masters
{
    /// <summary>
    /// Interaction logic for UserMasterReportUC.xaml
    /// </summary>
    public partial class UserMasterReportUC : UserControl
    {

        #region Declarations
        /// <summary>
        /// Caller-owned object that miModify_Click fills in field by field rather than replacing,
        /// so the caller sees the result through its own reference.
        /// </summary>
        private MstColumnPropertiesData _headerData;
        /// <summary>
        /// Bound as the grid's ItemsSource and changed in place, so the grid updates without
        /// rebinding.
        /// </summary>
        private ObservableCollection<MstColumnPropertiesData> _masterReportSource;
        private UserMstHelper _mh;
        /// <summary>
        /// Host window. It must be set before Modify is clicked, because Modify sets its OKClicked
        /// and closes it.
        /// </summary>
        public CustomWindow win;
        #endregion

        #region Constructor

        public UserMasterReportUC(MstColumnPropertiesData headerData)
        {
            InitializeComponent();
            _headerData = headerData;
            _mh = new UserMstHelper();
            _masterReportSource = new ObservableCollection<MstColumnPropertiesData>();
            MasterReport.ItemsSource = _masterReportSource;
            UserMasterData();
            MasterReport.LoadingRow += MasterReport_LoadingRow;
        }

        #endregion

        #region Datagrid EvenTHandler

        private void MasterReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so row 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion

        #region Button Event Handler & Methods

        private void miModify_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Acts on the row of the current cell, and does nothing if there is none.
            var editMstHeaderData = MasterReport.CurrentCell.Item as MstColumnPropertiesData;
            if (editMstHeaderData == null)
            {
                return;
            }
            _headerData.MenuItem.Id = editMstHeaderData.MenuItem.Id;
            _headerData.MenuItem.Name = editMstHeaderData.MenuItem.Name;
            _headerData.Caption = editMstHeaderData.Caption;
            // SubModule and Module are copied as references, so _headerData shares these objects
            // with the grid row.
            _headerData.SubModule = editMstHeaderData.SubModule;
            _headerData.Module = editMstHeaderData.Module;
            // A module Id of 1 is replaced by the submodule, e.g. Module 1 with SubModule 7 "X"
            // becomes Module 7 "X". Because Module is shared, the grid row changes too.
            if (_headerData.Module.Id.Equals(1L))
            {
                _headerData.Module.Id = _headerData.SubModule.Id;
                _headerData.Module.Name = _headerData.SubModule.Name;
            }
            _headerData.Position = editMstHeaderData.Position;
            _headerData.Width = editMstHeaderData.Width;
            win.OKClicked = true;
            win.Close();
        }

        public void UserMasterData()
        {

            // Starts empty, so an empty query result clears the grid.
            var mstHeaderData = new MstColumnPropertiesData[0];
            // ModuleId and ModuleName are derived from SubModule through dbo.GetModule, and names
            // come from dbo.MenuItemName.
            var query = "select  MenuItemId as MenuItemId,subModule as SubModuleId, dbo.MenuItemName(SubModule) as SubModuleName,  dbo.MenuItemName(dbo.GetModule(SubModule)) as ModuleName,dbo.GetModule(SubModule) as ModuleId, MenuItemName as MenuItemName, Caption As Caption,Position as Position, MasterColumns As MasterColumns from dbo.LandevelUserMasters ";
            var jsonData = new DBHelper().GetJSONResult(query);
            if (!string.IsNullOrEmpty(jsonData))
            {
                mstHeaderData = _mh.GetUserMasterList(jsonData);
            }
            _masterReportSource.Clear();
            // A null list is treated like an empty one.
            if (mstHeaderData != null)
            {
                foreach (var item in mstHeaderData)
                {
                    _masterReportSource.Add(item);
                }
            }
            MasterReport.ItemsSource = _masterReportSource;
        }

        private void btnDeleteRow_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (MasterReport.CurrentCell.Item != null)
            {
                var mstHeaderData = MasterReport.CurrentCell.Item as MstColumnPropertiesData;
                if (mstHeaderData != null)
                {
                    // Rows whose MenuItem Id is zero or negative are never deleted.
                    if (mstHeaderData.MenuItem.Id > 0)
                    {
                        var messageBox = new CustomMessageBox(LandevelEnums.MessageType.Information, "Are you Sure want to Delete Row Data '" + mstHeaderData.MenuItem.Name + "' ?", "Delete", "Cancel");
                        if(messageBox.OKClicked)
                        {
                            // Both statements use the MenuItem Id: one removes the master row, the
                            // other the MstType row with that TypeId. They are sent as one batch.
                            var deleteQuery = "Delete from dbo.LandevelUserMasters where MenuItemId = " + mstHeaderData.MenuItem.Id.ToString();
                            var userTypeQuery = "Delete from dbo.MstType where TypeId = " + mstHeaderData.MenuItem.Id.ToString();
                            var isExecutedSuccess = new DBHelper().GetJSONResult(deleteQuery + userTypeQuery);
                            // A non-empty result counts as success. Only then is the row removed,
                            // and the headers are renumbered for the new count.
                            if (!string.IsNullOrEmpty(isExecutedSuccess))
                            {
                                _masterReportSource.Remove(mstHeaderData);
                                GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(MasterReport, _masterReportSource.Count);
                                new CustomMessageBox(LandevelEnums.MessageType.Information, "Row Deleted Successfully.");
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
