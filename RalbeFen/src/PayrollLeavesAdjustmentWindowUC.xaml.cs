/*
 * Hosts an editable grid of leave-type adjustments for one employee and period inside a dialog
 * window. The constructor copies the period and employee into a view model, fills the grid's
 * collection with a fresh row for each supplied leave type, and wires the grid events. When a row
 * edit ends, every row is checked for a chosen type, a positive leaves-taken value and no repeated
 * type, and a passing check appends a blank row for the next entry. The leave-type combo in each
 * row is filled and driven through the configuration helper using the view model's shared type
 * list.
 */
namespace RalbeFen
{
    using PrivoLia;
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;

    public partial class PayrollLeavesAdjustmentWindowUC : UserControl
    {
        /// <summary>
        /// Holds the grid's item collection plus the month, year, month count and employee id; grid
        /// rows created here are built with this instance.
        /// </summary>
        public PayrollLeavesAdjustmentViewModel _viewModel;
        public CustomWindow cwin;
        private ConfigurationHelper ch;
        private MSGHelper msh;
        private decimal _leavesTaken = 0;
        public PayrollLeavesAdjustmentWindowUC(int noOfMonths, int month, int year, long employeeId
            , decimal leavesTaken, bool editMode, bool atEditMode
            , ObservableCollection<PayrollLeavesAdjustmentsData> baDataSource)
        {
            this.InitializeComponent();
            ch = new ConfigurationHelper();
            _leavesTaken = leavesTaken;
            _viewModel = new PayrollLeavesAdjustmentViewModel();
            msh = new MSGHelper();
            _viewModel._month = month;
            _viewModel._year = year;
            _viewModel._noOfMonths = noOfMonths;
            _viewModel._employeeId = employeeId;
            // Cleared first so the grid starts with only the rows rebuilt from baDataSource.
            _viewModel._leaveAdjustmentDataSource.Clear();
            if (baDataSource != null && baDataSource.Count() > 0)
            {
                foreach (PayrollLeavesAdjustmentsData item in baDataSource)
                {
                    // Only LeavesType is carried over from each incoming item; the new row's other
                    // values start at their defaults.
                    PayrollLeavesAdjustmentsData pay = new PayrollLeavesAdjustmentsData(_viewModel);
                    pay.LeavesType = item.LeavesType;
                    _viewModel._leaveAdjustmentDataSource.Add(pay);
                }
            }
            this.dgBody.ItemsSource = _viewModel._leaveAdjustmentDataSource;
            this.dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(this.dgBody_LoadingRow);
            this.dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(this.dgBody_RowEditEnding);
            // The control becomes the content of this dialog; its Ok button is hooked to the
            // handler below.
            this.cwin = new CustomWindow(this, "Ok", "Cancel", "Leaves Adjust", true);
            this.cwin.Height = 300;
            this.cwin.Width = 870;
            this.cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            DataGrid dg = sender as DataGrid;
            this.dgBodyRowEditEnding(dg, e);
        }
        /// <summary>
        /// Public so a caller can run the same validate-then-append step with its own grid and
        /// event args; a null grid skips the append, and null args skip only the focus move.
        /// </summary>
        public void dgBodyRowEditEnding(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            bool isValid = ValidatetheRowEditEnding();
            if (isValid == true)
            {
                if (dg != null)
                {
                    // A valid edit appends an empty row so the user can keep entering adjustments.
                    _viewModel._leaveAdjustmentDataSource.Add(new PayrollLeavesAdjustmentsData(_viewModel));
                    if (e != null) DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
                }
            }
        }
        /// <summary>
        /// Marks each failing row with an asterisk and a tooltip and clears both on passing rows.
        /// For example, two rows both of type 5 each find a list count of 2 and get the repeat
        /// message. A type-5 row with no duplicate but LeavesTaken 0 falls to the last branch.
        /// </summary>
        private bool ValidatetheRowEditEnding()
        {
            bool isValid = true;
            int counter = 0;
            List<PayrollLeavesAdjustmentsData> list;
            foreach (var data in _viewModel._leaveAdjustmentDataSource)
            {
                list = new List<PayrollLeavesAdjustmentsData>();
                // Gathers every row sharing this row's type id, including the row itself, so a
                // count of 1 means the type is not repeated.
                list = _viewModel._leaveAdjustmentDataSource.Where(x => x.LeavesType.Id.Equals(data.LeavesType.Id)).ToList();
                if (data.LeavesType != null && data.LeavesType.Id > 0
                    && data.LeavesTaken > 0
                    && list != null && list.Count() == 1)
                {
                    isValid = true;
                    data.ErrorLabel = "";
                    data.ToolTip = "";
                }
                else
                {
                    // A row with a type and no duplicate but with zero or negative Leaves Taken
                    // is marked by the last branch.
                    if (data.LeavesType.Id == 0)
                    {
                        isValid = false;
                        data.ErrorLabel = "*";
                        data.ToolTip = "please Enter the Leave Type";
                    }
                    else if (list == null || list.Count > 1)
                    {
                        isValid = false;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Leaves Type should not be repeat";
                    }
                    else
                    {
                        isValid = false;
                        data.ErrorLabel = "*";
                        data.ToolTip = "please Enter the Leaves Taken";
                    }
                }
                // Once counter equals the count, data is the final row; if it is untouched (no
                // type, zero available and zero taken), its marker is cleared so an empty trailing
                // entry row is not flagged.
                counter++;
                if (counter == _viewModel._leaveAdjustmentDataSource.Count)
                {
                    if ((data.LeavesType == null || (data.LeavesType != null && data.LeavesType.Id == 0))
                        && data.TotAvaLeaves == 0 && data.LeavesTaken == 0
                        )
                    {
                        data.ErrorLabel = "";
                        data.ToolTip = "";
                    }
                }
            }
            return isValid;
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Ok runs no validation here; it only closes the host window.
            this.cwin.Close();
        }
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the row at index 0 shows header 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Builds a standalone row on its own new view model, not bound to this grid. CasuvalLeaves
        /// is read from PendingBalance only when a BranchId attribute exists, otherwise it keeps
        /// its default, and a non-numeric value makes Convert.ToDecimal throw.
        /// </summary>
        public PayrollLeavesAdjustmentsData GetLeavesAdjustmentsData(XElement xele)
        {
            PayrollLeavesAdjustmentsData ab = new PayrollLeavesAdjustmentsData(new PayrollLeavesAdjustmentViewModel());
            if (xele.Attribute("BranchId") != null)
            {
                ab.CasuvalLeaves = Convert.ToDecimal(xele.Attribute("PendingBalance").Value);
            }
            return ab;
        }

