/*
 * Event handlers for the general settings control that drive two multi-select check-box combos,
 * one for branches and one for days, plus the TCS panel. On load, each combo is filled from the
 * shared branchList or DaysList, and entries whose Id appears in the bound row's saved selection
 * are checked again. On mouse move, the checked entries are written back into the row as a
 * comma-joined name string and as a list, so the next load can restore them. The all-branches
 * check box hides the branch grid and wipes every row's branch selection. The TCS check box shows
 * or hides its panel, and turning it off resets _TCSData and its body rows.
 */
#region NameSpaces

using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MD = PrivoLia.GeneralSettingsRoundoffSettingsData;
using TalleTor.LandevelEnums;
#endregion

namespace ZendaVan.Settings
{
    /// <summary>
    /// Interaction logic for GeneralSettingsUC.xaml
    /// </summary>
    public partial class GeneralSettingsUC : UserControl
    {
        /// <summary>
        /// Rebuilds TotalBrachList from branchList only when the bound row already has saved
        /// branches, marking each entry whose Id is saved. For example, with branch Ids 1, 2, 3 and
        /// a saved list holding Id 2, the combo gets three entries with only Id 2 checked. With no
        /// saved branches, a fresh unchecked list is used and TotalBrachList is left as it was.
        /// </summary>
        private void CombocheckboxBranch_Loaded(object sender, RoutedEventArgs e)
        {
            var cmb = (sender as CustomComboCheckBox);
            if (cmb != null)
            {
                cmb.Focus();

                var rsData = cmb.DataContext as MD;
                if (rsData != null)
                {
                    if (rsData.SelectedBranchList != null && rsData.SelectedBranchList.Count > 0)
                    {
                        // Clearing first stops a repeated Loaded event from appending a second
                        // copy of every branch.
                        rsData.TotalBrachList.Clear();
                        foreach (CommonMstData cmdata in branchList)
                        {
                            ReportSelectionCommonMstData rs = new ReportSelectionCommonMstData(cmdata.Id, cmdata.Name);
                            // Matching is by Id because each rs is a newly built object, so the
                            // saved entries can never be the same instances.
                            var selectedBranchdata = rsData.SelectedBranchList.Where(x => x.Id.Equals(cmdata.Id)).ToList();
                            if (selectedBranchdata != null && selectedBranchdata.Count > 0)
                            {
                                rs.Selected = true;
                            }
                            rsData.TotalBrachList.Add(rs);
                        }
                        cmb.ItemsSource = rsData.TotalBrachList;
                    }
                    else
                    {
                        cmb.ItemsSource = GetComboCheckBoxBranchList();
                    }


                }
            }

        }

