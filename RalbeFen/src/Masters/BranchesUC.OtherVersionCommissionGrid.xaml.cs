/*
 * Handles mouse and menu events for the commission grid of the branches master. Clicking the
 * row-number column selects the whole row. The delete menu item removes the current row from the
 * commissions data source after a Yes/No prompt. It switches to full-row selection while it works,
 * then restores cell-or-row-header selection and refocuses the grid.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using MessageType = TalleTor.LandevelEnums.MessageType;
using GarlaRex.ControlFactory;

namespace RalbeFen.Masters
{
    public partial class BranchesUC : UserControl, IMaster
    {
        private void dgclCommissionRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgCommission.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.FullRow;
            // The `as` cast yields null when the current cell's item is not a CommissionsData,
            // which clears the selection.
            dgCommission.SelectedItem = (dgCommission.CurrentCell.Item as CommissionsData);
        }

        private void DeleteCommissionMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var cellassign = dgCommission.CurrentCell;
            dgCommission.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.FullRow;
            if (_viewModel._partyMstData.CommissionsDataSource.Count > 0)
            {
                CommissionsData commData = (dgCommission.CurrentCell.Item as CommissionsData);
                if (msh.MessageBox(MessageType.Question, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    CommissionsData tempCommData = _viewModel._partyMstData.CommissionsDataSource[_viewModel._partyMstData.CommissionsDataSource.Count - 1];
                    // When the last entry is deleted, a new empty one takes its place. With 3
                    // rows, deleting the third still leaves 3.
                    if (commData == tempCommData)
                    {
                        _viewModel._partyMstData.CommissionsDataSource.Remove(commData);
                        _viewModel._partyMstData.CommissionsDataSource.Add(new CommissionsData());
                    }
                    else
                    {
                        _viewModel._partyMstData.CommissionsDataSource.Remove(commData);
                        // Deleting the first of 3 rows leaves 2, and the row headers are
                        // renumbered for a count of 2.
                        GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgCommission, _viewModel._partyMstData.CommissionsDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Question, "Row deleted successfully");
                }
            }
            dgCommission.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.CellOrRowHeader;
            dgCommission.Focus();
        }
    }
}