        /// <summary>
        /// Runs as each row's combo loads and gives it focus. For a row with no type yet (Id 0), it
        /// first fetches the top 50 leave-type masters from the database. It then hands the combo,
        /// the current type, the shared list and those masters to the helper; rows that already
        /// have a type pass an empty list.
        /// </summary>
        private void dgComboLeavesType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                cb.Focus();
                PayrollLeavesAdjustmentsData data = cb.DataContext as PayrollLeavesAdjustmentsData;
                if (data != null)
                {
                    List<CommonMstData> Loccities = new List<CommonMstData>();
                    if (data.LeavesType.Id == 0)
                    {
                        Loccities = new ListHelper().GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.LeaveType, LandevelEnums.MasterType.Header);
                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cb, data.LeavesType, _viewModel.leavesTypeList, Loccities);

                }
            }
        }

        private void dgComboLeavesType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing in the combo is delegated to the helper with the same leave-type master kind
            // and shared list used at load.
            ch.MasterComboBoxPreviewTextInputNewForAuto(LandevelEnums.MstTypeId.LeaveType, sender as ComboBox, e, _viewModel.leavesTypeList, LandevelEnums.MasterType.Header);
        }

        private void dgComboLeavesType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling goes through the helper with the same master kind and list as typing.
            ch.ComboMastersPreviewKeyDownForAuto(LandevelEnums.MstTypeId.LeaveType, sender as ComboBox, e, _viewModel.leavesTypeList, LandevelEnums.MasterType.Header);
        }
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgBody.CurrentCell;
            // Full-row selection holds only for the delete and is restored to cell-or-header at
            // the end, whatever the outcome.
            this.dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._leaveAdjustmentDataSource.Count() > 0)
            {
                // The target row comes from the current cell; with no current row this is null and
                // the cannot-delete message shows.
                PayrollLeavesAdjustmentsData pay = dgBody.CurrentCell.Item as PayrollLeavesAdjustmentsData;
                if (pay != null)
                {
                    if (msh.MessageBox(LandevelEnums.MessageType.Acknowledgment, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        PayrollLeavesAdjustmentsData lastRow = _viewModel._leaveAdjustmentDataSource[_viewModel._leaveAdjustmentDataSource.Count - 1];
                        // Deleting the final row would leave the grid without an entry row, so a
                        // fresh blank row takes its place at the same position and header number.
                        if (pay == lastRow)
                        {
                            _viewModel._leaveAdjustmentDataSource.Remove(pay);
                            _viewModel._leaveAdjustmentDataSource.Add(new PayrollLeavesAdjustmentsData(_viewModel));
                        }
                        else
                        {
                            _viewModel._leaveAdjustmentDataSource.Remove(pay);
                            // Headers are set only in LoadingRow, so after a middle row is removed
                            // the remaining headers are refreshed through the helper using the new
                            // count.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgBody, _viewModel._leaveAdjustmentDataSource.Count);
                        }
                        msh.MessageBox(LandevelEnums.MessageType.Acknowledgment, "Row Deleted Successfully");
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Acknowledgment, "Row Canot be Delete.");
                }
            }
            this.dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.dgBody.Focus();
        }

        private void dgComboLeavesType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
