/*
 * Moves keyboard focus across entry and report header panels, rebinds and focuses combo boxes
 * after a master record is created from them, right-aligns numeric formula columns, builds XML
 * search inputs, filters session menu items and writes formula results onto objects by reflection,
 * all as members of ConfigurationHelper. The focus methods use the instance field focusApplied to
 * carry a result from the inner element loop out to the outer panel loop. They also do nothing
 * while the static accoountWindowOpened flag of a combo box class they check is set. The methods
 * named ...AfterMasterCreation clear those flags, after rebinding the matching static
 * selfComboBox. Session data and the refreshClicked flag come from static members of
 * LoginUserSession.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Reflection;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.PivotGrid;

using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Constants;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {

        /// <summary>
        /// Focuses the first CustomTextBox, CustomComboBox or CustomPartyComboBox in a header
        /// WrapPanel, trying three layouts in turn: StackPanel children, then nested WrapPanels
        /// holding HorizontalStackPanel children, then controls placed directly in the panel. The
        /// layout is found by failure: the typed foreach casts each child, and a child of another
        /// type throws InvalidCastException, which drops into the next catch. Within a panel the
        /// type checks run in order, and only the first matching element gets focus.
        /// </summary>
        public void ControlFocusApplying(System.Windows.Controls.WrapPanel wpHeader)
        {
            // While either flag is set the method does nothing;
            // TransactionsUCComboBoxFocusAfterMasterCreation and
            // TransactionsUCProductComboBoxFocusAfterMasterCreation are the methods that clear
            // them.
            if (!CustomComboBox.accoountWindowOpened && !ProductComboBox.accoountWindowOpened)
            {
                try
                {
                    // If the first child is a WrapPanel, the cast throws before any focus is set
                    // and the report layout below is tried. If earlier StackPanels were visited
                    // without a match, the exception still arises at the first child that is not a
                    // StackPanel.
                    foreach (StackPanel controls in wpHeader.Children)
                    {
                        // Hidden or disabled panels are skipped whole, so a control inside one is
                        // never focused, even when the control itself is enabled.
                        if (controls.Visibility == System.Windows.Visibility.Visible && controls.IsEnabled)
                        {
                            foreach (UIElement element in controls.Children)
                            {
                                if (element is CustomTextBox)
                                {
                                    (element as CustomTextBox).Focus();
                                    // focusApplied is a class field rather than a local, so it
                                    // carries the inner loop's result out to the panel loop below.
                                    focusApplied = true;

                                    break;
                                }
                                else if (element is CustomComboBox)
                                {
                                    (element as CustomComboBox).Focus();
                                    focusApplied = true;

                                    break;
                                }
                                else if (element is CustomPartyComboBox)
                                {
                                    (element as CustomPartyComboBox).Focus();
                                    focusApplied = true;

                                    break;
                                }
                            }

                            // Resetting here leaves the field false for the next call. Without the
                            // break, the next visible panel would also receive focus.
                            if (focusApplied)
                            {
                                focusApplied = false;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    // For Report header focusing
                    try
                    {
                        // Report header layout: each child is a WrapPanel of HorizontalStackPanel
                        // rows. A child of any other type throws again and leads to the flat
                        // layout below.
                        foreach (WrapPanel innerWP in wpHeader.Children)
                        {
                            if (innerWP.Visibility == System.Windows.Visibility.Visible && innerWP.IsEnabled)
                            {
                                foreach (HorizontalStackPanel controls in innerWP.Children)
                                {
                                    if (controls.Visibility == System.Windows.Visibility.Visible && controls.IsEnabled)
                                    {
                                        foreach (UIElement element in controls.Children)
                                        {
                                            if (element is CustomTextBox)
                                            {
                                                (element as CustomTextBox).Focus();
                                                focusApplied = true;

                                                break;
                                            }
                                            else if (element is CustomComboBox)
                                            {
                                                (element as CustomComboBox).Focus();
                                                focusApplied = true;

                                                break;
                                            }
                                            else if (element is CustomPartyComboBox)
                                            {
                                                (element as CustomPartyComboBox).Focus();
                                                focusApplied = true;

                                                break;
                                            }
                                        }

                                        // This ends only the row loop. The flag is reset one level
                                        // up, so that the WrapPanel loop stops as well.
                                        if (focusApplied)
                                            break;
                                    }                                    
                                }

                                if (focusApplied)
                                {
                                    focusApplied = false;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Flat layout: the focusable controls are direct children of wpHeader, and
                        // the panel's own visibility and enabled state decide whether anything is
                        // tried.
                        if (wpHeader.Visibility == System.Windows.Visibility.Visible && wpHeader.IsEnabled)
                        {
                            foreach (UIElement element in wpHeader.Children)
                            {
                                if (element is CustomTextBox)
                                {
                                    (element as CustomTextBox).Focus();
                                    focusApplied = true;

                                    break;
                                }
                                else if (element is CustomComboBox)
                                {
                                    (element as CustomComboBox).Focus();
                                    focusApplied = true;

                                    break;
                                }
                                else if (element is CustomPartyComboBox)
                                {
                                    (element as CustomPartyComboBox).Focus();
                                    focusApplied = true;

                                    break;
                                }

                                if (focusApplied)
                                {
                                    focusApplied = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same approach for a StackPanel header, with two layouts: inner StackPanels, then
        /// controls placed directly in wpHeader. The focusable types differ from the WrapPanel
        /// overload: CustomComboCheckBox and ReportDatePicker are added, CustomPartyComboBox is not
        /// checked, and only the flat fallback also accepts ReportAdvancedFilterTextBox.
        /// </summary>
        public void ControlFocusApplying(System.Windows.Controls.StackPanel wpHeader)
        {
            if (!CustomComboBox.accoountWindowOpened && !ProductComboBox.accoountWindowOpened)
            {
                try
                {
                    // A child that is not a StackPanel throws InvalidCastException, which switches
                    // to the flat layout in the catch.
                    foreach (StackPanel innerSP in wpHeader.Children)
                    {
                        if (innerSP.Visibility == System.Windows.Visibility.Visible && innerSP.IsEnabled)
                        {
                            foreach (UIElement element in innerSP.Children)
                            {
                                if (element is CustomTextBox)
                                {
                                    (element as CustomTextBox).Focus();
                                    focusApplied = true;

                                    break;
                                }
                                else if (element is CustomComboBox)
                                {
                                    (element as CustomComboBox).Focus();
                                    focusApplied = true;

                                    break;
                                }
                                else if (element is CustomComboCheckBox)
                                {
                                    (element as CustomComboCheckBox).Focus();
                                    focusApplied = true;

                                    break;
                                }
                                else if (element is ReportDatePicker)
                                {
                                    (element as ReportDatePicker).Focus();
                                    focusApplied = true;

                                    break;
                                }
                            }

                            // The field is reset before the break, so it starts false for the next
                            // focus call.
                            if (focusApplied)
                            {
                                focusApplied = false;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    // Fallback for when wpHeader's children are the controls themselves rather
                    // than panels.
                    if (wpHeader.Visibility == System.Windows.Visibility.Visible && wpHeader.IsEnabled)
                    {
                        foreach (UIElement element in wpHeader.Children)
                        {
                            if (element is CustomTextBox)
                            {
                                (element as CustomTextBox).Focus();
                                focusApplied = true;

                                break;
                            }
                            else if (element is CustomComboBox)
                            {
                                (element as CustomComboBox).Focus();
                                focusApplied = true;

                                break;
                            }
                            else if (element is CustomComboCheckBox)
                            {
                                (element as CustomComboCheckBox).Focus();
                                focusApplied = true;

                                break;
                            }
                            else if (element is ReportDatePicker)
                            {
                                (element as ReportDatePicker).Focus();
                                focusApplied = true;

                                break;
                            }
                            else if (element is ReportAdvancedFilterTextBox)
                            {
                                (element as ReportAdvancedFilterTextBox).Focus();
                                focusApplied = true;

                                break;
                            }

                            if (focusApplied)
                            {
                                focusApplied = false;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Right-aligns the text of formula columns whose type is numeric. Each child of
        /// formulaXElement names a column, and the grid column is looked up as "dgtc" plus that
        /// name; for example, ColumnName "NetAmt" looks up "dgtcNetAmt". A name that FindName does
        /// not resolve to an EntryDataGridTextColumn is skipped.
        /// </summary>
        public void ApplyingFormulaColumnsAllignment(XElement formulaXElement, DataGrid dg)
        {
            foreach (XElement ele in formulaXElement.Elements())
            {
                // Both attributes are read through .Value, so every formula element must carry
                // ColumnName and ColumnType. A missing attribute gives null, and .Value then
                // throws NullReferenceException, which this method does not catch.
                string colName = ele.Attribute("ColumnName").Value;
                EntryDataGridTextColumn dgtc = dg.FindName("dgtc" + colName) as EntryDataGridTextColumn;
                if (dgtc != null)
                {
                    string colType = ele.Attribute("ColumnType").Value;
                    if (!string.IsNullOrEmpty(colType))
                    {
                        // Only these three exact values get right alignment. Any other type, for
                        // example "Int", leaves the column's ElementStyle untouched.
                        if (colType == "Qty" || colType == "Amount" || colType == "Rate")
                        {
                            Setter setter = new Setter(System.Windows.Controls.TextBlock.TextAlignmentProperty, System.Windows.TextAlignment.Right);
                            // A new Style is built for each matching column and replaces whatever
                            // ElementStyle the column already had, so setters from an earlier
                            // style on that column are lost.
                            Style formulaColumnAllignment = new Style(typeof(System.Windows.Controls.TextBlock));
                            formulaColumnAllignment.Setters.Add(setter);
                            dgtc.ElementStyle = formulaColumnAllignment;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Account-screen variant: every header child must be a HorizontalStackPanel, and with no
        /// catch here a child of another type throws InvalidCastException to the caller. Only
        /// CustomTextBox and CustomComboBox are focused, and the gate checks AccountComboBox
        /// instead of ProductComboBox.
        /// </summary>
        public void ControlFocusApplyingForAccounts(System.Windows.Controls.WrapPanel wpHeader)
        {
            if (!CustomComboBox.accoountWindowOpened && !AccountComboBox.accoountWindowOpened)
            {
                foreach (HorizontalStackPanel controls in wpHeader.Children)
                {
                    if (controls.Visibility == System.Windows.Visibility.Visible && controls.IsEnabled)
                    {
                        foreach (UIElement element in controls.Children)
                        {
                            if (element is CustomTextBox)
                            {
                                (element as CustomTextBox).Focus();
                                focusApplied = true;

                                break;
                            }
                            else if (element is CustomComboBox)
                            {
                                (element as CustomComboBox).Focus();
                                focusApplied = true;

                                break;
                            }
                        }

                        if (focusApplied)
                        {
                            focusApplied = false;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only clears AccountComboBox's open-window flag. After this,
        /// ControlFocusApplyingForAccounts no longer returns early because of that flag.
        /// </summary>
        public void TransactionsUCAccountComboBoxFocusAfterMasterCreation(DataGrid dgBody, int row)
        {
            if (AccountComboBox.accoountWindowOpened)
            {
                AccountComboBox.accoountWindowOpened = false;
            }
        }

        /// <summary>
        /// Returns 1 when msh.MessageBox returns true for the clear question and the screen for
        /// _fmData.MenuItemId has been assigned again through MainWindowPanelHelper. Returns 0 when
        /// the message box returns false.
        /// </summary>
        public int NewMenuCallingWhenClearTransaction(LandevelMenuItemData _fmData)
        {
            int result = 0;

            if (msh.MessageBox(MessageType.Question, "Are you sure want to clear the transaction?", true))
            {
                new MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);
                result = 1;
            }

            // refreshClicked is reset after both answers, so a flag left set earlier does not
            // outlast the clear prompt.
            LoginUserSession.refreshClicked = false;

            return result;
        }

        /// <summary>
        /// Sets LoginUserSession.refreshClicked only for the duration of
        /// AssignScreenToContentPanel, so code reached during that reload can read it as true. It
        /// is cleared again right after.
        /// </summary>
        public void NewMenuCallingWhenRefreshTransaction(LandevelMenuItemData _fmData)
        {
            LoginUserSession.refreshClicked = true;

            new MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);

            LoginUserSession.refreshClicked = false;
        }

        /// <summary>
        /// Rebinds the combo box whose open-window flag is set (the static selfComboBox of
        /// CustomComboBox or CustomPartyComboBox), selects an entry, focuses it, and then clears
        /// that class's flag. Only one class is handled per call, and the CustomComboBox flag is
        /// checked first.
        /// </summary>
        public void TransactionsUCComboBoxFocusAfterMasterCreation()
        {
            if (CustomComboBox.accoountWindowOpened)
            {
                if (CustomComboBox.UCTypeIdOfComboBox != (int)MstTypeId.Parties)
                {
                    // There are three outcomes. With a newly created record (Id > 0) and a
                    // non-empty list, that record is selected only if its Id is in the list. With
                    // an empty list, the session master list is used instead. With a non-empty
                    // list but no newly created record, the combo box is left as it was.
                    List<CommonMstData> mDataList = lh.GetTop50MastersFromDataBase(CustomComboBox.typeIdOfComboBox, MasterType.TwoAndAbove);
                    if (LoginUserSession._newlyCreatedMstData != null && LoginUserSession._newlyCreatedMstData.Id > 0
                                                                      && mDataList.Count > 0)
                    {
                        // Example: if _newlyCreatedMstData.Id is 57 and the list holds an entry
                        // with Id 57, that entry becomes SelectedItem. If 57 is absent, nothing is
                        // rebound or focused.
                        List<CommonMstData> newlyCrtMstData = (from x in mDataList where x.Id.Equals(LoginUserSession._newlyCreatedMstData.Id) select x).ToList();

                        if (newlyCrtMstData != null && newlyCrtMstData.Count > 0)
                        {
                            // Clearing ItemsSource first drops the current items, so the new list
                            // is bound fresh. SelectedItem is set only afterwards, because it must
                            // be an item of the newly bound list to take effect.
                            CustomComboBox.selfComboBox.ItemsSource = null;
                            CustomComboBox.selfComboBox.ItemsSource = mDataList;

                            CustomComboBox.selfComboBox.SelectedItem = newlyCrtMstData[0];
                            CustomComboBox.selfComboBox.Focus();
                        }
                    }
                    else if (mDataList.Count == 0)
                    {
                        // Fallback source: the session's master list, filtered to this combo box's
                        // type and excluding rows with Inactive 1 or GroupId 1. The last matching
                        // entry is selected; with three matches, the third is chosen.
                        List<CommonMstData> mDataList2 = (from x in LoginUserSession._LoginMstDataList
                                                          where x.TypeId.Equals(CustomComboBox.typeIdOfComboBox)
                                                          && x.Inactive != 1
                                                          && x.GroupId != 1
                                                          select x).ToList();

                        if (mDataList2 != null && mDataList2.Count > 0)
                        {
                            CustomComboBox.selfComboBox.ItemsSource = null;
                            CustomComboBox.selfComboBox.ItemsSource = mDataList2;

                            CustomComboBox.selfComboBox.SelectedItem = mDataList2[mDataList2.Count - 1];
                            CustomComboBox.selfComboBox.Focus();
                        }
                    }
                }
                else if (CustomComboBox.UCTypeIdOfComboBox == (int)MstTypeId.Parties)
                {
                    try
                    {
                        List<PartyMstData> pMstDataList = new List<PartyMstData>();

                        // Party masters from every group in PartiesGroup are gathered, in group
                        // order, into one list that becomes the items.
                        foreach (int grp in (new TalleTor.MstTypeGroup()).PartiesGroup)
                        {
                            List<PartyMstData> pmList = lh.GetTop50PartyMstDataList(grp);
                            pMstDataList.AddRange(pmList);
                        }

                        CustomComboBox.selfComboBox.ItemsSource = null;
                        CustomComboBox.selfComboBox.ItemsSource = pMstDataList;

                        // Selects the last party whose BaseData.TypeId equals the combo box's
                        // type; the same query runs twice, once for the list and once for its
                        // count. If no party matches, the index is -1, and the
                        // ArgumentOutOfRangeException is swallowed by the empty catch. The new
                        // items then stay bound, with no selection and no focus.
                        CustomComboBox.selfComboBox.SelectedItem = (from x in pMstDataList
                                                                    where x.BaseData.TypeId.Equals(CustomComboBox.typeIdOfComboBox)
                                                                    select x).ToList()[(from x in pMstDataList
                                                                                        where x.BaseData.TypeId.Equals(CustomComboBox.typeIdOfComboBox)
                                                                                        select x).ToList().Count - 1];

                        CustomComboBox.selfComboBox.Focus();
                    }
                    catch { }
                }

                // The flag is cleared after either branch, including when nothing was selected, so
                // the focus methods gated on it run again.
                CustomComboBox.accoountWindowOpened = false;
            }
            else if (CustomPartyComboBox.accoountWindowOpened)
            {
                // Same non-party logic as above, applied to CustomPartyComboBox. There is no
                // party-type branch here, so when UCTypeIdOfComboBox is Parties only the flag is
                // cleared.
                if (CustomPartyComboBox.UCTypeIdOfComboBox != (int)MstTypeId.Parties)
                {
                    List<CommonMstData> mDataList = lh.GetTop50MastersFromDataBase(CustomPartyComboBox.typeIdOfComboBox, MasterType.TwoAndAbove);
                    if (LoginUserSession._newlyCreatedMstData != null && LoginUserSession._newlyCreatedMstData.Id > 0
                                                                      && mDataList.Count > 0)
                    {
                        List<CommonMstData> newlyCrtMstData = (from x in mDataList where x.Id.Equals(LoginUserSession._newlyCreatedMstData.Id) select x).ToList();

                        if (newlyCrtMstData != null && newlyCrtMstData.Count > 0)
                        {
                            CustomPartyComboBox.selfComboBox.ItemsSource = null;
                            CustomPartyComboBox.selfComboBox.ItemsSource = mDataList;

                            CustomPartyComboBox.selfComboBox.SelectedItem = newlyCrtMstData[0];
                            CustomPartyComboBox.selfComboBox.Focus();
                        }
                    }
                    else if (mDataList.Count == 0)
                    {
                        List<CommonMstData> mDataList2 = (from x in LoginUserSession._LoginMstDataList
                                                          where x.TypeId.Equals(CustomPartyComboBox.typeIdOfComboBox) 
                                                          && x.Inactive != 1
                                                          && x.GroupId != 1
                                                          select x).ToList();

                        if (mDataList2 != null && mDataList2.Count > 0)
                        {
                            CustomPartyComboBox.selfComboBox.ItemsSource = null;
                            CustomPartyComboBox.selfComboBox.ItemsSource = mDataList2;

                            CustomPartyComboBox.selfComboBox.SelectedItem = mDataList2[mDataList2.Count - 1];
                            CustomPartyComboBox.selfComboBox.Focus();
                        }
                    }
                }

                CustomPartyComboBox.accoountWindowOpened = false;
            }
        }

        /// <summary>
        /// Product variant: rebinds ProductComboBox's static combo box to the list returned by
        /// lh.GetTop50ItemMstDataList and selects its last entry. It then moves focus to the body
        /// grid and opens column 0 of the given row for editing.
        /// </summary>
        public void TransactionsUCProductComboBoxFocusAfterMasterCreation(DataGrid dgBody, int row)
        {
            if (ProductComboBox.accoountWindowOpened)
            {
                List<ItemMstData> mDataList = lh.GetTop50ItemMstDataList(MstTypeId.Product);
                if (mDataList != null && mDataList.Count > 0)
                {
                    ProductComboBox.selfComboBox.ItemsSource = null;
                    ProductComboBox.selfComboBox.ItemsSource = mDataList;

                    // With a null or empty list nothing is rebound and the grid is not focused,
                    // but the flag is still cleared below.
                    ProductComboBox.selfComboBox.SelectedItem = mDataList[mDataList.Count - 1];

                    // The grid takes focus before the cell is made current, and BeginEdit then
                    // acts on that CurrentCell.
                    dgBody.Focus();

                    // As in GotFocusToBodyDataGrid, editing begins only when the cell of the row
                    // can be found in the grid.
                    DataGridCell cell = DataGridHelper.GetCell(dgBody, row, 0);
                    if (cell != null)
                    {
                        DataGridCellInfo cellInfo = new DataGridCellInfo(cell);
                        dgBody.CurrentCell = cellInfo;
                        dgBody.BeginEdit();
                    }
                }

                ProductComboBox.accoountWindowOpened = false;
            }
        }

        /// <summary>
        /// Focuses the grid and starts editing its first cell (row 0, column 0). When
        /// DataGridHelper.GetCell returns null, the grid keeps focus but no cell is made current or
        /// edited.
        /// </summary>
        public void GotFocusToBodyDataGrid(DataGrid dgBody)
        {
            dgBody.Focus();
            DataGridCell cell = DataGridHelper.GetCell(dgBody, 0, 0);
            if (cell != null)
            {
                DataGridCellInfo cellInfo = new DataGridCellInfo(cell);
                dgBody.CurrentCell = cellInfo;

                dgBody.BeginEdit();
            }
        }

        /// <summary>
        /// Key-down handler for header controls. It acts only for DatePicker, TextBox or ComboBox
        /// senders whose direct Parent is a StackPanel, and it passes that panel to
        /// GetFocusInNextUIElement. If the parent is another panel type, sp is null and focus does
        /// not move.
        /// </summary>
        public void HeaderKeyDownEventForFocusToNextControl(object sender, WrapPanel wpHeader, EntryDataGrid dgBody)
        {

            UIElement ele = sender as UIElement;
            if (ele != null)
            {
                // DatePicker is tested before TextBox and ComboBox, and all three branches do the
                // same thing with the parent panel.
                if (ele is DatePicker)
                {
                    DatePicker datePicker = ele as DatePicker;
                    if (datePicker != null)
                    {
                        if (datePicker.Parent != null)
                        {
                            StackPanel sp = datePicker.Parent as StackPanel;
                            GetFocusInNextUIElement(sp, wpHeader, dgBody);
                        }
                    }
                }
                else if (ele is TextBox)
                {
                    TextBox textBox = ele as TextBox;
                    if (textBox != null)
                    {
                        if (textBox.Parent != null)
                        {
                            StackPanel sp = textBox.Parent as StackPanel;
                            GetFocusInNextUIElement(sp, wpHeader, dgBody);
                        }
                    }
                }
                else if (ele is ComboBox)
                {
                    ComboBox comboBox = ele as ComboBox;
                    if (comboBox != null)
                    {
                        if (comboBox.Parent != null)
                        {
                            StackPanel sp = comboBox.Parent as StackPanel;
                            GetFocusInNextUIElement(sp, wpHeader, dgBody);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves focus to the first enabled, visible ComboBox, DatePicker, TextBox or Button in the
        /// visible StackPanels that come after sp in wpHeader, and returns true when one takes
        /// focus. If the last header child is reached without such a control, the body grid is
        /// focused with its first cell selected and in edit mode, and that path still returns
        /// false.
        /// </summary>
        private bool GetFocusInNextUIElement(StackPanel sp, WrapPanel wpHeader, EntryDataGrid dgBody)
        {
            bool isFocused = false;
            if (sp != null)
            {
                // IndexOf returns -1 when sp is not a direct child of wpHeader, so the search then
                // starts at index 0 and covers the whole header. Example: with five children, sp
                // at index 2 scans indexes 3 and 4, while sp at index 4 scans nothing, so neither
                // a header control nor the grid gets focus.
                int spIndex = wpHeader.Children.IndexOf(sp);
                
                spIndex = spIndex + 1;

                for (int i = spIndex; i < wpHeader.Children.Count; i++)
                {
                    if (wpHeader.Children.Count > i)
                    {
                        UIElement ele = wpHeader.Children[i];
                        if (ele != null && ele.Visibility == System.Windows.Visibility.Visible && ele is StackPanel)
                        {
                            StackPanel insideSP = ele as StackPanel;
                            if (insideSP != null)
                            {
                                foreach (UIElement eleInSP in insideSP.Children)
                                {
                                    // Elements in a panel are checked in order. A matching type
                                    // that is disabled or hidden is passed over, and the next
                                    // element in the same panel is tried.
                                    if (eleInSP != null && (eleInSP is ComboBox || eleInSP is DatePicker || eleInSP is TextBox || eleInSP is System.Windows.Controls.Button))
                                    {
                                        if (eleInSP.IsEnabled && eleInSP.Visibility == System.Windows.Visibility.Visible)
                                        {
                                            eleInSP.Focus();
                                            return true;
                                        }
                                        else
                                        {
                                            // Each non-focusable element in the last header child
                                            // repeats the grid step, and the loop keeps going. A
                                            // focusable control later in that same panel therefore
                                            // still takes focus from the grid, and the method
                                            // returns true.
                                            if (i == wpHeader.Children.Count - 1)
                                            {
                                                // The grid is entered only when it has at least one
                                                // column and one item, since the first cell is built
                                                // from Items[0] and Columns[0].
                                                if (dgBody != null && dgBody.Columns != null && dgBody.Columns.Count > 0
                                                    && dgBody.Items != null && dgBody.Items.Count > 0)
                                                {
                                                    dgBody.Focus();
                                                    dgBody.CurrentCell = new DataGridCellInfo(dgBody.Items[0], dgBody.Columns[0]);
                                                    var currentCell = dgBody.CurrentCell;
                                                    // Clearing SelectedCells first leaves the first cell
                                                    // as the only selected cell before BeginEdit opens
                                                    // it.
                                                    dgBody.SelectedCells.Clear();
                                                    dgBody.SelectedCells.Add(dgBody.CurrentCell);
                                                    dgBody.BeginEdit();
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (i == wpHeader.Children.Count - 1)
                                        {
                                            if (dgBody != null && dgBody.Columns != null && dgBody.Columns.Count > 0
                                                && dgBody.Items != null && dgBody.Items.Count > 0)
                                            {
                                                dgBody.Focus();
                                                dgBody.CurrentCell = new DataGridCellInfo(dgBody.Items[0], dgBody.Columns[0]);
                                                var currentCell = dgBody.CurrentCell;
                                                dgBody.SelectedCells.Clear();
                                                dgBody.SelectedCells.Add(dgBody.CurrentCell);
                                                dgBody.BeginEdit();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A child that is hidden or is not a StackPanel also counts: if it is
                            // the last child, the grid gets focus.
                            if (i == wpHeader.Children.Count - 1)
                            {
                                if (dgBody != null && dgBody.Columns != null && dgBody.Columns.Count > 0
                                    && dgBody.Items != null && dgBody.Items.Count > 0)
                                {
                                    dgBody.Focus();
                                    dgBody.CurrentCell = new DataGridCellInfo(dgBody.Items[0], dgBody.Columns[0]);
                                    var currentCell = dgBody.CurrentCell;
                                    dgBody.SelectedCells.Clear();
                                    dgBody.SelectedCells.Add(dgBody.CurrentCell);
                                    dgBody.BeginEdit();
                                }
                            }
                        }
                    }
                }
            }
            return isFocused;
        }

        /// <summary>
        /// Builds the product master search input: for text "ab" the result is an Mst element
        /// holding one MstData element with Name "ab%" and TypeId set to the numeric value of
        /// MstTypeId.Product, as given by Convert.ToInt32.
        /// </summary>
        public XElement GetInputXEleForProductsMst(string text)
        {
            XElement inputEle = new XElement("Mst",
                        new XElement("MstData",
                        new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Product)),
                        new XAttribute("Name", text + "%")));

            return inputEle;
        }

        /// <summary>
        /// Raw product search input. MstData carries Name as the text plus "%", and ProductData
        /// carries IsSerialNoProductId set to the numeric value of BarcodeTypeId.Raw. Two separate
        /// GroupData elements follow, one with GroupId 0 and one with TypeId for MstTypeId.Product,
        /// and the children keep the order in which they are added.
        /// </summary>
        public XElement GetInputXEleForRawProductsMst(string text)
        {
            XElement inputEle = new XElement("Mst");
            inputEle.Add(new XElement("MstData", new XAttribute("Name", text + "%")));
            inputEle.Add(new XElement("ProductData", new XAttribute("IsSerialNoProductId", Convert.ToInt32(BarcodeTypeId.Raw))));
            inputEle.Add(new XElement("GroupData", new XAttribute("GroupId", 0)));
            inputEle.Add(new XElement("GroupData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Product))));

            return inputEle;
        }

        /// <summary>
        /// Writes the count into the grid's lblTotalRowsCount label; the int itself becomes the
        /// Content and is displayed through its ToString.
        /// </summary>
        public void TotalRowCountUpdation(DynamicReportDataGrid dg, int count)
        {
            dg.lblTotalRowsCount.Content = count;
        }

        /// <summary>
        /// Returns a new list holding the session's module names, so adding to or removing from the
        /// result leaves LoginUserSession._AppConfigModulesList unchanged. A null session list
        /// makes AddRange throw ArgumentNullException.
        /// </summary>
        public List<string> GetModulesList()
        {
            List<string> modulesList = new List<string>();
            modulesList.AddRange(LoginUserSession._AppConfigModulesList);

            return modulesList;
        }

        /// <summary>
        /// Returns a new list with the same three menu types, in this fixed order, on every call.
        /// </summary>
        public List<string> GetMenuTypeList()
        {
            List<string> menuTypeList = new List<string>();
            menuTypeList.Add("Masters");
            menuTypeList.Add("Transactions");
            menuTypeList.Add("Reports");

            return menuTypeList;
        }

        /// <summary>
        /// Filters the session menu items by menuItemTypeId, then by exact Module match. Only when
        /// no item matches by Module are items matched by SubModule instead. Example: for module
        /// "Stock", with no item whose Module is "Stock" but two whose SubModule is "Stock", those
        /// two are returned. A null or empty module returns an empty list.
        /// </summary>
        public List<LandevelMenuItemData> GetMenuListBasedOnModuleAndMenuItemTypeId(string module, int menuItemTypeId)
        {
            List<LandevelMenuItemData> menuList = new List<LandevelMenuItemData>();

            if (!string.IsNullOrEmpty(module))
            {
                List<LandevelMenuItemData> mList = (from x in LoginUserSession._LandevelMenuItemDataList
                                                 where x.MenuItemTypeId.Equals(menuItemTypeId)
                                                 select x).ToList();

                if (mList != null && module != null)
                {
                    menuList = (from x in mList
                                where x.Module.Equals(module)
                                select x).ToList();

                    if (menuList != null && menuList.Count == 0)
                    {
                        menuList = (from x in mList
                                    where x.SubModule.Equals(module)
                                    select x).ToList();
                    }
                }
            }

            return menuList;
        }

        /// <summary>
        /// Applies each formula in formulaXEle to data. The value comes as a string from
        /// VoucherDataHelper.AssignFormulaValues, is cut to a whole number for columns of type
        /// "Int", and is written by reflection to the property named by ColumnName. The same object
        /// is returned, changed in place, and a null formulaXEle returns it unchanged.
        /// </summary>
        public object GetFormulaXeleData(object data, XElement formulaXEle)
        {
            try
            {
                if (formulaXEle != null)
                {
                    foreach (XElement ele in formulaXEle.Elements())
                    {
                        // ColumnName is required. A missing attribute throws, and through the
                        // catch at the end this stops all later formula elements, while properties
                        // already set keep their new values.
                        string colName = ele.Attribute("ColumnName").Value;

                        string value = new VoucherDataHelper().AssignFormulaValues(ele, data, colName);

                        // For Int columns, "12.7" becomes "12" and "-3.9" becomes "-3", since
                        // Decimal.ToInt32 truncates toward zero, and text that does not parse
                        // becomes "0". A value beyond the Int32 range makes Decimal.ToInt32 throw
                        // OverflowException, which also ends the loop.
                        if (ele.Attribute("ColumnType") != null && ele.Attribute("ColumnType").Value == "Int")
                        {
                            decimal ss;
                            if (Decimal.TryParse(value, out ss))
                                value = Decimal.ToInt32(ss).ToString();
                            else
                                value = "0";
                        }

                        // A column with no matching public property on data's type is skipped
                        // without error.
                        PropertyInfo pInfo = data.GetType().GetProperty(colName);

                        if (pInfo != null)
                        {
                            // The type is matched by its simple Name, so only String, Decimal and
                            // Int32 properties are written. A nullable decimal, whose Name is
                            // "Nullable`1", is left unchanged.
                            string objType = pInfo.PropertyType.Name.ToString();

                            if (objType.Equals("String"))
                            {
                                data.GetType().GetProperty(pInfo.Name).SetValue(data, value, null);
                            }
                            else if (objType.Equals("Decimal"))
                            {
                                // A value that fails to parse is written as 0 rather than skipped,
                                // so an empty formula result sets the property to zero. Parsing
                                // follows the current culture's number format.
                                decimal s = 0;
                                bool result = Decimal.TryParse(value, out s);

                                data.GetType().GetProperty(pInfo.Name).SetValue(data, s, null);
                            }
                            else if (objType.Equals("Int32"))
                            {
                                // The same rule applies to Int32: "7" sets 7, while "7.5" or an
                                // empty string sets 0, because Int32.TryParse with default styles
                                // accepts no decimal part.
                                int t = 0;
                                bool result = Int32.TryParse(value, out t);

                                data.GetType().GetProperty(pInfo.Name).SetValue(data, t, null);
                            }
                        }
                    }
                }
            }
            catch { }

            return data;
        }
    }
}