        private void CombocheckboxBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as CustomComboCheckBox, e, branchList, MasterType.BranchMasters);
        }
        private void CombocheckboxBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as CustomComboCheckBox, e, branchList, MasterType.BranchMasters, 0);

        }
        /// <summary>
        /// Copies Id and Name of each branchList entry into a new, unchecked
        /// ReportSelectionCommonMstData; an empty branchList gives an empty list.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            var m = new List<ReportSelectionCommonMstData>();
            foreach (var i in branchList)
            {
                ReportSelectionCommonMstData rcs = new ReportSelectionCommonMstData(i.Id, i.Name);
                m.Add(rcs);
            }

            return m;
        }

        /// <summary>
        /// Same as the branch list builder but over DaysList; each call returns new objects with
        /// nothing checked.
        /// </summary>
        private List<ReportSelectionCommonMstData> GetDaysList()
        {
            var m = new List<ReportSelectionCommonMstData>();
            foreach (var i in DaysList)
            {
                ReportSelectionCommonMstData rcs = new ReportSelectionCommonMstData(i.Id, i.Name);
                m.Add(rcs);
            }

            return m;
        }


        /// <summary>
        /// Acts only if _headerData.ISAllBranches is already true when the event fires. It clears
        /// the branch string and list on every row of _retailSettingDataSource, so no row keeps a
        /// per-branch choice, and it resets combocheckboxbranchlist to an unchecked list.
        /// </summary>
        private void chbxAllBranches_Checked(object sender, RoutedEventArgs e)
        {
            if (_headerData.ISAllBranches)
            {
                dgBranch.Visibility = System.Windows.Visibility.Collapsed;
                foreach (var item in _retailSettingDataSource)
                {
                    item.SelectedBranches = string.Empty;
                    // Setting the list to null makes the branch Loaded handler take its
                    // unchecked-list path for these rows.
                    item.SelectedBranchList = null;
                }

                combocheckboxbranchlist = GetComboCheckBoxBranchList();
            }
        }

        /// <summary>
        /// Only shows the grid again; the row selections wiped by the Checked handler are not
        /// restored.
        /// </summary>
        private void chbxAllBranches_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!_headerData.ISAllBranches)
            {
                dgBranch.Visibility = System.Windows.Visibility.Visible;
            }
        }


        private void GetSelectedList()
        {
        }

        /// <summary>
        /// Runs only with EnableRMA on. It hides the item at index 1 only when its header text is
        /// "Insert". With EnableGarments also on, it shows index 4 only when its header is "Modify
        /// By Style No". Both the position and the exact text must match, or the item is left
        /// untouched.
        /// </summary>
        private void DataGridRNo_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (LoginUserOptions.EnableRMA)
            {
                var btn = sender as ReportDataGridRowHeaderLabel;
                if (btn != null)
                {
                    List<MenuItem> MenuItemMenuItemList = new List<MenuItem>();
                    var ContextMenu = btn.ContextMenu;
                    if (ContextMenu != null && ContextMenu.HasItems)
                    {
                        // Cast requires every item in the menu to be a MenuItem; any other item
                        // type makes it throw.
                        MenuItemMenuItemList = ContextMenu.Items.Cast<MenuItem>().ToList();
                        if (MenuItemMenuItemList != null && MenuItemMenuItemList.Count > 1 && MenuItemMenuItemList[1].Header.ToString() == "Insert")
                        {
                            MenuItemMenuItemList[1].Visibility = System.Windows.Visibility.Collapsed;
                        }
                        if (LoginUserOptions.EnableGarments)
                        {
                            if (MenuItemMenuItemList != null && MenuItemMenuItemList.Count > 4 && MenuItemMenuItemList[4].Header.ToString() == "Modify By Style No")
                            {
                                MenuItemMenuItemList[4].Visibility = System.Windows.Visibility.Visible;
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Writes the checked combo entries back into the bound row. The loop puts each name in
        /// front of the string built so far, so names A, B, C checked in that order give "A", then
        /// "B,A", then "C,B,A".
        /// </summary>
        private void CombocheckboxBranch_MouseMove(object sender, MouseEventArgs e)
        {
            var cmb = (sender as CustomComboCheckBox);
            if (cmb != null)
            {
                cmb.Focus();


                var rsData = cmb.DataContext as MD;
                if (rsData != null)
                {
                    // If ItemsSource is not a List of this type, the cast gives null. Only the
                    // string is then cleared, and SelectedBranchList keeps its old value.
                    var cmbList = cmb.ItemsSource as List<ReportSelectionCommonMstData>;
                    if (cmbList != null && cmbList.Count > 0)
                    {

                        // Names feed the display string, while the whole entries go to
                        // SelectedBranchList so that Loaded can match them back by Id.
                        var cmbselectedList = cmbList.Where(x => x.Selected.Equals(true)).Select(x => x.Name).ToList();

                        var selectedList = cmbList.Where(x => x.Selected.Equals(true)).ToList();

                        rsData.SelectedBranches = string.Empty;
                        if (cmbselectedList != null && cmbselectedList.Count() > 0)
                        {
                            foreach (var bn in cmbselectedList)
                            {
                                if (!string.IsNullOrEmpty(rsData.SelectedBranches))
                                    rsData.SelectedBranches = bn + "," + rsData.SelectedBranches;
                                else
                                    rsData.SelectedBranches = bn;
                            }
                        }

                        rsData.SelectedBranchList = selectedList;
                    }
                    else
                    {
                        // An empty or missing source clears the string but leaves
                        // SelectedBranchList unchanged, so the two can disagree until the next
                        // write.
                        rsData.SelectedBranches = string.Empty;
                    }
                }

            }
        }


        /// <summary>
        /// Mirrors the branch Loaded handler for days, using DaysList, SelectedDaysList and
        /// TotalDaysList. It checks saved days by Id, or gives a fresh unchecked list when none are
        /// saved.
        /// </summary>
        private void ComboCheckBoxDays_Loaded(object sender, RoutedEventArgs e)
        {
            var cmb = (sender as CustomComboCheckBox);
            if (cmb != null)
            {
                cmb.Focus();

                var rsData = cmb.DataContext as MD;
                if (rsData != null)
                {
                    if (rsData.SelectedDaysList != null && rsData.SelectedDaysList.Count > 0)
                    {
                        // Clearing first keeps repeated loads from duplicating the day entries.
                        rsData.TotalDaysList.Clear();
                        foreach (CommonMstData cmdata in DaysList)
                        {
                            ReportSelectionCommonMstData rs = new ReportSelectionCommonMstData(cmdata.Id, cmdata.Name);
                            var selectedDaydata = rsData.SelectedDaysList.Where(x => x.Id.Equals(cmdata.Id)).ToList();
                            if (selectedDaydata != null && selectedDaydata.Count > 0)
                            {
                                rs.Selected = true;
                            }
                            rsData.TotalDaysList.Add(rs);
                        }
                        cmb.ItemsSource = rsData.TotalDaysList;
                    }
                    else
                    {
                        cmb.ItemsSource = GetDaysList();
                    }

                }
            }
        }


        private void ComboCheckBoxDays_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        private void ComboCheckBoxDays_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }
        /// <summary>
        /// Mirrors the branch write-back for days. SelectedDays is built in reverse check order,
        /// and the checked entries are stored in SelectedDaysList.
        /// </summary>
        private void ComboCheckBoxDays_MouseMove(object sender, MouseEventArgs e)
        {
            var cmb = (sender as CustomComboCheckBox);
            if (cmb != null)
            {
                cmb.Focus();


                var rsData = cmb.DataContext as MD;
                if (rsData != null)
                {
                    var cmbList = cmb.ItemsSource as List<ReportSelectionCommonMstData>;
                    if (cmbList != null && cmbList.Count > 0)
                    {

                        var cmbselectedList = cmbList.Where(x => x.Selected.Equals(true)).Select(x => x.Name).ToList();

                        var selectedList = cmbList.Where(x => x.Selected.Equals(true)).ToList();

                        // Starting from an empty string makes the first name stand alone with no
                        // leading comma.
                        rsData.SelectedDays = string.Empty;
                        if (cmbselectedList != null && cmbselectedList.Count() > 0)
                        {
                            foreach (var bn in cmbselectedList)
                            {
                                if (!string.IsNullOrEmpty(rsData.SelectedDays))
                                    rsData.SelectedDays = bn + "," + rsData.SelectedDays;
                                else
                                    rsData.SelectedDays = bn;
                            }
                        }

                        rsData.SelectedDaysList = selectedList;
                    }
                    else
                    {
                        rsData.SelectedDays = string.Empty;
                    }
                }

            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {


        }

        /// <summary>
        /// Makes the panel visible, then TCSTabData fills it.
        /// </summary>
        private void chbxEnableTCS_Checked_1(object sender, RoutedEventArgs e)
        {
            wpTCS.Visibility = Visibility.Visible;
            TCSTabData();
        }

        /// <summary>
        /// Resets the TCS values before collapsing the panel, so turning TCS back on starts from
        /// zero values.
        /// </summary>
        private void chbxEnableTCS_Unchecked_1(object sender, RoutedEventArgs e)
        {
            TCSClearingProcess();
            wpTCS.Visibility = Visibility.Collapsed;
        }

        private void chbxEnableBranchWise_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void chbxEnableBranchWise_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        private void chbxCalTCSonRcpts_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void chbxCalTCSonRcpts_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Uses the same reset as unchecking TCS but leaves the panel visible.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            TCSClearingProcess();
        }

        /// <summary>
        /// Sets the four header values on _TCSData to 0. The body is then left holding exactly one
        /// blank TCSBodyData row rather than none.
        /// </summary>
        private void TCSClearingProcess()
        {
            _TCSData.LastYearTurnover = 0;
            _TCSData.PartyTurnoverLimit = 0;
            _TCSData.EnableBranchWise = 0;
            _TCSData.CalculateTCSOnReceipts = 0;
            _TCSBodyDataSource.Clear();
            _TCSBodyDataSource.Add(new TalleTor.DataModel.TCSBodyData());
        }
        /// <summary>
        /// Row deletion from the TCS grid is handed to DeleteEnableTCSDataGridRowData.
        /// </summary>
        private void TCSDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteEnableTCSDataGridRowData();
        }
    }
}
