using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using GarlaRex.ControlFactory.MstTreeViewItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// The vehicle model master's import helper, its colour grid's row handlers and colour check
    /// (as the taxes grid's in piece 2), and the group window, as the other masters open it.
    /// </summary>
    public partial class VehicleModelsMst
    {
        private ImportHelper ih;

        private void dgColor_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgColor_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // A blank colour row is appended only when the rows checked came out valid.
            if (!VerifytheProductColor())
            {
                _viewModel._vehicleModelMstData.ColorsDataSource.Add(new VehicleModelColorData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }

        private void dgColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgColor.SelectionUnit == DataGridSelectionUnit.FullRow)
                    DeleteColorsDataGridRowData();
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgColor, e);
                dgColor.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        /// <summary>
        /// Marks the colour rows without a colour or repeating one; the trailing blank row is not
        /// marked. Returns true when a row is marked (no new row is added then).
        /// </summary>
        public bool VerifytheProductColor()
        {
            colorsErrorCount = 0;
            bool colorRequired = false;
            List<VehicleModelColorData> rows = _viewModel._vehicleModelMstData.ColorsDataSource.ToList();
            for (int i = 0; i < rows.Count; i++)
            {
                VehicleModelColorData row = rows[i];
                row.ErrorLabel = "";
                row.ToolTip = "";
                if (!(row.Color.Id > 0))
                {
                    if (i == rows.Count - 1)
                        continue;
                    row.ErrorLabel = "*";
                    row.ToolTip = "Color should not be Empty";
                }
                else if (rows.Take(i).Any(x => x.Color.Id == row.Color.Id))
                {
                    row.ErrorLabel = "*";
                    row.ToolTip = "There is Same Color";
                }
                if (row.ErrorLabel == "*")
                {
                    colorRequired = true;
                    colorsErrorCount++;
                }
            }
            return colorRequired;
        }

        public void GroupCreationORUpdationProcess()
        {
            VehicleMstTreeViewItem selectedItem = masterTreeView.SelectedItem as VehicleMstTreeViewItem;
            if (editMode)
            {
                if (selectedItem != null)
                {
                    CommonMstData baseData = selectedItem.VehicleModelMstData.BaseData;
                    CommonGroupMasterUC cgUC = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), baseData);
                    if (cgUC.win.OKClicked && cgUC.isSaveOrUpdate)
                    {
                        selectedItem.Header = cgUC._commonMstData.Name.Trim();
                        baseData.Name = cgUC._commonMstData.Name.Trim();
                        baseData.Code = cgUC._commonMstData.Code.Trim();
                        baseData.Description = cgUC._commonMstData.Description.Trim();
                        baseData.GroupId = cgUC._commonMstData.GroupId;
                        _viewModel.GroupList.Where(x => x.Id.Equals(baseData.Id)).ToList().ForEach(x => x.Name = baseData.Name);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
                // As in the other masters, the next save counts as a create.
                editMode = false;
            }
            else
            {
                MstType group = new MstType();
                if (selectedItem != null)
                    group = new ListHelper().GetMstTypeDataByGivenList(selectedItem.VehicleModelMstData.BaseData.Id, _viewModel.GroupList);
                CommonGroupMasterUC cgUC = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, group, new CommonMstData());
                if (cgUC.win.OKClicked && cgUC.isSaveOrUpdate)
                {
                    VehicleMstTreeViewItem treeViewItem = new VehicleMstTreeViewItem(cgUC._commonMstData.Id, cgUC._commonMstData.Name.Trim());
                    treeViewItem.VehicleModelMstData.BaseData.ParentId = cgUC._commonMstData.ParentId;
                    treeViewItem.VehicleModelMstData.BaseData.Code = cgUC._commonMstData.Code.Trim();
                    treeViewItem.VehicleModelMstData.BaseData.Description = cgUC._commonMstData.Description.Trim();
                    treeViewItem.VehicleModelMstData.BaseData.GroupId = cgUC._commonMstData.GroupId;
                    treeViewItem.VehicleModelMstData.BaseData.TypeId = cgUC._commonMstData.TypeId;
                    treeViewItem.FontWeight = FontWeights.Bold;
                    vehicleModelMstTreeViewItemList.Add(treeViewItem);
                    // A new group goes under its parent group when it has one, else at the root.
                    VehicleMstTreeViewItem parent = vehicleModelMstTreeViewItemList.FirstOrDefault(x => cgUC._commonMstData.Group.Id > 0 && x.VehicleModelMstData.BaseData.Id == cgUC._commonMstData.Group.Id);
                    if (parent != null)
                        parent.Items.Add(treeViewItem);
                    else
                        masterTreeView.Items.Add(treeViewItem);
                    MstType mstType = new MstType();
                    mstType.Id = cgUC._commonMstData.Id;
                    mstType.Name = cgUC._commonMstData.Name;
                    _viewModel.GroupList.Add(mstType);
                    comboGroup.ItemsSource = null;
                    comboGroup.ItemsSource = _viewModel.GroupList;
                }
            }
        }
    }
}
